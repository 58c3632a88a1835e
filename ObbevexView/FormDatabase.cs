/*
 * Shows the rows of TBL_SensorConfigurations from the Obbevex.sdf database in a grid, lets the
 * user filter them by catalog number and set each row's PickListName, and can copy the table to or
 * from a binary .ipxsc file. On load a one-second timer defers the fill, and after an import it
 * reloads the grid. A PickListName edit goes from the combo box or text box into the grid's
 * current cell and sets m_ChangeMade; closing the form then writes all changes back through the
 * adapter. The File menu records the import or export choice and a file name, then enables an
 * overlay panel whose Continue button opens the connection, runs the chosen transfer and closes
 * it.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;


namespace iObbevex_Programmer
{
	class FormDatabase : Form
	{
		/// <summary>
		/// Starting folder of the import file dialog; the export dialog is given no folder.
		/// </summary>
		private const string cSENSORFILEPATH = @"\My Documents";
		private const string cTABLE          = "TBL_SensorConfigurations";

		/// <summary>
		/// Used as a one-shot delay: its tick handler disables it first, so each enabling gives
		/// exactly one database read.
		/// </summary>
		private Timer             timerEventStarter;
		private SqlCeConnection   m_SqlCon;
		private SqlCeDataAdapter  m_SqlDA;
		private SqlCeCommandBuilder m_SqlCB;
		
		/// <summary>
		/// Replaced by a new DataSet on every timer tick, so the grid never shows rows from an
		/// earlier fill.
		/// </summary>
		private DataSet   m_ds = new DataSet(cTABLE);
		/// <summary>
		/// The view bound to the grid; its RowFilter holds the catalog filter and keeps it when the
		/// table under it is swapped.
		/// </summary>
		private DataView  dvTP = new DataView();
		private DataGrid  dataGrid1;
		private TextBox textBoxFilter;
		private TextBox textBoxPicklist;
		private MainMenu mainMenuDatabase;
		private ContextMenu contextMenu1;
		private MenuItem menuItemCopy;
		private MenuItem menuItemPaste;
		private MenuItem menuItemCut;
		private MenuItem menuItemDelete;
		private ComboBox comboBoxPicklist;
		private MenuItem menuItemFile;
		private MenuItem menuItemImport;
		private MenuItem menuItemExport;
		private Label labelFilter;
		private Label labelPickList;
		/// <summary>
		/// Maps a TypeCode name to the type tag written into export headers; ImportFile accepts the
		/// same tags, so both ends of the file format depend on this table.
		/// </summary>
		private Hashtable m_htDatatypes = new Hashtable();

		/// <summary>
		/// Read once in the constructor; a Custom Sensor List export selects rows by this value,
		/// not by the text box.
		/// </summary>
		private string m_PickList = "";
		/// <summary>
		/// A private clipboard shared by the Cut, Copy and Paste items; it does not touch the
		/// system clipboard.
		/// </summary>
		private string m_clip = "";
		/// <summary>
		/// Set by any write to the PickListName cell; only when true does closing write to the
		/// database.
		/// </summary>
		private bool m_ChangeMade = false;
		private string m_ImportExportFilename = "";
		/// <summary>
		/// 'i' for import or 'e' for export; any other value makes Continue do no transfer.
		/// </summary>
		private char   m_ImportExportAction = ' ';

		private Panel panelDatabase;
		private InputPanel inpSIP;
		private Panel panelSrcSensorFile;
		private Button buttonContinue;
		private Button buttonCancel;
		private ProgressBar progressBar1;
		private RadioButton radioButtonAllData;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private RadioButton radioButtonPicklistData;
		private Label labelSelect;
		private Label labelFileStats;
		private TextBox textBoxFilename;
		private TextBox textBoxFileRecords;
		private Label label1;
		private Label label2;
		private Panel panelImport;
		private Panel panelExport;
		private DataGridTableStyle dataGridTableStyle1;


		/// <summary>
		/// Builds the controls, hides the transfer overlay and prepares the adapter; no database
		/// read happens here, it waits for the timer started in FormDatabase_Load.
		/// </summary>
		internal FormDatabase()
		{
			InitializeComponent();

			this.Text = "iObbevex Database";

			panelSrcSensorFile.SendToBack();
			panelSrcSensorFile.Visible = false;

			m_PickList = Global.Settings.GetString("PickList");

			// Setup ADO.NET SQLCE connection objects
			m_SqlCon = new SqlCeConnection("Data Source='" + Path.Combine(Global.AppPath, "Obbevex.sdf") + "'");
			
			// This one-column select is only a starting point; the timer tick and ImportFile both
			// replace SelectCommand before use.
			m_SqlDA = new SqlCeDataAdapter(
				"SELECT ConfigurationName FROM " + cTABLE, m_SqlCon);

			// AddWithKey brings the table's primary key into the DataTable, which the command
			// builder needs to generate the update command used on close.
			m_SqlDA.MissingSchemaAction = MissingSchemaAction.AddWithKey;
			// With this set, a row that fails during Update is passed over and the remaining rows
			// are still written.
			m_SqlDA.ContinueUpdateOnError = true;
			m_SqlDA.FillError += new System.Data.FillErrorEventHandler(this.objDA_FillError);
			m_SqlDA.RowUpdating += new SqlCeRowUpdatingEventHandler(this.objDA_RowUpdating);
			m_SqlDA.RowUpdated += new SqlCeRowUpdatedEventHandler(this.objDA_RowUpdated);

			// The builder derives insert and update commands from whatever SelectCommand the
			// adapter holds when they are generated.
			m_SqlCB = new SqlCeCommandBuilder(m_SqlDA);

			// Keys are TypeCode names as given by Type.GetTypeCode(...).ToString(), e.g. a String
			// column is written as DBTYPE_WVARCHAR.
			m_htDatatypes.Add("Int32", "DBTYPE_I4");
			m_htDatatypes.Add("Boolean", "DBTYPE_BOOL");
			m_htDatatypes.Add("DateTime", "DBTYPE_DATE");
			m_htDatatypes.Add("String", "DBTYPE_WVARCHAR");
			m_htDatatypes.Add("Object", "DBTYPE_LONGVARBINARY");
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}


		private void InitializeComponent()
		{
			timerEventStarter = new System.Windows.Forms.Timer();
			dataGrid1 = new System.Windows.Forms.DataGrid();
			dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			labelFilter = new System.Windows.Forms.Label();
			textBoxFilter = new System.Windows.Forms.TextBox();
			labelPickList = new System.Windows.Forms.Label();
			textBoxPicklist = new System.Windows.Forms.TextBox();
			contextMenu1 = new System.Windows.Forms.ContextMenu();
			menuItemCut = new System.Windows.Forms.MenuItem();
			menuItemCopy = new System.Windows.Forms.MenuItem();
			menuItemPaste = new System.Windows.Forms.MenuItem();
			menuItemDelete = new System.Windows.Forms.MenuItem();
			mainMenuDatabase = new System.Windows.Forms.MainMenu();
			menuItemFile = new System.Windows.Forms.MenuItem();
			menuItemImport = new System.Windows.Forms.MenuItem();
			menuItemExport = new System.Windows.Forms.MenuItem();
			comboBoxPicklist = new System.Windows.Forms.ComboBox();
			panelDatabase = new System.Windows.Forms.Panel();
			inpSIP = new Microsoft.WindowsCE.Forms.InputPanel();
			panelSrcSensorFile = new System.Windows.Forms.Panel();
			panelExport = new System.Windows.Forms.Panel();
			radioButtonPicklistData = new System.Windows.Forms.RadioButton();
			radioButtonAllData = new System.Windows.Forms.RadioButton();
			labelSelect = new System.Windows.Forms.Label();
			panelImport = new System.Windows.Forms.Panel();
			label2 = new System.Windows.Forms.Label();
			label1 = new System.Windows.Forms.Label();
			textBoxFileRecords = new System.Windows.Forms.TextBox();
			textBoxFilename = new System.Windows.Forms.TextBox();
			labelFileStats = new System.Windows.Forms.Label();
			progressBar1 = new System.Windows.Forms.ProgressBar();
			buttonCancel = new System.Windows.Forms.Button();
			buttonContinue = new System.Windows.Forms.Button();
			openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			panelDatabase.SuspendLayout();
			panelSrcSensorFile.SuspendLayout();
			panelExport.SuspendLayout();
			panelImport.SuspendLayout();
			this.SuspendLayout();
			// 
			// timerEventStarter
			// 
			this.timerEventStarter.Interval = 1000;
			this.timerEventStarter.Tick += new System.EventHandler(this.timerReadDB_Tick);
			// 
			// dataGrid1
			// 
			this.dataGrid1.Anchor = ( (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right) );
			this.dataGrid1.BackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.dataGrid1.Location = new System.Drawing.Point(0, 0);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.Size = new System.Drawing.Size(240, 152);
			this.dataGrid1.TabIndex = 5;
			this.dataGrid1.TableStyles.Add(this.dataGridTableStyle1);
			this.dataGrid1.Resize += new System.EventHandler(this.dataGrid1_Resize);
			this.dataGrid1.CurrentCellChanged += new System.EventHandler(this.dataGrid1_CurrentCellChanged);
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.MappingName = "Table";
			// 
			// labelFilter
			// 
			this.labelFilter.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
			this.labelFilter.Location = new System.Drawing.Point(0, 162);
			this.labelFilter.Name = "labelFilter";
			this.labelFilter.Size = new System.Drawing.Size(104, 20);
			this.labelFilter.Text = "Catalog# Filter:";
			this.labelFilter.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// textBoxFilter
			// 
			this.textBoxFilter.Anchor = ( (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right) );
			this.textBoxFilter.Location = new System.Drawing.Point(104, 154);
			this.textBoxFilter.Name = "textBoxFilter";
			this.textBoxFilter.Size = new System.Drawing.Size(120, 21);
			this.textBoxFilter.TabIndex = 2;
			this.textBoxFilter.TextChanged += new System.EventHandler(this.textBoxFilter_TextChanged);
			// 
			// labelPickList
			// 
			this.labelPickList.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
			this.labelPickList.Location = new System.Drawing.Point(8, 186);
			this.labelPickList.Name = "labelPickList";
			this.labelPickList.Size = new System.Drawing.Size(94, 16);
			this.labelPickList.Text = "Sensor List:";
			this.labelPickList.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// textBoxPicklist
			// 
			this.textBoxPicklist.Anchor = ( (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right) );
			this.textBoxPicklist.ContextMenu = this.contextMenu1;
			this.textBoxPicklist.Location = new System.Drawing.Point(104, 178);
			this.textBoxPicklist.Name = "textBoxPicklist";
			this.textBoxPicklist.Size = new System.Drawing.Size(120, 21);
			this.textBoxPicklist.TabIndex = 0;
			this.textBoxPicklist.TextChanged += new System.EventHandler(this.textBoxPicklist_TextChanged);
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.Add(this.menuItemCut);
			this.contextMenu1.MenuItems.Add(this.menuItemCopy);
			this.contextMenu1.MenuItems.Add(this.menuItemPaste);
			this.contextMenu1.MenuItems.Add(this.menuItemDelete);
			this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
			// 
			// menuItemCut
			// 
			this.menuItemCut.Text = "Cu&t";
			this.menuItemCut.Click += new System.EventHandler(this.menuItemCut_Click);
			// 
			// menuItemCopy
			// 
			this.menuItemCopy.Text = "&Copy";
			this.menuItemCopy.Click += new System.EventHandler(this.menuItemCopy_Click);
			// 
			// menuItemPaste
			// 
			this.menuItemPaste.Text = "&Paste";
			this.menuItemPaste.Click += new System.EventHandler(this.menuItemPaste_Click);
			// 
			// menuItemDelete
			// 
			this.menuItemDelete.Text = "&Delete";
			this.menuItemDelete.Click += new System.EventHandler(this.menuItemDelete_Click);
			// 
			// mainMenuDatabase
			// 
			this.mainMenuDatabase.MenuItems.Add(this.menuItemFile);
			// 
			// menuItemFile
			// 
			this.menuItemFile.MenuItems.Add(this.menuItemImport);
			this.menuItemFile.MenuItems.Add(this.menuItemExport);
			this.menuItemFile.Text = "&File";
			// 
			// menuItemImport
			// 
			this.menuItemImport.Text = "&Import";
			this.menuItemImport.Click += new System.EventHandler(this.menuItemImport_Click);
			// 
			// menuItemExport
			// 
			this.menuItemExport.Text = "&Export";
			this.menuItemExport.Click += new System.EventHandler(this.menuItemExport_Click);
			// 
			// comboBoxPicklist
			// 
			this.comboBoxPicklist.Anchor = ( (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right) );
			this.comboBoxPicklist.Location = new System.Drawing.Point(104, 178);
			this.comboBoxPicklist.Name = "comboBoxPicklist";
			this.comboBoxPicklist.Size = new System.Drawing.Size(136, 22);
			this.comboBoxPicklist.TabIndex = 4;
			this.comboBoxPicklist.SelectedIndexChanged += new System.EventHandler(this.comboBoxPicklist_SelectedIndexChanged);
			// 
			// panelDatabase
			// 
			this.panelDatabase.Anchor = ( (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right) );
			this.panelDatabase.BackColor = System.Drawing.Color.LightSkyBlue;
			this.panelDatabase.Controls.Add(this.textBoxPicklist);
			this.panelDatabase.Controls.Add(this.labelPickList);
			this.panelDatabase.Controls.Add(this.textBoxFilter);
			this.panelDatabase.Controls.Add(this.labelFilter);
			this.panelDatabase.Controls.Add(this.comboBoxPicklist);
			this.panelDatabase.Controls.Add(this.dataGrid1);
			this.panelDatabase.Location = new System.Drawing.Point(0, 0);
			this.panelDatabase.Name = "panelDatabase";
			this.panelDatabase.Size = new System.Drawing.Size(240, 264);
			this.panelDatabase.Resize += new System.EventHandler(this.panelDatabase_Resize);
			// 
			// inpSIP
			// 
			this.inpSIP.EnabledChanged += new System.EventHandler(this.inpSIP_EnabledChanged);
			// 
			// panelSrcSensorFile
			// 
			this.panelSrcSensorFile.Anchor = ( (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right) );
			this.panelSrcSensorFile.BackColor = System.Drawing.Color.LightSkyBlue;
			this.panelSrcSensorFile.Controls.Add(this.panelExport);
			this.panelSrcSensorFile.Controls.Add(this.panelImport);
			this.panelSrcSensorFile.Controls.Add(this.progressBar1);
			this.panelSrcSensorFile.Controls.Add(this.buttonCancel);
			this.panelSrcSensorFile.Controls.Add(this.buttonContinue);
			this.panelSrcSensorFile.Enabled = false;
			this.panelSrcSensorFile.Location = new System.Drawing.Point(0, 0);
			this.panelSrcSensorFile.Name = "panelSrcSensorFile";
			this.panelSrcSensorFile.Size = new System.Drawing.Size(240, 272);
			this.panelSrcSensorFile.EnabledChanged += new System.EventHandler(this.panelSrcSensorFile_EnabledChanged);
			// 
			// panelExport
			// 
			this.panelExport.Anchor = ( (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right) );
			this.panelExport.BackColor = System.Drawing.Color.LightSkyBlue;
			this.panelExport.Controls.Add(this.radioButtonPicklistData);
			this.panelExport.Controls.Add(this.radioButtonAllData);
			this.panelExport.Controls.Add(this.labelSelect);
			this.panelExport.Location = new System.Drawing.Point(16, 40);
			this.panelExport.Name = "panelExport";
			this.panelExport.Size = new System.Drawing.Size(208, 56);
			// 
			// radioButtonPicklistData
			// 
			this.radioButtonPicklistData.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.radioButtonPicklistData.Location = new System.Drawing.Point(72, 24);
			this.radioButtonPicklistData.Name = "radioButtonPicklistData";
			this.radioButtonPicklistData.Size = new System.Drawing.Size(136, 20);
			this.radioButtonPicklistData.TabIndex = 0;
			this.radioButtonPicklistData.Text = "Custom Sensor List";
			// 
			// radioButtonAllData
			// 
			this.radioButtonAllData.Checked = true;
			this.radioButtonAllData.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.radioButtonAllData.Location = new System.Drawing.Point(8, 24);
			this.radioButtonAllData.Name = "radioButtonAllData";
			this.radioButtonAllData.Size = new System.Drawing.Size(72, 20);
			this.radioButtonAllData.TabIndex = 1;
			this.radioButtonAllData.Text = "All Data";
			// 
			// labelSelect
			// 
			this.labelSelect.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.labelSelect.Location = new System.Drawing.Point(0, 8);
			this.labelSelect.Name = "labelSelect";
			this.labelSelect.Size = new System.Drawing.Size(152, 16);
			this.labelSelect.Text = "Select output filter type:";
			// 
			// panelImport
			// 
			this.panelImport.Anchor = ( (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right) );
			this.panelImport.BackColor = System.Drawing.Color.LightSkyBlue;
			this.panelImport.Controls.Add(this.label2);
			this.panelImport.Controls.Add(this.label1);
			this.panelImport.Controls.Add(this.textBoxFileRecords);
			this.panelImport.Controls.Add(this.textBoxFilename);
			this.panelImport.Controls.Add(this.labelFileStats);
			this.panelImport.Location = new System.Drawing.Point(16, 40);
			this.panelImport.Name = "panelImport";
			this.panelImport.Size = new System.Drawing.Size(208, 80);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.label2.Location = new System.Drawing.Point(8, 52);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 20);
			this.label2.Text = "Records:";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 20);
			this.label1.Text = "Name";
			// 
			// textBoxFileRecords
			// 
			this.textBoxFileRecords.Location = new System.Drawing.Point(72, 48);
			this.textBoxFileRecords.Name = "textBoxFileRecords";
			this.textBoxFileRecords.Size = new System.Drawing.Size(128, 21);
			this.textBoxFileRecords.TabIndex = 2;
			// 
			// textBoxFilename
			// 
			this.textBoxFilename.Location = new System.Drawing.Point(72, 24);
			this.textBoxFilename.Name = "textBoxFilename";
			this.textBoxFilename.Size = new System.Drawing.Size(128, 21);
			this.textBoxFilename.TabIndex = 3;
			// 
			// labelFileStats
			// 
			this.labelFileStats.Location = new System.Drawing.Point(0, 8);
			this.labelFileStats.Name = "labelFileStats";
			this.labelFileStats.Size = new System.Drawing.Size(100, 20);
			this.labelFileStats.Text = "File statistics:";
			// 
			// progressBar1
			// 
			this.progressBar1.Anchor = ( (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)) );
			this.progressBar1.Location = new System.Drawing.Point(8, 200);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(224, 20);
			this.progressBar1.Visible = false;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right) );
			this.buttonCancel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.buttonCancel.Location = new System.Drawing.Point(32, 236);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(72, 20);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonContinue
			// 
			this.buttonContinue.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.buttonContinue.Location = new System.Drawing.Point(136, 236);
			this.buttonContinue.Name = "buttonContinue";
			this.buttonContinue.Size = new System.Drawing.Size(72, 20);
			this.buttonContinue.TabIndex = 4;
			this.buttonContinue.Text = "Continue";
			this.buttonContinue.Click += new System.EventHandler(this.buttonContinue_Click);
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.FileName = "doc1";
			// 
			// FormDatabase
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.LightSkyBlue;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.panelSrcSensorFile);
			this.Controls.Add(this.panelDatabase);
			this.MaximizeBox = false;
			this.Menu = this.mainMenuDatabase;
			this.MinimizeBox = false;
			this.Name = "FormDatabase";
			this.Text = "iObbevex Database";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormDatabase_Closing);
			this.Load += new System.EventHandler(this.FormDatabase_Load);
			this.panelDatabase.ResumeLayout(false);
			this.panelSrcSensorFile.ResumeLayout(false);
			this.panelExport.ResumeLayout(false);
			this.panelImport.ResumeLayout(false);
			this.ResumeLayout(false);
		}


		// ********************************************************
		private void FormDatabase_Load(object sender, System.EventArgs e)
		{
			// Replaces the designer's style mapped to "Table" with one mapped to cTABLE, because
			// Fill names the DataTable cTABLE and a style only applies to a table of its
			// MappingName.
			DataGridTableStyle ts1 = new DataGridTableStyle();
			ts1.MappingName = cTABLE;
			dataGrid1.TableStyles.Clear();
			dataGrid1.TableStyles.Add(ts1);

			DataGridColumnStyle cs = new DataGridTextBoxColumn();
			cs.Width = 140;
			cs.MappingName = "ConfigurationName";
			ts1.GridColumnStyles.Add(cs);
				
			DataGridColumnStyle cs2 = new DataGridTextBoxColumn();
			cs2.Width = 100;
			cs2.MappingName = "PickListName";
			ts1.GridColumnStyles.Add(cs2);

			dataGrid1.TableStyles[cTABLE].GridColumnStyles["ConfigurationName"].HeaderText = "Catalog Number";
			dataGrid1.TableStyles[cTABLE].GridColumnStyles["PickListName"].HeaderText = "Custom Sensor List";

			// Starts the delayed first read; the form can paint before the database is opened.
			timerEventStarter.Enabled = true;
		}


		/// <summary>
		/// Reloads the table, rebuilds the combo box list, rebinds the grid and sizes both columns
		/// to their widest text; any failure leaves the grid as it was and only restores the
		/// cursor.
		/// </summary>
		private void timerReadDB_Tick(object sender, System.EventArgs e)
		{
			timerEventStarter.Enabled = false;

			int rowsRead = 0;

			// Show CrWait cursor
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				// Fill adds its table under cTABLE, matching the table style and every
				// TableStyles[cTABLE] lookup in this form.
				m_ds = new DataSet(cTABLE);

				SqlCeCommand cmd = new SqlCeCommand
					("SELECT ConfigurationName,PickListName FROM " + cTABLE, m_SqlCon);
				m_SqlDA.SelectCommand = cmd;

				// Makes the builder regenerate its commands for the new two-column select, so the
				// update on close covers PickListName.
				m_SqlCB.RefreshSchema();
				// Fill the sensor configuration data table
				rowsRead = m_SqlDA.Fill(m_ds, cTABLE);

				// Repopulate the list options from the PickListName column
				BuildPickList(m_ds, m_ds.Tables[cTABLE].TableName, "PickListName", comboBoxPicklist);

				// Bind the data grid with the data table
				dvTP.Table = m_ds.Tables[cTABLE];
				dataGrid1.DataSource = dvTP;

				// Widths replace the fixed 140 and 100 set in FormDatabase_Load.
				int iWidth = LongestField(m_ds, m_ds.Tables[cTABLE].TableName, "ConfigurationName");
				dataGrid1.TableStyles[cTABLE].GridColumnStyles["ConfigurationName"].Width = iWidth;

				iWidth = LongestField(m_ds, m_ds.Tables[cTABLE].TableName, "PickListName");
				dataGrid1.TableStyles[cTABLE].GridColumnStyles["PickListName"].Width = iWidth;

				// if there's at least 1 row, HACK to avoid beginning on null row
				if (0 < rowsRead)
				{
					// Moving the current cell one column right and back raises CurrentCellChanged,
					// which copies the row's PickListName into the text box.
					DataGridCell currentCell = dataGrid1.CurrentCell;
					currentCell.ColumnNumber += 1;
					dataGrid1.CurrentCell = currentCell;
					currentCell.ColumnNumber = 0;
					dataGrid1.CurrentCell = currentCell;
				}
			}
			catch (System.IO.FileNotFoundException )
			{}
			catch (Exception)
			{
			}

			// Copying PickListName into the text box while binding can mark a change; clearing
			// here means a plain reload never writes on close.
			m_ChangeMade = false;

			// Return to normal cursor mode
			Cursor.Current = Cursors.Default;
		}

		private void objDA_FillError(object sender, 
			System.Data.FillErrorEventArgs e)
		{
		}

		private void objDA_RowUpdating(object sender, SqlCeRowUpdatingEventArgs e)
		{
		}

		private void objDA_RowUpdated(object sender, SqlCeRowUpdatedEventArgs e)
		{
		}

		private void m_AdoceDa_FillError(object sender, 
			System.Data.FillErrorEventArgs e)
		{
		}


		private void textBoxFilter_TextChanged(object sender, System.EventArgs e)
		{
			// Doubling ' keeps the typed text inside the LIKE literal, and the * on both sides
			// gives a substring match. Empty text gives '**', which matches every non-null name.
			// A wildcard typed inside the text makes no valid pattern; the last filter stays.
			try {dvTP.RowFilter = string.Format("{0} LIKE '*{1}*'", "ConfigurationName", textBoxFilter.Text.Replace("'", "''"));}
			catch (EvaluateException) {}
			// Mono's grid starts editing its new current cell and takes the focus; typing goes on.
			if (!textBoxFilter.Focused)
			{
				int caret = textBoxFilter.SelectionStart;
				textBoxFilter.Focus();
				textBoxFilter.SelectionStart = caret;
			}
		}


		/// <summary>
		/// Keeps the whole current row selected and mirrors its PickListName into the text box,
		/// adding that name to the combo box when it is not listed yet.
		/// </summary>
		private void dataGrid1_CurrentCellChanged(object sender, System.EventArgs e)
		{
			DataGridCell currentCell = dataGrid1.CurrentCell;
			dataGrid1.Select(currentCell.RowNumber);

			DataGridTableStyle ts = dataGrid1.TableStyles[cTABLE];
			int ncols = ts.GridColumnStyles.Count;
			for (int ndx = 0; ndx < ncols; ndx++)
			{
				if ("PickListName" == ts.GridColumnStyles[ndx].MappingName)
				{
					// The column index is found by walking the column styles, so the lookup holds
					// if the column order changes; a DBNull cell gives an empty string.
					string sPickList = dataGrid1[currentCell.RowNumber, ndx].ToString();
					textBoxPicklist.Text = sPickList;

					bool bContainsPicklist = false;
					// Stops at the first match, so each name is added to the combo box at most
					// once by this handler.
					for (int j=0; (!bContainsPicklist) && j < comboBoxPicklist.Items.Count; j++)
					{
						if (sPickList == comboBoxPicklist.Items[j].ToString())
							bContainsPicklist = true;
					}

					if (!bContainsPicklist)
					{
						comboBoxPicklist.Items.Add(sPickList);
					}

					break;
				}
			}
		}

		/// <summary>
		/// Writes the text box into the PickListName cell of the grid's current row; the text is
		/// written even when it equals the cell, and m_ChangeMade is set either way.
		/// </summary>
		private void textBoxPicklist_TextChanged(object sender, System.EventArgs e)
		{
			DataGridCell currentCell = dataGrid1.CurrentCell;

			DataGridTableStyle ts = dataGrid1.TableStyles[cTABLE];
			int ncols = ts.GridColumnStyles.Count;
			for (int ndx = 0; ndx < ncols; ndx++)
			{
				if ("PickListName" == ts.GridColumnStyles[ndx].MappingName)
				{
					m_ChangeMade = true;
					// The row index is a grid row, so with a filter set it is the row's position
					// in the filtered view.
					dataGrid1[currentCell.RowNumber, ndx] = textBoxPicklist.Text;
					break;
				}
			}
		}


		/// <summary>
		/// Saves only when something marked a change; the flag is cleared first, so a second close
		/// event does not save again.
		/// </summary>
		private void FormDatabase_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_ChangeMade)
			{
				m_ChangeMade = false;

				// Show CrWait cursor
				Cursor.Current = Cursors.WaitCursor;

				// Mono's grid keeps the row it wrote to in edit; end the edit so the change is saved
				dataGrid1.BindingContext[dvTP].EndCurrentEdit();
				// Write the changes back to the database
				m_SqlDA.Update(m_ds, cTABLE);
				// Return to normal cursor mode
				Cursor.Current = Cursors.Default;
			}
		}


		/// <summary>
		/// Cut, Copy and Delete need text in the box; Paste needs something held in m_clip.
		/// </summary>
		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			menuItemCut.Enabled = textBoxPicklist.TextLength > 0;
			menuItemCopy.Enabled = menuItemCut.Enabled;
			menuItemDelete.Enabled = menuItemCut.Enabled;
			menuItemPaste.Enabled = m_clip.Length > 0;
		}


		/// <summary>
		/// Copies the whole text, not the selection.
		/// </summary>
		private void menuItemCopy_Click(object sender, System.EventArgs e)
		{
			m_clip = textBoxPicklist.Text;
		}

		private void menuItemPaste_Click(object sender, System.EventArgs e)
		{
			textBoxPicklist.SelectedText = m_clip;
		}

		/// <summary>
		/// Takes the whole text, not the selection; clearing the box also empties the grid cell
		/// through TextChanged.
		/// </summary>
		private void menuItemCut_Click(object sender, System.EventArgs e)
		{
			m_clip = textBoxPicklist.Text;
			textBoxPicklist.Text = "";
		}

		/// <summary>
		/// Empties the box, which through TextChanged sets the row's PickListName to an empty
		/// string.
		/// </summary>
		private void menuItemDelete_Click(object sender, System.EventArgs e)
		{
			textBoxPicklist.Text = "";
		}


		/// <summary>
		/// Choosing a list name sets the text box, which writes it into the current row.
		/// </summary>
		private void comboBoxPicklist_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			textBoxPicklist.Text = comboBoxPicklist.Text;
		}


		/// <summary>
		/// Records an import and the chosen file; enabling the overlay raises
		/// panelSrcSensorFile_EnabledChanged, which shows the file's name and record count.
		/// </summary>
		private void menuItemImport_Click(object sender, System.EventArgs e)
		{
			m_ImportExportAction = 'i';
			openFileDialog1.InitialDirectory = cSENSORFILEPATH;
			openFileDialog1.Filter = "ipxsc files (*.ipxsc)|*.ipxsc";

			DialogResult result = openFileDialog1.ShowDialog();

			if (result == DialogResult.OK)
			{
				m_ImportExportFilename = openFileDialog1.FileName;
				panelSrcSensorFile.Enabled = true;
			}
		}

		/// <summary>
		/// Same as import but for a new file; the default name is iObbevex and the dialog adds no
		/// folder.
		/// </summary>
		private void menuItemExport_Click(object sender, System.EventArgs e)
		{
			m_ImportExportAction = 'e';

			saveFileDialog1.Filter = "ipxsc files (*.ipxsc)|*.ipxsc";
			saveFileDialog1.FileName = "iObbevex";

			DialogResult result = saveFileDialog1.ShowDialog();

			if (result == DialogResult.OK)
			{
				m_ImportExportFilename = saveFileDialog1.FileName;
				panelSrcSensorFile.Enabled = true;
			}
		}


		/// <summary>
		/// Stacks the controls up from the panel's bottom edge. Example: bottom 264 and label
		/// height 16 give combo top 242, text box 241, label 245; filter box of height 21 gets top
		/// 218, its label 222, and the grid height 215.
		/// </summary>
		private void panelDatabase_Resize(object sender, System.EventArgs e)
		{
			comboBoxPicklist.Top = panelDatabase.Bottom - labelPickList.Height - 6;
			textBoxPicklist.Top = comboBoxPicklist.Top - 1;
			labelPickList.Top = textBoxPicklist.Top + 4;
			
			textBoxFilter.Top = labelPickList.Top - textBoxFilter.Height - 6;
			labelFilter.Top = textBoxFilter.Top + 4;
			
			dataGrid1.Height = textBoxFilter.Top - 3;
			Refresh();
		}


		/// <summary>
		/// When the soft input panel shows, the database panel shrinks by its height, which raises
		/// panelDatabase_Resize and moves the entry boxes above the keyboard.
		/// </summary>
		private void inpSIP_EnabledChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (inpSIP.Enabled)
					panelDatabase.Height = this.Height - inpSIP.Bounds.Height;
				else
					panelDatabase.Height = this.Height;
			}
			catch{}
		}


		/// <summary>
		/// The overlay's Enabled state is its on/off switch: true shows the import or export
		/// options on top, false hides it behind the database panel.
		/// </summary>
		private void panelSrcSensorFile_EnabledChanged(object sender, System.EventArgs e)
		{
			if (panelSrcSensorFile.Enabled)
			{
				if (m_ImportExportAction == 'e')
				{
					panelExport.Visible = true;
					panelImport.Visible = false;
				}
				else
				{
					panelExport.Visible = false;
					panelImport.Visible = true;
					// Shows only the part after the last backslash; with no backslash LastIndexOf
					// gives -1, so +1 keeps the whole name.
					string sFilename = m_ImportExportFilename.Substring
						(m_ImportExportFilename.LastIndexOf("\\")+1);
					textBoxFilename.Text = sFilename;
					// Reads the count from the file header; a file that cannot be read shows 0.
					textBoxFileRecords.Text = ImportFileRecordCount().ToString();
				}

				panelSrcSensorFile.Visible = true;
				panelSrcSensorFile.BringToFront();
			}
			else
			{
				panelSrcSensorFile.Visible = false;
				panelSrcSensorFile.SendToBack();
			}

			Refresh();
		}

		/// <summary>
		/// Both transfers run commands that need an open connection, so it is opened here and
		/// closed after the transfer returns.
		/// </summary>
		private void buttonContinue_Click(object sender, System.EventArgs e)
		{
			m_SqlCon.Open();

			switch (m_ImportExportAction)
			{
				case 'e':
					Exportfile(m_ImportExportFilename);
					break;
				case 'i':
					ImportFile(m_ImportExportFilename);
					break;
			}

			m_SqlCon.Close();

			panelSrcSensorFile.Enabled = false;
			// Only an import changes the table, so only then is the grid reloaded.
			if (m_ImportExportAction == 'i')
				timerEventStarter.Enabled = true;
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			panelSrcSensorFile.Enabled = false;
		}


		// **************************** Parsing Methods ***************************************
		private int LongestField(DataSet ds, string TableName, string ColumnName)
		{
			// Returns the widest measured text in the column plus one space width, in pixels.
			// Example: widest text 97.3 wide rounds up to 98, a space 3.2 rounds to 4, giving 102.
			int iRetVal = 0;
			int recs = ds.Tables[TableName].Rows.Count; 
			string sData = "";
			int iSize = 0;

			Graphics g 	= dataGrid1.CreateGraphics(); 

			// get width of space
			int iSpaceSize, n;
			SizeF oSize = g.MeasureString(" ", dataGrid1.Font);
			iSpaceSize = Convert.ToInt32(Math.Ceiling(oSize.Width));

			for (n = 0; n < recs; n++) 
			{
				sData = ds.Tables[TableName].Rows[n][ColumnName].ToString();
				iSize = Convert.ToInt32(Math.Ceiling(g.MeasureString(sData, dataGrid1.Font).Width));
				if (iSize > iRetVal)
					iRetVal = iSize;
			}

			return (iRetVal + iSpaceSize);
		}

		/// <summary>
		/// Fills the combo box with the distinct values of the column, sorted; a DBNull value is
		/// listed as an empty string.
		/// </summary>
		private void BuildPickList(DataSet ds, string TableName, string ColumnName, ComboBox cb)
		{
			int recs = ds.Tables[TableName].Rows.Count; 
			string sData = "";

			// Get rid of previous unique entries
			cb.Items.Clear();
			
			// Collect unique entries
			ArrayList al = new ArrayList();
			// ArrayList.Contains is a linear search, so this pass grows with the square of the row
			// count.
			for (int n = 0; n < recs; n++) 
			{
				sData = ds.Tables[TableName].Rows[n][ColumnName].ToString();
				if (!al.Contains(sData))
				{
					al.Add(sData);
				}
			}

			// Sort the unique entries
			al.Sort();

			// Add unique entries to the combo box
			foreach (string st in al)
			{
				cb.Items.Add(st);
			}
		}


		//*********************************************************************
		// ImportFileRecordCount
		//
		private int ImportFileRecordCount()
		{
			// Reads only the first two Int32 values of the header, version then record count; any
			// failure returns what was read so far, which is 0 unless the count itself was read.
			int recs = 0; 
			FileStream fs = null;
			BinaryReader br = null;

			try
			{
				fs = new FileStream(m_ImportExportFilename, FileMode.Open, FileAccess.Read, FileShare.None);
				br = new BinaryReader(fs);

				ArrayList alFieldNames = new ArrayList();
				ArrayList alFieldTypes = new ArrayList();

				int dbversion = br.ReadInt32();
				recs   = br.ReadInt32();
			}
			catch (Exception)
			{
			}
			finally
			{
				if (br != null)
					br.Close();
				if (fs != null)
					fs.Close();
			}
			return recs;
		}


		//*****************************************************************************
		// Name: ImportFile
		// 
		//
		private void ImportFile(string Filename)
		{
			// Reads an export file and inserts each record into the table, one command per record,
			// showing progress while the buttons are hidden.
			Cursor c = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			buttonCancel.Enabled = false;
			buttonContinue.Enabled = false;
			buttonCancel.Visible = false;
			buttonContinue.Visible = false;
			progressBar1.Visible = true;
			Refresh();

			FileStream fs = null;
			BinaryReader br = null;

			try
			{
				fs = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.None);
				br = new BinaryReader(fs);

				int recs = 0, fields = 0;
				ArrayList alFieldNames = new ArrayList();
				ArrayList alFieldTypes = new ArrayList();

				// Header layout, as Exportfile writes it: Int32 version, Int32 record count, Int32
				// field count, then one length-prefixed type tag per field, then one field name
				// per field.
				int dbversion = br.ReadInt32();
				recs   = br.ReadInt32();
				fields = br.ReadInt32();
			
				for (int h = 0; h < fields; h++)
				{
					alFieldTypes.Add(br.ReadString());
				}
			
				for (int i = 0; i < fields; i++)
				{
					alFieldNames.Add(br.ReadString());
				}
			
				progressBar1.Maximum = recs;
				
				// Each name is bracket-quoted with ] doubled, e.g. a]b becomes [a]]b]; with zero
				// fields the first index throws and the outer catch ends the import.
				string sFlds = "[" + alFieldNames[0].ToString().Replace("]", "]]") + "]";
				for(int j = 1; j < fields; j++)
				{
					sFlds += (",[" + alFieldNames[j].ToString().Replace("]", "]]") + "]");
				}

				// The select lists the file's fields in file order, so the generated insert
				// command's parameters follow that same order.
				m_SqlDA.SelectCommand = new SqlCeCommand(
					"SELECT " + sFlds + " FROM " + cTABLE, m_SqlCon);

				m_SqlCB = new SqlCeCommandBuilder(m_SqlDA);
				// Generates the insert once; its parameter objects are reused for every record.
				m_SqlDA.InsertCommand = m_SqlCB.GetInsertCommand();

				for(int row = 0; row < recs; row++)
				{
					progressBar1.Value = row;

					// Every parameter is reset to a default by its DbType before reading the
					// record, so a field stored as null gets a default rather than the previous
					// record's value.
					for(int j = 0; j < m_SqlDA.InsertCommand.Parameters.Count; j++)
					{
						SqlCeParameter parameter = m_SqlDA.InsertCommand.Parameters[j];
						string sourceColumn = parameter.SourceColumn.ToString();
						string sDbType = parameter.DbType.ToString();
						if (sDbType == "Integer")
						{
							parameter.Value = 0;
						}
						else if (sDbType == "Int32")
						{
							parameter.Value = 0;
						}
						else if (sDbType == "Boolean")
						{
							parameter.Value = false;
						}
						else if (sDbType == "DBDate" || sDbType == "DateTime")
						{
							parameter.Value = DateTime.Now;
						}
						else if (sDbType == "VarWChar" || sDbType == "String")
						{
							parameter.Value = "";
							if (sourceColumn == "Author")
								parameter.Value = "unknown";
						}
						else if (sDbType == "VarBinary" || sDbType == "Binary")
						{
							parameter.Value = null;
						}

					}

					// Each field entry is an Int32 field number, then, only for a non-negative
					// number, the value in the form given by that field's type tag.
					for(int n = 0; n < fields; n++)
					{
						// Read in parameter field number
						int fldindex = br.ReadInt32();

						// Negative field numbers mark null values, so skip them
						if (fldindex >= 0)
						{
							// The field number maps directly to the parameter number
							int parindex = fldindex;
						
							// The field number indexes both the parameter list and the file's type
							// list, relying on the parameter order matching the file's field
							// order.
							SqlCeParameter par = m_SqlDA.InsertCommand.Parameters[parindex];
							string sourceColumn = par.SourceColumn.ToString();
						
							// Now we know which parameter to insert this value into
							string parType = (string)alFieldTypes[fldindex];
							if (parType=="DBTYPE_I4" || parType=="Int")
							{
								int val = br.ReadInt32();
								par.Value = val;
							}
							else if (parType=="DBTYPE_BOOL" || parType=="Bit") 
							{
								bool val = br.ReadBoolean();
								par.Value = val;
							}
							else if (parType=="DBTYPE_DATE" || parType=="DateTime")
							{
								// Dates travel as the short date text written by Exportfile and
								// are given to the parameter as a string.
								string val = br.ReadString();
								par.Value = val;
							}
							else if (parType=="DBTYPE_WVARCHAR" || parType=="NVarChar")
							{
								string val = br.ReadString();
								par.Value = val;
							}
							else if (parType=="DBTYPE_LONGVARBINARY" || parType=="VarBinary")
							{
								// Binary values carry an Int64 length before the bytes.
								long length = br.ReadInt64();
								System.Byte[] data= br.ReadBytes((int)length);
								par.Value = data;
							}
						}
					}

					// Do Insert
					try
					{
						// Exceptions are caught per record, so one failed insert does not stop the
						// rest of the file.
						m_SqlDA.InsertCommand.ExecuteNonQuery();
					}
					catch (SqlCeException sqex)
					{
						uint errKeyDuplicate = 25016;
						uint errCmp = (uint)sqex.NativeError;
						if (errKeyDuplicate != errCmp)
						{
							string sErr = "";
							for(int m = 0; m < m_SqlDA.InsertCommand.Parameters.Count; m++)
							{
								sErr = sErr + m.ToString() + ":" + m_SqlDA.InsertCommand.Parameters[m] 
									+ ":" + m_SqlDA.InsertCommand.Parameters[m].Value;
								sErr += "\n";
							}
						}
					}
					catch (InvalidOperationException)
					{
					}
				}
			}
			catch (Exception )
			{
			}
			finally
			{
				if (br != null)
					br.Close();
				if (fs != null)
					fs.Close();
			}
			progressBar1.Visible = false;
			buttonCancel.Visible = true;
			buttonContinue.Visible = true;
			
			buttonCancel.Enabled = true;
			buttonContinue.Enabled = true;

			Refresh();
			Cursor.Current = c;
		}


		//*****************************************************************************
		// Name: ExportFile
		//
		//
		private void Exportfile(string Filename)
		{
			// Writes the selected rows to a new file in the format ImportFile reads, showing
			// progress while the buttons are hidden.
			Cursor c = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			buttonCancel.Enabled = false;
			buttonContinue.Enabled = false;
			buttonCancel.Visible = false;
			buttonContinue.Visible = false;
			Refresh();

			FileStream fs		= null;
			BinaryWriter bw		= null;

			try
			{
				// FileMode.Create replaces an existing file of the same name.
				fs = new FileStream(Filename, FileMode.Create, FileAccess.Write, FileShare.None);
				bw = new BinaryWriter(fs);

				// Have to select based on settings
				if (radioButtonAllData.Checked)
				{
					m_SqlDA.SelectCommand = new SqlCeCommand
						("SELECT * FROM " + cTABLE, m_SqlCon);
				}
				else
				{
					// The list name is passed as a parameter, so its text is never part of the
					// SQL.
					m_SqlDA.SelectCommand = new SqlCeCommand
						("SELECT * FROM " + cTABLE + " WHERE " + "PickListName" + "=@PickList", m_SqlCon);
					m_SqlDA.SelectCommand.Parameters.AddWithValue("@PickList", m_PickList ?? "");
				}

				// A scrollable result set is needed so that, after counting the rows, ReadFirst
				// can return to the start.
				SqlCeResultSet rs = m_SqlDA.SelectCommand.ExecuteResultSet
					(ResultSetOptions.Scrollable);

				// A select gives -1 records affected, so the rows are counted, then read from the first.
				int iRecords = 0;
				while (rs.Read())
					iRecords++;
				progressBar1.Maximum = iRecords;
				progressBar1.Value = 0;
				progressBar1.Visible = true;
				
				// False when the selection is empty; the record loop below is then skipped.
				bool hasRecords = rs.ReadFirst();

				long  StreamPos_RecordNumber = 0;
				int   iRec			   = 0;
				int   iFld			   = rs.FieldCount;

				// Version 1 file format
				int   iVersionNum      = 1;
				bw.Write(iVersionNum);
				bw.Flush();
				// Remembers where the record count goes; 0 is written now and replaced by the real
				// count after the rows, through the seek at the end.
				StreamPos_RecordNumber  = fs.Position;
				bw.Write(iRec);
				bw.Write(iFld);
				for (int fld = 0; fld < iFld; fld++)
				{
					// The type tag is taken from m_htDatatypes by the column's TypeCode name.
					bw.Write(m_htDatatypes[Type.GetTypeCode(rs.GetFieldType(fld)).ToString()].ToString());
				}
				for (int fld = 0; fld < iFld; fld++)
				{
					string sFldName = rs.GetName(fld);
					bw.Write(sFldName);
				}

				// An empty selection writes the header alone.
				if (hasRecords)
				do
				{
					iRec++;
					progressBar1.Value = iRec;
					for (int i=0; i < rs.FieldCount; i++)
					{

						// A null field writes the negation of its field index and no value.
						if (System.DBNull.Value != rs.GetValue(i))
						{
							// Write fld#
							bw.Write(i);
							string FldName = rs.GetName(i);

							string t = m_htDatatypes[Type.GetTypeCode(rs.GetFieldType(i)).ToString()].ToString();
							if (t=="DBTYPE_I4")
							{
								int val = rs.GetInt32(i);
								bw.Write(val);
							}
							else if (t=="DBTYPE_BOOL")
							{
								bool val = (bool)rs.GetValue(i);
								bw.Write(val);
							}
							else if (t=="DBTYPE_DATE")
							{
								DateTime val = rs.GetDateTime(i);
								// The "d" format gives the short date of the current culture, so
								// the time of day is not kept.
								bw.Write(val.ToString("d"));
							}
							else if (t=="DBTYPE_WVARCHAR")
							{
								string val = (string)rs.GetValue(i);
								bw.Write(val);
							}
							else if (t=="DBTYPE_LONGVARBINARY")
							{
								System.Byte[] val= (System.Byte[])rs.GetValue(i);
								long length = val.Length;
								bw.Write(length);
								bw.Write(val, 0, (int)length);
								bw.Flush();
								bw.Flush();
							}
						}
						else
						{
							bw.Write(-i);
						}
					}
				}
				while (rs.Read());

				// Close everything
				rs.Close();

				// Let's write the number of records at the beginning of the file
				if (StreamPos_RecordNumber == fs.Seek(StreamPos_RecordNumber,SeekOrigin.Begin))
					bw.Write(iRec);
			}
			catch (SqlCeException)
			{
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
			finally
			{
				if (bw != null)
					bw.Close();
				if (fs != null)
					fs.Close();
			}
			
			progressBar1.Visible = false;
			progressBar1.Value = 0;
			buttonCancel.Enabled = true;
			buttonContinue.Enabled = true;
			buttonCancel.Visible = true;
			buttonContinue.Visible = true;

			Refresh();
			Cursor.Current = c;
		}


		/// <summary>
		/// Keeps the grid as wide as the form whenever the grid itself is resized.
		/// </summary>
		private void dataGrid1_Resize(object sender, System.EventArgs e)
		{
			dataGrid1.Width = this.Width;
		}
	}
}
