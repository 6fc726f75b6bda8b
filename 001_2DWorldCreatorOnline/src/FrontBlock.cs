/*
 * Holds one front-layer tile of the world grid and works out how to draw it from its numeric
 * reference. reallocate turns the reference at grid position (i, j, k, l) into a texture, a frame
 * of a sprite sheet, a flip and an on-screen rectangle around the cell centre. It also sets a
 * collision type and the particle kind and sound used when the tile is hit. Most block families
 * read neighbouring references through Game1.gameWorld to choose a frame that joins up with them.
 * loadTextures must run before any reallocate, because it fills the static sheets and frame sizes
 * that reallocate reads. draw, drawShadow and drawGuide all reuse the same texture, frame and flip
 * with different rectangles and tints, and damage uses the health set by the last reallocate.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace _2D_World_Creator_Online
{
    public class FrontBlock
    {
        /// <summary>
        /// Collision category chosen from the reference by setType.
        /// </summary>
        public enum BlockType { none, solid, platform, liquid };

        /// <summary>
        /// Sheets and single-frame sizes shared by every block; all are filled by loadTextures.
        /// </summary>
        private static Texture2D water;
        private static int waterFrameWidth, waterFrameHeight;

        private static Texture2D earth;
        private static int earthFrameWidth, earthFrameHeight;

        private static Texture2D brick;
        private static int brickFrameWidth, brickFrameHeight;

        private static Texture2D roof;
        private static int roofFrameWidth, roofFrameHeight;

        private static Texture2D glass;
        private static int glassFrameWidth, glassFrameHeight;

        private static Texture2D platform;
        private static int platformFrameWidth, platformFrameHeight;

        private static Texture2D slope;
        private static int slopeFrameWidth, slopeFrameHeight;

        /// <summary>
        /// Translucent grey tint used by drawGuide.
        /// </summary>
        private static Color guideColor = new Color(125, 125, 125, 125);
        /// <summary>
        /// Height in pixels of the strip drawn under a block by drawShadow.
        /// </summary>
        private static int shadowDepth = 10;

        /// <summary>
        /// The block's id in the world's front layer; 0 is empty, and the range it falls in chooses
        /// the family in reallocate.
        /// </summary>
        public int reference;
        public BlockType type;
        private Texture2D texture;
        /// <summary>
        /// rect is the destination in world pixels; sourceRect is the frame cut from texture.
        /// </summary>
        private Rectangle rect, sourceRect;

        private SpriteEffects flip;

        private int frameWidth, frameHeight;

        /// <summary>
        /// Hits left before damage reports the block as destroyed; every family sets it to 1.
        /// </summary>
        private int health;
        /// <summary>
        /// Particle kind passed to Game1.particleList when the block is damaged.
        /// </summary>
        private int particleRef;

        /// <summary>
        /// Sound played on each damaging hit, taken from GameSoundEffects by the family.
        /// </summary>
        private SoundEffectInstance noise;

        /// <summary>
        /// Pixel centre of the tile's cell; setRect and the water layout place rect from it.
        /// </summary>
        private Vector2 centre;



        /// <summary>
        /// Leaves every field at its default, so reference is 0 and type is none until reallocate
        /// is called.
        /// </summary>
        public FrontBlock()
        {
        }



        /// <summary>
        /// Each sheet is a grid of equal frames, so its size divided by the number of columns and
        /// rows gives one frame; for example earth is 20 frames wide and 2 high, one row each for
        /// references 11 and 12.
        /// </summary>
        public static void loadTextures(ContentManager Content)
        {
            water = Content.Load<Texture2D>("Blocks/water");
            waterFrameWidth = water.Width / 1;
            waterFrameHeight = water.Height / 1;

            earth = Content.Load<Texture2D>("Blocks/frontEarth");
            earthFrameWidth = earth.Width / 20;
            earthFrameHeight = earth.Height / 2;

            brick = Content.Load<Texture2D>("Blocks/frontBrick");
            brickFrameWidth = brick.Width / 10;
            brickFrameHeight = brick.Height / 4;

            roof = Content.Load<Texture2D>("Blocks/roofFront");
            roofFrameWidth = roof.Width / 16;
            roofFrameHeight = roof.Height / 4;

            glass = Content.Load<Texture2D>("Blocks/windowsFront");
            glassFrameWidth = glass.Width / 16;
            glassFrameHeight = glass.Height / 10;

            platform = Content.Load<Texture2D>("Blocks/platforms");
            platformFrameWidth = platform.Width / 4;
            platformFrameHeight = platform.Height / 17;

            slope = Content.Load<Texture2D>("Blocks/slopes");
            slopeFrameWidth = slope.Width / 12;
            slopeFrameHeight = slope.Height / 1;
        }



        /// <summary>
        /// Draws with no screen test, unlike drawShadow and drawGuide, at layer depth 0.
        /// </summary>
        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, rect, sourceRect, Color.White, 0, Vector2.Zero, flip, 0);
        }
        /// <summary>
        /// The block's full frame is scaled into a strip shadowDepth pixels tall just below rect,
        /// tinted with Game1.shadowColorA, and drawn only if that strip touches screen.
        /// </summary>
        public void drawShadow(SpriteBatch spriteBatch, Rectangle screen) //shadow across the top of the block below
        {
            Rectangle shadowRect = new Rectangle(rect.X, rect.Bottom, rect.Width, shadowDepth);
            if (shadowRect.Intersects(screen))
            {
                spriteBatch.Draw(texture, shadowRect, sourceRect, Game1.shadowColorA, 0, Vector2.Zero, flip, 0);
            }
        }
        /// <summary>
        /// Draws the block tinted with guideColor, only when rect touches screen.
        /// </summary>
        public void drawGuide(SpriteBatch spriteBatch, Rectangle screen)
        {
            if (rect.Intersects(screen))
            {
                spriteBatch.Draw(texture, rect, sourceRect, guideColor, 0, Vector2.Zero, flip, 0);
            }
        }



        /// <summary>
        /// Reads the reference stored at this position in layer 0 of the world, then rebuilds the
        /// block from it.
        /// </summary>
        public void reallocate(int i, int j, int k, int l)
        {
            reallocate(Game1.gameWorld.getBlockReference(i, j, k, l, 0), i, j, k, l);
        }
        /// <summary>
        /// Cells are 40 pixels and a screen is 800 by 400, so i and j pick the screen and k and l
        /// the row and column; for i=1, j=2, k=3, l=4 the centre is X = 1600 + 40 * 4.5 = 1780 and
        /// Y = 400 + 40 * 3.5 = 540.
        /// </summary>
        public void reallocate(int newRef, int i, int j, int k, int l)
        {
            reference = newRef;
            centre.X = 800 * j + 40 * (l + 0.5f);
            centre.Y = 400 * i + 40 * (k + 0.5f);


            // Ranges are tested in order. Anything outside every range, including 0 and gaps such
            // as 21 to 79, becomes empty. Slopes 150 to 161 and 200 to 211 share frames 0 to 11,
            // and the second set is mirrored. References 212 to 214 reuse the platform sheet at
            // rows 14 to 16 through reference - 198.
            if (reference >= 1 && reference <= 10) reallocateWater();
            else if (reference == 11 || reference == 12) reallocateEarth(i, j, k, l);
            else if (reference >= 13 && reference <= 16) reallocateBrick(i, j, k, l);
            else if (reference >= 17 && reference <= 20) reallocateRoof(i, j, k, l);
            else if (reference >= 80 && reference <= 89) reallocateGlass(i, j, k, l);
            else if (reference >= 100 && reference <= 113) reallocatePlatform(i, j, k, l, reference - 100);
            else if (reference >= 150 && reference <= 161) reallocateSlope(reference - 150, SpriteEffects.None);
            else if (reference >= 200 && reference <= 211) reallocateSlope(reference - 200, SpriteEffects.FlipHorizontally);
            else if (reference >= 212 && reference <= 214) reallocatePlatform(i, j, k, l, reference - 198);

            else reallocateEmpty();
        }
        /// <summary>
        /// Only a non-empty block hit for more than zero reacts. It plays its sound and sends five
        /// particles from the centre of rect, with random X speed -5 to 5 and Y speed -3 to -1
        /// (Random.Next excludes its upper bound). It then subtracts damage from health and returns
        /// true once health is zero or less.
        /// </summary>
        public bool damage(int damage)
        {
            if (reference > 0)
            {
                if (damage > 0)
                {
                    noise.Play();

                    for (int c = 0; c < 5; c++)
                        Game1.particleList.addParticle(particleRef,
                            new Vector2(Game1.random.Next(-5, 6), Game1.random.Next(-3, 0)),
                            0.5f, new Vector2(rect.Center.X, rect.Center.Y));

                    health -= damage;
                    if (health <= 0) return true;
                }
            }

            return false;
        }



        private void setType() //as World.getFrontBlockCollisionType
        {
            // Thresholds follow the reallocate families: 1 to 10 liquid, 11 to 99 solid, 100 to
            // 149 platform, 150 to 211 solid, 212 and above none.
            if (reference == 0) type = BlockType.none;
            else if (reference < 11) type = BlockType.liquid;
            else if (reference < 100) type = BlockType.solid;
            else if (reference < 150) type = BlockType.platform;
            else if (reference < 212) type = BlockType.solid;
            else type = BlockType.none;
        }
        /// <summary>
        /// Centres the frame on centre; the halves use integer division, so an odd width puts its
        /// extra pixel on the right.
        /// </summary>
        private void setRect()
        {
            rect.X = (int)(centre.X - sourceRect.Width / 2);
            rect.Y = (int)(centre.Y - sourceRect.Height / 2);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }
        private int neighbourFrame(bool n, bool s, bool e, bool w) //frame of the 16 neighbour combinations
        {
            // The returned number is used as a column index, so the cases must match the column
            // order of the earth, roof and glass sheets; for example n and e alone give 5.
            if (!n && !s && !e && !w) return 0;
            else if (n && !s && !e && !w) return 1;
            else if (!n && s && !e && !w) return 2;
            else if (!n && !s && e && !w) return 3;
            else if (!n && !s && !e && w) return 4;
            else if (n && !s && e && !w) return 5;
            else if (n && !s && !e && w) return 6;
            else if (!n && s && e && !w) return 7;
            else if (!n && s && !e && w) return 8;
            else if (n && s && !e && !w) return 9;
            else if (!n && !s && e && w) return 10;
            else if (!n && s && e && w) return 11;
            else if (n && !s && e && w) return 12;
            else if (n && s && !e && w) return 13;
            else if (n && s && e && !w) return 14;
            // Only the case with all four neighbours is left.
            return 15;
        }



        /// <summary>
        /// Only reference and type are reset; texture, rectangles, health and sound keep their
        /// previous values.
        /// </summary>
        private void reallocateEmpty()
        {
            reference = 0;
            setType();
        }
        private void reallocateWater() //1 to 10 tenths of a block, filled from the bottom
        {
            setType();
            texture = water;
            frameWidth = waterFrameWidth;
            frameHeight = waterFrameHeight;

            health = 1;

            particleRef = 3;
            noise = GameSoundEffects.liquid;

            flip = SpriteEffects.None;

            // The single-frame sheet is cut from its top to reference tenths of its height; for
            // example, reference 4 with a 40-pixel frame gives height 40 * 4 / 10 = 16.
            sourceRect = new Rectangle(0, 0, frameWidth, frameHeight * reference / 10);

            rect.X = (int)(centre.X - sourceRect.Width / 2);
            // Puts the bottom of rect at the bottom of the cell, so a partial block of water sits
            // on the floor: top = centre.Y + 20 - 16 in that example.
            rect.Y = (int)(centre.Y + frameHeight / 2 - sourceRect.Height);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }
        private void reallocateEarth(int i, int j, int k, int l) //earth and grass join each other
        {
            setType();
            texture = earth;
            frameWidth = earthFrameWidth;
            frameHeight = earthFrameHeight;

            health = 1;

            // Reference 11 and 12 use different particle kinds but the same sound.
            if (reference == 11)
            {
                particleRef = 1;
            }
            else
            {
                particleRef = 2;
            }
            noise = GameSoundEffects.earth;

            flip = SpriteEffects.None;


            // A neighbour counts as joined if it is earth or grass, so either kind joins the
            // other.
            int N = Game1.gameWorld.getBlockReference(i, j, k - 1, l, 0);
            int S = Game1.gameWorld.getBlockReference(i, j, k + 1, l, 0);
            int E = Game1.gameWorld.getBlockReference(i, j, k, l - 1, 0);
            int W = Game1.gameWorld.getBlockReference(i, j, k, l + 1, 0);
            bool n = (N == 11 || N == 12);
            bool s = (S == 11 || S == 12);
            bool e = (E == 11 || E == 12);
            bool w = (W == 11 || W == 12);


            // The column comes from the neighbour pattern and the row is reference - 11: row 0 for
            // 11, row 1 for 12.
            sourceRect = new Rectangle(frameWidth * neighbourFrame(n, s, e, w), frameHeight * (reference - 11), frameWidth, frameHeight);
            if (n && s && e && w && reference == 11) //surrounded earth: random variants
            {
                // Picks column 15 to 19 and one of three flips at random; column 15 is also the
                // plain all-neighbours frame.
                int f = Game1.random.Next(0, 3);
                if (f == 0) flip = SpriteEffects.None;
                else if (f == 1) flip = SpriteEffects.FlipHorizontally;
                else flip = SpriteEffects.FlipVertically;

                sourceRect.X = frameWidth * Game1.random.Next(15, 20);
            }

            setRect();
        }
        private void reallocateBrick(int i, int j, int k, int l) //rows: wood, stone, red, future brick
        {
            setType();
            texture = brick;
            frameWidth = brickFrameWidth;
            frameHeight = brickFrameHeight;

            health = 1;

            // Reference 13 uses particle kind 4 with the tree sound; 14 to 16 give particle kinds
            // 5 to 7 through reference - 9.
            if (reference == 13)
            {
                particleRef = 4;
                noise = GameSoundEffects.tree;
            }
            else
            {
                particleRef = reference - 9;
                noise = GameSoundEffects.stone;
            }

            // Only the same reference at l-1 (W) and l+1 (E) joins. Column 0 means no match, 1
            // means E only, 2 means W only, and a match on both sides picks a random column from 3
            // to 9. The row is reference - 13.
            int W = Game1.gameWorld.getBlockReference(i, j, k, l - 1, 0);
            int E = Game1.gameWorld.getBlockReference(i, j, k, l + 1, 0);

            flip = SpriteEffects.None;
            if (W == reference)
            {
                if (E == reference)
                    sourceRect = new Rectangle(frameWidth * (Game1.random.Next(3, 10)), frameHeight * (reference - 13), frameWidth, frameHeight);
                else
                    sourceRect = new Rectangle(frameWidth * 2, frameHeight * (reference - 13), frameWidth, frameHeight);
            }
            else
            {
                if (E == reference) sourceRect = new Rectangle(frameWidth * 1, frameHeight * (reference - 13), frameWidth, frameHeight);
                else sourceRect = new Rectangle(frameWidth * 0, frameHeight * (reference - 13), frameWidth, frameHeight);
            }

            setRect();
        }
        private void reallocateRoof(int i, int j, int k, int l) //rows: set 1 to set 4 roof
        {
            setType();
            texture = roof;
            frameWidth = roofFrameWidth;
            frameHeight = roofFrameHeight;

            health = 1;

            // reallocate calls this only for 17 to 20, so every reachable value has a case.
            switch (reference)
            {
                case 17:
                    particleRef = 11;
                    noise = GameSoundEffects.plants;
                    break;
                case 18:
                    particleRef = 12;
                    noise = GameSoundEffects.metal;
                    break;
                case 19:
                    particleRef = 13;
                    noise = GameSoundEffects.stone;
                    break;
                case 20:
                    particleRef = 7;
                    noise = GameSoundEffects.stone;
                    break;
            }

            flip = SpriteEffects.None;


            // Vertical joins need the same reference above or below; sideways joins accept any
            // non-empty neighbour.
            bool n = (Game1.gameWorld.getBlockReference(i, j, k - 1, l, 0) == reference);
            bool s = (Game1.gameWorld.getBlockReference(i, j, k + 1, l, 0) == reference);
            bool e = (Game1.gameWorld.getBlockReference(i, j, k, l - 1, 0) != 0);
            bool w = (Game1.gameWorld.getBlockReference(i, j, k, l + 1, 0) != 0);


            sourceRect = new Rectangle(frameWidth * neighbourFrame(n, s, e, w), frameHeight * (reference - 17), frameWidth, frameHeight);

            setRect();
        }
        private void reallocateGlass(int i, int j, int k, int l) //rows: the ten window panes 80 to 89
        {
            setType();
            texture = glass;
            frameWidth = glassFrameWidth;
            frameHeight = glassFrameHeight;

            health = 1;

            // Reference 80 uses particle 4 with the tree sound, 81 metal, and 82 to 89 glass.
            if (reference == 80)
            {
                particleRef = 4;
                noise = GameSoundEffects.tree;
            }
            else if (reference == 81)
            {
                particleRef = 8;
                noise = GameSoundEffects.metal;
            }
            else
            {
                particleRef = 9;
                noise = GameSoundEffects.glass;
            }

            flip = SpriteEffects.None;


            // Vertical joins need the same pane; sideways joins accept any reference above 10,
            // which leaves out empty cells and water.
            bool n = (Game1.gameWorld.getBlockReference(i, j, k - 1, l, 0) == reference);
            bool s = (Game1.gameWorld.getBlockReference(i, j, k + 1, l, 0) == reference);
            bool e = (Game1.gameWorld.getBlockReference(i, j, k, l - 1, 0) > 10);
            bool w = (Game1.gameWorld.getBlockReference(i, j, k, l + 1, 0) > 10);


            sourceRect = new Rectangle(frameWidth * neighbourFrame(n, s, e, w), frameHeight * (reference - 80), frameWidth, frameHeight);

            setRect();
        }
        private void reallocatePlatform(int i, int j, int k, int l, int row) //rows 0-13: platforms, shelves, stairs 100-113; rows 14-16: banisters 212-214
        {
            setType();
            texture = platform;
            frameWidth = platformFrameWidth;
            frameHeight = platformFrameHeight;

            health = 1;

            particleRef = 4;
            noise = GameSoundEffects.tree;

            flip = SpriteEffects.None;

            // Only the same reference directly left or right counts.
            bool w = (Game1.gameWorld.getBlockReference(i, j, k, l - 1, 0) == reference);
            bool e = (Game1.gameWorld.getBlockReference(i, j, k, l + 1, 0) == reference);

            // Column 0 stays for a platform with no matching neighbour on either side.
            sourceRect = new Rectangle(0, frameHeight * row, frameWidth, frameHeight);
            if (!w && e) sourceRect.X = frameWidth; //left end
            else if (w && !e) sourceRect.X = frameWidth * 2; //right end
            else if (w && e) sourceRect.X = frameWidth * 3; //middle

            setRect();
        }
        private void reallocateSlope(int frame, SpriteEffects slopeFlip) //right slopes are the left slopes mirrored
        {
            setType();
            texture = slope;
            frameWidth = slopeFrameWidth;
            frameHeight = slopeFrameHeight;

            health = 1;

            particleRef = 5;
            noise = GameSoundEffects.stone;

            flip = slopeFlip;

            // The sheet has one row, so the frame number alone picks the column.
            sourceRect = new Rectangle(frameWidth * frame, 0, frameWidth, frameHeight);

            setRect();
        }
    }
}
