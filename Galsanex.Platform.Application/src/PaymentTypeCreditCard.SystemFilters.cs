/*
 * Holds the system filter set for PaymentTypeCreditCard; this part declares only a parameterless
 * constructor and no filters.
 */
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
		public partial class SystemFilters
		{
			public SystemFilters()
			{
			}
		}
	}
}
