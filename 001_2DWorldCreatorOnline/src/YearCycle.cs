/*
 * Runs a game clock and draws the sky that follows it: background colour, stars, sun or moon, and
 * clouds. updateYearCycle advances time at 1000 ms of real time per game minute, then steps the
 * stars, clouds, sun and moon positions and the moon phase. drawWeather renders them back to front
 * using a vertical scroll offset. Hour changes re-derive the time-of-day phase and restart the
 * music, day changes flag plant growth, and a four-day counter drives the moon phases. Minute
 * ticks recompute the ambient grandColor and the sky colour, which ramp during the one-hour dawn
 * and dusk.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace _2D_World_Creator_Online
{
    public class YearCycle
    {
        //Time Related Variables
        protected const float timePerGameMinute = 1000f;
        protected int timeMin = 0; 
        protected int timeHour = 8; public int getTimeMin { get { return timeMin; } set { timeMin = value; } } public int getTimeHour { get { return timeHour; } set { timeHour = value; } }
        /// <summary>
        /// Real milliseconds left in the current game minute; timeControl refills it to the full
        /// 1000 on each tick.
        /// </summary>
        protected float timeCounter = timePerGameMinute;
        protected int dayCount = 0; public int getdayCount { get { return dayCount; } set { dayCount = value; } }
        protected string mins, hours;
        public Color grandColor = new Color(255, 255, 255);
        /// <summary>
        /// Changed only by setTimeOfDay, which runs on each hour change and in reset; until one of
        /// those runs it keeps this initial value.
        /// </summary>
        public TimeOfDay timeOfDay = TimeOfDay.dawn;

        #region Sun&MoonVariables
        //Sun & Moon Variables
        protected Texture2D sun;
        public float timePassed;
        protected Texture2D moonTexture;
        protected Rectangle moonSourceRect;
        public int currentFrame = 0;
        protected int moonFrameWidth;
        protected Vector2 sunVect, moonVect;
        protected float sunHeight, moonHeight;
        /// <summary>
        /// Pixels per real millisecond of game time, chosen so that eight game hours carry a body
        /// across the full viewport width.
        /// </summary>
        protected float sunMoonMovementFactor;
        private Texture2D sunRing;
        private Vector2 sunRingVect;
        private Vector2 sunRingOrigin;
        /// <summary>
        /// Pulses between about 1.1 and 1.325 in steps of 0.005; it starts at zero, so the first
        /// pass grows up from below that band.
        /// </summary>
        private float sunRingScale;
        private float sunRingRotation;
        private bool sunRingExpand;
        protected int sunStep = 0;
        protected bool sunStepDone = false;
        #endregion

        #region BackgroundColourVariables
        //BackgroundColourVariables
        protected Texture2D backgroundSky;
        protected Rectangle backgroundSkyRect;
        protected Color backgroundColor = new Color(0, 0, 0);
        #endregion

        #region WeatherVariables
        /// <summary>
        /// The fixed seed makes setUpStars produce the same star field on every run.
        /// </summary>
        protected System.Random random = new System.Random(1);
        #region Stars
        /// <summary>
        /// starIndex is the next star to light or put out, and starTimer holds the real
        /// milliseconds until that change.
        /// </summary>
        protected Star[] stars = new Star[180];
        private int starIndex = 0;
        private float starTimer = 0f;
        private void setUpStars()
        {
            Vector2 newStarPosition;
            for (int i = 0; i < stars.Length; i++)
            {
                newStarPosition = Vector2.Zero;
                // Positions fall inside backgroundSkyRect, which the constructor sets before
                // calling this; rotation is 0 to just under 7 radians, scale 0.2 to 0.5, and the
                // colour index 0 to 2.
                newStarPosition.X = random.Next(backgroundSkyRect.X, backgroundSkyRect.X + backgroundSkyRect.Width);
                newStarPosition.Y = random.Next(backgroundSkyRect.Y, backgroundSkyRect.Y + backgroundSkyRect.Height);
                stars[i] = new Star(newStarPosition, (float)(random.Next(0, 6) + random.NextDouble()), random.Next(2, 6) / 10.0f, random.Next(0, 3));
            }
        }
        private void updateStars(GameTime gameTime)
        {
            switch (timeOfDay)
            {
                // Night leaves starIndex at 179, so dawn puts stars out from the end, one every
                // 250 ms; 180 steps take 45 s, inside the 60 s dawn hour, and the steps stop once
                // the index reaches -1.
                case TimeOfDay.dawn:
                    //if all stars are dark or setting's index then do nothing
                    if (starIndex >= 0)
                    {
                        starTimer -= gameTime.ElapsedGameTime.Milliseconds;
                        if (starTimer <= 0)
                        {
                            starTimer = 250f;
                            stars[starIndex].active = false;
                            starIndex--;
                        }
                    }
                    break;
                case TimeOfDay.day:
                    starIndex = 0;
                    break;
                case TimeOfDay.dusk:
                    // Dusk lights stars upward from index 0, where day left it, one every 250 ms,
                    // and stops with the index at 179, so the last star is not activated here.
                    if (starIndex < stars.Length - 1)
                    {
                        starTimer -= gameTime.ElapsedGameTime.Milliseconds;
                        if (starTimer <= 0)
                        {
                            starTimer = 250f;
                            stars[starIndex].active = true;
                            starIndex++;
                        }
                    }
                    break;
                case TimeOfDay.night:
                    starIndex = stars.Length - 1;
                    break;
            }
        }
        private void drawStars(SpriteBatch spriteBatch, float yModifier)
        {
            switch (timeOfDay)
            {
                // Dawn and dusk draw only lit stars, so the field fills and empties gradually;
                // night draws all 180 whatever their active flag, and day draws none.
                case TimeOfDay.dawn:
                    for (int i = 0; i < stars.Length; i++)
                    {
                        if (stars[i].active)
                        {
                            stars[i].draw(spriteBatch, yModifier);
                        }
                    }
                    break;
                case TimeOfDay.day:
                    break;
                case TimeOfDay.dusk:
                    for (int i = 0; i < stars.Length; i++)
                    {
                        if (stars[i].active)
                        {
                            stars[i].draw(spriteBatch, yModifier);
                        }
                    }
                    break;
                case TimeOfDay.night:
                    for (int i = 0; i < stars.Length; i++)
                    {
                        stars[i].draw(spriteBatch, yModifier);
                    }
                    break;
            }
        }
        #endregion
        #region Clouds
        public CloudControl clouds;
        #endregion
        #endregion

        public enum TimeOfDay
        {
            dawn,
            day,
            dusk,
            night
        }

        public YearCycle(ContentManager Content)
        {
            sunRing = Content.Load<Texture2D>("Background/sunRing");
            sunRingOrigin = new Vector2(sunRing.Width / 2, sunRing.Height / 2);

            sun = Content.Load<Texture2D>("Background/sun");
            // The sun starts one width left of the viewport, off screen; its stored height is
            // later drawn 300 pixels plus the scroll offset lower.
            sunVect = new Vector2(-(sun.Width), (sun.Height / 2));
            sunHeight = sunVect.Y;

            moonTexture = Content.Load<Texture2D>("Background/moon");
            // The moon's height is taken from the sun texture, so both bodies ride at the same
            // level.
            moonVect = new Vector2(-(moonTexture.Width), (sun.Height / 2));
            moonHeight = moonVect.Y;
            // The moon texture is a strip of three equal phase frames, and the source rectangle
            // selects one of them.
            moonFrameWidth = moonTexture.Width / 3;
            moonSourceRect = new Rectangle(0, 0, moonFrameWidth, moonTexture.Height);

            // For example, a 1280-wide viewport over 480000 ms (eight game hours) gives about
            // 0.00267 pixels per millisecond.
            sunMoonMovementFactor = Game1.standardSizeViewport.Width / ((timePerGameMinute * 60) * 8);

            //BackgroundTime
            backgroundSky = Content.Load<Texture2D>("backgroundSky");
            backgroundSkyRect = new Rectangle(Game1.standardSizeViewport.X, Game1.standardSizeViewport.Y, Game1.standardSizeViewport.Width, Game1.standardSizeViewport.Height);

            //Weather
            clouds = new CloudControl(Content.Load<Texture2D>("Background/cloud")); //<- and in the clouds class we initialise/load the style of cloud
            Star.load(Content);
            // Needs backgroundSkyRect set above, since star positions are drawn from it.
            setUpStars();
        }

        protected void dailyReset() //also invoke plant growth
        {
            Game1.gameWorld.initiatePlantGrowth = true;
        }

        protected void hourlyReset()
        {
            //If Time of day has changed, then change ambience track
            setTimeOfDay();
            // Runs after setTimeOfDay, so the track is chosen with the phase already updated.
            Game1.gameMusic.playTrack();
        }

        /// <summary>
        /// Puts the clock back to 8:00 on day 0 with all stars off, then re-derives the phase and
        /// both colours so the sky is correct at once, without waiting for a minute tick.
        /// </summary>
        public void reset()
        {
            starIndex = 0;
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].active = false;
            }
            dayCount = 0;
            timeHour = 8;
            timeMin = 0;
            setTimeOfDay();
            setGrandColor();
            backgroundColorChange();
        }

        #region Update
        public void updateYearCycle(GameTime gameTime)
        {
            // Time advances first so the star, sun and moon steps read the new hour and phase.
            timeControl(gameTime);
            updateStars(gameTime);
            clouds.update(gameTime);
            sunAndMoonMovement();
            selectMoonTexture();
        }

        private void timeControl(GameTime gameTime)
        {
            /////////////////////////////////////
            //this is how our time will pass
            timeCounter -= gameTime.ElapsedGameTime.Milliseconds;
            if (timeCounter <= 0)
            {
                timeMin++;
                sunStep++;
                // Any overshoot below zero is dropped when the counter refills, and at most one
                // game minute passes per update.
                timeCounter = timePerGameMinute;
                // Colours are recomputed before the hour rollover below, so on a rollover tick
                // they see minute 60 and the old phase.
                setGrandColor();
                backgroundColorChange();
            }
            if (timeMin > 59)
            {
                timeHour++;
                timeMin = 0;

                // At 23:59 the hour briefly reaches 24, which hourlyReset treats as night, before
                // the day rollover sets it to 0.
                hourlyReset();
            }
            if (timeHour > 23)
            {
                dayCount++;
                timeHour = 0;

                dailyReset();
            }
            // The day counter cycles 0 to 3, which gives the four-day moon cycle.
            if (dayCount > 3)
            {
                dayCount = 0;
            }
            /////////////////////////////////////

            //making things pretty when we draw our time
            //to make it so 00:30 is not 0:30
            if (timeMin < 10)
            {
                mins = "0";
            }
            else
            {
                mins = "";
            }
            if (timeHour < 10)
            {
                hours = "0";
            }
            else
            {
                hours = "";
            }

            //our tracker for different backgrounds
            //Here it specifies where in the day we are located
            if (sunStep == 2)
            {
                sunStepDone = false;
            }
            // sunStep counts minute ticks and wraps to 0 on every fourth one.
            if (sunStep == 4)
            {
                sunStep = 0;
                sunStepDone = false;
            }
        }

        /// <summary>
        /// Dawn and dusk each last one hour, 7:00 and 19:00; day runs from 8:00 to 18:59 and night
        /// from 20:00 through 6:59.
        /// </summary>
        public void setTimeOfDay()
        {
            //we want to stretch out the lengh of dawn/dusk
            if (timeHour >= 07 && timeHour < 8)
            {
                timeOfDay = TimeOfDay.dawn;
            }
            else if (timeHour >= 8 && timeHour < 19)
            {
                timeOfDay = TimeOfDay.day;
            }
            else if (timeHour >= 19 && timeHour < 20)
            {
                timeOfDay = TimeOfDay.dusk;
            }
            else
            {
                timeOfDay = TimeOfDay.night;
            }
        }

        public void setGrandColor()
        {
            if (timeOfDay == TimeOfDay.day)
            {
                grandColor = new Color(255, 255, 255);
            }
            else if (timeOfDay == TimeOfDay.dawn)
            {
                // Dawn brightens all three channels by 5 per minute from black, so 7:30 gives 150;
                // at 7:51 they reach 255 and the guard then holds them there.
                if (grandColor.B < 255)
                {
                    grandColor.B = (byte)(5 * timeMin);
                    grandColor.R = (byte)(5 * timeMin);
                    grandColor.G = (byte)(5 * timeMin);
                    // Only dawn and dusk notify the screen's ambient lighting; day and night set
                    // fixed colours without calling it.
                    Game1.screenRects.updateAmbientLighting();
                }
            }
            else if (timeOfDay == TimeOfDay.dusk)
            {
                if (grandColor.B > 0)
                {
                    // Dusk mirrors dawn: 19:30 gives 105, and at 19:51 the channels reach 0, where
                    // the guard stops.
                    grandColor.B = (byte)(255 - (5 * timeMin));
                    grandColor.R = (byte)(255 - (5 * timeMin));
                    grandColor.G = (byte)(255 - (5 * timeMin));
                    Game1.screenRects.updateAmbientLighting();
                }
            }
            else
            {
                grandColor = new Color(0, 0, 0);
            }
        }

        private void sunAndMoonMovement()
        {
            if (timeOfDay == TimeOfDay.day)
            {
                //how far the sun travels accross the screen
                //day starts at 8am
                sunVect.X = (-(sun.Width)) + ((timeHour - 8) * 60 * timePerGameMinute) * sunMoonMovementFactor + (timeMin * timePerGameMinute + (timePerGameMinute - timeCounter)) * sunMoonMovementFactor;
                moonVect.X = -moonFrameWidth;

                // The ring's pulse and spin advance per update rather than per elapsed time, so
                // their speed follows the frame rate.
                if (sunRingExpand)
                {
                    sunRingScale += 0.005f;
                    if (sunRingScale >= 1.325f)
                        sunRingExpand = false;
                }
                else
                {
                    sunRingScale -= 0.005f;
                    if (sunRingScale <= 1.1f)
                        sunRingExpand = true;
                }
                sunRingRotation += 0.01f;
            }
            else if (timeOfDay == TimeOfDay.night)
            {
                // Night spans midnight: from 20:00 the offset counts hours since 20, and after
                // midnight hour + 4 continues the count, so 2:00 is six hours in (960 pixels on a
                // 1280 viewport) and the moon reaches the right edge at 4:00.
                if (timeHour > 18)
                {
                    moonVect.X = (-moonFrameWidth) + ((timeHour - 20) * 60 * timePerGameMinute) * sunMoonMovementFactor + (timeMin * timePerGameMinute + (timePerGameMinute - timeCounter)) * sunMoonMovementFactor;
                }
                else
                {
                    moonVect.X = (-moonFrameWidth) + ((timeHour + 4) * 60 * timePerGameMinute) * sunMoonMovementFactor + (timeMin * timePerGameMinute + (timePerGameMinute - timeCounter)) * sunMoonMovementFactor;
                }
                sunVect.X = -sun.Width;
            }

            // && binds before ||, so the moon is parked off screen on the morning of day 0 and the
            // afternoon of day 3, which gives a moonless stretch at the turn of the cycle.
            if (dayCount == 3 && timeHour > 12 || dayCount == 0 && timeHour < 12)
                moonVect.X = -moonFrameWidth;
        }

        /// <summary>
        /// Picks the phase frame by day and half-day; noon itself and any combination not listed
        /// keep the previous frame, so the morning of day 1 still shows frame 0.
        /// </summary>
        private void selectMoonTexture()
        {
            if (dayCount == 0 && timeHour > 12)
                moonSourceRect.X = 0;
            if (dayCount == 1 && timeHour > 12 || dayCount == 2 && timeHour < 12)
                moonSourceRect.X = moonFrameWidth;
            if (dayCount == 2 && timeHour > 12 || dayCount == 3 && timeHour < 12)
                moonSourceRect.X = moonFrameWidth * 2;
        }

        public void backgroundColorChange()
        {
            if (timeOfDay == TimeOfDay.dawn)
            {
                // Ramps from a dark base toward the day sky (100, 149, 237); 7:30 gives R 50, G 74
                // and B 187 after truncation. Because of the &&, writes stop as soon as any one
                // channel equals its day value.
                if (backgroundColor.B != 237 && backgroundColor.R != 100 && backgroundColor.G != 149)
                {
                    //increase all colours by the minute
                    backgroundColor.B = (byte)(139 + ((float)timeMin * 1.633f));
                    backgroundColor.R = (byte)((float)timeMin * 1.667f);
                    backgroundColor.G = (byte)((float)timeMin * 2.483f);
                }
            }
            else if (timeOfDay == TimeOfDay.day)
            {
                backgroundColor.B = (byte)237;
                backgroundColor.R = (byte)100;
                backgroundColor.G = (byte)149;
            }
            else if (timeOfDay == TimeOfDay.dusk)
            {
                // Runs the same ramp backwards, so 19:30 gives R 49, G 74 and B 188; it stops only
                // once the colour equals black.
                if (backgroundColor != Color.Black)
                {
                    //reverse
                    backgroundColor.B = (byte)(237 - ((float)timeMin * 1.633f));
                    backgroundColor.R = (byte)(100 - ((float)timeMin * 1.667f));
                    backgroundColor.G = (byte)(149 - ((float)timeMin * 2.483f));
                }
            }
            else
            {
                backgroundColor = Color.DarkBlue;
            }
        }
        #endregion

        #region Draw
        public void drawWeather(SpriteBatch spriteBatch, ScreenManager screenRects, float cloudY)
        {
            //draw order matters
            spriteBatch.Draw(backgroundSky, backgroundSkyRect, backgroundColor);
            drawStars(spriteBatch, cloudY); //dawn & dusk
            // Dawn shows the sun and dusk shows the moon; in those hours the positions keep their
            // last values, since sunAndMoonMovement updates only during day and night.
            if (timeOfDay == TimeOfDay.day || timeOfDay == TimeOfDay.dawn)
            {
                sunVect.Y = sunHeight + cloudY + 300;
                spriteBatch.Draw(sun, sunVect, Color.White);
                // Places the scaled ring's top-left so its centre matches the sun's; adding origin
                // times scale below turns that corner into the pivot point, because drawing with
                // an origin positions the origin rather than the corner.
                sunRingVect.X = sunVect.X + (sun.Bounds.Width / 2) - (sunRing.Width * sunRingScale / 2.0f);
                sunRingVect.Y = sunVect.Y + (sun.Bounds.Height / 2) - (sunRing.Height * sunRingScale / 2.0f);
                spriteBatch.Draw(sunRing, sunRingVect + sunRingOrigin * sunRingScale, null, Color.White, sunRingRotation, sunRingOrigin, sunRingScale, SpriteEffects.None, 0.0f);
            }
            else
            {
                moonVect.Y = moonHeight + cloudY + 300;
                spriteBatch.Draw(moonTexture, moonVect, moonSourceRect, Color.White);
            }
            // Clouds are drawn last so they pass in front of the sun and moon.
            clouds.draw(spriteBatch, Color.White, cloudY);
        }
        #endregion
    }
}
