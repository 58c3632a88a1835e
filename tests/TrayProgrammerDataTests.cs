using System;
using System.Collections;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BralaVex;
using BriroMex;
using BriroMexPort;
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
				foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
				{
					if (!form.Visible)
						continue;
					if (form.GetType().Name == "MessageBoxForm")
					{
						m_Messages.Add(form.Controls.Cast<Control>().Select(c => c.Text).FirstOrDefault(t => t.Length > 2) ?? form.Text);
						form.Close();
					}
					else
						m_Answer(form);
				}
			};
			m_Timer.Start();
		}

		public void Dispose()
		{
			m_Timer.Dispose();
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

		// a file dialog answered with this file name
		internal static bool AnswerFile(Form form, string file)
		{
			if (!form.GetType().FullName.EndsWith("DialogForm"))
				return false;
			foreach (Control c in form.Controls)
				if (c is ComboBox && ((ComboBox)c).DropDownStyle != ComboBoxStyle.DropDownList)
					c.Text = file;
			foreach (Control c in form.Controls)
				if (c is Button && (c.Text == "Open" || c.Text == "Save"))
					((Button)c).PerformClick();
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
				Find<Button>(form, button).PerformClick();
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
			Find<TabControl>(db, "tabControl1").SelectedIndex = 1;
			Find<RadioButton>(db, "radioButtonAllData").Checked = true;
			m_Answer = f => AnswerFile(f, file);
			Find<Button>(db, "buttonExport").PerformClick();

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
	}
}
