/*
 * Declares the calls an object provides for its state to be written to and read from network
 * packets.
 */
using Microsoft.Xna.Framework.Net;

namespace MyFirstLibrary
{
    public interface IOnlineSyncTarget
    {
        void startSynchronization();
        void endSynchronization();
        void prepareForSending();
        bool writeTransferRecord(PacketWriter writer);
        bool readTransferRecord(PacketReader reader);
    }
}
