using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BralaVex;
using BriroMex;
using BriroMexPort;
using iObbevex_Programmer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ObbevexView started by FormMain.Main against the tray stand-in (two slots), driven by a
    /// timer on its own UI thread as a user would: steps run one after the other once the scan has
    /// found both sensors; message boxes are answered (their texts kept) and the clone warning is
    /// accepted.
    /// </summary>
    class ObbevexRun
    {
        /// <summary>
        /// Texts of the message boxes AnswerDialogs dismissed, in the order they appeared; tests
        /// compare them with expected strings, and Failure prints them.
        /// </summary>
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Stays null until the first tick that finds a FormMain open; no step runs and nothing is
        /// closed before then.
        /// </summary>
        public Form Main;
        /// <summary>
        /// Chooses which of panelWarning's two buttons AnswerDialogs clicks on each tick that finds
        /// the panel enabled.
        /// </summary>
        public bool AcceptCloneWarning = true;
        readonly List<Func<bool>> m_Steps = new List<Func<bool>>();
        /// <summary>
        /// Index of the next step to run; it equals m_Steps.Count once all are done, which is both
        /// the close condition and Run's result.
        /// </summary>
        int m_Step;
        /// <summary>
        /// True from the moment a step is posted until it returns, so ticks in between do not post
        /// the same step a second time.
        /// </summary>
        bool m_Busy;

        /// <summary>
        /// A step is tried on every tick until it returns true; it runs on the UI thread after
        /// the tick has returned, so what it starts may run its own message loops.
        /// </summary>
        public ObbevexRun Then(Func<bool> step)
        {
            // Returns the run itself so steps can be chained, and they run in the order they were
            // added.
            m_Steps.Add(step);
            return this;
        }

        public ObbevexRun Then(Action action)
        {
            // An action counts as done after one call, so it is never repeated.
            return Then(() => { action(); return true; });
        }

        public static SensorPort Port(int index)
        {
            // Casts the entry at that index to SensorPort; the tests use index 0 for "Stn 1" and
            // index 1 for "Stn 2".
            return (SensorPort)Global.SensorPorts[index];
        }

        public static T OpenForm<T>() where T : Form
        {
            // Returns the first open form of type T (subclasses included), or null when none is
            // open.
            foreach (Form form in Application.OpenForms)
            {
                if (form is T)
                    return (T)form;
            }
            return null;
        }

        public static object Field(object o, string name)
        {
            // Looks only at fields declared on the object's runtime type, so a private field of a
            // base class is not found. A missing name makes GetField return null, and the call
            // then throws NullReferenceException.
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        public static void Call(object o, string name, params object[] args)
        {
            // Invokes a private handler directly. Any return value is dropped, and an exception
            // thrown inside arrives wrapped in TargetInvocationException.
            o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        /// <summary>
        /// Runs the program until every step is done (then closes it) or the time is up; true
        /// when every step was done.
        /// </summary>
        public string Failure
        {
            // For example, "step 3 of 7" means steps 0 to 2 finished and step 3 never returned
            // true before the deadline.
            get { return "step " + m_Step + " of " + m_Steps.Count + "; messages: " + string.Join("; ", Messages); }
        }

        public bool Run(string[] args, int seconds)
        {
            // The deadline starts before the program does, so startup and the sensor scan use up
            // part of the given seconds.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            // A Windows Forms timer ticks through the message loop of the thread that runs it.
            // Ticks therefore begin only once FormMain.Main starts pumping, and they run on that
            // UI thread.
            timer.Interval = 200;
            timer.Tick += delegate
            {
                // Dialogs are answered before the busy check, because a step can be blocked in a
                // modal box's own message loop while m_Busy is still true.
                AnswerDialogs();
                if (Main == null)
                    Main = OpenForm<FormMain>();
                if (Main == null || m_Busy)
                    return;
                // Linked needs exactly two ports, each with a sensor that reports linked; if
                // either drops out mid-run, later steps wait until both are back.
                bool linked = Global.SensorPorts.Count == 2;
                foreach (SensorPort port in Global.SensorPorts)
                    linked &= port.Sensor != null && port.IsSensorLinked;
                // A finished run also waits for both sensors to be linked before closing; once the
                // deadline passes, the forms close whatever state they are in.
                if ((linked && m_Step == m_Steps.Count) || DateTime.Now > end)
                {
                    // Open forms are copied into an ArrayList first, because closing a form
                    // changes Application.OpenForms while it is being enumerated.
                    timer.Stop();
                    // the forms left open go with the program
                    foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
                    {
                        if (form != Main)
                            form.Close();
                    }
                    // Closing the main form ends the message loop started by Main, so the
                    // reflective call in Run returns.
                    Main.Close();
                    return;
                }
                if (!linked)
                    return;
                m_Busy = true;
                // BeginInvoke queues the step to run after this tick returns. A step that opens a
                // modal form or runs its own loop therefore does not hold up the timer, which
                // keeps answering dialogs.
                Main.BeginInvoke((MethodInvoker)delegate
                {
                    try
                    {
                        // A step that returns false stays current and is posted again on a later
                        // tick. The finally clears m_Busy even when the step throws.
                        if (m_Steps[m_Step]())
                            m_Step++;
                    }
                    finally
                    {
                        m_Busy = false;
                    }
                });
            };
            timer.Start();
            // FormMain.Main is private static and is called on the test's own thread, blocking
            // until its message loop ends. An exception from it reaches the test wrapped in
            // TargetInvocationException.
            typeof(FormMain).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
            timer.Dispose();
            // True only when every step returned true; a close forced by the deadline leaves
            // m_Step short of the count.
            return m_Step == m_Steps.Count;
        }

        void AnswerDialogs()
        {
            foreach (Form form in Application.OpenForms)
            {
                // Message boxes are found by type name and read through their private msgbox_text
                // field. Setting DialogResult closes the modal box as Cancel. Only one box is
                // answered per tick, and the warning check is skipped on that tick, so nested
                // boxes are handled on the ticks that follow.
                if (form.GetType().Name == "MessageBoxForm" && form.Visible)
                {
                    Messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                    form.DialogResult = DialogResult.Cancel;
                    return;
                }
                // Every open form is checked for a direct child named panelWarning; the panel is
                // only acted on while it is enabled.
                Panel warning = form.Controls["panelWarning"] as Panel;
                if (warning != null && warning.Enabled)
                {
                    ((Button)warning.Controls[AcceptCloneWarning ? "buttonWarningOK" : "buttonWarningCancel"]).PerformClick();
                }
            }
        }
    }

    public class ObbevexCloneTests
    {
        /// <summary>
        /// The folder the file-destination test creates before the run; it reads the saved sensor
        /// file from here and deletes it afterwards.
        /// </summary>
        const string SensorFiles = @"\My Documents";

        /// <summary>
        /// Writes a value into the sensor of a slot and commits it.
        /// </summary>
        internal static void Program(SensorPort port, EMemoryID id, string value)
        {
            // Loads the configuration map, sets one value, saves it and flashes it; each call is
            // asserted, so a failing call throws out of the step that made it.
            Assert.Equal(0, port.LoadSensorMap(EModes.eCONFIG));
            port.SensorMap.Value(id, value);
            Assert.True(port.SaveSensorMap(EModes.eCONFIG));
            Assert.True(port.Flash());
        }

        /// <summary>
        /// What the stand-in's sensor of a slot holds, read afresh.
        /// </summary>
        internal static string Read(SensorPort port, EMemoryID id)
        {
            Sensor sensor = new Sensor(port, 0u);
            Assert.True(sensor.SensorToMap(EModes.eCONFIG));
            return sensor.SensorMap.RawValue(id);
        }

        static Control Find(Control parent, string textStart)
        {
            // Matches only direct children, by prefix after leading blanks are trimmed, so "Stn 1"
            // matches any caption that starts with those characters. When nothing matches, it
            // throws, and the step that called it fails.
            foreach (Control control in parent.Controls)
            {
                if (control.Text.TrimStart().StartsWith(textStart))
                    return control;
            }
            throw new InvalidOperationException("no control " + textStart);
        }

        static Button Next(Form clone)
        {
            return (Button)clone.Controls["buttonNext"];
        }

        /// <summary>
        /// In the clone wizard, from the sensor data panel on: the destination(s), then Next until
        /// the clone has run.
        /// </summary>
        static void CloneTo(ObbevexRun run, params string[] destinations)
        {
            // Waits for the sensor data page, then leaves it with Next.
            run.Then(() => ((Panel)Clone().Controls["panelSensorData"]).Enabled)
                .Then(() => Next(Clone()).PerformClick());
            run.Then(delegate
            {
                Panel destination = (Panel)Clone().Controls["panelDestination"];
                // a user ticks only what the wizard offers
                foreach (string name in destinations)
                {
                    // Returns false, and is retried, until every named destination is enabled.
                    // Database is then unticked before the named boxes are ticked, so only those
                    // destinations stay selected.
                    if (!Find(destination, name).Enabled)
                        return false;
                }
                ((CheckBox)Find(destination, "Database")).Checked = false;
                foreach (string name in destinations)
                    ((CheckBox)Find(destination, name)).Checked = true;
                return true;
            });
            RunClone(run);
        }

        /// <summary>
        /// Next up to the clone panel, then Next once more to clone.
        /// </summary>
        static void RunClone(ObbevexRun run)
        {
            // Clicks Next whenever it is enabled and keeps returning false until panelClone is
            // enabled, so it steps through any number of pages in between.
            run.Then(delegate
            {
                if (((Panel)Clone().Controls["panelClone"]).Enabled)
                    return true;
                if (Next(Clone()).Enabled)
                    Next(Clone()).PerformClick();
                return false;
            });
            // Next on the clone panel starts the clone; the sequence is done once no FormClone is
            // open any more.
            run.Then(() => Next(Clone()).PerformClick())
                .Then(() => Clone() == null);
        }

        /// <summary>
        /// Whether a button's caption is drawn: dark pixels on the screen inside its border.
        /// </summary>
        internal static bool CaptionDrawn(Button button)
        {
            // The capture is shrunk by 4 pixels on each side to leave out the button's border, and
            // it is taken from the screen, so the button must be visible and uncovered. For
            // example, a 60×24 button is captured as 52×16.
            Rectangle inside = button.RectangleToScreen(Rectangle.Inflate(button.ClientRectangle, -4, -4));
            using (Bitmap shot = new Bitmap(inside.Width, inside.Height))
            {
                using (Graphics g = Graphics.FromImage(shot))
                    g.CopyFromScreen(inside.Location, Point.Empty, inside.Size);
                for (int x = 0; x < inside.Width; x++)
                {
                    for (int y = 0; y < inside.Height; y++)
                    {
                        // The first pixel with brightness below 0.3 counts as caption text; a
                        // capture with no such pixel returns false.
                        if (shot.GetPixel(x, y).GetBrightness() < 0.3f)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Finds the wizard by type name, returning null while it is closed, which steps use to
        /// wait for it to open or close.
        /// </summary>
        static Form Clone()
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form.GetType().Name == "FormClone")
                    return form;
            }
            return null;
        }

        [Fact]
        public void CloneFromOneSensorToTheOther()
        {
            // The two slots start with different values, 1357 and 2468, so reading 1357 back from
            // the second port can only come from the clone.
            ObbevexRun run = new ObbevexRun();
            run.Then(() => Program(ObbevexRun.Port(0), EMemoryID.OPRANGE1RST, "1357"))
                .Then(() => Program(ObbevexRun.Port(1), EMemoryID.OPRANGE1RST, "2468"));
            StartCloneFrom(run, "Stn 1");
            // Back and Next of the sensor data page show their captions
            bool[] captions = null;
            // The captions are captured while the sensor data page is showing, before CloneTo
            // clicks Next.
            run.Then(() => ((Panel)Clone().Controls["panelSensorData"]).Enabled)
                .Then(() => captions = new[] { CaptionDrawn((Button)Clone().Controls["buttonBack"]), CaptionDrawn(Next(Clone())) });
            CloneTo(run, "Stn 2");
            string cloned = null;
            run.Then(() => cloned = Read(ObbevexRun.Port(1), EMemoryID.OPRANGE1RST));

            using (new TrayRun("obbevex-clone", "--slots 2"))
            {
                Assert.True(run.Run(new string[0], 90), run.Failure);
            }
            // Captions stay null if their step never ran, so this also fails when the run did not
            // reach that page.
            Assert.Equal(new[] { true, true }, captions);
            Assert.Equal("1357", cloned);
            // Checks that the answered boxes include resource string 145.
            Assert.Contains(ZalvaRel.CyneNo.ResString(145), run.Messages);
        }

        /// <summary>
        /// Sensors the clone finds incompatible are written only when the user accepts the
        /// warning; cancelled, the destination keeps its configuration.
        /// </summary>
        [Fact]
        public void IncompatibleCloneIsNotWrittenWhenTheWarningIsCancelled()
        {
            ObbevexRun run = new ObbevexRun();
            run.AcceptCloneWarning = false;
            // The third step writes PRGMATRIX11 as 0 into the second sensor in full read/write
            // mode; the test relies on this to make the wizard show its warning.
            run.Then(() => Program(ObbevexRun.Port(0), EMemoryID.OPRANGE1RST, "1357"))
                .Then(() => Program(ObbevexRun.Port(1), EMemoryID.OPRANGE1RST, "2468"))
                .Then(() => { ObbevexRun.Port(1).LoadSensorMap(EModes.eFULLRDWR); ObbevexRun.Port(1).SensorMap.Value(EMemoryID.PRGMATRIX11, "0"); return ObbevexRun.Port(1).SaveSensorMap(EModes.eFULLRDWR) && ObbevexRun.Port(1).Flash(); });
            StartCloneFrom(run, "Stn 1");
            CloneTo(run, "Stn 2");
            string kept = null;
            run.Then(() => kept = Read(ObbevexRun.Port(1), EMemoryID.OPRANGE1RST));

            using (new TrayRun("obbevex-clone-cancel", "--slots 2"))
            {
                Assert.True(run.Run(new string[0], 90), run.Failure);
            }
            // The destination still holds 2468, and exactly one box, resource 528, was answered
            // during the whole run.
            Assert.Equal("2468", kept);
            Assert.Equal(new[] { ZalvaRel.CyneNo.ResString(528) }, run.Messages);
        }

        static void StartCloneFrom(ObbevexRun run, string source)
        {
            // Opens the wizard from the main form, waits for it, then picks the source radio
            // button whose caption starts with the given text.
            run.Then(() => ((Button)run.Main.Controls["buttonClone"]).PerformClick())
                .Then(() => Clone() != null)
                .Then(() => ((RadioButton)Find(Clone().Controls["panelSource"], source)).Checked = true);
        }

        /// <summary>
        /// The destination file is named by the file page's New, which the menu bar shows.
        /// </summary>
        [Fact]
        public void CloneFromASensorToAFileAndFromTheFileToAnotherSensor()
        {
            string name = null;
            int frame = 0, menuBar = 0;
            Directory.CreateDirectory(SensorFiles);
            ObbevexRun run = new ObbevexRun();
            run.Then(() => Program(ObbevexRun.Port(0), EMemoryID.OPRANGE1RST, "1470"))
                .Then(() => Program(ObbevexRun.Port(1), EMemoryID.OPRANGE1RST, "2580"));
            StartCloneFrom(run, "Stn 1");
            run.Then(() => ((Panel)Clone().Controls["panelSensorData"]).Enabled)
                .Then(() => Next(Clone()).PerformClick())
                .Then(delegate
                {
                    Panel destination = (Panel)Clone().Controls["panelDestination"];
                    ((CheckBox)Find(destination, "Database")).Checked = false;
                    // The window frame is measured before the file page appears. menuBar later
                    // subtracts it, so for example a height of 320 with a client height of 300
                    // gives a frame of 20, and a later client height of 274 gives a menuBar of 26.
                    frame = Clone().Height - Clone().ClientSize.Height;
                    // as a click sets it: the file page follows CheckStateChanged
                    ((CheckBox)Find(destination, "Sensor File")).CheckState = CheckState.Checked;
                })
                .Then(() => Clone().Controls["panelDstSensorFile"].Enabled)
                .Then(delegate
                {
                    menuBar = Clone().Height - Clone().ClientSize.Height - frame;
                    // Clicks the first menu item, then takes the text of the first selected file
                    // as the saved file's name; the later steps and the cleanup depend on it.
                    Clone().Menu.MenuItems[0].PerformClick();
                    ListView files = (ListView)Clone().Controls["panelDstSensorFile"].Controls["listViewDstSensorFiles"];
                    name = files.SelectedItems[0].Text;
                });
            RunClone(run);
            // The second pass uses the saved file as its source, selecting only the list item
            // whose text equals the name captured above.
            StartCloneFrom(run, "Sensor File");
            run.Then(delegate
            {
                ListView files = (ListView)Clone().Controls["panelSrcSensorFile"].Controls["listViewSrcSensorFiles"];
                foreach (ListViewItem item in files.Items)
                    item.Selected = (item.Text == name);
            });
            CloneTo(run, "Stn 2");
            string cloned = null;
            run.Then(() => cloned = Read(ObbevexRun.Port(1), EMemoryID.OPRANGE1RST));

            try
            {
                using (new TrayRun("obbevex-clone-file", "--slots 2"))
                {
                    Assert.True(run.Run(new string[0], 120), run.Failure);
                }
                // A Sensor without a port deserializes the saved file's bytes, so the file is
                // checked independently of the wizard.
                Sensor saved = new Sensor((SensorPort)null, 0u);
                Assert.True(saved.DeserializeSensor(new MemoryStream(File.ReadAllBytes(Path.Combine(SensorFiles, name)))));
                Assert.Equal("1470", saved.SensorMap.RawValue(EMemoryID.OPRANGE1RST));
                Assert.Equal("1470", cloned);
                Assert.True(menuBar > 0);
            }
            finally
            {
                // The name is null when the run stopped before the file page, and then nothing is
                // deleted.
                if (name != null)
                    File.Delete(Path.Combine(SensorFiles, name));
            }
        }

        /// <summary>
        /// A .ipx2 file named on the command line opens the clone wizard on its data once the scan
        /// has found the tray.
        /// </summary>
        [Fact]
        public void FileGivenOnTheCommandLineIsClonedToASensor()
        {
            // The temp file name includes the process id, so concurrent test processes do not
            // share one file.
            string file = Path.Combine(Path.GetTempPath(), "command-line-" + System.Diagnostics.Process.GetCurrentProcess().Id + ".ipx2");
            // Builds a portless sensor from its type parameters and saves it with 1593 as its
            // operate value, so the value read back identifies this file.
            Sensor sensor = new Sensor(null, ESensorType.G4, EModelType.e18S, EVoltageType.DC, 20, 0u);
            sensor.SensorMap.Value(EMemoryID.SWREV, "68");
            sensor.SensorMap.Value(EMemoryID.OPRANGE1RST, "1593");
            Assert.True(sensor.SerializeSensor(file));
            ObbevexRun run = new ObbevexRun();
            // The only wait before cloning is for the wizard that the program opens by itself from
            // the file passed in Run's arguments.
            run.Then(() => Clone() != null);
            CloneTo(run, "Stn 1");
            string cloned = null;
            run.Then(() => cloned = Read(ObbevexRun.Port(0), EMemoryID.OPRANGE1RST));

            try
            {
                using (new TrayRun("obbevex-clone-arg", "--slots 2"))
                {
                    Assert.True(run.Run(new string[] { file }, 90), run.Failure);
                }
                Assert.Equal("1593", cloned);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// With the button mode "slot 1 to slot 2", the tray's button clones slot 1 into slot 2.
        /// </summary>
        [Fact]
        public void TrayButtonClonesTheFirstSlotIntoTheSecond()
        {
            ObbevexRun run = new ObbevexRun();
            string cloned = null;
            // Setting the button mode before the run means the program sees it at startup; the
            // finally sets it back to None for later tests.
            Global.Settings.SetValue(SettingKeys.ButtonMode, (int)EButtonMode.e1To2);
            try
            {
                using (TrayRun tray = new TrayRun("obbevex-clone-button", "--slots 2"))
                {
                    run.Then(() => Program(ObbevexRun.Port(0), EMemoryID.OPRANGE1RST, "1682"))
                        .Then(() => Program(ObbevexRun.Port(1), EMemoryID.OPRANGE1RST, "2793"))
                        .Then(() => File.WriteAllText(Path.Combine(tray.Folder, "button"), ""))
                        .Then(() => Clone() != null)
                        .Then(() => Clone() == null)
                        .Then(() => cloned = Read(ObbevexRun.Port(1), EMemoryID.OPRANGE1RST));
                    Assert.True(run.Run(new string[0], 90), run.Failure);
                }
            }
            finally
            {
                Global.Settings.SetValue(SettingKeys.ButtonMode, (int)EButtonMode.None);
            }
            Assert.Equal("1682", cloned);
        }

        /// <summary>
        /// With the button mode "database to all", the tray's button clones the configuration
        /// named in the settings into every slot.
        /// </summary>
        [Fact]
        public void TrayButtonClonesTheDatabaseConfigurationIntoEverySlot()
        {
            string name = "ALL-" + System.Diagnostics.Process.GetCurrentProcess().Id;
            ObbevexRun run = new ObbevexRun();
            string[] cloned = new string[2];
            // Both the mode and the configuration name are set before the run and cleared in the
            // finally.
            Global.Settings.SetValue(SettingKeys.ButtonMode, (int)EButtonMode.DBToAll);
            Global.Settings.SetValue(SettingKeys.ButtonConfig, name);
            try
            {
                using (TrayRun tray = new TrayRun("obbevex-clone-button-db", "--slots 2"))
                {
                    // Saves slot 1's 1711 as the database configuration, then reprograms slot 1 to
                    // 1822. Afterwards, 1711 in both slots can only have come from the database.
                    run.Then(() => Program(ObbevexRun.Port(0), EMemoryID.OPRANGE1RST, "1711"))
                        .Then(delegate
                        {
                            MemoryStream image = new MemoryStream();
                            Assert.True(ObbevexRun.Port(0).Sensor.SerializeSensor(image));
                            // The image stored is the serialized sensor of port 0, added under the
                            // pick list the settings name.
                            ObbevexDatabaseTests.AddConfiguration(name, Global.Settings.GetString(SettingKeys.PickList), "me", image.ToArray());
                        })
                        .Then(() => Program(ObbevexRun.Port(0), EMemoryID.OPRANGE1RST, "1822"))
                        .Then(() => File.WriteAllText(Path.Combine(tray.Folder, "button"), ""))
                        .Then(() => Clone() != null)
                        .Then(() => Clone() == null)
                        .Then(() => cloned = new[] { Read(ObbevexRun.Port(0), EMemoryID.OPRANGE1RST), Read(ObbevexRun.Port(1), EMemoryID.OPRANGE1RST) });
                    Assert.True(run.Run(new string[0], 90), run.Failure);
                }
            }
            finally
            {
                Global.Settings.SetValue(SettingKeys.ButtonMode, (int)EButtonMode.None);
                Global.Settings.SetValue(SettingKeys.ButtonConfig, "");
            }
            Assert.Equal(new[] { "1711", "1711" }, cloned);
        }

        /// <summary>
        /// Clone to the database: a text box of the catalog page takes the focus, which brings the
        /// input panel up, and Next stays in the window; the configuration is saved under the
        /// catalog number typed.
        /// </summary>
        [Fact]
        public void CloneFromASensorToTheDatabaseUnderATypedCatalogNumber()
        {
            string name = "CAT-" + System.Diagnostics.Process.GetCurrentProcess().Id;
            bool nextShown = false;
            ObbevexRun run = new ObbevexRun();
            StartCloneFrom(run, "Stn 1");
            // Two Next clicks from the sensor data page reach the database data page, with
            // Database left as the destination.
            run.Then(() => ((Panel)Clone().Controls["panelSensorData"]).Enabled)
                .Then(() => Next(Clone()).PerformClick())
                .Then(() => Next(Clone()).PerformClick())
                .Then(() => Clone().Controls["panelDBData"].Enabled)
                .Then(() => Clone().Controls["panelDBData"].Controls["textBoxConfigName"].Focus())
                .Then(delegate
                {
                    Clone().Controls["panelDBData"].Controls["textBoxConfigName"].Text = name;
                    // Next counts as shown when its bottom edge lies within the client area,
                    // measured while the text box holds the focus.
                    nextShown = Next(Clone()).Bottom <= Clone().ClientSize.Height;
                });
            RunClone(run);

            using (new TrayRun("obbevex-clone-db", "--slots 2"))
            {
                Assert.True(run.Run(new string[0], 90), run.Failure);
            }
            Assert.True(nextShown);
            // Lists every saved configuration name and expects the typed catalog number among
            // them.
            System.Data.SqlServerCe.SqlCeResultSet rs = new CHDatabase.Database().DBRSConfigurationData("SELECT ConfigurationName FROM TBL_SensorConfigurations");
            List<string> names = new List<string>();
            while (rs.Read())
                names.Add(rs.GetString(0));
            Assert.Contains(name, names);
        }

        /// <summary>
        /// Advanced Search: the text typed for a column keeps the grid to the configurations that
        /// hold it, the date column searched as text.
        /// </summary>
        [Fact]
        public void AdvancedSearchKeepsTheGridToTheConfigurationsFound()
        {
            string name = "FIND-A-" + System.Diagnostics.Process.GetCurrentProcess().Id;
            int all = 0, found = 0, foundByDate = 0;
            ObbevexRun run = new ObbevexRun();
            run.Then(delegate
            {
                // The two names differ only in -A- and -B-, so a filter on the full A name should
                // keep exactly one row.
                ObbevexDatabaseTests.AddConfiguration(name, "Line1", "me", new byte[] { 1 });
                ObbevexDatabaseTests.AddConfiguration(name.Replace("-A-", "-B-"), "Line1", "me", new byte[] { 2 });
            });
            StartCloneFrom(run, "Database");
            // The Advanced Search button is reached through its private field, not through the
            // form's Controls.
            run.Then(() => ((Button)ObbevexRun.Field(Clone(), "buttonAdvanceSearch")).PerformClick())
                .Then(() => Clone().Controls["panelSrcDatabase"].Enabled)
                .Then(delegate
                {
                    DataGrid grid = (DataGrid)ObbevexRun.Field(Clone(), "dataGrid1");
                    ComboBox column = (ComboBox)ObbevexRun.Field(Clone(), "comboBox1");
                    TextBox filter = (TextBox)ObbevexRun.Field(Clone(), "textBoxFilter");
                    // Rows are counted through the grid's binding manager, so the counts reflect
                    // the filtered view and not the whole table.
                    all = grid.BindingContext[grid.DataSource, grid.DataMember].Count;
                    column.SelectedIndex = column.FindStringExact("Catalog Number");
                    filter.Text = name;
                    found = grid.BindingContext[grid.DataSource, grid.DataMember].Count;
                    column.SelectedIndex = column.FindStringExact("Date Saved");
                    filter.Text = "2026";
                    foundByDate = grid.BindingContext[grid.DataSource, grid.DataMember].Count;
                    // The wizard is closed inside the step, and the next step waits until it is
                    // gone, so the run can then finish.
                    Clone().Close();
                })
                .Then(() => Clone() == null);

            using (new TrayRun("obbevex-clone-search", "--slots 2"))
            {
                Assert.True(run.Run(new string[0], 90), run.Failure);
            }
            // At least two, because the database may already hold configurations from other tests.
            Assert.True(all >= 2);
            Assert.Equal(1, found);
            Assert.Equal(1, foundByDate);
        }
    }

    public class ObbevexConfigureTests
    {
        /// <summary>
        /// Finds a form by its type name, for forms whose types the tests do not reference.
        /// </summary>
        public static Form OpenForm(string typeName)
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form.GetType().Name == typeName)
                    return form;
            }
            return null;
        }

        static T Field<T>(Form form, string name)
        {
            return (T)ObbevexRun.Field(form, name);
        }

        /// <summary>
        /// Opens Configure and reads the first sensor.
        /// </summary>
        static void OpenConfigure(ObbevexRun run)
        {
            // Waits until both ports are listed, selects the first, then waits for the label that
            // shows the sensor has been read.
            run.Then(() => ((Button)run.Main.Controls["buttonConfigure"]).PerformClick())
                .Then(() => OpenForm("FormConfigure") != null && Field<ComboBox>(OpenForm("FormConfigure"), "comboBoxSensorPorts").Items.Count == 2)
                .Then(() => Field<ComboBox>(OpenForm("FormConfigure"), "comboBoxSensorPorts").SelectedIndex = 0)
                .Then(() => Field<Label>(OpenForm("FormConfigure"), "labelSelectRead").Text == "Program sensor");
        }

        /// <summary>
        /// Picks a line of the configuration list, changes a value in the form it opens, closes it.
        /// </summary>
        static void Change(ObbevexRun run, string line, string formName, Action<Form> change)
        {
            run.Then(delegate
            {
                // Selecting the matching line is what opens its form; the next step waits for that
                // form to be visible.
                ListView options = Field<ListView>(OpenForm("FormConfigure"), "listViewConfigurationOptions");
                foreach (ListViewItem item in options.Items)
                    item.Selected = (item.Text == line);
            });
            // Closing may only hide the form, so the last step accepts either a closed or a hidden
            // form.
            run.Then(() => OpenForm(formName) != null && OpenForm(formName).Visible)
                .Then(() => change(OpenForm(formName)))
                .Then(() => OpenForm(formName).Close())
                .Then(() => OpenForm(formName) == null || !OpenForm(formName).Visible);
        }

        /// <summary>
        /// A value changed in a configuration form is written and flashed by Program Sensor.
        /// </summary>
        [Fact]
        public void ConfigureChangesAValueAndProgramsTheSensor()
        {
            ObbevexRun run = new ObbevexRun();
            OpenConfigure(run);
            bool before = false;
            string onText = null;
            // Captures the flag from the port's map before the change, so the expected value is
            // its opposite.
            run.Then(delegate { before = ObbevexRun.Port(0).SensorMap.RawValue(EMemoryID.TIMEFLAG1RST2) == "True"; });
            Change(run, "Output On / Off Delay", "FormConfigureOutputDelay", delegate(Form form)
            {
                // a click: the box changes, then its Click handler runs
                CheckBox onDelay = Field<CheckBox>(form, "checkBoxOnDelayEnabled");
                onDelay.Checked = !onDelay.Checked;
                ObbevexRun.Call(form, "checkBoxOnDelayEnabled_Click", onDelay, EventArgs.Empty);
                // a delay the map allows, shown in ms (3.15 ms a count)
                Field<NumericUpDown>(form, "numericUpDownDelayOn").Value = 20000;
                // With 20000 counts at 3.15 ms a count, the text box should read 63000.
                onText = Field<TextBox>(form, "textBoxDelayOn").Text;
            });
            run.Then(() => Field<Button>(OpenForm("FormConfigure"), "buttonProgramSensor").PerformClick());
            string programmed = null, delay = null;
            run.Then(() => programmed = ObbevexCloneTests.Read(ObbevexRun.Port(0), EMemoryID.TIMEFLAG1RST2))
                .Then(() => delay = ObbevexCloneTests.Read(ObbevexRun.Port(0), EMemoryID.DELAYONTIME1RST));

            using (new TrayRun("obbevex-configure", "--slots 2"))
            {
                Assert.True(run.Run(new string[0], 90), run.Failure);
            }
            Assert.Contains("Programming complete", run.Messages);
            // The flag written must be the opposite of the one captured before the change.
            Assert.Equal((!before).ToString(), programmed);
            Assert.Equal("63000", onText);
            Assert.Equal("20000", delay);
        }

        /// <summary>
        /// The other five configuration forms in turn, each changing its value as a user would;
        /// one Program Sensor writes them all.
        /// </summary>
        [Fact]
        public void EachConfigureFormChangesItsValueAndProgramsTheSensor()
        {
            ObbevexRun run = new ObbevexRun();
            OpenConfigure(run);
            bool normallyOpen = false;
            run.Then(delegate { normallyOpen = ObbevexRun.Port(0).SensorMap.RawValue(EMemoryID.TYPEFLAG1RST0) == "True"; });
            Change(run, "Sensing Range Characteristics", "FormConfigureRange", delegate(Form form)
            {
                // five clicks on the operate box's up arrow: 5.0 mm to 5.5 mm
                NumericUpDown operate = (NumericUpDown)ObbevexRun.Field(ObbevexRun.Field(form, "numericUpDownOperate"), "numericUpDown");
                for (int i = 0; i < 5; i++)
                    operate.UpButton();
            });
            Change(run, "Over / Under Speed Detection", "FormConfigureSpeedLimit", delegate(Form form)
            {
                CheckBox over = Field<CheckBox>(form, "checkBoxOverEnabled");
                over.Checked = true;
                ObbevexRun.Call(form, "checkBoxOverEnabled_Click", over, EventArgs.Empty);
                Field<NumericUpDown>(form, "numericUpDownOverSpeed").Value = 50;
            });
            // A sample rate position of 2 is expected to appear as COUNTBUFFERMASKRST "3" after
            // programming.
            Change(run, "Response Time / Noise Immunity", "FormConfigureResponseTime", form => Field<TrackBar>(form, "trackBarSampleRate").Value = 2);
            // A click on the output mode picture toggles N.O. and N.C., checked as the inverse of
            // TYPEFLAG1RST0.
            Change(run, "Output Mode N.O. / N.C.", "FormConfigureOutputMode", form => ObbevexRun.Call(form, "m_pictureBox1_Click", form, EventArgs.Empty));
            // a tap on the picture: PNP to NPN
            Change(run, "Output Type NPN / PNP", "FormConfigureOutputType", form => ObbevexRun.Call(form, "m_pictureBox1_Click", form, EventArgs.Empty));
            run.Then(() => Field<Button>(OpenForm("FormConfigure"), "buttonProgramSensor").PerformClick());
            Sensor programmed = null;
            run.Then(delegate
            {
                // Reads the whole configuration once after programming, so every asserted field
                // comes from the same read.
                programmed = new Sensor(ObbevexRun.Port(0), 0u);
                Assert.True(programmed.SensorToMap(EModes.eCONFIG));
            });

            using (new TrayRun("obbevex-configure-forms", "--slots 2"))
            {
                Assert.True(run.Run(new string[0], 120), run.Failure);
            }
            Assert.Contains("Programming complete", run.Messages);
            // Five up clicks took the operate point from 5.0 mm to 5.5 mm, which is stored raw as
            // 550.
            Assert.Equal("550", programmed.SensorMap.RawValue(EMemoryID.OPRANGE1RST));
            Assert.Equal("True", programmed.SensorMap.RawValue(EMemoryID.TIMEFLAG1RST5));
            Assert.Equal("50", programmed.SensorMap.RawValue(EMemoryID.OVERSPEEDLIMIT1RST));
            Assert.Equal("3", programmed.SensorMap.RawValue(EMemoryID.COUNTBUFFERMASKRST));
            Assert.Equal((!normallyOpen).ToString(), programmed.SensorMap.RawValue(EMemoryID.TYPEFLAG1RST0));
            Assert.Equal("True", programmed.SensorMap.RawValue(EMemoryID.TYPEFLAG1RST2));
        }

        /// <summary>
        /// An AC sensor's image file, as the library saves it (the stand-in's --image).
        /// </summary>
        internal static string ACSensorFile()
        {
            Sensor sensor = new Sensor(null, ESensorType.G4, EModelType.e18S, EVoltageType.AC, 20, 0u);
            sensor.SensorMap.Value(EMemoryID.SWREV, "68");
            string file = Path.Combine(Path.GetTempPath(), "ac-" + System.Diagnostics.Process.GetCurrentProcess().Id + ".ipx2");
            Assert.True(sensor.SerializeSensor(file));
            return file;
        }

        /// <summary>
        /// An AC sensor's output type is not offered for change: Output Type shows it locked.
        /// </summary>
        [Fact]
        public void OutputTypeOfAnACSensorIsShownLocked()
        {
            ObbevexRun run = new ObbevexRun();
            OpenConfigure(run);
            bool locked = false;
            // Locked means the picture box is disabled, so a click on it cannot change the type.
            Change(run, "Output Type NPN / PNP", "FormConfigureOutputType", form => locked = !Field<PictureBox>(form, "m_pictureBox1").Enabled);

            using (new TrayRun("obbevex-configure-ac", "--slots 2 --image " + ACSensorFile()))
            {
                Assert.True(run.Run(new string[0], 90), run.Failure);
            }
            Assert.True(locked);
        }

        /// <summary>
        /// An operate point typed key by key is taken as typed; one typed beyond the form's maximum
        /// (the default release point plus 10%) is not taken: the sensor keeps its operate point.
        /// </summary>
        [Fact]
        public void RangeBeyondTheMaximumIsNotTaken()
        {
            ObbevexRun run = new ObbevexRun();
            OpenConfigure(run);
            decimal shown = 0, typed = 0;
            Change(run, "Sensing Range Characteristics", "FormConfigureRange", delegate(Form form)
            {
                object operate = ObbevexRun.Field(form, "numericUpDownOperate");
                TextBox text = (TextBox)ObbevexRun.Field(operate, "textBox1");
                // 4.5 typed key by key at the caret, as far as the box's length allows
                text.Text = "";
                // Each key is inserted only while the text is shorter than MaxLength, and the
                // caret moves past it, the way typing would.
                foreach (char key in "4.5")
                {
                    if (text.Text.Length < text.MaxLength)
                    {
                        int caret = text.SelectionStart;
                        text.Text = text.Text.Insert(caret, key.ToString());
                        text.SelectionStart = caret + 1;
                    }
                    // KeyUp is called after every key, as a key release would, so the control sees
                    // each partial text.
                    ObbevexRun.Call(operate, "textBox1_KeyUp", text, new KeyEventArgs(Keys.None));
                }
                // The spinner holds tenths, so a value of 45 reads as 4.5 mm.
                typed = ((NumericUpDown)ObbevexRun.Field(operate, "numericUpDown")).Value / 10;
                text.Text = "5.0";
                // 5.0 is validated first and taken. 20.0 lies beyond the maximum and is not taken,
                // so the spinner stays at 5.0 and the sensor is programmed with 500.
                ObbevexRun.Call(operate, "textBox1_Validated", text, EventArgs.Empty);
                text.Text = "20.0";
                ObbevexRun.Call(operate, "textBox1_Validated", text, EventArgs.Empty);
                // the spinner holds tenths of a millimetre
                shown = ((NumericUpDown)ObbevexRun.Field(operate, "numericUpDown")).Value / 10;
            });
            run.Then(() => Field<Button>(OpenForm("FormConfigure"), "buttonProgramSensor").PerformClick());
            string programmed = null;
            run.Then(() => programmed = ObbevexCloneTests.Read(ObbevexRun.Port(0), EMemoryID.OPRANGE1RST));

            using (new TrayRun("obbevex-configure-range", "--slots 2"))
            {
                Assert.True(run.Run(new string[0], 90), run.Failure);
            }
            Assert.Contains("Programming complete", run.Messages);
            Assert.Equal(4.5m, typed);
            Assert.Equal(5.0m, shown);
            Assert.Equal("500", programmed);
        }
    
        /// <summary>
        /// Tools > User Configuration > Store keeps the sensor's configuration, Restore brings it
        /// back; Tools > Restore Factory Defaults brings back the factory's.
        /// </summary>
        [Fact]
        public void UserConfigurationIsStoredAndRestoredAndFactoryDefaultsRestored()
        {
            ObbevexRun run = new ObbevexRun();
            string restored = null, factory = null;
            run.Then(() => ObbevexCloneTests.Program(ObbevexRun.Port(0), EMemoryID.OPRANGE1RST, "1111"));
            OpenConfigure(run);
            // Stores 1111, programs 2222 over it, restores and reads the value, then restores the
            // factory defaults and reads again.
            run.Then(() => Field<MenuItem>(OpenForm("FormConfigure"), "menuItemUserConfigurationStore").PerformClick())
                .Then(() => ObbevexCloneTests.Program(ObbevexRun.Port(0), EMemoryID.OPRANGE1RST, "2222"))
                .Then(() => Field<MenuItem>(OpenForm("FormConfigure"), "menuItemUserConfigurationRestore").PerformClick())
                .Then(() => restored = ObbevexCloneTests.Read(ObbevexRun.Port(0), EMemoryID.OPRANGE1RST))
                .Then(() => Field<MenuItem>(OpenForm("FormConfigure"), "menuItemRestoreFactoryDefaults").PerformClick())
                .Then(() => factory = ObbevexCloneTests.Read(ObbevexRun.Port(0), EMemoryID.OPRANGE1RST));

            using (new TrayRun("obbevex-user-configuration", "--slots 2"))
            {
                Assert.True(run.Run(new string[0], 90), run.Failure);
            }
            // Exactly three boxes, one each for store, restore and factory restore, all reading
            // "Success".
            Assert.Equal(new[] { "Success", "Success", "Success" }, run.Messages);
            Assert.Equal("1111", restored);
            Assert.Equal("500", factory);
        }
}
}
