/*
 * Shows the stored sensor configurations in a Crystal report, sorted by a field and in a direction
 * the user picks. The constructor fills both lists, preselects the field that matches reportName
 * and sets the connection string. Load is wired to the same handler as Show, so the report fills
 * once when the form opens and again on every click. Each run queries TBL_SensorConfigurations,
 * binds the result to a new report and reports progress through StatusTextChange.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using CrystalDecisions.Windows.Forms;
using TrayProgrammer.Crystal_Reports;

namespace TrayProgrammer.Forms
{
    /// <summary>
    /// Tools > Reports: the stored sensor configurations in the report CrystalReportBySerialNumber,
    /// sorted by the field the menu item names ("by Serial Number", "by Date Saved", ...), in the
    /// direction picked.
    /// </summary>
    internal class FormReport : System.Windows.Forms.Form
    {
        public delegate void StatusTextChangeHandler(string status);
        public event StatusTextChangeHandler StatusTextChange;

        /// <summary>
        /// Parallel to s_Fields: title i sorts by column i, so both arrays must keep the same order
        /// and length.
        /// </summary>
        private static readonly string[] s_Titles = new string[] { "by Serial Number", "by Date Saved", "by Custom Sensor List", "by Programmer", "Sensor Configurations" };
        private static readonly string[] s_Fields = new string[] { "SensorSerialNumber", "DateSaved", "PickListName", "ProgrammedBy", "ConfigurationName" };

        private CytaVel.RegistrySettings m_RegSettings = new CytaVel.RegistrySettings();
        private OleDbConnection oleDbConnection1;
        private ComboBox comboBoxSortField;
        private ComboBox comboBoxSortDirection;
        private Button buttonShow;
        private CrystalReportViewer crystalReportViewer1;

        internal FormReport(string reportName)
        {
            InitializeComponent();
            this.Text = "Report " + reportName;
            comboBoxSortField.Items.AddRange(s_Titles);
            // IndexOf gives -1 when reportName matches no title, which leaves nothing selected.
            // Show then shows a message and runs no query.
            comboBoxSortField.SelectedIndex = Array.IndexOf(s_Titles, reportName);
            // Entry 0 becomes ASC and entry 1 becomes DESC in buttonShow_Click.
            comboBoxSortDirection.Items.Add(ZalvaRel.CyneNo.ResString(112));
            comboBoxSortDirection.Items.Add(ZalvaRel.CyneNo.ResString(113));
            comboBoxSortDirection.SelectedIndex = 0;

            string connectStr = "Provider=Microsoft.Jet.OLEDB.4.0;Password={0};User ID=Admin;Data Source={1};Mode=Share Deny None;Extended Properties=\"\";Jet OLEDB:System database={2};Jet OLEDB:Registry Path=\"\";Jet OLEDB:Database Password=\"{3}\";Jet OLEDB:Engine Type=4";
            oleDbConnection1.ConnectionString = string.Format(connectStr, "\"\"", m_RegSettings.DBPath,
                "\"" + m_RegSettings.InstallDir + "MySystem.mdw\"", "<DATABASE_PASSWORD>");
        }

        private void InitializeComponent()
        {
            this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
            this.comboBoxSortField = new System.Windows.Forms.ComboBox();
            this.comboBoxSortDirection = new System.Windows.Forms.ComboBox();
            this.buttonShow = new System.Windows.Forms.Button();
            this.crystalReportViewer1 = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
            this.SuspendLayout();
            // 
            // comboBoxSortField
            // 
            this.comboBoxSortField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSortField.Location = new System.Drawing.Point(12, 12);
            this.comboBoxSortField.Name = "comboBoxSortField";
            this.comboBoxSortField.Size = new System.Drawing.Size(180, 21);
            this.comboBoxSortField.TabIndex = 0;
            // 
            // comboBoxSortDirection
            // 
            this.comboBoxSortDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSortDirection.Location = new System.Drawing.Point(200, 12);
            this.comboBoxSortDirection.Name = "comboBoxSortDirection";
            this.comboBoxSortDirection.Size = new System.Drawing.Size(110, 21);
            this.comboBoxSortDirection.TabIndex = 1;
            // 
            // buttonShow
            // 
            this.buttonShow.Location = new System.Drawing.Point(318, 11);
            this.buttonShow.Name = "buttonShow";
            this.buttonShow.Size = new System.Drawing.Size(75, 23);
            this.buttonShow.TabIndex = 2;
            this.buttonShow.Text = "&Show";
            this.buttonShow.Click += new System.EventHandler(this.buttonShow_Click);
            // 
            // crystalReportViewer1
            // 
            this.crystalReportViewer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.crystalReportViewer1.Location = new System.Drawing.Point(12, 44);
            this.crystalReportViewer1.Name = "crystalReportViewer1";
            this.crystalReportViewer1.Size = new System.Drawing.Size(600, 360);
            this.crystalReportViewer1.TabIndex = 3;
            // 
            // FormReport
            // 
            this.ClientSize = new System.Drawing.Size(624, 416);
            this.Controls.Add(this.comboBoxSortField);
            this.Controls.Add(this.comboBoxSortDirection);
            this.Controls.Add(this.buttonShow);
            this.Controls.Add(this.crystalReportViewer1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "FormReport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.buttonShow_Click);
            this.ResumeLayout(false);
        }

        private void StatusText(string text)
        {
            // The event is raised only when a handler is attached.
            if (StatusTextChange != null)
                StatusTextChange(text);
        }

        /// <summary>
        /// Reads the stored configurations in the order picked and shows them in the report.
        /// </summary>
        private void buttonShow_Click(object sender, System.EventArgs e)
        {
            if (comboBoxSortField.SelectedIndex < 0)
            {
                MessageBox.Show(this, ZalvaRel.CyneNo.ResString(114), this.Text);
                return;
            }
            StatusText(ZalvaRel.CyneNo.ResString(144));
            // The ORDER BY column is picked from s_Fields by index, never from typed text, so the
            // SQL can only name one of those five columns.
            string sql = "SELECT ConfigurationName, SensorSerialNumber, DateSaved, PickListName, ProgrammedBy, UserComment1, UserComment2, UserComment3, LableText FROM TBL_SensorConfigurations ORDER BY "
                + s_Fields[comboBoxSortField.SelectedIndex] + (comboBoxSortDirection.SelectedIndex == 1 ? " DESC" : " ASC");
            DataTable table = new DataTable("TBL_SensorConfigurations");
            // Fill opens a closed connection for the query and closes it again afterwards.
            new OleDbDataAdapter(new OleDbCommand(sql, oleDbConnection1)).Fill(table);

            // Each run builds a new report object and replaces the viewer's previous source.
            CrystalReportBySerialNumber report = new CrystalReportBySerialNumber();
            report.SetDataSource(table);
            crystalReportViewer1.ReportSource = report;
            StatusText(ZalvaRel.CyneNo.ResString(122));
        }
    }
}
