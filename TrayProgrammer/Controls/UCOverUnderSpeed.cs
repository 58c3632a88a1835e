 /*
  * Lets the user edit the over- and under-speed time limits for channel 1 or 2 of a sensor's
  * memory map, along with their enable flags, and shows each limit also as seconds and rpm. When
  * the base class raises ucAccess, UCOverUnderSpeed_ucAccess reads everything from
  * m_SensorPort.SensorMap in a fixed order. It fills SampleRates through SetSampleRate, then
  * SetMinTimes uses RepRate to set both spinners' minimum, then it sets the limits, values, check
  * boxes and channel outputs. After that, edits to the spinners and check boxes are written back
  * through SensorMap.Value. A later change to the count-buffer mask register recomputes the
  * minimums.
  */
 using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Globalization;

namespace TrayProgrammer.Controls
{
	/// <summary>
	/// CH Over/Under-Speed User Control
	/// </summary>
	internal class UCOverUnderSpeed : ucBase
	{
		public delegate void UserControlConfigureHandler(int mType);
		/// <summary>
		/// Invocation list behind the custom UserControlConfigureComplete accessors; it is invoked
		/// from UCOverUnderSpeed_ucConfigureComplete.
		/// </summary>
		private UserControlConfigureHandler aw;
		private System.Windows.Forms.NumericUpDown numericUpDownUnderSpeed;
		private System.Windows.Forms.NumericUpDown numericUpDownOverSpeed;
		private System.Windows.Forms.CheckBox checkBoxOverEnabled;
		private System.Windows.Forms.CheckBox checkBoxUnderEnabled;
		private System.Windows.Forms.CheckBox checkBoxSpeedDetection;
		private System.Windows.Forms.Label labelOverSpeed;
		private System.Windows.Forms.Label labelUnderSpeed;
		private System.Windows.Forms.TextBox textBoxOver;
		private System.Windows.Forms.TextBox textBoxUnder;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;
		public event UserControlConfigureHandler UserControlConfigureComplete{add{aw+=value;}remove{aw-=value;}}

		/// <summary>
		/// Array of available sample rates.
		/// </summary>
		private short[] SampleRates = new short[]{0, 1, 2, 3};

		/// <summary>
		/// Constructor
		/// </summary>
		public UCOverUnderSpeed():base()
		{
			// InitializeComponent sizes the control to 288 by 80, so it must run before Height is
			// read into MaximumHeight.
			InitializeComponent();
			
			// Set the basic properties
			MaximumHeight = this.Height;
		}
		/// <summary>
		/// Clean up.
		/// </summary>
		/// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose( bool disposing )
		{
			// components owns toolTip1, so it is disposed only on an explicit Dispose; the base
			// class is disposed in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.numericUpDownUnderSpeed = new System.Windows.Forms.NumericUpDown();
			this.labelOverSpeed = new System.Windows.Forms.Label();
			this.numericUpDownOverSpeed = new System.Windows.Forms.NumericUpDown();
			this.checkBoxOverEnabled = new System.Windows.Forms.CheckBox();
			this.checkBoxUnderEnabled = new System.Windows.Forms.CheckBox();
			this.checkBoxSpeedDetection = new System.Windows.Forms.CheckBox();
			this.labelUnderSpeed = new System.Windows.Forms.Label();
			this.textBoxOver = new System.Windows.Forms.TextBox();
			this.textBoxUnder = new System.Windows.Forms.TextBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.m_BasePanelData.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTeachStep)).BeginInit();
			this.groupBoxBase.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownUnderSpeed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownOverSpeed)).BeginInit();
			this.SuspendLayout();
			// 
			// m_BasePanelData
			// 
			this.m_BasePanelData.Controls.Add(this.textBoxUnder);
			this.m_BasePanelData.Controls.Add(this.textBoxOver);
			this.m_BasePanelData.Controls.Add(this.numericUpDownUnderSpeed);
			this.m_BasePanelData.Controls.Add(this.checkBoxUnderEnabled);
			this.m_BasePanelData.Controls.Add(this.numericUpDownOverSpeed);
			this.m_BasePanelData.Controls.Add(this.labelUnderSpeed);
			this.m_BasePanelData.Controls.Add(this.checkBoxOverEnabled);
			this.m_BasePanelData.Controls.Add(this.labelOverSpeed);
			this.m_BasePanelData.Controls.Add(this.checkBoxSpeedDetection);
			this.m_BasePanelData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_BasePanelData.Size = new System.Drawing.Size(288, 80);
			this.m_BasePanelData.Controls.SetChildIndex(this.checkBoxSpeedDetection, 0);
			this.m_BasePanelData.Controls.SetChildIndex(this.groupBoxBase, 0);
			this.m_BasePanelData.Controls.SetChildIndex(this.labelOverSpeed, 0);
			this.m_BasePanelData.Controls.SetChildIndex(this.checkBoxOverEnabled, 0);
			this.m_BasePanelData.Controls.SetChildIndex(this.labelUnderSpeed, 0);
			this.m_BasePanelData.Controls.SetChildIndex(this.numericUpDownOverSpeed, 0);
			this.m_BasePanelData.Controls.SetChildIndex(this.checkBoxUnderEnabled, 0);
			this.m_BasePanelData.Controls.SetChildIndex(this.numericUpDownUnderSpeed, 0);
			this.m_BasePanelData.Controls.SetChildIndex(this.textBoxOver, 0);
			this.m_BasePanelData.Controls.SetChildIndex(this.textBoxUnder, 0);
			// 
			// UCChannel1
			// 
			this.UCChannel1.Location = new System.Drawing.Point(238, 8);
			this.UCChannel1.Size = new System.Drawing.Size(46, 22);
			// 
			// groupBoxBase
			// 
			this.groupBoxBase.Size = new System.Drawing.Size(288, 80);
			this.groupBoxBase.Text = "Step 7: Over/Under Speed Detection";
			// 
			// numericUpDownUnderSpeed
			// 
			this.numericUpDownUnderSpeed.Enabled = false;
			this.numericUpDownUnderSpeed.Location = new System.Drawing.Point(70, 50);
			this.numericUpDownUnderSpeed.Name = "numericUpDownUnderSpeed";
			this.numericUpDownUnderSpeed.Size = new System.Drawing.Size(88, 21);
			this.numericUpDownUnderSpeed.TabIndex = 7;
			this.numericUpDownUnderSpeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericUpDownUnderSpeed.ValueChanged += new System.EventHandler(this.numericUpDownUnderSpeed_ValueChanged);
			this.numericUpDownUnderSpeed.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDownUnderSpeed_KeyUp);
			this.numericUpDownUnderSpeed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericUpDownUnderSpeed_KeyPress);
			this.numericUpDownUnderSpeed.Validated += new System.EventHandler(this.numericUpDownUnderSpeed_ValueChanged);
			// 
			// labelOverSpeed
			// 
			this.labelOverSpeed.BackColor = System.Drawing.SystemColors.Control;
			this.labelOverSpeed.Location = new System.Drawing.Point(156, 30);
			this.labelOverSpeed.Name = "labelOverSpeed";
			this.labelOverSpeed.Size = new System.Drawing.Size(124, 16);
			this.labelOverSpeed.TabIndex = 5;
			this.labelOverSpeed.Text = "ms";
			// 
			// numericUpDownOverSpeed
			// 
			this.numericUpDownOverSpeed.Enabled = false;
			this.numericUpDownOverSpeed.Location = new System.Drawing.Point(70, 26);
			this.numericUpDownOverSpeed.Maximum = new System.Decimal(new int[] {
																				   65536,
																				   0,
																				   0,
																				   0});
			this.numericUpDownOverSpeed.Name = "numericUpDownOverSpeed";
			this.numericUpDownOverSpeed.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.numericUpDownOverSpeed.Size = new System.Drawing.Size(88, 21);
			this.numericUpDownOverSpeed.TabIndex = 4;
			this.numericUpDownOverSpeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericUpDownOverSpeed.ValueChanged += new System.EventHandler(this.numericUpDownOverSpeed_ValueChanged);
			this.numericUpDownOverSpeed.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDownOverSpeed_KeyUp);
			this.numericUpDownOverSpeed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericUpDownOverSpeed_KeyPress);
			this.numericUpDownOverSpeed.Validated += new System.EventHandler(this.numericUpDownOverSpeed_ValueChanged);
			// 
			// checkBoxOverEnabled
			// 
			this.checkBoxOverEnabled.BackColor = System.Drawing.SystemColors.Control;
			this.checkBoxOverEnabled.Enabled = false;
			this.checkBoxOverEnabled.Location = new System.Drawing.Point(10, 26);
			this.checkBoxOverEnabled.Name = "checkBoxOverEnabled";
			this.checkBoxOverEnabled.Size = new System.Drawing.Size(52, 16);
			this.checkBoxOverEnabled.TabIndex = 3;
			this.checkBoxOverEnabled.Text = "Over:";
			this.checkBoxOverEnabled.UseVisualStyleBackColor = false;
			this.checkBoxOverEnabled.CheckedChanged += new System.EventHandler(this.checkBoxOverEnabled_CheckedChanged);
			this.checkBoxOverEnabled.CheckStateChanged += new System.EventHandler(this.checkBoxOverEnabled_CheckStateChanged);
			this.checkBoxOverEnabled.EnabledChanged += new System.EventHandler(this.checkBoxOverEnabled_EnabledChanged);
			// 
			// checkBoxUnderEnabled
			// 
			this.checkBoxUnderEnabled.BackColor = System.Drawing.SystemColors.Control;
			this.checkBoxUnderEnabled.Enabled = false;
			this.checkBoxUnderEnabled.Location = new System.Drawing.Point(10, 50);
			this.checkBoxUnderEnabled.Name = "checkBoxUnderEnabled";
			this.checkBoxUnderEnabled.Size = new System.Drawing.Size(58, 16);
			this.checkBoxUnderEnabled.TabIndex = 6;
			this.checkBoxUnderEnabled.Text = "Under:";
			this.checkBoxUnderEnabled.UseVisualStyleBackColor = false;
			this.checkBoxUnderEnabled.CheckedChanged += new System.EventHandler(this.checkBoxUnderEnabled_CheckedChanged);
			this.checkBoxUnderEnabled.CheckStateChanged += new System.EventHandler(this.checkBoxUnderEnabled_CheckStateChanged);
			this.checkBoxUnderEnabled.EnabledChanged += new System.EventHandler(this.checkBoxUnderEnabled_EnabledChanged);
			// 
			// checkBoxSpeedDetection
			// 
			this.checkBoxSpeedDetection.BackColor = System.Drawing.SystemColors.Control;
			this.checkBoxSpeedDetection.Location = new System.Drawing.Point(8, 40);
			this.checkBoxSpeedDetection.Name = "checkBoxSpeedDetection";
			this.checkBoxSpeedDetection.Size = new System.Drawing.Size(152, 16);
			this.checkBoxSpeedDetection.TabIndex = 2;
			this.checkBoxSpeedDetection.Text = "Enable Speed Detection";
			this.checkBoxSpeedDetection.UseVisualStyleBackColor = false;
			this.checkBoxSpeedDetection.Visible = false;
			this.checkBoxSpeedDetection.CheckedChanged += new System.EventHandler(this.checkBoxSpeedDetection_CheckedChanged);
			this.checkBoxSpeedDetection.CheckStateChanged += new System.EventHandler(this.checkBoxSpeedDetection_CheckStateChanged);
			// 
			// labelUnderSpeed
			// 
			this.labelUnderSpeed.BackColor = System.Drawing.SystemColors.Control;
			this.labelUnderSpeed.Location = new System.Drawing.Point(156, 54);
			this.labelUnderSpeed.Name = "labelUnderSpeed";
			this.labelUnderSpeed.Size = new System.Drawing.Size(124, 16);
			this.labelUnderSpeed.TabIndex = 8;
			this.labelUnderSpeed.Text = "ms";
			// 
			// textBoxOver
			// 
			this.textBoxOver.Location = new System.Drawing.Point(64, 26);
			this.textBoxOver.Name = "textBoxOver";
			this.textBoxOver.ReadOnly = true;
			this.textBoxOver.Size = new System.Drawing.Size(76, 21);
			this.textBoxOver.TabIndex = 19;
			this.textBoxOver.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.toolTip1.SetToolTip(this.textBoxOver, "Change the value with the up/down arrows to the right.");
			this.textBoxOver.Visible = false;
			// 
			// textBoxUnder
			// 
			this.textBoxUnder.Location = new System.Drawing.Point(64, 50);
			this.textBoxUnder.Name = "textBoxUnder";
			this.textBoxUnder.ReadOnly = true;
			this.textBoxUnder.Size = new System.Drawing.Size(76, 21);
			this.textBoxUnder.TabIndex = 20;
			this.textBoxUnder.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.toolTip1.SetToolTip(this.textBoxUnder, "Change the value with the up/down arrows to the right.");
			this.textBoxUnder.Visible = false;
			// 
			// UCOverUnderSpeed
			// 
			this.Name = "UCOverUnderSpeed";
			this.Size = new System.Drawing.Size(288, 80);
			this.ucConfigureComplete += new TrayProgrammer.Controls.ucBase.ucConfigureHandler(this.UCOverUnderSpeed_ucConfigureComplete);
			this.ucAccess += new TrayProgrammer.Controls.ucBase.ucAccessHandler(this.UCOverUnderSpeed_ucAccess);
			this.m_BasePanelData.ResumeLayout(false);
			this.m_BasePanelData.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTeachStep)).EndInit();
			this.groupBoxBase.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownUnderSpeed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownOverSpeed)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion Component Designer generated code
		#region Access Methods
		/// <summary>
		/// Handler for the base ucAccess event, wired in InitializeComponent. Order matters:
		/// Minimum is set through SetMinTimes, and then Maximum, before each Value. This is because
		/// the value setters clamp only up to Minimum, and a value beyond Maximum throws and
		/// disables the spinner.
		/// </summary>
		void UCOverUnderSpeed_ucAccess()
		{
			// Determine Over/Under MemoryIDs based on the Channel value set on initialization
			BralaVex.EMemoryID idDetectionEnable = BralaVex.EMemoryID.None;
			BralaVex.EMemoryID idOver = BralaVex.EMemoryID.None;
			BralaVex.EMemoryID idUnder  = BralaVex.EMemoryID.None;
			BralaVex.EMemoryID idTimeFlagSpeedDetectionEnable  = BralaVex.EMemoryID.None;
			BralaVex.EMemoryID idTimeFlagOverEnable = BralaVex.EMemoryID.None;
			BralaVex.EMemoryID idTimeFlagUnderEnable  = BralaVex.EMemoryID.None;
            // A Channel other than 1 or 2 raises an assertion and leaves every ID as None; the
            // reads below then still run with None.
            switch (Channel)
			{
				case 1:
					idDetectionEnable = BralaVex.EMemoryID.PRGMATRIX28;
					idOver = BralaVex.EMemoryID.OVERSPEEDLIMIT1RST;
					idUnder = BralaVex.EMemoryID.UNDERSPEEDLIMIT1RST;
					idTimeFlagSpeedDetectionEnable = BralaVex.EMemoryID.TIMEFLAG1RST4;
					idTimeFlagOverEnable = BralaVex.EMemoryID.TIMEFLAG1RST5;
					idTimeFlagUnderEnable = BralaVex.EMemoryID.TIMEFLAG1RST6;
					break;
				case 2:
					idDetectionEnable = BralaVex.EMemoryID.PRGMATRIX31;
					idOver = BralaVex.EMemoryID.OVERSPEEDLIMIT2RST;
					idUnder = BralaVex.EMemoryID.UNDERSPEEDLIMIT2RST;
					idTimeFlagSpeedDetectionEnable = BralaVex.EMemoryID.TIMEFLAG2RST4;
					idTimeFlagOverEnable = BralaVex.EMemoryID.TIMEFLAG2RST5;
					idTimeFlagUnderEnable = BralaVex.EMemoryID.TIMEFLAG2RST6;
					break;
				default:
					Trace.Assert(false, "Error", "Unknown value!" + Channel.ToString(CultureInfo.CurrentCulture));
					break;
			}

			// Enable/Disable control functionality based on the Over Speed Detection data value
			string s = m_SensorPort.SensorMap.RawValue(idDetectionEnable); // Check to see if the Over Speed Detection is enabled
			// An empty raw value counts as false; otherwise Convert.ToBoolean expects "True" or
			// "False" in any case and throws FormatException on other text.
			bool isEnabled = (s.Length > 0) ? Convert.ToBoolean(s) : false;
			checkBoxOverEnabled.Enabled = isEnabled; // isEnabled is based on wether Over Speed Detection is enabled
			checkBoxUnderEnabled.Enabled = isEnabled; // isEnabled is based on wether Over Speed Detection is enabled
			ControlEnabled = isEnabled; // Set to "Disabled" if the Over Speed Detection is not enabled

			// Update the repitition rate
			if (BralaVex.EVoltageType.AC == m_ModeAcDc)
			{
				// In AC mode only slots 1 to 3 of SampleRates are refilled from three registers;
				// slot 0 keeps whatever it held before (0 at first). DC mode refills all four
				// slots.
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
			// Must follow the SetSampleRate calls, because RepRate reads the SampleRates slots
			// they just filled.
			SetMinTimes();

			// Set the limits and values
			OverSpeedMax = m_SensorPort.SensorMap.MaxValue(idOver);
			// The limit is set after OverSpeedMax so the stored value is checked against the new
			// maximum.
			OverSpeed = m_SensorPort.SensorMap.RawValue(idOver);
			UnderSpeedMax = m_SensorPort.SensorMap.MaxValue(idUnder);
			UnderSpeed = m_SensorPort.SensorMap.RawValue(idUnder);

            // Set the check boxes
            s = m_SensorPort.SensorMap.RawValue(idTimeFlagSpeedDetectionEnable);
            bool isSpeedDetectionEnabled = (s.Length > 0) ? Convert.ToBoolean(s) : false; 
            s = m_SensorPort.SensorMap.RawValue(idTimeFlagOverEnable);
            isEnabled = (s.Length > 0) ? Convert.ToBoolean(s) : false;
            // The box is ticked only when its own flag and the shared speed-detection flag are
            // both true. A real change to Checked fires CheckedChanged, which writes this box's
            // flag back. It also fires CheckStateChanged, which rewrites the shared flag as Over
            // OR Under, using the Under box's state at that moment.
            checkBoxOverEnabled.Checked = (isEnabled == false) ? false : isSpeedDetectionEnabled; 
			s = m_SensorPort.SensorMap.RawValue(idTimeFlagUnderEnable);
			isEnabled = (s.Length > 0) ? Convert.ToBoolean(s) : false;
            checkBoxUnderEnabled.Checked = (isEnabled == false) ? false : isSpeedDetectionEnabled; 

            // Set the channel/channels
            s = m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.PRGMATRIX18);
            isEnabled = (s.Length > 0) ? Convert.ToBoolean(s) : false;
            // Output channels are shown only when this flag is true, and each output's flag counts
            // only while it is true.
            UCChannel1.Visible = isEnabled;
            s = m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.PRGMATRIX26);
			bool fOutput1Enabled = (s.Length > 0) ? Convert.ToBoolean(s) : false;
			s = m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.PRGMATRIX27);
			bool fOutput2Enabled = (s.Length > 0) ? Convert.ToBoolean(s) : false;
			UCChannel1.Channel1Enabled = (isEnabled == false) ? false : fOutput1Enabled; 
			UCChannel1.Channel2Enabled = (isEnabled == false) ? false : fOutput2Enabled; 

			// Set the various "Speeds" control according to the hook type
			if (BralaVex.EVoltageType.AC == m_SensorPort.Sensor.SensorVoltageType) // AC Sensor
			{
				// Text boxes sit at x 64 and are 76 wide, so their right edge is 140. Moving the
				// spinners there and narrowing them to 16 leaves only the arrow buttons visible
				// beside the read-only text.
				textBoxOver.Visible = true; //Show "TextBoxes" for AC Sensor & hide them for the DC case
				textBoxUnder.Visible = true;

				numericUpDownOverSpeed.Left = textBoxOver.Right;
				numericUpDownUnderSpeed.Left = textBoxUnder.Right;
				numericUpDownOverSpeed.Width = 16;
				numericUpDownUnderSpeed.Width = 16;
			} 
			else
			{
				// DC layout puts the full 88-wide spinners back at x 64 with the text boxes
				// hidden.
				numericUpDownOverSpeed.Left = textBoxOver.Left;
				numericUpDownUnderSpeed.Left = textBoxUnder.Left;
				numericUpDownOverSpeed.Width = 88;
				numericUpDownUnderSpeed.Width = 88;

				textBoxOver.Visible = false;
				textBoxUnder.Visible = false;
			}

			// Sign up to receive sensor data change events.
			m_SensorPort.SensorDataChange += new BriroMexPort.SensorPort.SensorDataChangeEventHandler(m_SensorPort_SensorDataChange);
		}

		/// <summary>
		/// Called when the control detects a sensor data change.
		/// </summary>
		/// <param name="sensorPort"></param>
		/// <param name="memoryId"></param>
		private void m_SensorPort_SensorDataChange(BriroMexPort.SensorPort sensorPort, BralaVex.EMemoryID memoryId)
		{
			// The repetition rate is in memory buffer.
			if (BralaVex.EMemoryID.COUNTBUFFERMASKRST == memoryId)
			{
				// RepRate depends on this register, so the minimum times are recomputed whenever
				// it changes.
				SetMinTimes();
			}
		}

		/// <summary>
		/// Calculate the minimum over & under speed time
		/// </summary>
		private void SetMinTimes()
		{
			// The minimum time is 16 samples divided by the rate, in seconds, times 1000. For
			// example, a rate of 200 gives 0.08 s, which is 80 ms. A zero rate gives 0. Raising
			// Minimum above a spinner's current Value lifts the Value, which fires ValueChanged
			// and writes to the map.
			int sampleRate = RepRate;
			decimal minTime = new decimal(0.0);
			if (0 != sampleRate)
			{
				minTime = new decimal(1.0)/sampleRate * new decimal(16.0);
			}
			int time = System.Convert.ToInt32(minTime * new decimal(1000));
			OverSpeedMin = time.ToString();
			UnderSpeedMin = time.ToString();
			this.Refresh();
		}

		/// <summary>
		/// Return the repetition rate value from the sensor.
		/// </summary>
		private int RepRate
		{
			get
			{
				// Mask 0 or 2 selects slot 0, 1 selects slot 1, 3 selects slot 2 and 7 selects
				// slot 3. An empty mask or any other number falls back to slot 0. Text that is not
				// a number makes Convert.ToInt16 throw.
				int index = 0;
				string mask = m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.COUNTBUFFERMASKRST);
				if (0 < mask.Length)
				{
					switch (System.Convert.ToInt16(mask))
					{
						case 0: index = 0; break;
						case 1: index = 1; break;
						case 2: index = 0; break;
						case 3: index = 2; break;
						case 7: index = 3; break;
					}
				}
				return SampleRates[index];
			}
		}

		/// <summary>
		/// Set the sample rate
		/// </summary>
		/// <param name="idx">Index to use</param>
		/// <param name="sVal">Value to set</param>
		private void SetSampleRate(byte idx, string sVal)
		{
			bool isAC = (BralaVex.EVoltageType.AC == m_ModeAcDc);
			// The leading "0" makes an empty register parse as 0 instead of throwing.
			short sampleRate = System.Convert.ToInt16("0" + sVal, CultureInfo.CurrentCulture);
 			// A zero reading falls back to a fixed default for that slot: 80, 40, 10 and 2 for DC,
 			// and 0, 6, 3 and 2 for AC.
 			if (0 == sampleRate)
			{
				switch (idx)
				{
					case 1: sampleRate = (short)(isAC ? 0 : 80); break;
					case 2: sampleRate = (short)(isAC ? 6 : 40); break;
					case 3: sampleRate = (short)(isAC ? 3 : 10); break;
					case 4: sampleRate = (short)(isAC ? 2 : 2); break;

				}
			}
			// Half the value times 10, plus 5 when it is odd, equals five times the value. For
			// example, 80 becomes 400 and 3 becomes 15. idx runs from 1 to 4 and maps to slots 0
			// to 3.
			SampleRates[idx - 1] = (short)((sampleRate >> 1) * 10 + 5 * (sampleRate & 0x01));
		}
		#endregion Access Methods

		private void UCOverUnderSpeed_ucConfigureComplete(int mType)
		{
			// Passes mType from the base class's configure-complete event on to this control's
			// UserControlConfigureComplete subscribers.
			aw(mType);
		}

		/// <summary>
		/// Wired to both ValueChanged and Validated. It writes the spinner's value as text to the
		/// channel's over limit and then refreshes the display. A NullReferenceException anywhere
		/// in that path is swallowed.
		/// </summary>
		private void numericUpDownOverSpeed_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				BralaVex.EMemoryID idOver = BralaVex.EMemoryID.None;
				switch (Channel)
				{
					case 1: idOver = BralaVex.EMemoryID.OVERSPEEDLIMIT1RST; break;
					case 2: idOver = BralaVex.EMemoryID.OVERSPEEDLIMIT2RST; break;
					default:
						Trace.Assert(false, "Error", "Unknown value!" + Channel.ToString(CultureInfo.CurrentCulture));
						break;
				}
				m_SensorPort.SensorMap.Value(idOver, OverSpeed);
				UpdateOverSpeedData();
			}
			catch (NullReferenceException)
			{}
		}

		/// <summary>
		/// Key events only refresh the display text; the map is written on ValueChanged or
		/// Validated.
		/// </summary>
		private void numericUpDownOverSpeed_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			UpdateOverSpeedData();
		}

		private void numericUpDownOverSpeed_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			UpdateOverSpeedData();
		}
		/// <summary>
		/// For AC sensors the spinner value is scaled by 3.15 before display. For example, 100
		/// shows as 315 ms, 0.315 sec and 60000 / 315 ≈ 190.5 rpm. A DC value of 400 shows 0.400
		/// sec and 150.0 rpm.
		/// </summary>
		private void UpdateOverSpeedData()
		{
			// Update the calculated value for AC sensors  
			decimal val = System.Convert.ToDecimal(numericUpDownOverSpeed.Value);
			if (BralaVex.EVoltageType.AC == m_SensorPort.Sensor.SensorVoltageType)
			{
				val *= new decimal(3.15);
			}

			// Update the rpm; a zero time leaves it at 0, as SetMinTimes does with a zero rate
			decimal f = (0 != val) ? new decimal(1)/val * new decimal(60000) : 0;
			// Convert.ToInt32 on a decimal rounds to the nearest integer, with halves going to the
			// even one.
			textBoxOver.Text = String.Format("{0}", System.Convert.ToInt32(val));

			// Update units according to hook type
			decimal seconds = val / new decimal(1000);
			labelOverSpeed.Text = String.Format("ms {0:f3}sec {1:f1}rpm", seconds, f);
		}

		/// <summary>
		/// Under-limit counterpart of numericUpDownOverSpeed_ValueChanged, also wired to Validated,
		/// but it has no NullReferenceException handler.
		/// </summary>
		private void numericUpDownUnderSpeed_ValueChanged(object sender, System.EventArgs e)
		{
			BralaVex.EMemoryID idUnder  = BralaVex.EMemoryID.None;
			switch (Channel)
			{
				case 1: idUnder = BralaVex.EMemoryID.UNDERSPEEDLIMIT1RST; break;
				case 2: idUnder = BralaVex.EMemoryID.UNDERSPEEDLIMIT2RST; break;
				default:
					Trace.Assert(false, "Error", "Unknown value!" + Channel.ToString(CultureInfo.CurrentCulture));
					break;
			}
			m_SensorPort.SensorMap.Value(idUnder, UnderSpeed);
			UpdateUnderSpeedData();
		}

		private void numericUpDownUnderSpeed_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			UpdateUnderSpeedData();
		}

		private void numericUpDownUnderSpeed_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			UpdateUnderSpeedData();
		}

		private void UpdateUnderSpeedData()
		{
			// Update the calculated value for AC sensors  
			decimal val = System.Convert.ToDecimal(numericUpDownUnderSpeed.Value);
			if (BralaVex.EVoltageType.AC == m_SensorPort.Sensor.SensorVoltageType)
			{
				val *= new decimal(3.15);
			}

			int nMin = System.Convert.ToInt32(val);
			// The under text shows a range from the time to the time plus 8.3, both rounded. For
			// example, AC 100 becomes 315 and 323.3, shown as "315~323".
			int nMax = System.Convert.ToInt32(new decimal(8.3) + val);
			textBoxUnder.Text = String.Format("{0}~{1}", nMin, nMax);

			// Update the rpm; a zero time leaves it at 0
			decimal f = (0 != val) ? new decimal(1)/val * new decimal(60000) : 0;

			// Update units according to hook type
			decimal seconds = val / new decimal(1000);
			labelUnderSpeed.Text = String.Format("ms {0:f3}sec {1:f1}rpm", seconds,f);

		}
		
		/// <summary>
		/// The box is hidden by the designer, so this runs only if its Checked state is changed
		/// from code.
		/// </summary>
		private void checkBoxSpeedDetection_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckBox cb = (CheckBox)sender; // Get a handle to the check box
			SpeedDetection(cb.Checked);
		}

		/// <summary>
		/// Writes the shared speed-detection flag of the current channel; the same Channel rule
		/// applies as in UCOverUnderSpeed_ucAccess.
		/// </summary>
		private void SpeedDetection(bool OnOff)
		{
			BralaVex.EMemoryID idTimeFlagSpeedDetectionEnable  = BralaVex.EMemoryID.None;
			switch (Channel)
			{
				case 1: idTimeFlagSpeedDetectionEnable = BralaVex.EMemoryID.TIMEFLAG1RST4; break;
				case 2: idTimeFlagSpeedDetectionEnable = BralaVex.EMemoryID.TIMEFLAG2RST4; break;
				default:
					Trace.Assert(false, "Error", "Unknown value!" + Channel.ToString(CultureInfo.CurrentCulture));
					break;
			}
			m_SensorPort.SensorMap.Value(idTimeFlagSpeedDetectionEnable, OnOff);
		} 

		private void checkBoxOverEnabled_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckBox cb = (CheckBox)sender; // Get a handle to the check box

			BralaVex.EMemoryID idTimeFlagOverEnable = BralaVex.EMemoryID.None;
			switch (Channel)
			{
				case 1: idTimeFlagOverEnable = BralaVex.EMemoryID.TIMEFLAG1RST5; break;
				case 2: idTimeFlagOverEnable = BralaVex.EMemoryID.TIMEFLAG2RST5; break;
				default:
					Trace.Assert(false, "Error", "Unknown value!" + Channel.ToString(CultureInfo.CurrentCulture));
					break;
			}
			// Writes only this box's own flag; the shared flag is updated by
			// checkBoxOverEnabled_CheckStateChanged.
			m_SensorPort.SensorMap.Value(idTimeFlagOverEnable, cb.Checked); // Enable/Disable Over Speed Detection
		}

		private void checkBoxUnderEnabled_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckBox cb = (CheckBox)sender; // Get a handle to the check box

			BralaVex.EMemoryID idTimeFlagUnderEnable  = BralaVex.EMemoryID.None;
			switch (Channel)
			{
				case 1: idTimeFlagUnderEnable = BralaVex.EMemoryID.TIMEFLAG1RST6; break;
				case 2: idTimeFlagUnderEnable = BralaVex.EMemoryID.TIMEFLAG2RST6; break;
				default:
					Trace.Assert(false, "Error", "Unknown value!" + Channel.ToString(CultureInfo.CurrentCulture));
					break;
			}
			// Writes only this box's own flag; the shared flag is updated by
			// checkBoxUnderEnabled_CheckStateChanged.
			m_SensorPort.SensorMap.Value(idTimeFlagUnderEnable, cb.Checked); // Enable/Disable Under Speed Detection  
		}

		private void checkBoxSpeedDetection_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Enabling of the Over / Under Speed Detection
			checkBoxOverEnabled.Enabled = checkBoxSpeedDetection.Checked;
			checkBoxUnderEnabled.Enabled = checkBoxSpeedDetection.Checked;
		}

		private void checkBoxOverEnabled_CheckStateChanged(object sender, System.EventArgs e)
		{
			// The spinner is usable only when its box is both enabled and ticked. The shared
			// detection flag is kept equal to Over OR Under, so it is cleared once both boxes are
			// unticked.
			numericUpDownOverSpeed.Enabled = checkBoxOverEnabled.Enabled && checkBoxOverEnabled.Checked;
			SpeedDetection(checkBoxOverEnabled.Checked || checkBoxUnderEnabled.Checked);
		}

		private void checkBoxOverEnabled_EnabledChanged(object sender, System.EventArgs e)
		{
			// Covers a change to Enabled while Checked stays the same, for example from
			// UCOverUnderSpeed_ucAccess or checkBoxSpeedDetection_CheckStateChanged.
			numericUpDownOverSpeed.Enabled = checkBoxOverEnabled.Enabled && checkBoxOverEnabled.Checked;
		}

		private void checkBoxUnderEnabled_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Same rule as the Over box: the spinner follows Enabled AND Checked, and the shared
			// flag becomes Over OR Under.
			numericUpDownUnderSpeed.Enabled = checkBoxUnderEnabled.Enabled && checkBoxUnderEnabled.Checked;
			SpeedDetection(checkBoxOverEnabled.Checked || checkBoxUnderEnabled.Checked);
		}

		private void checkBoxUnderEnabled_EnabledChanged(object sender, System.EventArgs e)
		{
			// Keeps the Under spinner in step when only the box's Enabled state changes.
			numericUpDownUnderSpeed.Enabled = checkBoxUnderEnabled.Enabled && checkBoxUnderEnabled.Checked;
		}

		/// <summary>
		/// the Over Speed value
		/// </summary>
		private string OverSpeed
		{
			// Returns the spinner value as text in the current culture; this is the text written
			// to the map.
			get{return numericUpDownOverSpeed.Value.ToString(CultureInfo.CurrentCulture);}
			set
			{
				try
				{
					// An empty value resets the spinner to 0 and disables it. If Minimum is above
					// 0, the assignment throws instead, and the catch still disables the spinner.
					if (0 == value.Length)
					{
						numericUpDownOverSpeed.Value = 0;
                        numericUpDownOverSpeed.Enabled = false;
					}
					else
					{
						decimal setVal = System.Convert.ToDecimal(value, CultureInfo.CurrentCulture);					
						// Values below Minimum are raised to it. A value above Maximum throws
						// ArgumentOutOfRangeException, which the ArgumentException catch turns
						// into a disabled spinner. Unparsable text throws FormatException, which
						// is not caught.
						numericUpDownOverSpeed.Value = (setVal >= numericUpDownOverSpeed.Minimum) ? setVal : numericUpDownOverSpeed.Minimum;
					}
				}
				catch (ArgumentException)
				{
                    numericUpDownOverSpeed.Enabled = false;
				}
			}
		}

		/// <summary>
		/// the minimum Over Speed value
		/// </summary>
		private string OverSpeedMin
		{
			get{return numericUpDownOverSpeed.Minimum.ToString(CultureInfo.CurrentCulture);}
			set
			{
				// There is no catch here. The empty case can throw if Minimum is above 0, and a
				// new Minimum above Value lifts Value and fires ValueChanged.
				if (0 == value.Length)
				{
					numericUpDownOverSpeed.Value = 0;
					numericUpDownOverSpeed.Enabled = false;
				}
				else
				{
					numericUpDownOverSpeed.Minimum = System.Convert.ToDecimal(value, CultureInfo.CurrentCulture);
				}
			}
		}

		/// <summary>
		/// the maximum Over Speed value
		/// </summary>
		private string OverSpeedMax
		{
			get{return numericUpDownOverSpeed.Maximum.ToString(CultureInfo.CurrentCulture);}
			set
			{
				try
				{
					if (0 == value.Length)
					{
						numericUpDownOverSpeed.Value = 0;
                        numericUpDownOverSpeed.Enabled = false;
					}
					else
					{
						decimal setVal = System.Convert.ToDecimal(value);					
						// Limits above 65000 are replaced with 60000; for example, 65535 becomes
						// 60000, and 65000 is kept as is.
						setVal = (setVal > 65000.0M) ? 60000.0M : setVal;
						numericUpDownOverSpeed.Maximum = setVal;
					}
				}
				catch (ArgumentException)
				{
					numericUpDownOverSpeed.Enabled = false;
				}
			}
		}

		/// <summary>
		/// the Under Speed value
		/// </summary>
		private string UnderSpeed
		{
			get{return numericUpDownUnderSpeed.Value.ToString(CultureInfo.CurrentCulture);}
			set
			{
				try
				{
					// Same empty-value rule as OverSpeed: the spinner is reset to 0 and disabled,
					// or disabled by the catch if Minimum is above 0.
					if (0 == value.Length)
					{
						numericUpDownUnderSpeed.Value = 0;
						numericUpDownUnderSpeed.Enabled = false;
                    }
					else
					{
						decimal setVal = System.Convert.ToDecimal(value, CultureInfo.CurrentCulture);
						// Values below Minimum are raised to it. A value above Maximum throws, and
						// the catch disables the spinner.
						numericUpDownUnderSpeed.Value = (setVal >= numericUpDownUnderSpeed.Minimum) ? setVal : numericUpDownUnderSpeed.Minimum;
					}
				}
				catch (ArgumentException)
				{
                    numericUpDownUnderSpeed.Enabled = false;
				}
			}
		}

		/// <summary>
		/// the minimum Under Speed value
		/// </summary>
		private string UnderSpeedMin
		{
			get{return numericUpDownUnderSpeed.Minimum.ToString(CultureInfo.CurrentCulture);}
			set
			{
				if (0 == value.Length)
				{
					numericUpDownUnderSpeed.Value = 0;
					numericUpDownUnderSpeed.Enabled = false;
				}
				else
				{
					// Raising Minimum above the current Value lifts the Value and fires
					// numericUpDownUnderSpeed_ValueChanged, which writes to the map.
					numericUpDownUnderSpeed.Minimum = System.Convert.ToDecimal(value);
				}
			}
		}
		/// <summary>
		/// the maximum Under Speed value
		/// </summary>
		private string UnderSpeedMax
		{
			get{return numericUpDownUnderSpeed.Maximum.ToString(CultureInfo.CurrentCulture);}
			set
			{
				try
				{
					if (0 == value.Length)
					{
						numericUpDownUnderSpeed.Value = 0;
                        numericUpDownUnderSpeed.Enabled = false;
					}
					else
					{
						decimal setVal = System.Convert.ToDecimal(value);
						// Same cap as OverSpeedMax: anything above 65000 becomes 60000.
						setVal = (setVal > 65000.0M) ? 60000.0M : setVal;
						numericUpDownUnderSpeed.Maximum = setVal;
					}
				}
				catch (ArgumentException)
				{
					numericUpDownUnderSpeed.Enabled = false;
				}
			}
		}
	}
}
