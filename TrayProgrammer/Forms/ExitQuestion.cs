/*
 * Modal exit dialog whose Yes and No buttons set DialogResult directly, so ShowDialog returns Yes
 * or No with no handler code. Enter picks Yes and Escape picks No.
 */
using System;
using System.Windows.Forms;

namespace TrayProgrammer.Forms
{
    /// <summary>
    /// Asks whether to close the program (Yes/No), with a check box to keep asking next time.
    /// </summary>
    internal class ExitQuestion : System.Windows.Forms.Form
    {
        private Label labelQuestion;
        private CheckBox checkBoxAsk;
        private Button buttonYes;
        private Button buttonNo;

        internal ExitQuestion()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelQuestion = new System.Windows.Forms.Label();
            this.checkBoxAsk = new System.Windows.Forms.CheckBox();
            this.buttonYes = new System.Windows.Forms.Button();
            this.buttonNo = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelQuestion
            // 
            this.labelQuestion.Location = new System.Drawing.Point(16, 16);
            this.labelQuestion.Name = "labelQuestion";
            this.labelQuestion.Size = new System.Drawing.Size(264, 20);
            this.labelQuestion.Text = "Are you sure you want to exit?";
            // 
            // checkBoxAsk
            // 
            this.checkBoxAsk.Checked = true;
            this.checkBoxAsk.Location = new System.Drawing.Point(16, 44);
            this.checkBoxAsk.Name = "checkBoxAsk";
            this.checkBoxAsk.Size = new System.Drawing.Size(264, 20);
            this.checkBoxAsk.TabIndex = 2;
            this.checkBoxAsk.Text = "Always ask before exiting";
            // 
            // buttonYes
            // 
            this.buttonYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.buttonYes.Location = new System.Drawing.Point(64, 76);
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.Size = new System.Drawing.Size(75, 24);
            this.buttonYes.TabIndex = 0;
            this.buttonYes.Text = "&Yes";
            // 
            // buttonNo
            // 
            this.buttonNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.buttonNo.Location = new System.Drawing.Point(152, 76);
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.Size = new System.Drawing.Size(75, 24);
            this.buttonNo.TabIndex = 1;
            this.buttonNo.Text = "&No";
            // 
            // ExitQuestion
            // 
            this.AcceptButton = this.buttonYes;
            this.CancelButton = this.buttonNo;
            this.ClientSize = new System.Drawing.Size(292, 112);
            this.Controls.Add(this.labelQuestion);
            this.Controls.Add(this.checkBoxAsk);
            this.Controls.Add(this.buttonYes);
            this.Controls.Add(this.buttonNo);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExitQuestion";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Exit";
            this.ResumeLayout(false);
        }

        /// <summary> Whether the question is asked again on the next exit. </summary>
        internal bool ExitQuestionCheck
        {
            // Read after the dialog closes; the box starts checked, so a user who leaves it alone
            // gets true.
            get { return checkBoxAsk.Checked; }
        }
    }
}
