/*
 * Read-only view of a sensor's configuration. The host constructs it with the sensor port, calls
 * FillData with a SensorMap and then shows it. Save and Print do no work here; they raise
 * SaveToDatabase or PrintLabel with the stored port, and with no subscriber the click does
 * nothing. Close returns DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using BralaVex;
using BriroMex;

namespace TrayProgrammer.Forms
{
    /// <summary>
    /// Shows the configuration just programmed into a sensor, with buttons to save it to the
    /// database or print its label; the host does both through the events.
    /// </summary>
    internal class FormDisplayConfiguration : System.Windows.Forms.Form
    {
        public delegate void SaveToDatabaseHandler(BriroMexPort.SensorPort sensorPort);
        public delegate void PrintLabelHandler(BriroMexPort.SensorPort sensorPort);
        public event SaveToDatabaseHandler SaveToDatabase;
        public event PrintLabelHandler PrintLabel;

        private BriroMexPort.SensorPort m_SensorPort;
        /// <summary>
        /// Its UserAccessLevel decides which rows FillData shows.
        /// </summary>
        private CytaVel.RegistrySettings m_RegSettings = new CytaVel.RegistrySettings();
        private Label labelTitle;
        private ListView listViewData;
        private Button buttonSave;
        private Button buttonPrint;
        private Button buttonClose;

        internal FormDisplayConfiguration(BriroMexPort.SensorPort sensorPort)
        {
            InitializeComponent();
            m_SensorPort = sensorPort;
        }

        private void InitializeComponent()
        {
            this.labelTitle = new System.Windows.Forms.Label();
            this.listViewData = new System.Windows.Forms.ListView();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelTitle.Location = new System.Drawing.Point(12, 12);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(400, 20);
            // 
            // listViewData
            // 
            this.listViewData.Columns.Add("Setting", 220, System.Windows.Forms.HorizontalAlignment.Left);
            this.listViewData.Columns.Add("Value", 170, System.Windows.Forms.HorizontalAlignment.Left);
            this.listViewData.FullRowSelect = true;
            this.listViewData.Location = new System.Drawing.Point(12, 36);
            this.listViewData.Name = "listViewData";
            this.listViewData.Size = new System.Drawing.Size(400, 260);
            this.listViewData.TabIndex = 3;
            this.listViewData.View = System.Windows.Forms.View.Details;
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(12, 308);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(110, 24);
            this.buttonSave.TabIndex = 0;
            this.buttonSave.Text = "&Save to Database";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonPrint
            // 
            this.buttonPrint.Location = new System.Drawing.Point(130, 308);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(90, 24);
            this.buttonPrint.TabIndex = 1;
            this.buttonPrint.Text = "&Print Label";
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Location = new System.Drawing.Point(337, 308);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 24);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "Close";
            // 
            // FormDisplayConfiguration
            // 
            this.AcceptButton = this.buttonClose;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(424, 344);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.listViewData);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonPrint);
            this.Controls.Add(this.buttonClose);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDisplayConfiguration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sensor Configuration";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shows the title and every setting of the map the user's access level may read.
        /// </summary>
        internal void FillData(string title, SensorMap sensorMap)
        {
            labelTitle.Text = title;
            // Clearing first lets FillData be called again without duplicating rows.
            listViewData.Items.Clear();
            foreach (ConfigItem item in sensorMap.ConfigList)
            {
                // A row appears only when the user's level is at least the item's Access and the
                // map allows reading that memory id. For example, a user at level 1 does not see
                // an item that needs level 2.
                if (m_RegSettings.UserAccessLevel >= item.Access && sensorMap.ReadWrite(item.MemoryId, EReadWrite.READ))
                    listViewData.Items.Add(new ListViewItem(new string[] { item.Description, sensorMap.Value(item.MemoryId) }));
            }
        }

        private void buttonSave_Click(object sender, System.EventArgs e)
        {
            if (SaveToDatabase != null)
                SaveToDatabase(m_SensorPort);
        }

        private void buttonPrint_Click(object sender, System.EventArgs e)
        {
            if (PrintLabel != null)
                PrintLabel(m_SensorPort);
        }
    }
}
