using System;
using System.ComponentModel;
using TrayProgrammer.Forms;

namespace TrayProgrammer.Class_Source
{
	/// <summary>
	/// Type converter for the diagnostics property grid's list settings: offers the setting's value
	/// list from the sensor map as a drop-down.
	/// </summary>
	internal class ListConverter : StringConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			BralaVex.EMemoryID eid = FormDiagnostics.GetEid(context.PropertyDescriptor.Name);
			BriroMex.MemoryMap mapItem = FormDiagnostics.GetSensorPort.SensorMap.MemoryMapItem(eid);
			return new StandardValuesCollection(mapItem.ValueList);
		}
	}
}
