using System.Linq.Expressions;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;


using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;

using Galsanex.Platform.Application.Data;


namespace Galsanex.Platform.Application
{
    public partial class RecurringGift : IInvoiceable, IStatusField
    {

    }
}
