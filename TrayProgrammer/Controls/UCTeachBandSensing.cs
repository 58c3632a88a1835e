/*
 * Runs a four-step wizard in a user control derived from ucBase that teaches a sensor's release
 * point and then its operate point, with numericUpDownTeachStep holding the current step. Back and
 * Next only change that step value. Each change runs processNextStep, which updates the prompt,
 * picture and buttons, and in steps 2 and 4 asks m_SensorPort to set a point and then calls
 * WaitForBrokenLink. UpdateControlAccess, wired to the base ucAccess event, reads the sensor map
 * to decide which channels exist and whether the panel is enabled, and subscribes to link-status
 * changes that drive Next in steps 1 and 3. Cancel at step 1 and OK after step 4 both leave
 * through TeachMode(this, false).
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using BralaVex;

namespace TrayProgrammer.Controls
{
	/// <summary>
	/// Summary description for UCTeachBandSensing.
	/// </summary>
	internal class UCTeachBandSensing : ucBase
	{

		/// <summary>
		/// Raised with the same mType that the base class passes to ucConfigureComplete;
		/// UCTeachBandSensing_ucConfigureComplete does the forwarding.
		/// </summary>
		public event UserControlConfigureHandler UserControlConfigureComplete;
		public delegate void UserControlConfigureHandler(int mType);
		/// <summary>
		/// Used by SensorPortStatusChange to re-post itself onto the UI thread.
		/// </summary>
		private delegate void SensorPortStatusChangeDelegate(BriroMexPort.SensorPort sensorPort);

		private System.Windows.Forms.Label m_labelObjectText;
		private System.Windows.Forms.Label m_labelStep;
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.Button buttonBack;
		private System.Windows.Forms.ToolTip m_toolTip1;
        private System.Windows.Forms.Button buttonOk;
		/// <summary>
		/// Index 0 is shown in step 1, index 1 in step 3, and index 2 once the operate point has
		/// been set.
		/// </summary>
		private System.Windows.Forms.ImageList imageListOperatePoint;
		private System.Windows.Forms.PictureBox pictureBoxOperatePoint;
        /// <summary>
        /// Only index 1 is used: it is shown in steps 2 and 4 while waiting for the link to break.
        /// </summary>
        private ImageList imageListRP;
        private System.ComponentModel.IContainer components;

		#region Constructors

		public UCTeachBandSensing()
		{
			InitializeComponent();

			// Four steps: 1 prompt for the release point, 2 teach it, 3 prompt for the operate
			// point, 4 teach it.
			numericUpDownTeachStep.Maximum = 4;

			// Stores the height set by InitializeComponent (360) as MaximumHeight.
			this.MaximumHeight = this.Height;
		}

		#endregion

		#region Events

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCTeachBandSensing));
            this.m_labelObjectText = new System.Windows.Forms.Label();
            this.m_labelStep = new System.Windows.Forms.Label();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonBack = new System.Windows.Forms.Button();
            this.m_toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonOk = new System.Windows.Forms.Button();
            this.imageListOperatePoint = new System.Windows.Forms.ImageList(this.components);
            this.pictureBoxOperatePoint = new System.Windows.Forms.PictureBox();
            this.imageListRP = new System.Windows.Forms.ImageList(this.components);
            this.m_BasePanelData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTeachStep)).BeginInit();
            this.groupBoxBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOperatePoint)).BeginInit();
            this.SuspendLayout();
            // 
            // m_BasePanelData
            // 
            this.m_BasePanelData.BackColor = System.Drawing.SystemColors.Control;
            this.m_BasePanelData.Controls.Add(this.m_labelObjectText);
            this.m_BasePanelData.Controls.Add(this.m_labelStep);
            this.m_BasePanelData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_BasePanelData.Size = new System.Drawing.Size(288, 360);
            this.m_BasePanelData.Controls.SetChildIndex(this.groupBoxBase, 0);
            this.m_BasePanelData.Controls.SetChildIndex(this.m_labelStep, 0);
            this.m_BasePanelData.Controls.SetChildIndex(this.m_labelObjectText, 0);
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
            this.groupBoxBase.Controls.Add(this.buttonNext);
            this.groupBoxBase.Controls.Add(this.buttonOk);
            this.groupBoxBase.Controls.Add(this.buttonBack);
            this.groupBoxBase.Size = new System.Drawing.Size(288, 360);
            this.groupBoxBase.Text = "Teach Band Sensing";
            this.groupBoxBase.Controls.SetChildIndex(this.buttonBack, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.buttonOk, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.buttonNext, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.UCChannel1, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.pictureBoxOperatePoint, 0);
            // 
            // m_labelObjectText
            // 
            this.m_labelObjectText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left));
            this.m_labelObjectText.BackColor = System.Drawing.SystemColors.Control;
            this.m_labelObjectText.Location = new System.Drawing.Point(16, 40);
            this.m_labelObjectText.Name = "m_labelObjectText";
            this.m_labelObjectText.Size = new System.Drawing.Size(120, 280);
            this.m_labelObjectText.TabIndex = 1;
            // 
            // m_labelStep
            // 
            this.m_labelStep.BackColor = System.Drawing.SystemColors.Control;
            this.m_labelStep.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelStep.Location = new System.Drawing.Point(8, 16);
            this.m_labelStep.Name = "m_labelStep";
            this.m_labelStep.Size = new System.Drawing.Size(100, 16);
            this.m_labelStep.TabIndex = 0;
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonNext.BackColor = System.Drawing.SystemColors.Control;
            this.buttonNext.Enabled = false;
            this.buttonNext.Location = new System.Drawing.Point(181, 330);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 24);
            this.buttonNext.TabIndex = 5;
            this.buttonNext.Text = "&Next";
            this.buttonNext.UseVisualStyleBackColor = false;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBack.Location = new System.Drawing.Point(19, 330);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(75, 24);
            this.buttonBack.TabIndex = 2;
            this.buttonBack.Text = "&Cancel";
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOk.Location = new System.Drawing.Point(100, 330);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 24);
            this.buttonOk.TabIndex = 19;
            this.buttonOk.Text = "OK";
            this.buttonOk.Visible = false;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // imageListOperatePoint
            // 
            this.imageListOperatePoint.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListOperatePoint.ImageStream")));
            this.imageListOperatePoint.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.imageListOperatePoint.Images.SetKeyName(0, "");
            this.imageListOperatePoint.Images.SetKeyName(1, "");
            this.imageListOperatePoint.Images.SetKeyName(2, "");
            // 
            // pictureBoxOperatePoint
            // 
            this.pictureBoxOperatePoint.Location = new System.Drawing.Point(144, 40);
            this.pictureBoxOperatePoint.Name = "pictureBoxOperatePoint";
            this.pictureBoxOperatePoint.Size = new System.Drawing.Size(130, 130);
            this.pictureBoxOperatePoint.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxOperatePoint.TabIndex = 25;
            this.pictureBoxOperatePoint.TabStop = false;
            // 
            // imageListRP
            // 
            this.imageListRP.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListRP.ImageStream")));
            this.imageListRP.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.imageListRP.Images.SetKeyName(0, "");
            this.imageListRP.Images.SetKeyName(1, "");
            // 
            // UCTeachBandSensing
            // 
            this.Name = "UCTeachBandSensing";
            this.Size = new System.Drawing.Size(288, 360);
            this.Resize += new System.EventHandler(this.UCTeachBandSensing_Resize);
            this.ucConfigureComplete += new ucBase.ucConfigureHandler(this.UCTeachBandSensing_ucConfigureComplete);
            this.ucAccess += new ucBase.ucAccessHandler(this.UpdateControlAccess);
            this.m_BasePanelData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTeachStep)).EndInit();
            this.groupBoxBase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOperatePoint)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        #endregion

		#region Methods


		/// <summary>
		/// Runs on the base ucAccess event and sets channel availability, panel enabling and the
		/// link-status subscription.
		/// </summary>
		private void UpdateControlAccess()
		{
			// All flags start false, so on a Tp1 device both channels stay unavailable and
			// enabling depends only on settpcommand.
			bool controlEnableFlag = false;
			bool channel1Enabled = false;
			bool channel2Enabled = false;


			// The ALTUS does not have Channel 1, so bypass checking for Channel 1 availability.
			if (EDevice.Tp1 != m_SensorPort.Frammer.DeviceType)
			{
				string str = m_SensorPort.SensorMap.RawValue(EMemoryID.PRGMATRIX23);
				// An empty raw value counts as disabled. Any other text goes to Convert.ToBoolean,
				// which accepts only "True" or "False" in any case.
				channel1Enabled = str.Length > 0 ? Convert.ToBoolean(str) : false;
				UCChannel1.Channel1Enabled = channel1Enabled;

				str = m_SensorPort.SensorMap.RawValue(EMemoryID.PRGMATRIX24);
				channel2Enabled = str.Length > 0 ? Convert.ToBoolean(str) : false;
				UCChannel1.Channel2Enabled = channel2Enabled;
			}

			// Do default channel config when channel isnt available
			if (false == channel1Enabled)
				if (true == channel2Enabled)
					UCChannel1.SelectedChannel = 2;


			// The channel selector can be used only when both channels are available.
			UCChannel1.Enabled = channel1Enabled && channel2Enabled;


            bool settpcommand = m_SensorPort.Sensor.CommandAvailable(ESensorCMD.SetRelease1) && m_SensorPort.Sensor.CommandAvailable(ESensorCMD.SetOperate1);

            // Either available channel enables the panel. With neither, the sensor must support
            // both SetRelease1 and SetOperate1.
            controlEnableFlag = (channel1Enabled || channel2Enabled) ? true : settpcommand;

			// Sets the ControlEnabled property inherited from ucBase.
			this.ControlEnabled = controlEnableFlag;


			if (controlEnableFlag)
			{
				// Keeps Next in step with the link state while the wizard waits in steps 1 and 3.
				m_SensorPort.SensorPortStatusChange += new BriroMexPort.SensorPort.SensorPortStatusChangeEventHandler(SensorPortStatusChange);
                buttonNext.Enabled = m_SensorPort.IsSensorLinked;
			}

			this.Refresh();
		}


		/// <summary>
		/// Subscribed in UpdateControlAccess and raised by m_SensorPort whenever its link state
		/// changes.
		/// </summary>
		protected void SensorPortStatusChange(BriroMexPort.SensorPort sensorPort)
		{
			// Status changes can arrive off the UI thread. BeginInvoke queues this same handler on
			// the UI thread without waiting for it.
			if (this.InvokeRequired)
			{
				// Wraps this same method so that the queued call re-enters it on the UI thread and
				// takes the else branch.
				SensorPortStatusChangeDelegate MyDelegate = new SensorPortStatusChangeDelegate(SensorPortStatusChange);
				this.BeginInvoke(MyDelegate, new object[] { sensorPort });
			}
			else
			{
				// Only steps 1 and 3 follow the link state. Steps 2 and 4 set Next themselves, and
				// a link change must not re-enable it during teaching.
				switch (Convert.ToInt16(this.numericUpDownTeachStep.Value))
				{
					default:
						break;
                    case 1:
                        {
                            buttonNext.Enabled = sensorPort.IsSensorLinked;
                            break;
                        }
                    case 2:
                        break;
                    case 3:
						buttonNext.Enabled = sensorPort.IsSensorLinked;
						break;
				}
			}
		}


		/// <summary>
		/// The meaning of Back depends on the step: at step 1 the button reads "&amp;Cancel", and
		/// at step 2 it reads "&amp;Back".
		/// </summary>
		private void buttonBack_Click(object sender, System.EventArgs e)
		{
			switch (Convert.ToInt16(this.numericUpDownTeachStep.Value))
			{
				default:
					break;
				case 1:
					// Cancel leaves teach mode without changing the step.
					this.TeachMode(this, false);
					break;
				case 2:
					// Step 2 starts teaching as soon as it is entered, so Back from 2 or 3 returns
					// to step 1 instead of re-entering step 2.
					this.numericUpDownTeachStep.Value = 1;
					break;
				case 3:
					this.numericUpDownTeachStep.Value = 1;
					break;
				// From step 4 it returns to the operate-point prompt, so a failed operate teach
				// can be retried with Next.
				case 4:
					this.numericUpDownTeachStep.Value = 3;
					break;
			}
		}

		private void buttonNext_Click(object sender, System.EventArgs e)
		{
			// Stops at Maximum (4), so extra clicks leave Value unchanged and fire no
			// ValueChanged. Each real change re-enters processNextStep.
			this.numericUpDownTeachStep.Value += (this.numericUpDownTeachStep.Value < this.numericUpDownTeachStep.Maximum) ? 1 : 0;
		}



		/// <summary>
		/// Handles ValueChanged, so it runs once for each real step change, including changes made
		/// from inside itself through PerformClick.
		/// </summary>
		private void processNextStep(object sender, System.EventArgs e)
		{
			// Shows the current step against Maximum, using resource string 148.
			m_labelStep.Text = String.Format(ZalvaRel.CyneNo.ResString(148), this.numericUpDownTeachStep.Value, this.numericUpDownTeachStep.Maximum);
            m_labelStep.Refresh();
            // Any value other than 1 to 4 falls to default and changes only the step label.
            switch (Convert.ToInt16(this.numericUpDownTeachStep.Value))
			{
				default:
					break;
                case 1:
                {
                    UCChannel1.Enabled = true;
                    m_labelStep.Visible = true;
                    m_labelObjectText.Text = ZalvaRel.CyneNo.ResString(210);
                    pictureBoxOperatePoint.Image = imageListOperatePoint.Images[0];
                    pictureBoxOperatePoint.Visible = true;
                    buttonOk.Visible = false;
                    buttonBack.Text = "&Cancel";
                    buttonBack.Visible = true;
                    buttonBack.Enabled = true;
                    buttonNext.Visible = true;
                    // m_SensorPort may still be null when step 1 is shown, so Next starts
                    // disabled.
                    buttonNext.Enabled = m_SensorPort != null && m_SensorPort.IsSensorLinked;
                    this.Refresh();
                }
                    break;

                case 2:
		            // Back and Next stay disabled while the release point is taught. Next is
		            // enabled only once it is set and the link breaks.
		            TeachMode(this, true);
                    buttonBack.Enabled = false;
                    buttonBack.Text = "&Back";
                    UCChannel1.Enabled = false;
                    buttonNext.Enabled = false;
                    // If SetReleasePoint or WaitForBrokenLink returns false, the wizard stays at
                    // step 2 with Next disabled, and Back then returns to step 1.
                    if (m_SensorPort.SetReleasePoint(Channel))
                    {
                        RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPAttention);
                        m_labelObjectText.Text = ZalvaRel.CyneNo.ResString(203);
                        // Shows the image that stays up while WaitForBrokenLink runs.
                        pictureBoxOperatePoint.Image = imageListRP.Images[1];
                        this.Refresh();
                        if (m_SensorPort.WaitForBrokenLink())
                        {
                            RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPAttention);
                            buttonNext.Enabled = true;
                            // Enabled first because PerformClick raises no Click on a disabled
                            // button. The click moves the step from 2 to 3, so processNextStep
                            // runs again before this call returns.
                            buttonNext.PerformClick();
                        }

                    }
                    // Runs on every path. After a successful nested pass the step is already 3,
                    // and step 3 enables Back as well.
                    buttonBack.Enabled = true;
                    break;
                case 3:
                    {
                        UCChannel1.Enabled = false;
                        buttonBack.Enabled = true;
                        m_labelObjectText.Text = ZalvaRel.CyneNo.ResString(211);
                        buttonNext.Enabled = m_SensorPort != null && m_SensorPort.IsSensorLinked;
                        pictureBoxOperatePoint.Image = imageListOperatePoint.Images[1];
                        this.Refresh();
                    }
                    break;
                // Teaches the operate point for the channel chosen in step 1. Both navigation
                // buttons are hidden while it runs.
                case 4:
                    {
                        UCChannel1.Enabled = false;
                        buttonBack.Enabled = false;
                        buttonNext.Enabled = false;
                        buttonBack.Visible = false;
                        buttonNext.Visible = false;
                        bool operateSet = false;
                        // Both calls must succeed before operateSet becomes true.
                        if (m_SensorPort.SetOperatePoint(Channel, false))
                        {
                            RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPAttention);
                            m_labelObjectText.Text = ZalvaRel.CyneNo.ResString(204);
                            pictureBoxOperatePoint.Image = imageListRP.Images[1];
                            this.Refresh();
                            if (m_SensorPort.WaitForBrokenLink())
                            {
                                RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPAttention);
                                m_labelObjectText.Text = ZalvaRel.CyneNo.ResString(212);
                                pictureBoxOperatePoint.Image = imageListOperatePoint.Images[2];
                                buttonBack.Visible = false;
                                buttonNext.Visible = false;
                                // After a successful teach, OK is the only visible button, and it
                                // ends teach mode.
                                buttonOk.Visible = true;
                                m_labelStep.Visible = false;
                                operateSet = true;
                                this.Refresh();
                            }
                        }
                        // On failure Back and Next are shown again, but Next stays disabled, so
                        // Back (to step 3) is the only way forward.
                        if (!operateSet)
                        {
                            buttonBack.Visible = true;
                            buttonBack.Enabled = true;
                            buttonNext.Visible = true;
                        }
                    }
                    break;
			}

		}


		/// <summary>
		/// Passes mType from the base class on to this control's own subscribers.
		/// </summary>
		private void UCTeachBandSensing_ucConfigureComplete(int mType)
		{
			this.UserControlConfigureComplete(mType);
		}

        private void UCTeachBandSensing_Resize(object sender, System.EventArgs e)
        {
            // Horizontal gap in pixels between Back and Next.
            int spacer = 20;
            // Next is placed first so totalWidth spans both buttons and the spacer. With 75-wide
            // buttons, totalWidth = 75 + 20 + 75 = 170. At Width 288, Back.Left = 144 - 85 = 59
            // and Next.Left = 154.
            buttonNext.Left = this.buttonBack.Right + spacer;

            // Measured after Next has been moved next to Back, so it is the width of the whole
            // Back-gap-Next group.
            int totalWidth = this.buttonNext.Right - this.buttonBack.Left;

            // Centres the group in the control. Integer division drops any odd pixel.
            this.buttonBack.Left = (this.Width / 2) - (totalWidth / 2);
            this.buttonNext.Left = this.buttonBack.Right + spacer;

            // With OK 75 wide, Left = 144 - 37 = 107 at Width 288.
            this.buttonOk.Left = (this.Width / 2) - (this.buttonOk.Width / 2);
            // The buttons sit 7 pixels above the bottom edge. At Height 360 and button height 24,
            // Top = 329.
            int bottom = this.Height - (this.buttonBack.Height + 7);
            this.buttonNext.Top = bottom;
            this.buttonBack.Top = bottom;
            this.buttonOk.Top = bottom;
        }

        /// <summary>
        /// Ends teach mode in the same way as Cancel at step 1. The step value stays at 4.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            this.TeachMode(this, false);
        }
        #endregion
    }   
}
