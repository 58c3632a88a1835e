/*
 * Borderless, topmost screen shown without a taskbar entry while the program starts. It shows the
 * product name and version, and the caller passes each start-up step to Status.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TrayProgrammer.Forms
{
    /// <summary>
    /// Start-up screen: product name and version, and a status line MainForm updates while it
    /// loads settings and scans the ports.
    /// </summary>
    internal class Splash : System.Windows.Forms.Form
    {
        private PictureBox pictureBoxLogo;
        private Label labelProduct;
        private Label labelVersion;
        private Label labelStatus;

        internal Splash()
        {
            InitializeComponent();
            labelProduct.Text = Application.ProductName;
            labelVersion.Text = "Version " + Application.ProductVersion;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Splash));
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.labelProduct = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLogo.Image")));
            this.pictureBoxLogo.Location = new System.Drawing.Point(16, 16);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(96, 96);
            this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxLogo.TabStop = false;
            // 
            // labelProduct
            // 
            this.labelProduct.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.labelProduct.Location = new System.Drawing.Point(128, 24);
            this.labelProduct.Name = "labelProduct";
            this.labelProduct.Size = new System.Drawing.Size(256, 36);
            // 
            // labelVersion
            // 
            this.labelVersion.Location = new System.Drawing.Point(128, 68);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(256, 20);
            // 
            // labelStatus
            // 
            this.labelStatus.Location = new System.Drawing.Point(16, 128);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(368, 20);
            // 
            // Splash
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(400, 160);
            this.Controls.Add(this.pictureBoxLogo);
            this.Controls.Add(this.labelProduct);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelStatus);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Splash";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shows the start-up step, painted at once because the caller keeps the UI thread busy.
        /// </summary>
        internal void Status(string text)
        {
            labelStatus.Text = text;
            // Setting Text alone only invalidates the label; Refresh paints it before returning.
            labelStatus.Refresh();
        }
    }
}
