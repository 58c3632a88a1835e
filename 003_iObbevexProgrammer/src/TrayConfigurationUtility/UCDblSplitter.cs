/*
 * A horizontal control with two draggable handles, built from five child panels laid out in a row
 * as left fill, splitter 1, middle fill, splitter 2 and right fill. Dragging a splitter moves it,
 * clamps it to the track and, when CanCross is false, keeps it from passing the other splitter. It
 * then raises that splitter's value event and calls UpdatePanels to refit the three fill panels
 * around the splitters. When splitter 1 ends up right of splitter 2, the Crossed setter switches
 * to the crossed color set and raises CrossedEvent. Values map a splitter's Left pixel to the
 * range 0..Maximum in proportion to the track width.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TrayConfigurationUtility {
  internal class UCDblSplitter : Control {

    /// <summary>
    /// Raised only when the crossed state actually flips, from the Crossed setter.
    /// </summary>
    internal event Crossed_Handler CrossedEvent;
    internal delegate void Crossed_Handler(bool isCrossed);
    internal event Value1Changed_Handler Value1Changed;
    internal delegate void Value1Changed_Handler(decimal Value1);
    internal event Value2Changed_Handler Value2Changed;
    internal delegate void Value2Changed_Handler(decimal Value2);
    public event ColorsChanged_Handler ColorsChanged;
    public delegate void ColorsChanged_Handler(Color clrOperate, Color clrHysteresis, Color clrRelease);

    /// <summary>
    /// Set through the Crossed property so that color updates and CrossedEvent stay tied to each
    /// change.
    /// </summary>
    bool m_IsCrossed;
    bool m_Split1Moving, m_Split2Moving;
    /// <summary>
    /// Mouse X at the press, relative to the splitter panel being dragged; moves measure their
    /// offset from this point.
    /// </summary>
    int m_MouseX;
    /// <summary>
    /// Track width in pixels, which is the control width minus the border on both sides; every
    /// value/pixel conversion divides or multiplies by it.
    /// </summary>
    int m_Width;
    int m_SplitWidth;
    int m_HalfSplitWidth;
    bool m_CanCross = true;
    Color clrNormalLeft;
    Color clrNormalMiddle;
    Color clrNormalRight;
    Color clrNormalSplitters;
    Color clrCrossedLeft;
    Color clrCrossedMiddle;
    Color clrCrossedRight;
    Color clrCrossedSplitters;
    Panel panelRight;
    Panel panelSplit2;
    Panel panelMiddle;
    Panel panelSplit1;
    Panel panelLeft;

    /// <summary>
    /// Initial positions are placeholders: UpdatePanels lays out the fill panels again from the
    /// splitter positions at the end of construction.
    /// </summary>
    internal UCDblSplitter() {
      // Background color, visible as the border
      this.BackColor = Color.Gray;

      panelRight = new Panel();
      panelSplit2 = new Panel();
      panelMiddle = new Panel();
      panelSplit1 = new Panel();
      panelLeft = new Panel();

      // Left panel
      panelLeft.BackColor = Color.Blue;
      panelLeft.Location = new Point(m_Boarder, m_Boarder);
      panelLeft.Size = new Size(24, 20);

      // Splitter1
      panelSplit1.BackColor = Color.Maroon;
      panelSplit1.Location = new Point(56, m_Boarder);
      panelSplit1.Size = new Size(8, 20);
      panelSplit1.MouseUp += new MouseEventHandler(panelSplit1_MouseUp);
      panelSplit1.MouseMove += new MouseEventHandler(panelSplit1_MouseMove);
      panelSplit1.MouseDown += new MouseEventHandler(panelSplit1_MouseDown);

      // Middle panel
      panelMiddle.BackColor = Color.Red;
      panelMiddle.Location = new Point(96, m_Boarder);
      panelMiddle.Size = new Size(32, 20);

      // Splitter 2
      panelSplit2.BackColor = Color.Maroon;
      panelSplit2.Location = new Point(152, m_Boarder);
      panelSplit2.Size = new Size(8, 20);
      panelSplit2.MouseUp += new MouseEventHandler(panelSplit2_MouseUp);
      panelSplit2.MouseMove += new MouseEventHandler(panelSplit2_MouseMove);
      panelSplit2.MouseDown += new MouseEventHandler(panelSplit2_MouseDown);

      // Right panel
      panelRight.BackColor = Color.FromArgb(128, 255, 128);
      panelRight.Location = new Point(0, m_Boarder);
      panelRight.Size = new Size(38, 20);

      // Add the panels to the control
      this.Controls.Add(panelSplit2);
      this.Controls.Add(panelSplit1);
      this.Controls.Add(panelRight);
      this.Controls.Add(panelMiddle);
      this.Controls.Add(panelLeft);

      // Specify the colors
      ColorsCrossed(Color.Green, Color.Red, Color.Green, Color.Yellow);
      ColorsNormal(Color.Red, Color.Yellow, Color.Green, Color.DarkBlue);

      this.Size = new Size(176, 32);
      this.Resize += new EventHandler(DblSplitter_Resize);

      // Set the splitter width
      SplitWidth = 4;
      m_HalfSplitWidth = panelSplit1.Width / 2;

      // The size above is set before Resize is handled, so the track width is taken here.
      m_Width = this.Width - m_Boarder * 2;
      // With the default size, m_Width is 176 - 2*2 = 172.
      UpdatePanels();
    }

    /// <summary>
    /// Field initializers run before the constructor body, so this border is already 2 when the
    /// constructor uses it.
    /// </summary>
    private int m_Boarder = 2;

    private void panelSplit1_MouseDown(object sender, MouseEventArgs e) {
      if (m_Split1Moving == false) {
        m_Split1Moving = true;
        m_MouseX = e.X;
      }
    }

    private void panelSplit1_MouseMove(object sender, MouseEventArgs e) {
      if (m_Split1Moving) {
        if (m_MouseX - e.X != 0) {
          // e.X is relative to the splitter, which moves with the mouse, so the offset from the
          // press point is the step. For example, Left 40, press at 2 and move at 7 gives NewLeft
          // 45.
          int NewLeft = panelSplit1.Left - (m_MouseX - e.X);
          if (NewLeft < 0) {
            NewLeft = 0;
          }
          // The right limit keeps the whole splitter on the track: 172 - 4 = 168.
          if (NewLeft > m_Width - m_SplitWidth) {
            NewLeft = m_Width - m_SplitWidth;
          }
          if (m_CanCross == false) {
            // Without crossing, splitter 1 stops with its right edge touching splitter 2's left
            // edge.
            if (NewLeft >= panelSplit2.Left - m_SplitWidth) {
              NewLeft = panelSplit2.Left - m_SplitWidth;
            }
          }
          panelSplit1.Left = NewLeft;
          if (Value1Changed != null) {
            this.Value1Changed(this.Value1);
          }
          UpdatePanels();
        }
      }
    }

    private void panelSplit1_MouseUp(object sender, MouseEventArgs e) {
      if (m_Split1Moving) {
        m_Split1Moving = false;
        UpdatePanels();
      }
    }

    private void panelSplit2_MouseDown(object sender, MouseEventArgs e) {
      if (m_Split2Moving == false) {
        m_Split2Moving = true;
        m_MouseX = e.X;
      }
    }

    private void panelSplit2_MouseMove(object sender, MouseEventArgs e) {
      if (m_Split2Moving) {
        if (m_MouseX - e.X != 0) {
          int NewLeft = panelSplit2.Left - (m_MouseX - e.X);
          if (NewLeft < 0) {
            NewLeft = 0;
          }
          if (NewLeft > m_Width - m_SplitWidth) {
            NewLeft = m_Width - m_SplitWidth;
          }
          if (m_CanCross == false) {
            // Mirror of splitter 1's limit: splitter 2 cannot start left of splitter 1's right
            // edge.
            if (NewLeft <= panelSplit1.Right) {
              NewLeft = panelSplit1.Right;
            }
          }
          panelSplit2.Left = NewLeft;
          if (Value2Changed != null) {
            this.Value2Changed(this.Value2);
          }
          UpdatePanels();
        }
      }
    }

    private void panelSplit2_MouseUp(object sender, MouseEventArgs e) {
      if (m_Split2Moving) {
        m_Split2Moving = false;
        UpdatePanels();
      }
    }

    private void DblSplitter_Resize(object sender, EventArgs e) {
      m_Width = this.Width - m_Boarder * 2;
      this.panelRight.Top = m_Boarder;
      this.panelMiddle.Top = m_Boarder;
      this.panelLeft.Top = m_Boarder;
      this.panelSplit2.Top = m_Boarder;
      this.panelSplit1.Top = m_Boarder;
      // All panels share the inner height, so a taller control gives taller splitters.
      int h = this.Height - m_Boarder * 2;
      this.panelLeft.Height = h;
      this.panelMiddle.Height = h;
      this.panelRight.Height = h;
      this.panelSplit2.Height = h;
      this.panelSplit1.Height = h;
      UpdatePanels();
    }

    internal void GetValues(ref decimal Maximum, ref decimal Value1, ref decimal Value2) {
      Maximum = m_Maximum;
      // Same formula as the Value1 and Value2 properties; for example, Left 86 on a 172-pixel
      // track with Maximum 100 gives 50.
      Value1 = this.panelSplit1.Left * m_Maximum / m_Width;
      Value2 = this.panelSplit2.Left * m_Maximum / m_Width;
    }

    /// <summary>
    /// Places splitters without raising Value1Changed or Value2Changed, but UpdatePanels can still
    /// raise CrossedEvent. The cast truncates, so 172*33/100 = 56.76 gives Left 56.
    /// </summary>
    internal void SetValues(decimal Value1, decimal Value2) {
      // A zero Maximum leaves the splitters where they are instead of dividing by zero.
      if (m_Maximum != 0) {
        panelSplit1.Left = (int)(m_Width * Value1 / m_Maximum);
        panelSplit2.Left = (int)(m_Width * Value2 / m_Maximum);
        UpdatePanels();
      }
    }

    /// <summary>
    /// Sets the scale first so the new positions are computed against it.
    /// </summary>
    internal void SetValues(decimal Maximum, decimal Value1, decimal Value2) {
      m_Maximum = Maximum;
      SetValues(Value1, Value2);
    }

    private decimal m_Maximum = 100;

    internal decimal Value1 {
      get {
        return this.panelSplit1.Left * m_Maximum / m_Width;
      }
    }

    internal decimal Value2 {
      get {
        return this.panelSplit2.Left * m_Maximum / m_Width;
      }
    }

    internal bool CanCross {
      get {
        return m_CanCross;
      }
      set {
        m_CanCross = value;
      }
    }

    bool m_NearOn = true;
    /// <summary>
    /// Fill colors come from the crossed or normal set; m_NearOn swaps which colors go to which
    /// fill panels, and in the normal set it exchanges left and right.
    /// </summary>
    private void UpdateColors() {
      if (m_IsCrossed) {
        if (m_NearOn) {
          panelLeft.BackColor = clrCrossedLeft;
          panelMiddle.BackColor = clrCrossedMiddle;
          panelRight.BackColor = clrCrossedRight;
        } else {
          panelLeft.BackColor = clrCrossedMiddle;
          panelMiddle.BackColor = clrCrossedRight;
          panelRight.BackColor = clrCrossedMiddle;
        }
        panelSplit1.BackColor = clrCrossedSplitters;
        panelSplit2.BackColor = clrCrossedSplitters;
      } else {
        if (m_NearOn) {

          panelLeft.BackColor = clrNormalLeft;
          panelRight.BackColor = clrNormalRight;
        } else {

          panelLeft.BackColor = clrNormalRight;
          panelRight.BackColor = clrNormalLeft;
        }
        panelMiddle.BackColor = clrNormalMiddle;
        panelSplit1.BackColor = clrNormalSplitters;
        panelSplit2.BackColor = clrNormalSplitters;
      }
      Refresh();
      OnColorsChanged();
    }

    /// <summary>
    /// Reports the normal left, middle and right colors, whatever the current state.
    /// </summary>
    public void OnColorsChanged() {
      if (ColorsChanged != null) {
        ColorsChanged(clrNormalLeft, clrNormalMiddle, clrNormalRight);
      }
    }

    public void NearOn(bool val) {
      m_NearOn = val;
      UpdateColors();
    }

    internal void ColorsNormal(Color leftPanel, Color middlePanel, Color rightPanel, Color splitters) {
      clrNormalLeft = leftPanel;
      clrNormalMiddle = middlePanel;
      clrNormalRight = rightPanel;
      clrNormalSplitters = splitters;
      UpdateColors();
    }

    internal void ColorsCrossed(Color leftPanel, Color middlePanel, Color rightPanel, Color splitters) {
      clrCrossedLeft = leftPanel;
      clrCrossedMiddle = middlePanel;
      clrCrossedRight = rightPanel;
      clrCrossedSplitters = splitters;
      UpdateColors();
    }

    private void UpdatePanels() {

      // Equal Left values count as not crossed. Example, normal case: split1 at 40..44, split2 at
      // 100..104 and Width 176 give left width 40, middle from 44 with width 56, and right from
      // 104 with width 70.
      if (this.panelSplit1.Left <= this.panelSplit2.Left) {
        this.Crossed = false;
        this.panelLeft.Width = this.panelSplit1.Left;
        this.panelMiddle.Left = this.panelSplit1.Right;
        this.panelMiddle.Width = this.panelSplit2.Left - this.panelSplit1.Right;
        this.panelRight.Left = this.panelSplit2.Right;
        this.panelRight.Width = Width - this.panelSplit2.Right - m_Boarder;
      } else {
        // When crossed, the fill panels fit the swapped order, so the middle panel spans from
        // splitter 2's right edge to splitter 1's left edge.
        this.Crossed = true;
        this.panelRight.Left = this.panelSplit1.Right;
        this.panelRight.Width = Width - this.panelSplit1.Right - m_Boarder;
        this.panelMiddle.Left = this.panelSplit2.Right;
        this.panelMiddle.Width = this.panelSplit1.Left - this.panelSplit2.Right;
        this.panelLeft.Width = this.panelSplit2.Left;
      }
    }

    /// <summary>
    /// Write-only; the width also feeds the drag limits on the next move.
    /// </summary>
    internal int SplitWidth {
      set {
        m_SplitWidth = value;
        m_HalfSplitWidth = value / 2;
        this.panelSplit1.Width = m_SplitWidth;
        this.panelSplit2.Width = m_SplitWidth;
        UpdatePanels();
      }
    }

    public bool Crossed {
      get {
        return m_IsCrossed;
      }
      set {
        // The guard matters because UpdatePanels assigns Crossed on every move; without it, each
        // drag step would repaint and raise CrossedEvent.
        if (m_IsCrossed != value) {
          m_IsCrossed = value;
          UpdateColors();
          if (CrossedEvent != null) {
            this.CrossedEvent(m_IsCrossed);
          }
        }
      }
    }
  }
}
