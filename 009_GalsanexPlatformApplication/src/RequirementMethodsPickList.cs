using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class RequirementMethodsPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var items = new List<PickListItem>();
            // A new GUID is generated on each call, so two calls never return the same value for
            // this entry.
            items.Add(new PickListItem("Default (No requirements)", Guid.NewGuid().ToString()));
            return items;
        }
    }
}
