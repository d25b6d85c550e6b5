using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Braravo.Xna;
using Braravo.Xna.Graphics;
using Braravo.Xna.Input;

using Microsoft.Xna.Framework.Storage;

namespace SameGame
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game : Microsoft.Xna.Framework.Game
    {
        #region Braravo XNA Extensions

        /// <summary>
        /// Member for accessing the GraphicsDeviceManager.
        /// </summary>
        GraphicsDeviceManager graphicsDeviceManager;

        /// <summary>
        /// Gets the GraphicsDeviceManager that was created when the game was instanced.
        /// </summary>
        public GraphicsDeviceManager GraphicsDeviceManager
        {
            get { return graphicsDeviceManager; }
        }

        /// <summary>
        /// Member for accessing the GraphicsManager.
        /// </summary>
        GraphicsManager graphicsManager;

        /// <summary>
        /// Gets the GraphicsManager that was created when the game was instanced.
        /// </summary>
        public GraphicsManager GraphicsManager
        {
            get { return graphicsManager; }
        }

        /// <summary>
        /// Member for accessing the InputManager.
        /// </summary>
        InputManager inputManager;

        /// <summary>
        /// Gets the InputManager that was created when the game was instanced.
        /// </summary>
        public InputManager InputManager
        {
            get { return inputManager; }
        }

        /// <summary>
        /// Member for accessing the ScreenManager.
        /// </summary>
        ScreenManager screenManager;

        /// <summary>
        /// Gets the ScreenManager that was created when the game was instanced.
        /// </summary>
        public ScreenManager ScreenManager
        {
            get { return screenManager; }
        }

        #endregion

        /// <summary>
        /// Texture to use for a crude mouse pointer.
        /// </summary>
        Texture2D pointer;

        /// <summary>
        /// The current device for storing persistent data.
        /// </summary>
        StorageDevice storageDevice;

        /// <summary>
        /// Gets the current storage device.
        /// </summary>
        public StorageDevice StorageDevice
        {
            get { return storageDevice; }
        }

        /// <summary>
        /// Gets the storage container for the current game.
        /// </summary>
        public StorageContainer StorageContainer
        {
            get
            { 
                // Returns null until a storage device has been chosen. Every read calls
                // OpenContainer again and hands the caller a separate container.
                if (storageDevice != null)
                    return StorageDevice.OpenContainer("SameGame");

                return null;
            }
        }

        /// <summary>
        /// The high score manager class.
        /// </summary>
        Braravo.HighScores highScores;

        /// <summary>
        /// Returns the high score manager object.
        /// </summary>
        public Braravo.HighScores HighScores
        {
            get { return highScores; }
        }

        /// <summary>
        /// Sets up SameGame.
        /// </summary>
        public Game()
        {
            // Must be created in the constructor so the graphics device exists before Initialize
            // and LoadContent run.
            graphicsDeviceManager = new GraphicsDeviceManager(this);
            // Asset names loaded elsewhere, such as "Arial", "block", "overlay" and "pointer",
            // resolve under this folder.
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content. Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Set the screen size and get the display manager going
            graphicsDeviceManager.PreferredBackBufferWidth = 800;
            // 800x600 fits the 25x15 board of 32 px blocks (800x480) and leaves 120 px below it
            // for the status lines at y 480, 510 and 540.
            graphicsDeviceManager.PreferredBackBufferHeight = 600;
            // Applied before components are added, so their Initialize sees the final back buffer
            // size.
            graphicsDeviceManager.ApplyChanges();

            // Add components
            Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this));
            // Components initialize in the order they are added, so the sprite batch and font
            // exist before ScreenManager loads its screens.
            graphicsManager = new GraphicsManager(this);
            Components.Add(graphicsManager);
            inputManager = new InputManager(this);
            Components.Add(inputManager);
            screenManager = new ScreenManager(this);
            Components.Add(screenManager);

            // Add main screen
            screenManager.AddScreen(new MainScreen());

            // Get storage device asynchronously
            IAsyncResult result = Guide.BeginShowStorageDeviceSelector(PlayerIndex.One, GetStorageDevice, null);

            // Use the storage device straight away if the selector has already completed and the callback has not
            if (result.IsCompleted && highScores == null)
            {
                // Handles a selector that had already completed when this check ran. Otherwise
                // GetStorageDevice finishes the same steps when it is called.
                storageDevice = Guide.EndShowStorageDeviceSelector(result);
                highScores = new Braravo.HighScores(storageDevice, "SameGame");
                highScores.LoadContent();
            }

            base.Initialize();
        }

        /// <summary>
        /// Guide.BeginShowStorageDeviceSelector() callback.
        /// </summary>
        void GetStorageDevice(IAsyncResult result)
        {
            // Runs when the player has picked a device. Until then StorageDevice and HighScores
            // are null, so every reader must allow for null.
            storageDevice = Guide.EndShowStorageDeviceSelector(result);
            highScores = new Braravo.HighScores(storageDevice, "SameGame");
            highScores.LoadContent();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Load pointer texture
            pointer = Content.Load<Texture2D>("pointer");
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
            // Game.Content is shared, so this also releases the font, block and overlay textures
            // loaded through it by other components.
            Content.Unload();
            // Still null if no storage device was ever chosen.
            if (highScores != null)
                highScores.UnloadContent();
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            graphicsDeviceManager.GraphicsDevice.Clear(Color.CornflowerBlue);

            // base.Draw draws the ScreenManager. The pointer is drawn afterwards in its own batch
            // so it stays on top of every screen.
            base.Draw(gameTime);

            // Draws the pointer
            GraphicsManager.Begin();
            MouseState mouseState = Mouse.GetState();
            // The 32x32 pointer image is drawn with its top-left corner at the mouse position.
            GraphicsManager.Draw(pointer, new Rectangle(mouseState.X, mouseState.Y,
                                             32, 32), Color.White);
            GraphicsManager.End();
        }
    }
}
