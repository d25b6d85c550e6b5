using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Braravo.Xna
{
    /// <summary>
    /// A helper class for dealing with colors.
    /// </summary>
    internal static class ColorHelper
    {
        /// <summary>
        /// Blends the color 1 and 2.
        /// </summary>
        /// <returns>Blended colors.</returns>
        /// <param name="c1">Color 1.</param>
        /// <param name="c2">Color 2.</param>
        public static Color Blend(Color c1, Color c2)
        {
            // Each channel is the integer mean, rounded down. The sum of two bytes fits in an int,
            // so the result never exceeds 255. For example, R values of 255 and 0 give 127.
            return new Color(
                (byte)((c1.R + c2.R) / 2),
                (byte)((c1.G + c2.G) / 2),
                (byte)((c1.B + c2.B) / 2),
                (byte)((c1.A + c2.A) / 2));
        }

        /// <summary>
        /// Changes the alpha of a color.
        /// </summary>
        /// <returns>A new color with the new alpha.</returns>
        /// <param name="c">A color to change.</param>
        /// <param name="alpha">The alpha to give the new color.</param>
        public static Color ChangeAlpha(Color c, byte alpha)
        {
            return new Color(c.R, c.G, c.B, alpha);
        }
    }
}
