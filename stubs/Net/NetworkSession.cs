// Replacement of XNA's Microsoft.Xna.Framework.Net over TCP on this machine (settings
// WORLDCREATOR_NET_HOST / WORLDCREATOR_NET_PORT, defaults localhost and 31370). The host of a
// SystemLink or PlayerMatch session listens at that address; Find asks it for its session and Join
// connects to it. The host passes every gamer joining or leaving, ready flag, game start and packet
// on to the other processes; when the host leaves, the session ends for them. Network threads only
// queue what arrives: Update() applies it and raises the events on the thread that calls it. As on
// the Xbox, BeginCreate and BeginFind call back on the game's thread, from GamerServicesComponent.
// Invites never arrive: there is no Xbox LIVE service here, so InviteAccepted never fires and
// JoinInvited fails. SimulatedLatency and SimulatedPacketLoss are kept but not simulated.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    public sealed class NetworkSession : IDisposable
    {
        private const byte Everyone = 255;

        private readonly object sync = new object();
        private readonly NetworkSessionType sessionType;
        private readonly int privateGamerSlots;
        private readonly byte machine;
        private readonly List<Connection> connections = new List<Connection>();
        private readonly Queue<Frame> frames = new Queue<Frame>();
        private readonly List<Action> events = new List<Action>();
        private readonly Stopwatch clock = Stopwatch.StartNew();
        private TcpListener listener;
        private byte nextMachine = 1;
        private int bytesSent, bytesReceived;
        private GamerCollection<NetworkGamer> allGamers = new GamerCollection<NetworkGamer>(new List<NetworkGamer>());
        private GamerCollection<LocalNetworkGamer> localGamers = new GamerCollection<LocalNetworkGamer>(new List<LocalNetworkGamer>());

        private NetworkSession(NetworkSessionType sessionType, int maxGamers, int privateGamerSlots, byte machine, NetworkSessionState state)
        {
            this.sessionType = sessionType;
            this.privateGamerSlots = privateGamerSlots;
            this.machine = machine;
            MaxGamers = maxGamers;
            SessionState = state;
        }

        #region Events and properties

        public event EventHandler<GameStartedEventArgs> GameStarted;
        public event EventHandler<GamerJoinedEventArgs> GamerJoined;
        public event EventHandler<GamerLeftEventArgs> GamerLeft;
        public event EventHandler<NetworkSessionEndedEventArgs> SessionEnded;
#pragma warning disable CS0067 // the game never ends a game (EndGame), and no invite arrives here
        public event EventHandler<GameEndedEventArgs> GameEnded;
        public static event EventHandler<InviteAcceptedEventArgs> InviteAccepted;
#pragma warning restore CS0067

        public GamerCollection<NetworkGamer> AllGamers { get { return allGamers; } }
        public GamerCollection<LocalNetworkGamer> LocalGamers { get { return localGamers; } }
        public NetworkGamer Host { get { return allGamers.FirstOrDefault(g => g.IsHost); } }
        public bool IsHost { get { return machine == 0; } }
        public NetworkSessionState SessionState { get; private set; }
        public bool AllowJoinInProgress { get; set; }
        public int MaxGamers { get; }
        public bool IsDisposed { get; private set; }
        public int BytesPerSecondSent { get; private set; }
        public int BytesPerSecondReceived { get; private set; }
        public TimeSpan SimulatedLatency { get; set; }
        public float SimulatedPacketLoss { get; set; }

        #endregion

        #region Create, find, join

        /// <summary>
        /// Every session type opens a TCP listener here, LocalOnly too, and sessionProperties is
        /// ignored. In XNA a LocalOnly session uses no network, and the properties are published
        /// with the session so that searches can match on them.
        /// </summary>
        public static NetworkSession Create(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers, int maxGamers, int privateGamerSlots, NetworkSessionProperties sessionProperties)
        {
            NetworkSession session = new NetworkSession(sessionType, maxGamers, privateGamerSlots, 0, NetworkSessionState.Lobby);
            IPAddress[] addresses = Dns.GetHostAddresses(Address());
            session.listener = new TcpListener(addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork) ?? addresses[0], Port());
            session.listener.Start();
            foreach (SignedInGamer gamer in localGamers)
                session.AddLocalGamer(gamer);
            Thread accepting = new Thread(session.Accept);
            accepting.IsBackground = true;
            accepting.Start();
            return session;
        }

        public static IAsyncResult BeginCreate(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers, int maxGamers, int privateGamerSlots, NetworkSessionProperties sessionProperties, AsyncCallback callback, object asyncState)
        {
            return new NetworkAsyncResult(() => Create(sessionType, localGamers, maxGamers, privateGamerSlots, sessionProperties), callback, asyncState);
        }

        public static NetworkSession EndCreate(IAsyncResult result)
        {
            return (NetworkSession)((NetworkAsyncResult)result).End();
        }

        // Asks the host address for its session: none there gives an empty collection.
        public static AvailableNetworkSessionCollection Find(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers, NetworkSessionProperties searchProperties)
        {
            // searchProperties is ignored, and at most one session can be found: the one at the
            // configured address. XNA's Find can return several sessions and filters them by the
            // search properties.
            List<AvailableNetworkSession> found = new List<AvailableNetworkSession>();
            try
            {
                Connection host = Connect();
                host.Send(Frame.Find, new byte[0]);
                BinaryReader info = host.Receive().Read();
                host.Close();
                if ((NetworkSessionType)info.ReadByte() == sessionType)
                    found.Add(new AvailableNetworkSession(sessionType, localGamers.ToList(), info.ReadString(), info.ReadInt32()));
            }
            catch (SocketException) { }
            catch (IOException) { }
            return new AvailableNetworkSessionCollection(found);
        }

        public static IAsyncResult BeginFind(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers, NetworkSessionProperties searchProperties, AsyncCallback callback, object asyncState)
        {
            return new NetworkAsyncResult(() => Find(sessionType, localGamers, searchProperties), callback, asyncState);
        }

        public static AvailableNetworkSessionCollection EndFind(IAsyncResult result)
        {
            return (AvailableNetworkSessionCollection)((NetworkAsyncResult)result).End();
        }

        // Blocks until the host has taken the gamers of the search in (in its Update) or refused them.
        public static NetworkSession Join(AvailableNetworkSession availableSession)
        {
            Connection host = null;
            Frame reply;
            try
            {
                host = Connect();
                host.Send(Frame.Join, Frame.Build(w =>
                {
                    w.Write((byte)availableSession.LocalGamers.Count);
                    foreach (SignedInGamer gamer in availableSession.LocalGamers)
                        w.Write(gamer.Gamertag);
                }));
                reply = host.Receive();
            }
            catch (Exception e) when (e is SocketException || e is IOException)
            {
                if (host != null)
                    host.Close();
                throw JoinFailed(NetworkSessionJoinError.SessionNotFound);
            }

            BinaryReader welcome = reply.Read();
            if (reply.Type == Frame.Refused)
            {
                host.Close();
                throw JoinFailed((NetworkSessionJoinError)welcome.ReadByte());
            }

            int maxGamers = welcome.ReadInt32();
            byte machine = welcome.ReadByte();
            NetworkSessionState state = (NetworkSessionState)welcome.ReadByte();
            NetworkSession session = new NetworkSession(availableSession.SessionType, maxGamers, 0, machine, state);
            int count = welcome.ReadByte();
            for (int i = 0; i < count; i++)
            {
                byte id = welcome.ReadByte();
                string gamertag = welcome.ReadString();
                NetworkGamer gamer = id / 4 == machine ? new LocalNetworkGamer(session, id, gamertag) : new NetworkGamer(session, id, gamertag, host);
                gamer.isReady = welcome.ReadBoolean();
                session.AddGamer(gamer);
            }

            host.Client.ReceiveTimeout = 0;
            host.Joined = true;
            session.connections.Add(host);
            host.StartReading(session);
            return session;
        }

        // No invite arrives here (no Xbox LIVE service), so there is no invited session to join.
        public static NetworkSession JoinInvited(IEnumerable<SignedInGamer> localGamers)
        {
            throw JoinFailed(NetworkSessionJoinError.SessionNotFound);
        }

        private static NetworkSessionJoinException JoinFailed(NetworkSessionJoinError error)
        {
            return new NetworkSessionJoinException("Could not join the session: " + error, error);
        }

        private static string Address()
        {
            string host = Environment.GetEnvironmentVariable("WORLDCREATOR_NET_HOST");
            return string.IsNullOrEmpty(host) ? "localhost" : host;
        }

        private static int Port()
        {
            string port = Environment.GetEnvironmentVariable("WORLDCREATOR_NET_PORT");
            return string.IsNullOrEmpty(port) ? 31370 : int.Parse(port);
        }

        // The host answers a search at once and a join in its next Update.
        private static Connection Connect()
        {
            TcpClient client = new TcpClient();
            client.ReceiveTimeout = 5000;
            client.Connect(Address(), Port());
            return new Connection(client);
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    Connection connection = new Connection(listener.AcceptTcpClient());
                    lock (sync)
                    {
                        if (IsDisposed)
                        {
                            connection.Close();
                            return;
                        }
                        connections.Add(connection);
                    }
                    connection.StartReading(this);
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { } // the listener stopped before it was asked
        }

        #endregion

        #region Gamers and game

        public void AddLocalGamer(SignedInGamer gamer)
        {
            LocalNetworkGamer local = new LocalNetworkGamer(this, (byte)(machine * 4 + localGamers.Count), gamer.Gamertag);
            AddGamer(local);
            Broadcast(Frame.Joined, Describe(local), null);
        }

        public void StartGame()
        {
            SessionState = NetworkSessionState.Playing;
            Broadcast(Frame.Started, new byte[0], null);
            Raise(() => GameStarted?.Invoke(this, new GameStartedEventArgs()));
        }

        internal void SetReady(NetworkGamer gamer, bool value)
        {
            gamer.isReady = value;
            Broadcast(Frame.Ready, new byte[] { gamer.Id, (byte)(value ? 1 : 0) }, null);
        }

        private void AddGamer(NetworkGamer gamer)
        {
            allGamers = new GamerCollection<NetworkGamer>(allGamers.Concat(new[] { gamer }).ToList());
            if (gamer is LocalNetworkGamer local)
                localGamers = new GamerCollection<LocalNetworkGamer>(localGamers.Concat(new[] { local }).ToList());
            Raise(() => GamerJoined?.Invoke(this, new GamerJoinedEventArgs(gamer)));
        }

        private void RemoveGamer(NetworkGamer gamer)
        {
            allGamers = new GamerCollection<NetworkGamer>(allGamers.Where(g => g != gamer).ToList());
            Raise(() => GamerLeft?.Invoke(this, new GamerLeftEventArgs(gamer)));
        }

        private NetworkGamer FindGamer(byte id)
        {
            return allGamers.FirstOrDefault(g => g.Id == id);
        }

        private static byte[] Describe(NetworkGamer gamer)
        {
            return Frame.Build(w =>
            {
                w.Write(gamer.Id);
                w.Write(gamer.Gamertag);
                w.Write(gamer.isReady);
            });
        }

        private void Raise(Action raise)
        {
            lock (sync)
                events.Add(raise);
        }

        #endregion

        #region Update

        internal void Post(Frame frame)
        {
            Interlocked.Add(ref bytesReceived, frame.Payload.Length + 5);
            if (frame.Type == Frame.Find)
            {
                frame.From.Send(Frame.Info, Frame.Build(w =>
                {
                    w.Write((byte)sessionType);
                    w.Write(Host.Gamertag);
                    w.Write(MaxGamers - privateGamerSlots - allGamers.Count);
                }));
                return;
            }
            lock (sync)
                frames.Enqueue(frame);
        }

        public void Update()
        {
            List<Frame> arrived;
            lock (sync)
            {
                arrived = new List<Frame>(frames);
                frames.Clear();
            }
            foreach (Frame frame in arrived)
                Apply(frame);

            if (clock.Elapsed.TotalSeconds >= 1)
            {
                BytesPerSecondSent = (int)(Interlocked.Exchange(ref bytesSent, 0) / clock.Elapsed.TotalSeconds);
                BytesPerSecondReceived = (int)(Interlocked.Exchange(ref bytesReceived, 0) / clock.Elapsed.TotalSeconds);
                clock.Restart();
            }

            List<Action> raised;
            lock (sync)
            {
                raised = new List<Action>(events);
                events.Clear();
            }
            foreach (Action raise in raised)
            {
                if (!IsDisposed)
                    raise();
            }
        }

        // On the host, what comes from one process is passed on to the others.
        private void Apply(Frame frame)
        {
            BinaryReader payload = frame.Read();
            switch (frame.Type)
            {
                case Frame.Join:
                    AcceptJoin(frame.From, payload);
                    break;
                case Frame.Joined:
                    NetworkGamer joined = new NetworkGamer(this, payload.ReadByte(), payload.ReadString(), frame.From);
                    joined.isReady = payload.ReadBoolean();
                    AddGamer(joined);
                    Broadcast(Frame.Joined, frame.Payload, frame.From);
                    break;
                case Frame.Left:
                    RemoveGamer(FindGamer(payload.ReadByte()));
                    break;
                case Frame.Ready:
                    FindGamer(payload.ReadByte()).isReady = payload.ReadBoolean();
                    Broadcast(Frame.Ready, frame.Payload, frame.From);
                    break;
                case Frame.Started:
                    SessionState = NetworkSessionState.Playing;
                    Raise(() => GameStarted?.Invoke(this, new GameStartedEventArgs()));
                    break;
                case Frame.Data:
                    Deliver(frame);
                    break;
                case Frame.Closed:
                    Close(frame.From);
                    break;
            }
        }

        private void AcceptJoin(Connection from, BinaryReader request)
        {
            string[] gamertags = new string[request.ReadByte()];
            for (int i = 0; i < gamertags.Length; i++)
                gamertags[i] = request.ReadString();

            if (allGamers.Count + gamertags.Length > MaxGamers)
            {
                Send(from, Frame.Refused, new byte[] { (byte)NetworkSessionJoinError.SessionFull });
                return;
            }
            if (SessionState == NetworkSessionState.Playing && !AllowJoinInProgress)
            {
                Send(from, Frame.Refused, new byte[] { (byte)NetworkSessionJoinError.SessionNotJoinable });
                return;
            }

            byte joiner = nextMachine++;
            for (int i = 0; i < gamertags.Length; i++)
            {
                NetworkGamer gamer = new NetworkGamer(this, (byte)(joiner * 4 + i), gamertags[i], from);
                AddGamer(gamer);
                Broadcast(Frame.Joined, Describe(gamer), from);
            }
            Send(from, Frame.Welcome, Frame.Build(w =>
            {
                w.Write(MaxGamers);
                w.Write(joiner);
                w.Write((byte)SessionState);
                w.Write((byte)allGamers.Count);
                foreach (NetworkGamer gamer in allGamers)
                {
                    w.Write(gamer.Id);
                    w.Write(gamer.Gamertag);
                    w.Write(gamer.isReady);
                }
            }));
            from.Joined = true;
        }

        // The other side has gone: for a client the host, so the session is over; for the host a
        // client, whose gamers leave.
        private void Close(Connection from)
        {
            from.Close();
            lock (sync)
                connections.Remove(from);
            if (!IsHost)
            {
                SessionState = NetworkSessionState.Ended;
                Raise(() => SessionEnded?.Invoke(this, new NetworkSessionEndedEventArgs(NetworkSessionEndReason.HostEndedSession)));
                return;
            }
            foreach (NetworkGamer gamer in allGamers)
            {
                if (gamer.Connection == from)
                {
                    RemoveGamer(gamer);
                    Broadcast(Frame.Left, new byte[] { gamer.Id }, null);
                }
            }
        }

        #endregion

        #region Sending

        // Packets to everyone reach every gamer, the sender too.
        internal void SendData(LocalNetworkGamer sender, NetworkGamer recipient, byte[] data)
        {
            foreach (LocalNetworkGamer gamer in localGamers)
            {
                if (recipient == null || gamer == recipient)
                    gamer.Deliver(sender, data);
            }

            byte[] payload = new byte[data.Length + 2];
            payload[0] = sender.Id;
            payload[1] = recipient == null ? Everyone : recipient.Id;
            data.CopyTo(payload, 2);
            foreach (Connection connection in JoinedConnections())
            {
                if (recipient == null || recipient.Connection == connection)
                    Send(connection, Frame.Data, payload);
            }
        }

        private void Deliver(Frame frame)
        {
            NetworkGamer sender = FindGamer(frame.Payload[0]);
            byte recipient = frame.Payload[1];
            byte[] data = frame.Payload.Skip(2).ToArray();
            foreach (LocalNetworkGamer gamer in localGamers)
            {
                if (recipient == Everyone || gamer.Id == recipient)
                    gamer.Deliver(sender, data);
            }
            foreach (Connection connection in JoinedConnections())
            {
                if (connection != frame.From && (recipient == Everyone || FindGamer(recipient)?.Connection == connection))
                    Send(connection, Frame.Data, frame.Payload);
            }
        }

        private void Broadcast(byte type, byte[] payload, Connection except)
        {
            foreach (Connection connection in JoinedConnections())
            {
                if (connection != except)
                    Send(connection, type, payload);
            }
        }

        private Connection[] JoinedConnections()
        {
            lock (sync)
                return connections.Where(c => c.Joined).ToArray();
        }

        private void Send(Connection connection, byte type, byte[] payload)
        {
            connection.Send(type, payload);
            Interlocked.Add(ref bytesSent, payload.Length + 5);
        }

        #endregion

        // Leaving: the host's leaving ends the session for the others, a client's leaving takes its
        // gamers out of it.
        public void Dispose()
        {
            lock (sync)
            {
                IsDisposed = true;
                foreach (Connection connection in connections)
                    connection.Close();
                connections.Clear();
            }
            if (listener != null)
                listener.Stop();
        }
    }

    // Create and Find run on a worker thread, which then calls the callback.
    internal sealed class NetworkAsyncResult : IAsyncResult
    {
        private readonly ManualResetEvent done = new ManualResetEvent(false);
        private object value;
        private Exception error;

        public NetworkAsyncResult(Func<object> work, AsyncCallback callback, object state)
        {
            AsyncState = state;
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    value = work();
                }
                catch (Exception e)
                {
                    error = e;
                }
                IsCompleted = true;
                done.Set();
                if (callback != null)
                    GamerServicesComponent.Raise(() => callback(this));
            });
        }

        public object AsyncState { get; }
        public WaitHandle AsyncWaitHandle { get { return done; } }
        public bool CompletedSynchronously { get { return false; } }
        public bool IsCompleted { get; private set; }

        public object End()
        {
            done.WaitOne();
            if (error != null)
                throw error;
            return value;
        }
    }
}
