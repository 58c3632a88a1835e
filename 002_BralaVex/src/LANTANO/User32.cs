/*
 * Declares User32 calls that get the desktop window and take and release its device context. Each
 * GetWindowDC must be paired with ReleaseDC.
 */
using System.Runtime.InteropServices;

namespace LANTANO
{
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
