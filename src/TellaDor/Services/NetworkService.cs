/*
 * Owns the high-level network client, a UDP text channel and, in simulation mode, a listening
 * server. The constructor creates the client and turns its connect and disconnect messages into
 * the OnClientConnected and OnClientDisconnected events. GlobalInitialization, which needs the
 * injected configuration, context and mode, publishes the remote address and serial number as
 * context variables, starts UDP listening, starts the server when simulating, connects the client
 * and reports ready. Dispose undoes this only after that has run.
 */
using System;
using TellaDor.Configuration;
using TellaDor.Services.Network;
using TellaDor.SimulatorModes;
using UnityEngine.Networking;
using Zenject;

namespace TellaDor.Services
{
    public class NetworkService : INetworkService, IService
    {
        [Inject]
        private IConfiguration _configuration;
        [Inject]
        private IContextService _contextService;
        [Inject]
        private ISimulatorModes _simulatorModes;

        private readonly UDPClient _udpClient = new UDPClient();

        public NetworkService()
        {
            Client = new NetworkClient();
            // Client exists from construction on, so NetworkMessageService can read it and add its
            // handlers before GlobalInitialization runs.
            Client.RegisterHandler(MsgType.Connect, OnConnected);
            Client.RegisterHandler(MsgType.Disconnect, OnDisconnected);
        }

        public NetworkClient Client { get; private set; }

        public string ServiceName => "NetworkService";

        public bool IsServiceReady { get; private set; }

        public event ServiceReady OnServiceReady;
        /// <summary>
        /// Subscriptions are discarded, so a failure handler is never called; GlobalInitialization
        /// reports only success.
        /// </summary>
        public event ServiceInitializationFailed OnServiceFailed
        {
            add { }
            remove { }
        }

        public event Action<NetworkConnection> OnClientConnected;
        public event Action<NetworkConnection> OnClientDisconnected;
        public event Action<string, string> OnUdpMessageReceived;

        public void GlobalInitialization()
        {
            NetworkConfiguration network = _configuration.Network;
            _contextService.SetVariableValue("Remote_IP", network.RemoteAddress);
            _contextService.SetVariableValue("Remote_Serial_Number", network.RemoteSerialNumber);

            _udpClient.OnMessageReceived += OnUdpMessage;
            _udpClient.StartListener(network.UdpPort);

            // Only simulation mode listens; a PI_REQUEST_DISCONNECT from a peer then closes that
            // peer's connection.
            if (_simulatorModes.IsSimulationMode())
            {
                NetworkServer.Listen(network.ServerPort);
                NetworkServer.RegisterHandler(NetMessageType.PI_REQUEST_DISCONNECT, OnRequestDisconnect);
            }

            // Connects in every mode, and IsServiceReady is set straight after, without waiting
            // for the server to answer.
            Client.Connect(network.RemoteAddress, network.ServerPort);
            IsServiceReady = true;

            if (ObjectUtil.IsNotNull(OnServiceReady))
            {
                OnServiceReady(this);
            }
        }

        public void SendUdpMessage(string msg, string ip) => _udpClient.SendMessage(msg, ip, _configuration.Network.UdpRemotePort);

        private void OnUdpMessage(string msg, string ip)
        {
            if (ObjectUtil.IsNotNull(OnUdpMessageReceived))
            {
                OnUdpMessageReceived(msg, ip);
            }
        }

        private void OnRequestDisconnect(NetworkMessage netMsg) => netMsg.conn.Disconnect();

        private void OnConnected(NetworkMessage netMsg)
        {
            if (ObjectUtil.IsNotNull(OnClientConnected))
            {
                OnClientConnected(netMsg.conn);
            }
        }

        private void OnDisconnected(NetworkMessage netMsg)
        {
            if (ObjectUtil.IsNotNull(OnClientDisconnected))
            {
                OnClientDisconnected(netMsg.conn);
            }
        }

        public void Dispose()
        {
            // Does nothing unless GlobalInitialization has run, and clears the flag first, so a
            // second Dispose returns at once.
            if (!IsServiceReady)
            {
                return;
            }

            IsServiceReady = false;
            _udpClient.Close();
            Client.Disconnect();

            // Shuts the server down only in simulation mode, matching where GlobalInitialization
            // started it.
            if (_simulatorModes.IsSimulationMode())
            {
                NetworkServer.Shutdown();
            }
        }
    }
}
