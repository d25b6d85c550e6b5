using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System;

namespace Braravo.Xna.Input
{
    /// <summary>
    /// Provides an API for using Keyboard and Mouse.
    /// </summary>
    public class InputManager : GameComponent
    {
        // Fields

        /// <summary>
        /// The current keyboard state.
        /// </summary>
        private KeyboardState keyboard;

        /// <summary>
        /// The previous keyboard state.
        /// </summary>
        private KeyboardState oldKeyboard;

        /// <summary>
        /// The current mouse state.
        /// </summary>
        private MouseState mouse;

        /// <summary>
        /// The previous mouse state.
        /// </summary>
        private MouseState oldMouse;

        /// <summary>
        /// The update interval.
        /// </summary>
        private TimeSpan updateInterval;

        /// <summary>
        /// The timeout between input event.
        /// </summary>
        private int timeout = 0;

        // Properties

        /// <summary>
        /// Gets or sets the update interval.
        /// </summary>
        /// <value>The update interval.</value>
        public TimeSpan UpdateInterval
        {
            get { return updateInterval; }
            set { updateInterval = value; }
        }
        // Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Braravo.Xna.Input.InputManager"/> class.
        /// </summary>
        /// <param name="game">Game.</param>
        public InputManager(Game game)
            : base(game)
        {
        }

        // Methods

        /// <summary>
        /// Update this instance.
        /// </summary>
        /// <param name="gameTime">An instance of GameTime.</param>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Sampling needs the accumulated time to strictly exceed the interval. The first
            // Update never samples, since 0 > 0 is false. With an interval of 100 and 16 ms
            // frames, the check sees 0, 16, ... 96, then samples at 112.
            if (timeout > updateInterval.TotalMilliseconds)
            {
                oldKeyboard = keyboard;
                // The previous state is replaced only when a sample is taken. An edge therefore
                // spans one interval, and the Pressed queries stay true on every frame until the
                // next sample.
                keyboard = Keyboard.GetState(PlayerIndex.One);

                oldMouse = mouse;
                mouse = Mouse.GetState();

                timeout = 0;
            }

            // This is added after the check, so a sampling frame's own time counts toward the next
            // interval. Milliseconds is the 0 to 999 component, not the total: a 1.5 s frame adds
            // 500.
            timeout += gameTime.ElapsedGameTime.Milliseconds;
        }

        /// <summary>
        /// Determines whether the specified key is down.
        /// </summary>
        /// <returns><c>true</c> if the specified key is down; otherwise, <c>false</c>.</returns>
        /// <param name="key">Key.</param>
        public bool IsKeyDown(Keys key)
        {
            return keyboard.IsKeyDown(key);
        }

        /// <summary>
        /// Determines whether the specified key is up.
        /// </summary>
        /// <returns><c>true</c> if the specified key is up; otherwise, <c>false</c>.</returns>
        /// <param name="key">Key.</param>
        public bool IsKeyUp(Keys key)
        {
            return keyboard.IsKeyUp(key);
        }

        /// <summary>
        /// Determines whether the specified key is pressed.
        /// </summary>
        /// <returns><c>true</c> if the specified key is pressed; otherwise, <c>false</c>.</returns>
        /// <param name="key">Key.</param>
        public bool IsKeyPressed(Keys key)
        {
            // "Pressed" means the key was down in the previous sample and is up now, so it fires
            // on release.
            return keyboard.IsKeyUp(key) && oldKeyboard.IsKeyDown(key);
        }
        /// <summary>
        /// Determines whether the left mouse button is down.
        /// </summary>
        /// <returns><c>true</c> if the left mouse button is down; otherwise, <c>false</c>.</returns>
        public bool IsLeftMouseButtonDown()
        {
            return mouse.LeftButton == ButtonState.Pressed;
        }

        /// <summary>
        /// Determines whether the left mouse button is up.
        /// </summary>
        /// <returns><c>true</c> if the left mouse button is up; otherwise, <c>false</c>.</returns>
        public bool IsLeftMouseButtonUp()
        {
            return mouse.LeftButton == ButtonState.Released;
        }

        /// <summary>
        /// Determines whether the left mouse button is pressed.
        /// </summary>
        /// <returns><c>true</c> if the left mouse button is pressed; otherwise, <c>false</c>.</returns>
        public bool IsLeftMouseButtonPressed()
        {
            // As with keys, this fires when the button is released, not when it goes down.
            return mouse.LeftButton == ButtonState.Released && oldMouse.LeftButton == ButtonState.Pressed;
        }

        /// <summary>
        /// Determines whether the middle mouse button is down.
        /// </summary>
        /// <returns><c>true</c> if the middle mouse button is down; otherwise, <c>false</c>.</returns>
        public bool IsMiddleMouseButtonDown()
        {
            return mouse.MiddleButton == ButtonState.Pressed;
        }

        /// <summary>
        /// Determines whether the middle mouse button is up.
        /// </summary>
        /// <returns><c>true</c> if the middle mouse button is up; otherwise, <c>false</c>.</returns>
        public bool IsMiddleMouseButtonUp()
        {
            return mouse.MiddleButton == ButtonState.Released;
        }

        /// <summary>
        /// Determines whether the middle mouse button is pressed.
        /// </summary>
        /// <returns><c>true</c> if the middle mouse button is pressed; otherwise, <c>false</c>.</returns>
        public bool IsMiddleMouseButtonPressed()
        {
            return mouse.MiddleButton == ButtonState.Released && oldMouse.MiddleButton == ButtonState.Pressed;
        }

        /// <summary>
        /// Determines if the right mouse button is down.
        /// </summary>
        /// <returns><c>true</c> if the right mouse button is down; otherwise, <c>false</c>.</returns>
        public bool IsRightMouseButtonDown()
        {
            return mouse.RightButton == ButtonState.Pressed;
        }

        /// <summary>
        /// Determines whether the right mouse button is up.
        /// </summary>
        /// <returns><c>true</c> if the right mouse button is up; otherwise, <c>false</c>.</returns>
        public bool IsRightMouseButtonUp()
        {
            return mouse.RightButton == ButtonState.Released;
        }

        /// <summary>
        /// Determines whether the right mouse button is pressed.
        /// </summary>
        /// <returns><c>true</c> if the right mouse button is pressed; otherwise, <c>false</c>.</returns>
        public bool IsRightMouseButtonPressed()
        {
            return mouse.RightButton == ButtonState.Released && oldMouse.RightButton == ButtonState.Pressed;
        }

        /// <summary>
        /// Gets the mouse position.
        /// </summary>
        /// <returns>The mouse position.</returns>
        public Point GetMousePosition()
        {
            return new Point(mouse.X, mouse.Y);
        }

        /// <summary>
        /// Gets the mouse delta.
        /// </summary>
        /// <returns>The mouse delta.</returns>
        public Point GetMouseDelta()
        {
            // Before the second sample the previous state is default, at (0, 0), so the delta
            // equals the position.
            return new Point(mouse.X - oldMouse.X, mouse.Y - oldMouse.Y);
        }
    }
}
