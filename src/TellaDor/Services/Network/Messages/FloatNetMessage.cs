using UnityEngine.Networking;

namespace TellaDor.Services.Network.Messages
{
    public class FloatNetMessage : BaseNetMessage
    {
        public float value;

        public FloatNetMessage()
        {
        }

        public FloatNetMessage(float value) => this.value = value;

        public override void Serialize(NetworkWriter writer) => writer.Write(value);

        public override void Deserialize(NetworkReader reader) => value = reader.ReadSingle();
    }
}
