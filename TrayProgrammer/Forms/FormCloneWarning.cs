/*
 * Modal warning that lists incompatibility lines. Clone returns DialogResult.OK and Cancel or
 * Escape returns Cancel, so the caller decides for each sensor from ShowDialog's result.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace TrayProgrammer.Forms
{
    /// <summary>
    /// Shows why the source data does not fit a destination sensor. OK clones anyway, Cancel
    /// skips the sensor.
    /// </summary>
    internal class FormCloneWarning : System.Windows.Forms.Form
    {
        private Label labelWarning;
        private TextBox textBoxDetails;
        private Button buttonOK;
        private Button buttonCancel;

        internal FormCloneWarning(ArrayList incompatibilityText)
        {
            InitializeComponent();
            // Each list entry becomes one line of the read-only box; ToArray(typeof(string))
            // requires every entry to be a string.
            textBoxDetails.Lines = (string[])incompatibilityText.ToArray(typeof(string));
        }

        private void InitializeComponent()
        {
            this.labelWarning = new System.Windows.Forms.Label();
            this.textBoxDetails = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelWarning
            // 
            this.labelWarning.Location = new System.Drawing.Point(16, 12);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(328, 32);
            this.labelWarning.Text = "The source data does not fully fit this sensor. Clone it anyway?";
            // 
            // textBoxDetails
            // 
            this.textBoxDetails.Location = new System.Drawing.Point(16, 48);
            this.textBoxDetails.Multiline = true;
            this.textBoxDetails.Name = "textBoxDetails";
            this.textBoxDetails.ReadOnly = true;
            this.textBoxDetails.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxDetails.Size = new System.Drawing.Size(328, 112);
            this.textBoxDetails.TabStop = false;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(188, 172);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 24);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "&Clone";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(269, 172);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            // 
            // FormCloneWarning
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(360, 208);
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.textBoxDetails);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCloneWarning";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Clone Warning";
            this.ResumeLayout(false);
        }
    }
}
