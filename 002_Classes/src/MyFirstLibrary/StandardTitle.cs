/*
 * Runs a title screen in two states: a "PRESS START" splash, then a vertically centred list of
 * menu entries. update moves between the two states and returns an int code. The code is 0 for no
 * event, 5 for entering the menu, 6 for going back to the splash, and 1–4 for the first four
 * entries, with selection+3 beyond those. Positions are computed in setUp from the screen bounds
 * and can be moved later with the update-position methods. Every draw variant opens its own
 * SpriteBatch, and the highlighted entry and splash text go through WordStretcher while other
 * entries are drawn plainly.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace MyFirstLibrary
{
    /// <summary>
    /// Both constructors need a non-null SoundEffect, because the navigation instance is played
    /// without any null check.
    /// </summary>
    public class StandardTitle
    {

        #region variables
        public enum State { splashScreen, main };
        public State getState { get { return state; } }

        /// <summary>
        /// Every instance starts on the splash screen.
        /// </summary>
        State state = State.splashScreen;
        string pressStart = "PRESS START";


        SpriteFont font;

        Rectangle screenBounds;

        /// <summary>
        /// Index of the highlighted entry, kept within 0..strings.Length-1 by update.
        /// </summary>
        int selection = 0;

        /// <summary>
        /// Used by the draw methods that take no colours; it can be replaced through
        /// changeUnselectedColor.
        /// </summary>
        Color unselectedColor = Color.Gray;

        SoundEffectInstance navigation;

        /// <summary>
        /// Assigned after setUp, which never uses it; only the draw methods do.
        /// </summary>
        WordStretcher wordStretcher;
        /// <summary>
        /// Measured without fontScale, matching the splash draw calls, which pass no scale.
        /// </summary>
        Vector2 pressStartSize;
        Vector2 pressStartVect;

        float fontScale;

        public Color changeUnselectedColor { set { unselectedColor = value; } }
        /// <summary>
        /// These three arrays are parallel and indexed by entry; stringSize includes fontScale.
        /// </summary>
        string[] strings;
        Vector2[] stringSize;
        Vector2[] vects;
        #endregion


        /// <summary>
        /// Uses the four built-in entries.
        /// </summary>
        public StandardTitle(SpriteFont Font, float FontScale, Rectangle ScreenBounds, SoundEffect Navigation, WordStretcher Stretcher)
        {
            font = Font;
            fontScale = FontScale;
            screenBounds = ScreenBounds;
            navigation = Navigation.CreateInstance();
            setUp();
            wordStretcher = Stretcher;
        }
        /// <summary>
        /// Uses the caller's entries; the array is kept by reference, not copied.
        /// </summary>
        public StandardTitle(SpriteFont Font, float FontScale, Rectangle ScreenBounds, SoundEffect Navigation, WordStretcher Stretcher, string[] titleStrings)
        {
            font = Font;
            fontScale = FontScale;
            screenBounds = ScreenBounds;
            navigation = Navigation.CreateInstance();
            setUp(titleStrings);
            wordStretcher = Stretcher;
        }

        /// <summary>
        /// On a 1280x720 screen, a PLAY row that is 100x40 is placed at (590, 340), so row 0 is
        /// centred on the screen centre; each later row drops by its own height.
        /// </summary>
        void setUp()
        {
            strings = new string[4] { "PLAY", "OPTIONS", "EXTRA", "EXIT GAME" };
            vects = new Vector2[strings.Length];
            stringSize = new Vector2[strings.Length];
            for (int i = 0; i < vects.Length; i++)
            {
                stringSize[i] = font.MeasureString(strings[i]) * fontScale;
                vects[i].X = screenBounds.Center.X - stringSize[i].X / 2;
                vects[i].Y = screenBounds.Center.Y + (stringSize[i].Y * i) - stringSize[i].Y / 2;
            }

            pressStartSize = font.MeasureString(pressStart);
            pressStartVect.X = screenBounds.Center.X - pressStartSize.X / 2;
            // Puts the splash text's centre a quarter of the screen height below the centre;
            // 720*0.25 = 180, so its centre is at y 540.
            pressStartVect.Y = screenBounds.Center.Y + screenBounds.Height * 0.25f - pressStartSize.Y / 2;
        }

        /// <summary>
        /// Same layout as setUp() but for the given entries.
        /// </summary>
        void setUp(string[] titleStrings)
        {
            strings = titleStrings;
            vects = new Vector2[strings.Length];
            stringSize = new Vector2[strings.Length];
            for (int i = 0; i < vects.Length; i++)
            {
                stringSize[i] = font.MeasureString(strings[i]) * fontScale;
                vects[i].X = screenBounds.Center.X - stringSize[i].X / 2;
                vects[i].Y = screenBounds.Center.Y + (stringSize[i].Y * i) - stringSize[i].Y / 2;
            }

            pressStartSize = font.MeasureString(pressStart);
            pressStartVect.X = screenBounds.Center.X - pressStartSize.X / 2;
            pressStartVect.Y = screenBounds.Center.Y + screenBounds.Height * 0.25f - pressStartSize.Y / 2;
        }


        /// <summary>
        /// The point becomes the centre of the splash text both horizontally and vertically.
        /// </summary>
        public void updateSplashStringPosition(Vector2 topCentrePos)
        {
            pressStartVect.X = topCentrePos.X - pressStartSize.X / 2;
            pressStartVect.Y = topCentrePos.Y - pressStartSize.Y / 2;
        }

        /// <summary>
        /// Uses the setUp layout around a new anchor, which becomes the centre of row 0.
        /// </summary>
        public void updateMainStringPosition(Vector2 topCentrePos)
        {
            for (int i = 0; i < vects.Length; i++)
            {
                vects[i].X = topCentrePos.X - stringSize[i].X / 2;
                vects[i].Y = topCentrePos.Y + (stringSize[i].Y * i) - stringSize[i].Y / 2;
            }
        }

        /// <summary>
        /// Requires at least one entry, since it reads vects[0]. The box spans from the leftmost
        /// row to the widest row's width, and from the top of row 0 to the bottom of the last row,
        /// padded by the borders on each side. For example, with a top of 340, a last row at 420,
        /// rows 40 high and borderY 10, the box starts at y 330 and is 140 high.
        /// </summary>
        public Rectangle getMenuBounds(int borderX, int borderY)
        {
            int left = (int)vects[0].X;
            Vector2 largestSize = Vector2.Zero;
            Vector2 size = Vector2.Zero;
            for (int i = 0; i < vects.Length; i++)
            {
                size = font.MeasureString(strings[i]) * fontScale;
                if (size.X > largestSize.X) largestSize.X = size.X;
                if (size.Y > largestSize.Y) largestSize.Y = size.Y;
                if (vects[i].X < left)
                {
                    left = (int)vects[i].X;
                }
            }
            return new Rectangle(left - borderX, (int)vects[0].Y - borderY, (int)largestSize.X + borderX * 2, (int)(vects[vects.Length - 1].Y + largestSize.Y - vects[0].Y) + borderY * 2);
        }

        public int update(GameTime gameTime, ControllingPlayers controllingPlayers)
        {
            #region initialise Controlling Player
            // On the splash, nothing but a successful initialiseControllingPlayer has any effect.
            switch (state)
            {
                case State.splashScreen:
                    if (controllingPlayers.initialiseControllingPlayer())
                    {
                        state = State.main;
                        navigation.Play();
                        return 5;
                    }
                    break;
                #endregion Initialise Controlling Player
                #region Main
                case State.main:
                    if (controllingPlayers.buttonPressed(0, Buttons.Back))
                    {
                        // Resets selection as well as state, and clearAllPlayers also drops the
                        // controlling players before 6 is returned.
                        returnToSplashScreen();
                        navigation.Play();
                        controllingPlayers.clearAllPlayers();
                        return 6;
                    }
                    else if (controllingPlayers.buttonPressed(0, Buttons.Start))
                    {
                        navigation.Play();
                        // Entries 0–3 map to 1–4; for example, entry 4 of a longer custom list
                        // returns 7.
                        switch (selection)
                        {
                            case 0:
                                return 1;
                            case 1:
                                return 2;
                            case 2:
                                return 3;
                            case 3:
                                return 4;
                            default: // past the fourth entry: 7 on, as 5 and 6 are the splash and back results
                                return selection + 3;
                        }
                    }
                    else if (controllingPlayers.buttonPressed(0, Buttons.DPadDown) || controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickDown))
                    {
                        // Moving down on the last entry or up on the first is ignored silently.
                        if (selection < strings.Length - 1)
                        {
                            selection++;
                            navigation.Play();
                        }
                    }
                    else if (controllingPlayers.buttonPressed(0, Buttons.DPadUp) || controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickUp))
                    {
                        if (selection > 0)
                        {
                            selection--;
                            navigation.Play();
                        }
                    }
                    break;
                    #endregion Main
            }
            // 0 means no event this frame, including frames where only the highlight moved.
            return 0;
        }

        /// <summary>
        /// Draws according to the current state, with the highlighted entry passed to WordStretcher
        /// at fontScale.
        /// </summary>
        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            switch (state)
            {
                case State.splashScreen:
                    wordStretcher.draw(spriteBatch, font, pressStart, pressStartVect);
                    break;
                case State.main:
                    for (int i = 0; i < strings.Length; i++)
                    {
                        if (i == selection)
                        {
                            wordStretcher.draw(spriteBatch, font, strings[i], vects[i], fontScale);
                        }
                        else spriteBatch.DrawString(font, strings[i], vects[i], unselectedColor, 0.0f, Vector2.Zero, fontScale, SpriteEffects.None, 0.0f);
                    }
                    break;
            }

            spriteBatch.End();
        }

        /// <summary>
        /// Draws the splash text whatever the current state is.
        /// </summary>
        public void drawSplash(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            wordStretcher.draw(spriteBatch, font, pressStart, pressStartVect);
            spriteBatch.End();
        }

        /// <summary>
        /// Draws the menu whatever the current state is.
        /// </summary>
        public void drawMain(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            for (int i = 0; i < strings.Length; i++)
            {
                if (i == selection)
                {
                    wordStretcher.draw(spriteBatch, font, strings[i], vects[i], fontScale);
                }
                else spriteBatch.DrawString(font, strings[i], vects[i], unselectedColor, 0.0f, Vector2.Zero, fontScale, SpriteEffects.None, 0.0f);
            }
            spriteBatch.End();
        }

        //an alternate version of draw that allows for custom colours
        public void draw(SpriteBatch spriteBatch, Color selectedColor, Color unselected)
        {
            // Same as the parameterless draw, but selectedColor goes to WordStretcher and
            // unselected replaces unselectedColor for this call only.
            spriteBatch.Begin();
            switch (state)
            {
                case State.splashScreen:
                    wordStretcher.draw(spriteBatch, font, pressStart, pressStartVect, selectedColor);
                    break;
                case State.main:
                    for (int i = 0; i < strings.Length; i++)
                    {
                        if (i == selection)
                        {
                            wordStretcher.draw(spriteBatch, font, strings[i], vects[i], fontScale, selectedColor);
                        }
                        else spriteBatch.DrawString(font, strings[i], vects[i], unselected, 0.0f, Vector2.Zero, fontScale, SpriteEffects.None, 0.0f);
                    }
                    break;
            }

            spriteBatch.End();
        }

        /// <summary>
        /// The state-independent splash draw, with an explicit colour.
        /// </summary>
        public void drawSplash(SpriteBatch spriteBatch, Color color)
        {
            spriteBatch.Begin();
            wordStretcher.draw(spriteBatch, font, pressStart, pressStartVect, color);
            spriteBatch.End();
        }

        /// <summary>
        /// The state-independent menu draw, with explicit colours.
        /// </summary>
        public void drawMain(SpriteBatch spriteBatch, Color selected, Color unselected)
        {
            spriteBatch.Begin();
            for (int i = 0; i < strings.Length; i++)
            {
                if (i == selection)
                {
                    wordStretcher.draw(spriteBatch, font, strings[i], vects[i], fontScale, selected);
                }
                else spriteBatch.DrawString(font, strings[i], vects[i], unselected, 0.0f, Vector2.Zero, fontScale, SpriteEffects.None, 0.0f);
            }
            spriteBatch.End();
        }

        /// <summary>
        /// Resets selection so the next visit to the menu starts at the first entry; the
        /// controlling players are not touched here.
        /// </summary>
        public void returnToSplashScreen()
        {
            state = State.splashScreen;
            selection = 0;
        }
        /// <summary>
        /// Enters the menu directly, skipping the splash and its player set-up.
        /// </summary>
        public void returnToMainMenu()
        {
            state = State.main;
            selection = 0;
        }
    }
}
