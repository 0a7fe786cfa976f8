/*
 * Sort and where-group enums. The aliases let text such as "asc", "DESC" or "Forward" parse to the
 * same value. AnyLike and AnyNotLike are aliases of the And variants.
 */
using System.Web;

namespace Galsanex.Common.Lib.Linq
{
    public enum SortDirection { Ascending, Descending, None, ASC = Ascending, Asc = Ascending, asc = Ascending, ascending = Ascending, ASCENDING = Ascending, Forward = Ascending, DESC = Descending, Desc = Descending, descending = Descending, DESCENDING = Descending, NoSort = None }
    public enum WhereGroupOperator { And, Or, AndAnyLike, OrAnyLike, AndNot, OrNot, AndAnyNotLike, OrAnyNotLike, AnyLike = AndAnyLike, AnyNotLike = AndAnyNotLike }
}
