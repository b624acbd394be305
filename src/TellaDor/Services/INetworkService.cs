/*
 * Contract for the client's connect and disconnect events and for sending and receiving UDP text
 * messages together with an IP address.
 */
using System;
using UnityEngine.Networking;

namespace TellaDor.Services
{
    public interface INetworkService
    {
        event Action<NetworkConnection> OnClientConnected;
        event Action<NetworkConnection> OnClientDisconnected;
        event Action<string, string> OnUdpMessageReceived;
        void SendUdpMessage(string msg, string ip);
    }
}
