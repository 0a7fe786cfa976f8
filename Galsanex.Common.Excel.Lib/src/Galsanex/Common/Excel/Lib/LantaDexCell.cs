namespace Galsanex.Common.Excel.Lib
{
    /// <summary>
    /// A value and its formatting flags for one cell, as read by LantaDexBuilder.
    /// </summary>
    public class LantaDexCell
    {

        /// <summary>
        /// Without the flags, the cell is neither bold nor money.
        /// </summary>
        public LantaDexCell(object Value)
        {
            this.Value = Value;
        }

        public LantaDexCell(object Value, bool IsBold)
        {
            this.Value = Value;
            this.IsBold = IsBold;
        }

        public LantaDexCell(object Value, bool IsBold, bool IsMoney)
        {
            this.Value = Value;
            this.IsBold = IsBold;
            this.IsMoney = IsMoney;
        }


        public object Value { get; set; }
        
        public bool IsBold { get; set; }

        /// <summary>
        /// When true, the value is converted to a decimal and written with two decimals.
        /// </summary>
        public bool IsMoney { get; set; }
    }
}
