/*
 * Encodes and decodes message fields in big-endian order. Each Get method reads at idx and
 * advances it by the bytes it consumed, so successive calls walk a buffer field by field. Each
 * Write method appends the same layout to a stream, so values written with WriteInt32 or
 * WriteString read back with GetInt32 or GetString.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Common
{
    /// <summary>
    /// Reads and writes the fields of a message in network byte order; a string is its Int32
    /// length followed by that many ASCII bytes.
    /// </summary>
    internal class Network
    {
        internal static int GetInt32(byte[] bits, ref int idx)
        {
            // Example: the bytes 00 00 01 02 give 258 on any host.
            int value = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(bits, idx));
            idx += 4;
            return value;
        }

        internal static byte GetByte(byte[] bits, ref int idx)
        {
            return bits[idx++];
        }

        internal static byte[] GetBytes(byte[] bits, ref int idx, int count)
        {
            byte[] value = new byte[count];
            Array.Copy(bits, idx, value, 0, count);
            idx += count;
            return value;
        }

        internal static string GetString(byte[] bits, ref int idx)
        {
            int size = GetInt32(bits, ref idx);
            // A negative length prefix makes the array allocation throw.
            return Encoding.ASCII.GetString(GetBytes(bits, ref idx, size), 0, size);
        }

        internal static void WriteInt32(Stream s, int value)
        {
            s.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(value)), 0, 4);
        }

        internal static void WriteByte(Stream s, byte value)
        {
            s.WriteByte(value);
        }

        internal static void WriteString(Stream s, string value)
        {
            byte[] bits = Encoding.ASCII.GetBytes(value);
            WriteInt32(s, bits.Length);
            s.Write(bits, 0, bits.Length);
        }
    }
}
