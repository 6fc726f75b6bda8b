/*
 * Checks Storage's device selection and world-name listing, and the StorageContainer file round
 * trip, each test in a new temp folder passed through WORLDCREATOR_STORAGE. selectDevice expects
 * getStorageForAll to return false on its first call and true on its second, so a test only gets a
 * Storage once the device is ready. open uses the Begin/End pair, waiting on the handle before
 * ending. Files written through one container are checked through later containers.
 */
using System;
using System.IO;
using _2D_World_Creator_Online;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace WorldCreator.Tests.Platform
{
    [Collection("Game")]
    public class StorageTests
    {
        /// <summary>
        /// Used both to open the container and, as the last test shows, as the folder name under
        /// the storage root.
        /// </summary>
        const string containerName = "2D WORLD CREATOR ONLINE SAVE";

        static Storage selectDevice(string root)
        {
            Environment.SetEnvironmentVariable("WORLDCREATOR_STORAGE", root);
            Storage storage = new Storage();
            Assert.False(storage.getStorageForAll());
            Assert.True(storage.getStorageForAll());
            return storage;
        }

        static StorageContainer open(StorageDevice device)
        {
            IAsyncResult result = device.BeginOpenContainer(containerName, null, null);
            // Blocks until the open completes; the wait handle is closed only after
            // EndOpenContainer has returned the container.
            result.AsyncWaitHandle.WaitOne();
            StorageContainer container = device.EndOpenContainer(result);
            result.AsyncWaitHandle.Close();
            return container;
        }

        [Fact]
        public void WorldNamesListTheSlotsSavedInTheStorageFolder()
        {
            // A new folder for each run, named with a Guid, so files from earlier runs cannot show
            // up in the listing.
            string root = Path.Combine(Path.GetTempPath(), "wco-storage-" + Guid.NewGuid());
            Storage storage = selectDevice(root);
            StorageContainer container = open(storage.deviceForAll);
            // Writes only the second slot's file, so the expected names read "EMPTY", "World 2",
            // "EMPTY", "EMPTY".
            using (BinaryWriter writer = new BinaryWriter(container.CreateFile(Storage.accessWorlds[1])))
                writer.Write(42);
            container.Dispose();

            string[] names = new string[4];
            storage.getWorldNames(ref names);

            Assert.Equal(new[] { "EMPTY", "World 2", "EMPTY", "EMPTY" }, names);
            Assert.True(File.Exists(Path.Combine(root, containerName, "World 2")));
            // Listing the names also leaves accessingStorage false.
            Assert.False(Game1.accessingStorage);
        }

        [Fact]
        public void FileWrittenThroughOneContainerIsReadAndDeletedThroughAnother()
        {
            Storage storage = selectDevice(Path.Combine(Path.GetTempPath(), "wco-storage-" + Guid.NewGuid()));
            StorageContainer first = open(storage.deviceForAll);
            using (BinaryWriter writer = new BinaryWriter(first.CreateFile("options.sav")))
                writer.Write((byte)70);
            // The first container is disposed before the second one is opened, so the read goes
            // through a separate container.
            first.Dispose();

            StorageContainer second = open(storage.deviceForAll);
            Assert.True(second.FileExists("options.sav"));
            using (BinaryReader reader = new BinaryReader(second.OpenFile("options.sav", FileMode.Open)))
                Assert.Equal(70, reader.ReadByte());
            second.DeleteFile("options.sav");
            // A third container confirms that the deletion holds beyond the container that made
            // it.
            Assert.False(open(storage.deviceForAll).FileExists("options.sav"));
        }
    }
}
