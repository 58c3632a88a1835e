/*
 * Wraps one SerialPort in a WinForms UserControl so a form can host it, and passes port settings
 * and open, close, read and write calls straight through to that port. Read timeouts, missing
 * ports, BytesToRead on a closed port and driver error events are not thrown. Instead they are
 * stored in one shared fault string that sFault exposes. Other calls let their exceptions reach
 * the caller. InitializeComponent turns DTR and RTS on and sets 20 ms read and write timeouts.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace SerialIO
{
    public class COMPort : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.IO.Ports.SerialPort serialPort1;
        /// <summary>
        /// Holds only the most recent fault message. Each new fault overwrites it, and nothing here
        /// clears it.
        /// </summary>
        string strFault = "";
        /// <summary>
        /// Scratch buffer of 256 bytes shared by every Read call, so NumBytes must stay within 0 to
        /// 256.
        /// </summary>
        byte[] BufBytes = new byte[256];

        public COMPort()
        {
            InitializeComponent();

        }

        /// <summary>
        /// COM Port number.
        /// </summary>
        public int PortNum
        {
            get
            {
                // Drops the first three characters, the "COM" prefix, so "COM12" gives 12. A port
                // name not shaped like COMn makes Convert.ToInt32 throw.
                int port = Convert.ToInt32(serialPort1.PortName.Substring(3));
                return port;
            }
            set
            {
                serialPort1.PortName = String.Format("COM{0}", value);
            }
        }
		/// <summary>
		/// Indicates whether the serial port is open (true)
		/// </summary>
		public bool Opened
		{
			get
			{
				return serialPort1.IsOpen;
			}
		}
        public int BaudRate
		{
			get
			{
				return serialPort1.BaudRate;
			}
			set
			{
				serialPort1.BaudRate = value;
			}
		}
        public bool DTR
		{
			get
			{
				return serialPort1.DtrEnable;
			}
			set
			{
				serialPort1.DtrEnable = value;
			}
		}
        public bool RTS
		{
			get
			{
				return serialPort1.RtsEnable;
			}
			set
			{
				serialPort1.RtsEnable = value;
			}
		}
        public int ReadTimeout
		{
			get
			{
				return serialPort1.ReadTimeout;
			}
			set
			{
				serialPort1.ReadTimeout = value;
			}
		}
        public int ByteSize
        {
            get
            {
                return serialPort1.DataBits;
            }
            set
            {
                serialPort1.DataBits = value;
            }
        }
        public Parity Parity
        {
            get { return serialPort1.Parity; }
            set { serialPort1.Parity = value; }
        }
        public StopBits StopBits
        {
            get { return serialPort1.StopBits; }
            set {serialPort1.StopBits = value; }
        }
		/// <summary>
		/// Open the port
		/// </summary>
		public void Open()
		{
			serialPort1.Open();
		}
		/// <summary>
		/// Close the port
		/// </summary>
		public void Close()
		{
            serialPort1.Close();
		}
		/// <summary>
		/// Discards any data in the output and input buffers.
		/// </summary>
		public void Flush()
		{
            serialPort1.DiscardOutBuffer();
            serialPort1.DiscardInBuffer();
        }
        public void Write(Byte[] WriteBytes)
        {
            serialPort1.Write(WriteBytes, 0, WriteBytes.Length);
        }
        public void Write(Byte[] WriteBytes, short length)
        {
            // The count starts at index 0 and must not exceed WriteBytes.Length.
            serialPort1.Write(WriteBytes, 0, length);
        }
        public void Write(Byte WriteByte)
        {
            Byte[] WriteBytes = new Byte[1] { WriteByte };
            serialPort1.Write(WriteBytes, 0, WriteBytes.Length);
        }
        public byte[] Read(int NumBytes)
        {
            // count stays 0 when Read throws, so a timeout yields an empty array instead of an
            // exception.
            int count = 0;
            try
            {
                // SerialPort.Read returns once at least one byte is available, so count can be
                // below NumBytes. For example, NumBytes 10 with 4 bytes waiting gives 4.
                count = serialPort1.Read(BufBytes, 0, NumBytes);
            }
            catch (TimeoutException te)
            {
                strFault = te.Message;
            }
            catch (System.IO.FileNotFoundException fe)
            {
                strFault = fe.Message;
            }
            // Copies out only the bytes just received, so bytes left from earlier reads in the
            // shared buffer are not returned.
            byte[] temp = new byte[count];
            Array.Copy(BufBytes, temp, count);
            return temp;
        }
		public void Write(string text)
		{
			serialPort1.Write(text);
		}
		public void WriteLine(string text)
		{
			serialPort1.WriteLine(text);
		}
		public string ReadExisting()
		{
			return serialPort1.ReadExisting();
		}
		public string ReadLine()
		{
			return serialPort1.ReadLine();
		}
		public int BytesToRead
        {
            get {
                int bytesToRead = 0;
                // BytesToRead throws InvalidOperationException on a closed port. Here that case
                // reports 0 and records the message.
                try { bytesToRead = serialPort1.BytesToRead; }
                catch (InvalidOperationException ioe) { strFault = ioe.Message; bytesToRead = 0; }
                return bytesToRead;
            }
        }
		/// <summary>
		/// Always returns true without touching the port.
		/// </summary>
		public bool Reset()
		{
            return true;
		}
		public string sFault { get { return strFault; } }

        /// <summary>
        /// SerialPort raises this on its own worker thread, so strFault can change while a caller
        /// is reading sFault.
        /// </summary>
        private void serialPort1_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            strFault = e.ToString();
        }

        /// <summary>
        /// serialPort1 was created inside components, so disposing the container also disposes the
        /// port.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.SuspendLayout();
            // 
            // serialPort1
            // 
            this.serialPort1.DtrEnable = true;
            this.serialPort1.ReadTimeout = 20;
            this.serialPort1.RtsEnable = true;
            this.serialPort1.WriteTimeout = 20;
            this.serialPort1.ErrorReceived += new System.IO.Ports.SerialErrorReceivedEventHandler(this.serialPort1_ErrorReceived);
            // 
            // COMPort
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "COMPort";
            this.Size = new System.Drawing.Size(163, 150);
            this.ResumeLayout(false);
        }
    }
}
