/*
 * Loads the configuration names once at construction, then rebuilds the sorted list from that
 * cached ArrayList on every keystroke, using a case-insensitive substring filter. OK or a
 * double-click copies the selected name into ConfigurationName and closes with DialogResult.OK.
 * With nothing selected, OK does nothing, and Cancel leaves the earlier name.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using TrayProgrammer.Controls;

namespace TrayProgrammer.Forms
{
    /// <summary>
    /// Picks a sensor configuration from the database as clone source. The list can be narrowed
    /// by typing part of a name.
    /// </summary>
    internal class FormCrossReferenceDatabase : System.Windows.Forms.Form
    {
        /// <summary>
        /// The full, unfiltered name list; FillList filters it without querying the database again.
        /// </summary>
        private ArrayList m_Configurations;
        private string m_ConfigurationName = "";
        private Label labelSearch;
        private TextBox textBoxSearch;
        private ListBox listBoxConfigurations;
        private Button buttonOK;
        private Button buttonCancel;

        internal FormCrossReferenceDatabase()
        {
            InitializeComponent();
            m_Configurations = new ucDatabase().ConfigurationList(true);
            FillList();
        }

        private void InitializeComponent()
        {
            this.labelSearch = new System.Windows.Forms.Label();
            this.textBoxSearch = new System.Windows.Forms.TextBox();
            this.listBoxConfigurations = new System.Windows.Forms.ListBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelSearch
            // 
            this.labelSearch.Location = new System.Drawing.Point(16, 20);
            this.labelSearch.Name = "labelSearch";
            this.labelSearch.Size = new System.Drawing.Size(80, 20);
            this.labelSearch.Text = "Model number:";
            // 
            // textBoxSearch
            // 
            this.textBoxSearch.Location = new System.Drawing.Point(100, 16);
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.Size = new System.Drawing.Size(212, 21);
            this.textBoxSearch.TabIndex = 0;
            this.textBoxSearch.TextChanged += new System.EventHandler(this.textBoxSearch_TextChanged);
            // 
            // listBoxConfigurations
            // 
            this.listBoxConfigurations.Location = new System.Drawing.Point(16, 48);
            this.listBoxConfigurations.Name = "listBoxConfigurations";
            this.listBoxConfigurations.Size = new System.Drawing.Size(296, 212);
            this.listBoxConfigurations.Sorted = true;
            this.listBoxConfigurations.TabIndex = 1;
            this.listBoxConfigurations.DoubleClick += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(156, 272);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 24);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(237, 272);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            // 
            // FormCrossReferenceDatabase
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(328, 308);
            this.Controls.Add(this.labelSearch);
            this.Controls.Add(this.textBoxSearch);
            this.Controls.Add(this.listBoxConfigurations);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCrossReferenceDatabase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sensor Database";
            this.ResumeLayout(false);
        }

        /// <summary> The configuration picked, "" when none. </summary>
        internal string ConfigurationName
        {
            get { return m_ConfigurationName; }
            set
            {
                m_ConfigurationName = value;
                // The name is stored even when the current filter hides it from the list.
                listBoxConfigurations.SelectedItem = value;
            }
        }

        private void FillList()
        {
            // The filter is trimmed and upper-cased before it is matched against each upper-cased
            // name, so "ab" matches "XAB1" and "ab2" but not "A-B".
            string part = textBoxSearch.Text.Trim().ToUpper();
            // Redrawing is suspended while the list is cleared and refilled.
            listBoxConfigurations.BeginUpdate();
            listBoxConfigurations.Items.Clear();
            foreach (string name in m_Configurations)
            {
                if (name.ToUpper().IndexOf(part) >= 0)
                    listBoxConfigurations.Items.Add(name);
            }
            listBoxConfigurations.EndUpdate();
        }

        private void textBoxSearch_TextChanged(object sender, System.EventArgs e)
        {
            FillList();
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            if (listBoxConfigurations.SelectedItem == null)
                return;
            m_ConfigurationName = (string)listBoxConfigurations.SelectedItem;
            this.DialogResult = DialogResult.OK;
        }
    }
}
