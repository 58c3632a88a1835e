using System;
using System.Text;

namespace TrayProgrammer.ClassSource
{
	/// <summary>
	/// CRC-32 (polynomial 0xEDB88320) run over data in steps: each call carries the running value
	/// on, so several fields give one checksum.
	/// </summary>
	internal class CRC32
	{
		private uint[] m_Table = new uint[256];

		public CRC32()
		{
			for (uint n = 0; n < 256; n++)
			{
				uint c = n;
				for (int k = 0; k < 8; k++)
					c = ((c & 1) != 0) ? (0xEDB88320 ^ (c >> 1)) : (c >> 1);
				m_Table[n] = c;
			}
		}

		public void CalcCrc32(byte[] data, ref uint crc)
		{
			foreach (byte b in data)
				crc = m_Table[(crc ^ b) & 0xFF] ^ (crc >> 8);
		}

		public void CalcCrc32(string data, ref uint crc)
		{
			CalcCrc32(Encoding.Default.GetBytes(data), ref crc);
		}
	}
}
