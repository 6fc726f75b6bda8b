/*
 * Animates a gentle pulsing scale for highlighted text: update steps a shared scale factor up and
 * down over time, and each draw overload renders a string at that scale while keeping its centre
 * where it would sit unscaled. Every word drawn through one instance pulses in step, since all of
 * them read the same factor; size and transientWordSelection are scratch values overwritten on
 * each draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyFirstLibrary
{
    /// <summary>
    /// A class that slightly stretches a word
    /// </summary>
    public class WordStretcher
    {
        Vector2 size;
        float scaleCounter = 0;
        float selectedTextScale = 1;
        bool increaseScale = true;
        Vector2 transientWordSelection;

        /// <summary>
        /// Each time at least 32 ms have built up, the scale moves by 0.02 and the direction flips
        /// once it passes 0.95 or 1.05; leftover time is dropped, not carried. From 1 it runs 1.02,
        /// 1.04, 1.06, then back down to 0.94 and up again.
        /// </summary>
        public void update(GameTime gameTime)
        {
            scaleCounter -= gameTime.ElapsedGameTime.Milliseconds;

            if (scaleCounter <= 0)
            {
                scaleCounter = 32;
                selectedTextScale += increaseScale ? 0.02f : -0.02f;
                if (selectedTextScale < 0.95 || selectedTextScale > 1.05)
                {
                    increaseScale = increaseScale ? false : true;
                }

            }
        }
        /// <summary>
        /// Grows the text about its unscaled centre: a 100x20 word at (0,0) with scale 1.04 has
        /// centre (50,10) and is drawn 104x20.8 from (-2,-0.4).
        /// </summary>
        public void draw(SpriteBatch spriteBatch, SpriteFont font, string stretchedWord, Vector2 position)
        {
            size = font.MeasureString(stretchedWord);

            transientWordSelection = new Vector2(position.X + size.X / 2, position.Y + size.Y / 2);


            //selected menu option scale-up
            size *= selectedTextScale;
            transientWordSelection.X -= size.X / 2;
            transientWordSelection.Y -= size.Y / 2;


            spriteBatch.DrawString(font, stretchedWord, transientWordSelection, Color.White, 0.0f, Vector2.Zero, selectedTextScale, SpriteEffects.None, 0.0f);
        }
        public void draw(SpriteBatch spriteBatch, SpriteFont font, string stretchedWord, Vector2 position, Color color)
        {
            size = font.MeasureString(stretchedWord);

            transientWordSelection = new Vector2(position.X + size.X / 2, position.Y + size.Y / 2);


            //selected menu option scale-up
            size *= selectedTextScale;
            transientWordSelection.X -= size.X / 2;
            transientWordSelection.Y -= size.Y / 2;


            spriteBatch.DrawString(font, stretchedWord, transientWordSelection, color, 0.0f, Vector2.Zero, selectedTextScale, SpriteEffects.None, 0.0f);
        }

        /// <summary>
        /// The pulse is added to the given scale rather than multiplied, so scale 2 with factor
        /// 1.04 draws at 2.04, centred on where the word sits at the given scale.
        /// </summary>
        public void draw(SpriteBatch spriteBatch, SpriteFont font, string stretchedWord, Vector2 position, float scale)
        {
            size = font.MeasureString(stretchedWord) * scale;

            transientWordSelection = new Vector2(position.X + size.X / 2, position.Y + size.Y / 2);


            //selected menu option scale-up
            float addedScale = scale - (1 - selectedTextScale);
            size = font.MeasureString(stretchedWord) * addedScale;
            transientWordSelection.X -= size.X / 2;
            transientWordSelection.Y -= size.Y / 2;


            spriteBatch.DrawString(font, stretchedWord, transientWordSelection, Color.White, 0.0f, Vector2.Zero, addedScale, SpriteEffects.None, 0.0f);
        }
        /// <summary>
        /// Same as the overload above, drawn in the given colour.
        /// </summary>
        public void draw(SpriteBatch spriteBatch, SpriteFont font, string stretchedWord, Vector2 position, float scale, Color color)
        {
            size = font.MeasureString(stretchedWord) * scale;

            transientWordSelection = new Vector2(position.X + size.X / 2, position.Y + size.Y / 2);


            //selected menu option scale-up
            float addedScale = scale - (1 - selectedTextScale);
            size = font.MeasureString(stretchedWord) * addedScale;
            transientWordSelection.X -= size.X / 2;
            transientWordSelection.Y -= size.Y / 2;


            spriteBatch.DrawString(font, stretchedWord, transientWordSelection, color, 0.0f, Vector2.Zero, addedScale, SpriteEffects.None, 0.0f);
        }
    }
}
