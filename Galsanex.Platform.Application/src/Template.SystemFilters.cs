/*
 * Declares Template's nested SystemFilters class, which has no members and so adds no filters of
 * its own.
 */
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using System.Linq.Expressions;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Views;
using System.Transactions;

namespace Galsanex.Platform.Application
{
    public partial class Template
    {
        public class SystemFilters
        {
        }
    }
}
