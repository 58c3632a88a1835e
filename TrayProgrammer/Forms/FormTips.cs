/*
 * Shows one tip at a time from a fixed list in a modal dialog, starting at a random or given index
 * and wrapping round as Next is pressed. The caller sets and reads ShowTips around showing the
 * form. Close is both the accept and the cancel button and returns OK.
 */
using System;
using System.Windows.Forms;

namespace TrayProgrammer.Forms
{
    /// <summary>
    /// Tip of the day, shown at start-up while tips are on. Next steps through the tips; the check
    /// box tells whether tips show on the next start.
    /// </summary>
    internal class FormTips : System.Windows.Forms.Form
    {
        private static readonly string[] s_Tips = new string[]
        {
            "Use the Configure tab to read a sensor's settings, change them and program the sensor.",
            "More than one programmer can be connected at a time. Each one shows its own panel in the status bar, and Retry Scan finds programmers connected after start-up.",
            "Use the Clone tab to copy one sensor's settings to the other sensors in the tray, to a file or to the database.",
            "The Teach tab teaches a sensor its range with the Remote Programmer on the sensor face.",
            "Press the tray button to clone the sensor in station 1 to the other stations."
        };

        private int m_Tip;
        private Label labelTitle;
        private Label labelTip;
        private CheckBox checkBoxShowTips;
        private Button buttonNext;
        private Button buttonClose;

        /// <summary>
        /// Random.Next(n) gives 0 to n-1, so any tip can come first.
        /// </summary>
        internal FormTips() : this(new Random().Next(s_Tips.Length))
        {
        }

        /// <summary> Starts at the given tip, e.g. 1 for the tip about several programmers. </summary>
        internal FormTips(int tip)
        {
            InitializeComponent();
            // Wraps any non-negative start into range; for example, 7 with five tips gives 2.
            m_Tip = tip % s_Tips.Length;
            labelTip.Text = s_Tips[m_Tip];
        }

        private void InitializeComponent()
        {
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelTip = new System.Windows.Forms.Label();
            this.checkBoxShowTips = new System.Windows.Forms.CheckBox();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.labelTitle.Location = new System.Drawing.Point(16, 12);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(344, 24);
            this.labelTitle.Text = "Did you know...";
            // 
            // labelTip
            // 
            this.labelTip.BackColor = System.Drawing.SystemColors.Window;
            this.labelTip.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelTip.Location = new System.Drawing.Point(16, 44);
            this.labelTip.Name = "labelTip";
            this.labelTip.Padding = new System.Windows.Forms.Padding(6);
            this.labelTip.Size = new System.Drawing.Size(344, 100);
            // 
            // checkBoxShowTips
            // 
            this.checkBoxShowTips.Location = new System.Drawing.Point(16, 156);
            this.checkBoxShowTips.Name = "checkBoxShowTips";
            this.checkBoxShowTips.Size = new System.Drawing.Size(176, 20);
            this.checkBoxShowTips.TabIndex = 2;
            this.checkBoxShowTips.Text = "Show tips at startup";
            // 
            // buttonNext
            // 
            this.buttonNext.Location = new System.Drawing.Point(204, 154);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 24);
            this.buttonNext.TabIndex = 1;
            this.buttonNext.Text = "&Next Tip";
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Location = new System.Drawing.Point(285, 154);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 24);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "&Close";
            // 
            // FormTips
            // 
            this.AcceptButton = this.buttonClose;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(376, 192);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.labelTip);
            this.Controls.Add(this.checkBoxShowTips);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonClose);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTips";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Tips";
            this.ResumeLayout(false);
        }

        internal bool ShowTips
        {
            get { return checkBoxShowTips.Checked; }
            set { checkBoxShowTips.Checked = value; }
        }

        private void buttonNext_Click(object sender, System.EventArgs e)
        {
            // After the last tip, index 4, this returns to 0.
            m_Tip = (m_Tip + 1) % s_Tips.Length;
            labelTip.Text = s_Tips[m_Tip];
        }
    }
}
