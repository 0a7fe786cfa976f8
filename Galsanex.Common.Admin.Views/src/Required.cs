/*
 * Field attribute that becomes a validation rule: string properties get a null-or-empty check, and
 * everything else a not-null check.
 */
using System.Reflection;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Common.Admin.Views
{
    public class Required : FieldConfigurationAttribute
    {
        public override RulePath CreateRulePathFrom(string propertyname, object appliesto)
        {
            if (appliesto != null)
            {
                System.Type t = appliesto.GetType();
                PropertyInfo p = t.GetProperty(propertyname);

                if (p != null)
                {
                    // The property is looked up by name on the runtime type of appliesto; e.g. a
                    // string Title gets DoNotAllowNullOrEmptyStringRule.
                    if (p.PropertyType == typeof(string))
                        return RulePath.FromPropertyName(propertyname, appliesto) + new DoNotAllowNullOrEmptyStringRule();
                }
            }

            // Reached when appliesto is null, the property is not found, or its type is not
            // string.
            return RulePath.FromPropertyName(propertyname, appliesto) + new NotNullableRule();
        }
    }
}
