/*
 * A WinForms user control built on ucBase that edits the output on-delay and off-delay times, and
 * their enable flags, for channel 1 or 2 in the sensor map of m_SensorPort. When the base raises
 * ucAccess, UCOutputOnOffDelay_ucAccess picks the memory IDs for the current Channel and loads
 * availability, limits, delay values and flags into the checkboxes and NumericUpDown controls. It
 * also switches the layout for AC sensors. User edits flow back the other way: value and checkbox
 * handlers write into the sensor map under the same per-channel IDs. Each NumericUpDown is enabled
 * only while its checkbox is both enabled and checked, and configure-complete notifications from
 * the base are passed on to UserControlConfigureComplete subscribers.
 */
namespace TrayProgrammer.Controls
{
  using System;
  using System.Windows.Forms;
  using System.Drawing;
  using System.Diagnostics;
  using System.Resources;       // ResourceManager
  using System.Globalization;   // CultureInfo

  using TrayProgrammer.Forms;

  /// <summary>
  /// UCOutputOnOffDelay에 대한 요약 설명입니다.
  ///
  /// Description : ST delay Control!
  /// </summary>
  internal class UCOutputOnOffDelay : ucBase
  {
    /// <summary>
    /// Handler that is called when the user configuration is completed.
    /// </summary>
    public delegate void UserControlConfigureHandler( int mType );

    /// <summary>
    /// This event is receiving when user configuration is completed from 'SKM96II'.
    /// </summary>
    public event UserControlConfigureHandler UserControlConfigureComplete
    {
      // Synchronized accessors lock on the instance, so concurrent subscribe and unsubscribe calls
      // cannot lose a handler while bp is being combined.
      [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
      add { bp += value; }
      [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
      remove { bp -= value; }
    }
    
    private System.Windows.Forms.NumericUpDown numericUpDownDelayOn;
    private System.Windows.Forms.NumericUpDown numericUpDownDelayOff;
    /// <summary>
    /// Backing delegate for UserControlConfigureComplete; it stays null until a handler subscribes.
    /// </summary>
    private UserControlConfigureHandler bp;
    private System.Windows.Forms.CheckBox checkBoxDelayEnabled;
    private System.Windows.Forms.CheckBox checkBoxOnDelayEnabled;
    private System.Windows.Forms.CheckBox checkBoxOffDelayEnabled;
    private System.Windows.Forms.TextBox textBoxDelayOn;
    private System.Windows.Forms.TextBox textBoxDelayOff;
    private System.Windows.Forms.Label labelOnDelaySpeed;
    private System.Windows.Forms.Label labelOffDelaySpeed;

    /// <summary>
    /// 필수 디자이너 변수입니다.
    /// </summary>
    private System.ComponentModel.IContainer components;


    /// <summary>
    /// 생성자
    /// </summary>
    public UCOutputOnOffDelay()
    {
      // 디자이너에 필요한 메서드입니다.
      this.InitializeComponent();
      // Runs after InitializeComponent has set Size to 288x80, so the recorded maximum height is
      // the designer height of 80.
      this.MaximumHeight = Height;      
    }


    /// <summary>
    /// 리소스를 모두 사용한 경우 정리합니다.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing && (this.components != null) )
      {
        this.components.Dispose();
      }

      base.Dispose( disposing );
    }

    #region Component Designer generated code
    /// <summary>
    /// 디자이너 지원에 필요한 메서드입니다. 
    /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
    /// </summary>
    private void InitializeComponent()
    {
      this.labelOnDelaySpeed = new System.Windows.Forms.Label();
      this.numericUpDownDelayOn = new System.Windows.Forms.NumericUpDown();
      this.numericUpDownDelayOff = new System.Windows.Forms.NumericUpDown();
      this.labelOffDelaySpeed = new System.Windows.Forms.Label();
      this.checkBoxDelayEnabled = new System.Windows.Forms.CheckBox();
      this.checkBoxOnDelayEnabled = new System.Windows.Forms.CheckBox();
      this.checkBoxOffDelayEnabled = new System.Windows.Forms.CheckBox();
      this.textBoxDelayOn = new System.Windows.Forms.TextBox();
      this.textBoxDelayOff = new System.Windows.Forms.TextBox();
      m_BasePanelData.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTeachStep)).BeginInit();
      this.groupBoxBase.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDelayOn)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDelayOff)).BeginInit();
      this.SuspendLayout();
      // 
      // m_BasePanelData
      // 
      this.m_BasePanelData.Controls.Add(this.textBoxDelayOff);
      this.m_BasePanelData.Controls.Add(this.textBoxDelayOn);
      this.m_BasePanelData.Controls.Add(this.checkBoxOnDelayEnabled);
      this.m_BasePanelData.Controls.Add(this.checkBoxOffDelayEnabled);
      this.m_BasePanelData.Controls.Add(this.numericUpDownDelayOff);
      this.m_BasePanelData.Controls.Add(this.labelOffDelaySpeed);
      this.m_BasePanelData.Controls.Add(this.numericUpDownDelayOn);
      this.m_BasePanelData.Controls.Add(this.labelOnDelaySpeed);
      this.m_BasePanelData.Controls.Add(this.checkBoxDelayEnabled);
      this.m_BasePanelData.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_BasePanelData.Size = new System.Drawing.Size(288, 80);
      this.m_BasePanelData.Controls.SetChildIndex(this.checkBoxDelayEnabled, 0);
      this.m_BasePanelData.Controls.SetChildIndex(this.groupBoxBase, 0);
      this.m_BasePanelData.Controls.SetChildIndex(this.labelOnDelaySpeed, 0);
      this.m_BasePanelData.Controls.SetChildIndex(this.numericUpDownDelayOn, 0);
      this.m_BasePanelData.Controls.SetChildIndex(this.labelOffDelaySpeed, 0);
      this.m_BasePanelData.Controls.SetChildIndex(this.numericUpDownDelayOff, 0);
      this.m_BasePanelData.Controls.SetChildIndex(this.checkBoxOffDelayEnabled, 0);
      this.m_BasePanelData.Controls.SetChildIndex(this.checkBoxOnDelayEnabled, 0);
      this.m_BasePanelData.Controls.SetChildIndex(this.textBoxDelayOn, 0);
      this.m_BasePanelData.Controls.SetChildIndex(this.textBoxDelayOff, 0);
      // 
      // UCChannel1
      // 
      this.UCChannel1.Location = new System.Drawing.Point(238, 8);
      this.UCChannel1.Size = new System.Drawing.Size(46, 22);
      // 
      // groupBoxBase
      // 
      this.groupBoxBase.Size = new System.Drawing.Size(288, 80);
      this.groupBoxBase.Text = "Step 6: Output On/Off Delay";
      // 
      // labelOnDelaySpeed
      // 
      this.labelOnDelaySpeed.BackColor = System.Drawing.SystemColors.Control;
      this.labelOnDelaySpeed.Location = new System.Drawing.Point(158, 26);
      this.labelOnDelaySpeed.Name = "labelOnDelaySpeed";
      this.labelOnDelaySpeed.Size = new System.Drawing.Size(98, 16);
      this.labelOnDelaySpeed.TabIndex = 5;
      this.labelOnDelaySpeed.Text = "ms";
      // 
      // numericUpDownDelayOn
      // 
      this.numericUpDownDelayOn.Enabled = false;
      this.numericUpDownDelayOn.Location = new System.Drawing.Point(89, 22);
      this.numericUpDownDelayOn.Name = "numericUpDownDelayOn";
      this.numericUpDownDelayOn.Size = new System.Drawing.Size(64, 21);
      this.numericUpDownDelayOn.TabIndex = 4;
      this.numericUpDownDelayOn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.numericUpDownDelayOn.ValueChanged += new System.EventHandler(this.numericUpDownDelayOn_ValueChanged);
      this.numericUpDownDelayOn.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDownDelayOn_KeyUp);
      this.numericUpDownDelayOn.Validated += new System.EventHandler(this.numericUpDownDelayOn_ValueChanged);
      // 
      // numericUpDownDelayOff
      // 
      this.numericUpDownDelayOff.Enabled = false;
      this.numericUpDownDelayOff.Location = new System.Drawing.Point(89, 46);
      this.numericUpDownDelayOff.Name = "numericUpDownDelayOff";
      this.numericUpDownDelayOff.Size = new System.Drawing.Size(64, 21);
      this.numericUpDownDelayOff.TabIndex = 7;
      this.numericUpDownDelayOff.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.numericUpDownDelayOff.ValueChanged += new System.EventHandler(this.numericUpDownDelayOff_ValueChanged);
      this.numericUpDownDelayOff.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDownDelayOff_KeyUp);
      this.numericUpDownDelayOff.Validated += new System.EventHandler(this.numericUpDownDelayOff_ValueChanged);
      // 
      // labelOffDelaySpeed
      // 
      this.labelOffDelaySpeed.BackColor = System.Drawing.SystemColors.Control;
      this.labelOffDelaySpeed.Location = new System.Drawing.Point(158, 50);
      this.labelOffDelaySpeed.Name = "labelOffDelaySpeed";
      this.labelOffDelaySpeed.Size = new System.Drawing.Size(98, 16);
      this.labelOffDelaySpeed.TabIndex = 8;
      this.labelOffDelaySpeed.Text = "ms";
      // 
      // checkBoxDelayEnabled
      // 
      this.checkBoxDelayEnabled.BackColor = System.Drawing.SystemColors.Control;
      this.checkBoxDelayEnabled.Location = new System.Drawing.Point(8, 24);
      this.checkBoxDelayEnabled.Name = "checkBoxDelayEnabled";
      this.checkBoxDelayEnabled.Size = new System.Drawing.Size(96, 16);
      this.checkBoxDelayEnabled.TabIndex = 2;
      this.checkBoxDelayEnabled.Text = "Enable delay";
      this.checkBoxDelayEnabled.UseVisualStyleBackColor = false;
      this.checkBoxDelayEnabled.Visible = false;
      this.checkBoxDelayEnabled.CheckedChanged += new System.EventHandler(this.checkBoxDelayEnabled_CheckedChanged);
      this.checkBoxDelayEnabled.CheckStateChanged += new System.EventHandler(this.checkBoxDelayEnabled_CheckStateChanged);
      // 
      // checkBoxOnDelayEnabled
      // 
      this.checkBoxOnDelayEnabled.BackColor = System.Drawing.SystemColors.Control;
      this.checkBoxOnDelayEnabled.Enabled = false;
      this.checkBoxOnDelayEnabled.Location = new System.Drawing.Point(16, 24);
      this.checkBoxOnDelayEnabled.Name = "checkBoxOnDelayEnabled";
      this.checkBoxOnDelayEnabled.Size = new System.Drawing.Size(72, 16);
      this.checkBoxOnDelayEnabled.TabIndex = 3;
      this.checkBoxOnDelayEnabled.Text = "On Delay";
      this.checkBoxOnDelayEnabled.UseVisualStyleBackColor = false;
      this.checkBoxOnDelayEnabled.CheckedChanged += new System.EventHandler(this.checkBoxOnDelayEnabled_CheckedChanged);
      this.checkBoxOnDelayEnabled.CheckStateChanged += new System.EventHandler(this.checkBoxOnDelayEnabled_CheckStateChanged);
      this.checkBoxOnDelayEnabled.EnabledChanged += new System.EventHandler(this.checkBoxOnDelayEnabled_EnabledChanged);
      // 
      // checkBoxOffDelayEnabled
      // 
      this.checkBoxOffDelayEnabled.BackColor = System.Drawing.SystemColors.Control;
      this.checkBoxOffDelayEnabled.Enabled = false;
      this.checkBoxOffDelayEnabled.Location = new System.Drawing.Point(16, 48);
      this.checkBoxOffDelayEnabled.Name = "checkBoxOffDelayEnabled";
      this.checkBoxOffDelayEnabled.Size = new System.Drawing.Size(72, 16);
      this.checkBoxOffDelayEnabled.TabIndex = 6;
      this.checkBoxOffDelayEnabled.Text = "Off Delay";
      this.checkBoxOffDelayEnabled.UseVisualStyleBackColor = false;
      this.checkBoxOffDelayEnabled.CheckedChanged += new System.EventHandler(this.checkBoxOffDelayEnabled_CheckedChanged);
      this.checkBoxOffDelayEnabled.CheckStateChanged += new System.EventHandler(this.checkBoxOffDelayEnabled_CheckStateChanged);
      this.checkBoxOffDelayEnabled.EnabledChanged += new System.EventHandler(this.checkBoxOffDelayEnabled_EnabledChanged);
      // 
      // textBoxDelayOn
      // 
      this.textBoxDelayOn.Enabled = false;
      this.textBoxDelayOn.Location = new System.Drawing.Point(89, 22);
      this.textBoxDelayOn.Name = "textBoxDelayOn";
      this.textBoxDelayOn.ReadOnly = true;
      this.textBoxDelayOn.Size = new System.Drawing.Size(48, 21);
      this.textBoxDelayOn.TabIndex = 18;
      this.textBoxDelayOn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.textBoxDelayOn.Visible = false;
      // 
      // textBoxDelayOff
      // 
      this.textBoxDelayOff.Enabled = false;
      this.textBoxDelayOff.Location = new System.Drawing.Point(89, 46);
      this.textBoxDelayOff.Name = "textBoxDelayOff";
      this.textBoxDelayOff.ReadOnly = true;
      this.textBoxDelayOff.Size = new System.Drawing.Size(48, 21);
      this.textBoxDelayOff.TabIndex = 19;
      this.textBoxDelayOff.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.textBoxDelayOff.Visible = false;
      // 
      // UCOutputOnOffDelay
      // 
      this.Name = "UCOutputOnOffDelay";
      this.Size = new System.Drawing.Size(288, 80);
      this.ucConfigureComplete += new TrayProgrammer.Controls.ucBase.ucConfigureHandler(this.UCOutputOnOffDelay_ucConfigureComplete);
      this.ucAccess += new TrayProgrammer.Controls.ucBase.ucAccessHandler(this.UCOutputOnOffDelay_ucAccess);
      m_BasePanelData.ResumeLayout(false);
      m_BasePanelData.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTeachStep)).EndInit();
      this.groupBoxBase.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDelayOn)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDelayOff)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion


        
    #region Private Function
    /// <summary>  외부 접근에 의한 제어 Update시 호출되는 이벤트..  </summary>
    private void UCOutputOnOffDelay_ucAccess()
    {
      // Every ID starts as None, so if Channel is not 1 or 2 the assert fires and the reads below
      // are made with None.
      BralaVex.EMemoryID idChannel = BralaVex.EMemoryID.None;
      BralaVex.EMemoryID idDelayOn = BralaVex.EMemoryID.None;
      BralaVex.EMemoryID idDelayOff = BralaVex.EMemoryID.None;   
      BralaVex.EMemoryID idFlagDelayEn = BralaVex.EMemoryID.None;
      BralaVex.EMemoryID idFlagOnEn = BralaVex.EMemoryID.None;
      BralaVex.EMemoryID idFlagOffEn = BralaVex.EMemoryID.None;

      // Channel 1 and channel 2 use parallel sets of IDs: PRGMATRIX26/27 for availability,
      // DELAYON/OFFTIME1/2RST for the times, and TIMEFLAG1/2RST1..3 for the master, on and off
      // flags.
      switch( Channel )
      {
        case 1:
          idChannel = BralaVex.EMemoryID.PRGMATRIX26;
          idDelayOn = BralaVex.EMemoryID.DELAYONTIME1RST;
          idDelayOff = BralaVex.EMemoryID.DELAYOFFTIME1RST;
          idFlagDelayEn = BralaVex.EMemoryID.TIMEFLAG1RST1;
          idFlagOnEn = BralaVex.EMemoryID.TIMEFLAG1RST2;
          idFlagOffEn = BralaVex.EMemoryID.TIMEFLAG1RST3;
          break;
        case 2:
          idChannel = BralaVex.EMemoryID.PRGMATRIX27;
          idDelayOn = BralaVex.EMemoryID.DELAYONTIME2RST;
          idDelayOff = BralaVex.EMemoryID.DELAYOFFTIME2RST;
          idFlagDelayEn = BralaVex.EMemoryID.TIMEFLAG2RST1;
          idFlagOnEn = BralaVex.EMemoryID.TIMEFLAG2RST2;
          idFlagOffEn = BralaVex.EMemoryID.TIMEFLAG2RST3;
          break;
        default:
          Trace.Assert( false, "Error", "Unknown value!" + Channel.ToString() );
          break;
      }

      string EnableChannel = m_SensorPort.SensorMap.RawValue( idChannel );
      // An empty raw value counts as false; otherwise Convert.ToBoolean accepts only "True" or
      // "False" (case-insensitive) and throws FormatException on anything else.
      bool AvailableChannel = EnableChannel.Length > 0 ? Convert.ToBoolean( EnableChannel ) : false;
      checkBoxOffDelayEnabled.Enabled = AvailableChannel;
      checkBoxOnDelayEnabled.Enabled = AvailableChannel;
      // Changing Enabled on the two checkboxes raises their EnabledChanged handlers, which
      // re-derive whether each NumericUpDown is enabled.
      ControlEnabled = AvailableChannel;

      // PRGMATRIX18 decides whether the channel selector UCChannel1 is shown at all.
      string EnableOffDelay = m_SensorPort.SensorMap.RawValue( BralaVex.EMemoryID.PRGMATRIX18 );
      bool AvailableOffDelayOn_OFF = EnableOffDelay.Length > 0 ? Convert.ToBoolean( EnableOffDelay ) : false;
      UCChannel1.Visible = AvailableOffDelayOn_OFF;

      string EnableChannel1 = m_SensorPort.SensorMap.RawValue( BralaVex.EMemoryID.PRGMATRIX26 );
      string EnableChannel2 = m_SensorPort.SensorMap.RawValue( BralaVex.EMemoryID.PRGMATRIX27 );
      bool AvailableChannel1 = EnableChannel1.Length > 0 ? Convert.ToBoolean( EnableChannel1 ) : false;
      bool AvailableChannel2 = EnableChannel2.Length > 0 ? Convert.ToBoolean( EnableChannel2 ) : false;

      // If PRGMATRIX18 is false, both channel entries are forced off whatever PRGMATRIX26/27 say;
      // with it true and only PRGMATRIX26 true, channel 1 is enabled and channel 2 is not.
      UCChannel1.Channel1Enabled = AvailableOffDelayOn_OFF == false ? false : AvailableChannel1;
      UCChannel1.Channel2Enabled = AvailableOffDelayOn_OFF == false ? false : AvailableChannel2;

      // Minimum and Maximum are set before Value because NumericUpDown throws
      // ArgumentOutOfRangeException for a Value outside its range. Setting Value raises
      // ValueChanged, which writes the loaded value back to the map.
      DelayOnMin = m_SensorPort.SensorMap.MinValue( idDelayOn );
      DelayOnMax = m_SensorPort.SensorMap.MaxValue( idDelayOn );
      DelayOn = m_SensorPort.SensorMap.RawValue( idDelayOn );

      DelayOffMin = m_SensorPort.SensorMap.MinValue( idDelayOff );
      DelayOffMax = m_SensorPort.SensorMap.MaxValue( idDelayOff );
      DelayOff = m_SensorPort.SensorMap.RawValue( idDelayOff ); 

      // The master delay flag for this channel gates both per-direction checkboxes below.
      string OnOnDelayFlag = m_SensorPort.SensorMap.RawValue( idFlagDelayEn );
      bool EnOnDelayFlag = OnOnDelayFlag.Length > 0 ? Convert.ToBoolean( OnOnDelayFlag ) : false;      

      string OnDelayEnable = m_SensorPort.SensorMap.RawValue( idFlagOnEn );
      bool EnOnDelay = OnDelayEnable.Length > 0 ? Convert.ToBoolean( OnDelayEnable ) : false;      
      
      // A box is checked only when both its own flag and the master flag are true; for example,
      // master false with on-flag true gives unchecked. A change to Checked fires CheckedChanged
      // and CheckStateChanged, which write the flags back to the map.
      checkBoxOnDelayEnabled.Checked = EnOnDelay == false ? false : EnOnDelayFlag;

      string OffDelayEnable = m_SensorPort.SensorMap.RawValue( idFlagOffEn );
      bool EnOffDelay = OffDelayEnable.Length > 0 ? Convert.ToBoolean( OffDelayEnable ) : false;      

      // The off-delay box is gated by the same master flag as the on-delay box.
      checkBoxOffDelayEnabled.Checked = EnOffDelay == false ? false : EnOnDelayFlag;

      // For AC sensors the read-only text box at x 89 (width 48) shows the derived time. The
      // NumericUpDown is shrunk to 16 pixels and moved to the text box's right edge (137), so only
      // its spin buttons remain beside the text.
      if( m_SensorPort.Sensor.SensorVoltageType == BralaVex.EVoltageType.AC )
      {
        this.textBoxDelayOn.Visible = true;
        this.textBoxDelayOff.Visible = true;

        this.numericUpDownDelayOn.Width = 16;
        this.numericUpDownDelayOff.Width = 16;

        numericUpDownDelayOn.Left = textBoxDelayOn.Right;
        numericUpDownDelayOff.Left = textBoxDelayOff.Right;
      }
      else
      {
        // For other sensor types the text boxes are hidden and each NumericUpDown returns to its
        // full 64-pixel width at x 89, the text box's left edge.
        this.textBoxDelayOn.Visible = false;
        this.textBoxDelayOff.Visible = false;

        this.numericUpDownDelayOn.Width = 64;
        this.numericUpDownDelayOff.Width = 64;

        numericUpDownDelayOn.Left = textBoxDelayOn.Left;
        numericUpDownDelayOff.Left = textBoxDelayOff.Left;
      }
    }


    /// <summary> Configuration을 완료 하면 수행되는 이벤트 연결함수..  </summary>
    private void UCOutputOnOffDelay_ucConfigureComplete( int mType )
    {
      // Forwards the base class's configure-complete type code unchanged to whoever subscribed to
      // UserControlConfigureComplete.
      bp( mType );
    }


    /// <summary>
    /// On Delay 값이 변경되면 수행되는 이벤트..
    /// </summary>
    private void numericUpDownDelayOn_ValueChanged( object sender, EventArgs e )
    {
      // This handler is also wired to Validated, so it runs again when focus leaves the control
      // after an edit.
      BralaVex.EMemoryID idDelayOn = BralaVex.EMemoryID.None;
 
      switch( Channel )
      {
        case 1:
          idDelayOn = BralaVex.EMemoryID.DELAYONTIME1RST;
          break;
        case 2:
          idDelayOn = BralaVex.EMemoryID.DELAYONTIME2RST;
          break;
        default:
          Trace.Assert( false, "Error", "Unknown value!" + Channel.ToString() );
          break;
      }

      // The value is stored first, and then the AC on-time text and seconds label are refreshed.
      m_SensorPort.SensorMap.Value( idDelayOn, DelayOn );
      this.UpdateOnTime();
    }


    /// <summary>
    /// Off Delay 값이 변경되면 수행되는 이벤트..
    /// </summary>
    private void numericUpDownDelayOff_ValueChanged( object sender, EventArgs e )
    {
      BralaVex.EMemoryID idDelayOff = BralaVex.EMemoryID.None;
 
      switch( Channel )
      {
        case 1:
          idDelayOff = BralaVex.EMemoryID.DELAYOFFTIME1RST;
          break;
        case 2:
          idDelayOff = BralaVex.EMemoryID.DELAYOFFTIME2RST;
          break;
        default:
          Trace.Assert( false, "Error", "Unknown value!" + Channel.ToString() );
          break;
      }

      // DelayOff is the decimal value as text, so the map receives the same string form the
      // DelayOff setter accepts.
      m_SensorPort.SensorMap.Value( idDelayOff, DelayOff );
      this.UpdateOffTime();
    }
    

    /// <summary>
    /// Delay On/Off 사용 여부를 설정하는 이벤트
    /// </summary>
    private void checkBoxDelayEnabled_CheckedChanged( object sender, EventArgs e )
    {
      // Only checkBoxDelayEnabled is wired to this handler, and that checkbox is created hidden.
      CheckBox cBox = (CheckBox)sender;

      DelayEnabled( cBox.Checked );
    }

    /// <summary>
    /// Writes the master delay flag for the current channel. It is called both from the hidden
    /// master checkbox and from each per-direction CheckStateChanged handler.
    /// </summary>
    private void DelayEnabled( bool OnOff )
    {
      BralaVex.EMemoryID idFlagDelayEn = BralaVex.EMemoryID.None;
 
      switch( Channel )
      {
        case 1:
          idFlagDelayEn = BralaVex.EMemoryID.TIMEFLAG1RST1;
          break;
        case 2:
          idFlagDelayEn = BralaVex.EMemoryID.TIMEFLAG2RST1;
          break;
        default:
          Trace.Assert( false, "Error", "Unknown value!" + Channel.ToString() );
          break;
      }

      // An unknown Channel reaches this line with the ID still None.
      m_SensorPort.SensorMap.Value( idFlagDelayEn, OnOff );
    }


    /// <summary>
    /// On Delay 사용 여부를 설정하는 이벤트
    /// </summary>
    private void checkBoxOnDelayEnabled_CheckedChanged( object sender, EventArgs e )
    {
      CheckBox cBox = (CheckBox)sender;

      BralaVex.EMemoryID idFlagOnEn = BralaVex.EMemoryID.None;
 
      switch( Channel )
      {
        case 1:
          idFlagOnEn = BralaVex.EMemoryID.TIMEFLAG1RST2;
          break;
        case 2:
          idFlagOnEn = BralaVex.EMemoryID.TIMEFLAG2RST2;
          break;
        default:
          Trace.Assert( false, "Error", "Unknown value!" + Channel.ToString() );
          break;
      }

      // The per-direction flag is stored as the checkbox state; the master flag is updated
      // separately by the CheckStateChanged handler.
      m_SensorPort.SensorMap.Value( idFlagOnEn, cBox.Checked );
    }

    /// <summary>
    /// Off Delay 사용 여부를 설정하는 이벤트
    /// </summary>
    private void checkBoxOffDelayEnabled_CheckedChanged( object sender, EventArgs e )
    {
      CheckBox cBox = (CheckBox)sender;

      BralaVex.EMemoryID idFlagOffEn = BralaVex.EMemoryID.None;
 
      switch( Channel )
      {
        case 1:
          idFlagOffEn = BralaVex.EMemoryID.TIMEFLAG1RST3;
          break;
        case 2:
          idFlagOffEn = BralaVex.EMemoryID.TIMEFLAG2RST3;
          break;
        default:
          Trace.Assert( false, "Error", "Unknown value!" + Channel.ToString() );
          break;
      }

      m_SensorPort.SensorMap.Value( idFlagOffEn, cBox.Checked );
    }


    /// <summary>
    /// Delay On/Off 선택을 하는 명령에 대해 수행하는 이벤트
    /// </summary>
    private void checkBoxDelayEnabled_CheckStateChanged( object sender, EventArgs e )
    {
      // The per-direction boxes can be used only while the master box is checked; their
      // EnabledChanged handlers then update the NumericUpDown controls.
      checkBoxOffDelayEnabled.Enabled = checkBoxDelayEnabled.Checked;
      checkBoxOnDelayEnabled.Enabled  = checkBoxDelayEnabled.Checked;
    }


    /// <summary>
    /// On Delay를 사용 여부를 선택하는 이벤트
    /// </summary>
    private void checkBoxOnDelayEnabled_CheckStateChanged( object sender, EventArgs e )
    {
      // Both conditions are needed so that a checked box on an unavailable channel still leaves
      // the value locked.
      numericUpDownDelayOn.Enabled = ( checkBoxOnDelayEnabled.Enabled && checkBoxOnDelayEnabled.Checked );

      // The master flag is kept as the OR of both directions; for example, on checked and off
      // unchecked writes true, and both unchecked writes false.
      DelayEnabled( checkBoxOnDelayEnabled.Checked || checkBoxOffDelayEnabled.Checked );
    }


    /// <summary>
    /// Off Delay를 사용 여부를 선택하는 이벤트
    /// </summary>
    private void checkBoxOffDelayEnabled_CheckStateChanged( object sender, EventArgs e )
    {
      // Mirrors the on-delay handler: the off value is editable only when its box is enabled and
      // checked, and the master flag is recomputed from both boxes.
      numericUpDownDelayOff.Enabled = ( checkBoxOffDelayEnabled.Enabled && checkBoxOffDelayEnabled.Checked );

      DelayEnabled( checkBoxOnDelayEnabled.Checked || checkBoxOffDelayEnabled.Checked );
    }


    /// <summary>
    /// On Delay를 사용 여부를 선택하는 이벤트
    /// </summary>
    private void checkBoxOnDelayEnabled_EnabledChanged( object sender, EventArgs e )
    {
      // Keeps the NumericUpDown in step when ucAccess or the master box changes whether the
      // checkbox is enabled, which CheckStateChanged alone would miss.
      numericUpDownDelayOn.Enabled = ( checkBoxOnDelayEnabled.Enabled && checkBoxOnDelayEnabled.Checked );
    }


    /// <summary>
    /// Off Delay를 사용 여부를 선택하는 이벤트
    /// </summary>
    private void checkBoxOffDelayEnabled_EnabledChanged( object sender, EventArgs e )
    {
      numericUpDownDelayOff.Enabled = ( checkBoxOffDelayEnabled.Enabled && checkBoxOffDelayEnabled.Checked );
    }

    #endregion


    #region Property  
    /// <summary>
    /// String view of the on-delay value, matching the raw strings the sensor map returns; an empty
    /// string sets the value to zero and disables the control.
    /// </summary>
    private string DelayOn
    {
      get { return numericUpDownDelayOn.Value.ToString(); }
      set
      {
        if( value.Length == 0 )
        {
          numericUpDownDelayOn.Value = 0;
          numericUpDownDelayOn.Enabled = false;
        }
        else
        {
          numericUpDownDelayOn.Value = Convert.ToDecimal( value );
        }
      }
    }    


    /// <summary>
    /// An empty minimum string disables the on-delay control instead of changing its Minimum.
    /// </summary>
    private string DelayOnMin
    {
      get { return numericUpDownDelayOn.Minimum.ToString(); }
      set
      {
        if( value.Length == 0 )
        {
          numericUpDownDelayOn.Value = 0;
          numericUpDownDelayOn.Enabled = false;
        }
        else
        {
          numericUpDownDelayOn.Minimum = Convert.ToDecimal( value );
        }
      }
    }
    

    /// <summary>
    /// An empty maximum string disables the on-delay control instead of changing its Maximum.
    /// </summary>
    private string DelayOnMax
    {
      get { return numericUpDownDelayOn.Maximum.ToString(); }
      set
      {
        if( value.Length == 0 )
        {
          numericUpDownDelayOn.Value = 0;
          numericUpDownDelayOn.Enabled = false;
        }
        else
        {
          decimal mValue = Convert.ToDecimal( value );
          // Limits above 65000 are replaced by 60000; for example, 65535 becomes 60000, while
          // exactly 65000 is kept.
          mValue = ( mValue > 65000 ) ? 60000 : mValue;
          numericUpDownDelayOn.Maximum = mValue;
        }
      }
    }


    /// <summary>
    /// Same contract as DelayOn, applied to the off-delay control.
    /// </summary>
    private string DelayOff
    {
      get { return numericUpDownDelayOff.Value.ToString(); }
      set
      {
        if( value.Length == 0 )
        {
          numericUpDownDelayOff.Value = 0;
          numericUpDownDelayOff.Enabled = false;
        }
        else
        {
          numericUpDownDelayOff.Value = Convert.ToDecimal( value );
        }
      }
    }    


    /// <summary>
    /// An empty minimum string disables the off-delay control.
    /// </summary>
    private string DelayOffMin
    {
      get { return numericUpDownDelayOff.Minimum.ToString(); }
      set
      {
        if( value.Length == 0 )
        {
          numericUpDownDelayOff.Value = 0;
          numericUpDownDelayOff.Enabled = false;
        }
        else
        {
          numericUpDownDelayOff.Minimum = Convert.ToDecimal( value );
        }
      }
    }
    

    /// <summary>
    /// An empty maximum string disables the off-delay control.
    /// </summary>
    private string DelayOffMax
    {
      get { return numericUpDownDelayOff.Maximum.ToString(); }
      set
      {
        if( value.Length == 0 )
        {
          numericUpDownDelayOff.Value = 0;
          numericUpDownDelayOff.Enabled = false;
        }
        else
        {
          decimal mValue = Convert.ToDecimal( value );
          // Same clamp as the on-delay maximum: anything over 65000 becomes 60000.
          mValue = ( mValue > 65000 ) ? 60000 : mValue;
          numericUpDownDelayOff.Maximum = mValue;
        }
      }
    }
    #endregion
    

    /// <summary>
    /// Refreshes the derived AC text and the seconds label on each key release, not only when the
    /// value is committed.
    /// </summary>
    private void numericUpDownDelayOn_KeyUp( object sender, KeyEventArgs e )
    {
      this.UpdateOnTime();
    }

    private void numericUpDownDelayOff_KeyUp( object sender, KeyEventArgs e )
    {
      this.UpdateOffTime();
    }

    private void UpdateOnTime()
    {
      // The entered value is scaled by 3.15 and rounded by Convert.ToInt32, which rounds halves to
      // even; 100 gives 315, and 10 gives 31.5, which becomes 32.
      int nOnTime = Convert.ToInt32( this.numericUpDownDelayOn.Value * ( decimal )3.15 );
      textBoxDelayOn.Text = string.Format( "{0}", nOnTime );

      // Shows the value again in seconds with three decimals; 100 gives "ms 0.100sec".
      labelOnDelaySpeed.Text = string.Format("ms {0:f3}sec", (numericUpDownDelayOn.Value)/1000 );
    }
    
    private void UpdateOffTime()
    {
      int nOffMinTime = Convert.ToInt32( this.numericUpDownDelayOff.Value * ( decimal )3.15); 
      // The off text shows a range whose upper end is 8.3 higher than the scaled value; 100 gives
      // 315 and 323.3, displayed as "315~323".
      int nOffMaxTime = Convert.ToInt32( ( decimal )8.3 + this.numericUpDownDelayOff.Value * ( decimal )3.15 );
      textBoxDelayOff.Text = string.Format( "{0}~{1}", nOffMinTime, nOffMaxTime );
      
      labelOffDelaySpeed.Text = string.Format("ms {0:f3}sec", (numericUpDownDelayOff.Value)/1000 );
    }


  }       // End of class
}         // End of namespace
