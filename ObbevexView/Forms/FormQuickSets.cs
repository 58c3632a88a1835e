/*
 * Windows Forms dialog for picking one sensor from the ports in Global.SensorPorts and sending it
 * quick setting commands: output mode, output type, immunity level, user configuration save and
 * load, factory restore, and a final flash through Program Sensor. The combo box sets
 * m_SelectedSensorPort, and every command handler works on that port and does nothing while it is
 * null. UpdateControls walks the form and its panels, enabling each option only when the selected
 * sensor reports that command as available and unchecking every radio button. Status change events
 * from the ports rebuild the combo list through UpdateSensorList; the form subscribes on Load and
 * unsubscribes on Closing. A setting command that returns zero enables Program Sensor, and a
 * successful flash disables it again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using ZalvaRel;
using BralaVex;
using CHSystem;
using BriroMex;
using BriroMexPort;

namespace iObbevex_Programmer.Forms
{
	internal class FormQuickSets : Form
	{
		#region Windows controls

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.RadioButton radioButtonNO;
		private System.Windows.Forms.RadioButton radioButtonNC;
		private System.Windows.Forms.RadioButton radioButtonAuto;
		private System.Windows.Forms.RadioButton radioButtonNPN;
		private System.Windows.Forms.RadioButton radioButtonPNP;
		private System.Windows.Forms.RadioButton radioButtonLow;
		private System.Windows.Forms.RadioButton radioButtonMed;
		private System.Windows.Forms.RadioButton radioButtonHigh;
		private System.Windows.Forms.Label labelModeNormally;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.RadioButton radioButtonRestoreFactoryDefaults;
		private System.Windows.Forms.Button buttonSaveChanges;
		private System.Windows.Forms.Button buttonSaveUserCfg;
		private System.Windows.Forms.Button buttonLoadUserCfg;
		private System.Windows.Forms.ComboBox comboBoxSensorPorts;
		#endregion

		private BriroMexPort.SensorPort m_SelectedSensorPort = null;

		// Utility to relate controls to SensorPort.ESensorCMD
		private Hashtable m_htControls = new Hashtable();
		/// <summary>
		/// Maps each combo box item index, boxed as an int, to its SensorPort. Keys follow the
		/// combo box order, not the order of Global.SensorPorts, because ports without a sensor are
		/// skipped.
		/// </summary>
		private Hashtable m_htSensorSelections = new Hashtable();

		/// <summary>
		/// The lookup table is filled after InitializeComponent, but it is first read only when a
		/// sensor is selected, so the order here does not matter to UpdateControls.
		/// </summary>
		internal FormQuickSets()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Keys are control captions, not control names: UpdateControls looks up each radio
			// button's or button's Text to find the command whose availability decides whether
			// that control is enabled.
			m_htControls.Add("Auto"    , ESensorCMD.EnableAutoConfig);
			m_htControls.Add("Open"    , ESensorCMD.CH1NormallyOpen);
			m_htControls.Add("Closed"  , ESensorCMD.CH1NormallyClosed);
			m_htControls.Add("NPN"     , ESensorCMD.SetSetSinkingNPN);
			m_htControls.Add("PNP"     , ESensorCMD.SetPNPOrPLC);
			m_htControls.Add("Low"     , ESensorCMD.SetSensorSlow);
			m_htControls.Add("Medium"  , ESensorCMD.SetSensorMedium);
			m_htControls.Add("High"    , ESensorCMD.SetSensorFast);
			m_htControls.Add("Save"    , ESensorCMD.UserCnfgBackup);
			m_htControls.Add("Load"    , ESensorCMD.UserCnfgRestore);
			m_htControls.Add("Restore Factory Defaults" , ESensorCMD.FactoryRestore);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.radioButtonNO = new System.Windows.Forms.RadioButton();
			this.radioButtonNC = new System.Windows.Forms.RadioButton();
			this.radioButtonAuto = new System.Windows.Forms.RadioButton();
			this.radioButtonNPN = new System.Windows.Forms.RadioButton();
			this.radioButtonPNP = new System.Windows.Forms.RadioButton();
			this.radioButtonLow = new System.Windows.Forms.RadioButton();
			this.radioButtonMed = new System.Windows.Forms.RadioButton();
			this.radioButtonHigh = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.labelModeNormally = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.comboBoxSensorPorts = new System.Windows.Forms.ComboBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.buttonLoadUserCfg = new System.Windows.Forms.Button();
			this.buttonSaveUserCfg = new System.Windows.Forms.Button();
			this.radioButtonRestoreFactoryDefaults = new System.Windows.Forms.RadioButton();
			this.buttonSaveChanges = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// radioButtonNO
			// 
			this.radioButtonNO.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.radioButtonNO.Location = new System.Drawing.Point(112, 2);
			this.radioButtonNO.Name = "radioButtonNO";
			this.radioButtonNO.TabIndex = 2;
			this.radioButtonNO.Size = new System.Drawing.Size(56, 20);
			this.radioButtonNO.Text = "Open";
			this.radioButtonNO.CheckedChanged += new System.EventHandler(this.radioButtonNO_CheckedChanged);
			// 
			// radioButtonNC
			// 
			this.radioButtonNC.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.radioButtonNC.Location = new System.Drawing.Point(176, 2);
			this.radioButtonNC.Name = "radioButtonNC";
			this.radioButtonNC.TabIndex = 1;
			this.radioButtonNC.Size = new System.Drawing.Size(64, 20);
			this.radioButtonNC.Text = "Closed";
			this.radioButtonNC.CheckedChanged += new System.EventHandler(this.radioButtonNC_CheckedChanged);
			// 
			// radioButtonAuto
			// 
			this.radioButtonAuto.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.radioButtonAuto.Location = new System.Drawing.Point(64, 2);
			this.radioButtonAuto.Name = "radioButtonAuto";
			this.radioButtonAuto.TabIndex = 3;
			this.radioButtonAuto.Size = new System.Drawing.Size(48, 20);
			this.radioButtonAuto.Text = "Auto";
			this.radioButtonAuto.CheckedChanged += new System.EventHandler(this.radioButtonAuto_CheckedChanged);
			// 
			// radioButtonNPN
			// 
			this.radioButtonNPN.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.radioButtonNPN.Location = new System.Drawing.Point(112, 2);
			this.radioButtonNPN.Name = "radioButtonNPN";
			this.radioButtonNPN.TabIndex = 2;
			this.radioButtonNPN.Size = new System.Drawing.Size(48, 20);
			this.radioButtonNPN.Text = "NPN";
			this.radioButtonNPN.CheckedChanged += new System.EventHandler(this.radioButtonNPN_CheckedChanged);
			// 
			// radioButtonPNP
			// 
			this.radioButtonPNP.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.radioButtonPNP.Location = new System.Drawing.Point(176, 2);
			this.radioButtonPNP.Name = "radioButtonPNP";
			this.radioButtonPNP.TabIndex = 1;
			this.radioButtonPNP.Size = new System.Drawing.Size(48, 20);
			this.radioButtonPNP.Text = "PNP";
			this.radioButtonPNP.CheckedChanged += new System.EventHandler(this.radioButtonPNP_CheckedChanged);
			// 
			// radioButtonLow
			// 
			this.radioButtonLow.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.radioButtonLow.Location = new System.Drawing.Point(64, 2);
			this.radioButtonLow.Name = "radioButtonLow";
			this.radioButtonLow.TabIndex = 0;
			this.radioButtonLow.Size = new System.Drawing.Size(48, 20);
			this.radioButtonLow.Text = "Low";
			this.radioButtonLow.CheckedChanged += new System.EventHandler(this.radioButtonLow_CheckedChanged);
			// 
			// radioButtonMed
			// 
			this.radioButtonMed.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.radioButtonMed.Location = new System.Drawing.Point(112, 2);
			this.radioButtonMed.Name = "radioButtonMed";
			this.radioButtonMed.TabIndex = 1;
			this.radioButtonMed.Size = new System.Drawing.Size(64, 20);
			this.radioButtonMed.Text = "Medium";
			this.radioButtonMed.CheckedChanged += new System.EventHandler(this.radioButtonMed_CheckedChanged);
			// 
			// radioButtonHigh
			// 
			this.radioButtonHigh.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.radioButtonHigh.Location = new System.Drawing.Point(176, 2);
			this.radioButtonHigh.Name = "radioButtonHigh";
			this.radioButtonHigh.TabIndex = 2;
			this.radioButtonHigh.Size = new System.Drawing.Size(48, 20);
			this.radioButtonHigh.Text = "High";
			this.radioButtonHigh.CheckedChanged += new System.EventHandler(this.radioButtonHigh_CheckedChanged);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(8, 3);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 20);
			this.label1.Text = "User Configuration";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.label2.Location = new System.Drawing.Point(8, 4);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 20);
			this.label2.Text = "Immunity";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.label3.Location = new System.Drawing.Point(8, 4);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 16);
			this.label3.Text = "Type";
			// 
			// labelModeNormally
			// 
			this.labelModeNormally.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.labelModeNormally.Location = new System.Drawing.Point(8, 4);
			this.labelModeNormally.Name = "labelModeNormally";
			this.labelModeNormally.Size = new System.Drawing.Size(88, 20);
			this.labelModeNormally.Text = "Mode Normally";
			// 
			// label5
			// 
			this.label5.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.label5.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.label5.Location = new System.Drawing.Point(0, 0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(100, 20);
			this.label5.Text = "Select sensor";
			// 
			// comboBoxSensorPorts
			// 
			this.comboBoxSensorPorts.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.comboBoxSensorPorts.Location = new System.Drawing.Point(8, 16);
			this.comboBoxSensorPorts.Name = "comboBoxSensorPorts";
			this.comboBoxSensorPorts.Size = new System.Drawing.Size(224, 22);
			this.comboBoxSensorPorts.TabIndex = 6;
			this.comboBoxSensorPorts.SelectedIndexChanged += new System.EventHandler(this.comboBoxSensorPorts_SelectedIndexChanged);
			// 
			// panel1
			// 
			this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panel1.BackColor = System.Drawing.Color.LightSkyBlue;
			this.panel1.Controls.Add(this.labelModeNormally);
			this.panel1.Controls.Add(this.radioButtonNC);
			this.panel1.Controls.Add(this.radioButtonNO);
			this.panel1.Location = new System.Drawing.Point(8, 40);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(232, 24);
			// 
			// panel2
			// 
			this.panel2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panel2.BackColor = System.Drawing.Color.LightSkyBlue;
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.radioButtonPNP);
			this.panel2.Controls.Add(this.radioButtonNPN);
			this.panel2.Controls.Add(this.radioButtonAuto);
			this.panel2.Location = new System.Drawing.Point(8, 72);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(232, 24);
			// 
			// panel3
			// 
			this.panel3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panel3.BackColor = System.Drawing.Color.LightSkyBlue;
			this.panel3.Controls.Add(this.radioButtonLow);
			this.panel3.Controls.Add(this.radioButtonMed);
			this.panel3.Controls.Add(this.radioButtonHigh);
			this.panel3.Controls.Add(this.label2);
			this.panel3.Location = new System.Drawing.Point(8, 104);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(232, 24);
			// 
			// panel4
			// 
			this.panel4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panel4.BackColor = System.Drawing.Color.LightSkyBlue;
			this.panel4.Controls.Add(this.buttonLoadUserCfg);
			this.panel4.Controls.Add(this.buttonSaveUserCfg);
			this.panel4.Controls.Add(this.label1);
			this.panel4.Location = new System.Drawing.Point(8, 200);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(232, 24);
			// 
			// buttonLoadUserCfg
			// 
			this.buttonLoadUserCfg.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.buttonLoadUserCfg.Location = new System.Drawing.Point(175, 2);
			this.buttonLoadUserCfg.Name = "buttonLoadUserCfg";
			this.buttonLoadUserCfg.Size = new System.Drawing.Size(48, 20);
			this.buttonLoadUserCfg.TabIndex = 0;
			this.buttonLoadUserCfg.Text = "Load";
			this.buttonLoadUserCfg.Click += new System.EventHandler(this.buttonLoadUserCfg_Click);
			// 
			// buttonSaveUserCfg
			// 
			this.buttonSaveUserCfg.Location = new System.Drawing.Point(119, 2);
			this.buttonSaveUserCfg.Name = "buttonSaveUserCfg";
			this.buttonSaveUserCfg.Size = new System.Drawing.Size(48, 20);
			this.buttonSaveUserCfg.TabIndex = 1;
			this.buttonSaveUserCfg.Text = "Save";
			this.buttonSaveUserCfg.Click += new System.EventHandler(this.buttonSaveUserCfg_Click);
			// 
			// radioButtonRestoreFactoryDefaults
			// 
			this.radioButtonRestoreFactoryDefaults.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.radioButtonRestoreFactoryDefaults.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.radioButtonRestoreFactoryDefaults.Location = new System.Drawing.Point(40, 232);
			this.radioButtonRestoreFactoryDefaults.Name = "radioButtonRestoreFactoryDefaults";
			this.radioButtonRestoreFactoryDefaults.Size = new System.Drawing.Size(160, 20);
			this.radioButtonRestoreFactoryDefaults.TabIndex = 1;
			this.radioButtonRestoreFactoryDefaults.Text = "Restore Factory Defaults";
			this.radioButtonRestoreFactoryDefaults.Click += new System.EventHandler(this.radioButtonRestoreFactoryDefaults_Click);
			// 
			// buttonSaveChanges
			// 
			this.buttonSaveChanges.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.buttonSaveChanges.Enabled = false;
			this.buttonSaveChanges.Location = new System.Drawing.Point(60, 144);
			this.buttonSaveChanges.Name = "buttonSaveChanges";
			this.buttonSaveChanges.Size = new System.Drawing.Size(120, 20);
			this.buttonSaveChanges.TabIndex = 0;
			this.buttonSaveChanges.Text = "Program Sensor";
			this.buttonSaveChanges.Click += new System.EventHandler(this.buttonSaveChanges_Click);
			// 
			// FormQuickSets
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.LightSkyBlue;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.Controls.Add(this.buttonSaveChanges);
			this.Controls.Add(this.radioButtonRestoreFactoryDefaults);
			this.Controls.Add(this.panel4);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.comboBoxSensorPorts);
			this.Controls.Add(this.label5);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormQuickSets";
			this.Text = "QuickSets";
			this.Load += new System.EventHandler(this.FormQuickSets_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormQuickSets_Closing);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Shared by the user configuration, factory restore and flash paths to report an integer
		/// result in a message box titled "Programming result".
		/// </summary>
		private void DisplayResult(int result)
		{
			// Zero is the only success code; every other value shows as Failed.
			string msg = result == 0 ? "Success" : "Failed";
			MessageBox.Show(msg, "Programming result");
		}

		/// <summary>
		/// The eight option handlers below share one pattern: a wait cursor, one command to the
		/// selected port, and Program Sensor enabled on a zero result. Radio buttons in the same
		/// panel form one group, so Open and Closed in panel1 exclude each other.
		/// </summary>
		private void radioButtonNO_CheckedChanged(object sender, System.EventArgs e)
		{
			bool bChecked = ((RadioButton)sender).Checked;

			// This handler runs for both the checked and the unchecked button of the group, so
			// only the newly checked one sends its command, and only when a sensor is selected.
			if (bChecked && m_SelectedSensorPort != null)
			{
				// The wait cursor is set only inside the guarded block, so an unchecking event or
				// a missing sensor leaves the cursor alone.
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				int result = m_SelectedSensorPort.SetNormallyOpen();
				// A zero result means the sensor accepted the setting; only then does Program
				// Sensor become available, and a failed command leaves it as it was.
				if (result == 0)
				{
					buttonSaveChanges.Enabled = true;
				}
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}

		private void radioButtonNC_CheckedChanged(object sender, System.EventArgs e)
		{
			bool bChecked = ((RadioButton)sender).Checked;

			if (bChecked && m_SelectedSensorPort != null)
			{
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				int result = m_SelectedSensorPort.SetNormallyClosed();
				if (result == 0)
				{
					buttonSaveChanges.Enabled = true;
				}
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Auto, NPN and PNP share panel2 and form one group; checking one unchecks the other two,
		/// and the unchecking calls return early.
		/// </summary>
		private void radioButtonAuto_CheckedChanged(object sender, System.EventArgs e)
		{
			bool bChecked = ((RadioButton)sender).Checked;

			if (bChecked && m_SelectedSensorPort != null)
			{
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				int result = m_SelectedSensorPort.SetTypeAutoConfig();
				if (result == 0)
				{
					buttonSaveChanges.Enabled = true;
				}
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}

		private void radioButtonNPN_CheckedChanged(object sender, System.EventArgs e)
		{
			bool bChecked = ((RadioButton)sender).Checked;

			if (bChecked && m_SelectedSensorPort != null)
			{
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				int result = m_SelectedSensorPort.SetTypeNPN();
				if (result == 0)
				{
					buttonSaveChanges.Enabled = true;
				}
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}

		private void radioButtonPNP_CheckedChanged(object sender, System.EventArgs e)
		{
			bool bChecked = ((RadioButton)sender).Checked;

			if (bChecked && m_SelectedSensorPort != null)
			{
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				int result = m_SelectedSensorPort.SetTypePNP();
				if (result == 0)
				{
					buttonSaveChanges.Enabled = true;
				}
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Low, Medium and High share panel3 and form one group, so each change sends the command
		/// of the single newly checked button.
		/// </summary>
		private void radioButtonLow_CheckedChanged(object sender, System.EventArgs e)
		{
			bool bChecked = ((RadioButton)sender).Checked;

			if (bChecked && m_SelectedSensorPort != null)
			{
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				int result = m_SelectedSensorPort.SetFast();
				if (result == 0)
				{
					buttonSaveChanges.Enabled = true;
				}
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}

		private void radioButtonMed_CheckedChanged(object sender, System.EventArgs e)
		{
			bool bChecked = ((RadioButton)sender).Checked;

			if (bChecked && m_SelectedSensorPort != null)
			{
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				int result = m_SelectedSensorPort.SetMedium();
				if (result == 0)
				{
					buttonSaveChanges.Enabled = true;
				}
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}

		private void radioButtonHigh_CheckedChanged(object sender, System.EventArgs e)
		{
			bool bChecked = ((RadioButton)sender).Checked;

			if (bChecked && m_SelectedSensorPort != null)
			{
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				int result = m_SelectedSensorPort.SetSlow();
				if (result == 0)
				{
					buttonSaveChanges.Enabled = true;
				}
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Saving the user configuration does not enable Program Sensor; its result is only
		/// reported through DisplayResult.
		/// </summary>
		private void buttonSaveUserCfg_Click(object sender, System.EventArgs e)
		{
			if (m_SelectedSensorPort != null)
			{
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				int result = m_SelectedSensorPort.UserConfigStore();
				// The cursor is reset before the result box is shown, so the box does not appear
				// under a wait cursor.
				System.Windows.Forms.Cursor.Current = Cursors.Default;
				DisplayResult(result);
			}
		}

		/// <summary>
		/// Restoring the user configuration reports its result the same way and leaves the current
		/// radio button choices unchanged.
		/// </summary>
		private void buttonLoadUserCfg_Click(object sender, System.EventArgs e)
		{
			if (m_SelectedSensorPort != null)
			{
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				int result = m_SelectedSensorPort.UserConfigRestore();
				System.Windows.Forms.Cursor.Current = Cursors.Default;
				DisplayResult(result);
			}
		}

		/// <summary>
		/// Click is used instead of CheckedChanged, so every click sends the restore command, even
		/// when the button already shows as checked. It sits on the form, not in a panel, so it is
		/// not grouped with any option buttons.
		/// </summary>
		private void radioButtonRestoreFactoryDefaults_Click(object sender, System.EventArgs e)
		{
			if (m_SelectedSensorPort != null)
			{
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				// enable immunity/logic is disabled; just save it for the message..
				bool bEnableImmunityLogic = EDevice.Tp1 != m_SelectedSensorPort.Frammer.DeviceType;
				// The device type is read before the restore runs, so the message choice depends
				// on the device as it was before the command.
				int result = m_SelectedSensorPort.RestoreFactoryDefaults();
				System.Windows.Forms.Cursor.Current = Cursors.Default;
				if (result == 0)
				{
					if (bEnableImmunityLogic)
					{
						// MessageBox
						string s1 = "Program Sensor";
						// The follow-up message is shown only on success and only for devices
						// other than Tp1; on failure the generic result box is shown instead.
						MessageBox.Show(CyneNo.ResString(169), s1);
					}
				}
				else
				{
					DisplayResult(result);
				}
			}
		}

		/// <summary>
		/// Called whenever the combo box selection changes, including when a rebuild of the list
		/// resets it.
		/// </summary>
		private void comboBoxSensorPorts_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int indexSelect = comboBoxSensorPorts.SelectedIndex;
			// SelectedIndex is -1 when nothing is selected, for example after UpdateSensorList
			// clears the items.
			bool bSensorSelected = indexSelect > -1;

			// Example: if port 0 has no sensor and port 1 has one, combo item 0 is keyed to port
			// 1, so index 0 selects port 1.
			m_SelectedSensorPort = bSensorSelected ? (BriroMexPort.SensorPort)m_htSensorSelections[indexSelect] : null;

			// Starts at the form's top level; UpdateControls recurses into the panels itself.
			UpdateControls(Controls, bSensorSelected);
		}

		/// <summary>
		/// Runs once when the form is shown. The first pass disables options before any port can
		/// raise a status change.
		/// </summary>
		private void FormQuickSets_Load(object sender, System.EventArgs e)
		{
			// At load time every option control is disabled until a sensor is picked; combo boxes,
			// labels and buttons stay enabled.
			foreach (System.Windows.Forms.Control ctrl in Controls)
			{
				if (ctrl.GetType() != typeof(ComboBox) && ctrl.GetType() != typeof(Label) && ctrl.GetType() != typeof(Button))
				{
					ctrl.Enabled = false;	// not the list
				}
			}

			// Each port gets one handler per load; without the matching removal on Closing, a port
			// could keep calling into the form after it closes.
			foreach (BriroMexPort.SensorPort sp in Global.SensorPorts)
			{
				// Each port's status change rebuilds the sensor list; the handlers are removed
				// again in FormQuickSets_Closing.
				sp.SensorPortStatusChange += new SensorPort.SensorPortStatusChangeEventHandler(SensorPortStatusChange);
			}

			// The first fill of the list does not wait for a status change event.
			UpdateSensorList();
		}

		/// <summary>
		/// The port argument is not used; any change rebuilds the whole list from
		/// Global.SensorPorts.
		/// </summary>
		protected void SensorPortStatusChange(BriroMexPort.SensorPort sensorPort)
		{
			UpdateSensorList();
		}

		private void FormQuickSets_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			foreach (BriroMexPort.SensorPort sp in Global.SensorPorts)
			{
				// Removing a new delegate instance works because delegates are compared by target
				// and method, not by reference.
				sp.SensorPortStatusChange -= new SensorPort.SensorPortStatusChangeEventHandler(SensorPortStatusChange);
			}
		}

		/// <summary>
		/// Decides each control's Enabled state in three steps: bEnable as the base, then the
		/// sensor's CommandAvailable for that control's caption, then the rule that blocks output
		/// type choices on dual channel or AC sensors. Combo boxes, labels and buttons are never
		/// changed here.
		/// </summary>
		private void UpdateControls(System.Windows.Forms.Control.ControlCollection clist, bool bEnable)
		{
			// Both flags stay false when no sensor is selected, so the output type rule below has
			// no effect without a sensor.
			bool bIsAC = false;
			bool bDualChannel = false;

			if (m_SelectedSensorPort != null)
			{
				bDualChannel = m_SelectedSensorPort.Sensor.IsDualChannel;

				if (EVoltageType.AC == m_SelectedSensorPort.Sensor.SensorVoltageType )
				{
					bIsAC = true;
				}
			}

			foreach (System.Windows.Forms.Control ctrl in clist)
			{
				// don't disable the boxes or labels
				if (ctrl.GetType() != typeof(ComboBox) && ctrl.GetType() != typeof(Label) && ctrl.GetType() != typeof(Button))
				{
					bool bEnableControl = bEnable;

					// for back compatibility
					if (!bEnable)
					{
						// With bEnable false every option control is disabled without consulting
						// the sensor.
						ctrl.Enabled = bEnable;
					}
					else
					{
						bEnableControl = bEnable;

						if (m_SelectedSensorPort != null)
						{
							string identifier = "";

							if (ctrl.GetType() == typeof(RadioButton))
							{
								RadioButton rb = (RadioButton)ctrl;
								identifier = rb.Text;
							}
							else if (ctrl.GetType() == typeof(Button))
							{
								Button button = (Button)ctrl;
								identifier = button.Text;
							}

							if (identifier.Length > 0)
							{
								// The lookup key is the control's Text, so each key here must
								// match a radio button or button caption exactly; a caption with
								// no entry gives null, and the unboxing cast then throws.
								ESensorCMD cmd = (ESensorCMD)m_htControls[identifier];
								bEnableControl = m_SelectedSensorPort.Sensor.CommandAvailable(cmd);
							}

							if (bEnableControl)
							{
								// Output type choices stay disabled for dual channel or AC sensors
								// even when the sensor reports the command as available.
								if (identifier.Equals("Auto") || identifier.Equals("NPN") || identifier.Equals("PNP"))
								{
									// Example: a single channel DC sensor that reports NPN as
									// available keeps NPN enabled; the same sensor on AC gets it
									// disabled.
									bEnableControl = (bDualChannel || bIsAC) ? false : bEnable;
								}
							}
						}

						ctrl.Enabled = bEnableControl;		// update the ctrl
					}
				}

				// Every radio button is unchecked on each pass, whether it is enabled or not, so
				// switching sensors never shows the previous sensor's choices.
				if (ctrl.GetType() == typeof(RadioButton))
				{
					RadioButton rb = (RadioButton)ctrl;
					// Unchecking raises CheckedChanged with Checked false, which the option
					// handlers ignore, so clearing the choices sends no commands.
					rb.Checked = false;
				}

				// Panels are only containers, so the method recurses into them; the option radio
				// buttons and the user configuration buttons sit inside panels, not on the form.
				if (ctrl.GetType() == typeof(Panel))
				{
					// call self recursively
					UpdateControls(ctrl.Controls, bEnable);
				}
			}
		}

		/// <summary>
		/// Builds the combo box caption for one port from its port description.
		/// </summary>
		private string RBText(BriroMexPort.SensorPort sp)
		{
			string s = sp.PortDescription;

			// append the additional sensor type description for the tp1
			if (sp.DeviceType == EDevice.Tp1)
			{
				s += sp.SensorTypeDescription();
				// For Tp1 devices the sensor type text is appended and the word "Series " is
				// removed to keep the entry short.
				s = s.Replace("Series ", "");	// remove "series " for < 4 sensor programmers
			}
			return s;
		}

		/// <summary>
		/// Rebuilds the combo box and the index-to-port table together so their indices stay
		/// aligned. The combo box is disabled while items change.
		/// </summary>
		private void UpdateSensorList()
		{
			try
			{
				// diable the combo
				comboBoxSensorPorts.Enabled = false;

				// empty the combo
				comboBoxSensorPorts.Items.Clear();
				m_htSensorSelections.Clear();

				BriroMex.Sensor s;

				// repopulate the combo from the global sensor list
				foreach (BriroMexPort.SensorPort sp in Global.SensorPorts)
				{
					s = sp.Sensor;
					// Ports without a sensor are left out of the list.
					if (s != null)
					{
						// Items.Add returns the new item's index, which becomes the key for this
						// port, so the key always equals the combo box index.
						m_htSensorSelections.Add(comboBoxSensorPorts.Items.Add(RBText(sp)), sp);
					}
				}

				// reenable the combo
				comboBoxSensorPorts.Enabled = comboBoxSensorPorts.Items.Count > 0;
			}
			catch (Exception )
			{
			}
		}

		/// <summary>
		/// Writes the pending settings to the sensor through Flash, which returns a bool rather
		/// than an int result.
		/// </summary>
		private void buttonSaveChanges_Click(object sender, System.EventArgs e)
		{
			// The button is disabled before flashing, so the user must make another successful
			// change before the sensor can be programmed again.
			buttonSaveChanges.Enabled = false;

			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			// attempt to flash
			if (m_SelectedSensorPort.Flash())
			{
				// success
				System.Windows.Forms.Cursor.Current = Cursors.Default;
				// A true result is shown as code zero, so the box reads Success.
				DisplayResult(0);
			}
			// This reset runs on both paths, so the cursor returns to default whether Flash
			// returned true or false.
			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}

	}
}
