using System;
using System.ComponentModel;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Data;
using System.Diagnostics;

namespace iObbevex_Programmer {
/// <summary>
/// Represents a strongly typed in-memory cache of data.
/// </summary>
[
global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema"), 
XmlRoot("TBL_SensorConfigurations"), 
DesignerCategory("code")
]
public class TBL_SensorConfigurations : DataSet {
	private SchemaSerializationMode _schemaSerializationMode = SchemaSerializationMode.IncludeSchema;
	
	
	[System.Diagnostics.DebuggerNonUserCode()]
	public TBL_SensorConfigurations() {
		this.BeginInit();
		InitClass();
		System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
		base.Tables.CollectionChanged += schemaChangedHandler1;
		base.Relations.CollectionChanged += schemaChangedHandler1;
		this.EndInit();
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
		TBL_SensorConfigurations cln = ((TBL_SensorConfigurations)(base.Clone()));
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
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	private void InitClass() {
		this.DataSetName = "TBL_SensorConfigurations";
		this.Prefix = "";
		this.Namespace = "http://tempuri.org/TBL_SensorConfigurations.xsd";
		this.EnforceConstraints = true;
		this.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	private void SchemaChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e) {
		if ((e.Action == System.ComponentModel.CollectionChangeAction.Remove)) {
			this.InitVars();
		}
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	public static System.Xml.Schema.XmlSchemaComplexType GetTypedDataSetSchema(System.Xml.Schema.XmlSchemaSet xs) {
		TBL_SensorConfigurations ds = new TBL_SensorConfigurations();
		System.Xml.Schema.XmlSchemaComplexType type = new System.Xml.Schema.XmlSchemaComplexType();
		System.Xml.Schema.XmlSchemaSequence sequence = new System.Xml.Schema.XmlSchemaSequence();
		xs.Add(ds.GetSchemaSerializable());
		System.Xml.Schema.XmlSchemaAny any = new System.Xml.Schema.XmlSchemaAny();
		any.Namespace = ds.Namespace;
		sequence.Items.Add(any);
		type.Particle = sequence;
		return type;
	}
}
}
