using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Marks a field shown as its label together with its value. A marker with no settings; only
    /// its presence on a field matters.
    /// </summary>
    public class LabelWithValue : FieldConfigurationAttribute
    {
        public LabelWithValue()
        {
        }
    }
}
