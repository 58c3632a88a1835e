/*
 * Shows the application options dialog: it fills controls from a RegistrySettings object, keeps
 * Apply enabled only while some control differs from those settings, and writes the control values
 * back on Apply. The constructor lists the installed printers and the database configurations,
 * then loads the settings into the controls. The Load handler builds a Jet connection string from
 * the stored database path and install folder, and fills the pick-list combo from a DISTINCT
 * query. Every editable control routes its change event to DataChanged. Close offers to apply
 * pending changes, and Closing refuses to exit while the database clone mode has no configuration
 * selected.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using BralaVex;
using CytaVel;
using System.Drawing.Printing;
using System.Resources;
using TrayProgrammer.Class_Source;

namespace TrayProgrammer.Forms
{
	/// <summary>
	/// All handlers share the single m_RegSettings instance, which serves both as the baseline for
	/// change detection and as the object saved by Apply.
	/// </summary>
	internal class FormOptions : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox checkBoxDisplayExitQuestion;
		private System.Windows.Forms.Button buttonApply;
		private System.Windows.Forms.Button buttonDone;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButtonMaintenance;
		private System.Windows.Forms.RadioButton radioButtonSupervisor;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBoxReportPrinter;
		private System.Windows.Forms.ComboBox comboBoxLabelPrinter;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox checkBoxSaveToDB;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.TextBox textBoxDbPath;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.Button buttonDbBrowse;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.RadioButton radioButtonMPAsk;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.RadioButton radioButtonMPAlways;
		private System.Windows.Forms.RadioButton radioButtonMPNever;
		private System.Windows.Forms.ComboBox comboBoxButtonAction;
		private System.Windows.Forms.ComboBox comboBoxButtonConfig;
		private System.Windows.Forms.CheckBox checkBoxSoundsOn;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.TextBox textBoxCOMports;
		private System.Windows.Forms.Button buttonSetupPassword;
		private System.Windows.Forms.CheckBox checkBoxShowTips;
		private System.Windows.Forms.GroupBox groupBoxPickList;
		private System.Windows.Forms.ComboBox comboBoxDefaultPick;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// Reads the distinct, non-empty pick-list names. It runs on oleDbConnection1, whose
		/// designer connection string is replaced in the Load handler before the connection is
		/// opened.
		/// </summary>
		private System.Data.OleDb.OleDbCommand oleDbCommandUniquePicks;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Holds the pick-list name as last loaded or applied. Load adds it to the combo first and
		/// skips it when it comes back from the query.
		/// </summary>
		private string m_PicklistName = "";

		/// <summary>
		/// The constructor and Apply both call LoadSettings on this object. DataChanged compares
		/// controls against its current fields, so the values saved by Apply become the new
		/// baseline.
		/// </summary>
		private CytaVel.RegistrySettings m_RegSettings = new RegistrySettings();

		public FormOptions()
		{
			//
			// Required for Windows Form Designer support
			//

			InitializeComponent();
			// The wait cursor covers the printer enumeration, the configuration lookup and the
			// settings load, and it is restored at the end of the constructor.
			Cursor OldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;


			// Show installed printers
			PopulateInstalledPrintersCombos();

			// Display Configuration items (through administrator mode, available).
			comboBoxButtonConfig.Items.Clear();
			// The foreach casts each returned entry to string, so a non-string entry would throw
			// InvalidCastException.
			Controls.ucDatabase tempDB = new Controls.ucDatabase();
			ArrayList retRecord = tempDB.ConfigurationList(true);
			foreach (string Record in retRecord)
			{
				comboBoxButtonConfig.Items.Add( Record);
			}
			comboBoxButtonConfig.Text = "Select database item...";
			// Leaves no configuration selected, so ButtonConfig reads as empty until the
			// ButtonConfig setter below finds the stored name.
			comboBoxButtonConfig.SelectedIndex = -1;


			// Get application values.
			m_RegSettings.LoadSettings();
			checkBoxDisplayExitQuestion.Checked = m_RegSettings.DisplayExitQuestion;
			checkBoxShowTips.Checked = m_RegSettings.ShowTips;

			// Bit 0 of UserMode selects Supervisor. Apply changes only that bit and keeps the
			// other bits as loaded.
			if (0 != (m_RegSettings.UserMode & 1))	
			{
				radioButtonSupervisor.Checked = true;
			}
			// Exactly one access mode ends up checked. Maintenance is the default when bit 0 is
			// clear.
			radioButtonMaintenance.Checked = !radioButtonSupervisor.Checked;

			// This variable is reused for both printer lookups. FindStringExact returns -1 when
			// the name is absent.
			int itemInx;
			// A saved printer that is no longer installed leaves the combo unselected. Apply then
			// keeps the stored name.
			itemInx = comboBoxReportPrinter.FindStringExact( m_RegSettings.PrinterReports);
			if (-1 != itemInx)
			{
				comboBoxReportPrinter.SelectedIndex = itemInx;
			}
			itemInx = comboBoxLabelPrinter.FindStringExact( m_RegSettings.PrinterLabels);
			if (-1 != itemInx)
			{
				comboBoxLabelPrinter.SelectedIndex = itemInx;
			}

			checkBoxSaveToDB.Checked = m_RegSettings.SaveCloning2DB;
			textBoxDbPath.Text = m_RegSettings.DBPath;

			// LoadSettings runs first, so the DataChanged calls raised by these setters find
			// nothing changed and Apply stays disabled.
			ButtonConfig = m_RegSettings.ButtonConfig;
			ButtonMode	 = (EButtonMode)m_RegSettings.ButtonMode;
			ManualPrinting = m_RegSettings.PrintManual; 

			checkBoxSoundsOn.Checked = m_RegSettings.SoundsEnabled;
			textBoxCOMports.Text = m_RegSettings.ScanCom; 

			Cursor.Current = OldCursor;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormOptions));
			this.checkBoxDisplayExitQuestion = new System.Windows.Forms.CheckBox();
			this.buttonApply = new System.Windows.Forms.Button();
			this.buttonDone = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buttonSetupPassword = new System.Windows.Forms.Button();
			this.radioButtonSupervisor = new System.Windows.Forms.RadioButton();
			this.radioButtonMaintenance = new System.Windows.Forms.RadioButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.radioButtonMPNever = new System.Windows.Forms.RadioButton();
			this.radioButtonMPAlways = new System.Windows.Forms.RadioButton();
			this.label3 = new System.Windows.Forms.Label();
			this.radioButtonMPAsk = new System.Windows.Forms.RadioButton();
			this.comboBoxLabelPrinter = new System.Windows.Forms.ComboBox();
			this.comboBoxReportPrinter = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.comboBoxButtonConfig = new System.Windows.Forms.ComboBox();
			this.comboBoxButtonAction = new System.Windows.Forms.ComboBox();
			this.checkBoxSaveToDB = new System.Windows.Forms.CheckBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.textBoxDbPath = new System.Windows.Forms.TextBox();
			this.buttonDbBrowse = new System.Windows.Forms.Button();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.checkBoxSoundsOn = new System.Windows.Forms.CheckBox();
			this.textBoxCOMports = new System.Windows.Forms.TextBox();
			this.comboBoxDefaultPick = new System.Windows.Forms.ComboBox();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.checkBoxShowTips = new System.Windows.Forms.CheckBox();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.groupBoxPickList = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.oleDbCommandUniquePicks = new System.Data.OleDb.OleDbCommand();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.groupBoxPickList.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkBoxDisplayExitQuestion
			// 
			this.helpProvider1.SetHelpKeyword(this.checkBoxDisplayExitQuestion, "Options");
			this.helpProvider1.SetHelpNavigator(this.checkBoxDisplayExitQuestion, System.Windows.Forms.HelpNavigator.Index);
			this.helpProvider1.SetHelpString(this.checkBoxDisplayExitQuestion, "Options");
			this.checkBoxDisplayExitQuestion.Location = new System.Drawing.Point(16, 16);
			this.checkBoxDisplayExitQuestion.Name = "checkBoxDisplayExitQuestion";
			this.helpProvider1.SetShowHelp(this.checkBoxDisplayExitQuestion, true);
			this.checkBoxDisplayExitQuestion.Size = new System.Drawing.Size(144, 24);
			this.checkBoxDisplayExitQuestion.TabIndex = 1;
			this.checkBoxDisplayExitQuestion.Text = "Display Exit Verification";
			this.toolTip1.SetToolTip(this.checkBoxDisplayExitQuestion, "Check to enable the Exit Verification Dialog");
			this.checkBoxDisplayExitQuestion.Click += new System.EventHandler(this.DataChanged);
			// 
			// buttonApply
			// 
			this.buttonApply.Enabled = false;
			this.buttonApply.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.helpProvider1.SetHelpKeyword(this.buttonApply, "Options");
			this.helpProvider1.SetHelpNavigator(this.buttonApply, System.Windows.Forms.HelpNavigator.Index);
			this.helpProvider1.SetHelpString(this.buttonApply, "Options");
			this.buttonApply.Location = new System.Drawing.Point(360, 272);
			this.buttonApply.Name = "buttonApply";
			this.helpProvider1.SetShowHelp(this.buttonApply, true);
			this.buttonApply.Size = new System.Drawing.Size(64, 23);
			this.buttonApply.TabIndex = 5;
			this.buttonApply.Text = "&Apply";
			this.toolTip1.SetToolTip(this.buttonApply, "Press to accept your current changes.");
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// buttonDone
			// 
			this.buttonDone.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.helpProvider1.SetHelpKeyword(this.buttonDone, "Options");
			this.helpProvider1.SetHelpNavigator(this.buttonDone, System.Windows.Forms.HelpNavigator.Index);
			this.helpProvider1.SetHelpString(this.buttonDone, "Options");
			this.buttonDone.Location = new System.Drawing.Point(432, 272);
			this.buttonDone.Name = "buttonDone";
			this.helpProvider1.SetShowHelp(this.buttonDone, true);
			this.buttonDone.Size = new System.Drawing.Size(64, 23);
			this.buttonDone.TabIndex = 6;
			this.buttonDone.Text = "&Close";
			this.buttonDone.Click += new System.EventHandler(this.buttonDone_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.buttonSetupPassword);
			this.groupBox1.Controls.Add(this.radioButtonSupervisor);
			this.groupBox1.Controls.Add(this.radioButtonMaintenance);
			this.groupBox1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox1.Location = new System.Drawing.Point(24, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(136, 96);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Startup Access Mode";
			// 
			// buttonSetupPassword
			// 
			this.buttonSetupPassword.Location = new System.Drawing.Point(16, 64);
			this.buttonSetupPassword.Name = "buttonSetupPassword";
			this.buttonSetupPassword.Size = new System.Drawing.Size(112, 23);
			this.buttonSetupPassword.TabIndex = 2;
			this.buttonSetupPassword.Text = "Setup Password";
			this.buttonSetupPassword.Click += new System.EventHandler(this.buttonSetupPassword_Click);
			// 
			// radioButtonSupervisor
			// 
			this.helpProvider1.SetHelpKeyword(this.radioButtonSupervisor, "Options");
			this.helpProvider1.SetHelpNavigator(this.radioButtonSupervisor, System.Windows.Forms.HelpNavigator.KeywordIndex);
			this.helpProvider1.SetHelpString(this.radioButtonSupervisor, "");
			this.radioButtonSupervisor.Location = new System.Drawing.Point(16, 40);
			this.radioButtonSupervisor.Name = "radioButtonSupervisor";
			this.helpProvider1.SetShowHelp(this.radioButtonSupervisor, true);
			this.radioButtonSupervisor.TabIndex = 1;
			this.radioButtonSupervisor.Text = "Supervisor";
			this.toolTip1.SetToolTip(this.radioButtonSupervisor, "Select to enable all options");
			this.radioButtonSupervisor.Click += new System.EventHandler(this.DataChanged);
			// 
			// radioButtonMaintenance
			// 
			this.helpProvider1.SetHelpKeyword(this.radioButtonMaintenance, "Options");
			this.helpProvider1.SetHelpNavigator(this.radioButtonMaintenance, System.Windows.Forms.HelpNavigator.KeywordIndex);
			this.helpProvider1.SetHelpString(this.radioButtonMaintenance, "");
			this.radioButtonMaintenance.Location = new System.Drawing.Point(16, 16);
			this.radioButtonMaintenance.Name = "radioButtonMaintenance";
			this.helpProvider1.SetShowHelp(this.radioButtonMaintenance, true);
			this.radioButtonMaintenance.TabIndex = 0;
			this.radioButtonMaintenance.Text = "Maintenance";
			this.toolTip1.SetToolTip(this.radioButtonMaintenance, "Select to disable Configuration and Diagnostics");
			this.radioButtonMaintenance.Click += new System.EventHandler(this.DataChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.radioButtonMPNever);
			this.groupBox2.Controls.Add(this.radioButtonMPAlways);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.radioButtonMPAsk);
			this.groupBox2.Controls.Add(this.comboBoxLabelPrinter);
			this.groupBox2.Controls.Add(this.comboBoxReportPrinter);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox2.Location = new System.Drawing.Point(176, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(320, 96);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Printer Settings";
			// 
			// radioButtonMPNever
			// 
			this.radioButtonMPNever.Location = new System.Drawing.Point(136, 72);
			this.radioButtonMPNever.Name = "radioButtonMPNever";
			this.radioButtonMPNever.Size = new System.Drawing.Size(56, 16);
			this.radioButtonMPNever.TabIndex = 7;
			this.radioButtonMPNever.Text = "Never";
			this.toolTip1.SetToolTip(this.radioButtonMPNever, "Never print a sensor manual with a label");
			this.radioButtonMPNever.Visible = false;
			this.radioButtonMPNever.Click += new System.EventHandler(this.DataChanged);
			// 
			// radioButtonMPAlways
			// 
			this.radioButtonMPAlways.Location = new System.Drawing.Point(248, 72);
			this.radioButtonMPAlways.Name = "radioButtonMPAlways";
			this.radioButtonMPAlways.Size = new System.Drawing.Size(64, 16);
			this.radioButtonMPAlways.TabIndex = 6;
			this.radioButtonMPAlways.Text = "Always";
			this.toolTip1.SetToolTip(this.radioButtonMPAlways, "Always print sensor manual with a label");
			this.radioButtonMPAlways.Visible = false;
			this.radioButtonMPAlways.Click += new System.EventHandler(this.DataChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(128, 16);
			this.label3.TabIndex = 5;
			this.label3.Text = "Installation Instructions:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label3.Visible = false;
			// 
			// radioButtonMPAsk
			// 
			this.radioButtonMPAsk.Location = new System.Drawing.Point(200, 72);
			this.radioButtonMPAsk.Name = "radioButtonMPAsk";
			this.radioButtonMPAsk.Size = new System.Drawing.Size(48, 16);
			this.radioButtonMPAsk.TabIndex = 4;
			this.radioButtonMPAsk.Text = "Ask";
			this.toolTip1.SetToolTip(this.radioButtonMPAsk, "Prompt user to print sensor manual");
			this.radioButtonMPAsk.Visible = false;
			this.radioButtonMPAsk.Click += new System.EventHandler(this.DataChanged);
			// 
			// comboBoxLabelPrinter
			// 
			this.helpProvider1.SetHelpKeyword(this.comboBoxLabelPrinter, "Options");
			this.helpProvider1.SetHelpNavigator(this.comboBoxLabelPrinter, System.Windows.Forms.HelpNavigator.Index);
			this.helpProvider1.SetHelpString(this.comboBoxLabelPrinter, "Options");
			this.comboBoxLabelPrinter.Location = new System.Drawing.Point(96, 40);
			this.comboBoxLabelPrinter.Name = "comboBoxLabelPrinter";
			this.helpProvider1.SetShowHelp(this.comboBoxLabelPrinter, true);
			this.comboBoxLabelPrinter.Size = new System.Drawing.Size(216, 21);
			this.comboBoxLabelPrinter.TabIndex = 3;
			this.comboBoxLabelPrinter.SelectedIndexChanged += new System.EventHandler(this.comboBoxLabelPrinter_SelectedIndexChanged);
			// 
			// comboBoxReportPrinter
			// 
			this.helpProvider1.SetHelpKeyword(this.comboBoxReportPrinter, "Options");
			this.helpProvider1.SetHelpNavigator(this.comboBoxReportPrinter, System.Windows.Forms.HelpNavigator.KeywordIndex);
			this.helpProvider1.SetHelpString(this.comboBoxReportPrinter, "");
			this.comboBoxReportPrinter.Location = new System.Drawing.Point(96, 16);
			this.comboBoxReportPrinter.Name = "comboBoxReportPrinter";
			this.helpProvider1.SetShowHelp(this.comboBoxReportPrinter, true);
			this.comboBoxReportPrinter.Size = new System.Drawing.Size(216, 21);
			this.comboBoxReportPrinter.TabIndex = 2;
			this.comboBoxReportPrinter.SelectedIndexChanged += new System.EventHandler(this.comboBoxReportPrinter_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "Label Printer:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Report Printer:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.comboBoxButtonConfig);
			this.groupBox3.Controls.Add(this.comboBoxButtonAction);
			this.groupBox3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox3.Location = new System.Drawing.Point(24, 104);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(224, 64);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Tray Clone Button Action";
			// 
			// comboBoxButtonConfig
			// 
			this.comboBoxButtonConfig.Enabled = false;
			this.comboBoxButtonConfig.Location = new System.Drawing.Point(8, 40);
			this.comboBoxButtonConfig.Name = "comboBoxButtonConfig";
			this.comboBoxButtonConfig.Size = new System.Drawing.Size(208, 21);
			this.comboBoxButtonConfig.TabIndex = 1;
			this.toolTip1.SetToolTip(this.comboBoxButtonConfig, "Select Custom Sensor List Database configuration to use when cloning button is pressed.");
			this.comboBoxButtonConfig.SelectedIndexChanged += new System.EventHandler(this.DataChanged);
			// 
			// comboBoxButtonAction
			// 
			this.comboBoxButtonAction.Items.AddRange(new object[] {
																	  "Nothing",
																	  "Clone Station 1 to 2",
																	  "Clone Station 1 to Other Stations",
																	  "Clone Database to All Stations"});
			this.comboBoxButtonAction.Location = new System.Drawing.Point(8, 16);
			this.comboBoxButtonAction.Name = "comboBoxButtonAction";
			this.comboBoxButtonAction.Size = new System.Drawing.Size(208, 21);
			this.comboBoxButtonAction.TabIndex = 0;
			this.toolTip1.SetToolTip(this.comboBoxButtonAction, "Select Tray button action when pressed.");
			this.comboBoxButtonAction.SelectedIndexChanged += new System.EventHandler(this.comboBoxButtonAction_SelectedIndexChanged);
			// 
			// checkBoxSaveToDB
			// 
			this.helpProvider1.SetHelpKeyword(this.checkBoxSaveToDB, "Options");
			this.helpProvider1.SetHelpNavigator(this.checkBoxSaveToDB, System.Windows.Forms.HelpNavigator.Index);
			this.helpProvider1.SetHelpString(this.checkBoxSaveToDB, "Options");
			this.checkBoxSaveToDB.Location = new System.Drawing.Point(16, 16);
			this.checkBoxSaveToDB.Name = "checkBoxSaveToDB";
			this.helpProvider1.SetShowHelp(this.checkBoxSaveToDB, true);
			this.checkBoxSaveToDB.Size = new System.Drawing.Size(384, 24);
			this.checkBoxSaveToDB.TabIndex = 0;
			this.checkBoxSaveToDB.Text = "Automatically Save Cloned Sensors to Database";
			this.toolTip1.SetToolTip(this.checkBoxSaveToDB, "Check to save Cloned sensors to your database.");
			this.checkBoxSaveToDB.Click += new System.EventHandler(this.DataChanged);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.groupBox5);
			this.groupBox4.Controls.Add(this.checkBoxSaveToDB);
			this.groupBox4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox4.Location = new System.Drawing.Point(24, 168);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(472, 88);
			this.groupBox4.TabIndex = 4;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Database";
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.textBoxDbPath);
			this.groupBox5.Controls.Add(this.buttonDbBrowse);
			this.groupBox5.Location = new System.Drawing.Point(8, 40);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(456, 40);
			this.groupBox5.TabIndex = 2;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Location";
			// 
			// textBoxDbPath
			// 
			this.textBoxDbPath.Location = new System.Drawing.Point(8, 16);
			this.textBoxDbPath.Name = "textBoxDbPath";
			this.textBoxDbPath.ReadOnly = true;
			this.textBoxDbPath.Size = new System.Drawing.Size(408, 21);
			this.textBoxDbPath.TabIndex = 0;
			this.textBoxDbPath.Text = "";
			this.toolTip1.SetToolTip(this.textBoxDbPath, "Current location of your database.");
			// 
			// buttonDbBrowse
			// 
			this.helpProvider1.SetHelpKeyword(this.buttonDbBrowse, "Options");
			this.helpProvider1.SetHelpNavigator(this.buttonDbBrowse, System.Windows.Forms.HelpNavigator.Index);
			this.helpProvider1.SetHelpString(this.buttonDbBrowse, "Options");
			this.buttonDbBrowse.Location = new System.Drawing.Point(424, 16);
			this.buttonDbBrowse.Name = "buttonDbBrowse";
			this.helpProvider1.SetShowHelp(this.buttonDbBrowse, true);
			this.buttonDbBrowse.Size = new System.Drawing.Size(23, 20);
			this.buttonDbBrowse.TabIndex = 1;
			this.buttonDbBrowse.Text = "...";
			this.buttonDbBrowse.Click += new System.EventHandler(this.buttonDbBrowse_Click);
			// 
			// checkBoxSoundsOn
			// 
			this.checkBoxSoundsOn.Location = new System.Drawing.Point(16, 40);
			this.checkBoxSoundsOn.Name = "checkBoxSoundsOn";
			this.checkBoxSoundsOn.Size = new System.Drawing.Size(104, 16);
			this.checkBoxSoundsOn.TabIndex = 2;
			this.checkBoxSoundsOn.Text = "Enable sounds";
			this.toolTip1.SetToolTip(this.checkBoxSoundsOn, "Turns ON/OFF the playing of sounds when various events occur.");
			this.checkBoxSoundsOn.Click += new System.EventHandler(this.DataChanged);
			// 
			// textBoxCOMports
			// 
			this.helpProvider1.SetHelpKeyword(this.textBoxCOMports, "Options");
			this.helpProvider1.SetHelpNavigator(this.textBoxCOMports, System.Windows.Forms.HelpNavigator.KeywordIndex);
			this.textBoxCOMports.Location = new System.Drawing.Point(5, 16);
			this.textBoxCOMports.Name = "textBoxCOMports";
			this.helpProvider1.SetShowHelp(this.textBoxCOMports, true);
			this.textBoxCOMports.TabIndex = 0;
			this.textBoxCOMports.Text = "";
			this.toolTip1.SetToolTip(this.textBoxCOMports, "Enter COM ports to scan. (Examples: 1-4 or 1,3-5,8)");
			this.textBoxCOMports.TextChanged += new System.EventHandler(this.DataChanged);
			// 
			// comboBoxDefaultPick
			// 
			this.comboBoxDefaultPick.Location = new System.Drawing.Point(68, 16);
			this.comboBoxDefaultPick.Name = "comboBoxDefaultPick";
			this.comboBoxDefaultPick.Size = new System.Drawing.Size(136, 21);
			this.comboBoxDefaultPick.TabIndex = 2;
			this.toolTip1.SetToolTip(this.comboBoxDefaultPick, "Select the list of configuration items to be displayed.");
			this.comboBoxDefaultPick.SelectedIndexChanged += new System.EventHandler(this.DataChanged);
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.checkBoxShowTips);
			this.groupBox6.Controls.Add(this.checkBoxSoundsOn);
			this.groupBox6.Controls.Add(this.checkBoxDisplayExitQuestion);
			this.groupBox6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox6.Location = new System.Drawing.Point(256, 104);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(240, 64);
			this.groupBox6.TabIndex = 3;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Verifications";
			// 
			// checkBoxShowTips
			// 
			this.checkBoxShowTips.Location = new System.Drawing.Point(136, 40);
			this.checkBoxShowTips.Name = "checkBoxShowTips";
			this.checkBoxShowTips.Size = new System.Drawing.Size(80, 16);
			this.checkBoxShowTips.TabIndex = 3;
			this.checkBoxShowTips.Text = "Show Tips";
			this.checkBoxShowTips.CheckedChanged += new System.EventHandler(this.DataChanged);
			// 
			// helpProvider1
			// 
			this.helpProvider1.HelpNamespace = "TrayProgrammer.chm";
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.textBoxCOMports);
			this.groupBox7.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox7.Location = new System.Drawing.Point(24, 256);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(112, 40);
			this.groupBox7.TabIndex = 7;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "COM port scan";
			this.groupBox7.Validated += new System.EventHandler(this.DataChanged);
			// 
			// groupBoxPickList
			// 
			this.groupBoxPickList.Controls.Add(this.comboBoxDefaultPick);
			this.groupBoxPickList.Controls.Add(this.label4);
			this.groupBoxPickList.Location = new System.Drawing.Point(144, 256);
			this.groupBoxPickList.Name = "groupBoxPickList";
			this.groupBoxPickList.Size = new System.Drawing.Size(208, 40);
			this.groupBoxPickList.TabIndex = 8;
			this.groupBoxPickList.TabStop = false;
			this.groupBoxPickList.Text = "Custom Sensor List";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(4, 20);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 16);
			this.label4.TabIndex = 0;
			this.label4.Text = "Display List:";
			// 
			// oleDbCommandUniquePicks
			// 
			this.oleDbCommandUniquePicks.CommandText = "SELECT DISTINCT PickListName FROM TBL_SensorConfigurations WHERE (PickListName <>" +
				" \'\')";
			this.oleDbCommandUniquePicks.Connection = this.oleDbConnection1;
			// 
			// oleDbConnection1
			// 
			this.oleDbConnection1.ConnectionString = "Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Registry Path=;Jet OLEDB:Database L" +
				"ocking Mode=0;Data Source=\"C:\\data\\TrayProgrammer\\Misc Deliverables\\TrayProgrammer.mdb" +
				"\";Mode=Share Deny None;Jet OLEDB:Engine Type=4;Provider=\"Microsoft.Jet.OLEDB.4.0" +
				"\";Jet OLEDB:System database=;Jet OLEDB:SFP=False;persist security info=False;Ex" +
				"tended Properties=;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:Encry" +
				"pt Database=False;Jet OLEDB:Create System Database=False;Jet OLEDB:Don\'t Copy Loc" +
				"ale on Compact=False;User ID=Admin;Jet OLEDB:Global Bulk Transactions=1";
			// 
			// FormOptions
			// 
			this.AcceptButton = this.buttonDone;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(520, 312);
			this.Controls.Add(this.groupBoxPickList);
			this.Controls.Add(this.groupBox7);
			this.Controls.Add(this.groupBox6);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonDone);
			this.Controls.Add(this.buttonApply);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.helpProvider1.SetHelpKeyword(this, "Options");
			this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Index);
			this.helpProvider1.SetHelpString(this, "Options");
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormOptions";
			this.helpProvider1.SetShowHelp(this, false);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormOptions_Closing);
			this.Load += new System.EventHandler(this.FormOptions_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox7.ResumeLayout(false);
			this.groupBoxPickList.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs after the constructor, so m_RegSettings already holds the loaded DBPath, InstallDir
		/// and DefaultPick.
		/// </summary>
		private void FormOptions_Load(object sender, System.EventArgs e)
		{
			// InstallDir is joined without a separator, so it is expected to end with a backslash.
			helpProvider1.HelpNamespace = m_RegSettings.InstallDir + "TrayProgrammer.chm";
			

			radioButtonMaintenance.Focus();
		

			// Create pick list
			string dataSource = m_RegSettings.DBPath;				
			// The value is two quote characters, so Password={0} receives an empty quoted value.
			string dbPwd = "\"\"";				
			string sysPwd = "<DATABASE_PASSWORD>";
			// Quoted so an install folder containing spaces stays one value in the connection
			// string.
			string SystemDB = "\"" + m_RegSettings.InstallDir + "MySystem.mdw\"";
			string connectStr = "Provider=Microsoft.Jet.OLEDB.4.0;Password={0};User ID=Admin;Data Source={1};Mode=Share Deny None;Extended Properties=\"\";Jet OLEDB:System database={2};Jet OLEDB:Registry Path=\"\";Jet OLEDB:Database Password=\"{3}\";Jet OLEDB:Engine Type=4;Jet OLEDB:Database Locking Mode=0;Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Global Bulk Transactions=1;Jet OLEDB:New Database Password=\"\";Jet OLEDB:Create System Database=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:SFP=False";

			// The placeholders are {0} password, {1} data source, {2} system database and {3}
			// database password. The argument order must match.
			string connAccess = string.Format(connectStr, dbPwd, dataSource, SystemDB, sysPwd);
			// This replaces the designer's connection string before Open, so the pick-list query
			// reads the database at the stored DBPath.
			oleDbConnection1.ConnectionString = connAccess;

			// Main pick list
			m_PicklistName = m_RegSettings.DefaultPick;
			comboBoxDefaultPick.Items.Clear();
			// The saved list name goes in first, so it stays selectable even when the database
			// query fails. The loop then skips it to avoid a duplicate.
			comboBoxDefaultPick.Items.Add( m_PicklistName);
			// Only OleDbException is caught. Any other exception from Open or the reader leaves
			// this handler.
			try
			{
				oleDbConnection1.Open();
				
				System.Data.OleDb.OleDbDataReader dbReader = oleDbCommandUniquePicks.ExecuteReader();
				while (dbReader.Read())
				{	
					// The WHERE clause excludes empty names, and under SQL comparison rules it
					// also excludes NULL ones, so column 0 is a non-null string here. The length
					// check adds a second guard.
					string PickName = dbReader.GetString(0);
					if ((0 != PickName.Length) && (m_PicklistName != PickName))
						comboBoxDefaultPick.Items.Add( PickName);

				}
				dbReader.Close();
			}
			catch (System.Data.OleDb.OleDbException ex)
			{
				// After an error the combo still holds the saved name and, below, the "New" item.
				MessageBoxEx.Show( this, ex.Message, "Database Error");
			}

			// Always add item for "new pick" and auto-select it
			if (comboBoxDefaultPick.FindString( "New") < 0)
				comboBoxDefaultPick.Items.Add( "New");
			// Selecting the item raises DataChanged, which compares it against the loaded
			// DefaultPick.
			comboBoxDefaultPick.SelectedItem = m_PicklistName;
		}

		/// <summary>
		/// Apply reloads the settings, overwrites the fields this dialog edits, saves the settings
		/// and disables itself. Fields that no control here shows keep their stored values.
		/// </summary>
		private void buttonApply_Click(object sender, System.EventArgs e)
		{
			Button src = (Button) sender;

			// Certain items are not updated, so load settings first
			m_RegSettings.LoadSettings();

			m_RegSettings.ShowTips = checkBoxShowTips.Checked;
			m_RegSettings.DisplayExitQuestion = checkBoxDisplayExitQuestion.Checked;
			
			if (radioButtonMaintenance.Checked)
			{
				// Only bit 0 changes. For example, UserMode 5 becomes 4 under Maintenance, and 4
				// becomes 5 under Supervisor.
				m_RegSettings.UserMode &= ~1;
			}
			else
			{
				m_RegSettings.UserMode |= 1;
			}

			// With no selection, the stored printer name is left as it was.
			if (-1 != comboBoxReportPrinter.SelectedIndex)
				m_RegSettings.PrinterReports = comboBoxReportPrinter.Text;
			if (-1 != comboBoxLabelPrinter.SelectedIndex)
				m_RegSettings.PrinterLabels = comboBoxLabelPrinter.Text;

			m_RegSettings.SaveCloning2DB = checkBoxSaveToDB.Checked;
			m_RegSettings.DBPath = textBoxDbPath.Text;

			// ButtonConfig may be empty here. Closing, not Apply, rejects DBToAll without a
			// configuration.
			m_RegSettings.ButtonMode = (int) ButtonMode;
			m_RegSettings.ButtonConfig = ButtonConfig; 

			m_RegSettings.PrintManual = ManualPrinting; 

			m_RegSettings.SoundsEnabled = checkBoxSoundsOn.Checked;
			// Spaces are removed, for example "1, 3-5" is saved as "1,3-5".
			m_RegSettings.ScanCom = textBoxCOMports.Text.Replace(" ", ""); 

			// Save 'DefaultPick' list
			m_RegSettings.DefaultPick = comboBoxDefaultPick.Text;
			// Keeps the field in step with the saved name, the same way Load sets it.
			m_PicklistName = m_RegSettings.DefaultPick;
								
			// Once the settings are saved, the controls match the baseline, so Apply is switched
			// off.
			m_RegSettings.SaveSettings();
			buttonApply.Enabled = false;
		}

		/// <summary>
		/// Enables Apply only while some control differs from the loaded settings. Checking stops
		/// at the first difference. The printer combos count only when an item is selected.
		/// </summary>
		private void DataChanged(object sender, System.EventArgs e)
		{
			bool	changed = false;

			if (!changed)
			if (m_RegSettings.DisplayExitQuestion != checkBoxDisplayExitQuestion.Checked) 
				changed = true;
			if (!changed)
			if (m_RegSettings.ShowTips != checkBoxShowTips.Checked) 
				changed = true;
			if (!changed)
			if ((0 != (m_RegSettings.UserMode & 1)) != !radioButtonMaintenance.Checked) 
				changed = true;
			if (!changed)
			if (-1 != comboBoxReportPrinter.SelectedIndex)
			if (m_RegSettings.PrinterReports != comboBoxReportPrinter.Text) 
				changed = true;
			if (!changed)
			if (-1 != comboBoxLabelPrinter.SelectedIndex)
			if (m_RegSettings.PrinterLabels != comboBoxLabelPrinter.Text) 
				changed = true;
			if (!changed)
			if (m_RegSettings.SaveCloning2DB != checkBoxSaveToDB.Checked) 
				changed = true;
			if (!changed)
			if (m_RegSettings.DBPath != textBoxDbPath.Text) 
				changed = true;
			if (!changed)
			if ((int)ButtonMode != m_RegSettings.ButtonMode) 
				changed = true;
			if (!changed)
			if (m_RegSettings.PrintManual != ManualPrinting) 
				changed = true;
			if (!changed) 
				if (m_RegSettings.ButtonMode != comboBoxButtonAction.SelectedIndex) 
					changed = true;
			if (!changed)
				if (m_RegSettings.ButtonConfig != ButtonConfig) 
				changed = true;
			if (!changed)
				if (m_RegSettings.SoundsEnabled != checkBoxSoundsOn.Checked) 
					changed = true;
			if (!changed)
			if (m_RegSettings.ScanCom != textBoxCOMports.Text) 
				changed = true;
			if (!changed)
			if (m_RegSettings.DefaultPick != comboBoxDefaultPick.Text)
				changed = true;

			// Every call recomputes the flag from scratch, so reverting a control to its loaded
			// value disables Apply again.
			buttonApply.Enabled = changed;
		}

		private void buttonDone_Click(object sender, System.EventArgs e)
		{
			Button src = (Button) sender;
			// An enabled Apply means there are unsaved changes. PerformClick works only because
			// the button is enabled here.
			if (buttonApply.Enabled)
			{
				DialogResult dlgRes;
				// Yes runs the Apply handler. No discards the edits. In both cases Close follows,
				// and it still passes through FormOptions_Closing, which may cancel it.
				dlgRes = MessageBoxEx.Show( this, ZalvaRel.CyneNo.ResString(116), "Options", MessageBoxButtons.YesNo);
				if (DialogResult.Yes == dlgRes)
				{
					buttonApply.PerformClick();
				}
			}
			Close();
		}

		/// <summary>
		/// Like the label printer below, a selection change is sent to DataChanged with the same
		/// sender and arguments.
		/// </summary>
		private void comboBoxReportPrinter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataChanged(sender, e);
		}

		private void comboBoxLabelPrinter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataChanged(sender, e);
		}

		private void buttonDbBrowse_Click(object sender, System.EventArgs e)
		{
			Button src = (Button) sender;

			// Starts at Retry so the folder dialog opens once. It opens again only when the user
			// picks Retry after the file was not found.
			DialogResult	dlgRes = DialogResult.Retry;
			while (dlgRes == DialogResult.Retry)
			{
				// The start folder comes from the current path on each pass, so after a failed
				// pick the dialog reopens at the previous location.
				string	initDir = textBoxDbPath.Text;
				// Opens at the folder of the current file, for example
				// "D:\Data\TrayProgrammer.mdb" opens at "D:\Data".
				int i = initDir.LastIndexOf( "\\");

				// A path without a backslash is used whole as the start folder.
				if (-1 != i)
					initDir = initDir.Substring( 0, i);

				folderBrowserDialog1.ShowNewFolderButton = false;
				folderBrowserDialog1.Description = ZalvaRel.CyneNo.ResString(117);
				folderBrowserDialog1.SelectedPath = initDir;
				// Cancel gives a result other than Retry, which ends the loop and leaves
				// textBoxDbPath unchanged.
				dlgRes = folderBrowserDialog1.ShowDialog(this);
				if (DialogResult.OK == dlgRes)
				{
					// A folder is accepted only if it already contains TrayProgrammer.mdb.
					string	path = folderBrowserDialog1.SelectedPath + "\\TrayProgrammer.mdb";
					System.IO.FileInfo ff = new System.IO.FileInfo( path);
					if (ff.Exists)
					{
						textBoxDbPath.Text = path;
						// textBoxDbPath is read-only, so this explicit call is the only route by
						// which a new path reaches change detection.
						DataChanged(sender, e);
					}
					else
					{
						// Retry restarts the loop and reopens the folder dialog. Cancel ends the
						// loop.
						dlgRes = MessageBoxEx.Show( this, ZalvaRel.CyneNo.ResString(508), "Error", 
							MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
					}
				}
			}

		}

		private void comboBoxButtonAction_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 3 is "Clone Database to All Stations". It must stay equal to
			// EButtonMode.DBToAll, because ButtonMode casts the combo index straight to the enum.
			comboBoxButtonConfig.Enabled = ( 3 == comboBoxButtonAction.SelectedIndex);

			DataChanged(sender, e);
		}

		private void FormOptions_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closing runs on every close path, including Close() from the Close button and the
			// title-bar box. DBToAll with no configuration selected cancels the close, so the user
			// must pick a configuration or another mode first.
			if ((EButtonMode.DBToAll == ButtonMode) && (0 == ButtonConfig.Length))
			{
				e.Cancel = true;
				MessageBoxEx.Show( this, "Select another Button Mode or select a Database Configuration", "Error");
				comboBoxButtonConfig.Focus();
			}
		}

		/// <summary>
		/// The enum values must follow the item order of comboBoxButtonAction. A stored value
		/// outside 0-3 makes the setter throw ArgumentOutOfRangeException.
		/// </summary>
		private EButtonMode ButtonMode
		{
			// With nothing selected, the getter returns -1 cast to EButtonMode.
			get {return (EButtonMode) comboBoxButtonAction.SelectedIndex;}
			set {comboBoxButtonAction.SelectedIndex = (int) value;}
			
			
		}
		/// <summary>
		/// Maps the selected configuration item to its text and maps a stored name back to a
		/// selection.
		/// </summary>
		private string ButtonConfig
		{
			get 
				{
					int index = comboBoxButtonConfig.SelectedIndex;
					// Returns an empty string when nothing is selected, which the Closing check
					// treats as no configuration.
					if (-1 != index) return (string) comboBoxButtonConfig.Items[index];
					return (string) "";
				}
			set 
				{
				// A name that is not in the list gives -1 and clears the selection.
				int index = comboBoxButtonConfig.FindStringExact( value);
				// Setting SelectedIndex raises SelectedIndexChanged, which is wired to
				// DataChanged.
				comboBoxButtonConfig.SelectedIndex = index; 
				} 
		}

		/// <summary>
		/// 0 is Never, 1 is Ask and 2 is Always. When no button is checked the value reads as 0.
		/// The setter ignores other values and leaves the buttons unchanged.
		/// </summary>
		private int ManualPrinting
		{
			get
			{
				if (radioButtonMPNever.Checked)
					return 0;
				if (radioButtonMPAsk.Checked)
					return 1;
				if (radioButtonMPAlways.Checked)
					return 2;
				// The fallback makes "none checked" indistinguishable from Never.
				return 0;
			}
			set
			{
				switch (value)
				{
					case 0:
						radioButtonMPNever.Checked = true;
						break;
					case 1:
						radioButtonMPAsk.Checked = true;
						break;
					case 2:
						radioButtonMPAlways.Checked = true;
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// Each printer name is added to both combos. With no installed printers, both combos stay
		/// empty and unselected.
		/// </summary>
		private void PopulateInstalledPrintersCombos()
		{
			// Both combos get the same list in the same order.
			foreach (string	printer in PrinterSettings.InstalledPrinters)
			{
				comboBoxReportPrinter.Items.Add(printer);
				comboBoxLabelPrinter.Items.Add(printer);
			}
		}

		private void buttonSetupPassword_Click(object sender, System.EventArgs e)
		{
			// The password dialog is modal. A form shown with ShowDialog is not disposed when it
			// closes, so Dispose is called once ShowDialog returns.
			Forms.FormPasswordSetup dlg = new Forms.FormPasswordSetup();
			dlg.ShowDialog();
			dlg.Dispose();
		}


	
	}
}
