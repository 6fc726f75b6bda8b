/*
 * Keeps a fixed pool of 200 particles that are reused rather than created per effect. addParticle
 * hands a request to the first inactive slot. update advances active particles and retires them
 * when their life runs out or they have faded fully, and draw renders those inside a camera's
 * area.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;

namespace _2D_World_Creator_Online
{
    public class ParticleList
    {
        protected const int maxParticles = 200;
        protected Particle[] particles = new Particle[maxParticles];


        /// <summary>
        /// Fills every slot up front, so Particle.loadContent must already have run.
        /// </summary>
        public ParticleList()
        {
            for (int i = 0; i < maxParticles; i++)
            {
                particles[i] = new Particle();
            }
        }

        #region Add Particle(s)
        /// <summary>
        /// A reference of 0 or below is ignored. Scans from slot 0 for the first inactive particle;
        /// when all 200 are active the request is dropped.
        /// </summary>
        public void addParticle(int particleReference, Vector2 Direction, float Velocity, Vector2 InitialPosition)
        {
            if (particleReference > 0)
            {
                for (int i = 0; i < maxParticles; i++)
                {
                    if (!particles[i].active)
                    {
                        particles[i].reallocateParticle(particleReference, Direction, Velocity, InitialPosition);
                        break;
                    }
                }
            }
        }
        
        /// <summary>
        /// Same first-free-slot search with a custom colour; here no reference is rejected.
        /// </summary>
        public void addParticle(Color particleColor, int particleReference, Vector2 Direction, float Velocity, Vector2 InitialPosition)
        {
            
                for (int i = 0; i < maxParticles; i++)
                {
                    if (!particles[i].active)
                    {
                        particles[i].reallocateParticle(particleColor, particleReference, Direction, Velocity, InitialPosition);
                        break;
                    }
                }

        }
        #endregion
        #region Update and Draw
        public void update(GameTime gameTime, World world)
        {
            for (int i = 0; i < maxParticles; i++)
            {
                if (particles[i].active)
                {
                    particles[i].update(gameTime, world);
                    // A particle retires once its life reaches 0 or its alpha reaches 0, freeing
                    // its slot for the next addParticle.
                    if (particles[i].life <= 0 || particles[i].color.A <= 0)
                    {
                        particles[i].active = false;
                    }
                }
            
            }

        }
        


        public void draw(SpriteBatch spriteBatch, int cameraIndex)
        {
            for (int i = 0; i < maxParticles; i++)
            {
                if (particles[i].active)
                {
                    // Culls against the camera's area using the particle's stored top-left point,
                    // so a particle partly on screen with that corner outside is skipped.
                    if (Game1.cameraArray[cameraIndex].getCameraArea.Contains((int)particles[i].position.X, (int)particles[i].position.Y))
                        particles[i].draw(spriteBatch);
                }
            }
         
        }
        #endregion
        private enum WeatherState
        {
            clear,
            rain,
            snow,
        }

        private WeatherState state =WeatherState.clear;
        private float timer=0;
    }
}
