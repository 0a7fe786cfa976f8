/*
 * Defines the help-site feature record and the logic that reads, caches, navigates and deletes a
 * tree of features kept in a separate database reached through the "features" connection string.
 * Each feature points to an optional parent, so features with no parent are the roots, and Order
 * sorts siblings. The nested App class attaches links and procedures to query results. For
 * view-layout lookups it keeps every feature in an in-memory cache that reloads after an hour.
 * GetFull combines GetByParentFeature and a recursive breadcrumb query to fill in sibling, child
 * and path data on the Full extender. FeaturePickList flattens the tree into labelled entries, and
 * CascadingDelete re-parents children and removes links and procedures before a delete.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Transactions;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using System.Xml.Serialization;
using Galsanex.Platform.Application.Views;
using System.IO;

namespace Galsanex.Platform.Application
{
    [OrderedTrait("ParentFeatureID")]
    [MultipointUpdates("Galsanex.OtherFeaturesServer")]
    [Feature.CascadingDelete()]
    public partial class Feature : GalsanexPlatformObject<Feature, tw_Feature>
    {
        #region key field

        /// <summary>
        /// Primary key: a new record gets a fresh Guid through its NewValue attribute, and the
        /// field is hidden and disabled on forms so it is never typed in.
        /// </summary>
        [PrimaryKey()] 
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired()]
        [NiceName("Feature")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Hidden()]
        [Disabled()]
        public Guid FeatureID { get; set; }
        #endregion

        #region data fields

        /// <summary>
        /// This needs to be nullable.  This null value indicates the root feature.
        /// </summary>
        [NiceName("Parent Feature")]
        [PicklistField(PicklistName = typeof(Feature.FeaturePickList), Mode = PicklistMode.ForeignKeyReadOnlyIfNotNew)]
        [ForeignKey(typeof(Feature), "Title", "ParentFeatureTitle", "Parent Feature")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public Guid? ParentFeatureID { get; set; }

        /// <summary>
        /// Title is the text used in picklist crumbs, breadcrumbs and video titles; it holds at
        /// most 100 characters and starts as an empty string on new records.
        /// </summary>
        [IsRequired()]
        [StringLength(100)]
        [NiceName("Title")]
        [DoNotEncode()]
        [Sortable()]
        [DataField()]
        [Searchable()]
        [NewValue("")]
        public String Title { get; set; }

        [IsHtmlEditor(Mode = HtmlEditorModeEnum.Complex)]
        [NiceName("Html")]
        [DoNotEncode()]
        [DataField()]
        [Searchable()]
        public String Html { get; set; }

        /// <summary>
        /// Required link to a feature version; new records take the FirstRow special default, which
        /// NewWithFeatureVersionID replaces by passing an explicit ID to New.
        /// </summary>
        [IsRequired()]
        [PicklistField(PicklistName = typeof(FeatureVersion.FeatureVersionPickList), Mode = PicklistMode.ForeignKeyReadOnlyIfNotNew)]
        [ForeignKey(typeof(FeatureVersion), "Title", "FeatureVersionTitle", "Feature Version")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [NiceName("Feature Version")]
        [NewValue(NewValue.SpecialValue.FirstRow)]
        public Guid FeatureVersionID { get; set; }

        /// <summary>
        /// Order sorts siblings in GetFull, the root list and the picklist, while
        /// GetFeatureIDForViewLayout sorts descending so the highest Order wins among matches.
        /// </summary>
        [IsRequired()]
        [NiceName("Order")]
        [DoNotEncode()]
        [Sortable()]
        [DataField()]
        [Searchable()]
        public Int32 Order { get; set; }

        /// <summary>
        /// Combined with Complete, this flag picks one of the four tree icons in GetIconUrlFor; new
        /// features start as shown.
        /// </summary>
        [IsRequired()]
        [BoolDisplay("Yes", "No", "unknown")]
        [NiceName("Show On Help Site")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [NewValue(true)]
        public Boolean ShowOnHelpSite { get; set; }

        /// <summary>
        /// Only features marked Complete can be returned by GetFeatureIDForViewLayout, so new
        /// features (default false) stay out of view-based help until completed.
        /// </summary>
        [IsRequired()]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [NiceName("Complete")]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public Boolean Complete { get; set; }

        /// <summary>
        /// Holds a full type name; GetFeatureIDForViewLayout compares it exactly with the
        /// GetFullName result of the view type it is given.
        /// </summary>
        [PicklistField(PicklistName = typeof(GalsanexPlatformApplicationViewsPickList), Mode = PicklistMode.EditableComboBox, ListWidth = 400)]
        [DataField()]
        [DoNotEncode()]
        [NiceName("View Name")]
        [Sortable()]
        [Searchable()]
        public String ViewName { get; set; }

        [DataField()]
        [NiceName("State Command")]
        [DoNotEncode()]
        [Sortable()]
        [Searchable()]
        public String StateCommand { get; set; }

        /// <summary>
        /// The layout choices depend on the current ViewName through DynamicPropertyName; a null or
        /// empty value makes the feature the fallback match for its whole view.
        /// </summary>
        [DataField()]
        [NiceName("Layout Command")]
        [PicklistField(PicklistName = typeof(ViewLayoutsPickList), Mode = PicklistMode.ForeignKeyReadOnlyIfNotNew, DynamicPropertyName = "ViewName")]
        [DoNotEncode()]
        [Sortable()]
        [Searchable()]
        public String LayoutCommand { get; set; }

        /// <summary>
        /// A non-empty value marks the feature as a video for GetVideos, which also compares
        /// procedure Href values against it to avoid listing the same video twice.
        /// </summary>
        [DataField()]
        [NiceName("Video Embed Code")]
        [DoNotEncode()]
        [Sortable()]
        [StringLength(100)]
        [Searchable()]
        [NewValue("")]
        public String VideoEmbedCode { get; set; }

        /// <summary>
        /// Stamped with the current time on creation and disabled on forms, so users cannot change
        /// it.
        /// </summary>
        [IsRequired()]
        [Disabled()] 
        [DatetimeDisplay(Display = DatetimeDisplayEnum.LongDate)]
        [NewValue(NewValue.SpecialValue.DateTimeNow)]
        [NiceName("Created")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public Guid? CreatedBy { get; set; }

        [Disabled()] 
        [NiceName("Modified")]
        [IsRequired()]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.LongDate)]
        [NewValue(NewValue.SpecialValue.DateTimeNow)]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public Guid? ModifiedBy { get; set; }

        #endregion

        #region methods

        public Feature() : base()
		{
		}
        
        /// <summary>
        /// Wraps a raw tw_Feature row; the cache, GetAllForProcessing, GetSimpleListByParentID and
        /// GetPathCrumb use it to turn query rows into Feature objects.
        /// </summary>
        public Feature(tw_Feature obj): base(obj)
		{
		}

        #endregion

        #region abstract inherits

        public override string GetConnectionString()
        {
            // Delegates to App so every Feature query uses the features connection string instead
            // of the main application database.
            return Feature.App.GetFeaturesConnectionString();
        }

        public override System.Data.Linq.DataContext GetDataContext()
        {
            // increase the timeout for this since the data can be large.
            PlatformDataContext dtx = new PlatformDataContext(this.GetConnectionString());
            // DataContext.CommandTimeout is in seconds, so commands here may run for up to ten
            // hours before timing out.
            dtx.CommandTimeout = 36000;
            return dtx;
        }

        protected static PlatformDataContext NewDataContext
        {
            get
            {
                // Builds a throwaway Feature only to reach GetDataContext; each access returns a
                // new context, which callers dispose in their using blocks.
                return new Feature().GetDataContext() as PlatformDataContext;
            }
        }

        public override int GetSystemClassId()
        {
            return 3300;
        }

        #endregion

        #region application

        public override string SecurableName
        {
            get { return "Feature"; }
        }

        public partial class App : GalsanexCrudApplicationLogic<Feature, tw_Feature, Feature.Full, Guid, Feature.App>
        {
            /// <summary>
            /// Name looked up in the configuration file's ConnectionStrings section by
            /// GetFeaturesConnectionString.
            /// </summary>
            private const string _FEATURE_CONNECTION_STRING_KEY = "features";
            /// <summary>
            /// Tree icon image addresses; GetIconUrlFor returns exactly one of these four for each
            /// mix of Complete and ShowOnHelpSite.
            /// </summary>
            private const string _COMPLETE_PUBLIC_URL = "https://s3.amazonaws.com/galsanex/themes/images/tree-icon-complete.png";
            private const string _INCOMPLETE_PUBLIC_URL = "https://s3.amazonaws.com/galsanex/themes/images/tree-icon-incomplete.png";
            private const string _COMPLETE_PRIVATE_URL = "https://s3.amazonaws.com/galsanex/themes/images/tree-icon-private-complete.png";
            private const string _INCOMPLETE_PRIVATE_URL = "https://s3.amazonaws.com/galsanex/themes/images/tree-icon-private-incomplete.png";

            // This is a very rarely changing table, so we are cache-ing it in memory for a long time
            private static List<Feature> _feature_cache = null;
            /// <summary>
            /// A null timestamp means the cache is stale, so the next CheckFeatureCache call
            /// reloads it; times are kept in UTC so the age check is not affected by local clock
            /// shifts.
            /// </summary>
            private static DateTime? _feature_cache_last_updated = null;
            /// <summary>
            /// Serializes cache reloads and DumpCache so two threads do not both rebuild the list
            /// or reset the timestamp at the same moment.
            /// </summary>
            private static Object _feature_lock = new object();

            private static readonly string[] _image_file_ext = new string[] { ".png", ".jpg", ".jpeg", ".gif" };

            /// <summary>
            /// Adds a FeatureVersionID filter to the caller's modifier, so a modifier passed in
            /// keeps this filter after the call returns.
            /// </summary>
            public static PagedResult<Feature.Full> GetByFeatureVersionID(Guid FeatureVersionID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("FeatureVersionID", typeof(Guid).FullName, FeatureVersionID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// The features under ParentFeatureID (null: the root features), each with its links
            /// and procedures.
            /// </summary>
            public static PagedResult<Feature.Full> GetByParentFeature(Guid? ParentFeatureID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                // A null ParentFeatureID gives a filter value of null, which is how the root
                // features are requested.
                modifier.AddColumnFilter(new ColumnFilter("ParentFeatureID", typeof(Guid).FullName, ParentFeatureID?.ToString()));
                var to_return = Search(modifier);
                if (to_return != null)
                {
                    foreach (Feature.Full f in to_return)
                    {
                        // Each returned feature costs two more queries, one for links and one for
                        // procedures, so a page of 20 features runs 40 extra queries.
                        f.FeatureLinks = FeatureLink.App.GetByFeatureID(f.FeatureID).PagedData.ToList();
                        f.FeatureProcedures = FeatureProcedure.App.GetByFeatureID(f.FeatureID).PagedData.ToList();
                    }
                }
                return to_return;
            }

            public static Feature NewWithFeatureVersionID(Guid FeatureVersionID)
            {
                // Creates an unsaved feature whose FeatureVersionID comes from the parameter
                // dictionary instead of the FirstRow default.
                Feature to_return = New(new ParameterDictionary().AddTo("FeatureVersionID", FeatureVersionID));
                return to_return;
            }

            public static String GetFeaturesConnectionString()
            {
                // use it from config file
                ConnectionStringSettings css = ConfigurationManager.ConnectionStrings[_FEATURE_CONNECTION_STRING_KEY];
                // Fails at once with a readable message when the configuration has no "features"
                // entry, instead of letting a data context fail later with no connection string.
                if (css == null)
                    throw new Exception("Unable to access Features.  Please set the features connection string.");
                return css.ConnectionString;
            }

            public static Feature.Full GetFull(Guid FeatureID)
            {
                // Rejects an empty Guid before any query runs.
                ValidateParameter.EnsureGuidIsNotEmpty<Feature.App>(FeatureID, "FeatureID", "GetFull", true);
                QueryModifier modifier = new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("FeatureID", typeof(Guid).FullName, FeatureID.ToString()));
                PagedResult<Feature.Full> to_return = Search(modifier);
                // The null-conditional check sends both a null result and an empty result to the
                // procedure fallback below.
                if (to_return?.TotalRecords > 0)
                {
                    Feature.Full f = to_return.PagedData[0];
                    if (f != null)
                    {
                        // ok, we have a Feature, now get where it lives in the family...
                        PagedResult<Feature.Full> parents = GetByParentFeature(f.ParentFeatureID, modifier);
                        if (parents?.TotalRecords > 0)
                        {
                            // we have the parent...
                            // attach the links and procedures for this feature
                            var found = parents.Where(x => x.FeatureID == FeatureID).FirstOrDefault();
                            f.FeatureLinks = found.FeatureLinks;
                            f.FeatureProcedures = found.FeatureProcedures;
                            // Breadcrumbs come from the recursive query in GetPathCrumb and list
                            // ancestors from the root down, excluding the feature itself.
                            f.PathCrumbs = GetPathCrumb(f.FeatureID);
                            // first, get the sibling parent constructions.....
                            PagedResult<Feature.Full> lateral = GetByParentFeature(f.ParentFeatureID, null);
                            if (lateral?.TotalRecords > 0)
                            {
                                // now build the children for each one.
                                f.SiblingFeatures =
                                    lateral
                                        .PagedData
                                        .OrderBy(x => x.Order)
                                        .ToList();
                                // Among the sorted siblings, the requested feature's entry gets
                                // its children loaded; every other sibling has its nested lists
                                // cleared.
                                foreach (Feature.Full flat in f.SiblingFeatures)
                                {
                                    // only the requested feature gets its children filled in
                                    if(flat.FeatureID == FeatureID)
                                    {
                                        PagedResult<Feature.Full> kids = GetByParentFeature(f.FeatureID, null);
                                        if(kids != null)
                                            flat.Features = kids.PagedData;
                                    }
                                    else
                                    {
                                        // if you were a sibling, then null out your children
                                        // so you can load on the next request.
                                        flat.Features = null;
                                        // Clearing both lists on other siblings keeps the response
                                        // to one level of siblings plus the requested feature's
                                        // children; those nodes are loaded by a later GetFull
                                        // call.
                                        flat.SiblingFeatures = null;
                                    }
                                }
                            }
                        }
                    }
                    return f;
                }
                else
                {
                    // ok, if we didn't find it, see if perhaps it is a procedure....
                    FeatureProcedure fp = FeatureProcedure.App.Get(FeatureID);
                    if(fp != null)
                    {
                        // The procedure becomes a minimal Full: its ID goes in FeatureID and its
                        // Href in VideoEmbedCode. No parent, siblings, links or crumbs are set.
                        return new Feature.Full()
                        {
                            FeatureID = fp.FeatureProcedureID,
                            Title = fp.Title,
                            Html = fp.Html,
                            VideoEmbedCode = fp.Href
                        };
                    }
                    else
                        return null;
                }
            }

            /// <summary>
            /// Reloads the whole table into _feature_cache when the timestamp is null or more than
            /// 60 minutes old. A load at 10:00 UTC is reused until a call after 11:00 UTC.
            /// </summary>
            private static void CheckFeatureCache()
            {
                lock (_feature_lock)
                {
                    // if the cache should be expired....
                    if (_feature_cache_last_updated == null || (DateTime.UtcNow - _feature_cache_last_updated.Value).TotalMinutes > 60)
                    {
                        using (PlatformDataContext dtx = Feature.NewDataContext)
                        {
                            // Loads every feature row into a list so that view lookups after this
                            // run in memory with no database round trip.
                            _feature_cache = dtx.tw_Features.Select(x => new Feature(x)).ToList();
                            _feature_cache_last_updated = DateTime.UtcNow;
                        }
                    }
                }
            }

            /// <summary>
            /// Only resets the timestamp under the lock; the old list stays in place until the next
            /// CheckFeatureCache call replaces it.
            /// </summary>
            public static ValidationResultCollection DumpCache()
            {
                lock(_feature_lock)
                {
                    _feature_cache_last_updated = null;
                }

                ValidationResultCollection to_return = ValidationResultCollection.Success;
                to_return.Message = "Feature/Help Cache was emptied and will be filled on next access.  SERVER-SIDE CACHED VIEWS may still hold references to old Features!!!!!";
                return to_return;

            }

            /// <summary>
            /// Uses local cache to quickly determine which Feature is best to display based on
            /// a Type and a LayoutCommand.  Caching works for up to an hour.  It should be because this is
            /// a largely static table in most cases.
            /// If help features aren't showing up, call DumpCache.
            /// </summary>
            /// <param name="ViewName"></param>
            /// <param name="LayoutCommand"></param>
            /// <returns></returns>
            public static Guid? GetFeatureIDForViewLayout(Type ViewName, String LayoutCommand)
            {
                // Example: for a view type named "A.OrderView" and LayoutCommand "Edit", the first
                // pass returns the complete feature with that view and layout and the highest
                // Order. If none exists, the second pass tries complete features for "A.OrderView"
                // whose layout is null or empty. Otherwise the result is null.
                using (PlatformDataContext dtx = NewDataContext)
                {
                    // forces the cache to be loaded into memory....
                    CheckFeatureCache();

                    var fullname = ViewName.GetFullName();
                    // look for the exact type and layout....
                    var found = _feature_cache
                        .Where(f => f.ViewName == fullname && f.LayoutCommand == LayoutCommand && f.Complete)
                        .OrderByDescending(f => f.Order)
                        .Select(f => (Guid?)f.FeatureID);
                    // Casting to Guid? in the Select makes FirstOrDefault return null when nothing
                    // matches, instead of an empty Guid, so the null check can trigger the
                    // fallback.
                    Guid? feature_id = found.FirstOrDefault();
                    if (feature_id != null)
                        return feature_id;
                    else
                    {
                        // nah, wasn't there, so just look for this view and an emptry layout
                        found = _feature_cache
                        .Where(f => f.ViewName == fullname && (f.LayoutCommand == null || f.LayoutCommand == "") && f.Complete)
                        .OrderByDescending(f => f.Order)
                        .Select(f => (Guid?)f.FeatureID);
                        feature_id = found.FirstOrDefault();
                        return feature_id;
                    }
                }
            }

            /// <summary>
            /// Lists everything with a video: features with a non-empty VideoEmbedCode, plus
            /// procedures with a non-empty Href. Only ID and Title are filled in, and the
            /// modifier's paging and sorting are applied through Apply.
            /// </summary>
            public static PagedResult<Feature.Full> GetVideos(Galsanex.Common.Lib.QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var q =
                        from x in ctx.tw_Features
                        where x.VideoEmbedCode != null && x.VideoEmbedCode != ""
                        select new Feature.Full()
                        {
                            FeatureID = x.FeatureID,
                            Title = x.Title
                        };

                    // A procedure is left out when its Href equals some feature's embed code, so
                    // the same video is not listed twice; a kept procedure is titled "<feature
                    // title>: <procedure title>".
                    var procedures_q = ctx.tw_FeatureProcedures.
                        Where(x => x.Href != null && x.Href != "" && !ctx.tw_Features
                            .Where(y => y.VideoEmbedCode != null && y.VideoEmbedCode != "")
                            .Select(y => y.VideoEmbedCode)
                            .Contains(x.Href)
                    ).Select(x => new Feature.Full()
                    {
                        FeatureID = x.FeatureProcedureID,
                        Title = x.tw_Feature.Title + ": " + x.Title
                    });
                     
                    // Union also removes duplicate rows, so two identical ID and title pairs are
                    // listed only once.
                    var all_q = q.Union(procedures_q);

                    return all_q.Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Loads the whole table, which the picklist needs in order to build the full tree in
            /// memory.
            /// </summary>
            public static List<Feature> GetAllForProcessing()
            {
                using (var ctx = NewDataContext)
                {
                    var q = ctx.tw_Features.Select(f => new Feature(f));
                    return q.ToList();
                }
            }

            /// <summary>
            /// Forces a default sort on Order when the caller gave none, then loads the parentless
            /// features with their links and procedures and sets each one's tree icon.
            /// </summary>
            public static PagedResult<Feature.Full> GetRootFeatures(Galsanex.Common.Lib.QueryModifier modifier = null)
            {
                // this HAS to have an order, or else we will not show help correctly
                modifier = QueryModifier.EnsureDefaultSorting(modifier, "Order");
                 
                // fine the root features (parentFeatureID == null)
                var to_return = GetByParentFeature(null, modifier);
                if (to_return != null)
                {
                    foreach (Feature.Full f in to_return)
                        f.IconUrl = GetIconUrlFor(f);
                }
                return to_return;
            }

            /// <summary>
            /// Complete picks the complete or incomplete icon, and ShowOnHelpSite picks the public
            /// or private version: for example, a complete feature hidden from the help site gets
            /// the private complete icon.
            /// </summary>
            private static String GetIconUrlFor(Feature.Full feature)
            {
                if(feature.Complete)
                {
                    if (feature.ShowOnHelpSite)
                        return _COMPLETE_PUBLIC_URL;
                    else
                        return _COMPLETE_PRIVATE_URL;
                }
                else
                {
                    if (feature.ShowOnHelpSite)
                        return _INCOMPLETE_PUBLIC_URL;
                    else
                        return _INCOMPLETE_PRIVATE_URL;
                }
            }

            /// <summary>
            /// This retrieves all crumbs for the breadcrumb view of the help site
            /// </summary>
            /// <param name="FeatureID"></param>
            /// <returns></returns>
            private static List<Feature> GetPathCrumb(Guid FeatureID)
            {
                // Recursive CTE walking up the tree: level 1 is the feature itself, and each step
                // joins to the parent. For root A > B > C called with C: C=1, B=2, A=3; C is then
                // excluded and sorting by level descending returns A, B.
                string q = @"WITH FeatureHierarchy (FeatureID, ParentFeatureID, Title, HierarchyLevel) AS
							(
							   -- Base case
							   SELECT
								  FeatureID,
								  ParentFeatureID,
								  Title,
								  1 as HierarchyLevel
							   FROM tw_Feature
							   WHERE FeatureID = {0}

							   UNION ALL

							   -- Recursive step
							   SELECT
								  f.FeatureID,
								  f.ParentFeatureID,
								  f.Title,
								  fh.HierarchyLevel + 1 as HierarchyLevel
							   FROM tw_Feature f
								  INNER JOIN FeatureHierarchy fh ON
									 fh.ParentFeatureID = f.FeatureID
							)

							SELECT *
							FROM FeatureHierarchy
							where FeatureID <> {0}
							order by HierarchyLevel desc";

                using (var ctx = NewDataContext)
                {
                    // ExecuteQuery turns {0} into a SQL parameter carrying FeatureID, so the Guid
                    // is not pasted into the SQL text; each row is wrapped as a plain Feature.
                    return ctx.ExecuteQuery<tw_Feature>(q, FeatureID)
                              .Select(x => new Feature(x)).ToList();
                }
            }

            /// <summary>
            /// Returns the direct children of ParentID as plain Feature objects, with none of the
            /// links or procedures that Full results carry.
            /// </summary>
            public static List<Feature> GetSimpleListByParentID(Guid? ParentID)
            {
                using (var ctx = NewDataContext)
                {
                    var q = ctx.tw_Features.Where(f => f.ParentFeatureID == ParentID).Select(f => new Feature(f));
                    return q.ToList();
                }
            }
        }
        
        public class SystemFilters
        {
            public SystemFilters()
            {
            }
        }

        /// <summary>
        /// Runs before a Feature is deleted, inside one read-committed transaction. It detaches
        /// children, then deletes or counts links and procedures depending on whether the user has
        /// confirmed.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;

                Feature f = to_delete as Feature;

                // Anything that is not a Feature passes through with a success result and no side
                // effects.
                if (f == null) return results;

                // The updates and deletes below only commit when scope.Complete runs; if results
                // fail, disposing the scope rolls them back.
                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                {
                    string message = "";
                    // Children are moved to the root by setting ParentFeatureID to null, whether
                    // or not the delete is confirmed, so they are not deleted with their parent.
                    QueryModifier mod = QueryModifier.SingleColumnFilter("ParentFeatureID", f.FeatureID);
                    PagedResult<Feature.Full> children = Feature.App.Search(mod);
                    foreach (Feature.Full child in children)
                    {
                        child.SetValue<Guid?>("ParentFeatureID", null);
                        results += Feature.App.Update(child);
                    }


                    int feature_link_count = 0;
                    var feature_links = FeatureLink.App.GetByFeatureID(f.FeatureID, null);
                    if (feature_links?.TotalRecords > 0)
                    {
                        // After confirmation the links are deleted one by one; before it, the
                        // count is only added to the warning message.
                        if (Confirmed)
                        {
                            foreach (var fl in feature_links)
                                results += FeatureLink.App.Delete(fl.FeatureLinkID, true);
                        }
                        else
                        {
                            // Example: 3 links add "<b>3</b> Feature Links will also be deleted."
                            // to the message.
                            feature_link_count = (int)feature_links.TotalRecords;
                            if (feature_link_count > 0)
                                message += string.Format("<b>{0}</b> Feature Links will also be deleted.<br/>", feature_link_count);
                        }
                    }

                    int procedure_count = 0;
                    var procedures = FeatureProcedure.App.GetByFeatureID(f.FeatureID, null);
                    if (procedures?.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (var fp in procedures)
                                results += FeatureProcedure.App.Delete(fp.FeatureProcedureID, true);
                        }
                        else
                        {
                            procedure_count = (int)procedures.TotalRecords;
                            if (procedure_count > 0)
                                message += string.Format("<b>{0}</b> Feature Procedures will also be deleted.<br/>", procedure_count);
                        }
                    }

                    // The counts are shown as a Caution result asking the user to confirm, and
                    // only when earlier steps have not already failed.
                    if (!string.IsNullOrEmpty(message) && results.WasSuccessful)
                        results.AddResult(new ValidationResult
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Caution,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + message
                        });


                    // The transaction commits only on success, so a failed child update or delete
                    // undoes all work done in this method.
                    if (results.WasSuccessful)
                        scope.Complete();
                    return results;
                }
            }
        }
        #endregion

        #region Extenders 

        /// <summary>
        /// Feature extended with joined titles and navigation data, filled by the App queries; the
        /// XmlType attribute gives it a fixed XML name and namespace when serialized.
        /// </summary>
        [XmlType("FeatureFull", Namespace = "https://www.jalmevo.example/schemas/FeatureFull")]
        public class Full : Feature, IExtend<Feature, Feature.Full>
        {
            public Full()
                : base()
            {
            }

            public Full(object obj)
            {
                // Wraps the single source in an array and uses the same ApplicationCommon.Apply
                // path as the array constructor.
                ApplicationCommon.Apply(this, new object[] { obj });
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            #region Persisted Fields
            
            [NiceName("Parent Feature")]
            [DataField()]
            public String ParentFeatureTitle { get; set; }

            [NiceName("Feature Version")]
            [DataField()]
            public String FeatureVersionTitle { get; set; }
            
            #endregion

            #region Other Fields

            /// <summary>
            /// Full URl to icon for Client Help Tree.
            /// </summary>
            public String IconUrl { get; set; }
            
            /// <summary>
            /// Child Features belonging to this Feature.
            /// </summary>
            public List<Feature.Full> Features { get; set; }

            /// <summary>
            /// All FeatureLinks for this Feature.
            /// </summary>
            public List<FeatureLink.Full> FeatureLinks { get; set; }
            
            /// <summary>
            /// All Procedures for this Feature.
            /// </summary>
            public List<FeatureProcedure.Full> FeatureProcedures { get; set; }
            
            /// <summary>
            /// All Content Files for this Feature.
            /// </summary>
            public List<FeatureContentFile.Full> Files { get; set; }

            /// <summary>
            /// All Notes for this Feature.
            /// </summary>
            public List<FeatureNote.Full> Notes { get; set; }
            
            /// <summary>
            /// All Modules for this Feature.
            /// </summary>
            public List<FeatureModule.Full> Modules { get; set; }
                        
            /// <summary>
            /// A List of sibling Features used for navigation.
            /// </summary>
            public List<Feature.Full> SiblingFeatures { get; set; }

            /// <summary>
            /// A List of this Feature's parents used for the Path Breadcrumb.
            /// </summary>
            public List<Feature> PathCrumbs { get; set; }

            /// <summary>
            /// A count of the children of this Feature.
            /// </summary>
            public int ChildFeatureCount { get; set; }
            #endregion
           

       }

       #endregion

       #region picklists

        /// <summary>
        /// Picklist that shows the whole tree as flat entries labelled with the full path, roots
        /// and siblings sorted by Order.
        /// </summary>
        public class FeaturePickList : PickList
        {
            private void ProcessFeature(Feature f, string crumb, List<PickListItem> items, List<Feature> list)
            {
                // Builds the label by appending " - " and the title to the parent's crumb: root
                // "Billing" gives "Billing", and its child "Invoices" gives "Billing - Invoices".
                crumb = string.Format("{0}{1}{2}", crumb, string.IsNullOrEmpty(crumb) ? "" : " - ", f.Title);
                items.Add(new PickListItem(crumb, f.FeatureID.ToString()));

                // Searches the same full list for children and recurses depth-first, so each
                // parent's entry comes right before all of its descendants.
                var kids = list.Where(x => x.ParentFeatureID == f.FeatureID).OrderBy(x => x.Order);

                if (kids != null)
                {
                    foreach (Feature child in kids)
                    {
                        ProcessFeature(child, crumb, items, list);
                    }
                }

            }
            public override List<PickListItem> GetItems(object key)
            {
                var to_return = new List<PickListItem>();
                List<Feature> l = Feature.App.GetAllForProcessing();
                if (l != null)
                {
                    // Only features with no parent start the recursion; every other feature is
                    // reached through its ancestors.
                    foreach(Feature f in l.Where(x=>!x.ParentFeatureID.HasValue).OrderBy(x=>x.Order))
                    {
                        ProcessFeature(f, null, to_return, l);
                    }
                }
                return to_return;
            }

            public override Type OperatingOnType
            {
                get
                {
                    return typeof(Feature);
                }
                // Assigned values are ignored, so OperatingOnType always returns typeof(Feature).
                set
                {
                }
            }

            public override Type FinderType
            {
                get
                {
                    // Names FeatureView as the finder type for this picklist.
                    return typeof(FeatureView);
                }
            }
        }
       #endregion
    }
}
