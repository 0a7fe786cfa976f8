/*
 * Field attribute holding a single default value of any type, given at construction and readable
 * or replaceable through DefaultValue.
 */
using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Admin.Views
{
    public class DefaultViewValue : FieldConfigurationAttribute
    {
        private object _value = null;

        public DefaultViewValue(object value)
        {
            _value = value;
        }

        public object DefaultValue
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
