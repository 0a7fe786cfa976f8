using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Admin.Views
{
    // A Field on a View Layout that is a multi-line Text Area

    public class TextAreaConfiguration : FieldConfiguration
    {
        /// <summary>
        /// Fixed to TextArea; the setter discards assignments.
        /// </summary>
        public override FieldType FieldType { get { return FieldType.TextArea; } set { } }
    }
}
