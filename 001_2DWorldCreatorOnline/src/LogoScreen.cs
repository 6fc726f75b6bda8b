/*
 * Times and draws a start-up logo. update adds each frame's elapsed milliseconds to a timer and
 * turns the total into an alpha that rises over one second, stays full for two, then falls over
 * one, and reports true from four seconds on. draw renders the centred logo in that tint inside
 * its own sprite batch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace _2D_World_Creator_Online
{
    //Studio logo shown at start up: fades in, holds, then fades out
    public class LogoScreen
    {
        private Texture2D logo;
        private Vector2 position;
        /// <summary>
        /// Starts fully transparent, so a draw before the first update shows nothing.
        /// </summary>
        private Color color = new Color(0, 0, 0, 0);

        private const float fadeTime = 1000f;
        private const float holdTime = 2000f;
        private float timer = 0f;

        public LogoScreen(Texture2D logo, Vector2 centre)
        {
            this.logo = logo;
            position.X = centre.X - logo.Width / 2;
            position.Y = centre.Y - logo.Height / 2;
        }

        /// <summary>
        /// Returns true once the logo has faded out
        /// </summary>
        public bool update(GameTime gameTime)
        {
            timer += gameTime.ElapsedGameTime.Milliseconds;

            float alpha;
            if (timer < fadeTime)
            {
                alpha = timer / fadeTime;
            }
            else if (timer < fadeTime + holdTime)
            {
                alpha = 1f;
            }
            else
            {
                alpha = 1f - (timer - fadeTime - holdTime) / fadeTime;
            }
            // The clamp keeps alpha within 0 to 1 after the end; at 3500 ms alpha is 1 - 500 /
            // 1000 = 0.5.
            color = Color.White * MathHelper.Clamp(alpha, 0f, 1f);

            return timer >= fadeTime * 2 + holdTime;
        }

        public void draw(SpriteBatch spriteBatch)
        {
            // Opens and closes its own batch, so it must not be called between another Begin and
            // End.
            spriteBatch.Begin();
            spriteBatch.Draw(logo, position, color);
            spriteBatch.End();
        }
    }
}
