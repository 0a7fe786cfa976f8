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
            // The empty GUID is used on each call, so every call returns the same value for
            // this entry.
            items.Add(new PickListItem("Default (No requirements)", Guid.Empty.ToString()));
            return items;
        }
    }
}
