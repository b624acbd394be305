/*
 * Handle for one client handler registration, compared by reference, that keeps the message type
 * it was registered under.
 */
namespace TellaDor.Services.Network
{
    public class NetworkMessageID
    {
        public NetworkMessageID(short messageType) => MessageType = messageType;

        public short MessageType { get; private set; }
    }
}
