/*
 * Base for pick lists that offer which kind of object to create. A subclass names a TargetType,
 * and each system class that TraitHelper links to it becomes an item. Each item is labelled by the
 * system class title and valued by the full name of its editor view type.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public abstract class CreateByPickListBase : PickList
    {
        public abstract Type TargetType { get; }

        /// <summary>
        /// Each listed type is instantiated through its parameterless constructor just to ask for
        /// its editor view type, so such a constructor must exist.
        /// </summary>
        public override List<PickListItem> GetItems(dynamic key)
        {
            List<PickListItem> items = new List<PickListItem>();
            int[] systemClassIds = TraitHelper.GetTraitSystemClassIDs(TargetType);
            if (systemClassIds != null)
            {
                foreach (int systemClassId in systemClassIds)
                {
                    SystemClass systemClass = SystemClass.App.Get(systemClassId);
                    Type type = SystemClass.App.GetType(systemClassId);
                    // Types that are not IGalsanexLinqObject are skipped. A class with no editor
                    // view type stops the whole list.
                    IGalsanexLinqObject obj = Activator.CreateInstance(type) as IGalsanexLinqObject;
                    if (obj != null)
                    {
                        Type editorViewType = obj.GetEditorViewType();
                        if (editorViewType == null)
                            throw new Exception("Please set the GetEditorviewType() for " + systemClass.Title);
                        items.Add(new PickListItem(systemClass.Title, editorViewType.GetFullName()));
                    }
                }
            }
            else
            {
                // A null ID array gives a single None item with a null value, while an empty array
                // gives an empty list.
                items.Add(new PickListItem("None", null));
            }
            return items;
        }
    }
}
