/*
 * Runs the TrayProgrammer application inside xUnit by invoking its private Main through
 * reflection, on the tray that TrayRun sets up, and plays the user with two WinForms timers on the
 * same thread. RunProgram waits until both sensor ports are linked, runs each step delegate until
 * it returns true, and then clicks File > Exit so that Main's message loop ends and control
 * returns to the test. Steps reach private controls by reflection through Field, Click and Call,
 * and read sensor memory back with fresh Sensor objects so results come from the device. Message
 * box texts collect in m_Messages and unanswered dialog names in m_Dialogs, and each test asserts
 * on these and on values its steps captured.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BralaVex;
using BriroMex;
using BriroMexPort;
using Xunit;

namespace Tests
{
    /// <summary>
    /// TrayProgrammer against the tray stand-in: the program is started by its Main, and a timer
    /// on the test's thread plays the user, one step after another; message boxes are noted and
    /// closed, other dialogs go to the test's answer.
    /// </summary>
    public abstract class TrayProgrammerRun
    {
        /// <summary>
        /// Text of each MessageBoxForm the dialog timer meets, in the order met; tests assert its
        /// count and contents.
        /// </summary>
        protected readonly List<string> m_Messages = new List<string>();
        /// <summary>
        /// Type names of dialogs m_Answer declined, which were closed untouched; the Configure test
        /// expects exactly one name here.
        /// </summary>
        protected readonly List<string> m_Dialogs = new List<string>();
        /// <summary>
        /// By default no dialog is answered, so each one is recorded and closed. Tests replace this
        /// before RunProgram, fill in and close their own dialog, and return true so it is not
        /// recorded.
        /// </summary>
        protected Func<Form, bool> m_Answer = delegate { return false; };
        // forms a step shows itself, left to the step
        protected readonly List<Form> m_Own = new List<Form>();
        /// <summary>
        /// Passed to TrayRun. The start condition in RunProgram waits for exactly two linked ports,
        /// so a replacement must keep two slots, as the AC test does by only appending an image.
        /// </summary>
        protected string m_TrayOptions = "--slots 2";

        /// <summary>
        /// Reads a private field declared on the object's runtime type; GetField returns null for
        /// an unknown name and the GetValue call then throws.
        /// </summary>
        protected static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// An empty name clicks o itself. PerformClick is found by reflection, so Buttons,
        /// RadioButtons and MenuItems all work here.
        /// </summary>
        protected static void Click(object o, string name)
        {
            object c = name == "" ? o : Field(o, name);
            c.GetType().GetMethod("PerformClick").Invoke(c, null);
        }

        /// <summary>
        /// Adding the form to m_Own before showing it keeps the dialog timer from closing it;
        /// DoEvents lets it create and lay out its controls before the step uses them.
        /// </summary>
        protected T Show<T>(T form) where T : Form
        {
            m_Own.Add(form);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// The mutex by which Main keeps a second copy from running stays with the test process
        /// after Main returns; it is let go (on Main's thread) so that Main starts again.
        /// </summary>
        internal static void FreeInstance()
        {
            // The field is null before the first Main and after an earlier FreeInstance, and then
            // nothing is done.
            FieldInfo field = typeof(TrayProgrammer.MainForm).GetField("gM1", BindingFlags.NonPublic | BindingFlags.Static);
            System.Threading.Mutex mutex = (System.Threading.Mutex)field.GetValue(null);
            if (mutex != null)
            {
                // ReleaseMutex throws unless the calling thread owns the mutex, which is why
                // RunProgram calls this on the thread that runs Main.
                mutex.ReleaseMutex();
                mutex.Dispose();
                field.SetValue(null, null);
            }
        }

        /// <summary>
        /// Starts TrayProgrammer on a tray with two sensors and runs the steps, each once it
        /// returns true, with the main form and its sensor ports; then File > Exit.
        /// </summary>
        protected void RunProgram(params Func<Form, ArrayList, bool>[] steps)
        {
            // step is -1 while waiting for the sensors, then the index of the current step, and
            // steps.Length once the run is done or has failed.
            Type mainForm = typeof(TrayProgrammer.MainForm);
            int step = -1;
            // A nested message pump inside a step, such as the DoEvents in Show or ReadSensor, can
            // dispatch another tick of this timer; busy makes that tick return at once.
            bool busy = false;
            // After 120 s of ticks the program is told to exit, whatever the steps have reached.
            DateTime end = DateTime.Now.AddSeconds(120);
            // An exception inside a tick would otherwise surface inside Main's message loop; it is
            // kept here and rethrown after Main returns.
            Exception failure = null;
            // a timer does not tick again while its own tick waits in a dialog: one for dialogs, one for steps
            Timer dialogs = new Timer();
            // Polls every 100 ms for new dialogs.
            dialogs.Interval = 100;
            dialogs.Tick += delegate
            {
                // Copied with ToList because closing a form changes Application.OpenForms during
                // the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!form.Visible || form.GetType() == mainForm || m_Own.Contains(form))
                        continue;
                    // Accepting the exit question lets the final File > Exit actually close the
                    // program.
                    if (form.GetType().Name == "ExitQuestion")
                        form.AcceptButton.PerformClick();
                    else if (form.GetType().Name == "MessageBoxForm")
                    {
                        // The text is read before Close, while the form still holds it.
                        m_Messages.Add((string)Field(form, "msgbox_text"));
                        form.Close();
                    }
                    else if (!m_Answer(form))
                    {
                        m_Dialogs.Add(form.GetType().Name);
                        form.Close();
                    }
                }
            };
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                // Until Main has shown the main form, ticks do nothing.
                Form main = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType() == mainForm && f.Visible);
                if (main == null || busy || step >= steps.Length)
                    return;
                ArrayList ports = (ArrayList)Field(main, "m_SensorPorts");
                busy = true;
                try
                {
                    // In the waiting phase the tips timer is switched off on every tick, and step
                    // 0 starts once both ports report a linked sensor. For example, with "--slots
                    // 2" step stays -1 until each of the two ports has a Sensor and
                    // IsSensorLinked.
                    if (step < 0)
                    {
                        // the tips and registration questions 10 s after start are not part of these jobs
                        ((Timer)Field(main, "timerShowTips")).Enabled = false;
                        if (ports.Count == 2 && ports.Cast<SensorPort>().All(p => p.Sensor != null && p.IsSensorLinked))
                            step = 0;
                    }
                    else if (steps[step](main, ports))
                        step++;
                }
                catch (Exception e)
                {
                    // A failing step ends the run: setting step to steps.Length makes the code
                    // below request the exit.
                    failure = e;
                    step = steps.Length;
                }
                busy = false;
                // After the exit is requested, later ticks return early at the check above, so the
                // exit is posted only once.
                if (step >= steps.Length || DateTime.Now > end)
                {
                    step = steps.Length;
                    // BeginInvoke posts the click so that it runs after this tick returns; the
                    // program then closes and Main returns.
                    main.BeginInvoke(new MethodInvoker(((MenuItem)Field(main, "menuItemFileExit")).PerformClick));
                }
            };
            // The current database path is restored in the finally block so other tests keep their
            // own database.
            string oldDBPath = new CytaVel.RegistrySettings().DBPath;
            using (TrayRun tray = new TrayRun("trayprogrammer-configure", m_TrayOptions))
            {
                TrayProgrammerDataTests.UseDatabase(System.IO.Path.Combine(tray.Folder, "TrayProgrammer.mdb"));
                // Both timers live on this thread, so they only tick once Main starts pumping
                // messages.
                timer.Start();
                dialogs.Start();
                try
                {
                    FreeInstance();
                    // Invoke blocks until the program exits, so every step runs inside this call.
                    mainForm.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[] { "NOSPLASH" } });
                }
                finally
                {
                    timer.Stop();
                    dialogs.Stop();
                    FreeInstance();
                    TrayProgrammerDataTests.UseDatabase(oldDBPath);
                }
            }
            // The failure is wrapped with all message box texts seen so far.
            if (failure != null)
                throw new Exception("step " + step + ", messages: " + string.Join(" | ", m_Messages), failure);
            // Checks that the step counter reached the end.
            Assert.Equal(steps.Length, step);
        }

    }

    public class TrayProgrammerConfigureTests : TrayProgrammerRun
    {
        /// <summary>
        /// The memory ids the Configure test compares across its snapshots; its first step expects
        /// the controls to change every one of them.
        /// </summary>
        static readonly EMemoryID[] Settings = { EMemoryID.TYPEFLAG1RST2, EMemoryID.TYPEFLAG1RST0,
            EMemoryID.OPRANGE1RST, EMemoryID.COUNTBUFFERMASKRST, EMemoryID.TIMEFLAG1RST2,
            EMemoryID.DELAYONTIME1RST, EMemoryID.TIMEFLAG1RST5, EMemoryID.OVERSPEEDLIMIT1RST };

        /// <summary>
        /// Searches all descendants; the first match is returned, and the [0] index throws when
        /// none matches.
        /// </summary>
        static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Invokes a non-public instance method, used here to fire event handlers directly with
        /// made-up arguments.
        /// </summary>
        static void Call(object o, string method, params object[] arguments)
        {
            o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, arguments);
        }

        /// <summary>
        /// The pixels of a number box's text area, left of its buttons, that are not its
        /// background, as the screen shows them.
        /// </summary>
        static int Drawn(NumericUpDown box)
        {
            // The inner TextBox of the NumericUpDown and the first other child, the up-down
            // buttons.
            Control text = box.Controls.OfType<TextBox>().First(), buttons = box.Controls.Cast<Control>().First(c => c != text);
            // The capture area runs from the text box's left edge to the buttons, in screen
            // coordinates; CopyFromScreen copies what is on screen, so the form has to be shown
            // and not covered.
            Rectangle area = text.RectangleToScreen(new Rectangle(0, 0, buttons.Left - text.Left, text.Height));
            using (Bitmap shot = new Bitmap(area.Width, area.Height))
            {
                using (Graphics g = Graphics.FromImage(shot))
                    g.CopyFromScreen(area.Location, Point.Empty, area.Size);
                // Pixels are indexed row by row: with a width of 40, index 85 is x = 5, y = 2.
                int[] pixels = Enumerable.Range(0, area.Width * area.Height).Select(i => shot.GetPixel(i % area.Width, i / area.Width).ToArgb()).ToArray();
                // The most frequent colour is taken as the background; the count of other pixels
                // measures the drawn text, and callers treat fewer than 10 as blank.
                int background = pixels.GroupBy(p => p).OrderByDescending(c => c.Count()).First().Key;
                return pixels.Count(p => p != background);
            }
        }

        static Dictionary<EMemoryID, string> Read(SensorMap map)
        {
            return Settings.ToDictionary(id => id, id => map.RawValue(id));
        }

        /// <summary>
        /// The sensor's memory as the stand-in holds it, read by a new Sensor over the same link.
        /// </summary>
        static Dictionary<EMemoryID, string> ReadSensor(SensorPort port)
        {
            // after a restore the tray powers the slot down: the link check (on the forms'
            // timers) finds the sensor again
            for (int i = 0; ; i++)
            {
                // A fresh Sensor reads the device through the port instead of the port's
                // SensorMap, which the forms' controls edit.
                if (port.IsSensorLinked && port.Sensor != null)
                {
                    Sensor sensor = new Sensor(port, 0u);
                    // Both a null map and a failed read lead to another try.
                    if (sensor.SensorMap != null && sensor.SensorToMap(EModes.eCONFIG))
                        return Read(sensor.SensorMap);
                }
                // Up to about 100 tries 100 ms apart, about 10 s, before the test fails; DoEvents
                // lets the forms' timers run the link check meanwhile.
                Assert.True(i < 100, "the sensor does not read");
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();
            }
        }

        [Fact]
        public void ConfigureChangesProgramsRestoresAndRefreshes()
        {
            // Snapshots of Settings: initial and programmed and restored from the device, before
            // and changed from the port's map around the control edits.
            Dictionary<EMemoryID, string> initial = null, before = null, changed = null, programmed = null, restored = null;
            SensorPort port = null;
            bool refreshed = false;
            string blank = null;
            string onSeconds = null;
            RunProgram(
                (main, ports) =>
                {
                    // no supervisor password is stored
                    port = SelectFirstSensor(main);
                    Assert.NotNull(port);
                    initial = ReadSensor(port);
                    // Read from the map the controls write into, so before against changed shows
                    // whether each control took effect.
                    before = Read(port.SensorMap);
                    // each control changes its values as a user would
                    Click(Field(main, "ucOutputType1"), before[EMemoryID.TYPEFLAG1RST2] == "True" ? "m_radiobuttonOutputTypePNP" : "m_radiobuttonOutputTypeNPN");
                    Click(Field(main, "ucOutputMode1"), before[EMemoryID.TYPEFLAG1RST0] == "True" ? "m_radiobuttonOutputModeNC" : "m_radiobuttonOutputModeNO");
                    ((NumericUpDown)Field(Field(main, "ucRange1"), "numericUpDownOperate")).Value = 4.2m;
                    TrackBar rate = (TrackBar)Field(Field(main, "ucResponeTime1"), "trackBarSampleRate");
                    // Moving to the other end of the trackbar always changes its value.
                    rate.Value = rate.Value == rate.Maximum ? rate.Minimum : rate.Maximum;
                    object delay = Field(main, "ucOutputOnOffDelay1");
                    ((CheckBox)Field(delay, "checkBoxOnDelayEnabled")).Checked = true;
                    ((NumericUpDown)Field(delay, "numericUpDownDelayOn")).Value = 120;
                    // The label text for a 120 delay, asserted as "ms 0.120sec" at the end.
                    onSeconds = ((Label)Field(delay, "labelOnDelaySpeed")).Text;
                    object speed = Field(main, "ucOverUnderSpeed1");
                    ((CheckBox)Field(speed, "checkBoxOverEnabled")).Checked = true;
                    NumericUpDown over = (NumericUpDown)Field(speed, "numericUpDownOverSpeed");
                    // One increment above the minimum.
                    over.Value = over.Minimum + over.Increment;
                    changed = Read(port.SensorMap);
                    // Program writes the map to the sensor; programmed is then read back from the
                    // device.
                    Click(main, "buttonProgram");
                    programmed = ReadSensor(port);
                    return true;
                },
                (main, ports) =>
                {
                    Click(main, "buttonRestoreFactoryDefaults");
                    // After the factory restore, every setting must match the initial snapshot.
                    restored = ReadSensor(port);
                    // the restore drops the selection: pick the sensor again, then Refresh
                    ((ComboBox)Field(main, "comboBoxConfigureSensor")).SelectedIndex = 1;
                    // The map is edited behind the controls' back; Refresh must reload it, so the
                    // operate box reads 5 and not the value written here.
                    port.SensorMap.Value(EMemoryID.OPRANGE1RST, "100");
                    Click(main, "buttonRefresh");
                    refreshed = ((NumericUpDown)Field(Field(main, "ucRange1"), "numericUpDownOperate")).Value == 5m;
                    // the caret away from the number boxes
                    ((Control)Field(main, "comboBoxConfigureSensor")).Focus();
                    return true;
                },
                (main, ports) =>
                {
                    // each number box shows its value
                    string[][] boxes = { new[] { "ucRange1", "numericUpDownOperate" }, new[] { "ucRange1", "numericUpDownRelease" },
                        new[] { "ucOutputOnOffDelay1", "numericUpDownDelayOn" }, new[] { "ucOutputOnOffDelay1", "numericUpDownDelayOff" },
                        new[] { "ucOverUnderSpeed1", "numericUpDownOverSpeed" }, new[] { "ucOverUnderSpeed1", "numericUpDownUnderSpeed" } };
                    // Names of every box that draws fewer than 10 non-background pixels; the test
                    // expects none.
                    blank = string.Join(" ", boxes.Where(b => Drawn((NumericUpDown)Field(Field(main, b[0]), b[1])) < 10).Select(b => b[1]));
                    return true;
                });
            // Message boxes are not counted here; only dialogs m_Answer declined.
            Assert.Equal(new[] { "FormDisplayConfiguration" }, m_Dialogs);
            Assert.Equal("", blank);
            // Each id fails if the edit did not change it, programming did not reach the sensor,
            // or the restore did not return the initial value; the entry lists
            // id:initial/before/changed/programmed/restored.
            string wrong = string.Join(" ", Settings.Where(id => before[id] == changed[id] || changed[id] != programmed[id] || initial[id] != restored[id])
                .Select(id => id + ":" + initial[id] + "/" + before[id] + "/" + changed[id] + "/" + programmed[id] + "/" + restored[id]));
            Assert.True(wrong == "", wrong);
            Assert.True(refreshed);
            Assert.Equal("ms 0.120sec", onSeconds);
        }
    
        [Fact]
        public void QuickSetsCommandsReachTheSensorThenFlash()
        {
            Dictionary<EMemoryID, string> programmed = null, restored = null;
            RunProgram((main, ports) =>
            {
                // Program > Quick Sets, first sensor
                TrayProgrammer.Forms.FormQuickSets form = Show(new TrayProgrammer.Forms.FormQuickSets(ports));
                // Empty name: the first control in the sensor group box is itself clicked to
                // choose the sensor.
                Click(Find<GroupBox>(form, "groupBoxSensors").Controls[0], "");
                SensorPort port = (SensorPort)ports[0];
                foreach (string name in new[] { "radioButtonNormallyOpen", "radioButtonTypeNPN", "radioButtonImmunityHigh" })
                    Find<RadioButton>(form, name).Checked = true;
                Click(form, "buttonSaveChanges");
                programmed = ReadSensor(port);
                // The user configuration is saved before the restore; loading it back must
                // reproduce the programmed values.
                Click(form, "buttonSaveUserCfg");
                Find<RadioButton>(form, "radioButtonRestoreFactoryDefaults").PerformClick();
                restored = ReadSensor(port);
                Click(form, "buttonLoadUserCfg");
                Assert.Equal(programmed, ReadSensor(port));
                form.Close();
                return true;
            });
            // Both flags set by the chosen radio buttons read back as "True"; the restore sets
            // TYPEFLAG1RST0 back to "False".
            Assert.Equal("True", programmed[EMemoryID.TYPEFLAG1RST0]);
            Assert.Equal("True", programmed[EMemoryID.TYPEFLAG1RST2]);
            Assert.Equal("False", restored[EMemoryID.TYPEFLAG1RST0]);
            // Exactly two message boxes appear, both "Success".
            Assert.Equal(new[] { "Success", "Success" }, m_Messages);
        }

        /// <summary>
        /// Super User > Test Control shows the analog control: Near dragged past Far pushes Far
        /// along and stays just below it.
        /// </summary>
        [Fact]
        public void TestControlKeepsNearBelowFar()
        {
            string near = null, far = null;
            // The form opens from a menu click, so it is handled in m_Answer; the dialog timer
            // would otherwise close it.
            m_Answer = form =>
            {
                if (form.GetType().Name != "Form_TestControl")
                    return false;
                Control analog = Find<Control>(form, "ucAnalog1");
                Find<TrackBar>(analog, "trackBarRelease").Value = 100;
                Find<TrackBar>(analog, "trackBarOperate").Value = 120;
                // Setting Value does not raise the TrackBar Scroll event, so the handler is called
                // directly.
                Call(analog, "TrackBar_Scroll", null, EventArgs.Empty);
                near = Find<TextBox>(analog, "textBoxNear").Text;
                far = Find<TextBox>(analog, "textBoxFar").Text;
                form.Close();
                return true;
            };
            RunProgram((main, ports) =>
            {
                Click(main, "menuItemTestControl");
                return true;
            });
            Assert.Equal("11.9", near);
            Assert.Equal("12.0", far);
        }

        [Fact]
        public void AboutProgrammingHardwareShowsTheTray()
        {
            string[] row = null;
            m_Answer = form =>
            {
                // Matched by the form's Name property, not its type name.
                if (form.Name != "FormHardware")
                    return false;
                ListView list = Find<ListView>(form, "listViewHardware");
                row = list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(i => i.Text).ToArray();
                form.Close();
                return true;
            };
            RunProgram((main, ports) =>
            {
                Click(main, "menuItemHelpAboutPrgHardware");
                return true;
            });
            // The first hardware row: its first column is the port, its second contains 32000.
            Assert.Equal("COM1", row[0]);
            Assert.Contains("32000", row[1]);
        }

        [Fact]
        public void DiagnosticsEditsSavesAndKeepsADAndSwapDataAndSavesToTheDatabase()
        {
            // file stays null until the A/D save, so AnswerFile gets no dialogs before then.
            string folder = System.IO.Path.GetTempPath(), file = null;
            string csv = System.IO.Path.Combine(folder, "tp-ad-" + Guid.NewGuid().ToString("N") + ".csv");
            string swap = System.IO.Path.Combine(folder, "tp-swap-" + Guid.NewGuid().ToString("N") + ".ipxc");
            string swapIn = swap + "2.ipxc";
            // 512 bytes counting 0 to 250 and starting over, so loaded swap data is easy to tell
            // apart.
            byte[] swapData = Enumerable.Range(0, 512).Select(i => (byte)(i % 251)).ToArray();
            System.IO.File.WriteAllBytes(swapIn, swapData);
            Dictionary<EMemoryID, string> saved = null;
            byte[] swapBefore = null, adAfterErase = null, swapAfterLoad = null, swapConst = null, swapAfterLocked = null;
            string ready = null, saveAgain = null;
            object record = null;
            bool superUser = false;
            m_Answer = form =>
            {
                if (form.Name == "FormRangeEdit")
                {
                    Find<NumericUpDown>(form, "numericUpDownValue").Value = 450;
                    Find<Button>(form, "buttonOK").PerformClick();
                    return true;
                }
                if (form.Name == "FormSensorData")
                {
                    Find<Button>(form, "buttonOK").PerformClick();
                    return true;
                }
                // File dialogs are answered with whatever path file holds when they open; the step
                // changes it before each save or load.
                return file != null && TrayProgrammerDataTests.AnswerFile(form, file);
            };
            // the super user's access level, kept in the program's settings key
            string key = "SOFTWARE\\" + (string)Field(new CytaVel.RegistrySettings(), "sWindowKEY");
            using (Microsoft.Win32.RegistryKey settings = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(key))
                settings.SetValue("UserAccessLevel", 0xf00);
            try
            {
                RunProgram((main, ports) =>
                {
                    // Super user access shows both in the menu and as a title ending in " SU".
                    superUser = ((MenuItem)Field(main, "menuItemSuperUser")).Visible && main.Text.EndsWith(" SU");
                    // Super User > Diagnostics, first sensor
                    TrayProgrammer.Forms.FormDiagnostics form = Show(new TrayProgrammer.Forms.FormDiagnostics(ports));
                    Click(Find<GroupBox>(form, "groupBoxSensors").Controls[0], "");
                    SensorPort port = (SensorPort)ports[0];
                    // the property grid edits one setting, the list another
                    object bag = Find<PropertyGrid>(form, "propertyGrid1").SelectedObject;
                    // The grid property is found by its display name from a resource string.
                    System.ComponentModel.PropertyDescriptor delay = System.ComponentModel.TypeDescriptor.GetProperties(bag)[ZalvaRel.CyneNo.ResString(1509)];
                    delay.SetValue(bag, "250");
                    Assert.Equal("250", delay.GetValue(bag));
                    ListView list = Find<ListView>(form, "listView1");
                    list.Items.Cast<ListViewItem>().First(i => i.Text == ZalvaRel.CyneNo.ResString(1514)).Selected = true;
                    // A right click on the selected list item opens FormRangeEdit, which m_Answer
                    // sets to 450.
                    Call(form, "listView1_MouseUp", list, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
                    Click(form, "buttonSave");
                    saved = ReadSensor(port);
                    // Save again with nothing changed: nothing to write, and that succeeds
                    ready = (string)Field(form, "m_strReady");
                    TrayProgrammer.Forms.FormDiagnostics.StatusTextChangeHandler shown = delegate(string status) { saveAgain = status; };
                    form.StatusTextChange += shown;
                    Click(form, "buttonSave");
                    form.StatusTextChange -= shown;
                    // A/D data to .csv, then erased
                    file = csv;
                    Click(form, "buttonSaveADData");
                    Click(form, "buttonADErase");
                    adAfterErase = port.ADData;
                    swapBefore = port.SwapData;
                    // constants to the swap area, swap data saved to .ipxc, and another loaded
                    file = swap;
                    Click(form, "buttonConst2Swap");
                    Click(form, "buttonSaveSwapData");
                    swapConst = port.SwapData;
                    // a swap file that another program holds is not loaded: the sensor keeps its data
                    file = swapIn;
                    // Opened with FileShare.None so the load cannot read the file; the message box
                    // for it names swapIn.
                    using (new System.IO.FileStream(swapIn, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.None))
                        Click(form, "buttonLoadSwapData");
                    // a copy: the port keeps the array it reads and writes into it
                    swapAfterLocked = (byte[])port.SwapData.Clone();
                    Click(form, "buttonLoadSwapData");
                    swapAfterLoad = port.SwapData;
                    // save to the database as a new record
                    Call(form, "comboBoxDstConfiguration_DropDown", null, EventArgs.Empty);
                    Click(form, "buttonSaveToDB");
                    // The record is looked up by "S" followed by the sensor's serial number.
                    record = new TrayProgrammer.Controls.ucDatabase().DbData("S" + port.SensorMap.Value(EMemoryID.SERIALNUMBER));
                    form.Close();
                    return true;
                });
                Assert.True(superUser);
                Assert.Equal("250", saved[EMemoryID.DELAYONTIME1RST]);
                Assert.Equal("450", saved[EMemoryID.OPRANGE1RST]);
                // The .csv file holds exactly three lines.
                Assert.Equal(new[] { "2,", "300,10", "280,12" }, System.IO.File.ReadAllLines(csv));
                Assert.Equal(0, adAfterErase[0]);
                Assert.Equal(swapBefore, System.IO.File.ReadAllBytes(swap));
                Assert.Equal(ready, saveAgain);
                Assert.Equal(swapConst, swapAfterLocked);
                Assert.Equal(swapData, swapAfterLoad);
                Assert.NotNull(record);
                // Three message boxes: erase, constants, and the locked swap file.
                Assert.Equal(3, m_Messages.Count);
                Assert.Equal(new[] { "A/D has been erased.", "Constants have been copied." }, m_Messages.Take(2));
                Assert.Contains(swapIn, m_Messages[2]);
            }
            finally
            {
                // Runs even when an assertion fails; File.Delete does not throw for a file that
                // does not exist.
                using (Microsoft.Win32.RegistryKey settings = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(key))
                    settings.DeleteValue("UserAccessLevel", false);
                foreach (string f in new[] { csv, swap, swapIn })
                    System.IO.File.Delete(f);
            }
        }

        // Supervisor mode, Configure tab, first sensor loaded
        static SensorPort SelectFirstSensor(Form main)
        {
            // Switches to supervisor view, then tab index 1 and sensor index 1; m_SensorPort is
            // the port the selection loaded.
            Click(main, "menuItemViewSuper");
            ((TabControl)Field(main, "tabControl1")).SelectedIndex = 1;
            ((ComboBox)Field(main, "comboBoxConfigureSensor")).SelectedIndex = 1;
            return (SensorPort)Field(main, "m_SensorPort");
        }

        /// <summary>
        /// An AC sensor: Output Type shows its type locked, and the under-speed box its range in ms
        /// (3.15 ms a count, the upper end 8.3 ms on).
        /// </summary>
        [Fact]
        public void ACSensorShowsItsOutputTypeLockedAndItsUnderSpeedRange()
        {
            // The AC sensor image is appended, keeping the two slots RunProgram waits for.
            m_TrayOptions = "--slots 2 --image " + ObbevexConfigureTests.ACSensorFile();
            bool locked = false;
            string under = null, rpm = null;
            RunProgram((main, ports) =>
            {
                SelectFirstSensor(main);
                object type = Field(main, "ucOutputType1");
                // Locked means both radio buttons are disabled.
                locked = !((Control)Field(type, "m_radiobuttonOutputTypeNPN")).Enabled && !((Control)Field(type, "m_radiobuttonOutputTypePNP")).Enabled;
                object speed = Field(main, "ucOverUnderSpeed1");
                ((NumericUpDown)Field(speed, "numericUpDownUnderSpeed")).Value = 100;
                // For 100 counts: 100 × 3.15 = 315 ms, and 315 + 8.3 = 323.3, shown as "315~323".
                under = ((TextBox)Field(speed, "textBoxUnder")).Text;
                // the lowest AC rate gives no minimum: a time of 0, changed and typed, shows 0 rpm
                ((NumericUpDown)Field(speed, "numericUpDownUnderSpeed")).Value = 0;
                // The over-speed KeyUp handler is called with the under-speed control as sender
                // and a 0 key.
                Call(speed, "numericUpDownOverSpeed_KeyUp", speed, new KeyEventArgs(Keys.D0));
                // Both speed labels, joined by '|', are expected to show zero time and zero rpm.
                rpm = ((Label)Field(speed, "labelOverSpeed")).Text + "|" + ((Label)Field(speed, "labelUnderSpeed")).Text;
                return true;
            });
            Assert.True(locked);
            Assert.Equal("315~323", under);
            Assert.Equal("ms 0.000sec 0.0rpm|ms 0.000sec 0.0rpm", rpm);
        }

        [Fact]
        public void OperatePointBeyondTheReleasePointIsNotTaken()
        {
            string operate = null;
            decimal shown = 0;
            RunProgram((main, ports) =>
            {
                SensorPort port = SelectFirstSensor(main);
                // the stand-in's sensor: operate 5.00 mm, release 6.00 mm, no band sensing
                NumericUpDown spinner = (NumericUpDown)Field(Field(main, "ucRange1"), "numericUpDownOperate");
                // 6.5 lies beyond the 6.00 release point.
                spinner.Value = 6.5m;
                // The raw value the map kept, expected between 400 and 600 after the spinner
                // resets.
                operate = port.SensorMap.RawValue(EMemoryID.OPRANGE1RST);
                shown = spinner.Value;
                return true;
            });
            // the spinner goes back to the slider's operate point, below the release point
            Assert.InRange(int.Parse(operate), 400, 600);
            Assert.InRange(shown, 4m, 6m);
        }
    }
}
