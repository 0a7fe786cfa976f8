using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Admin.Views
{
    public class DisabledAttribute : FieldConfigurationAttribute
    {
        /// <summary>
        /// Marker with no settings; only its presence on a field matters (callers may write
        /// Disabled(true)).
        /// </summary>
        public DisabledAttribute(bool Disabled = true, bool disabledEdit = true, bool disabledModify = true, bool disabledNew = true)
        {
        }
    }
}
