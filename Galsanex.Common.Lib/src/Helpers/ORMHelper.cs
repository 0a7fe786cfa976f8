using System.Linq;
using System.Data.Linq.Mapping;
using System.Reflection;
using System;

namespace Galsanex.Common.Lib.Helpers {

    /// <summary>
    /// contains static helper methods for the ORM layer (such as get primary key and such).
    /// </summary>
    public static class ORMHelper {

        /// <summary>
        /// Gets the primary key property name.
        /// </summary>
        /// <remarks>
        /// 2014-02-08 - supports the HasPrimaryKey trait...if the trait is not applied, than it will do the manual discovery code.  
        /// </remarks>
        /// <param name="type">The type.</param>
        /// <returns>System.String.</returns>
        public static string GetPrimaryKeyPropertyName(Type type) {

            // validate parameter
            ValidateParameter.EnsureObjectIsNotNull<Type>(type, "type", "GetPrimaryKeyPropertyName", true);

            // attempt to get it from the HasPrimaryKeyTrait
            var trait = TraitAttribute.CreateOn(typeof(Application.HasPrimaryKey), Activator.CreateInstance(type)) as Application.HasPrimaryKey;
            // The trait route needs a public parameterless constructor, because
            // Activator.CreateInstance builds a throwaway instance before any reflection fallback
            // runs.
            if (trait != null) {
                // attempt to get it
                var propnames = trait.PrimaryKeyPropertyNames;
                // Only the first name is returned, so a composite key reports just its first
                // listed property.
                if (propnames != null && propnames.Length > 0)
                    return propnames[0];
            }

            // manual discovery code
            foreach (PropertyInfo property in type.GetProperties()) {
                // Reflection order of GetProperties is not guaranteed, so with several
                // IsPrimaryKey columns the one returned is not fixed.
                ColumnAttribute c = GetColumnAttribute(type, property.Name);
                if (c != null) {
                    if (c.IsPrimaryKey)
                        return property.Name;
                }
            }
            // Null means neither the trait nor any Column attribute named a key; callers must
            // handle it.
            return null;
        }

        /// <summary>
        /// Gets the column attribute.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="property_name">Name of the property.</param>
        /// <returns>ColumnAttribute.</returns>
        public static ColumnAttribute GetColumnAttribute(Type type, string property_name) {
            ValidateParameter.EnsureObjectIsNotNull<Type>(type, "type", "GetPrimaryKeyPropertyName", true);
            PropertyInfo info = type.GetProperty(property_name);
            if (info != null) {
                // Inherited attributes are included, so a Column attribute on a base property also
                // counts.
                object[] attributes = info.GetCustomAttributes(true);
                if (attributes != null) {
                    foreach (object attribute in attributes)
                        if (attribute is ColumnAttribute)
                            return (ColumnAttribute)attribute;
                }
            }
            return null;
        }
    }
}
