/*
 * Field attribute with a Hide flag that defaults to true, so a bare [Hidden] stores true and
 * Hidden(false) stores false.
 */
using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Admin.Views
{
    public class HiddenAttribute : FieldConfigurationAttribute
    {
        public bool Hide
        {
            get
            {
                return _hide;
            }
            set
            {
                _hide = value;
            }
        }
        private bool _hide = true;

        public HiddenAttribute(bool Hide = true)
        {
            _hide = Hide;
        }
    }
}
