/*
 * Shows a dialog that builds label text in a rich text box, lets the user restyle it and prints
 * it. The text is the sensor's serial number, a caller-supplied description, the current time and,
 * optionally, the sensor's readable configuration values. The constructor loads the registry
 * settings, attaches the print document handlers, fills the font list and calls SetupText.
 * Printing repeats BeginPrint, then PrintPage until all the text is used, then EndPrint. The
 * offset m_nFirstChar carries the position from page to page. PrintLabel runs page setup and a
 * preview, and the Print button goes through a print dialog.
 */
using System;
using BriroMexPort;
using BriroMex;
using BralaVex;
using CytaVel;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Drawing.Printing;
using System.Drawing.Text;

namespace TrayProgrammer.Forms
{
	internal class FormPrintConfiguration : Form
	{
        private const string cBTNFONT = "Tahoma";

        /// <summary>
        /// SetupText dereferences this port's Sensor, so it must be set with a sensor before
        /// SetupText first runs in the constructor.
        /// </summary>
        private SensorPort m_sensorPort;
        private string     m_description;
        private Font       m_RT_Font = new Font(cBTNFONT, 10.0f, FontStyle.Regular);

        private RegistrySettings m_RegSettings = new RegistrySettings();
        /// <summary>
        /// Read once from the registry and compared against each configuration item's Access level.
        /// </summary>
        private int m_UserAccessLevel;
        /// <summary>
        /// Character offset where the next printed page starts; BeginPrint resets it and PrintPage
        /// advances it.
        /// </summary>
        private int m_nFirstChar;

        private ClassSource.RichTextBoxEX richTextBox1;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.Button buttonPrint;
        private System.Windows.Forms.Button buttonDone;
        private System.Windows.Forms.ComboBox comboBoxFont;
        private System.Windows.Forms.Button buttonBold;
        private System.Windows.Forms.ComboBox comboBoxSize;
        private System.Windows.Forms.Button buttonItallics;
        private System.Windows.Forms.Button buttonUnderline;
        private System.Windows.Forms.CheckBox checkBoxIncSensorData;
        private System.ComponentModel.Container components = null;

        PrintDocument     printDoc = new PrintDocument();
        /// <summary>
        /// Holds page settings from one print to the next; only PageSetup replaces it, and only
        /// when its dialog returns OK.
        /// </summary>
        PageSettings      pgSettings = new PageSettings();
        PrinterSettings   prtSettings = new PrinterSettings();
        									
        public FormPrintConfiguration(SensorPort sensorPort, string description)
		{
			InitializeComponent();

			// Initialize load the registry settings ...
			m_RegSettings.LoadSettings();
			m_UserAccessLevel = m_RegSettings.UserAccessLevel;

			// Initialize the sensor port...
			m_sensorPort = sensorPort;
			m_description = description;

			// These handlers must be attached before any preview or print, because paging depends
			// on BeginPrint resetting the offset.
			printDoc.QueryPageSettings += new QueryPageSettingsEventHandler(this.printDoc_QueryPageSettings);
			printDoc.BeginPrint += new PrintEventHandler(this.printDoc_BeginPrint);
			printDoc.PrintPage += new PrintPageEventHandler(this.printDoc_PrintPage);
			printDoc.EndPrint += new PrintEventHandler(this.printDoc_EndPrint);

			// Get a list of all the installed fonts...
			// Create a new installed font collection...
			InstalledFontCollection	fontCollection = new InstalledFontCollection();

			// Get an array of families associated with the fonts...
			FontFamily[]	fontFamilies = fontCollection.Families;

			for (int i=0, iCount=fontFamilies.Length; i<iCount; ++i)
			{
				comboBoxFont.Items.Add(fontFamilies[i].Name);
				fontFamilies[i].GetEmHeight(FontStyle.Regular);
			}

			// Set the defalt font ...
			int nFontIndex = comboBoxFont.FindString("Arial");
			if (nFontIndex >= 0)
			{
				comboBoxFont.SelectedIndex = nFontIndex;
			}
	
			// Index 2 is "10" in the size list; setting it also raises the font handler, so
			// m_RT_Font is rebuilt at that size before SetupText.
			comboBoxSize.SelectedIndex = 2;
			
			SetupText();

			this.helpProvider1.HelpNamespace = m_RegSettings.InstallDir + "TrayProgrammer.chm";
		}

		// Build the text for the printed page ...
		private string SensorConfigData(SensorMap sensormap)
		{
			StringBuilder sensorData = new StringBuilder();

			// determine if we have a TMIS sensor ...
			string m18 = sensormap.RawValue(EMemoryID.PRGMATRIX18);
			// An empty value counts as false; any other value goes through Convert.ToBoolean,
			// which accepts only "True" or "False" in any letter case.
			bool isTMICX = (m18.Length > 0) ? Convert.ToBoolean(m18) : false;

			// Loop thru all the sensor ID's ...
			foreach(ConfigItem item in sensormap.ConfigList)
			{
				// Limit this to what the user can see ...
				if (m_UserAccessLevel >= item.Access && sensormap.ReadWrite(item.MemoryId, EReadWrite.READ))
				{
					bool showUser = false;

					// On a non-TMI sensor, hide the channel 2 items unless the user is an engineer ...
					if (isTMICX || (m_UserAccessLevel >= (int)EAccessLevel.ENGINEER))
					{
						showUser = true;
					}
					else if (-1 == item.Description.IndexOf("Channel 2"))
					{
						showUser = true;
					}

					// Append to the text ...
					if (showUser)
					{
						string valueText = String.Format("{0} : {1}",item.Description , sensormap.Value(item.MemoryId));
						// Each shown item becomes one "Description : value" line.
						sensorData.AppendFormat("{0}\n", valueText);
					}
				}
			}

			return sensorData.ToString();
		}

		// Put up the text ...
		private void SetupText()
		{
			richTextBox1.Font = m_RT_Font;
			richTextBox1.Clear();
			// After Clear, each SelectedText assignment inserts at the caret, so these lines
			// append in order.
			richTextBox1.SelectedText = ("S" + m_sensorPort.Sensor.SerialNumber + "\n");
			richTextBox1.SelectedText = (m_description + "\n");
			richTextBox1.SelectedText = (DateTime.Now.ToString() + "\n");

			// The designer leaves this box unchecked, so the first text holds only the three
			// header lines.
			if (checkBoxIncSensorData.Checked)
			{
				richTextBox1.SelectedText = SensorConfigData(m_sensorPort.Sensor.SensorMap);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.richTextBox1 = new TrayProgrammer.ClassSource.RichTextBoxEX();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.buttonDone = new System.Windows.Forms.Button();
            this.comboBoxFont = new System.Windows.Forms.ComboBox();
            this.buttonBold = new System.Windows.Forms.Button();
            this.comboBoxSize = new System.Windows.Forms.ComboBox();
            this.buttonItallics = new System.Windows.Forms.Button();
            this.buttonUnderline = new System.Windows.Forms.Button();
            this.checkBoxIncSensorData = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.richTextBox1.Font = new System.Drawing.Font(FormPrintConfiguration.cBTNFONT, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.richTextBox1.Location = new System.Drawing.Point(13, 32);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(386, 226);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            // 
            // buttonPrint
            // 
            this.buttonPrint.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonPrint.Font = new System.Drawing.Font(FormPrintConfiguration.cBTNFONT, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.buttonPrint.Location = new System.Drawing.Point(117, 282);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.TabIndex = 1;
            this.buttonPrint.Text = "&Print";
            this.buttonPrint.Click += new System.EventHandler(this.filePrintMenuItem_Click);
            // 
            // buttonDone
            // 
            this.buttonDone.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonDone.Font = new System.Drawing.Font(FormPrintConfiguration.cBTNFONT, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.buttonDone.Location = new System.Drawing.Point(221, 282);
            this.buttonDone.Name = "buttonDone";
            this.buttonDone.TabIndex = 2;
            this.buttonDone.Text = "&Cancel";
            this.buttonDone.Click += new System.EventHandler(this.buttonDone_Click);
            // 
            // comboBoxFont
            // 
            this.comboBoxFont.Font = new System.Drawing.Font(FormPrintConfiguration.cBTNFONT, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.comboBoxFont.Location = new System.Drawing.Point(24, 0);
            this.comboBoxFont.Name = "comboBoxFont";
            this.comboBoxFont.TabIndex = 3;
            this.comboBoxFont.SelectedIndexChanged += new System.EventHandler(this.comboBoxFont_SelectedIndexChanged);
            // 
            // buttonBold
            // 
            this.buttonBold.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBold.Font = new System.Drawing.Font(FormPrintConfiguration.cBTNFONT, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.buttonBold.Location = new System.Drawing.Point(200, 0);
            this.buttonBold.Name = "buttonBold";
            this.buttonBold.Size = new System.Drawing.Size(24, 24);
            this.buttonBold.TabIndex = 4;
            this.buttonBold.Text = "B";
            this.buttonBold.Click += new System.EventHandler(this.buttonBold_Click);
            // 
            // comboBoxSize
            // 
            this.comboBoxSize.Font = new System.Drawing.Font(FormPrintConfiguration.cBTNFONT, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.comboBoxSize.Items.AddRange(new object[] {
                                                              "8",
                                                              "9",
                                                              "10",
                                                              "11",
                                                              "12",
                                                              "14",
                                                              "16",
                                                              "18",
                                                              "20",
                                                              "22",
                                                              "26",
                                                              "28",
                                                              "48",
                                                              "72"});
            this.comboBoxSize.Location = new System.Drawing.Point(152, 0);
            this.comboBoxSize.Name = "comboBoxSize";
            this.comboBoxSize.Size = new System.Drawing.Size(40, 21);
            this.comboBoxSize.TabIndex = 5;
            this.comboBoxSize.SelectedIndexChanged += new System.EventHandler(this.comboBoxFont_SelectedIndexChanged);
            // 
            // buttonItallics
            // 
            this.buttonItallics.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonItallics.Font = new System.Drawing.Font(FormPrintConfiguration.cBTNFONT, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.buttonItallics.Location = new System.Drawing.Point(224, 0);
            this.buttonItallics.Name = "buttonItallics";
            this.buttonItallics.Size = new System.Drawing.Size(24, 24);
            this.buttonItallics.TabIndex = 6;
            this.buttonItallics.Text = "I";
            this.buttonItallics.Click += new System.EventHandler(this.buttonItallics_Click);
            // 
            // buttonUnderline
            // 
            this.buttonUnderline.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonUnderline.Font = new System.Drawing.Font(FormPrintConfiguration.cBTNFONT, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.buttonUnderline.Location = new System.Drawing.Point(248, 0);
            this.buttonUnderline.Name = "buttonUnderline";
            this.buttonUnderline.Size = new System.Drawing.Size(24, 24);
            this.buttonUnderline.TabIndex = 7;
            this.buttonUnderline.Text = "U";
            this.buttonUnderline.Click += new System.EventHandler(this.buttonUnderline_Click);
            // 
            // checkBoxIncSensorData
            // 
            this.checkBoxIncSensorData.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.checkBoxIncSensorData.Location = new System.Drawing.Point(142, 259);
            this.checkBoxIncSensorData.Name = "checkBoxIncSensorData";
            this.checkBoxIncSensorData.Size = new System.Drawing.Size(128, 24);
            this.checkBoxIncSensorData.TabIndex = 8;
            this.checkBoxIncSensorData.Text = "Include Sensor Data";
            this.checkBoxIncSensorData.CheckedChanged += new System.EventHandler(this.checkBoxIncSensorData_CheckedChanged);
            // 
            // FormPrintConfiguration
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(412, 308);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.buttonUnderline,
                                                                          this.buttonItallics,
                                                                          this.comboBoxSize,
                                                                          this.buttonBold,
                                                                          this.comboBoxFont,
                                                                          this.buttonDone,
                                                                          this.buttonPrint,
                                                                          this.richTextBox1,
                                                                          this.checkBoxIncSensorData});
            this.Font = new System.Drawing.Font(FormPrintConfiguration.cBTNFONT, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(278, 206);
            this.Name = "FormPrintConfiguration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Print Label";
            this.Resize += new System.EventHandler(this.FormPrintConfiguration_Resize);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// The Print button uses the stored page settings, but the printer comes from the print
		/// dialog rather than prtSettings.
		/// </summary>
		private void filePrintMenuItem_Click(object sender, System.EventArgs e)
		{
			printDoc.DefaultPageSettings = pgSettings;

			// Open the print dialog ...
			PrintDialog printDialog = new PrintDialog();
		    printDialog.Document = printDoc;
		    if(printDialog.ShowDialog() == DialogResult.OK) 
			{
				printDoc.Print();
		    }
		}

		private void filePrintPreviewMenuItem_Click(object sender, System.EventArgs e)
		{
			// Open the print preview dialog ...
			PrintPreviewDialog printPreviewDialog = new PrintPreviewDialog();
			printPreviewDialog.Document = printDoc;
			printPreviewDialog.ShowDialog();
		}

		private void buttonDone_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void printDoc_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			// Start printing from the first character.

			m_nFirstChar = 0;
		}		

		private void printDoc_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			// FormatRange's return becomes the next start. For example, with 1200 characters and
			// 700 fitting on page one, the offset is 700, so another page follows; the second call
			// reaches 1200 and printing stops.
			m_nFirstChar = richTextBox1.FormatRange(false, e, m_nFirstChar, richTextBox1.TextLength);

			// Check for more pages
			if (m_nFirstChar < richTextBox1.TextLength)
			{
				e.HasMorePages = true;
			}
			else
			{
				e.HasMorePages = false;
			}
		}

		private void printDoc_EndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			richTextBox1.FormatRangeDone();
		}

		private void printDoc_QueryPageSettings(object sender, QueryPageSettingsEventArgs e)
		{
			// Only the top and left margins are set to zero before each page; right and bottom
			// stay as configured.
			e.PageSettings.Margins.Top = 0;
			e.PageSettings.Margins.Left = 0;
		}

		// Word process button highlighting ...
		private void buttonBold_Click(object sender, System.EventArgs e)
		{
			Font tmpFont = null;

			// The button's own font being bold marks the style as on; each click toggles it
			// between 10-point regular and bold, then rebuilds the text font.
			if (buttonBold.Font.Bold)
			{
				tmpFont = new Font(FormPrintConfiguration.cBTNFONT,10, FontStyle.Regular);
			}
			else
			{
				tmpFont = new Font(FormPrintConfiguration.cBTNFONT,10, FontStyle.Bold);
			}

			buttonBold.Font = tmpFont;

			comboBoxFont_SelectedIndexChanged(sender, e);
		}

		private void buttonItallics_Click(object sender, System.EventArgs e)
		{
			Font tmpFont = null;

			// The italic button also uses bold on its own face as its on/off flag; the font
			// handler reads it as Italic.
			if (buttonItallics.Font.Bold)
			{
				tmpFont = new Font(FormPrintConfiguration.cBTNFONT,10, FontStyle.Regular);
			}
			else
			{
				tmpFont = new Font(FormPrintConfiguration.cBTNFONT,10, FontStyle.Bold);
			}

			buttonItallics.Font= tmpFont;

			comboBoxFont_SelectedIndexChanged(sender, e);
		}

		private void buttonUnderline_Click(object sender, System.EventArgs e)
		{
			Font tmpFont = null;

			// Likewise, a bold face on this button means Underline is on.
			if (buttonUnderline.Font.Bold)
			{
				tmpFont = new Font(FormPrintConfiguration.cBTNFONT,10, FontStyle.Regular);
			}
			else
			{
				tmpFont = new Font(FormPrintConfiguration.cBTNFONT,10, FontStyle.Bold);
			}

			buttonUnderline.Font= tmpFont;

			comboBoxFont_SelectedIndexChanged(sender, e);
		}

		/// <summary>
		/// Shared by the font list, the size list and all three style buttons. With nothing
		/// selected it falls back to Arial, 10 point, regular.
		/// </summary>
		private void comboBoxFont_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Set the keyboard font properities ...
			int nId = 0;
			int nSize = 10;
			string fontName = "Arial";
			FontStyle fontStyle = FontStyle.Regular;

			// Get the font name ...
			nId = comboBoxFont.SelectedIndex;
			if(nId >= 0)
			{
				fontName = comboBoxFont.Items[nId].ToString();
			}

			// Get the font size ...
			nId = comboBoxSize.SelectedIndex;
			if(nId >= 0)
			{
				nSize = Convert.ToInt32(comboBoxSize.Items[nId].ToString());
			}

			if (buttonItallics.Font.Bold)	fontStyle |= FontStyle.Italic;
			if (buttonBold.Font.Bold)		fontStyle |= FontStyle.Bold;
			if (buttonUnderline.Font.Bold)  fontStyle |= FontStyle.Underline;

			try
			{
				// Font throws ArgumentException when the family cannot be built with these
				// settings; the early return keeps the previous font and selection.
				m_RT_Font = new Font(fontName,(float)nSize,fontStyle);
			}
			catch (ArgumentException)
			{
				return;
			}
		    // Only the current selection is restyled; the whole text takes m_RT_Font again when
		    // SetupText rebuilds it.
		    richTextBox1.SelectionFont = m_RT_Font;
		}

		private void checkBoxIncSensorData_CheckedChanged(object sender, System.EventArgs e)
		{
			SetupText();
		}

		private void FormPrintConfiguration_Resize(object sender, System.EventArgs e)
		{
			// For a 412-wide form, half is 206, and the 128-wide checkbox gets Left 142.
			int	nWidthHalf     = this.Width / 2;
			
			checkBoxIncSensorData.Left = nWidthHalf - (checkBoxIncSensorData.Width / 2);

			// The two buttons move as a pair: with Print at 117 and Done at 221, each 75 wide, the
			// gap is 29 and the span is 179. Print then lands at 206 - 89 = 117.
			int nButtonGap = buttonDone.Left - buttonPrint.Right;
			int nButtonWidth = buttonDone.Right - buttonPrint.Left;

			int nButtonWidthHalf = nButtonWidth / 2;

			buttonPrint.Left = nWidthHalf - nButtonWidthHalf;
			buttonDone.Left  = buttonPrint.Right + nButtonGap;
		}

		private bool PageSetup() 
		{
			// Set the printer that we will print the labels on ...
			if (m_RegSettings.PrinterLabels.Length > 0)
			{
				prtSettings.PrinterName = m_RegSettings.PrinterLabels;
			}

			PageSetupDialog setupDialog = new PageSetupDialog();
			setupDialog.PageSettings = pgSettings;
			setupDialog.PrinterSettings = prtSettings;
			setupDialog.AllowOrientation = true;
		    setupDialog.AllowMargins = true;
             
			DialogResult results = setupDialog.ShowDialog();
			if (results == DialogResult.OK)
			{
				pgSettings   = setupDialog.PageSettings;
			}

			// Returns true only when the dialog returns OK; a cancel leaves pgSettings unchanged.
			return (results == DialogResult.OK);
		}

		/// <summary>
		/// A cancelled page setup ends the call. The preview runs the same print events, which is
		/// why BeginPrint must reset the offset before a real print.
		/// </summary>
		public void PrintLabel() 
		{
			// do a local page setup ...
			if (PageSetup())
			{
				printDoc.PrinterSettings = prtSettings;
				printDoc.DefaultPageSettings = pgSettings;

				PrintPreviewDialog printPreviewDialog = new PrintPreviewDialog();
				printPreviewDialog.Document = printDoc;
			
				DialogResult results = printPreviewDialog.ShowDialog();
				if (results == DialogResult.OK)
				{
					// print out the sensor ...
					printDoc.Print();
				}
			}
		}

	}
}
