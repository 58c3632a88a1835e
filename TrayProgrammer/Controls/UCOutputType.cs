/*
 * A wizard step that shows and edits a sensor's output type for the current channel as Auto, NPN
 * or PNP. When the base class raises ucAccess, UpdateControlAccess reads the channel's raw flags
 * from the sensor map, enables or disables the options and checks the matching radio button.
 * Checking a button, whether by the user, by a picture click or by that load, runs SettingChanged,
 * which writes the choice back as two flag bits. The radio buttons are the only store of the
 * selection: OutputType and SettingsDescription both read them, and ucConfigureComplete from the
 * base is forwarded unchanged to UserControlConfigureComplete.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

namespace TrayProgrammer.Controls
{
    /// <summary>
    /// Summary description for UCOutputType.
    /// </summary>
    internal class UCOutputType : TrayProgrammer.Controls.ucBase
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.Windows.Forms.RadioButton m_radiobuttonOutputTypeNPN;
        private System.Windows.Forms.RadioButton m_radiobuttonOutputTypePNP;
        private System.Windows.Forms.RadioButton m_radiobuttonOutputTypeAuto;

        /// <summary>
        /// Subscribers get the same integer the base class passed to ucConfigureComplete.
        /// </summary>
        public delegate void UserControlConfigureHandler(int mType);
        public event UserControlConfigureHandler UserControlConfigureComplete;

        private System.Windows.Forms.ToolTip m_toolTip1;
        private System.Windows.Forms.PictureBox m_pictureBox1;
        private System.Windows.Forms.ImageList m_imageListOptions;
        private System.ComponentModel.IContainer components;

        public UCOutputType()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // This is taken after InitializeComponent so it records the height the step was laid
            // out with.
            MaximumHeight = this.Height;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UCOutputType));
            this.m_pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_radiobuttonOutputTypeNPN = new System.Windows.Forms.RadioButton();
            this.m_radiobuttonOutputTypePNP = new System.Windows.Forms.RadioButton();
            this.m_radiobuttonOutputTypeAuto = new System.Windows.Forms.RadioButton();
            this.m_toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.m_imageListOptions = new System.Windows.Forms.ImageList(this.components);
            this.m_BasePanelData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTeachStep)).BeginInit();
            this.groupBoxBase.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_BasePanelData
            // 
            this.m_BasePanelData.Controls.Add(this.m_pictureBox1);
            this.m_BasePanelData.Controls.Add(this.m_radiobuttonOutputTypeNPN);
            this.m_BasePanelData.Controls.Add(this.m_radiobuttonOutputTypePNP);
            this.m_BasePanelData.Controls.Add(this.m_radiobuttonOutputTypeAuto);
            this.m_BasePanelData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_BasePanelData.Name = "m_BasePanelData";
            this.m_BasePanelData.Size = new System.Drawing.Size(296, 96);
            this.m_BasePanelData.Controls.SetChildIndex(this.groupBoxBase, 0);
            this.m_BasePanelData.Controls.SetChildIndex(this.m_radiobuttonOutputTypeAuto, 0);
            this.m_BasePanelData.Controls.SetChildIndex(this.m_radiobuttonOutputTypePNP, 0);
            this.m_BasePanelData.Controls.SetChildIndex(this.m_radiobuttonOutputTypeNPN, 0);
            this.m_BasePanelData.Controls.SetChildIndex(this.m_pictureBox1, 0);
            // 
            // UCChannel1
            // 
            this.UCChannel1.Location = new System.Drawing.Point(246, 8);
            this.UCChannel1.Name = "UCChannel1";
            this.UCChannel1.Size = new System.Drawing.Size(46, 22);
            // 
            // numericUpDownTeachStep
            // 
            this.numericUpDownTeachStep.Name = "numericUpDownTeachStep";
            // 
            // groupBoxBase
            // 
            this.groupBoxBase.Name = "groupBoxBase";
            this.groupBoxBase.Size = new System.Drawing.Size(296, 96);
            this.groupBoxBase.Text = "Step 2: Modify Output Type";
            // 
            // m_pictureBox1
            // 
            this.m_pictureBox1.BackColor = System.Drawing.SystemColors.Control;
            this.m_pictureBox1.Location = new System.Drawing.Point(144, 40);
            this.m_pictureBox1.Name = "m_pictureBox1";
            this.m_pictureBox1.Size = new System.Drawing.Size(127, 46);
            this.m_pictureBox1.TabIndex = 0;
            this.m_pictureBox1.TabStop = false;
            this.m_pictureBox1.Click += new System.EventHandler(this.m_pictureBox1_Click);
            // 
            // m_radiobuttonOutputTypeNPN
            // 
            this.m_radiobuttonOutputTypeNPN.BackColor = System.Drawing.SystemColors.Control;
            this.m_radiobuttonOutputTypeNPN.Location = new System.Drawing.Point(16, 72);
            this.m_radiobuttonOutputTypeNPN.Name = "m_radiobuttonOutputTypeNPN";
            this.m_radiobuttonOutputTypeNPN.Size = new System.Drawing.Size(104, 16);
            this.m_radiobuttonOutputTypeNPN.TabIndex = 5;
            this.m_radiobuttonOutputTypeNPN.Text = "NPN/Sinking";
            this.m_radiobuttonOutputTypeNPN.CheckedChanged += new System.EventHandler(this.m_radiobuttonOutputTypeNPN_CheckedChanged);
            // 
            // m_radiobuttonOutputTypePNP
            // 
            this.m_radiobuttonOutputTypePNP.BackColor = System.Drawing.SystemColors.Control;
            this.m_radiobuttonOutputTypePNP.Location = new System.Drawing.Point(16, 48);
            this.m_radiobuttonOutputTypePNP.Name = "m_radiobuttonOutputTypePNP";
            this.m_radiobuttonOutputTypePNP.Size = new System.Drawing.Size(104, 16);
            this.m_radiobuttonOutputTypePNP.TabIndex = 4;
            this.m_radiobuttonOutputTypePNP.Text = "PNP/Sourcing";
            this.m_radiobuttonOutputTypePNP.CheckedChanged += new System.EventHandler(this.m_radiobuttonOutputTypePNP_CheckedChanged);
            // 
            // m_radiobuttonOutputTypeAuto
            // 
            this.m_radiobuttonOutputTypeAuto.BackColor = System.Drawing.SystemColors.Control;
            this.m_radiobuttonOutputTypeAuto.Location = new System.Drawing.Point(16, 24);
            this.m_radiobuttonOutputTypeAuto.Name = "m_radiobuttonOutputTypeAuto";
            this.m_radiobuttonOutputTypeAuto.Size = new System.Drawing.Size(120, 16);
            this.m_radiobuttonOutputTypeAuto.TabIndex = 3;
            this.m_radiobuttonOutputTypeAuto.Text = "Auto Configuration";
            this.m_toolTip1.SetToolTip(this.m_radiobuttonOutputTypeAuto, "Sensor automatically detects output type.");
            this.m_radiobuttonOutputTypeAuto.CheckedChanged += new System.EventHandler(this.m_radiobuttonOutputTypeAuto_CheckedChanged);
            // 
            // m_imageListOptions
            // 
            this.m_imageListOptions.ImageSize = new System.Drawing.Size(127, 46);
            this.m_imageListOptions.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageListOptions.ImageStream")));
            this.m_imageListOptions.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(208)), ((System.Byte)(200)));
            // 
            // UCOutputType
            // 
            this.Name = "UCOutputType";
            this.Size = new System.Drawing.Size(296, 96);
            this.ucAccess += new TrayProgrammer.Controls.ucBase.ucAccessHandler(this.UpdateControlAccess);
            this.ucConfigureComplete += new TrayProgrammer.Controls.ucBase.ucConfigureHandler(this.UCOutputType_ucConfigureComplete);
            this.m_BasePanelData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTeachStep)).EndInit();
            this.groupBoxBase.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        //****************************************************
        #region User Control Utility
        private void UpdateControlAccess()
        {
            #region Get RAW value - UPDATE FROM SENSOR PORT
            // determine type
            BralaVex.EMemoryID typeFlag = BralaVex.EMemoryID.None;
            BralaVex.EMemoryID bitValue = BralaVex.EMemoryID.None;
            BralaVex.EMemoryID bitValue2 = BralaVex.EMemoryID.None;
            // Channels 1 and 2 each have their own enable item and pair of type bits; for any
            // other value the assertion fails and all three IDs stay None.
            switch(Channel)
            {
                case 1:
                    typeFlag = BralaVex.EMemoryID.PRGMATRIX16;
                    bitValue = BralaVex.EMemoryID.TYPEFLAG1RST6;
                    bitValue2 = BralaVex.EMemoryID.TYPEFLAG1RST2;
                    break;
                case 2:
                    typeFlag = BralaVex.EMemoryID.PRGMATRIX17;
                    bitValue = BralaVex.EMemoryID.TYPEFLAG2RST6;
                    bitValue2 = BralaVex.EMemoryID.TYPEFLAG2RST2;
                    break;
                default:
                    System.Diagnostics.Trace.Assert(false, "Error", "Unknown value!" + Channel.ToString(CultureInfo.CurrentCulture));
                    break;
            }

            // Control Enable
            string strData = m_SensorPort.SensorMap.RawValue(typeFlag);
            // An empty string means the item is absent and reads as false; non-empty text must be
            // "True" or "False", because Convert.ToBoolean throws FormatException otherwise.
            bool flag = (strData.Length > 0) ? Convert.ToBoolean(strData) : false;
            m_radiobuttonOutputTypeNPN.Enabled = flag;
            m_radiobuttonOutputTypePNP.Enabled = flag;
            m_radiobuttonOutputTypeAuto.Enabled = flag;
            m_pictureBox1.Enabled = flag;

            // Dual Channel Enable
            strData = m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.PRGMATRIX16);
            // Both channels' enable items are read whatever the selected channel, so the picker
            // can be told which channels are available.
            bool Ch1Flag = (strData.Length > 0) ? Convert.ToBoolean(strData) : false;
            strData = m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.PRGMATRIX17);
            bool Ch2Flag = (strData.Length > 0) ? Convert.ToBoolean(strData) : false;

            // Channel availability is gated by this channel's own enable: with flag false both
            // come out false even if PRGMATRIX16 or PRGMATRIX17 is set.
            UCChannel1.Channel1Enabled = (!flag ? false : Ch1Flag);
            UCChannel1.Channel2Enabled = (!flag ? false : Ch2Flag);

            // read flag information
            if (BralaVex.EVoltageType.AC == m_ModeAcDc)
            {
                // In AC mode only the image changes; the radio selection is left as it was and the
                // type bits are not decoded.
                m_pictureBox1.Image = m_imageListOptions.Images[3];
            }
            else
            {
                m_pictureBox1.Image = m_imageListOptions.Images[0];
                // Decoding mirrors SettingChanged: RST6 set means Auto (1), RST6 clear with RST2
                // set means NPN (2), and both clear means PNP (3). RST6 wins when both are set.
                // An empty value (no such item in the map) reads as false.
                strData = m_SensorPort.SensorMap.RawValue(bitValue);
                if ((strData.Length > 0) ? Convert.ToBoolean(strData) : false)
                {
                    // When the check actually changes, assigning OutputType fires the button's
                    // CheckedChanged handler and so SettingChanged, which writes the decoded bits
                    // straight back to the map; the image set on the next line then replaces the
                    // one the handler chose.
                    OutputType = 1;
                    m_pictureBox1.Image = m_imageListOptions.Images[2];
                }
                else 
                {
                    strData = m_SensorPort.SensorMap.RawValue(bitValue2);
                    if ((strData.Length > 0) ? Convert.ToBoolean(strData) : false)
                    {
                        OutputType = 2;
                        m_pictureBox1.Image = m_imageListOptions.Images[1];
                    }
                    else // other 3rd-party sensors
                    {
                        OutputType = 3;
                        m_pictureBox1.Image = m_imageListOptions.Images[0];
                    }
                }
            }

            // This runs after the decode so AC mode can override the per-option enables set above;
            // when flag is false, groupBoxBase.Enabled is not touched here.
            ControlEnabled = flag;
            if (flag)
            {
                if (BralaVex.EVoltageType.AC == m_ModeAcDc)
                {
                    groupBoxBase.Enabled = false;
                    m_radiobuttonOutputTypeNPN.Enabled = false;
                    m_radiobuttonOutputTypePNP.Enabled = false;
                    m_radiobuttonOutputTypeAuto.Enabled = false;
                    m_pictureBox1.Enabled = false;
                }
                else
                {
                    groupBoxBase.Enabled = true;
                }
            }
            #endregion
        }

        private void m_pictureBox1_Click(object sender, System.EventArgs e)
        {
            // Each click advances the choice Auto → PNP → NPN → Auto; the last branch covers both
            // NPN and no selection, and both go to Auto.
            if(m_radiobuttonOutputTypeAuto.Checked)
            {
                m_radiobuttonOutputTypePNP.PerformClick();
            }
            else if(m_radiobuttonOutputTypePNP.Checked)
            {
                m_radiobuttonOutputTypeNPN.PerformClick();
            }
            else
            {
                m_radiobuttonOutputTypeAuto.PerformClick();
            }
        }

        #endregion

        //****************************************************
        #region Event Handler
        private void m_radiobuttonOutputTypePNP_CheckedChanged(object sender, System.EventArgs e)
        {
            // Image indexes follow the options: 0 for PNP, 1 for NPN, 2 for Auto, with 3 used for
            // AC mode in UpdateControlAccess.
            m_pictureBox1.Image = m_imageListOptions.Images[0];
            m_pictureBox1.Visible = true;
            SettingChanged();
        }

        private void m_radiobuttonOutputTypeNPN_CheckedChanged(object sender, System.EventArgs e)
        {
            m_pictureBox1.Image = m_imageListOptions.Images[1];
            m_pictureBox1.Visible = true;
            SettingChanged();
        }

        private void m_radiobuttonOutputTypeAuto_CheckedChanged(object sender, System.EventArgs e)
        {
            m_pictureBox1.Image = m_imageListOptions.Images[2];
            m_pictureBox1.Visible = true;

            SettingChanged();
        }

        private void SettingChanged()
        {
            // determine type
            BralaVex.EMemoryID typeFlag = BralaVex.EMemoryID.None;
            // Here typeFlag names the RST6 bit and bitValue the RST2 bit, unlike
            // UpdateControlAccess, where typeFlag is the channel's enable item.
            BralaVex.EMemoryID bitValue = BralaVex.EMemoryID.None;
            switch(Channel)
            {
                case 1:
                    typeFlag = BralaVex.EMemoryID.TYPEFLAG1RST6;
                    bitValue = BralaVex.EMemoryID.TYPEFLAG1RST2;
                    break;
                case 2:
                    typeFlag = BralaVex.EMemoryID.TYPEFLAG2RST6;
                    bitValue = BralaVex.EMemoryID.TYPEFLAG2RST2;
                    break;
                default:
                    System.Diagnostics.Trace.Assert(false, "Error", "Unknown value!" + Channel.ToString(CultureInfo.CurrentCulture));
                    break;
            }

            // Auto sets RST6 and leaves RST2 as it was, NPN clears RST6 and sets RST2, and PNP
            // clears both; with no button checked OutputType reads 1, so Auto is written.
            switch(OutputType)
            {
                case 1:
                    m_SensorPort.SensorMap.Value(typeFlag, true);
                    break;
                case 2:
                    m_SensorPort.SensorMap.Value(typeFlag, false);
                    m_SensorPort.SensorMap.Value(bitValue, true);
                    break;
                case 3:
                    m_SensorPort.SensorMap.Value(typeFlag, false);
                    m_SensorPort.SensorMap.Value(bitValue, false);
                    break;
            }
        }

        private void UCOutputType_ucConfigureComplete(int mType)
        {
            this.UserControlConfigureComplete(mType);
        }
        #endregion

        //****************************************************
        #region Property
        public ArrayList SettingsDescription
        {
            get
            {
                // step overview - result
                ArrayList settings = new ArrayList();
                try
                {
                    // not dual array sensor
                    if(m_SensorPort == null || !m_SensorPort.Sensor.IsDualChannel)
                    {
                        // A missing port or a single-channel sensor yields exactly one entry; a
                        // dual-channel sensor gets an empty list.
                        if(m_radiobuttonOutputTypeAuto.Checked)
                        {
                            settings.Add("Auto Configuration");
                        }
                        else if(m_radiobuttonOutputTypeNPN.Checked)
                        {
                            settings.Add("NPN");
                        }
                        else if(m_radiobuttonOutputTypePNP.Checked)
                        {
                            settings.Add("PNP");
                        }
                        else
                        {
                            settings.Add("Unknown");
                        }
                    }
                }
                catch
                {
                    // Any exception while reading the port or sensor adds this lowercase entry
                    // instead of failing the summary.
                    settings.Add("unknown");
                }

                return settings;
            } 
        }

        private int OutputType
        {
            get 
            {
                // The codes match SettingChanged and the decode in UpdateControlAccess: 1 is Auto,
                // 2 is NPN, 3 is PNP, and no checked button also reads as 1.
                if(m_radiobuttonOutputTypeAuto.Checked)
                {
                    return 1;
                }
                else if(m_radiobuttonOutputTypeNPN.Checked)
                {
                    return 2;
                }
                else if(m_radiobuttonOutputTypePNP.Checked)
                {
                    return 3;
                }
                else 
                {
                    return 1;
                }
            }
            set
            {
                // Values outside 1 to 3 are ignored and leave both the selection and the sensor
                // map untouched.
                switch(value)
                {
                    case 1:
                        m_radiobuttonOutputTypeAuto.Checked = true;
                        break;
                    case 2:
                        m_radiobuttonOutputTypeNPN.Checked = true;
                        break;
                    case 3:
                        m_radiobuttonOutputTypePNP.Checked = true;
                        break;
                }
            }
        }
        #endregion
    }
}
