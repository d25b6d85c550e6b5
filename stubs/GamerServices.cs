// Stand-in for Microsoft.Xna.Framework.GamerServices of XNA 3.1, which MonoGame lacks.
// The storage device selector completes at once with the one device; the text-entry
// dialog is the terminal: the title and description go to standard output and the
// player's line is read from standard input on a background thread.
using System;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The component that runs the gamer services.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GamerServicesComponent"/> class.
        /// </summary>
        /// <param name="game">The game the component belongs to.</param>
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    /// <summary>
    /// The system's dialogs.
    /// </summary>
    public static class Guide
    {
        /// <summary>
        /// The one storage device.
        /// </summary>
        private static StorageDevice storageDevice = new StorageDevice();

        /// <summary>
        /// Selects the storage device, which completes at once.
        /// </summary>
        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            TaskCompletionSource<StorageDevice> source = new TaskCompletionSource<StorageDevice>(state);
            source.SetResult(storageDevice);

            if (callback != null)
                callback(source.Task);

            return source.Task;
        }

        /// <summary>
        /// Gets the selected storage device.
        /// </summary>
        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }

        /// <summary>
        /// Asks the player for a line of text on the terminal; the callback runs once it is read.
        /// </summary>
        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description, string defaultText, AsyncCallback callback, object state)
        {
            Console.WriteLine(title);
            Console.WriteLine(description);

            Task<string> task = Task.Factory.StartNew(s => Console.In.ReadLine() ?? defaultText, state, TaskCreationOptions.LongRunning);

            if (callback != null)
                task.ContinueWith(t => callback(t));

            return task;
        }

        /// <summary>
        /// Gets the text that the player entered.
        /// </summary>
        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            return ((Task<string>)result).Result;
        }
    }
}
