/*
 * Lists the filter methods available for a system class, working out which class is meant from
 * whichever identifiers the parameter dictionary carries. A numeric system class ID is used when
 * present. Otherwise a type name, a parent filter or a filter condition's parent filter supplies
 * an OperatingOnType string that Type.GetType turns into a Type. Once a type is known,
 * SystemFilter.GetMethodsFor yields the methods, each becoming an item labelled by its attribute
 * title or its capitalized name. The list is returned sorted by label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Platform.Application
{
    public class SystemFilterPickList : Galsanex.Common.Admin.Views.PickList
    {
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            List<Galsanex.Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>();
            var param = key as ParameterDictionary ?? new ParameterDictionary();
            // Four keys are tried in order, and the first one present wins; when both
            // SystemClassID and ParentSystemClassID are supplied, SystemClassID is used.
            int? systemClassID = param.GetValueOr<int?>("SystemClassID", param.GetValueOr<int?>("SystemClassId", param.GetValueOr<int?>("ParentSystemClassID", param.GetValueOr<int?>("ParentSystemClassId", null))));
            Type systemClassType = null;
            // Type lookups run only when no ID was found, so an ID takes precedence over any type
            // name also supplied.
            if (!systemClassID.HasValue)
            {
                var operatingOnType = param.GetValueOr<string>("OperatingOnType", param.GetValueOr<string>("OperatingOnTypeName", null));
                if (!string.IsNullOrEmpty(operatingOnType))
                {
                    // Type.GetType returns null for a name it cannot resolve, which lets the
                    // parent filter lookup below still run.
                    systemClassType = Type.GetType(operatingOnType);
                }
                if (systemClassType == null && param.ContainsKey("ParentFilterID"))
                {
                    var defaultFilterID = param.GetValueOr<Guid?>("ParentFilterID", null);
                    if (defaultFilterID.HasValue)
                    {
                        var parentFilter = Common.Lib.Application.GalsanexCrudApplicationLogic<Filter, Data.tw_Filter, Filter.Full, Guid, Filter.App>.Get(defaultFilterID.Value);
                        if (parentFilter != null && !String.IsNullOrEmpty(parentFilter.OperatingOnType))
                        {
                            systemClassType = Type.GetType(parentFilter.OperatingOnType);
                        }
                    }
                }
            }
            if (!systemClassID.HasValue && systemClassType == null)
            {
                // A filter condition is the last source tried: its parent filter's OperatingOnType
                // names the class.
                var filterConditionID = param.GetValueOr<Guid?>("FilterConditionID", null);
                if (filterConditionID.HasValue)
                {
                    var fc = Common.Lib.Application.GalsanexCrudApplicationLogic<FilterCondition, Data.tw_FilterCondition, FilterCondition.Full, Guid, FilterCondition.App>.Get(filterConditionID.Value);
                    if (fc != null)
                    {
                        var filter = Common.Lib.Application.GalsanexCrudApplicationLogic<Filter, Data.tw_Filter, Filter.Full, Guid, Filter.App>.Get(fc.ParentFilterID);
                        if (filter != null)
                        {
                            systemClassType = Type.GetType(filter.OperatingOnType);
                        }
                    }
                }
            }
            // Nothing identified a class, so null is returned instead of an empty list.
            if (!systemClassID.HasValue && systemClassType == null)
            {
                return null;
            }
            // Reaching here without a type means an ID was found; an ID that maps to no known
            // class throws rather than returning null.
            if (systemClassType == null)
            {
                systemClassType = SystemClass.App.GetType(systemClassID.Value);
                if (systemClassType == null) throw new Exception("An unknown SystemClassID was provided to SystemFilterPickList: " + systemClassID.Value);
            }
            var featuredMethods = SystemFilter.GetMethodsFor(systemClassType);
            if (featuredMethods != null)
            {
                foreach (var method in featuredMethods)
                {
                    // The capitalized method name is the default label, and a non-empty Title on
                    // the SystemFilter attribute replaces it.
                    var title = method.Name.ToCapitalizeWords();
                    var customAttribute = method.GetCustomAttribute<SystemFilter>();
                    if (customAttribute != null)
                    {
                        if (!String.IsNullOrEmpty(customAttribute.Title)) title = customAttribute.Title;
                    }
                    // The value joins the declaring type's name from GetFullName and the method
                    // name with "|", so it identifies the method even when the label is a custom
                    // title.
                    items.Add(new Galsanex.Common.Admin.Views.PickListItem(title, method.DeclaringType.GetFullName() + "|" + method.Name));
                }
            }
            // Items are ordered alphabetically by their visible label, whatever order
            // GetMethodsFor returned them in.
            return items.OrderBy(x => x.Text).ToList<Common.Admin.Views.PickListItem>();
        }
    }
}
