// Typed DataSet DataSetConfiguration: TBL_Configuration of TrayProgrammer.mdb (MainForm: registration, supervisor password).
using System.ComponentModel;
using System.Data;

namespace TrayProgrammer.Forms {
/// <summary>
/// Represents a strongly typed in-memory cache of data.
/// </summary>
[DesignerCategory("code")]
public partial class DataSetConfiguration : DataSet {
	/// <summary>
	/// The set's only table, created once in InitClass and handed out by TBL_Configuration.
	/// </summary>
	private TBL_ConfigurationDataTable tableTBL_Configuration;
	
	[System.Diagnostics.DebuggerNonUserCode()]
	public DataSetConfiguration() {
		// BeginInit and EndInit bracket the table setup so it completes as one initialization.
		this.BeginInit();
		InitClass();
		this.EndInit();
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	public TBL_ConfigurationDataTable TBL_Configuration {
		get {
			return this.tableTBL_Configuration;
		}
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	private void InitClass() {
		this.DataSetName = "DataSetConfiguration";
		this.Namespace = "http://tempuri.org/DataSetConfiguration.xsd";
		this.tableTBL_Configuration = new TBL_ConfigurationDataTable();
		base.Tables.Add(this.tableTBL_Configuration);
	}
	
	/// <summary>
	/// Represents the strongly named DataTable class.
	/// </summary>
	public partial class TBL_ConfigurationDataTable : DataTable {
		private DataColumn columnConfigName;
		private DataColumn columnConfigValue;
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public TBL_ConfigurationDataTable() {
			// The table name is set before InitClass, so it is in place when the columns and the
			// constraint are added.
			this.TableName = "TBL_Configuration";
			this.BeginInit();
			this.InitClass();
			this.EndInit();
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn ConfigNameColumn {
			get {
				return this.columnConfigName;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn ConfigValueColumn {
			get {
				return this.columnConfigValue;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public TBL_ConfigurationRow AddTBL_ConfigurationRow(string ConfigName, string ConfigValue) {
			TBL_ConfigurationRow rowTBL_ConfigurationRow = ((TBL_ConfigurationRow)(this.NewRow()));
			// ItemArray fills columns in the order InitClass adds them, so ConfigName goes first
			// and ConfigValue second. A name already present throws ConstraintException at
			// Rows.Add because the key is unique.
			rowTBL_ConfigurationRow.ItemArray = new object[] {
					ConfigName,
					ConfigValue};
			this.Rows.Add(rowTBL_ConfigurationRow);
			return rowTBL_ConfigurationRow;
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public TBL_ConfigurationRow FindByConfigName(string ConfigName) {
			// Rows.Find works because InitClass makes ConfigName the primary key. It returns null
			// when no row has that name.
			return ((TBL_ConfigurationRow)(this.Rows.Find(new object[] {
						ConfigName})));
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		private void InitClass() {
			this.columnConfigName = new DataColumn("ConfigName", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnConfigName);
			this.columnConfigValue = new DataColumn("ConfigValue", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnConfigValue);
			// The final true makes this unique constraint the table's primary key, which
			// FindByConfigName depends on.
			this.Constraints.Add(new UniqueConstraint("TBL_ConfigurationKey1", new DataColumn[] {
								this.columnConfigName}, true));
			// A row without a name is rejected when added, which is why the ConfigName getter
			// needs no DBNull handling.
			this.columnConfigName.AllowDBNull = false;
			this.columnConfigName.Unique = true;
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public TBL_ConfigurationRow NewTBL_ConfigurationRow() {
			return ((TBL_ConfigurationRow)(this.NewRow()));
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
			// DataTable.NewRow goes through this override, so the casts to TBL_ConfigurationRow in
			// AddTBL_ConfigurationRow and NewTBL_ConfigurationRow always hold.
			return new TBL_ConfigurationRow(builder);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override System.Type GetRowType() {
			return typeof(TBL_ConfigurationRow);
		}
	}
	
	/// <summary>
	/// Represents strongly named DataRow class.
	/// </summary>
	public partial class TBL_ConfigurationRow : DataRow {
		private TBL_ConfigurationDataTable tableTBL_Configuration;
		
		[System.Diagnostics.DebuggerNonUserCode()]
		internal TBL_ConfigurationRow(DataRowBuilder rb) : 
				base(rb) {
			// The typed table is cached once so each property reaches its column without casting
			// Table again.
			this.tableTBL_Configuration = ((TBL_ConfigurationDataTable)(this.Table));
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string ConfigName {
			get {
				return ((string)(this[this.tableTBL_Configuration.ConfigNameColumn]));
			}
			set {
				this[this.tableTBL_Configuration.ConfigNameColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string ConfigValue {
			get {
				try {
					// ConfigValue may be DBNull. The failing cast is rethrown as
					// StrongTypingException with the caught exception as its inner exception.
					return ((string)(this[this.tableTBL_Configuration.ConfigValueColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'ConfigValue\' in table \'TBL_Configuration\' is DBNull.", e);
				}
			}
			set {
				// The write goes through the row indexer, so the row's RowState and change
				// tracking follow it as for any DataRow edit.
				this[this.tableTBL_Configuration.ConfigValueColumn] = value;
			}
		}
	}
}
}
