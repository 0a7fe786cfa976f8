using System.Web;

namespace Galsanex.Common.Lib.Linq
{
    public enum SortDirection { Ascending, Descending, None }
    /// <summary>
    /// The AnyLike and Not variants change how the group's conditions are combined.
    /// </summary>
    public enum WhereGroupOperator { And, Or, AndAnyLike, OrAnyLike, AndNot, OrNot, AndAnyNotLike, OrAnyNotLike }
}
