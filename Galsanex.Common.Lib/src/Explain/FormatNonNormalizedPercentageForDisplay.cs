using System;
using System.Web;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Common.Lib.Explain
{
    /// <summary>
    /// Provides the ability to explain how an encountered percentage was 
    /// normalized and then formatted for display
    /// 
    /// Usage:
    /// If my code was: TextHelper.FormatDecimalToTwoPlaces(50.1235) + "%"
    /// 
    /// Then I call the explain version of this function by replacing it with:
    /// 
    /// Explain.FormatNonNormalizedPercentageForDisplay.Now(0, "tw-explain-gradebook-format-box", "variable_name", 50.1235)
    /// 
    /// </summary>
    public class FormatNonNormalizedPercentageForDisplay : ExplanationBase
    {
        /// <summary>
        /// Explains how the value of our not-normalized-percentage 
        /// was fixed and then formatted for display
        /// </summary>
        /// <param name="resultVariableName">The name of the variable we're assigning the value to</param>
        /// <param name="Value">Our value before it is multiplied by 100 - no checks made to determine if it is actually un-normalized</param>
        public static String Now(int DisplayLevel, string CssClass, string ResultVariableName, Decimal Value)
		{
            // For example, 0.501235 becomes 50.1235 and then "50.12%", assuming
            // FormatDecimalToTwoPlaces rounds to two places; no check is made that the value was a
            // fraction.
            decimal normalizedValue = Value * 100;
            String returnValStr = TextHelper.FormatDecimalToTwoPlaces(normalizedValue) + "%";

            ExplanationResult result = new ExplanationResult();
            result.Level = DisplayLevel;
            result.Message = String.Format("Normalized {0}'s value of {1} to {2} and formatted for display as: {3}", ResultVariableName, Value, normalizedValue, returnValStr);
            result.CssClass = CssClass;

            // The formatted string is returned whether or not explain mode is on; only the
            // recording depends on it.
            Put(result);

            return returnValStr;
        }
    }
}
