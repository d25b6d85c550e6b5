using Microsoft.Xna.Framework;
using Braravo.Xna.Graphics;

namespace Braravo.Xna
{
    /// <summary>
    /// Represents a screen of a ScreenManager. Contains logic and other neccessary components for the screen to function, you would,
    /// 99% of the time, want to define multiple screens in a game and use them to display information based on the case.
    /// </summary>
    public abstract class Screen
    {
        // Fields

        // References

        /// <summary>
        /// A reference of the screen's manager.
        /// </summary>
        private ScreenManager screenManager;

        // Focus

        /// <summary>
        /// If the screen has the focus.
        /// </summary>
        private bool gotFocus;

        // State

        /// <summary>
        /// The state of the screen.
        /// </summary>
        private ScreenState state;

        /// <summary>
        /// Timer for when the screen is transitioning onto the screen.
        /// </summary>
        private AnimationCounter transitionOn;

        /// <summary>
        /// Timer for when the screen is transitioning off the screen.
        /// </summary>
        private AnimationCounter transitionOff;

        // Misc

        private object exitCode;

        // Properties

        // References

        /// <summary>
        /// A reference of the screen's manager.
        /// </summary>
        public ScreenManager ScreenManager
        {
            get { return screenManager; }
            set { screenManager = value; }
        }

        /// <summary>
        /// A reference to the game that's using the screen.
        /// </summary>
        public Game Game
        {
            get 
            {
                // This is null until a manager is assigned, so the Game is unavailable before the
                // screen is added.
                if (screenManager != null)
                    return screenManager.Game;
                else
                    return null;
            }
        }

        // Focus

        /// <summary>
        /// If the screen has the focus.
        /// </summary>
        public bool GotFocus
        {
            get { return gotFocus; }
            set { gotFocus = value; }
        }

        // State

        /// <summary>
        /// The state of the screen.
        /// </summary>
        public ScreenState State
        {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// Timer for when the screen is transitioning onto the screen.
        /// </summary>
        public AnimationCounter TransitionOn
        {
            get { return transitionOn; }
            set { transitionOn = value; }
        }

        /// <summary>
        /// Timer for when the screen is transitioning off the screen.
        /// </summary>
        public AnimationCounter TransitionOff
        {
            get { return transitionOff; }
            set { transitionOff = value; }
        }

        // Events

        /// <summary>
        /// Occurs when the screen closes (as in, removed from ScreenManager).
        /// </summary>
        public event ScreenEventHandler Close;

        // Misc

        private int waitingCounter = 0;

        // Methods

        /// <summary>
        /// Allows the screen to load its content.
        /// </summary>
        public virtual void LoadContent()
        {
        }

        /// <summary>
        /// Allows the screen to unload its content.
        /// </summary>
        public virtual void UnloadContent()
        {
        }

        /// <summary>
        /// Updates the screen.
        /// </summary>
        /// <param name="gameTime">The GameTime object of the game.</param>
        public virtual void Update(GameTime gameTime)
        {
            // Update the state variables
            if (state == ScreenState.TransitionOn)
            {
                if (transitionOn != null)
                {
                    // The counter starts on the first Update in this state, not when it is
                    // assigned.
                    if (!transitionOn.Started)
                        transitionOn.Start();

                    transitionOn.Update(gameTime);

                    if (transitionOn.Finished)
                        state = ScreenState.Active;
                }
                else
                {
                    // No transition so go ahead and bump it to the active state
                    state = ScreenState.Active;
                }
            }
            else if (state == ScreenState.TransitionOff)
            {
                if (transitionOff != null)
                {
                    if (!transitionOff.Started)
                        transitionOff.Start();

                    transitionOff.Update(gameTime);

                    if (transitionOff.Finished)
                    {
                        // On finish transition, remove the screen
                        ScreenManager.RemoveScreen(this);

                        // Close is raised after removal, so handlers that react to the exit code
                        // see this screen already gone.
                        if (Close != null)
                            Close(this, new ScreenEventArgs(exitCode));
                    }
                }
                else
                {
                    // No transition so go ahead and bump it to the exiting state
                    ScreenManager.RemoveScreen(this);

                    if (Close != null)
                        Close(this, new ScreenEventArgs(exitCode));
                }
            }
            else if (state == ScreenState.Waiting)
            {
                if (waitingCounter > 0)
                {
                    // Milliseconds is the per-frame component. Once the counter reaches zero or
                    // below, the next Update sets Active, so Wait(0) resumes on the next frame.
                    waitingCounter -= gameTime.ElapsedGameTime.Milliseconds;
                }
                else
                {
                    state = ScreenState.Active;
                }
            }
        }

        /// <summary>
        /// Draws the screen.
        /// </summary>
        /// <param name="gameTime">A GameTime object of the game.</param>
        public virtual void Draw(GameTime gameTime)
        {
        }

        /// <summary>
        /// Handles any input.
        /// </summary>
        /// <param name="gameTime">A GameTime object of the game.</param>
        public virtual void HandleInput(GameTime gameTime)
        {
        }

        // Helper methods

        /// <summary>
        /// Exits this screen and any transitions.
        /// </summary>
        public void Exit()
        {
            Exit(null);
        }

        /// <summary>
        /// Exits this screen and any transitions with an exitcode.
        /// </summary>
        /// <param name="exitCode">Exit code.</param>
        public void Exit(object exitCode)
        {
            // The exit code is stored so a delayed transition-off can still pass it to Close from
            // Update.
            this.exitCode = exitCode;

            if (transitionOff == null)
            {
                // With no transition, removal and Close happen inside Exit itself, during the
                // caller's input handling.
                ScreenManager.RemoveScreen(this);
                state = ScreenState.Exiting;

                if (Close != null)
                    Close(this, new ScreenEventArgs(exitCode));
            }
            else
            {
                // Removal waits until Update sees the transition-off counter finish.
                state = ScreenState.TransitionOff;
            }
        }

        /// <summary>
        /// Halt the screen for a time.
        /// </summary>
        /// <param name="milliseconds">Time to halt.</param>
        public void Wait(int milliseconds)
        {
            // This replaces any current state, transitions included. When the wait ends the state
            // becomes Active, not the previous one.
            state = ScreenState.Waiting;
            waitingCounter = milliseconds;
        }
    }
}
