/*
 * Lists every communication port with the programmer attached to it and lets the user write a
 * firmware file to one of them. A hidden UCTP1Update reads and applies the file. Its status text
 * and progress events are passed on through this form's own events, so the host can show them. The
 * list is rebuilt after each update attempt, so the version and counters show the device as it is
 * afterwards.
 */
using System;
using System.Windows.Forms;
using BralaVex;
using UCTPUpdatePackager.Controls;

namespace TrayProgrammer.Forms
{
    /// <summary>
    /// About the programming hardware: lists the ports and the programmer found on each, with its
    /// version, serial number and counters, and applies a tray firmware update (UCTP1Update) to
    /// the programmer picked.
    /// </summary>
    internal class FormHardware : System.Windows.Forms.Form
    {
        public delegate void StatusTextChangeHandler(string status);
        public delegate bool StatusProgressChangeHandler(object sender, StatusProgressEventArgs e);
        public event StatusTextChangeHandler StatusTextChange;
        public event StatusProgressChangeHandler StatusProgressChange;

        /// <summary>
        /// Supplied by the host; when it is null the list stays empty.
        /// </summary>
        private SelreRo.CommunicationPortCollection m_COMPorts;
        private ListView listViewHardware;
        private Button buttonUpdate;
        private Button buttonClose;
        private OpenFileDialog openFileDialog1;
        /// <summary>
        /// Hidden; it is used only for its update methods and events.
        /// </summary>
        private UCTP1Update ucTP1Update1;

        internal FormHardware(SelreRo.CommunicationPortCollection comPorts)
        {
            InitializeComponent();
            m_COMPorts = comPorts;
            ucTP1Update1.StatusTextChange += new UCTP1Update.StatusTextChangeHandler(UpdateStatusText);
            ucTP1Update1.StatusProgressChange += new UCTP1Update.StatusProgressChangeHandler(UpdateStatusProgress);
            FillList();
        }

        private void InitializeComponent()
        {
            this.listViewHardware = new System.Windows.Forms.ListView();
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.ucTP1Update1 = new UCTPUpdatePackager.Controls.UCTP1Update();
            this.SuspendLayout();
            // 
            // listViewHardware
            // 
            this.listViewHardware.Columns.Add("Port", 50, System.Windows.Forms.HorizontalAlignment.Left);
            this.listViewHardware.Columns.Add("Programmer", 140, System.Windows.Forms.HorizontalAlignment.Left);
            this.listViewHardware.Columns.Add("Version", 100, System.Windows.Forms.HorizontalAlignment.Left);
            this.listViewHardware.Columns.Add("Serial number", 90, System.Windows.Forms.HorizontalAlignment.Left);
            this.listViewHardware.Columns.Add("Configures", 70, System.Windows.Forms.HorizontalAlignment.Right);
            this.listViewHardware.Columns.Add("Clones", 60, System.Windows.Forms.HorizontalAlignment.Right);
            this.listViewHardware.FullRowSelect = true;
            this.listViewHardware.HideSelection = false;
            this.listViewHardware.Location = new System.Drawing.Point(12, 12);
            this.listViewHardware.MultiSelect = false;
            this.listViewHardware.Name = "listViewHardware";
            this.listViewHardware.Size = new System.Drawing.Size(520, 180);
            this.listViewHardware.TabIndex = 0;
            this.listViewHardware.View = System.Windows.Forms.View.Details;
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.Location = new System.Drawing.Point(12, 204);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(120, 24);
            this.buttonUpdate.TabIndex = 1;
            this.buttonUpdate.Text = "&Update Firmware...";
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Location = new System.Drawing.Point(457, 204);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 24);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "Close";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Tray firmware update (*.tpu)|*.tpu|All files (*.*)|*.*";
            this.openFileDialog1.RestoreDirectory = true;
            // 
            // ucTP1Update1
            // 
            this.ucTP1Update1.Location = new System.Drawing.Point(0, 0);
            this.ucTP1Update1.Name = "ucTP1Update1";
            this.ucTP1Update1.Visible = false;
            // 
            // FormHardware
            // 
            this.AcceptButton = this.buttonClose;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(544, 240);
            this.Controls.Add(this.listViewHardware);
            this.Controls.Add(this.buttonUpdate);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.ucTP1Update1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormHardware";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Programming Hardware";
            this.ResumeLayout(false);
        }

        private void FillList()
        {
            listViewHardware.Items.Clear();
            if (m_COMPorts == null)
                return;
            foreach (SelreRo.Port port in m_COMPorts)
            {
                // Every port gets a row, and the row's Tag keeps the port so buttonUpdate_Click
                // can recover it from the selection. A port without a programmer shows only a
                // resource string in the Programmer column.
                ListViewItem item = new ListViewItem("COM" + port.PortId);
                if (port.IsFrammerAttached)
                {
                    PeldaTia.COMFrammer tp = port.DeviceFrammer;
                    item.SubItems.Add(tp.DeviceDescription);
                    item.SubItems.Add(tp.DeviceHardwareVersion);
                    item.SubItems.Add(tp.ProgrammerSerialNumber.ToString());
                    item.SubItems.Add(tp.CountConfigures.ToString());
                    item.SubItems.Add(tp.CountClones.ToString());
                }
                else
                    item.SubItems.Add(ZalvaRel.CyneNo.ResString(111));
                item.Tag = port;
                listViewHardware.Items.Add(item);
            }
        }

        private void buttonUpdate_Click(object sender, System.EventArgs e)
        {
            if (listViewHardware.SelectedItems.Count == 0)
                return;
            SelreRo.Port port = (SelreRo.Port)listViewHardware.SelectedItems[0].Tag;
            if (!port.IsFrammerAttached)
                return;
            // Cancelling the file dialog leaves the programmer untouched.
            if (DialogResult.OK != openFileDialog1.ShowDialog(this))
                return;

            UpdateStatusText(ZalvaRel.CyneNo.ResString(123));
            // ApplyUpdate runs only when ReadUpdateFile succeeded, and either failure produces the
            // same failure message.
            bool ok = ucTP1Update1.ReadUpdateFile(openFileDialog1.FileName) && ucTP1Update1.ApplyUpdate(port.DeviceFrammer);
            MessageBox.Show(this, ok ? "The firmware has been updated." : "The firmware update failed.", this.Text);
            UpdateStatusText(ZalvaRel.CyneNo.ResString(122));
            FillList();
        }

        private void UpdateStatusText(string status)
        {
            if (StatusTextChange != null)
                StatusTextChange(status);
        }

        private bool UpdateStatusProgress(object sender, StatusProgressEventArgs e)
        {
            // Returns false when nothing is subscribed; otherwise the host's answer is passed back
            // to UCTP1Update.
            return (StatusProgressChange != null) && StatusProgressChange(sender, e);
        }
    }
}
