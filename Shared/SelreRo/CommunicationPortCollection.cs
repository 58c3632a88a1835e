using System;
using System.Collections;
using System.IO.Ports;          // SerialPort requires this.

namespace SelreRo
{
    /// <summary>
    /// Summary description for CollectionPorts.
    /// </summary>
    public class CommunicationPortCollection : System.Collections.CollectionBase
    {
        // when PortScan is passed, it will be a range or a value. a range will always use scanning algorithm a value
        // will simply use the assumes that the value is valid. Formats as follows:
        // m_PortScan = "1-16"
        // m_PortScan = "1-8"
        // m_PortScan = "6"
        string m_PortScan = "1-16";

        // a table of starting baud rates keyed by port id
        System.Collections.Hashtable m_htPortData = new System.Collections.Hashtable();

        // This CommunicationPortCollection constructor
        // takes no parameters, so it defaults to 
        // COM port scans
        public CommunicationPortCollection()
        {
            // The default constructor scans "1-16" with an empty baud table, so every present port
            // starts at baud 0.
            ScanPorts();
        }

        // This CommunicationPortCollection constructor
        // provides you with the ability to set the portScan
        // as well as individually setting the port
        // speeds.
        public CommunicationPortCollection(string portScan, System.Collections.Hashtable portData)
        {
            // portData must not be null for a single-port value, because it is used without a
            // check below. ScanPorts does check for null.
            m_PortScan       = portScan;
            m_htPortData    = portData;

            // look for a range
            // we use the character check rather than a string just for performance. Sinve all
            // invalid stations will give range values, and there can be many of those,
            // we dont want to use the string comparison
            char[] sParseDel = {',','-'};

            // if we have to scan for the range, we need to get that taken care of
            if(m_PortScan.IndexOfAny(sParseDel) > 0)
            {
                // IndexOfAny must be greater than 0, so a delimiter in the first position is not
                // treated as a range. That text goes to the single-value parse instead.
                ScanPorts();
                return;
            }

            // if we get here, there is no range, so we simply build the port collection immediately.
            if(m_PortScan.Length > 0 )
            {
                // Must parse as 0-255, or Convert throws out of the constructor. Port 0 adds
                // nothing. A nonzero port is added without checking that it exists or opens.
                byte byPortID = System.Convert.ToByte(m_PortScan);
                if(byPortID != 0)
                {
                    // Keys must be boxed bytes and values boxed ints. An int key with the same
                    // number never matches, and the start baud becomes 0.
                    int startingBaud = m_htPortData.Contains(byPortID)?(int)m_htPortData[byPortID]:0;;
                    // Type 1 is the only type for which Port.AttapeldaTia builds a COMFrammer.
                    List.Add(new Port((byte)1, byPortID, (int)startingBaud));
                }
            }
        }

        ~CommunicationPortCollection () 
        {
        }

        /// <summary>
        /// Finds all the physically connected ports.
        /// </summary>
        private void ScanPorts()
        {

            // I want to show only those existing COM ports, don't waste time for opening 16 possible ports
            ArrayList alExistingPorts = new ArrayList();
            // This runs outside the try block. A port name whose text after the first three
            // characters is not a number throws out of the constructor.
            string[] portnames = SerialPort.GetPortNames();
            // On Linux GetPortNames gives /dev names; the ports COMPort opens are the COMn names in
            // the working folder.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                portnames = Array.ConvertAll(System.IO.Directory.GetFiles(".", "COM*"), System.IO.Path.GetFileName);
            }
            foreach (string port in portnames) // remove "COM" treat as number
            {
                string sPort = port.Substring(3);
                alExistingPorts.Add(Convert.ToInt32(sPort));
            }

            // Scan COM ports
            try
            {
                SerialIO.COMPort oPort = new SerialIO.COMPort();
                // 9600 is used only for the open probe. Each Port gets its own start baud from the
                // table.
                oPort.BaudRate = (int)9600;

                // Comma-separated ranges, for example "1-4,7", scan 1 to 4 and then 7. A parse
                // failure in one range jumps to the outer catch and skips every range after it.
                // Ports found before that are kept.
                string[] arRanges = m_PortScan.Split(',');
                foreach (string rng in arRanges)
                {
                    int iCOMMIN = 0;
                    int iCOM = 0;
                    string[] arRange;

                    int portDelimIdx = rng.IndexOf("-");
                    if (portDelimIdx > 0)
                    {
                        arRange = rng.Split('-');
                        iCOMMIN = Convert.ToByte(arRange[0]);
                        iCOM = Convert.ToByte(arRange[1]);
                    }
                    else
                    {
                        byte byPort = Convert.ToByte(rng);
                        iCOM = byPort;
                        iCOMMIN = byPort;
                    }

                    int itmp;
                    // Reversed bounds are swapped, so "8-3" scans 3 to 8. A lower bound of 0 is
                    // raised to 1.
                    if (iCOMMIN > iCOM) { itmp = iCOMMIN; iCOMMIN = iCOM; iCOM = itmp; }
                    if (iCOMMIN < 1) iCOMMIN = 1;
                    if (iCOM > 255) iCOM = 255;

                    // Overlapping ranges, such as "1-4,3", add a present port once per range it
                    // falls in.
                    for (int i = iCOMMIN; i <= iCOM; i++)
                    {
                        if (alExistingPorts.Contains(i)) // scan only present ports
                        {
                            oPort.PortNum = i;
                            try
                            {
                                // The port is opened and closed again only as a probe. A port that
                                // fails to open or throws, for example because another process
                                // holds it, is logged and skipped.
                                oPort.Open();
                                if (oPort.Opened)
                                {
                                    oPort.Close();
                                    int startingBaud = 0;
                                    try
                                    {
                                        // Cast to byte so the lookup matches the byte keys in the
                                        // baud table.
                                        byte byPort = (byte)i;
                                        if (m_htPortData != null)
                                        {
                                            startingBaud = m_htPortData.Contains(byPort) ? (int)m_htPortData[byPort] : 0;
                                        }
                                    }
                                    catch (Exception eth)
                                    {
                                        Console.WriteLine("ScanPorts() error " + eth.Message);
                                    }

                                    Port polledport = new Port((byte)1, (byte)i, (int)startingBaud);
                                    List.Add(polledport);
                                }
                            }
                            catch(Exception ex)
                            {
                                Console.WriteLine("ScanPorts() Comm" +i+ " open " + ex.Message);
                            }
                        }
                    }
                }
            }
            catch(Exception eth)
            {
                Console.WriteLine("ScanPorts()" + eth.Message);
            }
        }


    #region Indexer

    /// <summary>
    /// Part of the internal collction basic functions.
    /// Returns the port as a type Port.
    /// </summary>
    /// <param name="Index"></param>
    /// <returns>Port</returns>
    public Port Item(int Index)
    {
        // Throws if Index is outside the collection.
        return (Port)List[Index];
    }
    #endregion

    }
}
