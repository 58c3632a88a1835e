// Typed DataSet dsModelData: TBL_Configurations of an earlier ModelData.mdb (ucDatabase.RunConversion).
using System.ComponentModel;
using System.Data;

namespace TrayProgrammer {
/// <summary>
/// Represents a strongly typed in-memory cache of data.
/// </summary>
[DesignerCategory("code")]
public partial class dsModelData : DataSet {
	/// <summary>
	/// The set's single table, built in InitClass and read through TBL_Configurations.
	/// </summary>
	private TBL_ConfigurationsDataTable tableTBL_Configurations;
	
	[System.Diagnostics.DebuggerNonUserCode()]
	public dsModelData() {
		// BeginInit and EndInit wrap the schema setup so the table and its constraint are added as
		// one initialization.
		this.BeginInit();
		InitClass();
		this.EndInit();
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	public TBL_ConfigurationsDataTable TBL_Configurations {
		get {
			return this.tableTBL_Configurations;
		}
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	private void InitClass() {
		this.DataSetName = "dsModelData";
		this.Namespace = "http://tempuri.org/dsModelData.xsd";
		this.tableTBL_Configurations = new TBL_ConfigurationsDataTable();
		base.Tables.Add(this.tableTBL_Configurations);
	}
	
	/// <summary>
	/// Represents the strongly named DataTable class.
	/// </summary>
	public partial class TBL_ConfigurationsDataTable : DataTable, System.Collections.IEnumerable {
		/// <summary>
		/// Four columns: three text columns and Autokey, which InitClass makes the key.
		/// </summary>
		private DataColumn columnConfiguration;
		private DataColumn columnEEprom_String;
		private DataColumn columnVoltType;
		private DataColumn columnAutokey;
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public TBL_ConfigurationsDataTable() {
			// The table name is assigned before InitClass, so it is set by the time the columns
			// are added.
			this.TableName = "TBL_Configurations";
			this.BeginInit();
			this.InitClass();
			this.EndInit();
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn ConfigurationColumn {
			get {
				return this.columnConfiguration;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn EEprom_StringColumn {
			get {
				return this.columnEEprom_String;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn VoltTypeColumn {
			get {
				return this.columnVoltType;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public virtual System.Collections.IEnumerator GetEnumerator() {
			// Lets callers foreach over the table itself. Items come from Rows typed as object, so
			// callers cast them to TBL_ConfigurationsRow.
			return this.Rows.GetEnumerator();
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		private void InitClass() {
			this.columnConfiguration = new DataColumn("Configuration", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnConfiguration);
			this.columnEEprom_String = new DataColumn("EEprom_String", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnEEprom_String);
			this.columnVoltType = new DataColumn("VoltType", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnVoltType);
			this.columnAutokey = new DataColumn("Autokey", typeof(int), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnAutokey);
			// The true argument makes Autokey the primary key, so a second row with the same
			// Autokey throws ConstraintException when added.
			this.Constraints.Add(new UniqueConstraint("TBL_ConfigurationsKey1", new DataColumn[] {
								this.columnAutokey}, true));
			// New rows take keys from seed -1 stepping by -1, so three added rows receive -1, -2
			// and -3, and every key generated here stays below zero.
			this.columnAutokey.AutoIncrement = true;
			this.columnAutokey.AutoIncrementSeed = -1;
			this.columnAutokey.AutoIncrementStep = -1;
			this.columnAutokey.AllowDBNull = false;
			this.columnAutokey.Unique = true;
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
			// NewRow builds rows through this override, so every row the table creates is a
			// TBL_ConfigurationsRow.
			return new TBL_ConfigurationsRow(builder);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override System.Type GetRowType() {
			return typeof(TBL_ConfigurationsRow);
		}
	}
	
	/// <summary>
	/// Represents strongly named DataRow class.
	/// </summary>
	public partial class TBL_ConfigurationsRow : DataRow {
		private TBL_ConfigurationsDataTable tableTBL_Configurations;
		
		[System.Diagnostics.DebuggerNonUserCode()]
		internal TBL_ConfigurationsRow(DataRowBuilder rb) : 
				base(rb) {
			// Caching the typed table gives the properties direct access to the column objects.
			this.tableTBL_Configurations = ((TBL_ConfigurationsDataTable)(this.Table));
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Configuration {
			get {
				try {
					// All three text columns allow DBNull. Reading one that holds DBNull makes the
					// string cast fail, and the InvalidCastException is wrapped in
					// StrongTypingException.
					return ((string)(this[this.tableTBL_Configurations.ConfigurationColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'Configuration\' in table \'TBL_Configurations\' is DBNull.", e);
				}
			}
			set {
				this[this.tableTBL_Configurations.ConfigurationColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string EEprom_String {
			get {
				try {
					// EEprom_String is a text column in this table, unlike the byte array column
					// EEprom_Data in dsSensorConfigurations.
					return ((string)(this[this.tableTBL_Configurations.EEprom_StringColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'EEprom_String\' in table \'TBL_Configurations\' is DBNull.", e);
				}
			}
			set {
				this[this.tableTBL_Configurations.EEprom_StringColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string VoltType {
			get {
				try {
					// VoltType also throws StrongTypingException when the stored value is DBNull,
					// so callers must know the row has it set.
					return ((string)(this[this.tableTBL_Configurations.VoltTypeColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'VoltType\' in table \'TBL_Configurations\' is DBNull.", e);
				}
			}
			set {
				this[this.tableTBL_Configurations.VoltTypeColumn] = value;
			}
		}
	}
}
}
