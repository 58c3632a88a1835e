/*
 * Tells which runtime is loaded by testing whether the full name of the assembly holding int ends
 * with one of two fixed tokens.
 */
using System;
using System.Xml.Schema;
using System.Reflection;

namespace TBL_SensorConfigurationsUtil {
public class DesignerUtil {
	public static bool IsDesignTime() {
		Assembly assem = typeof(int).Assembly;
		// ToUpper makes the match case-insensitive.
		if ((assem != null) && (assem.FullName.ToUpper().EndsWith("B77A5C561934E089"))) {
			 return true;
		}
		return false;
 	}
	public static bool IsRunTime(){
		Assembly assem = typeof(int).Assembly;
		if ((assem != null) && (assem.FullName.ToUpper().EndsWith("969DB8053D3322AC"))) {
			 return true;
		}
		return false;
	}
}
}
