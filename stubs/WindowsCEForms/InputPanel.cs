// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the soft input panel (on-screen keyboard) of
// Windows CE. A desktop has no such panel: this one is a strip the width of the primary screen and
// the height of the device's standard panel along the bottom of the working area, and reports the
// desktop left visible above it while it is enabled.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel : Component
	{
		private const int PanelHeight = 80;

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
				Rectangle area = Screen.PrimaryScreen.WorkingArea;
				return new Rectangle(area.Left, area.Bottom - PanelHeight, area.Width, PanelHeight);
			}
		}

		/// <summary>The working area not covered by the panel.</summary>
		public Rectangle VisibleDesktop
		{
			get
			{
				Rectangle area = Screen.PrimaryScreen.WorkingArea;
				if (m_Enabled)
					area.Height -= PanelHeight;
				return area;
			}
		}
	}
}
