namespace LANTANO
{
	/// <summary>
	/// Summary description for User32.
	/// </summary>
	internal class User32
	{
		[System.Runtime.InteropServices.DllImport("User32.dll")]
		public static extern int GetDesktopWindow( );

		/// <summary>
		/// A DC from GetWindowDC must be given back with ReleaseDC using the same window handle.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("User32.dll")]
		public static extern int GetWindowDC(
			int hWnd  // handle to window
			); 

		[System.Runtime.InteropServices.DllImport("User32.dll")]
		public static extern int ReleaseDC(
			int hWnd,  // handle to window
			int hDC    // handle to device context
			);
	}
}
