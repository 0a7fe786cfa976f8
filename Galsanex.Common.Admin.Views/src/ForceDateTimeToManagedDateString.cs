/*
 * Field configuration marker with no settings; only its presence on a field matters.
 */
using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Admin.Views
{
    public class ForceDateTimeToManagedDateString : FieldConfigurationAttribute
    {
        public ForceDateTimeToManagedDateString()
        {
        }
    }
}
