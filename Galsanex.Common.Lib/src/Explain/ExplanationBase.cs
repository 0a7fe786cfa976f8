using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Common.Lib.Explain
{
    /// <summary>
    /// Provides the ability to record explanations of how values in the system were calculated.
    /// The environment must be set to explain mode
    /// </summary>
    public class ExplanationBase
    {
        /// <summary>
        /// Both keys live in HttpContext.Items, so explanations and the mode flag last for one
        /// request only.
        /// </summary>
        private const string _explanations_key = "EXPLANATIONS";
        private const string _explain_mode_flag = "__EXPLAIN_MODE_IS_GO";

        /// <summary>
        /// Retrieves all recorded explanations	
        /// </summary>
        /// <returns></returns>
        public static List<ExplanationResult> RetrieveExplanations()
        {
            // Outside a request, for example on a background thread, there is nothing to read and
            // the result is null.
            if (HttpContext.Current != null)
            {
                return HttpContext.Current.Items[_explanations_key] as List<ExplanationResult>;
            }

            return null;
        }
        /// <summary>
        /// Saves an explanation result in the context
        /// </summary>
        /// <param name="Result"></param>
        public static void Put(ExplanationResult Result)
        {
            // Outside explain mode nothing is stored, so the explain helpers can stay in
            // production code and only cost the work of building their message.
            if (!InExplainMode)
                return;

            // The list is created lazily on the first Put of a request; later calls append to the
            // same list.
            List<ExplanationResult> results = RetrieveExplanations() ?? new List<ExplanationResult>();
            results.Add(Result);

            HttpContext.Current.Items[_explanations_key] = results;
        }


        /// <summary>
        /// Puts the current context in explanation mode, which tells the application to
        /// record explanations for attachment to API responses.
        /// </summary>
        /// <param name="Context"></param>
        public static void BeginExplainMode(HttpContext Context)
        {
            // Only this request is affected, and the mode stays on until the request ends.
            Context.Items[_explain_mode_flag] = true;
        }

        public static bool InExplainMode 
        {
            get
            {
                // The cast to bool? makes a missing flag read as false rather than throwing.
                return HttpContext.Current != null && (bool?)HttpContext.Current.Items[_explain_mode_flag] == true;
            }
        }

    }

    /// <summary>
    /// An explanation item
    /// </summary>
    public class ExplanationResult
    {
        /// <summary>
        /// The Explanation
        /// </summary>
        public String Message { get; set; }
        /// <summary>
        /// Does the explanation contain a calculation?
        /// </summary>
        public Boolean HasCalculation { get; set; }
        /// <summary>
        /// Name of the variable being calculated
        /// </summary>
        public String CalculatingVariableName { get; set; }
        /// <summary>
        /// The formula used to calculate teh value
        /// </summary>
        public String Formula { get; set; }
        /// <summary>
        /// The full math expressions for the calculation
        /// </summary>
        public String Maths { get; set; }
        /// <summary>
        /// Preferred indent level for display
        /// </summary>
        public int Level { get; set; }
        /// <summary>
        /// The explanation result's CSS class
        /// </summary>
        public string CssClass { get; set; }
    }

}

namespace Galsanex.Common.Lib.Explain
{
    /// <summary>
    /// Provides the ability to explain how a particular decimal value was 
    /// calculated.
    /// 
    /// Usage:
    /// 
    /// If my Math.Round calculation looks like: Math.Round(_score_possible, 2),
    /// 
    /// then I call the explain version of this function by replacing it with:
    /// 
    /// 
    /// Explain.DoMath.Now("_score_possible", 4, (a, b) => Math.Round(a, (int)b), _score_possible, 2)
    /// 
    /// 
    /// </summary>
    public class DoMath : ExplanationBase
    {
        /// <summary>
        /// Explains how the value of our math was obtained
        /// </summary>
        /// <param name="resultVariableName">The name of the variable we're assigning the value to</param>
        /// <param name="level">Level of the explanation data</param>
        /// <param name="Lambda">The execution to run</param>
        /// <param name="Parameter1">Left-hand property of the math expression</param>
        /// <param name="Parameter2">Right-hand property of the math expression</param>
        /// <returns></returns>
        /// <summary>
        /// The generic form callers write (DoMath.Now&lt;decimal, decimal&gt;(name:, displayLevel:,
        /// mathFunction:, parameters:)): the two parameters are converted and handed to the
        /// Decimal or Int32 form above.
        /// </summary>
        public static TResult Now<T, TResult>(string name, int displayLevel, System.Linq.Expressions.Expression<Func<T, T, TResult>> mathFunction, object[] parameters)
        {
            if (mathFunction is System.Linq.Expressions.Expression<Func<Decimal, Decimal, Decimal>> d)
                return (TResult)(object)Now(name, displayLevel, d, Convert.ToDecimal(parameters[0]), Convert.ToDecimal(parameters[1]));
            if (mathFunction is System.Linq.Expressions.Expression<Func<Int32, Int32, Int32>> i)
                return (TResult)(object)Now(name, displayLevel, i, Convert.ToInt32(parameters[0]), Convert.ToInt32(parameters[1]));
            throw new NotSupportedException("DoMath.Now supports Decimal and Int32 math only.");
        }
        public static Decimal Now(string ResultVariableName, int Level, System.Linq.Expressions.Expression<Func<Decimal, Decimal, Decimal>> Lambda, Decimal Parameter1, Decimal Parameter2)
        {

            // The expression is compiled on every call, which costs far more than calling the
            // lambda directly; keep these helpers out of tight loops.
            Func<Decimal, Decimal, Decimal> func = Lambda.Compile();
            Decimal returnVal = func(Parameter1, Parameter2);
            String returnValStr = Convert.ToString(returnVal);

            // The body text is the expression tree's own rendering, for example "Round(a,
            // Convert(b))" for the usage shown above.
            string mainMath = (Lambda.Body).ToString();
            string mathReplace = mainMath;

            string parameter1 = Lambda.Parameters[0].Name;
            string parameter2 = Lambda.Parameters[1].Name;

            // When one parameter name contains the other, as with "ab" and "b", the longer name
            // must be replaced first, or replacing "b" would corrupt "ab".
            if (parameter1.Contains(parameter2))
            {
                // This is a plain text replace, so a parameter name that also appears inside a
                // method name, such as "a" in "Round", gets replaced there as well.
                mathReplace = mathReplace.Replace(parameter1, Convert.ToString(Parameter1))
                                         .Replace(parameter2, Convert.ToString(Parameter2));
            }
            else
            {
                mathReplace = mathReplace.Replace(parameter2, Convert.ToString(Parameter2))
                                         .Replace(parameter1, Convert.ToString(Parameter1));
            }

            // Save Explanation
            Put(new ExplanationResult
            {
                HasCalculation = true,
                Maths = String.Format("{0} = {1}", mathReplace, returnVal),
                Formula = String.Format("{0} = {1}", mainMath, ResultVariableName),
                Message = "Calculated a value.",
                CalculatingVariableName = ResultVariableName,
                Level = Level,
                CssClass = "tw-explain-gradebook-calculation-box"
            });


            return returnVal;
        }
        /// <summary>
        /// Explains how the value of our math was obtained
        /// </summary>
        /// <param name="resultVariableName">The name of the variable we're assigning the value to</param>
        /// <param name="level">Level of the explanation data</param>
        /// <param name="Lambda">The execution to run</param>
        /// <param name="Parameter1">Left-hand property of the math expression</param>
        /// <param name="Parameter2">Right-hand property of the math expression</param>
        /// <returns></returns>
        public static Int32 Now(string ResultVariableName, int Level, System.Linq.Expressions.Expression<Func<Int32, Int32, Int32>> Lambda, Int32 Parameter1, Int32 Parameter2)
        {

            Func<Int32, Int32, Int32> func = Lambda.Compile();
            Int32 returnVal = func(Parameter1, Parameter2);
            String returnValStr = Convert.ToString(returnVal);

            string mainMath = (Lambda.Body).ToString();
            string mathReplace = mainMath;

            string parameter1 = Lambda.Parameters[0].Name;
            string parameter2 = Lambda.Parameters[1].Name;

            // The same ordering rule as the decimal overload applies: the longer, containing name
            // is replaced first.
            if (parameter1.Contains(parameter2))
            {
                mathReplace = mathReplace.Replace(parameter1, Convert.ToString(Parameter1))
                                         .Replace(parameter2, Convert.ToString(Parameter2));
            }
            else
            {
                mathReplace = mathReplace.Replace(parameter2, Convert.ToString(Parameter2))
                                         .Replace(parameter1, Convert.ToString(Parameter1));
            }

            // Save Explanation
            Put(new ExplanationResult
            {
                HasCalculation = true,
                Maths = String.Format("{0} = {1}", mathReplace, returnVal),
                Formula = String.Format("{0} = {1}", mainMath, ResultVariableName),
                Message = "Calculated a value.",
                CalculatingVariableName = ResultVariableName,
                Level = Level,
                CssClass = "tw-explain-gradebook-calculation-box"
            });


            return returnVal;
        }
    }
}
