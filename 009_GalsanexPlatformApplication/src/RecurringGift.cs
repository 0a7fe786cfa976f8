using System.Linq.Expressions;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;


using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;

using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Data.ViewModels;

using Galsanex.Platform.Common.Lib.QuickBooksOnline;
using Intuit.Ipp.LinqExtender;
using Intuit.Ipp.Data;

namespace Galsanex.Platform.Application
{
    public partial class RecurringGift : IInvoiceable, IStatusField
    {

    }
}
