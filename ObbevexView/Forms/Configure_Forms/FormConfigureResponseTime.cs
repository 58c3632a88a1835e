/*
 * A dialog where the user picks a sensor port's response-time level on a vertical track bar, with
 * up to four positions. For each position it shows the noise immunity, the side-by-side setting
 * and a sample rate. On load, UpdateControlAccess reads the port's SensorMap to set the track
 * bar's range and position and to fill SampleRates, then UpdateLabels sets the label text. Each
 * track bar change first redraws the labels and then writes the matching code back to the
 * COUNTBUFFERMASKRST entry through ResponseTime. A null reference while reading the port shows an
 * error string and closes the form, and losing focus also closes it.
 */
namespace iObbevex_Programmer.Forms.Configure_Forms
{
    internal class FormConfigureResponseTime : System.Windows.Forms.Form
    {
        /// <summary>
        /// Voltage type read from the port at construction. It decides which frequency entries
        /// SetSampleRate reads and which defaults it falls back to.
        /// </summary>
        private BralaVex.EVoltageType m_ModeAcDc;
        private BriroMexPort.SensorPort m_SensorPort;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TrackBar trackBarSampleRate;
        private System.Windows.Forms.Label labelNoiseImmunityLevel;
        private System.Windows.Forms.Label labelSideBySide;
        private System.Windows.Forms.Label labelSamplesPerSecond;
        private System.Windows.Forms.Label labelNoiseNote;
        private System.Windows.Forms.Label labelDistance;
        private System.Windows.Forms.Label labelAstris2;
        private System.Windows.Forms.Label labelAsteris;

        /// <summary>
        /// Sample rate shown for each track bar position, indexed by position. SetSampleRate
        /// overwrites entries; any entry it never fills keeps its initial value, which in the AC
        /// branch is entry 0.
        /// </summary>
        private short[] SampleRates = new short[] { 0, 1, 2, 3 };

        internal FormConfigureResponseTime(BriroMexPort.SensorPort sp)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            m_SensorPort = sp;
            m_ModeAcDc = m_SensorPort.eVoltageType;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The form holds nothing of its own to release, so only the base disposal runs.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.trackBarSampleRate = new System.Windows.Forms.TrackBar();
            this.labelNoiseImmunityLevel = new System.Windows.Forms.Label();
            this.labelSideBySide = new System.Windows.Forms.Label();
            this.labelSamplesPerSecond = new System.Windows.Forms.Label();
            this.labelNoiseNote = new System.Windows.Forms.Label();
            this.labelDistance = new System.Windows.Forms.Label();
            this.labelAsteris = new System.Windows.Forms.Label();
            this.labelAstris2 = new System.Windows.Forms.Label();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(11, 32);
            this.label1.Size = new System.Drawing.Size(105, 20);
            this.label1.Text = "Noise Immunity";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(11, 56);
            this.label2.Size = new System.Drawing.Size(105, 20);
            this.label2.Text = "Side by Side";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(11, 80);
            this.label3.Size = new System.Drawing.Size(105, 20);
            this.label3.Text = "Max Samples/sec";
            // 
            // trackBarSampleRate
            // 
            this.trackBarSampleRate.LargeChange = 1;
            this.trackBarSampleRate.Location = new System.Drawing.Point(200, 40);
            this.trackBarSampleRate.Maximum = 3;
            this.trackBarSampleRate.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBarSampleRate.Size = new System.Drawing.Size(42, 56);
            this.trackBarSampleRate.ValueChanged += new System.EventHandler(this.trackBarSampleRate_ValueChanged);
            // 
            // labelNoiseImmunityLevel
            // 
            this.labelNoiseImmunityLevel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.labelNoiseImmunityLevel.Location = new System.Drawing.Point(128, 32);
            this.labelNoiseImmunityLevel.Size = new System.Drawing.Size(56, 20);
            this.labelNoiseImmunityLevel.Text = "HIGH";
            // 
            // labelSideBySide
            // 
            this.labelSideBySide.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.labelSideBySide.Location = new System.Drawing.Point(128, 56);
            this.labelSideBySide.Size = new System.Drawing.Size(56, 20);
            this.labelSideBySide.Text = "Enabled";
            // 
            // labelSamplesPerSecond
            // 
            this.labelSamplesPerSecond.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.labelSamplesPerSecond.Location = new System.Drawing.Point(128, 80);
            this.labelSamplesPerSecond.Size = new System.Drawing.Size(48, 20);
            this.labelSamplesPerSecond.Text = "500";
            // 
            // labelNoiseNote
            // 
            this.labelNoiseNote.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.labelNoiseNote.Location = new System.Drawing.Point(16, 128);
            this.labelNoiseNote.Size = new System.Drawing.Size(200, 32);
            this.labelNoiseNote.Text = "(Optimized for ultra high noise environments >20V/m)";
            // 
            // labelDistance
            // 
            this.labelDistance.Location = new System.Drawing.Point(16, 168);
            this.labelDistance.Size = new System.Drawing.Size(200, 40);
            // 
            // labelAsteris
            // 
            this.labelAsteris.Location = new System.Drawing.Point(120, 60);
            this.labelAsteris.Size = new System.Drawing.Size(8, 16);
            this.labelAsteris.Text = "*";
            // 
            // labelAstris2
            // 
            this.labelAstris2.Location = new System.Drawing.Point(8, 172);
            this.labelAstris2.Size = new System.Drawing.Size(8, 16);
            this.labelAstris2.Text = "*";
            // 
            // FormConfigureResponseTime
            // 
            this.BackColor = System.Drawing.Color.LightSkyBlue;
            this.Controls.Add(this.labelAstris2);
            this.Controls.Add(this.labelAsteris);
            this.Controls.Add(this.labelDistance);
            this.Controls.Add(this.labelNoiseNote);
            this.Controls.Add(this.labelSamplesPerSecond);
            this.Controls.Add(this.labelSideBySide);
            this.Controls.Add(this.labelNoiseImmunityLevel);
            this.Controls.Add(this.trackBarSampleRate);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.MinimizeBox = false;
            this.Text = "Response Time";
            this.Load += new System.EventHandler(this.FormConfigureResponseTime_Load);
            this.Deactivate += new System.EventHandler(this.FormConfigureResponseTime_Deactivate);
        }
        #endregion

        private void FormConfigureResponseTime_Load(object sender, System.EventArgs e)
        {
            try
            {
                UpdateControlAccess();
            }

            catch (System.NullReferenceException)
            {
                // Resource string 515 is the shared error text that every null-reference handler
                // in this form shows before closing.
                System.Windows.Forms.MessageBox.Show(ZalvaRel.CyneNo.ResString(515), "Error");
                Close();
            }
        }

        private void SettingChanged(object sender, System.EventArgs e)
        {
            // An ObjectDisposedException raised while reading the position or writing the code is
            // swallowed, so the change is dropped silently.
            try
            {
                // 255 is the getter's value for a position outside 0 to 3; in that case nothing is
                // written.
                int value = ResponseTime;
                if (value != 255)
                {
                    try
                    {
                        // The getter only yields 0, 1, 3 or 7, so the byte conversion cannot
                        // overflow.
                        m_SensorPort.SensorMap
                            .Value(BralaVex.EMemoryID.COUNTBUFFERMASKRST, System.Convert.ToByte(value));
                    }

                    catch (System.NullReferenceException)
                    {
                        System.Windows.Forms.MessageBox.Show(ZalvaRel.CyneNo.ResString(515), "Error");
                        Close();
                    }
                }
            }

            catch (System.ObjectDisposedException)
            { }
        }

        private void UpdateControlAccess()
        {
            string rawVal = m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.PRGMATRIX38);
            // An empty raw string counts as false. Any other text must parse as a boolean, or
            // Convert.ToBoolean throws a FormatException, which the load handler does not catch.
            bool lEnabled = (rawVal.Length > 0)
                ? System.Convert.ToBoolean(rawVal)
                : false;

            // This code only disables the track bar and never re-enables it, so a missing or false
            // flag leaves it read-only.
            if (!lEnabled)
                trackBarSampleRate.Enabled = lEnabled;

            // AC sensors cannot select position 0.
            if (BralaVex.EVoltageType.AC == m_SensorPort.Sensor.SensorVoltageType)
                trackBarSampleRate.Minimum = 1;
            else
                trackBarSampleRate.Minimum = 0;

            // Assigning ResponseTime moves the track bar, and when the position changes its
            // ValueChanged handler runs, so the stored code is written back during load.
            // Non-numeric text makes Convert.ToInt16 throw.
            rawVal = m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.COUNTBUFFERMASKRST);
            // With no stored code, the lowest level is assumed (in AC mode, the lowest available).
            if ("" == rawVal)
                ResponseTime = (BralaVex.EVoltageType.AC == m_SensorPort.Sensor.SensorVoltageType) ? (int)BralaVex.EResponseTime.LowNoise_SXS : (int)BralaVex.EResponseTime.LowNoise_No_SXS;
            else
                ResponseTime = System.Convert.ToInt16(rawVal);

            // AC fills SampleRates entries 1 to 3 from three frequency entries. DC fills all four
            // entries from four.
            if (BralaVex.EVoltageType.AC == m_ModeAcDc)
            {
                SetSampleRate(2, m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.OPERFREQSPD1));
                SetSampleRate(3, m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.OPERFREQSPD2));
                SetSampleRate(4, m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.OPERFREQSPD3));
            }

            else
            {
                SetSampleRate(1, m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.OPERFREQSPD1));
                SetSampleRate(2, m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.OPERFREQSPD2));
                SetSampleRate(3, m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.OPERFREQSPD3));
                SetSampleRate(4, m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.OPERFREQSPD4));
            }

            UpdateLabels();
        }

        private void SetSampleRate(byte idx, string sVal)
        {
            bool ac = (BralaVex.EVoltageType.AC == m_ModeAcDc);
            // The leading "0" makes an empty string parse as zero instead of throwing; "12"
            // becomes "012", which is 12.
            short value = System.Convert.ToInt16("0" + sVal);

            // A zero code falls back to a per-position default. An idx outside 1 to 4 matches no
            // case, keeps 0 and stores a rate of 0.
            if (value == 0)
            {
                switch (idx)
                {
                    case 1:
                        value = System.Convert.ToInt16((ac) ? 0 : 80);
                        break;
                    case 2:
                        value = System.Convert.ToInt16((ac) ? 6 : 40);
                        break;
                    case 3:
                        value = System.Convert.ToInt16((ac) ? 3 : 10);
                        break;
                    case 4:
                        value = System.Convert.ToInt16((ac) ? 2 : 2);
                        break;
                }
            }

            // This always equals five times the code: 80 gives 10*40+5*0 = 400, and 3 gives
            // 10*1+5*1 = 15. The short cast wraps for codes above 6553.
            SampleRates[idx - 1] = (short)(10 * (value >> 1) + 5 * (value & 1));
        }

        private void UpdateLabels()
        {
            // Zero means the model matched no case, and labelDistance then keeps its current text.
            int CyneNoId = 0;

            try
            {
                switch (m_SensorPort.Sensor.SensorModelType)
                {
                    case BralaVex.EModelType.e12UR1:
                        CyneNoId = 180;
                        break;
                    case BralaVex.EModelType.e12S:
                        CyneNoId = 180;
                        break;
                    case BralaVex.EModelType.e12US:
                        CyneNoId = 181;
                        break;
                    case BralaVex.EModelType.e18UR1:
                        CyneNoId = 182;
                        break;
                    case BralaVex.EModelType.e18S:
                        CyneNoId = 182;
                        break;
                    case BralaVex.EModelType.e18US:
                        CyneNoId = 183;
                        break;
                    case BralaVex.EModelType.e30UR1:
                        CyneNoId = 184;
                        break;
                    case BralaVex.EModelType.e30S:
                        CyneNoId = 184;
                        break;
                    case BralaVex.EModelType.e30US:
                        CyneNoId = 185;
                        break;
                }
            }

            catch (System.NullReferenceException)
            {
                System.Windows.Forms.MessageBox.Show(ZalvaRel.CyneNo.ResString(515), "Error");
                Close();
                return;
            }

            if (0 != CyneNoId)
                labelDistance.Text = ZalvaRel.CyneNo.ResString(CyneNoId);

            // This reads the rate stored for the current position, so SampleRates must be filled
            // before the first call.
            labelSamplesPerSecond.Text = SampleRates[trackBarSampleRate.Value].ToString();

            // The asterisks and the distance note appear only at the lowest position.
            if (trackBarSampleRate.Value == 0)
            {
                labelAsteris.Visible = true;
                labelAstris2.Visible = true;
                labelDistance.Visible = true;
            }

            else
            {
                labelAsteris.Visible = false;
                labelAstris2.Visible = false;
                labelDistance.Visible = false;
            }

            // Each position has a fixed set of noise-immunity, side-by-side and note texts.
            // Position 0 is the only one with side-by-side disabled.
            switch (trackBarSampleRate.Value)
            {
                case 0:
                    labelNoiseImmunityLevel.Text = "Low";
                    labelSideBySide.Text = "Disabled";
                    labelNoiseNote.Text = "(Optimized for low noise environments <10V/m)";
                    break;
                case 1:
                    labelNoiseImmunityLevel.Text = "Low";
                    labelSideBySide.Text = "Enabled";
                    labelNoiseNote.Text = "(Optimized for low noise environments <15V/m)";
                    break;
                case 2:
                    labelNoiseImmunityLevel.Text = "Medium";
                    labelSideBySide.Text = "Enabled";
                    labelNoiseNote.Text = "(Optimized for high noise environments >20V/m)";
                    break;
                case 3:
                    labelNoiseImmunityLevel.Text = "High";
                    labelSideBySide.Text = "Enabled";
                    labelNoiseNote.Text = "(Optimized for ultra high noise environments >25V/m)";
                    break;
            }

            // The redraw shows the new text at once, even while a track bar drag is still in
            // progress.
            this.Refresh();
        }

        private void trackBarSampleRate_ValueChanged(object sender, System.EventArgs e)
        {
            UpdateLabels();
            // The labels are updated before the write. If UpdateLabels closes the form,
            // SettingChanged still runs, and a disposed form is absorbed by its catch.
            SettingChanged(sender, e);
        }

        private void FormConfigureResponseTime_Deactivate(object sender, System.EventArgs e)
        {
            // The dialog closes as soon as it loses focus. Each change has already been written on
            // ValueChanged, so there is no separate apply step.
            this.Close();
        }

        /// <summary>
        /// Maps track bar positions 0 to 3 to codes 0, 1, 3 and 7, each adding one more low bit.
        /// The getter returns 255 for any other position.
        /// </summary>
        private int ResponseTime
        {
            get
            {
                int val = 255;
                switch (trackBarSampleRate.Value)
                {
                    case 0:
                        val = 0;
                        break;
                    case 1:
                        val = 1;
                        break;
                    case 2:
                        val = 3;
                        break;
                    case 3:
                        val = 7;
                        break;
                }

                return val;
            }

            set
            {
                // A code other than 0, 1, 3 or 7 matches no case, so the position stays where it
                // is and no change event fires.
                int temp = value;
                switch (temp)
                {
                    case 0:
                        trackBarSampleRate.Value = 0;
                        break;
                    case 1:
                        trackBarSampleRate.Value = 1;
                        break;
                    case 3:
                        trackBarSampleRate.Value = 2;
                        break;
                    case 7:
                        trackBarSampleRate.Value = 3;
                        break;
                }
            }
        }
    }
}
