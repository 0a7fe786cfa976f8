/*
 * Accumulates ValidationResult entries and derives an overall outcome from their levels. The +
 * operators merge into the left operand and return it, and the WhileSuccessful helpers chain steps
 * that return collections, stopping at the first failure; the InTx variants complete a
 * read-committed transaction only when the chain succeeds. Success returns a fresh collection
 * seeded with a successful entry, so each chain starts from a passing state.
 */
using System;
using System.Web.Caching;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Galsanex.Common.Lib.Validation
{
    public class ValidationResultCollection
    {
        public ValidationResultCollection() { }

        /// <summary>
        /// Holds the message as one exception result, as CreateException does.
        /// </summary>
        public ValidationResultCollection(string message)
        {
            AddResult(new ValidationResult { Message = message, ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Exception });
        }

        public ValidationResultCollection(string InvalidField, string Message)
        {
            AddResult(InvalidField, Message);
        }

        /// <summary>
        /// Appends to target and returns that same collection, so a += r changes the collection a
        /// refers to.
        /// </summary>
        public static ValidationResultCollection operator +(ValidationResultCollection target, ValidationResult validation_result)
        {
            target.AddResult(validation_result);

            return target;
        }

        /// <summary>
        /// Joins the problem results as "PropertyCode: Message" or just Message, each followed by a
        /// comma and two spaces, trailing separator included; e.g. two results give "Name:
        /// required,  too long,  ".
        /// </summary>
        public Exception MakeNiceException()
        {
            var s = "";
            foreach (var result in ExceptionsWarningsAndFatals)
            {
                s = s + (!string.IsNullOrEmpty(result.PropertyCode) ? string.Format("{0}: {1}", result.PropertyCode, result.Message) : result.Message) + ",  ";
            }

            return new Exception(s);
        }

        public void AddResult(ValidationResult result)
        {
            ValidationResults.Add(result);
        }

        public static ValidationResultCollection With(ValidationResult result)
        {
            // Starts from Success, so the collection holds the successful entry plus result.
            var r = ValidationResultCollection.Success;
            r.AddResult(result);

            return r;
        }

        /// <summary>
        /// Only problem results are copied, and the prefix is set on the result objects themselves,
        /// so other_result sees the changed PropertyCode too; e.g. prefix "Address." turns "City"
        /// into "Address.City".
        /// </summary>
        public void AddWithPrefix(ValidationResultCollection other_result, string Prefix)
        {
            if (other_result == null) return;

            foreach (var result in other_result.ExceptionsWarningsAndFatals)
            {
                result.PropertyCode = Prefix + result.PropertyCode;
                this.AddResult(result);
            }
        }

        public void AddResult(string InvalidField, string Message)
        {
            AddResult(ValidationResult.InvalidField(InvalidField, Message));
        }

        /// <summary>
        /// The exception is first unwrapped by GetActualException; a type-load failure with loader
        /// exceptions is replaced by one listing each loader message followed by a &lt;br/&gt; tag.
        /// Only the message is kept, as an Exception-level result.
        /// </summary>
        public void Add(Exception ex)
        {
            ex = ex.GetActualException();

            if (ex is System.Reflection.ReflectionTypeLoadException)
            {
                var t = ex as System.Reflection.ReflectionTypeLoadException;
                var loader_exceptions = t.LoaderExceptions;
                if (loader_exceptions.Length > 0)
                {
                    var messages = "";
                    foreach (var loader_exception in loader_exceptions) messages += string.Format("{0}<br/>", loader_exception.Message);
                    ex = new Exception("Loader Exceptions:<br/> " + messages);
                }
            }

            AddResult(ValidationResult.Exception(ex.Message));
        }

        public List<ValidationResult> GetItems()
        {
            return ValidationResults;
        }

        public void SetItems(List<ValidationResult> results)
        {
            ValidationResults = results;
        }

        public static ValidationResultCollection Success
        {
            get
            {
                var o = new ValidationResultCollection();
                o.AddResult(ValidationResult.Successful);

                return o;
            }
        }

        /// <summary>
        /// Runs actions in order, merging each result into the running collection, and stops after
        /// the first that leaves it unsuccessful; e.g. steps returning ok, error, ok run only the
        /// first two. Null actions yields plain Success.
        /// </summary>
        public static ValidationResultCollection WhileSuccessful(params Func<ValidationResultCollection>[] actions)
        {
            ValidationResultCollection overall = ValidationResultCollection.Success;
            if (actions == null) return overall;

            foreach (var action in actions)
            {
                overall += action();

                if (!overall.WasSuccessful)
                {
                    break;
                }
            }

            return overall;
        }

        public static ValidationResultCollection WhileSuccessfulInTx(params Func<ValidationResultCollection>[] actions)
        {
            // Complete is called only when the chain succeeded; a failing step or a thrown
            // exception disposes the transaction uncompleted.
            using (var tx = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
            {
                var overall = ValidationResultCollection.WhileSuccessful(actions);
                if(overall.WasSuccessful) tx.Complete();

                return overall;
            }
        }

        /// <summary>
        /// Applies action to each item in order and returns at the first failure, skipping
        /// and_then_actions, which run through WhileSuccessful only after every item passed. A null
        /// list returns Success without running the follow-ups.
        /// </summary>
        public static ValidationResultCollection WhileSuccessfulForEach<T>(IEnumerable<T> list, Func<T, ValidationResultCollection> action, params Func<ValidationResultCollection>[] and_then_actions)
        {
            ValidationResultCollection overall = ValidationResultCollection.Success;
            if (list == null) return overall;

            foreach (var item in list)
            {
                overall += action(item);

                if (!overall.WasSuccessful) return overall;
            }

            if (overall.WasSuccessful) overall += WhileSuccessful(and_then_actions);

            return overall;
        }

        public static ValidationResultCollection WhileSuccessfulForEachInTx<T>(IEnumerable<T> list, Func<T, ValidationResultCollection> foreach_action, params Func<ValidationResultCollection>[] and_then_actions)
        {
          
            using (var tx = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
            {
                var overall = ValidationResultCollection.WhileSuccessfulForEach(list, foreach_action, and_then_actions);
                if(overall.WasSuccessful)tx.Complete();

                return overall;
            }
        }


        public static ValidationResultCollection CreateException(string message)
        {
            var col = new ValidationResultCollection();
            col.AddResult(new ValidationResult { Message = message, ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Exception });

            return col;
        }


        /// <summary>
        /// Keeps every entry whose level is neither Informational nor Successfull.
        /// </summary>
        public List<ValidationResult> ExceptionsWarningsAndFatals
        {
            get
            {
                var list = new List<ValidationResult>();
                foreach (var result in ValidationResults) if (result.ResultWarningLevel != ValidationResult.ValidateResultWarningLevelEnum.Informational && result.ResultWarningLevel != ValidationResult.ValidateResultWarningLevelEnum.Successfull) list.Add(result);

                return list;
            }
        }

        /// <summary>
        /// Only Exception, Fatal and RequiresConfirmation levels fail; every other level, and an
        /// empty collection, count as success.
        /// </summary>
        public bool WasSuccessful
        {
            get
            {
                foreach (var result in ValidationResults)
                {
                    if (result.ResultWarningLevel == ValidationResult.ValidateResultWarningLevelEnum.Exception || result.ResultWarningLevel == ValidationResult.ValidateResultWarningLevelEnum.Fatal || result.ResultWarningLevel == ValidationResult.ValidateResultWarningLevelEnum.RequiresConfirmation) return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Copies into left only the right entries whose level is neither the enum's zero value nor
        /// Informational, and returns left; Message and Data come from right only when left's are
        /// empty or null.
        /// </summary>
        public static ValidationResultCollection operator +(ValidationResultCollection left, ValidationResultCollection right)
        {
            foreach(var r in right.ValidationResults)
            {
                if (r.ResultWarningLevel != 0 && r.ResultWarningLevel != ValidationResult.ValidateResultWarningLevelEnum.Informational)
                {
                    left.AddResult(r);
                }
            }

            if (!string.IsNullOrEmpty(right.Message) && string.IsNullOrEmpty(left.Message)) left.Message = right.Message;
            if (left.Data == null && right.Data != null) left.Data = right.Data;

            return left;
        }

        public string Message { get; set; }
        public string ParentID { get; set; }
        public object Data { get; set; }

        private List<ValidationResult> ValidationResults = new List<ValidationResult>();
    }
}
