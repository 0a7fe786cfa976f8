/*
 * Field attribute whose Allow flag starts true; writing Searchable(Allow = false) stores false.
 */
using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Admin.Views
{
    public class SearchableAttribute : FieldConfigurationAttribute
    {
        public bool Allow
        {
            get
            {
                return _searchable;
            }
            set
            {
                _searchable = value;
            }
        }
        private bool _searchable = true;

        public SearchableAttribute()
        {
        }
    }
}
