using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MyFirstLibrary
{
    /// <summary>
    /// The credits page of the extras menu: each section is a heading followed by its lines,
    /// all centred on the screen.
    /// </summary>
    public class Credits
    {
        #region variables
        SpriteFont font;
        float fontScale;
        Rectangle screenBounds;

        //Headings are drawn white, their lines gray
        Color headingColor = Color.White;
        Color lineColor = Color.Gray;

        //Every line of every section, a blank line between sections
        string[] strings = new string[0];
        Vector2[] vects = new Vector2[0];
        bool[] headings = new bool[0];
        #endregion

        public Credits(SpriteFont Font, float FontScale, Rectangle ScreenBounds)
        {
            font = Font;
            fontScale = FontScale;
            screenBounds = ScreenBounds;
        }

        /// <summary>
        /// Lays out the credits. Each list is one section: its heading first, then its lines.
        /// </summary>
        public void setUpCredits(List<string>[] credits)
        {
            List<string> allStrings = new List<string>();
            List<bool> allHeadings = new List<bool>();
            for (int i = 0; i < credits.Length; i++)
            {
                if (i > 0)
                {
                    allStrings.Add("");
                    allHeadings.Add(false);
                }
                for (int j = 0; j < credits[i].Count; j++)
                {
                    allStrings.Add(credits[i][j]);
                    allHeadings.Add(j == 0);
                }
            }
            strings = allStrings.ToArray();
            headings = allHeadings.ToArray();

            //centre every line, and the whole block on the screen
            float lineHeight = font.LineSpacing * fontScale;
            vects = new Vector2[strings.Length];
            for (int i = 0; i < vects.Length; i++)
            {
                vects[i] = font.MeasureString(strings[i]) * fontScale;
                vects[i].X = screenBounds.Center.X - vects[i].X / 2;
                vects[i].Y = screenBounds.Center.Y + lineHeight * i - lineHeight * vects.Length / 2;
            }
        }

        /// <summary>
        /// Returns true when B is pressed to leave the credits.
        /// </summary>
        public bool update(GameTime gameTime, ControllingPlayers controllingPlayers)
        {
            if (controllingPlayers.buttonPressed(0, Buttons.B))
            {
                return true;
            }
            return false;
        }

        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            for (int i = 0; i < strings.Length; i++)
            {
                spriteBatch.DrawString(font, strings[i], vects[i], headings[i] ? headingColor : lineColor, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
            }
            spriteBatch.End();
        }

        public void draw(SpriteBatch spriteBatch, Color color)
        {
            spriteBatch.Begin();
            for (int i = 0; i < strings.Length; i++)
            {
                spriteBatch.DrawString(font, strings[i], vects[i], color, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
            }
            spriteBatch.End();
        }
    }
}
