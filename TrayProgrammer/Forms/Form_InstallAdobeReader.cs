/*
 * Asks one question and reports the answer only through DialogResult: Install gives OK, the second
 * button gives No, and Later or Escape gives Cancel. Acting on the answer is left to the caller.
 */
using System;
using System.Windows.Forms;

namespace TrayProgrammer.Forms
{
    /// <summary>
    /// Offers to install the bundled PDF reader, needed for the help documents. OK installs, No
    /// stops asking, Cancel asks again on the next start.
    /// </summary>
    internal class Form_InstallAdobeReader : System.Windows.Forms.Form
    {
        private Label labelText;
        private Button buttonInstall;
        private Button buttonNo;
        private Button buttonLater;

        internal Form_InstallAdobeReader()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelText = new System.Windows.Forms.Label();
            this.buttonInstall = new System.Windows.Forms.Button();
            this.buttonNo = new System.Windows.Forms.Button();
            this.buttonLater = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelText
            // 
            this.labelText.Location = new System.Drawing.Point(16, 16);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(320, 48);
            this.labelText.Text = "Adobe Reader was not found. It is needed to read the help documents. Do you want to install it now?";
            // 
            // buttonInstall
            // 
            this.buttonInstall.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonInstall.Location = new System.Drawing.Point(16, 76);
            this.buttonInstall.Name = "buttonInstall";
            this.buttonInstall.Size = new System.Drawing.Size(100, 24);
            this.buttonInstall.TabIndex = 0;
            this.buttonInstall.Text = "&Install";
            // 
            // buttonNo
            // 
            this.buttonNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.buttonNo.Location = new System.Drawing.Point(126, 76);
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.Size = new System.Drawing.Size(100, 24);
            this.buttonNo.TabIndex = 1;
            this.buttonNo.Text = "&Don't ask again";
            // 
            // buttonLater
            // 
            this.buttonLater.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonLater.Location = new System.Drawing.Point(236, 76);
            this.buttonLater.Name = "buttonLater";
            this.buttonLater.Size = new System.Drawing.Size(100, 24);
            this.buttonLater.TabIndex = 2;
            this.buttonLater.Text = "&Later";
            // 
            // Form_InstallAdobeReader
            // 
            this.CancelButton = this.buttonLater;
            this.ClientSize = new System.Drawing.Size(352, 116);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.buttonInstall);
            this.Controls.Add(this.buttonNo);
            this.Controls.Add(this.buttonLater);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_InstallAdobeReader";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Adobe Reader";
            this.ResumeLayout(false);
        }
    }
}
