/*
 * Computes the next sort value for a new row as the largest existing OrderPropertyName value plus
 * 10, optionally counting only rows that share a parent.
 */
using System;
using System.Data.Linq;
using System.Linq;
using System.Linq.Dynamic;
using System.Reflection;

namespace Galsanex.Common.Lib.Application
{
    public class OrderedTrait : TraitAttribute
    {
        public string OrderPropertyName = "Order";
        public string OrderPerParentPropertyName = null;
        public OrderedTrait() { }
        public OrderedTrait(string OrderPerParentPropertyName) { this.OrderPerParentPropertyName = OrderPerParentPropertyName; }
        public OrderedTrait(string OrderPerParentPropertyName, string OrderPropertyName)
        {
            this.OrderPerParentPropertyName = OrderPerParentPropertyName;
            this.OrderPropertyName = OrderPropertyName;
        }

        public virtual Int32 GetNextOrder<Tdata>(Table<Tdata> things, Guid? OrderByID) where Tdata : class
        {
            Type data_type = typeof(Tdata);
           
            var ret = 0;

            var the_orderby_parentID = !string.IsNullOrEmpty(OrderPerParentPropertyName) ? data_type.GetProperty(OrderPerParentPropertyName) : null;

            // The per-parent query runs when a parent id is given, or when no id is given but the
            // parent column is nullable. In the second case it selects rows whose parent is null.
            if (!string.IsNullOrEmpty(OrderPerParentPropertyName) && (OrderByID.HasValue || (!OrderByID.HasValue && the_orderby_parentID.PropertyType.IsGenericType && the_orderby_parentID.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))))
            {
                // For example, rows under the parent with orders 10, 20 and 30 give a maximum of
                // 30 and a result of 40.
                var items = !OrderByID.HasValue ? things.Where(OrderPerParentPropertyName + " = null").Select(OrderPropertyName) :
                    things.Where(OrderPerParentPropertyName + " = @0", OrderByID.Value).Select(OrderPropertyName);

                foreach (var o in items)
                {
                    // Converted to Int32, as in the branch below.
                    var v = Convert.ToInt32(o);
                    if (v > ret)
                        ret = v;
                }
            }
            else
            {
                // A parent property is named, but no id is given and the column is not nullable,
                // so the method returns 10 without querying.
                if (!string.IsNullOrEmpty(OrderPerParentPropertyName))
                    return 10;
                var items = things.Select(OrderPropertyName);


                foreach (var o in items)
                {
                    var v = Convert.ToInt32(o);
                    if (v > ret)
                        ret = v;
                }
            }

            // An empty set leaves ret at 0, so the first item gets 10.
            return ret + 10;
        }
    }
}
