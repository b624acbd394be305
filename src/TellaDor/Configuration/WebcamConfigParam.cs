/*
 * Webcam entry naming a capture device through an XML attribute.
 */
using System.Xml.Serialization;

namespace TellaDor.Configuration
{
    public class WebcamConfigParam : ConfigParam
    {
        [XmlAttribute]
        public string DeviceName;
    }
}
