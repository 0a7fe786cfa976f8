/*
 * Finds entries in an admin view's menu tree whose title or search hint contains a search term,
 * and returns them as pick-list items. GetItems reads "Search" and "AdminType" from a
 * ParameterDictionary key, builds the named type only if it derives from AdminViewBase, and passes
 * that view's menu to SearchMenuItems. SearchMenuItems walks the tree depth-first and shares one
 * list of seen keys across its recursive calls, so each view/command pair is listed once. Each
 * item's value is the view type name and the command joined by "::".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;

namespace Galsanex.Common.Admin.Views
{
    public class AdminSearchPickList:PickList
    {
        /// <summary>
        /// Gets the items for drop down results.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public override List<PickListItem> GetItems(object key)
        {
            var dic = key as ParameterDictionary;
            if (dic == null) { return null; }

            var Search = dic.GetValueOr<string>("Search", null);

            var type = dic.GetValueOr<string>("AdminType", null);

            // A missing or empty search term or type name gives null rather than an empty list.
            if (string.IsNullOrEmpty(type) || string.IsNullOrEmpty(Search)) { return null; }

            var atype = Type.GetType(type);

            // The base-type check runs before Activator.CreateInstance, so only AdminViewBase
            // subclasses get constructed. Type.GetType returns null for names it cannot resolve.
            if (atype == null || !typeof(AdminViewBase).IsAssignableFrom(atype)) { return null; }

            AdminViewBase instance = Activator.CreateInstance(atype) as AdminViewBase;

            var items = instance.GetMenuItems();
            return SearchMenuItems(items, Search, null);
        }

        private static List<PickListItem> SearchMenuItems
            (List<TreeNode> MenuItems, 
             string SearchTerm, List<string> already)
        {
            var result = new List<PickListItem>();
            SearchTerm = SearchTerm.ToLower();
            // The top-level call passes null, and every recursive call then receives this same
            // list.
            already = already ?? new List<string>();
            foreach (var item in MenuItems)
            {
                var key = item.ViewTypeFullyQualified + "::" + item.Command;

                // The key is recorded only when a node matches, so a pair seen earlier without a
                // match can still be added from another node.
                if (already.Contains(key)) { continue; }

                bool isSecure = item.IsSecure();

                // This continue also skips the recursion below, so the children of a node that
                // fails IsSecure are never searched.
                if (!isSecure) { continue; }
                
                if (!string.IsNullOrEmpty(item.Command) && !string.IsNullOrEmpty(item.Title) && !string.IsNullOrEmpty(item.ViewTypeFullyQualified))
                {
                    // The match ignores case because both sides are lowercased. For example, the
                    // term "user" matches the title "Users".
                    if (item.Title.ToLower().Contains(SearchTerm) || !string.IsNullOrEmpty(item.SearchHint) && item.SearchHint.ToLower().Contains(SearchTerm))
                    {
                        var value = string.Format("{0}::{1}",item.ViewTypeFullyQualified, item.Command);
                        result.Add(new PickListItem(item.Title, value));
                        already.Add(key);
                    }
                }
                // Children are searched whether or not their parent matched, and their results
                // follow the parent's in the list.
                if (item.Children != null && item.Children.Count > 0)
                {
                    var childResults = SearchMenuItems(item.Children, SearchTerm, already);
                    if (childResults != null && childResults.Count > 0) result.AddRange(childResults);
                }
            }
            return result;
        }

        /// <summary>
        /// Sets the defaults to launch in a popup window in a normal manner.
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
        {
            config.LaunchPropertyName = "Launch";
            return config;
        }
    }
}
