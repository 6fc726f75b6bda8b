/*
 * Helpers the front-end tests import with using static. Reflection reaches the title screen's
 * private fields and methods, as well as static fields when a Type is passed. The storage helpers
 * build a temporary save folder, optionally with an options.sav, and point the game at it through
 * the WORLDCREATOR_STORAGE variable. RestoreOptions puts back the starting volumes, screen scale
 * and device, so tests of the shared game do not leak into one another.
 */
using System;
using System.IO;
using System.Reflection;
using _2D_World_Creator_Online;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using MyFirstLibrary;
using Xunit;

namespace WorldCreator.Tests.Frontend
{
    /// <summary>
    /// Steps the front-end tests share: the controlling player's presses, the title screen's own
    /// parts, the storage folder and waiting for the game's frames.
    /// </summary>
    static class FrontendSteps
    {
        /// <summary>
        /// Covers instance and static members alike, so one lookup serves both uses of Hidden.
        /// </summary>
        const BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static StandardTitle Title
        {
            get { return (StandardTitle)typeof(TitleScreen).GetField("title", hidden).GetValue(Game1.titleScreen); }
        }

        public static object Hidden(object owner, string field)
        {
            // A Type as owner reads a static field with a null target; any other owner has its
            // instance field read from its runtime type.
            return (owner as Type ?? owner.GetType()).GetField(field, hidden).GetValue(owner is Type ? null : owner);
        }

        public static void CallTitleScreen(string method)
        {
            typeof(TitleScreen).GetMethod(method, hidden).Invoke(Game1.titleScreen, null);
        }

        public static void Release()
        {
            // Both the previous and the current state are emptied, so nothing counts as held or
            // newly pressed.
            Game1.controllingPlayers.old[0] = Game1.controllingPlayers.current[0] = new GamePadState();
        }

        public static string NewStorageFolder(params byte[] options)
        {
            string root = Path.Combine(Path.GetTempPath(), "wco-front-" + Guid.NewGuid());
            // The subfolder must match the path OptionsFile builds; when no bytes are passed there
            // is no options.sav, and loading falls back to the defaults.
            Directory.CreateDirectory(Path.Combine(root, "2D WORLD CREATOR ONLINE SAVE"));
            if (options.Length > 0)
                File.WriteAllBytes(OptionsFile(root), options);
            return root;
        }

        public static string OptionsFile(string root)
        {
            return Path.Combine(root, "2D WORLD CREATOR ONLINE SAVE", "options.sav");
        }

        // as the title screen does: ask for the device, then take it
        public static void SelectStorage(string root)
        {
            Environment.SetEnvironmentVariable("WORLDCREATOR_STORAGE", root);
            Game1.storage.getStorageForAll();
            // Only the second call is checked.
            Assert.True(Game1.storage.getStorageForAll());
        }

        public static byte[] Options()
        {
            // Order is music, SFX, screen scale, the same order as the bytes of options.sav that
            // OptionsTests compares against.
            return new[] { Game1.titleScreen.options.setMusicVol, Game1.titleScreen.options.setFxVol, ScreenSize.getScreenScale };
        }

        // the options and storage device the game starts with
        public static void RestoreOptions()
        {
            Game1.titleScreen.options.setMusicVol = (byte)Game1.musicVolume;
            Game1.titleScreen.options.setFxVol = (byte)Game1.fxVolume;
            ScreenSize.setScreenScale(100);
            Game1.titleScreen.options.setUpStrings();
            // Clearing the device forces the next test to select storage again.
            Game1.storage.deviceForAll = null;
        }
    }
}
