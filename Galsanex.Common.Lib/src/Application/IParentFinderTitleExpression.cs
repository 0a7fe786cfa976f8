/*
 * Supplies an expression, built against a data context, that maps a Tdata entity to a
 * parent-finder title.
 */
using System;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Web;

namespace Galsanex.Common.Lib.Application
{
    public interface IParentFinderTitleExpression<Tdata> where Tdata : class
    {
        Expression<Func<Tdata, string>> GetParentFinderTitleExpression(DataContext Context);
    }
}
