// Stand-in for XNA 4.0's Microsoft.Xna.Framework.Storage, which MonoGame does not have.
// A container is a real folder under the user's data folder (LocalApplicationData, that is
// $XDG_DATA_HOME or ~/.local/share), so saves are real files that a later run reads back.
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.Storage
{
    /// <summary>
    /// The user's storage; there is one, always connected.
    /// </summary>
    public class StorageDevice
    {
        public bool IsConnected
        {
            get { return true; }
        }

        /// <summary>
        /// There is nothing to choose: the selector completes at once.
        /// </summary>
        public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return Complete(new StorageDevice(), callback, state);
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }

        /// <summary>
        /// Opens the folder named after the container, making it when missing.
        /// </summary>
        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), displayName);
            Directory.CreateDirectory(folder);
            return Complete(new StorageContainer(folder), callback, state);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return ((Task<StorageContainer>)result).Result;
        }

        /// <summary>
        /// A finished result whose wait handle is signalled.
        /// </summary>
        private static IAsyncResult Complete<T>(T value, AsyncCallback callback, object state)
        {
            TaskCompletionSource<T> source = new TaskCompletionSource<T>(state);
            source.SetResult(value);
            if (callback != null)
            {
                callback(source.Task);
            }
            return source.Task;
        }
    }

    /// <summary>
    /// A folder of save files.
    /// </summary>
    public class StorageContainer : IDisposable
    {
        private readonly string folder;

        internal StorageContainer(string folder)
        {
            this.folder = folder;
        }

        public bool FileExists(string file)
        {
            return File.Exists(Path.Combine(folder, file));
        }

        public Stream OpenFile(string file, FileMode fileMode)
        {
            return File.Open(Path.Combine(folder, file), fileMode);
        }

        public Stream CreateFile(string file)
        {
            return File.Create(Path.Combine(folder, file));
        }

        public void DeleteFile(string file)
        {
            File.Delete(Path.Combine(folder, file));
        }

        public void Dispose()
        {
        }
    }
}
