using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BralaVex;
using BriroMexPort;
using TrayProgrammer.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The printer stand-in (stubs/printer.sh): a private CUPS queue whose jobs land in
    /// Folder/printed. Mono's printing finds it through CUPS_SERVER.
    /// </summary>
    public class PrinterRun : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "printer-" + Process.GetCurrentProcess().Id);
        readonly string m_Script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "printer.sh"));

        // whether this run started the printer (tests/run starts one for the whole run)
        readonly bool m_Started;

        public PrinterRun()
        {
            // CUPS reads CUPS_SERVER once per thread, so tests/run sets it before the tests start
            // and the printer runs where it points
            string server = Environment.GetEnvironmentVariable("CUPS_SERVER");
            if (server != null && server.EndsWith(Path.Combine("printer", "cups.sock")))
                Folder = Path.GetDirectoryName(Path.GetDirectoryName(server));
            if (File.Exists(Path.Combine(Folder, "printer", "cups.sock")))
                return;
            Run("start --dir " + Folder);
            m_Started = true;
            Environment.SetEnvironmentVariable("CUPS_SERVER", Path.Combine(Folder, "printer", "cups.sock"));
        }

        void Run(string arguments)
        {
            Process p = Process.Start(new ProcessStartInfo("bash", m_Script + " " + arguments) { UseShellExecute = false });
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
        }

        public string[] Printed()
        {
            return Directory.GetFiles(Path.Combine(Folder, "printed"));
        }

        public void Dispose()
        {
            if (!m_Started)
                return;
            Run("stop --dir " + Folder);
            Directory.Delete(Folder, true);
        }
    }

    public class TrayProgrammerPrintTests : IClassFixture<PrinterRun>
    {
        readonly PrinterRun m_Printer;

        public TrayProgrammerPrintTests(PrinterRun printer)
        {
            m_Printer = printer;
        }

        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        static FormPrintConfiguration LabelForm()
        {
            SensorPort port = new SensorPort("Stn 1: ", ESensorType.G4, EModelType.e18S, EVoltageType.DC, 20, 4711u);
            return new FormPrintConfiguration(port, "iObbevex DC 18mm Shielded");
        }

        [Fact]
        public void LabelIsPrintedOnThePrinter()
        {
            string[] before = m_Printer.Printed();
            using (FormPrintConfiguration form = LabelForm())
            {
                Assert.StartsWith("S", ((RichTextBox)Field(form, "richTextBox1")).Text);
                // what the Print button does once the print dialog is answered with OK
                PrintDocument doc = (PrintDocument)Field(form, "printDoc");
                Assert.Equal("Labels", doc.PrinterSettings.PrinterName);
                doc.Print();
            }
            // the new job's file, once the printer has written into it
            string[] printed = null;
            for (int i = 0; i < 50 && ((printed = m_Printer.Printed().Except(before).ToArray()).Length == 0 || new FileInfo(printed[0]).Length == 0); i++)
                Thread.Sleep(100);
            Assert.Single(printed);
            Assert.StartsWith("%!PS", File.ReadAllText(printed[0]));
        }

        [Fact]
        public void LongConfigurationRunsOverPagesAndEachRunStartsAtTheTop()
        {
            using (FormPrintConfiguration form = LabelForm())
            {
                RichTextBox text = (RichTextBox)Field(form, "richTextBox1");
                text.Text = new string('\n', 300) + "end";
                PrintDocument doc = (PrintDocument)Field(form, "printDoc");
                PreviewPrintController preview = new PreviewPrintController();
                doc.PrintController = preview;
                doc.Print();
                int pages = preview.GetPreviewPageInfo().Length;
                Assert.InRange(pages, 2, 20);
                // a second run (print after preview) lays out the same pages again
                doc.Print();
                Assert.Equal(pages, preview.GetPreviewPageInfo().Length);
            }
        }

        [Fact]
        public void DiagnosticsPrintPreviewLaysOutTheWholeList()
        {
            using (FormDiagnostics form = new FormDiagnostics(new ArrayList()))
            {
                ListView list = (ListView)Field(form, "listView1");
                list.Items.Clear();
                for (int i = 0; i < 150; i++)
                    list.Items.Add(new ListViewItem(new string[] { "Item " + i, i.ToString() }));
                PrintPreviewDialog dialog = (PrintPreviewDialog)Field(form, "printPreviewDialog1");
                RichTextBox text = (RichTextBox)Field(form, "richTextBox1");
                // the preview is closed once it has laid out the pages, or after 20 s
                DateTime end = DateTime.Now.AddSeconds(20);
                System.Windows.Forms.Timer close = new System.Windows.Forms.Timer();
                close.Interval = 200;
                close.Tick += delegate
                {
                    if ((text.TextLength > 0 && (int)Field(form, "m_nFirstChar") == text.TextLength) || DateTime.Now > end)
                    {
                        close.Stop();
                        // and a message that stopped it
                        foreach (Form other in new ArrayList(Application.OpenForms))
                            if (other.GetType().Name == "MessageBoxForm")
                                other.Close();
                        dialog.Close();
                    }
                };
                close.Start();
                form.GetType().GetMethod("buttonPrint_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                // the dialog is the form's own, not one of its components
                dialog.Dispose();

                Assert.StartsWith("Item 0   0\n", text.Text);
                Assert.Equal(text.TextLength, (int)Field(form, "m_nFirstChar"));
            }
            // Mono's preview leaves its hidden "Printing" status dialog among the open forms
            foreach (Form form in new ArrayList(Application.OpenForms))
                if (form.GetType().DeclaringType == typeof(PrintControllerWithStatusDialog))
                    form.Dispose();
            Assert.Empty(Application.OpenForms);
        }
    }
}
