/*
 * Field attribute holding an editor height and an HtmlEditorModeEnum mode; both stay at type
 * defaults unless set.
 */
using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Admin.Views
{
    public class IsHtmlEditor : FieldConfigurationAttribute
    {
        public int Height { get; set; }
        public HtmlEditorModeEnum Mode { get; set; }
    }
}
