/*
 * Creates a TransactionScope that joins an ambient transaction or starts a new one, with
 * read-committed isolation and a ten-minute timeout.
 */
using System;
using System.Transactions;
namespace Galsanex.Common.Lib
{
    public static class TransactionHelper
    {
        public static TransactionScope NewReadCommitted()
        {
            return new TransactionScope(TransactionScopeOption.Required,
                    new TransactionOptions()
                    {
                        IsolationLevel = IsolationLevel.ReadCommitted,
                        Timeout = new TimeSpan(0, 10, 0)
                    });
        }
    }
}
