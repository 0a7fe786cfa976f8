/*
 * Adds Payment-scoped helpers to the PaymentTypeCreditCard CRUD logic. GetByPaymentID lists one
 * payment's card records through the inherited Search, and NewWithPaymentID creates a new record
 * with PaymentID already set.
 */
using System;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

using Galsanex.Platform.Application.Data;

using System.Transactions;

using System.Data.Linq;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public partial class PaymentTypeCreditCard
    {
        public partial class App : GalsanexCrudApplicationLogic<PaymentTypeCreditCard, tw_PaymentTypeCreditCard, Full, Guid, App>
        {
        	
			public static PagedResult<Full> GetByPaymentID(Guid PaymentID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				// A modifier passed in by the caller is changed in place: it keeps its other
				// filters and gains this PaymentID filter.
				modifier.AddColumnFilter(new ColumnFilter("PaymentID", "System.Guid", PaymentID.ToString()));
				return Search(modifier);
			}
			
			public static PaymentTypeCreditCard NewWithPaymentID(Guid PaymentID)
			{
				var newobj = New(new ParameterDictionary().AddTo("PaymentID", PaymentID));
				return newobj;
			}
        }
    }
}
