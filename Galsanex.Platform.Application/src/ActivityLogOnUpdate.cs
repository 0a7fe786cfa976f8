/*
 * Declares an attribute class that has only an empty constructor and no state.
 */
using System;

namespace Galsanex.Platform.Application
{
    public class ActivityLogOnUpdate : System.Attribute
    {

        public ActivityLogOnUpdate()
        {
        }
    }
}
