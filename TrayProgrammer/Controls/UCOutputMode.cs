/*
 * Lets the operator pick Normally Open or Normally Closed output for sensor channel 1 or 2, and
 * keeps that choice as a boolean flag in the sensor map. When the base raises ucAccess,
 * UpdateControlAccess reads the channel's availability entry to enable or disable the controls,
 * then loads the stored flag into the two radio buttons. Checking either button swaps the picture
 * and calls SettingChanged, which writes the flag back for the current channel. Clicking the
 * picture switches to the other mode. The base's ucConfigureComplete is passed on unchanged as
 * UserControlConfigureComplete.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using BriroMexPort;
using BralaVex;
using ZalvaRel;

namespace TrayProgrammer.Controls
{
	/// <summary>
	/// Summary description for UCOutputMode.
	/// </summary>
	internal class UCOutputMode : TrayProgrammer.Controls.ucBase
	{
		/// <summary>
		/// Carries the mType value that the base's ucConfigureComplete passes to
		/// UCOutputMode_ucConfigureComplete.
		/// </summary>
		public delegate void UserControlConfigureHandler(int mType);
		public event UserControlConfigureHandler UserControlConfigureComplete;

		#region UI Members
        private System.Windows.Forms.RadioButton m_radiobuttonOutputModeNC;
        private System.Windows.Forms.RadioButton m_radiobuttonOutputModeNO;
		private System.Windows.Forms.ToolTip m_toolTip1;
		private System.Windows.Forms.PictureBox m_pictureBox1;
		/// <summary>
		/// Image 0 is shown while Normally Open is checked, and image 1 while Normally Closed is
		/// checked.
		/// </summary>
		private System.Windows.Forms.ImageList m_imageListOptions;
        private System.ComponentModel.IContainer components;

		#endregion

		public UCOutputMode() : base()
		{
			// This call is required by the Windows.Forms Designer. 
			InitializeComponent();

			this.MaximumHeight = this.Height;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCOutputMode));
			this.m_pictureBox1 = new System.Windows.Forms.PictureBox();
			this.m_radiobuttonOutputModeNC = new System.Windows.Forms.RadioButton();
			this.m_radiobuttonOutputModeNO = new System.Windows.Forms.RadioButton();
			this.m_toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.m_imageListOptions = new System.Windows.Forms.ImageList(this.components);
			this.m_BasePanelData.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTeachStep)).BeginInit();
			this.groupBoxBase.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// m_BasePanelData
			// 
			this.m_BasePanelData.Controls.Add(this.m_pictureBox1);
			this.m_BasePanelData.Controls.Add(this.m_radiobuttonOutputModeNO);
			this.m_BasePanelData.Controls.Add(this.m_radiobuttonOutputModeNC);
			this.m_BasePanelData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_BasePanelData.Size = new System.Drawing.Size(296, 80);
			this.m_BasePanelData.Controls.SetChildIndex(this.groupBoxBase, 0);
			this.m_BasePanelData.Controls.SetChildIndex(this.m_radiobuttonOutputModeNC, 0);
			this.m_BasePanelData.Controls.SetChildIndex(this.m_radiobuttonOutputModeNO, 0);
			this.m_BasePanelData.Controls.SetChildIndex(this.m_pictureBox1, 0);
			// 
			// UCChannel1
			// 
			this.UCChannel1.BackColor = System.Drawing.SystemColors.Control;
			this.UCChannel1.Location = new System.Drawing.Point(246, 8);
			this.UCChannel1.Size = new System.Drawing.Size(46, 22);
			// 
			// groupBoxBase
			// 
			this.groupBoxBase.Size = new System.Drawing.Size(296, 80);
			this.groupBoxBase.Text = "Step 3: Modify Output Mode";
			// 
			// m_pictureBox1
			// 
			this.m_pictureBox1.BackColor = System.Drawing.SystemColors.Control;
			this.m_pictureBox1.Location = new System.Drawing.Point(144, 40);
			this.m_pictureBox1.Name = "m_pictureBox1";
			this.m_pictureBox1.Size = new System.Drawing.Size(129, 32);
			this.m_pictureBox1.TabIndex = 0;
			this.m_pictureBox1.TabStop = false;
			this.m_pictureBox1.Click += new System.EventHandler(this.m_pictureBox1_Click);
			// 
			// m_radiobuttonOutputModeNC
			// 
			this.m_radiobuttonOutputModeNC.BackColor = System.Drawing.SystemColors.Control;
			this.m_radiobuttonOutputModeNC.Location = new System.Drawing.Point(16, 48);
			this.m_radiobuttonOutputModeNC.Name = "m_radiobuttonOutputModeNC";
			this.m_radiobuttonOutputModeNC.Size = new System.Drawing.Size(112, 24);
			this.m_radiobuttonOutputModeNC.TabIndex = 3;
			this.m_radiobuttonOutputModeNC.Text = "Normally Closed";
			this.m_toolTip1.SetToolTip(this.m_radiobuttonOutputModeNC, "Sensor output is Normally Closed");
			this.m_radiobuttonOutputModeNC.UseVisualStyleBackColor = false;
			this.m_radiobuttonOutputModeNC.CheckedChanged += new System.EventHandler(this.radiobuttonOutputModeNC_CheckedChanged);
			// 
			// m_radiobuttonOutputModeNO
			// 
			this.m_radiobuttonOutputModeNO.BackColor = System.Drawing.SystemColors.Control;
			this.m_radiobuttonOutputModeNO.Location = new System.Drawing.Point(16, 24);
			this.m_radiobuttonOutputModeNO.Name = "m_radiobuttonOutputModeNO";
			this.m_radiobuttonOutputModeNO.Size = new System.Drawing.Size(104, 15);
			this.m_radiobuttonOutputModeNO.TabIndex = 2;
			this.m_radiobuttonOutputModeNO.Text = "Normally Open";
			this.m_toolTip1.SetToolTip(this.m_radiobuttonOutputModeNO, "Sensor output is Normally Open");
			this.m_radiobuttonOutputModeNO.UseVisualStyleBackColor = false;
			this.m_radiobuttonOutputModeNO.CheckedChanged += new System.EventHandler(this.radiobuttonOutputModeNO_CheckedChanged);
			// 
			// m_imageListOptions
			// 
			this.m_imageListOptions.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageListOptions.ImageStream")));
			this.m_imageListOptions.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(208)), ((System.Byte)(200)));
			this.m_imageListOptions.Images.SetKeyName(0, "");
			this.m_imageListOptions.Images.SetKeyName(1, "");
			// 
			// UCOutputMode
			// 
			this.Name = "UCOutputMode";
			this.Size = new System.Drawing.Size(296, 80);
			this.ucConfigureComplete += new TrayProgrammer.Controls.ucBase.ucConfigureHandler(this.UCOutputMode_ucConfigureComplete);
			this.ucAccess += new TrayProgrammer.Controls.ucBase.ucAccessHandler(this.UpdateControlAccess);
			this.m_BasePanelData.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTeachStep)).EndInit();
			this.groupBoxBase.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void UpdateControlAccess()
		{
			// OMID is the entry that enables the controls, and TFID holds the stored output mode.
			BralaVex.EMemoryID OMID = EMemoryID.None;
			BralaVex.EMemoryID TFID = EMemoryID.None;

			// Channels 1 and 2 each have their own availability entry and mode entry; any other
			// channel trips the assert and goes on with None.
			switch (Channel)
			{
				case 1 :
					OMID = EMemoryID.PRGMATRIX12;
					TFID = EMemoryID.TYPEFLAG1RST0;
					break;
				case 2 :
					OMID = EMemoryID.PRGMATRIX13;
					TFID = EMemoryID.TYPEFLAG2RST0;
					break;
				default :
					System.Diagnostics.Trace.Assert(false, "Error", "Unknown value!" + Channel.ToString());
					break;
			}

			// For an unknown channel, OMID is still None here, so the lookup uses None.
			string sAvail = m_SensorPort.SensorMap.RawValue(OMID);		
			// An empty raw value counts as unavailable; any other value must read "True" or
			// "False", or Convert.ToBoolean throws.
			bool status = sAvail.Length > 0 ? Convert.ToBoolean(sAvail) : false;
			this.m_radiobuttonOutputModeNO.Enabled = status;
			this.m_radiobuttonOutputModeNC.Enabled = status;
			this.m_pictureBox1.Enabled = status;
			// Sets the base's ControlEnabled to the same availability that drives the individual
			// controls.
			this.ControlEnabled = status;

			// Reads both channels' availability, whichever channel is current, so the selector can
			// enable each one separately.
			if (this.UCChannel1.Visible == true)
			{
				sAvail = m_SensorPort.SensorMap.RawValue(EMemoryID.PRGMATRIX12);
				status = sAvail.Length > 0 ? Convert.ToBoolean(sAvail) : false;
				this.UCChannel1.Channel1Enabled = status;
				sAvail = m_SensorPort.SensorMap.RawValue(EMemoryID.PRGMATRIX13);
				status = sAvail.Length > 0 ? Convert.ToBoolean(sAvail) : false;
				this.UCChannel1.Channel2Enabled = status;
			}

			// Reads the mode from the same TYPEFLAG entry that SettingChanged writes, so a read
			// and a write for one channel use one entry.
			string raw = m_SensorPort.SensorMap.RawValue(TFID);
			// Setting Checked fires CheckedChanged, which writes the mode back into the sensor
			// map.
			if (raw.Length > 0)
			{
				// An empty raw value leaves both buttons as they were.
				this.OutputMode = Convert.ToBoolean(raw);
			}
        }

		/// <summary>
		/// A switch unchecks one button and checks the other, so both handlers run. Both write the
		/// same OutputMode value.
		/// </summary>
		private void radiobuttonOutputModeNO_CheckedChanged(object sender, System.EventArgs e)
		{
			this.m_pictureBox1.Image = this.m_imageListOptions.Images[0];
			SettingChanged();
		}

		private void radiobuttonOutputModeNC_CheckedChanged(object sender, System.EventArgs e)
		{
			// Image index 1 pairs with Normally Closed, as index 0 pairs with Normally Open.
			this.m_pictureBox1.Image = this.m_imageListOptions.Images[1];
			SettingChanged();
		}

		private void SettingChanged()
		{
			// The switch maps channel 1 to TYPEFLAG1RST0 and channel 2 to TYPEFLAG2RST0, the
			// entries UpdateControlAccess reads back.
			EMemoryID OMID = EMemoryID.None;

			switch (Channel)
			{
				case 1 :
					OMID = EMemoryID.TYPEFLAG1RST0;
					break;
				case 2 :
					OMID = EMemoryID.TYPEFLAG2RST0;
					break;
				default :
					System.Diagnostics.Trace.Assert(false, "Error", "Unknown value!" + Channel.ToString());
					break;
			}

			// Stores true for Normally Open and false for Normally Closed.
			m_SensorPort.SensorMap.Value(OMID, OutputMode);
		}

		private void UCOutputMode_ucConfigureComplete ( int mType )
		{
			// The event is raised without a null check, so a subscriber must be attached before
			// the base raises ucConfigureComplete.
			UserControlConfigureComplete ( mType );
		}

		private void m_pictureBox1_Click(object sender, System.EventArgs e)
		{
			// PerformClick checks the other button, so both CheckedChanged handlers run and the
			// new mode is written to the sensor map.
			if (this.m_radiobuttonOutputModeNC.Checked == true)
			{
				this.m_radiobuttonOutputModeNO.PerformClick();
			}
			else
			{
				this.m_radiobuttonOutputModeNC.PerformClick();
			}
		}

		public string[] SettingsDescription
		{
			get
			{
				// Always returns exactly one entry, and Normally Closed is reported whenever NO is
				// not checked.
				string[] settings = new string[] {""};

				if (this.m_radiobuttonOutputModeNO.Checked == true)
				{
					settings[0] = "Normally Open";
				}
				else
				{
					settings[0] = "Normally Closed";
				}

				return settings;
			}
		}

		private bool OutputMode
		{
			// True means Normally Open, and this is the value SettingChanged stores.
			get{return this.m_radiobuttonOutputModeNO.Checked;}
			set
			{
				if (value == true)
				{
					this.m_radiobuttonOutputModeNO.Checked = true;
				}
				else
				{
					this.m_radiobuttonOutputModeNO.Checked = false;
				}
				// Keeps exactly one button checked, even when value is false and NO was simply
				// cleared.
				this.m_radiobuttonOutputModeNC.Checked = !this.m_radiobuttonOutputModeNO.Checked;
			}
		}
	}
}
