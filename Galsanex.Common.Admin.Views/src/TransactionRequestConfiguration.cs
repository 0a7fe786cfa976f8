/*
 * Runs a list of action requests in order through InvokeTransactionally and writes one combined
 * JSON result. A request's failures are added when its validations were unsuccessful or, if it has
 * none, when its Failure flag is set with a message. The individual results themselves are not
 * returned.
 */
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Common.Admin.Views
{
    public class TransactionRequestConfiguration
    {
        #region Member Variables
        public List<ActionRequestConfiguration> Transactions{ get; set; }
        #endregion
        #region Methods
        public void WriteResultToResponse(HttpContext context)
        {
            ValidateParameter.EnsureObjectIsNotNull<TransactionRequestConfiguration>(context, "context", "WriteResultToResponse", true);
            ValidationResultCollection colle = ValidationResultCollection.Success;
            bool hasError = false;
            // Requests run in list order; a null result adds nothing, and an exception from any
            // request stops the loop before anything is written here.
            foreach (var tt in this.Transactions)
            {
                var result = tt.InvokeTransactionally(context);

                if (result != null)
                {
                    var coll = result.Validations;
                    if (coll != null)
                    {
                        if (!coll.WasSuccessful)
                        {
                            colle += coll;
                            hasError = true;
                        }
                    } else
                    if (result.Failure)
                    {
                        colle += ValidationResultCollection.CreateException(result.FailureMessage);
                        hasError = true;
                    }
                }
            }
            ResultConfiguration compiledResult = new ResultConfiguration(colle);
            compiledResult.WriteJson(context.Response.Output);
        }
        #endregion
    }
}
