/*
 * Edits a sensor port's over-speed and under-speed limits for channel 1 or 2, reading and writing
 * values through the port's SensorMap by EMemoryID. Load decides which channels may be picked,
 * then OverUnderSpeed_Access loads the selected channel's limits, bounds and flags into the
 * controls. User edits flow back through the event handlers, each of which picks the memory ID for
 * the current m_Channel and writes the control's value to the map. The lower bound of both limits
 * comes from SampleRates, which SetSampleRate fills and RepRate indexes, so sample rates are
 * loaded before SetMinTimes runs. A NullReferenceException while writing shows an error and closes
 * the form, and losing activation also closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalvaRel;
using CHTools;
using BralaVex;

namespace iObbevex_Programmer.Forms.Configure_Forms
{
	/// <summary>
	/// Over and under speed detection settings for a sensor.
	/// </summary>
	internal class FormConfigureSpeedLimit : System.Windows.Forms.Form
	{
        /// <summary>
        /// Taken once from the port in the constructor; picks the AC or DC branch when sample rates
        /// are loaded and their defaults chosen.
        /// </summary>
        private EVoltageType				m_ModeAcDc;
        private BriroMexPort.SensorPort	m_SensorPort;
		/// <summary>
		/// Selected channel, 1 or 2; every handler switches on it to pick that channel's memory
		/// IDs. It starts at 1 to match the button that Load checks.
		/// </summary>
		private short					m_Channel = 1;
        /// <summary>
        /// One rate per report-rate index, written by SetSampleRate at idx - 1 and read by RepRate.
        /// In AC mode only entries 1 to 3 are refilled, so entry 0 keeps its earlier value.
        /// </summary>
        private short[]                 SampleRates = new short[] { 0, 1, 2, 3 };

        private System.Windows.Forms.NumericUpDown numericUpDownUnderSpeed;
        private System.Windows.Forms.NumericUpDown numericUpDownOverSpeed;
        private System.Windows.Forms.CheckBox checkBoxSpeedDetection;
        private System.Windows.Forms.CheckBox checkBoxUnderEnabled;
        private System.Windows.Forms.MainMenu mainMenuSpeedLimit;
        private System.Windows.Forms.Panel panelChannel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton radioButtonChannel1;
        private System.Windows.Forms.RadioButton radioButtonChannel2;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private System.Windows.Forms.Label labelOverSpeed;
        private System.Windows.Forms.Label labelUnderSpeed;
        private System.Windows.Forms.TextBox textBoxUnder;
        private System.Windows.Forms.TextBox textBoxOver;
    private System.Windows.Forms.Label labelUnder;
    private System.Windows.Forms.Label labelOver;
    private System.Windows.Forms.CheckBox checkBoxOverEnabled;

		/// <summary>
		/// A null port throws here, since its voltage type is read at once and not read again
		/// later.
		/// </summary>
		internal FormConfigureSpeedLimit( BriroMexPort.SensorPort sp)
		{
			InitializeComponent();
			m_SensorPort = sp;
            m_ModeAcDc = m_SensorPort.eVoltageType;
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		/// <summary>
		/// The numeric controls and the read-only text boxes share the same positions;
		/// OverUnderSpeed_Access later moves and resizes them for AC or DC. Each numeric control's
		/// handler is hooked to both ValueChanged and Validated, so leaving the control writes its
		/// value to the map again.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormConfigureSpeedLimit));
            this.labelUnder = new System.Windows.Forms.Label();
            this.labelOver = new System.Windows.Forms.Label();
            this.numericUpDownUnderSpeed = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownOverSpeed = new System.Windows.Forms.NumericUpDown();
            this.checkBoxSpeedDetection = new System.Windows.Forms.CheckBox();
            this.checkBoxUnderEnabled = new System.Windows.Forms.CheckBox();
            this.checkBoxOverEnabled = new System.Windows.Forms.CheckBox();
            this.mainMenuSpeedLimit = new System.Windows.Forms.MainMenu();
            this.panelChannel = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.radioButtonChannel1 = new System.Windows.Forms.RadioButton();
            this.radioButtonChannel2 = new System.Windows.Forms.RadioButton();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
            this.labelOverSpeed = new System.Windows.Forms.Label();
            this.labelUnderSpeed = new System.Windows.Forms.Label();
            this.textBoxUnder = new System.Windows.Forms.TextBox();
            this.textBoxOver = new System.Windows.Forms.TextBox();
            this.panelChannel.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelUnder
            // 
            this.labelUnder.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
            this.labelUnder.Location = new System.Drawing.Point(212, 112);
            this.labelUnder.Name = "labelUnder";
            this.labelUnder.Size = new System.Drawing.Size(24, 20);
            this.labelUnder.Text = "ms";
            // 
            // labelOver
            // 
            this.labelOver.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.labelOver.Location = new System.Drawing.Point(216, 40);
            this.labelOver.Name = "labelOver";
            this.labelOver.Size = new System.Drawing.Size(24, 20);
            this.labelOver.Text = "ms";
            // 
            // numericUpDownUnderSpeed
            // 
            this.numericUpDownUnderSpeed.Enabled = false;
            this.numericUpDownUnderSpeed.Location = new System.Drawing.Point(101, 112);
            this.numericUpDownUnderSpeed.Name = "numericUpDownUnderSpeed";
            this.numericUpDownUnderSpeed.Size = new System.Drawing.Size(104, 22);
            this.numericUpDownUnderSpeed.TabIndex = 7;
            this.numericUpDownUnderSpeed.ValueChanged += new System.EventHandler(this.numericUpDownUnderSpeed_ValueChanged);
            this.numericUpDownUnderSpeed.Validated += new System.EventHandler(this.numericUpDownUnderSpeed_ValueChanged);
            // 
            // numericUpDownOverSpeed
            // 
            this.numericUpDownOverSpeed.Enabled = false;
            this.numericUpDownOverSpeed.Location = new System.Drawing.Point(101, 40);
            this.numericUpDownOverSpeed.Name = "numericUpDownOverSpeed";
            this.numericUpDownOverSpeed.Size = new System.Drawing.Size(104, 22);
            this.numericUpDownOverSpeed.TabIndex = 8;
            this.numericUpDownOverSpeed.ValueChanged += new System.EventHandler(this.numericUpDownOverSpeed_ValueChanged);
            this.numericUpDownOverSpeed.Validated += new System.EventHandler(this.numericUpDownOverSpeed_ValueChanged);
            // 
            // checkBoxSpeedDetection
            // 
            this.checkBoxSpeedDetection.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.checkBoxSpeedDetection.Location = new System.Drawing.Point(140, 32);
            this.checkBoxSpeedDetection.Name = "checkBoxSpeedDetection";
            this.checkBoxSpeedDetection.Size = new System.Drawing.Size(64, 20);
            this.checkBoxSpeedDetection.TabIndex = 9;
            this.checkBoxSpeedDetection.Text = "Enabled";
            this.checkBoxSpeedDetection.Visible = false;
            this.checkBoxSpeedDetection.Click += new System.EventHandler(this.checkBoxSpeedDetection_Click);
            this.checkBoxSpeedDetection.CheckStateChanged += new System.EventHandler(this.checkBoxSpeedDetection_CheckStateChanged);
            // 
            // checkBoxUnderEnabled
            // 
            this.checkBoxUnderEnabled.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.checkBoxUnderEnabled.Location = new System.Drawing.Point(8, 112);
            this.checkBoxUnderEnabled.Name = "checkBoxUnderEnabled";
            this.checkBoxUnderEnabled.Size = new System.Drawing.Size(96, 20);
            this.checkBoxUnderEnabled.TabIndex = 11;
            this.checkBoxUnderEnabled.Text = "Under Speed";
            this.checkBoxUnderEnabled.Click += new System.EventHandler(this.checkBoxUnderEnabled_Click);
            this.checkBoxUnderEnabled.CheckStateChanged += new System.EventHandler(this.checkBoxUnderEnabled_CheckStateChanged);
            this.checkBoxUnderEnabled.EnabledChanged += new System.EventHandler(this.checkBoxUnderEnabled_EnabledChanged);
            // 
            // checkBoxOverEnabled
            // 
            this.checkBoxOverEnabled.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.checkBoxOverEnabled.Location = new System.Drawing.Point(8, 40);
            this.checkBoxOverEnabled.Name = "checkBoxOverEnabled";
            this.checkBoxOverEnabled.Size = new System.Drawing.Size(96, 20);
            this.checkBoxOverEnabled.TabIndex = 10;
            this.checkBoxOverEnabled.Text = "Over Speed";
            this.checkBoxOverEnabled.Click += new System.EventHandler(this.checkBoxOverEnabled_Click);
            this.checkBoxOverEnabled.CheckStateChanged += new System.EventHandler(this.checkBoxOverEnabled_CheckStateChanged);
            this.checkBoxOverEnabled.EnabledChanged += new System.EventHandler(this.checkBoxOverEnabled_EnabledChanged);
            // 
            // panelChannel
            // 
            this.panelChannel.BackColor = System.Drawing.Color.LightSkyBlue;
            this.panelChannel.Controls.Add(this.label4);
            this.panelChannel.Controls.Add(this.radioButtonChannel1);
            this.panelChannel.Controls.Add(this.radioButtonChannel2);
            this.panelChannel.Location = new System.Drawing.Point(120, 0);
            this.panelChannel.Name = "panelChannel";
            this.panelChannel.Size = new System.Drawing.Size(115, 25);
            this.panelChannel.Visible = false;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(7, 7);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(49, 17);
            this.label4.Text = "Channel";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // radioButtonChannel1
            // 
            this.radioButtonChannel1.Enabled = false;
            this.radioButtonChannel1.Location = new System.Drawing.Point(57, 4);
            this.radioButtonChannel1.Name = "radioButtonChannel1";
            this.radioButtonChannel1.Size = new System.Drawing.Size(30, 20);
            this.radioButtonChannel1.TabIndex = 1;
            this.radioButtonChannel1.Text = "1";
            this.radioButtonChannel1.CheckedChanged += new System.EventHandler(this.radioButtonChannel_CheckedChanged);
            // 
            // radioButtonChannel2
            // 
            this.radioButtonChannel2.Enabled = false;
            this.radioButtonChannel2.Location = new System.Drawing.Point(89, 4);
            this.radioButtonChannel2.Name = "radioButtonChannel2";
            this.radioButtonChannel2.Size = new System.Drawing.Size(30, 20);
            this.radioButtonChannel2.TabIndex = 2;
            this.radioButtonChannel2.Text = "2";
            this.radioButtonChannel2.CheckedChanged += new System.EventHandler(this.radioButtonChannel_CheckedChanged);
            // 
            // labelOverSpeed
            // 
            this.labelOverSpeed.Location = new System.Drawing.Point(40, 64);
            this.labelOverSpeed.Name = "labelOverSpeed";
            this.labelOverSpeed.Size = new System.Drawing.Size(160, 20);
            // 
            // labelUnderSpeed
            // 
            this.labelUnderSpeed.Location = new System.Drawing.Point(40, 136);
            this.labelUnderSpeed.Name = "labelUnderSpeed";
            this.labelUnderSpeed.Size = new System.Drawing.Size(160, 20);
            // 
            // textBoxUnder
            // 
            this.textBoxUnder.Location = new System.Drawing.Point(101, 112);
            this.textBoxUnder.Multiline = true;
            this.textBoxUnder.Name = "textBoxUnder";
            this.textBoxUnder.ReadOnly = true;
            this.textBoxUnder.Size = new System.Drawing.Size(88, 20);
            this.textBoxUnder.TabIndex = 0;
            this.textBoxUnder.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxUnder.Visible = false;
            // 
            // textBoxOver
            // 
            this.textBoxOver.Location = new System.Drawing.Point(101, 40);
            this.textBoxOver.Multiline = true;
            this.textBoxOver.Name = "textBoxOver";
            this.textBoxOver.ReadOnly = true;
            this.textBoxOver.Size = new System.Drawing.Size(88, 20);
            this.textBoxOver.TabIndex = 1;
            this.textBoxOver.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxOver.Visible = false;
            // 
            // FormConfigureSpeedLimit
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.LightSkyBlue;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.textBoxUnder);
            this.Controls.Add(this.textBoxOver);
            this.Controls.Add(this.labelUnderSpeed);
            this.Controls.Add(this.labelOverSpeed);
            this.Controls.Add(this.panelChannel);
            this.Controls.Add(this.labelUnder);
            this.Controls.Add(this.labelOver);
            this.Controls.Add(this.numericUpDownUnderSpeed);
            this.Controls.Add(this.numericUpDownOverSpeed);
            this.Controls.Add(this.checkBoxSpeedDetection);
            this.Controls.Add(this.checkBoxOverEnabled);
            this.Controls.Add(this.checkBoxUnderEnabled);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Menu = this.mainMenuSpeedLimit;
            this.MinimizeBox = false;
            this.Name = "FormConfigureSpeedLimit";
            this.Text = "Speed Detection";
            this.Deactivate += new System.EventHandler(this.FormConfigureSpeedLimit_Deactivate);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormConfigureSpeedLimit_Closing);
            this.Load += new System.EventHandler(this.FormConfigureSpeedLimit_Load);
            this.panelChannel.ResumeLayout(false);
            this.ResumeLayout(false);

		}

        /// <summary>
        /// form run-time behavior
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormConfigureSpeedLimit_Load(object sender, System.EventArgs e)
        {
            string s;

            // An empty raw value counts as false; any other text must be a boolean string for
            // Convert.ToBoolean, or it throws FormatException.
            s = m_SensorPort.SensorMap.RawValue(EMemoryID.PRGMATRIX18);
            bool bChannelSelectEnabled = (s.Length > 0) ? System.Convert.ToBoolean(s) : false;
            this.panelChannel.Visible = bChannelSelectEnabled;

            s = m_SensorPort.SensorMap.RawValue(EMemoryID.PRGMATRIX28);
            bool bSpeedDetection1Enabled = (s.Length > 0) ? System.Convert.ToBoolean(s) : false;
            s = m_SensorPort.SensorMap.RawValue(EMemoryID.PRGMATRIX31);
            bool bSpeedDetection2Enabled = (s.Length > 0) ? System.Convert.ToBoolean(s) : false;

            // Each channel button is gated on its own channel's speed-detection flag.
            this.radioButtonChannel1.Enabled = bChannelSelectEnabled && bSpeedDetection1Enabled;
            this.radioButtonChannel2.Enabled = bChannelSelectEnabled && bSpeedDetection2Enabled;
            // m_Channel already holds 1, so the CheckedChanged handler sees no change and skips
            // loading; the explicit call below does the first load.
            this.radioButtonChannel1.Checked = true;
            OverUnderSpeed_Access();
            // Enabled here and disabled again in the Closing handler.
            this.inputPanel1.Enabled = true;
        }

        /// <summary>
        /// check box click handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxOverEnabled_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.CheckBox b = (System.Windows.Forms.CheckBox)sender;
            EMemoryID eRST = EMemoryID.None;
            // m_Channel is only ever 1 or 2, so eRST always holds a real ID by the time of the
            // write.
            switch (m_Channel)
            {
                case 1:
                    eRST = EMemoryID.TIMEFLAG1RST5;
                    break;
                case 2:
                    eRST = EMemoryID.TIMEFLAG2RST5;
                    break;
            }
            try
            {
                // Click is raised by user clicks, not by setting Checked in OverUnderSpeed_Access,
                // so loading a channel does not write this flag back.
                m_SensorPort.SensorMap.Value(eRST, b.Checked);
            }
            catch (System.NullReferenceException)
            {
                // On a failed write, resource string 515 is shown and the form closes.
                MessageBox.Show(CyneNo.ResString(515), "Error");
                this.Close();
            }
        }

        /// <summary>
        /// check box click handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxUnderEnabled_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.CheckBox b = (System.Windows.Forms.CheckBox)sender;
            EMemoryID eRST = EMemoryID.None;
            switch (m_Channel)
            {
                case 1:
                    // Same pattern as the over-speed box, but with the RST6 flags.
                    eRST = EMemoryID.TIMEFLAG1RST6;
                    break;
                case 2:
                    eRST = EMemoryID.TIMEFLAG2RST6;
                    break;
            }
            try
            {
                m_SensorPort.SensorMap.Value(eRST, b.Checked);
            }
            catch (System.NullReferenceException)
            {
                MessageBox.Show(CyneNo.ResString(515), "Error");
                this.Close();
            }

        }

        /// <summary>
        /// check box click handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxSpeedDetection_Click(object sender, System.EventArgs e)
        {
            // This box is hidden, and its handler writes the RST4 flag directly; SpeedDetection
            // writes the same flag on behalf of the other two boxes.
            System.Windows.Forms.CheckBox b = (System.Windows.Forms.CheckBox)sender;
            EMemoryID eRST = EMemoryID.None;
            switch (m_Channel)
            {
                case 1:
                    eRST = EMemoryID.TIMEFLAG1RST4;
                    break;
                case 2:
                    eRST = EMemoryID.TIMEFLAG2RST4;
                    break;
            }
            try
            {
                m_SensorPort.SensorMap.Value(eRST, b.Checked);
            }
            catch (System.NullReferenceException)
            {
                MessageBox.Show(CyneNo.ResString(515), "Error");
                this.Close();
            }
        }

        /// <summary>
        /// numeric up down value handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numericUpDownOverSpeed_ValueChanged(object sender, System.EventArgs e)
        {
            EMemoryID eRST = EMemoryID.None;
            switch (m_Channel)
            {
                case 1:
                    eRST = EMemoryID.OVERSPEEDLIMIT1RST;
                    break;
                case 2:
                    eRST = EMemoryID.OVERSPEEDLIMIT2RST;
                    break;
            }
            try
            {
                // Execution continues past the catch, so the labels below are still updated after
                // Close.
                m_SensorPort.SensorMap.Value(eRST, this.OverSpeed);
            }
            catch (System.NullReferenceException)
            {
                MessageBox.Show(CyneNo.ResString(515), "Error");
                this.Close();
            }

            // The limit in ms shown as seconds: 250 ms gives 0.250 sec.
            decimal ds = this.numericUpDownOverSpeed.Value / 1000;
            // The rpm is one revolution per limit period: 60000 / ms. For example, 100 ms gives
            // 600.0 rpm. A value of 0 gives 0.
            decimal dr = (0 != this.numericUpDownOverSpeed.Value) ? 1m / this.numericUpDownOverSpeed.Value * 60000 : 0;

            this.labelOverSpeed.Text = string.Format("{0:f3} sec  {1:f1} rpm", ds, dr);

            // Convert.ToInt32 rounds half to even: 100 ms gives 315, and 101 ms gives 318.15,
            // shown as 318.
            int ro5v = System.Convert.ToInt32(System.Convert.ToDecimal(this.OverSpeed) * 3.15m);

            this.textBoxOver.Text = string.Format("{0}", ro5v);
        }

        /// <summary>
        /// numeric up down value handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numericUpDownUnderSpeed_ValueChanged(object sender, System.EventArgs e)
        {
            EMemoryID eRST = EMemoryID.None;
            switch (m_Channel)
            {
                case 1:
                    eRST = EMemoryID.UNDERSPEEDLIMIT1RST;
                    break;
                case 2:
                    eRST = EMemoryID.UNDERSPEEDLIMIT2RST;
                    break;
            }
            try
            {
                m_SensorPort.SensorMap.Value(eRST, this.UnderSpeed);
            }
            catch (System.NullReferenceException)
            {
                MessageBox.Show(CyneNo.ResString(515), "Error");
                this.Close();
            }
            // Same conversion as the over-speed handler: 200 ms gives 0.200 sec and 300.0 rpm.
            decimal ds = this.numericUpDownUnderSpeed.Value / 1000;
            decimal dr = (0 != this.numericUpDownUnderSpeed.Value) ? 1m / this.numericUpDownUnderSpeed.Value * 60000 : 0;

            this.labelUnderSpeed.Text = string.Format("{0:f3} sec  {1:f1} rpm", ds, dr);

            int ro5v = System.Convert.ToInt32(System.Convert.ToDecimal(this.UnderSpeed) * 3.15m);
            // Upper end of the shown range, 8.3 above the lower: 100 ms gives 315 and 323.3, shown
            // as 315~323.
            int ro5v2 = System.Convert.ToInt32(8.3m + System.Convert.ToDecimal(this.UnderSpeed) * 3.15m);

            this.textBoxUnder.Text = string.Format("{0}~{1}",ro5v,ro5v2);
        }

		private void FormConfigureSpeedLimit_Deactivate(object sender, System.EventArgs e)
		{
			// Any loss of activation closes the form, including when another window takes focus.
			this.Close();
		}

        /// <summary>
        /// radio button check changed - channels
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonChannel_CheckedChanged(object sender, System.EventArgs e)
        {
            // Both buttons raise CheckedChanged on a switch, one unchecking and one checking;
            // comparing against m_Channel makes the reload happen only once.
            short channel = m_Channel;

            if (this.radioButtonChannel1.Checked)
                channel = 1;
            else if (this.radioButtonChannel2.Checked)
                channel = 2;

            if (m_Channel != channel)
            {
                // m_Channel is updated before loading, so handlers fired during the load, which
                // write to the map, use the new channel's IDs.
                m_Channel = channel;
                OverUnderSpeed_Access();
            }
        }

        /// <summary>
        /// channel memory access
        /// </summary>
        private void OverUnderSpeed_Access()
        {
            EMemoryID eSPD = EMemoryID.None;
            EMemoryID eOVF = EMemoryID.None;
            EMemoryID eUNF = EMemoryID.None;
            EMemoryID eSPD_CK = EMemoryID.None;
            EMemoryID eOVF_CK = EMemoryID.None;
            EMemoryID eUNF_CK = EMemoryID.None;

            // Maps the channel to its six IDs: the detection-enable flag, the two limits and the
            // three check flags.
            switch (m_Channel)
            {
                case 1:
                    eSPD = EMemoryID.PRGMATRIX28;
                    eOVF = EMemoryID.OVERSPEEDLIMIT1RST;
                    eUNF = EMemoryID.UNDERSPEEDLIMIT1RST;
                    eSPD_CK = EMemoryID.TIMEFLAG1RST4;
                    eOVF_CK = EMemoryID.TIMEFLAG1RST5;
                    eUNF_CK = EMemoryID.TIMEFLAG1RST6;
                    break;
                case 2:
                    eSPD = EMemoryID.PRGMATRIX31;
                    eOVF = EMemoryID.OVERSPEEDLIMIT2RST;
                    eUNF = EMemoryID.UNDERSPEEDLIMIT2RST;
                    eSPD_CK = EMemoryID.TIMEFLAG2RST4;
                    eOVF_CK = EMemoryID.TIMEFLAG2RST5;
                    eUNF_CK = EMemoryID.TIMEFLAG2RST6;
                    break;
            }

            string s = m_SensorPort.SensorMap.RawValue(eSPD);
            bool bSpeedDetectEnanbled = (s.Length > 0) ? System.Convert.ToBoolean(s) : false;
            this.checkBoxSpeedDetection.Enabled = bSpeedDetectEnanbled;

            // AC fills SampleRates entries 1 to 3 from three settings; DC fills all four from four
            // settings.
            if (EVoltageType.AC == m_ModeAcDc)
            {
                SetSampleRate(2, m_SensorPort.SensorMap.RawValue(EMemoryID.OPERFREQSPD1));
                SetSampleRate(3, m_SensorPort.SensorMap.RawValue(EMemoryID.OPERFREQSPD2));
                SetSampleRate(4, m_SensorPort.SensorMap.RawValue(EMemoryID.OPERFREQSPD3));
            }
            else
            {
                SetSampleRate(1, m_SensorPort.SensorMap.RawValue(EMemoryID.OPERFREQSPD1));
                SetSampleRate(2, m_SensorPort.SensorMap.RawValue(EMemoryID.OPERFREQSPD2));
                SetSampleRate(3, m_SensorPort.SensorMap.RawValue(EMemoryID.OPERFREQSPD3));
                SetSampleRate(4, m_SensorPort.SensorMap.RawValue(EMemoryID.OPERFREQSPD4));
            }

            // Maximum is set before Value, so the loaded limit is checked against this channel's
            // bound, not the previous channel's. A Value assignment that changes the value raises
            // ValueChanged, which writes it back to the map.
            this.OverSpeedMax = m_SensorPort.SensorMap.MaxValue(eOVF);
            this.UnderSpeedMax = m_SensorPort.SensorMap.MaxValue(eUNF);
            this.OverSpeed = m_SensorPort.SensorMap.RawValue(eOVF);
            this.UnderSpeed = m_SensorPort.SensorMap.RawValue(eUNF);
            // Minimum is set last, from the report rate; the Value setters above clamp only
            // against the Minimum left from before.
            SetMinTimes();

            s = m_SensorPort.SensorMap.RawValue(eSPD_CK);
            bool b = (s.Length > 0) ? System.Convert.ToBoolean(s) : false;
            // Setting Checked raises CheckStateChanged when the state changes; for the over and
            // under boxes, that writes the OR of both boxes to the RST4 flag through
            // SpeedDetection.
            this.checkBoxSpeedDetection.Checked = b;
                        
            s = m_SensorPort.SensorMap.RawValue(eOVF_CK);
            b = (s.Length > 0) ? System.Convert.ToBoolean(s) : false;
            // Over is set before under, so a change here writes RST4 with the old under state, and
            // a change to under below writes it again.
            this.checkBoxOverEnabled.Checked = b;

            s = m_SensorPort.SensorMap.RawValue(eUNF_CK);
            b = (s.Length > 0) ? System.Convert.ToBoolean(s) : false;
            this.checkBoxUnderEnabled.Checked = b;

            // Runs after the property setters, so it replaces any Enabled = false they set for
            // empty map values.
            this.numericUpDownOverSpeed.Enabled = this.checkBoxOverEnabled.Checked;
            this.numericUpDownUnderSpeed.Enabled = this.checkBoxUnderEnabled.Checked;

            // In AC, the read-only text box shows the computed figures and the numeric control
            // shrinks to 24 pixels, just right of the box. In DC, the numeric control takes the
            // box's place at 88 wide.
            if (BralaVex.EVoltageType.AC == m_SensorPort.Sensor.SensorVoltageType)
            {
                textBoxOver.Visible = true;
                textBoxUnder.Visible = true;
                numericUpDownOverSpeed.Left = textBoxOver.Right - 3;
                numericUpDownUnderSpeed.Left = textBoxUnder.Right - 3;
                numericUpDownOverSpeed.Width = 24;
                numericUpDownUnderSpeed.Width = 24;
            }
            else
            {
                numericUpDownOverSpeed.Left = textBoxOver.Left;
                numericUpDownUnderSpeed.Left = textBoxUnder.Left;
                numericUpDownOverSpeed.Width = 88;
                numericUpDownUnderSpeed.Width = 88;
                textBoxOver.Visible = false;
                textBoxUnder.Visible = false;
            }

            // The ms labels follow the numeric controls' new right edges.
            labelOver.Left = numericUpDownOverSpeed.Right + 3;
            labelUnder.Left = numericUpDownUnderSpeed.Right + 3;

            this.Refresh();
            }

        /// <summary>
        /// report rate selection - for min time window
        /// </summary>
        private void SetMinTimes()
	{
            // The minimum time is 16 report periods in seconds: a rate of 400 gives 1/400*16 =
            // 0.04 s, stored as 40 ms.
            decimal rrt = 1.0m / RepRate * 16;

            int t = Convert.ToInt32(rrt * 1000);

            // Both limits share the same minimum.
            this.OverSpeedMin = t.ToString();
            this.UnderSpeedMin = t.ToString();

            this.Refresh();
	}

        /// <summary>
        /// sample rate from the operating frequency setting
        /// </summary>
        /// <param name="idx"></param>
        /// <param name="sVal"></param>
        private void SetSampleRate(byte idx, string sVal)
        {
            bool bAC = BralaVex.EVoltageType.AC == m_ModeAcDc;

            // Prefixing "0" turns an empty setting into 0 and leaves digits unchanged, so "80"
            // parses as 80.
            short v = System.Convert.ToInt16("0" + sVal);

            // A zero setting is replaced by a fixed default per index and mode: DC uses 80, 40, 10
            // and 2 for idx 1 to 4, and AC uses 6, 3 and 2 for idx 2 to 4.
            if (0 == v)
                switch (idx)
                {
                    case 1: v =(short)((bAC) ? 0 : 80); break;
                    case 2: v = (short)((bAC) ? 6 :40); break;
                    case 3: v = (short)((bAC) ? 3 :10); break;
                    case 4: v = (short)((bAC) ? 2 : 2); break;
                }
    
            // Half of v times ten, plus five for an odd v, equals v * 5 for non-negative v: 80
            // gives 400 and 3 gives 15.
            SampleRates[idx - 1] = (short)((v >> 1) * 10 + 5 * (v & 1));
        }

        /// <summary>
        /// report rate selection
        /// </summary>
        private int RepRate
        {
            get
            {
                int n = 0;
                // The raw mask selects a SampleRates index: 0 and 2 give 0, 1 gives 1, 3 gives 2
                // and 7 gives 3; empty or any other value stays at 0. For example, 3 with the DC
                // default of 10 gives 50, which SetMinTimes turns into 320 ms.
                string s = m_SensorPort.SensorMap.RawValue(EMemoryID.COUNTBUFFERMASKRST);
                if (s.Length > 0)
                    switch (System.Convert.ToInt16(s))
                    {
                        case 2: n = 0; break;
                        case 0: n = 0; break;
                        case 1: n = 1; break;
                        case 3: n = 2; break;
                        case 7: n = 3; break;
                    }
                return SampleRates[n];
            }
        }
        /// <summary>
        /// channel memory access
        /// </summary>
        private void SpeedDetection(bool OnOff)
        {
            EMemoryID eSPD_CK = EMemoryID.None;

            switch (m_Channel)
            {
                case 1:
                    eSPD_CK = EMemoryID.TIMEFLAG1RST4;
                    break;
                case 2:
                    eSPD_CK = EMemoryID.TIMEFLAG2RST4;
                    break;
            }
            // Writes the channel's RST4 flag; the two CheckStateChanged handlers call it with the
            // OR of both boxes.
            m_SensorPort.SensorMap.Value(eSPD_CK, OnOff);
        }

        /// <summary>
        /// check box state changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxOverEnabled_CheckStateChanged(object sender, System.EventArgs e)
        {
            this.numericUpDownOverSpeed.Enabled = this.checkBoxOverEnabled.Checked;
            // Detection stays on while either limit is on; unchecking both writes false.
            SpeedDetection(this.checkBoxOverEnabled.Checked || this.checkBoxUnderEnabled.Checked);
        }

        /// <summary>
        /// check box state changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxUnderEnabled_CheckStateChanged(object sender, System.EventArgs e)
        {
            this.numericUpDownUnderSpeed.Enabled = this.checkBoxUnderEnabled.Checked;
            SpeedDetection(this.checkBoxOverEnabled.Checked || this.checkBoxUnderEnabled.Checked);
        }

        /// <summary>
        /// check box state changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxSpeedDetection_CheckStateChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// enabled value changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxOverEnabled_EnabledChanged(object sender, System.EventArgs e)
        {
            // The numeric control is usable only while its box is both enabled and checked.
            this.numericUpDownOverSpeed.Enabled = this.checkBoxOverEnabled.Enabled && this.checkBoxOverEnabled.Checked;
        }

        /// <summary>
        /// enabled value changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxUnderEnabled_EnabledChanged(object sender, System.EventArgs e)
        {
            this.numericUpDownUnderSpeed.Enabled = this.checkBoxUnderEnabled.Enabled && this.checkBoxUnderEnabled.Checked;
        }

        /// <summary>
        /// form closing ... 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormConfigureSpeedLimit_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Turns off the input panel enabled in Load.
            this.inputPanel1.Enabled = false;
        }

        #region decimal control properties 

        private string OverSpeed
        {
            // The value as a string, in the form written to the map.
            get { return this.numericUpDownOverSpeed.Value.ToString(); }
            set
            {
                // An empty map value means the limit has no stored setting. The value drops to
                // the current Minimum and the control is locked.
                if ("" == value)
                {
                    numericUpDownOverSpeed.Value = numericUpDownOverSpeed.Minimum;
                    this.numericUpDownOverSpeed.Enabled = false;
                }
                else
                {
                    decimal v = System.Convert.ToDecimal( value );
                    // Values below the current Minimum are raised to it: with Minimum 40, a stored
                    // 25 becomes 40.
                    numericUpDownOverSpeed.Value = (v >= numericUpDownOverSpeed.Minimum) ? v : numericUpDownOverSpeed.Minimum;
                }
            }
        }

        private string OverSpeedMin
        {
            get { return this.numericUpDownOverSpeed.Minimum.ToString(); }
            set
            {
                // An empty bound zeroes and locks the control instead of changing the bound.
                if ("" == value)
                {
                    numericUpDownOverSpeed.Value = 0m;
                    this.numericUpDownOverSpeed.Enabled = false;
                }
                else
                    numericUpDownOverSpeed.Minimum = System.Convert.ToDecimal(value);
            }
        }

        private string OverSpeedMax
        {
            get { return this.numericUpDownOverSpeed.Maximum.ToString(); }
            set
            {
                // Same handling as the minimum: an empty bound zeroes and locks the control.
                if ("" == value)
                {
                    numericUpDownOverSpeed.Value = 0m;
                    this.numericUpDownOverSpeed.Enabled = false;
                }
                else
                    numericUpDownOverSpeed.Maximum = System.Convert.ToDecimal(value);
            }
        }
    
        /// <summary>
        /// Mirrors OverSpeed for the under-speed control, with the same clamp to Minimum and the
        /// same lock on empty.
        /// </summary>
        private string UnderSpeed
        {
            get { return this.numericUpDownUnderSpeed.Value.ToString(); }
            set
            {
                if ("" == value)
                {
                    numericUpDownUnderSpeed.Value = numericUpDownUnderSpeed.Minimum;
                    this.numericUpDownUnderSpeed.Enabled = false;
                }
                else
                {
                    decimal v = System.Convert.ToDecimal(value);
                    // Values below the current Minimum are raised to it, as in OverSpeed.
                    numericUpDownUnderSpeed.Value = (v >= numericUpDownUnderSpeed.Minimum) ? v : numericUpDownUnderSpeed.Minimum;
                }
            }
        }

        private string UnderSpeedMin
        {
            get { return this.numericUpDownUnderSpeed.Minimum.ToString(); }
            set
            {
                if ("" == value)
                {
                    // An empty bound zeroes and locks the under-speed control instead of changing
                    // the bound.
                    numericUpDownUnderSpeed.Value = 0m;
                    this.numericUpDownUnderSpeed.Enabled = false;
                }
                else
                    numericUpDownUnderSpeed.Minimum = System.Convert.ToDecimal(value);
            }
        }

        private string UnderSpeedMax
        {
            get { return this.numericUpDownUnderSpeed.Maximum.ToString(); }
            set
            {
                if ("" == value)
                {
                    // Same empty-value handling as UnderSpeedMin; otherwise only Maximum changes.
                    numericUpDownUnderSpeed.Value = 0m;
                    this.numericUpDownUnderSpeed.Enabled = false;
                }
                else
                    numericUpDownUnderSpeed.Maximum = System.Convert.ToDecimal(value);
                }
            }
        #endregion
    }
}
