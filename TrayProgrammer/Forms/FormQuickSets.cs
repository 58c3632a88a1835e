/*
 * Presents a per-port sensor settings dialog. The constructor builds one selectable radio per
 * sensor port, loads tab bitmaps chosen by screen colour depth, and maps setting labels to sensor
 * commands. Clicking a port radio stores that port in m_SelectedSensorPort, which the setting and
 * button handlers share. UpdateControls then clears the setting radios and gates them by what the
 * sensor reports it can do. Each setting radio, once checked, sends one command to that port, and
 * a zero result unlocks Program Sensor, which writes the settings to flash. Port status events
 * enable or disable the port radios as sensors come and go.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TrayProgrammer.Forms
{
  /// <summary>
  /// Technician dialog for one sensor port at a time: it lists the ports, sends mode, type and
  /// immunity commands to the selected sensor, and writes them to flash on request. The status line
  /// is reported through StatusTextChange.
  /// </summary>
  internal class FormQuickSets : Form
  {
    /// <summary>
    /// Status texts are looked up once in the constructor from the resource table and reused by the
    /// command handlers that report progress.
    /// </summary>
    private string m_strReady;
    private string m_strProgramming;
    /// <summary>
    /// Tooltip text that MakeLinks gives to each port radio.
    /// </summary>
    private string m_LinkText;
    private Image m_imageTab = null;
    private Image m_imageTabMouseOver = null;

    /// <summary>
    /// Ports in the caller's order. The field holds the caller's ArrayList reference, and it is
    /// indexed by each port radio's TabIndex.
    /// </summary>
    private ArrayList m_SensorPorts;
    /// <summary>
    /// Maps a control's Text to the sensor command that UpdateControls passes to CommandAvailable
    /// to decide whether that setting can be used.
    /// </summary>
    private Hashtable m_htControls = new Hashtable();

    /// <summary>
    /// Port chosen by the most recent port radio click. It is null until the first click, and the
    /// setting and button handlers read it.
    /// </summary>
    private BriroMexPort.SensorPort m_SelectedSensorPort;

    private GroupBox groupBoxSensors;
    private GroupBox groupBoxQuickSets;
    private GroupBox groupBoxMode;
    private System.Windows.Forms.Label labelNormally;
    private RadioButton radioButtonNormallyOpen;
    private RadioButton radioButtonNormallyClosed;
    private GroupBox groupBoxType;
    private RadioButton radioButtonTypeAuto;
    private RadioButton radioButtonTypeNPN;
    private RadioButton radioButtonTypePNP;
    private GroupBox groupBoxImmunity;
    private RadioButton radioButtonImmunityLow;
    private RadioButton radioButtonImmunityMedium;
    private RadioButton radioButtonImmunityHigh;
    private GroupBox groupBoxUsrCfg;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.TextBox textBoxCaption;
    private System.Windows.Forms.TextBox textBox1;
    private RadioButton radioButtonRestoreFactoryDefaults;
    private Button buttonSaveChanges;
    private Button buttonSaveUserCfg;
    private Button buttonLoadUserCfg;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Port radios in creation order, so a radio's list position and its TabIndex agree.
    /// SensorPortStatusChange scans this list to find radios by Name.
    /// </summary>
    private ArrayList m_RadioButtons = new ArrayList();

    /// <summary>
    /// Status line changes are pushed to the owner through this event.
    /// </summary>
    public delegate void StatusTextChangeHandler(string status);
    public event StatusTextChangeHandler StatusTextChange;

    /// <summary>
    /// The order of SensorPorts matters: MakeLinks gives each port radio a TabIndex equal to its
    /// position, and rb_Click uses that TabIndex to find the port again.
    /// </summary>
    public FormQuickSets(ArrayList SensorPorts)
    {
        // The controls must exist before MakeLinks adds radios to groupBoxSensors and reads that
        // group box's width.
        this.InitializeComponent();
      
        // These strings are fetched before MakeLinks runs, because it uses the link and ready
        // texts.
        this.m_strReady = ZalvaRel.CyneNo.ResString(ZalvaRel.CHTrayProgrammerStrings.ProgrammerReady);
        this.m_strProgramming = ZalvaRel.CyneNo.ResString(ZalvaRel.CHTrayProgrammerStrings.ProgrammerProgramming);
        this.m_LinkText = ZalvaRel.CyneNo.ResString(ZalvaRel.CHTrayProgrammerStrings.ProgrammerLinkToSensor);

        this.m_SensorPorts = SensorPorts;
        this.MakeLinks();

        // Device context for the desktop window, used here only to query its colour capabilities.
        int screenHandle = LANTANO.User32.GetWindowDC(LANTANO.User32.GetDesktopWindow());
        // Colour depth is planes times bits per pixel. For example, 1 plane at 8 bits gives 8,
        // which is below 16, so the "16" bitmaps are loaded; 1 plane at 32 bits loads the plain
        // ones.
        int deviceCompat = LANTANO.GDI32.GetDeviceCaps(screenHandle, LANTANO.GDI32.cPLANES) * 
          LANTANO.GDI32.GetDeviceCaps(screenHandle, LANTANO.GDI32.cBITSPIXEL);

        System.IO.Stream stream = null;
        // The resource name gets the suffix 16 on low-colour screens and no suffix otherwise, so
        // each tab image exists in two variants.
        string strResName = string.Format("TrayProgrammer.Graphics.tab{0}.bmp", deviceCompat < 16 ? "16" : "");
        stream = this.GetType().Module.Assembly.GetManifestResourceStream(strResName);
        // If the resource is not found, the tab image stays null.
        if (stream != null)
        {
            this.m_imageTab = new Bitmap(stream);
        }

        // The mouse-over tab image uses the same colour-depth choice.
        strResName = string.Format("TrayProgrammer.Graphics.tabover{0}.bmp", deviceCompat < 16 ? "16" : "");
        stream = this.GetType().Module.Assembly.GetManifestResourceStream(strResName);
        if (stream != null)
        {
            this.m_imageTabMouseOver = new Bitmap(stream);
        }

        // Keys must match the radio button Text exactly, because UpdateControls looks commands up
        // by control Text. A missing key makes the enum unboxing there throw.
        this.m_htControls.Add("Auto",BralaVex.ESensorCMD.EnableAutoConfig);
        this.m_htControls.Add("Open",BralaVex.ESensorCMD.CH1NormallyOpen);
        this.m_htControls.Add("Closed",BralaVex.ESensorCMD.CH1NormallyClosed);
        this.m_htControls.Add("NPN",BralaVex.ESensorCMD.SetSetSinkingNPN);
        this.m_htControls.Add("PNP",BralaVex.ESensorCMD.SetPNPOrPLC);
        this.m_htControls.Add("Low",BralaVex.ESensorCMD.SetSensorSlow);
        this.m_htControls.Add("Medium",BralaVex.ESensorCMD.SetSensorMedium);
        this.m_htControls.Add("High",BralaVex.ESensorCMD.SetSensorFast);
        this.m_htControls.Add("Save",BralaVex.ESensorCMD.UserCnfgBackup);
        this.m_htControls.Add("Load",BralaVex.ESensorCMD.UserCnfgRestore);
        this.m_htControls.Add("Restore Factory Defaults",BralaVex.ESensorCMD.FactoryRestore);
    }


        /// <summary>
        /// Designer components such as the tooltip are released only when disposing is true. Base
        /// disposal runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormQuickSets));
            this.groupBoxSensors = new System.Windows.Forms.GroupBox();
            this.groupBoxQuickSets = new System.Windows.Forms.GroupBox();
            this.buttonSaveChanges = new System.Windows.Forms.Button();
            this.radioButtonRestoreFactoryDefaults = new System.Windows.Forms.RadioButton();
            this.groupBoxUsrCfg = new System.Windows.Forms.GroupBox();
            this.buttonLoadUserCfg = new System.Windows.Forms.Button();
            this.buttonSaveUserCfg = new System.Windows.Forms.Button();
            this.radioButtonImmunityHigh = new System.Windows.Forms.RadioButton();
            this.groupBoxImmunity = new System.Windows.Forms.GroupBox();
            this.radioButtonImmunityMedium = new System.Windows.Forms.RadioButton();
            this.radioButtonImmunityLow = new System.Windows.Forms.RadioButton();
            this.groupBoxType = new System.Windows.Forms.GroupBox();
            this.radioButtonTypePNP = new System.Windows.Forms.RadioButton();
            this.radioButtonTypeNPN = new System.Windows.Forms.RadioButton();
            this.radioButtonTypeAuto = new System.Windows.Forms.RadioButton();
            this.groupBoxMode = new System.Windows.Forms.GroupBox();
            this.radioButtonNormallyClosed = new System.Windows.Forms.RadioButton();
            this.radioButtonNormallyOpen = new System.Windows.Forms.RadioButton();
            this.labelNormally = new System.Windows.Forms.Label();
            this.textBoxCaption = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBoxQuickSets.SuspendLayout();
            this.groupBoxUsrCfg.SuspendLayout();
            this.groupBoxImmunity.SuspendLayout();
            this.groupBoxType.SuspendLayout();
            this.groupBoxMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxSensors
            // 
            this.groupBoxSensors.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxSensors.Location = new System.Drawing.Point(8, 0);
            this.groupBoxSensors.Name = "groupBoxSensors";
            this.groupBoxSensors.Size = new System.Drawing.Size(536, 40);
            this.groupBoxSensors.TabIndex = 3;
            this.groupBoxSensors.TabStop = false;
            this.groupBoxSensors.Text = "Sensor";
            // 
            // groupBoxQuickSets
            // 
            this.groupBoxQuickSets.Controls.Add(this.buttonSaveChanges);
            this.groupBoxQuickSets.Controls.Add(this.radioButtonRestoreFactoryDefaults);
            this.groupBoxQuickSets.Controls.Add(this.groupBoxUsrCfg);
            this.groupBoxQuickSets.Controls.Add(this.radioButtonImmunityHigh);
            this.groupBoxQuickSets.Controls.Add(this.groupBoxImmunity);
            this.groupBoxQuickSets.Controls.Add(this.groupBoxType);
            this.groupBoxQuickSets.Controls.Add(this.groupBoxMode);
            this.groupBoxQuickSets.Enabled = false;
            this.groupBoxQuickSets.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxQuickSets.Location = new System.Drawing.Point(8, 59);
            this.groupBoxQuickSets.Name = "groupBoxQuickSets";
            this.groupBoxQuickSets.Size = new System.Drawing.Size(536, 243);
            this.groupBoxQuickSets.TabIndex = 4;
            this.groupBoxQuickSets.TabStop = false;
            // 
            // buttonSaveChanges
            // 
            this.buttonSaveChanges.Enabled = false;
            this.buttonSaveChanges.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSaveChanges.Location = new System.Drawing.Point(104, 168);
            this.buttonSaveChanges.Name = "buttonSaveChanges";
            this.buttonSaveChanges.Size = new System.Drawing.Size(144, 23);
            this.buttonSaveChanges.TabIndex = 7;
            this.buttonSaveChanges.Text = "Program Sensor";
            this.toolTip1.SetToolTip(this.buttonSaveChanges, "Select to save changes to sensor\'s flash memory.");
            this.buttonSaveChanges.Click += new System.EventHandler(this.buttonSaveChanges_Click);
            // 
            // radioButtonRestoreFactoryDefaults
            // 
            this.radioButtonRestoreFactoryDefaults.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonRestoreFactoryDefaults.Location = new System.Drawing.Point(280, 168);
            this.radioButtonRestoreFactoryDefaults.Name = "radioButtonRestoreFactoryDefaults";
            this.radioButtonRestoreFactoryDefaults.Size = new System.Drawing.Size(152, 24);
            this.radioButtonRestoreFactoryDefaults.TabIndex = 6;
            this.radioButtonRestoreFactoryDefaults.Text = "Restore Factory Defaults";
            this.radioButtonRestoreFactoryDefaults.Click += new System.EventHandler(this.radioButtonRestoreFactoryDefaults_Click);
            // 
            // groupBoxUsrCfg
            // 
            this.groupBoxUsrCfg.Controls.Add(this.buttonLoadUserCfg);
            this.groupBoxUsrCfg.Controls.Add(this.buttonSaveUserCfg);
            this.groupBoxUsrCfg.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxUsrCfg.Location = new System.Drawing.Point(288, 88);
            this.groupBoxUsrCfg.Name = "groupBoxUsrCfg";
            this.groupBoxUsrCfg.Size = new System.Drawing.Size(200, 48);
            this.groupBoxUsrCfg.TabIndex = 4;
            this.groupBoxUsrCfg.TabStop = false;
            this.groupBoxUsrCfg.Text = "User Configuration";
            // 
            // buttonLoadUserCfg
            // 
            this.buttonLoadUserCfg.Location = new System.Drawing.Point(112, 16);
            this.buttonLoadUserCfg.Name = "buttonLoadUserCfg";
            this.buttonLoadUserCfg.TabIndex = 4;
            this.buttonLoadUserCfg.Text = "Load";
            this.buttonLoadUserCfg.Click += new System.EventHandler(this.buttonLoadUserCfg_Click);
            // 
            // buttonSaveUserCfg
            // 
            this.buttonSaveUserCfg.Location = new System.Drawing.Point(16, 16);
            this.buttonSaveUserCfg.Name = "buttonSaveUserCfg";
            this.buttonSaveUserCfg.TabIndex = 3;
            this.buttonSaveUserCfg.Text = "Save";
            this.buttonSaveUserCfg.Click += new System.EventHandler(this.buttonSaveUserCfg_Click);
            // 
            // radioButtonImmunityHigh
            // 
            this.radioButtonImmunityHigh.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonImmunityHigh.Location = new System.Drawing.Point(432, 40);
            this.radioButtonImmunityHigh.Name = "radioButtonImmunityHigh";
            this.radioButtonImmunityHigh.Size = new System.Drawing.Size(48, 24);
            this.radioButtonImmunityHigh.TabIndex = 3;
            this.radioButtonImmunityHigh.Text = "High";
            this.radioButtonImmunityHigh.CheckedChanged += new System.EventHandler(this.radioButtonImmunityHigh_CheckedChanged);
            // 
            // groupBoxImmunity
            // 
            this.groupBoxImmunity.Controls.Add(this.radioButtonImmunityMedium);
            this.groupBoxImmunity.Controls.Add(this.radioButtonImmunityLow);
            this.groupBoxImmunity.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxImmunity.Location = new System.Drawing.Point(288, 24);
            this.groupBoxImmunity.Name = "groupBoxImmunity";
            this.groupBoxImmunity.Size = new System.Drawing.Size(200, 48);
            this.groupBoxImmunity.TabIndex = 2;
            this.groupBoxImmunity.TabStop = false;
            this.groupBoxImmunity.Text = "Immunity";
            // 
            // radioButtonImmunityMedium
            // 
            this.radioButtonImmunityMedium.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonImmunityMedium.Location = new System.Drawing.Point(76, 16);
            this.radioButtonImmunityMedium.Name = "radioButtonImmunityMedium";
            this.radioButtonImmunityMedium.Size = new System.Drawing.Size(68, 24);
            this.radioButtonImmunityMedium.TabIndex = 1;
            this.radioButtonImmunityMedium.Text = "Medium";
            this.radioButtonImmunityMedium.CheckedChanged += new System.EventHandler(this.radioButtonImmunityMedium_CheckedChanged);
            // 
            // radioButtonImmunityLow
            // 
            this.radioButtonImmunityLow.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonImmunityLow.Location = new System.Drawing.Point(16, 16);
            this.radioButtonImmunityLow.Name = "radioButtonImmunityLow";
            this.radioButtonImmunityLow.Size = new System.Drawing.Size(48, 24);
            this.radioButtonImmunityLow.TabIndex = 0;
            this.radioButtonImmunityLow.Text = "Low";
            this.radioButtonImmunityLow.CheckedChanged += new System.EventHandler(this.radioButtonImmunityLow_CheckedChanged);
            // 
            // groupBoxType
            // 
            this.groupBoxType.Controls.Add(this.radioButtonTypePNP);
            this.groupBoxType.Controls.Add(this.radioButtonTypeNPN);
            this.groupBoxType.Controls.Add(this.radioButtonTypeAuto);
            this.groupBoxType.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxType.Location = new System.Drawing.Point(48, 88);
            this.groupBoxType.Name = "groupBoxType";
            this.groupBoxType.Size = new System.Drawing.Size(208, 48);
            this.groupBoxType.TabIndex = 1;
            this.groupBoxType.TabStop = false;
            this.groupBoxType.Text = "Type";
            // 
            // radioButtonTypePNP
            // 
            this.radioButtonTypePNP.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonTypePNP.Location = new System.Drawing.Point(136, 16);
            this.radioButtonTypePNP.Name = "radioButtonTypePNP";
            this.radioButtonTypePNP.Size = new System.Drawing.Size(48, 24);
            this.radioButtonTypePNP.TabIndex = 2;
            this.radioButtonTypePNP.Text = "PNP";
            this.radioButtonTypePNP.CheckedChanged += new System.EventHandler(this.radioButtonTypePNP_CheckedChanged);
            // 
            // radioButtonTypeNPN
            // 
            this.radioButtonTypeNPN.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonTypeNPN.Location = new System.Drawing.Point(72, 16);
            this.radioButtonTypeNPN.Name = "radioButtonTypeNPN";
            this.radioButtonTypeNPN.Size = new System.Drawing.Size(48, 24);
            this.radioButtonTypeNPN.TabIndex = 1;
            this.radioButtonTypeNPN.Text = "NPN";
            this.radioButtonTypeNPN.CheckedChanged += new System.EventHandler(this.radioButtonTypeNPN_CheckedChanged);
            // 
            // radioButtonTypeAuto
            // 
            this.radioButtonTypeAuto.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonTypeAuto.Location = new System.Drawing.Point(16, 16);
            this.radioButtonTypeAuto.Name = "radioButtonTypeAuto";
            this.radioButtonTypeAuto.Size = new System.Drawing.Size(48, 24);
            this.radioButtonTypeAuto.TabIndex = 0;
            this.radioButtonTypeAuto.Text = "Auto";
            this.radioButtonTypeAuto.CheckedChanged += new System.EventHandler(this.radioButtonTypeAuto_CheckedChanged);
            // 
            // groupBoxMode
            // 
            this.groupBoxMode.Controls.Add(this.radioButtonNormallyClosed);
            this.groupBoxMode.Controls.Add(this.radioButtonNormallyOpen);
            this.groupBoxMode.Controls.Add(this.labelNormally);
            this.groupBoxMode.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxMode.Location = new System.Drawing.Point(48, 24);
            this.groupBoxMode.Name = "groupBoxMode";
            this.groupBoxMode.Size = new System.Drawing.Size(208, 48);
            this.groupBoxMode.TabIndex = 0;
            this.groupBoxMode.TabStop = false;
            this.groupBoxMode.Text = "Mode";
            // 
            // radioButtonNormallyClosed
            // 
            this.radioButtonNormallyClosed.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonNormallyClosed.Location = new System.Drawing.Point(136, 16);
            this.radioButtonNormallyClosed.Name = "radioButtonNormallyClosed";
            this.radioButtonNormallyClosed.Size = new System.Drawing.Size(64, 24);
            this.radioButtonNormallyClosed.TabIndex = 2;
            this.radioButtonNormallyClosed.Text = "Closed";
            this.radioButtonNormallyClosed.CheckedChanged += new System.EventHandler(this.radioButtonNormallyClosed_CheckedChanged);
            // 
            // radioButtonNormallyOpen
            // 
            this.radioButtonNormallyOpen.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonNormallyOpen.Location = new System.Drawing.Point(72, 16);
            this.radioButtonNormallyOpen.Name = "radioButtonNormallyOpen";
            this.radioButtonNormallyOpen.Size = new System.Drawing.Size(56, 24);
            this.radioButtonNormallyOpen.TabIndex = 1;
            this.radioButtonNormallyOpen.Text = "Open";
            this.radioButtonNormallyOpen.CheckedChanged += new System.EventHandler(this.radioButtonNormallyOpen_CheckedChanged);
            // 
            // labelNormally
            // 
            this.labelNormally.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNormally.Location = new System.Drawing.Point(8, 21);
            this.labelNormally.Name = "labelNormally";
            this.labelNormally.Size = new System.Drawing.Size(56, 16);
            this.labelNormally.TabIndex = 0;
            this.labelNormally.Text = "Normally";
            // 
            // textBoxCaption
            // 
            this.textBoxCaption.BackColor = System.Drawing.Color.Blue;
            this.textBoxCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCaption.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.textBoxCaption.Location = new System.Drawing.Point(8, 40);
            this.textBoxCaption.Name = "textBoxCaption";
            this.textBoxCaption.ReadOnly = true;
            this.textBoxCaption.Size = new System.Drawing.Size(536, 21);
            this.textBoxCaption.TabIndex = 7;
            this.textBoxCaption.TabStop = false;
            this.textBoxCaption.Text = "";
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Location = new System.Drawing.Point(8, 16);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(512, 21);
            this.textBox1.TabIndex = 6;
            this.textBox1.Text = "textBox1";
            // 
            // FormQuickSets
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(544, 312);
            this.Controls.Add(this.groupBoxQuickSets);
            this.Controls.Add(this.groupBoxSensors);
            this.Controls.Add(this.textBoxCaption);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormQuickSets";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "QuickSets";
            this.groupBoxQuickSets.ResumeLayout(false);
            this.groupBoxUsrCfg.ResumeLayout(false);
            this.groupBoxImmunity.ResumeLayout(false);
            this.groupBoxType.ResumeLayout(false);
            this.groupBoxMode.ResumeLayout(false);
            this.ResumeLayout(false);

    }
    #endregion

    protected override void OnResize(EventArgs e)
    {
        // Leaves a 15 pixel margin. A 544 wide client area gives 529.
        int width = ClientSize.Width - 15;
        // Only the three full-width strips track the form width; the controls inside the group
        // boxes keep their positions.
        this.textBoxCaption.Width = width;
        this.groupBoxSensors.Width = width;
        this.groupBoxQuickSets.Width = width;

        base.OnResize (e);
    }
    /// <summary>
    /// Raises StatusTextChange only when a handler is attached, because invoking a null event would
    /// throw.
    /// </summary>
    private void StatusText(string text)
    {
      if (this.StatusTextChange != null)
        this.StatusTextChange(text);
    }
    /// <summary>
    /// Clears every setting radio so that no stale choice shows for the newly selected sensor. When
    /// enabling, it also enables each child only if the sensor reports the command as available,
    /// recursing into nested group boxes. When disabling, only the outer group box is switched off.
    /// </summary>
    private void UpdateControls(Control WorkingControl, bool bEnable)
    {
        // When bEnable is false these lines are the only clearing done, because the loop below
        // runs only when enabling.
        this.radioButtonImmunityHigh.Checked = false;          
        this.radioButtonImmunityLow.Checked = false;           
        this.radioButtonImmunityMedium.Checked = false;          
        this.radioButtonNormallyClosed.Checked = false;            
        this.radioButtonNormallyOpen.Checked = false;          
        this.radioButtonTypeAuto.Checked = false;          
        this.radioButtonTypeNPN.Checked = false;           
        this.radioButtonTypePNP.Checked = false;           
        // Disabling the outer group box greys all of its children at once, so the disable path
        // needs no loop.
        this.groupBoxQuickSets.Enabled = bEnable;
        if (bEnable)
        {
            // Recomputed on each recursive call from the same selected port, so nested boxes see
            // the same AC and dual-channel flags.
            bool bIsAC = false;
            bool bIsDuel = false;
            if (m_SelectedSensorPort != null)
            {
                bIsDuel = this.m_SelectedSensorPort.Sensor.IsDualChannel;
                if (m_SelectedSensorPort.Sensor.SensorVoltageType == BralaVex.EVoltageType.AC)
                    bIsAC = true;
            }
            foreach(Control cont in WorkingControl.Controls)
            {
                // Labels, combo boxes and buttons keep their own enabled state here; only radio
                // buttons and group boxes are gated.
                if (cont.GetType() != typeof(ComboBox) && cont.GetType() != typeof(System.Windows.Forms.Label) && cont.GetType() != typeof(Button))
                {
                    if (!bEnable)
                        cont.Enabled = bEnable;
                    else
                    {
                        // Without a selected port, each gated child simply takes the value of
                        // bEnable.
                        bool bEn = bEnable;
                        if (m_SelectedSensorPort != null)
                        {
                            // Group boxes leave strCMD empty. They are therefore enabled without a
                            // sensor check, and their children are judged by the recursive call.
                            string strCMD = "";
                            if (cont.GetType() == typeof(System.Windows.Forms.RadioButton))
                            {
                                RadioButton rad = (RadioButton)cont;
                                strCMD = rad.Text;
                            }
                            else if (cont.GetType() == typeof(Button))
                            {
                                Button but = (Button)cont;
                                strCMD = but.Text;
                            }
                            if (strCMD.Length > 0)
                            {
                                // A radio Text with no entry in m_htControls throws at this cast.
                                BralaVex.ESensorCMD CMD = (BralaVex.ESensorCMD)m_htControls[strCMD];
                                // For example, if the sensor reports NPN as unavailable, the NPN
                                // radio is disabled even though the outer group box is enabled.
                                bEn = this.m_SelectedSensorPort.Sensor.CommandAvailable(CMD);
                            }
                            if (bEn)
                            {
                                // The output type choices stay disabled for dual-channel and AC
                                // sensors, even when the sensor reports the command as available.
                                if (strCMD.Equals("Auto") || strCMD.Equals("NPN") || strCMD.Equals("PNP"))
                                {
                                    bEn = (bIsDuel || bIsAC) ? false : bEnable;
                                }
                            }
                        }
                        cont.Enabled = bEn;
                    }
                }
                // Unchecking does not send commands, because every CheckedChanged handler acts
                // only when Checked becomes true.
                if (cont.GetType() == typeof(System.Windows.Forms.RadioButton))
                {
                    System.Windows.Forms.RadioButton rad = (System.Windows.Forms.RadioButton)cont;
                    rad.Checked = false;
                }
                // Recursion reaches the Mode, Type, Immunity and User Configuration boxes. The
                // Save and Load buttons inside are passed over by the type filter, so they keep
                // their designer state and follow the outer box.
                if (cont.GetType() == typeof(System.Windows.Forms.GroupBox))
                    UpdateControls(cont,bEnable);
            }
        }
    }
    /// <summary>
    /// Zero means success; any other value is reported as a failure.
    /// </summary>
    private void DisplayResult(int result)
    {
      TrayProgrammer.Class_Source.MessageBoxEx.Show(this,
        result == 0 ? "Success" : "Failed", "Programming result");
    }

    /// <summary>
    /// CheckedChanged fires for both the radio being cleared and the one being set. The rb.Checked
    /// test comes first, so only the newly set radio sends a command, and clearing never
    /// dereferences m_SelectedSensorPort while no port is selected.
    /// </summary>
    private void radioButtonNormallyOpen_CheckedChanged(object sender, EventArgs e)
    {
      // The cast holds because the designer wires this handler only to radioButtonNormallyOpen.
      RadioButton rb = (RadioButton)sender;
      if (rb.Checked && m_SelectedSensorPort.Sensor != null)
      {
        // The port call runs synchronously on the UI thread, so the programming status and wait
        // cursor are set before it and reset after it returns.
        this.StatusText(this.m_strProgramming);
        Cursor.Current = Cursors.WaitCursor;
        // A nonzero result leaves Program Sensor unchanged and shows no message, while the radio
        // stays checked.
        int result = m_SelectedSensorPort.SetNormallyOpen();
        if (result == 0)
        {
            // Program Sensor is enabled only after a change succeeds, so a flash write follows at
            // least one accepted setting.
            buttonSaveChanges.Enabled = true;
        }
        Cursor.Current = Cursors.Default;

        this.StatusText(this.m_strReady);
      }
      
    }

    private void radioButtonNormallyClosed_CheckedChanged(object sender, System.EventArgs e)
    {
      // Follows the same pattern as Normally Open, sending the normally closed setting to the
      // selected port.
      RadioButton rb = (RadioButton)sender;
        if (rb.Checked && m_SelectedSensorPort.Sensor != null)
        {
            this.StatusText(this.m_strProgramming);
            Cursor.Current = Cursors.WaitCursor;
            int result = m_SelectedSensorPort.SetNormallyClosed();
            if (result == 0)
            {
                buttonSaveChanges.Enabled = true;
            }
            Cursor.Current = Cursors.Default;

            this.StatusText(this.m_strReady);
        }
    }

    private void radioButtonImmunityLow_CheckedChanged(object sender, System.EventArgs e)
    {
      RadioButton rb = (RadioButton)sender;
      // Follows the same pattern as the mode handlers, using the port call shown below for the Low
      // radio.
      if (rb.Checked && m_SelectedSensorPort.Sensor != null)
      {
        this.StatusText(this.m_strProgramming);
        Cursor.Current = Cursors.WaitCursor;
        int result = m_SelectedSensorPort.SetFast();
        if (result == 0)
        {
            buttonSaveChanges.Enabled = true;
        }
        Cursor.Current = Cursors.Default;

        this.StatusText(this.m_strReady);
      }
      
    }

    private void radioButtonImmunityMedium_CheckedChanged(object sender, System.EventArgs e)
    {
      RadioButton rb = (RadioButton)sender;
        // Follows the same pattern as the mode handlers, for the Medium radio.
        if (rb.Checked && m_SelectedSensorPort.Sensor != null)
        {
            this.StatusText(this.m_strProgramming);
            Cursor.Current = Cursors.WaitCursor;
            int result = m_SelectedSensorPort.SetMedium();
            if (result == 0)
            {
                buttonSaveChanges.Enabled = true;
            }
            Cursor.Current = Cursors.Default;

            this.StatusText(this.m_strReady);
        }
    }

    private void radioButtonImmunityHigh_CheckedChanged(object sender, System.EventArgs e)
    {
      RadioButton rb = (RadioButton)sender;
        // Follows the same pattern as the mode handlers, using the port call shown below for the
        // High radio.
        if (rb.Checked && m_SelectedSensorPort.Sensor != null)
        {
            this.StatusText(this.m_strProgramming);
            Cursor.Current = Cursors.WaitCursor;
            int result = m_SelectedSensorPort.SetSlow();
            if (result == 0)
            {
                buttonSaveChanges.Enabled = true;
            }
            Cursor.Current = Cursors.Default;

            this.StatusText(this.m_strReady);
        }
    }

    private void radioButtonTypeAuto_CheckedChanged(object sender, System.EventArgs e)
    {
      RadioButton rb = (RadioButton)sender;
        // Sends the automatic type setting. UpdateControls keeps this radio disabled for AC and
        // dual-channel sensors, so it can only be checked on other sensors.
        if (rb.Checked && m_SelectedSensorPort.Sensor != null)
        {
            this.StatusText(this.m_strProgramming);
            Cursor.Current = Cursors.WaitCursor;
            int result = m_SelectedSensorPort.SetTypeAutoConfig();
            if (result == 0)
            {
                buttonSaveChanges.Enabled = true;
            }
            Cursor.Current = Cursors.Default;

            this.StatusText(this.m_strReady);
        }
    }

    private void radioButtonTypeNPN_CheckedChanged(object sender, System.EventArgs e)
    {
      RadioButton rb = (RadioButton)sender;
      // Follows the same pattern for NPN, under the same AC and dual-channel gating as Auto.
      if (rb.Checked && m_SelectedSensorPort.Sensor != null)
      {
        this.StatusText(this.m_strProgramming);
        Cursor.Current = Cursors.WaitCursor;
        int result = m_SelectedSensorPort.SetTypeNPN();
        if (result == 0)
        {
            buttonSaveChanges.Enabled = true;
        }
        Cursor.Current = Cursors.Default;

        this.StatusText(this.m_strReady);
      }
      
    }

    private void radioButtonTypePNP_CheckedChanged(object sender, System.EventArgs e)
    {
      RadioButton rb = (RadioButton)sender;
        // Follows the same pattern for PNP, under the same AC and dual-channel gating as Auto.
        if (rb.Checked && m_SelectedSensorPort.Sensor != null)
        {
            this.StatusText(this.m_strProgramming);
            Cursor.Current = Cursors.WaitCursor;
            int result = m_SelectedSensorPort.SetTypePNP();
            if (result == 0)
            {
                buttonSaveChanges.Enabled = true;
            }
            Cursor.Current = Cursors.Default;

            this.StatusText(this.m_strReady);
        }
    }

    /// <summary>
    /// Wired to Click rather than CheckedChanged, so the restore runs on each click, even when the
    /// radio is already checked. Setting Checked from code, as UpdateControls does, does not raise
    /// Click, so clearing it never starts a restore.
    /// </summary>
    private void radioButtonRestoreFactoryDefaults_Click(object sender, System.EventArgs e)
    {
      if (m_SelectedSensorPort.Sensor != null)
      {
        this.StatusText(m_strProgramming);
        Cursor.Current = Cursors.WaitCursor;
        // Decided before the restore. Every device type except Tp1 gets the extra warning after a
        // successful restore.
        bool bShowMessage = (BralaVex.EDevice.Tp1 != m_SelectedSensorPort.Frammer.DeviceType);
        // Unlike the setting handlers, a successful restore does not enable Program Sensor.
        int result = m_SelectedSensorPort.RestoreFactoryDefaults();
        Cursor.Current = Cursors.Default;
        if (result == 0)
        {
            if (bShowMessage)
            {
                string sTitle = "Program Sensor";
                TrayProgrammer.Class_Source.MessageBoxEx.Show(this,
                  ZalvaRel.CyneNo.ResString(ZalvaRel.CHTrayProgrammerStrings.ProgrammerFactoryUCFGMessage),
                  sTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        else
            DisplayResult(result);
        this.StatusText(m_strReady);
      }
    }

    /// <summary>
    /// Builds one radio per port in m_SensorPorts order. TabIndex is set to the list position, and
    /// rb_Click relies on this; changing TabIndex breaks the port lookup.
    /// </summary>
    private void MakeLinks() 
    {
        // Layout starts just inside the group box border, and each radio then advances x by its
        // width plus 3.
        int x = 10;
        int y = 13;
        bool HasSensor = false;
        foreach (BriroMexPort.SensorPort sp in m_SensorPorts)
        {
            RadioButton rb = new RadioButton();
            // Count before the Add below equals this radio's position in m_SensorPorts.
            rb.TabIndex = this.m_RadioButtons.Count;
            rb.Location = new System.Drawing.Point(x,y);
            rb.Text = sp.PortDescription;
            rb.Name = sp.PortDescription;
            rb.Click += new System.EventHandler(this.rb_Click);
            Graphics grap = rb.CreateGraphics();
            // Measured text width is rounded up, then 25 is added for the radio glyph. For
            // example, 40.2 becomes 41, giving a width of 66.
            int numChar = System.Convert.ToInt32(System.Math.Ceiling(grap.MeasureString(rb.Text, rb.Font).Width));
            rb.Width = numChar + 25;

            this.toolTip1.SetToolTip(rb, this.m_LinkText);
            // Each port's status event is subscribed here, so SensorPortStatusChange runs for any
            // port in the list.
            sp.SensorPortStatusChange +=new BriroMexPort.SensorPort.SensorPortStatusChangeEventHandler(SensorPortStatusChange);
            // Ports without a sensor are still listed but cannot be selected.
            rb.Enabled = (BralaVex.ESensorType.None == sp.SensorType)?false:true;
            if (rb.Enabled)
                HasSensor = true;
            m_RadioButtons.Add(rb);
            // A radio that would pass the right edge of the group box moves to a new row, and the
            // group box grows to fit it.
            if (rb.Right > this.groupBoxSensors.Width)
            {
                // For example, with the box 536 wide, a radio placed at x 480 and 66 wide ends at
                // 546. It moves to x 10 on the next row, and the following radio starts at 79.
                x = 10;
                y += rb.Height + 5;
                rb.Left = x;
                rb.Top = y;
                this.groupBoxSensors.Height = rb.Bottom + 5;
                x += rb.Size.Width + 3;
            }
            else
            {
                x += rb.Size.Width + 3;
            }
            groupBoxSensors.Controls.Add(rb);
        }
        // The status reports no sensor when every port radio was created disabled, which includes
        // an empty port list.
        if (HasSensor)
            this.StatusText(this.m_strReady);
        else
            this.StatusText(ZalvaRel.CyneNo.ResString(ZalvaRel.CHTrayProgrammerStrings.ProgrammerNoSensor));
    }
    private void rb_Click(object sender, System.EventArgs e){
      // The cast holds because this handler is attached only to the port radios built in
      // MakeLinks.
      RadioButton rb = (RadioButton)sender;

        // TabIndex doubles as the index into m_SensorPorts.
        m_SelectedSensorPort = (BriroMexPort.SensorPort)m_SensorPorts[rb.TabIndex];
        // Sensor is tested here, whereas MakeLinks enabled the radio by SensorType.
        if (m_SelectedSensorPort.Sensor != null)
        {
            // The caption is the port description followed directly by the sensor type
            // description, with no separator.
            string strCaption = m_SelectedSensorPort.PortDescription + m_SelectedSensorPort.SensorTypeDescription();
            this.textBoxCaption.Text = strCaption;
            // The settings are enabled only when the selected port has a sensor. Otherwise the
            // caption is cleared and the settings are disabled.
            this.UpdateControls(this.groupBoxQuickSets,true);
        }
        else
        {
            this.textBoxCaption.Text = "";
            this.UpdateControls(this.groupBoxQuickSets,false);
        }
    }
    /// <summary>
    /// Radios are matched to ports by Name, which is the port description. Ports sharing a
    /// description are updated together.
    /// </summary>
    protected void SensorPortStatusChange(BriroMexPort.SensorPort sensorPort)
    {
        // Tracks whether any port radio, not only the matching one, is still enabled after this
        // update.
        bool HasSensor = false;
        
        foreach (System.Windows.Forms.RadioButton rb in m_RadioButtons)
        {
            if (rb.Name == sensorPort.PortDescription)
            {
                bool bEnabled = rb.Enabled;
                // Enabled follows the new sensor type: None disables the radio and any other type
                // enables it, so a port that gains a sensor becomes clickable again.
                rb.Enabled = (BralaVex.ESensorType.None == sensorPort.SensorType) ? false : true;
                // A port that has just lost its sensor is unchecked, so it no longer looks
                // selected.
                if (!rb.Enabled)
                {
                    if (bEnabled)
                    {
                        this.textBoxCaption.Text.StartsWith(sensorPort.PortDescription + sensorPort.SensorTypeDescription());
                        rb.Checked = false;
                    }
                }
            }
            if (rb.Enabled)
                HasSensor = true;
        }
        // If no port has a sensor left, the caption is cleared and the whole settings area is
        // disabled.
        if (HasSensor)
            this.StatusText(this.m_strReady);
        else
        {
            this.textBoxCaption.Text = "";
            this.StatusText(ZalvaRel.CyneNo.ResString(ZalvaRel.CHTrayProgrammerStrings.ProgrammerNoSensor));
            this.UpdateControls(this.groupBoxQuickSets,false);
        }
    }

    private void buttonSaveChanges_Click(object sender, System.EventArgs e)
    {
        // Disabled before flashing, so it stays off until another setting succeeds. The success
        // message is shown only when Flash returns true.
        buttonSaveChanges.Enabled = false;
        // A false return shows no message and leaves the button disabled.
        if (this.m_SelectedSensorPort.Flash())
            DisplayResult(0);
    }

    private void buttonSaveUserCfg_Click(object sender, System.EventArgs e)
    {
      // Unlike the setting radios, the stored result is reported through DisplayResult whether it
      // is zero or not.
      if (m_SelectedSensorPort.Sensor != null)
      {
        this.StatusText(m_strProgramming);
        Cursor.Current = Cursors.WaitCursor;
        int result = m_SelectedSensorPort.UserConfigStore();
        Cursor.Current = Cursors.Default;
        this.StatusText(m_strReady);

        DisplayResult(result);
      }
    }

    private void buttonLoadUserCfg_Click(object sender, System.EventArgs e)
    {
      if (m_SelectedSensorPort.Sensor != null)
      {
        this.StatusText(m_strProgramming);
        Cursor.Current = Cursors.WaitCursor;
        // Decided before the restore. For every device type except Tp1 the warning is shown
        // whatever UserConfigRestore does.
        bool bShowMessage = (BralaVex.EDevice.Tp1 != m_SelectedSensorPort.Frammer.DeviceType);
        m_SelectedSensorPort.UserConfigRestore();
        if (bShowMessage)
        {
            string sTitle = "Program Sensor";
            TrayProgrammer.Class_Source.MessageBoxEx.Show(this,
              ZalvaRel.CyneNo.ResString(ZalvaRel.CHTrayProgrammerStrings.ProgrammerFactoryUCFGMessage),
              sTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        // The cursor is reset only after the warning's Show call returns, whereas the factory
        // restore resets it before showing anything.
        Cursor.Current = Cursors.Default;
        this.StatusText(m_strReady);
      }
    }
  }
}
