/*
 * Runs the title screen and every menu before a game starts as one state machine. Each frame,
 * update refreshes controller input, then acts on the current State: it passes input to the title,
 * options, extras, game-type, world-selection, delete-confirmation or lobby screen and switches
 * state from what that screen returns. draw paints the background and then the screen for the same
 * state. Screen positions are worked out once in the constructor and measured again whenever the
 * text changes. Storage work runs on background threads guarded by Game1.accessingStorage or
 * Game1.backgroundThreadOccupiedProcessor4, and update polls these flags each frame to decide when
 * to move on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;

using MyFirstLibrary;

namespace _2D_World_Creator_Online
{
    /// <summary>
    /// Owns the layout, textures and selection state for each pre-game screen, and the local and
    /// network lobby objects that world selection hands control to.
    /// </summary>
    public class TitleScreen
    {
        /// <summary>
        /// storageSelect and loadOptions have no case in draw, so only the background shows while
        /// they run. startGetWorldGames launches the world-name thread, and gettingWorldNames waits
        /// for it to finish.
        /// </summary>
        public enum State { title, storageSelect, loadOptions, extra, options, gameType, startGetWorldGames, gettingWorldNames, worldSelection, gameLobbyLocal, gameLobbyNetwork, deleteWorldConfirmation};
        StandardTitle title;//stores information about the game title
        private string mainTitle = "MAIN MENU";//stores the game title
        /// <summary>
        /// Filled by getMenuTitlePosition, so the heading sits centred on the top edge of
        /// menuBorder1.
        /// </summary>
        protected Vector2 mainTitlePosition;

        public StandardExtraMenu extras;//stores information about the extras like credits and tell a friend
        private string extrasTitle = "EXTRAS";//stores the title for wthe extras
        private Vector2 extrasTitlePosition;//stores position of title for extras

        public StandardOptions options;//stores information about the game options
        private string optionsTitle = "OPTIONS"; //stores title for the options
        private Vector2 optionsTitlePosition;// stores position for options title

        public Color menuTitleColor = Color.White;

        private Texture2D menuBorder1; //stores the border image for the menu
        private Texture2D menuBorder2;
        private Vector2 menuBorder1Position; // stores the menyu borders position

        private GameLobbyLocal gameLobbyLocal;
        public GameLobbyNetwork gameLobbyNetwork;

        protected Texture2D background, fade;//stores the background and faded background textures
        /// <summary>
        /// An alpha of 175 out of 255 gives a mostly opaque black tint over the fade texture in
        /// drawFade.
        /// </summary>
        private Color fadeColor = new Color(0,0,0,175);

        /// <summary>
        /// Used as the backdrop for both the press-start splash and the loading screen.
        /// </summary>
        private Texture2D pressStartBanner;
        private Vector2 pressStartBannerPosition;

        /// <summary>
        /// selection stuff
        /// </summary>
        public State state = State.title;//stores the current title state
        /// <summary>
        /// These colours are passed to the title, extras and options menus, and are also used
        /// directly for highlighting in the game-type and world lists.
        /// </summary>
        public Color selected = Color.Yellow, notSelected = Color.Black;
        /// <summary>
        /// Scratch size written by setUpWorldSelection and updateSelectAndDeleteVect; getWorldNames
        /// measures into a local of the same name instead.
        /// </summary>
        private Vector2 wordSize;

        /// <summary>
        /// Assigned from GameSoundEffects.select in the constructor and played on each accepted
        /// menu input.
        /// </summary>
        protected SoundEffectInstance select;//play on input seccesful

        /// <summary>
        /// select game type stuff
        /// </summary>
        public GameType gameType = GameType.local; // stores the game type
        /// <summary>
        /// drawSelectGameType highlights row i when i equals (int)gameType, so each GameType value
        /// must have the same number as the index of its label here.
        /// </summary>
        protected string[] gameTypeString = new string[3] { "LOCAL", "SYSTEM LINK", "XBOX LIVE" };//stores the string array of game types for display purposes
        /// <summary>
        /// Top-left draw positions for the game-type labels, filled by setUpSelectGameType.
        /// </summary>
        protected Vector2[] gameTypeVect;//store the string vect for the game type titles
        protected string gameTypeTitle = "GAME TYPE";//stores the title for this screen
        private Vector2 gameTypeTitlePosition; // stores the position for the title

        /// <summary>
        /// world selection
        /// </summary>
        protected string worldSelectionTitle = "SELECT WORLD";
        private Vector2 worldSelectionTitleVect;
        /// <summary>
        /// Fixed at four slots. getWorldNames overwrites the entries by ref, and a slot equal to
        /// Game1.emptySaveSlot counts as free. Loops index worldNameVects by this array's length
        /// and the other way round, so both arrays must stay the same size.
        /// </summary>
        public string[] worldNames = new string[4] { "World 1", "World 2", "World 3", "World 4" };//stores the world name list based on storage
        /// <summary>
        /// Top-left positions of each world name, centred from the measured width of that name.
        /// </summary>
        protected Vector2[] worldNameVects = new Vector2[4];//stores the string vect for the world names based on worldNames
        /// <summary>
        /// Always kept in the range 0 to worldNames.Length - 1, wrapping at both ends in
        /// updateWorldSelection.
        /// </summary>
        public int worldSlotSelection = 0;//stores which world selected
        /// <summary>
        /// Set when a slot is confirmed: true if the chosen slot was empty.
        /// </summary>
        public bool newWorld = false;//stores if we are loading anew world
        private string delete = "DELETE (X)";
        private Vector2 deleteVect;
        private Vector2 deleteBorderPosition;
        private string selectString = "SELECT (A)";
        private Vector2 selectVect;
        private Vector2 selectBorderPosition;
        /// <summary>
        /// Text scale for the DELETE and SELECT prompts. It also scales the border padding in
        /// setUpWorldSelection: 20 * 0.75 gives 15, and 10 * 0.75 = 7.5 truncates to 7.
        /// </summary>
        private float deleteSelectScale = 0.75f;
        private Texture2D deleteBorder;
        private Texture2D selectBorder;
        /// <summary>
        /// Sizes returned by UIBorder.getMenuBounds for the two prompt strings.
        /// </summary>
        private Rectangle deleteRect;
        private Rectangle selectRect;

        /// <summary>
        /// delete world stuff
        /// </summary>
        private string deleteWorldTitle = "DELETE WORLD?";
        private Vector2 deleteWorldTitlePosition;
        /// <summary>
        /// Each option is drawn as two lines, the action and then its button prompt, with the
        /// second line set lower in initialiseDeleteWorld.
        /// </summary>
        private string[] deleteWorldConfirm = new string[2] { "CONFIRM", "[PRESS A]" }, deleteWorldCancel = new string[2] { "CANCEL", "[PRESS B]" };
        private Vector2[] deleteWorldConfirmPosition = new Vector2[2], deleteWorldCancelPosition = new Vector2[2];

        /// <summary>
        /// loading stuff
        /// </summary>
        private string loadingTitle = "LOADING";
        /// <summary>
        /// Keeps the undecorated message so updateLoading can strip the dots again after a full
        /// cycle.
        /// </summary>
        private string storedLoadingTitle = "LOADING";
        /// <summary>
        /// Counts how many dot pairs have been added, from 0 to 5.
        /// </summary>
        private int loadingDotCount = 0;
        /// <summary>
        /// Milliseconds left until the next dot step; reset to 500.
        /// </summary>
        private float loadingTimer = 0;
        private Vector2 loadingTitlePosition;

        private Texture2D customisationBox;
        private Vector2 customisationBoxPosition;
        private string customisation = "CUSTOMIZE";
        private Vector2 customisationPosition;
        /// <summary>
        /// Two-line labels, action above prompt, drawn in the customisation box at
        /// customisationKeyScale.
        /// </summary>
        private string[] changeClothes = new string[2] { "CHANGE CLOTHES", "[DPAD OR LEFTSTICK]" }, startGame = new string[2] { "CONTINUE", "[PRESS START]" };
        private Vector2[] changeClothesPosition = new Vector2[2], startGamePosition = new Vector2[2];
        /// <summary>
        /// Scale applied both when measuring and when drawing these labels, so the centring matches
        /// the size actually drawn.
        /// </summary>
        private float customisationKeyScale = 0.8f;

        /// <summary>
        /// Centres a heading horizontally on menuBorder1 and aligns its top with the border's top.
        /// For example, a border at x 340 that is 600 wide and a title 200 wide give x = 340 + 300
        /// - 100 = 540. menuBorder1 and menuBorder1Position must be set before this is called.
        /// </summary>
        private Vector2 getMenuTitlePosition(string title)
        {
            Vector2 titleSize = Game1.menuFont.MeasureString(title);
            
            return new Vector2(menuBorder1Position.X + (menuBorder1.Width * 0.5f) - (titleSize.X * 0.5f), menuBorder1Position.Y);
        }

        /// <summary>
        /// The order of the steps matters: menuBorder1 and its position must exist before any
        /// getMenuTitlePosition call or setup helper, and menuBorder2 must exist before
        /// world-selection code measures against it.
        /// </summary>
        public TitleScreen(ContentManager Content, SpriteFont catalogFont)
        {
            // The main menu; its update returns an integer code that the State.title case of
            // update acts on.
            title = new StandardTitle(Game1.menuFont, 1f, Game1.graphics.GraphicsDevice.Viewport.Bounds, Content.Load<SoundEffect>("SoundEffects/beep2"),new WordStretcher());
            // Unselected entries in the sub-menus are drawn black against the menu border art.
            title.changeUnselectedColor = Color.Black;


            //fillout extras
            string [,] extraMenuText = new string[8,4] {
                    {"'In a sense, Dinora is a cheaper, Skyrim-esque version of Terraria... how can anyone really pass that up?' - HARDCOREGAMER",
                    "'...a game with this amount of choice and variety can't be ignored or dismissed.' - THE XBLIG",
                    "'You'd be hard pressed to find an Indie game like Dinora on the Indie Marketplace' - TALK NERDY TO ME",
                    "'Its games like this that makes me kind of wish that Micorsoft would bring back XBLIG... ' - E:INFO GAMES"},

                    { "Compete in knock out tournaments for up to 16 players.", "Hone your drunken fighting skills by smashing wooden crates inexplicably falling from the sky in training challenge mode.", "Features direct limb control for precision fighting action.", "Fight in the most intimidating of warrior wear, the mankini. Why? I really don't know."},
                    { "Includes keepy-uppy and freestyle football game modes.", "See how you compare to the worlds greatest with global scoreboards.", "Now with a festive easter egg that has no relevance unless it's Christmas!", "Unspaget yourself and become world champion."},
                    { "Bringing Flappy Bird style fun to xbox.", "5 game modes, including inverted and speed, all with a local multiplayer option.", "Collect coins to purchase new accessories and skins to wear in game.", "Collect all 35 medals and see how you compare to the worlds best on the global scoreboards."},
                    { "Combines the sliding mechanic of Three's with match 3 or more gameplay.", "Work your way through 100 levels in Challenge Mode.", "Global scoreboards to keep things competitive.", "Includes Quickplay Mode for those who want to jump right in to the action."},
                    { "Bringing 2048 type gameplay to xbox.", "Includes 'SLIP AND SLIDE' and 'ONE STEP' game modes.", "Global scoreboards to keep things competitive.", "Simple and addictive gameplay."},
                    { "Fight it out with 3 friends in Battle mode or join forces to take on enemies in Horde mode.", "Go solo and test your skills in the tower to see how far you can climb in Ascension mode.", "Create your own arenas in the easy to use level editor.", "Customise battles to create the kind of game you want to play."},
                    { "Try to escape the mansion of a crazed serial killer.", "Intense horror gameplay with jump scares galore.", "A procedurally generated mansion means you'll likely never play the same game twice.", "Will you be able to escape the clutches of The Eviscerator?"}
                    };

            // Texture i and row i of extraMenuText describe the same catalog entry, so there are
            // eight textures in the same order as the eight text rows, each row holding four
            // lines.
            extras = new StandardExtraMenu(Game1.menuFont, 1f, Game1.graphics.GraphicsDevice.Viewport.Bounds, Content.Load<SoundEffect>("SoundEffects/beep2"),
                new Texture2D[] {
                    Content.Load<Texture2D>("Menus/DinoraBoxArt"),
                    Content.Load<Texture2D>("Menus/UDWBoxArt"),
                    Content.Load<Texture2D>("Menus/FFTBoxArt"),
                    Content.Load<Texture2D>("Menus/LittleFlappersBoxArt"),
                    Content.Load<Texture2D>("Menus/MatchAMonsterBoxArt"),
                    Content.Load<Texture2D>("Menus/MergeAMonsterBoxArt"),
                    Content.Load<Texture2D>("Menus/AscensionBoxArt"),
                    Content.Load<Texture2D>("Menus/GameOfHorror")},
                extraMenuText,
                new WordStretcher(),catalogFont);
            // Text used by the extras menu's tell-a-friend feature.
            extras.setTellFriendsMessage("Grab a copy of '2D World Creator Online' from the XBLIG marketplace so we can build a world together.");
            extras.changeUnselectedColor = Color.Black;

            // store the credits and add to extras
            string[] creditText = new string[3] { "CREDITS", "GAME DESIGN, PROGRAMMING AND ART", "RENNELOR" },
                         musicCredit1 = new string[2] { "MUSIC", "http://www.bensound.com" },
                         sfxCredit1 = new string[2] { "SOUND EFFECTS", "http://www.freesfx.co.uk" },
                         playerTesterCredit = new string[2] { "PLAY TESTERS", "JORDAN MERRICK" };
            // Four credit sections; the first string of each list is its heading and the remaining
            // strings are its entries.
            extras.credits.setUpCredits(new List<string>[4] { new List<string>(creditText), new List<string>(musicCredit1), new List<string>(sfxCredit1), new List<string>(playerTesterCredit) });

            // Starts with the current Game1 music and effects volumes.
            options = new StandardOptions(Game1.menuFont, 1f, Game1.graphics.GraphicsDevice.Viewport.Bounds, Content.Load<SoundEffect>("SoundEffects/beep2"),Game1.musicVolume,Game1.fxVolume,new WordStretcher(),true, true);
            options.changeUnselectedColor = Color.Black;

            
            background = Content.Load<Texture2D>("title");
            fade = Content.Load<Texture2D>("light");
            select = GameSoundEffects.select;

            // Loaded before the position below and before every getMenuTitlePosition call, which
            // read its size.
            menuBorder1 = Content.Load<Texture2D>("Menus/menuBox1");
            //store the menu border positions
            menuBorder1Position = new Vector2(Game1.graphics.GraphicsDevice.Viewport.Width * 0.5f - menuBorder1.Width * 0.5f, Game1.graphics.GraphicsDevice.Viewport.Height * 0.6f - menuBorder1.Height * 0.5f);

            // For example, a 1280x720 viewport and a 600x400 border give menuBorder1Position (340,
            // 232): centred horizontally, with the border's centre at 60% of the height.
            mainTitlePosition = getMenuTitlePosition(mainTitle);
            extrasTitlePosition = getMenuTitlePosition(extrasTitle);

            optionsTitlePosition = getMenuTitlePosition(optionsTitle);

            // Needed by updateSelectAndDeleteVect, which positions the delete and select prompts
            // from its width and height.
            menuBorder2 = Content.Load<Texture2D>("Menus/menuBox2");

            // Each of these setup calls reads menuBorder1Position or the viewport, so they run
            // only after the border layout above is known.
            setUpSelectGameType();

            setUpWorldSelection();

            initialiseDeleteWorld();

            initialiseLoading();

            // Loads the customisation box and lays out its labels for drawCustomisationBorder.
            initialiseCustomisation(Content);

            // Both lobbies are created up front; world selection later enters one of them
            // depending on gameType.
            gameLobbyLocal = new GameLobbyLocal(Content);
            gameLobbyNetwork = new GameLobbyNetwork(Content);

            pressStartBanner = Content.Load<Texture2D>("Menus/banner");
            // Starts centred on the screen. Drawing the splash later moves it down to 75% of the
            // height.
            pressStartBannerPosition = new Vector2(Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - pressStartBanner.Width * 0.5f, Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.Y - pressStartBanner.Height * 0.5f);
        }

        /// <summary>
        /// Call once per frame before draw. Input and the word stretcher animation are updated
        /// first, so every buttonPressed check below sees this frame's input.
        /// </summary>
        public void update(Storage gameStorage, GameTime gameTime)
        {
            Game1.controllingPlayers.update();

            Game1.wordStrecther.update(gameTime);
            
            //perform an update and store the values
            switch (state)
            {
                case State.title:
                    // title.update returns an action code: 1 opens game-type selection, 2 options,
                    // 3 extras, 4 exits the game, 5 is the storage step, and 0 and 6 change
                    // nothing here.
                    switch (title.update(gameTime, Game1.controllingPlayers))
                    {
                        case 0:
                            break;
                        case 1:
                            enterSelectGameType();
                            break;
                        case 2:
                            state = State.options;
                            break;
                        //change to the extras page
                        case 3:
                            state = State.extra;
                            break;
                        //if result is 4, quit the game. Clear the screen if we can.
                        case 4:
                            // The catalog advert is reshuffled before the game state is set to
                            // exit.
                            extras.catalog.randomiseAdvert();
                            Game1.gameState = Game1.GameState.exit;
                            break;
                        case 5: //choose storage devices
                            // With no storage device chosen yet, the player is sent to pick one.
                            // Otherwise the screen stays on the title and a network invite handler
                            // is added.
                            if (Game1.storage.deviceForAll == null)
                            {
                                state = State.storageSelect;
                            }
                            else
                            {
                                state = State.title;
                                gameLobbyNetwork.addInviteHandler();
                            }
                            break;
                        case 6:
                            break;
                    }
                    break;
                case State.storageSelect:
                    // Polled every frame until a device is obtained, then the options are loaded.
                    if (Game1.storage.getStorageForAll())
                    {
                        state = State.loadOptions;
                    }
                    break;
                case State.loadOptions:
                    //make sure we are not already reading the drive.
                    if (!Game1.accessingStorage)
                    {
                        Game1.displayDisc();

                        Game1.accessingStorage = true;
                        System.Threading.Thread newThread = new System.Threading.Thread(Game1.storage.DoLoadGameOptions);
                        newThread.Start();
                        state = State.title;
                        gameLobbyNetwork.addInviteHandler();
                    }
                    break;
                case State.options:
                    // options.update returns true when the player leaves the options menu. If
                    // storage is already in use, no save thread starts, but the menu still returns
                    // to the title.
                    if (options.update(gameTime, Game1.controllingPlayers))
                    {
                        //make sure we are not already writing to the drive.
                        if (!Game1.accessingStorage)
                        {
                            Game1.displayDisc();

                            Game1.accessingStorage = true;
                            System.Threading.Thread newThread = new System.Threading.Thread(Game1.storage.DoSaveGameOptions);
                            newThread.Start();
                        }
                        state = State.title;
                    }
                    else if (Game1.controllingPlayers.buttonPressed(0, Buttons.A) && options.getSelection == 3)//change storage device
                    {
                        state = State.storageSelect;
                    }

                    break;
                case State.extra:
                    //if we exit the extras menu, reture to title.
                    if (extras.update(gameTime, Game1.controllingPlayers))
                    {
                        state = State.title;
                    }
                    break;
                case State.gameType:
                    updateSelectGameType();
                    break;
                case State.startGetWorldGames:
                    // Only one processor-4 background job runs at a time. If one is already
                    // running, the loading animation continues and the launch is retried each
                    // frame.
                    if (!Game1.backgroundThreadOccupiedProcessor4)
                    {
                        Game1.backgroundThreadOccupiedProcessor4 = true;
                        System.Threading.Thread newThread = new System.Threading.Thread(getWorldNames);
                        newThread.Start();
                        state = State.gettingWorldNames;
                    }
                    else
                    {
                        updateLoading(gameTime);
                    }
                    break;
                case State.gettingWorldNames:
                    // The thread clears the flag when it is done; until then the loading message
                    // keeps animating.
                    if (!Game1.backgroundThreadOccupiedProcessor4)
                    {
                        state = State.worldSelection;
                    }
                    else
                    {
                        updateLoading(gameTime);
                    }
                    break;
                case State.worldSelection:
                    updateWorldSelection();
                    break;
                case State.deleteWorldConfirmation:
                    updateDeleteWorld();
                    break;
                case State.gameLobbyLocal:
                    gameLobbyLocal.update(gameTime);
                    break;
                case State.gameLobbyNetwork:
                    gameLobbyNetwork.update(gameTime);
                    break;
            }
        }

        public void returnToSpashScreen()
        {
            // Sends the title menu back to its press-start splash and shows the title state.
            title.returnToSplashScreen();
            state = State.title;
        }

        public void resetTitle()
        {
            state = State.title;
        }

        /// <summary>
        /// The background gets its own Begin/End pair and each screen then begins its own batch.
        /// Inside those pairs, calls made on Game1.spriteBatch only work when the spriteBatch
        /// argument is that same batch.
        /// </summary>
        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            spriteBatch.Draw(background, Vector2.Zero, Color.White);
            spriteBatch.End();

            //draw the title screen on top, perform an update and store the values
            switch (state)
            {
                case State.title:
                    // The main menu shows the boxed MAIN MENU heading. Any other title state shows
                    // the press-start banner instead.
                    if (title.getState == StandardTitle.State.main)
                    {
                        spriteBatch.Begin();
                        spriteBatch.Draw(menuBorder1, menuBorder1Position,Color.White);
                        Game1.spriteBatch.DrawString(Game1.menuFont, mainTitle, mainTitlePosition, menuTitleColor);
                        spriteBatch.End();
                    }
                    else 
                    {
                        // The Y is overwritten every frame here, so once the splash has been
                        // drawn, drawLoading also places the banner at 75% of the screen height
                        // rather than at its centred starting position.
                        pressStartBannerPosition.Y = (Game1.graphics.GraphicsDevice.Viewport.Bounds.Height * 0.75f - pressStartBanner.Height * 0.5f);
                        spriteBatch.Begin();
                        spriteBatch.Draw(pressStartBanner, pressStartBannerPosition, Color.White);
                        spriteBatch.End();
                    }
                    
                    title.draw(spriteBatch,selected,notSelected);
                    break;
                case State.extra:
                    // Outside browse mode the extras menu shows full-screen content, so the screen
                    // is dimmed instead of drawing the boxed heading.
                    if (extras.getState != StandardExtraMenu.State.browse)
                    {
                        drawFade(spriteBatch);
                    }
                    else
                    {
                        spriteBatch.Begin();
                        spriteBatch.Draw(menuBorder1, menuBorder1Position,Color.White);
                        Game1.spriteBatch.DrawString(Game1.menuFont, extrasTitle, extrasTitlePosition, menuTitleColor);
                        spriteBatch.End();
                    }
                    extras.draw(spriteBatch,selected,notSelected);
                    break;
                case State.options:
                    spriteBatch.Begin();
                    spriteBatch.Draw(menuBorder1, menuBorder1Position,Color.White);
                    Game1.spriteBatch.DrawString(Game1.menuFont, optionsTitle, optionsTitlePosition, menuTitleColor); 
                    spriteBatch.End();
                    options.draw(spriteBatch, selected, notSelected);
                    break;
                case State.gameType:
                    drawSelectGameType();
                    break;
                case State.startGetWorldGames:
                    drawLoading();
                    break;
                case State.gettingWorldNames:
                    drawLoading();
                    break;
                case State.worldSelection:
                    drawWorldSelection();
                    break;
                case State.deleteWorldConfirmation:
                    drawDeleteWorld();
                    break;
                case State.gameLobbyLocal:
                    gameLobbyLocal.draw();
                    break;
                case State.gameLobbyNetwork:
                    gameLobbyNetwork.draw();
                    break;
            }
        }

        /// <summary>
        /// Draws a list in gameCatalogFont: unselected entries in notSelected, and the entry at
        /// selectedWord through the word stretcher's animation. A selectedWord outside the range
        /// leaves every entry plain. words and wordVects must be the same length, and
        /// Game1.spriteBatch must already be begun.
        /// </summary>
        protected void drawArea(string[] words, Vector2[] wordVects, int selectedWord)
        {
            for (int i = 0; i < words.Length; i++)
            {
                if (i != selectedWord)
                {
                    Game1.spriteBatch.DrawString(Game1.gameCatalogFont, words[i], wordVects[i], notSelected);
                }
                else
                {
                    Game1.wordStrecther.draw(Game1.spriteBatch, Game1.gameCatalogFont, words[i], wordVects[i]);
                }
            }
        }

        /// <summary>
        /// Used when the extras menu is showing content, dimming the background behind it.
        /// </summary>
        public void drawFade(SpriteBatch spriteBatch)
        {
            //draw a screen wide overlay of a faded gray colour.
            spriteBatch.Begin();
            // Covers standardSizeViewport's bounds, not the current graphics viewport's.
            spriteBatch.Draw(fade, Game1.standardSizeViewport.Bounds, fadeColor);
            spriteBatch.End();
        }

        /// <summary>
        /// Each label is centred horizontally. Row i is placed at half the screen height plus i
        /// times that label's own height, minus half its height. For example, with a height of 720
        /// and labels 40 high, the rows start at y 340, 380 and 420.
        /// </summary>
        private void setUpSelectGameType()
        {
           
            gameTypeVect = new Vector2[gameTypeString.Length];
            for (int i = 0; i < gameTypeString.Length; i++)
            {
                gameTypeVect[i] = Game1.menuFont.MeasureString(gameTypeString[i]);
                gameTypeVect[i] = new Vector2(Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - gameTypeVect[i].X / 2, (Game1.graphics.GraphicsDevice.Viewport.Bounds.Height * 0.5f) + (gameTypeVect[i].Y * i) - gameTypeVect[i].Y * 0.5f);

            }

            gameTypeTitlePosition = getMenuTitlePosition(gameTypeTitle);
        }

        /// <summary>
        /// Returns to the game-type screen but keeps the previous gameType, unlike
        /// enterSelectGameType, which resets it to local.
        /// </summary>
        public void returnToSelectGameType()
        {
            state = State.gameType;
        }

        private void enterSelectGameType()
        {
            state = State.gameType;
            gameType = GameType.local;
        }

        /// <summary>
        /// Input is ignored while the system guide is open, so presses aimed at the overlay don't
        /// move this menu. B goes back to the title. The list does not wrap: local only moves down,
        /// and Xbox LIVE only moves up.
        /// </summary>
        private void updateSelectGameType()
        {
            if (!Guide.IsVisible)
            {
                if (Game1.controllingPlayers.buttonPressed(0, Buttons.B))
                {
                    state = State.title;
                    select.Play();
                }
                else 
                {
                    switch (gameType)
                    {
                        case GameType.local:
                            if (Game1.controllingPlayers.buttonPressed(0, Buttons.A))
                            {
                                // Local play goes straight to the world list, starting the
                                // world-name load first.
                                startGetWorldNames();
                                select.Play();
                            }
                            else if (Game1.controllingPlayers.buttonPressed(0, Buttons.DPadDown) || Game1.controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickDown))
                            {
                                gameType = GameType.systemLink;
                                select.Play();
                            }
                            break;
                        case GameType.systemLink:
                            if (Game1.controllingPlayers.buttonPressed(0, Buttons.A))
                            {
                                select.Play();

                                // In trial mode, network play calls Game1.setUpPush instead of
                                // opening a lobby.
                                if (Guide.IsTrialMode)
                                {
                                    Game1.setUpPush();
                                }
                                else
                                {
                                    gameLobbyNetwork.enter(gameType);
                                }

                            }
                            else if (Game1.controllingPlayers.buttonPressed(0, Buttons.DPadUp) || Game1.controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickUp))
                            {
                                gameType = GameType.local;
                                select.Play();
                            }
                            else if (Game1.controllingPlayers.buttonPressed(0, Buttons.DPadDown) || Game1.controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickDown))
                            {
                                gameType = GameType.xboxLive;
                                select.Play();
                            }
                            break;
                        case GameType.xboxLive:
                            if (Game1.controllingPlayers.buttonPressed(0, Buttons.A))
                            {
                                select.Play();

                                if (Guide.IsTrialMode)
                                {
                                    Game1.setUpPush();
                                }
                                else
                                {
                                    // Looks up the gamer signed in on the first controlling
                                    // player's index. A network lobby opens only if that gamer
                                    // exists and is allowed online sessions.
                                    SignedInGamer newGamer = Gamer.SignedInGamers[Game1.controllingPlayers.returnControllingPlayer[0]];

                                    if (newGamer != null && newGamer.Privileges.AllowOnlineSessions) 
                                    {
                                        gameLobbyNetwork.enter(gameType);
                                    }
                                    else if (!Guide.IsVisible) 
                                    {
                                        // Any exception from showing the message box is swallowed,
                                        // and the player stays on this screen.
                                        try {
                                            Guide.BeginShowMessageBox("GOLD ACCOUNT REQUIRED", "To enjoy a network game with your friends you need to sign in with an Xbox LIVE! Gold Account.", new string[1] { "OK" }, 0, MessageBoxIcon.Alert, null, null);
                                        }
                                        catch (Exception e) { }
                                    }
                                }
                            }
                            else if (Game1.controllingPlayers.buttonPressed(0, Buttons.DPadUp) || Game1.controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickUp))
                            {
                                gameType = GameType.systemLink;
                                select.Play();
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Draws the boxed heading and the three labels, highlighting the one whose index matches
        /// gameType.
        /// </summary>
        private void drawSelectGameType()
        {
            Game1.spriteBatch.Begin();
            Game1.spriteBatch.Draw(menuBorder1, menuBorder1Position, Color.White);

            Game1.spriteBatch.DrawString(Game1.menuFont, gameTypeTitle, gameTypeTitlePosition, menuTitleColor);

            for (int i = 0; i < gameTypeString.Length; i++)
            {
                if (i == (int)gameType)
                {
                    Game1.spriteBatch.DrawString(Game1.menuFont, gameTypeString[i], gameTypeVect[i], selected);
                }
                else
                {
                    Game1.spriteBatch.DrawString(Game1.menuFont, gameTypeString[i], gameTypeVect[i], notSelected);
                }
            }

            Game1.spriteBatch.End();
        }

        /// <summary>
        /// Only sets the state and the message; the background thread itself is started on the next
        /// update, in the startGetWorldGames case.
        /// </summary>
        public void startGetWorldNames()
        {
            state = State.startGetWorldGames;
            startNewLoadingScreen("ACCESSING WORLD NAMES");
        }

        /// <summary>
        /// Runs on a background thread pinned to hardware thread 4. It reads names only when a
        /// device is connected and no other storage job is running. With no device, every slot
        /// becomes Game1.emptySaveSlot and the name positions are not measured again. If storage is
        /// busy, the names and positions keep their previous values. In every path the flag is
        /// cleared at the end, which lets update advance out of gettingWorldNames.
        /// </summary>
        private void getWorldNames()
        {
            System.Threading.Thread.CurrentThread.SetProcessorAffinity(new int[] { 4 });
            //world names are only stored locally.

            if (Game1.storage.deviceForAll != null && Game1.storage.deviceForAll.IsConnected)
            {
                //load names from storage
                if (!Game1.accessingStorage)
                {
                    Game1.displayDisc();
                    // Fills worldNames in place through the ref argument.
                    Game1.storage.getWorldNames(ref worldNames);

                    //update the worldNameVects so that they are in the correct position 
                    //(they're either empty strings or world names ("World 1", "World 2" etc.))
                    Vector2 wordSize = new Vector2();
                    // Names must be measured again because their widths change. Example: with the
                    // centre at y 360 and text 40 high, the rows start at y 340, 380, 420 and 460.
                    for (int i = 0; i < worldNameVects.Length; i++)
                    {
                        wordSize = Game1.menuFont.MeasureString(worldNames[i]);
                        worldNameVects[i] = new Vector2(Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - wordSize.X / 2, Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.Y - wordSize.Y / 2 + wordSize.Y * i);
                    }

                    enterWorldSelection();
                }
            }
            else
            {
                //set to empty save slots.
                for (int i = 0; i < worldNames.Length; i++)
                {
                    worldNames[i] = Game1.emptySaveSlot;
                }
                enterWorldSelection();
            }

            // Moves the prompts to the selected name's measured position and size.
            updateSelectAndDeleteVect();
            Game1.backgroundThreadOccupiedProcessor4 = false;
        }

        /// <summary>
        /// Lays out the default names and builds the prompt border textures. deleteVect and
        /// selectVect are still zero here, because updateSelectAndDeleteVect has not run yet, so
        /// only the widths and heights of the bounds matter.
        /// </summary>
        private void setUpWorldSelection()
        {
            worldSelectionTitleVect = getMenuTitlePosition(worldSelectionTitle);

            //set up the world names vects
            for (int i = 0; i < worldNameVects.Length; i++)
            {
                wordSize = Game1.menuFont.MeasureString(worldNames[i]);
                worldNameVects[i] = new Vector2(Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - wordSize.X / 2,Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.Y - wordSize.Y / 2 + wordSize.Y * i);
            }

            deleteRect = UIBorder.getMenuBounds((int)(20 * deleteSelectScale), (int)(20 * deleteSelectScale), new Vector2[1] { deleteVect }, new string[1] { delete }, Game1.menuFont, deleteSelectScale);
            deleteBorder = UIBorder.CreateFilledTexture(Game1.graphics.GraphicsDevice, deleteRect.Width, deleteRect.Height, Game1.menuBackgroundColor, (int)(10 * deleteSelectScale), Game1.menuBorderColor);

            selectRect = UIBorder.getMenuBounds((int)(20 * deleteSelectScale), (int)(20 * deleteSelectScale), new Vector2[1] { selectVect }, new string[1] { selectString }, Game1.menuFont, deleteSelectScale);
            selectBorder = UIBorder.CreateFilledTexture(Game1.graphics.GraphicsDevice, selectRect.Width, selectRect.Height, Game1.menuBackgroundColor, (int)(10 * deleteSelectScale), Game1.menuBorderColor);
        
        }

        /// <summary>
        /// Resets the cursor to slot 0 and moves the prompts beside that slot.
        /// </summary>
        public void enterWorldSelection()
        {
            state = State.worldSelection;
            worldSlotSelection = 0;//reset refresh saves
            updateSelectAndDeleteVect();
        }

        /// <summary>
        /// Returns to the list and keeps the current cursor and prompt positions.
        /// </summary>
        public void returnToWorldSelect()
        {
            state = State.worldSelection;
        }

        /// <summary>
        /// A, B and X are exclusive within one frame, but up and down are checked separately, so
        /// the cursor can also move on the same frame.
        /// </summary>
        private void updateWorldSelection()
        {
            if (Game1.controllingPlayers.buttonPressed(0, Buttons.A))
            {
                // In trial mode only empty slots can be opened; choosing a saved world calls
                // Game1.setUpPush instead.
                if (Guide.IsTrialMode && worldNames[worldSlotSelection] != Game1.emptySaveSlot)
                {
                    Game1.setUpPush();
                }
                else
                {
                    newWorld = (worldNames[worldSlotSelection] == Game1.emptySaveSlot);
                    select.Play();
                    //depending on game type update difference world lobbies.
                    switch (gameType)
	                {
		                case GameType.local:
                            gameLobbyLocal.enterLobby();
                            break;
                        case GameType.systemLink:
                            // System link and Xbox LIVE both create a network session before
                            // entering the lobby.
                            gameLobbyNetwork.createSessionAndEnterLobby();
                            break;
                        case GameType.xboxLive:
                            gameLobbyNetwork.createSessionAndEnterLobby();
                            break;
	                }
                }
            }
            else if (Game1.controllingPlayers.buttonPressed(0, Buttons.B))
            {
                select.Play();

                switch (gameType)
	                {
		                case GameType.local:
                            // Local play returns to the game-type screen, while network modes
                            // leave through the network lobby's returnToMainMenu.
                            state = State.gameType;
                            break;
                        case GameType.systemLink:
                            gameLobbyNetwork.returnToMainMenu();
                            break;
                        case GameType.xboxLive:
                            gameLobbyNetwork.returnToMainMenu();
                            break;
	                }
            }
            else if (Game1.controllingPlayers.buttonPressed(0, Buttons.X))
            {
                // Deleting is offered only for an occupied slot, matching drawWorldSelection,
                // which hides the delete prompt on empty slots.
                if (worldNames[worldSlotSelection] != Game1.emptySaveSlot)
                {
                    state = State.deleteWorldConfirmation;
                    select.Play();
                }
            }

            if (Game1.controllingPlayers.buttonPressed(0, Buttons.DPadUp) || Game1.controllingPlayers.buttonPressed(0,Buttons.LeftThumbstickUp))
            {
                // Wraps around: moving up from slot 0 selects slot 3 when there are four slots.
                worldSlotSelection--;
                if (worldSlotSelection < 0)
                {
                    worldSlotSelection = worldNames.Length - 1;
                }
                select.Play();
                updateSelectAndDeleteVect();
            }

            if (Game1.controllingPlayers.buttonPressed(0, Buttons.DPadDown) || Game1.controllingPlayers.buttonPressed(0,Buttons.LeftThumbstickDown))
            {
                // Wraps around: moving down from slot 3 selects slot 0.
                worldSlotSelection++;
                if (worldSlotSelection >= worldNames.Length)
                {
                    worldSlotSelection = 0;
                }
                select.Play();
                updateSelectAndDeleteVect();
            }
        }

        /// <summary>
        /// Draws the boxed heading, the names with the selected one highlighted, and the prompts
        /// beside the selected name. The select prompt is always shown, and the delete prompt only
        /// for an occupied slot.
        /// </summary>
        private void drawWorldSelection()
        {
            //draw stuff
            Game1.spriteBatch.Begin();
            Game1.spriteBatch.Draw(menuBorder1, menuBorder1Position, Color.White);
            Game1.spriteBatch.DrawString(Game1.menuFont, worldSelectionTitle, worldSelectionTitleVect, menuTitleColor);

            //draw the world names and highlight the chosen one.
            for (int i = 0; i < worldNames.Length; i++)
            {
                if (i == worldSlotSelection)
                {
                    Game1.spriteBatch.DrawString(Game1.menuFont, worldNames[i], worldNameVects[i], selected);
                }
                else
                {
                    Game1.spriteBatch.DrawString(Game1.menuFont, worldNames[i], worldNameVects[i], notSelected);
                }
            }

            //draw the delete button
            deleteSelectScale = 0.75f;
            if (worldNames[worldSlotSelection] != Game1.emptySaveSlot)
            {
                Game1.spriteBatch.Draw(menuBorder2, deleteBorderPosition, Color.White);
                Game1.spriteBatch.DrawString(Game1.menuFont, delete, deleteVect, Color.LightBlue,0f,Vector2.Zero,deleteSelectScale,SpriteEffects.None,0);
            }
            //draw the select button
            Game1.spriteBatch.Draw(menuBorder2, selectBorderPosition, Color.White);
            Game1.spriteBatch.DrawString(Game1.menuFont, selectString, selectVect, Color.LightGreen, 0f, Vector2.Zero, deleteSelectScale, SpriteEffects.None, 0);

            Game1.spriteBatch.End();
        }

        /// <summary>
        /// The delete border ends exactly at the name's left edge, and the select border starts at
        /// its right edge; both are centred vertically on the name's row, and each prompt is
        /// centred in its border. Example: a name at x 600 that is 120 wide, with a border 150
        /// wide, puts the delete border at x 450 and the select border at x 720. Call this again
        /// after the cursor or a name position changes.
        /// </summary>
        private void updateSelectAndDeleteVect()
        {
            //update the position of the delete and select buttons.
            wordSize = Game1.menuFont.MeasureString(worldNames[worldSlotSelection]);
            deleteBorderPosition.X = worldNameVects[worldSlotSelection].X - menuBorder2.Width;
            deleteBorderPosition.Y = worldNameVects[worldSlotSelection].Y + wordSize.Y * 0.5f - menuBorder2.Height * 0.5f;
            deleteVect = Game1.menuFont.MeasureString(delete) * deleteSelectScale;
            deleteVect.X = deleteBorderPosition.X + menuBorder2.Width * 0.5f - deleteVect.X * 0.5f;
            deleteVect.Y = deleteBorderPosition.Y + menuBorder2.Height * 0.5f - deleteVect.Y * 0.5f;

            selectBorderPosition.X = worldNameVects[worldSlotSelection].X + wordSize.X;
            selectBorderPosition.Y = worldNameVects[worldSlotSelection].Y + wordSize.Y * 0.5f - menuBorder2.Height * 0.5f;
            selectVect = Game1.menuFont.MeasureString(selectString) * deleteSelectScale;
            selectVect.X = selectBorderPosition.X + menuBorder2.Width * 0.5f - selectVect.X * 0.5f;
            selectVect.Y = selectBorderPosition.Y + menuBorder2.Height * 0.5f - selectVect.Y * 0.5f;
        }

        /// <summary>
        /// Confirm lines are centred around 33% of the border's height and cancel lines around 66%,
        /// with the second line of each pair 0.675 of its own height lower. Example: a border at y
        /// 232 that is 400 high, with text 40 high, gives confirm lines at y 344 and 371.
        /// </summary>
        private void initialiseDeleteWorld()
        {
            deleteWorldTitlePosition = getMenuTitlePosition(deleteWorldTitle);

            //work out the position of the confirm option.
            for (int i = 0; i < deleteWorldConfirmPosition.Length; i++)
            {
                deleteWorldConfirmPosition[i] = Game1.menuFont.MeasureString(deleteWorldConfirm[i]);
                deleteWorldConfirmPosition[i].X = menuBorder1Position.X + menuBorder1.Width * 0.5f - deleteWorldConfirmPosition[i].X * 0.5f;
                deleteWorldConfirmPosition[i].Y = menuBorder1Position.Y + menuBorder1.Height * 0.33f + deleteWorldConfirmPosition[i].Y * (i * 0.675f) - deleteWorldConfirmPosition[i].Y * 0.5f;
            }

            //work out the position of the cancel option.
            for (int i = 0; i < deleteWorldCancelPosition.Length; i++)
            {
                deleteWorldCancelPosition[i] = Game1.menuFont.MeasureString(deleteWorldCancel[i]);
                deleteWorldCancelPosition[i].X = menuBorder1Position.X + menuBorder1.Width * 0.5f - deleteWorldCancelPosition[i].X * 0.5f;
                deleteWorldCancelPosition[i].Y = menuBorder1Position.Y + menuBorder1.Height * 0.66f + deleteWorldCancelPosition[i].Y * (i * 0.675f) - deleteWorldCancelPosition[i].Y * 0.5f;
            }
        }

        private void updateDeleteWorld()
        {
            if (Game1.controllingPlayers.buttonPressed(0, Buttons.A))
            {
                if (worldNames[worldSlotSelection] != Game1.emptySaveSlot)
                {
                    // Deletes through Game1.storage and then sets the state to gettingWorldNames.
                    // That state shows the loading screen until backgroundThreadOccupiedProcessor4
                    // is clear, then goes back to world selection.
                    Game1.storage.DeleteWorld();
                    state = State.gettingWorldNames;//update the display names
                    select.Play();
                }
            }
            else if (Game1.controllingPlayers.buttonPressed(0, Buttons.B))
            {
                // Cancelling keeps the cursor on the same slot.
                returnToWorldSelect();
                select.Play();
            }
        }

        /// <summary>
        /// Confirm lines are drawn in green and cancel lines in red, over the same border as the
        /// other menus.
        /// </summary>
        private void drawDeleteWorld()
        {
            Game1.spriteBatch.Begin();
            Game1.spriteBatch.Draw(menuBorder1, menuBorder1Position, Color.White);
            Game1.spriteBatch.DrawString(Game1.menuFont, deleteWorldTitle, deleteWorldTitlePosition, menuTitleColor);

            for (int i = 0; i < deleteWorldConfirmPosition.Length; i++)
            {
                Game1.spriteBatch.DrawString(Game1.menuFont, deleteWorldConfirm[i], deleteWorldConfirmPosition[i], Color.ForestGreen);
            }

            for (int i = 0; i < deleteWorldCancelPosition.Length; i++)
            {
                Game1.spriteBatch.DrawString(Game1.menuFont, deleteWorldCancel[i], deleteWorldCancelPosition[i], Color.Red);
            }

            Game1.spriteBatch.End();
        }

        /// <summary>
        /// Centres the default message horizontally, with its centre at 75% of the screen height.
        /// </summary>
        private void initialiseLoading()
        {
            loadingTitlePosition = Game1.menuFont.MeasureString(loadingTitle);
            loadingTitlePosition.X = Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - loadingTitlePosition.X * 0.5f;
            loadingTitlePosition.Y = Game1.graphics.GraphicsDevice.Viewport.Bounds.Height * 0.75f - loadingTitlePosition.Y * 0.5f;
        }

        /// <summary>
        /// Restarts the animation with a new base message: the timer goes back to 500 ms, the dot
        /// count to zero, and the text is measured and centred again.
        /// </summary>
        public void startNewLoadingScreen(string message)
        {
            loadingTimer = 500;
            loadingDotCount = 0;
            storedLoadingTitle = message;
            loadingTitle = message;
            loadingTitlePosition = Game1.menuFont.MeasureString(loadingTitle);
            loadingTitlePosition.X = Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - loadingTitlePosition.X * 0.5f;
            loadingTitlePosition.Y = Game1.graphics.GraphicsDevice.Viewport.Bounds.Height * 0.75f - loadingTitlePosition.Y * 0.5f;
        }

        /// <summary>
        /// Every 500 ms a dot is added to each side of the text; after five pairs the next step
        /// restores the plain message. For example, LOADING becomes .LOADING. and so on up to five
        /// dots on each side, then LOADING again, which makes a three-second cycle. Milliseconds is
        /// the millisecond part of the elapsed TimeSpan, so a 16.7 ms frame subtracts 16.
        /// </summary>
        public void updateLoading(GameTime gt)
        {
            //add dots on either side.
            if((loadingTimer -= gt.ElapsedGameTime.Milliseconds) <= 0)
            {
                loadingTimer = 500;
                if (loadingDotCount >= 5)
                {
                    loadingDotCount = 0;
                    loadingTitle = storedLoadingTitle;
                }
                else
                {
                    loadingDotCount++;
                    loadingTitle = "." + loadingTitle + ".";
                }
                // The text's width changes with each step, so it is measured and centred again
                // each time.
                loadingTitlePosition = Game1.menuFont.MeasureString(loadingTitle);
                loadingTitlePosition.X = Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - loadingTitlePosition.X * 0.5f;
                loadingTitlePosition.Y = Game1.graphics.GraphicsDevice.Viewport.Bounds.Height * 0.75f - loadingTitlePosition.Y * 0.5f;
            }
        }

        /// <summary>
        /// Draws the banner at its current position with the animated message over it.
        /// </summary>
        public void drawLoading()
        {
            Game1.spriteBatch.Begin();
            Game1.spriteBatch.Draw(pressStartBanner, pressStartBannerPosition, Color.White);
            Game1.spriteBatch.DrawString(Game1.menuFont, loadingTitle, loadingTitlePosition, menuTitleColor);
            Game1.spriteBatch.End();
        }

        private void initialiseCustomisation(ContentManager Content)
        {
            customisationBox = Content.Load<Texture2D>("Menus/customisationBox");
            customisationBoxPosition.X = Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - customisationBox.Width * 0.5f;
            customisationBoxPosition.Y = Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.Y - customisationBox.Height * 0.5f;
            customisationPosition = Game1.menuFont.MeasureString(customisation);
            customisationPosition.X = customisationBoxPosition.X + customisationBox.Width *0.5f - customisationPosition.X * 0.5f;
            customisationPosition.Y = customisationBoxPosition.Y;

            for (int i = 0; i < changeClothesPosition.Length; i++)
            {
                changeClothesPosition[i] = Game1.menuFont.MeasureString(changeClothes[i])* customisationKeyScale;
                changeClothesPosition[i].X = customisationBoxPosition.X + customisationBox.Width * 0.5f - changeClothesPosition[i].X * 0.5f;
                changeClothesPosition[i].Y = customisationBoxPosition.Y + customisationBox.Height * 0.2f + changeClothesPosition[i].Y * (i * 0.675f) - changeClothesPosition[i].Y * 0.5f;
            }

            for (int i = 0; i < startGamePosition.Length; i++)
            {
                startGamePosition[i] = Game1.menuFont.MeasureString(startGame[i]) * customisationKeyScale;
                startGamePosition[i].X = customisationBoxPosition.X + customisationBox.Width * 0.5f - startGamePosition[i].X * 0.5f;
                startGamePosition[i].Y = customisationBoxPosition.Y + customisationBox.Height * 0.8f + startGamePosition[i].Y * (i * 0.675f) - startGamePosition[i].Y * 0.5f;
            }
        }

        /// <summary>
        /// Has no Begin or End of its own, so the caller must already have begun Game1.spriteBatch.
        /// </summary>
        public void drawCustomisationBorder()
        {
            Game1.spriteBatch.Draw(customisationBox, customisationBoxPosition, Color.White);
            Game1.spriteBatch.DrawString(Game1.menuFont, customisation, customisationPosition, menuTitleColor);

            for (int i = 0; i < changeClothesPosition.Length; i++)
            {
                Game1.spriteBatch.DrawString(Game1.menuFont, changeClothes[i], changeClothesPosition[i], Color.ForestGreen, 0f, Vector2.Zero, customisationKeyScale, SpriteEffects.None, 0);
            }

            for (int i = 0; i < startGamePosition.Length; i++)
            {
                // Takes the continue-label colour from Game1.titleScreen's menuTitleColor rather
                // than from this object's own field.
                Game1.spriteBatch.DrawString(Game1.menuFont, startGame[i], startGamePosition[i], Game1.titleScreen.menuTitleColor, 0f, Vector2.Zero, customisationKeyScale, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// Returns the centre of the customisation box. For example, a box at (440, 160) that is
        /// 400 by 400 gives (640, 360).
        /// </summary>
        public Vector2 getBorderCentre()
        {
            return new Vector2(customisationBoxPosition.X + customisationBox.Width * 0.5f, customisationBoxPosition.Y + customisationBox.Height * 0.5f);
        }
    }
}
