// Typed DataSet DataSetTPClone: TBL_Configuration of TrayProgrammer.mdb (UCClone: serial-number counter),
// the same table as DataSetConfiguration, whose typed table and rows it uses.
using System.ComponentModel;

namespace TrayProgrammer.Controls {
/// <summary>
/// Represents a strongly typed in-memory cache of data.
/// </summary>
[DesignerCategory("code")]
public partial class DataSetTPClone : TrayProgrammer.Forms.DataSetConfiguration {
}
}
