/*
 * Marker attribute with no data; only its presence on a target matters.
 */
using System;

namespace Galsanex.Common.Admin.Views
{
    public class DoNotCacheView : Attribute
    {
        public DoNotCacheView()
        {
        }
    }
}
