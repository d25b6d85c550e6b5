using System;

namespace Braravo
{
    /// <summary>
    /// Helpful class for obtaining random numbers.
    /// </summary>
    internal static class RandomHelper
    {
        /// <summary>
        /// The random object.
        /// </summary>
        private static Random random;

        // Constructor

        /// <summary>
        /// Initializes static members of the <see cref="Random"/> class.
        /// </summary>
        static RandomHelper()
        {
            // The clock ticks are truncated to int for the seed. This one instance is shared by
            // every caller.
            random = new Random((int)DateTime.Now.Ticks);
        }

        /// <summary>
        /// Gets a random byte.
        /// </summary>
        /// <returns>Random byte.</returns>
        public static byte Byte()
        {
            // Next() gives 0 to int.MaxValue - 1, and the cast keeps only the low eight bits,
            // giving 0 to 255.
            return (byte)random.Next();
        }

        /// <summary>
        /// Gets a random byte with the max number.
        /// </summary>
        /// <returns>Random byte.</returns>
        /// <param name="max">The max number.</param>
        public static byte Byte(byte max)
        {
            // max is exclusive: Byte(10) gives 0 to 9, and Byte(0) gives 0.
            return (byte)random.Next(max);
        }

        /// <summary>
        /// Gets a random byte.
        /// </summary>
        /// <returns>Random byte.</returns>
        /// <param name="min">The min number.</param>
        /// <param name="max">The max number.</param>
        public static byte Byte(byte min, byte max)
        {
            // min is inclusive and max exclusive. A min greater than max throws
            // ArgumentOutOfRangeException.
            return (byte)random.Next(min, max);
        }

        /// <summary>
        /// Gets a random integer.
        /// </summary>
        /// <returns>Random integer.</returns>
        public static int Integer()
        {
            return random.Next();
        }

        /// <summary>
        /// Gets a random integer with the max number.
        /// </summary>
        /// <returns>Random integer.</returns>
        /// <param name="max">The max number.</param>
        public static int Integer(int max)
        {
            return random.Next(max);
        }

        /// <summary>
        /// Gets a random integer.
        /// </summary>
        /// <returns>Random integer.</returns>
        /// <param name="min">The min number.</param>
        /// <param name="max">The max number.</param>
        public static int Integer(int min, int max)
        {
            return random.Next(min, max);
        }

        /// <summary>
        /// Gets a random float.
        /// </summary>
        /// <returns>Random float.</returns>
        /// <param name="min">The min number.</param>
        /// <param name="max">The max number.</param>
        public static float Float(float min, float max)
        {
            // Maps [0, 1) onto [min, max). For example, Float(2, 6) with a draw of 0.5 gives 4.
            return (float)random.NextDouble() * (max - min) + min;
        }
    }
}
