/*
 * Animates a tree toppling after it is cut. createFallingTree copies the trunk and side-branch
 * cells of the item layer into a pool of TreeFallBlock slots, then clears those cells from the
 * world. update then runs a three-state machine: the tree rotates about its base with growing
 * speed until it passes a quarter turn, it fades out, and then it releases its slots. draw renders
 * every held block with the shared rotation and colour, and each block is offset from the base
 * pivot.
 */
using System;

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
    public class FallingTree
    {
        public bool active;

        /// <summary>
        /// Fixed pool of 20 pieces. The constructor fills every slot, so lookups never meet null.
        /// </summary>
        private TreeFallBlock[] fallingTreeBlocks = new TreeFallBlock[20];
        /// <summary>
        /// rotationAxis is the pivot in world pixels; modifiedRotationAxis is scratch space for
        /// each piece's offset from it.
        /// </summary>
        private Vector2 rotationAxis;
        private Vector2 modifiedRotationAxis;
        private float rotation;
        private float rotationMod;
        /// <summary>
        /// Interval in milliseconds between speed-ups of the fall.
        /// </summary>
        private float baseTime = 48;
        private bool fallLeft;
        private float timer;
        private int state;
        private Rectangle proposedSource;
        private SpriteEffects proposedSpriteEffect;

        private Color color = Color.White;

        public FallingTree()
        {
            for (int a = 0; a < fallingTreeBlocks.Length; a++)
            {
                this.fallingTreeBlocks[a] = new TreeFallBlock();
            }
        }

        /// <summary>
        /// Puts a piece into the first free slot. Its origin is the pivot's X minus the block's
        /// centre X, and the absolute vertical gap between them. Example: a block one column right
        /// of the base on the same row gets (-40, 0), and a block two rows above the base gets (0,
        /// 80). With all 20 slots in use nothing is added, although callers still clear the world
        /// cell.
        /// </summary>
        private void addFallingTreeBlock(int reference, int i, int j, int k, int l)
        {
            for (int a = 0; a < fallingTreeBlocks.Length; a++)
            {
                if (!this.fallingTreeBlocks[a].active)
                {
                    this.modifiedRotationAxis.X = 800 * j + 40 * (l + 0.5f);
                    this.modifiedRotationAxis.Y = 400 * i + 40 * (k + 1);
                    this.modifiedRotationAxis.X = this.rotationAxis.X - this.modifiedRotationAxis.X;
                    this.modifiedRotationAxis.Y = Math.Abs(this.modifiedRotationAxis.Y - this.rotationAxis.Y);

                    this.fallingTreeBlocks[a].reallocate(reference, i, j, k, l, this.modifiedRotationAxis);


                    // If no source is found, the piece keeps whatever reallocateFallingTree gave
                    // it.
                    if (copyTreeSource(i, j, k, l))
                    {
                        this.fallingTreeBlocks[a].fallingTree.setSource = this.proposedSource;
                        this.fallingTreeBlocks[a].fallingTree.setFlip = this.proposedSpriteEffect;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Shifts coordinates at most one screen in each direction, then looks for a loaded screen
        /// at (i, j). It returns false when that screen is not in activeScreenArray, or when
        /// indexing its itemLayerBlocks throws.
        /// </summary>
        private bool copyTreeSource(int i, int j, int k, int l)
        {
            if (k < 0)
            {
                k += 10;
                i--;
            }
            else if (k >= 10)
            {
                k -= 10;
                i++;
            }

            if (l < 0)
            {
                l += 20;
                j--;
            }
            else if (l >= 20)
            {
                l -= 20;
                j++;
            }

            for (int n = 0; n < Game1.screenRects.activeScreenArray.Length; n++)
            {
                if (Game1.screenRects.activeScreenArray[n].i == i && Game1.screenRects.activeScreenArray[n].j == j)
                {
                    try
                    {
                        this.proposedSource = Game1.screenRects.activeScreenArray[n].itemLayerBlocks[k, l].setSource;
                        this.proposedSpriteEffect = Game1.screenRects.activeScreenArray[n].itemLayerBlocks[k, l].setFlip;
                        return true;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }

            return false;
        }

        public void createFallingTree(int i, int j, int k, int l, int treeRef)
        {
            // Plays the first of four sound instances that is stopped; if all four are playing,
            // the fall is silent.
            if (GameSoundEffects.treeFall1.State == SoundState.Stopped)
            {
                GameSoundEffects.treeFall1.Play();
            }
            else if (GameSoundEffects.treeFall2.State == SoundState.Stopped)
            {
                GameSoundEffects.treeFall2.Play();
            }
            else if (GameSoundEffects.treeFall3.State == SoundState.Stopped)
            {
                GameSoundEffects.treeFall3.Play();
            }
            else if (GameSoundEffects.treeFall4.State == SoundState.Stopped)
            {
                GameSoundEffects.treeFall4.Play();
            }


            this.active = true;
            this.fallLeft = Game1.random.Next(0, 2) == 0 ? true : false;
            this.color = Color.White;
            this.state = 0;
            this.rotation = 0;
            this.rotationMod = 0.0001f;

            // Bottom-centre of the base cell, with screens 800 by 400 pixels and cells 40 pixels.
            // Example: i = 0, j = 1, k = 9, l = 3 gives (940, 400).
            this.rotationAxis.X = 800 * j + 40 * (l + 0.5f);
            this.rotationAxis.Y = 400 * i + 40 * (k + 1);

            int hTree = treeRef == 501 ? 503 : 503;
            int vTree = treeRef == 501 ? 502 : 502;

            if (Game1.gameWorld.getBlockReference(i, j, k, l + 1, 1) == hTree)
            {
                addFallingTreeBlock(hTree, i, j, k, l + 1);
                Game1.gameWorld.changeBlockRef(i, j, k, l + 1, 1, 0);
            }

            if (Game1.gameWorld.getBlockReference(i, j, k, l - 1, 1) == hTree)
            {
                addFallingTreeBlock(hTree, i, j, k, l - 1);
                Game1.gameWorld.changeBlockRef(i, j, k, l - 1, 1, 0);
            }

            addFallingTreeBlock(Game1.gameWorld.getBlockReference(i, j, k, l, 1), i, j, k, l);

            // Walks up the trunk from the row above the base while cells hold treeRef or vTree. It
            // captures each trunk cell and any hTree branch on either side, and clears the
            // branches at once.
            int column = k - 1;
            while (Game1.gameWorld.getBlockReference(i, j, column, l, 1) == treeRef || Game1.gameWorld.getBlockReference(i, j, column, l, 1) == vTree)
            {
                if (Game1.gameWorld.getBlockReference(i, j, column, l + 1, 1) == hTree)
                {
                    addFallingTreeBlock(Game1.gameWorld.getBlockReference(i, j, column, l + 1, 1), i, j, column, l + 1);
                    Game1.gameWorld.changeBlockRef(i, j, column, l + 1, 1, 0);

                }

                if (Game1.gameWorld.getBlockReference(i, j, column, l - 1, 1) == hTree)
                {
                    addFallingTreeBlock(Game1.gameWorld.getBlockReference(i, j, column, l - 1, 1), i, j, column, l - 1);
                    Game1.gameWorld.changeBlockRef(i, j, column, l - 1, 1, 0);
                }

                addFallingTreeBlock(Game1.gameWorld.getBlockReference(i, j, column, l, 1), i, j, column, l);

                column--;
            }

            column = k - 1;

            // The trunk is cleared only after the first walk, because that walk's loop test reads
            // the trunk cells. This second walk stops where the first did.
            Game1.gameWorld.changeBlockRef(i, j, k, l, 1, 0);
            while (Game1.gameWorld.getBlockReference(i, j, column, l, 1) == treeRef || Game1.gameWorld.getBlockReference(i, j, column, l, 1) == vTree)
            {
                Game1.gameWorld.changeBlockRef(i, j, column, l, 1, 0);
                column--;
            }
        }

        public void update(GameTime gameTime)
        {
            switch (this.state)
            {
                case 0:
                    // The timer counts down in milliseconds. Each time it reaches zero,
                    // rotationMod grows by 6 percent, so the tilt per update speeds up. Example:
                    // after ten resets, 0.0001 has become about 0.000179.
                    this.timer -= (float)gameTime.ElapsedGameTime.Milliseconds;

                    if (this.timer <= 0)
                    {
                        this.timer = this.baseTime;
                        this.rotationMod *= 1.06f;
                    }

                    this.rotation += this.fallLeft ? this.rotationMod : -this.rotationMod;

                    // About π/2 radians, a quarter turn, so the tree is lying flat.
                    if (Math.Abs(this.rotation) > 1.57079633)
                    {
                        this.state++;
                    }
                    break;
                case 1:
                    // Starting from white, 5 is taken from every channel on each update; 255
                    // reaches exactly 0 after 51 updates, so the byte never wraps.
                    if (this.color.A > 0)
                    {
                        this.color.A -= 5;
                        this.color.R -= 5;
                        this.color.G -= 5;
                        this.color.B -= 5;
                    }
                    else
                    {
                        this.state++;
                    }
                    break;
                case 2:
                    this.active = false;

                    for (int a = 0; a < fallingTreeBlocks.Length; a++)
                    {
                        if (this.fallingTreeBlocks[a].active)
                        {
                            this.fallingTreeBlocks[a].destroy();
                        }
                    }
                    break;
            }
        }

        public void draw(SpriteBatch spriteBatch, int screenIndex)
        {
            // Walks the slots from the last to the first, so pieces stored later (higher up the
            // trunk) are drawn first and the base is drawn last.
            for (int a = this.fallingTreeBlocks.Length - 1; a >= 0; a--)
            {
                if (this.fallingTreeBlocks[a].active)
                {
                    this.fallingTreeBlocks[a].draw(spriteBatch, screenIndex, this.rotation, this.color);
                }
            }
        }
    }
    /// <summary>
    /// One piece of a falling tree: an ItemBlock plus its offset from the shared pivot, which
    /// drawFallingTree uses with the camera area of the given screen.
    /// </summary>
    public class TreeFallBlock
    {
        public ItemBlock fallingTree = new ItemBlock();
        public bool active;

        private Vector2 origin;

        public TreeFallBlock()
        { }

        public void reallocate(int reference, int i, int j, int k, int l, Vector2 Origin)
        {
            this.active = true;
            this.fallingTree.reallocateFallingTree(reference, i, j, k, l);
            this.origin = Origin;
        }

        public void destroy()
        {
            this.active = false;
        }

        public void draw(SpriteBatch spriteBatch, int screenIndex, float rotation, Color color)
        {
            this.fallingTree.drawFallingTree(spriteBatch, Game1.cameraArray[screenIndex].getCameraArea, rotation, this.origin, color);
        }
    }
}
