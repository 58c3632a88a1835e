/*
 * These xUnit tests drive the program's WinForms database screens against a SQL Server Compact
 * file that is rebuilt before each test. The screens are FormDatabase, FormSettings,
 * FormPasswordRequest, FormClone and FormMain. Reflection helpers reach private handlers and
 * fields, and Answering closes the message boxes a blocking step raises. AddConfiguration seeds
 * rows straight into the same file the forms read. All tests share DbFile and Global.Settings, so
 * SettingsOpenWith puts UserMode back when it is done.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BralaVex;
using BriroMexPort;
using CHDatabase;
using iObbevex_Programmer;
using iObbevex_Programmer.Forms;
using Xunit;

namespace Tests
{
    // ObbevexView's database jobs, each on a database the program makes from its shipped schema.
    public class ObbevexDatabaseTests
    {
        /// <summary>
        /// AddConfiguration and the table drop open this path directly, so the forms only see their
        /// changes if it is the file Database.CreateDatabase builds.
        /// </summary>
        static readonly string DbFile = Path.Combine(Global.AppPath, "Obbevex.sdf");

        /// <summary>
        /// xUnit makes a new instance for every test, so every test starts from a freshly created
        /// database with no leftover rows.
        /// </summary>
        public ObbevexDatabaseTests()
        {
            File.Delete(DbFile);
            Database.CreateDatabase();
        }

        /// <summary>
        /// The method is looked up by name among private instance methods. Event handlers are given
        /// the form as sender and EventArgs.Empty. Anything the handler throws arrives wrapped in
        /// TargetInvocationException.
        /// </summary>
        static object Call(object form, string method, params object[] args)
        {
            return form.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
        }

        /// <summary>
        /// This uses the same private lookup as Call; a field of another type fails the cast with
        /// InvalidCastException.
        /// </summary>
        static T Field<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        static void SetField(object form, string field, object value)
        {
            form.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, value);
        }

        // Runs a step, closing the message boxes it shows; gives their captions.
        static List<string> Answering(Action step)
        {
            // Captions are collected in the order the boxes appear; a step that shows no box gives
            // an empty list.
            List<string> captions = new List<string>();
            // A Windows Forms timer ticks only while the UI thread pumps messages, which happens
            // inside the modal loop of a box that step opens. Every 100 ms it closes the box so
            // step can return.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box != null)
                {
                    captions.Add(box.Text);
                    box.Close();
                }
            };
            timer.Start();
            step();
            timer.Dispose();
            return captions;
        }

        /// <summary>
        /// This inserts exactly one configuration row, bypassing the forms.
        /// </summary>
        internal static void AddConfiguration(string name, string pickList, string author, byte[] data)
        {
            using (SqlCeConnection con = new SqlCeConnection("Data Source='" + DbFile + "'"))
            {
                con.Open();
                SqlCeCommand cmd = new SqlCeCommand("INSERT INTO TBL_SensorConfigurations (ConfigurationName, PickListName, Author, EEprom_Data, DateSaved, UserLong1) VALUES (@Name, @List, @Author, @Data, @Date, 5)", con);
                cmd.Parameters.AddWithValue("@Name", name);
                cmd.Parameters.AddWithValue("@List", pickList);
                // The cast to object lets ?? fall back to DBNull, so a null author is stored as a
                // database null.
                cmd.Parameters.AddWithValue("@Author", (object)author ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@Data", data);
                // The saved date is fixed so the import test can compare it exactly after the
                // round trip.
                cmd.Parameters.AddWithValue("@Date", new DateTime(2026, 3, 4));
                cmd.ExecuteNonQuery();
            }
        }

        [Fact]
        public void DatabaseFormListsPickListsAndSavesAnEditedListOnClosing()
        {
            AddConfiguration("CAT-1", "Line1", "me", new byte[] { 1 });
            AddConfiguration("CAT-2", "Line2", "me", new byte[] { 2 });
            FormDatabase form = new FormDatabase();
            form.Show();
            // The read timer's handler is called directly, so the pick lists load without waiting
            // for the timer.
            Call(form, "timerReadDB_Tick", form, EventArgs.Empty);
            Assert.Equal(new[] { "Line1", "Line2" }, Field<ComboBox>(form, "comboBoxPicklist").Items.Cast<string>());

            // a wildcard typed inside the filter keeps the last filter
            TextBox filter = Field<TextBox>(form, "textBoxFilter");
            // A valid filter is set first, so the wildcard text that follows has an earlier filter
            // to keep.
            filter.Text = "CAT-1";
            filter.Text = "CAT*1";
            Assert.Equal(1, Field<System.Data.DataView>(form, "dvTP").Count);

            // With the filter still at CAT-1, only CAT-1 is expected under Line9 after closing;
            // CAT-2 is outside the view and keeps Line2.
            Field<TextBox>(form, "textBoxPicklist").Text = "Line9";
            form.Close();
            Assert.Equal(new object[] { "CAT-1" }, new Database().SelectedPickList("Line9").ToArray());
        }

        [Fact]
        public void ExportedConfigurationsImportIntoANewDatabaseWithDefaultsForEmptyFields()
        {
            AddConfiguration("CAT-1", "Line1", null, new byte[] { 1, 2, 3 });
            string file = Path.Combine(Path.GetTempPath(), "obbevex-test.ipxsc");
            FormDatabase form = new FormDatabase();
            form.Show();
            // These two fields are what the File menu leaves before Continue; 'e' exports to the
            // named file and 'i' imports from it.
            SetField(form, "m_ImportExportFilename", file);
            SetField(form, "m_ImportExportAction", 'e');
            Call(form, "buttonContinue_Click", form, EventArgs.Empty);
            form.Close();

            // The first database is thrown away, so whatever is read below must have come through
            // the exported file.
            File.Delete(DbFile);
            Database.CreateDatabase();
            form = new FormDatabase();
            form.Show();
            SetField(form, "m_ImportExportFilename", file);
            SetField(form, "m_ImportExportAction", 'i');
            Call(form, "buttonContinue_Click", form, EventArgs.Empty);
            form.Close();

            SqlCeResultSet rs = new Database().DBRSConfigurationData("SELECT PickListName, EEprom_Data, Author, DateSaved FROM TBL_SensorConfigurations");
            Assert.True(rs.Read());
            Assert.Equal("Line1", rs.GetString(0));
            Assert.Equal(new byte[] { 1, 2, 3 }, (byte[])rs.GetValue(1));
            // The row was seeded with a null author, and it comes back from the import as
            // "unknown".
            Assert.Equal("unknown", rs.GetString(2));
            Assert.Equal(new DateTime(2026, 3, 4), rs.GetDateTime(3));
            // A second Read returning false proves the import added exactly one row.
            Assert.False(rs.Read());
        }

        // Tools > Settings in maintenance mode (UserMode bit 0 clear): the password request that
        // comes up is given the password; true when Settings then opens (it is closed again).
        static bool SettingsOpenWith(string password, List<string> captions)
        {
            // UserMode 0 clears bit 0, which selects maintenance mode and makes Settings ask for a
            // password.
            Global.Settings.SetValue(SettingKeys.UserMode, 0);
            FormMain main = new FormMain(null);
            Timer typing = new Timer();
            typing.Interval = 100;
            typing.Tick += delegate
            {
                // This timer runs alongside Answering's; it types into the request only while the
                // box is empty, so each request is answered once and then closed.
                FormPasswordRequest request = Application.OpenForms.OfType<FormPasswordRequest>().FirstOrDefault();
                if (request != null && request.Visible && Field<TextBox>(request, "textBoxPW1").Text == "")
                {
                    Field<TextBox>(request, "textBoxPW1").Text = password;
                    request.Close();
                }
            };
            typing.Start();
            try
            {
                captions.AddRange(Answering(Field<MenuItem>(main, "menuItemOptionSettings").PerformClick));
            }
            finally
            {
                typing.Dispose();
                // This runs in finally, so later tests get UserMode 1 back even if the click
                // throws.
                Global.Settings.SetValue(SettingKeys.UserMode, 1);
            }
            // Settings counts as opened only if it is still open after the click has returned.
            FormSettings settings = Application.OpenForms.OfType<FormSettings>().FirstOrDefault();
            if (settings != null)
                settings.Close();
            main.Dispose();
            return settings != null;
        }

        [Fact]
        public void SettingsStoreThePasswordThatThePasswordRequestAsksFor()
        {
            FormSettings settings = new FormSettings();
            settings.Show();
            Field<TextBox>(settings, "textBoxPW1").Text = "secret";
            // Saving here stores "secret" as the password that the request form later checks.
            Call(settings, "buttonSaveSettings_Click", settings, EventArgs.Empty);

            List<string> captions = new List<string>();
            Assert.True(SettingsOpenWith("secret", captions));
            Assert.Empty(captions);
        }

        [Fact]
        public void AWrongPasswordIsRefused()
        {
            // The password is written straight into the configuration table, bypassing the
            // Settings form.
            new Database().ConfigValue("SupervisorPassword", "secret");
            List<string> captions = new List<string>();
            Assert.False(SettingsOpenWith("guess", captions));
            Assert.Equal(new[] { "Security" }, captions);
        }

        [Fact]
        public void SettingsThatCannotBeStoredAreReported()
        {
            FormSettings settings = new FormSettings();
            // The form is shown before the table is dropped, so it loads normally and only the
            // save meets the missing table.
            settings.Show();
            using (SqlCeConnection con = new SqlCeConnection("Data Source='" + DbFile + "'"))
            {
                con.Open();
                new SqlCeCommand("DROP TABLE TBL_Configuration", con).ExecuteNonQuery();
            }
            Assert.Contains("Database Error", Answering(() => Call(settings, "buttonSaveSettings_Click", settings, EventArgs.Empty)));
        }

        [Fact]
        public void AnEmptyStoredPasswordAsksForNone()
        {
            new Database().ConfigValue("SupervisorPassword", "");
            // ShowDialog returns here without anyone answering, so with an empty stored password
            // the request must close itself as Yes.
            Assert.Equal(DialogResult.Yes, new FormPasswordRequest().ShowDialog());
        }

        [Fact]
        public void CloneSavesASensorToTheDatabaseAndTakesItAsSource()
        {
            FormClone clone = new FormClone(0, null);
            clone.Show();
            SensorPort source = new SensorPort("source", ESensorType.G4, EModelType.e30S, EVoltageType.DC, 0x25, 7);
            source.SensorMap.Value(EMemoryID.OPRANGE1RST, "321");
            // The source sensor is stored under CAT-7 before the Database source is chosen, so the
            // combo box lists it.
            Assert.True((bool)Call(clone, "SensorToDb", "CAT-7", source));

            Field<Panel>(clone, "panelSource").Controls.OfType<RadioButton>().First(rb => rb.Text == "Database").Checked = true;
            ComboBox configurations = Field<ComboBox>(clone, "comboBoxSrcConfiguration");
            // Selecting the entry loads it into m_SelectedSensorPort, where the model type and the
            // OPRANGE1RST value must match what was saved.
            configurations.SelectedIndex = configurations.Items.IndexOf("CAT-7");
            SensorPort copy = Field<SensorPort>(clone, "m_SelectedSensorPort");
            Assert.Equal(EModelType.e30S, copy.Sensor.SensorModelType);
            Assert.Equal("321", copy.SensorMap.RawValue(EMemoryID.OPRANGE1RST));
            clone.Close();
        }

        /// <summary>
        /// File > Export with no record to export, of all data and of the custom sensor list,
        /// writes a file that holds none.
        /// </summary>
        [Fact]
        public void ExportOfNoRecordWritesAFileWithNone()
        {
            string file = Path.Combine(Path.GetTempPath(), "obbevex-empty.ipxsc");
            FormDatabase form = new FormDatabase();
            form.Show();
            foreach (string choice in new[] { "radioButtonAllData", "radioButtonPicklistData" })
            {
                // The file is deleted each pass, so the reads below come from this export and not
                // from the previous choice.
                File.Delete(file);
                // as File > Export leaves the form once the file is named
                SetField(form, "m_ImportExportFilename", file);
                SetField(form, "m_ImportExportAction", 'e');
                // The panel is enabled by hand, as the export path needs the choice radio buttons
                // usable.
                Field<Panel>(form, "panelSrcSensorFile").Enabled = true;
                Field<RadioButton>(form, choice).Checked = true;
                Field<Button>(form, "buttonContinue").PerformClick();
                using (BinaryReader reader = new BinaryReader(File.OpenRead(file)))
                {
                    // The file must begin with the Int32 values 1 and then 0; the second is the
                    // one the summary reads as no record.
                    Assert.Equal(1, reader.ReadInt32());
                    Assert.Equal(0, reader.ReadInt32());
                }
            }
            // The form is closed and the temp file removed, so neither outlives the test.
            form.Close();
            File.Delete(file);
        }
    }
}
