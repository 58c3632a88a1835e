/*
 * Reads the stored supervisor password from TBL_Configuration once, when the dialog is built, and
 * writes the new one back when OK is clicked. The constructor and the click handler share
 * m_Password and one connection, and each opens and closes that connection around a single
 * command. Whether a password was found decides the write: none found means INSERT, one found
 * means UPDATE, and an empty new password means DELETE.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;

namespace TrayProgrammer.Forms
{
    /// <summary>
    /// Sets the supervisor password kept in TBL_Configuration (ConfigName "SupervisorPassword").
    /// A password already set must be given first; an empty new password removes it.
    /// </summary>
    internal class FormPasswordSetup : System.Windows.Forms.Form
    {
        /// <summary>
        /// Key of the one row that both the read and every write use.
        /// </summary>
        private const string cCONFIGNAME = "SupervisorPassword";
        private CytaVel.RegistrySettings m_RegSettings = new CytaVel.RegistrySettings();
        private OleDbConnection oleDbConnection1;
        /// <summary>
        /// Null when no row matched; this disables the old-password box and makes OK insert rather
        /// than update.
        /// </summary>
        private string m_Password;
        private Label labelOld;
        private Label labelNew;
        private Label labelConfirm;
        private TextBox textBoxOld;
        private TextBox textBoxNew;
        private TextBox textBoxConfirm;
        private Button buttonOK;
        private Button buttonCancel;

        internal FormPasswordSetup()
        {
            InitializeComponent();

            string connectStr = "Provider=Microsoft.Jet.OLEDB.4.0;Password={0};User ID=Admin;Data Source={1};Mode=Share Deny None;Extended Properties=\"\";Jet OLEDB:System database={2};Jet OLEDB:Registry Path=\"\";Jet OLEDB:Database Password=\"{3}\";Jet OLEDB:Engine Type=4";
            // Fills {0} with an empty quoted user password, {1} with the database file, {2} with
            // the quoted workgroup file from the install directory and {3} with the database
            // password.
            oleDbConnection1.ConnectionString = string.Format(connectStr, "\"\"", m_RegSettings.DBPath,
                "\"" + m_RegSettings.InstallDir + "MySystem.mdw\"", "<DATABASE_PASSWORD>");

            oleDbConnection1.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT ConfigValue FROM TBL_Configuration WHERE ConfigName = ?", oleDbConnection1);
            cmd.Parameters.Add(new OleDbParameter("ConfigName", cCONFIGNAME));
            // ExecuteScalar returns null when no row matches, and that is how an unset password
            // shows up here.
            m_Password = (string)cmd.ExecuteScalar();
            oleDbConnection1.Close();

            textBoxOld.Enabled = (m_Password != null);
        }

        private void InitializeComponent()
        {
            this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
            this.labelOld = new System.Windows.Forms.Label();
            this.labelNew = new System.Windows.Forms.Label();
            this.labelConfirm = new System.Windows.Forms.Label();
            this.textBoxOld = new System.Windows.Forms.TextBox();
            this.textBoxNew = new System.Windows.Forms.TextBox();
            this.textBoxConfirm = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelOld
            // 
            this.labelOld.Location = new System.Drawing.Point(16, 20);
            this.labelOld.Size = new System.Drawing.Size(100, 20);
            this.labelOld.Text = "Old password:";
            // 
            // labelNew
            // 
            this.labelNew.Location = new System.Drawing.Point(16, 48);
            this.labelNew.Size = new System.Drawing.Size(100, 20);
            this.labelNew.Text = "New password:";
            // 
            // labelConfirm
            // 
            this.labelConfirm.Location = new System.Drawing.Point(16, 76);
            this.labelConfirm.Size = new System.Drawing.Size(100, 20);
            this.labelConfirm.Text = "Confirm:";
            // 
            // textBoxOld
            // 
            this.textBoxOld.Location = new System.Drawing.Point(120, 16);
            this.textBoxOld.Name = "textBoxOld";
            this.textBoxOld.PasswordChar = '*';
            this.textBoxOld.Size = new System.Drawing.Size(140, 21);
            this.textBoxOld.TabIndex = 0;
            // 
            // textBoxNew
            // 
            this.textBoxNew.Location = new System.Drawing.Point(120, 44);
            this.textBoxNew.Name = "textBoxNew";
            this.textBoxNew.PasswordChar = '*';
            this.textBoxNew.Size = new System.Drawing.Size(140, 21);
            this.textBoxNew.TabIndex = 1;
            // 
            // textBoxConfirm
            // 
            this.textBoxConfirm.Location = new System.Drawing.Point(120, 72);
            this.textBoxConfirm.Name = "textBoxConfirm";
            this.textBoxConfirm.PasswordChar = '*';
            this.textBoxConfirm.Size = new System.Drawing.Size(140, 21);
            this.textBoxConfirm.TabIndex = 2;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(104, 108);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 24);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(185, 108);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            // 
            // FormPasswordSetup
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(276, 144);
            this.Controls.Add(this.labelOld);
            this.Controls.Add(this.labelNew);
            this.Controls.Add(this.labelConfirm);
            this.Controls.Add(this.textBoxOld);
            this.Controls.Add(this.textBoxNew);
            this.Controls.Add(this.textBoxConfirm);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPasswordSetup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Supervisor Password Setup";
            this.ResumeLayout(false);
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // The old password is checked only when one is stored; otherwise the box is disabled
            // and its text is ignored.
            if (m_Password != null && textBoxOld.Text != m_Password)
            {
                MessageBox.Show(this, "The old password is not correct.", this.Text);
                return;
            }
            if (textBoxNew.Text != textBoxConfirm.Text)
            {
                MessageBox.Show(this, "The new password and its confirmation differ.", this.Text);
                return;
            }

            OleDbCommand cmd;
            // An empty new password removes the row; if there is no row, nothing is deleted.
            if (textBoxNew.Text.Length == 0)
                cmd = new OleDbCommand("DELETE FROM TBL_Configuration WHERE ConfigName = ?", oleDbConnection1);
            else
            {
                // OleDb parameters bind by position, so they must be added in the order of the ?
                // marks: ConfigValue first, then ConfigName.
                cmd = new OleDbCommand(m_Password == null ?
                    "INSERT INTO TBL_Configuration (ConfigValue, ConfigName) VALUES (?, ?)" :
                    "UPDATE TBL_Configuration SET ConfigValue = ? WHERE ConfigName = ?", oleDbConnection1);
                cmd.Parameters.Add(new OleDbParameter("ConfigValue", textBoxNew.Text));
            }
            // Added last for all three commands; in the DELETE it is the only parameter.
            cmd.Parameters.Add(new OleDbParameter("ConfigName", cCONFIGNAME));
            oleDbConnection1.Open();
            cmd.ExecuteNonQuery();
            oleDbConnection1.Close();
            // Setting DialogResult closes the modal dialog.
            this.DialogResult = DialogResult.OK;
        }
    }
}
