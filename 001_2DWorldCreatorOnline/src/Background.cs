/*
 * Loads the background layer textures into static fields, so any code can read them through the
 * class once an instance has been built. Each new construction loads them again and overwrites the
 * fields. It also sets a shared source rectangle that covers the whole small hill texture.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace _2D_World_Creator_Online
{
    public class Background
    {
        /// <summary>
        /// These stay null until the constructor has run once.
        /// </summary>
        public static Texture2D caveLayer1, caveLayer1alt;
        public static Texture2D caveLayer2, caveLayer2alt;
        public static Texture2D smallHills;
        public static Texture2D forestLayer1Second;
        public static Texture2D largeHills;
        public static Texture2D forestLayer2Second;
        public static Rectangle source;

        public Background(ContentManager Content)
        {
            caveLayer1 = Content.Load<Texture2D>("Background/caveLayer1");
            caveLayer1alt = Content.Load<Texture2D>("Background/caveLayer1Alt");
            caveLayer2 = Content.Load<Texture2D>("Background/caveLayer2");
            caveLayer2alt = Content.Load<Texture2D>("Background/caveLayer2");
            smallHills = Content.Load<Texture2D>("Background/smallHill");
            forestLayer1Second = Content.Load<Texture2D>("Background/smallHill");
            largeHills = Content.Load<Texture2D>("Background/largeHill");
            forestLayer2Second = Content.Load<Texture2D>("Background/largeHill");
            // This is built after the loads because it needs the loaded texture's Width and
            // Height.
            source = new Rectangle(0, 0, smallHills.Width, smallHills.Height);
        }

        public void update()
        {
        }

        public void draw(SpriteBatch spriteBatch, ScreenManager screenRects)
        {
            
        }
    }
}
