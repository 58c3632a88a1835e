/*
 * Runs a two-step teach wizard driven by the value of numericUpDownTeachStep: each change of that
 * value, whether from Next or from a failed teach resetting it, calls processNextStep, which lays
 * out the labels and buttons for that step. Step 1 enables Next while the sensor is linked. Step 2
 * calls ConfigureAuto, then blocks in WaitForBrokenLink before showing OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BralaVex;

namespace TrayProgrammer.Controls
{
	/// <summary>
	/// Teach wizard for background rejection: step 1 asks for the Remote Programmer on the sensor
	/// face with the target out of range, step 2 runs the automatic teach and waits for the link to
	/// break, then the result is shown.
	/// </summary>
	internal class UCTeachBackgroundRejection : ucBase
	{
		/// <summary>
		/// Same signature as the status handler, so BeginInvoke can call SensorPortStatusChange
		/// again on the control's own thread.
		/// </summary>
		private delegate void SensorPortStatusChangeDelegate(BriroMexPort.SensorPort sensorPort);

		private System.Windows.Forms.Label m_labelObjectText;
		private System.Windows.Forms.Label m_labelStep;
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.Button buttonBack;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.PictureBox pictureBoxBackgroundRejection;

		public UCTeachBackgroundRejection()
		{
			InitializeComponent();

			numericUpDownTeachStep.Maximum = 2;

			this.MaximumHeight = this.Height;
		}

		private void InitializeComponent()
		{
			this.m_labelObjectText = new System.Windows.Forms.Label();
			this.m_labelStep = new System.Windows.Forms.Label();
			this.buttonNext = new System.Windows.Forms.Button();
			this.buttonBack = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.pictureBoxBackgroundRejection = new System.Windows.Forms.PictureBox();
			this.m_BasePanelData.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTeachStep)).BeginInit();
			this.groupBoxBase.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxBackgroundRejection)).BeginInit();
			this.SuspendLayout();
			// 
			// m_BasePanelData
			// 
			this.m_BasePanelData.Size = new System.Drawing.Size(288, 360);
			// 
			// UCChannel1
			// 
			this.UCChannel1.Visible = false;
			// 
			// numericUpDownTeachStep
			// 
			this.numericUpDownTeachStep.ValueChanged += new System.EventHandler(this.processNextStep);
			// 
			// groupBoxBase
			// 
			this.groupBoxBase.Controls.Add(this.m_labelStep);
			this.groupBoxBase.Controls.Add(this.m_labelObjectText);
			this.groupBoxBase.Controls.Add(this.pictureBoxBackgroundRejection);
			this.groupBoxBase.Controls.Add(this.buttonBack);
			this.groupBoxBase.Controls.Add(this.buttonNext);
			this.groupBoxBase.Controls.Add(this.buttonOk);
			this.groupBoxBase.Size = new System.Drawing.Size(288, 360);
			this.groupBoxBase.Text = "Teach Background Rejection";
			// 
			// m_labelStep
			// 
			this.m_labelStep.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_labelStep.Location = new System.Drawing.Point(8, 16);
			this.m_labelStep.Name = "m_labelStep";
			this.m_labelStep.Size = new System.Drawing.Size(100, 16);
			this.m_labelStep.TabIndex = 0;
			// 
			// m_labelObjectText
			// 
			this.m_labelObjectText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left));
			this.m_labelObjectText.Location = new System.Drawing.Point(16, 40);
			this.m_labelObjectText.Name = "m_labelObjectText";
			this.m_labelObjectText.Size = new System.Drawing.Size(120, 280);
			this.m_labelObjectText.TabIndex = 1;
			// 
			// pictureBoxBackgroundRejection
			// 
			this.pictureBoxBackgroundRejection.Location = new System.Drawing.Point(144, 40);
			this.pictureBoxBackgroundRejection.Name = "pictureBoxBackgroundRejection";
			this.pictureBoxBackgroundRejection.Size = new System.Drawing.Size(130, 130);
			this.pictureBoxBackgroundRejection.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxBackgroundRejection.TabIndex = 25;
			this.pictureBoxBackgroundRejection.TabStop = false;
			// 
			// buttonBack
			// 
			this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonBack.Location = new System.Drawing.Point(59, 329);
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.Size = new System.Drawing.Size(75, 24);
			this.buttonBack.TabIndex = 2;
			this.buttonBack.Text = "&Cancel";
			this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
			// 
			// buttonNext
			// 
			this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonNext.Enabled = false;
			this.buttonNext.Location = new System.Drawing.Point(154, 329);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(75, 24);
			this.buttonNext.TabIndex = 3;
			this.buttonNext.Text = "&Next";
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// buttonOk
			// 
			this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonOk.Location = new System.Drawing.Point(107, 329);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 24);
			this.buttonOk.TabIndex = 4;
			this.buttonOk.Text = "OK";
			this.buttonOk.Visible = false;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// UCTeachBackgroundRejection
			// 
			this.Name = "UCTeachBackgroundRejection";
			this.Size = new System.Drawing.Size(288, 360);
			this.Resize += new System.EventHandler(this.UCTeachBackgroundRejection_Resize);
			this.ucAccess += new ucBase.ucAccessHandler(this.UpdateControlAccess);
			this.m_BasePanelData.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTeachStep)).EndInit();
			this.groupBoxBase.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxBackgroundRejection)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The teach is offered when the sensor knows the automatic teach command.
		/// </summary>
		private void UpdateControlAccess()
		{
			// Called through the ucAccess event; the status handler is attached, and Next set from
			// the link state, only when the control ends up enabled.
			this.ControlEnabled = m_SensorPort.Sensor.CommandAvailable(ESensorCMD.TeachAuto);

			if (this.ControlEnabled)
			{
				m_SensorPort.SensorPortStatusChange += new BriroMexPort.SensorPort.SensorPortStatusChangeEventHandler(SensorPortStatusChange);
				buttonNext.Enabled = m_SensorPort.IsSensorLinked;
			}
		}

		protected void SensorPortStatusChange(BriroMexPort.SensorPort sensorPort)
		{
			// Status changes may arrive on another thread, so the call is posted to the UI thread,
			// where InvokeRequired is false. Only step 1 lets the link state toggle Next.
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new SensorPortStatusChangeDelegate(SensorPortStatusChange), new object[] { sensorPort });
			}
			else if (1 == Convert.ToInt16(this.numericUpDownTeachStep.Value))
			{
				buttonNext.Enabled = sensorPort.IsSensorLinked;
			}
		}

		private void buttonBack_Click(object sender, System.EventArgs e)
		{
			this.TeachMode(this, false);
		}

		private void buttonNext_Click(object sender, System.EventArgs e)
		{
			// From 1 the value becomes 2 and ValueChanged runs step 2. At Maximum it adds 0, the
			// value is unchanged and NumericUpDown raises no event.
			this.numericUpDownTeachStep.Value += (this.numericUpDownTeachStep.Value < this.numericUpDownTeachStep.Maximum) ? 1 : 0;
		}

		private void processNextStep(object sender, System.EventArgs e)
		{
			m_labelStep.Text = String.Format(ZalvaRel.CyneNo.ResString(148), this.numericUpDownTeachStep.Value, this.numericUpDownTeachStep.Maximum);
			switch (Convert.ToInt16(this.numericUpDownTeachStep.Value))
			{
				case 1:
					m_labelStep.Visible = true;
					m_labelObjectText.Text = ZalvaRel.CyneNo.ResString(188);
					buttonOk.Visible = false;
					buttonBack.Visible = true;
					buttonBack.Enabled = true;
					buttonNext.Visible = true;
					buttonNext.Enabled = m_SensorPort != null && m_SensorPort.IsSensorLinked;
					this.Refresh();
					break;

				case 2:
					TeachMode(this, true);
					buttonBack.Visible = false;
					buttonNext.Visible = false;
					if (m_SensorPort.ConfigureAuto())
					{
						RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPAttention);
						m_labelObjectText.Text = ZalvaRel.CyneNo.ResString(189);
						// Both port calls run on the UI thread, so Refresh paints this text before
						// WaitForBrokenLink blocks.
						this.Refresh();
						if (m_SensorPort.WaitForBrokenLink())
						{
							RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPAttention);
							m_labelObjectText.Text = ZalvaRel.CyneNo.ResString(190);
							m_labelStep.Visible = false;
							buttonOk.Visible = true;
							this.Refresh();
						}
					}
					else
					{
						MessageBox.Show(ZalvaRel.CyneNo.ResString(10116), "Error");
						// Raises ValueChanged again, so case 1 re-runs and restores Cancel and
						// Next.
						this.numericUpDownTeachStep.Value = 1;
					}
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Back and Next side by side and OK centred at the foot of the control, as in the other
		/// teach controls.
		/// </summary>
		private void UCTeachBackgroundRejection_Resize(object sender, System.EventArgs e)
		{
			int spacer = 20;
			// Placing Next first makes totalWidth span Back, spacer and Next. With width 288 and
			// 75-pixel buttons, totalWidth is 170, Back lands at 59, Next at 154, OK at 107, and
			// the top at 360 − 31 = 329.
			buttonNext.Left = buttonBack.Right + spacer;
			int totalWidth = buttonNext.Right - buttonBack.Left;
			buttonBack.Left = (this.Width / 2) - (totalWidth / 2);
			buttonNext.Left = buttonBack.Right + spacer;
			buttonOk.Left = (this.Width / 2) - (buttonOk.Width / 2);
			int top = this.Height - (buttonBack.Height + 7);
			buttonNext.Top = top;
			buttonBack.Top = top;
			buttonOk.Top = top;
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			this.TeachMode(this, false);
		}
	}
}
