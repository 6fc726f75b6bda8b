/*
 * Keeps a fixed pool of loaded world screens around each local player's camera and runs everything
 * that happens on them each frame: screen reallocation, lighting, water, electric currents,
 * falling trees, block targeting and block damage, plus a two-layer parallax background and the
 * draw passes. update is the per-frame entry point. It first maps each camera to the 3 × 3 block
 * of screen cells around it and recycles pool slots. It then updates the slots, the parallax and
 * the targeted block for every active player, and after that water, trees and currents. Targeting
 * writes player.activeBlockRef, which hitBlock later reads to damage or remove a block, write the
 * matching packet and restart lighting and water near it. The screen, water, current and tree
 * pools (36, 10, 20 and 8 entries) are searched for a free slot, and a request is dropped when no
 * slot is free.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Threading;

namespace _2D_World_Creator_Online {
    public class ScreenManager {
        #region Data
        /// <summary>
        /// Static and shared by every instance. It picks the random texture variants and flips each
        /// time a parallax row is refilled, so the tiles of a row can differ from one refill to the
        /// next.
        /// </summary>
        protected static Random random = new Random();
        /// <summary>
        /// Size of activeScreenArray. 36 = 4 × 9: the length of the per-camera arrays below times
        /// the nine cells each player's activeScreenLog is filled with. So four cameras whose cells
        /// do not overlap still fit in the pool.
        /// </summary>
        public const int screenPoolSize = 36;
        /// <summary>
        /// Length in milliseconds of one water period. updateWaterScreens subtracts frame
        /// milliseconds from waterTimer, and startWaterUpdate rewinds waterTimer to this value.
        /// </summary>
        private static float waterTimerDuration = 1000f;


        /// <summary>
        /// processWater as it stood at the end of the previous update. updateWaterScreens counts
        /// the timer down only when water was processed on both the previous and the current frame.
        /// </summary>
        private bool wasProcessingWater = false;
        protected static Texture2D transparent;

        protected bool flowLeft = false;
        /// <summary>
        /// update calls updateWaterScreens only while this is true. activateWaterScreen sets it, so
        /// a newly activated water screen is processed on the next frame.
        /// </summary>
        public bool processWater = false;
        protected int waterNotMoveDownCount = 0;
        /// <summary>
        /// Only its Width and Height are used, as the size of every parallax tile for placement,
        /// wrapping and culling, whatever texture the tile actually shows. The initializer reads
        /// Background.caveLayer1 when the object is built, and the constructor reads .Height and
        /// .Width, so that texture must already be assigned by then.
        /// </summary>
        private Texture2D parrallaxReferenceTexture = Background.caveLayer1;
        private WaterScreen[] waterScreens; //10 water screens is plenty. There's probably not going to be more than 5 water screens being drawn at any one time.
        /// <summary>
        /// Milliseconds left before updateWaterScreens next checks whether any water screen is
        /// still busy.
        /// </summary>
        private float waterTimer;

        /// <summary>
        /// Each layer-1 parallax tile has a position array, a texture array and a flip array, each
        /// indexed by camera with four entries. The constructor places the 1X, 2X and 3X tiles at x
        /// = -W, 0 and +W, and the 1Y and 2Y tiles at y = 0 and +H, where W and H are the reference
        /// texture's size. Each camera therefore sees a grid of tiles three wide and two high.
        /// </summary>
        private Vector2[] parallax1X1Y = new Vector2[4];
        private Texture2D[] parallaxTexture1X1Y = new Texture2D[4];
        private SpriteEffects[] parallax1X1YFlip = new SpriteEffects[4];

        private Vector2[] parallax2X1Y = new Vector2[4];
        private Texture2D[] parallaxTexture2X1Y = new Texture2D[4];
        private SpriteEffects[] parallax2X1YFlip = new SpriteEffects[4];

        private Vector2[] parallax3X1Y = new Vector2[4];
        private Texture2D[] parallaxTexture3X1Y = new Texture2D[4];
        private SpriteEffects[] parallax3X1YFlip = new SpriteEffects[4];

        /// <summary>
        /// Layer 2 uses the same six-tile grid, with its own positions and textures but no flip
        /// arrays. drawCosmeticBackground draws it before layer 1.
        /// </summary>
        private Vector2[] layer2Parallax1X1Y = new Vector2[4];
        private Texture2D[] layer2ParallaxTexture1X1Y = new Texture2D[4];

        private Vector2[] layer2Parallax2X1Y = new Vector2[4];
        private Texture2D[] layer2ParallaxTexture2X1Y = new Texture2D[4];

        private Vector2[] layer2Parallax3X1Y = new Vector2[4];
        private Texture2D[] layer2ParallaxTexture3X1Y = new Texture2D[4];

        private Vector2[] parallax1X2Y = new Vector2[4];
        private Texture2D[] parallaxTexture1X2Y = new Texture2D[4];
        private SpriteEffects[] parallax1X2YFlip = new SpriteEffects[4];

        private Vector2[] parallax2X2Y = new Vector2[4];
        private Texture2D[] parallaxTexture2X2Y = new Texture2D[4];
        private SpriteEffects[] parallax2X2YFlip = new SpriteEffects[4];

        private Vector2[] parallax3X2Y = new Vector2[4];
        private Texture2D[] parallaxTexture3X2Y = new Texture2D[4];
        private SpriteEffects[] parallax3X2YFlip = new SpriteEffects[4];

        private Vector2[] layer2Parallax1X2Y = new Vector2[4];
        private Texture2D[] layer2ParallaxTexture1X2Y = new Texture2D[4];

        private Vector2[] layer2Parallax2X2Y = new Vector2[4];
        private Texture2D[] layer2ParallaxTexture2X2Y = new Texture2D[4];

        private Vector2[] layer2Parallax3X2Y = new Vector2[4];
        private Texture2D[] layer2ParallaxTexture3X2Y = new Texture2D[4];

        /// <summary>
        /// Camera centre recorded at the end of the last setParallaxScrolling or
        /// updateParallaxScrolling call for each camera. The next update moves the tiles by the
        /// difference between this and the current centre.
        /// </summary>
        private Vector2[] oldPosition = new Vector2[4];

        /// <summary>
        /// Per-camera cloud offset, recomputed in updateParallaxScrolling from how far the camera
        /// area's bottom lies below groundLevel.
        /// </summary>
        public int[] cloudY = new int[4];

        /// <summary>
        /// Pool of loaded screens shared by all local players. A slot is active while its i and j
        /// match an entry in some active player's activeScreenLog. Inactive slots are handed to
        /// reallocate when players move.
        /// </summary>
        public ActiveScreen[] activeScreenArray = new ActiveScreen[screenPoolSize];

        /// <summary>
        /// Set once applyMovingLight has drawn a light circle into a screen. While it is set,
        /// drawLighting uses the moving-light pass and resetMovingLight has work to do.
        /// </summary>
        private bool processMovingLight = false;

        public ItemBlock tempItemBlock = new ItemBlock();

        /// <summary>
        /// True while at least one ElectricCurrent may be active. It lets updateCurrent skip the
        /// pool scan once a pass has found none active.
        /// </summary>
        private bool current = false;
        /// <summary>
        /// Fixed pool of 20 currents, reused through reallocateCurrent. A newCurrent call made
        /// while every slot is active finds no slot.
        /// </summary>
        private ElectricCurrent[] activeCurrents = new ElectricCurrent[20];

        private float layer1YMovementSpeed = 0.8f; //The y speed relative to the player
        private float layer2YMovementSpeed = 0.55f; //The y speed relative to the player

        /// <summary>
        /// Weapon type from the most recent updateActiveBlock call made with a weapon equipped. It
        /// chooses which family of selectors runs.
        /// </summary>
        private GenericWeapon.WeaponType type = GenericWeapon.WeaponType.axe;
        /// <summary>
        /// Fixed pool of eight falling trees. addFallingTree takes the first inactive entry.
        /// </summary>
        private FallingTree[] fallingTrees = new FallingTree[8];
        #endregion

        #region generic methods
        /// <summary>
        /// Because this empty constructor is private, other classes cannot create a ScreenManager
        /// except through the ContentManager overload, which fills the pools.
        /// </summary>
        private ScreenManager() {

        }

        /// <summary>
        /// Allocates every pool entry up front, so later loops can read .active on any slot. It
        /// then lays out both parallax layers for all four cameras. Layer 1 starts with smallHills
        /// in the top row and caveLayer1 in the bottom row; layer 2 uses largeHills and caveLayer2.
        /// setParallaxScrolling later replaces these starting Y values and textures per camera.
        /// </summary>
        public ScreenManager(Microsoft.Xna.Framework.Content.ContentManager Content) {
            for (int a = 0; a < activeScreenArray.Length; a++) {
                activeScreenArray[a] = new ActiveScreen();
            }

            for (int a = 0; a < activeCurrents.Length; a++) {
                activeCurrents[a] = new ElectricCurrent();
            }

            setupFallingTrees();
            setUpWaterScreens();

            // Example with a reference texture 800 wide and 600 high: the 2X tiles sit at (0, 0)
            // and (0, 600), the 1X tiles at (-800, 0) and (-800, 600), and the 3X tiles at (800,
            // 0) and (800, 600).
            for (int a = 0; a < 4; a++) {
                parallaxTexture2X1Y[a] = Background.smallHills;
                parallaxTexture2X2Y[a] = Background.caveLayer1;
                parallax2X1Y[a].X = 0;
                parallax2X1Y[a].Y = 0;
                parallax2X2Y[a].X = parallax2X1Y[a].X;
                parallax2X2Y[a].Y = parallax2X1Y[a].Y + parrallaxReferenceTexture.Height;
                parallaxTexture1X1Y[a] = Background.smallHills;
                parallaxTexture1X2Y[a] = Background.caveLayer1;
                parallax1X1Y[a].X = parallax2X1Y[a].X - parrallaxReferenceTexture.Width;
                parallax1X1Y[a].Y = 0;
                parallax1X2Y[a].X = parallax1X1Y[a].X;
                parallax1X2Y[a].Y = parallax1X1Y[a].Y + parrallaxReferenceTexture.Height;
                parallaxTexture3X1Y[a] = Background.smallHills;
                parallaxTexture3X2Y[a] = Background.caveLayer1;
                parallax3X1Y[a].X = parallax2X1Y[a].X + parrallaxReferenceTexture.Width;
                parallax3X1Y[a].Y = 0;
                parallax3X2Y[a].X = parallax3X1Y[a].X;
                parallax3X2Y[a].Y = parallax3X1Y[a].Y + parrallaxReferenceTexture.Height;

                layer2ParallaxTexture2X1Y[a] = Background.largeHills;
                layer2ParallaxTexture2X2Y[a] = Background.caveLayer2;
                layer2Parallax2X1Y[a].X = 0;
                layer2Parallax2X1Y[a].Y = 0;
                layer2Parallax2X2Y[a].X = layer2Parallax2X1Y[a].X;
                layer2Parallax2X2Y[a].Y = layer2Parallax2X1Y[a].Y + parrallaxReferenceTexture.Height;
                layer2ParallaxTexture1X1Y[a] = Background.largeHills;
                layer2ParallaxTexture1X2Y[a] = Background.caveLayer2;
                layer2Parallax1X1Y[a].X = layer2Parallax2X1Y[a].X - parrallaxReferenceTexture.Width;
                layer2Parallax1X1Y[a].Y = 0;
                layer2Parallax1X2Y[a].X = layer2Parallax1X1Y[a].X;
                layer2Parallax1X2Y[a].Y = layer2Parallax1X1Y[a].Y + parrallaxReferenceTexture.Height;
                layer2ParallaxTexture3X1Y[a] = Background.largeHills;
                layer2ParallaxTexture3X2Y[a] = Background.caveLayer2;
                layer2Parallax3X1Y[a].X = layer2Parallax2X1Y[a].X + parrallaxReferenceTexture.Width;
                layer2Parallax3X1Y[a].Y = 0;
                layer2Parallax3X2Y[a].X = layer2Parallax3X1Y[a].X;
                layer2Parallax3X2Y[a].Y = layer2Parallax3X1Y[a].Y + parrallaxReferenceTexture.Height;
            }
        }
        /// <summary>
        /// Order matters here. Screens are remapped before anything reads them. Parallax and
        /// targeting run only for active players. wasProcessingWater is written last, so the next
        /// frame's updateWaterScreens sees this frame's flag.
        /// </summary>
        public void update(GameTime gameTime) {
            //set the active screen(s)
            locateScreenPlayer(Game1.localPlayers, Game1.gameWorld);

            // Slots are updated in index order. The loop stops at the first slot whose update
            // returns true, so the slots after it are not updated this frame.
            for (int a = 0; a < activeScreenArray.Length; a++) {
                if (activeScreenArray[a].update()) {
                    break;
                }
            }

            // Player a is paired with camera a and with controllingPlayers.current[a], so the
            // three arrays must share one index per local player.
            for (int a = 0; a < Game1.localPlayers.Length; a++) {
                if (Game1.localPlayers[a].active) {
                    updateParallaxScrolling(a);
                    updateActiveBlock(Game1.localPlayers[a], Game1.controllingPlayers.current[a]);
                }
            }
            if (processWater) {
                updateWaterScreens(gameTime);
            }
            // Falling trees and currents advance every frame, whether or not water is running.
            updateFallingTrees(gameTime);
            updateCurrent();
            wasProcessingWater = processWater;
        }
        #endregion

        #region ambient lighting and static lighting
        /// <summary>
        /// Recomputes ambient lighting for pool slot i, which hitBlock passes as the slot it found
        /// for the target cell. It also recomputes a neighbouring screen when the targeted block
        /// lies within two cells of that screen's edge. Rows 0–1 of activeBlockRef[2] refresh the
        /// slot whose i is one less, and rows 8–9 the slot whose i is one more. Columns 0–1 of
        /// activeBlockRef[3] refresh j minus one, and columns 18–19 refresh j plus one.
        /// </summary>
        public void updateAmbientLightingSingleBlock(LocalPlayer player, int i) {
            activeScreenArray[i].updateAmbientLighting();

            // The row test and the column test are independent, so a block at row 0, column 19
            // refreshes two neighbours as well as its own screen.
            if (player.activeBlockRef[2] <= 1) {
                // Neighbours are matched by i and j across every slot, active or not, and only the
                // first match is refreshed.
                for (int a = 0; a < activeScreenArray.Length; a++) {
                    if (activeScreenArray[a].i == player.activeBlockRef[0] - 1 && activeScreenArray[a].j == player.activeBlockRef[1]) {
                        activeScreenArray[a].updateAmbientLighting();
                        break;
                    }
                }
            }
            else if (player.activeBlockRef[2] >= 8) {
                for (int a = 0; a < activeScreenArray.Length; a++) {
                    if (activeScreenArray[a].i == player.activeBlockRef[0] + 1 && activeScreenArray[a].j == player.activeBlockRef[1]) {
                        activeScreenArray[a].updateAmbientLighting();
                        break;
                    }
                }
            }
            if (player.activeBlockRef[3] <= 1) {
                for (int a = 0; a < activeScreenArray.Length; a++) {
                    if (activeScreenArray[a].i == player.activeBlockRef[0] && activeScreenArray[a].j == player.activeBlockRef[1] - 1) {
                        activeScreenArray[a].updateAmbientLighting();
                        break;
                    }
                }
            }
            else if (player.activeBlockRef[3] >= 18) {
                for (int a = 0; a < activeScreenArray.Length; a++) {
                    if (activeScreenArray[a].i == player.activeBlockRef[0] && activeScreenArray[a].j == player.activeBlockRef[1] + 1) {
                        activeScreenArray[a].updateAmbientLighting();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Variant that takes the cell itself instead of a pool index. It first finds the active
        /// slot holding i, j, then applies the edge rule from updateAmbientLightingSingleBlock to k
        /// (like activeBlockRef[2]) and to l (like activeBlockRef[3]). The neighbour searches do
        /// not check the active flag. If no active slot holds i, j, nothing is updated.
        /// </summary>
        public void updateAmbientLightingSingleBlockRemote(int i, int j, int k, int l) {
            for (int a = 0; a < activeScreenArray.Length; a++) {
                if (activeScreenArray[a].active && activeScreenArray[a].i == i && activeScreenArray[a].j == j) {
                    activeScreenArray[a].updateAmbientLighting();

                    if (k <= 1) {
                        for (int b = 0; b < activeScreenArray.Length; b++) {
                            if (activeScreenArray[b].i == i - 1 && activeScreenArray[b].j == j) {
                                activeScreenArray[b].updateAmbientLighting();
                                break;
                            }
                        }
                    }
                    else if (k >= 8) {
                        for (int b = 0; b < activeScreenArray.Length; b++) {
                            if (activeScreenArray[b].i == i + 1 && activeScreenArray[b].j == j) {
                                activeScreenArray[b].updateAmbientLighting();
                                break;
                            }
                        }
                    }
                    if (l <= 1) {
                        for (int b = 0; b < activeScreenArray.Length; b++) {
                            if (activeScreenArray[b].i == i && activeScreenArray[b].j == j - 1) {
                                activeScreenArray[b].updateAmbientLighting();
                                break;
                            }
                        }
                    }
                    else if (l >= 18) {
                        for (int b = 0; b < activeScreenArray.Length; b++) {
                            if (activeScreenArray[b].i == i && activeScreenArray[b].j == j + 1) {
                                activeScreenArray[b].updateAmbientLighting();
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes ambient lighting for every active slot. locateScreenPlayer calls it right
        /// after slots are reassigned, so newly loaded screens are included.
        /// </summary>
        public void updateAmbientLighting() {
            for (int a = 0; a < activeScreenArray.Length; a++) {
                if (activeScreenArray[a].active) {
                    activeScreenArray[a].updateAmbientLighting();
                }
            }
        }

        /// <summary>
        /// Works in two passes: every active slot is reset before any slot recomputes. No screen's
        /// reset can therefore run after another screen's recomputation has begun. hitBlock,
        /// checkTreeFall and locateScreenPlayer call this after changes.
        /// </summary>
        public void updateStaticLighting() {
            for (int a = 0; a < activeScreenArray.Length; a++) {
                if (activeScreenArray[a].active) {
                    activeScreenArray[a].resetStaticLighting();
                }
            }
            for (int a = 0; a < activeScreenArray.Length; a++) {
                if (activeScreenArray[a].active) {
                    activeScreenArray[a].updateStaticLighting();
                }
            }
        }

        /// <summary>
        /// Draws a moving light circle into the first slot whose i and j match, whether or not that
        /// slot is active, and marks moving lighting as in use. If no slot matches, nothing is
        /// drawn and the flag keeps its value.
        /// </summary>
        public void applyMovingLight(int i, int j, int k, int l, int radius) {
            for (int a = 0; a < activeScreenArray.Length; a++) {
                if (activeScreenArray[a].i == i && activeScreenArray[a].j == j) {
                    processMovingLight = true;
                    activeScreenArray[a].createMovingLightingCircle(k, l, radius);
                    return;
                }
            }
        }

        /// <summary>
        /// Same as the overload above, but passes a colour through to createMovingLightingCircle.
        /// </summary>
        public void applyMovingLight(int i, int j, int k, int l, int radius, Color color) {
            for (int a = 0; a < activeScreenArray.Length; a++) {
                if (activeScreenArray[a].i == i && activeScreenArray[a].j == j) {
                    processMovingLight = true;
                    activeScreenArray[a].createMovingLightingCircle(k, l, radius, color);
                    return;
                }
            }
        }
        /// <summary>
        /// Clears the moving lighting of every active slot, but only when a circle has been applied
        /// since the last reset; with the flag false this call does nothing. Once the flag is
        /// cleared, drawLighting goes back to the static pass.
        /// </summary>
        public void resetMovingLight() {
            if (processMovingLight) {
                processMovingLight = false;
                for (int a = 0; a < activeScreenArray.Length; a++) {
                    if (activeScreenArray[a].active) {
                        activeScreenArray[a].resetMovingLighting();
                    }
                }
            }
        }
        #endregion

        #region water movement
        private void moveWater() {
            Thread.CurrentThread.SetProcessorAffinity(new int[] { 3 }); //runs on core 3
            processWater = false;

            waterNotMoveDownCount++;

            flowLeft = (flowLeft ? false : true);
            

            for (int a = 0; a < activeScreenArray.Length; a++) {
                if (activeScreenArray[a].active) {
                    for (int b = 9; b >= 0; b--) {
                        for (int c = 0; c < 20; c++) {
                            bool moved = false;
                            if (activeScreenArray[a].foregroundBlocks[b,c].type == FrontBlock.BlockType.liquid) {
                                int reference = Game1.gameWorld.getBlockReference(activeScreenArray[a].i, activeScreenArray[a].j, b, c, 0);
                                int above = Game1.gameWorld.getBlockReferenceWater(activeScreenArray[a].i, activeScreenArray[a].j, b + 1, c, 0);

                                if (above > -1 && above < 10) {
                                    waterNotMoveDownCount = 0;
                                    moved = true;
                                    int space = 10 - above;

                                    if (reference >= space) {
                                        above += space;
                                        reference -= space;
                                    }
                                    else {
                                        above += reference;
                                        reference = 0;
                                    }
                                    Game1.gameWorld.changeBlockRefWater(activeScreenArray[a].i, activeScreenArray[a].j, b + 1, c, 0, above);
                                }
                                if (reference > 0) {
                                    int left = Game1.gameWorld.getBlockReferenceWater(activeScreenArray[a].i, activeScreenArray[a].j, b, c - 1, 0);
                                    int right = Game1.gameWorld.getBlockReferenceWater(activeScreenArray[a].i, activeScreenArray[a].j, b, c + 1, 0);
                                    if (left > -1 && left < 10 && left < reference) {
                                        moved = true;
                                        if (right > -1 && right < 10 && right < reference) {

                                            int halfway = (left + reference + right) / 3;
                                            int remainder = (left + reference + right) % 3;
                                            reference = halfway;
                                            if (flowLeft) {
                                                left = halfway + remainder;
                                                if (left > 10)
                                                    left = 10;
                                                right = halfway;
                                            }
                                            else {
                                                right = halfway + remainder;
                                                if (right > 10)
                                                    right = 10;
                                                left = halfway;
                                            }

                                            Game1.gameWorld.changeBlockRefWater(activeScreenArray[a].i, activeScreenArray[a].j, b, c - 1, 0, left);
                                            Game1.gameWorld.changeBlockRefWater(activeScreenArray[a].i, activeScreenArray[a].j, b, c + 1, 0, right);
                                        }
                                        else {

                                            int halfway = (left + reference) / 2;
                                            int remainder = (left + reference) % 2;
                                            reference = halfway;
                                            left = halfway + remainder;

                                            Game1.gameWorld.changeBlockRefWater(activeScreenArray[a].i, activeScreenArray[a].j, b, c - 1, 0, left);
                                        }

                                    }
                                    else if (right > -1 && right < 10 && right < reference) {
                                        moved = true;
                                        int halfway = (right + reference) / 2;
                                        int remainder = (right + reference) % 2;
                                        reference = halfway;
                                        right = halfway + remainder;

                                        Game1.gameWorld.changeBlockRefWater(activeScreenArray[a].i, activeScreenArray[a].j, b, c + 1, 0, right);
                                    }
                                }

                                if (moved) {
                                    if (waterNotMoveDownCount < 300) {
                                        processWater = true;
                                    }
                                    Game1.gameWorld.changeBlockRefWater(activeScreenArray[a].i, activeScreenArray[a].j, b, c, 0, reference);
                                }
                            }
                        }
                    }
                }
            }
            Game1.backgroundThreadOccupiedProcessor3 = false;
        }

        /// <summary>
        /// Fills the ten-entry water screen pool once, at construction; activateWaterScreen hands
        /// out slots from it.
        /// </summary>
        private void setUpWaterScreens() {
            waterScreens = new WaterScreen[10];
            for (int a = 0; a < waterScreens.Length; a++) {
                waterScreens[a] = new WaterScreen();
            }
        }

        private void startWaterUpdate() {
            processWater = true;
            waterNotMoveDownCount = 0;
        }

        /// <summary>
        /// Moves an out-of-range block position into the neighbouring screen once: k in steps of 10
        /// per screen and l in steps of 20. It gives up if the position still falls outside.
        /// Example: i = 3, k = -1 becomes i = 2, k = 9, but at i = 0 the same k stays -1 and the
        /// call returns. On success, the idle timer is rewound to a full period and screen i, j is
        /// activated.
        /// </summary>
        public void startWaterUpdate(int i, int j, int k, int l) {
            if (k < 0 && i > 0) {
                k = k + 10;
                i--;
            }
            // The wrap never moves past the world edge: at the last screen row, k stays at 10 or
            // more and the check below rejects it.
            if (k >= 10 && i < Game1.screensHigh - 1) {
                k = k - 10;
                i++;
            }
            if (l < 0 && j > 0) {
                l = l + 20;
                j--;
            }
            if (l >= 20 && j < Game1.screensWide - 1) {
                l = l - 20;
                j++;
            }
            // Rejects positions at the world edge that the wrap could not move, and offsets larger
            // than one screen.
            if (k < 0 || k >= 10 || l < 0 || l >= 20) {
                return;
            }

            waterTimer = waterTimerDuration;

            activateWaterScreen(i, j);
        }

        /// <summary>
        /// Activates water simulation for screen i, j. Cells outside the world are ignored, and a
        /// cell that already has an active water screen is not added twice. processWater is set
        /// before the free-slot search, so it ends up true even when all ten slots are busy and no
        /// slot takes the cell.
        /// </summary>
        public void activateWaterScreen(int i, int j) {
            if (i < 0 || i >= Game1.screensHigh || j < 0 || j >= Game1.screensWide) {
                return;
            }
            // First pass: return if this cell already has an active water screen.
            for (int b = 0; b < waterScreens.Length; b++) {
                if (waterScreens[b].active) {

                    if (waterScreens[b].i == i && waterScreens[b].j == j) {
                        return;
                    }
                }
            }
            processWater = true;
            // Second pass: the first inactive slot takes the cell.
            for (int b = 0; b < waterScreens.Length; b++) {
                if (!waterScreens[b].active) {

                    waterScreens[b].activate(i, j);
                    return;
                }
            }
        }

        /// <summary>
        /// Runs one water step per frame. processWater ends up true when any water screen is
        /// active. WaterScreen.flowLeft flips on every call, so its value alternates between
        /// successive steps. While water has been running on consecutive frames, the timer counts
        /// down. When it reaches zero, the timer restarts and a check decides whether water keeps
        /// running.
        /// </summary>
        private void updateWaterScreens(GameTime gameTime) {
            processWater = false;
            WaterScreen.flowLeft = !WaterScreen.flowLeft;
            for (int b = 0; b < waterScreens.Length; b++) {
                if (waterScreens[b].active) {
                    waterScreens[b].update();
                    processWater = true;
                }
            }

            if (processWater && wasProcessingWater) {
                // ElapsedGameTime.Milliseconds is the millisecond part of the frame time. At 60
                // frames per second about 16 comes off each frame, so a 1000 ms period lasts
                // roughly 60 frames.
                waterTimer -= gameTime.ElapsedGameTime.Milliseconds;

                if (waterTimer <= 0) {
                    waterTimer = waterTimerDuration;
                    processWater = false;
                    for (int a = 0; a < waterScreens.Length; a++) {
                        // Example: if one active water screen still reports elapsedCycles of 2,
                        // every water screen stays active for another period. Only when none
                        // reports more than 1 are all ten slots switched off together, and
                        // processWater stays false until the next activation.
                        if (waterScreens[a].active && waterScreens[a].elapsedCycles > 1) {
                            processWater = true;
                            break;
                        }
                    }
                    if (!processWater) {
                        for (int a = 0; a < waterScreens.Length; a++) {
                            waterScreens[a].active = false;
                        }
                    }
                }
            }
        }
        #endregion

        #region current movment
        /// <summary>
        /// Starts a current in the first free slot of activeCurrents. current is set even when all
        /// 20 slots are busy and the request is dropped; updateCurrent then clears it on its next
        /// pass if nothing is active.
        /// </summary>
        public void newCurrent(int i, int j, int k, int l, int wireRef) {
            current = true;
            for (int a = 0; a < activeCurrents.Length; a++) {
                if (!activeCurrents[a].active) {
                    activeCurrents[a].reallocateCurrent(i, j, k, l, wireRef);
                    return;
                }
            }
        }

        /// <summary>
        /// Updates every active current while the flag is set. The flag is cleared first and set
        /// again by any active slot. So a single pass that finds none active stops all scanning
        /// until newCurrent is called again.
        /// </summary>
        private void updateCurrent() {
            if (current) {
                current = false;
                for (int a = 0; a < activeCurrents.Length; a++) {
                    if (activeCurrents[a].active) {
                        current = true;
                        activeCurrents[a].update();
                    }
                }
            }
        }
        #endregion

        #region parallaxscrolling stuff
        /// <summary>
        /// Places camera i's parallax rows from scratch. layerY measures camera centre Y plus the
        /// viewport height minus groundLevel, in units of H / speed. Its whole part picks textures
        /// and its fraction offsets the top row, with the second row one tile below. The counts
        /// choose textures: below zero, none; zero, the smallHills / forestLayer1Second pair; above
        /// zero, the caveLayer1 pair.
        /// </summary>
        public void setParallaxScrolling(int i) {
            float layerY = Game1.cameraArray[i].getCentre.Y + Game1.standardSizeViewport.Height - Game1.groundLevel;
            // Example with H = 500: the divisor is 500 / 0.8 = 625. A camera term of 1000 gives
            // layerY = 1.6, layerScreen = 1, a top row at -0.6 × 500 = -300 and a second row at
            // 200. Both rows then get caveLayer1 textures.
            layerY /= parrallaxReferenceTexture.Height / layer1YMovementSpeed; //movement speed
            int layerScreen = (int)(layerY / 1);
            layerY = layerY % 1;
            parallax1X1Y[i].Y = -layerY * parrallaxReferenceTexture.Height;
            // A negative layerY keeps a negative fraction, because the cast truncates toward zero
            // and % keeps the sign. That pushes the row below 0. Example with H = 500: a camera
            // term of -250 gives layerY = -0.4, layerScreen 0 and Y = 200. This branch turns those
            // into layerScreen -1 and Y = -300, so the top row gets no texture and the second row,
            // with a count of 0, gets the hills pair.
            if (parallax1X1Y[i].Y > 0) {
                layerScreen--;
                parallax1X1Y[i].Y -= parrallaxReferenceTexture.Height;
            }
            parallax2X1Y[i].Y = parallax1X1Y[i].Y;
            parallax3X1Y[i].Y = parallax1X1Y[i].Y;
            parallax1X2Y[i].Y = parallax1X1Y[i].Y + parrallaxReferenceTexture.Height;
            parallax2X2Y[i].Y = parallax1X2Y[i].Y;
            parallax3X2Y[i].Y = parallax1X2Y[i].Y;

            // drawCosmeticBackground skips null textures, so rows whose count is below zero draw
            // nothing. The cave branch leaves the flip arrays unchanged.
            if (layerScreen < 0) {
                parallaxTexture1X1Y[i] = null;
                parallaxTexture2X1Y[i] = null;
                parallaxTexture3X1Y[i] = null;
            }
            else if (layerScreen == 0) {
                parallax1X1YFlip[i] = SpriteEffects.None;
                parallax2X1YFlip[i] = SpriteEffects.None;
                parallax3X1YFlip[i] = SpriteEffects.None;
                // Each of the three tiles picks its variant with its own coin flip from the shared
                // Random, so one row can mix both textures.
                parallaxTexture1X1Y[i] = (random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second);
                parallaxTexture2X1Y[i] = (random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second);
                parallaxTexture3X1Y[i] = (random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second);
            }
            else {
                parallaxTexture1X1Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt);
                parallaxTexture2X1Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt);
                parallaxTexture3X1Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt);
            }


            if (layerScreen + 1 < 0) {
                parallaxTexture1X2Y[i] = null;
                parallaxTexture2X2Y[i] = null;
                parallaxTexture3X2Y[i] = null;
            }
            else if (layerScreen + 1 == 0) {
                parallax1X2YFlip[i] = SpriteEffects.None;
                parallax2X2YFlip[i] = SpriteEffects.None;
                parallax3X2YFlip[i] = SpriteEffects.None;
                parallaxTexture1X2Y[i] = (random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second);
                parallaxTexture2X2Y[i] = (random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second);
                parallaxTexture3X2Y[i] = (random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second);
            }
            else {
                parallaxTexture1X2Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt);
                parallaxTexture2X2Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt);
                parallaxTexture3X2Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt);
            }
                
            
            /* layer 2 */


            layerY = Game1.cameraArray[i].getCentre.Y + Game1.standardSizeViewport.Height - Game1.groundLevel;
            layerY /= parrallaxReferenceTexture.Height / layer2YMovementSpeed; //movement speed
            layerScreen = (int)(layerY / 1);
            layerY = layerY % 1;
            // For the same camera position, layer 2 sits 100 pixels higher than layer 1. The same
            // correction for Y > 0 follows.
            layer2Parallax1X1Y[i].Y = -layerY * parrallaxReferenceTexture.Height - 100;
            if (layer2Parallax1X1Y[i].Y > 0) {
                layerScreen--;
                layer2Parallax1X1Y[i].Y -= parrallaxReferenceTexture.Height;
            }
            layer2Parallax2X1Y[i].Y = layer2Parallax1X1Y[i].Y;
            layer2Parallax3X1Y[i].Y = layer2Parallax1X1Y[i].Y;
            layer2Parallax1X2Y[i].Y = layer2Parallax1X1Y[i].Y + parrallaxReferenceTexture.Height;
            layer2Parallax2X2Y[i].Y = layer2Parallax1X2Y[i].Y;
            layer2Parallax3X2Y[i].Y = layer2Parallax1X2Y[i].Y;
            if (layerScreen < 0) {
                layer2ParallaxTexture1X1Y[i] = null;
                layer2ParallaxTexture2X1Y[i] = null;
                layer2ParallaxTexture3X1Y[i] = null;
            }
            else if (layerScreen == 0) {
                layer2ParallaxTexture1X1Y[i] = (random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second);
                layer2ParallaxTexture2X1Y[i] = (random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second);
                layer2ParallaxTexture3X1Y[i] = (random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second);
            }
            else {
                layer2ParallaxTexture1X1Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt);
                layer2ParallaxTexture2X1Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt);
                layer2ParallaxTexture3X1Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt);
            }
            if (layerScreen + 1 < 0) {
                layer2ParallaxTexture1X2Y[i] = null;
                layer2ParallaxTexture2X2Y[i] = null;
                layer2ParallaxTexture3X2Y[i] = null;
            }
            else if (layerScreen + 1 == 0) {
                layer2ParallaxTexture1X2Y[i] = (random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second);
                layer2ParallaxTexture2X2Y[i] = (random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second);
                layer2ParallaxTexture3X2Y[i] = (random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second);
            }
            else {
                layer2ParallaxTexture1X2Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt);
                layer2ParallaxTexture2X2Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt);
                layer2ParallaxTexture3X2Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt);
            }

            // Recorded after both layers are placed, so updateParallaxScrolling measures movement
            // from this position.
            oldPosition[i] = Game1.cameraArray[i].getCentre;
        }

        /// <summary>
        /// Per-frame scrolling for camera i. Tiles move by the camera's movement since oldPosition:
        /// layer 1 at 0.8 of the vertical and 0.5 of the horizontal movement, layer 2 at 0.55 and
        /// 0.25. Tiles that leave the viewport are then moved to the far side of their grid. Rows
        /// that wrap vertically get new textures, chosen from the camera's height relative to
        /// groundLevel.
        /// </summary>
        public void updateParallaxScrolling(int i) {
            // cloudY falls by half of each pixel the camera area's bottom moves below groundLevel,
            // less the viewport height times the camera's parallaxYMod. Example: a bottom 200
            // below groundLevel with parallaxYMod 0 gives -100.
            cloudY[i] = (int)(-((Game1.cameraArray[i].getCameraArea.Bottom - Game1.groundLevel) * 0.5f) - Game1.standardSizeViewport.Height * Game1.cameraArray[i].parallaxYMod);
            // The vertical difference is cast to a whole number before scaling, while the
            // horizontal one below stays fractional. A camera moving down 10 pixels moves layer 1
            // up by 8 and layer 2 up by 5.5.
            int yDifference = (int)(oldPosition[i].Y - Game1.cameraArray[i].getCentre.Y);
            parallax1X1Y[i].Y += yDifference * layer1YMovementSpeed;
            // Only the 1X tile of each row accumulates vertical movement. The 2X and 3X tiles copy
            // its Y, so the tiles of a row stay level with one another.
            parallax2X1Y[i].Y = parallax1X1Y[i].Y;
            parallax3X1Y[i].Y = parallax1X1Y[i].Y;
            parallax1X2Y[i].Y += yDifference * layer1YMovementSpeed;
            parallax2X2Y[i].Y = parallax1X2Y[i].Y;
            parallax3X2Y[i].Y = parallax1X2Y[i].Y;
            layer2Parallax1X1Y[i].Y += yDifference * layer2YMovementSpeed;
            layer2Parallax2X1Y[i].Y = layer2Parallax1X1Y[i].Y;
            layer2Parallax3X1Y[i].Y = layer2Parallax1X1Y[i].Y;
            layer2Parallax1X2Y[i].Y += yDifference * layer2YMovementSpeed;
            layer2Parallax2X2Y[i].Y = layer2Parallax1X2Y[i].Y;
            layer2Parallax3X2Y[i].Y = layer2Parallax1X2Y[i].Y;

            float xDifference = oldPosition[i].X - Game1.cameraArray[i].getCentre.X;
            // Each column accumulates horizontal movement on its own, and its second-row tile
            // copies its X, so each column stays stacked.
            parallax1X1Y[i].X += xDifference * 0.5f;
            parallax1X2Y[i].X = parallax1X1Y[i].X;
            parallax2X1Y[i].X += xDifference * 0.5f;
            parallax2X2Y[i].X = parallax2X1Y[i].X;
            parallax3X1Y[i].X += xDifference * 0.5f;
            parallax3X2Y[i].X = parallax3X1Y[i].X;
            layer2Parallax1X1Y[i].X += xDifference * 0.25f;
            layer2Parallax1X2Y[i].X = layer2Parallax1X1Y[i].X;
            layer2Parallax2X1Y[i].X += xDifference * 0.25f;
            layer2Parallax2X2Y[i].X = layer2Parallax2X1Y[i].X;
            layer2Parallax3X1Y[i].X += xDifference * 0.25f;
            layer2Parallax3X2Y[i].X = layer2Parallax3X1Y[i].X;


            // Horizontal wrapping keeps the three columns edge to edge in the cyclic order 1, 2,
            // 3. A column whose right edge passes x = 0 moves to the right of the column before it
            // in that cycle. Example with W = 800 and columns at -800, 0 and 800: a camera step of
            // 20 to the right shifts them by -10, column 1 ends at -810, and it jumps to 790 + 800
            // = 1590.
            if (parallax1X1Y[i].X + parrallaxReferenceTexture.Width < 0) {
                parallax1X1Y[i].X = parallax3X1Y[i].X + parrallaxReferenceTexture.Width;
                parallax1X2Y[i].X = parallax1X1Y[i].X;
            }
            if (parallax2X1Y[i].X + parrallaxReferenceTexture.Width < 0) {
                parallax2X1Y[i].X = parallax1X1Y[i].X + parrallaxReferenceTexture.Width;
                parallax2X2Y[i].X = parallax2X1Y[i].X;
            }
            if (parallax3X1Y[i].X + parrallaxReferenceTexture.Width < 0) {
                parallax3X1Y[i].X = parallax2X1Y[i].X + parrallaxReferenceTexture.Width;
                parallax3X2Y[i].X = parallax3X1Y[i].X;
            }
            // Mirror rule: a column whose left edge passes the viewport's right edge moves one
            // width to the left of the column after it in the cycle.
            if (parallax1X1Y[i].X > Game1.standardSizeViewport.Bounds.Right) {
                parallax1X1Y[i].X = parallax2X1Y[i].X - parrallaxReferenceTexture.Width;
                parallax1X2Y[i].X = parallax1X1Y[i].X;
            }
            if (parallax2X1Y[i].X > Game1.standardSizeViewport.Bounds.Right) {
                parallax2X1Y[i].X = parallax3X1Y[i].X - parrallaxReferenceTexture.Width;
                parallax2X2Y[i].X = parallax2X1Y[i].X;
            }
            if (parallax3X1Y[i].X > Game1.standardSizeViewport.Bounds.Right) {
                parallax3X1Y[i].X = parallax1X1Y[i].X - parrallaxReferenceTexture.Width;
                parallax3X2Y[i].X = parallax3X1Y[i].X;
            }
            // When the top row has scrolled fully above the viewport, it moves one tile below the
            // second row, so the two rows swap. It then receives textures for its new place.
            // layer1ScreensFromGround is called with top false, which adds 2 to the tile count for
            // that lower place.
            if (parallax1X1Y[i].Y + parrallaxReferenceTexture.Height < 0) {
                parallax1X1Y[i].Y = parallax1X2Y[i].Y + parrallaxReferenceTexture.Height;
                parallax2X1Y[i].Y = parallax1X1Y[i].Y;
                parallax3X1Y[i].Y = parallax1X1Y[i].Y;
                int tempScreen, tempScreen2;
                int screenRef;
                tempScreen = (int)(Game1.cameraArray[i].getCentre.Y / 400);
                tempScreen2 = (int)(Game1.cameraArray[i].getCentre.X / 800) + 2;
                if (tempScreen >= Game1.screensHigh)
                    tempScreen = Game1.screensHigh - 1;
                else if (tempScreen < 0)
                    tempScreen = 0;

                if (tempScreen2 >= Game1.screensWide)
                    tempScreen2 = Game1.screensWide - 1;
                else if (tempScreen2 < 0)
                    tempScreen2 = 0;
                screenRef = Game1.gameWorld.worldScreens[tempScreen, tempScreen2].screenRef; //set a temporary screen reference to use outside the active screens
                
                tempScreen = layer1ScreensFromGround(i, false);
                // Same three cases as in setParallaxScrolling: a negative count means no texture,
                // zero means the hills pair with no flip, and a positive count means the cave
                // pair.
                if (tempScreen < 0) {
                    parallaxTexture1X1Y[i] = null;
                    parallaxTexture2X1Y[i] = null;
                    parallaxTexture3X1Y[i] = null;
                }
                else if (tempScreen == 0) {
                    parallax1X1YFlip[i] = SpriteEffects.None;
                    parallax2X1YFlip[i] = SpriteEffects.None;
                    parallax3X1YFlip[i] = SpriteEffects.None;
                    parallaxTexture1X1Y[i] = (random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second);
                    parallaxTexture2X1Y[i] = (random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second);
                    parallaxTexture3X1Y[i] = (random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second);
                }
                else {
                    // screenRef is reused here as a random value from 0 to 2. It picks no flip, a
                    // horizontal flip or a vertical flip for each cave tile independently.
                    screenRef = random.Next(0, 3);
                    parallax1X1YFlip[i] = (screenRef == 0 ? SpriteEffects.None : (screenRef == 1 ? 
                        SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically));
                    screenRef = random.Next(0, 3);
                    parallax2X1YFlip[i] = (screenRef == 0 ? SpriteEffects.None : (screenRef == 1 ? 
                        SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically));
                    screenRef = random.Next(0, 3);
                    parallax3X1YFlip[i] = (screenRef == 0 ? SpriteEffects.None : (screenRef == 1 ? 
                        SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically));
                    parallaxTexture1X1Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt);
                    parallaxTexture2X1Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt);
                    parallaxTexture3X1Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt);
                }
            }
            else if (parallax1X1Y[i].Y > Game1.standardSizeViewport.Height) {
                parallax1X1Y[i].Y = parallax1X2Y[i].Y - parrallaxReferenceTexture.Height;
                parallax2X1Y[i].Y = parallax1X1Y[i].Y;
                parallax3X1Y[i].Y = parallax1X1Y[i].Y;
                int tempScreen, tempScreen2;
                int screenRef;
                tempScreen = (int)(Game1.cameraArray[i].getCentre.Y / 400);
                tempScreen2 = (int)(Game1.cameraArray[i].getCentre.X / 800) - 2;
                if (tempScreen >= Game1.screensHigh)
                    tempScreen = Game1.screensHigh - 1;
                else if (tempScreen < 0)
                    tempScreen = 0;

                if (tempScreen2 >= Game1.screensWide)
                    tempScreen2 = Game1.screensWide - 1;
                else if (tempScreen2 < 0)
                    tempScreen2 = 0;
                screenRef = Game1.gameWorld.worldScreens[tempScreen, tempScreen2].screenRef;
                
                tempScreen = layer1ScreensFromGround(i, true);
                if (tempScreen < 0) {
                    parallaxTexture1X1Y[i] = null;
                    parallaxTexture2X1Y[i] = null;
                    parallaxTexture3X1Y[i] = null;
                }
                else if (tempScreen == 0) {
                    parallax1X1YFlip[i] = SpriteEffects.None;
                    parallax2X1YFlip[i] = SpriteEffects.None;
                    parallax3X1YFlip[i] = SpriteEffects.None;
                    parallaxTexture1X1Y[i] = (random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second);
                    parallaxTexture2X1Y[i] = (random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second);
                    parallaxTexture3X1Y[i] = (random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second);
                }
                else {
                    screenRef = random.Next(0, 3);
                    parallax1X1YFlip[i] = (screenRef == 0 ? SpriteEffects.None : (screenRef == 1 ? 
                        SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically));
                    screenRef = random.Next(0, 3);
                    parallax2X1YFlip[i] = (screenRef == 0 ? SpriteEffects.None : (screenRef == 1 ? 
                        SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically));
                    screenRef = random.Next(0, 3);
                    parallax3X1YFlip[i] = (screenRef == 0 ? SpriteEffects.None : (screenRef == 1 ? 
                        SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically));
                    parallaxTexture1X1Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt);
                    parallaxTexture2X1Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt);
                    parallaxTexture3X1Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt);
                }
            }
            // The second row wraps the same way relative to the top row. It uses top false when it
            // moves below the top row and top true when it moves above it.
            if (parallax1X2Y[i].Y + parrallaxReferenceTexture.Height < 0) {
                parallax1X2Y[i].Y = parallax1X1Y[i].Y + parrallaxReferenceTexture.Height;
                parallax2X2Y[i].Y = parallax1X2Y[i].Y;
                parallax3X2Y[i].Y = parallax1X2Y[i].Y;
                int tempScreen, tempScreen2;
                int screenRef;
                tempScreen = (int)(Game1.cameraArray[i].getCentre.Y / 400);
                tempScreen2 = (int)(Game1.cameraArray[i].getCentre.X / 800) + 2;
                if (tempScreen >= Game1.screensHigh)
                    tempScreen = Game1.screensHigh - 1;
                else if (tempScreen < 0)
                    tempScreen = 0;

                if (tempScreen2 >= Game1.screensWide)
                    tempScreen2 = Game1.screensWide - 1;
                else if (tempScreen2 < 0)
                    tempScreen2 = 0;
                screenRef = Game1.gameWorld.worldScreens[tempScreen, tempScreen2].screenRef; 

                tempScreen = layer1ScreensFromGround(i, false);
                if (tempScreen < 0) {
                    parallaxTexture1X2Y[i] = null;
                    parallaxTexture2X2Y[i] = null;
                    parallaxTexture3X2Y[i] = null;
                }
                else if (tempScreen == 0) {
                    parallax1X2YFlip[i] = SpriteEffects.None;
                    parallax2X2YFlip[i] = SpriteEffects.None;
                    parallax3X2YFlip[i] = SpriteEffects.None;
                    parallaxTexture1X2Y[i] = (random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second);
                    parallaxTexture2X2Y[i] = (random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second);
                    parallaxTexture3X2Y[i] = (random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second);
                }
                else {
                    screenRef = random.Next(0, 3);
                    parallax1X2YFlip[i] = (screenRef == 0 ? SpriteEffects.None : (screenRef == 1 ? 
                        SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically));
                    screenRef = random.Next(0, 3);
                    parallax2X2YFlip[i] = (screenRef == 0 ? SpriteEffects.None : (screenRef == 1 ? 
                        SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically));
                    screenRef = random.Next(0, 3);
                    parallax3X2YFlip[i] = (screenRef == 0 ? SpriteEffects.None : (screenRef == 1 ? 
                        SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically));
                    parallaxTexture1X2Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt);
                    parallaxTexture2X2Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt);
                    parallaxTexture3X2Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt);
                }
                
            }
            else if (parallax1X2Y[i].Y > Game1.standardSizeViewport.Height) {
                parallax1X2Y[i].Y = parallax1X1Y[i].Y - parrallaxReferenceTexture.Height;
                parallax2X2Y[i].Y = parallax1X2Y[i].Y;
                parallax3X2Y[i].Y = parallax1X2Y[i].Y;
                int tempScreen, tempScreen2;
                int screenRef;
                tempScreen = (int)(Game1.cameraArray[i].getCentre.Y / 400);
                tempScreen2 = (int)(Game1.cameraArray[i].getCentre.X / 800) - 2;
                if (tempScreen >= Game1.screensHigh)
                    tempScreen = Game1.screensHigh - 1;
                else if (tempScreen < 0)
                    tempScreen = 0;

                if (tempScreen2 >= Game1.screensWide)
                    tempScreen2 = Game1.screensWide - 1;
                else if (tempScreen2 < 0)
                    tempScreen2 = 0;
                screenRef = Game1.gameWorld.worldScreens[tempScreen, tempScreen2].screenRef; 
                
                tempScreen = layer1ScreensFromGround(i, true);
                if (tempScreen < 0) {
                    parallaxTexture1X2Y[i] = null;
                    parallaxTexture2X2Y[i] = null;
                    parallaxTexture3X2Y[i] = null;
                }
                else if (tempScreen == 0) {
                    parallax1X2YFlip[i] = SpriteEffects.None;
                    parallax2X2YFlip[i] = SpriteEffects.None;
                    parallax3X2YFlip[i] = SpriteEffects.None;
                    parallaxTexture1X2Y[i] = (random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second);
                    parallaxTexture2X2Y[i] = (random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second);
                    parallaxTexture3X2Y[i] = (random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second);
                }
                else {
                    screenRef = random.Next(0, 3);
                    parallax1X2YFlip[i] = (screenRef == 0 ? SpriteEffects.None : (screenRef == 1 ? 
                        SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically));
                    screenRef = random.Next(0, 3);
                    parallax2X2YFlip[i] = (screenRef == 0 ? SpriteEffects.None : (screenRef == 1 ? 
                        SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically));
                    screenRef = random.Next(0, 3);
                    parallax3X2YFlip[i] = (screenRef == 0 ? SpriteEffects.None : (screenRef == 1 ? 
                        SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically));
                    parallaxTexture1X2Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt);
                    parallaxTexture2X2Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt);
                    parallaxTexture3X2Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt);
                }
            }

            // Layer 2 wraps horizontally with the same column cycle as layer 1, but moves at half
            // of layer 1's horizontal speed.
            if (layer2Parallax1X1Y[i].X + parrallaxReferenceTexture.Width < 0) {
                layer2Parallax1X1Y[i].X = layer2Parallax3X1Y[i].X + parrallaxReferenceTexture.Width;
                layer2Parallax1X2Y[i].X = layer2Parallax1X1Y[i].X;
            }
            if (layer2Parallax2X1Y[i].X + parrallaxReferenceTexture.Width < 0) {
                layer2Parallax2X1Y[i].X = layer2Parallax1X1Y[i].X + parrallaxReferenceTexture.Width;
                layer2Parallax2X2Y[i].X = layer2Parallax2X1Y[i].X;
            }
            if (layer2Parallax3X1Y[i].X + parrallaxReferenceTexture.Width < 0) {
                layer2Parallax3X1Y[i].X = layer2Parallax2X1Y[i].X + parrallaxReferenceTexture.Width;
                layer2Parallax3X2Y[i].X = layer2Parallax3X1Y[i].X;
            }
            if (layer2Parallax1X1Y[i].X > Game1.standardSizeViewport.Bounds.Right) {
                layer2Parallax1X1Y[i].X = layer2Parallax2X1Y[i].X - parrallaxReferenceTexture.Width;
                layer2Parallax1X2Y[i].X = layer2Parallax1X1Y[i].X;
            }
            if (layer2Parallax2X1Y[i].X > Game1.standardSizeViewport.Bounds.Right) {
                layer2Parallax2X1Y[i].X = layer2Parallax3X1Y[i].X - parrallaxReferenceTexture.Width;
                layer2Parallax2X2Y[i].X = layer2Parallax2X1Y[i].X;
            }
            if (layer2Parallax3X1Y[i].X > Game1.standardSizeViewport.Bounds.Right) {
                layer2Parallax3X1Y[i].X = layer2Parallax1X1Y[i].X - parrallaxReferenceTexture.Width;
                layer2Parallax3X2Y[i].X = layer2Parallax3X1Y[i].X;
            }

            // Layer 2 wraps vertically like layer 1, but counts tiles with layer2ScreensFromGround
            // and has no flips to refresh.
            if (layer2Parallax1X1Y[i].Y + parrallaxReferenceTexture.Height < 0) {
                layer2Parallax1X1Y[i].Y = layer2Parallax1X2Y[i].Y + parrallaxReferenceTexture.Height;
                layer2Parallax2X1Y[i].Y = layer2Parallax1X1Y[i].Y;
                layer2Parallax3X1Y[i].Y = layer2Parallax1X1Y[i].Y;
                int tempScreen, tempScreen2;
                int screenRef;
                tempScreen = (int)(Game1.cameraArray[i].getCentre.Y / 400);
                tempScreen2 = (int)(Game1.cameraArray[i].getCentre.X / 800) + 2;
                if (tempScreen >= Game1.screensHigh)
                    tempScreen = Game1.screensHigh - 1;
                else if (tempScreen < 0)
                    tempScreen = 0;

                if (tempScreen2 >= Game1.screensWide)
                    tempScreen2 = Game1.screensWide - 1;
                else if (tempScreen2 < 0)
                    tempScreen2 = 0;
                screenRef = Game1.gameWorld.worldScreens[tempScreen, tempScreen2].screenRef;
                
                tempScreen = layer2ScreensFromGround(i, false);
                if (tempScreen < 0) {
                    layer2ParallaxTexture1X1Y[i] = null;
                    layer2ParallaxTexture2X1Y[i] = null;
                    layer2ParallaxTexture3X1Y[i] = null;
                }
                else if (tempScreen == 0) {
                    layer2ParallaxTexture1X1Y[i] = (random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second);
                    layer2ParallaxTexture2X1Y[i] = (random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second);
                    layer2ParallaxTexture3X1Y[i] = (random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second);
                }
                else {
                    layer2ParallaxTexture1X1Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt);
                    layer2ParallaxTexture2X1Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt);
                    layer2ParallaxTexture3X1Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt);
                }
            }
            else if (layer2Parallax1X1Y[i].Y > Game1.standardSizeViewport.Height) {
                layer2Parallax1X1Y[i].Y = layer2Parallax1X2Y[i].Y - parrallaxReferenceTexture.Height;
                layer2Parallax2X1Y[i].Y = layer2Parallax1X1Y[i].Y;
                layer2Parallax3X1Y[i].Y = layer2Parallax1X1Y[i].Y;
                int tempScreen, tempScreen2;
                int screenRef;
                tempScreen = (int)(Game1.cameraArray[i].getCentre.Y / 400);
                tempScreen2 = (int)(Game1.cameraArray[i].getCentre.X / 800) - 2;
                if (tempScreen >= Game1.screensHigh)
                    tempScreen = Game1.screensHigh - 1;
                else if (tempScreen < 0)
                    tempScreen = 0;

                if (tempScreen2 >= Game1.screensWide)
                    tempScreen2 = Game1.screensWide - 1;
                else if (tempScreen2 < 0)
                    tempScreen2 = 0;
                screenRef = Game1.gameWorld.worldScreens[tempScreen, tempScreen2].screenRef; 
                
                tempScreen = layer2ScreensFromGround(i, true);
                if (tempScreen < 0) {
                    layer2ParallaxTexture1X1Y[i] = null;
                    layer2ParallaxTexture2X1Y[i] = null;
                    layer2ParallaxTexture3X1Y[i] = null;
                }
                else if (tempScreen == 0) {
                    layer2ParallaxTexture1X1Y[i] = (random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second);
                    layer2ParallaxTexture2X1Y[i] = (random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second);
                    layer2ParallaxTexture3X1Y[i] = (random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second);
                }
                else {
                    layer2ParallaxTexture1X1Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt);
                    layer2ParallaxTexture2X1Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt);
                    layer2ParallaxTexture3X1Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt);
                }
            }
            // Second row of layer 2, wrapped relative to layer 2's top row.
            if (layer2Parallax1X2Y[i].Y + parrallaxReferenceTexture.Height < 0) {
                layer2Parallax1X2Y[i].Y = layer2Parallax1X1Y[i].Y + parrallaxReferenceTexture.Height;
                layer2Parallax2X2Y[i].Y = layer2Parallax1X2Y[i].Y;
                layer2Parallax3X2Y[i].Y = layer2Parallax1X2Y[i].Y;
                int tempScreen, tempScreen2;
                int screenRef;
                tempScreen = (int)(Game1.cameraArray[i].getCentre.Y / 400);
                tempScreen2 = (int)(Game1.cameraArray[i].getCentre.X / 800) + 2;
                if (tempScreen >= Game1.screensHigh)
                    tempScreen = Game1.screensHigh - 1;
                else if (tempScreen < 0)
                    tempScreen = 0;

                if (tempScreen2 >= Game1.screensWide)
                    tempScreen2 = Game1.screensWide - 1;
                else if (tempScreen2 < 0)
                    tempScreen2 = 0;
                screenRef = Game1.gameWorld.worldScreens[tempScreen, tempScreen2].screenRef; 
                
                tempScreen = layer2ScreensFromGround(i, false);
                if (tempScreen < 0) {
                    layer2ParallaxTexture1X2Y[i] = null;
                    layer2ParallaxTexture2X2Y[i] = null;
                    layer2ParallaxTexture3X2Y[i] = null;
                }
                else if (tempScreen == 0) {
                    layer2ParallaxTexture1X2Y[i] = (random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second);
                    layer2ParallaxTexture2X2Y[i] = (random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second);
                    layer2ParallaxTexture3X2Y[i] = (random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second);
                }
                else {
                    layer2ParallaxTexture1X2Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt);
                    layer2ParallaxTexture2X2Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt);
                    layer2ParallaxTexture3X2Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt);
                }
            }
            else if (layer2Parallax1X2Y[i].Y > Game1.standardSizeViewport.Height) {
                layer2Parallax1X2Y[i].Y = layer2Parallax1X1Y[i].Y - parrallaxReferenceTexture.Height;
                layer2Parallax2X2Y[i].Y = layer2Parallax1X2Y[i].Y;
                layer2Parallax3X2Y[i].Y = layer2Parallax1X2Y[i].Y;
                int tempScreen, tempScreen2;
                int screenRef;
                tempScreen = (int)(Game1.cameraArray[i].getCentre.Y / 400);
                tempScreen2 = (int)(Game1.cameraArray[i].getCentre.X / 800) - 2;
                if (tempScreen >= Game1.screensHigh)
                    tempScreen = Game1.screensHigh - 1;
                else if (tempScreen < 0)
                    tempScreen = 0;

                if (tempScreen2 >= Game1.screensWide)
                    tempScreen2 = Game1.screensWide - 1;
                else if (tempScreen2 < 0)
                    tempScreen2 = 0;
                screenRef = Game1.gameWorld.worldScreens[tempScreen, tempScreen2].screenRef;
                
                tempScreen = layer2ScreensFromGround(i, true);
                if (tempScreen < 0) {
                    layer2ParallaxTexture1X2Y[i] = null;
                    layer2ParallaxTexture2X2Y[i] = null;
                    layer2ParallaxTexture3X2Y[i] = null;
                }
                else if (tempScreen == 0) {
                    layer2ParallaxTexture1X2Y[i] = (random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second);
                    layer2ParallaxTexture2X2Y[i] = (random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second);
                    layer2ParallaxTexture3X2Y[i] = (random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second);
                }
                else {
                    layer2ParallaxTexture1X2Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt);
                    layer2ParallaxTexture2X2Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt);
                    layer2ParallaxTexture3X2Y[i] = (random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt);
                }
            }

            // Recording the centre last means the next call's differences cover only the movement
            // made since this call.
            oldPosition[i] = Game1.cameraArray[i].getCentre;
        }

        /// <summary>
        /// Counts parallax tile heights between groundLevel and camera i's centre at layer 1's
        /// speed; a row that has just wrapped uses it to pick textures. layerY / 1 is layerY
        /// itself, so the value cast is layerY plus its own fractional part. So 1.3 becomes 1.6 and
        /// returns 1, 1.6 becomes 2.2 and returns 2, and -0.4 becomes -0.8 and returns 0. With top
        /// false, 2 is added for a row placed below the other.
        /// </summary>
        private int layer1ScreensFromGround(int i, bool top) {
            float layerY = 0;
            layerY = Game1.cameraArray[i].getCentre.Y - Game1.groundLevel;
            layerY /= parrallaxReferenceTexture.Height / layer1YMovementSpeed; //movement speed
            layerY = (int)(layerY / 1 + layerY % 1);
            if (!top)
                layerY += 2;
            return (int)layerY;
        }

        /// <summary>
        /// Same count at layer 2's speed of 0.55, so it grows more slowly with depth. Example with
        /// H = 500: a camera 1000 below groundLevel gives 1000 / (500 / 0.55) = 1.1, which becomes
        /// 1.2 and returns 1, or 3 with top false.
        /// </summary>
        private int layer2ScreensFromGround(int i, bool top) {
            float layerY = 0;
            layerY = Game1.cameraArray[i].getCentre.Y - Game1.groundLevel;
            layerY /= parrallaxReferenceTexture.Height / layer2YMovementSpeed; //movement speed
            layerY = (int)(layerY / 1 + layerY % 1);
            if (!top)
                layerY += 2;
            return (int)layerY;
        }

        #endregion
        #region screen locator
        //updates the active screen(s). Should the active screen be outdated, new active screen is found and reallocated.
        private void locateScreenPlayer(LocalPlayer[] player, World world) {
            // Set only when some player's central cell changed this frame. The reorganise,
            // reallocate and relighting steps at the end run only then.
            bool screensAllocated = false;
            for (int a = 0; a < player.Length; a++) {
                if (player[a].active) {
                    // The camera area's centre picks the cell, at 400 per cell vertically and 800
                    // horizontally; a centre at (1700, 900) gives i = 2, j = 2. A camera outside
                    // the world returns at once. Later players are then not checked and nothing is
                    // reorganised this frame, even if an earlier player's log was already
                    // rewritten.
                    int tempScreenI = Game1.cameraArray[a].getCameraArea.Center.Y / 400;
                    if (tempScreenI < 0 || tempScreenI >= Game1.screensHigh) {
                        return;
                    }
                    int tempScreenJ = Game1.cameraArray[a].getCameraArea.Center.X / 800;
                    if (tempScreenJ < 0 || tempScreenJ >= Game1.screensWide) {
                        return;
                    }
                    // The log is rewritten only when the central cell has changed. Entry 0 is the
                    // centre, and entries 1–8 are the eight neighbours row by row, from i - 1, j -
                    // 1 to i + 1, j + 1. Neighbours outside the world are still logged, for
                    // example with i = -1. Every entry starts inactive so
                    // organiseScreensMultiplayer can mark the ones a slot already holds.
                    if (player[a].activeScreenLog[0].i != tempScreenI || player[a].activeScreenLog[0].j != tempScreenJ) {
                        screensAllocated = true;
                        player[a].activeScreenLog[0].i = tempScreenI;
                        player[a].activeScreenLog[0].j = tempScreenJ;
                        player[a].activeScreenLog[0].active = false;
                        player[a].activeScreenLog[1].i = tempScreenI - 1;
                        player[a].activeScreenLog[1].j = tempScreenJ - 1;
                        player[a].activeScreenLog[1].active = false;
                        player[a].activeScreenLog[2].i = tempScreenI - 1;
                        player[a].activeScreenLog[2].j = tempScreenJ;
                        player[a].activeScreenLog[2].active = false;
                        player[a].activeScreenLog[3].i = tempScreenI - 1;
                        player[a].activeScreenLog[3].j = tempScreenJ + 1;
                        player[a].activeScreenLog[3].active = false;
                        player[a].activeScreenLog[4].i = tempScreenI;
                        player[a].activeScreenLog[4].j = tempScreenJ - 1;
                        player[a].activeScreenLog[4].active = false;
                        player[a].activeScreenLog[5].i = tempScreenI;
                        player[a].activeScreenLog[5].j = tempScreenJ + 1;
                        player[a].activeScreenLog[5].active = false;
                        player[a].activeScreenLog[6].i = tempScreenI + 1;
                        player[a].activeScreenLog[6].j = tempScreenJ - 1;
                        player[a].activeScreenLog[6].active = false;
                        player[a].activeScreenLog[7].i = tempScreenI + 1;
                        player[a].activeScreenLog[7].j = tempScreenJ;
                        player[a].activeScreenLog[7].active = false;
                        player[a].activeScreenLog[8].i = tempScreenI + 1;
                        player[a].activeScreenLog[8].j = tempScreenJ + 1;
                        player[a].activeScreenLog[8].active = false;
                    }
                }
            }
            // Order matters: slots are matched against the logs before free slots are reassigned,
            // and lighting is recomputed only once every slot holds its new cell.
            if (screensAllocated) {
                organiseScreensMultiplayer();
                reallocateScreensMultiplayer();
                updateAmbientLighting();
                updateStaticLighting();
            }
        }

        /// <summary>
        /// Marks each pool slot active only if its cell appears in some active player's log, and
        /// marks the log entries it satisfies as already held. A slot that matches no log becomes
        /// inactive and free for reallocation. The break ends the search in one player's log only,
        /// so a slot shared by two players marks an entry in both logs.
        /// </summary>
        private void organiseScreensMultiplayer() {
            for (int a = 0; a < activeScreenArray.Length; a++) {
                bool isActiveForAnyPlayer = false;
                for (int b = 0; b < Game1.localPlayers.Length; b++) {
                    if (Game1.localPlayers[b].active) {
                        for (int c = 0; c < Game1.localPlayers[b].activeScreenLog.Length; c++) {
                            if (activeScreenArray[a].i == Game1.localPlayers[b].activeScreenLog[c].i
                                && activeScreenArray[a].j == Game1.localPlayers[b].activeScreenLog[c].j) {
                                isActiveForAnyPlayer = true;
                                Game1.localPlayers[b].activeScreenLog[c].active = true;
                                break;
                            }
                        }
                    }
                }
                activeScreenArray[a].active = isActiveForAnyPlayer;
            }
        }

        /// <summary>
        /// Fills every log entry that is still inactive. For the second and later players, it first
        /// looks for an active slot already holding that cell. Otherwise the first inactive slot is
        /// reallocated to the cell, provided the cell lies inside the world. An entry outside the
        /// world stays inactive and takes no slot. When the pool has no inactive slot left, the
        /// entry stays unfilled.
        /// </summary>
        private void reallocateScreensMultiplayer() {
            for (int a = 0; a < Game1.localPlayers.Length; a++) {
                if (Game1.localPlayers[a].active) {
                    for (int b = 0; b < Game1.localPlayers[a].activeScreenLog.Length; b++) {
                        if (a > 0) { //only enters loop if multiplayer and if not the first camera being updated
                            if (!Game1.localPlayers[a].activeScreenLog[b].active) { 
                                //if the new array reference isn't null meaning it's being recycled for some cameras but not others.
                                //so all other cameras need to check if the required reference is already in an array
                                for (int c = 0; c < activeScreenArray.Length; c++) {
                                    if (activeScreenArray[c].active) {
                                        if (Game1.localPlayers[a].activeScreenLog[b].i == activeScreenArray[c].i
                                            && Game1.localPlayers[a].activeScreenLog[b].j == activeScreenArray[c].j) {
                                            Game1.localPlayers[a].activeScreenLog[b].active = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        if (!Game1.localPlayers[a].activeScreenLog[b].active) {
                            for (int c = 0; c < activeScreenArray.Length; c++) {
                                // Slots are taken in index order. Cells outside the world are
                                // rejected here, so they never occupy a slot.
                                if (!activeScreenArray[c].active) {
                                    if (Game1.localPlayers[a].activeScreenLog[b].i >= 0 && Game1.localPlayers[a].activeScreenLog[b].i < Game1.screensHigh 
                                        && Game1.localPlayers[a].activeScreenLog[b].j >= 0 && Game1.localPlayers[a].activeScreenLog[b].j < Game1.screensWide) {
                                        activeScreenArray[c].reallocate(Game1.localPlayers[a].activeScreenLog[b].i, Game1.localPlayers[a].activeScreenLog[b].j);
                                        Game1.localPlayers[a].activeScreenLog[b].active = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the mapping from nothing. It fills each active player's log from the camera
        /// centre, clears every slot to cell -1, -1 and inactive, then allocates in the same way as
        /// reallocateScreensMultiplayer and moves that player's parallax. It reads getCentre,
        /// whereas locateScreenPlayer reads the centre of getCameraArea. A camera outside the world
        /// returns before any slot is cleared.
        /// </summary>
        public void setUpScreensMultiplayer() {
            for (int a = 0; a < Game1.localPlayers.Length; a++) {
                if (Game1.localPlayers[a].active) {
                    int tempScreenI = (int)(Game1.cameraArray[a].getCentre.Y / 400);
                    int tempScreenJ = (int)(Game1.cameraArray[a].getCentre.X / 800);
                    if (tempScreenI < 0 || tempScreenI >= Game1.screensHigh) {
                        return;
                    }
                    if (tempScreenJ < 0 || tempScreenJ >= Game1.screensWide) {
                        return;
                    }
                    Game1.localPlayers[a].activeScreenLog[0].i = tempScreenI;
                    Game1.localPlayers[a].activeScreenLog[0].j = tempScreenJ;
                    Game1.localPlayers[a].activeScreenLog[0].active = false;
                    Game1.localPlayers[a].activeScreenLog[1].i = tempScreenI - 1;
                    Game1.localPlayers[a].activeScreenLog[1].j = tempScreenJ - 1;
                    Game1.localPlayers[a].activeScreenLog[1].active = false;
                    Game1.localPlayers[a].activeScreenLog[2].i = tempScreenI - 1;
                    Game1.localPlayers[a].activeScreenLog[2].j = tempScreenJ;
                    Game1.localPlayers[a].activeScreenLog[2].active = false;
                    Game1.localPlayers[a].activeScreenLog[3].i = tempScreenI - 1;
                    Game1.localPlayers[a].activeScreenLog[3].j = tempScreenJ + 1;
                    Game1.localPlayers[a].activeScreenLog[3].active = false;
                    Game1.localPlayers[a].activeScreenLog[4].i = tempScreenI;
                    Game1.localPlayers[a].activeScreenLog[4].j = tempScreenJ - 1;
                    Game1.localPlayers[a].activeScreenLog[4].active = false;
                    Game1.localPlayers[a].activeScreenLog[5].i = tempScreenI;
                    Game1.localPlayers[a].activeScreenLog[5].j = tempScreenJ + 1;
                    Game1.localPlayers[a].activeScreenLog[5].active = false;
                    Game1.localPlayers[a].activeScreenLog[6].i = tempScreenI + 1;
                    Game1.localPlayers[a].activeScreenLog[6].j = tempScreenJ - 1;
                    Game1.localPlayers[a].activeScreenLog[6].active = false;
                    Game1.localPlayers[a].activeScreenLog[7].i = tempScreenI + 1;
                    Game1.localPlayers[a].activeScreenLog[7].j = tempScreenJ;
                    Game1.localPlayers[a].activeScreenLog[7].active = false;
                    Game1.localPlayers[a].activeScreenLog[8].i = tempScreenI + 1;
                    Game1.localPlayers[a].activeScreenLog[8].j = tempScreenJ + 1;
                    Game1.localPlayers[a].activeScreenLog[8].active = false;
                }
            }
            // Cleared slots are inactive, so the search below cannot match them, even though a
            // player at the world edge logs neighbours such as -1, -1.
            for (int a = 0; a < activeScreenArray.Length; a++) {
                activeScreenArray[a].i = -1;
                activeScreenArray[a].j = -1;
                activeScreenArray[a].active = false;
            }
            for (int a = 0; a < Game1.localPlayers.Length; a++) {
                if (Game1.localPlayers[a].active) {
                    for (int b = 0; b < Game1.localPlayers[a].activeScreenLog.Length; b++) {
                        if (a > 0) { //only enters loop if multiplayer and if not the first camera being updated
                            if (!Game1.localPlayers[a].activeScreenLog[b].active) { 
                                //if the new array reference isn't null meaning it's being recycled for some cameras but not others.
                                //so all other cameras need to check if the required reference is already in an array
                                for (int c = 0; c < activeScreenArray.Length; c++) {
                                    if (activeScreenArray[c].active) {
                                        if (Game1.localPlayers[a].activeScreenLog[b].i == activeScreenArray[c].i
                                            && Game1.localPlayers[a].activeScreenLog[b].j == activeScreenArray[c].j) {
                                            Game1.localPlayers[a].activeScreenLog[b].active = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        if (!Game1.localPlayers[a].activeScreenLog[b].active) {
                            for (int c = 0; c < activeScreenArray.Length; c++) {
                                if (!activeScreenArray[c].active) {
                                    if (Game1.localPlayers[a].activeScreenLog[b].i >= 0 && Game1.localPlayers[a].activeScreenLog[b].i < Game1.screensHigh 
                                        && Game1.localPlayers[a].activeScreenLog[b].j >= 0 && Game1.localPlayers[a].activeScreenLog[b].j < Game1.screensWide) {
                                        activeScreenArray[c].reallocate(Game1.localPlayers[a].activeScreenLog[b].i, Game1.localPlayers[a].activeScreenLog[b].j);
                                        Game1.localPlayers[a].activeScreenLog[b].active = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Runs once this player's screens are allocated, moving the parallax by the
                    // camera's offset from its previous oldPosition.
                    updateParallaxScrolling(a);
                }
            }
        }
        #endregion
        #region active block selector
        //updates the active block of the localPlayer in indexed byte[0,1] and the highlighted rect itself. Based on the direction of the player or the cursor in map editor mode.
        public void updateActiveBlock(LocalPlayer player, GamePadState pad1) {
            // autoAim is cleared on every call and set again only by a selector that finds a hit,
            // so it stays false when nothing is in reach.
            player.getActionGuide.autoAim = false;
            if (player.getActionGuide.active) {
                // With the action guide up, the target is the cell under the guide's centre, found
                // the same way as for cameras. Row and column come from the distance to the
                // matching slot's screenRect in 40-pixel steps: 130 below its top and 410 right of
                // its left edge give row 3, column 10. If no slot holds the cell, only
                // activeBlockRef[0] and [1] change.
                player.activeBlockRef[0] = player.getActionGuide.getActionGuideRect.Center.Y / 400;
                player.activeBlockRef[1] = player.getActionGuide.getActionGuideRect.Center.X / 800;
                for (int i = 0; i < activeScreenArray.Count(); i++) {
                    if (player.activeBlockRef[0] == activeScreenArray[i].i && player.activeBlockRef[1] == activeScreenArray[i].j) { 
                        player.activeBlockRef[2] = Math.Abs(activeScreenArray[i].screenRect.Y - player.getActionGuide.getActionGuideRect.Center.Y) / 40;
                        player.activeBlockRef[3] = Math.Abs(activeScreenArray[i].screenRect.X - player.getActionGuide.getActionGuideRect.Center.X) / 40;
                        // activeRect is replaced only when every index lies inside the world and
                        // inside the 10 × 20 cell grid, so screenBlockRects is never indexed with
                        // an out-of-range row or column.
                        if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide
                                && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < 10 && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < 20) {
                            player.activeRect = activeScreenArray[i].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                        }
                        break;
                    }
                }
            }
            else if (player.weaponEquipped) {
                // With a weapon in hand, the held weapon's type chooses the selector family and
                // the left stick or facing chooses the direction. A stick Y below -0.5 looks under
                // the feet, above 0.5 looks over the head, and otherwise the side set by headFlip
                // is used. Weapon types without a selector leave the target unchanged.
                type = player.usingLeftWeapon ? player.getLeftWeapon.weaponType : player.getRightWeapon.weaponType;

                if (pad1.ThumbSticks.Left.Y < -0.5f) {
                    //Bottom block highlighter
                    if (type == GenericWeapon.WeaponType.axe) {
                        selectBottomBlockAxe(player, Game1.gameWorld, Game1.particleList);
                    }
                    else if (type == GenericWeapon.WeaponType.mallet) {
                        selectBottomBlockMallet(player, Game1.gameWorld, Game1.particleList);
                    }
                    else if (type == GenericWeapon.WeaponType.pickaxe) {
                        selectBottomBlockPick(player, Game1.gameWorld, Game1.particleList);
                    }
                    else if (type == GenericWeapon.WeaponType.mechanic) {
                        selectBottomBlockMechanic(player, Game1.gameWorld, Game1.particleList);
                    }

                }
                else if (pad1.ThumbSticks.Left.Y > 0.5f) {
                    //Top block highlighter
                    if (type == GenericWeapon.WeaponType.axe) {
                        selectTopBlockAxe(player, Game1.gameWorld, Game1.particleList);
                    }
                    else if (type == GenericWeapon.WeaponType.mallet) {
                        selectTopBlockMallet(player, Game1.gameWorld, Game1.particleList);
                    }
                    else if (type == GenericWeapon.WeaponType.pickaxe) {
                        selectTopBlockPick(player, Game1.gameWorld, Game1.particleList);
                    }
                    else if (type == GenericWeapon.WeaponType.mechanic) {
                        selectTopBlockMechanic(player, Game1.gameWorld, Game1.particleList);
                    }
                }
                else if (player.headFlip == SpriteEffects.None) {
                    //regular highlighter
                    if (type == GenericWeapon.WeaponType.axe) {
                        selectRightBlockAxe(player, Game1.gameWorld, Game1.particleList);
                    }
                    else if (type == GenericWeapon.WeaponType.mallet) {
                        selectRightBlockMallet(player, Game1.gameWorld, Game1.particleList);
                    }
                    else if (type == GenericWeapon.WeaponType.pickaxe) {
                        selectRightBlockPick(player, Game1.gameWorld, Game1.particleList);
                    }
                    else if (type == GenericWeapon.WeaponType.mechanic) {
                        selectRightBlockMechanic(player, Game1.gameWorld, Game1.particleList);
                    }
                }
                else {
                    //regular highlighter - left facing
                    if (type == GenericWeapon.WeaponType.axe) {
                        selectLeftBlockAxe(player, Game1.gameWorld, Game1.particleList);
                    }
                    else if (type == GenericWeapon.WeaponType.mallet) {
                        selectLeftBlockMallet(player, Game1.gameWorld, Game1.particleList);
                    }
                    else if (type == GenericWeapon.WeaponType.pickaxe) {
                        selectLeftBlockPick(player, Game1.gameWorld, Game1.particleList);
                    }
                    else if (type == GenericWeapon.WeaponType.mechanic) {
                        selectLeftBlockMechanic(player, Game1.gameWorld, Game1.particleList);
                    }
                }
            }
        }

        /// <summary>
        /// Scans two rows by three columns, starting at the cell under floorRect shifted 40 to the
        /// left. It goes nearest row first, left to right, looking for a block whose foreground hit
        /// type is positive. On a hit, the indices go into activeBlockRef and activeRect. If that
        /// screen's getScreenRef is not 4, autoAim is set and the scan ends. Otherwise scanning
        /// continues and any later hit overwrites the target.
        /// </summary>
        private void selectBottomBlockPick(LocalPlayer player, World world, ParticleList particleList) {
            int screenI = (player.floorRect.Y) / 400;

            if (screenI < 0 || screenI > Game1.screensHigh - 1)
                return;
            int screenJ = (player.floorRect.X - 40) / 800;
            if (screenJ < 0 || screenJ > Game1.screensWide - 1)
                return;

            // Example: floorRect at (1630, 1250) gives screenI = 3, screenJ = (1630 - 40) / 800 =
            // 1, blockI = |1200 - 1250| / 40 = 1 and blockJ = |800 - 1590| / 40 = 19. The second
            // column tested therefore wraps to column 0 of screen j = 2.
            int blockI = Math.Abs(400 * screenI - (player.floorRect.Y)) / 40;
            int blockJ = Math.Abs(800 * screenJ - (player.floorRect.X - 40)) / 40;

            // a counts the two rows. b and c restart at the first column and its screen for each
            // row. screenI and blockI carry over, so once a row has wrapped past row 9 into row 0
            // of the screen below, it stays there.
            for (int a = 2; a > 0; a--) {
                int b = blockJ;
                int c = screenJ;
                if (blockI > 9) {
                    screenI++;
                    blockI = 0;
                }
                // d counts three columns; a column index past 19 moves c to the next screen and
                // restarts at column 0.
                for (int d = 3; d > 0; d--) {
                    if (b > 19) {
                        c++;
                        b = 0;
                    }
                    if (world.getBlockTypePlayerHit(screenI, c, blockI, b, 0) > 0) {
                        player.activeBlockRef[0] = screenI;
                        player.activeBlockRef[1] = c;
                        // A loaded slot for this cell is needed because activeRect comes from that
                        // slot's screenBlockRects. A hit in an unloaded cell changes only
                        // activeBlockRef[0] and [1].
                        for (int e = 0; e < activeScreenArray.Count(); e++) {
                            if (player.activeBlockRef[0] == activeScreenArray[e].i && player.activeBlockRef[1] == activeScreenArray[e].j) {
                                player.activeBlockRef[2] = blockI;
                                player.activeBlockRef[3] = b;
                                if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide
                                        && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < 10 && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < 20) {
                                    player.activeRect = activeScreenArray[e].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                }

                                if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != 4) {
                                    player.getActionGuide.autoAim = true;
                                    return;
                                }
                            }
                        }
                    }
                    b++;
                }
                blockI++;
            }
        }

        /// <summary>
        /// Same two-by-three scan under the feet as selectBottomBlockPick, but it tests
        /// getBlockReference on layer 1, the item layer that hitBlock damages with an axe. Any
        /// positive item reference counts as a hit.
        /// </summary>
        private void selectBottomBlockAxe(LocalPlayer player, World world, ParticleList particleList) {
            int screenI = (player.floorRect.Y) / 400;

            if (screenI < 0 || screenI > Game1.screensHigh - 1)
                return;
            int screenJ = (player.floorRect.X - 40) / 800;
            if (screenJ < 0 || screenJ > Game1.screensWide - 1)
                return;

            int blockI = Math.Abs(400 * screenI - (player.floorRect.Y)) / 40;
            int blockJ = Math.Abs(800 * screenJ - (player.floorRect.X - 40)) / 40;
            

            for (int a = 2; a > 0; a--) {
                int b = blockJ;
                int c = screenJ;
                if (blockI > 9) {
                    screenI++;
                    blockI = 0;
                }
                for (int d = 3; d > 0; d--) {
                    if (b > 19) {
                        c++;
                        b = 0;
                    }
                    if (world.getBlockReference(screenI, c, blockI, b, 1) > 0) {
                        player.activeBlockRef[0] = screenI;
                        player.activeBlockRef[1] = c;
                        for (int e = 0; e < activeScreenArray.Count(); e++) {
                            if (player.activeBlockRef[0] == activeScreenArray[e].i && player.activeBlockRef[1] == activeScreenArray[e].j) { 
                                player.activeBlockRef[2] = blockI;
                                player.activeBlockRef[3] = b;
                                if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide
                                        && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < 10 && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < 20) {
                                    player.activeRect = activeScreenArray[e].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                    
                                }
                                if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != 4) {
                                    player.getActionGuide.autoAim = true;
                                    return;
                                }
                            }
                        }
                    }
                    b++;
                }
                blockI++;
            }
        }

        /// <summary>
        /// Below-feet scan for the mallet, testing layer 2: the background blocks that hitBlock
        /// damages with a mallet.
        /// </summary>
        private void selectBottomBlockMallet(LocalPlayer player, World world, ParticleList particleList) {
            int screenI = (player.floorRect.Y) / 400;

            if (screenI < 0 || screenI > Game1.screensHigh - 1)
                return;
            int screenJ = (player.floorRect.X - 40) / 800;
            if (screenJ < 0 || screenJ > Game1.screensWide - 1)
                return;

            int blockI = Math.Abs(400 * screenI - (player.floorRect.Y)) / 40;
            int blockJ = Math.Abs(800 * screenJ - (player.floorRect.X - 40)) / 40;
            

            for (int a = 2; a > 0; a--) {
                int b = blockJ;
                int c = screenJ;
                if (blockI > 9) {
                    screenI++;
                    blockI = 0;
                }
                for (int d = 3; d > 0; d--) {
                    if (b > 19) {
                        c++;
                        b = 0;
                    }
                    if (world.getBlockReference(screenI, c, blockI, b, 2) > 0) {
                        player.activeBlockRef[0] = screenI;
                        player.activeBlockRef[1] = c;
                        for (int e = 0; e < activeScreenArray.Count(); e++) {
                            if (player.activeBlockRef[0] == activeScreenArray[e].i && player.activeBlockRef[1] == activeScreenArray[e].j) { 
                                player.activeBlockRef[2] = blockI;
                                player.activeBlockRef[3] = b;
                                if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide
                                        && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < 10 && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < 20) {
                                    player.activeRect = activeScreenArray[e].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];

                                }
                                if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != 4) {
                                    player.getActionGuide.autoAim = true;
                                    return;
                                }
                            }
                        }
                    }
                    b++;
                }
                blockI++;
            }
        }

        /// <summary>
        /// Below-feet scan for the mechanic weapon type, testing layer 3: the mechanic blocks.
        /// </summary>
        private void selectBottomBlockMechanic(LocalPlayer player, World world, ParticleList particleList) {
            int screenI = (player.floorRect.Y) / 400;

            if (screenI < 0 || screenI > Game1.screensHigh - 1)
                return;
            int screenJ = (player.floorRect.X - 40) / 800;
            if (screenJ < 0 || screenJ > Game1.screensWide - 1)
                return;

            int blockI = Math.Abs(400 * screenI - (player.floorRect.Y)) / 40;
            int blockJ = Math.Abs(800 * screenJ - (player.floorRect.X - 40)) / 40;
            

            for (int a = 2; a > 0; a--) {
                int b = blockJ;
                int c = screenJ;
                if (blockI > 9) {
                    screenI++;
                    blockI = 0;
                }
                for (int d = 3; d > 0; d--) {
                    if (b > 19) {
                        c++;
                        b = 0;
                    }
                    if (world.getBlockReference(screenI, c, blockI, b, 3) > 0) {
                        player.activeBlockRef[0] = screenI;
                        player.activeBlockRef[1] = c;
                        for (int e = 0; e < activeScreenArray.Count(); e++) {
                            if (player.activeBlockRef[0] == activeScreenArray[e].i && player.activeBlockRef[1] == activeScreenArray[e].j) { 
                                player.activeBlockRef[2] = blockI;
                                player.activeBlockRef[3] = b;
                                if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide
                                        && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < 10 && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < 20) {
                                    player.activeRect = activeScreenArray[e].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];

                                }
                                if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != 4) {
                                    player.getActionGuide.autoAim = true;
                                    return;
                                }
                            }
                        }
                    }
                    b++;
                }
                blockI++;
            }
        }

        /// <summary>
        /// Scans upward from the cell 40 above and 40 left of boundingRect's top-left corner. It
        /// covers two rows, the starting row and then the one above, with three columns each,
        /// testing the foreground hit type like selectBottomBlockPick. A row index below 0
        /// continues at row 9 of the screen above. Columns wrap rightward as in the other scans.
        /// </summary>
        private void selectTopBlockPick(LocalPlayer player, World world, ParticleList particleList) {
            int screenI = (player.boundingRect.Y - 40) / 400;

            if (screenI < 0 || screenI > Game1.screensHigh - 1)
                return;
            int screenJ = (player.boundingRect.X - 40) / 800;
            if (screenJ < 0 || screenJ > Game1.screensWide - 1)
                return;

            // Example: boundingRect at (420, 440) starts from the point (380, 400), giving screenI
            // = 1, blockI = 0, screenJ = 0 and blockJ = 9. The second row becomes -1 and wraps to
            // row 9 of screen i = 0.
            int blockI = Math.Abs(400 * screenI - (player.boundingRect.Y - 40)) / 40;
            int blockJ = Math.Abs(800 * screenJ - (player.boundingRect.X - 40)) / 40;

            for (int a = 2; a > 0; a--) {
                int b = blockJ;
                int c = screenJ;
                if (blockI < 0) {
                    screenI--;
                    blockI += 10;
                }
                for (int d = 3; d > 0; d--) {
                    if (b > 19) {
                        c++;
                        b = 0;
                    }
                    if (world.getBlockTypePlayerHit(screenI, c, blockI, b, 0) > 0)  {
                        player.activeBlockRef[0] = screenI;
                        player.activeBlockRef[1] = c;
                        for (int e = 0; e < activeScreenArray.Count(); e++) {
                            if (player.activeBlockRef[0] == activeScreenArray[e].i && player.activeBlockRef[1] == activeScreenArray[e].j) {
                                player.activeBlockRef[2] = blockI;
                                player.activeBlockRef[3] = b;
                                if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide
                                        && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < 10 && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < 20) {
                                    player.activeRect = activeScreenArray[e].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                }
                                if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != 4) {
                                    player.getActionGuide.autoAim = true;
                                    return;
                                }
                            }
                        }
                    }
                    b++;
                }
                blockI--;
            }
        }

        /// <summary>
        /// Upward scan for the axe, testing layer 1 item references.
        /// </summary>
        private void selectTopBlockAxe(LocalPlayer player, World world, ParticleList particleList) {
            int screenI = (player.boundingRect.Y - 40) / 400;

            if (screenI < 0 || screenI > Game1.screensHigh - 1)
                return;
            int screenJ = (player.boundingRect.X - 40) / 800;
            if (screenJ < 0 || screenJ > Game1.screensWide - 1)
                return;

            int blockI = Math.Abs(400 * screenI - (player.boundingRect.Y - 40)) / 40;
            int blockJ = Math.Abs(800 * screenJ - (player.boundingRect.X - 40)) / 40;

            for (int a = 2; a > 0; a--) {
                int b = blockJ;
                int c = screenJ;
                if (blockI < 0) {
                    screenI--;
                    blockI += 10;
                }
                for (int d = 3; d > 0; d--) {
                    if (b > 19) {
                        c++;
                        b = 0;
                    }
                    if (world.getBlockReference(screenI, c, blockI, b, 1) > 0) {
                        player.activeBlockRef[0] = screenI;
                        player.activeBlockRef[1] = c;
                        for (int e = 0; e < activeScreenArray.Count(); e++) {
                            if (player.activeBlockRef[0] == activeScreenArray[e].i && player.activeBlockRef[1] == activeScreenArray[e].j) { 
                                player.activeBlockRef[2] = blockI;
                                player.activeBlockRef[3] = b;
                                if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide
                                        && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < 10 && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < 20) {
                                    player.activeRect = activeScreenArray[e].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                }
                                if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != 4) {
                                    player.getActionGuide.autoAim = true;
                                    return;
                                }
                            }
                        }
                    }
                    b++;
                }
                blockI--;
            }
        }

        /// <summary>
        /// Upward scan for the mallet, testing layer 2 references.
        /// </summary>
        private void selectTopBlockMallet(LocalPlayer player, World world, ParticleList particleList) {
            int screenI = (player.boundingRect.Y - 40) / 400;

            if (screenI < 0 || screenI > Game1.screensHigh - 1)
                return;
            int screenJ = (player.boundingRect.X - 40) / 800;
            if (screenJ < 0 || screenJ > Game1.screensWide - 1)
                return;

            int blockI = Math.Abs(400 * screenI - (player.boundingRect.Y - 40)) / 40;
            int blockJ = Math.Abs(800 * screenJ - (player.boundingRect.X - 40)) / 40;

            for (int a = 2; a > 0; a--) {
                int b = blockJ;
                int c = screenJ;
                if (blockI < 0) {
                    screenI--;
                    blockI += 10;
                }
                for (int d = 3; d > 0; d--) {
                    if (b > 19) {
                        c++;
                        b = 0;
                    }
                    if (world.getBlockReference(screenI, c, blockI, b, 2) > 0) {
                        player.activeBlockRef[0] = screenI;
                        player.activeBlockRef[1] = c;
                        for (int e = 0; e < activeScreenArray.Count(); e++) {
                            if (player.activeBlockRef[0] == activeScreenArray[e].i && player.activeBlockRef[1] == activeScreenArray[e].j) { 
                                player.activeBlockRef[2] = blockI;
                                player.activeBlockRef[3] = b;
                                if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide
                                        && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < 10 && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < 20) {
                                    player.activeRect = activeScreenArray[e].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                }
                                if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != 4) {
                                    player.getActionGuide.autoAim = true;
                                    return;
                                }
                            }
                        }
                    }
                    b++;
                }
                blockI--;
            }
        }

        /// <summary>
        /// Upward scan for the mechanic weapon type, testing layer 3 references.
        /// </summary>
        private void selectTopBlockMechanic(LocalPlayer player, World world, ParticleList particleList) {
            int screenI = (player.boundingRect.Y - 40) / 400;

            if (screenI < 0 || screenI > Game1.screensHigh - 1)
                return;
            int screenJ = (player.boundingRect.X - 40) / 800;
            if (screenJ < 0 || screenJ > Game1.screensWide - 1)
                return;

            int blockI = Math.Abs(400 * screenI - (player.boundingRect.Y - 40)) / 40;
            int blockJ = Math.Abs(800 * screenJ - (player.boundingRect.X - 40)) / 40;

            for (int a = 2; a > 0; a--) {
                int b = blockJ;
                int c = screenJ;
                if (blockI < 0) {
                    screenI--;
                    blockI += 10;
                }
                for (int d = 3; d > 0; d--) {
                    if (b > 19) {
                        c++;
                        b = 0;
                    }
                    if (world.getBlockReference(screenI, c, blockI, b, 3) > 0) {
                        player.activeBlockRef[0] = screenI;
                        player.activeBlockRef[1] = c;
                        for (int e = 0; e < activeScreenArray.Count(); e++) {
                            if (player.activeBlockRef[0] == activeScreenArray[e].i && player.activeBlockRef[1] == activeScreenArray[e].j) { 
                                player.activeBlockRef[2] = blockI;
                                player.activeBlockRef[3] = b;
                                if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide
                                        && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < 10 && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < 20) {
                                    player.activeRect = activeScreenArray[e].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                }
                                if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != 4) {
                                    player.getActionGuide.autoAim = true;
                                    return;
                                }
                            }
                        }
                    }
                    b++;
                }
                blockI--;
            }
        }

        /// <summary>
        /// Left-facing scan. It covers three columns, starting at the column that holds
        /// boundingRect's left edge and moving left. In each column it tests three rows downward
        /// from the row of the top edge, using the foreground hit type. A column index below 0
        /// continues at column 19 of the screen to the left, and rows past 9 continue in the screen
        /// below.
        /// </summary>
        private void selectLeftBlockPick(LocalPlayer player, World world, ParticleList particleList) {
            int screenI = (player.boundingRect.Y) / 400;

            if (screenI < 0 || screenI > Game1.screensHigh - 1)
                return;
            int screenJ = player.boundingRect.X / 800;
            if (screenJ < 0 || screenJ > Game1.screensWide - 1)
                return;

            int blockI = Math.Abs(400 * screenI - (player.boundingRect.Y)) / 40;
            int blockJ = Math.Abs(800 * screenJ - (player.boundingRect.X)) / 40;

            // a counts the three columns. b and c restart at the top row and its screen for each
            // column, so every column is tested over the same three rows.
            for (int a = 3; a > 0; a--) {
                int b = blockI;
                int c = screenI;
                if (blockJ < 0) {
                    screenJ--;
                    blockJ += 20;
                }
                for (int d = 3; d > 0; d--) {
                    if (b > 9) {
                        c++;
                        b = 0;
                    }
                    if (world.getBlockTypePlayerHit(c, screenJ, b, blockJ, 0) > 0) {
                        player.activeBlockRef[0] = c;
                        player.activeBlockRef[1] = screenJ;
                        for (int e = 0; e < activeScreenArray.Count(); e++) {
                            if (player.activeBlockRef[0] == activeScreenArray[e].i && player.activeBlockRef[1] == activeScreenArray[e].j) { 
                                player.activeBlockRef[2] = b;
                                player.activeBlockRef[3] = blockJ;
                                if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide
                                        && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < 10 && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < 20) {
                                    player.activeRect = activeScreenArray[e].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                }
                                if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != 4) {
                                    player.getActionGuide.autoAim = true;
                                    return;
                                }
                            }
                        }
                    }
                    b++;
                }
                blockJ--;
            }
        }

        /// <summary>
        /// Right-facing counterpart: it starts at the column that holds boundingRect.Right and
        /// moves right, wrapping a column index of 20 or more into the next screen. Example: Right
        /// = 1630 and Y = 420 give screenJ = 2, blockJ = 0, screenI = 1 and blockI = 0. Columns 0–2
        /// and rows 0–2 of screen (1, 2) are then tested, column by column.
        /// </summary>
        private void selectRightBlockPick(LocalPlayer player, World world, ParticleList particleList) {
            int screenI = (player.boundingRect.Y) / 400;

            if (screenI < 0 || screenI > Game1.screensHigh - 1)
                return;
            int screenJ = (player.boundingRect.Right) / 800;
            if (screenJ < 0 || screenJ > Game1.screensWide - 1)
                return;

            int blockI = Math.Abs(400 * screenI - (player.boundingRect.Y)) / 40;
            int blockJ = Math.Abs(800 * screenJ - (player.boundingRect.Right)) / 40;
            

            for (int a = 3; a > 0; a--) {
                int b = blockI;
                int c = screenI;
                if (blockJ >= 20) {
                    screenJ++;
                    blockJ -= 20;
                }
                for (int d = 3; d > 0; d--) {
                    if (b > 9) {
                        c++;
                        b = 0;
                    }
                    if (world.getBlockTypePlayerHit(c, screenJ, b, blockJ, 0) > 0) {
                        player.activeBlockRef[0] = c;
                        player.activeBlockRef[1] = screenJ;
                        for (int e = 0; e < activeScreenArray.Count(); e++) {
                            if (player.activeBlockRef[0] == activeScreenArray[e].i && player.activeBlockRef[1] == activeScreenArray[e].j) { 
                                player.activeBlockRef[2] = b;
                                player.activeBlockRef[3] = blockJ;
                                if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide
                                        && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < 10 && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < 20) {
                                    player.activeRect = activeScreenArray[e].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                }
                                if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != 4) {
                                    player.getActionGuide.autoAim = true;
                                    return;
                                }
                            }
                        }
                    }
                    b++;
                }
                blockJ++;
            }
        }

        /// <summary>
        /// Left-facing scan for the axe, testing layer 1 item references instead of the foreground
        /// hit type.
        /// </summary>
        private void selectLeftBlockAxe(LocalPlayer player, World world, ParticleList particleList) {
            int screenI = (player.boundingRect.Y) / 400;

            if (screenI < 0 || screenI > Game1.screensHigh - 1)
                return;
            int screenJ = player.boundingRect.X / 800;
            if (screenJ < 0 || screenJ > Game1.screensWide - 1)
                return;

            int blockI = Math.Abs(400 * screenI - (player.boundingRect.Y)) / 40;
            int blockJ = Math.Abs(800 * screenJ - (player.boundingRect.X)) / 40;

            for (int a = 3; a > 0; a--) {
                int b = blockI;
                int c = screenI;
                if (blockJ < 0) {
                    screenJ--;
                    blockJ += 20;
                }
                for (int d = 3; d > 0; d--) {
                    if (b > 9) {
                        c++;
                        b = 0;
                    }
                    if (world.getBlockReference(c, screenJ, b, blockJ, 1) > 0) {
                        player.activeBlockRef[0] = c;
                        player.activeBlockRef[1] = screenJ;
                        for (int e = 0; e < activeScreenArray.Count(); e++) {
                            if (player.activeBlockRef[0] == activeScreenArray[e].i && player.activeBlockRef[1] == activeScreenArray[e].j) { 
                                player.activeBlockRef[2] = b;
                                player.activeBlockRef[3] = blockJ;
                                if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide
                                        && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < 10 && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < 20) {
                                    player.activeRect = activeScreenArray[e].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                }
                                if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != 4) {
                                    player.getActionGuide.autoAim = true;
                                    return;
                                }
                            }
                        }
                    }
                    b++;
                }
                blockJ--;
            }
        }

        /// <summary>
        /// Right-facing scan for the axe, testing layer 1 item references.
        /// </summary>
        private void selectRightBlockAxe(LocalPlayer player, World world, ParticleList particleList) {
            int screenI = (player.boundingRect.Y) / 400;

            if (screenI < 0 || screenI > Game1.screensHigh - 1)
                return;
            int screenJ = (player.boundingRect.Right) / 800;
            if (screenJ < 0 || screenJ > Game1.screensWide - 1)
                return;

            int blockI = Math.Abs(400 * screenI - (player.boundingRect.Y)) / 40;
            int blockJ = Math.Abs(800 * screenJ - (player.boundingRect.Right)) / 40;

            for (int a = 3; a > 0; a--) {
                int b = blockI;
                int c = screenI;
                if (blockJ >= 20) {
                    screenJ++;
                    blockJ -= 20;
                }
                for (int d = 3; d > 0; d--) {
                    if (b > 9) {
                        c++;
                        b = 0;
                    }
                    if (world.getBlockReference(c, screenJ, b, blockJ, 1) > 0) {
                        player.activeBlockRef[0] = c;
                        player.activeBlockRef[1] = screenJ;
                        for (int e = 0; e < activeScreenArray.Count(); e++) {
                            if (player.activeBlockRef[0] == activeScreenArray[e].i && player.activeBlockRef[1] == activeScreenArray[e].j) { 
                                player.activeBlockRef[2] = b;
                                player.activeBlockRef[3] = blockJ;
                                if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide
                                        && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < 10 && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < 20) {
                                    player.activeRect = activeScreenArray[e].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                }
                                if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != 4) {
                                    player.getActionGuide.autoAim = true;
                                    return;
                                }
                            }
                        }
                    }
                    b++;
                }
                blockJ++;
            }
        }

        /// <summary>
        /// Left-facing scan for the mallet, testing layer 2 references.
        /// </summary>
        private void selectLeftBlockMallet(LocalPlayer player, World world, ParticleList particleList) {
            int screenI = (player.boundingRect.Y) / 400;

            if (screenI < 0 || screenI > Game1.screensHigh - 1)
                return;
            int screenJ = player.boundingRect.X / 800;
            if (screenJ < 0 || screenJ > Game1.screensWide - 1)
                return;

            int blockI = Math.Abs(400 * screenI - (player.boundingRect.Y)) / 40;
            int blockJ = Math.Abs(800 * screenJ - (player.boundingRect.X)) / 40;

            for (int a = 3; a > 0; a--) {
                int b = blockI;
                int c = screenI;
                if (blockJ < 0) {
                    screenJ--;
                    blockJ += 20;
                }
                for (int d = 3; d > 0; d--) {
                    if (b > 9) {
                        c++;
                        b = 0;
                    }
                    if (world.getBlockReference(c, screenJ, b, blockJ, 2) > 0) {
                        player.activeBlockRef[0] = c;
                        player.activeBlockRef[1] = screenJ;
                        for (int e = 0; e < activeScreenArray.Count(); e++) {
                            if (player.activeBlockRef[0] == activeScreenArray[e].i && player.activeBlockRef[1] == activeScreenArray[e].j) { 
                                player.activeBlockRef[2] = b;
                                player.activeBlockRef[3] = blockJ;
                                if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide
                                        && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < 10 && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < 20) {
                                    player.activeRect = activeScreenArray[e].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                }
                                if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != 4) {
                                    player.getActionGuide.autoAim = true;
                                    return;
                                }
                            }
                        }
                    }
                    b++;
                }
                blockJ--;
            }
        }

        /// <summary>
        /// Right-facing scan for the mallet, testing layer 2 references.
        /// </summary>
        private void selectRightBlockMallet(LocalPlayer player, World world, ParticleList particleList) {
            int screenI = (player.boundingRect.Y) / 400;

            if (screenI < 0 || screenI > Game1.screensHigh - 1)
                return;
            int screenJ = (player.boundingRect.Right) / 800;
            if (screenJ < 0 || screenJ > Game1.screensWide - 1)
                return;

            int blockI = Math.Abs(400 * screenI - (player.boundingRect.Y)) / 40;
            int blockJ = Math.Abs(800 * screenJ - (player.boundingRect.Right)) / 40;
            
            for (int a = 3; a > 0; a--) {
                int b = blockI;
                int c = screenI;
                if (blockJ >= 20) {
                    screenJ++;
                    blockJ -= 20;
                }
                for (int d = 3; d > 0; d--) {
                    if (b > 9) {
                        c++;
                        b = 0;
                    }
                    if (world.getBlockReference(c, screenJ, b, blockJ, 2) > 0) {
                        player.activeBlockRef[0] = c;
                        player.activeBlockRef[1] = screenJ;
                        for (int e = 0; e < activeScreenArray.Count(); e++) {
                            if (player.activeBlockRef[0] == activeScreenArray[e].i && player.activeBlockRef[1] == activeScreenArray[e].j) { 
                                player.activeBlockRef[2] = b;
                                player.activeBlockRef[3] = blockJ;
                                if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide
                                        && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < 10 && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < 20) {
                                    player.activeRect = activeScreenArray[e].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                }
                                if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != 4) {
                                    player.getActionGuide.autoAim = true;
                                    return;
                                }
                            }
                        }
                    }
                    b++;
                }
                blockJ++;
            }
        }

        /// <summary>
        /// Left-facing scan for the mechanic weapon type, testing layer 3 references.
        /// </summary>
        private void selectLeftBlockMechanic(LocalPlayer player, World world, ParticleList particleList) {
            int screenI = (player.boundingRect.Y) / 400;

            if (screenI < 0 || screenI > Game1.screensHigh - 1)
                return;
            int screenJ = player.boundingRect.X / 800;
            if (screenJ < 0 || screenJ > Game1.screensWide - 1)
                return;

            int blockI = Math.Abs(400 * screenI - (player.boundingRect.Y)) / 40;
            int blockJ = Math.Abs(800 * screenJ - (player.boundingRect.X)) / 40;

            for (int a = 3; a > 0; a--) {
                int b = blockI;
                int c = screenI;
                if (blockJ < 0) {
                    screenJ--;
                    blockJ += 20;
                }
                for (int d = 3; d > 0; d--) {
                    if (b > 9) {
                        c++;
                        b = 0;
                    }
                    if (world.getBlockReference(c, screenJ, b, blockJ, 3) > 0) {
                        player.activeBlockRef[0] = c;
                        player.activeBlockRef[1] = screenJ;
                        for (int e = 0; e < activeScreenArray.Count(); e++) {
                            if (player.activeBlockRef[0] == activeScreenArray[e].i && player.activeBlockRef[1] == activeScreenArray[e].j) { 
                                player.activeBlockRef[2] = b;
                                player.activeBlockRef[3] = blockJ;
                                if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide
                                        && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < 10 && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < 20) {
                                    player.activeRect = activeScreenArray[e].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                }
                                if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != 4) {
                                    player.getActionGuide.autoAim = true;
                                    return;
                                }
                            }
                        }
                    }
                    b++;
                }
                blockJ--;
            }
        }

        /// <summary>
        /// Right-facing scan for the mechanic weapon type, testing layer 3 references.
        /// </summary>
        private void selectRightBlockMechanic(LocalPlayer player, World world, ParticleList particleList) {
            int screenI = (player.boundingRect.Y) / 400;

            if (screenI < 0 || screenI > Game1.screensHigh - 1)
                return;
            int screenJ = (player.boundingRect.Right) / 800;
            if (screenJ < 0 || screenJ > Game1.screensWide - 1)
                return;

            int blockI = Math.Abs(400 * screenI - (player.boundingRect.Y)) / 40;
            int blockJ = Math.Abs(800 * screenJ - (player.boundingRect.Right)) / 40;

            for (int a = 3; a > 0; a--) {
                int b = blockI;
                int c = screenI;
                if (blockJ >= 20) {
                    screenJ++;
                    blockJ -= 20;
                }
                for (int d = 3; d > 0; d--) {
                    if (b > 9) {
                        c++;
                        b = 0;
                    }
                    if (world.getBlockReference(c, screenJ, b, blockJ, 3) > 0) {
                        player.activeBlockRef[0] = c;
                        player.activeBlockRef[1] = screenJ;
                        for (int e = 0; e < activeScreenArray.Count(); e++) {
                            if (player.activeBlockRef[0] == activeScreenArray[e].i && player.activeBlockRef[1] == activeScreenArray[e].j) { 
                                player.activeBlockRef[2] = b;
                                player.activeBlockRef[3] = blockJ;
                                if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide
                                        && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < 10 && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < 20) {
                                    player.activeRect = activeScreenArray[e].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                }
                                if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != 4) {
                                    player.getActionGuide.autoAim = true;
                                    return;
                                }
                            }
                        }
                    }
                    b++;
                }
                blockJ++;
            }
        }
        #endregion
        #region block removal
        /// <summary>
        /// Applies one hit from weapon to the block at player.activeBlockRef, on the layer the
        /// weapon type works on: foreground for the pickaxe, item for the axe, background for the
        /// mallet and the mechanic layer for the mechanic type. The block's own damage call decides
        /// whether it breaks. On a break, the world reference is zeroed and a remove packet is
        /// written; after a hit the block survives, a damage packet is written instead.
        /// </summary>
        public void hitBlock(LocalPlayer player, GenericWeapon weapon) {
            // The cell is whatever the last action-guide or selector update left in
            // activeBlockRef. Nothing happens when that screen's getScreenRef is 4.
            if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != 4) {
                if (weapon.weaponType == GenericWeapon.WeaponType.pickaxe) {
                    int reference = Game1.gameWorld.getBlockReference(player.activeBlockRef[0], player.activeBlockRef[1],
                        player.activeBlockRef[2], player.activeBlockRef[3], 0);
                    // A foreground block with item reference 501 directly above it is left
                    // untouched.
                    if (reference != 0) {
                        if (Game1.gameWorld.getBlockReference(player.activeBlockRef[0], player.activeBlockRef[1],
                                player.activeBlockRef[2] - 1, player.activeBlockRef[3], 1) == 501) {
                            return;
                        }
                        int damage = weapon.getWeaponStrength;
                        // The hit goes through the loaded slot that holds the target cell. If no
                        // slot holds it, nothing is damaged or written.
                        for (int i = 0; i < activeScreenArray.Length; i++) {
                            if (activeScreenArray[i].i == player.activeBlockRef[0] && activeScreenArray[i].j == player.activeBlockRef[1]) {
                                if (activeScreenArray[i].foregroundBlocks[player.activeBlockRef[2], player.activeBlockRef[3]].damage(damage)) {
                                    // After the foreground block breaks, each of the four
                                    // item-layer neighbours is loaded into itemCollisionBlock and
                                    // checked. The one above is removed when its connection type
                                    // is floor or all, and the one below when it is ceiling or
                                    // all. The left one is removed when it is rightWall,
                                    // eitherWall or all, and the right one when it is leftWall,
                                    // eitherWall or all.
                                    player.itemCollisionBlock.reallocate(player.activeBlockRef[0], player.activeBlockRef[1],
                                        player.activeBlockRef[2] - 1, player.activeBlockRef[3]);
                                    if (player.itemCollisionBlock.reference > 0) {
                                        if (player.itemCollisionBlock.connectionType == ItemBlock.ConnectionType.floor ||
                                                player.itemCollisionBlock.connectionType == ItemBlock.ConnectionType.all) {
                                            player.itemCollisionBlock.damage(1);
                                            Game1.gameWorld.changeBlockRef(player.activeBlockRef[0], player.activeBlockRef[1],
                                                player.activeBlockRef[2] - 1, player.activeBlockRef[3], 1, 0);
                                            sendRemoveRegularBlock((byte)player.activeBlockRef[0], (byte)player.activeBlockRef[1],
                                                (byte)(player.activeBlockRef[2] - 1), (byte)player.activeBlockRef[3], 1);
                                        }
                                    }
                                    player.itemCollisionBlock.reallocate(player.activeBlockRef[0], player.activeBlockRef[1],
                                        player.activeBlockRef[2] + 1, player.activeBlockRef[3]);
                                    if (player.itemCollisionBlock.reference > 0) {
                                        if (player.itemCollisionBlock.connectionType == ItemBlock.ConnectionType.ceiling ||
                                                player.itemCollisionBlock.connectionType == ItemBlock.ConnectionType.all) {
                                            player.itemCollisionBlock.damage(1);
                                            Game1.gameWorld.changeBlockRef(player.activeBlockRef[0], player.activeBlockRef[1],
                                                player.activeBlockRef[2] + 1, player.activeBlockRef[3], 1, 0);
                                            sendRemoveRegularBlock((byte)player.activeBlockRef[0], (byte)player.activeBlockRef[1],
                                                (byte)(player.activeBlockRef[2] + 1), (byte)player.activeBlockRef[3], 1);
                                        }
                                    }
                                    player.itemCollisionBlock.reallocate(player.activeBlockRef[0], player.activeBlockRef[1],
                                        player.activeBlockRef[2], player.activeBlockRef[3] - 1);
                                    if (player.itemCollisionBlock.reference > 0) {
                                        if (player.itemCollisionBlock.connectionType == ItemBlock.ConnectionType.rightWall ||
                                                player.itemCollisionBlock.connectionType == ItemBlock.ConnectionType.eitherWall ||
                                                player.itemCollisionBlock.connectionType == ItemBlock.ConnectionType.all) {
                                            player.itemCollisionBlock.damage(1);
                                            Game1.gameWorld.changeBlockRef(player.activeBlockRef[0], player.activeBlockRef[1],
                                                player.activeBlockRef[2], player.activeBlockRef[3] - 1, 1, 0);
                                            sendRemoveRegularBlock((byte)player.activeBlockRef[0], (byte)player.activeBlockRef[1],
                                                (byte)player.activeBlockRef[2], (byte)(player.activeBlockRef[3] - 1), 1);
                                        }
                                    }
                                    player.itemCollisionBlock.reallocate(player.activeBlockRef[0], player.activeBlockRef[1],
                                        player.activeBlockRef[2], player.activeBlockRef[3] + 1);
                                    if (player.itemCollisionBlock.reference > 0) {
                                        if (player.itemCollisionBlock.connectionType == ItemBlock.ConnectionType.leftWall ||
                                                player.itemCollisionBlock.connectionType == ItemBlock.ConnectionType.eitherWall ||
                                                player.itemCollisionBlock.connectionType == ItemBlock.ConnectionType.all) {
                                            player.itemCollisionBlock.damage(1);
                                            Game1.gameWorld.changeBlockRef(player.activeBlockRef[0], player.activeBlockRef[1],
                                                player.activeBlockRef[2], player.activeBlockRef[3] + 1, 1, 0);
                                            sendRemoveRegularBlock((byte)player.activeBlockRef[0], (byte)player.activeBlockRef[1],
                                                (byte)player.activeBlockRef[2], (byte)(player.activeBlockRef[3] + 1), 1);
                                        }
                                    }
                                    //data stuff
                                    if (reference <= 10) { //remove front block and zero water as well
                                        // The RemoveWaterBlock record carries only the four cell
                                        // bytes, with no layer byte, unlike
                                        // sendRemoveRegularBlock.
                                        Game1.gameWorld.changeBlockRefWater(player.activeBlockRef[0], player.activeBlockRef[1],
                                                player.activeBlockRef[2], player.activeBlockRef[3], 0, 0);
                                        if (Game1.titleScreen.gameType != GameType.local) {
                                            Game1.sendReliable = true;
                                            Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(Constants.RemoveWaterBlock);
                                            Game1.titleScreen.gameLobbyNetwork.packetWriter.Write((byte)player.activeBlockRef[0]);
                                            Game1.titleScreen.gameLobbyNetwork.packetWriter.Write((byte)player.activeBlockRef[1]);
                                            Game1.titleScreen.gameLobbyNetwork.packetWriter.Write((byte)player.activeBlockRef[2]);
                                            Game1.titleScreen.gameLobbyNetwork.packetWriter.Write((byte)player.activeBlockRef[3]);
                                        }
                                    }
                                    else { //only remove front block, not water
                                        Game1.gameWorld.changeBlockRef(player.activeBlockRef[0], player.activeBlockRef[1],
                                            player.activeBlockRef[2], player.activeBlockRef[3], 0, 0);
                                        sendRemoveRegularBlock((byte)player.activeBlockRef[0], (byte)player.activeBlockRef[1],
                                            (byte)player.activeBlockRef[2], (byte)player.activeBlockRef[3], 0);
                                    }
                                    // Lighting is refreshed after the world change: ambient
                                    // lighting for slot i, the slot found above, and any neighbour
                                    // the block borders, then static lighting for all active
                                    // screens.
                                    updateAmbientLightingSingleBlock(player, i);
                                    updateStaticLighting();
                                    // Water is restarted for the block above and for the side
                                    // neighbours whose front collision type is 1. startWaterUpdate
                                    // moves indices such as row -1 into the adjacent screen.
                                    if (Game1.gameWorld.getFrontBlockCollisionType
                                        (player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2] - 1, player.activeBlockRef[3]) == 1) {
                                        //start water update
                                        startWaterUpdate(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2] - 1, player.activeBlockRef[3]);
                                    }
                                    if (Game1.gameWorld.getFrontBlockCollisionType
                                        (player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2], player.activeBlockRef[3] + 1) == 1) {
                                        //start water update
                                        startWaterUpdate(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2], player.activeBlockRef[3] + 1);
                                    }
                                    if (Game1.gameWorld.getFrontBlockCollisionType
                                        (player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2], player.activeBlockRef[3] - 1) == 1) {
                                        //start water update
                                        startWaterUpdate(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2], player.activeBlockRef[3] - 1);
                                    }
                                    // Returns after the slot that broke the block, so lighting and
                                    // water are refreshed only once.
                                    return;
                                }
                                else //net send that you damaged block
                                    sendDamageRegularBlock((byte)player.activeBlockRef[0], (byte)player.activeBlockRef[1],
                                        (byte)player.activeBlockRef[2], (byte)player.activeBlockRef[3], 0);
                            }
                        }
                    }
                }
                else if (weapon.weaponType == GenericWeapon.WeaponType.axe) {
                    // Axe branch: if an item block sits at the target, it is hit directly. If none
                    // does, nearby item blocks are searched for one whose rectangle overlaps the
                    // targeted cell.
                    int reference = Game1.gameWorld.getBlockReference(player.activeBlockRef[0], player.activeBlockRef[1],
                        player.activeBlockRef[2], player.activeBlockRef[3], 1);
                    int damage = weapon.getWeaponStrength;
                    int referenceAbove;
                    if (reference > 0) {
                        for (int i = 0; i < activeScreenArray.Length; i++) {
                            if (activeScreenArray[i].i == player.activeBlockRef[0] && activeScreenArray[i].j == player.activeBlockRef[1]) {
                                if (activeScreenArray[i].itemLayerBlocks[player.activeBlockRef[2], player.activeBlockRef[3]].damage(damage)) {
                                    // The remove packet is written before the tree test, so it is
                                    // sent whether the block falls as a tree or is simply cleared.
                                    sendRemoveRegularBlock((byte)player.activeBlockRef[0], (byte)player.activeBlockRef[1],
                                        (byte)player.activeBlockRef[2], (byte)player.activeBlockRef[3], 1);
                                    referenceAbove = Game1.gameWorld.getBlockReference(player.activeBlockRef[0], player.activeBlockRef[1],
                                        player.activeBlockRef[2] - 1, player.activeBlockRef[3], 1);
                                    // A 501 block with 501 or 502 above it starts a falling tree
                                    // at this cell, and the block one row down gets
                                    // choppedTreeTop. If that access throws, the catch uses row 0
                                    // of the screen one i further down instead. checkTreeFall
                                    // makes the same choice when k + 1 reaches 10.
                                    if (reference == 501 && (referenceAbove == 501 || referenceAbove == 502)) {
                                        addFallingTree(player.activeBlockRef[0], player.activeBlockRef[1],
                                        player.activeBlockRef[2], player.activeBlockRef[3], reference);
                                        try {
                                            activeScreenArray[i].itemLayerBlocks[player.activeBlockRef[2] + 1, player.activeBlockRef[3]].choppedTreeTop();
                                        }
                                        catch (Exception e) {
                                            for (int m = 0; m < activeScreenArray.Length; m++) {
                                                if (activeScreenArray[m].i == player.activeBlockRef[0] + 1 && activeScreenArray[m].j == player.activeBlockRef[1]) {
                                                    activeScreenArray[m].itemLayerBlocks[0, player.activeBlockRef[3]].choppedTreeTop();
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else {
                                        // Static lighting is recomputed only when the removed item
                                        // block is illuminated.
                                        if (activeScreenArray[i].itemLayerBlocks[player.activeBlockRef[2], player.activeBlockRef[3]].illuminated) {
                                            updateStaticLighting();
                                        }
                                        Game1.gameWorld.changeBlockRef(player.activeBlockRef[0], player.activeBlockRef[1],
                                            player.activeBlockRef[2], player.activeBlockRef[3], 1, 0);
                                    }
                                    return;
                                }
                                else
                                    sendDamageRegularBlock((byte)player.activeBlockRef[0], (byte)player.activeBlockRef[1],
                                        (byte)player.activeBlockRef[2], (byte)player.activeBlockRef[3], 1);
                            }
                        }
                    }
                    else {
                        // weaponRect is the targeted cell in world pixels: x = j × 800 + column ×
                        // 40 and y = i × 400 + row × 40. For example, cell (1, 2) at row 3, column
                        // 5 gives (1800, 520, 40, 40). The search covers the targeted row and the
                        // two below it, from two columns left to two columns right, 15 cells in
                        // all.
                        Rectangle weaponRect = new Rectangle(player.activeBlockRef[1] * 800 + player.activeBlockRef[3] * 40,
                            player.activeBlockRef[0] * 400 + player.activeBlockRef[2] * 40, 40, 40);
                        for (int j = player.activeBlockRef[2]; j < player.activeBlockRef[2] + 3; j++) {
                            for (int k = player.activeBlockRef[3] - 2; k < player.activeBlockRef[3] + 3; k++) {
                                reference = Game1.gameWorld.getBlockReference(player.activeBlockRef[0], player.activeBlockRef[1], j, k, 1);
                                if (reference > 0) {
                                    // This reallocate overload takes the reference first and is
                                    // given the unwrapped indices. The wrapping below is used only
                                    // to find the pool slot and to address the packets.
                                    player.itemCollisionBlock.reallocate(reference, player.activeBlockRef[0], player.activeBlockRef[1], j, k);
                                    if (player.itemCollisionBlock.getRect.Intersects(weaponRect)) {
                                        int screenI = player.activeBlockRef[0];
                                        int screenJ = player.activeBlockRef[1];
                                        int blockI = j;
                                        int blockJ = k;
                                        // Each index moves at most once into the neighbouring
                                        // screen, and only when that screen exists. For example,
                                        // column -2 becomes column 18 of j - 1, unless j is 0.
                                        if (blockI < 0 && screenI > 0) {
                                            blockI += 10;
                                            screenI--;
                                        }
                                        if (blockI >= 10 && screenI < Game1.screensHigh - 1) {
                                            blockI -= 10;
                                            screenI++;
                                        }
                                        if (blockJ < 0 && screenJ > 0) {
                                            blockJ += 20;
                                            screenJ--;
                                        }
                                        if (blockJ >= 20 && screenJ < Game1.screensWide - 1) {
                                            blockJ -= 20;
                                            screenJ++;
                                        }
                                        for (int l = 0; l < activeScreenArray.Length; l++) {
                                            if (activeScreenArray[l].i == screenI && activeScreenArray[l].j == screenJ) {
                                                if (activeScreenArray[l].itemLayerBlocks[blockI, blockJ].damage(damage)) {
                                                    sendRemoveRegularBlock((byte)screenI, (byte)screenJ,
                                                        (byte)blockI, (byte)blockJ, 1);
                                                    referenceAbove = Game1.gameWorld.getBlockReference(screenI, screenJ,
                                                        blockI - 1, blockJ, 1);
                                                    if (reference == 501 && (referenceAbove == 501 || referenceAbove == 502)) {
                                                        addFallingTree(screenI, screenJ,
                                                        blockI, blockJ, reference);
                                                        try {
                                                            activeScreenArray[l].itemLayerBlocks[blockI + 1, blockJ].choppedTreeTop();
                                                        }
                                                        catch (Exception e) {
                                                            for (int m = 0; m < activeScreenArray.Length; m++) {
                                                                if (activeScreenArray[m].i == screenI + 1 && activeScreenArray[m].j == screenJ) {
                                                                    activeScreenArray[m].itemLayerBlocks[0, blockJ].choppedTreeTop();
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else {
                                                        if (activeScreenArray[l].itemLayerBlocks[blockI, blockJ].illuminated) {
                                                            updateStaticLighting();
                                                        }
                                                        Game1.gameWorld.changeBlockRef(screenI, screenJ,
                                                            blockI, blockJ, 1, 0);
                                                        return;
                                                    }
                                                }
                                                else
                                                    sendDamageRegularBlock((byte)screenI, (byte)screenJ, (byte)blockI, (byte)blockJ, 1);
                                            }
                                        }
                                        // Returns after the first overlapping block whether or not
                                        // it broke, so one swing damages at most one item block.
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (weapon.weaponType == GenericWeapon.WeaponType.mallet) {
                    // Mallet branch: the same hit, remove and damage-packet pattern on layer 2,
                    // with no lighting or water follow-up.
                    int reference = Game1.gameWorld.getBlockReference(player.activeBlockRef[0], player.activeBlockRef[1],
                        player.activeBlockRef[2], player.activeBlockRef[3], 2);
                    if (reference != 0) {
                        int damage = weapon.getWeaponStrength;
                        for (int i = 0; i < activeScreenArray.Length; i++) {
                            if (activeScreenArray[i].i == player.activeBlockRef[0] && activeScreenArray[i].j == player.activeBlockRef[1]) {
                                if (activeScreenArray[i].backgroundBlocks[player.activeBlockRef[2], player.activeBlockRef[3]].damage(damage)) {
                                    //remove backblock
                                    Game1.gameWorld.changeBlockRef(player.activeBlockRef[0], player.activeBlockRef[1],
                                        player.activeBlockRef[2], player.activeBlockRef[3], 2, 0);
                                    sendRemoveRegularBlock((byte)player.activeBlockRef[0], (byte)player.activeBlockRef[1],
                                        (byte)player.activeBlockRef[2], (byte)player.activeBlockRef[3], 2);
                                    return;
                                }
                                else //net sends that you damage the block
                                    sendDamageRegularBlock((byte)player.activeBlockRef[0], (byte)player.activeBlockRef[1],
                                        (byte)player.activeBlockRef[2], (byte)player.activeBlockRef[3], 2);
                            }
                        }
                    }
                }
                else if (weapon.weaponType == GenericWeapon.WeaponType.mechanic) {
                    // Mechanic branch: the same pattern on layer 3.
                    int reference = Game1.gameWorld.getBlockReference(player.activeBlockRef[0], player.activeBlockRef[1], 
                        player.activeBlockRef[2], player.activeBlockRef[3], 3);
                    if (reference != 0) {
                        int damage = weapon.getWeaponStrength;
                        for (int i = 0; i < activeScreenArray.Length; i++) {
                            if (activeScreenArray[i].i == player.activeBlockRef[0] && activeScreenArray[i].j == player.activeBlockRef[1]) {
                                if (activeScreenArray[i].mechanicBlocks[player.activeBlockRef[2], player.activeBlockRef[3]].damage(damage)) {
                                    //remove mechanic block
                                    Game1.gameWorld.changeBlockRef(player.activeBlockRef[0], player.activeBlockRef[1],
                                        player.activeBlockRef[2], player.activeBlockRef[3], 3, 0);
                                    sendRemoveRegularBlock((byte)player.activeBlockRef[0], (byte)player.activeBlockRef[1],
                                        (byte)player.activeBlockRef[2], (byte)player.activeBlockRef[3], 3);
                                    return;
                                }
                                else //net sends that you damage the block
                                    sendDamageRegularBlock((byte)player.activeBlockRef[0], (byte)player.activeBlockRef[1],
                                        (byte)player.activeBlockRef[2], (byte)player.activeBlockRef[3], 3);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For non-local game types, writes a RemoveRegularBlock code followed by the five bytes in
        /// order, and sets Game1.sendReliable. Callers cast ints to byte, which keeps only the low
        /// 8 bits, so -1 is written as 255. In a local game nothing is written.
        /// </summary>
        private void sendRemoveRegularBlock(byte i, byte j, byte k, byte l, byte m) {
            if (Game1.titleScreen.gameType != GameType.local) {
                Game1.sendReliable = true;
                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(Constants.RemoveRegularBlock);
                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(i);
                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(j);
                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(k);
                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(l);
                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(m);
            }
        }

        /// <summary>
        /// Same layout as sendRemoveRegularBlock but with the DamageBlock code; hitBlock writes it
        /// when a hit leaves the block standing.
        /// </summary>
        private void sendDamageRegularBlock(byte i, byte j, byte k, byte l, byte m) {
            if (Game1.titleScreen.gameType != GameType.local) {
                Game1.sendReliable = true;
                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(Constants.DamageBlock);
                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(i);
                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(j);
                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(k);
                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(l);
                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(m);
            }
        }

        /// <summary>
        /// Applies one point of damage to the block on layer m in the active slot that holds i, j.
        /// The return value of damage is ignored, and this method changes no world reference. A
        /// layer value outside 0–3, or a cell with no active slot, does nothing.
        /// </summary>
        public void tryDamageBlock(int i, int j, int k, int l, int m) {
            for (int a = 0; a < activeScreenArray.Length; a++) {
                if (activeScreenArray[a].active && activeScreenArray[a].i == i && activeScreenArray[a].j == j) {
                    switch (m) {
                        case 0: //foreground block
                            activeScreenArray[a].foregroundBlocks[k, l].damage(1);
                            break;
                        case 1: //item block
                            activeScreenArray[a].itemLayerBlocks[k, l].damage(1);
                            break;
                        case 2: //background block
                            activeScreenArray[a].backgroundBlocks[k, l].damage(1);
                            break;
                        case 3: //mechanic block
                            activeScreenArray[a].mechanicBlocks[k, l].damage(1);
                            break;
                        default:
                            break;
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// True only when an active slot holds cell i, j. An inactive slot still carrying that cell
        /// does not count.
        /// </summary>
        public bool inActiveScreen(int i, int j) {
            for (int a = 0; a < activeScreenArray.Length; a++) {
                if (activeScreenArray[a].active && activeScreenArray[a].i == i && activeScreenArray[a].j == j) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A 501 block with 501 or 502 directly above it starts a falling tree and marks the block
        /// below with choppedTreeTop: on this screen when k + 1 &lt; 10, otherwise in row 0 of the
        /// screen below. Any other block is zeroed on layer 1, after a static-lighting pass if some
        /// slot holding the cell shows it illuminated.
        /// </summary>
        public void checkTreeFall(int i, int j, int k, int l) {
            int reference = Game1.gameWorld.getBlockReference(i, j, k, l, 1);
            int referenceAbove = Game1.gameWorld.getBlockReference(i, j, k - 1, l, 1);
            if (reference == 501 && (referenceAbove == 501 || referenceAbove == 502)) {
                addFallingTree(i, j, k, l, reference);
                if (k + 1 < 10) {
                    for (int a = 0; a < activeScreenArray.Length; a++) {
                        if (activeScreenArray[a].i == i && activeScreenArray[a].j == j) {
                            activeScreenArray[a].itemLayerBlocks[k + 1, l].choppedTreeTop();
                            break;
                        }
                    }
                }
                else {
                    for (int a = 0; a < activeScreenArray.Length; a++) {
                        if (activeScreenArray[a].i == i + 1 && activeScreenArray[a].j == j) {
                            activeScreenArray[a].itemLayerBlocks[0, l].choppedTreeTop();
                            break;
                        }
                    }
                }
            }
            else {
                for (int a = 0; a < activeScreenArray.Length; a++) {
                    if (activeScreenArray[a].i == i && activeScreenArray[a].j == j) {
                        if (activeScreenArray[a].itemLayerBlocks[k, l].illuminated) {
                            updateStaticLighting();
                        }
                    }
                }
                Game1.gameWorld.changeBlockRef(i, j, k, l, 1, 0);
            }
        }

        /// <summary>
        /// Recomputes static lighting when the item block at the cell is illuminated or holds
        /// reference 277, 279, 281 or 283. Every slot whose i and j match is checked, whether
        /// active or not.
        /// </summary>
        public void checkIfLightingNeedsUpdatingRemote(int i, int j, int k, int l) {
            for (int a = 0; a < activeScreenArray.Length; a++) {
                if (activeScreenArray[a].i == i && activeScreenArray[a].j == j) {
                    if (activeScreenArray[a].itemLayerBlocks[k, l].illuminated ||
                        activeScreenArray[a].itemLayerBlocks[k, l].reference == 277 ||
                        activeScreenArray[a].itemLayerBlocks[k, l].reference == 279 ||
                        activeScreenArray[a].itemLayerBlocks[k, l].reference == 281 ||
                        activeScreenArray[a].itemLayerBlocks[k, l].reference == 283) {
                        updateStaticLighting();
                    }
                }
            }
        }
        #endregion
        #region falling trees
        /// <summary>
        /// Fills the eight-entry falling tree pool once, at construction.
        /// </summary>
        private void setupFallingTrees() {
            for (int a = 0; a < fallingTrees.Length; a++) {
                fallingTrees[a] = new FallingTree();
            }
        }

        /// <summary>
        /// Hands the tree to the first inactive slot. With all eight busy, the request is dropped.
        /// </summary>
        private void addFallingTree(int i, int j, int k, int l, int treeRef) {
            for (int a = 0; a < fallingTrees.Length; a++) {
                if (!fallingTrees[a].active) {
                    fallingTrees[a].createFallingTree(i, j, k, l, treeRef);
                    break;
                }
            }
        }

        /// <summary>
        /// Advances only active trees, passing the frame time through.
        /// </summary>
        private void updateFallingTrees(GameTime gameTime) {
            for (int a = 0; a < fallingTrees.Length; a++) {
                if (fallingTrees[a].active) {
                    fallingTrees[a].update(gameTime);
                }
            }
        }

        /// <summary>
        /// Draws each active tree for the given camera index. drawBackgroundAndItemLayer calls it
        /// after both layer loops.
        /// </summary>
        private void drawFallingTrees(SpriteBatch spriteBatch, int screenIndex) {
            for (int a = 0; a < fallingTrees.Length; a++) {
                if (fallingTrees[a].active) {
                    fallingTrees[a].draw(spriteBatch, screenIndex);
                }
            }
        }
        #endregion
        #region editor (mostly)

        /// <summary>
        /// Refreshes the four edge neighbours of cell k, l on layer m. updateBlockTexture handles
        /// neighbours that fall in adjacent screens.
        /// </summary>
        public void updateSurroundingBlockTextures(int i, int j, int k, int l, int m) {
            //locate each subject block.
            updateBlockTexture(i, j, k - 1, l, m);
            updateBlockTexture(i, j, k + 1, l, m);
            updateBlockTexture(i, j, k, l - 1, m);
            updateBlockTexture(i, j, k, l + 1, m);
        }

        /// <summary>
        /// Eight-neighbour version of updateSurroundingBlockTextures that also covers the
        /// diagonals.
        /// </summary>
        public void updateSurroundingBlockTextures8(int i, int j, int k, int l, int m) {
            //locate each subject block.
            updateBlockTexture(i, j, k - 1, l - 1, m);
            updateBlockTexture(i, j, k - 1, l, m);
            updateBlockTexture(i, j, k - 1, l + 1, m);
            updateBlockTexture(i, j, k, l - 1, m);
            updateBlockTexture(i, j, k, l + 1, m);
            updateBlockTexture(i, j, k + 1, l - 1, m);
            updateBlockTexture(i, j, k + 1, l, m);
            updateBlockTexture(i, j, k + 1, l + 1, m);
        }

        /// <summary>
        /// Moves k and l at most once into the adjacent screen, by 10 and 20, then returns if any
        /// index is still outside the world or outside 0–9 and 0–19. Example: k = -1 at i = 2
        /// becomes k = 9 at i = 1. Every slot whose i and j match then gets addNewBlock, whether
        /// active or not.
        /// </summary>
        public void updateBlockTexture(int i, int j, int k, int l, int m) {
            if (k < 0 && i > 0) {
                k = k + 10;
                i--;
            }
            if (k > 9 && i < Game1.screensHigh - 1) {
                k = k - 10;
                i++;
            }
            if (l < 0 && j > 0) {
                l = l + 20;
                j--;
            }
            if (l > 19 && j < Game1.screensWide - 1) {
                l = l - 20;
                j++;
            }
            if (i < 0 || i > Game1.screensHigh - 1 || j < 0 || j > Game1.screensWide - 1 || k < 0 || k > 9 || l < 0 || l > 19) {
                return;
            }

            for (int n = 0; n < activeScreenArray.Length; n++) {
                if (activeScreenArray[n].i == i && activeScreenArray[n].j == j) {
                    activeScreenArray[n].addNewBlock(k, l, m);
                }
            }
        }
        #endregion
        #region draw

        /// <summary>
        /// Draws camera i's parallax: all six layer-2 tiles first, then the six layer-1 tiles with
        /// their flips. Each tile is culled using the reference texture's size at its position,
        /// shifted by the viewport's X and Y and tested against the viewport bounds. Tiles with a
        /// null texture are skipped.
        /// </summary>
        public void drawCosmeticBackground(SpriteBatch spriteBatch, YearCycle yearCycle, int i) {
            Rectangle blockRect = new Rectangle((int)layer2Parallax1X1Y[i].X + Game1.standardSizeViewport.Bounds.X, 
                (int)layer2Parallax1X1Y[i].Y + Game1.standardSizeViewport.Bounds.Y, parrallaxReferenceTexture.Width, 
                parrallaxReferenceTexture.Height);
            Rectangle cameraRect = Game1.standardSizeViewport.Bounds;
            // Tiles are drawn at their stored positions without the viewport offset; that offset
            // is used only in the culling rectangle.
            if (blockRect.Intersects(cameraRect) && layer2ParallaxTexture1X1Y[i] != null) {
                spriteBatch.Draw(layer2ParallaxTexture1X1Y[i], layer2Parallax1X1Y[i], Color.White);

            }
            blockRect.X = (int)layer2Parallax2X1Y[i].X + Game1.standardSizeViewport.Bounds.X;
            blockRect.Y = (int)layer2Parallax2X1Y[i].Y + Game1.standardSizeViewport.Bounds.Y;
            if (blockRect.Intersects(cameraRect) && layer2ParallaxTexture2X1Y[i] != null) {
                spriteBatch.Draw(layer2ParallaxTexture2X1Y[i], layer2Parallax2X1Y[i], Color.White);

            }
            blockRect.X = (int)layer2Parallax3X1Y[i].X + Game1.standardSizeViewport.Bounds.X;
            blockRect.Y = (int)layer2Parallax3X1Y[i].Y + Game1.standardSizeViewport.Bounds.Y;
            if (blockRect.Intersects(cameraRect) && layer2ParallaxTexture3X1Y[i] != null) {
                spriteBatch.Draw(layer2ParallaxTexture3X1Y[i], layer2Parallax3X1Y[i], Color.White);

            }
            blockRect.X = (int)layer2Parallax1X2Y[i].X + Game1.standardSizeViewport.Bounds.X;
            blockRect.Y = (int)layer2Parallax1X2Y[i].Y + Game1.standardSizeViewport.Bounds.Y;
            if (blockRect.Intersects(cameraRect) && layer2ParallaxTexture1X2Y[i] != null) {
                spriteBatch.Draw(layer2ParallaxTexture1X2Y[i], layer2Parallax1X2Y[i], Color.White);

            }
            blockRect.X = (int)layer2Parallax2X2Y[i].X + Game1.standardSizeViewport.Bounds.X;
            blockRect.Y = (int)layer2Parallax2X2Y[i].Y + Game1.standardSizeViewport.Bounds.Y;
            if (blockRect.Intersects(cameraRect) && layer2ParallaxTexture2X2Y[i] != null) {
                spriteBatch.Draw(layer2ParallaxTexture2X2Y[i], layer2Parallax2X2Y[i], Color.White);

            }
            blockRect.X = (int)layer2Parallax3X2Y[i].X + Game1.standardSizeViewport.Bounds.X;
            blockRect.Y = (int)layer2Parallax3X2Y[i].Y + Game1.standardSizeViewport.Bounds.Y;
            if (blockRect.Intersects(cameraRect) && layer2ParallaxTexture3X2Y[i] != null) {
                spriteBatch.Draw(layer2ParallaxTexture3X2Y[i], layer2Parallax3X2Y[i], Color.White);

            }
            blockRect.X = (int)parallax1X1Y[i].X + Game1.standardSizeViewport.Bounds.X;
            blockRect.Y = (int)parallax1X1Y[i].Y + Game1.standardSizeViewport.Bounds.Y;
            if (blockRect.Intersects(cameraRect) && parallaxTexture1X1Y[i] != null) {
                // This overload draws the whole texture at scale 1 with origin (0, 0) and applies
                // the tile's flip. Layer 2 uses the plain overload, so its tiles are never
                // flipped.
                spriteBatch.Draw(parallaxTexture1X1Y[i], parallax1X1Y[i], null, Color.White, 0, new Vector2(0, 0), 1, parallax1X1YFlip[i], 0);
            }
            blockRect.X = (int)parallax2X1Y[i].X + Game1.standardSizeViewport.Bounds.X;
            blockRect.Y = (int)parallax2X1Y[i].Y + Game1.standardSizeViewport.Bounds.Y;
            if (blockRect.Intersects(cameraRect) && parallaxTexture2X1Y[i] != null) {
                spriteBatch.Draw(parallaxTexture2X1Y[i], parallax2X1Y[i], null, Color.White, 0, new Vector2(0, 0), 1, parallax2X1YFlip[i], 0);
            }
            blockRect.X = (int)parallax3X1Y[i].X + Game1.standardSizeViewport.Bounds.X;
            blockRect.Y = (int)parallax3X1Y[i].Y + Game1.standardSizeViewport.Bounds.Y;
            if (blockRect.Intersects(cameraRect) && parallaxTexture3X1Y[i] != null) {
                spriteBatch.Draw(parallaxTexture3X1Y[i], parallax3X1Y[i], null, Color.White, 0, new Vector2(0, 0), 1, parallax3X1YFlip[i], 0);
            }

            blockRect.X = (int)parallax1X2Y[i].X + Game1.standardSizeViewport.Bounds.X;
            blockRect.Y = (int)parallax1X2Y[i].Y + Game1.standardSizeViewport.Bounds.Y;
            if (blockRect.Intersects(cameraRect) && parallaxTexture1X2Y[i] != null) {
                spriteBatch.Draw(parallaxTexture1X2Y[i], parallax1X2Y[i], null, Color.White, 0, new Vector2(0, 0), 1, parallax1X2YFlip[i], 0);
            }
            blockRect.X = (int)parallax2X2Y[i].X + Game1.standardSizeViewport.Bounds.X;
            blockRect.Y = (int)parallax2X2Y[i].Y + Game1.standardSizeViewport.Bounds.Y;
            if (blockRect.Intersects(cameraRect) && parallaxTexture2X2Y[i] != null) {
                spriteBatch.Draw(parallaxTexture2X2Y[i], parallax2X2Y[i], null, Color.White, 0, new Vector2(0, 0), 1, parallax2X2YFlip[i], 0);
            }
            blockRect.X = (int)parallax3X2Y[i].X + Game1.standardSizeViewport.Bounds.X;
            blockRect.Y = (int)parallax3X2Y[i].Y + Game1.standardSizeViewport.Bounds.Y;
            if (blockRect.Intersects(cameraRect) && parallaxTexture3X2Y[i] != null) {
                spriteBatch.Draw(parallaxTexture3X2Y[i], parallax3X2Y[i], null, Color.White, 0, new Vector2(0, 0), 1, parallax3X2YFlip[i], 0);
            }
        }
        /// <summary>
        /// Every background layer is drawn before any item layer, so no screen's background is
        /// drawn after another screen's items. Only active slots whose screenRect meets camera
        /// cameraIndex's area are drawn. Falling trees are drawn last.
        /// </summary>
        public void drawBackgroundAndItemLayer(SpriteBatch spriteBatch, World world, int cameraIndex) {
            for (int a = 0; a < activeScreenArray.Length; a++) {
                if (activeScreenArray[a].active && activeScreenArray[a].screenRect.Intersects(Game1.cameraArray[cameraIndex].getCameraArea)) {
                    activeScreenArray[a].drawBackgroundLayer(spriteBatch, this, world, cameraIndex);
                }
            }
            for (int a = 0; a < activeScreenArray.Length; a++) {
                if (activeScreenArray[a].active && activeScreenArray[a].screenRect.Intersects(Game1.cameraArray[cameraIndex].getCameraArea)) {
                    // A player with mechanics set gets the item layer drawn with sockets.
                    if (Game1.localPlayers[cameraIndex].mechanics) {
                        activeScreenArray[a].drawItemLayerWithSockets(spriteBatch, this, world, cameraIndex);
                    }
                    else {
                        activeScreenArray[a].drawItemLayer(spriteBatch, this, world, cameraIndex);
                    }
                }
            }
            drawFallingTrees(spriteBatch, cameraIndex);
        }

        /// <summary>
        /// Rear foreground pass for camera cameraIndex, with the same active-slot culling as the
        /// other layer passes.
        /// </summary>
        public void drawRearForeground(SpriteBatch spriteBatch, World world, int cameraIndex) {
            for (int a = 0; a < activeScreenArray.Length; a++) {
                if (activeScreenArray[a].active && activeScreenArray[a].screenRect.Intersects(Game1.cameraArray[cameraIndex].getCameraArea)) {
                    activeScreenArray[a].drawRearForegroundLayer(spriteBatch, this, world, cameraIndex);
                }
            }
        }
        /// <summary>
        /// Foreground pass, culled in the same way.
        /// </summary>
        public void drawForeground(SpriteBatch spriteBatch, World world, int cameraIndex) {
            for (int a = 0; a < activeScreenArray.Length; a++) {
                if (activeScreenArray[a].active && activeScreenArray[a].screenRect.Intersects(Game1.cameraArray[cameraIndex].getCameraArea)) {
                    activeScreenArray[a].drawForegroundLayer(spriteBatch, this, world, cameraIndex);
                }
            }
        }

        /// <summary>
        /// Mechanic layer pass, culled in the same way.
        /// </summary>
        public void drawMechanic(SpriteBatch spriteBatch, World world, int cameraIndex) {
            for (int a = 0; a < activeScreenArray.Length; a++) {
                if (activeScreenArray[a].active && activeScreenArray[a].screenRect.Intersects(Game1.cameraArray[cameraIndex].getCameraArea)) {
                    activeScreenArray[a].drawMechanicLayer(spriteBatch, this, world, cameraIndex);
                }
            }
        }

        /// <summary>
        /// Uses the moving-lighting draw while processMovingLight is set and the static draw
        /// otherwise, so each call draws only one of the two.
        /// </summary>
        public void drawLighting(int cameraIndex) {
            if (processMovingLight) {
                for (int a = 0; a < activeScreenArray.Length; a++) {
                    if (activeScreenArray[a].active && activeScreenArray[a].screenRect.Intersects(Game1.cameraArray[cameraIndex].getCameraArea)) {
                        activeScreenArray[a].drawMovingLighting(cameraIndex);
                    }
                }
            }
            else {
                for (int a = 0; a < activeScreenArray.Length; a++) {
                    if (activeScreenArray[a].active && activeScreenArray[a].screenRect.Intersects(Game1.cameraArray[cameraIndex].getCameraArea)) {
                        activeScreenArray[a].drawLighting(cameraIndex);
                    }
                }
            }
        }
        #endregion draw
    }
}
