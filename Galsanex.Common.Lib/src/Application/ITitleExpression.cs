/*
 * Supplies an expression, built against a data context, that maps a Tdata entity to a title
 * string.
 */
using System;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Web;

namespace Galsanex.Common.Lib.Application
{
    public interface ITitleExpression<Tdata> where Tdata : class
    {
        Expression<Func<Tdata, string>> GetTitleExpression(DataContext ctx);
    }
}
