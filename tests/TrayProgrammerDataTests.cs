using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BralaVex;
using BriroMex;
using BriroMexPort;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;
using TrayProgrammer.Controls;
using TrayProgrammer.Forms;
using Xunit;

namespace Tests
{
	/// <summary>
	/// TrayProgrammer's database jobs through its own classes, each on a TrayProgrammer.mdb made
	/// from the shipped schema in a new folder that DBPath names. Modal dialogs the jobs open are
	/// answered as a user would, by a timer on the test's thread.
	/// </summary>
	public class TrayProgrammerDataTests : IDisposable
	{
		readonly string m_Folder = Path.Combine(Path.GetTempPath(), "tpdata-" + Guid.NewGuid().ToString("N"));
		readonly string m_OldDBPath;
		readonly Timer m_Timer = new Timer();
		Func<Form, bool> m_Answer = delegate { return false; };
		readonly ArrayList m_Messages = new ArrayList();

		public TrayProgrammerDataTests()
		{
			Directory.CreateDirectory(m_Folder);
			CytaVel.RegistrySettings settings = new CytaVel.RegistrySettings();
			m_OldDBPath = settings.DBPath;
			UseDatabase(Path.Combine(m_Folder, "TrayProgrammer.mdb"));
			// message boxes are noted and closed; other dialogs go to m_Answer
			m_Timer.Interval = 50;
			m_Timer.Tick += delegate
			{
				Form[] forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray();
				Form[] messages = forms.Where(f => f.GetType().Name == "MessageBoxForm").ToArray();
				foreach (Form message in messages)
				{
					m_Messages.Add(message.Text);
					message.Close();
					// Mono's finalizer of a form still owned lays out its owner, disposed by then
					message.Owner = null;
				}
				if (messages.Length == 0)
					foreach (Form form in forms)
						m_Answer(form);
			};
			m_Timer.Start();
		}

		public void Dispose()
		{
			m_Timer.Dispose();
			Form[] forms = Application.OpenForms.Cast<Form>().ToArray();
			foreach (Form form in forms)
				foreach (Form owned in form.OwnedForms)
					owned.Owner = null;
			foreach (Form form in forms)
				form.Dispose();
			UseDatabase(m_OldDBPath);
			Directory.Delete(m_Folder, true);
		}

		internal static void UseDatabase(string path)
		{
			// the settings key the installer makes, where RegistrySettings looks
			string key = (string)typeof(CytaVel.RegistrySettings).GetField("sWindowKEY", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(new CytaVel.RegistrySettings());
			Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE").CreateSubKey(key).Close();
			CytaVel.RegistrySettings settings = new CytaVel.RegistrySettings();
			settings.DBPath = path;
			settings.DefaultPick = "New";
			settings.SaveSettings();
		}

		// a file dialog answered with this file name, its list first moved to the file's folder:
		// Mono's dialog starts in the folder last used, or in ~/Desktop where that has since
		// been deleted, and refuses every name while its folder does not exist (with a message
		// box, in which the next tick queued the next click)
		internal static bool AnswerFile(Form form, string file)
		{
			if (!form.GetType().FullName.EndsWith("DialogForm"))
				return false;
			foreach (Control c in form.Controls)
				if (c.GetType().Name == "MWFFileView")
					c.GetType().GetMethod("ChangeDirectory", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, new Type[] { typeof(object), typeof(string) }, null).Invoke(c, new object[] { null, Path.GetDirectoryName(file) });
			foreach (Control c in form.Controls)
				if (c is ComboBox && ((ComboBox)c).DropDownStyle != ComboBoxStyle.DropDownList)
					c.Text = file;
			foreach (Control c in form.Controls)
				if (c is Button && (c.Text == "Open" || c.Text == "Save"))
					form.BeginInvoke(new MethodInvoker(((Button)c).PerformClick));
			return true;
		}

		static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		// Tools > Custom Sensor Lists
		static ucDatabase ShowDatabase()
		{
			FormDatabase form = new FormDatabase("");
			form.Show();
			Application.DoEvents();
			return Find<ucDatabase>(form, "ucDatabase1");
		}

		static Sensor NewSensor(uint serialNumber)
		{
			Sensor sensor = new Sensor(null, ESensorType.G4, EModelType.e18S, EVoltageType.DC, 0x25, 7);
			sensor.SensorMap.Value(EMemoryID.OPRANGE1RST, "1234");
			sensor.SensorMap.Value(EMemoryID.SERIALNUMBER, serialNumber.ToString());
			return sensor;
		}

		// Save to database (FormSensorData)
		static bool Save(string name, uint serialNumber)
		{
			ucDatabase db = new ucDatabase();
			FormSensorData data = new FormSensorData(new ComboBox());
			data.ConfigName = name;
			data.Comment3 = "comment of " + name;
			return db.SensorToDb(name, true, data, NewSensor(serialNumber));
		}

		// clicks the named button of the dialog when it shows, after 'fill' filled it in
		Func<Form, bool> Click<T>(string button, Action<T> fill) where T : Form
		{
			return delegate(Form form)
			{
				if (!(form is T))
					return false;
				fill((T)form);
				// after this tick, so a message the click shows meets a running timer
				form.BeginInvoke(new MethodInvoker(Find<Button>(form, button).PerformClick));
				return true;
			};
		}

		[Fact]
		public void SensorSavedToTheDatabaseClonesBackFromIt()
		{
			Assert.True(Save("Cfg1", 4711));
			Assert.False(Save("cfg1", 4712));
			ucDatabase db = new ucDatabase();
			Assert.Equal("comment of Cfg1", db.DbData("Cfg1").UserComment3);

			// Clone from the database: the configuration picked is the clone source
			FormCrossReferenceDatabase pick = new FormCrossReferenceDatabase();
			m_Answer = Click<FormCrossReferenceDatabase>("buttonOK", f => Find<ListBox>(f, "listBoxConfigurations").SelectedItem = "Cfg1");
			Assert.Equal(DialogResult.OK, pick.ShowDialog());
			SensorPort source = new SensorPort("Memory", (PeldaTia.Frammer)null);
			Assert.True(db.DbToSensor(pick.ConfigurationName, source));
			Assert.Equal(EModelType.e18S, source.Sensor.SensorModelType);
			Assert.Equal(4711u, source.Sensor.SerialNumber);
		}

		[Fact]
		public void ConfigurationsExportToIpxscAndImportIntoAnotherDatabase()
		{
			Save("Cfg1", 1);
			Save("Cfg2", 2);
			ucDatabase db = ShowDatabase();
			string file = Path.Combine(m_Folder, "lists.ipxsc");
			Find<RadioButton>(db, "radioButtonAllData").Checked = true;
			m_Answer = f => AnswerFile(f, file);
			// File > Export, while the first tab shows
			((MenuItem)typeof(FormDatabase).GetField("menuItemExport", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(db.FindForm())).PerformClick();

			// File > Import of the .ipxsc file, into a new database
			Directory.CreateDirectory(Path.Combine(m_Folder, "other"));
			UseDatabase(Path.Combine(m_Folder, "other", "TrayProgrammer.mdb"));
			new FormDatabase(file).Show();
			Application.DoEvents();
			Assert.Equal(1, m_Messages.Count);
			ucDatabase other = ShowDatabase();
			Assert.Equal(new object[] { "Cfg1", "Cfg2" }, other.ConfigurationList(true, "New").ToArray());
			SensorPort source = new SensorPort("Memory", (PeldaTia.Frammer)null);
			Assert.True(other.DbToSensor("Cfg2", source));
			Assert.Equal(2u, source.Sensor.SerialNumber);
		}

		[Fact]
		public void ConfigurationMovesToANewList()
		{
			Save("Cfg1", 1);
			Save("Cfg2", 2);
			ucDatabase db = ShowDatabase();
			m_Answer = Click<Form_NewCustomerSensorList>("buttonOK", f => Find<TextBox>(f, "textBoxName").Text = "Line 4");
			Find<Button>(db, "buttonCreateNewList").PerformClick();
			Find<ComboBox>(db, "comboBoxLeft").SelectedItem = "New";
			Find<ListBox>(db, "listBoxLeft").SelectedIndex = 0;
			db.MoveRight();
			Assert.Equal(new object[] { "Cfg1" }, db.ConfigurationList(true, "Line 4").ToArray());
			Assert.Equal(new object[] { "Cfg2" }, db.ConfigurationList(true, "New").ToArray());
		}

		[Fact]
		public void ConfigurationCopiedUnderANewNameKeepsItsSensor()
		{
			Save("Cfg1", 4711);
			ucDatabase db = ShowDatabase();
			Find<ComboBox>(db, "comboBoxLeft").SelectedItem = "New";
			Find<ComboBox>(db, "comboBoxRight").SelectedItem = "New";
			Find<ListBox>(db, "listBoxLeft").SelectedIndex = 0;
			m_Answer = Click<FormSensorData>("buttonOK", f => f.ConfigName = "Cfg1 copy");
			Find<Button>(db, "buttonCopyAsRight").PerformClick();
			Assert.Equal(new object[] { "Cfg1", "Cfg1 copy" }, db.ConfigurationList(true, "New").ToArray());
			SensorPort source = new SensorPort("Memory", (PeldaTia.Frammer)null);
			Assert.True(db.DbToSensor("Cfg1 copy", source));
			Assert.Equal(4711u, source.Sensor.SerialNumber);
		}

		[Fact]
		public void DeletedConfigurationLeavesTheDatabase()
		{
			Save("Cfg1", 1);
			Save("Cfg2", 2);
			ucDatabase db = ShowDatabase();
			Find<ComboBox>(db, "comboBoxLeft").SelectedItem = "New";
			Find<ListBox>(db, "listBoxLeft").SelectedIndex = 0;
			Find<Button>(db, "buttonDeleteLeft").PerformClick();
			Assert.Equal(new object[] { "Cfg2" }, db.ConfigurationList(true, "New").ToArray());
			Assert.Null(db.DbData("Cfg1"));
		}

		[Fact]
		public void ModelDataDatabaseConvertsIntoTheNewList()
		{
			// an earlier program's ModelData.mdb, made from the shipped schema
			string modelData = Path.Combine(m_Folder, "ModelData.mdb");
			using (Mono.Data.Sqlite.SqliteConnection connection = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + modelData))
			{
				connection.Open();
				new Mono.Data.Sqlite.SqliteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ModelData.sql")) +
					"INSERT INTO TBL_Configurations (Configuration, EEprom_String, VoltType) VALUES ('Old 1', 'PNP/Sourcing, Normally Open', 'DC');" +
					"INSERT INTO TBL_Configurations (Configuration, EEprom_String, VoltType) VALUES ('Old 2', 'NPN/Sinking, Normally Closed', 'DC');",
					connection).ExecuteNonQuery();
			}
			ucDatabase db = ShowDatabase();
			m_Answer = f => AnswerFile(f, modelData);
			db.RunConversion(1);
			Assert.Equal(new object[] { "Old 1", "Old 2" }, db.ConfigurationList(true, "New").ToArray());
			Assert.Equal("DC", db.DbData("Old 1").VoltType);
			// each image carries its old output mode and type, as its description says
			Assert.NotEqual(db.DbData("Old 1").EEprom_Data, db.DbData("Old 2").EEprom_Data);
			Assert.Equal("Channel 1 N.O., Channel 1 Sourcing(PNP)", db.DbData("Old 1").UserComment2.Substring(0, 39));
			Assert.Equal("Channel 1 N.C., Channel 1 Sinking(NPN)", db.DbData("Old 2").UserComment2.Substring(0, 38));
		}

		[Fact]
		public void ReportShowsTheStoredConfigurationsInTheOrderPicked()
		{
			Save("Cfg1", 30);
			Save("Cfg2", 10);
			FormReport form = new FormReport("by Serial Number");
			form.Show();
			Application.DoEvents();
			ReportDocument report = (ReportDocument)Find<CrystalReportViewer>(form, "crystalReportViewer1").ReportSource;
			Assert.Equal(new object[] { "Cfg2", "Cfg1" }, report.Rows.Cast<System.Data.DataRowView>().Select(r => r["ConfigurationName"]).ToArray());
		}

		[Fact]
		public void OptionsOfferTheStoredPickListsAndKeepTheOnePicked()
		{
			// saved into the default pick list
			CytaVel.RegistrySettings settings = new CytaVel.RegistrySettings();
			settings.DefaultPick = "Line 4";
			settings.SaveSettings();
			Save("Cfg1", 1);
			settings.DefaultPick = "New";
			settings.SaveSettings();
			Save("Cfg2", 2);

			FormOptions options = new FormOptions();
			options.Show();
			Application.DoEvents();
			// the tray button clones a configuration of the default pick list
			Assert.Equal(new object[] { "Cfg2" }, Find<ComboBox>(options, "comboBoxButtonConfig").Items.Cast<object>().ToArray());
			ComboBox pick = Find<ComboBox>(options, "comboBoxDefaultPick");
			Assert.Contains("Line 4", pick.Items.Cast<string>());
			pick.SelectedItem = "Line 4";
			Find<Button>(options, "buttonApply").PerformClick();
			Assert.Equal("Line 4", new CytaVel.RegistrySettings().DefaultPick);
		}

		[Fact]
		public void DuplicateListNameIsRefused()
		{
			// Custom Sensor Lists > Create New List, with the name of a list there
			Save("Cfg1", 1);
			ucDatabase db = ShowDatabase();
			Form dialog = null;
			m_Answer = OkThenCancel<Form_NewCustomerSensorList>(d => Find<TextBox>(dialog = d, "textBoxName").Text = "new");
			Find<Button>(db, "buttonCreateNewList").PerformClick();
			Assert.Equal(1, m_Messages.Count);
			// and the dialog is disposed: Mono's finalizer of one left undisposed ended the program
			Assert.True(dialog.IsDisposed);
		}

		[Fact]
		public void ConfigurationWithoutANameIsNotSaved()
		{
			using (FormSensorData form = new FormSensorData(new ComboBox()))
			{
				m_Answer = OkThenCancel<FormSensorData>(d => d.Comment1 = "no name");
				Assert.Equal(DialogResult.Cancel, form.ShowDialog());
			}
			Assert.Equal(1, m_Messages.Count);
		}

		// fills the dialog in and clicks OK; once a message has shown, clicks Cancel
		Func<Form, bool> OkThenCancel<T>(Action<T> fill) where T : Form
		{
			bool ok = false;
			return delegate(Form form)
			{
				if (!ok)
					ok = Click<T>("buttonOK", fill)(form);
				else if (m_Messages.Count > 0)
					Click<T>("buttonCancel", delegate { })(form);
				return true;
			};
		}

		[Fact]
		public void SupervisorModeAsksForThePasswordSetInOptionsAndMaintenanceModeLeavesIt()
		{
			// Tools > Options > Setup Password
			using (FormPasswordSetup setup = new FormPasswordSetup())
			{
				m_Answer = Click<FormPasswordSetup>("buttonOK", f => Find<TextBox>(f, "textBoxNew").Text = Find<TextBox>(f, "textBoxConfirm").Text = "pw");
				Assert.Equal(DialogResult.OK, setup.ShowDialog());
			}

			// View > Supervisor mode: a wrong password is refused, the stored one let in
			TrayProgrammer.MainForm main = new TrayProgrammer.MainForm(false, "");
			main.Show();
			Application.DoEvents();
			string[] entries = new string[] { "wrong", "pw" };
			int entry = 0;
			m_Answer = f => m_Messages.Count == entry && Click<FormPasswordRequest>("buttonOK", d => Find<TextBox>(d, "textBoxPassword").Text = entries[entry++])(f);
			typeof(TrayProgrammer.MainForm).GetMethod("menuItemViewSuper_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, EventArgs.Empty });
			Assert.True(TrayProgrammer.MainForm.g_ModeSupervisor);
			Assert.Equal(1, m_Messages.Count);
			// View > Maintenance mode
			typeof(TrayProgrammer.MainForm).GetMethod("menuItemViewMaint_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, EventArgs.Empty });
			Assert.False(TrayProgrammer.MainForm.g_ModeSupervisor);
		}

		[Fact]
		public void CrossReferenceImportAddsTheCatalogueModelsAndWritesItsReports()
		{
			// the cross-reference source the control reads from the working folder (test data)
			string folder = Environment.CurrentDirectory;
			Environment.CurrentDirectory = m_Folder;
			try
			{
				using (Mono.Data.Sqlite.SqliteConnection connection = new Mono.Data.Sqlite.SqliteConnection("Data Source=CrossReference.mdb"))
				{
					connection.Open();
					new Mono.Data.Sqlite.SqliteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CrossReference.sql")) +
						"INSERT INTO ObbevexCrossReference (Model_Number, Brand, Voltage_Type, Operating_Mode, Output_Type, Sensing_Range, Diameter, Shielding, [_Length - Overall], [_Material - Housing]) " +
						"VALUES ('AB-12 3', 'Acme', 'DC', 'N.O.', 'PNP', '4mm', '12mm', 'Shielded', 50, 'Brass');" +
						"INSERT INTO ObbevexCrossReference (Model_Number, Brand, Voltage_Type, Operating_Mode, Output_Type, Sensing_Range, Diameter, Shielding) " +
						"VALUES ('XY-99', 'Acme', 'DC', 'N.O.', 'ANALOG', '4mm', '12mm', 'Shielded');" +
						"INSERT INTO ObbevexCrossReference (Model_Number, Brand, Voltage_Type, Operating_Mode, Output_Type, Sensing_Range, Diameter, Shielding) " +
						"VALUES ('QZ-1', 'Acme', 'DC', 'N.O.', 'PNP', 'n/a', '12mm', 'Shielded');", connection).ExecuteNonQuery();
				}
				FormCrossRefImport form = new FormCrossRefImport();
				form.Show();
				Application.DoEvents();
				// c:\ is the folder c: in the working folder under MONO_IOMAP
				Directory.CreateDirectory("c:");
				// built before any configuration is imported: none of the data points is filled
				Find<Button>(form, "buttonBldXref").PerformClick();
				Assert.Contains("out of a possible: 0", File.ReadAllText("c:/CrossReference.txt"));
				try
				{
					Find<Button>(form, "buttonStartImport").PerformClick();
				}
				catch (System.ComponentModel.Win32Exception)
				{
					// the import ends by opening its exception file with the desktop's program for it
				}
				Assert.Equal(new object[] { "AB-12 3" }, new ucDatabase().ConfigurationList(true, "Acme").ToArray());
				Assert.Contains("XY-99", File.ReadAllText("CrossRefImportExceptions.txt"));
				// a sensing range that is no number rejects the entry
				Assert.Contains("QZ-1", File.ReadAllText("CrossRefImportExceptions.txt"));

				Find<Button>(form, "buttonBldXref").PerformClick();
				string report = File.ReadAllText("c:/CrossReference.txt");
				Assert.Contains("* AB-12 3", report);
				Find<Button>(form, "buttonGenXMLfile").PerformClick();
				Assert.Contains("AB-12 3", File.ReadAllText("c:/dataset.xml"));
				// the export leaves the configurations for the next build
				Find<Button>(form, "buttonBldXref").PerformClick();
				Assert.Equal(report, File.ReadAllText("c:/CrossReference.txt"));
			}
			finally
			{
				Environment.CurrentDirectory = folder;
			}
		}
	}
}
