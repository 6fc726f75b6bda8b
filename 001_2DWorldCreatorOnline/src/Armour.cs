using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace _2D_World_Creator_Online
{
    /// <summary>
    /// Base for wearable pieces. All pieces draw from the one static sheet, so loadTextures must
    /// run before any piece is configured.
    /// </summary>
    public class Armour
    {
        /// <summary>
        /// Players armour.
        /// </summary>
        protected static Texture2D baseTexture;

        /// <summary>
        /// Loads Texture
        /// </summary>
        /// <param name="Content">Content of the game</param>
        public static void loadTextures(ContentManager Content)
        {
            // Armour
            baseTexture = Content.Load<Texture2D>(@"Armour/player");
        }

        // Defence points of current armorments
        protected string description;
        /// <summary>
        /// GenericArmour.reallocateArmour resets this to 0 on every call.
        /// </summary>
        public int defence = 0;
        /// <summary>
        /// Set by GenericArmour.reallocateArmour, even for unknown values.
        /// </summary>
        public int reference;

        /// <summary>
        /// Armorment texture.
        /// </summary>
        public Texture2D texture;

        /// <summary>
        /// The source rect of main graphic.
        /// </summary>
        public Rectangle sourceRect;

        /// <summary>
        /// Appendage texture
        /// </summary>
        public Texture2D appendageTexture;

        /// <summary>
        /// The appendage rotation vect.
        /// </summary>
        public Vector2 appendageRotationVect;

        /// <summary>
        /// The source rect of the appendage graphic.
        /// </summary>
        public Rectangle appendageSourceRect;
    }
}
