/*
 * Marker attribute with no data; applying it is the whole signal.
 */
using System;

namespace Galsanex.Common.Admin.Views
{
    public class InternalViewParameter : Attribute
    {
        public InternalViewParameter()
        {
        }
    }
}
