/*
 * Shows a sensor's response-time and noise-immunity setting as a four-position vertical slider and
 * keeps it in step with the sensor's memory map. When the base control raises its access event,
 * UpdateControlAccess does four things: it reads a hardware flag to enable or disable the slider,
 * decodes the maximum sample rate for each level into SampleRates, places the slider from the
 * stored response-time code, and refreshes the labels. Any change to the slider's value writes the
 * matching code back to the map through SettingChanged, including the change made during that
 * load. User scrolling refreshes the descriptive labels through UpdateLabels. The base control's
 * configure-complete notification is passed on to subscribers of UserControlConfigureComplete.
 */
using ZalvaRel;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;

namespace TrayProgrammer.Controls
{
    /// <summary>
    /// Places its slider and labels into the panel and group box that ucBase supplies, and reuses
    /// ucBase's channel selector, keeping it disabled.
    /// </summary>
    internal class UCResponeTime : ucBase
	{
        #region Private Properties
        /// <summary>
        /// Maximum samples per second for each slider position, indexed by
        /// trackBarSampleRate.Value. SetSampleRate overwrites the starting contents, and
        /// UpdateLabels reads the entry for the current position.
        /// </summary>
        private readonly short[] SampleRates = new short[] { 0, 1, 2, 3 };
		private System.Windows.Forms.ToolTip m_toolTip1;
		private System.Windows.Forms.Label m_labelHighNoise;
		private System.Windows.Forms.Label m_labelSideBySide;
		private System.Windows.Forms.TrackBar trackBarSampleRate;
		private System.Windows.Forms.Label labelNoiseImmunityLevel;
		private System.Windows.Forms.Label labelSideBySide;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelSamplesPerSecond;
        private System.Windows.Forms.Label labelNoiseNote;
		private System.Windows.Forms.Label labelDistance;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
        private IContainer components;
		private System.Windows.Forms.Label labelSidebySideAstrisk2;
		private System.Windows.Forms.Label labelSidebySideAstrisk1;
		#endregion
		#region Events
        /// <summary>
        /// Raised through UCResponeTime_ucConfigureComplete whenever the base control reports that
        /// configuration has finished.
        /// </summary>
        public event UserControlConfigureHandler UserControlConfigureComplete;
		#endregion
		#region Public Construction and Destruction
        /// <summary>
        /// Constructor.
        /// </summary>
        public UCResponeTime()
        {
            // This call is required by the Windows.Forms Designer.
            this.InitializeComponent();
            // Caps the control's height at the height that InitializeComponent left it with.
            this.MaximumHeight = this.Height;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            // Only a managed dispose releases the component container, which owns the tooltip
            // created in InitializeComponent.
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
            this.m_labelHighNoise = new System.Windows.Forms.Label();
            this.m_labelSideBySide = new System.Windows.Forms.Label();
            this.m_toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.trackBarSampleRate = new System.Windows.Forms.TrackBar();
            this.labelNoiseImmunityLevel = new System.Windows.Forms.Label();
            this.labelSideBySide = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labelSamplesPerSecond = new System.Windows.Forms.Label();
            this.labelNoiseNote = new System.Windows.Forms.Label();
            this.labelDistance = new System.Windows.Forms.Label();
            this.labelSidebySideAstrisk2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelSidebySideAstrisk1 = new System.Windows.Forms.Label();
            this.m_BasePanelData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTeachStep)).BeginInit();
            this.groupBoxBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSampleRate)).BeginInit();
            this.SuspendLayout();
            // 
            // m_BasePanelData
            // 
            this.m_BasePanelData.Controls.Add(this.labelNoiseImmunityLevel);
            this.m_BasePanelData.Controls.Add(this.labelSideBySide);
            this.m_BasePanelData.Controls.Add(this.labelSamplesPerSecond);
            this.m_BasePanelData.Controls.Add(this.labelSidebySideAstrisk2);
            this.m_BasePanelData.Controls.Add(this.m_labelSideBySide);
            this.m_BasePanelData.Controls.Add(this.m_labelHighNoise);
            this.m_BasePanelData.Controls.Add(this.label1);
            this.m_BasePanelData.Controls.Add(this.labelDistance);
            this.m_BasePanelData.Controls.Add(this.labelNoiseNote);
            this.m_BasePanelData.Controls.Add(this.trackBarSampleRate);
            this.m_BasePanelData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_BasePanelData.Size = new System.Drawing.Size(288, 136);
            this.m_BasePanelData.Controls.SetChildIndex(this.groupBoxBase, 0);
            this.m_BasePanelData.Controls.SetChildIndex(this.trackBarSampleRate, 0);
            this.m_BasePanelData.Controls.SetChildIndex(this.labelNoiseNote, 0);
            this.m_BasePanelData.Controls.SetChildIndex(this.labelDistance, 0);
            this.m_BasePanelData.Controls.SetChildIndex(this.label1, 0);
            this.m_BasePanelData.Controls.SetChildIndex(this.m_labelHighNoise, 0);
            this.m_BasePanelData.Controls.SetChildIndex(this.m_labelSideBySide, 0);
            this.m_BasePanelData.Controls.SetChildIndex(this.labelSidebySideAstrisk2, 0);
            this.m_BasePanelData.Controls.SetChildIndex(this.labelSamplesPerSecond, 0);
            this.m_BasePanelData.Controls.SetChildIndex(this.labelSideBySide, 0);
            this.m_BasePanelData.Controls.SetChildIndex(this.labelNoiseImmunityLevel, 0);
            // 
            // UCChannel1
            // 
            this.UCChannel1.Channel1Enabled = false;
            this.UCChannel1.Channel2Enabled = false;
            this.UCChannel1.Location = new System.Drawing.Point(236, 8);
            this.UCChannel1.Size = new System.Drawing.Size(48, 22);
            // 
            // groupBoxBase
            // 
            this.groupBoxBase.Controls.Add(this.labelSidebySideAstrisk1);
            this.groupBoxBase.Controls.Add(this.label4);
            this.groupBoxBase.Controls.Add(this.label3);
            this.groupBoxBase.Size = new System.Drawing.Size(288, 136);
            this.groupBoxBase.Text = "Step 5: Response Time/Noise Immunity";
            this.groupBoxBase.Controls.SetChildIndex(this.label3, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.UCChannel1, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.label4, 0);
            this.groupBoxBase.Controls.SetChildIndex(this.labelSidebySideAstrisk1, 0);
            // 
            // m_labelHighNoise
            // 
            this.m_labelHighNoise.BackColor = System.Drawing.SystemColors.Control;
            this.m_labelHighNoise.Location = new System.Drawing.Point(88, 18);
            this.m_labelHighNoise.Name = "m_labelHighNoise";
            this.m_labelHighNoise.Size = new System.Drawing.Size(88, 14);
            this.m_labelHighNoise.TabIndex = 4;
            this.m_labelHighNoise.Text = "Noise Immunity:";
            // 
            // m_labelSideBySide
            // 
            this.m_labelSideBySide.BackColor = System.Drawing.SystemColors.Control;
            this.m_labelSideBySide.Location = new System.Drawing.Point(88, 37);
            this.m_labelSideBySide.Name = "m_labelSideBySide";
            this.m_labelSideBySide.Size = new System.Drawing.Size(72, 16);
            this.m_labelSideBySide.TabIndex = 6;
            this.m_labelSideBySide.Text = "Side by Side:";
            // 
            // trackBarSampleRate
            // 
            this.trackBarSampleRate.AutoSize = false;
            this.trackBarSampleRate.BackColor = System.Drawing.SystemColors.Control;
            this.trackBarSampleRate.LargeChange = 1;
            this.trackBarSampleRate.Location = new System.Drawing.Point(8, 24);
            this.trackBarSampleRate.Maximum = 3;
            this.trackBarSampleRate.Name = "trackBarSampleRate";
            this.trackBarSampleRate.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBarSampleRate.Size = new System.Drawing.Size(24, 72);
            this.trackBarSampleRate.TabIndex = 19;
            this.trackBarSampleRate.ValueChanged += new System.EventHandler(this.SettingChanged);
            this.trackBarSampleRate.Scroll += new System.EventHandler(this.trackBarSampleRate_Scroll);
            // 
            // labelNoiseImmunityLevel
            // 
            this.labelNoiseImmunityLevel.BackColor = System.Drawing.SystemColors.Control;
            this.labelNoiseImmunityLevel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNoiseImmunityLevel.Location = new System.Drawing.Point(168, 18);
            this.labelNoiseImmunityLevel.Name = "labelNoiseImmunityLevel";
            this.labelNoiseImmunityLevel.Size = new System.Drawing.Size(56, 16);
            this.labelNoiseImmunityLevel.TabIndex = 21;
            this.labelNoiseImmunityLevel.Text = "HIGH";
            // 
            // labelSideBySide
            // 
            this.labelSideBySide.BackColor = System.Drawing.SystemColors.Control;
            this.labelSideBySide.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSideBySide.Location = new System.Drawing.Point(160, 37);
            this.labelSideBySide.Name = "labelSideBySide";
            this.labelSideBySide.Size = new System.Drawing.Size(64, 16);
            this.labelSideBySide.TabIndex = 22;
            this.labelSideBySide.Text = "Enabled";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Location = new System.Drawing.Point(88, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 16);
            this.label1.TabIndex = 23;
            this.label1.Text = "Max Samples/Second:";
            // 
            // labelSamplesPerSecond
            // 
            this.labelSamplesPerSecond.BackColor = System.Drawing.SystemColors.Control;
            this.labelSamplesPerSecond.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSamplesPerSecond.Location = new System.Drawing.Point(200, 56);
            this.labelSamplesPerSecond.Name = "labelSamplesPerSecond";
            this.labelSamplesPerSecond.Size = new System.Drawing.Size(56, 16);
            this.labelSamplesPerSecond.TabIndex = 24;
            this.labelSamplesPerSecond.Text = "500";
            // 
            // labelNoiseNote
            // 
            this.labelNoiseNote.BackColor = System.Drawing.SystemColors.Control;
            this.labelNoiseNote.Location = new System.Drawing.Point(88, 74);
            this.labelNoiseNote.Name = "labelNoiseNote";
            this.labelNoiseNote.Size = new System.Drawing.Size(184, 26);
            this.labelNoiseNote.TabIndex = 25;
            this.labelNoiseNote.Text = "Optimized for ultra high noise environments greater than 20V/m";
            // 
            // labelDistance
            // 
            this.labelDistance.BackColor = System.Drawing.SystemColors.Control;
            this.labelDistance.Location = new System.Drawing.Point(16, 106);
            this.labelDistance.Name = "labelDistance";
            this.labelDistance.Size = new System.Drawing.Size(256, 24);
            this.labelDistance.TabIndex = 28;
            // 
            // labelSidebySideAstrisk2
            // 
            this.labelSidebySideAstrisk2.BackColor = System.Drawing.SystemColors.Control;
            this.labelSidebySideAstrisk2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSidebySideAstrisk2.Location = new System.Drawing.Point(8, 106);
            this.labelSidebySideAstrisk2.Name = "labelSidebySideAstrisk2";
            this.labelSidebySideAstrisk2.Size = new System.Drawing.Size(8, 11);
            this.labelSidebySideAstrisk2.TabIndex = 29;
            this.labelSidebySideAstrisk2.Text = "*";
            this.labelSidebySideAstrisk2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelSidebySideAstrisk2.Visible = false;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(36, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 16);
            this.label3.TabIndex = 1;
            this.label3.Text = "High";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(36, 77);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(32, 16);
            this.label4.TabIndex = 2;
            this.label4.Text = "Low";
            // 
            // labelSidebySideAstrisk1
            // 
            this.labelSidebySideAstrisk1.BackColor = System.Drawing.SystemColors.Control;
            this.labelSidebySideAstrisk1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSidebySideAstrisk1.Location = new System.Drawing.Point(81, 40);
            this.labelSidebySideAstrisk1.Name = "labelSidebySideAstrisk1";
            this.labelSidebySideAstrisk1.Size = new System.Drawing.Size(8, 11);
            this.labelSidebySideAstrisk1.TabIndex = 30;
            this.labelSidebySideAstrisk1.Text = "*";
            this.labelSidebySideAstrisk1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelSidebySideAstrisk1.Visible = false;
            // 
            // UCResponeTime
            // 
            this.Name = "UCResponeTime";
            this.Size = new System.Drawing.Size(288, 136);
            this.ucConfigureComplete += new TrayProgrammer.Controls.ucBase.ucConfigureHandler(this.UCResponeTime_ucConfigureComplete);
            this.ucAccess += new TrayProgrammer.Controls.ucBase.ucAccessHandler(this.UpdateControlAccess);
            this.m_BasePanelData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTeachStep)).EndInit();
            this.groupBoxBase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSampleRate)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
        #region Event Handlers
        /// <summary>
        /// The sampling rate was modified by the user.
        /// </summary>
        private void SettingChanged(System.Object sender, System.EventArgs e)
        {
            // ResponseTime turns slider positions 0 to 3 into response-time codes. RTUndefined
            // would come back only for a position outside that range, and then nothing is written.
            int tmpRate = ResponseTime;

            if (tmpRate != (int)BralaVex.EResponseTime.RTUndefined)
            {
                // Stores the code as one byte in the memory map. This handler is bound to
                // ValueChanged, so moves made by the ResponseTime setter in UpdateControlAccess
                // also write here.
                m_SensorPort.SensorMap.Value(BralaVex.EMemoryID.COUNTBUFFERMASKRST, (byte)tmpRate);
            }
        }
        #endregion
        #region Public Method To Update Controls
        /// <summary>
        /// Update the controls usability.
        /// </summary>
        private void UpdateControlAccess()
        {
            // The mode is read once, so the sample-rate layout and the default response time below
            // use the same value.
            BralaVex.EVoltageType VoltageType = m_ModeAcDc;
            string strTmp = "";

            // Both channel selections are hidden and cleared on every access update.
            UCChannel1.Visible = false;
            UCChannel1.Channel2Enabled = false;
            UCChannel1.Channel1Enabled = false;

            ///////////////////////////////////////////////////////////////
            //
            // Check for the hardware feature "enable side by side correction"
            //
            strTmp = m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.PRGMATRIX38);
            // An empty raw value means the matrix entry is missing, so side-by-side is treated as
            // off. A non-empty value must parse as Boolean text such as True or False.
            Boolean EnableSideBySide = (strTmp.Length > 0) ? Convert.ToBoolean(strTmp, CultureInfo.CurrentCulture) : false; //if we do not have the matrix value, default to false

            // The slider's enabled state follows the hardware flag.
            //disable the trackbar if the hardware setting doesn't allow for side-by-side correction
            trackBarSampleRate.Enabled = EnableSideBySide;
            // The base control's enabled flag follows the same hardware flag as the slider.
            ControlEnabled = EnableSideBySide; 
            //
            ///////////////////////////////////////////////////////////////

            // Update the sample rates.
            if (BralaVex.EVoltageType.AC == VoltageType)
            {
                // AC mode hides position 0, low noise without side-by-side, so the slider starts
                // at 1. Raising Minimum to 1 also moves a current value of 0 up to 1, which fires
                // ValueChanged. The three stored speeds fill slots 2 to 4, and slot 1 keeps
                // whatever value it already had.
                trackBarSampleRate.Minimum = 1;
                SetSampleRate(2, m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.OPERFREQSPD1));
                SetSampleRate(3, m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.OPERFREQSPD2));
                SetSampleRate(4, m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.OPERFREQSPD3));
            }
            else
            {
                // DC mode uses all four positions and maps the four stored speeds one-to-one onto
                // slots 1 to 4.
                trackBarSampleRate.Minimum = 0;
                SetSampleRate(1, m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.OPERFREQSPD1));
                SetSampleRate(2, m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.OPERFREQSPD2));
                SetSampleRate(3, m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.OPERFREQSPD3));
                SetSampleRate(4, m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.OPERFREQSPD4));
            }

            // COUNTBUFFERMASKRST - count buffer masking and count buffer reset
            strTmp = m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.COUNTBUFFERMASKRST);
            // With no stored code, the lowest level without side-by-side correction is assumed
            // (in AC mode, the lowest available level).
            if (strTmp.Length <= 0)
            {
                ResponseTime = (BralaVex.EVoltageType.AC == VoltageType) ? (int)BralaVex.EResponseTime.LowNoise_SXS : (int)BralaVex.EResponseTime.LowNoise_No_SXS;
            }
            else
            {
                try
                {
                    // A code that fails to parse is swallowed by the catches below, and the slider
                    // keeps its current position. A parsed code that matches none of the four
                    // known values is also ignored by the setter.
                    ResponseTime = Convert.ToInt16(strTmp, CultureInfo.CurrentCulture);
                }
                catch (ArgumentException) { }
                catch (Exception) { }
            }

            // Labels are refreshed last so they show the sample rates and slider position just
            // loaded.
            UpdateLabels();
        }

        /// <summary>
        /// Setup a sample rate.
        /// </summary>
        private void SetSampleRate(byte idx, string sVal)
        {
            // The mode only decides which defaults apply to a zero value.
            bool IsAC = (BralaVex.EVoltageType.AC == m_ModeAcDc);
            // Putting "0" in front lets an empty raw value parse as zero instead of throwing, and
            // leaves a numeric value unchanged; for example "80" becomes "080", which is 80.
            short nVal = Convert.ToInt16("0"+sVal, CultureInfo.CurrentCulture);

            // Set defaults if no value.
            if (nVal == 0)
            {
                // Zero means no stored speed, so the slot gets a fixed encoded default. The stored
                // value is then decoded into tens from its upper bits, plus five when its lowest
                // bit is set.
                switch (idx)
                {
                    // The DC default 80 decodes to 40 tens, which is 400 samples per second. The
                    // AC default 0 decodes to 0.
                    case 1: nVal = (Int16)(IsAC ? 0 : 80); break;
                    // In DC, 40 decodes to 200. In AC, 6 decodes to 3 tens, which is 30.
                    case 2: nVal = (Int16)(IsAC ? 6 : 40); break;
                    // In DC, 10 decodes to 50. In AC, 3 is odd, so it gives 1 ten plus 5, which is
                    // 15.
                    case 3: nVal = (Int16)(IsAC ? 3 : 10); break;
                    // 2 decodes to 1 ten, which is 10, in both modes.
                    case 4: nVal = 2; break;
                    default:
                        break;
                }
            }

            // Upper bits of nVal represent tens.  Low bit represents five.
            SampleRates[(idx - 1)] = (Int16)(((nVal >> 1) * 10) + ((5) * (nVal & 1)));
        }

        /// <summary>
        /// Update the labels for the sensor model and the selected response time.
        /// </summary>
        private void UpdateLabels()
        {
            try //due to lots of method invokes, we could get to a point where the object is disposed while we are clicking around on the screen.  
            //this is a silly work around to ensure crashes will not happen due to just clicking around the form.
            {
                //User control titles
                int tmpID = 0;

                // Models are grouped by size into title resources for distance and response time.
                // The R1 and S variants of a size share one title, and the US variant has its own.
                switch (m_SensorPort.Sensor.SensorModelType)
                {
                    #region Set Responce Time titles
                    case BralaVex.EModelType.e12UR1:
                        tmpID = (int)BralaVex.ESensorModelTitle.Title_DistanceResponseTime_12inch;
                        break;

                    case BralaVex.EModelType.e12S:
                        tmpID = (int)BralaVex.ESensorModelTitle.Title_DistanceResponseTime_12inch;
                        break;

                    case BralaVex.EModelType.e12US:
                        tmpID = (int)BralaVex.ESensorModelTitle.Title_DistanceResponseTime_12inchUS;
                        break;

                    case BralaVex.EModelType.e18UR1:
                        tmpID = (int)BralaVex.ESensorModelTitle.Title_DistanceResponseTime_18inch;
                        break;

                    case BralaVex.EModelType.e18S:
                        tmpID = (int)BralaVex.ESensorModelTitle.Title_DistanceResponseTime_18inch;
                        break;

                    case BralaVex.EModelType.e18US:
                        tmpID = (int)BralaVex.ESensorModelTitle.Title_DistanceResponseTime_18inchUS;
                        break;

                    case BralaVex.EModelType.e30UR1:
                        tmpID = (int)BralaVex.ESensorModelTitle.Title_DistanceResponseTime_30inch;
                        break;

                    case BralaVex.EModelType.e30S:
                        tmpID = (int)BralaVex.ESensorModelTitle.Title_DistanceResponseTime_30inch;
                        break;

                    case BralaVex.EModelType.e30US:
                        tmpID = (int)BralaVex.ESensorModelTitle.Title_DistanceResponseTime_30inchUS;
                        break;

                    // An unknown model leaves tmpID at 0, so the distance text and the asterisks
                    // below stay as they were.
                    default:
                        Console.WriteLine("Unknown sensor type");
                        break;
                    #endregion
                }

                // Once shown, the asterisks are never hidden again by this method.
                if (tmpID != 0)
                {
                    labelDistance.Text = CyneNo.ResString(tmpID);
                    labelSidebySideAstrisk1.Visible = true;
                    labelSidebySideAstrisk2.Visible = true;
                }

                // The slider position indexes SampleRates directly, so the array must keep four
                // entries to cover positions 0 to 3.
                labelSamplesPerSecond.Text = SampleRates[(int)trackBarSampleRate.Value].ToString(CultureInfo.CurrentCulture);
                // Each position sets the level, the side-by-side state and the noise note
                // together. They follow the same position-to-code mapping as ResponseTime, and
                // only position 0 shows side-by-side as disabled.
                switch (trackBarSampleRate.Value)
                {
                    case 0:
                        {
                            labelNoiseImmunityLevel.Text = "Low";
                            labelSideBySide.Text = "Disabled";
                            labelNoiseNote.Text = "Optimized for low noise environments of less than 10V/m";
                            break;
                        }
                    case 1:
                        {
                            labelNoiseImmunityLevel.Text = "Low";
                            labelSideBySide.Text = "Enabled";
                            labelNoiseNote.Text = "Optimized for low noise environments of less than 15V/m";
                            break;
                        }
                    case 2:
                        {
                            labelNoiseImmunityLevel.Text = "Medium";
                            labelSideBySide.Text = "Enabled";
                            labelNoiseNote.Text = "Optimized for high noise environments of greater than 20V/m";
                            break;
                        }
                    case 3:
                        {
                            labelNoiseImmunityLevel.Text = "High";
                            labelSideBySide.Text = "Enabled";
                            labelNoiseNote.Text = "Optimized for ultra high noise environments of greater than 25V/m";
                            break;
                        }
                }

                // Refresh repaints at once, so the new texts show while the user is still
                // dragging.
                this.Refresh();
            }
            catch (ObjectDisposedException e) //when this occurs, we have clicked into another site or the overall form is closing, which causes this to happen
            {
                //this does not cause any major issue that we can tell, so just catch the exception.
                Debug.WriteLine("UCResponeTime:" + e.Message);
            }
        }
        #endregion
        #region Control Properties
        /// <summary>
		/// If the user control has other properties set, then this
		/// method will return an array of strings describing them.
		/// </summary>
		public System.Collections.ArrayList SettingsDescription
		{
			// Builds the summary from the label texts, so it reflects whatever UpdateLabels last
			// wrote rather than reading the sensor map.
			get
			{
				ArrayList alDesc = new ArrayList();

				alDesc.Add("Noise Immunity Level:" + labelNoiseImmunityLevel.Text);
				alDesc.Add("Side by Side:" + labelSideBySide.Text.Substring(0, labelSideBySide.Text.Length - 1));
                alDesc.Add("Maximum Samples/sec:" + labelSamplesPerSecond.Text);

				return alDesc;
			}
		}

        /// <summary>
        /// Translates between slider positions and response-time codes in both directions. The
        /// getter and setter must stay mirror images so that a code read from the map and written
        /// back by SettingChanged comes back unchanged.
        /// </summary>
        private int ResponseTime
        {
            get
            {
                int tmpRate = (int)BralaVex.EResponseTime.RTUndefined;

                switch (trackBarSampleRate.Value)
                {
                    case 0:
                        tmpRate = (int)BralaVex.EResponseTime.LowNoise_No_SXS;
                        break;

                    case 1:
                        tmpRate = (int)BralaVex.EResponseTime.LowNoise_SXS;
                        break;

                    case 2:
                        tmpRate = (int)BralaVex.EResponseTime.MediumNoise_SXS;
                        break;

                    case 3:
                        tmpRate = (int)BralaVex.EResponseTime.HighNoise_SXS;
                        break;
                }
                return tmpRate;
            }
            set //the rates we are setting here are defined in BralaVex.EResponseTime
            {
                int responseTime = value;
                // A code that matches none of the four cases leaves the slider where it is, so no
                // ValueChanged write follows.
                switch (responseTime)
                {
                    case (int)BralaVex.EResponseTime.LowNoise_No_SXS:
                        trackBarSampleRate.Value = 0;
                        break;

                    case (int)BralaVex.EResponseTime.LowNoise_SXS:
                        trackBarSampleRate.Value = 1;
                        break;

                    case (int)BralaVex.EResponseTime.MediumNoise_SXS:
                        trackBarSampleRate.Value = 2;
                        break;

                    case (int)BralaVex.EResponseTime.HighNoise_SXS:
                        trackBarSampleRate.Value = 3;
                        break;
                }
            }
        }
        #endregion
        #region Delegates
        /// <summary>
        /// Signature for UserControlConfigureComplete subscribers. The integer is passed through
        /// unchanged from the base control's configure-complete notification.
        /// </summary>
        public delegate void UserControlConfigureHandler(int mType);
        #endregion
        #region Configure Complete
        /// <summary>
        /// Relays the base control's configure-complete notification to this control's own
        /// subscribers.
        /// </summary>
        private void UCResponeTime_ucConfigureComplete(int mType)
        {
            UserControlConfigureComplete(mType); //calls parent return function
        }
        #endregion

        /// <summary>
        /// Scroll fires for user moves, so the labels follow dragging. The write to the sensor map
        /// is handled separately by SettingChanged on ValueChanged.
        /// </summary>
        private void trackBarSampleRate_Scroll(object sender, EventArgs e)
        {
            UpdateLabels();
        }
    }
}
