using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Braravo.Xna
{
	/// <summary>

	/// Is used to store screens and process them accordingly.

	/// </summary>

	public class ScreenManager : DrawableGameComponent
	{

        #region Fields

		/// <summary>

		/// The list of screens.

		/// </summary>

        List<Screen> screens;

		/// <summary>

		/// The update queue.

		/// </summary>

        Queue<Screen> update;

		/// <summary>

		/// Whether or not the screen manager is initialized.

		/// </summary>

		bool isInitialized;

        #endregion

        #region Constructor

		/// <summary>

		/// Constructs a new instance of the screen manager.

		/// </summary>

		/// <param name="game">The game the manager belongs to.</param>

        public ScreenManager(Game game)
            : base(game)
        {
            screens = new List<Screen>();
            update = new Queue<Screen>();
            isInitialized = false;
        }

        #endregion

        #region Public Methods

		/// <summary>

		/// Adds a screen to the screen manager.

		/// </summary>

		/// <param name="screen">The screen to add.</param>

        public void AddScreen(Screen screen)
        {
            // A screen added before Initialize gets its content later from LoadContent. One added
            // afterwards loads at once, so each screen loads its content once.
            screens.Add(screen);
            screen.ScreenManager = this;

            if (isInitialized)
            {
                screen.LoadContent();
            }

            // Set the screen into an intro state
            screen.State = ScreenState.TransitionOn;
        }

		/// <summary>

		/// Removes a screen from the screen manager.

		/// </summary>

		/// <param name="screen">The screen to remove.</param>

        public void RemoveScreen(Screen screen)
        {
            screens.Remove(screen);
            // Detached before unloading, and content is unloaded only if it was loaded, matching
            // AddScreen.
            screen.ScreenManager = null;

            if (isInitialized)
            {
                screen.UnloadContent();
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Initializes the screen manager.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // Set after base.Initialize, which runs LoadContent for screens already listed.
            // Screens added later load their own content in AddScreen.
            isInitialized = true;
        }

        /// <summary>

        /// Loads content into the screen manager.

        /// </summary>

        protected override void LoadContent()
        {
            base.LoadContent();

            foreach (Screen screen in screens)
            {
                screen.LoadContent();
            }
        }

        /// <summary>

        /// Unloads content inside the screen manager.

        /// </summary>

        protected override void UnloadContent()
        {
            base.UnloadContent();

            foreach (Screen screen in screens)
            {
                screen.UnloadContent();
            }
        }

        /// <summary>

        /// Allows the game component to update itself.

        /// </summary>

        /// <param name="gameTime">Provides a snapshot of timing values.</param>

        public override void Update(GameTime gameTime)
        {
            // Screens are copied into a queue first so that a screen added or removed during this
            // pass cannot break enumeration. A screen added now is first updated next frame.
            base.Update(gameTime);

            // Convert the list to a queue
            foreach (Screen screen in screens)
            {
                update.Enqueue(screen);
            }

            // Pass one
            while (update.Count > 0)
            {
                // Pop the next screen
                Screen screen = update.Dequeue();

                // The last screen in the list is the topmost one. Only it gets focus, and it gets
                // input only while Active. With [MainScreen, MenuScreen], only the menu handles
                // input and MainScreen just updates.
                if (update.Count == 0)
                {
                    // This is the active one
                    screen.GotFocus = true;

                    if (screen.State == ScreenState.Active)
                        screen.HandleInput(gameTime);
                }
                else
                    screen.GotFocus = false;

                // Update
                screen.Update(gameTime);
            }
        }

        /// <summary>

        /// Draws the screen manager to the game.

        /// </summary>

        /// <param name="gameTime">A snapshot of timing values.</param>

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            // Drawn in list order, so later screens paint over earlier ones.
            foreach (Screen screen in screens)
            {
                screen.Draw(gameTime);
            }
        }

		#endregion
	}
}
