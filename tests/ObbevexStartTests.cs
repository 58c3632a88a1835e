using System;
using System.Reflection;
using System.Windows.Forms;
using iObbevex_Programmer;
using Xunit;

namespace Tests
{
    public class ObbevexStartTests
    {
        /// <summary>
        /// Runs FormMain.Main until the startup scan has ended, then closes the main window and
        /// hands back what the scan showed.
        /// </summary>
        static string StartAndScan(out bool retryShown)
        {
            string text = null;
            bool retry = false;
            DateTime end = DateTime.Now.AddSeconds(30);
            Timer check = new Timer();
            check.Interval = 200;
            check.Tick += delegate
            {
                if (Application.OpenForms.Count == 0)
                    return;
                Form main = Application.OpenForms[0];
                retry = main.Controls["buttonRetryScan"].Visible;
                if (retry || Global.SensorPorts.Count > 0 || DateTime.Now > end)
                {
                    check.Stop();
                    text = main.Controls["labelWelcome"].Text;
                    main.Close();
                }
            };
            check.Start();
            typeof(FormMain).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
            retryShown = retry;
            return text;
        }

        [Fact]
        public void MainWindowScansAndShowsNoDeviceWithoutATray()
        {
            bool retryShown;
            string text = StartAndScan(out retryShown);
            Assert.True(retryShown);
            Assert.Equal(ZalvaRel.CyneNo.ResString(527), text);
            Assert.Equal(0, Global.SensorPorts.Count);
        }
    }
}
