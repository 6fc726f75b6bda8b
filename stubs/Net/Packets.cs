// Replacement of XNA's Microsoft.Xna.Framework.Net over TCP on this machine (settings
// WORLDCREATOR_NET_HOST / WORLDCREATOR_NET_PORT): the packet buffers. A PacketWriter collects what
// is written until LocalNetworkGamer.SendData sends and empties it; a PacketReader is refilled with
// one received packet by LocalNetworkGamer.ReceiveData.
using System.IO;

namespace Microsoft.Xna.Framework.Net
{
    public class PacketWriter : BinaryWriter
    {
        public PacketWriter() : base(new MemoryStream()) { }

        internal byte[] TakeData()
        {
            MemoryStream stream = (MemoryStream)BaseStream;
            byte[] data = stream.ToArray();
            stream.SetLength(0);
            return data;
        }
    }

    public class PacketReader : BinaryReader
    {
        public PacketReader() : base(new MemoryStream()) { }

        internal void Fill(byte[] data)
        {
            MemoryStream stream = (MemoryStream)BaseStream;
            stream.SetLength(0);
            stream.Write(data, 0, data.Length);
            stream.Position = 0;
        }
    }
}
