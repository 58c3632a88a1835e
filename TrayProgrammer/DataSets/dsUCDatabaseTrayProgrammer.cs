// Typed DataSet dsUCDatabaseTrayProgrammer: TBL_SensorConfigurations of TrayProgrammer.mdb (ucDatabase),
// the same table as dsSensorConfigurations, whose typed table and rows it uses.
using System.ComponentModel;

namespace TrayProgrammer {
/// <summary>
/// Represents a strongly typed in-memory cache of data.
/// </summary>
[DesignerCategory("code")]
public partial class dsUCDatabaseTrayProgrammer : dsSensorConfigurations {
}
}
