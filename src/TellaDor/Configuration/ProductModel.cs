/*
 * Product feature switches read as boolean XML attributes, each false when absent; the values must
 * be XML booleans (true, false, 1 or 0).
 */
using System.Xml.Serialization;

namespace TellaDor.Configuration
{
    public class ProductModel
    {
        [XmlAttribute]
        public bool IsPI;
        [XmlAttribute]
        public bool ProductHasLateralAdherence;
        [XmlAttribute]
        public bool ProductEnvironmentModifiers;
        [XmlAttribute]
        public bool ProductHasWindPanel;
        [XmlAttribute]
        public bool HasPlatform;
        [XmlAttribute]
        public bool HasForceFeedback;
    }
}
