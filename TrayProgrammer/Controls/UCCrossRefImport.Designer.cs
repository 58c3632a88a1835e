using System;
using System.Windows.Forms;

namespace TrayProgrammer.Controls
{
	/// <summary>
	/// Designer part of UCCrossRefImport: reads the cross reference catalogue (ObbevexCrossReference)
	/// and writes the configurations it gives into TBL_SensorConfigurations.
	/// </summary>
	internal partial class UCCrossRefImport
	{
		private CytaVel.RegistrySettings m_RegSettings = new CytaVel.RegistrySettings();
		private System.Data.OleDb.OleDbConnection oleDbConnectionCrossRef;
		private System.Data.OleDb.OleDbConnection oleDbConnectionTrayProgrammer;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand1;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand1;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand2;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand2;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand2;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand2;
		private System.Windows.Forms.TextBox textBoxRecordCount;
		private System.Windows.Forms.Label labelRecordCount;
		private System.Windows.Forms.Label labelTPRecordCount;
		private System.Windows.Forms.Button buttonStartImport;
		private System.Windows.Forms.Button buttonBldXref;
		private System.Windows.Forms.Button buttonGenXMLfile;

		public UCCrossRefImport()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.oleDbConnectionCrossRef = new System.Data.OleDb.OleDbConnection();
			this.oleDbConnectionTrayProgrammer = new System.Data.OleDb.OleDbConnection();
			this.oleDbSelectCommand1 = new System.Data.OleDb.OleDbCommand();
			this.oleDbUpdateCommand1 = new System.Data.OleDb.OleDbCommand();
			this.oleDbSelectCommand2 = new System.Data.OleDb.OleDbCommand();
			this.oleDbInsertCommand2 = new System.Data.OleDb.OleDbCommand();
			this.oleDbUpdateCommand2 = new System.Data.OleDb.OleDbCommand();
			this.oleDbDeleteCommand2 = new System.Data.OleDb.OleDbCommand();
			this.oleDbDataAdapterCrossRef = new System.Data.OleDb.OleDbDataAdapter();
			this.oleDbDataAdapterTrayProgrammer = new System.Data.OleDb.OleDbDataAdapter();
			this.dsUCCrossReference1 = new TrayProgrammer.dsUCCrossReference();
			this.dsSensorConfigurations1 = new TrayProgrammer.dsSensorConfigurations();
			this.labelRecordCount = new System.Windows.Forms.Label();
			this.textBoxRecordCount = new System.Windows.Forms.TextBox();
			this.labelTPRecordCount = new System.Windows.Forms.Label();
			this.textBoxTPRecordCount = new System.Windows.Forms.TextBox();
			this.checkBoxIncludeDiameterDifferences = new System.Windows.Forms.CheckBox();
			this.buttonStartImport = new System.Windows.Forms.Button();
			this.buttonBldXref = new System.Windows.Forms.Button();
			this.buttonGenXMLfile = new System.Windows.Forms.Button();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.labelStatus = new System.Windows.Forms.Label();
			this.labelExceptions = new System.Windows.Forms.Label();
			this.labelRejections = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dsUCCrossReference1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsSensorConfigurations1)).BeginInit();
			this.SuspendLayout();
			// 
			// oleDbConnectionCrossRef
			// 
			this.oleDbConnectionCrossRef.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=CrossReference.mdb;Mode=Share Deny None";
			// 
			// oleDbSelectCommand1
			// 
			this.oleDbSelectCommand1.CommandText = "SELECT * FROM ObbevexCrossReference";
			this.oleDbSelectCommand1.Connection = this.oleDbConnectionCrossRef;
			// 
			// oleDbUpdateCommand1
			// 
			this.oleDbUpdateCommand1.CommandText = "UPDATE ObbevexCrossReference SET Rejected = ?, Exceptions = ? WHERE (Model_Number = ?)";
			this.oleDbUpdateCommand1.Connection = this.oleDbConnectionCrossRef;
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Rejected", System.Data.OleDb.OleDbType.Boolean, 2, "Rejected"));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Exceptions", System.Data.OleDb.OleDbType.Boolean, 2, "Exceptions"));
			this.oleDbUpdateCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_Model_Number", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Model_Number", System.Data.DataRowVersion.Original, null));
			// 
			// oleDbDataAdapterCrossRef
			// 
			this.oleDbDataAdapterCrossRef.SelectCommand = this.oleDbSelectCommand1;
			this.oleDbDataAdapterCrossRef.UpdateCommand = this.oleDbUpdateCommand1;
			this.oleDbDataAdapterCrossRef.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
				new System.Data.Common.DataTableMapping("Table", "ObbevexCrossReference")});
			this.oleDbDataAdapterCrossRef.RowUpdated += new System.Data.OleDb.OleDbRowUpdatedEventHandler(this.oleDbDataAdapterCrossRef_RowUpdated);
			// 
			// oleDbSelectCommand2
			// 
			this.oleDbSelectCommand2.CommandText = "SELECT * FROM TBL_SensorConfigurations";
			// 
			// oleDbInsertCommand2
			// 
			this.oleDbInsertCommand2.CommandText = "INSERT INTO TBL_SensorConfigurations (ConfigurationName, EEprom_Data, PickListName, SystemRecord, VoltType, DateSaved, UserComment1, UserComment2, UserComment3, Author, ProgrammedBy, SensorPackageSize, SensorPackageMaterials, CloneWarningNote) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
			this.oleDbInsertCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("ConfigurationName", System.Data.OleDb.OleDbType.VarWChar, 50, "ConfigurationName"));
			this.oleDbInsertCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("EEprom_Data", System.Data.OleDb.OleDbType.VarBinary, 0, "EEprom_Data"));
			this.oleDbInsertCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("PickListName", System.Data.OleDb.OleDbType.VarWChar, 20, "PickListName"));
			this.oleDbInsertCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("SystemRecord", System.Data.OleDb.OleDbType.Boolean, 2, "SystemRecord"));
			this.oleDbInsertCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("VoltType", System.Data.OleDb.OleDbType.VarWChar, 50, "VoltType"));
			this.oleDbInsertCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("DateSaved", System.Data.OleDb.OleDbType.DBDate, 0, "DateSaved"));
			this.oleDbInsertCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("UserComment1", System.Data.OleDb.OleDbType.VarWChar, 50, "UserComment1"));
			this.oleDbInsertCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("UserComment2", System.Data.OleDb.OleDbType.VarWChar, 50, "UserComment2"));
			this.oleDbInsertCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("UserComment3", System.Data.OleDb.OleDbType.VarWChar, 50, "UserComment3"));
			this.oleDbInsertCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Author", System.Data.OleDb.OleDbType.VarWChar, 50, "Author"));
			this.oleDbInsertCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("ProgrammedBy", System.Data.OleDb.OleDbType.VarWChar, 50, "ProgrammedBy"));
			this.oleDbInsertCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("SensorPackageSize", System.Data.OleDb.OleDbType.VarWChar, 50, "SensorPackageSize"));
			this.oleDbInsertCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("SensorPackageMaterials", System.Data.OleDb.OleDbType.VarWChar, 50, "SensorPackageMaterials"));
			this.oleDbInsertCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("CloneWarningNote", System.Data.OleDb.OleDbType.VarWChar, 50, "CloneWarningNote"));
			// 
			// oleDbUpdateCommand2
			// 
			this.oleDbUpdateCommand2.CommandText = "UPDATE TBL_SensorConfigurations SET ConfigurationName = ?, EEprom_Data = ?, PickListName = ?, SystemRecord = ?, VoltType = ?, DateSaved = ?, UserComment1 = ?, UserComment2 = ?, UserComment3 = ?, Author = ?, ProgrammedBy = ?, SensorPackageSize = ?, SensorPackageMaterials = ?, CloneWarningNote = ? WHERE (ConfigurationName = ?)";
			this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("ConfigurationName", System.Data.OleDb.OleDbType.VarWChar, 50, "ConfigurationName"));
			this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("EEprom_Data", System.Data.OleDb.OleDbType.VarBinary, 0, "EEprom_Data"));
			this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("PickListName", System.Data.OleDb.OleDbType.VarWChar, 20, "PickListName"));
			this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("SystemRecord", System.Data.OleDb.OleDbType.Boolean, 2, "SystemRecord"));
			this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("VoltType", System.Data.OleDb.OleDbType.VarWChar, 50, "VoltType"));
			this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("DateSaved", System.Data.OleDb.OleDbType.DBDate, 0, "DateSaved"));
			this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("UserComment1", System.Data.OleDb.OleDbType.VarWChar, 50, "UserComment1"));
			this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("UserComment2", System.Data.OleDb.OleDbType.VarWChar, 50, "UserComment2"));
			this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("UserComment3", System.Data.OleDb.OleDbType.VarWChar, 50, "UserComment3"));
			this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Author", System.Data.OleDb.OleDbType.VarWChar, 50, "Author"));
			this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("ProgrammedBy", System.Data.OleDb.OleDbType.VarWChar, 50, "ProgrammedBy"));
			this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("SensorPackageSize", System.Data.OleDb.OleDbType.VarWChar, 50, "SensorPackageSize"));
			this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("SensorPackageMaterials", System.Data.OleDb.OleDbType.VarWChar, 50, "SensorPackageMaterials"));
			this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("CloneWarningNote", System.Data.OleDb.OleDbType.VarWChar, 50, "CloneWarningNote"));
			this.oleDbUpdateCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_ConfigurationName", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ConfigurationName", System.Data.DataRowVersion.Original, null));
			// 
			// oleDbDeleteCommand2
			// 
			this.oleDbDeleteCommand2.CommandText = "DELETE FROM TBL_SensorConfigurations WHERE (ConfigurationName = ?)";
			this.oleDbDeleteCommand2.Parameters.Add(new System.Data.OleDb.OleDbParameter("Original_ConfigurationName", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ConfigurationName", System.Data.DataRowVersion.Original, null));
			// 
			// oleDbDataAdapterTrayProgrammer
			// 
			this.oleDbDataAdapterTrayProgrammer.SelectCommand = this.oleDbSelectCommand2;
			this.oleDbDataAdapterTrayProgrammer.InsertCommand = this.oleDbInsertCommand2;
			this.oleDbDataAdapterTrayProgrammer.UpdateCommand = this.oleDbUpdateCommand2;
			this.oleDbDataAdapterTrayProgrammer.DeleteCommand = this.oleDbDeleteCommand2;
			this.oleDbDataAdapterTrayProgrammer.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
				new System.Data.Common.DataTableMapping("Table", "TBL_SensorConfigurations")});
			this.oleDbDataAdapterTrayProgrammer.RowUpdated += new System.Data.OleDb.OleDbRowUpdatedEventHandler(this.oleDbDataAdapterTrayProgrammer_RowUpdated);
			// 
			// dsUCCrossReference1
			// 
			this.dsUCCrossReference1.DataSetName = "dsUCCrossReference";
			this.dsUCCrossReference1.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// dsSensorConfigurations1
			// 
			this.dsSensorConfigurations1.DataSetName = "dsSensorConfigurations";
			this.dsSensorConfigurations1.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// labelRecordCount
			// 
			this.labelRecordCount.Location = new System.Drawing.Point(16, 20);
			this.labelRecordCount.Name = "labelRecordCount";
			this.labelRecordCount.Size = new System.Drawing.Size(168, 20);
			this.labelRecordCount.Text = "Cross reference records:";
			// 
			// textBoxRecordCount
			// 
			this.textBoxRecordCount.Location = new System.Drawing.Point(184, 16);
			this.textBoxRecordCount.Name = "textBoxRecordCount";
			this.textBoxRecordCount.ReadOnly = true;
			this.textBoxRecordCount.Size = new System.Drawing.Size(80, 21);
			this.textBoxRecordCount.TabStop = false;
			// 
			// labelTPRecordCount
			// 
			this.labelTPRecordCount.Location = new System.Drawing.Point(16, 44);
			this.labelTPRecordCount.Name = "labelTPRecordCount";
			this.labelTPRecordCount.Size = new System.Drawing.Size(168, 28);
			this.labelTPRecordCount.Text = "Configuration records:";
			// 
			// textBoxTPRecordCount
			// 
			this.textBoxTPRecordCount.Location = new System.Drawing.Point(184, 44);
			this.textBoxTPRecordCount.Name = "textBoxTPRecordCount";
			this.textBoxTPRecordCount.ReadOnly = true;
			this.textBoxTPRecordCount.Size = new System.Drawing.Size(80, 21);
			this.textBoxTPRecordCount.TabStop = false;
			// 
			// checkBoxIncludeDiameterDifferences
			// 
			this.checkBoxIncludeDiameterDifferences.Location = new System.Drawing.Point(16, 76);
			this.checkBoxIncludeDiameterDifferences.Name = "checkBoxIncludeDiameterDifferences";
			this.checkBoxIncludeDiameterDifferences.Size = new System.Drawing.Size(248, 20);
			this.checkBoxIncludeDiameterDifferences.TabIndex = 0;
			this.checkBoxIncludeDiameterDifferences.Text = "Include diameter differences";
			// 
			// buttonStartImport
			// 
			this.buttonStartImport.Location = new System.Drawing.Point(16, 104);
			this.buttonStartImport.Name = "buttonStartImport";
			this.buttonStartImport.Size = new System.Drawing.Size(100, 24);
			this.buttonStartImport.TabIndex = 1;
			this.buttonStartImport.Text = "Start Import";
			this.buttonStartImport.Click += new System.EventHandler(this.buttonStartImport_Click);
			// 
			// buttonBldXref
			// 
			this.buttonBldXref.Location = new System.Drawing.Point(124, 104);
			this.buttonBldXref.Name = "buttonBldXref";
			this.buttonBldXref.Size = new System.Drawing.Size(100, 24);
			this.buttonBldXref.TabIndex = 2;
			this.buttonBldXref.Text = "Build Cross Ref";
			this.buttonBldXref.Click += new System.EventHandler(this.buttonBldXref_Click);
			// 
			// buttonGenXMLfile
			// 
			this.buttonGenXMLfile.Location = new System.Drawing.Point(232, 104);
			this.buttonGenXMLfile.Name = "buttonGenXMLfile";
			this.buttonGenXMLfile.Size = new System.Drawing.Size(100, 24);
			this.buttonGenXMLfile.TabIndex = 3;
			this.buttonGenXMLfile.Text = "Write XML File";
			this.buttonGenXMLfile.Click += new System.EventHandler(this.buttonGenXMLfile_Click);
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(16, 140);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(316, 16);
			// 
			// labelStatus
			// 
			this.labelStatus.Location = new System.Drawing.Point(16, 164);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(316, 20);
			// 
			// labelExceptions
			// 
			this.labelExceptions.Location = new System.Drawing.Point(16, 188);
			this.labelExceptions.Name = "labelExceptions";
			this.labelExceptions.Size = new System.Drawing.Size(316, 20);
			// 
			// labelRejections
			// 
			this.labelRejections.Location = new System.Drawing.Point(16, 212);
			this.labelRejections.Name = "labelRejections";
			this.labelRejections.Size = new System.Drawing.Size(316, 20);
			// 
			// UCCrossRefImport
			// 
			this.Controls.Add(this.labelRecordCount);
			this.Controls.Add(this.textBoxRecordCount);
			this.Controls.Add(this.labelTPRecordCount);
			this.Controls.Add(this.textBoxTPRecordCount);
			this.Controls.Add(this.checkBoxIncludeDiameterDifferences);
			this.Controls.Add(this.buttonStartImport);
			this.Controls.Add(this.buttonBldXref);
			this.Controls.Add(this.buttonGenXMLfile);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.labelStatus);
			this.Controls.Add(this.labelExceptions);
			this.Controls.Add(this.labelRejections);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.Name = "UCCrossRefImport";
			this.Size = new System.Drawing.Size(348, 244);
			this.Load += new System.EventHandler(this.UCCrossRefImport_Load);
			((System.ComponentModel.ISupportInitialize)(this.dsUCCrossReference1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsSensorConfigurations1)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
