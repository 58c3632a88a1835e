/*
 * Lets the user set, per channel, whether an output is normally open or normally closed, reading
 * and writing the values through the sensor port's map. On load, flags in the map decide whether
 * the channel selector is shown and which channel buttons are enabled. For the selected channel,
 * UpdateControlAccess enables or disables the mode controls and loads the stored mode into the
 * radio buttons. A user click on either mode button or on the picture writes the new mode back at
 * once through SettingChanged. The form closes as soon as it loses focus.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using BriroMexPort;

namespace iObbevex_Programmer.Forms.Configure_Forms
{
	/// <summary>
	/// Lets the user choose the output mode (normally open / normally closed) per channel.
	/// </summary>
	internal class FormConfigureOutputMode : System.Windows.Forms.Form
	{
		/// <summary>
		/// Supplied by the caller; every read and write in this form goes through its SensorMap.
		/// </summary>
		private BriroMexPort.SensorPort m_SensorPort;

		/// <summary>
		/// Image 0 is shown for normally open and image 1 for normally closed (see UpdatePicture).
		/// </summary>
		private ImageList m_imageListOptions;
		private System.Windows.Forms.RadioButton m_radiobuttonOutputModeNO;
		private System.Windows.Forms.RadioButton m_radiobuttonOutputModeNC;
		private Panel panelChannel;
		private Label label4;
		private RadioButton radioButtonChannel1;
		private RadioButton radioButtonChannel2;
		private PictureBox m_pictureBox1;
		/// <summary>
		/// Selected channel, 1 or 2; starts at 1 and picks which memory IDs UpdateControlAccess and
		/// SettingChanged use.
		/// </summary>
		private short m_Channel = 1;

		internal FormConfigureOutputMode(
			BriroMexPort.SensorPort sp)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_SensorPort = sp;
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormConfigureOutputMode));
			this.m_radiobuttonOutputModeNO = new System.Windows.Forms.RadioButton();
			this.m_radiobuttonOutputModeNC = new System.Windows.Forms.RadioButton();
			this.m_pictureBox1 = new System.Windows.Forms.PictureBox();
			this.m_imageListOptions = new System.Windows.Forms.ImageList();
			this.panelChannel = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.radioButtonChannel1 = new System.Windows.Forms.RadioButton();
			this.radioButtonChannel2 = new System.Windows.Forms.RadioButton();
			this.panelChannel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_radiobuttonOutputModeNO
			// 
			this.m_radiobuttonOutputModeNO.Checked = true;
			this.m_radiobuttonOutputModeNO.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.m_radiobuttonOutputModeNO.Location = new System.Drawing.Point(8, 88);
			this.m_radiobuttonOutputModeNO.Name = "m_radiobuttonOutputModeNO";
			this.m_radiobuttonOutputModeNO.Size = new System.Drawing.Size(112, 20);
			this.m_radiobuttonOutputModeNO.TabIndex = 3;
			this.m_radiobuttonOutputModeNO.Text = "Normally Open";
			this.m_radiobuttonOutputModeNO.Click += new System.EventHandler(this.radioButtonNormallyOpen_Click);
			// 
			// m_radiobuttonOutputModeNC
			// 
			this.m_radiobuttonOutputModeNC.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.m_radiobuttonOutputModeNC.Location = new System.Drawing.Point(8, 112);
			this.m_radiobuttonOutputModeNC.Name = "m_radiobuttonOutputModeNC";
			this.m_radiobuttonOutputModeNC.Size = new System.Drawing.Size(112, 20);
			this.m_radiobuttonOutputModeNC.TabIndex = 2;
			this.m_radiobuttonOutputModeNC.Text = "Normally Closed";
			this.m_radiobuttonOutputModeNC.Click += new System.EventHandler(this.radioButtonNormallyOpen_Click);
			// 
			// m_pictureBox1
			// 
			this.m_pictureBox1.Location = new System.Drawing.Point(120, 80);
			this.m_pictureBox1.Name = "m_pictureBox1";
			this.m_pictureBox1.Size = new System.Drawing.Size(112, 72);
			// 
			// m_imageListOptions
			// 
			this.m_imageListOptions.ImageSize = new System.Drawing.Size(125, 72);
			this.m_imageListOptions.Images.Clear();
			this.m_imageListOptions.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
			this.m_imageListOptions.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
			// 
			// panelChannel
			// 
			this.panelChannel.BackColor = System.Drawing.Color.LightSkyBlue;
			this.panelChannel.Controls.Add(this.label4);
			this.panelChannel.Controls.Add(this.radioButtonChannel1);
			this.panelChannel.Controls.Add(this.radioButtonChannel2);
			this.panelChannel.Location = new System.Drawing.Point(117, 0);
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
			// FormConfigureOutputMode
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.LightSkyBlue;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.Controls.Add(this.panelChannel);
			this.Controls.Add(this.m_pictureBox1);
			this.Controls.Add(this.m_radiobuttonOutputModeNC);
			this.Controls.Add(this.m_radiobuttonOutputModeNO);
			this.MinimizeBox = false;
			this.Name = "FormConfigureOutputMode";
			this.Text = "Output Mode";
			this.Deactivate += new System.EventHandler(this.FormConfigureOutputMode_Deactivate);
			this.Load += new System.EventHandler(this.FormConfigureOutputMode_Load);
			this.panelChannel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Wired to the Click of both mode buttons and reused by the picture click. Setting Checked
		/// from code does not raise Click, so loading a stored mode never writes it back.
		/// </summary>
		private void radioButtonNormallyOpen_Click(object sender, System.EventArgs e)
		{
			UpdatePicture();
			
			SettingChanged();
		}

		private void FormConfigureOutputMode_Load(object sender, System.EventArgs e)
		{
			try
			{
				string sTemp;

				// An empty raw value counts as false. Any other text goes to Convert.ToBoolean,
				// which throws unless it is True or False; the catch below then closes the form.
				sTemp = this.m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.PRGMATRIX18);
				bool enableChannel = sTemp.Length > 0? Convert.ToBoolean(sTemp) : false;

                panelChannel.Visible = enableChannel;

				sTemp = this.m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.PRGMATRIX26);
				bool bC1 = sTemp.Length > 0? Convert.ToBoolean(sTemp) : false;
				
				sTemp = this.m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.PRGMATRIX27);
				bool bC2 = sTemp.Length > 0? Convert.ToBoolean(sTemp) : false;

                //
                // Enable/Disable control...
                //

                radioButtonChannel1.Enabled = enableChannel ? bC1 : false;
                radioButtonChannel2.Enabled = enableChannel ? bC2 : false;

                // m_Channel is already 1, so the CheckedChanged this raises finds no change and
                // refreshes nothing; that is why UpdateControlAccess and UpdatePicture are called
                // explicitly below.
                radioButtonChannel1.Checked = true; // Default
                

				this.m_pictureBox1.Click += new EventHandler(m_pictureBox1_Click);

				UpdateControlAccess();

				UpdatePicture();
			}
			catch
			{
				// Any failure while reading the map closes the form instead of showing it half set
				// up.
				this.Close();
			}
		}

		private void FormConfigureOutputMode_Deactivate(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Handles both channel buttons, so one user change can raise it more than once. The
		/// comparison with m_Channel makes the refresh run only when the channel really changes. If
		/// neither button is checked, the current channel is kept.
		/// </summary>
		private void radioButtonChannel_CheckedChanged(object sender, EventArgs e)
		{
			short channel = m_Channel;
			if (radioButtonChannel1.Checked)
				channel = 1;
			else if (radioButtonChannel2.Checked)
				channel = 2;
			
			if (m_Channel != channel)
			{
				m_Channel = channel;
				UpdateControlAccess();
				UpdatePicture();
			}
		}

        /// <summary>
        /// Writes the output mode of the current channel to <see cref="BralaVex.EMemoryID.TYPEFLAG1RST0"/> or <see cref="BralaVex.EMemoryID.TYPEFLAG2RST0"/> 
        /// </summary>
		private void SettingChanged()
		{
			// A channel other than 1 or 2 leaves EID as None.
			BralaVex.EMemoryID EID = BralaVex.EMemoryID.None;
			switch (m_Channel)
			{
				case 1:
					EID = BralaVex.EMemoryID.TYPEFLAG1RST0;
					break;

				case 2:
					EID = BralaVex.EMemoryID.TYPEFLAG2RST0;
					break;
			}

			try
			{
				// Stores true for normally open and false for normally closed, taken from
				// OutputMode.
				this.m_SensorPort.SensorMap.Value(EID,this.OutputMode );
			}
			catch(System.NullReferenceException)
			{
				// Only a NullReferenceException is caught here; it shows a message from the
				// resource table and closes the form.
				MessageBox.Show(ZalvaRel.CyneNo.ResString(515),"Error");

				this.Close();
			}
		}

		private void UpdatePicture()
		{
			if (this.m_radiobuttonOutputModeNO.Checked)
				this.m_pictureBox1.Image = this.m_imageListOptions.Images[0];
			else
				this.m_pictureBox1.Image = this.m_imageListOptions.Images[1];
		}

		private void UpdateControlAccess()
		{
			BralaVex.EMemoryID EID = BralaVex.EMemoryID.None;
			BralaVex.EMemoryID EIDMode = BralaVex.EMemoryID.None;
			switch (m_Channel)
			{
				case 1:
					EID = BralaVex.EMemoryID.PRGMATRIX12;
					EIDMode = BralaVex.EMemoryID.TYPEFLAG1RST0;
					break;

				case 2:
					EID = BralaVex.EMemoryID.PRGMATRIX13;
					EIDMode = BralaVex.EMemoryID.TYPEFLAG2RST0;
					break;
			}

			// Enable flag PRGMATRIX12 or PRGMATRIX13; empty counts as false. While disabled, the
			// picture can't be clicked either.
			string sRaw = this.m_SensorPort.SensorMap.RawValue(EID);
			bool bEnable = sRaw.Length > 0? Convert.ToBoolean(sRaw) : false;
			m_radiobuttonOutputModeNO.Enabled = bEnable;
			m_radiobuttonOutputModeNC.Enabled = bEnable;
			m_pictureBox1.Enabled = bEnable;

			sRaw = this.m_SensorPort.SensorMap.RawValue(EIDMode);
			// Unlike the enable flag, this value is not defaulted when empty, so it must read True
			// or False or Convert.ToBoolean throws.
			this.OutputMode = Convert.ToBoolean(sRaw);
		}

		/// <summary>
		/// True means normally open. The setter sets both buttons explicitly so they always stay
		/// opposite.
		/// </summary>
		private bool OutputMode
		{
			get
			{
				return this.m_radiobuttonOutputModeNO.Checked;
			}
			set
			{
				if (value)
					this.m_radiobuttonOutputModeNO.Checked = true;
				else
					this.m_radiobuttonOutputModeNO.Checked = false;

				this.m_radiobuttonOutputModeNC.Checked = !this.m_radiobuttonOutputModeNO.Checked;
			}
		}

		/// <summary>
		/// Toggles the mode and then runs the radio-button click path, so the image refreshes and
		/// the new mode is written.
		/// </summary>
		private void m_pictureBox1_Click(object sender, System.EventArgs e)
		{
			if (this.m_radiobuttonOutputModeNO.Checked)
				this.m_radiobuttonOutputModeNC.Checked = true;
			else
				this.m_radiobuttonOutputModeNO.Checked = true;

			this.radioButtonNormallyOpen_Click(sender, e);
		}
	}
}
