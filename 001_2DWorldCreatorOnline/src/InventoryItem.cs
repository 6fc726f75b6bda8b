/*
 * Holds one inventory slot. A numeric item reference is matched, through a long chain of
 * comparisons, to a cell on a shared 80-pixel item sheet, a display title, a description, up to
 * four attribute lines, a price and a stack limit. The static loadTextures must run once before
 * any slot is filled or its count changed, because createInventoryItem assigns the shared sheet
 * and every count change measures text with the shared font. Counts change only through
 * createInventoryItem, addItems, removeItem and removeItems, and each of them then rebuilds the
 * cached count label, whose screen position depends on the slot position. The slot drawing methods
 * skip a slot whose reference is zero, draw the sprite at the stored or a caller-supplied
 * position, and add the count only for stacks above one. The carried drawing checks for a texture
 * instead and rotates the sprite about its centre.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace _2D_World_Creator_Online
{
    /// <summary>
    /// One instance is one slot's contents. The font and sheet are static, so every slot shares
    /// them, and they are set by loadTextures rather than by the constructors.
    /// </summary>
    public class InventoryItem
    {
        /// <summary>
        /// Side length in pixels of one square cell on the item sheet. Every branch of
        /// createInventoryItem multiplies a column and a row index by it to find its cell, for
        /// example column 5 and row 9 give X = 400 and Y = 720. Its half, 40, is the offset
        /// drawCarriedItem uses to rotate about the centre.
        /// </summary>
        const int frameWidthHeight = 80;

        //reference number
        protected int referenceNumber = 0;

        /// <summary>
        /// Exposes the item reference that createInventoryItem stores. The draw methods test this
        /// number against zero to decide whether the slot holds anything.
        /// </summary>
        public int getReference
        {
            get { return referenceNumber; }
            // Writing here changes only the number. Texture, title, description, attributes,
            // quantity and sourceRect keep their earlier values, because only createInventoryItem
            // rebuilds them from a reference.
            set { referenceNumber = value; }
        }

        //general attributes
        private int quantity = 0; //current quantity
        /// <summary>
        /// Stack limit used to clamp quantities. createInventoryItem sets it to 250 by default, to
        /// 1 for tools and clothing, and to 0 for reference 0 and unknown references. Clearing by
        /// removeItem or removeItems also sets it to 0.
        /// </summary>
        private int maxQuantity = 0;

        /// <summary>
        /// Display text for the slot. createInventoryItem empties title and description first, and
        /// then a matching branch fills them.
        /// </summary>
        public string title = "";
        public string description = "";
        /// <summary>
        /// Eight display lines. The branches shown write only indexes 0 to 3, and
        /// createInventoryItem blanks all eight before filling, so lines from a previous item do
        /// not remain in the indexes that the new item leaves unwritten.
        /// </summary>
        public string[] attributes = new string[8];

        //sprite drawing
        private static SpriteFont font;//for quantity
        /// <summary>
        /// Null for an empty or unknown slot, otherwise the shared sheet. drawCarriedItem tests
        /// this field. The slot drawing methods test referenceNumber instead.
        /// </summary>
        public Texture2D texture;
        /// <summary>
        /// Top-left screen position of the slot sprite. The cached count label is derived from it
        /// only in setQuantityString, so assigning this field directly leaves the label where it
        /// was until updatePosition or a count change runs.
        /// </summary>
        public Vector2 position;
        /// <summary>
        /// Centre of an 80-pixel cell. Only drawCarriedItem passes it to Draw, so rotation happens
        /// about the middle of the sprite.
        /// </summary>
        public Vector2 origin;
        /// <summary>
        /// Source cell on the sheet. Width and height are fixed at 80 by the constructors.
        /// createInventoryItem only moves X and Y, and leaves them unchanged for reference 0 and
        /// unknown references.
        /// </summary>
        public Rectangle sourceRect;

        //rendering strings
        private Vector2 word = new Vector2();
        /// <summary>
        /// Screen position of the count label for drawSelectedItem without a vector.
        /// setQuantityString recomputes it.
        /// </summary>
        private Vector2 quantityVect = new Vector2();
        /// <summary>
        /// Label position used only by the drawSelectedItem overload that takes its own vector, so
        /// that overload never disturbs quantityVect.
        /// </summary>
        private Vector2 altQuantityVect; //used to locally manage
        /// <summary>
        /// Text of the current quantity, rebuilt by setQuantityString and by the overloaded
        /// drawSelectedItem.
        /// </summary>
        private string quantityString = "";
        /// <summary>
        /// Scale applied to the count text when it is drawn. The centring arithmetic multiplies the
        /// measured size by the same factor, so the label is centred at its drawn size and not at
        /// the font's full size.
        /// </summary>
        private float quantityStringScale = 0.8f;
        /// <summary>
        /// Tint for the slot drawing methods. Of the shown code, only reallocateInventoryItem
        /// writes it, setting it back to white. drawCarriedItem takes its own colour.
        /// </summary>
        private Color color = Color.White;

        //static textures
        private static Texture2D sheet1;

        /// <summary>
        /// Read-only view of the stack size. Callers change it through createInventoryItem,
        /// addItems, removeItem or removeItems so that the label stays in step.
        /// </summary>
        public int getQuantity
        {
            get { return quantity; }
        }

        public int getMaxQuantity
        {
            get { return maxQuantity; }
        }

        /// <summary>
        /// Price read by the item branches when they build their "Value" line. The line is text
        /// built at fill time, so changing this field afterwards does not change the displayed
        /// attribute.
        /// </summary>
        public int price = 0;

        /// <summary>
        /// Prefix joined with the price. A price of 10 gives the attribute text "Value: $10".
        /// </summary>
        private static string pricePrecursor = "Value: $";

        /// <summary>
        /// Sets only the cell size and the centre. Position stays at (0,0), and no static resource
        /// is touched, so instances can be built before loadTextures runs.
        /// </summary>
        public InventoryItem()
        {
            // Starts on the sheet's top-left cell. createInventoryItem later moves X and Y to the
            // item's cell.
            sourceRect = new Rectangle(0, 0, frameWidthHeight, frameWidthHeight);
            origin = new Vector2(40, 40);
        }

        /// <summary>
        /// Like the default constructor, but with a starting position. The count label is not
        /// placed until a method that calls setQuantityString runs.
        /// </summary>
        public InventoryItem(Vector2 Position)
        {
            position = Position;

            sourceRect = new Rectangle(0, 0, frameWidthHeight, frameWidthHeight);
            origin = new Vector2(40, 40);
        }

        /// <summary>
        /// Must run once before any slot is filled or counted. Every item branch copies sheet1 into
        /// texture, and setQuantityString calls MeasureString on the font, so calling either
        /// earlier would leave texture null or fail on a null font.
        /// </summary>
        public static void loadTextures(ContentManager Content)
        {
            // Copies whatever Game1.menuFont refers to at this moment, so that font must already
            // be loaded. Later reassignment of Game1.menuFont is not seen by the slots.
            font = Game1.menuFont;

            // Loads the single sheet that every item branch shares, through the content pipeline
            // by asset name.
            sheet1 = Content.Load<Texture2D>("Resources/itemSheet1");
        }

        /// <summary>
        /// Same as createInventoryItem, except that the tint is first set back to white.
        /// createInventoryItem alone never touches color.
        /// </summary>
        public void reallocateInventoryItem(int ItemReference, int ItemQuantity)
        {
            // Done before filling, so the new item is not drawn with a tint left over from earlier
            // use of this slot.
            color = Color.White;
            createInventoryItem(ItemReference, ItemQuantity);
        }

        /// <summary>
        /// Rebuilds the whole slot from a reference and a quantity. It resets the shared defaults,
        /// runs the first matching branch of the chain to set cell, text, price and limit, stores
        /// the reference, clamps the quantity to the limit and rebuilds the label. For example,
        /// (11, 300) gives Earth at cell X = 80, Y = 0, limit 250 and quantity 250. Only the upper
        /// bound is applied here, so a negative quantity is stored as given.
        /// </summary>
        public void createInventoryItem(int ItemReference, int ItemQuantity)
        {
            // Defaults are set before the chain, so each branch writes only what differs. Any
            // branch that does not set maxQuantity keeps 250, and any branch that does not set
            // price keeps 0.
            title = "";
            description = "";
            maxQuantity = 250;
            price = 0;

            // Blanks all eight attribute lines, so that lines written by the previous item do not
            // remain in the indexes the new branch leaves untouched.
            for (int k = 0; k < attributes.Length; k++)
            {
                attributes[k] = "";
            }

            // The chain compares the reference exactly and stops at the first match. Its order is
            // not numeric, so a new item needs its own else-if before the final else, or it falls
            // into the unknown case with no texture and a limit of 0.
            if (ItemReference == 0)
            {
                // Empty slot. With a limit of 0, the clamp below turns any positive quantity into
                // 0, for example (0, 7) stores quantity 0.
                texture = null;
                maxQuantity = 0;
                price = 0;
            }
            else if (ItemReference == 10) //water
            {
                // Row 0, column 0 gives cell (0,0). The foreground blocks that follow fill row 0
                // from column 0 to column 10 and then from column 19 to column 24.
                texture = sheet1;
                sourceRect.X = 0;
                sourceRect.Y = 0;
                title = "Water";
                description = "A block of water from the foreground layer.";
                attributes[0] = "Type: Liquid";
                attributes[1] = "Layer: Front";
                // Price is still the default 0 here, so the line reads "Value: $0". All the
                // foreground block and pane branches up to the platforms end with this same line
                // at index 2.
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 11) //earth
            {
                texture = sheet1;
                // Column 1 gives X = 80 and Y = 0.
                sourceRect.X = frameWidthHeight;
                sourceRect.Y = 0;
                title = "Earth";
                description = "A block of earth from the foreground layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 12) //grass
            {
                texture = sheet1;
                // Column 2 gives X = 160.
                sourceRect.X = 2 * frameWidthHeight;
                sourceRect.Y = 0;
                title = "Grass";
                description = "A grass topped block of earth from the foreground layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 13) //wood wall
            {
                texture = sheet1;
                // Column 3 gives X = 240.
                sourceRect.X = 3 * frameWidthHeight;
                sourceRect.Y = 0;
                title = "Wood Wall";
                description = "A wood wall tile from the foreground layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 14) //stone brick
            {
                texture = sheet1;
                // Column 4 gives X = 320.
                sourceRect.X = 4 * frameWidthHeight;
                sourceRect.Y = 0;
                title = "Stone Brick";
                description = "A stone brick from the foreground layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 15) //red brick
            {
                texture = sheet1;
                // Column 5 gives X = 400.
                sourceRect.X = 5 * frameWidthHeight;
                sourceRect.Y = 0;
                title = "Red Brick";
                description = "A red brick from the foreground layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 16) //futuristic brick
            {
                texture = sheet1;
                // Column 6 gives X = 480.
                sourceRect.X = 6 * frameWidthHeight;
                sourceRect.Y = 0;
                title = "Futuristic Brick";
                description = "A futuristic brick from the foreground layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 80) //obscure wood fencing
            {
                texture = sheet1;
                // Column 7 gives X = 560, the first of the fencing and pane cells that run on to
                // column 10.
                sourceRect.X = 7 * frameWidthHeight;
                sourceRect.Y = 0;
                title = "Wood Fencing";
                description = "Wood fencing from the foreground layer that can be used to create windows or fences.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 81) //obscure metal fencing
            {
                texture = sheet1;
                // Column 8 gives X = 640.
                sourceRect.X = 8 * frameWidthHeight;
                sourceRect.Y = 0;
                title = "Metal Fencing";
                description = "Metal fencing from the foreground layer that can be used to create windows or fences.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 82) //obscure blue window pane
            {
                texture = sheet1;
                // Column 9 gives X = 720.
                sourceRect.X = 9 * frameWidthHeight;
                sourceRect.Y = 0;
                title = "Blue Window Pane";
                description = "A blue window pane from the foreground layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 83) //obscure red window pane
            {
                texture = sheet1;
                // Column 10 gives X = 800. Columns 11 to 18 of row 0 are taken by the platforms
                // and roofing further down, so the remaining foreground panes continue at column
                // 19.
                sourceRect.X = 10 * frameWidthHeight;
                sourceRect.Y = 0;
                title = "Red Window Pane";
                description = "A red window pane from the foreground layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 84) //obscure yellow window pane
            {
                texture = sheet1;
                // Column 19 gives X = 1520, Y = 0.
                sourceRect.X = 19 * frameWidthHeight;
                sourceRect.Y = 0;
                title = "Yellow Window Pane";
                description = "A yellow window pane from the foreground layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 85) //obscure green window pane
            {
                texture = sheet1;
                // Column 20 gives X = 1600.
                sourceRect.X = 20 * frameWidthHeight;
                sourceRect.Y = 0;
                title = "Green Window Pane";
                description = "A green window pane from the foreground layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 86) //obscure purple window pane
            {
                texture = sheet1;
                // Column 21 gives X = 1680.
                sourceRect.X = 21 * frameWidthHeight;
                sourceRect.Y = 0;
                title = "Purple Window Pane";
                description = "A purple window pane from the foreground layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 87) //obscure black window pane
            {
                texture = sheet1;
                // Column 22 gives X = 1760.
                sourceRect.X = 22 * frameWidthHeight;
                sourceRect.Y = 0;
                title = "Black Window Pane";
                description = "A black window pane from the foreground layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 88) //obscure white window pane
            {
                texture = sheet1;
                // Column 23 gives X = 1840.
                sourceRect.X = 23 * frameWidthHeight;
                sourceRect.Y = 0;
                title = "White Window Pane";
                description = "A white window pane from the foreground layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 89) //obscure turquoise window pane
            {
                texture = sheet1;
                // Column 24 gives X = 1920, the rightmost column that any branch here uses.
                sourceRect.X = 24 * frameWidthHeight;
                sourceRect.Y = 0;
                title = "Turquoise Window Pane";
                description = "A turquoise window pane from the foreground layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 100) //severe wood platform
            {
                // Platforms use row 0, columns 11 to 14, so this one is at X = 880. Index 2 is not
                // written and price stays 0, so these items show no "Value" line at all, unlike
                // the foreground blocks above.
                texture = sheet1;
                sourceRect.X = 11 * frameWidthHeight;
                sourceRect.Y = 0;
                title = "Wooden Platform";
                description = "A passable wooden platform.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
            }
            else if (ItemReference == 101) //severe stone brick platform
            {
                texture = sheet1;
                // Column 12 gives X = 960, Y = 0.
                sourceRect.X = 12 * frameWidthHeight;
                sourceRect.Y = 0;
                title = "Stone Brick Platform";
                description = "A passable stone brick.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
            }
            else if (ItemReference == 102) //severe red brick platform
            {
                texture = sheet1;
                // Column 13 gives X = 1040.
                sourceRect.X = 13 * frameWidthHeight;
                sourceRect.Y = 0;
                title = "Red Brick Platform";
                description = "A passable red brick.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
            }
            else if (ItemReference == 103) //severe futuristic platform
            {
                texture = sheet1;
                // Column 14 gives X = 1120.
                sourceRect.X = 14 * frameWidthHeight;
                sourceRect.Y = 0;
                title = "Futuristic Platform";
                description = "A passable futurustic platform.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
            }
            else if (ItemReference == 104) //severe basic wood shelf
            {
                texture = sheet1;
                // Shelves sit on row 3, columns 21 to 24. This one is at X = 1680, Y = 240. Like
                // the platforms, they carry no price line.
                sourceRect.X = 21 * frameWidthHeight;
                sourceRect.Y = 3 * frameWidthHeight;
                title = "Basic Wooden Shelf";
                description = "A passable basic wooden shelf.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
            }
            else if (ItemReference == 105) //severe medieval wood shelf
            {
                texture = sheet1;
                // Column 22 of row 3 gives X = 1760, Y = 240.
                sourceRect.X = 22 * frameWidthHeight;
                sourceRect.Y = 3 * frameWidthHeight;
                title = "Medieval Wooden Shelf";
                description = "A passable medieval wooden shelf.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
            }
            else if (ItemReference == 106) //severe contemporary wood shelf
            {
                texture = sheet1;
                // Column 23 gives X = 1840, Y = 240.
                sourceRect.X = 23 * frameWidthHeight;
                sourceRect.Y = 3 * frameWidthHeight;
                title = "Contemporary Wooden Shelf";
                description = "A passable contemporary wooden shelf.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
            }
            else if (ItemReference == 107) //severe futuristic glass shelf
            {
                texture = sheet1;
                // Column 24 gives X = 1920, Y = 240.
                sourceRect.X = 24 * frameWidthHeight;
                sourceRect.Y = 3 * frameWidthHeight;
                title = "Futuristic Glass Shelf";
                description = "A passable futuristic glass shelf.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
            }
            else if (ItemReference == 17) //normal thatched roofing
            {
                texture = sheet1;
                // Foreground roofing fills row 0, columns 15 to 18, between the platforms and the
                // yellow pane. This cell is X = 1200, and no price line is written.
                sourceRect.X = 15 * frameWidthHeight;
                sourceRect.Y = 0;
                title = "Thatched Roofing";
                description = "Thatched roofing from the foreground layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
            }
            else if (ItemReference == 18) //normal medieval roofing
            {
                texture = sheet1;
                // Column 16 gives X = 1280.
                sourceRect.X = 16 * frameWidthHeight;
                sourceRect.Y = 0;
                title = "Medieval Roofing";
                description = "Medieval roofing from the foreground layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
            }
            else if (ItemReference == 19) //normal contemporary roofing
            {
                texture = sheet1;
                // Column 17 gives X = 1360.
                sourceRect.X = 17 * frameWidthHeight;
                sourceRect.Y = 0;
                title = "Contemporary Roofing";
                description = "Contemporary roofing from the foreground layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
            }
            else if (ItemReference == 20 ||
                ItemReference == 153)
            {
                // Two references land here and produce identical appearance and text.
                // referenceNumber is set after the chain from the argument, so the slot keeps
                // whichever of 20 or 153 was passed. Column 18 gives X = 1440.
                texture = sheet1;
                sourceRect.X = 18 * frameWidthHeight;
                sourceRect.Y = 0;
                title = "Futuristic Roofing";
                description = "Futuristic roofing from the foreground layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
            }
            else if (ItemReference == 108) //severe medieval stairs
            {
                // Staircases are on row 4, with each style's left and right versions in adjacent
                // columns: medieval at 9 and 8, contemporary at 7 and 6, futuristic at 11 and 10.
                // This cell is X = 720, Y = 320. None of the stairs write a price line.
                texture = sheet1;
                sourceRect.X = 9 * frameWidthHeight;
                sourceRect.Y = 4 * frameWidthHeight;
                title = "Medieval Staircase (Left)";
                description = "A left orientated medieval staircase that acts as a passable platform.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
            }
            else if (ItemReference == 109) //severe contemporary stairs
            {
                // Column 7 of row 4 gives X = 560, Y = 320.
                texture = sheet1;
                sourceRect.X = 7 * frameWidthHeight;
                sourceRect.Y = 4 * frameWidthHeight;
                title = "Contemporary Staircase (Left)";
                description = "A left orientated contemporary staircase that acts as a passable platform.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
            }
            else if (ItemReference == 110) //severe futuristic stairs
            {
                // Column 11 gives X = 880, Y = 320.
                texture = sheet1;
                sourceRect.X = 11 * frameWidthHeight;
                sourceRect.Y = 4 * frameWidthHeight;
                title = "Futuristic Staircase (Left)";
                description = "A left orientated futuristic staircase that acts as a passable platform.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
            }
            else if (ItemReference == 111) //severe medieval stairs
            {
                // Right-hand medieval staircase, one column left of its left-hand partner: X =
                // 640, Y = 320.
                texture = sheet1;
                sourceRect.X = 8 * frameWidthHeight;
                sourceRect.Y = 4 * frameWidthHeight;
                title = "Medieval Staircase (Right)";
                description = "A right orientated medieval staircase that acts as a passable platform.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
            }
            else if (ItemReference == 112) //severe contemporary stairs
            {
                // Column 6 gives X = 480, Y = 320.
                texture = sheet1;
                sourceRect.X = 6 * frameWidthHeight;
                sourceRect.Y = 4 * frameWidthHeight;
                title = "Contemporary Staircase (Right)";
                description = "A right orientated contemporary staircase that acts as a passable platform.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
            }
            else if (ItemReference == 113) //severe futuristic stairs
            {
                // Column 10 gives X = 800, Y = 320.
                texture = sheet1;
                sourceRect.X = 10 * frameWidthHeight;
                sourceRect.Y = 4 * frameWidthHeight;
                title = "Futuristic Staircase (Right)";
                description = "A right orientated futuristic staircase that acts as a passable platform.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
            }
            else if (ItemReference == 212) //severe medieval banister
            {
                // Banisters continue row 4 at columns 12 to 14, just after the stairs. This one is
                // X = 960, Y = 320.
                texture = sheet1;
                sourceRect.X = 12 * frameWidthHeight;
                sourceRect.Y = 4 * frameWidthHeight;
                title = "Medieval Banister";
                description = "A medieval banister to match the medieval staircase.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
            }
            else if (ItemReference == 213) //severe contemporary banister
            {
                // Column 13 gives X = 1040.
                texture = sheet1;
                sourceRect.X = 13 * frameWidthHeight;
                sourceRect.Y = 4 * frameWidthHeight;
                title = "Contemporary Banister";
                description = "A contemporary banister to match the contemporary staircase.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
            }
            else if (ItemReference == 214) //severe futuristic banister
            {
                // Column 14 gives X = 1120.
                texture = sheet1;
                sourceRect.X = 14 * frameWidthHeight;
                sourceRect.Y = 4 * frameWidthHeight;
                title = "Futuristic Banister";
                description = "A futuristic banister to match the futuristic staircase.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Front";
            }
            else if (ItemReference == 257) //madness wood door
            {
                // Row 1, column 0 gives X = 0, Y = 80. From here on, items of this kind split the
                // layer label over two lines, "Layer:" at index 1 and "Item/Plant" at index 2,
                // which pushes the price line to index 3.
                texture = sheet1;
                sourceRect.X = 0;
                sourceRect.Y = frameWidthHeight;
                title = "Wood Door";
                description = "Requires a vertical space of 3 blocks to place.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                // Price is assigned before the line is built because the concatenation reads the
                // field at that moment. Doors and trap doors use 10, giving "Value: $10".
                price = 10;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 260) //madness medieval door
            {
                texture = sheet1;
                // Column 1 of row 1 gives X = 80, Y = 80.
                sourceRect.X = 1 * frameWidthHeight;
                sourceRect.Y = 1 * frameWidthHeight;
                title = "Medieval Door";
                description = "Requires a vertical space of 3 blocks to place.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 10;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 263) //madness contemporary door
            {
                texture = sheet1;
                // Column 2 gives X = 160.
                sourceRect.X = 2 * frameWidthHeight;
                sourceRect.Y = 1 * frameWidthHeight;
                title = "Contemporary Door";
                description = "Requires a vertical space of 3 blocks to place.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 10;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 266) //madness futuristic door
            {
                texture = sheet1;
                // Column 3 gives X = 240.
                sourceRect.X = 3 * frameWidthHeight;
                sourceRect.Y = 1 * frameWidthHeight;
                title = "Futuristic Door";
                description = "Requires a vertical space of 3 blocks to place.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 10;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 268) //madness wood trap door
            {
                texture = sheet1;
                // Trap doors take row 1, columns 4 to 7. This one is X = 320, Y = 80.
                sourceRect.X = 4 * frameWidthHeight;
                sourceRect.Y = 1 * frameWidthHeight;
                title = "Wood Trap Door";
                description = "An upward opening wood trap door. Requires a horizontal space of 2 blocks to place.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 10;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 270) //madness medieval trap door
            {
                texture = sheet1;
                // Column 5 gives X = 400.
                sourceRect.X = 5 * frameWidthHeight;
                sourceRect.Y = 1 * frameWidthHeight;
                title = "Medieval Trap Door";
                description = "An upward opening medieval trap door. Requires a horizontal space of 2 blocks to place.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 10;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 272) //madness contemporary trap door
            {
                texture = sheet1;
                // Column 6 gives X = 480.
                sourceRect.X = 6 * frameWidthHeight;
                sourceRect.Y = 1 * frameWidthHeight;
                title = "Contemporary Trap Door";
                description = "An upward opening contemporary trap door. Requires a horizontal space of 2 blocks to place.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 10;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 274) //madness futuristic trap door
            {
                texture = sheet1;
                // Column 7 gives X = 560.
                sourceRect.X = 7 * frameWidthHeight;
                sourceRect.Y = 1 * frameWidthHeight;
                title = "Futuristic Trap Door";
                description = "A futuristic trap door. Requires a horizontal space of 2 blocks to place.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 10;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 277) //madness wood torch
            {
                texture = sheet1;
                // Lights and torches take row 1, columns 8 to 11, at price 5. This cell is X =
                // 640, Y = 80, and the price line reads "Value: $5".
                sourceRect.X = 8 * frameWidthHeight;
                sourceRect.Y = 1 * frameWidthHeight;
                title = "Wood Torch";
                description = "Can be turned on or off manually or connected to a circuit and controlled via a button.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 279) //madness medieval torch
            {
                texture = sheet1;
                // Column 9 gives X = 720.
                sourceRect.X = 9 * frameWidthHeight;
                sourceRect.Y = 1 * frameWidthHeight;
                title = "Medieval Torch";
                description = "Can be turned on or off manually or connected to a circuit and controlled via a button.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 281) //madness contemporary light
            {
                texture = sheet1;
                // Column 10 gives X = 800.
                sourceRect.X = 10 * frameWidthHeight;
                sourceRect.Y = 1 * frameWidthHeight;
                title = "Contemporary Light";
                description = "Can be turned on or off manually or connected to a circuit and controlled via a button.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 283) //madness futuristic light
            {
                texture = sheet1;
                // Column 11 gives X = 880.
                sourceRect.X = 11 * frameWidthHeight;
                sourceRect.Y = 1 * frameWidthHeight;
                title = "Futuristic Light";
                description = "Can be turned on or off manually or connected to a circuit and controlled via a button.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 285) //madness wood switch
            {
                texture = sheet1;
                // Switches take row 1, columns 12 to 15. This one is X = 960, Y = 80, priced 5.
                sourceRect.X = 12 * frameWidthHeight;
                sourceRect.Y = 1 * frameWidthHeight;
                title = "Wood Switch";
                description = "Attach to wire and then press to create a current.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 287) //madness medieval switch
            {
                texture = sheet1;
                // Column 13 gives X = 1040.
                sourceRect.X = 13 * frameWidthHeight;
                sourceRect.Y = 1 * frameWidthHeight;
                title = "Medieval Switch";
                description = "Attach to wire and then press to create a current.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 289) //madness contemporary switch
            {
                texture = sheet1;
                // Column 14 gives X = 1120.
                sourceRect.X = 14 * frameWidthHeight;
                sourceRect.Y = 1 * frameWidthHeight;
                title = "Contemporary Switch";
                description = "Attach to wire and then press to create a current.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 291) //madness futuristic switch
            {
                texture = sheet1;
                // Column 15 gives X = 1200.
                sourceRect.X = 15 * frameWidthHeight;
                sourceRect.Y = 1 * frameWidthHeight;
                title = "Futuristic Switch";
                description = "Attach to wire and then press to create a current.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 292) //madness basic table
            {
                texture = sheet1;
                // Tables take row 1, columns 16 to 19. This one is X = 1280, Y = 80.
                sourceRect.X = 16 * frameWidthHeight;
                sourceRect.Y = 1 * frameWidthHeight;
                title = "Basic Table";
                description = "A basic table.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 293) //madness medieval table
            {
                texture = sheet1;
                // Column 17 gives X = 1360.
                sourceRect.X = 17 * frameWidthHeight;
                sourceRect.Y = 1 * frameWidthHeight;
                title = "Medieval Table";
                description = "A medieval table.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 294) //madness contemporary table
            {
                texture = sheet1;
                // Column 18 gives X = 1440.
                sourceRect.X = 18 * frameWidthHeight;
                sourceRect.Y = 1 * frameWidthHeight;
                title = "Contemporary Table";
                description = "A contemporary table.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 295) //madness futuristic table
            {
                texture = sheet1;
                // Column 19 gives X = 1520.
                sourceRect.X = 19 * frameWidthHeight;
                sourceRect.Y = 1 * frameWidthHeight;
                title = "Futuristic Table";
                description = "A futuristic table.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 296) //madness basic chair
            {
                texture = sheet1;
                // Chairs take row 1, columns 20 to 23. This one is X = 1600, Y = 80. Chair
                // references step by two: 296, 298, 300 and 302.
                sourceRect.X = 20 * frameWidthHeight;
                sourceRect.Y = 1 * frameWidthHeight;
                title = "Basic Chair";
                description = "A basic chair.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 298) //madness medieval chair
            {
                texture = sheet1;
                // Column 21 gives X = 1680.
                sourceRect.X = 21 * frameWidthHeight;
                sourceRect.Y = 1 * frameWidthHeight;
                title = "Medieval Chair";
                description = "A medieval chair.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 300) //madness contemporary chair
            {
                texture = sheet1;
                // Column 22 gives X = 1760.
                sourceRect.X = 22 * frameWidthHeight;
                sourceRect.Y = 1 * frameWidthHeight;
                title = "Contemporary Chair";
                description = "A contemporary chair.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 302) //madness futuristic chair
            {
                texture = sheet1;
                // Column 23 gives X = 1840. Column 24 of row 1 holds the white wallpaper handled
                // far below.
                sourceRect.X = 23 * frameWidthHeight;
                sourceRect.Y = 1 * frameWidthHeight;
                title = "Futuristic Chair";
                description = "A futuristic chair.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 304) //grim basic bed
            {
                texture = sheet1;
                sourceRect.X = 0;
                // Beds start row 9 at column 0, giving Y = 9 × 80 = 720 and X = 0.
                sourceRect.Y = 9 * frameWidthHeight;
                title = "Basic Bed";
                description = "A basic bed.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 305) //grim medieval bed
            {
                texture = sheet1;
                // Column 1 of row 9 gives X = 80, Y = 720.
                sourceRect.X = 1 * frameWidthHeight;
                sourceRect.Y = 9 * frameWidthHeight;
                title = "Medieval Bed";
                description = "A medieval bed.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 306) //grim contemporary bed
            {
                texture = sheet1;
                // Column 2 gives X = 160.
                sourceRect.X = 2 * frameWidthHeight;
                sourceRect.Y = 9 * frameWidthHeight;
                title = "Contemporary Bed";
                description = "A contemporary bed.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 307) //grim futuristic bed
            {
                texture = sheet1;
                // Column 3 gives X = 240.
                sourceRect.X = 3 * frameWidthHeight;
                sourceRect.Y = 9 * frameWidthHeight;
                title = "Futuristic Bed";
                description = "A futuristic bed.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 315) //grim ladder
            {
                texture = sheet1;
                // Column 4 of row 9 gives X = 320, Y = 720. The ladder follows the same two-line
                // layer and price layout as the furniture around it.
                sourceRect.X = 4 * frameWidthHeight;
                sourceRect.Y = 9 * frameWidthHeight;
                title = "Ladder";
                description = "A wooden ladder. Pass a current through to switch between solid and empty.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 312) //madness medieval drawbridge
            {
                texture = sheet1;
                // Column 5 of row 9 gives X = 400, Y = 720. The branch sits among the 4xx
                // references, but order in the chain has no effect because each comparison is
                // exact.
                sourceRect.X = 5 * frameWidthHeight;
                sourceRect.Y = 9 * frameWidthHeight;
                title = "Drawbridge";
                description = "A medieval style drawbridge. Pass a current through to switch between solid and empty.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 411) //grim blue curtains
            {
                texture = sheet1;
                // Blue curtains sit on row 9 at column 6, giving X = 480, Y = 720. The other
                // curtain colours are on row 11, columns 8 to 14.
                sourceRect.X = 6 * frameWidthHeight;
                sourceRect.Y = 9 * frameWidthHeight;
                title = "Blue Curtains";
                description = "A pair of blue curtains. Pass a current through to switch between open and closed.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 412) //grim red curtains
            {
                texture = sheet1;
                // Row 11, column 8 gives X = 640, Y = 880.
                sourceRect.X = 8 * frameWidthHeight;
                sourceRect.Y = 11 * frameWidthHeight;
                title = "Red Curtains";
                description = "A pair of red curtains. Pass a current through to switch between open and closed.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 413) //grim yellow curtains
            {
                texture = sheet1;
                // Column 9 of row 11 gives X = 720.
                sourceRect.X = 9 * frameWidthHeight;
                sourceRect.Y = 11 * frameWidthHeight;
                title = "Yellow Curtains";
                description = "A pair of yellow curtains. Pass a current through to switch between open and closed.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 414) //grim green curtains
            {
                texture = sheet1;
                // Column 10 gives X = 800.
                sourceRect.X = 10 * frameWidthHeight;
                sourceRect.Y = 11 * frameWidthHeight;
                title = "Green Curtains";
                description = "A pair of green curtains. Pass a current through to switch between open and closed.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 415) //grim purple curtains
            {
                texture = sheet1;
                // Column 11 gives X = 880.
                sourceRect.X = 11 * frameWidthHeight;
                sourceRect.Y = 11 * frameWidthHeight;
                title = "Purple Curtains";
                description = "A pair of purple curtains. Pass a current through to switch between open and closed.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 416) //grim black curtains
            {
                texture = sheet1;
                // Column 12 gives X = 960.
                sourceRect.X = 12 * frameWidthHeight;
                sourceRect.Y = 11 * frameWidthHeight;
                title = "Black Curtains";
                description = "A pair of black curtains. Pass a current through to switch between open and closed.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 417) //grim white curtains
            {
                texture = sheet1;
                // Column 13 gives X = 1040.
                sourceRect.X = 13 * frameWidthHeight;
                sourceRect.Y = 11 * frameWidthHeight;
                title = "White Curtains";
                description = "A pair of white curtains. Pass a current through to switch between open and closed.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 418) //grim turquoise curtains
            {
                texture = sheet1;
                // Column 14 gives X = 1120, Y = 880.
                sourceRect.X = 14 * frameWidthHeight;
                sourceRect.Y = 11 * frameWidthHeight;
                title = "Turquoise Curtains";
                description = "A pair of turquoise curtains. Pass a current through to switch between open and closed.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 314) //grim spawner
            {
                texture = sheet1;
                // Row 9, column 7 gives X = 560, Y = 720. The title differs from the reference's
                // comment, and the title is what is displayed.
                sourceRect.X = 7 * frameWidthHeight;
                sourceRect.Y = 9 * frameWidthHeight;
                title = "Transporter";
                description = "A futuristic transporter. Link two via a wire to transport instantaneously between them. The last placed transporter also acts as a spawn point.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 319) //madness basic cooker
            {
                texture = sheet1;
                // Row 9, column 8 gives X = 640, Y = 720. From here the attribute type reads
                // "Type: Furniture" instead of "Type: Building", while the layer and price lines
                // keep the same indexes.
                sourceRect.X = 8 * frameWidthHeight;
                sourceRect.Y = 9 * frameWidthHeight;
                title = "Basic Cooker";
                description = "A basic cooker.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 320) //madness medieval cooker
            {
                texture = sheet1;
                // Column 9 gives X = 720.
                sourceRect.X = 9 * frameWidthHeight;
                sourceRect.Y = 9 * frameWidthHeight;
                title = "Medieval Cooker";
                description = "A medieval cooker.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 321) //madness contemporary cooker
            {
                texture = sheet1;
                // Column 10 gives X = 800.
                sourceRect.X = 10 * frameWidthHeight;
                sourceRect.Y = 9 * frameWidthHeight;
                title = "Contemporary Cooker";
                description = "A contemporary cooker.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 322) //madness futuristic cooker
            {
                texture = sheet1;
                // Column 11 gives X = 880.
                sourceRect.X = 11 * frameWidthHeight;
                sourceRect.Y = 9 * frameWidthHeight;
                title = "Food Replicator";
                description = "A futuristic food replicator.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 327) //madness basic ice box
            {
                texture = sheet1;
                // Ice boxes and fridges take row 9, columns 12 to 15. This one is X = 960, Y =
                // 720.
                sourceRect.X = 12 * frameWidthHeight;
                sourceRect.Y = 9 * frameWidthHeight;
                title = "Basic Ice Box";
                description = "A basic ice box.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 328) //madness medieval ice box
            {
                texture = sheet1;
                // Column 13 gives X = 1040.
                sourceRect.X = 13 * frameWidthHeight;
                sourceRect.Y = 9 * frameWidthHeight;
                title = "Medieval Ice Box";
                description = "A medieval ice box.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 329) //madness contemporary fridge freezer
            {
                texture = sheet1;
                // Column 14 gives X = 1120.
                sourceRect.X = 14 * frameWidthHeight;
                sourceRect.Y = 9 * frameWidthHeight;
                title = "Contemporary Fridge Freezer";
                description = "A contemporary fridge freezer.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 330) //madness futuristic fridge
            {
                texture = sheet1;
                // Column 15 gives X = 1200.
                sourceRect.X = 15 * frameWidthHeight;
                sourceRect.Y = 9 * frameWidthHeight;
                title = "Futuristic Fridge";
                description = "A futuristic fridge.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 335) //madness basic sink
            {
                texture = sheet1;
                // Kitchen sinks take row 9, columns 16 to 19. This one is X = 1280.
                sourceRect.X = 16 * frameWidthHeight;
                sourceRect.Y = 9 * frameWidthHeight;
                title = "Basic Sink";
                description = "A basic sink.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 336) //madness medieval sink
            {
                texture = sheet1;
                // Column 17 gives X = 1360.
                sourceRect.X = 17 * frameWidthHeight;
                sourceRect.Y = 9 * frameWidthHeight;
                title = "Medieval Sink";
                description = "A medieval sink.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 337) //madness contemporary sink
            {
                texture = sheet1;
                // Column 18 gives X = 1440.
                sourceRect.X = 18 * frameWidthHeight;
                sourceRect.Y = 9 * frameWidthHeight;
                title = "Contemporary Sink";
                description = "A contemporary sink.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 338) //madness futuristic sink
            {
                texture = sheet1;
                // Column 19 gives X = 1520.
                sourceRect.X = 19 * frameWidthHeight;
                sourceRect.Y = 9 * frameWidthHeight;
                title = "Futuristic Sink";
                description = "A futuristic sink.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 343) //madness basic cabinet
            {
                texture = sheet1;
                // Cabinets take row 9, columns 20 to 23. This one is X = 1600, Y = 720.
                sourceRect.X = 20 * frameWidthHeight;
                sourceRect.Y = 9 * frameWidthHeight;
                title = "Basic Cabinet";
                description = "A basic cabinet.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 344) //madness medieval cabinet
            {
                texture = sheet1;
                // Column 21 gives X = 1680.
                sourceRect.X = 21 * frameWidthHeight;
                sourceRect.Y = 9 * frameWidthHeight;
                title = "Medieval Cabinet";
                description = "A medieval cabinet.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 345) //madness contemporary cabinet
            {
                texture = sheet1;
                // Column 22 gives X = 1760.
                sourceRect.X = 22 * frameWidthHeight;
                sourceRect.Y = 9 * frameWidthHeight;
                title = "Contemporary Cabinet";
                description = "A contemporary cabinet.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 346) //madness futuristic cabinet
            {
                texture = sheet1;
                // Column 23 gives X = 1840.
                sourceRect.X = 23 * frameWidthHeight;
                sourceRect.Y = 9 * frameWidthHeight;
                title = "Futuristic Cabinet";
                description = "A futuristic cabinet.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 351) //grim basic chest of drawers
            {
                texture = sheet1;
                sourceRect.X = 0;
                // Row 10 starts here: X = 0, Y = 800. Chests of drawers take columns 0 to 3.
                sourceRect.Y = 10 * frameWidthHeight;
                title = "Basic Chest of Drawers";
                description = "A basic chest of drawers.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 352) //grim medieval chest of drawers
            {
                texture = sheet1;
                // Column 1 of row 10 gives X = 80, Y = 800.
                sourceRect.X = 1 * frameWidthHeight;
                sourceRect.Y = 10 * frameWidthHeight;
                title = "Medieval Chest of Drawers";
                description = "A medieval chest of drawers.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 353) //grim contemporary chest of drawers
            {
                texture = sheet1;
                // Column 2 gives X = 160.
                sourceRect.X = 2 * frameWidthHeight;
                sourceRect.Y = 10 * frameWidthHeight;
                title = "Contemporary Chest of Drawers";
                description = "A contemporary chest of Drawers.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 354) //grim futuristic chest of drawers
            {
                texture = sheet1;
                // Column 3 gives X = 240.
                sourceRect.X = 3 * frameWidthHeight;
                sourceRect.Y = 10 * frameWidthHeight;
                title = "Futuristic Chest of Drawers";
                description = "A futuristic chest of drawers.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 359) //grim basic vanity table
            {
                texture = sheet1;
                // Vanity tables take row 10, columns 4 to 7. This one is X = 320, Y = 800.
                sourceRect.X = 4 * frameWidthHeight;
                sourceRect.Y = 10 * frameWidthHeight;
                title = "Basic Vanity Table";
                description = "A basic vanity table.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 360) //grim medieval vanity table
            {
                texture = sheet1;
                // Column 5 gives X = 400.
                sourceRect.X = 5 * frameWidthHeight;
                sourceRect.Y = 10 * frameWidthHeight;
                title = "Medieval Vanity Table";
                description = "A medieval vanity table.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 361) //grim contemporary vanity table
            {
                texture = sheet1;
                // Column 6 gives X = 480.
                sourceRect.X = 6 * frameWidthHeight;
                sourceRect.Y = 10 * frameWidthHeight;
                title = "Contemporary Vanity Table";
                description = "A contemporary vanity table.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 362) //grim futuristic vanity table
            {
                texture = sheet1;
                // Column 7 gives X = 560.
                sourceRect.X = 7 * frameWidthHeight;
                sourceRect.Y = 10 * frameWidthHeight;
                title = "Futuristic Vanity Table";
                description = "A futuristic vanity table.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 367) //grim basic coffee table
            {
                texture = sheet1;
                // Coffee tables take row 10, columns 8 to 11. This one is X = 640.
                sourceRect.X = 8 * frameWidthHeight;
                sourceRect.Y = 10 * frameWidthHeight;
                title = "Basic Coffee Table";
                description = "A basic coffee table.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 368) //grim medieval coffee table
            {
                texture = sheet1;
                // Column 9 gives X = 720.
                sourceRect.X = 9 * frameWidthHeight;
                sourceRect.Y = 10 * frameWidthHeight;
                title = "Medieval Coffee Table";
                description = "A medieval coffee table.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 369) //grim contemporary coffee table
            {
                texture = sheet1;
                // Column 10 gives X = 800.
                sourceRect.X = 10 * frameWidthHeight;
                sourceRect.Y = 10 * frameWidthHeight;
                title = "Contemporary Coffee Table";
                description = "A contemporary coffee table.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 370) //grim futuristic coffee table
            {
                texture = sheet1;
                // Column 11 gives X = 880.
                sourceRect.X = 11 * frameWidthHeight;
                sourceRect.Y = 10 * frameWidthHeight;
                title = "Futuristic Coffee Table";
                description = "A futuristic coffee table.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 371) //grim basic sofa
            {
                texture = sheet1;
                // Sofas take row 10, columns 12 to 15. This one is X = 960, Y = 800.
                sourceRect.X = 12 * frameWidthHeight;
                sourceRect.Y = 10 * frameWidthHeight;
                title = "Basic Sofa";
                description = "A basic sofa.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 372) //grim medieval sofa
            {
                texture = sheet1;
                // Column 13 gives X = 1040.
                sourceRect.X = 13 * frameWidthHeight;
                sourceRect.Y = 10 * frameWidthHeight;
                title = "Medieval Sofa";
                description = "A medieval sofa.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 373) //grim contemporary sofa
            {
                texture = sheet1;
                // Column 14 gives X = 1120.
                sourceRect.X = 14 * frameWidthHeight;
                sourceRect.Y = 10 * frameWidthHeight;
                title = "Contemporary Sofa";
                description = "A contemporary sofa.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 374) //grim futuristic sofa
            {
                texture = sheet1;
                // Column 15 gives X = 1200.
                sourceRect.X = 15 * frameWidthHeight;
                sourceRect.Y = 10 * frameWidthHeight;
                title = "Futuristic Sofa";
                description = "A futuristic sofa.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 379) //grim basic bookcase
            {
                texture = sheet1;
                // Bookcases take row 10, columns 16 to 19. This one is X = 1280.
                sourceRect.X = 16 * frameWidthHeight;
                sourceRect.Y = 10 * frameWidthHeight;
                title = "Basic Bookcase";
                description = "A basic bookcase.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 380) //grim medieval bookcase
            {
                texture = sheet1;
                // Column 17 gives X = 1360.
                sourceRect.X = 17 * frameWidthHeight;
                sourceRect.Y = 10 * frameWidthHeight;
                title = "Medieval Bookcase";
                description = "A medieval bookcase.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 381) //grim contemporary bookcase
            {
                texture = sheet1;
                // Column 18 gives X = 1440.
                sourceRect.X = 18 * frameWidthHeight;
                sourceRect.Y = 10 * frameWidthHeight;
                title = "Contemporary Bookcase";
                description = "A contemporary bookcase.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 382) //grim futuristic bookcase
            {
                texture = sheet1;
                // Column 19 gives X = 1520.
                sourceRect.X = 19 * frameWidthHeight;
                sourceRect.Y = 10 * frameWidthHeight;
                title = "Futuristic Bookcase";
                description = "A futuristic bookcase.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 387) //grim basic bath
            {
                texture = sheet1;
                // Baths take row 10, columns 20 to 23. This one is X = 1600, Y = 800.
                sourceRect.X = 20 * frameWidthHeight;
                sourceRect.Y = 10 * frameWidthHeight;
                title = "Basic Bath";
                description = "A basic bath.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 388) //grim medieval bath
            {
                texture = sheet1;
                // Column 21 gives X = 1680.
                sourceRect.X = 21 * frameWidthHeight;
                sourceRect.Y = 10 * frameWidthHeight;
                title = "Medieval Bath";
                description = "A medieval bath.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 389) //grim contemporary bath
            {
                texture = sheet1;
                // Column 22 gives X = 1760.
                sourceRect.X = 22 * frameWidthHeight;
                sourceRect.Y = 10 * frameWidthHeight;
                title = "Contemporary Bath";
                description = "A contemporary bath.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 390) //grim futuristic bath
            {
                texture = sheet1;
                // Column 23 gives X = 1840.
                sourceRect.X = 23 * frameWidthHeight;
                sourceRect.Y = 10 * frameWidthHeight;
                title = "Futuristic Bath";
                description = "A futuristic bath.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 395) //grim basic bathroom sink
            {
                texture = sheet1;
                // Row 11 starts with bathroom sinks at columns 0 to 3. This cell is X = 0, Y =
                // 880. Toilets follow at 4 to 7 and curtains at 8 to 14.
                sourceRect.X = 0;
                sourceRect.Y = 11 * frameWidthHeight;
                title = "Basic Bathroom Sink";
                description = "A basic bathroom sink.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 396) //grim medieval bathroom sink
            {
                texture = sheet1;
                // Column 1 of row 11 gives X = 80, Y = 880.
                sourceRect.X = 1 * frameWidthHeight;
                sourceRect.Y = 11 * frameWidthHeight;
                title = "Medieval Bathroom Sink";
                description = "A medieval bathroom sink.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 397) //grim contemporary bathroom sink
            {
                texture = sheet1;
                // Column 2 gives X = 160.
                sourceRect.X = 2 * frameWidthHeight;
                sourceRect.Y = 11 * frameWidthHeight;
                title = "Contemporary Bathroom Sink";
                description = "A contemporary bathhroom sink.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 398) //grim futuristic bathroom sink
            {
                texture = sheet1;
                // Column 3 gives X = 240.
                sourceRect.X = 3 * frameWidthHeight;
                sourceRect.Y = 11 * frameWidthHeight;
                title = "Futuristic Bathroom Sink";
                description = "A futuristic bathroom sink.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 403) //grim basic toilet
            {
                texture = sheet1;
                // Column 4 of row 11 gives X = 320, Y = 880.
                sourceRect.X = 4 * frameWidthHeight;
                sourceRect.Y = 11 * frameWidthHeight;
                title = "Basic Toilet";
                description = "A basic toilet.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 404) //grim medieval toilet
            {
                texture = sheet1;
                // Column 5 gives X = 400.
                sourceRect.X = 5 * frameWidthHeight;
                sourceRect.Y = 11 * frameWidthHeight;
                title = "Medieval Toilet";
                description = "A medieval toilet.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 405) //grim contemporary toilet
            {
                texture = sheet1;
                // Column 6 gives X = 480.
                sourceRect.X = 6 * frameWidthHeight;
                sourceRect.Y = 11 * frameWidthHeight;
                title = "Contemporary Toilet";
                description = "A contemporary toilet.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 406) //grim futuristic toilet
            {
                texture = sheet1;
                // Column 7 gives X = 560, right before the red curtains at column 8.
                sourceRect.X = 7 * frameWidthHeight;
                sourceRect.Y = 11 * frameWidthHeight;
                title = "Futuristic Toilet";
                description = "A futuristic toilet.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 427) //grim hd tv
            {
                texture = sheet1;
                // Row 4, column 4 gives X = 320, Y = 320. It sits between the tool icons in
                // columns 0 to 3 and the staircases that start at column 6.
                sourceRect.X = 4 * frameWidthHeight;
                sourceRect.Y = 4 * frameWidthHeight;
                title = "HD TV";
                description = "A high definition television.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 429) //grim stereo
            {
                texture = sheet1;
                // Column 5 of row 4 gives X = 400.
                sourceRect.X = 5 * frameWidthHeight;
                sourceRect.Y = 4 * frameWidthHeight;
                title = "Hi-Fi System";
                description = "A hi-fi audio system.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 431) //grim plant pot
            {
                texture = sheet1;
                // Column 15 of row 4, right after the banisters, gives X = 1200, Y = 320.
                sourceRect.X = 15 * frameWidthHeight;
                sourceRect.Y = 4 * frameWidthHeight;
                title = "Terracotta Plant Pot";
                description = "A terracotta plant pot ideal for placing flowers.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 457) //grim clock
            {
                texture = sheet1;
                // Column 16 of row 4 gives X = 1280. Its reference, 457, sits out of numeric order
                // among the 43x items, which is harmless because each comparison is exact.
                sourceRect.X = 16 * frameWidthHeight;
                sourceRect.Y = 4 * frameWidthHeight;
                title = "Grandfather Clock";
                description = "A grandfather clock to make any room look posh.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 432) //grim blue vase
            {
                texture = sheet1;
                // Vases take row 4, columns 17 to 19. This one is X = 1360, Y = 320.
                sourceRect.X = 17 * frameWidthHeight;
                sourceRect.Y = 4 * frameWidthHeight;
                title = "Blue Vase";
                description = "A blue vase ideal for placing flowers.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 433) //grim red vase
            {
                texture = sheet1;
                // Column 18 gives X = 1440.
                sourceRect.X = 18 * frameWidthHeight;
                sourceRect.Y = 4 * frameWidthHeight;
                title = "red Vase";
                description = "A red vase ideal for placing flowers.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 434) //grim yellow vase
            {
                texture = sheet1;
                // Column 19 gives X = 1520.
                sourceRect.X = 19 * frameWidthHeight;
                sourceRect.Y = 4 * frameWidthHeight;
                title = "Yellow Vase";
                description = "A yellow vase ideal for placing flowers.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 435) //grim prospector figurine
            {
                texture = sheet1;
                // Figurines take row 4, columns 20 to 23. This one is X = 1600.
                sourceRect.X = 20 * frameWidthHeight;
                sourceRect.Y = 4 * frameWidthHeight;
                title = "Prospector Figurine";
                description = "A figurine of the prospector.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 436) //grim knight figurine
            {
                texture = sheet1;
                // Column 21 gives X = 1680.
                sourceRect.X = 21 * frameWidthHeight;
                sourceRect.Y = 4 * frameWidthHeight;
                title = "Knight Figurine";
                description = "A figurine of the knight.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 437) //grim dude figurine
            {
                texture = sheet1;
                // Column 22 gives X = 1760.
                sourceRect.X = 22 * frameWidthHeight;
                sourceRect.Y = 4 * frameWidthHeight;
                title = "Dude Figurine";
                description = "A figurine of the dude.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 438) //grim robot figurine
            {
                texture = sheet1;
                // Column 23 gives X = 1840.
                sourceRect.X = 23 * frameWidthHeight;
                sourceRect.Y = 4 * frameWidthHeight;
                title = "Robot Figurine";
                description = "A figurine of the robot.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 439) //grim sculpture 1
            {
                texture = sheet1;
                // Column 24 of row 4 gives X = 1920, Y = 320. The next sculptures move to row 5.
                sourceRect.X = 24 * frameWidthHeight;
                sourceRect.Y = 4 * frameWidthHeight;
                title = "Sculpture 1";
                description = "A decorative sculpture.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 440) //grim sculpture 2
            {
                texture = sheet1;
                // Row 5, column 1 gives X = 80, Y = 400. Column 0 of row 5 is the hat from the
                // clothing set.
                sourceRect.X = 1 * frameWidthHeight;
                sourceRect.Y = 5 * frameWidthHeight;
                title = "Sculpture 2";
                description = "A decorative sculpture.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 441) //grim sculpture 3
            {
                texture = sheet1;
                // Column 2 gives X = 160.
                sourceRect.X = 2 * frameWidthHeight;
                sourceRect.Y = 5 * frameWidthHeight;
                title = "Sculpture 3";
                description = "A decorative sculpture.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 442) //grim sculpture 4
            {
                texture = sheet1;
                // Column 3 gives X = 240.
                sourceRect.X = 3 * frameWidthHeight;
                sourceRect.Y = 5 * frameWidthHeight;
                title = "Sculpture 4";
                description = "A decorative sculpture.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 443) //grim blue flag
            {
                texture = sheet1;
                // Flags take row 5, columns 4 to 7. This one is X = 320, Y = 400.
                sourceRect.X = 4 * frameWidthHeight;
                sourceRect.Y = 5 * frameWidthHeight;
                title = "Blue Flag";
                description = "A decorative blue flag to hang on a wall.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 444) //grim red flag
            {
                texture = sheet1;
                // Column 5 gives X = 400.
                sourceRect.X = 5 * frameWidthHeight;
                sourceRect.Y = 5 * frameWidthHeight;
                title = "Red Flag";
                description = "A decorative red flag to hang on a wall.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 445) //grim yellow flag
            {
                texture = sheet1;
                // Column 6 gives X = 480.
                sourceRect.X = 6 * frameWidthHeight;
                sourceRect.Y = 5 * frameWidthHeight;
                title = "Yellow Flag";
                description = "A decorative yellow flag to hang on a wall.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 446) //grim green flag
            {
                texture = sheet1;
                // Column 7 gives X = 560.
                sourceRect.X = 7 * frameWidthHeight;
                sourceRect.Y = 5 * frameWidthHeight;
                title = "Green Flag";
                description = "A decorative green flag to hang on a wall.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 447) //grim wall clock
            {
                texture = sheet1;
                // Column 8 of row 5 gives X = 640.
                sourceRect.X = 8 * frameWidthHeight;
                sourceRect.Y = 5 * frameWidthHeight;
                title = "Wall Clock";
                description = "A clock to hang on a wall.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 448) //grim frame
            {
                texture = sheet1;
                // Column 9 of row 5 gives X = 720.
                sourceRect.X = 9 * frameWidthHeight;
                sourceRect.Y = 5 * frameWidthHeight;
                title = "Photo Frame";
                description = "A framed photograph.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 449) //grim small painting 1
            {
                texture = sheet1;
                // Paintings take row 5, columns 10 to 17, but not in reference order. 449, 450 and
                // 451 are at 10 to 12, 453 at 13, 455 at 14, 454 at 15, 456 at 16 and 452 at 17.
                // This one is X = 800, Y = 400.
                sourceRect.X = 10 * frameWidthHeight;
                sourceRect.Y = 5 * frameWidthHeight;
                title = "Small Framed Painting 1";
                description = "A small framed painting to hang a wall.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 450) //grim small painting 2
            {
                texture = sheet1;
                // Column 11 gives X = 880.
                sourceRect.X = 11 * frameWidthHeight;
                sourceRect.Y = 5 * frameWidthHeight;
                title = "Small Framed Painting 2";
                description = "A small framed painting to hang a wall.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 451) //grim small painting 3
            {
                texture = sheet1;
                // Column 12 gives X = 960.
                sourceRect.X = 12 * frameWidthHeight;
                sourceRect.Y = 5 * frameWidthHeight;
                title = "Small Framed Painting 3";
                description = "A small framed painting to hang a wall.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 453) //grim large painting 1
            {
                texture = sheet1;
                // Column 13 gives X = 1040.
                sourceRect.X = 13 * frameWidthHeight;
                sourceRect.Y = 5 * frameWidthHeight;
                title = "Large Framed Painting 1";
                description = "A large framed painting to hang a wall.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 455) //grim large painting 2
            {
                texture = sheet1;
                // Column 14 gives X = 1120, used by reference 455 even though its title is
                // painting 2.
                sourceRect.X = 14 * frameWidthHeight;
                sourceRect.Y = 5 * frameWidthHeight;
                title = "Large Framed Painting 2";
                description = "A large framed painting to hang a wall.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 454) //grim large painting 3
            {
                texture = sheet1;
                // Column 15 gives X = 1200, used by reference 454.
                sourceRect.X = 15 * frameWidthHeight;
                sourceRect.Y = 5 * frameWidthHeight;
                title = "Large Framed Painting 3";
                description = "A large framed painting to hang a wall.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 456) //grim large painting 4
            {
                texture = sheet1;
                // Column 16 gives X = 1280.
                sourceRect.X = 16 * frameWidthHeight;
                sourceRect.Y = 5 * frameWidthHeight;
                title = "Large Framed Painting 4";
                description = "A large framed painting to hang a wall.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 452) //grim small painting 4
            {
                texture = sheet1;
                // Column 17 gives X = 1360, the last painting cell, used by reference 452.
                sourceRect.X = 17 * frameWidthHeight;
                sourceRect.Y = 5 * frameWidthHeight;
                title = "Small Framed Painting 4";
                description = "A small framed painting to hang a wall.";
                attributes[0] = "Type: Furniture";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 504) //madness grass
            {
                texture = sheet1;
                // Plants are on row 24: X = 0, Y = 24 × 80 = 1920. The type line reads "Type:
                // Plant", with the same layer and price layout as furniture.
                sourceRect.X = 0;
                sourceRect.Y = 24 * frameWidthHeight;
                title = "Wild Grass";
                description = "Wild grass.";
                attributes[0] = "Type: Plant";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 505) //madness white flower
            {
                texture = sheet1;
                // Column 1 of row 24 gives X = 80, Y = 1920.
                sourceRect.X = 1 * frameWidthHeight;
                sourceRect.Y = 24 * frameWidthHeight;
                title = "White Flower";
                description = "A pretty white flower ideal for decorating the garden.";
                attributes[0] = "Type: Plant";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 506) //madness sunflower
            {
                texture = sheet1;
                // Column 2 gives X = 160.
                sourceRect.X = 2 * frameWidthHeight;
                sourceRect.Y = 24 * frameWidthHeight;
                title = "Sunflower";
                description = "A pretty sunflower ideal for decorating the garden.";
                attributes[0] = "Type: Plant";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 507) //madness blue flower
            {
                texture = sheet1;
                // Column 3 gives X = 240.
                sourceRect.X = 3 * frameWidthHeight;
                sourceRect.Y = 24 * frameWidthHeight;
                title = "Blue Flower";
                description = "A pretty blue flower ideal for decorating the garden.";
                attributes[0] = "Type: Plant";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 508) //madness pink flower
            {
                texture = sheet1;
                // Column 4 gives X = 320.
                sourceRect.X = 4 * frameWidthHeight;
                sourceRect.Y = 24 * frameWidthHeight;
                title = "Pink Flower";
                description = "A pretty pink flower ideal for decorating the garden.";
                attributes[0] = "Type: Plant";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                price = 5;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 513) //complete earth
            {
                texture = sheet1;
                // Background blocks use row 2. Column 1 gives X = 80, Y = 160. Price is assigned 0
                // explicitly, the same as the default, and the value line sits at index 2 after
                // "Layer: Back".
                sourceRect.X = frameWidthHeight;
                sourceRect.Y = 2 * frameWidthHeight;
                title = "Earth";
                description = "A block of earth from the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
                price = 0;
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 514) //madness wood wall
            {
                texture = sheet1;
                // Column 3 of row 2 gives X = 240, Y = 160.
                sourceRect.X = 3 * frameWidthHeight;
                sourceRect.Y = 2 * frameWidthHeight;
                title = "Wood Wall";
                description = "A wood wall block from the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
                price = 0;
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 515) //madness stone brick
            {
                texture = sheet1;
                // Column 4 gives X = 320.
                sourceRect.X = 4 * frameWidthHeight;
                sourceRect.Y = 2 * frameWidthHeight;
                title = "Stone Brick";
                description = "A stone brick from the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
                price = 0;
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 516) //madness red brick
            {
                texture = sheet1;
                // Column 5 gives X = 400.
                sourceRect.X = 5 * frameWidthHeight;
                sourceRect.Y = 2 * frameWidthHeight;
                title = "Red Brick";
                description = "A red brick from the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
                price = 0;
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 517) //madness futuristic brick
            {
                texture = sheet1;
                // Column 6 gives X = 480.
                sourceRect.X = 6 * frameWidthHeight;
                sourceRect.Y = 2 * frameWidthHeight;
                title = "Futuristic Brick";
                description = "A futuristic brick from the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
                price = 0;
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 518) //madness wood fencing
            {
                texture = sheet1;
                // Column 7 gives X = 560.
                sourceRect.X = 7 * frameWidthHeight;
                sourceRect.Y = 2 * frameWidthHeight;
                title = "Wood Fencing";
                description = "Wood fencing from the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
                price = 0;
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 519) //madness metal fencing
            {
                texture = sheet1;
                // Column 8 gives X = 640.
                sourceRect.X = 8 * frameWidthHeight;
                sourceRect.Y = 2 * frameWidthHeight;
                title = "Metal Fencing";
                description = "Metal fencing from the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
                price = 0;
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 520) //madness blue window pane
            {
                texture = sheet1;
                // Column 9 gives X = 720.
                sourceRect.X = 9 * frameWidthHeight;
                sourceRect.Y = 2 * frameWidthHeight;
                title = "Blue Window Pane";
                description = "Blue window pane from the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
                price = 0;
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 521) //madness red window pane
            {
                texture = sheet1;
                // Column 10 gives X = 800. Columns 11 to 14 of row 2 hold the background roofing,
                // so the panes resume at 15.
                sourceRect.X = 10 * frameWidthHeight;
                sourceRect.Y = 2 * frameWidthHeight;
                title = "Red Window Pane";
                description = "Red window pane from the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
                price = 0;
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 522) //madness yellow window pane
            {
                texture = sheet1;
                // Column 15 of row 2 gives X = 1200, Y = 160.
                sourceRect.X = 15 * frameWidthHeight;
                sourceRect.Y = 2 * frameWidthHeight;
                title = "Yellow Window Pane";
                description = "Yellow window pane from the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
                price = 0;
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 523) //madness green window pane
            {
                texture = sheet1;
                // Column 16 gives X = 1280.
                sourceRect.X = 16 * frameWidthHeight;
                sourceRect.Y = 2 * frameWidthHeight;
                title = "Green Window Pane";
                description = "Green window pane from the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
                price = 0;
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 524) //madness purple window pane
            {
                texture = sheet1;
                // Column 17 gives X = 1360.
                sourceRect.X = 17 * frameWidthHeight;
                sourceRect.Y = 2 * frameWidthHeight;
                title = "Purple Window Pane";
                description = "Purple window pane from the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
                price = 0;
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 525) //madness black window pane
            {
                texture = sheet1;
                // Column 18 gives X = 1440.
                sourceRect.X = 18 * frameWidthHeight;
                sourceRect.Y = 2 * frameWidthHeight;
                title = "Black Window Pane";
                description = "Black window pane from the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
                price = 0;
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 526) //madness white window pane
            {
                texture = sheet1;
                // Column 19 gives X = 1520.
                sourceRect.X = 19 * frameWidthHeight;
                sourceRect.Y = 2 * frameWidthHeight;
                title = "White Window Pane";
                description = "White window pane from the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
                price = 0;
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 527) //madness turquoise window pane
            {
                texture = sheet1;
                // Column 20 gives X = 1600.
                sourceRect.X = 20 * frameWidthHeight;
                sourceRect.Y = 2 * frameWidthHeight;
                title = "Turquoise Window Pane";
                description = "Turquoise window pane from the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
                price = 0;
                attributes[2] = pricePrecursor + price;
            }

            else if (ItemReference == 528) //normal thatched roofing
            {
                texture = sheet1;
                // Background roofing takes row 2, columns 11 to 14. This one is X = 880, Y = 160.
                // Like the foreground roofing, it writes no price line.
                sourceRect.X = 11 * frameWidthHeight;
                sourceRect.Y = 2 * frameWidthHeight;
                title = "Thatched Roofing";
                description = "Thatched roofing from the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
            }
            else if (ItemReference == 529) //normal medieval roofing
            {
                texture = sheet1;
                // Column 12 gives X = 960.
                sourceRect.X = 12 * frameWidthHeight;
                sourceRect.Y = 2 * frameWidthHeight;
                title = "Medieval Roofing";
                description = "Medieval roofing from the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
            }
            else if (ItemReference == 530) //normal contemporary roofing
            {
                texture = sheet1;
                // Column 13 gives X = 1040.
                sourceRect.X = 13 * frameWidthHeight;
                sourceRect.Y = 2 * frameWidthHeight;
                title = "Contemporary Roofing";
                description = "Contemporary roofing from the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
            }
            else if (ItemReference == 531) //normal futuristic roofing
            {
                texture = sheet1;
                // Column 14 gives X = 1120.
                sourceRect.X = 14 * frameWidthHeight;
                sourceRect.Y = 2 * frameWidthHeight;
                title = "Futuristic Roofing";
                description = "Futuristic roofing from the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
            }
            else if (ItemReference == 532) //severe blue wallpaper
            {
                texture = sheet1;
                // Wallpapers start at row 2, columns 21 to 24. This one is X = 1680, Y = 160. The
                // wallpapers write no price line.
                sourceRect.X = 21 * frameWidthHeight;
                sourceRect.Y = 2 * frameWidthHeight;
                title = "Blue Wallpaper";
                description = "Blue wallpaper to cover the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
            }
            else if (ItemReference == 533) //severe red wallpaper
            {
                texture = sheet1;
                // Column 22 gives X = 1760.
                sourceRect.X = 22 * frameWidthHeight;
                sourceRect.Y = 2 * frameWidthHeight;
                title = "Red Wallpaper";
                description = "Red wallpaper to cover the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
            }
            else if (ItemReference == 534) //severe yellow wallpaper
            {
                texture = sheet1;
                // Column 23 gives X = 1840.
                sourceRect.X = 23 * frameWidthHeight;
                sourceRect.Y = 2 * frameWidthHeight;
                title = "Yellow Wallpaper";
                description = "Yellow wallpaper to cover the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
            }
            else if (ItemReference == 535) //severe green wallpaper
            {
                texture = sheet1;
                // Column 24 gives X = 1920, Y = 160.
                sourceRect.X = 24 * frameWidthHeight;
                sourceRect.Y = 2 * frameWidthHeight;
                title = "Green Wallpaper";
                description = "Green wallpaper to cover the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
            }
            else if (ItemReference == 536) //severe purple wallpaper
            {
                texture = sheet1;
                // Column 0 of row 2 gives X = 0, Y = 160.
                sourceRect.X = 0;
                sourceRect.Y = 2 * frameWidthHeight;
                title = "Purple Wallpaper";
                description = "Purple wallpaper to cover the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
            }
            else if (ItemReference == 537) //severe black wallpaper
            {
                texture = sheet1;
                // Column 2 of row 2 gives X = 160, Y = 160, between the background earth at column
                // 1 and the wood wall at column 3.
                sourceRect.X = 2 * frameWidthHeight;
                sourceRect.Y = 2 * frameWidthHeight;
                title = "Black Wallpaper";
                description = "Black wallpaper to cover the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
            }
            else if (ItemReference == 538) //severe white wallpaper
            {
                texture = sheet1;
                // Row 1, column 24 gives X = 1920, Y = 80, the cell after the last chair.
                sourceRect.X = 24 * frameWidthHeight;
                sourceRect.Y = frameWidthHeight;
                title = "White Wallpaper";
                description = "White wallpaper to cover the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
            }
            else if (ItemReference == 539) //severe turquoise wallpaper
            {
                texture = sheet1;
                // Row 3, column 6 gives X = 480, Y = 240. The remaining wallpapers run along row 3
                // up to column 18.
                sourceRect.X = 6 * frameWidthHeight;
                sourceRect.Y = 3 * frameWidthHeight;
                title = "Turquoise Wallpaper";
                description = "Turquoise wallpaper to cover the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
            }
            else if (ItemReference == 540) //severe orange wallpaper
            {
                texture = sheet1;
                // Column 7 of row 3 gives X = 560.
                sourceRect.X = 7 * frameWidthHeight;
                sourceRect.Y = 3 * frameWidthHeight;
                title = "Orange Wallpaper";
                description = "Orange wallpaper to cover the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
            }
            else if (ItemReference == 541) //severe brown wallpaper
            {
                texture = sheet1;
                // Column 8 gives X = 640.
                sourceRect.X = 8 * frameWidthHeight;
                sourceRect.Y = 3 * frameWidthHeight;
                title = "Brown Wallpaper";
                description = "Brown wallpaper to cover the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
            }
            else if (ItemReference == 542) //severe Heart Pattern wallpaper
            {
                texture = sheet1;
                // Column 9 gives X = 720.
                sourceRect.X = 9 * frameWidthHeight;
                sourceRect.Y = 3 * frameWidthHeight;
                title = "Heart Pattern Wallpaper";
                description = "Heart patterned wallpaper to cover the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
            }
            else if (ItemReference == 543) //severe Flower Pattern wallpaper
            {
                texture = sheet1;
                // Column 10 gives X = 800.
                sourceRect.X = 10 * frameWidthHeight;
                sourceRect.Y = 3 * frameWidthHeight;
                title = "Flower Pattern Wallpaper";
                description = "Flower patterned wallpaper to cover the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
            }
            else if (ItemReference == 544) //severe Leaf Pattern wallpaper
            {
                texture = sheet1;
                // Column 11 gives X = 880.
                sourceRect.X = 11 * frameWidthHeight;
                sourceRect.Y = 3 * frameWidthHeight;
                title = "Leaf Pattern Wallpaper";
                description = "Leaf patterned wallpaper to cover the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
            }
            else if (ItemReference == 545) //severe Rainbow Pattern wallpaper
            {
                texture = sheet1;
                // Column 12 gives X = 960.
                sourceRect.X = 12 * frameWidthHeight;
                sourceRect.Y = 3 * frameWidthHeight;
                title = "Rainbow Pattern Wallpaper";
                description = "Rainbow patterned wallpaper to cover the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
            }
            else if (ItemReference == 546) //severe Star Pattern wallpaper
            {
                texture = sheet1;
                // Column 13 gives X = 1040.
                sourceRect.X = 13 * frameWidthHeight;
                sourceRect.Y = 3 * frameWidthHeight;
                title = "Star Pattern Wallpaper";
                description = "Star patterned wallpaper to cover the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
            }
            else if (ItemReference == 547) //severe Rocket Pattern wallpaper
            {
                texture = sheet1;
                // Column 14 gives X = 1120.
                sourceRect.X = 14 * frameWidthHeight;
                sourceRect.Y = 3 * frameWidthHeight;
                title = "Rocket Pattern Wallpaper";
                description = "Rocket patterned wallpaper to cover the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
            }
            else if (ItemReference == 548) //severe Stripy Pattern wallpaper
            {
                texture = sheet1;
                // Column 15 gives X = 1200.
                sourceRect.X = 15 * frameWidthHeight;
                sourceRect.Y = 3 * frameWidthHeight;
                title = "Stripy Pattern Wallpaper";
                description = "Stripy patterned wallpaper to cover the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
            }
            else if (ItemReference == 549) //severe Embossed Pattern wallpaper
            {
                texture = sheet1;
                // Column 16 gives X = 1280.
                sourceRect.X = 16 * frameWidthHeight;
                sourceRect.Y = 3 * frameWidthHeight;
                title = "Embossed Wallpaper";
                description = "Embossed wallpaper to cover the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
            }
            else if (ItemReference == 550) //severe Flower Pattern wallpaper 2
            {
                texture = sheet1;
                // Column 17 gives X = 1360.
                sourceRect.X = 17 * frameWidthHeight;
                sourceRect.Y = 3 * frameWidthHeight;
                title = "Flower Pattern Wallpaper 2";
                description = "Flower patterend wallpaper to cover the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
            }
            else if (ItemReference == 551) //severe Stripy Pattern wallpaper 2
            {
                texture = sheet1;
                // Column 18 gives X = 1440, Y = 240.
                sourceRect.X = 18 * frameWidthHeight;
                sourceRect.Y = 3 * frameWidthHeight;
                title = "Stripy Pattern Wallpaper 2";
                description = "Stripy patterned wallpaper to cover the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
            }
            else if (ItemReference == 552) //white skirting board
            {
                texture = sheet1;
                // Skirting boards take row 3, columns 19 and 20. This one is X = 1520, Y = 240.
                // The shelves follow at columns 21 to 24.
                sourceRect.X = 19 * frameWidthHeight;
                sourceRect.Y = 3 * frameWidthHeight;
                title = "White Skirting Board";
                description = "White skirting board for the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
            }
            else if (ItemReference == 553) //wood skirting board
            {
                texture = sheet1;
                // Column 20 gives X = 1600.
                sourceRect.X = 20 * frameWidthHeight;
                sourceRect.Y = 3 * frameWidthHeight;
                title = "Wood Skirting Board";
                description = "Wood skirting board for the background layer.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Back";
            }
            else if (ItemReference == 769) //connections red wire
            {
                texture = sheet1;
                // Row 3, column 0 gives X = 0, Y = 240. Wiring items use "Layer: Mech" and put a
                // price line of 10 at index 2.
                sourceRect.X = 0;
                sourceRect.Y = 3 * frameWidthHeight; ;
                title = "Red Wire";
                description = "Use to create a path for an electric current. Generate a current by attaching and pressing a button. Objects that display a socket will be effected when a current passes through them.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Mech";

                // Set before building the text, so the line reads "Value: $10".
                price = 10;
                attributes[2] = pricePrecursor + price;
            }

            else if (ItemReference == 771) //connections up channel
            {
                texture = sheet1;
                // Channels take row 3, columns 2 to 5. This one is X = 160, Y = 240.
                sourceRect.X = 2 * frameWidthHeight;
                sourceRect.Y = 3 * frameWidthHeight;
                title = "Up Channel";
                description = "Channels all incoming currents upwards.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Mech";

                price = 10;
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 772) //connections down channel
            {
                texture = sheet1;
                // Column 3 gives X = 240.
                sourceRect.X = 3 * frameWidthHeight;
                sourceRect.Y = 3 * frameWidthHeight;
                title = "Down Channel";
                description = "Channels all incoming currents downwards.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Mech";

                price = 10;
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 773) //connections left channel
            {
                texture = sheet1;
                // Column 4 gives X = 320.
                sourceRect.X = 4 * frameWidthHeight;
                sourceRect.Y = 3 * frameWidthHeight;
                title = "Left Channel";
                description = "Channels all incoming currents to the left.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Mech";

                price = 10;
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 774) //connections right channel
            {
                texture = sheet1;
                // Column 5 gives X = 400.
                sourceRect.X = 5 * frameWidthHeight;
                sourceRect.Y = 3 * frameWidthHeight;
                title = "Right Channel";
                description = "Channels all incoming currents to the right.";
                attributes[0] = "Type: Building";
                attributes[1] = "Layer: Mech";

                price = 10;
                attributes[2] = pricePrecursor + price;
            }
            //TOOLS
            else if (ItemReference == 1024) //basic - pickaxe
            {
                // Tools take row 4, columns 0 to 3. This one is X = 0, Y = 320.
                texture = sheet1;
                sourceRect.X = 0;
                sourceRect.Y = 4 * frameWidthHeight;
                title = "Old Blunt Pickaxe";
                description = "Use to remove blocks from the foreground layer of the world.";
                attributes[0] = "Type: Tool";
                attributes[1] = "Layer: Front";
                attributes[2] = "Damage: 1";
                attributes[3] = "Upgrade: 1/20";

                // A limit of 1 makes tools unstackable. createInventoryItem(1024, 3) stores
                // quantity 1, and addItems(1) on that slot returns 1 as the amount that did not
                // fit.
                maxQuantity = 1;
                price = 50;
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 1035) //madness - axe
            {
                // Column 1 of row 4 gives X = 80, Y = 320. Unlike the other tools, the layer label
                // is split over two lines, so the price goes to index 3.
                texture = sheet1;
                sourceRect.X = 1 * frameWidthHeight;
                sourceRect.Y = 4 * frameWidthHeight;
                title = "Stone Axe";
                description = "Use to remove blocks from the item/plant layer of the world.";
                attributes[0] = "Type: Tool";
                attributes[1] = "Layer:";
                attributes[2] = "Item/Plant";

                maxQuantity = 1;
                price = 50;
                attributes[3] = pricePrecursor + price;
            }
            else if (ItemReference == 1045) //grim - hammer
            {
                // Column 2 gives X = 160, Y = 320.
                texture = sheet1;
                sourceRect.X = 2 * frameWidthHeight;
                sourceRect.Y = 4 * frameWidthHeight;
                title = "Stone Hammer";
                description = "Use to remove blocks from the background layer of the world.";
                attributes[0] = "Type: Tool";
                attributes[1] = "Layer: Back";

                maxQuantity = 1;
                price = 50;
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 1055) //severe - mechanical cutters
            {
                // Column 3 gives X = 240, Y = 320.
                texture = sheet1;
                sourceRect.X = 3 * frameWidthHeight;
                sourceRect.Y = 4 * frameWidthHeight;
                title = "Wire Cutters";
                description = "Use to remove blocks from the mechanic layer of the world.";
                attributes[0] = "Type: Tool";
                attributes[1] = "Layer: Mech";

                maxQuantity = 1;
                // The price line reads "Value: $3000".
                price = 3000;
                attributes[2] = pricePrecursor + price;
            }
            //CLOTHING
            else if (ItemReference == 5004) //set1
            {
                // Clothing sits in column 0 on rows 5 to 8: the hat at Y = 400, the top at 480,
                // the trousers at 560 and the boots at 640. Each has a limit of 1.
                texture = sheet1;
                sourceRect.X = 0;
                sourceRect.Y = 5 * frameWidthHeight;
                title = "Prospector's Hat";
                description = "A weathered hat worn by prospectors.";
                attributes[0] = "Type: Clothing";
                attributes[1] = "Layer: n/a";

                maxQuantity = 1;
                price = 500;
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 6003) //set1
            {
                // Row 6 gives Y = 480.
                texture = sheet1;
                sourceRect.X = 0;
                sourceRect.Y = 6 * frameWidthHeight;
                title = "Prospector's Top";
                description = "A shirt and scarf combo worn by prospectors.";
                attributes[0] = "Type: Clothing";
                attributes[1] = "Layer: n/a";

                maxQuantity = 1;
                price = 800;
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 7003) //set1
            {
                // Row 7 gives Y = 560.
                texture = sheet1;
                sourceRect.X = 0;
                sourceRect.Y = 7 * frameWidthHeight;
                title = "Prospector's Trousers";
                description = "Hard wearing trousers worn by prospectors.";
                attributes[0] = "Type: Clothing";
                attributes[1] = "Layer: n/a";

                maxQuantity = 1;
                price = 800;
                attributes[2] = pricePrecursor + price;
            }
            else if (ItemReference == 8001) //set1
            {
                // Row 8 gives Y = 640.
                texture = sheet1;
                sourceRect.X = 0;
                sourceRect.Y = 8 * frameWidthHeight;
                title = "Prospector's Boots";
                description = "A sturdy pair of boots worn by prospectors.";
                attributes[0] = "Type: Clothing";
                attributes[1] = "Layer: n/a";

                maxQuantity = 1;
                price = 1000;
                attributes[2] = pricePrecursor + price;
            }

            else //null
            {
                // Unknown reference. It gets no texture and a limit of 0, so the clamp below
                // stores quantity 0 for any positive request. The reference itself is still stored
                // below as given, and the attribute at index 2 reads "Value: $0".
                texture = null;
                title = "";
                description = "";
                maxQuantity = 0;
                price = 0;
                attributes[2] = pricePrecursor + price;
            }

            //set the new reference number
            referenceNumber = ItemReference;
            
            //check quantity against maximum quantity
            if (ItemQuantity > maxQuantity)
            {
                // Example: a limit of 250 and a request of 300 store 250. A request of 100 passes
                // unchanged.
                ItemQuantity = maxQuantity;
            }

            //set the quantity
            quantity = ItemQuantity;

            //set the quantity string
            setQuantityString();
        }

        /// <summary>
        /// Adds to the stack and returns the amount that did not fit. The sum is formed first and
        /// then clamped to maxQuantity. With quantity 240 and limit 250, adding 25 leaves 250 and
        /// returns 15. On a cleared slot, whose limit is 0, adding n returns n. A negative argument
        /// lowers the count without a lower bound.
        /// </summary>
        public int addItems(int Quantity) //returns how many you couldnt add
        {
            quantity = quantity + Quantity;
            // The parameter is reused as the return value. It stays 0 when everything fits.
            Quantity = 0;

            if (quantity > maxQuantity)
            {
                // The excess over the limit is what gets returned, computed before quantity is
                // reduced back to the limit.
                Quantity = quantity - maxQuantity;
                quantity = maxQuantity;
            }

            // Keeps the label text and its centred position in step with the new count.
            setQuantityString();

            return Quantity; //returns how many you couldnt add
        }

        /// <summary>
        /// Takes one from the stack. When the count reaches zero or less, the slot is cleared:
        /// reference 0 stops the slot drawing methods, a null texture stops drawCarriedItem, and a
        /// limit of 0 makes later addItems calls return their whole argument until
        /// createInventoryItem refills the slot. Attributes, sourceRect and tint are left as they
        /// were.
        /// </summary>
        public void removeItem()
        {
            quantity--;

            if (quantity <= 0)
            {
                quantity = 0;
                title = "";
                texture = null;
                title = "";
                description = "";
                maxQuantity = 0;
                price = 0;
                referenceNumber = 0;
            }

            setQuantityString();
        }

        public void removeItems(int Quantity)
        {
            // Same clearing rule as removeItem, but for a bulk amount. With quantity 5, removing 7
            // gives -2, which is set to 0 and clears the slot. Removing 3 leaves 2 and keeps the
            // item.
            quantity -= Quantity;

            if (quantity <= 0)
            {
                quantity = 0;
                title = "";
                texture = null;
                title = "";
                description = "";
                maxQuantity = 0;
                price = 0;
                referenceNumber = 0;
            }

            setQuantityString();
        }

        /// <summary>
        /// The way to move a slot so that its count label moves too, because quantityVect is only
        /// recomputed in setQuantityString.
        /// </summary>
        public void updatePosition(Vector2 Position)
        {
            position = Position;
            setQuantityString();
        }

        /// <summary>
        /// Rebuilds the count text and centres it under the sprite at the 0.8 scale. The font must
        /// already be set by loadTextures. Example: text measuring 20 × 30 becomes 16 × 24 when
        /// scaled, so the label starts at position.X + 40 − 8 = position.X + 32 and position.Y +
        /// 100 − 12 = position.Y + 88.
        /// </summary>
        private void setQuantityString()
        {
            quantityString = quantity.ToString();

            //recalculate string position
            word = font.MeasureString(quantityString);
            // Plus 40 is the horizontal centre of the 80-pixel cell. Half the scaled width is
            // subtracted so that the text is centred on it.
            quantityVect.X = position.X + 40 - (word.X * quantityStringScale) / 2;
            // Plus 100 puts the label's centre 20 pixels below the bottom edge of the 80-pixel
            // sprite.
            quantityVect.Y = position.Y + 100 - (word.Y * quantityStringScale) / 2;
        }

        //draw unselected
        public void drawUnselectedItem(SpriteBatch spriteBatch) //ordinary
        {
            // Draws only the sprite, without the count, at the stored position with the slot's
            // tint. An empty slot, with reference 0, draws nothing.
            if (referenceNumber != 0)
            {
                spriteBatch.Draw(texture, position, sourceRect, color);
            }
        }

        /// <summary>
        /// Draws at a caller-supplied point without changing position or quantityVect, so the
        /// stored layout remains available to the other draw methods.
        /// </summary>
        public void drawUnselectedItem(SpriteBatch spriteBatch, Vector2 ItemVect) //ordinary with separate vector
        {
            if (referenceNumber != 0)
            {
                spriteBatch.Draw(texture, ItemVect, sourceRect, color);
            }
        }

        //draw selected
        public void drawSelectedItem(SpriteBatch spriteBatch) //ordinary
        {
            // Draws the sprite and, for stacks above one, the count label at the cached
            // quantityVect. If position was assigned directly instead of through updatePosition,
            // the label still sits at the earlier place.
            if (referenceNumber != 0)
            {
                spriteBatch.Draw(texture, position, sourceRect, color);

                // A single item shows no number, so an unstackable tool or a lone block draws only
                // its sprite.
                if (quantity > 1)
                {
                    // No rotation and no origin shift. The 0.8 scale matches the factor used when
                    // the position was centred.
                    spriteBatch.DrawString(font, quantityString, quantityVect, Color.White, 0.0f, Vector2.Zero, quantityStringScale, SpriteEffects.None, 0);
                }
            }
        }

        /// <summary>
        /// Draws at a caller-supplied point and centres the label around that point on every call,
        /// storing it in altQuantityVect so the cached quantityVect for the stored position is left
        /// alone.
        /// </summary>
        public void drawSelectedItem(SpriteBatch spriteBatch, Vector2 ItemVect) //ordinary with separate vector
        {
            if (referenceNumber != 0)
            {
                spriteBatch.Draw(texture, ItemVect, sourceRect, color);

                if (quantity > 1)
                {
                    // Rebuilt here from the current count, so the text is right even though this
                    // path does not rely on setQuantityString.
                    quantityString = quantity.ToString();

                    //recalculate string position
                    word = font.MeasureString(quantityString);
                    // Same centring as setQuantityString, measured from ItemVect: 40 to the
                    // horizontal centre of the cell and 100 to 20 pixels below its bottom.
                    altQuantityVect.X = ItemVect.X + 40 - (word.X * quantityStringScale) / 2;
                    altQuantityVect.Y = ItemVect.Y + 100 - (word.Y * quantityStringScale) / 2;

                    spriteBatch.DrawString(font, quantityString, altQuantityVect, Color.White, 0.0f, Vector2.Zero, quantityStringScale, SpriteEffects.None, 0);
                }
            }
        }

        /// <summary>
        /// Draws the item held by a character, rotated and optionally flipped about the sprite's
        /// centre, with the caller's colour in place of the slot tint. It checks the texture rather
        /// than the reference and never draws a count.
        /// </summary>
        public void drawCarriedItem(SpriteBatch spriteBatch, Vector2 Position, Color color, float rotation, SpriteEffects flip)
        {
            if (texture != null)
            {
                // Because origin is the cell centre (40,40), the draw point is moved by half a
                // cell, so that an unrotated sprite has its top-left at Position. Example:
                // Position (100,200) gives a draw point of (140,240).
                position.X = Position.X + frameWidthHeight / 2;
                position.Y = Position.Y + frameWidthHeight / 2;

                // Scale 1 and layer depth 0. The colour argument here is the parameter and not the
                // slot's tint field.
                spriteBatch.Draw(texture, position, sourceRect, color, rotation, origin, 1, flip, 0);

                // Afterwards position holds Position minus half a cell in each axis. For the
                // example above that is (60,160). quantityVect is not recalculated here.
                position.X = Position.X - frameWidthHeight / 2;
                position.Y = Position.Y - frameWidthHeight / 2;
            }
        }
    }
}
