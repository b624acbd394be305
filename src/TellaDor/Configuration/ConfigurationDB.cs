/*
 * Generic list of XML Param elements, with lookup by ID.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace TellaDor.Configuration
{
    public class ConfigurationDB<T> where T : ConfigParam
    {
        [XmlElement("Param")]
        public List<T> Params = new List<T>();

        /// <summary>
        /// Returns the first match or null; with duplicate IDs the earliest one wins.
        /// </summary>
        public T GetParamByID(string id) => Params.FirstOrDefault(param => param.ID == id);
    }
}
