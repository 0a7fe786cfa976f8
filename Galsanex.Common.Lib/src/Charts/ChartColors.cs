using System;

namespace Galsanex.Common.Lib.Charts
{
    /// <summary>
    /// Chart Color Helper
    /// </summary>
    public static class ChartColors
    {
        /// <summary>
        /// Generate a random rgb color
        /// </summary>
        /// <param name="rand">Random</param>
        /// <returns>A random RGB color</returns>
        public static string GenerateRandomRGBColor(Random rand)
        {
            // Seeding from the clock makes calls within the same moment give identical colors;
            // pass a shared Random to avoid this.
            if (rand == null)
                rand = new Random(DateTime.Now.Millisecond + DateTime.Now.Second + DateTime.Now.Minute);

            // Next(1, 15) yields 1 to 14, so each digit is 1 to E and neither 0 nor F ever
            // appears; the result is a three-digit shorthand color such as "#3A7".
            return String.Format("#{0}{1}{2}",
                rand.Next(1, 15).ToString("X"),
                rand.Next(1, 15).ToString("X"),
                rand.Next(1, 15).ToString("X"));
        }
    }
}
