// Stand-in for Microsoft.Ajax.Utilities.Minifier (AjaxMin, not served): only the member the
// project calls, handing the work on to NUglify.
namespace Microsoft.Ajax.Utilities
{
    public class Minifier
    {
        public string MinifyJavaScript(string source)
        {
            return NUglify.Uglify.Js(source).Code;
        }
    }
}
