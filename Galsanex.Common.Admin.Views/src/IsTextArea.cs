/*
 * Field attribute asking for a multi-line text input, with the row count given to the constructor
 * or set through Rows.
 */
using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Admin.Views
{
    public class IsTextAreaAttribute : FieldConfigurationAttribute
    {
        private int _rowcount = 5;

        public IsTextAreaAttribute()
        {
        }

        public IsTextAreaAttribute(int rowcount)
        {
            this.Rows = rowcount;
        }
        public int Rows { get; set; }
    }
}
