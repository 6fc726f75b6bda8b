/*
 * Helpers for menu frames: one measures the box around a column of strings, the other builds a
 * bordered texture pixel by pixel.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace _2D_World_Creator_Online
{
    public static class UIBorder
    {
        /// <summary>
        /// Bounds of the strings drawn at their positions, grown by the border on each side
        /// </summary>
        public static Rectangle getMenuBounds(int borderX, int borderY, Vector2[] positions, string[] strings, SpriteFont font, float scale)
        {
            // positions and strings are paired by index, so strings needs at least as many entries
            // as positions.
            int left = (int)positions[0].X;
            Vector2 largestSize = Vector2.Zero;
            Vector2 size = Vector2.Zero;
            for (int i = 0; i < positions.Length; i++)
            {
                size = font.MeasureString(strings[i]) * scale;
                if (size.X > largestSize.X) largestSize.X = size.X;
                if (size.Y > largestSize.Y) largestSize.Y = size.Y;
                if (positions[i].X < left)
                {
                    left = (int)positions[i].X;
                }
            }
            // The width is the widest scaled string measured from the leftmost X. The height runs
            // from the first position to the last position plus the tallest string. For example, Y
            // values 100 and 140 with a tallest string of 30 and borderY 10 give top 90 and height
            // 40 + 30 + 20 = 90.
            return new Rectangle(left - borderX, (int)positions[0].Y - borderY, (int)largestSize.X + borderX * 2, (int)(positions[positions.Length - 1].Y + largestSize.Y - positions[0].Y) + borderY * 2);
        }

        /// <summary>
        /// A texture filled with fillColor inside a frame of borderWidth pixels in borderColor
        /// </summary>
        public static Texture2D CreateFilledTexture(GraphicsDevice graphicsDevice, int width, int height, Color fillColor, int borderWidth, Color borderColor)
        {
            Texture2D texture = new Texture2D(graphicsDevice, width, height);
            Color[] data = new Color[width * height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // A pixel is border if it lies within borderWidth of any edge; a borderWidth
                    // of 0 gives a plain fill.
                    if (x < borderWidth || y < borderWidth || x >= width - borderWidth || y >= height - borderWidth)
                        data[y * width + x] = borderColor;
                    else
                        data[y * width + x] = fillColor;
                }
            }
            // The data array is row-major, y * width + x, matching the layout SetData expects.
            texture.SetData(data);
            return texture;
        }
    }
}
