/*
 * Declares Win32 entry points for copying pixels between device contexts: get the desktop window
 * and its DC, create a compatible memory DC and bitmap, select the bitmap, BitBlt into it, then
 * release or delete each handle. Every handle is passed as an int.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LANTANO
{
	class GDI32
	{
		/// <summary>
		/// These are the Win32 GetDeviceCaps index values for PLANES and BITSPIXEL, passed as
		/// nIndex.
		/// </summary>
		public const int cPLANES = 14;
		public const int cBITSPIXEL = 12;

		[DllImport("GDI32.dll")]
		public static extern bool BitBlt(int hdcDest,
			int nXDest, 
			int nYDest, 
			int nWidth, 
			int nHeight, 
			int hdcSrc, 
			int nXSrc, 
			int nYSrc, 
			int dwRop); 
		[DllImport("GDI32.dll")]
		public static extern int CreateCompatibleBitmap(int hdc, int nWidth, int nHeight);

		[DllImport("GDI32.dll")]
		public static extern int CreateCompatibleDC(int hdc);

		[DllImport("GDI32.dll")]
		public static extern bool DeleteDC(int hdc);

		[DllImport("GDI32.dll")]
		public static extern bool DeleteObject(int hObject);

		[DllImport("GDI32.dll")]
		public static extern int GetDeviceCaps(int hdc, int nIndex);

		[DllImport("GDI32.dll")]
		public static extern int SelectObject(int hdc, int hgdiobj); 
	}

	class User32
	{
		[DllImport("User32.dll")]
		public static extern int GetDesktopWindow(); 
		[DllImport("User32.dll")]
		public static extern int GetWindowDC(int hWnd); 
		[DllImport("User32.dll")]
		public static extern int ReleaseDC(int hWnd, int hDC); 
	}
}
