/*
 * Short message type numbers for client and server handlers, 100 to 106, which keeps them clear of
 * MsgType.Connect (32) and MsgType.Disconnect (33).
 */
namespace TellaDor.Services.Network
{
    public static class NetMessageType
    {
        public const short PI_LEAVING_SESSION = 100;
        public const short PI_CLOSED = 101;
        public const short SIM_CLOSE_SESSION = 102;
        public const short PI_REQUEST_DISCONNECT = 103;
        public const short SESSIONTIME_REQUEST = 104;
        public const short SESSIONTIME_RESPONSE = 105;
        public const short NET_ERROR = 106;
    }
}
