/*
 * Manages stored sensor configuration records in a Jet database through a Windows Forms user
 * control. Users can move, copy and delete records between two named pick lists, and can export
 * records to a binary .ipxsc file or import them from one. Other code uses its public methods to
 * load a record's stored EEPROM bytes into a sensor port, save a sensor back, and list names per
 * pick list. The constructor opens oleDbConnection1 once and leaves it open, and it rebinds the TP
 * adapter to that connection, so every reader, command and single-row Fill shares it. Single
 * records are read by setting the adapter's ConfigurationName parameter, calling Fill on the
 * shared typed dataset, then calling FindByConfigurationName. Progress text goes out only through
 * the StatusTextChange event.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Data.OleDb;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using PeldaTia;
using ZalvaRel;
using TrayProgrammer.Class_Source;
using TrayProgrammer.Forms;
using BriroMex;
using System.Text;

namespace TrayProgrammer.Controls
{
	internal class ucDatabase : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Signature for status messages sent to the host, for example to show in a status bar.
        /// </summary>
        public delegate void StatusTextChangeHandler(string status);
        /// <summary>
        /// Raised only by StatusText; when nothing is subscribed, status messages are dropped.
        /// </summary>
        public event StatusTextChangeHandler StatusTextChange;

        /// <summary>
        /// Becomes true only after oleDbConnection1.Open succeeds in the constructor. RunConversion
        /// checks it, and DatabaseOpened exposes it.
        /// </summary>
        private bool m_DatabaseOpened = false;
        /// <summary>
        /// Set by comboBoxRight_Leave when the typed right-hand list name is not found in the left
        /// combo. comboBoxRight_SelectedIndexChanged or buttonMoveRight_Click clears it and then
        /// rebuilds the right combo.
        /// </summary>
        private bool m_NewPickListItem = false;

        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Data.OleDb.OleDbCommand oleDbCommandGetConfiguration;
        private System.Data.OleDb.OleDbConnection oleDbConnection1;
        private System.Data.OleDb.OleDbCommand oleDbCommandAllOfPicklist;
        private System.Data.OleDb.OleDbCommand oleDbCommandUniquePicks;
        private System.Data.OleDb.OleDbCommand oleDbCommandInsert;
        private System.Windows.Forms.RadioButton radioButtonAllData;
        private System.Windows.Forms.RadioButton radioButtonDisplayList;
        private System.Windows.Forms.Button buttonExport;
		private System.Windows.Forms.Button buttonImport;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Data.OleDb.OleDbCommand oleDbCommandChangeItemPick;
		private System.Data.OleDb.OleDbCommand oleDbCommandAll;
		private System.Data.OleDb.OleDbCommand oleDbCommandListByPick;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Panel panelMaintenance;
		private System.Data.OleDb.OleDbCommand oleDbCmdLookupAuthor;
		/// <summary>
		/// Reads, inserts, updates and deletes TBL_SensorConfigurations rows. InitializeComponent
		/// binds its commands to oleDbConnection2, but the constructor rebinds all four to
		/// oleDbConnection1.
		/// </summary>
		private System.Data.OleDb.OleDbDataAdapter oleDbDataAdapterTP;
		private System.Data.OleDb.OleDbConnection oleDbConnection2;
		private dsUCDatabaseTrayProgrammer dsUCDatabaseTrayProgrammer1;
		private dsSensorConfigurations dsSensorConfigurations1;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand1;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand1;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand1;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand1;
		/// <summary>
		/// Reads TBL_Configurations from a separate database through oleDbConnection3, whose
		/// connection string RunConversion replaces with the file the user picks.
		/// </summary>
		private System.Data.OleDb.OleDbDataAdapter oleDbDataAdapterModelData;
		private System.Data.OleDb.OleDbConnection oleDbConnection3;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand2;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand2;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand2;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand2;
        private dsModelData dsModelData1;
        private Label label3;
        private Label label2;
        private ListBox listBoxRight;
        private ListBox listBoxLeft;
        private Button buttonMoveLeft;
        private ComboBox comboBoxRight;
        private ComboBox comboBoxLeft;
        private Button buttonMoveRight;
        private GroupBox groupBox1;
        private Button buttonCreateNewList;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private GroupBox groupBoxImport;
        private GroupBox groupBoxExport;
        private Label labelImport;
        private Label label1;
        private GroupBox groupBox2;
        private Button buttonCopyAsRight;
        private Button buttonCopyAsLeft;
        private ImageList imageListButtons;
        private Button buttonDeleteLeft;
        private Button buttonDeleteRight;
        private IContainer components;

		public ucDatabase()
		{
			string sig = "UCDatabase()";

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The registry default pick list drives the "Display list" export, the pick list given
			// to new entries, and the left combo's selection when its text is empty.
			m_PicklistName = m_RegSettings.DefaultPick; 

			string strDatabase = m_RegSettings.DBPath;
			const string PWD="\"\"";
			const string DatabasePassword = "DATABASE_PASSWORD_PLACEHOLDER";
			string System_Database = "\"" + m_RegSettings.InstallDir + "MySystem.mdw\"";
			// Slots: {0} is the user password, {1} the database file, {2} the quoted system
			// database path built from the install directory, and {3} the database password.
			const string ConnectionFormat =
				"Provider=Microsoft.Jet.OLEDB.4.0;Password={0};User ID=Admin;Data Source={1};Mode=Share Deny None;" +
				"Extended Properties=\"\";Jet OLEDB:System database={2};Jet OLEDB:Registry Path=\"\";" +
				"Jet OLEDB:Database Password=\"{3}\";Jet OLEDB:Engine Type=4;Jet OLEDB:Database Locking Mode=0;" +
				"Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Global Bulk Transactions=1;Jet OLEDB:New Database Password=\"\";" +
				"Jet OLEDB:Create System Database=False;Jet OLEDB:Encrypt Database=False;" +
				"Jet OLEDB:Don't Copy Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:SFP=False";
            string strConn =
                string.Format (
                    ConnectionFormat,
                    PWD,
                    strDatabase,
					System_Database,
                    DatabasePassword);
			// Replaces the connection string set in InitializeComponent, so the file comes from
			// m_RegSettings.DBPath at run time.
			oleDbConnection1.ConnectionString = strConn;

            // Without these four lines, the adapter's commands would still use oleDbConnection2,
            // which is never opened here.
            oleDbDataAdapterTP.DeleteCommand.Connection = oleDbConnection1;
            oleDbDataAdapterTP.InsertCommand.Connection = oleDbConnection1;
            oleDbDataAdapterTP.SelectCommand.Connection = oleDbConnection1;
            oleDbDataAdapterTP.UpdateCommand.Connection = oleDbConnection1;

			try
			{
				// The connection stays open for the life of the control; every ExecuteReader and
				// ExecuteNonQuery below depends on it.
				oleDbConnection1.Open();
				m_DatabaseOpened = true; 
			}
			catch(System.Data.OleDb.OleDbException e)
			{
				MessageBoxEx.Show(this,e.Message,sig + "Database Error");
				m_DatabaseOpened = false;
			}

			// When the open failed, the combos keep only the items set in InitializeComponent, and
			// no author lookup is tried.
			if(m_DatabaseOpened)
			{
				try
				{
					// fill combo list boxes
					UpdatePicklists(EListFlag.Both);
				}
				catch(System.Data.OleDb.OleDbException e)
				{
					MessageBoxEx.Show(this,e.Message,sig + "Update Picklists Error");
				}

				// pull back author information but don't worry if its not there
				try
				{
					// Only the first matching row is read; with no row, m_Author keeps its
					// "Unregistered" value.
					System.Data.OleDb.OleDbDataReader _reader = oleDbCmdLookupAuthor.ExecuteReader();
					if(_reader.Read())
					{
						m_Author = _reader.GetString(0);
					}
					_reader.Close();
				}
				catch(System.Data.OleDb.OleDbException)
				{
				}

			}
			// Fallback chain: an unset author becomes the install company name. If that is empty
			// or starts with ".", for example ".", the install user name is used instead.
			if(m_Author.Equals("Unregistered"))
			{
				m_Author = m_RegSettings.InstallCompanyName;
				if(m_Author.StartsWith(".") || m_Author.Length == 0)
				{
					m_Author = m_RegSettings.InstallUserName;
				}
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ucDatabase));
            this.panelMaintenance = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonDeleteRight = new System.Windows.Forms.Button();
            this.imageListButtons = new System.Windows.Forms.ImageList(this.components);
            this.buttonDeleteLeft = new System.Windows.Forms.Button();
            this.buttonCopyAsLeft = new System.Windows.Forms.Button();
            this.comboBoxRight = new System.Windows.Forms.ComboBox();
            this.comboBoxLeft = new System.Windows.Forms.ComboBox();
            this.buttonCopyAsRight = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.listBoxRight = new System.Windows.Forms.ListBox();
            this.listBoxLeft = new System.Windows.Forms.ListBox();
            this.buttonMoveLeft = new System.Windows.Forms.Button();
            this.buttonMoveRight = new System.Windows.Forms.Button();
            this.buttonCreateNewList = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBoxExport = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radioButtonAllData = new System.Windows.Forms.RadioButton();
            this.radioButtonDisplayList = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonExport = new System.Windows.Forms.Button();
            this.groupBoxImport = new System.Windows.Forms.GroupBox();
            this.labelImport = new System.Windows.Forms.Label();
            this.buttonImport = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.oleDbCommandGetConfiguration = new System.Data.OleDb.OleDbCommand();
            this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
            this.oleDbCommandAllOfPicklist = new System.Data.OleDb.OleDbCommand();
            this.oleDbCommandUniquePicks = new System.Data.OleDb.OleDbCommand();
            this.oleDbCommandInsert = new System.Data.OleDb.OleDbCommand();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.oleDbCommandChangeItemPick = new System.Data.OleDb.OleDbCommand();
            this.oleDbCommandAll = new System.Data.OleDb.OleDbCommand();
            this.oleDbCommandListByPick = new System.Data.OleDb.OleDbCommand();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.oleDbCmdLookupAuthor = new System.Data.OleDb.OleDbCommand();
            this.oleDbDataAdapterTP = new System.Data.OleDb.OleDbDataAdapter();
            this.oleDbDeleteCommand1 = new System.Data.OleDb.OleDbCommand();
            this.oleDbConnection2 = new System.Data.OleDb.OleDbConnection();
            this.oleDbInsertCommand1 = new System.Data.OleDb.OleDbCommand();
            this.oleDbSelectCommand1 = new System.Data.OleDb.OleDbCommand();
            this.oleDbUpdateCommand1 = new System.Data.OleDb.OleDbCommand();
            this.dsUCDatabaseTrayProgrammer1 = new TrayProgrammer.dsUCDatabaseTrayProgrammer();
            this.dsSensorConfigurations1 = new TrayProgrammer.dsSensorConfigurations();
            this.oleDbDataAdapterModelData = new System.Data.OleDb.OleDbDataAdapter();
            this.oleDbDeleteCommand2 = new System.Data.OleDb.OleDbCommand();
            this.oleDbConnection3 = new System.Data.OleDb.OleDbConnection();
            this.oleDbInsertCommand2 = new System.Data.OleDb.OleDbCommand();
            this.oleDbSelectCommand2 = new System.Data.OleDb.OleDbCommand();
            this.oleDbUpdateCommand2 = new System.Data.OleDb.OleDbCommand();
            this.dsModelData1 = new TrayProgrammer.dsModelData();
            this.panelMaintenance.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBoxExport.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBoxImport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsUCDatabaseTrayProgrammer1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSensorConfigurations1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsModelData1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelMaintenance
            // 
            this.panelMaintenance.Controls.Add(this.tabControl1);
            this.panelMaintenance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMaintenance.Location = new System.Drawing.Point(0, 0);
            this.panelMaintenance.Name = "panelMaintenance";
            this.panelMaintenance.Size = new System.Drawing.Size(608, 376);
            this.panelMaintenance.TabIndex = 3;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(8, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(592, 360);
            this.tabControl1.TabIndex = 6;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(584, 334);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "List Maintenance";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonDeleteRight);
            this.groupBox1.Controls.Add(this.buttonDeleteLeft);
            this.groupBox1.Controls.Add(this.buttonCopyAsLeft);
            this.groupBox1.Controls.Add(this.comboBoxRight);
            this.groupBox1.Controls.Add(this.comboBoxLeft);
            this.groupBox1.Controls.Add(this.buttonCopyAsRight);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.listBoxRight);
            this.groupBox1.Controls.Add(this.listBoxLeft);
            this.groupBox1.Controls.Add(this.buttonMoveLeft);
            this.groupBox1.Controls.Add(this.buttonMoveRight);
            this.groupBox1.Controls.Add(this.buttonCreateNewList);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(568, 320);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Configuration List Maintenance";
            // 
            // buttonDeleteRight
            // 
            this.buttonDeleteRight.Enabled = false;
            this.buttonDeleteRight.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonDeleteRight.ImageIndex = 0;
            this.buttonDeleteRight.ImageList = this.imageListButtons;
            this.buttonDeleteRight.Location = new System.Drawing.Point(248, 256);
            this.buttonDeleteRight.Name = "buttonDeleteRight";
            this.buttonDeleteRight.Size = new System.Drawing.Size(75, 24);
            this.buttonDeleteRight.TabIndex = 11;
            this.toolTip1.SetToolTip(this.buttonDeleteRight, "Permanently delete non-system item from List 2.");
            this.buttonDeleteRight.Click += new System.EventHandler(this.buttonDeleteRight_Click);
            // 
            // imageListButtons
            // 
            this.imageListButtons.ImageSize = new System.Drawing.Size(64, 16);
            this.imageListButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListButtons.ImageStream")));
            this.imageListButtons.TransparentColor = System.Drawing.Color.White;
            // 
            // buttonDeleteLeft
            // 
            this.buttonDeleteLeft.Enabled = false;
            this.buttonDeleteLeft.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonDeleteLeft.ImageIndex = 1;
            this.buttonDeleteLeft.ImageList = this.imageListButtons;
            this.buttonDeleteLeft.Location = new System.Drawing.Point(248, 224);
            this.buttonDeleteLeft.Name = "buttonDeleteLeft";
            this.buttonDeleteLeft.Size = new System.Drawing.Size(75, 24);
            this.buttonDeleteLeft.TabIndex = 10;
            this.toolTip1.SetToolTip(this.buttonDeleteLeft, "Permanently delete non-system item from List 1.");
            this.buttonDeleteLeft.Click += new System.EventHandler(this.buttonDeleteLeft_Click);
            // 
            // buttonCopyAsLeft
            // 
            this.buttonCopyAsLeft.Enabled = false;
            this.buttonCopyAsLeft.Image = ((System.Drawing.Image)(resources.GetObject("buttonCopyAsLeft.Image")));
            this.buttonCopyAsLeft.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCopyAsLeft.Location = new System.Drawing.Point(247, 96);
            this.buttonCopyAsLeft.Name = "buttonCopyAsLeft";
            this.buttonCopyAsLeft.Size = new System.Drawing.Size(75, 24);
            this.buttonCopyAsLeft.TabIndex = 9;
            this.buttonCopyAsLeft.Text = "Copy as";
            this.buttonCopyAsLeft.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.buttonCopyAsLeft, "Copy a List 2 item to List 1 giving it a new name.");
            this.buttonCopyAsLeft.Click += new System.EventHandler(this.buttonCopyAsLeft_Click);
            // 
            // comboBoxRight
            // 
            this.comboBoxRight.ItemHeight = 13;
            this.comboBoxRight.Items.AddRange(new object[] {
            "Unfiled"});
            this.comboBoxRight.Location = new System.Drawing.Point(368, 56);
            this.comboBoxRight.Name = "comboBoxRight";
            this.comboBoxRight.Size = new System.Drawing.Size(192, 21);
            this.comboBoxRight.TabIndex = 1;
            this.toolTip1.SetToolTip(this.comboBoxRight, "Select Custom Sensor List to display below or type a new name to create a new pic" +
                    "klist.");
            this.comboBoxRight.SelectedIndexChanged += new System.EventHandler(this.comboBoxRight_SelectedIndexChanged);
            this.comboBoxRight.Leave += new System.EventHandler(this.comboBoxRight_Leave);
            // 
            // comboBoxLeft
            // 
            this.comboBoxLeft.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLeft.ItemHeight = 13;
            this.comboBoxLeft.Location = new System.Drawing.Point(48, 56);
            this.comboBoxLeft.Name = "comboBoxLeft";
            this.comboBoxLeft.Size = new System.Drawing.Size(192, 21);
            this.comboBoxLeft.TabIndex = 0;
            this.toolTip1.SetToolTip(this.comboBoxLeft, "Select Custom Sensor List to display below.");
            this.comboBoxLeft.SelectedIndexChanged += new System.EventHandler(this.comboBoxLeft_SelectedIndexChanged);
            // 
            // buttonCopyAsRight
            // 
            this.buttonCopyAsRight.Enabled = false;
            this.buttonCopyAsRight.Image = ((System.Drawing.Image)(resources.GetObject("buttonCopyAsRight.Image")));
            this.buttonCopyAsRight.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonCopyAsRight.Location = new System.Drawing.Point(247, 128);
            this.buttonCopyAsRight.Name = "buttonCopyAsRight";
            this.buttonCopyAsRight.Size = new System.Drawing.Size(75, 24);
            this.buttonCopyAsRight.TabIndex = 8;
            this.buttonCopyAsRight.Text = "Copy as";
            this.buttonCopyAsRight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.buttonCopyAsRight, "Copy a List 1 item to List 2 giving it a new name.");
            this.buttonCopyAsRight.Click += new System.EventHandler(this.buttonCopyAsRight_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 16);
            this.label3.TabIndex = 7;
            this.label3.Text = "List 1:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(328, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 16);
            this.label2.TabIndex = 6;
            this.label2.Text = "List 2:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // listBoxRight
            // 
            this.listBoxRight.Location = new System.Drawing.Point(328, 88);
            this.listBoxRight.Name = "listBoxRight";
            this.listBoxRight.Size = new System.Drawing.Size(232, 212);
            this.listBoxRight.Sorted = true;
            this.listBoxRight.TabIndex = 3;
            this.toolTip1.SetToolTip(this.listBoxRight, "Select item to move to the list on the left.");
            this.listBoxRight.SelectedIndexChanged += new System.EventHandler(this.listBoxRight_SelectedIndexChanged);
            // 
            // listBoxLeft
            // 
            this.listBoxLeft.Location = new System.Drawing.Point(9, 88);
            this.listBoxLeft.Name = "listBoxLeft";
            this.listBoxLeft.Size = new System.Drawing.Size(232, 212);
            this.listBoxLeft.Sorted = true;
            this.listBoxLeft.TabIndex = 2;
            this.toolTip1.SetToolTip(this.listBoxLeft, "Select item to move to the list on the right.");
            this.listBoxLeft.SelectedIndexChanged += new System.EventHandler(this.listBoxLeft_SelectedIndexChanged);
            // 
            // buttonMoveLeft
            // 
            this.buttonMoveLeft.Enabled = false;
            this.buttonMoveLeft.ImageIndex = 2;
            this.buttonMoveLeft.ImageList = this.imageListButtons;
            this.buttonMoveLeft.Location = new System.Drawing.Point(247, 192);
            this.buttonMoveLeft.Name = "buttonMoveLeft";
            this.buttonMoveLeft.Size = new System.Drawing.Size(75, 24);
            this.buttonMoveLeft.TabIndex = 5;
            this.toolTip1.SetToolTip(this.buttonMoveLeft, "Move selected item on the right to list on the left.");
            this.buttonMoveLeft.Click += new System.EventHandler(this.buttonMoveLeft_Click);
            // 
            // buttonMoveRight
            // 
            this.buttonMoveRight.Enabled = false;
            this.buttonMoveRight.ImageIndex = 3;
            this.buttonMoveRight.ImageList = this.imageListButtons;
            this.buttonMoveRight.Location = new System.Drawing.Point(247, 160);
            this.buttonMoveRight.Name = "buttonMoveRight";
            this.buttonMoveRight.Size = new System.Drawing.Size(75, 24);
            this.buttonMoveRight.TabIndex = 4;
            this.toolTip1.SetToolTip(this.buttonMoveRight, "Move selected item on the left to list on the right.");
            this.buttonMoveRight.Click += new System.EventHandler(this.buttonMoveRight_Click);
            // 
            // buttonCreateNewList
            // 
            this.buttonCreateNewList.Location = new System.Drawing.Point(8, 24);
            this.buttonCreateNewList.Name = "buttonCreateNewList";
            this.buttonCreateNewList.Size = new System.Drawing.Size(128, 23);
            this.buttonCreateNewList.TabIndex = 6;
            this.buttonCreateNewList.Text = "Create New List";
            this.buttonCreateNewList.Click += new System.EventHandler(this.buttonCreateNewList_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBoxExport);
            this.tabPage2.Controls.Add(this.groupBoxImport);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(584, 334);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Data Import/Export";
            // 
            // groupBoxExport
            // 
            this.groupBoxExport.Controls.Add(this.groupBox2);
            this.groupBoxExport.Controls.Add(this.label1);
            this.groupBoxExport.Controls.Add(this.buttonExport);
            this.groupBoxExport.Location = new System.Drawing.Point(16, 8);
            this.groupBoxExport.Name = "groupBoxExport";
            this.groupBoxExport.Size = new System.Drawing.Size(552, 80);
            this.groupBoxExport.TabIndex = 5;
            this.groupBoxExport.TabStop = false;
            this.groupBoxExport.Text = "Export database to file";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radioButtonAllData);
            this.groupBox2.Controls.Add(this.radioButtonDisplayList);
            this.groupBox2.Location = new System.Drawing.Point(88, 16);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(96, 56);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Selection type";
            // 
            // radioButtonAllData
            // 
            this.radioButtonAllData.Location = new System.Drawing.Point(8, 32);
            this.radioButtonAllData.Name = "radioButtonAllData";
            this.radioButtonAllData.Size = new System.Drawing.Size(80, 16);
            this.radioButtonAllData.TabIndex = 3;
            this.radioButtonAllData.Text = "All data";
            this.toolTip1.SetToolTip(this.radioButtonAllData, "Select to export all sensor configurations in your database.");
            // 
            // radioButtonDisplayList
            // 
            this.radioButtonDisplayList.Checked = true;
            this.radioButtonDisplayList.Location = new System.Drawing.Point(8, 16);
            this.radioButtonDisplayList.Name = "radioButtonDisplayList";
            this.radioButtonDisplayList.Size = new System.Drawing.Size(80, 16);
            this.radioButtonDisplayList.TabIndex = 2;
            this.radioButtonDisplayList.TabStop = true;
            this.radioButtonDisplayList.Text = "Display list";
            this.toolTip1.SetToolTip(this.radioButtonDisplayList, "Select to export only the items in your selected display list located in the menu" +
                    " Tools -> Options -> Custom Sensor List.");
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(192, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(328, 48);
            this.label1.TabIndex = 4;
            this.label1.Text = "Use this feature to export database sensor configurations to a file. You can then" +
                " send the file to other locations where they may import the data.";
            // 
            // buttonExport
            // 
            this.buttonExport.Location = new System.Drawing.Point(16, 24);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(56, 23);
            this.buttonExport.TabIndex = 1;
            this.buttonExport.Text = "Export";
            this.toolTip1.SetToolTip(this.buttonExport, "Export selected or all sensor configurations to external file.");
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // groupBoxImport
            // 
            this.groupBoxImport.Controls.Add(this.labelImport);
            this.groupBoxImport.Controls.Add(this.buttonImport);
            this.groupBoxImport.Location = new System.Drawing.Point(16, 104);
            this.groupBoxImport.Name = "groupBoxImport";
            this.groupBoxImport.Size = new System.Drawing.Size(552, 80);
            this.groupBoxImport.TabIndex = 4;
            this.groupBoxImport.TabStop = false;
            this.groupBoxImport.Text = "Import file to database";
            // 
            // labelImport
            // 
            this.labelImport.Location = new System.Drawing.Point(88, 24);
            this.labelImport.Name = "labelImport";
            this.labelImport.Size = new System.Drawing.Size(432, 48);
            this.labelImport.TabIndex = 1;
            this.labelImport.Text = "Import a previously exported dabase file.";
            // 
            // buttonImport
            // 
            this.buttonImport.Location = new System.Drawing.Point(16, 24);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(56, 23);
            this.buttonImport.TabIndex = 0;
            this.buttonImport.Text = "Import";
            this.toolTip1.SetToolTip(this.buttonImport, "Import sensor configurations into your database.");
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileName = "doc1";
            // 
            // oleDbCommandGetConfiguration
            // 
            this.oleDbCommandGetConfiguration.CommandText = "SELECT EEprom_Data, CloneWarningNote FROM TBL_SensorConfigurations WHERE (Configu" +
                "rationName = ?)";
            this.oleDbCommandGetConfiguration.Connection = this.oleDbConnection1;
            this.oleDbCommandGetConfiguration.Parameters.Add(new System.Data.OleDb.OleDbParameter("ConfigurationName", System.Data.OleDb.OleDbType.VarWChar, 50, "ConfigurationName"));
            // 
            // oleDbConnection1
            // 
            this.oleDbConnection1.ConnectionString = "Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Registry Path=;Jet OLEDB:Database L" +
                "ocking Mode=0;Data Source=\"C:\\data\\TrayProgrammer\\Misc Deliverables\\TrayProgram" +
                "mer.mdb\";Mode=Share Deny None;Jet OLEDB:Engine Type=4;Provider=\"Microsoft.Jet.OL" +
                "EDB.4.0\";Jet OLEDB:System database=;Jet OLEDB:SFP=False;persist security info=Fa" +
                "lse;Extended Properties=;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB" +
                ":Encrypt Database=False;Jet OLEDB:Create System Database=False;Jet OLEDB:Don\'t C" +
                "opy Locale on Compact=False;User ID=Admin;Jet OLEDB:Global Bulk Transactions=1";
            // 
            // oleDbCommandAllOfPicklist
            // 
            this.oleDbCommandAllOfPicklist.CommandText = "SELECT * FROM TBL_SensorConfigurations WHERE (PickListName = ?)";
            this.oleDbCommandAllOfPicklist.Connection = this.oleDbConnection1;
            this.oleDbCommandAllOfPicklist.Parameters.Add(new System.Data.OleDb.OleDbParameter("PickListName", System.Data.OleDb.OleDbType.VarWChar, 20, "PickListName"));
            // 
            // oleDbCommandUniquePicks
            // 
            this.oleDbCommandUniquePicks.CommandText = "SELECT DISTINCT PickListName FROM TBL_SensorConfigurations WHERE (PickListName <" +
                "> \'\')";
            this.oleDbCommandUniquePicks.Connection = this.oleDbConnection1;
            // 
            // oleDbCommandInsert
            // 
            this.oleDbCommandInsert.CommandText = @"INSERT INTO TBL_SensorConfigurations (ConfigurationName, EEprom_Data, PickListName, SensorSerialNumber, SystemRecord, VoltType, DateSaved, UserComment1, UserComment2, UserComment3, UserLong1, UserLong2, UserLong3, Author, ProgrammedBy) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
            this.oleDbCommandInsert.Connection = this.oleDbConnection1;
            this.oleDbCommandInsert.Parameters.Add(new System.Data.OleDb.OleDbParameter("ConfigurationName", System.Data.OleDb.OleDbType.VarWChar, 50, "ConfigurationName"));
            this.oleDbCommandInsert.Parameters.Add(new System.Data.OleDb.OleDbParameter("EEprom_Data", System.Data.OleDb.OleDbType.VarBinary, 0, "EEprom_Data"));
            this.oleDbCommandInsert.Parameters.Add(new System.Data.OleDb.OleDbParameter("PickListName", System.Data.OleDb.OleDbType.VarWChar, 20, "PickListName"));
            this.oleDbCommandInsert.Parameters.Add(new System.Data.OleDb.OleDbParameter("SensorSerialNumber", System.Data.OleDb.OleDbType.Integer, 0, "SensorSerialNumber"));
            this.oleDbCommandInsert.Parameters.Add(new System.Data.OleDb.OleDbParameter("SystemRecord", System.Data.OleDb.OleDbType.Boolean, 2, "SystemRecord"));
            this.oleDbCommandInsert.Parameters.Add(new System.Data.OleDb.OleDbParameter("VoltType", System.Data.OleDb.OleDbType.VarWChar, 50, "VoltType"));
            this.oleDbCommandInsert.Parameters.Add(new System.Data.OleDb.OleDbParameter("DateSaved", System.Data.OleDb.OleDbType.DBDate, 0, "DateSaved"));
            this.oleDbCommandInsert.Parameters.Add(new System.Data.OleDb.OleDbParameter("UserComment1", System.Data.OleDb.OleDbType.VarWChar, 50, "UserComment1"));
            this.oleDbCommandInsert.Parameters.Add(new System.Data.OleDb.OleDbParameter("UserComment2", System.Data.OleDb.OleDbType.VarWChar, 50, "UserComment2"));
            this.oleDbCommandInsert.Parameters.Add(new System.Data.OleDb.OleDbParameter("UserComment3", System.Data.OleDb.OleDbType.VarWChar, 50, "UserComment3"));
            this.oleDbCommandInsert.Parameters.Add(new System.Data.OleDb.OleDbParameter("UserLong1", System.Data.OleDb.OleDbType.Integer, 0, "UserLong1"));
            this.oleDbCommandInsert.Parameters.Add(new System.Data.OleDb.OleDbParameter("UserLong2", System.Data.OleDb.OleDbType.Integer, 0, "UserLong2"));
            this.oleDbCommandInsert.Parameters.Add(new System.Data.OleDb.OleDbParameter("UserLong3", System.Data.OleDb.OleDbType.Integer, 0, "UserLong3"));
            this.oleDbCommandInsert.Parameters.Add(new System.Data.OleDb.OleDbParameter("Author", System.Data.OleDb.OleDbType.VarWChar, 50, "Author"));
            this.oleDbCommandInsert.Parameters.Add(new System.Data.OleDb.OleDbParameter("ProgrammedBy", System.Data.OleDb.OleDbType.VarWChar, 50, "ProgrammedBy"));
            this.oleDbCommandInsert.Parameters.Add(new System.Data.OleDb.OleDbParameter("LableText", System.Data.OleDb.OleDbType.VarWChar, 50, "LableText"));
            this.oleDbCommandInsert.Parameters.Add(new System.Data.OleDb.OleDbParameter("SensorPackageSize", System.Data.OleDb.OleDbType.VarWChar, 50, "SensorPackageSize"));
            this.oleDbCommandInsert.Parameters.Add(new System.Data.OleDb.OleDbParameter("SensorPackageMaterials", System.Data.OleDb.OleDbType.VarWChar, 50, "SensorPackageMaterials"));
            this.oleDbCommandInsert.Parameters.Add(new System.Data.OleDb.OleDbParameter("CloneWarningNote", System.Data.OleDb.OleDbType.VarWChar, 50, "CloneWarningNote"));
            // 
            // oleDbCommandChangeItemPick
            // 
            this.oleDbCommandChangeItemPick.CommandText = "UPDATE TBL_SensorConfigurations SET PickListName = ? WHERE (ConfigurationName = ?" +
                ")";
            this.oleDbCommandChangeItemPick.Connection = this.oleDbConnection1;
            this.oleDbCommandChangeItemPick.Parameters.Add(new System.Data.OleDb.OleDbParameter("PickListName", System.Data.OleDb.OleDbType.VarWChar, 20, "PickListName"));
            this.oleDbCommandChangeItemPick.Parameters.Add(new System.Data.OleDb.OleDbParameter("ConfigurationName", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ConfigurationName", System.Data.DataRowVersion.Original, null));
            // 
            // oleDbCommandAll
            // 
            this.oleDbCommandAll.CommandText = "SELECT * FROM TBL_SensorConfigurations";
            this.oleDbCommandAll.Connection = this.oleDbConnection1;
            // 
            // oleDbCommandListByPick
            // 
            this.oleDbCommandListByPick.CommandText = "SELECT ConfigurationName, SystemRecord FROM TBL_SensorConfigurations WHERE (PickL" +
                "istName = ?)";
            this.oleDbCommandListByPick.Connection = this.oleDbConnection1;
            this.oleDbCommandListByPick.Parameters.Add(new System.Data.OleDb.OleDbParameter("PickListName", System.Data.OleDb.OleDbType.VarWChar, 20, "PickListName"));
            // 
            // oleDbCmdLookupAuthor
            // 
            this.oleDbCmdLookupAuthor.CommandText = "SELECT ConfigValue FROM TBL_Configuration WHERE (ConfigName = \'Author\')";
            this.oleDbCmdLookupAuthor.Connection = this.oleDbConnection1;
            // 
            // oleDbDataAdapterTP
            // 
            this.oleDbDataAdapterTP.DeleteCommand = this.oleDbDeleteCommand1;
            this.oleDbDataAdapterTP.InsertCommand = this.oleDbInsertCommand1;
            this.oleDbDataAdapterTP.SelectCommand = this.oleDbSelectCommand1;
            this.oleDbDataAdapterTP.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "TBL_SensorConfigurations", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("EEprom_Data", "EEprom_Data"),
                        new System.Data.Common.DataColumnMapping("CloneWarningNote", "CloneWarningNote"),
                        new System.Data.Common.DataColumnMapping("ConfigurationName", "ConfigurationName"),
                        new System.Data.Common.DataColumnMapping("DateSaved", "DateSaved"),
                        new System.Data.Common.DataColumnMapping("SystemRecord", "SystemRecord"),
                        new System.Data.Common.DataColumnMapping("SensorSerialNumber", "SensorSerialNumber"),
                        new System.Data.Common.DataColumnMapping("UserComment1", "UserComment1"),
                        new System.Data.Common.DataColumnMapping("UserComment2", "UserComment2"),
                        new System.Data.Common.DataColumnMapping("UserComment3", "UserComment3"),
                        new System.Data.Common.DataColumnMapping("UserLong1", "UserLong1"),
                        new System.Data.Common.DataColumnMapping("UserLong2", "UserLong2"),
                        new System.Data.Common.DataColumnMapping("UserLong3", "UserLong3"),
                        new System.Data.Common.DataColumnMapping("VoltType", "VoltType"),
                        new System.Data.Common.DataColumnMapping("SensorPackageSize", "SensorPackageSize"),
                        new System.Data.Common.DataColumnMapping("SensorPackageMaterials", "SensorPackageMaterials"),
                        new System.Data.Common.DataColumnMapping("ProgrammedBy", "ProgrammedBy"),
                        new System.Data.Common.DataColumnMapping("PickListName", "PickListName"),
                        new System.Data.Common.DataColumnMapping("LableText", "LableText"),
                        new System.Data.Common.DataColumnMapping("Author", "Author")})});
            this.oleDbDataAdapterTP.UpdateCommand = this.oleDbUpdateCommand1;
            // 
            // oleDbDeleteCommand1
            // 
            this.oleDbDeleteCommand1.CommandText = @"DELETE FROM TBL_SensorConfigurations WHERE (ConfigurationName = ?) AND (Author = ? OR ? IS NULL AND Author IS NULL) AND (CloneWarningNote = ? OR ? IS NULL AND CloneWarningNote IS NULL) AND (DateSaved = ? OR ? IS NULL AND DateSaved IS NULL) AND (LableText = ? OR ? IS NULL AND LableText IS NULL) AND (PickListName = ? OR ? IS NULL AND PickListName IS NULL) AND (ProgrammedBy = ? OR ? IS NULL AND ProgrammedBy IS NULL) AND (SensorPackageMaterials = ? OR ? IS NULL AND SensorPackageMaterials IS NULL) AND (SensorPackageSize = ? OR ? IS NULL AND SensorPackageSize IS NULL) AND (SensorSerialNumber = ? OR ? IS NULL AND SensorSerialNumber IS NULL) AND (SystemRecord = ?) AND (UserComment1 = ? OR ? IS NULL AND UserComment1 IS NULL) AND (UserComment2 = ? OR ? IS NULL AND UserComment2 IS NULL) AND (UserComment3 = ? OR ? IS NULL AND UserComment3 IS NULL) AND (UserLong1 = ? OR ? IS NULL AND UserLong1 IS NULL) AND (UserLong2 = ? OR ? IS NULL AND UserLong2 IS NULL) AND (UserLong3 = ? OR ? IS NULL AND UserLong3 IS NULL) AND (VoltType = ? OR ? IS NULL AND VoltType IS NULL)";
            this.oleDbDeleteCommand1.Connection = this.oleDbConnection2;
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_ConfigurationName", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ConfigurationName", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Author", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Author", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Author1", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Author", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_CloneWarningNote", System.Data.OleDb.OleDbType.VarChar, 250, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "CloneWarningNote", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_CloneWarningNote1", System.Data.OleDb.OleDbType.VarChar, 250, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "CloneWarningNote", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_DateSaved", System.Data.OleDb.OleDbType.DBDate, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DateSaved", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_DateSaved1", System.Data.OleDb.OleDbType.DBDate, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DateSaved", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_LableText", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LableText", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_LableText1", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LableText", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_PickListName", System.Data.OleDb.OleDbType.VarChar, 20, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PickListName", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_PickListName1", System.Data.OleDb.OleDbType.VarChar, 20, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PickListName", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_ProgrammedBy", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ProgrammedBy", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_ProgrammedBy1", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ProgrammedBy", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_SensorPackageMaterials", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "SensorPackageMaterials", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_SensorPackageMaterials1", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "SensorPackageMaterials", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_SensorPackageSize", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "SensorPackageSize", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_SensorPackageSize1", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "SensorPackageSize", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_SensorSerialNumber", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "SensorSerialNumber", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_SensorSerialNumber1", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "SensorSerialNumber", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_SystemRecord", System.Data.OleDb.OleDbType.Boolean, 2, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "SystemRecord", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UserComment1", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserComment1", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UserComment11", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserComment1", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UserComment2", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserComment2", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UserComment21", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserComment2", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UserComment3", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserComment3", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UserComment31", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserComment3", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UserLong1", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserLong1", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UserLong11", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserLong1", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UserLong2", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserLong2", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UserLong21", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserLong2", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UserLong3", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserLong3", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UserLong31", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserLong3", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_VoltType", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "VoltType", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_VoltType1", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "VoltType", System.Data.DataRowVersion.Original, null));
            // 
            // oleDbConnection2
            // 
            this.oleDbConnection2.ConnectionString = "Jet OLEDB:Registry Path=;User ID=Admin;Jet OLEDB:System database=;Data Source=\"C" +
                ":\\data\\TrayProgrammer\\Misc Deliverables\\TrayProgrammer.mdb\";Provider=\"Microso" +
                "ft.Jet.OLEDB.3.51\";Persist Security Info=False;Jet OLEDB:Global Partial Bulk Ops" +
                "=2;Mode=Share Deny None;Extended Properties=\";COUNTRY=0;CP=1252;LANGID=0x0409\"";
            // 
            // oleDbInsertCommand1
            // 
            this.oleDbInsertCommand1.CommandText = "INSERT INTO TBL_SensorConfigurations(EEprom_Data, CloneWarningNote, Configuration" +
                "Name, DateSaved, SystemRecord, SensorSerialNumber, UserComment1, UserComment2, U" +
                "serComment3, UserLong1, UserLong2, UserLong3, VoltType, SensorPackageSize, Senso" +
                "rPackageMaterials, ProgrammedBy, PickListName, LableText, Author) VALUES (?, ?, " +
                "?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
            this.oleDbInsertCommand1.Connection = this.oleDbConnection2;
            this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("EEprom_Data", System.Data.OleDb.OleDbType.VarBinary, 0, "EEprom_Data"));
            this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("CloneWarningNote", System.Data.OleDb.OleDbType.VarChar, 250, "CloneWarningNote"));
            this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("ConfigurationName", System.Data.OleDb.OleDbType.VarChar, 50, "ConfigurationName"));
            this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("DateSaved", System.Data.OleDb.OleDbType.DBDate, 0, "DateSaved"));
            this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("SystemRecord", System.Data.OleDb.OleDbType.Boolean, 2, "SystemRecord"));
            this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("SensorSerialNumber", System.Data.OleDb.OleDbType.Integer, 0, "SensorSerialNumber"));
            this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("UserComment1", System.Data.OleDb.OleDbType.VarChar, 50, "UserComment1"));
            this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("UserComment2", System.Data.OleDb.OleDbType.VarChar, 50, "UserComment2"));
            this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("UserComment3", System.Data.OleDb.OleDbType.VarChar, 50, "UserComment3"));
            this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("UserLong1", System.Data.OleDb.OleDbType.Integer, 0, "UserLong1"));
            this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("UserLong2", System.Data.OleDb.OleDbType.Integer, 0, "UserLong2"));
            this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("UserLong3", System.Data.OleDb.OleDbType.Integer, 0, "UserLong3"));
            this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("VoltType", System.Data.OleDb.OleDbType.VarChar, 50, "VoltType"));
            this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("SensorPackageSize", System.Data.OleDb.OleDbType.VarChar, 50, "SensorPackageSize"));
            this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("SensorPackageMaterials", System.Data.OleDb.OleDbType.VarChar, 50, "SensorPackageMaterials"));
            this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("ProgrammedBy", System.Data.OleDb.OleDbType.VarChar, 50, "ProgrammedBy"));
            this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("PickListName", System.Data.OleDb.OleDbType.VarChar, 20, "PickListName"));
            this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("LableText", System.Data.OleDb.OleDbType.VarChar, 50, "LableText"));
            this.oleDbInsertCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Author", System.Data.OleDb.OleDbType.VarChar, 50, "Author"));
            // 
            // oleDbSelectCommand1
            // 
            this.oleDbSelectCommand1.CommandText = "SELECT EEprom_Data, CloneWarningNote, ConfigurationName, DateSaved, SystemRecord," +
                " SensorSerialNumber, UserComment1, UserComment2, UserComment3, UserLong1, UserLo" +
                "ng2, UserLong3, VoltType, SensorPackageSize, SensorPackageMaterials, ProgrammedB" +
                "y, PickListName, LableText, Author FROM TBL_SensorConfigurations WHERE (Configu" +
                "rationName = ?)";
            this.oleDbSelectCommand1.Connection = this.oleDbConnection2;
            this.oleDbSelectCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("ConfigurationName", System.Data.OleDb.OleDbType.VarChar, 50, "ConfigurationName"));
            // 
            // oleDbUpdateCommand1
            // 
            this.oleDbUpdateCommand1.CommandText = @"UPDATE TBL_SensorConfigurations SET EEprom_Data = ?, CloneWarningNote = ?, ConfigurationName = ?, DateSaved = ?, SystemRecord = ?, SensorSerialNumber = ?, UserComment1 = ?, UserComment2 = ?, UserComment3 = ?, UserLong1 = ?, UserLong2 = ?, UserLong3 = ?, VoltType = ?, SensorPackageSize = ?, SensorPackageMaterials = ?, ProgrammedBy = ?, PickListName = ?, LableText = ?, Author = ? WHERE (ConfigurationName = ?) AND (Author = ? OR ? IS NULL AND Author IS NULL) AND (CloneWarningNote = ? OR ? IS NULL AND CloneWarningNote IS NULL) AND (DateSaved = ? OR ? IS NULL AND DateSaved IS NULL) AND (LableText = ? OR ? IS NULL AND LableText IS NULL) AND (PickListName = ? OR ? IS NULL AND PickListName IS NULL) AND (ProgrammedBy = ? OR ? IS NULL AND ProgrammedBy IS NULL) AND (SensorPackageMaterials = ? OR ? IS NULL AND SensorPackageMaterials IS NULL) AND (SensorPackageSize = ? OR ? IS NULL AND SensorPackageSize IS NULL) AND (SensorSerialNumber = ? OR ? IS NULL AND SensorSerialNumber IS NULL) AND (SystemRecord = ?) AND (UserComment1 = ? OR ? IS NULL AND UserComment1 IS NULL) AND (UserComment2 = ? OR ? IS NULL AND UserComment2 IS NULL) AND (UserComment3 = ? OR ? IS NULL AND UserComment3 IS NULL) AND (UserLong1 = ? OR ? IS NULL AND UserLong1 IS NULL) AND (UserLong2 = ? OR ? IS NULL AND UserLong2 IS NULL) AND (UserLong3 = ? OR ? IS NULL AND UserLong3 IS NULL) AND (VoltType = ? OR ? IS NULL AND VoltType IS NULL)";
            this.oleDbUpdateCommand1.Connection = this.oleDbConnection2;
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("EEprom_Data", System.Data.OleDb.OleDbType.VarBinary, 0, "EEprom_Data"));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("CloneWarningNote", System.Data.OleDb.OleDbType.VarChar, 250, "CloneWarningNote"));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("ConfigurationName", System.Data.OleDb.OleDbType.VarChar, 50, "ConfigurationName"));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("DateSaved", System.Data.OleDb.OleDbType.DBDate, 0, "DateSaved"));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("SystemRecord", System.Data.OleDb.OleDbType.Boolean, 2, "SystemRecord"));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("SensorSerialNumber", System.Data.OleDb.OleDbType.Integer, 0, "SensorSerialNumber"));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("UserComment1", System.Data.OleDb.OleDbType.VarChar, 50, "UserComment1"));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("UserComment2", System.Data.OleDb.OleDbType.VarChar, 50, "UserComment2"));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("UserComment3", System.Data.OleDb.OleDbType.VarChar, 50, "UserComment3"));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("UserLong1", System.Data.OleDb.OleDbType.Integer, 0, "UserLong1"));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("UserLong2", System.Data.OleDb.OleDbType.Integer, 0, "UserLong2"));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("UserLong3", System.Data.OleDb.OleDbType.Integer, 0, "UserLong3"));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("VoltType", System.Data.OleDb.OleDbType.VarChar, 50, "VoltType"));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("SensorPackageSize", System.Data.OleDb.OleDbType.VarChar, 50, "SensorPackageSize"));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("SensorPackageMaterials", System.Data.OleDb.OleDbType.VarChar, 50, "SensorPackageMaterials"));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("ProgrammedBy", System.Data.OleDb.OleDbType.VarChar, 50, "ProgrammedBy"));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("PickListName", System.Data.OleDb.OleDbType.VarChar, 20, "PickListName"));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("LableText", System.Data.OleDb.OleDbType.VarChar, 50, "LableText"));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Author", System.Data.OleDb.OleDbType.VarChar, 50, "Author"));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_ConfigurationName", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ConfigurationName", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Author", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Author", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Author1", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Author", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_CloneWarningNote", System.Data.OleDb.OleDbType.VarChar, 250, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "CloneWarningNote", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_CloneWarningNote1", System.Data.OleDb.OleDbType.VarChar, 250, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "CloneWarningNote", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_DateSaved", System.Data.OleDb.OleDbType.DBDate, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DateSaved", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_DateSaved1", System.Data.OleDb.OleDbType.DBDate, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DateSaved", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_LableText", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LableText", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_LableText1", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LableText", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_PickListName", System.Data.OleDb.OleDbType.VarChar, 20, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PickListName", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_PickListName1", System.Data.OleDb.OleDbType.VarChar, 20, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "PickListName", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_ProgrammedBy", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ProgrammedBy", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_ProgrammedBy1", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ProgrammedBy", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_SensorPackageMaterials", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "SensorPackageMaterials", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_SensorPackageMaterials1", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "SensorPackageMaterials", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_SensorPackageSize", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "SensorPackageSize", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_SensorPackageSize1", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "SensorPackageSize", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_SensorSerialNumber", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "SensorSerialNumber", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_SensorSerialNumber1", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "SensorSerialNumber", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_SystemRecord", System.Data.OleDb.OleDbType.Boolean, 2, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "SystemRecord", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UserComment1", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserComment1", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UserComment11", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserComment1", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UserComment2", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserComment2", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UserComment21", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserComment2", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UserComment3", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserComment3", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UserComment31", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserComment3", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UserLong1", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserLong1", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UserLong11", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserLong1", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UserLong2", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserLong2", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UserLong21", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserLong2", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UserLong3", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserLong3", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_UserLong31", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "UserLong3", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_VoltType", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "VoltType", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_VoltType1", System.Data.OleDb.OleDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "VoltType", System.Data.DataRowVersion.Original, null));
            // 
            // dsUCDatabaseTrayProgrammer1
            // 
            this.dsUCDatabaseTrayProgrammer1.DataSetName = "dsUCDatabaseTrayProgrammer";
            this.dsUCDatabaseTrayProgrammer1.Locale = new System.Globalization.CultureInfo("en-US");
            // 
            // dsSensorConfigurations1
            // 
            this.dsSensorConfigurations1.DataSetName = "dsSensorConfigurations";
            this.dsSensorConfigurations1.Locale = new System.Globalization.CultureInfo("en-US");
            // 
            // oleDbDataAdapterModelData
            // 
            this.oleDbDataAdapterModelData.DeleteCommand = this.oleDbDeleteCommand2;
            this.oleDbDataAdapterModelData.InsertCommand = this.oleDbInsertCommand2;
            this.oleDbDataAdapterModelData.SelectCommand = this.oleDbSelectCommand2;
            this.oleDbDataAdapterModelData.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "TBL_Configurations", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("Configuration", "Configuration"),
                        new System.Data.Common.DataColumnMapping("EEprom_String", "EEprom_String"),
                        new System.Data.Common.DataColumnMapping("VoltType", "VoltType"),
                        new System.Data.Common.DataColumnMapping("Autokey", "Autokey")})});
            this.oleDbDataAdapterModelData.UpdateCommand = this.oleDbUpdateCommand2;
            // 
            // oleDbDeleteCommand2
            // 
            this.oleDbDeleteCommand2.CommandText = "DELETE FROM TBL_Configurations WHERE (Autokey = ?) AND (Configuration = ? OR ? IS" +
                " NULL AND Configuration IS NULL) AND (VoltType = ? OR ? IS NULL AND VoltType IS" +
                " NULL)";
            this.oleDbDeleteCommand2.Connection = this.oleDbConnection3;
            this.oleDbDeleteCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Autokey", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Autokey", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Configuration", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Configuration", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Configuration1", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Configuration", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_VoltType", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "VoltType", System.Data.DataRowVersion.Original, null));
            this.oleDbDeleteCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_VoltType1", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "VoltType", System.Data.DataRowVersion.Original, null));
            // 
            // oleDbConnection3
            // 
            this.oleDbConnection3.ConnectionString = "Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Registry Path=;Jet OLEDB:Database L" +
                "ocking Mode=0;Data Source=\"C:\\data\\TrayProgrammer\\Misc Deliverables\\ModelData.mdb" +
                "\";Jet OLEDB:Engine Type=4;Provider=\"Microsoft.Jet.OLEDB.4.0\";Jet OLEDB:System da" +
                "tabase=;Jet OLEDB:SFP=False;persist security info=False;Extended Properties=;Mode=" +
                "Share Deny None;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Create System Database=" +
                "False;Jet OLEDB:Don\'t Copy Locale on Compact=False;Jet OLEDB:Compact Without Repli" +
                "ca Repair=False;User ID=Admin;Jet OLEDB:Global Bulk Transactions=1";
            // 
            // oleDbInsertCommand2
            // 
            this.oleDbInsertCommand2.CommandText = "INSERT INTO TBL_Configurations(Configuration, EEprom_String, VoltType) VALUES (?" +
                ", ?, ?)";
            this.oleDbInsertCommand2.Connection = this.oleDbConnection3;
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Configuration", System.Data.OleDb.OleDbType.VarWChar, 50, "Configuration"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("EEprom_String", System.Data.OleDb.OleDbType.VarWChar, 0, "EEprom_String"));
            this.oleDbInsertCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("VoltType", System.Data.OleDb.OleDbType.VarWChar, 50, "VoltType"));
            // 
            // oleDbSelectCommand2
            // 
            this.oleDbSelectCommand2.CommandText = "SELECT Configuration, EEprom_String, VoltType, Autokey FROM TBL_Configurations";
            this.oleDbSelectCommand2.Connection = this.oleDbConnection3;
            // 
            // oleDbUpdateCommand2
            // 
            this.oleDbUpdateCommand2.CommandText = "UPDATE TBL_Configurations SET Configuration = ?, EEprom_String = ?, VoltType = ?" +
                " WHERE (Autokey = ?) AND (Configuration = ? OR ? IS NULL AND Configuration IS NU" +
                "LL) AND (VoltType = ? OR ? IS NULL AND VoltType IS NULL)";
            this.oleDbUpdateCommand2.Connection = this.oleDbConnection3;
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Configuration", System.Data.OleDb.OleDbType.VarWChar, 50, "Configuration"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("EEprom_String", System.Data.OleDb.OleDbType.VarWChar, 0, "EEprom_String"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("VoltType", System.Data.OleDb.OleDbType.VarWChar, 50, "VoltType"));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Autokey", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Autokey", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Configuration", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Configuration", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Configuration1", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Configuration", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_VoltType", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "VoltType", System.Data.DataRowVersion.Original, null));
            this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_VoltType1", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "VoltType", System.Data.DataRowVersion.Original, null));
            // 
            // dsModelData1
            // 
            this.dsModelData1.DataSetName = "dsModelData";
            this.dsModelData1.Locale = new System.Globalization.CultureInfo("en-US");
            // 
            // ucDatabase
            // 
            this.Controls.Add(this.panelMaintenance);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpProvider1.SetHelpKeyword(this, "Database");
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.Name = "ucDatabase";
            this.helpProvider1.SetShowHelp(this, true);
            this.Size = new System.Drawing.Size(608, 376);
            this.panelMaintenance.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.groupBoxExport.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBoxImport.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsUCDatabaseTrayProgrammer1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSensorConfigurations1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsModelData1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        #region Control Events

        /// <summary>
        /// Reloads the left list box for the newly chosen pick list. Buttons that need a left
        /// selection are disabled, because the reload drops that selection.
        /// </summary>
        private void comboBoxLeft_SelectedIndexChanged(object sender, System.EventArgs e)
        {
			ComboBox thisBox = (ComboBox) sender;

			buttonCopyAsLeft.Enabled = false;
            buttonCopyAsRight.Enabled = false;
            buttonMoveRight.Enabled = false;

			// Runs before the comparison below, so the left list always shows the chosen pick list
			// even when both sides name the same list.
			UpdateListbox(listBoxLeft, thisBox.Text);

			// Moving between identical lists would change nothing, so both move buttons stay off
			// while the two combos show the same name.
			if (thisBox.Text == comboBoxRight.Text)
			{
				buttonMoveLeft.Enabled = false;
				buttonMoveRight.Enabled = false;
			}
        }
        
        /// <summary>
        /// Reads comboBoxRight directly instead of casting sender, because
        /// buttonCreateNewList_Click reaches this handler through comboBoxRight_Leave with the
        /// button as sender.
        /// </summary>
        private void comboBoxRight_SelectedIndexChanged(object sender, System.EventArgs e)
        {
			ComboBox thisBox = comboBoxRight;

			buttonMoveLeft.Enabled = false;

			// A typed name with no records yet gives an empty list box; it stays that way until a
			// record is moved or copied under that name.
			UpdateListbox(listBoxRight, thisBox.Text);

			if (thisBox.Text == comboBoxLeft.Text)
			{
				buttonMoveLeft.Enabled = false;
				buttonMoveRight.Enabled = false;
			}

			// automatically update customer sensor itmes 
			if(m_NewPickListItem)
			{
				// The flag is cleared before UpdatePicklists runs, because rebuilding the right
				// combo can raise this handler again and would otherwise repeat the refresh.
				m_NewPickListItem = false;
				UpdatePicklists(EListFlag.Right);
			}
		}

		/// <summary>
		/// Treats leaving the editable right combo like a selection change, so a typed name loads
		/// its list box at once.
		/// </summary>
		private void comboBoxRight_Leave(object sender, System.EventArgs e)
		{
			comboBoxRight_SelectedIndexChanged(sender, e);
			// FindString matches by prefix and returns -1 only when no left item starts with the
			// text. A typed name that begins an existing left entry therefore does not set the
			// flag.
			if(comboBoxLeft.FindString(comboBoxRight.Text)<0)
			{
				m_NewPickListItem = true;
			}
		}

		/// <summary>
		/// Copy-as needs only a selection, but move also needs the two combos to differ. Delete is
		/// allowed only for items whose State (SystemRecord) is false.
		/// </summary>
		private void listBoxLeft_SelectedIndexChanged(object sender, System.EventArgs e)
        {
			ListBox thisBox = (ListBox) sender;
			if (comboBoxLeft.Text != comboBoxRight.Text)
			{
				buttonMoveRight.Enabled = (thisBox.SelectedIndex >= 0);
			}
            buttonCopyAsRight.Enabled = (thisBox.SelectedIndex >= 0);

			if(thisBox.SelectedIndex >= 0)
			{
				ListBoxItem item = (ListBoxItem)thisBox.Items[thisBox.SelectedIndex];
				buttonDeleteLeft.Enabled = !item.State;
			}
        }
        
        /// <summary>
        /// Mirror of the left handler: enables the buttons that act on a right-hand selection.
        /// </summary>
        private void listBoxRight_SelectedIndexChanged(object sender, System.EventArgs e)
        {
			ListBox thisBox = (ListBox) sender;
			if (comboBoxLeft.Text != comboBoxRight.Text)
			{
				buttonMoveLeft.Enabled = (thisBox.SelectedIndex >= 0);
			}
            buttonCopyAsLeft.Enabled = (thisBox.SelectedIndex >= 0);

			if(thisBox.SelectedIndex >= 0)
			{
				ListBoxItem item = (ListBoxItem)listBoxRight.Items[listBoxRight.SelectedIndex];
				buttonDeleteRight.Enabled = !item.State;
			}
        }
        
        /// <summary>
        /// MoveItem takes (target list name, destination, source), so this moves the left selection
        /// into the right combo's pick list.
        /// </summary>
        private void buttonMoveRight_Click(object sender, System.EventArgs e)
        {
			MoveItem(comboBoxRight.Text, listBoxRight, listBoxLeft);
			// Once a record carries a newly typed list name, the name exists in the database, and
			// the right combo is rebuilt to include it.
			if (m_NewPickListItem)
			{
				m_NewPickListItem = false;
				UpdatePicklists(EListFlag.Right);
			}
        }

        /// <summary>
        /// Moves the right selection into the pick list named in the left combo.
        /// </summary>
        private void buttonMoveLeft_Click(object sender, System.EventArgs e)
        {
			MoveItem(comboBoxLeft.Text, listBoxLeft, listBoxRight);
        }

        private void buttonImport_Click(object sender, System.EventArgs e)
        {
            // Import and export share the .ipxsc extension and the file layout written by
            // Exportfile.
            openFileDialog1.Filter = "Sensor DB Configurations (*.ipxsc)|*.ipxsc|All Files (*.*)|*.*";
            openFileDialog1.DefaultExt = ".ipxsc";
            openFileDialog1.FileName = "SensorConfigurations.ipxsc";
            openFileDialog1.RestoreDirectory = true ;

            DialogResult result =  openFileDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                ImportFile(openFileDialog1.FileName);
            }
        }
        
        /// <summary>
        /// Exportfile chooses between all records and the default pick list from the radio buttons,
        /// not from this dialog.
        /// </summary>
        private void buttonExport_Click(object sender, System.EventArgs e)
        {
            saveFileDialog1.Filter = "Sensor DB Configurations (*.ipxsc)|*.ipxsc|All Files (*.*)|*.*";
            saveFileDialog1.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            saveFileDialog1.DefaultExt = ".ipxsc";
            saveFileDialog1.FileName = "SensorConfigurations.ipxsc";
            saveFileDialog1.RestoreDirectory = true;
            DialogResult result = saveFileDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                Exportfile(saveFileDialog1.FileName);
            }
        }

        /// <summary>
        /// Saves a copy of TPRow under a new name chosen in FormSensorData. The form gets the names
        /// in listBox and is pre-filled from TPRow, with null text shown as "" and null numbers as
        /// 0.
        /// </summary>
        private void DatabaseSaveAs(ListBox listBox, string pickList, dsUCDatabaseTrayProgrammer.TBL_SensorConfigurationsRow TPRow)
        {
            ComboBox configurationNames = new ComboBox();
			for (int i=0; i<listBox.Items.Count; i++)
			{
				configurationNames.Items.Add(listBox.Items[i].ToString());
			}

			FormSensorData formSensorData = new FormSensorData(configurationNames);
            formSensorData.ConfigName = TPRow.ConfigurationName;
            formSensorData.ProgrammedBy = TPRow.IsProgrammedByNull()?"":TPRow.ProgrammedBy;
            formSensorData.SerialNumber = TPRow.IsSensorSerialNumberNull() ? "" : TPRow.SensorSerialNumber.ToString();
            formSensorData.Comment1 = TPRow.IsUserComment1Null() ? "" : TPRow.UserComment1;
            formSensorData.Comment2 = TPRow.IsUserComment2Null() ? "" : TPRow.UserComment2;
            formSensorData.Comment3 = TPRow.IsUserComment3Null() ? "" : TPRow.UserComment3;
            formSensorData.Numeric1 = TPRow.IsUserLong1Null() ? 0 : TPRow.UserLong1;
            formSensorData.Numeric2 = TPRow.IsUserLong2Null() ? 0 : TPRow.UserLong2;
            formSensorData.Numeric3 = TPRow.IsUserLong3Null() ? 0 : TPRow.UserLong3;
            formSensorData.LabelText = TPRow.IsLableTextNull() ? "" : TPRow.LableText;

            DialogResult result = formSensorData.ShowDialog();
            // Processes queued window messages, such as repaints left by the closed dialog, before
            // the insert runs.
            Application.DoEvents();

            if (result == DialogResult.OK)
			{
				// The new row keeps the source's EEPROM bytes, volt type, serial number, author
				// and programmed-by. Its name and user fields come from the form.
				dsUCDatabaseTrayProgrammer.TBL_SensorConfigurationsRow row = dsUCDatabaseTrayProgrammer1.TBL_SensorConfigurations.NewTBL_SensorConfigurationsRow();
				row.DateSaved = DateTime.Now;
				// SystemRecord is false, so the copy can always be deleted with the delete
				// buttons.
				row.SystemRecord = false;
				// An empty target pick list becomes "New"; for example, pickList "" stores "New".
				row.PickListName = (pickList.Length > 0)?(pickList):("New");
                row.VoltType = TPRow.IsVoltTypeNull() ? "" : TPRow.VoltType;
                if (!TPRow.IsSensorSerialNumberNull())
				{
					row.SensorSerialNumber = TPRow.SensorSerialNumber;
				}
				row.EEprom_Data = TPRow.EEprom_Data;
				if (!TPRow.IsAuthorNull())
				{
					row.Author = TPRow.Author;
				}
				if (!TPRow.IsProgrammedByNull())
				{
					row.ProgrammedBy = TPRow.ProgrammedBy;
				}
				row.ConfigurationName = formSensorData.ConfigName;
				row.UserComment1 = formSensorData.Comment1;
				row.UserComment2 = formSensorData.Comment2;
				row.UserComment3 = formSensorData.Comment3;
				row.UserLong1	 = formSensorData.Numeric1;
				row.UserLong2	 = formSensorData.Numeric2;
				row.UserLong3	 = formSensorData.Numeric3;
				row.LableText	 = formSensorData.LabelText;
				try
				{
					dsUCDatabaseTrayProgrammer1.TBL_SensorConfigurations.Rows.Add(row);
					// Update sends the added row through the adapter's insert command on
					// oleDbConnection1. Any exception here is caught, so the caller refreshes the
					// combos either way.
					oleDbDataAdapterTP.Update(dsUCDatabaseTrayProgrammer1);
				}
				catch{}
            }
            formSensorData.Dispose();
        }

        /// <summary>
        /// Copies the right-hand selection into the list chosen in the left combo. The method
        /// returns early unless both a right item and a left combo index are selected.
        /// </summary>
        private void buttonCopyAsLeft_Click(object sender, System.EventArgs e)
        {
			if (listBoxRight.SelectedIndex == -1 || comboBoxLeft.SelectedIndex == -1)
				return;

			string oldConfigName = listBoxRight.Items[listBoxRight.SelectedIndex].ToString();
			string pickList = comboBoxLeft.Items[comboBoxLeft.SelectedIndex].ToString();

			// Fill with this parameter loads only the matching row into the shared dataset.
			// FindByConfigurationName then looks it up by name.
			oleDbDataAdapterTP.SelectCommand.Parameters["ConfigurationName"].Value = oldConfigName;

			oleDbDataAdapterTP.Fill(dsUCDatabaseTrayProgrammer1);
			dsUCDatabaseTrayProgrammer.TBL_SensorConfigurationsRow TPRow = dsUCDatabaseTrayProgrammer1.TBL_SensorConfigurations.FindByConfigurationName(oldConfigName);
			if (TPRow != null)
			{
				DatabaseSaveAs(listBoxRight,pickList, TPRow);			
				// Only the left combo is rebuilt, because the copy went into the left combo's pick
				// list.
				UpdatePicklists(EListFlag.Left);
			}

        }

        /// <summary>
        /// comboBoxRight is editable, so a typed name that is not an item has SelectedIndex -1. In
        /// that case this method returns without copying.
        /// </summary>
        private void buttonCopyAsRight_Click(object sender, System.EventArgs e)
        {
			if (listBoxLeft.SelectedIndex == -1 || comboBoxRight.SelectedIndex == -1)
				return;

			string oldConfigName = listBoxLeft.Items[listBoxLeft.SelectedIndex].ToString();
			string pickList = comboBoxRight.Items[comboBoxRight.SelectedIndex].ToString();

            oleDbDataAdapterTP.SelectCommand.Parameters["ConfigurationName"].Value = oldConfigName;

			oleDbDataAdapterTP.Fill(dsUCDatabaseTrayProgrammer1);
			dsUCDatabaseTrayProgrammer.TBL_SensorConfigurationsRow TPRow = dsUCDatabaseTrayProgrammer1.TBL_SensorConfigurations.FindByConfigurationName(oldConfigName);
			if (TPRow != null)
			{
				DatabaseSaveAs(listBoxLeft,pickList, TPRow);
				UpdatePicklists(EListFlag.Right);
			}
		}
		/// <summary>
		/// The form gets comboBoxLeft to see existing list names. The new name is put in the right
		/// combo, and leaving the combo is simulated so the name is flagged as new and its empty
		/// list is shown.
		/// </summary>
		private void buttonCreateNewList_Click(object sender, System.EventArgs e)
		{
			Form_NewCustomerSensorList newForm = new Form_NewCustomerSensorList(comboBoxLeft);
			if(DialogResult.OK == newForm.ShowDialog())
			{
				comboBoxRight.Text = newForm.Listname;
				comboBoxRight_Leave(sender,e);
			}
			newForm.Dispose();
		}

		/// <summary>
		/// Loads the named row, marks it deleted, and lets the adapter run its delete command. That
		/// command matches the row on all original column values, not just its name.
		/// </summary>
		private void DeleteDatabaseRowItem(string configName)
		{
			oleDbDataAdapterTP.SelectCommand.Parameters["ConfigurationName"].Value = configName;

			oleDbDataAdapterTP.Fill(dsUCDatabaseTrayProgrammer1);
			dsUCDatabaseTrayProgrammer.TBL_SensorConfigurationsRow TPRow = dsUCDatabaseTrayProgrammer1.TBL_SensorConfigurations.FindByConfigurationName(configName);
			if (TPRow != null)
			{
				TPRow.Delete();
				// The combos are rebuilt only when at least one row was removed, because a deleted
				// record can remove a pick list name entirely.
				if(oleDbDataAdapterTP.Update(dsUCDatabaseTrayProgrammer1)>0)
				{
					UpdatePicklists(EListFlag.Both);
				}
			}
		}

		/// <summary>
		/// The delete button is enabled only for non-system items, as set in
		/// listBoxLeft_SelectedIndexChanged.
		/// </summary>
		private void buttonDeleteLeft_Click(object sender, System.EventArgs e)
		{
			if (listBoxLeft.SelectedIndex == -1)
				return;

			string oldConfigName = listBoxLeft.Items[listBoxLeft.SelectedIndex].ToString();
			DeleteDatabaseRowItem(oldConfigName);
        
		}

		/// <summary>
		/// Right-hand counterpart of buttonDeleteLeft_Click.
		/// </summary>
		private void buttonDeleteRight_Click(object sender, System.EventArgs e)
		{
			if (listBoxRight.SelectedIndex == -1)
				return;

			string oldConfigName = listBoxRight.Items[listBoxRight.SelectedIndex].ToString();
			DeleteDatabaseRowItem(oldConfigName);
		}
        #endregion

        #region Public methods

        /// <summary>
        /// Loads a stored configuration into sp.Sensor. It returns false when the name is missing
        /// or any step throws.
        /// </summary>
        public bool DbToSensor(string ConfigName, BriroMexPort.SensorPort sp)
        {
            string cloneWarningNote = "";
            bool success = false;

            MemoryStream ms = null;
            try
            {
                ms = new MemoryStream();
                if (DbToSensor(ConfigName, ms, ref cloneWarningNote))
                {
					BriroMex.Sensor sensor = new BriroMex.Sensor(null, 0);

					// DeserializeSensor is tried first. When it returns false, the same bytes are
					// read again with BinaryFormatter.
					success = sensor.DeserializeSensor(ms);
					if(!success)
					{
						// failed to deserialize with new package - try old that must be used with TP23
						sensor.Dispose();
						sensor = null;
						// The first attempt moved the stream position, so it is reset to the start
						// before the second read.
						ms.Seek(0, SeekOrigin.Begin );		// move back to beginning of stream

						IFormatter formatter = new BinaryFormatter();
						sensor = (BriroMex.Sensor)formatter.Deserialize(ms) ;
						success = true;
					}
					sensor.Dump("ImportFromDatabase:" + ConfigName);
					// sp.Sensor is assigned only after one of the two deserializations produced a
					// sensor.
					sp.Sensor = sensor;
                }
				ms.Close();
            }
            catch (System.Exception)
            {
            }

            return success;
        }

        /// <summary>
        /// Copies the EEprom_Data column of the named record into ms and passes back its
        /// CloneWarningNote. It returns false when no record has that name.
        /// </summary>
        public bool DbToSensor(string ConfigName, MemoryStream ms, ref string CloneException)
        {
			bool success = false;

			oleDbCommandGetConfiguration.Parameters["ConfigurationName"].Value = ConfigName;

			// Needs the connection the constructor opened; this call is not inside the try below.
			OleDbDataReader _reader = oleDbCommandGetConfiguration.ExecuteReader();

			if(_reader.Read())
			{
				BinaryWriter bwrite = null;

                try
                { 
                    // Reads in 100-byte blocks. For 250 bytes, the reads return 100, 100 and then
                    // 50; the loop writes the two full blocks, and the line after it writes 50.
                    int BUFSIZE = 100;
					byte[] outbyte = new byte[BUFSIZE];
					long bytesRead;
					long fldOffset = 0;


					// bwrite is not closed afterwards; closing a BinaryWriter closes its stream,
					// which would leave ms unusable for the caller.
					bwrite = new BinaryWriter(ms);

					fldOffset = 0;
					// With a null buffer, GetBytes returns the field length without copying; the
					// result is not used.
					_reader.GetBytes(0, fldOffset, null, 0, BUFSIZE);	// get actual byte field length
					bytesRead = _reader.GetBytes(0, fldOffset, outbyte, 0, BUFSIZE);	// get first block
					while(bytesRead == BUFSIZE)
					{
						bwrite.Write(outbyte);
						bwrite.Flush();
						fldOffset += BUFSIZE;

						bytesRead = _reader.GetBytes(0, fldOffset, outbyte, 0, BUFSIZE);	// get next block
					}
					// For a length that is an exact multiple of 100, such as 200, the last read
					// returns 0 and this writes nothing.
					bwrite.Write(outbyte, 0, (int) bytesRead);
					bwrite.Flush();

					CloneException = _reader["CloneWarningNote"].ToString();

					success = true;
				}
                catch (SerializationException e)
                {
                    MessageBox.Show("Failed to deserialize. Reason: " + e.Message, "Error");
                    throw;
                }
                finally
                {
                    // Runs on every path through the try, so the caller always reads ms from
                    // position 0.
                    ms.Seek(0, SeekOrigin.Begin);
                }
            }
            _reader.Close();
            return success;
        }

		/// <summary>
		/// Serializes the sensor to memory and hands the bytes to the overload below. It returns
		/// false if SerializeSensor fails or anything throws.
		/// </summary>
		public bool SensorToDb(string ConfigName, bool NewEntry, FormSensorData formDB, BriroMex.Sensor sensor)
		{
			bool success = false; 
			MemoryStream ms = null;

			sensor.Dump("ExportToDatabase:" + ConfigName);

			try
			{
				ms = new MemoryStream();
				// we want to use the  IPX serialization if possible
				if(sensor.SerializeSensor(ms))
				{
					// memory stream is populated
					success = SensorToDb(ConfigName, NewEntry, formDB, sensor, ms);
				}

				ms.Close();

			}
			catch(System.Exception)
			{
			}

			return success;
		}

        /// <summary>
        /// With NewEntry true, inserts a complete row. Otherwise, it reloads the existing row named
        /// ConfigName and replaces only its EEPROM bytes, date, volt type and serial number.
        /// </summary>
        public bool SensorToDb(string ConfigName, bool NewEntry, FormSensorData formDB, BriroMex.Sensor sensor, MemoryStream ms)
        {
            bool success = false;

			if(NewEntry)
			{
				try
				{
					dsUCDatabaseTrayProgrammer.TBL_SensorConfigurationsRow row = dsUCDatabaseTrayProgrammer1.TBL_SensorConfigurations.NewTBL_SensorConfigurationsRow();
					// The new row's name comes from formDB.ConfigName, not from ConfigName.
					row.ConfigurationName	        = formDB.ConfigName;
					row.DateSaved		        = DateTime.Now;
					row.SystemRecord	        = false;
					// New records go into the registry default pick list, and their author is the
					// one resolved in the constructor.
					row.PickListName	        = m_PicklistName;
					row.VoltType 		        = sensor.VoltageType;
					row.SensorSerialNumber = (int) sensor.SerialNumber;
					row.EEprom_Data		    = ms.ToArray();
					row.UserComment1	        = formDB.Comment1;
					row.UserComment2	        = formDB.Comment2;
					row.UserComment3	        = formDB.Comment3;
					row.UserLong1		        = formDB.Numeric1;
					row.UserLong2		        = formDB.Numeric2;
					row.UserLong3		        = formDB.Numeric3;
					row.Author		        = m_Author;
					row.ProgrammedBy            = formDB.ProgrammedBy;
					row.LableText		        = formDB.LabelText;
					// An empty clone note leaves CloneWarningNote null instead of storing "".
					if(sensor.CloneException.Length > 0)
					{
						row.CloneWarningNote = sensor.CloneException;
					}
					dsUCDatabaseTrayProgrammer1.TBL_SensorConfigurations.Rows.Add(row);
					int upd = oleDbDataAdapterTP.Update(dsUCDatabaseTrayProgrammer1);
					// Update returns the number of rows written; 0 means nothing was saved.
					success = (upd==0)?(false):(true);
				}
				catch (OleDbException) 
				{
				}
			}
			else
			{
				try
				{
					oleDbDataAdapterTP.SelectCommand.Parameters["ConfigurationName"].Value = ConfigName;

					oleDbDataAdapterTP.Fill(dsUCDatabaseTrayProgrammer1);
					dsUCDatabaseTrayProgrammer.TBL_SensorConfigurationsRow row = dsUCDatabaseTrayProgrammer1.TBL_SensorConfigurations.FindByConfigurationName(ConfigName);
					// A name not found in the database leaves success false without inserting.
					if(row != null)
					{
						row.EEprom_Data		= ms.ToArray();
						row.DateSaved		= DateTime.Now;
						row.VoltType 		= sensor.VoltageType;
						row.SensorSerialNumber 	= (int) sensor.SerialNumber;
						int upd = oleDbDataAdapterTP.Update(dsUCDatabaseTrayProgrammer1);
						success = (upd==0)?(false):(true);
					}
				}
				catch (OleDbException) 
				{
				}
			}

        	return success;
        }

		/// <summary>
		/// Returns the typed row for ConfigName, or null when there is no match or the query throws
		/// an OleDbException. The row belongs to the shared dataset, so a later Fill can change it.
		/// </summary>
		public dsUCDatabaseTrayProgrammer.TBL_SensorConfigurationsRow DbData(string ConfigName)
		{
			dsUCDatabaseTrayProgrammer.TBL_SensorConfigurationsRow row = null;
			try
			{
				oleDbDataAdapterTP.SelectCommand.Parameters["ConfigurationName"].Value = ConfigName;
				oleDbDataAdapterTP.Fill(dsUCDatabaseTrayProgrammer1);
				row = dsUCDatabaseTrayProgrammer1.TBL_SensorConfigurations.FindByConfigurationName(ConfigName);
			}
			catch (OleDbException) 
			{
			}

			return row;
		}
        #endregion

        #region private methods
        /// <summary>
        /// Writes a header, then the records. The header is: Int32 version 1, Int32 item count,
        /// Int32 field count, each field's type name, and each field's column name.
        /// </summary>
        private void Exportfile(string Filename)
        {
            Cursor saveCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            FileStream fs = null;
            BinaryWriter bwrite = null;

            int BUFSIZE = 100;
            byte[] outbyte = new byte[BUFSIZE];
            long bytesRead;
            long fldOffset = 0;
            StatusText("Saving data...");

            try
            {
                fs = new FileStream(Filename, FileMode.Create, FileAccess.Write, FileShare.None);
                bwrite = new BinaryWriter(fs);
                OleDbDataReader _reader;
                // "All data" exports every record; otherwise only records in the default pick list
                // (m_PicklistName) are exported.
                if (radioButtonAllData.Checked)
                {
                    _reader = oleDbCommandAll.ExecuteReader();
                }
                else
                {
                    oleDbCommandAllOfPicklist.Parameters["PickListName"].Value = m_PicklistName;
                    _reader = oleDbCommandAllOfPicklist.ExecuteReader();
                }
            
                long itemsFilePos = 0;
                int itemCount = 0;
                int fieldCount = _reader.FieldCount;
                int exportVersion = 1;
                bwrite.Write(exportVersion);
                bwrite.Flush();
                // The count is first written as 0 and patched at the end. Because the version
                // takes 4 bytes, itemsFilePos is 4.
                itemsFilePos = fs.Position;		// restore here to rewrite item count
                bwrite.Write(itemCount);
                bwrite.Write(fieldCount);
                for (int fieldNumber = 0; fieldNumber < fieldCount; fieldNumber++)
                {
                    bwrite.Write(_reader.GetDataTypeName(fieldNumber));
                }
                for (int fieldNumber = 0; fieldNumber < fieldCount; fieldNumber++)
                {
                    bwrite.Write(_reader.GetName(fieldNumber));
                }
                while (_reader.Read())
                {
                    itemCount++;
                    StatusText("Export record " + itemCount);
                    for (int fieldNumber = 0; fieldNumber < _reader.FieldCount; fieldNumber++)
                    {
                        // A non-null field is written as its Int32 index followed by its value; a
                        // null field is written as the negated index alone.
                        if (false == _reader.IsDBNull(fieldNumber))
                        {
                            bwrite.Write(fieldNumber);
                            string dbField = _reader.GetDataTypeName(fieldNumber) ;
                            if (dbField == "DBTYPE_I4")
                            {
                                bwrite.Write(_reader.GetInt32(fieldNumber));
                            }
                            else if (dbField == "DBTYPE_BOOL")
                            {
                                bwrite.Write(_reader.GetBoolean(fieldNumber));
                            }
                            else if (dbField == "DBTYPE_DATE")
                            {
                                // Dates are stored as short-date text in the current culture, not
                                // as binary values.
                                string date = _reader.GetDateTime(fieldNumber).ToString("d") ;
                                bwrite.Write(date);
                            }
                            else if (dbField == "DBTYPE_WVARCHAR")
                            {
                                // BinaryWriter writes strings with a length prefix, which
                                // ImportFile reads back with ReadString.
                                bwrite.Write(_reader.GetString(fieldNumber));
                            }
                            else if(dbField == "DBTYPE_LONGVARBINARY")
                            {
                                fldOffset = 0;
                                // With a null buffer, GetBytes returns the field length. That
                                // length is written as an Int64 so the importer knows how many
                                // bytes follow.
                                long bytesToRead = _reader.GetBytes(fieldNumber, fldOffset, null, 0, BUFSIZE);
                                bwrite.Write(bytesToRead);
                                bytesRead = _reader.GetBytes(fieldNumber, fldOffset, outbyte, 0, BUFSIZE);
                                // The same 100-byte chunking as DbToSensor. For example, 230 bytes
                                // is written as 100, 100, then 30.
                                while (bytesRead == BUFSIZE)
                                {
                                    bwrite.Write(outbyte);
                                    bwrite.Flush();
                                    fldOffset += BUFSIZE;
                                    bytesRead = _reader.GetBytes(fieldNumber, fldOffset, outbyte, 0, BUFSIZE);
                                }
                                if (bytesRead > 0)
                                {
                                    bwrite.Write(outbyte, 0, (int)bytesRead);
                                }
                                bwrite.Flush();
                            }
                        }
                        else
                        {
                            bwrite.Write(-fieldNumber);
                        }
                    }
                }
                _reader.Close();
                // Seek returns the new position; the count is written only when the seek landed on
                // the saved offset.
                if (itemsFilePos == fs.Seek(itemsFilePos, SeekOrigin.Begin))
                {
                    // Overwrites the four zero bytes written at itemsFilePos with the real record
                    // count.
                    bwrite.Write(itemCount);	// need to overwrite with actual count
                }
                StatusText("Item(s) Saved");

            }
            catch (SerializationException)
            {
                StatusText("Save data failed.");
            }
            catch (IOException)
            {
                StatusText("Save data failed.");
            }
            catch (UnauthorizedAccessException)
            {
                StatusText("Save data failed.");
            }
            finally
            {
                // Runs even when the export throws, so the file handle is released. Exception
                // types other than the three caught here still leave this method.
                if (bwrite != null)
                {
                    bwrite.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
            }
            Cursor.Current = saveCursor;
        }

        /// <summary>
        /// Reads the format written by Exportfile and inserts each record with oleDbCommandInsert.
        /// The control is disabled while this runs.
        /// </summary>
        private void ImportFile(string Filename)
        {
            this.Enabled = false;
            Cursor saveCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            FileStream fs = null;
            BinaryReader bread = null;
            StatusText("Loading data...");

            try
            {
                fs = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.None);
                bread = new BinaryReader(fs);

                int counter = 0;
                int itemCount = 0;
                int fieldCount = 0;
                ArrayList fieldNames = new ArrayList();
                ArrayList fieldTypes = new ArrayList();
                // The version number is read only to move past it.
                bread.ReadInt32();		// file version
                itemCount = bread.ReadInt32();
                fieldCount = bread.ReadInt32();
                for (int fieldNumber = 0; fieldNumber < fieldCount; fieldNumber++)
                {
                    fieldTypes.Add(bread.ReadString());
                }
                for (int fieldNumber = 0; fieldNumber < fieldCount; fieldNumber++)
                {
                    fieldNames.Add(bread.ReadString());
                }
                for (counter = 0; counter < itemCount; counter++)
                {
                    // Status is updated every 20 records; for example, at counters 0, 20 and 40.
                    if (0 == (counter % 20))
                    {
                        StatusText(string.Format("Importing record {0} of {1}", counter, itemCount));
                    }
                    // Every insert parameter is reset to a default by its OleDb type before each
                    // record. Fields absent or null in the file then get 0, false, the current
                    // time, "" (or "unknown" for Author) or null, never the previous record's
                    // value.
                    for (int pidx = 0; pidx < oleDbCommandInsert.Parameters.Count; pidx++)
                    {
                        string parm = oleDbCommandInsert.Parameters[pidx].SourceColumn.ToString();
                        string tipe = oleDbCommandInsert.Parameters[pidx].OleDbType.ToString();
                        if (tipe == "Integer")
                        {
                            oleDbCommandInsert.Parameters[pidx].Value = 0;
                        }
                        else if (tipe == "Boolean")
                        {
                            oleDbCommandInsert.Parameters[pidx].Value = false;
                        }
                        else if (tipe == "DBDate")
                        {
                            oleDbCommandInsert.Parameters[pidx].Value = DateTime.Now;
                        }
                        else if (tipe == "VarWChar")
                        {
                            oleDbCommandInsert.Parameters[pidx].Value = "";
                            if (parm == "Author")
                            {
                                oleDbCommandInsert.Parameters[pidx].Value = "unknown";
                            }
                        }
                        else if (tipe == "VarBinary")
                        {
                            oleDbCommandInsert.Parameters[pidx].Value = null;
                        }
                    }
                    for (int fieldNumber = 0; fieldNumber < fieldCount; fieldNumber++)
                    {
                        int parmIndex = bread.ReadInt32();
                        // A negative index marks a null field with no value bytes after it, so the
                        // default set above stays.
                        if (parmIndex >= 0)
                        {
                            string parmname = fieldNames[parmIndex].ToString();
                            // The value's type comes from the file header for that field index,
                            // not from the insert parameter's type.
                            string dbField = fieldTypes[parmIndex].ToString();
                            if (oleDbCommandInsert.Parameters.Contains(parmname))
                            {
                                if (dbField == "DBTYPE_I4")
                                {
                                    int data = bread.ReadInt32();
                                    oleDbCommandInsert.Parameters[parmname].Value = data;
                                }
                                else if (dbField == "DBTYPE_BOOL")
                                {
                                    bool data = bread.ReadBoolean();
                                    oleDbCommandInsert.Parameters[parmname].Value = data;
                                }
                                else if (dbField == "DBTYPE_DATE")
                                {
                                    string data = bread.ReadString();
                                    oleDbCommandInsert.Parameters[parmname].Value = data;
                                }
                                else if (dbField == "DBTYPE_WVARCHAR")
                                {
                                    string data = bread.ReadString();
                                    oleDbCommandInsert.Parameters[parmname].Value = data;
                                }
                                else if (dbField == "DBTYPE_LONGVARBINARY")
                                {
                                    long byteCount = bread.ReadInt64();
                                    byte[] data = bread.ReadBytes((int)byteCount);
                                    oleDbCommandInsert.Parameters[parmname].Value = data;
                                }
                            }
                        }
                    }
                    try
                    {
                        // Each record is inserted separately, and a failed insert is caught, so
                        // the loop goes on to the next record.
                        oleDbCommandInsert.ExecuteNonQuery();
                    }
                    catch (OleDbException err)
                    {
                        uint errorValue = (uint)err.ErrorCode;
                        if (0x80004005u != errorValue)
                        {
                            StringBuilder idx = new StringBuilder("");
                            for (int i = 0; i < oleDbCommandInsert.Parameters.Count; i++)
                            {
                                idx.Append(i + ":" + oleDbCommandInsert.Parameters[i] + ":" + oleDbCommandInsert.Parameters[i].Value);
                                idx.Append("\n");
                            }
                        }
                    }

                }
                StatusText("Item(s) Loaded");
            }
            catch (SerializationException)
            {
                StatusText("Load data failed.");
            }
            catch (IOException)
            {
                StatusText("Load data failed.");
            }
            catch (UnauthorizedAccessException)
            {
                StatusText("Load data failed.");
            }
            finally
            {
                if (bread != null)
                {
                    bread.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
            }
            Cursor.Current = saveCursor;
            // Re-enabled only after the file is closed and the cursor is restored.
            this.Enabled = true;

        }

        /// <summary>
        /// Sends text to StatusTextChange subscribers; it does nothing when there are none.
        /// </summary>
        private void StatusText(string text)
        {
            if (StatusTextChange != null)
            {
                StatusTextChange(text);
            }
        }

        /// <summary>
        /// Refills listBox with every record in the named pick list. Each entry holds the
        /// configuration name and its SystemRecord flag.
        /// </summary>
        private void UpdateListbox(ListBox listBox, string search)
        {
            Cursor saveCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            // The status strings come from CyneNo.ResString by number.
            StatusText(CyneNo.ResString(147));

            listBox.Items.Clear();
			oleDbCommandListByPick.Parameters["PickListName"].Value = search;
            OleDbDataReader _reader = oleDbCommandListByPick.ExecuteReader();

			while(_reader.Read())
            {
				listBox.Items.Add(new ListBoxItem(_reader.GetString(0), _reader.GetBoolean(1)));
            }
            _reader.Close();

            Cursor.Current = saveCursor;
            StatusText(CyneNo.ResString(122));
        }

		/// <summary>
		/// Bit flags: Right = 1, Left = 2, Both = 3. For example, Both &amp; Left = 3 &amp; 2 = 2 =
		/// Left, so a Both request refreshes the left combo; Right &amp; Left = 0, so a Right
		/// request does not.
		/// </summary>
		private enum EListFlag
		{
			None 	= 0,
			Both	= 1 << 1 | 1,
			Left	= 1 << 1,
			Right	= 1
		}
        /// <summary>
        /// Rebuilds the requested combos from the distinct pick list names in the database, then
        /// restores each one's previous text.
        /// </summary>
        private void UpdatePicklists(EListFlag listFlag)
        {
            // Both texts are saved first, because Items.Clear below drops the current selection.
            string currentSelectionRight = comboBoxRight.Text;
            string currentSelectionLeft = comboBoxLeft.Text;
			if(((int) EListFlag.Left & (int) listFlag) == (int) EListFlag.Left)
			{
				comboBoxLeft.Items.Clear();
				// "New" is always the first entry, so it is skipped in the loop below to avoid a
				// duplicate.
				comboBoxLeft.Items.Add("New");
			}
			if(((int) EListFlag.Right & (int) listFlag) == (int) EListFlag.Right)
			{
				comboBoxRight.Items.Clear();
				comboBoxRight.Items.Add("New");
			}
			OleDbDataReader _reader = oleDbCommandUniquePicks.ExecuteReader();
            while (_reader.Read())
            {
            	string val = _reader.GetString(0);
            	if (val.Length > 0 && "New" != val)
				{
					if(((int) EListFlag.Left & (int) listFlag) == (int) EListFlag.Left)
					{
						comboBoxLeft.Items.Add(val);
					}
					if(((int) EListFlag.Right & (int) listFlag) == (int) EListFlag.Right)
					{
						comboBoxRight.Items.Add(val);
					}
            	}
			}
        	_reader.Close();
            // Selections in the list boxes no longer match a rebuilt combo, so all move and copy
            // buttons are turned off.
            buttonMoveLeft.Enabled = false;
            buttonCopyAsLeft.Enabled = false;

            buttonMoveRight.Enabled = false;
            buttonCopyAsRight.Enabled = false;


			if(((int) EListFlag.Left & (int) listFlag) == (int) EListFlag.Left)
			{
				// An empty left selection falls back to the registry default pick list, and an
				// empty right selection falls back to "New". Setting SelectedItem raises
				// SelectedIndexChanged when the index changes, which reloads the matching list
				// box.
				comboBoxLeft.SelectedItem = currentSelectionLeft.Length == 0 ? m_PicklistName : currentSelectionLeft;
			}
			if(((int) EListFlag.Right & (int) listFlag) == (int) EListFlag.Right)
			{
				comboBoxRight.SelectedItem = currentSelectionRight.Length == 0 ? "New" : currentSelectionRight;
			}
		}

        /// <summary>
        /// Reassigns the source list box's selected record to the pick list strTarget. If the
        /// database changed a row, the item moves between the list boxes.
        /// </summary>
        private void MoveItem(string strTarget, ListBox lbDst, ListBox lbSrc)
        {
			string configName = lbSrc.SelectedItem.ToString();
            // OleDb parameters are positional, so the command still binds PickListName first and
            // ConfigurationName second, whatever order the values are set in here.
            oleDbCommandChangeItemPick.Parameters["ConfigurationName"].Value = configName;
            oleDbCommandChangeItemPick.Parameters["PickListName"].Value = strTarget;
            int RowsEffected = oleDbCommandChangeItemPick.ExecuteNonQuery();
            // 0 rows means no record had that name, so the list boxes are left unchanged.
            if (RowsEffected != 0)
            {
                int nextSelectedIndex = lbSrc.SelectedIndex;
                lbDst.Items.Add(lbSrc.SelectedItem);
                lbSrc.Items.Remove(lbSrc.SelectedItem);

                // Keeps the same position selected in the source list, or its new last item. For
                // example, removing index 4 of 5 leaves 4 items, so index 3 is selected. When the
                // list is empty the index is -1, and nothing is selected.
                nextSelectedIndex = (nextSelectedIndex < lbSrc.Items.Count) ? nextSelectedIndex : lbSrc.Items.Count - 1;
                if (nextSelectedIndex >= 0)
                {
                    lbSrc.SelectedIndex = nextSelectedIndex;
                    lbSrc.Select();
                }
            }
        }
		/// <summary>
		/// Returns the names in the default pick list. System records are included only when
		/// IncludeSystemRecords is true.
		/// </summary>
		public ArrayList ConfigurationList(bool IncludeSystemRecords)
		{
			ArrayList configurationNames = new ArrayList();

			oleDbCommandListByPick.Parameters["PickListName"].Value = m_PicklistName;
			OleDbDataReader _reader = oleDbCommandListByPick.ExecuteReader();

			while(_reader.Read())
			{
				bool system = _reader.GetBoolean(1);
				if(system)
				{
					if(IncludeSystemRecords)
					{
						configurationNames.Add(_reader.GetString(0));
					}
				}
				else
				{
					configurationNames.Add(_reader.GetString(0));
				}
			}
			_reader.Close();
			return configurationNames;
		}

		/// <summary>
		/// Same as the overload above, but for the pick list named by PicklistName.
		/// </summary>
		public ArrayList ConfigurationList(bool IncludeSystemRecords, string PicklistName)
		{
			ArrayList configurationNames = new ArrayList();

			oleDbCommandListByPick.Parameters["PickListName"].Value = PicklistName;
			OleDbDataReader _reader = oleDbCommandListByPick.ExecuteReader();

			while(_reader.Read())
			{
				bool system = _reader.GetBoolean(1);
				if(system)
				{
					if(IncludeSystemRecords)
					{
						configurationNames.Add(_reader.GetString(0));
					}
				}
				else
				{
					configurationNames.Add(_reader.GetString(0));
				}
			}
			_reader.Close();
			return configurationNames;
		}



		#endregion

		#region Automation support
        /// <summary>
        /// Imports the file, rebuilds both combos so new pick list names appear, and then shows the
        /// confirmation whatever ImportFile reported through the status text.
        /// </summary>
        public void AutoLoadfile(string ipxscFilename)
        {
			ImportFile(ipxscFilename);
			UpdatePicklists(EListFlag.Both);
			MessageBoxEx.Show(this, "Sensor data imported", "Database Import");
        }
        /// <summary>
        /// PerformClick runs the same handler as a user click, but only when the button can be
        /// selected.
        /// </summary>
        public void Import()
        {
			buttonImport.PerformClick();        	
        }
        public void Export()
        {
			buttonExport.PerformClick();        	
		}
        /// <summary>
        /// The move buttons are enabled only when an item is selected and the combos differ, so
        /// this does nothing otherwise.
        /// </summary>
        public void MoveLeft()
        {
			buttonMoveLeft.PerformClick();        	
		}
        public void MoveRight()
        {
			buttonMoveRight.PerformClick();        	
        }

        /// <summary>
        /// Imports configurations from another .mdb file into TBL_SensorConfigurations. InstallType
        /// 1 or 2 presets the dialog's file name; any other value keeps the dialog's previous file
        /// name.
        /// </summary>
        public void RunConversion(int InstallType)
        {
            DialogResult result;
            string dbpath;

            switch (InstallType)
            {
                case 1:
					openFileDialog1.FileName = "C:\\Program Files\\Nornerex Hammer\\iObbevex Programming Software\\ModelData.mdb";
					break;
                case 2:
					openFileDialog1.FileName = "C:\\Program Files\\Quadato Industrie-Electronic GmbH\\MyObbevex\\ModelData.mdb";
					break;
            }

			openFileDialog1.Filter = ProductName + " Database (*.mdb)|*.mdb";
			openFileDialog1.InitialDirectory = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
			openFileDialog1.DefaultExt = ".mdb";
			openFileDialog1.RestoreDirectory = true;

			result = openFileDialog1.ShowDialog();
			if (result == DialogResult.OK)
			{
				// Needs the main connection, because each candidate is checked against and
				// inserted into the open database.
				if (m_DatabaseOpened)
				{
					dbpath = string.Format(
						"Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Registry Path=;Jet OLEDB:Database Locking Mode=0;" +
						"Data Source={0};Jet OLEDB:Engine Type=4;Provider=\"Microsoft.Jet.OLEDB.4.0\";Jet OLEDB:System database=;" +
						"Jet OLEDB:SFP=False;persist security info=False;Extended Properties=;Mode=Share Deny None;" +
						"Jet OLEDB:Encrypt Database=False;Jet OLEDB:Create System Database=False;" +
						"Jet OLEDB:Don't Copy Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;" +
						"User ID=Admin;Jet OLEDB:Global Bulk Transactions=1",
						openFileDialog1.FileName);
					// oleDbConnection3 is pointed at the chosen file. Fill opens and closes it for
					// this read.
					oleDbConnection3.ConnectionString = dbpath;
					oleDbDataAdapterModelData.Fill(dsModelData1);

					foreach (dsModelData.TBL_ConfigurationsRow row in dsModelData1.TBL_Configurations)
					{
						oleDbDataAdapterTP.SelectCommand.Parameters["ConfigurationName"].Value =
							row.Configuration;
						oleDbDataAdapterTP.Fill(dsUCDatabaseTrayProgrammer1);

						dsUCDatabaseTrayProgrammer.TBL_SensorConfigurationsRow TPRow = dsUCDatabaseTrayProgrammer1.TBL_SensorConfigurations.FindByConfigurationName(row.Configuration);
						// Only names not already in the database are imported, so running this
						// again adds only new names.
						if( TPRow == null)
						{
							// doesn't exist so parse, validate, and save it.
							BriroMexPort.SensorPort sp = new BriroMexPort.SensorPort("Memory", null);
							// The stored EEPROM text is parsed with its volt type, and records
							// that fail to parse are skipped.
							if (sp.ImportIPXEEProm(row.EEprom_String, row.VoltType))
							{
							// was found and successfully parsed - create a new record
								MemoryStream ms = null;
								ms = new MemoryStream();
								if (sp.Sensor.SerializeSensor(ms))
								{
									TPRow = dsUCDatabaseTrayProgrammer1.TBL_SensorConfigurations.NewTBL_SensorConfigurationsRow();
									TPRow.ConfigurationName = row.Configuration;
									TPRow.DateSaved = DateTime.Now;
									TPRow.SystemRecord = false;
									// Imported records go into the "New" pick list. The sensor
									// port's descriptions fill the three comment fields, and the
									// resolved author is used for both Author and ProgrammedBy.
									TPRow.PickListName = "New";
									TPRow.VoltType = sp.Sensor.VoltageType;
									TPRow.SensorSerialNumber = (int) sp.Sensor.SerialNumber;
									TPRow.EEprom_Data = ms.ToArray();
									TPRow.UserComment1 = sp.SensorTypeDescription();
									TPRow.UserComment2 = sp.BriefConfigurationDescription;
									TPRow.UserComment3 = sp.Description;
									TPRow.UserLong1 = 0;
									TPRow.UserLong2 = 0;
									TPRow.UserLong3 = 0;
									TPRow.Author = m_Author;
									TPRow.ProgrammedBy = m_Author;
									TPRow.LableText = "";
									dsUCDatabaseTrayProgrammer1.TBL_SensorConfigurations.Rows.Add(TPRow);
									oleDbDataAdapterTP.Update(dsUCDatabaseTrayProgrammer1);
								}
							}
						}
					}
				}
			}
        }

		/// <summary>
		/// True only when the constructor opened the database.
		/// </summary>
		public bool DatabaseOpened
		{
			get
			{
				return m_DatabaseOpened;
			}
		}
		#endregion

        #region Class internal data

        /// <summary>
        /// Item stored in the list boxes. ToString gives the configuration name, which is used for
        /// display, for sorting and when handlers read Items[..].ToString(). State holds
        /// SystemRecord.
        /// </summary>
        class ListBoxItem : ListBox
        {
            private string m_itemText;
            private bool m_itemState;

            public ListBoxItem(string itemText, bool itemState)
            {
                this.m_itemText = itemText;
                this.m_itemState = itemState;
            }
            public override string ToString()
            {
                return this.m_itemText;
            }
            public bool State
            {
                get
                {
                    return m_itemState;
                }
            }
        }
        #endregion

        #region private data
        /// <summary>
        /// Read in the constructor for the default pick list, database path, install directory and
        /// install company and user names.
        /// </summary>
        private CytaVel.RegistrySettings m_RegSettings = new CytaVel.RegistrySettings();
        /// <summary>
        /// Set from the registry in the constructor and used as the default pick list throughout.
        /// </summary>
        private string m_PicklistName = "";
        /// <summary>
        /// "Unregistered" marks that no author was found; the constructor tests for this exact
        /// value to decide on the fallback.
        /// </summary>
        private string m_Author = "Unregistered";
		#endregion
    }
}
