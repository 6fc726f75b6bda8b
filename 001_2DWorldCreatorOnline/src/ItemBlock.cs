/*
 * Turns an integer item code stored in the world grid into a drawable, collidable and interactive
 * object. A reallocate call reads or receives the code and the grid coordinates i, j, k, l. It
 * computes the cell's pixel centre, then dispatches on code ranges to a family method that fills
 * texture, source and destination rectangles, BlockType, ConnectionType, health, sound and flags.
 * Many families read neighbouring cells to pick a frame. Interaction methods move reference
 * between paired codes, write it to layer 1 of the world with changeBlockRef and broadcast it with
 * sendBlockChange; the other fields keep their values until reallocate runs again. The shared
 * sprite sheets are static and must be loaded by loadTextures before any reallocation.
 */
#region Using Statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using TimeRulerLibrary;
#endregion

namespace _2D_World_Creator_Online
{
    /// <summary>
    /// Instances are reused: each reallocate call overwrites most fields, but any field a family
    /// branch does not set keeps the value left by the previous code. Examples are origin, timer,
    /// and selectedSourceRect for trees and plants. Nothing here is recomputed lazily; draw, damage
    /// and the interaction methods all read the fields exactly as the last reallocation left them.
    /// </summary>
    public class ItemBlock
    {
        /// <summary>
        /// Collision class each family branch assigns to type. Doors and trap doors switch between
        /// solid and passable as they toggle. Tables, ladders, transporters and many furniture
        /// pieces use platform. The explicit values fix the integer each member has when cast.
        /// </summary>
        public enum BlockType : int
        {
            passable = 0,
            platform = 1,
            solid = 2
        }

        /// <summary>
        /// Records how an item was attached when it was last reallocated. Lights and switches
        /// derive it from adjacent cells, trap doors use eitherWall, drawbridges and ladders none,
        /// and wall-hung generic items rear. The second reallocate overload overrides lights and
        /// switches with all after their neighbour test.
        /// </summary>
        public enum ConnectionType : int
        {
            floor = 0,
            eitherWall = 1,
            leftWall = 2,
            rightWall = 3,
            ceiling = 4,
            all = 5,
            none = 6,
            rear = 7,
        }

        /// <summary>
        /// Sprite sheets shared by every instance, each with a frame size computed once in
        /// loadTextures by dividing the sheet into a fixed grid. The grids are: trapDoors 3 columns
        /// by 4 rows, lights 8 by 8, switches 6 by 8, drawBridge 5 by 1, transporter 2 by 5, ladder
        /// 1 by 5, curtains 8 by 8.
        /// </summary>
        private static Texture2D trapDoors;
        private static int trapDoorFrameWidth;
        private static int trapDoorFrameHeight;

        private static Texture2D lights;
        private static int lightsFrameWidth;
        private static int lightsFrameHeight;

        private static Texture2D switches;
        private static int switchesFrameWidth;
        private static int switchesFrameHeight;

        private static Texture2D drawBridge;
        private static int drawBridgeFrameWidth;
        private static int drawBridgeFrameHeight;

        private static Texture2D transporter;
        private static int transporterFrameWidth;
        private static int transporterFrameHeight;

        private static Texture2D ladder;
        private static int ladderFrameWidth;
        private static int ladderFrameHeight;

        private static Texture2D curtains;
        private static int curtainsFrameWidth;
        private static int curtainsFrameHeight;

        /// <summary>
        /// Sheet used by trees, plants, doors, electricals, generic items and most furniture. Those
        /// branches address it with absolute pixel rectangles, many expressed in multiples of
        /// Game1.blockWidthHeight, so it has no frame-size fields.
        /// </summary>
        private static Texture2D furniture;

        /// <summary>
        /// Grey at half intensity with alpha 127. It tints the socket overlay in drawSocket and the
        /// dimmed preview in drawGuide.
        /// </summary>
        private static Color socketColor = new Color(127, 127, 127, 127);
        /// <summary>
        /// Fixed 40 by 40 pixel region of the furniture sheet that drawSocket draws over items
        /// whose electric flag is set.
        /// </summary>
        private static Rectangle socketSource = new Rectangle(1920, 80, 40, 40);

        /// <summary>
        /// Item code that drives everything else: reallocate dispatches on its range, interaction
        /// methods toggle it between paired values and write it back to the world, and damage
        /// treats 0 as empty. reallocateEmpty sets it to 0 for any code no family recognises.
        /// </summary>
        public int reference;
        /// <summary>
        /// Per-family value set during reallocation. Door, light, switch and trap-door families
        /// store a fixed code of their family, most furniture copies reference, and the reallocate
        /// entry points and electricals and generic items leave it at 0. The falling trunk sets 11.
        /// interact2 reuses it as the running frame counter for codes 427 and 428.
        /// </summary>
        public int resourceRef;
        private Texture2D texture;
        /// <summary>
        /// Pixel centre of the cell at (i, j, k, l), computed by every reallocate entry point. Each
        /// family positions rect relative to it, most often centred horizontally or left-aligned,
        /// with the bottom at blockCentre.Y + blockWidthHeight / 2.
        /// </summary>
        private Vector2 blockCentre;
        /// <summary>
        /// Rotation pivot in source-rectangle pixels. Only the falling-tree reallocations set it
        /// and only drawFallingTree reads it.
        /// </summary>
        private Vector2 origin;
        /// <summary>
        /// Destination rectangle in world pixels; every family branch sizes it to match sourceRect.
        /// It is used for screen culling, as the particle spawn point in damage, for the side test
        /// in door interaction, and for the overlap test in trap-door closing.
        /// </summary>
        private Rectangle rect;
        private Rectangle sourceRect;
        /// <summary>
        /// Alternate frame drawn instead of sourceRect while selected[index] is set. Families place
        /// it next to the normal frame (X = sourceRect.Right) or in a row below, depending on their
        /// sheet layout.
        /// </summary>
        private Rectangle selectedSourceRect;
        private SpriteEffects flip;
        private int frameWidth;
        private int frameHeight;
        /// <summary>
        /// Hit points consumed by damage. Most codes start at 1 so one positive hit reports
        /// destruction; trunk pieces and tree caps start at 10, except lone trunk pieces, which get
        /// 1.
        /// </summary>
        private int health;
        public BlockType type;
        public ConnectionType connectionType;
        public int particleRef;
        /// <summary>
        /// Sound played on each damaging hit. The family branches assign it, and reallocateEmpty
        /// leaves it alone, which is harmless because damage rejects reference 0 before touching
        /// it.
        /// </summary>
        public SoundEffectInstance noise;
        /// <summary>
        /// One highlight flag per draw index 0 to 3. draw and drawSocket read the flag for their
        /// index and clear it after drawing on screen, so a highlight must be requested again
        /// before every frame. An index outside 0 to 3 throws IndexOutOfRangeException.
        /// </summary>
        public bool[] selected = new bool[4];
        /// <summary>
        /// interactableItem and secondaryInteraction are set per family during reallocation.
        /// interact and interact2 do not read them; those methods dispatch purely on reference.
        /// </summary>
        public bool interactableItem;
        public bool secondaryInteraction;
        /// <summary>
        /// Set for doors, lights, trap doors, switches, drawbridges, transporters, ladders and
        /// curtains, and cleared for the other families. drawSocket adds the socket overlay only
        /// when it is true.
        /// </summary>
        public bool electric;
        /// <summary>
        /// True only for light codes 276, 278, 280 and 282, the states whose ceiling frame uses
        /// column 1 and whose other frames use the odd column of each pair.
        /// </summary>
        public bool illuminated;
        /// <summary>
        /// Set true by both reallocate overloads before dispatch; damage ignores every hit while it
        /// is false. reallocateFallingTree does not touch it, so a falling piece keeps whatever
        /// value the previous code left.
        /// </summary>
        private bool destructable;
        /// <summary>
        /// Milliseconds left before updateTransporter advances the animation. It starts at 0, so
        /// the very first update steps a frame at once.
        /// </summary>
        private float timer;

        /// <summary>
        /// Must run once before any reallocate, because the family branches copy these static
        /// references into texture and they are null until loaded. Frame sizes use integer
        /// division, so a sheet whose size is not a multiple of its grid loses the remainder: a
        /// 241-pixel-wide trapDoors sheet gives 80-pixel frames.
        /// </summary>
        public static void loadTextures(ContentManager Content)
        {
            trapDoors = Content.Load<Texture2D>("Blocks/trapDoors");
            trapDoorFrameWidth = trapDoors.Width / 3;
            trapDoorFrameHeight = trapDoors.Height / 4;

            lights = Content.Load<Texture2D>("Blocks/lights");
            lightsFrameWidth = lights.Width / 8;
            lightsFrameHeight = lights.Height / 8; ;

            switches = Content.Load<Texture2D>("Blocks/switches");
            switchesFrameWidth = switches.Width / 6;
            switchesFrameHeight = switches.Height / 8;

            drawBridge = Content.Load<Texture2D>("Blocks/drawBridge");
            drawBridgeFrameWidth = drawBridge.Width / 5;
            drawBridgeFrameHeight = drawBridge.Height / 1;

            transporter = Content.Load<Texture2D>("Blocks/transporter");
            transporterFrameWidth = transporter.Width / 2;
            transporterFrameHeight = transporter.Height / 5;

            ladder = Content.Load<Texture2D>("Blocks/ladder");
            ladderFrameWidth = ladder.Width / 1;
            ladderFrameHeight = ladder.Height / 5;

           curtains = Content.Load<Texture2D>("Blocks/curtains");
            curtainsFrameWidth = curtains.Width / 8;
            curtainsFrameHeight = curtains.Height / 8;

            furniture = Content.Load<Texture2D>("Blocks/furniture");
        }

        /// <summary>
        /// Returns a copy, because Rectangle is a struct, so callers can read the item's world
        /// bounds but cannot move it through this property.
        /// </summary>
        public Rectangle getRect
        {
            get { return rect; }
        }

        /// <summary>
        /// A read/write property over sourceRect, despite its name. Setting it replaces only the
        /// normal frame; selectedSourceRect and rect stay as they were, so a frame of a different
        /// size is stretched into the old destination rectangle.
        /// </summary>
        public Rectangle setSource
        {
            get
            {
                return sourceRect;
            }
            set
            {
                sourceRect = value; 
            }
        }

        /// <summary>
        /// Read/write access to the SpriteEffects used in every draw call. Both reallocate
        /// overloads reset it to None before dispatch and most families set it again, so a value
        /// written here lasts only until the next reallocation.
        /// </summary>
        public SpriteEffects setFlip
        {
            get
            {
                return flip;
            }
            set
            {
                flip = value;
            }
        }

        /// <summary>
        /// Leaves every field at its default. An instance becomes drawable only after a reallocate
        /// method fills texture, rectangles and flags for a code.
        /// </summary>
        public ItemBlock()
        {

        }

        public void update()
        {
        }

        //LOCAL 'PLAYER' METHODS

        public void interact(LocalPlayer player)
        {
            // Routes a player's primary interaction by code range. The ranges are disjoint, so the
            // order of tests only sets the search order. Codes not covered, for example 292-295,
            // 312-318 or 411-426, return with no effect. The transporter only calls
            // player.transport(). The other handlers change reference, store it at layer 1 of the
            // player's targeted cell (itemI to itemL) and broadcast it, unless a clearance or
            // overlap test stops them first.
            if (reference >= 257 && reference <= 259) { interactSet1Door(player); }
            else if (reference >= 260 && reference <= 262) { interactSet2Door(player); }
            else if (reference >= 263 && reference <= 265) { interactSet3Door(player); }
            else if (reference >= 266 && reference <= 267) { interactSet4Door(player); }
            else if (reference >= 276 && reference <= 283) { interactLight(player); }
            else if (reference >= 268 && reference <= 269) { interactSet1TrapDoor(player); }
            else if (reference >= 270 && reference <= 271) { interactSet2TrapDoor(player); }
            else if (reference >= 272 && reference <= 273) { interactSet3TrapDoor(player); }
            else if (reference >= 274 && reference <= 275) { interactSet4TrapDoor(player); }
            else if (reference >= 284 && reference <= 291) { interactSwitch(player); }
            else if (reference >= 296 && reference <= 303) { interactChair(player); }
            else if (reference >= 304 && reference <= 311) { interactBed(player); }
            else if (reference == 314) { interactTransporter(player); }
            else if (reference >= 319 && reference <= 326) { interactCooker(player); }
            else if (reference >= 327 && reference <= 334) { interactFridge(player); }
            else if (reference >= 335 && reference <= 342) { interactSink(player); }
            else if (reference >= 343 && reference <= 350) { interactCabinet(player); }
            else if (reference >= 351 && reference <= 358) { interactDraws(player); }
            else if (reference >= 359 && reference <= 366) { interactDresser(player); }
            else if (reference >= 379 && reference <= 386) { interactBookcase(player); }
            else if (reference >= 371 && reference <= 378) { interactSofa(player); }
            else if (reference >= 387 && reference <= 394) { interactBath(player); }
            else if (reference >= 395 && reference <= 402) { interactBathSink(player); }
            else if (reference >= 403 && reference <= 410) { interactToilet(player); }
            else if (reference >= 427 && reference <= 430) { interactElectricals(player); }
            else if (reference >= 457 && reference <= 458) { interactGeneric(player); }
        }

        /// <summary>
        /// Secondary action, separate from interact, for a few code ranges; codes outside them do
        /// nothing. It changes no world data and sends nothing over the network, so its effects
        /// stay on this machine.
        /// </summary>
        public void interact2(LocalPlayer player)
        {
            // Codes 296-303, 371-378 and 403-410 call player.sit(), and 304-311 call
            // player.layDown(). Each condition is an && pair joined by ||, which C# groups as
            // intended because && binds tighter.
            if (reference >= 296 && reference <= 303 ||
                reference >= 371 && reference <= 378 ||
                reference >= 403 && reference <= 410) { player.sit(); }
            else if (reference >= 304 && reference <= 311) { player.layDown(); }
            else if (reference >= 427 && reference <= 428)
            {
                //TV CODE     
                sourceRect.X = 1360 + (sourceRect.Width * resourceRef);
                // The frame shown comes from the counter before it advances, and the counter wraps
                // at 6. With source width w: counter 0 shows X = 1360 and becomes 1, counter 5
                // shows X = 1360 + 5w and returns to 0. reallocateElectricals zeroes the counter,
                // so after a reallocation the next press always shows X = 1360.
                resourceRef++;
                if (resourceRef >= 6) { resourceRef = 0; }                
                // Plays on every press for 427-428, even though only the source X changes.
                GameSoundEffects.tvStatic.Play();
            }
            else if (reference >= 429 && reference <= 430) { GameSoundEffects.tvStatic.Play(); GameMusic.changeTrack(); }
        }

        /// <summary>
        /// Draws only when rect overlaps the screen rectangle passed in; both are in world pixels.
        /// The highlight flag is cleared only inside that branch, so an off-screen item keeps a
        /// pending highlight request until it is next drawn on screen.
        /// </summary>
        public void draw(SpriteBatch spriteBatch, Rectangle screen, int index)
        {
            if (rect.Intersects(screen))
            {
                // Chooses the highlight frame for this one draw, with no rotation, origin at zero,
                // the stored flip and layer depth 0, scaling the frame into rect.
                spriteBatch.Draw(texture, rect, selected[index] ? selectedSourceRect : sourceRect, Color.White, 0, Vector2.Zero, flip, 0);
                // Clearing the flag here makes highlighting a per-frame request; whoever sets it
                // must do so again before the next draw.
                selected[index] = false;
            }
        }

        /// <summary>
        /// Same drawing and highlight rule as draw, plus a socket overlay for electric items at a
        /// rectangle chosen by the caller rather than at rect.
        /// </summary>
        public void drawSocket(SpriteBatch spriteBatch, Rectangle screen, Rectangle socketRect, int index)
        {
            if (rect.Intersects(screen))
            {
                spriteBatch.Draw(texture, rect, selected[index] ? selectedSourceRect : sourceRect, Color.White, 0, Vector2.Zero, flip, 0);
                selected[index] = false;
                // Drawn after the item in the same SpriteBatch, so it appears on top of it. It
                // uses the furniture sheet whatever texture the item itself uses.
                if (electric) { spriteBatch.Draw(furniture, socketRect, socketSource, socketColor); }
            }
        }

        /// <summary>
        /// Preview rendering: always the normal frame, never the highlight. It is tinted by
        /// socketColor so it appears dim and half transparent, and it leaves the selected flags
        /// untouched.
        /// </summary>
        public void drawGuide(SpriteBatch spriteBatch, Rectangle screen)
        {
            if (rect.Intersects(screen))
            {
                spriteBatch.Draw(texture, rect, sourceRect, socketColor, 0, Vector2.Zero, flip, 0);
            }
        }

        /// <summary>
        /// Rebuilds this instance from the code stored at layer 1 of the world at (i, j, k, l).
        /// Shared defaults are set first, then the matching family overwrites what it needs.
        /// Several families read neighbouring cells, so a change next door shows up only when this
        /// runs again for this cell.
        /// </summary>
        public void reallocate(int i, int j, int k, int l)
        {
            // The code comes from the world, not from the current reference, so a toggle written
            // with changeBlockRef is picked up here.
            reference = Game1.gameWorld.getBlockReference(i, j, k, l, 1);
            resourceRef = 0;
            // Every family sets its own connectionType, so this default survives only when the
            // code falls through to reallocateEmpty.
            connectionType = ConnectionType.floor;
            // For j = 2 and l = 3: X = 1600 + 3.5 × blockWidthHeight, the middle of the fourth
            // block column inside the third 800-pixel span. Y is built the same way from 400-pixel
            // spans of i and block rows k. Larger k therefore means lower on screen.
            blockCentre.X = 800 * j + Game1.blockWidthHeight * (l + 0.5f);
            blockCentre.Y = 400 * i + Game1.blockWidthHeight * (k + 0.5f);
            destructable = true;
            flip = SpriteEffects.None;
            // Codes 317, 318, anything below 257, 459-500 and anything above 508 reach
            // reallocateEmpty, which also sets reference to 0.
            if (reference == 501) { reallocateForestTree(i, j, k, l); }
            else if (reference == 502) { reallocateForestTreeCap(i, j, k, l); }
            else if (reference == 503) { reallocateForestTreeBranch(i, j, k, l); }
            else if (reference == 504) { reallocateWildGrass(i, j, k, l); }
            else if (reference >= 505 && reference <= 508) { reallocateFlower(); }
            else if (reference >= 257 && reference <= 259) { reallocateSet1Door(); }
            else if (reference >= 260 && reference <= 262) { reallocateSet2Door(); }
            else if (reference >= 263 && reference <= 265) { reallocateSet3Door(); }
            else if (reference >= 266 && reference <= 267) { reallocateSet4Door(); }
            else if (reference == 277 || reference == 276) { reallocateSet1Light(i, j, k, l); }
            else if (reference == 279 || reference == 278) { reallocateSet2Light(i, j, k, l); }
            else if (reference == 281 || reference == 280) { reallocateSet3Light(i, j, k, l); }
            else if (reference == 283 || reference == 282) { reallocateSet4Light(i, j, k, l); }
            else if (reference >= 268 && reference <= 269) { reallocateSet1TrapDoor(); }
            else if (reference >= 270 && reference <= 271) { reallocateSet2TrapDoor(); }
            else if (reference >= 272 && reference <= 273) { reallocateSet3TrapDoor(); }
            else if (reference >= 274 && reference <= 275) { reallocateSet4TrapDoor(); }
            else if (reference == 284 || reference == 285) { reallocateSet1Switch(i, j, k, l); }
            else if (reference == 286 || reference == 287) { reallocateSet2Switch(i, j, k, l); }
            else if (reference == 288 || reference == 289) { reallocateSet3Switch(i, j, k, l); }
            else if (reference == 290 || reference == 291) { reallocateSet4Switch(i, j, k, l); }            
            else if (reference >= 292 && reference <= 295) { reallocateTable(i, j, k, l); }
            else if (reference >= 296 && reference <= 303) { reallocateChair(i, j, k, l); }
            else if (reference >= 304 && reference <= 311) { reallocateBed(i, j, k, l); }
            else if (reference == 312 || reference == 313) { reallocateDrawBridge(i, j, k, l); }
            else if (reference == 314) { reallocateTransporter(i, j, k, l); }
            else if (reference == 315 || reference == 316) { reallocateLadder(i, j, k, l); }
            else if (reference >= 411 && reference <= 426) { reallocateCurtains(i, j, k, l); }
            else if (reference >= 319 && reference <= 326) { reallocateCooker(i, j, k, l); }
            else if (reference >= 327 && reference <= 334) { reallocateFridge(i, j, k, l); }
            else if (reference >= 335 && reference <= 342) { reallocateSink(i, j, k, l); }
            else if (reference >= 343 && reference <= 350) { reallocateCabinet(i, j, k, l); }
            else if (reference >= 351 && reference <= 358) { reallocateDraws(i, j, k, l); }
            else if (reference >= 359 && reference <= 366) { reallocateDresser(i, j, k, l); }
            else if (reference >= 367 && reference <= 370) { reallocateCoffeeTable(i, j, k, l); }
            else if (reference >= 379 && reference <= 386) { reallocateBookcase(i, j, k, l); }
            else if (reference >= 371 && reference <= 378) { reallocateSofa(i, j, k, l); }
            else if (reference >= 387 && reference <= 394) { reallocateBath(i, j, k, l); }
            else if (reference >= 395 && reference <= 402) { reallocateBathSink(i, j, k, l); }            
            else if (reference >= 403 && reference <= 410) { reallocateToilet(i, j, k, l); }
            else if (reference >= 427 && reference <= 430) { reallocateElectricals(); }
            else if (reference >= 431 && reference <= 458) { genericReallocation(); }
            else { reallocateEmpty(); }
        }

        /// <summary>
        /// Variant for a caller that supplies the code instead of reading it from the world. The
        /// neighbour lookups inside the family methods still read the world. So trunk frames,
        /// drawbridges, ladders, curtains and light or switch attachment still depend on what
        /// surrounds (i, j, k, l).
        /// </summary>
        public void reallocate(int Reference, int i, int j, int k, int l)
        {
            reference = Reference;
            resourceRef = 0;
            blockCentre.X = 800 * j + Game1.blockWidthHeight * (l + 0.5f);
            blockCentre.Y = 400 * i + Game1.blockWidthHeight * (k + 0.5f);
            // Differs from the other overload: the default connection is all, and the light and
            // switch branches below force all after their neighbour-based choice. Those items
            // therefore report all whatever they attached to.
            connectionType = ConnectionType.all;
            destructable = true;
            flip = SpriteEffects.None;
            // Same disjoint ranges and fallback as the other overload.
            if (reference == 501) { reallocateForestTree(i, j, k, l); }
            else if (reference == 502) { reallocateForestTreeCap(i, j, k, l); }
            else if (reference == 503) { reallocateForestTreeBranch(i, j, k, l); }
            else if (reference == 504) { reallocateWildGrass(i, j, k, l); }
            else if (reference >= 505 && reference <= 508) { reallocateFlower(); }
            else if (reference >= 257 && reference <= 259) { reallocateSet1Door(); }
            else if (reference >= 260 && reference <= 262) { reallocateSet2Door(); }
            else if (reference >= 263 && reference <= 265) { reallocateSet3Door(); }
            else if (reference >= 266 && reference <= 267) { reallocateSet4Door(); }
            else if (reference == 277 || reference == 276) { reallocateSet1Light(i, j, k, l); connectionType = ConnectionType.all; }
            else if (reference == 279 || reference == 278) { reallocateSet2Light(i, j, k, l); connectionType = ConnectionType.all; }
            else if (reference == 281 || reference == 280) { reallocateSet3Light(i, j, k, l); connectionType = ConnectionType.all; }
            else if (reference == 283 || reference == 282) { reallocateSet4Light(i, j, k, l); connectionType = ConnectionType.all; }
            else if (reference >= 268 && reference <= 269) { reallocateSet1TrapDoor(); }
            else if (reference >= 270 && reference <= 271) { reallocateSet2TrapDoor(); }
            else if (reference >= 272 && reference <= 273) { reallocateSet3TrapDoor(); }
            else if (reference >= 274 && reference <= 275) { reallocateSet4TrapDoor(); }
            else if (reference == 284 || reference == 285) { reallocateSet1Switch(i, j, k, l); connectionType = ConnectionType.all; }
            else if (reference == 286 || reference == 287) { reallocateSet2Switch(i, j, k, l); connectionType = ConnectionType.all; }
            else if (reference == 288 || reference == 289) { reallocateSet3Switch(i, j, k, l); connectionType = ConnectionType.all; }
            else if (reference == 290 || reference == 291) { reallocateSet4Switch(i, j, k, l); connectionType = ConnectionType.all; }            
            else if (reference >= 292 && reference <= 295) { reallocateTable(i, j, k, l); }
            else if (reference >= 296 && reference <= 303) { reallocateChair(i, j, k, l); }
            else if (reference >= 304 && reference <= 311) { reallocateBed(i, j, k, l); }
            else if (reference == 312 || reference == 313) { reallocateDrawBridge(i, j, k, l); }
            else if (reference == 314) { reallocateTransporter(i, j, k, l); }
            else if (reference == 315 || reference == 316) { reallocateLadder(i, j, k, l); }
            else if (reference >= 411 && reference <= 426) { reallocateCurtains(i, j, k, l); }
            else if (reference >= 319 && reference <= 326) { reallocateCooker(i, j, k, l); }
            else if (reference >= 327 && reference <= 334) { reallocateFridge(i, j, k, l); }
            else if (reference >= 335 && reference <= 342) { reallocateSink(i, j, k, l); }
            else if (reference >= 343 && reference <= 350) { reallocateCabinet(i, j, k, l); }
            else if (reference >= 351 && reference <= 358) { reallocateDraws(i, j, k, l); }
            else if (reference >= 359 && reference <= 366) { reallocateDresser(i, j, k, l); }
            else if (reference >= 367 && reference <= 370) { reallocateCoffeeTable(i, j, k, l); }
            else if (reference >= 379 && reference <= 386) { reallocateBookcase(i, j, k, l); }
            else if (reference >= 371 && reference <= 378) { reallocateSofa(i, j, k, l); }
            else if (reference >= 387 && reference <= 394) { reallocateBath(i, j, k, l); }
            else if (reference >= 395 && reference <= 402) { reallocateBathSink(i, j, k, l); }
            else if (reference >= 403 && reference <= 410) { reallocateToilet(i, j, k, l); }
            else if (reference >= 427 && reference <= 430) { reallocateElectricals(); }
            else if (reference >= 431 && reference <= 458) { genericReallocation(); }
            else { reallocateEmpty(); }
        }

        //DAMAGE RELATED

        public bool damage(int damage)
        {
            // Hits are ignored on empty items (reference 0, which reallocateEmpty guarantees for
            // unknown codes), on non-destructable items, and for zero or negative damage. In all
            // those cases nothing plays, no particles spawn and false is returned.
            if (reference > 0 && destructable)
            {
                // A zero-damage hit is a no-op rather than a tick of sound and particles.
                if (damage > 0)
                {
                    // noise was set by the family branch, so the sound matches the material: tree,
                    // plants, metal, glass, stone or earth.
                    noise.Play();
                    // Five particles of kind particleRef spawn from the centre of rect.
                    // Random.Next excludes its upper bound, so the X velocity is -5 to 5 and the Y
                    // velocity -3 to -1, which always has a negative Y component.
                    for (int i = 0; i < 5; i++)
                    {
                        Game1.particleList.addParticle(particleRef,
                            new Vector2(Game1.random.Next(-5, 6), Game1.random.Next(-3, 0)), 0.5f,
                            new Vector2(rect.Center.X, rect.Center.Y));
                    }
                    // Example: a trunk piece at 10 health hit for 3 drops to 7 and returns false;
                    // the fourth such hit brings it to -2 and returns true. health is never
                    // restored here, so later hits keep returning true.
                    health -= (damage);
                    // Reports destruction only; this method neither clears reference nor changes
                    // the world.
                    if (health <= 0) { return true; }
                }
            }
            // Reached by ignored hits and by hits that leave health above 0.
            return false;
        }

        //REALLOCATION METHODS

        private void reallocateEmpty()
        {
            // Fallback for codes no family handles. Zeroing reference makes damage skip the item,
            // and the flags make it passable and non-interactive. texture, rect, sourceRect and
            // noise keep their previous values.
            reference = 0;
            type = BlockType.passable;
            interactableItem = false;
            secondaryInteraction = false;
        }

        /// <summary>
        /// Swaps the current trunk frame for the one at source X 1121 and removes any flip. Row,
        /// size, rect, reference and health stay unchanged, so only the picture changes.
        /// </summary>
        public void choppedTreeTop()
        {
            flip = SpriteEffects.None;
            sourceRect.X = 1121;
        }

        /// <summary>
        /// Picks a trunk frame from the vertical run of identical codes: N is the cell above (k -
        /// 1) and S the cell below (k + 1). Frames share one row at y 641, 2 × blockWidthHeight
        /// apart from x 321. Column x therefore has source X = 321 + 2 × blockWidthHeight × x, with
        /// frames 2 pixels narrower and shorter than two blocks.
        /// </summary>
        private void reallocateForestTree(int i, int j, int k, int l)
        {
            interactableItem = false;
            secondaryInteraction = false;
            electric = false;
            illuminated = false;
            type = BlockType.passable;
            connectionType = ConnectionType.floor;
            texture = furniture;
            frameWidth = Game1.blockWidthHeight * 2 - 2;
            frameHeight = Game1.blockWidthHeight * 2 - 2;
            health = 10;
            particleRef = 15;
            noise = GameSoundEffects.tree;

            int N = Game1.gameWorld.getBlockReference(i, j, k - 1, l, 1);
            int S = Game1.gameWorld.getBlockReference(i, j, k + 1, l, 1);
            int W = Game1.gameWorld.getBlockReference(i, j, k, l - 1, 1);
            int E = Game1.gameWorld.getBlockReference(i, j, k, l + 1, 1);
            // Lone piece with no matching code above or below: column 0, killed by one hit, and it
            // sounds like plants instead of wood.
            if (N != reference && S != reference)
            {
                flip = SpriteEffects.None;
                sourceRect = new Rectangle(321, 641, frameWidth, frameHeight);
                health = 1;
                noise = GameSoundEffects.plants;
            }
            else
            {
                // Matching code above: this piece is the base or the middle of a run.
                if (N == reference)
                {
                    // Run continues above but not below, so this is the base piece. Random.Next(1,
                    // 3) yields column 1 or 2, never flipped.
                    if (S != reference)
                    {
                        flip = SpriteEffects.None;
                        int x = Game1.random.Next(1, 3);
                        sourceRect = new Rectangle(321 + (Game1.blockWidthHeight * 2) * x, 641, frameWidth, frameHeight);
                    }
                    else
                    {
                        // Middle of a run: a random column 3 to 7 and a random flip among none,
                        // horizontal and vertical, so stacked pieces vary.
                        int x = Game1.random.Next(3, 8);
                        sourceRect = new Rectangle(321 + (Game1.blockWidthHeight * 2) * x, 641, frameWidth, frameHeight);
                        int y = Game1.random.Next(0, 3);
                        flip = y == 0 ? SpriteEffects.None : y == 1 ? SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically;
                    }
                }
                else
                {
                    // Top of a run (matching code below only). Under a cap code 502 it takes
                    // column 3 half the time and otherwise 4 to 7, with any of the three flips.
                    if (N == 502)
                    {
                        int x = Game1.random.Next(0, 2) == 0 ? 3 : Game1.random.Next(4, 8);
                        sourceRect = new Rectangle(321 + (Game1.blockWidthHeight * 2) * x, 641, frameWidth, frameHeight);
                        int y = Game1.random.Next(0, 3);
                        flip = y == 0 ? SpriteEffects.None : y == 1 ? SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically;
                    }
                    else
                    {
                        // Top without a cap: columns 8 or 9 and only a horizontal flip. For x = 8
                        // the source X is 321 + 16 × blockWidthHeight.
                        int x = Game1.random.Next(8, 10);
                        sourceRect = new Rectangle(321 + (Game1.blockWidthHeight * 2) * x, 641, frameWidth, frameHeight);
                        int y = Game1.random.Next(0, 2);
                        flip = y == 0 ? SpriteEffects.None : SpriteEffects.FlipHorizontally;
                    }
                }
            }
            // Centres rect on the cell both ways, so the slightly-under-two-block frame overhangs
            // the cell by about half a block on each side.
            rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
            rect.Y = (int)(blockCentre.Y - sourceRect.Height / 2);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Cap frame five blocks wide and one pixel short of five tall, picked at random from four
        /// columns on row y 961. It is never flipped.
        /// </summary>
        private void reallocateForestTreeCap(int i, int j, int k, int l)
        {
            interactableItem = false;
            secondaryInteraction = false;
            electric = false;
            illuminated = false;
            type = BlockType.passable;
            connectionType = ConnectionType.floor;
            texture = furniture;
            frameWidth = Game1.blockWidthHeight * 5;
            frameHeight = Game1.blockWidthHeight * 5 - 1;
            health = 10;
            flip = SpriteEffects.None;
            particleRef = 15;
            noise = GameSoundEffects.plants;
            
            // Random.Next(0, 4) gives columns 0 to 3, so X is 0, 5, 10 or 15 times
            // blockWidthHeight.
            sourceRect = new Rectangle(frameWidth * Game1.random.Next(0, 4), 961, frameWidth, frameHeight);

            rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
            // The bottom of the cap sits on this cell's bottom edge, so the sprite extends about
            // four blocks up over the cells above while staying horizontally centred.
            rect.Y = (int)(blockCentre.Y + (Game1.blockWidthHeight / 2) - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Branch sprite: one of seven 100 by 99 pixel frames from x 800 on row y 281, picked at
        /// random each reallocation. It dies in one hit and sounds like plants.
        /// </summary>
        private void reallocateForestTreeBranch(int i, int j, int k, int l)
        {
            interactableItem = false;
            secondaryInteraction = false;
            electric = false;
            illuminated = false;
            type = BlockType.passable;
            connectionType = ConnectionType.floor;
            texture = furniture;
            frameWidth = 100;
            frameHeight = 99;
            health = 1;
            particleRef = 15;
            noise = GameSoundEffects.plants;

            // Despite its name, N reads the right-hand neighbour (l + 1), not the cell above.
            int N = Game1.gameWorld.getBlockReference(i, j, k, l + 1, 1);
            sourceRect = new Rectangle(800 + frameWidth * Game1.random.Next(0, 7), 281, frameWidth, frameHeight);
            // Next to a trunk (501) on the right: rect's right edge is 2 pixels past this cell's
            // right edge, so the unflipped sprite extends left, away from the trunk.
            if (N == 501)
            {
                rect.X = (int)(blockCentre.X + (Game1.blockWidthHeight / 2) - sourceRect.Width) + 2;
                flip = SpriteEffects.None;
            }
            else
            {
                // Otherwise the left edge sits 2 pixels before this cell's left edge and the frame
                // is mirrored, so it extends right.
                rect.X = (int)(blockCentre.X - (Game1.blockWidthHeight / 2) - 2);
                flip = SpriteEffects.FlipHorizontally;
            }
            rect.Y = (int)(blockCentre.Y + (Game1.blockWidthHeight / 2) - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Fixed frame two blocks square at (48, 3) in block units of the furniture sheet. It is
        /// centred on the cell, so it overhangs half a block on every side; one hit destroys it.
        /// </summary>
        private void reallocateWildGrass(int i, int j, int k, int l)
        {
            interactableItem = false;
            secondaryInteraction = false;
            electric = false;
            illuminated = false;
            type = BlockType.passable;
            connectionType = ConnectionType.floor;
            texture = furniture;
            health = 1;
            particleRef = 2;
            noise = GameSoundEffects.plants;

            flip = SpriteEffects.None;

            // Source coordinates scale with blockWidthHeight, so the sheet's layout must follow
            // the same block size.
            sourceRect = new Rectangle(Game1.blockWidthHeight * 48, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);

            rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
            rect.Y = (int)(blockCentre.Y - sourceRect.Height / 2);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Each of the four codes maps to one frame one block wide and two tall. A fresh random
        /// horizontal flip is drawn on every reallocation, so the same flower may mirror
        /// differently after a neighbour changes.
        /// </summary>
        private void reallocateFlower()
        {
            interactableItem = false;
            secondaryInteraction = false;
            electric = false;
            illuminated = false;
            type = BlockType.passable;
            connectionType = ConnectionType.floor;
            texture = furniture;
            health = 1;
            particleRef = 2;
            noise = GameSoundEffects.plants;

            // Random.Next(0, 2) returns 0 or 1, giving an even chance of each orientation.
            flip = Game1.random.Next(0, 2) == 0 ? SpriteEffects.None : SpriteEffects.FlipHorizontally;
            switch (reference)
            {
                case 505: sourceRect = new Rectangle(1880, 680, Game1.blockWidthHeight, Game1.blockWidthHeight * 2); break;
                case 506: sourceRect = new Rectangle(1840, 680, Game1.blockWidthHeight, Game1.blockWidthHeight * 2); break;
                case 507: sourceRect = new Rectangle(1920, 560, Game1.blockWidthHeight, Game1.blockWidthHeight * 2); break;
                case 508: sourceRect = new Rectangle(1960, 560, Game1.blockWidthHeight, Game1.blockWidthHeight * 2); break;
            }
            

            rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
            // Bottom-aligned to the cell, so the second block of height extends into the cell
            // above.
            rect.Y = (int)(blockCentre.Y + (Game1.blockWidthHeight / 2) - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Tests the space a door would take when swinging to the left, using the player's targeted
        /// cell (itemI to itemL) as the door's position. Returns false at the first blocked cell.
        /// </summary>
        private bool checkDoorOpenLeft(LocalPlayer player)
        {
            // Layer-0 codes in rows k - 2 to k and columns l - 2 to l - 1 must all be 10 or below.
            for (int k = player.itemK - 2; k <= player.itemK; k++)
            {
                for (int l = player.itemL - 2; l < player.itemL; l++)
                {
                    if (Game1.gameWorld.getBlockReference(player.itemI, player.itemJ, k, l, 0) > 10) { return false; }
                }
            }
            // Layer-1 codes in the door's own row k, columns l - 3 to l - 1, must all be 0.
            for (int l = player.itemL - 3; l < player.itemL; l++)
            {
                if (Game1.gameWorld.getBlockReference(player.itemI, player.itemJ, player.itemK, l, 1) != 0) { return false; }
            }
            return true;
        }

        /// <summary>
        /// Mirror test for the right side, with the same return rule as the left test.
        /// </summary>
        private bool checkDoorOpenRight(LocalPlayer player)
        {
            for (int k = player.itemK - 2; k <= player.itemK; k++)
            {
                // The inner loop runs from l + 1 to below l + 2, so only column l + 1 is checked
                // on layer 0, across rows k - 2 to k.
                for (int l = player.itemL + 1; l < player.itemL + 2; l++)
                {
                    if (Game1.gameWorld.getBlockReference(player.itemI, player.itemJ, k, l, 0) > 10) { return false; }
                }
            }
            // Layer-1 codes in row k, columns l + 1 and l + 2, must be 0.
            for (int l = player.itemL + 1; l < player.itemL + 3; l++)
            {
                if (Game1.gameWorld.getBlockReference(player.itemI, player.itemJ, player.itemK, l, 1) != 0) { return false; }
            }
            return true;
        }

        /// <summary>
        /// First swinging-door family. 257 is a solid closed frame 30 pixels wide, centred on the
        /// cell. 258 and 259 are passable open frames two blocks wide that share one source and
        /// differ by flip and anchor. Each highlight sits 120 pixels lower on the sheet, at y 840
        /// instead of 720.
        /// </summary>
        private void reallocateSet1Door()
        {
            // Family base code; the same pattern gives 260 and 263 for the next two families.
            resourceRef = 257;
            electric = true;
            interactableItem = true;
            secondaryInteraction = false;
            illuminated = false;
            connectionType = ConnectionType.floor;
            texture = furniture;
            health = 1;
            particleRef = 4;
            noise = GameSoundEffects.tree;

            switch (reference)
            {
                case 257:
                    type = BlockType.solid;
                    flip = SpriteEffects.None;
                    sourceRect = new Rectangle(0, 720, 30, Game1.blockWidthHeight * 3);
                    selectedSourceRect = new Rectangle(0, 840, 30, Game1.blockWidthHeight * 3);
                    rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
                    break;
                case 258:
                    type = BlockType.passable;
                    flip = SpriteEffects.None;
                    sourceRect = new Rectangle(30, 720, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    selectedSourceRect = new Rectangle(30, 840, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    // 258 ends at the cell centre, so the open door extends to the left of its
                    // hinge.
                    rect.X = (int)(blockCentre.X - sourceRect.Width );
                    break;
                case 259:
                    type = BlockType.passable;
                    flip = SpriteEffects.FlipHorizontally;
                    sourceRect = new Rectangle(30, 720, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    selectedSourceRect = new Rectangle(30, 840, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    // 259 is the mirrored frame starting at the cell centre, extending right.
                    rect.X = (int)(blockCentre.X);
                    break;
            }
            // All states are three blocks tall and bottom-aligned, so a door in row k covers rows
            // k - 2 to k, the same rows the clearance checks inspect.
            rect.Y = (int)(blockCentre.Y + (Game1.blockWidthHeight / 2) - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Closed door (257): opens away from the player when it can; any open state closes to 257
        /// with no check.
        /// </summary>
        private void interactSet1Door(LocalPlayer player)
        {
            if (reference == 257)
            {
                // A player whose centre is left of the door's centre tries the right swing (259)
                // first and the left (258) as fallback. A player on the right or exactly level
                // tries left first.
                if (player.boundingRect.Center.X < rect.Center.X)
                {
                    // When neither side is clear, the return skips the sound, the world write and
                    // the broadcast, so a blocked door stays closed everywhere.
                    if (checkDoorOpenRight(player)) { reference = 259; GameSoundEffects.doorOpen.Play();}
                    else if (checkDoorOpenLeft(player)) { reference = 258; GameSoundEffects.doorOpen.Play(); }
                    else { return; }
                }
                else
                {
                    if (checkDoorOpenLeft(player)) { reference = 258; GameSoundEffects.doorOpen.Play(); }
                    else if (checkDoorOpenRight(player)) { reference = 259; GameSoundEffects.doorOpen.Play(); }
                    else { return; }
                }
            }
            else { reference = 257; GameSoundEffects.doorClose.Play(); }
            // Only reference and the world entry change here; sourceRect, rect and type keep
            // describing the old state until reallocate runs for this item again.
            Game1.gameWorld.changeBlockRef(player.itemI, player.itemJ, player.itemK, player.itemL, 1, reference);
            // Coordinates are narrowed to bytes for the packet; C# keeps the low eight bits, so
            // 256 would arrive as 0.
            sendBlockChange((byte)player.itemI, (byte)player.itemJ, (byte)player.itemK, (byte)player.itemL);
        }

        /// <summary>
        /// Same three-state layout as the first family at other sheet positions: closed 30 pixels
        /// wide at x 110, open frames 88 pixels wide at x 140.
        /// </summary>
        private void reallocateSet2Door()
        {
            resourceRef = 260;
            electric = true;
            interactableItem = true;
            secondaryInteraction = false;
            illuminated = false;
            connectionType = ConnectionType.floor;
            texture = furniture;
            health = 1;
            particleRef = 15;
            noise = GameSoundEffects.tree;

            switch (reference)
            {
                case 260:
                    type = BlockType.solid;
                    flip = SpriteEffects.None;
                    sourceRect = new Rectangle(110, 720, 30, Game1.blockWidthHeight * 3);
                    selectedSourceRect = new Rectangle(110, 840, 30, Game1.blockWidthHeight * 3);
                    rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
                    break;
                case 261:
                    type = BlockType.passable;
                    flip = SpriteEffects.None;
                    sourceRect = new Rectangle(140, 720, 88, Game1.blockWidthHeight * 3);
                    selectedSourceRect = new Rectangle(140, 840, 88, Game1.blockWidthHeight * 3);
                    // The open frame overlaps the centre by 8 pixels: 261 spans from centre - 80
                    // to centre + 8.
                    rect.X = (int)(blockCentre.X - sourceRect.Width + 8);
                    break;
                case 262:
                    type = BlockType.passable;
                    flip = SpriteEffects.FlipHorizontally;
                    sourceRect = new Rectangle(140, 720, 88, Game1.blockWidthHeight * 3);
                    selectedSourceRect = new Rectangle(140, 840, 88, Game1.blockWidthHeight * 3);
                    // The mirrored 262 spans from centre - 8 to centre + 80.
                    rect.X = (int)(blockCentre.X - 8);
                    break;
            }
            rect.Y = (int)(blockCentre.Y + (Game1.blockWidthHeight / 2) - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Same decision flow as the first door family, with 260 closed, 261 open left and 262 open
        /// right.
        /// </summary>
        private void interactSet2Door(LocalPlayer player)
        {
            if (reference == 260)
            {
                if (player.boundingRect.Center.X < rect.Center.X)
                {
                    if (checkDoorOpenRight(player)) { reference = 262; GameSoundEffects.doorOpen.Play(); }
                    else if (checkDoorOpenLeft(player)) { reference = 261; GameSoundEffects.doorOpen.Play(); }
                    else { return;}
                }
                else
                {
                    if (checkDoorOpenLeft(player)) { reference = 261; GameSoundEffects.doorOpen.Play(); }
                    else if (checkDoorOpenRight(player)) { reference = 262; GameSoundEffects.doorOpen.Play(); }
                    else { return; }
                }
            }
            else { reference = 260; GameSoundEffects.doorClose.Play(); }
            Game1.gameWorld.changeBlockRef(player.itemI, player.itemJ, player.itemK, player.itemL, 1, reference);
            sendBlockChange((byte)player.itemI, (byte)player.itemJ, (byte)player.itemK, (byte)player.itemL);
        }

        /// <summary>
        /// Third swinging family: closed frame 34 pixels wide at x 228, open frames 2 ×
        /// blockWidthHeight - 1 wide from x 261, anchored like the first family.
        /// </summary>
        private void reallocateSet3Door()
        {
            resourceRef = 263;
            electric = true;
            interactableItem = true;
            secondaryInteraction = false;
            illuminated = false;
            connectionType = ConnectionType.floor;
            texture = furniture;
            health = 1;
            particleRef = 15;
            noise = GameSoundEffects.tree;

            switch (reference)
            {
                case 263:
                    type = BlockType.solid;
                    flip = SpriteEffects.None;
                    sourceRect = new Rectangle(228, 720, 34, Game1.blockWidthHeight * 3);
                    selectedSourceRect = new Rectangle(228, 840, 34, Game1.blockWidthHeight * 3);
                    rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
                    break;
                case 264:
                    type = BlockType.passable;
                    flip = SpriteEffects.None;
                    // 264 ends exactly at the cell centre; 265 below is its mirror starting there.
                    sourceRect = new Rectangle(261, 720, Game1.blockWidthHeight * 2 - 1, Game1.blockWidthHeight * 3);
                    selectedSourceRect = new Rectangle(261, 840, Game1.blockWidthHeight * 2 - 1, Game1.blockWidthHeight * 3);
                    rect.X = (int)(blockCentre.X - sourceRect.Width);
                    break;
                case 265:
                    type = BlockType.passable;
                    flip = SpriteEffects.FlipHorizontally;
                    sourceRect = new Rectangle(261, 720, Game1.blockWidthHeight * 2 - 1, Game1.blockWidthHeight * 3);
                    selectedSourceRect = new Rectangle(261, 840, Game1.blockWidthHeight * 2 - 1, Game1.blockWidthHeight * 3);
                    rect.X = (int)(blockCentre.X);
                    break;
            }
            rect.Y = (int)(blockCentre.Y + (Game1.blockWidthHeight / 2) - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Same decision flow as the other swinging doors, with 263 closed, 264 open left and 265
        /// open right.
        /// </summary>
        private void interactSet3Door(LocalPlayer player)
        {
            if (reference == 263)
            {
                if (player.boundingRect.Center.X < rect.Center.X)
                {
                    if (checkDoorOpenRight(player)) { reference = 265; GameSoundEffects.doorOpen.Play(); }
                    else if (checkDoorOpenLeft(player)) { reference = 264; GameSoundEffects.doorOpen.Play();}
                    else { return; }
                }
                else
                {
                    if (checkDoorOpenLeft(player)) { reference = 264; GameSoundEffects.doorOpen.Play();}
                    else if (checkDoorOpenRight(player)) { reference = 265; GameSoundEffects.doorOpen.Play(); }
                    else { return; }
                }
            }
            else { reference = 263; GameSoundEffects.doorClose.Play();}
            Game1.gameWorld.changeBlockRef(player.itemI, player.itemJ, player.itemK, player.itemL, 1, reference);
            sendBlockChange((byte)player.itemI, (byte)player.itemJ, (byte)player.itemK, (byte)player.itemL);
        }

        /// <summary>
        /// Two-state door that does not swing. 266 (solid) and 267 (passable) are both one block
        /// wide and three tall and centred; they use metal sound and particles.
        /// </summary>
        private void reallocateSet4Door()
        {
            resourceRef = 266;
            electric = true;
            interactableItem = true;
            secondaryInteraction = false;
            illuminated = false;
            connectionType = ConnectionType.floor;
            texture = furniture;
            health = 1;
            particleRef = 7;
            noise = GameSoundEffects.metal;

            switch (reference)
            {
                case 266:
                    type = BlockType.solid;
                    flip = SpriteEffects.None;
                    // The two frames sit in adjacent columns, 8 and 9 blocks plus 20 pixels across
                    // the sheet.
                    sourceRect = new Rectangle(Game1.blockWidthHeight * 8 + 20, 720, Game1.blockWidthHeight, Game1.blockWidthHeight * 3);
                    selectedSourceRect = new Rectangle(Game1.blockWidthHeight * 8 + 20, 840, Game1.blockWidthHeight, Game1.blockWidthHeight * 3);
                    rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
                    break;
                case 267:
                    type = BlockType.passable;
                    flip = SpriteEffects.None;
                    sourceRect = new Rectangle(Game1.blockWidthHeight * 9 + 20, 720, Game1.blockWidthHeight, Game1.blockWidthHeight * 3);
                    selectedSourceRect = new Rectangle(Game1.blockWidthHeight * 9 + 20, 840, Game1.blockWidthHeight, Game1.blockWidthHeight * 3);
                    rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
                    break;
            }
            rect.Y = (int)(blockCentre.Y + (Game1.blockWidthHeight / 2) - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        private void interactSet4Door(LocalPlayer player)
        {
            // No clearance test and no dependence on the player's side, since the open frame
            // occupies only its own cell; any code other than 266 closes to 266.
            if (reference == 266) { reference = 267; GameSoundEffects.set4DoorOpen.Play();        }
            else { reference = 266; GameSoundEffects.set4DoorClose.Play();}
            Game1.gameWorld.changeBlockRef(player.itemI, player.itemJ, player.itemK, player.itemL, 1, reference);
            sendBlockChange((byte)player.itemI, (byte)player.itemJ, (byte)player.itemK, (byte)player.itemL);
        }

        /// <summary>
        /// First light family, on rows 0 (normal) and 1 (highlight) of the lights sheet. Attachment
        /// is decided from the front collision type of the four neighbours. The tests run in order:
        /// ceiling (above), left wall, right wall, floor (below, type 2 or 5), then rear. Columns
        /// pair up per attachment as ceiling 0/1, wall 2/3, floor 4/5, rear 6/7, and 276 uses the
        /// odd column.
        /// </summary>
        private void reallocateSet1Light(int i, int j, int k, int l)
        {
            resourceRef = 277;
            interactableItem = true;
            secondaryInteraction = false;
            electric = true;
            // Only 276 counts as illuminated; interactLight toggles 276 and 277.
            illuminated = (reference == 276);
            type = BlockType.passable;
            texture = lights;  
            frameWidth = lightsFrameWidth;
            frameHeight = lightsFrameHeight;
            health = 1;
            particleRef = 4;
            noise = GameSoundEffects.tree;

            // Neighbour types are read from the live world even when the second reallocate
            // overload supplied the code.
            int N = Game1.gameWorld.getFrontBlockCollisionType(i, j, k - 1, l);
            int S = Game1.gameWorld.getFrontBlockCollisionType(i, j, k + 1, l);
            int W = Game1.gameWorld.getFrontBlockCollisionType(i, j, k, l - 1);
            int E = Game1.gameWorld.getFrontBlockCollisionType(i, j, k, l + 1);

            // Starts at row 0, column 0, which is also the final frame for 277 on a ceiling.
            sourceRect = new Rectangle(0, 0, frameWidth, frameHeight);
            // A ceiling mount wins over every other side; its rect top is the cell's top edge, so
            // the fitting hangs down.
            if (N == 2)
            {
                flip = SpriteEffects.None;
                if (reference == 276) { sourceRect.X = frameWidth; }
                connectionType = ConnectionType.ceiling;
                rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
                rect.Y = (int)(blockCentre.Y - Game1.blockWidthHeight / 2);
            } 
            else if (W == 2)
            {
                flip = SpriteEffects.None;
                // A wall mount on the left; its bottom sits on the cell's bottom edge.
                sourceRect.X = frameWidth * (reference == 277 ? 2 : 3);
                connectionType = ConnectionType.leftWall;
                rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
                rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            }
            else if (E == 2)
            {
                // A right-wall mount reuses the left-wall frame mirrored and aligns to the cell's
                // right edge.
                flip = SpriteEffects.FlipHorizontally;
                sourceRect.X = frameWidth * (reference == 277 ? 2 : 3);
                connectionType = ConnectionType.rightWall;
                rect.X = (int)(blockCentre.X + Game1.blockWidthHeight / 2 - sourceRect.Width);
                rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            }
            else if (S == 2 || S == 5)
            {
                // Floor mount when the cell below has type 2 or 5, bottom-aligned and centred.
                flip = SpriteEffects.None;
                sourceRect.X = frameWidth * (reference == 277 ? 4 : 5);
                connectionType = ConnectionType.floor;
                rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
                rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            }
            else
            {
                // No supporting neighbour: drawn centred on the cell against the background.
                flip = SpriteEffects.None;
                sourceRect.X = frameWidth * (reference == 277 ? 6 : 7);
                connectionType = ConnectionType.rear;
                rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
                rect.Y = (int)(blockCentre.Y - sourceRect.Height /2);
            }
            // The highlight keeps the chosen column one row down, so it matches whichever
            // attachment was picked.
            selectedSourceRect = sourceRect;
            selectedSourceRect.Y = frameHeight;
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Second light family: codes 278 (illuminated, odd columns) and 279, rows 2 and 3, metal
        /// particles and sound. Same attachment order as the first.
        /// </summary>
        private void reallocateSet2Light(int i, int j, int k, int l)
        {
            resourceRef = 279;
            interactableItem = true;
            secondaryInteraction = false;
            electric = true;
            illuminated = (reference == 278);
            type = BlockType.passable;
            texture = lights;    
            frameWidth = lightsFrameWidth;
            frameHeight = lightsFrameHeight;    
            health = 1;
            particleRef = 8;
            noise = GameSoundEffects.metal;
        
            int N = Game1.gameWorld.getFrontBlockCollisionType(i, j, k - 1, l);
            int S = Game1.gameWorld.getFrontBlockCollisionType(i, j, k + 1, l);
            int W = Game1.gameWorld.getFrontBlockCollisionType(i, j, k, l - 1);
            int E = Game1.gameWorld.getFrontBlockCollisionType(i, j, k, l + 1);

            // Normal frames start two frame heights down; the highlight row is set to three below.
            sourceRect = new Rectangle(0, frameHeight * 2, frameWidth, frameHeight);
            if (N == 2)
            {
                flip = SpriteEffects.None;
                if (reference == 278) { sourceRect.X = frameWidth; }
                connectionType = ConnectionType.ceiling;
                rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
                rect.Y = (int)(blockCentre.Y - Game1.blockWidthHeight / 2);
            } 
            else if (W == 2)
            {
                flip = SpriteEffects.None;
                sourceRect.X = frameWidth * (reference == 279 ? 2 : 3);
                connectionType = ConnectionType.leftWall;
                rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
                rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            }
            else if (E == 2)
            {
                flip = SpriteEffects.FlipHorizontally;
                sourceRect.X = frameWidth * (reference == 279 ? 2 : 3);
                connectionType = ConnectionType.rightWall;
                rect.X = (int)(blockCentre.X + Game1.blockWidthHeight / 2 - sourceRect.Width);
                rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            }
            else if (S == 2 || S == 5)
            {
                flip = SpriteEffects.None;
                sourceRect.X = frameWidth * (reference == 279 ? 4 : 5);
                connectionType = ConnectionType.floor;
                rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
                rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            }
            else
            {
                flip = SpriteEffects.None;
                sourceRect.X = frameWidth * (reference == 279 ? 6 : 7);
                connectionType = ConnectionType.rear;
                rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
                rect.Y = (int)(blockCentre.Y - sourceRect.Height / 2);
            }
            selectedSourceRect = sourceRect;
            selectedSourceRect.Y = frameHeight * 3;
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Third light family: codes 280 (illuminated) and 281, rows 4 and 5, glass sound. Same
        /// attachment order and column pairs.
        /// </summary>
        private void reallocateSet3Light(int i, int j, int k, int l)
        {
            resourceRef = 281;
            interactableItem = true;
            secondaryInteraction = false;
            electric = true;
            illuminated = (reference == 280);
            type = BlockType.passable;
            texture = lights;
            frameWidth = lightsFrameWidth;
            frameHeight = lightsFrameHeight;
            health = 1;
            particleRef = 9;
            noise = GameSoundEffects.glass;

            int N = Game1.gameWorld.getFrontBlockCollisionType(i, j, k - 1, l);
            int S = Game1.gameWorld.getFrontBlockCollisionType(i, j, k + 1, l);
            int W = Game1.gameWorld.getFrontBlockCollisionType(i, j, k, l - 1);
            int E = Game1.gameWorld.getFrontBlockCollisionType(i, j, k, l + 1);

            // Normal row 4; the highlight row is set to 5 below.
            sourceRect = new Rectangle(0, frameHeight * 4, frameWidth, frameHeight);
            if (N == 2)
            {
                flip = SpriteEffects.None;
                if (reference == 280) { sourceRect.X = frameWidth; }
                connectionType = ConnectionType.ceiling;
                rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
                rect.Y = (int)(blockCentre.Y - Game1.blockWidthHeight / 2);
            }
            else if (W == 2)
            {
                flip = SpriteEffects.None;
                sourceRect.X = frameWidth * (reference == 281 ? 2 : 3);
                connectionType = ConnectionType.leftWall;
                rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
                rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            }
            else if (E == 2)
            {
                flip = SpriteEffects.FlipHorizontally;
                sourceRect.X = frameWidth * (reference == 281 ? 2 : 3);
                connectionType = ConnectionType.rightWall;
                rect.X = (int)(blockCentre.X + Game1.blockWidthHeight / 2 - sourceRect.Width);
                rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            }
            else if (S == 2 || S == 5)
            {
                flip = SpriteEffects.None;
                sourceRect.X = frameWidth * (reference == 281 ? 4 : 5);
                connectionType = ConnectionType.floor;
                rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
                rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            }
            else
            {
                flip = SpriteEffects.None;
                sourceRect.X = frameWidth * (reference == 281 ? 6 : 7);
                connectionType = ConnectionType.rear;
                rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
                rect.Y = (int)(blockCentre.Y - sourceRect.Height / 2);
            }
            selectedSourceRect = sourceRect;
            selectedSourceRect.Y = frameHeight * 5;
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Fourth light family: codes 282 (illuminated) and 283, rows 6 and 7, glass sound.
        /// </summary>
        private void reallocateSet4Light(int i, int j, int k, int l)
        {
            resourceRef = 283;
            interactableItem = true;
            secondaryInteraction = false;
            electric = true;
            illuminated = (reference == 282);
            type = BlockType.passable;
            texture = lights;
            frameWidth = lightsFrameWidth;
            frameHeight = lightsFrameHeight;
            health = 1;
            particleRef = 7;
            noise = GameSoundEffects.glass;

            int N = Game1.gameWorld.getFrontBlockCollisionType(i, j, k - 1, l);
            int S = Game1.gameWorld.getFrontBlockCollisionType(i, j, k + 1, l);
            int W = Game1.gameWorld.getFrontBlockCollisionType(i, j, k, l - 1);
            int E = Game1.gameWorld.getFrontBlockCollisionType(i, j, k, l + 1);

            // Normal row 6; the highlight row is set to 7 below.
            sourceRect = new Rectangle(0, frameHeight * 6, frameWidth, frameHeight);
            if (N == 2)
            {
                flip = SpriteEffects.None;
                if (reference == 282) { sourceRect.X = frameWidth; }
                connectionType = ConnectionType.ceiling;
                rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
                rect.Y = (int)(blockCentre.Y - Game1.blockWidthHeight / 2);
            }
            else if (W == 2)
            {
                flip = SpriteEffects.None;
                sourceRect.X = frameWidth * (reference == 283 ? 2 : 3);
                connectionType = ConnectionType.leftWall;
                rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
                // In this family both wall mounts are centred vertically on the cell instead of
                // sitting on its bottom edge.
                rect.Y = (int)(blockCentre.Y - sourceRect.Height / 2);
            }
            else if (E == 2)
            {
                flip = SpriteEffects.FlipHorizontally;
                sourceRect.X = frameWidth * (reference == 283 ? 2 : 3);
                connectionType = ConnectionType.rightWall;
                rect.X = (int)(blockCentre.X + Game1.blockWidthHeight / 2 - sourceRect.Width);
                rect.Y = (int)(blockCentre.Y - sourceRect.Height / 2);
            }
            else if (S == 2 || S == 5)
            {
                flip = SpriteEffects.None;
                sourceRect.X = frameWidth * (reference == 283 ? 4 : 5);
                connectionType = ConnectionType.floor;
                rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
                rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            }
            else
            {
                flip = SpriteEffects.None;
                sourceRect.X = frameWidth * (reference == 283 ? 6 : 7);
                connectionType = ConnectionType.rear;
                rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
                rect.Y = (int)(blockCentre.Y - sourceRect.Height / 2);
            }
            selectedSourceRect = sourceRect;
            selectedSourceRect.Y = frameHeight * 7;
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Toggles each light between its paired codes. The first two families play set1Light and
        /// the last two switch1.
        /// </summary>
        private void interactLight(LocalPlayer player)
        {
            // Codes 276-283 all have a case, so the range test in interact always reaches a
            // toggle.
            switch (reference)
            {
                case 276: reference = 277; GameSoundEffects.set1Light.Play(); break;
                case 277: reference = 276; GameSoundEffects.set1Light.Play(); break;
                case 278: reference = 279; GameSoundEffects.set1Light.Play(); break;
                case 279: reference = 278; GameSoundEffects.set1Light.Play(); break;
                case 280: reference = 281; GameSoundEffects.switch1.Play(); break;
                case 281: reference = 280; GameSoundEffects.switch1.Play(); break;
                case 282: reference = 283; GameSoundEffects.switch1.Play(); break;
                case 283: reference = 282; GameSoundEffects.switch1.Play(); break;
            }
            // The static lighting refresh runs only when changeBlockRef returns true; the
            // broadcast below is sent either way.
            if (Game1.gameWorld.changeBlockRef(player.itemI, player.itemJ, player.itemK, player.itemL, 1, reference)) { Game1.screenRects.updateStaticLighting(); };
            sendBlockChange((byte)player.itemI, (byte)player.itemJ, (byte)player.itemK, (byte)player.itemL);
        }

        /// <summary>
        /// Trap-door family on row 0 of the trapDoors sheet. Column 0 holds the closed board in its
        /// top half and its highlight in the bottom half; column 1 holds the open frame and column
        /// 2 the open highlight.
        /// </summary>
        private void reallocateSet1TrapDoor()
        {
            resourceRef = 268;
            electric = true;
            interactableItem = true;
            secondaryInteraction = false;
            illuminated = false;
            connectionType = ConnectionType.eitherWall;
            texture = trapDoors;
            health = 1;
            particleRef = 4;
            noise = GameSoundEffects.tree;

            flip = SpriteEffects.None;
            switch (reference)
            {
                case 268:
                    type = BlockType.solid;
                    // 268: solid, half a frame tall, pinned to the cell's top-left corner.
                    sourceRect = new Rectangle(0, 0, trapDoorFrameWidth, trapDoorFrameHeight / 2);
                    selectedSourceRect = new Rectangle(0, trapDoorFrameHeight / 2, trapDoorFrameWidth, trapDoorFrameHeight / 2);
                    rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
                    rect.Y = (int)(blockCentre.Y - Game1.blockWidthHeight / 2);
                    break;
                case 269:
                    type = BlockType.passable;
                    // 269: passable full-height open frame.
                    sourceRect = new Rectangle(trapDoorFrameWidth, 0, trapDoorFrameWidth, trapDoorFrameHeight);
                    selectedSourceRect = new Rectangle(trapDoorFrameWidth * 2, 0, trapDoorFrameWidth, trapDoorFrameHeight);
                    rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
                    // The open frame's bottom sits on the cell's centre line, so it rises above
                    // the cell.
                    rect.Y = (int)(blockCentre.Y - sourceRect.Height);
                    break;
            }
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Opening needs clearance from checkTrapDoorOpenUp.
        /// </summary>
        private void interactSet1TrapDoor(LocalPlayer player)
        {
            // Only 268 is treated as closed; any other code in range takes the closing path.
            if (reference == 268)
            {
                if (checkTrapDoorOpenUp(player)) { reference = 269; GameSoundEffects.doorOpen.Play();}
            }
            else if(!player.boundingRect.Intersects(rect))
            {
                // Reached only when the player's bounding rectangle does not overlap the open
                // frame's rect. When it does overlap, the else below returns with no write, sound
                // or broadcast.
                reference = 268;
                GameSoundEffects.doorClose.Play();
            }
            else { return; }

            Game1.gameWorld.changeBlockRef(player.itemI, player.itemJ, player.itemK, player.itemL, 1, reference);
            sendBlockChange((byte)player.itemI, (byte)player.itemJ, (byte)player.itemK, (byte)player.itemL);
        }

        /// <summary>
        /// Second trap-door family, on row 1 of the sheet, with codes 270 (closed, solid) and 271
        /// (open, passable); otherwise laid out as the first family.
        /// </summary>
        private void reallocateSet2TrapDoor()
        {
            resourceRef = 268;
            electric = true;
            interactableItem = true;
            secondaryInteraction = false;
            illuminated = false;
            connectionType = ConnectionType.eitherWall;
            texture = trapDoors;
            health = 1;
            particleRef = 15;
            noise = GameSoundEffects.tree;

            flip = SpriteEffects.None;
            switch (reference)
            {
                case 270:
                    type = BlockType.solid;
                    sourceRect = new Rectangle(0, trapDoorFrameHeight, trapDoorFrameWidth, trapDoorFrameHeight / 2);
                    // 1.5 × trapDoorFrameHeight truncated to int gives the lower half of row 1,
                    // where the closed highlight lives.
                    selectedSourceRect = new Rectangle(0, (int)(trapDoorFrameHeight * 1.5f), trapDoorFrameWidth, trapDoorFrameHeight / 2);
                    rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
                    rect.Y = (int)(blockCentre.Y - Game1.blockWidthHeight / 2);
                    break;
                case 271:
                    type = BlockType.passable;
                    sourceRect = new Rectangle(trapDoorFrameWidth, trapDoorFrameHeight, trapDoorFrameWidth, trapDoorFrameHeight);
                    selectedSourceRect = new Rectangle(trapDoorFrameWidth * 2, trapDoorFrameHeight, trapDoorFrameWidth, trapDoorFrameHeight);
                    rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
                    rect.Y = (int)(blockCentre.Y - sourceRect.Height);
                    break;
            }
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Same flow as the first trap door, with 270 closed and 271 open.
        /// </summary>
        private void interactSet2TrapDoor(LocalPlayer player)
        {
            if (reference == 270)
            {
                if (checkTrapDoorOpenUp(player)) { reference = 271; GameSoundEffects.doorOpen.Play(); }
            }
            else if(!player.boundingRect.Intersects(rect))
            {
                reference = 270;
                GameSoundEffects.doorClose.Play();
            }
            else { return; }

            Game1.gameWorld.changeBlockRef(player.itemI, player.itemJ, player.itemK, player.itemL, 1, reference);
            sendBlockChange((byte)player.itemI, (byte)player.itemJ, (byte)player.itemK, (byte)player.itemL);
        }

        /// <summary>
        /// Third trap-door family, row 2 of the sheet, with codes 272 and 273.
        /// </summary>
        private void reallocateSet3TrapDoor()
        {
            resourceRef = 272;
            electric = true;
            interactableItem = true;
            secondaryInteraction = false;
            illuminated = false;
            connectionType = ConnectionType.eitherWall;
            texture = trapDoors;
            health = 1;
            particleRef = 15;
            noise = GameSoundEffects.tree;

            flip = SpriteEffects.None;
            switch (reference)
            {
                case 272:
                    type = BlockType.solid;
                    sourceRect = new Rectangle(0, trapDoorFrameHeight * 2, trapDoorFrameWidth, trapDoorFrameHeight / 2);
                    // Row 2.5, the lower half of row 2, holds the closed highlight.
                    selectedSourceRect = new Rectangle(0, (int)(trapDoorFrameHeight * 2.5f), trapDoorFrameWidth, trapDoorFrameHeight / 2);
                    rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
                    rect.Y = (int)(blockCentre.Y - Game1.blockWidthHeight / 2);
                    break;
                case 273:
                    type = BlockType.passable;
                    sourceRect = new Rectangle(trapDoorFrameWidth, trapDoorFrameHeight * 2, trapDoorFrameWidth, trapDoorFrameHeight);
                    selectedSourceRect = new Rectangle(trapDoorFrameWidth * 2, trapDoorFrameHeight * 2, trapDoorFrameWidth, trapDoorFrameHeight);
                    rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
                    rect.Y = (int)(blockCentre.Y - sourceRect.Height);
                    break;
            }
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Same flow as the first trap door, with 272 closed and 273 open.
        /// </summary>
        private void interactSet3TrapDoor(LocalPlayer player)
        {
            if (reference == 272)
            {
                if (checkTrapDoorOpenUp(player)) { reference = 273; GameSoundEffects.doorOpen.Play(); }
            }
            else if(!player.boundingRect.Intersects(rect))
            {
                reference = 272;
                GameSoundEffects.doorClose.Play();
            }
            else { return; }

            Game1.gameWorld.changeBlockRef(player.itemI, player.itemJ, player.itemK, player.itemL, 1, reference);
            sendBlockChange((byte)player.itemI, (byte)player.itemJ, (byte)player.itemK, (byte)player.itemL);
        }

        /// <summary>
        /// Fourth trap-door family, row 3, metal sound, codes 274 and 275.
        /// </summary>
        private void reallocateSet4TrapDoor()
        {
            resourceRef = 274;
            electric = true;
            interactableItem = true;
            secondaryInteraction = false;
            illuminated = false;
            connectionType = ConnectionType.eitherWall;
            texture = trapDoors;
            health = 1;
            particleRef = 7;
            noise = GameSoundEffects.metal;

            flip = SpriteEffects.None;
            switch (reference)
            {
                case 274:
                    type = BlockType.solid;
                    sourceRect = new Rectangle(0, trapDoorFrameHeight * 3, trapDoorFrameWidth, trapDoorFrameHeight / 2);
                    selectedSourceRect = new Rectangle(0, (int)(trapDoorFrameHeight * 3.5f), trapDoorFrameWidth, trapDoorFrameHeight / 2);
                    rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
                    rect.Y = (int)(blockCentre.Y - Game1.blockWidthHeight / 2);
                    break;
                case 275:
                    type = BlockType.passable;
                    sourceRect = new Rectangle(trapDoorFrameWidth, trapDoorFrameHeight * 3, trapDoorFrameWidth, trapDoorFrameHeight);
                    selectedSourceRect = new Rectangle(trapDoorFrameWidth * 2, trapDoorFrameHeight * 3, trapDoorFrameWidth, trapDoorFrameHeight);
                    rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
                    // In this family the open frame is pinned to the cell's top edge instead of
                    // ending at the centre line, so it hangs downward.
                    rect.Y = (int)(blockCentre.Y - Game1.blockWidthHeight / 2);
                    break;
            }
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Opens with no clearance check; closing still waits until the player's bounds no longer
        /// overlap rect.
        /// </summary>
        private void interactSet4TrapDoor(LocalPlayer player)
        {
            if (reference == 274)
            {
                // No clearance test here, unlike the other three families.
                reference = 275;
                GameSoundEffects.set4DoorOpen.Play();
            }
            else if(!player.boundingRect.Intersects(rect))
            {
                reference = 274;
                GameSoundEffects.set4DoorClose.Play();
            }
            else { return; }

            Game1.gameWorld.changeBlockRef(player.itemI, player.itemJ, player.itemK, player.itemL, 1, reference);
            sendBlockChange((byte)player.itemI, (byte)player.itemJ, (byte)player.itemK, (byte)player.itemL);
        }

        /// <summary>
        /// Clearance for an opening trap door: the two rows above the door (k - 2 and k - 1) in
        /// columns l and l + 1, a two-by-two area up and to the right.
        /// </summary>
        private bool checkTrapDoorOpenUp(LocalPlayer player)
        {
            // Layer-0 codes in that area must be 10 or below.
            for (int k = player.itemK - 2; k < player.itemK; k++)
            {
                for (int l = player.itemL; l < player.itemL + 2; l++)
                {
                    if (Game1.gameWorld.getBlockReference(player.itemI, player.itemJ, k, l, 0) > 10) {return false;}
                }
            }
            // Layer-1 codes in that area must all be 0; the first failure returns false.
            for (int k = player.itemK - 2; k < player.itemK; k++)
            {
                for (int l = player.itemL; l < player.itemL + 2; l++)
                {
                    if (Game1.gameWorld.getBlockReference(player.itemI, player.itemJ, k, l, 1) != 0) { return false; }
                }
            }
            return true;
        }

        /// <summary>
        /// First switch family, on rows 0 (normal) and 1 (highlight) of the six-column switches
        /// sheet. Attachment uses getBlockTypePlayerHit on layer 0, in the order left wall, right
        /// wall, floor, ceiling, rear. Columns: walls 285 → 1 and 284 → 3; floor and ceiling 284 →
        /// 2 and 285 → 0; rear 285 → 4 and 284 → 5.
        /// </summary>
        private void reallocateSet1Switch(int i, int j, int k, int l)
        {
            resourceRef = 285;
            interactableItem = true;
            secondaryInteraction = false;
            electric = true;
            illuminated = false;
            type = BlockType.passable;
            texture = switches;
            frameWidth = switchesFrameWidth;
            frameHeight = switchesFrameHeight;
            health = 1;
            particleRef = 4;
            noise = GameSoundEffects.tree;

            // These lookups use a different world query from the light families, so a cell can
            // count as support for a light and not for a switch, or the reverse.
            int N = Game1.gameWorld.getBlockTypePlayerHit(i, j, k - 1, l, 0);
            int S = Game1.gameWorld.getBlockTypePlayerHit(i, j, k + 1, l, 0);
            int W = Game1.gameWorld.getBlockTypePlayerHit(i, j, k, l - 1, 0);
            int E = Game1.gameWorld.getBlockTypePlayerHit(i, j, k, l + 1, 0);

            // Column 0 is the final frame for 285 on a floor or ceiling.
            sourceRect = new Rectangle(0, 0, frameWidth, frameHeight);
            // Unlike lights, the wall test comes before the floor and ceiling tests.
            if (W == 2)
            {
                flip = SpriteEffects.None;
                sourceRect.X = frameWidth * (reference == 285 ? 1 : 3);
                connectionType = ConnectionType.leftWall;
            }
            else if (E == 2)
            {
                flip = SpriteEffects.FlipHorizontally;
                sourceRect.X = frameWidth * (reference == 285 ? 1 : 3);
                connectionType = ConnectionType.rightWall;
            }
            else if (S == 2)
            {
                // A floor mount reuses the ceiling frame flipped vertically.
                flip = SpriteEffects.FlipVertically;
                if (reference == 284) { sourceRect.X = frameWidth * 2; }
                connectionType = ConnectionType.floor;
            }
            else if (N == 2)
            {
                flip = SpriteEffects.None;
                if (reference == 284) { sourceRect.X = frameWidth * 2; }
                connectionType = ConnectionType.ceiling;
            }
            else
            {
                // No supporting neighbour: the rear frames.
                flip = SpriteEffects.None;
                sourceRect.X = frameWidth * (reference == 285 ? 4 : 5);
                connectionType = ConnectionType.rear;
            }

            // The highlight keeps the column one row down.
            selectedSourceRect = sourceRect;
            selectedSourceRect.Y = frameHeight;
            // Every switch is centred on its cell whatever its attachment; only frame and flip
            // show the mounting.
            rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
            rect.Y = (int)(blockCentre.Y - sourceRect.Height / 2);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Second switch family: codes 286 and 287, rows 2 and 3, with the same column rules.
        /// </summary>
        private void reallocateSet2Switch(int i, int j, int k, int l)
        {
            resourceRef = 287;
            interactableItem = true;
            secondaryInteraction = false;
            electric = true;
            illuminated = false;
            type = BlockType.passable;
            texture = switches;
            frameWidth = switchesFrameWidth;
            frameHeight = switchesFrameHeight;
            health = 1;
            particleRef = 15;
            noise = GameSoundEffects.tree;

            int N = Game1.gameWorld.getBlockTypePlayerHit(i, j, k - 1, l, 0);
            int S = Game1.gameWorld.getBlockTypePlayerHit(i, j, k + 1, l, 0);
            int W = Game1.gameWorld.getBlockTypePlayerHit(i, j, k, l - 1, 0);
            int E = Game1.gameWorld.getBlockTypePlayerHit(i, j, k, l + 1, 0);

            // Normal frames start two rows down; the highlight row is set to 3 below.
            sourceRect = new Rectangle(0, frameHeight * 2, frameWidth, frameHeight);
            if (W == 2)
            {
                flip = SpriteEffects.None;
                sourceRect.X = frameWidth * (reference == 287 ? 1 : 3);
                connectionType = ConnectionType.leftWall;
            }
            else if (E == 2)
            {
                flip = SpriteEffects.FlipHorizontally;
                sourceRect.X = frameWidth * (reference == 287 ? 1 : 3);
                connectionType = ConnectionType.rightWall;
            }
            else if (S == 2)
            {
                flip = SpriteEffects.FlipVertically;
                if (reference == 286) { sourceRect.X = frameWidth * 2; }
                connectionType = ConnectionType.floor;
            }
            else if (N == 2)
            {
                flip = SpriteEffects.None;
                if (reference == 286) { sourceRect.X = frameWidth * 2; }
                connectionType = ConnectionType.ceiling;
            }
            else
            {
                flip = SpriteEffects.None;
                sourceRect.X = frameWidth * (reference == 287 ? 4 : 5);
                connectionType = ConnectionType.rear;
            }

            selectedSourceRect = sourceRect;
            selectedSourceRect.Y = frameHeight  * 3;
            rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
            rect.Y = (int)(blockCentre.Y - sourceRect.Height / 2);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Third switch family: codes 288 and 289, rows 4 and 5, metal sound.
        /// </summary>
        private void reallocateSet3Switch(int i, int j, int k, int l)
        {
            resourceRef = 289;
            interactableItem = true;
            secondaryInteraction = false;
            electric = true;
            illuminated = false;
            type = BlockType.passable;
            texture = switches;
            frameWidth = switchesFrameWidth;
            frameHeight = switchesFrameHeight;
            health = 1;
            particleRef = 7;
            noise = GameSoundEffects.metal;

            int N = Game1.gameWorld.getBlockTypePlayerHit(i, j, k - 1, l, 0);
            int S = Game1.gameWorld.getBlockTypePlayerHit(i, j, k + 1, l, 0);
            int W = Game1.gameWorld.getBlockTypePlayerHit(i, j, k, l - 1, 0);
            int E = Game1.gameWorld.getBlockTypePlayerHit(i, j, k, l + 1, 0);

            // Normal row 4; the highlight row is set to 5 below.
            sourceRect = new Rectangle(0, frameHeight * 4, frameWidth, frameHeight);
            if (W == 2)
            {
                flip = SpriteEffects.None;
                sourceRect.X = frameWidth * (reference == 289 ? 1 : 3);
                connectionType = ConnectionType.leftWall;
            }
            else if (E == 2)
            {
                flip = SpriteEffects.FlipHorizontally;
                sourceRect.X = frameWidth * (reference == 289 ? 1 : 3);
                connectionType = ConnectionType.rightWall;
            }
            else if (S == 2)
            {
                flip = SpriteEffects.FlipVertically;
                if (reference == 288) { sourceRect.X = frameWidth * 2; }
                connectionType = ConnectionType.floor;
            }
            else if (N == 2)
            {
                flip = SpriteEffects.None;
                if (reference == 288) { sourceRect.X = frameWidth * 2; }
                connectionType = ConnectionType.ceiling;
            }
            else
            {
                flip = SpriteEffects.None;
                sourceRect.X = frameWidth * (reference == 289 ? 4 : 5);
                connectionType = ConnectionType.rear;
            }

            selectedSourceRect = sourceRect;
            selectedSourceRect.Y = frameHeight * 5;
            rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
            rect.Y = (int)(blockCentre.Y - sourceRect.Height / 2);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Fourth switch family: codes 290 and 291, rows 6 and 7, metal sound.
        /// </summary>
        private void reallocateSet4Switch(int i, int j, int k, int l)
        {
            resourceRef = 291;
            interactableItem = true;
            secondaryInteraction = false;
            electric = true;
            illuminated = false;
            type = BlockType.passable;
            texture = switches;
            frameWidth = switchesFrameWidth;
            frameHeight = switchesFrameHeight;
            health = 1;
            particleRef = 7;
            noise = GameSoundEffects.metal;

            int N = Game1.gameWorld.getBlockTypePlayerHit(i, j, k - 1, l, 0);
            int S = Game1.gameWorld.getBlockTypePlayerHit(i, j, k + 1, l, 0);
            int W = Game1.gameWorld.getBlockTypePlayerHit(i, j, k, l - 1, 0);
            int E = Game1.gameWorld.getBlockTypePlayerHit(i, j, k, l + 1, 0);

            // Normal row 6; the highlight row is set to 7 below.
            sourceRect = new Rectangle(0, frameHeight * 6, frameWidth, frameHeight);
            if (W == 2)
            {
                flip = SpriteEffects.None;
                sourceRect.X = frameWidth * (reference == 291 ? 1 : 3);
                connectionType = ConnectionType.leftWall;
            }
            else if (E == 2)
            {
                flip = SpriteEffects.FlipHorizontally;
                sourceRect.X = frameWidth * (reference == 291 ? 1 : 3);
                connectionType = ConnectionType.rightWall;
            }
            else if (S == 2)
            {
                flip = SpriteEffects.FlipVertically;
                if (reference == 290) { sourceRect.X = frameWidth * 2; }
                connectionType = ConnectionType.floor;
            }
            else if (N == 2)
            {
                flip = SpriteEffects.None;
                if (reference == 290) { sourceRect.X = frameWidth * 2; }
                connectionType = ConnectionType.ceiling;
            }
            else
            {
                flip = SpriteEffects.None;
                sourceRect.X = frameWidth * (reference == 291 ? 4 : 5);
                connectionType = ConnectionType.rear;
            }

            selectedSourceRect = sourceRect;
            selectedSourceRect.Y = frameHeight * 7;
            rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
            rect.Y = (int)(blockCentre.Y - sourceRect.Height / 2);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Toggles the switch within its pair; sets 1 and 3 play switch1, set 2 switchSet2 and set
        /// 4 switchSet4.
        /// </summary>
        private void interactSwitch(LocalPlayer player)
        {
            switch (reference)
            {
                case 284: reference = 285; GameSoundEffects.switch1.Play(); break;
                case 285: reference = 284; GameSoundEffects.switch1.Play(); break;
                case 286: reference = 287; GameSoundEffects.switchSet2.Play(); break;
                case 287: reference = 286; GameSoundEffects.switchSet2.Play(); break;
                case 288: reference = 289; GameSoundEffects.switch1.Play(); break;
                case 289: reference = 288; GameSoundEffects.switch1.Play(); break;
                case 290: reference = 291; GameSoundEffects.switchSet4.Play(); break;
                case 291: reference = 290; GameSoundEffects.switchSet4.Play(); break;
            }
            // The new code is written before the layer-3 lookup, so newCurrent runs after the
            // switch's state has changed in the world.
            Game1.gameWorld.changeBlockRef(player.itemI, player.itemJ, player.itemK, player.itemL, 1, reference);
            // Reads layer 3 of the same cell as the switch.
            int wireRef = Game1.gameWorld.getBlockReference(player.itemI, player.itemJ, player.itemK, player.itemL, 3);
            // Only codes 769 and 770 start screenRects.newCurrent, which receives the cell and
            // that code.
            if (wireRef == 769 || wireRef == 770) { Game1.screenRects.newCurrent(player.itemI, player.itemJ, player.itemK, player.itemL, wireRef); }
            // The broadcast covers only the layer-1 switch change.
            sendBlockChange((byte)player.itemI, (byte)player.itemJ, (byte)player.itemK, (byte)player.itemL);
        }

        /// <summary>
        /// Four table codes, all platforms four blocks wide and 60 pixels tall. They are not
        /// interactive, and they keep the None flip that reallocate set.
        /// </summary>
        private void reallocateTable(int i, int j, int k, int l)
        {
            resourceRef = reference;
            interactableItem = false;
            secondaryInteraction = false;
            electric = false;
            illuminated = false;
            type = BlockType.platform;
            texture = furniture;
            health = 1;
            // Codes 292 and 295 differ from the middle two only in sheet position, particles and
            // sound (wood for 292-294, metal for 295).
            switch (reference)
            {
                case 292: sourceRect = new Rectangle(1840, 220, Game1.blockWidthHeight * 4, 60); 
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 293: sourceRect = new Rectangle(Game1.blockWidthHeight * 14, 580, Game1.blockWidthHeight * 4, 60);
                    particleRef = 15;
                    noise = GameSoundEffects.tree;
                    break;
                case 294: sourceRect = new Rectangle(Game1.blockWidthHeight * 18, 580, Game1.blockWidthHeight * 4, 60);
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 295: sourceRect = new Rectangle(Game1.blockWidthHeight * 22, 580, Game1.blockWidthHeight * 4, 60);
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
            }
            connectionType = ConnectionType.floor;
            selectedSourceRect = sourceRect;
            selectedSourceRect.Y = frameHeight;
            // Left edge on the cell's left edge and bottom on its bottom, so a table placed at
            // column l spans columns l to l + 3.
            rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
            rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Chair codes come in pairs that share a frame and differ only by flip: the even code is
        /// mirrored, the odd one is not. interact toggles within the pair and interact2 makes the
        /// player sit.
        /// </summary>
        private void reallocateChair(int i, int j, int k, int l)
        {
            resourceRef = reference;
            interactableItem = true;
            secondaryInteraction = true;
            electric = false;
            illuminated = false;
            type = BlockType.passable;
            texture = furniture;
            health = 1;

            // 296-297 and 300-303 are two blocks square; 298-299 are two wide and three tall.
            switch (reference)
            {
                case 296: sourceRect = new Rectangle(Game1.blockWidthHeight * 42, Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 297: sourceRect = new Rectangle(Game1.blockWidthHeight * 42, Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 298: sourceRect = new Rectangle(Game1.blockWidthHeight * 12, Game1.blockWidthHeight * 7, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 15;
                    noise = GameSoundEffects.tree;
                    break;
                case 299: sourceRect = new Rectangle(Game1.blockWidthHeight * 12, Game1.blockWidthHeight * 7, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.None;
                    particleRef = 15;
                    noise = GameSoundEffects.tree;
                    break;
                case 300: sourceRect = new Rectangle(Game1.blockWidthHeight * 46, Game1.blockWidthHeight * 10, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 301: sourceRect = new Rectangle(Game1.blockWidthHeight * 46, Game1.blockWidthHeight * 10, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 302: sourceRect = new Rectangle(Game1.blockWidthHeight * 46, Game1.blockWidthHeight * 12, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
                case 303: sourceRect = new Rectangle(Game1.blockWidthHeight * 46, Game1.blockWidthHeight * 12, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
            }
            connectionType = ConnectionType.floor;
            selectedSourceRect = sourceRect;
            // The highlight is the frame immediately to the right on the sheet, which must hold a
            // same-sized copy.
            selectedSourceRect.X = sourceRect.Right;
            // Furniture is anchored at the cell's left and bottom edges, so bigger pieces extend
            // right and upward. A two-by-three chair at (k, l) covers columns l and l + 1 and rows
            // k - 2 to k.
            rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
            rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Swaps to the other orientation of the same chair, plays moveFuniture and broadcasts. No
        /// clearance is checked, because both orientations cover the same area.
        /// </summary>
        private void interactChair(LocalPlayer player)
        {
            switch (reference)
            {
                case 296: reference = 297; break;
                case 297: reference = 296; break;
                case 298: reference = 299; break;
                case 299: reference = 298; break;
                case 300: reference = 301; break;
                case 301: reference = 300; break;
                case 302: reference = 303; break;
                case 303: reference = 302; break;
            }
            Game1.gameWorld.changeBlockRef(player.itemI, player.itemJ, player.itemK, player.itemL, 1, reference);
            GameSoundEffects.moveFuniture.Play();
            sendBlockChange((byte)player.itemI, (byte)player.itemJ, (byte)player.itemK, (byte)player.itemL);
        }

        /// <summary>
        /// Beds are five blocks wide and two tall. 304-307 are unflipped and 308-311 mirrored
        /// copies of the same four frames, so each code's partner is reference ± 4.
        /// </summary>
        private void reallocateBed(int i, int j, int k, int l)
        {
            resourceRef = reference;
            interactableItem = true;
            secondaryInteraction = false;
            electric = false;
            illuminated = false;
            type = BlockType.passable;
            texture = furniture;
            health = 1;
            // Within each half, the frames are at (26, 10), (26, 12), (36, 10) and (36, 12) in
            // block units.
            switch (reference)
            {
                case 304: sourceRect = new Rectangle(Game1.blockWidthHeight * 26, Game1.blockWidthHeight * 10, Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 305: sourceRect = new Rectangle(Game1.blockWidthHeight * 26, Game1.blockWidthHeight * 12, Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    particleRef = 15;
                    noise = GameSoundEffects.tree;
                    break;
                case 306: sourceRect = new Rectangle(Game1.blockWidthHeight * 36, Game1.blockWidthHeight * 10, Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 307: sourceRect = new Rectangle(Game1.blockWidthHeight * 36, Game1.blockWidthHeight * 12, Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
                case 308: sourceRect = new Rectangle(Game1.blockWidthHeight * 26, Game1.blockWidthHeight * 10, Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 309: sourceRect = new Rectangle(Game1.blockWidthHeight * 26, Game1.blockWidthHeight * 12, Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 15;
                    noise = GameSoundEffects.tree;
                    break;
                case 310: sourceRect = new Rectangle(Game1.blockWidthHeight * 36, Game1.blockWidthHeight * 10, Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 311: sourceRect = new Rectangle(Game1.blockWidthHeight * 36, Game1.blockWidthHeight * 12, Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
            }
            connectionType = ConnectionType.floor;
            selectedSourceRect = sourceRect;
            selectedSourceRect.X = sourceRect.Right;
            rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
            rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Swaps to the mirrored bed (reference ± 4), plays moveFuniture and broadcasts.
        /// </summary>
        private void interactBed(LocalPlayer player)
        {
            switch (reference)
            {
                case 304: reference = 308; break;
                case 308: reference = 304; break;
                case 305: reference = 309; break;
                case 309: reference = 305; break;
                case 306: reference = 310; break;
                case 310: reference = 306; break;
                case 307: reference = 311; break;
                case 311: reference = 307; break;
            }
            Game1.gameWorld.changeBlockRef(player.itemI, player.itemJ, player.itemK, player.itemL, 1, reference);
            GameSoundEffects.moveFuniture.Play();
            sendBlockChange((byte)player.itemI, (byte)player.itemJ, (byte)player.itemK, (byte)player.itemL);
        }

        /// <summary>
        /// Two states: 313 is passable and uses frame 0, while 312 is solid and picks its frame
        /// from horizontal connections.
        /// </summary>
        private void reallocateDrawBridge(int i, int j, int k, int l)
        {
            resourceRef = reference;
            interactableItem = false;
            secondaryInteraction = false;
            electric = true;
            illuminated = false;
            texture = drawBridge;
            frameWidth = drawBridgeFrameWidth;
            frameHeight = drawBridgeFrameHeight;
            health = 1;
            particleRef = 15;
            noise = GameSoundEffects.tree;
            flip = SpriteEffects.None;
            switch (reference)
            {
                // The passable state uses frame 0 regardless of its neighbours.
                case 313: sourceRect = new Rectangle(0, 0, frameWidth, frameHeight);
                    type = BlockType.passable;
                    break;

                case 312:
                    // N and S read the left (l - 1) and right (l + 1) codes, and W and E hold
                    // those cells' front collision types.
                    int N = Game1.gameWorld.getBlockReference(i, j, k, l - 1, 1);
                    int S = Game1.gameWorld.getBlockReference(i, j, k, l + 1, 1);
                    int W = Game1.gameWorld.getFrontBlockCollisionType(i, j, k, l - 1);
                    int E = Game1.gameWorld.getFrontBlockCollisionType(i, j, k, l + 1);
                    // A side is connected when it holds another 312 or has collision type 2. Both
                    // sides connected gives frame 4, left only frame 3, right only frame 2, and
                    // neither frame 1.
                    if (N == reference || W == 2)
                    {
                        if (S == reference || E == 2) { sourceRect = new Rectangle(frameWidth * 4, 0, frameWidth, frameHeight); }
                        else { sourceRect = new Rectangle(frameWidth * 3, 0, frameWidth, frameHeight); }
                    }
                    else
                    {
                        if (S == reference || E == 2) { sourceRect = new Rectangle(frameWidth * 2, 0, frameWidth, frameHeight); }
                        else { sourceRect = new Rectangle(frameWidth, 0, frameWidth, frameHeight); }
                    }
                    // Solid only in this state; reference and type change together through
                    // interactDrawBridge and the next reallocation.
                    type = BlockType.solid;
                    break;
            }


            // Not interactable through the player method; the toggle is reached through the
            // coordinate-based interact overload.
            connectionType = ConnectionType.none;
            rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
            rect.Y = (int)(blockCentre.Y + (Game1.blockWidthHeight / 2) - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Single-code platform that updateTransporter animates down the rows of its sheet. Its
        /// normal frames are in column 0 and its highlights in column 1.
        /// </summary>
        private void reallocateTransporter(int i, int j, int k, int l)
        {
            resourceRef = reference;
            interactableItem = true;
            secondaryInteraction = false;
            electric = true;
            illuminated = false;
            type = BlockType.platform;
            texture = transporter;
            frameWidth = transporterFrameWidth;
            frameHeight = transporterFrameHeight;
            health = 1;
            particleRef = 7;
            noise = GameSoundEffects.metal;
            flip = SpriteEffects.None;
            sourceRect = new Rectangle(0, 0, frameWidth, frameHeight);
            connectionType = ConnectionType.floor;
            // The highlight starts in the same row, and updateTransporter keeps the two rows in
            // step.
            selectedSourceRect = sourceRect;
            selectedSourceRect.X = frameWidth;
            rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
            rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Delegates entirely to the player: no world write, no sound here and no broadcast.
        /// </summary>
        private void interactTransporter(LocalPlayer player)
        {
            player.transport();
        }

        /// <summary>
        /// Codes 427-430 form two mirrored pairs. 427/428 is two blocks square at (30, 16) in block
        /// units, and 429/430 is two wide by one tall at (46, 16). Both pairs take a secondary
        /// interaction through interact2.
        /// </summary>
        private void reallocateElectricals()
        {
            resourceRef = reference;
            interactableItem = true;
            electric = false;
            illuminated = false;
            type = BlockType.passable;
            texture = furniture;
            health = 1;

            switch (reference)
            {
                case 427:
                    // resourceRef is set to reference above and then zeroed in every case, which
                    // starts the interact2 frame counter at 0.
                    resourceRef = 0;
                    sourceRect = new Rectangle(Game1.blockWidthHeight * 30, Game1.blockWidthHeight * 16, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 7;
                    noise = GameSoundEffects.glass;
                    secondaryInteraction = true;
                    break;
                case 428:
                    resourceRef = 0;
                    sourceRect = new Rectangle(Game1.blockWidthHeight * 30, Game1.blockWidthHeight * 16, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    particleRef = 7;
                    noise = GameSoundEffects.glass;
                    secondaryInteraction = true;
                    break;
                case 429:
                    resourceRef = 0;
                    sourceRect = new Rectangle(Game1.blockWidthHeight * 46, Game1.blockWidthHeight * 16, Game1.blockWidthHeight * 2, Game1.blockWidthHeight);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    secondaryInteraction = true;
                    break;
                case 430:
                    resourceRef = 0;
                    sourceRect = new Rectangle(Game1.blockWidthHeight * 46, Game1.blockWidthHeight * 16, Game1.blockWidthHeight * 2, Game1.blockWidthHeight);
                    flip = SpriteEffects.None;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    secondaryInteraction = true;
                    break;
            }
            connectionType = ConnectionType.floor;
            selectedSourceRect = sourceRect;
            selectedSourceRect.X = sourceRect.Right;
            rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
            rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Toggles within the mirrored pair, plays moveFuniture and broadcasts; the frame counter
        /// in resourceRef is left alone until the next reallocation.
        /// </summary>
        private void interactElectricals(LocalPlayer player)
        {
            switch (reference)
            {
                case 427: reference = 428; break;
                case 428: reference = 427; break;
                case 429: reference = 430; break;
                case 430: reference = 429; break;
            }
            Game1.gameWorld.changeBlockRef(player.itemI, player.itemJ, player.itemK, player.itemL, 1, reference);
            GameSoundEffects.moveFuniture.Play();
            sendBlockChange((byte)player.itemI, (byte)player.itemJ, (byte)player.itemK, (byte)player.itemL);
        }

        /// <summary>
        /// Codes 431-458, each with its own sheet rectangle. 431-434 are floor platforms; 435-442
        /// and 448 are passable floor items; 443-447 and 449-456 are passable rear items. 457/458
        /// form a mirrored interactive pair. resourceRef ends at 0 for all of them.
        /// </summary>
        private void genericReallocation()
        {
            resourceRef = reference;
            secondaryInteraction = false;
            electric = false;
            illuminated = false;
            type = BlockType.passable;
            texture = furniture;
            health = 1;

            // Each case sets every per-code field, because no default precedes the switch for
            // connectionType, interactableItem, flip, particleRef or noise.
            switch (reference)
            {
                case 431:
                    connectionType = ConnectionType.floor;
                    interactableItem = false;
                    resourceRef = 0;
                    sourceRect = new Rectangle(1960, 80, 40, 40);
                    flip = SpriteEffects.None;
                    particleRef = 6;
                    noise = GameSoundEffects.glass;
                    type = BlockType.platform;
                    break;
                case 432:
                    connectionType = ConnectionType.floor;
                    interactableItem = false;
                    resourceRef = 0;
                    sourceRect = new Rectangle(1680, 280, 40, 40);
                    flip = SpriteEffects.None;
                    particleRef = 6;
                    noise = GameSoundEffects.glass;
                    type = BlockType.platform;
                    break;
                case 433:
                    connectionType = ConnectionType.floor;
                    interactableItem = false;
                    resourceRef = 0;
                    sourceRect = new Rectangle(1680, 320, 40, 40);
                    flip = SpriteEffects.None;
                    particleRef = 6;
                    noise = GameSoundEffects.glass;
                    type = BlockType.platform;
                    break;
                case 434:
                    connectionType = ConnectionType.floor;
                    interactableItem = false;
                    resourceRef = 0;
                    sourceRect = new Rectangle(1680, 360, 40, 40);
                    flip = SpriteEffects.None;
                    particleRef = 6;
                    noise = GameSoundEffects.glass;
                    type = BlockType.platform;
                    break;
                case 435:
                    connectionType = ConnectionType.floor;
                    interactableItem = false;
                    resourceRef = 0;
                    sourceRect = new Rectangle(1720, 280, 40, 40);
                    flip = SpriteEffects.None;
                    particleRef = 10;
                    noise = GameSoundEffects.glass;
                    type = BlockType.passable;
                    break;
                case 436:
                    connectionType = ConnectionType.floor;
                    interactableItem = false;
                    resourceRef = 0;
                    sourceRect = new Rectangle(1720, 320, 40, 40);
                    flip = SpriteEffects.None;
                    particleRef = 10;
                    noise = GameSoundEffects.glass;
                    type = BlockType.passable;
                    break;
                case 437:
                    connectionType = ConnectionType.floor;
                    interactableItem = false;
                    resourceRef = 0;
                    sourceRect = new Rectangle(1720, 360, 40, 40);
                    flip = SpriteEffects.None;
                    particleRef = 10;
                    noise = GameSoundEffects.glass;
                    type = BlockType.passable;
                    break;
                case 438:
                    connectionType = ConnectionType.floor;
                    interactableItem = false;
                    resourceRef = 0;
                    sourceRect = new Rectangle(1760, 280, 40, 40);
                    flip = SpriteEffects.None;
                    particleRef = 10;
                    noise = GameSoundEffects.glass;
                    type = BlockType.passable;
                    break;
                case 439:
                    connectionType = ConnectionType.floor;
                    interactableItem = false;
                    resourceRef = 0;
                    sourceRect = new Rectangle(1760, 320, 40, 40);
                    flip = SpriteEffects.None;
                    particleRef = 10;
                    noise = GameSoundEffects.glass;
                    type = BlockType.passable;
                    break;
                case 440:
                    connectionType = ConnectionType.floor;
                    interactableItem = false;
                    resourceRef = 0;
                    sourceRect = new Rectangle(1760, 360, 40, 40);
                    flip = SpriteEffects.None;
                    particleRef = 5;
                    noise = GameSoundEffects.stone;
                    type = BlockType.passable;
                    break;
                case 441:
                    connectionType = ConnectionType.floor;
                    interactableItem = false;
                    resourceRef = 0;
                    sourceRect = new Rectangle(1800, 280, 40, 40);
                    flip = SpriteEffects.None;
                    particleRef = 7;
                    noise = GameSoundEffects.glass;
                    type = BlockType.passable;
                    break;
                case 442:
                    connectionType = ConnectionType.floor;
                    interactableItem = false;
                    resourceRef = 0;
                    sourceRect = new Rectangle(1800, 320, 40, 40);
                    flip = SpriteEffects.None;
                    particleRef = 8;
                    noise = GameSoundEffects.metal;
                    type = BlockType.passable;
                    break;
                case 443:
                    // 443-446 are 40 by 120 pixels; with bottom alignment they rise two cells
                    // above their own.
                    connectionType = ConnectionType.rear;
                    interactableItem = false;
                    resourceRef = 0;
                    sourceRect = new Rectangle(1840, 280, 40, 120);
                    flip = SpriteEffects.None;
                    particleRef = 11;
                    noise = GameSoundEffects.earth;
                    type = BlockType.passable;
                    break;
                case 444:
                    connectionType = ConnectionType.rear;
                    interactableItem = false;
                    resourceRef = 0;
                    sourceRect = new Rectangle(1880, 280, 40, 120);
                    flip = SpriteEffects.None;
                    particleRef = 11;
                    noise = GameSoundEffects.earth;
                    type = BlockType.passable;
                    break;
                case 445:
                    connectionType = ConnectionType.rear;
                    interactableItem = false;
                    resourceRef = 0;
                    sourceRect = new Rectangle(1920, 280, 40, 120);
                    flip = SpriteEffects.None;
                    particleRef = 11;
                    noise = GameSoundEffects.earth;
                    type = BlockType.passable;
                    break;
                case 446:
                    connectionType = ConnectionType.rear;
                    interactableItem = false;
                    resourceRef = 0;
                    sourceRect = new Rectangle(1960, 280, 40, 120);
                    flip = SpriteEffects.None;
                    particleRef = 11;
                    noise = GameSoundEffects.earth;
                    type = BlockType.passable;
                    break;
                case 447:
                    connectionType = ConnectionType.rear;
                    interactableItem = false;
                    resourceRef = 0;
                    sourceRect = new Rectangle(1800, 360, 40, 40);
                    flip = SpriteEffects.None;
                    particleRef = 8;
                    noise = GameSoundEffects.glass;
                    type = BlockType.passable;
                    break;
                case 448:
                    connectionType = ConnectionType.floor;
                    interactableItem = false;
                    resourceRef = 0;
                    sourceRect = new Rectangle(1920, 680, 40, 40);
                    flip = SpriteEffects.None;
                    particleRef = 9;
                    noise = GameSoundEffects.glass;
                    type = BlockType.passable;
                    break;
                case 449:
                    connectionType = ConnectionType.rear;
                    interactableItem = false;
                    resourceRef = 0;
                    sourceRect = new Rectangle(1960, 680, 40, 40);
                    flip = SpriteEffects.None;
                    particleRef = 9;
                    noise = GameSoundEffects.glass;
                    type = BlockType.passable;
                    break;
                case 450:
                    connectionType = ConnectionType.rear;
                    interactableItem = false;
                    resourceRef = 0;
                    sourceRect = new Rectangle(1920, 720, 40, 40);
                    flip = SpriteEffects.None;
                    particleRef = 9;
                    noise = GameSoundEffects.glass;
                    type = BlockType.passable;
                    break;
                case 451:
                    connectionType = ConnectionType.rear;
                    interactableItem = false;
                    resourceRef = 0;
                    sourceRect = new Rectangle(1960, 720, 40, 40);
                    flip = SpriteEffects.None;
                    particleRef = 9;
                    noise = GameSoundEffects.glass;
                    type = BlockType.passable;
                    break;
                case 452:
                    connectionType = ConnectionType.rear;
                    interactableItem = false;
                    resourceRef = 0;
                    sourceRect = new Rectangle(1760, 720, Game1.blockWidthHeight * 2, Game1.blockWidthHeight);
                    flip = SpriteEffects.None;
                    particleRef = 9;
                    noise = GameSoundEffects.glass;
                    type = BlockType.passable;
                    break;
                case 453:
                    connectionType = ConnectionType.rear;
                    interactableItem = false;
                    resourceRef = 0;
                    sourceRect = new Rectangle(440, 720, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    particleRef = 9;
                    noise = GameSoundEffects.glass;
                    type = BlockType.passable;
                    break;
                case 454:
                    connectionType = ConnectionType.rear;
                    interactableItem = false;
                    resourceRef = 0;
                    sourceRect = new Rectangle(640, 720, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    particleRef = 9;
                    noise = GameSoundEffects.glass;
                    type = BlockType.passable;
                    break;
                case 455:
                    connectionType = ConnectionType.rear;
                    interactableItem = false;
                    resourceRef = 0;
                    sourceRect = new Rectangle(560, 720, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    particleRef = 9;
                    noise = GameSoundEffects.glass;
                    type = BlockType.passable;
                    break;
                case 456:
                    connectionType = ConnectionType.rear;
                    interactableItem = false;
                    resourceRef = 0;
                    sourceRect = new Rectangle(760, 720, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    particleRef = 9;
                    noise = GameSoundEffects.glass;
                    type = BlockType.passable;
                    break;
                // Only 457 and 458 are interactable here; they share one frame and differ by flip.
                case 457:
                    connectionType = ConnectionType.floor;
                    interactableItem = true;
                    resourceRef = 0;
                    sourceRect = new Rectangle(1520, 280, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    type = BlockType.passable;
                    break;
                case 458:
                    connectionType = ConnectionType.floor;
                    interactableItem = true;
                    resourceRef = 0;
                    sourceRect = new Rectangle(1520, 280, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.None;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    type = BlockType.passable;
                    break;
            }
            // The highlight is always the frame directly to the right on the sheet, and placement
            // is left/bottom anchored like other furniture.
            selectedSourceRect = sourceRect;
            selectedSourceRect.X = sourceRect.Right;
            rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
            rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 -sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Toggles the mirrored pair 457/458, plays moveFuniture and broadcasts.
        /// </summary>
        private void interactGeneric(LocalPlayer player)
        {
            switch (reference)
            {
                case 457: reference = 458; break;
                case 458: reference = 457; break;
            }
            Game1.gameWorld.changeBlockRef(player.itemI, player.itemJ, player.itemK, player.itemL, 1, reference);
            GameSoundEffects.moveFuniture.Play();
            sendBlockChange((byte)player.itemI, (byte)player.itemJ, (byte)player.itemK, (byte)player.itemL);
        }

        /// <summary>
        /// Advances the animation one frame after at least 48 ms of game time. With 16 ms updates,
        /// the first call steps at once (timer starts at 0) and the timer then runs 48, 32, 16, 0,
        /// so later steps come every third call.
        /// </summary>
        public void updateTransporter(GameTime gameTime)
        {
            // Milliseconds is the millisecond component of the elapsed TimeSpan.
            timer -= gameTime.ElapsedGameTime.Milliseconds;
            if (timer <= 0)
            {
                // Reset rather than incremented, so any overshoot below 0 is discarded.
                timer = 48;
                sourceRect.Y += frameHeight;
                // Wraps when the next frame would pass the sheet's bottom. With five rows of
                // height h the sequence is 0, h, 2h, 3h, 4h, then 0 again, because a sixth frame
                // would end at 6h.
                if (sourceRect.Bottom > texture.Bounds.Bottom)
                {
                    sourceRect.Y = 0;
                }
                // Keeps the highlight in the same row as the normal frame so selection doesn't
                // jump.
                selectedSourceRect.Y = sourceRect.Y;
            }
        }

        /// <summary>
        /// 316 is passable and uses row 0. 315 is a platform whose row depends on matching codes
        /// directly above and below.
        /// </summary>
        private void reallocateLadder(int i, int j, int k, int l)
        {
            resourceRef = reference;
            interactableItem = false;
            secondaryInteraction = false;
            electric = true;
            illuminated = false;
            texture = ladder;
            frameWidth = ladderFrameWidth;
            frameHeight = ladderFrameHeight;
            health = 1;
            particleRef = 4;
            noise = GameSoundEffects.tree;
            flip = SpriteEffects.None;
            switch (reference)
            {
                case 316:
                    sourceRect = new Rectangle(0, 0, frameWidth, frameHeight);
                    type = BlockType.passable;
                    break;

                case 315:
                    int N = Game1.gameWorld.getBlockReference(i, j, k - 1, l, 1);
                    int S = Game1.gameWorld.getBlockReference(i, j, k + 1, l, 1);
                    // Matching code above and below gives row 3, above only row 4, below only row
                    // 2, and neither row 1.
                    if (N == reference)
                    {
                        if (S == reference) { sourceRect = new Rectangle(0, frameHeight*3, frameWidth, frameHeight); }
                        else { sourceRect = new Rectangle(0, frameHeight*4, frameWidth, frameHeight); }
                    }
                    else
                    {
                        if (S == reference) { sourceRect = new Rectangle(0, frameHeight*2, frameWidth, frameHeight); }
                        else { sourceRect = new Rectangle(0, frameHeight, frameWidth, frameHeight); }
                    }
                    // Solid-topped only in this state; it switches with interactLadder through the
                    // coordinate-based interact overload.
                    type = BlockType.platform;
                    break;
            }


            connectionType = ConnectionType.none;
            rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
            rect.Y = (int)(blockCentre.Y + (Game1.blockWidthHeight / 2) - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Curtain codes form two banks of eight, 411-418 and 419-426, with columns 0-3 for the
        /// first bank and 4-7 for the second. Each code's row on the sheet is its offset within its
        /// bank, so 413 and 421 both use row 2.
        /// </summary>
        private void reallocateCurtains(int i, int j, int k, int l)
        {
            resourceRef = reference;
            interactableItem = false;
            secondaryInteraction = false;
            electric = true;
            illuminated = false;
            texture = curtains;
            frameWidth = curtainsFrameWidth;
            frameHeight = curtainsFrameHeight;
            health = 1;
            particleRef = 4;
            noise = GameSoundEffects.tree;
            flip = SpriteEffects.None;
            type = BlockType.passable;
            // N and S read the left (l - 1) and right (l + 1) codes, and any code from 411 to 426
            // counts as connected, whichever bank it is in.
            int N = Game1.gameWorld.getBlockReference(i, j, k, l - 1, 1);
            int S = Game1.gameWorld.getBlockReference(i, j, k, l + 1, 1);

            // First bank: alone gives column 0, right neighbour only column 1, both neighbours
            // column 2, left neighbour only column 3.
            if (reference >= 411 && reference <= 418)
            {
                if (N >= 411 && N <= 426)
                {
                    if (S >= 411 && S <= 426) { sourceRect = new Rectangle(frameWidth * 2, 0, frameWidth, frameHeight); }
                    else { sourceRect = new Rectangle(frameWidth * 3, 0, frameWidth, frameHeight); }
                }
                else
                {
                    if (S >= 411 && S <= 426) { sourceRect = new Rectangle(frameWidth, 0, frameWidth, frameHeight); }
                    else { sourceRect = new Rectangle(0, 0, frameWidth, frameHeight); }
                }
                // Row from the bank offset: 413 → 2 × frameHeight.
                sourceRect.Y = frameHeight * (reference - 411);
            }
            else
            {
                if (N >= 411 && N <= 426)
                {
                    if (S >= 411 && S <= 426) { sourceRect = new Rectangle(frameWidth *  6, 0, frameWidth, frameHeight); }
                    else { sourceRect = new Rectangle(frameWidth * 7, 0, frameWidth, frameHeight); }
                }
                else
                {
                    if (S >= 411 && S <= 426) { sourceRect = new Rectangle(frameWidth * 5, 0, frameWidth, frameHeight); }
                    else { sourceRect = new Rectangle(frameWidth * 4, 0, frameWidth, frameHeight); }
                }
                // Second bank uses the same neighbour rule on columns 4-7, with rows counted from
                // 419, so 421 → row 2.
                sourceRect.Y = frameHeight * (reference - 419);
            }

            // Drawn from the cell's top-left with no bottom alignment, so a frame taller than one
            // block hangs into the row below.
            connectionType = ConnectionType.rear;
            rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
            rect.Y = (int)(blockCentre.Y - Game1.blockWidthHeight / 2);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Player-driven toggle between 411 and 419 only: 419 becomes 411, and any other code
        /// becomes 419.
        /// </summary>
        private void interactCurtains(LocalPlayer player)
        {
            if (reference == 419)
            {
                reference = 411;
                GameSoundEffects.earth.Play();
            }
            else
            {
                reference = 419;
                GameSoundEffects.earth.Play();
            }
            Game1.gameWorld.changeBlockRef(player.itemI, player.itemJ, player.itemK, player.itemL, 1, reference);
            sendBlockChange((byte)player.itemI, (byte)player.itemJ, (byte)player.itemK, (byte)player.itemL);
        }

        /// <summary>
        /// Cooker codes 319-322 are mirrored and 323-326 are unflipped copies of the same four
        /// frames; interactCooker swaps them by ± 4. Only 319/323 are passable, the rest platforms.
        /// </summary>
        private void reallocateCooker(int i, int j, int k, int l)
        {
            resourceRef = reference;
            interactableItem = true;
            secondaryInteraction = false;
            electric = false;
            illuminated = false;
            texture = furniture;
            health = 1;
            switch (reference)
            {
                case 319: sourceRect = new Rectangle(0, 0, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.FlipHorizontally;
                    type = BlockType.passable;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 323: sourceRect = new Rectangle(0, 0, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.None;
                    type = BlockType.passable;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                // 320/324 is four blocks wide and a fixed 67 pixels tall, with stone particles and
                // sound.
                case 320: sourceRect = new Rectangle(0, Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 4, 67);
                    flip = SpriteEffects.FlipHorizontally;
                    type = BlockType.platform;
                    particleRef = 5;
                    noise = GameSoundEffects.stone;
                    break;
                case 324: sourceRect = new Rectangle(0, Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 4, 67);
                    flip = SpriteEffects.None;
                    type = BlockType.platform;
                    particleRef = 5;
                    noise = GameSoundEffects.stone;
                    break;
                case 321: sourceRect = new Rectangle(0, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    type = BlockType.platform;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
                case 325: sourceRect = new Rectangle(0, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    type = BlockType.platform;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
                case 322: sourceRect = new Rectangle(Game1.blockWidthHeight * 4, 0, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.FlipHorizontally;
                    type = BlockType.platform;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
                case 326: sourceRect = new Rectangle(Game1.blockWidthHeight * 4, 0, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.None;
                    type = BlockType.platform;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
            }
            connectionType = ConnectionType.floor;
            selectedSourceRect = sourceRect;
            selectedSourceRect.X = sourceRect.Right;
            rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
            rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Swaps to the other orientation (reference ± 4), plays moveFuniture and broadcasts.
        /// </summary>
        private void interactCooker(LocalPlayer player)
        {
            switch (reference)
            {
                case 319: reference = 323; break;
                case 323: reference = 319; break;
                case 320: reference = 324; break;
                case 324: reference = 320; break;
                case 321: reference = 325; break;
                case 325: reference = 321; break;
                case 322: reference = 326; break;
                case 326: reference = 322; break;
            }
            Game1.gameWorld.changeBlockRef(player.itemI, player.itemJ, player.itemK, player.itemL, 1, reference);
            GameSoundEffects.moveFuniture.Play();
            sendBlockChange((byte)player.itemI, (byte)player.itemJ, (byte)player.itemK, (byte)player.itemL);
        }

        /// <summary>
        /// Codes 327-330 are mirrored and 331-334 unflipped, sharing four frames. 327/331 is
        /// passable and the rest are platforms. The frames are two blocks wide and three tall,
        /// except 330/334, which is two square.
        /// </summary>
        private void reallocateFridge(int i, int j, int k, int l)
        {
            resourceRef = reference;
            interactableItem = true;
            secondaryInteraction = false;
            electric = false;
            illuminated = false;
            texture = furniture;
            health = 1;
            switch (reference)
            {
                case 327: sourceRect = new Rectangle(Game1.blockWidthHeight * 4, Game1.blockWidthHeight * 7, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.FlipHorizontally;
                    type = BlockType.passable;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break; 
                case 331: sourceRect = new Rectangle(Game1.blockWidthHeight * 4, Game1.blockWidthHeight * 7, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.None;
                    type = BlockType.passable;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 328: sourceRect = new Rectangle(Game1.blockWidthHeight * 8, 0, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.FlipHorizontally;
                    type = BlockType.platform;
                    particleRef = 15;
                    noise = GameSoundEffects.tree;
                    break;
                case 332: sourceRect = new Rectangle(Game1.blockWidthHeight * 8, 0, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.None;
                    type = BlockType.platform;
                    particleRef = 15;
                    noise = GameSoundEffects.tree;
                    break;
                case 329: sourceRect = new Rectangle(0, Game1.blockWidthHeight * 7, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.FlipHorizontally;
                    type = BlockType.platform;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
                case 333: sourceRect = new Rectangle(0, Game1.blockWidthHeight * 7, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.None;
                    type = BlockType.platform;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
                case 330: sourceRect = new Rectangle(Game1.blockWidthHeight * 4, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    type = BlockType.platform;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
                case 334: sourceRect = new Rectangle(Game1.blockWidthHeight * 4, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    type = BlockType.platform;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
            }
            connectionType = ConnectionType.floor;
            selectedSourceRect = sourceRect;
            selectedSourceRect.X = sourceRect.Right;
            rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
            rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Swaps orientation by ± 4, plays moveFuniture and broadcasts.
        /// </summary>
        private void interactFridge(LocalPlayer player)
        {
            switch (reference)
            {
                case 327: reference = 331; break;
                case 331: reference = 327; break;
                case 328: reference = 332; break;
                case 332: reference = 328; break;
                case 329: reference = 333; break;
                case 333: reference = 329; break;
                case 330: reference = 334; break;
                case 334: reference = 330; break;
            }
            Game1.gameWorld.changeBlockRef(player.itemI, player.itemJ, player.itemK, player.itemL, 1, reference);
            GameSoundEffects.moveFuniture.Play();
            sendBlockChange((byte)player.itemI, (byte)player.itemJ, (byte)player.itemK, (byte)player.itemL);
        }

        /// <summary>
        /// Codes 335-338 are mirrored and 339-342 unflipped. The three-block-wide frames (335-337
        /// and partners) are passable, and the two-wide 338/342 is a platform.
        /// </summary>
        private void reallocateSink(int i, int j, int k, int l)
        {
            resourceRef = reference;
            interactableItem = true;
            secondaryInteraction = false;
            electric = false;
            illuminated = false;
            texture = furniture;
            health = 1;
            switch (reference)
            {
                case 335: sourceRect = new Rectangle(Game1.blockWidthHeight * 18, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    type = BlockType.passable;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 339: sourceRect = new Rectangle(Game1.blockWidthHeight * 18, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    type = BlockType.passable;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 336: sourceRect = new Rectangle(Game1.blockWidthHeight * 18, 0, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.FlipHorizontally;
                    type = BlockType.passable;
                    particleRef = 15;
                    noise = GameSoundEffects.tree;
                    break;
                case 340: sourceRect = new Rectangle(Game1.blockWidthHeight * 18, 0, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.None;
                    type = BlockType.passable;
                    particleRef = 15;
                    noise = GameSoundEffects.tree;
                    break;
                case 337: sourceRect = new Rectangle(Game1.blockWidthHeight * 12, 0, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.FlipHorizontally;
                    type = BlockType.passable;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
                case 341: sourceRect = new Rectangle(Game1.blockWidthHeight * 12, 0, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.None;
                    type = BlockType.passable;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
                case 338: sourceRect = new Rectangle(Game1.blockWidthHeight * 24, 0, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.FlipHorizontally;
                    type = BlockType.platform;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
                case 342: sourceRect = new Rectangle(Game1.blockWidthHeight * 24, 0, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.None;
                    type = BlockType.platform;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
            }
            connectionType = ConnectionType.floor;
            selectedSourceRect = sourceRect;
            selectedSourceRect.X = sourceRect.Right;
            rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
            rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Swaps orientation by ± 4, plays moveFuniture and broadcasts.
        /// </summary>
        private void interactSink(LocalPlayer player)
        {
            switch (reference)
            {
                case 335: reference = 339; break;
                case 339: reference = 335; break;
                case 336: reference = 340; break;
                case 340: reference = 336; break;
                case 337: reference = 341; break;
                case 341: reference = 337; break;
                case 338: reference = 342; break;
                case 342: reference = 338; break;
            }
            Game1.gameWorld.changeBlockRef(player.itemI, player.itemJ, player.itemK, player.itemL, 1, reference);
            GameSoundEffects.moveFuniture.Play();
            sendBlockChange((byte)player.itemI, (byte)player.itemJ, (byte)player.itemK, (byte)player.itemL);
        }

        /// <summary>
        /// Codes 343-346 are mirrored and 347-350 unflipped, and all are platforms. 343-345 and
        /// partners are three blocks wide and two tall, while 346/350 is two square.
        /// </summary>
        private void reallocateCabinet(int i, int j, int k, int l)
        {
            resourceRef = reference;
            interactableItem = true;
            secondaryInteraction = false;
            electric = false;
            illuminated = false;
            texture = furniture;
            health = 1;
            switch (reference)
            {
                case 343: sourceRect = new Rectangle(Game1.blockWidthHeight * 14, Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    type = BlockType.platform;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 347: sourceRect = new Rectangle(Game1.blockWidthHeight * 14, Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    type = BlockType.platform;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 344: sourceRect = new Rectangle(Game1.blockWidthHeight * 8, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    type = BlockType.platform;
                    particleRef = 15;
                    noise = GameSoundEffects.tree;
                    break;
                case 348: sourceRect = new Rectangle(Game1.blockWidthHeight * 8, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    type = BlockType.platform;
                    particleRef = 15;
                    noise = GameSoundEffects.tree;
                    break;
                case 345: sourceRect = new Rectangle(Game1.blockWidthHeight * 8, Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    type = BlockType.platform;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 349: sourceRect = new Rectangle(Game1.blockWidthHeight * 8, Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    type = BlockType.platform;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 346: sourceRect = new Rectangle(Game1.blockWidthHeight * 14, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    type = BlockType.platform;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
                case 350: sourceRect = new Rectangle(Game1.blockWidthHeight * 14, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    type = BlockType.platform;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
            }
            connectionType = ConnectionType.floor;
            selectedSourceRect = sourceRect;
            selectedSourceRect.X = sourceRect.Right;
            rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
            rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Swaps orientation by ± 4, plays moveFuniture and broadcasts.
        /// </summary>
        private void interactCabinet(LocalPlayer player)
        {
            switch (reference)
            {
                case 343: reference = 347; break;
                case 347: reference = 343; break;
                case 344: reference = 348; break;
                case 348: reference = 344; break;
                case 345: reference = 349; break;
                case 349: reference = 345; break;
                case 346: reference = 350; break;
                case 350: reference = 346; break;
            }
            Game1.gameWorld.changeBlockRef(player.itemI, player.itemJ, player.itemK, player.itemL, 1, reference);
            GameSoundEffects.moveFuniture.Play();
            sendBlockChange((byte)player.itemI, (byte)player.itemJ, (byte)player.itemK, (byte)player.itemL);
        }

        /// <summary>
        /// Codes 351-354 are mirrored and 355-358 unflipped, all two-block-square platforms in one
        /// sheet row at 5 blocks down.
        /// </summary>
        private void reallocateDraws(int i, int j, int k, int l)
        {
            resourceRef = reference;
            interactableItem = true;
            secondaryInteraction = false;
            electric = false;
            illuminated = false;
            texture = furniture;
            health = 1;
            switch (reference)
            {
                case 351: sourceRect = new Rectangle(Game1.blockWidthHeight * 24, Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    type = BlockType.platform;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 355: sourceRect = new Rectangle(Game1.blockWidthHeight * 24, Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    type = BlockType.platform;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 352: sourceRect = new Rectangle(Game1.blockWidthHeight * 28, Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    type = BlockType.platform;
                    particleRef = 15;
                    noise = GameSoundEffects.tree;
                    break;
                case 356: sourceRect = new Rectangle(Game1.blockWidthHeight * 28, Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    type = BlockType.platform;
                    particleRef = 15;
                    noise = GameSoundEffects.tree;
                    break;
                case 353: sourceRect = new Rectangle(Game1.blockWidthHeight * 20, Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    type = BlockType.platform;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 357: sourceRect = new Rectangle(Game1.blockWidthHeight * 20, Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    type = BlockType.platform;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 354: sourceRect = new Rectangle(Game1.blockWidthHeight * 32, Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    type = BlockType.platform;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
                case 358: sourceRect = new Rectangle(Game1.blockWidthHeight * 32, Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    type = BlockType.platform;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
            }
            connectionType = ConnectionType.floor;
            selectedSourceRect = sourceRect;
            selectedSourceRect.X = sourceRect.Right;
            rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
            rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Swaps orientation by ± 4, plays moveFuniture and broadcasts.
        /// </summary>
        private void interactDraws(LocalPlayer player)
        {
            switch (reference)
            {
                case 351: reference = 355; break;
                case 355: reference = 351; break;
                case 352: reference = 356; break;
                case 356: reference = 352; break;
                case 353: reference = 357; break;
                case 357: reference = 353; break;
                case 354: reference = 358; break;
                case 358: reference = 354; break;
            }
            Game1.gameWorld.changeBlockRef(player.itemI, player.itemJ, player.itemK, player.itemL, 1, reference);
            GameSoundEffects.moveFuniture.Play();
            sendBlockChange((byte)player.itemI, (byte)player.itemJ, (byte)player.itemK, (byte)player.itemL);
        }

        /// <summary>
        /// All dresser codes are passable. 359/363 and 362/366 are three blocks square, while
        /// 360/364 and 361/365 are four blocks square. 359-362 are mirrored and 363-366 unflipped.
        /// </summary>
        private void reallocateDresser(int i, int j, int k, int l)
        {
            resourceRef = reference;
            interactableItem = true;
            secondaryInteraction = false;
            electric = false;
            illuminated = false;
            texture = furniture;
            health = 1;
            type = BlockType.passable;
            switch (reference)
            {
                case 359: sourceRect = new Rectangle(Game1.blockWidthHeight * 28, 0, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 363: sourceRect = new Rectangle(Game1.blockWidthHeight * 28, 0, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.None;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 360: sourceRect = new Rectangle(0, Game1.blockWidthHeight * 10, Game1.blockWidthHeight * 4, Game1.blockWidthHeight * 4);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 15;
                    noise = GameSoundEffects.tree;
                    break;
                case 364: sourceRect = new Rectangle(0, Game1.blockWidthHeight * 10, Game1.blockWidthHeight * 4, Game1.blockWidthHeight * 4);
                    flip = SpriteEffects.None;
                    particleRef = 15;
                    noise = GameSoundEffects.tree;
                    break;
                case 361: sourceRect = new Rectangle(Game1.blockWidthHeight * 8, Game1.blockWidthHeight * 10, Game1.blockWidthHeight * 4, Game1.blockWidthHeight * 4);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 365: sourceRect = new Rectangle(Game1.blockWidthHeight * 8, Game1.blockWidthHeight * 10, Game1.blockWidthHeight * 4, Game1.blockWidthHeight * 4);
                    flip = SpriteEffects.None;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 362: sourceRect = new Rectangle(Game1.blockWidthHeight * 34, 0, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
                case 366: sourceRect = new Rectangle(Game1.blockWidthHeight * 34, 0, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.None;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
            }
            connectionType = ConnectionType.floor;
            selectedSourceRect = sourceRect;
            selectedSourceRect.X = sourceRect.Right;
            rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
            rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Swaps orientation by ± 4, plays moveFuniture and broadcasts.
        /// </summary>
        private void interactDresser(LocalPlayer player)
        {
            switch (reference)
            {
                case 359: reference = 363; break;
                case 363: reference = 359; break;
                case 360: reference = 364; break;
                case 364: reference = 360; break;
                case 361: reference = 365; break;
                case 365: reference = 361; break;
                case 362: reference = 366; break;
                case 366: reference = 362; break;
            }
            Game1.gameWorld.changeBlockRef(player.itemI, player.itemJ, player.itemK, player.itemL, 1, reference);
            GameSoundEffects.moveFuniture.Play();
            sendBlockChange((byte)player.itemI, (byte)player.itemJ, (byte)player.itemK, (byte)player.itemL);
        }

        /// <summary>
        /// Four platform codes, three blocks wide and one tall. They are never flipped or
        /// interactive, and no interact path handles them.
        /// </summary>
        private void reallocateCoffeeTable(int i, int j, int k, int l)
        {
            resourceRef = reference;
            interactableItem = false;
            secondaryInteraction = false;
            electric = false;
            illuminated = false;
            type = BlockType.platform;
            texture = furniture;
            health = 1;
            switch (reference)
            {
                case 367: sourceRect = new Rectangle(Game1.blockWidthHeight * 24, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 3, Game1.blockWidthHeight);
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 368: sourceRect = new Rectangle(Game1.blockWidthHeight * 24, Game1.blockWidthHeight * 4, Game1.blockWidthHeight * 3, Game1.blockWidthHeight);
                    particleRef = 15;
                    noise = GameSoundEffects.tree;
                    break;
                case 369: sourceRect = new Rectangle(Game1.blockWidthHeight * 27, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 3, Game1.blockWidthHeight);
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 370: sourceRect = new Rectangle(Game1.blockWidthHeight * 27, Game1.blockWidthHeight * 4, Game1.blockWidthHeight * 3, Game1.blockWidthHeight);
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
            }
            connectionType = ConnectionType.floor;
            selectedSourceRect = sourceRect;
            selectedSourceRect.X = sourceRect.Right;
            rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
            rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Codes 379-382 are mirrored and 383-386 unflipped. 380/384 (two wide, four tall) is
        /// passable, and the others (two wide, three tall) are platforms.
        /// </summary>
        private void reallocateBookcase(int i, int j, int k, int l)
        {
            resourceRef = reference;
            interactableItem = true;
            secondaryInteraction = false;
            electric = false;
            illuminated = false;
            texture = furniture;
            health = 1;
            switch (reference)
            {
                case 379: sourceRect = new Rectangle(Game1.blockWidthHeight * 40, 0, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.FlipHorizontally;
                    type = BlockType.platform;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 383: sourceRect = new Rectangle(Game1.blockWidthHeight * 40, 0, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.None;
                    type = BlockType.platform;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 380: sourceRect = new Rectangle(Game1.blockWidthHeight * 16, Game1.blockWidthHeight * 10, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 4);
                    flip = SpriteEffects.FlipHorizontally;
                    type = BlockType.passable;
                    particleRef = 15;
                    noise = GameSoundEffects.tree;
                    break;
                case 384: sourceRect = new Rectangle(Game1.blockWidthHeight * 16, Game1.blockWidthHeight * 10, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 4);
                    flip = SpriteEffects.None;
                    type = BlockType.passable;
                    particleRef = 15;
                    noise = GameSoundEffects.tree;
                    break;
                case 381: sourceRect = new Rectangle(Game1.blockWidthHeight * 44, 0, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.FlipHorizontally;
                    type = BlockType.platform;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 385: sourceRect = new Rectangle(Game1.blockWidthHeight * 44, 0, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.None;
                    type = BlockType.platform;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 382: sourceRect = new Rectangle(Game1.blockWidthHeight * 8, Game1.blockWidthHeight * 7, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.FlipHorizontally;
                    type = BlockType.platform;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
                case 386: sourceRect = new Rectangle(Game1.blockWidthHeight * 8, Game1.blockWidthHeight * 7, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.None;
                    type = BlockType.platform;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
            }
            connectionType = ConnectionType.floor;
            selectedSourceRect = sourceRect;
            selectedSourceRect.X = sourceRect.Right;
            rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
            rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Swaps orientation by ± 4, plays moveFuniture and broadcasts.
        /// </summary>
        private void interactBookcase(LocalPlayer player)
        {
            switch (reference)
            {
                case 379: reference = 383; break;
                case 383: reference = 379; break;
                case 380: reference = 384; break;
                case 384: reference = 380; break;
                case 381: reference = 385; break;
                case 385: reference = 381; break;
                case 382: reference = 386; break;
                case 386: reference = 382; break;
            }
            Game1.gameWorld.changeBlockRef(player.itemI, player.itemJ, player.itemK, player.itemL, 1, reference);
            GameSoundEffects.moveFuniture.Play();
            sendBlockChange((byte)player.itemI, (byte)player.itemJ, (byte)player.itemK, (byte)player.itemL);
        }

        /// <summary>
        /// All sofa codes are passable, three blocks wide and two tall, and allow the interact2 sit
        /// action. 371-374 are mirrored and 375-378 unflipped.
        /// </summary>
        private void reallocateSofa(int i, int j, int k, int l)
        {
            resourceRef = reference;
            interactableItem = true;
            secondaryInteraction = true;
            electric = false;
            illuminated = false;
            texture = furniture;
            health = 1;
            type = BlockType.passable;
            switch (reference)
            {
                case 371: sourceRect = new Rectangle(Game1.blockWidthHeight * 30, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 375: sourceRect = new Rectangle(Game1.blockWidthHeight * 30, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 372: sourceRect = new Rectangle(Game1.blockWidthHeight * 36, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 376: sourceRect = new Rectangle(Game1.blockWidthHeight * 36, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 373: sourceRect = new Rectangle(Game1.blockWidthHeight * 42, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 377: sourceRect = new Rectangle(Game1.blockWidthHeight * 42, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 374: sourceRect = new Rectangle(Game1.blockWidthHeight * 36, Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 378: sourceRect = new Rectangle(Game1.blockWidthHeight * 36, Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
            }
            connectionType = ConnectionType.floor;
            selectedSourceRect = sourceRect;
            selectedSourceRect.X = sourceRect.Right;
            rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
            rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Swaps orientation by ± 4, plays moveFuniture and broadcasts.
        /// </summary>
        private void interactSofa(LocalPlayer player)
        {
            switch (reference)
            {
                case 371: reference = 375; break;
                case 375: reference = 371; break;
                case 372: reference = 376; break;
                case 376: reference = 372; break;
                case 373: reference = 377; break;
                case 377: reference = 373; break;
                case 374: reference = 378; break;
                case 378: reference = 374; break;
            }
            Game1.gameWorld.changeBlockRef(player.itemI, player.itemJ, player.itemK, player.itemL, 1, reference);
            GameSoundEffects.moveFuniture.Play();
            sendBlockChange((byte)player.itemI, (byte)player.itemJ, (byte)player.itemK, (byte)player.itemL);
        }

        /// <summary>
        /// Codes 387-390 are mirrored and 391-394 unflipped; all are passable. Sizes range from
        /// three by two blocks up to three by four for 390/394.
        /// </summary>
        private void reallocateBath(int i, int j, int k, int l)
        {
            resourceRef = reference;
            interactableItem = true;
            secondaryInteraction = false;
            electric = false;
            illuminated = false;
            texture = furniture;
            health = 1;
            type = BlockType.passable;
            switch (reference)
            {
                case 387: sourceRect = new Rectangle(Game1.blockWidthHeight * 26, Game1.blockWidthHeight * 14, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 391: sourceRect = new Rectangle(Game1.blockWidthHeight * 26, Game1.blockWidthHeight * 14, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 388: sourceRect = new Rectangle(Game1.blockWidthHeight * 8, Game1.blockWidthHeight * 14, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 5;
                    noise = GameSoundEffects.metal;
                    break;
                case 392: sourceRect = new Rectangle(Game1.blockWidthHeight * 8, Game1.blockWidthHeight * 14, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    particleRef = 5;
                    noise = GameSoundEffects.metal;
                    break;
                case 389: sourceRect = new Rectangle(0, Game1.blockWidthHeight * 14, Game1.blockWidthHeight * 4, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
                case 393: sourceRect = new Rectangle(0, Game1.blockWidthHeight * 14, Game1.blockWidthHeight * 4, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
                case 390: sourceRect = new Rectangle(Game1.blockWidthHeight * 20, Game1.blockWidthHeight * 10, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 4);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
                case 394: sourceRect = new Rectangle(Game1.blockWidthHeight * 20, Game1.blockWidthHeight * 10, Game1.blockWidthHeight * 3, Game1.blockWidthHeight * 4);
                    flip = SpriteEffects.None;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
            }
            connectionType = ConnectionType.floor;
            selectedSourceRect = sourceRect;
            selectedSourceRect.X = sourceRect.Right;
            rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
            rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Swaps orientation by ± 4, plays moveFuniture and broadcasts.
        /// </summary>
        private void interactBath(LocalPlayer player)
        {
            switch (reference)
            {
                case 387: reference = 391; break;
                case 391: reference = 387; break;
                case 388: reference = 392; break;
                case 392: reference = 388; break;
                case 389: reference = 393; break;
                case 393: reference = 389; break;
                case 390: reference = 394; break;
                case 394: reference = 390; break;
            }
            Game1.gameWorld.changeBlockRef(player.itemI, player.itemJ, player.itemK, player.itemL, 1, reference);
            GameSoundEffects.moveFuniture.Play();
            sendBlockChange((byte)player.itemI, (byte)player.itemJ, (byte)player.itemK, (byte)player.itemL);
        }

        /// <summary>
        /// Highlight and connection are set inside each case rather than after the switch. 395-397
        /// and their partners use the frame to the right and attach to the floor.
        /// </summary>
        private void reallocateBathSink(int i, int j, int k, int l)
        {
            resourceRef = reference;
            interactableItem = true;
            secondaryInteraction = false;
            electric = false;
            illuminated = false;
            texture = furniture;
            health = 1;
            type = BlockType.passable;
            switch (reference)
            {
                case 395: sourceRect = new Rectangle(Game1.blockWidthHeight * 40, Game1.blockWidthHeight * 14, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    selectedSourceRect = sourceRect;
                    selectedSourceRect.X = sourceRect.Right;
                    connectionType = ConnectionType.floor;
                    break;
                case 399: sourceRect = new Rectangle(Game1.blockWidthHeight * 40, Game1.blockWidthHeight * 14, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    selectedSourceRect = sourceRect;
                    selectedSourceRect.X = sourceRect.Right;
                    connectionType = ConnectionType.floor;
                    break;
                case 396: sourceRect = new Rectangle(Game1.blockWidthHeight * 36, Game1.blockWidthHeight * 14, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 15;
                    noise = GameSoundEffects.tree;
                    selectedSourceRect = sourceRect;
                    selectedSourceRect.X = sourceRect.Right;
                    connectionType = ConnectionType.floor;
                    break;
                case 400: sourceRect = new Rectangle(Game1.blockWidthHeight * 36, Game1.blockWidthHeight * 14, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    particleRef = 15;
                    noise = GameSoundEffects.tree;
                    selectedSourceRect = sourceRect;
                    selectedSourceRect.X = sourceRect.Right;
                    connectionType = ConnectionType.floor;
                    break;
                case 397: sourceRect = new Rectangle(Game1.blockWidthHeight * 32, Game1.blockWidthHeight * 14, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    selectedSourceRect = sourceRect;
                    selectedSourceRect.X = sourceRect.Right;
                    connectionType = ConnectionType.floor;
                    break;
                case 401: sourceRect = new Rectangle(Game1.blockWidthHeight * 32, Game1.blockWidthHeight * 14, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    selectedSourceRect = sourceRect;
                    selectedSourceRect.X = sourceRect.Right;
                    connectionType = ConnectionType.floor;
                    break;
                // 398/402 is two blocks wide and one tall at the top of the sheet, with no
                // attachment.
                case 398: sourceRect = new Rectangle(Game1.blockWidthHeight * 48, 0, Game1.blockWidthHeight * 2, Game1.blockWidthHeight);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    selectedSourceRect = sourceRect;
                    // Its highlight is the same frame one block lower, since sourceRect.Y is 0 and
                    // the offset equals the frame height.
                    selectedSourceRect.Y = sourceRect.Height;
                    connectionType = ConnectionType.none;
                    break;
                case 402: sourceRect = new Rectangle(Game1.blockWidthHeight * 48, 0, Game1.blockWidthHeight * 2, Game1.blockWidthHeight);
                    flip = SpriteEffects.None;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    selectedSourceRect = sourceRect;
                    selectedSourceRect.Y = sourceRect.Height;
                    connectionType = ConnectionType.none;
                    break;
            }
            rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
            rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Swaps orientation by ± 4, plays moveFuniture and broadcasts.
        /// </summary>
        private void interactBathSink(LocalPlayer player)
        {
            switch (reference)
            {
                case 395: reference = 399; break;
                case 399: reference = 395; break;
                case 396: reference = 400; break;
                case 400: reference = 396; break;
                case 397: reference = 401; break;
                case 401: reference = 397; break;
                case 398: reference = 402; break;
                case 402: reference = 398; break;
            }
            Game1.gameWorld.changeBlockRef(player.itemI, player.itemJ, player.itemK, player.itemL, 1, reference);
            GameSoundEffects.moveFuniture.Play();
            sendBlockChange((byte)player.itemI, (byte)player.itemJ, (byte)player.itemK, (byte)player.itemL);
        }

        /// <summary>
        /// Codes 403-406 are mirrored and 407-410 unflipped; all are passable and allow the
        /// interact2 sit action. 404/408 is two blocks wide and three tall, the rest two square.
        /// </summary>
        private void reallocateToilet(int i, int j, int k, int l)
        {
            resourceRef = reference;
            interactableItem = true;
            secondaryInteraction = true;
            electric = false;
            illuminated = false;
            texture = furniture;
            health = 1;
            type = BlockType.passable;
            switch (reference)
            {
                case 403: sourceRect = new Rectangle(Game1.blockWidthHeight * 4, Game1.blockWidthHeight * 16, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 407: sourceRect = new Rectangle(Game1.blockWidthHeight * 4, Game1.blockWidthHeight * 16, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    particleRef = 4;
                    noise = GameSoundEffects.tree;
                    break;
                case 404: sourceRect = new Rectangle(Game1.blockWidthHeight * 16, Game1.blockWidthHeight * 7, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 15;
                    noise = GameSoundEffects.tree;
                    break;
                case 408: sourceRect = new Rectangle(Game1.blockWidthHeight * 16, Game1.blockWidthHeight * 7, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 3);
                    flip = SpriteEffects.None;
                    particleRef = 15;
                    noise = GameSoundEffects.tree;
                    break;
                case 405: sourceRect = new Rectangle(Game1.blockWidthHeight * 44, Game1.blockWidthHeight * 14, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
                case 409: sourceRect = new Rectangle(Game1.blockWidthHeight * 44, Game1.blockWidthHeight * 14, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
                case 406: sourceRect = new Rectangle(0, Game1.blockWidthHeight * 16, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.FlipHorizontally;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
                case 410: sourceRect = new Rectangle(0, Game1.blockWidthHeight * 16, Game1.blockWidthHeight * 2, Game1.blockWidthHeight * 2);
                    flip = SpriteEffects.None;
                    particleRef = 7;
                    noise = GameSoundEffects.metal;
                    break;
            }
            connectionType = ConnectionType.floor;
            selectedSourceRect = sourceRect;
            selectedSourceRect.X = sourceRect.Right;
            rect.X = (int)(blockCentre.X - Game1.blockWidthHeight / 2);
            rect.Y = (int)(blockCentre.Y + Game1.blockWidthHeight / 2 - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Swaps orientation by ± 4, plays moveFuniture and broadcasts.
        /// </summary>
        private void interactToilet(LocalPlayer player)
        {
            switch (reference)
            {
                case 403: reference = 407; break;
                case 407: reference = 403; break;
                case 404: reference = 408; break;
                case 408: reference = 404; break;
                case 405: reference = 409; break;
                case 409: reference = 405; break;
                case 406: reference = 410; break;
                case 410: reference = 406; break;
            }
            Game1.gameWorld.changeBlockRef(player.itemI, player.itemJ, player.itemK, player.itemL, 1, reference);
            GameSoundEffects.moveFuniture.Play();
            sendBlockChange((byte)player.itemI, (byte)player.itemJ, (byte)player.itemK, (byte)player.itemL);
        }

        //COMMON METHODS

        private void sendBlockChange(byte i, byte j, byte k, byte l)
        {
            // Broadcasts one layer-1 block change, and does nothing at all in a local game. The
            // packet layout is a message id, four coordinate bytes, a layer byte and the code.
            if (!(Game1.titleScreen.gameType == GameType.local))
            {
                // Raised before writing so the queued data is marked for the reliable send.
                Game1.sendReliable = true;
                // Message id first; a reader needs it to know six more fields follow.
                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(Constants.AddRegularBlock);
                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(i);
                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(j);
                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(k);
                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(l);
                // Layer value 1, the same layer every caller passes to changeBlockRef.
                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write((byte)1);
                // reference is an int, so this Write emits four bytes, unlike the single bytes
                // above.
                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(reference);
            }
        }

        /// <summary>
        /// Coordinate-driven interaction with no player. It covers doors, lights, trap doors,
        /// drawbridges, ladders and curtains, but no furniture.
        /// </summary>
        public void interact(int i, int j, int k, int l)
        {
            // Same disjoint range checks as the player version, plus 312-313, 315-316 and 411-426.
            if (reference >= 257 && reference <= 259) { interactSet1Door(i, j, k, l); }
            else if (reference >= 260 && reference <= 262) { interactSet2Door(i, j, k, l); }
            else if (reference >= 263 && reference <= 265) { interactSet3Door(i, j, k, l); }
            else if (reference >= 266 && reference <= 267) { interactSet4Door(i, j, k, l); }
            else if (reference >= 276 && reference <= 283) { interactLight(i, j, k, l); }
            else if (reference >= 268 && reference <= 269) { interactSet1TrapDoor(i, j, k, l); }
            else if (reference >= 270 && reference <= 271) { interactSet2TrapDoor(i, j, k, l); }
            else if (reference >= 272 && reference <= 273) { interactSet3TrapDoor(i, j, k, l); }
            else if (reference >= 274 && reference <= 275) { interactSet4TrapDoor(i, j, k, l); }
            else if (reference >= 312 && reference <= 313) { interactDrawBridge(i, j, k, l); }
            else if (reference == 315 || reference == 316) { interactLadder(i, j, k, l); }
            else if (reference >= 411 && reference <= 426) { interactCurtains(i, j, k, l); }
        }

        /// <summary>
        /// With no player position, the closed door always tries the right swing (259) before the
        /// left (258); if neither is clear it returns without writing.
        /// </summary>
        private void interactSet1Door(int i, int j, int k, int l)
        {
            if (reference == 257)
            {
                if (checkDoorOpenRight(i, j, k, l)) { reference = 259; GameSoundEffects.doorOpen.Play(); }
                else if (checkDoorOpenLeft(i, j, k, l)) { reference = 258; GameSoundEffects.doorOpen.Play(); }
                else { return; }
            }
            else { reference = 257; GameSoundEffects.doorClose.Play(); }
            Game1.gameWorld.changeBlockRef(i, j, k, l, 1, reference);
            sendBlockChange((byte)i, (byte)j, (byte)k, (byte)l);
        }

        /// <summary>
        /// Same as the first family with 260, 261 and 262: right first, then left, then no change.
        /// </summary>
        private void interactSet2Door(int i, int j, int k, int l)
        {
            if (reference == 260)
            {
                if (checkDoorOpenRight(i, j, k, l)) { reference = 262; GameSoundEffects.doorOpen.Play(); }
                else if (checkDoorOpenLeft(i, j, k, l)) { reference = 261; GameSoundEffects.doorOpen.Play(); }
                else { return; }
            }
            else { reference = 260; GameSoundEffects.doorClose.Play(); }
            Game1.gameWorld.changeBlockRef(i, j, k, l, 1, reference);
            sendBlockChange((byte)i, (byte)j, (byte)k, (byte)l);
        }

        /// <summary>
        /// Same as the first family with 263, 264 and 265.
        /// </summary>
        private void interactSet3Door(int i, int j, int k, int l)
        {
            if (reference == 263)
            {
                if (checkDoorOpenRight(i, j, k, l)) { reference = 265; GameSoundEffects.doorOpen.Play(); }
                else if (checkDoorOpenLeft(i, j, k, l)) { reference = 264; GameSoundEffects.doorOpen.Play(); }
                else { return; }
            }
            else { reference = 263; GameSoundEffects.doorClose.Play(); }
            Game1.gameWorld.changeBlockRef(i, j, k, l, 1, reference);
            sendBlockChange((byte)i, (byte)j, (byte)k, (byte)l);
        }

        /// <summary>
        /// Toggles 266 and 267 with no check, as in the player version.
        /// </summary>
        private void interactSet4Door(int i, int j, int k, int l)
        {
            if (reference == 266) { reference = 267; GameSoundEffects.set4DoorOpen.Play(); }
            else { reference = 266; GameSoundEffects.set4DoorClose.Play(); }
            Game1.gameWorld.changeBlockRef(i, j, k, l, 1, reference);
            sendBlockChange((byte)i, (byte)j, (byte)k, (byte)l);
        }

        /// <summary>
        /// Uses the same layer-0 window as the player version: rows k - 2 to k, columns l - 2 to l
        /// - 1, codes 10 or below.
        /// </summary>
        private bool checkDoorOpenLeft(int i, int j, int k, int l)
        {
            for (int k2 = k - 2; k2 <= k; k2++)
            {
                for (int l2 = l - 2; l2 < l; l2++)
                {
                    if (Game1.gameWorld.getBlockReference(i, j, k2, l2, 0) > 10) { return false; }
                }
            }
            // The empty layer-1 check spans all three door rows k - 2 to k, across columns l - 3
            // to l - 1.
            for (int k2 = k - 2; k2 <= k; k2++)
            {
                for (int l2 = l - 3; l2 < l; l2++)
                {
                    if (Game1.gameWorld.getBlockReference(i, j, k2, l2, 1) != 0) { return false; }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks columns l + 1 and l + 2 over rows k - 2 to k on both layers: layer 0 at 10 or
        /// below, layer 1 empty.
        /// </summary>
        private bool checkDoorOpenRight(int i, int j, int k, int l)
        {
            for (int k2 = k - 2; k2 <= k; k2++)
            {
                for (int l2 = l + 1; l2 < l + 3; l2++)
                {
                    if (Game1.gameWorld.getBlockReference(i, j, k2, l2, 0) > 10) { return false; }
                }
            }
            for (int k2 = k - 2; k2 <= k; k2++)
            {
                for (int l2 = l + 1; l2 < l + 3; l2++)
                {
                    if (Game1.gameWorld.getBlockReference(i, j, k2, l2, 1) != 0) { return false; }
                }
            }
            return true;
        }

        /// <summary>
        /// Same toggles and sounds as the player version, including the lighting refresh only when
        /// changeBlockRef returns true.
        /// </summary>
        private void interactLight(int i, int j, int k, int l)
        {
            switch (reference)
            {
                case 276: reference = 277; GameSoundEffects.set1Light.Play(); break;
                case 277: reference = 276; GameSoundEffects.set1Light.Play(); break;
                case 278: reference = 279; GameSoundEffects.set1Light.Play(); break;
                case 279: reference = 278; GameSoundEffects.set1Light.Play(); break;
                case 280: reference = 281; GameSoundEffects.switch1.Play(); break;
                case 281: reference = 280; GameSoundEffects.switch1.Play(); break;
                case 282: reference = 283; GameSoundEffects.switch1.Play(); break;
                case 283: reference = 282; GameSoundEffects.switch1.Play(); break;
            }
            if (Game1.gameWorld.changeBlockRef(i, j, k, l, 1, reference)) { Game1.screenRects.updateStaticLighting(); };
            sendBlockChange((byte)i, (byte)j, (byte)k, (byte)l);
        }

        /// <summary>
        /// Opens only when the space above is clear, otherwise reference stays 268. Any other state
        /// closes to 268, with no overlap test since there is no player.
        /// </summary>
        private void interactSet1TrapDoor(int i, int j, int k, int l)
        {
            if (reference == 268)
            {
                if (checkTrapDoorOpenUp(i, j, k, l)) { reference = 269; GameSoundEffects.doorOpen.Play(); }
            }
            else { reference = 268; GameSoundEffects.doorClose.Play(); }
            Game1.gameWorld.changeBlockRef(i, j, k, l, 1, reference);
            sendBlockChange((byte)i, (byte)j, (byte)k, (byte)l);
        }

        /// <summary>
        /// Same as the first family with 270 and 271.
        /// </summary>
        private void interactSet2TrapDoor(int i, int j, int k, int l)
        {
            if (reference == 270)
            {
                if (checkTrapDoorOpenUp(i, j, k, l)) { reference = 271; GameSoundEffects.doorOpen.Play(); }
            }
            else { reference = 270; GameSoundEffects.doorClose.Play(); }
            Game1.gameWorld.changeBlockRef(i, j, k, l, 1, reference);
            sendBlockChange((byte)i, (byte)j, (byte)k, (byte)l);
        }

        /// <summary>
        /// Same as the first family with 272 and 273.
        /// </summary>
        private void interactSet3TrapDoor(int i, int j, int k, int l)
        {
            if (reference == 272)
            {
                if (checkTrapDoorOpenUp(i, j, k, l)) { reference = 273; GameSoundEffects.doorOpen.Play(); }
            }
            else { reference = 272; GameSoundEffects.doorClose.Play(); }
            Game1.gameWorld.changeBlockRef(i, j, k, l, 1, reference);
            sendBlockChange((byte)i, (byte)j, (byte)k, (byte)l);
        }

        /// <summary>
        /// Toggles 274 and 275 with no checks.
        /// </summary>
        private void interactSet4TrapDoor(int i, int j, int k, int l)
        {
            if (reference == 274) { reference = 275; GameSoundEffects.set4DoorOpen.Play(); }
            else { reference = 274; GameSoundEffects.set4DoorClose.Play(); }
            Game1.gameWorld.changeBlockRef(i, j, k, l, 1, reference);
            sendBlockChange((byte)i, (byte)j, (byte)k, (byte)l);
        }

        /// <summary>
        /// Same window as the player version: rows k - 2 and k - 1, columns l and l + 1, layer 0 at
        /// 10 or below and layer 1 empty.
        /// </summary>
        private bool checkTrapDoorOpenUp(int i, int j, int k, int l)
        {
            for (int k2 = k - 2; k2 < k; k2++)
            {
                for (int l2 = l; l2 < l + 2; l2++)
                {
                    if (Game1.gameWorld.getBlockReference(i, j, k2, l2, 0) > 10) { return false; }
                }
            }
            for (int k2 = k - 2; k2 < k; k2++)
            {
                for (int l2 = l; l2 < l + 2; l2++)
                {
                    if (Game1.gameWorld.getBlockReference(i, j, k2, l2, 1) != 0) { return false; }
                }
            }
            return true;
        }

        /// <summary>
        /// Toggles 312 and 313 with a metal sound. The solid/passable change takes effect when
        /// reallocate next runs for this item.
        /// </summary>
        private void interactDrawBridge(int i, int j, int k, int l)
        {
            if (reference == 312) { reference = 313; GameSoundEffects.metal.Play(); }
            else { reference = 312; GameSoundEffects.metal.Play(); }
            Game1.gameWorld.changeBlockRef(i, j, k, l, 1, reference);
            sendBlockChange((byte)i, (byte)j, (byte)k, (byte)l);
        }

        /// <summary>
        /// Toggles 315 (platform) and 316 (passable) with a wood sound.
        /// </summary>
        private void interactLadder(int i, int j, int k, int l)
        {
            if (reference == 315) { reference = 316; GameSoundEffects.tree.Play(); }
            else { reference = 315; GameSoundEffects.tree.Play(); }
            Game1.gameWorld.changeBlockRef(i, j, k, l, 1, reference);
            sendBlockChange((byte)i, (byte)j, (byte)k, (byte)l);
        }

        /// <summary>
        /// Moves between the two curtain banks while keeping the row, for example 413 ↔ 421.
        /// </summary>
        private void interactCurtains(int i, int j, int k, int l)
        {
            // The second bank (419-426) steps down by 8; anything else steps up by 8.
            if (reference >= 419 && reference <= 426)
            {
                reference -= 8;
                GameSoundEffects.earth.Play();
            }
            else
            {
                reference += 8;
                GameSoundEffects.earth.Play();
            }
            Game1.gameWorld.changeBlockRef(i, j, k, l, 1, reference);
            sendBlockChange((byte)i, (byte)j, (byte)k, (byte)l);
        }

        /// <summary>
        /// Prepares one piece of a tree that is drawn rotated, using its own code rather than the
        /// world's. Codes other than 501-503 become empty. Unlike reallocate it does not reset flip
        /// or destructable, and only the trunk piece changes resourceRef from 0.
        /// </summary>
        public void reallocateFallingTree(int Reference, int i, int j, int k, int l)
        {
            reference = Reference;
            resourceRef = 0;
            connectionType = ConnectionType.floor;
            // Same centre formula as both reallocate overloads, so a falling piece starts exactly
            // where the standing piece was.
            blockCentre.X = 800 * j + Game1.blockWidthHeight * (l + 0.5f);
            blockCentre.Y = 400 * i + Game1.blockWidthHeight * (k + 0.5f);

            if (reference == 501) { reallocateFallingForestTree(i, j, k, l, blockCentre); }
            else if (reference == 502) { reallocateFallingForestTreeCap(i, j, k, l, blockCentre); }
            else if (reference == 503) { reallocateFallingForestTreeBranch(i, j, k, l, blockCentre); }
            else { reallocateEmpty(); }
        }

        /// <summary>
        /// Draws a rotated tree piece around its pivot, culled against a screen grown by five
        /// blocks on every side. screen is a struct parameter, so Inflate changes only the local
        /// copy.
        /// </summary>
        public void drawFallingTree(SpriteBatch spriteBatch, Rectangle screen, float rotation, Vector2 Origin, Color color)
        {
            // The margin lets a piece whose rect is off screen still draw while its rotated image
            // reaches into view.
            screen.Inflate(Game1.blockWidthHeight * 5, Game1.blockWidthHeight * 5);
            if (rect.Intersects(screen))
            {
                // SpriteBatch places the origin point at the destination position, so rect is
                // shifted by the combined pivot first. The unrotated sprite then lands where rect
                // says.
                rect.X += (int)(origin.X + Origin.X);
                rect.Y += (int)(origin.Y + Origin.Y);
                // Rotation is applied about origin + Origin, where Origin is a caller-supplied
                // offset shared by all pieces of the same draw.
                spriteBatch.Draw(texture, rect, sourceRect, color, rotation, origin + Origin, flip, 0);
                // Restoring the field is required; without it each frame would push the piece
                // further by the pivot.
                rect.X -= (int)(origin.X + Origin.X);
                rect.Y -= (int)(origin.Y + Origin.Y);
            }
        }

        /// <summary>
        /// Same frame selection as reallocateForestTree, but the pivot is stored in origin and rect
        /// is built from the centre argument. The lone-piece case keeps the tree sound here.
        /// </summary>
        private void reallocateFallingForestTree(int i, int j, int k, int l, Vector2 centre)
        {
            interactableItem = false;
            electric = false;
            illuminated = false;
            type = BlockType.passable;
            connectionType = ConnectionType.floor;
            texture = furniture;
            frameWidth = Game1.blockWidthHeight * 2 - 2;
            frameHeight = Game1.blockWidthHeight * 2 - 2;
            health = 10;
            particleRef = 15;
            noise = GameSoundEffects.tree;
            // Fixed code 11, unlike the standing trunk, which keeps the 0 set by reallocate.
            resourceRef = 11;
            

            int N = Game1.gameWorld.getBlockReference(i, j, k - 1, l, 1);
            int S = Game1.gameWorld.getBlockReference(i, j, k + 1, l, 1);
            int W = Game1.gameWorld.getBlockReference(i, j, k, l - 1, 1);
            int E = Game1.gameWorld.getBlockReference(i, j, k, l + 1, 1);
            if (N != reference && S != reference)
            {
                flip = SpriteEffects.None;
                sourceRect = new Rectangle(321, 641, frameWidth, frameHeight);
                health = 1;
            }
            else
            {
                if (N == reference)
                {
                    if (S != reference)
                    {
                        flip = SpriteEffects.None;
                        int x = Game1.random.Next(1, 3);
                        sourceRect = new Rectangle(321 + (Game1.blockWidthHeight * 2) * x, 641, frameWidth, frameHeight);
                    }
                    else
                    {
                        int x = Game1.random.Next(3, 8);
                        sourceRect = new Rectangle(321 + (Game1.blockWidthHeight * 2) * x, 641, frameWidth, frameHeight);
                        int y = Game1.random.Next(0, 3);
                        flip = y == 0 ? SpriteEffects.None : y == 1 ? SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically;
                    }
                }
                else
                {
                    if (N == 502)
                    {
                        int x = Game1.random.Next(0, 2) == 0 ? 3 : Game1.random.Next(4, 8);
                        sourceRect = new Rectangle(321 + (Game1.blockWidthHeight * 2) * x, 641, frameWidth, frameHeight);
                        int y = Game1.random.Next(0, 3);
                        flip = y == 0 ? SpriteEffects.None : y == 1 ? SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically;
                    }
                    else
                    {
                        int x = Game1.random.Next(8, 10);
                        sourceRect = new Rectangle(321 + (Game1.blockWidthHeight * 2) * x, 641, frameWidth, frameHeight);
                        int y = Game1.random.Next(0, 2);
                        flip = y == 0 ? SpriteEffects.None : SpriteEffects.FlipHorizontally;
                    }
                }
            }
            rect.X = (int)(centre.X - sourceRect.Width / 2);
            rect.Y = (int)(centre.Y - sourceRect.Height / 2);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
            // Pivot at (width / 2, height), the middle of the piece's bottom edge.
            origin.X = sourceRect.Width / 2;
            origin.Y = sourceRect.Height;
        }

        /// <summary>
        /// Cap for a falling tree, with the same size and random column as the standing cap.
        /// </summary>
        private void reallocateFallingForestTreeCap(int i, int j, int k, int l, Vector2 centre)
        {
            // Built only when the cell below holds a trunk (501); otherwise the item becomes
            // empty.
            if (Game1.gameWorld.getBlockReference(i, j, k + 1, l, 1) != 501)
            {
                reallocateEmpty();
            }
            else
            {
                interactableItem = false;
                electric = false;
                illuminated = false;
                type = BlockType.passable;
                connectionType = ConnectionType.floor;
                texture = furniture;
                frameWidth = Game1.blockWidthHeight * 5;
                frameHeight = Game1.blockWidthHeight * 5 - 1;
                health = 10;
                flip = SpriteEffects.None;
                noise = GameSoundEffects.plants;

                sourceRect = new Rectangle(frameWidth * Game1.random.Next(0, 4), 961, frameWidth, frameHeight);

                rect.X = (int)(centre.X - sourceRect.Width / 2);
                rect.Y = (int)(centre.Y + (Game1.blockWidthHeight / 2) - sourceRect.Height);
                rect.Width = sourceRect.Width;
                rect.Height = sourceRect.Height;
                origin.X = (sourceRect.Width / 2);
                // Pivot half a block below the frame's bottom: rect.Y + origin.Y = centre.Y +
                // blockWidthHeight, the centre of the trunk cell beneath.
                origin.Y = (sourceRect.Height + (Game1.blockWidthHeight / 2));
            }
        }

        /// <summary>
        /// Falling branch, placed like the standing branch, with the frame chosen from columns 0 to
        /// 7 (Random.Next(0, 8)).
        /// </summary>
        private void reallocateFallingForestTreeBranch(int i, int j, int k, int l, Vector2 centre)
        {
            interactableItem = false;
            electric = false;
            illuminated = false;
            type = BlockType.passable;
            connectionType = ConnectionType.floor;
            texture = furniture;
            frameWidth = 100;
            frameHeight = 99;
            health = 1;
            particleRef = 15;
            noise = GameSoundEffects.plants;

            int N = Game1.gameWorld.getBlockReference(i, j, k, l + 1, 1);
            sourceRect = new Rectangle(800 + frameWidth * Game1.random.Next(0, 8), 281, frameWidth, frameHeight);
            if (N == 501)
            {
                rect.X = (int)(centre.X + (Game1.blockWidthHeight / 2) - sourceRect.Width) + 2;
                flip = SpriteEffects.None;
                // Fixed pivot 78 pixels from the frame's left edge for the unflipped branch.
                origin.X = 78;
               
            }
            else
            {
                rect.X = (int)(centre.X - (Game1.blockWidthHeight / 2) - 2);
                flip = SpriteEffects.FlipHorizontally;
                // In the mirrored case rect.X is centre.X - blockWidthHeight / 2 - 2, so this
                // origin cancels it and the pivot's X is the cell's centre.
                origin.X = (Game1.blockWidthHeight / 2) + 2;               
            }
            // As with the cap, rect.Y + origin.Y = centre.Y + blockWidthHeight, the centre of the
            // cell below.
            origin.Y = (sourceRect.Height + (Game1.blockWidthHeight / 2));
            rect.Y = (int)(centre.Y + (Game1.blockWidthHeight / 2) - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }
    }
}
