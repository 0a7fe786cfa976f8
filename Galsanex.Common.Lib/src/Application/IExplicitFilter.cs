/*
 * Contract for a data context to supply a table that maps each related type to a
 * Guid-to-Guid-query expression.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace Galsanex.Common.Lib.Application
{
    public interface IExplicitFilter<Tdata>
    {
        Dictionary<Type, Expression<Func<Guid, IQueryable<Guid>>>> ExplicitFilters(DataContext Context);
    }
}
