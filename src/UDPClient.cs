/*
 * Receives UDP datagrams on one port through an asynchronous receive loop. Each datagram is
 * decoded as ASCII and raised with its sender's address. Sending uses a short-lived socket per
 * message. StartListener must be called before Close, since Close uses the client it creates.
 */
using System;
using System.Net;
using System.Text;
using System.Net.Sockets;

public class UDPClient {

    UdpClient client;
    public event Action<string, string> OnMessageReceived;
    int listenerPort;

    public void StartListener(int port)
    {
        listenerPort = port;
        client = new UdpClient(port);
        client.BeginReceive(Receive, null);
    }

    public void Close()
    {
        client.Close();
    }

    void Receive(IAsyncResult ar)
    {
        // After Close, a pending callback can still run; this returns without touching the closed
        // socket.
        if (client?.Client == null) {
            return;
        }
        
        IPEndPoint ip = new IPEndPoint(IPAddress.Any, listenerPort);
        try
        {
            // EndReceive overwrites ip with the sender's endpoint, which is reported alongside the
            // message.
            byte[] bytes = client.EndReceive(ar, ref ip);

            string message = Encoding.ASCII.GetString(bytes, 0, bytes.Length);

            // The event is raised on the asynchronous receive callback's thread, not the Unity
            // main thread.
            if(OnMessageReceived != null)
                OnMessageReceived(message, ip.Address.ToString());

            // The next receive is armed only after a datagram is handled. A socket error or
            // disposal ends the loop silently.
            client.BeginReceive(Receive, null);
        }
        catch (SocketException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
    }

    public void SendMessage(string message, string ip, int port)
    {
        using Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
        byte[] data = Encoding.ASCII.GetBytes(message);
        // IPAddress.Parse throws if ip is not a valid address string.
        IPEndPoint remoteep = new IPEndPoint(IPAddress.Parse(ip), port);
        socket.SendTo(data, remoteep);
    }
}
