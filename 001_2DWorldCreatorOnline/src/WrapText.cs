/*
 * Wraps words greedily. Text is split on single spaces, and each word is measured with the given
 * font and added to the current line while the line stays narrower than the box width minus the
 * inset. Otherwise a new line starts. One overload puts a title line, ending in a colon, before
 * the text.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace _2D_World_Creator_Online
{
    public static class WrapText
    {
        public static string wrapText(SpriteFont font, string text, string title, Rectangle textBox, int inset)
        {
            //Wrap Text
            string[] words = text.Split(' ');

            StringBuilder sb = new StringBuilder();

            float lineWidth = 0f;

            float spaceWidth = font.MeasureString(" ").X;

            float inWidth = textBox.Width - inset;

            // The title is not counted in lineWidth, so it never changes where the text wraps.
            sb.Append(title + ":\n");

            foreach (string word in words)
            {
                Vector2 size = font.MeasureString(word);

                // The test is strictly less than. With an inner width of 100, a space of 5 and
                // words 40 and 50 wide, both fit on one line (45, then 100) and the next word
                // wraps. A word wider than the box still gets a line to itself, and if it is the
                // first word the result begins with a line break.
                if (lineWidth + size.X < inWidth)
                {
                    sb.Append(word + " ");
                    lineWidth += size.X + spaceWidth;
                }
                else
                {
                    sb.Append("\n" + word + " ");
                    lineWidth = size.X + spaceWidth;
                }
            }

            return sb.ToString();
        }

        public static string wrapText(SpriteFont font, string text, Rectangle textBox, int inset)
        {
            //Wrap Text
            string[] words = text.Split(' ');

            StringBuilder sb = new StringBuilder();

            float lineWidth = 0f;

            float spaceWidth = font.MeasureString(" ").X;

            float inWidth = textBox.Width - inset;

            foreach (string word in words)
            {
                Vector2 size = font.MeasureString(word);

                if (lineWidth + size.X < inWidth)
                {
                    sb.Append(word + " ");
                    lineWidth += size.X + spaceWidth;
                }
                else
                {
                    sb.Append("\n" + word + " ");
                    lineWidth = size.X + spaceWidth;
                }
            }

            return sb.ToString();
        }
    }
}
