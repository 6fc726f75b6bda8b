/*
 * Holds one tile of the world's background layer. It reads the tile's type number from layer 2 of
 * Game1.gameWorld, picks a sprite-sheet frame from that type and from its four neighbours, and
 * draws the frame centred on the tile's cell. The sheets and frame sizes are static and shared by
 * all instances, and loadTextures must fill them before any reallocate call, because the per-type
 * methods copy those sizes. Each reallocate overload first sets reference and centre, then
 * dispatches on reference to one private method that sets texture, frame, health, particle and
 * sound, and finally places rect around centre. draw and drawGuide then cull against the screen
 * rectangle, and damage uses the particle and sound chosen at allocation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace _2D_World_Creator_Online
{
    /// <summary>
    /// An instance is reused for whatever cell reallocate is given. Each typed allocation
    /// overwrites type, frame, position, health, particle and sound, while reallocateEmpty changes
    /// only reference.
    /// </summary>
    public class BackgroundBlock
    {
        /// <summary>
        /// The sheets and their per-frame sizes are shared by every block. The sizes stay zero and
        /// the textures null until loadTextures runs.
        /// </summary>
        private static Texture2D earth;
        private static int earthFrameWidth, earthFrameHeight;

        private static Texture2D brick;
        private static int brickFrameWidth, brickFrameHeight;

        private static Texture2D glass;
        private static int glassFrameWidth, glassFrameHeight;

        private static Texture2D roof;
        private static int roofFrameWidth, roofFrameHeight;

        private static Texture2D wallPaper;
        private static int wallPaperFrameWidth, wallPaperFrameHeight;

        /// <summary>
        /// Tint used by drawGuide: equal grey channels with alpha 125 out of 255, where draw uses
        /// plain white.
        /// </summary>
        private static Color guideColor = new Color(125, 125, 125, 125);

        /// <summary>
        /// reference selects the allocation path and is 0 after reallocateEmpty. resourceRef is
        /// reset to 0 by both reallocate overloads and set to reference by every typed allocation,
        /// so it stays 0 for empty cells.
        /// </summary>
        public int reference, resourceRef;
        private Texture2D texture;
        /// <summary>
        /// rect is the draw destination, in the same coordinates as centre, sized to the frame and
        /// centred on centre. sourceRect is the frame cut from texture.
        /// </summary>
        private Rectangle rect, sourceRect;

        private SpriteEffects flip;

        /// <summary>
        /// Copied from the static sizes of the chosen sheet. The typed methods multiply these by
        /// column and row numbers to find a frame's offset.
        /// </summary>
        private int frameWidth, frameHeight;

        /// <summary>
        /// Set to 1 by every typed allocation, then reduced by damage.
        /// </summary>
        private int health;
        /// <summary>
        /// Passed to Game1.particleList.addParticle for each particle that damage spawns. Each
        /// typed allocation chooses its own value.
        /// </summary>
        public int particleRef;

        /// <summary>
        /// Played on each positive hit in damage. Each typed allocation assigns one of the
        /// GameSoundEffects instances.
        /// </summary>
        public SoundEffectInstance noise;

        /// <summary>
        /// Pixel centre of the cell, computed by reallocate before dispatch. Every typed method
        /// positions rect around it.
        /// </summary>
        private Vector2 centre;



        /// <summary>
        /// Leaves all fields at their defaults, so texture is null and rect empty until a
        /// reallocate call fills them.
        /// </summary>
        public BackgroundBlock()
        {
        }



        /// <summary>
        /// Loads five sheets and divides each by its grid: earth 20 by 1, brick 10 by 4, glass 16
        /// by 10, roof 16 by 4, wallpaper 10 by 10. Integer division drops any remainder, so a
        /// 330-pixel-wide brick sheet would give 33-pixel frames. It must run before any
        /// reallocate, because the typed methods copy these sizes.
        /// </summary>
        public static void loadTextures(ContentManager Content)
        {
            earth = Content.Load<Texture2D>("Blocks/rearEarth2");
            earthFrameWidth = earth.Width / 20;
            earthFrameHeight = earth.Height / 1;

            brick = Content.Load<Texture2D>("Blocks/backbrick");
            brickFrameWidth = brick.Width / 10;
            brickFrameHeight = brick.Height / 4;

            glass = Content.Load<Texture2D>("Blocks/windowsBack2");
            glassFrameWidth = glass.Width / 16;
            glassFrameHeight = glass.Height /10;

            roof = Content.Load<Texture2D>("Blocks/roofBack");
            roofFrameWidth = roof.Width / 16;
            roofFrameHeight = roof.Height / 4;

            wallPaper = Content.Load<Texture2D>("Blocks/wallpaper");
            wallPaperFrameWidth= wallPaper.Width / 10;
            wallPaperFrameHeight = wallPaper.Height / 10;
        }



        public void update() { }
        /// <summary>
        /// Draws only when rect overlaps screen, so screen must use the same coordinates as rect.
        /// The draw uses no rotation, a zero origin, the flip chosen at allocation and layer depth
        /// 0.
        /// </summary>
        public void draw(SpriteBatch spriteBatch, Rectangle screen)
        {
            if (rect.Intersects(screen))
            {
                spriteBatch.Draw(texture, rect, sourceRect, Color.White, 0, Vector2.Zero, flip, 0);
            }
        }
        /// <summary>
        /// Same frame, flip and culling as draw, but tinted with guideColor instead of white.
        /// </summary>
        public void drawGuide(SpriteBatch spriteBatch, Rectangle screen)
        {
            if (rect.Intersects(screen))
            {
                spriteBatch.Draw(texture, rect, sourceRect, guideColor, 0, Vector2.Zero, flip, 0);
            }
        }



        /// <summary>
        /// Reads the cell's type from layer 2 of the world, then derives the cell centre. Each step
        /// of j moves X by 800 pixels and each step of l by 40, while i moves Y by 400 and k by 40,
        /// plus half of a 40-pixel cell. For i=1, j=2, k=3, l=4 the centre is (1600+180, 400+140) =
        /// (1780, 540).
        /// </summary>
        public void reallocate(int i, int j, int k, int l)
        {
            reference = Game1.gameWorld.getBlockReference(i, j, k, l, 2);
            // Reset before dispatch so that a type that falls through to reallocateEmpty leaves
            // resourceRef at 0.
            resourceRef = 0;
            centre.X = 800 * j + 40 * (l + 0.5f);
            centre.Y = 400 * i + 40 * (k + 0.5f);


            // centre must already be set here, because every typed method places rect from it. 513
            // to 517 go to the earth and brick methods, 518 to 527 to glass, 528 to 531 to roofs,
            // 532 to 551 to wallpaper and 552 to 560 to skirting. Any other value, including 0 and
            // negatives, becomes empty.
            if (reference == 513) reallocateEarth(i, j, k, l); //earth
            else if (reference == 514) reallocateWoodBrick(i, j, k, l);
            else if (reference == 515) reallocateStoneBrick(i, j, k, l);
            else if (reference == 516) reallocateRedBrick(i, j, k, l);
            else if (reference == 517) reallocateFutureBrick(i, j, k, l);

            else if (reference == 518) reallocateSet1Glass(i, j, k, l);
            else if (reference == 519) reallocateSet2Glass(i, j, k, l);
            else if (reference >= 520 && reference <= 527) reallocateGlass(i, j, k, l);

            else if (reference == 528) reallocateSet1Roof(i, j, k, l);
            else if (reference == 529) reallocateSet2Roof(i, j, k, l);
            else if (reference == 530) reallocateSet3Roof(i, j, k, l);
            else if (reference == 531) reallocateSet4Roof(i, j, k, l);

            else if (reference >= 532 && reference <= 551) reallocateWallPaper();

            else if (reference >= 552 && reference <= 560) reallocateSkirting(i, j, k, l);

            else reallocateEmpty();
        }
        /// <summary>
        /// Works like the other overload, except the cell's own type comes from newRef instead of
        /// the world. Neighbour lookups inside the typed methods still read layer 2 of the world.
        /// </summary>
        public void reallocate(int newRef, int i, int j, int k, int l)
        {
            reference = newRef;
            resourceRef = 0;
            centre.X = 800 * j + 40 * (l + 0.5f);
            centre.Y = 400 * i + 40 * (k + 0.5f);


            if (reference == 513) reallocateEarth(i, j, k, l); //earth
            else if (reference == 514) reallocateWoodBrick(i, j, k, l);
            else if (reference == 515) reallocateStoneBrick(i, j, k, l);
            else if (reference == 516) reallocateRedBrick(i, j, k, l);
            else if (reference == 517) reallocateFutureBrick(i, j, k, l);

            else if (reference == 518) reallocateSet1Glass(i, j, k, l);
            else if (reference == 519) reallocateSet2Glass(i, j, k, l);
            else if (reference >= 520 && reference <= 527) reallocateGlass(i, j, k, l);

            else if (reference == 528) reallocateSet1Roof(i, j, k, l);
            else if (reference == 529) reallocateSet2Roof(i, j, k, l);
            else if (reference == 530) reallocateSet3Roof(i, j, k, l);
            else if (reference == 531) reallocateSet4Roof(i, j, k, l);

            else if (reference >= 532 && reference <= 551) reallocateWallPaper();

            else if (reference >= 552 && reference <= 560) reallocateSkirting(i, j, k, l);

            else reallocateEmpty();
        }
        /// <summary>
        /// Returns true when a hit brings health to zero or below. A block with reference 0 or
        /// below, or a damage value of zero or less, does nothing and returns false. Every typed
        /// allocation sets health to 1, so the first positive hit after allocation returns true.
        /// </summary>
        public bool damage(int damage)
        {
            if (reference > 0)
            {
                if (damage > 0)
                {
                    // Plays the sound chosen at allocation on every positive hit, even the one
                    // that brings health to zero.
                    noise.Play();

                    // Spawns five particles at rect's centre, each given a random vector with X
                    // from -5 to 5 and Y from -3 to -1, because Random.Next excludes its upper
                    // bound.
                    for (int c = 0; c < 5; c++)
                        Game1.particleList.addParticle(particleRef,
                            new Vector2(Game1.random.Next(-5, 6), Game1.random.Next(-3, 0)),
                            0.5f, new Vector2(rect.Center.X, rect.Center.Y));

                    // The caller must act on a true result; this method does not clear reference
                    // itself.
                    health -= damage;
                    if (health <= 0) return true;
                }
            }

            return false;
        }



        /// <summary>
        /// Clears only reference. texture, rect, sourceRect and the other fields keep the values
        /// from the block's previous allocation.
        /// </summary>
        private void reallocateEmpty()
        {
            reference = 0;
        }
        /// <summary>
        /// Chooses one of the 20 columns of the single-row earth sheet from which of the four
        /// neighbours in layer 2 hold exactly the same reference.
        /// </summary>
        private void reallocateEarth(int i, int j, int k, int l)
        {
            resourceRef = reference;
            texture = earth;
            frameWidth = earthFrameWidth;
            frameHeight = earthFrameHeight;

            health = 1;

            particleRef = 1;
            noise = GameSoundEffects.earth;

            flip = SpriteEffects.None;


            // n looks at k-1, s at k+1, e at l-1 and w at l+1. Only an equal reference counts as
            // connected here.
            bool n = false;
            if (Game1.gameWorld.getBlockReference(i, j, k - 1, l, 2) == reference) n = true;
            bool s = false;
            if (Game1.gameWorld.getBlockReference(i, j, k + 1, l, 2) == reference) s = true;
            bool e = false;
            if (Game1.gameWorld.getBlockReference(i, j, k, l - 1, 2) == reference) e = true;
            bool w = false;
            if (Game1.gameWorld.getBlockReference(i, j, k, l + 1, 2) == reference) w = true;


            // Each neighbour combination maps to a fixed column from 0 to 14, except the fully
            // connected case, which picks a random column. For example, n and w alone give column
            // 6, so sourceRect.X is 6 * frameWidth and Y stays 0.
            sourceRect = new Rectangle(0, 0, frameWidth, frameHeight);
            if (!n && !s && !e && !w) //0
            {
            }
            else if (n && !s && !e && !w) sourceRect.X = frameWidth;
            else if (!n && s && !e && !w) sourceRect.X = frameWidth * 2;
            else if (!n && !s && e && !w) sourceRect.X = frameWidth * 3;
            else if (!n && !s && !e && w) sourceRect.X = frameWidth * 4;
            else if (n && !s && e && !w) sourceRect.X = frameWidth * 5;
            else if (n && !s && !e && w) sourceRect.X = frameWidth * 6;
            else if (!n && s && e && !w) sourceRect.X = frameWidth * 7;
            else if (!n && s && !e && w) sourceRect.X = frameWidth * 8;
            else if (n && s && !e && !w) sourceRect.X = frameWidth * 9;
            else if (!n && !s && e && w) sourceRect.X = frameWidth * 10;
            else if (!n && s && e && w) sourceRect.X = frameWidth * 11;
            else if (n && !s && e && w) sourceRect.X = frameWidth * 12;
            else if (n && s && !e && w) sourceRect.X = frameWidth * 13;
            else if (n && s && e && !w) sourceRect.X = frameWidth * 14;
            else if (n && s && e && w) //15
            {
                // A fully surrounded cell gets a random flip, since Next(0, 3) yields 0, 1 or 2
                // for none, horizontal or vertical. It then takes one of five columns, 15 to 19,
                // from Next(0, 5).
                int f = Game1.random.Next(0, 3);
                if (f == 0) flip = SpriteEffects.None;
                else if (f == 1) flip = SpriteEffects.FlipHorizontally;
                else flip = SpriteEffects.FlipVertically;

                f = Game1.random.Next(0, 5);
                if (f == 0) sourceRect.X = frameWidth * 15;
                else if (f == 1) sourceRect.X = frameWidth * 16;
                else if (f == 2) sourceRect.X = frameWidth * 17;
                else if (f == 3) sourceRect.X = frameWidth * 18;
                else if (f == 4) sourceRect.X = frameWidth * 19;
            }

            // Halving uses integer division. rect takes the frame's own size rather than the
            // 40-pixel cell spacing used for centre, so a frame larger than 40 pixels overlaps the
            // neighbouring cells.
            rect.X = (int)(centre.X - sourceRect.Width / 2);
            rect.Y = (int)(centre.Y - sourceRect.Height / 2);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }
        /// <summary>
        /// Uses row 0 of the brick sheet and looks only at the two l-side neighbours, W at l-1 and
        /// E at l+1. If both match, a random column from 5 to 9 is used; W alone gives column 4, E
        /// alone column 3, and neither a random column from 0 to 2.
        /// </summary>
        private void reallocateWoodBrick(int i, int j, int k, int l)
        {
            resourceRef = reference;
            texture = brick;
            frameWidth = brickFrameWidth;
            frameHeight = brickFrameHeight;

            health = 1;

            particleRef = 4;
            noise = GameSoundEffects.tree;

            int W = Game1.gameWorld.getBlockReference(i, j, k, l - 1, 2);
            int E = Game1.gameWorld.getBlockReference(i, j, k, l + 1, 2);


            flip = SpriteEffects.None;
            flip = SpriteEffects.None;
            // Neighbours count only when they hold exactly this reference, so two different brick
            // types placed side by side both draw their unconnected ends.
            if (W == reference)
            {
                if (E == reference)
                    sourceRect = new Rectangle(frameWidth * (Game1.random.Next(5, 10)), 0, frameWidth, frameHeight);
                else
                    sourceRect = new Rectangle(frameWidth * 4, 0, frameWidth, frameHeight);
            }
            else
            {
                if (E == reference) sourceRect = new Rectangle(frameWidth * 3, 0, frameWidth, frameHeight);
                else sourceRect = new Rectangle(frameWidth * (Game1.random.Next(0, 3)), 0, frameWidth, frameHeight);
            }

            rect.X = (int)(centre.X - sourceRect.Width / 2);
            rect.Y = (int)(centre.Y - sourceRect.Height / 2);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }
        /// <summary>
        /// Same neighbour rule as reallocateWoodBrick, but on row 1 with different columns. Both
        /// sides matching gives a random column from 3 to 9, W alone column 2, E alone column 1,
        /// and neither column 0.
        /// </summary>
        private void reallocateStoneBrick(int i, int j, int k, int l)
        {
            resourceRef = reference;
            texture = brick;
            frameWidth = brickFrameWidth;
            frameHeight = brickFrameHeight;

            health = 1;

            particleRef = 5;
            noise = GameSoundEffects.stone;

            int W = Game1.gameWorld.getBlockReference(i, j, k, l - 1, 2);
            int E = Game1.gameWorld.getBlockReference(i, j, k, l + 1, 2);

            flip = SpriteEffects.None;
            // Example: a matching block at l-1 and something else at l+1 gives sourceRect at
            // column 2 of row 1, that is (2 * frameWidth, frameHeight).
            if (W == reference)
            {
                if (E == reference)
                    sourceRect = new Rectangle(frameWidth * (Game1.random.Next(3, 10)), frameHeight * 1, frameWidth, frameHeight);
                else
                    sourceRect = new Rectangle(frameWidth * 2, frameHeight * 1, frameWidth, frameHeight);
            }
            else
            {
                if (E == reference) sourceRect = new Rectangle(frameWidth * 1, frameHeight * 1, frameWidth, frameHeight);
                else sourceRect = new Rectangle(frameWidth * 0, frameHeight * 1, frameWidth, frameHeight);
            }

            rect.X = (int)(centre.X - sourceRect.Width / 2);
            rect.Y = (int)(centre.Y - sourceRect.Height / 2);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }
        /// <summary>
        /// Same rule and columns as reallocateStoneBrick, on row 2 of the brick sheet, with its own
        /// particle number.
        /// </summary>
        private void reallocateRedBrick(int i, int j, int k, int l)
        {
            resourceRef = reference;
            texture = brick;
            frameWidth = brickFrameWidth;
            frameHeight = brickFrameHeight;

            health = 1;

            particleRef = 6;
            noise = GameSoundEffects.stone;

            int W = Game1.gameWorld.getBlockReference(i, j, k, l - 1, 2);
            int E = Game1.gameWorld.getBlockReference(i, j, k, l + 1, 2);

            flip = SpriteEffects.None;
            if (W == reference)
            {
                if (E == reference)
                    sourceRect = new Rectangle(frameWidth * (Game1.random.Next(3, 10)), frameHeight * 2, frameWidth, frameHeight);
                else
                    sourceRect = new Rectangle(frameWidth * 2, frameHeight * 2, frameWidth, frameHeight);
            }
            else
            {
                if (E == reference) sourceRect = new Rectangle(frameWidth * 1, frameHeight * 2, frameWidth, frameHeight);
                else sourceRect = new Rectangle(frameWidth * 0, frameHeight * 2, frameWidth, frameHeight);
            }

            rect.X = (int)(centre.X - sourceRect.Width / 2);
            rect.Y = (int)(centre.Y - sourceRect.Height / 2);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }
        /// <summary>
        /// Same rule and columns as reallocateStoneBrick, on row 3, the last of the four brick
        /// rows.
        /// </summary>
        private void reallocateFutureBrick(int i, int j, int k, int l)
        {
            resourceRef = reference;
            texture = brick;
            frameWidth = brickFrameWidth;
            frameHeight = brickFrameHeight;

            health = 1;

            particleRef = 7;
            noise = GameSoundEffects.stone;

            int W = Game1.gameWorld.getBlockReference(i, j, k, l - 1, 2);
            int E = Game1.gameWorld.getBlockReference(i, j, k, l + 1, 2);

            flip = SpriteEffects.None;
            if (W == reference)
            {
                if (E == reference)
                    sourceRect = new Rectangle(frameWidth * (Game1.random.Next(3, 10)), frameHeight * 3, frameWidth, frameHeight);
                else
                    sourceRect = new Rectangle(frameWidth * 2, frameHeight * 3, frameWidth, frameHeight);
            }
            else
            {
                if (E == reference) sourceRect = new Rectangle(frameWidth * 1, frameHeight * 3, frameWidth, frameHeight);
                else sourceRect = new Rectangle(frameWidth * 0, frameHeight * 3, frameWidth, frameHeight);
            }

            rect.X = (int)(centre.X - sourceRect.Width / 2);
            rect.Y = (int)(centre.Y - sourceRect.Height / 2);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }
        /// <summary>
        /// Serves 520 to 527. The row is reference - 518, so 520 uses row 2 and 527 uses row 9, the
        /// last of the ten glass rows. Rows 0 and 1 belong to reallocateSet1Glass and
        /// reallocateSet2Glass.
        /// </summary>
        private void reallocateGlass(int i, int j, int k, int l)
        {
            resourceRef = reference;
            texture = glass;
            frameWidth = glassFrameWidth;
            frameHeight = glassFrameHeight;

            health = 1;

            particleRef = 9;
            noise = GameSoundEffects.glass;

            flip = SpriteEffects.None;


            // Here a neighbour counts when its reference is above 512, so these glass cells
            // connect to any higher-numbered background type, not only to their own. The
            // directions are the same as in the earth method: n is k-1, s k+1, e l-1 and w l+1.
            bool n = (Game1.gameWorld.getBlockReference(i, j, k - 1, l, 2) > 512);
            bool s = (Game1.gameWorld.getBlockReference(i, j, k + 1, l, 2) > 512);
            bool e = (Game1.gameWorld.getBlockReference(i, j, k, l - 1, 2) > 512);
            bool w = (Game1.gameWorld.getBlockReference(i, j, k, l + 1, 2) > 512);


            // The neighbour combinations map to columns 0 to 15, with full connection taking
            // column 15 instead of a random one. Example: reference 522 with only s and e set
            // gives column 7 of row 4.
            sourceRect = new Rectangle(0, frameHeight * (reference - 518), frameWidth, frameHeight);
            if (!n && !s && !e && !w) { }//0
            else if (n && !s && !e && !w) sourceRect.X = frameWidth;
            else if (!n && s && !e && !w) sourceRect.X = frameWidth * 2;
            else if (!n && !s && e && !w) sourceRect.X = frameWidth * 3;
            else if (!n && !s && !e && w) sourceRect.X = frameWidth * 4;
            else if (n && !s && e && !w) sourceRect.X = frameWidth * 5;
            else if (n && !s && !e && w) sourceRect.X = frameWidth * 6;
            else if (!n && s && e && !w) sourceRect.X = frameWidth * 7;
            else if (!n && s && !e && w) sourceRect.X = frameWidth * 8;
            else if (n && s && !e && !w) sourceRect.X = frameWidth * 9;
            else if (!n && !s && e && w) sourceRect.X = frameWidth * 10;
            else if (!n && s && e && w) sourceRect.X = frameWidth * 11;
            else if (n && !s && e && w) sourceRect.X = frameWidth * 12;
            else if (n && s && !e && w) sourceRect.X = frameWidth * 13;
            else if (n && s && e && !w) sourceRect.X = frameWidth * 14;
            else if (n && s && e && w) sourceRect.X = frameWidth * 15;


            rect.X = (int)(centre.X - sourceRect.Width / 2);
            rect.Y = (int)(centre.Y - sourceRect.Height / 2);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }
        /// <summary>
        /// Uses row 0 of the glass sheet. Vertical neighbours count only when they hold this same
        /// reference, while any non-zero reference at l-1 or l+1 counts sideways.
        /// </summary>
        private void reallocateSet1Glass(int i, int j, int k, int l)
        {
            resourceRef = reference;
            texture = glass;
            frameWidth = glassFrameWidth;
            frameHeight = glassFrameHeight;

            health = 1;

            particleRef = 4;
            noise = GameSoundEffects.tree;

            flip = SpriteEffects.None;


            bool n = (Game1.gameWorld.getBlockReference(i, j, k - 1, l, 2) == reference);
            bool s = (Game1.gameWorld.getBlockReference(i, j, k + 1, l, 2) == reference);
            // Sideways tests use != 0, so a neighbour of any other type still joins on the e and w
            // sides.
            bool e = (Game1.gameWorld.getBlockReference(i, j, k, l - 1, 2) != 0);
            bool w = (Game1.gameWorld.getBlockReference(i, j, k, l + 1, 2) != 0);


            sourceRect = new Rectangle(0, 0, frameWidth, frameHeight);
            if (!n && !s && !e && !w) { }//0
            else if (n && !s && !e && !w) sourceRect.X = frameWidth;
            else if (!n && s && !e && !w) sourceRect.X = frameWidth * 2;
            else if (!n && !s && e && !w) sourceRect.X = frameWidth * 3;
            else if (!n && !s && !e && w) sourceRect.X = frameWidth * 4;
            else if (n && !s && e && !w) sourceRect.X = frameWidth * 5;
            else if (n && !s && !e && w) sourceRect.X = frameWidth * 6;
            else if (!n && s && e && !w) sourceRect.X = frameWidth * 7;
            else if (!n && s && !e && w) sourceRect.X = frameWidth * 8;
            else if (n && s && !e && !w) sourceRect.X = frameWidth * 9;
            else if (!n && !s && e && w) sourceRect.X = frameWidth * 10;
            else if (!n && s && e && w) sourceRect.X = frameWidth * 11;
            else if (n && !s && e && w) sourceRect.X = frameWidth * 12;
            else if (n && s && !e && w) sourceRect.X = frameWidth * 13;
            else if (n && s && e && !w) sourceRect.X = frameWidth * 14;
            else if (n && s && e && w) sourceRect.X = frameWidth * 15;


            rect.X = (int)(centre.X - sourceRect.Width / 2);
            rect.Y = (int)(centre.Y - sourceRect.Height / 2);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }
        /// <summary>
        /// Same neighbour rule and column table as reallocateSet1Glass, on row 1 of the glass
        /// sheet, with its own particle and sound.
        /// </summary>
        private void reallocateSet2Glass(int i, int j, int k, int l)
        {
            resourceRef = reference;
            texture = glass;
            frameWidth = glassFrameWidth;
            frameHeight = glassFrameHeight;

            health = 1;

            particleRef = 8;
            noise = GameSoundEffects.metal;

            flip = SpriteEffects.None;


            bool n = (Game1.gameWorld.getBlockReference(i, j, k - 1, l, 2) == reference);
            bool s = (Game1.gameWorld.getBlockReference(i, j, k + 1, l, 2) == reference);
            bool e = (Game1.gameWorld.getBlockReference(i, j, k, l - 1, 2) != 0);
            bool w = (Game1.gameWorld.getBlockReference(i, j, k, l + 1, 2) != 0);


            // Starting Y is one frame down, and only X changes in the table below, so the result
            // always stays on row 1.
            sourceRect = new Rectangle(0, frameHeight, frameWidth, frameHeight);
            if (!n && !s && !e && !w) { }//0

            else if (n && !s && !e && !w) sourceRect.X = frameWidth;
            else if (!n && s && !e && !w) sourceRect.X = frameWidth * 2;
            else if (!n && !s && e && !w) sourceRect.X = frameWidth * 3;
            else if (!n && !s && !e && w) sourceRect.X = frameWidth * 4;

            else if (n && !s && e && !w) sourceRect.X = frameWidth * 5;
            else if (n && !s && !e && w) sourceRect.X = frameWidth * 6;
            else if (!n && s && e && !w) sourceRect.X = frameWidth * 7;
            else if (!n && s && !e && w) sourceRect.X = frameWidth * 8;
            else if (n && s && !e && !w) sourceRect.X = frameWidth * 9;

            else if (!n && !s && e && w) sourceRect.X = frameWidth * 10;
            else if (!n && s && e && w) sourceRect.X = frameWidth * 11;
            else if (n && !s && e && w) sourceRect.X = frameWidth * 12;
            else if (n && s && !e && w) sourceRect.X = frameWidth * 13;
            else if (n && s && e && !w) sourceRect.X = frameWidth * 14;

            else if (n && s && e && w) sourceRect.X = frameWidth * 15;


            rect.X = (int)(centre.X - sourceRect.Width / 2);
            rect.Y = (int)(centre.Y - sourceRect.Height / 2);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }
        /// <summary>
        /// Uses row 0 of the roof sheet. It follows the rule of the set glass methods: exact-match
        /// tests at k-1 and k+1, any non-zero reference at l-1 and l+1, and the 16 combinations
        /// mapped to columns 0 to 15.
        /// </summary>
        private void reallocateSet1Roof(int i, int j, int k, int l)
        {
            resourceRef = reference;
            texture = roof;
            frameWidth = roofFrameWidth;
            frameHeight = roofFrameHeight;

            health = 1;

            particleRef = 11;
            noise = GameSoundEffects.plants;

            flip = SpriteEffects.None;


            bool n = (Game1.gameWorld.getBlockReference(i, j, k - 1, l, 2) == reference);
            bool s = (Game1.gameWorld.getBlockReference(i, j, k + 1, l, 2) == reference);
            bool e = (Game1.gameWorld.getBlockReference(i, j, k, l - 1, 2) != 0);
            bool w = (Game1.gameWorld.getBlockReference(i, j, k, l + 1, 2) != 0);


            sourceRect = new Rectangle(0, 0, frameWidth, frameHeight);
            if (!n && !s && !e && !w) { }//0
            else if (n && !s && !e && !w) sourceRect.X = frameWidth;
            else if (!n && s && !e && !w) sourceRect.X = frameWidth * 2;
            else if (!n && !s && e && !w) sourceRect.X = frameWidth * 3;
            else if (!n && !s && !e && w) sourceRect.X = frameWidth * 4;
            else if (n && !s && e && !w) sourceRect.X = frameWidth * 5;
            else if (n && !s && !e && w) sourceRect.X = frameWidth * 6;
            else if (!n && s && e && !w) sourceRect.X = frameWidth * 7;
            else if (!n && s && !e && w) sourceRect.X = frameWidth * 8;
            else if (n && s && !e && !w) sourceRect.X = frameWidth * 9;
            else if (!n && !s && e && w) sourceRect.X = frameWidth * 10;
            else if (!n && s && e && w) sourceRect.X = frameWidth * 11;
            else if (n && !s && e && w) sourceRect.X = frameWidth * 12;
            else if (n && s && !e && w) sourceRect.X = frameWidth * 13;
            else if (n && s && e && !w) sourceRect.X = frameWidth * 14;
            else if (n && s && e && w) sourceRect.X = frameWidth * 15;


            rect.X = (int)(centre.X - sourceRect.Width / 2);
            rect.Y = (int)(centre.Y - sourceRect.Height / 2);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }
        /// <summary>
        /// Same rule and columns as reallocateSet1Roof, on row 1 of the roof sheet.
        /// </summary>
        private void reallocateSet2Roof(int i, int j, int k, int l)
        {
            resourceRef = reference;
            texture = roof;
            frameWidth = roofFrameWidth;
            frameHeight = roofFrameHeight;

            health = 1;

            particleRef = 12;
            noise = GameSoundEffects.metal;

            flip = SpriteEffects.None;


            bool n = (Game1.gameWorld.getBlockReference(i, j, k - 1, l, 2) == reference);
            bool s = (Game1.gameWorld.getBlockReference(i, j, k + 1, l, 2) == reference);
            bool e = (Game1.gameWorld.getBlockReference(i, j, k, l - 1, 2) != 0);
            bool w = (Game1.gameWorld.getBlockReference(i, j, k, l + 1, 2) != 0);


            sourceRect = new Rectangle(0, frameHeight, frameWidth, frameHeight);
            if (!n && !s && !e && !w) { }//0

            else if (n && !s && !e && !w) sourceRect.X = frameWidth;
            else if (!n && s && !e && !w) sourceRect.X = frameWidth * 2;
            else if (!n && !s && e && !w) sourceRect.X = frameWidth * 3;
            else if (!n && !s && !e && w) sourceRect.X = frameWidth * 4;

            else if (n && !s && e && !w) sourceRect.X = frameWidth * 5;
            else if (n && !s && !e && w) sourceRect.X = frameWidth * 6;
            else if (!n && s && e && !w) sourceRect.X = frameWidth * 7;
            else if (!n && s && !e && w) sourceRect.X = frameWidth * 8;
            else if (n && s && !e && !w) sourceRect.X = frameWidth * 9;

            else if (!n && !s && e && w) sourceRect.X = frameWidth * 10;
            else if (!n && s && e && w) sourceRect.X = frameWidth * 11;
            else if (n && !s && e && w) sourceRect.X = frameWidth * 12;
            else if (n && s && !e && w) sourceRect.X = frameWidth * 13;
            else if (n && s && e && !w) sourceRect.X = frameWidth * 14;

            else if (n && s && e && w) sourceRect.X = frameWidth * 15;


            rect.X = (int)(centre.X - sourceRect.Width / 2);
            rect.Y = (int)(centre.Y - sourceRect.Height / 2);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }
        /// <summary>
        /// Same rule and columns as reallocateSet1Roof, on row 2 of the roof sheet.
        /// </summary>
        private void reallocateSet3Roof(int i, int j, int k, int l)
        {
            resourceRef = reference;
            texture = roof;
            frameWidth = roofFrameWidth;
            frameHeight = roofFrameHeight;

            health = 1;

            particleRef = 13;
            noise = GameSoundEffects.stone;

            flip = SpriteEffects.None;


            bool n = (Game1.gameWorld.getBlockReference(i, j, k - 1, l, 2) == reference);
            bool s = (Game1.gameWorld.getBlockReference(i, j, k + 1, l, 2) == reference);
            bool e = (Game1.gameWorld.getBlockReference(i, j, k, l - 1, 2) != 0);
            bool w = (Game1.gameWorld.getBlockReference(i, j, k, l + 1, 2) != 0);


            sourceRect = new Rectangle(0, frameHeight * 2, frameWidth, frameHeight);
            if (!n && !s && !e && !w) { }//0

            else if (n && !s && !e && !w) sourceRect.X = frameWidth;
            else if (!n && s && !e && !w) sourceRect.X = frameWidth * 2;
            else if (!n && !s && e && !w) sourceRect.X = frameWidth * 3;
            else if (!n && !s && !e && w) sourceRect.X = frameWidth * 4;

            else if (n && !s && e && !w) sourceRect.X = frameWidth * 5;
            else if (n && !s && !e && w) sourceRect.X = frameWidth * 6;
            else if (!n && s && e && !w) sourceRect.X = frameWidth * 7;
            else if (!n && s && !e && w) sourceRect.X = frameWidth * 8;
            else if (n && s && !e && !w) sourceRect.X = frameWidth * 9;

            else if (!n && !s && e && w) sourceRect.X = frameWidth * 10;
            else if (!n && s && e && w) sourceRect.X = frameWidth * 11;
            else if (n && !s && e && w) sourceRect.X = frameWidth * 12;
            else if (n && s && !e && w) sourceRect.X = frameWidth * 13;
            else if (n && s && e && !w) sourceRect.X = frameWidth * 14;

            else if (n && s && e && w) sourceRect.X = frameWidth * 15;


            rect.X = (int)(centre.X - sourceRect.Width / 2);
            rect.Y = (int)(centre.Y - sourceRect.Height / 2);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }
        /// <summary>
        /// Same rule and columns as reallocateSet1Roof, on row 3, the last of the four roof rows.
        /// </summary>
        private void reallocateSet4Roof(int i, int j, int k, int l)
        {
            resourceRef = reference;
            texture = roof;
            frameWidth = roofFrameWidth;
            frameHeight = roofFrameHeight;

            health = 1;

            particleRef = 7;
            noise = GameSoundEffects.stone;

            flip = SpriteEffects.None;


            bool n = (Game1.gameWorld.getBlockReference(i, j, k - 1, l, 2) == reference);
            bool s = (Game1.gameWorld.getBlockReference(i, j, k + 1, l, 2) == reference);
            bool e = (Game1.gameWorld.getBlockReference(i, j, k, l - 1, 2) != 0);
            bool w = (Game1.gameWorld.getBlockReference(i, j, k, l + 1, 2) != 0);


            sourceRect = new Rectangle(0, frameHeight * 3, frameWidth, frameHeight);
            if (!n && !s && !e && !w) { }//0

            else if (n && !s && !e && !w) sourceRect.X = frameWidth;
            else if (!n && s && !e && !w) sourceRect.X = frameWidth * 2;
            else if (!n && !s && e && !w) sourceRect.X = frameWidth * 3;
            else if (!n && !s && !e && w) sourceRect.X = frameWidth * 4;

            else if (n && !s && e && !w) sourceRect.X = frameWidth * 5;
            else if (n && !s && !e && w) sourceRect.X = frameWidth * 6;
            else if (!n && s && e && !w) sourceRect.X = frameWidth * 7;
            else if (!n && s && !e && w) sourceRect.X = frameWidth * 8;
            else if (n && s && !e && !w) sourceRect.X = frameWidth * 9;

            else if (!n && !s && e && w) sourceRect.X = frameWidth * 10;
            else if (!n && s && e && w) sourceRect.X = frameWidth * 11;
            else if (n && !s && e && w) sourceRect.X = frameWidth * 12;
            else if (n && s && !e && w) sourceRect.X = frameWidth * 13;
            else if (n && s && e && !w) sourceRect.X = frameWidth * 14;

            else if (n && s && e && w) sourceRect.X = frameWidth * 15;


            rect.X = (int)(centre.X - sourceRect.Width / 2);
            rect.Y = (int)(centre.Y - sourceRect.Height / 2);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }
        /// <summary>
        /// Reads no neighbours, so the frame depends on reference alone. 532 to 541 map to columns
        /// 0 to 9 of row 0, and 542 to 551 to columns 0 to 9 of row 1. Example: 545 gives column 3
        /// of row 1.
        /// </summary>
        private void reallocateWallPaper()
        {
            resourceRef = reference;
            texture = wallPaper;
            frameWidth = wallPaperFrameWidth; frameHeight = wallPaperFrameHeight;

            health = 1;

            particleRef = 7;
            noise = GameSoundEffects.earth;

            flip = SpriteEffects.None;

            // The dispatch only sends 532 to 551 here, so one of these two branches always sets
            // sourceRect.
            if (reference >= 532 && reference <= 541)
                sourceRect = new Rectangle(frameWidth * (reference - 532), 0, frameWidth, frameHeight);
            else if (reference >= 542 && reference <= 551)
                sourceRect = new Rectangle(frameWidth * (reference - 542), frameHeight, frameWidth, frameHeight);

            rect.X = (int)(centre.X - sourceRect.Width / 2);
            rect.Y = (int)(centre.Y - sourceRect.Height / 2);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }
        /// <summary>
        /// Tests all four neighbours for an exact match, but 552 uses only e and w and 553 only n
        /// and s. Both draw from row 2 of the wallpaper sheet.
        /// </summary>
        private void reallocateSkirting(int i, int j, int k, int l)
        {
            resourceRef = reference;
            texture = wallPaper;
            frameWidth = wallPaperFrameWidth; frameHeight = wallPaperFrameHeight;

            health = 1;

            particleRef = 4;
            noise = GameSoundEffects.tree;

            flip = SpriteEffects.None;

            bool n = (Game1.gameWorld.getBlockReference(i, j, k - 1, l, 2) == reference);
            bool s = (Game1.gameWorld.getBlockReference(i, j, k + 1, l, 2) == reference);
            bool e = (Game1.gameWorld.getBlockReference(i, j, k, l - 1, 2) == reference);
            bool w = (Game1.gameWorld.getBlockReference(i, j, k, l + 1, 2) == reference);

            // For 552, the e and w pair selects columns 0 to 3: neither gives 0, w alone 1, e
            // alone 2, both 3. For 553, the n and s pair selects columns 4 to 7: neither gives 4,
            // n alone 5, s alone 6, both 7. References 554 to 560 match no case and keep the
            // sourceRect from the block's previous allocation.
            switch (reference)
            {
                case 552:
                    if (e)
                        if (w)
                            sourceRect = new Rectangle(frameWidth * 3, frameHeight * 2, frameWidth, frameHeight);
                        else
                            sourceRect = new Rectangle(frameWidth * 2, frameHeight * 2, frameWidth, frameHeight);
                    else
                        if (w)
                            sourceRect = new Rectangle(frameWidth * 1, frameHeight * 2, frameWidth, frameHeight);
                        else
                            sourceRect = new Rectangle(frameWidth * 0, frameHeight * 2, frameWidth, frameHeight);
                    break;

                case 553:
                    if (n)
                        if (s)
                            sourceRect = new Rectangle(frameWidth * 7, frameHeight * 2, frameWidth, frameHeight);
                        else
                            sourceRect = new Rectangle(frameWidth * 5, frameHeight * 2, frameWidth, frameHeight);
                    else
                        if (s)
                            sourceRect = new Rectangle(frameWidth * 6, frameHeight * 2, frameWidth, frameHeight);
                        else
                            sourceRect = new Rectangle(frameWidth * 4, frameHeight * 2, frameWidth, frameHeight);
                    break;
            }


            // rect is recomputed from whatever sourceRect holds after the switch.
            rect.X = (int)(centre.X - sourceRect.Width / 2);
            rect.Y = (int)(centre.Y - sourceRect.Height / 2);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }
    }
}
