using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace WorldCreator.Tests.Worlds
{
    using _2D_World_Creator_Online;

    public class WorldSaveLoadTests
    {
        // World generation clamps the cameras and loading resets the clock: both are Game1 statics that
        // Game1.Initialize/loadTextures fill. Without a window they are given what those two calls need.
        private static void prepareGameStatics()
        {
            for (int c = 0; c < Game1.cameraArray.Length; c++)
            {
                if (Game1.cameraArray[c] == null)
                    Game1.cameraArray[c] = new Camera(new Viewport(0, 0, 1280, 720));
            }
            if (Game1.yearCycle == null)
            {
                // YearCycle's constructor loads textures; reset() needs only its (empty) star field
                YearCycle yearCycle = (YearCycle)RuntimeHelpers.GetUninitializedObject(typeof(YearCycle));
                FieldInfo stars = typeof(YearCycle).GetField("stars", BindingFlags.NonPublic | BindingFlags.Instance);
                stars.SetValue(yearCycle, Array.CreateInstance(stars.FieldType.GetElementType(), 0));
                Game1.yearCycle = yearCycle;
            }
        }

        private static byte[] save(World world)
        {
            MemoryStream stream = new MemoryStream();
            world.saveWorld(new BinaryWriter(stream));
            return stream.ToArray();
        }

        [Fact]
        public void SavedWorldLoadsWithItsEditsSeedAndSpawn()
        {
            prepareGameStatics();
            World saved = new World();
            saved.createNewWorldPerlin(12345, 100);
            int[] placed = { 11, 300, 513, 769 }; // one block on each layer of a sky screen
            for (int m = 0; m < placed.Length; m++)
            {
                saved.changeBlockReference(0, 3, 4, 5, m, placed[m]);
            }
            saved.updateSpawnPoint(0, 3, 3, 5);
            byte[] file = save(saved);

            World loaded = new World();
            loaded.loadWorld(new BinaryReader(new MemoryStream(file)));

            for (int m = 0; m < placed.Length; m++)
            {
                Assert.Equal(placed[m], loaded.getBlockReference(0, 3, 4, 5, m));
            }
            Assert.Equal(saved.worldScreens[0, 3].blockRefs, loaded.worldScreens[0, 3].blockRefs);
            Assert.Equal(file, save(loaded)); // same seed, altered screens and spawn point
        }
    }
}
