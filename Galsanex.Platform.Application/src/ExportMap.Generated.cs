/*
 * Defines the export map record, which ties a datasource and system class to a titled, optionally
 * public set of export columns, along with its data access and application logic. The nested App
 * class builds maps for editing (GetOrNew) and saves a map while replacing all of its columns
 * inside one read-committed transaction (SaveForQuick). It also lists the maps the current user
 * may see and renders a map as CSV through DatasourceHelper. Full adds the titles and column list
 * that GetOrNew fills in. CascadingDelete either asks for confirmation or removes the map's
 * columns before a delete, and ExportMapPickList turns search results into title/ID pairs.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The attribute names the nested CascadingDelete class below, whose OnBeforeDelete deals with
    /// this map's columns before the map goes.
    /// </summary>
    [ExportMap.CascadingDelete]
    public class ExportMap : GalsanexPlatformObject<ExportMap, tw_ExportMap>
    {
        #region public Guid ExportMapID { get; set; }

        /// <summary>
        /// Primary key, given a generated value for new records by its NewValue setting; GetOrNew
        /// copies it onto new columns before anything is saved.
        /// </summary>
        [IsRequired]
        [NewValue(NewValue.SpecialValue.Generate)]
        [PrimaryKey]
        [Disabled]
        [DoNotEncode]
        [Hidden]
        [DataField]
        [Sortable]
        [NiceName("Export Map")]
        public Guid ExportMapID { get; set; }

        #endregion
        #region public Guid DatasourceID { get; set; }

        /// <summary>
        /// For a saved map, GetOrNew and SaveForQuick use this stored value and ignore any
        /// datasource passed in.
        /// </summary>
        [IsRequired]
        [DoNotEncode]
        [DataField]
        [Sortable]
        [NiceName("Datasource")]
        [PicklistField(PicklistName = typeof(ExportDatasourcesPickList), Mode = PicklistMode.DataDependent)]
        public Guid DatasourceID { get; set; }

        #endregion
        #region public int SystemClassID { get; set; }

        /// <summary>
        /// SaveForQuick fills this from the datasource's SystemClassID(); the ForeignKey attribute
        /// ties it to SystemClass's Title and to the SystemClassTitle property declared on Full.
        /// </summary>
        [IsRequired]
        [DoNotEncode]
        [DataField]
        [Sortable]
        [NiceName("System Class")]
        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.DataDependent)]
        [ForeignKey(typeof(SystemClass), "Title", "SystemClassTitle", "System Class")]
        public int SystemClassID { get; set; }

        #endregion
        #region public string Title { get; set; }

        /// <summary>
        /// Marked unique and limited to 100 characters; starts as an empty string on new records,
        /// and both the picklist and GetForDatasources sort by it.
        /// </summary>
        [IsRequired]
        [NewValue("")]
        [UniqueValue]
        [StringLength(100)]
        [Searchable]
        [DoNotEncode]
        [DataField]
        [Sortable]
        [NiceName("Title")]
        public string Title { get; set; }

        #endregion
        #region public Guid? UserID { get; set; }

        /// <summary>
        /// Owner of the map; null is allowed. SearchForCurrentUser and GetForDatasources return a
        /// map when it is public or when this matches the current user.
        /// </summary>
        [DoNotEncode]
        [DataField]
        [Sortable]
        [NiceName("User")]
        [ForeignKey(typeof(User), "UserName", "UserTitle", "User")]
        [PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.DataDependent)]
        public Guid? UserID { get; set; }

        #endregion
        #region public bool IsPublic { get; set; }

        /// <summary>
        /// Defaults to true, so a new map shows up for other users in SearchForCurrentUser and
        /// GetForDatasources unless it is cleared.
        /// </summary>
        [IsRequired]
        [NewValue(true)]
        [DoNotEncode]
        [DataField]
        [Sortable]
        [NiceName("Is Public")]
        [BoolDisplay("Yes", "No", "unknown")]
        public bool IsPublic { get; set; }

        #endregion
        #region public DateTime Created { get; set; }

        /// <summary>
        /// Set to the current time on creation; Modified below takes the same default.
        /// </summary>
        [IsRequired]
        [NewValue(NewValue.SpecialValue.Now)]
        [Disabled]
        [DoNotEncode]
        [DataField]
        [Sortable]
        [NiceName("Created")]
        public DateTime Created { get; set; }

        #endregion
        #region public Guid? CreatedBy { get; set; }

        /// <summary>
        /// Nullable audit field; nothing in this type sets it or ModifiedBy.
        /// </summary>
        [Disabled]
        [DoNotEncode]
        [DataField]
        [Sortable]
        [NiceName("Created By")]
        public Guid? CreatedBy { get; set; }

        #endregion
        #region public DateTime Modified { get; set; }

        [IsRequired]
        [NewValue(NewValue.SpecialValue.Now)]
        [Disabled]
        [DoNotEncode]
        [DataField]
        [Sortable]
        [NiceName("Modified")]
        public DateTime Modified { get; set; }

        #endregion
        #region public Guid? ModifiedBy { get; set; }

        [Disabled]
        [DoNotEncode]
        [DataField]
        [Sortable]
        [NiceName("Modified By")]
        public Guid? ModifiedBy { get; set; }

        #endregion

        #region public ExportMap()

        public ExportMap() : base() {}

        #endregion

        #region public ExportMap(tw_ExportMap obj)

        /// <summary>
        /// Wraps an existing tw_ExportMap row; GetForDatasources uses this to turn query rows into
        /// objects.
        /// </summary>
        public ExportMap(tw_ExportMap obj) : base(obj) {}

        #endregion

        #region public override System.Data.Linq.DataContext GetDataContext()

        /// <summary>
        /// CommandTimeout is in seconds, so 36000 lets a command run for up to ten hours before it
        /// times out.
        /// </summary>
        public override DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        #endregion

        #region protected static PlatformDataContext NewDataContext { get; }

        /// <summary>
        /// Each read builds a throwaway ExportMap only to reach GetDataContext and returns a
        /// brand-new context, so the caller owns it and must dispose it, as the using blocks below
        /// do.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get { return new ExportMap().GetDataContext() as PlatformDataContext; }
        }

        #endregion

        #region public class App : GalsanexCrudApplicationLogic<ExportMap, tw_ExportMap, Full, Guid, App>

        /// <summary>
        /// Search, New, Get, GetFull and Update come from the base class; the helpers below combine
        /// them with ExportMapColumn.App and DatasourceHelper.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<ExportMap, tw_ExportMap, Full, Guid, App>
        {
            #region public static PagedResult<Full> GetBySystemClassID(int SystemClassID, Galsanex.Common.Lib.QueryModifier modifier = null)

            public static PagedResult<Full> GetBySystemClassID(int SystemClassID, Galsanex.Common.Lib.QueryModifier modifier = null)
            {
                modifier = modifier ?? new Galsanex.Common.Lib.QueryModifier();
                // The filter is added to the caller's modifier object itself, so reusing that
                // modifier keeps this SystemClassID filter; a null modifier gets a fresh one.
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("SystemClassID", typeof(System.Int32).FullName, SystemClassID.ToString()));
                return Search(modifier);
            }

            #endregion
            #region public static ExportMap NewWithSystemClassID(int SystemClassID)

            public static ExportMap NewWithSystemClassID(int SystemClassID)
            {
                // Seeds New with SystemClassID through a ParameterDictionary, so the returned
                // unsaved map already carries the key.
                ExportMap obj = New(new Galsanex.Common.Lib.ParameterDictionary().AddTo("SystemClassID", SystemClassID));
                return obj;
            }

            #endregion
            #region public static PagedResult<Full> GetByUserID(Guid UserID, Galsanex.Common.Lib.QueryModifier modifier = null)

            public static PagedResult<Full> GetByUserID(Guid UserID, Galsanex.Common.Lib.QueryModifier modifier = null)
            {
                modifier = modifier ?? new Galsanex.Common.Lib.QueryModifier();
                // As in GetBySystemClassID, the UserID filter is added to the caller's own
                // modifier and matches on the Guid's string form.
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("UserID", typeof(System.Guid).FullName, UserID.ToString()));
                return Search(modifier);
            }

            #endregion
            #region public static ExportMap NewWithUserID(Guid UserID)

            public static ExportMap NewWithUserID(Guid UserID)
            {
                ExportMap obj = New(new Galsanex.Common.Lib.ParameterDictionary().AddTo("UserID", UserID));
                return obj;
            }

            #endregion

            #region Additional App methods

            /// <summary>
            /// Returns the saved map and its columns when ExportMapID finds one; otherwise it
            /// returns a new unsaved map for DatasourceID, owned by the current user and holding
            /// the given Columns. Either way it sets DatasourceTitle and renumbers and retitles the
            /// columns.
            /// </summary>
            public static ExportMap.Full GetOrNew(Guid? DatasourceID, Guid? ExportMapID, List<ExportMapColumn.Full> Columns)
            {
                // An ExportMapID that finds nothing is treated like no ID, so the call falls
                // through to building a new map.
                var result = ExportMapID != null ? ExportMap.App.GetFull(ExportMapID.Value) : null;

                // A new map can't be built without a datasource, so when no saved map is found a
                // null DatasourceID throws here.
                if (DatasourceID == null && result == null)
                    throw new Exception("DatasourceID AND ExportMapID were NULL when GetOrNew was called.  This cannot be.");

                if (result == null)
                {
                    result = new ExportMap.Full(ExportMap.App.New());
                    // Value can't fail here: the check above throws whenever both DatasourceID and
                    // result are null.
                    result.DatasourceID = DatasourceID.Value;
                    result.UserID = Galsanex.Common.Lib.PermissionHelper.CurrentUserID;

                    if (Columns != null)
                    {
                        foreach (var col in Columns)
                        {
                            col.ExportMapID = result.ExportMapID;
                            // A non-empty ExportMapColumnID is kept and Guid.Empty gets a new
                            // Guid, so every column ends up with an ID and points at the new map's
                            // ID.
                            col.ExportMapColumnID = col.ExportMapColumnID == Guid.Empty ? Guid.NewGuid() : col.ExportMapColumnID;
                        }
                    }

                    // Columns may be null here; the renumbering below then does nothing.
                    result.Columns = Columns;
                }
                else
                {
                    //load the saved columns...
                    var modifier = Galsanex.Common.Lib.QueryModifier.SingleSort("Order", Galsanex.Common.Lib.Linq.SortDirection.Ascending);
                    // Saved columns come back sorted by Order, so the renumbering below keeps
                    // their sequence.
                    var cols = ExportMapColumn.App.GetByExportMapID(result.ExportMapID, modifier);
                    result.Columns = cols.PagedData;
                }

                // For a saved map this replaces the argument with the stored datasource; for a new
                // map it is the same value.
                DatasourceID = result.DatasourceID;

                var datasource = DatasourceHelper.GetDatasource(DatasourceID.Value);

                // An unknown datasource throws rather than returning a map without a title.
                if (datasource == null)
                    throw new Exception(string.Format("The DatasourceID {0} did not return a known Datasource!", DatasourceID));

                result.DatasourceTitle = datasource.DatasourceTitle();

                if (result.Columns != null)
                {
                    //prettyup the columns & author titles
                    int order = 0;
                    foreach (var col in result.Columns)
                    {
                        // Overwrites each Order with 10, 20, 30 and so on in list order: three
                        // columns stored as 1, 5 and 7 become 10, 20 and 30, leaving gaps of ten.
                        col.Order = order = order + 10;

                        // DisplayTitle is rebuilt from SourceName every time, replacing any title
                        // the column already held.
                        col.DisplayTitle = col.SourceName.GetNicePropertyName(true);
                    }
                }

                return result;
            }

            /// <summary>
            /// Saves the map's title, visibility and datasource, then deletes every stored column
            /// row for ExportMapID and writes the given Columns in their place. Returns the
            /// accumulated validation results; a null or empty column list throws before anything
            /// is written.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection SaveForQuick(Guid ExportMapID, string Title, bool IsPublic, Guid? DatasourceID, List<ExportMapColumn.Full> Columns)
            {
                if (Columns == null || Columns.Count == 0)
                    throw new Exception("Please provide at least one column!");

                // Guid.Empty means there is no saved map to look up; an ID that finds nothing is
                // handled the same way.
                var exp_map = ExportMapID != Guid.Empty ? ExportMap.App.Get(ExportMapID) : null;

                 // For a saved map the stored datasource wins over the argument, as in GetOrNew.
                 if (exp_map != null)
                    DatasourceID = exp_map.DatasourceID;

                 var pd = new ParameterDictionary { { "ExportMapID", ExportMapID }, { "Title", Title }, { "IsPublic", IsPublic }, { "DatasourceID", DatasourceID }, };

                // The owner is only supplied when no saved map was found.
                if (exp_map == null)
                    pd.Add("UserID", PermissionHelper.CurrentUserID);

                // SystemClassID is only added when a datasource is found; a null DatasourceID or
                // an unknown datasource leaves it out of the update.
                if(DatasourceID.HasValue)
                {
                    var datasource = DatasourceHelper.GetDatasource(DatasourceID.Value);

                    if (datasource != null)
                        pd.Add("SystemClassID", datasource.SystemClassID());
                }

                ValidationResultCollection results;

                // The map update, the column delete and the column writes share this
                // read-committed transaction, and it is completed only at the end when every step
                // succeeded.
                using (var trx = TransactionHelper.NewReadCommitted())
                {
                    results = ExportMap.App.Update(ExportMapID, pd); 
                
                    if (results.WasSuccessful)
                    {

                        // The delete runs on its own new data context and is submitted at once,
                        // before any column is written.
                        using (var db = ExportMap.NewDataContext)
                        {
                            //clear out the current columns for this map...
                            var db_cols = db.tw_ExportMapColumns.Where(x => x.ExportMapID == ExportMapID);
                            db.tw_ExportMapColumns.DeleteAllOnSubmit(db_cols);
                            db.SubmitChanges();
                        }

                        foreach (var col in Columns)
                        {
                            col.ExportMapID = ExportMapID;
                            // Each column is pointed at this map before its Update, and its result
                            // is added to the running collection.
                            results += ExportMapColumn.App.Update(col);

                            // The first failing column returns at once, leaving the using block
                            // without trx.Complete being called.
                            if (!results.WasSuccessful)
                                return results;
                        }
                    }

                    if (results.WasSuccessful)
                        trx.Complete();
                }

                return results;
            }

            /// <summary>
            /// Lists the maps that are public or owned by the current user, applying the modifier's
            /// filters, sorting and paging through search_query and Apply on one context.
            /// </summary>
            public static PagedResult<Full> SearchForCurrentUser(Galsanex.Common.Lib.QueryModifier modifier = null)
            {
                // This method uses a context so that Filters by single-fields can be performed on this method
                using (var ctx = ExportMap.NewDataContext)
                {
                    Guid? logged_in_userd_id = Galsanex.Common.Lib.PermissionHelper.CurrentUserID;
                    var query = search_query(ctx, modifier).Where(x => x.IsPublic || x.UserID == logged_in_userd_id);
                    return query.Apply(ctx, modifier);
                }

            }

            /// <summary>
            /// Returns the maps on any of the given datasources that are public or owned by the
            /// current user, sorted by Title. A null array returns null; an empty one matches
            /// nothing and gives an empty list.
            /// </summary>
            public static List<ExportMap> GetForDatasources(params Guid[] DatasourceIDs)
            {
                if (DatasourceIDs == null)
                    return null;


                var logged_in_userd_id = Galsanex.Common.Lib.PermissionHelper.CurrentUserID;

                using (var ctx = ExportMap.NewDataContext)
                {
                    var query = ctx.tw_ExportMaps.Where(em => DatasourceIDs.Contains(em.DatasourceID) && (em.UserID == logged_in_userd_id || em.IsPublic)).OrderBy(em => em.Title).Select(em => new ExportMap(em) { Title = em.Title });
                    return query.ToList();
                }
            }

            /// <summary>
            /// Returns, sorted, the datasource column names that no saved column of this map uses
            /// as SourceName; for example, available A, B and C with A attached gives B and C.
            /// Returns null when the map, its datasource or the datasource's columns can't be
            /// found.
            /// </summary>
            public static List<string> GetColumnsNotYetAttached(Guid ExportMapID)
            {
                var export_map = ExportMap.App.Get(ExportMapID);

                if (export_map == null)
                    return null;

                //get a list of columns already attached
                var attached_columns = ExportMapColumn.App.GetByExportMapID(ExportMapID, null);

                List<string> colnames = new List<string>();
                colnames.AddRange(attached_columns.Select(x => x.SourceName));

                //get all available columns
                var ds = DatasourceHelper.GetDatasource(export_map.DatasourceID);
                if (ds == null) return null;

                var avail_columns = DatasourceHelper.GetColumnsFor(ds);
                if (avail_columns == null) return null;

                return avail_columns.Select(x => x.Name).Where(x => !colnames.Contains(x)).OrderBy(x => x).ToList();
            }

            /// <summary>
            /// Loads the map and its columns in Order and hands both, with Parameters, to
            /// DatasourceHelper, which builds the CSV text.
            /// </summary>
            public static string GetAsCSV(Guid ExportMapID, ParameterDictionary Parameters)
            {
                var em = ExportMap.App.Get(ExportMapID);
                var modifier = Galsanex.Common.Lib.QueryModifier.SingleSort("Order", Galsanex.Common.Lib.Linq.SortDirection.Ascending);
                // Each column is wrapped in ExportMapColumn.Full, the element type of the list
                // passed to ExportSpecificColumnsToCSV.
                var columns = ExportMapColumn.App.GetByExportMapID(ExportMapID, modifier).Select(x => new ExportMapColumn.Full(x)).ToList();
                return DatasourceHelper.ExportSpecificColumnsToCSV(em.DatasourceID, Parameters, columns);
            }
            #endregion
        }
        #endregion

        #region public class SystemFilters

        public class SystemFilters
        {
        }

        #endregion

        #region public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Runs before a map is deleted. Without confirmation it only reports how many columns
            /// would go, as a Confirm-level result; with confirmation it first deletes each column.
            /// Anything that isn't an ExportMap returns success without changes.
            /// </summary>
            public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;
                ExportMap obj_to_delete = to_delete as ExportMap;
                if (obj_to_delete == null)
                    return results;

                using (var trx = TransactionHelper.NewReadCommitted())
                {
                    string confirmed_message = "";
                    int count = 0;

                    var children = ExportMapColumn.App.GetByExportMapID(obj_to_delete.ExportMapID, null);

                    if (children != null && children.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            // Each child delete passes true as confirmed, and all results are
                            // summed into one collection.
                            foreach (ExportMapColumn.Full child in children)
                                results += ExportMapColumn.App.Delete(child.ExportMapColumnID, true);
                        }
                        else
                        {
                            // Example: four columns produce the message "<b>4</b> Export Map
                            // Columns will also be deleted.<br/>".
                            count = children.TotalRecords.GetValueOrDefault();
                            if (count > 0)
                                confirmed_message += string.Format("<b>{0}</b> Export Map Columns will also be deleted.<br/>", count);
                        }
                    }

                    // A message is only built on the unconfirmed path, so the Confirm prompt is
                    // never added after children were deleted.
                    if (!String.IsNullOrEmpty(confirmed_message) && results.WasSuccessful)
                        results.AddResult(new Galsanex.Common.Lib.Validation.ValidationResult()
                        {
                            ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Confirm,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + confirmed_message
                        });

                    if (results.WasSuccessful)
                        trx.Complete();

                    return results;
                }

            }
        }

        #endregion

        #region public override int GetSystemClassId()

        /// <summary>
        /// Throws on every call, so any code asking this type for its system class ID gets an
        /// exception instead of a number.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type ExportMap does not have its SystemClassId set!");
        }

        #endregion

        #region public override string SecurableName { get; }

        public override string SecurableName
        {
            get { return "ExportMap"; }
        }

        #endregion

        #region public class Full : ExportMap, IExtend<ExportMap, Full>

        /// <summary>
        /// The map plus display extras: the two titles named by the ForeignKey attributes, along
        /// with DatasourceTitle and Columns, which GetOrNew fills in.
        /// </summary>
        [System.Xml.Serialization.XmlType("ExportMapFull", Namespace = "https://www.jalmevo.com/schemas/ExportMapFull")]
        public class Full : ExportMap, IExtend<ExportMap, Full>
        {
            #region public Full()

            public Full() {}

            #endregion

            #region public Full(object obj)

            /// <summary>
            /// Copies matching values from obj onto this instance through ApplicationCommon.Apply;
            /// GetOrNew wraps a fresh map this way.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            #endregion

            #region public Full(object[] args)

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            #endregion

            #region Included child FK field

            [DataField]
            [NiceName("System Class")]
            public string SystemClassTitle { get; set; }

            #endregion
            #region Included child FK field

            [DataField]
            [NiceName("User")]
            public string UserTitle { get; set; }

            #endregion

            #region child object

            /// <summary>
            /// Not marked DataField; GetOrNew sets it from the datasource's DatasourceTitle().
            /// </summary>
            public string DatasourceTitle { get; set; }

            #endregion
            #region child object

            /// <summary>
            /// Not marked DataField; GetOrNew fills it with the given or saved columns in Order.
            /// </summary>
            public List<ExportMapColumn.Full> Columns { get; set; }

            #endregion
        }

        #endregion

        #region public class ExportMapPickList : PickList

        public class ExportMapPickList : PickList
        {
            #region public override List<PickListItem> GetItems(object key)

            /// <summary>
            /// Builds title/ID items sorted by Title, optionally narrowed by an ExportMapID in a
            /// ParameterDictionary key. When nothing matches, it returns a single "None to display"
            /// item whose value is null.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> list = new List<PickListItem>();

                QueryModifier modifier = Galsanex.Common.Lib.QueryModifier.EnsureDefaultSorting(null, "Title");
                PagedResult<Full> result = null;
                bool run_search = true;

                // Any key that isn't a ParameterDictionary, including null, is treated as an empty
                // one, so no search term is added.
                ParameterDictionary pd = key as ParameterDictionary ?? new ParameterDictionary();

                if (pd != null && pd.ContainsKey("ExportMapID"))
                {
                    object pval = pd["ExportMapID"];
                    if (pval != null) modifier.AddSearch("ExportMapID", pval.ToString());
                }

                if (run_search) result = App.Search(modifier);

                if (result == null || result.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }

                // Each item's label is the map's title and its value is the ID's string form.
                foreach (Full ret in result)
                    list.Add(new PickListItem(Convert.ToString(ret.Title), Convert.ToString(ret.ExportMapID)));

                return list;
            }

            #endregion
            #region public override Type OperatingOnType

            public override Type OperatingOnType
            {
                get { return typeof(ExportMap); }
                set { }
            }

            #endregion
            #region public override Type FinderType

            public override Type FinderType
            {
                get { return typeof(ExportMapView); }
            }

            #endregion
        }

        #endregion
    }
}
