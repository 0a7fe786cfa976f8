/*
 * Field configuration marker with no settings; its presence alone is the signal.
 */
using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Admin.Views
{
    public class ForcePopulateForMapping : FieldConfigurationAttribute
    {
        public ForcePopulateForMapping()
        {
        }
    }
}
