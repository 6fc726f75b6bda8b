/*
 * Drives the title screen's extras menu on the game's own thread. Each step sets a fresh pad press
 * and runs one update of the menu, and true is read as the menu handing control back to the main
 * menu. Fields the menu keeps to itself are read by reflection through Hidden: the credit lines
 * and the catalogue's state and browserSelection. The game catalogue animates over several frames,
 * so idleUntil runs frames without input until the catalogue's state string matches. Each test
 * presses its way back to the first item, so the next test of the shared game starts from the same
 * place.
 */
using System;
using System.IO;
using _2D_World_Creator_Online;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using MyFirstLibrary;
using Xunit;
using static WorldCreator.Tests.Frontend.FrontendSteps;

namespace WorldCreator.Tests.Frontend
{
    /// <summary>
    /// Every test class in the "Game" collection shares the one GameFixture, and xUnit runs the
    /// tests of one collection one at a time.
    /// </summary>
    [Collection("Game")]
    public class ExtrasTests
    {
        private readonly GameFixture fixture;

        public ExtrasTests(GameFixture fixture) { this.fixture = fixture; }

        /// <summary>
        /// GameFixture.Press marks the button as held this frame and not last frame, so update sees
        /// a new press; new GameTime() carries no elapsed time.
        /// </summary>
        private static bool press(Buttons button)
        {
            GameFixture.Press(0, button);
            return Game1.titleScreen.extras.update(new GameTime(), Game1.controllingPlayers);
        }

        // frames without input until the catalogue reaches the state
        private static void idleUntil(string state)
        {
            // Without this, the last press would still be held on every idle frame and be acted on
            // again.
            Release();
            // Each frame advances 16 ms, and the 300-frame cap (about 4.8 s of game time) turns a
            // state that is never reached into the assertion below rather than an endless loop.
            for (int frame = 0; frame < 300 && Hidden(Game1.titleScreen.extras.catalog, "state").ToString() != state; frame++)
            {
                Game1.titleScreen.extras.update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16)), Game1.controllingPlayers);
            }
            Assert.Equal(state, Hidden(Game1.titleScreen.extras.catalog, "state").ToString());
        }

        [Fact]
        public void CreditsShowTheTitleScreenLinesAndBLeavesThemThenTheExtras()
        {
            fixture.Run(() =>
            {
                StandardExtraMenu extras = Game1.titleScreen.extras;
                // A on the first item opens the credits, and false shows the extras menu stays up.
                Assert.False(press(Buttons.A));
                Assert.Equal(StandardExtraMenu.State.credits, extras.getState);
                string[] lines = (string[])Hidden(extras.credits, "strings");
                Assert.Contains("RENNELOR", lines);
                Assert.Contains("http://www.bensound.com", lines);
                Assert.Contains("JORDAN MERRICK", lines);

                // The first B only closes the credits and returns to the extras list; the second B
                // leaves the extras.
                Assert.False(press(Buttons.B));
                Assert.Equal(StandardExtraMenu.State.browse, extras.getState);
                Assert.True(press(Buttons.B)); // back to the main menu
            });
        }

        [Fact]
        public void OtherGamesSlideToTheNextBoxArtAndZoomIntoItsBlurbs()
        {
            fixture.Run(() =>
            {
                GameCatalog catalog = Game1.titleScreen.extras.catalog;
                // One step down selects the game catalogue.
                press(Buttons.DPadDown);
                press(Buttons.A);
                Assert.Equal(StandardExtraMenu.State.catalog, Game1.titleScreen.extras.getState);
                idleUntil("browse");
                // Once its opening animation ends, the catalogue rests on box art 4.
                Assert.Equal(4, Hidden(catalog, "browserSelection"));

                press(Buttons.DPadRight);
                // The selection moves as soon as the button is pressed, while the slide to the new
                // box art runs over the following frames.
                Assert.Equal(5, Hidden(catalog, "browserSelection"));
                idleUntil("browse");
                press(Buttons.A);
                idleUntil("specificGame");
                press(Buttons.B);
                idleUntil("browse");

                Assert.False(press(Buttons.B));
                Assert.Equal(StandardExtraMenu.State.browse, Game1.titleScreen.extras.getState);
                // Puts the highlight back on the first item.
                press(Buttons.DPadUp);
            });
        }

        [Fact]
        public void TellFriendsWithoutASignedInProfileAsksForOne()
        {
            // The writer is created outside Run so the assertion after Run can still read it;
            // Console.Out is only swapped while the step runs.
            StringWriter output = new StringWriter();
            fixture.Run(() =>
            {
                TextWriter console = Console.Out;
                Console.SetOut(output);
                try
                {
                    press(Buttons.DPadDown);
                    press(Buttons.DPadDown);
                    // Two steps down reach the third item; A on it leaves both the menu and its
                    // state unchanged.
                    Assert.False(press(Buttons.A));
                    Assert.Equal(StandardExtraMenu.State.browse, Game1.titleScreen.extras.getState);
                }
                finally
                {
                    Console.SetOut(console);
                    press(Buttons.DPadUp);
                    press(Buttons.DPadUp);
                }
            });
            Assert.Contains("Profile Required", output.ToString()); // no pad, so no profile, in tests
        }
    }
}
