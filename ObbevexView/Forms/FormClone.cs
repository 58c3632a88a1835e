/*
 * Implements a Windows CE wizard that copies a sensor configuration from one source to any mix of
 * destinations. The source is a live sensor port, an .ipx2 file in \My Documents, or a row of the
 * SQL Server CE configuration table; destinations are other ports, a file or the database. Every
 * step screen is a panel at the same spot. ShowPanel disables whichever panel is enabled and
 * enables the next, and that panel's EnabledChanged handler fills it and sets Back and Next. The
 * loaded source lives in m_SelectedSensorPort, tagged by m_SensorLoadType, and PerformClone writes
 * it to each checked destination. Port radio buttons and destination check boxes are paired by
 * equal Top.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlServerCe;
using Microsoft.WindowsCE.Forms; 
using System.Threading;

using BralaVex;
using BriroMexPort;
using BriroMex;
using CHDatabase;
using ZalvaRel;
using PeldaTia;
using RalraNix;

namespace iObbevex_Programmer.Forms
{
	/// <summary>
	/// Summary description for FormClone.
	/// </summary>
	internal class FormClone : System.Windows.Forms.Form
	{
		/// <summary>
		/// Only configuration items whose Access is at or below this level appear in the sensor
		/// data list; the constructor overwrites the default from settings.
		/// </summary>
		private int m_UserAccessLevel = 1;
		/// <summary>
		/// Folder listed for .ipx2 files; import and export paths repeat the same folder as a
		/// literal, so changing it means changing those too.
		/// </summary>
		private const string cSENSORFILEPATH = @"\My Documents";
		/// <summary>
		/// Used both as the DataSet table name in LoadGrid and as the table style mapping name, so
		/// the grid finds its style only while the two match.
		/// </summary>
		private const string cTABLE			= "TBL_SensorConfigurations";
        /// <summary>
        /// Controls are recognised as the database choice by comparing their Text to this value, so
        /// the visible label and the matching logic are the same string.
        /// </summary>
        private const string cDATABASE      = "Database";
        /// <summary>
        /// Same rule as cDATABASE: the file radio button and check box are identified by this exact
        /// text.
        /// </summary>
        private const string cSENSOR_IPX2   = "Sensor File(.ipx2)";
        /// <summary>
        /// Records how m_SelectedSensorPort was filled; None means there is no usable source, which
        /// blocks the file and database destinations in PerformClone.
        /// </summary>
        private enum ESENSORLOADTYPES
		{
			None,
			eSENSOR,
			eFILENAME,
			eDATABASE

		};

		/// <summary>
		/// Lets SensorPortStatusChange queue itself onto the UI thread through BeginInvoke when a
		/// port raises its event from another thread.
		/// </summary>
		private delegate void SensorPortStatusChangeDelegate(BriroMexPort.SensorPort sensorPort);


		/// <summary>
		/// Cleared before the warning panel is shown; PerformClone pumps messages until either
		/// warning button sets it.
		/// </summary>
		private bool m_WarningAnswered = false;
		/// <summary>
		/// Passed as CompatabilityOverride on the next clone attempt; only the warning OK button
		/// sets it true, and each new destination port starts at false.
		/// </summary>
		private bool m_bOverride = false;
		/// <summary>
		/// Set when the form closes so the warning wait loop in PerformClone can end and return.
		/// </summary>
		private bool m_bClosing = false;
		private bool m_DataGridFilled = false;

		/// <summary>
		/// Maps a grid column header text to its column mapping name; filled in FormClone_Load from
		/// the table style and read with the filter combo's text.
		/// </summary>
		private Hashtable m_ColumnList = new Hashtable();
		/// <summary>
		/// Maps each column mapping name to the filter text typed for it; every non-empty entry
		/// becomes one LIKE clause of the row filter.
		/// </summary>
		private Hashtable m_ColumnData = new Hashtable();
		/// <summary>
		/// Stack of panels left with savetrack true; Back pops the most recent one and shows it
		/// without recording.
		/// </summary>
		private ArrayList m_alPanelTrack = new ArrayList();

		/// <summary>
		/// Picklist name from settings, written into every record that SensorToDb inserts.
		/// </summary>
		private string m_PickList		= "";	
		/// <summary>
		/// Full path of the chosen source file, or empty when no file is selected.
		/// </summary>
		private string m_ImportFilename = "";	
		/// <summary>
		/// Bare destination file name; PerformClone prefixes \My Documents\ when exporting.
		/// </summary>
		private string m_ExportFilename = "";
		/// <summary>
		/// Owner and company read from the registry in the constructor; the owner prefills
		/// Programmed by and both feed the Author field.
		/// </summary>
		private string m_Owner			= "";
		private string m_Company		= "";

		private BriroMexPort.SensorPort m_SrcSensorPort = null;
		private DataSet m_dsPickList = new DataSet("dsPickList");
		/// <summary>
		/// Destination check box for the database, created in SetupDestinationPanel;
		/// buttonNext_Click reads it to decide whether the database details panel comes next.
		/// </summary>
		private System.Windows.Forms.CheckBox m_checkboxDB;
		private System.Windows.Forms.CheckBox m_checkboxSF;
		/// <summary>
		/// Holds the rows shown in the grid; panelSrcDatabase_EnabledChanged queries again only
		/// while it has no table or no rows.
		/// </summary>
		private DataSet dsSensorConfigurations = new DataSet("dsSensorConfigurations");
		/// <summary>
		/// Initial checked state of the database destination box.
		/// </summary>
		private bool m_SaveCloning2DB=true;
		/// <summary>
		/// View over the loaded table; the grid is bound to it and its RowFilter carries the filter
		/// text.
		/// </summary>
		private DataView m_dvTP = new DataView();
		private Font RB_Font = new Font("Arial", 9F, FontStyle.Regular);

		/// <summary>
		/// Range and position from the latest progress event; timerProgressUpdater moves the bar
		/// toward them, and a maximum of 0 means the operation finished.
		/// </summary>
		private int m_progMin	= 0;
		private int m_progMax	= 0;
		private int m_obbevexCur	= 0;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;

		/// <summary>
		/// The loaded source: either a port from Global.SensorPorts or a "Memory" port built to
		/// hold file or database data.
		/// </summary>
		private BriroMexPort.SensorPort m_SelectedSensorPort = null;
		private ESENSORLOADTYPES m_SensorLoadType = ESENSORLOADTYPES.None;
		/// <summary>
		/// Maps each SensorPort to its source radio button, built in SetupSourcePanel.
		/// </summary>
		private Hashtable m_htSensorSelections = new Hashtable();

		/// <summary>
		/// A non-empty value makes FormClone_Load import this file and open the sensor data panel
		/// instead of the source panel.
		/// </summary>
		private string m_ipx2Filename = null;  // used in the constructor for clone autorun
		/// <summary>
		/// Port id of the tray for automatic cloning, compared with sp.Frammer.PortID; a nonzero
		/// value with no file starts timerAutoClone.
		/// </summary>
		private int m_CloneTray = 0;
		private System.Windows.Forms.Button buttonAdvanceSearch;
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.Button buttonBack;
		private System.Windows.Forms.Button buttonWarningOK;
		private System.Windows.Forms.Button buttonWarningCancel;
		private System.Windows.Forms.ProgressBar progressBar1;

		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label labelRWSensor;
		private System.Windows.Forms.Label labelWarning;
		private System.Windows.Forms.Label labelSensorData;
		private System.Windows.Forms.Label labelSensorDataTitle;
		private System.Windows.Forms.Label labelSensorDataSensorType;
		private System.Windows.Forms.Label labelSource;
		private System.Windows.Forms.Label lblConfig;
		private System.Windows.Forms.ComboBox comboBoxSrcConfiguration;
		private System.Windows.Forms.ListView listViewSrcSensorFiles;
		private System.Windows.Forms.ListView listViewDstSensorFiles;
		private System.Windows.Forms.ListView listViewSensorData;
		private System.Windows.Forms.ListView listViewWarning;
		private System.Windows.Forms.ListBox listBoxProgress;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.TextBox textBoxWarning;
		private System.Windows.Forms.TextBox textBoxFilter;

		private System.Windows.Forms.Panel panelSource;
		private System.Windows.Forms.Panel panelDestination;
		private System.Windows.Forms.Panel panelClone;
		private System.Windows.Forms.Panel panelSrcSensorFile;
		private System.Windows.Forms.Panel panelDstSensorFile;
		private System.Windows.Forms.Panel panelRWProgress;
		private System.Windows.Forms.Panel panelWarning;
		private System.Windows.Forms.Panel panelSensorData;
		private System.Windows.Forms.Panel panelSrcDatabase;
		private System.Windows.Forms.Panel panelStatus;
		private System.Windows.Forms.Panel panelDBData;
		private System.Windows.Forms.Timer timerReadSensorDataLoader;
		private System.Windows.Forms.Timer timerAutoClone;
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.TextBox textBoxConfigName;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox textBoxComment1;
		private System.Windows.Forms.Label lblComment1;
		private System.Windows.Forms.Label lblComment2;
		private System.Windows.Forms.Label lblComment3;
		private System.Windows.Forms.Label lblProgBy;
		private System.Windows.Forms.Label lblNumber2;
		private System.Windows.Forms.Label lblNumber3;
		private System.Windows.Forms.Label lblNumber1;
		private System.Windows.Forms.TextBox textBoxProgrammedBy;
		private System.Windows.Forms.TextBox textBoxComment3;
		private System.Windows.Forms.TextBox textBoxComment2;
		private System.Windows.Forms.NumericUpDown numericUpDown3;
		private System.Windows.Forms.NumericUpDown numericUpDown2;
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		private System.Windows.Forms.MainMenu mainMenuClone;
		private System.Windows.Forms.Timer timerProgressUpdater;
		private Microsoft.WindowsCE.Forms.InputPanel inpSIP;
		private System.Windows.Forms.Timer timerDoEvents;
        private ArrayList m_cbArray = new ArrayList();
        private ComboBox comboBox1;
        private Label labelFilter;


		internal FormClone(int CloneTray, string ipx2Filename)
		{
			// The wait cursor stays until FormClone_Load resets it to the default at its end.
			Cursor.Current = Cursors.WaitCursor;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Text = "iObbevex Clone";

            // Any nonzero setting makes the database destination start checked.
            m_SaveCloning2DB = 0 != Global.Settings.GetInt("SaveCloning2DB");  
            m_UserAccessLevel = Global.Settings.GetInt("UserAccessLevel");
            m_PickList = Global.Settings.GetString("PickList");

			m_CloneTray = CloneTray;
			m_ipx2Filename = ipx2Filename;

			// Obtain Owner data from registry
			Object dst = PocketRegistry.Registry.GetValueObject(
													PocketRegistry.Registry.RootKey.CurrentUser, 
													@"\ControlPanel\Owner",
													"Owner",
													null);
			// The Owner value is read as raw bytes; without it owner and company stay empty
			// strings.
			if (null != dst)
			{
				System.Text.UnicodeEncoding uEncode = new System.Text.UnicodeEncoding();
				byte[] by = (byte[]) dst;
				// The value holds UTF-16 text: bytes 0 to 71 (36 characters) are the owner and
				// bytes 72 to 143 the company, each padded with nulls. GetString needs at least
				// 144 bytes in the array.
				m_Owner = uEncode.GetString(by,   0, 72).Replace( "\0", "");  // string might have double nulls
				m_Company = uEncode.GetString(by, 72, 72).Replace("\0", "");  
				if (0 == m_Company.Length)  // When control panel Owner applet is first displayed company field is empty
				{
					// Falling back to the owner keeps the Author field in SensorToDb filled.
					m_Company = m_Owner;
				}
			}
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.comboBoxSrcConfiguration = new System.Windows.Forms.ComboBox();
			this.buttonAdvanceSearch = new System.Windows.Forms.Button();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.mainMenuClone = new System.Windows.Forms.MainMenu();
			this.panelSource = new System.Windows.Forms.Panel();
			this.labelSource = new System.Windows.Forms.Label();
			this.buttonNext = new System.Windows.Forms.Button();
			this.buttonBack = new System.Windows.Forms.Button();
			this.panelDestination = new System.Windows.Forms.Panel();
			this.label3 = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.labelRWSensor = new System.Windows.Forms.Label();
			this.panelRWProgress = new System.Windows.Forms.Panel();
			this.panelSrcSensorFile = new System.Windows.Forms.Panel();
			this.listViewSrcSensorFiles = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.label2 = new System.Windows.Forms.Label();
			this.panelClone = new System.Windows.Forms.Panel();
			this.listBoxProgress = new System.Windows.Forms.ListBox();
			this.label4 = new System.Windows.Forms.Label();
			this.panelDstSensorFile = new System.Windows.Forms.Panel();
			this.listViewDstSensorFiles = new System.Windows.Forms.ListView();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.label5 = new System.Windows.Forms.Label();
			this.panelWarning = new System.Windows.Forms.Panel();
			this.listViewWarning = new System.Windows.Forms.ListView();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.textBoxWarning = new System.Windows.Forms.TextBox();
			this.buttonWarningCancel = new System.Windows.Forms.Button();
			this.buttonWarningOK = new System.Windows.Forms.Button();
			this.labelWarning = new System.Windows.Forms.Label();
			this.panelSensorData = new System.Windows.Forms.Panel();
			this.labelSensorDataSensorType = new System.Windows.Forms.Label();
			this.labelSensorDataTitle = new System.Windows.Forms.Label();
			this.listViewSensorData = new System.Windows.Forms.ListView();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.labelSensorData = new System.Windows.Forms.Label();
			this.timerReadSensorDataLoader = new System.Windows.Forms.Timer();
			this.timerAutoClone = new System.Windows.Forms.Timer();
			this.panelSrcDatabase = new System.Windows.Forms.Panel();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.labelFilter = new System.Windows.Forms.Label();
			this.textBoxFilter = new System.Windows.Forms.TextBox();
			this.lblConfig = new System.Windows.Forms.Label();
			this.panelStatus = new System.Windows.Forms.Panel();
			this.panelDBData = new System.Windows.Forms.Panel();
			this.textBoxProgrammedBy = new System.Windows.Forms.TextBox();
			this.textBoxComment3 = new System.Windows.Forms.TextBox();
			this.lblComment3 = new System.Windows.Forms.Label();
			this.textBoxComment2 = new System.Windows.Forms.TextBox();
			this.lblComment2 = new System.Windows.Forms.Label();
			this.textBoxComment1 = new System.Windows.Forms.TextBox();
			this.lblComment1 = new System.Windows.Forms.Label();
			this.textBoxConfigName = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.lblProgBy = new System.Windows.Forms.Label();
			this.numericUpDown3 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
			this.lblNumber2 = new System.Windows.Forms.Label();
			this.lblNumber3 = new System.Windows.Forms.Label();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.lblNumber1 = new System.Windows.Forms.Label();
			this.timerProgressUpdater = new System.Windows.Forms.Timer();
			this.inpSIP = new Microsoft.WindowsCE.Forms.InputPanel();
			this.timerDoEvents = new System.Windows.Forms.Timer();
			this.panelSource.SuspendLayout();
			this.panelDestination.SuspendLayout();
			this.panelRWProgress.SuspendLayout();
			this.panelSrcSensorFile.SuspendLayout();
			this.panelClone.SuspendLayout();
			this.panelDstSensorFile.SuspendLayout();
			this.panelWarning.SuspendLayout();
			this.panelSensorData.SuspendLayout();
			this.panelSrcDatabase.SuspendLayout();
			this.panelStatus.SuspendLayout();
			this.panelDBData.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboBoxSrcConfiguration
			// 
			this.comboBoxSrcConfiguration.Enabled = false;
			this.comboBoxSrcConfiguration.Location = new System.Drawing.Point(32, 184);
			this.comboBoxSrcConfiguration.Name = "comboBoxSrcConfiguration";
			this.comboBoxSrcConfiguration.Size = new System.Drawing.Size(216, 22);
			this.comboBoxSrcConfiguration.TabIndex = 0;
			this.comboBoxSrcConfiguration.SelectedIndexChanged += new System.EventHandler(this.comboBoxSrcConfiguration_SelectedIndexChanged);
			// 
			// buttonAdvanceSearch
			// 
			this.buttonAdvanceSearch.Enabled = false;
			this.buttonAdvanceSearch.Location = new System.Drawing.Point(130, 160);
			this.buttonAdvanceSearch.Name = "buttonAdvanceSearch";
			this.buttonAdvanceSearch.Size = new System.Drawing.Size(115, 18);
			this.buttonAdvanceSearch.TabIndex = 0;
			this.buttonAdvanceSearch.Text = "Advanced Search";
			this.buttonAdvanceSearch.Click += new System.EventHandler(this.buttonAdvanceSearch_Click);
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
			this.dataGridTableStyle1.MappingName = "TBL_SensorConfigurations";
			// 
			// dataGridTextBoxColumn1
			// 
			this.dataGridTextBoxColumn1.HeaderText = "Catalog Number";
			this.dataGridTextBoxColumn1.MappingName = "ConfigurationName";
			// 
			// panelSource
			// 
			this.panelSource.BackColor = System.Drawing.Color.LightSkyBlue;
			this.panelSource.Controls.Add(this.labelSource);
			this.panelSource.Location = new System.Drawing.Point(0, 0);
			this.panelSource.Name = "panelSource";
			this.panelSource.Size = new System.Drawing.Size(240, 216);
			this.panelSource.EnabledChanged += new System.EventHandler(this.panelSource_EnabledChanged);
			// 
			// labelSource
			// 
			this.labelSource.Location = new System.Drawing.Point(8, 8);
			this.labelSource.Name = "labelSource";
			this.labelSource.Size = new System.Drawing.Size(208, 20);
			// 
			// buttonNext
			// 
			this.buttonNext.Location = new System.Drawing.Point(136, 232);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(72, 20);
			this.buttonNext.TabIndex = 12;
			this.buttonNext.Text = "Next";
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// buttonBack
			// 
			this.buttonBack.Location = new System.Drawing.Point(32, 232);
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.Size = new System.Drawing.Size(72, 20);
			this.buttonBack.TabIndex = 11;
			this.buttonBack.Text = "Back";
			this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
			// 
			// panelDestination
			// 
			this.panelDestination.BackColor = System.Drawing.Color.LightSkyBlue;
			this.panelDestination.Controls.Add(this.label3);
			this.panelDestination.Enabled = false;
			this.panelDestination.Location = new System.Drawing.Point(0, 0);
			this.panelDestination.Name = "panelDestination";
			this.panelDestination.Size = new System.Drawing.Size(240, 216);
			this.panelDestination.EnabledChanged += new System.EventHandler(this.panelDestination_EnabledChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(208, 20);
			this.label3.Text = "Select destination";
			// 
			// progressBar1
			// 
			this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar1.Location = new System.Drawing.Point(8, 8);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(208, 16);
			// 
			// labelRWSensor
			// 
			this.labelRWSensor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelRWSensor.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
			this.labelRWSensor.Location = new System.Drawing.Point(8, 24);
			this.labelRWSensor.Name = "labelRWSensor";
			this.labelRWSensor.Size = new System.Drawing.Size(208, 24);
			this.labelRWSensor.Text = "Reading Sensor";
			// 
			// panelRWProgress
			// 
			this.panelRWProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panelRWProgress.BackColor = System.Drawing.Color.LightSkyBlue;
			this.panelRWProgress.Controls.Add(this.labelRWSensor);
			this.panelRWProgress.Controls.Add(this.progressBar1);
			this.panelRWProgress.Location = new System.Drawing.Point(8, 216);
			this.panelRWProgress.Name = "panelRWProgress";
			this.panelRWProgress.Size = new System.Drawing.Size(224, 48);
			this.panelRWProgress.Visible = false;
			// 
			// panelSrcSensorFile
			// 
			this.panelSrcSensorFile.BackColor = System.Drawing.Color.LightSkyBlue;
			this.panelSrcSensorFile.Controls.Add(this.listViewSrcSensorFiles);
			this.panelSrcSensorFile.Controls.Add(this.label2);
			this.panelSrcSensorFile.Enabled = false;
			this.panelSrcSensorFile.Location = new System.Drawing.Point(0, 0);
			this.panelSrcSensorFile.Name = "panelSrcSensorFile";
			this.panelSrcSensorFile.Size = new System.Drawing.Size(240, 216);
			this.panelSrcSensorFile.Resize += new System.EventHandler(this.panelSrcSensorFile_Resize);
			this.panelSrcSensorFile.EnabledChanged += new System.EventHandler(this.panelSrcSensorFile_EnabledChanged);
			// 
			// listViewSrcSensorFiles
			// 
			this.listViewSrcSensorFiles.Columns.Add(this.columnHeader1);
			this.listViewSrcSensorFiles.Columns.Add(this.columnHeader2);
			this.listViewSrcSensorFiles.FullRowSelect = true;
			this.listViewSrcSensorFiles.Location = new System.Drawing.Point(8, 32);
			this.listViewSrcSensorFiles.Name = "listViewSrcSensorFiles";
			this.listViewSrcSensorFiles.Size = new System.Drawing.Size(224, 152);
			this.listViewSrcSensorFiles.TabIndex = 0;
			this.listViewSrcSensorFiles.View = System.Windows.Forms.View.Details;
			this.listViewSrcSensorFiles.SelectedIndexChanged += new System.EventHandler(this.listViewSrcSensorFiles_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Filename";
			this.columnHeader1.Width = 135;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Date";
			this.columnHeader2.Width = 85;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(208, 20);
			this.label2.Text = "Select Sensor file";
			// 
			// panelClone
			// 
			this.panelClone.BackColor = System.Drawing.Color.LightSkyBlue;
			this.panelClone.Controls.Add(this.listBoxProgress);
			this.panelClone.Controls.Add(this.label4);
			this.panelClone.Enabled = false;
			this.panelClone.Location = new System.Drawing.Point(0, 0);
			this.panelClone.Name = "panelClone";
			this.panelClone.Size = new System.Drawing.Size(240, 216);
			this.panelClone.EnabledChanged += new System.EventHandler(this.panelClone_EnabledChanged);
			// 
			// listBoxProgress
			// 
			this.listBoxProgress.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
			this.listBoxProgress.Location = new System.Drawing.Point(8, 32);
			this.listBoxProgress.Name = "listBoxProgress";
			this.listBoxProgress.Size = new System.Drawing.Size(224, 67);
			this.listBoxProgress.TabIndex = 0;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 8);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(208, 20);
			this.label4.Text = "Cloning data";
			// 
			// panelDstSensorFile
			// 
			this.panelDstSensorFile.Controls.Add(this.listViewDstSensorFiles);
			this.panelDstSensorFile.Controls.Add(this.label5);
			this.panelDstSensorFile.Enabled = false;
			this.panelDstSensorFile.Location = new System.Drawing.Point(0, 0);
			this.panelDstSensorFile.Name = "panelDstSensorFile";
			this.panelDstSensorFile.Size = new System.Drawing.Size(240, 216);
			this.panelDstSensorFile.EnabledChanged += new System.EventHandler(this.panelDstSensorFile_EnabledChanged);
			// 
			// listViewDstSensorFiles
			// 
			this.listViewDstSensorFiles.Columns.Add(this.columnHeader3);
			this.listViewDstSensorFiles.Columns.Add(this.columnHeader4);
			this.listViewDstSensorFiles.Location = new System.Drawing.Point(8, 24);
			this.listViewDstSensorFiles.Name = "listViewDstSensorFiles";
			this.listViewDstSensorFiles.Size = new System.Drawing.Size(224, 160);
			this.listViewDstSensorFiles.TabIndex = 0;
			this.listViewDstSensorFiles.View = System.Windows.Forms.View.Details;
			this.listViewDstSensorFiles.SelectedIndexChanged += new System.EventHandler(this.listViewDstSensorFiles_SelectedIndexChanged);
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Filename";
			this.columnHeader3.Width = 135;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Date";
			this.columnHeader4.Width = 85;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 8);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(208, 20);
			this.label5.Text = "Select destination file";
			// 
			// panelWarning
			// 
			this.panelWarning.BackColor = System.Drawing.Color.LightSkyBlue;
			this.panelWarning.Controls.Add(this.listViewWarning);
			this.panelWarning.Controls.Add(this.textBoxWarning);
			this.panelWarning.Controls.Add(this.buttonWarningCancel);
			this.panelWarning.Controls.Add(this.buttonWarningOK);
			this.panelWarning.Controls.Add(this.labelWarning);
			this.panelWarning.Enabled = false;
			this.panelWarning.Location = new System.Drawing.Point(0, 0);
			this.panelWarning.Name = "panelWarning";
			this.panelWarning.Size = new System.Drawing.Size(240, 216);
			this.panelWarning.EnabledChanged += new System.EventHandler(this.panelWarning_EnabledChanged);
			// 
			// listViewWarning
			// 
			this.listViewWarning.Columns.Add(this.columnHeader5);
			this.listViewWarning.Location = new System.Drawing.Point(8, 80);
			this.listViewWarning.Name = "listViewWarning";
			this.listViewWarning.Size = new System.Drawing.Size(224, 80);
			this.listViewWarning.TabIndex = 0;
			this.listViewWarning.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Warning text";
			this.columnHeader5.Width = 400;
			// 
			// textBoxWarning
			// 
			this.textBoxWarning.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
			this.textBoxWarning.ForeColor = System.Drawing.Color.Red;
			this.textBoxWarning.Location = new System.Drawing.Point(8, 24);
			this.textBoxWarning.Multiline = true;
			this.textBoxWarning.Name = "textBoxWarning";
			this.textBoxWarning.Size = new System.Drawing.Size(224, 48);
			this.textBoxWarning.TabIndex = 1;
			// 
			// buttonWarningCancel
			// 
			this.buttonWarningCancel.Location = new System.Drawing.Point(144, 168);
			this.buttonWarningCancel.Name = "buttonWarningCancel";
			this.buttonWarningCancel.Size = new System.Drawing.Size(72, 20);
			this.buttonWarningCancel.TabIndex = 2;
			this.buttonWarningCancel.Text = "Cancel";
			this.buttonWarningCancel.Click += new System.EventHandler(this.buttonWarningCancel_Click);
			// 
			// buttonWarningOK
			// 
			this.buttonWarningOK.Location = new System.Drawing.Point(24, 168);
			this.buttonWarningOK.Name = "buttonWarningOK";
			this.buttonWarningOK.Size = new System.Drawing.Size(72, 20);
			this.buttonWarningOK.TabIndex = 3;
			this.buttonWarningOK.Text = "OK";
			this.buttonWarningOK.Click += new System.EventHandler(this.buttonWarningOK_Click);
			// 
			// labelWarning
			// 
			this.labelWarning.Location = new System.Drawing.Point(8, 8);
			this.labelWarning.Name = "labelWarning";
			this.labelWarning.Size = new System.Drawing.Size(208, 20);
			this.labelWarning.Text = "Clone warning";
			// 
			// panelSensorData
			// 
			this.panelSensorData.BackColor = System.Drawing.Color.LightSkyBlue;
			this.panelSensorData.Controls.Add(this.labelSensorDataSensorType);
			this.panelSensorData.Controls.Add(this.labelSensorDataTitle);
			this.panelSensorData.Controls.Add(this.listViewSensorData);
			this.panelSensorData.Controls.Add(this.labelSensorData);
			this.panelSensorData.Enabled = false;
			this.panelSensorData.Location = new System.Drawing.Point(0, 0);
			this.panelSensorData.Name = "panelSensorData";
			this.panelSensorData.Size = new System.Drawing.Size(240, 216);
			this.panelSensorData.Resize += new System.EventHandler(this.panelSensorData_Resize);
			this.panelSensorData.EnabledChanged += new System.EventHandler(this.panelSensorData_EnabledChanged);
			// 
			// labelSensorDataSensorType
			// 
			this.labelSensorDataSensorType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
			this.labelSensorDataSensorType.Location = new System.Drawing.Point(16, 40);
			this.labelSensorDataSensorType.Name = "labelSensorDataSensorType";
			this.labelSensorDataSensorType.Size = new System.Drawing.Size(200, 16);
			this.labelSensorDataSensorType.Text = "sensor type";
			// 
			// labelSensorDataTitle
			// 
			this.labelSensorDataTitle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
			this.labelSensorDataTitle.Location = new System.Drawing.Point(16, 24);
			this.labelSensorDataTitle.Name = "labelSensorDataTitle";
			this.labelSensorDataTitle.Size = new System.Drawing.Size(192, 16);
			this.labelSensorDataTitle.Text = "title";
			// 
			// listViewSensorData
			// 
			this.listViewSensorData.Columns.Add(this.columnHeader6);
			this.listViewSensorData.FullRowSelect = true;
			this.listViewSensorData.Location = new System.Drawing.Point(8, 56);
			this.listViewSensorData.Name = "listViewSensorData";
			this.listViewSensorData.Size = new System.Drawing.Size(208, 136);
			this.listViewSensorData.TabIndex = 2;
			this.listViewSensorData.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Data";
			this.columnHeader6.Width = 400;
			// 
			// labelSensorData
			// 
			this.labelSensorData.Location = new System.Drawing.Point(8, 8);
			this.labelSensorData.Name = "labelSensorData";
			this.labelSensorData.Size = new System.Drawing.Size(208, 20);
			this.labelSensorData.Text = "Sensor data";
			// 
			// timerReadSensorDataLoader
			// 
			this.timerReadSensorDataLoader.Interval = 1000;
			this.timerReadSensorDataLoader.Tick += new System.EventHandler(this.timerReadSensorDataLoader_Tick);
			// 
			// timerAutoClone
			// 
			this.timerAutoClone.Interval = 500;
			this.timerAutoClone.Tick += new System.EventHandler(this.timerAutoClone_Tick);
			// 
			// panelSrcDatabase
			// 
			this.panelSrcDatabase.BackColor = System.Drawing.Color.LightSkyBlue;
			this.panelSrcDatabase.Controls.Add(this.comboBox1);
			this.panelSrcDatabase.Controls.Add(this.dataGrid1);
			this.panelSrcDatabase.Controls.Add(this.labelFilter);
			this.panelSrcDatabase.Controls.Add(this.textBoxFilter);
			this.panelSrcDatabase.Location = new System.Drawing.Point(0, 0);
			this.panelSrcDatabase.Name = "panelSrcDatabase";
			this.panelSrcDatabase.Size = new System.Drawing.Size(240, 216);
			this.panelSrcDatabase.Resize += new System.EventHandler(this.panelSrcDatabase_Resize);
			this.panelSrcDatabase.EnabledChanged += new System.EventHandler(this.panelSrcDatabase_EnabledChanged);
			// 
			// comboBox1
			// 
			this.comboBox1.Location = new System.Drawing.Point(29, 192);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(136, 22);
			this.comboBox1.TabIndex = 0;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// dataGrid1
			// 
			this.dataGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.dataGrid1.BackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.dataGrid1.Location = new System.Drawing.Point(0, 0);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.Size = new System.Drawing.Size(240, 192);
			this.dataGrid1.TabIndex = 1;
			this.dataGrid1.CurrentCellChanged += new System.EventHandler(this.dataGrid1_CurrentCellChanged);
			// 
			// labelFilter
			// 
			this.labelFilter.Location = new System.Drawing.Point(0, 195);
			this.labelFilter.Name = "labelFilter";
			this.labelFilter.Size = new System.Drawing.Size(32, 20);
			this.labelFilter.Text = "Filter";
			// 
			// textBoxFilter
			// 
			this.textBoxFilter.Location = new System.Drawing.Point(165, 192);
			this.textBoxFilter.Name = "textBoxFilter";
			this.textBoxFilter.Size = new System.Drawing.Size(74, 21);
			this.textBoxFilter.TabIndex = 3;
			this.textBoxFilter.TextChanged += new System.EventHandler(this.textBoxFilter_TextChanged);
			this.textBoxFilter.GotFocus += new System.EventHandler(this.textBoxFilter_GotFocus);
			// 
			// lblConfig
			// 
			this.lblConfig.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblConfig.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.lblConfig.Location = new System.Drawing.Point(8, 13);
			this.lblConfig.Name = "lblConfig";
			this.lblConfig.Size = new System.Drawing.Size(208, 16);
			this.lblConfig.Text = "lblConfig";
			this.lblConfig.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// panelStatus
			// 
			this.panelStatus.BackColor = System.Drawing.Color.LightCyan;
			this.panelStatus.Controls.Add(this.lblConfig);
			this.panelStatus.Location = new System.Drawing.Point(8, 221);
			this.panelStatus.Name = "panelStatus";
			this.panelStatus.Size = new System.Drawing.Size(224, 40);
			this.panelStatus.Visible = false;
			// 
			// panelDBData
			// 
			this.panelDBData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panelDBData.BackColor = System.Drawing.Color.LightSkyBlue;
			this.panelDBData.Controls.Add(this.textBoxProgrammedBy);
			this.panelDBData.Controls.Add(this.textBoxComment3);
			this.panelDBData.Controls.Add(this.lblComment3);
			this.panelDBData.Controls.Add(this.textBoxComment2);
			this.panelDBData.Controls.Add(this.lblComment2);
			this.panelDBData.Controls.Add(this.textBoxComment1);
			this.panelDBData.Controls.Add(this.lblComment1);
			this.panelDBData.Controls.Add(this.textBoxConfigName);
			this.panelDBData.Controls.Add(this.label6);
			this.panelDBData.Controls.Add(this.lblProgBy);
			this.panelDBData.Controls.Add(this.numericUpDown3);
			this.panelDBData.Controls.Add(this.numericUpDown2);
			this.panelDBData.Controls.Add(this.lblNumber2);
			this.panelDBData.Controls.Add(this.lblNumber3);
			this.panelDBData.Controls.Add(this.numericUpDown1);
			this.panelDBData.Controls.Add(this.lblNumber1);
			this.panelDBData.Enabled = false;
			this.panelDBData.Location = new System.Drawing.Point(0, 0);
			this.panelDBData.Name = "panelDBData";
			this.panelDBData.Size = new System.Drawing.Size(240, 216);
			this.panelDBData.Resize += new System.EventHandler(this.panelDBData_Resize);
			this.panelDBData.EnabledChanged += new System.EventHandler(this.panelDBData_EnabledChanged);
			// 
			// textBoxProgrammedBy
			// 
			this.textBoxProgrammedBy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxProgrammedBy.Location = new System.Drawing.Point(96, 141);
			this.textBoxProgrammedBy.MaxLength = 50;
			this.textBoxProgrammedBy.Name = "textBoxProgrammedBy";
			this.textBoxProgrammedBy.Size = new System.Drawing.Size(136, 21);
			this.textBoxProgrammedBy.TabIndex = 0;
			this.textBoxProgrammedBy.GotFocus += new System.EventHandler(this.Enable_inpSIP);
			this.textBoxProgrammedBy.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FieldKeyPress);
			// 
			// textBoxComment3
			// 
			this.textBoxComment3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxComment3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
			this.textBoxComment3.Location = new System.Drawing.Point(64, 58);
			this.textBoxComment3.MaxLength = 128;
			this.textBoxComment3.Name = "textBoxComment3";
			this.textBoxComment3.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
			this.textBoxComment3.Size = new System.Drawing.Size(168, 19);
			this.textBoxComment3.TabIndex = 1;
			this.textBoxComment3.GotFocus += new System.EventHandler(this.Enable_inpSIP);
			this.textBoxComment3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FieldKeyPress);
			// 
			// lblComment3
			// 
			this.lblComment3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblComment3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblComment3.Location = new System.Drawing.Point(1, 61);
			this.lblComment3.Name = "lblComment3";
			this.lblComment3.Size = new System.Drawing.Size(64, 16);
			this.lblComment3.Text = "Comment 3";
			this.lblComment3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// textBoxComment2
			// 
			this.textBoxComment2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxComment2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
			this.textBoxComment2.Location = new System.Drawing.Point(64, 39);
			this.textBoxComment2.MaxLength = 128;
			this.textBoxComment2.Name = "textBoxComment2";
			this.textBoxComment2.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
			this.textBoxComment2.Size = new System.Drawing.Size(168, 19);
			this.textBoxComment2.TabIndex = 3;
			this.textBoxComment2.GotFocus += new System.EventHandler(this.Enable_inpSIP);
			this.textBoxComment2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FieldKeyPress);
			// 
			// lblComment2
			// 
			this.lblComment2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblComment2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblComment2.Location = new System.Drawing.Point(1, 42);
			this.lblComment2.Name = "lblComment2";
			this.lblComment2.Size = new System.Drawing.Size(64, 16);
			this.lblComment2.Text = "Comment 2";
			this.lblComment2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// textBoxComment1
			// 
			this.textBoxComment1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxComment1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
			this.textBoxComment1.Location = new System.Drawing.Point(64, 20);
			this.textBoxComment1.MaxLength = 128;
			this.textBoxComment1.Name = "textBoxComment1";
			this.textBoxComment1.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
			this.textBoxComment1.Size = new System.Drawing.Size(168, 19);
			this.textBoxComment1.TabIndex = 5;
			this.textBoxComment1.GotFocus += new System.EventHandler(this.Enable_inpSIP);
			this.textBoxComment1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FieldKeyPress);
			// 
			// lblComment1
			// 
			this.lblComment1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblComment1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblComment1.Location = new System.Drawing.Point(1, 23);
			this.lblComment1.Name = "lblComment1";
			this.lblComment1.Size = new System.Drawing.Size(64, 16);
			this.lblComment1.Text = "Comment 1";
			this.lblComment1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// textBoxConfigName
			// 
			this.textBoxConfigName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxConfigName.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
			this.textBoxConfigName.Location = new System.Drawing.Point(120, 1);
			this.textBoxConfigName.Name = "textBoxConfigName";
			this.textBoxConfigName.Size = new System.Drawing.Size(112, 19);
			this.textBoxConfigName.TabIndex = 7;
			this.textBoxConfigName.TextChanged += new System.EventHandler(this.textBoxConfigName_TextChanged);
			this.textBoxConfigName.GotFocus += new System.EventHandler(this.Enable_inpSIP);
			this.textBoxConfigName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FieldKeyPress);
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
			this.label6.Location = new System.Drawing.Point(8, 3);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(112, 16);
			this.label6.Text = "Catalog Number";
			this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblProgBy
			// 
			this.lblProgBy.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblProgBy.Location = new System.Drawing.Point(14, 145);
			this.lblProgBy.Name = "lblProgBy";
			this.lblProgBy.Size = new System.Drawing.Size(88, 16);
			this.lblProgBy.Text = "Programmed by:";
			// 
			// numericUpDown3
			// 
			this.numericUpDown3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.numericUpDown3.Location = new System.Drawing.Point(64, 118);
			this.numericUpDown3.Name = "numericUpDown3";
			this.numericUpDown3.Size = new System.Drawing.Size(80, 22);
			this.numericUpDown3.TabIndex = 10;
			// 
			// numericUpDown2
			// 
			this.numericUpDown2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.numericUpDown2.Location = new System.Drawing.Point(64, 99);
			this.numericUpDown2.Name = "numericUpDown2";
			this.numericUpDown2.Size = new System.Drawing.Size(80, 22);
			this.numericUpDown2.TabIndex = 11;
			// 
			// lblNumber2
			// 
			this.lblNumber2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblNumber2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblNumber2.Location = new System.Drawing.Point(8, 99);
			this.lblNumber2.Name = "lblNumber2";
			this.lblNumber2.Size = new System.Drawing.Size(56, 16);
			this.lblNumber2.Text = "Number 2";
			this.lblNumber2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblNumber3
			// 
			this.lblNumber3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblNumber3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblNumber3.Location = new System.Drawing.Point(8, 118);
			this.lblNumber3.Name = "lblNumber3";
			this.lblNumber3.Size = new System.Drawing.Size(56, 16);
			this.lblNumber3.Text = "Number 3";
			this.lblNumber3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.numericUpDown1.Location = new System.Drawing.Point(64, 80);
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(80, 22);
			this.numericUpDown1.TabIndex = 14;
			// 
			// lblNumber1
			// 
			this.lblNumber1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblNumber1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblNumber1.Location = new System.Drawing.Point(8, 80);
			this.lblNumber1.Name = "lblNumber1";
			this.lblNumber1.Size = new System.Drawing.Size(56, 16);
			this.lblNumber1.Text = "Number 1";
			this.lblNumber1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// timerProgressUpdater
			// 
			this.timerProgressUpdater.Interval = 250;
			this.timerProgressUpdater.Tick += new System.EventHandler(this.timerProgressUpdater_Tick);
			// 
			// inpSIP
			// 
			this.inpSIP.EnabledChanged += new System.EventHandler(this.inpSIP_EnabledChanged);
			// 
			// timerDoEvents
			// 
			this.timerDoEvents.Enabled = true;
			this.timerDoEvents.Interval = 500;
			this.timerDoEvents.Tick += new System.EventHandler(this.timerDoEvents_Tick);
			// 
			// FormClone
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.LightSkyBlue;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.panelDBData);
			this.Controls.Add(this.panelSrcDatabase);
			this.Controls.Add(this.panelSource);
			this.Controls.Add(this.panelWarning);
			this.Controls.Add(this.panelSrcSensorFile);
			this.Controls.Add(this.panelDstSensorFile);
			this.Controls.Add(this.panelDestination);
			this.Controls.Add(this.panelClone);
			this.Controls.Add(this.panelStatus);
			this.Controls.Add(this.panelSensorData);
			this.Controls.Add(this.panelRWProgress);
			this.Controls.Add(this.buttonBack);
			this.Controls.Add(this.buttonNext);
			this.MaximizeBox = false;
			this.Menu = this.mainMenuClone;
			this.MinimizeBox = false;
			this.Name = "FormClone";
			this.Text = "Obbevex Clone";
			this.Deactivate += new System.EventHandler(this.FormClone_Deactivate);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormClone_Closing);
			this.Load += new System.EventHandler(this.FormClone_Load);
			this.panelSource.ResumeLayout(false);
			this.panelDestination.ResumeLayout(false);
			this.panelRWProgress.ResumeLayout(false);
			this.panelSrcSensorFile.ResumeLayout(false);
			this.panelClone.ResumeLayout(false);
			this.panelDstSensorFile.ResumeLayout(false);
			this.panelWarning.ResumeLayout(false);
			this.panelSensorData.ResumeLayout(false);
			this.panelSrcDatabase.ResumeLayout(false);
			this.panelStatus.ResumeLayout(false);
			this.panelDBData.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        #region Event Handlers

		private void textBoxConfigName_TextChanged(object sender, System.EventArgs e)
		{

			// A new Database object is created on every keystroke; Next is allowed only while the
			// typed name is not already stored.
			Database database = new Database();
            buttonNext.Enabled = !database.ConfigurationNameExists(textBoxConfigName.Text);
        }

		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Switching the column shows the text stored for it; assigning Text raises
			// textBoxFilter_TextChanged, which rebuilds the filter.
			if(-1 != comboBox1.SelectedIndex)
			{
                string colname = m_ColumnList[comboBox1.Text].ToString();
                textBoxFilter.Text = m_ColumnData[colname].ToString();
			}
			textBoxFilter.Focus();
		}
		private void Enable_inpSIP(object sender, System.EventArgs e)
		{
			// Enabling the soft input panel raises inpSIP_EnabledChanged, which shrinks the top
			// panel and lifts the Back and Next buttons above the keyboard.
			inpSIP.Enabled = true;
		}
		private void FieldKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter (character 13) moves focus down the fields in screen order; e.Handled keeps
			// the character out of the field.
			if(e.KeyChar == (char) 13)
			{
				e.Handled = true;
				if(textBoxConfigName.Focused)
				{
					textBoxComment1.Focus();
				}
				else if(textBoxComment1.Focused)
				{
					textBoxComment2.Focus();
				}
				else if(textBoxComment2.Focused)
				{
					textBoxComment3.Focus();
				}
				else if(textBoxComment3.Focused)
				{
					numericUpDown1.Focus();
				}
				else if(numericUpDown1.Focused)
				{
					numericUpDown2.Focus();
				}
				else if(numericUpDown2.Focused)
				{
					numericUpDown3.Focus();
				}
				else if(numericUpDown3.Focused)
				{
					textBoxProgrammedBy.Focus();
				}
				else if(textBoxProgrammedBy.Focused)
				{
					// Enter in the last field acts as a step forward, recorded on the panel track
					// like Next.
					ShowPanel(panelDestination, true);
				}
			}
		}
		private void textBoxFilter_GotFocus(object sender, System.EventArgs e)
		{
			inpSIP.Enabled = true;
		}
		private void buttonNext_Click(object sender, System.EventArgs e)
		{
			// Both buttons start disabled; the EnabledChanged handler of the panel shown next
			// turns on the ones that apply.
			buttonBack.Enabled = false;
			buttonNext.Enabled = false;
			// ShowPanel leaves only one panel enabled, so the first Enabled panel found tells
			// which step Next was pressed on.
			if(this.panelSource.Enabled)
			{
				ShowPanel(panelSensorData, true);
			}
			else if (this.panelSrcSensorFile.Enabled)
			{
				ShowPanel(panelSensorData, true);
			}
			else if (this.panelSrcDatabase.Enabled)
			{
				// if config get from database was succesful, load panelSensorData
				if (GetSelectedGridItem())
				{
					ShowPanel(panelSensorData, true);
				}
			}
			else if (this.panelSensorData.Enabled)
			{
				ShowPanel(panelDestination, true);
			}
			else if (this.panelDstSensorFile.Enabled)
			{
				ShowPanel(panelDestination, true);
			}
			else if (this.panelDBData.Enabled)
			{
				ShowPanel(panelClone, true);
			}
			else if (this.panelDestination.Enabled)
			{
				// Choosing the database destination inserts the details panel before the clone
				// step, so a catalog name exists for SensorToDb.
				if (m_checkboxDB.Checked)
				{
					ShowPanel(panelDBData, true);
				}
				else
				{
					ShowPanel(panelClone, true);
				}
			}
			else if (this.panelClone.Enabled)
			{
				// On the last step Next runs the clone itself; PerformClone closes the form when
				// it finishes.
				PerformClone();
			}
		}

		private void buttonBack_Click(object sender, System.EventArgs e)
		{
			buttonBack.Enabled = false;
			buttonNext.Enabled = false;
			// Back is not recorded, so repeated presses walk the track backwards until it is
			// empty.
			if (m_alPanelTrack.Count > 0)
			{
				int lastIndex = m_alPanelTrack.Count-1;
				Panel panel = (Panel) m_alPanelTrack[lastIndex];
				m_alPanelTrack.RemoveAt(lastIndex);
				ShowPanel(panel, false);

			}
			else
			{
				// With nothing recorded, Back returns to the start screen, whose handler clears
				// the source choice.
				ShowPanel(panelSource, false);
			}
		}

		private void buttonWarningOK_Click(object sender, System.EventArgs e)
		{
			// Leaves the wait loop in PerformClone and retries the clone with the compatibility
			// override.
			m_WarningAnswered = true;
			m_bOverride = true;
		}
		private void buttonWarningCancel_Click(object sender, System.EventArgs e)
		{
			// Leaves the wait loop without override, so PerformClone logs a cancel and moves to
			// the next destination.
			m_WarningAnswered = true;
			m_bOverride = false;
		}

		private void mnuNew_Click(object sender, System.EventArgs e)
		{
			// Collects the names already listed so the new name does not clash with any of them.
			ArrayList names = new ArrayList();
			for(int i=0; i<listViewDstSensorFiles.Items.Count; i++)
			{
				ListViewItem item = listViewDstSensorFiles.Items[i];
				names.Add(item.Text);
			}
			for ( int i=1; i< 200; i++)
			{
                // Tries Sensor1.ipx2 up to Sensor199.ipx2; the ### format writes no leading zeros.
                // With Sensor1 and Sensor2 listed, Sensor3.ipx2 is added. If all are taken nothing
                // is added.
                string filename = string.Format(@"Sensor{0:###}.ipx2", i);
                if (!names.Contains(filename))
                {
                    ListViewItem item = new ListViewItem(filename);
                    listViewDstSensorFiles.Items.Add(item);
                    // The name exists only in the list until PerformClone exports to it; selecting
                    // it raises listViewDstSensorFiles_SelectedIndexChanged, which stores it and
                    // enables Next.
                    item.Selected = true;
                    break;
                }

			}
		}

		private void listViewDstSensorFiles_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Cleared first so an empty selection leaves no stale name and keeps Next disabled.
			m_ExportFilename = "";
			foreach (int index in listViewDstSensorFiles.SelectedIndices)
			{
				// Only one item in list
				m_ExportFilename = listViewDstSensorFiles.Items[index].Text;
				break;
			}
			buttonNext.Enabled = (m_ExportFilename != "");

		}

		private void comboBoxSrcConfiguration_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (-1 != comboBoxSrcConfiguration.SelectedIndex)
			{
				// LoadSensorData finds the checked database radio button and loads the
				// configuration named by this combo's text.
				if (LoadSensorData())
				{
					ShowPanel(panelSensorData, true);
				}
			}

		}

		private void buttonAdvanceSearch_Click(object sender, System.EventArgs e)
		{
			// Recorded on the track, so Back from the grid returns to the source panel.
			ShowPanel(panelSrcDatabase, true);
		}

		private bool GetSelectedGridItem()
		{
			// Returns true once the combo index has been set; it does not report whether the
			// configuration loaded.
			bool bFound = false;
			try
			{
				// Reset to -1 first so setting the same index again still raises
				// SelectedIndexChanged, which loads the configuration.
				comboBoxSrcConfiguration.SelectedIndex = -1;
				DataGridCell datagridcell = dataGrid1.CurrentCell;
				DataGridTableStyle datagridtablestyle = dataGrid1.TableStyles[cTABLE];
				int ncols = datagridtablestyle.GridColumnStyles.Count;
				for ( int i=0; i<ncols; i++)
				{
					// The column index in the grid follows the table style's column order, so the
					// ConfigurationName style is searched for rather than assumed at index 0.
					if ("ConfigurationName" == datagridtablestyle.GridColumnStyles[i].MappingName)
					{
						string strSensor = dataGrid1[datagridcell.RowNumber, i].ToString();
						// find out if there is a match,  first matched is chosen
						int iFound = -1;
						for (int j=0; j<comboBoxSrcConfiguration.Items.Count; j++)
						{
							if ((string) comboBoxSrcConfiguration.Items[j] == strSensor)
							{
								iFound = j;
								break;
							}
						}

						if (-1 == iFound) // if not found,  add item to the list
						{
							// A name missing from the picklist is appended so it can be selected
							// and loaded.
							iFound = comboBoxSrcConfiguration.Items.Add(strSensor);
						}
						comboBoxSrcConfiguration.SelectedIndex = iFound; // set to match
						bFound = true;
						break;
					}
				}

			}
			catch
			{}

			return bFound;
		}

        private void dataGrid1_CurrentCellChanged(object sender, EventArgs e)
        {
			// Highlights the whole row of the current cell; any row counts as a choice, so Next is
			// enabled at once.
			DataGridCell datagridcell = this.dataGrid1.CurrentCell;
			dataGrid1.Select(datagridcell.RowNumber);      
			buttonNext.Enabled = true;            

        }

		private void listViewSrcSensorFiles_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			m_ImportFilename = "";
			try
			{
				foreach (int index in listViewSrcSensorFiles.SelectedIndices)
				{
					// Only one item in list
					m_ImportFilename = @"\My Documents\" + 
						listViewSrcSensorFiles.Items[index].Text;
					break;
				}
			}
			catch{}

			if (m_ImportFilename != "")
			{
                // The timer is one-shot: its tick disables it before loading.
                timerReadSensorDataLoader.Enabled = true;
			}

            // The sound plays on every selection change, including when the selection is cleared.
            Sound.Play(Sound.ESoundFile.TPAttention);

			
		}


        private void SourceSensorSelected(object sender, System.EventArgs e)
        {
			// CheckedChanged fires on both checking and unchecking, and LoadSensorData always uses
			// whichever radio button is checked at that moment.
			if (!LoadSensorData())
			{
				// if this is the first loading, clear the selection
				RadioButton rb = (RadioButton) sender;
				// Unchecking raises CheckedChanged again; that second load also fails, so no panel
				// is shown.
				rb.Checked = false;
			}
            else
            {
				ShowPanel(panelSensorData, true);	// Show sensor IPX2 file data
            }
            Sound.Play(Sound.ESoundFile.TPAttention);
        }
		private void SelectSensorFile(object sender, System.EventArgs e)
		{
			RadioButton rb = (RadioButton) sender;
			if (rb.Checked)
			{
				// The file list is read from the folder again every time this choice is checked.
				LoadFileListview(ref this.listViewSrcSensorFiles);
				ShowPanel(panelSrcSensorFile, true);  // show File selection screen first
				buttonBack.Enabled = true;
				buttonNext.Enabled = false;
			}
		}

		private void SelectSensorDBEntry(object sender, System.EventArgs e)
		{
			RadioButton rb = (RadioButton) sender;
			if (rb.Checked)
			{
				// The picklist is read from the database each time the database choice is checked,
				// replacing any earlier items.
				ShowStatus("Loading data. Please wait...");

				Cursor.Current = Cursors.Default;
				Cursor.Current = Cursors.Default;

				comboBoxSrcConfiguration.Items.Clear();
				comboBoxSrcConfiguration.SelectedIndex = -1;
				Database database = new Database();
				ArrayList alPickList = database.Picklist;
                for (int i = 0; i < alPickList.Count; i++)
                {
                    comboBoxSrcConfiguration.Items.Add(alPickList[i].ToString());
                }

				comboBoxSrcConfiguration.Enabled = true;
				// Advanced search opens the full grid of stored configurations.
				buttonAdvanceSearch.Enabled = rb.Checked;

				ShowStatus("");
				Cursor.Current = Cursors.Default;

			}

		}

		

        #endregion
        #region Panel Event Handlers

        // Enable Select source panel.  Disable all others to total reset clone process
		private void panelSource_EnabledChanged(object sender, System.EventArgs e)
		{
			// Back is hidden only on the start screen and shown again as soon as any other panel
			// takes over.
			if (this.panelSource.Enabled)
			{
				inpSIP.Enabled = false;
				buttonBack.Visible = false;
				buttonBack.Enabled = false;
				buttonNext.Enabled = false;

				foreach (Control control in this.panelSource.Controls)
				{
					if (typeof (System.Windows.Forms.RadioButton) == control.GetType())
					{
						RadioButton rb = (RadioButton) control;
						// Unchecking raises that radio button's CheckedChanged handler; only one
						// radio can be checked in the panel, so the loop stops there.
						if (rb.Checked)
						{
							rb.Checked = false;
							break;
						}
					}
				}
			}
			else
			{
				buttonBack.Visible = true;
			}
		}
 

        // Lazy load database panel which connects to SQL Server CE DB
		private void panelSrcDatabase_EnabledChanged(object sender, System.EventArgs e)
		{
			if (this.panelSrcDatabase.Enabled)
			{
				// A query is made only when nothing is loaded yet, so later visits keep the grid
				// rows and the current filter.
				if (0 == dsSensorConfigurations.Tables.Count || 0 == dsSensorConfigurations.Tables[0].Rows.Count)
				{
					LoadGrid();
					buttonBack.Enabled = true;
				}
			}
		}

		// Show sensor data if sensor is chosen from:
		private void panelSensorData_EnabledChanged(object sender, EventArgs e)
		{
			// Both buttons stay disabled when no source is loaded or when listing throws, so the
			// wizard cannot move on from an empty list.
			if (this.panelSensorData.Enabled)
			{
				inpSIP.Enabled = false;
				this.listViewSensorData.Items.Clear();
				if (null != m_SelectedSensorPort)
				{
					try
					{
						bool bShowCh1Name = false;
						this.labelSensorDataTitle.Text = m_SelectedSensorPort.Description;
						this.labelSensorDataSensorType.Text = m_SelectedSensorPort.SensorTypeDescription();
						ListViewItem lvItem;
						// A clone exception from the sensor is shown first, prefixed with a
						// resource text.
						if (m_SelectedSensorPort.Sensor.CloneException.Length>0)
						{
                            lvItem = new ListViewItem(string.Format("{0}{1}.\n",
								CyneNo.ResString(525), m_SelectedSensorPort.Sensor.CloneException));
							this.listViewSensorData.Items.Add(lvItem);
						}

						SensorMap sensorMap = m_SelectedSensorPort.SensorMap;
						foreach (ConfigItem item in sensorMap.ConfigList)
						{
							// An item is listed only when the user's access level allows it and
							// the sensor map marks its memory as writable.
							if (m_UserAccessLevel >= item.Access && sensorMap.ReadWrite(item.MemoryId, EReadWrite.eWRITE))
							{
								string strMemID = sensorMap.Value(item.MemoryId);
                                // Values with no space, or with one only at position 0, are not
                                // listed.
                                if (strMemID.IndexOf(" ") > 0)
                                {
                                    if (bShowCh1Name)
                                    {
                                        lvItem = new ListViewItem(strMemID);
                                        this.listViewSensorData.Items.Add(lvItem);
                                    }
                                    else
                                    {
                                        // Remove Channel 1 from name when there are no secondary channels...Looks cluttered
                                        if (0 == (item.ChannelMask & 2))  // Only this channel affected
                                        {
                                            strMemID = strMemID.Replace("Channel 1 ", "");
                                            lvItem = new ListViewItem(strMemID);
                                            this.listViewSensorData.Items.Add(lvItem);
                                        }
                                    }
                                }				
							}
						}

						this.buttonNext.Enabled = true;
						this.buttonBack.Enabled = true;
					}

					catch (Exception)
					{
					}
				}

			}
		}


		private void panelSrcSensorFile_EnabledChanged(object sender, System.EventArgs e)
		{
			if (this.panelSrcSensorFile.Enabled)
			{
				// Resetting the load type lets the next timer tick load a newly selected file.
				m_ImportFilename = "";
				m_SensorLoadType = ESENSORLOADTYPES.None;
				foreach (int index in listViewSrcSensorFiles.SelectedIndices)
				{
					// Deselecting raises listViewSrcSensorFiles_SelectedIndexChanged, which clears
					// m_ImportFilename and plays the sound.
					this.listViewSrcSensorFiles.Items[index].Selected = false;
				}
				this.buttonBack.Enabled = true;
				this.buttonNext.Enabled = false;
			}
		}

		
		private void panelDestination_EnabledChanged(object sender, EventArgs e)
		{
			if (panelDestination.Enabled)
			{
				buttonBack.Enabled = true;
				// Disable Destination if it is Source selection if sensor selected
				foreach ( Control control in panelSource.Controls)
				{
					if (typeof (System.Windows.Forms.RadioButton) == control.GetType())
					{
						RadioButton rb = (RadioButton) control;
						foreach ( Control control2 in panelDestination.Controls)
						{
							if ( typeof (System.Windows.Forms.CheckBox) == control2.GetType())
							{
								CheckBox cb = (CheckBox) control2;
								if ( rb.Top == cb.Top)
								{
									if (rb.Checked)
									{
										cb.Enabled = false;
									}
									break;
								}
							}
						}
					}
				}
				// Enable NEXT if any destinations are enabled
				bool anyEnabled=false;
				// Checked boxes count whether enabled or not.
				foreach ( Control control2 in panelDestination.Controls)
				{	
					if ( typeof (System.Windows.Forms.CheckBox) == control2.GetType())
					{
						CheckBox cb2 = (CheckBox) control2;
						if (cb2.Checked)
						{
							anyEnabled = true;
							break;
						}
					}
				}
				buttonNext.Enabled = anyEnabled;
			}
		}

		private void panelDstSensorFile_EnabledChanged(object sender, EventArgs e)
		{
			if (panelDstSensorFile.Enabled)
			{
				// The file list is reread each time, so a name added through New but never
				// exported is gone on the next visit.
				LoadFileListview(ref this.listViewDstSensorFiles);
				// Add new menu item.
				MenuItem mnuNew = new MenuItem();
				mnuNew.Text = "New";
				mnuNew.Click +=new EventHandler(mnuNew_Click);
				mainMenuClone.MenuItems.Add(mnuNew);
				buttonBack.Enabled = true;
				buttonNext.Enabled = false;
			}
			else
			{
				mainMenuClone.MenuItems.Clear();
			}
			// Mono lays the menu bar out again only when the window is sized.
			ClientSize = ClientSize;


		}

		private void panelClone_EnabledChanged(object sender, EventArgs e)
		{
			if (panelClone.Enabled)
			{
				// Earlier progress lines are cleared so each visit starts with only the prompt.
				listBoxProgress.Items.Clear();
				UpdateProgressListBox("Press 'Next' to begin...");
				buttonBack.Enabled = true;
				buttonNext.Enabled = true;
			}

		}

		private void panelWarning_EnabledChanged(object sender, EventArgs e)
		{
		}

		private void panelDBData_EnabledChanged(object sender, EventArgs e)
		{
			if (this.panelDBData.Enabled)
			{
				buttonBack.Enabled = true;
				// Next stays disabled until textBoxConfigName_TextChanged finds a catalog name not
				// yet in the database.
				buttonNext.Enabled = false;
				// Programmed by is reset to the registry owner on every visit, overwriting any
				// earlier edit.
				this.textBoxProgrammedBy.Text  = m_Owner;
			}
		}

        #endregion

        #region Timer handlers

		// Show Progress bar during Sensor RW
		private void timerProgressUpdater_Tick(object sender, System.EventArgs e)
		{
			try
			{
				if (!panelRWProgress.Visible)
				{
					panelRWProgress.Visible = true;
				}

				// A maximum of 0 marks completion: the bar is run to its end, then the timer stops
				// and the panel hides.
				if (0 == m_progMax)
				{
					while (progressBar1.Value < progressBar1.Maximum)
					{
						progressBar1.Value += 1;
					}
					timerProgressUpdater.Enabled = false;
					this.panelRWProgress.Visible = false;

				}
				else
				{
					progressBar1.Minimum = m_progMin;
					progressBar1.Maximum = m_progMax;
					// The position is clamped into the range; with min 0, max 100 and position 130
					// the target is 100.
					int current = m_obbevexCur < m_progMin ? m_progMin:m_obbevexCur>m_progMax ? m_progMax:m_obbevexCur;

					while (progressBar1.Value != current)
					{
						// Forward moves go in steps of at most 5 with a repaint each, so 0 to 12
						// shows 5, 10, 12; backward moves are not capped and go in one step.
						int del = current - progressBar1.Value ;
						if(del > 5)del = 5;
						progressBar1.Value += del;
						progressBar1.Refresh();
					}
				}
			}
			catch (Exception)
			{
			}
		}

		private void timerReadSensorDataLoader_Tick(object sender, EventArgs e)
		{
			// One-shot: disabled before loading so a slow load is not started again by the next
			// tick.
			timerReadSensorDataLoader.Enabled = false;
			// The type is still None only until a load succeeds; after that, ticks do nothing
			// until panelSrcSensorFile resets it.
			if (m_ImportFilename != "" && ESENSORLOADTYPES.None == m_SensorLoadType)
			{
				if(LoadSensorData())
				{
					ShowPanel(panelSensorData, true);
					buttonBack.Enabled = true;
					buttonNext.Enabled = true ;
				}

			}

		}

		private void timerAutoClone_Tick(object sender, EventArgs e)
		{
			timerAutoClone.Enabled= false;
			// Runs once, 500 ms after load, so the form is on screen before tray cloning begins.
			DoTrayClone();
		}


        private void timerDoEvents_Tick(object sender, EventArgs e)
        {
            // Enabled from design time, so the message queue is pumped every 500 ms for the life
            // of the form.
            Application.DoEvents();
        }
        #endregion

		// Status is updated only in Read/Write functions
		// Structure Status is updated periodically during real time
		internal bool StatusProgressChange(object sender, StatusProgressEventArgs e)
		{
			
			// Only stores the numbers and starts the timer that draws them; the return value is
			// always false.
			bool status = false;
			m_progMin = e.Min;
			m_progMax = e.Max;
			m_obbevexCur = e.Now;

			if (!timerProgressUpdater.Enabled)
			{
				timerProgressUpdater.Enabled = true;
			}
			Application.DoEvents();

			return status;
		}



		// Label reflects activity during read write
		// Listbox reflects activity during clone
		private void sp_StatusTextChangeEvent(string status)
		{
			// Text goes to the progress label during reads and writes and to the clone list during
			// cloning, to whichever is visible.
			if (labelRWSensor.Visible)
			{
				this.labelRWSensor.Text = status;
				this.labelRWSensor.Refresh();
			}
			if (listBoxProgress.Visible)
			{
				listBoxProgress.Items.Add(status);
				listBoxProgress.Refresh();
			}
			
		}

		// Routine triggered by change in sensor port or sensor attached
		internal void SensorPortStatusChange(BriroMexPort.SensorPort sensorPort)
        {
            // Force call onto main thread
            if (InvokeRequired)
            {
                // The call is queued and returns at once; the update then runs on the UI thread.
                BeginInvoke(new SensorPortStatusChangeDelegate(SensorPortStatusChange), new object[] { sensorPort });
                return;
            }

			RadioButton rb;
			bool enabled = false;
			try
			{
				// get radio button object connected w/ sensor port
				rb = (RadioButton)m_htSensorSelections[sensorPort];
				// update displayed text
				if (null != rb)
				{
                    try
                    {
                        // A port counts as usable when its sensor type is eX or higher; a
                        // NotSupportedException leaves it unusable.
                        rb.Enabled = enabled = sensorPort.SensorType >= ESensorType.eX;
                    }
                    catch (NotSupportedException)
                    {
                    }

					if (enabled)
					{
						rb.Text = RBText(sensorPort);
					}
					else
					{
						rb.Text = sensorPort.PortDescription;
					}
					// The destination box paired by Top takes the same text and is enabled only
					// when the port is usable and not the checked source.
					foreach (Control control2 in panelDestination.Controls)
					{	
						if (typeof (System.Windows.Forms.CheckBox) == control2.GetType())
						{
							CheckBox cb2 = (CheckBox) control2;
							if (rb.Top == cb2.Top)
							{
								cb2.Text = rb.Text;
								cb2.Enabled = (enabled && (!rb.Checked));
								break;
							}
						}
					}
				}
				else
				{
					// A port not in m_htSensorSelections gets this error message.
					MessageBox.Show("Failed to find radio button for sensor port", "Error");
				}
			}
            catch (NotSupportedException)
            {
            }
			catch (Exception)
			{
				MessageBox.Show("Error setting sensor type", "Error");
			}
        }

		// LOCAL ROUTINES

		// Have to do this cause the control needs to be revisitted first to set database fields
		private void SetupDatabasePanel()
		{
			// Create new table style.
			// This will display all columns
			DataGridTableStyle ts1 = new DataGridTableStyle();
			// Replaces the designer's one-column style; this column order sets both the SELECT
			// list in LoadGrid and the filter combo entries built in FormClone_Load, so it must
			// run before both.
			ts1.MappingName = cTABLE;
			dataGrid1.TableStyles.Clear();
			dataGrid1.TableStyles.Add(ts1);

			DataGridColumnStyle columnStyle = new DataGridTextBoxColumn();
			columnStyle.MappingName = "ConfigurationName";
			ts1.GridColumnStyles.Add(columnStyle);

			DataGridColumnStyle columnStyle1 = new DataGridTextBoxColumn();
			columnStyle1.MappingName = "ProgrammedBy";
			ts1.GridColumnStyles.Add(columnStyle1);

			DataGridColumnStyle columnStyle2 = new DataGridTextBoxColumn();
			columnStyle2.MappingName = "DateSaved";
			ts1.GridColumnStyles.Add(columnStyle2);
			DataGridColumnStyle columnStyle3 = new DataGridTextBoxColumn();
			columnStyle3.MappingName = "PickListName";
			ts1.GridColumnStyles.Add(columnStyle3);

			DataGridColumnStyle columnStyle4 = new DataGridTextBoxColumn();
			columnStyle4.MappingName = "UserComment1";
			ts1.GridColumnStyles.Add(columnStyle4);

			DataGridColumnStyle columnStyle5 = new DataGridTextBoxColumn();
			columnStyle5.MappingName = "UserComment2";
			ts1.GridColumnStyles.Add(columnStyle5);

			DataGridColumnStyle columnStyle6 = new DataGridTextBoxColumn();
			columnStyle6.MappingName = "UserComment3";
			ts1.GridColumnStyles.Add(columnStyle6);

			DataGridColumnStyle columnStyle7 = new DataGridTextBoxColumn();
			columnStyle7.MappingName = "VoltType";
			ts1.GridColumnStyles.Add(columnStyle7);

			// Header texts are also the keys of m_ColumnList and the items of the filter combo, so
			// each must be unique.
			dataGrid1.TableStyles["TBL_SensorConfigurations"].GridColumnStyles["ConfigurationName"].HeaderText = "Catalog Number";
			dataGrid1.TableStyles["TBL_SensorConfigurations"].GridColumnStyles["ProgrammedBy"].HeaderText = "Programmed By";
			dataGrid1.TableStyles["TBL_SensorConfigurations"].GridColumnStyles["DateSaved"].HeaderText="Date Saved";
			dataGrid1.TableStyles["TBL_SensorConfigurations"].GridColumnStyles["PickListName"].HeaderText="Custom Sensor List";
			dataGrid1.TableStyles["TBL_SensorConfigurations"].GridColumnStyles["UserComment1"].HeaderText="Comment 1";
			dataGrid1.TableStyles["TBL_SensorConfigurations"].GridColumnStyles["UserComment2"].HeaderText="Comment 2";
			dataGrid1.TableStyles["TBL_SensorConfigurations"].GridColumnStyles["UserComment3"].HeaderText="Comment 3";
			dataGrid1.TableStyles["TBL_SensorConfigurations"].GridColumnStyles["VoltType"].HeaderText="Voltage Type";
		}



		/// <summary>
		/// Show a status message, or hide the status panel when the message is empty
		/// </summary>
		/// <param name="msg"></param>

		private void ShowStatus(String msg)
		{
			// An empty message hides the panel; any other text shows it above the other controls
			// and repaints at once.
			if( msg.Length > 0 )
			{
				lblConfig.Text = msg;
				panelStatus.Visible = true;
				panelStatus.BringToFront();
				lblConfig.BringToFront();
				panelStatus.Refresh();
			}
			else
			{
				panelStatus.SendToBack();
				panelStatus.Visible = false;
			}
		}

		/// <summary>
		/// Load data into datagrid grid control
		/// </summary>
		private void LoadGrid()
		{
			// Builds the SELECT list from the table style's mapping names, e.g. "SELECT
			// ConfigurationName,ProgrammedBy,... FROM TBL_SensorConfigurations", so the grid shows
			// only styled columns.
			SqlCeConnection myCEConn=null;
            Cursor.Current = Cursors.WaitCursor;
            
            ShowStatus("Loading data. Please wait...");
			try
			{
				string strFieldNames = "";
				foreach (DataGridTableStyle datagridtablestyle in this.dataGrid1.TableStyles)
				{
					if (datagridtablestyle.MappingName == "TBL_SensorConfigurations")
					{
						foreach (DataGridColumnStyle datagridcolumnstyle in datagridtablestyle.GridColumnStyles)
						{
							if (strFieldNames == "")
							{
								strFieldNames = datagridcolumnstyle.MappingName;
							}
							else
							{
								strFieldNames = strFieldNames + "," + datagridcolumnstyle.MappingName;
							}

						}
					}
				}
				try
				{
					string insertString = "SELECT " + strFieldNames + " FROM TBL_SensorConfigurations";

                    // The database file is Obbevex.sdf in the application folder; SensorToDb and
                    // DbToSensor open the same path.
                    myCEConn = new SqlCeConnection(string.Format(@"Data Source='{0}\Obbevex.sdf'", Global.AppPath));
                    myCEConn.Open();

					SqlCeCommand CECommand = new SqlCeCommand(insertString, myCEConn);

					SqlCeDataAdapter adapter = new SqlCeDataAdapter(CECommand);
					// Cleared before filling so a reload does not add the rows a second time.
					dsSensorConfigurations.Clear();
					adapter.Fill(dsSensorConfigurations, cTABLE);
					// The grid reads through the data view, so the filter text applies to its rows.
					m_dvTP.Table = dsSensorConfigurations.Tables[cTABLE];
					// Read only, as the result set it stands for: no row is added or edited here.
					dataGrid1.ReadOnly = true;
					dataGrid1.DataSource = m_dvTP;

				}
				catch(Exception ex)
				{
					MessageBox.Show (ex.Message) ;
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			finally
			{
				if (null != myCEConn)
				{
					// The connection is closed and the status hidden whether the query worked or
					// not.
					myCEConn.Close();
				}
				ShowStatus("");
			}

            Cursor.Current = Cursors.Default;       
        }

		private void m_AdoceDa_FillError(object sender, System.Data.FillErrorEventArgs e)
		{
		
		}



		private void textBoxFilter_TextChanged(object sender, EventArgs e)
		{
			// The typed text is stored under the selected column, so each column keeps its own
			// filter text.
			if (-1 != comboBox1.SelectedIndex)
			{
                string colname = m_ColumnList[comboBox1.Text].ToString();
                m_ColumnData[colname] = textBoxFilter.Text;
			}
			// All columns' filters combine with AND, so switching columns keeps the earlier
			// column's filter active.
			string filter = "";
			IDictionaryEnumerator de = m_ColumnData.GetEnumerator();
			while(de.MoveNext())
			{
				if(de.Value.ToString().Length > 0)
				{
					// Single quotes are doubled so typed text cannot end the LIKE literal. For
					// example, "ab" in ConfigurationName gives
					// "CONVERT(ConfigurationName, 'System.String') LIKE '*ab*'"; the conversion lets
					// the date column be searched as text. Hashtable order decides the clause order.
					string this_filter = String.Format("CONVERT({0}, 'System.String') LIKE '*{1}*'", de.Key.ToString(), de.Value.ToString().Replace("'", "''"));
					if (filter.Length > 0)
					{
						filter += " AND ";
					}
					filter += this_filter;
				}
			}
			// A wildcard typed inside the text makes no valid pattern; the last filter stays.
			try {this.m_dvTP.RowFilter = filter;}
			catch (EvaluateException) {}
			// Mono's grid starts editing its new current cell and takes the focus; typing goes on.
			if (!textBoxFilter.Focused)
			{
				int caret = textBoxFilter.SelectionStart;
				textBoxFilter.Focus();
				textBoxFilter.SelectionStart = caret;
			}
		}

		// Computes longest field in a table
		private int LongestField(DataSet ds, string TableName, string ColumnName)
		{
			// Returns the pixel width of the widest value in a column plus the width of one space;
			// widest 70.2 and space 3.1 give 71 + 4 = 75.
			int nChars = 0;
			
			int nRows = ds.Tables[TableName].Rows.Count;
			string data = "";
			int nCur = 0;
			
			Graphics grfx = dataGrid1.CreateGraphics();
			SizeF szF = grfx.MeasureString(" ", dataGrid1.Font);
			int nInc = Convert.ToInt32(Math.Ceiling(szF.Width));

			for ( int i = 0; i < nRows; i++)
			{
				data = ds.Tables[TableName].Rows[i][ColumnName].ToString();
				nCur  = Convert.ToInt32(Math.Ceiling(grfx.MeasureString(data, dataGrid1.Font).Width));
				if(nCur > nChars)
				{
					nChars = nCur;
				}
			}


			return (nChars + nInc);
		}

        // Hide current visible panel.  Set visible panel to next panel.
		private void ShowPanel(Panel showpanel, bool savetrack)
		{
			// Only direct children of exact type Panel are considered; disabling each raises its
			// handler before the new panel's handler runs, and BringToFront matters because most
			// panels share location 0,0.
			try
			{
				foreach (Control control in this.Controls)
				{
					if (typeof (System.Windows.Forms.Panel) == control.GetType())
					{
						Panel panel = (Panel) control;
						if (panel.Enabled)
						{
							if (savetrack)
							{
								// With savetrack true every panel disabled here is pushed, which
								// is how Back knows where to return.
								this.m_alPanelTrack.Add(panel);
							}
							panel.Enabled = false;
						}
					}
				}
				// Exceptions from any panel handler are swallowed, so a failing step can leave no
				// panel enabled.
				showpanel.BringToFront();
				showpanel.Enabled = true;
			}
			catch
			{}
		}
		
		// Produce descriptive text for radio button
		private string RBText(BriroMexPort.SensorPort sp)
		{
			string ret = sp.PortDescription;
			// Only Tp1 devices show the sensor type after the port text, with "Series " removed.
			if (sp.DeviceType == EDevice.Tp1)
			{
				ret += sp.SensorTypeDescription();
				ret = ret.Replace("Series ","");
			}
			return ret;
		}

		// EventHandler manages Checkbox logic and determines Next button presence
		private void DeterminButtonControlAccess(object sender, System.EventArgs e)
		{
			
			//Determine if next button is active
			bool bSource = false;

			if (sender.GetType() == typeof (System.Windows.Forms.CheckBox))
			{
				CheckBox cb = (CheckBox) sender;
				// Checking the file destination jumps straight to the file name list without
				// recording it, and unchecking drops any chosen name.
				if (cb.Text == cSENSOR_IPX2)
				{
					if (cb.Checked)
					{
						bSource = true;
						ShowPanel(panelDstSensorFile, false);
					}
					else
					{
						m_ExportFilename = "";
					}
				}
				else if (cb.Text == cDATABASE)
				{
					if (cb.Checked)
					{
						bSource = true;
					}
				}
				else
				{
					if (cb.Checked)
					{
						bSource = true;
					}
				}
			}

			// When the sender gives no reason, Next depends on whether any destination box is
			// checked.
			if (!bSource )
			{
				foreach (Control control2 in panelDestination.Controls)
				{	
					if (typeof (System.Windows.Forms.CheckBox) == control2.GetType())
					{
						CheckBox cb2 = (CheckBox) control2;
						if (cb2.Checked)
						{
							bSource = true;
							break;
						}
					}
				}
			}

			this.buttonBack.Enabled = true;
			this.buttonNext.Enabled = bSource;
		}
		private void SetupSourcePanel()
		{
			// Each row height is the panel height divided by ports plus 4; with 216 pixels and 2
			// ports that is 36, putting ports at 36 and 72, file at 108 and database at 144.
			int x = 5;
			int width = panelSource.Width-x-10;
			int nRadioButtons = 4 + Global.SensorPorts.Count;
			int y = panelSource.Height / nRadioButtons;
			int yP = y;

			RadioButton rb;
			bool bSourceEnabled = false;

			// Add radio buttons for fixed number of sensor ports
			foreach (SensorPort sp in Global.SensorPorts)
			{
				rb = new RadioButton();
				rb.Font = RB_Font;
				rb.Text = RBText(sp);
				rb.Location = new System.Drawing.Point(x, yP);
				rb.Size = new System.Drawing.Size(width, 24);
				// Do not enable until sensor is active on port
				rb.Enabled = sp.SensorType >= ESensorType.eX ? true : false;
				rb.CheckedChanged +=new EventHandler(SourceSensorSelected);
				this.panelSource.Controls.Add(rb);
				m_htSensorSelections.Add((object) sp, (object) rb);
				if (rb.Enabled)
				{
					bSourceEnabled = true;
				}

				yP += y;
			}
			// Add File radio button
			rb = new RadioButton();
			rb.Font = RB_Font;
			rb.Text = cSENSOR_IPX2;
			rb.Location = new System.Drawing.Point(x, yP);
			rb.Size = new System.Drawing.Size(220, 24);
			rb.CheckedChanged +=new EventHandler(SelectSensorFile);
			this.panelSource.Controls.Add(rb);
			yP += y;

			// Add Database radio button
			rb = new RadioButton();
			rb.Font = RB_Font;
			rb.Text = cDATABASE;
			rb.Location = new System.Drawing.Point(x, yP);
			rb.Size = new System.Drawing.Size(200, 24);
			rb.CheckedChanged +=new EventHandler(SelectSensorDBEntry);
			this.panelSource.Controls.Add(rb);
			// The search button sits to the right of the database choice, 4 pixels lower.
			this.buttonAdvanceSearch.Location = new System.Drawing.Point(x+100, yP+4);
			this.panelSource.Controls.Add(this.buttonAdvanceSearch);
			// The combo goes 25 pixels under the database choice, not a full row, so it stays with
			// that choice.
			yP+= 25;
			// Add dropdown box
			comboBoxSrcConfiguration.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxSrcConfiguration.Location = new System.Drawing.Point(x+5, yP);
			this.panelSource.Controls.Add(this.comboBoxSrcConfiguration);

			yP += y;

			buttonAdvanceSearch.BringToFront();
			// Next starts enabled when at least one port has a usable sensor.
			buttonNext.Enabled = bSourceEnabled;
		}
		private void SetupDestinationPanel()
		{
			int x = 5;

			// Using panelSource's size gives these boxes the same Top values as the source radio
			// buttons, which every pairing by Top relies on.
			int width = panelSource.Width;
			int nCheckBoxes = 4 + Global.SensorPorts.Count;
			int y = panelSource.Height / nCheckBoxes;
			int yP = y;

			CheckBox cb;
			bool bDestinationEnabled = false;

			// Get enabled state from source radio buttons
			foreach (SensorPort sp in Global.SensorPorts)
			{
				cb = new CheckBox();
				cb.Text = sp.PortDescription;
				cb.Location = new System.Drawing.Point(x, yP);
				cb.Size = new System.Drawing.Size(220, 24);
                cb.Enabled = sp.SensorType >= ESensorType.eX ? true : false;
				cb.CheckStateChanged +=new EventHandler(DeterminButtonControlAccess);
				this.panelDestination.Controls.Add(cb);
				yP += y;
			}

			// Add File checkbox
			m_checkboxSF = new CheckBox();
			m_checkboxSF.Text = cSENSOR_IPX2;
			m_checkboxSF.Location = new System.Drawing.Point(x, yP);
			m_checkboxSF.Size = new System.Drawing.Size(200, 24);
			m_checkboxSF.CheckStateChanged +=new EventHandler(DeterminButtonControlAccess);
			this.panelDestination.Controls.Add(m_checkboxSF);
			yP += y;

			// Add Database checkbox
			m_checkboxDB = new CheckBox();
			m_checkboxDB.Text = cDATABASE;
			m_checkboxDB.Location = new System.Drawing.Point(x, yP);
			m_checkboxDB.Size = new System.Drawing.Size(200, 24);
			// Checked before the handler is attached, so setup does not run
			// DeterminButtonControlAccess.
			m_checkboxDB.Checked = m_SaveCloning2DB;
			m_checkboxDB.CheckStateChanged +=new EventHandler(DeterminButtonControlAccess);
			this.panelDestination.Controls.Add(m_checkboxDB);
			yP += y;

			// bDestinationEnabled is never set, so Next ends disabled here.
			buttonNext.Enabled = bDestinationEnabled;

		}

		private void FormClone_Load(object sender, System.EventArgs e)
		{

			// The source panel is enabled first, so it stays the active step if the file import
			// below fails.
			this.panelSource.Enabled	= true;
			this.buttonBack.Enabled	= false;
			this.buttonNext.Enabled	= false;

			foreach (SensorPort sp in Global.SensorPorts)
			{
				// Each port reports status, text and progress to this form; FormClone_Closing
				// removes the same three handlers.
				sp.SensorPortStatusChange += new BriroMexPort.SensorPort.SensorPortStatusChangeEventHandler(SensorPortStatusChange);
				sp.StatusTextChangeEvent += new BriroMexPort.SensorPort.StatusTextChangeEventHandler(sp_StatusTextChangeEvent);
				sp.StatusProgressChange += new BriroMexPort.SensorPort.StatusProgressChangeEventHandler(this.StatusProgressChange);
			}


			// Source before destination so the paired controls exist in the same order; the
			// database panel before the column loop below, which reads its table style.
			SetupSourcePanel();
			SetupDestinationPanel();
			SetupDatabasePanel();
			this.labelSource.Text = "Select configuration source";


			if (m_ipx2Filename == null || "" == m_ipx2Filename)
			{  
				ShowPanel(panelSource, false);  // show Source selection
				if(0 != m_CloneTray)
				{
					timerAutoClone.Enabled = true;
				}
			}
			else
			{
				m_ImportFilename = m_ipx2Filename; 
				m_SelectedSensorPort = new SensorPort("Memory", null);
				// The file is imported into a memory port with the same call LoadSensorData uses
				// for file sources.
				m_SensorLoadType = m_SelectedSensorPort.ImportFromFile(m_ImportFilename) ? ESENSORLOADTYPES.eFILENAME : ESENSORLOADTYPES.None;
				if (m_SensorLoadType != ESENSORLOADTYPES.None)
				{
					ShowPanel(panelSensorData, false);  // show sensor data
				}
			}


			foreach (DataGridTableStyle datagridtablestyle in this.dataGrid1.TableStyles)
			{
				if (datagridtablestyle.MappingName == "TBL_SensorConfigurations")
				{
					foreach (DataGridColumnStyle datagridcolumnstyle in datagridtablestyle.GridColumnStyles)
					{
						Console.WriteLine(":{0}", datagridcolumnstyle.MappingName);
						// Header text maps to mapping name, and every column starts with an empty
						// filter.
						m_ColumnList.Add(datagridcolumnstyle.HeaderText, datagridcolumnstyle.MappingName);
						m_ColumnData.Add(datagridcolumnstyle.MappingName, "");
						comboBox1.Items.Add(datagridcolumnstyle.HeaderText);
					}
				}
			}
			// Selecting the first column raises comboBox1_SelectedIndexChanged, which fills the
			// filter box with that column's empty text.
			comboBox1.SelectedIndex = 0;

			Cursor.Current = Cursors.Default;
		}


		// Kill timer thread if app is exited
		private void FormClone_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Ends any warning wait in PerformClone and stops the progress timer before the form
			// goes away.
			m_bClosing = true;
			inpSIP.Enabled = false;
			timerProgressUpdater.Enabled = false;
			foreach (SensorPort sp in Global.SensorPorts)
			{
				// Removing a new delegate works because delegates compare by target and method, so
				// the ports stop calling into the closed form.
				sp.SensorPortStatusChange -= new BriroMexPort.SensorPort.SensorPortStatusChangeEventHandler(SensorPortStatusChange);
				sp.StatusTextChangeEvent -= new BriroMexPort.SensorPort.StatusTextChangeEventHandler(sp_StatusTextChangeEvent);
				sp.StatusProgressChange -= new BriroMexPort.SensorPort.StatusProgressChangeEventHandler(this.StatusProgressChange);
			}
		}

		private void FormClone_Deactivate(object sender, System.EventArgs e)
		{
		}





		// Enumerate files in Sensor folder
        // Only show IPX2 files
		private void LoadFileListview(ref ListView lv)
		{
			// Lists only names whose extension is exactly ".ipx2"; the comparison is
			// case-sensitive, and the second column shows the file's creation date.
			lv.Items.Clear();
			ListViewItem item=null;

			DirectoryInfo dirInfo = new DirectoryInfo(cSENSORFILEPATH);
			FileInfo[] files = dirInfo.GetFiles();
			foreach(FileInfo fi in files)
			{
				if(fi.Extension.Equals(".ipx2"))
				{
					item=new ListViewItem();
					item.Text=fi.Name;
					item.SubItems.Add(fi.CreationTime.Date.ToShortDateString());
					lv.Items.Add(item);
				}
			}
		}

		/// <summary>
		/// Loads sensor data into a SensorMap class,  which reflects the current selection in the display
		/// </summary>
		private bool LoadSensorData()
		{

			// Reset first, so any failure leaves no source loaded.
			Cursor.Current = Cursors.WaitCursor;
			m_SensorLoadType = ESENSORLOADTYPES.None;
			m_SelectedSensorPort = null;

			RadioButton rbChecked = null;
			foreach ( Control control in this.panelSource.Controls)
			{
				if (typeof (System.Windows.Forms.RadioButton) == control.GetType())
				{
					rbChecked = (RadioButton) control;
					// If no radio button is checked the loop ends on the last one, which is why
					// Checked is tested again below.
					if (rbChecked.Checked)
					{
						break;
					}
				}
			}

			if (null != rbChecked)
			{
				if (rbChecked.Checked)
				{
					if (cSENSOR_IPX2 == rbChecked.Text)
					{
						// Load data into sensor map class
						m_SelectedSensorPort = new SensorPort("Memory", null);
						m_SensorLoadType = m_SelectedSensorPort.ImportFromFile(m_ImportFilename) ? ESENSORLOADTYPES.eFILENAME : ESENSORLOADTYPES.None; 
					}
					else if (cDATABASE == rbChecked.Text )
					{
						// load data into sensor map class
						m_SelectedSensorPort = new SensorPort("Memory", null);
						string strConfigName = comboBoxSrcConfiguration.Text ;
						m_SelectedSensorPort.Description = strConfigName;
						// The combo's text is both the description shown on the data panel and the
						// key looked up in the database.
						m_SensorLoadType = DbToSensor(strConfigName, m_SelectedSensorPort) ? ESENSORLOADTYPES.eDATABASE : ESENSORLOADTYPES.None;
					}
					else
					{
						// otherwise, this must be a sensor port
						// find the radio button that was checked
						IDictionaryEnumerator de = m_htSensorSelections.GetEnumerator();
						while(de.MoveNext())
						{
							RadioButton rb = (RadioButton) de.Value;
							// The checked radio is matched to its port by Top, the same pairing
							// used for destination boxes.
							if (rbChecked.Top == rb.Top)
							{
								m_SelectedSensorPort = (SensorPort) de.Key;
								try
								{
									// Only 0 loads the sensor; 3 also shows a message and any
									// other value fails quietly. An exception leaves the type None
									// while the port stays set.
									switch (m_SelectedSensorPort.LoadSensorMap(EModes.eCLONE))
									{
										case 0:
											m_SensorLoadType = ESENSORLOADTYPES.eSENSOR;
											m_SelectedSensorPort.Description = "Sensor";
											break;
										case 3:
											MessageBox.Show(CyneNo.ResString(510), "Clone");
											m_SensorLoadType = ESENSORLOADTYPES.None;
											break;
											
										default:
											m_SensorLoadType = ESENSORLOADTYPES.None;
											break;
									}
								}
								catch
								{
								}
								break;
							}
						}
					}
				}

			}
			
			Cursor.Current = Cursors.Default;
			return m_SensorLoadType != ESENSORLOADTYPES.None;
		}


		private void UpdateProgressListBox(string strMsg)
		{
			// Selecting the newest line scrolls it into view, and DoEvents repaints during the
			// long clone.
			int i = listBoxProgress.Items.Add(strMsg);
			listBoxProgress.SelectedIndex = i;
			Application.DoEvents();
		}


		// Master function to process clone task via sensor, IPX2 file or database
		private void PerformClone()
		{

			// Each checked destination either succeeds or counts as an error; the two flags choose
			// one of three closing messages.
			bool atleast1 = false;
			bool error = false;
			Cursor.Current = Cursors.WaitCursor;
			listBoxProgress.Items.Clear();

			foreach (Control control in this.panelDestination.Controls)
			{
				if (typeof (System.Windows.Forms.CheckBox) == control.GetType())
				{
					CheckBox cb = (CheckBox) control;
					if (cb.Checked)
					{
						bool thisatleast1 = false;
						if (cb.Text == cSENSOR_IPX2)
						{
							UpdateProgressListBox("Saving to file.");
							// Saving to file needs a loaded source, a chosen file name and a port.
							if (ESENSORLOADTYPES.None != m_SensorLoadType && m_ExportFilename.Length > 0 && null != m_SelectedSensorPort)
							{
								try
								{
                                    if (m_SelectedSensorPort.ExportToFile(@"\My Documents\" + m_ExportFilename))
                                    {
                                        thisatleast1 = true;
                                        UpdateProgressListBox("File save success!");
                                    }
								}
								catch (Exception ex)
								{
									MessageBox.Show(ex.Message);
								}
							}

						}
						else if (cb.Text == cDATABASE)
						{
							UpdateProgressListBox("Saving to database.");
							if (ESENSORLOADTYPES.None != m_SensorLoadType )
							{
								try
								{
									// The record is named with the catalog number entered on the
									// database details panel.
									thisatleast1 =SensorToDb(textBoxConfigName.Text, m_SelectedSensorPort); 
									if(thisatleast1)
									{
										UpdateProgressListBox("Database save success!");
									}
									
								}
								catch (Exception ex)
								{
									MessageBox.Show(ex.Message);
								}
							}
						}
						else
						{
							IDictionaryEnumerator de = m_htSensorSelections.GetEnumerator();
							while(de.MoveNext())
							{
								try
								{
									RadioButton rb = (RadioButton) de.Value;
									// The destination box's port is found through the source radio
									// button with the same Top.
									if (cb.Top == rb.Top)
									{
										SensorPort sp = (SensorPort) de.Key;
										if (null != sp && null != sp.Sensor)
										{
											UpdateProgressListBox("Saving to sensor:");
											UpdateProgressListBox(" " + RBText(sp));
											Application.DoEvents();

											bool bTryAgain = true;
											// Each destination port's first attempt is made
											// without the compatibility override.
											m_bOverride = false;
											while (bTryAgain)
											{
												SensorPort.CloneErrorCodes rslt = SensorPort.CloneErrorCodes.Unknown;
												try
												{
													Cursor.Current = Cursors.WaitCursor;
													SensorPort.CloneOptions cloneOptions = new SensorPort.CloneOptions();
													cloneOptions.SuperUser = false;
													cloneOptions.CompatabilityOverride = m_bOverride;
													cloneOptions.SerialNumber = 0;
													cloneOptions.MFGProcedure = false;
													
													rslt = sp.Clone(m_SelectedSensorPort, cloneOptions);


													if (0 == rslt)
													{
														UpdateProgressListBox(sp.Description + " success!");
													}
												}
												catch (Exception)
												{}


												if (0 == rslt)
												{
													bTryAgain = false;
													thisatleast1 = true;
													Sound.Play(Sound.ESoundFile.TPSuccess);
												}
												else if (SensorPort.CloneErrorCodes.IncompatibleSensorData == rslt)
												{
													Cursor.Current = Cursors.Default;
													this.textBoxWarning.Text = CyneNo.ResString(523);
													string[] sSource = (string[])sp.IncompatibilityText.ToArray(typeof(string));

													foreach (string str in sSource)
													{
														ListViewItem lv = new ListViewItem(str);
														this.listViewWarning.Items.Add(lv);
													}
													m_WarningAnswered = false;
													ShowPanel(panelWarning, false);

													while (!m_WarningAnswered && !m_bClosing)
													{
														Application.DoEvents();
													}
													if (m_bClosing)
													{
														// Closing the form during the wait ends the clone at
														// once, with no summary message.
														return;
													}
													ShowPanel(panelClone, false);
													Application.DoEvents();
													if (!m_bOverride)
													{
														UpdateProgressListBox("Operation canceled");
														bTryAgain = false;
													}
												}
												else
												{
													// Any other failure result stops retrying for this
													// port, and it counts as an error.
													bTryAgain = false;
												}
											}
										}
									}
								}
								catch (Exception ex)
								{
									MessageBox.Show(ex.Message);
								}
							}
						}

						if (thisatleast1)
						{
							atleast1 = true;
						}
						else
						{
							error = true;
						}
					}
				}
  			}
			Cursor.Current = Cursors.Default;
			// Disabling the clone panel stops a second Next press from starting another clone.
			this.panelClone.Enabled = false;
			string msg = "";
			int resId = 0;
			if(atleast1)
			{
				// Any success with no error, any success with an error, and no success each pick a
				// different message resource.
				resId = 145;
				if(error)
				{
					resId = 146;
				}
			}
			else
			{
				resId = 528;
			}
			msg = CyneNo.ResString(resId);
			MessageBox.Show(msg, "Clone");
            this.Close();
        }

		private void DoTrayClone()
		{
			BriroMexPort.SensorPort spSrc = null;
			BriroMexPort.SensorPort spChecked = null;
			BriroMexPort.SensorPort spLedControl = null;
			long startTime;

			// Waits for a sensor are 10 seconds, TicksPerSecond times 10, that is 100,000,000
			// ticks.
			short waitSeconds = 10;//Increased from 3 to give additional time for HMI
			bool bTimeout = false;
			if (!panelSource.Enabled)
			{
				this.ShowPanel(panelSource, false);
			}


			// determine sensor led control sensorport
			try
			{
				foreach(SensorPort sp in Global.SensorPorts )
				{
					// The LED port is the one on the tray named by m_CloneTray; its tray LED is
					// set to clone mode for the whole run and turned off at the end.
					if( m_CloneTray == sp.Frammer.PortID)
					{
						spLedControl = sp;
						break;
					}
				}
			}
			catch
			{}

			spLedControl.Frammer.TrayLedControl(ELedMode.eCLONE);

			
			// Determine source
			EButtonMode option = EButtonMode.None;
			try
			{
				// The button mode setting decides both the source and which tray slots become
				// destinations.
				option = (EButtonMode) Global.Settings.GetInt("ButtonMode");
			}
			catch
			{}

			if (EButtonMode.DBToAll == option)
			{
				foreach(Control control in panelSource.Controls)
				{
					if(typeof(System.Windows.Forms.RadioButton) == control.GetType())
					{
						RadioButton chsp = (RadioButton) control;
						if(cDATABASE == chsp.Text)
						{
							// Checking the database choice fills the picklist through
							// SelectSensorDBEntry before the configuration is picked.
							chsp.Checked = true;
							// Picking the configuration named in the settings loads it as the source.
							comboBoxSrcConfiguration.SelectedIndex = comboBoxSrcConfiguration.Items.IndexOf(Global.Settings.GetString("ButtonConfig"));
							spSrc = m_SelectedSensorPort;
							break;
						}
					}
				}
			}
			else
			{
		
				IDictionaryEnumerator de = m_htSensorSelections.GetEnumerator();
				while(de.MoveNext())
				{
					RadioButton rb = (RadioButton) de.Value;
					SensorPort sp = (SensorPort) de.Key;
					// In the other modes the source is the port in slot 1 of this tray.
					if (null != sp && sp.Frammer.PortID == m_CloneTray && 1 == sp.TraySlot)
					{
						spSrc = sp;
						bool bAttachedDelayOK = false;
						startTime = DateTime.Now.Ticks;
						do
						{
							Application.DoEvents();
							bTimeout = (DateTime.Now.Ticks - startTime) > TimeSpan.TicksPerSecond * waitSeconds;
							// Polls for up to 10 seconds until a usable sensor is attached;
							// checking its radio button loads it through SourceSensorSelected.
							if (ESensorType.eX <= spSrc.SensorType)
							{
								rb.Checked = true;
								break;
							}
							if (!bAttachedDelayOK)
							{
								bAttachedDelayOK = true;
							}

						}while (!bTimeout);

						if (!bAttachedDelayOK || ESensorType.eNone == spSrc.SensorType)
						{
							break;
						}
						break;
					}
				}
			}

			if (null != spSrc)
			{
                // Showing the destination panel also disables the box paired with the source.
                this.ShowPanel(panelDestination, false);
				bool bTry = false;

				try
				{
                    if (null != spSrc && ESensorType.eX <= spSrc.SensorType)
                    {
                        // Reselect "Next" button
                        foreach (Control control in this.panelDestination.Controls)
                        {
                            if (typeof(System.Windows.Forms.CheckBox) == control.GetType())
                            {
                                CheckBox cb = (CheckBox)control;
                                if (cSENSOR_IPX2 != cb.Text && cDATABASE != cb.Text)
                                {
                                    IDictionaryEnumerator de = m_htSensorSelections.GetEnumerator();
                                    while (de.MoveNext())
                                    {
                                        SensorPort sp = (SensorPort)de.Key;
                                        RadioButton rb = (RadioButton)de.Value;
                                        if (rb.Top == cb.Top && sp.Frammer.PortID == m_CloneTray)
                                        {
                                            bool bSlot = false;
                                            EButtonMode mode = option;
                                            // Slot rules: e1To2 picks slot 2 only, e1ToTheRest
                                            // every slot but 1, DBToAll every port on the tray;
                                            // other modes pick none.
                                            switch (mode)
                                            {
                                                case EButtonMode.e1To2:
                                                    bSlot = 2 == sp.TraySlot;
                                                    break;
                                                case EButtonMode.e1ToTheRest:
                                                    bSlot = 1 != sp.TraySlot;
                                                    break;
                                                case EButtonMode.DBToAll:
                                                    bSlot = true;
                                                    break;
                                            }
                                            if (bSlot)
                                            {
                                                spChecked = sp;
                                                startTime = DateTime.Now.Ticks;
                                                do
                                                {
                                                    Application.DoEvents();
                                                    // Each destination port gets its own 10 second wait
                                                    // for a sensor, so several empty slots add up.
                                                    bTimeout = (DateTime.Now.Ticks - startTime) > TimeSpan.TicksPerSecond * waitSeconds;
                                                    if (ESensorType.eX <= spChecked.SensorType)
                                                    {
                                                        bTry = true;
                                                        cb.Checked = true;
                                                        break;
                                                    }

                                                } while (!bTimeout);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // File and database destinations are never used in tray mode.
                                    cb.Checked = false;
                                    cb.Refresh();
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

				if (null == spSrc || ESensorType.eNone == spSrc.SensorType)
				{
					// A missing source sensor and finding no destination show different messages;
					// only with a checked destination does the clone run.
					MessageBox.Show(CyneNo.ResString(166));
				}
				else if (bTry) 
				{
                    this.ShowPanel(panelClone, false);
					PerformClone();
				}
				else
				{
					MessageBox.Show(CyneNo.ResString(167));
				}				
			}
			if (null != spLedControl)
			{
				spLedControl.Frammer.TrayLedControl(ELedMode.eOFF );
			}
		}

		// Save sensor map to database
		private bool SensorToDb(string strConfigName, BriroMexPort.SensorPort sp)
		{
			// Returns true only after the record is inserted; serialization or database failures
			// show a message and return false.
			bool bRet = false;

			SqlCeConnection myCEConn = null;

			try
			{
				DataSet dsSensorConfigs  = new DataSet();

				// for now load all records because there is no way to search for a unique record
				string strSelect = "SELECT * FROM TBL_SensorConfigurations";
				myCEConn = new SqlCeConnection(string.Format(@"Data Source='{0}\Obbevex.sdf'", Global.AppPath));
				myCEConn.Open();
				SqlCeCommand CECommand = 
					new SqlCeCommand(strSelect, myCEConn);
				SqlCeResultSet myResultSet = CECommand.ExecuteResultSet(ResultSetOptions.Updatable | ResultSetOptions.Scrollable);
				SqlCeUpdatableRecord myRecord = myResultSet.CreateRecord();

				MemoryStream ms = new MemoryStream();
				if( sp.Sensor.SerializeSensor(ms) )
				{
					// Author prefers the company, then the owner, then the Programmed by text.
					string strOwner = m_Company;
					if (0 == strOwner.Length)  // Should never happen
					{
						strOwner = m_Owner;
					}
					if (0 == strOwner.Length)  // Would indicate registry is disabled
					{
						strOwner = this.textBoxProgrammedBy.Text;
					}

					myRecord["ConfigurationName"] = strConfigName;
					myRecord["PickListName"] = m_PickList;
					myRecord["DateSaved"] = DateTime.Now;
					myRecord["SystemRecord"] = false;
					myRecord["Author"] = strOwner;
					// The sensor is stored as the serialized bytes; DbToSensor reads this column
					// back.
					myRecord["EEprom_Data"] = ms.ToArray();
					myRecord["VoltType"] = sp.Sensor.VoltageType;
					// The serial number is always stored as 0.
					myRecord["SensorSerialNumber"] = (Int32) 0;
					myRecord["ProgrammedBy"] = this.textBoxProgrammedBy.Text;
					myRecord["CloneWarningNote"] = "";
					myRecord["UserComment1"] = this.textBoxComment1.Text;
					myRecord["UserComment2"] = this.textBoxComment2.Text;
					myRecord["UserComment3"] = this.textBoxComment3.Text;
					myRecord["UserLong1"] = (int) this.numericUpDown1.Value;
					myRecord["UserLong2"] = (int) this.numericUpDown2.Value;
					myRecord["UserLong3"] = (int) this.numericUpDown3.Value;
					myResultSet.Insert(myRecord);
					bRet = true;
				}
				else
				{
					MessageBox.Show("Sensor serialization failed", "Error");
				}

			}
			catch (InvalidOperationException ex)
			{
				MessageBox.Show(ex.Message, "Error");
			}
			catch
			{
				MessageBox.Show("Database processing failed", "Error");
			}
			finally
			{
				if (myCEConn.State == ConnectionState.Open)
				{
					myCEConn.Close();
				}
			}
			return bRet;
		}


		// Get row from select query database
		private bool DbToSensor(string strConfigName, BriroMexPort.SensorPort sp)
		{
			// Returns true only when a row with this exact name exists and its bytes deserialize.
			bool bRet = false;

			SqlCeConnection myCEConn = null;

			try // to get data from selected record
			{
				string insertString = "SELECT ConfigurationName, EEprom_Data FROM TBL_SensorConfigurations " +
					"WHERE ConfigurationName=@ConfigName";

				myCEConn = new SqlCeConnection(string.Format(@"Data Source='{0}\Obbevex.sdf'", Global.AppPath));
				myCEConn.Open();
				SqlCeCommand CECommand = 
					new SqlCeCommand(insertString, myCEConn);
				// The name is passed as a parameter, not pasted into the SQL text.
				CECommand.Parameters.AddWithValue("@ConfigName", strConfigName);
				SqlCeResultSet myResult = CECommand.ExecuteResultSet(ResultSetOptions.Updatable | ResultSetOptions.Scrollable);
				// Only the first matching row is used; no row returns false without a message.
				if (myResult.ReadFirst())
				{
					object myObj = myResult["EEprom_Data"];
					MemoryStream ms = new MemoryStream((byte[]) myObj);
					// A new Sensor replaces the port's sensor before the stored bytes are read
					// into it.
					BriroMex.Sensor nsensor = new Sensor(null, (uint) 0);
					sp.Sensor = nsensor;
					bRet = sp.Sensor.DeserializeSensor(ms);
				}

			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message) ;
			}
			finally
			{
				if (myCEConn.State == ConnectionState.Open)
				{
					myCEConn.Close();
				}
			}

			return bRet;
		}

		private void inpSIP_EnabledChanged(object sender, EventArgs e)
		{
            // Find visible panel
            try
            {
                Panel visPanel;
                foreach (Control control in this.Controls)
                {
                    if (typeof(System.Windows.Forms.Panel) == control.GetType())
                    {
                        visPanel = (Panel)control;
                        // Step panels sit at Top 0; the status and progress panels sit lower and
                        // are not resized.
                        if (visPanel.Top == 0)
                        {
                            if (inpSIP.Enabled)
                            {
                                // With the keyboard up the panel ends just above the raised
                                // buttons; with it down it goes back to panelStatus.Top minus 5,
                                // which is 216.
                                visPanel.Height = inpSIP.VisibleDesktop.Height - buttonBack.Height;
                            }
                            else
                            {
                                visPanel.Height = panelStatus.Top - 5;
                            }
                        }
                    }
                }
            }
            catch { }

            // Adjust bottom buttons
            try
            {
                if (inpSIP.Enabled)
                {
                    int yPos = inpSIP.VisibleDesktop.Height - buttonBack.Height;
                    buttonBack.Top = yPos;
                    buttonNext.Top = yPos;
                }
                else
                {
                    // 232 is the designer position of both buttons.
                    buttonBack.Top = 232;
                    buttonNext.Top = 232;
                }

            }
            catch (ObjectDisposedException)
            {
            }

		}

		private void panelSrcDatabase_Resize(object sender, EventArgs e)
		{
			int y = panelSrcDatabase.Height;
			// The grid takes the panel height minus one combo row, and the filter row sits right
			// under it.
			dataGrid1.Height = y - comboBox1.Height;
			labelFilter.Top = dataGrid1.Bottom;
			comboBox1.Top = dataGrid1.Bottom;
			textBoxFilter.Top = dataGrid1.Bottom;
		}

		private void panelSrcSensorFile_Resize(object sender, EventArgs e)
		{
			int y = panelSrcSensorFile.Height;
			// The list fills the panel down to a 5 pixel margin.
			listViewSrcSensorFiles.Height = y - listViewSrcSensorFiles.Top - 5;
		}

		private void panelSensorData_Resize(object sender, EventArgs e)
		{
			int y = panelSensorData.Height;
			// Same 5 pixel bottom margin as the file list panel.
			listViewSensorData.Height = y - listViewSensorData.Top - 5;
		}

		private void panelDBData_Resize(object sender, EventArgs e)
		{
			// Stacks the fields 5 pixels apart below the catalog number; with its Bottom at 20,
			// Comment 1 is at 25 and, 19 high, Comment 2 at 49.
			int space = 5;
			int yP = this.textBoxConfigName.Bottom + space;
			lblComment1.Top = yP;
			textBoxComment1.Top = yP;
			yP = textBoxComment1.Bottom+space;
			lblComment2.Top = yP;
			textBoxComment2.Top = yP;
			yP = textBoxComment2.Bottom+space;
			lblComment3.Top = yP;
			textBoxComment3.Top = yP;
			yP = textBoxComment3.Bottom+space;
			lblNumber1.Top = yP;
			numericUpDown1.Top = yP;
			yP = numericUpDown1.Bottom+space;
			lblNumber2.Top = yP;
			numericUpDown2.Top = yP;
			yP = numericUpDown2.Bottom+space;
			lblNumber3.Top = yP;
			numericUpDown3.Top = yP;
			yP = numericUpDown3.Bottom+space;
			lblProgBy.Top = yP;
			textBoxProgrammedBy.Top = yP;
		}
	}
}
