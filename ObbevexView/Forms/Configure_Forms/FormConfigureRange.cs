/*
 * Lets a user view and edit the operate and release distances of one sensor channel, and writes
 * each accepted change straight into the sensor port's memory map. On load, Range_Access reads the
 * enable flags, the range limit, both setpoints and the output-polarity flag for the current
 * channel while m_Init is set, so the change handlers it trips do not write anything back. After
 * that, edits on either numeric box or on the double splitter go through SetValues into SetRelease
 * and SetOperate, which refuse a write while operate exceeds release. Switching the Standard/Band
 * radio or the channel rewrites the values for that channel. A SensorDataChange from the port
 * keeps the splitter's near-output state in step.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using iObbevex_Programmer.Class_Source;

namespace iObbevex_Programmer.Forms.Configure_Forms
{
    /// <summary>
    /// Holds one SensorPort for its lifetime and subscribes to its SensorDataChange in the
    /// constructor; Dispose must run to drop that subscription.
    /// </summary>
    internal class FormConfigureRange : Form
    {
        #region Private data members
        /// <summary>
        /// True while Range_Access loads values into the controls; the value-changed and
        /// checked-changed handlers test it so that loading never writes back to the sensor map.
        /// </summary>
        private bool m_Init;
        /// <summary>
        /// Selects the memory IDs used throughout; only 1 and 2 map to IDs, and any other value
        /// leaves them as EMemoryID.None.
        /// </summary>
        private short m_Channel = 1;
        private BriroMexPort.SensorPort m_SensorPort;
        /// <summary>
        /// Splitter range in millimetres, the raw limit divided by 100; see Range_Access for how
        /// that limit is derived.
        /// </summary>
        private decimal m_dMaxRel;
        /// <summary>
        /// Ninety-five percent of m_dMaxRel, recomputed with it in Range_Access.
        /// </summary>
        private decimal m_dMaxFarBand;
        /// <summary>
        /// Read once from the settings when the form is built.
        /// </summary>
        int m_UserAccessLevel = Global.Settings.GetInt("UserAccessLevel");
        #endregion
        
        #region Constructor

        internal FormConfigureRange(BriroMexPort.SensorPort sp)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // The numeric boxes and the splitter are created here rather than in
            // InitializeComponent, so their layout and event wiring must stay in this constructor
            // and be done before Load runs Range_Access.
            numericUpDownOperate = new PPCNumericUpDown();
            numericUpDownRelease = new PPCNumericUpDown();

            numericUpDownOperate.Location = new System.Drawing.Point(24, 80);
            numericUpDownOperate.Size = new System.Drawing.Size(64, 20);
            numericUpDownOperate.ValueChanged += new PPCNumericUpDown.ValueChangeHandler(numericUpDownOperate_ValueChanged);
            numericUpDownRelease.Location = new System.Drawing.Point(128, 80);
            numericUpDownRelease.Size = new System.Drawing.Size(64, 20);
            numericUpDownRelease.ValueChanged += new PPCNumericUpDown.ValueChangeHandler(numericUpDownRelease_ValueChanged);

            ucDblSplitter1 = new TrayConfigurationUtility.UCDblSplitter();
            // With CanCross false, SetOperate and SetRelease refuse to write whenever operate
            // exceeds release.
            ucDblSplitter1.CanCross = false;
            ucDblSplitter1.Location = new System.Drawing.Point(16, 160);
            ucDblSplitter1.Size = new System.Drawing.Size(200, 30);
            ucDblSplitter1.Value1Changed+=new TrayConfigurationUtility.UCDblSplitter.Value1Changed_Handler(ucDblSplitter1_Value1Changed);
            ucDblSplitter1.Value2Changed+=new TrayConfigurationUtility.UCDblSplitter.Value2Changed_Handler(ucDblSplitter1_Value2Changed);
            ucDblSplitter1.CrossedEvent+=new TrayConfigurationUtility.UCDblSplitter.Crossed_Handler(ucDblSplitter1_CrossedEvent);
            ucDblSplitter1.ColorsChanged+=new TrayConfigurationUtility.UCDblSplitter.ColorsChanged_Handler(ucDblSplitter1_ColorsChanged);

            Controls.Add(numericUpDownOperate);
            Controls.Add(numericUpDownRelease);
            Controls.Add(ucDblSplitter1);

            m_SensorPort = sp;
            // The handler only reacts to the near-flag ID of the channel currently shown.
            m_SensorPort.SensorDataChange += new BriroMexPort.SensorPort.SensorDataChangeEventHandler(m_SensorPort_SensorDataChange);
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate for the same target and method compares equal, so this removes
                // the handler added in the constructor; without it the port would keep calling
                // into a disposed form.
                m_SensorPort.SensorDataChange -= new BriroMexPort.SensorPort.SensorDataChangeEventHandler(m_SensorPort_SensorDataChange);
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
		{
            this.radioButtonStandard = new System.Windows.Forms.RadioButton();
            this.radioButtonBandPass = new System.Windows.Forms.RadioButton();
            this.labelOperate = new System.Windows.Forms.Label();
            this.labelRelease = new System.Windows.Forms.Label();
            this.mainMenuRange = new System.Windows.Forms.MainMenu();
            this.radioButtonChannel1 = new System.Windows.Forms.RadioButton();
            this.radioButtonChannel2 = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.panelChannel = new System.Windows.Forms.Panel();
            this.labelNear = new System.Windows.Forms.Label();
            this.labelFar = new System.Windows.Forms.Label();
            this.labelHysteresis = new System.Windows.Forms.Label();
            this.panelNear = new System.Windows.Forms.Panel();
            this.panelFar = new System.Windows.Forms.Panel();
            this.panelHysteresis = new System.Windows.Forms.Panel();
            // 
            // radioButtonStandard
            // 
            this.radioButtonStandard.Checked = true;
            this.radioButtonStandard.Font = new System.Drawing.Font("Arial", 9.0F, System.Drawing.FontStyle.Regular);
            this.radioButtonStandard.Location = new System.Drawing.Point(24, 40);
            this.radioButtonStandard.Size = new System.Drawing.Size(72, 20);
            this.radioButtonStandard.Text = "Standard";
            this.radioButtonStandard.CheckedChanged += new System.EventHandler(this.radioButtonStandard_CheckedChanged);
            // 
            // radioButtonBandPass
            // 
            this.radioButtonBandPass.Font = new System.Drawing.Font("Arial", 9.0F, System.Drawing.FontStyle.Regular);
            this.radioButtonBandPass.Location = new System.Drawing.Point(112, 40);
            this.radioButtonBandPass.Text = "Band Sensing";
            this.radioButtonBandPass.CheckedChanged += new System.EventHandler(this.radioButtonBandPass_CheckedChanged);
            // 
            // labelOperate
            // 
            this.labelOperate.Font = new System.Drawing.Font("Arial", 9.0F, System.Drawing.FontStyle.Regular);
            this.labelOperate.Location = new System.Drawing.Point(16, 112);
            this.labelOperate.Size = new System.Drawing.Size(88, 32);
            this.labelOperate.Text = "Operate (mm)";
            // 
            // labelRelease
            // 
            this.labelRelease.Font = new System.Drawing.Font("Arial", 9.0F, System.Drawing.FontStyle.Regular);
            this.labelRelease.Location = new System.Drawing.Point(120, 112);
            this.labelRelease.Size = new System.Drawing.Size(88, 32);
            this.labelRelease.Text = "Release (mm)";
            // 
            // radioButtonChannel1
            // 
            this.radioButtonChannel1.Enabled = false;
            this.radioButtonChannel1.Location = new System.Drawing.Point(57, 4);
            this.radioButtonChannel1.Size = new System.Drawing.Size(30, 20);
            this.radioButtonChannel1.Text = "1";
            this.radioButtonChannel1.CheckedChanged += new System.EventHandler(this.radioButtonChannel_CheckedChanged);
            // 
            // radioButtonChannel2
            // 
            this.radioButtonChannel2.Enabled = false;
            this.radioButtonChannel2.Location = new System.Drawing.Point(89, 4);
            this.radioButtonChannel2.Size = new System.Drawing.Size(30, 20);
            this.radioButtonChannel2.Text = "2";
            this.radioButtonChannel2.CheckedChanged += new System.EventHandler(this.radioButtonChannel_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(7, 7);
            this.label1.Size = new System.Drawing.Size(49, 17);
            this.label1.Text = "Channel";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panelChannel
            // 
            this.panelChannel.BackColor = System.Drawing.Color.LightSkyBlue;
            this.panelChannel.Controls.Add(this.label1);
            this.panelChannel.Controls.Add(this.radioButtonChannel1);
            this.panelChannel.Controls.Add(this.radioButtonChannel2);
            this.panelChannel.Location = new System.Drawing.Point(117, 0);
            this.panelChannel.Size = new System.Drawing.Size(115, 25);
            this.panelChannel.Visible = false;
            // 
            // labelNear
            // 
            this.labelNear.Font = new System.Drawing.Font("Arial", 9.0F, System.Drawing.FontStyle.Regular);
            this.labelNear.Size = new System.Drawing.Size(67, 20);
            this.labelNear.Text = "Output On "; 
            // 
            // labelFar
            // 
            this.labelFar.Font = new System.Drawing.Font("Arial", 9.0F, System.Drawing.FontStyle.Regular);
            this.labelFar.Size = new System.Drawing.Size(67, 20);
            this.labelFar.Text = "Output Off";
            // 
            // labelHysteresis
            // 
            this.labelHysteresis.Font = new System.Drawing.Font("Arial", 9.0F, System.Drawing.FontStyle.Regular);
            this.labelHysteresis.Size = new System.Drawing.Size(67, 20);
            this.labelHysteresis.Text = "Hysteresis";
            // 
            // panelNear
            // 
            this.panelNear.BackColor = System.Drawing.Color.Lime;
            this.panelNear.Controls.Add(this.labelNear);
            this.panelNear.Location = new System.Drawing.Point(16, 200);
            this.panelNear.Size = new System.Drawing.Size(64,16);
            // 
            // panelFar
            // 
            this.panelFar.BackColor = System.Drawing.Color.Silver;
            this.panelFar.Controls.Add(this.labelFar);
            this.panelFar.Location = new System.Drawing.Point(88, 200);
            this.panelFar.Size = new System.Drawing.Size(64,16);
            // 
            // panelHysteresis
            // 
            this.panelHysteresis.BackColor = System.Drawing.Color.Yellow;
            this.panelHysteresis.Controls.Add(this.labelHysteresis);
            this.panelHysteresis.Location = new System.Drawing.Point(160, 200);
            this.panelHysteresis.Size = new System.Drawing.Size(64,16);
            // 
            // FormConfigureRange
            // 
            this.BackColor = System.Drawing.Color.LightSkyBlue;
            this.Controls.Add(this.panelHysteresis);
            this.Controls.Add(this.panelFar);
            this.Controls.Add(this.panelNear);
            this.Controls.Add(this.panelChannel);
            this.Controls.Add(this.labelRelease);
            this.Controls.Add(this.labelOperate);
            this.Controls.Add(this.radioButtonBandPass);
            this.Controls.Add(this.radioButtonStandard);
            this.Menu = this.mainMenuRange;
            this.MinimizeBox = false;
            this.Text = "Sensing Range";
            this.Load += new System.EventHandler(this.FormConfigureRange_Load);
            this.Deactivate += new System.EventHandler(this.FormConfigureRange_Deactivate);

		}

		#endregion

		#region Private functions
        
        /// <summary>
        /// Loads every control for m_Channel from the sensor map. It sets m_Init first and clears
        /// it last, so the Checked and Value assignments inside raise no writes.
        /// </summary>
        void Range_Access()
        {
            m_Init = true;

			BralaVex.EMemoryID CfgChEnabledRstEnableId = BralaVex.EMemoryID.PRGMATRIX18;
			BralaVex.EMemoryID OpRangeRstId1 = BralaVex.EMemoryID.None;
			BralaVex.EMemoryID RelRangeRstId1 = BralaVex.EMemoryID.None;
			BralaVex.EMemoryID TypeFlagRst3 = BralaVex.EMemoryID.None;
			BralaVex.EMemoryID CfgModeRstEnableId = BralaVex.EMemoryID.None;
			BralaVex.EMemoryID CfgUpperRangeValueRstEnableId = BralaVex.EMemoryID.None;

			// A channel other than 1 or 2 leaves these IDs as None, and the reads below then use
			// None.
			switch(m_Channel)
			{
				case 1:
					OpRangeRstId1 = BralaVex.EMemoryID.OPRANGE1RST;
					RelRangeRstId1 = BralaVex.EMemoryID.RELRANGE1RST;
					TypeFlagRst3 = BralaVex.EMemoryID.TYPEFLAG1RST3;
					CfgModeRstEnableId = BralaVex.EMemoryID.PRGMATRIX21;
					CfgUpperRangeValueRstEnableId = BralaVex.EMemoryID.PRGMATRIX23;
					break;

				case 2:
					OpRangeRstId1 = BralaVex.EMemoryID.OPRANGE2RST;
					RelRangeRstId1 = BralaVex.EMemoryID.RELRANGE2RST;
					TypeFlagRst3 = BralaVex.EMemoryID.TYPEFLAG2RST3;
					CfgModeRstEnableId = BralaVex.EMemoryID.PRGMATRIX22;
					CfgUpperRangeValueRstEnableId = BralaVex.EMemoryID.PRGMATRIX24;
					break;

			}

			string strRawData = m_SensorPort.SensorMap.RawValue(CfgChEnabledRstEnableId);
			// An empty raw value counts as false; a non-empty one must be text Convert.ToBoolean
			// accepts, such as True or False, or a FormatException escapes.
			bool bCheck = (strRawData.Length > 0) ? Convert.ToBoolean(strRawData) : false;

			panelChannel.Visible = bCheck;
			radioButtonChannel1.Enabled = bCheck;
			radioButtonChannel2.Enabled = bCheck;

			// The mode flag gates both setpoint boxes, and the upper-range flag gates the
			// Standard/Band radios.
			strRawData = m_SensorPort.SensorMap.RawValue(CfgModeRstEnableId);
			bCheck = (strRawData.Length > 0) ? Convert.ToBoolean(strRawData) : false;
			numericUpDownOperate.Enabled = bCheck;
			numericUpDownRelease.Enabled = bCheck;

			strRawData = m_SensorPort.SensorMap.RawValue(CfgUpperRangeValueRstEnableId);
			bCheck = (strRawData.Length > 0) ? Convert.ToBoolean(strRawData) : false;
			radioButtonStandard.Enabled = bCheck;
			radioButtonBandPass.Enabled = bCheck;

			strRawData = m_SensorPort.SensorMap.RawValue(TypeFlagRst3);
			bool bCheckFlag = (strRawData.Length > 0) ? Convert.ToBoolean(strRawData) : false;

			// Setting Checked here fires the radio handlers, which skip SetStandardBandPass
			// because m_Init is true.
			if(bCheckFlag)
				radioButtonBandPass.Checked = true;
			else 
				radioButtonStandard.Checked = true;

			// The limit is the default release range plus a 10% margin; it falls back to the
			// stored maximum allowable range, and then to 0 when both are empty.
			strRawData = m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.DEFRANGE1REL);
			
			if("" == strRawData)
				strRawData = m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.MAXALLOWABLERANGERST);
			else
			{
				decimal dMargin = Convert.ToDecimal(strRawData);
				// For example, a raw 200 becomes 200 + 200*10/100 = 220.
				dMargin += (dMargin * new decimal(10)/new decimal(100));
				strRawData = dMargin.ToString();
			}

			if("" == strRawData)
				strRawData = "0";

			// Raw values are hundredths of a millimetre: 220 gives m_dMaxRel 2.2 and m_dMaxFarBand
			// 2.2*95/100 = 2.09.
			m_dMaxRel = Convert.ToDecimal(strRawData)/100;
			m_dMaxFarBand = m_dMaxRel * new decimal(95)/100;
			// Both maximums are set before Operate and Release, so those setters clamp to the new
			// limit.
			ReleaseMax = strRawData;
			OperateMax = strRawData;
			// An empty raw value (no stored setting) reads as 0, as in UCRange.
			strRawData = m_SensorPort.SensorMap.RawValue(OpRangeRstId1);
			decimal dOperate = (strRawData.Length > 0) ? Convert.ToDecimal(strRawData) : 0;
			strRawData = m_SensorPort.SensorMap.RawValue(RelRangeRstId1);
			decimal dRelease = (strRawData.Length > 0) ? Convert.ToDecimal(strRawData) : 0;

			// The smaller stored value always goes to Operate and the larger to Release, so the
			// boxes start ordered: stored 150 and 120 load as Operate 1.2 and Release 1.5, with
			// the splitter spanning 1.2 to 1.5.
			if(dOperate > dRelease)
			{
				Release = dOperate.ToString();
				Operate =  dRelease.ToString();
				ucDblSplitter1.SetValues(m_dMaxRel,dRelease/100, dOperate/100);
			}
			else 
			{
				Release = dRelease.ToString();
				Operate = dOperate.ToString();
				ucDblSplitter1.SetValues(m_dMaxRel,dOperate/100, dRelease/100);
			}

			BralaVex.EMemoryID nearFlag = BralaVex.EMemoryID.None;

			switch(m_Channel)
			{
				case 1:
					nearFlag = BralaVex.EMemoryID.TYPEFLAG1RST0;
					break;

				case 2:
					nearFlag = BralaVex.EMemoryID.TYPEFLAG2RST0;
					break;
			}

			strRawData = m_SensorPort.SensorMap.RawValue(nearFlag);
			bool bIsNegative = (strRawData.Length > 0) ? Convert.ToBoolean(strRawData) : false;
			// A true near flag shows Output On in the near legend and Output Off in the far one;
			// false swaps them.
			this.labelNear.Text = "Output "+(bIsNegative ? "On" : "Off");
			this.labelFar.Text =  "Output "+(bIsNegative ? "Off" : "On");
			
			// Calls the data-change handler directly so the splitter's near state matches the flag
			// just read, without waiting for a port event.
			m_SensorPort_SensorDataChange(m_SensorPort, nearFlag);

			m_Init = false;
		}

        /// <summary>
        /// Relabels the setpoints for the chosen mode, stores the band flag for the current
        /// channel, and rewrites both setpoints, since the writes depend on the mode.
        /// </summary>
        void SetStandardBandPass()
        {
			if(radioButtonStandard.Checked)
			{
				labelOperate.Text = "Operate (mm)";
				labelRelease.Text = "Release (mm)";
			}
			else
			{
				labelOperate.Text = "Near Setpoint (mm)";
				labelRelease.Text = "Far Setpoint (mm)";
			}
						
			BralaVex.EMemoryID TypeFlagRst = BralaVex.EMemoryID.None;

			switch(m_Channel)
			{
				case 1:
					TypeFlagRst = BralaVex.EMemoryID.TYPEFLAG1RST3;
					break;

				case 2:
					TypeFlagRst = BralaVex.EMemoryID.TYPEFLAG2RST3;
					break;
			}

			// A NullReferenceException from a map write shows resource message 515 and closes the
			// form, returning before Crossed is set.
			try
			{
				m_SensorPort.SensorMap.Value(TypeFlagRst, radioButtonBandPass.Checked);
				SetValues();
			}
			catch(NullReferenceException)
			{
				System.Windows.Forms.MessageBox.Show(ZalvaRel.CyneNo.ResString(515), "Error");
				Close();
				return;
			}
			ucDblSplitter1.Crossed = radioButtonBandPass.Checked;		
		}

        void SetValues()
        {
			// Release is written before operate, and each call checks the ordering on its own.
			SetRelease();
			SetOperate();
		}

        /// <summary>
        /// Channel 1 is always selected here. Checking it fires radioButtonChannel_CheckedChanged,
        /// but with m_Channel already 1 that handler does nothing, so the Range_Access call below
        /// does the single load.
        /// </summary>
        void FormConfigureRange_Load(object sender, System.EventArgs e)
        {
			//disable channel selection, in the unlikely event that channel 2 exist
			//but channel 1 is disabled, so they are using hysteresis
			//we want to force the channel selection and configure channel 1 to work properly
			string strRawData = m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.PRGMATRIX18);
			bool bCheck = (strRawData.Length > 0) ? Convert.ToBoolean(strRawData) : false;
			panelChannel.Visible = bCheck;

			strRawData = m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.PRGMATRIX26);
			bool bCheckCh2Act = (strRawData.Length > 0) ? Convert.ToBoolean(strRawData) : false;

			strRawData = m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.PRGMATRIX27);
			bool bCheckCh1Act = (strRawData.Length > 0) ? Convert.ToBoolean(strRawData) : false;

			// Both channel buttons are enabled only when the channel-panel flag and the
			// channel-two flag are both true.
			radioButtonChannel1.Enabled = bCheck && bCheckCh2Act;
            radioButtonChannel2.Enabled = bCheck && bCheckCh2Act;
     
			radioButtonChannel1.Checked = true;

            Range_Access();
		}

        void radioButtonStandard_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during Range_Access, which sets the radios from the stored flag itself.
            if(!m_Init)
                SetStandardBandPass();
		}

        void radioButtonBandPass_CheckedChanged(object sender, System.EventArgs e)
        {
            if(!m_Init)
                SetStandardBandPass();
		}

        /// <summary>
        /// Writes the operate setpoint for the current channel and moves the splitter to match the
        /// boxes.
        /// </summary>
        void SetOperate()
        {
			BralaVex.EMemoryID OpRstIdToSend = BralaVex.EMemoryID.None;

			switch(m_Channel)
			{
				case 1:
					OpRstIdToSend = BralaVex.EMemoryID.OPRANGE1RST;
					break;

				case 2:
					OpRstIdToSend = BralaVex.EMemoryID.OPRANGE2RST;
					break;
			}

			// With CanCross false this writes only when operate is at most release. Otherwise the
			// operate box is pulled back to the release value instead, so operate 1.8 against
			// release 1.5 becomes 1.5.
			if(ucDblSplitter1.CanCross || (!ucDblSplitter1.CanCross && (numericUpDownOperate.Value <= numericUpDownRelease.Value)))
			{
				try
				{
					// In Standard mode the operate box goes to the operate ID; in band mode the
					// release box does, so band mode stores the two boxes swapped.
					m_SensorPort.SensorMap.Value(OpRstIdToSend, (radioButtonStandard.Checked ? Operate : Release));
				}
				catch(NullReferenceException)
				{
					System.Windows.Forms.MessageBox.Show(ZalvaRel.CyneNo.ResString(515), "Error");
					Close();
					return;
				}
				// The splitter moves only after a successful write.
				ucDblSplitter1.SetValues(numericUpDownOperate.Value,numericUpDownRelease.Value);
			}
			else
                numericUpDownOperate.Value = numericUpDownRelease.Value;
		}

        void numericUpDownOperate_ValueChanged()
        {
            // Ignored during Range_Access so that loading does not write back.
            if(!m_Init)
                SetValues();
		}

        /// <summary>
        /// Mirror of SetOperate for the release ID. On a refused write it raises the release box to
        /// the operate value, so release 1.2 against operate 1.5 becomes 1.5.
        /// </summary>
        void SetRelease()
        {
			BralaVex.EMemoryID RelRstIdToSend = BralaVex.EMemoryID.None;

			switch(m_Channel)
			{
				case 1:
					RelRstIdToSend = BralaVex.EMemoryID.RELRANGE1RST;
					break;

				case 2:
					RelRstIdToSend = BralaVex.EMemoryID.RELRANGE2RST;
					break;
			}

			if(ucDblSplitter1.CanCross || (!ucDblSplitter1.CanCross && (numericUpDownOperate.Value <= numericUpDownRelease.Value)))
			{
				try
				{
					m_SensorPort.SensorMap.Value(RelRstIdToSend, (radioButtonStandard.Checked ? Release : Operate));
				}
				catch(NullReferenceException)
				{
					System.Windows.Forms.MessageBox.Show(ZalvaRel.CyneNo.ResString(515), "Error");
					Close();
					return;
				}

				ucDblSplitter1.SetValues(numericUpDownOperate.Value,numericUpDownRelease.Value);
			}
			else
                numericUpDownRelease.Value = numericUpDownOperate.Value;
		}
        
        void numericUpDownRelease_ValueChanged()
        {
            if(!m_Init)
                SetValues();
		}
        
        void ucDblSplitter1_Load(object sender, System.EventArgs e)
        {
            ucDblSplitter1.Width = 96;
            ucDblSplitter1.CanCross = false;
        }

        void ucDblSplitter1_Value1Changed(decimal Value1)
        {
            // Splitter handle 1 drives the operate box and handle 2 the release box; each value is
            // capped at the box maximum only, not checked against the minimum.
            numericUpDownOperate.Value = (Value1 > numericUpDownOperate.Maximum) ? numericUpDownOperate.Maximum : Value1;
        }

        void ucDblSplitter1_Value2Changed(decimal Value2)
        {
            numericUpDownRelease.Value = (Value2 > numericUpDownRelease.Maximum) ? numericUpDownRelease.Maximum : Value2;
            
        }
  
        void ucDblSplitter1_CrossedEvent(bool isCrossed)            
        {
        	
        }

        void FormConfigureRange_Deactivate(object sender, System.EventArgs e)
        {
            // Any loss of activation closes the form; accepted edits are already in the sensor map
            // by then, because each change is written immediately.
            Close();
        }
        
        void radioButtonChannel_CheckedChanged(object sender, System.EventArgs e)
        {
			// Both channel buttons share this handler, which also fires for the button being
			// unchecked; comparing with m_Channel makes a switch act only once. A switch reloads
			// the new channel, then SetStandardBandPass writes that channel's band flag and
			// setpoints back.
			short sNewChannel = m_Channel;

			if(radioButtonChannel1.Checked)
				sNewChannel = 1;
			else if(radioButtonChannel2.Checked)
				sNewChannel = 2;
			
			if(m_Channel != sNewChannel)
			{
				m_Channel = sNewChannel;
				Range_Access();
				SetStandardBandPass();
			}
		}
        
		/// <summary>
		/// The getter returns the operate box in raw hundredths, truncated to a tenth of a
		/// millimetre: 1.27 gives (int)12.7 = 12, then 120. The setter divides by 100 and clamps to
		/// the box range; an empty string zeroes and disables the box.
		/// </summary>
		private string Operate
		{
			get
			{
				int iValue =  (int)(numericUpDownOperate.Value*10);
				return Convert.ToString(iValue*10);
			}
			set
			{
				if("" == value)
				{
					numericUpDownOperate.Value = 0;
					numericUpDownOperate.Enabled = false;
				}
				else
				{
					decimal dValue = Convert.ToDecimal(value)/100;
					numericUpDownOperate.Value = (dValue < numericUpDownOperate.Minimum) ? numericUpDownOperate.Minimum :
						(dValue > numericUpDownOperate.Maximum) ? numericUpDownOperate.Maximum : dValue;

				}
			}
		}

		/// <summary>
		/// Setting takes raw hundredths, but getting returns the minimum in millimetres. An empty
		/// string disables the box and leaves the minimum unchanged.
		/// </summary>
		private string OperateMin
		{
			get{return (numericUpDownOperate.Minimum).ToString();}
			set
			{
				if("" == value)
				{
					numericUpDownOperate.Enabled = false;
					return;
				}
				numericUpDownOperate.Minimum = Convert.ToDecimal(value)/100;
			}
		}

		/// <summary>
		/// Same rules as OperateMin, for the maximum; Range_Access sets it from the raw limit, so
		/// 220 gives 2.2.
		/// </summary>
		private string OperateMax
		{
			get{return (numericUpDownOperate.Maximum).ToString();}
			set
			{
				if("" == value)
				{
					numericUpDownOperate.Enabled = false;
					return;
				}
				numericUpDownOperate.Maximum = Convert.ToDecimal(value)/100;
			}
		}

		/// <summary>
		/// Same conversion and clamping as Operate, applied to the release box.
		/// </summary>
		private string Release
		{
			get
			{
				int iValue =  (int)(numericUpDownRelease.Value*10);
				return Convert.ToString(iValue*10);
			
			}
			set
			{
				if("" == value)
				{
					numericUpDownRelease.Value = 0;
					numericUpDownRelease.Enabled = false;
				}
				else
				{
					decimal dValue = Convert.ToDecimal(value)/100;
					numericUpDownRelease.Value = (dValue < numericUpDownRelease.Minimum) ? numericUpDownRelease.Minimum :
						(dValue > numericUpDownRelease.Maximum) ? numericUpDownRelease.Maximum : dValue;
				}
			}
		}

		/// <summary>
		/// Same rules as OperateMin, applied to the release box.
		/// </summary>
		private string ReleaseMin
		{
			get{return (numericUpDownRelease.Minimum).ToString();}
			set
			{
				if("" == value)
				{
					numericUpDownRelease.Enabled = false;
					return;
				}
				numericUpDownRelease.Minimum = Convert.ToDecimal(value)/100;
			}
		}

		/// <summary>
		/// Same rules as OperateMax, applied to the release box; Range_Access sets both maximums to
		/// the same limit.
		/// </summary>
		private string ReleaseMax
		{
			get{return (numericUpDownRelease.Maximum).ToString();}
			set
			{
				if("" == value)
				{
					numericUpDownRelease.Enabled = false;
					return;
				}
				numericUpDownRelease.Maximum = Convert.ToDecimal(value)/100;
			}
		}

		///<summary>BriroMexPort.SensorPort.SensorDataChangeEventHandler delegate implementation</summary>
		private void m_SensorPort_SensorDataChange(BriroMexPort.SensorPort sensorPort, BralaVex.EMemoryID memoryId)
		{
			// Acts only on the near-output flag of the channel currently shown; every other memory
			// ID change is ignored.
			if
			(
				(BralaVex.EMemoryID.TYPEFLAG1RST0 == memoryId && m_Channel == 1)
				|| 
				(BralaVex.EMemoryID.TYPEFLAG2RST0 == memoryId && m_Channel == 2)
			)
			{
				if(null != m_SensorPort)
				{
					string strRawData = m_SensorPort.SensorMap.RawValue(memoryId);
					
					// An empty raw value counts as false, as in Range_Access.
					if((strRawData.Length > 0) && Convert.ToBoolean(strRawData))
						ucDblSplitter1.NearOn(true);
					else
						ucDblSplitter1.NearOn(false);
				}
			}
		}

		/// <summary>
		/// Copies the splitter's three zone colours onto the legend panels and their labels, so the
		/// legend matches the bar.
		/// </summary>
		private void ucDblSplitter1_ColorsChanged( Color clrOperate, Color clrHysteresis, Color clrRelease)
		{
		
			labelHysteresis.BackColor = clrHysteresis;
			panelHysteresis.BackColor = clrHysteresis;

			labelFar.BackColor = clrRelease;
			panelFar.BackColor = clrRelease;

			labelNear.BackColor = clrOperate;
			panelNear.BackColor = clrOperate;
		}
		#endregion

    	#region Private data members

		private iObbevex_Programmer.Class_Source.PPCNumericUpDown numericUpDownOperate;
		private iObbevex_Programmer.Class_Source.PPCNumericUpDown numericUpDownRelease;

		private TrayConfigurationUtility.UCDblSplitter ucDblSplitter1;
		private System.Windows.Forms.RadioButton radioButtonStandard;
		private System.Windows.Forms.RadioButton radioButtonBandPass;
		private System.Windows.Forms.Label labelOperate;
		private System.Windows.Forms.MainMenu mainMenuRange;
		private System.Windows.Forms.RadioButton radioButtonChannel1;
		private System.Windows.Forms.RadioButton radioButtonChannel2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panelChannel;
		private System.Windows.Forms.Label labelNear;
		private System.Windows.Forms.Label labelFar;
		private System.Windows.Forms.Label labelHysteresis;
		private System.Windows.Forms.Panel panelNear;
		private System.Windows.Forms.Panel panelFar;
		private System.Windows.Forms.Panel panelHysteresis;
		private System.Windows.Forms.Label labelRelease;
        #endregion
	}
}
