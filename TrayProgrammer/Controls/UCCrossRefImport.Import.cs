/*
 * Turns each row of the cross-reference table into a sensor configuration row by parsing its
 * voltage, operating mode, output type, sensing range, diameter and shielding text, then building
 * an in-memory sensor through BriroMexPort.SensorPort and storing its serialized bytes in the row.
 * Each row's notes are gathered into one comma-separated message, which is written to a text file,
 * stored on the configuration row and used to set the source row's Exceptions and Rejected flags.
 * Rows that fail a check are deleted or never added. The loop runs only while bIsBusy stays true.
 * If it is still true at the end, the configurations dataset is saved and refilled first, and the
 * cross-reference dataset is saved only after that save succeeds. The exception file is then
 * opened with the shell.
 */
using System;
using System.Windows.Forms;

using System.Data.OleDb;
using System.Collections;
using System.Diagnostics;
using System.Text;
using System.IO;

using BralaVex;


namespace TrayProgrammer.Controls
{
    internal partial class UCCrossRefImport : UserControl
    {
        /// <summary>
        /// Read before every row and again before saving; ImportData never sets it, so the caller
        /// must set it true first, and once it is false the remaining rows and the whole save are
        /// skipped.
        /// </summary>
        private bool bIsBusy = false;

        /// <summary>
        /// Writes dsUCCrossReference1 back so the per-row Rejected and Exceptions flags persist; it
        /// is used only after the configurations save has succeeded.
        /// </summary>
        private OleDbDataAdapter oleDbDataAdapterCrossRef;
        /// <summary>
        /// Saves the configuration rows added, changed or deleted here, then refills the same
        /// dataset; the row count from the refill is shown in textBoxTPRecordCount.
        /// </summary>
        private OleDbDataAdapter oleDbDataAdapterTrayProgrammer;
        private TextBox textBoxTPRecordCount;
        private ProgressBar progressBar1;
        private Label labelStatus;
        private Label labelExceptions;
        private Label labelRejections;
        private CheckBox checkBoxIncludeDiameterDifferences;
        /// <summary>
        /// Source of the import; every ObbevexCrossReference row is read once, in table order.
        /// </summary>
        private dsUCCrossReference dsUCCrossReference1;
        /// <summary>
        /// Target table, looked up by ConfigurationName, which is matched against the source
        /// Model_Number.
        /// </summary>
        private dsSensorConfigurations dsSensorConfigurations1;

        /// <summary>
        /// Runs on the UI thread and uses DoEvents to keep the form responsive, so it returns only
        /// after all rows are handled and the databases are saved.
        /// </summary>
        private void ImportData()
        {
            // Normalized model numbers of the rows accepted so far in this run, used to mark later
            // rows that collide with them.
            ArrayList arrayListModelNumbers = new ArrayList();

            dsSensorConfigurations.TBL_SensorConfigurationsDataTable dataTable = dsSensorConfigurations1.TBL_SensorConfigurations;

            System.IO.MemoryStream m;

            dsSensorConfigurations.TBL_SensorConfigurationsRow r;

            System.Reflection.Assembly assemblyEntry = System.Reflection.Assembly.GetExecutingAssembly();
            Version version = assemblyEntry.GetName().Version;

            // Packs the assembly version into one byte for every SensorPort built below, e.g.
            // version 2.3 gives 2*10+3 = 23.
            byte byteVersion = (byte)(version.Major * 10 + version.Minor);

            this.labelStatus.Text = "Processing Crossreference";

            // A relative path, so the file lands in the current working directory; the
            // StreamWriter overwrites it on each run.
            string ExceptionFilePath = "CrossRefImportExceptions.txt";
            // Taken once, so every row saved in this run gets the same DateSaved.
            DateTime now = DateTime.Now;
            using (StreamWriter wSR = new StreamWriter(ExceptionFilePath))
            {
                int iExceptionCount = 0, iRejectionCount = 0, maxRange = 0;

                // Separator appended after every message fragment; a single trailing one is cut
                // off before the text is stored or written.
                string message = ",";
                StringBuilder stringBuilderMessage = new StringBuilder("");

                // One step per source row; Increment runs before the row is processed, so a
                // stopped run leaves the bar part-filled.
                this.progressBar1.Maximum = dsUCCrossReference1.ObbevexCrossReference.Rows.Count;
                this.progressBar1.Value = 0;

                string sSensorTypeDescription = "";


                foreach (dsUCCrossReference.ObbevexCrossReferenceRow r1 in dsUCCrossReference1.ObbevexCrossReference)
                {
                    // Clears the previous row's messages, since the builder is reused across rows.
                    stringBuilderMessage.Length = 0;

                    // Stopping takes effect between rows, and it also skips the save after the
                    // loop.
                    if (!bIsBusy) { break; }

                    // Lets pending window messages run between rows, so the progress bar and
                    // labels repaint during a long import.
                    System.Windows.Forms.Application.DoEvents();
                    this.progressBar1.Increment(1);

                    bool bMetalHousing = false;
                    byte byteDiameter = 0;
                    BralaVex.ESensorType eSensorType = BralaVex.ESensorType.G4;
                    BralaVex.EVoltageType eVoltageType = BralaVex.EVoltageType.None;
                    BralaVex.EModelType eModelType = BralaVex.EModelType.None;
                    // -1 means not yet set; the output and mode switches further down act only on
                    // the values 0 to 3 and 1 to 2.
                    int iModeFlag1 = -1;
                    int iOutputFlag1 = -1;
                    int iSensingRangeCM = -1;
                    // Any check below can set this, and nothing clears it, so one failed check
                    // rejects the whole row.
                    bool bRemoveDRow = false;
                    // True when no configuration row matched; such a row stays detached and is
                    // added to the table only if it is accepted.
                    bool bNewDRow = false;

                    // An existing configuration is overwritten in place; a new one is keyed by the
                    // raw Model_Number.
                    r = dataTable.FindByConfigurationName(r1.Model_Number);
                    if (r == null)
                    {
                        bNewDRow = true;

                        r = dataTable.NewTBL_SensorConfigurationsRow();
                        r.ConfigurationName = r1.Model_Number;
                    }

                    // Strips spaces, dashes, dots and backslashes for duplicate detection only,
                    // e.g. "AB-12 3.4" becomes "AB1234"; the stored ConfigurationName keeps its
                    // original form.
                    string stringModelNumber = r.ConfigurationName;
                    stringModelNumber = stringModelNumber.Replace(" ", ""); // keep first
                    stringModelNumber = stringModelNumber.Replace("-", "");
                    stringModelNumber = stringModelNumber.Replace(".", "");
                    stringModelNumber = stringModelNumber.Replace(@"\", "");

                    r.ProgrammedBy = "Northwind Automation";
                    // A null or empty Brand gives the Author "New", and PickListName always copies
                    // Author.
                    if (r1.IsBrandNull() || r1.Brand.Length == 0)
                    { r.Author = "New"; }
                    else { r.Author = r1.Brand; }
                    r.PickListName = r.Author;

                    // A null voltage type becomes empty text, which falls to the default branch
                    // and leaves eVoltageType as None; "AC/DC" is accepted as ACDC but adds a
                    // message.
                    String stringValue = r1.IsVoltage_TypeNull() ? "" : r1.Voltage_Type.Trim();

                    switch (stringValue)
                    {
                        case "DC": eVoltageType = BralaVex.EVoltageType.DC; break;
                        case "AC": eVoltageType = BralaVex.EVoltageType.AC; break;
                        case "AC/DC": stringBuilderMessage.Append(string.Format("{0} {1} {2}{3}", "Voltage type", stringValue, "is not currently available", message)); eVoltageType = BralaVex.EVoltageType.ACDC; break;
                        default: Trace.Assert(false, "unhandled value(" + stringValue + ")"); break;
                    }



                    // Dots are removed first, so "N.O." matches "NO" and "N.C. Default" matches
                    // "NC Default".
                    stringValue = r1.IsOperating_ModeNull() ? "" : r1.Operating_Mode;
                    stringValue = stringValue.Replace(".", "");
                    // Flags NAMUR only when it appears after the first character; the mode then
                    // falls to the default branch below and is also converted to N.O.
                    if (stringValue.IndexOf("NAMUR") > 0)
                    { stringBuilderMessage.Append(string.Format("{0} {1} {2}{3}", "Operating mode", stringValue, "is not currently available", message)); }

                    // Only NC and NC Default give 2; every other case, the default included, gives
                    // 1, so iModeFlag1 is never -1 after this switch. Only plain NO and NC add no
                    // message.
                    switch (stringValue)
                    {
                        case "NO": iModeFlag1 = 1; break;
                        case "NO Default": stringBuilderMessage.Append(string.Format("{0} {1} {2}{3}", "Operating mode", stringValue, "converted to N.O.", message)); iModeFlag1 = 1; break;
                        case "NC": iModeFlag1 = 2; break;
                        case "NC Default": stringBuilderMessage.Append(string.Format("{0} {1} {2}{3}", "Operating mode", stringValue, "converted to N.C.", message)); iModeFlag1 = 2; break;
                        case "Programmable": stringBuilderMessage.Append(string.Format("{0} {1} {2}{3}", "Operating mode", stringValue, "converted to N.O.", message)); iModeFlag1 = 1; break;

                        case "Complementary": stringBuilderMessage.Append(string.Format("{0} {1} {2}{3}", "Operating mode", stringValue, "converted to N.O.", message)); iModeFlag1 = 1; break;
                        case "Complementary NO and NC": stringBuilderMessage.Append(string.Format("{0} {1} {2}{3}", "Operating mode", stringValue, "converted to N.O.", message)); iModeFlag1 = 1; break;

                        case "NO or NC": stringBuilderMessage.Append(string.Format("{0} {1} {2}{3}", "Operating mode", stringValue, "converted to N.O.", message)); iModeFlag1 = 1; break;
                        case "NO and NC": stringBuilderMessage.Append(string.Format("{0} {1} {2}{3}", "Operating mode", stringValue, "converted to N.O.", message)); iModeFlag1 = 1; break;

                        case "SPDT Relay": stringBuilderMessage.Append(string.Format("{0} {1} {2}{3}", "Operating mode", stringValue, "is not supported. Converted to N.O.", message)); iModeFlag1 = 1; break;
                        case "SPDT": stringBuilderMessage.Append(string.Format("{0} {1} {2}{3}", "Operating mode", stringValue, "is not supported. Converted to N.O.", message)); iModeFlag1 = 1; break;
                        case "Linear Analog": stringBuilderMessage.Append(string.Format("{0} {1} {2}{3}", "Operating mode", stringValue, "is not supported. Converted to N.O.", message)); iModeFlag1 = 1; break;
                        default: stringBuilderMessage.Append(string.Format("{0} {1} {2}{3}", "Operating mode", stringValue, "converted to N.O.", message)); iModeFlag1 = 1; break;
                    }

                    // Output type is compared in upper case: ANALOG rejects the row, NPN gives 2,
                    // PNP gives 3, empty text gives 1 and 2-WIRE gives 0.
                    stringValue = r1.IsOutput_TypeNull() ? "" : r1.Output_Type.ToUpper(System.Globalization.CultureInfo.CurrentCulture);
                    switch (stringValue)
                    {
                        case "ANALOG": bRemoveDRow = true; break;
                        case "NPN": iOutputFlag1 = 2; break;
                        case "PNP": iOutputFlag1 = 3; break;
                        case "": iOutputFlag1 = 1; break;
                        case "2-WIRE":
                            // A 2-wire output adds a message unless the voltage is AC, but it is
                            // still kept with flag 0.
                            if (eVoltageType != BralaVex.EVoltageType.AC) { stringBuilderMessage.Append(string.Format("({0}) {1} {2}{3}", "Output type", stringValue, " DC not supported", message)); }
                            iOutputFlag1 = 0; break;
                        default:
                            // Text holding both PNP and NPN, or the word COMPLEMENTARY, gives 1;
                            // any other value leaves -1, so no output bit is written for it later.
                            if (stringValue.IndexOf("PNP") > -1 && stringValue.IndexOf("NPN") > -1)
                            {
                                iOutputFlag1 = 1;
                            }
                            else if (stringValue.ToUpper(System.Globalization.CultureInfo.CurrentCulture) == "COMPLEMENTARY")
                            { iOutputFlag1 = 1; }
                            else
                            {
                                System.Diagnostics.Trace.WriteLine("unhandled value(" + stringValue + ")");
                                stringBuilderMessage.Append(string.Format("({0}) {1} {2}{3}", "Output type", stringValue, "unknown value", message));
                            }
                            break;
                    }

                    // Any letter m is removed before parsing, so "8 mm" becomes "8" and "0.8mm"
                    // becomes "0.8".
                    stringValue = r1.IsSensing_RangeNull() ? "" : r1.Sensing_Range.ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture);

                    if (stringValue.IndexOf("m") > -1) { stringValue = stringValue.Replace("m", "").Trim(); }

                    // Ranges are held in hundredths of a millimetre, e.g. "0.8" gives 80 and "8"
                    // gives 800. An unparsable whole number rejects the entry.
                    if (stringValue.IndexOf(".") > -1)
                    { iSensingRangeCM = System.Convert.ToInt16(System.Convert.ToDecimal(stringValue) * 100); }
                    else
                    {
                        // A null range becomes empty text, which ToInt16 cannot parse, so rows
                        // with no sensing range are rejected here.
                        try { iSensingRangeCM = System.Convert.ToInt16(stringValue) * 100; }
                        catch (Exception ex)
                        {
                            Trace.Assert(false, "unhandled value(" + stringValue + ") " + ex.Message);
                            stringBuilderMessage.Append(string.Format("{0} {1} {2}{3}", "Sensing range", stringValue, "is not a number", message));
                            bRemoveDRow = true;
                        }
                    }

                    // An unknown diameter is built as 12 mm and rejected, unless the check box
                    // asks to include diameter differences; an entry rejected above stays so.
                    if (r1.IsDiameterNull() || "0" == r1.Diameter.ToString())
                    {
                        // The OR keeps a rejection set by an earlier check.
                        bRemoveDRow |= !checkBoxIncludeDiameterDifferences.Checked;
                        byteDiameter = 12;
                        stringBuilderMessage.Append(string.Format("{0} {1} {2}{3}", "Sensor diameter", "", "is unknown", message));
                    }
                    else
                    {
                        // Only the "mm" suffix is stripped; "12 mm" becomes "12", while text that
                        // is only "mm" leaves nothing and is built as 12 mm.
                        stringValue = r1.Diameter.ToString();
                        stringValue = stringValue.Replace("mm", "");
                        stringValue = stringValue.Trim();

                        if (stringValue.Length == 0)
                        {
                            {
                                // *** DIAMETER NOT 12,18,30 ***
                                string diameterExceptionText = "diameter is not currently available. ";
                                byteDiameter = 12;
                                bRemoveDRow |= !checkBoxIncludeDiameterDifferences.Checked;

                                // create new Diameter Exception messages
                                string diameterSuggestionText = " Suggestion:" + byteDiameter.ToString() + "mm sensor";
                                stringBuilderMessage.Append(string.Format("{0}mm {1} {2}{3}", stringValue, diameterExceptionText + diameterSuggestionText, message));
                            }
                        }
                        else if (stringValue.Equals("12")) { byteDiameter = 12; }
                        else if (stringValue.Equals("18")) { byteDiameter = 18; }
                        else if (stringValue.Equals("30")) { byteDiameter = 30; }
                        else
                        {
                            // *** DIAMETER NOT 12,18,30 ***
                            string diameterExceptionText = "diameter is not currently available.";
                            // Sizes other than 12, 18 and 30 are rounded up to the next size, e.g.
                            // "8" gives 12, "14" gives 18 and "22" gives 30, and the chosen size
                            // is named in the message.
                            bRemoveDRow |= !checkBoxIncludeDiameterDifferences.Checked;

                            decimal diameterValue = System.Convert.ToDecimal(stringValue);
                            if (diameterValue < 12)
                            {
                                byteDiameter = 12;

                                // create new Diameter Exception messages
                                string diameterSuggestionText = " Suggestion:" + byteDiameter.ToString() + "mm sensor";
                                stringBuilderMessage.Append(string.Format("{0}mm {1}{2}", stringValue, diameterExceptionText + diameterSuggestionText, message));
                            }
                            else if (diameterValue < 18)
                            {
                                byteDiameter = 18;

                                // create new Diameter Exception messages
                                string diameterSuggestionText = " Suggestion:" + byteDiameter.ToString() + "mm sensor";
                                stringBuilderMessage.Append(string.Format("{0}mm {1}{2}", stringValue, diameterExceptionText + diameterSuggestionText, message));
                            }
                            else
                            {
                                byteDiameter = 30;

                                // create new Diameter Exception messages
                                string diameterSuggestionText = " Suggestion:" + byteDiameter.ToString() + "mm sensor";
                                stringBuilderMessage.Append(string.Format("{0}mm {1}{2}", stringValue, diameterExceptionText + diameterSuggestionText, message));
                            }
                        }
                    }

                    // Shielded and Embeddable mean a metal housing; Unshielded, Non-embeddable,
                    // Semi-shielded, Quasi-flush and empty text do not, and an unknown value adds
                    // a message and counts as no metal housing.
                    stringValue = r1.IsShieldingNull() ? "" : r1.Shielding;

                    switch (stringValue)
                    {
                        case "Shielded": bMetalHousing = true; break;
                        case "Unshielded": bMetalHousing = false; break;
                        case "Embeddable": bMetalHousing = true; break;
                        case "Non-embeddable": bMetalHousing = false; break;
                        case "Semi-shielded": bMetalHousing = false; break;
                        case "Quasi-flush": bMetalHousing = false; break;
                        case "": bMetalHousing = false; break;
                        default:
                            stringBuilderMessage.Append(string.Format("({0}) {1} {2}{3}", "Shielding", stringValue, "unknown value", message)); break;
                    }

                    // The model type comes only from diameter and housing; MaxRange returns its
                    // limit in the same hundredths unit as iSensingRangeCM.
                    eModelType = SetModelType(byteDiameter, bMetalHousing);
                    maxRange = MaxRange(eModelType);

                    // A range above the model limit adds a message but does not reject the row,
                    // e.g. 1000 against 800 reads "Sensing range 10mm exceeds ... 8mm".
                    if (iSensingRangeCM > maxRange)
                    {
                        stringBuilderMessage.Append(string.Format("Sensing range {0}mm exceeds {1}mm sensor maximum range of {2}mm.{3}",
                            ((decimal)(iSensingRangeCM / 100)), byteDiameter, maxRange / 100, message));

                    }

                    // An existing row is marked deleted, so the adapter's Update removes it from
                    // the database; a new row is never added to the table.
                    if (bRemoveDRow)
                    {
                        //delete unused Detail row
                        r.Delete();

                        // The prefix makes the message non-empty, so every rejected row is also
                        // counted as an exception and written to the file.
                        stringBuilderMessage = new StringBuilder("*REJECTED*" + stringBuilderMessage.ToString());
                        r1.Rejected = true;

                        ++iRejectionCount;

                        labelRejections.Text = string.Format("{0} rejections.", iRejectionCount);
                    }
                    else
                    {
                        // The sensor is built in memory only, with the version byte from above and
                        // the parsed model and voltage types; the eCLONE mode is set before any
                        // bits are written.
                        BriroMexPort.SensorPort sensorPort = new BriroMexPort.SensorPort("Memory", eSensorType, eModelType, eVoltageType, byteVersion, 0);

                        sensorPort.SensorMap.MemoryMode = BralaVex.EModes.eCLONE;

                        // Output flags 0 and 1 set RST6; 2 clears RST6 and sets RST2; 3 clears
                        // both; -1 leaves the map as built.
                        switch (iOutputFlag1)
                        {
                            case 0:
                                sensorPort.SensorMap.Value(BralaVex.EMemoryID.TYPEFLAG1RST6, true);
                                break;
                            case 1:
                                sensorPort.SensorMap.Value(BralaVex.EMemoryID.TYPEFLAG1RST6, true);
                                break;
                            case 2:
                                sensorPort.SensorMap.Value(BralaVex.EMemoryID.TYPEFLAG1RST6, false);
                                sensorPort.SensorMap.Value(BralaVex.EMemoryID.TYPEFLAG1RST2, true);
                                break;
                            case 3:
                                sensorPort.SensorMap.Value(BralaVex.EMemoryID.TYPEFLAG1RST6, false);
                                sensorPort.SensorMap.Value(BralaVex.EMemoryID.TYPEFLAG1RST2, false);
                                break;
                            default: break;
                        }

                        // Mode 1 sets RST0 and mode 2 clears it.
                        switch (iModeFlag1)
                        {
                            case 1:
                                sensorPort.SensorMap.Value(BralaVex.EMemoryID.TYPEFLAG1RST0, true);
                                break;
                            case 2:
                                sensorPort.SensorMap.Value(BralaVex.EMemoryID.TYPEFLAG1RST0, false);
                                break;
                            default: Trace.Assert(false, "unhandled type(" + iModeFlag1 + ")");
                                break;
                        }

                        int iOffsetValue = iSensingRangeCM;

                        float floatvalue = iOffsetValue;
                        // The release range is 10% above the operating range and is truncated,
                        // e.g. 800 gives 880 and 85 gives 93.
                        int offset1ValueCM = (int)(floatvalue + floatvalue * 0.1f);

                        sensorPort.SensorMap.Value(BralaVex.EMemoryID.OPRANGE1RST, iSensingRangeCM.ToString());
                        sensorPort.SensorMap.Value(BralaVex.EMemoryID.RELRANGE1RST, offset1ValueCM.ToString());

                        // A missing dimension is written as 0, both in the package string and in
                        // the sensor.
                        decimal dimensionOverall = r1.Is_Length___OverallNull() ? 0 : r1._Length___Overall;
                        decimal dimensionThread = r1.Is_Length___ThreadNull() ? 0 : r1._Length___Thread;
                        decimal dimensionCap = r1.Is_Length___CapNull() ? 0 : r1._Length___Cap;
                        decimal dimensionBarrel = r1.Is_Length___BarrelNull() ? 0 : r1._Length___Barrel;

                        // Housing styles containing "Rectangular" use code R with three lengths
                        // and no barrel, e.g. "R,40,0,10,"; all others use T with four lengths.
                        if (!r1.IsHousing_StyleNull() && r1.Housing_Style.ToString().IndexOf("Rectangular") >= 0)
                        {
                            r.SensorPackageSize = string.Format("R,{0},{1},{2},", dimensionOverall, dimensionThread, dimensionCap);
                            sensorPort.Sensor.SetDimensions('R', dimensionOverall, dimensionThread, dimensionCap, 0);
                        }
                        else
                        {
                            r.SensorPackageSize = string.Format("T,{0},{1},{2},{3},", dimensionOverall, dimensionThread, dimensionCap, dimensionBarrel);
                            sensorPort.Sensor.SetDimensions('T', dimensionOverall, dimensionThread, dimensionCap, dimensionBarrel);
                        }

                        string stringMaterials = (r1.Is_Material___HousingNull() ? "" : r1._Material___Housing) + ",";
                        stringMaterials += (r1.Is_Material___FaceNull() ? "" : r1._Material___Face) + ",";
                        stringMaterials += (r1.Is_Material___Cable_JacketNull() ? "" : r1._Material___Cable_Jacket);
                        // Only trailing commas are removed, so housing "steel" with no face or
                        // jacket gives "steel", while an empty face between two values stays as
                        // "steel,,PVC".
                        while (stringMaterials.EndsWith(","))
                        { stringMaterials = stringMaterials.Remove(stringMaterials.Length - 1, 1); }
                        r.SensorPackageMaterials = stringMaterials;

                        // The message is copied into the sensor before serialization and into
                        // CloneWarningNote, so the face and ferrous notes added further down reach
                        // only the file and the Exceptions flag.
                        if (stringBuilderMessage.ToString().Length != 0)
                        {
                            if (stringBuilderMessage.ToString().EndsWith(message))
                            { stringBuilderMessage = new StringBuilder(stringBuilderMessage.ToString().Substring(0, stringBuilderMessage.Length - 1)); }

                            sensorPort.Sensor.CloneException = stringBuilderMessage.ToString();

                            r.CloneWarningNote = stringBuilderMessage.ToString();
                        }

                        m = new MemoryStream();
                        // The sensor image is fixed here; later changes to sensorPort do not reach
                        // the stored bytes.
                        sensorPort.Sensor.SerializeSensor(m);

                        if (r1.IsVoltage_TypeNull())
                        {
                            switch (eVoltageType)
                            {
                                case BralaVex.EVoltageType.DC:
                                    r.VoltType = "DC";
                                    if (!r1.IsDC_Operating_VoltageNull()) { r.VoltType += ", " + r1.DC_Operating_Voltage; }
                                    break;
                                case BralaVex.EVoltageType.AC:
                                    r.VoltType = "AC";
                                    if (!r1.IsAC_Operating_VoltageNull()) { r.VoltType += ", " + r1.AC_Operating_Voltage; }
                                    break;
                                case BralaVex.EVoltageType.ACDC:
                                    r.VoltType = "ACDC";
                                    if (!r1.IsAC_Operating_VoltageNull()) { r.VoltType += ", " + r1.AC_Operating_Voltage; }
                                    if (!r1.IsDC_Operating_VoltageNull()) { r.VoltType += ", " + r1.DC_Operating_Voltage; }
                                    break;
                                default: break;
                            }
                        }
                        else { r.VoltType = r1.Voltage_Type; }
                        if (!r1.IsAC_Voltage_FrequencyNull()) { r.VoltType += ", " + r1.AC_Voltage_Frequency; }
                        r.VoltType = r.VoltType.Replace(" ", "");

                        if (!r1.Is_Material___FaceNull())
                        {
                            stringValue = r1._Material___Face.ToLower(System.Globalization.CultureInfo.CurrentCulture);
                            // Matches "metal" only after the first character of the face material
                            // text.
                            if (stringValue.IndexOf("metal") > 0)
                            {
                                stringBuilderMessage.Append(string.Format("Please verify the sensor application due to sensor face material differences.{0}", message));
                            }
                        }

                        if (!r1.IsNotesNull())
                        {
                            stringValue = r1.Notes.ToLower(System.Globalization.CultureInfo.CurrentCulture);
                            // Also matches "non-ferrous", since only the substring is checked
                            // after the first character.
                            if (stringValue.IndexOf("ferrous") > 0)
                            {
                                stringBuilderMessage.Append(string.Format("Please verify the sensor application due to Ferrous/Non-Ferrous differences.{0}", message));
                            }
                        }

                        // Stores the bytes serialized above as the row's memory image.
                        r.EEprom_Data = m.ToArray();

                        // Shows the range in millimetres, e.g. 80 gives "Sn:(0.8 mm)".
                        sSensorTypeDescription = sensorPort.SensorTypeDescription() + " Sn:(" + (decimal)iSensingRangeCM / 100 + " mm)";

                        r.UserComment1 = sSensorTypeDescription;

                        string stringTemp1 = sensorPort.BriefConfigurationDescription;
                        // These replacements match SensorPort's description text exactly as it is
                        // spelled there.
                        stringTemp1 = stringTemp1.Replace("Channel 1 ", "");
                        stringTemp1 = stringTemp1.Replace("Normmaly Open", "N.O.");
                        stringTemp1 = stringTemp1.Replace("Normmaly Closed", "N.C.");
                        r.UserComment2 = stringTemp1;

                        string sSensingConnection = "";
                        if (!r1.IsSensor_ConnectionNull())
                        {
                            sSensingConnection = r1.Sensor_Connection.ToString();
                        }
                        r.UserComment3 = sSensingConnection;

                        r.SystemRecord = true; // this is a system record
                        r.DateSaved = now;
                        // Only accepted rows are recorded, so a later row with the same normalized
                        // number is still saved, but with ProgrammedBy set to DUPLICATE.
                        if (arrayListModelNumbers.Contains(stringModelNumber))
                        {
                            // mark as an exception
                            r.ProgrammedBy = "DUPLICATE";
                        }
                        else
                        {
                            arrayListModelNumbers.Add(stringModelNumber);
                        }

                        try
                        {
                            // Clears a Rejected flag that an earlier run may have left on the
                            // source row; a new row joins the table only at this point.
                            r1.Rejected = false;
                            if (bNewDRow) { dsSensorConfigurations1.TBL_SensorConfigurations.Rows.Add(r); }
                        }
                        catch (OleDbException oleDbException) { Trace.Assert(false, "error(" + oleDbException.Message + ")"); }
                    }

                    // Set for every row the loop reaches, rejected or not, so a row that is clean
                    // on this run loses an Exceptions flag set before.
                    r1.Exceptions = stringBuilderMessage.ToString().Length > 0;

                    if (stringBuilderMessage.ToString().Length > 0)
                    {
                        ++iExceptionCount;

                        this.labelExceptions.Text = string.Format("{0} exceptions.", iExceptionCount);
                        if (stringBuilderMessage.ToString().EndsWith(message))
                        { stringBuilderMessage = new StringBuilder(stringBuilderMessage.ToString().Substring(0, stringBuilderMessage.Length - 1)); }

                        // The model number is right-aligned in 30 characters, followed by that
                        // row's messages.
                        wSR.WriteLine(string.Format("{0,30} {1}", r1.Model_Number, stringBuilderMessage.ToString()));

                    }
                }

                {
                    // Runs only if the loop finished without bIsBusy turning false, so a stopped
                    // run saves nothing and only the exception file is opened.
                    if (bIsBusy)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        labelStatus.Text = "Updating " + System.Windows.Forms.Application.ProductName + " database...";
                        this.labelStatus.Refresh();
                        progressBar1.Value = 0;
                        // The bar is reset and resized here but never advanced during the save.
                        progressBar1.Maximum = dsSensorConfigurations1.TBL_SensorConfigurations.Rows.Count;

                        int iResult;
                        bool bSaved = false;

                        try
                        {
                            // The configurations are saved first; an OleDbException leaves bSaved
                            // false, and then the cross-reference flags are not saved either.
                            iResult = oleDbDataAdapterTrayProgrammer.Update(dsSensorConfigurations1);
                            bSaved = true;
                        }
                        catch (OleDbException oleDbException) { System.Diagnostics.Trace.Assert(false, "error(" + oleDbException.Message + ")"); }

                        if (bSaved)
                        {
                            // Refilling after Update reloads the table from the database, and the
                            // count of loaded rows is shown.
                            iResult = oleDbDataAdapterTrayProgrammer.Fill(dsSensorConfigurations1);
                            this.textBoxTPRecordCount.Text = iResult.ToString();

                            labelStatus.Text = "Updating Crossreference database...";
                            this.labelStatus.Refresh();
                            progressBar1.Value = 0;
                            progressBar1.Maximum = dsUCCrossReference1.ObbevexCrossReference.Rows.Count;

                            // Saves the Rejected and Exceptions flags set on each source row.
                            iResult = this.oleDbDataAdapterCrossRef.Update(dsUCCrossReference1);

                            labelStatus.Text = "Updated Crossreference database...";
                            this.labelStatus.Refresh();
                        }
                        Cursor.Current = Cursors.Default;
                    }

                    // The writer is closed before the file is opened, so all lines are flushed;
                    // the file is opened with its associated program even when the save was
                    // skipped.
                    wSR.Close();
                    System.Diagnostics.Process.Start(ExceptionFilePath);
                }
            }
        }
    }
}
