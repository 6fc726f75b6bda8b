using System;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyFirstLibrary
{
    /// <summary>
    /// Breaks lines only between words by inserting "\n". Every word is followed by a space, so the
    /// result always ends with a trailing space.
    /// </summary>
    public static class WrapText
    {
        #region Methods
        /// <summary>
        /// Wraps text so that it fits in a box neatly.
        /// </summary>
        /// <param name="font">The font to be drawn to the text.</param>
        /// <param name="text">The text to be drawn to the box.</param>
        /// <param name="title">A header for the box - written followed by a colon 
        /// on its own line before the text.</param>
        /// <param name="textBox">The box that the text has to be wrapped around.</param>
        /// <param name="inset">How far away from the border you wish the text to
        /// be wrapped around.</param>
        /// <returns>Returns a string of text that has been wrapped around the box.</returns>
        public static string wrapText(SpriteFont font, string text, string title, Rectangle textBox, int inset)
        {
            string line = text;
            // Splits on single spaces only. Repeated spaces give empty words that still add
            // spaceWidth. Newlines already in the text are not seen, so lineWidth is not reset for
            // them.
            string[] userWords = line.Split(' ');
            StringBuilder sb = new StringBuilder();
            float lineWidth = 0f;

            // These two overloads subtract the inset once. The scaled overloads subtract it twice,
            // once per side: width 400 and inset 20 gives 380 here against 360 there.
            float textBoxWidth = textBox.Width - inset;
            float spaceWidth = font.MeasureString(" ").X;

            // The title gets a colon and its own line. The scaled title overload appends no colon.
            sb.Append(title + ":\n");

            foreach (string word in userWords)
            {
                Vector2 size = font.MeasureString(word);
                // A word joins the line only if it fits strictly. A word wider than the box is
                // never split. As the first word it still goes through this branch, leaving an
                // empty line before it.
                if (lineWidth + size.X < textBoxWidth)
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

        /// <summary>
        /// Wraps text so that it fits in a box neatly.
        /// </summary>
        /// <param name="font">The font to be drawn to the text.</param>
        /// <param name="text">The text to be drawn to the box.</param>
        /// <param name="textBox">The box that the text has to be wrapped around.</param>
        /// <param name="inset">How far away from the border you wish the text to
        /// be wrapped around.</param>
        /// <returns>Returns a string of text that has been wrapped around the box.</returns>
        public static string wrapText(SpriteFont font, string text, Rectangle textBox, int inset)
        {
            string line = text;
            string[] userWords = line.Split(' ');
            StringBuilder sb = new StringBuilder();
            float lineWidth = 0f;

            float textBoxWidth = textBox.Width - inset;
            float spaceWidth = font.MeasureString(" ").X;

            foreach (string word in userWords)
            {
                Vector2 size = font.MeasureString(word);
                if (lineWidth + size.X < textBoxWidth)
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

        /// <summary>
        /// Wraps text so that it fits in a box neatly.
        /// </summary>
        /// <param name="font">The font to be drawn to the text.</param>
        /// <param name="scale">The scale at which the font is to be drawn at.</param>
        /// <param name="text">The text to be drawn to the box.</param>
        /// <param name="textBox">The box that the text has to be wrapped around.</param>
        /// <param name="inset">How far away from the border you wish the text to
        /// be wrapped around.</param>
        /// <returns>Returns a string of text that has been wrapped around the box.</returns>
        public static string wrapText(SpriteFont font, float scale, string text, Rectangle textBox, int inset)
        {
            string line = text;
            string[] userWords = line.Split(' ');
            StringBuilder sb = new StringBuilder();
            float lineWidth = 0f;

            float textBoxWidth = textBox.Width - inset * 2;
            // Widths are multiplied by scale so they are compared at the size the text is drawn.
            float spaceWidth = font.MeasureString(" ").X * scale;

            foreach (string word in userWords)
            {
                Vector2 size = font.MeasureString(word) * scale;
                if (lineWidth + size.X < textBoxWidth)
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

        /// <summary>
        /// Wraps text so that it fits in a box neatly.
        /// </summary>
        /// <param name="font">The font to be drawn to the text.</param>
        /// <param name="scale">The scale at which the font is to be drawn at.</param>
        /// <param name="text">The text to be drawn to the box.</param>
        /// <param name="title">A header for the box - does not overwrite any lines.</param>
        /// <param name="textBox">The box that the text has to be wrapped around.</param>
        /// <param name="inset">How far away from the border you wish the text to
        /// be wrapped around.</param>
        /// <returns>Returns a string of text that has been wrapped around the box.</returns>
        public static string wrapText(SpriteFont font, float scale, string text, string title, Rectangle textBox, int inset)
        {
            string line = text;
            string[] userWords = line.Split(' ');
            StringBuilder sb = new StringBuilder();
            float lineWidth = 0f;

            float textBoxWidth = textBox.Width - inset * 2;
            float spaceWidth = font.MeasureString(" ").X * scale;

            sb.Append(title + "\n");

            foreach (string word in userWords)
            {
                Vector2 size = font.MeasureString(word) * scale;
                if (lineWidth + size.X < textBoxWidth)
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

        /// <summary>
        /// Wraps text so that it fits in a box neatly.
        /// </summary>
        /// <param name="font">The font to be drawn to the text.</param>
        /// <param name="scale">The scale at which the font is to be drawn at.</param>
        /// <param name="text">The text to be drawn to the box.</param>
        /// <param name="title">A header for the box - does not overwrite any lines.</param>
        /// <param name="textBox">The box that the text has to be wrapped around.</param>
        /// <param name="inset">How far away from the border you wish the text to
        /// be wrapped around.</param>
        /// <returns>Returns a string of text that has been wrapped around the box.</returns>
        public static string wrapTextCentreTitle(SpriteFont font, float scale, string text, string title, Rectangle textBox, int inset)
        {
            string line = text;
            string[] userWords = line.Split(' ');
            StringBuilder sb = new StringBuilder();
            float lineWidth = 0f;

            float textBoxWidth = textBox.Width - inset * 2;
            float spaceWidth = font.MeasureString(" ").X * scale;
            // The title is padded with spaces to centre it. For box 360, title 100 and space 10,
            // (360 - 100) * 0.5 / 10 = 13 spaces.
            float correction = (textBoxWidth - font.MeasureString(title).X * scale) * 0.5f / spaceWidth;

            // A fractional count rounds up (12.5 gives 13). A title wider than the box gives a
            // negative count and no padding.
            for (int i = 0; i < correction; ++i)
            {
                sb.Append(" ");
            }

            sb.Append(title + "\n");

            foreach (string word in userWords)
            {
                Vector2 size = font.MeasureString(word) * scale;
                if (lineWidth + size.X < textBoxWidth)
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
        #endregion
    }
}
