/*
 * Lists saved filters for a report's secondary filter choice, taking the filter class ID from a
 * parameter dictionary and keeping active, published filters that are public or owned by the
 * current user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class SecondaryCustomFiltersForReportPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // A key that isn't a ParameterDictionary, null included, becomes an empty one, so the
            // class ID reads as 0 and the method returns null.
            ParameterDictionary param = key as ParameterDictionary ?? new ParameterDictionary();
            var userid = PermissionHelper.CurrentUserID;
            int systemclassid = param.GetValueOr("SecondaryFilterSystemClassID", 0);
            // A missing or zero filter class ID, or no signed-in user, yields null instead of an
            // empty list.
            if (systemclassid == 0 || !userid.HasValue) return null;

            var filters = Filter.App.GetBySystemClassID(systemclassid, null).PagedData;

             return filters
                 .Where(x => x.Active && x.IsPublished)
                    .Where(x => x.IsPublic || (x.UserID.HasValue && x.UserID.Value == userid.Value))
                    .OrderBy(x => x.FilterCategoryID.HasValue)
                    .ThenBy(x => x.FilterCategoryTitle)
                    .ThenBy(x => x.Title)
                    .Select(x => new PickListItem(!x.FilterCategoryID.HasValue ? x.Title : string.Format("{0} - {1}", x.FilterCategoryTitle, x.Title), x.FilterID.ToString()))
                    .ToList();
        }

        public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
        {
            config.OperatingOnTypes = new List<Type>() { typeof(Filter), typeof(FilterCondition) };
            return config;
        }
    }
}
