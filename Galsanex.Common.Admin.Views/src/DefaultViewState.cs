/*
 * Marker attribute for properties; it carries no data, and only its presence counts.
 */
using System;

namespace Galsanex.Common.Admin.Views
{
    [AttributeUsage(System.AttributeTargets.Property)]
    public class DefaultViewState : Attribute
    {
        public DefaultViewState()
        {
        }
    }
}
