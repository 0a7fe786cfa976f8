/*
 * Builds the two filter picklists a report uses, reading the system class ID and mode flags from a
 * ParameterDictionary passed as the key. One list returns saved filter records for the class that
 * are active, published and visible to the current user. The other reflects over the filter
 * methods of the class's type. Both return null rather than an empty list when no class ID is
 * given, and they sort categorized entries in opposite directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Platform.Application
{
    public class PrimaryCustomFiltersForReportPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var pl = key as ParameterDictionary ?? new ParameterDictionary();
            var userid = Galsanex.Common.Lib.PermissionHelper.CurrentUserID;
            int systemClassID = pl.GetValueOr<int>("PrimaryFilterSystemClassID", 0);

            // Null comes back when the class ID is zero or missing, or when CurrentUserID has no
            // value, because the visibility rule below needs a user ID to compare against.
            if (systemClassID == 0 || userid.HasValue == false) { return null; }

            var tempfilters = Filter.App.GetBySystemClassID(systemClassID);
            var filters = tempfilters.PagedData;

            return filters.Where(x => x.Active && x.IsPublished)
                            .Where(x => x.IsPublic || (x.UserID.HasValue && x.UserID.Value == userid.Value))
                            .OrderBy(x => x.FilterCategoryID.HasValue)
                            .ThenBy(x => x.FilterCategoryTitle).ThenBy(x => x.Title)
                            .Select(x => new PickListItem(x.FilterCategoryID.HasValue == false ? x.Title : string.Format("{0} - {1}", x.FilterCategoryTitle, x.Title), x.FilterID.ToString()))
                            .ToList();
        }

        public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
        {
            // Replaces any OperatingOnTypes list already set, then hands back the same config
            // instance.
            config.OperatingOnTypes = new List<Type>() {
                typeof(Filter),
                typeof(FilterCondition)
            };
            return config;
        }
    }

    public class SystemFiltersForReportPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var pl = key as ParameterDictionary ?? new ParameterDictionary();

            bool ForPrimary = pl.GetValueOr<bool>("ForPrimary", false);
            // ForPrimary chooses which class-ID key is read, so one picklist serves both primary
            // and secondary filters.
            string SystemClassIDNewKey = ForPrimary ? "PrimaryFilterSystemClassID" : "SecondaryFilterSystemClassID";

            int systemClassID = pl.GetValueOr<int>(SystemClassIDNewKey, 0);
            // Ignore and return null if there is no system class id to base this on
            if (systemClassID == 0) { return null; }

            var type = SystemClass.App.GetType(systemClassID);
            var methods = Common.Lib.SystemFilter.GetMethodsFor(type);

            return methods.Select(x =>
            {
                string category = "";
                var title = x.Name.ToCapitalizeWords();
                // The attribute can rename the entry and give it a category. Without it, the title
                // is the capitalized method name and the category stays empty.
                var sf = x.GetCustomAttribute<Common.Lib.SystemFilter>();
                if (sf != null)
                {
                    if (!string.IsNullOrEmpty(sf.Title)) { title = sf.Title; }
                    category = sf.CategoryTitle;
                }

                title = string.IsNullOrEmpty(category) ? title : string.Format("{0} - {1}", category, title);
                return new
                {
                    Title = title,
                    Category = category,
                    HasCategory = !string.IsNullOrEmpty(category),
                    ID = x.DeclaringType.GetFullName() + "|" + x.Name
                };
            })
            .OrderByDescending(x => x.HasCategory)
            .ThenBy(x => x.Category)
            .ThenBy(x => x.Title)
            .Select(x => new PickListItem(x.Title, x.ID))
            .ToList();
        }
    }
}
