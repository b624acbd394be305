/*
 * One value of an exercise parameter with four feature flags stored as strings; an absent
 * attribute keeps "0".
 */
using System.Xml.Serialization;

namespace TellaDor.Configuration
{
    public class ExerciseParamValue
    {
        [XmlAttribute]
        public string Value;
        [XmlAttribute]
        public string HasLateralAdherence = "0";
        [XmlAttribute]
        public string HasWeatherModifiers = "0";
        [XmlAttribute]
        public string HasCrossingEntities = "0";
        [XmlAttribute]
        public string HasTerrainModifiers = "0";
    }
}
