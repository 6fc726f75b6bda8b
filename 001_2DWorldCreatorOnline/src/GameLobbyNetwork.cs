/*
 * Runs the networked multiplayer front end as a state machine that moves through a create/join
 * menu, asynchronous session creation and search, a paged list of sessions, a lobby with ready
 * toggles, and the world-data transfer that starts a game. update and draw both switch on the
 * private state. XNA NetworkSession events (gamer joined or left, game started, session ended,
 * invite accepted) move gamers between Game1's local and remote player slots and start the
 * transfer. On start the host builds or loads the world on a background thread, then streams the
 * base world and each altered world screen to every gamer in timed batches, while late joiners are
 * queued and served one at a time by another thread. Clients wait briefly, then a receive thread
 * parses host packets until the end marker, enters the local players and requests clothing data.
 * mainMenuIndex doubles as the host (0) or client flag for the transfer stage.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace _2D_World_Creator_Online
{
    public class GameLobbyNetwork
    {
        /// <summary>
        /// Screens this object can show. creatingSession, findingSession and joiningSession only
        /// run the shared title-screen loading animation while an async call or the join thread
        /// finishes; findSession is the browsable list.
        /// </summary>
        enum State {mainMenu, createSession, creatingSession, findSession, findingSession, joiningSession, gameLobby, transferWorldData};
        /// <summary>
        /// Set by menu input, by the async create and find callbacks, by the join thread and by
        /// session events; update and draw both switch on it, so they always agree which screen is
        /// live.
        /// </summary>
        State state;
        /// <summary>
        /// Chooses SystemLink or PlayerMatch when creating or finding a session, and decides in
        /// addLocalGamer whether Live sign-in and online privileges are required; enter overwrites
        /// it and an accepted invite forces xboxLive.
        /// </summary>
        public GameType gameType = GameType.systemLink;
        /// <summary>
        /// Set true by createSessionAndEnterLobby and false by enterFindSession.
        /// </summary>
        public bool hostMachine;

        /// <summary>
        /// Gate for simulateInternet; while false no simulated network conditions are applied to
        /// new sessions.
        /// </summary>
        bool simulateRealWorld = false;

        /// <summary>
        /// Guards the static NetworkSession.InviteAccepted subscription so repeated
        /// addInviteHandler calls attach the handler only once; without it each accepted invite
        /// would run the handler once per subscription.
        /// </summary>
        bool inviteHandlerAdded = false;

        public NetworkSession networkSession;
        /// <summary>
        /// Filled by endAsynchSearch before the findSession state is entered; the list screen, its
        /// input and joinSession all index into it with sessionIndex.
        /// </summary>
        AvailableNetworkSessionCollection availableSessions;

        Texture2D border1;
        Vector2 border1Position;

        /// <summary>
        /// Selected row of the CREATE/JOIN menu (0 or 1). It stays set after the choice, and the
        /// transfer stage reads it as the host flag: 0 means host, anything else client, which is
        /// why an accepted invite sets it to 1.
        /// </summary>
        int mainMenuIndex = 0;
        string mainMenuTitle = "SESSION";
        Vector2 MainMenuTitlePosition;
        string[] mainMenuOptions;
        Vector2[] mainMenuOptionPositions;

        /// <summary>
        /// Absolute index into availableSessions, not the row on the current page; the page is
        /// derived from it.
        /// </summary>
        int sessionIndex = 0;
        /// <summary>
        /// Also fixes the eight row rectangles built in initialiseGameLobby; the list draws row
        /// sessionIndex % sessionsPerPage.
        /// </summary>
        int sessionsPerPage = 8;
        int currentPage = 0;
        /// <summary>
        /// Computed in endAsynchSearch from the session count and shown as the second number of the
        /// page label.
        /// </summary>
        int totalPages = 0;

        string availableSessionsTitle = "SESSIONS";
        Vector2 availableSessionsTitlePosition;

        Texture2D pageInfoBorder;
        Vector2 pageInfoBorderPosition;

        Texture2D lobbyBorder;
        Vector2 lobbyBorderPosition;

        Texture2D playerLobbyBorder;
        /// <summary>
        /// Eight lobby row positions stacked by texture height; drawing uses playerLobbyBorderRects
        /// instead.
        /// </summary>
        Vector2[] playerLobbyBorderPositions;
        /// <summary>
        /// Eight equal-height row rectangles shared by the lobby gamer list and the session list.
        /// </summary>
        Rectangle[] playerLobbyBorderRects;
        /// <summary>
        /// Scale for all row text; measured sizes are multiplied by it so centring matches the
        /// drawn size.
        /// </summary>
        float playerLobbyScale = 0.6f;

        string lobbyTitle = "GAME LOBBY";
        Vector2 lobbyTitlePosition;

        Texture2D lobbyKeyBox;
        Vector2 lobbyKeyBorderPosition;

        float lobbyKeyTitleScale = 0.9f;
        float lobbyKeyNormalScale = 0.8f;

        string lobbyKeyTitle = "OPTIONS";
        Vector2 lobbyKeyTitlePosition;

        string[] readyStatus = {"READY STATUS", "[PRESS A]"};
        Vector2[] readyStatusPosition = new Vector2[2];

        string[] exitLobby = {"EXIT LOBBY", "[PRESS B]"};
        Vector2[] exitLobbyPosition = new Vector2[2];

        string[] startGame = { "START GAME", "[PRESS START]" };
        Vector2[] startGamePosition = new Vector2[2];

        string[] joinSessionKey = {"JOIN SESSION", "[PRESS A]"};
        Vector2[] joinSessionKeyPosition = new Vector2[2];

        string[] exitSessionsKey = { "EXIT", "[PRESS B]" };
        Vector2[] exitSessionsKeyPosition = new Vector2[2];

        string[] refreshListKey = { "REFRESH LIST", "[PRESS Y]" };
        Vector2[] refreshListKeyPosition = new Vector2[2];

        /// <summary>
        /// Horizontal padding inside a row: left text starts this far from the left edge and right
        /// text ends this far from the right edge.
        /// </summary>
        float borderGap = 15.0f;

        /// <summary>
        /// Shared by requestWorldDataFromHost and both host transfer threads; the broadcast and
        /// per-recipient threads would both write to it if they ran together.
        /// </summary>
        public PacketWriter worldPacketWriter = new PacketWriter();
        /// <summary>
        /// Used for the client's clothing request and for sendClothingData.
        /// </summary>
        public PacketWriter packetWriter = new PacketWriter();
        /// <summary>
        /// Read by the client receive thread during transfer and by updateRemotePlayers during
        /// play.
        /// </summary>
        public PacketReader packetReader = new PacketReader();

        /// <summary>
        /// Queue of gamers who asked for world data after the game started; element 0 is the one
        /// currently being served.
        /// </summary>
        List<NetworkGamer> worldDataRequesters = new List<NetworkGamer>();
        /// <summary>
        /// True while a thread is draining worldDataRequesters, so a new request only queues
        /// instead of starting a second thread.
        /// </summary>
        bool requesterThreadActive = false;

        /// <summary>
        /// Host: 0 starts world setup, 1 waits for it then starts the broadcast. Client: 0 counts
        /// down timer, 1 waits for the receive thread, 2 requests clothing data and starts play.
        /// </summary>
        int transferWorldDataStage = 0;
        string dataTransferTitle = "PROGRESS";
        Vector2 dataTransferInfoBoxPosition;
        Vector2 dataTransferTitlePosition;
        string[] chunksDownloadedLabel = {"WORLD CHUNKS", "DOWNLOADED"};
        Vector2[] chunksDownloadedLabelPosition = new Vector2[2];

        /// <summary>
        /// Client countdown in milliseconds before the receive thread starts; set to 100 by
        /// enterTransferWorldData.
        /// </summary>
        float timer;

        /// <summary>
        /// The order of the initialise calls matters: initialiseFindSession and
        /// initialiseDataTransferStuff read lobbyBorder, lobbyKeyBox and their positions, which
        /// only initialiseGameLobby sets.
        /// </summary>
        public GameLobbyNetwork(ContentManager Content)
        {
            border1 = Content.Load<Texture2D>("Menus/menuBox1");
            // Centres border1 horizontally and puts its centre at 60% of the viewport height; e.g.
            // a 1280x720 viewport and a 400x300 texture give (640-200, 432-150) = (440, 282).
            border1Position = new Vector2(Game1.graphics.GraphicsDevice.Viewport.Width * 0.5f - border1.Width * 0.5f, Game1.graphics.GraphicsDevice.Viewport.Height * 0.6f - border1.Height * 0.5f);

            setUpMainMenu();
            initialiseGameLobby(Content);
            initialiseFindSession(Content);
            initialiseDataTransferStuff();
        }

        #region Methods

        /// <summary>
        /// Entry point for the networked title flow: records the connection type, resets player
        /// slots and opens the CREATE/JOIN menu with the first row selected.
        /// </summary>
        public void enter(GameType gameType)
        {
            this.gameType = gameType;

            for (int i = 0; i < Game1.localPlayers.Length; i++)
            {
                // Only local slot 0 stays active; other controllers are added later from the lobby
                // through initialiseNewPlayer and addLocalGamer.
                Game1.localPlayers[i].active = i == 0;
            }

            for (int i = 0; i < Game1.remotePlayers.Length; i++)
            {
                // Clears every remote slot so gamers from an earlier session do not carry over.
                Game1.remotePlayers[i].deactivate();
            }
            
            // Hands the title screen's update and draw to this object.
            Game1.titleScreen.state = TitleScreen.State.gameLobbyNetwork;
            enterMainMenu();
        }

        /// <summary>
        /// Per-frame dispatch on state; the waiting states only advance the loading animation,
        /// since their real work finishes in callbacks or worker threads that change state.
        /// </summary>
        public void update(GameTime gt)
        {
            switch (state)
            {
                case State.mainMenu:
                    updateMainMenu();
                    break;
                case State.creatingSession:
                    Game1.titleScreen.updateLoading(gt);
                    break;
                case State.findingSession:
                    Game1.titleScreen.updateLoading(gt);
                    break;
                case State.findSession:
                    updateFindSession();
                    break;
                case State.joiningSession:
                    Game1.titleScreen.updateLoading(gt);
                    break;
                case State.gameLobby:
                    updateGameLobby();
                    break;
                case State.transferWorldData:
                    Game1.titleScreen.updateLoading(gt);

                    // mainMenuIndex still holds the CREATE (0) or JOIN choice, so it selects the
                    // host or client transfer path.
                    if (mainMenuIndex == 0) //host
                    {
                        updateTransferWorldDataHost();
                    }
                    else
                    {
                        updateTransferWorldDataClient(gt);
                    }
                    break;
            }
        }

        /// <summary>
        /// Mirrors update's dispatch so the screen drawn always matches the state just updated.
        /// </summary>
        public void draw()
        {
            switch (state)
            {
                case State.mainMenu:
                    drawMainMenu();
                    break;
                case State.creatingSession:
                    Game1.titleScreen.drawLoading();
                    break;
                case State.findingSession:
                    Game1.titleScreen.drawLoading();
                    break;
                case State.findSession:
                    drawFindSession();
                    break;
                case State.joiningSession:
                    Game1.titleScreen.drawLoading();
                    break;
                case State.gameLobby:
                    drawGameLobby();
                    break;
                case State.transferWorldData:
                    drawTransferWorldData();
                    break;
            }
        }

        #endregion

        #region Simulate Real World Internet

        /// <summary>
        /// Called right after a session is created or joined; does nothing unless simulateRealWorld
        /// is true and the session is live.
        /// </summary>
        private void simulateInternet()
        {
            if (simulateRealWorld)
            {
                if (networkSession != null && !networkSession.IsDisposed)
                {
                    networkSession.SimulatedLatency.Add(TimeSpan.FromMilliseconds(200));
                    // A fraction of packets to drop: 0.1 means about one packet in ten is lost.
                    networkSession.SimulatedPacketLoss = 0.1f;
                }
            }
        }

        #endregion

        #region Network Session Events

        /// <summary>
        /// Raised on every machine in the session when the host calls StartGame; each machine then
        /// enters its transfer path, host or client chosen by mainMenuIndex.
        /// </summary>
        private void networkSession_GameStarted(object sender, GameStartedEventArgs e)
        {
            Game1.gameMessages.add(new DisplayMessage("Game Started", TimeSpan.FromSeconds(2)));
            enterTransferWorldData();
        }

        private void networkSession_GameEnded(object sender, GameEndedEventArgs e)
        {
            Game1.gameMessages.add(new DisplayMessage("Game Ended", TimeSpan.FromSeconds(2)));
        }

        /// <summary>
        /// Raised for each gamer who enters the session, including this machine's own local gamers
        /// as they are added.
        /// </summary>
        private void networkSession_GamerJoined(object sender,GamerJoinedEventArgs e)
        {
            //add a gamer to a player slot

            Game1.gameMessages.add(new DisplayMessage("Gamer Joined: " + e.Gamer.Gamertag, TimeSpan.FromSeconds(2)));

            if (e.Gamer.IsLocal)
            {
                // A local gamer is matched to its controller slot by comparing gamertags with the
                // signed-in gamers in Game1.controllingPlayers; the matching local player is
                // switched on.
                for (int i = 0; i < Game1.controllingPlayers.returnGamer.Length; i++)
                {
                    if (Game1.controllingPlayers.returnGamer[i] != null && Game1.controllingPlayers.returnGamer[i].Gamertag == e.Gamer.Gamertag)
                    {
                        Game1.localPlayers[i].active = true;
                        break;
                    }
                }
            }
            else
            {
                // A remote gamer takes the first free remote slot; if all slots are taken the
                // gamer gets no slot and their packets find no match in updateRemotePlayers.
                for (int i = 0; i < Game1.remotePlayers.Length; i++)
                {
                    if (!Game1.remotePlayers[i].active)
                    {
                        Game1.remotePlayers[i].activate(e.Gamer);
                        break;
                    }
                }

                // Each active local player rebuilds its network player locators so they include
                // the gamer just added.
                for (int i = 0; i < Game1.localPlayers.Length; i++)
                {
                    if (Game1.localPlayers[i].active)
                    {
                        Game1.localPlayers[i].setUpNetworkPlayerLocators();
                    }
                }
            }
        }

        /// <summary>
        /// Raised for each gamer who leaves; frees the matching local or remote slot.
        /// </summary>
        private void networkSession_GamerLeft(object sender, GamerLeftEventArgs e)
        {
            Game1.gameMessages.add(new DisplayMessage("Gamer Left: " + e.Gamer.Gamertag, TimeSpan.FromSeconds(2)));

            //remove a gamer from the player slot

            if (e.Gamer.IsLocal)
            {
                for (int i = 0; i < Game1.controllingPlayers.returnGamer.Length; i++)
                {
                    if (Game1.controllingPlayers.returnGamer[i] != null && Game1.controllingPlayers.returnGamer[i].Gamertag == e.Gamer.Gamertag)
                    {
                        // Losing the gamer in controller slot 0 disposes the whole session and
                        // returns to the splash screen; other local gamers only free their own
                        // slot.
                        if (i == 0) //host
                        {
                            if (networkSession != null && !networkSession.IsDisposed)
                            {
                                networkSession.Dispose();
                                Game1.returnToSplashScreen();
                            }
                        }
                        else
                        {
                            // Frees the controller, hides the player and its inventory, then
                            // recomputes cameras for the remaining split-screen players.
                            Game1.controllingPlayers.clearPlayer(i);
                            Game1.localPlayers[i].active = false;
                            Game1.localPlayers[i].inventory.getInventoryActive = false;
                            Game1.resetPlayerCameras();
                        }

                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < Game1.remotePlayers.Length; i++)
                {
                    // Remote slots are matched by gamertag, and only active ones, so a stale
                    // inactive slot with the same tag is not cleared again.
                    if (Game1.remotePlayers[i].active && Game1.remotePlayers[i].GamerTag == e.Gamer.Gamertag)
                    {
                        Game1.remotePlayers[i].deactivate();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The IsDisposed check keeps this from disposing a second time when another path, such as
        /// the host leaving in GamerLeft, already tore the session down.
        /// </summary>
        private void networkSession_SessionEnded(object sended, NetworkSessionEndedEventArgs e)
        {
            Game1.gameMessages.add(new DisplayMessage("Session Ended: " + e.EndReason, TimeSpan.FromSeconds(2)));

            if (networkSession != null && !networkSession.IsDisposed)
            {
                networkSession.Dispose();
                Game1.returnToSplashScreen();
            }
        }

        /// <summary>
        /// Handler for the static InviteAccepted event, so it can fire on any screen. Any
        /// exception, including a failed join, is shown as a message instead of propagating.
        /// </summary>
        public void networkSession_InviteAccepted(object sender, InviteAcceptedEventArgs e)
        {
            try
            {
                //quit the current session if we have one.
                if (networkSession != null && !networkSession.IsDisposed)
                {
                    networkSession.Dispose();
                }
                
                // When the invite targets the session this machine is already in, no new join is
                // attempted.
                if (!e.IsCurrentSession)
                {
                    // Joining requires online privileges on the gamer in controlling slot 0 and a
                    // full (non-trial) game; trial mode goes to Game1.setUpPush and missing
                    // privileges only show a message.
                    if (Gamer.SignedInGamers[Game1.controllingPlayers.returnControllingPlayer[0]].Privileges.AllowOnlineSessions && !Guide.IsTrialMode)
                    {
                        //join the invited session with my first signed in gamer.
                        networkSession = NetworkSession.JoinInvited(new List<SignedInGamer> { Gamer.SignedInGamers[Game1.controllingPlayers.returnControllingPlayer[0]] });

                        //if we have managed to join the session, hook up to the events
                        networkSession.GameStarted += new System.EventHandler<GameStartedEventArgs>(networkSession_GameStarted);
                        // The same five handlers are attached after every create or join, because
                        // each session is a new object with its own events.
                        networkSession.GameEnded += new System.EventHandler<GameEndedEventArgs>(networkSession_GameEnded);
                        networkSession.GamerJoined += new System.EventHandler<GamerJoinedEventArgs>(networkSession_GamerJoined);
                        networkSession.GamerLeft += new System.EventHandler<GamerLeftEventArgs>(networkSession_GamerLeft);
                        networkSession.SessionEnded += new System.EventHandler<NetworkSessionEndedEventArgs>(networkSession_SessionEnded);
                        
                        //enter the title screen and set its state to gameLobbyNetwork
                        Game1.gameState = Game1.GameState.title;
                        Game1.titleScreen.state = TitleScreen.State.gameLobbyNetwork;
                        Game1.titleScreen.gameType = GameType.xboxLive;
                        gameType = GameType.xboxLive;
                        // Marks this machine as a client so update and draw take the client
                        // transfer path.
                        mainMenuIndex = 1;

                        // A session already in play means the game started without this machine,
                        // so it goes straight to the transfer screen and asks the host for the
                        // world; otherwise it waits in the lobby.
                        if (networkSession.SessionState == NetworkSessionState.Playing)
                        {
                            enterTransferWorldData();
                            requestWorldDataFromHost();
                        }
                        else
                        {
                            state = State.gameLobby;
                        }
                    }
                    else if (Guide.IsTrialMode)
                    {
                        Game1.setUpPush();
                    }
                    else
                    {
                        Game1.gameMessages.add(new DisplayMessage("Error: Profile does not have online privileges.", TimeSpan.FromSeconds(2)));
                    }
                }
            }
            catch (Exception TheException)
            {
                Game1.gameMessages.add(new DisplayMessage("Error: " + TheException.Message, TimeSpan.FromSeconds(2)));
            }
        }

        /// <summary>
        /// Public and repeatable; the flag ensures the static event gets one subscription however
        /// often this is called.
        /// </summary>
        public void addInviteHandler()
        {
            if (!inviteHandlerAdded)
            {
                inviteHandlerAdded = true;
                NetworkSession.InviteAccepted += new System.EventHandler<InviteAcceptedEventArgs>(networkSession_InviteAccepted);
            }
        }

        #endregion

        #region Update Session

        /// <summary>
        /// Must run regularly for the session to exchange data and raise the events above. Any
        /// exception from Update is caught and dropped, so a failing pump does not stop the
        /// caller's frame.
        /// </summary>
        public void updateSession()
        {
            if (networkSession != null && !networkSession.IsDisposed)
            {
                try
                {
                    networkSession.Update();
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion

        #region Main Menu

        /// <summary>
        /// Centres title text horizontally over border1 and aligns its top with the border's top
        /// edge.
        /// </summary>
        Vector2 getMenuTitlePosition(string title)
        {
            Vector2 result = Game1.menuFont.MeasureString(title);

            return new Vector2(border1Position.X + border1.Width * 0.5f - result.X * 0.5f, border1Position.Y);
        }

        /// <summary>
        /// Stacks the options around the viewport centre: each is centred horizontally and row i is
        /// shifted down by i text heights. E.g. with 40-pixel-high text, CREATE is drawn at
        /// centreY-20 and JOIN at centreY+20.
        /// </summary>
        void setUpMainMenu()
        {
            MainMenuTitlePosition = getMenuTitlePosition(mainMenuTitle);
            mainMenuOptions = new string[] {"CREATE", "JOIN"};
            mainMenuOptionPositions = new Vector2[mainMenuOptions.Length];

            for (int i = 0; i < mainMenuOptionPositions.Length; i++)
            {
                mainMenuOptionPositions[i] = Game1.menuFont.MeasureString(mainMenuOptions[i]);
                mainMenuOptionPositions[i] = new Vector2(
                    Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - mainMenuOptionPositions[i].X / 2,
                    Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.Y - mainMenuOptionPositions[i].Y * 0.5f + mainMenuOptionPositions[i].Y * i);
            }
        }

        /// <summary>
        /// Unlike enterMainMenu this keeps mainMenuIndex, so the last choice stays highlighted.
        /// </summary>
        public void returnToMainMenu()
        {
            Game1.titleScreen.state = TitleScreen.State.gameLobbyNetwork;
            state = State.mainMenu;
        }

        /// <summary>
        /// Resets the selection to CREATE as well as the state.
        /// </summary>
        void enterMainMenu()
        {
            mainMenuIndex = 0;
            state = State.mainMenu;
        }

        /// <summary>
        /// Only controller 0 drives this menu, and the else-if chain handles at most one button per
        /// frame.
        /// </summary>
        void updateMainMenu()
        {
            if (Game1.controllingPlayers.buttonPressed(0, Buttons.DPadUp) ||
                Game1.controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickUp))
            {
                // The selection clamps at both ends; the sound plays only when it actually moves.
                if (mainMenuIndex > 0)
                {
                    mainMenuIndex--;
                    GameSoundEffects.select.Play();
                }
            }
            else if (Game1.controllingPlayers.buttonPressed(0, Buttons.DPadDown) ||
                Game1.controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickDown))
            {
                if (mainMenuIndex < mainMenuOptions.Length - 1)
                {
                    mainMenuIndex++;
                    GameSoundEffects.select.Play();
                }
            }
            else if (Game1.controllingPlayers.buttonPressed(0, Buttons.A))
            {
                switch (mainMenuIndex)
                {
                    case 0://create session
                        // CREATE hands over to the title screen's world-name step instead of
                        // creating a session here.
                        Game1.titleScreen.startGetWorldNames();
                        break;
                    case 1://find session
                        // JOIN starts an asynchronous search and shows the loading screen until
                        // endAsynchSearch fills the list.
                        enterFindSession();
                        break;
                }
                GameSoundEffects.select.Play();
            }
            else if (Game1.controllingPlayers.buttonPressed(0, Buttons.B))
            {
                // B goes back to the title screen's game-type choice.
                Game1.titleScreen.returnToSelectGameType();
                GameSoundEffects.select.Play();
            }
        }

        void drawMainMenu()
        {
            Game1.spriteBatch.Begin();
            Game1.spriteBatch.Draw(border1, border1Position,Color.White);
            Game1.spriteBatch.DrawString(Game1.menuFont, mainMenuTitle, MainMenuTitlePosition, Game1.titleScreen.menuTitleColor);

            for (int i = 0; i < mainMenuOptions.Length; i++)
            {
                // Rows are tinted by comparing each index with mainMenuIndex.
                Game1.spriteBatch.DrawString(Game1.menuFont, mainMenuOptions[i], mainMenuOptionPositions[i],
                    i == mainMenuIndex ? Game1.titleScreen.selected : Game1.titleScreen.notSelected);
            }

            Game1.spriteBatch.End();
        }

        #endregion

        #region Create Session

        /// <summary>
        /// Public route into hosting: marks this machine as host, points the title screen here and
        /// starts the asynchronous create.
        /// </summary>
        public void createSessionAndEnterLobby()
        {
            hostMachine = true;
            Game1.titleScreen.state = TitleScreen.State.gameLobbyNetwork;
            startCreateSession();
        }

        /// <summary>
        /// Blocking form of session creation: disposes any old session, creates one for controlling
        /// slot 0 with property 0 set to 0, and hooks the events like endAsynchCreate. On Live
        /// without privileges no Create call is made.
        /// </summary>
        void createSession()
        {
            //quit the current session we are in if it has not already been quit
            //this would happen if a host keeps selecting the create local / live session menu option.
            if (networkSession != null && !networkSession.IsDisposed)
            {
                networkSession.Dispose();
            }

            NetworkSessionProperties props = new NetworkSessionProperties();
            // Session property slot 0 starts at 0; the inline note ties it to the selected level.
            props[0] = 0;//no selected level at start

            switch (gameType)
            {
                case GameType.systemLink:
                    //create a session and hook up to events
                    networkSession = NetworkSession.Create(NetworkSessionType.SystemLink,
                        new List<SignedInGamer> { Gamer.SignedInGamers[Game1.controllingPlayers.returnControllingPlayer[0]] }, Constants.maxNetworkPlayers, 0, props);
                    break;
                case GameType.xboxLive:
                    if (Gamer.SignedInGamers[Game1.controllingPlayers.returnControllingPlayer[0]].Privileges.AllowOnlineSessions)
                    {
                        //create a session and hook up to events
                        networkSession = NetworkSession.Create(NetworkSessionType.PlayerMatch,
                            new List<SignedInGamer> { Gamer.SignedInGamers[Game1.controllingPlayers.returnControllingPlayer[0]] }, Constants.maxNetworkPlayers, 0, props);
                    }
                    break;
            }

            // Lets gamers join after StartGame, which is what the Playing branch of joinSession
            // and the late-joiner queue serve.
            networkSession.AllowJoinInProgress = true;
            simulateInternet();

            networkSession.GameStarted += new System.EventHandler<GameStartedEventArgs>(networkSession_GameStarted);
            networkSession.GameEnded += new System.EventHandler<GameEndedEventArgs>(networkSession_GameEnded);
            networkSession.GamerJoined += new System.EventHandler<GamerJoinedEventArgs>(networkSession_GamerJoined);
            networkSession.GamerLeft += new System.EventHandler<GamerLeftEventArgs>(networkSession_GamerLeft);
            networkSession.SessionEnded += new System.EventHandler<NetworkSessionEndedEventArgs>(networkSession_SessionEnded);

            //change to game lobby
            state = State.gameLobby;
        }

        /// <summary>
        /// Asynchronous create: disposes any old session, starts BeginCreate for the gamer in
        /// controlling slot 0 and shows a loading screen; endAsynchCreate finishes the work when
        /// the call completes.
        /// </summary>
        void startCreateSession()
        {
            try
            {
                //quit the current session if we have one
                if (networkSession != null && !networkSession.IsDisposed)
                {
                    networkSession.Dispose();
                }

                switch (gameType)
                {
                    case GameType.systemLink:
                        // BeginCreate returns at once, passes no session properties, and calls
                        // endAsynchCreate when done.
                        NetworkSession.BeginCreate(NetworkSessionType.SystemLink, new List<SignedInGamer> { Gamer.SignedInGamers[Game1.controllingPlayers.returnControllingPlayer[0]] }, Constants.maxNetworkPlayers, 0, null, endAsynchCreate, null);
                        break;
                    case GameType.xboxLive:
                        if (Gamer.SignedInGamers[Game1.controllingPlayers.returnControllingPlayer[0]].Privileges.AllowOnlineSessions)
                        {
                            NetworkSession.BeginCreate(NetworkSessionType.PlayerMatch, new List<SignedInGamer> { Gamer.SignedInGamers[Game1.controllingPlayers.returnControllingPlayer[0]] }, Constants.maxNetworkPlayers, 0, null, endAsynchCreate, null);
                        }
                        else
                        {
                            Game1.gameMessages.add(new DisplayMessage("Error: Profile does not have online privileges.", TimeSpan.FromSeconds(2)));
                            // Returning here skips the state change, so the menu stays up with
                            // only the error message.
                            return;
                        }
                        break;
                }

                // The loading screen runs until endAsynchCreate switches state to gameLobby.
                state = State.creatingSession;
                Game1.titleScreen.startNewLoadingScreen("CREATING SESSION");

            }
            catch (Exception TheException)
            {
                // Failures thrown while starting the create are shown as a message and the state
                // is left as it was.
                Game1.gameMessages.add(new DisplayMessage("Error: " + TheException.Message, TimeSpan.FromSeconds(2)));
            }
        }

        /// <summary>
        /// Completion callback for BeginCreate. It takes the new session, allows join-in-progress,
        /// applies simulated conditions, hooks the session events and opens the lobby.
        /// </summary>
        void endAsynchCreate(IAsyncResult result)
        {
            Game1.gameMessages.add(new DisplayMessage("Network Session Created", TimeSpan.FromSeconds(2)));
            networkSession = NetworkSession.EndCreate(result);
            networkSession.AllowJoinInProgress = true;
            simulateInternet();

            networkSession.GameStarted += new System.EventHandler<GameStartedEventArgs>(networkSession_GameStarted);
            networkSession.GameEnded += new System.EventHandler<GameEndedEventArgs>(networkSession_GameEnded);
            networkSession.GamerJoined += new System.EventHandler<GamerJoinedEventArgs>(networkSession_GamerJoined);
            networkSession.GamerLeft += new System.EventHandler<GamerLeftEventArgs>(networkSession_GamerLeft);
            networkSession.SessionEnded += new System.EventHandler<NetworkSessionEndedEventArgs>(networkSession_SessionEnded);

            //change to game lobby
            state = State.gameLobby;
        }

        #endregion

        #region Find Session

        /// <summary>
        /// Lays out the session-list screen from the lobby box, key box and the texture loaded
        /// here; the three key labels sit at 25%, 50% and 75% of the key box height.
        /// </summary>
        void initialiseFindSession(ContentManager Content)
        {
            availableSessionsTitlePosition = Game1.menuFont.MeasureString(availableSessionsTitle);
            availableSessionsTitlePosition.X = lobbyBorderPosition.X + lobbyBorder.Width * 0.5f - availableSessionsTitlePosition.X * 0.5f;
            // The list title sits at the same height as the lobby title, centred on 7.25% of the
            // lobby box height.
            availableSessionsTitlePosition.Y = lobbyBorderPosition.Y + lobbyBorder.Height * 0.0725f - availableSessionsTitlePosition.Y * 0.5f;

            for (int i = 0; i < joinSessionKeyPosition.Length; i++)
            {
                joinSessionKeyPosition[i] = Game1.menuFont.MeasureString(joinSessionKey[i]) * lobbyKeyNormalScale;
                joinSessionKeyPosition[i].X = lobbyKeyBorderPosition.X + lobbyKeyBox.Width * 0.5f - joinSessionKeyPosition[i].X * 0.5f;
                joinSessionKeyPosition[i].Y = lobbyKeyBorderPosition.Y + lobbyKeyBox.Height * 0.25f + joinSessionKeyPosition[i].Y * (i * 0.675f) - joinSessionKeyPosition[i].Y * 0.5f;
            }

            for (int i = 0; i < exitSessionsKeyPosition.Length; i++)
            {
                exitSessionsKeyPosition[i] = Game1.menuFont.MeasureString(exitSessionsKey[i]) * lobbyKeyNormalScale;
                exitSessionsKeyPosition[i].X = lobbyKeyBorderPosition.X + lobbyKeyBox.Width * 0.5f - exitSessionsKeyPosition[i].X * 0.5f;
                exitSessionsKeyPosition[i].Y = lobbyKeyBorderPosition.Y + lobbyKeyBox.Height * 0.5f + exitSessionsKeyPosition[i].Y * (i * 0.675f) - exitSessionsKeyPosition[i].Y * 0.5f;
            }

            for (int i = 0; i < refreshListKeyPosition.Length; i++)
            {
                refreshListKeyPosition[i] = Game1.menuFont.MeasureString(refreshListKey[i]) * lobbyKeyNormalScale;
                refreshListKeyPosition[i].X = lobbyKeyBorderPosition.X + lobbyKeyBox.Width * 0.5f - refreshListKeyPosition[i].X * 0.5f;
                refreshListKeyPosition[i].Y = lobbyKeyBorderPosition.Y + lobbyKeyBox.Height * 0.75f + refreshListKeyPosition[i].Y * (i * 0.675f) - refreshListKeyPosition[i].Y * 0.5f;
            }

            pageInfoBorder = Content.Load<Texture2D>("Menus/menuBox2");
            // The page-info box is centred horizontally with its bottom flush against the lobby
            // box's bottom edge.
            pageInfoBorderPosition.X = lobbyBorderPosition.X + lobbyBorder.Width * 0.5f - pageInfoBorder.Width * 0.5f;
            pageInfoBorderPosition.Y = lobbyBorderPosition.Y + lobbyBorder.Height - pageInfoBorder.Height;
        }

        /// <summary>
        /// Blocking search: disposes any old session and searches with every signed-in gamer who
        /// has online privileges, storing the results directly.
        /// </summary>
        void findSession()
        {
            //quit the current session we are in if it has not already been quit
            //this would happen if a host keeps selecting the create local / live session menu option.
            if (networkSession != null && !networkSession.IsDisposed)
            {
                networkSession.Dispose();
            }

            NetworkSessionProperties props = new NetworkSessionProperties();
            props[0] = 0;//no selected level

            NetworkSessionType sessionType = gameType == GameType.systemLink? NetworkSessionType.SystemLink : NetworkSessionType.PlayerMatch;

            List<SignedInGamer> onlineCapableGamers = new List<SignedInGamer>();
            
            for (int i = 0; i < Gamer.SignedInGamers.Count; i++)
            {
                if (Gamer.SignedInGamers[i].Privileges.AllowOnlineSessions)
                {
                    onlineCapableGamers.Add(Gamer.SignedInGamers[i]);
                }
            }

            availableSessions = NetworkSession.Find(sessionType, onlineCapableGamers, null);
        }

        /// <summary>
        /// Asynchronous search with the gamer in controlling slot 0 only; endAsynchSearch receives
        /// the results.
        /// </summary>
        void startFindSession()
        {
            try
            {
                //quit the current session if we have one
                if (networkSession != null && !networkSession.IsDisposed)
                {
                    networkSession.Dispose();
                }

                switch (gameType)
                {
                    case GameType.systemLink:
                        // No search properties are given, so any session of the chosen type
                        // matches.
                        NetworkSession.BeginFind(NetworkSessionType.SystemLink, new List<SignedInGamer>{Gamer.SignedInGamers[Game1.controllingPlayers.returnControllingPlayer[0]]}, null, endAsynchSearch, null);
                        break;
                    case GameType.xboxLive:
                        if (Gamer.SignedInGamers[Game1.controllingPlayers.returnControllingPlayer[0]].Privileges.AllowOnlineSessions)
                        {
                            NetworkSession.BeginFind(NetworkSessionType.PlayerMatch, new List<SignedInGamer> { Gamer.SignedInGamers[Game1.controllingPlayers.returnControllingPlayer[0]] }, null, endAsynchSearch, null);
                        }
                        else
                        {
                            Game1.gameMessages.add(new DisplayMessage("Error: Profile does not have online privileges.", TimeSpan.FromSeconds(2)));
                            // Returning keeps the current screen; only the message is shown.
                            return;
                        }
                        break;
                }

                // The loading screen runs until endAsynchSearch sets state to findSession.
                state = State.findingSession;
                Game1.titleScreen.startNewLoadingScreen("SEARCHING");
            }
            catch (Exception TheException)
            {
                Game1.gameMessages.add(new DisplayMessage("Error: " + TheException.Message, TimeSpan.FromSeconds(2)));
            }
        }

        /// <summary>
        /// Completion callback for BeginFind. Page count is integer division plus one, e.g. 10
        /// sessions give 10/8+1 = 2 pages and 0 sessions give 1.
        /// </summary>
        void endAsynchSearch(IAsyncResult result)
        {
            availableSessions = NetworkSession.EndFind(result);

            totalPages = availableSessions.Count / sessionsPerPage + 1;

            state = State.findSession;
        }

        /// <summary>
        /// Runs on its own thread started from updateFindSession, so the blocking Join does not
        /// stall the frame loop; SetProcessorAffinity pins it to hardware thread 4.
        /// </summary>
        void joinSession()
        {
            Thread.CurrentThread.SetProcessorAffinity(new int[] { 4 });
            //create an exception for if the session is full or no longer exists (we have returned to game lobby and the lord only knows what has happened).
            try
            {
                // Uses the absolute sessionIndex, so the chosen row maps directly to the result
                // list.
                networkSession = NetworkSession.Join(availableSessions[sessionIndex]);
                simulateInternet();
            }
            catch (NetworkSessionJoinException TheException)
            {
                // A join failure reports the JoinError and starts a fresh search, so the list is
                // refreshed instead of showing the stale entry.
                Game1.gameMessages.add(new DisplayMessage("Failed to connect to session: " + TheException.JoinError, TimeSpan.FromSeconds(2)));
                startFindSession();
                return;
            }

            networkSession.GameStarted += new System.EventHandler<GameStartedEventArgs>(networkSession_GameStarted);
            networkSession.GameEnded += new System.EventHandler<GameEndedEventArgs>(networkSession_GameEnded);
            networkSession.GamerJoined += new System.EventHandler<GamerJoinedEventArgs>(networkSession_GamerJoined);
            networkSession.GamerLeft += new System.EventHandler<GamerLeftEventArgs>(networkSession_GamerLeft);
            networkSession.SessionEnded += new System.EventHandler<NetworkSessionEndedEventArgs>(networkSession_SessionEnded);

            // A session already playing means the host must send the world to this late joiner, so
            // the request goes out and the client transfer screen opens.
            if (networkSession.SessionState == NetworkSessionState.Playing)
            {
                requestWorldDataFromHost();
                enterTransferWorldData();
            }
            else
            {
                state = State.gameLobby;
            }
        }

        /// <summary>
        /// Resets selection and page, marks this machine as non-host and starts an asynchronous
        /// search; also used by the Y refresh key.
        /// </summary>
        void enterFindSession()
        {
            sessionIndex = 0;
            currentPage = 0;
            hostMachine = false;
            startFindSession();
        }

        /// <summary>
        /// B leaves to the menu and Y searches again; joining and moving the selection only happen
        /// when at least one session was found.
        /// </summary>
        void updateFindSession()
        {
            if (Game1.controllingPlayers.buttonPressed(0, Buttons.B))
            {
                state = State.mainMenu;
                GameSoundEffects.select.Play();
            }
            else if (Game1.controllingPlayers.buttonPressed(0, Buttons.Y))
            {
                enterFindSession();
                GameSoundEffects.select.Play();
            }
            else if (availableSessions.Count > 0)
            {
                if (Game1.controllingPlayers.buttonPressed(0, Buttons.A))
                {
                    // The join runs on a worker thread while this thread shows the JOINING SESSION
                    // loading screen; joinSession sets the next state when it finishes.
                    Thread joinThread = new Thread(joinSession);
                    joinThread.Start();
                    state = State.joiningSession;
                    Game1.titleScreen.startNewLoadingScreen("JOINING SESSION");
                    GameSoundEffects.select.Play();
                }
                else if (Game1.controllingPlayers.buttonPressed(0, Buttons.DPadUp) ||
                Game1.controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickUp))
                {
                    if (sessionIndex > 0)
                    {
                        sessionIndex--;
                        // The page follows the selection: index 8 is the first row of page 1 (8 /
                        // 8 = 1).
                        currentPage = sessionIndex / sessionsPerPage;
                        GameSoundEffects.select.Play();
                    }
                }
                else if (Game1.controllingPlayers.buttonPressed(0, Buttons.DPadDown) ||
                    Game1.controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickDown))
                {
                    if (sessionIndex < availableSessions.Count - 1)
                    {
                        sessionIndex++;
                        currentPage = sessionIndex / sessionsPerPage;
                        GameSoundEffects.select.Play();
                    }
                }
            }
        }

        /// <summary>
        /// Draws the result list, page label and key box in one sprite batch.
        /// </summary>
        void drawFindSession()
        {
            Game1.spriteBatch.Begin();
            Game1.spriteBatch.Draw(lobbyBorder, lobbyBorderPosition, Color.White);
            Game1.spriteBatch.DrawString(Game1.menuFont, availableSessionsTitle, availableSessionsTitlePosition, Game1.titleScreen.menuTitleColor);

            // With no results the first row shows a message and the page label is left out.
            if (availableSessions.Count == 0)
            {
                Game1.spriteBatch.Draw(playerLobbyBorder, playerLobbyBorderRects[0], Color.White);

                string s = "NO SESSION FOUND";
                Vector2 v = Game1.menuFont.MeasureString(s) * playerLobbyScale;
                v.X = playerLobbyBorderRects[0].Center.X - v.X * 0.5f;
                v.Y = playerLobbyBorderRects[0].Center.Y - v.Y * 0.5f;

                Game1.spriteBatch.DrawString(Game1.menuFont, s, v, Color.White, 0, Vector2.Zero, playerLobbyScale, SpriteEffects.None, 0);
            }
            else
            {
                // Visits only the current page's slice: page 1 covers indices 8 to 15, drawn in
                // rows 0 to 7 via i % sessionsPerPage, and stops at the end of the list.
                for (int i = currentPage * sessionsPerPage; i < currentPage * sessionsPerPage + sessionsPerPage; i++)
                {
                    if (i < availableSessions.Count)
                    {
                        // The selected row is drawn white; the others use a grey box and
                        // light-grey text.
                        if (i == sessionIndex)
                        {
                            Game1.spriteBatch.Draw(playerLobbyBorder, playerLobbyBorderRects[i % sessionsPerPage], Color.White);
                            
                            string s = "Host: " + availableSessions[i].HostGamertag;
                            Vector2 v = Game1.menuFont.MeasureString(s) * playerLobbyScale;
                            // Host name is left-aligned borderGap inside the row; the slot count
                            // is right-aligned borderGap from the right edge.
                            v.X = playerLobbyBorderRects[i % sessionsPerPage].X + borderGap;
                            v.Y = playerLobbyBorderRects[i % sessionsPerPage].Center.Y - v.Y * 0.5f;

                            Game1.spriteBatch.DrawString(Game1.menuFont, s, v, Color.White, 0, Vector2.Zero, playerLobbyScale, SpriteEffects.None, 0);

                            s = "Open Slots: " + availableSessions[i].OpenPublicGamerSlots;
                            v = Game1.menuFont.MeasureString(s) * playerLobbyScale;
                            v.X = playerLobbyBorderRects[i % sessionsPerPage].Right - (borderGap + v.X);
                            v.Y = playerLobbyBorderRects[i % sessionsPerPage].Center.Y - v.Y * 0.5f;

                            Game1.spriteBatch.DrawString(Game1.menuFont, s, v, Color.White, 0, Vector2.Zero, playerLobbyScale, SpriteEffects.None, 0);
                        }
                        else
                        {
                            Game1.spriteBatch.Draw(playerLobbyBorder, playerLobbyBorderRects[i % sessionsPerPage], Color.Gray);

                            string s = "Host: " + availableSessions[i].HostGamertag;
                            Vector2 v = Game1.menuFont.MeasureString(s) * playerLobbyScale;
                            v.X = playerLobbyBorderRects[i % sessionsPerPage].X + borderGap;
                            v.Y = playerLobbyBorderRects[i % sessionsPerPage].Center.Y - v.Y * 0.5f;

                            Game1.spriteBatch.DrawString(Game1.menuFont, s, v, Color.LightGray, 0, Vector2.Zero, playerLobbyScale, SpriteEffects.None, 0);

                            s = "Open Slots: " + availableSessions[i].OpenPublicGamerSlots;
                            v = Game1.menuFont.MeasureString(s) * playerLobbyScale;
                            v.X = playerLobbyBorderRects[i % sessionsPerPage].Right - (borderGap + v.X);
                            v.Y = playerLobbyBorderRects[i % sessionsPerPage].Center.Y - v.Y * 0.5f;

                            Game1.spriteBatch.DrawString(Game1.menuFont, s, v, Color.LightGray, 0, Vector2.Zero, playerLobbyScale, SpriteEffects.None, 0);
                        }
                    }
                    else
                    {
                        break;
                    }
                }

                Game1.spriteBatch.Draw(pageInfoBorder, pageInfoBorderPosition, Color.White);
                // Pages are shown 1-based, so currentPage 0 reads as "Page 1 of ...".
                string s2 = "Page " + (currentPage + 1) + " of " + totalPages;
                Vector2 v2 = Game1.menuFont.MeasureString(s2) * playerLobbyScale;
                v2.X = pageInfoBorderPosition.X + pageInfoBorder.Width * 0.5f - v2.X * 0.5f;
                v2.Y = pageInfoBorderPosition.Y + pageInfoBorder.Height * 0.5f - v2.Y * 0.5f;
                Game1.spriteBatch.DrawString(Game1.menuFont, s2, v2, Color.White, 0, Vector2.Zero, playerLobbyScale, SpriteEffects.None, 0);
            }

            Game1.spriteBatch.Draw(lobbyKeyBox, lobbyKeyBorderPosition, Color.White);
            Game1.spriteBatch.DrawString(Game1.menuFont, lobbyKeyTitle, lobbyKeyTitlePosition, Game1.titleScreen.menuTitleColor, 0, Vector2.Zero, lobbyKeyTitleScale, SpriteEffects.None, 0);

            for (int i = 0; i < joinSessionKeyPosition.Length; i++)
            {
                // The join key is green only when there is something to join, matching the input
                // check in updateFindSession.
                Game1.spriteBatch.DrawString(Game1.menuFont, joinSessionKey[i], joinSessionKeyPosition[i], availableSessions.Count > 0? Color.ForestGreen : Color.LightGray, 0, Vector2.Zero, lobbyKeyNormalScale, SpriteEffects.None, 0);
            }

            for (int i = 0; i < exitSessionsKeyPosition.Length; i++)
            {
                Game1.spriteBatch.DrawString(Game1.menuFont, exitSessionsKey[i], exitSessionsKeyPosition[i], Color.Red, 0, Vector2.Zero, lobbyKeyNormalScale, SpriteEffects.None, 0);
            }

            for (int i = 0; i < refreshListKeyPosition.Length; i++)
            {
                Game1.spriteBatch.DrawString(Game1.menuFont, refreshListKey[i], refreshListKeyPosition[i], Color.Yellow, 0, Vector2.Zero, lobbyKeyNormalScale, SpriteEffects.None, 0);
            }

            Game1.spriteBatch.End();
        }

        #endregion

        #region Game Lobby

        /// <summary>
        /// Loads the lobby textures and precomputes every lobby layout position once; the list and
        /// transfer screens reuse these positions.
        /// </summary>
        void initialiseGameLobby(ContentManager Content)
        {
            lobbyBorder = Content.Load<Texture2D>("Menus/lobbyBox1");
            // Centres the lobby box on the point (640, 360).
            lobbyBorderPosition = new Vector2(640 - lobbyBorder.Width * 0.5f, 360 - lobbyBorder.Height * 0.5f);

            // The title is centred horizontally and its middle placed at 7.25% of the box height.
            lobbyTitlePosition = Game1.menuFont.MeasureString(lobbyTitle);
            lobbyTitlePosition.X = lobbyBorderPosition.X + lobbyBorder.Width * 0.5f - lobbyTitlePosition.X * 0.5f;
            lobbyTitlePosition.Y = lobbyBorderPosition.Y + lobbyBorder.Height * 0.0725f - lobbyTitlePosition.Y * 0.5f;

            playerLobbyBorder = Content.Load<Texture2D>("Menus/playerLobbyBox1");
            playerLobbyBorderPositions = new Vector2[8];

            for (int i = 0; i < playerLobbyBorderPositions.Length; i++)
            {
                playerLobbyBorderPositions[i].X = lobbyBorderPosition.X + lobbyBorder.Width * 0.5f - playerLobbyBorder.Width * 0.5f;
                playerLobbyBorderPositions[i].Y = lobbyBorderPosition.Y + lobbyBorder.Height * 0.11f + playerLobbyBorder.Height * i;
            }

            Rectangle theRect = new Rectangle((int)(lobbyBorderPosition.X + 50), (int)(lobbyBorderPosition.Y + 70), 500, 490);
            // Only theRect's size is used: 490 / 8 gives 61-pixel rows by integer division, 500
            // wide.
            int size = theRect.Height / 8;

            playerLobbyBorderRects = new Rectangle[8];

            for (int i = 0; i < playerLobbyBorderRects.Length; i++)
            {
                // Rows are centred by the row texture's width and start 70 pixels below the lobby
                // top; e.g. row 2 has top lobbyY + 70 + 122 = lobbyY + 192 and height 61.
                playerLobbyBorderRects[i] = new Rectangle((int)(lobbyBorderPosition.X + lobbyBorder.Width * 0.5f - playerLobbyBorder.Width * 0.5f),
                    (int)(lobbyBorderPosition.Y + 70 + size * i), theRect.Width, size);
            }

            lobbyKeyBox = Content.Load<Texture2D>("Menus/lobbyKeyBox1");
            // The key box is centred at half the lobby box's left X, which puts it midway in the
            // strip left of the lobby, and vertically centred on 360.
            lobbyKeyBorderPosition = new Vector2(lobbyBorderPosition.X * 0.5f - lobbyKeyBox.Width * 0.5f, 360 - lobbyKeyBox.Height * 0.5f);

            // The key title is measured at its own 0.9 scale so horizontal centring matches what
            // is drawn; its top is aligned with the box.
            lobbyKeyTitlePosition = Game1.menuFont.MeasureString(lobbyKeyTitle) * lobbyKeyTitleScale;
            lobbyKeyTitlePosition.X = lobbyKeyBorderPosition.X + lobbyKeyBox.Width * 0.5f - lobbyKeyTitlePosition.X * 0.5f;
            lobbyKeyTitlePosition.Y = lobbyKeyBorderPosition.Y;

            for (int i = 0; i < readyStatusPosition.Length; i++)
            {
                readyStatusPosition[i] = Game1.menuFont.MeasureString(readyStatus[i]) * lobbyKeyNormalScale;
                readyStatusPosition[i].X = lobbyKeyBorderPosition.X + lobbyKeyBox.Width * 0.5f - readyStatusPosition[i].X * 0.5f;
                // Same two-line layout as the list keys: ready status at 25%, exit at 50%, start
                // at 75% of the key box height.
                readyStatusPosition[i].Y = lobbyKeyBorderPosition.Y + lobbyKeyBox.Height * 0.25f + readyStatusPosition[i].Y * (i * 0.675f) - readyStatusPosition[i].Y * 0.5f;
            }

            for (int i = 0; i < exitLobbyPosition.Length; i++)
            {
                exitLobbyPosition[i] = Game1.menuFont.MeasureString(exitLobby[i]) * lobbyKeyNormalScale;
                exitLobbyPosition[i].X = lobbyKeyBorderPosition.X + lobbyKeyBox.Width * 0.5f - exitLobbyPosition[i].X * 0.5f;
                exitLobbyPosition[i].Y = lobbyKeyBorderPosition.Y + lobbyKeyBox.Height * 0.5f + exitLobbyPosition[i].Y * (i * 0.675f) - exitLobbyPosition[i].Y * 0.5f;
            }

            for (int i = 0; i < startGamePosition.Length; i++)
            {
                startGamePosition[i] = Game1.menuFont.MeasureString(startGame[i]) * lobbyKeyNormalScale;
                startGamePosition[i].X = lobbyKeyBorderPosition.X + lobbyKeyBox.Width * 0.5f - startGamePosition[i].X * 0.5f;
                startGamePosition[i].Y = lobbyKeyBorderPosition.Y + lobbyKeyBox.Height * 0.75f + startGamePosition[i].Y * (i * 0.675f) - startGamePosition[i].Y * 0.5f;
            }
        }

        void enterGameLobby()
        {
            state = State.gameLobby;
        }

        /// <summary>
        /// Each active local player can leave or toggle readiness from their own controller;
        /// inactive slots are polled so new controllers can join.
        /// </summary>
        void updateGameLobby()
        {
            for (int i = 0; i < Game1.localPlayers.Length; i++)
            {
                if (Game1.localPlayers[i].active)
                {
                    if (Game1.controllingPlayers.buttonPressed(i, Buttons.B))
                    {
                        GameSoundEffects.select.Play();
                        // B from any active local player ends the session for this whole machine
                        // and returns to the menu.
                        endSession();
                        state = State.mainMenu;
                    }
                    else if (Game1.controllingPlayers.buttonPressed(i, Buttons.A))
                    {
                        GameSoundEffects.select.Play();
                        
                        // The controller's gamer is matched to its LocalNetworkGamer by gamertag,
                        // and IsReady is flipped; the change shows in drawGameLobby through
                        // AllGamers.
                        for (int j = 0; j < networkSession.LocalGamers.Count; j++)
                        {
                            if (networkSession.LocalGamers[j].Gamertag == Game1.controllingPlayers.returnGamer[i].Gamertag)
                            {
                                networkSession.LocalGamers[j].IsReady = !networkSession.LocalGamers[j].IsReady;
                            }
                        }
                    }
                    else if (Game1.controllingPlayers.buttonPressed(0, Buttons.Start) && networkSession.IsHost)
                    {
                        GameSoundEffects.select.Play();

                        networkSession.StartGame();
                        break;
                    }
                }
                else
                {
                    // initialiseNewPlayer decides whether a new controller in slot i wants in; the
                    // slot becomes active only if addLocalGamer accepted that gamer.
                    if (Game1.controllingPlayers.initialiseNewPlayer(i, Constants.maxLocalPlayers, Game1.titleScreen.gameType == GameType.xboxLive, true))
                    {
                        Game1.localPlayers[i].active = addLocalGamer(Gamer.SignedInGamers[Game1.controllingPlayers.returnControllingPlayer[i]]);
                    }
                }
            }
        }

        /// <summary>
        /// Draws eight rows: the first AllGamers.Count rows show gamers in session order and the
        /// rest read EMPTY.
        /// </summary>
        void drawGameLobby()
        {
            Game1.spriteBatch.Begin();
            Game1.spriteBatch.Draw(lobbyBorder, lobbyBorderPosition, Color.White);
            Game1.spriteBatch.DrawString(Game1.menuFont, lobbyTitle, lobbyTitlePosition, Game1.titleScreen.menuTitleColor);

            for (int i = 0; i < 8; i++)
            {
                if (i < networkSession.AllGamers.Count)
                {
                    Game1.spriteBatch.Draw(playerLobbyBorder, playerLobbyBorderRects[i], Color.White);

                    // Builds e.g. "Name - READY TALKING", or "Name - NOT READY " when silent.
                    string s = networkSession.AllGamers[i].Gamertag + " - " + (networkSession.AllGamers[i].IsReady ? "READY" : "NOT READY") + " " + (networkSession.AllGamers[i].IsTalking ? "TALKING" : "");
                    Vector2 v = Game1.menuFont.MeasureString(s) * playerLobbyScale;
                    v.X = playerLobbyBorderRects[i].X + borderGap;
                    v.Y = playerLobbyBorderRects[i].Center.Y - v.Y * 0.5f;

                    Game1.spriteBatch.DrawString(Game1.menuFont, s, v, Color.White, 0, Vector2.Zero, playerLobbyScale, SpriteEffects.None, 0);

                    // The host's row also gets a right-aligned HOST tag.
                    if (networkSession.AllGamers[i].IsHost)
                    {
                        s = "HOST";
                        v = Game1.menuFont.MeasureString(s) * playerLobbyScale;
                        v.X = playerLobbyBorderRects[i].Right - (borderGap + v.X);
                        v.Y = playerLobbyBorderRects[i].Center.Y - v.Y * 0.5f;
                        Game1.spriteBatch.DrawString(Game1.menuFont, s, v, Color.White, 0, Vector2.Zero, playerLobbyScale, SpriteEffects.None, 0);
                    }
                }
                else
                {
                    Game1.spriteBatch.Draw(playerLobbyBorder, playerLobbyBorderRects[i], Color.Gray);

                    string s = "EMPTY";
                    Vector2 v = Game1.menuFont.MeasureString(s) * playerLobbyScale;
                    v.X = playerLobbyBorderRects[i].X + borderGap;
                    v.Y = playerLobbyBorderRects[i].Center.Y - v.Y * 0.5f;

                    Game1.spriteBatch.DrawString(Game1.menuFont, s, v, Color.LightGray, 0, Vector2.Zero, playerLobbyScale, SpriteEffects.None, 0);
                }
            }

            Game1.spriteBatch.Draw(lobbyKeyBox, lobbyKeyBorderPosition, Color.White);
            Game1.spriteBatch.DrawString(Game1.menuFont, lobbyKeyTitle, lobbyKeyTitlePosition, Game1.titleScreen.menuTitleColor, 0, Vector2.Zero, lobbyKeyTitleScale, SpriteEffects.None, 0);

            for (int i = 0; i < readyStatusPosition.Length; i++)
            {
                Game1.spriteBatch.DrawString(Game1.menuFont, readyStatus[i], readyStatusPosition[i], Color.ForestGreen, 0, Vector2.Zero, lobbyKeyNormalScale, SpriteEffects.None, 0);
            }

            for (int i = 0; i < exitLobbyPosition.Length; i++)
            {
                Game1.spriteBatch.DrawString(Game1.menuFont, exitLobby[i], exitLobbyPosition[i], Color.Red, 0, Vector2.Zero, lobbyKeyNormalScale, SpriteEffects.None, 0);
            }

            // Only the host sees the start key, matching the host-only Start check in
            // updateGameLobby.
            if (networkSession.IsHost)
            {
                for (int i = 0; i < startGamePosition.Length; i++)
                {
                    Game1.spriteBatch.DrawString(Game1.menuFont, startGame[i], startGamePosition[i], Game1.titleScreen.menuTitleColor, 0, Vector2.Zero, lobbyKeyNormalScale, SpriteEffects.None, 0);
                }
            }

            Game1.spriteBatch.End();
        }

        /// <summary>
        /// Draws only the key box with all three keys, start included, and calls neither Begin nor
        /// End, so the caller must already have an open sprite batch.
        /// </summary>
        public void drawGameLobbyOptions()
        {
            Game1.spriteBatch.Draw(lobbyKeyBox, lobbyKeyBorderPosition, Color.White);
            Game1.spriteBatch.DrawString(Game1.menuFont, lobbyKeyTitle, lobbyKeyTitlePosition, Game1.titleScreen.menuTitleColor, 0, Vector2.Zero, lobbyKeyTitleScale, SpriteEffects.None, 0);

            for (int i = 0; i < readyStatusPosition.Length; i++)
            {
                Game1.spriteBatch.DrawString(Game1.menuFont, readyStatus[i], readyStatusPosition[i], Color.ForestGreen, 0, Vector2.Zero, lobbyKeyNormalScale, SpriteEffects.None, 0);
            }

            for (int i = 0; i < exitLobbyPosition.Length; i++)
            {
                Game1.spriteBatch.DrawString(Game1.menuFont, exitLobby[i], exitLobbyPosition[i], Color.Red, 0, Vector2.Zero, lobbyKeyNormalScale, SpriteEffects.None, 0);
            }

            for (int i = 0; i < startGamePosition.Length; i++)
            {
                Game1.spriteBatch.DrawString(Game1.menuFont, startGame[i], startGamePosition[i], Game1.titleScreen.menuTitleColor, 0, Vector2.Zero, lobbyKeyNormalScale, SpriteEffects.None, 0);
            }
        }

        #endregion

        #region Data Transfer On Session Start
        
        /// <summary>
        /// Entered from GameStarted, joinSession and an accepted invite; resets the transfer stage
        /// and picks the loading label by host or client role.
        /// </summary>
        void enterTransferWorldData()
        {
            state = State.transferWorldData;
            transferWorldDataStage = 0;

            if (mainMenuIndex == 0)//host
            {
                Game1.titleScreen.startNewLoadingScreen("INITIALISING");
            }
            else
            {
                Game1.titleScreen.startNewLoadingScreen("WAITING FOR WORLD DATA");
                // Clients wait 100 ms before starting the receive thread;
                // updateTransferWorldDataClient counts this down.
                timer = 100.0f;
            }
        }

        /// <summary>
        /// Sends a WorldDataRequest record and an end marker reliably to the host only.
        /// </summary>
        void requestWorldDataFromHost()
        {
            worldPacketWriter.Write(Constants.WorldDataRequest);
            worldPacketWriter.Write(Constants.EndPacket);
            networkSession.LocalGamers[0].SendData(worldPacketWriter, SendDataOptions.Reliable, networkSession.Host);
        }

        /// <summary>
        /// Host-only entry for a late joiner: the gamer is queued, and a serving thread starts only
        /// if none is running; later requests are picked up by that thread.
        /// </summary>
        public void initialiseTransferWorldDataToSpecificRecipient(NetworkGamer requester)
        {
            if (networkSession.IsHost)
            {
                worldDataRequesters.Add(requester);

                if (!requesterThreadActive)
                {
                    requesterThreadActive = true;
                    Thread newThread = new Thread(transferWorldDataToSpecificRecipient);
                    newThread.Start();
                }
            }
        }

        /// <summary>
        /// Serves worldDataRequesters front to back with a stage machine: 0 sends the base world, 1
        /// sends altered screens and an end marker, 2 dequeues the served gamer and either restarts
        /// at 0 or exits.
        /// </summary>
        void transferWorldDataToSpecificRecipient()
        {
            // Pinned to hardware thread 3, the same one used by the host world setup and broadcast
            // threads.
            Thread.CurrentThread.SetProcessorAffinity(new int[] { 3 });

            int stage = 0;

            while (worldDataRequesters.Count > 0)
            {
                try
                {
                    foreach (LocalNetworkGamer gamer in networkSession.LocalGamers)
                    {
                        // Only the local gamer that is the host sends; each pass of the foreach
                        // advances one stage.
                        if (gamer.IsHost)
                        {
                            switch (stage)
                            {
                                case 0://establish world data
                                    Game1.gameWorld.packetBaseWorld(worldPacketWriter);
                                    // ReliableInOrder makes the base world arrive before the
                                    // screens that build on it.
                                    gamer.SendData(worldPacketWriter, SendDataOptions.ReliableInOrder, worldDataRequesters[0]);
                                    stage++;
                                    break;
                                case 1://set data

                                    int iteration = 0;

                                    for (int x = 0; x < Game1.gameWorld.worldScreens.GetLength(0); x++)
                                    {
                                        for (int y = 0; y < Game1.gameWorld.worldScreens.GetLength(1); y++)
                                        {
                                            // Only screens flagged altered are sent.
                                            if (Game1.gameWorld.worldScreens[x, y].altered)
                                            {
                                                // Each screen record is the WorldScreenDataPacket
                                                // byte, its x and y indices, then the screen payload
                                                // written by packageWorldScreen.
                                                worldPacketWriter.Write(Constants.WorldScreenDataPacket);
                                                worldPacketWriter.Write(x);
                                                worldPacketWriter.Write(y);
                                                Game1.gameWorld.worldScreens[x, y].packageWorldScreen(worldPacketWriter);
                                                iteration++;

                                                // A full batch is closed and sent, then the thread
                                                // sleeps a second; e.g. 25 altered screens with a
                                                // limit of 10 go out as 10, 10, then 5 with the end
                                                // marker.
                                                if (iteration >= Constants.maxWorldScreensPerSecond)
                                                {
                                                    worldPacketWriter.Write(Constants.EndPacket);
                                                    gamer.SendData(worldPacketWriter, SendDataOptions.ReliableInOrder, worldDataRequesters[0]);

                                                    iteration = 0;

                                                    Thread.Sleep(1000);
                                                }
                                            }
                                        }
                                    }

                                    // The final packet carries any leftover screens plus
                                    // WorldDataEnd, which tells the client's receive thread to
                                    // finish.
                                    worldPacketWriter.Write(Constants.WorldDataEnd);//done
                                    worldPacketWriter.Write(Constants.EndPacket);
                                    gamer.SendData(worldPacketWriter, SendDataOptions.ReliableInOrder, worldDataRequesters[0]);
                                    stage++;
                                    break;
                                // The served gamer is removed; with more queued the stages restart
                                // for the next, otherwise the flag is cleared so a new request can
                                // start a new thread.
                                case 2:
                                    if (worldDataRequesters.Count > 0)
                                    {
                                        worldDataRequesters.RemoveAt(0);

                                        if (worldDataRequesters.Count > 0)
                                        {
                                            stage = 0;
                                        }
                                        else
                                        {
                                            requesterThreadActive = false;
                                            return;
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
                catch (Exception TheExceplion)
                {
                    // On any error the current requester is dropped, with the same dequeue-or-exit
                    // logic as stage 2, so one failure does not block the rest of the queue.
                    Game1.gameMessages.add(new DisplayMessage("Error: " + TheExceplion.Message, TimeSpan.FromSeconds(2)));
                    
                    if (worldDataRequesters.Count > 0)
                    {
                        worldDataRequesters.RemoveAt(0);

                        if (worldDataRequesters.Count > 0)
                        {
                            stage = 0;
                        }
                        else
                        {
                            requesterThreadActive = false;
                            return;
                        }
                    }
                }
            }

            // Reached when the queue empties at the top of the loop; the flag is cleared so the
            // next request starts a fresh thread.
            requesterThreadActive = false;
        }

        /// <summary>
        /// Host side of the transfer: uses the shared processor-3 slot first to build the world,
        /// then to broadcast it.
        /// </summary>
        void updateTransferWorldDataHost()
        {
            switch (transferWorldDataStage)
            {
                case 0: //loading/establishing new world
                    // backgroundThreadOccupiedProcessor3 acts as a busy flag for that slot; stage
                    // 0 claims it and advances only after starting the world setup thread.
                    if (!Game1.backgroundThreadOccupiedProcessor3)
                    {
                        Game1.backgroundThreadOccupiedProcessor3 = true;
                        Game1.backgroundThreadProcessor3 = new Thread(initialiseWorldHost);
                        Game1.backgroundThreadProcessor3.Start();
                        transferWorldDataStage++;
                    }
                    break;
                case 1:
                    // Stage 1 waits until initialiseWorldHost releases the slot, then claims it
                    // for the broadcast and switches to network play while the broadcast thread
                    // keeps sending.
                    if (!Game1.backgroundThreadOccupiedProcessor3)
                    {
                        Game1.backgroundThreadOccupiedProcessor3 = true;
                        Game1.backgroundThreadProcessor3 = new Thread(transferWorldDataToAll);
                        Game1.backgroundThreadProcessor3.Start();
                        Game1.gameState = Game1.GameState.playingMainGameNetwork;
                    }
                    break;
                case 2:
                    if (!Game1.backgroundThreadOccupiedProcessor3)
                    {
                        // Switches to network play once the slot is free.
                        Game1.gameState = Game1.GameState.playingMainGameNetwork;
                    }
                    break;
            }
        }

        /// <summary>
        /// Worker for host stage 0: builds a new world or loads the saved one, enters the local
        /// players in the session and sets up screens, then frees the processor-3 slot.
        /// </summary>
        void initialiseWorldHost()
        {
            Thread.CurrentThread.SetProcessorAffinity(new int[] { 3 });

            if (Game1.titleScreen.newWorld)
            {
                Game1.titleScreen.startNewLoadingScreen("CREATING NEW WORLD");
                Game1.gameWorld.createNewWorldPerlin(0, (int)Game1.worldSize == 0 ? 100 : 100);
                // The year cycle restarts for a new world.
                Game1.yearCycle.reset();
            }
            else
            {
                Game1.titleScreen.startNewLoadingScreen("LOADING SAVED WORLD");
                // A saved world is loaded from storage instead of generated.
                Game1.displayDisc();
                Game1.storage.DoLoadWorld();
            }

            // Every local player is turned off first, then only those whose gamertag belongs to
            // one of the session's local gamers are entered, so controllers that never joined stay
            // out.
            for (int i = 0; i < Game1.localPlayers.Length; i++)
            {
                Game1.localPlayers[i].active = false;
            }

            foreach (LocalNetworkGamer gamer in networkSession.LocalGamers)
            {
                for (int i = 0; i < Game1.controllingPlayers.returnGamer.Length; i++)
                {
                    if (Game1.controllingPlayers.returnGamer[i] != null && gamer.Gamertag == Game1.controllingPlayers.returnGamer[i].Gamertag)
                    {
                        Game1.localPlayers[i].enterGame();
                        break;
                    }
                }
            }
            
            // The character and multiplayer screen layout are set up after the players are
            // entered.
            Game1.createCharacter();
            Game1.screenRects.setUpScreensMultiplayer();
            // Freeing the slot is the signal that lets stage 1 start the broadcast.
            Game1.backgroundThreadOccupiedProcessor3 = false;
        }

        /// <summary>
        /// Same record stream as the per-recipient thread, but SendData without a recipient sends
        /// to every gamer in the session; the thread returns after the end marker.
        /// </summary>
        void transferWorldDataToAll()
        {
            Thread.CurrentThread.SetProcessorAffinity(new int[] { 3 });

            Game1.titleScreen.startNewLoadingScreen("TRANSFERRING WORLD DATA");

            int stage = 0;

            // The loop only repeats if no local gamer is host; a finished send returns and an
            // error breaks out.
            while (true)
            {
                try
                {
                    foreach (LocalNetworkGamer gamer in networkSession.LocalGamers)
                    {
                        if (gamer.IsHost)
                        {
                            switch (stage)
                            {
                                case 0://establish world data
                                    Game1.gameWorld.packetBaseWorld(worldPacketWriter);
                                    gamer.SendData(worldPacketWriter, SendDataOptions.ReliableInOrder);
                                    stage++;
                                    break;
                                case 1://set data

                                    int iteration = 0;

                                    for (int x = 0; x < Game1.gameWorld.worldScreens.GetLength(0); x++)
                                    {
                                        for (int y = 0; y < Game1.gameWorld.worldScreens.GetLength(1); y++)
                                        {
                                            if (Game1.gameWorld.worldScreens[x, y].altered)
                                            {
                                                worldPacketWriter.Write(Constants.WorldScreenDataPacket);
                                                worldPacketWriter.Write(x);
                                                worldPacketWriter.Write(y);
                                                Game1.gameWorld.worldScreens[x, y].packageWorldScreen(worldPacketWriter);
                                                iteration++;

                                                if (iteration >= Constants.maxWorldScreensPerSecond)
                                                {
                                                    worldPacketWriter.Write(Constants.EndPacket);
                                                    gamer.SendData(worldPacketWriter, SendDataOptions.ReliableInOrder);

                                                    iteration = 0;

                                                    Thread.Sleep(1000);
                                                }
                                            }
                                        }
                                    }

                                    worldPacketWriter.Write(Constants.WorldDataEnd);//done
                                    worldPacketWriter.Write(Constants.EndPacket);
                                    gamer.SendData(worldPacketWriter, SendDataOptions.ReliableInOrder);
                                    // Frees the processor-3 slot once everything has been sent.
                                    Game1.backgroundThreadOccupiedProcessor3 = false;

                                    return;
                            }
                        }
                    }
                }
                catch (Exception TheException)
                {
                    Game1.gameMessages.add(new DisplayMessage("Error: " + TheException.Message, TimeSpan.FromSeconds(2)));
                    // An error frees the slot and stops the broadcast.
                    Game1.backgroundThreadOccupiedProcessor3 = false;
                    break;
                }
            }
        }

        /// <summary>
        /// Lays out the client progress box, reusing the key-box texture and centring it on (640,
        /// 324), with its title at the top and a two-line label at 60% of its height.
        /// </summary>
        void initialiseDataTransferStuff()
        {
            dataTransferInfoBoxPosition = new Vector2(640 - lobbyKeyBox.Width * 0.5f, 324 - lobbyKeyBox.Height * 0.5f);
            dataTransferTitlePosition = Game1.menuFont.MeasureString(dataTransferTitle) * lobbyKeyTitleScale;
            dataTransferTitlePosition.X = dataTransferInfoBoxPosition.X + lobbyKeyBox.Width * 0.5f - dataTransferTitlePosition.X * 0.5f;
            dataTransferTitlePosition.Y = dataTransferInfoBoxPosition.Y;

            for (int i = 0; i < chunksDownloadedLabelPosition.Length; i++)
            {
                chunksDownloadedLabelPosition[i] = Game1.menuFont.MeasureString(chunksDownloadedLabel[i]) * lobbyKeyNormalScale;
                chunksDownloadedLabelPosition[i].X = dataTransferInfoBoxPosition.X + lobbyKeyBox.Width * 0.5f - chunksDownloadedLabelPosition[i].X * 0.5f;
                chunksDownloadedLabelPosition[i].Y = dataTransferInfoBoxPosition.Y + lobbyKeyBox.Height * 0.6f + chunksDownloadedLabelPosition[i].Y * (i * 0.675f) - chunksDownloadedLabelPosition[i].Y * 0.5f;
            }
        }

        /// <summary>
        /// Client side of the transfer; stage 2 is reached when the receive thread's
        /// startNetworkGameClient increments the stage.
        /// </summary>
        void updateTransferWorldDataClient(GameTime gt)
        {
            switch (transferWorldDataStage)
            {
                case 0:

                    // Subtracts each frame's milliseconds from the 100 ms timer; at 16 ms per
                    // frame it reaches 4 after six frames and -12 on the seventh, which starts the
                    // thread.
                    if ((timer -= gt.ElapsedGameTime.Milliseconds) <= 0)
                    {
                        Thread newThread = new Thread(recieveWorldData);
                        newThread.Start();
                        transferWorldDataStage++;
                    }
                    break;
                // The receive thread does all the work here; the frame loop only animates the
                // loading screen.
                case 1: //wait for data to load
                    break;
                case 2: //Ready to start game
                    // Asks every gamer for clothing data with a reliable send that has no
                    // recipient, then switches to network play.
                    packetWriter.Write(Constants.ClothingDataRequest);
                    packetWriter.Write(Constants.EndPacket);
                    networkSession.LocalGamers[0].SendData(packetWriter, SendDataOptions.Reliable);

                    Game1.gameState = Game1.GameState.playingMainGameNetwork;
                    break;
            }
        }

        /// <summary>
        /// Receive thread for clients: polls every local gamer's inbound data until WorldDataEnd
        /// arrives, applying base-world and screen records to Game1.gameWorld.
        /// </summary>
        void recieveWorldData()
        {
            // Shares hardware thread 3 with the host-side transfer workers.
            Thread.CurrentThread.SetProcessorAffinity(new int[] { 3 });

            try
            {
                // Busy-polls with no sleep until the end record returns from the method or an
                // exception ends it.
                while (true)
                {
                    foreach (LocalNetworkGamer gamer in networkSession.LocalGamers)
                    {
                        while (gamer.IsDataAvailable)
                        {
                            NetworkGamer sender;

                            gamer.ReceiveData(packetReader, out sender);

                            // Only packets from the host to the first local gamer are parsed;
                            // anything else has already been taken off the queue by ReceiveData
                            // and is dropped.
                            if (sender.IsHost && gamer == networkSession.LocalGamers[0])
                            {
                                bool keepGoing = true;

                                while (keepGoing)
                                {
                                    // A packet holds records, each starting with a type byte;
                                    // parsing continues until an EndPacket record closes the
                                    // packet.
                                    switch (packetReader.ReadByte())
                                    {
                                        case Constants.WorldDataRequest:
                                            break;
                                        case Constants.WorldStatsDataPacket://base world
                                            // The base world arrives first and switches the
                                            // loading label to downloading.
                                            Game1.titleScreen.startNewLoadingScreen("DOWNLOADING WORLD DATA");
                                            Game1.gameWorld.loadBaseWorld(packetReader);
                                            break;
                                        case Constants.WorldScreenDataPacket://world screen
                                            // The record's remaining fields, after the type byte,
                                            // are read by gameWorld.loadWorldScreen.
                                            Game1.gameWorld.loadWorldScreen(packetReader);
                                            break;
                                        case Constants.WorldDataEnd://done
                                            // WorldDataEnd enters the players and ends the thread;
                                            // the rest of that packet is left unread.
                                            startNetworkGameClient();
                                            return;
                                        // Gameplay records that can arrive during the transfer are
                                        // read field by field and discarded, so the reader stays
                                        // aligned with the next record's type byte.
                                        case Constants.PlayerDataMain:
                                            packetReader.ReadUInt32();
                                            packetReader.ReadByte();
                                            packetReader.ReadByte();
                                            break;
                                        case Constants.ChangeLeftHandItem:
                                            packetReader.ReadUInt16();
                                            break;
                                        case Constants.ChangeRightHandItem:
                                            packetReader.ReadUInt16();
                                            break;
                                        case Constants.ClothingData:
                                            // Consumes the four 16-bit armour references that
                                            // sendClothingData writes.
                                            packetReader.ReadInt16();
                                            packetReader.ReadInt16();
                                            packetReader.ReadInt16();
                                            packetReader.ReadInt16();
                                            break;
                                        case Constants.ClothingDataRequest:
                                            break;
                                        case Constants.AddWaterBlock:
                                            packetReader.ReadByte();
                                            packetReader.ReadByte();
                                            packetReader.ReadByte();
                                            packetReader.ReadByte();
                                            break;
                                        case Constants.AddRegularBlock:
                                            packetReader.ReadByte();
                                            packetReader.ReadByte();
                                            packetReader.ReadByte();
                                            packetReader.ReadByte();
                                            packetReader.ReadByte();
                                            packetReader.ReadInt32();
                                            break;
                                        case Constants.RemoveWaterBlock:
                                            packetReader.ReadByte();
                                            packetReader.ReadByte();
                                            packetReader.ReadByte();
                                            packetReader.ReadByte();
                                            break;
                                        case Constants.RemoveRegularBlock:
                                            packetReader.ReadByte();
                                            packetReader.ReadByte();
                                            packetReader.ReadByte();
                                            packetReader.ReadByte();
                                            packetReader.ReadByte();
                                            break;
                                        case Constants.DamageBlock:
                                            packetReader.ReadByte();
                                            packetReader.ReadByte();
                                            packetReader.ReadByte();
                                            packetReader.ReadByte();
                                            packetReader.ReadByte();
                                            break;
                                        case Constants.EndPacket:
                                            keepGoing = false;
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception TheException)
            {
                // Any failure reports the message, ends the session and returns to the splash
                // screen.
                Game1.gameMessages.add(new DisplayMessage("Error: " + TheException.Message, TimeSpan.FromSeconds(2)));
                endSession();
                Game1.returnToSplashScreen();
            }
        }

        /// <summary>
        /// Runs on the receive thread: turns local players off, re-enters only those in the
        /// session, sets up character, cameras and screens, then increments the stage so
        /// updateTransferWorldDataClient moves to 2.
        /// </summary>
        void startNetworkGameClient()
        {
            for (int i = 0; i < Game1.localPlayers.Length; i++)
            {
                Game1.localPlayers[i].active = false;
            }

            foreach (LocalNetworkGamer gamer in networkSession.LocalGamers)
            {
                for (int i = 0; i < Game1.controllingPlayers.returnGamer.Length; i++)
                {
                    if (Game1.controllingPlayers.returnGamer[i] != null && gamer.Gamertag == Game1.controllingPlayers.returnGamer[i].Gamertag)
                    {
                        Game1.localPlayers[i].enterGame();
                        break;
                    }
                }
            }

            Game1.createCharacter();
            Game1.resetPlayerCameras();
            Game1.screenRects.setUpScreensMultiplayer();

            transferWorldDataStage++;
        }

        /// <summary>
        /// Both roles draw the loading screen; clients also draw the progress box with the chunk
        /// counter.
        /// </summary>
        void drawTransferWorldData()
        {
            Game1.titleScreen.drawLoading();

            if (mainMenuIndex != 0)
            {
                Game1.spriteBatch.Begin();
                Game1.spriteBatch.Draw(lobbyKeyBox, dataTransferInfoBoxPosition, Color.White);
                Game1.spriteBatch.DrawString(Game1.menuFont, dataTransferTitle, dataTransferTitlePosition, Game1.titleScreen.menuTitleColor, 0, Vector2.Zero, lobbyKeyTitleScale, SpriteEffects.None, 0);

                // Shows progress as downloaded/total, e.g. "12/40".
                string s = Game1.gameWorld.chunksDownloaded + "/" + Game1.gameWorld.totalChunksToDowload;
                // Measured at the title scale but drawn at the normal scale, so centring is based
                // on the larger size.
                Vector2 v = Game1.menuFont.MeasureString(s) * lobbyKeyTitleScale;
                v.X = dataTransferInfoBoxPosition.X + lobbyKeyBox.Width * 0.5f - v.X * 0.5f;
                v.Y = dataTransferInfoBoxPosition.Y + lobbyKeyBox.Height * 0.4f - v.Y * 0.5f;

                Game1.spriteBatch.DrawString(Game1.menuFont, s, v, Color.White, 0, Vector2.Zero, lobbyKeyNormalScale, SpriteEffects.None, 0);

                for (int i = 0; i < chunksDownloadedLabelPosition.Length; i++)
                {
                    Game1.spriteBatch.DrawString(Game1.menuFont, chunksDownloadedLabel[i], chunksDownloadedLabelPosition[i], Color.White, 0, Vector2.Zero, lobbyKeyNormalScale, SpriteEffects.None, 0);
                }
                Game1.spriteBatch.End();
            }
        }

        #endregion

        #region Remote Player Stuff

        /// <summary>
        /// During play: drains every local gamer's inbound packets, routes each to the remote
        /// player with the sender's gamertag, then updates all active remote players.
        /// </summary>
        public void updateRemotePlayers(GameTime gt)
        {
            foreach (LocalNetworkGamer gamer in networkSession.LocalGamers)
            {
                while (gamer.IsDataAvailable)
                {
                    NetworkGamer sender;

                    gamer.ReceiveData(packetReader, out sender);

                    if (sender.IsLocal)
                    {
                        // Packets sent by local gamers are skipped; only remote senders are
                        // routed.
                        continue;
                    }

                    for (int i = 0; i < Game1.remotePlayers.Length; i++)
                    {
                        // Remote slots are matched by gamertag; a packet from a gamer with no slot
                        // is read but not processed.
                        if (sender.Gamertag == Game1.remotePlayers[i].GamerTag)
                        {
                            Game1.remotePlayers[i].processIncomingData(sender, packetReader);
                            break;
                        }
                    }
                }
            }

            for (int i = 0; i < Game1.remotePlayers.Length; i++)
            {
                if (Game1.remotePlayers[i].active)
                {
                    // Remote players are updated only after all pending data is consumed, so they
                    // advance with the newest state this frame.
                    Game1.remotePlayers[i].update(gt);
                }
            }
        }

        #endregion

        #region End Session

        /// <summary>
        /// Disposing the session also ends its events; repeat calls do nothing once it is disposed.
        /// </summary>
        public void endSession()
        {
            if (networkSession != null && !networkSession.IsDisposed)
            {
                Game1.gameMessages.add(new DisplayMessage("Session Ended", TimeSpan.FromSeconds(2)));
                networkSession.Dispose();
            }
        }

        #endregion

        #region Local Gamers

        /// <summary>
        /// Returns whether the gamer is in the session afterwards: already present gives true; a
        /// full session, or on Live a gamer not signed in or without online privileges, gives
        /// false; otherwise the gamer is added.
        /// </summary>
        public bool addLocalGamer(SignedInGamer gamer)
        {
            foreach (LocalNetworkGamer localGamer in networkSession.LocalGamers)
            {
                if (localGamer.Gamertag == gamer.Gamertag)
                {
                    return true;
                }
            }

            // Capacity is checked before the Live checks, so a full session refuses any gamer.
            if (networkSession.AllGamers.Count < networkSession.MaxGamers)
            {
                if (gameType == GameType.xboxLive)
                {
                    if (!gamer.IsSignedInToLive || !gamer.Privileges.AllowOnlineSessions)
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }

            networkSession.AddLocalGamer(gamer);
            return true;
        }

        #endregion

        #region Personalised Data Transfer

        /// <summary>
        /// Replies to a clothing request: for each active local player that is in the session,
        /// sends its four armour references to the requesting gamer.
        /// </summary>
        public void sendClothingData(NetworkGamer sender)
        {
            // Does nothing unless the session held by Game1.titleScreen.gameLobbyNetwork exists
            // and is not disposed.
            if (Game1.titleScreen.gameLobbyNetwork.networkSession != null && !Game1.titleScreen.gameLobbyNetwork.networkSession.IsDisposed)
            {
                for (int i = 0; i < Game1.localPlayers.Length; i++)
                {
                    if (Game1.localPlayers[i].active)
                    {
                        for (int j = 0; j < networkSession.LocalGamers.Count; j++)
                        {
                            // Local players are tied to their LocalNetworkGamer by gamertag
                            // through controllingPlayers.
                            if (Game1.controllingPlayers.returnGamer[i] != null && Game1.controllingPlayers.returnGamer[i].Gamertag == networkSession.LocalGamers[j].Gamertag)
                            {
                                // Record layout: the ClothingData type byte, four UInt16 armour
                                // references in slot order 0 to 3, then EndPacket, matching the
                                // four 16-bit reads on the receiving side.
                                packetWriter.Write(Constants.ClothingData);
                                packetWriter.Write((UInt16)Game1.localPlayers[i].inventory.armourItems[0].getReference);
                                packetWriter.Write((UInt16)Game1.localPlayers[i].inventory.armourItems[1].getReference);
                                packetWriter.Write((UInt16)Game1.localPlayers[i].inventory.armourItems[2].getReference);
                                packetWriter.Write((UInt16)Game1.localPlayers[i].inventory.armourItems[3].getReference);
                                packetWriter.Write(Constants.EndPacket);
                                // Reliable delivery goes only to the requesting gamer.
                                networkSession.LocalGamers[j].SendData(Game1.titleScreen.gameLobbyNetwork.packetWriter, SendDataOptions.Reliable, sender);
                                break;
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Monitor Data Transfer Sent and Recieved per Second

        /// <summary>
        /// Shows the session's current received and sent bytes per second at fixed screen
        /// positions, with its own sprite batch.
        /// </summary>
        public void drawDataSpeeds()
        {
            Game1.spriteBatch.Begin();
            Game1.spriteBatch.DrawString(Game1.menuFont, "BPS recieved: " + networkSession.BytesPerSecondReceived.ToString(), new Vector2(50, 50), Color.White);
            Game1.spriteBatch.DrawString(Game1.menuFont, "BPS sent: " + networkSession.BytesPerSecondSent.ToString(), new Vector2(50, 100), Color.White);
            Game1.spriteBatch.End();
        }

        #endregion
    }
}
