using System;
using System.Windows.Forms;

namespace TrayProgrammer.Class_Source
{
	/// <summary>
	/// Message box that always has the calling form as its owner, so it shows over that form.
	/// </summary>
	internal class MessageBoxEx
	{
		public static DialogResult Show(IWin32Window owner, string text)
		{
			return MessageBox.Show(owner, text);
		}

		public static DialogResult Show(IWin32Window owner, string text, string caption)
		{
			return MessageBox.Show(owner, text, caption);
		}

		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
		{
			return MessageBox.Show(owner, text, caption, buttons);
		}

		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show(owner, text, caption, buttons, icon);
		}
	}
}
