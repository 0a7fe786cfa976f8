/*
 * Class attribute listing types to ignore, which it hands back as their short type names.
 */
using System;
using System.Linq;

namespace Galsanex.Common.Admin.Views
{
    [AttributeUsage(System.AttributeTargets.Class)]
    public class GenerateIgnoreEditTabs : Attribute
    {
        private Type[] _ignore = null;

        public GenerateIgnoreEditTabs(params Type[] Ignore)
        {
            _ignore = Ignore;
        }

        public string[] GetIgnores()
        {
            // With no arguments, params yields an empty array, so null comes back only when null
            // is passed explicitly; e.g. typeof(Foo) yields "Foo".
            if (_ignore != null)
            {
                return _ignore.Select(x => x.Name).ToArray();
            }
            else
                return null;
        }
    }
}
