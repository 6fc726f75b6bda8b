/*
 * Follows one local player with a 2D view into the world, and sets up that player's viewport and
 * render target for one- to four-player split screen. The parameterless constructor and callers
 * use setViewportSize to fix the viewport rectangle, base scale, sprite scaling, render target and
 * clamp bounds. Each frame, update eases scale toward desiredScale, then moves the view toward the
 * player and rebuilds transform. setPosition snaps to the player instead, and addRumble jitters
 * the view. The static leftBottomTaken flag is shared by every Camera, so in the three-player
 * layout the order of setViewportSize calls decides who gets the bottom-left quarter.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

using Microsoft.Xna.Framework.Graphics;

namespace _2D_World_Creator_Online
{
    public class Camera
    {
        /// <summary>
        /// Scales and then translates by -centre*scale, so the world point at centre lands at the
        /// viewport's top-left corner; rebuilt whenever centre moves.
        /// </summary>
        public Matrix transform;
        /// <summary>
        /// Set only in setViewportSize; it maps drawing done at the standard viewport size onto
        /// this viewport.
        /// </summary>
        public Matrix spriteScale;
        public Viewport viewport;
        public RenderTarget2D renderTarget;
        public Vector2 getCentre
        {
            get { return centre; }
        }
        /// <summary>
        /// Top-left world point of the visible area: it is computed as the player's middle minus
        /// half the visible extent, not the view's middle.
        /// </summary>
        private Vector2 centre;
        /// <summary>
        /// Target recomputed each update; centre covers 5% of the remaining gap per call.
        /// </summary>
        private Vector2 centreGoal;        

        public Rectangle getCameraArea
        {
            get { return cameraArea; }
        }

        private Vector2 cameraDirection;
        private float distance;
        private float velocity;
        private float maxVelocity = 40;

        private Rectangle cameraArea = new Rectangle();
        
        public float parallaxYMod = 0;

        public float scale = 1;
        private float desiredScale = 1;

        /// <summary>
        /// Bounds for centre: minPos is the origin, and maxPos is the world extent minus the
        /// visible extent, so the view stays inside the world.
        /// </summary>
        private Vector2 minPos;
        private Vector2 maxPos;

        public static bool leftBottomTaken = false;

        public Camera()
        {
            viewport = new Viewport();
            setViewportSize(1, 1);
        }

        public Camera(Viewport view)
        {
            viewport = view;
            // Only the clamp is computed here; scale stays 1, and neither the render target nor
            // spriteScale is created.
            setCameraClamp();
        }

        public void setPosition(int player)
        {
            // Worked example: player x 1000, width 40, viewport 1280, scale 1 gives 1000 + 20 -
            // 640 = 380. The halvings of the player and viewport sizes are integer divisions.
            centre.X = (int)(Game1.localPlayers[player].position.X + Game1.localPlayers[player].boundingRect.Width / 2 - viewport.Width / 2 / scale);
            centre.Y = (int)(Game1.localPlayers[player].position.Y - Game1.localPlayers[player].boundingRect.Height / 2 - viewport.Height / 2 / scale);

            centre = Vector2.Clamp(centre, minPos, maxPos);

            cameraArea.X = (int)centre.X;
            cameraArea.Y = (int)centre.Y;

            transform = Matrix.CreateScale(new Vector3(scale, scale, 0)) *
                                                       Matrix.CreateTranslation(new Vector3(-centre.X * scale, -centre.Y * scale, 0));
        }

        public void update(int player)
        {
            // Scale is stepped first so the goal and clamp below use this frame's scale.
            updateScale();
            centreGoal.X = (int)(Game1.localPlayers[player].position.X + Game1.localPlayers[player].boundingRect.Width / 2 - viewport.Width / 2 / scale);
            centreGoal.Y = (int)(Game1.localPlayers[player].position.Y - Game1.localPlayers[player].boundingRect.Height / 2 - viewport.Height / 2 / scale);

            // Example: centre 0 and goal 100 gives 5 on this call, then 9.75 on the next call,
            // truncated to 9.
            centre = Vector2.Lerp(centre, centreGoal, 0.05f);

            centre.X = (int)centre.X;
            centre.Y = (int)centre.Y;

            // In viewports narrower than standard, coordinates are rounded down to even values, so
            // 37 becomes 36.
            if (viewport.Width < Game1.standardSizeViewport.Width)
            {
                centre.X = centre.X - centre.X % 2;
                centre.Y = centre.Y - centre.Y % 2;
            }

            centre = Vector2.Clamp(centre, minPos, maxPos);

            cameraArea.X = (int)centre.X;
            cameraArea.Y = (int)centre.Y;

            transform = Matrix.CreateScale(new Vector3(scale, scale, 0)) * 
                                                       Matrix.CreateTranslation(new Vector3(-centre.X * scale, -centre.Y * scale, 0));
        }

        public void addRumble()
        {
            // Random.Next excludes its upper bound, so each axis shifts by -5 to 5.
            centre.X = (int)centre.X + Game1.random.Next(-5, 6);
            centre.Y = (int)centre.Y + Game1.random.Next(-5, 6);

            centre = Vector2.Clamp(centre, minPos, maxPos);

            cameraArea.X = (int)centre.X;
            cameraArea.Y = (int)centre.Y;

            transform = Matrix.CreateScale(new Vector3(scale, scale, 0)) *
                                                       Matrix.CreateTranslation(new Vector3(-centre.X * scale, -centre.Y * scale, 0));
        }

        public void setCameraClamp()
        {
            minPos.X = 0;
            minPos.Y = 0;

            // Example: a 1280-wide viewport at scale 0.5 sees 2560 world units, so maxPos.X is the
            // world width minus 2560.
            maxPos.X = Game1.screensWide * 20 * 40 - viewport.Width / scale;
            maxPos.Y = Game1.screensHigh * 10 * 40 - viewport.Height / scale;
        }

        public void setViewportSize(int numberOfPlayers, int playerPosition)
        {
            // Reset on every call; only the three- and four-player quarter layouts lower it to
            // 0.5.
            scale = 1;
            bool halfScreen = false;

            switch (numberOfPlayers)
            {
                case 1:
                    viewport.Width = 1280;
                    viewport.Height = 720;
                    viewport.X = 0;
                    viewport.Y = 0;
                    break;
                case 2:
                    viewport.Width = 1280;
                    viewport.Height = 358;
                    viewport.X = 0;
                    // Second player's top edge is 1280 / 32 * 9 + 2 = 362, leaving a 4-pixel gap
                    // below the 358-high top half.
                    viewport.Y = playerPosition == 1 ? 0 : (1280 / 32) * 9 + 2;
                    halfScreen = true;
                    break;
                case 3:
                    if (playerPosition == 1)
                    {
                        viewport.Width = 1280;
                        viewport.Height = 358;
                        viewport.X = 0;
                        viewport.Y = 0;
                        halfScreen = true;

                    }
                    else
                    {
                        scale = 0.5f;
                        viewport.Width = 1280 / 2 - 2;
                        viewport.Height = 1280 / 32 * 9 - 2;

                        // The first player after player 1 to get here takes the left side; later
                        // ones go right. The flag is never cleared here.
                        if (leftBottomTaken)
                        {
                            viewport.X = 1280 / 2 + 2;
                        }
                        else
                        {
                            viewport.X = 0;
                            leftBottomTaken = true;
                        }

                        viewport.Y = 1280 / 32 * 9 + 2;
                    }
                    break;

                case 4:

                    scale = 0.5f;
                    viewport.Width = 1280 / 2 - 2;
                    viewport.Height = 1280 / 32 * 9 - 2;
                    // Quarters: positions 1 and 3 on the left, 2 and 4 on the right; positions 1
                    // and 2 on top.
                    viewport.X = playerPosition == 1 || playerPosition == 3 ? 0 : (1280 / 2 + 2);
                    viewport.Y = playerPosition < 3 ? 0 : 1280 / 32 * 9 + 2;
                    break;
            }

            // Matching desiredScale keeps updateScale from animating after a layout change.
            desiredScale = scale;
            float ratioX = (float)viewport.Width / (float)Game1.standardSizeViewport.Width;
            float ratioY = (float)viewport.Height / (float)Game1.standardSizeViewport.Height;

            if (halfScreen)
            {
                // Half-screen views keep the aspect ratio by scaling both axes by the height
                // ratio, then shift right by a quarter of the viewport width.
                spriteScale = Matrix.CreateScale(new Vector3(ratioY, ratioY, 0)) * Matrix.CreateTranslation(viewport.Width / 4, 0, 0);
            }
            else
            {
                spriteScale = Matrix.CreateScale(ratioX, ratioY, 1);
            }

            // Visible world size, for example 638 / 0.5 = 1276 units wide for a quarter view.
            cameraArea.Width = (int)(viewport.Width / scale);
            cameraArea.Height = (int)(viewport.Height / scale);

            parallaxYMod = viewport.Height == Game1.standardSizeViewport.Height ? 0.25f : 0.5f;

            // A new render target is created on every call.
            renderTarget = new RenderTarget2D(Game1.graphics.GraphicsDevice, viewport.Width, viewport.Height);
            setCameraClamp();
        }

        /// <summary>
        /// Moves scale 0.01 per call toward desiredScale and snaps once within 0.01. The clamp and
        /// area are refreshed only while scale is changing.
        /// </summary>
        private void updateScale()
        {
            if (scale != desiredScale)
            {
                scale += (desiredScale > scale) ? 0.01f : -0.01f;

                if (scale > desiredScale - 0.01f && scale < desiredScale + 0.01f)
                {
                    scale = desiredScale;
                }

                maxPos.X = Game1.screensWide * 20 * 40 - viewport.Width / scale;
                maxPos.Y = Game1.screensHigh * 10 * 40 - viewport.Height / scale;

                cameraArea.Width = (int)(viewport.Width / scale);
                cameraArea.Height = (int)(viewport.Height / scale);
            }
        }

        public void changeScaleGradual()
        {
            // Zooms out in 0.1 steps and wraps back to 1.0 once the target drops below 0.5.
            // updateScale then animates toward it.
            desiredScale -= 0.1f;

            if (desiredScale < 0.5f)
            {
                desiredScale = 1.0f;
            }

            maxPos.X = Game1.screensWide * 20 * 40 - viewport.Width / scale;
            maxPos.Y = Game1.screensHigh * 10 * 40 - viewport.Height / scale;

            cameraArea.Width = (int)(viewport.Width / scale);
            cameraArea.Height = (int)(viewport.Height / scale);
        }

        public void changeScaleInstant()
        {
            // Same cycle as changeScaleGradual, but applied at once, with desiredScale set to
            // match so no animation follows.
            scale -= 0.1f;

            if (scale < 0.5f)
            {
                scale = 1.0f;
            }
            desiredScale = scale;

            maxPos.X = Game1.screensWide * 20 * 40 - viewport.Width / scale;
            maxPos.Y = Game1.screensHigh * 10 * 40 - viewport.Height / scale;

            cameraArea.Width = (int)(viewport.Width / scale);
            cameraArea.Height = (int)(viewport.Height / scale);
        }
    }
}
