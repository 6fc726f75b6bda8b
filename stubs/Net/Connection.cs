// Replacement of XNA's Microsoft.Xna.Framework.Net over TCP on this machine (settings
// WORLDCREATOR_NET_HOST / WORLDCREATOR_NET_PORT): one TCP connection between a session's host and
// another process. A frame is an Int32 length, a message type byte and its payload; a reading
// thread posts each frame to the session, whose Update() applies it on the game thread.
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace Microsoft.Xna.Framework.Net
{
    internal sealed class Frame
    {
        // Message types of the frames.
        public const byte Find = 1, Info = 2, Join = 3, Welcome = 4, Refused = 5, Joined = 6, Left = 7, Ready = 8, Started = 9, Data = 10;
        // Posted by the reading thread when the other side has gone.
        public const byte Closed = 255;

        public Frame(Connection from, byte type, byte[] payload)
        {
            From = from;
            Type = type;
            Payload = payload;
        }

        public Connection From { get; }
        public byte Type { get; }
        public byte[] Payload { get; }

        public static byte[] Build(Action<BinaryWriter> write)
        {
            MemoryStream stream = new MemoryStream();
            using (BinaryWriter writer = new BinaryWriter(stream))
                write(writer);
            return stream.ToArray();
        }

        public BinaryReader Read()
        {
            return new BinaryReader(new MemoryStream(Payload));
        }
    }

    internal sealed class Connection
    {
        private readonly TcpClient client;
        private readonly BinaryReader reader;
        private readonly BinaryWriter writer;

        public Connection(TcpClient client)
        {
            this.client = client;
            client.NoDelay = true;
            reader = new BinaryReader(client.GetStream());
            writer = new BinaryWriter(client.GetStream());
        }

        // Set once the other process has joined the session (a Find only asks and goes).
        public bool Joined { get; set; }

        public TcpClient Client { get { return client; } }

        // A send to a process that has gone is dropped: its reading thread reports the loss.
        public void Send(byte type, byte[] payload)
        {
            lock (writer)
            {
                try
                {
                    writer.Write(payload.Length + 1);
                    writer.Write(type);
                    writer.Write(payload);
                    writer.Flush();
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
                catch (InvalidOperationException) { }
            }
        }

        public Frame Receive()
        {
            int length = reader.ReadInt32();
            byte type = reader.ReadByte();
            byte[] payload = reader.ReadBytes(length - 1);
            if (payload.Length < length - 1)
                throw new EndOfStreamException();
            return new Frame(this, type, payload);
        }

        public void StartReading(NetworkSession session)
        {
            Thread thread = new Thread(() =>
            {
                try
                {
                    while (true)
                        session.Post(Receive());
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
                catch (InvalidOperationException) { }
                session.Post(new Frame(this, Frame.Closed, new byte[0]));
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public void Close()
        {
            client.Close();
        }
    }
}
