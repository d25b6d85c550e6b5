using Microsoft.Xna.Framework;
using Braravo;
using Braravo.Xna;
using Braravo.Xna.Input;
using Braravo.Xna.Graphics;

namespace SameGame
{
    /// <summary>
    /// A screen that has contains new references for easy game component access.
    /// </summary>
    public abstract class SameGameScreen : Screen
    {
        /// <summary>
        /// Input Manager.
        /// </summary>
        public InputManager Input
        {
            // The cast requires the manager's Game to be SameGame's Game, or it throws
            // InvalidCastException. Before the screen has a manager, this throws
            // NullReferenceException.
            get { return ((Game)ScreenManager.Game).InputManager; }
        }

        /// <summary>
        /// Graphics Manager.
        /// </summary>
        public GraphicsManager Graphics
        {
            get { return ((Game)ScreenManager.Game).GraphicsManager; }
        }

        /// <summary>
        /// High scores.
        /// </summary>
        public HighScores HighScores
        {
            get { return ((Game)ScreenManager.Game).HighScores; }
        }
    }
}
