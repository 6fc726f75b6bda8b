using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace MyFirstLibrary {
    /// <summary>
    /// Draws one texture through a sliding source rectangle. LinearWrap sampling repeats the
    /// texture past its edges, so source never needs resetting.
    /// </summary>
    public class ParallaxScrolling {
        private Texture2D texture;
        private Rectangle source;
        private Vector2 position = Vector2.Zero;
        private Vector2 speed;
        private float timer;

        public ParallaxScrolling(Texture2D Texture, Vector2 scrollSpeed) {
            texture = Texture;
            source = new Rectangle(0, 0, texture.Width, texture.Height);
            speed = scrollSpeed;
        }
        /// <summary>
        /// If you've got a game where an object moves across the screen (like a car), you can pass the objects movement over as an vector using this!
        /// </summary>
        /// <param name="movement">Movement that an object takes when moving.</param>
        public void update(Vector2 movement) {
            //I want it square!
            movement.X = (int)movement.X;
            movement.Y = (int)movement.Y;
            movement *= speed;
            source.X += (int)movement.X;
            // Y is subtracted, the opposite sign from X.
            source.Y -= (int)movement.Y;
        }
        /// <summary>
        /// Moves the scrolling textures in their own speed and direction at timed intervals.
        /// </summary>
        /// <param name="gameTime">A timer that updates 60 times a second (This value is usually passed straight through from the update function in the Game1/Microgame class)</param>
        public void update(GameTime gameTime) {
            //negitive value needed to prevent buildup of rounding up.
            timer -= gameTime.ElapsedGameTime.Milliseconds;
            if(timer <= 0) {
                // Adding 16 keeps the overshoot, so steps average one per 16 ms, but at most one
                // step happens per call.
                timer += 16;
                source.X += (int)speed.X;
                source.Y -= (int)speed.Y;
            }
        }
        /// <summary>
        /// Draws something to the screen in a scrolling pattern/texture that has a value!
        /// </summary>
        /// <param name="spriteBatch"></param>
        public void draw(SpriteBatch spriteBatch) {
            spriteBatch.Begin(SpriteSortMode.Deferred, null, SamplerState.LinearWrap, null, null);
            spriteBatch.Draw(texture, position, source, Color.White);
            spriteBatch.End();
        }
    }
}
