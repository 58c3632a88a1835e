/*
 * Lets the user edit the output on-delay and off-delay settings of a sensor port, for channel 1 or
 * 2. OutputOnOffDelay_Access reads the selected channel's values from the port's SensorMap into
 * the checkboxes and up-downs. The event handlers write every change straight back to the map. The
 * shared m_Channel field decides which set of EMemoryID entries each method uses. Load must run
 * before any of this: it decides whether the channel choice is offered and then does the first
 * read. The form closes as soon as it is deactivated.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using BralaVex;
using ZalvaRel;
using CHCommunications;

namespace iObbevex_Programmer.Forms.Configure_Forms
{
	internal class FormConfigureOutputDelay : System.Windows.Forms.Form
	{
		#region Fields

		/// <summary>
		/// This port's SensorMap is both the source of the shown values and the target of every
		/// edit. A null port or map surfaces as the NullReferenceException that the handlers catch.
		/// </summary>
		private BriroMexPort.SensorPort m_SensorPort = null;
        private CheckBox checkBoxOnDelayEnabled;
        private CheckBox checkBoxOffDelayEnabled;
        private CheckBox checkBoxDelayEnabled;
        private Label label2;
        private Label label3;
        private NumericUpDown numericUpDownDelayOn;
        private MainMenu mainMenuOuputDelay;
        /// <summary>
        /// Holds 1 or 2, and each switch maps it to that channel's memory IDs. Any other value
        /// would leave them at EMemoryID.None.
        /// </summary>
        private short m_Channel = 1;

        private Panel panelChannel;
        private Label label4;
        private RadioButton radioButtonChannel1;
        private RadioButton radioButtonChannel2;
        private TextBox textBoxDelayOn;
        private TextBox textBoxDelayOff;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private Label label1;
        private Label label5;
        private NumericUpDown numericUpDownDelayOff;

		#endregion

		#region Constructors
		/// <summary>
		/// The port is only stored here; nothing is read from it until Load.
		/// </summary>
		internal FormConfigureOutputDelay(BriroMexPort.SensorPort sp)
		{
			InitializeComponent();
			m_SensorPort = sp;
		}
        #endregion
        #region Dispose

                protected override void Dispose(bool disposing)
                {

                    base.Dispose(disposing);
                }
        #endregion

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            checkBoxOnDelayEnabled = new CheckBox();
            checkBoxOffDelayEnabled = new CheckBox();
            checkBoxDelayEnabled = new CheckBox();
            numericUpDownDelayOn = new NumericUpDown();
            numericUpDownDelayOff = new NumericUpDown();
            label2 = new Label();
            label3 = new Label();
            mainMenuOuputDelay = new MainMenu();
            panelChannel = new Panel();
            label4 = new Label();
            radioButtonChannel1 = new RadioButton();
            radioButtonChannel2 = new RadioButton();
            textBoxDelayOn = new TextBox();
            textBoxDelayOff = new TextBox();
            inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
            label1 = new Label();
            label5 = new Label();
            this.checkBoxOnDelayEnabled.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.checkBoxOnDelayEnabled.Location = new System.Drawing.Point(8, 66);
            this.checkBoxOnDelayEnabled.Size = new System.Drawing.Size(72, 20);
            this.checkBoxOnDelayEnabled.Text = "On delay";
            this.checkBoxOnDelayEnabled.Click += new System.EventHandler(this.checkBoxOnDelayEnabled_Click);
            this.checkBoxOnDelayEnabled.EnabledChanged += new System.EventHandler(this.checkBoxOnDelayEnabled_EnabledChanged);
            this.checkBoxOnDelayEnabled.CheckStateChanged += new System.EventHandler(this.checkBoxOnDelayEnabled_CheckStateChanged);
            // 
            // checkBoxOffDelayEnabled
            // 
            this.checkBoxOffDelayEnabled.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.checkBoxOffDelayEnabled.Location = new System.Drawing.Point(8, 90);
            this.checkBoxOffDelayEnabled.Size = new System.Drawing.Size(72, 20);
            this.checkBoxOffDelayEnabled.Text = "Off delay";
            this.checkBoxOffDelayEnabled.Click += new System.EventHandler(this.checkBoxOffDelayEnabled_Click);
            this.checkBoxOffDelayEnabled.EnabledChanged += new System.EventHandler(this.checkBoxOffDelayEnabled_EnabledChanged);
            this.checkBoxOffDelayEnabled.CheckStateChanged += new System.EventHandler(this.checkBoxOffDelayEnabled_CheckStateChanged);
            // 
            // checkBoxDelayEnabled
            // 
            this.checkBoxDelayEnabled.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.checkBoxDelayEnabled.Location = new System.Drawing.Point(24, 32);
            this.checkBoxDelayEnabled.Size = new System.Drawing.Size(64, 20);
            this.checkBoxDelayEnabled.Text = "Enabled";
            this.checkBoxDelayEnabled.Visible = false;
            this.checkBoxDelayEnabled.Click += new System.EventHandler(this.checkBoxDelayEnabled_Click);
            this.checkBoxDelayEnabled.CheckStateChanged += new System.EventHandler(this.checkBoxDelayEnabled_CheckStateChanged);
            // 
            // numericUpDownDelayOn
            // 
            this.numericUpDownDelayOn.Enabled = false;
            this.numericUpDownDelayOn.Location = new System.Drawing.Point(80, 67);
            this.numericUpDownDelayOn.Size = new System.Drawing.Size(104, 20);
            this.numericUpDownDelayOn.Validated += new System.EventHandler(this.numericUpDownDelayOn_ValueChanged);
            this.numericUpDownDelayOn.ValueChanged += new System.EventHandler(this.numericUpDownDelayOn_ValueChanged);
            // 
            // numericUpDownDelayOff
            // 
            this.numericUpDownDelayOff.Enabled = false;
            this.numericUpDownDelayOff.Location = new System.Drawing.Point(80, 91);
            this.numericUpDownDelayOff.Size = new System.Drawing.Size(104, 20);
            this.numericUpDownDelayOff.Validated += new System.EventHandler(this.numericUpDownDelayOff_ValueChanged);
            this.numericUpDownDelayOff.ValueChanged += new System.EventHandler(this.numericUpDownDelayOff_ValueChanged);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(192, 68);
            this.label2.Size = new System.Drawing.Size(24, 20);
            this.label2.Text = "ms";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(192, 92);
            this.label3.Size = new System.Drawing.Size(24, 20);
            this.label3.Text = "ms";
            // 
            // panelChannel
            // 
            this.panelChannel.BackColor = System.Drawing.Color.LightSkyBlue;
            this.panelChannel.Controls.Add(this.label4);
            this.panelChannel.Controls.Add(this.radioButtonChannel1);
            this.panelChannel.Controls.Add(this.radioButtonChannel2);
            this.panelChannel.Location = new System.Drawing.Point(120, 0);
            this.panelChannel.Size = new System.Drawing.Size(115, 25);
            this.panelChannel.Visible = false;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(7, 7);
            this.label4.Size = new System.Drawing.Size(49, 17);
            this.label4.Text = "Channel";
            // 
            // radioButtonChannel1
            // 
            this.radioButtonChannel1.Enabled = false;
            this.radioButtonChannel1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.radioButtonChannel1.Location = new System.Drawing.Point(57, 4);
            this.radioButtonChannel1.Size = new System.Drawing.Size(30, 20);
            this.radioButtonChannel1.Text = "1";
            this.radioButtonChannel1.CheckedChanged += new System.EventHandler(this.radioButtonChannel_CheckedChanged);
            // 
            // radioButtonChannel2
            // 
            this.radioButtonChannel2.Enabled = false;
            this.radioButtonChannel2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.radioButtonChannel2.Location = new System.Drawing.Point(89, 4);
            this.radioButtonChannel2.Size = new System.Drawing.Size(30, 20);
            this.radioButtonChannel2.Text = "2";
            this.radioButtonChannel2.CheckedChanged += new System.EventHandler(this.radioButtonChannel_CheckedChanged);
            // 
            // textBoxDelayOn
            // 
            this.textBoxDelayOn.Location = new System.Drawing.Point(80, 67);
            this.textBoxDelayOn.Multiline = true;
            this.textBoxDelayOn.ReadOnly = true;
            this.textBoxDelayOn.Size = new System.Drawing.Size(88, 20);
            this.textBoxDelayOn.Text = "";
            this.textBoxDelayOn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxDelayOn.Visible = false;
            // 
            // textBoxDelayOff
            // 
            this.textBoxDelayOff.Location = new System.Drawing.Point(80, 91);
            this.textBoxDelayOff.Multiline = true;
            this.textBoxDelayOff.ReadOnly = true;
            this.textBoxDelayOff.Size = new System.Drawing.Size(88, 20);
            this.textBoxDelayOff.Text = "";
            this.textBoxDelayOff.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxDelayOff.Visible = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(192, 96);
            this.label1.Size = new System.Drawing.Size(24, 20);
            this.label1.Text = "ms";
            // 
            // FormConfigureOutputDelay
            // 
            this.BackColor = System.Drawing.Color.LightSkyBlue;
            this.Controls.Add(this.textBoxDelayOff);
            this.Controls.Add(this.textBoxDelayOn);
            this.Controls.Add(this.panelChannel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numericUpDownDelayOff);
            this.Controls.Add(this.numericUpDownDelayOn);
            this.Controls.Add(this.checkBoxDelayEnabled);
            this.Controls.Add(this.checkBoxOffDelayEnabled);
            this.Controls.Add(this.checkBoxOnDelayEnabled);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label5);
            this.MaximizeBox = false;
            this.Menu = this.mainMenuOuputDelay;
            this.MinimizeBox = false;
            this.Text = "Output Delay";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormConfigureOutputDelay_Closing);
            this.Load += new System.EventHandler(this.FormConfigureOutputDelay_Load);
            this.Deactivate += new System.EventHandler(this.FormConfigureOutputDelay_Deactivate);
        }
        #endregion

		/// <summary>
		/// Loads one channel's flags and delay limits and values from the map. Assigning to the
		/// controls here raises their change events, so parts of the map can be rewritten during
		/// the load.
		/// </summary>
		private void OutputOnOffDelay_Access()
		{
			string s;
			bool b;

			EMemoryID DelayChannel = EMemoryID.None;
			EMemoryID DelayOnTime = EMemoryID.None;
			EMemoryID DelayOffTime = EMemoryID.None;
			EMemoryID DelayFlag = EMemoryID.None;
			EMemoryID DelayOnFlag = EMemoryID.None;
			EMemoryID DelayOffFlag = EMemoryID.None;

			switch(m_Channel)
			{
				case 1:
					DelayChannel = EMemoryID.PRGMATRIX26;
					DelayOnTime = EMemoryID.DELAYONTIME1RST;
					DelayOffTime = EMemoryID.DELAYOFFTIME1RST;
					DelayFlag = EMemoryID.TIMEFLAG1RST1;
					DelayOnFlag = EMemoryID.TIMEFLAG1RST2;
					DelayOffFlag = EMemoryID.TIMEFLAG1RST3;
					break;
				case 2:
					DelayChannel = EMemoryID.PRGMATRIX27;
					DelayOnTime = EMemoryID.DELAYONTIME2RST;
					DelayOffTime = EMemoryID.DELAYOFFTIME2RST;
					DelayFlag = EMemoryID.TIMEFLAG2RST1;
					DelayOnFlag = EMemoryID.TIMEFLAG2RST2;
					DelayOffFlag = EMemoryID.TIMEFLAG2RST3;
					break;
			}
			s = m_SensorPort.SensorMap.RawValue(DelayChannel);
			// An empty raw value counts as false; any other text must parse as a boolean.
			b = (s.Length > 0) ? Convert.ToBoolean(s) : false;
			this.checkBoxDelayEnabled.Enabled = b;

			// Minimum and Maximum are set before Value because NumericUpDown rejects a Value
			// outside its range. Assigning Value raises ValueChanged, which writes the value back
			// to the map and refreshes the ms text.
			this.DelayOnMin= m_SensorPort.SensorMap.MinValue(DelayOnTime);
			this.DelayOnMax= m_SensorPort.SensorMap.MaxValue(DelayOnTime);
			this.DelayOn = m_SensorPort.SensorMap.RawValue(DelayOnTime);

			this.DelayOffMin = m_SensorPort.SensorMap.MinValue(DelayOffTime);
			this.DelayOffMax = m_SensorPort.SensorMap.MaxValue(DelayOffTime);
			this.DelayOff = m_SensorPort.SensorMap.RawValue(DelayOffTime);

			s = m_SensorPort.SensorMap.RawValue(DelayFlag);
			b = (s.Length > 0) ? Convert.ToBoolean(s) : false;
			this.checkBoxDelayEnabled.Checked = b;

			// Setting Checked raises CheckStateChanged when the state changes. For the on and off
			// boxes, that handler rewrites the channel's master flag as the OR of both boxes.
			s = m_SensorPort.SensorMap.RawValue(DelayOnFlag);
			b = (s.Length > 0) ? Convert.ToBoolean(s) : false;
			this.checkBoxOnDelayEnabled.Checked = b;

			s = m_SensorPort.SensorMap.RawValue(DelayOffFlag);
			b = (s.Length > 0) ? Convert.ToBoolean(s) : false;
			this.checkBoxOffDelayEnabled.Checked = b;

			// For AC sensors, the read-only text boxes show the value in ms over the up-downs.
			// Each up-down shrinks to 26 px so only its spin buttons show, and sits at the text
			// box's right edge minus 2: 80 + 88 - 2 = 166, ending at 192 beside the ms label.
			if (EVoltageType.AC == m_SensorPort.Sensor.SensorVoltageType)
			{
				inputPanel1.Enabled = false;
				
				// Value Text Control
				this.textBoxDelayOn.Visible = true;
				this.textBoxDelayOff.Visible = true;

				numericUpDownDelayOn.Width = 26;
				numericUpDownDelayOff.Width = 26;

				numericUpDownDelayOn.Left = textBoxDelayOn.Right - 2;
				numericUpDownDelayOff.Left = textBoxDelayOff.Right - 2;
			}
			else
			{
				inputPanel1.Enabled = true;
			}
			// These run last so that each up-down follows its checkbox once everything above has
			// loaded.
			numericUpDownDelayOn.Enabled = this.checkBoxOnDelayEnabled.Checked;
			numericUpDownDelayOff.Enabled = this.checkBoxOffDelayEnabled.Checked;
        }

		private void FormConfigureOutputDelay_Load(object sender, System.EventArgs e)
		{
            try {
                string s;
                bool prgValue;
                // PRGMATRIX18
                s = m_SensorPort.SensorMap.RawValue(EMemoryID.PRGMATRIX18);
                prgValue = (s.Length > 0) ? Convert.ToBoolean(s) : false;
                this.panelChannel.Visible = prgValue;

                s = m_SensorPort.SensorMap.RawValue(EMemoryID.PRGMATRIX26);
                bool boolPrgMatrix26 = (s.Length > 0) ? Convert.ToBoolean(s) : false;
                s = m_SensorPort.SensorMap.RawValue(EMemoryID.PRGMATRIX27);
                bool boolPrgMatrix27 = (s.Length > 0) ? Convert.ToBoolean(s) : false;

                // Channel 1 is gated on PRGMATRIX26 and channel 2 on PRGMATRIX27.
                this.radioButtonChannel1.Enabled = (prgValue == false) ? false : (boolPrgMatrix26);
                this.radioButtonChannel2.Enabled = (prgValue == false) ? false : (boolPrgMatrix27);

                // m_Channel already starts at 1, so the CheckedChanged raised here finds no change
                // and does not reload. The explicit call below does the first read.
                this.radioButtonChannel1.Checked = true;
                OutputOnOffDelay_Access();

            }
            catch (NullReferenceException)
            {
                // Any null met while accessing the map is reported with resource string 515, and
                // then the form closes.
                MessageBox.Show(CyneNo.ResString(515),
                    "Error");   // iObbevex is not found.
                Close();
            }
        }

        /// <summary>
        /// Writes this channel's TIMEFLAGxRST1 from the box, which InitializeComponent creates
        /// hidden.
        /// </summary>
        private void checkBoxDelayEnabled_Click(object sender, System.EventArgs e)
        {
            EMemoryID memoryID = EMemoryID.None;
            CheckBox check = (CheckBox)sender;
            switch (m_Channel)
            {
                case 1:
                    memoryID = EMemoryID.TIMEFLAG1RST1;
                    break;
                case 2:
                    memoryID = EMemoryID.TIMEFLAG2RST1;
                    break;
            }
            try
            {
                m_SensorPort.SensorMap.Value(memoryID, check.Checked);
            }
            catch (NullReferenceException)
            {
                MessageBox.Show(CyneNo.ResString(515),
                    "Error");   // iObbevex is not found.
                Close();
            }
        
        }
		/// <summary>
		/// Click is raised by user clicks, not by the Checked assignments made while loading, so
		/// this stores the on-delay flag (TIMEFLAGxRST2) only for real clicks. CheckStateChanged
		/// handles the up-down and the master flag.
		/// </summary>
		private void checkBoxOnDelayEnabled_Click(object sender, System.EventArgs e)
		{
			EMemoryID memoryID = EMemoryID.None;
			CheckBox check = (CheckBox)sender;
			switch(m_Channel)
			{
				case 1:
					memoryID = EMemoryID.TIMEFLAG1RST2;
					break;
				case 2:
					memoryID = EMemoryID.TIMEFLAG2RST2;
					break;
			}
            try
            {
                m_SensorPort.SensorMap.Value(memoryID, check.Checked);
            }
            catch (NullReferenceException)
            {
                MessageBox.Show(CyneNo.ResString(515),
                    "Error");   // iObbevex is not found.
                Close();
            }
		
		}
		/// <summary>
		/// Same as the on-delay click handler, but stores TIMEFLAGxRST3.
		/// </summary>
		private void checkBoxOffDelayEnabled_Click(object sender, System.EventArgs e)
		{
			EMemoryID memoryID = EMemoryID.None;
			CheckBox check = (CheckBox)sender;
			switch(m_Channel)
			{
				case 1:
					memoryID = EMemoryID.TIMEFLAG1RST3;
					break;
				case 2:
					memoryID = EMemoryID.TIMEFLAG2RST3;
					break;
			}
            try
            {
                m_SensorPort.SensorMap.Value(memoryID, check.Checked);
            }
            catch (NullReferenceException)
            {
                MessageBox.Show(CyneNo.ResString(515),
                    "Error");   // iObbevex is not found.
                Close();
            }
		
		}

		/// <summary>
		/// Also wired to Validated, so the value is written again after the control validates.
		/// </summary>
		private void numericUpDownDelayOn_ValueChanged(object sender, System.EventArgs e)
		{
			EMemoryID memoryID = EMemoryID.None;
			switch(m_Channel)
			{
				case 1:
					memoryID = EMemoryID.DELAYONTIME1RST;
					break;
				case 2:
					memoryID = EMemoryID.DELAYONTIME2RST;
					break;
			}

			// The on time in ms is the raw value times 3.15; raw 100 shows 315.
			int z = Convert.ToInt32(Convert.ToDecimal(DelayOn)*3.15m);
			textBoxDelayOn.Text = string.Format("{0}",z);

            try
            {
                // The map receives the raw up-down value, not the ms figure shown in the text box.
                m_SensorPort.SensorMap.Value(memoryID, DelayOn);
            }
            catch (NullReferenceException)
            {
                MessageBox.Show(CyneNo.ResString(515),
                    "Error");   // iObbevex is not found.
                Close();
            }
		}

		private void numericUpDownDelayOff_ValueChanged(object sender, System.EventArgs e)
		{
			EMemoryID memoryID = EMemoryID.None;
			switch(m_Channel)
			{
				case 1:
					memoryID = EMemoryID.DELAYOFFTIME1RST;
					break;
				case 2:
					memoryID = EMemoryID.DELAYOFFTIME2RST;
					break;
			}

			// The off delay shows as a ms range: raw × 3.15 up to 8.3 ms more. Each end is rounded
			// by Convert.ToInt32, with ties going to even. Raw 10 gives 31.5 → 32 and 39.8 → 40,
			// shown as "32~40".
			int x = Convert.ToInt32(Convert.ToDecimal(DelayOff)*3.15m);
			int y = Convert.ToInt32(8.3m+Convert.ToDecimal(DelayOff)*3.15m);
			textBoxDelayOff.Text = string.Format("{0}~{1}",x,y);

            try
            {
                m_SensorPort.SensorMap.Value(memoryID, DelayOff);
            }
            catch (NullReferenceException)
            {
                MessageBox.Show(CyneNo.ResString(515),
                    "Error");   // iObbevex is not found.
                Close();
            }
		}

		/// <summary>
		/// Any loss of focus closes the form, which runs the Closing handler.
		/// </summary>
		private void FormConfigureOutputDelay_Deactivate(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Fires for the button being cleared and for the one being set. Comparing with m_Channel
		/// makes the reload run once per switch. If neither button is checked, the channel stays as
		/// it was.
		/// </summary>
		private void radioButtonChannel_CheckedChanged(object sender, System.EventArgs e)
		{
			short channel = m_Channel;

			if( this.radioButtonChannel1.Checked == true )
			{
				channel = 1;
			}
			else if( this.radioButtonChannel2.Checked == true )
			{
				channel = 2;
			}
			if( m_Channel != channel )
			{
				m_Channel = channel;

				OutputOnOffDelay_Access();
			}
		}

		/// <summary>
		/// Writes the channel's master delay flag, TIMEFLAGxRST1. There is no exception handling
		/// here, so a failure reaches the calling handler.
		/// </summary>
		private void DelayEnabled( bool OnOff )
		{
			EMemoryID tardelay = EMemoryID.None;

			switch(m_Channel)
			{
				case 1:
					tardelay = EMemoryID.TIMEFLAG1RST1;
					break;
				case 2:
					tardelay = EMemoryID.TIMEFLAG2RST1;
					break;
			}
			// Delay Enable
			m_SensorPort.SensorMap.Value(tardelay, OnOff );
		}
		/// <summary>
		/// The master flag is on when either delay is on; for example, on cleared and off set still
		/// writes true.
		/// </summary>
		private void checkBoxOnDelayEnabled_CheckStateChanged(object sender, System.EventArgs e)
		{
			this.numericUpDownDelayOn.Enabled = checkBoxOnDelayEnabled.Checked;
			this.DelayEnabled (checkBoxOnDelayEnabled.Checked || checkBoxOffDelayEnabled.Checked);
		}

		private void checkBoxOffDelayEnabled_CheckStateChanged(object sender, System.EventArgs e)
		{ 
			this.numericUpDownDelayOff.Enabled = checkBoxOffDelayEnabled.Checked;
			this.DelayEnabled (checkBoxOnDelayEnabled.Checked || checkBoxOffDelayEnabled.Checked);
		}

		private void checkBoxDelayEnabled_CheckStateChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The up-down is editable only while its checkbox is both enabled and checked.
		/// </summary>
		private void checkBoxOnDelayEnabled_EnabledChanged(object sender, System.EventArgs e)
		{
			numericUpDownDelayOn.Enabled = (checkBoxOnDelayEnabled.Enabled && checkBoxOnDelayEnabled.Checked );
		}

		private void checkBoxOffDelayEnabled_EnabledChanged(object sender, System.EventArgs e)
		{
			numericUpDownDelayOff.Enabled = (checkBoxOffDelayEnabled.Enabled && checkBoxOffDelayEnabled.Checked);
		}

		/// <summary>
		/// Turns off the soft input panel so it does not stay up after the form goes.
		/// </summary>
		private void FormConfigureOutputDelay_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			inputPanel1.Enabled = false;
		}
		
		/// <summary>
		/// Carries the on-delay value as text between the map and the up-down. Setting "" zeroes
		/// and disables the control; any other text must parse as a decimal. A changed Value raises
		/// ValueChanged and so writes back to the map.
		/// </summary>
		private string DelayOn
		{
			get
			{
				return numericUpDownDelayOn.Value.ToString();
			}
			set
			{
				if( ""== value)
				{
					numericUpDownDelayOn.Value = 0;
					numericUpDownDelayOn.Enabled = false;
				}
				else
				{
					numericUpDownDelayOn.Value = Convert.ToDecimal(value);
				}
			}
		}
		/// <summary>
		/// An empty string leaves Minimum unchanged and instead zeroes and disables the up-down.
		/// </summary>
		private string DelayOnMin
		{
			get
			{
				return numericUpDownDelayOn.Minimum.ToString();
			}
			set
			{
				if( ""== value)
				{
					numericUpDownDelayOn.Value = 0;
					numericUpDownDelayOn.Enabled = false;
				}
				else
				{
					numericUpDownDelayOn.Minimum= Convert.ToDecimal(value);
				}
			}
		}
		/// <summary>
		/// An empty string leaves Maximum unchanged and instead zeroes and disables the up-down.
		/// </summary>
		private string DelayOnMax
		{
			get
			{
				return numericUpDownDelayOn.Maximum.ToString();
			}
			set
			{
				if( ""== value)
				{
					numericUpDownDelayOn.Value = 0;
					numericUpDownDelayOn.Enabled = false;
				}
				else
				{
					numericUpDownDelayOn.Maximum= Convert.ToDecimal(value);
				}
			}
		}
		/// <summary>
		/// Same rules as DelayOn, applied to the off-delay up-down.
		/// </summary>
		private string DelayOff
		{
			get
			{
				return numericUpDownDelayOff.Value.ToString();
			}
			set
			{
				if( ""== value)
				{
					numericUpDownDelayOff.Value = 0;
					numericUpDownDelayOff.Enabled = false;
				}
				else
				{
					numericUpDownDelayOff.Value = Convert.ToDecimal(value);
				}
			}
		}

		/// <summary>
		/// An empty string leaves the off-delay Minimum unchanged and instead zeroes and disables
		/// the up-down.
		/// </summary>
		private string DelayOffMin
		{
			get
			{
				return numericUpDownDelayOff.Minimum.ToString();
			}
			set
			{
				if( ""== value)
				{
					numericUpDownDelayOff.Value = 0;
					numericUpDownDelayOff.Enabled = false;
				}
				else
				{
					numericUpDownDelayOff.Minimum= Convert.ToDecimal(value);
				}
			}
		}
		/// <summary>
		/// An empty string leaves the off-delay Maximum unchanged and instead zeroes and disables
		/// the up-down.
		/// </summary>
		private string DelayOffMax
		{
			get
			{
				return numericUpDownDelayOff.Maximum.ToString();
			}
			set
			{
				if( ""== value)
				{
					numericUpDownDelayOff.Value = 0;
					numericUpDownDelayOff.Enabled = false;
				}
				else
				{
					numericUpDownDelayOff.Maximum= Convert.ToDecimal(value);
				}
			}
		}
}
}
