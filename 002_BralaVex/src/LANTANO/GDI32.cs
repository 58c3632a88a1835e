/*
 * Declares GDI32 functions for creating, selecting and deleting compatible device contexts and
 * bitmaps, copying pixels with BitBlt and querying device capabilities. Handles are passed as int.
 */
using System.Runtime.InteropServices;

namespace LANTANO
{
	class GDI32
	{
		/// <summary>
		/// nIndex values for GetDeviceCaps, matching the Win32 PLANES and BITSPIXEL indices.
		/// </summary>
		public const int cPLANES = 14;
		public const int cBITSPIXEL = 12;

		[DllImport("GDI32.dll")]
		public static extern bool BitBlt(int hdcDest, int nXDest, int nYDest,
			int nWidth, int nHeight, int hdcSrc, int nXSrc, int nYSrc, int dwRop);

		[DllImport("GDI32.dll")]
		public static extern int CreateCompatibleBitmap (int hdc, int nWidth, int nHeight);

		[DllImport("GDI32.dll")]
		public static extern int CreateCompatibleDC (int hdc);

		[DllImport("GDI32.dll")]
		public static extern bool DeleteDC (int hdc);

		[DllImport("GDI32.dll")]
		public static extern bool DeleteObject(int hObject);

		[DllImport("GDI32.dll")]
		public static extern int GetDeviceCaps(int hdc, int nIndex);

		[DllImport("GDI32.dll")]
		public static extern int SelectObject(int hdc, int hgdiobj);

	}

}
