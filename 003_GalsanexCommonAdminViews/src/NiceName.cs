using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Admin.Views
{
    public class NiceName : FieldConfigurationAttribute
    {
        private string _nice_name = null;
        private string _tip = null;

        /// <summary>
        /// With only a name given, ToolTip stays null.
        /// </summary>
        public NiceName(string name)
        {
            _nice_name = name;
        }

        public NiceName(string name, string ToolTip)
        {
            _nice_name = name;
            _tip = ToolTip;
        }

        /// <summary>
        /// The display name exactly as it was passed in.
        /// </summary>
        public string Text
        {
            get { return _nice_name; }
        }

        public string ToolTip
        {
            get { return _tip; }
        }
    }
}
