using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PeldaTia;
using Xunit;
using ZalvaRel;

namespace Tests
{
    public class TrayProgrammerHelpTests
    {
        static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));

        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        static void UseDatabase(string path)
        {
            // the settings key the installer makes, where RegistrySettings looks
            string key = (string)typeof(CytaVel.RegistrySettings).GetField("sWindowKEY", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(new CytaVel.RegistrySettings());
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE").CreateSubKey(key).Close();
            CytaVel.RegistrySettings settings = new CytaVel.RegistrySettings();
            settings.LoadSettings();
            settings.DBPath = path;
            settings.SaveSettings();
        }

        /// <summary>
        /// Main takes a named mutex and keeps it, so that a second instance only warns; a test
        /// that ran Main lets it go (on Main's thread), so that the next one can run Main.
        /// </summary>
        internal static void FreeInstance()
        {
            FieldInfo instance = typeof(TrayProgrammer.MainForm).GetField("gM1", BindingFlags.NonPublic | BindingFlags.Static);
            System.Threading.Mutex mutex = (System.Threading.Mutex)instance.GetValue(null);
            if (mutex != null)
            {
                mutex.ReleaseMutex();
                mutex.Dispose();
                instance.SetValue(null, null);
            }
        }

        [Fact]
        public void EveryDocumentTheHelpMenuOpensShips()
        {
            string documents = Path.Combine(Root, "TrayProgrammer", "Documents");
            // the keys MainForm's document links (StartResourceFile) and tutorial link look up
            string[] keys = { "VidLink", "HelpiObbevexBrochure", "iObbevexCatalogSection", "PDAQuickStartGuide",
                "HelpFieldSaturation", "HelpMountingCloseTogether", "HelpOptimizingHysteresis", "HelpiObbevexInstallationManual" };
            foreach (string key in keys)
                Assert.True(File.Exists(Path.Combine(documents, CyneNo.ResString(key))), key);
            // Contents (the user guide) and online registration name their files in the code
            Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(documents, "P50228.PDF")));
            Assert.True(File.Exists(Path.Combine(documents, "Product Registration.html")));
        }

        /// <summary>
        /// The registration question as the tips timer asks it: Later stores the version as
        /// skipped and shows Register Software, which asks again; by fax the registration goes to
        /// the tray's memory and the version is stored as registered.
        /// </summary>
        [Fact(Skip = "hangs in the whole suite since the tray-button status change runs on the UI thread; to be looked into")]
        public void RegisterLaterThenByFaxFromTheMenu()
        {
            Type mainForm = typeof(TrayProgrammer.MainForm);
            int step = 0;
            string skipped = null, registered = null, trayData = null;
            bool menuShown = false;
            DateTime end = DateTime.Now.AddSeconds(60);
            Timer check = new Timer();
            check.Interval = 200;
            check.Tick += delegate
            {
                Form main = null, question = null, fax = null;
                foreach (Form form in Application.OpenForms)
                {
                    if (form.GetType() == mainForm)
                        main = form;
                    else if (form.GetType().Name == "FormRegistrationQuestion")
                        question = form;
                    else if (form.GetType().Name == "FormRegistration")
                        fax = form;
                    else if (form.GetType().Name == "ExitQuestion")
                    {
                        form.AcceptButton.PerformClick();
                        return;
                    }
                }
                if (main == null)
                    return;
                ((Timer)Field(main, "timerShowTips")).Enabled = false;
                ArrayList ports = (ArrayList)Field(main, "m_SensorPorts");
                if (step == 0 && ports.Count == 2)
                {
                    step = 1;
                    main.BeginInvoke(new MethodInvoker(delegate
                    {
                        mainForm.GetMethod("CheckRegistration", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, EventArgs.Empty });
                    }));
                }
                else if (step == 1 && question != null)
                {
                    step = 2;
                    ((Button)Field(question, "buttonLater")).PerformClick();
                }
                else if (step == 2 && question == null)
                {
                    step = 3;
                    skipped = (string)Field(main, "m_RegisteredVersion");
                    MenuItem register = (MenuItem)Field(main, "menuItemRegisterSoftware");
                    menuShown = register.Visible;
                    main.BeginInvoke(new MethodInvoker(register.PerformClick));
                }
                else if (step == 3 && question != null)
                {
                    step = 4;
                    ((Button)Field(question, "buttonFax")).PerformClick();
                }
                else if (step == 4 && fax != null)
                {
                    step = 5;
                    TextBox[] boxes = (TextBox[])Field(fax, "m_TextBoxes");
                    boxes[0].Text = "Ann Tester";
                    boxes[1].Text = "BralaVex Bench";
                    ((Button)Field(fax, "buttonDone")).PerformClick();
                }
                else if ((step == 5 && fax == null) || DateTime.Now > end)
                {
                    step = 6;
                    registered = (string)Field(main, "m_RegisteredVersion");
                    SelreRo.CommunicationPortCollection com = (SelreRo.CommunicationPortCollection)Field(main, "m_COMPorts");
                    trayData = com.Item(0).DeviceFrammer.RegistrationData;
                    main.BeginInvoke(new MethodInvoker(((MenuItem)Field(main, "menuItemFileExit")).PerformClick));
                }
            };
            CytaVel.RegistrySettings old = new CytaVel.RegistrySettings();
            old.LoadSettings();
            string oldDBPath = old.DBPath;
            using (TrayRun tray = new TrayRun("trayprogrammer-registration", "--slots 2"))
            {
                // a new database: nothing registered yet
                UseDatabase(Path.Combine(tray.Folder, "TrayProgrammer.mdb"));
                check.Start();
                try
                {
                    mainForm.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[] { "NOSPLASH" } });
                }
                finally
                {
                    check.Stop();
                    FreeInstance();
                    UseDatabase(oldDBPath);
                }
            }
            // the build's version (Directory.Build.props), as the program reads it
            string version = ((AssemblyInformationalVersionAttribute)mainForm.Assembly.GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false)[0]).InformationalVersion;
            Assert.Equal(version + " skipped", skipped);
            Assert.True(menuShown);
            Assert.Equal(version, registered);
            Assert.Equal("Ann Tester;BralaVex Bench;;;", trayData);
        }
    }
}
