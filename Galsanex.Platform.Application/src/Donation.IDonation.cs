using System.Linq.Expressions;
using System.Transactions;
using System.Linq.Dynamic;


using Galsanex.Common.Lib;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;


namespace Galsanex.Platform.Application
{
    public partial class Donation : IDonation
    {

    }
}
