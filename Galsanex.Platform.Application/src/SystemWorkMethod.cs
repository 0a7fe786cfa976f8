/*
 * Marker attribute with no data, allowed only on methods.
 */
using System;

namespace Galsanex.Platform.Application
{
    [AttributeUsage(AttributeTargets.Method)]
    public class SystemWorkMethod : Attribute
    {
        public SystemWorkMethod()
        {
        }
    }
}
