/*
 * Checks a round trip through DesktopAdoceSync.AdoceSync, with SQLite files serving as both
 * databases. A table is created and filled in the desktop file, copied to the device file, changed
 * there by a direct UPDATE, and copied back. The desktop's value is then read to see the change.
 * Execute opens a fresh connection per statement, so each step sees the files as the previous one
 * left them.
 */
using System.IO;
using DesktopAdoceSync;
using Mono.Data.Sqlite;
using Xunit;

namespace Tests
{
    /// <summary>
    /// DesktopAdoceSync.AdoceSync through the Windows stand-in (adofiltr): a table goes from the
    /// desktop's database to the device's and, changed there, back over the desktop's copy.
    /// </summary>
    public class AdoceSyncTests
    {
        static object Execute(string file, string sql)
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + file))
            {
                connection.Open();
                // ExecuteScalar runs the whole text and returns the first column of the first row,
                // or null when nothing is selected, so one helper serves both the setup and the
                // final read.
                return new SqliteCommand(sql, connection).ExecuteScalar();
            }
        }

        [Fact]
        public void TableGoesToTheDeviceAndComesBackOverTheDesktopsCopy()
        {
            // A folder per process id keeps concurrent runs apart; finally removes it together
            // with both files.
            string folder = Path.Combine(Path.GetTempPath(), "adocesync-" + System.Diagnostics.Process.GetCurrentProcess().Id);
            Directory.CreateDirectory(folder);
            string desktop = Path.Combine(folder, "desktop.db"), device = Path.Combine(folder, "device.db");
            try
            {
                Execute(desktop, "CREATE TABLE TBL_Configuration (ConfigName TEXT, ConfigValue TEXT); INSERT INTO TBL_Configuration VALUES ('Password', 'abc')");
                Assert.Equal(0u, AdoceSync.DesktopToDevice(desktop, "TBL_Configuration..", false, false, device));
                Execute(device, "UPDATE TBL_Configuration SET ConfigValue = 'xyz'");
                Assert.Equal(0u, AdoceSync.DeviceToDesktop(desktop, "TBL_Configuration..", false, true, device));
                Assert.Equal("xyz", Execute(desktop, "SELECT ConfigValue FROM TBL_Configuration"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
