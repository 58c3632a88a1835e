// Typed DataSet DataSetConfiguration: TBL_Configuration of TrayProgrammer.mdb (MainForm: registration, supervisor password).
using System;
using System.ComponentModel;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Data;
using System.Diagnostics;

namespace TrayProgrammer.Forms {
/// <summary>
/// Represents a strongly typed in-memory cache of data.
/// </summary>
[
global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema"), 
XmlRoot("DataSetConfiguration"), 
DesignerCategory("code")
]
public partial class DataSetConfiguration : DataSet {
	private TBL_ConfigurationDataTable tableTBL_Configuration;
	
	private SchemaSerializationMode _schemaSerializationMode = SchemaSerializationMode.IncludeSchema;
	
	
	[System.Diagnostics.DebuggerNonUserCode()]
	public DataSetConfiguration() {
		this.BeginInit();
		InitClass();
		System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
		base.Tables.CollectionChanged += schemaChangedHandler1;
		base.Relations.CollectionChanged += schemaChangedHandler1;
		this.EndInit();
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	public TBL_ConfigurationDataTable TBL_Configuration {
		get {
			return this.tableTBL_Configuration;
		}
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	public override SchemaSerializationMode SchemaSerializationMode {
		get {
			return this._schemaSerializationMode;
		}
		set {
			this._schemaSerializationMode = value;
		}
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	new public DataTableCollection Tables {
		get {
			return base.Tables;
		}
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	new public DataRelationCollection Relations {
		get {
			return base.Relations;
		}
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	protected override void InitializeDerivedDataSet() {
		this.BeginInit();
		this.InitClass();
		this.EndInit();
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	public override DataSet Clone() {
		DataSetConfiguration cln = ((DataSetConfiguration)(base.Clone()));
		cln.InitVars();
		cln.SchemaSerializationMode = this.SchemaSerializationMode;
		return cln;
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	protected override bool ShouldSerializeTables() {
		return false;
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	protected override bool ShouldSerializeRelations() {
		return false;
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	protected override void ReadXmlSerializable(System.Xml.XmlReader reader) {
		if ((this.DetermineSchemaSerializationMode(reader) == SchemaSerializationMode.IncludeSchema)) {
			this.Reset();
			DataSet ds = new DataSet();
			ds.ReadXml(reader);
			this.DataSetName = ds.DataSetName;
			this.Prefix = ds.Prefix;
			this.Namespace = ds.Namespace;
			this.Locale = ds.Locale;
			this.CaseSensitive = ds.CaseSensitive;
			this.EnforceConstraints = ds.EnforceConstraints;
			this.Merge(ds, false, System.Data.MissingSchemaAction.Add);
			this.InitVars();
		}
		else {
			this.ReadXml(reader);
			this.InitVars();
		}
	}

	[System.Diagnostics.DebuggerNonUserCode()]
	protected override System.Xml.Schema.XmlSchema GetSchemaSerializable() {
		System.IO.MemoryStream stream = new System.IO.MemoryStream();
		this.WriteXmlSchema(new System.Xml.XmlTextWriter(stream, null));
		stream.Position = 0;
		return System.Xml.Schema.XmlSchema.Read(new System.Xml.XmlTextReader(stream), null);
	}

	[System.Diagnostics.DebuggerNonUserCode()]
	internal void InitVars() {
		this.InitVars(true);
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	internal void InitVars(bool initTable) {
		this.tableTBL_Configuration = ((TBL_ConfigurationDataTable)(base.Tables["TBL_Configuration"]));
		if ((initTable == true)) {
			if ((this.tableTBL_Configuration != null)) {
				this.tableTBL_Configuration.InitVars();
			}
		}
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	private void InitClass() {
		this.DataSetName = "DataSetConfiguration";
		this.Prefix = "";
		this.Namespace = "http://tempuri.org/DataSetConfiguration.xsd";
		this.EnforceConstraints = true;
		this.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
		this.tableTBL_Configuration = new TBL_ConfigurationDataTable();
		base.Tables.Add(this.tableTBL_Configuration);
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	private void SchemaChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e) {
		if ((e.Action == System.ComponentModel.CollectionChangeAction.Remove)) {
			this.InitVars();
		}
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	public static System.Xml.Schema.XmlSchemaComplexType GetTypedDataSetSchema(System.Xml.Schema.XmlSchemaSet xs) {
		DataSetConfiguration ds = new DataSetConfiguration();
		System.Xml.Schema.XmlSchemaComplexType type = new System.Xml.Schema.XmlSchemaComplexType();
		System.Xml.Schema.XmlSchemaSequence sequence = new System.Xml.Schema.XmlSchemaSequence();
		xs.Add(ds.GetSchemaSerializable());
		System.Xml.Schema.XmlSchemaAny any = new System.Xml.Schema.XmlSchemaAny();
		any.Namespace = ds.Namespace;
		sequence.Items.Add(any);
		type.Particle = sequence;
		return type;
	}
	
	/// <summary>
	/// Represents the strongly named DataTable class.
	/// </summary>
	public partial class TBL_ConfigurationDataTable : DataTable, System.Collections.IEnumerable {
		private DataColumn columnConfigName;
		private DataColumn columnConfigValue;
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public TBL_ConfigurationDataTable() {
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
			rowTBL_ConfigurationRow.ItemArray = new object[] {
					ConfigName,
					ConfigValue};
			this.Rows.Add(rowTBL_ConfigurationRow);
			return rowTBL_ConfigurationRow;
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public TBL_ConfigurationRow FindByConfigName(string ConfigName) {
			return ((TBL_ConfigurationRow)(this.Rows.Find(new object[] {
						ConfigName})));
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public virtual System.Collections.IEnumerator GetEnumerator() {
			return this.Rows.GetEnumerator();
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public override DataTable Clone() {
			TBL_ConfigurationDataTable cln = ((TBL_ConfigurationDataTable)(base.Clone()));
			cln.InitVars();
			return cln;
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override DataTable CreateInstance() {
			return new TBL_ConfigurationDataTable();
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		internal void InitVars() {
			this.columnConfigName = base.Columns["ConfigName"];
			this.columnConfigValue = base.Columns["ConfigValue"];
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		private void InitClass() {
			this.columnConfigName = new DataColumn("ConfigName", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnConfigName);
			this.columnConfigValue = new DataColumn("ConfigValue", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnConfigValue);
			this.Constraints.Add(new UniqueConstraint("TBL_ConfigurationKey1", new DataColumn[] {
								this.columnConfigName}, true));
			this.columnConfigName.AllowDBNull = false;
			this.columnConfigName.Unique = true;
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public TBL_ConfigurationRow NewTBL_ConfigurationRow() {
			return ((TBL_ConfigurationRow)(this.NewRow()));
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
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
					return ((string)(this[this.tableTBL_Configuration.ConfigValueColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'ConfigValue\' in table \'TBL_Configuration\' is DBNull.", e);
				}
			}
			set {
				this[this.tableTBL_Configuration.ConfigValueColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool IsConfigValueNull() {
			return this.IsNull(this.tableTBL_Configuration.ConfigValueColumn);
		}
	}
}
}
