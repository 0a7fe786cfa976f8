using System.Collections.Generic;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Builds a list in place from its items: FN.List(a, b, c).
    /// </summary>
    public static class FN
    {
        public static List<T> List<T>(params T[] items)
        {
            return new List<T>(items);
        }
    }
}
