/*
 * Tests the options menu and the options.sav file kept on the chosen storage device. Options()
 * gives a snapshot in the order music, SFX, screen scale, and the defaults are 50, 50, 100. Each
 * test makes its own temporary folder, some already holding three option bytes. The device is
 * chosen either directly with SelectStorage or by putting the title screen into storageSelect and
 * letting frames run until it is back on the title with no storage access. Every test restores the
 * options and device in finally, because the game is shared.
 */
using System;
using System.IO;
using _2D_World_Creator_Online;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using MyFirstLibrary;
using Xunit;
using static WorldCreator.Tests.Frontend.FrontendSteps;

namespace WorldCreator.Tests.Frontend
{
    [Collection("Game")]
    public class OptionsTests
    {
        private readonly GameFixture fixture;

        public OptionsTests(GameFixture fixture) { this.fixture = fixture; }

        private static void press(Buttons button, int times)
        {
            for (int i = 0; i < times; i++)
            {
                GameFixture.Press(0, button);
                // Each single press must keep the options menu open.
                Assert.False(Game1.titleScreen.options.update(new GameTime(), Game1.controllingPlayers));
            }
        }

        // what the title screen does once a device is to be chosen: select it, then load its options
        private void selectStorageFromTheTitleScreen()
        {
            // The state is set in one step; the selector and loader then run over later frames.
            fixture.Run(() => Game1.titleScreen.state = TitleScreen.State.storageSelect);
            // Waits for both conditions, because the title state can come back before the options
            // load has finished; the limit is 10 seconds.
            fixture.WaitFor(() => Game1.titleScreen.state == TitleScreen.State.title && !Game1.accessingStorage, 10);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ChosenStorageDeviceLoadsItsSavedOptionsOrKeepsTheDefaults(bool saved)
        {
            // The bytes are music 30, SFX 70 and screen 90, in Options order.
            string root = saved ? NewStorageFolder(30, 70, 90) : NewStorageFolder();
            try
            {
                // Set on the game's thread before selection, so the selector takes this folder.
                fixture.Run(() => Environment.SetEnvironmentVariable("WORLDCREATOR_STORAGE", root));
                selectStorageFromTheTitleScreen();
                fixture.Run(() =>
                {
                    Assert.NotNull(Game1.storage.deviceForAll);
                    // With no file present, the defaults 50, 50, 100 stay.
                    Assert.Equal(saved ? new byte[] { 30, 70, 90 } : new byte[] { 50, 50, 100 }, Options());
                });
            }
            finally { fixture.Run(RestoreOptions); }
        }

        [Fact]
        public void OptionsChangeWithinTheirRangesAndComeBackFromOptionsSav()
        {
            string root = NewStorageFolder();
            try
            {
                fixture.Run(() =>
                {
                    SelectStorage(root);
                    // The menu rows run SFX, music, screen, while Options() lists music first.
                    press(Buttons.DPadRight, 6); // SFX 50% -> 100%
                    press(Buttons.DPadDown, 1);
                    press(Buttons.DPadLeft, 6); // music 50% -> 0%
                    press(Buttons.DPadDown, 1);
                    press(Buttons.DPadLeft, 25); // screen 100% -> 80%
                    // Read as music 0, SFX 100, screen 80.
                    Assert.Equal(new byte[] { 0, 100, 80 }, Options());
                    // Volumes are applied at once as fractions: 100% gives 1f and 0% gives 0f.
                    Assert.Equal(1f, SoundEffect.MasterVolume);
                    Assert.Equal(0f, MediaPlayer.Volume);
                    // The screen scale is also applied at once, giving a width of 1024 at 80%.
                    Assert.Equal(1024, ScreenSize.screenBounds.Width);

                    Game1.storage.DoSaveGameOptions();
                    // Saving writes exactly the three bytes, in Options order.
                    Assert.Equal(new byte[] { 0, 100, 80 }, File.ReadAllBytes(OptionsFile(root)));
                    // Resetting to the defaults and dropping the device means the values checked
                    // next can only come from the file.
                    RestoreOptions();
                    SelectStorage(root);
                    Game1.storage.DoLoadGameOptions();
                    Assert.Equal(new byte[] { 0, 100, 80 }, Options());
                    // The load must clear the storage-busy flag.
                    Assert.False(Game1.accessingStorage);

                    GameFixture.Press(0, Buttons.B); // leaving the options
                    // B leaves the menu (true) and resets the highlight to the first row.
                    Assert.True(Game1.titleScreen.options.update(new GameTime(), Game1.controllingPlayers));
                    Assert.Equal(0, Game1.titleScreen.options.getSelection);
                });
            }
            finally { fixture.Run(RestoreOptions); }
        }

        [Fact]
        public void ChangeStorageLoadsTheOptionsOfTheNewDevice()
        {
            string first = NewStorageFolder(), second = NewStorageFolder(20, 80, 85);
            try
            {
                fixture.Run(() =>
                {
                    SelectStorage(first);
                    // Three steps down reach the fourth row, selection 3.
                    press(Buttons.DPadDown, 3);
                    press(Buttons.A, 1); // A on CHANGE STORAGE stays in the options...
                    Assert.Equal(3, Game1.titleScreen.options.getSelection); // ...and the title screen goes to the selector
                    // Redirected before the title screen's selector runs, so the new device is the
                    // second folder.
                    Environment.SetEnvironmentVariable("WORLDCREATOR_STORAGE", second);
                });
                selectStorageFromTheTitleScreen();
                fixture.Run(() =>
                {
                    Assert.Equal(new byte[] { 20, 80, 85 }, Options());
                    // The first device was never written to, even though it was chosen before the
                    // change.
                    Assert.False(File.Exists(OptionsFile(first)));
                });
            }
            finally
            {
                fixture.Run(() =>
                {
                    // Leaves the options menu whatever row the test reached, then restores the
                    // defaults.
                    GameFixture.Press(0, Buttons.B);
                    Game1.titleScreen.options.update(new GameTime(), Game1.controllingPlayers);
                    RestoreOptions();
                });
            }
        }

        [Fact]
        public void WithoutAStorageDeviceOptionsAndWorldNamesStayAsTheyWere()
        {
            fixture.Run(() =>
            {
                // With no device, each storage call must still clear accessingStorage, or the
                // title screen would wait on it.
                Game1.storage.deviceForAll = null;
                string[] names = { "World 1", "EMPTY", "World 3", "EMPTY" };
                Game1.accessingStorage = true;
                // The names are passed by ref yet come back unchanged.
                Game1.storage.getWorldNames(ref names);
                Assert.Equal(new[] { "World 1", "EMPTY", "World 3", "EMPTY" }, names);
                Assert.False(Game1.accessingStorage);

                Game1.accessingStorage = true;
                Game1.storage.DoLoadGameOptions();
                Assert.Equal(new byte[] { 50, 50, 100 }, Options());
                Assert.False(Game1.accessingStorage);

                Game1.accessingStorage = true;
                Game1.storage.DoSaveGameOptions();
                Assert.False(Game1.accessingStorage);
            });
        }
    }
}
