/*
 * Hosts ucDatabase in a form with a File menu and relays the control's status text to this form's
 * own StatusTextChange event. The run file path passed to the constructor is held until Load, then
 * handed to the control. Import and Export switch the control to its second tab before calling it.
 */
using System;
using System.Windows.Forms;
using TrayProgrammer.Controls;

namespace TrayProgrammer.Forms
{
    /// <summary>
    /// Tools > Custom Sensor Lists: hosts ucDatabase. A .ipxsc file given at start is imported
    /// at once.
    /// </summary>
    internal class FormDatabase : System.Windows.Forms.Form
    {
        public delegate void StatusTextChangeHandler(string status);
        public event StatusTextChangeHandler StatusTextChange;

        /// <summary>
        /// Must not be null: FormDatabase_Load reads its Length.
        /// </summary>
        private string m_RunFile;
        private ucDatabase ucDatabase1;
        private MainMenu mainMenu1;
        private MenuItem menuItemFile;
        private MenuItem menuItemImport;
        private MenuItem menuItemExport;
        private MenuItem menuItemClose;

        internal FormDatabase(string strRunFile)
        {
            InitializeComponent();
            m_RunFile = strRunFile;
            // Subscribed after InitializeComponent, since that creates ucDatabase1.
            ucDatabase1.StatusTextChange += new ucDatabase.StatusTextChangeHandler(ucDatabase1_StatusTextChange);
        }

        /// <summary>
        /// The client area copies ucDatabase1's size as it stands right after its construction.
        /// </summary>
        private void InitializeComponent()
        {
            this.ucDatabase1 = new TrayProgrammer.Controls.ucDatabase();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemFile = new System.Windows.Forms.MenuItem();
            this.menuItemImport = new System.Windows.Forms.MenuItem();
            this.menuItemExport = new System.Windows.Forms.MenuItem();
            this.menuItemClose = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // ucDatabase1
            // 
            this.ucDatabase1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucDatabase1.Name = "ucDatabase1";
            this.ucDatabase1.TabIndex = 0;
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.menuItemFile });
            this.menuItemFile.Text = "&File";
            this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.menuItemImport, this.menuItemExport, this.menuItemClose });
            this.menuItemImport.Text = "&Import...";
            this.menuItemImport.Click += new System.EventHandler(this.menuItemImport_Click);
            this.menuItemExport.Text = "&Export...";
            this.menuItemExport.Click += new System.EventHandler(this.menuItemExport_Click);
            this.menuItemClose.Text = "&Close";
            this.menuItemClose.Click += new System.EventHandler(this.menuItemClose_Click);
            // 
            // FormDatabase
            // 
            this.ClientSize = new System.Drawing.Size(this.ucDatabase1.Width, this.ucDatabase1.Height);
            this.Controls.Add(this.ucDatabase1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Menu = this.mainMenu1;
            this.Name = "FormDatabase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Custom Sensor Lists";
            this.Load += new System.EventHandler(this.FormDatabase_Load);
            this.ResumeLayout(false);
        }

        private void FormDatabase_Load(object sender, System.EventArgs e)
        {
            // An empty path skips the import.
            if (m_RunFile.Length > 0)
                ucDatabase1.AutoLoadfile(m_RunFile);
        }

        private void ucDatabase1_StatusTextChange(string status)
        {
            // With no subscriber, the status text is dropped.
            if (StatusTextChange != null)
                StatusTextChange(status);
        }

        /// <summary>
        /// ucDatabase's Import and Export click its buttons on the Data Import/Export tab, and a
        /// button on a hidden tab takes no click: that tab is brought up first.
        /// </summary>
        private void ShowImportExport()
        {
            ((TabControl)ucDatabase1.Controls.Find("tabControl1", true)[0]).SelectedIndex = 1;
        }

        private void menuItemImport_Click(object sender, System.EventArgs e)
        {
            ShowImportExport();
            // Runs only after ShowImportExport has brought up the tab holding the button.
            ucDatabase1.Import();
        }

        private void menuItemExport_Click(object sender, System.EventArgs e)
        {
            ShowImportExport();
            ucDatabase1.Export();
        }

        private void menuItemClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }
    }
}
