/*
 * A four-step wizard control that teaches a sensor its operate and release points.
 * numericUpDownTeachStep holds the current step, and every change to its value runs
 * processNextStep, which sets the text, picture and buttons for that step. Steps 2 and 4 call the
 * sensor port to set a point and then wait on WaitForBrokenLink. Next moves one step forward,
 * Back/Cancel moves back or leaves teach mode, and port status changes keep Next in line with the
 * sensor link on steps 1 and 3.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace TrayProgrammer.Controls
{
    internal class UCTeachPositionSensing : ucBase
    {
        public delegate void UserControlConfigureHandler(int mType);
        private UserControlConfigureHandler userControlConfigureHandler = null;
        /// <summary>
        /// Used to marshal SensorPortStatusChange back onto the UI thread when the port raises it
        /// from another thread.
        /// </summary>
        private delegate void SensorPortStatusChangeDelegate(BriroMexPort.SensorPort sensorPort);
        /// <summary>
        /// Explicit accessors store subscribers in userControlConfigureHandler, which
        /// UCTeachPositionSensing_ucConfigureComplete invokes.
        /// </summary>
        public event UserControlConfigureHandler UserControlConfigureComplete { add { userControlConfigureHandler += value; } remove { userControlConfigureHandler -= value; } }

        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonBack;
        private System.Windows.Forms.Label m_labelObjectText;
        private System.Windows.Forms.Label m_labelStep;
        private System.Windows.Forms.ToolTip m_toolTip1;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.ImageList imageListRP;
        private System.Windows.Forms.ImageList imageListPosition;
        private System.Windows.Forms.PictureBox pictureBoxPosition;
        private System.ComponentModel.IContainer components;

        public UCTeachPositionSensing()
            : base()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Caps the wizard at four steps; buttonNext_Click stops adding once Value reaches this
            // Maximum.
            this.numericUpDownTeachStep.Maximum = 4;
            this.MaximumHeight = this.Height;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (null != components)
                    components.Dispose();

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCTeachPositionSensing));
            this.m_labelObjectText = new System.Windows.Forms.Label();
            this.m_labelStep = new System.Windows.Forms.Label();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonBack = new System.Windows.Forms.Button();
            this.m_toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonOk = new System.Windows.Forms.Button();
            this.pictureBoxPosition = new System.Windows.Forms.PictureBox();
            this.imageListRP = new System.Windows.Forms.ImageList(this.components);
            this.imageListPosition = new System.Windows.Forms.ImageList(this.components);
            this.m_BasePanelData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTeachStep)).BeginInit();
            this.groupBoxBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPosition)).BeginInit();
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
            // numericUpDownTeachStep
            // 
            this.UCChannel1.Location = new System.Drawing.Point(236, 16);
            this.numericUpDownTeachStep.ValueChanged += new System.EventHandler(this.processNextStep);
            // 
            // groupBoxBase
            // 
            this.groupBoxBase.Controls.Add(this.pictureBoxPosition);
            this.groupBoxBase.Controls.Add(this.buttonOk);
            this.groupBoxBase.Controls.Add(this.buttonBack);
            this.groupBoxBase.Controls.Add(this.buttonNext);
            this.groupBoxBase.Size = new System.Drawing.Size(288, 360);
            this.groupBoxBase.Text = "Teach Position Sensing";
            this.groupBoxBase.Controls.SetChildIndex(this.buttonNext, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.buttonBack, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.buttonOk, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.UCChannel1, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.pictureBoxPosition, 0);
            // 
            // m_labelObjectText
            // 
            this.m_labelObjectText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.m_labelObjectText.BackColor = System.Drawing.SystemColors.Control;
            this.m_labelObjectText.Location = new System.Drawing.Point(16, 40);
            this.m_labelObjectText.Name = "m_labelObjectText";
            this.m_labelObjectText.Size = new System.Drawing.Size(120, 280);
            this.m_labelObjectText.TabIndex = 1;
            // 
            // m_labelStep
            // 
            this.m_labelStep.BackColor = System.Drawing.SystemColors.Control;
            this.m_labelStep.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
            this.buttonBack.BackColor = System.Drawing.SystemColors.Control;
            this.buttonBack.Enabled = false;
            this.buttonBack.Location = new System.Drawing.Point(100, 330);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(75, 24);
            this.buttonBack.TabIndex = 4;
            this.buttonBack.Text = "&Cancel";
            this.buttonBack.UseVisualStyleBackColor = false;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOk.Location = new System.Drawing.Point(19, 330);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 24);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "OK";
            this.buttonOk.Visible = false;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // pictureBoxPosition
            // 
            this.pictureBoxPosition.Location = new System.Drawing.Point(144, 40);
            this.pictureBoxPosition.Name = "pictureBoxPosition";
            this.pictureBoxPosition.Size = new System.Drawing.Size(130, 130);
            this.pictureBoxPosition.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxPosition.TabIndex = 25;
            this.pictureBoxPosition.TabStop = false;
            // 
            // imageListRP
            // 
            this.imageListRP.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListRP.ImageStream")));
            this.imageListRP.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.imageListRP.Images.SetKeyName(0, "");
            this.imageListRP.Images.SetKeyName(1, "");
            // 
            // imageListPosition
            // 
            this.imageListPosition.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListPosition.ImageStream")));
            this.imageListPosition.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.imageListPosition.Images.SetKeyName(0, "");
            this.imageListPosition.Images.SetKeyName(1, "");
            this.imageListPosition.Images.SetKeyName(2, "");
            this.imageListPosition.Images.SetKeyName(3, "");
            // 
            // UCTeachPositionSensing
            // 
            this.Name = "UCTeachPositionSensing";
            this.Size = new System.Drawing.Size(288, 360);
            this.Resize += new System.EventHandler(this.UCTeachPositionSensing_Resize);
            this.ucConfigureComplete += new TrayProgrammer.Controls.ucBase.ucConfigureHandler(this.UCTeachPositionSensing_ucConfigureComplete);
            this.ucAccess += new TrayProgrammer.Controls.ucBase.ucAccessHandler(this.UpdateControlAccess);
            this.m_BasePanelData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTeachStep)).EndInit();
            this.groupBoxBase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPosition)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Runs on the base ucAccess event. It decides channel support and whether the control is
        /// usable, and on success subscribes to port status changes.
        /// </summary>
        private void UpdateControlAccess()
        {
            Boolean channel1Support = false;
            Boolean channel2Support = false;
            String value;

            // ControlAccess
            if (BralaVex.EDevice.Tp1 != m_SensorPort.Frammer.DeviceType)
            {
                value = m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.PRGMATRIX21);
                // An empty raw value counts as unsupported; Convert.ToBoolean accepts
                // "True"/"False" in any case and throws FormatException on other text.
                channel1Support = (value.Length > 0) ? Convert.ToBoolean(value, System.Globalization.CultureInfo.CurrentCulture) : false;
                UCChannel1.Channel1Enabled = channel1Support;
                value = m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.PRGMATRIX22);
                channel2Support = (value.Length > 0) ? Convert.ToBoolean(value, System.Globalization.CultureInfo.CurrentCulture) : false;
                UCChannel1.Channel2Enabled = channel2Support;
            }
            // If only channel 2 is supported, that channel is preselected; on a Tp1 device both
            // flags stay false, so this is skipped.
            if (!channel1Support && channel2Support)
            {
                UCChannel1.SelectedChannel = 2;
            }
            // The channel selector can only be used when both channels are supported.
            UCChannel1.Enabled = (channel1Support && channel2Support);

            // check if sensor commands are available
            bool senseCMDOk = m_SensorPort.Sensor.CommandAvailable(BralaVex.ESensorCMD.SetRelease1) &&
                              m_SensorPort.Sensor.CommandAvailable(BralaVex.ESensorCMD.SetOperate1);
            // Any channel support enables the control; with none, it is enabled only if both
            // SetRelease1 and SetOperate1 commands exist. Example: channel1 false, channel2 true
            // gives true regardless of senseCMDOk.
            Boolean controlEnabled = (channel1Support || channel2Support) ? true : senseCMDOk;
            ControlEnabled = controlEnabled;
            if (controlEnabled)
            {
                m_SensorPort.SensorPortStatusChange += new BriroMexPort.SensorPort.SensorPortStatusChangeEventHandler(SensorPortStatusChange);
                // Next starts enabled only if the sensor is linked at this moment;
                // SensorPortStatusChange updates it later.
                buttonNext.Enabled = m_SensorPort.IsSensorLinked;
            }

            // repaint controls
            this.Refresh();
        }

        protected void SensorPortStatusChange(BriroMexPort.SensorPort sensorPort)
        {
            // BeginInvoke queues the same call on the UI thread and returns at once, so the UI
            // update happens asynchronously.
            if (InvokeRequired)
            {
                SensorPortStatusChangeDelegate cb = new SensorPortStatusChangeDelegate(SensorPortStatusChange);
                this.BeginInvoke(cb, new object[] { sensorPort });
                return;
            }
            switch (Convert.ToInt16(numericUpDownTeachStep.Value))
            {
                // Steps 1 and 3 are waiting for the operator, so Next follows the link state;
                // steps 2 and 4 drive their buttons from the teach sequence itself.
                case 1:
                    buttonNext.Visible = true;
                    buttonNext.Enabled = sensorPort.IsSensorLinked;
                    break;
                case 2:
                    break;
                case 3:
                    buttonNext.Visible = true;
                    buttonNext.Enabled = sensorPort.IsSensorLinked;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Event Handler Back Button click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonBack_Click(object sender, System.EventArgs e)
        {
            // Setting Value raises ValueChanged, so each backward move reruns processNextStep for
            // the target step. Step 4 returns to step 3, and steps 2 and 3 return to step 1 so the
            // operate point is taught again.
            switch (Convert.ToInt16(numericUpDownTeachStep.Value))
            {
                case 1:
                    // On step 1 the button reads Cancel and ends teach mode without changing the
                    // step.
                    TeachMode(this, false);
                    break;
                case 2:
                    numericUpDownTeachStep.Value = 1;
                    break;
                case 3:
                    numericUpDownTeachStep.Value = 1;
                    break;
                case 4:
                    numericUpDownTeachStep.Value = 3;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Event Handler Next button click
        /// </summary>
        private void buttonNext_Click(object sender, System.EventArgs e)
        {
            // At the Maximum the value is unchanged, so no ValueChanged fires and no step is
            // reprocessed.
            numericUpDownTeachStep.Value += ((numericUpDownTeachStep.Value < numericUpDownTeachStep.Maximum) ? 1 : 0);
        }

        /// <summary>
        /// Process the current teach step.
        /// </summary>
        private void processNextStep(object sender, System.EventArgs e)
        {
            // Shows "current of total", e.g. Value 2 and Maximum 4, using the format held in
            // resource 148.
            m_labelStep.Text = string.Format(ZalvaRel.CyneNo.ResString(148), numericUpDownTeachStep.Value, numericUpDownTeachStep.Maximum);
            // Repainting here makes the new step text visible before steps 2 and 4 wait on the
            // sensor port.
            m_labelStep.Refresh();
            switch (Convert.ToInt16(numericUpDownTeachStep.Value))
            {
                case 1:
                    UCChannel1.Enabled = true;
                    m_labelStep.Visible = true;
                    m_labelObjectText.Text = ZalvaRel.CyneNo.ResString(198);
                    pictureBoxPosition.Image = imageListPosition.Images[0];
                    pictureBoxPosition.Visible = true;
                    buttonOk.Visible = false;
                    buttonBack.Text = "&Cancel";
                    buttonBack.Visible = true;
                    buttonBack.Enabled = true;
                    buttonNext.Visible = true;
                    // The null check allows step 1 to be shown before a sensor port is assigned.
                    buttonNext.Enabled = (m_SensorPort != null ) && m_SensorPort.IsSensorLinked;
                    this.Refresh();
                    break;
                case 2:
                    // Enters teach mode and hides Back and Next, so the operator cannot navigate
                    // while the operate point is being set.
                    TeachMode(this, true);
                    buttonBack.Enabled = false;
                    buttonBack.Text = "&Back";
                    UCChannel1.Enabled = false;
                    buttonNext.Enabled = false;
                    buttonBack.Visible = false;
                    buttonNext.Visible = false;
                    // If this call or WaitForBrokenLink returns false, Back is shown so the
                    // operator can return to step 1.
                    bool taught = false;
                    if (m_SensorPort.SetOperatePoint(Channel, false))
                    {
                        // Play the attention sound.
                        RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPAttention);
                        m_labelObjectText.Text = ZalvaRel.CyneNo.ResString(195);
                        pictureBoxPosition.Image = imageListRP.Images[1];
                        // Repaints so the prompt and image appear before WaitForBrokenLink is
                        // called.
                        this.Refresh();
                        if (m_SensorPort.WaitForBrokenLink())
                        {
                            taught = true;
                            RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPAttention);
                            // PerformClick only raises Click on a visible, enabled button, so both
                            // are set first. The click raises the step to 3, which reruns
                            // processNextStep for step 3.
                            buttonNext.Visible = true;
                            buttonNext.Enabled = true;
                            buttonNext.PerformClick();
                        }
                    }
                    if (!taught)
                    {
                        buttonBack.Visible = true;
                        buttonBack.Enabled = true;
                    }
                    break;
                case 3:
                    // The channel stays locked after step 2 so the release point is taught on the
                    // same Channel as the operate point.
                    UCChannel1.Enabled = false;
                    buttonBack.Visible = true;
                    buttonBack.Enabled = true;
                    m_labelObjectText.Text = ZalvaRel.CyneNo.ResString(199);
                    buttonNext.Enabled = (m_SensorPort != null) && m_SensorPort.IsSensorLinked;
                    pictureBoxPosition.Image = imageListPosition.Images[1];
                    this.Refresh();
                    break;
                case 4:
                    UCChannel1.Enabled = false;
                    // Navigation is hidden while SetReleasePoint and WaitForBrokenLink run, as in
                    // step 2.
                    buttonBack.Enabled = false;
                    buttonNext.Enabled = false;
                    buttonBack.Visible = false;
                    buttonNext.Visible = false;
                    m_labelObjectText.Text = ZalvaRel.CyneNo.ResString(205);
                    pictureBoxPosition.Image = imageListRP.Images[1];
                    this.Refresh();
                    // If this call or WaitForBrokenLink returns false, Back is shown so the
                    // operator can return to step 3.
                    bool released = false;
                    if (m_SensorPort.SetReleasePoint(Channel))
                    {
                        RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPAttention);
                        this.Refresh();
                        if (m_SensorPort.WaitForBrokenLink())
                        {
                            released = true;
                            RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPAttention);
                            m_labelObjectText.Text = ZalvaRel.CyneNo.ResString(201);
                            // On success only OK remains, and the step label is hidden because the
                            // sequence is complete.
                            buttonOk.Visible = true;
                            m_labelStep.Visible = false;
                            pictureBoxPosition.Image = imageListPosition.Images[2];
                            this.Refresh();
                        }
                    }
                    if (!released)
                    {
                        buttonBack.Visible = true;
                        buttonBack.Enabled = true;
                    }
                    break;
                default:
                    break;
            }
        }

        private void UCTeachPositionSensing_ucConfigureComplete(int mType)
        {
            // Forwards the base class configure-complete notification, with its mType, to
            // subscribers of UserControlConfigureComplete.
            userControlConfigureHandler(mType);
        }

        private void UCTeachPositionSensing_Resize(object sender, System.EventArgs e)
        {
            int deltaBetweenButton = 20;
            // Back and Next are first placed 20 pixels apart so that centerInterval measures the
            // pair's span whatever their previous positions were.
            buttonNext.Left = buttonBack.Right + deltaBetweenButton;
            int centerInterval = buttonNext.Right - buttonBack.Left;
            // Centres the Back/Next pair. Example: width 288 with 75-pixel buttons gives interval
            // 170, Back.Left 144-85=59, Next.Left 59+75+20=154.
            buttonBack.Left = (this.Width / 2) - (centerInterval / 2);
            buttonNext.Left = buttonBack.Right + deltaBetweenButton;
            // OK is centred on its own; with a 75-pixel width, integer division gives 144-37=107.
            buttonOk.Left = ((Width / 2) - (buttonOk.Width / 2));
            // Puts all three buttons 7 pixels above the bottom edge: 360-(24+7)=329 at the
            // designed height.
            int top = this.Height - (buttonBack.Height + 7);
            buttonNext.Top = top;
            buttonBack.Top = top;
            buttonOk.Top = top;
        }

        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            // Ends teach mode after a successful release, the same exit that Cancel uses on step
            // 1.
            TeachMode(this, false);
        }
    }
}
