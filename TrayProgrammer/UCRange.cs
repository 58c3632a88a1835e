/*
 * Shows and edits two distance setpoints for sensor channel 1 or 2, keeping two NumericUpDown
 * boxes and a double-thumb slider in step. When the control is accessed, it reads raw strings from
 * the sensor port's memory map, works out the allowed maximum, and loads the boxes, slider and
 * band-sensing checkbox while m_Init is set, so the change handlers do not write anything back.
 * After loading, any box edit runs SetValues, which writes both setpoints into the memory map and
 * moves the slider. Slider moves set the boxes, and those edits go through the same path.
 * Memory-map values are 100 times the box values; for example, a raw "1250" shows as 12.5 mm.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace TrayProgrammer
{
	namespace Controls
	{
		/// <summary>
		/// Description	: Configure the Sensing Range of the Detection function of the sensor
		/// </summary>  		 
		internal class UCRange : ucBase
		{
			private System.Windows.Forms.NumericUpDown numericUpDownOperate;
			private System.Windows.Forms.NumericUpDown numericUpDownRelease;
			private System.Windows.Forms.Label labelOperate;
			private System.Windows.Forms.Label labelRelease;
			/// <summary>
			/// Required designer variable.
			/// </summary>
			private System.ComponentModel.IContainer components = null;
			private TrayConfigurationUtility.UCDblSplitter ucDblSplitter1;
			/// <summary>
			/// Created with the control; the constructor reads the user access level from it once.
			/// </summary>
			private CytaVel.RegistrySettings m_RegSettings = new CytaVel.RegistrySettings();
			private System.Windows.Forms.Label labelNear;
			private System.Windows.Forms.Label labelHysteresis;
			private System.Windows.Forms.Label label1;
			private System.Windows.Forms.Label label2;
			private System.Windows.Forms.Label label3;
			private System.Windows.Forms.CheckBox checkBoxBandSensing;
			private System.Windows.Forms.Panel panelOutputOn;
			private System.Windows.Forms.Panel panelOutputOff;
			private System.Windows.Forms.Panel panelHysteresis;
			private System.Windows.Forms.GroupBox groupBoxRange;
			private System.Windows.Forms.Label labelRange;
			private System.Windows.Forms.Label labelFar;
			/// <summary>
			/// True only while UCRange_ucAccess loads values, so that value-changed and
			/// checked-changed handlers skip writing to the memory map during the load.
			/// </summary>
			private bool m_Init;
			private int m_UserAccessLevel;
			/// <summary>
			/// Set to 95 percent of dMaxRel on each access; for example, a dMaxRel of 22 gives
			/// 20.9.
			/// </summary>
			private decimal dMaxFarBand;
			/// <summary>
			/// Largest setpoint in box units, which is raw units divided by 100; this decimal
			/// constructor gives 3000 with scale 2, that is 30.00, until the first access replaces
			/// it.
			/// </summary>
			private decimal dMaxRel = new Decimal(3000, 0, 0, false, 2);

			/// <summary>
			/// Configuration complete notification for the upper layer
			/// </summary>
			public delegate void UserControlConfigureHandler(int mType);
			/// <summary>
			/// Raised from UCRange_ucConfigureComplete with the same dataset type it received.
			/// </summary>
			public event UserControlConfigureHandler UserControlConfigureComplete;

			/// <summary>
			/// UI constructor
			/// </summary>
			public UCRange()
			{
				InitializeComponent();
				m_UserAccessLevel = m_RegSettings.UserAccessLevel;
				// Records the height set by the designer (136) as the base class's maximum height,
				// so it must follow InitializeComponent.
				base.MaximumHeight = this.Height;
			}
			/// <summary>
			/// General resource dispose implementation.
			/// </summary>
			protected override void Dispose( bool disposing )
			{
				if( disposing )
				{
					if(components != null)
						components.Dispose();
				}
				base.Dispose( disposing );
			}

			#region Designer generated code
			/// <summary>
			/// Required method for Designer support - do not modify
			/// the contents of this method with the code editor.
			/// </summary>
			private void InitializeComponent()
			{
				this.numericUpDownOperate = new System.Windows.Forms.NumericUpDown();
				this.numericUpDownRelease = new System.Windows.Forms.NumericUpDown();
				this.labelOperate = new System.Windows.Forms.Label();
				this.labelRelease = new System.Windows.Forms.Label();
				this.labelNear = new System.Windows.Forms.Label();
				this.labelFar = new System.Windows.Forms.Label();
				this.labelHysteresis = new System.Windows.Forms.Label();
				this.panelOutputOn = new System.Windows.Forms.Panel();
				this.panelOutputOff = new System.Windows.Forms.Panel();
				this.panelHysteresis = new System.Windows.Forms.Panel();
				this.ucDblSplitter1 = new TrayConfigurationUtility.UCDblSplitter();
				this.groupBoxRange = new System.Windows.Forms.GroupBox();
				this.labelRange = new System.Windows.Forms.Label();
				this.label1 = new System.Windows.Forms.Label();
				this.label2 = new System.Windows.Forms.Label();
				this.label3 = new System.Windows.Forms.Label();
				this.checkBoxBandSensing = new System.Windows.Forms.CheckBox();
				this.m_BasePanelData.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.numericUpDownTeachStep)).BeginInit();
				this.groupBoxBase.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.numericUpDownOperate)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.numericUpDownRelease)).BeginInit();
				this.panelOutputOn.SuspendLayout();
				this.panelOutputOff.SuspendLayout();
				this.panelHysteresis.SuspendLayout();
				this.groupBoxRange.SuspendLayout();
				this.SuspendLayout();
				// 
				// m_BasePanelData
				// 
				this.m_BasePanelData.Controls.Add(this.panelOutputOff);
				this.m_BasePanelData.Controls.Add(this.numericUpDownOperate);
				this.m_BasePanelData.Controls.Add(this.labelOperate);
				this.m_BasePanelData.Controls.Add(this.labelRelease);
				this.m_BasePanelData.Controls.Add(this.numericUpDownRelease);
				this.m_BasePanelData.Controls.Add(this.panelOutputOn);
				this.m_BasePanelData.Dock = System.Windows.Forms.DockStyle.Fill;
				this.m_BasePanelData.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.m_BasePanelData.Name = "m_BasePanelData";
				this.m_BasePanelData.Size = new System.Drawing.Size(296, 136);
				this.m_BasePanelData.Controls.SetChildIndex(this.groupBoxBase, 0);
				this.m_BasePanelData.Controls.SetChildIndex(this.panelOutputOn, 0);
				this.m_BasePanelData.Controls.SetChildIndex(this.numericUpDownRelease, 0);
				this.m_BasePanelData.Controls.SetChildIndex(this.labelRelease, 0);
				this.m_BasePanelData.Controls.SetChildIndex(this.labelOperate, 0);
				this.m_BasePanelData.Controls.SetChildIndex(this.numericUpDownOperate, 0);
				this.m_BasePanelData.Controls.SetChildIndex(this.panelOutputOff, 0);
				// 
				// UCChannel1
				// 
				this.UCChannel1.Location = new System.Drawing.Point(246, 8);
				this.UCChannel1.Name = "UCChannel1";
				this.UCChannel1.Size = new System.Drawing.Size(46, 22);
				// 
				// numericUpDownTeachStep
				// 
				this.numericUpDownTeachStep.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.numericUpDownTeachStep.Name = "numericUpDownTeachStep";
				// 
				// groupBoxBase
				// 
				this.groupBoxBase.Controls.Add(this.checkBoxBandSensing);
				this.groupBoxBase.Controls.Add(this.label2);
				this.groupBoxBase.Controls.Add(this.label1);
				this.groupBoxBase.Controls.Add(this.groupBoxRange);
				this.groupBoxBase.Controls.Add(this.panelHysteresis);
				this.groupBoxBase.Controls.Add(this.label3);
				this.groupBoxBase.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.groupBoxBase.Name = "groupBoxBase";
				this.groupBoxBase.Size = new System.Drawing.Size(296, 136);
				this.groupBoxBase.Text = "Step 4: Modify Sensing Range";
				this.groupBoxBase.Controls.SetChildIndex(this.label3, 0);
				this.groupBoxBase.Controls.SetChildIndex(this.panelHysteresis, 0);
				this.groupBoxBase.Controls.SetChildIndex(this.UCChannel1, 0);
				this.groupBoxBase.Controls.SetChildIndex(this.groupBoxRange, 0);
				this.groupBoxBase.Controls.SetChildIndex(this.label1, 0);
				this.groupBoxBase.Controls.SetChildIndex(this.label2, 0);
				this.groupBoxBase.Controls.SetChildIndex(this.checkBoxBandSensing, 0);
				// 
				// numericUpDownOperate
				// 
				this.numericUpDownOperate.DecimalPlaces = 1;
				this.numericUpDownOperate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.numericUpDownOperate.Increment = new System.Decimal(new int[] {
																					   1,
																					   0,
																					   0,
																					   65536});
				this.numericUpDownOperate.Location = new System.Drawing.Point(112, 48);
				this.numericUpDownOperate.Maximum = new System.Decimal(new int[] {
																					 65535,
																					 0,
																					 0,
																					 131072});
				this.numericUpDownOperate.Name = "numericUpDownOperate";
				this.numericUpDownOperate.Size = new System.Drawing.Size(56, 21);
				this.numericUpDownOperate.TabIndex = 19;
				this.numericUpDownOperate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				this.numericUpDownOperate.Validated += new System.EventHandler(this.numericUpDownOperate_ValueChanged);
				this.numericUpDownOperate.ValueChanged += new System.EventHandler(this.numericUpDownOperate_ValueChanged);
				// 
				// numericUpDownRelease
				// 
				this.numericUpDownRelease.DecimalPlaces = 1;
				this.numericUpDownRelease.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.numericUpDownRelease.Increment = new System.Decimal(new int[] {
																					   1,
																					   0,
																					   0,
																					   65536});
				this.numericUpDownRelease.Location = new System.Drawing.Point(112, 72);
				this.numericUpDownRelease.Maximum = new System.Decimal(new int[] {
																					 65535,
																					 0,
																					 0,
																					 131072});
				this.numericUpDownRelease.Name = "numericUpDownRelease";
				this.numericUpDownRelease.Size = new System.Drawing.Size(56, 21);
				this.numericUpDownRelease.TabIndex = 20;
				this.numericUpDownRelease.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				this.numericUpDownRelease.Validated += new System.EventHandler(this.numericUpDownRelease_ValueChanged);
				this.numericUpDownRelease.ValueChanged += new System.EventHandler(this.numericUpDownRelease_ValueChanged);
				// 
				// labelOperate
				// 
				this.labelOperate.BackColor = System.Drawing.SystemColors.Control;
				this.labelOperate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.labelOperate.Location = new System.Drawing.Point(16, 51);
				this.labelOperate.Name = "labelOperate";
				this.labelOperate.Size = new System.Drawing.Size(88, 16);
				this.labelOperate.TabIndex = 21;
				this.labelOperate.Text = "Operate Point:";
				this.labelOperate.TextAlign = System.Drawing.ContentAlignment.TopRight;
				// 
				// labelRelease
				// 
				this.labelRelease.BackColor = System.Drawing.SystemColors.Control;
				this.labelRelease.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.labelRelease.Location = new System.Drawing.Point(16, 75);
				this.labelRelease.Name = "labelRelease";
				this.labelRelease.Size = new System.Drawing.Size(88, 16);
				this.labelRelease.TabIndex = 22;
				this.labelRelease.Text = "Release Point:";
				this.labelRelease.TextAlign = System.Drawing.ContentAlignment.TopRight;
				// 
				// labelNear
				// 
				this.labelNear.BackColor = System.Drawing.Color.Lime;
				this.labelNear.Dock = System.Windows.Forms.DockStyle.Fill;
				this.labelNear.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.labelNear.Location = new System.Drawing.Point(0, 0);
				this.labelNear.Name = "labelNear";
				this.labelNear.Size = new System.Drawing.Size(64, 16);
				this.labelNear.TabIndex = 0;
				this.labelNear.Text = "Output On";
				// 
				// labelFar
				// 
				this.labelFar.BackColor = System.Drawing.Color.Silver;
				this.labelFar.Dock = System.Windows.Forms.DockStyle.Fill;
				this.labelFar.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.labelFar.Location = new System.Drawing.Point(0, 0);
				this.labelFar.Name = "labelFar";
				this.labelFar.Size = new System.Drawing.Size(64, 16);
				this.labelFar.TabIndex = 24;
				this.labelFar.Text = "Output Off";
				// 
				// labelHysteresis
				// 
				this.labelHysteresis.BackColor = System.Drawing.Color.Yellow;
				this.labelHysteresis.Dock = System.Windows.Forms.DockStyle.Fill;
				this.labelHysteresis.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.labelHysteresis.Location = new System.Drawing.Point(0, 0);
				this.labelHysteresis.Name = "labelHysteresis";
				this.labelHysteresis.Size = new System.Drawing.Size(64, 16);
				this.labelHysteresis.TabIndex = 25;
				this.labelHysteresis.Text = "Hysteresis";
				// 
				// panelOutputOn
				// 
				this.panelOutputOn.BackColor = System.Drawing.Color.PaleTurquoise;
				this.panelOutputOn.Controls.Add(this.labelNear);
				this.panelOutputOn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.panelOutputOn.Location = new System.Drawing.Point(224, 40);
				this.panelOutputOn.Name = "panelOutputOn";
				this.panelOutputOn.Size = new System.Drawing.Size(64, 16);
				this.panelOutputOn.TabIndex = 26;
				// 
				// panelOutputOff
				// 
				this.panelOutputOff.BackColor = System.Drawing.Color.PaleGreen;
				this.panelOutputOff.Controls.Add(this.labelFar);
				this.panelOutputOff.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.panelOutputOff.Location = new System.Drawing.Point(224, 56);
				this.panelOutputOff.Name = "panelOutputOff";
				this.panelOutputOff.Size = new System.Drawing.Size(64, 16);
				this.panelOutputOff.TabIndex = 27;
				// 
				// panelHysteresis
				// 
				this.panelHysteresis.BackColor = System.Drawing.Color.LightSalmon;
				this.panelHysteresis.Controls.Add(this.labelHysteresis);
				this.panelHysteresis.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.panelHysteresis.Location = new System.Drawing.Point(224, 72);
				this.panelHysteresis.Name = "panelHysteresis";
				this.panelHysteresis.Size = new System.Drawing.Size(64, 16);
				this.panelHysteresis.TabIndex = 28;
				// 
				// ucDblSplitter1
				// 
				this.ucDblSplitter1.BackColor = System.Drawing.Color.White;
				this.ucDblSplitter1.CanCross = false;
				this.ucDblSplitter1.Crossed = false;
				this.ucDblSplitter1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.ucDblSplitter1.Location = new System.Drawing.Point(3, 8);
				this.ucDblSplitter1.Name = "ucDblSplitter1";
				this.ucDblSplitter1.Size = new System.Drawing.Size(203, 21);
				this.ucDblSplitter1.TabIndex = 29;
				this.ucDblSplitter1.Value1Changed += new TrayConfigurationUtility.UCDblSplitter.Value1Changed_Handler(this.ucDblSplitter1_Value1Changed);
				this.ucDblSplitter1.Load += new System.EventHandler(this.ucDblSplitter1_Load);
				this.ucDblSplitter1.VisibleChanged += new System.EventHandler(this.ucDblSplitter1_VisibleChanged);
				this.ucDblSplitter1.Value2Changed += new TrayConfigurationUtility.UCDblSplitter.Value2Changed_Handler(this.ucDblSplitter1_Value2Changed);
				this.ucDblSplitter1.ColorsChanged += new TrayConfigurationUtility.UCDblSplitter.ColorsChanged_Handler(this.ucDblSplitter1_ColorsChanged);
				// 
				// groupBoxRange
				// 
				this.groupBoxRange.Controls.Add(this.ucDblSplitter1);
				this.groupBoxRange.Controls.Add(this.labelRange);
				this.groupBoxRange.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.groupBoxRange.Location = new System.Drawing.Point(80, 96);
				this.groupBoxRange.Name = "groupBoxRange";
				this.groupBoxRange.Size = new System.Drawing.Size(208, 32);
				this.groupBoxRange.TabIndex = 1;
				this.groupBoxRange.TabStop = false;
				this.groupBoxRange.VisibleChanged += new System.EventHandler(this.groupBoxRange_VisibleChanged);
				// 
				// labelRange
				// 
				this.labelRange.BackColor = System.Drawing.Color.White;
				this.labelRange.Location = new System.Drawing.Point(24, 8);
				this.labelRange.Name = "labelRange";
				this.labelRange.TabIndex = 30;
				// 
				// label1
				// 
				this.label1.Location = new System.Drawing.Point(173, 51);
				this.label1.Name = "label1";
				this.label1.Size = new System.Drawing.Size(24, 16);
				this.label1.TabIndex = 29;
				this.label1.Text = "mm";
				// 
				// label2
				// 
				this.label2.Location = new System.Drawing.Point(173, 75);
				this.label2.Name = "label2";
				this.label2.Size = new System.Drawing.Size(24, 16);
				this.label2.TabIndex = 30;
				this.label2.Text = "mm";
				// 
				// label3
				// 
				this.label3.BackColor = System.Drawing.Color.Black;
				this.label3.ForeColor = System.Drawing.Color.White;
				this.label3.Location = new System.Drawing.Point(8, 102);
				this.label3.Name = "label3";
				this.label3.Size = new System.Drawing.Size(72, 25);
				this.label3.TabIndex = 0;
				this.label3.Text = "Sensor Face";
				this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				// 
				// checkBoxBandSensing
				// 
				this.checkBoxBandSensing.Location = new System.Drawing.Point(16, 22);
				this.checkBoxBandSensing.Name = "checkBoxBandSensing";
				this.checkBoxBandSensing.Size = new System.Drawing.Size(128, 24);
				this.checkBoxBandSensing.TabIndex = 31;
				this.checkBoxBandSensing.Text = "Enable Band Sensing";
				this.checkBoxBandSensing.CheckedChanged += new System.EventHandler(this.checkBoxBandSensing_CheckedChanged);
				// 
				// UCRange
				// 
				this.Name = "UCRange";
				this.Size = new System.Drawing.Size(296, 136);
				this.ucAccess += new TrayProgrammer.Controls.ucBase.ucAccessHandler(this.UCRange_ucAccess);
				this.ucConfigureComplete += new TrayProgrammer.Controls.ucBase.ucConfigureHandler(this.UCRange_ucConfigureComplete);
				this.m_BasePanelData.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this.numericUpDownTeachStep)).EndInit();
				this.groupBoxBase.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this.numericUpDownOperate)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.numericUpDownRelease)).EndInit();
				this.panelOutputOn.ResumeLayout(false);
				this.panelOutputOff.ResumeLayout(false);
				this.panelHysteresis.ResumeLayout(false);
				this.groupBoxRange.ResumeLayout(false);
				this.ResumeLayout(false);
			}
			#endregion

			#region Event handler implementation

			/// <summary>
			/// When the control gains focus this handler is called.
			/// This programming step executes every time the control gains focus 
			/// to refresh the current settings from the sensor.
			/// </summary>
			/// <remarks>Used from ucAccess handler shared by all controls</remarks>
			private void UCRange_ucAccess()
			{
				// Reads the current sensor setup into the controls; every value is a raw string,
				// and an empty string is treated as 0 or false.
				string sRaw = string.Empty;
				decimal dFarOfRange;

				// Setting the boxes and the checkbox below raises their change events; this flag
				// makes those handlers return without writing to the sensor.
				m_Init = true;

				sRaw = m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.DEFRANGE1REL);
				if(sRaw.Length == 0)
				{
					sRaw = m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.MAXALLOWABLERANGERST);
				}
				else
				{
					// A present DEFRANGE1REL value is widened by 10 percent, but the
					// MAXALLOWABLERANGERST fallback is used as it is; for example, "2000" becomes
					// 2200, so dMaxRel is 22 and dMaxFarBand is 20.9.
					dFarOfRange = Convert.ToDecimal(sRaw);
					dFarOfRange = dFarOfRange + ((dFarOfRange * (Decimal)0.1));
					sRaw = dFarOfRange.ToString();
				}
				if(sRaw.Length == 0)
				{
					// With neither value present, the maximum falls to 0.
					sRaw = "0";
				}
				dMaxRel = Convert.ToDecimal(sRaw) / 100;
				dMaxFarBand = dMaxRel * (decimal)0.95;

				BralaVex.EMemoryID eReset = BralaVex.EMemoryID.PRGMATRIX18;
				BralaVex.EMemoryID eOperate = BralaVex.EMemoryID.None;
				BralaVex.EMemoryID eRelease = BralaVex.EMemoryID.None;
				BralaVex.EMemoryID eChanOp = BralaVex.EMemoryID.None;
				BralaVex.EMemoryID eChanRel = BralaVex.EMemoryID.None;
				BralaVex.EMemoryID eFunc = BralaVex.EMemoryID.None;
				bool bReset;
				bool bFlag1, bFlag2;
				bool bFunc;
				decimal dOperate;
				decimal dRelease;
				decimal dTmp;
				BralaVex.EMemoryID eFlag;
				bool bFlag;
				// Selects the setpoint registers and enable flags for this channel; any channel
				// other than 1 or 2 asserts and leaves them as None.
				switch(Channel)
				{
					case 1:
						eOperate = BralaVex.EMemoryID.OPRANGE1RST;
						eRelease = BralaVex.EMemoryID.RELRANGE1RST;
						eChanOp = BralaVex.EMemoryID.PRGMATRIX21;
						eChanRel = BralaVex.EMemoryID.PRGMATRIX23;
						break;
					case 2:
						eOperate = BralaVex.EMemoryID.OPRANGE2RST;
						eRelease = BralaVex.EMemoryID.RELRANGE2RST;
						eChanOp = BralaVex.EMemoryID.PRGMATRIX22;
						eChanRel = BralaVex.EMemoryID.PRGMATRIX24;
						break;
					default:
						Trace.Assert(false, "Error", "Unknown value!" + Channel.ToString());
						break;
				}
				// if OptionSettings Reset is On the control is Visible
				sRaw = m_SensorPort.SensorMap.RawValue(eReset);
				// The channel selector is visible only when the PRGMATRIX18 option is on.
				bReset = (sRaw.Length > 0) ? Convert.ToBoolean(sRaw) : false;
				this.UCChannel1.Visible = bReset;
				sRaw = m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.PRGMATRIX21);
				bFlag1 = (sRaw.Length > 0) ? Convert.ToBoolean(sRaw) : false;
				sRaw = m_SensorPort.SensorMap.RawValue(BralaVex.EMemoryID.PRGMATRIX22);
				bFlag2 = (sRaw.Length > 0) ? Convert.ToBoolean(sRaw) : false;
				// Each channel button is enabled only when the option is on and that channel's own
				// flag is on.
				this.UCChannel1.Channel1Enabled = bReset & bFlag1;
				this.UCChannel1.Channel2Enabled = bReset & bFlag2;
				// if EnableSetpoints is On the control is Enabled
				sRaw = m_SensorPort.SensorMap.RawValue(eChanOp);
				bFunc = (sRaw.Length > 0) ? Convert.ToBoolean(sRaw) : false;
				// The boxes follow the channel's setpoint flag alone; the sensor-type test below
				// narrows only ControlEnabled.
				this.numericUpDownOperate.Enabled = bFunc;
				this.numericUpDownRelease.Enabled = bFunc;
				// check sensor type
				bFunc &= ((int)m_SensorPort.Sensor.ESensorType >= 4);
				this.ControlEnabled = bFunc;
				// if EnableSetpoints is On the control is Enabled
				sRaw = m_SensorPort.SensorMap.RawValue(eChanRel);
				bFunc = (sRaw.Length > 0) ? Convert.ToBoolean(sRaw) : false;
				this.checkBoxBandSensing.Enabled = bFunc;
				// set all control to 0 initially but not reflect the changes in memory
				this.Operate  = "0";
				this.Release  = "0";
				dTmp = dMaxRel * 100;
				this.ReleaseMax = dTmp.ToString();
				this.OperateMax = dTmp.ToString();
				sRaw = m_SensorPort.SensorMap.RawValue(eOperate);
				dOperate = (sRaw.Length > 0) ? Convert.ToDecimal(sRaw) : 0;
				sRaw = m_SensorPort.SensorMap.RawValue(eRelease);
				dRelease = (sRaw.Length > 0) ? Convert.ToDecimal(sRaw) : 0;
				// Stored setpoints in the wrong order are shown swapped, so the Release box always
				// holds the larger value; for example, operate 3000 and release 1000 show as
				// Operate 10.0 and Release 30.0, and the slider gets (dMaxRel, 10, 30).
				if(dOperate > dRelease)
				{
					// bandpass
					this.Release = dOperate.ToString();
					this.Operate = dRelease.ToString();
					// convert output for the slider control					
					ucDblSplitter1.SetValues(dMaxRel, dRelease / 100, dOperate / 100);		// set control and track colours
				}
				else
				{
					// standard
					this.Release = dRelease.ToString();
					this.Operate = dOperate.ToString();
					// convert output for the slider control
					ucDblSplitter1.SetValues(dMaxRel, dOperate / 100, dRelease / 100);		// set control and track colours
				}
				// and it's checkbox
				eFlag = BralaVex.EMemoryID.None;
				switch(Channel)
				{
					case 1:
						eFlag = BralaVex.EMemoryID.TYPEFLAG1RST3;
						break;
					case 2:
						eFlag = BralaVex.EMemoryID.TYPEFLAG2RST3;
						break;
					default:
						Trace.Assert(false, "Error", "Unknown value!" + Channel.ToString());
						break;
				}
				sRaw = m_SensorPort.SensorMap.RawValue(eFlag);
				bFlag = (sRaw.Length > 0) ? Convert.ToBoolean(sRaw) : false;
				// Raises CheckedChanged, but m_Init is still true, so the flag is not written
				// back.
				checkBoxBandSensing.Checked = bFlag;
				// change slider aspect
				ucDblSplitter1.Crossed = checkBoxBandSensing.Checked;

				// Picks the per-channel output-polarity flag, which sets how the slider shows its
				// near zone.
				switch(Channel)
				{
					case 1:
						eFunc = BralaVex.EMemoryID.TYPEFLAG1RST0;
						break;
					case 2:
						eFunc = BralaVex.EMemoryID.TYPEFLAG2RST0;
						break;
					default:
						Trace.Assert(false, "Error", "Unknown value!" + Channel.ToString());
						break;
				}
				
				// synchronise the displayed status with actual data
				this.m_SensorPort_SensorDataChange(m_SensorPort, eFunc);
				// data ready
				this.m_SensorPort.SensorDataChange += new BriroMexPort.SensorPort.SensorDataChangeEventHandler(this.m_SensorPort_SensorDataChange);
				// Cleared only at the end, so any exception above leaves the change handlers
				// muted.
				m_Init = false;
			}
			/// <summary>
			/// When the control looses focus this handler is called.
			/// It refreshes the output labels and forwards the notification.
			/// </summary>
			/// <param name="mType">Dataset type used in programming step</param>
			/// <remarks>Used from ucAccess handler shared by all controls</remarks>
			private void UCRange_ucConfigureComplete(int mType)
			{
				// Refreshes the Output On/Off captions from this channel's polarity flag; a
				// channel other than 1 or 2 reads memory ID None.
				BralaVex.EMemoryID eFunc = BralaVex.EMemoryID.None;

				switch(Channel)
				{
					case 1:
						eFunc = BralaVex.EMemoryID.TYPEFLAG1RST0;
						break;
					case 2:
						eFunc = BralaVex.EMemoryID.TYPEFLAG2RST0;
						break;
				}
				string sRaw = m_SensorPort.SensorMap.RawValue(eFunc);
				bool bFunc = (sRaw.Length > 0) ? Convert.ToBoolean(sRaw) : false;
				// When the flag is true the near zone reads Output On and the far zone Output Off;
				// otherwise the captions are swapped.
				this.labelNear.Text = "Output " + ((bFunc) ? "On" : "Off");
				this.labelFar.Text = "Output " + ((bFunc) ? "Off" : "On");
				// forward to upper layer
				UserControlConfigureComplete(mType);
			}
			/// <summary>
			/// When the checkbox value changes this handler is called.
			/// This function deals with changes in the band sensing settings (enforcing
			/// checkbox rules).
			/// </summary>
			private void SetStandardBandPass()			
			{
				// With band sensing on, the two boxes are captioned as near and far setpoints
				// instead of operate and release points.
				if(checkBoxBandSensing.Checked)
				{
					this.labelOperate.Text = "Near Setpoint:";
					this.labelRelease.Text = "Far Setpoint:";
				}
				else
				{
					this.labelOperate.Text = "Operate Point:";
					this.labelRelease.Text = "Release Point:";
				}
				BralaVex.EMemoryID eFlag = BralaVex.EMemoryID.None;
				switch(Channel)
				{
					case 1:
						eFlag = BralaVex.EMemoryID.TYPEFLAG1RST3;
						break;
					case 2:
						eFlag = BralaVex.EMemoryID.TYPEFLAG2RST3;
						break;
					default:
						Trace.Assert(false, "Error", "Unknown value!" + Channel.ToString());
						break;
				}
				// Stores the band-sensing flag for this channel and then rewrites both setpoints,
				// because SetOperate and SetRelease choose their source box from the checkbox
				// state.
				m_SensorPort.SensorMap.Value(eFlag, checkBoxBandSensing.Checked);
				SetValues();
				// change slider aspect
				ucDblSplitter1.Crossed = checkBoxBandSensing.Checked;
			}
			private void radioButtonStandard_CheckedChanged(object sender, System.EventArgs e)
			{
				if(!m_Init)
				{
					SetStandardBandPass();
					this.Refresh();
				}
			}
			/// <summary>
			/// Ignored during loading; otherwise it stores the flag and setpoints and repaints.
			/// </summary>
			private void checkBoxBandSensing_CheckedChanged(object sender, System.EventArgs e)
			{
				if(!m_Init)
				{
					SetStandardBandPass();
					this.Refresh();
				}
			}
			/// <summary>
			/// Writes this channel's operate register while the boxes are in order (Operate not
			/// above Release) or the slider allows crossing, and otherwise pulls both boxes back
			/// from the slider.
			/// </summary>
			private void SetOperate()
			{
				BralaVex.EMemoryID eOperate = BralaVex.EMemoryID.None;
				decimal dL, dM, dR;
		
				switch(Channel)
				{
					case 1:
						eOperate = BralaVex.EMemoryID.OPRANGE1RST;
						break;
					case 2:
						eOperate = BralaVex.EMemoryID.OPRANGE2RST;
						break;
					default:
						Trace.Assert(false, "Error", "Unknown value!" + Channel.ToString());
						break;
				}
						
				// With band sensing on, the operate register gets the Release box's value, and the
				// release register gets the Operate box's value in SetRelease.
				if(ucDblSplitter1.CanCross || 
					(!ucDblSplitter1.CanCross && (numericUpDownOperate.Value <= numericUpDownRelease.Value)))
				{
					// treat CanCross as bandpass
					m_SensorPort.SensorMap.Value(eOperate, (checkBoxBandSensing.Checked) ? Release : Operate);
					// and slider
					ucDblSplitter1.SetValues(numericUpDownOperate.Value, numericUpDownRelease.Value);
				}
				else
				{
					// slider is in a state determinable by band pass or lower limit is higher then upper limit
					dL = 0;	// min
					dM = 0;	// center of split
					dR = 0;	// max
					// Reads the slider's three values; its middle and right values become Operate
					// and Release.
					ucDblSplitter1.GetValues(ref dL, ref dM, ref dR);
					// use the slider's position and update controls
					numericUpDownOperate.Value = dM;
					numericUpDownRelease.Value = dR;
				}

			}
			/// <summary>
			/// Also wired to Validated, so leaving the box rewrites both setpoints even when the
			/// value did not change.
			/// </summary>
			private void numericUpDownOperate_ValueChanged(object sender, System.EventArgs e)
			{
				if(!m_Init)
				{
					SetValues();
				}
			}
			/// <summary>
			/// Mirror of SetOperate for the release register, using the same ordering test and
			/// slider fallback.
			/// </summary>
			private void SetRelease()
			{
				BralaVex.EMemoryID eRelease = BralaVex.EMemoryID.None;
				decimal dL, dM, dR;
		
				switch(Channel)
				{
					case 1:
						eRelease = BralaVex.EMemoryID.RELRANGE1RST;
						break;
					case 2:
						eRelease = BralaVex.EMemoryID.RELRANGE2RST;
						break;
					default:
						Trace.Assert(false, "Error", "Unknown value!" + Channel.ToString());
						break;
				}

				if(ucDblSplitter1.CanCross ||
					(!ucDblSplitter1.CanCross && (numericUpDownOperate.Value <= numericUpDownRelease.Value)))
				{
					// treat CanCross as bandpass
					m_SensorPort.SensorMap.Value(eRelease, (checkBoxBandSensing.Checked) ? Operate : Release);
					// and slider
					ucDblSplitter1.SetValues(numericUpDownOperate.Value, numericUpDownRelease.Value);
				}
				else
				{
					// slider is in a state determinable by band pass or lower limit is higher then upper limit
					dL = 0;	// min
					dM = 0;	// center of split
					dR = 0;	// max
					ucDblSplitter1.GetValues(ref dL, ref dM, ref dR);
					// use the slider's position and update controls
					numericUpDownOperate.Value = dM;
					numericUpDownRelease.Value = dR;
				}
			}
			private void numericUpDownRelease_ValueChanged(object sender, System.EventArgs e)
			{
				if(!m_Init)
				{
					SetValues();
				}
			}
			/// <summary>
			/// Release is written before Operate; both use the same ordering test, so either both
			/// write or both fall back to the slider.
			/// </summary>
			private void SetValues()
			{
				this.SetRelease();
				this.SetOperate();
			}
			#endregion
			#region Consumed ucDblSplitter event handler implementation
			private void ucDblSplitter1_Load(object sender, System.EventArgs e)
			{
				// init wdth
				ucDblSplitter1.Width = groupBoxRange.Width - 5;
			}
			private void ucDblSplitter1_Value1Changed(decimal Value1)
			{
				// Slider values above the box maximum are clamped, because assigning a Value above
				// Maximum to a NumericUpDown throws.
				numericUpDownOperate.Value = (Value1 > numericUpDownOperate.Maximum) ? numericUpDownOperate.Maximum : Value1;
			}
			private void ucDblSplitter1_Value2Changed(decimal Value2)
			{
				numericUpDownRelease.Value = (Value2 > numericUpDownRelease.Maximum) ? numericUpDownRelease.Maximum : Value2;
			}
			private void ucDblSplitter1_ColorsChanged(System.Drawing.Color clrOperate, System.Drawing.Color clrHysteresis, System.Drawing.Color clrRelease)
			{
				// The legend panels and labels take the slider's zone colours: operate for the
				// near label, release for the far label, and the hysteresis colour for the middle.
				this.labelHysteresis.BackColor = clrHysteresis;
				panelHysteresis.BackColor = clrHysteresis;
				this.labelFar.BackColor = clrRelease;
				panelOutputOff.BackColor = clrRelease;
				this.labelNear.BackColor = clrOperate;
				panelOutputOn.BackColor = clrOperate;
			}
			private void ucDblSplitter1_VisibleChanged(object sender, System.EventArgs e)
			{
				// since the slider is not the parent, any change in visibility forces a color change
				ucDblSplitter1.OnColorsChanged();
			}
			private void groupBoxRange_VisibleChanged(object sender, System.EventArgs e)
			{
				// Lays labelRange exactly over the slider's bounds.
				labelRange.Left = ucDblSplitter1.Left;
				labelRange.Top = ucDblSplitter1.Top;
				labelRange.Width = ucDblSplitter1.Width;
				labelRange.Height = ucDblSplitter1.Height;
			}
			#endregion
		
			#region Read/Write property implementation

			/// <summary>
			/// When accessed it reads the Operate numericUpDown's value and
			/// converts it to a string, that returns the value in millimeters
			/// if the value is below the minimum it's set to the minimum
			/// if the value is above the maximum it's set to the maximum
			/// </summary>
			/// <returns>Operate value</returns>
			private string Operate
			{
				// Returns raw units, truncated to tenths; for example, 12.37 gives 123 and then
				// "1230".
				get 
				{ 
					// convert value from 0.0 - 4.95 to 0 - 495 to 0 - 4950
					// convert from decimal
					// return operate set point
					int iOperate;
					iOperate = (int)(numericUpDownOperate.Value * 10);
					return Convert.ToString(iOperate * 10); 
				}
				set
				{					
					// convert value from 0 - 4950 to 0 - 494,95
					// convert to decimal
					// set the uppper limit the operate point
					// this will set the value for the operate point as well
					if(value.Length == 0)
					{
						// An empty string clears the box and disables it, and the box stays
						// disabled until it is enabled again.
						this.numericUpDownOperate.Value = 0;
						numericUpDownOperate.Enabled = false;
						return;
					}
					// Raw units are divided by 100 and clamped to the box range; for example,
					// "1250" gives 12.5, and "99999" with a maximum of 22 gives 22.
					decimal dValue = Convert.ToDecimal(value) / 100;
					numericUpDownOperate.Value = (dValue < numericUpDownOperate.Minimum) ? 
						numericUpDownOperate.Minimum : (dValue > numericUpDownOperate.Maximum) ? 
						numericUpDownOperate.Maximum : dValue;
				}
			}
			/// <summary>
			/// Minimum of the operate point
			/// </summary>
			/// <returns>Operate value</returns>
			private string OperateMin
			{
				get	{ return this.numericUpDownOperate.Minimum.ToString(); }
				set
				{
					if(value.Length == 0)
					{
						numericUpDownOperate.Enabled = false;
						return;
					}
					// Takes raw units; for example, "500" sets a minimum of 5.
					numericUpDownOperate.Minimum = Convert.ToDecimal(value) / 100;
				}
			}
			/// <summary>
			/// Maximum of the operate point
			/// </summary>
			/// <returns>Operate value</returns>
			private string OperateMax
			{
				get	{ return numericUpDownOperate.Maximum.ToString(); }
				set 
				{
					// value in mm
					if(value.Length == 0)
					{
						numericUpDownOperate.Enabled = false;
						return;
					}
					// Takes raw units as well; lowering Maximum below the current Value also
					// limits that Value.
					numericUpDownOperate.Maximum = Convert.ToDecimal(value) / 100;
				}
			}
			/// <summary>
			/// When accessed it reads the Release numericUpDown's value and
			/// converts it to a string, that returns the value in millimeters
			/// if the value is below the minimum it's set to the minimum
			/// if the value is above the maximum it's set to the maximum
			/// </summary>
			/// <returns>Release value</returns>
			private string Release
			{
				get 
				{ 
					// convert value from 0.0 - 4.95 to 0 - 495 to 0 - 4950
					// convert from decimal
					// return release set point
					int iOperate;
					// Same truncation as Operate; for example, 7.05 gives 70 and then "700".
					iOperate = (int)(numericUpDownRelease.Value * 10);
					return Convert.ToString(iOperate * 10); 
				}
				set
				{					
					// convert value from 0 - 4950 to 0 - 494,95
					// convert to decimal
					// set the uppper limit the release point
					// this will set the value for the release point as well
					if(value.Length == 0)
					{
						this.numericUpDownRelease.Value = 0;
						numericUpDownRelease.Enabled = false;
						return;
					}
					// Same divide-by-100 and clamping as the Operate setter.
					decimal dValue = Convert.ToDecimal(value) / 100;
					numericUpDownRelease.Value = (dValue < numericUpDownRelease.Minimum) ? 
						numericUpDownRelease.Minimum : (dValue > numericUpDownRelease.Maximum) ? 
						numericUpDownRelease.Maximum : dValue;
				}
			}
			/// <summary>
			/// Minimum of the release point
			/// </summary>
			/// <returns>Release value</returns>
			private string ReleaseMin
			{
				get { return this.numericUpDownRelease.Minimum.ToString(); }
				set 
				{
					if(value.Length == 0)
					{
						numericUpDownRelease.Enabled = false;
						return;
					}
					// Takes raw units, divided by 100.
					numericUpDownRelease.Minimum = Convert.ToDecimal(value) / 100;
				}
			}
			/// <summary>
			/// Maximum of the release point
			/// </summary>
			/// <returns>Release value</returns>
			private string ReleaseMax
			{
				get	{ return numericUpDownRelease.Maximum.ToString(); }
				set 
				{
					if(value.Length == 0)
					{
						numericUpDownRelease.Enabled = false;
						return;
					}
					// Raw units divided by 100; for example, a dMaxRel of 22 arrives as "2200" and
					// sets 22.
					numericUpDownRelease.Maximum = Convert.ToDecimal(value) / 100;
				}
			}
			#endregion

			#region Event handler implementation

			/// <summary>
			/// This is the delegate for the SensorDataChange event. If invoked it
			/// modifies the slider for display purposes
			/// </summary>
			private void m_SensorPort_SensorDataChange(BriroMexPort.SensorPort sensorPort, BralaVex.EMemoryID memoryId)
			{
				// Reacts only to the polarity flag of the channel this control shows; changes to
				// other memory IDs are ignored.
				if((BralaVex.EMemoryID.TYPEFLAG1RST0 == memoryId && (int)Channel == 1) ||
					(BralaVex.EMemoryID.TYPEFLAG2RST0 == memoryId && (int)Channel == 2))
				{	
					string sRaw = m_SensorPort.SensorMap.RawValue(memoryId);
					// An empty or false flag turns the slider's near-on display off.
					if(sRaw.Length > 0 && Convert.ToBoolean(sRaw))
					{	// when the sensor prefers this mode it changes the slider's display characteristic
						ucDblSplitter1.NearOn(true);
					}
					else
					{
						ucDblSplitter1.NearOn(false);
					}
				}
			}
			#endregion

		}
	}
}
