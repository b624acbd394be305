// Stand-in for Unity's UNet high-level networking: messages travel as UDP datagrams (type + payload) and are handled in Engine.Tick
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public delegate void NetworkMessageDelegate(NetworkMessage netMsg);

    public class MsgType
    {
        public const short Connect = 32;
        public const short Disconnect = 33;
    }

    public class MessageBase
    {
        public virtual void Serialize(NetworkWriter writer)
        {
        }

        public virtual void Deserialize(NetworkReader reader)
        {
        }
    }

    public class NetworkWriter : BinaryWriter
    {
        public NetworkWriter() : base(new MemoryStream())
        {
        }

        public byte[] ToArray() => ((MemoryStream)BaseStream).ToArray();
    }

    public class NetworkReader : BinaryReader
    {
        public NetworkReader(byte[] buffer) : base(new MemoryStream(buffer))
        {
        }
    }

    public class NetworkMessage
    {
        public short msgType;
        public NetworkConnection conn;
        public NetworkReader reader;

        public TMsg ReadMessage<TMsg>() where TMsg : MessageBase, new()
        {
            TMsg message = new TMsg();
            message.Deserialize(reader);
            return message;
        }

        internal static void Dispatch(Dictionary<short, NetworkMessageDelegate> handlers, NetworkConnection conn, short type, NetworkReader reader)
        {
            NetworkMessageDelegate handler;
            if (handlers.TryGetValue(type, out handler))
            {
                handler(new NetworkMessage { msgType = type, conn = conn, reader = reader });
            }
        }
    }

    public class NetworkConnection
    {
        public readonly int connectionId;
        public readonly string address;
        internal readonly IPEndPoint endPoint;
        private readonly NetworkPeer _peer;
        private readonly Action<NetworkConnection> _dropped;

        internal NetworkConnection(NetworkPeer peer, IPEndPoint endPoint, int connectionId, Action<NetworkConnection> dropped)
        {
            _peer = peer;
            this.endPoint = endPoint;
            this.connectionId = connectionId;
            address = endPoint.Address.ToString();
            _dropped = dropped;
        }

        /// <summary>
        /// Each message goes out as one UDP datagram with no acknowledgement, resend or ordering,
        /// unlike UNet's default reliable channel; a failed send only returns false.
        /// </summary>
        public bool Send(short msgType, MessageBase msg) => _peer.Send(endPoint, msgType, msg);

        public void Disconnect()
        {
            Send(MsgType.Disconnect, new MessageBase());
            _dropped(this);
        }
    }

    internal class NetworkPeer
    {
        private readonly UdpClient _socket;
        private readonly Action<IPEndPoint, short, NetworkReader> _received;
        private bool _closed;

        internal NetworkPeer(int port, Action<IPEndPoint, short, NetworkReader> received)
        {
            _socket = new UdpClient(port);
            _received = received;
            Task.Run(Receive);
        }

        private async Task Receive()
        {
            while (true)
            {
                UdpReceiveResult result;
                try
                {
                    result = await _socket.ReceiveAsync();
                }
                catch (Exception)
                {
                    if (_closed)
                    {
                        return;
                    }
                    continue;
                }
                NetworkReader reader = new NetworkReader(result.Buffer);
                short type = reader.ReadInt16();
                Engine.Messages.Enqueue(() =>
                {
                    if (!_closed)
                    {
                        _received(result.RemoteEndPoint, type, reader);
                    }
                });
            }
        }

        internal bool Send(IPEndPoint to, short type, MessageBase message)
        {
            NetworkWriter writer = new NetworkWriter();
            writer.Write(type);
            message.Serialize(writer);
            byte[] data = writer.ToArray();
            try
            {
                _socket.Send(data, data.Length, to);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal void Close()
        {
            _closed = true;
            _socket.Close();
        }
    }

    public static class NetworkServer
    {
        public static readonly List<NetworkConnection> connections = new List<NetworkConnection>();
        private static readonly Dictionary<short, NetworkMessageDelegate> Handlers = new Dictionary<short, NetworkMessageDelegate>();
        private static NetworkPeer _peer;
        private static int _lastConnectionId;

        /// <summary>
        /// Always returns true; a port that cannot be bound makes the UdpClient constructor throw,
        /// where UNet's Listen returns false.
        /// </summary>
        public static bool Listen(int serverPort)
        {
            _peer = new NetworkPeer(serverPort, Received);
            return true;
        }

        private static void Received(IPEndPoint from, short type, NetworkReader reader)
        {
            NetworkConnection conn = connections.Find(connection => connection.endPoint.Equals(from));
            if (conn == null && type == MsgType.Connect)
            {
                conn = new NetworkConnection(_peer, from, ++_lastConnectionId, connection => connections.Remove(connection));
                connections.Add(conn);
                conn.Send(MsgType.Connect, new MessageBase());
            }
            else if (conn == null || type == MsgType.Connect)
            {
                return;
            }
            if (type == MsgType.Disconnect)
            {
                connections.Remove(conn);
            }
            NetworkMessage.Dispatch(Handlers, conn, type, reader);
        }

        public static void RegisterHandler(short msgType, NetworkMessageDelegate handler) => Handlers[msgType] = handler;

        public static void UnregisterHandler(short msgType) => Handlers.Remove(msgType);

        public static void SendToAll(short msgType, MessageBase msg)
        {
            foreach (NetworkConnection connection in connections)
            {
                connection.Send(msgType, msg);
            }
        }

        public static void Shutdown()
        {
            if (_peer == null)
            {
                return;
            }
            SendToAll(MsgType.Disconnect, new MessageBase());
            connections.Clear();
            Handlers.Clear();
            _peer.Close();
            _peer = null;
        }
    }

    public class NetworkClient
    {
        private readonly Dictionary<short, NetworkMessageDelegate> _handlers = new Dictionary<short, NetworkMessageDelegate>();
        private NetworkPeer _peer;
        private NetworkConnection _connection;

        public bool isConnected { get; private set; }

        public void Connect(string serverIp, int serverPort)
        {
            _peer = new NetworkPeer(0, Received);
            // Takes only a literal IP address, and a host name makes IPAddress.Parse throw, while
            // UNet's Connect also resolves host names.
            _connection = new NetworkConnection(_peer, new IPEndPoint(IPAddress.Parse(serverIp), serverPort), 0, connection => isConnected = false);
            _connection.Send(MsgType.Connect, new MessageBase());
        }

        private void Received(IPEndPoint from, short type, NetworkReader reader)
        {
            if (type == MsgType.Connect || type == MsgType.Disconnect)
            {
                isConnected = type == MsgType.Connect;
            }
            NetworkMessage.Dispatch(_handlers, _connection, type, reader);
        }

        public void RegisterHandler(short msgType, NetworkMessageDelegate handler) => _handlers[msgType] = handler;

        public void UnregisterHandler(short msgType) => _handlers.Remove(msgType);

        public bool Send(short msgType, MessageBase msg) => isConnected && _connection.Send(msgType, msg);

        public void Disconnect()
        {
            if (_peer == null)
            {
                return;
            }
            Send(MsgType.Disconnect, new MessageBase());
            isConnected = false;
            _peer.Close();
            _peer = null;
        }
    }
}
