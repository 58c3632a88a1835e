/*
 * Implements the sensor configuration screen: it lists linked sensor ports, reads the chosen
 * sensor's configuration map, opens one child form per configuration topic, and writes the result
 * back to the sensor. Handlers on every port in Global.SensorPorts are attached on Load and
 * detached on Closing; port status changes rebuild the combo box, and progress callbacks are
 * buffered in fields that a timer copies into the progress bar. m_htSensorSelections maps combo
 * box indices to ports, and m_SelectedSensorPort is the port that the read, program and Tools
 * commands act on. The form closes itself when deactivated, unless a child form it opened is
 * active.
 */
using System;
using System.Runtime.CompilerServices;
using BralaVex;
using System.Collections;
using System.Threading;
using ZalvaRel;
using BriroMexPort;
using System.Windows.Forms;
using System.Text;
using System.Drawing;
using PocketRegistry;
using iObbevex_Programmer.Forms.Configure_Forms;
using BriroMex;

namespace iObbevex_Programmer.Forms
{
    /// <summary>
    /// Summary description for FormConfigure.
    /// </summary>
    internal class FormConfigure : System.Windows.Forms.Form
    {

        #region Delegates
        /// <summary>
        /// Signature of StatusTextChange, which passes a status message to subscribers.
        /// </summary>
        internal delegate void StatusTextChangeHandler(string status);
        #endregion

        #region State
        /// <summary>
        /// Set when the form closes during a read or write; StatusProgressChange returns it to the
        /// port and it blocks further progress bar and control updates.
        /// </summary>
        private bool m_AbortRequest;
        /// <summary>
        /// Set in the constructor from the registry owner value; when true, an extra Tools menu
        /// item is added.
        /// </summary>
        private bool m_SuperUser;
        /// <summary>
        /// Latest progress values reported through StatusProgressChange; timerProgress_Tick copies
        /// them into progressBar1 on its next tick.
        /// </summary>
        private int m_Now;
        private int m_Min;
        private int m_Max;

        /// <summary>
        /// Port chosen in the combo box; it is null when nothing is selected or when the last read
        /// or write failed.
        /// </summary>
        private SensorPort m_SelectedSensorPort;
        /// <summary>
        /// The open configuration child form; it is created in ProcessSelection and disposed and
        /// cleared in m_Childform_Closed.
        /// </summary>
        private System.Windows.Forms.Form m_Childform;
        /// <summary>
        /// True while a child form is open, so that FormConfigure_Deactivate does not close this
        /// form.
        /// </summary>
        private bool m_ChildActive;
        /// <summary>
        /// Used only as the lock object guarding m_ChildActive and m_Childform.
        /// </summary>
        private Hashtable m_ht = new Hashtable();
        /// <summary>
        /// Maps a combo box item index (int) to its SensorPort; it is rebuilt together with the
        /// combo box items in UpdateSensorList.
        /// </summary>
        private Hashtable m_htSensorSelections = new Hashtable();
        #endregion

        #region Interface

        // progress report event
        internal event StatusTextChangeHandler StatusTextChange;

        #endregion

        #region Windows Designer

        #region Controls
        private System.Windows.Forms.Button buttonProgramSensor;
        private System.Windows.Forms.Button buttonConfigureSelection;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxSensorPorts;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label labelSelectRead;
        private System.Windows.Forms.Timer timerReadSensor;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ListView listViewConfigurationOptions;
        private System.Windows.Forms.Timer timerProcessSelection;
        private System.Windows.Forms.Timer timerProgress;
        /// <summary>
        /// Tools menu items; the Tools menu starts disabled and is enabled only once a sensor has
        /// been read successfully.
        /// </summary>
        private System.Windows.Forms.MenuItem menuItemRestoreFactoryDefaults;
        private System.Windows.Forms.MenuItem menuItemTools;
        private System.Windows.Forms.MenuItem menuItemUserConfiguration;
        private MenuItem menuItemUserConfigurationRestore;
        private MenuItem menuItemUserConfigurationStore;
        private MainMenu mainMenuConfigure;
        /// <summary>
        /// Runs every 2000 ms from Load and rebuilds the sensor list while the combo box is empty.
        /// </summary>
        private System.Windows.Forms.Timer timerSensorListChecker;
        private MenuItem menuItemStoreFactoryDefaults;
        #endregion

        internal FormConfigure()
        {
            InitializeComponent();
            // Replaces the title set in InitializeComponent.
            Text = "iObbevex Configure";
            // Reads the owner registry value as bytes; null is returned when it is missing, and
            // the super-user check is then skipped.
            object o = PocketRegistry.Registry.GetValueObject(PocketRegistry.Registry.RootKey.CurrentUser, "\\ControlPanel\\Owner", "Owner", null);
            if (null != o)
            {
                UnicodeEncoding u = new UnicodeEncoding();
                // Decodes 50 bytes from offset 516 as UTF-16 (25 characters) and removes embedded
                // null characters before the prefix check.
                string s = u.GetString((byte[])o, 516, 50).Replace("\0", "");
                m_SuperUser = s.StartsWith("(555) 010-");
            }

            if (m_SuperUser)
            {
                // The extra item is appended after the designer's items in the Tools menu, so it
                // appears only on matching devices.
                this.menuItemStoreFactoryDefaults = new System.Windows.Forms.MenuItem();
                this.menuItemStoreFactoryDefaults.Text = "Store Factory Defaults";
                this.menuItemStoreFactoryDefaults.Click += new System.EventHandler(this.menuItemStoreFactoryDefaults_Click);
                this.menuItemTools.MenuItems.Add(this.menuItemStoreFactoryDefaults);


            }


        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls; the list view item texts must match the case labels in
        /// ProcessSelection exactly, and each item's ImageIndex selects the matching image in
        /// imageList1.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem();
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem();
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem();
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem();
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem();
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormConfigure));
            this.mainMenuConfigure = new System.Windows.Forms.MainMenu();
            this.menuItemTools = new System.Windows.Forms.MenuItem();
            this.menuItemRestoreFactoryDefaults = new System.Windows.Forms.MenuItem();
            this.menuItemUserConfiguration = new System.Windows.Forms.MenuItem();
            this.menuItemUserConfigurationStore = new System.Windows.Forms.MenuItem();
            this.menuItemUserConfigurationRestore = new System.Windows.Forms.MenuItem();
            this.buttonProgramSensor = new System.Windows.Forms.Button();
            this.buttonConfigureSelection = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxSensorPorts = new System.Windows.Forms.ComboBox();
            this.labelSelectRead = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.timerReadSensor = new System.Windows.Forms.Timer();
            this.listViewConfigurationOptions = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList();
            this.timerProcessSelection = new System.Windows.Forms.Timer();
            this.timerProgress = new System.Windows.Forms.Timer();
            this.timerSensorListChecker = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // mainMenuConfigure
            // 
            this.mainMenuConfigure.MenuItems.Add(this.menuItemTools);
            // 
            // menuItemTools
            // 
            this.menuItemTools.Enabled = false;
            this.menuItemTools.MenuItems.Add(this.menuItemRestoreFactoryDefaults);
            this.menuItemTools.MenuItems.Add(this.menuItemUserConfiguration);
            this.menuItemTools.Text = "Tools";
            // 
            // menuItemRestoreFactoryDefaults
            // 
            this.menuItemRestoreFactoryDefaults.Text = "Restore Factory Defaults";
            this.menuItemRestoreFactoryDefaults.Click += new System.EventHandler(this.menuItemRestoreFactoryDefaults_Click);
            // 
            // menuItemUserConfiguration
            // 
            this.menuItemUserConfiguration.MenuItems.Add(this.menuItemUserConfigurationStore);
            this.menuItemUserConfiguration.MenuItems.Add(this.menuItemUserConfigurationRestore);
            this.menuItemUserConfiguration.Text = "User Configuration";
            // 
            // menuItemUserConfigurationStore
            // 
            this.menuItemUserConfigurationStore.Text = "Store";
            this.menuItemUserConfigurationStore.Click += new System.EventHandler(this.menuItemUserConfigurationStore_Click);
            // 
            // menuItemUserConfigurationRestore
            // 
            this.menuItemUserConfigurationRestore.Text = "Restore";
            this.menuItemUserConfigurationRestore.Click += new System.EventHandler(this.menuItemUserConfigurationRestore_Click);
            // 
            // buttonProgramSensor
            // 
            this.buttonProgramSensor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonProgramSensor.Enabled = false;
            this.buttonProgramSensor.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.buttonProgramSensor.Location = new System.Drawing.Point(32, 224);
            this.buttonProgramSensor.Name = "buttonProgramSensor";
            this.buttonProgramSensor.Size = new System.Drawing.Size(168, 32);
            this.buttonProgramSensor.TabIndex = 6;
            this.buttonProgramSensor.Text = "Program Sensor";
            this.buttonProgramSensor.Click += new System.EventHandler(this.buttonProgramSensor_Click);
            // 
            // buttonConfigureSelection
            // 
            this.buttonConfigureSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonConfigureSelection.Enabled = false;
            this.buttonConfigureSelection.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.buttonConfigureSelection.Location = new System.Drawing.Point(24, 192);
            this.buttonConfigureSelection.Name = "buttonConfigureSelection";
            this.buttonConfigureSelection.Size = new System.Drawing.Size(192, 24);
            this.buttonConfigureSelection.TabIndex = 5;
            this.buttonConfigureSelection.Text = "Configure Selection";
            this.buttonConfigureSelection.Click += new System.EventHandler(this.buttonConfigureSelection_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(8, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(208, 16);
            this.label1.Text = "Select item and configure selection";
            // 
            // comboBoxSensorPorts
            // 
            this.comboBoxSensorPorts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxSensorPorts.Location = new System.Drawing.Point(8, 27);
            this.comboBoxSensorPorts.Name = "comboBoxSensorPorts";
            this.comboBoxSensorPorts.Size = new System.Drawing.Size(224, 22);
            this.comboBoxSensorPorts.TabIndex = 1;
            this.comboBoxSensorPorts.SelectedIndexChanged += new System.EventHandler(this.comboBoxSensorPorts_SelectedIndexChanged);
            // 
            // labelSelectRead
            // 
            this.labelSelectRead.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.labelSelectRead.Location = new System.Drawing.Point(8, 8);
            this.labelSelectRead.Name = "labelSelectRead";
            this.labelSelectRead.Size = new System.Drawing.Size(224, 14);
            this.labelSelectRead.Text = "Waiting for sensor link...";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(8, 28);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(224, 20);
            this.progressBar1.Visible = false;
            // 
            // timerReadSensor
            // 
            this.timerReadSensor.Interval = 1000;
            this.timerReadSensor.Tick += new System.EventHandler(this.timerReadSensor_Tick);
            // 
            // listViewConfigurationOptions
            // 
            this.listViewConfigurationOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewConfigurationOptions.Columns.Add(this.columnHeader1);
            this.listViewConfigurationOptions.Enabled = false;
            this.listViewConfigurationOptions.FullRowSelect = true;
            this.listViewConfigurationOptions.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            listViewItem1.ImageIndex = 0;
            listViewItem1.Text = "Output Mode N.O. / N.C.";
            listViewItem2.ImageIndex = 1;
            listViewItem2.Text = "Output Type NPN / PNP";
            listViewItem3.ImageIndex = 2;
            listViewItem3.Text = "Output On / Off Delay";
            listViewItem4.ImageIndex = 3;
            listViewItem4.Text = "Over / Under Speed Detection";
            listViewItem5.ImageIndex = 4;
            listViewItem5.Text = "Sensing Range Characteristics";
            listViewItem6.ImageIndex = 5;
            listViewItem6.Text = "Response Time / Noise Immunity";
            this.listViewConfigurationOptions.Items.Add(listViewItem1);
            this.listViewConfigurationOptions.Items.Add(listViewItem2);
            this.listViewConfigurationOptions.Items.Add(listViewItem3);
            this.listViewConfigurationOptions.Items.Add(listViewItem4);
            this.listViewConfigurationOptions.Items.Add(listViewItem5);
            this.listViewConfigurationOptions.Items.Add(listViewItem6);
            this.listViewConfigurationOptions.Location = new System.Drawing.Point(8, 72);
            this.listViewConfigurationOptions.Name = "listViewConfigurationOptions";
            this.listViewConfigurationOptions.Size = new System.Drawing.Size(224, 112);
            this.listViewConfigurationOptions.SmallImageList = this.imageList1;
            this.listViewConfigurationOptions.TabIndex = 0;
            this.listViewConfigurationOptions.View = System.Windows.Forms.View.Details;
            this.listViewConfigurationOptions.SelectedIndexChanged += new System.EventHandler(this.listViewConfigurationOptions_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "ColumnHeader";
            this.columnHeader1.Width = 205;
            // 
            // imageList1
            // 
            this.imageList1.Images.Clear();
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
            // 
            // timerProcessSelection
            // 
            this.timerProcessSelection.Tick += new System.EventHandler(this.timerProcessSelection_Tick);
            // 
            // timerProgress
            // 
            this.timerProgress.Interval = 250;
            this.timerProgress.Tick += new System.EventHandler(this.timerProgress_Tick);
            // 
            // timerSensorListChecker
            // 
            this.timerSensorListChecker.Interval = 2000;
            this.timerSensorListChecker.Tick += new System.EventHandler(this.timerSensorListChecker_Tick);
            // 
            // FormConfigure
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.LightSkyBlue;
            this.ClientSize = new System.Drawing.Size(240, 271);
            this.Controls.Add(this.listViewConfigurationOptions);
            this.Controls.Add(this.comboBoxSensorPorts);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.labelSelectRead);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonConfigureSelection);
            this.Controls.Add(this.buttonProgramSensor);
            this.Menu = this.mainMenuConfigure;
            this.Name = "FormConfigure";
            this.Text = "Obbevex Configure";
            this.Deactivate += new System.EventHandler(this.FormConfigure_Deactivate);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormConfigure_Closing);
            this.Load += new System.EventHandler(this.FormConfigure_Load);
            this.ResumeLayout(false);

        }

        #endregion

        #region Events to Relay 

        /// <summary>
        /// Raises StatusTextChange only when it has subscribers.
        /// </summary>
        private void StatusText(string text)
        {
            if (StatusTextChange != null)
            {
                StatusTextChange(text);
            }
        }

        /// <summary>
        /// Keeps the combined reset flags in step: TIMEFLAG1RST0 becomes true when TIMEFLAG1RST1 or
        /// TIMEFLAG1RST4 reads "True", and the same is done for timer 2. For example, RST1 "False"
        /// and RST4 "True" gives RST0 true.
        /// </summary>
        private void sp_SensorDataChange(SensorPort sensorPort, EMemoryID memoryId)
        {
            if (EMemoryID.TIMEFLAG1RST1 == memoryId || EMemoryID.TIMEFLAG2RST1 == memoryId
              || EMemoryID.TIMEFLAG1RST4 == memoryId || EMemoryID.TIMEFLAG2RST4 == memoryId)
            {
                bool state = false;
                // Raw values are compared as strings, so only the exact text "True" counts as set.
                if (!state) state = ("True" == sensorPort.SensorMap.RawValue(EMemoryID.TIMEFLAG1RST1));
                if (!state) state = ("True" == sensorPort.SensorMap.RawValue(EMemoryID.TIMEFLAG1RST4));
                sensorPort.SensorMap.Value(EMemoryID.TIMEFLAG1RST0, state);
                state = false;
                if (!state) state = ("True" == sensorPort.SensorMap.RawValue(EMemoryID.TIMEFLAG2RST1));
                if (!state) state = ("True" == sensorPort.SensorMap.RawValue(EMemoryID.TIMEFLAG2RST4));
                sensorPort.SensorMap.Value(EMemoryID.TIMEFLAG2RST0, state);
            }
        }

        /// <summary>
        /// Any port status change rebuilds the whole sensor list.
        /// </summary>
        protected void SensorPortStatusChange(SensorPort sensorPort)
        {
            UpdateSensorList();
        }

        /// <summary>
        /// Stores the reported range and starts timerProgress if it is not running; the returned
        /// m_AbortRequest tells the reporting port whether the form has requested an abort.
        /// </summary>
        internal bool StatusProgressChange(object sender, StatusProgressEventArgs e)
        {
            m_Max = e.Max;
            m_Min = e.Min;
            m_Now = e.Now;
            if (!timerProgress.Enabled)
            {
                timerProgress.Enabled = true;
            }
            return m_AbortRequest;
        }
        #endregion

        #region button events

        private void buttonConfigureSelection_Click(object sender, System.EventArgs e)
        {
            ProcessSelection();
        }

        #endregion

        #region Form Events

        /// <summary>
        /// Subscribes to every port; UpdateSensorList runs when a port reports a status change, and
        /// the checker timer covers ports that are already linked.
        /// </summary>
        private void FormConfigure_Load(object sender, System.EventArgs e)
        {
            // Add local sensorstatuschange handler to trigger loading sensor list on load
            foreach (SensorPort sp in Global.SensorPorts)
            {
                sp.SensorPortStatusChange += new SensorPort.SensorPortStatusChangeEventHandler(this.SensorPortStatusChange);
                sp.StatusProgressChange += new SensorPort.StatusProgressChangeEventHandler(this.StatusProgressChange);
                sp.SensorDataChange += new SensorPort.SensorDataChangeEventHandler(this.sp_SensorDataChange);

            }

            timerSensorListChecker.Enabled = true;
        }

        /// <summary>
        /// Clears the child state under the same lock used when the child was created, so a later
        /// deactivation closes this form again.
        /// </summary>
        private void m_Childform_Closed(object sender, System.EventArgs e)
        {
            lock (m_ht)
            {
                m_ChildActive = false;

                m_Childform.Dispose();
                m_Childform = null;
            }
        }

        /// <summary>
        /// A hidden combo box means a read or write is in progress, so closing raises the abort
        /// flag for the port's next progress callback.
        /// </summary>
        private void FormConfigure_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!comboBoxSensorPorts.Visible)
            {
                m_AbortRequest = true;
            }
            if (!e.Cancel)
            {
                foreach (SensorPort sp in Global.SensorPorts)
                {
                    // Removal with new delegate instances works because delegates compare equal
                    // when they have the same target and method.
                    sp.SensorPortStatusChange -= new SensorPort.SensorPortStatusChangeEventHandler(this.SensorPortStatusChange);
                    sp.StatusProgressChange -= new SensorPort.StatusProgressChangeEventHandler(this.StatusProgressChange);
                    sp.SensorDataChange -= new SensorPort.SensorDataChangeEventHandler(this.sp_SensorDataChange);
                }
            }
            timerProgress.Enabled = false;
        }

        /// <summary>
        /// Losing focus closes the form and asks every attached sensor to abort, unless the focus
        /// went to a child form opened by ProcessSelection.
        /// </summary>
        private void FormConfigure_Deactivate(object sender, System.EventArgs e)
        {
            lock (m_ht)
            {


                if (!m_ChildActive)
                {
                    foreach (SensorPort sp in Global.SensorPorts)
                    {
                        if (sp.Sensor != null)
                        {
                            sp.Sensor.AbortRequested = true;
                        }
                    }
                    Close();
                }
            }
        }

        #endregion

        #region ComboBox Events
        /// <summary>
        /// Reads the chosen sensor's configuration and enables editing only on success; selecting
        /// index -1 (as buttonProgramSensor_Click does) clears m_SelectedSensorPort and disables
        /// the controls.
        /// </summary>
        private void comboBoxSensorPorts_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int index = comboBoxSensorPorts.SelectedIndex;
            bool indexSelected = (index > -1);
            m_SelectedSensorPort = (SensorPort)(indexSelected ? m_htSensorSelections[index] : null);

            if (m_SelectedSensorPort != null)
            {
                // Hiding the combo box lets progressBar1, at the same position, take its place and
                // marks an operation as running for FormConfigure_Closing.
                comboBoxSensorPorts.Visible = false;
                foreach (int i in listViewConfigurationOptions.SelectedIndices)
                {
                    listViewConfigurationOptions.Items[i].Selected = false;
                }
                listViewConfigurationOptions.Enabled = false;
                buttonConfigureSelection.Enabled = false;
                buttonProgramSensor.Enabled = false;
                labelSelectRead.Text = "Reading sensor";
                // Repaints and pumps messages before the blocking read, so the "Reading sensor"
                // text and disabled state appear first.
                Refresh();
                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;
                // Read and display values
                int result = 0;
                try
                {
                    result = m_SelectedSensorPort.LoadSensorMap(EModes.eCONFIG);
                }
                catch
                {
                    // Any exception from the read is treated as a generic error result.
                    result = -1;
                }
                Cursor.Current = Cursors.Default;

                try
                {
                    // Result 0 is success and 3 means the sensor needs newer software; 4 leaves
                    // the label and selection unchanged, and every other value is shown as a read
                    // error and clears the selection.
                    if (result == 0)
                    {
                        comboBoxSensorPorts.Visible = true;
                        labelSelectRead.Text = "Program sensor";
                    }
                    else if (result == 3)
                    {
                        labelSelectRead.Text = "Sensor requires newer software";
                        progressBar1.Visible = false;
                        comboBoxSensorPorts.Visible = true;
                        m_SelectedSensorPort = null;
                    }
                    else if (result != 4)
                    {
                        labelSelectRead.Text = "Error reading sensor";
                        progressBar1.Visible = false;
                        comboBoxSensorPorts.Visible = true;
                        m_SelectedSensorPort = null;
                    }
                }
                catch (ObjectDisposedException)
                {
                }
            }

            if (!m_AbortRequest)
            {
                // Editing controls and the Tools menu are enabled only when a port remains
                // selected, so for result 4 they are enabled even though the combo box stays
                // hidden.
                bool onOff = m_SelectedSensorPort != null && indexSelected;

                listViewConfigurationOptions.Enabled = onOff;
                buttonProgramSensor.Enabled = onOff;
                menuItemTools.Enabled = onOff;
            }

        }
        #endregion

        #region misc. app event handlers
        /// <summary>
        /// Saves the configuration to the selected sensor and then flashes it, repeating both steps
        /// while flashing fails and the user chooses Retry.
        /// </summary>
        private void buttonProgramSensor_Click(object sender, System.EventArgs e)
        {
            bool restart = false;
            do
            {
                restart = false;
                if (m_SelectedSensorPort != null)
                {
                    listViewConfigurationOptions.Enabled = false;
                    buttonConfigureSelection.Enabled = false;
                    buttonProgramSensor.Enabled = false;
                    comboBoxSensorPorts.Visible = false;
                    labelSelectRead.Text = "Writing to sensor";
                    Refresh();
                    Cursor.Current = Cursors.WaitCursor;

                    if (m_SelectedSensorPort.SaveSensorConfiguration())
                    {
                        // Range-to-count conversion runs only when the range was edited and the
                        // sensor supports CalcRangeFromCount; a conversion failure is reported
                        // through StatusTextChange but programming continues.
                        if (m_SelectedSensorPort.Sensor.RangeChanged && m_SelectedSensorPort.Sensor.CommandAvailable(ESensorCMD.CalcRangeFromCount))
                        {
                            if (!m_SelectedSensorPort.ConvertRangeToCounts())
                            {
                                string msg = ZalvaRel.CyneNo.ResString(505);
                                // progress report event
                                StatusTextChange(msg);
                            }
                        }


                        if (m_SelectedSensorPort.Flash())
                        {
                            MessageBox.Show("Programming complete");
                            labelSelectRead.Text = "Select sensor";
                        }
                        else
                        {
                            DialogResult ret = MessageBox.Show(CyneNo.ResString(513), "Program",
                                MessageBoxButtons.RetryCancel, MessageBoxIcon.Error,
                                MessageBoxDefaultButton.Button1);

                            if (DialogResult.Retry == ret)
                            {
                                restart = true;
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("Error programming sensor.");
                        labelSelectRead.Text = "Error writing to sensor";
                        // Clearing the port makes the loop body skip on any later pass and leaves
                        // the controls disabled.
                        m_SelectedSensorPort = null;
                    }

                    Cursor.Current = Cursors.Default;
                    if (!restart)
                    {
                        // Resetting the selection fires comboBoxSensorPorts_SelectedIndexChanged
                        // with -1, which clears the port and disables the editing controls; on
                        // retry the selection is kept.
                        comboBoxSensorPorts.SelectedIndex = -1;
                    }
                    progressBar1.Visible = false;
                    comboBoxSensorPorts.Visible = true;
                }
            } while (restart);

            foreach (int i in listViewConfigurationOptions.SelectedIndices)
            {
                listViewConfigurationOptions.Items[i].Selected = false;
            }

        }

        /// <summary>
        /// One-shot: disables itself, then auto-selects the only combo box entry when its text
        /// starts with "RP".
        /// </summary>
        private void timerReadSensor_Tick(object sender, System.EventArgs e)
        {
            timerReadSensor.Enabled = false;
            if (comboBoxSensorPorts.Items.Count == 1)
            {
                // Only one item in list then assume it is an RP1, select it automatically
                if (comboBoxSensorPorts.Items[0].ToString().StartsWith("RP"))
                {
                    // select will cause comboBoxSensorPorts_SelectedIndexChanged event
                    comboBoxSensorPorts.SelectedIndex = 0;
                }
            }
        }
        #endregion

        #region ListBox Events
        /// <summary>
        /// Both selecting and deselecting start the one-shot timer; ProcessSelection does nothing
        /// when no item is selected.
        /// </summary>
        private void listViewConfigurationOptions_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (listViewConfigurationOptions.SelectedIndices.Count > 0)
            {
                buttonConfigureSelection.Enabled = true;
            }
            else
            {
                buttonConfigureSelection.Enabled = false;
            }
            // process selection if selected by taping
            timerProcessSelection.Enabled = true;
        }

        /// <summary>
        /// One-shot tick: the timer disables itself so the child form opens once per selection
        /// change.
        /// </summary>
        private void timerProcessSelection_Tick(object sender, System.EventArgs e)
        {
            timerProcessSelection.Enabled = false; // turn off timer
            ProcessSelection();

        }

        #endregion

        /// <summary>
        /// Copies the buffered progress into progressBar1 and clamps the value into range, e.g. Min
        /// 0, Max 100, Now 120 gives 100.
        /// </summary>
        private void timerProgress_Tick(object sender, System.EventArgs e)
        {
            if (!m_AbortRequest)
            {
                // A zero maximum marks completion: the bar is filled and held for 500 ms, the
                // timer stops until the next progress report, and the bar is hidden.
                if (progressBar1.Visible && m_Max == 0)
                {
                    // Force a refresh of the progress bar
                    timerProgress.Enabled = false;
                    while (progressBar1.Value < progressBar1.Maximum)
                    {
                        progressBar1.Value += 1;
                    }
                    Thread.Sleep(500);
                }
                progressBar1.Visible = !(m_Max == 0);
                progressBar1.Minimum = m_Min;
                progressBar1.Maximum = m_Max;
                progressBar1.Value = (m_Now < m_Min) ? m_Min : (m_Now > m_Max) ? m_Max : m_Now;
            }
        }

        /// <summary>
        /// Whether to show the follow-up message is decided before the restore from the device
        /// type; only non-Tp1 devices show resource 169 after a successful restore.
        /// </summary>
        private void menuItemRestoreFactoryDefaults_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            bool programSensor = (EDevice.Tp1 != m_SelectedSensorPort.Frammer.DeviceType);

            int result = m_SelectedSensorPort.RestoreFactoryDefaults();
            DisplayResult(result, "Restore Factory Defaults");

            if (result == 0)
            {
                if (programSensor)
                {
                    string caption = "Program Sensor";
                    MessageBox.Show(ZalvaRel.CyneNo.ResString(169), caption);
                }
            }
        }

        /// <summary>
        /// The port's result code is shown through DisplayResult, which also resets the cursor.
        /// </summary>
        private void menuItemUserConfigurationStore_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            DisplayResult(m_SelectedSensorPort.UserConfigStore(), "Store User Configuration");

        }

        private void menuItemUserConfigurationRestore_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            DisplayResult(m_SelectedSensorPort.UserConfigRestore(), "Restore User Configuration");
        }

        private void menuItemStoreFactoryDefaults_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            DisplayResult(m_SelectedSensorPort.SetFactoryDefaults(), "Store Factory Defaults");
        }

        #region Helpers
        /// <summary>
        /// Synchronized locks on this instance, so concurrent status-change calls rebuild the list
        /// one at a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void UpdateSensorList()
        {
            // The combo box and the index map are cleared together, so their indices stay aligned.
            comboBoxSensorPorts.Items.Clear();
            m_htSensorSelections.Clear();
            listViewConfigurationOptions.Enabled = false;

            Application.DoEvents();
            foreach (SensorPort sp in Global.SensorPorts)
            {
                try
                {
                    BriroMex.Sensor sensor = sp.Sensor;
                    // Only linked ports with a sensor are listed; Tp1 entries use the port
                    // description plus the model, Rp1 entries use "RP1: " plus the model, and
                    // other device types are left out.
                    if (sensor != null && sp.IsSensorLinked)
                    {
                        int idx = -1;
                        if (sp.DeviceType == EDevice.Tp1)
                        {
                            idx = comboBoxSensorPorts.Items.Add(sp.PortDescription + sensor.SensorModel);
                        }
                        else if (sp.DeviceType == EDevice.Rp1)
                        {
                            idx = comboBoxSensorPorts.Items.Add("RP1: " + sensor.SensorModel);

                        }
                        if (idx > -1)
                        {
                            m_htSensorSelections.Add(idx, sp);
                        }
                    }
                    // Once any entry exists the checker timer stops; port status events then keep
                    // the list current.
                    if (comboBoxSensorPorts.Items.Count > 0)
                    {
                        labelSelectRead.Text = "Select Sensor";
                        timerSensorListChecker.Enabled = false;
                    }
                    else
                    {
                        labelSelectRead.Text = "Waiting for sensor link...";
                    }
                }
                catch (ObjectDisposedException)
                {
                }
                catch (NullReferenceException)
                {

                }
            }
        }

        /// <summary>
        /// Opens the child form for the first selected list item, matched by its text; the child
        /// edits m_SelectedSensorPort.
        /// </summary>
        private void ProcessSelection()
        {
            // Process selection
            if (listViewConfigurationOptions.SelectedIndices.Count > 0)
            {
                string selection = listViewConfigurationOptions.Items[listViewConfigurationOptions.SelectedIndices[0]].Text;
                switch (selection)
                {
                    case "Sensing Range Characteristics":
                        lock (m_ht)
                        {
                            // m_ChildActive is set before Show, because showing the child
                            // deactivates this form and FormConfigure_Deactivate would otherwise
                            // close it.
                            m_ChildActive = true;
                            m_Childform = new FormConfigureRange(m_SelectedSensorPort);
                        }
                        break;
                    case "Over / Under Speed Detection":
                        lock (m_ht)
                        {
                            m_ChildActive = true;
                            m_Childform = new FormConfigureSpeedLimit(m_SelectedSensorPort);
                        }
                        break;
                    case "Output On / Off Delay":
                        lock (m_ht)
                        {
                            m_ChildActive = true;
                            m_Childform = new FormConfigureOutputDelay(m_SelectedSensorPort);
                        }
                        break;
                    case "Response Time / Noise Immunity":
                        lock (m_ht)
                        {
                            m_ChildActive = true;
                            m_Childform = new FormConfigureResponseTime(m_SelectedSensorPort);
                        }
                        break;
                    case "Output Mode N.O. / N.C.":
                        lock (m_ht)
                        {
                            m_ChildActive = true;
                            m_Childform = new FormConfigureOutputMode(m_SelectedSensorPort);
                        }
                        break;
                    case "Output Type NPN / PNP":
                        lock (m_ht)
                        {
                            m_ChildActive = true;
                            m_Childform = new FormConfigureOutputType(m_SelectedSensorPort);
                        }
                        break;
                }

                // The Closed handler resets the child state so that the next selection can open
                // another form.
                if (m_Childform != null)
                {
                    m_Childform.Closed += new System.EventHandler(m_Childform_Closed);
                    m_Childform.Show();
                }
            }
        }

        /// <summary>
        /// Shows result codes 0 (success), 1 (no data) and 2 (failure); any other code shows
        /// nothing but still resets the cursor.
        /// </summary>
        private void DisplayResult(int result, string action)
        {
            Cursor.Current = Cursors.Default;
            switch (result)
            {
                case 1:
                    MessageBox.Show("No data!", action);
                    break;
                case 2:
                    MessageBox.Show("Failure", action);
                    break;
                case 0:
                    MessageBox.Show("Success", action);
                    break;

            }
        }



        #endregion

        /// <summary>
        /// Polls for sensors while the list is empty, covering links that appear without a status
        /// event reaching this form.
        /// </summary>
        private void timerSensorListChecker_Tick(object sender, EventArgs e)
        {
            if (comboBoxSensorPorts.Items.Count == 0)
            {
                UpdateSensorList();
            }
        }
    }

}
