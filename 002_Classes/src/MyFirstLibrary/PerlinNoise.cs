using System;
using Microsoft.Xna.Framework;

namespace MyFirstLibrary
{
    /// <summary>
    /// Smooth 2D noise: white noise from the seed, smoothed at octave sample periods of 1, 2, 4...
    /// and blended, the coarsest octave weighing most. The same seed gives the same map.
    /// </summary>
    public static class PerlinNoise
    {
        /// <summary>
        /// Returns a width x height map, indexed [x, y], of values from 0 to 1 spread around 0.5.
        /// </summary>
        public static float[,] generate2DPerlinNoise(int width, int height, int seed, int octaves, float persistence)
        {
            float[,] whiteNoise = generateWhiteNoise(width, height, seed);
            float[,] perlinNoise = new float[width, height];
            float amplitude = 1;
            float totalAmplitude = 0;

            //blend the octaves, coarsest first
            for (int octave = octaves - 1; octave >= 0; octave--)
            {
                amplitude *= persistence;
                totalAmplitude += amplitude;
                addSmoothNoise(whiteNoise, perlinNoise, octave, amplitude);
            }

            //back to 0..1
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    perlinNoise[x, y] /= totalAmplitude;
                }
            }
            return perlinNoise;
        }

        static float[,] generateWhiteNoise(int width, int height, int seed)
        {
            Random random = new Random(seed);
            float[,] noise = new float[width, height];
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    noise[x, y] = (float)random.NextDouble();
                }
            }
            return noise;
        }

        //Adds the white noise sampled every 2^octave cells and interpolated between, times the amplitude
        static void addSmoothNoise(float[,] whiteNoise, float[,] perlinNoise, int octave, float amplitude)
        {
            int width = whiteNoise.GetLength(0);
            int height = whiteNoise.GetLength(1);
            int samplePeriod = 1 << octave;
            float frequency = 1f / samplePeriod;

            for (int x = 0; x < width; x++)
            {
                int x0 = x / samplePeriod * samplePeriod;
                int x1 = (x0 + samplePeriod) % width;
                float horizontalBlend = (x - x0) * frequency;

                for (int y = 0; y < height; y++)
                {
                    int y0 = y / samplePeriod * samplePeriod;
                    int y1 = (y0 + samplePeriod) % height;
                    float verticalBlend = (y - y0) * frequency;

                    float top = MathHelper.Lerp(whiteNoise[x0, y0], whiteNoise[x1, y0], horizontalBlend);
                    float bottom = MathHelper.Lerp(whiteNoise[x0, y1], whiteNoise[x1, y1], horizontalBlend);

                    perlinNoise[x, y] += MathHelper.Lerp(top, bottom, verticalBlend) * amplitude;
                }
            }
        }
    }
}
