/*
 * Lists the sensors found on the ports in Global.SensorPorts, reads the chosen sensor's
 * configuration map, and then enables buttons that each open a teach window for that port. Load
 * subscribes to status and progress events on every port and Closing removes them. A status change
 * rebuilds the combo list and disables the buttons. Progress events only store numbers, which
 * timerProgress copies to the bar. When a teach window closes, the selection and list are reset,
 * so the sensor must be picked again before the buttons come back.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace iObbevex_Programmer.Forms
{
	internal class FormTeach : Form
	{
		internal static ImageList g_imageListRP1 = new ImageList();

		/// <summary>
		/// Set only by comboBoxSensorPorts_SelectedIndexChanged, and null when nothing is picked;
		/// it is passed to every teach window.
		/// </summary>
		private BriroMexPort.SensorPort m_SelectedSensorPort = null;
		/// <summary>
		/// True while a teach window is open, so that FormTeach_Deactivate does not close this
		/// form; form_Closed sets it back to false.
		/// </summary>
		private bool m_ChildActive = false;
		/// <summary>
		/// Handed back to the port from every progress event; while it is false, timerProgress_Tick
		/// keeps updating the bar.
		/// </summary>
		private bool m_AbortRequest = false;

		// progressBar1
		private int m_Now = 0;
		/// <summary>
		/// An m_Max of 0 is read by timerProgress_Tick as no operation in progress, which hides the
		/// bar.
		/// </summary>
		private int m_Min = 0;
		private int m_Max = 0;
		#region Constructor/Destructor
		// Constructor

		internal FormTeach() : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Set the title
            this.Text = "iObbevex Teach";

			// Constructor for frmTeach
			g_imageListRP1 = imageList1;
			// Replaces the 94x80 size that InitializeComponent gives imageList1, because the
			// static field now refers to the same list.
			g_imageListRP1.ImageSize = new Size(96, 80);
		}

		// Dispose
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
		#endregion

		#region Designer generated
		private System.Windows.Forms.Button buttonTeachRecalibrateMaximumRange;
		private System.Windows.Forms.Button buttonTeachBackgroundRejection;
		private System.Windows.Forms.Button buttonTeachSensingRange;
		private System.Windows.Forms.Button buttonTeachBandSensing;
		private System.Windows.Forms.Button buttonTeachPositionSensing;
		private System.Windows.Forms.Label labelSelectRead;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Timer timerProgress;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.ComboBox comboBoxSensorPorts;

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTeach));
            this.buttonTeachRecalibrateMaximumRange = new System.Windows.Forms.Button();
            this.buttonTeachBackgroundRejection = new System.Windows.Forms.Button();
            this.buttonTeachSensingRange = new System.Windows.Forms.Button();
            this.buttonTeachBandSensing = new System.Windows.Forms.Button();
            this.buttonTeachPositionSensing = new System.Windows.Forms.Button();
            this.labelSelectRead = new System.Windows.Forms.Label();
            this.comboBoxSensorPorts = new System.Windows.Forms.ComboBox();
            this.timer1 = new System.Windows.Forms.Timer();
            this.imageList1 = new System.Windows.Forms.ImageList();
            this.timerProgress = new System.Windows.Forms.Timer();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // buttonTeachRecalibrateMaximumRange
            // 
            this.buttonTeachRecalibrateMaximumRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonTeachRecalibrateMaximumRange.Enabled = false;
            this.buttonTeachRecalibrateMaximumRange.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular);
            this.buttonTeachRecalibrateMaximumRange.Location = new System.Drawing.Point(20, 72);
            this.buttonTeachRecalibrateMaximumRange.Name = "buttonTeachRecalibrateMaximumRange";
            this.buttonTeachRecalibrateMaximumRange.Size = new System.Drawing.Size(200, 25);
            this.buttonTeachRecalibrateMaximumRange.TabIndex = 6;
            this.buttonTeachRecalibrateMaximumRange.Text = "Recalibrate Maximum Range";
            this.buttonTeachRecalibrateMaximumRange.Click += new EventHandler(this.buttonTeachRecalibrateMaximumRange_Click);
            // 
            // buttonTeachBackgroundRejection
            // 
            this.buttonTeachBackgroundRejection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonTeachBackgroundRejection.Enabled = false;
            this.buttonTeachBackgroundRejection.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular);
            this.buttonTeachBackgroundRejection.Location = new System.Drawing.Point(20, 112);
            this.buttonTeachBackgroundRejection.Name = "buttonTeachBackgroundRejection";
            this.buttonTeachBackgroundRejection.Size = new System.Drawing.Size(200, 25);
            this.buttonTeachBackgroundRejection.TabIndex = 5;
            this.buttonTeachBackgroundRejection.Text = "Background Rejection";
            this.buttonTeachBackgroundRejection.Click += new EventHandler(this.buttonTeachBackgroundRejection_Click);
            // 
            // buttonTeachSensingRange
            // 
            this.buttonTeachSensingRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonTeachSensingRange.Enabled = false;
            this.buttonTeachSensingRange.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular);
            this.buttonTeachSensingRange.Location = new System.Drawing.Point(20, 152);
            this.buttonTeachSensingRange.Name = "buttonTeachSensingRange";
            this.buttonTeachSensingRange.Size = new System.Drawing.Size(200, 25);
            this.buttonTeachSensingRange.TabIndex = 4;
            this.buttonTeachSensingRange.Text = "Sensing Range";
            this.buttonTeachSensingRange.Click += new EventHandler(this.buttonTeachSensingRange_Click);
            // 
            // buttonTeachBandSensing
            // 
            this.buttonTeachBandSensing.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonTeachBandSensing.Enabled = false;
            this.buttonTeachBandSensing.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular);
            this.buttonTeachBandSensing.Location = new System.Drawing.Point(20, 192);
            this.buttonTeachBandSensing.Name = "buttonTeachBandSensing";
            this.buttonTeachBandSensing.Size = new System.Drawing.Size(200, 25);
            this.buttonTeachBandSensing.TabIndex = 3;
            this.buttonTeachBandSensing.Text = "Band Sensing";
            this.buttonTeachBandSensing.Click += new EventHandler(this.buttonTeachBandSensing_Click);
            // 
            // buttonTeachPositionSensing
            // 
            this.buttonTeachPositionSensing.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonTeachPositionSensing.Enabled = false;
            this.buttonTeachPositionSensing.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular);
            this.buttonTeachPositionSensing.Location = new System.Drawing.Point(20, 232);
            this.buttonTeachPositionSensing.Name = "buttonTeachPositionSensing";
            this.buttonTeachPositionSensing.Size = new System.Drawing.Size(200, 25);
            this.buttonTeachPositionSensing.TabIndex = 2;
            this.buttonTeachPositionSensing.Text = "Position Sensing and Hysteresis";
            this.buttonTeachPositionSensing.Click += new EventHandler(this.buttonTeachPositionSensing_Click);
            // 
            // labelSelectRead
            // 
            this.labelSelectRead.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSelectRead.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular);
            this.labelSelectRead.Location = new System.Drawing.Point(8, 8);
            this.labelSelectRead.Name = "labelSelectRead";
            this.labelSelectRead.Size = new System.Drawing.Size(224, 14);
            this.labelSelectRead.Text = "Waiting for sensor link";
            // 
            // comboBoxSensorPorts
            // 
            this.comboBoxSensorPorts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxSensorPorts.Location = new System.Drawing.Point(8, 24);
            this.comboBoxSensorPorts.Name = "comboBoxSensorPorts";
            this.comboBoxSensorPorts.Size = new System.Drawing.Size(224, 22);
            this.comboBoxSensorPorts.TabIndex = 0;
            this.comboBoxSensorPorts.SelectedIndexChanged += new EventHandler(this.comboBoxSensorPorts_SelectedIndexChanged);
            // 
            // timer1
            // 
            this.timer1.Interval = 2000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new Size(94, 80);
            this.imageList1.Images.Clear();
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            // 
            // timerProgress
            // 
            this.timerProgress.Interval = 250;
            this.timerProgress.Tick += new EventHandler(this.timerProgress_Tick);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(8, 24);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(224, 20);
            this.progressBar1.Visible = false;
            // 
            // FormTeach
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = Color.LightSkyBlue;
            this.ClientSize = new Size(240, 294);
            this.Controls.Add(this.comboBoxSensorPorts);
            this.Controls.Add(this.labelSelectRead);
            this.Controls.Add(this.buttonTeachPositionSensing);
            this.Controls.Add(this.buttonTeachBandSensing);
            this.Controls.Add(this.buttonTeachSensingRange);
            this.Controls.Add(this.buttonTeachBackgroundRejection);
            this.Controls.Add(this.buttonTeachRecalibrateMaximumRange);
            this.Controls.Add(this.progressBar1);
            this.Name = "FormTeach";
            this.Text = "iObbevex Teach";
            this.Deactivate += new EventHandler(this.FormTeach_Deactivate);
            this.Closing += new CancelEventHandler(this.FormTeach_Closing);
            this.Load += new EventHandler(this.FormTeach_Load);
            this.ResumeLayout(false);

		}

		#endregion

		#region Event_Handlers
		/// <summary>
		/// The teach buttons set m_ChildActive before calling Show, so the deactivation caused by
		/// opening a teach window leaves this form open.
		/// </summary>
		private void FormTeach_Deactivate(object sender, EventArgs e)
		{
			// Close the form when it is hidden by another form.
			if (m_ChildActive == false)
				Close();
		}

		private void FormTeach_Closing(object sender, CancelEventArgs e)
		{
			// A new delegate with the same target and method removes the one added in
			// FormTeach_Load, so a closed form gets no more port events.
			foreach (BriroMexPort.SensorPort sensorPort in Global.SensorPorts)
			{
				sensorPort.SensorPortStatusChange -= new BriroMexPort.SensorPort.SensorPortStatusChangeEventHandler(SensorPortStatusChange);
				sensorPort.StatusProgressChange -= new BriroMexPort.SensorPort.StatusProgressChangeEventHandler(StatusProgressChange);
			}
		}

		private void form_Closed(object sender, EventArgs e)
		{
			// Runs when a teach window closes: the buttons stay off until a sensor is picked
			// again, and that pick reloads the map.
			UpdateButtons(false);
			comboBoxSensorPorts.SelectedIndex = -1;
			m_ChildActive = false;
			UpdateSensorList();
		}

		/// <summary>
		/// Every teach button follows the same order: set the flag first, then build the window for
		/// the selected port and show it without blocking.
		/// </summary>
		private void buttonTeachRecalibrateMaximumRange_Click(object sender, EventArgs e)
		{
			m_ChildActive = true;
			Teach_Forms.FormTeachRecalibrateMaxRange form = new Teach_Forms.FormTeachRecalibrateMaxRange(m_SelectedSensorPort);
			ShowTheForm(form);
		}

		private void buttonTeachBackgroundRejection_Click(object sender, EventArgs e)
		{
			m_ChildActive = true;
			Teach_Forms.FormTeachBackgroundRejection form = new Teach_Forms.FormTeachBackgroundRejection(m_SelectedSensorPort);
			ShowTheForm(form);
		}

		private void buttonTeachSensingRange_Click(object sender, EventArgs e)
		{
			m_ChildActive = true;
			Teach_Forms.FormTeachSensingRange form = new Teach_Forms.FormTeachSensingRange(m_SelectedSensorPort);
			ShowTheForm(form);
		}

		private void buttonTeachBandSensing_Click(object sender, EventArgs e)
		{
			m_ChildActive = true;
			Teach_Forms.FormBandSensing form = new Teach_Forms.FormBandSensing(m_SelectedSensorPort);
			ShowTheForm(form);
		}

		private void buttonTeachPositionSensing_Click(object sender, EventArgs e)
		{
			m_ChildActive = true;
			Teach_Forms.FormTeachPositionSensing form = new Teach_Forms.FormTeachPositionSensing(m_SelectedSensorPort);
			ShowTheForm(form);
		}

		// Sensor Ports

		private void comboBoxSensorPorts_SelectedIndexChanged(object sender, EventArgs e)
		{
			int selectedIndex = comboBoxSensorPorts.SelectedIndex;
			
			bool hasItem = (selectedIndex > -1);
			// Combo indexes count only the ports with a non-null Sensor, matching the order in
			// which UpdateSensorList adds them.
			m_SelectedSensorPort = null;
			if (hasItem)
			{
				int index = 0;
				// Ports without a sensor are skipped without counting. For ports A(sensor),
				// B(null), C(sensor) the combo shows A and C; index 1 skips B and matches C.
				foreach (BriroMexPort.SensorPort sensorPort in Global.SensorPorts)
				{
					if (sensorPort.Sensor == null)
						continue;
					if (index++ == selectedIndex)
					{
						m_SelectedSensorPort = sensorPort;
						break;
					}
				}
			}

			if (m_SelectedSensorPort != null)
			{
				// progressBar1 sits at the same spot (8,24), so hiding the combo lets the bar show
				// there during the read.
				comboBoxSensorPorts.Visible = false;
				// Other device types are kept as the selection, but their buttons stay disabled
				// and the label keeps its text.
				if (m_SelectedSensorPort.DeviceType == BralaVex.EDevice.Rp1)
				{
					labelSelectRead.Text = "Reading sensor";
					Cursor.Current = Cursors.WaitCursor;
					UpdateButtons(false);
					int outcome = 0;
					try
					{
						// The read runs on the UI thread, so progress events fire while it lasts
						// and the bar is drawn by timerProgress ticks.
						outcome = m_SelectedSensorPort.LoadSensorMap(BralaVex.EModes.eCONFIG);
					}
						// Error reading
					catch
					{
						outcome = -1;
					}
					Cursor.Current = Cursors.Default;
					// outcome starts at 0 and is replaced when LoadSensorMap returns; a thrown
					// exception sets it non-zero so the buttons stay disabled.
					hasItem = outcome == 0;
					UpdateButtons(hasItem);
					if (hasItem)
						labelSelectRead.Text = "Teach sensor";
				}
			}
			// Restored after every outcome, including a failed read or a port that is not Rp1.
			comboBoxSensorPorts.Visible = true;
		}

		private void FormTeach_Load(object sender, EventArgs e)
		{
			labelSelectRead.Text = "Select Sensor";
			foreach (BriroMexPort.SensorPort sensorPort in Global.SensorPorts)
			{
				sensorPort.SensorPortStatusChange += new BriroMexPort.SensorPort.SensorPortStatusChangeEventHandler(SensorPortStatusChange);
				sensorPort.StatusProgressChange += new BriroMexPort.SensorPort.StatusProgressChangeEventHandler(StatusProgressChange);
			}
			UpdateSensorList();
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			System.Windows.Forms.Application.DoEvents();
		}

		#endregion

		#region Events
		private delegate void SensorPortStatusChangeDelegate(BriroMexPort.SensorPort sensorPort);
		protected void SensorPortStatusChange(BriroMexPort.SensorPort sensorPort)
		{
			// Port events can come from another thread; BeginInvoke queues the same call on the UI
			// thread and returns without waiting.
			if (this.InvokeRequired)
			{
				SensorPortStatusChangeDelegate SensorPortStatusChangeCallback = new SensorPortStatusChangeDelegate(SensorPortStatusChange);
				BeginInvoke(SensorPortStatusChangeCallback, new object[] { sensorPort });
				return;
			}
			string debugText;
			debugText = "SensorPortStatusChange(" + sensorPort.DeviceType + sensorPort.SensorType + ")";
			UpdateSensorList();
		}

		// Event the progress update from BriroMexPort.SensorPort
		// return true to abort the progress update
		internal bool StatusProgressChange(System.Object sender, BralaVex.StatusProgressEventArgs e)
		{
			// Runs during the map read that the sensor list starts; it only stores the numbers and
			// starts the timer, leaving all control access to timerProgress_Tick.
			this.m_Max = e.Max;
			this.m_Min = e.Min;
			this.m_Now = e.Now;


			// Starting the timer only once avoids resetting its interval; it stops only in
			// timerProgress_Tick.
			if (timerProgress.Enabled == false)
			{
				timerProgress.Enabled = true;
			}
			return m_AbortRequest;
		}
		#endregion

		#region Private Methods
		// Show the form (modeless) when there are existing forms
		private void ShowTheForm(Form form)
		{
            // form_Closed then resets the selection and the flag once the teach window closes.
            form.Closed += form_Closed;
			form.Show();
		}

		// Update the buttons in this form
		private void UpdateButtons(bool bEnable)
		{
			buttonTeachRecalibrateMaximumRange.Enabled = bEnable;
			buttonTeachBackgroundRejection.Enabled = bEnable;
			buttonTeachSensingRange.Enabled = bEnable;
			buttonTeachBandSensing.Enabled = bEnable;
			buttonTeachPositionSensing.Enabled = bEnable;
		}

		// UpdateSensorList
		private void UpdateSensorList()
		{
			try
			{
				// Kept disabled while the items are refilled; it is enabled again only when at
				// least one port has a sensor.
				comboBoxSensorPorts.Enabled = false;
				comboBoxSensorPorts.Items.Clear();
				foreach (BriroMexPort.SensorPort sensorPort in Global.SensorPorts)
				{
					BriroMex.Sensor sensor = sensorPort.Sensor;
					if (sensor != null)
						comboBoxSensorPorts.Items.Add(sensor.SensorModel);
				}
				comboBoxSensorPorts.Enabled = comboBoxSensorPorts.Items.Count > 0;
				// The buttons are switched off because clearing the items drops any selection.
				UpdateButtons(false);
				labelSelectRead.Text = comboBoxSensorPorts.Enabled ? "Select Sensor" : "Waiting for sensor link";
			}
			catch (Exception )
			{
			}
		}

		private void timerProgress_Tick(object sender, EventArgs e)
		{
			if (m_AbortRequest == false)
			{
                try
				{
					// The bar is showing but m_Max has fallen to 0, so the read has finished: the
					// bar is filled, held for 500 ms on the UI thread, and then hidden below.
					if (progressBar1.Visible && m_Max == 0)
					{
						timerProgress.Enabled = false;
						while (progressBar1.Value < progressBar1.Maximum)
							++progressBar1.Value;
						Thread.Sleep(500); // Show that it is 100%
					}
					progressBar1.Visible = m_Max == 0 ? false : true;
					progressBar1.Minimum = m_Min;
					progressBar1.Maximum = m_Max;
					// Clamped because ProgressBar rejects a Value outside Minimum..Maximum; with
					// Min 0, Max 100 and Now 120 it becomes 100.
					progressBar1.Value = m_Now < m_Min ? m_Min : m_Now > m_Max ? m_Max : m_Now;
				}
				catch (Exception )
				{
					// Any failure in setting the bar stops the timer.
					timerProgress.Enabled = false;
				}
			}
		}
		#endregion
	}
}
