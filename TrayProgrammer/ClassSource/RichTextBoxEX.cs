using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace TrayProgrammer.ClassSource
{
	/// <summary>
	/// Rich text box that prints its text page by page.
	/// </summary>
	internal class RichTextBoxEX : System.Windows.Forms.RichTextBox
	{
		/// <summary>
		/// Lays out the text from charFrom up to charTo within the page's margins and draws it
		/// unless measureOnly is set. Returns the index of the first character that did not fit.
		/// </summary>
		public int FormatRange(bool measureOnly, PrintPageEventArgs e, int charFrom, int charTo)
		{
			string text = Text.Substring(charFrom, charTo - charFrom);
			int charsFitted, linesFilled;
			StringFormat format = new StringFormat(StringFormatFlags.LineLimit);
			e.Graphics.MeasureString(text, Font, e.MarginBounds.Size, format, out charsFitted, out linesFilled);
			if (!measureOnly)
				e.Graphics.DrawString(text.Substring(0, charsFitted), Font, Brushes.Black, e.MarginBounds, format);
			return charFrom + charsFitted;
		}

		/// <summary>
		/// Ends a print run. Drawing keeps nothing between pages, so there is nothing to free.
		/// </summary>
		public void FormatRangeDone()
		{
		}
	}
}
