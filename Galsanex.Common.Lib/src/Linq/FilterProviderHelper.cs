/*
 * Lazily resolves one IFilterProvider from the app setting named by the key constant. The type
 * name is loaded with Type.GetType, instantiated through its parameterless constructor, and cached
 * in the static field for later calls. WhereConditionGroup uses it to fetch system filter methods
 * and their stored values.
 */
using System;
using System.Configuration;

namespace Galsanex.Common.Lib.Linq
{
    public static class FilterProviderHelper
    {
        private const string _FILTER_PROVIDER_KEY = "Galsanex.Common.Lib.Linq.FilterProviderType";

        private static IFilterProvider _provider = null;

        public static IFilterProvider Provider
        {
            get
            {
                if (_provider == null)
                {
                    var filter_type = ConfigurationManager.AppSettings[_FILTER_PROVIDER_KEY];
                    if (!string.IsNullOrEmpty(filter_type))
                    {
                        var t = Type.GetType(filter_type);
                        if (t != null) _provider = (IFilterProvider)Activator.CreateInstance(t);
                    }

                    // A missing setting, an unresolvable type name or a null instance all end
                    // here; a non-empty type name is appended in parentheses, and the next access
                    // tries again because the field is still null.
                    if (_provider == null) throw new Exception("The Filter Provider is not set in web.config or is an unknown type.  Please set the key Galsanex.Common.Lib.Linq.FilterProviderType to a type that implements IFilterProvider.  Thanks.  " + (!string.IsNullOrEmpty(filter_type)?"("+filter_type+")":""));
                }

                return _provider;
            }
        }
    }
}
