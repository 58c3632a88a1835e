/*
 * Hosts a single UCAnalog at the origin and sizes the window to it, so the control can be tried on
 * its own.
 */
using System;
using System.Windows.Forms;
using TrayProgrammer.Controls;

namespace TrayProgrammer.Forms
{
    /// <summary>
    /// Super User > Test Control: shows the control under test, UCAnalog.
    /// </summary>
    internal class Form_TestControl : System.Windows.Forms.Form
    {
        private UCAnalog ucAnalog1;

        internal Form_TestControl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ucAnalog1 = new TrayProgrammer.Controls.UCAnalog();
            this.SuspendLayout();
            // 
            // ucAnalog1
            // 
            this.ucAnalog1.Location = new System.Drawing.Point(0, 0);
            this.ucAnalog1.Name = "ucAnalog1";
            this.ucAnalog1.TabIndex = 0;
            // 
            // Form_TestControl
            // 
            this.ClientSize = new System.Drawing.Size(this.ucAnalog1.Width, this.ucAnalog1.Height);
            this.Controls.Add(this.ucAnalog1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "Form_TestControl";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Test Control";
            this.ResumeLayout(false);
        }
    }
}
