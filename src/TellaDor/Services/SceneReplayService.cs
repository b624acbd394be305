/*
 * Loads a replay header from an XML file at the given path and keeps the last one loaded. Before
 * any load it holds a header whose fields are all "-", and a failed load keeps the previous
 * header.
 */
using System.IO;
using System.Xml.Serialization;

namespace TellaDor.Services
{
    public class SceneReplayService : ISceneReplayService
    {
        public ReplayHeader CurrentReplayHeader { get; private set; } = new ReplayHeader();

        public void Load(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                CurrentReplayHeader = (ReplayHeader)new XmlSerializer(typeof(ReplayHeader)).Deserialize(stream);
            }
        }
    }
}
