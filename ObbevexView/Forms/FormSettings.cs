/*
 * Shows and saves device settings in a tabbed Windows CE form. The constructor builds the controls
 * and shows the debug fields only on one named device. FormSettings_Load copies values from
 * Global.Settings and the database into the controls. Lists of database names are loaded lazily,
 * the first time their combo box is needed. SaveSettings writes everything back. Saving with the
 * button or Enter, and any loss of activation, closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlServerCe;
using System.Text;
using CHDatabase;

namespace iObbevex_Programmer.Forms {
	internal class FormSettings : Form {
		/// <summary>
		/// Name of the picklist that is shown selected in comboBoxPicklist and saved under
		/// "PickList".
		/// </summary>
		private string m_PickList				= "";
		/// <summary>
		/// Name of the database chosen in comboBoxButtonConfig and saved under "ButtonConfig".
		/// </summary>
		private string m_ButtonActionDB			= "";
		private int m_UserAccessLevel			= 0;
		/// <summary>
		/// Only bit 0 is changed here: it is set for Supervisor and cleared for Maintenance. Other
		/// bits are kept as loaded.
		/// </summary>
		private int m_UserMode					= 0;
		/// <summary>
		/// Holds only the last five keys typed on the form, which is just long enough to match
		/// "Super".
		/// </summary>
		private string m_KeysPressed			= "";
		/// <summary>
		/// Set once closing starts, so the picklist loop in tabControl1_SelectedIndexChanged can
		/// stop early.
		/// </summary>
		private bool m_Closing					= false;

		private TextBox textBoxIpAddress;
		private Button buttonSaveSettings;
		private TextBox textBoxUserMode;
		private CheckBox checkBoxSoundEvents;
		private ComboBox comboBoxButtonAction;
		private TabPage tabPageTrayButton;
		private ComboBox comboBoxButtonConfig;
		private TabControl tabControl1;
		private TabPage tabPageDebug;
		private Label labelIpAddress;
		private Label labelUserMode;
		private Label labelButtonMode;
		private Label labelPlaySoundEvents;
		private Label labelTrayCloneAction;
		private Label labelDBSelection;
		private TabPage tabPageDatabase;
		private Label labelPicklist;
		private ComboBox comboBoxPicklist;
		private CheckBox checkBoxSaveCloning2DB;
		private Microsoft.WindowsCE.Forms.InputPanel inpSIP;
		private Label labelComPort;
		private TextBox textBoxComPort;
		private TabPage tabPageUI;
		private RadioButton radioButtonSupervisor;
		private RadioButton radioButtonMaintenance;
		private Label label1;
		private TextBox textBoxPW1;
		private Label label2;
		private TextBox textBoxPWHint;
		private Label label3;
		private MainMenu mainMenuSettings;


		internal FormSettings() {
			InitializeComponent();

			foreach (TabPage tp in tabControl1.TabPages) {
				tp.BackColor	= Color.LightSkyBlue;
			}
			
			// Only make IpAddress and UserMode visible on the developer's device
			bool showDebug						= false;
			object vKey							= PocketRegistry.Registry.GetValueObject(PocketRegistry.Registry.RootKey.CurrentUser, "\\ControlPanel\\Owner", "Owner", null);
			if (vKey != null) {
				System.Text.UnicodeEncoding aEnc	= new System.Text.UnicodeEncoding();
				// Decodes the first 72 bytes of the registry value as UTF-16, which gives 36
				// characters, and removes the padding nulls before comparing.
				string sOwner						= aEnc.GetString((byte[])vKey, 0, 72).Replace("\0", "");
				if (sOwner.Equals("Sample Owner")) {
					showDebug						= true;
				}
			}
			labelIpAddress.Visible			= showDebug;
			labelUserMode.Visible			= showDebug;
			textBoxIpAddress.Visible		= showDebug;
			textBoxUserMode.Visible			= showDebug;
		}

		protected override void Dispose(bool disposing) {
			base.Dispose (disposing);
		}

		private void InitializeComponent() {
			this.mainMenuSettings = new MainMenu();
			this.textBoxIpAddress = new System.Windows.Forms.TextBox();
			this.labelIpAddress = new System.Windows.Forms.Label();
			this.buttonSaveSettings = new System.Windows.Forms.Button();
			this.labelUserMode = new System.Windows.Forms.Label();
			this.textBoxUserMode = new System.Windows.Forms.TextBox();
			this.checkBoxSoundEvents = new System.Windows.Forms.CheckBox();
			this.labelButtonMode = new System.Windows.Forms.Label();
			this.comboBoxButtonAction = new System.Windows.Forms.ComboBox();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPageUI = new System.Windows.Forms.TabPage();
			this.textBoxPWHint = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxPW1 = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.radioButtonSupervisor = new System.Windows.Forms.RadioButton();
			this.radioButtonMaintenance = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.labelPlaySoundEvents = new System.Windows.Forms.Label();
			this.tabPageDatabase = new System.Windows.Forms.TabPage();
			this.checkBoxSaveCloning2DB = new System.Windows.Forms.CheckBox();
			this.comboBoxPicklist = new System.Windows.Forms.ComboBox();
			this.labelPicklist = new System.Windows.Forms.Label();
			this.tabPageTrayButton = new System.Windows.Forms.TabPage();
			this.labelTrayCloneAction = new System.Windows.Forms.Label();
			this.comboBoxButtonConfig = new System.Windows.Forms.ComboBox();
			this.labelDBSelection = new System.Windows.Forms.Label();
			this.tabPageDebug = new System.Windows.Forms.TabPage();
			this.textBoxComPort = new System.Windows.Forms.TextBox();
			this.labelComPort = new System.Windows.Forms.Label();
			this.inpSIP = new Microsoft.WindowsCE.Forms.InputPanel();
			this.tabControl1.SuspendLayout();
			this.tabPageUI.SuspendLayout();
			this.tabPageDatabase.SuspendLayout();
			this.tabPageTrayButton.SuspendLayout();
			this.tabPageDebug.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBoxIpAddress
			// 
			this.textBoxIpAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxIpAddress.Location = new System.Drawing.Point(120, 48);
			this.textBoxIpAddress.Name = "textBoxIpAddress";
			this.textBoxIpAddress.Size = new System.Drawing.Size(96, 21);
			this.textBoxIpAddress.TabIndex = 4;
			this.textBoxIpAddress.Text = "0.0.0.0";
			this.textBoxIpAddress.GotFocus += new System.EventHandler(this.textBox_GotFocus);
			// 
			// labelIpAddress
			// 
			this.labelIpAddress.Location = new System.Drawing.Point(16, 50);
			this.labelIpAddress.Name = "labelIpAddress";
			this.labelIpAddress.Size = new System.Drawing.Size(100, 16);
			this.labelIpAddress.Text = "IpAddress";
			this.labelIpAddress.TextAlign = ContentAlignment.TopRight;
			// 
			// buttonSaveSettings
			// 
			this.buttonSaveSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSaveSettings.Enabled = false;
			this.buttonSaveSettings.Location = new System.Drawing.Point(56, 240);
			this.buttonSaveSettings.Name = "buttonSaveSettings";
			this.buttonSaveSettings.Size = new System.Drawing.Size(128, 24);
			this.buttonSaveSettings.TabIndex = 1;
			this.buttonSaveSettings.Text = "Save Settings";
			this.buttonSaveSettings.Click += new System.EventHandler(this.buttonSaveSettings_Click);
			// 
			// labelUserMode
			// 
			this.labelUserMode.Location = new System.Drawing.Point(16, 83);
			this.labelUserMode.Name = "labelUserMode";
			this.labelUserMode.Size = new System.Drawing.Size(100, 16);
			this.labelUserMode.Text = "UserMode";
			this.labelUserMode.TextAlign = ContentAlignment.TopRight;
			// 
			// textBoxUserMode
			// 
			this.textBoxUserMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxUserMode.Location = new System.Drawing.Point(120, 80);
			this.textBoxUserMode.Name = "textBoxUserMode";
			this.textBoxUserMode.Size = new System.Drawing.Size(96, 21);
			this.textBoxUserMode.TabIndex = 5;
			this.textBoxUserMode.Text = "0";
			this.textBoxUserMode.GotFocus += new System.EventHandler(this.textBox_GotFocus);
			// 
			// checkBoxSoundEvents
			// 
			this.checkBoxSoundEvents.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.checkBoxSoundEvents.Location = new System.Drawing.Point(32, 160);
			this.checkBoxSoundEvents.Name = "checkBoxSoundEvents";
			this.checkBoxSoundEvents.Size = new System.Drawing.Size(128, 20);
			this.checkBoxSoundEvents.TabIndex = 8;
			this.checkBoxSoundEvents.Text = "Play sound events";			
			// 
			// labelButtonMode
			// 
			this.labelButtonMode.Location = new System.Drawing.Point(8, 32);
			this.labelButtonMode.Name = "labelButtonMode";
			this.labelButtonMode.Size = new System.Drawing.Size(80, 16);
			this.labelButtonMode.Text = "Button mode:";
			// 
			// comboBoxButtonAction
			// 
			this.comboBoxButtonAction.Items.Add("Nothing");
			this.comboBoxButtonAction.Items.Add("Clone Station 1 to 2");
			this.comboBoxButtonAction.Items.Add("Clone Station 1 to Other Stations");
			this.comboBoxButtonAction.Items.Add("Clone Database to All Stations");
			this.comboBoxButtonAction.Location = new System.Drawing.Point(24, 48);
			this.comboBoxButtonAction.Name = "comboBoxButtonAction";
			this.comboBoxButtonAction.Size = new System.Drawing.Size(192, 22);
			this.comboBoxButtonAction.TabIndex = 4;
			this.comboBoxButtonAction.SelectedIndexChanged += new System.EventHandler(this.comboBoxButtonAction_SelectedIndexChanged);
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tabPageUI);
			this.tabControl1.Controls.Add(this.tabPageDatabase);
			this.tabControl1.Controls.Add(this.tabPageTrayButton);
			this.tabControl1.Controls.Add(this.tabPageDebug);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.None;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(240, 232);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabPageUI
			// 
			this.tabPageUI.Controls.Add(this.textBoxPWHint);
			this.tabPageUI.Controls.Add(this.label3);
			this.tabPageUI.Controls.Add(this.textBoxPW1);
			this.tabPageUI.Controls.Add(this.label2);
			this.tabPageUI.Controls.Add(this.radioButtonSupervisor);
			this.tabPageUI.Controls.Add(this.radioButtonMaintenance);
			this.tabPageUI.Controls.Add(this.label1);
			this.tabPageUI.Controls.Add(this.labelPlaySoundEvents);
			this.tabPageUI.Controls.Add(this.checkBoxSoundEvents);
			this.tabPageUI.Location = new System.Drawing.Point(0, 0);
			this.tabPageUI.Name = "tabPageUI";
			this.tabPageUI.Size = new System.Drawing.Size(240, 209);
			this.tabPageUI.Text = "View";
			// 
			// textBoxPWHint
			// 
			this.textBoxPWHint.Location = new System.Drawing.Point(96, 88);
			this.textBoxPWHint.Multiline = true;
			this.textBoxPWHint.Name = "textBoxPWHint";
			this.textBoxPWHint.Size = new System.Drawing.Size(128, 48);
			this.textBoxPWHint.TabIndex = 0;
			this.textBoxPWHint.GotFocus += new System.EventHandler(this.textBox_GotFocus);
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.label3.Location = new System.Drawing.Point(0, 88);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 16);
			this.label3.Text = "Password Hint";
			this.label3.TextAlign = ContentAlignment.TopRight;
			// 
			// textBoxPW1
			// 
			this.textBoxPW1.Location = new System.Drawing.Point(96, 64);
			this.textBoxPW1.Name = "textBoxPW1";
			this.textBoxPW1.PasswordChar = '*';
			this.textBoxPW1.Size = new System.Drawing.Size(128, 21);
			this.textBoxPW1.TabIndex = 2;
			this.textBoxPW1.GotFocus += new System.EventHandler(this.textBox_GotFocus);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.label2.Location = new System.Drawing.Point(0, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 16);
			this.label2.Text = "Password";
			this.label2.TextAlign = ContentAlignment.TopRight;
			// 
			// radioButtonSupervisor
			// 
			this.radioButtonSupervisor.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.radioButtonSupervisor.Location = new System.Drawing.Point(64, 42);
			this.radioButtonSupervisor.Name = "radioButtonSupervisor";
			this.radioButtonSupervisor.Size = new System.Drawing.Size(100, 20);
			this.radioButtonSupervisor.TabIndex = 4;
			this.radioButtonSupervisor.Text = "Supervisor";
			// 
			// radioButtonMaintenance
			// 
			this.radioButtonMaintenance.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.radioButtonMaintenance.Location = new System.Drawing.Point(64, 24);
			this.radioButtonMaintenance.Name = "radioButtonMaintenance";
			this.radioButtonMaintenance.Size = new System.Drawing.Size(100, 20);
			this.radioButtonMaintenance.TabIndex = 5;
			this.radioButtonMaintenance.Text = "Maintenance";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 20);
			this.label1.Text = "Mode";
			// 
			// labelPlaySoundEvents
			// 
			this.labelPlaySoundEvents.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.labelPlaySoundEvents.Location = new System.Drawing.Point(8, 8);
			this.labelPlaySoundEvents.Name = "labelPlaySoundEvents";
			this.labelPlaySoundEvents.Size = new System.Drawing.Size(216, 15);
			this.labelPlaySoundEvents.Text = "User Interface";
			// 
			// tabPageDatabase
			// 
			this.tabPageDatabase.Controls.Add(this.checkBoxSaveCloning2DB);
			this.tabPageDatabase.Controls.Add(this.comboBoxPicklist);
			this.tabPageDatabase.Controls.Add(this.labelPicklist);
			this.tabPageDatabase.Location = new System.Drawing.Point(0, 0);
			this.tabPageDatabase.Name = "tabPageDatabase";
			this.tabPageDatabase.Size = new System.Drawing.Size(232, 206);
			this.tabPageDatabase.Text = "Database";
			// 
			// checkBoxSaveCloning2DB
			// 
			this.checkBoxSaveCloning2DB.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.checkBoxSaveCloning2DB.Location = new System.Drawing.Point(16, 96);
			this.checkBoxSaveCloning2DB.Name = "checkBoxSaveCloning2DB";
			this.checkBoxSaveCloning2DB.Size = new System.Drawing.Size(200, 20);
			this.checkBoxSaveCloning2DB.TabIndex = 0;
			this.checkBoxSaveCloning2DB.Text = "Save to database when cloning";
			// 
			// comboBoxPicklist
			// 
			this.comboBoxPicklist.Enabled = false;
			this.comboBoxPicklist.Location = new System.Drawing.Point(48, 32);
			this.comboBoxPicklist.Name = "comboBoxPicklist";
			this.comboBoxPicklist.Size = new System.Drawing.Size(168, 22);
			this.comboBoxPicklist.TabIndex = 1;
			this.comboBoxPicklist.SelectedIndexChanged += new System.EventHandler(this.comboBoxPicklist_SelectedIndexChanged);
			// 
			// labelPicklist
			// 
			this.labelPicklist.Location = new System.Drawing.Point(8, 16);
			this.labelPicklist.Name = "labelPicklist";
			this.labelPicklist.Size = new System.Drawing.Size(120, 20);
			this.labelPicklist.Text = "Custom Sensor List";
			// 
			// tabPageTrayButton
			// 
			this.tabPageTrayButton.Controls.Add(this.labelTrayCloneAction);
			this.tabPageTrayButton.Controls.Add(this.comboBoxButtonConfig);
			this.tabPageTrayButton.Controls.Add(this.labelDBSelection);
			this.tabPageTrayButton.Controls.Add(this.labelButtonMode);
			this.tabPageTrayButton.Controls.Add(this.comboBoxButtonAction);
			this.tabPageTrayButton.Location = new System.Drawing.Point(0, 0);
			this.tabPageTrayButton.Name = "tabPageTrayButton";
			this.tabPageTrayButton.Size = new System.Drawing.Size(232, 206);
			this.tabPageTrayButton.Text = "Tray Button";
			// 
			// labelTrayCloneAction
			// 
			this.labelTrayCloneAction.Location = new System.Drawing.Point(8, 8);
			this.labelTrayCloneAction.Name = "labelTrayCloneAction";
			this.labelTrayCloneAction.Size = new System.Drawing.Size(216, 20);
			this.labelTrayCloneAction.Text = "Tray Clone Button Action";
			// 
			// comboBoxButtonConfig
			// 
			this.comboBoxButtonConfig.Enabled = false;
			this.comboBoxButtonConfig.Location = new System.Drawing.Point(24, 104);
			this.comboBoxButtonConfig.Name = "comboBoxButtonConfig";
			this.comboBoxButtonConfig.Size = new System.Drawing.Size(192, 22);
			this.comboBoxButtonConfig.TabIndex = 1;
			this.comboBoxButtonConfig.EnabledChanged += new System.EventHandler(this.comboBoxButtonConfig_EnabledChanged);
			this.comboBoxButtonConfig.SelectedIndexChanged += new System.EventHandler(this.comboBoxButtonConfig_SelectedIndexChanged);
			// 
			// labelDBSelection
			// 
			this.labelDBSelection.Location = new System.Drawing.Point(8, 88);
			this.labelDBSelection.Name = "labelDBSelection";
			this.labelDBSelection.Size = new System.Drawing.Size(120, 16);
			this.labelDBSelection.Text = "Database selection:";
			// 
			// tabPageDebug
			// 
			this.tabPageDebug.Controls.Add(this.textBoxComPort);
			this.tabPageDebug.Controls.Add(this.labelComPort);
			this.tabPageDebug.Controls.Add(this.labelIpAddress);
			this.tabPageDebug.Controls.Add(this.labelUserMode);
			this.tabPageDebug.Controls.Add(this.textBoxIpAddress);
			this.tabPageDebug.Controls.Add(this.textBoxUserMode);
			this.tabPageDebug.Location = new System.Drawing.Point(0, 0);
			this.tabPageDebug.Name = "tabPageDebug";
			this.tabPageDebug.Size = new System.Drawing.Size(240, 209);
			this.tabPageDebug.Text = "COM Port";
			// 
			// textBoxComPort
			// 
			this.textBoxComPort.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxComPort.Location = new System.Drawing.Point(120, 16);
			this.textBoxComPort.Name = "textBoxComPort";
			this.textBoxComPort.Size = new System.Drawing.Size(40, 21);
			this.textBoxComPort.TabIndex = 0;
			this.textBoxComPort.Text = "1";
			this.textBoxComPort.GotFocus += new System.EventHandler(this.textBox_GotFocus);
			this.textBoxComPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxComPort_KeyPress);
			// 
			// labelComPort
			// 
			this.labelComPort.Location = new System.Drawing.Point(56, 18);
			this.labelComPort.Name = "labelComPort";
			this.labelComPort.Size = new System.Drawing.Size(64, 20);
			this.labelComPort.Text = "COM Port:";
			// 
			// inpSIP
			// 
			this.inpSIP.EnabledChanged += new System.EventHandler(this.inpSIP_EnabledChanged);
			// 
			// FormSettings
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.LightSkyBlue;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.buttonSaveSettings);
			this.Menu = this.mainMenuSettings;
			this.Name = "FormSettings";
			this.Text = "ObbevexView Settings";
			this.Deactivate += new System.EventHandler(this.FormSettings_Deactivate);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormSettings_Closing);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormSettings_KeyPress);
			this.Load += new System.EventHandler(this.FormSettings_Load);
			this.tabControl1.ResumeLayout(false);
			this.tabPageUI.ResumeLayout(false);
			this.tabPageDatabase.ResumeLayout(false);
			this.tabPageTrayButton.ResumeLayout(false);
			this.tabPageDebug.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void FormSettings_KeyPress(object sender, KeyPressEventArgs e) {
			if (m_KeysPressed.Length > 4) {
				// Drops the oldest key before adding the new one, so the buffer stays at five
				// characters. Typing "xSuper" gives "xSupe", then "Supe" plus "r", which is
				// "Super".
				m_KeysPressed				= m_KeysPressed.Substring(1);
			}

			m_KeysPressed					+= e.KeyChar;
			// Runs on every keystroke, so the next key after "Super" makes this false again and
			// clears the access bits.
			UserAccessLevel					= m_KeysPressed.Equals("Super");
		}

		private void FormSettings_Load(object sender, System.EventArgs e) {
			m_UserMode						= Global.Settings.GetInt("UserMode");
			if ((m_UserMode & 1) == 1) {
				radioButtonSupervisor.Checked	= true;
			}
			else {
				radioButtonMaintenance.Checked	= true;
			}
			textBoxUserMode.Text			= m_UserMode.ToString();
			textBoxComPort.Text				= Global.Settings.GetString("ScanCOM");

			textBoxIpAddress.Enabled		= false;
			textBoxUserMode.Enabled			= false;
			m_UserAccessLevel				= Global.Settings.GetInt("UserAccessLevel");
			// Must be read before ButtonMode is applied. Setting SelectedIndex to 3 enables
			// comboBoxButtonConfig, and its EnabledChanged handler matches items against this
			// value.
			m_ButtonActionDB				= Global.Settings.GetString("ButtonConfig");
			m_PickList						= Global.Settings.GetString("PickList");
			checkBoxSaveCloning2DB.Checked	= (Global.Settings.GetInt("SaveCloning2DB") == 0) ? false : true;
			checkBoxSoundEvents.Checked		= (Global.Settings.GetInt("PlaySounds") == 0) ? false : true;
			comboBoxButtonAction.SelectedIndex = Global.Settings.GetInt("ButtonMode");

			// Runs the setter with the loaded bits so the debug text boxes are enabled to match
			// the stored access level.
			UserAccessLevel					= UserAccessLevel;
			buttonSaveSettings.Enabled		= true;
			Database db						= new Database();
			textBoxPW1.Text					= db.ConfigValue("SupervisorPassword");
			textBoxPWHint.Text				= db.ConfigValue("SupervisorPWHint");
		}

		private void FormSettings_Deactivate(object sender, System.EventArgs e) {
			// Hides the input panel first. Its EnabledChanged handler then moves the button back
			// down before the form closes.
			inpSIP.Enabled					= false;
			Close();
		}

		private void buttonSaveSettings_Click(object sender, System.EventArgs e) {
			SaveSettings();
			Close();
		}

		private void comboBoxButtonAction_SelectedIndexChanged(object sender, System.EventArgs e) {
			comboBoxButtonConfig.Enabled	= (comboBoxButtonAction.SelectedIndex == 3);
		}

		private void comboBoxButtonConfig_EnabledChanged(object sender, System.EventArgs e) {
			if (comboBoxButtonConfig.Enabled && comboBoxButtonConfig.Items.Count == 0) {
				Cursor.Current				= Cursors.WaitCursor;
				Database db					= new Database();
				int index					= -1;
				int idx;
				foreach (string pList in db.Picklist) {
					idx						= comboBoxButtonConfig.Items.Add(pList);
					// If no name matches, index stays -1 and the combo box shows no selection.
					if (m_ButtonActionDB == pList) {
						index				= idx;
					}
				}
				comboBoxButtonConfig.SelectedIndex	= index;
				Cursor.Current				= Cursors.Default;
			}
		}

		private void comboBoxPicklist_SelectedIndexChanged(object sender, System.EventArgs e) {
			m_PickList						= comboBoxPicklist.Text;
		}

		private void comboBoxButtonConfig_SelectedIndexChanged(object sender, System.EventArgs e) {
			m_ButtonActionDB				= comboBoxButtonConfig.Text;
		}

		private void inpSIP_EnabledChanged(object sender, System.EventArgs e) {
			try {
				// The button sits 5 pixels above the form bottom, or above the input panel when
				// the panel is shown. The tab control ends 5 pixels above the button. Any layout
				// exception is ignored.
				int TrayBottom				= this.Height - buttonSaveSettings.Height - 5;
				if (inpSIP.Enabled) {
					buttonSaveSettings.Top	= TrayBottom - inpSIP.Bounds.Height;
				}
				else {
					buttonSaveSettings.Top	= TrayBottom;
				}
				tabControl1.Height			= buttonSaveSettings.Top - 5;
			} catch {}
		}

		private void FormSettings_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			m_Closing							= true;
		}

		private void textBox_GotFocus(object sender, System.EventArgs e) {
			inpSIP.Enabled						= true;
		}

		private void textBoxComPort_KeyPress(object sender, KeyPressEventArgs e) {
			if (e.KeyChar == (char)Keys.Return) {
				// Marks the Enter key handled so the text box does not process it, then saves and
				// closes.
				e.Handled				= true;
				SaveSettings();
				Close();
			}
		}

		private bool UserAccessLevel {
			get {
				// True only when all four bits of 0xF00 are set. The setter turns those bits on or
				// off and leaves the others alone, so 0x005 becomes 0xF05 and then 0x005 again.
				return ((m_UserAccessLevel & 0xF00) == 0xF00);
			}
			set {
				if (value) {
					m_UserAccessLevel	|= 0xF00;
				}
				else {
					m_UserAccessLevel	&= ~0xF00;
				}
				textBoxIpAddress.Enabled			= value;
				textBoxUserMode.Enabled				= value;
			}
		}

		#region
		private void SaveSettings() {
			if (radioButtonSupervisor.Checked) {
				// With a loaded UserMode of 6, Supervisor saves 7 and Maintenance saves 6.
				m_UserMode					|= 1;
			}
			else {
				m_UserMode					&= ~1;
			}
			Global.Settings.SetValue("UserMode",			m_UserMode);
			Global.Settings.SetValue("PlaySounds",			(checkBoxSoundEvents.Checked) ? 1 : 0);
			Global.Settings.SetValue("SaveCloning2DB",		(checkBoxSaveCloning2DB.Checked) ? 1 : 0);
			Global.Settings.SetValue("ButtonMode",			comboBoxButtonAction.SelectedIndex);
			Global.Settings.SetValue("ButtonConfig",		m_ButtonActionDB);
			Global.Settings.SetValue("UserAccessLevel",		m_UserAccessLevel);
			Global.Settings.SetValue("ScanCOM",				textBoxComPort.Text);
			Global.Settings.SetValue("PickList",			m_PickList);
			// Settings are written before the password and hint go to the database, so a failure
			// in the database calls leaves the settings already saved.
			Global.Settings.Write();

			Database db							= new Database();
			db.ConfigValue("SupervisorPassword",	textBoxPW1.Text);
			db.ConfigValue("SupervisorPWHint",		textBoxPWHint.Text);
		}

		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e) {
			// "New" is added first and stays selected unless m_PickList matches a name. After that
			// the count is never zero, so the list loads only once, even if the database throws
			// and the combo box stays disabled.
			if (comboBoxPicklist.Items.Count == 0) {
				Cursor.Current					= Cursors.WaitCursor;
				int index						= comboBoxPicklist.Items.Add("New");

				try {
					Database db					= new Database();
					int idx;
					foreach (string pList in db.UniquePicks) {
						if (m_Closing) {
							break;
						}
						idx						= comboBoxPicklist.Items.Add(pList);
						if (m_PickList == pList) {
							index				= idx;
						}
					}
					comboBoxPicklist.Enabled	= true;
					comboBoxPicklist.SelectedIndex	= index;
				} catch {
				}
				Cursor.Current					= Cursors.Default;
			}
		}
		#endregion
	}
}
