using System;
using System.IO;
using System.Reflection;
using _2D_World_Creator_Online;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace WorldCreator.Tests.LocalGame
{
    /// <summary>
    /// Steps of a local game for the tests: pad presses on the controlling players' arrays, a
    /// storage folder of the test's own, starting a game from the title and going back to it.
    /// </summary>
    static class LocalGame
    {
        /// <summary>
        /// Each frame is 100 ms, so a single frame outlasts waits shorter than that, such as the
        /// customize overlay's 64 ms.
        /// </summary>
        public static readonly GameTime Frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(100));

        /// <summary>Presses a button for a local player, who reads it in his own update.</summary>
        public static void PressInGame(int slot, Buttons button)
        {
            // Only this player is updated, so the others see none of his presses.
            GameFixture.Press(slot, button);
            Game1.localPlayers[slot].updateLocalGame(Game1.screenRects, Frame, Game1.gameWorld);
        }

        public static object Call(object target, string method)
        {
            // Only non-public instance methods of the runtime type are found; a wrong name gives
            // null, and Invoke then throws NullReferenceException.
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, null);
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>Selects a new, empty storage folder as the game does; returns its save container folder.</summary>
        public static string SelectStorage()
        {
            // Each call gets a fresh folder, so no test reads another test's saves.
            string root = Path.Combine(Path.GetTempPath(), "wco-local-" + Guid.NewGuid());
            Environment.SetEnvironmentVariable("WORLDCREATOR_STORAGE", root);
            // getStorageForAll is polled until it reports the storage ready.
            while (!Game1.storage.getStorageForAll())
            {
            }
            return Path.Combine(root, "2D WORLD CREATOR ONLINE SAVE");
        }

        /// <summary>Player 1's lobby START with the given players active: waits until they are in the world.</summary>
        public static void Start(GameFixture fixture, bool newWorld, int players)
        {
            fixture.Run(() =>
            {
                Game1.titleScreen.newWorld = newWorld;
                for (int c = 0; c < Game1.localPlayers.Length; c++)
                {
                    Game1.localPlayers[c].active = c < players;
                }
                // Setting createGame on the game thread starts the game as the lobby START would.
                Game1.gameState = Game1.GameState.createGame;
            });
            // The wait runs outside Run, so the game thread can play the frames that load the
            // world.
            fixture.WaitFor(() => Game1.gameState == Game1.GameState.playingMainGameLocal);
        }

        /// <summary>Puts the game back at the title as the test found it.</summary>
        public static void Leave(GameFixture fixture)
        {
            // Tearing down mid-creation or mid-save would leave the next test a half-made game.
            fixture.WaitFor(() => Game1.gameState != Game1.GameState.createGame && Game1.gameState != Game1.GameState.createGameLoadScreen && !Game1.accessingStorage);
            fixture.Run(() =>
            {
                if (Game1.gameState != Game1.GameState.title)
                {
                    Game1.backToTitle();
                }
                for (int c = 0; c < Game1.localPlayers.Length; c++)
                {
                    Game1.localPlayers[c].active = c == 0;
                    Game1.controllingPlayers.clearPlayer(c);
                }
                Game1.titleScreen.newWorld = false;
                Game1.titleScreen.worldSlotSelection = 0;
                // Cleared so the next test has to choose its storage again.
                Game1.storage.deviceForAll = null;
            });
        }
    }
}
