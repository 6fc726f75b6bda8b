using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace MyFirstLibrary {
    /// <summary>
    /// A 2D camera that follows a position within its bounds, and can zoom, rotate, wobble and rumble.
    /// </summary>
    public class Camera {
        /// <summary>
        /// Rebuilt only by the update, movingUpdate and addRumble methods, so a new zoom or
        /// rotation shows up after the next of those calls.
        /// </summary>
        private Matrix transform;
        /// <summary>
        /// Get the camera object's transform!
        /// </summary>
        public Matrix getTransform {
            get { return transform; }
        }
        public Viewport viewport;

        private Rectangle bounds;
        /// <summary>
        /// Sets the limitations of the screen!
        /// </summary>
        public Rectangle setBounds {
            get { return bounds; }
            set { bounds = value; }
        }
        /// <summary>
        /// Describes the centre of the "cameras eyes"
        /// This is useful for knowing where you're looking and whether or not what you're looking at exists within the camera
        /// </summary>
        public Vector2 centre;

        /// <summary>
        /// World-space area in view. The update methods set X and Y. Width and Height change only
        /// when getZoom is set, so until then they stay at the viewport size.
        /// </summary>
        public Rectangle cameraArea;

        private Random random = new Random();

        private bool floorLocked = false;

        private float zoom = 1;
        /// <summary>
        /// Sets the zoom to look closer or further out
        /// </summary>
        public float getZoom {
            get { return zoom; }
            set { 
                zoom = value;
                // The floor of 0.1 keeps 1/zoom at most 10.
                if(zoom < 0.1f)
                    zoom = 0.1f;   // Negative zoom will flip image
                
                // Visible world width plus a 20 px margin, capped at the bounds. Example: viewport
                // 1280 at zoom 2 gives 640 + 20 = 660. Bounds are read here, so set setBounds
                // before getZoom; with an empty bounds rectangle the width is capped to 0.
                cameraArea.Width = (int)(viewport.Width * (1/zoom)) + 20;
                if(cameraArea.Width > bounds.Width)
                    cameraArea.Width = bounds.Width;

                cameraArea.Height = (int)(viewport.Height * (1 / zoom)) + 20;
                if(cameraArea.Height > bounds.Height)
                    cameraArea.Height = bounds.Height; 
                
            }
        }

        private float rotation = 0;
        /// <summary>
        /// " I just want a camera that can spin around 360 Degrees!"
        /// Well here is an example:
        /// camera.getRotation = MathHelper.ToRadians(1);
        /// base.Update(gameTime);
        /// </summary>
        public float getRotation {
            get { return rotation; }
            set { rotation = value; }
        }
        /// <summary>
        /// minVelocity has no setter and stays 1.
        /// </summary>
        private float minVelocity = 1;
        private float maxVelocity = 100;
        private float acceleration = 25;

        private Vector2 direction;
        private float distance;
        private float velocity;
        /// <summary>
        /// Just want the camera to linearly slow down as it reaches its destination, or specifically want to be able to control that?
        /// Use this!
        /// (Requires you to create a minimum velocity, maximum velocity, and acceleration.
        /// </summary>
        public float setMaxVelocity {
            set { maxVelocity = value; }
        }
        public float setAcceleration {
            set { acceleration = value; }
        }

        //Wobbling Camera!
        private float rotationSpeed = 0.1f;
        private float maxRotation = 0.25f;
        private bool rotateLeft = false;
        /// <summary>
        /// Sets the maximum wobble rotation; the wobble speed is set to a fraction of it.
        /// </summary>
        public float setmaxRotation {
            set { 
                maxRotation = value;
                // Example: maxRotation 0.25 gives a step of 0.1 per wobble call.
                rotationSpeed = maxRotation/2.5f;
            }
        }
        /// <summary>
        /// Creates a Camera object! Use camera.update(object.position) to lock the screen onto an object that moves freely. If you want a camera that is restrained to one axis of the screen, use the below options.
        /// </summary>
        /// <param name="newViewport"></param>
        public Camera(Viewport newViewport) {
            viewport = newViewport;
            cameraArea = viewport.Bounds;
        }
        /// <summary>
        /// Creates a Camera object! Use camera.update(object.position) to lock the screen onto an object that moves freely. If you want a camera that is restrained to one axis of the screen, use the update(position, Camera.movement) instead.
        /// </summary>
        /// <param name="newViewport"></param>
        /// <param name="lockCameraToFloor">Lock the camera's y axis to the floor (always look down), useful for platformers that constantly lookdown relative to the position of the player</param>
        public Camera(Viewport newViewport, bool lockCameraToFloor) {
            viewport = newViewport;
            cameraArea = viewport.Bounds;
            floorLocked = lockCameraToFloor;
        }
        /// <summary>
        /// Updates the center of the camera!
        /// </summary>
        /// <param name="position"></param>
        public void update(Vector2 position) {
            centre.X = position.X;
            centre.Y = position.Y;
            // Clamp first so the area and transform use the clamped centre; clampCamera can also
            // change zoom.
            clampCamera();
            //sets camera's area in relation to what we're LOOKING at!
            cameraArea.X = (int)(centre.X - viewport.Width / 2 * (1 / zoom));
            // viewport.Height / 2 is integer division done before scaling. Example: height 600,
            // zoom 2, centre.Y 500 gives 500 - 150 = 350.
            cameraArea.Y = (int)(centre.Y - viewport.Height / 2 * (1 / zoom));

            // Order matters: move the centre to the origin, rotate and scale about it, then shift
            // to the middle of the viewport. Example: centre (500, 300) on an 800x600 viewport at
            // zoom 1 puts world point (500, 300) at screen (400, 300).
            transform = Matrix.CreateTranslation(new Vector3(-centre.X, -centre.Y, 0)) *
                Matrix.CreateRotationZ(rotation) * 
                Matrix.CreateScale(new Vector3(zoom, zoom, 0)) * 
                Matrix.CreateTranslation(new Vector3(viewport.Width / 2, viewport.Height / 2, 0));
        }
        /// <summary>
        /// Updates the center of the camera! Locks camera to position given, rounded to whole numbers.
        /// </summary>
        /// <param name="position"></param>
        public void updateIntLocked(Vector2 position) {
            // The casts truncate toward zero, so 3.7 becomes 3 and -3.7 becomes -3.
            centre.X = (int)position.X;
            centre.Y = (int)position.Y;
            clampCamera();
            // Unlike update, this half-viewport offset is not scaled by 1/zoom.
            cameraArea.X = (int)(centre.X - viewport.Width / 2);
            cameraArea.Y = (int)(centre.Y - viewport.Height / 2);

            transform = Matrix.CreateTranslation(new Vector3(-centre.X, -centre.Y, 0)) *
                Matrix.CreateRotationZ(rotation) *
                Matrix.CreateScale(new Vector3(zoom, zoom, 0)) *
                Matrix.CreateTranslation(new Vector3(viewport.Width / 2, viewport.Height / 2, 0));
        }
        /// <summary>
        /// Lerping the camera towards a fixed vector2 position
        /// I.E.
        /// movingUpdate(centreRoom);
        /// </summary>
        /// <param name="goal">Position the camera is tracking</param>
        public void movingUpdate(Vector2 goal) {
            //Slow down as it gets closer
            direction = goal - centre; //Vector between where we and where we going!
            distance = direction.Length();
            // Each call covers 1/acceleration of the remaining distance. Example: 500 away with
            // acceleration 25 moves 20. At 5000 away the step would be 200, which is clamped to
            // maxVelocity 100.
            velocity = distance / acceleration;
            //if we did get something that was really fast, clamp it down!
            velocity = MathHelper.Clamp(velocity, Math.Min(minVelocity, distance), maxVelocity);

            // Normalizing a zero vector gives NaN, which would spread into centre and the
            // transform.
            if (direction != Vector2.Zero) {
                direction.Normalize();
                //apply the move!
                centre.X += direction.X * velocity;
                centre.Y += direction.Y * velocity;
            }

            clampCamera();
            //sets camera's area in relation to what we're LOOKING at!
            cameraArea.X = (int)(centre.X - viewport.Width / 2 * (1 / zoom));
            cameraArea.Y = (int)(centre.Y - viewport.Height / 2 * (1 / zoom));

            transform = Matrix.CreateTranslation(new Vector3(-centre.X, -centre.Y, 0)) *
                Matrix.CreateRotationZ(rotation) *
                Matrix.CreateScale(new Vector3(zoom, zoom, 0)) *
                Matrix.CreateTranslation(new Vector3(viewport.Width / 2, viewport.Height / 2, 0));
        }
        //Camera that is to be used in a platformer, where movement in the Y isn't as "free flowing" as compared to the x axis.
        /// <summary>
        /// Lerping the camera towards a fixed vector2 position, where the y axis always moves by at least minimumYMovement.
        /// I.E.
        /// movingUpdate(player.position, 2);
        /// </summary>
        public void movingUpdate(Vector2 goal, float minimumYMovement) {
            direction = goal - centre; //Vector between where we and where we going!
            distance = direction.Length();
            velocity = distance / acceleration;
            //if we did get something that was really fast, clamp it down!
            velocity = MathHelper.Clamp(velocity, Math.Min(minVelocity, distance), maxVelocity);
            float y;
            if (direction != Vector2.Zero) {
                direction.Normalize();
                //apply the move!
                centre.X += direction.X * velocity;
                y = direction.Y * velocity;
                // A Y step smaller than minimumYMovement is raised to it, taking the sign of y, so
                // it can pass the goal's Y by up to that amount. When y is exactly 0 the step is
                // minimumYMovement as passed.
                if (Math.Abs(y) < Math.Abs(minimumYMovement)) {
                    if (y < 0) minimumYMovement = -minimumYMovement;
                    centre.Y += minimumYMovement;
                } else
                    centre.Y += y;
            }

            clampCamera();
            //sets camera's area in relation to what we're LOOKING at!
            cameraArea.X = (int)(centre.X - viewport.Width / 2 * (1 / zoom));
            cameraArea.Y = (int)(centre.Y - viewport.Height / 2 * (1 / zoom));

            transform = Matrix.CreateTranslation(new Vector3(-centre.X, -centre.Y, 0)) *
                Matrix.CreateRotationZ(rotation) *
                Matrix.CreateScale(new Vector3(zoom, zoom, 0)) *
                Matrix.CreateTranslation(new Vector3(viewport.Width / 2, viewport.Height / 2, 0));
        }
        public void movingUpdateXnormalUpdateY(Vector2 goal) {
            direction = goal - centre; //Vector between where we and where we going!
            distance = direction.Length();
            // There is no lower bound here, so X eases in with ever smaller steps. Velocity uses
            // the full 2D distance, but only the X part of the direction is applied.
            velocity = distance / acceleration;
            //if we did get something that was really fast, clamp it down!
            if(velocity > maxVelocity) velocity = maxVelocity;

            if (direction != Vector2.Zero) {
                direction.Normalize();
                //apply the move!
                centre.X += direction.X * velocity;
            }
            // Y snaps straight to the goal on every call.
            centre.Y = goal.Y;

            clampCamera();
            //sets camera's area in relation to what we're LOOKING at!
            cameraArea.X = (int)(centre.X - viewport.Width / 2 * (1 / zoom));
            cameraArea.Y = (int)(centre.Y - viewport.Height / 2 * (1 / zoom));

            transform = Matrix.CreateTranslation(new Vector3(-centre.X, -centre.Y, 0)) *
                Matrix.CreateRotationZ(rotation) *
                Matrix.CreateScale(new Vector3(zoom, zoom, 0)) *
                Matrix.CreateTranslation(new Vector3(viewport.Width / 2, viewport.Height / 2, 0));
        }

        /// <summary>
        /// Wobbles the camera!
        /// Just increment this in a loop until a timer, then stop calling this.
        /// </summary>
        public void wobble() {
            // Rotation steps by rotationSpeed and turns only after passing ±maxRotation, so it
            // overshoots by up to one step. Example: speed 0.1 and max 0.25 swing between about
            // -0.3 and 0.3. Rotation is left where it stops, so set getRotation back afterwards.
            if(rotateLeft) {
                rotation += rotationSpeed;
                if(rotation > maxRotation) {
                    rotateLeft = false;
                }
            }else {
                rotation -= rotationSpeed;
                if(rotation < -maxRotation) {
                    rotateLeft = true;
                }
            }
        }

        public void addRumble() {
            // Random.Next excludes its upper bound, so the offset is -5 to 5. The shake stays in
            // centre: movingUpdate continues from it, while update overwrites it.
            centre.X = (int)centre.X + random.Next(-5, 6);
            centre.Y = (int)centre.Y + random.Next(-5, 6);
            clampCamera();
            cameraArea.X = (int)(centre.X - viewport.Width / 2 * (1 / zoom));
            cameraArea.Y = (int)(centre.Y - viewport.Height / 2 * (1 / zoom));
            transform = Matrix.CreateTranslation(new Vector3(-centre.X, -centre.Y, 0)) *
                Matrix.CreateRotationZ(rotation) *
                Matrix.CreateScale(new Vector3(zoom, zoom, 0)) *
                Matrix.CreateTranslation(new Vector3(viewport.Width / 2, viewport.Height / 2, 0));
        }
        /// <summary>
        /// Clamps the camera down to your boundaries! Usually done for you
        /// </summary>
        private void clampCamera() {
            // When the bounds are narrower than the view, zoom is raised so they exactly fill the
            // viewport width. Example: bounds width 640 and viewport 1280 give zoom 2. A zero
            // width or height divides by zero here, so set non-empty bounds before any update.
            if(bounds.Width*zoom < viewport.Width) {
                getZoom = (float)viewport.Width/ bounds.Width;
                centre.X = bounds.Width / 2;
            }
            // Half the visible width is viewport.Width / 2 / zoom. Example: 1280 at zoom 2 is 320,
            // so with bounds.Right 2000, centre.X is at most 1680.
            if(centre.X + viewport.Width / 2 /zoom > bounds.Right) {
                centre.X = bounds.Right - viewport.Width/ 2 / zoom;
            }else if(centre.X - viewport.Width / 2/zoom < bounds.X) {
                centre.X = bounds.X + viewport.Width /2 / zoom;
            }

            if(floorLocked) {
                // Pins the bottom of the view to bounds.Height, which equals bounds.Bottom only
                // when bounds.Y is 0. The Y checks below can still move it.
                if(centre.Y + viewport.Height / 2 / zoom != bounds.Bottom) {
                    centre.Y = bounds.Height - viewport.Height / 2/zoom;
                }
            }

            // This runs after the X clamp, so if it raises zoom, X was clamped with the earlier
            // zoom.
            if(bounds.Height*zoom < viewport.Height) {
                getZoom = (float)viewport.Height/ bounds.Height;
                centre.Y = bounds.Height / 2;
            }
            if(centre.Y + viewport.Height / 2 / zoom > bounds.Bottom) {
                centre.Y = bounds.Bottom - viewport.Height/ 2 / zoom;
            }else if(centre.Y - viewport.Height / 2/zoom < bounds.Y) {
                centre.Y = bounds.Y + viewport.Height / 2/zoom;
            }
        }
    }
}
