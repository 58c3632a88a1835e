/*
 * Main window of a handheld sensor programming tool: it finds sensor trays on serial ports, turns
 * on the Clone, Configure and Teach actions, and opens the matching sub-forms without blocking.
 * Main picks a run file from the arguments, prepares the database and runs the form. Load starts a
 * 4 second timer that hides the welcome text and calls PortScan. A successful scan starts
 * timerAfterConnect, which opens the run file. Tray button events schedule a clone through
 * timerEventStarter. Closing saves port speeds, closes every port and then waits three seconds.
 * m_ScanCOMData, m_COMPorts, m_CloneTray and m_ShuttingDown carry state between these steps.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using PocketRegistry;
using SelreRo;
using PeldaTia;
using BriroMexPort;
using BralaVex;
using CHSDKLib;
using RalraNix;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Data;
using System.Collections;
using iObbevex_Programmer.Forms;
using Microsoft.WindowsCE.Forms;
using ZalvaRel;

namespace iObbevex_Programmer
{
	public class FormMain : System.Windows.Forms.Form
	{
        /// <summary>
        /// Windows CE idle timer reset, called every second by timerKeepFromSleep so the device
        /// does not fall idle while this form runs.
        /// </summary>
        [DllImport("coredll.dll")]
        extern static int SystemIdleTimerReset();

		/// <summary>
		/// Set only by the first MainForm_Closing call. It stops closing from running twice, and
		/// makes timerStartup_Tick skip the scan and PortScan quit part way.
		/// </summary>
		private bool m_ShuttingDown;

        /// <summary>
        /// Maps a byte port id to an int port speed. PortScan loads it from the "ScanCOMData"
        /// setting and passes it to CommunicationPortCollection. Closing updates it from attached
        /// ports and writes it back.
        /// </summary>
        private Hashtable m_ScanCOMData = new Hashtable();
        /// <summary>
        /// Action for timerEventStarter_Tick to run; only 1 (clone) does anything.
        /// DeviceStatusChange sets it and nothing resets it.
        /// </summary>
        private int m_StartEvent;
        /// <summary>
        /// Full width of labelWelcome, which ShowlabelWelcome(true) restores after the shrink
        /// animation has taken it to zero.
        /// </summary>
        private int m_OriglabelWelcomeWidth;
        /// <summary>
        /// Tray whose button last started a clone. DeviceStatusChange ignores further presses from
        /// that tray until menuItemSensorClone_Click sets it back to 0.
        /// </summary>
        private int m_CloneTray;

        /// <summary>
        /// Stays null until a PortScan builds it, so closing and PortScan detach ports only when it
        /// is set.
        /// </summary>
        private CommunicationPortCollection m_COMPorts = null;
        /// <summary>
        /// Run file taken from the command line, or empty. timerAfterConnect_Tick acts on it after
        /// each successful scan.
        /// </summary>
        private string m_strRunFile = "";
        /// <summary>
        /// Localized ready text, loaded once and shown again after a retry scan.
        /// </summary>
        private string m_strReady = "";

        private System.Windows.Forms.Label lblBeta;
        private System.Windows.Forms.MenuItem menuItemOptionSettings;
        private System.Windows.Forms.MenuItem menuItemOptions;
        private System.Windows.Forms.MenuItem menuItemHelp;
        private System.Windows.Forms.Label labelWelcome;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labelWarning;
        private System.Windows.Forms.PictureBox pictureBoxTriangle;
        private System.Windows.Forms.MenuItem menuItemSensor;
        private System.Windows.Forms.MenuItem menuItemSensorConfigure;
        private System.Windows.Forms.MenuItem menuItemQuickSets;
        private System.Windows.Forms.MenuItem menuItemSensorClone;
        private System.Windows.Forms.MenuItem menuItemSensorTeach;
        private System.Windows.Forms.Timer timerStartup;
        private System.Windows.Forms.Button buttonClone;
        private System.Windows.Forms.Button buttonConfigure;
        private System.Windows.Forms.Button buttonTeach;
        private System.Windows.Forms.MenuItem menuItemDatabase;
        private System.Windows.Forms.Button buttonRetryScan;
        private System.Windows.Forms.Label labelNoDevices;
        private System.Windows.Forms.Timer timerEventStarter;
        private System.Windows.Forms.MenuItem menuItemAdvanceData;
        private System.Windows.Forms.Timer timerAfterConnect;
        private Microsoft.WindowsCE.Forms.InputPanel inpSIP;
        private System.Windows.Forms.Label labelShuttingDown;
        private System.Windows.Forms.MenuItem menuItemHelpAbout;
        private System.Windows.Forms.MenuItem menuItemHelpContents;
        private System.Windows.Forms.Timer timerKeepFromSleep;
        private System.Windows.Forms.MainMenu mainMenu1;

		internal FormMain(string strRunFile)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            string strTitle = "";
            strTitle = "ObbevexView";
            menuItemHelpAbout.Text += strTitle; 

            System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly(); 
            System.Reflection.AssemblyName asmName = asm.GetName();
            string strVer = asmName.Version.ToString();
            int nIndex = strVer.IndexOf(".", 0);
            nIndex = strVer.IndexOf(".", nIndex + 1);
            this.Text = strTitle + " v" + strVer.Substring(0, nIndex + 2);  
            string welcome = CyneNo.ResString("MsgWarning1");
            labelWelcome.Text = welcome;

            // UserMode is a bit set. Bit 32 turns on logging here. Bit 1 lets Settings open
            // without a password and enables Configure.
            int mode = (int)Global.Settings.GetInt("UserMode");

            // If user mode is Engineering, create a log of current operations
            if ((mode & 32) == 32)
            {
                // Opens the shared log only if none is open yet. If opening fails, a message is
                // shown and the app runs on without a log.
                if (Global.LogFile == null)
                {
                    try
                    {
                        Global.LogFile = new StreamWriter(Global.AppPath + "\\iObbevexLog.txt");
                    }
                    catch(Exception ex)
                    {
                        MessageBox.Show("Unable to open StreamWriter:" + ex.Message, "Error");
                    }
                }
            }

            // Captured before any ShowlabelWelcome(false) call can shrink the label.
            m_OriglabelWelcomeWidth = labelWelcome.Width;
            m_strReady = CyneNo.ResString("iTitleReady");

            m_strRunFile = strRunFile; 
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
                base.Dispose(disposing);
		}

        /// <summary>
        /// Menu items start disabled and the three action buttons start hidden and disabled, so no
        /// sensor action is possible until PortScan enables them. Each button shares its Click
        /// handler with its menu item, and its EnabledChanged handler copies its state to that
        /// item. Only timerKeepFromSleep starts enabled.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemSensor = new System.Windows.Forms.MenuItem();
            this.menuItemSensorClone = new System.Windows.Forms.MenuItem();
            this.menuItemSensorConfigure = new System.Windows.Forms.MenuItem();
            this.menuItemSensorTeach = new System.Windows.Forms.MenuItem();
            this.menuItemAdvanceData = new System.Windows.Forms.MenuItem();
            this.menuItemQuickSets = new System.Windows.Forms.MenuItem();
            this.menuItemOptions = new System.Windows.Forms.MenuItem();
            this.menuItemDatabase = new System.Windows.Forms.MenuItem();
            this.menuItemOptionSettings = new System.Windows.Forms.MenuItem();
            this.menuItemHelp = new System.Windows.Forms.MenuItem();
            this.menuItemHelpAbout = new System.Windows.Forms.MenuItem();
            this.menuItemHelpContents = new System.Windows.Forms.MenuItem();
            this.labelWelcome = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelWarning = new System.Windows.Forms.Label();
            this.pictureBoxTriangle = new System.Windows.Forms.PictureBox();
            this.timerAfterConnect = new System.Windows.Forms.Timer();
            this.timerStartup = new System.Windows.Forms.Timer();
            this.buttonClone = new System.Windows.Forms.Button();
            this.buttonConfigure = new System.Windows.Forms.Button();
            this.buttonTeach = new System.Windows.Forms.Button();
            this.buttonRetryScan = new System.Windows.Forms.Button();
            this.labelNoDevices = new System.Windows.Forms.Label();
            this.timerEventStarter = new System.Windows.Forms.Timer();
            this.inpSIP = new Microsoft.WindowsCE.Forms.InputPanel();
            this.labelShuttingDown = new System.Windows.Forms.Label();
            this.timerKeepFromSleep = new System.Windows.Forms.Timer();
            this.lblBeta = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItemSensor);
            this.mainMenu1.MenuItems.Add(this.menuItemOptions);
            this.mainMenu1.MenuItems.Add(this.menuItemHelp);
            // 
            // menuItemSensor
            // 
            this.menuItemSensor.MenuItems.Add(this.menuItemSensorClone);
            this.menuItemSensor.MenuItems.Add(this.menuItemSensorConfigure);
            this.menuItemSensor.MenuItems.Add(this.menuItemSensorTeach);
            this.menuItemSensor.MenuItems.Add(this.menuItemAdvanceData);
            this.menuItemSensor.MenuItems.Add(this.menuItemQuickSets);
            this.menuItemSensor.Text = "Sensor";
            // 
            // menuItemSensorClone
            // 
            this.menuItemSensorClone.Enabled = false;
            this.menuItemSensorClone.Text = "Clone";
            this.menuItemSensorClone.Click += new System.EventHandler(this.menuItemSensorClone_Click);
            // 
            // menuItemSensorConfigure
            // 
            this.menuItemSensorConfigure.Enabled = false;
            this.menuItemSensorConfigure.Text = "Configure";
            this.menuItemSensorConfigure.Click += new System.EventHandler(this.menuItemSensorConfigure_Click);
            // 
            // menuItemSensorTeach
            // 
            this.menuItemSensorTeach.Enabled = false;
            this.menuItemSensorTeach.Text = "Teach";
            this.menuItemSensorTeach.Click += new System.EventHandler(this.menuItemSensorTeach_Click);
            // 
            // menuItemAdvanceData
            // 
            this.menuItemAdvanceData.Enabled = false;
            this.menuItemAdvanceData.Text = "Advance Data";
            this.menuItemAdvanceData.Click += new System.EventHandler(this.menuItemAdvanceData_Click);
            // 
            // menuItemQuickSets
            // 
            this.menuItemQuickSets.Enabled = false;
            this.menuItemQuickSets.Text = "QuickSets";
            this.menuItemQuickSets.Click += new System.EventHandler(this.menuItemQuickSets_Click);
            // 
            // menuItemOptions
            // 
            this.menuItemOptions.MenuItems.Add(this.menuItemDatabase);
            this.menuItemOptions.MenuItems.Add(this.menuItemOptionSettings);
            this.menuItemOptions.Text = "Tools";
            // 
            // menuItemDatabase
            // 
            this.menuItemDatabase.Text = "Database";
            this.menuItemDatabase.Click += new System.EventHandler(this.menuItemDatabase_Click);
            // 
            // menuItemOptionSettings
            // 
            this.menuItemOptionSettings.Text = "Settings";
            this.menuItemOptionSettings.Click += new System.EventHandler(this.menuItemSettings_Click);
            // 
            // menuItemHelp
            // 
            this.menuItemHelp.MenuItems.Add(this.menuItemHelpAbout);
            this.menuItemHelp.MenuItems.Add(this.menuItemHelpContents);
            this.menuItemHelp.Text = "Help";
            this.menuItemHelp.Popup += new System.EventHandler(this.menuItemHelp_Popup);
            // 
            // menuItemHelpAbout
            // 
            this.menuItemHelpAbout.Text = "About ";
            this.menuItemHelpAbout.Click += new System.EventHandler(this.menuItemHelp_Click);
            // 
            // menuItemHelpContents
            // 
            this.menuItemHelpContents.Text = "Contents";
            this.menuItemHelpContents.Click += new System.EventHandler(this.menuItemHelpContents_Click);
            // 
            // labelWelcome
            // 
            this.labelWelcome.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelWelcome.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.labelWelcome.Location = new System.Drawing.Point(64, 16);
            this.labelWelcome.Name = "labelWelcome";
            this.labelWelcome.Size = new System.Drawing.Size(168, 160);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 32);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            // 
            // labelWarning
            // 
            this.labelWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelWarning.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.labelWarning.Location = new System.Drawing.Point(64, 176);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(168, 152);
            this.labelWarning.Text = "Do not use the iObbevex sensor without testing the sensor configuration prior to use. Failure to do so may result in equipment damage or serious human injury.";
            // 
            // pictureBoxTriangle
            // 
            this.pictureBoxTriangle.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxTriangle.Image")));
            this.pictureBoxTriangle.Location = new System.Drawing.Point(0, 176);
            this.pictureBoxTriangle.Name = "pictureBoxTriangle";
            this.pictureBoxTriangle.Size = new System.Drawing.Size(56, 48);
            // 
            // timerAfterConnect
            // 
            this.timerAfterConnect.Interval = 500;
            this.timerAfterConnect.Tick += new System.EventHandler(this.timerAfterConnect_Tick);
            // 
            // timerStartup
            // 
            this.timerStartup.Interval = 4000;
            this.timerStartup.Tick += new System.EventHandler(this.timerStartup_Tick);
            // 
            // buttonClone
            // 
            this.buttonClone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClone.Enabled = false;
            this.buttonClone.Location = new System.Drawing.Point(80, 32);
            this.buttonClone.Name = "buttonClone";
            this.buttonClone.Size = new System.Drawing.Size(128, 32);
            this.buttonClone.TabIndex = 8;
            this.buttonClone.Text = "&Clone";
            this.buttonClone.Visible = false;
            this.buttonClone.Click += new System.EventHandler(this.menuItemSensorClone_Click);
            this.buttonClone.EnabledChanged += new System.EventHandler(this.buttonClone_EnabledChanged);
            // 
            // buttonConfigure
            // 
            this.buttonConfigure.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonConfigure.Enabled = false;
            this.buttonConfigure.Location = new System.Drawing.Point(80, 72);
            this.buttonConfigure.Name = "buttonConfigure";
            this.buttonConfigure.Size = new System.Drawing.Size(128, 32);
            this.buttonConfigure.TabIndex = 9;
            this.buttonConfigure.Text = "C&onfigure";
            this.buttonConfigure.Visible = false;
            this.buttonConfigure.Click += new System.EventHandler(this.menuItemSensorConfigure_Click);
            this.buttonConfigure.EnabledChanged += new System.EventHandler(this.buttonConfigure_EnabledChanged);
            // 
            // buttonTeach
            // 
            this.buttonTeach.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonTeach.Enabled = false;
            this.buttonTeach.Location = new System.Drawing.Point(80, 112);
            this.buttonTeach.Name = "buttonTeach";
            this.buttonTeach.Size = new System.Drawing.Size(128, 32);
            this.buttonTeach.TabIndex = 10;
            this.buttonTeach.Text = "&Teach";
            this.buttonTeach.Visible = false;
            this.buttonTeach.Click += new System.EventHandler(this.menuItemSensorTeach_Click);
            this.buttonTeach.EnabledChanged += new System.EventHandler(this.buttonTeach_EnabledChanged);
            // 
            // buttonRetryScan
            // 
            this.buttonRetryScan.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRetryScan.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.buttonRetryScan.Location = new System.Drawing.Point(128, 144);
            this.buttonRetryScan.Name = "buttonRetryScan";
            this.buttonRetryScan.Size = new System.Drawing.Size(96, 20);
            this.buttonRetryScan.TabIndex = 1;
            this.buttonRetryScan.Text = "Retry Scan";
            this.buttonRetryScan.Visible = false;
            this.buttonRetryScan.Click += new System.EventHandler(this.buttonRetryScan_Click);
            // 
            // labelNoDevices
            // 
            this.labelNoDevices.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelNoDevices.Location = new System.Drawing.Point(24, 146);
            this.labelNoDevices.Name = "labelNoDevices";
            this.labelNoDevices.Size = new System.Drawing.Size(96, 16);
            this.labelNoDevices.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelNoDevices.Visible = false;
            // 
            // timerEventStarter
            // 
            this.timerEventStarter.Interval = 1000;
            this.timerEventStarter.Tick += new System.EventHandler(this.timerEventStarter_Tick);
            // 
            // labelShuttingDown
            // 
            this.labelShuttingDown.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelShuttingDown.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelShuttingDown.Location = new System.Drawing.Point(80, 96);
            this.labelShuttingDown.Name = "labelShuttingDown";
            this.labelShuttingDown.Size = new System.Drawing.Size(104, 32);
            this.labelShuttingDown.Text = "Shutting down!   Please Wait...";
            this.labelShuttingDown.Visible = false;
            // 
            // timerKeepFromSleep
            // 
            this.timerKeepFromSleep.Enabled = true;
            this.timerKeepFromSleep.Interval = 1000;
            this.timerKeepFromSleep.Tick += new System.EventHandler(this.timerKeepFromSleep_Tick);
            // 
            // lblBeta
            // 
            this.lblBeta.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.lblBeta.Location = new System.Drawing.Point(8, 16);
            this.lblBeta.Name = "lblBeta";
            this.lblBeta.Size = new System.Drawing.Size(48, 16);
            this.lblBeta.Text = "Beta";
            this.lblBeta.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblBeta.Visible = false;
            // 
            // FormMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.LightSkyBlue;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.labelNoDevices);
            this.Controls.Add(this.buttonRetryScan);
            this.Controls.Add(this.lblBeta);
            this.Controls.Add(this.labelShuttingDown);
            this.Controls.Add(this.labelWelcome);
            this.Controls.Add(this.pictureBoxTriangle);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.buttonClone);
            this.Controls.Add(this.buttonConfigure);
            this.Controls.Add(this.buttonTeach);
            this.MaximizeBox = false;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "FormMain";
            this.Text = "ObbevexView";
            this.Deactivate += new System.EventHandler(this.FormMain_Deactivate);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
            this.GotFocus += new System.EventHandler(this.FormMain_GotFocus);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The last argument that names a run file wins. A name containing ".ipx" is taken only
        /// past position 0, so ".ipxsc" files match either branch. Example: args "a.ipx" and
        /// "B.IPXSC" give "B.IPXSC", with its casing kept.
        /// </summary>
        static void Main(string[] args)
        {
            string strRunFile = "";
            for (int i = 0; i < args.Length; i++)
            {
                string strArg = args[i].ToLower();
                if (strArg.EndsWith(".ipxsc"))
                    strRunFile = args[i];
                else if (strArg.IndexOf(".ipx") > 0)
                    strRunFile = args[i];
            }

            // The database is made from its schema when it is missing
            CHDatabase.Database.CreateDatabase();

            Application.Run(new FormMain(strRunFile));
        }

        /// <summary>
        /// Shows a "rescanning" text and adds five dots, 500 ms apart, repainting with Refresh
        /// because no messages are pumped. This blocks the UI for about 2.5 seconds. It then
        /// rescans and restores the ready text. If nothing is found again, PortScan shows the retry
        /// button again.
        /// </summary>
        private void buttonRetryScan_Click(object sender, System.EventArgs e)
        {
            StatusTextChange(CyneNo.ResString("iTitleScanning"));
            labelNoDevices.Text = CyneNo.ResString("ErrRescan");
            labelNoDevices.Visible = true;

            for (int i = 0; i < 5; i++)
            {
                labelNoDevices.Text += ".";
                labelNoDevices.Refresh();
                System.Threading.Thread.Sleep(500);
            }

            PortScan();

            StatusTextChange(m_strReady);
            labelNoDevices.Text = "";
            labelNoDevices.Visible = false;
        }



		private void buttonTeach_EnabledChanged(object sender, System.EventArgs e)
		{
			menuItemSensorTeach.Enabled = buttonTeach.Enabled;
		}
		/// <summary>
		/// QuickSets follows Configure, so the same user mode rule gates both.
		/// </summary>
		private void buttonConfigure_EnabledChanged(object sender, System.EventArgs e)
		{
			menuItemSensorConfigure.Enabled = buttonConfigure.Enabled;
            menuItemQuickSets.Enabled = buttonConfigure.Enabled;
		}

		private void buttonClone_EnabledChanged(object sender, System.EventArgs e)
		{
			menuItemSensorClone.Enabled = buttonClone.Enabled;
		}

        /// <summary>
        /// Attached to every sub-form by ShowFormDialog; it does nothing on close.
        /// </summary>
        private void form_Closed(object sender, EventArgs e)
        {
        }

        private void FormMain_Deactivate(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The startup timer is off while _doClone is built and the sensor file type's default icon
        /// is written to the registry. Turning it back on makes the 4 second wait count from here.
        /// </summary>
        private void FormMain_Load(object sender, System.EventArgs e)
        {
            timerStartup.Enabled = false;
            _doClone = new EventHandler(DoClone);
            string strValue = PocketRegistry.Registry.GetString(PocketRegistry.Registry.RootKey.ClassesRoot, "iObbevex.Sensor.file\\DefaultIcon", "");
            PocketRegistry.Registry.SetString(PocketRegistry.Registry.RootKey.ClassesRoot, "iObbevex.Sensor.file\\DefaultIcon", "", "\\Program Files\\iObbevex Programmer\\iObbevexRes.dll,-2008");
            timerStartup.Enabled = true;
        }

        /// <summary>
        /// Built in FormMain_Load and run on the UI thread by timerEventStarter_Tick through
        /// Invoke.
        /// </summary>
        private EventHandler _doClone;

        /// <summary>
        /// On the first call only, this hides the action buttons and shows the shutting-down label,
        /// ignoring any UI errors. It then stores each attached port's speed, closes all sensor
        /// ports and detaches every port. The close is never cancelled.
        /// </summary>
        private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!m_ShuttingDown)
            {
                m_ShuttingDown = true;

                    try
                    {
                        this.inpSIP.Enabled = false;
                        buttonTeach.Enabled = false;
                        buttonConfigure.Enabled = false;
                        buttonClone.Enabled = false;
                        buttonTeach.Visible = false;
                        buttonConfigure.Visible = false;
                        buttonClone.Visible = false;
                        labelWelcome.Visible = false;
                        labelShuttingDown.Visible = true;
                    }
                    catch
                    {
                    }

                    // Taken before the port work, so the three second wait includes the time that
                    // work takes.
                    long startTicks = DateTime.Now.Ticks;
                    short waitTime = 3;  
                if (m_COMPorts != null)
                {
                    foreach (Port port in m_COMPorts)
                    {
                        if (port.IsFrammerAttached)
                        {
                            // Entries from earlier scans stay in the table for ports that are not
                            // attached now, so their saved speeds survive.
                            m_ScanCOMData[(byte)port.PortId] = port.DeviceFrammer.PortSpeed;
                        }
                    }

                    string scanData = "";
                    IDictionaryEnumerator dictEnum = m_ScanCOMData.GetEnumerator();
                    while (dictEnum.MoveNext())
                    {
                        // Each entry is two hex digits of port id, five of speed and a comma. Port
                        // 3 at 115200 (0x1C200) gives "031c200,". PortScan reads exactly these
                        // widths back.
                        scanData += string.Format("{0:x2}{1:x05},", (byte)dictEnum.Key, (int)dictEnum.Value);
                    }

                    Global.Settings.SetValue("ScanCOMData", scanData);

                    foreach (SensorPort sensorPort in Global.SensorPorts)
                    {
                        sensorPort.Close();
                    }
                    Global.SensorPorts.Clear();
                    foreach (Port port in m_COMPorts)
                    {
                        port.DetapeldaTia();
                    }
                }
                this.Refresh();

                bool bDone;
                do
                {
                    System.Windows.Forms.Application.DoEvents();
                    // DateTime ticks are 100 ns, so 10000000 * waitTime is three seconds. Messages
                    // are pumped meanwhile so the shutting-down label stays painted.
                    bDone = ((DateTime.Now.Ticks - startTicks) > (10000000 * waitTime));
                } while (bDone == false);
            }
        }

        private void menuItemDatabase_Click(object sender, System.EventArgs e)
        {
            FormDatabase form = new FormDatabase();
            ShowFormDialog(form); 
        }

        private void menuItemQuickSets_Click(object sender, System.EventArgs e)
        {
            FormQuickSets form;
            form = new FormQuickSets();
            ShowFormDialog(form);
        }

        /// <summary>
        /// If user mode bit 1 is clear, a modal password dialog must return Yes before Settings
        /// opens.
        /// </summary>
        private void menuItemSettings_Click(object sender, System.EventArgs e)
        {
            FormSettings form;
            bool bGrant;
 
            bGrant = true;
            int mode = Global.Settings.GetInt("UserMode"); 
            if ((mode & 1) == 0)
            {
                FormPasswordRequest pwFrom = new FormPasswordRequest();
                DialogResult res = pwFrom.ShowDialog();
                bGrant = (res == DialogResult.Yes);
            }

            if(bGrant)
            {
                form = new FormSettings();  
                ShowFormDialog(form);
            }
        }

        /// <summary>
        /// ShowFormDialog returns as soon as the form is shown, so m_CloneTray is cleared while the
        /// clone form is still open. That lets the same tray's button start another clone.
        /// </summary>
        private void menuItemSensorClone_Click(object sender, System.EventArgs e)
        {
            FormClone form;
            form = new FormClone(m_CloneTray, null);
            ShowFormDialog(form);
            m_CloneTray = 0;
        }

        private void menuItemSensorConfigure_Click(object sender, System.EventArgs e)
        {
            FormConfigure  form;
            form = new FormConfigure();  
            // Status text from the configure form goes to StatusTextChange, which does nothing
            // here.
            form.StatusTextChange += new FormConfigure.StatusTextChangeHandler(StatusTextChange);
            ShowFormDialog(form);
        }

        private void menuItemSensorTeach_Click(object sender, System.EventArgs e)
        {
            FormTeach form;
            form = new FormTeach(); 
            ShowFormDialog(form);
        }

        private void menuItemAdvanceData_Click(object sender, System.EventArgs e)
        {
            FormDiagnostics form;
            form = new FormDiagnostics();   
            ShowFormDialog(form);
        }
        protected void StatusTextChange(string status)
        {
        }

        private void menuItemHelp_Click(object sender, System.EventArgs e)
        {
            FormHelpAbout form;
            form = new FormHelpAbout();
            ShowFormDialog(form);
        }
        /// <summary>
        /// Opens the help viewer at the contents anchor of the help page.
        /// </summary>
        private void menuItemHelpContents_Click(object sender, System.EventArgs e)
        {
            Global.Exec("\\windows\\peghelp.exe", "file:\\windows\\Obbevex.htm#Main_Contents");
        }

        /// <summary>
        /// Checked each time the Help menu opens, so Contents is enabled only while the help file
        /// exists.
        /// </summary>
        private void menuItemHelp_Popup(object sender, System.EventArgs e)
        {
            menuItemHelpContents.Enabled = File.Exists(@"\windows\Obbevex.htm");
        }
        /// <summary>
        /// Runs when focus returns, for example after a sub-form closes. Configure needs both a
        /// found sensor (Clone enabled) and user mode bit 1.
        /// </summary>
        private void FormMain_GotFocus(object sender, System.EventArgs e)
        {
            // Get the mode and enable the configure button
            // based on it
            int userMode = Global.Settings.GetInt("UserMode"); 
            buttonConfigure.Enabled = buttonClone.Enabled  && ((userMode & 1) == 1); 
        }

        /// <summary>
        /// One-shot: scans once, 4 seconds after Load, unless closing has begun.
        /// </summary>
        private void timerStartup_Tick(object sender, System.EventArgs e)
        {
            timerStartup.Enabled = false;

            if (m_ShuttingDown == false)
            {
                ShowlabelWelcome(false);
                PortScan();
            }
        }

        /// <summary>
        /// One-shot, 500 ms after each successful scan. ".ipxsc" goes to DoDatabaseForm, which is
        /// empty, and other ".ipx" names go to DoClone(string). m_strRunFile is never cleared, so
        /// every successful scan, retries included, opens it again. Exceptions are dropped.
        /// </summary>
        private void timerAfterConnect_Tick(object sender, System.EventArgs e)
        {
            timerAfterConnect.Enabled = false;
            try 
            {
                // Check for Clone or Database 
                if (m_strRunFile != "")
                {
                    if(m_strRunFile.ToLower().IndexOf(".ipxsc")> 0)  
                        DoDatabaseForm(m_strRunFile); 
                    else if(m_strRunFile.ToLower().IndexOf(".ipx") > 0)
                        DoClone(m_strRunFile);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// One-shot, 1 second after a tray button press. Only event 1 does anything: it runs the
        /// clone for m_CloneTray.
        /// </summary>
        private void timerEventStarter_Tick(object sender, System.EventArgs e)
        {
            timerEventStarter.Enabled = false;
            switch (m_StartEvent)
            {
                case 1:
                        Invoke(_doClone);
                    break;
                default:
                    break;
            }
        }

        private void timerKeepFromSleep_Tick(object sender, System.EventArgs e)
        {
            SystemIdleTimerReset() ;
        }

        /// <summary>
        /// Only item 1 acts, and only when the ButtonMode setting is nonzero and bit 0 of val is
        /// set. Example: tray 2 sends val 1 while m_CloneTray is 0, so m_CloneTray becomes 2 and
        /// the clone timer starts. A second press from tray 2 is ignored until the tray is reset.
        /// </summary>
        internal void DeviceStatusChange(int PortID, byte item, byte val)
        {
            switch (item)
            {
                case 1:
                    if (Global.Settings.GetInt("ButtonMode") != 0)
                    {
                        if ((val & 1) == 1 && m_CloneTray != PortID)
                        {
                            m_StartEvent = 1;
                            m_CloneTray = PortID;
                            timerEventStarter.Enabled = true; 
                        }
                    }
                    break;

                case 2:
                    break;

                case 3:
                    break;

                case 4:
                    break;

                default:
                    break;
            }           
        }

        /// <summary>
        /// Required handler shape with no body here.
        /// </summary>
        internal void StatusProgressChange(int min, int now, int max)
        {
        }
        /// <summary>
        /// Hooked to each attached port's status event by PortScan; it does nothing.
        /// </summary>
        internal void StatusComChange(int portId, int mode)
        {
        }

        internal void SensorPortStatusChange(SensorPort sensorPort)
        {
            string debugString =
                "SensorPortStatusChange("
                + sensorPort.DeviceType
                + sensorPort.SensorType
                + ")";

            // A sensor type of 0 plays the PDA-located sound; any other type plays the
            // sensor-located sound.
            if (sensorPort != null )
            {
                // Beep
                Sound.ESoundFile bt = ((byte)sensorPort.SensorType == 0) ? Sound.ESoundFile.PDALocated : Sound.ESoundFile.SensorLocated;
                Sound.Play(bt);
            }
        }

        /// <summary>
        /// EventHandler form used by _doClone; clones from the tray in m_CloneTray.
        /// </summary>
        private void DoClone(object sender, EventArgs e)
        {
            FormClone form;
            form = new FormClone(m_CloneTray, null);
            ShowFormDialog(form);
        }

        /// <summary>
        /// File form used for a command-line run file; passes tray 0 with the file name.
        /// </summary>
        private void DoClone(string ipx2Filename)
        {
            FormClone form;
            form = new FormClone(0, ipx2Filename);
            ShowFormDialog(form);
        }

        private void DoDatabaseForm(string strRunFile)
        {
        }

#region Copied from MainForm.cs.

        /// <summary>
        /// Returns true when at least one sensor port is attached. It detaches old ports, reloads
        /// saved speeds, finds or reads the port list, attaches standard ports, then sets buttons
        /// and messages. The Retry button is disabled for the whole scan.
        /// </summary>
        private bool PortScan()
        {
            buttonRetryScan.Enabled = false; 

            Global.SensorPorts.Clear(); 

            if (m_COMPorts != null)
            {
                foreach (Port port in m_COMPorts)
                {
                    port.DetapeldaTia();
                }
            }

            byte portID; 
            int OldSpeed; 
            string[] ports; 
            
            string scanCOM = Global.Settings.GetString("ScanCOM");
            string scanData = Global.Settings.GetString("ScanCOMData");
            m_ScanCOMData.Clear(); 
            // Empty pieces, such as the one after the trailing comma, are skipped. "031c200,"
            // gives id 3 and speed 115200. Each id must appear once, because Hashtable.Add rejects
            // a duplicate key.
            ports = scanData.Split(',');
            foreach (string strdata in ports)
            {
                if (strdata.Length > 0)
                {
                    portID = Convert.ToByte(strdata.Substring(0, 2), 16);
                    OldSpeed = Convert.ToInt32(strdata.Substring(2, 5), 16);
                    m_ScanCOMData.Add(portID, OldSpeed); 
                }
            }

            // With no port saved, detection runs and its result is saved. A permission failure on
            // save is ignored, so detection repeats on the next scan.
            if (scanCOM.Length == 0)
            {
                scanCOM = SearchForCOMPorts(); 
                if (scanCOM.Length > 0)
                {
                    try
                    {
                        Global.Settings.SetValue("ScanCOM", scanCOM);
                    }
                    catch (UnauthorizedAccessException)
                    {
                    }
                }
            }

            int totalPorts = 0; 
            if (ValidateCOMPort(scanCOM))
            {
                try 
                {
                    // If construction throws, m_COMPorts keeps its earlier value, which may be
                    // null; the loop below then fails inside its own catch.
                    m_COMPorts = new CommunicationPortCollection(scanCOM, m_ScanCOMData);
                }
                catch (SystemException)
                {
                }
                Application.DoEvents(); 

                try 
                {
                    foreach (Port port in m_COMPorts)
                    {
                        // Quitting here leaves the buttons as they were and the Retry button
                        // disabled.
                        if (m_ShuttingDown)
                        {
                            return false; 
                        }

                        // Only standard ports count. totalPorts separates "no ports scanned" from
                        // "ports present but no devices" in the messages below.
                        if (port.PortType == (byte)EPortType.Standard)
                        {
                            totalPorts++; 
                            port.MaxTrayBaud = Global.Settings.GetInt("MaxTrayBaud"); 
                            // Only a port with no frammer is attached. The sound plays and events
                            // are hooked only when attaching succeeds.
                            if ((port.IsFrammerAttached == false) && (port.AttapeldaTia(Global.SensorPorts)))
                            {
                                Sound.Play(Sound.ESoundFile.TPHWLinked);
                                try
                                {
                                    port.DeviceFrammer.StatusComChange += new Frammer.StatusComChangeHandler(StatusComChange);
                                    port.DeviceFrammer.DeviceStatusChange += new Frammer.DeviceStatusChangeHandler(DeviceStatusChange);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }                
                }
                catch (Exception)
                {
                }
            }

            if (Global.SensorPorts.Count == 0)
            {
                buttonClone.Enabled = buttonConfigure.Enabled = buttonTeach.Enabled = false;
                if (totalPorts == 0)
                {
                    labelWelcome.ForeColor = Color.Red;
                    labelWelcome.Text = CyneNo.ResString("MsgNoScan");
                }
                else
                {
                    labelWelcome.ForeColor = Color.Red;
                    labelWelcome.Text = CyneNo.ResString("MsgNoDevices");
                }
                ShowlabelWelcome(true);
                buttonRetryScan.Visible = true;
            }
            else
            {
                // Teach is enabled here, then overridden below by the type of the first sensor
                // port.
                menuItemAdvanceData.Enabled = buttonClone.Enabled = buttonTeach.Enabled = true;
                int userMode = Global.Settings.GetInt("UserMode"); 
                buttonConfigure.Enabled = ((userMode & 1) == 1);

                // Enable teach button only if an RP1 sensor is attached
                if (Global.SensorPorts.Count > 0)
                {
                    // Get the first sensor port
                    SensorPort sensorPort = (SensorPort)Global.SensorPorts[0];
                    if (sensorPort != null)
                    {
                        buttonTeach.Enabled = (sensorPort.DeviceType == EDevice.Rp1);
                    }
                }

                labelWelcome.Text = CyneNo.ResString("MsgWarning1");
                labelNoDevices.Visible = false;
                buttonRetryScan.Visible = false;
                ShowlabelWelcome(false);
                // Starts the one-shot that opens the command-line run file.
                timerAfterConnect.Enabled = true; 
            }
            buttonRetryScan.Enabled = true; 
            return (Global.SensorPorts.Count > 0); 
        }

        /// <summary>
        /// Fails on an empty port string. When StackMode is not 1, it also fails, with a warning,
        /// if the port string equals the Bluetooth application port number as text. Example: "7"
        /// matches 7, but "07" does not.
        /// </summary>
        private bool ValidateCOMPort(string strPort)
        {
            bool bPass = true; 
            if (strPort.Length == 0)
            {
                bPass = false; 
            }
            else
            {
                // See if BlueSoleil is enabled
                bool bBlueSoleilEnabled = PocketRegistry.Registry.GetInt(PocketRegistry.Registry.RootKey.LocalMachine, @"\Software\WIDCOMM\BtConfig\General", "StackMode") == 1 ? true : false; 
                if (bBlueSoleilEnabled == false)
                {
                    // Determine if Applications\0001 com port is in the scan list
                    // BT COM port is: [HKEY_LOCAL_MACHINE\Software\WIDCOMM\BtConfig\Applications\0001] ComPortNumber=dword:7
                    int nBtCOMPort = PocketRegistry.Registry.GetInt(PocketRegistry.Registry.RootKey.LocalMachine, @"\Software\WIDCOMM\BtConfig\Applications\0001", "ComPortNumber");
                    if (strPort.Equals(nBtCOMPort.ToString()))
                    {
                        MessageBox.Show("Please turn ON the Bluetooth Radio to enable serial communication.", 
                            "Warning", 
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning,
                            MessageBoxDefaultButton.Button1 );
                        bPass = false; 
                    }
                }
            }
            
            return bPass; 
        }

        /// <summary>
        /// Returns "1" or "". It gives "1" when the serial driver Index is -1 or above 0, or when
        /// its Prefix starts with "COM". Example: Index 0 with Prefix "COM" still gives "1".
        /// </summary>
        private string SearchForCOMPorts()
        {
            string foundCOM = "";
            int foundPort = 0; 
            int Index = PocketRegistry.Registry.GetInt(PocketRegistry.Registry.RootKey.LocalMachine, "\\Drivers\\BuiltIn\\Serial", "Index");
            if (Index == -1 || Index > 0)   //The serial driver is bound to COM1: by default
                foundPort = 1; 

            string strPrefix = PocketRegistry.Registry.GetString(PocketRegistry.Registry.RootKey.LocalMachine, "\\Drivers\\BuiltIn\\Serial", "Prefix");
            if (strPrefix.StartsWith("COM"))
                foundPort = 1;

                  if (foundPort != 0)
                        foundCOM = foundPort.ToString(); 
            return foundCOM;
        }

#endregion

#region  Handling for unclosed windows.

        /// <summary>
        /// A wrapper that shows a Form non-modally and brings it to the front.
        /// It catches the ObjectDisposed exception that can be thrown if the 
        /// form has already been disposed. 
        /// </summary>
        /// <param name="form">The form to show</param>
        /// <returns>DialogResult.OK if the form was shown. If the form
        ///          is disposed it will return DialogResult.No.
        /// </returns>
        private DialogResult ShowFormDialog(Form form)
        {
            DialogResult r = DialogResult.OK;
            try 
            {
                form.Closed +=new EventHandler(form_Closed);
                form.Show();
                form.BringToFront();
            }
            catch (ObjectDisposedException) 
            {
                r = DialogResult.No;
            }
            return r;
        }

#endregion

        /// <summary>
        /// Show and hide programming buttons while displaying the welcomeLabel. 
        /// The labelwelcome will be shrunk to zero width while the
        /// Program buttons will be shown in a fake animation. 
        /// </summary>
        /// <param name="Show">Whether to show the labelwelcome or not</param>
        private void ShowlabelWelcome(bool Show)
        {
            if (Show)
            {
                labelWelcome.Width = m_OriglabelWelcomeWidth; 
                labelWelcome.Visible = true;
                buttonClone.Visible = buttonConfigure.Visible = buttonTeach.Visible = false;
            }
            else
            {
                while (labelWelcome.Width > 0)
                {
                    labelWelcome.Width -= (labelWelcome.Width > 5) ? 5 : 1; 
                    Application.DoEvents(); 
                }
                labelWelcome.Visible = false;
                buttonClone.Visible = buttonConfigure.Visible = buttonTeach.Visible = true;
            }
        }
	}
}
