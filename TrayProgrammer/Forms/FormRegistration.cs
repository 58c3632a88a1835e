/*
 * Builds five labelled text boxes in a loop from s_Fields, so the order of that array sets both
 * the layout and the order of the data. Print passes printDocument1 through a PrintDialog, and its
 * PrintPage handler draws the fields as one block of text. Done requires a name, raises
 * RegistrationComplete with the packed data and closes with OK. Cancel closes without raising the
 * event.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;

namespace TrayProgrammer.Forms
{
    /// <summary>
    /// Registration by fax: the user fills in the form and prints it for faxing. Done hands the
    /// registration data (at most 119 characters, what a programmer's memory holds) to the caller.
    /// </summary>
    internal class FormRegistration : System.Windows.Forms.Form
    {
        public delegate void RegistrationCompletionHandler(string strData);
        /// <summary>
        /// Raised only by Done; if no handler is attached, the data goes nowhere.
        /// </summary>
        public event RegistrationCompletionHandler RegistrationComplete;

        private const int cMAXDATA = 119;
        private static readonly string[] s_Fields = new string[] { "Name", "Company", "Address", "Phone", "E-mail" };
        /// <summary>
        /// Indexes match s_Fields; index 0 is the name that Done requires.
        /// </summary>
        private TextBox[] m_TextBoxes = new TextBox[s_Fields.Length];
        private Button buttonPrint;
        private Button buttonDone;
        private Button buttonCancel;
        private PrintDocument printDocument1;

        internal FormRegistration()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.buttonPrint = new System.Windows.Forms.Button();
            this.buttonDone = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.SuspendLayout();
            for (int i = 0; i < s_Fields.Length; i++)
            {
                Label label = new Label();
                label.Location = new System.Drawing.Point(16, 20 + i * 28);
                label.Size = new System.Drawing.Size(72, 20);
                label.Text = s_Fields[i] + ":";
                m_TextBoxes[i] = new TextBox();
                m_TextBoxes[i].Location = new System.Drawing.Point(92, 16 + i * 28);
                m_TextBoxes[i].Size = new System.Drawing.Size(240, 21);
                m_TextBoxes[i].TabIndex = i;
                this.Controls.Add(label);
                this.Controls.Add(m_TextBoxes[i]);
            }
            // 
            // buttonPrint
            // 
            this.buttonPrint.Location = new System.Drawing.Point(92, 164);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(75, 24);
            this.buttonPrint.TabIndex = 10;
            this.buttonPrint.Text = "&Print";
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // buttonDone
            // 
            this.buttonDone.Location = new System.Drawing.Point(175, 164);
            this.buttonDone.Name = "buttonDone";
            this.buttonDone.Size = new System.Drawing.Size(75, 24);
            this.buttonDone.TabIndex = 11;
            this.buttonDone.Text = "&Done";
            this.buttonDone.Click += new System.EventHandler(this.buttonDone_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(257, 164);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 12;
            this.buttonCancel.Text = "Cancel";
            // 
            // printDocument1
            // 
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // FormRegistration
            // 
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(348, 204);
            this.Controls.Add(this.buttonPrint);
            this.Controls.Add(this.buttonDone);
            this.Controls.Add(this.buttonCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRegistration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Register by Fax";
            this.ResumeLayout(false);
        }

        /// <summary> The filled-in fields joined by ';', cut to what a programmer holds. </summary>
        private string RegistrationData
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < m_TextBoxes.Length; i++)
                {
                    if (i > 0)
                        sb.Append(';');
                    sb.Append(m_TextBoxes[i].Text.Trim());
                }
                // Empty fields keep their separators, so five empty boxes give ";;;;". The cut
                // keeps only the first 119 characters, so a long address can push the later fields
                // out.
                return sb.Length > cMAXDATA ? sb.ToString(0, cMAXDATA) : sb.ToString();
            }
        }

        private void buttonPrint_Click(object sender, System.EventArgs e)
        {
            PrintDialog dlg = new PrintDialog();
            dlg.Document = printDocument1;
            // Prints only when the user confirms the dialog.
            if (DialogResult.OK == dlg.ShowDialog())
                printDocument1.Print();
        }

        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            StringBuilder sb = new StringBuilder(Application.ProductName + " " + Application.ProductVersion + " registration\n\n");
            for (int i = 0; i < s_Fields.Length; i++)
                sb.Append(s_Fields[i] + ": " + m_TextBoxes[i].Text + "\n");
            // HasMorePages is never set, so every print job is a single page.
            e.Graphics.DrawString(sb.ToString(), this.Font, Brushes.Black, e.MarginBounds);
        }

        private void buttonDone_Click(object sender, System.EventArgs e)
        {
            // Trim rejects a name made only of spaces.
            if (m_TextBoxes[0].Text.Trim().Length == 0)
            {
                MessageBox.Show(this, "Please enter your name.", this.Text);
                return;
            }
            if (RegistrationComplete != null)
                RegistrationComplete(RegistrationData);
            this.DialogResult = DialogResult.OK;
        }
    }
}
