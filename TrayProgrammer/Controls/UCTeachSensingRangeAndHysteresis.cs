/*
 * Runs a two-step wizard that teaches a sensor's operate point with hysteresis. The step counter
 * numericUpDownTeachStep drives the flow: Next and Back change its Value, and its ValueChanged
 * handler, processNextStep, redraws the prompt and, at step 2, calls the sensor directly.
 * UpdateControlAccess runs on the base access event. It reads channel validity from the sensor
 * map, sets the channel selector and panel enabling, and subscribes to port status changes that
 * keep Next tied to the link state. The base completion event is passed on through this control's
 * own event, and Resize keeps the buttons centred along the bottom edge.
 */
using System;
using System.Resources;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BriroMexPort;
using ZalvaRel;
using RalraNix;

namespace TrayProgrammer.Controls
{
    /// <summary>
    /// Uses m_SensorPort, numericUpDownTeachStep, UCChannel1, groupBoxBase, m_BasePanelData,
    /// Channel and TeachMode, none of which are declared here.
    /// </summary>
    internal class UCTeachSensingRangeAndHysteresis : TrayProgrammer.Controls.ucBase
    {
        /// <summary>
        /// The int passed to subscribers is whatever the base completion event delivered; nothing
        /// here changes it.
        /// </summary>
        public delegate void UserControlConfigureHandler(int mType);
        public event UserControlConfigureHandler UserControlConfigureComplete
        {
            // Synchronized accessors lock the instance, so subscribing and unsubscribing from
            // several threads are serialized.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { _UserControlConfigureComplete += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { _UserControlConfigureComplete -= value; }
        }
        /// <summary>
        /// Null until something subscribes, which is why the forwarder checks it before invoking.
        /// </summary>
        private UserControlConfigureHandler _UserControlConfigureComplete;

        // Control objects
        private System.Windows.Forms.Label m_labelObjectText;
        private System.Windows.Forms.Label m_labelStep;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonBack;
        private System.Windows.Forms.ToolTip m_toolTip1;
        private System.Windows.Forms.Button buttonOk;
        private PictureBox pictureBoxOperatePoint;
        private ImageList imageListRP;
        private ImageList imageListOperatePoint;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// InitializeComponent must run first, because it creates the controls and hooks
        /// ValueChanged that later lines rely on.
        /// </summary>
        public UCTeachSensingRangeAndHysteresis()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Caps the wizard at two steps. processNextStep shows this value as the step total.
            numericUpDownTeachStep.Maximum = 2;
            // Uses the designer height, 360, as the ceiling.
            this.MaximumHeight = this.Height;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCTeachSensingRangeAndHysteresis));
            this.m_labelObjectText = new System.Windows.Forms.Label();
            this.m_labelStep = new System.Windows.Forms.Label();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonBack = new System.Windows.Forms.Button();
            this.m_toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonOk = new System.Windows.Forms.Button();
            this.pictureBoxOperatePoint = new System.Windows.Forms.PictureBox();
            this.imageListRP = new System.Windows.Forms.ImageList(this.components);
            this.imageListOperatePoint = new System.Windows.Forms.ImageList(this.components);
            this.m_BasePanelData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTeachStep)).BeginInit();
            this.groupBoxBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOperatePoint)).BeginInit();
            this.SuspendLayout();
            // 
            // m_BasePanelData
            // 
            this.m_BasePanelData.BackColor = System.Drawing.SystemColors.Control;
            this.m_BasePanelData.Controls.Add(this.m_labelStep);
            this.m_BasePanelData.Controls.Add(this.m_labelObjectText);
            this.m_BasePanelData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_BasePanelData.Size = new System.Drawing.Size(288, 360);
            this.m_BasePanelData.Controls.SetChildIndex(this.groupBoxBase, 0);
            this.m_BasePanelData.Controls.SetChildIndex(this.m_labelObjectText, 0);
            this.m_BasePanelData.Controls.SetChildIndex(this.m_labelStep, 0);
            // 
            // UCChannel1
            // 
            this.UCChannel1.BackColor = System.Drawing.SystemColors.Control;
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
            this.groupBoxBase.Controls.Add(this.buttonNext);
            this.groupBoxBase.Controls.Add(this.buttonBack);
            this.groupBoxBase.Size = new System.Drawing.Size(288, 360);
            this.groupBoxBase.Text = "Teach Sensing Range with Hysteresis";
            this.groupBoxBase.Controls.SetChildIndex(this.buttonBack, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.buttonNext, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.UCChannel1, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.buttonOk, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.pictureBoxOperatePoint, 0);
            // 
            // m_labelObjectText
            // 
            this.m_labelObjectText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_labelObjectText.BackColor = System.Drawing.SystemColors.Control;
            this.m_labelObjectText.Location = new System.Drawing.Point(16, 40);
            this.m_labelObjectText.Name = "m_labelObjectText";
            this.m_labelObjectText.Size = new System.Drawing.Size(120, 280);
            this.m_labelObjectText.TabIndex = 2;
            // 
            // m_labelStep
            // 
            this.m_labelStep.BackColor = System.Drawing.SystemColors.Control;
            this.m_labelStep.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelStep.Location = new System.Drawing.Point(8, 16);
            this.m_labelStep.Name = "m_labelStep";
            this.m_labelStep.Size = new System.Drawing.Size(100, 16);
            this.m_labelStep.TabIndex = 1;
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonNext.BackColor = System.Drawing.SystemColors.Control;
            this.buttonNext.Enabled = false;
            this.buttonNext.Location = new System.Drawing.Point(181, 330);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 24);
            this.buttonNext.TabIndex = 6;
            this.buttonNext.Text = "&Next";
            this.buttonNext.UseVisualStyleBackColor = false;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonBack.BackColor = System.Drawing.SystemColors.Control;
            this.buttonBack.Enabled = false;
            this.buttonBack.Location = new System.Drawing.Point(100, 330);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(75, 24);
            this.buttonBack.TabIndex = 5;
            this.buttonBack.Text = "&Cancel";
            this.buttonBack.UseVisualStyleBackColor = false;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonOk.Location = new System.Drawing.Point(19, 330);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 24);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "OK";
            this.buttonOk.Visible = false;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // pictureBoxOperatePoint
            // 
            this.pictureBoxOperatePoint.Location = new System.Drawing.Point(144, 40);
            this.pictureBoxOperatePoint.Name = "pictureBoxOperatePoint";
            this.pictureBoxOperatePoint.Size = new System.Drawing.Size(130, 130);
            this.pictureBoxOperatePoint.SizeMode = PictureBoxSizeMode.StretchImage;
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
            // imageListOperatePoint
            // 
            this.imageListOperatePoint.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListOperatePoint.ImageStream")));
            this.imageListOperatePoint.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.imageListOperatePoint.Images.SetKeyName(0, "");
            this.imageListOperatePoint.Images.SetKeyName(1, "");
            this.imageListOperatePoint.Images.SetKeyName(2, "");
            // 
            // UCTeachSensingRangeAndHysteresis
            // 
            this.Name = "UCTeachSensingRangeAndHysteresis";
            this.Size = new System.Drawing.Size(288, 360);
            this.Resize += new System.EventHandler(this.UCTeachSensingRangeAndHysteresis_Resize);
            this.ucConfigureComplete += new ucBase.ucConfigureHandler(this.UCTeachSensingRangeAndHysteresis_ucConfigureComplete);
            this.ucAccess += new ucBase.ucAccessHandler(this.UpdateControlAccess);
            this.m_BasePanelData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTeachStep)).EndInit();
            this.groupBoxBase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOperatePoint)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Channel validity comes from two sensor-map flags, and the function is enabled if either
        /// flag is true or if the device supports SetOperate1.
        /// </summary>
        private void UpdateControlAccess()
        {
            bool isEnableFunction = false;
            bool isChannel1Valid = false;
            bool isChannel2Valid = false;

            // Tp1 devices skip the channel flags, so both stay false. The function is then enabled
            // only if SetOperate1 is available.
            if (BralaVex.EDevice.Tp1 != m_SensorPort.Frammer.DeviceType)
            {
                string rawValue;

                rawValue = m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.PRGMATRIX21);
                // An empty raw value counts as false. Convert.ToBoolean accepts only "True" or
                // "False", ignoring case, and throws FormatException on anything else.
                isChannel1Valid = rawValue.Length > 0 ? Convert.ToBoolean(rawValue) : false;
                this.UCChannel1.Channel1Enabled = isChannel1Valid;

                rawValue = m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.PRGMATRIX22);
                isChannel2Valid = rawValue.Length > 0 ? Convert.ToBoolean(rawValue) : false;
                this.UCChannel1.Channel2Enabled = isChannel2Valid;

            }

            // If only channel 2 is valid, it is selected. The selector itself is enabled only when
            // both channels are valid.
            if (!isChannel1Valid)
            {
                if (isChannel2Valid) this.UCChannel1.SelectedChannel = 2;
            }

            this.UCChannel1.Enabled = isChannel1Valid && isChannel2Valid;

            // On a Tp1 device both flags stay false, so this check alone decides whether the
            // function is enabled.
            bool isCommandAvailable = m_SensorPort.Sensor.CommandAvailable(BralaVex.ESensorCMD.SetOperate1);

            isEnableFunction = isChannel1Valid || isChannel2Valid || isCommandAvailable;

            this.ControlEnabled = isEnableFunction;

            // Next is set from the link state whether or not the function is enabled.
            buttonNext.Enabled = m_SensorPort.IsSensorLinked;

            // Only an enabled function listens for status changes, so a disabled panel never
            // updates Next from link events.
            if (isEnableFunction) m_SensorPort.SensorPortStatusChange += new SensorPort.SensorPortStatusChangeEventHandler(this.SensorPortStatusChange);

            this.Refresh();
        }

        /// <summary>
        /// Matches SensorPortStatusChange so the call can be re-queued through BeginInvoke with the
        /// same argument.
        /// </summary>
        private delegate void SensorPortStatusChangeDelegate(SensorPort sensorPort);

        protected void SensorPortStatusChange(SensorPort sensorPort)
        {
            // Status changes can arrive off the UI thread. BeginInvoke re-queues the call on the
            // UI thread and returns at once.
            if (this.InvokeRequired)
            {
                SensorPortStatusChangeDelegate function = new SensorPortStatusChangeDelegate(SensorPortStatusChange);
                this.BeginInvoke(function, new object[] { sensorPort });
                return;
            }

            // The counter's decimal Value is narrowed to short, which suits its range of 1 to 2.
            short step = Convert.ToInt16(numericUpDownTeachStep.Value);
            // Only step 1 follows the link state. Step 2 keeps Next disabled.
            if (step == 1)
            {
                buttonNext.Enabled = sensorPort.IsSensorLinked;
            }

            this.Refresh();
        }
        
        /// <summary>
        /// The button's meaning depends on the step. The text processNextStep gives it reads Cancel
        /// at step 1 and Back at step 2.
        /// </summary>
        private void buttonBack_Click(object sender, EventArgs e)
        {
            short step = Convert.ToInt16(numericUpDownTeachStep.Value);
            switch (step)
            {
                // At step 1 this is Cancel and leaves teach mode. At step 2 it returns to step 1.
                case 1:
                    TeachMode(this, false);
                    break;
                case 2:
                    // Setting Value to 1 raises ValueChanged, so processNextStep rebuilds the step
                    // 1 screen.
                    numericUpDownTeachStep.Value = 1;
                    break;
                default:
                    break;
            }

        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            // At step 2 this adds 0, so Value does not change and ValueChanged does not fire. Step
            // 2 is never re-run from here.
            numericUpDownTeachStep.Value += numericUpDownTeachStep.Value < numericUpDownTeachStep.Maximum ? 1 : 0;
        }

        /// <summary>
        /// Runs on every Value change. The header formats resource string 148 with the current step
        /// and the maximum, for example 1 and 2 at the start.
        /// </summary>
        private void processNextStep(object sender, EventArgs e)
        {
            m_labelStep.Text = string.Format(CyneNo.ResString(148), numericUpDownTeachStep.Value, numericUpDownTeachStep.Maximum);
            m_labelStep.Refresh();

            switch (Convert.ToInt16(numericUpDownTeachStep.Value))
            {
                case 1:
                    // Step 1 re-enables the channel selector, even when UpdateControlAccess
                    // disabled it because only one channel was valid.
                    this.UCChannel1.Enabled = true;
                    m_labelStep.Visible = true;
                    m_labelObjectText.Text = CyneNo.ResString(193);
                    pictureBoxOperatePoint.Image = imageListOperatePoint.Images[0];
                    pictureBoxOperatePoint.Visible = true;
                    buttonOk.Visible = false;
                    buttonBack.Text = "&Cancel";
                    buttonBack.Visible = true;
                    buttonBack.Enabled = true;
                    buttonNext.Visible = true;
                    // Step 1 tolerates a missing port and leaves Next disabled.
                    buttonNext.Enabled = m_SensorPort != null && m_SensorPort.IsSensorLinked;
                    this.Refresh();
                    break;
                case 2:
                    // Teach mode begins before any sensor call, and only Cancel at step 1 or OK
                    // ends it.
                    TeachMode(this, true);

                    buttonBack.Text = "&Back";
                    // Back, Next and the channel selector are disabled while the sensor calls run,
                    // so the step and channel cannot change mid-teach.
                    buttonBack.Enabled = false;
                    this.UCChannel1.Enabled = false; 
                    buttonNext.Enabled = false;

                    // This runs inside the ValueChanged handler on the UI thread. The Refresh
                    // calls force the prompts to repaint before each sensor call returns. If
                    // either call returns false, the panel stays on step 2 with Back enabled so
                    // the user can return to step 1.
                    if (m_SensorPort.SetOperatePoint(this.Channel, true))
                    {
                        RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPAttention);
                        // Both images come from imageListRP, while steps 1 and the finish use
                        // imageListOperatePoint.
                        pictureBoxOperatePoint.Image = imageListRP.Images[1];
                        m_labelObjectText.Text = CyneNo.ResString(202);
                        this.Refresh();
                        // Only when this also returns true does the panel switch to its finished
                        // state, where OK is the only visible button.
                        if (m_SensorPort.WaitForBrokenLink())
                        {
                            RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPAttention);
                            m_labelObjectText.Text = CyneNo.ResString(197);
                            pictureBoxOperatePoint.Image = imageListOperatePoint.Images[2];
                            buttonBack.Visible = false;
                            buttonNext.Visible = false;
                            buttonOk.Visible = true;
                            m_labelStep.Visible = false;
                            this.Refresh();

                        }
                    }
                    // Back is re-enabled on every path, including success, where it is already
                    // hidden.
                    buttonBack.Enabled = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reruns the full access check so that enabling and the selected channel match the new
        /// channel state.
        /// </summary>
        private void UCChannel1_UCChannelChanged()
        {
            UpdateControlAccess();
        }

        /// <summary>
        /// Forwards the base completion event to this control's subscribers. It does nothing when
        /// there are none.
        /// </summary>
        private void UCTeachSensingRangeAndHysteresis_ucConfigureComplete(int mType)
        {
            // Checking for null avoids a NullReferenceException when there are no subscribers.
            if (_UserControlConfigureComplete != null)
                _UserControlConfigureComplete(mType);
        }

        /// <summary>
        /// Centres Back and Next as a pair 20 apart, centres OK, and sets all three tops 7 above
        /// the bottom edge.
        /// </summary>
        private void UCTeachSensingRangeAndHysteresis_Resize(object sender, EventArgs e)
        {
            int spaceBetwen = 20;
            int width = 0;

            // Placing Next first makes the measured width the pair plus the gap. For example, 75 +
            // 20 + 75 = 170, so at width 288 Back goes to 59 and Next to 154.
            buttonNext.Left = buttonBack.Right + spaceBetwen;

            // The span is measured after Next is moved, so it already includes the gap regardless
            // of where the buttons started.
            width = (buttonNext.Right - buttonBack.Left);

            // Integer division rounds down, so an odd width leaves the pair one pixel left of true
            // centre.
            buttonBack.Left = this.Width / 2 - width / 2;
            buttonNext.Left = buttonBack.Right + spaceBetwen;

            // At width 288 this gives OK a left of 107. With a button height of 24, top = 360 - 31
            // = 329.
            buttonOk.Left = this.Width / 2 - buttonOk.Width / 2;

            int bottomMargin = 7;
            int height = buttonBack.Height;
            int top = this.Height - (height + bottomMargin);

            buttonNext.Top = top;
            buttonBack.Top = top;
            buttonOk.Top = top;

        }

        /// <summary>
        /// Ends teach mode; the step counter stays at 2 and the finished layout is left as it is.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            TeachMode(this, false);
        }

    } // Class UCTeachSensingRangeAndHysteresis
} // namespace TrayProgrammer.Controls
