using System;

namespace Braravo
{
    /// <summary>
    /// Contains data for a single high score.
    /// </summary>
    [Serializable]
    public struct HighScore
    {
        /// <summary>
        /// The name of this score.
        /// </summary>
        public string name;

        /// <summary>
        /// The actual value of the high score.
        /// </summary>
        public int score;
    }
}
