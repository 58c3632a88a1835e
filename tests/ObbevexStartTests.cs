using System;
using System.Reflection;
using System.Windows.Forms;
using BriroMexPort;
using iObbevex_Programmer;
using Xunit;

namespace Tests
{
    public class ObbevexStartTests
    {
        /// <summary>
        /// FormMain.Main starts where no tray is linked and offers Retry Scan; with the tray
        /// stand-in (two slots) started, Retry Scan finds the tray and its sensors; closing the
        /// main window keeps the port's speed and closes the ports.
        /// </summary>
        [Fact]
        public void MainFindsTheTrayOnRetryScanAndClosesItsPortsOnClose()
        {
            TrayRun tray = null;
            int found = 0, sensors = 0;
            bool noDeviceShown = false;
            DateTime end = DateTime.Now.AddSeconds(40);
            Timer check = new Timer();
            check.Interval = 200;
            check.Tick += delegate
            {
                if (Application.OpenForms.Count == 0)
                    return;
                check.Stop();
                Form main = Application.OpenForms[0];
                found = Global.SensorPorts.Count;
                sensors = 0;
                foreach (SensorPort port in Global.SensorPorts)
                    sensors += (port.Sensor != null && port.IsSensorLinked) ? 1 : 0;
                if ((found > 0 && sensors == found) || DateTime.Now > end)
                {
                    main.Close();
                    return;
                }
                Button retry = (Button)main.Controls["buttonRetryScan"];
                if (tray == null && retry.Visible)
                {
                    noDeviceShown = (main.Controls["labelWelcome"].Text == ZalvaRel.CyneNo.ResString(527));
                    tray = new TrayRun("obbevex-start", "--slots 2");
                    retry.PerformClick();
                }
                check.Start();
            };
            check.Start();
            try
            {
                typeof(FormMain).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                if (tray != null)
                    tray.Dispose();
            }
            Assert.True(noDeviceShown);
            Assert.Equal(2, found);
            Assert.Equal(2, sensors);
            Assert.Equal(0, Global.SensorPorts.Count);
            // the tray's port (COM1) and its speed, kept for the next scan
            Assert.Matches("^01[0-9a-f]{5},$", Global.Settings.GetString("ScanCOMData"));
        }
    }
}
