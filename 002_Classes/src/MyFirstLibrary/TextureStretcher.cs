/*
 * Makes a texture pulse slightly in size. Update steps a scale offset up and down on a timer, and
 * draw renders the texture at the caller's scale plus that offset, kept centred where the
 * unstretched texture's centre would be.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyFirstLibrary
{
    /// <summary>
    /// A class that slightly stretches a texture (the texture twin of WordStretcher)
    /// </summary>
    public class TextureStretcher
    {
        Vector2 size;
        float scaleCounter = 0;
        float selectedTextureScale = 1;
        bool increaseScale = true;
        Vector2 transientTextureSelection;

        public void update(GameTime gameTime)
        {
            scaleCounter -= gameTime.ElapsedGameTime.Milliseconds;

            if (scaleCounter <= 0)
            {
                scaleCounter = 32;
                // One step of 0.02 every 32 ms. Starting from 1 it goes 1.02, 1.04, 1.06, turns
                // once above 1.05, then falls to 0.94 and turns again, so it swings between about
                // 0.94 and 1.06.
                selectedTextureScale += increaseScale ? 0.02f : -0.02f;
                if (selectedTextureScale < 0.95 || selectedTextureScale > 1.05)
                {
                    increaseScale = increaseScale ? false : true;
                }

            }
        }

        //Draws inside the caller's Begin/End, centred on the same point as the unstretched texture
        public void draw(SpriteBatch spriteBatch, Texture2D texture, Vector2 position, float scale)
        {
            size = new Vector2(texture.Width, texture.Height) * scale;

            transientTextureSelection = new Vector2(position.X + size.X / 2, position.Y + size.Y / 2);


            //selected texture scale-up
            float addedScale = scale - (1 - selectedTextureScale);
            // The offset is added, not multiplied: scale 2 with 1.04 gives 2.04, so the stretch is
            // the same absolute amount at every scale.
            size = new Vector2(texture.Width, texture.Height) * addedScale;
            transientTextureSelection.X -= size.X / 2;
            transientTextureSelection.Y -= size.Y / 2;


            spriteBatch.Draw(texture, transientTextureSelection, null, Color.White, 0.0f, Vector2.Zero, addedScale, SpriteEffects.None, 0.0f);
        }
    }
}
