/*
 * Collects the fields of one sensor configuration record in a modal dialog. The caller passes a
 * combo box of existing names, sets the properties to prefill the fields, shows the form and reads
 * the same properties back once it closes with OK. The OK handler is the only way to get an OK
 * result: it requires a non-empty name and asks before reusing one already in the list.
 */
using System;
using System.Windows.Forms;

namespace TrayProgrammer.Forms
{
    /// <summary>
    /// The data stored with a sensor configuration in the database: its name (new, or one of the
    /// names in the combo box given), serial number, who programmed it, comments, numbers and
    /// label text.
    /// </summary>
    internal class FormSensorData : System.Windows.Forms.Form
    {
        /// <summary>
        /// Placeholder entry in the caller's list rather than a real name, so it is left out of the
        /// choices and typing it never triggers the overwrite question.
        /// </summary>
        private const string cNEWRECORD = "*New Record*";
        private ComboBox comboBoxConfigName;
        private TextBox textBoxSerialNumber;
        private TextBox textBoxProgrammedBy;
        private TextBox textBoxComment1;
        private TextBox textBoxComment2;
        private TextBox textBoxComment3;
        private NumericUpDown numericUpDown1;
        private NumericUpDown numericUpDown2;
        private NumericUpDown numericUpDown3;
        private TextBox textBoxLabelText;
        private Button buttonOK;
        private Button buttonCancel;

        internal FormSensorData(ComboBox configNames)
        {
            InitializeComponent();
            // Only the display strings are copied, so later changes to the caller's combo box
            // don't show here.
            foreach (object item in configNames.Items)
            {
                if (cNEWRECORD != item.ToString())
                    comboBoxConfigName.Items.Add(item.ToString());
            }
        }

        /// <summary>
        /// Lays the ten fields out as rows 28 pixels apart, pairing each label and field by index,
        /// so both arrays must keep the same length and order; for example, row 9, the label text,
        /// sits at y 268, clear of the buttons at 300. The NumericUpDown range is widened from its
        /// default of 0 to 100 to the full int range, so any int the Numeric setters receive is
        /// accepted and the getters' casts cannot overflow.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxConfigName = new System.Windows.Forms.ComboBox();
            this.textBoxSerialNumber = new System.Windows.Forms.TextBox();
            this.textBoxProgrammedBy = new System.Windows.Forms.TextBox();
            this.textBoxComment1 = new System.Windows.Forms.TextBox();
            this.textBoxComment2 = new System.Windows.Forms.TextBox();
            this.textBoxComment3 = new System.Windows.Forms.TextBox();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown3 = new System.Windows.Forms.NumericUpDown();
            this.textBoxLabelText = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            Control[] fields = new Control[] { comboBoxConfigName, textBoxSerialNumber, textBoxProgrammedBy,
                textBoxComment1, textBoxComment2, textBoxComment3, numericUpDown1, numericUpDown2, numericUpDown3, textBoxLabelText };
            string[] labels = new string[] { "Configuration name:", "Serial number:", "Programmed by:",
                "Comment 1:", "Comment 2:", "Comment 3:", "Number 1:", "Number 2:", "Number 3:", "Label text:" };
            for (int i = 0; i < fields.Length; i++)
            {
                Label label = new Label();
                label.Location = new System.Drawing.Point(16, 20 + i * 28);
                label.Size = new System.Drawing.Size(112, 20);
                label.Text = labels[i];
                fields[i].Location = new System.Drawing.Point(132, 16 + i * 28);
                fields[i].Size = new System.Drawing.Size(220, 21);
                fields[i].TabIndex = i;
                this.Controls.Add(label);
                this.Controls.Add(fields[i]);
            }
            this.numericUpDown1.Maximum = int.MaxValue;
            this.numericUpDown1.Minimum = int.MinValue;
            this.numericUpDown2.Maximum = int.MaxValue;
            this.numericUpDown2.Minimum = int.MinValue;
            this.numericUpDown3.Maximum = int.MaxValue;
            this.numericUpDown3.Minimum = int.MinValue;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(196, 300);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 24);
            this.buttonOK.TabIndex = 20;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(277, 300);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 21;
            this.buttonCancel.Text = "Cancel";
            // 
            // FormSensorData
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(368, 336);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSensorData";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sensor Data";
            this.ResumeLayout(false);
        }

        internal string ConfigName
        {
            // The getter trims, so a name of only spaces counts as empty in the OK check; the
            // setter stores the value unchanged.
            get { return comboBoxConfigName.Text.Trim(); }
            set { comboBoxConfigName.Text = value; }
        }

        internal string SerialNumber
        {
            get { return textBoxSerialNumber.Text; }
            set { textBoxSerialNumber.Text = value; }
        }

        internal string ProgrammedBy
        {
            get { return textBoxProgrammedBy.Text; }
            set { textBoxProgrammedBy.Text = value; }
        }

        internal string Comment1
        {
            get { return textBoxComment1.Text; }
            set { textBoxComment1.Text = value; }
        }

        internal string Comment2
        {
            get { return textBoxComment2.Text; }
            set { textBoxComment2.Text = value; }
        }

        internal string Comment3
        {
            get { return textBoxComment3.Text; }
            set { textBoxComment3.Text = value; }
        }

        internal int Numeric1
        {
            get { return (int)numericUpDown1.Value; }
            set { numericUpDown1.Value = value; }
        }

        internal int Numeric2
        {
            get { return (int)numericUpDown2.Value; }
            set { numericUpDown2.Value = value; }
        }

        internal int Numeric3
        {
            get { return (int)numericUpDown3.Value; }
            set { numericUpDown3.Value = value; }
        }

        internal string LabelText
        {
            get { return textBoxLabelText.Text; }
            set { textBoxLabelText.Text = value; }
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            if (ConfigName.Length == 0)
            {
                MessageBox.Show(this, "Please enter a configuration name.", this.Text);
                return;
            }
            // An existing name is overwritten only when the user agrees.
            if (comboBoxConfigName.FindStringExact(ConfigName) >= 0 &&
                DialogResult.Yes != MessageBox.Show(this, ZalvaRel.CyneNo.ResString(10107), this.Text, MessageBoxButtons.YesNo))
                return;
            // Setting DialogResult closes the modal form. The OK button has no DialogResult of its
            // own, so the early returns above keep the dialog open.
            this.DialogResult = DialogResult.OK;
        }
    }
}
