/*
 * Base for configuration entries, each identified by an ID read from an XML attribute.
 */
using System.Xml.Serialization;

namespace TellaDor.Configuration
{
    public class ConfigParam
    {
        [XmlAttribute]
        public string ID;
    }
}
