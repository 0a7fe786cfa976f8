/*
 * Stores a saved query filter (its title, target type name, owner, visibility flags and category)
 * and turns its ordered conditions into a WhereConditionGroup for the query layer. Conditions live
 * in separate FilterCondition rows. The nested App class loads them by Order and checks that their
 * parens balance. ParseConditions then walks them, building nested groups for parens, system
 * filters and filters used inside filters. App also handles searching under the
 * public/owned/published rules, saving inside a transaction with an automatic Active condition and
 * a LastCount refresh, copying, and comparison testing. CascadingDelete decides whether a filter
 * may be deleted, and FilterPickList lists the filters visible for one system class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using System.Linq.Expressions;
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using System.Xml.Serialization;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Helpers;
using JalmeVo.APIs.Portal.Application.Users;
using LinqKit;

namespace Galsanex.Platform.Application
{

    

    /// <summary>
    /// The nested CascadingDelete class is attached here as an attribute, which is how its
    /// OnBeforeDelete checks become tied to this type; GenerateOrder lists a subset of the data
    /// properties by name.
    /// </summary>
    [GenerateOrder(new string[] { "FilterID", "Title","OperatingOnType","UserID","IsPublic","Description","LastCount" })]
    [Filter.CascadingDelete]

    public class Filter : GalsanexPlatformObject<Filter, Data.tw_Filter>, IFilterProvider
    {
        // Delegates to App.Get, which can yield null for an unknown ID, as the checks in GetGroup
        // and RefreshLastCount show.
        public static Filter Get(System.Guid FilterID) { return App.Get(FilterID); }
        #region Class Implementation

        #region Properties

        // New records get a fresh Guid from the NewValue special value, and the key is hidden and
        // disabled in the editor; Copy and GetGroup replace it with Guid.NewGuid() on copies.
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Filter")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid FilterID { get; set; }

        // Required, limited to 100 characters and searchable; Copy appends " - Copy" to it, and
        // TestFiltersAgainstEachOther prefixes it when labelling results.
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public string Title { get; set; }

        [NiceName("Description")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(1000)]
        [Searchable]
        [NewValue("")]
        [IsTextArea]
        public string Description { get; set; }

        // Holds a type name that is resolved with Type.GetType in GetFilterList, GetDataType,
        // RefreshLastCount, Update and the picklist. A name that doesn't resolve makes those paths
        // skip the filter, return null or throw. The same string is matched against
        // tw_SystemClasses.FullyQualifiedTypeName in the SQL joins.
        [NiceName("Table where filter will be used"), 
        Sortable, DataField, DoNotEncode, StringLength(255), 
            Searchable, 
        IsRequired, 
         NewValue(""),
      PicklistField
        (
        PicklistName = typeof(FilterableOperatingOnTypesPickList), 
        Mode = PicklistMode.List
        )]
        public string OperatingOnType { get; set; }

        // The owner; ApplyAdditionalNewValues sets it to the current user. Together with IsPublic
        // it decides who may see the filter in Search, SearchPublishedOrOwned,
        // GetUniqueOperatingOnTypes and FilterPickList.
        [PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.List)]
        [NiceName("User")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? UserID { get; set; }

        // When true, the filter is visible to users other than its owner. App.Update forces it to
        // true whenever a change sets IsPublished to false.
        [NiceName("Is Public")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool IsPublic { get; set; }

        // Defaults to true; SearchPublished, SearchPublishedOrOwned, GetUniqueOperatingOnTypes and
        // FilterPickList leave out filters where it is false, while Search ignores it.
        [NiceName("Is Published")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool IsPublished { get; set; }

        // Hidden text field that GetBySystemClassID copies into its projected Full rows.
        [NiceName("Quick")]
        [DataField]
        [DoNotEncode]
        [IsTextArea]
        [Searchable]
        [Hidden]
        [NewValue("")]
        public string Quick { get; set; }

        // Nullable until RefreshLastCount first writes the count returned by the target type's
        // GetFilterCount.
        [NiceName("Last Count")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int? LastCount { get; set; }

        // The BoolDisplay values are HTML spans rendered as-is; FilterPickList offers only filters
        // where this is true.
        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public bool Active { get; set; }

        // New records start from the Light_DateTimeMinValue special value and are displayed in
        // local time; the field is disabled in the editor.
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Light_DateTimeMinValue)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.LocalDateTime)]
        public DateTime Created { get; set; }

        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Light_DateTimeMinValue)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.LocalDateTime)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public Guid? ModifiedBy { get; set; }

        // FilterPickList appends "|true" or "|false" to each item's text from this flag, so the
        // picker can tell which filters take runtime changes to their conditions.
        [IsRequired]
        [NiceName("Allow filter conditions to be edited at runtime", "When you create a filter in TelteNo, you add conditions (e.g., 'gender = male,' 'city = Boulder,' etc.) to the filter. For example, a filter titled <em>People with addresses in Boulder</em> will have the condition 'addresses where city = Boulder.' When you apply this filter in the people table, it will return a list of all people with addresses in Boulder. But, what if next time you want to see a list of people in Denver? Normally, you'd have to build another filter to do this. However, if you check the box here, you can create a single filter with 'editable' conditions instead. This means you can create one filter and title it 'People who live in city X' and add an editable condition for the city. When you apply the filter to the people table, you will be able to change the city condition to any city you'd like on-the-fly (i.e., at <em>runtime</em>).<br /><br />Keep in mind, not all filters need this option checked, use this option only for filters that would be helpful to change at the moment you apply it to a table.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool AllowRuntime { get; set; }

        // Foreign key to FilterCategory whose Title is exposed as FilterCategoryTitle on Full;
        // GetByFilterCategoryID filters on this column.
        [PicklistField(PicklistName = typeof(FilterCategory.FilterCategoryPickList), Mode = PicklistMode.List)]
        [ForeignKey(typeof(FilterCategory), "Title", "FilterCategoryTitle", "Filter Category")]
        [NiceName("Filter Category")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? FilterCategoryID { get; set; }

        #endregion
        #region Constructors

        public Filter() { }
        // Builds the object from a tw_Filter data row through the base class.
        public Filter(tw_Filter obj) : base(obj) { }

        #endregion

        // Each call returns a new PlatformDataContext whose CommandTimeout of 36000 is in seconds,
        // that is 10 hours, so long filter counts and joins are not cut off early.
        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new PlatformDataContext(base.GetConnectionString()) { CommandTimeout = 36000 };
        }
        // Creates a throwaway Filter just to reach the instance GetDataContext. Every access
        // yields a new context, so each caller below wraps it in a using block.
        protected static PlatformDataContext NewDataContext
        {
            get { return new Filter().GetDataContext() as PlatformDataContext; }
        }
        #endregion

        #region FilterProvider Interface Implementation
        /// <summary>
        /// The FilterProvider Interface.  Returns a WhereConditionGroup for the Filter with the indicated GUID.
        /// </summary>
        /// <param name="OverrideParameters">A set of name-value pairs that should, for the sole purpose of this Query, be used a replacements for the filter's saved parameters.</param>
        WhereConditionGroup IFilterProvider.GetGroup(Guid ID, RuntimeFilterParameter[] OverrideParameters)
        {
            // The ID may name either a whole filter or a single filter condition. A filter yields
            // a group from all its saved conditions. A condition yields a one-condition group
            // built under its parent filter's target type. When the ID matches neither, the method
            // returns null.
            var filter = App.Get(ID);
            if (filter == null)
            {
                var cond = FilterCondition.App.GetFull(ID);
                if (cond != null)
                {
                    // The parent filter supplies the target type for the lone condition; the
                    // copy's new ID is set only on this in-memory object and nothing here saves
                    // it.
                    filter = App.Get(cond.ParentFilterID);
                    filter.FilterID = Guid.NewGuid(); // leave the last filter alone
                    // Zeroing the parens lets the lone condition pass the balance check and parse
                    // as a flat condition; with, say, 1 opening and 0 closing the balance would be
                    // 1 and ToWhereConditionGroup would throw.
                    cond.OpeningParens = cond.ClosingParens = 0;
                    #region fix the operator
                    // The Any* operator variants are replaced by their plain counterparts, the
                    // same mapping ParseConditions applies to the operator of a parenthesised
                    // group.
                    if (cond.Operator == "AnyLike")
                        cond.Operator = "And";
                    else if (cond.Operator == "OrAnyLike")
                        cond.Operator = "Or";
                    else if (cond.Operator == "AnyNotLike")
                        cond.Operator = "AndNot";
                    else if (cond.Operator == "OrAnyNotLike")
                        cond.Operator = "OrNot";
                    #endregion
                    // Copying QuickFilterID into FilterID makes ParseConditions take its
                    // nested-filter branch, so the referenced filter is expanded in place of this
                    // condition.
                    if (cond.QuickFilterID.HasValue) cond.FilterID = cond.QuickFilterID;
                    cond.IgnoreAndAnyAutomaticConversion = true;
                    // Passing the single condition as OverrideConditions keeps
                    // ToWhereConditionGroup from loading the filter's saved conditions.
                    return Filter.App.ToWhereConditionGroup(filter, new List<FilterCondition.Full>() { cond }, OverrideParameters);
                }
            }
            else
            {
                // A null override list makes ToWhereConditionGroup load the filter's own
                // conditions sorted by Order.
                return Filter.App.ToWhereConditionGroup(filter, null, OverrideParameters);
            }
            return null;
        }

        List<KeyValuePair<Guid, string>> IFilterProvider.GetFilterList(Type[] for_types)
        {
            // Search applies the public-or-owned rule with Title as the default sort, and only the
            // rows in PagedData are examined below.
            var filters = Filter.App.Search(QueryModifier.EnsureDefaultSorting(null, "Title"));
            // Requested types that have no system class ID are dropped here, so a filter can only
            // match a type that is registered.
            var type_ids = new List<int>();
            if (for_types != null)
            {
                foreach (var t in for_types)
                {
                    var cid = SystemClass.App.GetClassID(t);
                    if (cid.HasValue)
                    {
                        type_ids.Add(cid.Value);
                    }
                }
            }

            var ret = new List<KeyValuePair<Guid, string>>();

            foreach (var f in filters.PagedData)
            {
                // OperatingOnType holds the type's name, whose class ID is compared; a name that no
                // longer resolves is skipped. With null or unknown for_types, the list is empty.
                var n = Type.GetType(f.OperatingOnType);
                if (n != null)
                {
                    // A filter whose type has no class ID gets -1, so Contains can compare a plain
                    // int.
                    if (type_ids.Contains(SystemClass.App.GetClassID(n) ?? -1))
                        ret.Add(new KeyValuePair<Guid, string>(f.FilterID, f.Title));
                }
            }

            return ret;
        }
        System.Reflection.MethodInfo IFilterProvider.GetSystemFilterMethod(string SystemFilterID)
        {
            // Delegates to SystemFilter to find the method behind a system filter ID.
            return SystemFilter.GetSystemFilterMethod(SystemFilterID);
        }


        ParameterDictionary IFilterProvider.GetSystemFilterValues(Guid FilterConditionIDOrTemplateID)
        {
            // The ID is tried first as a saved condition, whose stored metadata values become the
            // parameters. Otherwise it is tried as a runtime parameter template, whose pending
            // changes are returned. When neither exists, the result is null.
            var cond = FilterCondition.App.Get(FilterConditionIDOrTemplateID);
            if (cond != null)
            {
                return MetaDataValue.App.GetByParentIDAsDictionary(FilterConditionIDOrTemplateID);
            }
            else
            {
                var temp = SystemFilterRuntimeParameterTemplate.App.GetWithChangesIntact(FilterConditionIDOrTemplateID);
                if (temp != null)
                {
                    return temp.ChangesAsDictionary;
                }
                else
                {
                    return null;
                }
            }
        }


        #endregion

        #region Platform Object Overrides

        public override Type GetEditorViewType()
        {
            // The view used to edit a filter; FilterPickList reports the same view as its finder.
            return typeof(Views.FilterView);
        }

        public override int GetSystemClassId()
        {
            // The fixed system class ID this type reports through GetSystemClassId.
            return 800;
        }

        public override string SecurableName
        {
            // Name under which permissions for filters are checked.
            get { return "Filter"; }
        }

        #endregion

        // CRUD logic for tw_Filter rows, with Filter.Full as the extended result type; the static
        // methods here shadow or add to the base operations.
        public class App : GalsanexCrudApplicationLogic<Filter, tw_Filter, Filter.Full, Guid, App>
        {
            /// <summary>
            /// The category condition is added to the caller's modifier in place, so a modifier
            /// passed in keeps that ColumnFilter after the call.
            /// </summary>
            public static PagedResult<Filter.Full> GetByFilterCategoryID(Guid FilterCategoryID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();

                modifier.AddColumnFilter(new ColumnFilter("FilterCategoryID", "System.Guid", FilterCategoryID.ToString()));
                return Search(modifier);
            }


            #region Application Callbacks

            /// <summary>
            /// Creates an unsaved filter with FilterCategoryID preset through the same
            /// ParameterDictionary path App.New uses for defaults.
            /// </summary>
            public static Filter NewWithFilterCategoryID(Guid FilterCategoryID)
            {
                var f = App.New(new ParameterDictionary().AddTo("FilterCategoryID", FilterCategoryID));

                return f;
            }


            /// <summary>
            /// Supplies the computed columns of Full as SQL subqueries. OperatingOnTitle is the
            /// title of the system class whose FullyQualifiedTypeName equals the filter's
            /// OperatingOnType, and Username is the owner's user name. The dictionary keys match
            /// the Full property names.
            /// </summary>
            public override Dictionary<string, Expression<Func<tw_Filter, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
            {
                var c = Context as PlatformDataContext;
                return new Dictionary<string, Expression<Func<tw_Filter, object>>>() {
                      
                                {"OperatingOnTitle",x=> c.tw_SystemClasses.FirstOrDefault( (s)=> s.FullyQualifiedTypeName == x.OperatingOnType).Title},
                                {"Username",x => c.tw_Users.FirstOrDefault( u => u.UserID == x.UserID).UserName}
                            };

            }

            #region Filter testing

            /// <summary>
            /// Runs every stored filter through both the second data context and the platform
            /// count, and returns the results in pairs. Filters are loaded straight from
            /// tw_Filters, so visibility and published flags are not applied. A pair is marked red
            /// when both sides succeeded but their counts differ.
            /// </summary>
            public static List<UsersApp.FilterResult> TestFiltersAgainstEachOther()
            {
                var results = new List<UsersApp.FilterResult>();
                using (var db = Filter.NewDataContext)
                {
                    using (var jalmevo_db = new JalmeVo.Data.JalmeVoDataContext())
                    {
                        var filters = db.tw_Filters.ToList();
                        foreach (var filter in filters)
                        {
                            // Maps a platform type name to its legacy counterpart. The dotted
                            // replacement must run first so the class gains its tw_ prefix, and
                            // the second catches the bare namespace, such as the assembly part.
                            // Example: "Galsanex.Platform.Application.Person,
                            // Galsanex.Platform.Application" becomes "JalmeVo.Data.tw_Person,
                            // JalmeVo.Data". Filters whose type has no legacy counterpart are
                            // left out of the results.
                            var type = Type.GetType(filter.OperatingOnType.Replace("Galsanex.Platform.Application.", "JalmeVo.Data.tw_").Replace("Galsanex.Platform.Application", "JalmeVo.Data"));
                            if (type != null)
                            {
                                // GetTable(type) returns the second context's table whose rows are
                                // of the mapped type, which UsersApp.TestFilter then queries for
                                // the same filter ID.
                                var table = jalmevo_db.GetTable(type);
                                var jalmevo_result = UsersApp.TestFilter(type, table, filter.Title, filter.FilterID);
                                jalmevo_result.Title = "JalmeVo: " + jalmevo_result.Title;
                                jalmevo_result.FilterID = filter.FilterID;

                                // The platform count comes from RefreshLastCount, so this test
                                // also writes LastCount for each filter and its conditions, and
                                // the timing includes those writes.
                                var validation = ValidationResultCollection.Success;
                                var started = DateTime.Now;
                                try
                                {
                                    validation += RefreshLastCount(filter.FilterID);
                                }
                                catch (Exception ex)
                                {
                                    // An exception is recorded instead of thrown so one broken
                                    // filter doesn't stop the loop; the first recorded message
                                    // becomes the result's error text.
                                    validation.Add(ex);
                                }

                                var platform_result = new UsersApp.FilterResult()
                                {
                                    Title = "TPA: " + filter.Title,
                                    FilterID = filter.FilterID,
                                    Milliseconds = (int)(DateTime.Now - started).TotalMilliseconds
                                };
                                // The count is read back from RefreshLastCount's message: "The
                                // count was <b>42</b>." loses both fixed pieces and leaves "42",
                                // which becomes 42. Changing that message format breaks this
                                // parse.
                                if (!validation.WasSuccessful)
                                    platform_result.ErrorMessage = validation.ExceptionsWarningsAndFatals[0].Message;
                                else
                                    platform_result.Count = Convert.ToInt32(validation.Message.Replace("The count was <b>", "").Replace("</b>.", ""));

                                // Red highlighting needs both sides error-free; a failure on
                                // either side leaves the title plain even though the counts
                                // differ.
                                if (jalmevo_result.Count != platform_result.Count && string.IsNullOrEmpty(jalmevo_result.ErrorMessage) && string.IsNullOrEmpty(platform_result.ErrorMessage))
                                    platform_result.Title = "<span style=\"color:red\"><b>" + platform_result.Title + "</b></span>";

                                // The second context's result is always added before the platform
                                // result, so callers can read the list in pairs.
                                results.Add(jalmevo_result);
                                results.Add(platform_result);
                            }
                        }
                    }
                }
                return results;
            }

            /// <summary>
            /// Counts one filter's rows against a platform table. A modifier carries only the
            /// FilterID, and ApplyTo&lt;T&gt; is invoked by reflection with the table's element
            /// type. Any failure becomes an HTML error message, so this method doesn't throw for
            /// query errors.
            /// </summary>
            public static UsersApp.FilterResult TestFilter(PlatformDataContext ctx, Type type, System.Data.Linq.ITable table, tw_Filter Filter)
            {
                var result = new UsersApp.FilterResult();
                try
                {
                    var started = DateTime.Now;
                    var modifier = new QueryModifier() { FilterID = Filter.FilterID };
                    // Table<T> has one generic argument, the row type, which selects the
                    // ApplyTo<T> instance to call.
                    var method = GetGenericQueryable(table.GetType().GetGenericArguments()[0]);
                    var records = method.Invoke(null, new object[] { table, ctx, modifier }) as System.Collections.IEnumerable;
                    var count = 0;
                    // The reflected result is a non-generic IEnumerable, so the items in the
                    // returned PagedData list are counted by enumeration.
                    foreach (var record in records)
                        count++;

                    result.Title = Filter.Title;
                    result.OperateOn = table.GetType().Name.Replace("tw_", "");
                    result.Milliseconds = (int)(DateTime.Now - started).TotalMilliseconds;
                    result.Count = count;
                }
                catch (Exception ex)
                {
                    // Invoke wraps exceptions from the called method in a
                    // TargetInvocationException, so the inner exception's message and stack trace
                    // are preferred when present.
                    var message = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                    var stack_trace = ex.InnerException != null ? ex.InnerException.StackTrace : ex.StackTrace;
                    // Produces the filter title, the message and a 2px-high stack trace box that
                    // expands to full height when clicked, followed by a rule.
                    result.ErrorMessage = string.Format("<div>{2}<br/>{0}<br/><div style=\"height:2px;border:solid 1px black;overflow:hidden\" onclick=\"this.style.height='auto';\">{1}</div></div><hr/>", message, stack_trace, Filter.Title);
                }
                return result;
            }

            /// <summary>
            /// The generic target that GetGenericQueryable closes over a row type; it returns the
            /// page of rows left after the modifier, including its FilterID, is applied.
            /// </summary>
            private static List<T> ApplyTo<T>(IQueryable<T> SourceQuery, PlatformDataContext ctx, QueryModifier modifier) where T : class
            {
                return SourceQuery.Apply(ctx, modifier).PagedData;
            }

            /// <summary>
            /// Finds ApplyTo by name among private static methods; renaming it or changing its
            /// visibility would leave apply_to null and make MakeGenericMethod fail.
            /// </summary>
            private static System.Reflection.MethodBase GetGenericQueryable(Type element_type)
            {
                var methods = typeof(Filter.App).GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).ToList();
                var apply_to = methods.Where(x => x.IsGenericMethod).Where(x => x.Name == "ApplyTo").FirstOrDefault();
                return apply_to.MakeGenericMethod(element_type);
            }

            #endregion

            /// <summary>
            /// Deletes the filter only when no condition row refers to it through the FilterID
            /// column, the column ParseConditions treats as a nested-filter reference. Otherwise it
            /// returns Success without deleting. The deletion is confirmed, so CascadingDelete
            /// removes the filter's own conditions.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection DeleteIfNotUsed(Guid FilterID)
            {
                using (var db = Filter.NewDataContext)
                {
                    var conditions = from fc in db.tw_FilterConditions
                                     where FilterID == fc.FilterID
                                     select fc.FilterConditionID;
                    if (conditions.Count() == 0)
                        return Filter.App.Delete(FilterID, true);
                    else
                        return Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
                }
            }

            /// <summary>
            /// Keeps published filters that are public or owned by the current user, then applies
            /// the caller's modifier for paging and sorting.
            /// </summary>
            public static PagedResult<Filter.Full> SearchPublishedOrOwned(QueryModifier modifier = null)
            {
                var userid = PermissionHelper.CurrentUserID;
                using (var db = Filter.NewDataContext)
                {
                    var whr = search_query(db, modifier).Where((f) => f.IsPublished && (f.UserID == userid || f.IsPublic));
                    return whr.Apply(db, modifier);
                }
            }

            /// <summary>
            /// Keeps every published filter regardless of owner or IsPublic.
            /// </summary>
            public static PagedResult<Filter.Full> SearchPublished(QueryModifier modifier = null)
            {
                var userid = PermissionHelper.CurrentUserID;
                using (var db = Filter.NewDataContext)
                {
                    var whr = search_query(db, modifier).Where((f) => f.IsPublished);
                    return whr.Apply(db, modifier);
                }
            }

            /// <summary>
            /// The predicate starts as true AND IsPublic, which is just IsPublic, and gains OR
            /// UserID == userid only when someone is signed in. Signed in, it keeps public filters
            /// plus the user's own; anonymous, only public ones. Unlike the two searches above,
            /// IsPublished is not checked.
            /// </summary>
            public static PagedResult<Filter.Full> Search(QueryModifier modifier = null)
            {
                var userid = PermissionHelper.CurrentUserID;
                using (var db = Filter.NewDataContext)
                {
                    var c = PredicateBuilder.True<Filter.Full>();
                    c = c.And(x => x.IsPublic);
                    if (userid.HasValue)
                        c = c.Or(x => x.UserID == userid);

                    var whr = search_query(db, modifier).Where(c);
                    return whr.Apply(db, modifier);
                }
            }

            /// <summary>
            /// Builds an unsaved filter preset to operate on the given system class, for creating a
            /// filter from a picklist. It throws when either the class's type or its SystemClass
            /// record can't be found.
            /// </summary>
            public static Filter.Full GetNewForPicklist(int ParentSystemClassID)
            {
                var ret = new Filter.Full(App.New());
                var t = SystemClass.App.GetType(ParentSystemClassID);
                var sc = SystemClass.App.Get(ParentSystemClassID);
                if (t == null || sc == null)
                    throw new Exception(string.Format("The an unknown ParentSystemClassID ({0}) was provided to Filter.App.GetNewForPicklist.", ParentSystemClassID));


                ret.OperatingOnType = t.GetFullName();
                ret.OperatingOnTitle = t.Name;

                return ret;
            }

            /// <summary>
            /// Returns each system class that has at least one published filter visible to the
            /// current user. The join uses an exact match between OperatingOnType and
            /// FullyQualifiedTypeName, so the namespace mapping in GetBySystemClassID does not
            /// apply here.
            /// </summary>
            public static List<SystemClass> GetUniqueOperatingOnTypes()
            {
                var userid = PermissionHelper.CurrentUserID;
                using (var DC = NewDataContext)
                {
                    var filters = DC.tw_Filters;
                    var system_classes = DC.tw_SystemClasses;

                    var joined = from f in filters
                                 join sc in system_classes on f.OperatingOnType equals sc.FullyQualifiedTypeName
                                 where (f.IsPublic || f.UserID == userid) && f.IsPublished
                                 orderby sc.Title
                                 select new SystemClass(sc);

                    return joined.Distinct().ToList();
                }
            }

            /// <summary>
            /// Turns the type names from GetOperatingOnTypeCanFilterWith into a sorted,
            /// comma-separated list of nice names. Names that Type.GetType can't resolve are
            /// skipped, and an empty list gives an empty string.
            /// </summary>
            public static string GetOperatingOnTypeCanFilterDescription(string OperatingOnType)
            {
                var l = GetOperatingOnTypeCanFilterWith(OperatingOnType);
                if (l != null && l.Count > 0)
                {
                    var wl = new List<string>();
                    foreach (var o in l)
                    {
                        var t2 = Type.GetType(o);
                        if (t2 != null)
                        {
                            wl.Add(TextHelper.GetNicePropertyName(t2.Name));
                        }
                    }
                    return string.Join(", ", wl.OrderBy(x => x).ToArray());
                }
                return "";
            }

            /// <summary>
            /// Lists the type names a condition on the given type can refer to. MetaDataValue is
            /// always present. When the type resolves, the list adds the type itself, the targets
            /// of its OpenJoinTrait attributes, the types its ForeignKey properties point to, and
            /// the types that carry a join trait aimed at it. It also adds platform-object types
            /// with a declared ForeignKey to it. Only the assembly containing Person is scanned,
            /// and duplicates are skipped by string comparison before the final sort.
            /// </summary>
            public static List<string> GetOperatingOnTypeCanFilterWith(string OperatingOnType)
            {
                var fks = new List<string>() { typeof(MetaDataValue).GetFullName() };
                if (!string.IsNullOrEmpty(OperatingOnType))
                {
                    var operton_type = Type.GetType(OperatingOnType);
                    if (operton_type != null)
                    {
                        var jalmevo_assm = System.Reflection.Assembly.GetAssembly(typeof(Person));
                        var types = jalmevo_assm.GetTypes();

                        fks.Add(OperatingOnType);

                        #region prepopulate fks with this type's foreign keys, if any
                        var properties = operton_type.GetProperties();
                        var fkproperties = new List<ForeignKey>();

                        var traits = new List<OpenJoinTraitAttribute>();
                        var attributes = operton_type.GetCustomAttributes(true);
                        foreach (var a in attributes)
                        {
                            var t = a as OpenJoinTraitAttribute;
                            if (t != null) traits.Add(t);
                        }

                        foreach (var prop in properties)
                        {
                            // Only the first ForeignKey attribute on each property is kept, and
                            // inherited attributes are not searched.
                            var props = prop.GetCustomAttributes(typeof(ForeignKey), false);
                            if (props.Length > 0)
                            {
                                fkproperties.Add(props[0] as ForeignKey);
                            }
                        }
                        #endregion
                        #region find other classes with foreign keys pointing at this one, and add them to the fk list if they implement IGalsanexPlatformObject, which implies they might be filterable
                        var fks2 = new List<Type>();
                        var foreign_key_types = from t in types
                                          where t.GetProperties().Where(p => p.HasCustomAttribute(typeof(ForeignKey), false)).Count() > 0
                                          select t;

                        foreach (var fk_target_type in foreign_key_types)
                        {
                            if (!fk_target_type.HasInterface(typeof(IGalsanexPlatformObject))) continue;
                            // Counts properties declared by the candidate type itself whose first
                            // ForeignKey attribute targets the operating type, so a foreign key
                            // inherited from a base class does not make the subclass a match.
                            var m = (fk_target_type.GetProperties().Where(p => p.DeclaringType == fk_target_type && p.HasCustomAttribute(typeof(ForeignKey)) && ((ForeignKey)p.GetCustomAttributes(typeof(ForeignKey), false)[0]).ForeignKeyType == operton_type)).Count();
                            if (m > 0 && !fks2.Contains(fk_target_type))
                                fks2.Add(fk_target_type);
                        }
                        #endregion
                        #region find classes with a join trait to this one
                        var jointypes = new List<Type>();
                        var jtypes = from t in types
                                     where t.IsSubclassOf(typeof(OpenJoinTraitAttribute))
                                     select t;
                        // Each join-trait attribute class is instantiated through its
                        // parameterless constructor just to read TargetType, whose full name is
                        // compared with the OperatingOnType string.
                        var ops = jtypes.Where(x => ((OpenJoinTraitAttribute)Activator.CreateInstance(x)).TargetType.GetFullName() == OperatingOnType);
                        foreach (var oj_type in ops)
                        {
                            // Collects the types decorated with a matching join-trait attribute;
                            // jointypes holds each type once even when several traits match it.
                            var classes_with_joins = types.Where((x) => x.GetCustomAttributes(oj_type, false).Length > 0).ToList();
                            if (classes_with_joins.Count > 0)
                            {
                                foreach (var cwj in classes_with_joins)
                                {
                                    if (!jointypes.Contains(cwj)) jointypes.Add(cwj);
                                }
                            }
                        }
                        #endregion
                        #region turn the list into strings
                        foreach (var ot in traits)
                        {
                            var t = ot.TargetType;
                            if (t != null)
                            {
                                var tn = t.GetFullName();
                                if (!fks.Contains(tn))
                                    fks.Add(t.GetFullName());
                            }
                        }
                        foreach (var pk in fkproperties)
                        {
                            var t = pk.ForeignKeyType;
                            if (t != null)
                            {
                                var tn = t.GetFullName();
                                if (!fks.Contains(tn))
                                    fks.Add(t.GetFullName());
                            }
                        }
                        foreach (var ot in jointypes)
                        {
                            var t = ot.GetFullName();
                            if (!fks.Contains(t))
                                fks.Add(t);
                        }
                        foreach (var ot in fks2)
                        {
                            var t = ot.GetFullName();
                            if (!fks.Contains(t))
                                fks.Add(t);
                        }
                        // The final sort is by string value, so after it MetaDataValue is no
                        // longer necessarily first.
                        fks = fks.OrderBy(x => x).ToList();
                        #endregion
                    }
                }
                return fks;
            }   
            
            /// <summary>
            /// Saves changes inside a read-committed transaction. The filter is fetched before the
            /// update, so a null result identifies a save that creates the record. After a
            /// successful save, a new filter on a type with a bool Active property gets an Active =
            /// true condition, and LastCount is refreshed. The transaction completes only when
            /// every step succeeded.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                ValidationResultCollection ret;
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    Filter fil = App.Get(PrimaryKeyID);

                    #region if indicated will update the database
                    // Unpublishing makes the filter public: a change of {IsPublished: false} also
                    // sets IsPublic to true, while a change set without IsPublished leaves both
                    // untouched.
                    if (Changes.GetValueOr<bool?>("IsPublished", null) == false)
                    {
                        ((Dictionary<string, object>)Changes)["IsPublic"] = true;
                    }
                    #endregion

                    ret = GalsanexCrudApplicationLogic<Filter, tw_Filter, Filter.Full, Guid, App>.Update(PrimaryKeyID, Changes);


                    if (ret.WasSuccessful)
                    {
                        #region For a newly created filter on a type with an Active flag, add an Active condition
                        // Still null here means the record didn't exist before the base Update, so
                        // this call created it.
                        if (fil == null)
                        {
                            fil = App.Get(PrimaryKeyID);
                            if (fil != null)
                            {
                                var opon_type = fil.OperatingOnType;
                                if (!string.IsNullOrEmpty(opon_type))
                                {
                                    var operton_type = Type.GetType(fil.OperatingOnType);
                                    if (operton_type != null)
                                    {
                                        var props = operton_type.GetProperty("Active");
                                        // Only a property of type bool qualifies; a nullable bool
                                        // Active gets no automatic condition.
                                        if (props != null && props.PropertyType == typeof(bool))
                                        {
                                            #region put an Active condition automatically
                                            // The automatic condition reads Active Equal "true"
                                            // joined with And, so a new filter on such a type
                                            // starts by selecting active records only.
                                            var condition = FilterCondition.App.NewWithParentFilterID(fil.FilterID);
                                            condition.PropertyName = "Active";
                                            condition.Operator = "And";
                                            condition.Conditional = "Equal";
                                            condition.Value = "true";
                                            ret += FilterCondition.App.Update(condition);
                                            #endregion
                                        }
                                    }
                                }
                            }
                        }
                        #endregion
                        // RefreshLastCount throws instead of returning a failure when the type
                        // can't be resolved or isn't IFilterable; such an exception leaves the
                        // using block before Complete, so the transaction scope rolls back.
                        ret += RefreshLastCount(PrimaryKeyID);
                    }
                    if(ret.WasSuccessful)
                        ts.Complete();
                    return ret;
                }
            }

            /// <summary>
            /// Recounts the rows the filter matches and stores the number in LastCount. It then
            /// refreshes each of its conditions' counts. The target type is created through its
            /// parameterless constructor and must be IFilterable. Each failure case throws, and the
            /// returned message has the form "The count was &lt;b&gt;N&lt;/b&gt;.", which
            /// TestFiltersAgainstEachOther parses.
            /// </summary>
            public static ValidationResultCollection RefreshLastCount(Guid FilterID)
            {
                ValidateParameter.EnsureGuidIsNotEmpty<Filter.App>(FilterID, "FilterID", "RefreshLastCount", true);
                var filter = App.Get(FilterID);
                if (filter == null)
                    throw new Exception("The filter does not exist!");
                if (string.IsNullOrEmpty(filter.OperatingOnType))
                    throw new Exception("The filter does not have an OperatingOnType!  I cannot update the LastCount becase of this.");

                var type = Type.GetType(filter.OperatingOnType);
                if (type == null)
                    throw new Exception("The operating type for the filter cannot be instantiated! (" + filter.OperatingOnType + ")");
                
                // CreateInstance needs a public parameterless constructor; a type without one
                // throws here instead of reaching the IFilterable check.
                var obj = Activator.CreateInstance(type) as IFilterable;
                
                if (obj == null)
                    throw new Exception("I cannot refresh the Last Count of a data type which is not IFilterable, sorry! (" + type + ")");

                var number = obj.GetFilterCount(FilterID);

                var LinqObject = (IGalsanexLinqObject)filter;
                // LastCount is written through IGalsanexLinqObject rather than App.Update;
                // App.Update(Guid, ParameterDictionary) ends by calling this method, so routing
                // the write through it would call back into here.
                LinqObject.RawUpdate(new ParameterDictionary().AddTo("LastCount", number));
                var validation = ValidationResultCollection.Success;
                validation.Message = string.Format("The count was <b>{0}</b>.", number);

                // refresh all the filter condition last count too!
                var conditions = FilterCondition.App.GetByParentFilterID(FilterID, null);
                if (conditions != null)
                {
                    foreach (var condition in conditions)
                    {
                        // Condition refresh results are not gathered, so the returned message
                        // reports only the filter's own count.
                        FilterCondition.App.RefreshLastCount(condition.FilterConditionID);
                    }
                }

                return validation;
            }

            /// <summary>
            /// Returns the filters whose target type is registered under the given system class ID.
            /// The joined rows are projected into Full with OperatingOnTitle taken from the system
            /// class. The caller's modifier is applied only at the end.
            /// </summary>
            public static PagedResult<Filter.Full> GetBySystemClassID(int SystemClassID, QueryModifier modifier = null)
            {
                using (var db = Filter.NewDataContext)
                {
                    // The base query is built without the caller's modifier so that paging and
                    // sorting happen once, after the join.
                    var all_filters = search_query(db, null);
                    var all_system_classes = db.tw_SystemClasses;
                    // System classes registered under Galsanex.Platform.Lib are matched to filters
                    // stored under Galsanex.Platform.Application. For example,
                    // "Galsanex.Platform.Lib.Person" is compared as
                    // "Galsanex.Platform.Application.Person". The modifier is applied only after
                    // the join, so paging and totals count joined rows.
                    var list2 = (from obj in all_filters
                                 join sc in all_system_classes
                                 on obj.OperatingOnType equals sc.FullyQualifiedTypeName.Replace("Galsanex.Platform.Lib", "Galsanex.Platform.Application")
                                 where sc.SystemClassID == SystemClassID
                                 select new Filter.Full(obj)
                                 {
                                     IsPublished = obj.IsPublished,
                                     FilterCategoryID = obj.FilterCategoryID,
                                     FilterCategoryTitle = obj.FilterCategoryTitle,
                                     OperatingOnTitle = sc.Title,
                                     FilterID = obj.FilterID,
                                     Title = obj.Title,
                                     Description = obj.Description,
                                     OperatingOnType = obj.OperatingOnType,
                                     UserID = obj.UserID,
                                     IsPublic = obj.IsPublic,
                                     Quick = obj.Quick,
                                     Created = obj.Created,
                                     CreatedBy = obj.CreatedBy,
                                     Modified = obj.Modified,
                                     ModifiedBy = obj.ModifiedBy
                                 });
                    // QueryModifier.Apply runs the paging and sorting on the joined projection, so
                    // totals count matched filters.
                    return QueryModifier.Apply<Filter.Full>(db, list2, modifier);
                }
            }

            public static Filter ApplyAdditionalNewValues(Filter filter)
            {
                // Makes the current user the owner of every new filter; with nobody signed in this
                // is whatever CurrentUserID returns.
                filter.UserID = PermissionHelper.CurrentUserID;
                return filter;
            }

            /// <summary>
            /// Saves a duplicate of a filter under a new ID with " - Copy" added to the title. The
            /// source's conditions are recreated in their Order sequence. Everything runs in one
            /// read-committed transaction that completes only when validation succeeded. A missing
            /// source throws before the transaction starts.
            /// </summary>
            public static ValidationResultCollection Copy(Guid FilterID)
            {
                ValidateParameter.EnsureGuidIsNotEmpty<Filter.App>(FilterID, "FilterID", "Copy", true);
                var target_filter = Filter.App.Get(FilterID);
                if (target_filter == null)
                    throw new Exception("The filter indicated for copy does not exist!");

                var validation = ValidationResultCollection.Success;
                using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                {
                    // create the filter
                    var filter = App.New();
                    filter.CopyProperties(target_filter);
                    filter.FilterID = Guid.NewGuid();
                    // For example, "Active people" becomes "Active people - Copy".
                    filter.Title = target_filter.Title + " - Copy";

                    validation += App.Update(filter);

                    // Any conditions already under the new ID, such as an automatic Active
                    // condition, are deleted so the copy ends up with only the source's
                    // conditions.
                    var newfilter_create_condition = FilterCondition.App.GetByParentFilterID(filter.FilterID, null);
                    if (newfilter_create_condition != null && newfilter_create_condition.Count > 0)
                    {
                        foreach (var fc in newfilter_create_condition)
                            // get rid of the default conditions
                            FilterCondition.App.Delete(fc, true);
                    }

                    if (validation.WasSuccessful)
                    {
                        var newfilter_copy_conditions = FilterCondition.App.GetByParentFilterID(target_filter.FilterID, null);
                        if (newfilter_copy_conditions != null)
                        {
                            // Copying in Order keeps the parens and operators in the same sequence
                            // as the source, which ParseConditions depends on.
                            foreach (var fc in newfilter_copy_conditions.OrderBy(x => x.Order))
                            {
                                validation += FilterCondition.App.Copy(fc.FilterConditionID, filter.FilterID);
                            }
                        }
                    }

                    if (validation.WasSuccessful)
                        ts.Complete();
                }
                return validation;
            }
            #endregion
            #region Filter format expression combiner

            /// <param name="OverrideParameters">A set of name-value pairs that should, for the sole purpose of this Query, be used a replacements for the filter's saved parameters.</param>
            public static WhereConditionGroup ToWhereConditionGroup(Filter filter, List<FilterCondition.Full> OverrideConditions, RuntimeFilterParameter[] OverrideParameters)
            {
                // A null filter gives null. Otherwise the filter's conditions are loaded in
                // ascending Order unless override conditions are given. The method then checks
                // that opening and closing parens total the same, resolves the data type and hands
                // the list to ParseConditions.
                if (filter == null) return null;

                var sorts = new QueryModifier();
                sorts.Sorts = new List<SortBy>() { new SortBy() { PropertyName = "Order", Direction = SortDirection.Ascending } };
                var conditions = OverrideConditions == null ? FilterCondition.App.GetList(filter.FilterID, filter.OperatingOnType, sorts) : null;
                var targets = new WhereConditionGroup();

                // the override conditions replace the filter's own conditions for a replacement query
                var grPieces = OverrideConditions == null ? conditions.PagedData : OverrideConditions;

                #region Parse the conditions

                #region Check the balance of the parens
                // The totals must cancel: a condition opening 2 parens with only one closing 1
                // leaves a balance of 1 and throws.
                var balance = 0;
                foreach (var condition in grPieces)
                {
                    balance += condition.OpeningParens;
                    balance -= condition.ClosingParens;
                }

                if (balance != 0)
                    throw new Exception("The filter " + filter.Title + " is unbalanced and cannot be used.  The balance was " + balance);
                #endregion

                // GetDataType yields null when OperatingOnType doesn't resolve or has no class ID,
                // which is turned into an exception here.
                var dataType = GetDataType(filter);
                if (dataType == null)
                    throw new Exception("The type used in a Filter was unknown.  OperatingOnType is " + filter.OperatingOnType);


                targets = ParseConditions(dataType, grPieces, OverrideParameters);


                #endregion

                return targets;
            }

            /// <summary>
            /// Maps a filter's stored type name to the data type queries run against. The name is
            /// resolved with Type.GetType, then looked up as a system class ID, then mapped to that
            /// class's data type. The first two misses return null, while a class ID without a data
            /// type throws.
            /// </summary>
            public static Type GetDataType(Filter Filter)
            {
                var sort_of_data_type = Type.GetType(Filter.OperatingOnType);
                if (sort_of_data_type == null)
                    return null;

                var class_id = SystemClass.App.GetClassID(sort_of_data_type);
                if (!class_id.HasValue)
                    return null;

                var dataType = SystemClass.App.GetDataType(class_id.Value);
                if (dataType == null)
                    throw new Exception("The type used in a Filter was unknown.  ClassID is " + class_id);
                return dataType;
            }

            /// <summary>
            /// Builds one WhereConditionGroup from an ordered, balanced list of conditions. Runtime
            /// overrides are first applied to the matching non-system conditions. Each condition
            /// then becomes a subgroup for parens, a system-filter reference, an expanded nested
            /// filter or a plain property condition. The condition objects in the list are changed
            /// in place.
            /// </summary>
            private static WhereConditionGroup ParseConditions(Type applies_to_type, List<FilterCondition.Full> conditions, RuntimeFilterParameter[] OverrideParameters)
            {
                var group = new WhereConditionGroup();

                #region apply the runtime parameters to the conditions
                if (OverrideParameters != null)
                {
                    foreach (var condition in conditions)
                    {
                        if (string.IsNullOrEmpty(condition.SystemFilter))
                        {
                            // Overrides are matched by FilterConditionID and applied in array
                            // order; system filter conditions receive theirs later through the
                            // OverrideParameters set on their WhereCondition.
                            foreach (var parameter in OverrideParameters.Where(x => x.FilterConditionID == condition.FilterConditionID))
                            {
                                var changes = parameter.Changes;
                                condition.ApplyDictionary(changes.AsDictionary());
                            }
                        }
                    }
                }
                #endregion

                var index = 0;
                while (index < conditions.Count)
                {
                    var condition = conditions[index];
                    // Parens become nested groups. The opening condition's count is decremented
                    // before recursing so the subgroup does not reopen the same level. The scan
                    // then adds up the parens that the conditions open and close until the closed
                    // ones reach the opened ones. Example: A(open 1), B, C(close 1), D gives a
                    // subgroup of A, B, C followed by D at this level; A(open 2), B(close 1),
                    // C(close 1) gives ((A B) C), A(open 2), B(close 2) gives ((A B)), and
                    // A(open 1, close 1), B gives (A) B.
                    if (condition.OpeningParens > 0)
                    {
                        #region collect the conditions inside the parens into a subgroup
                        // The first condition's operator joins the whole parenthesised group to
                        // what precedes it, and the condition keeps the same operator inside the
                        // subgroup.
                        var group_operator = WhereCondition.GetWhereOperator(condition.Operator);
                        var opening = condition.OpeningParens;
                        var closed = condition.ClosingParens;
                        condition.OpeningParens--;
                        var sub_conditions = new List<FilterCondition.Full>() { condition };
                        for (var s = index + 1; s < conditions.Count && closed < opening; s++)
                        {
                            condition = conditions[s];
                            sub_conditions.Add(condition);
                            opening += condition.OpeningParens;
                            closed += condition.ClosingParens;
                            if (closed >= opening)
                            {
                                // Moving index to the group's last condition lets the index++ at
                                // the bottom of the loop continue with the first condition after
                                // the group.
                                index = s;
                                break;
                            }
                        }
                        var subgroup = ParseConditions(applies_to_type, sub_conditions, OverrideParameters);
                        // Any* operators on a group are reduced to their plain counterparts, and
                        // the group is marked to ignore the automatic conversion.
                        if (group_operator == WhereGroupOperator.AnyLike)
                            group_operator = WhereGroupOperator.And;
                        else if (group_operator == WhereGroupOperator.AnyNotLike)
                            group_operator = WhereGroupOperator.AndNot;
                        else if (group_operator == WhereGroupOperator.OrAnyLike)
                            group_operator = WhereGroupOperator.Or;
                        else if (group_operator == WhereGroupOperator.OrAnyNotLike)
                            group_operator = WhereGroupOperator.OrNot;
                        group.Add(new WhereCondition() { AppliesTo = applies_to_type, Subgroup = subgroup, Operator = group_operator, IgnoreAndAnyAutomaticConversion = true });
                        #endregion
                    }
                    else if (!string.IsNullOrEmpty(condition.SystemFilter))
                    {
                        // A system filter is not expanded here; only its ID, its condition ID and
                        // the runtime overrides are carried, so its values can be resolved by
                        // condition ID when the query runs.
                        group.Add(new WhereCondition()
                        {
                            IgnoreAndAnyAutomaticConversion = condition.IgnoreAndAnyAutomaticConversion,
                            AppliesTo = applies_to_type,
                            SystemFilterID = condition.SystemFilter,
                            FilterConditionID = condition.FilterConditionID,
                            Operator = WhereCondition.GetWhereOperator(condition.Operator),
                            OverrideParameters = OverrideParameters
                        });
                    }
                    else if (condition.FilterID.HasValue && condition.FilterID.Value != Guid.Empty)
                    {
                        #region a filter used inside this filter
                        // The nested filter is loaded and parsed recursively with the same
                        // overrides, so runtime values aimed at its conditions still apply. Its
                        // group applies to its own target type rather than the outer filter's.
                        var sub_filter = App.Get(condition.FilterID.Value);
                        var sub_type = GetDataType(sub_filter);
                        var sub_group = ToWhereConditionGroup(sub_filter, null, OverrideParameters);
                        group.Add(new WhereCondition()
                        {
                            IgnoreAndAnyAutomaticConversion = condition.IgnoreAndAnyAutomaticConversion,
                            AppliesTo = sub_type,
                            Subgroup = sub_group,
                            Operator = WhereCondition.GetWhereOperator(condition.Operator),
                            OverrideParameters = OverrideParameters
                        });
                        #endregion
                    }
                    else if (!condition.FilterID.HasValue)
                    {
                        // A condition with no filter reference is a plain property test built by
                        // FilterCondition.App; one whose FilterID is Guid.Empty matches no branch
                        // and adds nothing.
                        group.Add(FilterCondition.App.ToWhereCondition(condition, applies_to_type));
                    }
                    index++;
                }

                return group;
            }

            #endregion
        }

        #region SystemFilters
        public class SystemFilters
        {
          

        }

        #endregion

        #region CascadingDelete Integration
        public class CascadingDelete : Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Runs before a filter is deleted; anything that isn't a Filter passes unchecked. Use
            /// as a workflow checkpoint filter, or inside another filter's conditions, blocks the
            /// delete with an exception. The filter's own conditions are deleted when Confirmed is
            /// true. Otherwise they are only counted into a confirmation warning. The transaction
            /// completes only when the report is still successful.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var report = ValidationResultCollection.Success;
                var filter = to_delete as Filter;
                if (filter == null) return report;

                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var reasons = "";
                    #region Checkpoint Filter Stuff

                    var workflows = Workflow.App.GetByCheckpointFilterID(filter.FilterID, null);
                    if (workflows != null && workflows.TotalRecords > 0)
                        report += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Workflows are using this Filters for Checkpoint Filter", workflows.TotalRecords));

                    #endregion

                    #region Filter Conditions


                    var totalLinkedFilters = 0;
                    var linked_filters = FilterCondition.App.GetByParentFilterID(filter.FilterID, null);
                    if (linked_filters != null && linked_filters.TotalRecords > 0)
                        if (Confirmed)
                        {
                            foreach (var fc in linked_filters)
                                report += FilterCondition.App.Delete(fc.FilterConditionID, true);
                        }
                        else
                        {
                            totalLinkedFilters = linked_filters.TotalRecords.Value;
                            if (totalLinkedFilters > 0)
                                reasons += string.Format("<b>{0}</b> Filter Conditions will also be deleted.<br/>", totalLinkedFilters);
                        }

                    // Conditions whose FilterID is this filter belong to other filters that embed
                    // it; their parent titles are listed, for example "A, B", and the delete is
                    // refused.
                    var parents = FilterCondition.App.GetByFilterID(filter.FilterID, null);
                    if (parents != null && parents.TotalRecords > 0)
                    {
                        var parent_titles = string.Join(", ", parents.Select(x => x.ParentFilterTitle));
                        report += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Filter Conditions are using this Filter.<br/>The other Filters using this Filter are:&nbsp;{1}", parents.TotalRecords, parent_titles));
                    }

                    #endregion

                    // The verbose warning is added only for an unconfirmed delete with own
                    // conditions and no blocking exception, for example "Are you sure you want to
                    // delete this record?" followed by "<b>3</b> Filter Conditions will also be
                    // deleted.".
                    if (!string.IsNullOrEmpty(reasons) && report.WasSuccessful) report.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.WarningVerbose, Message = "Are you sure you want to delete this record?<br/><br/>" + reasons });


                    if (report.WasSuccessful) scope.Complete();
                    return report;
                }

            }
        }
        #endregion

        #region Extensions

        [XmlType("FilterFull", Namespace = "https://www.product.example/schemas/FilterFull")]
        public class Full : Filter, IExtend<Filter, Full>
        {
            #region Constructors

            public Full() { }
            /// <summary>
            /// Wraps the single object in an array so both constructors fill properties through the
            /// same ApplicationCommon.Apply call.
            /// </summary>
            public Full(object obj)
            {
                Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, new object[] { obj });
            }
            public Full(object[] args)
            {
                Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, args);
            }

            #endregion


            /// <summary>
            /// Title of the filter's category, copied in GetBySystemClassID from the underlying
            /// row.
            /// </summary>
            [DataField]
            [NiceName("Filter Category")]
            public string FilterCategoryTitle { get; set; }

            public ParameterDictionary ExistingRuntimeParameters { get; set; }

            /// <summary>
            /// Display title of the target type, filled by AdditionalSelections, GetBySystemClassID
            /// and GetNewForPicklist.
            /// </summary>
            public string OperatingOnTitle { get; set; }

            /// <summary>
            /// Owner's user name, filled by AdditionalSelections.
            /// </summary>
            public string Username { get; set; }

            public List<FilterCondition> Conditions { get; set; }

        }

        #endregion

        #region Filter Picklist
        public class FilterPickList : PickList
        {
            #region PickList Implementation
            /// <summary>
            /// Reads the key as a ParameterDictionary and finds a system class ID from
            /// OperatesOnSystemClassID, OperatingOnType, WorkflowType or FilterType, in that order
            /// of precedence. When no ID can be found the result is null rather than an empty list.
            /// Items are the class's filters sorted by Title that are active, published and either
            /// public or owned by the current user.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var ret = new List<PickListItem>();

                var pdict = key as ParameterDictionary;
                int? op_system_class_id = null;
                if (pdict != null)
                {
                    object o = null;
                    if (pdict.ContainsKey("OperatesOnSystemClassID"))
                        o = pdict["OperatesOnSystemClassID"];
                    else if (pdict.ContainsKey("OperatingOnType"))
                    {
                        var opTypeName = pdict["OperatingOnType"] as string;
                        var opType = opTypeName != null ? Type.GetType(opTypeName) : null;
                        // A value that isn't a string is converted to an int directly, so a boxed
                        // 12 gives class ID 12; a string naming no type leaves the ID null.
                        if (opTypeName == null)
                            op_system_class_id = Convert.ToInt32(pdict["OperatingOnType"]);
                        else if (opType != null)
                            op_system_class_id = (Activator.CreateInstance(opType) as IGalsanexPlatformObject)?.GetSystemClassId();
                    }
                    else if (pdict.ContainsKey("WorkflowType"))
                    {
                        o = pdict["WorkflowType"];
                    }

                    // A string value is parsed as a short first: "42" gives 42, while "40000" is
                    // out of short range and throws OverflowException.
                    if (o is int) op_system_class_id = (int)o;
                    else if (o is int?) op_system_class_id = (int?)o;
                    else if (o is string) op_system_class_id = (int)short.Parse((string)o);
                    else if (pdict.ContainsKey("FilterType"))
                    {
                        var type = pdict["FilterType"] as string;
                        try
                        {
                            var LinqClassType = Type.GetType(type);
                            var LinqObject = Activator.CreateInstance(LinqClassType) as IGalsanexPlatformObject;
                            if (LinqObject != null) op_system_class_id = LinqObject.GetSystemClassId();
                        }
                        catch (Exception)
                        {
                            return null;
                        }
                    }
                }

                if (op_system_class_id == null)
                    return null;

                var qm = QueryModifier.EnsureDefaultSorting(null, "Title");
                var list = Filter.App.GetBySystemClassID(op_system_class_id.Value, qm);
                if (list != null && list.PagedData != null)
                {
                    Guid? userid = PermissionHelper.CurrentUserID;
                    foreach (var x in list.PagedData)
                        if (x.Active && x.IsPublished && ((!x.IsPublic && userid != null && x.UserID == userid) || x.IsPublic))
                            ret.Add(new PickListItem(x.Title + "|" + (x.AllowRuntime ? "true" : "false"), x.FilterID.ToString()));
                }

                return ret;
            }

            /// <summary>
            /// Always reports Filter; assignments are ignored.
            /// </summary>
            public override Type OperatingOnType
            {
                get { return typeof(Filter); }
                set { }
            }

            /// <summary>
            /// The view used as the finder for this picklist, the same view the filter editor uses.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    return typeof(Views.FilterView);
                }
            }

            #endregion
        }
        #endregion
    }
}
