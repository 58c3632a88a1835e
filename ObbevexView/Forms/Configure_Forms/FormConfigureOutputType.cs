/*
 * Lets the user choose an output mode (auto, PNP/sourcing or NPN/sinking) for channel 1 or 2 of
 * the sensor behind a SensorPort, reading and writing flags in its SensorMap. On load,
 * availability flags decide whether the channel selector is shown and which channels can be
 * picked, then UpdateControlAccess loads the selected channel's flags into m_OutputType, checks
 * the matching radio button and draws the picture. A click on a radio button, the form or the
 * picture recomputes m_OutputType, redraws, and writes it back at once through SettingChanged. The
 * form closes as soon as it is deactivated.
 */
using System;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using iObbevex_Programmer.Common;
using iObbevex_Programmer.Common.XmlSettings;

using BralaVex;
using CHMlt;
using ZalvaRel;
using BriroMexPort;
using CHInfraRed;
using iObbevex_Programmer.Forms.Configure_Forms;

namespace iObbevex_Programmer.Forms.Configure_Forms
{
    internal class FormConfigureOutputType : System.Windows.Forms.Form
    {
        /// <summary>
        /// Output mode code shared by the radio buttons, the picture and the sensor flags: 1 is
        /// auto, 2 is NPN/sinking, 3 is PNP/sourcing.
        /// </summary>
        private short m_OutputType;
        /// <summary>
        /// Starts at 1 to match the channel 1 button that Load checks, so that first check does not
        /// count as a channel change.
        /// </summary>
        private short m_Channel = 1;
        private BriroMexPort.SensorPort m_SensorPort;
        private System.Windows.Forms.RadioButton radioButtonAutoConfiguration;
        private System.Windows.Forms.RadioButton radioButtonPNPSourcing;
        private System.Windows.Forms.PictureBox m_pictureBox1;
        private System.Windows.Forms.ImageList m_imageListOptions;
        private System.Windows.Forms.Panel panelChannel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton radioButtonChannel1;
        private System.Windows.Forms.RadioButton radioButtonChannel2;
        private System.Windows.Forms.RadioButton radioButtonNPNSinking;

        /// <summary>
        /// Only stores the port; no sensor value is read until Load.
        /// </summary>
        internal FormConfigureOutputType(BriroMexPort.SensorPort sp)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_SensorPort = sp;

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support -- do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormConfigureOutputType));
            this.m_pictureBox1 = new System.Windows.Forms.PictureBox();
            this.radioButtonAutoConfiguration = new System.Windows.Forms.RadioButton();
            this.radioButtonPNPSourcing = new System.Windows.Forms.RadioButton();
            this.radioButtonNPNSinking = new System.Windows.Forms.RadioButton();
            this.m_imageListOptions = new System.Windows.Forms.ImageList();
            this.panelChannel = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.radioButtonChannel1 = new System.Windows.Forms.RadioButton();
            this.radioButtonChannel2 = new System.Windows.Forms.RadioButton();
            this.panelChannel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_pictureBox1
            // 
            this.m_pictureBox1.Location = new System.Drawing.Point(136, 66);
            this.m_pictureBox1.Name = "m_pictureBox1";
            this.m_pictureBox1.Size = new System.Drawing.Size(96, 68);
            this.m_pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // radioButtonAutoConfiguration
            // 
            this.radioButtonAutoConfiguration.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.radioButtonAutoConfiguration.Location = new System.Drawing.Point(8, 56);
            this.radioButtonAutoConfiguration.Name = "radioButtonAutoConfiguration";
            this.radioButtonAutoConfiguration.Size = new System.Drawing.Size(128, 20);
            this.radioButtonAutoConfiguration.TabIndex = 3;
            this.radioButtonAutoConfiguration.Text = "Auto Configuration";
            this.radioButtonAutoConfiguration.Click += new System.EventHandler(this.FormConfigureOutputType_Click);
            // 
            // radioButtonPNPSourcing
            // 
            this.radioButtonPNPSourcing.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.radioButtonPNPSourcing.Location = new System.Drawing.Point(8, 88);
            this.radioButtonPNPSourcing.Name = "radioButtonPNPSourcing";
            this.radioButtonPNPSourcing.Size = new System.Drawing.Size(128, 20);
            this.radioButtonPNPSourcing.TabIndex = 2;
            this.radioButtonPNPSourcing.Text = "PNP / Sourcing";
            this.radioButtonPNPSourcing.Click += new System.EventHandler(this.FormConfigureOutputType_Click);
            // 
            // radioButtonNPNSinking
            // 
            this.radioButtonNPNSinking.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.radioButtonNPNSinking.Location = new System.Drawing.Point(8, 120);
            this.radioButtonNPNSinking.Name = "radioButtonNPNSinking";
            this.radioButtonNPNSinking.Size = new System.Drawing.Size(128, 20);
            this.radioButtonNPNSinking.TabIndex = 1;
            this.radioButtonNPNSinking.Text = "NPN / Sinking";
            this.radioButtonNPNSinking.Click += new System.EventHandler(this.FormConfigureOutputType_Click);
            // 
            // m_imageListOptions
            // 
            this.m_imageListOptions.ImageSize = new System.Drawing.Size(130, 68);
            this.m_imageListOptions.Images.Clear();
            this.m_imageListOptions.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.m_imageListOptions.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            this.m_imageListOptions.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
            this.m_imageListOptions.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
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
            this.radioButtonChannel1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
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
            this.radioButtonChannel2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.radioButtonChannel2.Location = new System.Drawing.Point(89, 4);
            this.radioButtonChannel2.Name = "radioButtonChannel2";
            this.radioButtonChannel2.Size = new System.Drawing.Size(30, 20);
            this.radioButtonChannel2.TabIndex = 2;
            this.radioButtonChannel2.Text = "2";
            this.radioButtonChannel2.CheckedChanged += new System.EventHandler(this.radioButtonChannel_CheckedChanged);
            // 
            // FormConfigureOutputType
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.LightSkyBlue;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.Controls.Add(this.panelChannel);
            this.Controls.Add(this.radioButtonNPNSinking);
            this.Controls.Add(this.radioButtonPNPSourcing);
            this.Controls.Add(this.radioButtonAutoConfiguration);
            this.Controls.Add(this.m_pictureBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConfigureOutputType";
            this.Text = "Output Type";
            this.Deactivate += new System.EventHandler(this.FormConfigureOutputType_Deactivate);
            this.Click += new System.EventHandler(this.FormConfigureOutputType_Click);
            this.Load += new System.EventHandler(this.FormConfigureOutputType_Load);
            this.panelChannel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void FormConfigureOutputType_Load(object sender, System.EventArgs e)
        {
            // Each flag comes back as a string; an empty string is taken as false, and any other
            // text is parsed with Convert.ToBoolean.
            string sReadValue = m_SensorPort.SensorMap.RawValue(EMemoryID.PRGMATRIX18);
            bool bExtendedFeaturesAvailable = (sReadValue.Length > 0) ?
                Convert.ToBoolean(sReadValue) : false;
            panelChannel.Visible = bExtendedFeaturesAvailable;

            sReadValue = m_SensorPort.SensorMap.RawValue(EMemoryID.PRGMATRIX26);
            bool bChannel1Configurable = (sReadValue.Length > 0) ?
                Convert.ToBoolean(sReadValue) : false;

            sReadValue = m_SensorPort.SensorMap.RawValue(EMemoryID.PRGMATRIX27);
            bool bChannel2Configurable = (sReadValue.Length > 0) ?
                Convert.ToBoolean(sReadValue) : false;

            // A channel button is enabled only when the channel panel is shown and that channel's
            // own flag is set.
            radioButtonChannel1.Enabled = (bExtendedFeaturesAvailable) ?
                bChannel1Configurable : false;
            radioButtonChannel2.Enabled = (bExtendedFeaturesAvailable) ?
                bChannel2Configurable : false;

            // Raises CheckedChanged, but m_Channel is already 1, so the handler reloads nothing;
            // the explicit UpdateControlAccess call below does the first load.
            radioButtonChannel1.Checked = true;
            // A NullReferenceException while reading the sensor map shows resource string 515 and
            // closes the form.
            try
            {
                UpdateControlAccess();
            }
            catch (NullReferenceException)
            {
                MessageBox.Show(ZalvaRel.CyneNo.ResString(515), "Error");
                this.Close();
            }

            // Wired only after the first load, so the picture's click handler is not attached
            // while the initial state is being set.
            m_pictureBox1.Click +=new EventHandler(m_pictureBox1_Click);
        }

        /// <summary>
        /// Shared by the three radio buttons and the form's own Click, so it reads whichever button
        /// is checked rather than the sender. When neither PNP nor NPN is checked it falls back to
        /// auto (1).
        /// </summary>
        private void FormConfigureOutputType_Click(object sender, System.EventArgs e)
        {
            if (radioButtonPNPSourcing.Checked) //output_pnp
            {
                m_OutputType = 3; 
            }
            else if (radioButtonNPNSinking.Checked) //output_npn
            {
                m_OutputType = 2;
            }
            else //output_auto
            {
                m_OutputType = 1; //output_auto
            }

            UpdatePicture();
            SettingChanged();
        }

        /// <summary>
        /// Closing here discards nothing, because each choice is written to the sensor map when it
        /// is clicked.
        /// </summary>
        private void FormConfigureOutputType_Deactivate(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Handles both channel buttons. If neither is checked, the current channel is kept. The
        /// comparison with m_Channel means that going from 1 to 2 reloads once, even though both
        /// buttons raise the event.
        /// </summary>
        private void radioButtonChannel_CheckedChanged(object sender, System.EventArgs e)
        {
            short nChannel = m_Channel;

            if (radioButtonChannel1.Checked)
            {
                nChannel = 1;
            }
            else if (radioButtonChannel2.Checked)
            {
                nChannel = 2;
            }

            if (m_Channel != nChannel)
            {
                m_Channel = nChannel;
                UpdateControlAccess();
                UpdatePicture();
            }
        }

        /// <summary>
        /// Chooses the memory IDs for m_Channel. For a channel other than 1 or 2 they stay None and
        /// are still read.
        /// </summary>
        private void UpdateControlAccess()
        {
            EMemoryID nEMemoryID_ChannelConfigurable = EMemoryID.None;
            EMemoryID nEMemoryID_AutoConfiguration = EMemoryID.None;
            EMemoryID nEMemoryID_OutputType = EMemoryID.None;

            switch (m_Channel)
            {
                case 1:
                    nEMemoryID_ChannelConfigurable = EMemoryID.PRGMATRIX16;
                    nEMemoryID_AutoConfiguration = EMemoryID.TYPEFLAG1RST6;
                    nEMemoryID_OutputType = EMemoryID.TYPEFLAG1RST2;
                    break;
                case 2:
                    nEMemoryID_ChannelConfigurable = EMemoryID.PRGMATRIX17;
                    nEMemoryID_AutoConfiguration = EMemoryID.TYPEFLAG2RST6;
                    nEMemoryID_OutputType = EMemoryID.TYPEFLAG2RST2;
                    break;
            }

            //Determine if the sensor allows configuration for it's current channel
            string sReadValue = m_SensorPort.SensorMap.RawValue(nEMemoryID_ChannelConfigurable);
            // This one flag enables or disables all three radio buttons and the picture together.
            bool bChannelConfigurable = (sReadValue.Length > 0) ?
                Convert.ToBoolean(sReadValue) : false;

            //Reflect the access state on the form
            radioButtonNPNSinking.Enabled = bChannelConfigurable;
            radioButtonPNPSourcing.Enabled = bChannelConfigurable;
            radioButtonAutoConfiguration.Enabled = bChannelConfigurable;
            m_pictureBox1.Enabled = bChannelConfigurable;

            //set m_OutputType - reflect the sensor's current settings
            sReadValue = m_SensorPort.SensorMap.RawValue(nEMemoryID_AutoConfiguration);
            // Auto flag set gives 1. Otherwise the output-type flag gives 2 when set and 3 when
            // clear. For example, auto "False" and output type "True" gives 2, so NPN/sinking is
            // checked.
            if ((sReadValue.Length > 0) ? Convert.ToBoolean(sReadValue) : false)
            {
                m_OutputType = 1;
            }
            else
            {
                sReadValue = m_SensorPort.SensorMap.RawValue(nEMemoryID_OutputType);
                if ((sReadValue.Length > 0) ? Convert.ToBoolean(sReadValue) : false)
                {
                    m_OutputType = 2;
                }
                else
                {
                    m_OutputType = 3;
                }
            }

            //display the current channel setting
            switch (m_OutputType)
            {
                // Checked is set in code, which does not raise Click, so loading the state does
                // not write it back through SettingChanged.
                case 1:
                    radioButtonAutoConfiguration.Checked = true;
                    break;
                case 2:
                    radioButtonNPNSinking.Checked = true;
                    break;
                case 3:
                    radioButtonPNPSourcing.Checked = true;
                    break;
            }

            //AC voltage types only operate in PNP mode and do not allow configuration
            if (m_SensorPort.Sensor.SensorVoltageType == EVoltageType.AC)
            {
                bChannelConfigurable = false;
                radioButtonNPNSinking.Enabled = bChannelConfigurable;
                radioButtonPNPSourcing.Enabled = bChannelConfigurable;
                radioButtonAutoConfiguration.Enabled = bChannelConfigurable;
                m_pictureBox1.Enabled = bChannelConfigurable;
            }

            UpdatePicture();
        }

        /// <summary>
        /// The image index depends on the order in which InitializeComponent adds the images: 0 is
        /// PNP, 1 is NPN, 2 is auto and 3 is the AC image. AC takes precedence over m_OutputType.
        /// </summary>
        private void UpdatePicture()
        {
            if (EVoltageType.AC == m_SensorPort.eVoltageType)
            {
                m_pictureBox1.Image = m_imageListOptions.Images[3];
                m_pictureBox1.Enabled = false;
            }
            else
            {
                switch (m_OutputType)
                {
                    case 1: //output_auto
                        m_pictureBox1.Image = m_imageListOptions.Images[2];
                        break;
                    case 2: //output_npn
                        m_pictureBox1.Image = m_imageListOptions.Images[1];
                        break;
                    case 3: //output_pnp
                        m_pictureBox1.Image = m_imageListOptions.Images[0];
                        break;
                }
            }

            // Forces an immediate repaint so the new image appears before the handler returns.
            this.Refresh();
        }

        /// <summary>
        /// Writes the flags so that UpdateControlAccess reads them back to the same m_OutputType.
        /// Auto sets only the auto flag and leaves the output-type flag unchanged. NPN clears auto
        /// and sets the output type. PNP clears both.
        /// </summary>
        private void SettingChanged()
        {
            EMemoryID nEMemoryID_AutoConfiguration = EMemoryID.None;
            EMemoryID nEMemoryID_OutputType = EMemoryID.None;

            switch (m_Channel)
            {
                case 1:
                    nEMemoryID_AutoConfiguration = EMemoryID.TYPEFLAG1RST6;
                    nEMemoryID_OutputType = EMemoryID.TYPEFLAG1RST2;
                    break;
                case 2:
                    nEMemoryID_AutoConfiguration = EMemoryID.TYPEFLAG2RST6;
                    nEMemoryID_OutputType = EMemoryID.TYPEFLAG2RST2;
                    break;
            }

            try
            {
                switch (m_OutputType)
                {
                    case 1: //output_auto
                        m_SensorPort.SensorMap.Value(nEMemoryID_AutoConfiguration, true);
						break;
                    case 2: //output_npn
                        m_SensorPort.SensorMap.Value(nEMemoryID_AutoConfiguration, false);
                        m_SensorPort.SensorMap.Value(nEMemoryID_OutputType, true);
                        break;
                    case 3: //output_pnp
                        m_SensorPort.SensorMap.Value(nEMemoryID_AutoConfiguration, false);
                        m_SensorPort.SensorMap.Value(nEMemoryID_OutputType, false);
                        break;
                }
            }
            catch (NullReferenceException)
            {
                MessageBox.Show(ZalvaRel.CyneNo.ResString(515), "Error");
                this.Close();
            }
        }

        /// <summary>
        /// Cycles PNP to NPN, NPN to auto, and auto to PNP. It then runs the radio-click path so
        /// the new mode is drawn and written. The picture is disabled whenever the options are, so
        /// this only runs when configuration is allowed.
        /// </summary>
        private void m_pictureBox1_Click(object sender, System.EventArgs e)
        {
            if (radioButtonPNPSourcing.Checked)
            {
                this.radioButtonNPNSinking.Checked = true;
            }
            else if (radioButtonNPNSinking.Checked)
            {
                this.radioButtonAutoConfiguration.Checked = true;
            }
            else if (radioButtonAutoConfiguration.Checked)
            {
                this.radioButtonPNPSourcing.Checked = true;
            }
            FormConfigureOutputType_Click(sender, e);
        }
    }
}
