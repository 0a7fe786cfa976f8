/*
 * Field attribute holding a display name and an optional tooltip for a field.
 */
using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Admin.Views
{
    public class NiceNameAttribute : FieldConfigurationAttribute
    {
        private string _nice_name = null;
        private string _tip = null;

        public NiceNameAttribute(string name)
        {
            _nice_name = name;
        }

        /// <summary>
        /// The tooltip comes from tooltip, or from tooltipText when tooltip is null; a call with
        /// only a name binds to the one-argument constructor, which leaves ToolTip null.
        /// </summary>
        public NiceNameAttribute(string name, string tooltip = null, string tooltipText = null)
        {
            _nice_name = name;
            _tip = tooltip ?? tooltipText;
        }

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
