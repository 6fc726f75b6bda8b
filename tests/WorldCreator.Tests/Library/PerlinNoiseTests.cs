/*
 * Checks PerlinNoise.generate2DPerlinNoise in three ways. Equal arguments give equal maps, and
 * every value lies between 0 and 1. The band around 0.5 covers at least one cell and at most a
 * quarter of the map's cells.
 */
using MyFirstLibrary;
using Xunit;

namespace WorldCreator.Tests.Library
{
    public class PerlinNoiseTests
    {
        [Fact]
        public void SameSeedGivesTheSameMap()
        {
            float[,] first = PerlinNoise.generate2DPerlinNoise(200, 100, 1234, 7, .25f);
            float[,] second = PerlinNoise.generate2DPerlinNoise(200, 100, 1234, 7, .25f);
            Assert.Equal(first, second);
        }

        [Fact]
        public void ValuesLieIn0To1AndSomeFallInTheTunnelBand()
        {
            float[,] map = PerlinNoise.generate2DPerlinNoise(200, 100, 99, 7, .25f);
            int tunnel = 0;
            foreach (float value in map)
            {
                Assert.InRange(value, 0f, 1f);
                if (value > .5f - .015f && value < .5f + .015f) tunnel++;
            }
            // World.createNewWorldPerlin carves tunnels where the value is 0.5 +- 0.015
            Assert.InRange(tunnel, 1, map.Length / 4);
        }
    }
}
