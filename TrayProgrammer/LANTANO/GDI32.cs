namespace LANTANO
{
	/// <summary>
	/// Summary description for GDI32.
	/// </summary>
	internal class GDI32
	{
		// Constants
		public const int cBITSPIXEL = 12;
		/// <summary>
		/// Index values passed to GetDeviceCaps as nIndex.
		/// </summary>
		public const int cPLANES    = 14;


		/// <summary>
		/// Handles are declared as int, which is only 32 bits wide, so these signatures assume a
		/// 32-bit process.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("GDI32.dll")]
		public static extern bool BitBlt(int hdcDest,	
			int nXDest,	
			int nYDest,	
			int nWidth,				
			int nHeight,
			int hdcSrc,		
			int nXSrc,
			int nYSrc,	
			int dwRop);

		/// <summary>
		/// The returned bitmap must be freed with DeleteObject once it is deselected from any DC.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("GDI32.dll")]
		public static extern int CreateCompatibleBitmap(int hdc, // handle to DC
			int nWidth,      // bitmap width
			int nHeight      // bitmap height
			);  

		/// <summary>
		/// A DC from CreateCompatibleDC is freed with DeleteDC, not ReleaseDC.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("GDI32.dll")]
		public static extern int CreateCompatibleDC(
			int hdc       // handle to DC
			); 

		[System.Runtime.InteropServices.DllImport("GDI32.dll")]
		public static extern bool DeleteDC(
			int hdc      // handle to DC
			); 

		[System.Runtime.InteropServices.DllImport("GDI32.dll")]
		public static extern bool DeleteObject(
			int hObject   // handle to graphic object
			);  

		[System.Runtime.InteropServices.DllImport("GDI32.dll")]
		public static extern int GetDeviceCaps(
			int hdc,    // handle to DC
			int nIndex  // index of capability
			); 

		/// <summary>
		/// Returns the object it replaced; selecting that back before DeleteDC keeps the DC's
		/// original object from being deleted with it.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("GDI32.dll")]
		public static extern int SelectObject( 
			int hdc,        // handle to DC
			int hgdiobj  
			); 

		public GDI32()
		{
		}
	}
}
