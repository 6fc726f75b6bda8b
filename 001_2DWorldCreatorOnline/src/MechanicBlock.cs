/*
 * Represents one mechanics block of the world: a red wire, one of four direction channels, or
 * empty, with the sprite, bounds, health and hit effects it needs. loadTextures fills the shared
 * static sprite strips and must run before any reallocate call, because the reallocate helpers
 * copy those textures and frame sizes. A block starts empty and gets its type from reallocate,
 * which works out its world-space centre and passes it to a helper for its type. That helper sets
 * the source frame and a rect centred on the centre point. draw and drawGuide render only when
 * rect overlaps the given screen rectangle, and damage reports when health is used up.
 */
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
    public class MechanicBlock
    {
        /// <summary>
        /// Sprite strips and frame sizes shared by every MechanicBlock; set once in loadTextures.
        /// </summary>
        static Texture2D redWire;
        static int redWireFrameWidth;
        static int redWireFrameHeight;

        static Texture2D pipe;
        static int pipeFrameWidth;
        static int pipeFrameHeight;

        static Texture2D channels;
        static int channelsFrameWidth;
        static int channelsFrameHeight;

        /// <summary>
        /// Block reference for this block: 769 or 770 for red wire, 771 to 774 for channels, and 0
        /// once reallocated as empty.
        /// </summary>
        public int reference;
        /// <summary>
        /// Reference of the resource this block yields: 769 for either wire reference, the block's
        /// own reference for a channel, and 0 otherwise.
        /// </summary>
        public int resourceRef;

        Texture2D texture;

        public Rectangle rect;
        Vector2 blockCentre;
        Rectangle sourceRect;
        SpriteEffects flip;

        int frameWidth;
        int frameHeight;

        /// <summary>
        /// Half-alpha gray tint that drawGuide uses to show a translucent preview.
        /// </summary>
        static Color guideColor = new Color(125, 125, 125, 125);

        int health;

        public int particleRef;
        public SoundEffectInstance noise;

        /// <summary>
        /// Leaves every field at its default. reallocate must run before the block is drawn or
        /// damaged, since texture and noise are only set there.
        /// </summary>
        public MechanicBlock()
        {

        }

        public static void loadTextures(ContentManager Content)
        {
            //Mechanics Blocks
            redWire = Content.Load<Texture2D>("Blocks/redWire");
            // The wire strip holds 16 frames in one row, matching the 16 connection cases chosen
            // in reallocateRedWire; the pipe strip is split into 11 frames and the channel strip
            // into 4.
            redWireFrameWidth = redWire.Width / 16;
            redWireFrameHeight = redWire.Height / 1;

            pipe = Content.Load<Texture2D>("Blocks/pipe");
            pipeFrameWidth = pipe.Width / 11;
            pipeFrameHeight = pipe.Height / 1;

            channels = Content.Load<Texture2D>("Blocks/directionChannels");
            channelsFrameWidth = channels.Width / 4;
            channelsFrameHeight = channels.Height / 1;
        }

        public void update()
        {

        }

        public void draw(SpriteBatch spriteBatch, Rectangle screen)
        {
            // Skips drawing when rect does not overlap the screen rectangle passed in.
            if (rect.Intersects(screen))
            {
                spriteBatch.Draw(texture, rect, sourceRect, Color.White, 0, Vector2.Zero, flip, 0);
            }
        }

        public void drawGuide(SpriteBatch spriteBatch, Rectangle screen)
        {
            if (rect.Intersects(screen))
            {
                spriteBatch.Draw(texture, rect, sourceRect, guideColor, 0, Vector2.Zero, flip, 0);
            }
        }

        /// <summary>
        /// Reads this block's reference from the world at the given indices, then sets the block up
        /// the same way as the overload that takes the reference directly.
        /// </summary>
        public void reallocate(int i, int j, int k, int l)
        {
            reference = Game1.gameWorld.getBlockReference(i, j, k, l, 3);

            // The centre adds 800 px per j and 400 px per i, plus 40 px per l and k with a
            // half-cell offset. For i = 1, j = 2, k = 3, l = 4 this gives X = 1600 + 180 = 1780
            // and Y = 400 + 140 = 540.
            blockCentre.X = (800 * j) + (40 * (l + 0.5f));
            blockCentre.Y = (400 * i) + (40 * (k + 0.5f));

            // Cleared before the branch so an empty block keeps resourceRef 0; the wire and
            // channel helpers set it again.
            resourceRef = 0;

            if (reference == 769 || reference == 770)
            {
                reallocateRedWire(i, j, k, l);
            }
            else if (reference >= 771 && reference <= 774)
            {
                reallocateChannel();
            }
            else
            {
                reallocateEmpty();
            }
        }

        public void reallocate(int reference, int i, int j, int k, int l)
        {
            this.reference = reference;

            blockCentre.X = (800 * j) + (40 * (l + 0.5f));
            blockCentre.Y = (400 * i) + (40 * (k + 0.5f));

            resourceRef = 0;

            if (reference == 769 || reference == 770)
            {
                reallocateRedWire(i, j, k, l);
            }
            else if (reference >= 771 && reference <= 774)
            {
                reallocateChannel();
            }
            else
            {
                reallocateEmpty();
            }
        }

        /// <summary>
        /// Applies damage and returns true only when this hit brings health to 0 or below. Empty
        /// blocks and non-positive damage leave the block untouched and return false.
        /// </summary>
        public bool damage(int damage)
        {
            if (reference > 0)
            {
                if (damage > 0)
                {
                    noise.Play();

                    // Wire blocks emit one particle per hit and all other blocks five. Each
                    // particle gets a random velocity with X in -5..5 and Y in -3..-1, since
                    // Random.Next excludes its upper bound.
                    if (reference >= 769 && reference <= 770)
                    {
                        Game1.particleList.addParticle(particleRef, new Vector2(Game1.random.Next(-5, 6), Game1.random.Next(-3, 0)), 0.5f, new Vector2(rect.Center.X, rect.Center.Y));
                    }
                    else
                    {
                        for(int i = 0; i < 5; i++)
                        {
                            Game1.particleList.addParticle(particleRef, new Vector2(Game1.random.Next(-5, 6), Game1.random.Next(-3, 0)), 0.5f, new Vector2(rect.Center.X, rect.Center.Y));
                        }
                    }

                    // Every non-empty type starts at health 1, so any positive damage destroys the
                    // block on the first hit.
                    health -= damage;

                    if (health <= 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        void reallocateEmpty()
        {
            reference = 0;
        }

        /// <summary>
        /// Picks the wire frame from which of the four neighbours are wires or channels (references
        /// 769 to 774), so wires also join up with channel blocks.
        /// </summary>
        void reallocateRedWire(int i, int j, int k, int l)
        {
            resourceRef = 769;

            texture = redWire;
            frameWidth = redWireFrameWidth;
            frameHeight = redWireFrameHeight;

            health = 1;

            particleRef = 14;
            noise = GameSoundEffects.earth;
            flip = SpriteEffects.None;

            int up = Game1.gameWorld.getBlockReference(i, j, k - 1, l, 3);
            int down = Game1.gameWorld.getBlockReference(i, j, k + 1, l, 3);
            int left = Game1.gameWorld.getBlockReference(i, j, k, l - 1, 3);
            int right = Game1.gameWorld.getBlockReference(i, j, k, l + 1, 3);
            bool connectUp = false;
            bool connectDown = false;
            bool connectLeft = false;
            bool connectRight = false;

            if (up >= 769 && up <= 774) { connectUp = true; }
            if (down >= 769 && down <= 774) { connectDown = true; }
            if (left >= 769 && left <= 774) { connectLeft = true; }
            if (right >= 769 && right <= 774) { connectRight = true; }

            // Frame 0, the unconnected wire, is the default when no neighbour connects.
            sourceRect = new Rectangle(0, 0, frameWidth, frameHeight);

            // Each of the 16 up/down/left/right combinations maps to its own frame. For example, a
            // wire with neighbours above and to the right, but not below or left, takes frame 6,
            // so sourceRect.X = 6 * frameWidth.
            if (!connectUp && !connectDown && !connectLeft && !connectRight)
            {
            }
            else if (connectUp && !connectDown && !connectLeft && !connectRight)
            {
                sourceRect.X = frameWidth;
            }
            else if (!connectUp && connectDown && !connectLeft && !connectRight)
            {
                sourceRect.X = frameWidth * 2;
            }
            else if (!connectUp && !connectDown && connectLeft && !connectRight)
            {
                sourceRect.X = frameWidth * 3;
            }
            else if (!connectUp && !connectDown && !connectLeft && connectRight)
            {
                sourceRect.X = frameWidth * 4;
            }
            else if (connectUp && !connectDown && connectLeft && !connectRight)
            {
                sourceRect.X = frameWidth * 5;
            }
            else if (connectUp && !connectDown && !connectLeft && connectRight)
            {
                sourceRect.X = frameWidth * 6;
            }
            else if (!connectUp && connectDown && connectLeft && !connectRight)
            {
                sourceRect.X = frameWidth * 7;
            }
            else if (!connectUp && connectDown && !connectLeft && connectRight)
            {
                sourceRect.X = frameWidth * 8;
            }
            else if (connectUp && connectDown && !connectLeft && !connectRight)
            {
                sourceRect.X = frameWidth * 9;
            }
            else if (!connectUp && !connectDown && connectLeft && connectRight)
            {
                sourceRect.X = frameWidth * 10;
            }
            else if (!connectUp && connectDown && connectLeft && connectRight)
            {
                sourceRect.X = frameWidth * 11;
            }
            else if (connectUp && !connectDown && connectLeft && connectRight)
            {
                sourceRect.X = frameWidth * 12;
            }
            else if (connectUp && connectDown && !connectLeft && connectRight)
            {
                sourceRect.X = frameWidth * 13;
            }
            else if (connectUp && connectDown && connectLeft && !connectRight)
            {
                sourceRect.X = frameWidth * 14;
            }
            else if (connectUp && connectDown && connectLeft && connectRight)
            {
                sourceRect.X = frameWidth * 15;
            }

            // The rect takes the frame's size and is centred on blockCentre; with a 40 px frame
            // and a centre X of 1780 it starts at 1780 - 20 = 1760.
            rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
            rect.Y = (int)(blockCentre.Y - sourceRect.Height / 2);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Channels use a fixed frame per reference, with 771 to 774 mapping to frames 0 to 3; the
        /// switch covers every reference that reallocate sends here.
        /// </summary>
        void reallocateChannel()
        {
            resourceRef = reference;

            texture = channels;
            frameWidth = channelsFrameWidth;
            frameHeight = channelsFrameHeight;

            health = 1;

            particleRef = 7;
            noise = GameSoundEffects.metal;
            flip = SpriteEffects.None;

            switch (reference)
            {
                case 771: //up
                    sourceRect = new Rectangle(0, 0, frameWidth, frameHeight);
                    break;

                case 772: //down
                    sourceRect = new Rectangle(frameWidth, 0, frameWidth, frameHeight);
                    break;

                case 773: //left
                    sourceRect = new Rectangle(frameWidth * 2, 0, frameWidth, frameHeight);
                    break;

                case 774: //right
                    sourceRect = new Rectangle(frameWidth * 3, 0, frameWidth, frameHeight);
                    break;
            }

            rect.X = (int)(blockCentre.X - sourceRect.Width / 2);
            rect.Y = (int)(blockCentre.Y - sourceRect.Height / 2);
            rect.Width = sourceRect.Width;
            rect.Height = sourceRect.Height;
        }
    }
}
