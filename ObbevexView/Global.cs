/*
 * Static holder for application-wide state: the sensor port list, the log writer, one client
 * socket and the settings. All but the log writer are created when the type initializes. It also
 * launches files through ShellExecuteEx imported from coredll. Each Exec copies its strings into
 * unmanaged memory, fills the struct, calls the shell and frees the buffers before returning.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using BriroMexPort;
using System.Collections;

	namespace iObbevex_Programmer
	{
		/// <summary>
		/// Application-wide helpers and shared state.
		/// </summary>
		class Global
		{
			/// <summary>
			/// PInvokes for opening documents
			/// </summary>
			[StructLayout( LayoutKind.Sequential )]
			private class SHELLEXECUTEEX
			{
				public uint		cbSize;
				public uint 	fMask;
				public IntPtr	hwnd;
				public IntPtr	lpVerb;
				public IntPtr   lpFile;
				public IntPtr	lpParameters;
				public IntPtr	lpDirectory;
				public int		nShow;
				public IntPtr	hInstApp;
				public IntPtr	lpIDList;
				public IntPtr	lpClass;
				public IntPtr	hkeyClass;
				public uint		dwHotKey;
				public IntPtr	hIcon;
				public IntPtr	hProcess;
			}

			/// <summary>
			/// The struct is a class, so passing it by value marshals a pointer to it.
			/// </summary>
			[DllImport( "coredll", EntryPoint="ShellExecuteEx" )]
			static extern int ShellExecuteEx(SHELLEXECUTEEX ex);
		    [DllImport( "coredll", EntryPoint="LocalAlloc" )]
			static extern IntPtr LocalAlloc(int flags, int size);
			[DllImport( "coredll", EntryPoint="LocalFree" )]
			static extern void LocalFree(IntPtr ptr);
			
			private Global()
			{}

			/// <summary>
			/// Runs a file with a parameter string and returns the ShellExecuteEx result, nonzero
			/// on success.
			/// </summary>
			internal static int Exec(
				string strFile,
				string strParm)
			{
				int result = 0;

				int			length;
				IntPtr		mem;

				// UTF-16 needs two bytes per char plus a two-byte terminator; "a.exe" gives 5*2+2
				// = 12 bytes allocated and 10 copied. Flag 64 is LMEM_ZEROINIT, so the two
				// uncopied bytes are zero and end the string.
				length = (strFile.Length * 2) + 2;
				mem = LocalAlloc(64, length);
				Marshal.Copy(Encoding.Unicode.GetBytes(strFile), 0, mem, length-2);

				length = (strParm.Length * 2) + 2;
				IntPtr parm = LocalAlloc(64, length);
				Marshal.Copy(Encoding.Unicode.GetBytes(strParm), 0, parm, length-2);

				SHELLEXECUTEEX ex = new SHELLEXECUTEEX();
				// 15 fields of 4 bytes each on a 32-bit target give 60.
				ex.cbSize		= 60;
				ex.dwHotKey		= 0;
				ex.fMask		= 0;
				ex.hwnd			= IntPtr.Zero;
				ex.hIcon		= IntPtr.Zero;
				ex.hInstApp		= IntPtr.Zero;
				ex.hProcess		= IntPtr.Zero;
				ex.lpClass		= IntPtr.Zero;
				ex.hkeyClass	= IntPtr.Zero;
				ex.lpDirectory	= IntPtr.Zero;
				ex.lpIDList		= IntPtr.Zero;
				ex.lpParameters	= parm;
				ex.lpVerb		= IntPtr.Zero;
				ex.nShow		= 0;
				ex.lpFile		= mem;

				result = ShellExecuteEx(ex);

				// free memory
				LocalFree(parm);
				// Both buffers are freed after the call returns, so the caller keeps no unmanaged
				// memory.
				LocalFree(mem);
				
				return result;
			}
			/// <summary>
			/// Execute a document
			/// </summary>
			/// <param name="Pathname"></param>
			/// <returns></returns>
			internal static int Exec(string Pathname) {
				int result = 0;

				int			length;
				IntPtr		mem;

				string parameter = Pathname;

				length = (parameter.Length * 2) + 2;
				mem = LocalAlloc(64, length);
				Marshal.Copy(Encoding.Unicode.GetBytes(parameter), 0, mem, length-2);

				SHELLEXECUTEEX ex = new SHELLEXECUTEEX();
				ex.cbSize		= 60;
				ex.dwHotKey		= 0;
				ex.fMask		= 0;
				ex.hIcon		= IntPtr.Zero;
				ex.hInstApp		= IntPtr.Zero;
				ex.hProcess		= IntPtr.Zero;
				ex.lpClass		= IntPtr.Zero;
				ex.lpDirectory	= IntPtr.Zero;
				ex.lpIDList		= IntPtr.Zero;
				ex.lpParameters	= IntPtr.Zero;
				ex.lpVerb		= IntPtr.Zero;
				ex.nShow		= 0;
				ex.lpFile		= mem;

				result = ShellExecuteEx(ex);

				// free memory
				LocalFree(mem);
				
				return result;
			}

			/// <summary>
			/// The path to the application executable
			/// </summary>
			internal static string AppPath {
				// Recomputed on every access. Uri.LocalPath turns the CodeBase URI into a file
				// path before the directory is taken.
				get {
					// Get the exe file name, which will be at the end of the path 
					System.Reflection.Assembly    asm          = Assembly.GetExecutingAssembly();
					string         fileName     = asm.GetName().CodeBase;

					// Strip off file name (CodeBase is a file: URI on the desktop)
					fileName = Path.GetDirectoryName(new Uri(fileName).LocalPath);

					return fileName;
				}
			}

			/// <summary>
			/// Built once at type initialization from SettingDefaults.Values and shared by all
			/// callers.
			/// </summary>
			private static iObbevex_Programmer.Common.Settings _settings = new iObbevex_Programmer.Common.Settings(SettingDefaults.Values);
			/// <summary>
			/// One way to put constant strings within iObbevex_Programmer.Global as a nested class for use throughout the project
			/// </summary>
			internal class Const {
				internal const string EmptyAddress = "0.0.0.0";
			}


			/// <summary>
			/// Untyped and shared; the reference never changes, but its contents are mutable
			/// through SensorPorts.
			/// </summary>
			private static System.Collections.ArrayList g_SensorPorts = new ArrayList();
			/// <summary>
			/// Null until a caller assigns it, so readers must check before writing.
			/// </summary>
			private static System.IO.StreamWriter g_swLogFile = null;
			/// <summary>
			/// One instance for the whole application, created at type initialization.
			/// </summary>
			private static ClientSocket _client = new ClientSocket();

			internal static System.IO.StreamWriter LogFile {
				get {
					return g_swLogFile;
				}
				set {
					g_swLogFile = value;
				}
			}

			internal static ClientSocket Client {
				get {
					return _client;
				}
			}

			internal static System.Collections.ArrayList SensorPorts {
				get {
					return g_SensorPorts;
				}
			}

			internal static iObbevex_Programmer.Common.Settings Settings {
				get {
					return _settings;
				}
			}
		}
	}
