/*
 * Network settings read from XML attributes; the three ports must parse as integers or
 * deserialization fails, and absent ones stay 0.
 */
using System.Xml.Serialization;

namespace TellaDor.Configuration
{
    public class NetworkConfiguration
    {
        [XmlAttribute]
        public int ServerPort;
        [XmlAttribute]
        public int UdpPort;
        [XmlAttribute]
        public int UdpRemotePort;
        [XmlAttribute]
        public string RemoteAddress;
        [XmlAttribute]
        public string RemoteSerialNumber;
    }
}
