/*
 * Modal password check. Cancel or Escape returns Cancel, while OK or Enter compares the entry with
 * the string given to the constructor.
 */
using System;
using System.Windows.Forms;

namespace TrayProgrammer.Forms
{
    /// <summary>
    /// Asks for the supervisor password. OK closes with DialogResult.OK only when the entry
    /// matches the stored password.
    /// </summary>
    internal class FormPasswordRequest : System.Windows.Forms.Form
    {
        private string m_Password;
        private Label labelPassword;
        private TextBox textBoxPassword;
        private Button buttonOK;
        private Button buttonCancel;

        internal FormPasswordRequest(string password)
        {
            InitializeComponent();
            m_Password = password;
        }

        private void InitializeComponent()
        {
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelPassword
            // 
            this.labelPassword.Location = new System.Drawing.Point(16, 20);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(72, 20);
            this.labelPassword.Text = "Password:";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(92, 16);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(160, 21);
            this.textBoxPassword.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(96, 52);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 24);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(177, 52);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            // 
            // FormPasswordRequest
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(268, 88);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPasswordRequest";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Supervisor Password";
            this.ResumeLayout(false);
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // The comparison is exact and case-sensitive.
            if (textBoxPassword.Text == m_Password)
            {
                // Setting DialogResult closes the modal form; the OK button has no DialogResult of
                // its own, so a wrong entry keeps the dialog open.
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(this, "The password is not correct.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // The old text is selected so the user can simply type over it.
                textBoxPassword.SelectAll();
                textBoxPassword.Focus();
            }
        }
    }
}
