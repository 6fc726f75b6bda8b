/*
 * Turns an integer armour reference into the drawing data for one equipment piece. A single switch
 * selects the case, and each case points the texture at the shared static sprite sheet and sets
 * the source rectangle to cut from it. Some cases also set an appendage rectangle and the point it
 * rotates about. The inherited fields written here are what other code reads afterwards, so
 * Armour.loadTextures must run before reallocateArmour, or the texture fields are set to null.
 * Apart from 5001, each block of thousands shares one cell size: 5000s are 150 by 150, 6000s are
 * 43 by 76 with a 25 by 40 appendage, 7000s are 43 by 76, and 8000s are 17 by 12 with an identical
 * appendage.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace _2D_World_Creator_Online
{
    /// <summary>
    /// Adds no fields of its own, so one instance can be pointed at a different piece by calling
    /// reallocateArmour again with another reference.
    /// </summary>
    public class GenericArmour : Armour
    {
        /// <summary>
        /// Leaves every inherited field at its default: texture is null and both rectangles are
        /// empty until reallocateArmour is called with a reference that has a case.
        /// </summary>
        public GenericArmour()
        {
        }

        /// <summary>
        /// A case writes only the fields it names. The 5000 and 7000 cases never touch
        /// appendageTexture, appendageSourceRect or appendageRotationVect, so those keep whatever
        /// an earlier 6000 or 8000 call left in them. There is no default branch, so a reference
        /// without a case changes nothing except reference and defence.
        /// </summary>
        public void reallocateArmour(int Reference)
        {
            // reference and defence are written before the switch, so they change even when no
            // case matches; every case below leaves defence at the zero set here.
            reference = Reference;
            defence = 0;

            // The sheet is laid out in one column per outfit and one row per variant. Within an
            // outfit, each piece has four consecutive references that step down the sheet: hats by
            // 150 pixels, body pieces and trousers by 100, and appendages and boots by 50.
            switch (Reference)
            {
                #region Equiptment Slot

                
                // This is the only 5000 case that is not a 150 by 150 cell; it cuts 75 by 51
                // starting at (37, 49). Setting all four fields one by one has the same result as
                // building a new Rectangle.
                case 5001:
                description = "None";
                
                // Assigning baseTexture copies a reference to the one shared sheet, so if
                // loadTextures later replaces baseTexture, pieces already allocated keep pointing
                // at the old sheet.
                texture = baseTexture;
                sourceRect.X = 37;
                sourceRect.Y = 49;
                sourceRect.Width = 75;
                sourceRect.Height = 51;
                break;
                
                
                
                // Column X = 0 holds the plain pieces of the 6000, 7000 and 8000 groups; the
                // outfits after it move right in steps of 50 (50, 100, 150, 200), while their hats
                // move in steps of 150 (150, 300, 450, 600).
                case 6001:
                description = "None";
                
                texture = baseTexture;

                // In every 6000 case the appendage is cut from the same sheet as the body, from a
                // 25 by 40 cell in the rows that start at Y = 1000, below the body rows.
                appendageTexture = baseTexture;
                appendageSourceRect = new Rectangle(0, 1000, 25, 40);
                // The rotation point is the appendage's top centre: 25 * 0.5f gives (12.5, 0), and
                // the float multiply keeps the half pixel.
                appendageRotationVect = new Vector2(appendageSourceRect.Width * 0.5f, 0);

                sourceRect.X = 0;
                // Body cells are 43 by 76, and 6001 is the top cell of the X = 0 body column.
                sourceRect.Y = 600;
                sourceRect.Width = 43;
                sourceRect.Height = 76;
                break;
                
                
                
                case 7001:
                description = "None";
                
                texture = baseTexture;

                // Trousers use the same 43 by 76 size as body pieces, but from the rows starting
                // at Y = 1200 rather than 600.
                sourceRect = new Rectangle(0, 1200, 43, 76);
                break;
                
                

                case 8000:
                description = "None";

                
                texture = baseTexture;

                // In every 8000 case the main and appendage rectangles are identical, so both
                // draws read the same 17 by 12 cell.
                sourceRect = new Rectangle(0, 1600, 17, 12);

                appendageTexture = baseTexture;

                appendageSourceRect = new Rectangle(0, 1600, 17, 12);

                // The division is done in integers before the Vector2 is built, so 17 / 2
                // truncates to 8 and 12 / 2 gives 6, making (8, 6) rather than the exact centre
                // (8.5, 6).
                appendageRotationVect = new Vector2(appendageSourceRect.Width / 2, appendageSourceRect.Height / 2);

                break;
                

                #endregion

                #region Prospector Outfit

                // Prospector hats use the second 150-wide column (X = 150), and their Y grows by
                // 150 per reference: Y = (reference - 5004) * 150, giving 0, 150, 300 and 450 for
                // 5004 to 5007.
                case 5004:
                    description = "Prospector Hat";
                    
                    texture = baseTexture;
                    sourceRect.X = 150;
                    sourceRect.Y = 0;
                    sourceRect.Width = 150;
                    sourceRect.Height = 150;
                    break;

                // All four variants of a piece share one description, so only reference and the
                // rectangles tell them apart.
                case 5005:
                    description = "Prospector Hat";
                    
                    texture = baseTexture;
                    sourceRect.X = 150;
                    sourceRect.Y = 150;
                    sourceRect.Width = 150;
                    sourceRect.Height = 150;
                    break;

                case 5006:
                    description = "Prospector Hat";
                    
                    texture = baseTexture;
                    sourceRect.X = 150;
                    sourceRect.Y = 300;
                    sourceRect.Width = 150;
                    sourceRect.Height = 150;
                    break;

                // 5007 is the lowest hat row, and its bottom edge at 450 + 150 = 600 is exactly
                // where the body rows begin.
                case 5007:
                    description = "Prospector Hat";
                    
                    texture = baseTexture;
                    sourceRect.X = 150;
                    sourceRect.Y = 450;
                    sourceRect.Width = 150;
                    sourceRect.Height = 150;
                    break;



                // Prospector body pieces use X = 50. The body Y steps by 100 per reference (600 to
                // 900), while the appendage Y steps by 50 (1000 to 1150), so the two regions
                // advance at different rates.
                case 6003:
                    description = "Prospector Shirt";
                    
                    texture = baseTexture;

                    appendageTexture = baseTexture;
                    appendageSourceRect = new Rectangle(50, 1000, 25, 40);
                    appendageRotationVect = new Vector2(appendageSourceRect.Width * 0.5f, 0);

                    sourceRect.X = 50;
                    sourceRect.Y = 600;
                    sourceRect.Width = 43;
                    sourceRect.Height = 76;
                    break;

                // Worked example for 6004: the body is at (50, 700) and the appendage at (50,
                // 1050), one step down from 6003 in each region.
                case 6004:
                    description = "Prospector Shirt";
                    
                    texture = baseTexture;

                    appendageTexture = baseTexture;
                    appendageSourceRect = new Rectangle(50, 1050, 25, 40);
                    appendageRotationVect = new Vector2(appendageSourceRect.Width * 0.5f, 0);

                    sourceRect.X = 50;
                    sourceRect.Y = 700;
                    sourceRect.Width = 43;
                    sourceRect.Height = 76;
                    break;

                case 6005:
                    description = "Prospector Shirt";
                    
                    texture = baseTexture;

                    appendageTexture = baseTexture;
                    appendageSourceRect = new Rectangle(50, 1100, 25, 40);
                    appendageRotationVect = new Vector2(appendageSourceRect.Width * 0.5f, 0);

                    sourceRect.X = 50;
                    sourceRect.Y = 800;
                    sourceRect.Width = 43;
                    sourceRect.Height = 76;
                    break;

                // 6006 is the last prospector body row, ending at 900 + 76 = 976, just above the
                // appendage rows that start at 1000.
                case 6006:
                    description = "Prospector Shirt";
                    
                    texture = baseTexture;

                    appendageTexture = baseTexture;
                    appendageSourceRect = new Rectangle(50, 1150, 25, 40);
                    appendageRotationVect = new Vector2(appendageSourceRect.Width * 0.5f, 0);

                    sourceRect.X = 50;
                    sourceRect.Y = 900;
                    sourceRect.Width = 43;
                    sourceRect.Height = 76;
                    break;



                // Prospector trousers use Y = 1200 + (reference - 7003) * 100; for example, 7005
                // gives 1200 + 2 * 100 = 1400.
                case 7003:
                    description = "Prospector Jeans";
                    
                    texture = baseTexture;

                    sourceRect = new Rectangle(50, 1200, 43, 76);
                    break;

                case 7004:
                    description = "Prospector Jeans";
                    
                    texture = baseTexture;

                    sourceRect = new Rectangle(50, 1300, 43, 76);
                    break;

                case 7005:
                    description = "Prospector Jeans";
                    
                    texture = baseTexture;

                    sourceRect = new Rectangle(50, 1400, 43, 76);
                    break;

                // 7006's cell ends at 1500 + 76 = 1576, below which the boot rows begin at 1600.
                case 7006:
                    description = "Prospector Jeans";
                    
                    texture = baseTexture;

                    sourceRect = new Rectangle(50, 1500, 43, 76);
                    break;



                // Prospector boots use X = 50 and Y = 1600 + (reference - 8001) * 50, covering
                // 1600 to 1750 across 8001 to 8004.
                case 8001:
                    description = "Prospector Boots";
                    
                    texture = baseTexture;

                    sourceRect = new Rectangle(50, 1600, 17, 12);

                    appendageTexture = baseTexture;

                    appendageSourceRect = new Rectangle(50, 1600, 17, 12);

                    // Same truncated centre as the plain boot, (8, 6), since every boot cell is 17
                    // by 12.
                    appendageRotationVect = new Vector2(appendageSourceRect.Width / 2, appendageSourceRect.Height / 2);
                    break;


                
                case 8002:
                    description = "Prospector Boots";
                    
                    texture = baseTexture;

                    sourceRect = new Rectangle(50, 1650, 17, 12);

                    appendageTexture = baseTexture;

                    appendageSourceRect = new Rectangle(50, 1650, 17, 12);

                    appendageRotationVect = new Vector2(appendageSourceRect.Width / 2, appendageSourceRect.Height / 2);
                    break;

                case 8003:
                    description = "Prospector Boots";
                    
                    texture = baseTexture;

                    sourceRect = new Rectangle(50, 1700, 17, 12);

                    appendageTexture = baseTexture;

                    appendageSourceRect = new Rectangle(50, 1700, 17, 12);

                    appendageRotationVect = new Vector2(appendageSourceRect.Width / 2, appendageSourceRect.Height / 2);
                    break;
                

                case 8004:
                    description = "Prospector Boots";
                    
                    texture = baseTexture;

                    sourceRect = new Rectangle(50, 1750, 17, 12);

                    appendageTexture = baseTexture;

                    appendageSourceRect = new Rectangle(50, 1750, 17, 12);

                    appendageRotationVect = new Vector2(appendageSourceRect.Width / 2, appendageSourceRect.Height / 2);
                    break;

                #endregion

                #region Knight Outfit

                // Knight pieces repeat the prospector layout one column further right: hats at X =
                // 300, and body pieces, trousers and boots at X = 100.
                case 5008:
                    description = "Knight's Helmet";
                    
                    texture = baseTexture;
                    sourceRect.X = 300;
                    sourceRect.Y = 0;
                    sourceRect.Width = 150;
                    sourceRect.Height = 150;
                    break;

                case 5009:
                    description = "Knight's Helmet";
                    
                    texture = baseTexture;
                    sourceRect.X = 300;
                    sourceRect.Y = 150;
                    sourceRect.Width = 150;
                    sourceRect.Height = 150;
                    break;

                case 5010:
                    description = "Knight's Helmet";
                    
                    texture = baseTexture;
                    sourceRect.X = 300;
                    sourceRect.Y = 300;
                    sourceRect.Width = 150;
                    sourceRect.Height = 150;
                    break;

                case 5011:
                    description = "Knight's Helmet";
                    
                    texture = baseTexture;
                    sourceRect.X = 300;
                    sourceRect.Y = 450;
                    sourceRect.Width = 150;
                    sourceRect.Height = 150;
                    break;



                // Only X differs from the matching prospector cases 6003 to 6006; the Y values,
                // sizes and rotation point (12.5, 0) are the same.
                case 6007:
                    description = "Knight's Breast Plate";
                    
                    texture = baseTexture;
                    
                    appendageTexture = baseTexture;
                    appendageSourceRect = new Rectangle(100, 1000, 25, 40);
                    // The rotation point is worked out from appendageSourceRect just above, so it
                    // must stay after that assignment; placed earlier, it would use the previous
                    // call's width.
                    appendageRotationVect = new Vector2(appendageSourceRect.Width * 0.5f, 0);

                    sourceRect.X = 100;
                    sourceRect.Y = 600;
                    sourceRect.Width = 43;
                    sourceRect.Height = 76;
                    break;

                case 6008:
                    description = "Knight's Breast Plate";
                    
                    texture = baseTexture;
                    
                    appendageTexture = baseTexture;
                    appendageSourceRect = new Rectangle(100, 1050, 25, 40);
                    appendageRotationVect = new Vector2(appendageSourceRect.Width * 0.5f, 0);

                    sourceRect.X = 100;
                    sourceRect.Y = 700;
                    sourceRect.Width = 43;
                    sourceRect.Height = 76;
                    break;

                case 6009:
                    description = "Knight's Breast Plate";
                    
                    texture = baseTexture;
                    
                    appendageTexture = baseTexture;
                    appendageSourceRect = new Rectangle(100, 1100, 25, 40);
                    appendageRotationVect = new Vector2(appendageSourceRect.Width * 0.5f, 0);

                    sourceRect.X = 100;
                    sourceRect.Y = 800;
                    sourceRect.Width = 43;
                    sourceRect.Height = 76;
                    break;

                // 6010 is the last knight body row: body at (100, 900) and appendage at (100,
                // 1150).
                case 6010:
                    description = "Knight's Breast Plate";
                    
                    texture = baseTexture;
                    
                    appendageTexture = baseTexture;
                    appendageSourceRect = new Rectangle(100, 1150, 25, 40);
                    appendageRotationVect = new Vector2(appendageSourceRect.Width * 0.5f, 0);

                    sourceRect.X = 100;
                    sourceRect.Y = 900;
                    sourceRect.Width = 43;
                    sourceRect.Height = 76;
                    break;



                // 7007 to 7010 are laid out exactly like the trousers rows of the other outfits:
                // 43 by 76 at Y = 1200, 1300, 1400 and 1500.
                case 7007:
                    description = "Knight's Groin Plate";
                    
                    texture = baseTexture;
                    
                    sourceRect = new Rectangle(100, 1200, 43, 76);
                    break;

                case 7008:
                    description = "Knight's Groin Plate";
                    
                    texture = baseTexture;
                    
                    sourceRect = new Rectangle(100, 1300, 43, 76);
                    break;

                case 7009:
                    description = "Knight's Groin Plate";
                    
                    texture = baseTexture;
                    
                    sourceRect = new Rectangle(100, 1400, 43, 76);
                    break;

                case 7010:
                    description = "Knight's Groin Plate";
                    
                    texture = baseTexture;
                    
                    sourceRect = new Rectangle(100, 1500, 43, 76);
                    break;



                // Knight boots use the boot rows of column X = 100; 8005 to 8008 map to Y = 1600 +
                // (reference - 8005) * 50.
                case 8005:
                    description = "Knight's Boots";
                    
                    texture = baseTexture;
                    
                    sourceRect = new Rectangle(100, 1600, 17, 12);

                    appendageTexture = baseTexture;

                    appendageSourceRect = new Rectangle(100, 1600, 17, 12);

                    appendageRotationVect = new Vector2(appendageSourceRect.Width / 2, appendageSourceRect.Height / 2);
                    break;

                case 8006:
                    description = "Knight's Boots";
                    
                    texture = baseTexture;
                    
                    sourceRect = new Rectangle(100, 1650, 17, 12);

                    appendageTexture = baseTexture;

                    appendageSourceRect = new Rectangle(100, 1650, 17, 12);

                    appendageRotationVect = new Vector2(appendageSourceRect.Width / 2, appendageSourceRect.Height / 2);
                    break;

                case 8007:
                    description = "Knight's Boots";
                    
                    texture = baseTexture;
                    
                    sourceRect = new Rectangle(100, 1700, 17, 12);

                    appendageTexture = baseTexture;

                    appendageSourceRect = new Rectangle(100, 1700, 17, 12);

                    appendageRotationVect = new Vector2(appendageSourceRect.Width / 2, appendageSourceRect.Height / 2);
                    break;

                // 8008 ends at 1750 + 12 = 1762, the same bottom edge as every other outfit's last
                // boot.
                case 8008:
                    description = "Knight's Boots";
                    
                    texture = baseTexture;
                    
                    sourceRect = new Rectangle(100, 1750, 17, 12);

                    appendageTexture = baseTexture;

                    appendageSourceRect = new Rectangle(100, 1750, 17, 12);

                    appendageRotationVect = new Vector2(appendageSourceRect.Width / 2, appendageSourceRect.Height / 2);
                    break;

                #endregion

                #region Contemporary Outfit

                // Contemporary hats use column X = 450, and 5012 to 5015 step down by 150 from Y =
                // 0.
                case 5012:
                    description = "Contemporary Hat";
                    
                    texture = baseTexture;
                    sourceRect.X = 450;
                    sourceRect.Y = 0;
                    sourceRect.Width = 150;
                    sourceRect.Height = 150;
                    break;

                case 5013:
                    description = "Contemporary Hat";
                    
                    texture = baseTexture;
                    sourceRect.X = 450;
                    sourceRect.Y = 150;
                    sourceRect.Width = 150;
                    sourceRect.Height = 150;
                    break;

                case 5014:
                    description = "Contemporary Hat";
                    
                    texture = baseTexture;
                    sourceRect.X = 450;
                    sourceRect.Y = 300;
                    sourceRect.Width = 150;
                    sourceRect.Height = 150;
                    break;

                case 5015:
                    description = "Contemporary Hat";
                    
                    texture = baseTexture;
                    sourceRect.X = 450;
                    sourceRect.Y = 450;
                    sourceRect.Width = 150;
                    sourceRect.Height = 150;
                    break;



                // Contemporary body pieces and their appendages both use X = 150, matching the
                // rule that a 6000 body and its appendage always share X.
                case 6011:
                    description = "Contemporary Top";
                    
                    texture = baseTexture;
                    
                    appendageTexture = baseTexture;
                    appendageSourceRect = new Rectangle(150, 1000, 25, 40);
                    appendageRotationVect = new Vector2(appendageSourceRect.Width * 0.5f, 0);

                    sourceRect.X = 150;
                    sourceRect.Y = 600;
                    sourceRect.Width = 43;
                    sourceRect.Height = 76;
                    break;

                case 6012:
                    description = "Contemporary Top";
                    
                    texture = baseTexture;
                    
                    appendageTexture = baseTexture;
                    appendageSourceRect = new Rectangle(150, 1050, 25, 40);
                    appendageRotationVect = new Vector2(appendageSourceRect.Width * 0.5f, 0);

                    sourceRect.X = 150;
                    sourceRect.Y = 700;
                    sourceRect.Width = 43;
                    sourceRect.Height = 76;
                    break;

                case 6013:
                    description = "Contemporary Top";
                    
                    texture = baseTexture;
                    
                    appendageTexture = baseTexture;
                    appendageSourceRect = new Rectangle(150, 1100, 25, 40);
                    appendageRotationVect = new Vector2(appendageSourceRect.Width * 0.5f, 0);

                    sourceRect.X = 150;
                    sourceRect.Y = 800;
                    sourceRect.Width = 43;
                    sourceRect.Height = 76;
                    break;

                // 6014: the body is at (150, 900) and the appendage at (150, 1150); the appendage
                // rectangle is replaced whole on each call.
                case 6014:
                    description = "Contemporary Top";
                    
                    texture = baseTexture;
                    
                    appendageTexture = baseTexture;
                    appendageSourceRect = new Rectangle(150, 1150, 25, 40);
                    appendageRotationVect = new Vector2(appendageSourceRect.Width * 0.5f, 0);

                    sourceRect.X = 150;
                    sourceRect.Y = 900;
                    sourceRect.Width = 43;
                    sourceRect.Height = 76;
                    break;



                // Contemporary trousers follow the same 100-pixel row step at X = 150, so 7012
                // reads Y = 1300.
                case 7011:
                    description = "Contemporary Trousers";
                    
                    texture = baseTexture;
                    
                    sourceRect = new Rectangle(150, 1200, 43, 76);
                    break;

                case 7012:
                    description = "Contemporary Trousers";
                    
                    texture = baseTexture;
                    
                    sourceRect = new Rectangle(150, 1300, 43, 76);
                    break;

                case 7013:
                    description = "Contemporary Trousers";
                    
                    texture = baseTexture;
                    
                    sourceRect = new Rectangle(150, 1400, 43, 76);
                    break;

                case 7014:
                    description = "Contemporary Trousers";
                    
                    texture = baseTexture;
                    
                    sourceRect = new Rectangle(150, 1500, 43, 76);
                    break;



                // Contemporary boots use column X = 150 with the shared 50-pixel row step; the
                // appendage rectangle is built from the same numbers rather than copied from
                // sourceRect.
                case 8009:
                    description = "Contemporary Boots";
                    
                    texture = baseTexture;
                    
                    sourceRect = new Rectangle(150, 1600, 17, 12);

                    appendageTexture = baseTexture;

                    appendageSourceRect = new Rectangle(150, 1600, 17, 12);

                    appendageRotationVect = new Vector2(appendageSourceRect.Width / 2, appendageSourceRect.Height / 2);
                    break;

                case 8010:
                    description = "Contemporary Boots";
                    
                    texture = baseTexture;
                    
                    sourceRect = new Rectangle(150, 1650, 17, 12);

                    appendageTexture = baseTexture;

                    appendageSourceRect = new Rectangle(150, 1650, 17, 12);

                    appendageRotationVect = new Vector2(appendageSourceRect.Width / 2, appendageSourceRect.Height / 2);
                    break;

                case 8011:
                    description = "Contemporary Boots";
                    
                    texture = baseTexture;
                    
                    sourceRect = new Rectangle(150, 1700, 17, 12);

                    appendageTexture = baseTexture;

                    appendageSourceRect = new Rectangle(150, 1700, 17, 12);

                    appendageRotationVect = new Vector2(appendageSourceRect.Width / 2, appendageSourceRect.Height / 2);
                    break;

                case 8012:
                    description = "Contemporary Boots";
                    
                    texture = baseTexture;
                    
                    sourceRect = new Rectangle(150, 1750, 17, 12);

                    appendageTexture = baseTexture;

                    appendageSourceRect = new Rectangle(150, 1750, 17, 12);

                    appendageRotationVect = new Vector2(appendageSourceRect.Width / 2, appendageSourceRect.Height / 2);
                    break;

                #endregion

                #region Futuristic Outfit

                // Futuristic hats use the last hat column, X = 600; with 150-wide cells its right
                // edge at 750 is the widest point any case reads.
                case 5016:
                    description = "Futuristic Helmet";
                    
                    texture = baseTexture;
                    sourceRect.X = 600;
                    sourceRect.Y = 0;
                    sourceRect.Width = 150;
                    sourceRect.Height = 150;
                    break;

                case 5017:
                    description = "Futuristic Helmet";
                    
                    texture = baseTexture;
                    sourceRect.X = 600;
                    sourceRect.Y = 150;
                    sourceRect.Width = 150;
                    sourceRect.Height = 150;
                    break;

                case 5018:
                    description = "Futuristic Helmet";
                    
                    texture = baseTexture;
                    sourceRect.X = 600;
                    sourceRect.Y = 300;
                    sourceRect.Width = 150;
                    sourceRect.Height = 150;
                    break;

                // 5019 is the bottom-right hat cell, covering 600 to 750 across and 450 to 600
                // down.
                case 5019:
                    description = "Futuristic Helmet";
                    
                    texture = baseTexture;
                    sourceRect.X = 600;
                    sourceRect.Y = 450;
                    sourceRect.Width = 150;
                    sourceRect.Height = 150;
                    break;



                // Futuristic body pieces use X = 200, the rightmost body column, ending at 200 +
                // 43 = 243.
                case 6015:
                    description = "Futuristic Top";
                    
                    texture = baseTexture;
                    
                    appendageTexture = baseTexture;
                    appendageSourceRect = new Rectangle(200, 1000, 25, 40);
                    appendageRotationVect = new Vector2(appendageSourceRect.Width * 0.5f, 0);

                    sourceRect.X = 200;
                    sourceRect.Y = 600;
                    sourceRect.Width = 43;
                    sourceRect.Height = 76;
                    break;

                case 6016:
                    description = "Futuristic Top";
                    
                    texture = baseTexture;
                    
                    appendageTexture = baseTexture;
                    appendageSourceRect = new Rectangle(200, 1050, 25, 40);
                    appendageRotationVect = new Vector2(appendageSourceRect.Width * 0.5f, 0);

                    sourceRect.X = 200;
                    sourceRect.Y = 700;
                    sourceRect.Width = 43;
                    sourceRect.Height = 76;
                    break;

                case 6017:
                    description = "Futuristic Top";
                    
                    texture = baseTexture;
                    
                    appendageTexture = baseTexture;
                    appendageSourceRect = new Rectangle(200, 1100, 25, 40);
                    appendageRotationVect = new Vector2(appendageSourceRect.Width * 0.5f, 0);

                    sourceRect.X = 200;
                    sourceRect.Y = 800;
                    sourceRect.Width = 43;
                    sourceRect.Height = 76;
                    break;

                // 6018 pairs the body at (200, 900) with the appendage at (200, 1150), the last
                // row of each region.
                case 6018:
                    description = "Futuristic Top";
                    
                    texture = baseTexture;
                    
                    appendageTexture = baseTexture;
                    appendageSourceRect = new Rectangle(200, 1150, 25, 40);
                    appendageRotationVect = new Vector2(appendageSourceRect.Width * 0.5f, 0);

                    sourceRect.X = 200;
                    sourceRect.Y = 900;
                    sourceRect.Width = 43;
                    sourceRect.Height = 76;
                    break;



                // Futuristic trousers, 7015 to 7018, take Y = 1200 + (reference - 7015) * 100 at X
                // = 200.
                case 7015:
                    description = "Futuristic Trousers";
                    
                    texture = baseTexture;
                    
                    sourceRect = new Rectangle(200, 1200, 43, 76);
                    break;

                case 7016:
                    description = "Futuristic Trousers";
                    
                    texture = baseTexture;
                    
                    sourceRect = new Rectangle(200, 1300, 43, 76);
                    break;

                case 7017:
                    description = "Futuristic Trousers";
                    
                    texture = baseTexture;
                    
                    sourceRect = new Rectangle(200, 1400, 43, 76);
                    break;

                case 7018:
                    description = "Futuristic Trousers";
                    
                    texture = baseTexture;
                    
                    sourceRect = new Rectangle(200, 1500, 43, 76);
                    break;



                // Futuristic boots use X = 200 and the same four boot rows from 1600 to 1750 as
                // every other outfit.
                case 8013:
                    description = "Futuristic Boots";
                    
                    texture = baseTexture;
                    
                    sourceRect = new Rectangle(200, 1600, 17, 12);

                    appendageTexture = baseTexture;

                    appendageSourceRect = new Rectangle(200, 1600, 17, 12);

                    appendageRotationVect = new Vector2(appendageSourceRect.Width / 2, appendageSourceRect.Height / 2);
                    break;

                case 8014:
                    description = "Futuristic Boots";
                    
                    texture = baseTexture;
                    
                    sourceRect = new Rectangle(200, 1650, 17, 12);

                    appendageTexture = baseTexture;

                    appendageSourceRect = new Rectangle(200, 1650, 17, 12);

                    appendageRotationVect = new Vector2(appendageSourceRect.Width / 2, appendageSourceRect.Height / 2);
                    break;

                case 8015:
                    description = "Futuristic Boots";
                    
                    texture = baseTexture;
                    
                    sourceRect = new Rectangle(200, 1700, 17, 12);

                    appendageTexture = baseTexture;

                    appendageSourceRect = new Rectangle(200, 1700, 17, 12);

                    appendageRotationVect = new Vector2(appendageSourceRect.Width / 2, appendageSourceRect.Height / 2);
                    break;

                // 8016 reads the cell from (200, 1750) to (217, 1762), the lowest and rightmost
                // boot cell in this switch.
                case 8016:
                    description = "Futuristic Boots";
                    
                    texture = baseTexture;
                    
                    sourceRect = new Rectangle(200, 1750, 17, 12);

                    appendageTexture = baseTexture;

                    appendageSourceRect = new Rectangle(200, 1750, 17, 12);

                    // Same integer-truncated (8, 6) rotation point as the other boots; changing
                    // the cell to odd sizes shifts the point half a pixel toward the origin.
                    appendageRotationVect = new Vector2(appendageSourceRect.Width / 2, appendageSourceRect.Height / 2);
                    break;

                #endregion
            
            }
        }
    }
}
