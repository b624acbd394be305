using UnityEngine.Networking;

namespace TellaDor.Services.Network.Messages
{
    public abstract class BaseNetMessage : MessageBase
    {
    }
}
