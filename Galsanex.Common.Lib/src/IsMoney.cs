/*
 * Marker attribute with no data; only its presence carries meaning.
 */
using System;

namespace Galsanex.Common.Lib
{
    public class IsMoney : Attribute
    {
        public IsMoney() { }
    }
}
