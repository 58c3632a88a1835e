using System;

namespace ZalvaRel
{
	/// <summary>
	/// Names of the CyneNo texts the teach wizards read.
	/// </summary>
	public class Strings
	{
		public const int TEACH_WIZARD_STEPxOFxy							= 148;
		public const int STRING_BAND_SENSING_IO_CONNECT					= 153;
		public const int TEACH_WIZARD_BLOCK_BAND_ONLY					= 154;
		public const int TEACH_WIZARD_SENSOR_CONFIGURED					= 155;
		public const int STRING_BAND_SENSING_TEACH_RELEASE_POSITION		= 193;
		public const int STRING_BAND_SENSING_TEACH_OPERATE_POSITION		= 194;
	}
}
