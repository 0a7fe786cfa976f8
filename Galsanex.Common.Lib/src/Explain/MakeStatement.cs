using System;
using System.Web;

namespace Galsanex.Common.Lib.Explain
{
    /// <summary>
    /// Provides the ability to explain that a particular decision was 
    /// made at this moment.
    /// 
    /// Usage:
    /// 
    /// I call the Explain version of this function by calling:
    /// 
    /// Explain.MakeStatement.Now(0, "", "Value was: {0}", 123);
    /// 
    /// Where the first parameter determines output nesting, the next param controls CSS class, and the format is your message.
    /// The last param contains any additional format parameters
    /// </summary>
    public class MakeStatement : ExplanationBase
    {
        /// <summary>
        /// Makes a statement to explain that a function was called.
        /// </summary>
        /// <param name="Level"></param>
        /// <param name="CssClass"></param>
        /// <param name="Message"></param>
        /// <param name="FormatVars"></param>
        public static void Now(int Level, string CssClass, string Message, params object[] FormatVars)
        {
            // String.Format runs even when explain mode is off, so a message with literal braces
            // throws a FormatException either way.
            Put(new ExplanationResult
            {
                Message = String.Format(Message, FormatVars),
                Level = Level,
                CssClass = CssClass
            });
        }
    }
}
