/*
 * Trait that finds its target type's primary key as the properties marked with PrimaryKeyAttribute
 * and exposes their names. The names are computed once per attribute instance.
 */
using System;
using System.Data.Linq;
using System.Linq;
using System.Reflection;

namespace Galsanex.Common.Lib.Application
{
    public class HasPrimaryKey : TraitAttribute
    {
        public virtual string[] PrimaryKeyPropertyNames
        {
            get
            {
                // Names are cached on first read, so later reads skip the reflection.
                if (_primarykey_propertynames == null)
                {
                    var list = GetPrimaryKeyProperties();
                    if (list != null)
                    {
                        _primarykey_propertynames = list.Select(x => x.Name).ToArray();
                    }
                    else
                    {
                        Type thisType = GetTraitTargetType();
                        throw new Exception($"The type {thisType.FullName} does not have a Primary Key defined, yet it defines the HasPrimaryKey trait!  Please fix this issue.");
                    }
                }

                return _primarykey_propertynames;
            }
        }

        /// <summary>
        /// Gets the Primary Key properties of The trait target type.
        /// </summary>
        /// <returns>An Array or Null</returns>
        public PropertyInfo[] GetPrimaryKeyProperties()
        {
            var type = GetTraitTargetType();
            // ToArray never returns null: it either yields an array, which is empty when nothing
            // is marked, or throws.
            return type.FindPropertiesWithAttribute(typeof(PrimaryKeyAttribute)).ToArray();
        }

        private string[] _primarykey_propertynames = null;
    }
}
