/*
 * Exercise parameter entry holding the list of its Value elements from XML.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TellaDor.Configuration
{
    public class ExerciseParam : ConfigParam
    {
        [XmlElement("Value")]
        public List<ExerciseParamValue> Values = new List<ExerciseParamValue>();
    }
}
