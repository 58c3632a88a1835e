// Typed DataSet dsUCCrossReference: ObbevexCrossReference of the cross-reference source (UCCrossRefImport; schema Database/CrossReference.sql).
using System.ComponentModel;
using System.Data;

namespace TrayProgrammer {
/// <summary>
/// Represents a strongly typed in-memory cache of data.
/// </summary>
[DesignerCategory("code")]
public partial class dsUCCrossReference : DataSet {
	/// <summary>
	/// Holds the only table in this data set; InitClass creates it and adds it to Tables, so after
	/// construction it is never null and is the same object as the table at index 0 of Tables.
	/// </summary>
	private ObbevexCrossReferenceDataTable tableObbevexCrossReference;
	
	/// <summary>
	/// BeginInit and EndInit bracket InitClass so that the name, namespace and table are all set up
	/// as one initialization step rather than one change at a time.
	/// </summary>
	[System.Diagnostics.DebuggerNonUserCode()]
	public dsUCCrossReference() {
		this.BeginInit();
		InitClass();
		this.EndInit();
	}
	
	/// <summary>
	/// Read-only because the table is created once in InitClass; callers fill or clear its rows but
	/// cannot swap the table, so the field and the Tables collection always agree.
	/// </summary>
	[System.Diagnostics.DebuggerNonUserCode()]
	public ObbevexCrossReferenceDataTable ObbevexCrossReference {
		get {
			return this.tableObbevexCrossReference;
		}
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	private void InitClass() {
		// DataSetName and Namespace are the root element name and XML namespace used when the set
		// is written or read as XML; changing either breaks round-tripping with XML already saved
		// under the current values.
		this.DataSetName = "dsUCCrossReference";
		this.Namespace = "http://tempuri.org/dsUCCrossReference.xsd";
		// The table must be built before it is added, because its constructor already defines
		// every column and the key that the rows rely on.
		this.tableObbevexCrossReference = new ObbevexCrossReferenceDataTable();
		base.Tables.Add(this.tableObbevexCrossReference);
	}
	
	/// <summary>
	/// Represents the strongly named DataTable class.
	/// </summary>
	public partial class ObbevexCrossReferenceDataTable : DataTable, System.Collections.IEnumerable {
		/// <summary>
		/// Each field caches the DataColumn created in InitClass, so the typed row accessors reach
		/// their column by reference instead of looking up a name string on every read or write.
		/// </summary>
		private DataColumn columnModel_Number;
		private DataColumn columnBrand;
		private DataColumn columnVoltage_Type;
		private DataColumn columnDC_Operating_Voltage;
		private DataColumn columnAC_Operating_Voltage;
		private DataColumn columnAC_Voltage_Frequency;
		private DataColumn columnOperating_Mode;
		private DataColumn columnOutput_Type;
		private DataColumn columnSensing_Range;
		private DataColumn columnDiameter;
		private DataColumn columnShielding;
		private DataColumn columnHousing_Style;
		/// <summary>
		/// C# member names swap spaces and hyphens for underscores, while the column names keep
		/// them, for example "_Length - Overall" for this field; code that indexes by name must use
		/// the column's spelling.
		/// </summary>
		private DataColumn column_Length___Overall;
		private DataColumn column_Length___Thread;
		private DataColumn column_Length___Cap;
		private DataColumn column_Length___Barrel;
		private DataColumn column_Material___Housing;
		private DataColumn column_Material___Face;
		private DataColumn column_Material___Cable_Jacket;
		private DataColumn columnSensor_Connection;
		private DataColumn columnNotes;
		private DataColumn columnRejected;
		private DataColumn columnExceptions;
		
		/// <summary>
		/// TableName is set before InitClass, so the table already carries its final name while its
		/// columns and key constraint are being added.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public ObbevexCrossReferenceDataTable() {
			this.TableName = "ObbevexCrossReference";
			this.BeginInit();
			this.InitClass();
			this.EndInit();
		}
		
		/// <summary>
		/// Each column property returns the field filled in InitClass; the matching row property
		/// and Is...Null method on ObbevexCrossReferenceRow read the same column object, which
		/// keeps all three tied to one column.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn Model_NumberColumn {
			get {
				return this.columnModel_Number;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn BrandColumn {
			get {
				return this.columnBrand;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn Voltage_TypeColumn {
			get {
				return this.columnVoltage_Type;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn DC_Operating_VoltageColumn {
			get {
				return this.columnDC_Operating_Voltage;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn AC_Operating_VoltageColumn {
			get {
				return this.columnAC_Operating_Voltage;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn AC_Voltage_FrequencyColumn {
			get {
				return this.columnAC_Voltage_Frequency;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn Operating_ModeColumn {
			get {
				return this.columnOperating_Mode;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn Output_TypeColumn {
			get {
				return this.columnOutput_Type;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn Sensing_RangeColumn {
			get {
				return this.columnSensing_Range;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn DiameterColumn {
			get {
				return this.columnDiameter;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn ShieldingColumn {
			get {
				return this.columnShielding;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn Housing_StyleColumn {
			get {
				return this.columnHousing_Style;
			}
		}
		
		/// <summary>
		/// Returns the decimal column whose name is "_Length - Overall"; the other three length
		/// columns are also decimal, which is why their row getters unbox to decimal rather than
		/// cast to string.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn _Length___OverallColumn {
			get {
				return this.column_Length___Overall;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn _Length___ThreadColumn {
			get {
				return this.column_Length___Thread;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn _Length___CapColumn {
			get {
				return this.column_Length___Cap;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn _Length___BarrelColumn {
			get {
				return this.column_Length___Barrel;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn _Material___HousingColumn {
			get {
				return this.column_Material___Housing;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn _Material___FaceColumn {
			get {
				return this.column_Material___Face;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn _Material___Cable_JacketColumn {
			get {
				return this.column_Material___Cable_Jacket;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn Sensor_ConnectionColumn {
			get {
				return this.columnSensor_Connection;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn NotesColumn {
			get {
				return this.columnNotes;
			}
		}
		
		/// <summary>
		/// Rejected and Exceptions are the only bool columns; their row getters unbox to bool and
		/// throw StrongTypingException if the value is DBNull.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn RejectedColumn {
			get {
				return this.columnRejected;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public DataColumn ExceptionsColumn {
			get {
				return this.columnExceptions;
			}
		}
		
		/// <summary>
		/// Lets a foreach run straight over the table; each item is a DataRow typed as object, and
		/// it can be cast to ObbevexCrossReferenceRow because NewRowFromBuilder builds every row as
		/// that type.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public virtual System.Collections.IEnumerator GetEnumerator() {
			return this.Rows.GetEnumerator();
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		private void InitClass() {
			// Columns are added in this order, so their ordinals run from 0 for Model_Number to 22
			// for Exceptions; code that reads values by position depends on this order.
			this.columnModel_Number = new DataColumn("Model_Number", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnModel_Number);
			this.columnBrand = new DataColumn("Brand", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnBrand);
			this.columnVoltage_Type = new DataColumn("Voltage_Type", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnVoltage_Type);
			// The voltage, frequency, range and diameter values are stored as strings, so no
			// numeric check happens when they are set and any text is accepted as it stands.
			this.columnDC_Operating_Voltage = new DataColumn("DC_Operating_Voltage", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnDC_Operating_Voltage);
			this.columnAC_Operating_Voltage = new DataColumn("AC_Operating_Voltage", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnAC_Operating_Voltage);
			this.columnAC_Voltage_Frequency = new DataColumn("AC_Voltage_Frequency", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnAC_Voltage_Frequency);
			this.columnOperating_Mode = new DataColumn("Operating_Mode", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnOperating_Mode);
			this.columnOutput_Type = new DataColumn("Output_Type", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnOutput_Type);
			this.columnSensing_Range = new DataColumn("Sensing_Range", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnSensing_Range);
			this.columnDiameter = new DataColumn("Diameter", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnDiameter);
			this.columnShielding = new DataColumn("Shielding", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnShielding);
			this.columnHousing_Style = new DataColumn("Housing_Style", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnHousing_Style);
			// The four length columns are decimal; assigning text that cannot be converted to
			// decimal fails when the value is set, not when it is read.
			this.column_Length___Overall = new DataColumn("_Length - Overall", typeof(decimal), null, System.Data.MappingType.Element);
			base.Columns.Add(this.column_Length___Overall);
			this.column_Length___Thread = new DataColumn("_Length - Thread", typeof(decimal), null, System.Data.MappingType.Element);
			base.Columns.Add(this.column_Length___Thread);
			this.column_Length___Cap = new DataColumn("_Length - Cap", typeof(decimal), null, System.Data.MappingType.Element);
			base.Columns.Add(this.column_Length___Cap);
			this.column_Length___Barrel = new DataColumn("_Length - Barrel", typeof(decimal), null, System.Data.MappingType.Element);
			base.Columns.Add(this.column_Length___Barrel);
			// MappingType.Element makes each column an XML child element of its row when written
			// out; passing null as the expression means each column stores values rather than
			// computing them.
			this.column_Material___Housing = new DataColumn("_Material - Housing", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.column_Material___Housing);
			this.column_Material___Face = new DataColumn("_Material - Face", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.column_Material___Face);
			this.column_Material___Cable_Jacket = new DataColumn("_Material - Cable Jacket", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.column_Material___Cable_Jacket);
			this.columnSensor_Connection = new DataColumn("Sensor_Connection", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnSensor_Connection);
			this.columnNotes = new DataColumn("Notes", typeof(string), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnNotes);
			// Rejected and Exceptions store bools and get no default here, so a new row holds
			// DBNull in both until it is assigned.
			this.columnRejected = new DataColumn("Rejected", typeof(bool), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnRejected);
			this.columnExceptions = new DataColumn("Exceptions", typeof(bool), null, System.Data.MappingType.Element);
			base.Columns.Add(this.columnExceptions);
			// The final true makes Model_Number the table's primary key, so Rows.Find with a model
			// number finds one row. If a row with model number "A1" exists, adding a second row
			// with "A1" raises a ConstraintException and the second row is not added.
			this.Constraints.Add(new UniqueConstraint("ObbevexCrossReferenceKey1", new DataColumn[] {
								this.columnModel_Number}, true));
			// Model_Number must hold a value in any row that is in the table; adding a row whose
			// model number is still DBNull is rejected.
			this.columnModel_Number.AllowDBNull = false;
			// Marks the column unique, in line with the key constraint added just above; both
			// rules cover the same single column.
			this.columnModel_Number.Unique = true;
		}
		
		/// <summary>
		/// Overriding this makes the table's NewRow return an ObbevexCrossReferenceRow, which is
		/// the only way such a row is created because its constructor is internal.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
			return new ObbevexCrossReferenceRow(builder);
		}
		
		/// <summary>
		/// Tells the table which row type to use when it builds typed row arrays, so they match the
		/// rows made by NewRowFromBuilder.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override System.Type GetRowType() {
			return typeof(ObbevexCrossReferenceRow);
		}
	}
	
	/// <summary>
	/// Represents strongly named DataRow class.
	/// </summary>
	public partial class ObbevexCrossReferenceRow : DataRow {
		/// <summary>
		/// Keeps the owning table already cast to its typed class, so each property reaches its
		/// column through a field read instead of casting Table on every call.
		/// </summary>
		private ObbevexCrossReferenceDataTable tableObbevexCrossReference;
		
		/// <summary>
		/// Called only from NewRowFromBuilder; the base constructor links the row to its table
		/// first, which is why Table can be read and cast in the next step.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		internal ObbevexCrossReferenceRow(DataRowBuilder rb) : 
				base(rb) {
			this.tableObbevexCrossReference = ((ObbevexCrossReferenceDataTable)(this.Table));
		}
		
		/// <summary>
		/// No try/catch here, since the key rules forbid a null model number once the row is in the
		/// table; a value that is not a string still fails the cast.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Model_Number {
			// Reads go through the cached column object, so the lookup does not depend on the
			// column's name string.
			get {
				return ((string)(this[this.tableObbevexCrossReference.Model_NumberColumn]));
			}
			set {
				this[this.tableObbevexCrossReference.Model_NumberColumn] = value;
			}
		}
		
		/// <summary>
		/// A DBNull value fails the string cast with InvalidCastException; the catch turns that
		/// into a StrongTypingException naming the column and table, and keeps the first exception
		/// as its inner exception.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Brand {
			get {
				// Call IsBrandNull first when the column may be empty; this getter has no way to
				// return "no value" other than throwing.
				try {
					return ((string)(this[this.tableObbevexCrossReference.BrandColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'Brand\' in table \'ObbevexCrossReference\' is DBNull.", e);
				}
			}
			// The setter writes straight through the row indexer, so the usual DataRow rules
			// apply, such as raising column change events and recording a proposed value while the
			// row is being edited.
			set {
				this[this.tableObbevexCrossReference.BrandColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Voltage_Type {
			get {
				try {
					return ((string)(this[this.tableObbevexCrossReference.Voltage_TypeColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'Voltage_Type\' in table \'ObbevexCrossReference\' is DBNull.", e);
				}
			}
			set {
				this[this.tableObbevexCrossReference.Voltage_TypeColumn] = value;
			}
		}
		
		/// <summary>
		/// This and the other string properties follow the same pattern as Brand: return the stored
		/// string, or throw StrongTypingException when the value is DBNull.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public string DC_Operating_Voltage {
			get {
				try {
					return ((string)(this[this.tableObbevexCrossReference.DC_Operating_VoltageColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'DC_Operating_Voltage\' in table \'ObbevexCrossReference\' is DBNull.", e);
				}
			}
			set {
				this[this.tableObbevexCrossReference.DC_Operating_VoltageColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string AC_Operating_Voltage {
			get {
				try {
					return ((string)(this[this.tableObbevexCrossReference.AC_Operating_VoltageColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'AC_Operating_Voltage\' in table \'ObbevexCrossReference\' is DBNull.", e);
				}
			}
			set {
				this[this.tableObbevexCrossReference.AC_Operating_VoltageColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string AC_Voltage_Frequency {
			get {
				try {
					return ((string)(this[this.tableObbevexCrossReference.AC_Voltage_FrequencyColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'AC_Voltage_Frequency\' in table \'ObbevexCrossReference\' is DBNull.", e);
				}
			}
			set {
				this[this.tableObbevexCrossReference.AC_Voltage_FrequencyColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Operating_Mode {
			get {
				try {
					return ((string)(this[this.tableObbevexCrossReference.Operating_ModeColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'Operating_Mode\' in table \'ObbevexCrossReference\' is DBNull.", e);
				}
			}
			set {
				this[this.tableObbevexCrossReference.Operating_ModeColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Output_Type {
			get {
				try {
					return ((string)(this[this.tableObbevexCrossReference.Output_TypeColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'Output_Type\' in table \'ObbevexCrossReference\' is DBNull.", e);
				}
			}
			set {
				this[this.tableObbevexCrossReference.Output_TypeColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Sensing_Range {
			get {
				try {
					return ((string)(this[this.tableObbevexCrossReference.Sensing_RangeColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'Sensing_Range\' in table \'ObbevexCrossReference\' is DBNull.", e);
				}
			}
			set {
				this[this.tableObbevexCrossReference.Sensing_RangeColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Diameter {
			get {
				try {
					return ((string)(this[this.tableObbevexCrossReference.DiameterColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'Diameter\' in table \'ObbevexCrossReference\' is DBNull.", e);
				}
			}
			set {
				this[this.tableObbevexCrossReference.DiameterColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Shielding {
			get {
				try {
					return ((string)(this[this.tableObbevexCrossReference.ShieldingColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'Shielding\' in table \'ObbevexCrossReference\' is DBNull.", e);
				}
			}
			set {
				this[this.tableObbevexCrossReference.ShieldingColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Housing_Style {
			get {
				try {
					return ((string)(this[this.tableObbevexCrossReference.Housing_StyleColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'Housing_Style\' in table \'ObbevexCrossReference\' is DBNull.", e);
				}
			}
			set {
				this[this.tableObbevexCrossReference.Housing_StyleColumn] = value;
			}
		}
		
		/// <summary>
		/// Unboxing DBNull to decimal also throws InvalidCastException, so an empty length column
		/// gives the same StrongTypingException; use Is_Length___OverallNull before reading.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public decimal _Length___Overall {
			get {
				try {
					return ((decimal)(this[this.tableObbevexCrossReference._Length___OverallColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'_Length - Overall\' in table \'ObbevexCrossReference\' is DBNull.", e);
				}
			}
			// A decimal is boxed when stored, so the value read back has the same numeric value
			// and scale, for example 12.50 stays 12.50.
			set {
				this[this.tableObbevexCrossReference._Length___OverallColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public decimal _Length___Thread {
			get {
				try {
					return ((decimal)(this[this.tableObbevexCrossReference._Length___ThreadColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'_Length - Thread\' in table \'ObbevexCrossReference\' is DBNull.", e);
				}
			}
			set {
				this[this.tableObbevexCrossReference._Length___ThreadColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public decimal _Length___Cap {
			get {
				try {
					return ((decimal)(this[this.tableObbevexCrossReference._Length___CapColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'_Length - Cap\' in table \'ObbevexCrossReference\' is DBNull.", e);
				}
			}
			set {
				this[this.tableObbevexCrossReference._Length___CapColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public decimal _Length___Barrel {
			get {
				try {
					return ((decimal)(this[this.tableObbevexCrossReference._Length___BarrelColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'_Length - Barrel\' in table \'ObbevexCrossReference\' is DBNull.", e);
				}
			}
			set {
				this[this.tableObbevexCrossReference._Length___BarrelColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string _Material___Housing {
			get {
				try {
					return ((string)(this[this.tableObbevexCrossReference._Material___HousingColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'_Material - Housing\' in table \'ObbevexCrossReference\' is DBNull.", e);
				}
			}
			set {
				this[this.tableObbevexCrossReference._Material___HousingColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string _Material___Face {
			get {
				try {
					return ((string)(this[this.tableObbevexCrossReference._Material___FaceColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'_Material - Face\' in table \'ObbevexCrossReference\' is DBNull.", e);
				}
			}
			set {
				this[this.tableObbevexCrossReference._Material___FaceColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string _Material___Cable_Jacket {
			get {
				try {
					return ((string)(this[this.tableObbevexCrossReference._Material___Cable_JacketColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'_Material - Cable Jacket\' in table \'ObbevexCrossReference\' is DBNull.", e);
				}
			}
			set {
				this[this.tableObbevexCrossReference._Material___Cable_JacketColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Sensor_Connection {
			get {
				try {
					return ((string)(this[this.tableObbevexCrossReference.Sensor_ConnectionColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'Sensor_Connection\' in table \'ObbevexCrossReference\' is DBNull.", e);
				}
			}
			set {
				this[this.tableObbevexCrossReference.Sensor_ConnectionColumn] = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Notes {
			get {
				try {
					return ((string)(this[this.tableObbevexCrossReference.NotesColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'Notes\' in table \'ObbevexCrossReference\' is DBNull.", e);
				}
			}
			set {
				this[this.tableObbevexCrossReference.NotesColumn] = value;
			}
		}
		
		/// <summary>
		/// An empty Rejected value throws rather than reading as false, so a row whose flag was
		/// never set cannot be told apart from a set flag by catching a default; check
		/// IsNull(RejectedColumn) on the row first.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool Rejected {
			get {
				try {
					// The value is unboxed straight to bool, so only a stored bool passes; DBNull
					// is turned into the StrongTypingException below.
					return ((bool)(this[this.tableObbevexCrossReference.RejectedColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'Rejected\' in table \'ObbevexCrossReference\' is DBNull.", e);
				}
			}
			set {
				this[this.tableObbevexCrossReference.RejectedColumn] = value;
			}
		}
		
		/// <summary>
		/// Works like Rejected: an empty Exceptions value throws StrongTypingException, so test
		/// IsNull(ExceptionsColumn) on the row before reading.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool Exceptions {
			get {
				try {
					return ((bool)(this[this.tableObbevexCrossReference.ExceptionsColumn]));
				}
				catch (System.InvalidCastException e) {
					throw new StrongTypingException("The value for column \'Exceptions\' in table \'ObbevexCrossReference\' is DBNull.", e);
				}
			}
			set {
				this[this.tableObbevexCrossReference.ExceptionsColumn] = value;
			}
		}
		
		/// <summary>
		/// Returns true when Brand holds DBNull; calling this before the Brand getter is how a
		/// caller avoids the StrongTypingException.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool IsBrandNull() {
			return this.IsNull(this.tableObbevexCrossReference.BrandColumn);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool IsVoltage_TypeNull() {
			return this.IsNull(this.tableObbevexCrossReference.Voltage_TypeColumn);
		}
		
		/// <summary>
		/// Each Is...Null method calls DataRow.IsNull with the cached column object, so the check
		/// looks at the same column the matching property reads.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool IsDC_Operating_VoltageNull() {
			return this.IsNull(this.tableObbevexCrossReference.DC_Operating_VoltageColumn);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool IsAC_Operating_VoltageNull() {
			return this.IsNull(this.tableObbevexCrossReference.AC_Operating_VoltageColumn);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool IsAC_Voltage_FrequencyNull() {
			return this.IsNull(this.tableObbevexCrossReference.AC_Voltage_FrequencyColumn);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool IsOperating_ModeNull() {
			return this.IsNull(this.tableObbevexCrossReference.Operating_ModeColumn);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool IsOutput_TypeNull() {
			return this.IsNull(this.tableObbevexCrossReference.Output_TypeColumn);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool IsSensing_RangeNull() {
			return this.IsNull(this.tableObbevexCrossReference.Sensing_RangeColumn);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool IsDiameterNull() {
			return this.IsNull(this.tableObbevexCrossReference.DiameterColumn);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool IsShieldingNull() {
			return this.IsNull(this.tableObbevexCrossReference.ShieldingColumn);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool IsHousing_StyleNull() {
			return this.IsNull(this.tableObbevexCrossReference.Housing_StyleColumn);
		}
		
		/// <summary>
		/// Returns true when the overall length column holds DBNull; since the decimal getter
		/// cannot return an empty value, this is the only typed way to find a missing length.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool Is_Length___OverallNull() {
			return this.IsNull(this.tableObbevexCrossReference._Length___OverallColumn);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool Is_Length___ThreadNull() {
			return this.IsNull(this.tableObbevexCrossReference._Length___ThreadColumn);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool Is_Length___CapNull() {
			return this.IsNull(this.tableObbevexCrossReference._Length___CapColumn);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool Is_Length___BarrelNull() {
			return this.IsNull(this.tableObbevexCrossReference._Length___BarrelColumn);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool Is_Material___HousingNull() {
			return this.IsNull(this.tableObbevexCrossReference._Material___HousingColumn);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool Is_Material___FaceNull() {
			return this.IsNull(this.tableObbevexCrossReference._Material___FaceColumn);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool Is_Material___Cable_JacketNull() {
			return this.IsNull(this.tableObbevexCrossReference._Material___Cable_JacketColumn);
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool IsSensor_ConnectionNull() {
			return this.IsNull(this.tableObbevexCrossReference.Sensor_ConnectionColumn);
		}
		
		/// <summary>
		/// Notes is the last column with an Is...Null helper; Model_Number has none because the
		/// table does not allow it to be null.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public bool IsNotesNull() {
			return this.IsNull(this.tableObbevexCrossReference.NotesColumn);
		}
	}
}
}
