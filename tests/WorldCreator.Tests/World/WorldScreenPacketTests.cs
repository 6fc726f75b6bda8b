/*
 * Checks that screens written by WorldScreen.packageWorldScreen after a marker byte and two ints
 * are read back by World.loadWorldScreen, with a screen placed at 42, 7 landing there.
 */
using Microsoft.Xna.Framework.Net;
using Xunit;

namespace WorldCreator.Tests.Worlds
{
    using _2D_World_Creator_Online;

    public class WorldScreenPacketTests
    {
        [Fact]
        public void SentScreensAreReadIntoTheWorldAndOutOfRangeOnesSkipped()
        {
            WorldScreen sent = new WorldScreen();
            sent.screenRef = 2;
            sent.blockRefs[9, 19, 0] = 12;
            sent.blockRefs[0, 0, 1] = 245;
            sent.blockRefs[4, 7, 3] = 1;

            // as the host writes them (GameLobbyNetwork.transferWorldDataToAll), the first one off the world
            PacketWriter pw = new PacketWriter();
            foreach (int i in new[] { 100, 42 })
            {
                pw.Write((byte)1);
                pw.Write(i);
                pw.Write(7);
                sent.packageWorldScreen(pw);
            }
            // Any marker other than 1 ends the client loop.
            pw.Write((byte)255);
            PacketReader pr = new PacketReader();
            // Writing leaves the position at the end, so it is rewound before copying and again
            // before reading.
            pw.BaseStream.Position = 0;
            pw.BaseStream.CopyTo(pr.BaseStream);
            pr.BaseStream.Position = 0;

            // as the client reads them (GameLobbyNetwork.recieveWorldData)
            World world = new World();
            while (pr.ReadByte() == 1)
            {
                world.loadWorldScreen(pr);
            }

            // The skipped screen must still be consumed, or the next marker would be read from
            // inside its data.
            Assert.Equal(pr.BaseStream.Length, pr.BaseStream.Position);
            // Both screens count, including the out-of-range one.
            Assert.Equal(2, world.chunksDownloaded);
            Assert.Equal(sent.blockRefs, world.worldScreens[42, 7].blockRefs);
            Assert.Equal(sent.screenRef, world.worldScreens[42, 7].screenRef);
        }
    }
}
