/*
 * Edits one numeric value with a NumericUpDown whose Minimum, Maximum and DecimalPlaces are set
 * through properties before the dialog is shown. Each change to a limit rewrites the range label
 * through ShowRange. The value goes in and out as text through Number.
 */
using System;
using System.Windows.Forms;

namespace TrayProgrammer.Forms
{
    /// <summary>
    /// Edits one ranged setting of the sensor map between Minimum and Maximum.
    /// </summary>
    internal class FormRangeEdit : System.Windows.Forms.Form
    {
        private Label labelDescription;
        private Label labelRange;
        private NumericUpDown numericUpDownValue;
        private Button buttonOK;
        private Button buttonCancel;

        internal FormRangeEdit()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelRange = new System.Windows.Forms.Label();
            this.numericUpDownValue = new System.Windows.Forms.NumericUpDown();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownValue)).BeginInit();
            this.SuspendLayout();
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(16, 16);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(248, 20);
            // 
            // labelRange
            // 
            this.labelRange.Location = new System.Drawing.Point(16, 72);
            this.labelRange.Name = "labelRange";
            this.labelRange.Size = new System.Drawing.Size(248, 20);
            // 
            // numericUpDownValue
            // 
            this.numericUpDownValue.Location = new System.Drawing.Point(16, 42);
            this.numericUpDownValue.Name = "numericUpDownValue";
            this.numericUpDownValue.Size = new System.Drawing.Size(120, 21);
            this.numericUpDownValue.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(108, 100);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 24);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(189, 100);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            // 
            // FormRangeEdit
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(280, 136);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.numericUpDownValue);
            this.Controls.Add(this.labelRange);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRangeEdit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Value";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownValue)).EndInit();
            this.ResumeLayout(false);
        }

        internal string Description
        {
            get { return labelDescription.Text; }
            set { labelDescription.Text = value; }
        }

        internal long Maximum
        {
            get { return (long)numericUpDownValue.Maximum; }
            // NumericUpDown pulls its Value inside new limits, so lowering Maximum below the
            // current value changes that value.
            set { numericUpDownValue.Maximum = value; ShowRange(); }
        }

        internal long Minimum
        {
            get { return (long)numericUpDownValue.Minimum; }
            set { numericUpDownValue.Minimum = value; ShowRange(); }
        }

        /// <summary>
        /// Decimal places shown. With places set, the range limits are read in tenths, hundredths
        /// and so on, as the value is.
        /// </summary>
        internal int DecimalPlaces
        {
            get { return numericUpDownValue.DecimalPlaces; }
            set
            {
                // scale is 10 raised to the change in places; going from 0 to 1 place gives 10, so
                // a Maximum of 500 becomes 50.0. The limits must therefore be set before
                // DecimalPlaces, or they are not divided.
                decimal scale = (decimal)Math.Pow(10, value - numericUpDownValue.DecimalPlaces);
                numericUpDownValue.DecimalPlaces = value;
                numericUpDownValue.Maximum /= scale;
                numericUpDownValue.Minimum /= scale;
                ShowRange();
            }
        }

        /// <summary> The value as text; text that is no number leaves the value as it is. </summary>
        internal string Number
        {
            // Formats with exactly DecimalPlaces digits; with 2 places, a value of 5 gives "5.00".
            get { return numericUpDownValue.Value.ToString("F" + numericUpDownValue.DecimalPlaces); }
            set
            {
                decimal number;
                // Parses with the current culture, then clamps into range; "120" with a Maximum of
                // 100 becomes 100.
                if (decimal.TryParse(value, out number))
                    numericUpDownValue.Value = Math.Max(numericUpDownValue.Minimum, Math.Min(numericUpDownValue.Maximum, number));
            }
        }

        private void ShowRange()
        {
            labelRange.Text = String.Format("Range: {0} to {1}", numericUpDownValue.Minimum, numericUpDownValue.Maximum);
        }
    }
}
