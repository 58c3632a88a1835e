/*
 * Wraps two native copy routines from a fixed-path DLL, one for each direction between desktop and
 * device, so callers can pass a plain bool for Overwrite and get the native uint result back
 * unchanged.
 */
using System.Runtime.InteropServices;

namespace DesktopAdoceSync
{
    public class AdoceSync
    {
        /// <summary>
        /// The DLL is loaded from this absolute path on the first call, so a missing file surfaces
        /// as a DllNotFoundException at that point rather than at startup.
        /// </summary>
        [DllImport(@"C:\Program Files\Microsoft ActiveSync\adofiltr.dll", EntryPoint = "DEVICETODESKTOP")]
        private static extern uint DEVICETODESKTOP(string DesktopLocation, string TableList, bool Sync, short Overwrite, string DeviceLocation);

        [DllImport(@"C:\Program Files\Microsoft ActiveSync\adofiltr.dll", EntryPoint = "DESKTOPTODEVICE")]
        private static extern uint DESKTOPTODEVICE(string DesktopLocation, string TableList, bool Sync, short Overwrite, string DeviceLocation);

        public static uint DeviceToDesktop(string DesktopLocation, string TableList, bool Sync, bool Overwrite, string DeviceLocation)
        {
            return DEVICETODESKTOP(DesktopLocation, TableList, Sync, BoolToShort(Overwrite), DeviceLocation);
        }

        public static uint DesktopToDevice(string DesktopLocation, string TableList, bool Sync, bool Overwrite, string DeviceLocation)
        {
            return DESKTOPTODEVICE(DesktopLocation, TableList, Sync, BoolToShort(Overwrite), DeviceLocation);
        }

        /// <summary>
        /// The native entry points take Overwrite as a short, so true becomes 1 and false becomes
        /// 0.
        /// </summary>
        public static short BoolToShort(bool Value)
        {
            return Value ? (short)1 : (short)0;
        }
    }
}
