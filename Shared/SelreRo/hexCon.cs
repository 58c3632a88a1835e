/*
 * Turns byte arrays into hex text of two uppercase digits and a space per byte, parses that text
 * back into bytes, and reads an integer whose first byte is the most significant.
 */
using System;
using System.Text;											//required for string builders

namespace SelreRo
{
	/// <summary>
	/// Household object conversion utilities
	/// </summary>
	public class HexCon
	{

		//------------------------------------------------------------------------
		//	ByteToString
		//------------------------------------------------------------------------
		public static string ByteToString(byte[] InBytes)
		{
			StringBuilder sb = new StringBuilder("");
			foreach (byte b in InBytes)
			{
				// Each byte is followed by a space, so {0x0A, 0xFF} gives "0A FF " with a trailing
				// space.
				sb.Append(string.Format("{0:X2} ", b));
			}
			return sb.ToString();
		}
		//------------------------------------------------------------------------
		//	ByteToString
		//------------------------------------------------------------------------
		public static string ByteToString(byte[] InBytes, byte count)
		{
			return ByteToString(InBytes, (int)count);
		}
		//------------------------------------------------------------------------
		//	ByteToString
		//------------------------------------------------------------------------
		public static string ByteToString(byte[] InBytes, long count)
		{
			return ByteToString(InBytes, (int)count);
		}
		//------------------------------------------------------------------------
		//	ByteToString
		//------------------------------------------------------------------------
		public static string ByteToString(byte[] InBytes, int count)
		{
			StringBuilder sb = new StringBuilder("");
			foreach (byte b in InBytes)
			{
				// The count drops before the test, so count 2 gives the first two bytes, 0 or less
				// gives an empty string, and a count past the array's length gives every byte.
				count--;
				if (count < 0)
					break;
				sb.Append(string.Format("{0:X2} ", b));
			}
			return sb.ToString();
		}
		//------------------------------------------------------------------------
		//	StringToByte
		//------------------------------------------------------------------------
		public static byte[] StringToByte(string InString)
		{
			// put all our column/rows into a set of lines
			string[] lines = InString.Split(" ".ToCharArray());
			// The last split part is dropped because ByteToString ends with a space: "0A FF "
			// splits into "0A", "FF" and "", giving two bytes; an empty string gives an empty
			// array.
			byte[] bytes = new byte[lines.Length -1];

			// read all lines of input and convert to byte
			for(int i = 0; i < (lines.Length -1); i++)
				bytes[i] = Convert.ToByte(lines[i], 16);

			return bytes;
		}

		//------------------------------------------------------------------------
		//	ByteToInt
		//------------------------------------------------------------------------
        public static int ByteToInt(byte[] InBytes, int offset, int size)
        {
            int number = 0;
            // Walks from the last byte of the range back to the first, shifting left 8 bits each
            // step: bytes {0x01, 0x02} at offset 0, size 2, give 0x0102 = 258.
            for (short i = (short)(offset + size); i > (short)offset; i--)
            {
                number = number << 8;
                number += InBytes[i-1];
            }

            return number;
        }
	}
}
