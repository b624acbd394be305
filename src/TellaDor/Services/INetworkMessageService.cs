/*
 * Contract for typed network messaging on both sides of a session. Clients register a callback per
 * message type and get back an ID that removes it. Servers register raw handlers or relay a type
 * to the other connections. Either side sends a message by its short type number, and network
 * errors reach listeners through an event that carries a NetError.
 */
using System;
using TellaDor.Services.Network;
using TellaDor.Services.Network.Messages;
using UnityEngine.Networking;

namespace TellaDor.Services
{
    public enum NetError
    {
        ENVIRONMENT
    }

    public interface INetworkMessageService
    {
        event Action<NetError> onNetError;
        void RegisterServerBroadcastOthers<T>(short type) where T : BaseNetMessage, new();
        NetworkMessageID RegisterClientMessageHandler<T>(short type, Action<BaseNetMessage> handler) where T : BaseNetMessage, new();
        void UnRegisterClientMessageHandler(NetworkMessageID id);
        void RegisterServerMessageHandler(short type, NetworkMessageDelegate handler);
        void UnRegisterServerMessageHandler(short type);
        void ClientSendMessageToServer(short type);
        void ClientSendMessageToServer(short type, BaseNetMessage message);
        void ServerSendMessageToAll(short type, BaseNetMessage message);
    }
}
