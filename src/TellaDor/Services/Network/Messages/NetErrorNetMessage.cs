/*
 * Network message carrying one NetError, written and read as a 32-bit int of its enum value.
 */
using UnityEngine.Networking;

namespace TellaDor.Services.Network.Messages
{
    public class NetErrorNetMessage : BaseNetMessage
    {
        public NetError Error;

        public override void Serialize(NetworkWriter writer) => writer.Write((int)Error);

        public override void Deserialize(NetworkReader reader) => Error = (NetError)reader.ReadInt32();
    }
}
