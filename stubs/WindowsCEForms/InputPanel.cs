// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the soft input panel (on-screen keyboard) of
// Windows CE. A desktop has no such panel: this one is a strip the width of the device's screen and
// the height of the device's standard panel along the bottom of its working area, and reports the
// device's desktop left visible above it while it is enabled.
using System;
using System.ComponentModel;
using System.Drawing;

namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel : Component
	{
		private const int PanelHeight = 80;

		// The device's 240 x 320 screen less its 26-pixel task bar and menu bar: the program's
		// windows are made for it (240 x 268), not for the desktop's screen.
		private static readonly Rectangle WorkingArea = new Rectangle(0, 26, 240, 268);

		private bool m_Enabled;

		public event EventHandler EnabledChanged;

		public bool Enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				if (EnabledChanged != null)
					EnabledChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>Where the panel lies on the screen.</summary>
		public Rectangle Bounds
		{
			get
			{
				Rectangle area = WorkingArea;
				return new Rectangle(area.Left, area.Bottom - PanelHeight, area.Width, PanelHeight);
			}
		}

		/// <summary>The working area not covered by the panel.</summary>
		public Rectangle VisibleDesktop
		{
			get
			{
				Rectangle area = WorkingArea;
				if (m_Enabled)
					area.Height -= PanelHeight;
				return area;
			}
		}
	}
}
