using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;

using System.Data.SqlServerCe;

namespace CHDatabase {
 using Global=iObbevex_Programmer.Global;

 /// <summary>
 /// Summary description for UserControl1.
 /// </summary>
 internal class Database :  UserControl {

  // The name of the configuration table
  private const string cTABLE="TBL_SensorConfigurations";
  private SqlCeConnection m_SqlCon;
  private SqlCeDataAdapter m_SqlDA;
  private SqlCeCommandBuilder m_SqlCB;
  private string m_PickList="";

  #region Error Handling

  // Constructor
  internal Database(){
   // Create our connection
   m_SqlCon = new SqlCeConnection("Data Source='" + Global.AppPath + @"\Obbevex.sdf'");
   // The command builder derives its insert, update and delete commands from this SELECT, so the
   // query must stay a single-table select.
   m_SqlDA=new SqlCeDataAdapter("SELECT ConfigurationName FROM TBL_SensorConfigurations",m_SqlCon);
   // Row errors during an update are recorded on the rows instead of stopping the batch.
   m_SqlDA.ContinueUpdateOnError=true;
   m_SqlDA.FillError+= new FillErrorEventHandler(m_SqlDA_FillError);
   m_SqlDA.RowUpdating += new SqlCeRowUpdatingEventHandler(objDA_RowUpdating);
   m_SqlDA.RowUpdated += new SqlCeRowUpdatedEventHandler(objDA_RowUpdated);
   m_SqlCB=new SqlCeCommandBuilder(m_SqlDA);

  }

  private void m_SqlDA_FillError(object sender, FillErrorEventArgs e){
   throw new Exception("The method or operation is not implemented.");
  }

  // Clean up
  ~Database(){
  }

  #region Private Eventhandlers

  // * Eventhandler for FillError
  private void objDA_FillError(object sender, System.Data.FillErrorEventArgs e){
  }

  // * Eventhandler for RowUpdating
  private void objDA_RowUpdating(object sender, System.Data.SqlServerCe.SqlCeRowUpdatingEventArgs e){
  }

  // * Eventhandler for RowUpdated
  private void objDA_RowUpdated(object sender, System.Data.SqlServerCe.SqlCeRowUpdatedEventArgs e){
  }

  // * Eventhandler for DA_FillError
  // Called when our adapter fails for somereason
  private void m_AdoceDa_FillError(object sender, FillErrorEventArgs e){
  }

  // * DatabaseErrors
  // Used to wrap all exceptions thrown within this class: each is reported to the user, as a
  // missing database file is
  private void DatabaseErrors(Exception e){
   MessageBox.Show(e.Message,"Database Error");
  }

  #endregion

  #endregion

  #region Internal Routines

  // CreateDatabase
  // Makes Obbevex.sdf beside the program from the schema shipped with it (Obbevex.sql) when the file is missing
  internal static void CreateDatabase(){
   if (System.IO.File.Exists(System.IO.Path.Combine(Global.AppPath,"Obbevex.sdf")))
    return;
   string strConnect="Data Source='" + Global.AppPath + @"\Obbevex.sdf'";
   new SqlCeEngine(strConnect).CreateDatabase();
   SqlCeConnection sqlCon=new SqlCeConnection(strConnect);
   sqlCon.Open();
   try{
    // One statement per command
    foreach (string sqlText in System.IO.File.ReadAllText(System.IO.Path.Combine(Global.AppPath,"Obbevex.sql")).Split(';')){
     if (sqlText.Trim().Length>0)
      new SqlCeCommand(sqlText,sqlCon).ExecuteNonQuery();
    }
   }
   finally{
    sqlCon.Close();
   }
  }

  // ConfigValue
  // Routines (both evilly overloaded as SET and GET routines) change and return the value of a some random property
  internal string ConfigValue(string strConfigName){
   // Stays null when no row matches or when the query fails. Callers must handle null.
   string strValue=null;
   // If something goes wrong, just clean up and return the default (null)
   try{
    // Open the Connection
    m_SqlCon.Open();
    // Build our query
    string sqlText="SELECT ConfigValue FROM TBL_Configuration WHERE ConfigName=@ConfigName";
    // Create a command to execute the query
    SqlCeCommand sqlCommand=new SqlCeCommand(sqlText,m_SqlCon);
    // A null name is matched as an empty name, because the parameter value cannot be left as null
    // here.
    sqlCommand.Parameters.Add(new SqlCeParameter("@ConfigName", strConfigName ?? string.Empty));
    // Get the results of the query
    SqlCeResultSet sqlRS=sqlCommand.ExecuteResultSet(ResultSetOptions.Updatable);
    // If we have some results
    if (sqlRS.Read())
    {
     // Get the value of the result
     strValue=sqlRS.GetValue(0).ToString();
    }
   }
   catch(System.IO.FileNotFoundException ex){
    // A missing database file is reported to the user. All other errors go to DatabaseErrors.
    System.Windows.Forms.MessageBox.Show(ex.Message,"Database Error");
   }
   catch(Exception ex){
    DatabaseErrors(ex);
   }
   finally{
    // Close the connection
    if (m_SqlCon.State == ConnectionState.Open)
     m_SqlCon.Close();
   }
   return strValue;
  }

  /// <summary>
  /// Used to change the value of a specific configuration
  /// </summary>
  /// <param name="strConfigName">This is the name of the value we are changing/creating</param>
  /// <param name="strConfigValue">This is the new value of the named value</param>
  internal void ConfigValue(string strConfigName,string strConfigValue){
   // Try to open a connection (if this fails, DatabaseErrors tells the user)
   try{
    // Open the Connection
    m_SqlCon.Open();
                // The column order matters. SetValue(0) below writes ConfigValue and SetValue(1)
                // writes ConfigName, so both must follow this SELECT.
                string sqlText="SELECT ConfigValue, ConfigName FROM TBL_Configuration WHERE ConfigName=@ConfigName";
    // Create a command to execute the query
    SqlCeCommand sqlCommand=new SqlCeCommand(sqlText,m_SqlCon);
    // The result set is opened Updatable so that the same cursor can update an existing row or
    // insert a new one.
    sqlCommand.Parameters.Add(new SqlCeParameter("@ConfigName", strConfigName ?? string.Empty));
    // Get the results of the query
    SqlCeResultSet sqlRS=sqlCommand.ExecuteResultSet(ResultSetOptions.Updatable);
    // If we obtain results, meaning the config value already exists
    if (sqlRS.Read()){
     // We set the value
     sqlRS.SetValue(0, strConfigValue);
     // And commit the change
     sqlRS.Update();
    // Else, the config needs adding
    } else {
    // Create a brand new record
    SqlCeUpdatableRecord sqlNewRecord=sqlRS.CreateRecord();
    // Add the new value
    sqlNewRecord.SetValue(0, strConfigValue);
    // Add the new key
    sqlNewRecord.SetValue(1, strConfigName);
    // And commit the change
    sqlRS.Insert(sqlNewRecord);
    }
   }
   catch(System.IO.FileNotFoundException ex){
    System.Windows.Forms.MessageBox.Show(ex.Message,"Database Error");
   }
   catch(Exception ex){
    DatabaseErrors(ex);
   }
   finally{
    // Close the connection
    if (m_SqlCon.State == ConnectionState.Open)
     m_SqlCon.Close();
   }
  }

  // ConfigurationNameExists
  // Used to determine whether or not a configuration with the given name already exists
  internal bool ConfigurationNameExists(string strName){
   // Return in the event we get bupkiss
   bool fExists=false;
   // Check for a non-empty string
   if (strName.Length>0){
    // Try to open a connection (if this fails, DatabaseErrors tells the user and the return value stays at its default)
    try{
     // Open the Connection
     m_SqlCon.Open();
     // Build our query
     string sqlText="SELECT ConfigName FROM TBL_Configuration WHERE ConfigName=@ConfigName";
     // Create a command to execute the query
     SqlCeCommand sqlCommand=new SqlCeCommand(sqlText,m_SqlCon);
     // strName must not be null. Its Length is read outside the try, and an empty name returns
     // false without touching the database.
     sqlCommand.Parameters.Add(new SqlCeParameter("@ConfigName", strName));
     // Get the results of the query
     SqlCeResultSet sqlRS=sqlCommand.ExecuteResultSet(ResultSetOptions.Updatable);
     // If we can read this entry from the configuration table, it exists
     fExists=sqlRS.Read();
    }
    catch(System.IO.FileNotFoundException ex){
     System.Windows.Forms.MessageBox.Show(ex.Message,"Database Error");
    }
    catch(Exception ex){
     DatabaseErrors(ex);
    }
    finally{
     // Close the connection
     if (m_SqlCon.State == ConnectionState.Open)
      m_SqlCon.Close();
    }
   }
   // Return the output
   return fExists;
  }

  #endregion

  #region Property Routines

  /// <summary>
  /// Just used to determine whether or not the database can be opened
  /// </summary>
  internal bool IsAvailable{
   // Get routine
   get{
    // Any failure to open, of any type, is swallowed and reported only as false.
    bool fGood=false;
    // Try to open a connection (I don't like alerting the user if this fails, since the return value is already at it's default)
    try{
     // Open the Connection
     m_SqlCon.Open();
     // The connection is opened only as a probe and is closed again in finally.
     fGood=true;
    }   // Try to open the connection
    catch{
    }
    finally{
     // Close the database
     m_SqlCon.Close();
    }
    // Return the output
    return fGood;
   }
  }

  /// <summary>
  /// Gets the picklist
  /// </summary>
  internal ArrayList UniquePicks{
   // Get routine
   get{
    ArrayList alPickList=new ArrayList();
    // Try to open the database
    try{
     // Open the Connection
     m_SqlCon.Open();
     // Build our query
     string sqlText="SELECT DISTINCT PickListName FROM "+cTABLE+" WHERE (PickListName <> '')";
     // Create a command to execute the query
     SqlCeCommand sqlCommand=new SqlCeCommand(sqlText,m_SqlCon);
     // Get the results of the query
     SqlCeResultSet sqlRS=sqlCommand.ExecuteResultSet(ResultSetOptions.Scrollable);
     // While we have configurations
     while(sqlRS.Read()){
      alPickList.Add(sqlRS.GetString(0));
     }
    }   // Try to open the database
    catch(System.IO.FileNotFoundException ex){
     MessageBox.Show(ex.Message,"Database Error");
    }
    catch(Exception ex){
     DatabaseErrors(ex);
    }
    finally{
     // Close the database
     m_SqlCon.Close();
    }
    // Sorting happens after the connection closes. On failure, an empty list is returned.
    alPickList.Sort();
    return alPickList;
   }
  }

  /// <summary>
  /// Gets the picklist
  /// </summary>
  internal ArrayList Picklist{
   // Get routine
   get{
    // The picklist named in the program settings is stored in m_PickList before it is looked up.
    m_PickList=Global.Settings.GetString("PickList");
    return SelectedPickList(m_PickList);
   }
  }

  #endregion

  #region Component Designer generated code
  private void InitializeComponent(){
   this.SuspendLayout();
   //
   // Database
   //
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
   this.Name = "Database";
   this.ResumeLayout(false);
  }
  #endregion

  public ArrayList SelectedPickList(string pick){
   ArrayList alPickList=new ArrayList();
   // Try to open the database
   try{
    // Open the Connection
    m_SqlCon.Open();
    // Build our query
    string sqlText="SELECT ConfigurationName FROM "+cTABLE+" WHERE PickListName=@PickListName";
    // Create a command to execute the query
    SqlCeCommand sqlCommand=new SqlCeCommand(sqlText,m_SqlCon);
    // A null pick is queried as an empty name, which matches the configurations that have no
    // picklist.
    sqlCommand.Parameters.Add(new SqlCeParameter("@PickListName", pick ?? string.Empty));
    // Get the results of the query
    SqlCeResultSet sqlRS=sqlCommand.ExecuteResultSet(ResultSetOptions.Scrollable);
    // While we have configurations
    while(sqlRS.Read()){
     alPickList.Add(sqlRS.GetString(0));
    }
   }   // Try to open the database
   catch(System.IO.FileNotFoundException ex){
    MessageBox.Show(ex.Message,"Database Error");
   }
   catch(Exception ex){
    DatabaseErrors(ex);
   }
   finally{
    // Close the database
    m_SqlCon.Close();
   }
   return alPickList;
  }

  /// <summary>
  /// sqlText is executed exactly as given, so callers must build it themselves. An empty string
  /// returns null without querying, and a null string throws on Length.
  /// </summary>
  public SqlCeResultSet DBRSConfigurationData(string sqlText){
   // Check for a non-empty string
   SqlCeResultSet rsC=null;
   if (sqlText.Length>0){
    // Try to open a connection (if this fails, DatabaseErrors tells the user and the return value stays at its default)
    try{
     // Open the Connection
     m_SqlCon.Open();
     // Create a command to execute the query
     SqlCeCommand sqlCommand=new SqlCeCommand(sqlText,m_SqlCon);
     // Get the results of the query
     rsC=sqlCommand.ExecuteResultSet(ResultSetOptions.Scrollable);
    }
    catch(Exception ex){
     DatabaseErrors(ex);
    }
    finally{
     // Close the connection
     m_SqlCon.Close();
    }
   }
   return rsC;
  }

 }
}
