/*
 * A small channel picker: a "Ch" label beside a combo box offering channels 1 and 2.
 * SelectedChannel converts between the combo selection and a byte, and every selection change,
 * whether made by the user or by the setter, raises UCChannelChanged with no arguments so the
 * owner can read SelectedChannel again. The two enable flags are plain stored values that this
 * class only holds and returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TrayProgrammer.Controls
{
    /// <summary>
    /// Summary description for UCChannel.
    /// </summary>
    internal class UCChannel : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The handler carries no data; subscribers must query SelectedChannel themselves.
        /// </summary>
        public delegate void UCChannelChangedHandler();
        public event UCChannelChangedHandler UCChannelChanged;

        private bool Channel1;
        private bool Channel2;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;
        private System.Windows.Forms.ComboBox comboBoxBaseChannel;
        private System.Windows.Forms.Label label1;

        public UCChannel()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxBaseChannel = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // comboBoxBaseChannel
            // 
            this.comboBoxBaseChannel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.comboBoxBaseChannel.Items.AddRange(new object[] {
            "1",
            "2"});
            this.comboBoxBaseChannel.Location = new System.Drawing.Point(16, 0);
            this.comboBoxBaseChannel.Name = "comboBoxBaseChannel";
            this.comboBoxBaseChannel.Size = new System.Drawing.Size(32, 21);
            this.comboBoxBaseChannel.TabIndex = 11;
            this.comboBoxBaseChannel.SelectedIndexChanged += new System.EventHandler(this.comboBoxBaseChannel_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(-3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(19, 16);
            this.label1.TabIndex = 12;
            this.label1.Text = "Ch";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // UCChannel
            // 
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxBaseChannel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "UCChannel";
            this.Size = new System.Drawing.Size(47, 21);
            this.ResumeLayout(false);

        }
        #endregion

        //****************************************************
        #region Property

        public byte SelectedChannel
        {
            get
            {
                // With nothing selected (-1), the getter falls back to channel 1 rather than
                // failing.
                int sel = comboBoxBaseChannel.SelectedIndex;
                if (-1 == sel)
                {
                    return 1;
                }
                // The item text decides the channel, not its index; any text other than "1" or "2"
                // yields 0.
                string bralaVex = (string)comboBoxBaseChannel.Items[sel];
                if (bralaVex.Equals("1"))
                {
                    return 1;
                }
                else if (bralaVex.Equals("2"))
                {
                    return 2;
                }
                else
                {
                    return 0;
                }
                
            }

            set
            {
                try
                {
                    string strChannel = value.ToString();
                    // FindStringExact matches the whole item text, so 2 selects index 1, while 3
                    // finds nothing and sets index -1, which clears the selection; the getter then
                    // reports 1.
                    comboBoxBaseChannel.SelectedIndex = comboBoxBaseChannel.FindStringExact(strChannel, -1);
                }
                catch (System.NullReferenceException)
                {
                    // Do nothing
                }
            }
        }

        public bool Channel1Enabled
        {
            get
            {
                return Channel1;
            }

            set
            {
                Channel1 = value;
            }
        }

        public bool Channel2Enabled
        {
            get
            {
                return Channel2;
            }

            set
            {
                Channel2 = value;
            }
        }
        #endregion

        private void comboBoxBaseChannel_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // This is raised for programmatic changes too, so setting SelectedChannel also
            // notifies listeners.
            if (UCChannelChanged != null)
            {
                UCChannelChanged();
            }
        }
    }
}
