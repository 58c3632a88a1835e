/*
 * Loads sensor configuration and cross-reference data from two OLE DB connections when the control
 * opens, and offers actions over the loaded sensor configuration dataset. One action hashes each
 * system record's EEPROM data, package size and voltage type with CRC32 and writes the
 * configuration names that share a hash, plus fill statistics, to a text file. Another refills the
 * dataset and writes it out as XML and a schema. The RowUpdated handlers advance the shared
 * progress bar and pump messages so the form stays responsive during adapter updates. SetModelType
 * and MaxRange map a diameter and shielding flag to a model and its range.
 */
#define TRACE

using System;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

using System.Data.OleDb;
using BralaVex;
using CytaVel;
using TrayProgrammer.ClassSource;

namespace TrayProgrammer.Controls
{
	internal partial class UCCrossRefImport : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// setup database information and open it
		/// </summary>
		private void UCCrossRefImport_Load(object sender, System.EventArgs e)
		{
			string		dbPath = m_RegSettings.DBPath;
			// Two quote characters, so the template receives Password="" for the Admin user.
			string		password = "\"\"";
			string		dbPassward = "<db-password>";
			// Quoted so a path with spaces survives parsing; InstallDir is concatenated directly,
			// so it must end with a path separator.
			string		dbSystem = "\"" + m_RegSettings.InstallDir + "MySystem.mdw\"";

			string		connect = "Provider=Microsoft.Jet.OLEDB.4.0;" +
				"Password={0};" +
				"User ID=Admin;" +
				"Data Source={1};" + 
				"Mode=Share Deny None;" + 
				"Extended Properties=\"\";" + 
				"Jet OLEDB:System database={2};" + 
				"Jet OLEDB:Registry Path=\"\";" + 
				"Jet OLEDB:Database Password=\"{3}\";" + 
				"Jet OLEDB:Engine Type=4;" + 
				"Jet OLEDB:Database Locking Mode=0;" + 
				"Jet OLEDB:Global Partial Bulk Ops=2;" + 
				"Jet OLEDB:Global Bulk Transactions=1;" + 
				"Jet OLEDB:New Database Password=\"\";" + 
				"Jet OLEDB:Create System Database=False;" + 
				"Jet OLEDB:Encrypt Database=False;" + 
				"Jet OLEDB:Don't Copy Locale on Compact=False;" + 
				"Jet OLEDB:Compact Without Replica Repair=False;" + 
				"Jet OLEDB:SFP=False";
			// Placeholders map in order: {0} user password, {1} data source, {2} system database,
			// {3} database password, which the template already wraps in quotes.
			string connection = string.Format (connect, password, dbPath, dbSystem, dbPassward);

			try
			{
				// All four commands must share this connection before it opens.
				oleDbConnectionTrayProgrammer.ConnectionString	= connection;
				oleDbSelectCommand2.Connection					= oleDbConnectionTrayProgrammer;
				oleDbInsertCommand2.Connection					= oleDbConnectionTrayProgrammer;
				oleDbDeleteCommand2.Connection					= oleDbConnectionTrayProgrammer;
				oleDbUpdateCommand2.Connection					= oleDbConnectionTrayProgrammer;
				oleDbConnectionTrayProgrammer.Open ();
				// Fill returns the number of rows added, which is shown as the record count.
				int i = oleDbDataAdapterTrayProgrammer.Fill(dsSensorConfigurations1);
				this.textBoxTPRecordCount.Text	= i.ToString();
				this.oleDbDataAdapterTrayProgrammer.AcceptChangesDuringFill = true;

				oleDbConnectionCrossRef.Open();
				i = oleDbDataAdapterCrossRef.Fill(dsUCCrossReference1);
				this.textBoxRecordCount.Text	= i.ToString();
			}
			catch (OleDbException oe)
			{
				// With TRACE defined, a failed assert shows a dialog with the OLE DB message; if
				// the first connection fails, the cross-reference load is skipped.
				Trace.Assert (false, "error", oe.Message);
			}
		}

		/// <summary>
		/// Start or stop the update.
		/// </summary>
		private void buttonStartImport_Click(object sender, System.EventArgs e)
		{
			Button	button = (Button) sender;

			// A second click while busy only clears the flag and resets the label; it reaches here
			// while ImportData runs because the RowUpdated handlers call DoEvents.
			if (bIsBusy == true)
			{
				bIsBusy = false;
				button.Text = "Start Import";
				return;
			}
			
			bIsBusy = true;
			button.Text = "Stop Import";
			ImportData ();
			// Reset after ImportData returns, whether it finished or was stopped.
			bIsBusy = false;
			button.Text = "Start Import";				 		
		}

		/// <summary>
		/// update the status bar
		/// </summary>
		private void oleDbDataAdapterTC_RowUpdated(object sender, System.Data.OleDb.OleDbRowUpdatedEventArgs e)
		{
			progressBar1.Increment(1);
			// Processes pending messages so the progress bar repaints and button clicks are
			// handled between rows.
			Application.DoEvents ();
		}

		/// <summary>
		/// update the status bar
		/// </summary>
		private void oleDbDataAdapterCrossRef_RowUpdated(object sender, System.Data.OleDb.OleDbRowUpdatedEventArgs e)
		{
			progressBar1.Increment(1);
			Application.DoEvents ();
		}

		/// <summary>
		/// update the status bar
		/// </summary>
		private void oleDbDataAdapterTrayProgrammer_RowUpdated(object sender, System.Data.OleDb.OleDbRowUpdatedEventArgs e)
		{
			progressBar1.Increment(1);
			Application.DoEvents ();
		}

		/// <summary>
		/// Build the cross reference table.
		/// </summary>
		private void buttonBldXref_Click(object sender, System.EventArgs e)
		{
			CRC32	CRCinit	= new CRC32 ();


			Cursor.Current = Cursors.WaitCursor;

			progressBar1.Value = 0;
			// Every row advances the bar, including skipped non-system rows, so it ends at the
			// maximum.
			progressBar1.Maximum = dsSensorConfigurations1.TBL_SensorConfigurations.Rows.Count;

			SortedList	sortedList	= new SortedList ();
			decimal	a = new decimal(0);
			decimal b = new decimal(0);

			// for each system record, calc the checksum, then save to file.
			foreach (dsSensorConfigurations.TBL_SensorConfigurationsRow Row in dsSensorConfigurations1.TBL_SensorConfigurations)
			{
				progressBar1.Increment(1);
				if (!Row.SystemRecord)
					continue;

				// Seeded with all bits set and chained over three fields, so records with
				// identical values in all three get the same key.
				uint	crcValue = UInt32.MaxValue;
				CRCinit.CalcCrc32 (Row.EEprom_Data, ref crcValue);
				CRCinit.CalcCrc32 (Row.SensorPackageSize, ref crcValue);
				CRCinit.CalcCrc32 (Row.VoltType, ref crcValue);

				a++;
				// The field before the first comma is not counted: "x,1,,3" splits into four parts
				// and adds 2 to b.
				string[]	data = Row.SensorPackageSize.Split (new char[] {','});
				for (int i = 1; i < data.Length; i++)
				{
					if (data[i].Length > 0)
						b++;
				}

				if (!sortedList.ContainsKey (crcValue))
					sortedList.Add (crcValue, Row.ConfigurationName);
				else
				{
					// Names sharing a checksum are joined, e.g. "A" then "B" gives "A, B".
					string s = string.Format ("{0}, {1}", sortedList[crcValue], Row.ConfigurationName);
					sortedList[crcValue] = s;
				}
			}

			// Fixed path; any existing file is overwritten.
			using (StreamWriter sw = new StreamWriter (@"c:\CrossReference.txt"))
			{
				// Each system record allows four data points. For 10 records and 30 entries this
				// gives 30 / 40 * 100 = 75%. With no system records, a is zero and the percentage
				// is reported as 0.
				decimal percent = (a == 0) ? 0 : ((decimal)((b / (a * 4)) * 100));
				sw.WriteLine ("Package data fill statistics:");
				sw.WriteLine ("  data points entered: " + b);
				sw.WriteLine ("  out of a possible: " + (a * 4));
				sw.WriteLine ("  giving " + percent + "%");
				sw.WriteLine ("Sensor Cross reference data:");
				// SortedList orders by checksum, so groups appear in key order, not by name.
				for (int index = 0; index < sortedList.Count; index++)
				{
					sw.WriteLine ("* {0}", sortedList.GetByIndex (index));
				}				
			}
			
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Rebuild the xml file from the database.
		/// </summary>
		private void buttonGenXMLfile_Click(object sender, System.EventArgs e)
		{
			Button	button = (Button) sender;

			button.Enabled = false;
			// Refills into the existing dataset before export, so rows are merged with what is
			// already loaded.
			oleDbDataAdapterTrayProgrammer.Fill(dsSensorConfigurations1);

			string	xmlpath = @"c:\dataset.xml";
			StreamWriter	sw = new StreamWriter (xmlpath);
			dsSensorConfigurations1.WriteXml (sw);
			sw.Close ();

			xmlpath = @"c:\dataset.xsd";
			sw = new StreamWriter (xmlpath);
			dsSensorConfigurations1.WriteXmlSchema (sw);
			sw.Close ();

			button.Enabled = true;
		}

		/// <summary>
		/// Setup the enumerator for the sensor types
		/// </summary>
		private EModelType SetModelType (int nDiameter, bool nShielding)
		{
			// Any diameter other than 12, 18 or 30 triggers the assert and returns None.
			EModelType result = EModelType.None;
			switch (nDiameter)
			{
				case 12:
					if (nShielding == true)
						result = EModelType.e12S;
					else
						result = EModelType.e12US;
					break;

				case 18:
					if (nShielding == true)
						result = EModelType.e18S;
					else
						result = EModelType.e18US;
					break;

				case 30:
					if (nShielding == true)
						result = EModelType.e30S;
					else
						result = EModelType.e30US;
					break;

				default:
					Trace.Assert (false, "unhandled diameter(" + nDiameter + ")");
					break;
			}

			return (result);
		}

		/// <summary>
		/// Select the sensor maximum range.
		/// </summary>
		private int MaxRange (EModelType ModelType)
		{
			// None, or any unlisted model, yields a range of 0.
			int nRange = 0;

			switch (ModelType)
			{
				case EModelType.e12S:
					nRange= 500;
					break;

				case EModelType.e12US:
					nRange= 1000;
					break;

				case EModelType.e18S:
					nRange= 800;
					break;

				case EModelType.e18US:
					nRange= 1600;
					break;

				case EModelType.e30S:
					nRange= 1500;
					break;

				case EModelType.e30US:
					nRange= 2900;
					break;
			}

			return (nRange);
		}
	}
}
