/*
 * Lists, by full name, every type in the assembly that defines Person and derives from
 * ViewConfiguration. The full name serves as both label and value.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Galsanex.Platform.Application
{
    public class GalsanexPlatformApplicationViewsPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> items = new List<PickListItem>();

            // IsSubclassOf counts indirect subclasses but excludes ViewConfiguration itself.
            // Sorting uses the short Name, while items show the full name.
            IOrderedEnumerable<Type> types = from t in Assembly.GetAssembly( typeof( Person ) ).GetTypes() where t.IsSubclassOf( typeof( ViewConfiguration ) ) orderby t.Name select t;

            foreach (Type t in types)
                items.Add( new PickListItem( t.GetFullName(), t.GetFullName() ) );

            return items;
        }
    }
}
