/*
 * Represents one pooled sprite particle cut from a 10x10 grid of cells in a shared sheet.
 * reallocateParticle reuses an instance by choosing a cell and behaviour from a reference number,
 * placing it centred on a start point and marking it active. update then moves it along its
 * direction, optionally pulls it down and fades it, and draw renders it rotated about its centre.
 * The owner decides when a particle is finished by reading life and the colour's alpha and
 * clearing active. loadContent must run before particles are constructed, as the constructor sizes
 * its source rectangle from the static frame size.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;

namespace _2D_World_Creator_Online
{
    public class Particle
    {

        //Graphical Content
        protected static Texture2D texture;
        /// <summary>
        /// Centre of one cell, used both as the rotation pivot and to turn the stored top-left
        /// position back into the centre when drawing.
        /// </summary>
        protected static Vector2 origin;
        protected static int frameWidth;
        protected static int frameHeight;
        
       



        
        /// <summary>
        /// Column and row of the sheet cell; sourceRect is derived from them on each reallocation.
        /// </summary>
        protected int frameWidthIndex;
        protected int frameHeightIndex;



        protected Rectangle sourceRect;

        //Physics manager
        protected Vector2 direction;
        /// <summary>
        /// Multiplies direction each update; direction is not normalised here, so its length also
        /// affects speed.
        /// </summary>
        protected float velocity;
        public Vector2 position;
      
        //Visbility
        public Color color = Color.White;
        protected bool fade = true;
        

        //Lighting
       public bool illuminated = false;
       public byte lightStrength = 0;

        //Rotation
        protected float rotation = 0;

        //Life span
        public float life =3000;
        /// <summary>
        /// When set, update adds 0.25 to direction.Y on every call, bending the path downward.
        /// </summary>
        protected bool gravityImpact = false;

        public bool active = false;

        #region LoadContent
        /// <summary>
        /// The sheet is a 10x10 grid, so each cell is a tenth of its width and height.
        /// </summary>
        public static void loadContent(ContentManager Content)
        {
            texture = Content.Load<Texture2D>("particles");
            frameWidth = texture.Width / 10;
            frameHeight = texture.Height / 10;
            origin.X = frameWidth/2;
            origin.Y = frameHeight/2;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Sizes the source rectangle to one cell, so loadContent has to have run first.
        /// </summary>
        public Particle()
        {
            sourceRect = new Rectangle(0, 0, frameWidth, frameHeight);
        }

        #endregion

        #region reallocateParticle
        /// <summary>
        /// References 1-10 take row 0, columns 0-9, and 11-17 take row 1, columns 0-6. All of these
        /// live 1000 ms with gravity and fading, except 16 (2000 ms, no gravity, no fade) and 17
        /// (no gravity, illuminated). Any other reference keeps the cell, life and flags left from
        /// the particle's previous use; only colour, motion and position are reset.
        /// </summary>
        public void reallocateParticle(int particleReference, Vector2 Direction, float Velocity, Vector2 InitialPosition)
        {

            
            direction = Direction;
            velocity = Velocity;
            color = Color.White;
            switch (particleReference)
            {
                case 1:
                frameWidthIndex =0;
                frameHeightIndex =0;
                color = Color.White;
                life = 1000;
                    gravityImpact = true;
                    illuminated = false;
                fade = true;
                    break;
                case 2:
                frameWidthIndex =1;
                frameHeightIndex = 0;
                color = Color.White;
                life = 1000;
                    gravityImpact = true;
                    illuminated = false;
                fade = true;
                    break;
                case 3:
                frameWidthIndex = 2;
                frameHeightIndex =0;
                color = Color.White;
                life = 1000;
                    gravityImpact = true;
                    illuminated = false;
                fade = true;
                    break;
                case 4:
                frameWidthIndex = 3;
                frameHeightIndex =0;
                color = Color.White;
                life = 1000;
                    gravityImpact = true;
                    illuminated = false;
                fade = true;
                    break;
                case 5:
                frameWidthIndex = 4;
                frameHeightIndex = 0;
                color = Color.White;
                life = 1000;
                    gravityImpact = true;
                    illuminated = false;
                fade = true;
                    break;
                case 6:
                frameWidthIndex = 5;
                frameHeightIndex = 0;
                color = Color.White;
                life = 1000;
                    gravityImpact = true;
                    illuminated = false;
                fade = true;
                    break;
                case 7:
                frameWidthIndex = 6;
                frameHeightIndex = 0;
                color = Color.White;
                life = 1000;
                    gravityImpact = true;
                    illuminated = false;
                fade = true;
                    break;
                case 8:
                frameWidthIndex = 7;
                frameHeightIndex = 0;
                color = Color.White;
                life = 1000;
                    gravityImpact = true;
                    illuminated = false;
                fade = true;
                    break;
                case 9:
                frameWidthIndex = 8;
                frameHeightIndex = 0;
                color = Color.White;
                life = 1000;
                    gravityImpact = true;
                    illuminated = false;
                fade = true;
                    break;
                case 10:
                frameWidthIndex =9;
                frameHeightIndex =0;
                color = Color.White;
                life = 1000;
                    gravityImpact = true;
                    illuminated = false;
                fade = true;
                    break;
                case 11:
                frameWidthIndex =  0;
                frameHeightIndex =1;
                color = Color.White;
                life = 1000;
                    gravityImpact = true;
                    illuminated = false;
                fade = true;
                    break;
                case 12:
                frameWidthIndex = 1;
                frameHeightIndex = 1;
                color = Color.White;
                life =1000;
                    gravityImpact = true;
                    illuminated = false;
                fade = true;
                    break;
                case 13:
                frameWidthIndex = 2;
                frameHeightIndex = 1;
                color = Color.White;
                life = 1000;
                    gravityImpact = true;
                    illuminated = false;
                fade = true;
                    break;
                case 14:
                frameWidthIndex = 3;
                frameHeightIndex = 1;
                color = Color.White;
                life = 1000;
                    gravityImpact = true;
                    illuminated = false;
                fade = true;
                    break;
                case 15:
                frameWidthIndex =4 ;
                frameHeightIndex = 1;
                color = Color.White;
                life = 1000;
                    gravityImpact = true;
                    illuminated = false;
                fade = true;
                    break;
                case 16:
                frameWidthIndex = 5;
                frameHeightIndex = 1;
                color = Color.White;
                life = 2000;
                    gravityImpact = false;
                    illuminated = false;
                fade = false;
                    break;
                case 17:
                frameWidthIndex = 6;
                frameHeightIndex = 1;
                color = Color.White;
                life = 1000;
                    gravityImpact = false;
                    illuminated = true;
                fade = true;
                lightStrength =0;
                    break;

            }
                        // Reference 13, for instance, gives column 2, row 1, so the source starts
                        // at (2 * frameWidth, frameHeight).
                        sourceRect.X= frameWidth*frameWidthIndex;
                        sourceRect.Y= frameHeight*frameHeightIndex;

                        // Stored as the top-left of the cell, so draw, which adds origin back,
                        // centres the sprite on InitialPosition.
                        position.X = InitialPosition.X - (frameWidth / 2);
                        position.Y = InitialPosition.Y - (frameHeight / 2);

                        active = true;

        }

      

        //Setting custom color
        public void reallocateParticle(Color particleColor, int particleReference, Vector2 Direction, float Velocity, Vector2 InitialPosition)
        {


            // Custom-colour variant: only reference 17 selects a cell and behaviour. Any other
            // reference uses cell (0, 0) but keeps life, gravity, fade and lighting from the
            // previous use.
            direction = Direction;
            velocity = Velocity;
            color = particleColor;
            frameHeightIndex = 0;
            frameWidthIndex = 0;
            switch (particleReference)
            {
                
                case 17:
                frameWidthIndex = 6;
                frameHeightIndex = 1;
                life = 1000;
                gravityImpact = false;
                illuminated = true;
                fade = true;
                lightStrength = 0;
                break;

            }
            sourceRect = new Rectangle(frameWidth * frameWidthIndex, frameHeight * frameHeightIndex, frameWidth, frameHeight);

            position.X = InitialPosition.X - (frameWidth / 2);
            position.Y = InitialPosition.Y - (frameHeight / 2);

            active = true;

        }


        #endregion
       
        #region Update and Draw

        /// <summary>
        /// Moves by direction * velocity per 16 ms step, then ages the particle and applies gravity
        /// and fading. The millisecond count is divided as integers, so a 33 ms frame counts as two
        /// steps.
        /// </summary>
        public void update(GameTime gameTime, World world)
        {


            position.X += direction.X*velocity * (gameTime.ElapsedGameTime.Milliseconds/16);
            position.Y += direction.Y*velocity * (gameTime.ElapsedGameTime.Milliseconds/16);
            // Turns the sprite to face its travel direction, with straight up as zero rotation and
            // right as pi/2.
            rotation = (float)Math.Atan2(direction.X, -direction.Y);

            life -= gameTime.ElapsedGameTime.Milliseconds;
            if (gravityImpact)
            {
                direction.Y +=0.25f;
            }
            // Fading takes 5 off alpha and off each colour channel still at 5 or more, per update,
            // while alpha is at least 5. Starting from white (255), alpha reaches 0 after 51
            // updates, and ParticleList then deactivates the particle.
            if (fade)
            { 
                
                if (color.A >=5)
                {
                    color.A -= 5;
                    if (color.R >= 5)
                    {
                        color.R -= 5;
                    }
                    if (color.G >= 5)
                    {
                        color.G -= 5;
                    }
                    if (color.B >= 5)
                    {
                        color.B -= 5;
                    }
                }
            }
        }

        /// <summary>
        /// Drawing at position + origin with origin as pivot puts the cell's centre at the
        /// particle's centre and rotates it there.
        /// </summary>
        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, position +origin, sourceRect, color, rotation, origin, 1, SpriteEffects.None, 0);
        }
        #endregion
    }
}
