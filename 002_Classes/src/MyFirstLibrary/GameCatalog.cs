/*
 * Runs a box-art catalog screen as a small state machine: the caller invokes update once per frame
 * and draw after it, and update moves through reset, browse, sliding, zoom-in, single-game and
 * zoom-out states. Browsing shows a horizontal row of box-art textures. Left and right change the
 * selection and slide the whole row until the chosen box is centred, A zooms that box up and fades
 * in its four wrapped quotes, and B makes update return true. A separate loading or exiting
 * display runs through setupLoading, then updateLoading with drawLoading or drawExiting; it pulses
 * a status string and fades in one randomly chosen box with its quotes. All paths share
 * browserSelection, the position arrays and the tint colors, and every position is derived from
 * the screen bounds and the first texture's size.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MyFirstLibrary
{
    public class GameCatalog
    {
        /// <summary>
        /// Modes of the catalog. update branches on them to choose input handling and animation
        /// steps, and draw branches on them to choose what to render.
        /// </summary>
        private enum State
        {
            reset,
            browse,
            transitionNext,
            transitionZoomIn,
            transitionZoomOut,
            specificGame
        }

        //Main
        private SpriteFont font;
        /// <summary>
        /// Every layout position is computed from this rectangle's edges and its Center, so the
        /// screen is laid out symmetrically about that centre.
        /// </summary>
        private Rectangle screenBounds;
        /// <summary>
        /// Starts in reset so that the first update call runs reset() and centres the row before
        /// anything is browsed.
        /// </summary>
        private State state = State.reset;
        /// <summary>
        /// Fixes the length of the texture and position arrays and bounds both the selection index
        /// and the random picks (0 to 7).
        /// </summary>
        private const int catalogCount = 8;
        /// <summary>
        /// One index shared by the texture array, the position array and the first dimension of
        /// quotes and quoteVects.
        /// </summary>
        private int browserSelection = 0;
        /// <summary>
        /// The same instance is played for every selection change, zoom in and zoom out.
        /// </summary>
        private SoundEffectInstance navigation;

        //Box art
        private TextureStretcher textureStretcher = new TextureStretcher();
        /// <summary>
        /// Scale of the single-game and loading views, and the size that zoomIn grows focusScale
        /// toward.
        /// </summary>
        private float boxArtScale = 0.75f;
        /// <summary>
        /// Top-left corner that centres the box at boxArtScale; the four quote boxes are laid out
        /// around it.
        /// </summary>
        private Vector2 boxArtVect;
        /// <summary>
        /// Size of the first texture at boxArtScale, used to size and place the quote boxes.
        /// </summary>
        private Vector2 scaledBoxArtDimensions;
        /// <summary>
        /// Unscaled size of the first texture; the row, the focus and the centring maths all
        /// multiply it by a scale.
        /// </summary>
        private Vector2 fullSizeBoxArtDimensions;
        /// <summary>
        /// Scale of boxes in the browsing row and the target of zoomOut. It also sets the slot
        /// spacing, because adjacent slots are exactly one scaled width apart with no gap.
        /// </summary>
        private float unselectedBoxArtScale = 0.5f;
        /// <summary>
        /// Tint of the non-selected boxes during zooms. Its channels drop together from 255 to 0
        /// while zooming in and rise back while zooming out.
        /// </summary>
        private Color unselectedBoxColor = Color.White;
        /// <summary>
        /// Stays opaque white; used for the header text and for the focused or single box.
        /// </summary>
        private Color selectedBoxColor = Color.White;
        /// <summary>
        /// Filled from the constructor's BoxArt argument by index, so texture i goes with quote row
        /// i.
        /// </summary>
        private Texture2D[] boxArtCollectionTextures = new Texture2D[catalogCount];
        /// <summary>
        /// Top-left of each row slot at unselectedBoxArtScale; sliding moves all of them by the
        /// same amount.
        /// </summary>
        private Vector2[] boxArtCollectionVects = new Vector2[catalogCount];

        //Quotes
        private Color quoteColor = new Color(0, 0, 0, 0);
        /// <summary>
        /// Used both when wrapping text in the constructor and when drawing it, so the wrapped
        /// lines fit the boxes only while the two values match.
        /// </summary>
        private float quoteScale = 0.25f;
        /// <summary>
        /// Pixels from a quote box's left edge to where its text starts; also passed to the
        /// wrapper.
        /// </summary>
        private int quoteInset = 72;
        /// <summary>
        /// Four regions beside the centred box: 0 and 1 are the top and bottom halves on the left,
        /// and 2 and 3 are the same on the right.
        /// </summary>
        private Rectangle[] quoteBoxes = new Rectangle[4];
        /// <summary>
        /// Row i holds the four quotes for texture i, and column j is drawn in quoteBoxes[j]. The
        /// constructors replace each entry with its wrapped form, and draw indexes this array by
        /// browserSelection.
        /// </summary>
        private string[,] quotes = { { "'In a sense, Dinora is a cheaper, Skyrim-esque version of " +
                                     "Terraria... how can anyone really pass that up?' - HARDCOREGAMER",

                                     "'...a game with this amount of choice and variety can't be ignored or dismissed.' " +
                                     "- THE XBLIG",

                                     "'You'd be hard pressed to find an Indie game like Dinora on " +
                                     "the Indie Marketplace' - TALK NERDY TO ME",

                                     "'Its games like this that makes me kind of wish that Micorsoft " +
                                     "would bring back XBLIG... ' - E:INFO GAMES" },
                                     { "Compete in knock out tournaments for up to 16 players.",

                                       "Hone your drunken fighting skills by smashing wooden crates " +
                                       "inexplicably falling from the sky in training challenge mode.",

                                       "Features direct limb control for precision fighting action.",

                                       "Fight in the most intimidating of warrior wear, the mankini. Why? " +
                                       "I really don't know."},
                                     { "Includes keepy-uppy and freestyle football game modes.",

                                       "See how you compare to the worlds greatest with global scoreboards.",

                                       "Now with a festive easter egg that has no relevance unless it's Christmas!",

                                       "Unspaget yourself and become world champion."},
                                     { "Bringing Flappy Bird style fun to xbox.",

                                       "5 game modes, including inverted and speed, all with a local " +
                                       "multiplayer option.",

                                       "Collect coins to purchase new accessories and skins to wear in game.",

                                       "Collect all 35 medals and see how you compare to the worlds best on " +
                                       "the global scoreboards."},
                                     { "Combines the sliding mechanic of Three's with match 3 or more " +
                                       "gameplay.",

                                       "Work your way through 100 levels in Challenge Mode.",

                                       "Global scoreboards to keep things competitive.",

                                       "Includes Quickplay Mode for those who want to jump right in to " +
                                       "the action."},
                                     { "Bringing 2048 type gameplay to xbox.",

                                       "Includes 'SLIP AND SLIDE' and 'ONE STEP' game modes.",

                                       "Global scoreboards to keep things competitive.",

                                       "Simple and addictive gameplay."},
                                     { "Create your own world using a variety of themed block sets " +
                                       "including 'Medieval' and 'Futuristic'.",

                                       "Share the fun with drop-in/drop-out split-screen co-op for up " +
                                       "to 4 players.",

                                       "Use wires to create circuits and manipulate various items such as " +
                                       "doors and lights with the flip of a switch.",

                                       "Place transporters to travel instantaneously from one destination to " +
                                       "another."},
                                     { "Fight it out with 3 friends in Battle mode or join forces to take " +
                                       "on enemies in Horde mode.",

                                       "Go solo and test your skills in the tower to see how far you can climb " +
                                       "in Ascension mode.",

                                       "Create your own arenas in the easy to use level editor.",

                                       "Customise battles to create the kind of game you want to play."},
                                     { "Fight it out with 3 friends in Battle mode or join forces to take " +
                                       "on enemies in Horde mode.",

                                       "Go solo and test your skills in the tower to see how far you can climb " +
                                       "in Ascension mode.",

                                       "Create your own arenas in the easy to use level editor.",

                                       "Customise battles to create the kind of game you want to play."}};

        /// <summary>
        /// Created with the same dimensions as quotes; entry [i,j] is the text origin inside
        /// quoteBoxes[j].
        /// </summary>
        private Vector2[,] quoteVects;

        //Also available
        private string alsoAvailable = "AVAILABLE NOW ON XBLIG";
        /// <summary>
        /// Holds the measured size of the header at first, then is overwritten with its top-left
        /// position.
        /// </summary>
        private Vector2 alsoAvailableStringVect;
        private float alsoAvailableScale = 0.5f;

        //Zoom in out animation
        private float timer = baseTimer; //16 is around 60 fps consistency. subtract gametime milliseconds and use resultant value relative to base value
        /// <summary>
        /// Milliseconds per animation step, about one frame at 60 fps.
        /// </summary>
        private const float baseTimer = 16;
        /// <summary>
        /// Current scale of the zooming box. It starts at the row scale and grows toward
        /// boxArtScale.
        /// </summary>
        private float focusScale = 0.5f;
        /// <summary>
        /// Top-left that keeps the zooming box centred at focusScale; it is recomputed whenever
        /// focusScale changes.
        /// </summary>
        private Vector2 focusVect;

        //Exiting/Loading
        private string exiting = "EXITING GAME...";
        /// <summary>
        /// Set by setupLoading to centre the exiting text on the given point.
        /// </summary>
        private Vector2 exitingVect;
        private string loading = "LOADING...";
        /// <summary>
        /// Set by setupLoading to centre the loading text on the given point.
        /// </summary>
        private Vector2 loadingVect;
        /// <summary>
        /// Tint of the status text; it pulses between transparent and white in updateLoading.
        /// </summary>
        private Color loadingColor = new Color(0, 0, 0, 0);
        /// <summary>
        /// Tint of the box, quotes and header on the loading screens. It fades in once and then
        /// stays at full white.
        /// </summary>
        private Color loadingBoxArtColor = new Color(0, 0, 0, 0);
        /// <summary>
        /// Milliseconds to wait before the next loading step. It is 1000 for the pause before each
        /// rise and baseTimer between steps.
        /// </summary>
        private float loadingTimer = 1000;
        /// <summary>
        /// loadingFade is true while the status text is fading out; fadeInBoxArt stays true until
        /// the box art has reached full opacity.
        /// </summary>
        private bool loadingFade = false, fadeInBoxArt = true;

        //Randomise adverts
        private Random random = new Random();

        //Xbox
        //Construct with default quotes
        public GameCatalog(SpriteFont Font, Rectangle ScreenBounds,
            SoundEffect Navigation, Texture2D[] BoxArt)
        {
            //Load content
            font = Font;
            // Default-quotes constructor. It keeps the built-in quotes field and derives every
            // layout position once, here.
            screenBounds = ScreenBounds;
            // Creates one playable instance from the sound effect for reuse on each navigation.
            navigation = Navigation.CreateInstance();

            //Also available XBLIG
            alsoAvailableStringVect = font.MeasureString(alsoAvailable) * alsoAvailableScale;
            // Centres the scaled header horizontally, e.g. a 400-px measured width at scale 0.5
            // gives 200, so on a 1280-wide screen X = 640 - 100 = 540.
            alsoAvailableStringVect.X = screenBounds.Center.X - alsoAvailableStringVect.X / 2;
            // Places the header half its scaled height below the top edge of the screen bounds.
            alsoAvailableStringVect.Y = screenBounds.Y + alsoAvailableStringVect.Y/2;

            //Images
            for (int i = 0; i < BoxArt.Length; i++)
            {
                // Copies by index into the fixed 8-slot array, so BoxArt must hold no more than
                // catalogCount textures.
                boxArtCollectionTextures[i] = BoxArt[i];
            }

            // Only texture 0's size is read, so every box is laid out with that width and height.
            fullSizeBoxArtDimensions.X = boxArtCollectionTextures[0].Width;
            fullSizeBoxArtDimensions.Y = boxArtCollectionTextures[0].Height;
            scaledBoxArtDimensions.X = boxArtCollectionTextures[0].Width * boxArtScale;
            scaledBoxArtDimensions.Y = boxArtCollectionTextures[0].Height * boxArtScale;
            // Centres the box at boxArtScale, e.g. a 400x560 texture gives 300x420, so on a
            // 1280x720 screen the corner is (490, 150).
            boxArtVect.X = screenBounds.Center.X - scaledBoxArtDimensions.X / 2;
            boxArtVect.Y = screenBounds.Center.Y - scaledBoxArtDimensions.Y / 2;

            //Focus vect
            focusVect.X = screenBounds.Center.X - (fullSizeBoxArtDimensions.X * focusScale) / 2;
            // Centres the focus at its starting scale of 0.5, the same size as a row box.
            focusVect.Y = screenBounds.Center.Y - (fullSizeBoxArtDimensions.Y * focusScale) / 2;

            //Quote boxes
            quoteBoxes[0] = new Rectangle(screenBounds.X,
                (int)(boxArtVect.Y + scaledBoxArtDimensions.Y * 0.0f),
                (int)(boxArtVect.X - screenBounds.X),
                (int)(scaledBoxArtDimensions.Y / 2));
            // Each quote box is as wide as the gap between the screen's left edge and the centred
            // box, and half as tall as the box. In the 1280x720 example the left boxes are
            // (0,150,490,210) and (0,360,490,210).
            quoteBoxes[1] = new Rectangle(screenBounds.X,
                (int)(boxArtVect.Y + scaledBoxArtDimensions.Y * 0.5f),
                (int)(boxArtVect.X - screenBounds.X),
                (int)(scaledBoxArtDimensions.Y / 2));
            // The right boxes start at the box's right edge, reusing the left gap as their width
            // because the box is centred; in the example they are (790,150,490,210) and
            // (790,360,490,210).
            quoteBoxes[2] = new Rectangle((int)(boxArtVect.X + scaledBoxArtDimensions.X),
                (int)(boxArtVect.Y + scaledBoxArtDimensions.Y * 0.0f),
                (int)(boxArtVect.X - screenBounds.X),
                (int)(scaledBoxArtDimensions.Y / 2));
            quoteBoxes[3] = new Rectangle((int)(boxArtVect.X + scaledBoxArtDimensions.X),
                (int)(boxArtVect.Y + scaledBoxArtDimensions.Y * 0.5f),
                (int)(boxArtVect.X - screenBounds.X),
                (int)(scaledBoxArtDimensions.Y / 2));

            //Quotes
            quoteVects = new Vector2[quotes.GetLength(0), quotes.GetLength(1)];
            // Walks every game row and every quote column; column j must have a matching
            // quoteBoxes[j], so quotes can have at most four columns.
            for (int i = 0; i < quotes.GetLength(0); i++)
            {
                for (int j = 0; j < quotes.GetLength(1); j++)
                {
                    // Text starts quoteInset pixels in from the box's left edge and at the box's
                    // top.
                    quoteVects[i, j] = new Vector2(quoteBoxes[j].X + quoteInset, quoteBoxes[j].Y);

                    // Replaces the quote in place with WrapText.wrapText's result for this font,
                    // scale, box and inset, so drawing never wraps again.
                    quotes[i, j] = WrapText.wrapText(font, quoteScale, quotes[i, j],
                        quoteBoxes[j], quoteInset);
                }
            }

            //Box art gallery vects
            for (int i = 0; i < boxArtCollectionVects.Length; i++)
            {
                // Places slot i at i scaled widths to the right of a centred slot 0. reset re-lays
                // the row around selection 4 before it is first drawn.
                boxArtCollectionVects[i].X = screenBounds.Center.X -
                    ((fullSizeBoxArtDimensions.X * unselectedBoxArtScale) / 2) +
                    (i * (fullSizeBoxArtDimensions.X * unselectedBoxArtScale));
                // All slots share one Y that vertically centres a box at unselectedBoxArtScale.
                boxArtCollectionVects[i].Y = screenBounds.Center.Y -
                    (fullSizeBoxArtDimensions.Y * unselectedBoxArtScale) / 2;
            }
        }

        //Xbox with quotes
        public GameCatalog(SpriteFont Font, Rectangle ScreenBounds,
            SoundEffect Navigation, Texture2D[] BoxArt, String[,] Quotes)
        {
            //Load content
            font = Font;
            // Same layout as the default constructor, but it uses caller-supplied quotes in place
            // of the built-in ones.
            screenBounds = ScreenBounds;
            navigation = Navigation.CreateInstance();

            //Also available XBLIG
            alsoAvailableStringVect = font.MeasureString(alsoAvailable) * alsoAvailableScale;
            alsoAvailableStringVect.X = screenBounds.Center.X - alsoAvailableStringVect.X / 2;
            alsoAvailableStringVect.Y = screenBounds.Y + alsoAvailableStringVect.Y / 2;

            //Images
            for (int i = 0; i < BoxArt.Length; i++)
            {
                boxArtCollectionTextures[i] = BoxArt[i];
            }

            fullSizeBoxArtDimensions.X = boxArtCollectionTextures[0].Width;
            fullSizeBoxArtDimensions.Y = boxArtCollectionTextures[0].Height;
            scaledBoxArtDimensions.X = boxArtCollectionTextures[0].Width * boxArtScale;
            scaledBoxArtDimensions.Y = boxArtCollectionTextures[0].Height * boxArtScale;
            boxArtVect.X = screenBounds.Center.X - scaledBoxArtDimensions.X / 2;
            boxArtVect.Y = screenBounds.Center.Y - scaledBoxArtDimensions.Y / 2;

            //Focus vect
            focusVect.X = screenBounds.Center.X - (fullSizeBoxArtDimensions.X * focusScale) / 2;
            focusVect.Y = screenBounds.Center.Y - (fullSizeBoxArtDimensions.Y * focusScale) / 2;

            //Quote boxes
            quoteBoxes[0] = new Rectangle(screenBounds.X,
                (int)(boxArtVect.Y + scaledBoxArtDimensions.Y * 0.0f),
                (int)(boxArtVect.X - screenBounds.X),
                (int)(scaledBoxArtDimensions.Y / 2));
            quoteBoxes[1] = new Rectangle(screenBounds.X,
                (int)(boxArtVect.Y + scaledBoxArtDimensions.Y * 0.5f),
                (int)(boxArtVect.X - screenBounds.X),
                (int)(scaledBoxArtDimensions.Y / 2));
            quoteBoxes[2] = new Rectangle((int)(boxArtVect.X + scaledBoxArtDimensions.X),
                (int)(boxArtVect.Y + scaledBoxArtDimensions.Y * 0.0f),
                (int)(boxArtVect.X - screenBounds.X),
                (int)(scaledBoxArtDimensions.Y / 2));
            quoteBoxes[3] = new Rectangle((int)(boxArtVect.X + scaledBoxArtDimensions.X),
                (int)(boxArtVect.Y + scaledBoxArtDimensions.Y * 0.5f),
                (int)(boxArtVect.X - screenBounds.X),
                (int)(scaledBoxArtDimensions.Y / 2));

            //Quotes
            quotes = Quotes;
            // quotes now refers to the caller's array, so the wrapping below rewrites the caller's
            // own strings. The caller's dimensions size quoteVects, and their column count must
            // not exceed four.
            quoteVects = new Vector2[quotes.GetLength(0), quotes.GetLength(1)];
            for (int i = 0; i < quotes.GetLength(0); i++)
            {
                for (int j = 0; j < quotes.GetLength(1); j++)
                {
                    quoteVects[i, j] = new Vector2(quoteBoxes[j].X + quoteInset, quoteBoxes[j].Y);
                                     
                    quotes[i, j] = WrapText.wrapText(font, quoteScale, quotes[i, j],
                        quoteBoxes[j], quoteInset);
                }
            }
            
            //Box art gallery vects
            for (int i = 0; i < boxArtCollectionVects.Length; i++)
            {
                boxArtCollectionVects[i].X = screenBounds.Center.X - 
                    ((fullSizeBoxArtDimensions.X * unselectedBoxArtScale) / 2) +
                    (i * (fullSizeBoxArtDimensions.X * unselectedBoxArtScale));
                boxArtCollectionVects[i].Y = screenBounds.Center.Y - 
                    (fullSizeBoxArtDimensions.Y * unselectedBoxArtScale) / 2;
            }
        }

        //State: reset
        private void reset()
        {
            // Every reset starts browsing from game 4, whatever was selected before.
            browserSelection = 4;
            for (int i = 0; i < boxArtCollectionVects.Length; i++)
            {
                // Offsets each slot by its distance from the selection, e.g. with a 400-px texture
                // (200-px slots) slot 4 sits at centre - 100, slot 0 at centre - 900 and slot 7 at
                // centre + 500.
                boxArtCollectionVects[i].X = screenBounds.Center.X -
                    ((fullSizeBoxArtDimensions.X * unselectedBoxArtScale) / 2) +
                    ((0 - browserSelection + i) * (fullSizeBoxArtDimensions.X * unselectedBoxArtScale));
                boxArtCollectionVects[i].Y = screenBounds.Center.Y -
                    (fullSizeBoxArtDimensions.Y * unselectedBoxArtScale) / 2;
            }

            // The focus is re-centred here using the value focusScale holds at this point, and
            // focusScale is set back to 0.5 on the next line.
            focusVect.X = screenBounds.Center.X - (fullSizeBoxArtDimensions.X * focusScale) / 2;
            focusVect.Y = screenBounds.Center.Y - (fullSizeBoxArtDimensions.Y * focusScale) / 2;
            focusScale = 0.5f;
            // reset lasts a single update; draw shows only the header for that frame.
            state = State.browse;
        }

        //State: update
        public bool update(GameTime gameTime, ControllingPlayers controllingPlayers)
        {
            // The stretcher advances every frame in every state, so its animation keeps running
            // while it is off screen.
            textureStretcher.update(gameTime);
            // Only one branch runs per call, so each transition step takes a separate frame.
            switch (state)
            {
                case State.reset:
                    reset();
                    break;
                case State.browse:
                    //Get game
                    if (controllingPlayers.buttonPressed(0, Buttons.A))
                    {
                        // Only the first index passed to buttonPressed is checked; A takes
                        // priority over B and the directions in the same frame.
                        state = State.transitionZoomIn;
                        navigation.Play();
                    }
                    else
                    {
                        //Get out
                        if (controllingPlayers.buttonPressed(0, Buttons.B))
                        {
                            // Going back to reset means the next update re-centres on game 4, and
                            // returning true tells the caller to leave the catalog.
                            state = State.reset;
                            return true;
                        }

                        //Left
                        if ((controllingPlayers.buttonPressed(0, Buttons.DPadLeft) ||
                            controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickLeft)))
                        {
                            // The selection is clamped: at 0 a left press does nothing and plays
                            // no sound, and the same holds for a right press at catalogCount - 1.
                            if(browserSelection > 0)
                            {
                                browserSelection--;
                                state = State.transitionNext;
                                navigation.Play();
                            }
                        }
                        //Right
                        else if ((controllingPlayers.buttonPressed(0, Buttons.DPadRight) ||
                            controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickRight)))
                        {
                            if(browserSelection < catalogCount - 1)
                            {
                                browserSelection++;
                                state = State.transitionNext;
                                navigation.Play();
                            }
                        }
                    }
                    break;

                    //Transition
                case State.transitionNext:
                    // The shared timer advances by frame time and triggers at most one step per
                    // update, e.g. timer 16 minus 17 ms gives -1, so one step runs and timer
                    // becomes 15. Adding baseTimer instead of resetting keeps the leftover time.
                    timer -= gameTime.ElapsedGameTime.Milliseconds;
                    if (timer <= 0)
                    {
                        timer += baseTimer;
                        moveBoxArtVects();
                    }
                    break;
                case State.transitionZoomIn:
                    timer -= gameTime.ElapsedGameTime.Milliseconds;
                    if (timer <= 0)
                    {
                        timer += baseTimer;
                        zoomIn();
                    }
                    break;
                case State.transitionZoomOut:
                    timer -= gameTime.ElapsedGameTime.Milliseconds;
                    if (timer <= 0)
                    {
                        timer += baseTimer;
                        zoomOut();
                    }
                    break;

                    //Specific
                case State.specificGame:
                    // Either A or B leaves the single-game view through the zoom-out animation.
                    if (controllingPlayers.buttonPressed(0, Buttons.A) ||
                        controllingPlayers.buttonPressed(0, Buttons.B))
                    {
                        state = State.transitionZoomOut;
                        navigation.Play();
                    }
                    break;
            }
            // Every path other than B in browse reports that the catalog is still active.
            return false;
        }

        //Transition to next
        private void moveBoxArtVects()
        {
            //Check if we are at the next box
            if ((int)(boxArtCollectionVects[browserSelection].X + fullSizeBoxArtDimensions.X * 
                unselectedBoxArtScale / 2) != screenBounds.Center.X)
            {
                //Calculate difference from centre to box
                var offset = boxArtCollectionVects[browserSelection].X + 
                    (fullSizeBoxArtDimensions.X * unselectedBoxArtScale / 2) - screenBounds.Center.X;

                // Every slot moves by the same amount, keeping the spacing, while the step shrinks
                // near the target. For example, an offset of 200 takes nine 20-px steps to 20,
                // three 5-px steps to 5, then five 1-px steps to 0. The next call sees the box
                // centred and returns to browse.
                for (int i = 0; i < boxArtCollectionVects.Length; i++)
                {
                    //Fast
                    if (Math.Abs(offset) > 20)
                    {
                        // A positive offset means the box is right of centre, so the row moves
                        // left.
                        boxArtCollectionVects[i].X += (offset > 0 ? -20 : 20);
                    }
                        //Medium
                    else if (Math.Abs(offset) > 5)
                    {
                        // Below 20 px the step drops to 5 so that the row lands exactly on the
                        // centre instead of overshooting it.
                        boxArtCollectionVects[i].X += (offset > 0 ? -5 : 5);
                    }
                        //Slow
                    else
                    {
                        // For the last 5 px the row moves 1 px per step until the truncated centre
                        // equals the screen centre.
                        boxArtCollectionVects[i].X += (offset > 0 ? -1 : 1);
                    }
                }
            }
            else state = State.browse;
        }

        //Zoom in on selected box art
        private void zoomIn()
        {
            // 255 is exactly 15 times 17, so after 15 steps the tint reaches 0 without byte
            // wraparound.
            if (unselectedBoxColor.A > 0)
            {
                //Deselect boxes
                unselectedBoxColor.A -= 17;
                // All four channels move together, keeping the tint a white whose colour matches
                // its alpha while it fades.
                unselectedBoxColor.R -= 17;
                unselectedBoxColor.G -= 17;
                unselectedBoxColor.B -= 17;

                //Select quote
                quoteColor.A += 17;
                // The quotes fade in at the same rate, reaching 255 when the other boxes reach 0.
                quoteColor.R += 17;
                quoteColor.G += 17;
                quoteColor.B += 17;
            }

            // At 0.02 per step, focusScale passes 0.75 after about 13 steps, before the 15-step
            // fade ends.
            if (focusScale < boxArtScale)
            {
                // Growing about the screen centre: each step recomputes the corner so the box
                // expands evenly on all sides.
                focusScale += 0.02f;
                focusVect.X = screenBounds.Center.X - (fullSizeBoxArtDimensions.X * focusScale) / 2;
                focusVect.Y = screenBounds.Center.Y - (fullSizeBoxArtDimensions.Y * focusScale) / 2;
            }
            else if(unselectedBoxColor.A == 0)
            {
                // Only switches once both the scale and the fade have finished; in practice this
                // happens on the 15th step.
                state = State.specificGame;
            }
        }

        //Zoom out on selected box art
        private void zoomOut()
        {
            // Mirrors zoomIn: 15 steps of 17 bring the other boxes back to full white and the
            // quotes to transparent.
            if (unselectedBoxColor.A < 255)
            {
                unselectedBoxColor.A += 17;
                unselectedBoxColor.R += 17;
                unselectedBoxColor.G += 17;
                unselectedBoxColor.B += 17;

                // The quotes fade out in step with the boxes fading back in.
                quoteColor.A -= 17;
                quoteColor.R -= 17;
                quoteColor.G -= 17;
                quoteColor.B -= 17;
            }

            // Shrinks by 0.02 per step about the screen centre until focusScale is no longer above
            // the row scale.
            if (focusScale > unselectedBoxArtScale)
            {
                focusScale -= 0.02f;
                focusVect.X = screenBounds.Center.X - (fullSizeBoxArtDimensions.X * focusScale) / 2;
                focusVect.Y = screenBounds.Center.Y - (fullSizeBoxArtDimensions.Y * focusScale) / 2;
            }
            else if (unselectedBoxColor.A == 255)
            {
                // Browsing resumes only after the fade is complete; the row positions are
                // unchanged from before the zoom.
                state = State.browse;
            }
        }

        //State: draw
        public void draw(SpriteBatch spriteBatch)
        {
            // One Begin/End pair covers the whole frame; this draw must not be called while
            // another Begin on this sprite batch is open.
            spriteBatch.Begin();
            // The header is drawn in every state, including reset.
            spriteBatch.DrawString(font, alsoAvailable, alsoAvailableStringVect,
               selectedBoxColor, 0, new Vector2(0, 0), alsoAvailableScale, SpriteEffects.None, 0);
            // Each state draws its own content; positions and tints come from the update steps.
            switch (state)
            {
                // Nothing but the header is drawn here, because reset lasts a single update.
                case State.reset:

                    break;
                // Non-selected boxes are drawn first, so the selected box drawn by the stretcher
                // appears over them.
                case State.browse:
                    //Draw unselected boxes
                    for (int i = 0; i < boxArtCollectionTextures.Length; i++)
                    {
                        if (i != browserSelection)
                        {
                            // Loops over all catalogCount slots and draws each at the row scale in
                            // plain white.
                            spriteBatch.Draw(boxArtCollectionTextures[i],
                                boxArtCollectionVects[i], null, Color.White, 0.0f, new Vector2(0, 0),
                                unselectedBoxArtScale, SpriteEffects.None, 0);
                        }
                    }
                    //Draw selected
                    textureStretcher.draw(spriteBatch, boxArtCollectionTextures[browserSelection],
                        boxArtCollectionVects[browserSelection], unselectedBoxArtScale);
                    break;
                // Same as browse; the slots have already been moved by moveBoxArtVects.
                case State.transitionNext:
                    //Draw unselected boxes
                    for (int i = 0; i < boxArtCollectionTextures.Length; i++)
                    {
                        if (i != browserSelection)
                        {
                            spriteBatch.Draw(boxArtCollectionTextures[i],
                                boxArtCollectionVects[i], null, Color.White, 0.0f, new Vector2(0, 0),
                                unselectedBoxArtScale, SpriteEffects.None, 0);
                        }
                    }
                    textureStretcher.draw(spriteBatch, boxArtCollectionTextures[browserSelection],
                        boxArtCollectionVects[browserSelection], unselectedBoxArtScale);
                    break;
                // Other boxes are drawn with the fading tint, the chosen box at the growing focus,
                // and the quotes in their fading-in color.
                case State.transitionZoomIn:
                    //Draw unselected boxes
                    for (int i = 0; i < boxArtCollectionTextures.Length; i++)
                    {
                        if (i != browserSelection)
                        {
                            // unselectedBoxColor drops toward transparent during this state.
                            spriteBatch.Draw(boxArtCollectionTextures[i],
                                boxArtCollectionVects[i], null, unselectedBoxColor, 0.0f,
                                new Vector2(0, 0), unselectedBoxArtScale, SpriteEffects.None, 0);
                        }
                    }

                    //Draw selected
                    spriteBatch.Draw(boxArtCollectionTextures[browserSelection], focusVect, null,
                        selectedBoxColor, 0.0f, new Vector2(0, 0), 
                        focusScale, SpriteEffects.None, 0);

                    //Draw quote
                    for (int i = 0; i < quotes.GetLength(1); i++)
                    {
                        // Draws the selected game's quotes at their precomputed origins, already
                        // wrapped by the constructor.
                        spriteBatch.DrawString(font, quotes[browserSelection, i],
                            quoteVects[browserSelection, i], quoteColor, 0.0f, new Vector2(0, 0),
                            quoteScale, SpriteEffects.None, 0);
                    }
                    break;
                // Same layers as zoom-in, with the tint, focus and quote color running in reverse.
                case State.transitionZoomOut:
                    //Draw unselected boxes
                    for (int i = 0; i < boxArtCollectionTextures.Length; i++)
                    {
                        if (i != browserSelection)
                        {
                            spriteBatch.Draw(boxArtCollectionTextures[i],
                                boxArtCollectionVects[i], null, unselectedBoxColor, 0.0f, 
                                new Vector2(0, 0), unselectedBoxArtScale,
                                SpriteEffects.None, 0);
                        }
                    }

                    //Draw selected
                    spriteBatch.Draw(boxArtCollectionTextures[browserSelection], focusVect, null, selectedBoxColor, 
                        0.0f, new Vector2(0, 0), focusScale,
                        SpriteEffects.None, 0);

                    //Draw quote
                    for (int i = 0; i < quotes.GetLength(1); i++)
                    {
                        spriteBatch.DrawString(font, quotes[browserSelection, i],
                            quoteVects[browserSelection, i], quoteColor, 0.0f, new Vector2(0, 0), quoteScale,
                            SpriteEffects.None, 0);
                    }
                    break;
                // The single-game view uses the fixed boxArtVect and boxArtScale, not the focus
                // values from the zoom.
                case State.specificGame:
                    // Fully opaque box at the centred position used by the quote layout.
                    spriteBatch.Draw(boxArtCollectionTextures[browserSelection],
                        boxArtVect, null, selectedBoxColor, 0.0f,
                        new Vector2(0, 0), boxArtScale, SpriteEffects.None, 0);

                    //Draw quote
                    for (int i = 0; i < quotes.GetLength(1); i++)
                    {
                        spriteBatch.DrawString(font, quotes[browserSelection, i],
                            quoteVects[browserSelection, i], quoteColor, 0.0f, new Vector2(0, 0), quoteScale,
                            SpriteEffects.None, 0);
                    }
                    break;
            }
            // Ends the batch begun at the top so that the caller can draw afterwards.
            spriteBatch.End();
        }

        /// <summary>
        /// Must run before updateLoading, drawLoading or drawExiting. It centres both status
        /// strings on the given point, resets all loading fades and picks a random game.
        /// </summary>
        public void setupLoading(Vector2 position)
        {
            // Measured at full scale because both status strings are drawn without a scale
            // argument.
            exitingVect = font.MeasureString(exiting);
            exitingVect.X = position.X - exitingVect.X / 2;
            exitingVect.Y = position.Y - exitingVect.Y / 2;

            loadingVect = font.MeasureString(loading);
            loadingVect.X = position.X - loadingVect.X / 2;
            loadingVect.Y = position.Y - loadingVect.Y / 2;

            // Box art fades in again from transparent on each setup, and the text starts rising
            // after a 1000 ms pause.
            fadeInBoxArt = true;
            loadingBoxArtColor = new Color(0, 0, 0, 0);
            loadingFade = false;
            loadingColor = new Color(0, 0, 0, 0);
            loadingTimer = 1000;

            // Random.Next excludes the upper bound, so the pick is 0 to catalogCount - 1.
            browserSelection = random.Next(0, catalogCount);
        }

        /// <summary>
        /// Picks a new game for the loading views without touching any fade or timer state.
        /// </summary>
        public void randomiseAdvert()
        {
            browserSelection = random.Next(0, catalogCount);
        }

        /// <summary>
        /// Pulses the status text: after a 1000 ms pause it rises by 5 per step (51 steps to 255),
        /// then falls by 5 per step (51 steps to 0), then pauses again. Steps come every baseTimer
        /// milliseconds.
        /// </summary>
        public void updateLoading(GameTime gameTime)
        {
            loadingTimer -= gameTime.ElapsedGameTime.Milliseconds;
            if (loadingTimer <= 0)
            {
                // Assigns rather than adds, so time beyond the step is dropped and at most one
                // step runs per call.
                loadingTimer = baseTimer;
                if (loadingFade == true)
                {
                    loadingColor.A -= 5;
                    loadingColor.R -= 5;
                    loadingColor.G -= 5;
                    loadingColor.B -= 5;
                    // 255 is 51 times 5, so the alpha lands exactly on 0 and 255 with no byte
                    // wraparound.
                    if (loadingColor.A == 0)
                    {
                        loadingFade = false;
                        // Reaching transparent starts the 1000 ms pause before the next rise.
                        loadingTimer = 1000;
                    }
                }
                else
                {
                    loadingColor.A += 5;
                    loadingColor.R += 5;
                    loadingColor.G += 5;
                    loadingColor.B += 5;
                    // Reaching full white turns the text toward fading out on the next step.
                    if (loadingColor.A == 255)
                    {
                        loadingFade = true;
                    }
                    // Box art only fades during the first rise. It starts at 0 with the text, so
                    // both reach 255 on the same step, and after that the box art stays at full
                    // white.
                    if (fadeInBoxArt == true)
                    {
                        loadingBoxArtColor.A += 5;
                        loadingBoxArtColor.R += 5;
                        loadingBoxArtColor.G += 5;
                        loadingBoxArtColor.B += 5;
                        if (loadingBoxArtColor.A == 255)
                        {
                            fadeInBoxArt = false;
                        }
                    }
                }
            }
        }

        //Loading
        public void drawLoading(SpriteBatch spriteBatch)
        {
            // Opens and closes its own batch; setupLoading must have set loadingVect and the
            // selection.
            spriteBatch.Begin();  
            // Header, box and quotes all share loadingBoxArtColor, so they fade in together.
            spriteBatch.DrawString(font, alsoAvailable, alsoAvailableStringVect,
               loadingBoxArtColor, 0, new Vector2(0, 0), alsoAvailableScale, SpriteEffects.None, 0);         
            // The same centred position and scale as the single-game view.
            spriteBatch.Draw(boxArtCollectionTextures[browserSelection], boxArtVect, null,
                loadingBoxArtColor, 0.0f, new Vector2(0, 0), boxArtScale, SpriteEffects.None, 0);
            // Quotes are drawn at the positions computed for the single-game view.
            for(int i = 0; i < quotes.GetLength(1); i++)
            {
                spriteBatch.DrawString(font, quotes[browserSelection, i],
                            quoteVects[browserSelection, i], loadingBoxArtColor, 0.0f, new Vector2(0, 0), quoteScale,
                            SpriteEffects.None, 0);
            }
            // The status text uses the pulsing loadingColor at full scale, matching how
            // setupLoading measured it.
            spriteBatch.DrawString(font, loading, loadingVect, loadingColor);
            spriteBatch.End();
        }

        /// <summary>
        /// Same layers as drawLoading, with the exiting string in place of the loading string.
        /// </summary>
        public void drawExiting(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            // Uses the same fade-in tint as the loading view.
            spriteBatch.DrawString(font, alsoAvailable, alsoAvailableStringVect,
               loadingBoxArtColor, 0, new Vector2(0, 0), alsoAvailableScale, SpriteEffects.None, 0);
            spriteBatch.Draw(boxArtCollectionTextures[browserSelection], boxArtVect, null,
                loadingBoxArtColor, 0.0f, new Vector2(0, 0), boxArtScale, SpriteEffects.None, 0);
            for (int i = 0; i < quotes.GetLength(1); i++)
            {
                spriteBatch.DrawString(font, quotes[browserSelection, i],
                            quoteVects[browserSelection, i], loadingBoxArtColor, 0.0f, new Vector2(0, 0), quoteScale,
                            SpriteEffects.None, 0);
            }
            // Centred on the point given to setupLoading, and tinted with the same pulse as the
            // loading text.
            spriteBatch.DrawString(font, exiting, exitingVect, loadingColor);
            spriteBatch.End();
        }
    }
}
