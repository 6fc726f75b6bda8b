using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyFirstLibrary {
    public class SaveIcon {
        private Texture2D texture;
        /// <summary>
        /// Starts fully transparent. R, G, B and A always change together, so the tint stays a grey
        /// equal to alpha.
        /// </summary>
        private Color color = new Color(0, 0, 0, 0);
        private byte maxColor = 125;
        private Vector2 position;
        //This is also used to apply fade in
        private bool fadeIn = false;

        public SaveIcon(Texture2D SaveIcon, Vector2 Centre) {
            texture = SaveIcon;
            position.X = Centre.X - texture.Width/2;
            position.Y = Centre.Y - texture.Height/2;
        }
        /// <summary>
        /// Updates the saving icon. Pass in when you're saving data with your storage device
        /// </summary>
        /// <param name="savingData">True while data is being saved</param>
        public void update(bool savingData) {
            if(savingData) {
                fadeIn = true;
                // One step per call up to maxColor 125, so a full fade-in takes 125 calls, about
                // two seconds at 60 updates a second.
                if(color.A < maxColor) {
                    color.R += 1;
                    color.G += 1;
                    color.B += 1;
                    color.A += 1;
                }
            }else {
                // Checking A > 0 stops the fade-out at 0, so the bytes never wrap to 255.
                if(color.A > 0) {
                    // Once saving stops, a fade-in still in progress first finishes at maxColor,
                    // so even a short save shows the icon fully.
                    if(fadeIn) {

                        //fade logic to appear
                        if(color.A < maxColor) {
                            color.R += 1;
                            color.G += 1;
                            color.B += 1;
                            color.A += 1;
                        }else {
                            fadeIn = false;
                        }
                    }
                    else {
                        //fade logic to disappear
                        color.R -= 1;
                        color.G -= 1;
                        color.B -= 1;
                        color.A -= 1;
                    }
                }
            }
        }
        public void draw(SpriteBatch spriteBatch) {
            if(color.A > 0) {
                spriteBatch.Begin();
                spriteBatch.Draw(texture, position, color);
                spriteBatch.End();
            }
        }
    }
}
