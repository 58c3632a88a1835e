/*
 * Runs the max-range recalibration on one sensor port. Step changes come from the Back and Next
 * buttons, from the port's status event and from a failed teach. Each is stored in m_IncValue and
 * applied by the one-second timer, which then calls processNextStep to lay out the new step. The
 * port status handler is attached on Load and detached on Closing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace iObbevex_Programmer.Forms.Teach_Forms
{
/// <summary>
/// Three-step wizard: 1 waits for a linked sensor, 2 runs ConfigureMaxRange, 3 reports completion.
/// The hidden numericUpDownTeachStep holds the current step.
/// </summary>
internal class FormTeachRecalibrateMaxRange : System.Windows.Forms.Form
	{
	private Button buttonNext;
	private Button buttonBack;

	private BriroMexPort.SensorPort m_SensorPort;
	
	private NumericUpDown numericUpDownTeachStep;
	private Label m_labelStep;
	private PictureBox pictureBoxOperatePoint;
	private Label m_labelObjectText;
	private System.Windows.Forms.Timer timerUpdates;
	private Button buttonOK;
	/// <summary>
	/// Pending step change: 0 means none, 1 means forward and -1 means back. Only timerUpdates_Tick
	/// applies it and resets it.
	/// </summary>
	private short	m_IncValue = 0;
	private ImageList imageList1;

	internal FormTeachRecalibrateMaxRange(BriroMexPort.SensorPort sp)
		{
		InitializeComponent();
		// The port is stored after the controls exist; Load, which runs later, is its first user.
		this.m_SensorPort = sp;
		}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
		{
		base.Dispose( disposing );
		}

	private void InitializeComponent()
		{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTeachRecalibrateMaxRange));
		this.buttonBack = new System.Windows.Forms.Button();
		this.buttonNext = new System.Windows.Forms.Button();
		this.m_labelStep = new System.Windows.Forms.Label();
		this.m_labelObjectText = new System.Windows.Forms.Label();
		this.numericUpDownTeachStep = new System.Windows.Forms.NumericUpDown();
		this.pictureBoxOperatePoint = new System.Windows.Forms.PictureBox();
		this.timerUpdates = new System.Windows.Forms.Timer();
		this.buttonOK = new System.Windows.Forms.Button();
		this.imageList1 = new System.Windows.Forms.ImageList();
		this.SuspendLayout();
//		
//		buttonBack
//		
		this.buttonBack.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
		this.buttonBack.Location = new System.Drawing.Point(32, 240);
		this.buttonBack.Name = "buttonBack";
		this.buttonBack.Size = new System.Drawing.Size(72, 20);
		this.buttonBack.TabIndex = 8;
		this.buttonBack.Text = "Back";
		this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
//		
//		buttonNext
//		
		this.buttonNext.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
		this.buttonNext.Location = new System.Drawing.Point(128, 240);
		this.buttonNext.Name = "buttonNext";
		this.buttonNext.Size = new System.Drawing.Size(72, 20);
		this.buttonNext.TabIndex = 7;
		this.buttonNext.Text = "Next";
		this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
		
		this.m_labelStep.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
		this.m_labelStep.Location = new System.Drawing.Point(16, 2);
		this.m_labelStep.Name = "m_labelStep";
		this.m_labelStep.Size = new System.Drawing.Size(100, 20);
		
		this.m_labelObjectText.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
		this.m_labelObjectText.Location = new System.Drawing.Point(8, 24);
		this.m_labelObjectText.Name = "m_labelObjectText";
		this.m_labelObjectText.Size = new System.Drawing.Size(122, 209);
		
		this.numericUpDownTeachStep.Location = new System.Drawing.Point(232, 0);
		this.numericUpDownTeachStep.Name = "numericUpDownTeachStep";
		this.numericUpDownTeachStep.Size = new System.Drawing.Size(8, 22);
		this.numericUpDownTeachStep.TabIndex = 3;
		this.numericUpDownTeachStep.Visible = false;
//		
//		pictureBoxOperatePoint
//		
		this.pictureBoxOperatePoint.Location = new System.Drawing.Point(136, 40);
		this.pictureBoxOperatePoint.Name = "pictureBoxOperatePoint";
		this.pictureBoxOperatePoint.Size = new System.Drawing.Size(94, 80);
		this.pictureBoxOperatePoint.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
		this.pictureBoxOperatePoint.Visible = false;
//		
//		timerUpdates
//		
		this.timerUpdates.Enabled = true;
		this.timerUpdates.Interval = 1000;
		this.timerUpdates.Tick += new System.EventHandler(this.timerUpdates_Tick);
//		
//		buttonOK
//		
		this.buttonOK.Location = new System.Drawing.Point(80, 240);
		this.buttonOK.Name = "buttonOK";
		this.buttonOK.Size = new System.Drawing.Size(72, 20);
		this.buttonOK.TabIndex = 0;
		this.buttonOK.Text = "OK";
		this.buttonOK.Visible = false;
		this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);

//		imageList1
//
		this.imageList1.ImageSize = new System.Drawing.Size(94, 80);
		this.imageList1.Images.Clear();
		this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
		this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
//		
//		FormTeachRecalibrateMaxRange
//		
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
		this.ClientSize = new System.Drawing.Size(240, 294);
		this.Controls.Add(this.buttonOK);
		this.Controls.Add(this.pictureBoxOperatePoint);
		this.Controls.Add(this.numericUpDownTeachStep);
		this.Controls.Add(this.m_labelObjectText);
		this.Controls.Add(this.m_labelStep);
		this.Controls.Add(this.buttonNext);
		this.Controls.Add(this.buttonBack);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.Name = "FormTeachRecalibrateMaxRange";
		this.Text = "Recalibrate Max Range";
		this.Closing += new System.ComponentModel.CancelEventHandler(this.FormTeachRecalibrateMaxRange_Closing);
		this.Load += new System.EventHandler(this.FormTeachRecalibrateMaxRange_Load);
		this.ResumeLayout(false);
		}

	private void FormTeachRecalibrateMaxRange_Load(object sender, System.EventArgs e)
		{
		// With Maximum 3, steps 1 and 2 show a step label and step 3 is the completion screen.
		this.numericUpDownTeachStep.Maximum = 3;
		this.numericUpDownTeachStep.Value = 1;
		// The delegate passed in Closing is equal to this one, so the same subscription is removed
		// there.
		this.m_SensorPort.SensorPortStatusChange += new BriroMexPort.SensorPort.SensorPortStatusChangeEventHandler(this.SensorPortStatusChange);
		this.processNextStep();
		}

	private void FormTeachRecalibrateMaxRange_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		this.m_SensorPort.SensorPortStatusChange -= new BriroMexPort.SensorPort.SensorPortStatusChangeEventHandler(this.SensorPortStatusChange);
		}
			
	protected void SensorPortStatusChange(BriroMexPort.SensorPort sensorPort)
		{
		if(this.InvokeRequired == true)
			{
			// Port events can arrive off the UI thread; the handler marshals itself onto it before
			// touching controls.
			this.BeginInvoke(new SensorPortStatusChangeDelegate(this.SensorPortStatusChange), new object[] { sensorPort } );
			}
		else
			{
			// Status changes matter only in steps 1 and 2; in step 3 nothing happens.
			switch(System.Convert.ToInt16(numericUpDownTeachStep.Value))
				{
				case 1:
					buttonNext.Enabled = sensorPort.IsSensorLinked;
					break;
					
				case 2:
					if (sensorPort.IsSensorLinked == false)
						{
						// In step 2, the sensor dropping its link is taken as the signal to go on
						// to step 3.
						m_IncValue = 1;
						}
					break;
				}
			}
		}
	
	/// <summary>
	/// Buttons only queue a step change; timerUpdates_Tick applies it within a second, so button
	/// and port events go through one path.
	/// </summary>
	private void buttonBack_Click(object sender, System.EventArgs e)
		{
		m_IncValue = -1;
		}

	private void buttonNext_Click(object sender, System.EventArgs e)
		{
		m_IncValue = 1;
		}

	private void processNextStep()
		{
		
		// Shows "n of Maximum-1" for steps before the last, e.g. 1 of 2, and clears the label on
		// the completion step.
		if (this.numericUpDownTeachStep.Value != this.numericUpDownTeachStep.Maximum)
			this.m_labelStep.Text = string.Format(ZalvaRel.CyneNo.ResString(148), numericUpDownTeachStep.Value, numericUpDownTeachStep.Maximum-1);
		else
			this.m_labelStep.Text = "";

		switch(System.Convert.ToInt16(numericUpDownTeachStep.Value))
			{
			case 1 :
				buttonBack.Visible = false;
				buttonNext.Visible = true;
				pictureBoxOperatePoint.Visible = true;
				// pictureBoxOperatePoint starts hidden and is first shown here; index 0 is the
				// opening image and index 1 the completion image.
				pictureBoxOperatePoint.Image = imageList1.Images[0];
				m_labelObjectText.Text = ZalvaRel.CyneNo.ResString(186);
				buttonBack.Enabled = false;
				// Next stays disabled until the port reports a linked sensor; the status handler
				// updates it later.
				if(m_SensorPort != null)
					buttonNext.Enabled = m_SensorPort.IsSensorLinked;
				else
					buttonNext.Enabled = false;

				this.Refresh();
				break;						
				
			case 2 :
				TeachMode(true);
				buttonNext.Visible = false;
				buttonBack.Visible = false;
				// ConfigureMaxRange runs on the UI thread inside the timer tick. After success the
				// step stays 2 until the link drops.
				if(m_SensorPort.ConfigureMaxRange() == true)
					{
					RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPAttention);
					m_labelObjectText.Text = ZalvaRel.CyneNo.ResString(187);
					// The in-progress picture is taken from FormTeach's shared list rather than
					// this form's imageList1.
					pictureBoxOperatePoint.Image = FormTeach.g_imageListRP1.Images[1];
					this.Refresh();
					}
				else
					{
					TeachMode(false);
					// Trace: at step 2 the failure leaves m_IncValue at -1. Since 2 is not
					// Maximum, the next tick sets 2-1=1 and shows step 1 again.
					System.Windows.Forms.MessageBox.Show(ZalvaRel.CyneNo.ResString(10116), "Error");
					// On failure the wizard goes back to step 1 on the next tick.
					m_IncValue = -1;
					}
				break;
			
			case 3 :
				RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPAttention);
				m_labelObjectText.Text = ZalvaRel.CyneNo.ResString(162);
				pictureBoxOperatePoint.Image = imageList1.Images[1];
				TeachMode(false);
				buttonBack.Enabled = false;
				buttonNext.Enabled = false;
				buttonNext.Visible = false;
				buttonBack.Visible = false;
				buttonOK.Visible = true;
				this.Refresh();
				break;
			}
		}

	private void timerUpdates_Tick(object sender, System.EventArgs e)
		{
		// Examples: Next in step 1 goes 1→2, a link drop in step 2 goes 2→3, and a teach failure
		// goes 2→1.
		if(m_IncValue != 0)
			{
			// Back from the final step goes to step 1 rather than step 2, so the teach is never
			// run again from the completion screen.
			if((m_IncValue == -1) && (numericUpDownTeachStep.Maximum == numericUpDownTeachStep.Value))
				numericUpDownTeachStep.Value = 1;
			else
				numericUpDownTeachStep.Value += m_IncValue;
			// Cleared before processNextStep because that method can set m_IncValue again, as the
			// step 2 failure path does.
			m_IncValue = 0;
			processNextStep();
			}
		}

	private void buttonOK_Click(object sender, EventArgs e)
		{
		// Closing runs FormTeachRecalibrateMaxRange_Closing, which detaches the port handler.
		this.Close();
		}

	internal void TeachMode(bool InTeachmode)
		{
		}

	/// <summary>
	/// Same signature as the port event's handler, so BeginInvoke can re-enter
	/// SensorPortStatusChange on the UI thread.
	/// </summary>
	private delegate void SensorPortStatusChangeDelegate(BriroMexPort.SensorPort sensorPort);
	}
}
