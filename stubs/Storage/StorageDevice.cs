// Replacement for the Xbox storage devices: a storage device is the folder named by the setting
// WORLDCREATOR_STORAGE (default: 2DWorldCreatorOnline under the user's local application data).
// A PC has no device selector, so the selector finishes at once with that one device; each
// container is a subfolder named by the container and its files are real files.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        private readonly string root;

        private StorageDevice(string root) { this.root = root; }

        public bool IsConnected { get { return true; } }

        public static IAsyncResult BeginShowSelector(AsyncCallback callback, object state)
        {
            string root = Environment.GetEnvironmentVariable("WORLDCREATOR_STORAGE");
            if (string.IsNullOrEmpty(root))
                root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "2DWorldCreatorOnline");
            return new CompletedAsyncResult(new StorageDevice(root), callback, state);
        }

        public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return BeginShowSelector(callback, state);
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return (StorageDevice)((CompletedAsyncResult)result).Value;
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            string folder = Path.Combine(root, displayName);
            Directory.CreateDirectory(folder);
            return new CompletedAsyncResult(new StorageContainer(folder), callback, state);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return (StorageContainer)((CompletedAsyncResult)result).Value;
        }
    }

    public sealed class StorageContainer : IDisposable
    {
        private readonly string folder;

        internal StorageContainer(string folder) { this.folder = folder; }

        public bool IsDisposed { get; private set; }

        public bool FileExists(string file) { return File.Exists(Path.Combine(folder, file)); }

        public Stream OpenFile(string file, FileMode fileMode) { return File.Open(Path.Combine(folder, file), fileMode); }

        public Stream CreateFile(string file) { return File.Create(Path.Combine(folder, file)); }

        public void DeleteFile(string file) { File.Delete(Path.Combine(folder, file)); }

        public void Dispose() { IsDisposed = true; }
    }
}
