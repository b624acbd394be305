/*
 * Camera entry read from XML attributes: URL, credentials, IP and port, all strings, so the port
 * is not parsed here.
 */
using System.Xml.Serialization;

namespace TellaDor.Configuration
{
    public class FoscamConfigParam : ConfigParam
    {
        [XmlAttribute]
        public string Url;
        [XmlAttribute]
        public string User;
        [XmlAttribute]
        public string Password;
        [XmlAttribute]
        public string Ip;
        [XmlAttribute]
        public string Port;
    }
}
