namespace iObbevex_Programmer.Forms
{
    using Microsoft.WindowsCE.Forms;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    internal class FormHelpAbout : Form
    {
        private Label label_wwwlink;
        private ImageList imageList1;
        private Label m_labelCompanyName;
        private Label m_labelCopyright;
        private Label m_labelProductName;
        private Label m_labelVersion;
        private Label m_labelversiontext;
        private Panel panel1;
        private PictureBox pictureBoxLogo;

        internal FormHelpAbout()
        {
            // Creates every control, so it must run first; the lines below overwrite its
            // placeholder text, colors and logo.
            this.InitializeComponent();
            // Under Mono the link label takes the click: it goes on to the form's handler, in the
            // form's coordinates.
            this.label_wwwlink.MouseUp += delegate(object sender, MouseEventArgs e) { this.FormHelp_MouseUp(sender, new MouseEventArgs(e.Button, e.Clicks, e.X + this.label_wwwlink.Left, e.Y + this.label_wwwlink.Top, e.Delta)); };
            this.m_labelProductName.Text = "ObbevexView";
            this.pictureBoxLogo.BackColor = Color.MidnightBlue;
            this.panel1.BackColor = Color.MidnightBlue;
            this.m_labelCompanyName.Visible = true;
            this.m_labelCopyright.Text = "Copyright (c) 2003-2007 Dallatia Corporation All rights reserved. This program is protected by US and international copyright laws.";
            // Index 0 is the first of the two images loaded into imageList1 in
            // InitializeComponent.
            this.pictureBoxLogo.Image = this.imageList1.Images[0];
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            Version version = executingAssembly.GetName().Version;
            this.m_labelVersion.Text = version.ToString();
        }

        /// <summary>
        /// Only forwards to the base class; this form keeps no components container of its own to
        /// release.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void FormHelp_MouseUp(object sender, MouseEventArgs e)
        {
            // Other buttons are ignored. The bounds test is inclusive: with Left 40 and width 152,
            // Right is 192, so X from 40 through 192 opens the link.
            if (e.Button == MouseButtons.Left)
            {
                // e.X and e.Y are in form client coordinates, the same space as the link label's
                // Left, Top, Right and Bottom.
                if (((e.X >= this.label_wwwlink.Left) && (e.X <= this.label_wwwlink.Right)) && ((e.Y >= this.label_wwwlink.Top) && (e.Y <= this.label_wwwlink.Bottom)))
                {
                    Global.Exec("http://www.northwind-controls.example");
                }
            }
        }

        /// <summary>
        /// Places controls in a 240 by 294 client area, suspending layout on the panel and form
        /// while properties are set, and attaches the form's MouseUp handler.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(FormHelpAbout));
            this.m_labelProductName = new Label();
            this.m_labelCopyright = new Label();
            this.m_labelCompanyName = new Label();
            this.pictureBoxLogo = new PictureBox();
            this.panel1 = new Panel();
            this.m_labelversiontext = new Label();
            this.m_labelVersion = new Label();
            this.label_wwwlink = new Label();
            this.imageList1 = new ImageList();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.m_labelProductName.Font = new Font("Arial", 11.25f, FontStyle.Bold);
            this.m_labelProductName.Location = new Point(8, 8);
            this.m_labelProductName.Name = "m_labelProductName";
            this.m_labelProductName.Size = new Size(0xe0, 0x18);
            this.m_labelProductName.Text = "ObbevexView";
            this.m_labelCopyright.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_labelCopyright.Font = new Font("Arial", 9f, FontStyle.Regular);
            this.m_labelCopyright.Location = new Point(8, 0x80);
            this.m_labelCopyright.Name = "m_labelCopyright";
            this.m_labelCopyright.Size = new Size(0xe0, 0x48);
            this.m_labelCopyright.Text = "Copyright";
            this.m_labelCompanyName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_labelCompanyName.Font = new Font("Arial", 11.25f, FontStyle.Regular);
            this.m_labelCompanyName.Location = new Point(8, 0x68);
            this.m_labelCompanyName.Name = "m_labelCompanyName";
            this.m_labelCompanyName.Size = new Size(0xd0, 0x10);
            this.m_labelCompanyName.Text = "Dallatia  | Northwind Controls";
            this.pictureBoxLogo.Location = new Point(6, 7);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new Size(100, 0x20);
            this.panel1.BackColor = Color.MidnightBlue;
            this.panel1.Controls.Add(this.pictureBoxLogo);
            this.panel1.Location = new Point(8, 0x20);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x70, 0x2e);
            this.m_labelversiontext.Font = new Font("Arial", 9f, FontStyle.Regular);
            this.m_labelversiontext.Location = new Point(0x88, 0x20);
            this.m_labelversiontext.Name = "m_labelversiontext";
            this.m_labelversiontext.Size = new Size(0x30, 0x10);
            this.m_labelversiontext.Text = "Version:";
            this.m_labelVersion.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_labelVersion.Font = new Font("Arial", 9f, FontStyle.Regular);
            this.m_labelVersion.Location = new Point(0x88, 0x30);
            this.m_labelVersion.Name = "m_labelVersion";
            this.m_labelVersion.Size = new Size(0x60, 0x10);
            this.m_labelVersion.Text = "0.0.0.0";
            this.label_wwwlink.Font = new Font("Arial", 9f, FontStyle.Underline);
            this.label_wwwlink.ForeColor = SystemColors.HotTrack;
            this.label_wwwlink.Location = new Point(40, 0xd0);
            this.label_wwwlink.Name = "label_wwwlink";
            this.label_wwwlink.Size = new Size(0x98, 0x14);
            this.label_wwwlink.Text = "Click here for our web site";
            this.imageList1.ImageSize = new Size(100, 0x20);
            this.imageList1.Images.Clear();
            this.imageList1.Images.Add((Image) manager.GetObject("resource"));
            this.imageList1.Images.Add((Image) manager.GetObject("resource1"));
            base.AutoScaleMode = AutoScaleMode.Inherit;
            this.BackColor = Color.LightSkyBlue;
            base.ClientSize = new Size(240, 0x126);
            base.Controls.Add(this.label_wwwlink);
            base.Controls.Add(this.m_labelversiontext);
            base.Controls.Add(this.m_labelVersion);
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.m_labelCopyright);
            base.Controls.Add(this.m_labelCompanyName);
            base.Controls.Add(this.m_labelProductName);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormHelpAbout";
            this.Text = "Help About";
            base.MouseUp += new MouseEventHandler(this.FormHelp_MouseUp);
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
