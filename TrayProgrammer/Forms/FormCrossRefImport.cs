/*
 * Window that holds only a UCCrossRefImport docked to fill it, with its client area sized to that
 * control's width and height.
 */
using System;
using System.Windows.Forms;
using TrayProgrammer.Controls;

namespace TrayProgrammer.Forms
{
    /// <summary>
    /// Super User > Cross Reference: hosts UCCrossRefImport.
    /// </summary>
    internal class FormCrossRefImport : System.Windows.Forms.Form
    {
        private UCCrossRefImport ucCrossRefImport1;

        internal FormCrossRefImport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ucCrossRefImport1 = new TrayProgrammer.Controls.UCCrossRefImport();
            this.SuspendLayout();
            // 
            // ucCrossRefImport1
            // 
            this.ucCrossRefImport1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucCrossRefImport1.Name = "ucCrossRefImport1";
            this.ucCrossRefImport1.TabIndex = 0;
            // 
            // FormCrossRefImport
            // 
            this.ClientSize = new System.Drawing.Size(this.ucCrossRefImport1.Width, this.ucCrossRefImport1.Height);
            this.Controls.Add(this.ucCrossRefImport1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "FormCrossRefImport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Cross Reference Import";
            this.ResumeLayout(false);
        }
    }
}
