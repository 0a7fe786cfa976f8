using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Admin.Views
{
    public class DoNotEncodeAttribute : FieldConfigurationAttribute
    {
        /// <summary>
        /// Marker with no settings; only its presence on a field matters (callers may write
        /// DoNotEncode(true)).
        /// </summary>
        public DoNotEncodeAttribute(bool DoNotEncode = true)
        {
        }
    }
}
