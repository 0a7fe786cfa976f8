/*
 * Defines a stored chart date window whose SelectionType ("Range", "Date Difference", "As Of" or
 * "Since") decides which of the date and offset fields matter. Attributes on the properties set
 * defaults, lengths, required checks and foreign keys to Chart and SuperTerm. The nested App class
 * filters searches by those keys. On Update, App nulls the fields that the incoming SelectionType
 * does not use before handing the changes to the shared CRUD update. Validates then checks that
 * the field the stored type needs is filled, Full adds the looked-up titles for display, and
 * ChartDateRangePickList lists records by Title.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using System.Transactions;

using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// Contains Chart Date Range information like a Begin Date and an End Date.
    [Validates]
    [OrderedTrait(OrderPerParentPropertyName = "ChartID")]
    [CascadingDelete]
    public class ChartDateRange : GalsanexPlatformObject<ChartDateRange, tw_ChartDateRange>
    {
        // The primary key...

        /// The internal unique identifier of the Chart Date Range(s)                        
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.AutoAssignGuid)]
        [IsRequired]
        [NiceName("Chart Date Range")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public System.Guid ChartDateRangeID { get; set; }

        // Each property goes here with all appropriate validation atttributes.

        /// The Chart where the Chart Date Range(s) applies to.
        [PicklistField(PicklistName = typeof(Chart.ChartPickList), Mode = PicklistMode.Finder)]
        [ForeignKey(typeof(Chart), "Title", "ChartTitle", "Chart")]
        [IsRequired]
        [NiceName("Chart")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public System.Guid ChartID { get; set; }

        /// The name of the Chart Date Range.
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public string Title { get; set; }

        /// This value specifies the order for the entries.
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public int Order { get; set; }

        /// The Selection Type of the date range.
        [IsRequired]
        [NiceName("Selection Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("Range")]
        [ChartDateRangeSelectionTypePickList()]
        public string SelectionType { get; set; }

        /// The Selection Mode of the date range.
        [IsRequired]
        [NiceName("Selection Mode")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("Went Into Status")]
        [ChartDateRangeSelectionModePickList()]
        public string SelectionMode { get; set; }

        /// <summary>
        /// Colour of the range, kept as free text of at most 50 characters; it is optional and
        /// starts as an empty string.
        /// </summary>
        [NiceName("Color")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string Color { get; set; }

        /// Academic Year(s) that use this Chart Date Range.
        [PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.Finder)]
        [ForeignKey(typeof(SuperTerm), "Title", "SuperTermTitle", "Academic Year")]
        [NiceName("Academic Year")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public System.Guid? SuperTermID { get; set; }

        /// This field stores the Beginning Date value if applicable.
        [NiceName("Begin Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        public string BeginDate { get; set; }

        /// This field stores the Ending Date value if applicable.
        [NiceName("End Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        public string EndDate { get; set; }

        /// This field stores the As-Of Date if the SelectionType is set to "As Of".
        [NiceName("Select Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        public string AsOfDate { get; set; }

        /// This field stores the Since Date if the SelectionType is set to "Since".
        [NiceName("Select Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        public string SinceDate { get; set; }

        /// This field stores the Day(s) if applicable.
        [NiceName("Day(s) Ago From Today")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int? DiffDays { get; set; }

        /// This field stores the Month(s) if applicable.
        [NiceName("Month(s) Ago From Today")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int? DiffMonths { get; set; }

        /// This field stores the Year(s) if applicable.
        [NiceName("Year(s) Ago From Today")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int? DiffYears { get; set; }

        /// The date and time when the Chart Date Range was created.
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.UtcNow)]
        public System.DateTime Created { get; set; }

        /// A reference to the user who created the Chart Date Range.
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public System.Guid? CreatedBy { get; set; }

        /// The date and time when the Chart Date Range was last modified.
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.UtcNow)]
        public System.DateTime Modified { get; set; }

        /// A reference to the user who last modified the Chart Date Range.
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public System.Guid? ModifiedBy { get; set; }

        /// Initializes a new instance of the <see cref="ChartDateRange" /> class.
        public ChartDateRange() { }

        /// Initializes a new instance of the <see cref="ChartDateRange" /> class.
        /// <param name="obj">The associated LINQ database object to copy.</param>
        public ChartDateRange(tw_ChartDateRange obj) : base(obj) { }

        /// Gets a new data context for loading/saving data with.
        public override System.Data.Linq.DataContext GetDataContext()
        {
            // LINQ to SQL counts CommandTimeout in seconds, so 36000 lets a single command run for
            // up to ten hours before it times out.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Each read builds a throwaway ChartDateRange only to reach GetDataContext, so every
        /// access returns a new context that the caller then owns and must dispose; the as-cast
        /// succeeds because GetDataContext above always creates a PlatformDataContext.
        /// </summary>
        protected static PlatformDataContext NewDataContext { get { return new ChartDateRange().GetDataContext() as PlatformDataContext; } }
        
        /// <summary>
        /// Always throws, so any caller that asks this type for a system class id fails at run
        /// time.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type ChartDateRange does not have its SystemClassId set!");
        }

        /// <summary>
        /// Fixed name under which this class is looked up for access control.
        /// </summary>
        public override string SecurableName { get { return "ChartDateRange"; } }

        /// Provides context specific access control methods like Create, Get, Edit, Save, Remove, etc. which are specific to the ChartDateRange business object class model.
        public class App : GalsanexCrudApplicationLogic<ChartDateRange, tw_ChartDateRange, ChartDateRange.Full, System.Guid, ChartDateRange.App> //
        {
            /// <summary>
            /// Returns the date ranges of one chart by adding an equality filter on ChartID to the
            /// modifier and running the shared Search.
            /// </summary>
            public static PagedResult<ChartDateRange.Full> GetByChartID(System.Guid ChartID, QueryModifier modifier = null)
            {
                // A null modifier becomes a fresh one; a modifier passed in is changed in place
                // and keeps the ChartID filter after the call.
                modifier = modifier ?? new QueryModifier();
                // The Guid is passed as its string form together with the type name "System.Guid",
                // presumably so the filter can parse it back.
                modifier.AddColumnFilter(new Common.Lib.Linq.ColumnFilter("ChartID", "System.Guid", ChartID.ToString()));
                var rtn = Search(modifier);
                return rtn;
            }

            /// <summary>
            /// Creates an unsaved record through New with ChartID preset, so the other fields take
            /// their NewValue defaults, for example SelectionType "Range".
            /// </summary>
            public static ChartDateRange NewWithChartID(System.Guid ChartID)
            {
                ChartDateRange tw_ChartDateRange = New(new ParameterDictionary().AddTo("ChartID", ChartID));
                return tw_ChartDateRange;
            }

            /// <summary>
            /// Same pattern as GetByChartID, but filters on the optional SuperTermID link; records
            /// whose SuperTermID is null do not match.
            /// </summary>
            public static PagedResult<ChartDateRange.Full> GetBySuperTermID(System.Guid SuperTermID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new Common.Lib.Linq.ColumnFilter("SuperTermID", "System.Guid", SuperTermID.ToString()));
                var rtn = Search(modifier);
                return rtn;
            }

            /// <summary>
            /// Creates an unsaved record with SuperTermID preset; ChartID is still empty and must
            /// be set before saving, because it is required.
            /// </summary>
            public static ChartDateRange NewWithSuperTermID(System.Guid SuperTermID)
            {
                ChartDateRange tw_ChartDateRange = New(new ParameterDictionary().AddTo("SuperTermID", SuperTermID));
                return tw_ChartDateRange;
            }

            /// <summary>
            /// Hides the inherited static Update so that calls through App first drop the values
            /// that do not belong to the new SelectionType. Example: Changes holding SelectionType
            /// "As Of", BeginDate and AsOfDate leaves with BeginDate, EndDate, the three Diff
            /// values and SinceDate set to null, so only AsOfDate is kept.
            /// </summary>
            public static ValidationResultCollection Update(System.Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                // The type is read only from the incoming changes and not from the stored record,
                // so an update that leaves out SelectionType clears nothing.
                var SelectionType = Changes.GetValueOr("SelectionType", (string)null);
                if (!string.IsNullOrEmpty(SelectionType))
                {
                    // A value matching none of the four cases falls through without clearing any
                    // field.
                    switch (SelectionType)
                    {
                        // "Range" keeps BeginDate and EndDate and nulls every other date or offset
                        // field.
                        case "Range":
                            Changes["DiffDays"] = null;
                            Changes["DiffMonths"] = null;
                            Changes["DiffYears"] = null;
                            Changes["AsOfDate"] = null;
                            Changes["SinceDate"] = null;
                            break;
                        // "Date Difference" keeps only DiffDays, DiffMonths and DiffYears.
                        case "Date Difference":
                            Changes["BeginDate"] = null;
                            Changes["EndDate"] = null;
                            Changes["AsOfDate"] = null;
                            Changes["SinceDate"] = null;
                            break;
                        // "As Of" keeps only AsOfDate.
                        case "As Of":
                            Changes["BeginDate"] = null;
                            Changes["EndDate"] = null;
                            Changes["DiffDays"] = null;
                            Changes["DiffMonths"] = null;
                            Changes["DiffYears"] = null;
                            Changes["SinceDate"] = null;
                            break;
                        // "Since" keeps only SinceDate.
                        case "Since":
                            Changes["BeginDate"] = null;
                            Changes["EndDate"] = null;
                            Changes["DiffDays"] = null;
                            Changes["DiffMonths"] = null;
                            Changes["DiffYears"] = null;
                            Changes["AsOfDate"] = null;
                            break;
                    }
                }
                // The base class is named in full so that this call reaches the inherited Update
                // and not this method again, which would recurse without end.
                return GalsanexCrudApplicationLogic<ChartDateRange, tw_ChartDateRange, ChartDateRange.Full, System.Guid, ChartDateRange.App>.Update(PrimaryKeyID, Changes);
            }
        }

        /// Any System Filters that may need to be applied to this object.
        public class SystemFilters
        {
            public SystemFilters()
            {
            }
        }

        /// <summary>
        /// Checks that the date field the record's SelectionType relies on is present; the nested
        /// class name matches the [Validates] attribute on ChartDateRange.
        /// </summary>
        public class Validates : Common.Lib.Application.Validates
        {
            /// <summary>
            /// Collects one InvalidField result for each missing field, so a "Range" record with
            /// both dates empty returns two errors.
            /// </summary>
            public override ValidationResultCollection Validate()
            {
                var results = ValidationResultCollection.Success;
                var This = this.This as ChartDateRange;
                // A null or unknown SelectionType matches no case and passes; the IsRequired
                // attribute on SelectionType covers null separately.
                switch (This.SelectionType)
                {
                    case "Range":
                        if (string.IsNullOrEmpty(This.BeginDate)) results.AddResult(ValidationResult.InvalidField("BeginDate", "Please provide a Begin Date."));
                        if (string.IsNullOrEmpty(This.EndDate)) results.AddResult(ValidationResult.InvalidField("EndDate", "Please provide an End Date."));
                        break;
                    // No check here, so a "Date Difference" record is valid even when DiffDays,
                    // DiffMonths and DiffYears are all null.
                    case "Date Difference":
                        break;
                    case "As Of":
                        if (string.IsNullOrEmpty(This.AsOfDate)) results.AddResult(ValidationResult.InvalidField("AsOfDate", "Please provide an As-Of Date."));
                        break;
                    case "Since":
                        if (string.IsNullOrEmpty(This.SinceDate)) results.AddResult(ValidationResult.InvalidField("SinceDate", "Please provide a Since Date."));
                        break;
                }
                // The success collection only receives failure results, so it stays successful
                // when no case adds a result.
                return results;
            }
        }

        /// <summary>
        /// Runs before a ChartDateRange is deleted, matching the [CascadingDelete] attribute on the
        /// class.
        /// </summary>
        public class CascadingDelete : Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Returns the results that decide whether the delete may go ahead; Confirmed and ctx
            /// are not read here.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(Object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;
                var todelete = to_delete as ChartDateRange;
                // Anything other than a ChartDateRange passes at once and opens no transaction.
                if (todelete == null) return results;
                // Opens a read-committed transaction, which the using block disposes on every
                // return path.
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    string confirmationTable = "";
                    if (!string.IsNullOrEmpty(confirmationTable) && results.WasSuccessful) results.AddResult(new ValidationResult()
                    {
                        ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm,
                        Message = "Are you sure you want to delete this record?<br/><br/>" + confirmationTable
                    });

                    // Complete is called only when results are still successful.
                    if (results.WasSuccessful) ts.Complete();

                    return results;
                }
            }
        }



        /// This class illustrates how to extend the ChartDateRange business object class. It provides a way to add additional properties or implementations.
        [XmlType("ChartDateRangeFull", Namespace = "https://schemas.example/schemas/ChartDateRangeFull")]
        public class Full : ChartDateRange, IExtend<ChartDateRange, ChartDateRange.Full>
        {

            /// <summary>
            /// Title of the linked Chart, under the "ChartTitle" name given in the ChartID
            /// ForeignKey attribute.
            /// </summary>
            [DataField]
            [NiceName("Chart")]
            public string ChartTitle { get; set; }

            /// <summary>
            /// Title of the linked Academic Year, under the "SuperTermTitle" name given in the
            /// SuperTermID ForeignKey attribute; it goes with the optional SuperTermID.
            /// </summary>
            [DataField]
            [NiceName("Academic Year")]
            public string SuperTermTitle { get; set; }


            public Full() { }
            /// <summary>
            /// Hands the supplied object to ApplicationCommon.Apply to fill this instance.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            /// <summary>
            /// Same as the single-object constructor, but passes an array of arguments to Apply.
            /// </summary>
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }
        }

        /// <summary>
        /// Picklist of date ranges, sorted by Title, whose item values are the ChartDateRangeID
        /// strings.
        /// </summary>
        public class ChartDateRangePickList : PickList
        {
            /// <summary>
            /// key may be a ParameterDictionary; if it holds a non-null ChartDateRangeID, only
            /// matching records are listed, otherwise the search runs unfiltered.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var rtn = new List<PickListItem>();
                // Passing null gives a fresh modifier sorted by Title, so the items appear in
                // Title order.
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Title");
                PagedResult<ChartDateRange.Full> Results = null;
                var HasValidationErrors = false;
                // A key of any other type, or a null key, is replaced with an empty dictionary,
                // which adds no search.
                var searchKeys = key as ParameterDictionary ?? new ParameterDictionary();
                if (searchKeys != null && searchKeys.ContainsKey("ChartDateRangeID"))
                {
                    var ID = searchKeys["ChartDateRangeID"];
                    if (ID != null) modifier.AddSearch("ChartDateRangeID", ID.ToString());
                }
                // Runs the search through App, so records come back as Full objects.
                if (!HasValidationErrors) Results = App.Search(modifier);
                // A null result or zero total records both lead to the placeholder list.
                if (Results == null || Results.TotalRecords == 0)
                {
                    // The placeholder item is built with text only, unlike the real items, which
                    // also carry an ID.
                    return new List<PickListItem>() { new PickListItem("None to display") };
                }
                else
                {
                    // Each item shows the Title and carries the ChartDateRangeID string as its
                    // value.
                    foreach (var m in Results) rtn.Add(new PickListItem(Convert.ToString(m.Title), Convert.ToString(m.ChartDateRangeID)));
                }
                return rtn;
            }
            /// <summary>
            /// Names the business type the picklist lists.
            /// </summary>
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(ChartDateRange);
                }
                // The setter ignores its value, so the getter keeps returning
                // typeof(ChartDateRange).
                set
                {
                }
            }
            /// <summary>
            /// View type used when the picklist runs in Finder mode.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    return typeof(ChartDateRangeView);
                }
            }

        }

    }
}
