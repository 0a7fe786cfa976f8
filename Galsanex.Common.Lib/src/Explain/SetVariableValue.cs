using System;
using System.Linq;
using System.Web;

namespace Galsanex.Common.Lib.Explain
{
    /// <summary>
    /// Provides the ability to explain how a particular variable arrived
    /// at a particular value.
    /// 
    /// Usage:
    /// 
    /// If my code was: bool isValid = ResultIn.Success;
    /// 
    /// 
    /// Then I call the Explain version of this function by calling:
    /// 
    /// 
    /// bool isValid = Explain.SetVariableValue.SetValueAndExplain(0, "bool isValid", ResultIn.Success, "Determined from ResultIn");
    /// 
    /// Where the first parameter determines output nesting, the variable name being set, the value being set, and finally
    /// an explanation as to how the value was determined.
    /// </summary>
    public class SetVariableValue : ExplanationBase
    {
        /// <summary>
        /// Sets the variable to the provided value while also recording an explanation on how the value was obtained.
        /// </summary>
        /// <typeparam name="T">Type of value being set</typeparam>
        /// <param name="Level">Level of the explanation data</param>
        /// <param name="VariableNameSet">The variable being set to the value</param>
        /// <param name="Value">Value the variable is being set to by whatever operation is invoked</param>
        /// <param name="Message">Explanation of how the value was determined</param>
        /// <returns></returns>
        public static T SetValueAndExplain<T>(int Level, string VariableNameSet, T Value, string Message)
        {
            // The value is returned unchanged, so wrapping an assignment in this call never
            // changes what the variable is set to.
            Put(new ExplanationResult { Message = String.Format("{0}: {1}={2}", Message, VariableNameSet, Value), Level = Level });

            return Value;
        }
    }
}
