namespace TellaDor.Services.Network.Messages
{
    public class EmptyNetMessage : BaseNetMessage
    {
    }
}
