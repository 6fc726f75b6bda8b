/*
 * Runs one step of a falling-and-spreading water simulation over a single 10 by 20 screen of layer
 * 0. Cells hold amounts from 1 to 10; 0 is empty, and values outside 0 to 10 are never moved or
 * filled. Each update first drops water into the cell below as far as it has room, then shares
 * what is left with lower neighbours at the sides. Total water is kept the same. When water
 * crosses or touches a screen edge, that neighbouring screen is queued through activateWaterScreen
 * after the scan. active reports whether this screen still needs further updates.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using MyFirstLibrary;
using TimeRulerLibrary;

namespace _2D_World_Creator_Online
{
    public class WaterScreen
    {
        public bool active = false;
        /// <summary>
        /// Shared by every WaterScreen: it chooses which side receives the remainder in a three-way
        /// split.
        /// </summary>
        public static bool flowLeft;

        /// <summary>
        /// Counts updates that ended with the screen still active.
        /// </summary>
        public int elapsedCycles;
        public int i;
        public int j;

        private bool movement;
        private int blockRef;
        private int topRef;
        private int bottomRef;
        private int leftRef;
        private int rightRef;
        /// <summary>
        /// Collected during the scan and acted on after it, so each neighbour is queued at most
        /// once per update.
        /// </summary>
        private bool activateTopScreen = false; //Stops from plucking every cycle and only once per update()
        private bool activateBottomScreen = false;
        private bool activateLeftScreen = false;
        private bool activateRightScreen = false;

        public void activate(int I, int J)
        {
            this.elapsedCycles = 0;
            this.active = true;
            this.i = I;
            this.j = J;
        }

        public void update()
        {
            this.activateTopScreen = false; //Stops from plucking every cycle and only once per update()
            this.activateBottomScreen = false;
            this.activateLeftScreen = false;
            this.activateRightScreen = false;

            //Checks each block to see if it should be activated in the next update.
            this.active = false;

            // Scans from the bottom row upward. Water dropped into row k + 1 lands in a row
            // already visited, so it falls one row per update. Within a row the scan runs left to
            // right, so water pushed to l + 1 is looked at again in the same pass.
            for (int k = 9; k >= 0; k--)
            {
                for (int l = 0; l < 20; l++)
                {
                    movement = false;

                    //Stores the block in question.
                    blockRef = Game1.gameWorld.worldScreens[i, j].blockRefs[k, l, 0];

                    // Only cells holding water take part. Solid or unknown values act as walls
                    // because every neighbour test also requires 0 to 10.
                    if (blockRef > 0 && blockRef < 11)
                    {
                        //Checks to see if the block below needs to be activated.
                        bottomRef = Game1.gameWorld.getBlockReferenceWater(i, j, k + 1, l, 0);

                        if (bottomRef >= 0 && bottomRef < 10)
                        {
                            movement = true;

                            this.active = true;

                            // distance is the room left below. Example: 7 above 6 gives distance
                            // 4, so the cell below becomes 10 and 3 is left to spread sideways.
                            int distance = 10 - bottomRef;

                            if (blockRef >= distance)
                            {
                                bottomRef += distance;
                                blockRef -= distance;
                            }
                            else
                            {
                                bottomRef += blockRef;
                                blockRef = 0;
                            }

                            Game1.gameWorld.changeBlockRefWater(i, j, k + 1, l, 0, bottomRef);

                            // Row 10 lies in the screen below, so that screen is woken to keep the
                            // water falling.
                            if (k + 1 >= 10)
                                this.activateBottomScreen = true;

                            // Water in the screen above may now pour into the top row's new space,
                            // so that screen is woken when it holds water directly above.
                            if (k == 0 && !this.activateTopScreen)
                            {
                                topRef = Game1.gameWorld.getBlockReferenceWater(i, j, k - 1, l, 0);
                                if (topRef > 0 && topRef < 11)
                                    this.activateTopScreen = true;
                            }
                        }

                        //Flows the water to either side if water below is full or block can't fall.
                        if (blockRef > 0)
                        {
                            leftRef = Game1.gameWorld.getBlockReferenceWater(i, j, k, l - 1, 0);
                            rightRef = Game1.gameWorld.getBlockReferenceWater(i, j, k, l + 1, 0);

                            int mod;
                            int extra;
                            // A side takes water only when it is lower than this cell and holds
                            // less than 10.
                            if (leftRef >= 0 && leftRef < 10 && leftRef < blockRef)
                            {
                                movement = true;

                                //Splits between left and right blocks.
                                if (rightRef >= 0 && rightRef < 10 && rightRef < blockRef)
                                {
                                    // Splits evenly across three cells. Example: left 2, cell 8,
                                    // right 0 sums to 10, which gives mod 3 and extra 1. With
                                    // flowLeft the result is left 4, cell 3, right 3.
                                    mod = (leftRef + blockRef + rightRef) / 3;
                                    extra = (leftRef + blockRef + rightRef) % 3;

                                    if (Math.Abs(blockRef - mod) > 1) this.active = true;

                                    blockRef = mod;

                                    if (flowLeft)
                                    {
                                        leftRef = mod + extra;

                                        if (leftRef > 10) leftRef = 10;

                                        rightRef = mod;
                                    }
                                    else
                                    {
                                        rightRef = mod + extra;

                                        if (rightRef > 10) rightRef = 10;

                                        leftRef = mod;
                                    }

                                    Game1.gameWorld.changeBlockRefWater(i, j, k, l - 1, 0, leftRef);
                                    Game1.gameWorld.changeBlockRefWater(i, j, k, l + 1, 0, rightRef);

                                    // Column -1 or 20 belongs to the next screen, which is woken
                                    // to take the spill.
                                    if (l - 1 < 0) this.activateLeftScreen = true;
                                    else if (l + 1 >= 20) this.activateRightScreen = true;

                                    //Only plucks activateTop screen if there is a block vertically linked to current position, only checks once for speed.
                                    if (k == 0 && !this.activateTopScreen)
                                    {
                                        topRef = Game1.gameWorld.getBlockReferenceWater(i, j, k - 1, l, 0);
                                        if (topRef > 0 && topRef < 11)
                                            this.activateTopScreen = true;
                                    }
                                }
                                else
                                {
                                    // Two-way split with the remainder going to the neighbour.
                                    // Example: left 1, cell 6 sums to 7, giving cell 3 and left 4.
                                    mod = (leftRef + blockRef) / 2;
                                    extra = (leftRef + blockRef) % 2;

                                    if (Math.Abs(blockRef - mod) > 1) this.active = true;

                                    blockRef = mod;
                                    leftRef = mod + extra;

                                    Game1.gameWorld.changeBlockRefWater(i, j, k, l - 1, 0, leftRef);

                                    // On the right edge the right screen is woken only when its
                                    // bordering cell holds water.
                                    if (l - 1 < 0)
                                        this.activateLeftScreen = true;
                                    else if (l + 1 >= 20 && (rightRef > 0 && rightRef <= 10))
                                    {
                                        this.activateRightScreen = true;
                                    }

                                    //Only plucks activateTop screen if there is a block vertically linked to current position, only checks once for speed.
                                    if (k == 0 && !this.activateTopScreen)
                                    {
                                        topRef = Game1.gameWorld.getBlockReferenceWater(i, j, k - 1, l, 0);
                                        if (topRef > 0 && topRef < 11)
                                            this.activateTopScreen = true;
                                    }
                                }
                            }
                            else if (rightRef >= 0 && rightRef < 10 && rightRef < blockRef)
                            {
                                movement = true;

                                // Mirrors the left-only split: right 1, cell 6 also gives cell 3,
                                // right 4.
                                mod = (rightRef + blockRef) / 2;
                                extra = (rightRef + blockRef) % 2;

                                if (Math.Abs(blockRef - mod) > 1) this.active = true;

                                blockRef = mod;
                                rightRef = mod + extra;

                                Game1.gameWorld.changeBlockRefWater(i, j, k, l + 1, 0, rightRef);

                                if (l + 1 >= 20)
                                    this.activateRightScreen = true;
                                else if (l - 1 < 0 && (leftRef > 0 && leftRef <= 10))
                                {
                                    this.activateLeftScreen = true;
                                }

                                //Only plucks activateTop screen if there is a block vertically linked to current position, only checks once for speed.
                                if (k == 0 && !this.activateTopScreen)
                                {
                                    topRef = Game1.gameWorld.getBlockReferenceWater(i, j, k - 1, l, 0);
                                    if (topRef > 0 && topRef < 11)
                                        this.activateTopScreen = true;
                                }
                            }
                        }

                        // Skipped when nothing moved, so unchanged cells are not rewritten.
                        if (movement)
                        {
                            //Only shifts the block if the block moved.
                            Game1.gameWorld.changeBlockRefWater(i, j, k, l, 0, blockRef);

                            //Checks to see if the block is equalizing and needs to remain active, i.e. if adjacent blocks exist and are lower or higher than block.
                            if (!this.active)
                            {
                                // A cell that sits strictly between its neighbours' levels, such
                                // as 5 between 7 and 3, is still on a slope, so the screen stays
                                // active.
                                if (rightRef >= 0 && rightRef <= 10 && leftRef >= 0 && leftRef <= 10)
                                {
                                    if ((leftRef > blockRef && blockRef > rightRef) || (rightRef > blockRef && blockRef > leftRef))
                                    {
                                        this.active = true;
                                    }
                                }
                            }
                        }

                    }
                }
            }

            // A screen wakes its neighbours but does not put itself back to sleep; nothing moving
            // leaves active false.
            if (this.activateTopScreen) Game1.screenRects.activateWaterScreen(i - 1, j);
            if (this.activateBottomScreen) Game1.screenRects.activateWaterScreen(i + 1, j);
            if (this.activateLeftScreen) Game1.screenRects.activateWaterScreen(i, j - 1);
            if (this.activateRightScreen) Game1.screenRects.activateWaterScreen(i, j + 1);

            if (this.active) this.elapsedCycles++;
        }

    }
}
