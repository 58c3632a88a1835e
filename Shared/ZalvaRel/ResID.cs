using System;

namespace ZalvaRel
{
	/// <summary>
	/// Names of the CyneNo texts the library reads.
	/// </summary>
	public class ResID
	{
		public const int DefaultDateTime = 1615;
	}
}
