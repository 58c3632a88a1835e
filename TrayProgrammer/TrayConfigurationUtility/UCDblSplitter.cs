/*
 * Provides a horizontal bar with two draggable splitter panels that split it into left, middle and
 * right colored regions, and turns each splitter's pixel position into a decimal value scaled to a
 * settable maximum. Mouse handlers on each splitter move it, clamp it, raise a value-changed event
 * and call UpdatePanels to resize the left and middle panels around the splitters. Colors come
 * from a normal set and a crossed set; the Crossed property and NearOn pick which set applies and
 * how it is mapped, and UpdateColors repaints. SetValues and GetValues convert between values and
 * positions using the cached width m_Width.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TrayConfigurationUtility
{
	/// <summary>
	/// Summary description for UCDblSplitter.
	/// </summary>
	internal class UCDblSplitter : System.Windows.Forms.UserControl
	{
		#region "[ Class member declarations ]"
		#region "[ Events ]"
		// events
		public delegate void Crossed_Handler(bool isCrossed);
		public event Crossed_Handler CrossedEvent;
		
		public delegate void Value1Changed_Handler(decimal Value1);
		public event Value1Changed_Handler Value1Changed;

		public delegate void Value2Changed_Handler(decimal Value2);
		public event Value2Changed_Handler Value2Changed;

        public delegate void ColorsChanged_Handler(Color clrOperate, Color clrHysteresis, Color clrRelease);
		public event ColorsChanged_Handler ColorsChanged;
		#endregion
		#region "[ Local variables ]"
		/// <summary>
		/// Changed only through the Crossed setter; it selects the crossed or normal color set in
		/// UpdateColors.
		/// </summary>
		private bool m_IsCrossed = false;
		private bool m_CanCross = true;
		/// <summary>
		/// When false, UpdateColors swaps the left and right colors.
		/// </summary>
		private bool m_NearOn = true;
		/// <summary>
		/// One drag flag is shared by both splitters: set on mouse down, cleared on mouse up.
		/// </summary>
		private bool m_Split1Moving = false;
		/// <summary>
		/// Cached control width as a decimal, used as the scale for value conversions; it must be
		/// nonzero, since decimal division by zero throws.
		/// </summary>
		private decimal m_Width;
		private decimal m_Maximum = 100;
		/// <summary>
		/// The grab point, in the splitter's own coordinates, recorded at mouse down.
		/// </summary>
		private int m_MouseX;
		private int m_SplitWidth = 0;
		private int m_HalfSplitWidth = 0;
		private System.Drawing.Color clrNormalLeft;
		private System.Drawing.Color clrNormalMiddle;
		private System.Drawing.Color clrNormalRight;
		private System.Drawing.Color clrNormalSplitters;
		private System.Drawing.Color clrCrossedLeft;
		private System.Drawing.Color clrCrossedMiddle;
		private System.Drawing.Color clrCrossedRight;
		private System.Drawing.Color clrCrossedSplitters;
		private System.Drawing.Color m_OnState = Color.FromArgb(255, 0, 0);
		private System.Drawing.Color m_OffState = Color.FromArgb(0, 255, 0);
		private System.Drawing.Color m_Hysteresis = Color.FromArgb(255, 255, 102);
		
		#endregion
		#region "[ Controls ]"
		/// <summary>
		/// Covers the whole control and hosts the other panels, so its back color shows wherever
		/// the left and middle panels do not, forming the right region.
		/// </summary>
		private System.Windows.Forms.Panel panelRight;
		private System.Windows.Forms.Panel panelSplit2;
		private System.Windows.Forms.Panel panelSplit1;
		private System.Windows.Forms.Panel panelMiddle;
		private System.Windows.Forms.Panel panelLeft;
		#endregion
		private System.ComponentModel.Container components;

		#endregion

		#region "[ Methods and Event Handlers ]"
		#region "[ Fundemental ]"
		/// <summary>
		/// InitializeComponent must run first, because the SplitWidth setter and the color methods
		/// touch the panels. Both color calls repaint, but m_IsCrossed is still false, so the
		/// normal set is what shows.
		/// </summary>
		public UCDblSplitter()
		{
			this.InitializeComponent();

			// for ability to 'cross'
			this.m_Width = this.Width;

			// init in case 'NearOn' cycle lost
			this.panelLeft.Left = 0;

			// find the width of the splitter
			Splitter oSpl = new Splitter();
			// Takes the default width of a new Splitter, then resizes both splitter panels and
			// lays out the colored panels.
			this.SplitWidth = oSpl.Width;

			// simulate 'Neutral' colors first
			this.ColorsNormal(m_OnState, m_Hysteresis, m_OffState, Color.DarkBlue);

			// and 'crossed' colors (just a way to pre-initialize)
			this.ColorsCrossed(m_OffState, m_OnState, m_OffState, m_Hysteresis);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.panelRight = new System.Windows.Forms.Panel();
			this.panelSplit2 = new System.Windows.Forms.Panel();
			this.panelSplit1 = new System.Windows.Forms.Panel();
			this.panelMiddle = new System.Windows.Forms.Panel();
			this.panelLeft = new System.Windows.Forms.Panel();
			this.panelRight.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelRight
			// 
			this.panelRight.BackColor = System.Drawing.Color.Silver;
			this.panelRight.Controls.Add(this.panelSplit2);
			this.panelRight.Controls.Add(this.panelSplit1);
			this.panelRight.Controls.Add(this.panelMiddle);
			this.panelRight.Controls.Add(this.panelLeft);
			this.panelRight.Location = new System.Drawing.Point(0, 0);
			this.panelRight.Name = "panelRight";
			this.panelRight.Size = new System.Drawing.Size(360, 32);
			this.panelRight.TabIndex = 1;
			this.panelRight.MouseLeave += new System.EventHandler(this.panelRight_MouseLeave);
			// 
			// panelSplit2
			// 
			this.panelSplit2.Anchor = (System.Windows.Forms.AnchorStyles.Top);
			this.panelSplit2.BackColor = System.Drawing.Color.Yellow;
			this.panelSplit2.Cursor = System.Windows.Forms.Cursors.VSplit;
			this.panelSplit2.Location = new System.Drawing.Point(244, -12);
			this.panelSplit2.Name = "panelSplit2";
			this.panelSplit2.Size = new System.Drawing.Size(8, 56);
			this.panelSplit2.TabIndex = 4;
			this.panelSplit2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelSplit2_MouseUp);
			this.panelSplit2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelSplit2_MouseMove);
			this.panelSplit2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelSplit2_MouseDown);
			// 
			// panelSplit1
			// 
			this.panelSplit1.Anchor = (System.Windows.Forms.AnchorStyles.Top);
			this.panelSplit1.BackColor = System.Drawing.Color.Yellow;
			this.panelSplit1.Cursor = System.Windows.Forms.Cursors.VSplit;
			this.panelSplit1.Location = new System.Drawing.Point(148, -12);
			this.panelSplit1.Name = "panelSplit1";
			this.panelSplit1.Size = new System.Drawing.Size(8, 56);
			this.panelSplit1.TabIndex = 3;
			this.panelSplit1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelSplit1_MouseUp);
			this.panelSplit1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelSplit1_MouseMove);
			this.panelSplit1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelSplit1_MouseDown);
			// 
			// panelMiddle
			// 
			this.panelMiddle.Anchor = (System.Windows.Forms.AnchorStyles.Top);
			this.panelMiddle.BackColor = System.Drawing.Color.FromArgb(51, 255, 102);
			this.panelMiddle.Location = new System.Drawing.Point(188, -12);
			this.panelMiddle.Name = "panelMiddle";
			this.panelMiddle.Size = new System.Drawing.Size(32, 56);
			this.panelMiddle.TabIndex = 2;
			// 
			// panelLeft
			// 
			this.panelLeft.Anchor = (System.Windows.Forms.AnchorStyles.Top);
			this.panelLeft.BackColor = System.Drawing.Color.Silver;
			this.panelLeft.Location = new System.Drawing.Point(156, -12);
			this.panelLeft.Name = "panelLeft";
			this.panelLeft.Size = new System.Drawing.Size(24, 56);
			this.panelLeft.TabIndex = 0;
			// 
			// UCDblSplitter
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.panelRight);
			this.Name = "UCDblSplitter";
			this.Size = new System.Drawing.Size(360, 32);
			this.Resize += new System.EventHandler(this.UCDblSplitter_Resize);
			this.panelRight.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		#region "[ Splitter panels ]"
		private void panelSplit1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (! this.m_Split1Moving)
			{
				this.m_Split1Moving = true;

				// save current mouse position
				this.m_MouseX = e.X;
			}
		}
		
		private void panelSplit1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ((this.m_Split1Moving) && (this.m_MouseX - e.X != 0))
			{
				// e.X is relative to the splitter, which moves with the mouse, so the offset from
				// the grab point is the shift. Grabbing at 3 with Left 148 and moving to local 8
				// gives 148 - (3 - 8) = 153.
				int x = (this.panelSplit1.Left - (this.m_MouseX - e.X));

				// boundary conditions first
				if (x < 0) x = 0;
				// Keeps the whole splitter inside the control: Left stays within 0 to Width -
				// SplitWidth.
				if (x > this.Width - this.m_SplitWidth) x = this.Width - this.m_SplitWidth;

				// if this is not allowed to 'cross'
				// then bind split1 to the left side of split2
				if ((! this.m_CanCross) && (x >= this.panelSplit2.Left - this.m_SplitWidth))
				{
					// With crossing off, splitter 1 stops so that its right edge meets splitter
					// 2's left edge.
					x = this.panelSplit2.Left - this.m_SplitWidth;
				}
				
				// move the splitter (and panels around it)
				this.panelSplit1.Left = x;
				// Raised on every move step, before the panels are re-laid out.
				if (this.Value1Changed != null) {this.Value1Changed(this.Value1);}
				this.UpdatePanels();
			}
		}

		private void panelSplit1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (this.m_Split1Moving) {this.m_Split1Moving = false;}
		}

		private void panelSplit2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (! this.m_Split1Moving)
			{
				// Uses the same flag as splitter 1.
				this.m_Split1Moving = true;

				// save current mouse position
				this.m_MouseX = e.X;
			}
		}

		private void panelSplit2_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ((this.m_Split1Moving) && (this.m_MouseX - e.X != 0))
			{
				int x = (this.panelSplit2.Left - (this.m_MouseX - e.X));

				// boundary conditions first
				if (x < 0) x = 0;
				if (x > this.Width - this.m_SplitWidth) x = this.Width - this.m_SplitWidth;

				// if this is not allowed to 'cross'
				// then bind split2 to the right side of split1
				if ((! this.m_CanCross) && (x <= this.panelSplit1.Right))
				{
					// With crossing off, splitter 2 cannot go left of splitter 1's right edge.
					x = this.panelSplit1.Right;
				}

				// move the splitter (and panels around it)
				this.panelSplit2.Left = x;
				if (this.Value2Changed != null) {this.Value2Changed(this.Value2);}
				this.UpdatePanels();
			}
		}

		private void panelSplit2_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (this.m_Split1Moving) {this.m_Split1Moving = false;}
		}

		private void panelRight_MouseLeave(object sender, System.EventArgs e)
		{
			decimal Maximum = 0;
			decimal Value1 = 0;
			decimal Value2 = 0;

			// report the values (if any)
			// need this to be the last move from a splitter to a mouse exit now
			this.GetValues(ref Maximum, ref Value1, ref Value2);
		}

		/// <summary>
		/// Re-stretches every panel to the control's height at top 0. Splitter Left positions are
		/// kept, so later values are computed against the new width.
		/// </summary>
		private void UCDblSplitter_Resize(object sender, System.EventArgs e)
		{
			// for ability to 'cross'
			this.m_Width = this.Width;

			// rest placement of panels
			this.panelRight.Top	= 0;
			this.panelMiddle.Top = 0;
			this.panelLeft.Top = 0;
			this.panelSplit2.Top = 0;
			this.panelSplit1.Top = 0;
			this.panelLeft.Height = this.Height;
			this.panelMiddle.Height = this.Height;
			this.panelRight.Height = this.Height;
			this.panelSplit2.Height = this.Height;
			this.panelSplit1.Height = this.Height;

			this.UpdatePanels();
		}
		#endregion
		#region "[ Color changes ]"
		// update all the colors
		private void UpdateColors()
		{
			// be in sync as to what has crossed (and how?)
			if (this.m_IsCrossed)
			{
				// With NearOn, the crossed colors apply in order. Without it, left and right both
				// take the crossed middle color and the middle takes the crossed right color.
				if (this.m_NearOn)
				{
					this.panelLeft.BackColor = this.clrCrossedLeft;
					this.panelMiddle.BackColor = this.clrCrossedMiddle;
					this.panelRight.BackColor = this.clrCrossedRight;
				}
				else
				{
					this.panelLeft.BackColor = this.clrCrossedMiddle;
					this.panelMiddle.BackColor = this.clrCrossedRight;
					this.panelRight.BackColor = this.clrCrossedMiddle;
				}
				
				this.panelSplit1.BackColor = this.clrCrossedSplitters;
				this.panelSplit2.BackColor = this.clrCrossedSplitters;
			}
			else
			{
				if (this.m_NearOn)
				{
					this.panelLeft.BackColor = this.clrNormalLeft;
					this.panelRight.BackColor = this.clrNormalRight;
				}
				else
				{
					// For the uncrossed state, NearOn off just swaps the left and right colors.
					this.panelLeft.BackColor = this.clrNormalRight;
					this.panelRight.BackColor = this.clrNormalLeft;
				}

				this.panelMiddle.BackColor = this.clrNormalMiddle;
				this.panelSplit1.BackColor = this.clrNormalSplitters;
				this.panelSplit2.BackColor = this.clrNormalSplitters;
			}

			// Repaints, then raises ColorsChanged with the normal colors whatever the crossed
			// state.
			this.Refresh();
			this.OnColorsChanged();
		}

		public void OnColorsChanged()
		{
			if (this.ColorsChanged != null) {this.ColorsChanged(this.clrNormalLeft, this.clrNormalMiddle, this.clrNormalRight);}
		}

		/// <summary>
		/// Setting this repaints at once.
		/// </summary>
		public void NearOn(bool val)
		{
			this.m_NearOn = val;
			this.UpdateColors();
		}

		/// <summary>
		/// Stores the set and repaints, even while crossed; the new colors then show only in the
		/// normal state.
		/// </summary>
		public void ColorsNormal(Color leftPanel, Color middlePanel, Color rightPanel, Color splitters)
		{
			this.clrNormalLeft = leftPanel;
			this.clrNormalMiddle = middlePanel;
			this.clrNormalRight = rightPanel;
			this.clrNormalSplitters = splitters;

			this.UpdateColors();
		}

		public void ColorsCrossed(Color leftPanel, Color middlePanel, Color rightPanel, Color splitters)
		{
			this.clrCrossedLeft = leftPanel;
			this.clrCrossedMiddle = middlePanel;
			this.clrCrossedRight = rightPanel;
			this.clrCrossedSplitters = splitters;

			this.UpdateColors();
		}
		#endregion
		#region "[ Note the approximation we make for the middle panel ] "
		/// <summary>
		/// The left panel starts at 0 and ends mid-splitter of whichever splitter is leftmost; the
		/// middle runs from mid-splitter to the other splitter's left edge. With splitter 1 at Left
		/// 148, splitter 2 at 244, width 8 and half 4: left width 152, middle Left 152, middle
		/// width 244 - 156 + 4 = 92.
		/// </summary>
		private void UpdatePanels()
		{
			// which way do the panels cross
			if (this.panelSplit1.Left <= this.panelSplit2.Left)
			{
				this.panelLeft.Width = this.panelSplit1.Left + this.m_HalfSplitWidth;
				this.panelMiddle.Left = this.panelSplit1.Right - this.m_HalfSplitWidth;
				this.panelMiddle.Width = this.panelSplit2.Left - this.panelSplit1.Right + this.m_HalfSplitWidth;
			}
			else
			{
				// When the splitters have crossed, the same layout runs with the roles of the two
				// splitters swapped.
				this.panelLeft.Width = this.panelSplit2.Left + this.m_HalfSplitWidth;
				this.panelMiddle.Left = this.panelSplit2.Right - this.m_HalfSplitWidth;
				this.panelMiddle.Width = this.panelSplit1.Left - this.panelSplit2.Right + this.m_HalfSplitWidth;
			}
		}
		#endregion
		#region "[ Get and set from outside ]"
		public void GetValues(ref decimal Maximum, ref decimal Value1, ref decimal Value2)
		{
			Maximum = this.m_Maximum;
			// Same scaling as Value1: Left 148, maximum 100, width 360 gives about 41.11.
			Value1 = this.panelSplit1.Left * this.m_Maximum / this.m_Width;
			Value2 = this.panelSplit2.Left * this.m_Maximum / this.m_Width;
		}

		public void SetValues(decimal Value1, decimal Value2)
		{
			// A zero maximum leaves positions unchanged. Otherwise value 50 with maximum 100 and
			// width 360 places Left at 180; the result is truncated by the int cast.
			if (this.m_Maximum != 0)
			{
				this.panelSplit1.Left = (int)(this.m_Width * Value1 / this.m_Maximum);
				this.panelSplit2.Left = (int)(this.m_Width * Value2 / this.m_Maximum);
				this.UpdatePanels();
			}
		}

		public void SetValues(decimal Maximum, decimal Value1, decimal Value2)
		{
			// The maximum is stored first, so the positions are scaled by the new maximum.
			this.m_Maximum = Maximum;
			this.SetValues(Value1, Value2);
		}
		#endregion
		#region "[ Properties ]"
		/// <summary>
		/// Computed from the splitter's current Left, so it follows drags, SetValues and width
		/// changes.
		/// </summary>
		public decimal Value1
		{
			// value based on splitter1 position
			get
			{
				decimal val = 0;
				val = this.panelSplit1.Left * this.m_Maximum / this.m_Width;

				return val;
			}
		}

		public decimal Value2
		{
			// value based on splitter2 position
			get
			{
				decimal val = 0;
				val = this.panelSplit2.Left * this.m_Maximum / this.m_Width;

				return val;
			}
		}

		public bool CanCross
		{
			get {return this.m_CanCross;}
			set {this.m_CanCross = value;}
		}

		public int SplitWidth
		{
			set
			{
				this.m_SplitWidth = value;
				// Integer division, so a width of 3 gives a half of 1. UpdatePanels uses this half
				// to center the panel edges on the splitters.
				this.m_HalfSplitWidth = value / 2;
				this.panelSplit1.Width = this.m_SplitWidth;
				this.panelSplit2.Width = this.m_SplitWidth;
				this.UpdatePanels();
			}
		}

		public bool Crossed
		{
			get
			{
				return this.m_IsCrossed;
			}

			set
			{
				// Assigning the current state does nothing. A real change repaints and raises
				// CrossedEvent once.
				if (this.m_IsCrossed != value)
				{
					this.m_IsCrossed = value;

					// always update when state changed
					// even when switching back to uncrossed.
					this.UpdateColors();

					// event away...
					if (this.CrossedEvent != null) {this.CrossedEvent(this.m_IsCrossed);}
				}
			}
		}
		#endregion
		#endregion
	}
}
