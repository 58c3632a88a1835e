// Stand-in for System.Data.OleDb.OleDbDataAdapter with its RowUpdating/RowUpdated events, for
// the OleDb stand-in on SQLite. Fill and Update are DbDataAdapter's own, run on the OleDb
// stand-in's commands.
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;

namespace System.Data.OleDb
{
	public delegate void OleDbRowUpdatedEventHandler(object sender, OleDbRowUpdatedEventArgs e);
	public delegate void OleDbRowUpdatingEventHandler(object sender, OleDbRowUpdatingEventArgs e);

	public sealed class OleDbRowUpdatedEventArgs : RowUpdatedEventArgs
	{
		public OleDbRowUpdatedEventArgs(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
			: base(dataRow, command, statementType, tableMapping)
		{
		}

		public new OleDbCommand Command { get { return (OleDbCommand)base.Command; } }
	}

	public sealed class OleDbRowUpdatingEventArgs : RowUpdatingEventArgs
	{
		public OleDbRowUpdatingEventArgs(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
			: base(dataRow, command, statementType, tableMapping)
		{
		}

		public new OleDbCommand Command { get { return (OleDbCommand)base.Command; } }
	}

	public sealed class OleDbDataAdapter : DbDataAdapter, IDbDataAdapter
	{
		private OleDbCommand m_SelectCommand;
		private OleDbCommand m_InsertCommand;
		private OleDbCommand m_UpdateCommand;
		private OleDbCommand m_DeleteCommand;

		public event OleDbRowUpdatedEventHandler RowUpdated;
		public event OleDbRowUpdatingEventHandler RowUpdating;

		public OleDbDataAdapter()
		{
		}

		public OleDbDataAdapter(OleDbCommand selectCommand)
		{
			m_SelectCommand = selectCommand;
		}

		public new OleDbCommand SelectCommand { get { return m_SelectCommand; } set { m_SelectCommand = value; } }
		public new OleDbCommand InsertCommand { get { return m_InsertCommand; } set { m_InsertCommand = value; } }
		public new OleDbCommand UpdateCommand { get { return m_UpdateCommand; } set { m_UpdateCommand = value; } }
		public new OleDbCommand DeleteCommand { get { return m_DeleteCommand; } set { m_DeleteCommand = value; } }

		IDbCommand IDbDataAdapter.SelectCommand { get { return m_SelectCommand; } set { m_SelectCommand = (OleDbCommand)value; } }
		IDbCommand IDbDataAdapter.InsertCommand { get { return m_InsertCommand; } set { m_InsertCommand = (OleDbCommand)value; } }
		IDbCommand IDbDataAdapter.UpdateCommand { get { return m_UpdateCommand; } set { m_UpdateCommand = (OleDbCommand)value; } }
		IDbCommand IDbDataAdapter.DeleteCommand { get { return m_DeleteCommand; } set { m_DeleteCommand = (OleDbCommand)value; } }

		protected override RowUpdatedEventArgs CreateRowUpdatedEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			return new OleDbRowUpdatedEventArgs(dataRow, command, statementType, tableMapping);
		}

		protected override RowUpdatingEventArgs CreateRowUpdatingEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			return new OleDbRowUpdatingEventArgs(dataRow, command, statementType, tableMapping);
		}

		protected override void OnRowUpdated(RowUpdatedEventArgs value)
		{
			// The argument is cast without a type check, where the real adapter raises the event
			// only for arguments of its own type; the arguments built by CreateRowUpdatedEvent
			// above always pass the cast.
			if (RowUpdated != null)
				RowUpdated(this, (OleDbRowUpdatedEventArgs)value);
		}

		protected override void OnRowUpdating(RowUpdatingEventArgs value)
		{
			if (RowUpdating != null)
				RowUpdating(this, (OleDbRowUpdatingEventArgs)value);
		}
	}
}
