/*
 * Routes typed messages between the NetworkService's client and the static NetworkServer. On the
 * client side, the first request for a type installs one low-level handler. That handler
 * deserializes each message once and passes it to every callback stored for the type, so listeners
 * can share a type and be removed one by one by their NetworkMessageID. Server-side calls go
 * straight to NetworkServer, including a relay that re-sends a message to the other connections.
 * NET_ERROR messages become the onNetError event from construction on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TellaDor.Services.Network;
using TellaDor.Services.Network.Messages;
using UnityEngine.Networking;

namespace TellaDor.Services
{
    public class NetworkMessageService : INetworkMessageService
    {
        private readonly NetworkClient _client;
        /// <summary>
        /// Maps a message type to its callbacks, each keyed by its own NetworkMessageID; an entry
        /// exists only once the low-level client handler for that type is installed.
        /// </summary>
        private readonly Dictionary<short, Dictionary<NetworkMessageID, Action<BaseNetMessage>>> _clientHandlers = new Dictionary<short, Dictionary<NetworkMessageID, Action<BaseNetMessage>>>();

        public NetworkMessageService(NetworkService networkService)
        {
            _client = networkService.Client;
            // Hooked in the constructor so NET_ERROR reaches onNetError before anything else
            // registers; its ID is not kept, so this callback is never removed.
            RegisterClientMessageHandler<NetErrorNetMessage>(NetMessageType.NET_ERROR, OnNetError);
        }

        public event Action<NetError> onNetError;

        public void RegisterServerBroadcastOthers<T>(short type) where T : BaseNetMessage, new()
        {
            NetworkServer.RegisterHandler(type, netMsg =>
            {
                T message = netMsg.ReadMessage<T>();
                // Skips null entries and the sending connection, so the message object read once
                // is re-sent to everyone but its sender.
                foreach (NetworkConnection connection in NetworkServer.connections.Where(connection => connection != null && connection != netMsg.conn))
                {
                    connection.Send(type, message);
                }
            });
        }

        public NetworkMessageID RegisterClientMessageHandler<T>(short type, Action<BaseNetMessage> handler) where T : BaseNetMessage, new()
        {
            // Only the first registration of a type hooks the client; later ones only add to the
            // inner dictionary, which the installed handler reads on every message.
            if (!_clientHandlers.ContainsKey(type))
            {
                _clientHandlers[type] = new Dictionary<NetworkMessageID, Action<BaseNetMessage>>();
                _client.RegisterHandler(type, netMsg =>
                {
                    T message = netMsg.ReadMessage<T>();
                    // Copies the callbacks first, so a callback that registers or unregisters
                    // during dispatch does not change the collection being iterated; every
                    // callback gets the same message instance.
                    foreach (Action<BaseNetMessage> registered in _clientHandlers[type].Values.ToList())
                    {
                        registered(message);
                    }
                });
            }

            NetworkMessageID id = new NetworkMessageID(type);
            _clientHandlers[type][id] = handler;
            return id;
        }

        /// <summary>
        /// Removes only this registration and leaves the low-level client handler installed;
        /// removing the same ID twice does nothing.
        /// </summary>
        public void UnRegisterClientMessageHandler(NetworkMessageID id) => _clientHandlers[id.MessageType].Remove(id);

        public void RegisterServerMessageHandler(short type, NetworkMessageDelegate handler) => NetworkServer.RegisterHandler(type, handler);

        public void UnRegisterServerMessageHandler(short type) => NetworkServer.UnregisterHandler(type);

        public void ClientSendMessageToServer(short type) => ClientSendMessageToServer(type, new EmptyNetMessage());

        public void ClientSendMessageToServer(short type, BaseNetMessage message) => _client.Send(type, message);

        public void ServerSendMessageToAll(short type, BaseNetMessage message) => NetworkServer.SendToAll(type, message);

        private void OnNetError(BaseNetMessage message)
        {
            if (ObjectUtil.IsNotNull(onNetError))
            {
                onNetError(((NetErrorNetMessage)message).Error);
            }
        }
    }
}
