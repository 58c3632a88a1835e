/*
 * Runs a three-step background-rejection teach wizard on one sensor port, keeping the current step
 * in the hidden numericUpDownTeachStep. Button clicks and port status events only store a pending
 * change in m_IncValue. The one-second timer applies that change to the step and calls
 * processNextStep, which sets the labels, picture and buttons for the new step and, in step 2,
 * runs the teach on the port. The status handler is attached on Load and detached on Closing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using iObbevex_Programmer.Class_Source;

namespace iObbevex_Programmer.Forms.Teach_Forms
{
/// <summary>
/// Same three-step flow as the max-range wizard, but step 2 runs ConfigureAuto. The form closes
/// when it loses activation.
/// </summary>
internal class FormTeachBackgroundRejection : System.Windows.Forms.Form
	{
	BriroMexPort.SensorPort m_SensorPort;
	private Label m_labelObjectText;
	private Label m_labelStep;
	private Button buttonNext;

	private NumericUpDown numericUpDownTeachStep;
	private PictureBox pictureBoxBackgroundRejection;
	private System.Windows.Forms.Timer timerUpdates;
	private Button buttonBack;
	private Button buttonOK;
	/// <summary>
	/// Pending step change: 0 means none, 1 means forward and -1 means back. It is set by the
	/// buttons and the port handler and used up by timerUpdates_Tick.
	/// </summary>
	private short	m_IncValue = 0;
	private ImageList imageList1;

	internal FormTeachBackgroundRejection(BriroMexPort.SensorPort sp)
		{
		InitializeComponent();
		// The port is first used in Load, which runs after this constructor has stored it.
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
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTeachBackgroundRejection));
		this.m_labelObjectText = new System.Windows.Forms.Label();
		this.m_labelStep = new System.Windows.Forms.Label();
		this.buttonNext = new System.Windows.Forms.Button();
		this.buttonBack = new System.Windows.Forms.Button();
		this.numericUpDownTeachStep = new System.Windows.Forms.NumericUpDown();
		this.pictureBoxBackgroundRejection = new System.Windows.Forms.PictureBox();
		this.timerUpdates = new System.Windows.Forms.Timer();
		this.buttonOK = new System.Windows.Forms.Button();
		this.imageList1 = new System.Windows.Forms.ImageList();
		this.SuspendLayout();
		
		this.m_labelObjectText.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
		this.m_labelObjectText.Location = new System.Drawing.Point(8, 24);
		this.m_labelObjectText.Name = "m_labelObjectText";
		this.m_labelObjectText.Size = new System.Drawing.Size(122, 209);

		this.m_labelStep.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
		this.m_labelStep.Location = new System.Drawing.Point(16, 2);
		this.m_labelStep.Name = "m_labelStep";
		this.m_labelStep.Size = new System.Drawing.Size(100, 20);
		
		this.buttonNext.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
		this.buttonNext.Location = new System.Drawing.Point(128, 240);
		this.buttonNext.Name = "buttonNext";
		this.buttonNext.Size = new System.Drawing.Size(72, 20);
		this.buttonNext.TabIndex = 7;
		this.buttonNext.Text = "Next";
		this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
		
		this.buttonBack.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
		this.buttonBack.Location = new System.Drawing.Point(32, 240);
		this.buttonBack.Name = "buttonBack";
		this.buttonBack.Size = new System.Drawing.Size(72, 20);
		this.buttonBack.TabIndex = 8;
		this.buttonBack.Text = "Back";
		this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
		
		this.numericUpDownTeachStep.Location = new System.Drawing.Point(232, 0);
		this.numericUpDownTeachStep.Name = "numericUpDownTeachStep";
		this.numericUpDownTeachStep.Size = new System.Drawing.Size(8, 22);
		this.numericUpDownTeachStep.TabIndex = 3;
		this.numericUpDownTeachStep.Visible = false;

		this.pictureBoxBackgroundRejection.Location = new System.Drawing.Point(136, 40);
		this.pictureBoxBackgroundRejection.Name = "pictureBoxBackgroundRejection";
		this.pictureBoxBackgroundRejection.Size = new System.Drawing.Size(94, 80);
		this.pictureBoxBackgroundRejection.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
		
		this.timerUpdates.Enabled = true;
		this.timerUpdates.Interval = 1000;
		this.timerUpdates.Tick += new System.EventHandler(this.timerUpdates_Tick);
		
		this.buttonOK.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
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

		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
		this.ClientSize = new System.Drawing.Size(240, 294);
		this.Controls.Add(this.buttonOK);
		this.Controls.Add(this.pictureBoxBackgroundRejection);
		this.Controls.Add(this.numericUpDownTeachStep);
		this.Controls.Add(this.m_labelObjectText);
		this.Controls.Add(this.m_labelStep);
		this.Controls.Add(this.buttonNext);
		this.Controls.Add(this.buttonBack);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.Name = "FormTeachBackgroundRejection";
		this.Text = "Background Rejection";
		this.Deactivate += new System.EventHandler(this.FormTeachBackgroundRejection_Deactivate);
		this.Closing += new System.ComponentModel.CancelEventHandler(this.FormTeachBackgroundRejection_Closing);
		this.Load += new System.EventHandler(this.FormTeachBackgroundRejection_Load);
		this.ResumeLayout(false);
		}

	private void FormTeachBackgroundRejection_Load(object sender, System.EventArgs e)
		{
		// Step 3 is the completion step; processNextStep compares the step against this Maximum to
		// decide whether to blank the step label.
		this.numericUpDownTeachStep.Maximum = 3;
		this.numericUpDownTeachStep.Value = 1;
		
		// Closing removes a new delegate with the same target and method, and delegate equality
		// matches it to this one.
		this.m_SensorPort.SensorPortStatusChange += new BriroMexPort.SensorPort.SensorPortStatusChangeEventHandler(this.SensorPortStatusChange);
		this.processNextStep();
		}

	private void FormTeachBackgroundRejection_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		this.m_SensorPort.SensorPortStatusChange -= new BriroMexPort.SensorPort.SensorPortStatusChangeEventHandler(this.SensorPortStatusChange);
		}
		
	private void FormTeachBackgroundRejection_Deactivate(object sender, System.EventArgs e)
	    {
	    // Any loss of focus, including the error MessageBox in step 2, closes the wizard.
	    this.Close();
	    }
			
		protected void SensorPortStatusChange(BriroMexPort.SensorPort sensorPort)
		{
		if(this.InvokeRequired == true)
			{
			// BeginInvoke queues this same method on the UI thread, where InvokeRequired is false
			// and the switch below runs.
			this.BeginInvoke(new SensorPortStatusChangeDelegate(this.SensorPortStatusChange), new object[] { sensorPort } );
			}
		else
			{
			// Only steps 1 and 2 react to status changes; in step 3 they are ignored.
			switch(System.Convert.ToInt16(numericUpDownTeachStep.Value))
				{
				case 1:
					// Next is hidden in step 2, so a status change back in step 1 makes it visible
					// again.
					this.buttonNext.Visible = true;
					this.buttonNext.Enabled = sensorPort.IsSensorLinked;
					break;
					
				case 2:
					if (sensorPort.IsSensorLinked == false)
						{
						// Going from step 2 to 3 depends only on the link dropping; nothing else
						// moves past step 2.
						m_IncValue = 1;
						}
					break;
				}
			}
		}
		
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

		// Steps before the last show "n of Maximum-1", so with Maximum 3 step 2 reads as 2 of 2.
		// The completion step gets an empty label.
		if (this.numericUpDownTeachStep.Value != this.numericUpDownTeachStep.Maximum)
			this.m_labelStep.Text = string.Format(ZalvaRel.CyneNo.ResString(148), numericUpDownTeachStep.Value, numericUpDownTeachStep.Maximum-1);
		else
			this.m_labelStep.Text = "";

		switch(System.Convert.ToInt16(numericUpDownTeachStep.Value))
			{
			case 1 :
				buttonBack.Visible = false;
				buttonBack.Enabled = false;
				if(m_SensorPort != null)
					buttonNext.Enabled = m_SensorPort.IsSensorLinked;
				else
					buttonNext.Enabled = false;
				// imageList1 holds two resource images: index 0 for the first step and index 1 for
				// the completion step.
				this.pictureBoxBackgroundRejection.Image = imageList1.Images[0];
				m_labelObjectText.Text = ZalvaRel.CyneNo.ResString(188);
				this.Refresh();
				break;
				
			case 2 :
				TeachMode(true);
				this.buttonNext.Visible = false;
				this.buttonBack.Visible = false;
				// ConfigureAuto runs on the UI thread inside the timer tick. On success the wizard
				// stays in step 2 until the port handler sees the link drop.
				if(this.m_SensorPort.ConfigureAuto() == true)
					{
					RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPAttention);
					this.m_labelObjectText.Text = ZalvaRel.CyneNo.ResString(189);
					// The in-progress picture comes from FormTeach's shared image list, not this
					// form's imageList1.
					pictureBoxBackgroundRejection.Image = FormTeach.g_imageListRP1.Images[1];
					this.Refresh();
					}
				else
					{
					TeachMode(false);

					MessageBox.Show(ZalvaRel.CyneNo.ResString(10116), "Error");
					// Setting the step directly does not rerun processNextStep, so it is rerun
					// here with Next shown again.
					numericUpDownTeachStep.Value = 1;
					this.buttonNext.Visible = true;
					// Laying out step 1 again re-enables Next only if the sensor is linked.
					processNextStep();
					}
				break;
			
			case 3 :
				RalraNix.Sound.Play(RalraNix.Sound.ESoundFile.TPAttention);
				m_labelObjectText.Text = ZalvaRel.CyneNo.ResString(190);
				TeachMode(false);
				pictureBoxBackgroundRejection.Image = imageList1.Images[1];
				buttonBack.Enabled = false;
				buttonNext.Enabled = false;
				buttonNext.Visible = false;
				buttonBack.Visible = false;
				buttonOK.Visible = true;
				this.Refresh();
				break;
			}
		}
		
		internal void TeachMode(bool InTeachmode)
		{
		}

		private void timerUpdates_Tick(object sender, System.EventArgs e)
		{
		// Examples: Next in step 1 goes 1→2, a link drop in step 2 goes 2→3, and Back in step 3
		// goes 3→1.
		if(m_IncValue != 0)
			{
			// Back from the final step goes to step 1, not step 2.
			if((m_IncValue == -1) && (numericUpDownTeachStep.Maximum == numericUpDownTeachStep.Value))
				numericUpDownTeachStep.Value = 1;
			else
				numericUpDownTeachStep.Value += m_IncValue;
			// Cleared before processNextStep so a change queued during that call is not lost.
			m_IncValue = 0;
			processNextStep();
			}
		}

	private void buttonOK_Click(object sender, EventArgs e)
		{
		// Closing this form fires Closing, which detaches the port handler.
		this.Close();
		}

	/// <summary>
	/// Matches the port event's handler signature, so BeginInvoke can call SensorPortStatusChange
	/// again with the same argument.
	/// </summary>
	private delegate void SensorPortStatusChangeDelegate(BriroMexPort.SensorPort sensorPort);
	}
}
