/*
 * Drives the local game lobby with simulated pad presses inside the shared game fixture, checking
 * joins, ready flags, backing out and starting a game. Each test gets the title screen's local
 * lobby through Get, enters it, presses one button with GameFixture.Press and then runs a single
 * lobby update with Frame, so every assertion sees the effect of exactly one press. Tests put the
 * title and game state back inside the run, and Leave sits in finally so it runs even when an
 * assertion throws.
 */
using _2D_World_Creator_Online;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static WorldCreator.Tests.LocalGame.LocalGame;

namespace WorldCreator.Tests.LocalGame
{
    [Collection("Game")]
    public class LocalLobbyTests
    {
        private readonly GameFixture fixture;

        public LocalLobbyTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Returns the title screen's own local lobby after enterLobby, so each test starts from an
        /// entered lobby rather than from whatever state the last test left.
        /// </summary>
        static GameLobbyLocal lobby()
        {
            GameLobbyLocal lobby = Get<GameLobbyLocal>(Game1.titleScreen, "gameLobbyLocal");
            lobby.enterLobby();
            return lobby;
        }

        [Fact]
        public void ExtraPadJoinsWithStartTogglesReadyWithAAndLeavesWithB()
        {
            try
            {
                fixture.Run(() =>
                {
                    GameLobbyLocal local = lobby();
                    // The lobby's own array is kept here, so the later asserts on ready[1] see
                    // what each update writes without fetching it again.
                    bool[] ready = Get<bool[]>(local, "playerReady");
                    GameFixture.Press(1, Buttons.Start);
                    local.update(Frame);
                    Assert.True(Game1.localPlayers[1].active);

                    GameFixture.Press(1, Buttons.A);
                    local.update(Frame);
                    Assert.True(ready[1]);

                    GameFixture.Press(1, Buttons.Start); // only player 1 starts the game
                    local.update(Frame);
                    // The game state staying at title is how the test sees that the second pad's
                    // Start was ignored.
                    Assert.Equal(Game1.GameState.title, Game1.gameState);

                    GameFixture.Press(1, Buttons.B);
                    local.update(Frame);
                    Assert.False(Game1.localPlayers[1].active);
                    Assert.False(ready[1]);
                    // Puts the title screen back to title for the tests that follow in the shared
                    // game.
                    Game1.titleScreen.state = TitleScreen.State.title;
                });
            }
            finally
            {
                Leave(fixture);
            }
        }

        /// <summary>
        /// Each case is button, newWorld, accessingStorage, then the expected title and game
        /// states; for example Start with a saved world while storage is busy (false, true) keeps
        /// the lobby open and leaves the game at title.
        /// </summary>
        [Theory]
        [InlineData(Buttons.B, true, false, TitleScreen.State.worldSelection, Game1.GameState.title)]
        [InlineData(Buttons.Start, true, true, TitleScreen.State.gameLobbyLocal, Game1.GameState.createGame)] // a new world needs no storage
        [InlineData(Buttons.Start, false, false, TitleScreen.State.gameLobbyLocal, Game1.GameState.createGame)]
        [InlineData(Buttons.Start, false, true, TitleScreen.State.gameLobbyLocal, Game1.GameState.title)] // a saved world waits for the storage
        public void Player1GoesBackWithBOrStartsWithStart(Buttons button, bool newWorld, bool accessingStorage, TitleScreen.State title, Game1.GameState game)
        {
            try
            {
                fixture.Run(() =>
                {
                    GameLobbyLocal local = lobby();
                    // Both flags are set before the press because the single update that follows
                    // is what reads them.
                    Game1.titleScreen.newWorld = newWorld;
                    Game1.accessingStorage = accessingStorage;
                    GameFixture.Press(0, button);
                    local.update(Frame);

                    Assert.Equal(title, Game1.titleScreen.state);
                    Assert.Equal(game, Game1.gameState);
                    Game1.gameState = Game1.GameState.title; // the world is not made here
                    Game1.titleScreen.state = TitleScreen.State.title;
                    // Both flags are static game state, so they are cleared here or later tests
                    // would begin with storage marked busy.
                    Game1.accessingStorage = false;
                });
            }
            finally
            {
                Leave(fixture);
            }
        }
    }
}
