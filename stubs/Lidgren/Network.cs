// Replaces Lidgren.Network, which no registry here serves, with the members that this game calls. It
// was written from its callers here, and nothing in it is taken from the library itself. A message
// is one length-prefixed frame on a TCP connection, which keeps the order that ReliableOrdered asks.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Lidgren.Network
{
    public enum NetDeliveryMethod { ReliableOrdered }
    public enum NetIncomingMessageType { StatusChanged, Data }
    public enum NetConnectionStatus { InitiatedConnect, Connected, Disconnected }

    public class NetPeerConfiguration
    {
        /// <summary>
        /// The identifier is ignored here, so any two peers connect; Lidgren connects only peers
        /// whose identifiers match.
        /// </summary>
        public NetPeerConfiguration(string appIdentifier)
        {
        }

        public int Port { get; set; }
    }

    /// <summary>
    /// What NetServer and NetClient share: messages that socket threads receive wait in a
    /// thread-safe queue until the game reads them.
    /// </summary>
    public class NetPeer
    {
        readonly ConcurrentQueue<NetIncomingMessage> received = new ConcurrentQueue<NetIncomingMessage>();
        protected readonly NetPeerConfiguration config;
        bool started;

        public NetPeer(NetPeerConfiguration config)
        {
            this.config = config;
        }

        public void Start()
        {
            if (started) return;
            started = true;
            OnStart();
        }

        protected virtual void OnStart() { }

        public NetOutgoingMessage CreateMessage() => new NetOutgoingMessage();

        public NetIncomingMessage ReadMessage()
        {
            received.TryDequeue(out NetIncomingMessage message);
            return message;
        }

        /// <summary>
        /// Does nothing here; Lidgren returns the message to a pool for reuse.
        /// </summary>
        public void Recycle(NetIncomingMessage message) { }

        protected void Background(ThreadStart work)
        {
            new Thread(work) { IsBackground = true }.Start();
        }

        internal void StatusChanged()
        {
            // A status message here has no bytes to read; Lidgren's carries the new status and a
            // reason string.
            received.Enqueue(new NetIncomingMessage(NetIncomingMessageType.StatusChanged, new byte[0]));
        }

        /// <summary>Queues each frame that the connection receives until it closes.</summary>
        protected void Receive(NetConnection connection)
        {
            StatusChanged();
            Background(() =>
            {
                BinaryReader reader = new BinaryReader(connection.stream);
                try
                {
                    while (true)
                        received.Enqueue(new NetIncomingMessage(NetIncomingMessageType.Data, reader.ReadBytes(reader.ReadInt32())));
                }
                catch (IOException) { }
                connection.Status = NetConnectionStatus.Disconnected;
                StatusChanged();
            });
        }
    }

    public class NetServer : NetPeer
    {
        readonly List<NetConnection> connections = new List<NetConnection>();

        public NetServer(NetPeerConfiguration config) : base(config) { }

        protected override void OnStart()
        {
            TcpListener listener = new TcpListener(IPAddress.Any, config.Port);
            listener.Start();
            Background(() =>
            {
                while (true)
                {
                    NetConnection connection = new NetConnection();
                    connection.Open(listener.AcceptTcpClient());
                    lock (connections) connections.Add(connection);
                    Receive(connection);
                }
            });
        }

        public void SendToAll(NetOutgoingMessage message, NetDeliveryMethod method)
        {
            // A copy, so that a player who joins meanwhile does not break the loop.
            NetConnection[] recipients;
            lock (connections) recipients = connections.ToArray();
            foreach (NetConnection recipient in recipients)
                recipient.Send(message);
        }
    }

    public class NetClient : NetPeer
    {
        NetConnection connection;

        public NetClient(NetPeerConfiguration config) : base(config) { }

        public NetConnectionStatus ConnectionStatus => connection?.Status ?? NetConnectionStatus.Disconnected;

        /// <summary>Connects in the background, as the library does; ConnectionStatus tells how it went.</summary>
        public NetConnection Connect(string host, int port)
        {
            NetConnection opening = connection = new NetConnection();
            Background(() =>
            {
                try
                {
                    opening.Open(new TcpClient(host, port));
                }
                catch (SocketException)
                {
                    opening.Status = NetConnectionStatus.Disconnected;
                    StatusChanged();
                    return;
                }
                Receive(opening);
            });
            return opening;
        }

        /// <summary>
        /// The delivery method is ignored here, as it is in SendToAll; Lidgren delivers by the
        /// method it is given.
        /// </summary>
        public void SendMessage(NetOutgoingMessage message, NetDeliveryMethod method)
        {
            connection.Send(message);
        }
    }

    public class NetConnection
    {
        internal NetworkStream stream;
        internal volatile NetConnectionStatus Status = NetConnectionStatus.InitiatedConnect;

        internal void Open(TcpClient client)
        {
            client.NoDelay = true;
            stream = client.GetStream();
            Status = NetConnectionStatus.Connected;
        }

        /// <summary>Writes one frame; a peer that has gone is not an error, as in the library.</summary>
        internal void Send(NetOutgoingMessage message)
        {
            byte[] data = message.data.ToArray();
            try
            {
                BinaryWriter writer = new BinaryWriter(stream);
                writer.Write(data.Length);
                writer.Write(data);
            }
            catch (IOException) { }
        }
    }

    public class NetOutgoingMessage
    {
        internal readonly MemoryStream data = new MemoryStream();
        readonly BinaryWriter writer;

        internal NetOutgoingMessage()
        {
            writer = new BinaryWriter(data);
        }

        public void Write(byte source) => writer.Write(source);
        /// <summary>
        /// Writes a whole byte here; Lidgren packs a bool into one bit.
        /// </summary>
        public void Write(bool source) => writer.Write(source);
        public void Write(float source) => writer.Write(source);
        public void Write(int source) => writer.Write(source);
        public void Write(string source) => writer.Write(source);
    }

    public class NetIncomingMessage
    {
        readonly BinaryReader reader;

        internal NetIncomingMessage(NetIncomingMessageType type, byte[] data)
        {
            MessageType = type;
            reader = new BinaryReader(new MemoryStream(data));
        }

        public NetIncomingMessageType MessageType { get; }

        public byte ReadByte() => reader.ReadByte();
        public bool ReadBoolean() => reader.ReadBoolean();
        public float ReadFloat() => reader.ReadSingle();
        public int ReadInt32() => reader.ReadInt32();
        public string ReadString() => reader.ReadString();
    }
}
