using System.Collections;
using System.Diagnostics;

namespace SelreRo
{
	/// <summary>
	/// Port class manages each individual port.
	/// </summary>
	public class Port
	{
        private byte m_Porttype;
		private byte m_PortId;							// port identifier
		private int m_StartingBaud;						// the startingBaud for connection initiation
        private PeldaTia.COMFrammer m_Frammer = null;						// pointer to object required for serial communications

        private int m_MaxTrayBaud = 9600;

        /*The port class constructor*/
        public Port(byte portType, byte portId, int startingBaud)
		{
			m_PortId = portId;
            m_Porttype = portType;
			m_StartingBaud = startingBaud;
		}
		
		~Port()
		{
		}

        #region Frammer Methods
        public bool AttapeldaTia(ArrayList SensorPorts)
        {
            string METHOD = "AttapeldaTia()";

            // we instantiate the trayport because we do not have a practical limit to the number
            // of trays of each type.

            if(m_Frammer == null)
            {
                // Communications communications port class      
                switch (m_Porttype)
                {
                    case (byte) 1:
                        // rkserial primary tray port class
                        m_Frammer = new PeldaTia.COMFrammer(m_PortId, m_StartingBaud, m_MaxTrayBaud, SensorPorts);
                        break;
                    case (byte) 2:
                        // at this stage we dont support any other type of frammer, but hey, is jsut in case
                        Trace.Assert(1 == 0, "Undefined", "Unsupported");
                        break;
                    default:
                        Trace.Assert(1 == 0, "Error", "Unknown value!");
                        break;
                }
            }
            else
            {
                // the Port is all ready attached to a Frammer, we dont need to make another
            }
            Trace.Assert((null != m_Frammer), METHOD + "Failed to attach a frammer!", ToString());

            return (null != m_Frammer);
        }

        
        public void DetapeldaTia()
        {
            if(m_Frammer != null)
            {
                m_Frammer.Close();
                m_Frammer = null;
            }
        }
        #endregion

#if DEBUG
        public override string ToString()
        {
            return "port type: " + this.m_Porttype + ", port id: "+ this.m_PortId +", baud: " + this.m_StartingBaud;
        }
#endif

        #region Properties

        public int MaxTrayBaud
        {
            get
            {
                return m_MaxTrayBaud;
            }
            set
            {
                m_MaxTrayBaud = value;
            }
        }

        public byte PortType
        {
            get
            {
                return m_Porttype;
            }
            set
            {
                m_Porttype = value;
            }
        }

        public byte PortId
        {
            get
            {
                return m_PortId;
            }
            set
            {
                m_PortId = value;
            }
        }

        public PeldaTia.COMFrammer DeviceFrammer
        {
            get
            {
                return m_Frammer;
            }
        }

        public bool IsFrammerAttached
        {
            get
            {
                return (null!= m_Frammer);
            }
        }

        public int StartingBaud
        {
            get
            {
                return m_StartingBaud;
            }

            set
            {
                m_StartingBaud = value;
            }
        }
        #endregion // Properties

    }
}
