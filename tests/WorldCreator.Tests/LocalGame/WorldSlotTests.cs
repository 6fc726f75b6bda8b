/*
 * Exercises the title screen's world-slot menu: choosing a slot, deleting a saved world, and
 * loading a slot that has no file. Each test puts the title screen in worldSelection with a chosen
 * name in one slot, presses a pad button, and calls the private handler through Call. It then
 * checks the resulting state, the newWorld flag, a file on disk, or the game world. The trial
 * upsell is observed through Game1's non-public static waitingResult field. Slot names, trial mode
 * and state are restored at the end or in finally, so the shared game is unchanged for the other
 * tests.
 */
using System.IO;
using System.Reflection;
using _2D_World_Creator_Online;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static WorldCreator.Tests.LocalGame.LocalGame;

namespace WorldCreator.Tests.LocalGame
{
    // TitleScreen.update reads the pads itself, so each step presses, then calls its world-slot handler.
    [Collection("Game")]
    public class WorldSlotTests
    {
        private readonly GameFixture fixture;

        public WorldSlotTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Reads Game1's private static waitingResult by reflection; the tests take true as the
        /// sign that the trial's offer of the full game is on screen.
        /// </summary>
        static bool upsellShown()
        {
            return (bool)typeof(Game1).GetField("waitingResult", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        /// <summary>
        /// Sets the three values the world-selection handler starts from: the slot's name, the
        /// selected slot and the worldSelection state.
        /// </summary>
        static void inWorldSelection(int slot, string name)
        {
            Game1.titleScreen.worldNames[slot] = name;
            Game1.titleScreen.worldSlotSelection = slot;
            Game1.titleScreen.state = TitleScreen.State.worldSelection;
        }

        /// <summary>
        /// Beyond the listed states, newWorld must be true exactly when the slot is "EMPTY", and
        /// the upsell must be showing exactly when the state stays at worldSelection.
        /// </summary>
        [Theory]
        [InlineData("EMPTY", true, TitleScreen.State.gameLobbyLocal)] // a new world, in the trial too
        [InlineData("World 1", true, TitleScreen.State.worldSelection)] // the trial offers the full game instead
        [InlineData("World 1", false, TitleScreen.State.gameLobbyLocal)] // the full game loads a saved world
        public void AOnASlotOpensTheLobbyForANewOrSavedWorldUnlessTheTrialBlocksLoading(string name, bool trial, TitleScreen.State opens)
        {
            // Set outside the run and put back in finally, so a failing case still leaves trial
            // mode as the other tests expect.
            Guide.SimulateTrialMode = trial;
            try
            {
                fixture.Run(() =>
                {
                    inWorldSelection(0, name);
                    // Cleared first so the assert on newWorld shows what the handler set rather
                    // than a leftover value.
                    Game1.titleScreen.newWorld = false;
                    GameFixture.Press(0, Buttons.A);
                    Call(Game1.titleScreen, "updateWorldSelection");

                    Assert.Equal(opens, Game1.titleScreen.state);
                    Assert.Equal(name == "EMPTY", Game1.titleScreen.newWorld);
                    Assert.Equal(opens == TitleScreen.State.worldSelection, upsellShown());
                    Game1.titleScreen.state = TitleScreen.State.title;
                });
                // Waits, outside Run, until waitingResult clears, so the next test does not start
                // while the upsell is still pending.
                fixture.WaitFor(() => !upsellShown());
            }
            finally
            {
                Guide.SimulateTrialMode = true;
                // The "EMPTY" case overwrote slot 0's name, so it is written back here.
                fixture.Run(() => Game1.titleScreen.worldNames[0] = "World 1");
                Leave(fixture);
            }
        }

        /// <summary>
        /// A confirms: the file is gone and the state moves to gettingWorldNames; B declines: the
        /// file stays and the menu returns to worldSelection.
        /// </summary>
        [Theory]
        [InlineData(Buttons.A, false, TitleScreen.State.gettingWorldNames)]
        [InlineData(Buttons.B, true, TitleScreen.State.worldSelection)]
        public void XOnASavedWorldAsksThenADeletesItsFileAndBKeepsIt(Buttons answer, bool kept, TitleScreen.State back)
        {
            try
            {
                fixture.Run(() =>
                {
                    string file = Path.Combine(SelectStorage(), "World 2");
                    // The folder is created first because File.WriteAllBytes does not create
                    // missing directories.
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    // A 28-byte file of zeros is enough here, since the test only checks whether
                    // the file still exists afterwards.
                    File.WriteAllBytes(file, new byte[28]);
                    inWorldSelection(1, "World 2");
                    GameFixture.Press(0, Buttons.X);
                    Call(Game1.titleScreen, "updateWorldSelection");
                    Assert.Equal(TitleScreen.State.deleteWorldConfirmation, Game1.titleScreen.state);

                    GameFixture.Press(0, answer);
                    Call(Game1.titleScreen, "updateDeleteWorld");
                    Assert.Equal(back, Game1.titleScreen.state);
                    Assert.Equal(kept, File.Exists(file));
                    Game1.titleScreen.state = TitleScreen.State.title;
                });
            }
            finally
            {
                // Slot 1's name is written back for later tests, whichever answer ran.
                fixture.Run(() => Game1.titleScreen.worldNames[1] = "World 2");
                Leave(fixture);
            }
        }

        [Fact]
        public void LoadingASlotWithoutItsFileLeavesTheWorldInMemory()
        {
            try
            {
                fixture.Run(() =>
                {
                    SelectStorage();
                    Game1.titleScreen.worldSlotSelection = 3;
                    // A world is built and one block is set to 513 as a marker; if the load
                    // replaced the world, the marker would not survive.
                    Game1.gameWorld.createNewWorldPerlin(7, 100);
                    Game1.gameWorld.changeBlockReference(0, 3, 4, 5, 2, 513);
                    // Set to true so the final assert shows that DoLoadWorld clears it even when
                    // slot 3 has no file.
                    Game1.accessingStorage = true;
                    Game1.storage.DoLoadWorld();

                    Assert.Equal(513, Game1.gameWorld.getBlockReference(0, 3, 4, 5, 2));
                    Assert.False(Game1.accessingStorage);
                });
            }
            finally
            {
                Leave(fixture);
            }
        }
    }
}
