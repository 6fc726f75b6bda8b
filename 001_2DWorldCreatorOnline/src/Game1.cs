/*
 * Runs the game's top-level loop as a state machine over GameState. Update advances the current
 * state (logo, loading, title, world creation, local or networked play, exit), and Draw renders
 * the matching view into a 1280x720 render target that drawToScreen then stretches onto the
 * screen. Heavy work runs on a background thread pinned to hardware thread 3, and
 * backgroundThreadOccupiedProcessor3 is the handshake: it is set true before the thread starts,
 * the thread clears it when done, and the loading states poll it before moving on. During play
 * each active local player has a camera, a render target and a blur effect slot; lighting is drawn
 * into that target first, then the scene is drawn and the blurred lighting is laid over it. A
 * pending purchase prompt suspends the state switch until the system guide returns, and nearly all
 * state is static so other classes reach it through Game1.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using System.Threading;
using System.Linq;
using MyFirstLibrary;
using TimeRulerLibrary;

namespace _2D_World_Creator_Online
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {

        #region Declarations

        /// <summary>
        /// Has a single value; createWorld passes a size of 100 whichever branch it takes.
        /// </summary>
        public enum WorldSize : int { small };
        /// <summary>
        /// modifyWorldStats overwrites this and keeps screensHigh equal to it, so the world stays
        /// square.
        /// </summary>
        public static int screensWide = 100;
        /// <summary>
        /// Static initializers run in text order, so screensWide is already 100 here and the world
        /// starts at 100 by 100 screens.
        /// </summary>
        public static int screensHigh = screensWide;
        public static WorldSize worldSize = WorldSize.small;
        public const int maxScreensWide = 100;
        public const int maxScreensHigh = 100;
        /// <summary>
        /// 20 blocks of 40 pixels make 800 pixels, matching screenWidth, and 10 blocks of 40 make
        /// 400, matching screenHeight, so one screen holds exactly 20 by 10 blocks on each layer.
        /// </summary>
        public const byte blocksWide = 20;
        public const byte blocksHigh = 10;
        public const byte blockLayers = 4;
        public const int blockWidthHeight = 40;
        public const int screenWidth = 800;
        public const int screenHeight = 400;
        public const int maxDistanceFromPlayer = 1500;
        public static int DKdepth = 0;

        /// <summary>
        /// Drives both Update and Draw. Update moves logoScreen to loadingContent to title by
        /// itself, and createGame to createGameLoadScreen to playingMainGameLocal. backToTitle and
        /// returnToSplashScreen send it back to title.
        /// </summary>
        public enum GameState : int { logoScreen, loadingContent, title, createGame, createGameLoadScreen, playingMainGameLocal, playingMainGameNetwork, exit };
        public static GameState gameState = GameState.logoScreen;

        public static GraphicsDeviceManager graphics;
        public static SpriteBatch spriteBatch;
        public static SpriteFont menuFont;
        public static SpriteFont gameCatalogFont;
        /// <summary>
        /// Counted in screens; modifyWorldStats multiplies it by screenHeight, so 5 gives a
        /// groundLevel of 400 * 5 = 2000 pixels.
        /// </summary>
        public static int iUndergroundStart = 5;
        public static int numberOfDistinctFloors = 1;
        public static int screensBetweenFloors = 2;

        public static float groundLevel;
        public const float itemScale = 3.0f;

        private LogoScreen logoScreen;

        private static Texture2D titleTexture;
        public static TitleScreen titleScreen;

        public static Texture2D smallBox;
        public static Texture2D largeBox;

        public static World gameWorld;
        public static ScreenManager screenRects;
        public GameSoundEffects gameSoundEffects;
        public static GameMusic gameMusic;
        public static TextParticleEngine textParticles;
        public static YearCycle yearCycle;

        public static ParticleList particleList;

        private Background background;

        public static GameMessages gameMessages = new GameMessages();

        public static bool showExitMessage = true;

        public static ControllingPlayers controllingPlayers = new ControllingPlayers();

        public static WordStretcher wordStrecther = new WordStretcher();
        public static Color menuBorderColor = new Color(50, 50, 150);
        public static Color menuBackgroundColor = new Color(125, 125, 125, 175);

        public static string emptySaveSlot = ("EMPTY");

        public static Random random = new Random();

        public static int musicVolume = 50;
        public static int fxVolume = 50;


        /// <summary>
        /// One thread slot on hardware thread 3, used first by loadTextures and later by startGame;
        /// the flag below says whether a job is still running on it.
        /// </summary>
        public static Thread backgroundThreadProcessor3;
        /// <summary>
        /// Set true before a job starts and cleared by the job as its last step; the loadingContent
        /// and createGameLoadScreen states wait for it to go false.
        /// </summary>
        public static bool backgroundThreadOccupiedProcessor3 = false;

        public static Thread backgroundThreadProcessor4;
        public static bool backgroundThreadOccupiedProcessor4 = false;

        public static Thread backgroundThreadProcessor5;
        public static bool backgroundThreadOccupiedProcessor5 = false;

        /// <summary>
        /// While true, the exit state keeps showing the catalog loading display instead of exiting,
        /// and updateDisc holds the save icon at full fade.
        /// </summary>
        public static bool accessingStorage = false;

        /// <summary>
        /// Four local slots, created by loadTextures with only slot 0 active. Indices line up with
        /// cameraArray, blurEffect and the controllingPlayers slots.
        /// </summary>
        public static LocalPlayer[] localPlayers = new LocalPlayer[4];
        private static bool[] outfitAvailable = new bool[4];

        public static GamePadState[] currentPad = new GamePadState[4];
        public static GamePadState[] oldPad = new GamePadState[4];

        public static Storage storage = new Storage();

        /// <summary>
        /// Eight remote player objects, created by loadTextures; network drawing shows those that
        /// are active and inside a camera's area.
        /// </summary>
        public static NetworkPlayer[] remotePlayers = new NetworkPlayer[8];

        /// <summary>
        /// One camera per local slot, built in Initialize from the full viewport and resized by
        /// resetPlayerCameras when the number of players changes.
        /// </summary>
        public static Camera[] cameraArray = new Camera[4];

        /// <summary>
        /// Full-screen viewport captured in Initialize. It is restored before menu and final
        /// drawing because split-screen play leaves a per-camera viewport set.
        /// </summary>
        public static Viewport standardSizeViewport;
        public static Effect refractionEffect;
        public static Texture2D waterfallTexture;

        /// <summary>
        /// Every Draw path renders into this target at 1280x720, and drawToScreen then stretches it
        /// to ScreenSize.screenBounds.
        /// </summary>
        private RenderTarget2D renderTargetMain;

        public static Color shadowColor = new Color(175, 175, 175, 255);
        public static Color shadowColorA = new Color(0, 0, 0, 75);

        /// <summary>
        /// Indexed by player slot; SetBlurEffectParameters fills its weights and offsets using the
        /// texel size of that camera's render target.
        /// </summary>
        public static Effect[] blurEffect=new Effect[4];


        /// <summary>
        /// Set by displayDisc; while true, updateDisc fades the save icon in.
        /// </summary>
        private static bool fadeIn = false;
        private static bool guideCheck = false;
        /// <summary>
        /// While true, Update skips the game state switch and only polls the purchase dialogs.
        /// </summary>
        private static bool waitingResult = false;
        /// <summary>
        /// Set once BUY NOW is chosen; Update then waits for the guide to close before opening the
        /// marketplace.
        /// </summary>
        private static bool showMarketPlace = false;
        /// <summary>
        /// Starts fully transparent; updateDisc moves all four channels together by 1 per update,
        /// between 0 and maxDiscColor.
        /// </summary>
        private Color discColor = new Color(0, 0, 0, 0);
        private Texture2D disc;
        private Vector2 discVect;
        private byte maxDiscColor = 125;

        /// <summary>
        /// Handle of the pending unlock prompt, polled by waitingForResult.
        /// </summary>
        public static IAsyncResult result;

        /// <summary>
        /// Minimum time in milliseconds that the loading screen stays up, counted down in the
        /// loadingContent state.
        /// </summary>
        private float adTime = 5000;


        #endregion

        /// <summary>
        /// Requests a 1280x720 back buffer and registers the gamer services component, which the
        /// Guide, Gamer and SignedInGamer calls in this class need.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);

            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";

            Components.Add(new GamerServicesComponent(this));


        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Captures the default viewport before any split-screen change so it can be restored
            // later; the cameras below are built from it.
            standardSizeViewport = GraphicsDevice.Viewport;

            menuFont = Content.Load<SpriteFont>("SpriteFont1");
            gameCatalogFont = Content.Load<SpriteFont>("SpriteFont2");

            PerformanceHelper.InitializeWithGame(this); //set up the defines for draw and update timers

            gameWorld = new World();

            gameSoundEffects = new GameSoundEffects(Content);
            gameMusic = new GameMusic(Content);
            // Music starts here, before the logo screen appears, so it plays through logo and
            // loading.
            gameMusic.playTrack();

            for (int c = 0; c < cameraArray.Length; c++)
            {
                cameraArray[c] = new Camera(standardSizeViewport);
            }

            // In XNA, base.Initialize calls LoadContent, so the fonts, world, music and cameras
            // above already exist when LoadContent runs.
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {

            // Tells the scaling helper which resolution everything is drawn at, matching
            // renderTargetMain.
            ScreenSize.setBaseScreenSize(1280, 720);

            spriteBatch = new SpriteBatch(GraphicsDevice);

            refractionEffect = Content.Load<Effect>("refraction");

            waterfallTexture = Content.Load<Texture2D>("waterfall");

            // Binds the waterfall texture to sampler slot 1, so an effect can read it alongside
            // the sprite texture in slot 0.
            graphics.GraphicsDevice.Textures[1] = waterfallTexture;


            for (int c = 0; c < blurEffect.Length; c++)
            {
                blurEffect[c] = Content.Load<Effect>("GaussianBlur");
            }

            // The logo is centred on the current viewport.
            logoScreen = new LogoScreen(Content.Load<Texture2D>("prototypeLogo3"), new Vector2(GraphicsDevice.Viewport.Bounds.Center.X, GraphicsDevice.Viewport.Bounds.Center.Y));

            titleTexture = Content.Load<Texture2D>("title");

            loadDisc(Content);

            titleScreen = new TitleScreen(Content, gameCatalogFont);

            titleScreen.extras.catalog.setupLoading(new Vector2(graphics.GraphicsDevice.Viewport.Bounds.Center.X, graphics.GraphicsDevice.Viewport.Bounds.Center.Y));

            // Starts the bulk content load in the background. The flag is set before Start, so the
            // loadingContent state cannot see it clear before the thread has even begun.
            backgroundThreadProcessor3 = new Thread(new ThreadStart(loadTextures));
            backgroundThreadOccupiedProcessor3 = true;
            backgroundThreadProcessor3.Start();

            // Sign-outs are handled from here on, in every state.
            attachGamerSignOutEventHandler();

            // Main off-screen target at the authored resolution; drawToScreen presents it every
            // frame.
            renderTargetMain = new RenderTarget2D(Game1.graphics.GraphicsDevice, 1280, 720);

        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // A pending purchase prompt pauses the whole state switch, so gameplay neither updates
            // nor sends data until the prompt resolves. The disc, messages and network session
            // below still update.
            if (waitingResult)
            {
                if (showMarketPlace)
                {
                    waitToShowMarketPlace();
                }
                else
                {
                    waitingForResult();
                }
                
            }
            else
            {

                switch (gameState)
                {
                    case GameState.logoScreen:
                        // Moves on once the logo screen reports that it has finished.
                        if (logoScreen.update(gameTime))
                        {
                            gameState = GameState.loadingContent;
                        }

                        break;
                    case GameState.loadingContent:

                        titleScreen.extras.catalog.updateLoading(gameTime);

                        // ElapsedGameTime.Milliseconds is only the whole-millisecond part of the
                        // frame time, for example 16 for a 16.7 ms frame.
                        adTime -= gameTime.ElapsedGameTime.Milliseconds;

                        // Leaves loading only when adTime has run out and loadTextures has cleared
                        // its flag, so even a fast load keeps the loading screen up for 5000 ms.
                        if (adTime <= 0 && !backgroundThreadOccupiedProcessor3)
                        {
                            gameState = GameState.title;
                        }

                        break;
                    case GameState.title:
                        // Restores the full viewport, since play leaves it set to the last
                        // camera's viewport.
                        GraphicsDevice.Viewport = standardSizeViewport;
                        titleScreen.update(storage, gameTime);

                        break;
                    case GameState.createGame:
                        // World creation starts only once the previous background job has
                        // finished. The flag is set before Start for the same reason as in
                        // LoadContent.
                        if (!backgroundThreadOccupiedProcessor3)
                        {
                            backgroundThreadOccupiedProcessor3 = true;

                            backgroundThreadProcessor3 = new Thread(new ThreadStart(startGame));
                            backgroundThreadProcessor3.Start();

                            // The loading screen is started on this thread, while startGame runs
                            // in the background.
                            titleScreen.startNewLoadingScreen("LOADING WORLD");
                            gameState = GameState.createGameLoadScreen;
                        }

                        break;
                    case GameState.createGameLoadScreen:
                        titleScreen.updateLoading(gameTime);

                        // Play starts locally once startGame has cleared the flag.
                        if (!backgroundThreadOccupiedProcessor3)
                        {
                            gameState = GameState.playingMainGameLocal;
                        }
                        break;
                    case GameState.playingMainGameLocal:

                        updateLocalGameplay(gameTime);

                        break;
                    case GameState.playingMainGameNetwork:
                        updateNetworkGameplay(gameTime);
                        break;
                    case GameState.exit:
                        // Exit is deferred while accessingStorage is true; until then the catalog
                        // loading display keeps updating.
                        if (!accessingStorage)
                        {
                            this.Exit();
                        }
                        else
                        {
                            titleScreen.extras.catalog.updateLoading(gameTime);
                        }
                        break;
                }
            }
            #region drawing to screen updates
            // Runs in every state, including while a prompt is pending, so the save icon keeps
            // fading.
            updateDisc();
            #endregion finished updating for pushing to screen

            gameMessages.update(gameTime);



            // The network session is pumped every frame, whatever the state or any pending prompt.
            titleScreen.gameLobbyNetwork.updateSession();

            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Menu states bind renderTargetMain, clear it and draw into it. Play states manage
            // their own targets. drawToScreen then presents renderTargetMain after the switch.
            switch (gameState)
            {
                case GameState.loadingContent:
                    GraphicsDevice.SetRenderTarget(renderTargetMain);
                    GraphicsDevice.Clear(Color.Black);
                    titleScreen.extras.catalog.drawLoading(spriteBatch);

                    break;
                case GameState.logoScreen:
                    GraphicsDevice.SetRenderTarget(renderTargetMain);
                    GraphicsDevice.Clear(Color.Black);
                    logoScreen.draw(spriteBatch);

                    break;
                case GameState.title:
                    GraphicsDevice.SetRenderTarget(renderTargetMain);
                    GraphicsDevice.Clear(Color.Black);
                    titleScreen.draw(spriteBatch);
                    break;
                case GameState.createGame:
                    GraphicsDevice.Viewport = standardSizeViewport;
                    GraphicsDevice.SetRenderTarget(renderTargetMain);
                    GraphicsDevice.Clear(Color.Black);
                    spriteBatch.Begin();
                    spriteBatch.Draw(titleTexture, Vector2.Zero, Color.White);
                    spriteBatch.End();

                    break;
                case GameState.createGameLoadScreen:
                    GraphicsDevice.SetRenderTarget(renderTargetMain);
                    GraphicsDevice.Clear(Color.Black);
                    spriteBatch.Begin();
                    spriteBatch.Draw(titleTexture, Vector2.Zero, Color.White);
                    spriteBatch.End();
                    // The loading overlay is drawn over the title picture in the same target.
                    titleScreen.drawLoading();
                    break;
                case GameState.playingMainGameLocal:
                    drawLocalGamePlay();

                    break;
                case GameState.playingMainGameNetwork:
                    drawNetworkGamePlay();
                    break;
                case GameState.exit:
                    // When storage is idle, this state draws nothing into renderTargetMain.
                    if (accessingStorage)
                    {
                        GraphicsDevice.SetRenderTarget(renderTargetMain);
                        GraphicsDevice.Clear(Color.Black);
                        titleScreen.extras.catalog.drawExiting(spriteBatch);
                    }
                    break;
            }
            #region drawing to screen
            //draw disc
            drawToScreen();

            #endregion

            base.Draw(gameTime);
        }

        /// <summary>
        /// Update everything in the game world
        /// </summary>
        /// <param name="gameTime"></param>
        public void updateWorld(GameTime gameTime)
        {

            particleList.update(gameTime, gameWorld);
            screenRects.update(gameTime);
            yearCycle.updateYearCycle(gameTime);
            textParticles.update(gameTime);
        }

        /// <summary>
        /// Keeps the world square and recomputes groundLevel as screenHeight * iUndergroundStart,
        /// for example 400 * 5 = 2000. It then has every camera reset its clamp; the loop covers
        /// all four slots, whether active or not.
        /// </summary>
        public static void modifyWorldStats(int ScreensWide)
        {
            screensWide = ScreensWide;
            screensHigh = screensWide;

            groundLevel = screenHeight * iUndergroundStart;
                                   


            for (int c = 0; c < localPlayers.Length; c++)
            {
                cameraArray[c].setCameraClamp();
            }
        }

        /// <summary>
        /// Leaves only slot 0 active and releases the controller assignments of slots 1 to 3, then
        /// resets the year cycle and the title screen before switching state.
        /// </summary>
        public static void backToTitle()
        {
            for (int c = 0; c < localPlayers.Length; c++)
            {
                localPlayers[c].active = c == 0;

                if (c > 0)
                    controllingPlayers.clearPlayer(c);

            }



            yearCycle.reset();
            titleScreen.resetTitle();

            gameState = GameState.title;
        }

        /// <summary>
        /// Body of the world-creation thread, pinned to hardware thread 3. It builds or loads the
        /// world, places the characters and lays out the screens, and clears the busy flag last, so
        /// createGameLoadScreen moves to play only after all three steps are done.
        /// </summary>
        private void startGame()
        {
            Thread.CurrentThread.SetProcessorAffinity(new int[] { 3 });

            createWorld();
            createCharacter();
            screenRects.setUpScreensMultiplayer();
            backgroundThreadOccupiedProcessor3 = false;

        }

        private void createWorld()
        {
            // A new world is generated from a random seed with size 100, and the year cycle
            // restarts. Otherwise the save icon fades in and the world is loaded from storage.
            if (titleScreen.newWorld)
            {
                gameWorld.createNewWorldPerlin(random.Next(), worldSize == WorldSize.small ? 100 : 100);
                
               
                yearCycle.reset();

            }
            else
            {
                displayDisc();
                storage.DoLoadWorld();
            }
        }

        /// <summary>
        /// Lays out the cameras, then brings every active player in over several passes: all
        /// enterGame calls, then all local locators, then, for games that are not local, all
        /// network locators.
        /// </summary>
        public static void createCharacter()
        {
            resetPlayerCameras();

            #region inits

            for (int c = 0; c < localPlayers.Length; c++)
            {
                if (localPlayers[c].active)
                {
                    localPlayers[c].enterGame();

                }
            }


            for (int c = 0; c < localPlayers.Length; c++)
            {
                if (localPlayers[c].active)
                {
                    localPlayers[c].setUpPlayerLocators();

                }
            }

            //Must do all player's first, to make sure remote player array is loaded in properly.
            if (titleScreen.gameType != GameType.local)
            {
                for (int c = 0; c < localPlayers.Length; c++)
                {
                    if (localPlayers[c].active)
                    {
                        localPlayers[c].setUpNetworkPlayerLocators();

                    }
                }
            }
            #endregion

            // On a new world each active player starts with the initial help menu open and its
            // state set to 3.
            if (titleScreen.newWorld)
            {
                for (int c = 0; c < localPlayers.Length; c++)
                {
                    if (localPlayers[c].active)
                    {
                        localPlayers[c].inventory.pauseMenu.openInitialHelp();
                        localPlayers[c].state = 3;                        
                    }
                }
            }
        }

        /// <summary>
        /// Counts the active players, then gives each active slot a viewport by its 1-based
        /// position among them. With slots 0 and 2 active, slot 0 gets (2, 1) and slot 2 gets (2,
        /// 2). Each camera's blur offsets are recomputed from its render target's texel size, for
        /// example 1/640 for a 640-pixel-wide target.
        /// </summary>
        public static void resetPlayerCameras()
        {
            // Static layout flag shared by all cameras; it is cleared before the viewports are
            // handed out again.
            Camera.leftBottomTaken = false;

            
            int numberOfPlayers = 0;
            for (int c = 0; c < localPlayers.Length; c++)
            {
                if (localPlayers[c].active)
                {
                    numberOfPlayers++;
                    // Locators are rebuilt for every active player during the count, before any
                    // viewport changes.
                    localPlayers[c].setUpPlayerLocators();
                }
            }


            int j = 1;
            for (int c = 0; c < cameraArray.Length; c++)
            {
                if (localPlayers[c].active)
                {
                    cameraArray[c].setViewportSize(numberOfPlayers, j);
                    // Called after setViewportSize, so the texel size comes from the render target
                    // as it stands after the resize.
                    SetBlurEffectParameters(c, 1.0f / cameraArray[c].renderTarget.Width, 1.0f / cameraArray[c].renderTarget.Height);

                    j++;
                    // Parallax is set again for each active camera at its new size.
                    screenRects.setParallaxScrolling(c);
                }
            }
        }

        /// <summary>
        /// Shuffles in place. It copies the values to a list, then fills each position with a
        /// randomly chosen remaining value and removes that value, so each value is used exactly
        /// once. For [1,2,3], picking index 2, then 0, then 0 gives [3,1,2]. It returns the same
        /// array it was given.
        /// </summary>
        public static int[] randomiseIntArray(int[] numbers)
        {
            List<int> masterIntList = new List<int>();

            for (int c = 0; c < numbers.Length; c++)
            {
                masterIntList.Add(numbers[c]);
            }

            for (int c = 0; c < numbers.Length; c++)
            {
                // Random.Next excludes its upper bound, so the index always falls inside the
                // shrinking list.
                int numberLocation = random.Next(0, masterIntList.Count());
                numbers[c] = masterIntList[numberLocation];

                masterIntList.RemoveAt(numberLocation);
            }

            return numbers;
        }

        /// <summary>
        /// Background loading job, pinned to hardware thread 3. It loads the block, item, UI and
        /// player assets, creates the local and remote player objects and the shared world systems,
        /// and clears the busy flag last, so loadingContent waits for all of it.
        /// </summary>
        protected void loadTextures()
        {
            Thread.CurrentThread.SetProcessorAffinity(new int[] { 3 });

            //Everything loaded in here
            ActiveScreen.loadContent(Content);
            

            FrontBlock.loadTextures(Content);
            ItemBlock.loadTextures(Content);
            BackgroundBlock.loadTextures(Content);
            MechanicBlock.loadTextures(Content);


            background = new Background(Content);

            Particle.loadContent(Content);

            screenRects = new ScreenManager(Content);


            Armour.loadTextures(Content);

            smallBox = Content.Load<Texture2D>("activeInventoryBox2");
            largeBox = Content.Load<Texture2D>("activeInventoryBackground2");

            Inventory.loadContent(Content);

            InventoryItem.loadTextures(Content);


            PauseMenu.load(Content);

            ActionGuide.loadTexture(Content);


            LocalPlayer.loadTextures(Content);
            NetworkPlayer.loadContent(Content);

            for (int c = 0; c < localPlayers.Length; c++)
            {
                // Slot 0 starts active; the other three wait for a controller to join during play.
                localPlayers[c] = new LocalPlayer(c);
                if (c == 0)
                {
                    localPlayers[c].active = true;
                }

            }

            for (int c = 0; c < remotePlayers.Length; c++)
            {
                remotePlayers[c] = new NetworkPlayer();
            }

            yearCycle = new YearCycle(Content);

            GenericWeapon.loadTextures(Content);
            particleList = new ParticleList();

            //This must always be created after content has been laoded
            textParticles = new TextParticleEngine(Game1.menuFont,spriteBatch);


            // Cleared last, after every object above exists, so the title state never sees
            // half-loaded content.
            backgroundThreadOccupiedProcessor3 = false;
        }

        /// <summary>
        /// Returns a unit-length point on a circle whose angle is total game seconds times speed,
        /// in radians per second. For example, speed π/2 at 1 second gives (0, 1).
        /// </summary>
        private static Vector2 MoveInCircle(GameTime gameTime, float speed)
        {
            double time = gameTime.TotalGameTime.TotalSeconds * speed;

            float x = (float)Math.Cos(time);
            float y = (float)Math.Sin(time);

            return new Vector2(x, y);
        }

        /// <summary>
        /// Draws one player's view, and ends a sprite batch first, so the caller must already have
        /// one open. Weather and backdrop are drawn in screen space. The world layers, visible
        /// players, foreground, mechanics, particles and lighting go through the camera transform.
        /// Location markers return to screen space, and the inventory is drawn after the batch is
        /// closed.
        /// </summary>
        public static void drawCameraGamePlay(int player)
        {
            #region pre-scroll
            //Drawing in screen space
            yearCycle.drawWeather(spriteBatch, screenRects, screenRects.cloudY[player]);
            screenRects.drawCosmeticBackground(spriteBatch, yearCycle, player);
            #endregion


            spriteBatch.End();
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null,
                cameraArray[player].transform);
            
            #region scroll
            screenRects.drawBackgroundAndItemLayer(spriteBatch, gameWorld, player);

            for (int c = 0; c < localPlayers.Length; c++)
            {
                // Skips players whose bounds miss this camera's area; any player in view is drawn
                // in every camera that sees them.
                if (localPlayers[c].active
                    && localPlayers[c].boundingRect.Intersects(cameraArray[player].getCameraArea))
                {
                    localPlayers[c].draw();
                }
            }

            

            screenRects.drawForeground(spriteBatch, gameWorld,player);
            // The mechanic layer appears only in the camera of the player who has mechanics turned
            // on.
            if (localPlayers[player].mechanics)
            {
                screenRects.drawMechanic(spriteBatch, gameWorld, player);
            }

            #endregion
            
            particleList.draw(spriteBatch,player);

            screenRects.drawLighting(player);

            #region post-scrollDraw

            // The activated-block highlight and floating text stay in camera space; the location
            // markers that follow switch to screen space.
            localPlayers[player].drawActivatedBlock();

            textParticles.draw(player);
            
            spriteBatch.End();


            spriteBatch.Begin();
            //Drawing in screen space

            localPlayers[player].drawLocalPlayerLocations();
            #endregion

            spriteBatch.End();
            localPlayers[player].inventory.drawInventory(spriteBatch);
        }

        /// <summary>
        /// Renders only this player's lighting, on a transparent clear and through the camera
        /// transform, into the camera's render target, which is blurred over the scene later in the
        /// frame.
        /// </summary>
        public void drawLighting(int player)
        {
            graphics.GraphicsDevice.SetRenderTarget(cameraArray[player].renderTarget);
            Game1.graphics.GraphicsDevice.Clear(Color.Transparent);
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null,
                 cameraArray[player].transform);
            screenRects.drawLighting(player);
            spriteBatch.End();
        }

        /// <summary>
        /// Split-screen draw for one local player into the currently bound target, inside that
        /// camera's viewport. The backdrop is scaled by the camera scale and the world goes through
        /// the camera transform. The lighting drawn earlier by drawLighting is then laid on top
        /// through this player's blur effect, and markers, floating text and the inventory come
        /// last.
        /// </summary>
        public static void drawCameraGamePlayBlur(int player)
        {
            graphics.GraphicsDevice.Viewport = cameraArray[player].viewport;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null,
                 Matrix.CreateScale(cameraArray[player].scale));

            yearCycle.drawWeather(spriteBatch, screenRects, screenRects.cloudY[player]);
            screenRects.drawCosmeticBackground(spriteBatch, yearCycle, player);
            spriteBatch.End();

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null,
                 cameraArray[player].transform);
          
            screenRects.drawBackgroundAndItemLayer(spriteBatch, gameWorld, player);
            // Unlike drawCameraGamePlay, this path also draws the rear foreground layer before the
            // players.
            screenRects.drawRearForeground(spriteBatch,gameWorld,player);

            for (int c = 0; c < localPlayers.Length; c++)
            {
                if (localPlayers[c].active
                    && localPlayers[c].boundingRect.Intersects(cameraArray[player].getCameraArea))
                {
                    localPlayers[c].draw();
                }
            }

            screenRects.drawForeground(spriteBatch, gameWorld, player);
            if (localPlayers[player].mechanics)
            {
                screenRects.drawMechanic(spriteBatch, gameWorld, player);
            }

            particleList.draw(spriteBatch, player);


            spriteBatch.End();

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, blurEffect[player]);
            // The lighting target is drawn at the viewport origin without a transform, because it
            // was already rendered in camera space.
            spriteBatch.Draw(cameraArray[player].renderTarget, Vector2.Zero, Color.White);
            spriteBatch.End();

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null,
                cameraArray[player].transform);
            localPlayers[player].drawActivatedBlock();
            textParticles.draw(player);

            localPlayers[player].drawLocalPlayerLocations();
            spriteBatch.End();
            localPlayers[player].inventory.drawInventory(spriteBatch);
        }

        /// <summary>
        /// Builds a one-dimensional blur along the direction (dx, dy): a centre tap plus mirrored
        /// pairs of taps, with Gaussian weights normalised to sum to one. resetPlayerCameras passes
        /// one texel on each axis, so the taps step diagonally.
        /// </summary>
        static private void SetBlurEffectParameters(int player, float dx, float dy)
        {
            // Look up the sample weight and offset effect parameters.
            EffectParameter weightsParameter, offsetsParameter;

            weightsParameter = blurEffect[player].Parameters["SampleWeights"];
            offsetsParameter = blurEffect[player].Parameters["SampleOffsets"];

            // Look up how many samples our gaussian blur effect supports.
            int sampleCount = weightsParameter.Elements.Count;

            // Create temporary arrays for computing our filter settings.
            float[] sampleWeights = new float[sampleCount];
            Vector2[] sampleOffsets = new Vector2[sampleCount];

            // The first sample always has a zero offset.
            sampleWeights[0] = ComputeGaussian(0);
            sampleOffsets[0] = new Vector2(0);

            // Maintain a sum of all the weighting values.
            float totalWeights = sampleWeights[0];

            // Add pairs of additional sample taps, positioned
            // along a line in both directions from the center.
            for (int i = 0; i < sampleCount / 2; i++)
            {
                // Store weights for the positive and negative taps.
                float weight = ComputeGaussian(i + 1);

                // Pairs fill indices 1-2, 3-4 and so on; with 15 samples the loop runs 7 times and
                // fills indices 1 to 14.
                sampleWeights[i * 2 + 1] = weight;
                sampleWeights[i * 2 + 2] = weight;

                totalWeights += weight * 2;

                // To get the maximum amount of blurring from a limited number of
                // pixel shader samples, we take advantage of the bilinear filtering
                // hardware inside the texture fetch unit. If we position our texture
                // coordinates exactly halfway between two texels, the filtering unit
                // will average them for us, giving two samples for the price of one.
                // This allows us to step in units of two texels per sample, rather
                // than just one at a time. The 1.5 offset kicks things off by
                // positioning us nicely in between two texels.
                float sampleOffset = i * 2 + 1.5f;
             
                // For i = 0 the pair sits at ±1.5 texels and for i = 1 at ±3.5, so each pair moves
                // two texels further out.
                Vector2 delta = new Vector2(dx, dy) * sampleOffset;

                // Store texture coordinate offsets for the positive and negative taps.
                sampleOffsets[i * 2 + 1] = delta;
                sampleOffsets[i * 2 + 2] = -delta;
            }
            // Normalize the list of sample weightings, so they sum to one.
            for (int i = 0; i < sampleWeights.Length; i++)
            {
                // Dividing by the total cancels any constant factor in ComputeGaussian, so only
                // the shape of the curve matters.
                sampleWeights[i] /= totalWeights;
            }
            // Tell the effect about our new filter settings.
            weightsParameter.SetValue(sampleWeights);
            offsetsParameter.SetValue(sampleOffsets);
        }

        /// <summary>
        /// Computes a single coefficient on a Gaussian curve.
        /// </summary>
        static private float ComputeGaussian(float n)
        {
            // With theta at 10 the curve is broad: the tap at n = 1 keeps about 99.5% of the
            // centre weight, and the tap at n = 7 about 78%.
            float theta=10.0f;

            return (float)((1.0 / Math.Sqrt(2 * Math.PI * theta)) * Math.Exp(-(n * n) / (2 * theta * theta)));
        }

        /// <summary>
        /// Variant of drawCameraGamePlay that also expects an open batch. The world and lighting go
        /// into whatever target the caller bound. It then binds the back buffer and draws the
        /// camera's render target over the current viewport through refractionEffect, with markers
        /// and the inventory on top.
        /// </summary>
        public static void drawDistortedCameraGamePlay(int player)
        {
            spriteBatch.End();
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null); //no refraction effect here

            //These are drawn independant of the rendertarget. 
            yearCycle.drawWeather(spriteBatch, screenRects, screenRects.cloudY[player]);
            screenRects.drawCosmeticBackground(spriteBatch, yearCycle, player);
            spriteBatch.End();

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null,
                 cameraArray[player].transform);
            screenRects.drawBackgroundAndItemLayer(spriteBatch, gameWorld,player);


            for (int c = 0; c < localPlayers.Length; c++)
            {
                if (localPlayers[c].active
                    && localPlayers[c].boundingRect.Intersects(cameraArray[player].getCameraArea))
                {
                    localPlayers[c].draw();
                }
            }

            screenRects.drawForeground(spriteBatch, gameWorld, player);
            if (localPlayers[player].mechanics)
            {
                screenRects.drawMechanic(spriteBatch, gameWorld, player);
            }

            particleList.draw(spriteBatch, player);

            screenRects.drawLighting(player);
            localPlayers[player].drawActivatedBlock();

            textParticles.draw(player);
            

            spriteBatch.End();

            // Binding the back buffer here lets the camera's render target be read as a texture in
            // the next batch.
            Game1.graphics.GraphicsDevice.SetRenderTarget(null);

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, refractionEffect);
            spriteBatch.Draw(cameraArray[player].renderTarget, graphics.GraphicsDevice.Viewport.Bounds, Color.White);
            spriteBatch.End();

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, 
                cameraArray[player].transform);
            localPlayers[player].drawLocalPlayerLocations();
            spriteBatch.End();
            localPlayers[player].inventory.drawInventory(spriteBatch);
        }

        /// <summary>
        /// Final present. It draws the save icon and game messages into the currently bound target
        /// at full viewport, then binds the back buffer, clears it and stretches renderTargetMain
        /// over ScreenSize.screenBounds.
        /// </summary>
        private void drawToScreen()
        {
            GraphicsDevice.Viewport = standardSizeViewport;
            drawDisc(spriteBatch);
            gameMessages.draw();
            Game1.graphics.GraphicsDevice.SetRenderTarget(null);
            Game1.graphics.GraphicsDevice.Clear(Color.Black);

            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
            spriteBatch.Draw(renderTargetMain, ScreenSize.screenBounds, Color.White);
            spriteBatch.End();
        }

        #region disc Procesing
        /// <summary>
        /// Places the save icon so its bottom-right corner sits at 90% of the viewport's width and
        /// 80% of its height; on a 1280x720 viewport that corner is at (1152, 576).
        /// </summary>
        private void loadDisc(ContentManager Content)
        {
            disc = Content.Load<Texture2D>("saveIcon");
            discVect.X = (graphics.GraphicsDevice.Viewport.Width * 0.9f) - disc.Width;
            discVect.Y = (graphics.GraphicsDevice.Viewport.Height * 0.8f) - disc.Height;
        }

        public static void displayDisc()
        {
            fadeIn = true;
        }

        /// <summary>
        /// Fades one step per update. While fadeIn is set, the colour climbs to maxDiscColor (125
        /// updates from transparent) and holds there while storage is busy; fadeIn then clears and
        /// the colour steps back down to zero.
        /// </summary>
        private void updateDisc()
        {
            if (fadeIn)
            {
                if (discColor.A < maxDiscColor)
                {
                    discColor.R += 1;
                    discColor.G += 1;
                    discColor.B += 1;
                    discColor.A += 1;
                }
                else if (!accessingStorage)
                {
                    fadeIn = false;
                }
            }
            else
            {
                if (discColor.A > 0)
                {
                    discColor.R -= 1;
                    discColor.G -= 1;
                    discColor.B -= 1;
                    discColor.A -= 1;
                }
            }
        }

        private void drawDisc(SpriteBatch spriteBatch)
        {

            // The batch is skipped once the icon has fully faded out.
            if (discColor.A > 0)
            {
                spriteBatch.Begin();
                spriteBatch.Draw(disc, discVect, discColor);
                spriteBatch.End();
            }
        }

        #endregion

        /// <summary>
        /// Opens the unlock-full-game prompt asynchronously, unless the guide is already showing or
        /// a prompt is pending, and sets waitingResult so that Update polls it. Guide exceptions
        /// are swallowed before waitingResult is set, so a later call can try again.
        /// </summary>
        public static void setUpPush()
        {
            if (!Guide.IsVisible && !waitingResult)
			{
          		try
                {
                    // Set the options for the message box.
                    string title = "UNLOCK FULL GAME?";
                    string message = "Purchase the full game so you can enjoy online gameplay with your friends (Gold Account required) and load saved worlds.";
                    string[] buttons = new string[] { "BUY NOW", "CANCEL" };

                    // Show the message box asynchronously.
                    result = Guide.BeginShowMessageBox(title, message, buttons, 0, MessageBoxIcon.Alert, null, null);

                    waitingResult = true;

				}
            	catch (Exception)
                {
				}
			}

        }
        

        /// <summary>
        /// Polls the prompt each frame. Button 0 (BUY NOW) keeps the game paused and hands over to
        /// waitToShowMarketPlace. CANCEL, or a dismissed box returning null, resumes the state
        /// switch.
        /// </summary>
        private void waitingForResult()
        {
            if (result.IsCompleted)
            {
                int? choice = Guide.EndShowMessageBox(result);

                if (choice == 0)
                {
                    showMarketPlace=true;
                }
                else
                {
                    waitingResult = false;
                }
            }
      
        }

        /// <summary>
        /// Waits for the guide to close, then resumes the game. It opens the marketplace for the
        /// gamer on controlling slot 0 if that gamer is signed in and allowed to purchase;
        /// otherwise it shows a sign-in notice whose result is never awaited.
        /// </summary>
        private void waitToShowMarketPlace()
        {
            if (!Guide.IsVisible)
            {
                waitingResult = false;
                showMarketPlace = false;

                SignedInGamer player1 = Gamer.SignedInGamers[controllingPlayers.returnControllingPlayer[0]];

                if (player1 != null && player1.Privileges.AllowPurchaseContent)
                {
                    try
                    {
                        Guide.ShowMarketplace(controllingPlayers.returnControllingPlayer[0]);
                    }
                    catch (Exception)
                    {
                    }
                }

                else
                {
                    try
                    {
                        // Set the options for the message box.
                        string title = "XBOX LIVE PROFILE REQUIRED";
                        string message = "You need to sign in with an appropriate Xbox Live profile in order to purchase.";
                        string[] buttons = new string[] { "OK" };


                        Guide.BeginShowMessageBox(title, message, buttons, 0, MessageBoxIcon.Alert, null, null);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        
        #region update Game

        /// <summary>
        /// Per-frame local play: refreshes controller assignments and moving lights, updates each
        /// active player and then its camera, lets empty slots join, and finally advances the
        /// shared world once for everyone.
        /// </summary>
        private void updateLocalGameplay(GameTime gt)
        {

            //use below function to manage player connect and disconnects
            controllingPlayers.update();

            screenRects.resetMovingLight();

            for (int c = 0; c < localPlayers.Length; c++)
            {
                if (localPlayers[c].active)
                {
                    localPlayers[c].updateLocalGame(screenRects, gt, gameWorld);
                    cameraArray[c].update(c);

                }
                else
                {
                    //If no player in slot, try to add one in. This is where player two can connect gamers etc.
                    if (controllingPlayers.initialiseNewPlayer(c, Constants.maxLocalPlayers, false,true))
                    {


                        localPlayers[c].enterGame();
                        resetPlayerCameras();
                        screenRects.setUpScreensMultiplayer();

                        controllingPlayers.current[c] = controllingPlayers.old[c];
                    }
                }

            }

            updateWorld(gt);

        }

        #endregion

        #region draw game

        /// <summary>
        /// Works in two passes. All lighting targets are rendered first, because each one binds its
        /// own render target. renderTargetMain is then bound once, and every active camera draws
        /// into its own viewport of it.
        /// </summary>
        private void drawLocalGamePlay()
        {
            for (int c = 0; c < localPlayers.Length; c++)
            {
                if (localPlayers[c].active)
                {
                    drawLighting(c);

                }
            }

            graphics.GraphicsDevice.SetRenderTarget(renderTargetMain);

            for (int c = 0; c < localPlayers.Length; c++)
            {
                if (localPlayers[c].active)
                {
                    drawCameraGamePlayBlur(c);
                }
            }

            drawToScreen();

        }
        #endregion

        #region update NetworkGame

        public static bool sendReliable = false;

        /// <summary>
        /// Same shape as local play, but joins go through the network lobby, outgoing player data
        /// is throttled to one send per interval, and remote players are updated before the world.
        /// </summary>
        private void updateNetworkGameplay(GameTime gt)
        {
            controllingPlayers.update();

            screenRects.resetMovingLight();

            for (int c = 0; c < localPlayers.Length; c++)
            {
                if (localPlayers[c].active)
                {
                    localPlayers[c].updateNetworkGame(screenRects, gt, gameWorld);
                    cameraArray[c].update(c);
                }
                else
                {
                    // In an Xbox Live game a joining gamer must also have the online sessions
                    // privilege, or the slot stays empty. Accepted gamers are added to the lobby
                    // before they enter.
                    if (controllingPlayers.initialiseNewPlayer(c,Constants.maxLocalPlayers,titleScreen.gameType==GameType.xboxLive,true))
                    {
                        if (titleScreen.gameType != GameType.xboxLive || Gamer.SignedInGamers[controllingPlayers.returnControllingPlayer[c]].Privileges.AllowOnlineSessions)
                        {
                            titleScreen.gameLobbyNetwork.addLocalGamer(Gamer.SignedInGamers[controllingPlayers.returnControllingPlayer[c]]);

                            localPlayers[c].enterGame();
                            resetPlayerCameras();
                            localPlayers[c].setUpNetworkPlayerLocators();
                        }
                    }

                }

            }

            // Example: with a 50 ms interval and 16 ms frames, the timer runs 34, 18, 2, -14, so
            // sends happen every fourth frame. Any overshoot is dropped when the timer is reset.
            timeToNextPackage -= gt.ElapsedGameTime.Milliseconds;

            if (timeToNextPackage<=0)
            {
                timeToNextPackage = Constants.timeBetweenPackets;

                for (int c = 0; c < localPlayers.Length; c++)
                {
                    if (localPlayers[c].active)
                    {
                        // Each active local player sends its own data in the same frame.
                        localPlayers[c].sendData(gt);
                    }
                }

                

            }

            titleScreen.gameLobbyNetwork.updateRemotePlayers(gt);
            updateWorld(gt);

        }
        /// <summary>
        /// Starts at a full interval, so the first send waits one interval after play begins.
        /// </summary>
        private float timeToNextPackage=Constants.timeBetweenPackets;

        #endregion

        #region draw NetworkGame

        /// <summary>
        /// Same two-pass order as drawLocalGamePlay, using the network camera draw.
        /// </summary>
        private void drawNetworkGamePlay()
        {
            for (int c = 0; c < localPlayers.Length; c++)
            {
                if (localPlayers[c].active)
                {
                    drawLighting(c);

                }
            }

            graphics.GraphicsDevice.SetRenderTarget(renderTargetMain);

            for (int c = 0; c < localPlayers.Length; c++)
            {
                if (localPlayers[c].active)
                {
                    drawCameraNetworkGamePlayBlur(c);
                }
            }

            drawToScreen();

        }
        #endregion

        /// <summary>
        /// Network version of drawCameraGamePlayBlur. It also draws active remote players in view,
        /// after the local players, and adds remote location markers next to the local ones.
        /// </summary>
        private void drawCameraNetworkGamePlayBlur(int player)
        {
            graphics.GraphicsDevice.Viewport = cameraArray[player].viewport;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null,
                 Matrix.CreateScale(cameraArray[player].scale));

            yearCycle.drawWeather(spriteBatch, screenRects, screenRects.cloudY[player]);
            screenRects.drawCosmeticBackground(spriteBatch, yearCycle, player);
            spriteBatch.End();

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null,
                 cameraArray[player].transform);

            screenRects.drawBackgroundAndItemLayer(spriteBatch, gameWorld, player);
            screenRects.drawRearForeground(spriteBatch, gameWorld, player);

            for (int c = 0; c < localPlayers.Length; c++)
            {
                if (localPlayers[c].active
                    && localPlayers[c].boundingRect.Intersects(cameraArray[player].getCameraArea))
                {
                    localPlayers[c].draw();
                }
            }

            for (int c = 0; c < remotePlayers.Length; c++)
            {
                if (remotePlayers[c].active
                    && remotePlayers[c].boundingRect.Intersects(cameraArray[player].getCameraArea))
                {
                    remotePlayers[c].draw();
                }
            }


            screenRects.drawForeground(spriteBatch, gameWorld, player);
            if (localPlayers[player].mechanics)
            {
                screenRects.drawMechanic(spriteBatch, gameWorld, player);
            }

            particleList.draw(spriteBatch, player);


            spriteBatch.End();

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, blurEffect[player]);
            spriteBatch.Draw(cameraArray[player].renderTarget, Vector2.Zero, Color.White);
            spriteBatch.End();

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null,
                cameraArray[player].transform);
            localPlayers[player].drawActivatedBlock();
            textParticles.draw(player);

            localPlayers[player].drawLocalPlayerLocations();
            localPlayers[player].drawNetworkPlayerLocations(player);

            spriteBatch.End();
            localPlayers[player].inventory.drawInventory(spriteBatch);
        }

        private void attachGamerSignOutEventHandler()
        {
            // Registered once from LoadContent, so the handler stays attached for the life of the
            // game.
            SignedInGamer.SignedOut += new EventHandler<SignedOutEventArgs>(gamerSignedOutEventHandler);
        }

        /// <summary>
        /// Ignored during network play; otherwise it finds the signed-out gamer's controlling slot.
        /// Losing slot 0 ends the session and returns to the title screen. Losing any other slot
        /// frees it and lays out the cameras again, unless slot 0 is inactive, in which case the
        /// game also returns to the title screen.
        /// </summary>
        private void gamerSignedOutEventHandler(object sender, SignedOutEventArgs e)
        {
            if (gameState != GameState.playingMainGameNetwork)

                for (int c = 0; c < controllingPlayers.returnGamer.Count(); c++)
                {
                    if (controllingPlayers.returnGamer[c] != null && controllingPlayers.returnGamer[c] == e.Gamer)
                    {
                        if (c == 0)
                        {
                            titleScreen.gameLobbyNetwork.endSession();
                            returnToSplashScreen();
                        }
                        else
                        {
                            controllingPlayers.clearPlayer(c);
                            localPlayers[c].active = false;
                            localPlayers[c].inventory.getInventoryActive = false;


                            if (localPlayers[0].active)
                            {
                                resetPlayerCameras();
                            }
                            else
                            {
                                //killwhole game
                                titleScreen.gameLobbyNetwork.endSession();
                                returnToSplashScreen();

                            }
                        }

                    }
                }
        }

        /// <summary>
        /// Releases every controller assignment, switches to the title state and resets the title
        /// screen.
        /// </summary>
        public static void returnToSplashScreen()
        {
            controllingPlayers.clearAllPlayers();

            Game1.gameState = Game1.GameState.title;

            titleScreen.returnToSpashScreen();
        }
    }
}
