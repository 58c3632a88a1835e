/*
 * Collects a trimmed list name of up to 50 characters and closes with OK only when that name is
 * new.
 */
using System;
using System.Windows.Forms;

namespace TrayProgrammer.Forms
{
    /// <summary>
    /// Asks for the name of a new custom sensor list. The name must not be empty or already one of
    /// the lists in the combo box given.
    /// </summary>
    internal class Form_NewCustomerSensorList : System.Windows.Forms.Form
    {
        private ComboBox m_Lists;
        private Label labelName;
        private TextBox textBoxName;
        private Button buttonOK;
        private Button buttonCancel;

        internal Form_NewCustomerSensorList(ComboBox lists)
        {
            InitializeComponent();
            // Keeps the caller's combo box itself, so the duplicate check at OK sees its items as
            // they are at that moment.
            m_Lists = lists;
        }

        private void InitializeComponent()
        {
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(16, 20);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(72, 20);
            this.labelName.Text = "List name:";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(92, 16);
            this.textBoxName.MaxLength = 50;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(180, 21);
            this.textBoxName.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(116, 52);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 24);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(197, 52);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            // 
            // Form_NewCustomerSensorList
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(288, 88);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_NewCustomerSensorList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Custom Sensor List";
            this.ResumeLayout(false);
        }

        internal string Listname
        {
            get { return textBoxName.Text.Trim(); }
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // An empty or all-space name leaves the dialog open without a message.
            if (Listname.Length == 0)
                return;
            // Matches whole entries only; on a match the dialog stays open so the user can change
            // the name.
            if (m_Lists.FindStringExact(Listname) >= 0)
            {
                MessageBox.Show(this, "A list named \"" + Listname + "\" already exists.", this.Text);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
