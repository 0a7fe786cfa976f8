/*
 * Provides a fixed set of named chart colours as static Color instances, each holding its hex
 * string in Value; the private constructor stops code outside Color from creating more.
 */
namespace Galsanex.Common.Lib
{
    /// <summary>
    /// Named chart colours; each Value is the colour's hex string.
    /// </summary>
    public static class Colors
    {
        public sealed class Color
        {
            public static readonly Color OrangeHotSpot = new Color("#FF6A13");
            public static readonly Color GoldenEarth = new Color("#C9A227");
            public static readonly Color AppleGreen = new Color("#8DB600");
            public static readonly Color PoggersBlue = new Color("#1E90FF");
            public static readonly Color ContrastPurple = new Color("#6A0DAD");

            private Color(string value)
            {
                Value = value;
            }

            /// <summary>
            /// Only the constructor sets Value, and the private setter stops code outside Color
            /// from changing it.
            /// </summary>
            public string Value { get; private set; }
        }
    }
}
