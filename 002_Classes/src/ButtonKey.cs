/*
 * Draws labelled controller face-button icons with shadowed text beside them. All icons come from
 * one texture strip cut into six equal frames, indexed A=0, B=1, X=2, Y=3, Back=4, Start=5, and
 * every per-button array uses that same index. The constructor loads the strip and sets up the
 * frames. setButtonKey places one button's icon and label, and the matching draw method renders
 * them. Each draw method calls Begin and End on the SpriteBatch itself, so it must be called
 * outside any batch the caller has already begun.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace MyFirstLibrary
{
    public class ButtonKey
    {
        /// <summary>
        /// Horizontal strip holding all six button frames side by side.
        /// </summary>
        private Texture2D faceButtons;
        /// <summary>
        /// Integer division drops any remainder, so a 302-pixel-wide strip gives 50-pixel frames
        /// and the last 2 columns are never drawn.
        /// </summary>
        private int frameWidth;
        private SpriteFont font;
        /// <summary>
        /// On-screen destination rectangle of each icon, one frame wide and as tall as the strip.
        /// </summary>
        private Rectangle[] position = new Rectangle[6];
        private Rectangle[] sourceRects = new Rectangle[6];
        private string[] keyStrings = new string[6];
        /// <summary>
        /// Top-left corner of each label; before setButtonKey it holds the measured scaled size.
        /// </summary>
        private Vector2[] keystringVects = new Vector2[6];
        /// <summary>
        /// Defaults to 0 until setButtonKey runs, so a draw before that renders the placeholder
        /// label at zero scale.
        /// </summary>
        private float[] keyStringScale = new float[6];
        private Color[] keyStringColor = new Color[6];
        /// <summary>
        /// The black shadow copy is drawn this many pixels up and to the left of the label.
        /// </summary>
        private int shadowOffset = 2;
        
        /// <summary>
        /// Set-up must finish before any other call, because every method reads the frame sizes and
        /// the font stored here.
        /// </summary>
        public ButtonKey(ContentManager Content, SpriteFont Font)
        {
            font = Font;
            faceButtons = Content.Load<Texture2D>("faceButtons3");
            frameWidth = faceButtons.Width / 6;
            for(int i=0; i<6; i++)
            {
                // Icons start at the origin until setButtonKey moves them.
                position[i] = new Rectangle(0, 0, frameWidth, faceButtons.Height);

                // Frame i starts at i times the frame width; with 50-pixel frames, Y (i=3) is read
                // from x 150 to 199.
                sourceRects[i] = new Rectangle(i * frameWidth, 0, frameWidth, faceButtons.Height);
                // The placeholder is a single space, so drawing before setup shows nothing
                // readable.
                keyStrings[i] = " ";
                keyStringColor[i] = Color.White;
            }

        }

        /// <summary>
        /// Only A, B, X, Y, Back and Start have branches; any other button falls through and
        /// changes nothing. Each branch repeats the same layout for its own index.
        /// </summary>
        public void setButtonKey(Buttons button, string description, float scale, Vector2 Position, bool orientateLeft)
        {
            if (button == Buttons.A)
            {
                // Position.X becomes the icon's horizontal centre, but Position.Y is its top edge;
                // with X 400 and width 50 the icon starts at 375.
                position[0].X = (int)Position.X - position[0].Width / 2;
                position[0].Y = (int)Position.Y;
                keyStrings[0] = description;
                keyStringScale[0] = scale;
                // Label size is measured at scale 1 and then multiplied, so the layout below uses
                // the scaled size.
                keystringVects[0] = font.MeasureString(keyStrings[0]) * keyStringScale[0];
                // On the left, the label ends at the icon's left edge: icon at 375 and label width
                // 80 gives 295. On the right, it starts at the icon's right edge, 425.
                keystringVects[0].X = orientateLeft ? position[0].X - keystringVects[0].X : position[0].Right;
                // Centres the label vertically on the icon: icon top 100 and height 60 give centre
                // 130, so a 20-high label starts at 110.
                keystringVects[0].Y = position[0].Center.Y - keystringVects[0].Y / 2;
            }
            else if (button == Buttons.B)
            {
                position[1].X = (int)Position.X - position[1].Width / 2;
                position[1].Y = (int)Position.Y;
                keyStrings[1] = description;
                keyStringScale[1] = scale;
                keystringVects[1] = font.MeasureString(keyStrings[1]) * keyStringScale[1];
                keystringVects[1].X = orientateLeft ? position[1].X - keystringVects[1].X : position[1].Right;
                keystringVects[1].Y = position[1].Center.Y - keystringVects[1].Y / 2;
            }
            else if (button == Buttons.X)
            {
                position[2].X = (int)Position.X - position[2].Width / 2;
                position[2].Y = (int)Position.Y;
                keyStrings[2] = description;
                keyStringScale[2] = scale;
                keystringVects[2] = font.MeasureString(keyStrings[2]) * keyStringScale[2];
                keystringVects[2].X = orientateLeft ? position[2].X - keystringVects[2].X : position[2].Right;
                keystringVects[2].Y = position[2].Center.Y - keystringVects[2].Y / 2;
            }
            else if (button == Buttons.Y)
            {
                position[3].X = (int)Position.X - position[3].Width / 2;
                position[3].Y = (int)Position.Y;
                keyStrings[3] = description;
                keyStringScale[3] = scale;
                keystringVects[3] = font.MeasureString(keyStrings[3]) * keyStringScale[3];
                keystringVects[3].X = orientateLeft ? position[3].X - keystringVects[3].X : position[3].Right;
                keystringVects[3].Y = position[3].Center.Y - keystringVects[3].Y / 2;
            }
            else if (button == Buttons.Back)
            {
                position[4].X = (int)Position.X - position[4].Width / 2;
                position[4].Y = (int)Position.Y;
                keyStrings[4] = description;
                keyStringScale[4] = scale;
                keystringVects[4] = font.MeasureString(keyStrings[4]) * keyStringScale[4];
                keystringVects[4].X = orientateLeft ? position[4].X - keystringVects[4].X : position[4].Right;
                keystringVects[4].Y = position[4].Center.Y - keystringVects[4].Y / 2;
            }
            else if (button == Buttons.Start)
            {
                position[5].X = (int)Position.X - position[5].Width / 2;
                position[5].Y = (int)Position.Y;
                keyStrings[5] = description;
                keyStringScale[5] = scale;
                keystringVects[5] = font.MeasureString(keyStrings[5]) * keyStringScale[5];
                keystringVects[5].X = orientateLeft ? position[5].X - keystringVects[5].X : position[5].Right;
                keystringVects[5].Y = position[5].Center.Y - keystringVects[5].Y / 2;
            }
        }

        /// <summary>
        /// Draws the shadow, then the label, then the icon last, so the icon covers the text
        /// wherever they overlap.
        /// </summary>
        public void drawA(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            // The shadow is the same string in black, shifted by shadowOffset and drawn at the
            // same scale.
            spriteBatch.DrawString(font, keyStrings[0], new Vector2(keystringVects[0].X - shadowOffset, keystringVects[0].Y - shadowOffset), Color.Black, 0.0f,
                Vector2.Zero, keyStringScale[0], SpriteEffects.None, 0.0f);
            spriteBatch.DrawString(font, keyStrings[0], keystringVects[0], keyStringColor[0], 0.0f,
                Vector2.Zero, keyStringScale[0], SpriteEffects.None, 0.0f);
            spriteBatch.Draw(faceButtons, position[0], sourceRects[0],Color.White);
            spriteBatch.End();
        }

        /// <summary>
        /// Draws only the A icon, with no label, ignoring the position from setButtonKey: its
        /// centre is at Centre.X and its top edge at Centre.Y.
        /// </summary>
        public void drawATexture(SpriteBatch spriteBatch, Vector2 Centre)
        {
            spriteBatch.Begin();
            
            spriteBatch.Draw(faceButtons, new Vector2(Centre.X - sourceRects[0].Width / 2, Centre.Y), sourceRects[0], Color.White);
            spriteBatch.End();
        }

        /// <summary>
        /// Same sequence as drawA, using index 1 (B).
        /// </summary>
        public void drawB(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(); 
            spriteBatch.DrawString(font, keyStrings[1], new Vector2(keystringVects[1].X - shadowOffset, keystringVects[1].Y - shadowOffset), Color.Black, 0.0f,
                Vector2.Zero, keyStringScale[1], SpriteEffects.None, 0.0f);
            spriteBatch.DrawString(font, keyStrings[1], keystringVects[1], keyStringColor[1], 0.0f,
                Vector2.Zero, keyStringScale[1], SpriteEffects.None, 0.0f);
            spriteBatch.Draw(faceButtons, position[1], sourceRects[1],Color.White);
            spriteBatch.End();
        }

        /// <summary>
        /// Icon-only variant for B, placed like drawATexture.
        /// </summary>
        public void drawBTexture(SpriteBatch spriteBatch, Vector2 Centre)
        {
            spriteBatch.Begin();
            
            spriteBatch.Draw(faceButtons, new Vector2(Centre.X - sourceRects[1].Width / 2, Centre.Y), sourceRects[1], Color.White);
            spriteBatch.End();
        }

        /// <summary>
        /// Same sequence as drawA, using index 2 (X).
        /// </summary>
        public void drawX(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            spriteBatch.DrawString(font, keyStrings[2], new Vector2(keystringVects[2].X - shadowOffset, keystringVects[2].Y - shadowOffset), Color.Black, 0.0f,
                Vector2.Zero, keyStringScale[2], SpriteEffects.None, 0.0f);
            spriteBatch.DrawString(font, keyStrings[2], keystringVects[2], keyStringColor[2], 0.0f,
                Vector2.Zero, keyStringScale[2], SpriteEffects.None, 0.0f);
            spriteBatch.Draw(faceButtons, position[2], sourceRects[2],Color.White);
            spriteBatch.End();
        }

        /// <summary>
        /// Same sequence as drawA, using index 3 (Y).
        /// </summary>
        public void drawY(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            spriteBatch.DrawString(font, keyStrings[3], new Vector2(keystringVects[3].X - shadowOffset, keystringVects[3].Y - shadowOffset), Color.Black, 0.0f,
                Vector2.Zero, keyStringScale[3], SpriteEffects.None, 0.0f);
            spriteBatch.DrawString(font, keyStrings[3], keystringVects[3], keyStringColor[3], 0.0f,
                Vector2.Zero, keyStringScale[3], SpriteEffects.None, 0.0f);
            spriteBatch.Draw(faceButtons, position[3], sourceRects[3],Color.White);
            spriteBatch.End();
        }

        /// <summary>
        /// Icon-only variant for Y, placed like drawATexture.
        /// </summary>
        public void drawYTexture(SpriteBatch spriteBatch, Vector2 Centre)
        {
            spriteBatch.Begin();

            spriteBatch.Draw(faceButtons, new Vector2(Centre.X - sourceRects[3].Width / 2 , Centre.Y), sourceRects[3], Color.White);
            spriteBatch.End();
        }

        /// <summary>
        /// Same sequence as drawA, using index 4 (Back).
        /// </summary>
        public void drawBack(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            spriteBatch.DrawString(font, keyStrings[4], new Vector2(keystringVects[4].X - shadowOffset, keystringVects[4].Y - shadowOffset), Color.Black, 0.0f,
                Vector2.Zero, keyStringScale[4], SpriteEffects.None, 0.0f);
            spriteBatch.DrawString(font, keyStrings[4], keystringVects[4], keyStringColor[4], 0.0f,
                Vector2.Zero, keyStringScale[4], SpriteEffects.None, 0.0f);
            spriteBatch.Draw(faceButtons, position[4], sourceRects[4],Color.White);
            spriteBatch.End();
        }

        /// <summary>
        /// Icon-only variant for Back, placed like drawATexture.
        /// </summary>
        public void drawBackTexture(SpriteBatch spriteBatch, Vector2 Centre)
        {
            spriteBatch.Begin();
            
            spriteBatch.Draw(faceButtons, new Vector2(Centre.X - sourceRects[4].Width / 2, Centre.Y), sourceRects[4], Color.White);
            spriteBatch.End();
        }

        /// <summary>
        /// Same sequence as drawA, using index 5 (Start).
        /// </summary>
        public void drawStart(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            spriteBatch.DrawString(font, keyStrings[5], new Vector2(keystringVects[5].X - shadowOffset, keystringVects[5].Y - shadowOffset), Color.Black, 0.0f,
                Vector2.Zero, keyStringScale[5], SpriteEffects.None, 0.0f);
            spriteBatch.DrawString(font, keyStrings[5], keystringVects[5], keyStringColor[5], 0.0f,
                Vector2.Zero, keyStringScale[5], SpriteEffects.None, 0.0f);
            spriteBatch.Draw(faceButtons, position[5], sourceRects[5], Color.White);
            spriteBatch.End();
        }

        /// <summary>
        /// Icon-only variant for Start, placed like drawATexture.
        /// </summary>
        public void drawStartTexture(SpriteBatch spriteBatch, Vector2 Centre)
        {
            spriteBatch.Begin();

            spriteBatch.Draw(faceButtons, new Vector2(Centre.X - sourceRects[5].Width / 2, Centre.Y), sourceRects[5], Color.White);
            spriteBatch.End();
        }

    }
}
