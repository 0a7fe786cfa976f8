using System;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

using Galsanex.Platform.Application.Data;

using System.Transactions;

using System.Data;
using System.Data.Linq;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public partial class PaymentTypeCheck
    {
        public partial class App : GalsanexCrudApplicationLogic<PaymentTypeCheck, tw_PaymentTypeCheck, Full, Guid, App>
        {
        	
			/// <summary>
			/// Adds the PaymentID filter to the passed modifier, so the caller's modifier is
			/// changed. A null modifier is replaced with a new one.
			/// </summary>
			public static PagedResult<Full> GetByPaymentID(Guid PaymentID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("PaymentID", "System.Guid", PaymentID.ToString()));
				return Search(modifier);
			}
			
			public static PaymentTypeCheck NewWithPaymentID(Guid PaymentID)
			{
				var newobj = New(new ParameterDictionary().AddTo("PaymentID", PaymentID));
				return newobj;
			}
			
			/// <summary>
			/// Get returning null means this is a create. When check numbers are mandatory, the
			/// call fails before saving in two cases: a create without a number, or an edit that
			/// leaves the number empty. An edit of a record holding "1001" that omits
			/// CheckNumber passes.
			/// </summary>
			public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
			{
				var payment_check = Get(PrimaryKeyID);

				if (!ClientSettingBase<bool, ClientSettings.PaymentCheckNumberOptional>.GetValue())
				{
					var check_number = Changes.GetValueOr<string>("CheckNumber", null);
					if (
						(payment_check == null && string.IsNullOrEmpty(check_number)) ||
						(payment_check != null &&
							string.IsNullOrEmpty(Changes.GetValueOr<string>("CheckNumber", payment_check.CheckNumber))
						)
					)
					{
						var results = ValidationResultCollection.Success;
						results.AddResult("CheckNumber", "Check Number is required.");
						return results;
					}
				}
				else
                {

					// Optional case: a create with no check number stores "" rather than null.
					if (payment_check == null && Changes.GetValueOr<string>("CheckNumber", null) == null)
						Changes["CheckNumber"] = "";
                }

				// Called through the base type, because a bare Update here would bind to this
				// method and recurse.
				return GalsanexCrudApplicationLogic<PaymentTypeCheck, tw_PaymentTypeCheck, Full, Guid, App>.Update(PrimaryKeyID, Changes);
			}
        }
    }
}
