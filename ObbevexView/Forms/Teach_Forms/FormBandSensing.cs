/*
 * Runs a five-step wizard on a sensor port that teaches a release point and then an operate point
 * for one chosen channel. Button clicks and sensor link-status events never change the step
 * directly: they write an offset into m_IncValue, and a one-second timer adds it to the hidden
 * step counter and calls processNextStep to set up the new step. Steps 2 and 4 call
 * SetReleasePoint and SetOperatePoint on the port, fall back one step on failure, and advance when
 * the port reports the sensor is no longer linked. The form subscribes to the port's status event
 * on Load and unsubscribes on Closing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Threading;

using BralaVex;
using BriroMexPort;

namespace iObbevex_Programmer.Forms.Teach_Forms
{
	/// <summary>
	/// Summary description for FormBandSensing.
	/// </summary>
	internal class FormBandSensing : System.Windows.Forms.Form
	{
		// The sensor port in use
		private SensorPort m_SensorPort;
		/// <summary>
		/// Channel passed to SetReleasePoint and SetOperatePoint; starts at 1 and is changed only
		/// by the channel radio buttons.
		/// </summary>
		private short m_Channel=1;

		// What to do next
		private short m_IncValue;

		// Teach steps
		private const short TEACH_STEP_BAND_DETECTION=1;
		private const short TEACH_STEP_RELEASE_POSITION=2;
		private const short TEACH_STEP_OPERATE_POSITION=3;
		private const short TEACH_STEP_FINISHED=4;
		/// <summary>
		/// Terminal step: Maximum is set to this value, and it is shown as the "configured" page
		/// with only OK visible.
		/// </summary>
		private const short TEACH_STEP_LAST=5;

		// Step increments
		private const short STEP_ONE=1;
		private const short STEP_TWO=2;

		#region Interface events

		/// <summary>
		/// Hidden control used only as the step counter; its Value drives every switch in the form.
		/// </summary>
		private System.Windows.Forms.NumericUpDown numericUpDownTeachStep;
		private System.Windows.Forms.Label m_labelObjectText;
		private System.Windows.Forms.Label m_labelStep;
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.Panel panelChannel;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.RadioButton radioButtonChannel1;
		private System.Windows.Forms.RadioButton radioButtonChannel2;
		private System.Windows.Forms.ImageList imageListOperatePoint;
		private System.Windows.Forms.PictureBox pictureBoxOperatePoint;
		private System.Windows.Forms.Timer timerUpdates;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonBack;

		#endregion

		internal FormBandSensing(SensorPort sp) : base()
		{
			InitializeComponent();
			m_SensorPort=sp;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBandSensing));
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
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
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
			this.m_labelObjectText.Location = new System.Drawing.Point(8, 24);
			this.m_labelObjectText.Name = "m_labelObjectText";
			this.m_labelObjectText.Size = new System.Drawing.Size(122, 209);
// 
// m_labelStep
// 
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
			this.pictureBoxOperatePoint.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxOperatePoint.Visible = false;
// 
// imageListOperatePoint
// 
			this.imageListOperatePoint.ImageSize = new System.Drawing.Size(94, 80);
			this.imageListOperatePoint.Images.Clear();
			this.imageListOperatePoint.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
			this.imageListOperatePoint.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
			this.imageListOperatePoint.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
// 
// timerUpdates
// 
			this.timerUpdates.Enabled = true;
			this.timerUpdates.Interval = 1000;
			this.timerUpdates.Tick += new System.EventHandler(this.timerUpdates_Tick);
// 
// label1
// 
			this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(16, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 20);
// 
// label2
// 
			this.label2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.label2.Location = new System.Drawing.Point(8, 144);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 64);
// 
// label3
// 
			this.label3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.label3.Location = new System.Drawing.Point(8, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 64);
// 
// buttonOK
// 
			this.buttonOK.Location = new System.Drawing.Point(80, 240);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(72, 20);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.Visible = false;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
// 
// FormBandSensing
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
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label3);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormBandSensing";
			this.Text = "Band Sensing";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormBandSensing_Closing);
			this.Load += new System.EventHandler(this.FormBandSensing_Load);
			this.panelChannel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void FormBandSensing_Load(object sender, System.EventArgs e)
		{
			// Maximum 5 makes the step label read "step n of 4", since processNextStep shows
			// Maximum-1 as the total.
			numericUpDownTeachStep.Maximum=5;
			numericUpDownTeachStep.Value=1;
			m_SensorPort.SensorPortStatusChange+=new SensorPort.SensorPortStatusChangeEventHandler(SensorPortStatusChange);

			string strText=m_SensorPort.SensorMap.RawValue(EMemoryID.PRGMATRIX18);
			// An empty raw value counts as false; any other value goes through Convert.ToBoolean,
			// which accepts only "True" or "False" in any case and throws otherwise.
			bool fDualChan=(strText.Length>0?Convert.ToBoolean(strText):false);
			panelChannel.Visible=fDualChan;
			panelChannel.Enabled=fDualChan;

			strText=m_SensorPort.SensorMap.RawValue(EMemoryID.PRGMATRIX26);
			bool fDualRelease=(strText.Length>0?Convert.ToBoolean(strText):false);
			strText=m_SensorPort.SensorMap.RawValue(EMemoryID.PRGMATRIX27);
			bool fDynamicSetMode=(strText.Length>0?Convert.ToBoolean(strText):false);

			// Channel selection is offered only when both dual-channel and dual-release flags are
			// set; otherwise m_Channel stays at 1.
			radioButtonChannel1.Enabled=(fDualChan?fDualRelease:false);
			radioButtonChannel2.Enabled=(fDualChan?fDualRelease:false);
			radioButtonChannel1.Checked=true;

			// Shows step 1 directly, without waiting for the timer.
			processNextStep();
		}

		private void FormBandSensing_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Removal works with a new delegate instance because delegates compare equal by target
			// and method.
			m_SensorPort.SensorPortStatusChange-=new SensorPort.SensorPortStatusChangeEventHandler(SensorPortStatusChange);
		}

		// Taken care of from within the thread-delegate
		// Define our delegate
		private delegate void SensorPortStatusChangeDelegate(SensorPort sensorPort);

		// SensorPortStatusChange event handler
		protected void SensorPortStatusChange(SensorPort sensorPort)
		{
			// The port may raise this event off the UI thread, so the call is reposted
			// asynchronously to the form's thread before touching controls.
			if (InvokeRequired)
			{
				SensorPortStatusChangeDelegate dSPSC=new SensorPortStatusChangeDelegate(SensorPortStatusChange);
				this.BeginInvoke(dSPSC,new object[]{sensorPort});
				return;
			}
			switch(Convert.ToInt16(numericUpDownTeachStep.Value))
			{
				case TEACH_STEP_BAND_DETECTION:
					buttonNext.Enabled=sensorPort.IsSensorLinked;
					break;
				case TEACH_STEP_RELEASE_POSITION:
					// After the release point is taught, the sensor dropping its link is the
					// signal to move on to the operate step.
					if(!sensorPort.IsSensorLinked)
					{
						m_IncValue=STEP_ONE;
					}
					break;
				case TEACH_STEP_OPERATE_POSITION:
					buttonNext.Enabled=sensorPort.IsSensorLinked;
					break;
				case TEACH_STEP_FINISHED:
					if(!sensorPort.IsSensorLinked)
					{
						m_IncValue=STEP_ONE;
					}
					break;
			}
		}

		private void buttonBack_Click(object sender, System.EventArgs e)
		{
			buttonBack.Enabled=false;
			switch(Convert.ToInt16(numericUpDownTeachStep.Value))
			{
				case TEACH_STEP_RELEASE_POSITION:
					m_IncValue=-STEP_ONE;
					break;
				case TEACH_STEP_OPERATE_POSITION:
					// Steps back two so the release step, which calls SetReleasePoint as soon as
					// it is entered, is skipped and the wizard lands on step 1.
					m_IncValue=-STEP_TWO;
					break;
				case TEACH_STEP_FINISHED:
					m_IncValue=-STEP_ONE;
					break;
			}
		}

		private void buttonNext_Click(object sender, System.EventArgs e)
		{
			// Disabled at once so a second click before the next tick cannot queue another
			// advance.
			buttonNext.Enabled=false;
			m_IncValue=STEP_ONE;
		}

		private void processNextStep()
		{
			// Example: at Value 3 with Maximum 5 the label reads step 3 of 4; at Value 5 it is
			// blank.
			if (numericUpDownTeachStep.Value != numericUpDownTeachStep.Maximum)
				m_labelStep.Text = String.Format(ZalvaRel.CyneNo.ResString(ZalvaRel.Strings.TEACH_WIZARD_STEPxOFxy), numericUpDownTeachStep.Value, numericUpDownTeachStep.Maximum-1);
			else
				m_labelStep.Text = "";
			switch(Convert.ToInt16(numericUpDownTeachStep.Value))
			{
				case TEACH_STEP_BAND_DETECTION:
					buttonBack.Visible=false;
					panelChannel.Enabled=true;
					buttonBack.Enabled=false;
					m_labelObjectText.Text=ZalvaRel.CyneNo.ResString(ZalvaRel.Strings.STRING_BAND_SENSING_IO_CONNECT);
					buttonNext.Enabled=((m_SensorPort!=null) && m_SensorPort.IsSensorLinked);
					pictureBoxOperatePoint.Image=imageListOperatePoint.Images[0];
					pictureBoxOperatePoint.Visible=true;
					this.Refresh();
					break;

				case TEACH_STEP_RELEASE_POSITION:
					TeachMode(true);
					buttonBack.Visible=true;
					panelChannel.Enabled=false;
					buttonNext.Enabled=false;
					// Repaints now so the disabled buttons show before SetReleasePoint runs on
					// this thread.
					this.Refresh();
					if(m_SensorPort.SetReleasePoint(m_Channel))
					{
						RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPAttention);
						buttonNext.Visible=false;
						buttonBack.Visible=false;
						m_labelObjectText.Text=ZalvaRel.CyneNo.ResString(ZalvaRel.Strings.STRING_BAND_SENSING_TEACH_RELEASE_POSITION);
						pictureBoxOperatePoint.Image=FormTeach.g_imageListRP1.Images[1];
						this.Refresh();
					}
					else
					{
						MessageBox.Show("Failed to set release point. Please try again!");
						// Returns to step 1 on the next tick, where Next is re-enabled once the
						// sensor is linked.
						m_IncValue=-STEP_ONE;
					}
					break;

				case TEACH_STEP_OPERATE_POSITION:
					panelChannel.Enabled=false;
					buttonNext.Visible=true;
					buttonBack.Visible=true;
					buttonBack.Enabled=true;
					m_labelObjectText.Text=ZalvaRel.CyneNo.ResString(ZalvaRel.Strings.TEACH_WIZARD_BLOCK_BAND_ONLY);
					// Next is allowed only while the sensor is linked; later status events keep it
					// in step with the link.
					buttonNext.Enabled=((m_SensorPort!=null) && m_SensorPort.IsSensorLinked);
					pictureBoxOperatePoint.Image=imageListOperatePoint.Images[1];
					this.Refresh();
					RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.DefaultBeep);
					break;

				case TEACH_STEP_FINISHED:
					panelChannel.Enabled=false;
					buttonBack.Enabled=false;
					buttonNext.Enabled=false;
					this.Refresh();
					// The false argument is passed through to SetOperatePoint unchanged. On
					// failure the wizard goes back to the operate step, as FormTeachPositionSensing.
					if(m_SensorPort.SetOperatePoint(m_Channel, false))
					{
						RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPAttention);
						m_labelObjectText.Text=ZalvaRel.CyneNo.ResString(ZalvaRel.Strings.STRING_BAND_SENSING_TEACH_OPERATE_POSITION);
						buttonNext.Visible=false;
						buttonBack.Visible=false;
						pictureBoxOperatePoint.Image=FormTeach.g_imageListRP1.Images[1];
						this.Refresh();
					}
					else
					{
						MessageBox.Show("Failed to set operate point. Please try again!");
						// Returns to step 3, which re-enables Back and Next so the operate point
						// can be tried again.
						m_IncValue=-STEP_ONE;
					}

					break;

			case TEACH_STEP_LAST:
					RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPAttention);
					m_labelObjectText.Text=ZalvaRel.CyneNo.ResString(ZalvaRel.Strings.TEACH_WIZARD_SENSOR_CONFIGURED);
					TeachMode(false);
					pictureBoxOperatePoint.Image=imageListOperatePoint.Images[2];
					buttonBack.Enabled=false;
					buttonNext.Enabled=false;
					buttonNext.Visible=false;
					buttonBack.Visible=false;
					buttonOK.Visible=true;
					this.Refresh();
					break;
			}
		}

		private void radioButtonChannel_CheckedChanged(object sender, System.EventArgs e)
		{
			// Starts from the current channel so it is unchanged when neither button is checked,
			// as during the moment one button clears before the other is set.
			short iChannel=m_Channel;
			if(radioButtonChannel1.Checked)
			{
				iChannel=1;
			}
			else if(radioButtonChannel2.Checked)
			{
				iChannel=2;
			}
			if(m_Channel!=iChannel)
			{
				m_Channel=iChannel;
			}
		}

		private void timerUpdates_Tick(object sender, System.EventArgs e)
		{
			if(m_IncValue!=0)
			{
				// Example: at step 3 after Back, m_IncValue is -2, so Value becomes 1 and step 1
				// is set up.
				numericUpDownTeachStep.Value+=m_IncValue;
				m_IncValue=0;
				processNextStep();
			}
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		internal void TeachMode(bool InTeachmode)
		{
		}
	}
}
