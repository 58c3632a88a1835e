using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TrayProgrammer.Controls
{
	/// <summary>
	/// Base of the configure and teach controls: a panel holding a group box with the channel
	/// selector, the hidden teach step counter, and the sensor port the control works on.
	/// </summary>
	internal class ucBase : System.Windows.Forms.UserControl
	{
		public delegate void ucTeachModeHandler(object sender, bool InTeachMODE);
		public delegate void ucConfigureHandler(int mType);
		public delegate void ucAccessHandler();

		/// <summary> Raised with true when a teach starts and false when it ends. </summary>
		public event ucTeachModeHandler ucTeachMode;
		public event ucConfigureHandler ucConfigureComplete;
		/// <summary> Raised when a sensor port is given, so the control reads what it may edit. </summary>
		public event ucAccessHandler ucAccess;

		protected System.Windows.Forms.Panel m_BasePanelData;
		protected System.Windows.Forms.GroupBox groupBoxBase;
		protected System.Windows.Forms.NumericUpDown numericUpDownTeachStep;
		protected TrayProgrammer.Controls.UCChannel UCChannel1;

		protected BriroMexPort.SensorPort m_SensorPort;
		protected BralaVex.EVoltageType m_ModeAcDc;

		private int m_MaximumHeight;
		private bool m_ControlEnabled;
		private bool m_InTeachmode;

		public ucBase()
		{
			InitializeComponent();
			m_BasePanelData.ControlAdded += new ControlEventHandler(m_BasePanelData_ControlAdded);
		}

		/// <summary>
		/// Mono validates every number box of a closing form, not only the focused one as Windows
		/// does, and the boxes' Validated handlers write to the sensor port: a box takes part in
		/// validation once a port is given.
		/// </summary>
		private void m_BasePanelData_ControlAdded(object sender, ControlEventArgs e)
		{
			if (e.Control is NumericUpDown)
				e.Control.CausesValidation = m_SensorPort != null;
		}

		private void InitializeComponent()
		{
			this.m_BasePanelData = new System.Windows.Forms.Panel();
			this.groupBoxBase = new System.Windows.Forms.GroupBox();
			this.UCChannel1 = new TrayProgrammer.Controls.UCChannel();
			this.numericUpDownTeachStep = new System.Windows.Forms.NumericUpDown();
			this.m_BasePanelData.SuspendLayout();
			this.groupBoxBase.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTeachStep)).BeginInit();
			this.SuspendLayout();
			// 
			// m_BasePanelData
			// 
			this.m_BasePanelData.Controls.Add(this.groupBoxBase);
			this.m_BasePanelData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_BasePanelData.Location = new System.Drawing.Point(0, 0);
			this.m_BasePanelData.Name = "m_BasePanelData";
			this.m_BasePanelData.Size = new System.Drawing.Size(296, 80);
			this.m_BasePanelData.TabIndex = 0;
			// 
			// groupBoxBase
			// 
			this.groupBoxBase.Controls.Add(this.UCChannel1);
			this.groupBoxBase.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxBase.Location = new System.Drawing.Point(0, 0);
			this.groupBoxBase.Name = "groupBoxBase";
			this.groupBoxBase.Size = new System.Drawing.Size(296, 80);
			this.groupBoxBase.TabIndex = 0;
			this.groupBoxBase.TabStop = false;
			// 
			// UCChannel1
			// 
			this.UCChannel1.Location = new System.Drawing.Point(244, 12);
			this.UCChannel1.Name = "UCChannel1";
			this.UCChannel1.TabIndex = 0;
			// 
			// numericUpDownTeachStep
			// 
			this.numericUpDownTeachStep.Name = "numericUpDownTeachStep";
			this.numericUpDownTeachStep.Visible = false;
			// 
			// ucBase
			// 
			this.Controls.Add(this.m_BasePanelData);
			this.Controls.Add(this.numericUpDownTeachStep);
			this.Name = "ucBase";
			this.Size = new System.Drawing.Size(296, 80);
			this.m_BasePanelData.ResumeLayout(false);
			this.groupBoxBase.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTeachStep)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The sensor port the control edits or teaches. Setting it reads the supply type, raises
		/// ucAccess and puts a teach control back at its first step.
		/// </summary>
		[Browsable(false)]
		public BriroMexPort.SensorPort Sensorport
		{
			get { return m_SensorPort; }
			set
			{
				m_SensorPort = value;
				if (m_SensorPort == null)
					return;
				foreach (Control control in m_BasePanelData.Controls)
					control.CausesValidation = true;
				m_ModeAcDc = m_SensorPort.eVoltageType;
				if (ucAccess != null)
					ucAccess();
				numericUpDownTeachStep.Value = numericUpDownTeachStep.Minimum;
				if (numericUpDownTeachStep.Maximum > numericUpDownTeachStep.Minimum)
					numericUpDownTeachStep.Value = numericUpDownTeachStep.Minimum + 1;
			}
		}

		/// <summary> The channel picked in the channel selector, 1 or 2. </summary>
		[Browsable(false)]
		public byte Channel
		{
			get { return UCChannel1.SelectedChannel; }
		}

		/// <summary> The height the control needs to show all it holds. </summary>
		public int MaximumHeight
		{
			get { return m_MaximumHeight; }
			set { m_MaximumHeight = value; }
		}

		/// <summary> Set by the control when the sensor lets it edit or teach anything. </summary>
		public bool ControlEnabled
		{
			get { return m_ControlEnabled; }
			set { m_ControlEnabled = value; }
		}

		public bool InTeachmode
		{
			get { return m_InTeachmode; }
			set { m_InTeachmode = value; }
		}

		/// <summary>
		/// Mono lays an up-down box's text under its buttons, where a right-aligned number is
		/// drawn unseen: the control's number boxes show theirs on the left.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			foreach (Control control in m_BasePanelData.Controls)
				if (control is NumericUpDown)
					((NumericUpDown)control).TextAlign = HorizontalAlignment.Left;
			base.OnLoad(e);
		}

		/// <summary> Marks the start (true) or end (false) of a teach and tells the host. </summary>
		protected void TeachMode(object sender, bool InTeachMODE)
		{
			m_InTeachmode = InTeachMODE;
			if (ucTeachMode != null)
				ucTeachMode(sender, InTeachMODE);
		}
	}
}
