// Replacement of XNA's Microsoft.Xna.Framework.Net over TCP on this machine (settings
// WORLDCREATOR_NET_HOST / WORLDCREATOR_NET_PORT): the gamers of a network session. Every process
// has the same gamers, told apart by an id the host gives out (the host's first gamer is 0 and is
// the session's host). There is no voice chat here, so no gamer is ever talking.
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    public class NetworkGamer : Gamer
    {
        internal readonly NetworkSession session;
        internal bool isReady;

        internal NetworkGamer(NetworkSession session, byte id, string gamertag, Connection connection)
        {
            this.session = session;
            Id = id;
            Gamertag = gamertag;
            Connection = connection;
        }

        internal byte Id { get; }

        // How packets reach this gamer: null for a gamer of this process.
        internal Connection Connection { get; }

        public bool IsHost { get { return Id == 0; } }
        public bool IsLocal { get { return this is LocalNetworkGamer; } }
        public bool IsTalking { get { return false; } }

        // Set here, it reaches the session in every process.
        public bool IsReady
        {
            get { return isReady; }
            set { session.SetReady(this, value); }
        }
    }

    public sealed class LocalNetworkGamer : NetworkGamer
    {
        private readonly Queue<KeyValuePair<NetworkGamer, byte[]>> received = new Queue<KeyValuePair<NetworkGamer, byte[]>>();

        internal LocalNetworkGamer(NetworkSession session, byte id, string gamertag) : base(session, id, gamertag, null) { }

        public bool IsDataAvailable
        {
            get { lock (received) return received.Count > 0; }
        }

        // To every gamer of the session, this one too; the writer is emptied.
        public void SendData(PacketWriter data, SendDataOptions options)
        {
            session.SendData(this, null, data.TakeData());
        }

        public void SendData(PacketWriter data, SendDataOptions options, NetworkGamer recipient)
        {
            session.SendData(this, recipient, data.TakeData());
        }

        // Refills the reader with the oldest packet and gives its length and sender.
        public int ReceiveData(PacketReader data, out NetworkGamer sender)
        {
            KeyValuePair<NetworkGamer, byte[]> packet;
            lock (received)
                packet = received.Dequeue();
            sender = packet.Key;
            data.Fill(packet.Value);
            return packet.Value.Length;
        }

        internal void Deliver(NetworkGamer sender, byte[] data)
        {
            lock (received)
                received.Enqueue(new KeyValuePair<NetworkGamer, byte[]>(sender, data));
        }
    }
}
