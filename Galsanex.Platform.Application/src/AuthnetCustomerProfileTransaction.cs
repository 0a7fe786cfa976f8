using System;

using Galsanex.Common.AuthNet.Lib;

namespace Galsanex.Platform.Application
{
    public class AuthnetCustomerProfileTransaction
    {
        //when/if we want to add profile information to the transaction we simply need to add it to this
        //class

        public AuthnetCustomerProfileTransaction()
        {
            this.Transaction = new Galsanex.Common.AuthNet.Lib.CustomerProfileTransaction();
        }

        /// <summary>
        /// Runs at most once per instance, since TransactionCanceled guards both the void and the
        /// logging, so later calls do nothing.
        /// </summary>
        public void CancelTransaction(string AuthnetErrorInfo = null)
        {
            //Cancelling the transaction means calling the Void Transaction nethod in the authnet lib
            //for the transaction that we currently have and logging the error

            if (!TransactionCanceled)
            {
                var AuthorizeNetError = Galsanex.Common.AuthNet.Lib.CustomerProfileActions.CancelTransaction(Transaction);

                if (!String.IsNullOrEmpty(AuthorizeNetError))
                    Transaction.Result.AddResult("Authnet Rollback", AuthorizeNetError);

                // Logs when the void returned an error, or the result already holds a failure or a
                // message. The caller's error info is added only in that case, so a clean void
                // with an empty result logs nothing.
                if (!String.IsNullOrEmpty(AuthorizeNetError) || !Transaction.Result.WasSuccessful || !String.IsNullOrEmpty(Transaction.Result.Message))
                {
                    if (!String.IsNullOrEmpty(AuthnetErrorInfo))
                        Transaction.Result.AddResult("Authnet error Info", (AuthnetErrorInfo));

                    SystemLog.App.LogResults("Errors Encountered while performing an Authorize.net Transaction", Transaction.Result);
                }

                // Set even when the void failed, so a later call never retries it.
                TransactionCanceled = true;
            }


        }

        public Common.AuthNet.Lib.CustomerProfileTransaction Transaction { get; set; }

        private bool TransactionCanceled { get; set; }
    }
}
