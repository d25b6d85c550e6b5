// Stand-in for Microsoft.Xna.Framework.Storage of XNA 3.1, which MonoGame lacks.
// The one device is the user's local data folder ($XDG_DATA_HOME, else ~/.local/share).
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    /// <summary>
    /// A device for storing persistent data: the user's local data folder.
    /// </summary>
    public class StorageDevice
    {
        /// <summary>
        /// Opens a container: a folder of that name under the device's folder, made if missing.
        /// </summary>
        /// <param name="containerName">The container's name.</param>
        /// <returns>The container.</returns>
        public StorageContainer OpenContainer(string containerName)
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);

            return new StorageContainer(Directory.CreateDirectory(System.IO.Path.Combine(folder, containerName)).FullName);
        }
    }

    /// <summary>
    /// A folder of a storage device.
    /// </summary>
    public class StorageContainer : IDisposable
    {
        /// <summary>
        /// The container's folder.
        /// </summary>
        private string path;

        /// <summary>
        /// Gets the container's folder.
        /// </summary>
        public string Path
        {
            get { return path; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StorageContainer"/> class.
        /// </summary>
        /// <param name="path">The container's folder.</param>
        internal StorageContainer(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Closes the container.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
