using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Admin.Views
{
    public class IsTextArea : FieldConfigurationAttribute
    {
        private int _rowcount = 5;

        public IsTextArea()
        {
        }

        /// <summary>
        /// The count goes into Rows, which is the property read from outside.
        /// </summary>
        public IsTextArea(int rowcount)
        {
            this.Rows = rowcount;
        }
        public int Rows { get; set; }
    }
}
