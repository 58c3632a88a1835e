/*
 * Asks for the supervisor password stored in the configuration database and reports the outcome
 * through DialogResult. Every way of closing the form runs the Closing handler, which calls TestPW
 * to set Yes or No without cancelling the close, so the caller reads the result after the form is
 * gone. The Hint tab shows the stored hint and can issue a code whose expected answer the password
 * box also accepts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CHSupport;
using CHDatabase;

namespace iObbevex_Programmer.Forms
{
	public class FormPasswordRequest : System.Windows.Forms.Form
	{
		#region Designer Items
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.TextBox textBoxPW1;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPagePW;
		private System.Windows.Forms.TabPage tabPageHint;
		private System.Windows.Forms.Label label2;
		private Microsoft.WindowsCE.Forms.InputPanel inpSIP;
		private System.Windows.Forms.TextBox textBoxPWHint;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Button buttonChallangeResponse;
		private System.Windows.Forms.Label label1;
		#endregion

		private string m_PW1;
		/// <summary>
		/// Empty until a code is issued, and the Length check in TestPW ignores it while it is
		/// empty.
		/// </summary>
		private string m_ValidCode = "";

		public FormPasswordRequest()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.button1 = new System.Windows.Forms.Button();
			this.textBoxPW1 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPagePW = new System.Windows.Forms.TabPage();
			this.tabPageHint = new System.Windows.Forms.TabPage();
			this.buttonChallangeResponse = new System.Windows.Forms.Button();
			this.textBoxPWHint = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.inpSIP = new Microsoft.WindowsCE.Forms.InputPanel();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.tabControl1.SuspendLayout();
			this.tabPagePW.SuspendLayout();
			this.tabPageHint.SuspendLayout();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.button1.Location = new System.Drawing.Point(96, 160);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(40, 20);
			this.button1.TabIndex = 1;
			this.button1.Text = "Ok";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// textBoxPW1
			// 
			this.textBoxPW1.Location = new System.Drawing.Point(80, 40);
			this.textBoxPW1.Name = "textBoxPW1";
			this.textBoxPW1.PasswordChar = '*';
			this.textBoxPW1.Size = new System.Drawing.Size(136, 21);
			this.textBoxPW1.TabIndex = 1;
			this.textBoxPW1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxPW1_KeyPress);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(16, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.Text = "Password";
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tabPagePW);
			this.tabControl1.Controls.Add(this.tabPageHint);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.None;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(240, 152);
			this.tabControl1.TabIndex = 0;
			// 
			// tabPagePW
			// 
			this.tabPagePW.Controls.Add(this.label1);
			this.tabPagePW.Controls.Add(this.textBoxPW1);
			this.tabPagePW.Location = new System.Drawing.Point(0, 0);
			this.tabPagePW.Name = "tabPagePW";
			this.tabPagePW.Size = new System.Drawing.Size(240, 129);
			this.tabPagePW.Text = "Password";
			// 
			// tabPageHint
			// 
			this.tabPageHint.Controls.Add(this.buttonChallangeResponse);
			this.tabPageHint.Controls.Add(this.textBoxPWHint);
			this.tabPageHint.Controls.Add(this.label2);
			this.tabPageHint.Location = new System.Drawing.Point(0, 0);
			this.tabPageHint.Name = "tabPageHint";
			this.tabPageHint.Size = new System.Drawing.Size(232, 126);
			this.tabPageHint.Text = "Hint";
			// 
			// buttonChallangeResponse
			// 
			this.buttonChallangeResponse.Location = new System.Drawing.Point(40, 104);
			this.buttonChallangeResponse.Name = "buttonChallangeResponse";
			this.buttonChallangeResponse.Size = new System.Drawing.Size(152, 20);
			this.buttonChallangeResponse.TabIndex = 0;
			this.buttonChallangeResponse.Text = "Still need help";
			this.buttonChallangeResponse.Click += new System.EventHandler(this.buttonChallangeResponse_Click);
			// 
			// textBoxPWHint
			// 
			this.textBoxPWHint.Enabled = false;
			this.textBoxPWHint.Location = new System.Drawing.Point(16, 40);
			this.textBoxPWHint.Multiline = true;
			this.textBoxPWHint.Name = "textBoxPWHint";
			this.textBoxPWHint.Size = new System.Drawing.Size(200, 64);
			this.textBoxPWHint.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(200, 24);
			this.label2.Text = "Password Hint";
			// 
			// FormPasswordRequest
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.SkyBlue;
			this.ClientSize = new System.Drawing.Size(240, 293);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.button1);
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "FormPasswordRequest";
			this.Text = "Password Request";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormPasswordRequest_Closing);
			this.Load += new System.EventHandler(this.FormPasswordRequest_Load);
			this.tabControl1.ResumeLayout(false);
			this.tabPagePW.ResumeLayout(false);
			this.tabPageHint.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void FormPasswordRequest_Load(object sender, System.EventArgs e)
		{
			this.tabPagePW.BackColor = System.Drawing.Color.SkyBlue;
			this.tabPageHint.BackColor = System.Drawing.Color.SkyBlue;

			CHDatabase.Database db = new CHDatabase.Database();
			m_PW1 = db.ConfigValue("SupervisorPassword");
			// With no stored password the form closes at once, before the hint is loaded, and
			// TestPW still runs through the Closing handler.
			if(m_PW1 == null || m_PW1 == "")
			{
				Close();
				return;
			}
			textBoxPWHint.Text = db.ConfigValue("SupervisorPWHint");
			inpSIP.Enabled = true;
			this.textBoxPW1.Focus();
		}
		private void TestPW()
		{
			// Only the code comparison uppercases the typed text, so the code is case-insensitive
			// while the password comparison is exact.
			if(m_PW1 == null || textBoxPW1.Text.Equals(m_PW1) || (m_ValidCode.Length > 0 && m_ValidCode.Equals(textBoxPW1.Text.ToUpper())))
				this.DialogResult = DialogResult.Yes;
			else
			{
				MessageBox.Show("Access denied!", "Security");
				// Set here, not on Load: under Mono a modal form closes once its DialogResult is set.
				this.DialogResult = DialogResult.No;
			}
		}

		#region User Interface
		private void button1_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void textBoxPW1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				// Marking the key handled keeps the text box from also processing the Enter
				// character.
				e.Handled = true;
				Close();
			}
		}

		private void FormPasswordRequest_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.TestPW();
			inpSIP.Enabled = false;
		}
		#endregion

		private void buttonChallangeResponse_Click(object sender, System.EventArgs e)
		{
			this.buttonChallangeResponse.Visible = false;
			DateTime now = DateTime.Now;
			string strHashCode = String.Format("{0:X8}", now.ToLongTimeString().GetHashCode());
			// Example: a hash of -1 formats as FFFFFFFF and parses back to 4294967295, so
			// lHashCode is never negative.
			long lHashCode = Convert.ToInt64(strHashCode, 16);
			AnyRadix ar = new AnyRadix();
			string sRadix = "Ra36";
			string sFormat = String.Format("{{0:{0}}}", sRadix);
			try
			{
				m_ValidCode = String.Format(ar, sFormat, lHashCode).ToUpper();
			}
			catch
			{
				m_ValidCode = "";
			}
			textBoxPWHint.Text = "Please call support with the following code: " + strHashCode;
		}
	}
}
