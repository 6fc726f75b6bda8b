/*
 * Drifts eight cloud sprites horizontally across the standard viewport. CloudControl advances the
 * active clouds by elapsed time and respawns any that have left the screen at the edge they enter
 * from. The texture, random source and drift direction are static, so all clouds share one image
 * and one direction. The Cloud(Texture2D) constructor must run before any update, reallocate or
 * draw reads the texture width.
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

namespace _2D_World_Creator_Online
{
    public class Cloud
    {
        private static Texture2D texture;
        private static Random random = new Random();
        public Vector2 position;
        private float height;
        /// <summary>
        /// Shared by every cloud and set only in the texture-taking constructor, so one coin flip
        /// fixes the drift direction for the whole set.
        /// </summary>
        private static bool left;
        private float velocity;
        public bool active;

        public Cloud()
        {
            initialise();
        }

        public Cloud(Texture2D CloudStrip)
        {
            texture = CloudStrip;


            left = random.Next(0, 2) != 0;
            initialise();
        }

        public void initialise()
        {
            // Next's upper bound is exclusive, so this is 10 to 24 over 2500, that is 0.004 to
            // 0.0096 pixels per millisecond; at 16 ms a frame a cloud moves about 0.06 to 0.15
            // pixels.
            velocity = (random.Next(10, 25) / 2500.0f);
            active = true;
            position.X = random.Next(0, 1280);
            height = random.Next(0, 400);
        }

        public void reallocate()
        {
            velocity = (random.Next(10, 25) / 2500.0f);
            active = true;
            // Respawns just off the edge opposite the drift, at 1280 for leftward clouds and at
            // minus the texture width for rightward ones, so the cloud slides in rather than
            // appearing on screen.
            position.X = left ? 1280 : -texture.Width;
            height = random.Next(0, 400);
        }

        public void update(GameTime gameTime)
        {
            position.X += left ? -(velocity * gameTime.ElapsedGameTime.Milliseconds) : (velocity * gameTime.ElapsedGameTime.Milliseconds);

            // A cloud goes inactive only once the whole sprite is past the far edge; CloudControl
            // then respawns it on its next update.
            if (left)
            {
                if (position.X + texture.Width < Game1.standardSizeViewport.Bounds.X)
                {
                    active = false;
                }
            }
            else
            {
                if (position.X > Game1.standardSizeViewport.Bounds.Right)
                {
                    active = false;
                }
            }
        }

        public void draw(SpriteBatch spriteBatch, Color color, float cloudY)
        {
            // Recomputed on every draw so the cloud follows the caller's scroll offset; the cloud
            // sits 100 pixels plus its random 0 to 399 height below cloudY.
            position.Y = cloudY + height + 100;
            spriteBatch.Draw(texture, position, color);
        }
    }

    public class CloudControl
    {
        private Cloud[] clouds = new Cloud[8];

        //initialise our array of clouds
        public CloudControl(Texture2D CloudStrip)
        {
            // Only the first cloud receives the texture, which sets the shared static texture and
            // direction used by all eight.
            clouds[0] = new Cloud(CloudStrip);
            for (int i = 1; i < clouds.Count(); i++)
            {
                clouds[i] = new Cloud();
            }
        }

        public void update(GameTime gametime)
        {
            //if the clouds become non active reallocate them
            for (int i = 0; i < clouds.Count(); i++)
            {
                if (clouds[i].active)
                {
                    clouds[i].update(gametime);
                }
                else
                {
                    clouds[i].reallocate();
                }
            }
        }

        //This has been included to create the effect of randomly placed
        //clouds at random intervals
        public void draw(SpriteBatch spriteBatch, Color color, float cloudY)
        {
            for (int i = 0; i < clouds.Count(); i++)
            {
                if (clouds[i].active)
                {
                    clouds[i].draw(spriteBatch, color, cloudY);
                }
            }
        }
    }
}
