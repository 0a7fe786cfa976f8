/*
 * Resolves a system class id from the parameter dictionary, then lists the active, published
 * filters of that class that the current user may see. Filters are grouped with categorised ones
 * first, then ordered by category and title. The id can come from an explicit id, an
 * OperatingOnType number or type name, a WorkflowType, or a FilterType name resolved through
 * reflection. Each item packs two fields into its label and two into its value, separated by "|".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class CustomFiltersCategorizedPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> toReturn = new List<PickListItem>();

            ParameterDictionary parms = key as ParameterDictionary;
            int? sciInt = null;
            if (parms != null)
            {
                // accept it it in one of three ways
                object firstchoice = null; // 1. the literal id
                // A string id here is later parsed as a short, so it must lie in -32768..32767, or
                // the parse throws uncaught.
                if (parms.ContainsKey("OperatesOnSystemClassID")) firstchoice = parms["OperatesOnSystemClassID"];
                else if (parms.ContainsKey("OperatingOnType")) // 2. the key as a number or a type name
                {
                    string opTypeName = parms["OperatingOnType"] as string;
                    Type opType = opTypeName != null ? Type.GetType(opTypeName) : null;
                    // A value that is not a string goes through Convert.ToInt32. A string goes
                    // only through Type.GetType, so a numeric string such as "42" finds no type
                    // and leaves the id null.
                    if (opTypeName == null) sciInt = Convert.ToInt32(parms["OperatingOnType"]);
                    else if (opType != null) sciInt = (Activator.CreateInstance(opType) as IGalsanexPlatformObject)?.GetSystemClassId();
                }
                else if (parms.ContainsKey("WorkflowType")) firstchoice = parms["WorkflowType"]; // 3. the workflow type
                                                                                                 // now try to cast it
                if (firstchoice is int) sciInt = (int)firstchoice;
                else if (firstchoice is int?) sciInt = ((int?)firstchoice);
                else if (firstchoice is string) sciInt = (int)short.Parse((string)firstchoice);
                else if (parms.ContainsKey("FilterType"))
                {
                    // This branch runs whenever none of the three choices gave an int or string,
                    // including after OperatingOnType set the id. A resolvable FilterType then
                    // overrides that id.
                    string filterType = parms["FilterType"] as string;

                    // now try to get it through reflection
                    try
                    {
                        // The type name must resolve to a concrete IGalsanexPlatformObject with a
                        // parameterless constructor. A failure while creating it returns null.
                        Type t = Type.GetType(filterType);
                        // Abstract types and types that do not implement the interface are
                        // skipped, leaving the id null. A type without a parameterless constructor
                        // makes CreateInstance throw, which is caught below.
                        if (t != null && !t.IsAbstract && typeof(IGalsanexPlatformObject).IsAssignableFrom(t))
                        {
                            Object o = Activator.CreateInstance(t);
                            if (o is IGalsanexPlatformObject)
                            {
                                IGalsanexPlatformObject platObj = o as IGalsanexPlatformObject;
                                sciInt = platObj.GetSystemClassId();
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure while resolving or creating the type returns null, not an
                        // empty list.
                        return null;
                    }
                }
            }

            // No id from any source also returns null. The empty list below is kept for a lookup
            // that yields no data.
            if (!sciInt.HasValue) return null;

            QueryModifier Q = Common.Lib.QueryModifier.EnsureDefaultSorting(null, "Title");

            PagedResult<Filter.Full> filters = Filter.App.GetBySystemClassID((int)sciInt, Q);

            if (filters == null || filters.PagedData == null) return toReturn;

            Guid? currentID = PermissionHelper.CurrentUserID;
            // OrderByDescending on a bool puts true first, so filters with a category title come
            // before uncategorised ones, e.g. "Alpha", "Beta", then those with none.
            foreach (Filter.Full f in filters.PagedData.OrderByDescending(x => !string.IsNullOrEmpty(x.FilterCategoryTitle)).ThenBy(x => x.FilterCategoryTitle).ThenBy(x => x.Title))
            {
                // Public filters are shown to everyone, and private ones only to their owner.
                // Labels read like "Title|true", where the part after "|" is AllowRuntime. Values
                // read like "Category|FilterID", and start with "|" when there is no category.
                if (f.Active && f.IsPublished &&((!f.IsPublic && currentID.HasValue && f.UserID == currentID) || f.IsPublic))
                    toReturn.Add(new PickListItem(f.Title + "|" + (f.AllowRuntime ? "true" : "false"), f.FilterCategoryTitle + "|" + f.FilterID.ToString()));
            }

            return toReturn;
        }

        public override Type OperatingOnType
        {
            get { return typeof(Filter); }
            // Assignments are ignored, so the getter always returns the Filter type.
            set { }
        }

        public override Type FinderType
        {
            get { return typeof(Galsanex.Platform.Application.Views.FilterView); }
        }
    }
}
