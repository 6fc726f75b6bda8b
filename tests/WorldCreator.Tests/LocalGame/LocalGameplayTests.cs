/*
 * Plays whole local sessions through the running game. Start sets the title's choices and waits
 * for local play, choose drives a player's pause menu one PressInGame at a time, and the asserts
 * read player state, positions, camera viewports and saved files. fixture.Run runs steps on the
 * game's thread, while WaitFor lets the game's own frames run until a condition holds. Every test
 * calls Leave in finally, putting the shared game back at the title so the next test in the Game
 * collection starts from the same place.
 */
using System.IO;
using _2D_World_Creator_Online;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static WorldCreator.Tests.LocalGame.LocalGame;

namespace WorldCreator.Tests.LocalGame
{
    // No pad is attached: between steps the running game sees every player's pad disconnected.
    [Collection("Game")]
    public class LocalGameplayTests
    {
        private readonly GameFixture fixture;

        public LocalGameplayTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Gives the spawn's x in pixels, at 800 px per screen column and 40 px per cell; for
        /// example, column 50 and cell 10 give 40400.
        /// </summary>
        static float spawnX()
        {
            return 800 * Game1.gameWorld.spawnJ + 40 * Game1.gameWorld.spawnL;
        }

        // Without a pad a player is paused: he plays again, opens the pause menu and picks
        // RESUME, SAVE, HELP, RESPAWN or CLOSE/LEAVE SESSION (0 to 4).
        static void choose(int slot, int option)
        {
            // Setting state 1 first puts a paused player back in play so that START opens the
            // menu; each DPadDown then moves down one option, and A picks it.
            Game1.localPlayers[slot].state = 1;
            PressInGame(slot, Buttons.Start);
            for (int i = 0; i < option; i++)
            {
                PressInGame(slot, Buttons.DPadDown);
            }
            PressInGame(slot, Buttons.A);
        }

        static Rectangle[] screens()
        {
            Rectangle[] views = new Rectangle[4];
            for (int c = 0; c < views.Length; c++)
            {
                // Inactive players show as Rectangle.Empty, so the arrays can be compared slot by
                // slot.
                views[c] = Game1.localPlayers[c].active ? Game1.cameraArray[c].viewport.Bounds : Rectangle.Empty;
            }
            return views;
        }

        [Fact]
        public void NewWorldOpensOnTheHelpPagesThenThePlayerStandsAtTheSpawn()
        {
            try
            {
                // The spawn is zeroed first, so a spawnJ of 50 can only come from the new world.
                fixture.Run(() => Game1.gameWorld.updateSpawnPoint(0, 0, 0, 0));
                Start(fixture, true, 1);
                fixture.Run(() =>
                {
                    LocalPlayer player = Game1.localPlayers[0];
                    Assert.Equal(50, Game1.gameWorld.spawnJ); // a new world spawns at its centre column
                    Assert.InRange(player.position.X, spawnX() - 40, spawnX() + 40); // collisions may nudge him
                    // A new world shows three help pages in state 3, each left with A, before play
                    // begins in state 1.
                    for (int page = 0; page < 3; page++)
                    {
                        Assert.Equal(3, player.state);
                        PressInGame(0, Buttons.A);
                    }
                    Assert.Equal(1, player.state);
                });
                // WaitFor lets the game's own frames run until he lands.
                fixture.WaitFor(() => Game1.localPlayers[0].isOnFloor);
            }
            finally
            {
                Leave(fixture);
            }
        }

        [Fact]
        public void PauseMenuResumesShowsTheHelpPagesAndOpensByItselfWithoutAPad()
        {
            try
            {
                Start(fixture, true, 1);
                fixture.Run(() =>
                {
                    LocalPlayer player = Game1.localPlayers[0];
                    choose(0, 0);
                    Assert.Equal(1, player.state);

                    choose(0, 2);
                    for (int page = 0; page < 3; page++)
                    {
                        PressInGame(0, Buttons.B);
                        Assert.Equal(3, player.state);
                    }
                    PressInGame(0, Buttons.B); // back on the menu, B resumes
                    Assert.Equal(1, player.state);
                });
                // Back in the running game the player has no pad, so he is paused again into state
                // 3.
                fixture.WaitFor(() => Game1.localPlayers[0].state == 3);
            }
            finally
            {
                Leave(fixture);
            }
        }

        [Fact]
        public void RespawnFromThePauseMenuBringsThePlayerBackToTheSpawnTransporter()
        {
            try
            {
                Start(fixture, true, 1);
                fixture.Run(() =>
                {
                    LocalPlayer player = Game1.localPlayers[0];
                    // Moving him 400 px and lowering his health let the asserts below show that
                    // the respawn resets both his position and his health.
                    player.position.X += 400;
                    player.health = 1;
                    choose(0, 3);
                    Assert.Equal(0, player.state);
                    player.updateLocalGame(Game1.screenRects, Frame, Game1.gameWorld); // puts his tools away
                    player.updateLocalGame(Game1.screenRects, Frame, Game1.gameWorld); // then respawns

                    Assert.Equal(5, player.state); // materialising at the transporter
                    Assert.Equal(spawnX(), player.position.X);
                    Assert.Equal(50, player.health);
                });
            }
            finally
            {
                Leave(fixture);
            }
        }

        [Fact]
        public void SaveFromThePauseMenuWritesTheWorldToItsSlotFile()
        {
            try
            {
                string folder = null;
                fixture.Run(() => folder = SelectStorage());
                Start(fixture, true, 2);
                fixture.Run(() =>
                {
                    // Slot 2 is written to the file "World 3".
                    Game1.titleScreen.worldSlotSelection = 2;
                    Game1.gameWorld.changeBlockReference(0, 3, 4, 5, 2, 513);
                    choose(1, 1); // any local player may save
                });
                // The save runs while accessingStorage is set; waiting for it to clear lets the
                // write finish before the file is read.
                fixture.WaitFor(() => !Game1.accessingStorage);
                fixture.Run(() =>
                {
                    MemoryStream world = new MemoryStream();
                    Game1.gameWorld.saveWorld(new BinaryWriter(world));
                    // The file must hold exactly the bytes that saveWorld writes for the world in
                    // memory.
                    Assert.Equal(world.ToArray(), File.ReadAllBytes(Path.Combine(folder, "World 3")));
                });
            }
            finally
            {
                Leave(fixture);
            }
        }

        [Fact]
        public void SavedSlotLoadsTheWorldWithItsBlocksIntoTheCustomizeOverlay()
        {
            try
            {
                fixture.Run(() =>
                {
                    SelectStorage();
                    Game1.titleScreen.worldSlotSelection = 1;
                    // The marked world is saved to slot 1, then another world is generated over
                    // it, so block 513 can only come back from the file.
                    Game1.gameWorld.createNewWorldPerlin(7, 100);
                    Game1.gameWorld.changeBlockReference(0, 3, 4, 5, 2, 513);
                    Game1.storage.DoSaveWorld();
                    Game1.gameWorld.createNewWorldPerlin(8, 100);
                });
                Start(fixture, false, 1);
                fixture.Run(() =>
                {
                    Assert.Equal(513, Game1.gameWorld.getBlockReference(0, 3, 4, 5, 2));
                    // State 7 is the customize overlay that a loaded world opens on.
                    Assert.Equal(7, Game1.localPlayers[0].state);
                });
            }
            finally
            {
                Leave(fixture);
            }
        }

        [Fact]
        public void LeaveSessionDropsAPlayerAndTheScreenSplitsForThoseLeft()
        {
            try
            {
                Start(fixture, true, 4);
                fixture.Run(() =>
                {
                    // Four players split 1280 by 720 into quarters of 638 by 358 with a 4 px gap,
                    // so the right column starts at 642 and the bottom row at 362.
                    Assert.Equal(new[] { new Rectangle(0, 0, 638, 358), new Rectangle(642, 0, 638, 358), new Rectangle(0, 362, 638, 358), new Rectangle(642, 362, 638, 358) }, screens());
                    choose(3, 4);
                    // With three players left, player 1 takes the whole top width and the other
                    // two share the bottom row.
                    Assert.Equal(new[] { new Rectangle(0, 0, 1280, 358), new Rectangle(0, 362, 638, 358), new Rectangle(642, 362, 638, 358), Rectangle.Empty }, screens());
                    choose(2, 4);
                    Assert.Equal(new[] { new Rectangle(0, 0, 1280, 358), new Rectangle(0, 362, 1280, 358), Rectangle.Empty, Rectangle.Empty }, screens());
                    choose(1, 4);
                    Assert.Equal(new[] { new Rectangle(0, 0, 1280, 720), Rectangle.Empty, Rectangle.Empty, Rectangle.Empty }, screens());
                    // Players 2 to 4 leaving keeps the session running; only player 1's option 4
                    // closes it, as CloseSessionTakesEveryoneBackToTheTitle shows.
                    Assert.Equal(Game1.GameState.playingMainGameLocal, Game1.gameState);
                });
            }
            finally
            {
                Leave(fixture);
            }
        }

        [Fact]
        public void DroppedInPlayerCustomizesClothesThenAppearsAtTheSpawnTransporter()
        {
            try
            {
                Start(fixture, true, 1);
                fixture.Run(() =>
                {
                    // START on slot 1's pad lets initialiseNewPlayer drop him into slot 1;
                    // enterGame and resetPlayerCameras then give him the bottom half of the
                    // screen.
                    GameFixture.Press(1, Buttons.Start);
                    Assert.True(Game1.controllingPlayers.initialiseNewPlayer(1, 4, false, true));
                    LocalPlayer player = Game1.localPlayers[1];
                    player.enterGame();
                    Game1.resetPlayerCameras();
                    Assert.Equal(7, player.state);
                    Assert.Equal(new Rectangle(0, 362, 1280, 358), Game1.cameraArray[1].viewport.Bounds);

                    player.inventory.armourItems[0].getReference = 5004;
                    PressInGame(1, Buttons.DPadRight); // the overlay ignores the pad for its first 64 ms
                    PressInGame(1, Buttons.DPadRight);
                    // One step right turns armour 5004 into 5005, because the first press fell in
                    // the overlay's first frame of 100 ms.
                    Assert.Equal(5005, player.inventory.armourItems[0].getReference);

                    PressInGame(1, Buttons.Start);
                    // START leaves the overlay: he is materialising in state 5 at the spawn's x.
                    Assert.Equal(5, player.state);
                    Assert.Equal(spawnX(), player.position.X);
                });
            }
            finally
            {
                Leave(fixture);
            }
        }

        [Fact]
        public void CloseSessionTakesEveryoneBackToTheTitle()
        {
            try
            {
                Start(fixture, true, 2);
                fixture.Run(() =>
                {
                    // Player 1's option 4 ends the session for everyone: the game and its title
                    // screen both return to the title, and player 2 is no longer active.
                    choose(0, 4);
                    Assert.Equal(Game1.GameState.title, Game1.gameState);
                    Assert.Equal(TitleScreen.State.title, Game1.titleScreen.state);
                    Assert.False(Game1.localPlayers[1].active);
                });
            }
            finally
            {
                Leave(fixture);
            }
        }
    }
}
