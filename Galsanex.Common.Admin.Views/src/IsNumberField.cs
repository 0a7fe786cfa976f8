/*
 * Field attribute describing numeric input: how many decimal places, whether decimals are allowed
 * and whether negatives are allowed.
 */
using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Admin.Views
{
    public class IsNumberField : FieldConfigurationAttribute
    {
        /// <summary>
        /// Defaults: precision 2, decimals allowed, negatives refused.
        /// </summary>
        public IsNumberField()
        {
            DecimalPrecision = 2;
            AllowDecimals = true;
            AllowNegatives = false;
        }

        public IsNumberField(int DecimalPrecision, bool AllowDecimals, bool AllowNegatives)
        {
            this.DecimalPrecision = DecimalPrecision;
            this.AllowDecimals = AllowDecimals;
            this.AllowNegatives = AllowNegatives;
        }

        /// <summary>
        /// Same defaults as the parameterless form except for negatives; e.g. IsNumberField(true)
        /// gives precision 2 and allows both decimals and negatives.
        /// </summary>
        public IsNumberField(bool AllowNegatives)
        {
            DecimalPrecision = 2;
            AllowDecimals = true;
            this.AllowNegatives = AllowNegatives;
        }

        public int DecimalPrecision { get; set; }
        public bool AllowDecimals { get; set; }
        public bool AllowNegatives { get; set; }
    }
}
