/*
 * Takes a query over TFull and a data context, and returns a further-narrowed query rather than
 * results.
 */
using System.Data.Linq;
using System.Linq;
using System.Web;

namespace Galsanex.Common.Lib.Application
{    
    public interface IUserAware<TFull>  where TFull :class
    {
           IQueryable<TFull> ApplyUserAwareExpression(DataContext Context, IQueryable<TFull> Query);
    }
}
