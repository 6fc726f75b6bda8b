using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace _2D_World_Creator_Online
{
    /// <summary>
    /// One background cell of the inventory. loadTextures must run before any constructor or
    /// updatePosition call, since both read texture.Width and texture.Height. With a 64x64 texture
    /// at (100, 200), the item point is (132, 232) and the quantity point (108, 232). Integer
    /// division truncates odd sizes.
    /// </summary>
    public class InventoryElement
    {

        #region Declarations

        /// <summary>
        /// Background texture of the element
        /// </summary>
        public static Texture2D texture;

        /// <summary>
        /// Position of element
        /// </summary>
        private Vector2 elementVect;

        /// <summary>
        /// The element vector.
        /// </summary>
        public Vector2 getElementVect
        {
            // Only Y changes after construction, because updatePosition ignores the X it is given.
            get { return elementVect; }
        }

        /// <summary>
        /// Item vector
        /// </summary>
        private Vector2 itemVect;

        /// <summary>
        /// The item vector.
        /// </summary>
        public Vector2 getItemVect
        {
            // Recomputed from elementVect on construction and in updatePosition, and never set
            // otherwise.
            get { return itemVect; }
        }

        /// <summary>
        /// Item quantity vector
        /// </summary>
        private Vector2 quantityVect;

        /// <summary>
        /// The quantity vector.
        /// </summary>
        public Vector2 getQuantityVect
        {
            // Same Y as the item point, at one eighth of the texture width from the left edge.
            get { return quantityVect; }
        }

        #endregion

        #region Colors

        /// <summary>
        /// Color when item is selected.
        /// </summary>
        private static Color itemSelectedColor = new Color(255, 64, 64); // Red

        /// <summary>
        /// Color when no item is selected.
        /// </summary>
        private static Color noItemSelectedColor = new Color(255, 255, 64); // Yellow

        /// <summary>
        /// Color of unselected inventory element when new element is being selected.
        /// </summary>
        private static Color unselectedColorTransparent = new Color(128, 128, 128, 128);

        /// <summary>
        /// Color of unselected inventory element when no element is being selected.
        /// </summary>
        private static Color unselectedColorSolid = new Color(169, 169, 169, 225);

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="_2D_World_Creator_Online.InventoryElement"/> class.
        /// </summary>
        /// <param name="ElementVect">Element vect.</param>
        public InventoryElement(Vector2 ElementVect)
        {
            // Position of the element is given
            elementVect = ElementVect;

            // Set vectors to correct position
            // Image of item is in the middle of the element
            itemVect = new Vector2(elementVect.X + texture.Width / 2, elementVect.Y + texture.Height / 2);

            // Quantity of the item is shown in the bottom left of the element
            quantityVect = new Vector2(elementVect.X + texture.Width / 8, elementVect.Y + texture.Height / 2);
        }

        /// <summary>
        /// Loads Texture
        /// </summary>
        /// <param name="Content">Content of the game</param>
        public static void loadTextures(ContentManager Content)
        {
            // Texture background of an element
            texture = Content.Load<Texture2D>(@"Inventory/inventoryElement");
        }

        /// <summary>
        /// Update position after sorting
        /// </summary>
        /// <param name="newElementVect">New element vect.</param>
        public void updatePosition(Vector2 newElementVect)
        {
            // Position of the element is given
            elementVect.Y = newElementVect.Y;

            // Set vectors to correct position
            // Image of item is in the middle of the element
            itemVect = new Vector2(elementVect.X + texture.Width / 2, elementVect.Y + texture.Height / 2);

            // Quantity of the item is shown in the bottom left of the element
            quantityVect = new Vector2(elementVect.X + texture.Width / 8, elementVect.Y + texture.Height / 2);
        }

        /// <summary>
        /// Draws background of unselected inventory element, when not in selecting mode
        /// </summary>
        /// <param name="spriteBatch">Sprite batch.</param>
        public void drawUnselectedInventoryElementTransparent(SpriteBatch spriteBatch)
        {
            // Unselected backgrounds are drawn flipped vertically while selected ones are not, so
            // the texture appears upside down relative to the selected state. The grey tint here
            // has alpha 128.
            spriteBatch.Draw(
                texture,
                elementVect,
                null,
                unselectedColorTransparent,
                0,
                Vector2.Zero,
                1,
                SpriteEffects.FlipVertically,
                0);
        }

        /// <summary>
        /// Draws background of unselected inventory element, when in selecting mode
        /// </summary>
        /// <param name="spriteBatch">Sprite batch.</param>
        public void drawUnselectedInventoryElementSolid(SpriteBatch spriteBatch)
        {
            // Same flipped draw, but with the near-opaque grey (alpha 225).
            spriteBatch.Draw(
                texture,
                elementVect,
                null,
                unselectedColorSolid,
                0,
                Vector2.Zero,
                1,
                SpriteEffects.FlipVertically,
                0);
        }

        /// <summary>
        /// Draws background of selected inventory element
        /// </summary>
        /// <param name="spriteBatch">Sprite batch.</param>
        /// <param name="itemSelected">If set to <c>true</c> item selected.</param>
        public void drawSelectedInventoryElement(SpriteBatch spriteBatch, Boolean itemSelected)
        {
            // Set color of selected inventory element according to whether an item is selected
            itemSelectedColor = new Color(255, 64, 64); // Red
            // Together with the line above, this resets both static colours on every call, so
            // changes made to them elsewhere last only until the next selected draw.
            noItemSelectedColor = new Color(255, 255, 64); // Yellow

            // Red when an item is held, yellow otherwise. There is no flip, unlike the unselected
            // draws.
            if (itemSelected)
            {
                spriteBatch.Draw(
                    texture,
                    elementVect,
                    null,
                    itemSelectedColor,
                    0,
                    Vector2.Zero,
                    1,
                    SpriteEffects.None,
                    0);
            }
            else
            {
                spriteBatch.Draw(
                    texture,
                    elementVect,
                    null,
                    noItemSelectedColor,
                    0,
                    Vector2.Zero,
                    1,
                    SpriteEffects.None,
                    0);
            }
        }

        /// <summary>
        /// Draws column color of selected inventory element
        /// </summary>
        /// <param name="spriteBatch">Sprite batch.</param>
        /// <param name="color">Color.</param>
        public void drawInventoryElementSelectColor(SpriteBatch spriteBatch, Color color)
        {
            // Short overload with no flip, no rotation, scale 1 and the caller's tint.
            spriteBatch.Draw(
                texture,
                elementVect,
                color);
        }
    }
}
