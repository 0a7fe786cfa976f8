using System;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    public static partial class GeneralImports
    {
        public const string InternalSystemName = "Internal";

        /// <summary>
        /// Adds the comma-separated tags of TagsList to the parent (existing tag joins are kept).
        /// Nothing is saved unless Commit is true; either way the tags are logged on the line item.
        /// </summary>
        public static ValidationResultCollection ReconcileTags(string TagsList, Guid ParentID, int ParentSystemClassID, string ParentTitle, ImportLogLineItem LineItem, bool Commit)
        {
            var result = ValidationResultCollection.Success;
            if (string.IsNullOrEmpty(TagsList))
                return result;
            var TagNames = TagsList.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (Commit)
                result += Tag.App.ReconcileTagsFor(ParentID, ParentSystemClassID, TagNames);
            var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
            action.ActionTaken = string.Format("Tagged {0} with {1}.", ParentTitle, string.Join(", ", TagNames));
            action.Resolved = true;
            ImportLogLineItemAction.App.Update(action);
            return result;
        }

        /// <summary>
        /// Returns true only when the result carries errors and an unresolved exception action was
        /// saved against the line item. A null or successful result returns false.
        /// </summary>
        public static bool EvaluateResultAndAddActionIfNecessary(ValidationResultCollection Result, ImportLogLineItem LineItem, string ErrorActionDescription)
        {

            // Throttling runs before the result check, so every call pauses during business hours,
            // even successful ones.
            RestIfNecessary();

            if (Result == null || Result.WasSuccessful)
                return false;

            string ActionTaken = "";

            foreach (var Result1 in Result.ExceptionsWarningsAndFatals)
            {
                if (ActionTaken != "")
                    ActionTaken += ", ";

                if (!string.IsNullOrEmpty(Result1.PropertyCode))
                    ActionTaken += string.Format("{0}: {1}", Result1.PropertyCode, Result1.Message);
                else
                    ActionTaken += Result1.Message;
            }
            ActionTaken = string.Format("<h2>Errors occurred while {0}:</h2> {1}", ErrorActionDescription, ActionTaken);

            //Add an Action
            var LineItemAction = ImportLogLineItemAction.App.New();
            LineItemAction.ImportLogLineItemID = LineItem.ImportLogLineItemID;
            LineItemAction.Resolved = false;
            LineItemAction.Exception = true;
            LineItemAction.ActionTaken = ActionTaken;

            //Save, etc.
            var LineItemActionResult = ImportLogLineItemAction.App.Update(LineItemAction);

            // Stops the import with an exception, because errors that cannot be recorded would
            // otherwise be lost.
            if (!LineItemActionResult.WasSuccessful)
                throw new Exception("I am unable to save ImportLogLineItemActions, please resolve this before doing further imports: " + LineItemActionResult.ExceptionsWarningsAndFatals[0].Message);

            return true;
        }

        /// <summary>
        /// Runs the validation with the finder's values as parameters. It records failures the same
        /// way as above, but also shows each property's current value.
        /// </summary>
        public static bool Validate<T, F>(Func<T, ParameterDictionary, ValidationResultCollection> ValidationMethod, T ObjectToValidate, F Finder, ImportLogLineItem LineItem, string ErrorActionDescription)
        {
            var Parameters = new ParameterDictionary(Finder.AsDictionary());

            var Result = ValidationMethod(ObjectToValidate, Parameters);

            if (Result.WasSuccessful)
                return false;

            string ActionTaken = "";

            foreach (var Result1 in Result.ExceptionsWarningsAndFatals)
            {
                var PropertyName = Result1.PropertyCode;
                if(!string.IsNullOrEmpty(PropertyName))
                {
                    var Value = "";

                    // Property codes that match no public property of T are shown without a value.
                    var Property = typeof(T).GetProperty(PropertyName);
                    if (Property != null)
                    {
                        Value = Convert.ToString(Property.GetValue(ObjectToValidate));
                        if(string.IsNullOrEmpty(Value))
                            Value = "*empty*";

                        PropertyName = string.Format("{0} ({1})", PropertyName, Value);
                    }

                    ActionTaken += string.Format("<h4>{0}: {1}</h4>", PropertyName, Result1.Message, Value);
                }
                else
                    ActionTaken += Result1.Message;
            }
            ActionTaken = string.Format("<h2>Validations occurred on {0}:</h2>{1}", ErrorActionDescription, ActionTaken);

            //Add an Action
            var LineItemAction = ImportLogLineItemAction.App.New();
            LineItemAction.ImportLogLineItemID = LineItem.ImportLogLineItemID;
            LineItemAction.Resolved = false;
            LineItemAction.Exception = true;
            LineItemAction.ActionTaken = ActionTaken;

            //Save, etc.
            var LineItemActionResult = ImportLogLineItemAction.App.Update(LineItemAction);

            if (!LineItemActionResult.WasSuccessful)
                throw new Exception("I am unable to save ImportLogLineItemActions, please resolve this before doing further imports: " + LineItemActionResult.ExceptionsWarningsAndFatals[0].Message);

            return true;
        }

        /// <summary>
        /// Maps by first letters, ignoring case: "Female" gives "F", "male" gives "M", "nb" gives
        /// "NB". Anything else, or null or empty, gives "".
        /// </summary>
        public static string DeriveGender(string FinderGender)
        {
            if (string.IsNullOrEmpty(FinderGender))
                return "";
            else if (FinderGender.ToLower().StartsWith("f"))
                return "F";
            else if (FinderGender.ToLower().StartsWith("m"))
                return "M";
            else if (FinderGender.ToLower().StartsWith("nb"))
                return "NB";
            else
                return "";
        }

        public static void RestIfNecessary()
        {
            if (ImportHelper.DuringBusinessHours)
                System.Threading.Thread.Sleep(100);
        }

        /// <summary>
        /// Cleans one imported value. At most one rule applies because the checks are chained. The
        /// result is trimmed.
        /// </summary>
        public static string ScrubValue(object Value)
        {
            var Value1 = Convert.ToString(Value);

            if (Value1 == null)
                return null;

            var Value1Lower = Value1.ToLower();

            // This match is case-sensitive, while the yes/no checks below ignore case.
            if (Value1 == "Not Entered")
                Value1 = "";
            else if (Value1.EndsWith("12:00:00 AM"))
                Value1 = Value1.Replace("12:00:00 AM", "");
            else if (Value1.EndsWith("12:00:00 PM"))
                Value1 = Value1.Replace("12:00:00 PM", "");
            else if (Value1Lower == "yes")
                Value1 = "true";
            else if (Value1Lower == "no")
                Value1 = "false";

            return Value1.Trim();
        }

        /// <summary>
        /// Only "true", "1" or "yes", in any case, count as true. Every other value, including "y",
        /// is false.
        /// </summary>
        public static bool ScrubBoolValue(object Value)
        {
            var Value1 = Convert.ToString(Value);

            if (Value1 == null)
                return false;

            var Value1Lower = Value1.ToLower();

            if (Value1Lower == "true" || Value1Lower == "1" || Value1Lower == "yes")
                return true;

            return false;
        }

        public static bool HasValue(string Value)
        {
            return !string.IsNullOrEmpty(Value);
        }

        /// <summary>
        /// Turns the "Delete Value" marker into an empty string. Null and empty values come back
        /// unchanged.
        /// </summary>
        public static string AdjustValue(string Value)
        {
            if (string.IsNullOrEmpty(Value))
            {
                return Value;
            }
            else
            {
                if (Value == "Delete Value")
                {
                    Value = "";
                }

                return Value;
            }
        }
    }
}
