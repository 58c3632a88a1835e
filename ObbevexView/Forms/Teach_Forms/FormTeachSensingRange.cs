/*
 * A step-by-step WinForms dialog that teaches a sensor's operate point, with the current step held
 * in a hidden NumericUpDown (steps 1 to 3). Button clicks, sensor status events and a failed step
 * 2 never change the step directly; they store a pending increment in m_IncValue. A one-second
 * timer adds that increment to the step and calls processNextStep, which sets up the controls for
 * the new step. Step 2 asks the sensor port to set the operate point on the selected channel. The
 * form subscribes to the port's status event on load and unsubscribes when closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using BralaVex;
using ZalvaRel;


namespace iObbevex_Programmer.Forms.Teach_Forms
{
	class FormTeachSensingRange : System.Windows.Forms.Form
	{
		#region Delegates
		/// <summary>
		/// Matches SensorPortStatusChange so BeginInvoke can re-run it on the UI thread.
		/// </summary>
		private delegate void SensorPortStatusChangeDelegate(BriroMexPort.SensorPort sensorPort);
		#endregion

		#region Fields
		private BriroMexPort.SensorPort	m_SensorPort;

		private System.Windows.Forms.NumericUpDown numericUpDownTeachStep;

		private System.Windows.Forms.Label m_labelObjectText;

		private System.Windows.Forms.Label m_labelStep;

		private System.Windows.Forms.Button buttonNext;

		/// <summary>
		/// Pending step move of -1, 0 or 1; if several are set within one tick, the last one wins.
		/// </summary>
		private short	m_IncValue = 0;

		private System.Windows.Forms.Panel panelChannel;

		private System.Windows.Forms.Label label4;

		private System.Windows.Forms.RadioButton radioButtonChannel1;

		private System.Windows.Forms.RadioButton radioButtonChannel2;

		/// <summary>
		/// Channel passed to SetOperatePoint in step 2, kept current by the radio button handler.
		/// </summary>
		private short m_Channel = 1;

		private System.Windows.Forms.PictureBox	pictureBoxOperatePoint;

		private System.Windows.Forms.ImageList imageListOperatePoint;

		private System.Windows.Forms.Timer timerUpdates;

		private System.Windows.Forms.Button buttonOK;

		private System.Windows.Forms.Button buttonBack;
		#endregion Fields

		#region Constructors
		public FormTeachSensingRange(BriroMexPort.SensorPort sp)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.m_SensorPort		= sp;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
		#endregion Constructors

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTeachSensingRange));
			this.numericUpDownTeachStep = new System.Windows.Forms.NumericUpDown();
			this.m_labelObjectText = new System.Windows.Forms.Label();
			this.m_labelStep = new System.Windows.Forms.Label();
			this.buttonNext = new System.Windows.Forms.Button();
			this.buttonBack = new System.Windows.Forms.Button();
			this.panelChannel = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.radioButtonChannel1 = new System.Windows.Forms.RadioButton();
			this.radioButtonChannel2 = new System.Windows.Forms.RadioButton();
			this.pictureBoxOperatePoint = new System.Windows.Forms.PictureBox();
			this.imageListOperatePoint = new System.Windows.Forms.ImageList();
			this.timerUpdates = new System.Windows.Forms.Timer();
			this.buttonOK = new System.Windows.Forms.Button();
			this.panelChannel.SuspendLayout();
			this.SuspendLayout();
			// 
			// numericUpDownTeachStep
			// 
			this.numericUpDownTeachStep.Location = new System.Drawing.Point(232, 0);
			this.numericUpDownTeachStep.Name = "numericUpDownTeachStep";
			this.numericUpDownTeachStep.Size = new System.Drawing.Size(8, 22);
			this.numericUpDownTeachStep.TabIndex = 4;
			this.numericUpDownTeachStep.Visible = false;
			// 
			// m_labelObjectText
			// 
			this.m_labelObjectText.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.m_labelObjectText.Location = new System.Drawing.Point(8, 24);
			this.m_labelObjectText.Name = "m_labelObjectText";
			this.m_labelObjectText.Size = new System.Drawing.Size(122, 209);
			// 
			// m_labelStep
			// 
			this.m_labelStep.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.m_labelStep.Location = new System.Drawing.Point(16, 2);
			this.m_labelStep.Name = "m_labelStep";
			this.m_labelStep.Size = new System.Drawing.Size(100, 20);
			// 
			// buttonNext
			// 
			this.buttonNext.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.buttonNext.Location = new System.Drawing.Point(128, 240);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(72, 20);
			this.buttonNext.TabIndex = 8;
			this.buttonNext.Text = "Next";
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// buttonBack
			// 
			this.buttonBack.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.buttonBack.Location = new System.Drawing.Point(32, 240);
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.Size = new System.Drawing.Size(72, 20);
			this.buttonBack.TabIndex = 9;
			this.buttonBack.Text = "Back";
			this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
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
			// pictureBoxOperatePoint
			// 
			this.pictureBoxOperatePoint.Location = new System.Drawing.Point(136, 40);
			this.pictureBoxOperatePoint.Name = "pictureBoxOperatePoint";
			this.pictureBoxOperatePoint.Size = new System.Drawing.Size(94, 80);
			this.pictureBoxOperatePoint.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxOperatePoint.Visible = false;
			// 
			// imageListOperatePoint
			// 
			this.imageListOperatePoint.ImageSize = new System.Drawing.Size(94, 80);
			// 
			// imageListOperatePoint.Images
			// 
			this.imageListOperatePoint.Images.Clear();
			this.imageListOperatePoint.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
			this.imageListOperatePoint.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
			// 
			// timerUpdates
			// 
			this.timerUpdates.Enabled = true;
			this.timerUpdates.Interval = 1000;
			this.timerUpdates.Tick += new System.EventHandler(this.timerUpdates_Tick);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(88, 240);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(72, 20);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.Visible = false;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// FormTeachSensingRange
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.pictureBoxOperatePoint);
			this.Controls.Add(this.panelChannel);
			this.Controls.Add(this.numericUpDownTeachStep);
			this.Controls.Add(this.m_labelObjectText);
			this.Controls.Add(this.m_labelStep);
			this.Controls.Add(this.buttonNext);
			this.Controls.Add(this.buttonBack);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormTeachSensingRange";
			this.Text = "Sensing Range";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormTeachSensingRange_Closing);
			this.Load += new System.EventHandler(this.FormTeachSensingRange_Load);
			this.panelChannel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Methods
		private void FormTeachSensingRange_Load(object sender, System.EventArgs e)
		{
			// With Maximum 3, the step label reads "step N of 2" for steps 1 and 2, and is blank
			// on the final step 3.
			this.numericUpDownTeachStep.Maximum = 3;
			this.numericUpDownTeachStep.Value = 1;

			this.m_SensorPort.SensorPortStatusChange += new BriroMexPort.SensorPort.SensorPortStatusChangeEventHandler(SensorPortStatusChange);

			string rawValue = m_SensorPort.SensorMap.RawValue(EMemoryID.PRGMATRIX18);
			// An empty raw value counts as false, because Convert.ToBoolean would throw on an
			// empty string.
			bool multipleChannels = (rawValue.Length > 0 ? Convert.ToBoolean(rawValue) : false);
			this.panelChannel.Visible    = multipleChannels;
			this.panelChannel.Enabled    = multipleChannels;
			rawValue = m_SensorPort.SensorMap.RawValue(EMemoryID.PRGMATRIX26);
			bool channel1 = (rawValue.Length > 0 ? Convert.ToBoolean(rawValue) : false);
			rawValue = m_SensorPort.SensorMap.RawValue(EMemoryID.PRGMATRIX27);
			bool channel2 = (rawValue.Length > 0 ? Convert.ToBoolean(rawValue) : false);
			// A channel button is enabled only when multiple channels are on and that channel's
			// own flag is set.
			this.radioButtonChannel1.Enabled = ((multipleChannels) ? channel1 : false);
			this.radioButtonChannel2.Enabled = ((multipleChannels) ? channel2 : false);
			// Checking channel 1 fires the CheckedChanged handler, which keeps m_Channel at 1.
			this.radioButtonChannel1.Checked = true;

			this.processNextStep();

		}

		private void FormTeachSensingRange_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Removing a freshly built delegate works because delegate equality compares target
			// and method.
			this.m_SensorPort.SensorPortStatusChange -= new BriroMexPort.SensorPort.SensorPortStatusChangeEventHandler(SensorPortStatusChange);
		}

		///<summary> 
		///Handles sensor port status changes for the current teach step 
		///<param name="sensorPort">The sensor port whose status changed</param> 
		///<returns>void</returns> 
		///</summary> 
		protected void SensorPortStatusChange(BriroMexPort.SensorPort sensorPort) 
		{ 
			// The port may raise this event off the UI thread; BeginInvoke queues the same call on
			// the UI thread and returns at once.
			if (this.InvokeRequired)
			{ 
				this.BeginInvoke(new SensorPortStatusChangeDelegate(SensorPortStatusChange), new object[] { sensorPort }); 
			} 
			else
				switch(Convert.ToInt16(this.numericUpDownTeachStep.Value))
				{ 
					// In steps 1 and 3, Next is usable only while the sensor is linked.
					case 1:
						this.buttonNext.Enabled = sensorPort.IsSensorLinked;
						break;
					// In step 2, a lost link queues a move to step 3 on the next tick.
					case 2:
						if (!sensorPort.IsSensorLinked)
						{
							m_IncValue		= 1;
						}
						break;
					case 3:
						this.buttonNext.Enabled = sensorPort.IsSensorLinked;
						break;
					case 4:
						if (!sensorPort.IsSensorLinked)
						{
							m_IncValue		= 1;
						}
						
						break;
						
				}
		} 

		private void buttonBack_Click(object sender, System.EventArgs e)
		{
			// The step changes on the next timer tick, not here.
			m_IncValue	= -1;
			
		}

		private void buttonNext_Click(object sender, System.EventArgs e)
		{
			m_IncValue = 1;
        }

		private void processNextStep()
		{
			if (this.numericUpDownTeachStep.Value != this.numericUpDownTeachStep.Maximum)
				m_labelStep.Text = string.Format(CyneNo.ResString(148), this.numericUpDownTeachStep.Value, (this.numericUpDownTeachStep.Maximum - 1));
			else
				m_labelStep.Text = "";

			switch (Convert.ToInt16(this.numericUpDownTeachStep.Value))
			{
				case 1:
					this.buttonBack.Visible					= false;
					this.buttonNext.Visible					= true;
					this.panelChannel.Enabled				= true;
					this.m_labelObjectText.Text				= CyneNo.ResString(191);
					this.pictureBoxOperatePoint.Image		= imageListOperatePoint.Images[0];
					this.pictureBoxOperatePoint.Visible		= true;
					this.buttonBack.Enabled					= false;
					// Guards the first page against a form built with a null port.
					this.buttonNext.Enabled					= ((m_SensorPort == null) ? false : m_SensorPort.IsSensorLinked);
					this.Refresh();
					break;
				
				case 2:
					this.TeachMode(true);
					this.panelChannel.Enabled				= false;
					this.buttonNext.Visible					= false;
					this.buttonBack.Visible					= false;
					this.Refresh();
					// On failure, the -1 set below sends the wizard from step 2 back to step 1 on
					// the next tick, which rebuilds the first page.
					if(this.m_SensorPort.SetOperatePoint(this.m_Channel, true))
					{
						RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPAttention);
						this.m_labelObjectText.Text = CyneNo.ResString(192);
						this.pictureBoxOperatePoint.Image = FormTeach.g_imageListRP1.Images[1];
						this.Refresh();
					}
					else
					{
						MessageBox.Show("Failed to set operate point. Please try again!");
						this.m_IncValue = -1;
					}
					break;
				
				// Final page: Back and Next are hidden, and only OK, which closes the form,
				// remains.
				case 3:
					RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPAttention);
					this.m_labelObjectText.Text				= CyneNo.ResString(161);
					
					this.TeachMode(false);
					
					this.pictureBoxOperatePoint.Image		= imageListOperatePoint.Images[1];
					this.buttonBack.Enabled					= false;
					this.buttonNext.Enabled					= false;
					this.buttonNext.Visible					= false;
					this.buttonBack.Visible					= false;
					this.buttonOK.Visible					= true;
					this.Refresh();
					break;
				
			}
		}
		private void radioButtonChannel_CheckedChanged(object sender, System.EventArgs e)
		{
			// Starts from the current channel, so a call where neither button is checked leaves
			// m_Channel unchanged.
			short newChannel = this.m_Channel;
			if (radioButtonChannel1.Checked == true)
			{
				newChannel = 1;
			}
			else if (radioButtonChannel2.Checked == true)
			{
				newChannel = 2;
			}
			if (this.m_Channel != newChannel)
			{
				this.m_Channel = newChannel;
			}
		}
		private void	timerUpdates_Tick(object sender, System.EventArgs e)
		{
			// Skipping idle ticks stops the page from being rebuilt every second.
			if (this.m_IncValue != 0)
			{
				this.numericUpDownTeachStep.Value	+= this.m_IncValue;
				// Cleared before processNextStep because step 2 may set -1, which must survive
				// until the next tick.
				this.m_IncValue						= 0;
				processNextStep();
			}
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		internal void TeachMode(bool InTeachmode)
		{
		}
		#endregion
	}
}
