/*
 * Drives the title menus through the shared game fixture and checks the codes that their update
 * calls return. Each test runs its steps on the game inside fixture.Run, simulates pad 0 with
 * GameFixture.Press, and then calls update or a title-screen step and asserts the result or state.
 * The tests share Game1's static title screen and controlling players, so every test puts them
 * back in a finally block and the next test in the collection starts from the splash. Where a step
 * starts work that finishes later, the test leaves Run, polls with fixture.WaitFor, and then
 * re-enters Run to assert.
 */
using System;
using _2D_World_Creator_Online;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using MyFirstLibrary;
using Xunit;
using static WorldCreator.Tests.Frontend.FrontendSteps;

namespace WorldCreator.Tests.Frontend
{
    /// <summary>
    /// Tests in the same xUnit collection share one GameFixture and never run in parallel, which
    /// matters because they all change the same static game state.
    /// </summary>
    [Collection("Game")]
    public class TitleTests
    {
        private readonly GameFixture fixture;

        public TitleTests(GameFixture fixture) { this.fixture = fixture; }

        /// <summary>
        /// Clearing the players matters as much as the splash: the player who pressed Start stays
        /// registered, and that would change what the next test's first Start does.
        /// </summary>
        private void backToSplash()
        {
            fixture.Run(() =>
            {
                Game1.titleScreen.returnToSpashScreen();
                Game1.controllingPlayers.clearAllPlayers();
            });
        }

        [Fact]
        public void StartOnTheSplashClaimsTheGameAndBackReturnsToIt()
        {
            try
            {
                fixture.Run(() =>
                {
                    Release();
                    // The title codes are traced here: with nothing pressed the splash returns 0,
                    // Start returns 5 and opens the main menu, and Back from the main menu returns
                    // 6 and shows the splash again.
                    Assert.Equal(0, Title.update(new GameTime(), Game1.controllingPlayers));
                    GameFixture.Press(0, Buttons.Start);
                    Assert.Equal(5, Title.update(new GameTime(), Game1.controllingPlayers));
                    Assert.Equal(StandardTitle.State.main, Title.getState);

                    GameFixture.Press(0, Buttons.Back);
                    Assert.Equal(6, Title.update(new GameTime(), Game1.controllingPlayers));
                    Assert.Equal(StandardTitle.State.splashScreen, Title.getState);
                });
            }
            finally { backToSplash(); }
        }

        /// <summary>
        /// The expected code is the highlighted position plus one, so the fourth down press must
        /// leave the last item highlighted and not move back to PLAY.
        /// </summary>
        [Theory]
        [InlineData(0, 1)] // PLAY
        [InlineData(1, 2)] // OPTIONS
        [InlineData(2, 3)] // EXTRA
        [InlineData(4, 4)] // EXIT GAME: the list does not wrap
        public void StartChoosesTheHighlightedMainMenuItem(int downs, int choice)
        {
            try
            {
                fixture.Run(() =>
                {
                    GameFixture.Press(0, Buttons.Start);
                    // This first Start only leaves the splash, and its code 5 is checked in the
                    // test above.
                    Title.update(new GameTime(), Game1.controllingPlayers);
                    for (int i = 0; i < downs; i++)
                    {
                        GameFixture.Press(0, Buttons.DPadDown);
                        // Moving the highlight returns 0, so the caller sees no choice until Start
                        // is pressed.
                        Assert.Equal(0, Title.update(new GameTime(), Game1.controllingPlayers));
                    }
                    GameFixture.Press(0, Buttons.A); // the main menu chooses with START only
                    Assert.Equal(0, Title.update(new GameTime(), Game1.controllingPlayers));
                    GameFixture.Press(0, Buttons.Start);
                    Assert.Equal(choice, Title.update(new GameTime(), Game1.controllingPlayers));
                });
            }
            finally { backToSplash(); }
        }

        [Fact]
        public void StartOnAFifthTitleEntryGivesItsOwnResult()
        {
            try
            {
                fixture.Run(() =>
                {
                    // A separate StandardTitle with five entries tests item codes past the
                    // built-in ones without touching Game1.titleScreen.
                    StandardTitle title = new StandardTitle(Game1.menuFont, 1f, Game1.graphics.GraphicsDevice.Viewport.Bounds,
                        fixture.Game.Content.Load<SoundEffect>("SoundEffects/beep2"), new WordStretcher(), new[] { "ONE", "TWO", "THREE", "FOUR", "FIVE" });
                    GameFixture.Press(0, Buttons.Start);
                    // Leaving this title's splash also returns 5, the same as on the game's own
                    // title.
                    Assert.Equal(5, title.update(new GameTime(), Game1.controllingPlayers));
                    for (int i = 0; i < 4; i++)
                    {
                        GameFixture.Press(0, Buttons.DPadDown);
                        title.update(new GameTime(), Game1.controllingPlayers);
                    }
                    GameFixture.Press(0, Buttons.Start);
                    // Four down presses from ONE reach FIVE, and 5 + 2 gives 7 because the first
                    // item's code starts right after the splash codes 5 and 6.
                    Assert.Equal(7, title.update(new GameTime(), Game1.controllingPlayers)); // 5 and 6 are taken
                });
            }
            finally { backToSplash(); }
        }

        [Fact]
        public void LocalGameTypeGoesOnToTheFourWorldSlots()
        {
            // The world list is read from a newly made storage folder, so every slot should come
            // back empty.
            string root = NewStorageFolder();
            string[] names = null;
            try
            {
                fixture.Run(() =>
                {
                    SelectStorage(root);
                    // The names are copied before the test changes them, so the finally block can
                    // restore the shared array.
                    names = (string[])Game1.titleScreen.worldNames.Clone();
                    CallTitleScreen("enterSelectGameType");
                    // A is pressed without moving the highlight, so the game type already
                    // highlighted is chosen.
                    GameFixture.Press(0, Buttons.A);
                    CallTitleScreen("updateSelectGameType");
                    Assert.Equal(TitleScreen.State.startGetWorldGames, Game1.titleScreen.state);
                });
                // Reading the worlds finishes outside Run, so the test waits up to 10 for the
                // world selection state.
                fixture.WaitFor(() => Game1.titleScreen.state == TitleScreen.State.worldSelection, 10);
                fixture.Run(() =>
                {
                    Assert.Equal(new[] { "EMPTY", "EMPTY", "EMPTY", "EMPTY" }, Game1.titleScreen.worldNames);
                    // Storage access must have finished once the slots are filled.
                    Assert.False(Game1.accessingStorage);
                });
            }
            finally
            {
                fixture.Run(() =>
                {
                    // The names are copied back into the existing array rather than replacing it,
                    // so the game keeps the same array it already holds.
                    Array.Copy(names, Game1.titleScreen.worldNames, names.Length);
                    Game1.titleScreen.resetTitle();
                    RestoreOptions();
                });
            }
        }

        [Theory]
        [InlineData(GameType.systemLink)]
        [InlineData(GameType.xboxLive)]
        public void NetworkGameTypesInTrialOfferTheFullGameAndTheGameStaysInTrial(GameType type)
        {
            try
            {
                fixture.Run(() =>
                {
                    CallTitleScreen("enterSelectGameType");
                    // The number of down presses equals the enum value, so each type's integer
                    // value must match its position in the game-type list.
                    for (int i = 0; i < (int)type; i++)
                    {
                        GameFixture.Press(0, Buttons.DPadDown);
                        CallTitleScreen("updateSelectGameType");
                    }
                    Assert.Equal(type, Game1.titleScreen.gameType);
                    GameFixture.Press(0, Buttons.A);
                    CallTitleScreen("updateSelectGameType");
                    Assert.True((bool)Hidden(typeof(Game1), "waitingResult")); // the upsell is up
                });
                // The game must keep running to close the upsell, so this wait happens outside
                // Run.
                fixture.WaitFor(() => !(bool)Hidden(typeof(Game1), "waitingResult"), 10);
                fixture.Run(() =>
                {
                    Assert.True(Guide.IsTrialMode);
                    // Staying on the game-type screen shows that a declined upsell leaves the
                    // choice unmade.
                    Assert.Equal(TitleScreen.State.gameType, Game1.titleScreen.state); // no network lobby
                });
            }
            finally { fixture.Run(() => Game1.titleScreen.resetTitle()); }
        }
    }
}
