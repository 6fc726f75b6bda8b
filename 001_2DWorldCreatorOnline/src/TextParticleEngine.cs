/*
 * Keeps a fixed pool of 40 floating text particles and passes update and draw calls on to each
 * active one. Item pickups with the same item reference merge into one visible particle by adding
 * to its quantity, while other text takes the first free slot. When no slot is free, a new
 * particle is dropped without error.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace _2D_World_Creator_Online
{
    public class TextParticleEngine
    {
        #region Declarations
        SpriteFont font;
        SpriteBatch spriteBatch;

        /// <summary>
        /// All 40 instances are created in the constructor and reused through reallocate, so no
        /// particle is allocated during play.
        /// </summary>
        TextParticleInstance[] textParticleArray = new TextParticleInstance[40];

        #endregion
        #region Initialization
        public TextParticleEngine(SpriteFont Font, SpriteBatch spritebatch)
        {
            font = Font;
            spriteBatch = spritebatch;
            for (int i = 0; i < textParticleArray.Length; i++)
            {
                textParticleArray[i] = new TextParticleInstance();
            }
        }
        #region Add
        /// <summary>
        /// Searches every slot for an active particle with this item reference before looking for a
        /// free one, so repeated pickups of one item grow a single counter instead of stacking new
        /// text.
        /// </summary>
        public void add(int itemRef, int quantity, string description, Vector2 Position)
        {
            for (int i = 0; i < textParticleArray.Length; i++)
            {
                if (textParticleArray[i].active && textParticleArray[i].itemReference == itemRef)
                {
                    textParticleArray[i].add(quantity);
                    return;
                }
            }
            for (int i = 0; i < textParticleArray.Length; i++)
            {
                if (!textParticleArray[i].active)
                {
                    textParticleArray[i].reallocate(itemRef, quantity, description, Position);
                    return;
                }
            }
        }
        /// <summary>
        /// Uses item reference 1 and quantity 1, so while this particle is active an item add with
        /// itemRef 1 merges into it.
        /// </summary>
        public void add(string description, Vector2 Position)
        {
            for (int i = 0; i < textParticleArray.Length; i++)
            {
                if (!textParticleArray[i].active)
                {
                    textParticleArray[i].reallocate(1, 1, description, Position);
                    return;
                }
            }
        }
        #endregion
        #endregion
        #region Update
        /// <summary>
        /// Only active particles are updated; inactive slots are skipped until reallocate reuses
        /// them.
        /// </summary>
        public void update(GameTime gameTime)
        {
            for (int i = 0; i < textParticleArray.Length; i++)
            {
                if (textParticleArray[i].active)
                {
                    textParticleArray[i].update(gameTime);
                }
            }
        }
        #endregion
        #region Draw
        /// <summary>
        /// Draws every active particle; each instance draws itself.
        /// </summary>
        public void draw(int index)
        {

            for (int i = 0; i < textParticleArray.Length; i++)
            {
                if (textParticleArray[i].active)
                {
                    textParticleArray[i].draw();
                }
            }
        }
        #endregion
    }
}
