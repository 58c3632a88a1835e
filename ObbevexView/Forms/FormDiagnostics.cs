/*
 * Lists sensor ports that have a linked sensor, reads the chosen sensor's map in config mode, and
 * shows its filtered parameter and value pairs in a list view. On load the form subscribes to each
 * port's status and progress events, and it unsubscribes on closing. A status change rebuilds the
 * combo list. A progress event only stores min, max and now in fields, which timerProgress later
 * copies to the progress bar. m_htSensorSelections maps combo indexes to ports, so it must always
 * be rebuilt together with the combo items. The access level read at construction decides which
 * parameters appear and how their values are formatted.
 */
using System;
using Microsoft.WindowsCE.Forms;
using System.Windows.Forms;
using System.Drawing;
using BralaVex;

namespace iObbevex_Programmer.Forms
{
	/// <summary>
	/// Summary description for FormDiagnostics.
	/// </summary>
	internal class FormDiagnostics : System.Windows.Forms.Form
	{
        // Form Data Member
        private int m_Now = 0, m_Min = 0, m_Max = 0;
        /// <summary>
        /// Null when nothing is selected or the last map load failed; RefreshData reads its
        /// SensorMap.
        /// </summary>
        private BriroMexPort.SensorPort m_SelectedSensorPort = null;
        /// <summary>
        /// Keys are boxed combo box indexes and values are SensorPort objects, filled only by
        /// UpdateSensorList in step with the combo items.
        /// </summary>
        private System.Collections.Hashtable m_htSensorSelections = new System.Collections.Hashtable();
        private int m_ScrollBarWidth;
        /// <summary>
        /// Compared with each ConfigItem.Access; a level of 3840 or more shows every readable
        /// parameter and leaves range values unscaled.
        /// </summary>
        private int m_UserAccessLevel;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label labelSelectRead;
        private System.Windows.Forms.ComboBox comboBoxSensorPorts;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle2;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Timer timerProgress;
        private System.Windows.Forms.Timer timerReadSensor;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;

        // END: Form Data Member


        internal FormDiagnostics()
		{
            // Required to Initialize Designer Items
            this.InitializeComponent();

            // Obtain the Scroll Bar width
            VScrollBar vsbTempScrollBar = new VScrollBar();
            // A temporary VScrollBar reports the platform's default bar width, which
            // ResizeValueColumn subtracts when the list has rows.
            m_ScrollBarWidth = vsbTempScrollBar.Width;

            // retrieve the global user access level setting
            m_UserAccessLevel = Global.Settings.GetInt("UserAccessLevel");  
        }

        /// <summary>
        /// Only forwards to the base class; the sensor port events are detached in
        /// FormDiagnostics_Closing instead.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose (disposing);
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.labelSelectRead = new System.Windows.Forms.Label();
            this.comboBoxSensorPorts = new System.Windows.Forms.ComboBox();
            this.dataGridTableStyle2 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.timerProgress = new System.Windows.Forms.Timer();
            this.timerReadSensor = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(8, 28);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(224, 20);
            this.progressBar1.Visible = false;
            // 
            // labelSelectRead
            // 
            this.labelSelectRead.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.labelSelectRead.Location = new System.Drawing.Point(8, 8);
            this.labelSelectRead.Name = "labelSelectRead";
            this.labelSelectRead.Size = new System.Drawing.Size(224, 14);
            this.labelSelectRead.Text = "Select Sensor";
            // 
            // comboBoxSensorPorts
            // 
            this.comboBoxSensorPorts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxSensorPorts.Location = new System.Drawing.Point(8, 27);
            this.comboBoxSensorPorts.Name = "comboBoxSensorPorts";
            this.comboBoxSensorPorts.Size = new System.Drawing.Size(224, 22);
            this.comboBoxSensorPorts.TabIndex = 1;
            this.comboBoxSensorPorts.SelectedIndexChanged += new System.EventHandler(this.comboBoxSensorPorts_SelectedIndexChanged);
            // 
            // dataGridTableStyle2
            // 
            this.dataGridTableStyle2.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
            this.dataGridTableStyle2.GridColumnStyles.Add(this.dataGridTextBoxColumn4);
            this.dataGridTableStyle2.MappingName = "Table";
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.HeaderText = "Parameter";
            this.dataGridTextBoxColumn3.MappingName = "Parameter";
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.HeaderText = "Value";
            this.dataGridTextBoxColumn4.MappingName = "Value";
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.Columns.Add(this.columnHeader1);
            this.listView1.Columns.Add(this.columnHeader2);
            this.listView1.FullRowSelect = true;
            this.listView1.Location = new System.Drawing.Point(0, 56);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(240, 208);
            this.listView1.TabIndex = 0;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Parameter";
            this.columnHeader1.Width = 123;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Value";
            this.columnHeader2.Width = 117;
            // 
            // timerProgress
            // 
            this.timerProgress.Tick += new System.EventHandler(this.timerProgress_Tick);
            // 
            // timerReadSensor
            // 
            this.timerReadSensor.Interval = 1000;
            this.timerReadSensor.Tick += new System.EventHandler(this.timerReadSensor_Tick);
            // 
            // FormDiagnostics
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.LightSkyBlue;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.comboBoxSensorPorts);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.labelSelectRead);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDiagnostics";
            this.Text = "Obbevex Adv. Data";
            this.Load += new System.EventHandler(this.FormDiagnostics_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormDiagnostics_Closing);
            this.ResumeLayout(false);

        }
		#endregion

        #region Private Events
        // On load, show the available sensor ports and their sensors.
        //
        private void FormDiagnostics_Load(object sender, System.EventArgs e)
        {
            this.labelSelectRead.Text = "Select Sensor";

            // Register for Events
            foreach (BriroMexPort.SensorPort aSensorPort in Global.SensorPorts)
            {
                // Each port gets both handlers; Closing removes them with new delegates for the
                // same methods, which works because delegate equality compares target and method.
                aSensorPort.SensorPortStatusChange += new BriroMexPort.SensorPort.SensorPortStatusChangeEventHandler(this.SensorPortStatusChange);
                aSensorPort.StatusProgressChange += new BriroMexPort.SensorPort.StatusProgressChangeEventHandler(this.StatusProgressChange);
            }

            // Load the initial Sensor Ports
            UpdateSensorList();
        }

        // On Form Close, unregister from the sensor port events.
        //
        private void FormDiagnostics_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Must visit the same Global.SensorPorts collection as Load so that every subscription
            // is removed before the form goes away.
            foreach (BriroMexPort.SensorPort aSensorPort in Global.SensorPorts)
            {
                aSensorPort.SensorPortStatusChange -= new BriroMexPort.SensorPort.SensorPortStatusChangeEventHandler(this.SensorPortStatusChange);
                aSensorPort.StatusProgressChange -= new BriroMexPort.SensorPort.StatusProgressChangeEventHandler(this.StatusProgressChange);
            }
        }
        #endregion

        #region General Events 
        /// <summary>
        /// Selecting an entry loads the sensor map synchronously, and the combo is hidden during
        /// the read so a second selection cannot start meanwhile.
        /// </summary>
        private void comboBoxSensorPorts_SelectedIndexChanged(object sender, System.EventArgs e) 
        {
            int intSelection = this.comboBoxSensorPorts.SelectedIndex;
            bool isSelection = intSelection > -1;

            // A Hashtable indexer returns null for a missing key, so an index with no mapped port
            // leaves nothing selected.
            this.m_SelectedSensorPort = (isSelection) ? 
                (BriroMexPort.SensorPort) m_htSensorSelections[intSelection] : null;

            if (m_SelectedSensorPort != null)
            {
                comboBoxSensorPorts.Visible = false;
                labelSelectRead.Text = "Reading sensor";
                // Repaints now so the new label shows before the blocking map read starts.
                Refresh();

                Cursor.Current = Cursors.WaitCursor;
                // A result of 0 means success, 3 is reported as needing newer software, and any
                // other value is reported as a read error.
                int intLoadSensorMapResult = m_SelectedSensorPort.LoadSensorMap(BralaVex.EModes.eCONFIG);
                Cursor.Current = Cursors.Default;

                if (intLoadSensorMapResult == 0)
                {
                    comboBoxSensorPorts.Visible = true;
                    labelSelectRead.Text = "View sensor data";
                    RefreshData();
                }
                else
                {
                    if (intLoadSensorMapResult == 3)
                    {
                        labelSelectRead.Text = "Sensor requires newer software";
                    }
                    else
                    {
                        labelSelectRead.Text = "Error reading sensor";
                    }

                    progressBar1.Visible = false;
                    comboBoxSensorPorts.Visible = true;
                    // Clearing the port stops later code from reading a map that did not load.
                    m_SelectedSensorPort = null;
                }
            }

            isSelection = (m_SelectedSensorPort != null) && (intSelection > -1);
        }

        /// <summary>
        /// Copies the progress values stored by StatusProgressChange onto the bar; the timer does
        /// the drawing, not the event handler.
        /// </summary>
        private void timerProgress_Tick(object sender, System.EventArgs e)
        {
            try
            {
                // A Max of 0 marks a finished operation: if the bar is still showing, it is swept
                // to full and held for half a second, which blocks the UI thread, before being
                // hidden.
                if (progressBar1.Visible && (m_Max == 0))
                {
                    // Sweep Progress bar to 100%
                    timerProgress.Enabled = false;
                    while (progressBar1.Value < progressBar1.Maximum )
                    {
                        progressBar1.Value++;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                progressBar1.Visible = (m_Max == 0) ? false : true;
                progressBar1.Minimum = m_Min;
                progressBar1.Maximum = m_Max;
                // Now is clamped into the range; with Min 0, Max 100 and Now 130 the bar shows
                // 100.
                progressBar1.Value = (m_Now < m_Min) ? m_Min : (m_Now > m_Max) ? m_Max : m_Now;
                if (progressBar1.Visible == false)
                {
                    timerProgress.Enabled = false;
                }
            }
            catch (System.Exception)
            {
                // Any exception while setting the bar stops the timer until the next progress
                // event enables it again.
                timerProgress.Enabled = false;
            }
        }

        private void timerReadSensor_Tick(object sender, System.EventArgs e)
        {
            // UpdateSensorList enables this one-second timer, and its tick only disables it again.
            timerReadSensor.Enabled = false;
        }
        #endregion

        #region Class Event Handles
        protected void SensorPortStatusChange(BriroMexPort.SensorPort sensorPort)
        {
            string.Concat("SensorPortStatusChange(", sensorPort.DeviceType, sensorPort.SensorType, ")");
            // A status change on any port rebuilds the whole combo list and the index map.
            UpdateSensorList();
        }

        /// <summary>
        /// Always returns false, so the caller is never asked to cancel; it only records the values
        /// and makes sure the progress timer runs.
        /// </summary>
        internal bool StatusProgressChange(object sender, BralaVex.StatusProgressEventArgs e)
        {
            bool bCancel = false;

            m_Max = e.Max;
            m_Min = e.Min;
            m_Now = e.Now;

            if (timerProgress.Enabled == false)
            {
                timerProgress.Enabled = true;
            }
            return bCancel;
        }
        #endregion

        #region Private Methods
        // Helper routine to retrieve port list and refresh user interface
        private void UpdateSensorList()
        {
            // Both are cleared together so that combo indexes and map keys stay aligned.
            comboBoxSensorPorts.Items.Clear();
            m_htSensorSelections.Clear();

            // Add any sensor ports with sensors
            foreach (BriroMexPort.SensorPort aSensorPort in Global.SensorPorts)
            {
                BriroMex.Sensor aSensor = aSensorPort.Sensor;
                if (aSensor != null)
                {
                    // Only linked sensors on Tp1 or Rp1 devices are offered; other device types
                    // are skipped.
                    if (aSensorPort.IsSensorLinked)
                    {
                        int addedIndex = -1;
                        if (aSensorPort.DeviceType == EDevice.Tp1)
                        {
                            addedIndex = comboBoxSensorPorts.Items.Add(aSensorPort.PortDescription + aSensor.SensorModel);
                        }
                        else if (aSensorPort.DeviceType == EDevice.Rp1)
                        {
                            addedIndex = comboBoxSensorPorts.Items.Add("RP1: " + aSensor.SensorModel);
                        }
                        // addedIndex stays -1 for any other device type, so no map entry is made
                        // without a combo item.
                        if (addedIndex > -1)
                        {
                            m_htSensorSelections.Add(addedIndex, aSensorPort);
                        }
                        }
                }
            }
            timerReadSensor.Enabled = true;
        }

        // Helper routine to resize columns
        private void ResizeValueColumn()
        {
            // The value column gets the remaining width; for example 240 minus 123 minus 4 gives
            // 113, less the scroll bar width when the list has rows.
            int wid = listView1.Width;
            wid -= this.listView1.Columns[0].Width;
            wid -= 4;
            if (listView1.Items.Count > 0)
            {
                wid -= this.m_ScrollBarWidth;
            }
            this.listView1.Columns[1].Width = wid;
        }
        #endregion

        #region Map Data Methods
        /// <summary>
        /// Rebuilds the list view from the selected port's SensorMap, keeping only items that pass
        /// the access, readability and visibility rules.
        /// </summary>
        private void RefreshData()
        {
            try
            {
                // extended mode
                string sValueInst = m_SelectedSensorPort.SensorMap.RawValue(EMemoryID.PRGMATRIX18);
                // An empty raw value counts as false; Convert.ToBoolean accepts only true or false
                // text, and any other text throws into the outer catch, leaving the list
                // unchanged.
                bool instMode = sValueInst.Length > 0 ? System.Convert.ToBoolean(sValueInst) : false;

                System.Collections.Hashtable htData = new System.Collections.Hashtable();
                BriroMex.SensorMap aSensorMap = this.m_SelectedSensorPort.SensorMap;
                EReadWrite readWrite = EReadWrite.eRD;

                // get the current sensor configuration and include some additional parameters for DataView
                foreach (BriroMex.ConfigItem anItem in aSensorMap.ConfigList)
                {
                    // An item is considered only when the user's level meets its Access and the
                    // map reports it readable.
                    if ( ( m_UserAccessLevel >= anItem.Access ) && aSensorMap.ReadWrite(anItem.MemoryId, readWrite) )
                    {
                        bool show = false;
                        if ( m_UserAccessLevel >= 3840 )
                        {   // Override all checks, user active in all parameters
                            show = true;
                        }
                        else
                        {
                            // Below full access, an item is shown when its program matrix flag
                            // lies in PRGMATRIX33 to PRGMATRIX81 and reads true.
                            if ((anItem.ProgramMatrixId != EMemoryID.Undefined) && (anItem.ProgramMatrixId >= EMemoryID.PRGMATRIX33) && (anItem.ProgramMatrixId <= EMemoryID.PRGMATRIX81))
                            {
                                sValueInst = aSensorMap.RawValue(anItem.ProgramMatrixId);
                                show = sValueInst.Length > 0 ? System.Convert.ToBoolean(sValueInst) : false;
                            }
                            else
                            {
                                show = false;
                            }
                            // Fallback outside extended mode: items whose channel mask has no CH2
                            // bit are shown even without a true matrix flag.
                            if ( (!show) && (!instMode) && ((anItem.ChannelMask & BralaVex.EChannel.CH2) == BralaVex.EChannel.None))
                            {
                                show = true;
                            }
                        }
                        if (show)
                        {
                            string key = anItem.Description;
                            string val = aSensorMap.Value(anItem.MemoryId);
                            try
                            {
                                // Human-friendly adjust for version values
                                switch (anItem.MemoryId)
                                {
                                    case EMemoryID.HDWREV:      // HDWREV
                                        // The raw decimal is shown as two hex digits with a dot
                                        // before the last one; "18" is 0x12, giving "12" and then
                                        // "1.2".
                                        val = string.Format("{0:X2}", Convert.ToInt16(val));
                                        val = val.Insert(val.Length - 1, ".");
                                        break;
                                    case EMemoryID.SWREV:       // SWREV
                                        val = string.Format("{0:X2}", Convert.ToInt16(val));
                                        val = val.Insert(val.Length - 1, ".");
                                        break;
                                    case EMemoryID.REQSWV:      // REQSWV
                                        // Divided by 10 and formatted with N, which uses the
                                        // culture's default decimals; for example "25" becomes
                                        // 2.50.
                                        val = string.Format("{0,2:N}", Convert.ToDecimal(val) / 10);
                                        break;
                                    default:
                                        break;
                                }   // end switch
                                // Below full access, these range values are divided by 100; for
                                // example "1500" is shown as 15.00.
                                if (m_UserAccessLevel < 3840)
                                {
                                    switch (anItem.MemoryId)
                                    {
                                        case EMemoryID.MAXRANGEOP: // MAXRANGEOP
                                            val = string.Format("{0,2:N}", Convert.ToDecimal(val) / 100);
                                            break;
                                        case EMemoryID.MAXRANGEREL: // MAXRANGEREL
                                            val = string.Format("{0,2:N}", Convert.ToDecimal(val) / 100);
                                            break;
                                        case EMemoryID.OPRANGE1RST: // OPRANGE1RST
                                            val = string.Format("{0,2:N}", Convert.ToDecimal(val) / 100);
                                            break;
                                        case EMemoryID.OPRANGE2RST: // OPRANGE2RST
                                            val = string.Format("{0,2:N}", Convert.ToDecimal(val) / 100);
                                            break;
                                        case EMemoryID.RELRANGE1RST: // RELRANGE1RST
                                            val = string.Format("{0,2:N}", Convert.ToDecimal(val) / 100);
                                            break;
                                        case EMemoryID.RELRANGE2RST: // RELRANGE2RST
                                            val = string.Format("{0,2:N}", Convert.ToDecimal(val) / 100);
                                            break;
                                        default:
                                            break;
                                    }   // end switch
                                }
                            }
                            catch (System.Exception)
                            {
                            }
                            // In extended mode or at full access, every item is added under its
                            // own description. Otherwise CH2-only items are dropped and the
                            // "Channel 1 " prefix is removed; items whose mask has both channels
                            // still pass. A duplicate key makes Hashtable.Add throw, and the outer
                            // catch then leaves the old list in place.
                            if ( instMode || (m_UserAccessLevel >= 3840))
                            {
                                // All CH1 & CH2 & Global parameters displayed
                                htData.Add(key, val);
                            }
                            else if (anItem.ChannelMask != BralaVex.EChannel.CH2)
                            {
                                // Strip out the "Channel 1 " from description and value and display
                                htData.Add(key.Replace("Channel 1 ", ""), val.Replace("Channel 1 ", ""));
                            }
                        }
                    }   // end if
                }   // end foreach

                // The list is cleared only after all values are gathered, so a failure earlier in
                // the method keeps the previous rows.
                listView1.Items.Clear();
                // Hashtable enumeration order is unspecified, so rows do not follow ConfigList
                // order.
                System.Collections.IDictionaryEnumerator en = htData.GetEnumerator();
                while (en.MoveNext())
                {
                    string[] strItem = new string[2];
                    strItem[0] = (string)en.Key;
                    strItem[1] = (string)en.Value;
                    ListViewItem anItem = new ListViewItem(strItem);
                    listView1.Items.Add(anItem);
                }
                // Resizing comes after filling because the scroll bar deduction depends on the
                // item count.
                ResizeValueColumn();
            }

            catch (System.Exception)
            {
            }

        }
        #endregion

    }   // end class
} // end namespace
