/*
 * Starts the tray programmer's real main form through its private static Main, under a TrayRun
 * fixture, and watches it with a WinForms timer. The timer polls the open forms every 200 ms and
 * reads private fields until two sensor ports are found and linked and the status text reports
 * them, or 40 s pass. It then clicks File > Exit and confirms the exit dialog, which lets Main
 * return so the captured results can be asserted.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BriroMexPort;
using Xunit;

namespace Tests
{
    public class TrayProgrammerStartTests
    {
        /// <summary>
        /// Reads a private instance field by name; a misspelt name makes GetField return null, so
        /// GetValue throws.
        /// </summary>
        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        [Fact]
        public void MainFindsTheTrayAndItsSensorsAndExitAsksBeforeClosing()
        {
            Type mainForm = typeof(TrayProgrammer.MainForm);
            ArrayList ports = null;
            int found = 0, linked = 0;
            bool asked = false, closing = false;
            string status = "";
            DateTime end = DateTime.Now.AddSeconds(40);
            Timer check = new Timer();
            check.Interval = 200;
            // Ticks come from Main's message loop on this thread, so forms can be touched
            // directly.
            check.Tick += delegate
            {
                Form main = null;
                foreach (Form form in Application.OpenForms)
                {
                    if (form.GetType().Name == "ExitQuestion")
                    {
                        asked = true;
                        // Confirms the dialog, and the return skips the port checks while the
                        // dialog is open.
                        form.AcceptButton.PerformClick();
                        return;
                    }
                    if (form.GetType() == mainForm)
                        main = form;
                }
                // Once closing is set, later ticks only answer the exit question and never request
                // another exit.
                if (main == null || closing)
                    return;
                // the tips and registration questions that follow 10 s after start are not part of this test
                ((Timer)Field(main, "timerShowTips")).Enabled = false;
                ports = (ArrayList)Field(main, "m_SensorPorts");
                found = ports.Count;
                linked = 0;
                foreach (SensorPort port in ports)
                    linked += (port.Sensor != null && port.IsSensorLinked) ? 1 : 0;
                // the text follows the ports' status changes, which reach the form after the link
                status = ((RichTextBox)Field(main, "richTextBoxConnectionStatus")).Text;
                // The deadline makes a stuck start fail the asserts instead of hanging the test.
                if ((found == 2 && linked == 2 && status.Contains("two sensors")) || DateTime.Now > end)
                {
                    closing = true;
                    // File > Exit after this tick, so the exit question meets a running timer
                    main.BeginInvoke(new MethodInvoker(((MenuItem)Field(main, "menuItemFileExit")).PerformClick));
                }
            };
            // Mono prints an exception that a window message handler let through
            TextWriter stdout = Console.Out;
            StringWriter printed = new StringWriter();
            using (new TrayRun("trayprogrammer-start", "--slots 2"))
            {
                // Output is captured only while Main runs, and the original writer is restored in
                // finally.
                Console.SetOut(printed);
                check.Start();
                try
                {
                    mainForm.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[] { "NOSPLASH" } });
                }
                finally
                {
                    check.Stop();
                    Console.SetOut(stdout);
                    TrayProgrammerRun.FreeInstance();
                }
            }
            Assert.Equal(2, found);
            Assert.Equal(2, linked);
            Assert.Contains("two sensors", status);
            Assert.True(asked);
            // The list object captured while running must be emptied by closing the form.
            Assert.Empty(ports);
            Assert.DoesNotContain("Exception", printed.ToString());
        }
    }
}
