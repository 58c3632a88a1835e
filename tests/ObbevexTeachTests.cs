using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BralaVex;
using BriroMex;
using BriroMexPort;
using iObbevex_Programmer;
using iObbevex_Programmer.Forms;
using PeldaTia;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The stand-in in its Rp1 mode, its one sensor in ObbevexView's Global.SensorPorts as the
    /// main window's scan leaves it.
    /// </summary>
    public class ObbevexRp1 : TrayRun
    {
        public readonly COMFrammer Frammer;

        public ObbevexRp1() : base("obbevex-rp1", "--mode rp1")
        {
            Frammer = new COMFrammer(1, 0, 9600, Global.SensorPorts);
            Assert.True(WaitFor(() => Port.Sensor != null, 20));
        }

        public SensorPort Port { get { return (SensorPort)Global.SensorPorts[0]; } }

        // The sensor's own answer to the status query: linked and unlocked.
        public bool SensorUnlocked()
        {
            SelreRo.DataPacket packet = new SelreRo.DataPacket();
            packet.AddSend(ESensorCMD.ReadStatusByteMaster);
            packet.ExpectedReturnCount = 1;
            return Frammer.SendData(packet) && packet.m_RcvdData[0] == (byte)ESensorCMD.Primary_Hardware_Linked_and_sensor_Unlocked;
        }

        // Takes the Rp1 off the sensor's face or puts it back, as the teach steps ask.
        public void Detach(bool off)
        {
            string file = Path.Combine(Folder, "detached");
            if (off)
                File.WriteAllText(file, "");
            else
                File.Delete(file);
        }

        public static bool WaitFor(Func<bool> done, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return done();
        }

        public override void Dispose()
        {
            // closed, so their link timers stop (see TrayProgrammerCloneTeachTests.Dispose)
            foreach (SensorPort port in Global.SensorPorts)
                port.Close();
            Frammer.Close();
            Global.SensorPorts.Clear();
            base.Dispose();
        }
    }

    public class ObbevexTeachTests : IClassFixture<ObbevexRp1>
    {
        readonly ObbevexRp1 m_Rp1;

        public ObbevexTeachTests(ObbevexRp1 rp1)
        {
            m_Rp1 = rp1;
            m_Rp1.Detach(false);
            Assert.True(ObbevexRp1.WaitFor(() => m_Rp1.Port.Sensor != null && m_Rp1.Port.IsSensorLinked && m_Rp1.SensorUnlocked(), 20));
        }

        static T Field<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        static void Call(object form, string method, params object[] args)
        {
            form.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
        }

        // Runs a step, closing the message boxes it shows; gives how many it showed.
        internal static int Answering(Action step)
        {
            int shown = 0;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box != null)
                {
                    shown++;
                    box.Close();
                }
            };
            timer.Start();
            step();
            timer.Dispose();
            return shown;
        }

        // Shows the form and picks the sensor in its list, which reads the sensor's map.
        static T ShowWithSensor<T>(T form) where T : Form
        {
            form.Show();
            Field<ComboBox>(form, "comboBoxSensorPorts").SelectedIndex = 0;
            return form;
        }

        /// <summary>
        /// Each teach from FormTeach runs to its last step: Next where the wizard offers it, the
        /// Rp1 taken off the sensor's face while the sensor teaches, put back for the next step.
        /// </summary>
        [Theory]
        [InlineData("buttonTeachSensingRange")]
        [InlineData("buttonTeachPositionSensing")]
        [InlineData("buttonTeachBandSensing")]
        [InlineData("buttonTeachBackgroundRejection")]
        [InlineData("buttonTeachRecalibrateMaximumRange")]
        public void TeachRunsToItsLastStep(string teachButton)
        {
            FormTeach teach = ShowWithSensor(new FormTeach());
            Field<Button>(teach, teachButton).PerformClick();
            Form wizard = Application.OpenForms.Cast<Form>().Last();
            Button next = Field<Button>(wizard, "buttonNext");
            Button ok = Field<Button>(wizard, "buttonOK");
            int detached = 0;
            bool done = ObbevexRp1.WaitFor(() =>
            {
                bool teaching = !next.Visible && !ok.Visible;
                if (teaching && detached % 2 == 0 || !teaching && detached % 2 == 1)
                {
                    m_Rp1.Detach(teaching);
                    detached++;
                }
                if (next.Visible && next.Enabled)
                    next.PerformClick();
                return ok.Visible;
            }, 60);
            m_Rp1.Detach(false);
            ok.PerformClick();
            teach.Close();
            Assert.True(done);
            // taken off and put back once per teach step, twice where the release point is taught first
            Assert.Equal(teachButton == "buttonTeachBandSensing" || teachButton == "buttonTeachPositionSensing" ? 4 : 2, detached);
        }

        /// <summary>
        /// A teach step the locked sensor does not take says so and brings back the first step
        /// with its Next, so the user can try again.
        /// </summary>
        [Theory]
        [InlineData("buttonTeachSensingRange")]
        [InlineData("buttonTeachBackgroundRejection")]
        [InlineData("buttonTeachRecalibrateMaximumRange")]
        public void FailedTeachStepOffersTheFirstStepAgain(string teachButton)
        {
            FormTeach teach = ShowWithSensor(new FormTeach());
            Field<Button>(teach, teachButton).PerformClick();
            Form wizard = Application.OpenForms.Cast<Form>().Last();
            Button next = Field<Button>(wizard, "buttonNext");
            NumericUpDown step = Field<NumericUpDown>(wizard, "numericUpDownTeachStep");
            m_Rp1.Port.LinkChecking = false;
            Assert.Equal(0, m_Rp1.Port.SetLockout());
            next.PerformClick();
            int shown = Answering(() => ObbevexRp1.WaitFor(() => false, 3));
            bool offered = step.Value == 1 && next.Visible;
            m_Rp1.Port.LinkChecking = true;
            wizard.Close();
            teach.Close();
            Assert.Equal(1, shown);
            Assert.True(offered);
        }

        /// <summary>
        /// A locked sensor does not take a teach command (its reply is not the command's echo).
        /// </summary>
        [Fact]
        public void LockedSensorIsNotTaught()
        {
            m_Rp1.Port.LinkChecking = false;
            Assert.Equal(0, m_Rp1.Port.SetLockout());
            Assert.False(m_Rp1.Port.SetOperatePoint(1, true));
            m_Rp1.Port.LinkChecking = true;
        }

        /// <summary>
        /// QuickSets: a command the sensor does not answer (the Rp1 off its face) leaves nothing
        /// to program.
        /// </summary>
        [Fact]
        public void UnansweredQuickSetIsNotOfferedForProgramming()
        {
            FormQuickSets form = ShowWithSensor(new FormQuickSets());
            m_Rp1.Port.LinkChecking = false;
            m_Rp1.Detach(true);
            Field<RadioButton>(form, "radioButtonNC").Checked = true;
            bool offered = Field<Button>(form, "buttonSaveChanges").Enabled;
            m_Rp1.Detach(false);
            m_Rp1.Port.LinkChecking = true;
            form.Close();
            Assert.False(offered);
        }

        /// <summary>
        /// The read progress FormTeach shows keeps a reported position outside its range within
        /// the bar.
        /// </summary>
        [Fact]
        public void TeachProgressOutOfRangeIsHeldAtTheEnd()
        {
            FormTeach teach = new FormTeach();
            teach.StatusProgressChange(this, new StatusProgressEventArgs(0, 120, 100));
            Call(teach, "timerProgress_Tick", this, EventArgs.Empty);
            Assert.Equal(100, Field<ProgressBar>(teach, "progressBar1").Value);
            teach.Dispose();
        }

        /// <summary>
        /// Advance Data lists the sensor's data as read from the stand-in.
        /// </summary>
        [Fact]
        public void AdvanceDataShowsTheSensorsData()
        {
            FormDiagnostics form = ShowWithSensor(new FormDiagnostics());
            ListViewItem[] rows = Field<ListView>(form, "listView1").Items.Cast<ListViewItem>().ToArray();
            form.Close();
            Assert.Equal("View sensor data", Field<Label>(form, "labelSelectRead").Text);
            Assert.Contains(rows, r => r.Text == "Date/Time of last update" && r.SubItems[1].Text == m_Rp1.Port.SensorMap.Value(EMemoryID.DATETIME));
            // a read-only item too: the stand-in's software revision 0x44, dotted
            string revision = m_Rp1.Port.SensorMap.ConfigList.Cast<ConfigItem>().First(i => i.MemoryId == EMemoryID.SWREV).Description;
            Assert.Contains(rows, r => r.Text == revision && r.SubItems[1].Text == "4.4");
        }

        // The values a new Advance Data window shows for the given parameters.
        string[] AdvanceData(params string[] parameters)
        {
            FormDiagnostics form = ShowWithSensor(new FormDiagnostics());
            ListViewItem[] rows = Field<ListView>(form, "listView1").Items.Cast<ListViewItem>().ToArray();
            form.Close();
            return parameters.Select(p => rows.First(r => r.Text == p).SubItems[1].Text).ToArray();
        }

        /// <summary>
        /// QuickSets: N.O., NPN and high immunity reach the sensor and Program Sensor flashes them;
        /// the sensor's committed memory then holds them, a new Advance Data window shows them
        /// rather than the map it read before, and Configure's Program Sensor writes none of that
        /// map back.
        /// </summary>
        [Fact]
        public void QuickSetReachesTheSensorAndIsFlashed()
        {
            // Advance Data reads the sensor's map before the quick sets
            AdvanceData("Output Mode");
            FormQuickSets form = ShowWithSensor(new FormQuickSets());
            Field<RadioButton>(form, "radioButtonNO").Checked = true;
            Field<RadioButton>(form, "radioButtonNPN").Checked = true;
            Field<RadioButton>(form, "radioButtonHigh").Checked = true;
            Button program = Field<Button>(form, "buttonSaveChanges");
            bool changed = program.Enabled;
            int shown = Answering(program.PerformClick);
            form.Close();
            Assert.True(changed);
            Assert.Equal(1, shown);

            bool flashed = false;
            Assert.True(m_Rp1.Port.CheckFlash(ref flashed));
            Assert.True(flashed);
            Sensor sensor = new Sensor(m_Rp1.Port, 0u);
            Assert.True(sensor.SensorToMap(EModes.eCONFIG));
            Assert.Equal(new[] { "True", "True", "7" }, new[] { EMemoryID.TYPEFLAG1RST0, EMemoryID.TYPEFLAG1RST2, EMemoryID.COUNTBUFFERMASKRST }.Select(id => sensor.SensorMap.RawValue(id)));
            Assert.Equal(new[] { "Output is Normally Open", "Output is sinking(NPN)", "High Noise Immunity" }, AdvanceData("Output Mode", "Output Type", "Noise Immunity"));

            // Configure: a tap on the output type's picture (NPN to auto), programmed; the sensor
            // stays normally open
            FormConfigure configure = new FormConfigure();
            configure.Show();
            ComboBox ports = Field<ComboBox>(configure, "comboBoxSensorPorts");
            Assert.True(ObbevexRp1.WaitFor(() => ports.Items.Count > 0, 10));
            ports.SelectedIndex = 0;
            ListView options = Field<ListView>(configure, "listViewConfigurationOptions");
            options.Items.Cast<ListViewItem>().First(i => i.Text == "Output Type NPN / PNP").Selected = true;
            Form outputType = null;
            Assert.True(ObbevexRp1.WaitFor(() => (outputType = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "FormConfigureOutputType")) != null, 10));
            Call(outputType, "m_pictureBox1_Click", outputType, EventArgs.Empty);
            outputType.Close();
            Answering(Field<Button>(configure, "buttonProgramSensor").PerformClick);
            configure.Close();
            Sensor programmed = new Sensor(m_Rp1.Port, 0u);
            Assert.True(programmed.SensorToMap(EModes.eCONFIG));
            Assert.Equal(new[] { "True", "True" }, new[] { EMemoryID.TYPEFLAG1RST0, EMemoryID.TYPEFLAG1RST6 }.Select(id => programmed.SensorMap.RawValue(id)));
        }
    }

    /// <summary>
    /// QuickSets on a tray of three slots with the first one empty: the list offers slots 2 and
    /// 3, and the one picked is the one programmed.
    /// </summary>
    public class ObbevexQuickSetsTests
    {
        [Fact]
        public void QuickSetsProgramTheSensorPickedWhenASlotIsEmpty()
        {
            using (new TrayRun("obbevex-quicksets", "--slots 3 --empty 1"))
            {
                COMFrammer frammer = new COMFrammer(1, 0, 9600, Global.SensorPorts);
                try
                {
                    Assert.True(ObbevexRp1.WaitFor(() => Global.SensorPorts.Count == 3 && new[] { 1, 2 }.All(i => ObbevexRun.Port(i).Sensor != null && ObbevexRun.Port(i).IsSensorLinked), 30));
                    // both sensors N.C. and PNP
                    EMemoryID[] settings = { EMemoryID.TYPEFLAG1RST0, EMemoryID.TYPEFLAG1RST2 };
                    foreach (SensorPort port in new[] { ObbevexRun.Port(1), ObbevexRun.Port(2) })
                    {
                        Assert.Equal(0, port.LoadSensorMap(EModes.eCONFIG));
                        foreach (EMemoryID id in settings)
                            port.SensorMap.Value(id, "False");
                        Assert.True(port.SaveSensorMap(EModes.eCONFIG) && port.Flash());
                    }
                    string[] kept = settings.Select(id => ObbevexCloneTests.Read(ObbevexRun.Port(1), id)).ToArray();
                    FormQuickSets form = new FormQuickSets();
                    form.Show();
                    ComboBox list = (ComboBox)ObbevexRun.Field(form, "comboBoxSensorPorts");
                    Assert.True(ObbevexRp1.WaitFor(() => list.Items.Count == 2, 10));
                    list.SelectedIndex = 1;
                    ((RadioButton)ObbevexRun.Field(form, "radioButtonNO")).Checked = true;
                    ((RadioButton)ObbevexRun.Field(form, "radioButtonNPN")).Checked = true;
                    ObbevexTeachTests.Answering(((Button)ObbevexRun.Field(form, "buttonSaveChanges")).PerformClick);
                    form.Close();
                    Assert.StartsWith("Stn 3", ((string)list.Items[1]).TrimStart());
                    Assert.Equal(new[] { "True", "True" }, settings.Select(id => ObbevexCloneTests.Read(ObbevexRun.Port(2), id)));
                    Assert.Equal(kept, settings.Select(id => ObbevexCloneTests.Read(ObbevexRun.Port(1), id)));
                }
                finally
                {
                    foreach (SensorPort port in Global.SensorPorts)
                        port.Close();
                    frammer.Close();
                    Global.SensorPorts.Clear();
                }
            }
        }
    }

    public class ObbevexHelpTests
    {
        /// <summary>
        /// Help > Contents: offered when the help page is in \windows, and Global.Exec reaches
        /// coredll's ShellExecuteEx, which runs the help viewer there with the page; the viewer
        /// stand-in hands it to xdg-open (played here by tests/data's, which notes what it gets).
        /// Help > About's web site link goes the same way.
        /// </summary>
        [Fact]
        public void HelpContentsOpensThePageInTheHelpViewerAndAboutItsWebSite()
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
            Directory.CreateDirectory("/windows");
            File.Copy(Path.Combine(root, "ObbevexView", "windows", "Obbevex.htm"), "/windows/Obbevex.htm", true);
            File.Copy(Path.Combine(root, "stubs", "cewindows", "peghelp.exe"), "/windows/peghelp.exe", true);
            string folder = Path.Combine(Path.GetTempPath(), "obbevex-help-" + System.Diagnostics.Process.GetCurrentProcess().Id);
            Directory.CreateDirectory(folder);
            string path = Environment.GetEnvironmentVariable("PATH"), oldFolder = Directory.GetCurrentDirectory();
            Environment.SetEnvironmentVariable("PATH", Path.Combine(root, "tests", "data") + ":" + path);
            Directory.SetCurrentDirectory(folder);
            try
            {
                System.Diagnostics.Process.Start("chmod", "+x /windows/peghelp.exe").WaitForExit();
                FormMain main = new FormMain(null);
                MenuItem contents = (MenuItem)typeof(FormMain).GetField("menuItemHelpContents", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main);
                contents.Enabled = false;
                typeof(FormMain).GetMethod("menuItemHelp_Popup", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { null, EventArgs.Empty });
                Assert.True(contents.Enabled);
                contents.PerformClick();
                Assert.True(ObbevexRp1.WaitFor(() => File.Exists("opened.txt"), 10));
                // the form Help > About opens, clicked on its link
                FormHelpAbout about = new FormHelpAbout();
                Label link = (Label)typeof(FormHelpAbout).GetField("label_wwwlink", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(about);
                // under Mono the click reaches the link label
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(link, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
                Assert.True(ObbevexRp1.WaitFor(() => File.ReadAllLines("opened.txt").Length == 2, 10));
                Assert.Equal(new[] { "file:/windows/Obbevex.htm#Main_Contents", "http://www.northwind-controls.example" }, File.ReadAllLines("opened.txt"));
                about.Dispose();
                main.Dispose();
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.SetCurrentDirectory(oldFolder);
                Directory.Delete(folder, true);
            }
        }
    }
}
