using System;
using System.IO;
using Xunit;

namespace WorldCreator.Tests.Worlds
{
    using _2D_World_Creator_Online;

    [Collection("Game")]
    public class WorldSaveLoadTests
    {
        private static byte[] save(World world)
        {
            MemoryStream stream = new MemoryStream();
            world.saveWorld(new BinaryWriter(stream));
            return stream.ToArray();
        }

        [Fact]
        public void SavedWorldLoadsWithItsEditsSeedAndSpawn()
        {
            World saved = new World();
            saved.createNewWorldPerlin(12345, 100);
            int[] placed = { 11, 300, 513, 769 }; // one block on each layer of a sky screen
            for (int m = 0; m < placed.Length; m++)
            {
                // Same screen (0, 3) and cell (4, 5) on each of the four layers m.
                saved.changeBlockReference(0, 3, 4, 5, m, placed[m]);
            }
            // The spawn point is checked only through the byte comparison of the second save.
            saved.updateSpawnPoint(0, 3, 3, 5);
            byte[] file = save(saved);

            World loaded = new World();
            loaded.loadWorld(new BinaryReader(new MemoryStream(file)));

            for (int m = 0; m < placed.Length; m++)
            {
                Assert.Equal(placed[m], loaded.getBlockReference(0, 3, 4, 5, m));
            }
            // Every screen is compared, not just the edited one.
            for (int i = 0; i < saved.worldScreens.GetLength(0); i++)
            {
                for (int j = 0; j < saved.worldScreens.GetLength(1); j++)
                {
                    // the screens left as generated come again from the seed, bushes and back walls too
                    Assert.Equal(saved.worldScreens[i, j].blockRefs, loaded.worldScreens[i, j].blockRefs);
                }
            }
            // Saving the loaded world must give the same bytes as the first save.
            Assert.Equal(file, save(loaded)); // same seed, altered screens and spawn point
        }
    }
}
