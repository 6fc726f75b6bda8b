/*
 * Holds one floating line of text, such as an item pickup count, that rises a little every update.
 * It deactivates 1500 ms after it was last reallocated. reallocate sets the text and centres it
 * horizontally on the given point with its bottom edge there; add changes an item message's count
 * in place.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace _2D_World_Creator_Online
{
    public class TextParticleInstance
    {
        public bool active = false;
        public int itemReference;
        private string baseDescription;
        private int quantity;
        private string text;
        private Vector2 position;
        private Color color;
        private float life;
        private const float baseLife = 1500;
        private float textSize = 1f;
        public TextParticleInstance()
        {

        }

        public void reallocate(int ItemRef, int Quantity, string Description, Vector2 Position)
        {
            itemReference = ItemRef;
            quantity = Quantity;
            baseDescription = Description;
            // Item messages show the count with a plus sign, so quantity 3 and description Stone
            // give "+3 Stone". A reference of zero or less shows the description alone.
            if (itemReference > 0)
            {
                text = "+" + quantity.ToString() + " " + baseDescription;
            }
            else
            {
                text = baseDescription;
            }
            // The measured size is stored in position first and then turned into the top-left.
            // That is half the width left of Position.X and the full height above Position.Y.
            position = Game1.menuFont.MeasureString(text);
            position.X = Position.X - position.X / 2;
            position.Y = Position.Y - position.Y;
            color = Color.White;
            active = true;
            life = baseLife;
        }

        public void reallocate(string Description, Vector2 Position)
        {
            itemReference = 0;
            quantity = 0;
            baseDescription = Description;
            text = baseDescription;
            position = Game1.menuFont.MeasureString(text);
            position.X = Position.X - position.X / 2;
            position.Y = Position.Y - position.Y;
            color = Color.White;
            active = true;
            life = baseLife;
        }

        public void add(int Quantity)
        {
            // Plain text messages ignore added quantities.
            if (itemReference > 0)
            {
                quantity += Quantity;
                text = "+" + quantity.ToString() + " " + baseDescription;
            }
        }

        public void update(GameTime gameTime)
        {
            //Update Life
            life -= gameTime.ElapsedGameTime.Milliseconds;
            //Update Position
            position.Y -= 1.5f;
            //Check Deactivation
            if (life <= 0)
            {
                active = false;
            }
        }

        public void draw()
        {
            Game1.spriteBatch.DrawString(Game1.menuFont, text, position, color, 0f, Vector2.Zero, textSize, SpriteEffects.None, 0);
        }
    }
}
