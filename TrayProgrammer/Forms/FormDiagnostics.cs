/*
 * Shows and edits the configuration of sensors on a tray's ports. The constructor builds one radio
 * button per port. Clicking a button loads that port's sensor map, and RefreshData then fills a
 * sorted list view and a property grid, with visibility set by the user's access level and the
 * program matrix entries. Users at access level 0xf00 or above can edit list and range values by
 * right-clicking rows, save and flash the map, erase or save A/D data, move swap data between
 * sensor and file, print the list and copy the sensor to a database. Long operations raise UILock
 * and StatusTextChange for the host. Port status events from any thread are moved onto the UI
 * thread, where they disable the buttons of ports whose sensor has gone.
 */
using System;
using System.Drawing.Design;
using System.Text;
using System.IO;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Resources;
using TrayProgrammer.Class_Source;

namespace TrayProgrammer.Forms
{
	/// <summary>
	/// Shows the configuration of the sensors connected to the tray.
	/// </summary>
    public class FormDiagnostics : System.Windows.Forms.Form
    {
        /// <summary>
        /// Raised through StatusText with a message for the host to show. The form has no status
        /// control of its own, so when nothing is subscribed the text is simply dropped.
        /// </summary>
        public delegate void    StatusTextChangeHandler(string status);
        /// <summary>
        /// Raised with true before a sensor is loaded, saved or swap data is moved, and with false
        /// once that work ends. A subscriber can block other input in between.
        /// </summary>
        public delegate void    UILockHandler(bool IsStarted);
        /// <summary>
        /// Has the signature of SensorPortStatusChange, so that handler can re-post itself to the
        /// UI thread through BeginInvoke.
        /// </summary>
        private delegate void   SensorPortStatusChangeDelegate(BriroMexPort.SensorPort sensorPort);
        /// <summary>
        /// Every raise goes through StatusText, which checks for subscribers first.
        /// </summary>
        public event            StatusTextChangeHandler StatusTextChange;
        public event            UILockHandler   UILock;

        /// <summary>
        /// The port last picked in rb_Click. It is static so GetSensorPort can return it without a
        /// form instance, and every instance of the form shares and overwrites it.
        /// </summary>
        static private      BriroMexPort.SensorPort s_SensorPort;
        /// <summary>
        /// Property set shown in propertyGrid1. Values are not stored in it; bag2_GetValue and
        /// bag2_SetValue, wired in the constructor, fetch and write them through the sensor map.
        /// </summary>
        CHPropertyGrid.PropertyBag bag1 = new CHPropertyGrid.PropertyBag();
        /// <summary>
        /// Never added to Controls. It only holds the text laid out by buttonPrint_Click and paged
        /// out by printDoc_PrintPage.
        /// </summary>
        TrayProgrammer.ClassSource.RichTextBoxEX         richTextBox1 = new TrayProgrammer.ClassSource.RichTextBoxEX();
        /// <summary>
        /// Its four print events are wired in the constructor and drive the page loop over
        /// richTextBox1.
        /// </summary>
        private System.Drawing.Printing.PrintDocument  printDoc = new System.Drawing.Printing.PrintDocument();
        private System.Drawing.Printing.PageSettings    pgSettings = new System.Drawing.Printing.PageSettings();
        private System.Drawing.Printing.PrinterSettings prtSettings = new System.Drawing.Printing.PrinterSettings();
        /// <summary>
        /// Index of the first character still to print. It is reset in printDoc_BeginPrint and
        /// moved forward page by page in printDoc_PrintPage.
        /// </summary>
        private int m_nFirstChar = 0;
        /// <summary>
        /// Set when a range reset item is right-clicked in listView1_MouseUp and cleared on each
        /// sensor load. buttonSave_Click reads it to decide whether to run ConvertRangeToCounts
        /// before flashing.
        /// </summary>
        private bool m_NeedConvertRangeToCounts;
        private string m_strReady;
        private string m_FileEditor;
        /// <summary>
        /// True while rb_Click loads a sensor map. SensorPortStatusChange and MakeLinks skip their
        /// status updates while it is set.
        /// </summary>
        private bool m_Loading;
        /// <summary>
        /// Access level from the registry. A value at or above 0xf00 shows the super user group,
        /// lists every readable item and allows editing rows; lower values hide items by program
        /// matrix and config access.
        /// </summary>
        private int m_UserAccessLevel;
        /// <summary>
        /// Ports passed to the constructor. The TabIndex of each radio button is the index of its
        /// port in this list.
        /// </summary>
        private ArrayList m_SensorPorts;
        /// <summary>
        /// Port whose map is shown now. It is null until the first rb_Click, and every handler that
        /// edits or saves works on it.
        /// </summary>
        private BriroMexPort.SensorPort m_SensorPort;
        /// <summary>
        /// Width of a vertical scroll bar, read from a VScrollBar built only for that.
        /// ResizeValueColumn subtracts it whenever the list has rows.
        /// </summary>
        private int m_ScrollBarWidth;
        private string m_LinkText;
        private CytaVel.RegistrySettings m_RegSettings = new CytaVel.RegistrySettings();
        /// <summary>
        /// Radio buttons built by MakeLinks, in port order. SensorPortStatusChange finds the right
        /// one by comparing Name with the port description.
        /// </summary>
        private ArrayList m_RadioButtons = new ArrayList();
        /// <summary>
        /// Path of the last swap file chosen in buttonSaveSwapData_Click. It stays empty until
        /// then, which makes buttonEdit_Click start the editor without a file.
        /// </summary>
        private string m_ipxcFilename = "";


        /// <summary>
        /// Looks up the memory id of a displayed setting.
        /// </summary>
        /// <param name="name">setting name as shown in the property grid</param>
        /// <returns>memory id of the setting</returns>
        public static BralaVex.EMemoryID GetEid(string name)
        {
            // The table is filled only by RefreshPropertyGridData, so a name resolves only after a
            // sensor has been shown. A name with no entry gives null, and unboxing null to the
            // enum throws.
            return (BralaVex.EMemoryID)s_ht_settings[name];
        }


        /// <summary>
        /// Returns null until some instance of the form has picked a port. It then returns the last
        /// port picked in any instance.
        /// </summary>
        public static BriroMexPort.SensorPort GetSensorPort
        {
            get
            {
                return s_SensorPort;
            }
        }


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="SensorPorts">Sensor ports with connected sensors to display.</param>
        public FormDiagnostics(ArrayList SensorPorts)
        {
            // Read before InitializeComponent because OnResize uses it to size the list, and
            // OnResize can run while the designer code sets ClientSize.
            m_UserAccessLevel = m_RegSettings.UserAccessLevel;
			InitializeComponent();

			// This scroll bar is never added to the form; it only supplies the default width.
			VScrollBar scrollBar = new VScrollBar();
			m_ScrollBarWidth = scrollBar.Width;

            m_strReady = ZalvaRel.CyneNo.ResString(122);
            // Only users at 0xf00 or above see the super user buttons. All of those buttons start
            // disabled until rb_Click loads a sensor whose type byte allows them.
            groupBoxSuperUser.Visible = (m_UserAccessLevel >= 0xf00);
            buttonSave.Enabled = false;
            buttonSaveADData.Enabled = false;
            groupBoxSwapData.Enabled = false;
            buttonEnableAll.Enabled = false;
            buttonADErase.Enabled = false;
            buttonPrint.Enabled = false;
            // Must be stored before MakeLinks, which builds one radio button for each entry.
            m_SensorPorts = SensorPorts;

			// MakeLinks may wrap buttons onto new rows and make groupBoxSensors taller, so the
			// caption and the list are placed below its final bottom afterwards.
			MakeLinks();
            labelCaption.Top = groupBoxSensors.Bottom + 3;
            listView1.Top = labelCaption.Bottom + 1;

            // The editor path is the registry folder plus a fixed file name. The Edit button is
            // enabled only if that file exists at construction and is not checked again.
            m_FileEditor = m_RegSettings.SensorEditorPath + @"SensorConstantsEditor.exe";
            System.IO.FileInfo  fi = new FileInfo(m_FileEditor);
            buttonEdit.Enabled = fi.Exists;

            // Text fetched from resource string 120 and kept for the link tooltip.
            m_LinkText = ZalvaRel.CyneNo.ResString(120);

            // Fits the value column to the list width the designer set up, before any rows exist.
            ResizeValueColumn();
            helpProvider1.HelpNamespace = m_RegSettings.InstallDir + "TrayProgrammer.chm";

            // The QueryPageSettings, BeginPrint, PrintPage and EndPrint handlers together page
            // richTextBox1 onto the document.
            printDoc.QueryPageSettings += new System.Drawing.Printing.QueryPageSettingsEventHandler(this.printDoc_QueryPageSettings);
            printDoc.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDoc_BeginPrint);
            printDoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDoc_PrintPage);
            printDoc.EndPrint += new System.Drawing.Printing.PrintEventHandler(this.printDoc_EndPrint);

            // The property grid reads and writes every value through these two handlers. They turn
            // a shown name into a memory id through s_ht_settings.
            bag1.GetValue += new CHPropertyGrid.PropertySpecEventHandler(this.bag2_GetValue);
            bag1.SetValue += new CHPropertyGrid.PropertySpecEventHandler(this.bag2_SetValue);
        }

#region Windows Form Designer generated code
        private System.Windows.Forms.GroupBox groupBoxSensors;

		private System.Windows.Forms.ToolTip toolTip1;

        private System.Windows.Forms.HelpProvider helpProvider1;

        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.GroupBox groupBoxSuperUser;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private GroupBox groupBoxSwapData;
        private Button buttonSave;
        private Button buttonSaveADData;
        private Button buttonSaveSwapData;
        private Button buttonLoadSwapData;
        private Button buttonConst2Swap;
        private Button buttonSwap2Const;
        private OpenFileDialog openFileDialog1;
        private Button buttonEdit;
        private Button buttonEnableAll;
        private Button buttonADErase;
        private GroupBox groupBox1;
        /// <summary>
        /// The designer adds one empty item here. ClearList and the loading code in rb_Click remove
        /// it before real rows are added.
        /// </summary>
        private ListView listView1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private Button buttonSaveToDB;
        private ComboBox comboBoxDstConfiguration;
        private Label labelCaption;
        private Button buttonPrint;
        private PrintPreviewDialog printPreviewDialog1;
        /// <summary>
        /// The designer builds the grid hidden. RefreshPropertyGridData still fills it on every
        /// load.
        /// </summary>
        private PropertyGrid propertyGrid1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDiagnostics));
            this.groupBoxSensors = new System.Windows.Forms.GroupBox();
            this.buttonSave = new System.Windows.Forms.Button();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonSaveSwapData = new System.Windows.Forms.Button();
            this.buttonLoadSwapData = new System.Windows.Forms.Button();
            this.buttonConst2Swap = new System.Windows.Forms.Button();
            this.buttonSwap2Const = new System.Windows.Forms.Button();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.buttonEnableAll = new System.Windows.Forms.Button();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.groupBoxSuperUser = new System.Windows.Forms.GroupBox();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.comboBoxDstConfiguration = new System.Windows.Forms.ComboBox();
            this.buttonSaveToDB = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonSaveADData = new System.Windows.Forms.Button();
            this.buttonADErase = new System.Windows.Forms.Button();
            this.groupBoxSwapData = new System.Windows.Forms.GroupBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.labelCaption = new System.Windows.Forms.Label();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.groupBoxSuperUser.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBoxSwapData.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxSensors
            // 
            this.groupBoxSensors.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxSensors.Location = new System.Drawing.Point(8, 0);
            this.groupBoxSensors.Name = "groupBoxSensors";
            this.groupBoxSensors.Size = new System.Drawing.Size(576, 40);
            this.groupBoxSensors.TabIndex = 2;
            this.groupBoxSensors.TabStop = false;
            this.groupBoxSensors.Text = "Sensor";
            // 
            // buttonSave
            // 
            this.buttonSave.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSave.Location = new System.Drawing.Point(112, 72);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(128, 24);
            this.buttonSave.TabIndex = 4;
            this.buttonSave.Text = "&Save Configuration";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonSaveSwapData
            // 
            this.buttonSaveSwapData.Enabled = false;
            this.buttonSaveSwapData.Location = new System.Drawing.Point(104, 16);
            this.buttonSaveSwapData.Name = "buttonSaveSwapData";
            this.buttonSaveSwapData.Size = new System.Drawing.Size(40, 24);
            this.buttonSaveSwapData.TabIndex = 6;
            this.buttonSaveSwapData.Text = "Save";
            this.toolTip1.SetToolTip(this.buttonSaveSwapData, "Save swap data to disk.");
            this.buttonSaveSwapData.Click += new System.EventHandler(this.buttonSaveSwapData_Click);
            // 
            // buttonLoadSwapData
            // 
            this.buttonLoadSwapData.Location = new System.Drawing.Point(200, 16);
            this.buttonLoadSwapData.Name = "buttonLoadSwapData";
            this.buttonLoadSwapData.Size = new System.Drawing.Size(40, 24);
            this.buttonLoadSwapData.TabIndex = 7;
            this.buttonLoadSwapData.Text = "Load";
            this.toolTip1.SetToolTip(this.buttonLoadSwapData, "Load swap data from disk.");
            this.buttonLoadSwapData.Click += new System.EventHandler(this.buttonLoadSwapData_Click);
            // 
            // buttonConst2Swap
            // 
            this.buttonConst2Swap.Location = new System.Drawing.Point(8, 16);
            this.buttonConst2Swap.Name = "buttonConst2Swap";
            this.buttonConst2Swap.Size = new System.Drawing.Size(88, 24);
            this.buttonConst2Swap.TabIndex = 8;
            this.buttonConst2Swap.Text = "Const > Swap";
            this.toolTip1.SetToolTip(this.buttonConst2Swap, "Copy Constant buffer to sensor Swap buffer.");
            this.buttonConst2Swap.Click += new System.EventHandler(this.buttonConst2Swap_Click);
            // 
            // buttonSwap2Const
            // 
            this.buttonSwap2Const.Enabled = false;
            this.buttonSwap2Const.Location = new System.Drawing.Point(248, 16);
            this.buttonSwap2Const.Name = "buttonSwap2Const";
            this.buttonSwap2Const.Size = new System.Drawing.Size(88, 24);
            this.buttonSwap2Const.TabIndex = 9;
            this.buttonSwap2Const.Text = "Swap > Const";
            this.toolTip1.SetToolTip(this.buttonSwap2Const, "Copy Swap buffer to Constant data buffer.");
            this.buttonSwap2Const.Click += new System.EventHandler(this.buttonSwap2Const_Click);
            // 
            // buttonEdit
            // 
            this.buttonEdit.Location = new System.Drawing.Point(152, 16);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(40, 24);
            this.buttonEdit.TabIndex = 10;
            this.buttonEdit.Text = "Edit";
            this.toolTip1.SetToolTip(this.buttonEdit, "Edit saved data on disk.");
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // buttonEnableAll
            // 
            this.buttonEnableAll.Location = new System.Drawing.Point(451, 32);
            this.buttonEnableAll.Name = "buttonEnableAll";
            this.buttonEnableAll.Size = new System.Drawing.Size(64, 24);
            this.buttonEnableAll.TabIndex = 8;
            this.buttonEnableAll.Text = "Enable All";
            this.toolTip1.SetToolTip(this.buttonEnableAll, "Enable all programmable settings");
            this.buttonEnableAll.Click += new System.EventHandler(this.buttonEnableAll_Click);
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = "TrayProgrammer.chm";
            // 
            // groupBoxSuperUser
            // 
            this.groupBoxSuperUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxSuperUser.Controls.Add(this.buttonPrint);
            this.groupBoxSuperUser.Controls.Add(this.comboBoxDstConfiguration);
            this.groupBoxSuperUser.Controls.Add(this.buttonSaveToDB);
            this.groupBoxSuperUser.Controls.Add(this.groupBox1);
            this.groupBoxSuperUser.Controls.Add(this.buttonEnableAll);
            this.groupBoxSuperUser.Controls.Add(this.groupBoxSwapData);
            this.groupBoxSuperUser.Controls.Add(this.buttonSave);
            this.groupBoxSuperUser.Location = new System.Drawing.Point(8, 354);
            this.groupBoxSuperUser.Name = "groupBoxSuperUser";
            this.groupBoxSuperUser.Size = new System.Drawing.Size(576, 112);
            this.groupBoxSuperUser.TabIndex = 5;
            this.groupBoxSuperUser.TabStop = false;
            this.groupBoxSuperUser.Text = "Super User";
            // 
            // buttonPrint
            // 
            this.buttonPrint.Enabled = false;
            this.buttonPrint.Location = new System.Drawing.Point(512, 72);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(40, 23);
            this.buttonPrint.TabIndex = 13;
            this.buttonPrint.Text = "Print";
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // comboBoxDstConfiguration
            // 
            this.comboBoxDstConfiguration.Location = new System.Drawing.Point(272, 72);
            this.comboBoxDstConfiguration.Name = "comboBoxDstConfiguration";
            this.comboBoxDstConfiguration.Size = new System.Drawing.Size(121, 21);
            this.comboBoxDstConfiguration.TabIndex = 12;
            this.comboBoxDstConfiguration.DropDown += new System.EventHandler(this.comboBoxDstConfiguration_DropDown);
            // 
            // buttonSaveToDB
            // 
            this.buttonSaveToDB.Enabled = false;
            this.buttonSaveToDB.Location = new System.Drawing.Point(400, 72);
            this.buttonSaveToDB.Name = "buttonSaveToDB";
            this.buttonSaveToDB.Size = new System.Drawing.Size(104, 23);
            this.buttonSaveToDB.TabIndex = 11;
            this.buttonSaveToDB.Text = "Save to Database";
            this.buttonSaveToDB.Click += new System.EventHandler(this.buttonSaveToDB_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonSaveADData);
            this.groupBox1.Controls.Add(this.buttonADErase);
            this.groupBox1.Location = new System.Drawing.Point(8, 16);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(88, 80);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "A/D Data";
            // 
            // buttonSaveADData
            // 
            this.buttonSaveADData.Location = new System.Drawing.Point(16, 16);
            this.buttonSaveADData.Name = "buttonSaveADData";
            this.buttonSaveADData.Size = new System.Drawing.Size(48, 24);
            this.buttonSaveADData.TabIndex = 5;
            this.buttonSaveADData.Text = "Save";
            this.buttonSaveADData.Click += new System.EventHandler(this.buttonSaveADData_Click);
            // 
            // buttonADErase
            // 
            this.buttonADErase.Location = new System.Drawing.Point(16, 48);
            this.buttonADErase.Name = "buttonADErase";
            this.buttonADErase.Size = new System.Drawing.Size(48, 24);
            this.buttonADErase.TabIndex = 9;
            this.buttonADErase.Text = "Erase";
            this.buttonADErase.Click += new System.EventHandler(this.buttonADErase_Click);
            // 
            // groupBoxSwapData
            // 
            this.groupBoxSwapData.Controls.Add(this.buttonEdit);
            this.groupBoxSwapData.Controls.Add(this.buttonSwap2Const);
            this.groupBoxSwapData.Controls.Add(this.buttonConst2Swap);
            this.groupBoxSwapData.Controls.Add(this.buttonLoadSwapData);
            this.groupBoxSwapData.Controls.Add(this.buttonSaveSwapData);
            this.groupBoxSwapData.Location = new System.Drawing.Point(104, 16);
            this.groupBoxSwapData.Name = "groupBoxSwapData";
            this.groupBoxSwapData.Size = new System.Drawing.Size(344, 48);
            this.groupBoxSwapData.TabIndex = 7;
            this.groupBoxSwapData.TabStop = false;
            this.groupBoxSwapData.Text = "Swap data";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileName = "doc1";
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listView1.FullRowSelect = true;
            this.listView1.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.listView1.Location = new System.Drawing.Point(8, 61);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(585, 129);
            this.listView1.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listView1.TabIndex = 6;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseUp);
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Parameter";
            this.columnHeader1.Width = 222;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Value";
            this.columnHeader2.Width = 274;
            // 
            // labelCaption
            // 
            this.labelCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCaption.BackColor = System.Drawing.Color.Blue;
            this.labelCaption.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelCaption.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCaption.ForeColor = System.Drawing.Color.White;
            this.labelCaption.Location = new System.Drawing.Point(8, 40);
            this.labelCaption.Name = "labelCaption";
            this.labelCaption.Size = new System.Drawing.Size(576, 22);
            this.labelCaption.TabIndex = 8;
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.Visible = false;
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGrid1.Location = new System.Drawing.Point(8, 146);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(578, 202);
            this.propertyGrid1.TabIndex = 9;
            this.propertyGrid1.Visible = false;
            // 
            // FormDiagnostics
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(594, 473);
            this.Controls.Add(this.propertyGrid1);
            this.Controls.Add(this.labelCaption);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.groupBoxSuperUser);
            this.Controls.Add(this.groupBoxSensors);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpProvider1.SetHelpKeyword(this, "Diagnostics");
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 424);
            this.Name = "FormDiagnostics";
            this.helpProvider1.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Current Sensor Configuration";
            this.groupBoxSuperUser.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBoxSwapData.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion


        /// <summary> Clean up any resources being used. </summary>
        protected override void Dispose( bool disposing )
        {
            // components owns toolTip1, which was created with it, so disposing it also disposes
            // the tooltip. With disposing false only the base cleanup runs.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }


        /// <summary>
        /// Forwards text to StatusTextChange subscribers. The null check lets the form run without
        /// any host listening.
        /// </summary>
        private void StatusText(string text)
        {
            if (null != StatusTextChange)
            {
                StatusTextChange(text);
            }
        }


        /// <summary>
        /// Removes every row, then adds three new groups with the headers General, Channel 1 and
        /// Channel 2.
        /// </summary>
        private void ClearList()
        {
            listView1.Items.Clear();

            ListViewGroup group1 = new ListViewGroup("General", HorizontalAlignment.Left);
            ListViewGroup group2 = new ListViewGroup("Channel 1", HorizontalAlignment.Left);
            ListViewGroup group3 = new ListViewGroup("Channel 2", HorizontalAlignment.Left);
            group1.Header = "General";
            group1.Name = "listViewGroup1";
            group2.Header = "Channel 1";
            group2.Name = "listViewGroup2";
            group3.Header = "Channel 2";
            group3.Name = "listViewGroup3";
            this.listView1.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {group1,
            group2,
            group3});
        }

        /// <summary>
        /// Loads and shows the sensor of the clicked port. It locks the host UI and the super user
        /// group, loads the map in a mode chosen by access level, and handles the three load
        /// results. If the map loaded, it rebuilds the list and grid; otherwise it reports failure
        /// with a sound. It then enables buttons by sensor type and unlocks. There is no early
        /// return, so the final UILock(false) runs on every path.
        /// </summary>
        private void rb_Click(object sender, System.EventArgs e)
        {
            if (null != UILock)
            {
                UILock(true);
            }
            groupBoxSuperUser.Enabled = false;
            System.Windows.Forms.RadioButton rb = (System.Windows.Forms.RadioButton)sender;
            // MakeLinks set TabIndex to the position of the button, so it indexes the matching
            // port in m_SensorPorts directly.
            m_SensorPort = (BriroMexPort.SensorPort)m_SensorPorts[rb.TabIndex];
            // Keeps the shared copy that GetSensorPort returns in line with the port now shown.
            s_SensorPort = m_SensorPort;

            StatusText(ZalvaRel.CyneNo.ResString(118));
            // Stops SensorPortStatusChange and MakeLinks from overwriting the loading text until
            // the load ends.
            m_Loading = true;

            try
            {
                ClearList();
            }
            catch(System.Runtime.InteropServices.SEHException)
            {
                //Since the windows controls are not all managed, do don't want to display the stack trace here.
                //A user can always turn the live test off.
            }
            // SensorPortStatusChange tests this same concatenation with StartsWith to tell whether
            // a port that lost its sensor is the one on screen.
            string   name = m_SensorPort.PortDescription + m_SensorPort.SensorTypeDescription();
            labelCaption.Text = name;
            // Users at 0xf00 or above load the map in full read/write mode, and all others in
            // config mode.
            BralaVex.EModes mode = m_UserAccessLevel >= 0xf00 ? BralaVex.EModes.eFULLRDWR : BralaVex.EModes.eCONFIG;
            bool loaded = false;
            Cursor.Current = Cursors.WaitCursor;

            // Any result other than the three handled leaves loaded false. So does an OK or No
            // answer to the version prompt.
            switch ((BriroMexPort.SensorPort.ELoadSensorMapReturn)m_SensorPort.LoadSensorMap(mode))
            {
                case BriroMexPort.SensorPort.ELoadSensorMapReturn.Loaded:
                {
                    loaded = true;
                    break;
                }
                case BriroMexPort.SensorPort.ELoadSensorMapReturn.NotRecognized:
                {
                    TrayProgrammer.Class_Source.MessageBoxEx.Show(this, ZalvaRel.CyneNo.ResString(529), "Diagnostics");
                    break;
                }
                case BriroMexPort.SensorPort.ELoadSensorMapReturn.MismatchVersion:
                {
                    MessageBoxButtons   mb = MessageBoxButtons.OK;
                    string              Text = ZalvaRel.CyneNo.ResString(510);
                    // Only super users, whose group is visible, get a Yes/No prompt. Yes accepts
                    // the map despite the version mismatch; everyone else only sees an OK box and
                    // the load counts as failed.
                    if (groupBoxSuperUser.Visible)
                    {
                        Text += " Superuser, do you want to override?";
                        mb = MessageBoxButtons.YesNo;
                    }
                    DialogResult dr = TrayProgrammer.Class_Source.MessageBoxEx.Show(this, Text, "Diagnostics", mb);
                    if (DialogResult.Yes == dr)
                    {
                        loaded = true;
                    }
                    break;
                }
            }

            m_Loading = false;
            Cursor.Current = Cursors.Default;
            // A freshly loaded map has no edited range resets, so the conversion in
            // buttonSave_Click is switched off until one is edited.
            m_NeedConvertRangeToCounts = false;

            if (loaded)
            {
                // Cleared again because ClearList may have thrown above. RefreshData then rebuilds
                // both the list rows and the grid properties from the loaded map.
                listView1.Items.Clear();
                RefreshData();
                StatusText(m_strReady);
            }
            else
            {
                // Resource string 511 and the failure sound mark a map that was not loaded or was
                // refused at the prompt.
                StatusText(ZalvaRel.CyneNo.ResString(511));
                RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPFailure);
            }

            // Buttons follow the raw sensor type byte even when the load failed. Any non-zero type
            // enables save, erase and print. A value of 4 or more also enables A/D save, swap data
            // and Enable All. For example, type byte 2 gets only the first set and type byte 5
            // gets both.
            if (0 != (byte)m_SensorPort.SensorType)
            {
                groupBoxSuperUser.Enabled = true;
                buttonSave.Enabled = true;
                buttonADErase.Enabled = true;
                buttonPrint.Enabled = true;

                if (4 <= (byte)m_SensorPort.SensorType)
                {
                    buttonSaveADData.Enabled = true;
                    groupBoxSwapData.Enabled = true;
                    buttonEnableAll.Enabled = true;
                }
            }
            // Releases the lock taken at the top of the handler.
            if (null != UILock)
            {
                UILock(false);
            }
        }


        /// <summary>
        /// The container (this form) can be resized at anytime.
        /// Resize value column to width of ListView. (No data messages go in 1st)
        /// If ListView has items the scroll bar will eat some width.
        /// </summary>
        private void ResizeValueColumn()
        {
            try
            {
                if (listView1.Columns.Count > 0)
                {
                    // For example, a list 585 wide with a first column of 222 and a scroll bar of
                    // 17 gives 585-222-4-17 = 342 for the value column, or 359 while the list is
                    // empty.
                    int width = listView1.Width;
                    width -= listView1.Columns[0].Width;
                    width -= 4;//left and right padding
                    if (listView1.Items.Count > 0)
                    {
                        width -= m_ScrollBarWidth;
                    }
                    // An ArgumentOutOfRangeException from a missing second column is swallowed and
                    // the width left as it is.
                    listView1.Columns[1].Width = width;
                }
            }
            catch(System.ArgumentOutOfRangeException)
            {}
        }

        // Resize...
        protected override void OnResize(System.EventArgs e)
        {
            // Each wide control gets the client width less 15; for example, a client area of 594
            // by 473 gives 579. The list takes the height left below its top, less 8, and for
            // super users also less the super user group height. That group is then placed 3 below
            // the list.
            int x,y;
            Size WorkingArea = this.ClientSize;
            x = WorkingArea.Width-15;
            groupBoxSensors.Width = x;
            listView1.Width = x;
            y = m_UserAccessLevel >= 0xf00 ? groupBoxSuperUser.Height : 0;
            listView1.Height = ClientSize.Height - listView1.Top - 8 - y;
            groupBoxSuperUser.Top = listView1.Bottom + 3;
            groupBoxSuperUser.Width = x;
            labelCaption.Width = x;
            
            // Called after the list width changes so the value column keeps filling the rest of
            // the row.
            ResizeValueColumn();

            base.OnResize (e);
        }



        private void listView1_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            // Set the ListViewItemSorter property to a new ListViewItemComparer 
            // object and sort the ListView with it.
            this.listView1.ListViewItemSorter = new ListViewItemComparer(e.Column);
            // Each click makes a new comparer for the clicked column and re-sorts all rows.
            this.listView1.Sort();
        }


        // The class implements the IComparer interface. It compares the two items
        // based upon the text of the specified column. This will allow the user
        // to sort the items added to a list view control in ascending or descending
        // order. The text of the column to be compared is passed to the class
        // constructor.
        class ListViewItemComparer : System.Collections.IComparer
        {
            /// <summary>
            /// Sub item index to compare. Column 0 is the text of the item itself.
            /// </summary>
            private int col;
            public ListViewItemComparer()
            {
                col = 0;
            }
            public ListViewItemComparer(int column)
            {
                col = column;
            }
            public int Compare(Object x, Object y)
            {
                // A plain String.Compare on the column text, so numbers sort as text. For example,
                // 10 sorts before 9 because the digit 1 comes before 9.
                return String.Compare(((System.Windows.Forms.ListViewItem)x).SubItems[col].Text,((System.Windows.Forms.ListViewItem)y).SubItems[col].Text);
            }
        }


        /// <summary>
        /// Save changed constant buffer data to database.
        /// </summary>
        /// <param name="sender">Event owner.</param>
        /// <param name="e">Arguments.</param>
        private void buttonSaveToDB_Click(object sender, System.EventArgs e)
        {
            // The cursor in use is saved and put back at the end.
            Cursor c = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            FormSensorData  form = null;
            DialogResult    result = DialogResult.No;
            bool            needPop = false;
            string          name = (string)comboBoxDstConfiguration.SelectedItem;

            // Only the *New Record* entry asks for record details, and it can only be chosen once
            // the drop-down has filled the list. The detail form is pre-filled from the sensor:
            // serial number 1234 gives the config name S1234, and the comments come from the type
            // and configuration descriptions.
            if (comboBoxDstConfiguration.Enabled &&
                "*New Record*" == name)
            {
                needPop = true;
                string sn = m_SensorPort.SensorMap.Value(BralaVex.EMemoryID.SERIALNUMBER);
                form = new FormSensorData(comboBoxDstConfiguration);
                form.ConfigName = "S" + sn;
                form.SerialNumber = sn;
                form.Comment1 = m_SensorPort.SensorTypeDescription();
                form.Comment2 = m_SensorPort.BriefConfigurationDescription;
                form.Comment3 = m_SensorPort.Description + " S/N:" + m_SensorPort.SensorMap.Value(BralaVex.EMemoryID.SERIALNUMBER);
                form.ProgrammedBy = Environment.UserName;
                form.LabelText = "";
                result = form.ShowDialog();

                // Cancelling the detail form ends the save without touching the database or the
                // memory mode.
                if (DialogResult.OK != result)
                {
                    form.Dispose();
                    return;
                }
                // Processes pending window messages so the closed dialog is repainted before the
                // database work starts.
                System.Windows.Forms.Application.DoEvents();
            }

            Controls.ucDatabase ucdb = new TrayProgrammer.Controls.ucDatabase();
            // The memory mode of the map is raised to full read/write for the copy and set back
            // afterwards, so the mode chosen at load time stays in force.
            BralaVex.EModes mode = m_SensorPort.SensorMap.MemoryMode;
            m_SensorPort.SensorMap.MemoryMode = BralaVex.EModes.eFULLRDWR;
            // needPop and form tell ucDatabase whether a new record is built from the detail
            // form's fields. Success plays a sound, and a false result shows nothing here.
            if (ucdb.SensorToDb(name, needPop, form, m_SensorPort.Sensor))
            {
                RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPSuccess);
            }
            if (form != null)
                form.Dispose();
            m_SensorPort.SensorMap.MemoryMode = mode;

            Cursor.Current = c;
        }


        /// <summary>
        /// Fills the list only on the first drop-down while it is empty; later drop-downs reuse it.
        /// *New Record* goes first and is selected, followed by the ConfigurationList entries. Only
        /// then is Save to Database enabled.
        /// </summary>
        private void comboBoxDstConfiguration_DropDown(object sender, EventArgs e)
        {
            if (0 == comboBoxDstConfiguration.Items.Count)
            {
                Cursor c = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                comboBoxDstConfiguration.Items.Clear();
                comboBoxDstConfiguration.Items.Add("*New Record*");
                comboBoxDstConfiguration.SelectedIndex = 0;

                TrayProgrammer.Controls.ucDatabase ucdb = new Controls.ucDatabase();
                ArrayList list = ucdb.ConfigurationList(false);
                foreach (string item in list)
                {
                    comboBoxDstConfiguration.Items.Add(item);
                }
                comboBoxDstConfiguration.Enabled = true;
                Cursor.Current = c;

                buttonSaveToDB.Enabled = true;
            }
        }

        private void buttonPrint_Click(object sender, EventArgs e)
        {
            // fill with some text
            richTextBox1.Clear();
            richTextBox1.Font = new Font("Courier New", 8, System.Drawing.FontStyle.Regular);
            System.Text.StringBuilder line = new System.Text.StringBuilder();
            // Finds the longest parameter name so every value lines up in one column in the
            // fixed-width font.
            int lineLen = 0;
            foreach (ListViewItem vi in listView1.Items)
            {
                if ((int)vi.Text.Length > lineLen)
                {
                    lineLen = (int)vi.Text.Length;
                }
            }
            string resLine;
            // For example, a longest name of 12 characters gives {0,-12} {1}, which left-pads each
            // name to 12 characters, adds a space and then the value.
            string orderStatement = "{0,-" + lineLen + "} {1}\n";
            foreach (ListViewItem vi in listView1.Items)
            {
                // SubItems[1] is the Value column; the item text is the parameter name.
                resLine = string.Format(orderStatement, new object[] {vi.Text, vi.SubItems[1].Text});
                line.Append(resLine);
            }
            richTextBox1.Text = line.ToString();

            // The preview dialog shows printDoc, whose pages come from printDoc_PrintPage over the
            // text just built.
            printDoc.DefaultPageSettings = pgSettings;
            printPreviewDialog1.Document = printDoc;
            printPreviewDialog1.ShowDialog();
        }

        private void printDoc_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // Resets so that each preview or print pass starts again at the first character.
            m_nFirstChar = 0; 
        }

        private void printDoc_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // FormatRange lays out text from m_nFirstChar and returns where the next page must
            // start. More pages are requested while that point is short of the end of the text.
            m_nFirstChar = richTextBox1.FormatRange(false, e, m_nFirstChar, richTextBox1.TextLength);
            if (m_nFirstChar < richTextBox1.TextLength)
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false; 
            }
        }

        private void printDoc_EndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // Runs once the pass is over, after the last page has been laid out.
            richTextBox1.FormatRangeDone() ;
        }

        private void printDoc_QueryPageSettings(object sender, System.Drawing.Printing.QueryPageSettingsEventArgs e)
        {
            // Asked before each page, so every page gets zero top and left margins.
            e.PageSettings.Margins.Top = 0;
            e.PageSettings.Margins.Left = 0;
        }

        /// <summary>
        /// Menu texts come from the value list of the map item. The first character is the value
        /// stored in the map, and the text from index 2 is what the list shows. For example, an
        /// entry of code 3 writes 3 and displays its text part. Every config item whose Description
        /// matches a selected row and whose map item is of list type is updated.
        /// </summary>
        private void contextMenu1_ItemSelected(object sender, System.EventArgs e)
        {
            if (m_UserAccessLevel >= 0xf00)
            {
                System.Windows.Forms.MenuItem m = (System.Windows.Forms.MenuItem)sender;

                foreach (System.Windows.Forms.ListViewItem item in listView1.SelectedItems)
                {
                    string name1 = item.Text;
                    foreach (BriroMex.ConfigItem cfgItem in m_SensorPort.SensorMap.ConfigList)
                    {
                        if (cfgItem.Description == name1)
                        {
                            BriroMex.MemoryMap  mapItem = m_SensorPort.SensorMap.MemoryMapItem(cfgItem.MemoryId);
                            if (BralaVex.EListType.List == mapItem.ListType)
                            {
                                item.SubItems[1].Text = m.Text.Substring(2);
                                m_SensorPort.SensorMap.Value(cfgItem.MemoryId, m.Text.Substring(0, 1));
                            }
                        }
                    }
                }
            }
            // Repaints so the new text shows even when no list-type item matched.
            listView1.Refresh();
        }


        private void listView1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Editing from the list is only for users at 0xf00 or above; all others get no menu or
            // dialog.
            if (m_UserAccessLevel < 0xf00)
            {
                return;
            }

            // A left click only selects a row; any other button opens the editor for that row.
            if (System.Windows.Forms.MouseButtons.Left == e.Button)
            {
                return;
            }

            // MultiSelect is off, so at most one row is handled here.
            foreach (System.Windows.Forms.ListViewItem item in listView1.SelectedItems)
            {
                string      name1 = item.Text;
                string      value1 = item.SubItems[1].Text;
                foreach (BriroMex.ConfigItem cfgItem in m_SensorPort.SensorMap.ConfigList)
                {
                    // Rows are tied to config items by description. The break at the end stops at
                    // the first match.
                    if (cfgItem.Description == name1)
                    {
                        BriroMex.MemoryMap  mapItem = m_SensorPort.SensorMap.MemoryMapItem(cfgItem.MemoryId);

                        if (BralaVex.EListType.List == mapItem.ListType)
                        {
                            // The menu is rebuilt for each right-click from the value list of the
                            // row's map item.
                            contextMenu1.MenuItems.Clear();
                            foreach (string list1 in mapItem.ValueList)
                            {
                                System.Windows.Forms.MenuItem menuitem = new System.Windows.Forms.MenuItem(list1);
                                // Ticks the entry whose text from index 2 equals the value shown,
                                // the same split contextMenu1_ItemSelected uses.
                                if (list1.Substring(2) == value1)//check current value
                                {
                                    menuitem.Checked = true;
                                }
                                // Entries that contain default after their first character are
                                // drawn as the menu default. A match at index 0 is not counted.
                                if (list1.LastIndexOf("default") > 0)//mark default
                                {
                                    menuitem.DefaultItem = true;
                                }
                                menuitem.Click += new System.EventHandler(contextMenu1_ItemSelected);
                                contextMenu1.MenuItems.Add(menuitem);
                            }
                            System.Drawing.Point pt = new System.Drawing.Point(e.X, e.Y);
                            contextMenu1.Show(listView1, pt);
                        }
                        else if (BralaVex.EListType.ERang == mapItem.ListType)
                        {
                            FormRangeEdit range = new FormRangeEdit();
                            range.Description = name1;
                            range.Maximum = mapItem.RangeHigh;
                            range.Minimum = mapItem.RangeLow;
							// REQSWV is shown divided by 10 in the refresh code, so it is edited
							// with one decimal place.
							if (cfgItem.MemoryId == BralaVex.EMemoryID.REQSWV)
							{
								range.DecimalPlaces = 1;//sigh
							}
                            range.Number = value1;
                            System.Windows.Forms.DialogResult rslt = range.ShowDialog();
                            if (System.Windows.Forms.DialogResult.OK == rslt)
                            {
                                string num = range.Number;
                                if (cfgItem.MemoryId == BralaVex.EMemoryID.REQSWV)
                                {
                                    // Removes the point and keeps two digits so the stored value
                                    // goes back to tenths; for example, 2.5 becomes 25.
                                    num = num.Replace(".", "").Substring(0, 2);//sigh
                                }
                                item.SubItems[1].Text = num;
                                // The shown text and the value in the map change together. The
                                // sensor itself is written only by buttonSave_Click.
                                m_SensorPort.SensorMap.Value(cfgItem.MemoryId, num);
                            }
                            range.Dispose();
                        }

                        // Right-clicking any of the four range reset items sets the flag, whether
                        // or not the edit is accepted. buttonSave_Click reads it to convert the
                        // ranges before flashing.
                        if (BralaVex.EMemoryID.OPRANGE1RST == mapItem.MemoryId ||
                            BralaVex.EMemoryID.OPRANGE2RST == mapItem.MemoryId ||
                            BralaVex.EMemoryID.RELRANGE1RST == mapItem.MemoryId ||
                            BralaVex.EMemoryID.RELRANGE2RST == mapItem.MemoryId)
                        {
                            m_NeedConvertRangeToCounts = true;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The steps run in a fixed order: SaveSensorMap first, then ConvertRangeToCounts if a
        /// range reset was edited, then Flash. A failed save skips both later steps. The button and
        /// the UI lock are released on every path.
        /// </summary>
        private void buttonSave_Click(object sender, System.EventArgs e)
        {
            StatusText(ZalvaRel.CyneNo.ResString(119));
            buttonSave.Enabled = false;
            if (null != UILock)
            {
                UILock(true);
            }
            if (m_SensorPort.SaveSensorMap(BralaVex.EModes.eFULLRDWR))
            {
                if (m_NeedConvertRangeToCounts)
                {
                    m_SensorPort.ConvertRangeToCounts();
                }
                if (m_SensorPort.Flash())
                {
                    StatusText(m_strReady);
                    RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPSuccess);
                }
                else
                {
                    StatusText(ZalvaRel.CyneNo.ResString(504));
                    RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPFailure);
                }
            }
            else
            {
                StatusText(ZalvaRel.CyneNo.ResString(512));
                RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPFailure);
            }
            buttonSave.Enabled = true;
            if (null != UILock)
            {
                UILock(false);
            }
        }


        /// <summary>
        /// Result codes: 0 means erased, 1 means nothing to erase and 2 means failed. Any other
        /// value trips a Trace.Assert that shows the value.
        /// </summary>
        private void buttonADErase_Click(object sender, System.EventArgs e)
        {
            Button button = (Button)sender;
            button.Enabled = false;
            Cursor c = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            int result = m_SensorPort.ADErase();
            string title = "Program Sensor";
            switch (result)
            {
                case 2:
                {
                    TrayProgrammer.Class_Source.MessageBoxEx.Show(this, "Failed to Erase data.", title, 
                                        MessageBoxButtons.OK, 
                                        MessageBoxIcon.Error);
                    break;
                }
                case 1:
                {
                    TrayProgrammer.Class_Source.MessageBoxEx.Show(this, "No data to erase.", title, 
                                        MessageBoxButtons.OK, 
                                        MessageBoxIcon.Exclamation);
                    break;
                }
                case 0:
                {
                    TrayProgrammer.Class_Source.MessageBoxEx.Show(this, "A/D has been erased.", title, 
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                    break;
                }
                default:
                {
                    System.Diagnostics.Trace.Assert(false,"Error","Unknown value!" + result);
                    break;
                }
            }
            Cursor.Current = c;
            button.Enabled = true;
        }


        /// <summary>
        /// Reads the A/D block from the sensor and, if it is not empty, writes it as CSV to a file
        /// the user picks.
        /// </summary>
        private void buttonSaveADData_Click(object sender, System.EventArgs e)
        {
            Button button = (Button)sender;
            button.Enabled = false;
            StatusText("Reading A/D Data...");
            Cursor c = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            byte[] datablock = m_SensorPort.ADData;
            Cursor.Current = c;

            // An empty block skips the dialog and leaves only the ready text.
            if (0 < datablock.Length)
            {
                StatusText("Save A/D Data...");
                saveFileDialog1.Filter = "AD Data (*.csv)|*.csv|All Files (*.*)|*.*";
                saveFileDialog1.DefaultExt = ".csv";
                saveFileDialog1.FileName = "AD Data.csv";
                saveFileDialog1.RestoreDirectory = true;

                // Starting at Retry shows the dialog at least once. OK after writing, or Cancel,
                // ends the loop; a Retry answer to an I/O error, or OpenFile returning null, opens
                // it again.
                DialogResult dr = DialogResult.Retry;
                while (DialogResult.Retry == dr)
                {
                    dr = saveFileDialog1.ShowDialog();
                    if (DialogResult.OK == dr)
                    {
                        try
                        {
                            Stream stream = null;
                            if ((stream = saveFileDialog1.OpenFile()) != null)
                            {
                                System.IO.TextWriter tw = new StreamWriter(stream);
                                // Byte 0 holds the number of pairs, and each pair then takes 4
                                // bytes as two big-endian 16-bit values. For example, bytes 1, 2,
                                // 3, 4 after the count give 1*256+2 = 258 and 3*256+4 = 772,
                                // written as 258,772.
                                short   iter = (short)datablock[0];

                                short   cnt = 1;
                                // The count goes on the first line, with a trailing comma.
                                tw.WriteLine(iter.ToString() + ",");
                                for (int i = 0; i < iter; i++)
                                {
                                    int op = datablock[cnt]*256 + datablock[cnt+1];
                                    int re = datablock[cnt+2]*256 + datablock[cnt+3];
                                    tw.WriteLine(op.ToString() + "," + re.ToString());
                                    cnt += 4;
                                }
                                // Closing the writer flushes the buffered lines before the stream
                                // is closed.
                                tw.Close();
                                stream.Close();
                                dr = DialogResult.OK;
                            }
                            else
                            {
                                dr = DialogResult.Retry;
                            }
                        }
                        catch(System.IO.IOException ex)
                        {
                            dr = MessageBoxEx.Show(this, ex.Message, "File Save", 
                                                   MessageBoxButtons.RetryCancel, 
                                                   MessageBoxIcon.Error);
                        }
                    }
                }
            }
            button.Enabled = true;
            StatusText(m_strReady);
        }





        /// <summary>
        /// Uses the same result codes as buttonADErase_Click: 0 copied, 1 nothing to copy, 2
        /// failed, anything else asserts.
        /// </summary>
        private void buttonConst2Swap_Click(object sender, System.EventArgs e)
        {
            //Assume swap buffer is arranged so that read address is constant map
            Button button = (Button)sender;
            button.Enabled = false;
            Cursor c = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            int result = m_SensorPort.Const2Swap();
            string title = "Program Sensor";
            switch (result)
            {
                case 2:
                {
                    TrayProgrammer.Class_Source.MessageBoxEx.Show(this, "Failed to copy Constants to Swap area.", title, 
                                        MessageBoxButtons.OK, 
                                        MessageBoxIcon.Error);
                    break;
                }
                case 1:
                {
                    TrayProgrammer.Class_Source.MessageBoxEx.Show(this, "No Constants to copy.", title, 
                                        MessageBoxButtons.OK, 
                                        MessageBoxIcon.Exclamation);
                    break;
                }
                case 0:
                {
                    TrayProgrammer.Class_Source.MessageBoxEx.Show(this, "Constants have been copied.", title, 
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                    break;
                }
                default:
                {
                    System.Diagnostics.Trace.Assert(false,"Error","Unknown value!" + result);
                    break;
                }
            }
            Cursor.Current = c;
            button.Enabled = true;
            // Whatever the result, Save, Swap > Const and Print are enabled afterwards.
            buttonSaveSwapData.Enabled = true;
            buttonSwap2Const.Enabled = true;
            buttonPrint.Enabled = true;
        }


        /// <summary>
        /// Result codes 0, 1 and 2 map to message boxes as in buttonConst2Swap_Click, and other
        /// values assert. No other buttons change state here.
        /// </summary>
        private void buttonSwap2Const_Click(object sender, System.EventArgs e)
        {
            //Assume swap buffer is arranged so that read address is constant map
            Button button = (Button)sender;
            button.Enabled = false;
            Cursor c = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            int result = m_SensorPort.Swap2Const();
            string title = "Program Sensor";
            switch (result)
            {
                case 2:
                {
                    TrayProgrammer.Class_Source.MessageBoxEx.Show(this, "Failed to copy Constants to Swap area.", title, 
                                        MessageBoxButtons.OK, 
                                        MessageBoxIcon.Error);
                    break;
                }
                case 1:
                {
                    TrayProgrammer.Class_Source.MessageBoxEx.Show(this, "No Constants to copy.", title, 
                                        MessageBoxButtons.OK, 
                                        MessageBoxIcon.Exclamation);
                    break;
                }
                case 0:
                {
                    TrayProgrammer.Class_Source.MessageBoxEx.Show(this, "Constants have been copied.", title, 
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                    break;
                }
                default:
                {
                    System.Diagnostics.Trace.Assert(false,"Error","Unknown value!" + result);
                    break;
                }
            }
            Cursor.Current = c;
            button.Enabled = true;
        }


        /// <summary>
        /// Locks the swap group, the host and the whole form while swap data is read from the
        /// sensor and written to a file. Every lock is released at the end whatever the outcome.
        /// </summary>
        private void buttonSaveSwapData_Click(object sender, System.EventArgs e)
        {
            groupBoxSwapData.Enabled = false;
            StatusText("Reading Swap Data...");
            if (null != UILock)
            {
                UILock(true);
            }
            this.Enabled = false;
            Cursor c = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            //For non-smart sensors, read and/or save in a_maps does not include contents of swap buffer.
            //Assume swap buffer is arranged so that read address is constant map
            m_SensorPort.TrayLedControl(BralaVex.ELedMode.BlinkRed);
            // The tray LED blinks red only around the read of SwapData and turns green again
            // whatever came back.
            byte[] datablock = m_SensorPort.SwapData;
            m_SensorPort.TrayLedControl(BralaVex.ELedMode.Green);
            // A null or empty block offers nothing to save and shows a plain message box instead.
            if (null != datablock && 0 < datablock.Length)
            {
                StatusText("Save Swap Data...");
                saveFileDialog1.Filter = "SwapData(*.ipxc)|*.ipxc|All Files (*.*)|*.*";
                saveFileDialog1.DefaultExt = ".ipxc";
                saveFileDialog1.FileName = "SwapData.ipxc";
                saveFileDialog1.RestoreDirectory = true;

                DialogResult dr = saveFileDialog1.ShowDialog();
                if (DialogResult.OK == dr)
                {
                    FileStream stream = null;
                    BinaryWriter writer = null;
                    try
                    {
                        // Stored before the file is opened, so buttonEdit_Click gets the path even
                        // if writing then fails.
                        m_ipxcFilename = saveFileDialog1.FileName;
                        // FileMode.Create replaces any existing file. The bytes are written one by
                        // one, with no header.
                        stream = new FileStream(m_ipxcFilename, FileMode.Create, FileAccess.Write, FileShare.None);
                        writer = new BinaryWriter(stream);
                        for (int i = 0; i < datablock.Length; i++)
                        {
                            writer.Write(datablock[i]);
                        }
                        writer.Close();
                        stream.Close();
                    }
                    catch(System.Runtime.Serialization.SerializationException ex)
                    {
                        TrayProgrammer.Class_Source.MessageBoxEx.Show(this,"Failed to serialize. Reason: " + ex.Message);
                    }
                    catch(System.IO.IOException ex)
                    {
                        if (null != stream)
                        {
                            stream.Close();
                        }
                        TrayProgrammer.Class_Source.MessageBoxEx.Show(this, ex.Message);
                    }
                    catch(System.UnauthorizedAccessException ex)
                    {
                        TrayProgrammer.Class_Source.MessageBoxEx.Show(this, ex.Message);
                    }
                }
                // Reset puts the dialog back to its defaults, which is why the A/D save sets its
                // filter and name again each time.
                saveFileDialog1.Reset();
            }
            else
            {
                MessageBox.Show("No swap data was retrieved.");
            }

            groupBoxSwapData.Enabled = true;
            Cursor.Current = c;
            if (null != UILock)
            {
                UILock(false);
            }
            this.Enabled = true;
            StatusText(m_strReady);
        }


        /// <summary>
        /// Reads a swap file chosen by the user and writes its bytes to the sensor swap area. The
        /// host, the form and the cursor are locked only after a file was accepted in the dialog.
        /// </summary>
        private void buttonLoadSwapData_Click(object sender, System.EventArgs e)
        {
            openFileDialog1.Filter = "SwapData(*.ipxc)|*.ipxc|All Files (*.*)|*.*";
            openFileDialog1.DefaultExt = ".ipxc";
            openFileDialog1.FileName = "SwapData.ipxc";
            openFileDialog1.RestoreDirectory = true;

            DialogResult dr = openFileDialog1.ShowDialog();
            if (DialogResult.OK == dr)
            {
                StatusText("Writing Swap Data...");
                if (null != UILock)
                {
                    UILock(true);
                }
                this.Enabled = false;
                Cursor c = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;


                FileInfo fi = new FileInfo(openFileDialog1.FileName);
                // For an existing file, only a length of exactly 512 bytes is read. Any other size
                // skips the transfer without a message.
                if (!fi.Exists || 512L == fi.Length)
                {
                    byte[] datablock = new byte[fi.Length];
                    FileStream stream = null;
                    BinaryReader reader = null;
                    bool read = false;
                    try
                    {
                        stream = new FileStream(openFileDialog1.FileName, FileMode.Open, FileAccess.Read, FileShare.None);
                        reader = new BinaryReader(stream);
                        for (int i = 0; i < datablock.Length; i++)
                        {
                            datablock[i] = reader.ReadByte();
                        }
                        reader.Close();
                        stream.Close();
                        read = true;
                    }
                    catch(System.Runtime.Serialization.SerializationException ex)
                    {
                        TrayProgrammer.Class_Source.MessageBoxEx.Show(this,"Failed to serialize. Reason: " + ex.Message);
                    }
                    catch(System.IO.IOException ex)
                    {
                        if (null != stream)
                        {
                            stream.Close();
                        }
                        TrayProgrammer.Class_Source.MessageBoxEx.Show(this, ex.Message);
                    }
                    finally
                    {
                        // The block is sent to the sensor only when every byte was read. The LED
                        // blinks red during the write and turns green afterwards.
                        if (read)
                        {
                            bool enabled = false;
                            m_SensorPort.TrayLedControl(BralaVex.ELedMode.BlinkRed);
                            m_SensorPort.SwapData = datablock;
                            enabled = true;
                            m_SensorPort.TrayLedControl(BralaVex.ELedMode.Green);
                            // After a load, the data can be copied back to constants, saved again
                            // or printed.
                            buttonSwap2Const.Enabled = enabled;
                            buttonSaveSwapData.Enabled = enabled;
                            buttonPrint.Enabled = enabled;
                        }
                    }
                }

                Cursor.Current = c;
                if (null != UILock)
                {
                    UILock(false);
                }
                this.Enabled = true;
            }
            StatusText(m_strReady);
        }


        /// <summary>
        /// With a saved swap file, the editor starts with that path in quotes as its argument.
        /// Without one, only the editor starts. A program that cannot be started raises
        /// Win32Exception, which is shown in a message box.
        /// </summary>
        private void buttonEdit_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (m_ipxcFilename.Length > 0)
                {
                    if (m_FileEditor.Length > 0)
                    {
                        Process process = new Process();
                        process.StartInfo.FileName = m_FileEditor;
                        process.StartInfo.Arguments = "\"" + m_ipxcFilename + "\"";
                        process.StartInfo.Verb = "Open";
                        process.StartInfo.CreateNoWindow = true;
                        process.Start();
                    }
                    else
                    {
                        System.Diagnostics.Process.Start("\""+m_ipxcFilename+"\"");
                    }
                }
                else
                {
                    System.Diagnostics.Process.Start("\""+m_FileEditor+"\"");
                }
            }
            catch(System.ComponentModel.Win32Exception ex)
            {
                MessageBoxEx.Show(this, ex.Message, "Start Process");
            }
        }


        private void buttonEnableAll_Click(object sender, System.EventArgs e)
        {
            // Writes a fixed literal into PRGMATRIX of the map, then clears and rebuilds the list
            // and grid from it.
            m_SensorPort.SensorMap.Value(BralaVex.EMemoryID.PRGMATRIX, "281474976710655");
            listView1.Items.Clear();
            RefreshData();
        }

        /// <summary>
        /// Lays out one radio button per port from left to right inside groupBoxSensors, wrapping
        /// to new rows as needed. Each button subscribes its port's status events, and then the
        /// status text is set: the ready text if any port has a sensor, otherwise resource string
        /// 121.
        /// </summary>
        private void MakeLinks()
        {
            int x = 10, y = 13;
            bool enabled = false;

            System.Windows.Forms.RadioButton rb;
            foreach (BriroMexPort.SensorPort sp in m_SensorPorts)
            {
                rb = new System.Windows.Forms.RadioButton();
                // TabIndex is the position of the button, equal to the port's index in
                // m_SensorPorts, which rb_Click relies on.
                rb.TabIndex = m_RadioButtons.Count;
                rb.Location = new System.Drawing.Point(x, y);
                rb.Text = sp.PortDescription;
                rb.Name = sp.PortDescription;
                rb.Click += new System.EventHandler(rb_Click);
                Graphics g = rb.CreateGraphics();
                // The width is the measured text width rounded up plus 25. For example, text 61.3
                // wide gives 62+25 = 87.
                int w = Convert.ToInt32(Math.Ceiling(g.MeasureString(rb.Text, rb.Font).Width));
                rb.Width = w + 25;
                toolTip1.SetToolTip(rb, m_LinkText);
                // Each port's status events go to SensorPortStatusChange, which may be called from
                // another thread.
                sp.SensorPortStatusChange += new BriroMexPort.SensorPort.SensorPortStatusChangeEventHandler(SensorPortStatusChange);
                // A port with no sensor gets a disabled button, so it cannot be loaded.
                rb.Enabled = (BralaVex.ESensorType.None != sp.SensorType);
                if (rb.Enabled)
                {
                    enabled = true;
                }
                m_RadioButtons.Add(rb);

                // A button past the right edge of the group moves to a new row at x = 10, one
                // button height plus 5 lower, and the group grows to hold it.
                if (rb.Right > this.groupBoxSensors.Width)
                {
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

                // Added only after its final position is set.
                this.groupBoxSensors.Controls.Add(rb);
            }
            if (enabled)
            {
                if (!m_Loading)
                {
                    StatusText(m_strReady);
                }
            }
            else
            {
                StatusText(ZalvaRel.CyneNo.ResString(121));
            }
        }

        protected void SensorPortStatusChange(BriroMexPort.SensorPort sensorPort)
        {
            //For some reason this is called with broken ports, for example comm4 is toggled off, the comm5 disabled
            if (this.InvokeRequired)
            {
                SensorPortStatusChangeDelegate sscd = new SensorPortStatusChangeDelegate(SensorPortStatusChange);
                this.BeginInvoke(sscd, new object[] {sensorPort});
            }
            else
            {
                if (!m_Loading)//if m_Loading may be called past last port deletion
                {
                    bool enabled = false;
                    foreach (System.Windows.Forms.RadioButton rb in m_RadioButtons)
                    {
                        if (rb.Name == sensorPort.PortDescription)
                        {
                            // h records whether the button was enabled before. The shown data is
                            // cleared only when a sensor goes away, not for a port that was
                            // already empty.
                            bool h = rb.Enabled;
                            rb.Enabled = (BralaVex.ESensorType.None != sensorPort.SensorType);
                            if (!rb.Enabled)
                            {
                                if (h)
                                {
                                    // The caption starts with the port description plus the sensor
                                    // type text, as set by rb_Click. Only a match clears the list
                                    // and disables the super user group.
                                    if (labelCaption.Text.StartsWith(sensorPort.PortDescription + sensorPort.SensorTypeDescription()))
                                    {
                                        ClearList();
                                        labelCaption.Text = "";
                                        groupBoxSuperUser.Enabled = false;
                                    }
                                    rb.Checked = false;
                                }
                            }
                        }
                        if (rb.Enabled)
                        {
                            enabled = true;
                        }
                    }
                    // The ready text shows while any port still has a sensor; otherwise resource
                    // string 121 is shown.
                    if (enabled)
                    {
                        if (!m_Loading)
                        {
                            StatusText(m_strReady);
                        }
                    }
                    else
                    {
                        StatusText(ZalvaRel.CyneNo.ResString(121));
                    }
                }
            }
        }

        /// <summary>
        /// Fills the list view and the property grid from the sensor map.
        /// </summary>
        private void RefreshData()
        {
            // The list is rebuilt first, then the grid. The grid rebuild also refills
            // s_ht_settings, which GetEid and the bag handlers read.
            RefreshListViewData();
            RefreshPropertyGridData();
        }


        /// <summary>
        /// Rebuilds the property grid from the config list of the map. It uses the same visibility
        /// and display formatting as RefreshListViewData, and also records each shown name with its
        /// memory id for GetEid and the bag handlers.
        /// </summary>
        private void RefreshPropertyGridData()
        {
            string prgMatrix18 = m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.PRGMATRIX18);
            // Convert.ToBoolean takes only True or False text, in any case. An empty raw value
            // counts as false.
            bool enabled = (0 < prgMatrix18.Length) ? Convert.ToBoolean(prgMatrix18) : false;
            bag1.Properties.Clear();
            // Cleared together with the bag so names from an earlier sensor cannot resolve any
            // more.
            s_ht_settings.Clear();
            BriroMex.SensorMap sensorMap = m_SensorPort.SensorMap;

            foreach (BriroMex.ConfigItem iter in sensorMap.ConfigList)
            {
                // An item needs an access level at or below the user's and must be readable in the
                // map.
                if (m_UserAccessLevel >= iter.Access && 
                    sensorMap.ReadWrite(iter.MemoryId, BralaVex.EReadWrite.eRD))
                {
                    bool readable = false;
                    if (m_UserAccessLevel >= 0xf00)
                    {
                        readable = true;
                    }
                    else
                    {
                        // Below 0xf00, an item is shown if its ProgramMatrixId lies between 85 and
                        // 133 and the raw value of that entry is True. An id of 0 or one outside
                        // the range hides it.
                        if (0 != (int)iter.ProgramMatrixId
                            && 85 <= (int)iter.ProgramMatrixId
                            && 133 >= (int)iter.ProgramMatrixId)
                        {
                            prgMatrix18 = sensorMap.RawValue(iter.ProgramMatrixId);
                            readable = (0 < prgMatrix18.Length) ? Convert.ToBoolean(prgMatrix18) : false;
                        }
                        else
                        {
                            readable = false;
                        }

                        // Fallback: while PRGMATRIX18 is false, items whose ChannelMask lacks bit
                        // 1 are still shown. For example, mask 1 shows, while mask 2 or 3 does
                        // not.
                        if (!readable && false == enabled && 0 == (iter.ChannelMask & 2))
                        {
                            readable = true;
                        }
                    }

                    if (readable)
                    {
                        string name = iter.Description;
                        string value = sensorMap.Value(iter.MemoryId);
                        switch (iter.MemoryId)
                        {
                            case BralaVex.EMemoryID.HDWREV:
                            {
                                // For example, a raw value of 18 becomes hex 12, and a point is
                                // put before the last digit, giving 1.2.
                                value = string.Format("{0:X2}", Convert.ToInt16(value));
                                value = value.Insert(value.Length-1,".");
                                break;
                            }
                            case BralaVex.EMemoryID.SWREV:
                            {
                                value = string.Format("{0:X2}", Convert.ToInt16(value));
                                value = value.Insert(value.Length-1,".");
                                break;
                            }
                            case BralaVex.EMemoryID.REQSWV:
                            {
                                // For example, a raw value of 25 becomes 25/10 = 2.5, shown with
                                // the two default decimals of N as 2.50 in a culture that uses a
                                // point.
                                value = string.Format("{0,2:N}", Convert.ToDecimal(value)/10);
                                break;
                            }
                        }
                        // Only users below 0xf00 see range values divided by 100. For example,
                        // 1500 shows as 15.00, while super users see the raw number.
                        if (m_UserAccessLevel < 0xf00)
                        {
                            switch (iter.MemoryId)
                            {
                                case BralaVex.EMemoryID.MAXRANGEOP:
                                {
                                    value = string.Format("{0,2:N}", Convert.ToDecimal(value)/100);
                                    break;
                                }
                                case BralaVex.EMemoryID.MAXRANGEREL:
                                {
                                    value = string.Format("{0,2:N}", Convert.ToDecimal(value)/100);
                                    break;
                                }
                                case BralaVex.EMemoryID.OPRANGE1RST:
                                {
                                    value = string.Format("{0,2:N}", Convert.ToDecimal(value)/100);
                                    break;
                                }
                                case BralaVex.EMemoryID.OPRANGE2RST:
                                {
                                    value = string.Format("{0,2:N}", Convert.ToDecimal(value)/100);
                                    break;
                                }
                                case BralaVex.EMemoryID.RELRANGE1RST:
                                {
                                    value = string.Format("{0,2:N}", Convert.ToDecimal(value)/100);
                                    break;
                                }
                                case BralaVex.EMemoryID.RELRANGE2RST:
                                {
                                    value = string.Format("{0,2:N}", Convert.ToDecimal(value)/100);
                                    break;
                                }
                            }
                        }
                        if (!enabled && m_UserAccessLevel < 0xf00)
                        {
                            // For example, a name such as Channel 1 Gain becomes Gain when
                            // ChannelMask is not 2. The value is stripped the same way.
                            if (2 != iter.ChannelMask)//Strip ch1
                            {
                                name = name.Replace("Channel 1 ", "");
                                value = value.Replace("Channel 1 ", "");
                            }
                        }
                        // Names must be unique within one refresh, because Hashtable.Add throws
                        // ArgumentException on a repeated key.
                        s_ht_settings.Add(name, iter.MemoryId);
                        
                        BriroMex.MemoryMap mapItem = m_SensorPort.SensorMap.MemoryMapItem(iter.MemoryId);
                        CHPropertyGrid.PropertySpec propItem;
                        // List-type items get ListConverter for a drop-down, and all others are
                        // plain strings. Map entries that are only readable are marked ReadOnly
                        // below.
                        if (BralaVex.EListType.List == mapItem.ListType)
                        {
                            propItem = new CHPropertyGrid.PropertySpec(name, 
                                                 "System.String", 
                                                 iter.Category, 
                                                 name, 
                                                 null, 
                                                 "", 
                                                 typeof(ListConverter));
                        }
                        else
                        {
                            propItem = new CHPropertyGrid.PropertySpec(name,
                                                 "System.String",
                                                 iter.Category);
                        }
                        if (BralaVex.EReadWrite.eRD == mapItem.ReadWrite)
                        {
                            propItem.Attributes = new System.Attribute[]{System.ComponentModel.ReadOnlyAttribute.Yes};
                        }

                        bag1.Properties.Add(propItem);
                    }
                }
            }
            // Setting SelectedObject makes the grid read every property through bag2_GetValue.
            this.propertyGrid1.SelectedObject = bag1;
        }
        private void bag2_GetValue(object sender, CHPropertyGrid.PropertySpecEventArgs e)
        {
            // The property name is the text shown, which may have had Channel 1 stripped, and
            // s_ht_settings is keyed by that same text.
            string name1 = e.Property.Name.ToString();
            BralaVex.EMemoryID eid = (BralaVex.EMemoryID)s_ht_settings[name1];
            BriroMex.SensorMap  sensorMap = m_SensorPort.SensorMap;
            string value = sensorMap.Value(eid);
            // Returns the raw map value, not the formatted text the refresh builds. For example,
            // REQSWV gives 25 rather than 2.50.
            e.Value = value;
        }

        private void bag2_SetValue(object sender, CHPropertyGrid.PropertySpecEventArgs e)
        {
            string name1 = e.Property.Name.ToString();
            BralaVex.EMemoryID eid = (BralaVex.EMemoryID)s_ht_settings[name1];
            BriroMex.SensorMap  sensorMap = m_SensorPort.SensorMap;
            BriroMex.MemoryMap mapItem = sensorMap.MemoryMapItem(eid);
            string              value = (string)e.Value;
            if (BralaVex.EListType.List == mapItem.ListType)
            {
                // A list value is cut to its first character, the stored code, as in
                // contextMenu1_ItemSelected. Other types are written as typed.
                value = value.Substring(0, 1);
            }
            sensorMap.Value(eid, value);
        }


        /// <summary>
        /// Rebuilds the list rows from the config list of the map, using the same visibility and
        /// formatting rules as RefreshPropertyGridData. Rows are collected in a SortedList keyed by
        /// name, so they appear in key order whatever order the config list has.
        /// </summary>
        private void RefreshListViewData()
        {
            string prgMatrix18 = m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.PRGMATRIX18);
            bool enabled = (0 < prgMatrix18.Length) ? Convert.ToBoolean(prgMatrix18) : false;

            SortedList tmp = new SortedList();
            BriroMex.SensorMap sensorMap = m_SensorPort.SensorMap;
            foreach (BriroMex.ConfigItem iter in sensorMap.ConfigList)
            {
                if (m_UserAccessLevel >= iter.Access && 
                    sensorMap.ReadWrite(iter.MemoryId, BralaVex.EReadWrite.eRD))
                {

                    bool readable = false;
                    if (m_UserAccessLevel >= 0xf00)
                    {
                        readable = true;
                    }
                    else
                    {
                        if (0 != (int)iter.ProgramMatrixId
                            && 85 <= (int)iter.ProgramMatrixId
                            && 133 >= (int)iter.ProgramMatrixId)
                        {
                            prgMatrix18 = sensorMap.RawValue(iter.ProgramMatrixId);
                            readable = (0 < prgMatrix18.Length) ? Convert.ToBoolean(prgMatrix18) : false;
                        }
                        else
                        {
                            readable = false;
                        }

                        if (!readable && false == enabled && 0 == (iter.ChannelMask & 2))
                        {
                            readable = true;
                        }
                    }

                    if (readable)
                    {
                        string name1 = iter.Description;
                        string value1 = sensorMap.Value(iter.MemoryId);
                        switch (iter.MemoryId)
                        {
                            case BralaVex.EMemoryID.HDWREV:
                            {
                                value1 = string.Format("{0:X2}", Convert.ToInt16(value1));
                                value1 = value1.Insert(value1.Length-1,".");
                                break;
                            }
                            case BralaVex.EMemoryID.SWREV:
                            {
                                value1 = string.Format("{0:X2}", Convert.ToInt16(value1));
                                value1 = value1.Insert(value1.Length-1,".");
                                break;
                            }
                            case BralaVex.EMemoryID.REQSWV:
                            {
                                value1 = string.Format("{0,2:N}", Convert.ToDecimal(value1)/10);
                                break;
                            }
                        }
                        if (m_UserAccessLevel < 0xf00)
                        {
                            switch (iter.MemoryId)
                            {
                                case BralaVex.EMemoryID.MAXRANGEOP:
                                {
                                    value1 = string.Format("{0,2:N}", Convert.ToDecimal(value1)/100);
                                    break;
                                }
                                case BralaVex.EMemoryID.MAXRANGEREL:
                                {
                                    value1 = string.Format("{0,2:N}", Convert.ToDecimal(value1)/100);
                                    break;
                                }
                                case BralaVex.EMemoryID.OPRANGE1RST:
                                {
                                    value1 = string.Format("{0,2:N}", Convert.ToDecimal(value1)/100);
                                    break;
                                }
                                case BralaVex.EMemoryID.OPRANGE2RST:
                                {
                                    value1 = string.Format("{0,2:N}", Convert.ToDecimal(value1)/100);
                                    break;
                                }
                                case BralaVex.EMemoryID.RELRANGE1RST:
                                {
                                    value1 = string.Format("{0,2:N}", Convert.ToDecimal(value1)/100);
                                    break;
                                }
                                case BralaVex.EMemoryID.RELRANGE2RST:
                                {
                                    value1 = string.Format("{0,2:N}", Convert.ToDecimal(value1)/100);
                                    break;
                                }
                            }
                        }
                        // The first item with a given name wins, and later items with the same
                        // description are dropped.
                        if (!tmp.Contains(name1))
                        {
                            // When the PRGMATRIX18 flag is set, or for super users, names are kept
                            // as they are. Otherwise items whose mask is exactly 2 are left out,
                            // and Channel 1 is stripped from the rest.
                            if (enabled || m_UserAccessLevel >= 0xf00)
                            {
                                tmp.Add(name1,value1);
                            }
                            else
                            {
                                if (2 != iter.ChannelMask)//Strip ch1
                                {
                                    tmp.Add(name1.Replace("Channel 1 ", ""),value1.Replace("Channel 1 ", ""));
                                }
                            }
                        }
                    }
                }
            }

            {//Below is just for aesthetics
                for (ushort index = 0; index < tmp.Count; index++)
                {
                    // Rows alternate by position: index 0 is white, 1 light cyan, 2 white, and so
                    // on.
                    Color c = (0 == index % 2) ? Color.White : Color.LightCyan;
                    ListViewItem lvi = new ListViewItem(new string[] {(string)tmp.GetKey(index), (string)tmp.GetByIndex(index)}, -1, Color.Empty, c, null);
                    listView1.Items.Add(lvi);
                }
                // Run after the rows are added, so the scroll bar width is deducted from the value
                // column.
                ResizeValueColumn();
                // Every refresh ends with the success sound and the ready text, including the one
                // from Enable All.
                RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPSuccess);
                StatusText(m_strReady);
            }//End of aesthetics
        }

        /// <summary>
        /// Maps each shown setting name to its memory id. It is static, so GetEid serves every
        /// instance, and one refresh replaces the table for all of them.
        /// </summary>
        private static System.Collections.Hashtable s_ht_settings = new System.Collections.Hashtable();

    }//End class
    

}//End namespace
