/*
 * Draws one star sprite from a texture shared by all stars, rotated about its centre, scaled and
 * tinted, and shifted vertically by a scroll offset on each draw. Star.load must run before any
 * draw to set that texture and its centre origin. The owner toggles active to choose which stars
 * are shown.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace _2D_World_Creator_Online
{
    public class Star
    {
        private static Texture2D texture; //the same image for this type of star
        private static Vector2 origin;

        public bool active;
        private Vector2 position;
        private Vector2 modifiedPosition;
        private float rotation, scale;
        private Color color;

        public static void load(ContentManager Content)
        {
            texture = Content.Load<Texture2D>("star");
            origin.X = texture.Width * 0.5f;
            origin.Y = texture.Height * 0.5f;
        }

        public Star(Vector2 Vect, float rotation, float scale, int colorIndex)
        {
            this.position = Vect;
            this.modifiedPosition = this.position;
            this.rotation = rotation;
            this.scale = scale;

            // Index 0 to 2 picks white, light yellow or light blue; any other value leaves color
            // at its default.
            switch (colorIndex)
            {
                case 0:
                    this.color = Color.White;
                    break;
                case 1:
                    this.color = Color.LightYellow;
                    break;
                case 2:
                    this.color = Color.LightBlue;
                    break;
            }
        }

        public void draw(SpriteBatch spriteBatch, float yModifier)
        {
            //take into account scrolling
            modifiedPosition.Y = position.Y + yModifier;
            // Passing modifiedPosition + origin with origin as the pivot rotates the sprite about
            // its centre, while position stays the top-left of its unscaled box.
            spriteBatch.Draw(texture, modifiedPosition + origin, null, color, rotation, origin, scale, SpriteEffects.None, 0.0f);
        }
    }
}
