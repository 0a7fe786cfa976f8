using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Admin.Views
{
    public class DataFieldAttribute : FieldConfigurationAttribute
    {
        /// <summary>
        /// Marker with no settings; only its presence on a field matters.
        /// </summary>
        public DataFieldAttribute()
        {
        }

        /// <summary>The row class (tw_...) the field is read from, when it is not the view's own.</summary>
        public string FromTable { get; set; }

        /// <summary>The column of FromTable the field is read from.</summary>
        public string DataMember { get; set; }
    }
}
