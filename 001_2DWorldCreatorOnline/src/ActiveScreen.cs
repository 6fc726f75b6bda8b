/*
 * Holds one screen-sized patch of the world as four block layers plus per-cell lighting, draws
 * those layers, and works out how dark each cell is. reallocate moves the screen to screen row i
 * and column j and seeds ambient light, then update loads one layer per call. Four colour grids
 * use alpha as darkness, 0 lit and 255 black: ambient light spreads from neighbour cells, and
 * static and moving light are stamped as circles. The lighting draw methods merge these into
 * combinedLight, which the layer draw methods read to skip dark cells; neighbour screens are found
 * by matching i and j in Game1.screenRects.activeScreenArray.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace _2D_World_Creator_Online
{
    /// <summary>
    /// Each grid below is indexed [k, l], row then column, with Game1.blocksHigh rows and
    /// Game1.blocksWide columns. The block objects are created once in the constructor and are
    /// later pointed at new world positions by reallocate rather than replaced.
    /// </summary>
    public class ActiveScreen
    {
        /// <summary>
        /// Shared by every screen. loadContent must run before any lighting draw method, because
        /// each of them passes this texture to Game1.spriteBatch.Draw.
        /// </summary>
        private static Texture2D light;

        protected static Random random = new Random();
        /// <summary>
        /// Sentinel for a neighbour screen index that was not found. Every neighbour test in this
        /// class treats index &lt; nullIndex as found, so the index fields start at this value and
        /// are reset to it before each neighbour search.
        /// </summary>
        private const int nullIndex = 37;
        public bool active; //this screen is active in the ScreenManager's memory
        /// <summary>
        /// World-pixel bounds of the whole screen, rebuilt by updateRectPositions from i and j.
        /// </summary>
        public Rectangle screenRect;
        /// <summary>
        /// World-pixel bounds of each cell, used for camera culling, for placing the light overlay,
        /// and as the centre cell in the light circle methods.
        /// </summary>
        public Rectangle[,] screenBlockRects = new Rectangle[Game1.blocksHigh, Game1.blocksWide];
        /// <summary>
        /// Foreground layer. Its type (solid, liquid, platform, none) decides which of the two
        /// foreground draw passes draws a cell, and the solid cell above a background cell supplies
        /// that cell's shadow.
        /// </summary>
        public FrontBlock[,] foregroundBlocks = new FrontBlock[Game1.blocksHigh, Game1.blocksWide];
        /// <summary>
        /// Item layer, drawn both by drawItemLayer and by drawItemLayerWithSockets wherever its
        /// reference is not 0.
        /// </summary>
        public ItemBlock[,] itemLayerBlocks = new ItemBlock[Game1.blocksHigh, Game1.blocksWide];
        /// <summary>
        /// Background layer, drawn only where the foreground reference and combinedLight allow.
        /// </summary>
        public BackgroundBlock[,] backgroundBlocks = new BackgroundBlock[Game1.blocksHigh, Game1.blocksWide];
        /// <summary>
        /// Mechanic layer, loaded last of the four by update.
        /// </summary>
        public MechanicBlock[,] mechanicBlocks = new MechanicBlock[Game1.blocksHigh, Game1.blocksWide];
        /// <summary>
        /// i is the screen row and j the screen column: updateRectPositions multiplies i by
        /// Game1.screenHeight for Y and j by Game1.screenWidth for X. Neighbour searches compare
        /// these fields across screens, so they must hold the new position before any lighting
        /// update runs.
        /// </summary>
        public int i, j; //world rect indexes at top left corner of screen

        #region Lighting
        /// <summary>
        /// In all light grids a lower alpha means brighter, and comparisons pick the smallest alpha
        /// as the winning light. Ambient RGB is never set, so it stays 0; the static and moving
        /// grids can also carry RGB from coloured lights.
        /// </summary>
        private Color[,] ambientLight = new Color[Game1.blocksHigh, Game1.blocksWide];
        /// <summary>
        /// Static light stamped by the static circle methods; it is cleared to black by
        /// resetStaticLighting and by reallocate.
        /// </summary>
        private Color[,] staticLight = new Color[Game1.blocksHigh, Game1.blocksWide];
        /// <summary>
        /// Moving light stamped by the moving circle methods; only the constructor and
        /// resetMovingLighting clear it.
        /// </summary>
        private Color[,] movingLight = new Color[Game1.blocksHigh, Game1.blocksWide];
        /// <summary>
        /// Written only by the three lighting draw methods, and only for cells inside the camera
        /// area. The layer draw methods read it, so they see whatever the most recent lighting draw
        /// left for a cell; before any lighting draw its default alpha of 0 lets every cell draw.
        /// </summary>
        private Color[,] combinedLight = new Color[Game1.blocksHigh, Game1.blocksWide];
        /// <summary>
        /// Darkening added per solid cell. Starting from a fully lit neighbour at 0, successive
        /// solid cells go 51, 102, 153, 204 and then 255, so the fifth solid cell in a row is
        /// black.
        /// </summary>
        private static int solidLightDecay = 51;
        /// <summary>
        /// Highest neighbour alpha that still takes a full solidLightDecay step; a neighbour at 204
        /// or above makes the solid rule snap straight to 255.
        /// </summary>
        private static int limitSolidLightDecay = 255 - solidLightDecay;
        /// <summary>
        /// Target alpha for open above-ground cells at dawn and dusk, recomputed from
        /// Game1.yearCycle.grandColor.B on every cell visit as min(255 - B, 155). For example B =
        /// 175 gives 80, and B = 40 gives 215, clamped to 155.
        /// </summary>
        private int dayColor = 0;
        /// <summary>
        /// Underground, an open run that starts at 0 darkens by 5 per cell, reaching 240 after 48
        /// cells and snapping to 255 on the next one, because values of 238 or more jump to 255.
        /// </summary>
        private int lightDecay = 5; //how much light to decay when passing a non-solid block
        /// <summary>
        /// Indexes into Game1.screenRects.activeScreenArray of the eight surrounding screens,
        /// refilled by updateAmbientLighting. The change light methods route off-screen cells
        /// through all eight, while updateLighting refreshes only topMiddleScreenIndex and leaves
        /// the other seven as the last updateAmbientLighting set them.
        /// </summary>
        private int topLeftScreenIndex = nullIndex;
        private int topMiddleScreenIndex = nullIndex;
        private int topRightScreenIndex = nullIndex;
        private int leftScreenIndex = nullIndex;
        private int rightScreenIndex = nullIndex;
        private int bottomLeftScreenIndex = nullIndex;
        private int bottomMiddleScreenIndex = nullIndex;
        private int bottomRightScreenIndex = nullIndex;
        #endregion

        /// <summary>
        /// loading stays true from reallocate until update has loaded the fourth layer. loadState
        /// picks the layer the next update call loads: 0 foreground, 1 item, 2 background, 3
        /// mechanic.
        /// </summary>
        private bool loading = false;
        private int loadState = 0;

        /// <summary>
        /// Allocates one block object per cell for every layer and starts the ambient, static and
        /// moving grids fully dark. combinedLight keeps its default alpha of 0.
        /// </summary>
        public ActiveScreen()
        {
            for (int k = 0; k < Game1.blocksHigh; k++)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    foregroundBlocks[k, l] = new FrontBlock();
                    itemLayerBlocks[k, l] = new ItemBlock();
                    backgroundBlocks[k, l] = new BackgroundBlock();
                    mechanicBlocks[k, l] = new MechanicBlock();

                    // Only alpha is set, so these cells are black with RGB 0 and alpha 255.
                    // staticLight reaches the same value again through Color.Black in reallocate.
                    ambientLight[k, l].A = 255;
                    staticLight[k, l].A = 255;
                    movingLight[k, l].A = 255;
                }
            }
        }

        /// <summary>
        /// Loads the overlay texture named light into the shared static field.
        /// </summary>
        public static void loadContent(ContentManager Content)
        {
            light = Content.Load<Texture2D>("light");
        }

        public void reallocate(int I, int J) //allocates a new screen starting at this rect index spread over the number of rows and columns
        {
            i = I;
            j = J;

            // Rectangles are rebuilt first so that later culling and the light circle methods use
            // the new position.
            updateRectPositions(); //update screenRect, screenBlockRects

            for (int k = 0; k < Game1.blocksHigh; k++)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    // Ambient alpha goes back to fully dark with RGB left at 0, and static light
                    // is cleared to black, so no light from the previous position survives. Moving
                    // light is not touched here and keeps its last values until
                    // resetMovingLighting runs.
                    ambientLight[k, l].A = 255;
                    staticLight[k, l] = Color.Black;
                }
            }
            // Ambient light is computed from Game1.gameWorld block types, not from this screen's
            // block objects, so it can run before the layers load. It also refreshes all eight
            // neighbour index fields that the circle methods use later.
            updateAmbientLighting();

            // Starts the staged load that update advances one layer per call.
            loading = true;
            loadState = 0;

            active = true; //now that it has been set up, the game may start drawing it
        }

        /// <summary>
        /// Advances a pending load by one layer per call and reports whether it loaded anything.
        /// After reallocate, four calls return true, loading layers 0 to 3 in order; every later
        /// call returns false until the next reallocate.
        /// </summary>
        public bool update()
        {
            if (loading)
            {
                // Only one branch runs per call, so each layer is loaded on a separate call.
                if (loadState == 0)
                {
                    for (int k = 0; k < Game1.blocksHigh; k++)
                    {
                        for (int l = 0; l < Game1.blocksWide; l++)
                        {
                            addNewBlock(k, l, 0);
                        }
                    }
                }
                else if (loadState == 1)
                {
                    for (int k = 0; k < Game1.blocksHigh; k++)
                    {
                        for (int l = 0; l < Game1.blocksWide; l++)
                        {
                            addNewBlock(k, l, 1);
                        }
                    }
                }
                else if (loadState == 2)
                {
                    for (int k = 0; k < Game1.blocksHigh; k++)
                    {
                        for (int l = 0; l < Game1.blocksWide; l++)
                        {
                            addNewBlock(k, l, 2);
                        }
                    }
                }
                else if (loadState == 3)
                {
                    for (int k = 0; k < Game1.blocksHigh; k++)
                    {
                        for (int l = 0; l < Game1.blocksWide; l++)
                        {
                            addNewBlock(k, l, 3);
                        }
                    }
                    // Cleared on the same call that loads the last layer, so that call still
                    // returns true.
                    loading = false;
                }

                // Runs after every loading step, including the last, so loadState ends at 4. That
                // value has no effect because loading is already false, and reallocate sets it
                // back to 0.
                loadState++;
                return true;
            }
            // No load was pending.
            return false;
        }

        /// <summary>
        /// Example: with j = 2, i = 1 and a screen width of 800 pixels, screenRect.X is 1600 and
        /// screenRect.Y is one Game1.screenHeight.
        /// </summary>
        private void updateRectPositions() //updates screenRect, screenBlockRects
        {
            screenRect = new Rectangle(Game1.screenWidth * j, Game1.screenHeight * i, Game1.screenWidth, Game1.screenHeight);
            for (int k = 0; k < Game1.blocksHigh; k++)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    // Each cell is a square of Game1.blockWidthHeight pixels, offset from the
                    // screen corner by column l and row k. With 32-pixel blocks, cell [2, 3]
                    // starts 96 pixels right of and 64 pixels below the screen's top-left corner.
                    screenBlockRects[k, l] = new Rectangle(screenRect.X + Game1.blockWidthHeight * l, screenRect.Y + Game1.blockWidthHeight * k, Game1.blockWidthHeight, Game1.blockWidthHeight);
                }
            }
        }

        /// <summary>
        /// Draws background cells that are not fully dark and not covered by foreground references
        /// 11 to 16, then lays the shadow of a solid block in the row above over the cell. Rows are
        /// visited top row first.
        /// </summary>
        public void drawBackgroundLayer(SpriteBatch spriteBatch, ScreenManager screenRects, World world, int cameraIndex) //draw background blocks lighter if there are no foreground blocks in front
        {
            for (int k = 0; k < Game1.blocksHigh; k++)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    // combinedLight alpha 255 means fully dark, so the cell is skipped entirely,
                    // shadow included.
                    if (combinedLight[k, l].A < 255) //if the light will allow light to appear
                    {
                        // Foreground references 11 through 16 suppress the background cell, and so
                        // does an empty background reference of 0.
                        if ((foregroundBlocks[k, l].reference <= 10 || foregroundBlocks[k, l].reference >= 17) && backgroundBlocks[k, l].reference != 0)
                        {
                            // The background block draws itself against the camera area of the
                            // given camera.
                            backgroundBlocks[k, l].draw(spriteBatch, Game1.cameraArray[cameraIndex].getCameraArea);

                            // Row 0 has no row above in this grid, so its shadow source is taken
                            // from the bottom row of the screen above instead.
                            if (k > 0) //within this screen
                            {
                                if (foregroundBlocks[k - 1, l].type == FrontBlock.BlockType.solid)
                                {
                                    foregroundBlocks[k - 1, l].drawShadow(spriteBatch, Game1.cameraArray[cameraIndex].getCameraArea);
                                }
                            }
                            else if (topMiddleScreenIndex < nullIndex) //in top middle screen
                            {
                                // The world query uses row -1 relative to this screen, and the
                                // neighbour is read through Game1.screenRects using
                                // topMiddleScreenIndex as last set by updateLighting or
                                // updateAmbientLighting. That field must be current for top-edge
                                // shadows to come from the right screen.
                                if (world.getFrontBlockCollisionType(i, j, k - 1, l) == 2) //if solid
                                {
                                    // Row Game1.blocksHigh - 1 of the upper screen is the cell
                                    // directly above row 0 of this screen.
                                    Game1.screenRects.activeScreenArray[topMiddleScreenIndex].foregroundBlocks[Game1.blocksHigh - 1, l].drawShadow(spriteBatch, Game1.cameraArray[cameraIndex].getCameraArea);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws every non-empty item cell that is not fully dark. Unlike the background pass there
        /// is no foreground test and no culling here; the camera area and camera index are handed
        /// to each block's draw.
        /// </summary>
        public void drawItemLayer(SpriteBatch spriteBatch, ScreenManager screenRects, World world, int cameraIndex)
        {
            for (int k = 0; k < Game1.blocksHigh; k++)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    if (itemLayerBlocks[k, l].reference != 0)
                    {
                        if (combinedLight[k, l].A < 255) //if the light will allow light to appear                          
                        {
                            itemLayerBlocks[k, l].draw(spriteBatch, Game1.cameraArray[cameraIndex].getCameraArea, cameraIndex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same gating as drawItemLayer but calls drawSocket, also passing the cell's
        /// world rectangle from screenBlockRects.
        /// </summary>
        public void drawItemLayerWithSockets(SpriteBatch spriteBatch, ScreenManager screenRects, World world, int cameraIndex) //called separately to allow the background layer to be drawn under this layer
        {
            for (int k = 0; k < Game1.blocksHigh; k++)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    if (itemLayerBlocks[k, l].reference != 0)
                    {
                        if (combinedLight[k, l].A < 255) //if the light will allow light to appear
                        {
                            itemLayerBlocks[k, l].drawSocket(spriteBatch, Game1.cameraArray[cameraIndex].getCameraArea, screenBlockRects[k, l], cameraIndex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// First foreground pass: draws only platform and none type blocks with a non-zero
        /// reference that are in view and not fully dark. Solid and liquid blocks are left to
        /// drawForegroundLayer.
        /// </summary>
        public void drawRearForegroundLayer(SpriteBatch spriteBatch, ScreenManager screenRects, World world, int cameraIndex)
        {
            // Rows are visited bottom row first, so a block in a higher row is submitted after the
            // block in the row beneath it.
            for (int k = Game1.blocksHigh - 1; k >= 0; k--)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    if (foregroundBlocks[k, l].reference != 0)
                    {
                        // Culling tests this cell's world rectangle against the camera area before
                        // any type or light test.
                        if (screenBlockRects[k, l].Intersects(Game1.cameraArray[cameraIndex].getCameraArea))
                        {
                            if ((foregroundBlocks[k, l].type == FrontBlock.BlockType.platform || foregroundBlocks[k, l].type == FrontBlock.BlockType.none) && combinedLight[k, l].A < 255) //draw reject doors and climbables under liquids, collectables
                            {
                                foregroundBlocks[k, l].draw(spriteBatch);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Second foreground pass, with the same bottom-up order and culling as
        /// drawRearForegroundLayer but for solid and liquid types only. There is no reference
        /// check, so a cell of either type draws even when its reference is 0.
        /// </summary>
        public void drawForegroundLayer(SpriteBatch spriteBatch, ScreenManager screenRects, World world, int cameraIndex) //draws blocks and liquids
        {
            for (int k = Game1.blocksHigh - 1; k >= 0; k--)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    if (screenBlockRects[k, l].Intersects(Game1.cameraArray[cameraIndex].getCameraArea))
                    {
                        // Platform and none types are drawn by drawRearForegroundLayer, so each
                        // foreground cell is drawn in at most one of the two passes.
                        if ((foregroundBlocks[k, l].type == FrontBlock.BlockType.liquid || foregroundBlocks[k, l].type == FrontBlock.BlockType.solid) && combinedLight[k, l].A < 255) //draw blocks and liquids
                        {
                            foregroundBlocks[k, l].draw(spriteBatch);
                        }
                    }
                }
            }
        }        

        /// <summary>
        /// Draws non-empty mechanic cells that are not fully dark, passing the camera area to each
        /// block; no camera culling is done in this method.
        /// </summary>
        public void drawMechanicLayer(SpriteBatch spriteBatch, ScreenManager screenRects, World world, int cameraIndex)
        {
            for (int k = 0; k < Game1.blocksHigh; k++)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    if (mechanicBlocks[k, l].reference != 0)
                    {
                        if (combinedLight[k, l].A < 255) //if the light will allow light to appear
                        {
                            mechanicBlocks[k, l].draw(spriteBatch, Game1.cameraArray[cameraIndex].getCameraArea);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Any other m does nothing. Every layer receives the same screen coordinates i, j and cell
        /// k, l, so i and j must already hold the new position, which reallocate ensures before
        /// update calls this.
        /// </summary>
        public void addNewBlock(int k, int l, int m) //m is zero for foreground, 1 for item, 2 for background, 3 for mechanic
        {
            if (m == 0)
            {
                foregroundBlocks[k, l].reallocate(i, j, k, l);
            }
            else if (m == 1)
            {
                itemLayerBlocks[k, l].reallocate(i, j, k, l);
            }
            else if (m == 2)
            {
                backgroundBlocks[k, l].reallocate(i, j, k, l);
            }
            else if (m == 3)
            {
                mechanicBlocks[k, l].reallocate(i, j, k, l);
            }
        }

        #region Lighting

        /// <summary>
        /// Runs one forward sweep over the grid with the same per-cell rules as
        /// updateAmbientLighting, but with a four-way neighbour search and with every missing
        /// neighbour or edge counted as fully dark, 255, at every time of day. It overwrites the
        /// shared topMiddleScreenIndex field, which drawBackgroundLayer also reads.
        /// </summary>
        public void updateLighting() //modify lighting of this screen according to neighbours by distance until light decays
        {
            topMiddleScreenIndex = nullIndex;
            // The left, right and bottom indexes are locals here; only the top index is stored in
            // a field.
            int leftIndex = nullIndex;
            int rightIndex = nullIndex;
            int bottomIndex = nullIndex;
            // Screens are matched by i and j alone. A screen on the same row takes the first
            // branch, so the else branch only sees screens in other rows, and this screen itself
            // matches neither column test.
            for (int m = 0; m < Game1.screenRects.activeScreenArray.Length; m++)
            {
                if (Game1.screenRects.activeScreenArray[m].i == i) //level
                {
                    if (Game1.screenRects.activeScreenArray[m].j == j - 1)
                    {
                        leftIndex = m;
                    }
                    else if (Game1.screenRects.activeScreenArray[m].j == j + 1)
                    {
                        rightIndex = m;
                    }
                }
                else if (Game1.screenRects.activeScreenArray[m].j == j) //y
                {
                    if (Game1.screenRects.activeScreenArray[m].i == i - 1)
                    {
                        topMiddleScreenIndex = m;
                    }
                    else if (Game1.screenRects.activeScreenArray[m].i == i + 1)
                    {
                        bottomIndex = m;
                    }
                }
            }

            // Cells are rewritten in place, top-left to bottom-right, so the left and top
            // neighbours already hold values from this sweep while the right and bottom ones still
            // hold older values.
            for (int k = 0; k < Game1.blocksHigh; k++)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    int blockType;
                    int left, top, right, bottom;
                    // Screens in rows above Game1.iUndergroundStart follow the time-of-day rules;
                    // deeper screens use one fixed rule at any time.
                    if (i < Game1.iUndergroundStart)
                    {
                        blockType = Game1.gameWorld.getBlockTypeLighting(i, j, k, l, 0); //lighting is exclusively ambient light
                        // Types 0, 1 and 5 take the open-cell rules; every other type takes the
                        // solid rule.
                        if (blockType == 0 || blockType == 1 || blockType == 5) //if not solid (no collision)
                        {
                            if (Game1.yearCycle.timeOfDay == YearCycle.TimeOfDay.dawn)
                            {
                                // Same min(255 - B, 155) clamp described at the dayColor field.
                                dayColor = (255 - Game1.yearCycle.grandColor.B) > 155 ? 155 : (255 - Game1.yearCycle.grandColor.B);

                                // Each neighbour alpha comes from this grid inside the screen,
                                // from the touching edge row or column of a found neighbour
                                // screen, or is 255 when no neighbour exists.
                                if (l > 0) //within this screen
                                {
                                    left = ambientLight[k, l - 1].A;
                                }
                                else if (leftIndex < nullIndex) //in left screen
                                {
                                    left = Game1.screenRects.activeScreenArray[leftIndex].ambientLight[k, Game1.blocksWide - 1].A;
                                }
                                else //out of bounds
                                {
                                    left = 255;
                                }
                                if (k > 0) //within this screen
                                {
                                    top = ambientLight[k - 1, l].A;
                                }
                                else if (topMiddleScreenIndex < nullIndex) //in top screen
                                {
                                    top = Game1.screenRects.activeScreenArray[topMiddleScreenIndex].ambientLight[Game1.blocksHigh - 1, l].A;
                                }
                                else //out of bounds
                                {
                                    top = 255;
                                }
                                if (l < Game1.blocksWide - 1) //within this screen
                                {
                                    right = ambientLight[k, l + 1].A;
                                }
                                else if (rightIndex < nullIndex) //in right screen
                                {
                                    right = Game1.screenRects.activeScreenArray[rightIndex].ambientLight[k, 0].A;
                                }
                                else //out of bounds
                                {
                                    right = 255;
                                }
                                if (k < Game1.blocksHigh - 1) //within this screen
                                {
                                    bottom = ambientLight[k + 1, l].A;
                                }
                                else if (bottomIndex < nullIndex) //in bottom screen
                                {
                                    bottom = Game1.screenRects.activeScreenArray[bottomIndex].ambientLight[0, l].A;
                                }
                                else //out of bounds
                                {
                                    bottom = 255;
                                }

                                // The smallest of the four alphas, the brightest neighbour, is
                                // chosen. Ties go to left, then top, right and bottom, and one of
                                // the four tests always holds, so exactly one assignment runs.
                                if (left <= top && left <= right && left <= bottom)
                                {
                                    // Dawn moves a cell one lightDecay step from its brightest
                                    // neighbour toward dayColor and snaps to dayColor when within
                                    // 5. With dayColor 80, a neighbour at 60 gives 65, one at 83
                                    // gives 80, and one at 100 gives 95.
                                    ambientLight[k, l].A = ((left <= (dayColor + lightDecay)) ? ((left <= (dayColor - lightDecay)) ? (byte)(left + lightDecay) : (byte)(dayColor)) : (byte)(left - lightDecay));
                                }
                                else if (top <= left && top <= right && top <= bottom)
                                {
                                    ambientLight[k, l].A = ((top <= (dayColor + lightDecay)) ? ((top <= (dayColor - lightDecay)) ? (byte)(top + lightDecay) : (byte)(dayColor)) : (byte)(top - lightDecay));
                                }
                                else if (right <= left && right <= top && right <= bottom)
                                {
                                    ambientLight[k, l].A = ((right <= (dayColor + lightDecay)) ? ((right <= (dayColor - lightDecay)) ? (byte)(right + lightDecay) : (byte)(dayColor)) : (byte)(right - lightDecay));
                                }
                                else if (bottom <= left && bottom <= top && bottom <= right)
                                {
                                    ambientLight[k, l].A = ((bottom <= (dayColor + lightDecay)) ? ((bottom <= (dayColor - lightDecay)) ? (byte)(bottom + lightDecay) : (byte)(dayColor)) : (byte)(bottom - lightDecay));
                                }
                            }
                            else if (Game1.yearCycle.timeOfDay == YearCycle.TimeOfDay.day)
                            {
                                // By day no target is needed; the same neighbour reads feed a
                                // plain brightening step.
                                if (l > 0) //within this screen
                                {
                                    left = ambientLight[k, l - 1].A;
                                }
                                else if (leftIndex < nullIndex) //in left screen
                                {
                                    left = Game1.screenRects.activeScreenArray[leftIndex].ambientLight[k, Game1.blocksWide - 1].A;
                                }
                                else //out of bounds
                                {
                                    left = 255;
                                }
                                if (k > 0) //within this screen
                                {
                                    top = ambientLight[k - 1, l].A;
                                }
                                else if (topMiddleScreenIndex < nullIndex) //in top screen
                                {
                                    top = Game1.screenRects.activeScreenArray[topMiddleScreenIndex].ambientLight[Game1.blocksHigh - 1, l].A;
                                }
                                else //out of bounds
                                {
                                    top = 255;
                                }
                                if (l < Game1.blocksWide - 1) //within this screen
                                {
                                    right = ambientLight[k, l + 1].A;
                                }
                                else if (rightIndex < nullIndex) //in right screen
                                {
                                    right = Game1.screenRects.activeScreenArray[rightIndex].ambientLight[k, 0].A;
                                }
                                else //out of bounds
                                {
                                    right = 255;
                                }
                                if (k < Game1.blocksHigh - 1) //within this screen
                                {
                                    bottom = ambientLight[k + 1, l].A;
                                }
                                else if (bottomIndex < nullIndex) //in bottom screen
                                {
                                    bottom = Game1.screenRects.activeScreenArray[bottomIndex].ambientLight[0, l].A;
                                }
                                else //out of bounds
                                {
                                    bottom = 255;
                                }

                                if (left <= top && left <= right && left <= bottom)
                                {
                                    // By day light brightens by 5 per open cell, floored at 0: a
                                    // neighbour at 3 gives 0, one at 40 gives 35.
                                    ambientLight[k, l].A = ((left <= lightDecay) ? (byte)(0) : (byte)(left - lightDecay));
                                }
                                else if (top <= left && top <= right && top <= bottom)
                                {
                                    ambientLight[k, l].A = ((top <= lightDecay) ? (byte)(0) : (byte)(top - lightDecay));
                                }
                                else if (right <= left && right <= top && right <= bottom)
                                {
                                    ambientLight[k, l].A = ((right <= lightDecay) ? (byte)(0) : (byte)(right - lightDecay));
                                }
                                else if (bottom <= left && bottom <= top && bottom <= right)
                                {
                                    ambientLight[k, l].A = ((bottom <= lightDecay) ? (byte)(0) : (byte)(bottom - lightDecay));
                                }
                            }
                            else if (Game1.yearCycle.timeOfDay == YearCycle.TimeOfDay.dusk)
                            {
                                // Same min(255 - B, 155) result as at dawn, written with the
                                // comparison reversed.
                                dayColor = (255 - Game1.yearCycle.grandColor.B) < 155 ? (255 - Game1.yearCycle.grandColor.B) : 155;

                                if (l > 0) //within this screen
                                {
                                    left = ambientLight[k, l - 1].A;
                                }
                                else if (leftIndex < nullIndex) //in left screen
                                {
                                    left = Game1.screenRects.activeScreenArray[leftIndex].ambientLight[k, Game1.blocksWide - 1].A;
                                }
                                else //out of bounds
                                {
                                    left = 255;
                                }
                                if (k > 0) //within this screen
                                {
                                    top = ambientLight[k - 1, l].A;
                                }
                                else if (topMiddleScreenIndex < nullIndex) //in top screen
                                {
                                    top = Game1.screenRects.activeScreenArray[topMiddleScreenIndex].ambientLight[Game1.blocksHigh - 1, l].A;
                                }
                                else //out of bounds
                                {
                                    top = 255;
                                }
                                if (l < Game1.blocksWide - 1) //within this screen
                                {
                                    right = ambientLight[k, l + 1].A;
                                }
                                else if (rightIndex < nullIndex) //in right screen
                                {
                                    right = Game1.screenRects.activeScreenArray[rightIndex].ambientLight[k, 0].A;
                                }
                                else //out of bounds
                                {
                                    right = 255;
                                }
                                if (k < Game1.blocksHigh - 1) //within this screen
                                {
                                    bottom = ambientLight[k + 1, l].A;
                                }
                                else if (bottomIndex < nullIndex) //in bottom screen
                                {
                                    bottom = Game1.screenRects.activeScreenArray[bottomIndex].ambientLight[0, l].A;
                                }
                                else //out of bounds
                                {
                                    bottom = 255;
                                }

                                if (left <= top && left <= right && left <= bottom)
                                {
                                    // Dusk moves cells toward dayColor from below and snaps
                                    // anything within 5 below it, or above it, straight to
                                    // dayColor. With dayColor 80, a neighbour at 120 gives 80 and
                                    // one at 50 gives 55.
                                    ambientLight[k, l].A = (left >= (dayColor - lightDecay)) ? (byte)(dayColor) : (byte)(left + lightDecay);
                                }
                                else if (top <= left && top <= right && top <= bottom)
                                {
                                    ambientLight[k, l].A = (top >= (dayColor - lightDecay)) ? (byte)(dayColor) : (byte)(top + lightDecay);
                                }
                                else if (right <= left && right <= top && right <= bottom)
                                {
                                    ambientLight[k, l].A = (right >= (dayColor - lightDecay)) ? (byte)(dayColor) : (byte)(right + lightDecay);
                                }
                                else if (bottom <= left && bottom <= top && bottom <= right)
                                {
                                    ambientLight[k, l].A = (bottom >= (dayColor - lightDecay)) ? (byte)(dayColor) : (byte)(bottom + lightDecay);
                                }
                            }
                            else if (Game1.yearCycle.timeOfDay == YearCycle.TimeOfDay.night)
                            {
                                // At night open cells darken toward a fixed ceiling instead of a
                                // computed target.
                                if (l > 0) //within this screen
                                {
                                    left = ambientLight[k, l - 1].A;
                                }
                                else if (leftIndex < nullIndex) //in left screen
                                {
                                    left = Game1.screenRects.activeScreenArray[leftIndex].ambientLight[k, Game1.blocksWide - 1].A;
                                }
                                else //out of bounds
                                {
                                    left = 255;
                                }
                                if (k > 0) //within this screen
                                {
                                    top = ambientLight[k - 1, l].A;
                                }
                                else if (topMiddleScreenIndex < nullIndex) //in top screen
                                {
                                    top = Game1.screenRects.activeScreenArray[topMiddleScreenIndex].ambientLight[Game1.blocksHigh - 1, l].A;
                                }
                                else //out of bounds
                                {
                                    top = 255;
                                }
                                if (l < Game1.blocksWide - 1) //within this screen
                                {
                                    right = ambientLight[k, l + 1].A;
                                }
                                else if (rightIndex < nullIndex) //in right screen
                                {
                                    right = Game1.screenRects.activeScreenArray[rightIndex].ambientLight[k, 0].A;
                                }
                                else //out of bounds
                                {
                                    right = 255;
                                }
                                if (k < Game1.blocksHigh - 1) //within this screen
                                {
                                    bottom = ambientLight[k + 1, l].A;
                                }
                                else if (bottomIndex < nullIndex) //in bottom screen
                                {
                                    bottom = Game1.screenRects.activeScreenArray[bottomIndex].ambientLight[0, l].A;
                                }
                                else //out of bounds
                                {
                                    bottom = 255;
                                }

                                if (left <= top && left <= right && left <= bottom)
                                {
                                    // Night darkens by 5 per open cell but never past 155. A
                                    // neighbour at 138 or more, including values above 155, gives
                                    // 155; one at 100 gives 105.
                                    ambientLight[k, l].A = (left >= 138) ? (byte)(155) : (byte)(left + lightDecay);
                                }
                                else if (top <= left && top <= right && top <= bottom)
                                {
                                    ambientLight[k, l].A = (top >= 138) ? (byte)(155) : (byte)(top + lightDecay);
                                }
                                else if (right <= left && right <= top && right <= bottom)
                                {
                                    ambientLight[k, l].A = (right >= 138) ? (byte)(155) : (byte)(right + lightDecay);
                                }
                                else if (bottom <= left && bottom <= top && bottom <= right)
                                {
                                    ambientLight[k, l].A = (bottom >= 138) ? (byte)(155) : (byte)(bottom + lightDecay);
                                }
                            }
                        }
                        else  //if solid
                        {
                            // Solid cells use the same neighbour reads and take the brightest
                            // neighbour plus solidLightDecay, at any time of day.
                            if (l > 0) //within this screen
                            {
                                left = ambientLight[k, l - 1].A;
                            }
                            else if (leftIndex < nullIndex) //in left screen
                            {
                                left = Game1.screenRects.activeScreenArray[leftIndex].ambientLight[k, Game1.blocksWide - 1].A;
                            }
                            else //out of bounds
                            {
                                left = 255;
                            }
                            if (k > 0) //within this screen
                            {
                                top = ambientLight[k - 1, l].A;
                            }
                            else if (topMiddleScreenIndex < nullIndex) //in top screen
                            {
                                top = Game1.screenRects.activeScreenArray[topMiddleScreenIndex].ambientLight[Game1.blocksHigh - 1, l].A;
                            }
                            else //out of bounds
                            {
                                top = 255;
                            }
                            if (l < Game1.blocksWide - 1) //within this screen
                            {
                                right = ambientLight[k, l + 1].A;
                            }
                            else if (rightIndex < nullIndex) //in right screen
                            {
                                right = Game1.screenRects.activeScreenArray[rightIndex].ambientLight[k, 0].A;
                            }
                            else //out of bounds
                            {
                                right = 255;
                            }
                            if (k < Game1.blocksHigh - 1) //within this screen
                            {
                                bottom = ambientLight[k + 1, l].A;
                            }
                            else if (bottomIndex < nullIndex) //in bottom screen
                            {
                                bottom = Game1.screenRects.activeScreenArray[bottomIndex].ambientLight[0, l].A;
                            }
                            else //out of bounds
                            {
                                bottom = 255;
                            }

                            if (left <= top && left <= right && left <= bottom)
                            {
                                // A neighbour at 150 gives 201; at 204 or above the result is 255.
                                ambientLight[k, l].A = (left >= limitSolidLightDecay) ? (byte)(255) : (byte)(left + solidLightDecay);
                            }
                            else if (top <= left && top <= right && top <= bottom)
                            {
                                ambientLight[k, l].A = (top >= limitSolidLightDecay) ? (byte)(255) : (byte)(top + solidLightDecay);
                            }
                            else if (right <= left && right <= top && right <= bottom)
                            {
                                ambientLight[k, l].A = (right >= limitSolidLightDecay) ? (byte)(255) : (byte)(right + solidLightDecay);
                            }
                            else if (bottom <= left && bottom <= top && bottom <= right)
                            {
                                ambientLight[k, l].A = (bottom >= limitSolidLightDecay) ? (byte)(255) : (byte)(bottom + solidLightDecay);
                            }
                        }
                    }
                    else
                    {
                        // Underground the type lookup is the same, but there is no time-of-day
                        // branch.
                        blockType = Game1.gameWorld.getBlockTypeLighting(i, j, k, l, 0); //lighting is exclusively ambient light
                        if (blockType == 0 || blockType == 1 || blockType == 5) //if not solid (no collision)
                        {
                            // Neighbour reads match the above-ground ones, with 255 for missing
                            // edges.
                            if (l > 0) //within this screen
                            {
                                left = ambientLight[k, l - 1].A;
                            }
                            else if (leftIndex < nullIndex) //in left screen
                            {
                                left = Game1.screenRects.activeScreenArray[leftIndex].ambientLight[k, Game1.blocksWide - 1].A;
                            }
                            else //out of bounds
                            {
                                left = 255;
                            }
                            if (k > 0) //within this screen
                            {
                                top = ambientLight[k - 1, l].A;
                            }
                            else if (topMiddleScreenIndex < nullIndex) //in top screen
                            {
                                top = Game1.screenRects.activeScreenArray[topMiddleScreenIndex].ambientLight[Game1.blocksHigh - 1, l].A;
                            }
                            else //out of bounds
                            {
                                top = 255;
                            }
                            if (l < Game1.blocksWide - 1) //within this screen
                            {
                                right = ambientLight[k, l + 1].A;
                            }
                            else if (rightIndex < nullIndex) //in right screen
                            {
                                right = Game1.screenRects.activeScreenArray[rightIndex].ambientLight[k, 0].A;
                            }
                            else //out of bounds
                            {
                                right = 255;
                            }
                            if (k < Game1.blocksHigh - 1) //within this screen
                            {
                                bottom = ambientLight[k + 1, l].A;
                            }
                            else if (bottomIndex < nullIndex) //in bottom screen
                            {
                                bottom = Game1.screenRects.activeScreenArray[bottomIndex].ambientLight[0, l].A;
                            }
                            else //out of bounds
                            {
                                bottom = 255;
                            }

                            if (left <= top && left <= right && left <= bottom)
                            {
                                // Open underground cells darken 5 per cell, and 238 or more snaps
                                // to 255: a neighbour at 200 gives 205, one at 240 gives 255.
                                ambientLight[k, l].A = (left >= 238) ? (byte)(255) : (byte)(left + lightDecay);
                            }
                            else if (top <= left && top <= right && top <= bottom)
                            {
                                ambientLight[k, l].A = (top >= 238) ? (byte)(255) : (byte)(top + lightDecay);
                            }
                            else if (right <= left && right <= top && right <= bottom)
                            {
                                ambientLight[k, l].A = (right >= 238) ? (byte)(255) : (byte)(right + lightDecay);
                            }
                            else if (bottom <= left && bottom <= top && bottom <= right)
                            {
                                ambientLight[k, l].A = (bottom >= 238) ? (byte)(255) : (byte)(bottom + lightDecay);
                            }
                        }
                        else  //if solid
                        {
                            // Underground solid cells use the same rule as solid cells above
                            // ground.
                            if (l > 0) //within this screen
                            {
                                left = ambientLight[k, l - 1].A;
                            }
                            else if (leftIndex < nullIndex) //in left screen
                            {
                                left = Game1.screenRects.activeScreenArray[leftIndex].ambientLight[k, Game1.blocksWide - 1].A;
                            }
                            else //out of bounds
                            {
                                left = 255;
                            }
                            if (k > 0) //within this screen
                            {
                                top = ambientLight[k - 1, l].A;
                            }
                            else if (topMiddleScreenIndex < nullIndex) //in top screen
                            {
                                top = Game1.screenRects.activeScreenArray[topMiddleScreenIndex].ambientLight[Game1.blocksHigh - 1, l].A;
                            }
                            else //out of bounds
                            {
                                top = 255;
                            }
                            if (l < Game1.blocksWide - 1) //within this screen
                            {
                                right = ambientLight[k, l + 1].A;
                            }
                            else if (rightIndex < nullIndex) //in right screen
                            {
                                right = Game1.screenRects.activeScreenArray[rightIndex].ambientLight[k, 0].A;
                            }
                            else //out of bounds
                            {
                                right = 255;
                            }
                            if (k < Game1.blocksHigh - 1) //within this screen
                            {
                                bottom = ambientLight[k + 1, l].A;
                            }
                            else if (bottomIndex < nullIndex) //in bottom screen
                            {
                                bottom = Game1.screenRects.activeScreenArray[bottomIndex].ambientLight[0, l].A;
                            }
                            else //out of bounds
                            {
                                bottom = 255;
                            }

                            // A neighbour at 100 gives 151; at 204 or above the result is 255.
                            if (left <= top && left <= right && left <= bottom)
                            {
                                ambientLight[k, l].A = (left >= limitSolidLightDecay) ? (byte)(255) : (byte)(left + solidLightDecay);
                            }
                            else if (top <= left && top <= right && top <= bottom)
                            {
                                ambientLight[k, l].A = (top >= limitSolidLightDecay) ? (byte)(255) : (byte)(top + solidLightDecay);
                            }
                            else if (right <= left && right <= top && right <= bottom)
                            {
                                ambientLight[k, l].A = (right >= limitSolidLightDecay) ? (byte)(255) : (byte)(right + solidLightDecay);
                            }
                            else if (bottom <= left && bottom <= top && bottom <= right)
                            {
                                ambientLight[k, l].A = (bottom >= limitSolidLightDecay) ? (byte)(255) : (byte)(bottom + solidLightDecay);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Merges ambient and static light for every cell in view into combinedLight and draws the
        /// light texture over the cell, tinted with that colour. A cell with alpha 0 is fully lit
        /// and gets no overlay. The draw calls need an open Game1.spriteBatch Begin/End pair, which
        /// this method does not start.
        /// </summary>
        public void drawLighting(int cameraIndex)
        {
            for (int k = 0; k < Game1.blocksHigh; k++)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    if (screenBlockRects[k, l].Intersects(Game1.cameraArray[cameraIndex].getCameraArea))
                    {
                        // On solid cells, static light is not used at full brightness: the static
                        // colour is kept but its alpha is averaged with ambient, so ambient 200
                        // and static 40 give 120.
                        if (Game1.gameWorld.getFrontBlockCollisionType(i, j, k, l) == 2) //if solid collision
                        {
                            if (staticLight[k, l].A <= ambientLight[k, l].A) //if static light is brighter than ambient light
                            {
                                combinedLight[k, l] = staticLight[k, l];
                                combinedLight[k, l].A = (byte)((ambientLight[k, l].A + staticLight[k, l].A) / 2);
                            }                                
                            else
                            {
                                // Ambient wins on a solid cell only when static light is darker,
                                // and then it is used unchanged.
                                combinedLight[k, l] = ambientLight[k, l];
                            }
                        }
                        else
                        {
                            // Open cells take whichever of the two has the lower alpha, with ties
                            // going to static light so its colour is kept.
                            if (staticLight[k, l].A <= ambientLight[k, l].A) //if static light is brighter than ambient light
                            {
                                combinedLight[k, l] = staticLight[k, l];
                            }                                
                            else
                            {
                                combinedLight[k, l] = ambientLight[k, l];
                            }
                        }
                        // Alpha 0 leaves nothing to darken, so the draw is skipped.
                        if (combinedLight[k, l].A > 0)
                        {
                            Game1.spriteBatch.Draw(light, screenBlockRects[k, l], combinedLight[k, l]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works like drawLighting but also weighs moving light. Moving light wins when its alpha
        /// is no higher than both others; otherwise static wins if no higher than ambient;
        /// otherwise ambient. On solid cells the winner's alpha is averaged with ambient, so
        /// ambient 180 and moving 20 give 100.
        /// </summary>
        public void drawMovingLighting(int cameraIndex)
        {
            for (int k = 0; k < Game1.blocksHigh; k++)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    if (screenBlockRects[k, l].Intersects(Game1.cameraArray[cameraIndex].getCameraArea))
                    {
                        if (Game1.gameWorld.getFrontBlockCollisionType(i, j, k, l) == 2) //if solid collision
                        {
                            if (movingLight[k, l].A <= ambientLight[k, l].A && movingLight[k, l].A <= staticLight[k, l].A) //if moving light is the darkest light
                            {
                                combinedLight[k, l] = movingLight[k, l];
                                // Since the winning alpha is no higher than ambient, the average
                                // is never lower than the winner, so a solid cell is never
                                // brighter than an open cell under the same light.
                                combinedLight[k, l].A = (byte)((ambientLight[k, l].A + movingLight[k, l].A) / 2);
                            }
                            else if (staticLight[k, l].A <= ambientLight[k, l].A) //if static light is brighter than ambient light
                            {
                                combinedLight[k, l] = staticLight[k, l];
                                combinedLight[k, l].A = (byte)((ambientLight[k, l].A + staticLight[k, l].A) / 2);
                            }
                            else
                            {
                                combinedLight[k, l] = ambientLight[k, l];
                            }
                        }
                        else
                        {
                            // Open cells take the winner's colour and alpha unchanged.
                            if (movingLight[k, l].A <= ambientLight[k, l].A && movingLight[k, l].A <= staticLight[k, l].A) //if moving light is the darkest light
                            {
                                combinedLight[k, l] = movingLight[k, l];
                            }
                            else if (staticLight[k, l].A <= ambientLight[k, l].A) //if static light is brighter than ambient light
                            {
                                combinedLight[k, l] = staticLight[k, l];
                            }
                            else
                            {
                                combinedLight[k, l] = ambientLight[k, l];
                            }
                        }
                        if (combinedLight[k, l].A > 0)
                        {
                            Game1.spriteBatch.Draw(light, screenBlockRects[k, l], combinedLight[k, l]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same selection as drawMovingLighting, with one difference in when the overlay is drawn.
        /// </summary>
        public void drawMovingLightingWithColor(int cameraIndex)
        {
            for (int k = 0; k < Game1.blocksHigh; k++)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    // Forces the overlay when moving or static light wins, so a coloured light
                    // tints the cell even at alpha 0, where drawMovingLighting would skip it. An
                    // ambient win still draws only when alpha is above 0.
                    bool draw = false;
                    if (screenBlockRects[k, l].Intersects(Game1.cameraArray[cameraIndex].getCameraArea))
                    {
                        if (Game1.gameWorld.getFrontBlockCollisionType(i, j, k, l) == 2) //if solid collision
                        {
                            if (movingLight[k, l].A <= ambientLight[k, l].A && movingLight[k, l].A <= staticLight[k, l].A) //if moving light is the darkest light
                            {
                                combinedLight[k, l] = movingLight[k, l];
                                combinedLight[k, l].A = (byte)((ambientLight[k, l].A + movingLight[k, l].A) / 2);
                                draw = true;
                            }
                            else if (staticLight[k, l].A <= ambientLight[k, l].A) //if static light is brighter than ambient light
                            {
                                combinedLight[k, l] = staticLight[k, l];
                                combinedLight[k, l].A = (byte)((ambientLight[k, l].A + staticLight[k, l].A) / 2);
                                draw = true;
                            }
                            else
                            {
                                combinedLight[k, l] = ambientLight[k, l];
                            }
                        }
                        else
                        {
                            if (movingLight[k, l].A <= ambientLight[k, l].A && movingLight[k, l].A <= staticLight[k, l].A) //if moving light is the darkest light
                            {
                                combinedLight[k, l] = movingLight[k, l];
                                draw = true;
                            }
                            else if (staticLight[k, l].A <= ambientLight[k, l].A) //if static light is brighter than ambient light
                            {
                                combinedLight[k, l] = staticLight[k, l];
                                draw = true;
                            }
                            else
                            {
                                combinedLight[k, l] = ambientLight[k, l];
                            }
                        }
                        if (combinedLight[k, l].A > 0 || draw)
                        {
                            Game1.spriteBatch.Draw(light, screenBlockRects[k, l], combinedLight[k, l]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds all eight neighbour screens into the shared index fields, then sweeps the grid
        /// twice, forward then backward, with the per-cell rules described in updateLighting.
        /// Missing neighbours count as dayColor at dawn and dusk and as 0 by day for open
        /// above-ground cells, so an unloaded edge acts as open sky; elsewhere they count as 255.
        /// </summary>
        public void updateAmbientLighting() //modifies ambient lighting
        {
            // Every index is reset first, so a screen that has moved away is not kept as a
            // neighbour.
            topLeftScreenIndex = nullIndex;
            topMiddleScreenIndex = nullIndex;
            topRightScreenIndex = nullIndex;
            leftScreenIndex = nullIndex;
            rightScreenIndex = nullIndex;
            bottomLeftScreenIndex = nullIndex;
            bottomMiddleScreenIndex = nullIndex;
            bottomRightScreenIndex = nullIndex;
            // Screens are matched by i and j only; this screen itself falls in the middle row at
            // column j and matches neither side test.
            for (int m = 0; m < Game1.screenRects.activeScreenArray.Length; m++)
            {
                if (Game1.screenRects.activeScreenArray[m].i == i - 1) //level
                {
                    if (Game1.screenRects.activeScreenArray[m].j == j - 1)
                    {
                        topLeftScreenIndex = m;
                    }
                    else if (Game1.screenRects.activeScreenArray[m].j == j)
                    {
                        topMiddleScreenIndex = m;
                    }
                    else if (Game1.screenRects.activeScreenArray[m].j == j + 1)
                    {
                        topRightScreenIndex = m;
                    }
                }
                else if (Game1.screenRects.activeScreenArray[m].i == i) //level
                {
                    if (Game1.screenRects.activeScreenArray[m].j == j - 1)
                    {
                        leftScreenIndex = m;
                    }
                    else if (Game1.screenRects.activeScreenArray[m].j == j + 1)
                    {
                        rightScreenIndex = m;
                    }
                }
                else if (Game1.screenRects.activeScreenArray[m].i == i + 1)
                {
                    if (Game1.screenRects.activeScreenArray[m].j == j - 1)
                    {
                        bottomLeftScreenIndex = m;
                    }
                    else if (Game1.screenRects.activeScreenArray[m].j == j)
                    {
                        bottomMiddleScreenIndex = m;
                    }
                    else if (Game1.screenRects.activeScreenArray[m].j == j + 1)
                    {
                        bottomRightScreenIndex = m;
                    }
                }
            }

            for (int p = 0; p < 2; p++) //p is dir, 0 for forwards, 1 for backwards
            {
                // Because cells are rewritten in place, light travels far only along the sweep
                // direction. A bright cell on the right edge moves just one cell left in the
                // forward pass, since each cell reads its right neighbour before that neighbour is
                // updated, but the backward pass carries it along the whole row.
                for (int k = (p == 0) ? 0 : Game1.blocksHigh - 1; (p == 0) ? (k < Game1.blocksHigh) : (k >= 0); k += ((p == 0) ? 1 : -1))
                {
                    for (int l = (p == 0) ? 0 : Game1.blocksWide - 1; (p == 0) ? (l < Game1.blocksWide) : (l >= 0); l += ((p == 0) ? 1 : -1))
                    {
                        int blockType;
                        int left, top, right, bottom;
                        // Same above-ground and underground split as updateLighting.
                        if (i < Game1.iUndergroundStart)
                        {
                            blockType = Game1.gameWorld.getBlockTypeLighting(i, j, k, l, 0); //lighting is exclusively ambient light
                            if (blockType == 0 || blockType == 1 || blockType == 5) //if not solid (no collision)
                            {
                                if (Game1.yearCycle.timeOfDay == YearCycle.TimeOfDay.dawn)
                                {
                                    // dayColor is recomputed on each cell visit with the same
                                    // clamp as in updateLighting.
                                    dayColor = (255 - Game1.yearCycle.grandColor.B) > 155 ? 155 : (255 - Game1.yearCycle.grandColor.B);

                                    if (l > 0) //within this screen
                                    {
                                        left = ambientLight[k, l - 1].A;
                                    }
                                    else if (leftScreenIndex < nullIndex) //in left screen
                                    {
                                        left = Game1.screenRects.activeScreenArray[leftScreenIndex].ambientLight[k, Game1.blocksWide - 1].A;
                                    }
                                    else //out of bounds
                                    {
                                        // With no left screen, the edge acts as a neighbour
                                        // already at the dawn target, so edge cells settle at
                                        // dayColor.
                                        left = dayColor;
                                    }
                                    if (k > 0) //within this screen
                                    {
                                        top = ambientLight[k - 1, l].A;
                                    }
                                    else if (topMiddleScreenIndex < nullIndex) //in top screen
                                    {
                                        top = Game1.screenRects.activeScreenArray[topMiddleScreenIndex].ambientLight[Game1.blocksHigh - 1, l].A;
                                    }
                                    else //out of bounds
                                    {
                                        top = dayColor;
                                    }
                                    if (l < Game1.blocksWide - 1) //within this screen
                                    {
                                        right = ambientLight[k, l + 1].A;
                                    }
                                    else if (rightScreenIndex < nullIndex) //in right screen
                                    {
                                        right = Game1.screenRects.activeScreenArray[rightScreenIndex].ambientLight[k, 0].A;
                                    }
                                    else //out of bounds
                                    {
                                        right = dayColor;
                                    }
                                    if (k < Game1.blocksHigh - 1) //within this screen
                                    {
                                        bottom = ambientLight[k + 1, l].A;
                                    }
                                    else if (bottomMiddleScreenIndex < nullIndex) //in bottom middle screen
                                    {
                                        bottom = Game1.screenRects.activeScreenArray[bottomMiddleScreenIndex].ambientLight[0, l].A;
                                    }
                                    else //out of bounds
                                    {
                                        bottom = dayColor;
                                    }

                                    // Dawn step as in updateLighting: move 5 toward dayColor from
                                    // the brightest neighbour, or snap to it when within 5.
                                    if (left <= top && left <= right && left <= bottom)
                                    {
                                        ambientLight[k, l].A = ((left <= (dayColor + lightDecay)) ? ((left <= (dayColor - lightDecay)) ? (byte)(left + lightDecay) : (byte)(dayColor)) : (byte)(left - lightDecay));
                                    }
                                    else if (top <= left && top <= right && top <= bottom)
                                    {
                                        ambientLight[k, l].A = ((top <= (dayColor + lightDecay)) ? ((top <= (dayColor - lightDecay)) ? (byte)(top + lightDecay) : (byte)(dayColor)) : (byte)(top - lightDecay));
                                    }
                                    else if (right <= left && right <= top && right <= bottom)
                                    {
                                        ambientLight[k, l].A = ((right <= (dayColor + lightDecay)) ? ((right <= (dayColor - lightDecay)) ? (byte)(right + lightDecay) : (byte)(dayColor)) : (byte)(right - lightDecay));
                                    }
                                    else if (bottom <= left && bottom <= top && bottom <= right)
                                    {
                                        ambientLight[k, l].A = ((bottom <= (dayColor + lightDecay)) ? ((bottom <= (dayColor - lightDecay)) ? (byte)(bottom + lightDecay) : (byte)(dayColor)) : (byte)(bottom - lightDecay));
                                    }
                                }
                                else if (Game1.yearCycle.timeOfDay == YearCycle.TimeOfDay.day)
                                {
                                    if (l > 0) //within this screen
                                    {
                                        left = ambientLight[k, l - 1].A;
                                    }
                                    else if (leftScreenIndex < nullIndex) //in left screen
                                    {
                                        left = Game1.screenRects.activeScreenArray[leftScreenIndex].ambientLight[k, Game1.blocksWide - 1].A;
                                    }
                                    else //out of bounds
                                    {
                                        // By day a missing neighbour counts as fully lit, so light
                                        // enters from every edge that has no loaded screen.
                                        left = 0;
                                    }
                                    if (k > 0) //within this screen
                                    {
                                        top = ambientLight[k - 1, l].A;
                                    }
                                    else if (topMiddleScreenIndex < nullIndex) //in top screen
                                    {
                                        top = Game1.screenRects.activeScreenArray[topMiddleScreenIndex].ambientLight[Game1.blocksHigh - 1, l].A;
                                    }
                                    else //out of bounds
                                    {
                                        top = 0;
                                    }
                                    if (l < Game1.blocksWide - 1) //within this screen
                                    {
                                        right = ambientLight[k, l + 1].A;
                                    }
                                    else if (rightScreenIndex < nullIndex) //in right screen
                                    {
                                        right = Game1.screenRects.activeScreenArray[rightScreenIndex].ambientLight[k, 0].A;
                                    }
                                    else //out of bounds
                                    {
                                        right = 0;
                                    }
                                    if (k < Game1.blocksHigh - 1) //within this screen
                                    {
                                        bottom = ambientLight[k + 1, l].A;
                                    }
                                    else if (bottomMiddleScreenIndex < nullIndex) //in bottom screen
                                    {
                                        bottom = Game1.screenRects.activeScreenArray[bottomMiddleScreenIndex].ambientLight[0, l].A;
                                    }
                                    else //out of bounds
                                    {
                                        bottom = 0;
                                    }

                                    // Brightest neighbour minus 5, floored at 0. An edge cell next
                                    // to a missing screen reads 0 and becomes fully lit at once.
                                    if (left <= top && left <= right && left <= bottom)
                                    {
                                        ambientLight[k, l].A = ((left <= lightDecay) ? (byte)(0) : (byte)(left - lightDecay));
                                    }
                                    else if (top <= left && top <= right && top <= bottom)
                                    {
                                        ambientLight[k, l].A = ((top <= lightDecay) ? (byte)(0) : (byte)(top - lightDecay));
                                    }
                                    else if (right <= left && right <= top && right <= bottom)
                                    {
                                        ambientLight[k, l].A = ((right <= lightDecay) ? (byte)(0) : (byte)(right - lightDecay));
                                    }
                                    else if (bottom <= left && bottom <= top && bottom <= right)
                                    {
                                        ambientLight[k, l].A = ((bottom <= lightDecay) ? (byte)(0) : (byte)(bottom - lightDecay));
                                    }
                                }
                                else if (Game1.yearCycle.timeOfDay == YearCycle.TimeOfDay.dusk)
                                {
                                    // Dusk target, recomputed per cell as at dawn.
                                    dayColor = (255 - Game1.yearCycle.grandColor.B) < 155 ? (255 - Game1.yearCycle.grandColor.B) : 155;

                                    if (l > 0) //within this screen
                                    {
                                        left = ambientLight[k, l - 1].A;
                                    }
                                    else if (leftScreenIndex < nullIndex) //in left screen
                                    {
                                        left = Game1.screenRects.activeScreenArray[leftScreenIndex].ambientLight[k, Game1.blocksWide - 1].A;
                                    }
                                    else //out of bounds
                                    {
                                        // At dusk a missing edge counts as the dusk target, so
                                        // edge cells settle there.
                                        left = dayColor;
                                    }
                                    if (k > 0) //within this screen
                                    {
                                        top = ambientLight[k - 1, l].A;
                                    }
                                    else if (topMiddleScreenIndex < nullIndex) //in top screen
                                    {
                                        top = Game1.screenRects.activeScreenArray[topMiddleScreenIndex].ambientLight[Game1.blocksHigh - 1, l].A;
                                    }
                                    else //out of bounds
                                    {
                                        top = dayColor;
                                    }
                                    if (l < Game1.blocksWide - 1) //within this screen
                                    {
                                        right = ambientLight[k, l + 1].A;
                                    }
                                    else if (rightScreenIndex < nullIndex) //in right screen
                                    {
                                        right = Game1.screenRects.activeScreenArray[rightScreenIndex].ambientLight[k, 0].A;
                                    }
                                    else //out of bounds
                                    {
                                        right = dayColor;
                                    }
                                    if (k < Game1.blocksHigh - 1) //within this screen
                                    {
                                        bottom = ambientLight[k + 1, l].A;
                                    }
                                    else if (bottomMiddleScreenIndex < nullIndex) //in bottom screen
                                    {
                                        bottom = Game1.screenRects.activeScreenArray[bottomMiddleScreenIndex].ambientLight[0, l].A;
                                    }
                                    else //out of bounds
                                    {
                                        bottom = dayColor;
                                    }

                                    // Dusk step as in updateLighting: snap to dayColor from within
                                    // 5 below or from above, otherwise add 5.
                                    if (left <= top && left <= right && left <= bottom)
                                    {
                                        ambientLight[k, l].A = (left >= (dayColor - lightDecay)) ? (byte)(dayColor) : (byte)(left + lightDecay);
                                    }
                                    else if (top <= left && top <= right && top <= bottom)
                                    {
                                        ambientLight[k, l].A = (top >= (dayColor - lightDecay)) ? (byte)(dayColor) : (byte)(top + lightDecay);
                                    }
                                    else if (right <= left && right <= top && right <= bottom)
                                    {
                                        ambientLight[k, l].A = (right >= (dayColor - lightDecay)) ? (byte)(dayColor) : (byte)(right + lightDecay);
                                    }
                                    else if (bottom <= left && bottom <= top && bottom <= right)
                                    {
                                        ambientLight[k, l].A = (bottom >= (dayColor - lightDecay)) ? (byte)(dayColor) : (byte)(bottom + lightDecay);
                                    }
                                }
                                else if (Game1.yearCycle.timeOfDay == YearCycle.TimeOfDay.night)
                                {
                                    if (l > 0) //within this screen
                                    {
                                        left = ambientLight[k, l - 1].A;
                                    }
                                    else if (leftScreenIndex < nullIndex) //in left screen
                                    {
                                        left = Game1.screenRects.activeScreenArray[leftScreenIndex].ambientLight[k, Game1.blocksWide - 1].A;
                                    }
                                    else //out of bounds
                                    {
                                        // At night a missing edge gives no light.
                                        left = 255;
                                    }
                                    if (k > 0) //within this screen
                                    {
                                        top = ambientLight[k - 1, l].A;
                                    }
                                    else if (topMiddleScreenIndex < nullIndex) //in top screen
                                    {
                                        top = Game1.screenRects.activeScreenArray[topMiddleScreenIndex].ambientLight[Game1.blocksHigh - 1, l].A;
                                    }
                                    else //out of bounds
                                    {
                                        top = 255;
                                    }
                                    if (l < Game1.blocksWide - 1) //within this screen
                                    {
                                        right = ambientLight[k, l + 1].A;
                                    }
                                    else if (rightScreenIndex < nullIndex) //in right screen
                                    {
                                        right = Game1.screenRects.activeScreenArray[rightScreenIndex].ambientLight[k, 0].A;
                                    }
                                    else //out of bounds
                                    {
                                        right = 255;
                                    }
                                    if (k < Game1.blocksHigh - 1) //within this screen
                                    {
                                        bottom = ambientLight[k + 1, l].A;
                                    }
                                    else if (bottomMiddleScreenIndex < nullIndex) //in bottom screen
                                    {
                                        bottom = Game1.screenRects.activeScreenArray[bottomMiddleScreenIndex].ambientLight[0, l].A;
                                    }
                                    else //out of bounds
                                    {
                                        bottom = 255;
                                    }

                                    // Night rule: add 5, and snap to 155 from 138 or more.
                                    if (left <= top && left <= right && left <= bottom)
                                    {
                                        ambientLight[k, l].A = (left >= 138) ? (byte)(155) : (byte)(left + lightDecay);
                                    }
                                    else if (top <= left && top <= right && top <= bottom)
                                    {
                                        ambientLight[k, l].A = (top >= 138) ? (byte)(155) : (byte)(top + lightDecay);
                                    }
                                    else if (right <= left && right <= top && right <= bottom)
                                    {
                                        ambientLight[k, l].A = (right >= 138) ? (byte)(155) : (byte)(right + lightDecay);
                                    }
                                    else if (bottom <= left && bottom <= top && bottom <= right)
                                    {
                                        ambientLight[k, l].A = (bottom >= 138) ? (byte)(155) : (byte)(bottom + lightDecay);
                                    }
                                }
                            }
                            else  //if solid
                            {
                                // Solid rule; edges with no neighbour count as 255 here at every
                                // time of day.
                                if (l > 0) //within this screen
                                {
                                    left = ambientLight[k, l - 1].A;
                                }
                                else if (leftScreenIndex < nullIndex) //in left screen
                                {
                                    left = Game1.screenRects.activeScreenArray[leftScreenIndex].ambientLight[k, Game1.blocksWide - 1].A;
                                }
                                else //out of bounds
                                {
                                    left = 255;
                                }
                                if (k > 0) //within this screen
                                {
                                    top = ambientLight[k - 1, l].A;
                                }
                                else if (topMiddleScreenIndex < nullIndex) //in top screen
                                {
                                    top = Game1.screenRects.activeScreenArray[topMiddleScreenIndex].ambientLight[Game1.blocksHigh - 1, l].A;
                                }
                                else //out of bounds
                                {
                                    top = 255;
                                }
                                if (l < Game1.blocksWide - 1) //within this screen
                                {
                                    right = ambientLight[k, l + 1].A;
                                }
                                else if (rightScreenIndex < nullIndex) //in right screen
                                {
                                    right = Game1.screenRects.activeScreenArray[rightScreenIndex].ambientLight[k, 0].A;
                                }
                                else //out of bounds
                                {
                                    right = 255;
                                }
                                if (k < Game1.blocksHigh - 1) //within this screen
                                {
                                    bottom = ambientLight[k + 1, l].A;
                                }
                                else if (bottomMiddleScreenIndex < nullIndex) //in bottom screen
                                {
                                    bottom = Game1.screenRects.activeScreenArray[bottomMiddleScreenIndex].ambientLight[0, l].A;
                                }
                                else //out of bounds
                                {
                                    bottom = 255;
                                }

                                // A neighbour at 51 gives 102; at 204 or above the result is 255.
                                if (left <= top && left <= right && left <= bottom)
                                {
                                    ambientLight[k, l].A = (left >= limitSolidLightDecay) ? (byte)(255) : (byte)(left + solidLightDecay);
                                }
                                else if (top <= left && top <= right && top <= bottom)
                                {
                                    ambientLight[k, l].A = (top >= limitSolidLightDecay) ? (byte)(255) : (byte)(top + solidLightDecay);
                                }
                                else if (right <= left && right <= top && right <= bottom)
                                {
                                    ambientLight[k, l].A = (right >= limitSolidLightDecay) ? (byte)(255) : (byte)(right + solidLightDecay);
                                }
                                else if (bottom <= left && bottom <= top && bottom <= right)
                                {
                                    ambientLight[k, l].A = (bottom >= limitSolidLightDecay) ? (byte)(255) : (byte)(bottom + solidLightDecay);
                                }
                            }
                        }
                        else
                        {
                            // Underground rules match updateLighting, with missing edges dark.
                            blockType = Game1.gameWorld.getBlockTypeLighting(i, j, k, l, 0); //lighting is exclusively ambient light
                            if (blockType == 0 || blockType == 1 || blockType == 5) //if not solid (no collision)
                            {
                                if (l > 0) //within this screen
                                {
                                    left = ambientLight[k, l - 1].A;
                                }
                                else if (leftScreenIndex < nullIndex) //in left screen
                                {
                                    left = Game1.screenRects.activeScreenArray[leftScreenIndex].ambientLight[k, Game1.blocksWide - 1].A;
                                }
                                else //out of bounds
                                {
                                    left = 255;
                                }
                                if (k > 0) //within this screen
                                {
                                    top = ambientLight[k - 1, l].A;
                                }
                                else if (topMiddleScreenIndex < nullIndex) //in top screen
                                {
                                    top = Game1.screenRects.activeScreenArray[topMiddleScreenIndex].ambientLight[Game1.blocksHigh - 1, l].A;
                                }
                                else //out of bounds
                                {
                                    top = 255;
                                }
                                if (l < Game1.blocksWide - 1) //within this screen
                                {
                                    right = ambientLight[k, l + 1].A;
                                }
                                else if (rightScreenIndex < nullIndex) //in right screen
                                {
                                    right = Game1.screenRects.activeScreenArray[rightScreenIndex].ambientLight[k, 0].A;
                                }
                                else //out of bounds
                                {
                                    right = 255;
                                }
                                if (k < Game1.blocksHigh - 1) //within this screen
                                {
                                    bottom = ambientLight[k + 1, l].A;
                                }
                                else if (bottomMiddleScreenIndex < nullIndex) //in bottom screen
                                {
                                    bottom = Game1.screenRects.activeScreenArray[bottomMiddleScreenIndex].ambientLight[0, l].A;
                                }
                                else //out of bounds
                                {
                                    bottom = 255;
                                }

                                // A neighbour at 10 gives 15; at 238 or above the result is 255.
                                if (left <= top && left <= right && left <= bottom)
                                {
                                    ambientLight[k, l].A = (left >= 238) ? (byte)(255) : (byte)(left + lightDecay);
                                }
                                else if (top <= left && top <= right && top <= bottom)
                                {
                                    ambientLight[k, l].A = (top >= 238) ? (byte)(255) : (byte)(top + lightDecay);
                                }
                                else if (right <= left && right <= top && right <= bottom)
                                {
                                    ambientLight[k, l].A = (right >= 238) ? (byte)(255) : (byte)(right + lightDecay);
                                }
                                else if (bottom <= left && bottom <= top && bottom <= right)
                                {
                                    ambientLight[k, l].A = (bottom >= 238) ? (byte)(255) : (byte)(bottom + lightDecay);
                                }
                            }
                            else  //if solid
                            {
                                // Underground solid cells use the same solid rule as above ground.
                                if (l > 0) //within this screen
                                {
                                    left = ambientLight[k, l - 1].A;
                                }
                                else if (leftScreenIndex < nullIndex) //in left screen
                                {
                                    left = Game1.screenRects.activeScreenArray[leftScreenIndex].ambientLight[k, Game1.blocksWide - 1].A;
                                }
                                else //out of bounds
                                {
                                    left = 255;
                                }
                                if (k > 0) //within this screen
                                {
                                    top = ambientLight[k - 1, l].A;
                                }
                                else if (topMiddleScreenIndex < nullIndex) //in top screen
                                {
                                    top = Game1.screenRects.activeScreenArray[topMiddleScreenIndex].ambientLight[Game1.blocksHigh - 1, l].A;
                                }
                                else //out of bounds
                                {
                                    top = 255;
                                }
                                if (l < Game1.blocksWide - 1) //within this screen
                                {
                                    right = ambientLight[k, l + 1].A;
                                }
                                else if (rightScreenIndex < nullIndex) //in right screen
                                {
                                    right = Game1.screenRects.activeScreenArray[rightScreenIndex].ambientLight[k, 0].A;
                                }
                                else //out of bounds
                                {
                                    right = 255;
                                }
                                if (k < Game1.blocksHigh - 1) //within this screen
                                {
                                    bottom = ambientLight[k + 1, l].A;
                                }
                                else if (bottomMiddleScreenIndex < nullIndex) //in bottom screen
                                {
                                    bottom = Game1.screenRects.activeScreenArray[bottomMiddleScreenIndex].ambientLight[0, l].A;
                                }
                                else //out of bounds
                                {
                                    bottom = 255;
                                }

                                // Adds solidLightDecay to the brightest neighbour, capped at 255.
                                if (left <= top && left <= right && left <= bottom)
                                {
                                    ambientLight[k, l].A = (left >= limitSolidLightDecay) ? (byte)(255) : (byte)(left + solidLightDecay);
                                }
                                else if (top <= left && top <= right && top <= bottom)
                                {
                                    ambientLight[k, l].A = (top >= limitSolidLightDecay) ? (byte)(255) : (byte)(top + solidLightDecay);
                                }
                                else if (right <= left && right <= top && right <= bottom)
                                {
                                    ambientLight[k, l].A = (right >= limitSolidLightDecay) ? (byte)(255) : (byte)(right + solidLightDecay);
                                }
                                else if (bottom <= left && bottom <= top && bottom <= right)
                                {
                                    ambientLight[k, l].A = (bottom >= limitSolidLightDecay) ? (byte)(255) : (byte)(bottom + solidLightDecay);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets every static cell to Color.Black, alpha 255 and RGB 0. The change methods only
        /// lower alpha, so this must run before new static light is stamped, and for all screens
        /// before any of them stamps, because stamps near an edge write into neighbour grids.
        /// </summary>
        public void resetStaticLighting()
        {
            for (int k = 0; k < Game1.blocksHigh; k++)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    staticLight[k, l] = Color.Black;
                }
            }
        }

        /// <summary>
        /// Reads the block reference with layer argument 1 from Game1.gameWorld for each cell and
        /// stamps a radius-10 static light circle on each cell holding reference 276, 278, 280 or
        /// 282. Light is only added here, so resetStaticLighting is expected to run first.
        /// </summary>
        public void updateStaticLighting()
        {
            for (int k = 0; k < Game1.blocksHigh; k++)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    int reference = Game1.gameWorld.getBlockReference(i, j, k, l, 1);
                    switch (reference)
                    {
                        case 276:
                        case 278:
                        case 280:
                        case 282:
                            // Cells up to ten blocks away can be lit, so a source within ten cells
                            // of an edge writes into neighbour screens through the neighbour index
                            // fields.
                            createStaticLightingCircle(k, l, 10);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Stamps uncoloured static light around cell [k, l]. It visits a square of 2·radius rows
        /// from k - radius and 2·radius columns from l - radius, so the square reaches one cell
        /// further up and left than down and right. A visited cell may lie outside this screen and
        /// is then handed to the neighbour that owns it.
        /// </summary>
        public void createStaticLightingCircle(int k, int l, int radius)
        {
            int n = (radius * 2);
            // p starts radius rows above k, and n counts the rows still to visit.
            int p = k - radius;
            while (n > 0)
            {
                int q = (radius * 2);
                int r = l - radius;
                while (q > 0)
                {
                    // Builds the visited cell's world rectangle from i, j, p and r, since p and r
                    // may be negative or past the grid, where screenBlockRects cannot be indexed.
                    Rectangle rect = new Rectangle((j * Game1.screenWidth) + (r * Game1.blockWidthHeight), (i * Game1.screenHeight) + (p * Game1.blockWidthHeight), Game1.blockWidthHeight, Game1.blockWidthHeight);
                    // Distance from the centre cell's rectangle, as returned by
                    // RectangleExtensions.GetDistance, in the same pixel units as the radius test
                    // below.
                    float distance = RectangleExtensions.GetDistance(screenBlockRects[k, l], rect);
                    // Trims the square to a circle of radius blocks; cells at or beyond that
                    // distance are left untouched.
                    if (distance < radius * Game1.blockWidthHeight)
                    {
                        // The world is asked about p and r relative to this screen, even when they
                        // lie outside it.
                        if (Game1.gameWorld.getFrontBlockCollisionType(i, j, p, r) == 2) //if is solid
                        {
                            // Solid cells get twice the alpha, clamped to 255. If the radius spans
                            // 320 pixels, a distance of 80 gives 63 on open cells and 127 on solid
                            // ones, and any distance of 160 or more makes a solid cell black.
                            float alpha = 255f * ((distance * 2f) / (radius * Game1.blockWidthHeight));
                            if (alpha > 255f) alpha = 255f;
                            changeStaticLightAlpha(p, r, (byte)alpha); //produce twice as much light alpha on top of solid blocks
                        }
                        else
                        {
                            // Open-cell alpha grows linearly from 0 at the centre toward 255 at
                            // the edge of the circle.
                            changeStaticLightAlpha(p, r, (byte)(255f * (distance / (radius * Game1.blockWidthHeight))));
                        }
                    }
                    // r walks the columns and p the rows; n and q only count down 2·radius steps
                    // each.
                    r++;
                    q--;
                }
                n--;
                p++;
            }
        }

        /// <summary>
        /// Coloured form of the static circle, with the same square, distance test and alpha rules,
        /// but the whole colour with that alpha is offered to each cell. color is a struct
        /// parameter, so setting its A here does not change the caller's value.
        /// </summary>
        public void createStaticLightingCircle(int k, int l, int radius, Color color)
        {
            int n = (radius * 2);
            int p = k - radius;
            while (n > 0)
            {
                int q = (radius * 2);
                int r = l - radius;
                while (q > 0)
                {
                    Rectangle rect = new Rectangle((j * Game1.screenWidth) + (r * Game1.blockWidthHeight), (i * Game1.screenHeight) + (p * Game1.blockWidthHeight), Game1.blockWidthHeight, Game1.blockWidthHeight);
                    float distance = RectangleExtensions.GetDistance(screenBlockRects[k, l], rect);
                    if (distance < radius * Game1.blockWidthHeight)
                    {
                        if (Game1.gameWorld.getFrontBlockCollisionType(i, j, p, r) == 2) //if is solid
                        {
                            float alpha = 255f * ((distance * 2f) / (radius * Game1.blockWidthHeight));
                            // The doubled solid alpha is clamped to 0..255 before the byte cast.
                            color.A = (byte)MathHelper.Clamp(alpha, 0f, 255f);
                            changeStaticLightColor(p, r, color); //produce twice as much light alpha on top of solid blocks
                        }
                        else
                        {
                            // After the distance test this alpha is below 255, so the clamp only
                            // changes solid-cell values.
                            float alpha = (byte)(255f * (distance / (radius * Game1.blockWidthHeight)));
                            color.A = (byte)MathHelper.Clamp(alpha, 0f, 255f);
                            changeStaticLightColor(p, r, color);
                        }
                    }
                    r++;
                    q--;
                }
                n--;
                p++;
            }
        }

        /// <summary>
        /// Routes a cell given relative to this screen to the grid that owns it, shifting the index
        /// by one screen size; k = -3 in column 5 becomes row blocksHigh - 3, column 5 of the
        /// top-middle screen. Offsets must be under one screen in each direction. The write happens
        /// only when the new alpha is lower, so overlapping lights keep the brightest value, and
        /// light for a missing neighbour is dropped.
        /// </summary>
        private void changeStaticLightAlpha(int k, int l, byte alpha) //lowers the alpha of a static light for a block between k and l which is outside the bounds of this screen - k and l are outside bounds
        {
            if (k < 0)
            {
                if (l < 0) //k and l are both negative
                {
                    if (topLeftScreenIndex < nullIndex)
                    {
                        // Both offsets are negative, so both are added to the grid size to land
                        // near the top-left screen's bottom-right corner.
                        if (alpha < Game1.screenRects.activeScreenArray[topLeftScreenIndex].staticLight[Game1.blocksHigh + k, Game1.blocksWide + l].A)
                        {
                            Game1.screenRects.activeScreenArray[topLeftScreenIndex].staticLight[Game1.blocksHigh + k, Game1.blocksWide + l].A = alpha;
                        }
                    }
                }
                else if (l >= Game1.blocksWide) //k is negative and l is positive
                {
                    if (topRightScreenIndex < nullIndex)
                    {
                        if (alpha < Game1.screenRects.activeScreenArray[topRightScreenIndex].staticLight[Game1.blocksHigh + k, l - Game1.blocksWide].A)
                        {
                            Game1.screenRects.activeScreenArray[topRightScreenIndex].staticLight[Game1.blocksHigh + k, l - Game1.blocksWide].A = alpha;
                        }
                    }
                }
                else //k is negative and l is inbetween 0 and Game1.blocksWide
                {
                    // Column in range: the cell is in the screen directly above, at row blocksHigh
                    // + k.
                    if (topMiddleScreenIndex < nullIndex)
                    {
                        if (alpha < Game1.screenRects.activeScreenArray[topMiddleScreenIndex].staticLight[Game1.blocksHigh + k, l].A)
                        {
                            Game1.screenRects.activeScreenArray[topMiddleScreenIndex].staticLight[Game1.blocksHigh + k, l].A = alpha;
                        }
                    }
                }
            }
            else if (k >= Game1.blocksHigh)
            {
                if (l < 0) //k is positive and l is negative
                {
                    if (bottomLeftScreenIndex < nullIndex)
                    {
                        if (alpha < Game1.screenRects.activeScreenArray[bottomLeftScreenIndex].staticLight[k - Game1.blocksHigh, Game1.blocksWide + l].A)
                        {
                            Game1.screenRects.activeScreenArray[bottomLeftScreenIndex].staticLight[k - Game1.blocksHigh, Game1.blocksWide + l].A = alpha;
                        }
                    }
                }
                else if (l >= Game1.blocksWide) //k and l are both positive
                {
                    if (bottomRightScreenIndex < nullIndex)
                    {
                        if (alpha < Game1.screenRects.activeScreenArray[bottomRightScreenIndex].staticLight[k - Game1.blocksHigh, l - Game1.blocksWide].A)
                        {
                            Game1.screenRects.activeScreenArray[bottomRightScreenIndex].staticLight[k - Game1.blocksHigh, l - Game1.blocksWide].A = alpha;
                        }
                    }
                }
                else //k is positive and l is inbetween 0 and Game1.blocksWide
                {
                    // Row past the bottom, column in range: row k - blocksHigh of the screen
                    // below.
                    if (bottomMiddleScreenIndex < nullIndex)
                    {
                        if (alpha < Game1.screenRects.activeScreenArray[bottomMiddleScreenIndex].staticLight[k - Game1.blocksHigh, l].A)
                        {
                            Game1.screenRects.activeScreenArray[bottomMiddleScreenIndex].staticLight[k - Game1.blocksHigh, l].A = alpha;
                        }
                    }
                }
            }
            else //k is inbetween 0 and Game1.blocksHigh
            {
                if (l < 0) //k is inbetween 0 and Game1.blocksHigh and l is negative
                {
                    // Only the column is out of range: left neighbour, column blocksWide + l.
                    if (leftScreenIndex < nullIndex)
                    {
                        if (alpha < Game1.screenRects.activeScreenArray[leftScreenIndex].staticLight[k, Game1.blocksWide + l].A)
                        {
                            Game1.screenRects.activeScreenArray[leftScreenIndex].staticLight[k, Game1.blocksWide + l].A = alpha;
                        }
                    }
                }
                else if (l >= Game1.blocksWide) //k is inbetween 0 and Game1.blocksHigh and l is positive
                {
                    if (rightScreenIndex < nullIndex)
                    {
                        if (alpha < Game1.screenRects.activeScreenArray[rightScreenIndex].staticLight[k, l - Game1.blocksWide].A)
                        {
                            Game1.screenRects.activeScreenArray[rightScreenIndex].staticLight[k, l - Game1.blocksWide].A = alpha;
                        }
                    }
                }
                else
                {
                    // Cells inside the grid are compared with this screen's own static light.
                    if (alpha < staticLight[k, l].A)
                    {
                        staticLight[k, l].A = alpha;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same routing and lower-alpha test as changeStaticLightAlpha, but the winning
        /// light replaces the whole colour, so a cell's RGB follows whichever stamp was brightest
        /// there.
        /// </summary>
        private void changeStaticLightColor(int k, int l, Color color) //lowers the alpha of a static light for a block between k and l which is outside the bounds of this screen - k and l are outside bounds
        {
            if (k < 0)
            {
                if (l < 0) //k and l are both negative
                {
                    if (topLeftScreenIndex < nullIndex)
                    {
                        if (color.A < Game1.screenRects.activeScreenArray[topLeftScreenIndex].staticLight[Game1.blocksHigh + k, Game1.blocksWide + l].A)
                        {
                            Game1.screenRects.activeScreenArray[topLeftScreenIndex].staticLight[Game1.blocksHigh + k, Game1.blocksWide + l] = color;
                        }
                    }
                }
                else if (l >= Game1.blocksWide) //k is negative and l is positive
                {
                    if (topRightScreenIndex < nullIndex)
                    {
                        if (color.A < Game1.screenRects.activeScreenArray[topRightScreenIndex].staticLight[Game1.blocksHigh + k, l - Game1.blocksWide].A)
                        {
                            Game1.screenRects.activeScreenArray[topRightScreenIndex].staticLight[Game1.blocksHigh + k, l - Game1.blocksWide] = color;
                        }
                    }
                }
                else //k is negative and l is inbetween 0 and Game1.blocksWide
                {
                    if (topMiddleScreenIndex < nullIndex)
                    {
                        if (color.A < Game1.screenRects.activeScreenArray[topMiddleScreenIndex].staticLight[Game1.blocksHigh + k, l].A)
                        {
                            Game1.screenRects.activeScreenArray[topMiddleScreenIndex].staticLight[Game1.blocksHigh + k, l] = color;
                        }
                    }
                }
            }
            else if (k >= Game1.blocksHigh)
            {
                if (l < 0) //k is positive and l is negative
                {
                    if (bottomLeftScreenIndex < nullIndex)
                    {
                        if (color.A < Game1.screenRects.activeScreenArray[bottomLeftScreenIndex].staticLight[k - Game1.blocksHigh, Game1.blocksWide + l].A)
                        {
                            Game1.screenRects.activeScreenArray[bottomLeftScreenIndex].staticLight[k - Game1.blocksHigh, Game1.blocksWide + l] = color;
                        }
                    }
                }
                else if (l >= Game1.blocksWide) //k and l are both positive
                {
                    if (bottomRightScreenIndex < nullIndex)
                    {
                        if (color.A < Game1.screenRects.activeScreenArray[bottomRightScreenIndex].staticLight[k - Game1.blocksHigh, l - Game1.blocksWide].A)
                        {
                            Game1.screenRects.activeScreenArray[bottomRightScreenIndex].staticLight[k - Game1.blocksHigh, l - Game1.blocksWide] = color;
                        }
                    }
                }
                else //k is positive and l is inbetween 0 and Game1.blocksWide
                {
                    if (bottomMiddleScreenIndex < nullIndex)
                    {
                        if (color.A < Game1.screenRects.activeScreenArray[bottomMiddleScreenIndex].staticLight[k - Game1.blocksHigh, l].A)
                        {
                            Game1.screenRects.activeScreenArray[bottomMiddleScreenIndex].staticLight[k - Game1.blocksHigh, l] = color;
                        }
                    }
                }
            }
            else //k is inbetween 0 and Game1.blocksHigh
            {
                if (l < 0) //k is inbetween 0 and Game1.blocksHigh and l is negative
                {
                    if (leftScreenIndex < nullIndex)
                    {
                        if (color.A < Game1.screenRects.activeScreenArray[leftScreenIndex].staticLight[k, Game1.blocksWide + l].A)
                        {
                            Game1.screenRects.activeScreenArray[leftScreenIndex].staticLight[k, Game1.blocksWide + l] = color;
                        }
                    }
                }
                else if (l >= Game1.blocksWide) //k is inbetween 0 and Game1.blocksHigh and l is positive
                {
                    if (rightScreenIndex < nullIndex)
                    {
                        if (color.A < Game1.screenRects.activeScreenArray[rightScreenIndex].staticLight[k, l - Game1.blocksWide].A)
                        {
                            Game1.screenRects.activeScreenArray[rightScreenIndex].staticLight[k, l - Game1.blocksWide] = color;
                        }
                    }
                }
                else
                {
                    // Only a brighter stamp replaces the stored colour; an equal alpha keeps the
                    // earlier one.
                    if (color.A < staticLight[k, l].A)
                    {
                        staticLight[k, l] = color;
                    }
                }
            }
        }

        /// <summary>
        /// Clears every moving-light cell to Color.Black. Moving circles only lower alpha, so this
        /// must run before each new set of moving lights is stamped; as with static light,
        /// resetting a screen after a neighbour has stamped into it discards that spill.
        /// </summary>
        public void resetMovingLighting()
        {
            for (int k = 0; k < Game1.blocksHigh; k++)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    movingLight[k, l] = Color.Black;
                }
            }
        }

        /// <summary>
        /// Moving-light counterpart of createStaticLightingCircle, writing to movingLight through
        /// changeMovingLightAlpha with the same square, distance test and alpha rules.
        /// </summary>
        public void createMovingLightingCircle(int k, int l, int radius)
        {
            int n = (radius * 2);
            int p = k - radius;
            while (n > 0)
            {
                int q = (radius * 2);
                int r = l - radius;
                while (q > 0)
                {
                    Rectangle rect = new Rectangle((j * Game1.screenWidth) + (r * Game1.blockWidthHeight), (i * Game1.screenHeight) + (p * Game1.blockWidthHeight), Game1.blockWidthHeight, Game1.blockWidthHeight);
                    float distance = RectangleExtensions.GetDistance(screenBlockRects[k, l], rect);
                    if (distance < radius * Game1.blockWidthHeight)
                    {
                        if (Game1.gameWorld.getFrontBlockCollisionType(i, j, p, r) == 2) //if is solid
                        {
                            float alpha = 255f * ((distance * 2f) / (radius * Game1.blockWidthHeight));
                            if (alpha > 255f) alpha = 255f;
                            changeMovingLightAlpha(p, r, (byte)alpha); //produce twice as much light alpha on top of solid blocks
                        }
                        else
                        {
                            changeMovingLightAlpha(p, r, (byte)(255f * (distance / (radius * Game1.blockWidthHeight))));
                        }
                    }
                    r++;
                    q--;
                }
                n--;
                p++;
            }
        }

        /// <summary>
        /// Coloured moving light, matching the coloured static form. The open-cell alpha stays a
        /// float until the clamp, which gives the same byte because it stays below 255.
        /// </summary>
        public void createMovingLightingCircle(int k, int l, int radius, Color color)
        {
            int n = (radius * 2);
            int p = k - radius;
            while (n > 0)
            {
                int q = (radius * 2);
                int r = l - radius;
                while (q > 0)
                {
                    Rectangle rect = new Rectangle((j * Game1.screenWidth) + (r * Game1.blockWidthHeight), (i * Game1.screenHeight) + (p * Game1.blockWidthHeight), Game1.blockWidthHeight, Game1.blockWidthHeight);
                    float distance = RectangleExtensions.GetDistance(screenBlockRects[k, l], rect);
                    if (distance < radius * Game1.blockWidthHeight)
                    {
                        if (Game1.gameWorld.getFrontBlockCollisionType(i, j, p, r) == 2) //if is solid
                        {
                            float alpha = 255f * ((distance * 2f) / (radius * Game1.blockWidthHeight));
                            color.A = (byte)MathHelper.Clamp(alpha, 0f, 255f);
                            changeMovingLightColor(p, r, color); //produce twice as much light alpha on top of solid blocks
                        }
                        else
                        {
                            float alpha = 255f * (distance / (radius * Game1.blockWidthHeight));
                            color.A = (byte)MathHelper.Clamp(alpha, 0f, 255f);
                            changeMovingLightColor(p, r, color);
                        }
                    }
                    r++;
                    q--;
                }
                n--;
                p++;
            }
        }

        /// <summary>
        /// Uses the same nine-way routing as changeStaticLightAlpha, on the movingLight grids; only
        /// a lower alpha is written.
        /// </summary>
        private void changeMovingLightAlpha(int k, int l, byte alpha) //lowers the alpha of a moving light for a block between k and l which is outside the bounds of this screen - k and l are outside bounds
        {
            if (k < 0)
            {
                if (l < 0) //k and l are both negative
                {
                    if (topLeftScreenIndex < nullIndex)
                    {
                        if (alpha < Game1.screenRects.activeScreenArray[topLeftScreenIndex].movingLight[Game1.blocksHigh + k, Game1.blocksWide + l].A)
                        {
                            Game1.screenRects.activeScreenArray[topLeftScreenIndex].movingLight[Game1.blocksHigh + k, Game1.blocksWide + l].A = alpha;
                        }
                    }
                }
                else if (l >= Game1.blocksWide) //k is negative and l is positive
                {
                    if (topRightScreenIndex < nullIndex)
                    {
                        if (alpha < Game1.screenRects.activeScreenArray[topRightScreenIndex].movingLight[Game1.blocksHigh + k, l - Game1.blocksWide].A)
                        {
                            Game1.screenRects.activeScreenArray[topRightScreenIndex].movingLight[Game1.blocksHigh + k, l - Game1.blocksWide].A = alpha;
                        }
                    }
                }
                else //k is negative and l is inbetween 0 and Game1.blocksWide
                {
                    if (topMiddleScreenIndex < nullIndex)
                    {
                        if (alpha < Game1.screenRects.activeScreenArray[topMiddleScreenIndex].movingLight[Game1.blocksHigh + k, l].A)
                        {
                            Game1.screenRects.activeScreenArray[topMiddleScreenIndex].movingLight[Game1.blocksHigh + k, l].A = alpha;
                        }
                    }
                }
            }
            else if (k >= Game1.blocksHigh)
            {
                if (l < 0) //k is positive and l is negative
                {
                    if (bottomLeftScreenIndex < nullIndex)
                    {
                        if (alpha < Game1.screenRects.activeScreenArray[bottomLeftScreenIndex].movingLight[k - Game1.blocksHigh, Game1.blocksWide + l].A)
                        {
                            Game1.screenRects.activeScreenArray[bottomLeftScreenIndex].movingLight[k - Game1.blocksHigh, Game1.blocksWide + l].A = alpha;
                        }
                    }
                }
                else if (l >= Game1.blocksWide) //k and l are both positive
                {
                    if (bottomRightScreenIndex < nullIndex)
                    {
                        if (alpha < Game1.screenRects.activeScreenArray[bottomRightScreenIndex].movingLight[k - Game1.blocksHigh, l - Game1.blocksWide].A)
                        {
                            Game1.screenRects.activeScreenArray[bottomRightScreenIndex].movingLight[k - Game1.blocksHigh, l - Game1.blocksWide].A = alpha;
                        }
                    }
                }
                else //k is positive and l is inbetween 0 and Game1.blocksWide
                {
                    if (bottomMiddleScreenIndex < nullIndex)
                    {
                        if (alpha < Game1.screenRects.activeScreenArray[bottomMiddleScreenIndex].movingLight[k - Game1.blocksHigh, l].A)
                        {
                            Game1.screenRects.activeScreenArray[bottomMiddleScreenIndex].movingLight[k - Game1.blocksHigh, l].A = alpha;
                        }
                    }
                }
            }
            else //k is inbetween 0 and Game1.blocksHigh
            {
                if (l < 0) //k is inbetween 0 and Game1.blocksHigh and l is negative
                {
                    if (leftScreenIndex < nullIndex)
                    {
                        if (alpha < Game1.screenRects.activeScreenArray[leftScreenIndex].movingLight[k, Game1.blocksWide + l].A)
                        {
                            Game1.screenRects.activeScreenArray[leftScreenIndex].movingLight[k, Game1.blocksWide + l].A = alpha;
                        }
                    }
                }
                else if (l >= Game1.blocksWide) //k is inbetween 0 and Game1.blocksHigh and l is positive
                {
                    if (rightScreenIndex < nullIndex)
                    {
                        if (alpha < Game1.screenRects.activeScreenArray[rightScreenIndex].movingLight[k, l - Game1.blocksWide].A)
                        {
                            Game1.screenRects.activeScreenArray[rightScreenIndex].movingLight[k, l - Game1.blocksWide].A = alpha;
                        }
                    }
                }
                else
                {
                    if (alpha < movingLight[k, l].A)
                    {
                        movingLight[k, l].A = alpha;
                    }
                }
            }
        }

        /// <summary>
        /// Moving-light counterpart of changeStaticLightColor: a brighter stamp replaces the whole
        /// colour in the owning screen's movingLight grid.
        /// </summary>
        private void changeMovingLightColor(int k, int l, Color color) //lowers the alpha of a moving light for a block between k and l which is outside the bounds of this screen - k and l are outside bounds
        {
            if (k < 0)
            {
                if (l < 0) //k and l are both negative
                {
                    if (topLeftScreenIndex < nullIndex)
                    {
                        if (color.A < Game1.screenRects.activeScreenArray[topLeftScreenIndex].movingLight[Game1.blocksHigh + k, Game1.blocksWide + l].A)
                        {
                            Game1.screenRects.activeScreenArray[topLeftScreenIndex].movingLight[Game1.blocksHigh + k, Game1.blocksWide + l] = color;
                        }
                    }
                }
                else if (l >= Game1.blocksWide) //k is negative and l is positive
                {
                    if (topRightScreenIndex < nullIndex)
                    {
                        if (color.A < Game1.screenRects.activeScreenArray[topRightScreenIndex].movingLight[Game1.blocksHigh + k, l - Game1.blocksWide].A)
                        {
                            Game1.screenRects.activeScreenArray[topRightScreenIndex].movingLight[Game1.blocksHigh + k, l - Game1.blocksWide] = color;
                        }
                    }
                }
                else //k is negative and l is inbetween 0 and Game1.blocksWide
                {
                    if (topMiddleScreenIndex < nullIndex)
                    {
                        if (color.A < Game1.screenRects.activeScreenArray[topMiddleScreenIndex].movingLight[Game1.blocksHigh + k, l].A)
                        {
                            Game1.screenRects.activeScreenArray[topMiddleScreenIndex].movingLight[Game1.blocksHigh + k, l] = color;
                        }
                    }
                }
            }
            else if (k >= Game1.blocksHigh)
            {
                if (l < 0) //k is positive and l is negative
                {
                    if (bottomLeftScreenIndex < nullIndex)
                    {
                        if (color.A < Game1.screenRects.activeScreenArray[bottomLeftScreenIndex].movingLight[k - Game1.blocksHigh, Game1.blocksWide + l].A)
                        {
                            Game1.screenRects.activeScreenArray[bottomLeftScreenIndex].movingLight[k - Game1.blocksHigh, Game1.blocksWide + l] = color;
                        }
                    }
                }
                else if (l >= Game1.blocksWide) //k and l are both positive
                {
                    if (bottomRightScreenIndex < nullIndex)
                    {
                        if (color.A < Game1.screenRects.activeScreenArray[bottomRightScreenIndex].movingLight[k - Game1.blocksHigh, l - Game1.blocksWide].A)
                        {
                            Game1.screenRects.activeScreenArray[bottomRightScreenIndex].movingLight[k - Game1.blocksHigh, l - Game1.blocksWide] = color;
                        }
                    }
                }
                else //k is positive and l is inbetween 0 and Game1.blocksWide
                {
                    if (bottomMiddleScreenIndex < nullIndex)
                    {
                        if (color.A < Game1.screenRects.activeScreenArray[bottomMiddleScreenIndex].movingLight[k - Game1.blocksHigh, l].A)
                        {
                            Game1.screenRects.activeScreenArray[bottomMiddleScreenIndex].movingLight[k - Game1.blocksHigh, l] = color;
                        }
                    }
                }
            }
            else //k is inbetween 0 and Game1.blocksHigh
            {
                if (l < 0) //k is inbetween 0 and Game1.blocksHigh and l is negative
                {
                    if (leftScreenIndex < nullIndex)
                    {
                        if (color.A < Game1.screenRects.activeScreenArray[leftScreenIndex].movingLight[k, Game1.blocksWide + l].A)
                        {
                            Game1.screenRects.activeScreenArray[leftScreenIndex].movingLight[k, Game1.blocksWide + l] = color;
                        }
                    }
                }
                else if (l >= Game1.blocksWide) //k is inbetween 0 and Game1.blocksHigh and l is positive
                {
                    if (rightScreenIndex < nullIndex)
                    {
                        if (color.A < Game1.screenRects.activeScreenArray[rightScreenIndex].movingLight[k, l - Game1.blocksWide].A)
                        {
                            Game1.screenRects.activeScreenArray[rightScreenIndex].movingLight[k, l - Game1.blocksWide] = color;
                        }
                    }
                }
                else
                {
                    // Cells inside the grid are compared with this screen's own movingLight.
                    if (color.A < movingLight[k, l].A)
                    {
                        movingLight[k, l] = color;
                    }
                }
            }
        }
        #endregion
    }
}
