/*
 * A two-step wizard panel that recalibrates a sensor's maximum range, with numericUpDownTeachStep
 * holding the current step. Next and Back change that value, and processNextStep handles every
 * change by rebuilding the panel for the new step. Step 1 shows instructions and enables Next once
 * a sensor is linked. Step 2 enters teach mode, calls ConfigureMaxRange, prompts the operator and
 * waits for the link to break; on success it shows OK, which leaves teach mode.
 * UpdateControlAccess runs on ucAccess, enables the panel by device type and command support, and
 * subscribes to port status changes, which are moved to the UI thread when needed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using BralaVex;
using BriroMexPort;
using BriroMex;
using RalraNix;
using ZalvaRel;

namespace TrayProgrammer.Controls
{
	/// <summary>
	/// Summary description for UCRecalibrateMaxRange.
	/// </summary>
	internal class UCRecalibrateMaxRange : TrayProgrammer.Controls.ucBase
	{
		/// <summary>
		/// Carries the mType value that the base's ucConfigureComplete passes to
		/// UCRecalibrateMaxRange_ucConfigureComplete.
		/// </summary>
		public delegate void UserControlConfigureHandler(int mType);
		public event UserControlConfigureHandler UserControlConfigureComplete;
        private System.Windows.Forms.Label m_labelObjectText;
        private System.Windows.Forms.Label m_labelStep;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.ToolTip m_toolTip1;
        private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.PictureBox pictureBoxOperatePoint;
		/// <summary>
		/// Index 1 is the prompt picture shown while the sensor is being taught.
		/// </summary>
		private System.Windows.Forms.ImageList imageListRP;
        private System.Windows.Forms.Button buttonBack;
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// Index 0 is the step 1 picture, and index 1 is shown once calibration succeeds.
		/// </summary>
		private System.Windows.Forms.ImageList imageListRecalibrate;
        private System.ComponentModel.IContainer components;

        public UCRecalibrateMaxRange() : base()
        {
            // This call is required by the Windows.Forms Designer. 
            InitializeComponent();
            // Caps the wizard at two steps, so Next stops at step 2 and the step label reads "n of
            // 2".
            this.numericUpDownTeachStep.Maximum = 2;
            this.MaximumHeight = this.Height;

			// Disables the channel selector, so the operator cannot switch channel on this panel.
			UCChannel1.Enabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCRecalibrateMaxRange));
			this.m_labelObjectText = new System.Windows.Forms.Label();
			this.m_labelStep = new System.Windows.Forms.Label();
			this.buttonNext = new System.Windows.Forms.Button();
			this.buttonBack = new System.Windows.Forms.Button();
			this.m_toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.buttonOk = new System.Windows.Forms.Button();
			this.pictureBoxOperatePoint = new System.Windows.Forms.PictureBox();
			this.imageListRP = new System.Windows.Forms.ImageList(this.components);
			this.button1 = new System.Windows.Forms.Button();
			this.imageListRecalibrate = new System.Windows.Forms.ImageList(this.components);
			this.m_BasePanelData.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTeachStep)).BeginInit();
			this.groupBoxBase.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxOperatePoint)).BeginInit();
			this.SuspendLayout();
			// 
			// m_BasePanelData
			// 
			this.m_BasePanelData.Controls.Add(this.m_labelStep);
			this.m_BasePanelData.Controls.Add(this.m_labelObjectText);
			this.m_BasePanelData.Controls.Add(this.button1);
			this.m_BasePanelData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_BasePanelData.Size = new System.Drawing.Size(288, 360);
			this.m_BasePanelData.TabIndex = 1;
			this.m_BasePanelData.Controls.SetChildIndex(this.button1, 0);
			this.m_BasePanelData.Controls.SetChildIndex(this.groupBoxBase, 0);
			this.m_BasePanelData.Controls.SetChildIndex(this.m_labelObjectText, 0);
			this.m_BasePanelData.Controls.SetChildIndex(this.m_labelStep, 0);
			// 
			// UCChannel1
			// 
			this.UCChannel1.Location = new System.Drawing.Point(236, 16);
			// 
			// numericUpDownTeachStep
			// 
			this.numericUpDownTeachStep.ValueChanged += new System.EventHandler(this.processNextStep);
			// 
			// groupBoxBase
			// 
			this.groupBoxBase.Controls.Add(this.pictureBoxOperatePoint);
			this.groupBoxBase.Controls.Add(this.buttonOk);
			this.groupBoxBase.Controls.Add(this.buttonBack);
			this.groupBoxBase.Controls.Add(this.buttonNext);
			this.groupBoxBase.Size = new System.Drawing.Size(288, 360);
			this.groupBoxBase.Text = "Recalibrate Maximum Range";
			this.groupBoxBase.Controls.SetChildIndex(this.buttonNext, 0);
			this.groupBoxBase.Controls.SetChildIndex(this.buttonBack, 0);
			this.groupBoxBase.Controls.SetChildIndex(this.buttonOk, 0);
			this.groupBoxBase.Controls.SetChildIndex(this.UCChannel1, 0);
			this.groupBoxBase.Controls.SetChildIndex(this.pictureBoxOperatePoint, 0);
			// 
			// m_labelObjectText
			// 
			this.m_labelObjectText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_labelObjectText.BackColor = System.Drawing.SystemColors.Control;
			this.m_labelObjectText.Location = new System.Drawing.Point(16, 40);
			this.m_labelObjectText.Name = "m_labelObjectText";
			this.m_labelObjectText.Size = new System.Drawing.Size(120, 280);
			this.m_labelObjectText.TabIndex = 2;
			// 
			// m_labelStep
			// 
			this.m_labelStep.BackColor = System.Drawing.Color.Transparent;
			this.m_labelStep.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_labelStep.Location = new System.Drawing.Point(8, 16);
			this.m_labelStep.Name = "m_labelStep";
			this.m_labelStep.Size = new System.Drawing.Size(100, 16);
			this.m_labelStep.TabIndex = 1;
			// 
			// buttonNext
			// 
			this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonNext.Enabled = false;
			this.buttonNext.Location = new System.Drawing.Point(181, 330);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(75, 24);
			this.buttonNext.TabIndex = 5;
			this.buttonNext.Text = "&Next";
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// buttonBack
			// 
			this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonBack.Enabled = false;
			this.buttonBack.Location = new System.Drawing.Point(100, 330);
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.Size = new System.Drawing.Size(75, 24);
			this.buttonBack.TabIndex = 2;
			this.buttonBack.Text = "&Cancel";
			this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
			// 
			// buttonOk
			// 
			this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonOk.Location = new System.Drawing.Point(19, 330);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 24);
			this.buttonOk.TabIndex = 19;
			this.buttonOk.Text = "OK";
			this.buttonOk.Visible = false;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// pictureBoxOperatePoint
			// 
			this.pictureBoxOperatePoint.Location = new System.Drawing.Point(144, 40);
			this.pictureBoxOperatePoint.Name = "pictureBoxOperatePoint";
			this.pictureBoxOperatePoint.Size = new System.Drawing.Size(130, 130);
			this.pictureBoxOperatePoint.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxOperatePoint.TabIndex = 23;
			this.pictureBoxOperatePoint.TabStop = false;
			// 
			// imageListRP
			// 
			this.imageListRP.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListRP.ImageStream")));
			this.imageListRP.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(208)), ((System.Byte)(200)));
			this.imageListRP.Images.SetKeyName(0, "");
			this.imageListRP.Images.SetKeyName(1, "");
			// 
			// button1
			// 
			this.button1.Enabled = false;
			this.button1.Location = new System.Drawing.Point(96, 232);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 2;
			this.button1.Text = "&Cancel";
			// 
			// imageListRecalibrate
			// 
			this.imageListRecalibrate.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListRecalibrate.ImageStream")));
			this.imageListRecalibrate.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(208)), ((System.Byte)(200)));
			this.imageListRecalibrate.Images.SetKeyName(0, "");
			this.imageListRecalibrate.Images.SetKeyName(1, "");
			// 
			// UCRecalibrateMaxRange
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Name = "UCRecalibrateMaxRange";
			this.Size = new System.Drawing.Size(288, 360);
			this.Resize += new System.EventHandler(this.UCRecalibrateMaxRange_Resize);
			this.ucConfigureComplete += new TrayProgrammer.Controls.ucBase.ucConfigureHandler(this.UCRecalibrateMaxRange_ucConfigureComplete);
			this.ucAccess += new TrayProgrammer.Controls.ucBase.ucAccessHandler(this.UpdateControlAccess);
			this.m_BasePanelData.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTeachStep)).EndInit();
			this.groupBoxBase.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxOperatePoint)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void UpdateControlAccess()
		{
			bool status = false;

			// Tp1 devices always get a disabled panel; other devices depend on whether the sensor
			// supports SetMaximumRange.
			if (BralaVex.EDevice.Tp1 != m_SensorPort.Frammer.DeviceType)
			{
				status = m_SensorPort.Sensor.CommandAvailable(ESensorCMD.SetMaximumRange);
			}

			// Setting Enabled to false also disables every child control, so a Next that is
			// enabled below still cannot be clicked.
			this.ControlEnabled = status;
			this.Enabled = status;

			// Next follows only the link state, even when the panel itself was just disabled.
			this.buttonNext.Enabled = m_SensorPort.IsSensorLinked;
			m_SensorPort.SensorPortStatusChange += new SensorPort.SensorPortStatusChangeEventHandler(this.SensorPortStatusChange);

			this.Refresh();
		}

		private delegate void SensorPortStatusChangeDelegate(SensorPort sensorPort);

		protected void SensorPortStatusChange(SensorPort sensorPort)
		{
			if (this.InvokeRequired)
			{
				// BeginInvoke queues the same method on the UI thread and returns at once, and
				// that second call takes the else branch.
				this.BeginInvoke(new SensorPortStatusChangeDelegate(SensorPortStatusChange), new object[] { sensorPort });
			}
			// Link changes touch Next only on step 1, so its buttons stay hidden on step 2.
			else if (1 == Convert.ToInt16 ( this.numericUpDownTeachStep.Value ))
			{
				this.buttonNext.Enabled = sensorPort.IsSensorLinked;
				buttonNext.Visible = true;
			}
		}
		private void buttonBack_Click(object sender, System.EventArgs e)
		{
			// On step 1 this button reads Cancel and leaves teach mode; on step 2 it returns to
			// step 1.
			switch ( Convert.ToInt16 ( this.numericUpDownTeachStep.Value ) )
			{
				case 1:
					// This is the same TeachMode call that the OK button makes.
					TeachMode( this, false );
					break;
				case 2:
					// Changing Value raises ValueChanged, so processNextStep rebuilds step 1 and
					// the button text goes back to Cancel.
					this.numericUpDownTeachStep.Value = 1;
					break;
				case 3:
					this.numericUpDownTeachStep.Value = 2;
					break;
				default:
					break;
			}
		}
        private void buttonNext_Click(object sender, System.EventArgs e)
        {
            // At the maximum this adds zero, so Value is unchanged and processNextStep is not
            // raised again.
            this.numericUpDownTeachStep.Value += ( this.numericUpDownTeachStep.Value < this.numericUpDownTeachStep.Maximum ? 1 : 0 );
        }
		/// <summary>
		/// Runs on every step change and rebuilds the whole panel for that step.
		/// </summary>
		private void processNextStep(object sender, System.EventArgs e)
		{
			// Fills a resource format string with the current step value and the Maximum set in
			// the constructor.
			this.m_labelStep.Text = string.Format ( ZalvaRel.CyneNo.ResString ( (int)ZalvaRel.CyneNo.EMessage.Information148) , this.numericUpDownTeachStep.Value, this.numericUpDownTeachStep.Maximum );
			switch ( Convert.ToInt16 ( this.numericUpDownTeachStep.Value ) )
			{
				case 1:
					this.m_labelStep.Visible = true;
					this.m_labelObjectText.Text = ZalvaRel.CyneNo.ResString((int)ZalvaRel.CyneNo.EMessage.Information218);
                    this.pictureBoxOperatePoint.Image = this.imageListRecalibrate.Images[0];
					this.buttonOk.Visible = false;
					// Back doubles as Cancel on step 1, matching case 1 in buttonBack_Click.
					this.buttonBack.Text = "&Cancel";
					this.buttonBack.Visible = true;
					this.buttonBack.Enabled = true;
					this.buttonNext.Visible = true;
					// Next stays disabled until a sensor is linked; with no port it is also
					// disabled.
					this.buttonNext.Enabled = ( m_SensorPort != null && m_SensorPort.IsSensorLinked );
					this.Refresh();
                    break;
				case 2:
                    // Teach mode is entered before any button changes, and only OK or Cancel on
                    // step 1 leave it again.
                    TeachMode(this, true);

					// Hides both navigation buttons while the sensor is taught, so the operator
					// cannot leave the step mid-sequence.
					this.buttonBack.Enabled = false;
					this.buttonBack.Text = "&Back";
					this.buttonNext.Enabled = false;
					this.buttonBack.Visible = false;
					this.buttonNext.Visible = false;

                    // If this call or WaitForBrokenLink returns false, the panel stays on step 2
                    // with Back shown so the operator can return to step 1.
                    bool configured = false;
                    // The steps that follow run in this handler one after another, so the panel
                    // changes on screen only at the explicit Refresh calls.
                    if (this.m_SensorPort.ConfigureMaxRange() == true)
                    {
                        //set the maximum range with the target is at the sensing point
                        RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPAttention);
                        this.m_labelObjectText.Text = ZalvaRel.CyneNo.ResString((int)ZalvaRel.CyneNo.EMessage.Information219);
                        this.pictureBoxOperatePoint.Image = imageListRP.Images[1];
                        // Refresh repaints at once, so the new prompt and picture show before the
                        // wait for the link to break.
                        this.Refresh();

                        // The dual-channel flag is read before the wait and then picks the closing
                        // message.
                        bool status = this.m_SensorPort.Sensor.IsDualChannel;

                        if (this.m_SensorPort.WaitForBrokenLink() == true)
                        {
                            // Only this path sets configured, so OK replaces Back only after both
                            // calls returned true.
                            configured = true;
                            RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPAttention);
                            this.pictureBoxOperatePoint.Image = imageListRecalibrate.Images[1];

                            // Dual-channel sensors get a different closing message from
                            // single-channel ones.
                            this.m_labelObjectText.Text = ZalvaRel.CyneNo.ResString(status ? (int)ZalvaRel.CyneNo.EMessage.Information192 : (int)ZalvaRel.CyneNo.EMessage.Information162);
                            this.buttonBack.Visible = false;
                            this.buttonNext.Visible = false;
                            this.buttonOk.Visible = true;
                            // The step label is hidden on success, leaving the closing message and
                            // the OK button.
                            this.m_labelStep.Visible = false;
                            this.Refresh();
                        }
                    }
                    if (!configured)
                    {
                        // Back still reads Back here, so clicking it returns to step 1 rather than
                        // cancelling.
                        this.buttonBack.Visible = true;
                        this.buttonBack.Enabled = true;
                    }
                    break;
				default:
					break;
			}
		}
		private void UCRecalibrateMaxRange_ucConfigureComplete ( int mType )
		{
			UserControlConfigureComplete ( mType );
		}

		private void UCRecalibrateMaxRange_Resize(object sender, System.EventArgs e)
		{
			// The gap between Back and Next, in pixels.
			int margins = 20;

			// Places Next next to Back first, so deltaWidth is the width of the pair wherever the
			// buttons sat before.
			this.buttonNext.Left = this.buttonBack.Right + margins;
			int deltaWidth = this.buttonNext.Right - this.buttonBack.Left;
			// With width 288 and 75-wide buttons, deltaWidth is 170, so Back.Left becomes 59,
			// Next.Left 154 and OK.Left 107.
			this.buttonBack.Left = this.Width/2 - deltaWidth/2;
			this.buttonNext.Left = this.buttonBack.Right + margins;
			// OK is centred on its own, because it is shown only when Back and Next are hidden.
			this.buttonOk.Left = this.Width/2 - this.buttonOk.Width/2;

			// With height 360 and 24-high buttons, all three buttons sit at Top 329.
			int newY = this.Height - ( this.buttonBack.Height + 7 );
			this.buttonNext.Top = newY;
			this.buttonBack.Top = newY;
			this.buttonOk.Top = newY;
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// Leaves teach mode after a successful calibration, in the same way that Cancel does
			// on step 1.
			TeachMode( this, false );
		}
	}
}
