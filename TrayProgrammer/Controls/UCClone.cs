/*
 * A WinForms user control that runs a three-step clone. The user picks one source (a sensor port,
 * an .ipx2 file or a cross-reference database configuration), then one or more destinations, then
 * presses clone. The SensorPorts setter builds three parallel lists: source radio buttons,
 * destination check boxes and result picture boxes. It adds one entry per port, then a file entry,
 * then a database entry, so index i means the same item in every list, and a port control's
 * TabIndex is its index into m_SensorPorts. Choosing a source runs LoadSensorData, which sets
 * m_SrcSensorPort and m_SensorLoadType, and the two Determin methods then recompute which controls
 * are enabled. buttonClone_Click writes the source to each checked destination, and CloneTray
 * drives the same steps automatically through DoTrayClone.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using BralaVex;
using PeldaTia;
using BriroMex;
using BriroMexPort;
using TrayProgrammer.Forms;
using TrayProgrammer.Class_Source;
using RalraNix;

namespace TrayProgrammer.Controls
{
	public class UCClone : System.Windows.Forms.UserControl
	{
		// imports the functions for flashing Taskbar

		[DllImport("user32")]
		public static extern int FlashWindow(int hwnd , int bInvert);


		/// <summary>
		/// Created lazily by buttonAdvanceSearch_Click or DoTrayClone and then reused, so its
		/// ConfigurationName persists between selections; LoadSensorData and
		/// DeterminButtonControlAccess read that name.
		/// </summary>
		private TrayProgrammer.Forms.FormCrossReferenceDatabase m_FormCrossReferenceDatabase = null;

		/// <summary>
		/// Backing delegates for the two events below; StatusText raises the first, and
		/// buttonClone_Click and DoTrayClone raise the second.
		/// </summary>
		private StatusTextChangeHandler StatusTextChanged;
		private UILockHandler LockUI;

		/// <summary>
		/// The add and remove accessors lock on the control, so subscriptions made from different
		/// threads are applied one at a time.
		/// </summary>
		public event StatusTextChangeHandler StatusTextChange
		{
			add 
			{ 
				lock (this)
				{
					StatusTextChanged += value;
				}
			}
			remove { lock (this) StatusTextChanged -= value; }
		}

		public event UILockHandler UILock
		{
			add 
			{ 
				lock (this)
				{
					LockUI += value;
				}
			}
			remove { lock (this) LockUI -= value; }
		}

		public delegate void StatusTextChangeHandler (string status);

		/// <summary>
		/// Receives true when a clone run starts and false when it ends, so the host can lock and
		/// unlock its UI.
		/// </summary>
		public delegate void UILockHandler (bool IsStarted);

		#region Data Members

		/// <summary>
		/// Records where the current source was loaded from; None means nothing is loaded, and
		/// buttonClone_Click then shows an error instead of cloning.
		/// </summary>
		private enum ESENSORLOADTYPES 
		{
			None = 0,
			eSENSOR,
			eFILENAME,
			eDATABASE
		}

		/// <summary>
		/// Compared with each ConfigItem.Access in LoadSensorData to hide items, and with
		/// EPassword.eDEVELOPER2 to set the SuperUser clone option; reloaded from the registry
		/// whenever visibility changes.
		/// </summary>
		private int                         m_UserAccessLevel     = 1;
		private string                      m_strReady;
		private System.Windows.Forms.MenuItem menuItemFinished;
		private System.Windows.Forms.GroupBox groupBoxSourceData;
		private System.Windows.Forms.RichTextBox richTextBox1;
		private System.Windows.Forms.Button buttonReselect;
		private System.Windows.Forms.GroupBox groupBoxSource;
		private System.Windows.Forms.Button buttonAdvanceSearch;
		private System.Windows.Forms.MenuItem menuItemStartCloning;
		private System.Windows.Forms.MenuItem menuItemClone;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.Button buttonClone;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.MainMenu mainMenuClone;
		/// <summary>
		/// Set after a clone run; buttonReselect_Click then also unchecks every destination.
		/// </summary>
		private bool                        m_ProgramingDone = false;
		private System.Windows.Forms.GroupBox groupBoxDestination;
		private System.Windows.Forms.PictureBox pictureBoxPointer;
		private System.Windows.Forms.ComboBox comboBoxDstConfiguration;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.GroupBox groupBoxClone;
		private System.Windows.Forms.ImageList imageList1;
		private DataSetTPClone dataSetTPClone1;
		private System.Data.OleDb.OleDbDataAdapter oleDbDataAdapterConfiguration;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand2;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand2;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand2;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand2;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Windows.Forms.Button buttonPrint;
		private System.Windows.Forms.Label labelWelcome;
		private System.Windows.Forms.Label labelStartCloning;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Both database controls are replaced in the SensorPorts setter; they are kept as fields
		/// so that buttonClone_Click, buttonAdvanceSearch_Click and DoTrayClone can reach them
		/// without searching the lists.
		/// </summary>
		private System.Windows.Forms.RadioButton m_rbDatabase = new System.Windows.Forms.RadioButton();
		private System.Windows.Forms.CheckBox m_cbDatabase    = new System.Windows.Forms.CheckBox();


		/// <summary>
		/// Sensor ports supplied through SensorPorts; port controls look up their port by TabIndex
		/// in this list.
		/// </summary>
		private System.Collections.ArrayList m_SensorPorts       = null;
		/// <summary>
		/// Kept index-aligned with m_CheckBoxes and m_PictureBoxes;
		/// DeterminDestinationControlAccess and buttonClone_Click rely on that alignment.
		/// </summary>
		private System.Collections.ArrayList m_RadioButtons      = new System.Collections.ArrayList();
		private System.Collections.ArrayList m_CheckBoxes        = new System.Collections.ArrayList();
		private System.Collections.ArrayList m_PictureBoxes      = new System.Collections.ArrayList();

		/// <summary>
		/// When non-empty, ImportSensorFileSelected skips the open dialog. LoadSensorData clears it
		/// after importing, so the next file selection prompts again.
		/// </summary>
		private string  m_ImportFilename                         = "";
		private string m_ExportFilename                          = "";
		/// <summary>
		/// Either a live port taken from m_SensorPorts, or a new in-memory port with a null Frammer
		/// when the source is a file or the database.
		/// </summary>
		private BriroMexPort.SensorPort m_SrcSensorPort          = null;
		/// <summary>
		/// The port whose Frammer.PortID matches the tray being cloned; its tray LED is set to
		/// Source in DoTrayClone and turned off when the run ends.
		/// </summary>
		private BriroMexPort.SensorPort sPortCloneTray           = null;
		private ESENSORLOADTYPES m_SensorLoadType                = ESENSORLOADTYPES.None;
		private System.Drawing.Font  RB_Font       = new System.Drawing.Font ("Tahoma", 8, System.Drawing.FontStyle.Regular);
		private CytaVel.RegistrySettings m_RegSettings        = new CytaVel.RegistrySettings();
		/// <summary>
		/// Non-zero while a tray button press is being handled. The CloneTray setter ignores new
		/// presses until this is back to 0, and buttonAdvanceSearch_Click skips its dialog while it
		/// is set.
		/// </summary>
		private int m_CloneTray = 0;
		private System.Drawing.Icon m_IconHappy;
		private System.Drawing.Icon m_IconSad;
		/// <summary>
		/// Control names for the file and database entries; comparisons against Name are how
		/// handlers tell these entries apart from port entries. The serial-number name is the key
		/// of a TBL_Configuration row.
		/// </summary>
		private const string cDATABASE_SRC = "database.src";
		private const string cDATABASE_DST = "database.dst";
		private const string cSENSOR_IPX2 = "Sensor.ipx2";
		private const string cSENSORSERIALNUMBER = "SensorSerialNumber";
		/// <summary>
		/// Read from the registry. It sets the initial state of the database destination and, for a
		/// database source, limits that destination to supervisor mode.
		/// </summary>
		private bool m_SaveCloning2DB = false;

		#endregion

		public UCClone()
		{
			InitializeComponent();

			// The registry settings and resource strings must be loaded before SensorPorts is set,
			// because that setter uses m_SaveCloning2DB and m_strReady.
			m_SaveCloning2DB = m_RegSettings.SaveCloning2DB;
			m_strReady = ZalvaRel.CyneNo.ResString(122);
			labelWelcome.Text = ZalvaRel.CyneNo.ResString(190);
			labelStartCloning.Text = ZalvaRel.CyneNo.ResString(191);

			System.IO.Stream iconStream = null;
			// Each face icon stays null when its manifest resource is not found.
			iconStream = this.GetType().Module.Assembly.GetManifestResourceStream("TrayProgrammer.Graphics.FACE03.ICO");
			if (null != iconStream)
			{
				m_IconHappy = new System.Drawing.Icon(iconStream, 16, 16);
			}
			iconStream = this.GetType().Module.Assembly.GetManifestResourceStream("TrayProgrammer.Graphics.FACE04.ICO");
			if (null != iconStream)
			{
				m_IconSad = new System.Drawing.Icon(iconStream, 16, 16);
			}

			// Builds the connection from the registry database path, replacing the designer's
			// connection string, and attaches the select, insert and update commands to it.
			string sDBPath = m_RegSettings.DBPath;
			string sPassword = "\"\"";
			string sDBPassword = "DB_PASSWORD_PLACEHOLDER";
			string sConnection = String.Format(
				"Provider=Microsoft.Jet.OLEDB.4.0;Password={0};User ID=Admin;Data Source={1};Mode=Share Deny None;Extended Properties=\"\";Jet OLEDB:Registry Path=\"\";Jet OLEDB:Database Password=\"{2}\";Jet OLEDB:Engine Type=4;Jet OLEDB:Database Locking Mode=0;Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Global Bulk Transactions=1;Jet OLEDB:New Database Password=\"\";Jet OLEDB:Create System Database=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:SFP=False",
				sPassword, sDBPath, sDBPassword);
			this.oleDbConnection1.ConnectionString = sConnection;
			this.oleDbSelectCommand2.Connection = this.oleDbConnection1;
			this.oleDbInsertCommand2.Connection = this.oleDbConnection1;
			this.oleDbUpdateCommand2.Connection = this.oleDbConnection1;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Designer layout. groupBoxSource and groupBoxSourceData share the same location, and only
		/// one of them is shown at a time. The adapter maps TBL_Configuration's ConfigName and
		/// ConfigValue columns, and its update and delete commands match rows on their original
		/// values.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UCClone));
			this.menuItemFinished = new System.Windows.Forms.MenuItem();
			this.groupBoxSourceData = new System.Windows.Forms.GroupBox();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.buttonReselect = new System.Windows.Forms.Button();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.groupBoxSource = new System.Windows.Forms.GroupBox();
			this.buttonAdvanceSearch = new System.Windows.Forms.Button();
			this.menuItemStartCloning = new System.Windows.Forms.MenuItem();
			this.menuItemClone = new System.Windows.Forms.MenuItem();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.buttonClone = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.comboBoxDstConfiguration = new System.Windows.Forms.ComboBox();
			this.mainMenuClone = new System.Windows.Forms.MainMenu();
			this.groupBoxDestination = new System.Windows.Forms.GroupBox();
			this.pictureBoxPointer = new System.Windows.Forms.PictureBox();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.groupBoxClone = new System.Windows.Forms.GroupBox();
			this.labelStartCloning = new System.Windows.Forms.Label();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.dataSetTPClone1 = new DataSetTPClone();
			this.oleDbDataAdapterConfiguration = new System.Data.OleDb.OleDbDataAdapter();
			this.oleDbDeleteCommand2 = new System.Data.OleDb.OleDbCommand();
			this.oleDbInsertCommand2 = new System.Data.OleDb.OleDbCommand();
			this.oleDbSelectCommand2 = new System.Data.OleDb.OleDbCommand();
			this.oleDbUpdateCommand2 = new System.Data.OleDb.OleDbCommand();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.labelWelcome = new System.Windows.Forms.Label();
			this.groupBoxSourceData.SuspendLayout();
			this.groupBoxSource.SuspendLayout();
			this.groupBoxDestination.SuspendLayout();
			this.groupBoxClone.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataSetTPClone1)).BeginInit();
			this.SuspendLayout();
			// 
			// menuItemFinished
			// 
			this.menuItemFinished.Index = 1;
			this.menuItemFinished.Text = "&Close";
			// 
			// groupBoxSourceData
			// 
			this.groupBoxSourceData.Controls.Add(this.buttonPrint);
			this.groupBoxSourceData.Controls.Add(this.buttonReselect);
			this.groupBoxSourceData.Controls.Add(this.richTextBox1);
			this.groupBoxSourceData.Location = new System.Drawing.Point(0, 32);
			this.groupBoxSourceData.Name = "groupBoxSourceData";
			this.groupBoxSourceData.Size = new System.Drawing.Size(296, 256);
			this.groupBoxSourceData.TabIndex = 32;
			this.groupBoxSourceData.TabStop = false;
			this.groupBoxSourceData.Text = "Step 1: Select Source Data";
			this.groupBoxSourceData.Visible = false;
			// 
			// buttonPrint
			// 
			this.buttonPrint.Location = new System.Drawing.Point(24, 224);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.TabIndex = 2;
			this.buttonPrint.Text = "&Print Label";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// buttonReselect
			// 
			this.buttonReselect.Location = new System.Drawing.Point(200, 224);
			this.buttonReselect.Name = "buttonReselect";
			this.buttonReselect.TabIndex = 0;
			this.buttonReselect.Text = "&Reselect";
			this.buttonReselect.Click += new System.EventHandler(this.buttonReselect_Click);
			// 
			// richTextBox1
			// 
			this.richTextBox1.Location = new System.Drawing.Point(8, 16);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.ReadOnly = true;
			this.richTextBox1.Size = new System.Drawing.Size(280, 200);
			this.richTextBox1.TabIndex = 1;
			this.richTextBox1.Text = "richTextBox1";
			// 
			// groupBoxSource
			// 
			this.groupBoxSource.Controls.Add(this.buttonAdvanceSearch);
			this.groupBoxSource.Location = new System.Drawing.Point(0, 32);
			this.groupBoxSource.Name = "groupBoxSource";
			this.groupBoxSource.Size = new System.Drawing.Size(296, 264);
			this.groupBoxSource.TabIndex = 28;
			this.groupBoxSource.TabStop = false;
			this.groupBoxSource.Text = "Step 1: Select Source";
			// 
			// buttonAdvanceSearch
			// 
			this.buttonAdvanceSearch.Enabled = false;
			this.buttonAdvanceSearch.Location = new System.Drawing.Point(176, 160);
			this.buttonAdvanceSearch.Name = "buttonAdvanceSearch";
			this.buttonAdvanceSearch.Size = new System.Drawing.Size(104, 18);
			this.buttonAdvanceSearch.TabIndex = 2;
			this.buttonAdvanceSearch.Text = "Advanced Search";
			this.toolTip1.SetToolTip(this.buttonAdvanceSearch, "Press to view database with search filters.");
			this.buttonAdvanceSearch.Visible = false;
			this.buttonAdvanceSearch.Click += new System.EventHandler(this.buttonAdvanceSearch_Click);
			// 
			// menuItemStartCloning
			// 
			this.menuItemStartCloning.Index = 0;
			this.menuItemStartCloning.Text = "&Start Cloning";
			// 
			// menuItemClone
			// 
			this.menuItemClone.Index = 0;
			this.menuItemClone.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuItemStartCloning,
																						  this.menuItemFinished});
			this.menuItemClone.MergeOrder = 2;
			this.menuItemClone.Text = "&Clone";
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.FileName = "doc1";
			// 
			// buttonClone
			// 
			this.buttonClone.Location = new System.Drawing.Point(8, 24);
			this.buttonClone.Name = "buttonClone";
			this.buttonClone.Size = new System.Drawing.Size(88, 24);
			this.buttonClone.TabIndex = 29;
			this.buttonClone.Text = "&Start Cloning";
			this.toolTip1.SetToolTip(this.buttonClone, "Press to start the clone process");
			this.buttonClone.Click += new System.EventHandler(this.buttonClone_Click);
			// 
			// comboBoxDstConfiguration
			// 
			this.comboBoxDstConfiguration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDstConfiguration.Enabled = false;
			this.comboBoxDstConfiguration.Location = new System.Drawing.Point(32, 184);
			this.comboBoxDstConfiguration.Name = "comboBoxDstConfiguration";
			this.comboBoxDstConfiguration.Size = new System.Drawing.Size(248, 21);
			this.comboBoxDstConfiguration.TabIndex = 2;
			this.toolTip1.SetToolTip(this.comboBoxDstConfiguration, "Select configuration to store.");
			this.comboBoxDstConfiguration.Visible = false;
			// 
			// mainMenuClone
			// 
			this.mainMenuClone.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuItemClone});
			// 
			// groupBoxDestination
			// 
			this.groupBoxDestination.Controls.Add(this.pictureBoxPointer);
			this.groupBoxDestination.Controls.Add(this.comboBoxDstConfiguration);
			this.groupBoxDestination.Location = new System.Drawing.Point(304, 32);
			this.groupBoxDestination.Name = "groupBoxDestination";
			this.groupBoxDestination.Size = new System.Drawing.Size(288, 264);
			this.groupBoxDestination.TabIndex = 31;
			this.groupBoxDestination.TabStop = false;
			this.groupBoxDestination.Text = "Step 2: Select Destination";
			// 
			// pictureBoxPointer
			// 
			this.pictureBoxPointer.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxPointer.Image")));
			this.pictureBoxPointer.Location = new System.Drawing.Point(5, 16);
			this.pictureBoxPointer.Name = "pictureBoxPointer";
			this.pictureBoxPointer.Size = new System.Drawing.Size(16, 17);
			this.pictureBoxPointer.TabIndex = 4;
			this.pictureBoxPointer.TabStop = false;
			this.pictureBoxPointer.Visible = false;
			// 
			// helpProvider1
			// 
			this.helpProvider1.HelpNamespace = "TrayProgrammer.chm";
			// 
			// groupBoxClone
			// 
			this.groupBoxClone.Controls.Add(this.labelStartCloning);
			this.groupBoxClone.Controls.Add(this.buttonClone);
			this.groupBoxClone.Location = new System.Drawing.Point(0, 296);
			this.groupBoxClone.Name = "groupBoxClone";
			this.groupBoxClone.Size = new System.Drawing.Size(592, 64);
			this.groupBoxClone.TabIndex = 5;
			this.groupBoxClone.TabStop = false;
			this.groupBoxClone.Text = "Step 3: Clone Data";
			// 
			// labelStartCloning
			// 
			this.labelStartCloning.Location = new System.Drawing.Point(104, 24);
			this.labelStartCloning.Name = "labelStartCloning";
			this.labelStartCloning.Size = new System.Drawing.Size(480, 32);
			this.labelStartCloning.TabIndex = 36;
			this.labelStartCloning.Text = "STR_191";
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(32, 32);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(208)), ((System.Byte)(200)));
			// 
			// dataSetTPClone1
			// 
			this.dataSetTPClone1.DataSetName = "DataSetTPClone";
			this.dataSetTPClone1.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// oleDbDataAdapterConfiguration
			// 
			this.oleDbDataAdapterConfiguration.DeleteCommand = this.oleDbDeleteCommand2;
			this.oleDbDataAdapterConfiguration.InsertCommand = this.oleDbInsertCommand2;
			this.oleDbDataAdapterConfiguration.SelectCommand = this.oleDbSelectCommand2;
			this.oleDbDataAdapterConfiguration.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																													 new System.Data.Common.DataTableMapping("Table", "TBL_Configuration", new System.Data.Common.DataColumnMapping[] {
																																																						 new System.Data.Common.DataColumnMapping("ConfigName", "ConfigName"),
																																																						 new System.Data.Common.DataColumnMapping("ConfigValue", "ConfigValue")})});
			this.oleDbDataAdapterConfiguration.UpdateCommand = this.oleDbUpdateCommand2;
			// 
			// oleDbDeleteCommand2
			// 
			this.oleDbDeleteCommand2.CommandText = "DELETE FROM TBL_Configuration WHERE (ConfigName = ?) AND (ConfigValue = ? OR ? IS NULL AND ConfigValue IS NULL)";
			this.oleDbDeleteCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_ConfigName", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ConfigName", System.Data.DataRowVersion.Original, null));
			this.oleDbDeleteCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_ConfigValue", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ConfigValue", System.Data.DataRowVersion.Original, null));
			this.oleDbDeleteCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_ConfigValue1", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ConfigValue", System.Data.DataRowVersion.Original, null));
			// 
			// oleDbInsertCommand2
			// 
			this.oleDbInsertCommand2.CommandText = "INSERT INTO TBL_Configuration(ConfigName, ConfigValue) VALUES (?, ?)";
			this.oleDbInsertCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("ConfigName", System.Data.OleDb.OleDbType.VarChar, 50, "ConfigName"));
			this.oleDbInsertCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("ConfigValue", System.Data.OleDb.OleDbType.VarChar, 50, "ConfigValue"));
			// 
			// oleDbSelectCommand2
			// 
			this.oleDbSelectCommand2.CommandText = "SELECT ConfigName, ConfigValue FROM TBL_Configuration";
			this.oleDbSelectCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("ConfigName", System.Data.OleDb.OleDbType.VarChar, 50, "ConfigName"));
			// 
			// oleDbUpdateCommand2
			// 
			this.oleDbUpdateCommand2.CommandText = "UPDATE TBL_Configuration SET ConfigName = ?, ConfigValue = ? WHERE (ConfigName = ?) AND (ConfigValue = ? OR ? IS NULL AND ConfigValue IS NULL)";
			this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("ConfigName", System.Data.OleDb.OleDbType.VarChar, 50, "ConfigName"));
			this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("ConfigValue", System.Data.OleDb.OleDbType.VarChar, 50, "ConfigValue"));
			this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_ConfigName", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ConfigName", System.Data.DataRowVersion.Original, null));
			this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_ConfigValue", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ConfigValue", System.Data.DataRowVersion.Original, null));
			this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_ConfigValue1", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ConfigValue", System.Data.DataRowVersion.Original, null));
			// 
			// oleDbConnection1
			// 
			this.oleDbConnection1.ConnectionString = "Jet OLEDB:Registry Path=;User ID=Admin;Jet OLEDB:System database=;Data Source=\"C:\\data\\TrayProgrammer\\Misc Deliverables\\TrayProgrammer.mdb\";Provider=\"Microsoft.Jet.OLEDB.3.51\";Persist Security Info=False;Jet OLEDB:Global Partial Bulk Ops=2;Mode=Share Deny None;Extended Properties=\";COUNTRY=0;CP=1252;LANGID=0x0409\"";
			// 
			// labelWelcome
			// 
			this.labelWelcome.Location = new System.Drawing.Point(0, 0);
			this.labelWelcome.Name = "labelWelcome";
			this.labelWelcome.Size = new System.Drawing.Size(592, 32);
			this.labelWelcome.TabIndex = 35;
			this.labelWelcome.Text = "STR_190";
			// 
			// UCClone
			// 
			this.Controls.Add(this.labelWelcome);
			this.Controls.Add(this.groupBoxSource);
			this.Controls.Add(this.groupBoxDestination);
			this.Controls.Add(this.groupBoxClone);
			this.Controls.Add(this.groupBoxSourceData);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "UCClone";
			this.Size = new System.Drawing.Size(592, 368);
			this.VisibleChanged += new System.EventHandler(this.UCClone_VisibleChanged);
			this.Load += new System.EventHandler(this.UCClone_Load);
			this.groupBoxSourceData.ResumeLayout(false);
			this.groupBoxSource.ResumeLayout(false);
			this.groupBoxDestination.ResumeLayout(false);
			this.groupBoxClone.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataSetTPClone1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Rebuilds both group boxes from the given ports. Rows are spaced evenly over the source
		/// box height. For example, with 2 ports and a height of 264: iHeight is 6 and the step is
		/// 44, so rows sit at 39 and 83, the file entry at 127 and the database entry at 171.
		/// </summary>
		public System.Collections.ArrayList SensorPorts
		{
			set 
			{
				Cursor.Current = Cursors.WaitCursor;
				m_SensorPorts = value;
				// Cloning stays disabled until the Determin methods find a complete selection.
				buttonClone.Enabled = false;
				int iLeft = 10;
				int iWidth = groupBoxSource.Width - iLeft - 10;
				int iHeight = 4 + m_SensorPorts.Count;
				int iTop = groupBoxSource.Height / iHeight;
				int iStep = iTop;
				int iTop2 = iTop - 5;
				int iLeft2 = 25;

				RadioButton aRadioButton;
				CheckBox aCheckBox;
				bool bHasSensor = false;
				PictureBox aPictureBox;

				// Link checking is paused while the controls are rebuilt and turned back on
				// afterwards, so status events do not reach half-built lists.
				foreach (BriroMexPort.SensorPort port in m_SensorPorts)
				{
					port.LinkChecking = false;
				}

				//***********************
				// Source section
				//***********************
				this.groupBoxSource.Controls.Clear();
				// Clearing the lists together with both boxes keeps the three lists index-aligned
				// from zero.
				this.m_RadioButtons.Clear();
				this.m_CheckBoxes.Clear();
				this.m_PictureBoxes.Clear();
				this.groupBoxDestination.Controls.Clear();
				foreach (BriroMexPort.SensorPort port in m_SensorPorts)
				{
					aRadioButton = new RadioButton ();
					aRadioButton.Font = RB_Font;
					aRadioButton.TabIndex = m_RadioButtons.Count;
					aRadioButton.Text = RBText(port);
					aRadioButton.Location = new System.Drawing.Point (iLeft, iTop2);
					aRadioButton.Name = port.PortDescription;
					aRadioButton.Size = new System.Drawing.Size (iWidth, 24);
					// A port is selectable only when a sensor type other than None was detected;
					// bHasSensor records whether any port is selectable, which decides the status
					// text.
					aRadioButton.Enabled = (BralaVex.ESensorType.None != port.SensorType);
					if (aRadioButton.Enabled)
					{
						bHasSensor = true;
					}
					aRadioButton.CheckedChanged += new System.EventHandler(this.SensorSelected);
					toolTip1.SetToolTip(aRadioButton, "Select configuration source.");
					m_RadioButtons.Add(aRadioButton);
					this.groupBoxSource.Controls.Add(aRadioButton);

					aCheckBox = new CheckBox ();
					// TabIndex equals the entry's index in its list, and later code uses it as an
					// index into m_SensorPorts and m_PictureBoxes.
					aCheckBox.TabIndex = m_CheckBoxes.Count;
					aCheckBox.Text = port.PortDescription;
					aCheckBox.Location = new System.Drawing.Point (iLeft2, iTop2);
					aCheckBox.Name = port.PortDescription;
					aCheckBox.Size = new System.Drawing.Size (200, 24);
					aCheckBox.Enabled = (BralaVex.ESensorType.None != port.SensorType);
					aCheckBox.CheckedChanged += new System.EventHandler (DeterminButtonControlAccess);
					toolTip1.SetToolTip(aCheckBox, "Select configuration destination(s).");
					m_CheckBoxes.Add(aCheckBox);
					this.groupBoxDestination.Controls.Add(aCheckBox);

					aPictureBox = new PictureBox();
					aPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
					aPictureBox.TabIndex = this.m_PictureBoxes.Count; 
					// Shifted 3 pixels down to line up with its check box.
					aPictureBox.Location = new System.Drawing.Point(5, iTop2 + 3);
					aPictureBox.Name = port.PortDescription;
					aPictureBox.Size = new System.Drawing.Size(16, 16);
					aPictureBox.Visible = false;
					m_PictureBoxes.Add(aPictureBox);           
					this.groupBoxDestination.Controls.Add(aPictureBox);

					iTop2 = iTop2 + iStep;
				}

				//***********************
				// Source section
				//***********************
				aRadioButton = new RadioButton ();
				aRadioButton.Font = RB_Font;
				toolTip1.SetToolTip(aRadioButton, "Select configuration source.");
				aRadioButton.TabIndex = m_RadioButtons.Count;
				aRadioButton.Text = "Sensor File(.ipx2)";
				aRadioButton.Location = new System.Drawing.Point (iLeft, iTop2);
				aRadioButton.Name = UCClone.cSENSOR_IPX2;
				aRadioButton.Size = new System.Drawing.Size (200, 24);
				// The file and database source entries share ImportSensorFileSelected, which tells
				// them apart by Name.
				aRadioButton.CheckedChanged += new System.EventHandler(this.ImportSensorFileSelected);
				m_RadioButtons.Add(aRadioButton);
				this.groupBoxSource.Controls.Add(aRadioButton);

				//***********************
				// Destination section
				//***********************
				aCheckBox = new CheckBox ();
				aCheckBox.TabIndex = m_CheckBoxes.Count;
				aCheckBox.Text = "Sensor File(.ipx2)";
				aCheckBox.Location = new System.Drawing.Point (iLeft2, iTop2);
				aCheckBox.Name = UCClone.cSENSOR_IPX2;
				aCheckBox.Size = new System.Drawing.Size (200, 24);
				aCheckBox.Enabled = true;
				// The file and database destinations share ExportSensorFileSelected.
				aCheckBox.CheckedChanged += new System.EventHandler (ExportSensorFileSelected);
				toolTip1.SetToolTip(aCheckBox, "Select configuration destination(s).");
				m_CheckBoxes.Add(aCheckBox);
				this.groupBoxDestination.Controls.Add(aCheckBox); 

				aPictureBox = new PictureBox();
				aPictureBox.TabIndex = this.m_PictureBoxes.Count; 
				aPictureBox.Location = new System.Drawing.Point(5, iTop2);
				aPictureBox.Name = UCClone.cSENSOR_IPX2;
				aPictureBox.Size = new System.Drawing.Size(16, 16);
				aPictureBox.Visible = true;
				m_PictureBoxes.Add(aPictureBox);           
				this.groupBoxDestination.Controls.Add(aPictureBox);

				iTop2 = iTop2 + iStep;

				//***********************
				// Source section
				//***********************
				m_rbDatabase = new RadioButton ();
				m_rbDatabase.TabIndex = m_RadioButtons.Count;
				m_rbDatabase.Text = "Cross Reference Database";
				m_rbDatabase.Location = new System.Drawing.Point (iLeft, iTop2);
				m_rbDatabase.Name = UCClone.cDATABASE_SRC;
				m_rbDatabase.Size = new System.Drawing.Size (200, 24);
				m_rbDatabase.CheckedChanged += new System.EventHandler(this.ImportSensorFileSelected);
				toolTip1.SetToolTip(m_rbDatabase, "Select configuration source.");
				m_RadioButtons.Add(m_rbDatabase);
				this.groupBoxSource.Controls.Add(m_rbDatabase);
				// aRadioButton still refers to the file entry here, so the search button is placed
				// against that entry's right edge, on the database row.
				buttonAdvanceSearch.Location = new System.Drawing.Point (aRadioButton.Right - 40, iTop2 + 4);

				//***********************
				// Destination section
				//***********************
				m_cbDatabase = new CheckBox ();
				m_cbDatabase.TabIndex = m_CheckBoxes.Count;
				m_cbDatabase.Text = "Cross Reference Database";
				m_cbDatabase.Location = new System.Drawing.Point (iLeft2, iTop2);
				m_cbDatabase.Name = UCClone.cDATABASE_DST;
				m_cbDatabase.Size = new System.Drawing.Size (200, 24);
				m_cbDatabase.Enabled = true;
				m_cbDatabase.CheckedChanged += new System.EventHandler (ExportSensorFileSelected);
				// Set after the handler is attached, so when m_SaveCloning2DB is true,
				// ExportSensorFileSelected runs at once and fills the configuration combo from the
				// database.
				m_cbDatabase.Checked = m_SaveCloning2DB; 
				toolTip1.SetToolTip(m_cbDatabase, "Select configuration destination(s).");
				m_CheckBoxes.Add(m_cbDatabase);
				this.groupBoxDestination.Controls.Add(m_cbDatabase);
				// The configuration combo sits just below the database destination.
				this.comboBoxDstConfiguration.Location = new System.Drawing.Point (iLeft2 + 5, iTop2 + 25);

				aPictureBox = new PictureBox();
				aPictureBox.TabIndex = this.m_PictureBoxes.Count; 
				aPictureBox.Location = new System.Drawing.Point(5, iTop2);
				aPictureBox.Name = UCClone.cDATABASE_DST;
				aPictureBox.Size = new System.Drawing.Size(16, 16);
				aPictureBox.Visible = false;
				m_PictureBoxes.Add(aPictureBox);           
				this.groupBoxDestination.Controls.Add(aPictureBox);
				iTop2 = iTop2 + iStep;


				//************************ 
				foreach (BriroMexPort.SensorPort port in m_SensorPorts)
				{
					port.LinkChecking = true;
					// From here on, port status changes reach SensorPortStatusChange, which
					// refreshes the radio buttons.
					port.SensorPortStatusChange += new BriroMexPort.SensorPort.SensorPortStatusChangeEventHandler (SensorPortStatusChange);
				}
				// Applies the destination rules to the newly built controls before reporting
				// status.
				DeterminDestinationControlAccess(this, null);
				if (bHasSensor)
				{
					StatusText(m_strReady);
				}
				else
				{
					StatusText(ZalvaRel.CyneNo.ResString(121));
				}
				// The help file path is taken from the registry install directory.
				helpProvider1.HelpNamespace = m_RegSettings.InstallDir + "TrayProgrammer.chm";
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Returns the port description followed by the model number; if reading the sensor throws,
		/// the description alone is returned.
		/// </summary>
		private string CBText(BriroMexPort.SensorPort sp)
		{
			string strText = "";
			strText = sp.PortDescription;
			try
			{
				strText += sp.Sensor.SensorModelNumber;
			}
			catch {} // no sensor loaded then no model number.
			return strText;
		}

		/// <summary>
		/// Appends the sensor type description only for Tp1 devices and drops any "Series " text,
		/// so a description containing "Series X" shows as "X".
		/// </summary>
		private string RBText(BriroMexPort.SensorPort sp)
		{
			string strText = sp.PortDescription;
			if (BralaVex.EDevice.Tp1 == sp.DeviceType)
			{
				strText += sp.SensorTypeDescription();
				strText = strText.Replace("Series ","");
			}
			return strText;
		}

		/// <summary>
		/// Public entry point that returns the control to source selection.
		/// </summary>
		public void Reset (object sender, System.EventArgs e)
		{
			MakeGroupBoxSourceVisible(sender, e);
		}

		private void UCClone_Load(object sender, System.EventArgs e)
		{
			try
			{
				// If this fill fails, the error is shown and TBL_Configuration stays empty, so
				// DBSerialNumber then reads 0.
				this.oleDbDataAdapterConfiguration.Fill (dataSetTPClone1, "TBL_Configuration");
			}
			catch (System.Data.OleDb.OleDbException)
			{
				MessageBoxEx.Show (this, ZalvaRel.CyneNo.ResString(532), "Error");
			}
		}

		private void StatusText(string text)
		{
			// Raises the event only when there is a subscriber; without one, status text is
			// dropped.
			if (StatusTextChanged != null)
			{
				StatusTextChanged (text);
			}
		}

		private delegate void SensorPortStatusChangeDelegate (BriroMexPort.SensorPort sensorPort);

		/// <summary>
		/// Port events may arrive on another thread. BeginInvoke queues the call on the UI thread
		/// and returns immediately, and the queued call then does the work.
		/// </summary>
		protected void SensorPortStatusChange(BriroMexPort.SensorPort sensorPort)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke (new SensorPortStatusChangeDelegate (SensorPortStatusChange),new Object[] {sensorPort});
				return;
			}
			bool bHasSensor = false;
			foreach (RadioButton rbutton in m_RadioButtons)
			{
				// Only the radio button whose Name matches the port description is updated, but
				// every radio button, including the file and database entries, counts toward
				// bHasSensor.
				if (rbutton.Name == sensorPort.PortDescription)
				{
					// The byte comparison relies on enum order: only types after NoModel are
					// selectable.
					rbutton.Enabled = ((byte)(BralaVex.ESensorType.NoModel) < (byte)(sensorPort.SensorType));
					if (rbutton.Enabled)
					{
						rbutton.Text = RBText(sensorPort);
					}
					else if ((byte)(BralaVex.ESensorType.None) == (byte)(sensorPort.SensorType))
					{
						// With no sensor at all, the plain description is shown; a disabled entry
						// with a NoModel-level type still gets RBText.
						rbutton.Text = sensorPort.PortDescription;
					}
					else
					{
						rbutton.Text = RBText (sensorPort);
					}
				}
				if (rbutton.Enabled)
				{
					bHasSensor = true;
				}
			}
			if (bHasSensor)
			{
				StatusText(m_strReady);
			}
			else
			{
				StatusText(ZalvaRel.CyneNo.ResString(121));
			}
			DeterminDestinationControlAccess(this, null);
		}

		/// <summary>
		/// Handles the file and database source entries for both check and uncheck, because a radio
		/// group raises CheckedChanged on the old button and on the new one.
		/// </summary>
		private void ImportSensorFileSelected(object sender, System.EventArgs e)
		{
			
			RadioButton rb = (RadioButton)sender;
			buttonAdvanceSearch.Enabled = false;
			if (rb.Checked)
			{
				if (UCClone.cSENSOR_IPX2 == rb.Name)
				{
					DialogResult result = DialogResult.OK;
					// A name preset through CloneSourceFile skips the dialog while result stays
					// OK, so the preset file loads directly.
					if (0 == m_ImportFilename.Length)
					{
						openFileDialog.Filter = 
							"2.x Sensor Files(*.ipx2)|*.ipx2|" +
							"1.x Sensor Files(*.ipx)|*.ipx|" +
							"All Files (*.*)|*.*";
						openFileDialog.DefaultExt=".ipx2";
						openFileDialog.InitialDirectory=Environment.GetFolderPath(Environment.SpecialFolder.Personal);
						openFileDialog.FileName = UCClone.cSENSOR_IPX2;
						openFileDialog.RestoreDirectory=true;
						result = openFileDialog.ShowDialog();
					}
					else
					{
						// Puts the preset name into the dialog so the shared code below copies it
						// back unchanged.
						openFileDialog.FileName = m_ImportFilename;
					}
					if (DialogResult.OK == result)
					{
						m_ImportFilename = openFileDialog.FileName;
						toolTip1.SetToolTip(rb, m_ImportFilename);
						LoadSensorData();
					}
					else
					{
						// Cancelling unchecks the entry; this raises CheckedChanged again with
						// Checked false, which only reruns the access checks.
						rb.Checked = false;
					}
				}
				else if (UCClone.cDATABASE_SRC == rb.Name)
				{
					// Choosing the database source opens the search straight away, and a
					// configuration is loaded only if a search result is accepted.
					buttonAdvanceSearch_Click(sender, e);
				}
			}
			this.DeterminDestinationControlAccess(sender, e);
			DeterminButtonControlAccess(sender, e);
		}

		private void ExportSensorFileSelected(object sender, System.EventArgs e)
		{
			CheckBox cb = (CheckBox)sender;
			// The combo is disabled first and only re-enabled after the database list loads
			// successfully.
			this.comboBoxDstConfiguration.Enabled = false;
			if (cb.Checked)
			{
				// open, prompt the user to save it
				if (UCClone.cSENSOR_IPX2 == cb.Name)
				{
					saveFileDialog.Filter = 
						"Sensor Files (*.ipx2)|*.ipx2|" +
						"All Files (*.*)|*.*";
					saveFileDialog.DefaultExt=".ipx2";
					saveFileDialog.InitialDirectory=Environment.GetFolderPath(Environment.SpecialFolder.Personal);
					saveFileDialog.FileName = UCClone.cSENSOR_IPX2;
					saveFileDialog.RestoreDirectory=true;
					DialogResult result = saveFileDialog.ShowDialog();
					if (DialogResult.OK == result)
					{
						m_ExportFilename = saveFileDialog.FileName;
					}
					else
					{
						// Cancelling the save dialog leaves no export file chosen, so the file
						// destination is unchecked.
						cb.Checked = false;
					}
				}
				else if (UCClone.cDATABASE_DST == cb.Name)
				{
					// Index 0 is always "*New Record*"; buttonClone_Click compares against this
					// text to decide whether to create a new configuration.
					comboBoxDstConfiguration.Items.Clear();
					comboBoxDstConfiguration.Items.Add("*New Record*");
					comboBoxDstConfiguration.SelectedIndex = 0;
                    ucDatabase aucDatabase = new ucDatabase();
					try
					{
						ArrayList l = aucDatabase.ConfigurationList(false);
						foreach (string name in l)
						{
							comboBoxDstConfiguration.Items.Add(name);
						}
						this.comboBoxDstConfiguration.Enabled = true;

					}
					catch (System.Exception)
					{
						// If the configuration list cannot be read, the database destination is
						// unchecked and disabled.
						cb.Checked = false;
						cb.Enabled = false;
					}
				}
			}
			DeterminButtonControlAccess(sender, e);
		}

		/// <summary>
		/// Used by the port source entries and by buttonAdvanceSearch_Click for the database entry.
		/// A failed load unchecks the entry; the attention sound plays either way.
		/// </summary>
		private void SensorSelected(object sender, System.EventArgs e)
		{
			RadioButton rb = (RadioButton)sender;
			if (rb.Checked)
			{
				if (false == LoadSensorData())
				{
					rb.Checked = false;
				}

				Sound.Play (Sound.ESoundFile.TPAttention);
			}
			// Any change of source clears the result icons from the previous run.
			foreach (PictureBox pb in m_PictureBoxes)
			{
				pb.Image = null;
				pb.Visible = false;
			}
			this.DeterminDestinationControlAccess(sender, e);
			DeterminButtonControlAccess(sender, e);
		}

		/// <summary>
		/// Walks sources and destinations by the same index. A destination whose source is checked
		/// is unchecked and disabled, so a source is never also a destination. Port destinations
		/// need a linked sensor with a type above NoModel.
		/// </summary>
		private void DeterminDestinationControlAccess (object sender, System.EventArgs e)
		{
			for (int i = 0; i < m_RadioButtons.Count; i++)
			{
				RadioButton sourceRB = (RadioButton)m_RadioButtons[i];
				CheckBox destinationCB = (CheckBox)m_CheckBoxes[i];
				if (sourceRB.Checked)
				{
					destinationCB.Checked = false;
					destinationCB.Enabled = false;
					if (UCClone.cDATABASE_DST == destinationCB.Name)
					{
						this.comboBoxDstConfiguration.Enabled = false;
					}
				}
				else
				{
					if ((UCClone.cDATABASE_SRC == sourceRB.Name) ||
						(UCClone.cSENSOR_IPX2 == sourceRB.Name))
					{
						destinationCB.Enabled = true;
						// With cloning-to-database turned on, the database destination for a
						// database source is only available in supervisor mode.
						if (m_SaveCloning2DB && UCClone.cDATABASE_SRC == sourceRB.Name)
						{
							destinationCB.Enabled = MainForm.g_ModeSupervisor;
						}
					}
					else
					{
						BriroMexPort.SensorPort port = (BriroMexPort.SensorPort)m_SensorPorts[sourceRB.TabIndex];
						destinationCB.Enabled = (port.IsSensorLinked) && ((byte)(BralaVex.ESensorType.NoModel) < (byte)(port.SensorType));
						// A port destination that is no longer valid is unchecked, which in turn
						// reruns DeterminButtonControlAccess through its handler.
						if (!destinationCB.Enabled && destinationCB.Checked)
						{
							destinationCB.Image = null;
							destinationCB.Checked = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// Cloning is enabled only when the first checked source is complete and at least one
		/// destination is checked. A database source counts as complete only once the search form
		/// holds a non-empty ConfigurationName. For example, a checked file source with no
		/// destination checked leaves the button disabled.
		/// </summary>
		private void DeterminButtonControlAccess (object sender, System.EventArgs e)
		{   
			bool bComplete = false;
			foreach (RadioButton rb in m_RadioButtons)
			{
				if (rb.Checked)
				{
					if (UCClone.cDATABASE_SRC == rb.Name)
					{
						bComplete = (null != m_FormCrossReferenceDatabase) && (m_FormCrossReferenceDatabase.ConfigurationName.Length > 0);
					}
					else
					{
						bComplete = true;
					}
					break;
				}
			}
			
			if (bComplete)
			{
				bComplete = false;
				foreach (CheckBox cb in m_CheckBoxes)
				{
					if (cb.Checked)
					{
						bComplete = true;
						break;
					}
				}

			}
			buttonClone.Enabled = bComplete;
		}

		private void buttonClone_Click(object sender, System.EventArgs e)
		{
			if (LockUI != null)
			{
				LockUI (true);
			}
			
			Cursor prevCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				// With no source loaded, the method returns at once.
				if (null == m_SrcSensorPort)
				{
					Cursor.Current = Cursors.Default;
					return;
				}

				FormSensorData dialog = null;
				DialogResult res = DialogResult.OK;
				// The data dialog appears when the database destination is checked, or when the
				// combo is enabled and set to a new record. Its ConfigName is "S" plus the serial
				// number, so serial 12345 gives S12345.
				if (m_cbDatabase.Checked || (comboBoxDstConfiguration.Enabled && ("*New Record*" == (string)this.comboBoxDstConfiguration.SelectedItem)))
				{
					string sSerialNumber = m_SrcSensorPort.SensorMap.Value(BralaVex.EMemoryID.SERIALNUMBER);
					dialog = new TrayProgrammer.Forms.FormSensorData (this.comboBoxDstConfiguration);
					dialog.ConfigName = "S"+sSerialNumber;
					dialog.SerialNumber = sSerialNumber;
					dialog.Comment1 = m_SrcSensorPort.SensorTypeDescription();
					dialog.Comment2 = m_SrcSensorPort.BriefConfigurationDescription;
					dialog.Comment3 = m_SrcSensorPort.Description+" S/N:"+m_SrcSensorPort.SensorMap.Value(BralaVex.EMemoryID.SERIALNUMBER);
					dialog.ProgrammedBy = Environment.UserName;
					dialog.LabelText = "";
					res = dialog.ShowDialog();
					System.Windows.Forms.Application.DoEvents();
				}
				Cursor.Current = Cursors.WaitCursor;
				// Cancelling the dialog skips cloning; the code after the try block still
				// re-enables the controls.
				if (DialogResult.OK == res)
				{
					this.buttonClone.Enabled = false;
					this.menuItemStartCloning.Enabled = false;
					this.menuItemFinished.Enabled = false;
					this.buttonReselect.Enabled = false;
					// All sources are disabled during the run so the selection cannot change
					// mid-clone.
					foreach (RadioButton rb in m_RadioButtons)
					{
						rb.Enabled = false;
					}

					bool success;

					// making pointer move
					if (ESENSORLOADTYPES.None != m_SensorLoadType)
					{
						bool bAtLeastOneSuccess = false;
						bool bAtLeastOneFailure = false;
						pictureBoxPointer.Visible = true;
						pictureBoxPointer.BringToFront(); 
						foreach (CheckBox cb in m_CheckBoxes)
						{
							success = false;
							cb.Enabled = false;
							if (cb.Checked)
							{
								// Moves the pointer one pixel every 10 ms until it lines up 5
								// pixels below the check box top. For example, from 20 to 45 takes
								// 25 steps, about a quarter second.
								while (pictureBoxPointer.Top != cb.Top+5)
								{
									pictureBoxPointer.Top +=  (pictureBoxPointer.Top > cb.Top+5) ? -1 : +1;		
									pictureBoxPointer.Refresh();
									System.Threading.Thread.Sleep (10);
								}
								System.Windows.Forms.Application.DoEvents();
								Cursor.Current = Cursors.WaitCursor;
								if (UCClone.cSENSOR_IPX2 == cb.Name)
								{
									StatusText(ZalvaRel.CyneNo.ResString(119));
									if (m_SrcSensorPort.ExportToFile(m_ExportFilename))
									{
										// Indeterminate marks a destination that finished
										// successfully.
										cb.CheckState = CheckState.Indeterminate;
										success = true;
										Sound.Play (Sound.ESoundFile.TPSuccess);
									}
								}
								else if (UCClone.cDATABASE_DST == cb.Name)
								{
									StatusText(ZalvaRel.CyneNo.ResString(119));
									string sConfigName = this.comboBoxDstConfiguration.Text;
									bool bNewConfig = false;
									// For a new record, the name comes from the data dialog; that
									// dialog exists here because the database destination being
									// checked is the condition that showed it.
									if ("*New Record*" == sConfigName)
									{
										sConfigName = dialog.ConfigName;
										bNewConfig = true;
									}
									ucDatabase aucDatabase = new ucDatabase();
									if (aucDatabase.SensorToDb(sConfigName, bNewConfig, dialog, m_SrcSensorPort.Sensor))
									{
										cb.CheckState = CheckState.Indeterminate;
										success = true;
										Sound.Play (Sound.ESoundFile.TPSuccess);
									}
								}
								else
								{
									StatusText(ZalvaRel.CyneNo.ResString(104));
									BriroMexPort.SensorPort sensorPort = (BriroMexPort.SensorPort) m_SensorPorts[cb.TabIndex];
									try
									{
										// Clones run with the SuperUser option when the access
										// level reaches eDEVELOPER2.
										bool isSuperUser = (m_UserAccessLevel >= (ushort)(BralaVex.EPassword.eDEVELOPER2));
										bool sentTry = true;
										bool compatabilityOverride = false;
										// The stored serial number is passed to Clone; if
										// options.SerialNumber afterwards differs from the value
										// read, the new value is saved through DBSerialNumber.
										int previousSerialNumber = DBSerialNumber;
										int calculatedSerialNumber = previousSerialNumber;
										// Retries only after an IncompatibleSensorData result that
										// the user accepts in the warning dialog, then retries
										// with the compatibility override. Any other non-Ok
										// result, or a cancelled warning, ends the attempt as a
										// failure.
										while (sentTry)
										{
											BriroMexPort.SensorPort.CloneOptions options = new SensorPort.CloneOptions();
											options.SuperUser = isSuperUser;
											options.CompatabilityOverride = compatabilityOverride;
											options.SerialNumber = calculatedSerialNumber;
											options.MFGProcedure = false;
											BriroMexPort.SensorPort.CloneErrorCodes cloneStatus = sensorPort.Clone (m_SrcSensorPort, options);
											Cursor.Current = Cursors.WaitCursor;
											if (BriroMexPort.SensorPort.CloneErrorCodes.Ok == cloneStatus)
											{
												sentTry = false;
												success = true;
												cb.CheckState = CheckState.Indeterminate;
												Sound.Play (Sound.ESoundFile.TPSuccess);
												if (previousSerialNumber != options.SerialNumber)
												{
													this.DBSerialNumber = options.SerialNumber;
												}
											}
											else if (BriroMexPort.SensorPort.CloneErrorCodes.IncompatibleSensorData == cloneStatus)
											{
												FormCloneWarning dialog2 = new FormCloneWarning (sensorPort.IncompatibilityText);
												DialogResult res2 = dialog2.ShowDialog();
												if (DialogResult.OK == res2)
												{
													compatabilityOverride = true;
												}
												else
												{
													compatabilityOverride = false;
													sentTry = false;
												}
												Cursor.Current = Cursors.WaitCursor; 
											}
											else
											{
												sentTry = false;
											}
										}
									}
									catch (System.Exception)
									{
										success = false;
									}
								}
								// The icon goes into the picture box at the destination's index,
								// showing happy or sad according to success.
								PictureBox pb = (PictureBox)m_PictureBoxes[cb.TabIndex];
								pb.Image = ((success) ? m_IconHappy : m_IconSad).ToBitmap(); 
								pb.Visible = true;
								pb.Refresh();
								cb.Refresh();
								if (success)
								{
									bAtLeastOneSuccess = true;
								}
								else
								{
									bAtLeastOneFailure = true;
								}
							}
						}
						pictureBoxPointer.Visible = false;
						string strMessage = "";
						int nMessage = 0;
						MessageBoxIcon icon = MessageBoxIcon.Asterisk;
						// Resource 145 is shown when every checked destination succeeded, 146 with
						// a warning icon when results were mixed, and 528 with an error icon when
						// none succeeded.
						if (bAtLeastOneSuccess)
						{
							nMessage = 145;
							if (bAtLeastOneFailure)
							{
								nMessage = 146;
								icon = MessageBoxIcon.Warning;
							}
						}
						else
						{
							nMessage = 528;
							icon = MessageBoxIcon.Error;
						}
						strMessage = ZalvaRel.CyneNo.ResString(nMessage);
						MessageBoxEx.Show (this, strMessage, "Clone", MessageBoxButtons.OK, icon);
					}
					else
					{
						MessageBoxEx.Show (this, ZalvaRel.CyneNo.ResString(524), "Clone", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}

					// File and database sources are always re-enabled; port sources only when
					// their sensor type is not None.
					foreach (RadioButton rb in m_RadioButtons)
					{
						if ((UCClone.cDATABASE_SRC == rb.Name) ||
							(UCClone.cSENSOR_IPX2 == rb.Name))
						{
							rb.Enabled = true;
						}
						else
						{
							BriroMexPort.SensorPort port = (BriroMexPort.SensorPort)m_SensorPorts[rb.TabIndex];
							rb.Enabled = !(BralaVex.ESensorType.None == port.SensorType);
						}
					}

					if (null != sPortCloneTray)
					{
						sPortCloneTray.Frammer.TrayLedControl (ELedMode.Off);
					}

					// Runs only when the run was not cancelled at the data dialog.
					RalraNix.Sound.Play (RalraNix.Sound.ESoundFile.TPCloneFinished);
				}
			}
			catch (System.Exception)
			{
			}
			// Runs after a finished or cancelled run, and after any exception, which is swallowed
			// above.
			this.buttonClone.Enabled = true; 
			this.buttonReselect.Enabled = true;
			this.menuItemStartCloning.Enabled = true;
			this.menuItemFinished.Enabled = true;
			Cursor.Current = prevCursor;
			StatusText(m_strReady);
			// Resetting m_CloneTray lets the next tray button press start a new run.
			m_CloneTray = 0;
			if (LockUI != null)
			{
				LockUI (false);
			}

			const int cnFLASHW_INVERT = 0;
			const int cnFLASHW_NORMAL = 1;

			// Five calls with even passes using 1 and odd passes 0.
			for (int i=0; i<5; i++) // Flash The Window
			{
				int lhwnd = this.Handle.ToInt32();
				int blnInvert;
				if (i % 2 == 0)
				{
					blnInvert = cnFLASHW_NORMAL;
				}
				else
				{
					blnInvert = cnFLASHW_INVERT;
				}
				FlashWindow (lhwnd, blnInvert);
			}

			m_ProgramingDone = true;
		}

		/// <summary>
		/// Keeps the Clone menu enabled in step with the clone button.
		/// </summary>
		private void buttonClone_EnabledChanged(object sender, System.EventArgs e)
		{
			this.menuItemClone.Enabled = this.buttonClone.Enabled;
		}

		/// <summary>
		/// Unchecking the first checked source runs its CheckedChanged handler before the panels
		/// switch back. Exceptions are ignored so the source panel is always shown again.
		/// </summary>
		private void MakeGroupBoxSourceVisible(object sender, System.EventArgs e)
		{
			try
			{
				foreach (RadioButton rb in m_RadioButtons)
				{
					if (rb.Checked)
					{
						rb.Checked = false;
						DeterminDestinationControlAccess(sender, e);
						break;
					}
				}
				foreach (PictureBox pb in m_PictureBoxes)
				{
					pb.Image = null;
					pb.Visible = false;
				}
			}
			catch  {}
			this.groupBoxSourceData.Visible = false;
			this.groupBoxSource.Visible = true;
		}

		private void buttonReselect_Click(object sender, System.EventArgs e)
		{
			this.buttonClone.Enabled = false;
			MakeGroupBoxSourceVisible(sender, e);
			// After a completed clone, the destinations are also cleared; before one, they are
			// kept.
			if (m_ProgramingDone == true)
			{
				m_ProgramingDone = false;
				for (int i = 0; i < m_CheckBoxes.Count; i++)
				{
					CheckBox destinationCB = (CheckBox)m_CheckBoxes[i];
					if (destinationCB.Checked)
					{
						destinationCB.Checked = false;
					}
				}
			}
		}

		/// <summary>
		/// During a tray clone, the dialog is skipped and the ConfigurationName set by DoTrayClone
		/// is loaded. Otherwise the reused search form is shown: OK loads the chosen configuration,
		/// and cancel unchecks the database source.
		/// </summary>
		private void buttonAdvanceSearch_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			if (m_CloneTray != 0)
			{
				this.SensorSelected(this.m_rbDatabase, e);
			}
			else
			{
				if (m_FormCrossReferenceDatabase == null)
				{
					m_FormCrossReferenceDatabase = new TrayProgrammer.Forms.FormCrossReferenceDatabase();
				}
				System.Windows.Forms.DialogResult result = m_FormCrossReferenceDatabase.ShowDialog();

				if (DialogResult.OK == result)
				{
					this.SensorSelected(this.m_rbDatabase, e);
				}
				else
				{
					this.buttonAdvanceSearch.Enabled = false;
					m_rbDatabase.Checked = false;
				}
			}
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Overlays the data panel exactly on the source panel and keeps Reselect 5 pixels above
		/// its bottom edge.
		/// </summary>
		private void groupBoxSourceData_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.groupBoxSourceData.Visible)
			{
				this.groupBoxSourceData.Location = this.groupBoxSource.Location;
				this.groupBoxSourceData.Size = this.groupBoxSource.Size;
				this.buttonReselect.Top = groupBoxSourceData.Height - this.buttonReselect.Height - 5;
			}
			this.Refresh ();
		}

		public int CloneTray
		{
			set 
			{
				// Presses that arrive while a run is in progress are ignored. DoEvents lets
				// pending UI messages run before the automatic clone starts.
				if (0 == m_CloneTray)
				{
					m_CloneTray = value;
					System.Windows.Forms.Application.DoEvents();
					DoTrayClone();
				}
			}
		}

		/// <summary>
		/// Presets the import file and checks the file source, so ImportSensorFileSelected loads it
		/// without showing a dialog.
		/// </summary>
		public string CloneSourceFile
		{
			set
			{
				m_ImportFilename = value;
				foreach (RadioButton rb in m_RadioButtons)
				{
					if (UCClone.cSENSOR_IPX2 == rb.Name)
					{
						rb.Checked = true;
						break;
					}
				}
			}
		}

		private int DBSerialNumber
		{
			get
			{
				int serialNumber = 0;
				// Returns 0 when no row exists; Convert.ToInt32 throws if the stored text is not a
				// number.
				DataSetTPClone.TBL_ConfigurationRow configRow = dataSetTPClone1.TBL_Configuration.FindByConfigName (UCClone.cSENSORSERIALNUMBER);
				if (null != configRow)
				{
					serialNumber = System.Convert.ToInt32 (configRow.ConfigValue);
				}
				return serialNumber;
			}
			set
			{
				// Refills first so the row reflects the database before it is changed. With no
				// row, one is added with the value 1000 in place of the given value; otherwise the
				// value is stored as text. Update then writes the insert or change back.
				this.oleDbDataAdapterConfiguration.Fill (dataSetTPClone1);
				DataSetTPClone.TBL_ConfigurationRow configRow = dataSetTPClone1.TBL_Configuration.FindByConfigName (UCClone.cSENSORSERIALNUMBER);
				if (null == configRow)
				{
					configRow = dataSetTPClone1.TBL_Configuration.NewTBL_ConfigurationRow();
					configRow.ConfigName = UCClone.cSENSORSERIALNUMBER;
					configRow.ConfigValue = "1000";
					dataSetTPClone1.TBL_Configuration.Rows.Add (configRow);
				}
				else
				{
					configRow.ConfigValue = value.ToString();
				}
				this.oleDbDataAdapterConfiguration.Update (dataSetTPClone1);
			}
		}

		/// <summary>
		/// Automatic clone for one tray button. It finds the tray's port, lights its LED and picks
		/// a source: the registry configuration in mode 3, otherwise the slot 1 port. It then
		/// checks destinations by button mode and presses the clone button if any destination has a
		/// sensor.
		/// </summary>
		private void DoTrayClone()
		{
			bool bTimeout = false;
			long lStartTime;

			short iTimeout = 10; // seconds.  
			BriroMexPort.SensorPort srcPort = null;
			BriroMexPort.SensorPort dstPort = null;


			if (this.LockUI != null)
			{
				this.LockUI (true);
			}
			Sound.Play (Sound.ESoundFile.TPCloneButton);
		
			Cursor.Current = Cursors.WaitCursor;
			sPortCloneTray = null;
			foreach (BriroMexPort.SensorPort sp in m_SensorPorts)
			{
				if (sp.Frammer.PortID == this.m_CloneTray)
				{
					sPortCloneTray = sp;
					break;
				}
			}

			if (null != this.sPortCloneTray)
			{
				this.sPortCloneTray.Frammer.TrayLedControl (ELedMode.Source);
			}

			// In mode 3, checking the database entry runs ImportSensorFileSelected and then
			// buttonAdvanceSearch_Click, which loads the registry configuration without a dialog
			// because m_CloneTray is set. m_SrcSensorPort is read only after that load.
			if (3 == m_RegSettings.ButtonMode)
			{
				if (null == m_FormCrossReferenceDatabase)
				{
					m_FormCrossReferenceDatabase = new TrayProgrammer.Forms.FormCrossReferenceDatabase();
				}
				m_FormCrossReferenceDatabase.ConfigurationName = m_RegSettings.ButtonConfig;

				foreach (RadioButton rb in m_RadioButtons)
				{
					if (UCClone.cDATABASE_SRC == rb.Name)
					{
						rb.Checked = true;
						srcPort = this.m_SrcSensorPort;
						break;
					}
				}
			}
			else
			{
				foreach (RadioButton rb in m_RadioButtons)
				{
					if ((UCClone.cDATABASE_SRC != rb.Name) &&
						(UCClone.cSENSOR_IPX2 != rb.Name))
					{
						BriroMexPort.SensorPort port = (BriroMexPort.SensorPort)m_SensorPorts[rb.TabIndex];
						// Only the slot 1 port on the pressed tray can serve as source.
						if ((port.Frammer.PortID == this.m_CloneTray) && (1 == port.TraySlot))
						{
							srcPort = port;
							bool bWaitMessage = false;
							lStartTime = System.DateTime.Now.Ticks;
							do
							{
								System.Windows.Forms.Application.DoEvents();
								// DateTime ticks are 100 ns, so 10000000 ticks is one second and
								// the wait lasts up to 10 seconds, pumping events so status
								// changes can arrive.
								bTimeout = ((System.DateTime.Now.Ticks - lStartTime) > (10000000L * iTimeout));
								if (BralaVex.ESensorType.None != srcPort.SensorType)
								{
									rb.Checked = true;
									break;
								}
								if (!bWaitMessage)
								{
									bWaitMessage = true;
									StatusText(ZalvaRel.CyneNo.ResString(164));
								}
							}while (false == bTimeout);
							// Message 165 is shown only when the sensor appeared after a wait;
							// with no wait, or after a timeout, the loop simply ends.
							if (false == bWaitMessage || BralaVex.ESensorType.None == srcPort.SensorType)
							{
								break;
							}
							StatusText(ZalvaRel.CyneNo.ResString(165));
							break;
						}
					}
				}
			}
		
			Cursor.Current = Cursors.WaitCursor;
			bool sourceAvailable = false;
			if ((null != srcPort) && (BralaVex.ESensorType.None != srcPort.SensorType))
			{
				foreach (CheckBox cb in m_CheckBoxes)
				{
					if ((UCClone.cSENSOR_IPX2 != cb.Name) && (UCClone.cDATABASE_DST != cb.Name))
					{
						BriroMexPort.SensorPort port = (BriroMexPort.SensorPort)m_SensorPorts[cb.TabIndex];
						if (port.Frammer.PortID == this.m_CloneTray)
						{
							bool bGood = false;
							// e1To2 takes only slot 2, e1ToTheRest takes every slot but 1, and
							// DBToAll takes every slot on the tray; other modes select none.
							switch ((BralaVex.EButtonMode)m_RegSettings.ButtonMode)
							{
								case EButtonMode.e1To2:
									bGood = (2 == port.TraySlot);
									break;
								case EButtonMode.e1ToTheRest:
									bGood = (1 != port.TraySlot);
									break;
								case EButtonMode.DBToAll:
									bGood = true;
									break;
							}
							if (bGood)
							{
								dstPort = port;
								bTimeout = false;
								lStartTime = System.DateTime.Now.Ticks;
								// Each chosen destination gets up to 10 seconds to report a
								// sensor, and is checked once one appears.
								do
								{
									System.Windows.Forms.Application.DoEvents();
									bTimeout = ((System.DateTime.Now.Ticks - lStartTime) > (10000000L * iTimeout));
									if (BralaVex.ESensorType.None != dstPort.SensorType)
									{
										sourceAvailable = true;
										cb.Checked = true;
										break;
									}
								}while (false == bTimeout);
							}
						}
					}
					else
					{
						// File and database destinations are always cleared for a tray clone.
						cb.Checked = false;
						cb.Refresh();
						m_cbDatabase.Checked = false;
					}
				}
			}
			Cursor.Current = Cursors.Default;

			if ((null == srcPort) || (BralaVex.ESensorType.None == srcPort.SensorType))
			{
				StatusText(ZalvaRel.CyneNo.ResString(166));
			}
			else if (sourceAvailable)
			{
				// PerformClick runs buttonClone_Click synchronously, so that run finishes before
				// this method continues.
				this.buttonClone.PerformClick();
			}
			else
			{
				StatusText(ZalvaRel.CyneNo.ResString(167));
			}
			// The clone, when it ran, has reset it already; otherwise the next press is taken.
			m_CloneTray = 0;

			if (this.LockUI != null)
			{
				this.LockUI (false);
			}

			if (null != sPortCloneTray)
			{
				this.sPortCloneTray.Frammer.TrayLedControl (ELedMode.Off);
			}
		}

		/// <summary>
		/// Loads the checked source into m_SrcSensorPort. On success it fills the review text and
		/// swaps to the data panel; on failure it shows resource 529. The return value is whether
		/// anything was loaded.
		/// </summary>
		private bool LoadSensorData()
		{
			string sMessage = "";
			string sSrcFilename = "";
			string sDBComment3 = "";
			Cursor.Current = Cursors.WaitCursor;
			m_SensorLoadType = ESENSORLOADTYPES.None;
			foreach (RadioButton rb in m_RadioButtons)
			{
				if (rb.Checked)
				{
					if (UCClone.cSENSOR_IPX2 == rb.Name)
					{
						StatusText(ZalvaRel.CyneNo.ResString(133));
						m_SrcSensorPort = new BriroMexPort.SensorPort ("Memory", (PeldaTia.Frammer)null);
						m_SensorLoadType =
							(m_SrcSensorPort.ImportFromFile(m_ImportFilename)) ?
							ESENSORLOADTYPES.eFILENAME :
							ESENSORLOADTYPES.None;
						// Keeps only the part after the last backslash, so a path ending in
						// \a.ipx2 gives a.ipx2; without a backslash the whole name is used.
						int iFilenameStart = m_ImportFilename.LastIndexOf("\\");
						if (iFilenameStart > -1)
						{
							sSrcFilename = m_ImportFilename.Substring (iFilenameStart+1);
						}
						else
						{
							sSrcFilename = m_ImportFilename;
						}
						m_SrcSensorPort.Description = sSrcFilename;
						// Cleared so the next file selection shows the open dialog again.
						m_ImportFilename = "";
					}
					else if (UCClone.cDATABASE_SRC == rb.Name)
					{
						StatusText(ZalvaRel.CyneNo.ResString(133));
						m_SrcSensorPort = new BriroMexPort.SensorPort ("Memory", (PeldaTia.Frammer)null);

						string sConfigRowName = m_FormCrossReferenceDatabase.ConfigurationName;
						m_SrcSensorPort.Description = sConfigRowName;
                        ucDatabase aucDatabase = new ucDatabase();
						m_SensorLoadType = 
							(aucDatabase.DbToSensor(sConfigRowName, m_SrcSensorPort)) ? 
							ESENSORLOADTYPES.eDATABASE :
							ESENSORLOADTYPES.None;
						// The row's third user comment, when present, is shown in italics under
						// the name.
						dsUCDatabaseTrayProgrammer.TBL_SensorConfigurationsRow row = aucDatabase.DbData(sConfigRowName);
						if (null != row)
						{
							sDBComment3 = (row.IsUserComment3Null()) ? "" : row.UserComment3;
						}
						sSrcFilename = sConfigRowName;
					}
					else
					{
						StatusText(ZalvaRel.CyneNo.ResString(133));
						m_SrcSensorPort = (BriroMexPort.SensorPort) m_SensorPorts[rb.TabIndex];
						sSrcFilename = m_SrcSensorPort.PortDescription;
						// A LoadSensorMap result of 0 means success, 3 shows resource 510, and any
						// other value means nothing was loaded.
						switch (m_SrcSensorPort.LoadSensorMap (BralaVex.EModes.eCLONE))
						{
							case 0: // Success
								m_SensorLoadType = ESENSORLOADTYPES.eSENSOR;
								m_SrcSensorPort.Description = "Sensor";
								break;
							case 3:
								MessageBoxEx.Show (this, ZalvaRel.CyneNo.ResString(510), "Clone");
								m_SensorLoadType = ESENSORLOADTYPES.None;		   
								break;
							default:
								m_SensorLoadType = ESENSORLOADTYPES.None;		   
								break;
						}
					}
				}
			}

			if (ESENSORLOADTYPES.None != m_SensorLoadType)
			{
				// richTextBox1
				string sMonitors18 = m_SrcSensorPort.SensorMap.RawValue((BralaVex.EMemoryID.PRGMATRIX18));
				// An empty raw value counts as false; otherwise the text is parsed as a boolean,
				// which throws if it is not one.
				bool isSensorSeries16 = (sMonitors18.Length > 0) ? Convert.ToBoolean (sMonitors18) : false;
				this.richTextBox1.Clear();
				System.Drawing.Font fontReview = new System.Drawing.Font ("Tahoma", 10, System.Drawing.FontStyle.Bold);
				this.richTextBox1.SelectionFont = fontReview;
				this.richTextBox1.SelectedText = String.Format("* {0} *", sSrcFilename) + "\n";
				if (sDBComment3.Length > 0)
				{
					fontReview = new System.Drawing.Font ("Tahoma", 9, System.Drawing.FontStyle.Italic);
					this.richTextBox1.SelectionFont = fontReview;
					this.richTextBox1.SelectedText = String.Format("* {0} *\n", sDBComment3);
				}
				fontReview = new System.Drawing.Font ("Tahoma", 8, System.Drawing.FontStyle.Underline);
				this.richTextBox1.SelectionFont = fontReview;
				this.richTextBox1.SelectedText = m_SrcSensorPort.SensorTypeDescription() + "\n";
				fontReview = new System.Drawing.Font ("Tahoma", 10, System.Drawing.FontStyle.Bold);
				this.richTextBox1.SelectionFont = fontReview;
				this.richTextBox1.SelectedText = m_SrcSensorPort.Sensor.SensorModelNumber;
				fontReview = new System.Drawing.Font ("Tahoma", 10);
				this.richTextBox1.SelectionFont = fontReview;
				this.richTextBox1.SelectedText = " \n";
				if (m_SrcSensorPort.Sensor.CloneException.Length > 0)
				{
					this.richTextBox1.SelectionColor = System.Drawing.Color.Red;
					this.richTextBox1.SelectedText = String.Format("{0}{1}.\n", ZalvaRel.CyneNo.ResString(525), m_SrcSensorPort.Sensor.CloneException);
				}
				this.richTextBox1.SelectionBullet = true;
				this.richTextBox1.SelectionIndent = 5;
				BriroMex.SensorMap sensorMap = m_SrcSensorPort.SensorMap;
				foreach (BriroMex.ConfigItem configItem in sensorMap.ConfigList)
				{
					// An item is listed only if the user's access level reaches the item's level
					// and the map marks it readable.
					if ((m_UserAccessLevel >= configItem.Access) && ( true == sensorMap.ReadWrite(configItem.MemoryId, BralaVex.EReadWrite.eREAD)))
					{
						string configText = sensorMap.Value(configItem.MemoryId);
						// Only values with a space after the first character are listed. Unless
						// the sensor is series 16, items whose channel mask has bit 2 set are
						// skipped and "Channel 1 " is removed from the rest. For example, mask 1
						// is listed and mask 3 is skipped.
						if ((configText.IndexOf(" ") > 0))
						{
							fontReview = new System.Drawing.Font ("Tahoma", 8);
							this.richTextBox1.SelectionFont = fontReview;
							if (isSensorSeries16)
							{
								this.richTextBox1.SelectedText = configText + "\n";
							}
							else if (0 == (configItem.ChannelMask & 2))
							{
								configText = configText.Replace("Channel 1 ","");
								this.richTextBox1.SelectedText = configText + "\n";
							}
						}
					}
				}
				this.richTextBox1.SelectionBullet = false;
				this.richTextBox1.SelectionIndent = 0;
				// A successful load swaps the source panel for the review panel; Reselect swaps
				// them back.
				this.groupBoxSourceData.Visible = true;
				this.groupBoxSource.Visible = false;
				StatusText(m_strReady);
			}
			else
			{
				StatusText(ZalvaRel.CyneNo.ResString(529));
			}
			
			Cursor.Current = Cursors.Default;
			return (m_SensorLoadType != ESENSORLOADTYPES.None);
		}

		/// <summary>
		/// Registry settings are reloaded on every visibility change, so access level changes take
		/// effect before the destination rules run.
		/// </summary>
		private void UCClone_VisibleChanged(object sender, System.EventArgs e)
		{
			m_RegSettings.LoadSettings();
			m_UserAccessLevel = m_RegSettings.UserAccessLevel;
			this.DeterminDestinationControlAccess (sender, e);
		}

		/// <summary>
		/// Reachable only from the review panel, which is shown after a successful load, so a
		/// source port exists here.
		/// </summary>
		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			string description = m_SrcSensorPort.Description;
			FormPrintConfiguration dialog = new FormPrintConfiguration (m_SrcSensorPort, description);
			dialog.ShowDialog();
		}
	}
}
