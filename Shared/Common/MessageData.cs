/*
 * Packs a severity, a level and a text into a byte message tagged with the id "message", and reads
 * one back. GetBytes writes the id, severity, level and text in that order. The constructor checks
 * the id with IsValidStream, then reads the three fields in that same order from the shared index,
 * so both sides must change together.
 */
using System;
using System.IO;

namespace Common
{
    class MessageData
    {
        int _severity = 0;
        byte _level = 0;
        string _message;

        internal string Message
        {
            get { return _message; }
        }

        internal int Severity
        {
            get { return _severity; }
        }

        internal byte Level
        {
            get { return _level; }
        }

        internal MessageData(byte[] bits)
        {
            int idx = 0;

            if (!IsValidStream(bits, ref idx))
                throw new Exception("Invalid data stream.");

            _severity = Network.GetInt32(bits, ref idx);
            _level = Network.GetByte(bits, ref idx);
            _message = Network.GetString(bits, ref idx);
        }

        internal static string DataId = "message";

        public static byte[] GetBytes(int severity, byte level, string message)
        {
            MemoryStream ms = new MemoryStream();

            Network.WriteString(ms, DataId);
            Network.WriteInt32(ms, severity);
            Network.WriteByte(ms, level);
            Network.WriteString(ms, message);

            return ms.ToArray();
        }
        /// <summary>
        /// Reads an Int32 length, and only if it matches the id's length (7) reads that many bytes
        /// and compares them as ASCII; the index is left past the id for the field reads.
        /// </summary>
        private bool IsValidStream(byte[] bits, ref int bitsIndex)
        {
            bool _valid = false;

            int idSize = Network.GetInt32(bits, ref bitsIndex);
            if (idSize == DataId.Length)
            {
                byte[] idBits = Network.GetBytes(bits, ref bitsIndex, idSize);
                if (System.Text.Encoding.ASCII.GetString(idBits, 0, idSize) == DataId)
                    _valid = true;
            }

            return _valid;
        }
    }
}
