/*
 * Field configuration marker with no settings; its presence alone carries meaning.
 */
using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Admin.Views
{
    public class DoNotConvertDateTime : FieldConfigurationAttribute
    {
        public DoNotConvertDateTime()
        {
        }
    }
}
