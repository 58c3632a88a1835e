/*
 * Runs the main window of a desktop tool that finds programming devices on serial ports, lists the
 * sensors attached to them, and lets the user configure, clone and teach those sensors, with
 * registration, reports, database forms and help documents around that work. Main takes a named
 * mutex so only one copy runs, then runs the constructor inside an ApplicationContext; the
 * constructor shows the splash screen, restores settings and calls PortScan. PortScan rebuilds
 * m_SensorPorts and m_COMPorts and subscribes device and sensor events, whose handlers marshal
 * back to the UI thread with BeginInvoke and update status bar panels through m_statusPanels. The
 * Configure and Teach tabs share m_SensorPort, picked by matching combo box text, and
 * m_CurrentForm holds the one open secondary dialog. OnClosing saves state, closes the ports and
 * leaves ending the message loop to QuitWhenIdle.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Text;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Globalization;
using Microsoft.Win32;
using SelreRo;
using PeldaTia;
using BriroMexPort;
using BralaVex;
using CytaVel;
using ZalvaRel;
using RalraNix;
using TrayProgrammer.Controls;
using TrayProgrammer.Forms;
using CrystalDecisions.Shared;
using System.Data.OleDb;
using CrystalDecisions.CrystalReports.Engine;


namespace TrayProgrammer
{
    /// <summary>
    /// Summary description for Form1.
    /// </summary>
    public class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Panel 0 is always statusBarPanelStatus for text; PortScan clears the panels and appends
        /// one more per scanned serial port, so port panels start at index 1.
        /// </summary>
        private System.Windows.Forms.StatusBar statusBar1;
        private System.Windows.Forms.StatusBarPanel statusBarPanelStatus;
        /// <summary>
        /// Image 0 or 1 becomes a port panel's first icon in PortScan (0 when the frammer has no
        /// sensor ports); images 1 to 4 are also turned into the dead, send, receive and error
        /// icons that StatusComChange swaps in.
        /// </summary>
        private System.Windows.Forms.ImageList imageListComIcons; 
        internal System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.ImageList imageListConfigure;
        private System.Windows.Forms.ImageList imageListClone;

        private System.Windows.Forms.ToolTip toolTip1;

        //-- Main Menu
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItemFile;
        private System.Windows.Forms.MenuItem menuItemFileSave;
        private System.Windows.Forms.MenuItem menuItemFileExit;
        private System.Windows.Forms.MenuItem menuItemView;
        private System.Windows.Forms.MenuItem menuItemViewMode;
        private System.Windows.Forms.MenuItem menuItemViewMaint;
        private System.Windows.Forms.MenuItem menuItemViewSuper;
        private System.Windows.Forms.MenuItem menuItemPrg;
        private System.Windows.Forms.MenuItem menuItemHelp;
        private System.Windows.Forms.MenuItem menuItemHelpAbout;
        private System.Windows.Forms.MenuItem menuItemTools;
        private System.Windows.Forms.MenuItem menuItemToolsDatabase;
        private System.Windows.Forms.MenuItem menuItemPrgConfigure;
        private System.Windows.Forms.MenuItem menuItemPrgClone;
        private System.Windows.Forms.MenuItem menuItemFileOpen;
        private MenuItem menuItemToolsOptions;
        private MenuItem menuItemHelpAboutPrgHardware;
        private MenuItem menuItemHelpIndex;
        private MenuItem menuItemAboutSeparator;
        private OpenFileDialog openFileDialog2;

        /// <summary>
        /// Passed as cmdShow to ShowWindowAsync in Main, so the window of an already running copy
        /// is shown normally before it is brought to the front.
        /// </summary>
        const int WS_SHOWNORMAL = 1;
        private const int cDISABLED = 0;
        private const int cNORMAL = 1;
        private const int cMOUSEENTER = 2;
        private const int cSELECTED = 3;
        /// <summary>
        /// Reads and writes name/value rows of TBL_Configuration; the form uses it for the
        /// SupervisorPassword and RegisteredVersion rows, and its connection string is replaced in
        /// MainForm_Load before any of those reads.
        /// </summary>
        private System.Data.OleDb.OleDbDataAdapter oleDbDataAdapterConfiguration;
        private System.Data.OleDb.OleDbCommand oleDbSelectCommand1;
        private System.Data.OleDb.OleDbCommand oleDbInsertCommand1;
        private System.Data.OleDb.OleDbCommand oleDbUpdateCommand1;
        private System.Data.OleDb.OleDbCommand oleDbDeleteCommand1;
        private System.Data.OleDb.OleDbConnection oleDbConnection1;
        private MenuItem menuItemReports;
        private MenuItem menuItem3;
        private MenuItem menuItem2;
        private MenuItem menuItem4;
        private MenuItem menuItem5;
        private MenuItem menuItem6;
        private MenuItem menuItemCrossRef;
        /// <summary>
        /// Static, so the mode holds across the form and its dialogs; set from bit 0 of UserMode at
        /// startup and after Options, set to true after the password dialog, and applied to menus
        /// and groups by ModeUpdate.
        /// </summary>
        internal static bool g_ModeSupervisor;
        private MenuItem menuItemPrgDiagnostics;
        private MenuItem menuItemSuperUser;
        private ImageList imageListHelp;
        /// <summary>
        /// Non-null only while the constructor runs; every status write to the splash checks for
        /// null first, because the splash is closed, disposed and cleared before the constructor
        /// ends.
        /// </summary>
        private Splash m_FormSplash;
        private DataSetConfiguration dataSetConfiguration1;
        private OleDbCommand oleDbSelectCommand2;
        private OleDbCommand oleDbInsertCommand2;
        private OleDbCommand oleDbUpdateCommand2;
        private OleDbCommand oleDbDeleteCommand2;
        private OleDbDataAdapter oleDbDataAdapter1;
        private MenuItem menuItembyProgrammer;
        /// <summary>
        /// The teach wizard control now shown; null when no teach is running, which
        /// SensorPortStatusChange checks before it deselects the Teach tab's sensor.
        /// </summary>
        private TrayProgrammer.Controls.ucBase m_TeachCtl;
        private MenuItem menuItemQuickSets;
        /// <summary>
        /// Set at the first pass through OnClosing so the shutdown steps run once; cleared again if
        /// the user answers No to the exit question; the tips timer and CheckRegistration do
        /// nothing while it is set.
        /// </summary>
        private bool m_ShuttingDown;
        /// <summary>
        /// True when the stored startup count was zero before this run; only then does
        /// RunConversion look for earlier installations.
        /// </summary>
        private bool m_FirstRun;
        private System.Windows.Forms.Timer timerShowTips;
        private TabControl tabControl1;
        private TabPage tabPageGettingStarted;
        private TabPage tabPageConfigure;
        private TabPage tabPageClone;
        private TabPage tabPageTeach;
        private TabPage tabPageHelp;
        private GroupBox groupBoxConnectionStatus;
        private GroupBox groupBoxSensorSelect;
        private Button buttonProgram;
        private Splitter splitter1;
        private RichTextBox richTextBoxConnectionStatus;
        /// <summary>
        /// Status bar text put back after each operation ends.
        /// </summary>
        private string m_strReady;
        private ProgressBar progressBar1;
        private Button buttonHardware;
        private Button buttonHelpAbout;
        private Button buttonContents;
        private Button buttonIndex;
        private GroupBox groupBoxAdvanceSearch;
        private UCOutputMode ucOutputMode1;
        private UCRange ucRange1;
        private UCOverUnderSpeed ucOverUnderSpeed1;
        private UCOutputOnOffDelay ucOutputOnOffDelay1;
        private UCResponeTime ucResponeTime1;
        private GroupBox groupBoxProgramSensor;
        private MenuItem menuItemAdvancedData;
        private static Mutex gM1;
        private static ApplicationContext gContext;
        private Panel panelMain;
        private Button buttonRestoreFactoryDefaults;
        private Button buttonPrintLabel;
        private UCTeachSensingRangeAndHysteresis ucTeachSensingRangeAndHysteresis1;
        private UCTeachBandSensing ucTeachBandSensing1;
        private UCTeachBackgroundRejection ucTeachBackgroundRejection1;
        private UCRecalibrateMaxRange ucRecalibrateMaxRange1;
        private Button buttonTeachSensingRange;
        private Button buttonteachPositionSensing;
        private Button buttonTeachBandSensing;
        private Button buttonTeachBackgroundRejection;
        private Button buttonTeachRecalibrateMaxRange;
        private GroupBox groupBoxTeach;
        private ComboBox comboBoxConfigureSensor;
        private ComboBox comboBoxTeabriroMexs;
        private GroupBox groupBoxTeabriroMexSelect;
        private GroupBox groupBoxTeachWizard;
        /// <summary>
        /// Makes CheckRegistration run once per session; menuItemRegisterSoftware_Click clears it
        /// to run the check again.
        /// </summary>
        private bool m_RegistrationChecked;
        /// <summary>
        /// Sensor picked on the Configure or Teach tab; null when nothing is picked or the picked
        /// port has no linked sensor, and LoadSelectedSensorData hands it to the user controls.
        /// </summary>
        private BriroMexPort.SensorPort m_SensorPort;
        /// <summary>
        /// Filled by PortScan through each port's AttapeldaTia and handed by reference to the clone
        /// control and to the quick sets and diagnostics dialogs, so clearing it affects all of
        /// them.
        /// </summary>
        private ArrayList m_SensorPorts = new ArrayList();
        private CytaVel.RegistrySettings m_RegSettings = new CytaVel.RegistrySettings();
        /// <summary>
        /// Replaced with a new collection on every scan; its ports supply frammers for registration
        /// data, hover tooltips, exit port speeds and the hardware dialog.
        /// </summary>
        private SelreRo.CommunicationPortCollection m_COMPorts;
        private Button buttonRetryScan;
        /// <summary>
        /// Port ID of the tray whose button asked for an automatic clone; 0 means no request, and
        /// form_UILock(false) puts it back to 0 when a locked operation ends.
        /// </summary>
        private int m_CloneTray;
        /// <summary>
        /// Maps a port ID to that port's index in statusBar1.Panels, as stored by PortScan;
        /// StatusComChange and the hover handler look up panels through it.
        /// </summary>
        private SortedList m_statusPanels = new SortedList();
        /// <summary>
        /// Built once in the constructor from imageListComIcons images 1 to 4 and assigned by
        /// StatusComChange for modes 0 to 3.
        /// </summary>
        private System.Drawing.Icon m_IconDead;
        private System.Drawing.Icon m_IconSend;
        private System.Drawing.Icon m_IconRecv;
        private System.Drawing.Icon m_IconErrs;
        /// <summary>
        /// Value of the RegisteredVersion configuration row, such as a full product version or that
        /// version followed by " skipped"; empty when the row is missing or unread.
        /// </summary>
        private string m_RegisteredVersion = "";
        private MenuItem menuItemTeach;
        private MenuItem menuItemTestControl;
        private Button buttonRefresh;
        private ImageList imageListButtons;
        private PictureBox pictureBoxConfigure;
        private PictureBox pictureBoxClone;
        private PictureBox pictureBoxTeach;
        private PictureBox pictureBoxQuickSets;
        /// <summary>
        /// The secondary dialog now open, or null; opening another dialog disposes it first, and
        /// ShowMainPanel clears it when a tracked dialog closes.
        /// </summary>
        private Form m_CurrentForm;
        /// <summary>
        /// Full path of the help file, set in the constructor and read through the helpFile
        /// property.
        /// </summary>
        private string HelpFile = "";
        private UCClone ucClone1;
        private System.ComponentModel.IContainer components;
        private UCOutputType ucOutputType1;
        private UCTeachPositionSensing ucTeachPositionSensing1;

        private SortedList m_ReportList = new SortedList();
        private MenuItem menuItemRegisterSeparator;
        /// <summary>
        /// Maps sensor counts 0 to 16 to words for the connection status sentence;
        /// UpdateConnectionStatusText writes no word for a count with no key.
        /// </summary>
        private System.Collections.Hashtable m_htNumberTranslation = new System.Collections.Hashtable();
        private MenuItem mnuHelpiObbevexTutorial;
        private MenuItem menuItem8;
        private MenuItem mnuHelpiObbevexUserGuide;
        private MenuItem mnuHelpiObbevexLiterature;
        private MenuItem mnuHelpLiteratureBrochure;
        private MenuItem mnuHelpObbevexViewQuickStart;
        private MenuItem mnuHelpiObbevexCatalogSection;
        private MenuItem mnuHelpInductiveObbevex;
        private MenuItem mnuHelpFieldSaturation;
        private MenuItem mnuHelpMountingCloseTogether;
        private MenuItem mnuHelpOptimizingHysteresis;
        private MenuItem mnuiObbevexInstallationManual;
        private FlowLayoutPanel flowLayoutPanelConfigure;
        private MenuItem menuItemRegisterSoftware;

        /// <summary>
        /// Runs no initialization at all: InitializeComponent is not called, so every control field
        /// stays null with this constructor.
        /// </summary>
        internal MainForm()
        {
        }

        /// <summary>
        /// Startup order matters: trace log, splash, controls, product captions, settings and
        /// window position, status icons, tile images, port scan, minimum splash time, run file,
        /// help path, and finally the tips timer that triggers registration and tips later.
        /// </summary>
        internal MainForm(bool ShowSplash, string strRunFile)
        {
            // Makes resource lookups on this thread follow the regional culture rather than the
            // installed UI language.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
            m_strReady = CyneNo.ResString(122);

            //-- optional trace log
            if ((m_RegSettings.UserMode & 0x0010) != 0)
            {
                // Bit 0x0010 of UserMode turns on the trace log; File.Create empties any earlier
                // log, and InstallDir is joined by plain concatenation, so it must end with a path
                // separator.
                Stream logStream = File.Create(m_RegSettings.InstallDir + "TrayProgrammer.log");
                TextWriterTraceListener listener = new TextWriterTraceListener(logStream);
                Trace.Listeners.Add(listener);
                Trace.WriteLine(CyneNo.ResString("ProductName") + ":" + ProductVersion);
            }

            // Minimum number of seconds the splash stays up, measured from startTicks taken just
            // below.
            short nSplashSeconds = 8;
            long startTicks = DateTime.Now.Ticks;
            bool bSplashDone;

            if (ShowSplash)
            {
                m_FormSplash = new Splash();
                m_FormSplash.Show();
                m_FormSplash.Status("Initializing...");
            }

            // Must run before any control is touched; the splash is created before it so the user
            // sees something while the controls are built.
            InitializeComponent();

            m_htNumberTranslation.Add(0, "no");
            m_htNumberTranslation.Add(1, "one");
            m_htNumberTranslation.Add(2, "two");
            m_htNumberTranslation.Add(3, "three");
            m_htNumberTranslation.Add(4, "four");
            m_htNumberTranslation.Add(5, "five");
            m_htNumberTranslation.Add(6, "six");
            m_htNumberTranslation.Add(7, "seven");
            m_htNumberTranslation.Add(8, "eight");
            m_htNumberTranslation.Add(9, "nine");
            m_htNumberTranslation.Add(10, "ten");
            m_htNumberTranslation.Add(11, "eleven");
            m_htNumberTranslation.Add(12, "twelve");
            m_htNumberTranslation.Add(13, "thirteen");
            m_htNumberTranslation.Add(14, "fourteen");
            m_htNumberTranslation.Add(15, "fifteen");
            m_htNumberTranslation.Add(16, "sixteen");

            // ProductName comes from the assembly attributes; the About captions end in "About &"
            // and "&About " in the designer, so the name completes them.
            this.Text = ProductName;
            buttonHelpAbout.Text += ProductName;
            menuItemHelpAbout.Text += ProductName;
            mnuHelpiObbevexUserGuide.Text = ProductName + " User Guide";

            try
            {
                Sound.Play(Sound.ESoundFile.TPStartup);
                // An access level of 0x0F00 or more reveals the hidden Super User menu and marks
                // the title; any failure here, including the startup sound, is only traced.
                if (m_RegSettings.UserAccessLevel >= 0x0F00)
                {
                    this.Text += " SU";
                    menuItemSuperUser.Visible = true;
                }
                if (m_RegSettings.DemoMode)
                {
                    this.Text += " DEMO";
                }
            }
            catch (System.Exception exc)
            {
                Trace.WriteLine("Error 1", exc.Message);
            }

            try
            {
                if (m_FormSplash != null)
                    m_FormSplash.Status("Loading settings...");

                // Besides placing the window, this reads the supervisor mode and sets m_FirstRun,
                // so it has to run before RunConversion and before PortScan applies the mode to
                // the tabs.
                LoadWindowPosition();

                // GetHicon makes an icon handle for each bitmap; image order 1 to 4 matches
                // StatusComChange modes 0 to 3 (dead, send, receive, errors), and an image list
                // with fewer than five images throws and is traced.
                m_IconDead = System.Drawing.Icon.FromHandle(((Bitmap)imageListComIcons.Images[1]).GetHicon());
                m_IconSend = System.Drawing.Icon.FromHandle(((Bitmap)imageListComIcons.Images[2]).GetHicon());
                m_IconRecv = System.Drawing.Icon.FromHandle(((Bitmap)imageListComIcons.Images[3]).GetHicon());
                m_IconErrs = System.Drawing.Icon.FromHandle(((Bitmap)imageListComIcons.Images[4]).GetHicon());
            }
            catch (System.Exception exc)
            {
                Trace.WriteLine("Error 2", exc.Message);
            }

            // Calling the leave handler with null event data loads each tile's normal image at
            // startup; the handler uses only the sender's Tag.
            pictureBoxMouseLeave(pictureBoxConfigure, null);
            pictureBoxMouseLeave(pictureBoxClone, null);
            pictureBoxMouseLeave(pictureBoxTeach, null);
            pictureBoxMouseLeave(pictureBoxQuickSets, null);

            try
            {
                // Scanning here means the sensor list and connection text exist before the form is
                // first shown; a failure is traced and the form still opens.
                PortScan();
            }
            catch (System.Exception exc)
            {
                Trace.WriteLine("Error 3", exc.Message);
            }

            try
            {
                if (m_FormSplash != null)
                {
                    //-- keep the splash up for a minimum time
                    do
                    {
                        Application.DoEvents();
                        // DateTime ticks are 100 ns, so 10,000,000 per second times 8 gives
                        // 80,000,000; the loop pumps messages until that much time has passed
                        // since startTicks, and exits on its first check if the scan already took
                        // longer.
                        bSplashDone = DateTime.Now.Ticks - startTicks > 10000000L * nSplashSeconds;
                    } while (!bSplashDone);

                    m_FormSplash.Close();
                    m_FormSplash.Dispose();
                    m_FormSplash = null;
                }
            }
            catch (System.Exception exc)
            {
                Trace.WriteLine("Error 5", exc.Message);
            }

            try
            {
                if (strRunFile.Length > 0)
                {
                    // ".ipxsc" is tested first because ".ipx" is also found inside it; IndexOf
                    // above 0 needs at least one character before the extension, so a bare ".ipx"
                    // opens nothing. Main passes the name already lowercased.
                    if (strRunFile.IndexOf(".ipxsc") > 0)
                        DoDatabaseForm(true, strRunFile);
                    else if (strRunFile.IndexOf(".ipx") > 0)
                        DoClone(strRunFile);
                }
            }
            catch (System.Exception exc)
            {
                Trace.WriteLine("Error 4", exc.Message);
            }

            try
            {
                // Points the help provider at the compiled help file in the install folder,
                // replacing the bare file name set in the designer.
                helpProvider1.HelpNamespace = m_RegSettings.InstallDir + "TrayProgrammer.chm";
                HelpFile = helpProvider1.HelpNamespace;
            }
            catch (System.Exception exc)
            {
                Trace.WriteLine("Error 6", exc.Message);
            }

            // The timer's single tick also runs the registration check and first-run conversion,
            // so at startup those run only when ShowTips is set.
            timerShowTips.Enabled = m_RegSettings.ShowTips;
        }

        //---------------------------------------------------------------------
        // Per the VS.NET Documentation "The following important considerations 
        // apply when overriding Finalize. ... Implement Finalize in terms of 
        // its underlying type; this syntax automatically produces a call to the 
        // base class Finalize method."
        //---------------------------------------------------------------------
        ~MainForm()
        {
            // Flushes the trace listeners so buffered log lines reach the log file when the form
            // is finalized.
            Trace.Flush();
        }

        /// <summary>
        /// The components container owns the image lists, tooltip, main menu and tips timer created
        /// with it in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. Tab order fixes the SelectedIndex values the handlers use: 0
        /// Getting Started, 1 Configure, 2 Clone, 3 Teach, 4 Help. Picture box Tags 5, 4, 3 and 2
        /// select tile bitmaps; all five report items share menuItemReport_Click, which uses the
        /// item text; the program, teach and sensor groups start disabled or hidden until a sensor
        /// loads; the designer connection string is replaced in MainForm_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.statusBarPanelStatus = new System.Windows.Forms.StatusBarPanel();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.buttonHardware = new System.Windows.Forms.Button();
            this.buttonHelpAbout = new System.Windows.Forms.Button();
            this.buttonIndex = new System.Windows.Forms.Button();
            this.imageListComIcons = new System.Windows.Forms.ImageList(this.components);
            this.imageListConfigure = new System.Windows.Forms.ImageList(this.components);
            this.imageListClone = new System.Windows.Forms.ImageList(this.components);
            this.imageListHelp = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonContents = new System.Windows.Forms.Button();
            this.buttonRestoreFactoryDefaults = new System.Windows.Forms.Button();
            this.buttonProgram = new System.Windows.Forms.Button();
            this.buttonTeachBandSensing = new System.Windows.Forms.Button();
            this.buttonTeachBackgroundRejection = new System.Windows.Forms.Button();
            this.buttonTeachSensingRange = new System.Windows.Forms.Button();
            this.buttonTeachRecalibrateMaxRange = new System.Windows.Forms.Button();
            this.buttonteachPositionSensing = new System.Windows.Forms.Button();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.imageListButtons = new System.Windows.Forms.ImageList(this.components);
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.menuItemFile = new System.Windows.Forms.MenuItem();
            this.menuItemFileSave = new System.Windows.Forms.MenuItem();
            this.menuItemFileOpen = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItemFileExit = new System.Windows.Forms.MenuItem();
            this.menuItemView = new System.Windows.Forms.MenuItem();
            this.menuItemViewMode = new System.Windows.Forms.MenuItem();
            this.menuItemViewMaint = new System.Windows.Forms.MenuItem();
            this.menuItemViewSuper = new System.Windows.Forms.MenuItem();
            this.menuItemAdvancedData = new System.Windows.Forms.MenuItem();
            this.menuItemPrg = new System.Windows.Forms.MenuItem();
            this.menuItemPrgClone = new System.Windows.Forms.MenuItem();
            this.menuItemPrgConfigure = new System.Windows.Forms.MenuItem();
            this.menuItemTeach = new System.Windows.Forms.MenuItem();
            this.menuItemQuickSets = new System.Windows.Forms.MenuItem();
            this.menuItemTools = new System.Windows.Forms.MenuItem();
            this.menuItemToolsDatabase = new System.Windows.Forms.MenuItem();
            this.menuItemToolsOptions = new System.Windows.Forms.MenuItem();
            this.menuItemReports = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItembyProgrammer = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItemSuperUser = new System.Windows.Forms.MenuItem();
            this.menuItemPrgDiagnostics = new System.Windows.Forms.MenuItem();
            this.menuItemCrossRef = new System.Windows.Forms.MenuItem();
            this.menuItemTestControl = new System.Windows.Forms.MenuItem();
            this.menuItemHelp = new System.Windows.Forms.MenuItem();
            this.menuItemHelpIndex = new System.Windows.Forms.MenuItem();
            this.menuItemHelpAboutPrgHardware = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.mnuHelpiObbevexUserGuide = new System.Windows.Forms.MenuItem();
            this.mnuiObbevexInstallationManual = new System.Windows.Forms.MenuItem();
            this.mnuHelpiObbevexLiterature = new System.Windows.Forms.MenuItem();
            this.mnuHelpLiteratureBrochure = new System.Windows.Forms.MenuItem();
            this.mnuHelpiObbevexCatalogSection = new System.Windows.Forms.MenuItem();
            this.mnuHelpObbevexViewQuickStart = new System.Windows.Forms.MenuItem();
            this.mnuHelpiObbevexTutorial = new System.Windows.Forms.MenuItem();
            this.mnuHelpInductiveObbevex = new System.Windows.Forms.MenuItem();
            this.mnuHelpFieldSaturation = new System.Windows.Forms.MenuItem();
            this.mnuHelpMountingCloseTogether = new System.Windows.Forms.MenuItem();
            this.mnuHelpOptimizingHysteresis = new System.Windows.Forms.MenuItem();
            this.menuItemRegisterSeparator = new System.Windows.Forms.MenuItem();
            this.menuItemRegisterSoftware = new System.Windows.Forms.MenuItem();
            this.menuItemAboutSeparator = new System.Windows.Forms.MenuItem();
            this.menuItemHelpAbout = new System.Windows.Forms.MenuItem();
            this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
            this.oleDbDataAdapterConfiguration = new System.Data.OleDb.OleDbDataAdapter();
            this.oleDbDeleteCommand1 = new System.Data.OleDb.OleDbCommand();
            this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
            this.oleDbInsertCommand1 = new System.Data.OleDb.OleDbCommand();
            this.oleDbSelectCommand1 = new System.Data.OleDb.OleDbCommand();
            this.oleDbUpdateCommand1 = new System.Data.OleDb.OleDbCommand();
            this.dataSetConfiguration1 = new TrayProgrammer.Forms.DataSetConfiguration();
            this.oleDbSelectCommand2 = new System.Data.OleDb.OleDbCommand();
            this.oleDbInsertCommand2 = new System.Data.OleDb.OleDbCommand();
            this.oleDbUpdateCommand2 = new System.Data.OleDb.OleDbCommand();
            this.oleDbDeleteCommand2 = new System.Data.OleDb.OleDbCommand();
            this.oleDbDataAdapter1 = new System.Data.OleDb.OleDbDataAdapter();
            this.timerShowTips = new System.Windows.Forms.Timer(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageGettingStarted = new System.Windows.Forms.TabPage();
            this.pictureBoxQuickSets = new System.Windows.Forms.PictureBox();
            this.pictureBoxTeach = new System.Windows.Forms.PictureBox();
            this.pictureBoxClone = new System.Windows.Forms.PictureBox();
            this.pictureBoxConfigure = new System.Windows.Forms.PictureBox();
            this.groupBoxConnectionStatus = new System.Windows.Forms.GroupBox();
            this.buttonRetryScan = new System.Windows.Forms.Button();
            this.richTextBoxConnectionStatus = new System.Windows.Forms.RichTextBox();
            this.tabPageConfigure = new System.Windows.Forms.TabPage();
            this.flowLayoutPanelConfigure = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBoxSensorSelect = new System.Windows.Forms.GroupBox();
            this.comboBoxConfigureSensor = new System.Windows.Forms.ComboBox();
            this.ucOutputType1 = new TrayProgrammer.Controls.UCOutputType();
            this.ucOutputMode1 = new TrayProgrammer.Controls.UCOutputMode();
            this.ucRange1 = new TrayProgrammer.Controls.UCRange();
            this.ucResponeTime1 = new TrayProgrammer.Controls.UCResponeTime();
            this.ucOutputOnOffDelay1 = new TrayProgrammer.Controls.UCOutputOnOffDelay();
            this.ucOverUnderSpeed1 = new TrayProgrammer.Controls.UCOverUnderSpeed();
            this.groupBoxProgramSensor = new System.Windows.Forms.GroupBox();
            this.buttonPrintLabel = new System.Windows.Forms.Button();
            this.tabPageClone = new System.Windows.Forms.TabPage();
            this.ucClone1 = new TrayProgrammer.Controls.UCClone();
            this.tabPageTeach = new System.Windows.Forms.TabPage();
            this.groupBoxTeachWizard = new System.Windows.Forms.GroupBox();
            this.ucTeachPositionSensing1 = new TrayProgrammer.Controls.UCTeachPositionSensing();
            this.ucTeachBackgroundRejection1 = new TrayProgrammer.Controls.UCTeachBackgroundRejection();
            this.ucTeachSensingRangeAndHysteresis1 = new TrayProgrammer.Controls.UCTeachSensingRangeAndHysteresis();
            this.ucTeachBandSensing1 = new TrayProgrammer.Controls.UCTeachBandSensing();
            this.ucRecalibrateMaxRange1 = new TrayProgrammer.Controls.UCRecalibrateMaxRange();
            this.groupBoxTeach = new System.Windows.Forms.GroupBox();
            this.groupBoxTeabriroMexSelect = new System.Windows.Forms.GroupBox();
            this.comboBoxTeabriroMexs = new System.Windows.Forms.ComboBox();
            this.tabPageHelp = new System.Windows.Forms.TabPage();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.groupBoxAdvanceSearch = new System.Windows.Forms.GroupBox();
            this.panelMain = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetConfiguration1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPageGettingStarted.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxQuickSets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTeach)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConfigure)).BeginInit();
            this.groupBoxConnectionStatus.SuspendLayout();
            this.tabPageConfigure.SuspendLayout();
            this.flowLayoutPanelConfigure.SuspendLayout();
            this.groupBoxSensorSelect.SuspendLayout();
            this.groupBoxProgramSensor.SuspendLayout();
            this.tabPageClone.SuspendLayout();
            this.tabPageTeach.SuspendLayout();
            this.groupBoxTeachWizard.SuspendLayout();
            this.groupBoxTeach.SuspendLayout();
            this.groupBoxTeabriroMexSelect.SuspendLayout();
            this.tabPageHelp.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusBar1
            // 
            this.statusBar1.Location = new System.Drawing.Point(0, 407);
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanelStatus});
            this.statusBar1.ShowPanels = true;
            this.statusBar1.Size = new System.Drawing.Size(617, 20);
            this.statusBar1.SizingGrip = false;
            this.statusBar1.TabIndex = 0;
            this.statusBar1.MouseHover += new System.EventHandler(this.statusBar1_MouseHover);
            // 
            // statusBarPanelStatus
            // 
            this.statusBarPanelStatus.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.statusBarPanelStatus.Name = "statusBarPanelStatus";
            this.statusBarPanelStatus.Width = 617;
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = "TrayProgrammer.chm";
            // 
            // buttonHardware
            // 
            this.helpProvider1.SetHelpNavigator(this.buttonHardware, System.Windows.Forms.HelpNavigator.Index);
            this.buttonHardware.Location = new System.Drawing.Point(168, 263);
            this.buttonHardware.Name = "buttonHardware";
            this.helpProvider1.SetShowHelp(this.buttonHardware, true);
            this.buttonHardware.Size = new System.Drawing.Size(272, 24);
            this.buttonHardware.TabIndex = 7;
            this.buttonHardware.Text = "About &Programming Hardware";
            this.toolTip1.SetToolTip(this.buttonHardware, "Select for information out your Programming Hardware");
            this.buttonHardware.Click += new System.EventHandler(this.DisplayHelpHardware);
            // 
            // buttonHelpAbout
            // 
            this.helpProvider1.SetHelpNavigator(this.buttonHelpAbout, System.Windows.Forms.HelpNavigator.Index);
            this.buttonHelpAbout.Location = new System.Drawing.Point(168, 207);
            this.buttonHelpAbout.Name = "buttonHelpAbout";
            this.helpProvider1.SetShowHelp(this.buttonHelpAbout, true);
            this.buttonHelpAbout.Size = new System.Drawing.Size(272, 24);
            this.buttonHelpAbout.TabIndex = 6;
            this.buttonHelpAbout.Text = "About &";
            this.toolTip1.SetToolTip(this.buttonHelpAbout, "Select for information out your Software");
            this.buttonHelpAbout.Click += new System.EventHandler(this.DisplayHelpAbout);
            // 
            // buttonIndex
            // 
            this.helpProvider1.SetHelpNavigator(this.buttonIndex, System.Windows.Forms.HelpNavigator.Index);
            this.buttonIndex.Location = new System.Drawing.Point(168, 95);
            this.buttonIndex.Name = "buttonIndex";
            this.helpProvider1.SetShowHelp(this.buttonIndex, true);
            this.buttonIndex.Size = new System.Drawing.Size(272, 24);
            this.buttonIndex.TabIndex = 4;
            this.buttonIndex.Text = "Help Index";
            this.toolTip1.SetToolTip(this.buttonIndex, "Select for Help Index");
            this.buttonIndex.Click += new System.EventHandler(this.DisplayHelpIndex);
            // 
            // imageListComIcons
            // 
            this.imageListComIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListComIcons.ImageStream")));
            this.imageListComIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListComIcons.Images.SetKeyName(0, "");
            this.imageListComIcons.Images.SetKeyName(1, "");
            this.imageListComIcons.Images.SetKeyName(2, "");
            this.imageListComIcons.Images.SetKeyName(3, "");
            this.imageListComIcons.Images.SetKeyName(4, "");
            // 
            // imageListConfigure
            // 
            this.imageListConfigure.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListConfigure.ImageStream")));
            this.imageListConfigure.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListConfigure.Images.SetKeyName(0, "");
            this.imageListConfigure.Images.SetKeyName(1, "");
            this.imageListConfigure.Images.SetKeyName(2, "");
            this.imageListConfigure.Images.SetKeyName(3, "");
            // 
            // imageListClone
            // 
            this.imageListClone.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListClone.ImageStream")));
            this.imageListClone.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListClone.Images.SetKeyName(0, "");
            this.imageListClone.Images.SetKeyName(1, "");
            this.imageListClone.Images.SetKeyName(2, "");
            this.imageListClone.Images.SetKeyName(3, "");
            // 
            // imageListHelp
            // 
            this.imageListHelp.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListHelp.ImageStream")));
            this.imageListHelp.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListHelp.Images.SetKeyName(0, "");
            this.imageListHelp.Images.SetKeyName(1, "");
            this.imageListHelp.Images.SetKeyName(2, "");
            this.imageListHelp.Images.SetKeyName(3, "");
            // 
            // buttonContents
            // 
            this.buttonContents.Location = new System.Drawing.Point(168, 151);
            this.buttonContents.Name = "buttonContents";
            this.buttonContents.Size = new System.Drawing.Size(272, 24);
            this.buttonContents.TabIndex = 5;
            this.buttonContents.Text = "&Help Contents/FAQs";
            this.toolTip1.SetToolTip(this.buttonContents, "Select for Help Contents and Frequently Asked Questions");
            this.buttonContents.Click += new System.EventHandler(this.DisplayHelpContents);
            // 
            // buttonRestoreFactoryDefaults
            // 
            this.buttonRestoreFactoryDefaults.Location = new System.Drawing.Point(90, 24);
            this.buttonRestoreFactoryDefaults.Name = "buttonRestoreFactoryDefaults";
            this.buttonRestoreFactoryDefaults.Size = new System.Drawing.Size(112, 24);
            this.buttonRestoreFactoryDefaults.TabIndex = 1;
            this.buttonRestoreFactoryDefaults.Text = "Restore Defaults";
            this.toolTip1.SetToolTip(this.buttonRestoreFactoryDefaults, "Restore Factory Defaults");
            this.buttonRestoreFactoryDefaults.Click += new System.EventHandler(this.buttonRestoreFactoryDefaults_Click);
            // 
            // buttonProgram
            // 
            this.buttonProgram.Location = new System.Drawing.Point(8, 24);
            this.buttonProgram.Name = "buttonProgram";
            this.buttonProgram.Size = new System.Drawing.Size(75, 24);
            this.buttonProgram.TabIndex = 0;
            this.buttonProgram.Text = "Program";
            this.toolTip1.SetToolTip(this.buttonProgram, "Program Sensor");
            this.buttonProgram.Click += new System.EventHandler(this.buttonProgram_Click);
            // 
            // buttonTeachBandSensing
            // 
            this.buttonTeachBandSensing.Location = new System.Drawing.Point(16, 104);
            this.buttonTeachBandSensing.Name = "buttonTeachBandSensing";
            this.buttonTeachBandSensing.Size = new System.Drawing.Size(264, 23);
            this.buttonTeachBandSensing.TabIndex = 7;
            this.buttonTeachBandSensing.Text = "Teach Band Sensing";
            this.toolTip1.SetToolTip(this.buttonTeachBandSensing, "Teach the iObbevex sensor an activation zone. (4-step process)");
            this.buttonTeachBandSensing.Click += new System.EventHandler(this.buttonTeachBandSensing_Click);
            // 
            // buttonTeachBackgroundRejection
            // 
            this.buttonTeachBackgroundRejection.Location = new System.Drawing.Point(16, 144);
            this.buttonTeachBackgroundRejection.Name = "buttonTeachBackgroundRejection";
            this.buttonTeachBackgroundRejection.Size = new System.Drawing.Size(264, 23);
            this.buttonTeachBackgroundRejection.TabIndex = 8;
            this.buttonTeachBackgroundRejection.Text = "Teach Background Rejection";
            this.toolTip1.SetToolTip(this.buttonTeachBackgroundRejection, "Teach the iObbevex sensor what it should ignore in its environment. (2-step process)");
            this.buttonTeachBackgroundRejection.Click += new System.EventHandler(this.buttonTeachBackgroundRejection_Click);
            // 
            // buttonTeachSensingRange
            // 
            this.buttonTeachSensingRange.Location = new System.Drawing.Point(16, 24);
            this.buttonTeachSensingRange.Name = "buttonTeachSensingRange";
            this.buttonTeachSensingRange.Size = new System.Drawing.Size(264, 23);
            this.buttonTeachSensingRange.TabIndex = 5;
            this.buttonTeachSensingRange.Text = "Teach Sensing Range";
            this.toolTip1.SetToolTip(this.buttonTeachSensingRange, "Teach the iObbevex sensor the operate point, and automatically set the release point. (2-step process)");
            this.buttonTeachSensingRange.Click += new System.EventHandler(this.buttonTeachSensingRange_Click);
            // 
            // buttonTeachRecalibrateMaxRange
            // 
            this.buttonTeachRecalibrateMaxRange.Location = new System.Drawing.Point(16, 184);
            this.buttonTeachRecalibrateMaxRange.Name = "buttonTeachRecalibrateMaxRange";
            this.buttonTeachRecalibrateMaxRange.Size = new System.Drawing.Size(264, 23);
            this.buttonTeachRecalibrateMaxRange.TabIndex = 9;
            this.buttonTeachRecalibrateMaxRange.Text = "Recalibrate Maximum Range";
            this.toolTip1.SetToolTip(this.buttonTeachRecalibrateMaxRange, "Recalibrate the iObbevex sensor, and set the operate point to maximum range. (2-step process)");
            this.buttonTeachRecalibrateMaxRange.Click += new System.EventHandler(this.buttonTeachRecalibrateMaxRange_Click);
            // 
            // buttonteachPositionSensing
            // 
            this.buttonteachPositionSensing.Location = new System.Drawing.Point(16, 64);
            this.buttonteachPositionSensing.Name = "buttonteachPositionSensing";
            this.buttonteachPositionSensing.Size = new System.Drawing.Size(264, 23);
            this.buttonteachPositionSensing.TabIndex = 6;
            this.buttonteachPositionSensing.Text = "Teach Position Sensing and Hysteresis";
            this.toolTip1.SetToolTip(this.buttonteachPositionSensing, "Teach the iObbevex sensor both the operate and release points. (4-step process)");
            this.buttonteachPositionSensing.Click += new System.EventHandler(this.buttonteachPositionSensing_Click);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.ImageIndex = 0;
            this.buttonRefresh.ImageList = this.imageListButtons;
            this.buttonRefresh.Location = new System.Drawing.Point(269, 16);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(19, 19);
            this.buttonRefresh.TabIndex = 1;
            this.toolTip1.SetToolTip(this.buttonRefresh, "Reload sensor configuration");
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // imageListButtons
            // 
            this.imageListButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListButtons.ImageStream")));
            this.imageListButtons.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.imageListButtons.Images.SetKeyName(0, "");
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemFile,
            this.menuItemView,
            this.menuItemPrg,
            this.menuItemTools,
            this.menuItemSuperUser,
            this.menuItemHelp});
            // 
            // menuItemFile
            // 
            this.menuItemFile.Index = 0;
            this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemFileSave,
            this.menuItemFileOpen,
            this.menuItem3,
            this.menuItemFileExit});
            this.menuItemFile.Text = "&File";
            // 
            // menuItemFileSave
            // 
            this.menuItemFileSave.Enabled = false;
            this.menuItemFileSave.Index = 0;
            this.menuItemFileSave.Text = "&Export (ipx2)";
            // 
            // menuItemFileOpen
            // 
            this.menuItemFileOpen.Index = 1;
            this.menuItemFileOpen.Text = "&Import (ipx2)";
            this.menuItemFileOpen.Click += new System.EventHandler(this.menuItemFileOpen_Click_1);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 2;
            this.menuItem3.Text = "-";
            // 
            // menuItemFileExit
            // 
            this.menuItemFileExit.Index = 3;
            this.menuItemFileExit.Text = "E&xit";
            this.menuItemFileExit.Click += new System.EventHandler(this.menuItemFileExit_Click);
            // 
            // menuItemView
            // 
            this.menuItemView.Index = 1;
            this.menuItemView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemViewMode,
            this.menuItemAdvancedData});
            this.menuItemView.MergeOrder = 1;
            this.menuItemView.Text = "&View";
            // 
            // menuItemViewMode
            // 
            this.menuItemViewMode.Index = 0;
            this.menuItemViewMode.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemViewMaint,
            this.menuItemViewSuper});
            this.menuItemViewMode.Text = "Mode";
            this.menuItemViewMode.Click += new System.EventHandler(this.menuItemViewMode_Click);
            // 
            // menuItemViewMaint
            // 
            this.menuItemViewMaint.Checked = true;
            this.menuItemViewMaint.Index = 0;
            this.menuItemViewMaint.RadioCheck = true;
            this.menuItemViewMaint.Text = "Maintenance";
            this.menuItemViewMaint.Click += new System.EventHandler(this.menuItemViewMaint_Click);
            // 
            // menuItemViewSuper
            // 
            this.menuItemViewSuper.Index = 1;
            this.menuItemViewSuper.RadioCheck = true;
            this.menuItemViewSuper.Text = "Supervisor";
            this.menuItemViewSuper.Click += new System.EventHandler(this.menuItemViewSuper_Click);
            // 
            // menuItemAdvancedData
            // 
            this.menuItemAdvancedData.Index = 1;
            this.menuItemAdvancedData.Text = "Current Sensor Configuration";
            this.menuItemAdvancedData.Click += new System.EventHandler(this.menuItemAdvancedData_Click);
            // 
            // menuItemPrg
            // 
            this.menuItemPrg.Index = 2;
            this.menuItemPrg.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemPrgClone,
            this.menuItemPrgConfigure,
            this.menuItemTeach,
            this.menuItemQuickSets});
            this.menuItemPrg.MergeOrder = 2;
            this.menuItemPrg.Text = "&Program";
            // 
            // menuItemPrgClone
            // 
            this.menuItemPrgClone.Index = 0;
            this.menuItemPrgClone.Text = "C&lone";
            this.menuItemPrgClone.Click += new System.EventHandler(this.buttonClone_Click);
            // 
            // menuItemPrgConfigure
            // 
            this.menuItemPrgConfigure.Index = 1;
            this.menuItemPrgConfigure.Text = "C&onfigure";
            this.menuItemPrgConfigure.Click += new System.EventHandler(this.buttonConfigure_Click);
            // 
            // menuItemTeach
            // 
            this.menuItemTeach.Index = 2;
            this.menuItemTeach.Text = "&Teach";
            this.menuItemTeach.Click += new System.EventHandler(this.buttonTeach_Click);
            // 
            // menuItemQuickSets
            // 
            this.menuItemQuickSets.Index = 3;
            this.menuItemQuickSets.Text = "&Quick Sets";
            this.menuItemQuickSets.Click += new System.EventHandler(this.menuItemQuickSets_Click);
            // 
            // menuItemTools
            // 
            this.menuItemTools.Index = 3;
            this.menuItemTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemToolsDatabase,
            this.menuItemToolsOptions,
            this.menuItemReports});
            this.menuItemTools.MergeOrder = 3;
            this.menuItemTools.Text = "&Tools";
            // 
            // menuItemToolsDatabase
            // 
            this.menuItemToolsDatabase.Index = 0;
            this.menuItemToolsDatabase.Text = "&Custom Sensors Lists";
            this.menuItemToolsDatabase.Click += new System.EventHandler(this.menuItemToolsDatabase_Click);
            // 
            // menuItemToolsOptions
            // 
            this.menuItemToolsOptions.Index = 1;
            this.menuItemToolsOptions.Text = "&Options";
            this.menuItemToolsOptions.Click += new System.EventHandler(this.menuItemToolsOptions_Click);
            // 
            // menuItemReports
            // 
            this.menuItemReports.Index = 2;
            this.menuItemReports.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem2,
            this.menuItem4,
            this.menuItem5,
            this.menuItembyProgrammer,
            this.menuItem6});
            this.menuItemReports.Text = "&Reports";
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 0;
            this.menuItem2.Text = "by Serial Number";
            this.menuItem2.Click += new System.EventHandler(this.menuItemReport_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 1;
            this.menuItem4.Text = "by Date Saved";
            this.menuItem4.Click += new System.EventHandler(this.menuItemReport_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 2;
            this.menuItem5.Text = "by Custom Sensor List";
            this.menuItem5.Click += new System.EventHandler(this.menuItemReport_Click);
            // 
            // menuItembyProgrammer
            // 
            this.menuItembyProgrammer.Index = 3;
            this.menuItembyProgrammer.Text = "by Programmer";
            this.menuItembyProgrammer.Click += new System.EventHandler(this.menuItemReport_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 4;
            this.menuItem6.Text = "Sensor Configurations";
            this.menuItem6.Click += new System.EventHandler(this.menuItemReport_Click);
            // 
            // menuItemSuperUser
            // 
            this.menuItemSuperUser.Index = 4;
            this.menuItemSuperUser.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemPrgDiagnostics,
            this.menuItemCrossRef,
            this.menuItemTestControl});
            this.menuItemSuperUser.MergeOrder = 4;
            this.menuItemSuperUser.Text = "Super User";
            this.menuItemSuperUser.Visible = false;
            // 
            // menuItemPrgDiagnostics
            // 
            this.menuItemPrgDiagnostics.Index = 0;
            this.menuItemPrgDiagnostics.Text = "&Diagnostics";
            this.menuItemPrgDiagnostics.Click += new System.EventHandler(this.menuItemPrgDiagnostics_Click);
            // 
            // menuItemCrossRef
            // 
            this.menuItemCrossRef.Index = 1;
            this.menuItemCrossRef.Text = "Cross Reference";
            this.menuItemCrossRef.Click += new System.EventHandler(this.menuItemCrossRef_Click);
            // 
            // menuItemTestControl
            // 
            this.menuItemTestControl.Index = 2;
            this.menuItemTestControl.Text = "Test Control";
            this.menuItemTestControl.Click += new System.EventHandler(this.menuItemTestControl_Click);
            // 
            // menuItemHelp
            // 
            this.menuItemHelp.Index = 5;
            this.menuItemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemHelpIndex,
            this.menuItemHelpAboutPrgHardware,
            this.menuItem8,
            this.mnuHelpiObbevexUserGuide,
            this.mnuiObbevexInstallationManual,
            this.mnuHelpiObbevexLiterature,
            this.mnuHelpiObbevexTutorial,
            this.mnuHelpInductiveObbevex,
            this.menuItemRegisterSeparator,
            this.menuItemRegisterSoftware,
            this.menuItemAboutSeparator,
            this.menuItemHelpAbout});
            this.menuItemHelp.MergeOrder = 5;
            this.menuItemHelp.Text = "&Help";
            // 
            // menuItemHelpIndex
            // 
            this.menuItemHelpIndex.Index = 0;
            this.menuItemHelpIndex.Text = "&Index";
            this.menuItemHelpIndex.Click += new System.EventHandler(this.DisplayHelpIndex);
            // 
            // menuItemHelpAboutPrgHardware
            // 
            this.menuItemHelpAboutPrgHardware.Index = 1;
            this.menuItemHelpAboutPrgHardware.Text = "About &Programming Hardware";
            this.menuItemHelpAboutPrgHardware.Click += new System.EventHandler(this.menuItemHelpAboutPrgHardware_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 2;
            this.menuItem8.Text = "-";
            // 
            // mnuHelpiObbevexUserGuide
            // 
            this.mnuHelpiObbevexUserGuide.Index = 3;
            this.mnuHelpiObbevexUserGuide.Text = "User Guide";
            this.mnuHelpiObbevexUserGuide.Click += new System.EventHandler(this.DisplayHelpContents);
            // 
            // mnuiObbevexInstallationManual
            // 
            this.mnuiObbevexInstallationManual.Index = 4;
            this.mnuiObbevexInstallationManual.Text = "iObbevex Installation Manual";
            this.mnuiObbevexInstallationManual.Click += new System.EventHandler(this.mnuiObbevexInstallationManual_Click);
            // 
            // mnuHelpiObbevexLiterature
            // 
            this.mnuHelpiObbevexLiterature.Index = 5;
            this.mnuHelpiObbevexLiterature.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuHelpLiteratureBrochure,
            this.mnuHelpiObbevexCatalogSection,
            this.mnuHelpObbevexViewQuickStart});
            this.mnuHelpiObbevexLiterature.Text = "iObbevex Literature";
            // 
            // mnuHelpLiteratureBrochure
            // 
            this.mnuHelpLiteratureBrochure.Index = 0;
            this.mnuHelpLiteratureBrochure.Text = "iObbevex Brochure";
            this.mnuHelpLiteratureBrochure.Click += new System.EventHandler(this.mnuHelpLiteratureBrochure_Click);
            // 
            // mnuHelpiObbevexCatalogSection
            // 
            this.mnuHelpiObbevexCatalogSection.Index = 1;
            this.mnuHelpiObbevexCatalogSection.Text = "iObbevex Catalog Section";
            this.mnuHelpiObbevexCatalogSection.Click += new System.EventHandler(this.mnuHelpiObbevexCatalogSection_Click);
            // 
            // mnuHelpObbevexViewQuickStart
            // 
            this.mnuHelpObbevexViewQuickStart.Index = 2;
            this.mnuHelpObbevexViewQuickStart.Text = "ObbevexView PDA Quick Start Guide";
            this.mnuHelpObbevexViewQuickStart.Click += new System.EventHandler(this.mnuHelpObbevexViewQuickStart_Click);
            // 
            // mnuHelpiObbevexTutorial
            // 
            this.mnuHelpiObbevexTutorial.Index = 6;
            this.mnuHelpiObbevexTutorial.Text = "iObbevex Tutorial Videos (Web)";
            this.mnuHelpiObbevexTutorial.Click += new System.EventHandler(this.mnuHelpiObbevexTutorial_Click);
            // 
            // mnuHelpInductiveObbevex
            // 
            this.mnuHelpInductiveObbevex.Index = 7;
            this.mnuHelpInductiveObbevex.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuHelpFieldSaturation,
            this.mnuHelpMountingCloseTogether,
            this.mnuHelpOptimizingHysteresis});
            this.mnuHelpInductiveObbevex.Text = "Technical Documents";
            // 
            // mnuHelpFieldSaturation
            // 
            this.mnuHelpFieldSaturation.Index = 0;
            this.mnuHelpFieldSaturation.Text = "Field Saturation";
            this.mnuHelpFieldSaturation.Click += new System.EventHandler(this.mnuHelpFieldSaturation_Click);
            // 
            // mnuHelpMountingCloseTogether
            // 
            this.mnuHelpMountingCloseTogether.Index = 1;
            this.mnuHelpMountingCloseTogether.Text = "Mounting Close Together";
            this.mnuHelpMountingCloseTogether.Click += new System.EventHandler(this.mnuHelpMountingCloseTogether_Click);
            // 
            // mnuHelpOptimizingHysteresis
            // 
            this.mnuHelpOptimizingHysteresis.Index = 2;
            this.mnuHelpOptimizingHysteresis.Text = "Optimizing Hysteresis";
            this.mnuHelpOptimizingHysteresis.Click += new System.EventHandler(this.mnuHelpOptimizingHysteresis_Click);
            // 
            // menuItemRegisterSeparator
            // 
            this.menuItemRegisterSeparator.Index = 8;
            this.menuItemRegisterSeparator.Text = "-";
            // 
            // menuItemRegisterSoftware
            // 
            this.menuItemRegisterSoftware.Index = 9;
            this.menuItemRegisterSoftware.Text = "&Register Software";
            this.menuItemRegisterSoftware.Visible = false;
            this.menuItemRegisterSoftware.Click += new System.EventHandler(this.menuItemRegisterSoftware_Click);
            // 
            // menuItemAboutSeparator
            // 
            this.menuItemAboutSeparator.Index = 10;
            this.menuItemAboutSeparator.Text = "-";
            // 
            // menuItemHelpAbout
            // 
            this.menuItemHelpAbout.Index = 11;
            this.menuItemHelpAbout.Text = "&About ";
            this.menuItemHelpAbout.Click += new System.EventHandler(this.DisplayHelpAbout);
            // 
            // oleDbDataAdapterConfiguration
            // 
            this.oleDbDataAdapterConfiguration.DeleteCommand = this.oleDbDeleteCommand1;
            this.oleDbDataAdapterConfiguration.InsertCommand = this.oleDbInsertCommand1;
            this.oleDbDataAdapterConfiguration.SelectCommand = this.oleDbSelectCommand1;
            this.oleDbDataAdapterConfiguration.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "TBL_Configuration", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("ConfigName", "ConfigName"),
                        new System.Data.Common.DataColumnMapping("ConfigValue", "ConfigValue")})});
            this.oleDbDataAdapterConfiguration.UpdateCommand = this.oleDbUpdateCommand1;
            // 
            // oleDbDeleteCommand1
            // 
            this.oleDbDeleteCommand1.CommandText = "DELETE FROM TBL_Configuration WHERE (ConfigName = ?) AND (ConfigValue = ? OR ? IS NULL AND ConfigValue IS NULL)";
            this.oleDbDeleteCommand1.Connection = this.oleDbConnection1;
            this.oleDbDeleteCommand1.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("Original_ConfigName", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ConfigName", System.Data.DataRowVersion.Original, null),
            new System.Data.OleDb.OleDbParameter("Original_ConfigValue", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ConfigValue", System.Data.DataRowVersion.Original, null),
            new System.Data.OleDb.OleDbParameter("Original_ConfigValue1", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ConfigValue", System.Data.DataRowVersion.Original, null)});
            // 
            // oleDbConnection1
            // 
            this.oleDbConnection1.ConnectionString = resources.GetString("oleDbConnection1.ConnectionString");
            // 
            // oleDbInsertCommand1
            // 
            this.oleDbInsertCommand1.CommandText = "INSERT INTO TBL_Configuration(ConfigName, ConfigValue) VALUES (?, ?)";
            this.oleDbInsertCommand1.Connection = this.oleDbConnection1;
            this.oleDbInsertCommand1.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("ConfigName", System.Data.OleDb.OleDbType.VarWChar, 50, "ConfigName"),
            new System.Data.OleDb.OleDbParameter("ConfigValue", System.Data.OleDb.OleDbType.VarWChar, 50, "ConfigValue")});
            // 
            // oleDbSelectCommand1
            // 
            this.oleDbSelectCommand1.CommandText = "SELECT ConfigName, ConfigValue FROM TBL_Configuration";
            this.oleDbSelectCommand1.Connection = this.oleDbConnection1;
            // 
            // oleDbUpdateCommand1
            // 
            this.oleDbUpdateCommand1.CommandText = "UPDATE TBL_Configuration SET ConfigName = ?, ConfigValue = ? WHERE (ConfigName = ?) AND (ConfigValue = ? OR ? IS NULL AND ConfigValue IS NULL)";
            this.oleDbUpdateCommand1.Connection = this.oleDbConnection1;
            this.oleDbUpdateCommand1.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("ConfigName", System.Data.OleDb.OleDbType.VarWChar, 50, "ConfigName"),
            new System.Data.OleDb.OleDbParameter("ConfigValue", System.Data.OleDb.OleDbType.VarWChar, 50, "ConfigValue"),
            new System.Data.OleDb.OleDbParameter("Original_ConfigName", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ConfigName", System.Data.DataRowVersion.Original, null),
            new System.Data.OleDb.OleDbParameter("Original_ConfigValue", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ConfigValue", System.Data.DataRowVersion.Original, null),
            new System.Data.OleDb.OleDbParameter("Original_ConfigValue1", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ConfigValue", System.Data.DataRowVersion.Original, null)});
            // 
            // dataSetConfiguration1
            // 
            this.dataSetConfiguration1.DataSetName = "DataSetConfiguration";
            this.dataSetConfiguration1.Locale = new System.Globalization.CultureInfo("en-US");
            this.dataSetConfiguration1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // oleDbDataAdapter1
            // 
            this.oleDbDataAdapter1.DeleteCommand = this.oleDbDeleteCommand2;
            this.oleDbDataAdapter1.InsertCommand = this.oleDbInsertCommand2;
            this.oleDbDataAdapter1.SelectCommand = this.oleDbSelectCommand2;
            this.oleDbDataAdapter1.UpdateCommand = this.oleDbUpdateCommand2;
            // 
            // timerShowTips
            // 
            this.timerShowTips.Interval = 10000;
            this.timerShowTips.Tick += new System.EventHandler(this.timerShowTips_Tick);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageGettingStarted);
            this.tabControl1.Controls.Add(this.tabPageConfigure);
            this.tabControl1.Controls.Add(this.tabPageClone);
            this.tabControl1.Controls.Add(this.tabPageTeach);
            this.tabControl1.Controls.Add(this.tabPageHelp);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(617, 404);
            this.tabControl1.TabIndex = 27;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPageGettingStarted
            // 
            this.tabPageGettingStarted.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageGettingStarted.Controls.Add(this.pictureBoxQuickSets);
            this.tabPageGettingStarted.Controls.Add(this.pictureBoxTeach);
            this.tabPageGettingStarted.Controls.Add(this.pictureBoxClone);
            this.tabPageGettingStarted.Controls.Add(this.pictureBoxConfigure);
            this.tabPageGettingStarted.Controls.Add(this.groupBoxConnectionStatus);
            this.tabPageGettingStarted.Location = new System.Drawing.Point(4, 22);
            this.tabPageGettingStarted.Name = "tabPageGettingStarted";
            this.tabPageGettingStarted.Size = new System.Drawing.Size(609, 378);
            this.tabPageGettingStarted.TabIndex = 0;
            this.tabPageGettingStarted.Text = "Getting Started";
            this.tabPageGettingStarted.UseVisualStyleBackColor = true;
            // 
            // pictureBoxQuickSets
            // 
            this.pictureBoxQuickSets.Location = new System.Drawing.Point(8, 236);
            this.pictureBoxQuickSets.Name = "pictureBoxQuickSets";
            this.pictureBoxQuickSets.Size = new System.Drawing.Size(592, 77);
            this.pictureBoxQuickSets.TabIndex = 15;
            this.pictureBoxQuickSets.TabStop = false;
            this.pictureBoxQuickSets.Tag = "2";
            this.pictureBoxQuickSets.MouseLeave += new System.EventHandler(this.pictureBoxMouseLeave);
            this.pictureBoxQuickSets.Click += new System.EventHandler(this.buttonQuickSets_Click);
            this.pictureBoxQuickSets.MouseEnter += new System.EventHandler(this.pictureBoxMouseEnter);
            // 
            // pictureBoxTeach
            // 
            this.pictureBoxTeach.Location = new System.Drawing.Point(8, 160);
            this.pictureBoxTeach.Name = "pictureBoxTeach";
            this.pictureBoxTeach.Size = new System.Drawing.Size(592, 77);
            this.pictureBoxTeach.TabIndex = 14;
            this.pictureBoxTeach.TabStop = false;
            this.pictureBoxTeach.Tag = "3";
            this.pictureBoxTeach.MouseLeave += new System.EventHandler(this.pictureBoxMouseLeave);
            this.pictureBoxTeach.Click += new System.EventHandler(this.buttonTeach_Click);
            this.pictureBoxTeach.MouseEnter += new System.EventHandler(this.pictureBoxMouseEnter);
            // 
            // pictureBoxClone
            // 
            this.pictureBoxClone.Location = new System.Drawing.Point(8, 84);
            this.pictureBoxClone.Name = "pictureBoxClone";
            this.pictureBoxClone.Size = new System.Drawing.Size(592, 77);
            this.pictureBoxClone.TabIndex = 13;
            this.pictureBoxClone.TabStop = false;
            this.pictureBoxClone.Tag = "4";
            this.pictureBoxClone.MouseLeave += new System.EventHandler(this.pictureBoxMouseLeave);
            this.pictureBoxClone.Click += new System.EventHandler(this.buttonClone_Click);
            this.pictureBoxClone.MouseEnter += new System.EventHandler(this.pictureBoxMouseEnter);
            // 
            // pictureBoxConfigure
            // 
            this.pictureBoxConfigure.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxConfigure.Location = new System.Drawing.Point(8, 8);
            this.pictureBoxConfigure.Name = "pictureBoxConfigure";
            this.pictureBoxConfigure.Size = new System.Drawing.Size(592, 77);
            this.pictureBoxConfigure.TabIndex = 12;
            this.pictureBoxConfigure.TabStop = false;
            this.pictureBoxConfigure.Tag = "5";
            this.pictureBoxConfigure.MouseLeave += new System.EventHandler(this.pictureBoxMouseLeave);
            this.pictureBoxConfigure.Click += new System.EventHandler(this.buttonConfigure_Click);
            this.pictureBoxConfigure.MouseEnter += new System.EventHandler(this.pictureBoxMouseEnter);
            // 
            // groupBoxConnectionStatus
            // 
            this.groupBoxConnectionStatus.Controls.Add(this.buttonRetryScan);
            this.groupBoxConnectionStatus.Controls.Add(this.richTextBoxConnectionStatus);
            this.groupBoxConnectionStatus.Location = new System.Drawing.Point(8, 313);
            this.groupBoxConnectionStatus.Name = "groupBoxConnectionStatus";
            this.groupBoxConnectionStatus.Size = new System.Drawing.Size(592, 56);
            this.groupBoxConnectionStatus.TabIndex = 10;
            this.groupBoxConnectionStatus.TabStop = false;
            this.groupBoxConnectionStatus.Text = "Connection Status";
            // 
            // buttonRetryScan
            // 
            this.buttonRetryScan.Location = new System.Drawing.Point(528, 24);
            this.buttonRetryScan.Name = "buttonRetryScan";
            this.buttonRetryScan.Size = new System.Drawing.Size(56, 23);
            this.buttonRetryScan.TabIndex = 1;
            this.buttonRetryScan.Text = "Retry";
            this.buttonRetryScan.Visible = false;
            this.buttonRetryScan.Click += new System.EventHandler(this.buttonRetryScan_Click);
            // 
            // richTextBoxConnectionStatus
            // 
            this.richTextBoxConnectionStatus.BackColor = System.Drawing.SystemColors.Control;
            this.richTextBoxConnectionStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxConnectionStatus.Cursor = System.Windows.Forms.Cursors.Default;
            this.richTextBoxConnectionStatus.Location = new System.Drawing.Point(9, 17);
            this.richTextBoxConnectionStatus.Name = "richTextBoxConnectionStatus";
            this.richTextBoxConnectionStatus.ReadOnly = true;
            this.richTextBoxConnectionStatus.Size = new System.Drawing.Size(519, 31);
            this.richTextBoxConnectionStatus.TabIndex = 0;
            this.richTextBoxConnectionStatus.Text = "";
            // 
            // tabPageConfigure
            // 
            this.tabPageConfigure.Controls.Add(this.flowLayoutPanelConfigure);
            this.tabPageConfigure.Location = new System.Drawing.Point(4, 22);
            this.tabPageConfigure.Name = "tabPageConfigure";
            this.tabPageConfigure.Size = new System.Drawing.Size(609, 378);
            this.tabPageConfigure.TabIndex = 1;
            this.tabPageConfigure.Text = "Configure";
            this.tabPageConfigure.UseVisualStyleBackColor = true;
            this.tabPageConfigure.Visible = false;
            // 
            // flowLayoutPanelConfigure
            // 
            this.flowLayoutPanelConfigure.Controls.Add(this.groupBoxSensorSelect);
            this.flowLayoutPanelConfigure.Controls.Add(this.ucOutputType1);
            this.flowLayoutPanelConfigure.Controls.Add(this.ucOutputMode1);
            this.flowLayoutPanelConfigure.Controls.Add(this.ucRange1);
            this.flowLayoutPanelConfigure.Controls.Add(this.ucResponeTime1);
            this.flowLayoutPanelConfigure.Controls.Add(this.ucOutputOnOffDelay1);
            this.flowLayoutPanelConfigure.Controls.Add(this.ucOverUnderSpeed1);
            this.flowLayoutPanelConfigure.Controls.Add(this.groupBoxProgramSensor);
            this.flowLayoutPanelConfigure.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelConfigure.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanelConfigure.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelConfigure.Name = "flowLayoutPanelConfigure";
            this.flowLayoutPanelConfigure.Size = new System.Drawing.Size(609, 378);
            this.flowLayoutPanelConfigure.TabIndex = 9;
            // 
            // groupBoxSensorSelect
            // 
            this.groupBoxSensorSelect.Controls.Add(this.buttonRefresh);
            this.groupBoxSensorSelect.Controls.Add(this.comboBoxConfigureSensor);
            this.groupBoxSensorSelect.Location = new System.Drawing.Point(3, 3);
            this.groupBoxSensorSelect.Name = "groupBoxSensorSelect";
            this.groupBoxSensorSelect.Size = new System.Drawing.Size(296, 47);
            this.groupBoxSensorSelect.TabIndex = 0;
            this.groupBoxSensorSelect.TabStop = false;
            this.groupBoxSensorSelect.Text = "Step 1: Select Sensor to Modify";
            // 
            // comboBoxConfigureSensor
            // 
            this.comboBoxConfigureSensor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxConfigureSensor.Location = new System.Drawing.Point(8, 16);
            this.comboBoxConfigureSensor.Name = "comboBoxConfigureSensor";
            this.comboBoxConfigureSensor.Size = new System.Drawing.Size(261, 21);
            this.comboBoxConfigureSensor.TabIndex = 0;
            this.comboBoxConfigureSensor.Enter += new System.EventHandler(this.comboBoxConfigureSensor_Enter);
            this.comboBoxConfigureSensor.SelectedIndexChanged += new System.EventHandler(this.comboBoxSensor_SelectedIndexChanged);
            this.comboBoxConfigureSensor.VisibleChanged += new System.EventHandler(this.comboBoxSensor_VisibleChanged);
            this.comboBoxConfigureSensor.DropDown += new System.EventHandler(this.comboBoxConfigureSensor_DropDown);
            this.comboBoxConfigureSensor.Click += new System.EventHandler(this.comboBoxConfigureSensor_Click);
            // 
            // ucOutputType1
            // 
            this.ucOutputType1.ControlEnabled = false;
            this.ucOutputType1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ucOutputType1.InTeachmode = false;
            this.ucOutputType1.Location = new System.Drawing.Point(3, 56);
            this.ucOutputType1.MaximumHeight = 96;
            this.ucOutputType1.Name = "ucOutputType1";
            this.ucOutputType1.Size = new System.Drawing.Size(296, 96);
            this.ucOutputType1.TabIndex = 8;
            // 
            // ucOutputMode1
            // 
            this.ucOutputMode1.ControlEnabled = false;
            this.ucOutputMode1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ucOutputMode1.InTeachmode = false;
            this.ucOutputMode1.Location = new System.Drawing.Point(3, 158);
            this.ucOutputMode1.MaximumHeight = 104;
            this.ucOutputMode1.Name = "ucOutputMode1";
            this.ucOutputMode1.Size = new System.Drawing.Size(296, 75);
            this.ucOutputMode1.TabIndex = 2;
            // 
            // ucRange1
            // 
            this.ucRange1.ControlEnabled = false;
            this.ucRange1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ucRange1.InTeachmode = false;
            this.ucRange1.Location = new System.Drawing.Point(3, 239);
            this.ucRange1.MaximumHeight = 152;
            this.ucRange1.Name = "ucRange1";
            this.ucRange1.Size = new System.Drawing.Size(296, 134);
            this.ucRange1.TabIndex = 3;
            // 
            // ucResponeTime1
            // 
            this.ucResponeTime1.ControlEnabled = false;
            this.ucResponeTime1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ucResponeTime1.InTeachmode = false;
            this.ucResponeTime1.Location = new System.Drawing.Point(305, 3);
            this.ucResponeTime1.MaximumHeight = 144;
            this.ucResponeTime1.Name = "ucResponeTime1";
            this.ucResponeTime1.Size = new System.Drawing.Size(296, 133);
            this.ucResponeTime1.TabIndex = 4;
            // 
            // ucOutputOnOffDelay1
            // 
            this.ucOutputOnOffDelay1.ControlEnabled = false;
            this.ucOutputOnOffDelay1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ucOutputOnOffDelay1.InTeachmode = false;
            this.ucOutputOnOffDelay1.Location = new System.Drawing.Point(305, 142);
            this.ucOutputOnOffDelay1.MaximumHeight = 112;
            this.ucOutputOnOffDelay1.Name = "ucOutputOnOffDelay1";
            this.ucOutputOnOffDelay1.Size = new System.Drawing.Size(296, 77);
            this.ucOutputOnOffDelay1.TabIndex = 5;
            // 
            // ucOverUnderSpeed1
            // 
            this.ucOverUnderSpeed1.ControlEnabled = false;
            this.ucOverUnderSpeed1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ucOverUnderSpeed1.InTeachmode = false;
            this.ucOverUnderSpeed1.Location = new System.Drawing.Point(305, 225);
            this.ucOverUnderSpeed1.MaximumHeight = 112;
            this.ucOverUnderSpeed1.Name = "ucOverUnderSpeed1";
            this.ucOverUnderSpeed1.Size = new System.Drawing.Size(296, 80);
            this.ucOverUnderSpeed1.TabIndex = 6;
            // 
            // groupBoxProgramSensor
            // 
            this.groupBoxProgramSensor.Controls.Add(this.buttonPrintLabel);
            this.groupBoxProgramSensor.Controls.Add(this.buttonRestoreFactoryDefaults);
            this.groupBoxProgramSensor.Controls.Add(this.buttonProgram);
            this.groupBoxProgramSensor.Enabled = false;
            this.groupBoxProgramSensor.Location = new System.Drawing.Point(305, 311);
            this.groupBoxProgramSensor.Name = "groupBoxProgramSensor";
            this.groupBoxProgramSensor.Size = new System.Drawing.Size(296, 62);
            this.groupBoxProgramSensor.TabIndex = 7;
            this.groupBoxProgramSensor.TabStop = false;
            this.groupBoxProgramSensor.Text = "Step 8: Program Sensor";
            // 
            // buttonPrintLabel
            // 
            this.buttonPrintLabel.Location = new System.Drawing.Point(209, 24);
            this.buttonPrintLabel.Name = "buttonPrintLabel";
            this.buttonPrintLabel.Size = new System.Drawing.Size(72, 24);
            this.buttonPrintLabel.TabIndex = 2;
            this.buttonPrintLabel.Text = "Print Label";
            this.buttonPrintLabel.Click += new System.EventHandler(this.buttonPrintLabel_Click);
            // 
            // tabPageClone
            // 
            this.tabPageClone.Controls.Add(this.ucClone1);
            this.tabPageClone.Location = new System.Drawing.Point(4, 22);
            this.tabPageClone.Name = "tabPageClone";
            this.tabPageClone.Size = new System.Drawing.Size(609, 378);
            this.tabPageClone.TabIndex = 2;
            this.tabPageClone.Text = "Clone";
            this.tabPageClone.UseVisualStyleBackColor = true;
            this.tabPageClone.Visible = false;
            // 
            // ucClone1
            // 
            this.ucClone1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ucClone1.Location = new System.Drawing.Point(8, 8);
            this.ucClone1.Name = "ucClone1";
            this.ucClone1.Size = new System.Drawing.Size(592, 368);
            this.ucClone1.TabIndex = 0;
            // 
            // tabPageTeach
            // 
            this.tabPageTeach.Controls.Add(this.groupBoxTeachWizard);
            this.tabPageTeach.Controls.Add(this.groupBoxTeach);
            this.tabPageTeach.Controls.Add(this.groupBoxTeabriroMexSelect);
            this.tabPageTeach.Location = new System.Drawing.Point(4, 22);
            this.tabPageTeach.Name = "tabPageTeach";
            this.tabPageTeach.Size = new System.Drawing.Size(609, 378);
            this.tabPageTeach.TabIndex = 3;
            this.tabPageTeach.Text = "Teach";
            this.tabPageTeach.UseVisualStyleBackColor = true;
            this.tabPageTeach.Visible = false;
            // 
            // groupBoxTeachWizard
            // 
            this.groupBoxTeachWizard.Controls.Add(this.ucTeachPositionSensing1);
            this.groupBoxTeachWizard.Controls.Add(this.ucTeachBackgroundRejection1);
            this.groupBoxTeachWizard.Controls.Add(this.ucTeachSensingRangeAndHysteresis1);
            this.groupBoxTeachWizard.Controls.Add(this.ucTeachBandSensing1);
            this.groupBoxTeachWizard.Controls.Add(this.ucRecalibrateMaxRange1);
            this.groupBoxTeachWizard.Location = new System.Drawing.Point(312, 16);
            this.groupBoxTeachWizard.Name = "groupBoxTeachWizard";
            this.groupBoxTeachWizard.Size = new System.Drawing.Size(288, 352);
            this.groupBoxTeachWizard.TabIndex = 12;
            this.groupBoxTeachWizard.TabStop = false;
            this.groupBoxTeachWizard.Text = "Step 3: Teach Sensor";
            this.groupBoxTeachWizard.Visible = false;
            // 
            // ucTeachPositionSensing1
            // 
            this.ucTeachPositionSensing1.ControlEnabled = false;
            this.ucTeachPositionSensing1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ucTeachPositionSensing1.InTeachmode = false;
            this.ucTeachPositionSensing1.Location = new System.Drawing.Point(8, 48);
            this.ucTeachPositionSensing1.MaximumHeight = 264;
            this.ucTeachPositionSensing1.Name = "ucTeachPositionSensing1";
            this.ucTeachPositionSensing1.Size = new System.Drawing.Size(272, 280);
            this.ucTeachPositionSensing1.TabIndex = 5;
            this.ucTeachPositionSensing1.Visible = false;
            this.ucTeachPositionSensing1.ucTeachMode += new TrayProgrammer.Controls.ucBase.ucTeachModeHandler(this.ucTeachPositionSensing1_ucTeachMode);
            // 
            // ucTeachBackgroundRejection1
            // 
            this.ucTeachBackgroundRejection1.ControlEnabled = false;
            this.ucTeachBackgroundRejection1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ucTeachBackgroundRejection1.InTeachmode = false;
            this.ucTeachBackgroundRejection1.Location = new System.Drawing.Point(8, 8);
            this.ucTeachBackgroundRejection1.MaximumHeight = 152;
            this.ucTeachBackgroundRejection1.Name = "ucTeachBackgroundRejection1";
            this.ucTeachBackgroundRejection1.Size = new System.Drawing.Size(272, 280);
            this.ucTeachBackgroundRejection1.TabIndex = 3;
            this.ucTeachBackgroundRejection1.Visible = false;
            this.ucTeachBackgroundRejection1.ucTeachMode += new TrayProgrammer.Controls.ucBase.ucTeachModeHandler(this.ucTeachBackgroundRejection1_ucTeachMode);
            // 
            // ucTeachSensingRangeAndHysteresis1
            // 
            this.ucTeachSensingRangeAndHysteresis1.ControlEnabled = false;
            this.ucTeachSensingRangeAndHysteresis1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ucTeachSensingRangeAndHysteresis1.InTeachmode = false;
            this.ucTeachSensingRangeAndHysteresis1.Location = new System.Drawing.Point(8, 8);
            this.ucTeachSensingRangeAndHysteresis1.MaximumHeight = 152;
            this.ucTeachSensingRangeAndHysteresis1.Name = "ucTeachSensingRangeAndHysteresis1";
            this.ucTeachSensingRangeAndHysteresis1.Size = new System.Drawing.Size(272, 280);
            this.ucTeachSensingRangeAndHysteresis1.TabIndex = 0;
            this.ucTeachSensingRangeAndHysteresis1.Visible = false;
            this.ucTeachSensingRangeAndHysteresis1.ucTeachMode += new TrayProgrammer.Controls.ucBase.ucTeachModeHandler(this.ucTeachSensingRangeAndHysteresis1_ucTeachMode);
            // 
            // ucTeachBandSensing1
            // 
            this.ucTeachBandSensing1.ControlEnabled = false;
            this.ucTeachBandSensing1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ucTeachBandSensing1.InTeachmode = false;
            this.ucTeachBandSensing1.Location = new System.Drawing.Point(8, 8);
            this.ucTeachBandSensing1.MaximumHeight = 152;
            this.ucTeachBandSensing1.Name = "ucTeachBandSensing1";
            this.ucTeachBandSensing1.Size = new System.Drawing.Size(272, 280);
            this.ucTeachBandSensing1.TabIndex = 2;
            this.ucTeachBandSensing1.Visible = false;
            this.ucTeachBandSensing1.ucTeachMode += new TrayProgrammer.Controls.ucBase.ucTeachModeHandler(this.ucTeachBandSensing1_ucTeachMode);
            // 
            // ucRecalibrateMaxRange1
            // 
            this.ucRecalibrateMaxRange1.BackColor = System.Drawing.SystemColors.Control;
            this.ucRecalibrateMaxRange1.ControlEnabled = false;
            this.ucRecalibrateMaxRange1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ucRecalibrateMaxRange1.InTeachmode = false;
            this.ucRecalibrateMaxRange1.Location = new System.Drawing.Point(8, 8);
            this.ucRecalibrateMaxRange1.MaximumHeight = 152;
            this.ucRecalibrateMaxRange1.Name = "ucRecalibrateMaxRange1";
            this.ucRecalibrateMaxRange1.Size = new System.Drawing.Size(272, 280);
            this.ucRecalibrateMaxRange1.TabIndex = 4;
            this.ucRecalibrateMaxRange1.Visible = false;
            this.ucRecalibrateMaxRange1.ucTeachMode += new TrayProgrammer.Controls.ucBase.ucTeachModeHandler(this.ucRecalibrateMaxRange1_ucTeachMode);
            // 
            // groupBoxTeach
            // 
            this.groupBoxTeach.Controls.Add(this.buttonTeachBandSensing);
            this.groupBoxTeach.Controls.Add(this.buttonTeachBackgroundRejection);
            this.groupBoxTeach.Controls.Add(this.buttonTeachSensingRange);
            this.groupBoxTeach.Controls.Add(this.buttonTeachRecalibrateMaxRange);
            this.groupBoxTeach.Controls.Add(this.buttonteachPositionSensing);
            this.groupBoxTeach.Enabled = false;
            this.groupBoxTeach.Location = new System.Drawing.Point(8, 72);
            this.groupBoxTeach.Name = "groupBoxTeach";
            this.groupBoxTeach.Size = new System.Drawing.Size(296, 296);
            this.groupBoxTeach.TabIndex = 11;
            this.groupBoxTeach.TabStop = false;
            this.groupBoxTeach.Text = "Step 2: Select Teach Mode";
            this.groupBoxTeach.Visible = false;
            // 
            // groupBoxTeabriroMexSelect
            // 
            this.groupBoxTeabriroMexSelect.Controls.Add(this.comboBoxTeabriroMexs);
            this.groupBoxTeabriroMexSelect.Location = new System.Drawing.Point(8, 16);
            this.groupBoxTeabriroMexSelect.Name = "groupBoxTeabriroMexSelect";
            this.groupBoxTeabriroMexSelect.Size = new System.Drawing.Size(296, 48);
            this.groupBoxTeabriroMexSelect.TabIndex = 10;
            this.groupBoxTeabriroMexSelect.TabStop = false;
            this.groupBoxTeabriroMexSelect.Text = "Step 1: Select Sensor to Modify";
            // 
            // comboBoxTeabriroMexs
            // 
            this.comboBoxTeabriroMexs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTeabriroMexs.Location = new System.Drawing.Point(8, 16);
            this.comboBoxTeabriroMexs.Name = "comboBoxTeabriroMexs";
            this.comboBoxTeabriroMexs.Size = new System.Drawing.Size(280, 21);
            this.comboBoxTeabriroMexs.TabIndex = 0;
            this.comboBoxTeabriroMexs.Enter += new System.EventHandler(this.comboBoxTeabriroMexs_Enter);
            this.comboBoxTeabriroMexs.SelectedIndexChanged += new System.EventHandler(this.comboBoxTeabriroMexs_SelectedIndexChanged);
            this.comboBoxTeabriroMexs.VisibleChanged += new System.EventHandler(this.comboBoxTeabriroMexs_VisibleChanged);
            this.comboBoxTeabriroMexs.DropDown += new System.EventHandler(this.comboBoxTeabriroMexs_DropDown);
            this.comboBoxTeabriroMexs.Click += new System.EventHandler(this.comboBoxTeabriroMexs_Click);
            // 
            // tabPageHelp
            // 
            this.tabPageHelp.Controls.Add(this.buttonHardware);
            this.tabPageHelp.Controls.Add(this.buttonHelpAbout);
            this.tabPageHelp.Controls.Add(this.buttonContents);
            this.tabPageHelp.Controls.Add(this.buttonIndex);
            this.tabPageHelp.Location = new System.Drawing.Point(4, 22);
            this.tabPageHelp.Name = "tabPageHelp";
            this.tabPageHelp.Size = new System.Drawing.Size(609, 337);
            this.tabPageHelp.TabIndex = 4;
            this.tabPageHelp.Text = "Help";
            this.tabPageHelp.UseVisualStyleBackColor = true;
            this.tabPageHelp.Visible = false;
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Enabled = false;
            this.splitter1.Location = new System.Drawing.Point(0, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(617, 3);
            this.splitter1.TabIndex = 28;
            this.splitter1.TabStop = false;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(432, 440);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(16, 13);
            this.progressBar1.TabIndex = 29;
            this.progressBar1.Layout += new System.Windows.Forms.LayoutEventHandler(this.progressBar1_Layout);
            // 
            // groupBoxAdvanceSearch
            // 
            this.groupBoxAdvanceSearch.Location = new System.Drawing.Point(8, 8);
            this.groupBoxAdvanceSearch.Name = "groupBoxAdvanceSearch";
            this.groupBoxAdvanceSearch.Size = new System.Drawing.Size(520, 296);
            this.groupBoxAdvanceSearch.TabIndex = 5;
            this.groupBoxAdvanceSearch.TabStop = false;
            this.groupBoxAdvanceSearch.Text = "Advanced Search";
            this.groupBoxAdvanceSearch.Visible = false;
            // 
            // panelMain
            // 
            this.panelMain.BackColor = System.Drawing.SystemColors.Control;
            this.panelMain.Controls.Add(this.tabControl1);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 3);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(617, 404);
            this.panelMain.TabIndex = 30;
            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.BackColor = System.Drawing.Color.Silver;
            this.ClientSize = new System.Drawing.Size(617, 427);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.statusBar1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.Name = "MainForm";
            this.helpProvider1.SetShowHelp(this, true);
            this.Text = "ObbevexView v#.#";
            this.Load += new System.EventHandler(this.MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetConfiguration1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPageGettingStarted.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxQuickSets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTeach)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConfigure)).EndInit();
            this.groupBoxConnectionStatus.ResumeLayout(false);
            this.tabPageConfigure.ResumeLayout(false);
            this.flowLayoutPanelConfigure.ResumeLayout(false);
            this.groupBoxSensorSelect.ResumeLayout(false);
            this.groupBoxProgramSensor.ResumeLayout(false);
            this.tabPageClone.ResumeLayout(false);
            this.tabPageTeach.ResumeLayout(false);
            this.groupBoxTeachWizard.ResumeLayout(false);
            this.groupBoxTeach.ResumeLayout(false);
            this.groupBoxTeabriroMexSelect.ResumeLayout(false);
            this.tabPageHelp.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        [DllImport("user32", EntryPoint = "FlashWindow")]
        internal static extern int FlashWindow(int hwnd, int bInvert);

        /// <summary>
        /// Posts the show request to another process's window without waiting for that process to
        /// handle it.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Blocks the UI for about 2.5 seconds: five dots at 500 ms each, with Refresh forcing a
        /// repaint since Sleep stops message handling, then a full rescan that replaces the sensor
        /// list.
        /// </summary>
        private void buttonRetryScan_Click(object sender, System.EventArgs e)
        {
            buttonRetryScan.Visible = false;
            StatusTextChange(CyneNo.ResString(134));
            richTextBoxConnectionStatus.Text = CyneNo.ResString("ErrRescan");
            for (int i = 0; i < 5; i++)
            {
                richTextBoxConnectionStatus.Text += ".";
                richTextBoxConnectionStatus.Refresh();
                Thread.Sleep(500);
            }
            PortScan();
            StatusTextChange(m_strReady);
        }

        /// <summary>
        /// Modal; RegistrationComplete goes to form_RegistrationComplete, which stores the version
        /// and sends the data to every programmer, and Closed goes to ShowMainPanel, which clears
        /// m_CurrentForm.
        /// </summary>
        private void DoFaxRegistration()
        {
            FormRegistration fReg = new FormRegistration();
            m_CurrentForm = fReg;
            fReg.RegistrationComplete += new FormRegistration.RegistrationCompletionHandler(form_RegistrationComplete);
            fReg.Closed += new System.EventHandler(ShowMainPanel);
            fReg.ShowDialog();
            fReg.Dispose();
        }

        /// <summary>
        /// Opens the registration page from the install folder with the shell; once it starts, the
        /// current version is stored as registered, without the skipped marker.
        /// </summary>
        private void DoOnlineRegistration()
        {
            try
            {
                string fullname = m_RegSettings.InstallDir + "Product Registration.html";
                Process.Start(fullname);

                UpdateRegisteredVersion(false);
            }
            catch (System.ComponentModel.Win32Exception starterror)
            {
                Class_Source.MessageBoxEx.Show(this, starterror.Message, "Error");
            }
        }

        /// <summary>
        /// Clearing both the stored version and the checked flag gets CheckRegistration past both
        /// of its guards, so the registration question is asked again.
        /// </summary>
        private void menuItemRegisterSoftware_Click(object sender, System.EventArgs e)
        {
            menuItemRegisterSoftware.Visible = false;
            m_RegisteredVersion = "";
            m_RegistrationChecked = false;

            CheckRegistration(sender, e);
        }

        /// <summary>
        /// Disposes the dialog already open, then shows the quick sets dialog modally over the
        /// shared sensor list; its status text goes to the status bar and its Closed event restores
        /// the main panel.
        /// </summary>
        private void DisplayQuickSetsForm()
        {
            if (m_CurrentForm != null)
                m_CurrentForm.Dispose();

            FormQuickSets fQuickSets = new FormQuickSets(m_SensorPorts);
            fQuickSets.StatusTextChange += new FormQuickSets.StatusTextChangeHandler(StatusTextChange);
            fQuickSets.Closed += new System.EventHandler(ShowMainPanel);
            m_CurrentForm = fQuickSets;
            fQuickSets.ShowDialog();
        }

        private void menuItemQuickSets_Click(object sender, System.EventArgs e)
        {
            DisplayQuickSetsForm();
        }

        /// <summary>
        /// Under the class key for the program's executable, writes ProductName to the shell key's
        /// FriendlyCache value when it is missing, empty or one character long; missing keys are
        /// skipped.
        /// </summary>
        private void CheckFriendlyCache()
        {
            RegistryKey rkTemp;
            RegistryKey rkApps = Registry.ClassesRoot.OpenSubKey(@"applications\ObbevexView.exe", false);
            if (rkApps != null)
            {
                rkTemp = rkApps.OpenSubKey("shell", true);
                if (rkTemp != null)
                {
                    string strCache = (string)rkTemp.GetValue("FriendlyCache", "");
                    if(strCache.Length <= 1)
                        rkTemp.SetValue("FriendlyCache", ProductName);

                    rkTemp.Close();
                }
                rkApps.Close();
            }
        }

        /// <summary>
        /// Runs once per session, and never during shutdown; it is reached from the tips timer and
        /// from the Register Software menu item.
        /// </summary>
        private void CheckRegistration(object sender, System.EventArgs e)
        {
            if (!m_RegistrationChecked && !m_ShuttingDown)
            {
                CheckFriendlyCache();
                m_RegistrationChecked = true;

                // Shorted by two levels, e.g 1.0.0.0 -> 1.0
                int idx = Application.ProductVersion.IndexOf(".", 0);
                idx = Application.ProductVersion.IndexOf(".", idx + 1);
                bool bSameVersion = m_RegisteredVersion.StartsWith(Application.ProductVersion.Substring(0, idx));

                if (!bSameVersion)
                {
                    // The dialog's answer picks fax, online or later; any other answer records
                    // nothing, so the question comes back next session.
                    FormRegistrationQuestion fRegQuestion = new FormRegistrationQuestion();
                    fRegQuestion.ShowDialog();

                    switch (fRegQuestion.DialogResultValue)
                    {
                        case FormRegistrationQuestion.DialogResultValues.eREGBYFAX:     // REGISTER BY FAX
                            DoFaxRegistration();
                            break;
                        case FormRegistrationQuestion.DialogResultValues.eREGONLINE:    // REGISTER ONLINE
                            DoOnlineRegistration();
                            break;
                        case FormRegistrationQuestion.DialogResultValues.eREGSKIP:      // REGISTER LATER
                            UpdateRegisteredVersion(true);
                            break;
                        default:
                            break;
                    }
                }

                // The " skipped" suffix always follows the version text, so an index above 0 means
                // the user chose later; the menu item then stays available to register.
                if (m_RegisteredVersion.IndexOf("skipped") > 0)
                    menuItemRegisterSoftware.Visible = true;
                // Runs after registration so a first-run conversion question appears only after
                // the registration dialogs.
                RunConversion();
                StatusTextChange(m_strReady);
            }
        }
        /// <summary>
        /// Acts only on the first run. It looks under the machine SOFTWARE key for two earlier
        /// products; type 1 (a Classes key named after ProductName) is tested before type 2, so it
        /// wins when both exist. After a Yes, ucDatabase.RunConversion imports by type, and any
        /// error is shown rather than thrown.
        /// </summary>
        public void RunConversion()
        {
            if (m_FirstRun)
            {
                int type = 0;
                //--- Check for 1.2 and MyObbevex 2.3 
                RegistryKey rkSOFTWARE = Registry.LocalMachine.OpenSubKey("SOFTWARE", false);

                if (rkSOFTWARE != null)
                {
                    if (type == 0)
                    {
                        RegistryKey rkTemp = rkSOFTWARE.OpenSubKey(@"Classes\" + ProductName);
                        if (rkTemp != null)
                            type = 1;
                    }
                    if (type == 0)
                    {
                        RegistryKey rkTemp = rkSOFTWARE.OpenSubKey(@"Quadato Industrie-Electronic GmbH.\MyObbevex");
                        if (rkTemp != null)
                            type = 2;
                    }
                }

                if (type != 0)
                {
                    string strVer = (type == 2 ? "MyObbevex" : "ObbevexView");

                    // Resource string 50 is a format string whose {0} receives the earlier product
                    // name chosen just above.
                    string strMsg = String.Format(CyneNo.ResString(50), strVer);
                    DialogResult result = Class_Source.MessageBoxEx.Show(this, strMsg, "Data Conversion", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (DialogResult.Yes == result)
                    {
                        try
                        {
                            ucDatabase ctl = new ucDatabase();
                            ctl.RunConversion(type);
                        }
                        catch (Exception exc)
                        {
                            Class_Source.MessageBoxEx.Show(this, "Error in conversion:" + exc.Message, "Database Conversion");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the open dialog and shows diagnostics modally over the shared sensor list;
        /// UILock locks and unlocks the main menus while the dialog works.
        /// </summary>
        private void DoDiagForm()
        {
            if (m_CurrentForm != null)
                m_CurrentForm.Dispose();

            FormDiagnostics form = new FormDiagnostics(m_SensorPorts);
            form.Closed += new System.EventHandler(ShowMainPanel);
            form.StatusTextChange +=new FormDiagnostics.StatusTextChangeHandler(StatusTextChange);
            form.UILock+=new FormDiagnostics.UILockHandler(form_UILock);
            m_CurrentForm = form;
            form.ShowDialog();
        }
        //---------------------------------------------------------------------
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // The flag makes the shutdown sequence run once; a close request that arrives while it
            // is already set skips even base.OnClosing.
            if (!m_ShuttingDown)
            {
                m_ShuttingDown = true;

                //--- Make sure we have a message afoot saying we are shutting down.
                StringBuilder sbDots = new StringBuilder(CyneNo.ResString(135));
                StatusTextChange(sbDots.ToString());

                Cursor current = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;

                //--- Save the window configuration.
                SaveWindowPosition();
                // Reloads the settings just saved by SaveWindowPosition, so the port speeds below
                // are written into the stored values.
                m_RegSettings.LoadSettings();

                //-- remember the port speeds
                if (m_COMPorts != null)
                {
                    foreach (SelreRo.Port item in m_COMPorts)
                    {
                        if (item.IsFrammerAttached)
                        {
                            // The speed of each attached frammer is kept by port ID; PortScan
                            // hands ScanCOMData back to CommunicationPortCollection on the next
                            // scan.
                            m_RegSettings.ScanCOMData[item.PortId] = item.DeviceFrammer.PortSpeed;
                        }
                    }
                }

                // A No answer cancels the close and clears m_ShuttingDown so the next close runs
                // again; the dialog's check box is saved whatever the answer.
                if (m_RegSettings.DisplayExitQuestion)
                {
                    var FormExitQuestion = new ExitQuestion();
                    if (FormExitQuestion.ShowDialog() == DialogResult.No)
                    {
                        e.Cancel = true;
                        m_ShuttingDown = false;
                    }

                    //-- keep user choice
                    m_RegSettings.DisplayExitQuestion = FormExitQuestion.ExitQuestionCheck;
                    m_RegSettings.SaveSettings();
                }

                
                // Each step adds one dot to the shutdown text, so the status bar grows as each
                // port closes.
                sbDots.Append(".");
                StatusTextChange(sbDots.ToString());

                // Only a confirmed close disables the tabs, closes every sensor port, blanks every
                // status panel and empties the shared list, in that order, before the Idle hook is
                // added.
                if (!e.Cancel)
                {
                    tabControl1.Enabled = false;
                    Sound.Play(Sound.ESoundFile.TPShutdown);
                    // close the sensor ports
                    foreach (BriroMexPort.SensorPort item in m_SensorPorts)
                    {
                        sbDots.Append(".");
                        StatusTextChange(sbDots.ToString());
                        item.Close();
                    }

                    // clean up the status bar
                    foreach (StatusBarPanel item in statusBar1.Panels)
                    {
                        item.Icon = null;
                        item.Text = "";
                    }

                    sbDots.Append(".");
                    StatusTextChange(sbDots.ToString());
                    m_SensorPorts.Clear();

                    if (m_CurrentForm != null)
                        m_CurrentForm.Dispose();
                    // Mono: a close run from a DoEvents (the frammers pump messages while they wait
                    // for the tray) loses the quit message of the closed window to that DoEvents
                    Application.Idle += new EventHandler(QuitWhenIdle);
                }
                else
                    StatusTextChange(m_strReady);
                
                // Raises the Closing event with e.Cancel as set above, so a cancelled close still
                // reaches listeners.
                base.OnClosing(e);
            }
        }

        /// <summary>
        /// Ends the message loop once it is idle with no form left open (a DoEvents raises no
        /// Idle). Mono posts the quit to the main form's window while the context names it, so the
        /// context lets it go first.
        /// </summary>
        private static void QuitWhenIdle(object sender, EventArgs e)
        {
            // Runs on every idle until no form is open; it then removes itself so it runs once,
            // and clears MainForm before ExitThread as described above.
            if (Application.OpenForms.Count == 0)
            {
                Application.Idle -= new EventHandler(QuitWhenIdle);
                gContext.MainForm = null;
                gContext.ExitThread();
            }
        }

        /// <summary>
        /// Closed handler for tracked dialogs: forgets the dialog, resets the status text and shows
        /// the main panel.
        /// </summary>
        private void ShowMainPanel(object sender, EventArgs e)
        {
            m_CurrentForm = null;
            StatusTextChange(m_strReady);
            panelMain.Visible = true;
        }

        private void menuItemFileExit_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void menuItemHelpAboutPrgHardware_Click(object sender, System.EventArgs e)
        {
            DoHardwareForm(true);
        }

        /// <summary>
        /// Options saves to the registry, so settings are reloaded before bit 0 of UserMode decides
        /// the mode and ModeUpdate reapplies it.
        /// </summary>
        private void menuItemToolsOptionsDone(object sender, EventArgs e)
        {
            //-- update the interface based upon the changes...
            m_RegSettings.LoadSettings();
            g_ModeSupervisor = (m_RegSettings.UserMode & 0x0001) != 0;
            ModeUpdate();
            
            ShowMainPanel(sender, e);
        }

        /// <summary>
        /// Options is tracked like other dialogs, but its Closed event goes to
        /// menuItemToolsOptionsDone so the new mode is applied before the main panel returns.
        /// </summary>
        private void menuItemToolsOptions_Click(object sender, System.EventArgs e)
        {
            if (m_CurrentForm != null)
                m_CurrentForm.Dispose();

            FormOptions form = new FormOptions();
            form.Closed += new System.EventHandler(menuItemToolsOptionsDone);
            m_CurrentForm = form;
            form.ShowDialog();
        }

        private void menuItemViewMaint_Click(object sender, System.EventArgs e)
        {
            g_ModeSupervisor = false;
            ModeUpdate();
        }

        /// <summary>
        /// Loads the configuration table on each use; when a SupervisorPassword row exists, the
        /// password dialog compares against its value, and only an OK answer sets supervisor mode.
        /// </summary>
        private void menuItemViewSuper_Click(object sender, System.EventArgs e)
        {
            DialogResult result = DialogResult.OK;
            // Password request point
            DataSetConfiguration.TBL_ConfigurationRow configRow = null;
            oleDbConnection1.Open();
            oleDbDataAdapterConfiguration.Fill(dataSetConfiguration1);
            // Get the password from the DB
            configRow = dataSetConfiguration1.TBL_Configuration.FindByConfigName("SupervisorPassword");
            if (configRow != null)
            {
                FormPasswordRequest fPwdRequest = new FormPasswordRequest(configRow.ConfigValue);
                result = fPwdRequest.ShowDialog();
                fPwdRequest.Dispose();
            }
            oleDbConnection1.Close();

            if (DialogResult.OK == result)
            {
                g_ModeSupervisor = true;
                ModeUpdate();
            }
            else
                menuItemViewMaint.PerformClick();
        }

        private void menuItemViewMode_Click(object sender, System.EventArgs e)
        {
            ModeUpdate();
        }

        private void menuItemFileOpen_Click_1(object sender, System.EventArgs e)
        {
            // Three filters; the extension is lowercased so ".IPX2" works, .ipx and .ipx2 both go
            // to the clone tab, and any other extension is ignored.
            openFileDialog2.Filter = "2.x Sensor Files (*.ipx2)|*.ipx2|1.x Sensor Files (*.ipx)|*.ipx|Sensor Configurations (*.ipxsc)|*.ipxsc";

            openFileDialog2.RestoreDirectory = true;
            DialogResult ret = openFileDialog2.ShowDialog();
            if (DialogResult.OK == ret)
            {
                string strFileName = openFileDialog2.FileName;
                string strExt = Path.GetExtension(strFileName).ToLower(CultureInfo.CurrentCulture);
                switch (strExt)
                {
                    case ".ipx":
                    case ".ipx2":
                        DoClone(strFileName);
                        break;
                    case ".ipxsc":
                        DoDatabaseForm(true, strFileName);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// The five report items share this handler; the clicked item's text, such as "by Serial
        /// Number", tells FormReport which report to build.
        /// </summary>
        private void menuItemReport_Click(object sender, System.EventArgs e)
        {
            MenuItem menu = (MenuItem)sender;

            if (m_CurrentForm != null)
                m_CurrentForm.Dispose();

            FormReport form = new FormReport(menu.Text);
            form.StatusTextChange += new FormReport.StatusTextChangeHandler(StatusTextChange);
            m_CurrentForm = form;
            form.ShowDialog();
        }

        private void menuItemCrossRef_Click(object sender, System.EventArgs e)
        {
            FormCrossRefImport form = new FormCrossRefImport();
            form.ShowDialog();
        }

        /// <summary>
        /// Builds the database connection string and reads the RegisteredVersion row before the
        /// form shows; any failure is traced, leaving the version empty so registration is asked
        /// again. The clone control's events are subscribed last, outside the try, so they are
        /// hooked even when the database fails.
        /// </summary>
        private void MainForm_Load(object sender, System.EventArgs e)
        {
            try
            {

                //-- Startup the Database Connection
                string strDBPath = m_RegSettings.DBPath;

                // List of connection variable; Do not change;
                //
                string strDBPassword="\"\"";
                string strDBName = "SenSorS";
                // Quoted so an install path with spaces stays one value inside the connection
                // string.
                string strDBUserOptName = "\"" + m_RegSettings.InstallDir + "MySystem.mdw\"";

                // The placeholders take the four values above in order: {0} user password, {1}
                // data source path, {2} system database path, {3} database password.
                string strConnection = String.Format(@"Provider=Microsoft.Jet.OLEDB.4.0;Password={0};User ID=Admin;Data Source={1};Mode=Share Deny None;Extended Properties=""""" +
                    ";Jet OLEDB:System database={2}" +
                    ";Jet OLEDB:Registry Path=\"\"" +
                    ";Jet OLEDB:Database Password=\"{3}\"" +
                    ";Jet OLEDB:Engine Type=4" +
                    ";Jet OLEDB:Database Locking Mode=0" +
                    ";Jet OLEDB:Global Partial Bulk Ops=2" +
                    ";Jet OLEDB:Global Bulk Transactions=1" +
                    ";Jet OLEDB:New Database Password=\"\"" +
                    ";Jet OLEDB:Create System Database=False" +
                    ";Jet OLEDB:Encrypt Database=False" +
                    ";Jet OLEDB:Don't Copy Locale on Compact=False" +
                    ";Jet OLEDB:Compact Without Replica Repair=False" +
                    ";Jet OLEDB:SFP=False"
                    , strDBPassword, strDBPath, strDBUserOptName, strDBName);

                // Replaces the connection string loaded from resources in InitializeComponent;
                // both adapters' commands share this connection.
                oleDbConnection1.ConnectionString = strConnection;

                // -= Check the RegisteredVersion
                DataSetConfiguration.TBL_ConfigurationRow configRow = null;
                oleDbConnection1.Open();
                oleDbDataAdapterConfiguration.Fill(dataSetConfiguration1);
                configRow = dataSetConfiguration1.TBL_Configuration.FindByConfigName("RegisteredVersion");
                if (configRow != null)
                {
                    m_RegisteredVersion = configRow.ConfigValue;
                }
                oleDbConnection1.Close();
            }
            catch (System.Exception exc)
            {
                Trace.WriteLine("MainForm load 1", exc.Message);
            }

            ucClone1.StatusTextChange += new UCClone.StatusTextChangeHandler(StatusTextChange);
            ucClone1.UILock += new UCClone.UILockHandler(form_UILock);
        }

        private void UpdateRegisteredVersion(bool bSkipped)
        {
            try
            {
                string strConfigValue = Application.ProductVersion;
                if (bSkipped)
                    strConfigValue += " skipped";
                
                DataSetConfiguration.TBL_ConfigurationRow configRow = null;
                oleDbConnection1.Open();
                oleDbDataAdapterConfiguration.Fill(dataSetConfiguration1);
                configRow = dataSetConfiguration1.TBL_Configuration.FindByConfigName("RegisteredVersion");
                if (configRow == null)
                    dataSetConfiguration1.TBL_Configuration.AddTBL_ConfigurationRow("RegisteredVersion", strConfigValue);
                else
                    configRow.ConfigValue = strConfigValue;

                oleDbDataAdapterConfiguration.Update(dataSetConfiguration1);
                oleDbConnection1.Close();

                m_RegisteredVersion = strConfigValue;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores the version as registered, then writes strData to every port's frammer whose
        /// RegistrationData differs, skipping ones that already match.
        /// </summary>
        private void form_RegistrationComplete(string strData)
        {
            UpdateRegisteredVersion(false);

            foreach (SelreRo.Port item  in m_COMPorts )
            {
                Frammer tp = item.DeviceFrammer;
                string strNow = tp.RegistrationData;
                if (strNow != strData)
                    tp.RegistrationData = strData;
            }
        }

        /// <summary>
        /// IsStarted true disables every top-level menu and shows the wait cursor; false enables
        /// them again and clears m_CloneTray, so the next tray button press can start an automatic
        /// clone.
        /// </summary>
        private void form_UILock(bool IsStarted)
        {
            bool iToggle = false;
            if (IsStarted)
            {
                iToggle = false;
                Cursor.Current = Cursors.WaitCursor;
            }
            else
            {
                iToggle = true;
                m_CloneTray = 0;
                Cursor.Current = Cursors.Default;
            }
            menuItemFile.Enabled = iToggle;
            menuItemHelp.Enabled = iToggle;
            menuItemPrg.Enabled = iToggle;
            menuItemTools.Enabled = iToggle;
            menuItemView.Enabled = iToggle;
            menuItemSuperUser.Enabled = iToggle;
        }

        /// <summary>
        /// Sets each port panel's tooltip to its frammer's command success rate with two decimals,
        /// so 97.5 reads "Cmd succss rate:97.50%"; ports without a panel are skipped, and a null
        /// reference on one port is ignored so the others still update.
        /// </summary>
        private void statusBar1_MouseHover(object sender, System.EventArgs e)
        {
            int iFrammer;
            int iStatusPanel;
            StatusBarPanel panel;
            string strSuccessRate;

            foreach (SelreRo.Port item in m_COMPorts)
            {
                try
                {
                    Frammer tp = item.DeviceFrammer;
                    if (tp != null)
                    {
                        iFrammer = m_statusPanels.IndexOfKey((int)tp.PortID); //-[Exception Handling]
                        if (iFrammer >= 0)
                        {
                            iStatusPanel = (int)m_statusPanels[(int)tp.PortID];
                            panel = statusBar1.Panels[iStatusPanel];
                            strSuccessRate = String.Format("Cmd succss rate:{0:F2}%", tp.SensorCommandSuccessRate);
                            panel.ToolTipText = strSuccessRate;
                        }
                    }
                }
                catch (System.NullReferenceException)
                {
                }
            }
        }

        private void form_DoFormDiagnostic(bool isFromMain)
        {
            DoDiagForm();
        }

        private void menuItemPrgDiagnostics_Click(object sender, System.EventArgs e)
        {
            DoDiagForm();
        }

        /// <summary>
        /// The timer is turned off first, so it fires once and its modal dialogs cannot cause
        /// another tick; the registration check, reader install offer, RP1 message and tips follow
        /// in that order.
        /// </summary>
        private void timerShowTips_Tick(object sender, System.EventArgs e)
        {
            timerShowTips.Enabled = false;
            if (m_ShuttingDown == false)
            {
                CheckRegistration(sender, e);

                if (m_RegSettings.ShowAdobeInstall)
                {
                    // Looks for the reader's app-paths entry; when found, the install offer is
                    // turned off for good.
                    RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"software\microsoft\windows\currentversion\app paths\AcroRd32.exe", false);
                    if (rk != null)
                    {
                        m_RegSettings.LoadSettings();
                        m_RegSettings.ShowAdobeInstall = false;
                        m_RegSettings.SaveSettings();

                        rk.Close();
                    }
                    else
                    {
                        Form_InstallAdobeReader formAR = new Form_InstallAdobeReader();
                        DialogResult rslt = formAR.ShowDialog();

                        switch (rslt)
                        {
                            // Runs the installer only when the install folder's subfolder holds
                            // exactly one executable; with none or several, nothing starts. A
                            // start error is shown in a message box.
                            case DialogResult.OK:           // Run the bundled installer
                                string strDest = Path.Combine(m_RegSettings.InstallDir, "AdobeReader");

                                DirectoryInfo d1 = new DirectoryInfo(strDest);
                                if (d1.Exists == true)
                                {
                                    FileInfo[] finfo2 = d1.GetFiles("*.exe");
                                    if (finfo2.Length == 1)
                                    {
                                        strDest = finfo2[0].FullName;
                                        try
                                        {
                                            System.Diagnostics.Process.Start(strDest);
                                        }
                                        catch (SystemException Ex)
                                        {
                                            MessageBox.Show(Ex.Message);
                                        }
                                    }
                                }
                                break;
                            // No stops the offer for good; any other result leaves it on, so it is
                            // offered again next start.
                            case DialogResult.No:           // No and don't ask again
                                m_RegSettings.LoadSettings();
                                m_RegSettings.ShowAdobeInstall = false;
                                m_RegSettings.SaveSettings();
                                break;
                            default:
                                break;
                        }
                    }
                }

                if (m_RegSettings.ShowRP1Msg)
                {
                    FormRP1Message formRP1 = new FormRP1Message();
                    DialogResult ret = formRP1.ShowDialog();
                    // Only a No answer turns the message off; any other answer shows it again next
                    // start.
                    if (DialogResult.No == ret)
                    {
                        m_RegSettings.LoadSettings();
                        m_RegSettings.ShowRP1Msg = false;
                        m_RegSettings.SaveSettings();
                    }
                }

                if (m_RegSettings.ShowTips)
                {
                    FormTips formTips;

                    // The multiple-programmer tip is used when more than one port was scanned
                    // during the first ten startups; the count includes every scanned port, with
                    // or without a device.
                    if (m_COMPorts.Count > 1 && m_RegSettings.TPSStartupCount < 10)
                    {
                        formTips = new FormTips(1);   // Show tip about multiple programmers
                    }
                    else
                        formTips = new FormTips();

                    formTips.ShowTips = m_RegSettings.ShowTips;
                    formTips.ShowDialog();

                    // Settings are reloaded before the tips choice is written, so values saved by
                    // the earlier dialogs are not overwritten.
                    m_RegSettings.LoadSettings();
                    m_RegSettings.ShowTips = formTips.ShowTips;
                    m_RegSettings.SaveSettings();
                }
            }

        }

        /// <summary>
        /// Selecting tab 1 raises tabControl1_SelectedIndexChanged, which applies the supervisor
        /// mode to the sensor selection group.
        /// </summary>
        private void buttonConfigure_Click(object sender, System.EventArgs e)
        {
            tabControl1.SelectedIndex = 1;
        }

        private void buttonClone_Click(object sender, System.EventArgs e)
        {
            tabControl1.SelectedIndex = 2;
            // Lets the tab switch and its handlers finish before a pending tray request is passed
            // to the clone control.
            Application.DoEvents();
            if (m_CloneTray != 0)
            {
                ucClone1.CloneTray = m_CloneTray;
            }
        }

        private void buttonTeach_Click(object sender, System.EventArgs e)
        {
            tabControl1.SelectedIndex = 3;
        }

        private void buttonQuickSets_Click(object sender, System.EventArgs e)
        {
            DisplayQuickSetsForm();
        }

        /// <summary>
        /// Each time the Configure list becomes visible it is rebuilt and all setting controls are
        /// disabled until a sensor loads; only supervisors may pick a sensor.
        /// </summary>
        private void comboBoxSensor_VisibleChanged(object sender, EventArgs e)
        {
            if (comboBoxConfigureSensor.Visible)
            {
                BuildSensorList(comboBoxConfigureSensor, false);
                groupBoxSensorSelect.Enabled = g_ModeSupervisor;
                groupBoxTeach.Visible = false;
                groupBoxTeachWizard.Visible = false;
                ucOutputType1.Enabled = false;
                ucOutputMode1.Enabled = false;
                ucRange1.Enabled = false;
                ucResponeTime1.Enabled = false;
                ucOutputOnOffDelay1.Enabled = false;
                ucOverUnderSpeed1.Enabled = false;
                groupBoxProgramSensor.Enabled = false;
            }
        }

        /// <summary>
        /// Skipped while the list is open, so items are not cleared under the user. Each entry is
        /// PortDescription + SensorTypeDescription(), the same text the selection handlers match.
        /// Index 0 is a placeholder: "Select..." when a listed port has a linked sensor, otherwise
        /// "Waiting for link..."; two ports with one linked give "Select...", then the two entries.
        /// </summary>
        protected void BuildSensorList(ComboBox comboBox, bool remoteProgrammingDevicesOnly)
        {

            if (!comboBox.DroppedDown)
            {
                int Toggle = 0;
                comboBox.Items.Clear();

                foreach (SensorPort item in m_SensorPorts)
                {
                    if (remoteProgrammingDevicesOnly)
                    {
                        // The Teach list passes true, which keeps only Rp1 and Rp2 devices.
                        if (item.DeviceType != EDevice.Rp1 && item.DeviceType != EDevice.Rp2) continue;
                    }
                    comboBox.Items.Add(item.PortDescription + item.SensorTypeDescription());
                    if (item.IsSensorLinked)
                    {
                        Toggle += 1;
                    }
                }

                if (Toggle > 0)
                {
                    comboBox.Items.Insert(0, "Select...");
                }
                else
                {
                    comboBox.Items.Insert(0, "Waiting for link...");
                }
                // Resetting to the placeholder raises SelectedIndexChanged when the index changes,
                // which clears m_SensorPort on the Configure list.
                comboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Clears the selection, then finds the port whose entry text matches; an unlinked match
        /// stays null and is not loaded. Placeholder or no match disables programming and refresh;
        /// a linked match loads its data, and the program group is enabled by
        /// UserControlConfigureComplete after a successful load.
        /// </summary>
        private void comboBoxSensor_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            m_SensorPort = null;
            foreach (SensorPort item in m_SensorPorts)
            {
                if (comboBoxConfigureSensor.Text == (item.PortDescription + item.SensorTypeDescription()))
                {
                    if (!item.IsSensorLinked)
                    {
                        break;
                    }
                    else
                        m_SensorPort = item;

                    LoadSelectedSensorData();
                    break;
                }
            }
            if (comboBoxConfigureSensor.SelectedIndex < 1)
            {
                groupBoxProgramSensor.Enabled = false;
                buttonRefresh.Enabled = false;
            }
            else if (comboBoxConfigureSensor.SelectedIndex > 0 && m_SensorPort == null)
            {
                StatusTextChange("Please connect a sensor to the programming device or wait for the sensor to connect.");
                groupBoxProgramSensor.Enabled = false;
                buttonRefresh.Enabled = false;
            }
            else
            {
                // This is enabled after the sensor data is loaded
                buttonRefresh.Enabled = true;
            }
        }

        /// <summary>
        /// Disables the tabs while the sensor map loads in config mode. Result 0 gives the sensor
        /// port to each configure control and enables them; 3 shows a message and turns the tray
        /// LED red; anything else sets error text and a red LED. It returns true only for 0; an
        /// exception, including a null m_SensorPort, is logged and returns false.
        /// </summary>
        protected bool LoadSelectedSensorData()
        {
            bool retVal = false;

            StatusTextChange(CyneNo.ResString(118));
            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            tabControl1.Enabled = false;

            try
            {
                switch (m_SensorPort.LoadSensorMap(BralaVex.EModes.eCONFIG))
                {
                    case 0:         // Success
                        string strTest = ucOutputMode1.Name;
                        // Each configure control gets the selected port here, before
                        // UserControlConfigureComplete reads their ControlEnabled values.
                        ucOutputMode1.Sensorport = m_SensorPort;
                        strTest = ucResponeTime1.Name;
                        ucResponeTime1.Sensorport = m_SensorPort;
                        strTest = ucOutputType1.Name;
                        ucOutputType1.Sensorport = m_SensorPort;
                        strTest = ucOutputOnOffDelay1.Name;
                        ucOutputOnOffDelay1.Sensorport = m_SensorPort;
                        strTest = ucOverUnderSpeed1.Name;
                        ucOverUnderSpeed1.Sensorport = m_SensorPort;
                        strTest = ucRange1.Name;
                        ucRange1.Sensorport = m_SensorPort;
                        UserControlConfigureComplete(0);
                        StatusTextChange(m_strReady);
                        retVal = true;
                        break;
                    case 3:
                        Class_Source.MessageBoxEx.Show(this, CyneNo.ResString(510), "Clone");
                        m_SensorPort.TrayLedControl(BralaVex.ELedMode.Red);
                        break;
                    default:        // Error or busy
                        StatusTextChange(CyneNo.ResString(511));
                        if (m_SensorPort != null)
                            m_SensorPort.TrayLedControl(BralaVex.ELedMode.Red);
                        break;
                }
            }
            catch (System.Exception exc)
            {
                Debug.WriteLine(exc.Message);
            }

            Cursor.Current = current;
            tabControl1.Enabled = true;

            return retVal;
        }

        /// <summary>
        /// Forgets the sensor, disables the configure controls, and puts both lists back on their
        /// placeholders, which raises their selection handlers again.
        /// </summary>
        private void DeSelectSensor()
        {
            m_SensorPort = null;
            try
            {
                UserControlConfigureComplete(1);
            }
            catch (System.Exception exc)
            {
                Debug.WriteLine(exc.Message);
            }
            if (comboBoxConfigureSensor.SelectedIndex > -1)
            {
                comboBoxConfigureSensor.SelectedIndex = 0;
            }
            if (comboBoxTeabriroMexs.SelectedIndex > -1)
            {
                comboBoxTeabriroMexs.SelectedIndex = 0;
            }
        }

        //---------------------------------------------------------------------
        //-
        //---------------------------------------------------------------------
        protected void UserControlConfigureComplete(int type)
        {
            // Bit 0 of type chooses the action: 0 enables controls, 1 disables them. Each flow
            // panel child whose name starts with "uc" is cast to ucBase, so such a name must
            // belong to one. The program group is enabled only when enabling and some control
            // reports ControlEnabled; restore defaults follows the sensor's FactoryRestore command
            // only when a sensor is set.
            if (!Disposing)
            {
                bool bConfigEnbled = false, bControlEnable = (type & 0x01) == 0x00;

                foreach ( Control ctl in flowLayoutPanelConfigure.Controls) 
                {
                    if (ctl.Name.StartsWith("uc"))
                    {
                        ctl.Enabled = bControlEnable;
                        TrayProgrammer.Controls.ucBase uc = (TrayProgrammer.Controls.ucBase)ctl;
                        if (uc.ControlEnabled)
                            bConfigEnbled = true;
                    }
                }

                // Only if the sensor is capable of handling a restore.
                if (bConfigEnbled)
                    if (bControlEnable && m_SensorPort != null)
                        buttonRestoreFactoryDefaults.Enabled = (bool)m_SensorPort.Sensor.CommandAvailable(ESensorCMD.FactoryRestore);


                // Only if the sensor has configurable controls
                groupBoxProgramSensor.Enabled = ((bool)bConfigEnbled == false) ? false : bControlEnable;
            }
        }

        //---------------------------------------------------------------------
        //-
        //---------------------------------------------------------------------
        private void comboBoxConfigureSensor_Click(object sender, EventArgs e)
        {
            // Rebuilt on each click so the list reflects link changes since it was last shown.
            BuildSensorList(comboBoxConfigureSensor, false);
        }

        //---------------------------------------------------------------------
        //-
        //---------------------------------------------------------------------
        private void menuItemAdvancedData_Click(object sender, System.EventArgs e)
        {
            // Opens diagnostics when the main panel shows or when another kind of dialog is
            // tracked; afterwards the Configure and Teach selections are cleared, so the sensor
            // has to be loaded again.
            if (panelMain.Visible ||
                (m_CurrentForm != null &&
                    "FormDiagnostics" != m_CurrentForm.Name))
            {
                if (m_CurrentForm != null)
                    m_CurrentForm.Dispose();

                FormDiagnostics form = new FormDiagnostics(m_SensorPorts);
                form.Closed += new System.EventHandler(ShowMainPanel);
                form.StatusTextChange +=new FormDiagnostics.StatusTextChangeHandler(StatusTextChange);
                form.UILock += new FormDiagnostics.UILockHandler(form_UILock);
                m_CurrentForm = form;
                form.ShowDialog();
                DeSelectSensor();
            }
        }

        //---------------------------------------------------------------------
        //-
        //---------------------------------------------------------------------
        private void buttonProgram_Click(object sender, System.EventArgs e)
        {
            // Repeats while the user picks Retry. One pass saves the configuration, converts range
            // to counts when the range changed and the sensor supports it, fills the result
            // display, flashes the sensor, and shows the display only after a successful flash; a
            // failed save or flash offers Retry or Cancel.
            bool bRetry;

            do
            {
                bRetry = false;
                if (m_SensorPort != null && m_SensorPort.SensorMap != null)
                {
                    StatusTextChange(CyneNo.ResString(124));
                    Cursor prevCursor = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;

                    if (m_SensorPort.SaveSensorConfiguration())
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        // A failed range conversion only sets status text; flashing still goes
                        // ahead.
                        if (m_SensorPort.Sensor.RangeChanged)
                        {
                            if (m_SensorPort.Sensor.CommandAvailable(ESensorCMD.CalcRangeFromCount))
                                if (!m_SensorPort.ConvertRangeToCounts())
                                {
                                    string strErrMessage = CyneNo.ResString(505);
                                    StatusTextChange(strErrMessage);
                                }
                        }

                        try
                        {
                            FormDisplayConfiguration fDisp = new FormDisplayConfiguration(m_SensorPort);
                            fDisp.SaveToDatabase += new FormDisplayConfiguration.SaveToDatabaseHandler(FormSaveToDatabase);
                            fDisp.PrintLabel += new FormDisplayConfiguration.PrintLabelHandler(DoFormPrintLabel);
                            Cursor.Current = Cursors.WaitCursor;
                            // The display is filled before the flash, so it shows the values that
                            // were sent.
                            fDisp.FillData(CyneNo.ResString(125), m_SensorPort.SensorMap);

                            if (m_SensorPort.Flash())
                            {
                                fDisp.ShowDialog(this);
                            }
                            else
                            {
                                // Retry the message...
                                DialogResult result = TrayProgrammer.Class_Source.MessageBoxEx.Show(this, CyneNo.ResString(513), "Program", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                                if (DialogResult.Retry == result)
                                    bRetry = true;
                            }
                        }
                        catch (System.NullReferenceException)
                        {
                            // A null reference anywhere in the display or flash steps ends this
                            // pass with a status message instead of an exception.
                            StatusTextChange(CyneNo.ResString(507));
                        }
                    }
                    else
                    {
                        // Retry the message...
                        DialogResult result = TrayProgrammer.Class_Source.MessageBoxEx.Show(this, CyneNo.ResString(514), "Program", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                        if (DialogResult.Retry == result)
                            bRetry = true;
                    }

                    Cursor.Current = prevCursor;
                }
                else
                    TrayProgrammer.Class_Source.MessageBoxEx.Show(this, CyneNo.ResString(515), "Program", MessageBoxButtons.OK, MessageBoxIcon.Information);
            } while (bRetry);
            StatusTextChange(m_strReady);
        }

        /// <summary>
        /// Result 2 shows an error, 1 a warning, 0 success; on success a device other than Tp1 gets
        /// an extra warning and the sensor is deselected so its data must be loaded again. Any
        /// other result shows nothing.
        /// </summary>
        private void buttonRestoreFactoryDefaults_Click(object sender, EventArgs e)
        {
            Cursor prevCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            StatusTextChange(CyneNo.ResString(124));
            bool PortType = EDevice.Tp1 == m_SensorPort.Frammer.DeviceType ? false : true;
            int rsp = m_SensorPort.RestoreFactoryDefaults();
            string strTitle = "Program Sensor";
            switch (rsp)
            {
                case 2:
                    Class_Source.MessageBoxEx.Show(this, CyneNo.ResString(517), strTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                case 1:
                    Class_Source.MessageBoxEx.Show(this, CyneNo.ResString(518), strTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case 0:
                    Class_Source.MessageBoxEx.Show(this, CyneNo.ResString(128), strTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    if (PortType == true)
                    {
                        Class_Source.MessageBoxEx.Show(this, CyneNo.ResString(169), strTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    DeSelectSensor();
                    break;
            }
            Cursor.Current = prevCursor;
            StatusTextChange(m_strReady);
        }

        private void buttonPrintLabel_Click(object sender, EventArgs e)
        {
            DoFormPrintLabel(m_SensorPort);
        }

        /// <summary>
        /// Leaving Teach disables the teach group and hides the running wizard control without
        /// clearing m_TeachCtl; leaving Clone resets the clone control; entering Configure or Teach
        /// applies the supervisor mode to the sensor selection group.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex != 3)
            {
                groupBoxTeach.Enabled = false;
                if (m_TeachCtl != null)
                {
                    m_TeachCtl.Enabled = false;
                    m_TeachCtl.Visible = false;
                }
            }
            if (tabControl1.SelectedIndex != 2)
            {
                ucClone1.Reset(sender, e);
            }
            switch(tabControl1.SelectedIndex)
            {
                case 1:
                    groupBoxSensorSelect.Enabled = g_ModeSupervisor;
                    break;
                case 3:
                    groupBoxTeabriroMexSelect.Enabled = g_ModeSupervisor;
                    break;
                default:
                    break;
            }
        }

        private void menuItemToolsDatabase_Click(object sender, System.EventArgs e)
        {
            DoDatabaseForm(true, "");
        }

        /// <summary>
        /// All five teach wizards funnel their start and end notices into ctl_ucTeachmode.
        /// </summary>
        private void ucTeachSensingRangeAndHysteresis1_ucTeachMode(object sender, bool InTeachMODE)
        {
            ctl_ucTeachmode(sender, InTeachMODE);
        }
        private void ucTeachPositionSensing1_ucTeachMode(object sender, bool InTeachMODE)
        {
            ctl_ucTeachmode(sender, InTeachMODE);
        }
        private void ucTeachBandSensing1_ucTeachMode(object sender, bool InTeachMODE)
        {
            ctl_ucTeachmode(sender, InTeachMODE);
        }
        private void ucTeachBackgroundRejection1_ucTeachMode(object sender, bool InTeachMODE)
        {
            ctl_ucTeachmode(sender, InTeachMODE);
        }
        private void ucRecalibrateMaxRange1_ucTeachMode(object sender, bool InTeachMODE)
        {
            ctl_ucTeachmode(sender, InTeachMODE);
        }

        /// <summary>
        /// An end notice (false) hides the sending wizard, clears m_TeachCtl, unlocks sensor
        /// selection, hides the teach groups and rebuilds the remote-programmer list; the last line
        /// then shows the wizard box only while a teach runs.
        /// </summary>
        private void ctl_ucTeachmode(object sender, bool InTeachmode)
        {
            if (!InTeachmode)
            {
                    m_TeachCtl = (TrayProgrammer.Controls.ucBase)sender;
                    m_TeachCtl.Enabled = false;
                    m_TeachCtl.Visible = false;
                    m_TeachCtl = null;
                    groupBoxTeabriroMexSelect.Enabled = true;
                    groupBoxTeach.Visible =  false;
                    groupBoxTeachWizard.Visible = false;
                    BuildSensorList(comboBoxTeabriroMexs,true);
            }
            groupBoxTeachWizard.Visible = InTeachmode;
        }

        /// <summary>
        /// Each teach button opens its own wizard control for the selected sensor through
        /// DoTeachControl.
        /// </summary>
        private void buttonTeachSensingRange_Click(object sender, EventArgs e)
        {
            DoTeachControl(ucTeachSensingRangeAndHysteresis1);
        }
        private void buttonteachPositionSensing_Click(object sender, EventArgs e)
        {
            DoTeachControl(ucTeachPositionSensing1); 
        }
        private void buttonTeachBandSensing_Click(object sender, EventArgs e)
        {
            DoTeachControl(ucTeachBandSensing1);
        }
        private void buttonTeachBackgroundRejection_Click(object sender, EventArgs e)
        {
            DoTeachControl(ucTeachBackgroundRejection1);
        }
        private void buttonTeachRecalibrateMaxRange_Click(object sender, EventArgs e)
        {
            DoTeachControl(ucRecalibrateMaxRange1); 
        }

        private void comboBoxTeabriroMexs_VisibleChanged(object sender, EventArgs e)
        {
            if (comboBoxTeabriroMexs.Visible)
            {
                // The Teach list keeps only remote programmers; teach buttons stay disabled until
                // a sensor loads.
                BuildSensorList(comboBoxTeabriroMexs, true);
                groupBoxTeabriroMexSelect.Enabled = true; // always allow to change sensors
                groupBoxTeach.Enabled = false;
            }
        }

        /// <summary>
        /// There is no linked check here; the teach buttons show and enable only when
        /// LoadSelectedSensorData reports success for the matched port.
        /// </summary>
        private void comboBoxTeabriroMexs_SelectedIndexChanged(object sender, EventArgs e)
        {
            groupBoxTeach.Enabled = false;
            foreach (BriroMexPort.SensorPort item in m_SensorPorts)
            {
                if (comboBoxTeabriroMexs.Text == (item.PortDescription + item.SensorTypeDescription()))
                {
                    m_SensorPort = item;

                    groupBoxTeach.Enabled = groupBoxTeach.Visible = LoadSelectedSensorData();
                    break;
                }
            }
        }

        /// <summary>
        /// Enter, Click and DropDown all rebuild the lists, so each reflects link changes at the
        /// moment the user reaches it.
        /// </summary>
        private void comboBoxTeabriroMexs_Enter(object sender, EventArgs e)
        {
            BuildSensorList(comboBoxTeabriroMexs, true);
        }

        private void comboBoxConfigureSensor_Enter(object sender, EventArgs e)
        {
            BuildSensorList(comboBoxConfigureSensor, false);
        }

        private void comboBoxTeabriroMexs_Click(object sender, EventArgs e)
        {
            BuildSensorList(comboBoxTeabriroMexs, true);
        }

        private void comboBoxConfigureSensor_DropDown(object sender, EventArgs e)
        {
            BuildSensorList(comboBoxConfigureSensor, false);
        }

        private void comboBoxTeabriroMexs_DropDown(object sender, EventArgs e)
        {
            BuildSensorList(comboBoxTeabriroMexs, true);
        }

        /// <summary>
        /// Shows the test control dialog modally; it is not tracked in m_CurrentForm.
        /// </summary>
        private void menuItemTestControl_Click(object sender, EventArgs e)
        {
            Form_TestControl form = new Form_TestControl();
            form.Enabled = true;
            form.ShowDialog();
        }

        //----------------------------------------------------------------------------
        //-
        //----------------------------------------------------------------------------
        internal bool StatusProgressChange(object sender, StatusProgressEventArgs e)
        {
            // Max 0 means the operation ended: a visible bar is stepped to its maximum with
            // repaints, held for 0.5 s, then hidden. Otherwise the bar shows the range, and Now is
            // clamped into it, so Min 0, Max 50, Now 60 shows 50. Errors are swallowed and the
            // result is always false.
            try
            {
                // complete the bar.
                if ((progressBar1.Visible) && (e.Max == 0))
                {
                    while (progressBar1.Value < progressBar1.Maximum)
                    {
                        progressBar1.Value += 1;
                        progressBar1.Refresh();
                    }
                    Thread.Sleep(500);
                }

                progressBar1.Visible = (e.Max != 0);
                progressBar1.Minimum = e.Min;
                progressBar1.Maximum = e.Max;
                progressBar1.Value = e.Now < e.Min ? e.Min : (e.Now > e.Max ? e.Max : e.Now);
            }
            catch (System.Exception)
            {
            }
            return false;
        }

        //----------------------------------------------------------------------------
        //-
        //----------------------------------------------------------------------------
        internal void DeviceStatusChange(int PortID, byte item, byte val)
        {
            // Raised from the frammer's status timer thread; the clone it may start shows forms.
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the same call on the UI thread and returns at once, so the
                // frammer's timer thread never waits on the UI.
                this.BeginInvoke(new Frammer.DeviceStatusChangeHandler(DeviceStatusChange), new object[] { PortID, item, val });
                return;
            }
            // Only bit 0 of val is examined, and only for status item 4 (Tp1) and item 1 (the
            // Tp1S tray button). Every other item and bit pattern is ignored.
            switch ((BralaVex.EDevice)item)
            {
                case BralaVex.EDevice.Tp1:
                    if ((val & 0x01) == 0x01)
                    {
                        // Mode 3 puts the error icon on the port's panel.
                        StatusComChange(PortID, 3);
                        StatusTextChange(CyneNo.ResString(171));
                    }
                    break;
                case (BralaVex.EDevice)1:
                    if ((val & 0x01) == 0x01)
                    {
                        //-- auto clone mode activate
                        if (m_RegSettings.ButtonMode != 0)
                        {
                            // A second press from the same tray is ignored until
                            // form_UILock(false) sets m_CloneTray back to 0.
                            if (m_CloneTray != PortID)
                            {
                                StatusTextChange(CyneNo.ResString(168));
                                m_CloneTray = PortID;

                                // Clicking the Clone menu item runs buttonClone_Click, which
                                // selects the clone tab and passes m_CloneTray to the clone
                                // control.
                                menuItemPrgClone.PerformClick();
                            }
                        }
                        else
                        {
                            StatusTextChange(CyneNo.ResString(170));
                            foreach (BriroMexPort.SensorPort item2 in m_SensorPorts)
                            {
                                if (item2.Frammer.PortID == PortID)
                                {
                                    // With automatic clone off, the press only turns the LED off
                                    // on the first sensor port whose frammer has this port ID.
                                    item2.Frammer.TrayLedControl(0);
                                    break;
                                }
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Marshals to the UI thread, then sets the icon for modes 0 to 3 (dead, send, receive,
        /// errors) on the port's panel; a port with no panel is ignored, and any other mode raises
        /// a trace assertion.
        /// </summary>
        internal void StatusComChange(int portId, int mode)
        {
            try
            {
                int index;
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new StatusComChangeDelegate(StatusComChange), new object[] { portId, mode });
                }
                else
                {
                    //-[Exception Handling]
                    index = m_statusPanels.IndexOfKey(portId);
                    if (index >= 0)
                    {
                        int nItem = (int)m_statusPanels[portId];
                        if (nItem > -1)
                        {
                            StatusBarPanel item = statusBar1.Panels[nItem];

                            switch (mode)
                            {
                                case 0:
                                    item.Icon = m_IconDead;
                                    break;
                                case 1:
                                    item.Icon = m_IconSend;
                                    break;
                                case 2:
                                    item.Icon = m_IconRecv;
                                    break;
                                case 3:
                                    item.Icon = m_IconErrs;
                                    break;
                                default:
                                    Trace.Assert(false, "Error", "Unknown value!" + mode.ToString());
                                    break;
                            }
                        }
                    }
                }

            }
            catch (System.ArgumentOutOfRangeException exc)
            {
                Trace.WriteLine(exc.Message);
            }
        }

        /// <summary>
        /// Forwards port scan messages to the splash screen while it exists; after that they are
        /// dropped.
        /// </summary>
        private void m_COMPorts_StatusTextChange(string status)
        {
            if (m_FormSplash != null)
                m_FormSplash.Status(status);
        }

        protected void StatusTextChange(string status)
        {
            statusBarPanelStatus.Text = status;
        }

        //---------------------------------------------------------------------
        //-
        //---------------------------------------------------------------------
        private void sp_SensorDataChange(SensorPort sensorPort, EMemoryID memoryId)
        {
            // When any of the four reset flags changes, flag 1's RST0 becomes true when its RST1
            // or RST4 raw value is "True", and likewise for flag 2; with RST1 "False" and RST4
            // "True", RST0 becomes true.
            if (EMemoryID.TIMEFLAG1RST1 == memoryId ||
                EMemoryID.TIMEFLAG2RST1 == memoryId ||
                EMemoryID.TIMEFLAG1RST4 == memoryId ||
                EMemoryID.TIMEFLAG2RST4 == memoryId)
            {
                bool bRet = false;
                if (!bRet)
                {
                    bRet = ("True" == sensorPort.SensorMap.RawValue(EMemoryID.TIMEFLAG1RST1));
                }
                if (!bRet)
                {
                    bRet = ("True" == sensorPort.SensorMap.RawValue(EMemoryID.TIMEFLAG1RST4));
                }
                sensorPort.SensorMap.Value(EMemoryID.TIMEFLAG1RST0, bRet);

                bRet = false;
                if (!bRet)
                {
                    bRet = ("True" == sensorPort.SensorMap.RawValue(EMemoryID.TIMEFLAG2RST1));
                }
                if (!bRet)
                {
                    bRet = ("True" == sensorPort.SensorMap.RawValue(EMemoryID.TIMEFLAG2RST4));
                }
                sensorPort.SensorMap.Value(EMemoryID.TIMEFLAG2RST0, bRet);
            }
        }

        //---------------------------------------------------------------------
        //-
        //---------------------------------------------------------------------
        internal void SensorPortStatusChange(SensorPort sensorPort)
        {
            // Marshals to the UI thread, plays sound 7 when the sensor disconnected and 6
            // otherwise, refreshes the connection text, then updates the list on the current tab.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new SensorPortStatusChangeDelegate(SensorPortStatusChange), new object[] { sensorPort }); return;
            }

            string strResource = "SensorPortStatusChange(" + sensorPort.DeviceType + sensorPort.SensorType + ")";

            // Sensor Changed State
            RalraNix.Sound.ESoundFile file;
            file = (RalraNix.Sound.ESoundFile)(((byte)sensorPort.SensorType == (byte)ESensor.eDISCONNECTED) ? 7 : 6);
            RalraNix.Sound.Play(file);

            UpdateConnectionStatusText();

            switch (tabControl1.SelectedIndex)
            {
                case 1:
                    // StartsWith matches the selected entry by port alone, whatever sensor type
                    // text follows, so a port losing its sensor clears the selection.
                    if (comboBoxConfigureSensor.Text.StartsWith(sensorPort.PortDescription) && !sensorPort.IsSensorLinked)
                    {
                        DeSelectSensor();
                    }
                    if (comboBoxConfigureSensor.SelectedIndex == 0)
                        BuildSensorList(comboBoxConfigureSensor, false);

                    break; // configure
                case 3:
                    // As on Configure, so that no teach opens on a missing sensor; a running teach
                    // takes the Remote Programmer off the sensor itself, and keeps its selection.
                    if (m_TeachCtl == null && comboBoxTeabriroMexs.Text.StartsWith(sensorPort.PortDescription) && !sensorPort.IsSensorLinked)
                    {
                        DeSelectSensor();
                    }
                    if (comboBoxTeabriroMexs.SelectedIndex == 0)
                        BuildSensorList(comboBoxTeabriroMexs, true);

                    break; // teach
                default:

                    break;
            }
        }

        /// <summary>
        /// Writes one sentence from counts of Tp1 and Rp1 devices and of connected sensors: one
        /// tray programmer with two sensors gives "A Tray Programmer with two sensors is
        /// connected.", and both device kinds with one sensor give "A Tray Programmer and a Remote
        /// Programmer with one sensor are connected." Errors put "..." in the status bar.
        /// </summary>
        private void UpdateConnectionStatusText()
        {
            try
            {
                Font plain = new Font("Tahoma", 8F, FontStyle.Regular);
                richTextBoxConnectionStatus.Font = plain;
                richTextBoxConnectionStatus.ForeColor = Color.Green;
                richTextBoxConnectionStatus.Clear();
                int         nTrayProgs          = 0;
                int         nRemoteProgs        = 0;
                int         nSensors            = 0;

                // Cover the tray programmers and remote programmers.
                foreach (SelreRo.Port item in m_COMPorts)
                {
                    if (item.IsFrammerAttached)
                    {
                        switch (item.DeviceFrammer.DeviceType)
                        {
                            case EDevice.Tp1:
                                ++nTrayProgs;
                                break;
                            case EDevice.Rp1:
                                nRemoteProgs++;
                                break;
                            default:
                                // Other device types add nothing; continue here moves to the next
                                // port.
                                continue;
                        }
                    }
                }

                if (nTrayProgs > 0 || nRemoteProgs > 0)
                {
                    // After Clear the caret sits at the end, so each SelectedText assignment
                    // appends the next piece.
                    richTextBoxConnectionStatus.SelectedText = "A ";

                    if (nTrayProgs > 0)
                    {
                        richTextBoxConnectionStatus.SelectedText = "Tray Programmer";
                    }

                    if (nRemoteProgs > 0)
                    {
                        if (nTrayProgs > 0)
                        {
                            richTextBoxConnectionStatus.SelectedText = " and a ";
                        }
                        richTextBoxConnectionStatus.SelectedText = "Remote Programmer";
                    }

                    // Cover the sensors.
                    foreach (SensorPort item in m_SensorPorts)
                    {
                        // Counts sensors on every listed port, tray or remote, whose type is not
                        // disconnected.
                        if ((byte)item.SensorType != (byte)ESensor.eDISCONNECTED)
                        {
                            ++nSensors;
                        }
                    }
                    if (nSensors > 0)
                    {
                        richTextBoxConnectionStatus.SelectedText = " with ";
                        if (m_htNumberTranslation.Contains(nSensors))
                        {
                            richTextBoxConnectionStatus.SelectedText = (string)m_htNumberTranslation[nSensors];
                            richTextBoxConnectionStatus.SelectedText = " sensor";
                            if (nSensors > 1)
                            {
                                richTextBoxConnectionStatus.SelectedText = "s";
                            }
                        }

                        if (nTrayProgs > 0 && nRemoteProgs > 0)
                        {
                            richTextBoxConnectionStatus.SelectedText = " are";
                        }
                        else
                        {
                            richTextBoxConnectionStatus.SelectedText = " is";
                        }
                        richTextBoxConnectionStatus.SelectedText = " connected.";


                    }
                    else // No sensor but there is a programmer
                    {
                        if (nTrayProgs > 0 && nRemoteProgs > 0)
                        {
                            richTextBoxConnectionStatus.SelectedText = " are";
                        }
                        else
                        {
                            richTextBoxConnectionStatus.SelectedText = " is";
                        }
                        richTextBoxConnectionStatus.SelectedText = " connected. No sensor has been detected.";
                    }
                }
                else // No sensor and no programmer
                {
                    richTextBoxConnectionStatus.SelectedText = "No programming devices have been detected.";
                }
            }
            catch
            {
                StatusTextChange("...");
            }
        }

        //---------------------------------------------------------------------
        //-
        //---------------------------------------------------------------------
        private bool PortScan()
        {
            // Rebuilds everything port-related: clears the sensor list, builds a new port
            // collection from the scan settings and saved speeds, recreates the status panels, and
            // attaches frammers, which refill m_SensorPorts. It returns true when any sensor port
            // was found; retry stays disabled until the scan ends.
            buttonRetryScan.Enabled = false;

            if (m_FormSplash != null)
                m_FormSplash.Status("Scanning COM ports...");

            // Sensor ports from any earlier scan are dropped. AttapeldaTia refills the list.
            m_SensorPorts.Clear();

            m_COMPorts = new CommunicationPortCollection(m_RegSettings.ScanCom, m_RegSettings.ScanCOMData);

            int nFrammerCount = 0;
            StatusBarPanel panel;

            // Clearing all panels and adding the text panel back first keeps it at index 0, so
            // port panels get indexes from 1.
            m_statusPanels.Clear();
            statusBar1.Panels.Clear();

            // set up status panel 1 as the text
            statusBar1.Panels.Add(statusBarPanelStatus);

            // Lets the status bar repaint before the slow per-port checks.
            Application.DoEvents();

            foreach (SelreRo.Port port in m_COMPorts)
            {
                if (m_FormSplash != null)
                    m_FormSplash.Status("Checking COM" + port.PortId + " for programming devices...");

                // add panels per port
                if (port.PortType == 1)
                {
                    panel = new StatusBarPanel();
                    panel.Width = 65;
                    panel.BorderStyle = StatusBarPanelBorderStyle.Sunken;
                    panel.Text = "COM" + port.PortId;

                    nFrammerCount++;
                    int n2 = m_SensorPorts.Count;

                    port.MaxTrayBaud = m_RegSettings.MaxTrayBaud;
                    if (!port.IsFrammerAttached)
                    {
                        if (port.AttapeldaTia(m_SensorPorts))
                        {
                            if (m_FormSplash != null)
                            if (m_SensorPorts.Count > n2)
                                    m_FormSplash.Status("Programming device found on COM" + port.PortId + "...");

                            Sound.Play(Sound.ESoundFile.TPHWLinked);

                            // Image 0 when the frammer has no sensor ports yet, image 1 when it
                            // has at least one.
                            int iImage = port.DeviceFrammer.SensorPorts.Count > 0 ? 1 : 0;
                            panel.Icon = System.Drawing.Icon.FromHandle(((Bitmap)imageListComIcons.Images[iImage]).GetHicon());

                            port.DeviceFrammer.StatusComChange += new Frammer.StatusComChangeHandler(StatusComChange);
                            port.DeviceFrammer.DeviceStatusChange += new Frammer.DeviceStatusChangeHandler(DeviceStatusChange);
                        }
                    }

                    // Panels.Add returns the new index, stored under the port ID; a panel is added
                    // even when no frammer answered.
                    int nItem = statusBar1.Panels.Add(panel);
                    m_statusPanels.Add((int)port.PortId, nItem);
                }
            }
            
            // nFrammerCount counts type 1 ports, not answering devices, so message 526 means no
            // such port was found and 527 means ports exist but no sensor port was added.
            if (m_SensorPorts.Count == 0)
            {
                if (nFrammerCount == 0)
                {
                    Font bold = new Font("Tahoma", 8.0F, FontStyle.Bold);

                    richTextBoxConnectionStatus.Clear();
                    richTextBoxConnectionStatus.SelectionFont = bold;
                    richTextBoxConnectionStatus.ForeColor = Color.Red; 
                    richTextBoxConnectionStatus.SelectedText = CyneNo.ResString(526);
                }
                else
                {
                    Font bold = new Font("Tahoma", 8.0F, FontStyle.Bold);

                    richTextBoxConnectionStatus.Clear();
                    richTextBoxConnectionStatus.SelectionFont = bold;
                    richTextBoxConnectionStatus.ForeColor = Color.Red;
                    richTextBoxConnectionStatus.SelectedText = CyneNo.ResString(527);
                }
                buttonRetryScan.Visible = true;
            }
            else
            {
                // Sensor events are hooked only here, and only for ports found by this scan.
                foreach (SensorPort item in m_SensorPorts)
                {
                    item.SensorPortStatusChange += new SensorPort.SensorPortStatusChangeEventHandler(this.SensorPortStatusChange);
                    item.SensorDataChange += new SensorPort.SensorDataChangeEventHandler(sp_SensorDataChange);
                    item.StatusTextChangeEvent += new SensorPort.StatusTextChangeEventHandler(StatusTextChange);
                    item.StatusProgressChange += new SensorPort.StatusProgressChangeEventHandler(StatusProgressChange);
                }

                buttonRetryScan.Visible = false;
                UpdateConnectionStatusText();
            }
            
            buttonRetryScan.Enabled = true;
            // The clone control reads the same list object, so it sees what later scans add to it.
            ucClone1.SensorPorts = m_SensorPorts;
            return (m_SensorPorts.Count > 0);
        }

        private void ResizeForm(System.Windows.Forms.Form form)
        {
        }

        /// <summary>
        /// Sets the supervisor mode and window position, then counts this start. X and Y both equal
        /// to 1 mean no saved position: a 1920×1080 screen and a 630×480 window give X = 960 − 315
        /// = 645 and Y = 540 − 240 = 300. Size is restored only for a sizable border, and the
        /// designer sets FixedSingle.
        /// </summary>
        private void LoadWindowPosition()
        {
            this.StartPosition = FormStartPosition.Manual;

            m_RegSettings.LoadSettings();
            g_ModeSupervisor = (m_RegSettings.UserMode & 0x0001) != 0x0000;
            ModeUpdate();

            //-- determine the position
            int nPosX = m_RegSettings.WinX;
            int nPosY = m_RegSettings.WinY;
            if ((1 == nPosX) && (1 == nPosY))
            {
                //-- position in the center of the screen...
                Screen scrPrimary = Screen.PrimaryScreen;
                nPosY = scrPrimary.Bounds.Height / 2 - this.Height / 2;
                nPosX = scrPrimary.Bounds.Width / 2 - this.Width / 2;
            }
            this.Left = nPosX;
            this.Top = nPosY;

            if (this.FormBorderStyle == FormBorderStyle.Sizable)
            {
                if (m_RegSettings.WinW > 0)
                    this.Width = m_RegSettings.WinW;
                if (m_RegSettings.WinH > 0)
                    this.Height = m_RegSettings.WinH;
            }

            // The first run is judged before the count is raised, so only the very first start
            // gets true.
            m_FirstRun = (m_RegSettings.TPSStartupCount == 0);
            m_RegSettings.TPSStartupCount += 1;
            m_RegSettings.SaveSettings();
        }

        private void SaveWindowPosition()
        {
            // Only a normal window is saved, so minimized or maximized bounds never become the
            // next start's position.
            if (System.Windows.Forms.FormWindowState.Normal == this.WindowState)
            {
                //Save position
                Point pos = this.DesktopLocation;
                this.m_RegSettings.LoadSettings();
                this.m_RegSettings.WinX = pos.X;
                this.m_RegSettings.WinY = pos.Y;
                this.m_RegSettings.WinW = this.Width;
                this.m_RegSettings.WinH = this.ClientSize.Height;
                this.m_RegSettings.SaveSettings();
            }
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            //-- prevent more than one copy from running
            bool bCreatedNew;
            // The mutex is created already owned, and bCreatedNew is false when another process
            // holds the name; keeping it in a static field holds it until the process ends.
            gM1 = new Mutex(true, "TrayProgrammerMutex", out bCreatedNew);

            if (bCreatedNew)
            {
                string strFileName = "";
                bool bSplash = true;
                for (int i = 0; i < args.Length; i ++)
                {
                    if (args[i] == "NOSPLASH")
                    {
                        bSplash = false;
                    }
                    else if (args[i].ToLower(CultureInfo.CurrentCulture).IndexOf(".ipxsc") > 0)
                    {
                        strFileName = args[i].ToLower(CultureInfo.CurrentCulture);
                    }
                    else if (args[i].ToLower(CultureInfo.CurrentCulture).IndexOf(".ipx") > 0)
                    {
                        strFileName = args[i].ToLower(CultureInfo.CurrentCulture);
                    }
                }
                Application.EnableVisualStyles();
                // The context is kept in gContext because QuitWhenIdle ends the message loop
                // through it.
                gContext = new ApplicationContext(new MainForm(bSplash, strFileName));
                Application.Run(gContext);
            }
            else
            {
                // locate other instance and bring it to frontmost position 
                Process current = Process.GetCurrentProcess();
                // Looks through processes with the same name for one with another ID, while the
                // path test compares this process's assembly location, slashes turned to
                // backslashes, with its own main module file; on a match that window is restored
                // and brought forward, otherwise a warning is shown.
                Process[] processes = Process.GetProcessesByName(current.ProcessName);

                foreach (Process process in processes)
                {
                    if (process.Id != current.Id &&
                        Assembly.GetExecutingAssembly().Location.Replace("/", @"\") ==
                        current.MainModule.FileName)
                    {
                        ShowWindowAsync(process.MainWindowHandle, WS_SHOWNORMAL);
                        SetForegroundWindow(process.MainWindowHandle);

                        //no need to launch new instance
                        return;
                    }
                }
                MessageBox.Show("You may not run multiple instances of the software.", Path.GetFileName(current.MainModule.FileName), MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
        }

        private void form_MenuExport(bool status)
        {
            menuItemFileSave.Enabled = status;
        }
        private delegate void DoCloneDelegate(string file);
        /// <summary>
        /// Switches to the clone tab; a pending tray request takes precedence over the file, and an
        /// empty file name with no request does nothing more.
        /// </summary>
        private void DoClone(string ipx2Filename)
        {
            tabControl1.SelectedIndex = 2;

            if (m_CloneTray != 0)
            {
                ucClone1.CloneTray = m_CloneTray;
            }
            else if (ipx2Filename.Length != 0)
            {
                ucClone1.CloneSourceFile = ipx2Filename;
            }

        }

        private void HelpAbout()
        {
            HelpAbout fAbout = new HelpAbout();
            fAbout.ShowDialog();
            fAbout.Dispose();

        }

        /// <summary>
        /// Opens the PDF with its shell association; a missing file or association is ignored
        /// without a message.
        /// </summary>
        private void HelpContents()
        {
            string strFullname = Path.Combine(m_RegSettings.InstallDir, "P50228.PDF");
            try
            {
                System.Diagnostics.Process.Start(strFullname);
            }
            catch (System.ComponentModel.Win32Exception)
            {
            }
        }

        /// <summary>
        /// From the main window the form is tracked, reports status and restores the main panel on
        /// close; otherwise it is only shown. The wait cursor covers construction, which is given
        /// strRunFile to open.
        /// </summary>
        private void DoDatabaseForm(bool isFromMain, string strRunFile)
        {
            if (isFromMain && m_CurrentForm != null)
                m_CurrentForm.Dispose();

            Cursor prevCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            FormDatabase form = new FormDatabase(strRunFile);
            if (isFromMain)
            {
                form.Closed += new System.EventHandler(ShowMainPanel);
                form.StatusTextChange += new FormDatabase.StatusTextChangeHandler(StatusTextChange);
                m_CurrentForm = form;
            }
            Cursor.Current = prevCursor;
            form.ShowDialog();
        }

        /// <summary>
        /// Gets the whole port collection; progress and status text go to this window's bar, and
        /// from the main window its close restores the panel.
        /// </summary>
        private void DoHardwareForm(bool isFromMain)
        {
            FormHardware form = new FormHardware(m_COMPorts);
            form.StatusProgressChange += new FormHardware.StatusProgressChangeHandler(StatusProgressChange);
            form.StatusTextChange += new FormHardware.StatusTextChangeHandler(StatusTextChange);
            if (isFromMain)
            {
                form.Closed += new System.EventHandler(ShowMainPanel);
            }
            form.ShowDialog();
        }

        /// <summary>
        /// Maintenance mode disables quick sets, configure, diagnostics, the whole Tools menu, the
        /// quick sets and configure tiles, and sensor picking on both tabs; Clone and Teach stay
        /// reachable.
        /// </summary>
        private void ModeUpdate()
        {
            menuItemViewSuper.Checked = g_ModeSupervisor;
            menuItemViewMaint.Checked = !g_ModeSupervisor;
            menuItemQuickSets.Enabled = g_ModeSupervisor;
            menuItemPrgConfigure.Enabled = g_ModeSupervisor;
            menuItemPrgDiagnostics.Enabled = g_ModeSupervisor;
            menuItemTools.Enabled = g_ModeSupervisor;

            pictureBoxQuickSets.Enabled = g_ModeSupervisor;
            pictureBoxConfigure.Enabled = g_ModeSupervisor;

            groupBoxSensorSelect.Enabled = g_ModeSupervisor;
            groupBoxTeabriroMexSelect.Enabled = g_ModeSupervisor;
        }

        /// <summary>
        /// A hidden ComboBox carries the existing configuration names to the entry dialog, and a
        /// failure to read them leaves it empty. The default name is "S" plus the serial number, so
        /// serial 12345 gives "S12345". A null reference shows a message only when sensorPort
        /// itself is null.
        /// </summary>
        public void FormSaveToDatabase(BriroMexPort.SensorPort sensorPort)
        {

                ComboBox combBox = new ComboBox();
                ucDatabase dboStuff = new ucDatabase();
                try
                {
                    ArrayList arTypes = dboStuff.ConfigurationList(false);
                    foreach (string strType in arTypes)
                    {
                        combBox.Items.Add(strType);
                    }
                }
                catch (System.Exception)
                {
                }

                try
                {
                    string strSerialNumber = sensorPort.SensorMap.Value(EMemoryID.SERIALNUMBER);
                    FormSensorData formNewConfig = new FormSensorData(combBox);
                    formNewConfig.ConfigName = "S" + strSerialNumber;
                    formNewConfig.SerialNumber = strSerialNumber;
                    formNewConfig.Comment1 = sensorPort.SensorTypeDescription();
                    formNewConfig.Comment2 = sensorPort.BriefConfigurationDescription;

                    DialogResult rslt = formNewConfig.ShowDialog();
                    Application.DoEvents();
                    if (rslt == DialogResult.OK)
                    {
                        //
                        // save off the data
                        if (!dboStuff.SensorToDb(formNewConfig.ConfigName,
                            true, formNewConfig, sensorPort.Sensor))
                            Class_Source.MessageBoxEx.Show(this, "Failed to export data to database!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    formNewConfig.Dispose();
                }
                catch (System.NullReferenceException)
                {
                    if (sensorPort == null)
                        Class_Source.MessageBoxEx.Show(this, "Please keep sensor connected while saving data to database!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
        }
        /// <summary>
        /// Shows the label print dialog for the given port, using the port's description as the
        /// device text.
        /// </summary>
        public void DoFormPrintLabel(BriroMexPort.SensorPort sensorPort)
        {
            string strDevice = sensorPort.Description;
            FormPrintConfiguration prtForm = new FormPrintConfiguration(sensorPort, strDevice);
            prtForm.ShowDialog();
        }

        /// <summary>
        /// Fills the wizard box with the chosen control and locks sensor and mode selection;
        /// ctl_ucTeachmode unlocks them when the control reports the teach has ended.
        /// </summary>
        private void DoTeachControl(TrayProgrammer.Controls.ucBase ctl)
        {
            m_TeachCtl = ctl;
            m_TeachCtl.Sensorport = m_SensorPort;
            m_TeachCtl.Top = 0;
            m_TeachCtl.Left = 0;
            m_TeachCtl.Height = groupBoxTeachWizard.Height;
            m_TeachCtl.Width = groupBoxTeachWizard.Width;
            m_TeachCtl.Visible = true;
            m_TeachCtl.Enabled = true;
            groupBoxTeabriroMexSelect.Enabled = false;
            groupBoxTeach.Enabled = false;
            groupBoxTeachWizard.Visible = true;
        }

        /// <summary>
        /// Opens the index of the help file set in the constructor.
        /// </summary>
        private void DisplayHelpIndex(Object sender, EventArgs e)
        {
            Help.ShowHelpIndex(this, helpProvider1.HelpNamespace);
        }

        /// <summary>
        /// Does what DoHardwareForm(true) does, without going through it.
        /// </summary>
        private void DisplayHelpHardware(Object sender, EventArgs e)
        {
            FormHardware fHardware = new FormHardware(m_COMPorts);
            fHardware.StatusProgressChange += new FormHardware.StatusProgressChangeHandler(StatusProgressChange);
            fHardware.StatusTextChange += new FormHardware.StatusTextChangeHandler(StatusTextChange);
            fHardware.Closed += new System.EventHandler(ShowMainPanel);
            fHardware.ShowDialog();
        }

        private void DisplayHelpAbout(Object sender, EventArgs e)
        {
            HelpAbout fAbout = new HelpAbout();
            fAbout.ShowDialog();
        }

        private void DisplayHelpContents(Object sender, EventArgs e)
        {
            string strFullname = Path.Combine(m_RegSettings.InstallDir, "P50228.PDF");
            try
            {
                System.Diagnostics.Process.Start(strFullname);
            }
            catch (System.ComponentModel.Win32Exception )
            {
            }
        }

        /// <summary>
        /// The LinkLabel only holds the target; the target is the install folder plus the text of
        /// the VidLink resource, started through the shell with any start error shown.
        /// </summary>
        private void mnuHelpiObbevexTutorial_Click(object sender, EventArgs e)
        {
            LinkLabel links = new LinkLabel();
            string strFullname = m_RegSettings.InstallDir + CyneNo.ResString("VidLink");
            links.Links.Add(1, 1, strFullname);

            try
            {
                System.Diagnostics.Process.Start(links.Links[0].LinkData.ToString());
            }
            catch (System.ComponentModel.Win32Exception starterror)
            {
                Class_Source.MessageBoxEx.Show(this, starterror.Message, "Error");
            }
        }

        private void tabPageClone_Enter(object sender, EventArgs e)
        {
        }

        private void tabPageConfigure_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reloads the matching linked sensor after setting its map's memory mode to None; an
        /// unlinked match leaves m_SensorPort as it was and loads nothing.
        /// </summary>
        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            foreach (SensorPort item in m_SensorPorts)
            {
                if (comboBoxConfigureSensor.Text == (item.PortDescription + item.SensorTypeDescription()))
                {
                    if (!item.IsSensorLinked)
                        break;
                    else
                        m_SensorPort = item;

                    m_SensorPort.Sensor.SensorMap.MemoryMode = BralaVex.EModes.None;
                    LoadSelectedSensorData();
                    break;
                }
            }
        }

        /// <summary>
        /// Builds the hover bitmap name from ProductName and the tile's Tag, so Tag "5" gives
        /// ".gs-05b.bmp" at the end. The pixel 10 in from the bottom right becomes transparent, so
        /// bitmaps must be at least 10×10; a missing resource leaves the image unchanged.
        /// </summary>
        private void pictureBoxMouseEnter(object sender, EventArgs e)
        {
            PictureBox pb = (PictureBox)sender;
            string resourceName = string.Format("TrayProgrammer.Graphics.{0}.gs-0{1}b.bmp", ProductName, pb.Tag);
            Stream stream = GetType().Module.Assembly.GetManifestResourceStream(resourceName);
            if (stream != null)
            {
                Bitmap bitmap = new Bitmap(stream);
                Color colorTemp = bitmap.GetPixel(bitmap.Width - 10, bitmap.Height - 10);
                bitmap.MakeTransparent(colorTemp);
                pb.Image = bitmap;
            }
        }

        /// <summary>
        /// Same as the hover handler without the "b" suffix, giving the tile's normal image.
        /// </summary>
        private void pictureBoxMouseLeave(object sender, EventArgs e)
        {
            PictureBox pb = (PictureBox)sender;
            string resourceName = string.Format("TrayProgrammer.Graphics.{0}.gs-0{1}.bmp", ProductName, pb.Tag);
            Stream stream = GetType().Module.Assembly.GetManifestResourceStream(resourceName);
            if (stream != null)
            {
                Bitmap bitmap = new Bitmap(stream);
                Color colorTemp = bitmap.GetPixel(bitmap.Width - 10, bitmap.Height - 10);
                bitmap.MakeTransparent(colorTemp);
                pb.Image = bitmap;
            }
        }

        /// <summary>
        /// Moves focus to the tab page so the read-only status box never keeps the caret.
        /// </summary>
        private void richTextBoxConnectionStatus_Enter(object sender, EventArgs e)
        {
            tabPageGettingStarted.Focus();
        }

        /// <summary>
        /// Joins the install folder and the text of the named resource, then opens the result with
        /// the shell; a start error is shown in a message box.
        /// </summary>
        private void StartResourceFile(string target)
        {
            string strFullname = m_RegSettings.InstallDir + CyneNo.ResString(target);
            if (strFullname.Length > 0)
            {
                try
                {
                    System.Diagnostics.Process.Start(strFullname);
                }
                catch (System.ComponentModel.Win32Exception starterror)
                {
                    Class_Source.MessageBoxEx.Show(this, starterror.Message, "Error");
                }
            }
        }

        /// <summary>
        /// Each document item passes its resource key to StartResourceFile.
        /// </summary>
        private void mnuHelpLiteratureBrochure_Click(object sender, EventArgs e)
        {
            StartResourceFile("HelpiObbevexBrochure");
        }

        private void mnuHelpiObbevexCatalogSection_Click(object sender, EventArgs e)
        {
            StartResourceFile("iObbevexCatalogSection");
        }

        private void mnuHelpObbevexViewQuickStart_Click(object sender, EventArgs e)
        {
            StartResourceFile("PDAQuickStartGuide");
        }

        private void mnuHelpFieldSaturation_Click(object sender, EventArgs e)
        {
            StartResourceFile("HelpFieldSaturation");
        }

        private void mnuHelpMountingCloseTogether_Click(object sender, EventArgs e)
        {
            StartResourceFile("HelpMountingCloseTogether");
        }

        private void mnuHelpOptimizingHysteresis_Click(object sender, EventArgs e)
        {
            StartResourceFile("HelpOptimizingHysteresis");
        }

        private void mnuiObbevexInstallationManual_Click(object sender, EventArgs e)
        {
            StartResourceFile("HelpiObbevexInstallationManual");
        }


        /// <summary>
        /// Read-only access to the help file path set in the constructor; empty if setting it
        /// failed.
        /// </summary>
        internal string helpFile
        {
            get
            {
                return HelpFile;
            }
        }
        /// <summary>
        /// Delegate types for the BeginInvoke calls that move sensor and port events onto the UI
        /// thread.
        /// </summary>
        private delegate void SensorPortStatusChangeDelegate(SensorPort sensorPort);
        private delegate void StatusComChangeDelegate(int portId, int mode);
        /// <summary>
        /// Hides the bar and places it over the status bar's right edge on each layout: a 20-high
        /// bar at top 407 gives height 14 and top 411, and a 400-wide panel 0 gives left 199.
        /// </summary>
        private void progressBar1_Layout(object sender, LayoutEventArgs e)
        {
            progressBar1.Visible = false;
            progressBar1.Width = 200;
            progressBar1.Height = (int)statusBar1.Height-6;
            progressBar1.Top = (int)statusBar1.Top+4;
            progressBar1.Left = (int) statusBar1.Panels[0].Width - ((int)progressBar1.Width +1);
        }

    } //class
} //Namespace
