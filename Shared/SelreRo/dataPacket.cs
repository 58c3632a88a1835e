/*
 * Holds one exchange with a serial device: a send buffer and a receive buffer of 255 bytes each,
 * with counts of the bytes in use, plus timing, error and mode values kept as plain properties.
 * The AddSend overloads append one item at the send count and return false, writing nothing, when
 * it would not fit. Clear empties both buffers but keeps the timing and mode settings.
 */
namespace SelreRo
{
    /// <summary>
    /// A data class used for sending a message to any device.
    /// </summary>
    public class DataPacket
    {
        /// <summary>
        /// Both arrays are public and fixed at 255 bytes; only the first SendSize and RcvdSize
        /// bytes hold data.
        /// </summary>
        public byte[] m_SendData;
        public byte[] m_RcvdData;
        /// <summary>
        /// Serves both as the number of bytes queued and as the index the next AddSend writes to.
        /// </summary>
        private short m_SendSize;
        private short m_RcvdSize;
        private short m_MaxTime;
        private short m_ErrorCode;
        private short m_ReceiveDelay;
        private short m_ExpectedReturnCount;
        private string m_ErrorText;
        private bool m_ByteByByte = true;

        /// <summary>
        /// ByteByByte starts true from its field initializer, and the error code and sizes start at
        /// zero.
        /// </summary>
        public DataPacket()
        {
            this.m_SendData = new byte[255];
            this.m_RcvdData = new byte[255];
            this.m_MaxTime = 1000;
            this.m_ReceiveDelay = 50; // number of milliseconds between sends.
        }

        #region Methods
        public void Clear()
        {
            
            // Counts the size back down to zero, clearing each used byte on the way, so Clear
            // leaves SendSize and RcvdSize at 0 and touches no byte past the old counts.
            while (this.m_SendSize > 0)
            {
                m_SendData[--this.m_SendSize] = 0;
            }

            
            while (this.m_RcvdSize > 0)
            {
                m_RcvdData[--this.m_RcvdSize] = 0;
            }

            m_ErrorCode = 0;
            m_ErrorText = null;
        }

        public bool AddSend(string item)
        {
            bool returnValue = false;
            // The check is strict, so a string can fill at most 254 bytes: with SendSize 250, a
            // 5-character item gives 255, which fails, and nothing is written, not even part of
            // it.
            if ((this.m_SendSize + item.Length) < m_SendData.Length )
            {
                returnValue = true;
                for (int i = 0; i < item.Length; i++)
                {
                    // Each char is cast to a byte, so only its low 8 bits are kept.
                    m_SendData[this.m_SendSize++] = (byte)item[i];
                }
            }
            return returnValue;
        }

        public bool AddSend(BralaVex.ESensorCMD item)
        {
            bool returnValue = false;
            // Unlike the string overload, single-item adds may fill all 255 bytes.
            if (this.m_SendSize < m_SendData.Length)
            {
                returnValue = true;
                // The enum value is cast to a byte, keeping only its low 8 bits.
                m_SendData[this.m_SendSize++] = (byte)item;
            }
            return returnValue;
        }

        public bool AddSend(BralaVex.EAtmelRFCMD item)
        {
            bool returnValue = false;
            if (this.m_SendSize < m_SendData.Length)
            {
                returnValue = true;
                m_SendData[this.m_SendSize++] = (byte)item;
            }
            return returnValue;
        }

        public bool AddSend(BralaVex.ETrayCMD item)
        {
            bool returnValue = false;
            if (this.m_SendSize < m_SendData.Length)
            {
                returnValue = true;
                m_SendData[this.m_SendSize++] = (byte)item;
            }
            return returnValue;
        }

        public bool AddSend(byte item)
        {
            bool returnValue = false;
            if (this.m_SendSize < m_SendData.Length)
            {
                returnValue = true;
                m_SendData[this.m_SendSize++] = item;
            }
            return returnValue;
        }

        /// <summary>
        /// The char loses all but its low 8 bits in the cast.
        /// </summary>
        public bool AddSend(char item)
        {
            bool returnValue = false;
            if (this.m_SendSize < m_SendData.Length)
            {
                returnValue = true;
                m_SendData[this.m_SendSize++] = (byte)item;
            }
            return returnValue;
        }
        #endregion

        #region Attributes
        public short SendSize
        {
            get
            {
                return this.m_SendSize;
            }
            // There is no range check, so a new value moves where the next AddSend writes and how
            // many bytes Clear zeroes.
            set
            {
                this.m_SendSize = value;
            }
        }

        public bool ByteByByte
        {
            get
            {
                return this.m_ByteByByte;
            }
            set
            {
                this.m_ByteByByte = value;
            }
        }

        public short RcvdSize
        {
            get
            {
                return this.m_RcvdSize;
            }
            // This count also sets how many receive bytes Clear zeroes.
            set
            {
                this.m_RcvdSize = value;
            }
        }

        public short MaxTime
        {
            get
            {
                return this.m_MaxTime;
            }
            set
            {
                this.m_MaxTime = value;
            }
        }

        public short ErrorCode
        {
            get
            {
                return this.m_ErrorCode;
            }
            set
            {
                this.m_ErrorCode = value;
            }
        }

        public string ErrorText
        {
            get
            {
                return this.m_ErrorText;
            }
            set
            {
                this.m_ErrorText = value;
            }
        }

        public short ExpectedReturnCount
        {
            get
            {
                return this.m_ExpectedReturnCount;
            }
            set
            {
                this.m_ExpectedReturnCount = value;
            }
        }

        // the delay in milliseconds that must exist between two "send/receive" cycles
        public short ReceiveDelay
        {
            get
            {
                return this.m_ReceiveDelay;
            }
            set
            {
                this.m_ReceiveDelay = value;
            }
        }
        #endregion Attributes
    }
}
