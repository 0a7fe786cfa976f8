/*
 * Lists the filter methods that SystemFilter finds for the type behind a system class id. Each
 * method is labelled by its attribute title or its capitalised name. As in the custom filter list,
 * categorised entries come first, ordered by category and then title. Each value packs the
 * category, the declaring type and the method name into one string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;
using System.Reflection;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Platform.Application
{
    public class SystemFilterComplexPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            ParameterDictionary parms = key as ParameterDictionary;
            int systemClassID = parms.GetValueOr<int>("SystemClassID", 0);
            // A missing or zero SystemClassID returns null.
            if (systemClassID == 0) return null;

            Type t = SystemClass.App.GetType(systemClassID);

            List<MethodInfo> mis = SystemFilter.GetMethodsFor(t);

            return mis.Select(x => 
                {
                    string category = "";
                    // The capitalised method name is the fallback title. An attribute title
                    // replaces it only when non-empty, while the attribute's category is taken
                    // even if empty.
                    string title = TextHelper.ToCapitalizeWords(x.Name);
                    SystemFilter sfa = x.GetCustomAttribute<SystemFilter>();
                    if (sfa != null)
                    { 
                        if(!string.IsNullOrEmpty(sfa.Title)) title = sfa.Title;
                        category = sfa.CategoryTitle;
                    }
                    // The ID joins the category, "~~~", the declaring type's GetFullName() value,
                    // "|" and the method name. With category "People" and method "ByAge", that
                    // reads "People~~~<type>|ByAge". With no category it starts with "~~~".
                    return new
                    {
                        Title = title,
                        Category = category,
                        HasCategory = !string.IsNullOrEmpty(category),
                        ID = category +  "~~~" + x.DeclaringType.GetFullName() + "|" + x.Name
                    };
                }).
                OrderByDescending(x => x.HasCategory).
                ThenBy(x => x.Category).
                ThenBy(x => x.Title).
                Select(x => new PickListItem(x.Title,x.ID)).ToList();
        }
    }
}
