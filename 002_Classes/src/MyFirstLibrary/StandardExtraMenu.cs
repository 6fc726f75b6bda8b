/*
 * Runs a three-item menu (credits, other games, tell friends) and a state field that picks whether
 * this class or one of two sub-screens handles each frame. Both constructors store the font, scale
 * and bounds, build the credits and catalog screens, then call setUp, which measures the item
 * strings and lays them out around the screen centre. Each frame, update reads player 0's buttons
 * and moves the selection, switches state, or hands control to the sub-screen, which returns true
 * to come back to the list. update returns true only when B is pressed on the list, telling the
 * caller to close the menu. draw renders whatever the current state shows, so update and draw must
 * agree on state.
 */
using System;
using Microsoft.Xna.Framework;     
using Microsoft.Xna.Framework.Audio;     
using Microsoft.Xna.Framework.Graphics;     
using Microsoft.Xna.Framework.GamerServices;     
using Microsoft.Xna.Framework.Input;     

namespace MyFirstLibrary
{
    public class StandardExtraMenu
    {
        /// <summary>
        /// A variable that is used to determine what the game screen renders.
        /// </summary>
        public enum State
        {
            /// <summary>
            /// In browse this class handles input and drawing itself; credits and catalog hand both
            /// update and draw to the matching sub-screen.
            /// </summary>
            browse,
            credits,
            catalog,
        }

        /// <summary>
        /// The current game state.
        /// </summary>
        State state = State.browse;
        /// <summary>
        /// Read-only, so callers can see which screen is active but only update changes it.
        /// </summary>
        public State getState
        {
            get { return state; }
        }

        /// <summary>
        /// The font.
        /// </summary>
        SpriteFont font;

        /// <summary>
        /// The font scale.
        /// </summary>
        float fontScale = 0.5f;

        /// <summary>
        /// The screen dimensions.
        /// </summary>
        Rectangle screenBounds;

        /// <summary>
        /// The navigation sound effect.
        /// </summary>
        SoundEffectInstance navigation;

        /// <summary>
        /// The selection variable - stores menu item the user is hovering over.
        /// </summary>
        int selection = 0;

        /// <summary>
        /// Draws only the highlighted item; every other item is drawn directly with
        /// SpriteBatch.DrawString.
        /// </summary>
        WordStretcher wordStretcher;

        /// <summary>
        /// The credits screen.
        /// </summary>
        public Credits credits;

        /// <summary>
        /// The game catalog screen.
        /// </summary>
        public GameCatalog catalog;

        /// <summary>
        /// Used to change the starting position of the menu.
        /// </summary>
        /// <param name="topCentre">The top centre position of the menu.</param>
        public void changeStringPos(Vector2 topCentre)
        {
            // Uses stringSizes and vects from setUp, so this must only be called after
            // construction. Item i is centred on topCentre.X and placed i heights down, shifted up
            // half a height: with height 20 and topCentre.Y 100 the items sit at Y 90, 110 and
            // 130.
            for (int i = 0; i < vects.Length; i++)
            {
                vects[i].X = topCentre.X - stringSizes[i].X / 2;
                vects[i].Y = topCentre.Y + (stringSizes[i].Y * i) - stringSizes[i].Y / 2;
            }
        }

        /// <summary>
        /// The unselected colour.
        /// </summary>
        Color unselectedColor = Color.Gray;
        /// <summary>
        /// Write-only, and it affects only the draw overload without colour arguments; the other
        /// overload takes its colours per call.
        /// </summary>
        public Color changeUnselectedColor
        {
            set { unselectedColor = value; }
        }
        
        /// <summary>
        /// The strings to be drawn to the screen.
        /// </summary>
        string[] strings;

        /// <summary>
        /// The sizes of the strings.
        /// </summary>
        Vector2[] stringSizes;

        /// <summary>
        /// TheX,Y points to render the menu.
        /// </summary>
        Vector2[] vects;

        /// <summary>
        /// Message to be displayed after 'Tell Friends.'
        /// </summary>
        string tellFriendsMessage = "...";

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="Font">The font.</param>
        /// <param name="FontScale">Size of the font.</param>
        /// <param name="ScreenBounds">The screen boundaries.</param>
        /// <param name="Navigation">The navigation effect.</param>
        /// <param name="BoxArt">Array of game box art.</param>
        public StandardExtraMenu(SpriteFont Font, float FontScale, Rectangle ScreenBounds, SoundEffect Navigation, Texture2D[] BoxArt, WordStretcher stretcher, SpriteFont CatalogFont)
        {
            // This constructor matches the one below except that no quotes are passed on to the
            // catalog.
            font = Font;
            fontScale = FontScale;
            screenBounds = ScreenBounds;

            navigation = Navigation.CreateInstance();

            wordStretcher = stretcher;
            // Credits shares the menu font and scale, while the catalog gets its own font and the
            // SoundEffect itself rather than this class's instance.
            credits = new Credits(font, fontScale, screenBounds);
            catalog = new GameCatalog(CatalogFont, screenBounds, Navigation, BoxArt);

            // Must come after font and fontScale are assigned, because setUp measures the strings
            // with them.
            setUp();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="Font">The font.</param>
        /// <param name="FontScale">Size of the font.</param>
        /// <param name="ScreenBounds">The screen boundaries.</param>
        /// <param name="Navigation">The navigation effect.</param>
        /// <param name="BoxArt">Array of game box art.</param>
        /// <param name="Quotes">String array of game quotes.</param>
        public StandardExtraMenu(SpriteFont Font, float FontScale, Rectangle ScreenBounds, SoundEffect Navigation, Texture2D[] BoxArt, string[,] Quotes, WordStretcher stretcher, SpriteFont CatalogFont)
        {
            font = Font;
            fontScale = FontScale;
            screenBounds = ScreenBounds;

            navigation = Navigation.CreateInstance();

            wordStretcher = stretcher;
            credits = new Credits(font, fontScale, screenBounds);
            catalog = new GameCatalog(CatalogFont, screenBounds, Navigation, BoxArt, Quotes);

            setUp();
        }

        void setUp()
        {
            // The order here must match the selection cases 0, 1 and 2 in update; reordering one
            // without the other makes A open the wrong screen.
            strings = new string[] { "CREDITS",
                "OTHER GAMES",
                "TELL FRIENDS"};

            stringSizes = new Vector2[strings.Length];
            vects = new Vector2[strings.Length];

            for (int i = 0; i < vects.Length; ++i)
            {
                // Scaled by fontScale so the sizes match what draw renders at the same scale.
                stringSizes[i] = font.MeasureString(strings[i]) * fontScale;

                // Same layout rule as changeStringPos but around the screen centre: with centre
                // (640, 360) and a string of size (200, 20), item 0 starts at (540, 350).
                vects[i].X = (screenBounds.Center.X - stringSizes[i].X / 2);
                vects[i].Y = (screenBounds.Center.Y + ((stringSizes[i].Y * i) - stringSizes[i].Y / 2));
            }
        }
        #endregion

        #region Misc methods
        /// <summary>
        /// To return a rectangle that border the entire menu.
        /// </summary>
        public Rectangle getMenuBounds(int borderX, int borderY)
        {
            // The left edge is the smallest X of any item and the width is the widest string, so
            // centred items of different widths still fit inside.
            int x = (int)vects[0].X;
            Vector2 maxSize = Vector2.Zero;
            Vector2 stringSize = Vector2.Zero;

            for (int i = 0; i < vects.Length; ++i)
            {
                // Measures again rather than reading stringSizes; both use the same font and
                // scale, so the values agree.
                stringSize = (font.MeasureString(strings[i]) * fontScale);

                if (stringSize.X > maxSize.X)
                    maxSize.X = stringSize.X;
                if (stringSize.Y > maxSize.Y)
                    maxSize.Y = stringSize.Y;
                if (vects[i].X < x)
                {
                    x = (int)vects[i].X;
                }
            }

            // Height runs from the first item's Y to the last item's Y plus the tallest string,
            // plus a border on each side. With Y 350, 370, 390, a tallest height of 20 and borderY
            // 10, the rectangle starts at Y 340 with height 80.
            return new Rectangle(x - borderX, (int)vects[0].Y - borderY,
                (int)maxSize.X + borderX * 2, (int)(vects[vects.Length - 1].Y + maxSize.Y - vects[0].Y) + borderY * 2);
        }
        #endregion

        #region Update logic
        /// <summary>
        /// Allows the game screen to my own version of handleInput method.
        /// </summary>
        public bool update(GameTime gameTime, ControllingPlayers controllingPlayers)
        {
            switch (state)
            {
                  #region Browse case
                case State.browse:
                    // B returns at once, before A or the directions are checked; state and
                    // selection stay as they were, so reopening the menu resumes on the same item.
                    if (controllingPlayers.buttonPressed(0, Buttons.B))
                    {
                        navigation.Play();
                        return true;
                    }

                    // A outranks the directions, and the else-if chain lets only one of A, down or
                    // up act in a frame.
                    if (controllingPlayers.buttonPressed(0, Buttons.A))
                    {
                        navigation.Play();
                        switch (selection)
                        {
                            case 0:
                                state = State.credits;
                                break;
                            case 1:
                                state = State.catalog;
                                break;
                            case 2:
                                // Tell Friends does not change state; the menu stays on the list
                                // while the Guide shows its screen.
                                tellFriends(controllingPlayers);
                                break;
                        }
                    }
                    else if (controllingPlayers.buttonPressed(0, Buttons.DPadDown) ||
                        controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickDown))
                    {
                        // The selection stops at the last item instead of wrapping, and the sound
                        // plays only when it actually moves.
                        if (selection < strings.Length - 1)
                        {
                            selection++;
                            navigation.Play();
                        }
                    }
                    else if (controllingPlayers.buttonPressed(0, Buttons.DPadUp) ||
                        controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickUp))
                    {
                        if (selection > 0)
                        {
                            selection--;
                            navigation.Play();
                        }
                    }
                    break;
                #endregion

                  #region Credits case
                case State.credits:
                    // The sub-screen owns its input until it reports true; only then does control
                    // return to the list, with a sound as feedback.
                    if (credits.update(gameTime, controllingPlayers))
                    {
                        state = State.browse;
                        navigation.Play();
                    }
                    break;
                #endregion
                    
                  #region Catalog case
                case State.catalog:
                    if (catalog.update(gameTime, controllingPlayers))
                    {
                        state = State.browse;
                        navigation.Play();
                    }
                    break;
                #endregion
            }

            // False keeps the menu open, including on the frame a sub-screen hands control back.
            return false;
        }
        #endregion

        #region Draw

        public void draw(SpriteBatch spriteBatch)
        {
            switch (state)
            {
                #region Browse case
                case State.browse:
                    // The browse case opens and closes its own batch, so for that state it must
                    // not be called between the caller's Begin and End.
                    spriteBatch.Begin();

                    for (int i = 0; i < strings.Length; ++i)
                    {
                        if (i == selection)
                        {
                            // The selected item gets the same position and scale as the others, so
                            // only its look changes, not its layout.
                            wordStretcher.draw(spriteBatch, font, strings[i], vects[i], fontScale);
                        }
                        else
                        {
                            spriteBatch.DrawString(font, strings[i], vects[i], unselectedColor, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
                        }
                    }
                    spriteBatch.End();

                    break;
                #endregion
                
                #region Credits case
                case State.credits:
                    credits.draw(spriteBatch);
                    break;
                #endregion
                
                #region Catalog case
                case State.catalog:
                    catalog.draw(spriteBatch);
                    break;
                #endregion
            }
        }

        /// <summary>
        /// Same as the draw above, but colours come from the arguments, and selected is passed on
        /// to wordStretcher.
        /// </summary>
        public void draw(SpriteBatch spriteBatch, Color selected, Color unSelected)
        {
            switch (state)
            {
                #region Browse case
                case State.browse:
                    spriteBatch.Begin();

                    for (int i = 0; i < strings.Length; ++i)
                    {
                        if (i == selection)
                        {
                            wordStretcher.draw(spriteBatch, font, strings[i], vects[i], fontScale, selected);
                        }
                        else
                        {
                            spriteBatch.DrawString(font, strings[i], vects[i], unSelected, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
                        }
                    }
                    spriteBatch.End();

                    break;
                #endregion
                
                #region Credits case
                case State.credits:
                    credits.draw(spriteBatch);
                    break;
                #endregion
                
                #region Catalog case
                case State.catalog:
                    catalog.draw(spriteBatch);
                    break;
                #endregion
            }
        }

        /// <summary>
        /// Draws the credits screen whatever the current state, using the given colour.
        /// </summary>
        public void drawCredis(SpriteBatch sb, Color color)
        {
            credits.draw(sb, color);
        }
        #endregion

        #region Tell Friends methods
        /// <summary>
        /// Set message to be displayed after 'Tell Friends.'
        /// </summary>
        /// <param name="message">Inputed message.</param>
        public void setTellFriendsMessage(string message)
        {
            // Read each time Tell Friends runs, so a new message applies from the next press.
            tellFriendsMessage = message;
        }

        private void tellFriends(ControllingPlayers controllingPlayers)
        {
            // Nothing happens while the Guide is already on screen, so repeated presses do not
            // stack requests.
            if (!Guide.IsVisible)
            {
                try
                {
                    // Looks up the profile on the first controlling player's pad; a null result
                    // means nobody is signed in there, and any exception from this lookup falls to
                    // the outer catch and is ignored.
                    SignedInGamer signedInGamer =
                        Gamer.SignedInGamers[controllingPlayers.returnControllingPlayer[0]];
                    if (signedInGamer != null)
                    {
                        // Check to see whether the signed-in gamer is allowed to send invites.
                        if (signedInGamer.Privileges.AllowCommunication !=
                            GamerPrivilegeSetting.Blocked)
                        {
                            IAsyncResult result;
                            try
                            {
                                // The whole friend list becomes the recipients of the compose
                                // message; if fetching it or opening the compose screen throws, an
                                // error box is shown instead.
                                FriendCollection fc = signedInGamer.GetFriends();

                                Guide.ShowComposeMessage(controllingPlayers.returnControllingPlayer[0], tellFriendsMessage,
                                    fc);
                            }
                            catch (Exception exception)
                            {
                                // Something bad happened, so display an error.
                                result = Guide.BeginShowMessageBox("Error",
                                    "Unable to send message.",
                                    new string[] { "OK" },
                                    0, MessageBoxIcon.Error, null, null);
                            }
                        }
                        else
                        {
                            // The gamer was not allowed to send invites, so display an error.
                            IAsyncResult result = Guide.BeginShowMessageBox("Blocked",
                                "Message privileges are blocked for the selected profile.",
                                new string[] { "OK" },
                                0, MessageBoxIcon.Error, null, null);
                        }
                    }
                    else
                    {
                        // The user needed to sign in first, so display an error.
                        IAsyncResult result = Guide.BeginShowMessageBox("Profile Required",
                             "You must be signed in with a profile to tell your friends.",
                             new string[] { "OK" },
                             0, MessageBoxIcon.Error, null, null);
                    }
                }
                catch (Exception exception)
                {
                    // An unexpected error occurred, so ignore it.
                }
            }
        }
        #endregion
    }
}
