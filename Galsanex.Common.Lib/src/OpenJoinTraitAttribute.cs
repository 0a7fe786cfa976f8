using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Common.Lib
{
    /// <summary>
    /// Marks an object as being joinable to Open Properties
    /// </summary>
    public abstract class OpenJoinTraitAttribute : TraitAttribute
    {
        /// <summary>
        /// This is the Type we want to open join to. 
        /// </summary>
        public abstract Type TargetType { get; set; }

        /// <summary>
        /// Returns the full target type names of every open join trait on the type, inherited ones
        /// included, one entry per attribute.
        /// </summary>
        public static List<string> GetOpenJoinTypeNamesFor(Type type)
        {
            // Reflection returns an empty array rather than null when nothing matches, so an
            // unmarked type gives an empty list.
            object[] attrs = type.GetCustomAttributes(typeof(OpenJoinTraitAttribute), true);

            if (attrs != null)
            {
                List<string> js = new List<string>();
                
                foreach (var item in attrs)
                {
                    var attr = item as OpenJoinTraitAttribute; 
                    if (attr != null)
                    {
                        // A trait whose TargetType was left null fails here, since the name is
                        // read from it.
                        js.Add(attr.TargetType.GetFullName());
                    }
                }
                return js;
            }
            else
                return null;
        }
    }
}
