using System;

namespace ZalvaRel
{
	/// <summary>
	/// Names of the CyneNo texts the tray programmer's forms read.
	/// </summary>
	public class CHTrayProgrammerStrings
	{
		public const int ProgrammerLinkToSensor = 120;
		public const int ProgrammerNoSensor = 121;
		public const int ProgrammerReady = 122;
		public const int ProgrammerProgramming = 124;
		public const int ProgrammerFactoryUCFGMessage = 169;
	}
}
