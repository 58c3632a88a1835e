using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PeldaTia;
using Xunit;
using ZalvaRel;

namespace Tests
{
    public class TrayProgrammerHelpTests : TrayProgrammerRun
    {
        static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
        // the build's version (Directory.Build.props), as the program reads it
        static readonly string Version = ((AssemblyInformationalVersionAttribute)typeof(TrayProgrammer.MainForm).Assembly.GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false)[0]).InformationalVersion;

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
        /// The documents the program opens go to the desktop's opener (the shell stand-in,
        /// stubs/shell, hands them to xdg-open, here the one in tests/data, which notes them in
        /// opened.txt); the list of them, once it has that many, else null.
        /// </summary>
        static string[] Opened(int count)
        {
            string[] opened = File.Exists("opened.txt") ? File.ReadAllLines("opened.txt") : new string[0];
            return opened.Length >= count ? opened.Select(Path.GetFileName).ToArray() : null;
        }

        /// <summary>
        /// Runs the program with the documents in its folder (the program's InstallDir is empty,
        /// so it looks in its working folder) and with tests/data's opener in the PATH.
        /// </summary>
        void RunWithDocuments(params Func<Form, ArrayList, bool>[] steps)
        {
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Root, "tests", "data") + ":" + path);
            Func<Form, ArrayList, bool> copy = delegate
            {
                foreach (string file in Directory.GetFiles(Path.Combine(Root, "TrayProgrammer", "Documents")))
                    File.Copy(file, Path.GetFileName(file));
                return true;
            };
            try
            {
                RunProgram(new[] { copy }.Concat(steps).ToArray());
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        /// <summary>
        /// Help > User Guide (Contents), a document link and the tutorial link open their files;
        /// About shows the build's version.
        /// </summary>
        [Fact]
        public void HelpMenuOpensTheUserGuideADocumentAndTheTutorialAndShowsAbout()
        {
            string[] opened = null;
            string about = null;
            m_Answer = form =>
            {
                if (form.GetType().Name != "HelpAbout")
                    return false;
                about = ((Label)Field(form, "labelVersion")).Text;
                Click(form, "buttonOK");
                return true;
            };
            RunWithDocuments(
                (main, ports) =>
                {
                    Click(main, "mnuHelpiObbevexUserGuide");
                    Click(main, "mnuHelpFieldSaturation");
                    Click(main, "mnuHelpiObbevexTutorial");
                    Click(main, "menuItemHelpAbout");
                    return true;
                },
                (main, ports) => (opened = Opened(3)) != null);
            Assert.Empty(m_Messages);
            // each is opened by a process of its own, so they may be noted in any order
            Assert.Equal(new[] { "P50228.PDF", CyneNo.ResString("HelpFieldSaturation"), CyneNo.ResString("VidLink") }.OrderBy(f => f), opened.OrderBy(f => f));
            Assert.Equal("Version " + Version, about);
        }

        /// <summary>
        /// The registration question as the tips timer asks it: Later stores the version as
        /// skipped and brings back Register Software, which asks again; online opens the
        /// registration page and stores the version as registered; by fax the registration goes
        /// to the tray's memory and the version is stored as registered.
        /// </summary>
        [Fact]
        public void RegisterLaterThenOnlineThenByFax()
        {
            string[] buttons = { "buttonLater", "buttonOnline", "buttonFax" };
            int asked = 0;
            string skipped = null, online = null, registered = null, trayData = null;
            bool menuShown = false, refused = false;
            string[] opened = null;
            m_Answer = form =>
            {
                if (form.GetType().Name == "FormRegistrationQuestion")
                    Click(form, buttons[asked++]);
                else if (form.GetType().Name == "FormRegistration")
                {
                    // Done without a name is refused and the form stays; then with one
                    if (!refused)
                        form.BeginInvoke(new MethodInvoker(((Button)Field(form, "buttonDone")).PerformClick));
                    else if (m_Messages.Contains("Please enter your name."))
                    {
                        TextBox[] boxes = (TextBox[])Field(form, "m_TextBoxes");
                        boxes[0].Text = "Ann Tester";
                        boxes[1].Text = "BralaVex Bench";
                        Click(form, "buttonDone");
                    }
                    refused = true;
                }
                else
                    return false;
                return true;
            };
            RunWithDocuments(
                (main, ports) =>
                {
                    main.GetType().GetMethod("CheckRegistration", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, EventArgs.Empty });
                    skipped = (string)Field(main, "m_RegisteredVersion");
                    menuShown = ((MenuItem)Field(main, "menuItemRegisterSoftware")).Visible;
                    Click(main, "menuItemRegisterSoftware");
                    online = (string)Field(main, "m_RegisteredVersion");
                    return true;
                },
                (main, ports) => (opened = Opened(1)) != null,
                (main, ports) =>
                {
                    Click(main, "menuItemRegisterSoftware");
                    registered = (string)Field(main, "m_RegisteredVersion");
                    trayData = ((SelreRo.CommunicationPortCollection)Field(main, "m_COMPorts")).Item(0).DeviceFrammer.RegistrationData;
                    return true;
                });
            Assert.Equal(Version + " skipped", skipped);
            Assert.True(menuShown);
            Assert.Equal(Version, online);
            Assert.Equal(new[] { "Product Registration.html" }, opened);
            Assert.Equal(Version, registered);
            Assert.Equal("Ann Tester;BralaVex Bench;;;", trayData);
        }
    }
}
