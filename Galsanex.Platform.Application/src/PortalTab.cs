/*
 * Stores per-tab settings for the portal, a title override and an active flag keyed by the tab's
 * Guid, and provides the application logic around them. The PortalTab entity maps to the
 * tw_PortalTab row, with attributes giving defaults, required flags and lengths. App keeps a
 * lazily filled, lock-guarded list for lookups by ID, which UpdateOrCreate clears after a
 * successful save. ActivateAllNotSet walks the tree from Portal.App.GetFullPortalTabShape and
 * creates an active record for each tab that has none. Full carries the tree-only properties that
 * walk fills in, and PortalTabPickList lists tabs by title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using System.Xml.Serialization;

namespace Galsanex.Platform.Application
{
    #region "Automatically Generated Objects"

    public class PortalTab : GalsanexPlatformObject<PortalTab, Data.tw_PortalTab>, IPortalTab
    {
        #region "Constructors"

        public PortalTab() : base() { }
        public PortalTab(Data.tw_PortalTab obj)  : base(obj) { }
        #endregion

        #region "Fields"

        /// <summary>
        /// UpdateOrCreate sets this to the Guid of the tab in the portal layout, which is how a
        /// record is matched to its tab.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired]
        [NiceName("Portal Tab"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public Guid PortalTabID { get; set; }

        /// <summary>
        /// A newly created row takes the ID's text as its code.
        /// </summary>
        [IsRequired]
        [NiceName("Code"), Sortable, DataField, DoNotEncode, Searchable, StringLength(1000), NewValue("")]
        public string Code { get; set; }

        /// <summary>
        /// A null or empty title makes the portal tree show the label defined in code.
        /// </summary>
        [NiceName("Title"), Sortable, DataField, DoNotEncode, Searchable, StringLength(100), NewValue("")]
        public string Title { get; set; }

        [IsRequired]
        [NiceName("Active"), Sortable, DataField, DoNotEncode, BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown"), NewValue(true)]
        public bool Active { get; set; }

        [IsRequired]
        [NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public Guid? ModifiedBy { get; set; }

        #endregion

        #region "Access To Database"

        /// <summary>
        /// A new context is opened on every call; CommandTimeout is in seconds, so 36000 allows ten
        /// hours per command.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new Data.PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Each access yields a fresh context made through a throwaway PortalTab.
        /// </summary>
        protected static Data.PlatformDataContext NewDataContext
        {
            get
            {
                return new PortalTab().GetDataContext() as Data.PlatformDataContext;
            }
        }


        #endregion

        #region "Misc"

        /// <summary>
        /// Always throws, so nothing may rely on a system class ID for this type.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type PortalTab does not have its SystemClassId set!");
        }

        public override String SecurableName { get { return "PortalTab"; } }

        #region Application
        public class App : GalsanexCrudApplicationLogic<PortalTab, Data.tw_PortalTab, Full, Guid, App>
        {
            #region Cache

            /// <summary>
            /// Both GetFromCache and DumpCache take this lock, so a reload and a clear cannot
            /// interleave.
            /// </summary>
            private static object _cache_lock = new object();
            private static List<Full> _cache = null;

            /// <summary>
            /// Loads all records on first use, then returns the match for PortalTabID, or null.
            /// </summary>
            public static PortalTab GetFromCache(Guid PortalTabID)
            {
                lock (_cache_lock)
                {
                    if (_cache == null) _cache = Search().PagedData;
                    return _cache.Where(x => x.PortalTabID == PortalTabID).FirstOrDefault();
                }
            }

            public static void DumpCache()
            {
                lock (_cache_lock)
                {
                    _cache = null;
                }
            }

            #endregion

            /// <summary>
            /// Each top tab's result, and recursively its children's, is summed into one
            /// collection.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection ActivateAllNotSet()
            {
                var portal = Portal.App.GetFullPortalTabShape();

                var results = ValidationResultCollection.Success;
                foreach(var tab in portal)
                {
                    results += ActivateTab(tab);
                }

                return results;
            }

            /// <summary>
            /// Creates a record only for a tab with no stored row; existing rows, inactive ones
            /// included, are left untouched. Leaf nodes with null Children end the recursion.
            /// </summary>
            private static ValidationResultCollection ActivateTab(Full tab)
            {
                var results = ValidationResultCollection.Success;

                var objtab = Get(tab.PortalTabID);
                if (objtab == null)
                {
                    // A null title keeps the tree showing the code-defined label.
                    results += UpdateOrCreate(tab.PortalTabID, null, true, null);
                }

                if (tab.Children != null && tab.Children.Count > 0)
                {
                    foreach (var child in tab.Children)
                    {
                        results += ActivateTab(child);
                    }
                }

                return results;
            }

            /// <summary>
            /// Title and Active always overwrite the stored values, so a null Title clears an
            /// existing override; the row is created first when the ID is new.
            /// </summary>
            public static ValidationResultCollection UpdateOrCreate(Guid PortalTabID, string Title, bool Active, string Snippet)
            {
                ValidateParameter.EnsureGuidIsNotEmpty<Portal.App>(PortalTabID, "PortalTabID", "UpdateOrCreate", true);

                var obj = Get(PortalTabID);
                if (obj == null)
                {
                    obj = New();
                    obj.PortalTabID = PortalTabID;
                    obj.Code = PortalTabID.ToString();
                }

                obj.Title = Title;
                obj.Active = Active;
                
                // The cache is cleared only on success, so a failed save leaves the cached list as
                // it was.
                var results = Update(obj);
                if (results.WasSuccessful)
                    PortalTab.App.DumpCache();

                return results;
            }
        }
        #endregion

        #region Filters
        public class SystemFilters
        {

        }
        #endregion

        #region Extending
        [XmlType("PortalTabFull", Namespace = "https://www.schemas.example/schemas/PortalTabFull")]
        public class Full: PortalTab, IExtend<PortalTab, Full>
        {
            public Full()
                : base() { }

            public Full(Object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(Object[] args) { ApplicationCommon.Apply(this, args); }

            #region OverrideProperties
            /// <summary>
            /// Filled by the portal tree walk, not loaded from the table.
            /// </summary>
            public List<Full> Children { get; set; }
            public string ShowNote { get; set; }
            public string DisplayForEditor { get; set; }
            public string SnippetCode { get; set; }
            public bool ActiveSnippet { get; set; }
            #endregion
        }
        #endregion

        #region Linkages            
        public class PortalTabPickList : PickList
        {
            /// <summary>
            /// Lists tabs sorted by title, narrowed to one PortalTabID when a ParameterDictionary
            /// key supplies a non-null value; any other key means no filter.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var items = new List<PickListItem>();
                var modifier = QueryModifier.EnsureDefaultSorting(null, "Title");

                var parameters = key as ParameterDictionary ?? new ParameterDictionary();
                if (parameters.ContainsKey("PortalTabID"))
                {
                    var value = parameters["PortalTabID"];
                    if (value != null) modifier.AddSearch("PortalTabID", value.ToString());
                }

                PagedResult<Full> results = App.Search(modifier);

                // A null or empty result yields one placeholder entry with a null value.
                if (results == null || results.TotalRecords == 0)
                    return new List<PickListItem> { new PickListItem("None to display", (string)null) };

                foreach (var tab in results)
                    items.Add(new PickListItem(Convert.ToString(tab.Title), Convert.ToString(tab.PortalTabID)));

                return items;
            }

            /// <summary>
            /// The setter discards its value; the type is fixed.
            /// </summary>
            public override System.Type OperatingOnType
            {
                get { return typeof(PortalTab); }
                set { }
            }

            public override System.Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.PortalTabView); } }
        }

        #endregion

        #endregion

    }

    #endregion
}
