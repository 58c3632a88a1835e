/*
 * Reports which of three buttons was clicked through DialogResultValue, because DialogResult alone
 * cannot tell fax from online: both return OK. Each Click handler records its choice before the
 * form closes. eNONE remains only if the form closes without a button click.
 */
using System;
using System.Windows.Forms;

namespace TrayProgrammer.Forms
{
    /// <summary>
    /// Asks an unregistered user how to register: by fax, online, or later.
    /// </summary>
    internal class FormRegistrationQuestion : System.Windows.Forms.Form
    {
        internal enum DialogResultValues { eNONE, eREGBYFAX, eREGONLINE, eREGSKIP };

        private DialogResultValues m_DialogResultValue = DialogResultValues.eNONE;
        private Label labelQuestion;
        private Button buttonFax;
        private Button buttonOnline;
        private Button buttonLater;

        internal FormRegistrationQuestion()
        {
            InitializeComponent();
            // Built at run time because it includes the product name and version.
            labelQuestion.Text = "Please register your copy of " + Application.ProductName + " " + Application.ProductVersion + ". How do you want to register?";
        }

        private void InitializeComponent()
        {
            this.labelQuestion = new System.Windows.Forms.Label();
            this.buttonFax = new System.Windows.Forms.Button();
            this.buttonOnline = new System.Windows.Forms.Button();
            this.buttonLater = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelQuestion
            // 
            this.labelQuestion.Location = new System.Drawing.Point(16, 16);
            this.labelQuestion.Name = "labelQuestion";
            this.labelQuestion.Size = new System.Drawing.Size(320, 40);
            // 
            // buttonFax
            // 
            this.buttonFax.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonFax.Location = new System.Drawing.Point(16, 68);
            this.buttonFax.Name = "buttonFax";
            this.buttonFax.Size = new System.Drawing.Size(100, 24);
            this.buttonFax.TabIndex = 0;
            this.buttonFax.Text = "Register by &Fax";
            this.buttonFax.Click += new System.EventHandler(this.buttonFax_Click);
            // 
            // buttonOnline
            // 
            this.buttonOnline.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOnline.Location = new System.Drawing.Point(126, 68);
            this.buttonOnline.Name = "buttonOnline";
            this.buttonOnline.Size = new System.Drawing.Size(100, 24);
            this.buttonOnline.TabIndex = 1;
            this.buttonOnline.Text = "Register &Online";
            this.buttonOnline.Click += new System.EventHandler(this.buttonOnline_Click);
            // 
            // buttonLater
            // 
            this.buttonLater.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonLater.Location = new System.Drawing.Point(236, 68);
            this.buttonLater.Name = "buttonLater";
            this.buttonLater.Size = new System.Drawing.Size(100, 24);
            this.buttonLater.TabIndex = 2;
            this.buttonLater.Text = "Register &Later";
            this.buttonLater.Click += new System.EventHandler(this.buttonLater_Click);
            // 
            // FormRegistrationQuestion
            // 
            this.ClientSize = new System.Drawing.Size(352, 108);
            this.ControlBox = false;
            this.Controls.Add(this.labelQuestion);
            this.Controls.Add(this.buttonFax);
            this.Controls.Add(this.buttonOnline);
            this.Controls.Add(this.buttonLater);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormRegistrationQuestion";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Software Registration";
            this.ResumeLayout(false);
        }

        internal DialogResultValues DialogResultValue
        {
            get { return m_DialogResultValue; }
        }

        private void buttonFax_Click(object sender, System.EventArgs e)
        {
            m_DialogResultValue = DialogResultValues.eREGBYFAX;
        }

        private void buttonOnline_Click(object sender, System.EventArgs e)
        {
            m_DialogResultValue = DialogResultValues.eREGONLINE;
        }

        private void buttonLater_Click(object sender, System.EventArgs e)
        {
            m_DialogResultValue = DialogResultValues.eREGSKIP;
        }
    }
}
