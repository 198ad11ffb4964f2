/*
 * Two small extensions: case-insensitive string-to-enum parsing, and the integer center point of a
 * rectangle.
 */
using System;
using System.Drawing;

namespace FOG.Common.Utilities
{
    public static class ElementaryExtensions
    {
        public static T ToEnum<T>(this string @string)
        {
            // Enum.Parse throws ArgumentException for a name not found in T.
            return (T)Enum.Parse(typeof (T), @string, true);
        }

        public static Point GetCenter(this Rectangle rect)
        {
            // Integer division rounds down, so X 0 with Width 5 gives 2.
            return new Point(rect.X + rect.Width/2, rect.Y + rect.Height/2);
        }
    }
}
