/*
 * Shows a fixed notice that returns OK or No as its DialogResult, and Escape also returns OK. The
 * form stores nothing itself.
 */
using System;
using System.Windows.Forms;

namespace TrayProgrammer.Forms
{
    /// <summary>
    /// Tells that teaching needs the Remote Programmer (RP1) on the sensor face. No
    /// stops showing it, OK shows it again on the next start.
    /// </summary>
    internal class FormRP1Message : System.Windows.Forms.Form
    {
        private Label labelText;
        private Button buttonOK;
        private Button buttonNo;

        internal FormRP1Message()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelText = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonNo = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelText
            // 
            this.labelText.Location = new System.Drawing.Point(16, 16);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(320, 48);
            this.labelText.Text = "Teaching a sensor needs the Remote Programmer (RP1): connect it to a port and place it on the sensor face. The Teach tab then lists the sensor.";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(16, 76);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(100, 24);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "&OK";
            // 
            // buttonNo
            // 
            this.buttonNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.buttonNo.Location = new System.Drawing.Point(126, 76);
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.Size = new System.Drawing.Size(110, 24);
            this.buttonNo.TabIndex = 1;
            this.buttonNo.Text = "&Don't show again";
            // 
            // FormRP1Message
            // 
            this.CancelButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(352, 116);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonNo);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRP1Message";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Remote Programmer";
            this.ResumeLayout(false);
        }
    }
}
