// Typed DataSet dsSensorConfigurations: TBL_SensorConfigurations of TrayProgrammer.mdb (UCCrossRefImport, reports).
using System.ComponentModel;
using System.Data;

namespace TrayProgrammer {
/// <summary>
/// Represents a strongly typed in-memory cache of data.
/// </summary>
[DesignerCategory("code")]
public partial class dsSensorConfigurations : DataSet {
	/// <summary>
	/// The set's only table, created in InitClass and read through TBL_SensorConfigurations.
	/// </summary>
	private TBL_SensorConfigurationsDataTable tableTBL_SensorConfigurations;
	
	[System.Diagnostics.DebuggerNonUserCode()]
	public dsSensorConfigurations() {
		// BeginInit and EndInit wrap InitClass so the table and its key are set up as one
		// initialization.
		this.BeginInit();
		InitClass();
		this.EndInit();
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	public TBL_SensorConfigurationsDataTable TBL_SensorConfigurations {
		get {
			return this.tableTBL_SensorConfigurations;
		}
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	private void InitClass() {
		this.DataSetName = "dsSensorConfigurations";
		this.Namespace = "http://tempuri.org/dsSensorConfigurations.xsd";
		this.tableTBL_SensorConfigurations = new TBL_SensorConfigurationsDataTable();
		base.Tables.Add(this.tableTBL_SensorConfigurations);
	}
	
	/// <summary>
	/// Represents the strongly named DataTable class.
	/// </summary>
	public partial class TBL_SensorConfigurationsDataTable : DataTable, System.Collections.IEnumerable {
		/// <summary>
		/// Nineteen column objects, assigned once in InitClass and handed out by the matching
		/// Column properties. The row class reads and writes through these same objects.
		/// </summary>
		private DataColumn columnEEprom_Data;
		private DataColumn columnCloneWarningNote;
		private DataColumn columnConfigurationName;
		private DataColumn columnDateSaved;
		private DataColumn columnSystemRecord;
		private DataColumn columnSensorSerialNumber;
		private DataColumn columnUserComment1;
		private DataColumn columnUserComment2;
		private DataColumn columnUserComment3;
		private DataColumn columnUserLong1;
		private DataColumn columnUserLong2;
		private DataColumn columnUserLong3;
		private DataColumn columnVoltType;
		private DataColumn columnSensorPackageSize;
		private DataColumn columnSensorPackageMaterials;
		private DataColumn columnProgrammedBy;
		private DataColumn columnPickListName;
		private DataColumn columnLableText;
		private DataColumn columnAuthor;
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public TBL_SensorConfigurationsDataTable() {
			// The table name is set before InitClass, so the columns are created on a named table.
			this.TableName = "TBL_SensorConfigurations";
			this.BeginInit();
			this.InitClass();
			this.EndInit();
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn EEprom_DataColumn {
			get {
				return this.columnEEprom_Data;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn CloneWarningNoteColumn {
			get {
				return this.columnCloneWarningNote;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn ConfigurationNameColumn {
			get {
				return this.columnConfigurationName;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn DateSavedColumn {
			get {
				return this.columnDateSaved;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn SystemRecordColumn {
			get {
				return this.columnSystemRecord;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn SensorSerialNumberColumn {
			get {
				return this.columnSensorSerialNumber;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn UserComment1Column {
			get {
				return this.columnUserComment1;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn UserComment2Column {
			get {
				return this.columnUserComment2;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn UserComment3Column {
			get {
				return this.columnUserComment3;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn UserLong1Column {
			get {
				return this.columnUserLong1;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn UserLong2Column {
			get {
				return this.columnUserLong2;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn UserLong3Column {
			get {
				return this.columnUserLong3;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn VoltTypeColumn {
			get {
				return this.columnVoltType;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn SensorPackageSizeColumn {
			get {
				return this.columnSensorPackageSize;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn SensorPackageMaterialsColumn {
			get {
				return this.columnSensorPackageMaterials;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn ProgrammedByColumn {
			get {
				return this.columnProgrammedBy;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn PickListNameColumn {
			get {
				return this.columnPickListName;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn LableTextColumn {
			get {
				return this.columnLableText;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn AuthorColumn {
			get {
				return this.columnAuthor;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public TBL_SensorConfigurationsRow FindByConfigurationName(string ConfigurationName) {
			// ConfigurationName is the primary key, so Rows.Find looks the row up by it and
			// returns null when no row matches.
			return ((TBL_SensorConfigurationsRow)(this.Rows.Find(new object[] {
						ConfigurationName})));
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public virtual System.Collections.IEnumerator GetEnumerator() {
			// Lets the table be used directly in foreach. Each item is a row from Rows, typed as
			// object, to be cast to TBL_SensorConfigurationsRow.
			return this.Rows.GetEnumerator();
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		private void InitClass() {
			// EEprom_Data is the only binary column, and each row holds one byte array in it.
			this.columnEEprom_Data = new DataColumn("EEprom_Data", typeof(byte[]), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnEEprom_Data);
			this.columnCloneWarningNote = new DataColumn("CloneWarningNote", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnCloneWarningNote);
			this.columnConfigurationName = new DataColumn("ConfigurationName", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnConfigurationName);
			// DateSaved is a DateTime column, so reading it while unset throws instead of
			// returning a default date.
			this.columnDateSaved = new DataColumn("DateSaved", typeof(System.DateTime), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnDateSaved);
			// SystemRecord is a bool column. Like DateSaved, it has no default value set here, so
			// new rows hold DBNull until it is assigned.
			this.columnSystemRecord = new DataColumn("SystemRecord", typeof(bool), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnSystemRecord);
			// This and the three UserLong columns are int columns. Their getters fail on DBNull,
			// which IsSensorSerialNumberNull and the IsUserLong…Null methods let callers test
			// first.
			this.columnSensorSerialNumber = new DataColumn("SensorSerialNumber", typeof(int), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnSensorSerialNumber);
			this.columnUserComment1 = new DataColumn("UserComment1", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnUserComment1);
			this.columnUserComment2 = new DataColumn("UserComment2", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnUserComment2);
			this.columnUserComment3 = new DataColumn("UserComment3", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnUserComment3);
			this.columnUserLong1 = new DataColumn("UserLong1", typeof(int), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnUserLong1);
			this.columnUserLong2 = new DataColumn("UserLong2", typeof(int), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnUserLong2);
			this.columnUserLong3 = new DataColumn("UserLong3", typeof(int), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnUserLong3);
			// VoltType is a string column here, as it is in dsModelData.
			this.columnVoltType = new DataColumn("VoltType", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnVoltType);
			this.columnSensorPackageSize = new DataColumn("SensorPackageSize", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnSensorPackageSize);
			this.columnSensorPackageMaterials = new DataColumn("SensorPackageMaterials", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnSensorPackageMaterials);
			this.columnProgrammedBy = new DataColumn("ProgrammedBy", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnProgrammedBy);
			this.columnPickListName = new DataColumn("PickListName", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnPickListName);
			this.columnLableText = new DataColumn("LableText", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnLableText);
			this.columnAuthor = new DataColumn("Author", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnAuthor);
			// Passing true makes ConfigurationName the primary key, which FindByConfigurationName
			// relies on. A second row with the same name throws ConstraintException when added.
			this.Constraints.Add(new UniqueConstraint("TBL_SensorConfigurationsKey1", new DataColumn[] {
								this.columnConfigurationName}, true));
			// A row with no ConfigurationName is refused when added, which is why its getter has
			// no DBNull handling.
			this.columnConfigurationName.AllowDBNull = false;
			// Unique is set on top of the primary-key constraint, and both require distinct names.
			this.columnConfigurationName.Unique = true;
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public TBL_SensorConfigurationsRow NewTBL_SensorConfigurationsRow() {
			// Creates a detached typed row with the table's schema. It joins the table only at
			// Rows.Add, where the key and null rules are checked.
			return ((TBL_SensorConfigurationsRow)(this.NewRow()));
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
			// DataTable.NewRow calls this override, so every row this table creates is a
			// TBL_SensorConfigurationsRow and the casts in NewTBL_SensorConfigurationsRow and
			// FindByConfigurationName hold.
			return new TBL_SensorConfigurationsRow(builder);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override System.Type GetRowType() {
			// Tells DataTable which class its rows are, matching the builder override above.
			return typeof(TBL_SensorConfigurationsRow);
		}
	}
	
	/// <summary>
	/// Represents strongly named DataRow class.
	/// </summary>
	public partial class TBL_SensorConfigurationsRow : DataRow {
		private TBL_SensorConfigurationsDataTable tableTBL_SensorConfigurations;
		
		[System.Diagnostics.DebuggerNonUserCode()]
		internal TBL_SensorConfigurationsRow(DataRowBuilder rb) : 
				base(rb) {
			// The table is cast and cached once, so each property reaches its column directly.
			this.tableTBL_SensorConfigurations = ((TBL_SensorConfigurationsDataTable)(this.Table));
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public byte[] EEprom_Data {
			get {
				try {
					// On DBNull the byte[] cast fails, and the InvalidCastException becomes a
					// StrongTypingException that carries it as inner exception.
					return ((byte[])(this[this.tableTBL_SensorConfigurations.EEprom_DataColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'EEprom_Data\' in table \'TBL_SensorConfigurations\' is DBNull.", e);
				}
			}
			set {
				this[this.tableTBL_SensorConfigurations.EEprom_DataColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string CloneWarningNote {
			get {
				try {
					// CloneWarningNote may be DBNull in a new or loaded row. Reading it then
					// throws StrongTypingException instead of returning null.
					return ((string)(this[this.tableTBL_SensorConfigurations.CloneWarningNoteColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'CloneWarningNote\' in table \'TBL_SensorConfigurations\' is DBNull.", e);
				}
			}
			set {
				// Assigning a note on an unchanged row in the table marks that row as modified.
				this[this.tableTBL_SensorConfigurations.CloneWarningNoteColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string ConfigurationName {
			get {
				// No try block is needed here because the key column cannot hold DBNull once the
				// row is in the table.
				return ((string)(this[this.tableTBL_SensorConfigurations.ConfigurationNameColumn]));
			}
			set {
				// Changing the name changes the key, so a value already used by another row in the
				// table throws ConstraintException.
				this[this.tableTBL_SensorConfigurations.ConfigurationNameColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public System.DateTime DateSaved {
			get {
				try {
					// DateTime is a value type, so the unboxing cast fails on DBNull and the
					// failure is rewrapped as StrongTypingException.
					return ((System.DateTime)(this[this.tableTBL_SensorConfigurations.DateSavedColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'DateSaved\' in table \'TBL_SensorConfigurations\' is DBNull.", e);
				}
			}
			set {
				// The setter takes a DateTime, so it cannot be used to put DBNull back into the
				// column.
				this[this.tableTBL_SensorConfigurations.DateSavedColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool SystemRecord {
			get {
				try {
					// A bool cannot be null, so a DBNull SystemRecord surfaces as
					// StrongTypingException rather than as false.
					return ((bool)(this[this.tableTBL_SensorConfigurations.SystemRecordColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'SystemRecord\' in table \'TBL_SensorConfigurations\' is DBNull.", e);
				}
			}
			set {
				this[this.tableTBL_SensorConfigurations.SystemRecordColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public int SensorSerialNumber {
			get {
				try {
					// Check IsSensorSerialNumberNull first. With DBNull stored, the int cast
					// throws and is rewrapped.
					return ((int)(this[this.tableTBL_SensorConfigurations.SensorSerialNumberColumn]));
				}
				catch (System.InvalidCastException e) {
					// The caught InvalidCastException is passed as the inner exception, so the
					// underlying cast failure stays visible.
					throw new StrongTypingException("The value for column \'SensorSerialNumber\' in table \'TBL_SensorConfigurations\' is DBNull.", e);
				}
			}
			set {
				this[this.tableTBL_SensorConfigurations.SensorSerialNumberColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string UserComment1 {
			get {
				try {
					// The three comment fields share one pattern: a string cast that throws
					// StrongTypingException on DBNull, with IsUserComment1Null and its siblings to
					// test first.
					return ((string)(this[this.tableTBL_SensorConfigurations.UserComment1Column]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'UserComment1\' in table \'TBL_SensorConfigurations\' is DBNull.", e);
				}
			}
			set {
				this[this.tableTBL_SensorConfigurations.UserComment1Column] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string UserComment2 {
			get {
				try {
					return ((string)(this[this.tableTBL_SensorConfigurations.UserComment2Column]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'UserComment2\' in table \'TBL_SensorConfigurations\' is DBNull.", e);
				}
			}
			set {
				this[this.tableTBL_SensorConfigurations.UserComment2Column] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string UserComment3 {
			get {
				try {
					return ((string)(this[this.tableTBL_SensorConfigurations.UserComment3Column]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'UserComment3\' in table \'TBL_SensorConfigurations\' is DBNull.", e);
				}
			}
			set {
				this[this.tableTBL_SensorConfigurations.UserComment3Column] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public int UserLong1 {
			get {
				try {
					// UserLong1 is an int column. With DBNull stored, the read throws
					// StrongTypingException, so IsUserLong1Null guards it.
					return ((int)(this[this.tableTBL_SensorConfigurations.UserLong1Column]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'UserLong1\' in table \'TBL_SensorConfigurations\' is DBNull.", e);
				}
			}
			set {
				this[this.tableTBL_SensorConfigurations.UserLong1Column] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public int UserLong2 {
			get {
				try {
					// This is an int read under the same DBNull-to-StrongTypingException rule as
					// UserLong1.
					return ((int)(this[this.tableTBL_SensorConfigurations.UserLong2Column]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'UserLong2\' in table \'TBL_SensorConfigurations\' is DBNull.", e);
				}
			}
			set {
				this[this.tableTBL_SensorConfigurations.UserLong2Column] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public int UserLong3 {
			get {
				try {
					// Same rule as UserLong1 and UserLong2: test IsUserLong3Null before reading.
					return ((int)(this[this.tableTBL_SensorConfigurations.UserLong3Column]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'UserLong3\' in table \'TBL_SensorConfigurations\' is DBNull.", e);
				}
			}
			set {
				this[this.tableTBL_SensorConfigurations.UserLong3Column] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string VoltType {
			get {
				try {
					// Reading VoltType throws on DBNull, and IsVoltTypeNull reports that case
					// without an exception.
					return ((string)(this[this.tableTBL_SensorConfigurations.VoltTypeColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'VoltType\' in table \'TBL_SensorConfigurations\' is DBNull.", e);
				}
			}
			set {
				this[this.tableTBL_SensorConfigurations.VoltTypeColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string SensorPackageSize {
			get {
				try {
					// SensorPackageSize and SensorPackageMaterials throw StrongTypingException on
					// DBNull, like the other optional strings.
					return ((string)(this[this.tableTBL_SensorConfigurations.SensorPackageSizeColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'SensorPackageSize\' in table \'TBL_SensorConfigurations\' is DBNull.", e);
				}
			}
			set {
				this[this.tableTBL_SensorConfigurations.SensorPackageSizeColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string SensorPackageMaterials {
			get {
				try {
					return ((string)(this[this.tableTBL_SensorConfigurations.SensorPackageMaterialsColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'SensorPackageMaterials\' in table \'TBL_SensorConfigurations\' is DBNull.", e);
				}
			}
			set {
				this[this.tableTBL_SensorConfigurations.SensorPackageMaterialsColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string ProgrammedBy {
			get {
				try {
					// ProgrammedBy throws on DBNull, and IsProgrammedByNull lets callers test
					// first.
					return ((string)(this[this.tableTBL_SensorConfigurations.ProgrammedByColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'ProgrammedBy\' in table \'TBL_SensorConfigurations\' is DBNull.", e);
				}
			}
			set {
				this[this.tableTBL_SensorConfigurations.ProgrammedByColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string PickListName {
			get {
				try {
					// PickListName has the same DBNull rule, so reading an unset value throws
					// StrongTypingException.
					return ((string)(this[this.tableTBL_SensorConfigurations.PickListNameColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'PickListName\' in table \'TBL_SensorConfigurations\' is DBNull.", e);
				}
			}
			set {
				this[this.tableTBL_SensorConfigurations.PickListNameColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string LableText {
			get {
				try {
					// LableText throws StrongTypingException when it holds DBNull, so test
					// IsLableTextNull first.
					return ((string)(this[this.tableTBL_SensorConfigurations.LableTextColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'LableText\' in table \'TBL_SensorConfigurations\' is DBNull.", e);
				}
			}
			set {
				this[this.tableTBL_SensorConfigurations.LableTextColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Author {
			get {
				try {
					// Author throws StrongTypingException on DBNull, and IsAuthorNull is its
					// guard.
					return ((string)(this[this.tableTBL_SensorConfigurations.AuthorColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'Author\' in table \'TBL_SensorConfigurations\' is DBNull.", e);
				}
			}
			set {
				this[this.tableTBL_SensorConfigurations.AuthorColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool IsSensorSerialNumberNull() {
			// IsNull on the column object tests for DBNull without casting, so these checks never
			// throw for a null value.
			return this.IsNull(this.tableTBL_SensorConfigurations.SensorSerialNumberColumn);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool IsUserComment1Null() {
			// True when UserComment1 holds DBNull. Call this before UserComment1 to avoid the
			// StrongTypingException.
			return this.IsNull(this.tableTBL_SensorConfigurations.UserComment1Column);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool IsUserComment2Null() {
			return this.IsNull(this.tableTBL_SensorConfigurations.UserComment2Column);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool IsUserComment3Null() {
			return this.IsNull(this.tableTBL_SensorConfigurations.UserComment3Column);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool IsUserLong1Null() {
			// Guards the UserLong1 int cast. A false result means the getter will return a value.
			return this.IsNull(this.tableTBL_SensorConfigurations.UserLong1Column);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool IsUserLong2Null() {
			// True when UserLong2 holds DBNull.
			return this.IsNull(this.tableTBL_SensorConfigurations.UserLong2Column);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool IsUserLong3Null() {
			// Guards UserLong3 the same way IsUserLong1Null guards UserLong1.
			return this.IsNull(this.tableTBL_SensorConfigurations.UserLong3Column);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool IsVoltTypeNull() {
			// For VoltType this returns true on a freshly created row, since the column has no
			// default value.
			return this.IsNull(this.tableTBL_SensorConfigurations.VoltTypeColumn);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool IsProgrammedByNull() {
			// True for rows where ProgrammedBy was never set or was loaded as DBNull.
			return this.IsNull(this.tableTBL_SensorConfigurations.ProgrammedByColumn);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool IsLableTextNull() {
			// Pairs with LableText: true means its getter would throw.
			return this.IsNull(this.tableTBL_SensorConfigurations.LableTextColumn);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool IsAuthorNull() {
			// Each of these null checks mirrors a getter above that would throw on the same row.
			return this.IsNull(this.tableTBL_SensorConfigurations.AuthorColumn);
		}
	}
}
}
