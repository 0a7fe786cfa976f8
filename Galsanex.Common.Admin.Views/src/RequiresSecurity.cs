/*
 * Marker exception with no message or data; its type alone signals that security is required.
 */
using System;

namespace Galsanex.Common.Admin.Views
{
    public class RequiresSecurity : Exception
    {
        public RequiresSecurity()
        {
        }
    }
}
