/*
 * Sorts a query on one property through Dynamic LINQ's string-based OrderBy.
 */
using System.Linq;
using System.Linq.Dynamic;

namespace Galsanex.Common.Lib.Linq
{
    public class SortBy
    {
        public string PropertyName { get; set; }
        public SortDirection Direction { get; set; }

        public static SortBy DESC(string property_name)
        {
            return new SortBy { PropertyName = property_name, Direction = SortDirection.Descending };
        }

        public IQueryable<T> Apply<T>(IQueryable<T> query)
        {
            // Any direction other than Ascending yields DESC; e.g. PropertyName "Created" with
            // Descending gives "Created DESC".
            var s = string.Format("{0} {1}", PropertyName, Direction == SortDirection.Ascending ? "ASC" : "DESC");

            return query.OrderBy(s).AsQueryable();
        }
    }
}
