/*
 * Holds one local player's inventory: a 10 by 5 grid of item slots whose top row doubles as a
 * quick-access bar, four armour slots, money, and the popups for options, selling and item info.
 * The static loadContent must run before any instance is built, because it lays out the shared
 * screen positions that the constructor copies into each item. updateInventoryNavigation routes
 * controller input to either the closed quick bar or the open grid, and drawInventory picks the
 * matching draw path from the same inventoryActive flag. Changes to the left or right quick slot
 * reach the player through resetWeapons and the action guide item id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace _2D_World_Creator_Online
{
    public partial class Inventory
    {
        protected static int armourNumber = 4, ArmWidth = 5;         //4 armour pieces, 5 blocks across on the left
        /// <summary>
        /// Grid size. The first index of the 2D arrays is the column (0-9) and the second is the
        /// row (0-4). Row 0 is the quick bar shown while the inventory is closed.
        /// </summary>
        protected static int mainArrayLength = 10, mainArrayHeight = 5;
        private static SpriteFont font;

        public enum InventoryArea { mainArray };
        /// <summary>
        /// drawMainInventory checks for info and options; navigate is the plain grid view.
        /// </summary>
        private enum State { navigate, options, info };

        /// <summary>
        /// Holds the item carried by the cursor, or a copy of the left quick slot while the info
        /// panel is open. Moving an item means copying its reference and quantity in here and
        /// emptying the source slot.
        /// </summary>
        protected InventoryItem selectedItem = new InventoryItem();
        protected bool itemSelected = false;
        /// <summary>
        /// The left hand cycles through quick-bar slots 0 to ArmWidth-1 and the right hand through
        /// ArmWidth to mainArrayLength-1. With the defaults that is 0-4 and 5-9, and the right hand
        /// starts on slot 9.
        /// </summary>
        protected int activeSlotLeft = 0, activeSlotRight = ArmWidth * 2 - 1;
        /// <summary>
        /// Cursor cell in the open grid. The draw methods skip it in the main loop and draw it
        /// last, highlighted.
        /// </summary>
        protected int activeSlotMainX = 0, activeSlotMainY = 0;
        public int activeSlotArmour = 0;
        protected bool inventoryActive = false;
        protected InventoryArea inventoryArea = InventoryArea.mainArray;
        private State state = State.navigate;
        public PauseMenu pauseMenu;
        /// <summary>
        /// Static, so the labels are shared by every Inventory instance. openOptions and
        /// openSellOptions overwrite entries 0-2 each time, and entry 3 is only written when an
        /// item qualifies for the extra option.
        /// </summary>
        private static string[] optionStrings = { "Move", "Info", "Dispose", ""};
        private Vector2[] optionStringVects = new Vector2[optionStrings.Length];
        /// <summary>
        /// Together these decide how many option labels drawMainInventory shows: 4 when
        /// optionsSpecial is set, otherwise 3 when allowDiscard is set, otherwise 2.
        /// </summary>
        private bool allowDiscard = false, optionsSpecial = false;
        private int optionSelection = 0;
        /// <summary>
        /// Eight attribute lines for the info summary. openInfo fills them from
        /// selectedItem.attributes, reading indices 0-7.
        /// </summary>
        private string[] summaryStrings = new string[8];
        private Vector2[] summaryStringVects = new Vector2[8];
        /// <summary>
        /// Entry 0 is the item title and entry 1 is its wrapped description.
        /// </summary>
        private string[] infoStrings = new string[2];
        private Vector2[] infoStringVects = new Vector2[2];

        private static Texture2D handBorder, selectedItemBorder, selectedItemBorderWithQuantity, bumpersAndTriggers, optionsBorder;

        /// <summary>
        /// These cut the bumpersAndTriggers sheet into four equal-width frames, in the order left
        /// bumper, right bumper, left trigger, right trigger.
        /// </summary>
        private static Rectangle leftBumperSource, rightBumperSource, leftTriggerSource, rightTriggerSource;
        private static Vector2 leftBumperVect, rightBumperVect;
        /// <summary>
        /// Unlike the static bumper positions, these belong to each instance because each one marks
        /// this player's current active slot.
        /// </summary>
        private Vector2 leftTriggerVect, rightTriggerVect;
        private static Texture2D mainInventoryBorder, infoBorder, summaryBorder;

        private static Rectangle infoRect;

        /// <summary>
        /// Element positions are static and computed once in loadContent, so every instance draws
        /// its grid at the same screen spots. The item arrays next to them belong to each instance.
        /// </summary>
        protected static InventoryElement[,] mainInventoryElementArray;
        public InventoryItem[,] mainInventoryItems;
        /// <summary>
        /// Quick-bar positions near the bottom of the screen, one per grid column, used while the
        /// inventory is closed.
        /// </summary>
        protected static InventoryElement[] closedInventoryElementArray;
        protected static InventoryElement[] armourArray;
        public InventoryItem[] armourItems;

        protected static Rectangle activeInventoryRect, craftRect, descriptRect, attributeRect;

        /// <summary>
        /// Only updateMoney keeps moneyString and its centred position in step with this value.
        /// </summary>
        public int money = 0;
        private string moneyString = "MONEY: $0";
        private static Vector2 moneyStringVect, moneyBorderVect;
        private static Texture2D moneyBorder;
        private static Color moneyBorderColor = new Color(128, 128, 64);
        private int playerIndex;

        /// <summary>
        /// Each category has six lists indexed by tileSetSelection. Each list holds the references
        /// that one quick-bar slot cycles through for that tile set.
        /// </summary>
        private List<int>[] frontBlocks = new List<int>[6], itemBlocks = new List<int>[6], backgroundBlocks = new List<int>[6];
        /// <summary>
        /// mechanicBlocks does not depend on the tile set. blockSelection is indexed by quick-bar
        /// slot, and only entries 1-4 are read: 1 front, 2 item, 3 background, 4 mechanic.
        /// </summary>
        private int[] mechanicBlocks = new int[] { 769, 771, 772, 773, 774 }, blockSelection = new int[5];
        private int tileSetSelection = 0;
        private string[] tileSetStrings = new string[] { "NATURAL TILESET", "SIMPLE TILESET", "MEDIEVAL TILESET", "CONTEMPORARY TILESET", "FUTURISTIC TILESET" };
        private Vector2 tileSetStringVect;
        /// <summary>
        /// Pixel padding between the info border and its text. openInfo also passes twice this
        /// value to the text wrapper.
        /// </summary>
        private int infoInset = 50;
            
        public InventoryItem[] getArmourItems
        {
            get { return armourItems; }
        }

        public InventoryItem getSelectedItem
        {
            get { return selectedItem; }
        }

        public bool getItemSelected 
        { 
            get { return itemSelected; }
            set { itemSelected = value; }
        }

        public int getActiveSlotLeft
        {
            get { return activeSlotLeft; }
        }

        public int getActiveSlotRight
        {
            get { return activeSlotRight; }
        }

        public bool getInventoryActive
        {
            get { return inventoryActive; }
            set { inventoryActive = value; }
        }

        public InventoryArea setInventoryArea 
        { 
            get { return inventoryArea; } 
            set { inventoryArea = value; } 
        }

        /// <summary>
        /// Mode 0 sets the total, mode 1 adds, and mode 2 subtracts with a floor at 0. Any other
        /// mode leaves money alone but still rebuilds the label. For example, money 30 with
        /// updateMoney(2, 50) gives -20, which is clamped to 0 and shown as "MONEY: $0".
        /// </summary>
        public void updateMoney(int index, int amount)
        {
            switch (index)
            {
                case 0:
                    money = amount;
                    break;
                case 1:
                    money += amount;
                    break;
                case 2:
                    money -= amount;
                    if (money < 0) money = 0;
                    break;
            }

            moneyString = "MONEY: $" + money;
            // The string is measured first so its size can centre it in the money border: X =
            // border left + half the border width - half the text width, and likewise for Y.
            // moneyBorder must already be loaded by loadContent.
            moneyStringVect = Game1.menuFont.MeasureString(moneyString);
            moneyStringVect.X = moneyBorderVect.X + moneyBorder.Width / 2 - moneyStringVect.X / 2;
            moneyStringVect.Y = moneyBorderVect.Y + moneyBorder.Height / 2 - moneyStringVect.Y / 2;
        }

        /// <summary>
        /// Reads mainInventoryElementArray to place each item, so loadContent must already have
        /// run. The block lists are built here so resetInventory can index them.
        /// </summary>
        public Inventory(int index)
        {
            playerIndex = index;
            pauseMenu = new PauseMenu(index);
            armourItems = new InventoryItem[armourNumber];
            mainInventoryItems = new InventoryItem[mainArrayLength, mainArrayHeight];
            
            for (int i = 0; i < armourNumber; i++)
            {
                armourItems[i] = new InventoryItem();
            }
                        
            for(int i = 0; i < mainArrayLength; i++)
            {
                for (int j = 0; j < mainArrayHeight; j++)
                {
                    // Each item takes the screen position of its matching grid element when it is
                    // created.
                    mainInventoryItems[i, j] = new InventoryItem(mainInventoryElementArray[i, j].getElementVect);
                }
            }

            constructFrontBlockLists();
            constructItemBlockLists();
            constructBackgroundBlockLists();
        }

        public static void loadContent(ContentManager Content)
        {
            // Element textures load first because all the layout below is measured in
            // InventoryElement.texture tiles.
            InventoryElement.loadTextures(Content);
            font = Game1.menuFont;

            mainInventoryElementArray = new InventoryElement[mainArrayLength, mainArrayHeight];
            armourArray = new InventoryElement[armourNumber];
                        
            // Armour slots form a column near the right edge. X is the right bound minus a tenth
            // of the width minus seven tile widths. Y starts three tiles below the top tenth and
            // steps 1.25 tiles per slot, which is 80 pixels for a 64-pixel tile.
            for (int i = 0; i < armourNumber; i++)
            {
                armourArray[i] = new InventoryElement(new Vector2(Game1.graphics.GraphicsDevice.Viewport.Bounds.Right - Game1.graphics.GraphicsDevice.Viewport.Width / 10 - InventoryElement.texture.Width * 7, Game1.graphics.GraphicsDevice.Viewport.Height / 10 + InventoryElement.texture.Height * 3 + (InventoryElement.texture.Height + InventoryElement.texture.Height / 4) * i));
            }

            // Centres the grid horizontally and puts its top at 10% of the screen height. For
            // example, a 1280-wide viewport with 64-pixel tiles gives mainX = 640 - 320 = 320, so
            // the ten columns span 320 to 960.
            float mainX = Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - InventoryElement.texture.Width * mainArrayLength / 2, mainY = Game1.graphics.GraphicsDevice.Viewport.Bounds.Height * 0.1f;

            for (int i = 0; i < mainArrayLength; i++)
            {
                for (int j = 0; j < mainArrayHeight; j++)
                {
                    mainInventoryElementArray[i, j] = new InventoryElement(new Vector2(mainX + InventoryElement.texture.Width * i, mainY + InventoryElement.texture.Height * j));
                }
            }

            closedInventoryElementArray = new InventoryElement[mainArrayLength];

            // The closed quick bar reuses the grid's column X values and sits one tile above 90%
            // of the screen height.
            for (int i = 0; i < closedInventoryElementArray.Length; i++)
            {
                closedInventoryElementArray[i] = new InventoryElement(new Vector2(mainX + InventoryElement.texture.Width * i, Game1.graphics.GraphicsDevice.Viewport.Height * 0.9f - InventoryElement.texture.Height));
            }

            handBorder = Content.Load<Texture2D>("Inventory/quickSelectBorder");
            selectedItemBorder = Content.Load<Texture2D>("Inventory/handBorderSelection");
            selectedItemBorderWithQuantity = Content.Load<Texture2D>("Inventory/handBorderSelection2");
            bumpersAndTriggers = Content.Load<Texture2D>("Inventory/bumpersAndTriggers");
            // The sheet holds four frames side by side, so each frame is a quarter of its width.
            int trigWidth = bumpersAndTriggers.Width / 4;

            // The left bumper sits one frame width left of quick slot 0. The right bumper sits one
            // frame width right of slot 9's left edge. Both are on the quick bar's row.
            leftBumperVect = new Vector2(closedInventoryElementArray[0].getElementVect.X - trigWidth, closedInventoryElementArray[0].getElementVect.Y);
            rightBumperVect = new Vector2(closedInventoryElementArray[mainArrayLength - 1].getElementVect.X + trigWidth, closedInventoryElementArray[0].getElementVect.Y);

            leftBumperSource = new Rectangle(0, 0, trigWidth, bumpersAndTriggers.Height);
            rightBumperSource = new Rectangle(trigWidth, 0, trigWidth, bumpersAndTriggers.Height);
            leftTriggerSource = new Rectangle(trigWidth * 2, 0, trigWidth, bumpersAndTriggers.Height);
            rightTriggerSource = new Rectangle(trigWidth * 3, 0, trigWidth, bumpersAndTriggers.Height);

            mainInventoryBorder = Content.Load<Texture2D>("Inventory/mainInventoryBorder1Row");
            optionsBorder = Content.Load<Texture2D>("Inventory/optionsBorder");
            summaryBorder = Content.Load<Texture2D>("Inventory/summaryBorder");
            infoBorder = Content.Load<Texture2D>("Inventory/inventoryInfoBorder");

            // Centres the info panel on the viewport using the border texture's own size.
            infoRect = new Rectangle(Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - infoBorder.Width / 2, Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.Y - infoBorder.Height / 2, infoBorder.Width, infoBorder.Height);

            moneyBorder = Content.Load<Texture2D>("Inventory/moneyBorder");
            // The money label sits directly under grid column 3 of the bottom row.
            moneyBorderVect.X = mainInventoryElementArray[3, mainArrayHeight - 1].getElementVect.X;
            moneyBorderVect.Y = mainInventoryElementArray[3, mainArrayHeight - 1].getElementVect.Y + InventoryElement.texture.Height;
        }

        /// <summary>
        /// Empties every armour and grid slot and zeroes money and block selections, then rebuilds
        /// the default quick bar. Slots 1-4 get the first entry of the front, item, background and
        /// mechanic lists for tile set 2, slots 5-8 get fixed references, and slots 0 and 9 stay
        /// empty. Game1.localPlayers[playerIndex] must exist for the action guide update.
        /// </summary>
        public void resetInventory()
        {
            inventoryActive = false;
            itemSelected = false;

            for (int i = 0; i < armourItems.Length; i++)
            {
                armourItems[i].reallocateInventoryItem(0, 0);
            }

            for (int i = 0; i < mainInventoryItems.GetLength(0); i++)
			{
                for (int j = 0; j < mainInventoryItems.GetLength(1); j++)
				{
			        mainInventoryItems[i, j].reallocateInventoryItem(0, 0);
				}
			}

            updateMoney(0, 0);

            for (int i = 0; i < blockSelection.Length; i++)
            {
                blockSelection[i] = 0;
            }
            
            //Set quick access inventory items
            activeSlotLeft = 1;
            activeSlotRight = 5;
            // Must come after the slot assignments so the trigger icons are placed over slots 1
            // and 5.
            setTriggerHUD();
            
            // Set after blockSelection is cleared and before the slots are filled, because the
            // lookups below index the lists with it.
            tileSetSelection = 2;
            
            mainInventoryItems[0, 0].reallocateInventoryItem(0, 0);
            mainInventoryItems[1, 0].reallocateInventoryItem(frontBlocks[tileSetSelection][blockSelection[1]], 1);
            mainInventoryItems[2, 0].reallocateInventoryItem(itemBlocks[tileSetSelection][blockSelection[2]], 1);
            mainInventoryItems[3, 0].reallocateInventoryItem(backgroundBlocks[tileSetSelection][blockSelection[3]], 1);
            mainInventoryItems[4, 0].reallocateInventoryItem(mechanicBlocks[blockSelection[4]], 1);

            // The action guide follows the left hand's slot, here slot 1.
            Game1.localPlayers[playerIndex].getActionGuide.setItemID = mainInventoryItems[activeSlotLeft, 0].getReference;

            // Slots 5-8, the right hand's range, get fixed references with quantity 1.
            mainInventoryItems[5, 0].reallocateInventoryItem(1024, 1);
            mainInventoryItems[6, 0].reallocateInventoryItem(1035, 1);
            mainInventoryItems[7, 0].reallocateInventoryItem(1045, 1);
            mainInventoryItems[8, 0].reallocateInventoryItem(1055, 1);
            mainInventoryItems[9, 0].reallocateInventoryItem(0, 0);
        }

        /// <summary>
        /// Places each trigger icon one tile height above its hand's active slot on the closed bar.
        /// </summary>
        private void setTriggerHUD()
        {
            leftTriggerVect.X = closedInventoryElementArray[activeSlotLeft].getElementVect.X;
            leftTriggerVect.Y = closedInventoryElementArray[activeSlotLeft].getElementVect.Y - InventoryElement.texture.Height;
            rightTriggerVect.X = closedInventoryElementArray[activeSlotRight].getElementVect.X;
            rightTriggerVect.Y = closedInventoryElementArray[activeSlotRight].getElementVect.Y - InventoryElement.texture.Height;
        }

        /// <summary>
        /// Armour slots map by index: 0 head, 1 torso, 2 pelvis, 3 boots.
        /// </summary>
        public void initialisePlayerArmour(LocalPlayer player)
        {
            player.selectHeadArmour(armourItems[0]);
            player.selectTorsoArmour(armourItems[1]);
            player.selectPelvisArmour(armourItems[2]);
            player.selectBootArmour(armourItems[3]);
        }

        /// <summary>
        /// Pushes the current left and right quick slots to the player. A reference in the weapon
        /// range starting at 1024 becomes that hand's weapon, and anything else clears the weapon
        /// with 0. The held items and the light are updated afterwards.
        /// </summary>
        public void resetWeapons()
        {
            // Cleared first so it ends true only if one of the two checks below finds a weapon.
            Game1.localPlayers[playerIndex].weaponEquipped = false;

            if (mainInventoryItems[activeSlotLeft,0].getReference >= 1024 && mainInventoryItems[activeSlotLeft,0].getReference <= 5000)
            {
                Game1.localPlayers[playerIndex].getLeftWeapon.reallocateWeapon(mainInventoryItems[activeSlotLeft, 0].getReference);
                Game1.localPlayers[playerIndex].weaponEquipped = true;
                Game1.localPlayers[playerIndex].usingLeftWeapon = true;
            }
            else
            {
                Game1.localPlayers[playerIndex].getLeftWeapon.reallocateWeapon(0);
            }

            // Checked after the left hand, so when both hands hold weapons usingLeftWeapon ends
            // false.
            if (mainInventoryItems[activeSlotRight, 0].getReference >= 1024 && mainInventoryItems[activeSlotRight, 0].getReference < 5000)
            {
                Game1.localPlayers[playerIndex].getRightWeapon.reallocateWeapon(mainInventoryItems[activeSlotRight, 0].getReference);
                Game1.localPlayers[playerIndex].weaponEquipped = true;
                Game1.localPlayers[playerIndex].usingLeftWeapon = false;
            }
            else
            {
                Game1.localPlayers[playerIndex].getRightWeapon.reallocateWeapon(0);
            }

            // Held items and light strength are refreshed on every call, whether or not a weapon
            // was found.
            Game1.localPlayers[playerIndex].changeLeftItem(mainInventoryItems[activeSlotLeft, 0].getReference);
            Game1.localPlayers[playerIndex].changeRightItem(mainInventoryItems[activeSlotRight, 0].getReference);
            Game1.localPlayers[playerIndex].changeLightStrength();

            // Mechanics mode turns on when the left hand is on slot 4, the mechanic block slot, or
            // the right hand is on slot 8.
            if (activeSlotLeft == 4 || activeSlotRight == 8)
            {
                Game1.localPlayers[playerIndex].mechanics = true;
            }
            else
            {
                Game1.localPlayers[playerIndex].mechanics = false;
            }
        }

        #region Updating

        /// <summary>
        /// Runs the open or closed input handler, then returns inventoryActive as it stands after
        /// that handler. The caller can use this to see whether the inventory is now open.
        /// </summary>
        public bool updateInventoryNavigation()
        {
            if (inventoryActive)
            {
                updateOpenInventory();
            }
            else
            {
                updateClosedInventory();
            }

            return inventoryActive;
        }

        private void updateOpenInventory()
        {
            // mainArray is the only area, so every open update goes to updateMainInventory.
            switch (inventoryArea)
            {
                case InventoryArea.mainArray:
                    updateMainInventory();
                    break;
            }
        }

        /// <summary>
        /// Indexed by tile set. List 0 has 3 front blocks, list 1 has 5, and lists 2-5 have 8. DPad
        /// up and down on slot 1 cycle within the current set's list.
        /// </summary>
        private void constructFrontBlockLists()
        {
            List<int>[] templist = new List<int>[6];

            templist[0] = new List<int>(new int[] { 10, 11, 12 });
            templist[1] = new List<int>(new int[] { 13, 100, 104, 80, 17 });
            templist[2] = new List<int>(new int[] { 14, 101, 105, 81, 18, 108, 111, 212 });
            templist[3] = new List<int>(new int[] { 15, 102, 106, 88, 19, 109, 112, 213 });
            templist[4] = new List<int>(new int[] { 16, 103, 107, 83, 20, 110, 113, 214 });
            templist[5] = new List<int>(new int[] { 82, 83, 84, 85, 86, 87, 88, 89 });

            frontBlocks = templist;
        }
        
        /// <summary>
        /// Item lists cycled by slot 2 have lengths 5, 20, 20, 22, 20 and 35. Because the lengths
        /// differ, changing tile set has to clamp the selection.
        /// </summary>
        private void constructItemBlockLists()
        {
            List<int>[] templist = new List<int>[6];
            
            templist[0] = new List<int>(new int[] {504, 505, 506, 507, 508});
            templist[1] = new List<int>(new int[] { 257, 268, 277, 285, 292, 296, 304, 315, 319, 327, 335, 343, 351, 359, 367, 371, 379, 387, 395, 403});
            templist[2] = new List<int>(new int[] { 260, 270, 279, 287, 293, 298, 305, 312, 320, 328, 336, 344, 352, 360, 368, 372, 380, 388, 396, 404 });
            templist[3] = new List<int>(new int[] { 263, 272, 281, 289, 294, 300, 306, 411, 321, 329, 337, 345, 353, 361, 369, 373, 381, 389, 397, 405, 427, 429 });
            templist[4] = new List<int>(new int[] { 266, 274, 283, 291, 295, 302, 307, 314, 322, 330, 338, 346, 354, 362, 370, 374, 382, 390, 398, 406 });
            templist[5] = new List<int>(new int[] { 449, 450, 451, 452, 453, 454, 455, 456, 447, 448, 411, 412, 413, 414, 415, 416, 417, 418, 431, 432, 433, 434, 435, 436, 437, 438, 439, 440, 441, 442, 443, 444, 445, 446, 457 });

            itemBlocks = templist;
        }

        /// <summary>
        /// Background lists cycled by slot 3 hold one entry for set 0, three for sets 1-4 and
        /// thirty for set 5.
        /// </summary>
        private void constructBackgroundBlockLists()
        {
            List<int>[] templist = new List<int>[6];

            templist[0] = new List<int>(new int[] { 513 });
            templist[1] = new List<int>(new int[] { 514, 518, 528 });
            templist[2] = new List<int>(new int[] { 515, 519, 529 });
            templist[3] = new List<int>(new int[] { 516, 526, 530 });
            templist[4] = new List<int>(new int[] { 517, 521, 531 });
            templist[5] = new List<int>(new int[] { 520, 521, 522, 523, 524, 525, 526, 527, 532, 533, 534, 535, 536, 537, 538, 539, 540, 541, 542, 543, 544, 545, 546, 547, 548, 549, 550, 551, 552, 553 });

            backgroundBlocks = templist;
        }

        /// <summary>
        /// Measures the label of the current tile set with the menu font.
        /// </summary>
        private void setUpTileSetStringVect()
        {
            tileSetStringVect = Game1.menuFont.MeasureString(tileSetStrings[tileSetSelection]);
        }

        /// <summary>
        /// Handles input while the inventory is closed. The left bumper and the four DPad
        /// directions form one else-if chain, so only the first of them pressed is handled per
        /// call. The right bumper is checked separately. DPad up and down cycle the block in the
        /// left hand's slot, and DPad left and right switch the tile set for slots 1-3.
        /// </summary>
        private void updateClosedInventory()
        {
            if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.LeftShoulder))
            {
                // The left hand only moves while its weapon is not active, but the trigger icon is
                // repositioned either way.
                if (!Game1.localPlayers[playerIndex].getLeftWeapon.getWeaponActive)
                {
                    activeSlotLeft++;
                    // Wraps from slot 4 back to slot 0.
                    if (activeSlotLeft == ArmWidth)
                    {
                        activeSlotLeft = 0;
                    }
                    resetWeapons();
                    Game1.localPlayers[playerIndex].getActionGuide.setItemID = mainInventoryItems[activeSlotLeft, 0].getReference;
                }
                leftTriggerVect.X = closedInventoryElementArray[activeSlotLeft].getElementVect.X;
                leftTriggerVect.Y = closedInventoryElementArray[activeSlotLeft].getElementVect.Y - InventoryElement.texture.Height;
            }
            else if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.DPadUp))
            {
                // Only slots 1-4 cycle. On slot 0 nothing changes, though weapons and the action
                // guide are still refreshed below.
                switch (activeSlotLeft)
                {
                    case 1:
                        // Steps back and wraps to the end of the list. For example, on slot 1 with
                        // tile set 2 and index 0, the index becomes -1, wraps to 7, and the slot
                        // gets reference 212.
                        blockSelection[activeSlotLeft]--;
                        if (blockSelection[activeSlotLeft] < 0)
                        {
                            blockSelection[activeSlotLeft] = frontBlocks[tileSetSelection].Count() - 1;
                        }
                        mainInventoryItems[activeSlotLeft, 0].reallocateInventoryItem(frontBlocks[tileSetSelection][blockSelection[activeSlotLeft]], 1);
                        break;

                    case 2:
                        blockSelection[activeSlotLeft]--;
                        if (blockSelection[activeSlotLeft] < 0)
                        {
                            blockSelection[activeSlotLeft] = itemBlocks[tileSetSelection].Count() - 1;
                        }
                        mainInventoryItems[activeSlotLeft, 0].reallocateInventoryItem(itemBlocks[tileSetSelection][blockSelection[activeSlotLeft]], 1);
                        break;

                    case 3:
                        blockSelection[activeSlotLeft]--;
                        if (blockSelection[activeSlotLeft] < 0)
                        {
                            blockSelection[activeSlotLeft] = backgroundBlocks[tileSetSelection].Count() - 1;
                        }
                        mainInventoryItems[activeSlotLeft, 0].reallocateInventoryItem(backgroundBlocks[tileSetSelection][blockSelection[activeSlotLeft]], 1);
                        break;

                    case 4:
                        blockSelection[activeSlotLeft]--;
                        if (blockSelection[activeSlotLeft] < 0)
                        {
                            blockSelection[activeSlotLeft] = mechanicBlocks.Length - 1;
                        }
                        mainInventoryItems[activeSlotLeft, 0].reallocateInventoryItem(mechanicBlocks[blockSelection[activeSlotLeft]], 1);
                        break;

                }
                resetWeapons();
                Game1.localPlayers[playerIndex].getActionGuide.setItemID = mainInventoryItems[activeSlotLeft, 0].getReference;
            }
            else if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.DPadDown))
            {
                switch (activeSlotLeft)
                {
                    case 1:
                        // Steps forward and wraps to 0. For example, index 7 in tile set 2's eight
                        // front blocks becomes 8, which is out of range, so it resets to 0 and
                        // gives reference 14.
                        blockSelection[activeSlotLeft]++;
                        if (blockSelection[activeSlotLeft] >= frontBlocks[tileSetSelection].Count())
                        {
                            blockSelection[activeSlotLeft] = 0;
                        }
                        mainInventoryItems[activeSlotLeft, 0].reallocateInventoryItem(frontBlocks[tileSetSelection][blockSelection[activeSlotLeft]], 1);
                        break;

                    case 2:
                        blockSelection[activeSlotLeft]++;
                        if (blockSelection[activeSlotLeft] >= itemBlocks[tileSetSelection].Count())
                        {
                            blockSelection[activeSlotLeft] = 0;
                        }
                        mainInventoryItems[activeSlotLeft, 0].reallocateInventoryItem(itemBlocks[tileSetSelection][blockSelection[activeSlotLeft]], 1);
                        break;

                    case 3:
                        blockSelection[activeSlotLeft]++;
                        if (blockSelection[activeSlotLeft] >= backgroundBlocks[tileSetSelection].Count())
                        {
                            blockSelection[activeSlotLeft] = 0;
                        }
                        mainInventoryItems[activeSlotLeft, 0].reallocateInventoryItem(backgroundBlocks[tileSetSelection][blockSelection[activeSlotLeft]], 1);
                        break;

                    case 4:
                        blockSelection[activeSlotLeft]++;
                        if (blockSelection[activeSlotLeft] >= mechanicBlocks.Length)
                        {
                            blockSelection[activeSlotLeft] = 0;
                        }
                        mainInventoryItems[activeSlotLeft, 0].reallocateInventoryItem(mechanicBlocks[blockSelection[activeSlotLeft]], 1);
                        break;

                }
                resetWeapons();
                Game1.localPlayers[playerIndex].getActionGuide.setItemID = mainInventoryItems[activeSlotLeft, 0].getReference;
            }
            else if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.DPadLeft))
            {
                // Stops at tile set 0 instead of wrapping.
                if (tileSetSelection > 0)
                {
                    tileSetSelection--;

                    // Each index is clamped to the new list's last entry rather than reset, so a
                    // selection keeps its position where it fits. For example, moving from set 3
                    // to set 2 with item index 21 clamps to 19, giving reference 404. Slot 4 is
                    // left alone because mechanic blocks do not depend on the tile set.
                    if (blockSelection[1] >= frontBlocks[tileSetSelection].Count())
                    {
                        blockSelection[1] = frontBlocks[tileSetSelection].Count() - 1;
                    }
                    mainInventoryItems[1, 0].reallocateInventoryItem(frontBlocks[tileSetSelection][blockSelection[1]], 1);

                    if (blockSelection[2] >= itemBlocks[tileSetSelection].Count())
                    {
                        blockSelection[2] = itemBlocks[tileSetSelection].Count() - 1;
                    }
                    mainInventoryItems[2, 0].reallocateInventoryItem(itemBlocks[tileSetSelection][blockSelection[2]], 1);

                    if (blockSelection[3] >= backgroundBlocks[tileSetSelection].Count())
                    {
                        blockSelection[3] = backgroundBlocks[tileSetSelection].Count() - 1;
                    }
                    mainInventoryItems[3, 0].reallocateInventoryItem(backgroundBlocks[tileSetSelection][blockSelection[3]], 1);

                    // Refreshes weapons and the action guide because the left hand may be on one
                    // of the slots just changed.
                    resetWeapons();
                    Game1.localPlayers[playerIndex].getActionGuide.setItemID = mainInventoryItems[activeSlotLeft, 0].getReference;
                }
            }
            else if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.DPadRight))
            {
                // Stops at the last tile set, frontBlocks.Count() - 1, instead of wrapping.
                if (tileSetSelection < frontBlocks.Count() - 1)
                {
                    tileSetSelection++;

                    if (blockSelection[1] >= frontBlocks[tileSetSelection].Count())
                    {
                        blockSelection[1] = frontBlocks[tileSetSelection].Count() - 1;
                    }
                    mainInventoryItems[1, 0].reallocateInventoryItem(frontBlocks[tileSetSelection][blockSelection[1]], 1);

                    if (blockSelection[2] >= itemBlocks[tileSetSelection].Count())
                    {
                        blockSelection[2] = itemBlocks[tileSetSelection].Count() - 1;
                    }
                    mainInventoryItems[2, 0].reallocateInventoryItem(itemBlocks[tileSetSelection][blockSelection[2]], 1);

                    if (blockSelection[3] >= backgroundBlocks[tileSetSelection].Count())
                    {
                        blockSelection[3] = backgroundBlocks[tileSetSelection].Count() - 1;
                    }
                    mainInventoryItems[3, 0].reallocateInventoryItem(backgroundBlocks[tileSetSelection][blockSelection[3]], 1);

                    resetWeapons();
                    Game1.localPlayers[playerIndex].getActionGuide.setItemID = mainInventoryItems[activeSlotLeft, 0].getReference;
                }
            }

            // Outside the else-if chain, so the right bumper can be handled in the same call as
            // the left bumper or a DPad press.
            if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.RightShoulder))
            {
                if (!Game1.localPlayers[playerIndex].getRightWeapon.getWeaponActive)
                {
                    activeSlotRight++;
                    // Wraps from slot 9 back to mainArrayLength / 2, which is 5, the first
                    // right-hand slot.
                    if (activeSlotRight >= mainArrayLength)
                    {
                        activeSlotRight = mainArrayLength / 2;
                    }
                    resetWeapons();
                }
                rightTriggerVect.X = closedInventoryElementArray[activeSlotRight].getElementVect.X;
                rightTriggerVect.Y = closedInventoryElementArray[activeSlotRight].getElementVect.Y - InventoryElement.texture.Height;
            }
        }

        /// <summary>
        /// Opens the options popup for selectedItem with the first option highlighted. The first
        /// three labels are rewritten because openSellOptions may have replaced them.
        /// </summary>
        private void openOptions()
        {
            optionSelection = 0;
            state = State.options;
            optionsSpecial = false;

            optionStrings[0] = "Move";
            optionStrings[1] = "Info";
            optionStrings[2] = "Dispose";

            // Items in the weapon range cannot be discarded, so only Move and Info are drawn for
            // them unless optionsSpecial is set.
            if (selectedItem.getReference >= 1024 && selectedItem.getReference <= 5000)
            {
                allowDiscard = false;
            }
            else
            {
                allowDiscard = true;
            }

            // References 5001-9000 get a fourth "Wear" option, and then all four labels are drawn.
            if (selectedItem.getReference >= 5001 && selectedItem.getReference <= 9000)
            {
                optionStrings[3] = "Wear";
                optionsSpecial = true;
            }
            
            // Label positions stack down from the item at half a tile height per option.
            for (int i = 0; i < optionStringVects.Length; i++)
            {
                optionStringVects[i].X = selectedItem.position.X;
                optionStringVects[i].Y = selectedItem.position.Y + i * InventoryElement.texture.Height / 2;
            }
        }

        /// <summary>
        /// Starts a sale of one unit. For example, an item with price 15 shows "Sell", "Qty: 1" and
        /// "$15".
        /// </summary>
        private void openSellOptions()
        {
            optionSelection = 0;
            state = State.options;
            optionsSpecial = false;
            sellQuantity = 1;
            sellValue = selectedItem.price * sellQuantity;

            optionStrings[0] = "Sell";
            optionStrings[1] = "Qty: " + sellQuantity;
            optionStrings[2] = "$" + sellValue;

            for (int i = 0; i < optionStringVects.Length; i++)
            {
                optionStringVects[i].X = selectedItem.position.X;
                optionStringVects[i].Y = selectedItem.position.Y + i * InventoryElement.texture.Height / 2;
            }
        }
        
        private int sellQuantity = 0;
        private int sellValue = 0;
        
        /// <summary>
        /// Recomputes the total and both labels after sellQuantity changes. For example, price 15
        /// and quantity 3 gives "Qty: 3" and "$45".
        /// </summary>
        private void updateQuantityAndPrice()
        {
            sellValue = selectedItem.price * sellQuantity;

            optionStrings[1] = "Qty: " + sellQuantity;
            optionStrings[2] = "$" + sellValue;
        }

        /// <summary>
        /// Shows details for the item in the left hand's slot. The item is copied into
        /// selectedItem, so the slot itself is not emptied. Sets inventoryActive so later updates
        /// and draws take the open path.
        /// </summary>
        public void openInfo()
        {
            selectedItem.reallocateInventoryItem(mainInventoryItems[activeSlotLeft, 0].getReference, mainInventoryItems[activeSlotLeft, 0].getQuantity);
            inventoryActive = true;
            state = State.info;

            // Places the copy at grid column 1 of row 0, where drawMainInventory's info layout
            // draws the selected-slot frame.
            selectedItem.updatePosition(mainInventoryElementArray[1, 0].getElementVect);

            for (int i = 0; i < summaryStrings.Length; i++)
            {
                summaryStrings[i] = selectedItem.attributes[i];
                summaryStringVects[i] = Game1.menuFont.MeasureString(summaryStrings[i]);
                // Summary lines start at column 0 plus infoInset, at the top of row 1, and each
                // line sits half a tile below the previous one.
                summaryStringVects[i].X = mainInventoryElementArray[0, 0].getElementVect.X + infoInset;
                summaryStringVects[i].Y = mainInventoryElementArray[0, 1].getElementVect.Y + InventoryElement.texture.Height * 0.5f * i;
            }

            infoStrings[0] = selectedItem.title;
            infoStringVects[0] = Game1.menuFont.MeasureString(infoStrings[0]);
            // Centres the title horizontally along the top edge of the info rectangle.
            infoStringVects[0].X = infoRect.X + infoBorder.Width / 2 - infoStringVects[0].X / 2;
            infoStringVects[0].Y = infoRect.Y;

            infoStrings[1] = selectedItem.description;

            // Wraps the description with WrapText.wrapText, using infoRect and infoInset * 2, then
            // places it infoInset in from the rectangle's top-left corner.
            infoStrings[1] = WrapText.wrapText(Game1.menuFont, infoStrings[1], infoRect, infoInset * 2);
            infoStringVects[1].X = infoRect.X + infoInset;
            infoStringVects[1].Y = infoRect.Y + infoInset;
        }

        /// <summary>
        /// Any face button closes the panel: it plays the select sound, clears inventoryActive and
        /// returns true. The method returns false while none of those buttons is pressed.
        /// </summary>
        public bool updateOptions()
        {
            if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.A) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.B) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.X)
                            || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.Y))
            {
                GameSoundEffects.select.Play();
                inventoryActive = false;
                return true;
            }
            return false;
        }
        #endregion

        #region Inventory Item Methods

        /// <summary>
        /// Picks up a non-empty slot. Its reference and quantity move to selectedItem at the slot's
        /// position, and the slot is emptied. Empty slots (reference 0) are ignored, so
        /// itemSelected keeps its previous value.
        /// </summary>
        private void selectItem(ref InventoryItem item)
        {
            if (item.getReference != 0)
            {
                itemSelected = true;

                selectedItem.reallocateInventoryItem(item.getReference, item.getQuantity);

                if (itemSelected) selectedItem.updatePosition(item.position);

                item.reallocateInventoryItem(0, 0);
            }
        }

        /// <summary>
        /// Puts the carried item into the slot. A matching reference in a stackable slot merges the
        /// two. An empty slot takes the item and clears the hand. Otherwise the two items swap and
        /// the hand keeps carrying the slot's old item.
        /// </summary>
        private void dropSelectedItem(ref InventoryItem item)
        {
            itemSelected = false;

            if (selectedItem.getReference == item.getReference && item.getMaxQuantity > 1)
            {
                // The code treats addItems' return value as what did not fit, so this removes only
                // what was placed. For example, carrying 30 onto a slot that returns 21 removes 9,
                // and the remaining 21 go to addInventoryItemMain.
                selectedItem.removeItems(selectedItem.getQuantity -item.addItems(selectedItem.getQuantity));

                if (selectedItem.getQuantity > 0)
                {
                    addInventoryItemMain(selectedItem.getReference, selectedItem.getQuantity);
                }

                return;
            }

            if (item.getReference == 0)
            {
                item.reallocateInventoryItem(selectedItem.getReference, selectedItem.getQuantity);
                selectedItem.reallocateInventoryItem(0, 0);
            }
            else
            {
                int tempRef = item.getReference, tempQity = item.getQuantity;
                item.reallocateInventoryItem(selectedItem.getReference, selectedItem.getQuantity);
                selectedItem.reallocateInventoryItem(tempRef, tempQity);
                // Set again because it was cleared at the top of the method and the hand now holds
                // the swapped item.
                itemSelected = true;
            }
        }

        /// <summary>
        /// Adds a quantity of one reference to the grid and returns how many did not fit. Slots are
        /// scanned row by row from row 0, so the quick bar fills first. The first pass tops up
        /// stacks of the same reference that are below their maximum, and the second pass uses
        /// empty slots.
        /// </summary>
        public int addInventoryItemMain(int ItemReference, int ItemQuantity)
        {
            //Fill up partially filled inventory slots first

            for (int j = 0; j < mainArrayHeight; j++)
            {
                for (int i = 0; i < mainArrayLength; i++)
                {
                    // Returns as soon as the quantity reaches 0. If it reaches 0 on the last slot,
                    // the loop ends and the final return gives 0 as well.
                    if (ItemQuantity > 0)
                    {
                        if (mainInventoryItems[i, j].getReference == ItemReference && mainInventoryItems[i, j].getQuantity < mainInventoryItems[i, j].getMaxQuantity)
                        {
                            ItemQuantity = mainInventoryItems[i, j].addItems(ItemQuantity);
                        }
                    }
                    else
                    {
                        return ItemQuantity;
                    }
                }
            }

            //Then fill up empty slots

            for (int j = 0; j < mainArrayHeight; j++)
            {
                for (int i = 0; i < mainArrayLength; i++)
                {
                    if (ItemQuantity > 0)
                    {
                        // An empty slot first gets one unit, then the rest goes through addItems.
                        // For example, adding 5 with no matching stack, the slot takes 1, the
                        // other 4 go to addItems, and whatever it returns moves on to the next
                        // empty slot.
                        if (mainInventoryItems[i, j].getReference == 0)
                        {
                            mainInventoryItems[i, j].reallocateInventoryItem(ItemReference, 1);
                            ItemQuantity--;
                            ItemQuantity = mainInventoryItems[i, j].addItems(ItemQuantity);
                        }
                    }
                    else
                    {
                        return ItemQuantity;
                    }
                }
            }

            return ItemQuantity;
        }

        public InventoryItem getActiveItemLeft()
        {
            return mainInventoryItems[activeSlotLeft, 0];
        }

        public InventoryItem getActiveItemRight()
        {
            return mainInventoryItems[activeSlotRight, 0];
        }

        /// <summary>
        /// Empty slots (reference 0) are skipped; otherwise the slot's own removeItem is called.
        /// </summary>
        public void removeInventoryItemLeft()
        {
            if (mainInventoryItems[activeSlotLeft, 0].getReference != 0)
            {
                mainInventoryItems[activeSlotLeft, 0].removeItem();
            }
        }

        public void removeInventoryItemRight()
        {
            if (mainInventoryItems[activeSlotRight, 0].getReference != 0)
            {
                mainInventoryItems[activeSlotRight, 0].removeItem();
            }
        }

        /// <summary>
        /// Searches only the main grid, not the armour slots, and stops at the first match.
        /// </summary>
        public bool checkItemPresent(int itemRef)
        {
            for (int j = 0; j < mainArrayHeight; j++)
            {
                for (int i = 0; i < mainArrayLength; i++)
                {
                    if (mainInventoryItems[i, j].getReference == itemRef)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        #region Drawing
        /// <summary>
        /// When open, draws the info panel plus the quick bar; when closed, draws the quick bar
        /// alone. Then adds an overlay based on the player's state: state 3 draws the pause menu
        /// and state 7 draws the clothing selection.
        /// </summary>
        public void drawInventory(SpriteBatch spritebatch)
        {
            if (inventoryActive)
            {
                switch (inventoryArea)
                {
                    case InventoryArea.mainArray:
                        drawOptions(spritebatch);
                        break;
                }
            }
            else
            {
                drawClosedInventory(spritebatch);
            }

            if (Game1.localPlayers[playerIndex].state == 3)
            {
                // Uses the host layout for game type 0 or when this machine hosts the lobby, and
                // the guest layout otherwise.
                if ((int)Game1.titleScreen.gameType == 0 || Game1.titleScreen.gameLobbyNetwork.hostMachine)
                {
                    pauseMenu.drawHost(spritebatch);
                }
                else
                {
                    pauseMenu.drawGuest(spritebatch);
                }
            }
            else if(Game1.localPlayers[playerIndex].state == 7)
            {
                drawCustomisation();
            }
        }

        /// <summary>
        /// Draws the info panel set up by openInfo in its own batch, scaled by this player's
        /// camera. The batch is ended before drawClosedInventory, which begins its own, because
        /// SpriteBatch.Begin cannot be called again before End.
        /// </summary>
        public void drawOptions(SpriteBatch spritebatch)
        {
            spritebatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);

            spritebatch.Draw(infoBorder, infoRect, Color.White);

            for (int i = 0; i < infoStrings.Length; i++)
            {
                // The title in entry 0 uses the menu title colour; the description is drawn in
                // white.
                spritebatch.DrawString(Game1.menuFont, infoStrings[i], infoStringVects[i], i == 0 ? Game1.titleScreen.menuTitleColor : Color.White);
            }

            spritebatch.End();

            drawClosedInventory(spritebatch);
        }

        /// <summary>
        /// Draws the full open grid in its own batch. In the info state it shows the info layout;
        /// otherwise it draws row borders, the grid, the options popup and the cursor slot.
        /// </summary>
        public void drawMainInventory(SpriteBatch spritebatch)
        {
            spritebatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);
            
            drawMoney(spritebatch);

            if (state == State.info)
            {
                spritebatch.Draw(summaryBorder, mainInventoryElementArray[0, 0].getElementVect, new Color(128, 64, 64));
                spritebatch.Draw(infoBorder, mainInventoryElementArray[3, 0].getElementVect, new Color(64, 64, 128));
                mainInventoryElementArray[1, 0].drawSelectedInventoryElement(spritebatch, itemSelected);
                spritebatch.Draw(selectedItemBorder, mainInventoryElementArray[1, 0].getElementVect, new Color(128, 64, 64));
                selectedItem.drawUnselectedItem(spritebatch);

                for(int i = 0; i < summaryStrings.Length; i++)
                {
                    spritebatch.DrawString(Game1.menuFont, summaryStrings[i], summaryStringVects[i], Color.White);
                }

                for (int i = 0; i < infoStrings.Length; i++)
                {
                    spritebatch.DrawString(Game1.menuFont, infoStrings[i], infoStringVects[i], Color.White);
                }
            }
            else
            {
                // Row 0 is skipped here because it gets the two hand borders below instead.
                for (int i = 1; i < mainArrayHeight; i++)
                {
                    spritebatch.Draw(mainInventoryBorder, mainInventoryElementArray[0, i].getElementVect, new Color(64, 128, 64));
                }
                

                // Marks the left hand's half of row 0 in red and the right hand's half, from
                // column 5, in blue.
                spritebatch.Draw(handBorder, mainInventoryElementArray[0, 0].getElementVect, new Color(192, 64, 64));
                spritebatch.Draw(handBorder, mainInventoryElementArray[mainArrayLength / 2, 0].getElementVect, new Color(64, 64, 192));

                for (int i = 0; i < mainArrayLength; i++)
                {
                    for (int j = 0; j < mainArrayHeight; j++)
                    {
                        // The cursor cell is skipped here and drawn last so it appears on top,
                        // since Deferred mode draws in call order.
                        if (activeSlotMainX != i || activeSlotMainY != j)
                        {
                            mainInventoryElementArray[i, j].drawUnselectedInventoryElementSolid(spritebatch);
                            mainInventoryItems[i, j].drawUnselectedItem(spritebatch);
                        }
                    }
                }

                if (state == State.options)
                {
                    spritebatch.Draw(optionsBorder, mainInventoryElementArray[activeSlotMainX, activeSlotMainY].getElementVect, new Color(128, 64, 64));
                    // Shows 4 labels when optionsSpecial is set, 3 when discard is allowed, and 2
                    // otherwise. The label at optionSelection is drawn in yellow.
                    for(int i = 0; i < (optionsSpecial ? optionStrings.Length : (allowDiscard ? optionStrings.Length - 1 : optionStrings.Length - 2)); i++)
                    {
                        spritebatch.DrawString(Game1.menuFont, optionStrings[i], new Vector2(mainInventoryElementArray[activeSlotMainX, activeSlotMainY].getElementVect.X + InventoryElement.texture.Width, mainInventoryElementArray[activeSlotMainX, activeSlotMainY].getElementVect.Y + i * InventoryElement.texture.Height / 2), i == optionSelection ? Color.Yellow : Color.White);
                    }
                }

                mainInventoryElementArray[activeSlotMainX, activeSlotMainY].drawSelectedInventoryElement(spritebatch, itemSelected);
                // While an item is carried, the cursor shows the carried item instead of the
                // slot's contents. The border variant with room for a quantity is used when there
                // is more than one unit.
                if (itemSelected)
                {
                    spritebatch.Draw(selectedItem.getQuantity > 1 ? selectedItemBorderWithQuantity : selectedItemBorder, mainInventoryElementArray[activeSlotMainX, activeSlotMainY].getElementVect, new Color(128, 64, 64));
                    selectedItem.drawSelectedItem(spritebatch);
                }
                else
                {
                    spritebatch.Draw(mainInventoryItems[activeSlotMainX, activeSlotMainY].getQuantity > 1 ? selectedItemBorderWithQuantity : selectedItemBorder, mainInventoryElementArray[activeSlotMainX, activeSlotMainY].getElementVect, new Color(150, 120, 64));
                    mainInventoryItems[activeSlotMainX, activeSlotMainY].drawSelectedItem(spritebatch);


                }
            }

            spritebatch.End();
        }

        /// <summary>
        /// Draws the quick bar at the grid's row-0 positions without calling Begin or End, so the
        /// caller must already have a batch open.
        /// </summary>
        public void drawClosedInventory2(SpriteBatch spritebatch)
        {
            spritebatch.Draw(bumpersAndTriggers, leftBumperVect, leftBumperSource, Color.White);
            spritebatch.Draw(bumpersAndTriggers, rightBumperVect, rightBumperSource, Color.White);

            spritebatch.Draw(handBorder, mainInventoryElementArray[0, 0].getElementVect, new Color(192, 64, 64, 192));
            spritebatch.Draw(handBorder, mainInventoryElementArray[mainArrayLength / 2, 0].getElementVect, new Color(64, 64, 192, 255));

            spritebatch.Draw(bumpersAndTriggers, leftTriggerVect, leftTriggerSource, Color.White);
            spritebatch.Draw(bumpersAndTriggers, rightTriggerVect, rightTriggerSource, Color.White);

            spritebatch.Draw(mainInventoryItems[activeSlotLeft, 0].getQuantity > 1 ? selectedItemBorderWithQuantity : selectedItemBorder, mainInventoryElementArray[activeSlotLeft, 0].getElementVect, new Color(192, 64, 64));
            spritebatch.Draw(mainInventoryItems[activeSlotRight, 0].getQuantity > 1 ? selectedItemBorderWithQuantity : selectedItemBorder, mainInventoryElementArray[activeSlotRight, 0].getElementVect, new Color(64, 64, 192));

            for (int i = 0; i < mainArrayLength; i++)
            {
                // The two active slots are drawn highlighted and the rest transparent.
                if (activeSlotLeft == i || activeSlotRight == i)
                {
                    mainInventoryElementArray[i, 0].drawSelectedInventoryElement(spritebatch, itemSelected);
                    mainInventoryItems[i, 0].drawSelectedItem(spritebatch);
                }
                else
                {
                    mainInventoryElementArray[i, 0].drawUnselectedInventoryElementTransparent(spritebatch);
                    mainInventoryItems[i, 0].drawUnselectedItem(spritebatch);
                }
            }
        }

        /// <summary>
        /// Draws the closed quick bar in its own batch at the bottom-screen positions. The items
        /// are given those positions explicitly because their stored positions are the grid ones.
        /// </summary>
        public void drawClosedInventory(SpriteBatch spritebatch)
        {
            spritebatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);

            spritebatch.Draw(bumpersAndTriggers, leftBumperVect, leftBumperSource, Color.White);
            spritebatch.Draw(bumpersAndTriggers, rightBumperVect, rightBumperSource, Color.White);

            // Hand borders mark slot 0 and slot 5, where each hand's range begins.
            spritebatch.Draw(handBorder, closedInventoryElementArray[0].getElementVect, Color.White);
            spritebatch.Draw(handBorder, closedInventoryElementArray[mainArrayLength / 2].getElementVect, Color.White);

            spritebatch.Draw(bumpersAndTriggers, leftTriggerVect, leftTriggerSource, Color.White);
            spritebatch.Draw(bumpersAndTriggers, rightTriggerVect, rightTriggerSource, Color.White);

            for (int i = 0; i < mainArrayLength; i++)
            {
                if (activeSlotLeft == i || activeSlotRight == i)
                {
                    closedInventoryElementArray[i].drawInventoryElementSelectColor(spritebatch, Color.White);
                    mainInventoryItems[i, 0].drawSelectedItem(spritebatch, closedInventoryElementArray[i].getElementVect);
                }
                else
                {
                    mainInventoryItems[i, 0].drawUnselectedItem(spritebatch, closedInventoryElementArray[i].getElementVect);
                }
            }

            spritebatch.End();
        }

        /// <summary>
        /// Draws the grid for selling without Begin or End, so it must be called inside an open
        /// batch. Unlike drawMainInventory, it draws borders on all five rows.
        /// </summary>
        public void drawSellInventory(SpriteBatch spritebatch)
        {
            for (int i = 0; i < mainArrayHeight; i++)
            {
                spritebatch.Draw(mainInventoryBorder, mainInventoryElementArray[0, i].getElementVect, new Color(64, 64, 255));
            }

            for (int i = 0; i < mainArrayLength; i++)
            {
                for (int j = 0; j < mainArrayHeight; j++)
                {
                    if (activeSlotMainX != i || activeSlotMainY != j)
                    {
                        mainInventoryElementArray[i, j].drawUnselectedInventoryElementSolid(spritebatch);
                        mainInventoryItems[i, j].drawUnselectedItem(spritebatch);
                    }
                }
            }

            if (state == State.options)
            {
                spritebatch.Draw(optionsBorder, mainInventoryElementArray[activeSlotMainX, activeSlotMainY].getElementVect, new Color(128, 64, 64));
                // Shows 3 labels (Sell, quantity and total), or 4 when optionsSpecial is set.
                for (int i = 0; i < (optionsSpecial ? optionStrings.Length : optionStrings.Length - 1); i++)
                {
                    spritebatch.DrawString(Game1.menuFont, optionStrings[i], new Vector2(mainInventoryElementArray[activeSlotMainX, activeSlotMainY].getElementVect.X + InventoryElement.texture.Width, mainInventoryElementArray[activeSlotMainX, activeSlotMainY].getElementVect.Y + i * InventoryElement.texture.Height / 2), i == optionSelection ? Color.Yellow : Color.White);
                }
            }

            mainInventoryElementArray[activeSlotMainX, activeSlotMainY].drawSelectedInventoryElement(spritebatch, itemSelected);
            if (itemSelected)
            {
                spritebatch.Draw(selectedItem.getQuantity > 1 ? selectedItemBorderWithQuantity : selectedItemBorder, mainInventoryElementArray[activeSlotMainX, activeSlotMainY].getElementVect, new Color(128, 64, 64));
                selectedItem.drawSelectedItem(spritebatch);
            }
            else
            {
                spritebatch.Draw(mainInventoryItems[activeSlotMainX, activeSlotMainY].getQuantity > 1 ? selectedItemBorderWithQuantity : selectedItemBorder, mainInventoryElementArray[activeSlotMainX, activeSlotMainY].getElementVect, new Color(255, 64, 64));
                mainInventoryItems[activeSlotMainX, activeSlotMainY].drawSelectedItem(spritebatch);
            }
        }

        /// <summary>
        /// Expects an open batch; drawMainInventory calls it inside its own.
        /// </summary>
        public void drawMoney(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(moneyBorder, moneyBorderVect, moneyBorderColor);
            spriteBatch.DrawString(Game1.menuFont, moneyString, moneyStringVect, Color.White);
        }
        #endregion

        #region Character Creator

        public void updateCustomisation()
        {
        }

        /// <summary>
        /// Passes the clothing selection drawing to this inventory's player, without passing a
        /// SpriteBatch.
        /// </summary>
        private void drawCustomisation()
        {
            Game1.localPlayers[playerIndex].drawClothingSelection();
        }
        #endregion
    }
}
