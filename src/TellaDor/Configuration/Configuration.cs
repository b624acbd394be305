/*
 * Root of the XML configuration, which XmlSerializer fills from a file: product features, exercise
 * parameters, webcam and Foscam camera entries, and network settings.
 */
using System.IO;
using System.Xml.Serialization;

namespace TellaDor.Configuration
{
    public class Configuration : IConfiguration
    {
        public ProductModel ProductModel { get; set; }
        public ConfigurationDB<ExerciseParam> OriginalSimParametersDB { get; set; }
        public ConfigurationDB<WebcamConfigParam> WebcamConfigurationDB { get; set; }
        public ConfigurationDB<FoscamConfigParam> FoscamConfigurationDB { get; set; }
        public NetworkConfiguration Network { get; set; }

        /// <summary>
        /// Deserializes the whole file; a missing file or malformed XML throws, and the using block
        /// closes the stream either way.
        /// </summary>
        public static Configuration Load(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return (Configuration)new XmlSerializer(typeof(Configuration)).Deserialize(stream);
            }
        }
    }
}
