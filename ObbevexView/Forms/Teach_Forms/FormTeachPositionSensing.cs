/*
 * Drives a five-step wizard that teaches a sensor port its release and operate points on a chosen
 * channel. The current step lives in a hidden NumericUpDown. Button clicks, sensor status events
 * and failed port calls do not change the step directly; they write a signed offset into
 * m_IncValue. The one-second timer then adds that offset to the step and calls processNextStep to
 * lay out the new step. Load attaches the port's status handler and Closing detaches it. Step 2
 * sets the release point, step 4 sets the operate point, and step 5 shows OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;
using BralaVex;
using BriroMexPort;
using RalraNix;
using ZalvaRel;

namespace iObbevex_Programmer.Forms.Teach_Forms {
  /// <summary>
  /// Summary description for FormTeachPositionSensing.
  /// </summary>
  internal class FormTeachPositionSensing : Form
  {

	  #region Private Fields

	  /// <summary>
	  /// Port passed in by the constructor; the status handler, the link checks and both teach
	  /// calls go through it.
	  /// </summary>
	  private SensorPort m_SensorPort;

	  /// <summary>
	  /// Channel handed to SetReleasePoint and SetOperatePoint; starts at 1 and changes only
	  /// through the channel radio buttons.
	  /// </summary>
	  private short m_Channel = (short)1L;

	  /// <summary>
	  /// Pending step offset for the next timer tick; 0 means no change. A second write before the
	  /// tick replaces the first rather than adding to it.
	  /// </summary>
	  private short m_IncValue;

	  private NumericUpDown numericUpDownTeachStep;
	  private Label m_labelObjectText;
	  private Label m_labelStep;
	  private Button buttonNext;
	  private Panel panelChannel;
	  private Label label4;
	  private RadioButton radioButtonChannel1;
	  private RadioButton radioButtonChannel2;
	  private PictureBox pictureBoxPosition;
	  private ImageList imageListPosition;
	  private Timer timerUpdates;
	  private Button buttonOK;
	  private Button buttonBack;

	  #endregion

	  #region Constructor

	  /// <summary>
	  /// Constructor for FormTeachPositionSensing
	  /// </summary>
	  internal FormTeachPositionSensing(SensorPort sp)
	  {
		this.InitializeComponent();
		this.m_SensorPort = sp;
	  }

	  #endregion

	  protected override void Dispose(bool disposing)
	  {
		base.Dispose(disposing);
	  }

	  private void FormTeachPositionSensing_Load(object sender, EventArgs e)
	  {
		this.numericUpDownTeachStep.Maximum = (Decimal) 5.0;
		this.numericUpDownTeachStep.Value = (Decimal) 1.0;
		this.m_SensorPort.SensorPortStatusChange += new SensorPort.SensorPortStatusChangeEventHandler(this.SensorPortStatusChange);
		// An empty raw value counts as false. A non-empty value must parse as a Boolean, or
		// Convert.ToBoolean throws.
		string rawValue = this.m_SensorPort.SensorMap.RawValue(EMemoryID.PRGMATRIX18);
		bool prgMatrix18 = rawValue.Length > 0 ? Convert.ToBoolean(rawValue) : false;
		this.panelChannel.Visible = prgMatrix18;
		this.panelChannel.Enabled = prgMatrix18;
		rawValue = this.m_SensorPort.SensorMap.RawValue(EMemoryID.PRGMATRIX26);
		bool prgMatrix26 = rawValue.Length > 0 ? Convert.ToBoolean(rawValue) : false;
		rawValue = this.m_SensorPort.SensorMap.RawValue(EMemoryID.PRGMATRIX27);
		int prgMatrix27 = rawValue.Length <= 0 ? 0 : (Convert.ToBoolean(rawValue) ? 1 : 0);
		// Channel choice is allowed only when both flags are set; otherwise the panel may show but
		// channel 1 stays fixed.
		this.radioButtonChannel1.Enabled = prgMatrix18 && prgMatrix26;
		this.radioButtonChannel2.Enabled = prgMatrix18 && prgMatrix26;
		this.radioButtonChannel1.Checked = true;
		// Lays out step 1 directly, since the timer only acts on a non-zero offset.
		this.processNextStep();
	  }



	  private void FormTeachPositionSensing_Closing(object sender, CancelEventArgs e)
	  {
		this.m_SensorPort.SensorPortStatusChange -= new SensorPort.SensorPortStatusChangeEventHandler(this.SensorPortStatusChange);
	  }

	  protected void SensorPortStatusChange(SensorPort sensorPort) {
		if (this.InvokeRequired) {
		  // Status events may arrive off the UI thread, so the call is re-posted to the form's
		  // thread and this pass returns at once.
		  this.BeginInvoke(new SensorPortStatusChangeDelegate(this.SensorPortStatusChange), new object[1]{ sensorPort });
		  return;
		}
		// Reacts according to the step the wizard is on. In steps 2 and 4, the sensor dropping its
		// link is what moves the wizard on to steps 3 and 5.
		switch (Convert.ToInt16((object) this.numericUpDownTeachStep.Value)) {
		  case 1:
			this.buttonNext.Visible = true;
			this.buttonNext.Enabled = sensorPort.IsSensorLinked;
			break;
		  case 2:
			if (sensorPort.IsSensorLinked) {
			  break;
			}
			this.m_IncValue = 1;
			break;
		  case 3:
			this.buttonNext.Enabled = sensorPort.IsSensorLinked;
			break;
		  case 4:
			if (sensorPort.IsSensorLinked) {
			  break;
			}
			this.m_IncValue = 1;
			break;
		}
	  }


	  #region Event Handlers

	  /// <summary>
	  /// Processes back button presses on the user interface
	  /// </summary>
	  private void buttonBack_Click(object sender, EventArgs e)
	  {
		// Disabled so that repeated presses cannot queue further moves. Only step 3's layout
		// re-enables it.
		this.buttonBack.Enabled = false;
		// Offsets map the wizard back: step 2 goes to 1, step 3 goes to 1 (3 - 2), and step 4 goes
		// to 3.
		switch (Convert.ToInt16(this.numericUpDownTeachStep.Value))
		{
		  case 2:
			this.m_IncValue = -1;
			break;
		  case 3:
			this.m_IncValue = -2;
			break;
		  case 4:
			this.m_IncValue = -1;
			break;
		}
	  }

	  /// <summary>
	  /// Processes next button presses on the user interface
	  /// </summary>
	  private void buttonNext_Click(object sender, EventArgs e) => this.m_IncValue = 1;

	  #endregion

	  #region Methods
	  /// <summary>
	  /// Processes the next step for the position sensing teaching mode
	  /// </summary>
	  private void processNextStep() {
		// The label receives the current step and Maximum minus one, so step 3 is passed with 4.
		// Step 5 clears the label instead.
		if (this.numericUpDownTeachStep.Value != this.numericUpDownTeachStep.Maximum) {
		  this.m_labelStep.Text = string.Format(ZalvaRel.CyneNo.ResString(148), this.numericUpDownTeachStep.Value, this.numericUpDownTeachStep.Maximum - new Decimal(1));
		} else {
		  this.m_labelStep.Text = "";
		}
		switch (Convert.ToInt16(this.numericUpDownTeachStep.Value))
		{
		  case 1:
			this.panelChannel.Enabled = true;
			this.buttonBack.Visible = false;
			this.m_labelObjectText.Text = ZalvaRel.CyneNo.ResString(156);
			this.buttonBack.Enabled = false;
			// Next is enabled only if a port exists and its sensor is linked; later status events
			// keep this current.
			this.buttonNext.Enabled = this.m_SensorPort != null && this.m_SensorPort.IsSensorLinked;
			this.pictureBoxPosition.Image = this.imageListPosition.Images[0];
			this.Refresh();
			break;
		  case 2:
			this.TeachMode(true);
			this.buttonBack.Visible = true;
			this.panelChannel.Enabled = false;
			this.buttonNext.Enabled = false;
			this.Refresh();
			// On success the buttons hide, and the wizard waits for the status handler to see the
			// link drop.
			if (this.m_SensorPort.SetReleasePoint(this.m_Channel))
			{
			  RalraNix.Sound.Play(Sound.ESoundFile.TPAttention);
			  this.buttonNext.Visible = false;
			  this.buttonBack.Visible = false;
			  this.m_labelObjectText.Text = ZalvaRel.CyneNo.ResString(195);
			  this.pictureBoxPosition.Image = FormTeach.g_imageListRP1.Images[1];
			  this.Refresh();
			  break;
			}
			MessageBox.Show("Failed to set release point. Please try again!");
			// A failed release point returns the wizard to step 1 on the next tick, so a channel
			// can be chosen again.
			this.m_IncValue = -1;
			break;
		  case 3:
			this.panelChannel.Enabled = false;
			this.buttonNext.Visible = true;
			this.buttonBack.Visible = true;
			this.buttonBack.Enabled = true;
			this.m_labelObjectText.Text = ZalvaRel.CyneNo.ResString(157);
			this.buttonNext.Enabled = this.m_SensorPort != null && this.m_SensorPort.IsSensorLinked;
			this.pictureBoxPosition.Image = this.imageListPosition.Images[1];
			this.Refresh();
			RalraNix.Sound.Play(Sound.ESoundFile.DefaultBeep);
			break;
		  case 4:
			this.panelChannel.Enabled = false;
			this.buttonBack.Enabled = false;
			this.buttonNext.Enabled = false;
			this.buttonNext.Visible = false;
			this.buttonBack.Visible = false;
			this.pictureBoxPosition.Image = FormTeach.g_imageListRP1.Images[1];
			this.Refresh();
			// Passes the channel chosen in step 1, with false as the second argument.
			if (this.m_SensorPort.SetOperatePoint(this.m_Channel, false))
			{
			  RalraNix.Sound.Play(Sound.ESoundFile.TPAttention);
			  this.m_labelObjectText.Text = ZalvaRel.CyneNo.ResString(196);
			  this.Refresh();
			  break;
			}
			MessageBox.Show("Failed to set operate point. Please try again!");
			// A failed operate point sends the wizard back to step 3 on the next tick.
			this.m_IncValue = -1;
			break;
		  case 5:
			RalraNix.Sound.Play(Sound.ESoundFile.TPAttention);
			this.m_labelObjectText.Text = ZalvaRel.CyneNo.ResString(158);
			this.TeachMode(false);
			this.pictureBoxPosition.Image = this.imageListPosition.Images[2];
			this.buttonBack.Enabled = false;
			this.buttonNext.Enabled = false;
			this.buttonNext.Visible = false;
			this.buttonBack.Visible = false;
			this.buttonOK.Visible = true;
			this.Refresh();
			break;
		}
	  }

	  private void radioButtonChannel_CheckedChanged(object sender, EventArgs e)
	  {
		// If neither button is checked, the current channel is kept.
		short channel = this.m_Channel;
		if (this.radioButtonChannel1.Checked)
			channel = 1;
		else if (this.radioButtonChannel2.Checked)
		  channel = 2;
		if (this.m_Channel == channel)
		  return;
		this.m_Channel = channel;
	  }

	  #endregion

	  private void timerUpdates_Tick(object sender, EventArgs e)
	  {
		// Step changes are applied at most once per timer interval of 1000 ms.
		if (this.m_IncValue == 0)
		  return;
		// Load sets Maximum to 5. The new Value must stay inside the control's range, or the
		// assignment throws.
		this.numericUpDownTeachStep.Value += Convert.ToDecimal(this.m_IncValue);
		// Cleared before the layout runs, so a failure inside processNextStep can post a fresh
		// offset for the next tick.
		this.m_IncValue = 0;
		this.processNextStep();
	  }

	  private void buttonOK_Click(object sender, EventArgs e) => this.Close();

	  #region Controller Methods
	  internal void TeachMode(bool InTeachmode)
	  {
	  }
	  #endregion

	  #region Designer Code

	  /// <summary>
	  /// The timer starts enabled and the step control is never shown; the wizard state is kept in
	  /// that control's Value.
	  /// </summary>
	  private void InitializeComponent()
	  {
		ComponentResourceManager resources = new ComponentResourceManager(typeof(FormTeachPositionSensing));
		this.numericUpDownTeachStep = new NumericUpDown();
		this.m_labelObjectText = new Label();
		this.m_labelStep = new Label();
		this.buttonNext = new Button();
		this.buttonBack = new Button();
		this.panelChannel = new Panel();
		this.label4 = new Label();
		this.radioButtonChannel1 = new RadioButton();
		this.radioButtonChannel2 = new RadioButton();
		this.pictureBoxPosition = new PictureBox();
		this.imageListPosition = new ImageList();
		this.timerUpdates = new Timer();
		this.buttonOK = new Button();
		this.panelChannel.SuspendLayout();
		this.SuspendLayout();
		// numericUpDownTeachStep
		this.numericUpDownTeachStep.Location = new Point(232, 0);
		this.numericUpDownTeachStep.Name = "numericUpDownTeachStep";
		this.numericUpDownTeachStep.Size = new Size(8, 22);
		this.numericUpDownTeachStep.TabIndex = 4;
		this.numericUpDownTeachStep.Visible = false;
		// m_labelObjectText
		this.m_labelObjectText.Location = new Point(8, 24);
		this.m_labelObjectText.Name = "m_labelObjectText";
		this.m_labelObjectText.Size = new Size(122, 209);
		// m_labelStep
		this.m_labelStep.Location = new Point(16, 2);
		this.m_labelStep.Name = "m_labelStep";
		this.m_labelStep.Size = new Size(100, 20);
		// buttonNext
		this.buttonNext.Font = new Font("Arial", 9F, FontStyle.Regular);
		this.buttonNext.Location = new Point(128, 240);
		this.buttonNext.Name = "buttonNext";
		this.buttonNext.Size = new Size(72, 20);
		this.buttonNext.TabIndex = 8;
		this.buttonNext.Text = "Next";
		this.buttonNext.Click += new EventHandler(this.buttonNext_Click);
		// buttonBack
		this.buttonBack.Font = new Font("Arial", 9F, FontStyle.Regular);
		this.buttonBack.Location = new Point(32, 240);
		this.buttonBack.Name = "buttonBack";
		this.buttonBack.Size = new Size(72, 20);
		this.buttonBack.TabIndex = 9;
		this.buttonBack.Text = "Back";
		this.buttonBack.Click += new EventHandler(this.buttonBack_Click);
		// panelChannel
		this.panelChannel.BackColor = Color.LightSkyBlue;
		this.panelChannel.Controls.Add(this.label4);
		this.panelChannel.Controls.Add(this.radioButtonChannel1);
		this.panelChannel.Controls.Add(this.radioButtonChannel2);
		this.panelChannel.Location = new Point(120, 0);
		this.panelChannel.Name = "panelChannel";
		this.panelChannel.Size = new Size(115, 25);
		this.panelChannel.Visible = false;
		// label4
		this.label4.Location = new Point(7, 7);
		this.label4.Name = "label4";
		this.label4.Size = new Size(49, 17);
		this.label4.Text = "Channel";
		this.label4.TextAlign = ContentAlignment.TopRight;
		// radioButtonChannel1
		this.radioButtonChannel1.Enabled = false;
		this.radioButtonChannel1.Location = new Point(57, 4);
		this.radioButtonChannel1.Name = "radioButtonChannel1";
		this.radioButtonChannel1.Size = new Size(30, 20);
		this.radioButtonChannel1.TabIndex = 1;
		this.radioButtonChannel1.Text = "1";
		this.radioButtonChannel1.CheckedChanged += new EventHandler(this.radioButtonChannel_CheckedChanged);
		// radioButtonChannel2
		this.radioButtonChannel2.Enabled = false;
		this.radioButtonChannel2.Location = new Point(89, 4);
		this.radioButtonChannel2.Name = "radioButtonChannel2";
		this.radioButtonChannel2.Size = new Size(30, 20);
		this.radioButtonChannel2.TabIndex = 2;
		this.radioButtonChannel2.Text = "2";
		this.radioButtonChannel2.CheckedChanged += new EventHandler(this.radioButtonChannel_CheckedChanged);
		// pictureBoxPosition
		this.pictureBoxPosition.Location = new Point(136, 40);
		this.pictureBoxPosition.Name = "pictureBoxPosition";
		this.pictureBoxPosition.Size = new Size(94, 80);
		this.pictureBoxPosition.SizeMode = PictureBoxSizeMode.StretchImage;
		// imageListPosition
		this.imageListPosition.ImageSize = new Size(94, 80);
		this.imageListPosition.Images.Clear();
		this.imageListPosition.Images.Add((Image) resources.GetObject("resource"));
		this.imageListPosition.Images.Add((Image) resources.GetObject("resource1"));
		this.imageListPosition.Images.Add((Image) resources.GetObject("resource2"));
		// timerUpdates
		this.timerUpdates.Enabled = true;
		this.timerUpdates.Interval = 1000;
		this.timerUpdates.Tick += new EventHandler(this.timerUpdates_Tick);
		// buttonOK
		this.buttonOK.Font = new Font("Arial", 9F, FontStyle.Regular);
		this.buttonOK.Location = new Point(80, 240);
		this.buttonOK.Name = "buttonOK";
		this.buttonOK.Size = new Size(72, 20);
		this.buttonOK.TabIndex = 0;
		this.buttonOK.Text = "OK";
		this.buttonOK.Visible = false;
		this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
		// FormTeachPositionSensing
		this.AutoScaleMode = AutoScaleMode.Inherit;
		this.ClientSize = new Size(240, 294);
		this.Controls.Add(this.buttonOK);
		this.Controls.Add(this.pictureBoxPosition);
		this.Controls.Add(this.panelChannel);
		this.Controls.Add(this.numericUpDownTeachStep);
		this.Controls.Add(this.m_labelObjectText);
		this.Controls.Add(this.m_labelStep);
		this.Controls.Add(this.buttonNext);
		this.Controls.Add(this.buttonBack);
		this.Icon = (Icon) resources.GetObject("$this.Icon");
		this.Name = "FormTeachPositionSensing";
		this.Text = "Position Sensing";
		this.Closing += new CancelEventHandler(this.FormTeachPositionSensing_Closing);
		this.Load += new EventHandler(this.FormTeachPositionSensing_Load);
		this.panelChannel.ResumeLayout(false);
		this.ResumeLayout(false);
	  }

	  #endregion

	  /// <summary>
	  /// Matches the status handler's signature so that BeginInvoke can re-post the call to the UI
	  /// thread.
	  /// </summary>
	  private delegate void SensorPortStatusChangeDelegate(SensorPort sensorPort);
  }
}
