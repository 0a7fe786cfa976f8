/*
 * Stores and queries actions recorded against import log line items, with attributes that drive
 * keys, new-record defaults and display. The nested App class builds on the generic CRUD logic in
 * three ways: it filters by parent line item, creates a record already tied to a parent, and joins
 * to the line item table to list one import log's exception actions with their row numbers. Full
 * adds display-only fields and is filled through ApplicationCommon.Apply. CascadingDelete hooks
 * deletion, and the picklist turns search results into text/value pairs. Every data context here
 * is newly created per call with a long command timeout.
 */
namespace Galsanex.Platform.Application
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Linq;
    using Galsanex.Common.Lib.Validation;
    using Galsanex.Platform.Application.Data;

    [CascadingDelete]
    public class ImportLogLineItemAction : GalsanexPlatformObject<ImportLogLineItemAction, tw_ImportLogLineItemAction>
    {
        #region Fields and Properties

        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Import Log Line Item Action"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public System.Guid ImportLogLineItemActionID { get; set; }

        [PicklistField(PicklistName = typeof(ImportLogLineItem.ImportLogLineItemPickList), Mode = PicklistMode.BoundValueReadOnly)]
        [ForeignKey(typeof(ImportLogLineItem), "RowData", "ImportLogLineItemTitle", "Import Log Line Item")]
        [IsRequired]
        [NiceName("Import Log Line Item"), Sortable, DataField, DoNotEncode]
        public System.Guid ImportLogLineItemID { get; set; }

        /// <summary>
        /// New records start with Exception false; only this flag, not Resolved, decides whether a
        /// row appears in GetExceptionsForImportLog.
        /// </summary>
        [IsRequired]
        [NiceName("Exception"), Sortable, DataField, DoNotEncode,BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool Exception { get; set; }

        [IsRequired]
        [NiceName("Resolved"), Sortable, DataField, DoNotEncode,BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool Resolved { get; set; }

        [IsRequired]
        [NiceName("Action Taken"), DataField, DoNotEncode,Searchable]
        [NewValue("")]
        [IsTextArea]
        public string ActionTaken { get; set; }

        [IsRequired]
        [NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public System.DateTime Created { get; set; }

        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public System.DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public Guid? ModifiedBy { get; set; }

        #endregion

        #region Constructors

        public ImportLogLineItemAction() : base() { }

        public ImportLogLineItemAction(tw_ImportLogLineItemAction obj) : base(obj) { }

        #endregion

        public override System.Data.Linq.DataContext GetDataContext()
        {
            // LINQ to SQL reads CommandTimeout in seconds, so 36000 allows a single command up to
            // ten hours.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        protected static PlatformDataContext NewDataContext
        {
            // A throwaway instance is built only to reuse GetDataContext and its connection
            // string; each read returns a new context that the caller owns and must dispose, as
            // GetExceptionsForImportLog does with using.
            get { return new ImportLogLineItemAction().GetDataContext() as PlatformDataContext; }
        }

        public override int GetSystemClassId()
        {
            // Any caller asking this type for its system class id gets an exception.
            throw new System.Exception("The type ImportLogLineItemAction does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get { return "ImportLogLineItemAction"; }
        }

        public class App
            : GalsanexCrudApplicationLogic<
                ImportLogLineItemAction,
                tw_ImportLogLineItemAction,
                Full, Guid, App>
        {
            public static PagedResult<ImportLogLineItemAction.Full> GetByImportLogLineItemID(Guid ImportLogLineItemID, QueryModifier modifier = null)
            {
                // When a modifier is supplied, the column filter goes onto that same object, not a
                // copy.
                modifier = modifier ?? new QueryModifier();
                // The Guid is passed as its string form together with the type name "System.Guid"
                // for the filter to interpret.
                modifier.AddColumnFilter(new ColumnFilter("ImportLogLineItemID", "System.Guid", ImportLogLineItemID.ToString()));
                return Search(modifier);
            }

            public static ImportLogLineItemAction NewWithImportLogLineItemID(Guid ImportLogLineItemID)
            {
                // The parameter dictionary presets the parent key, so the new record is linked to
                // its line item from the start.
                ImportLogLineItemAction ret = New(new ParameterDictionary().AddTo("ImportLogLineItemID", ImportLogLineItemID));
                return ret;
            }

            public static PagedResult<ImportLogLineItemAction.Full> GetExceptionsForImportLog(Guid ImportLogID, QueryModifier modifier = null)
            {
                using (var ctx = ImportLogLineItemAction.NewDataContext)
                {
                    var queryret = search_query(ctx, modifier);
                    // The inner join drops actions whose line item row is missing, keeps those
                    // whose line item belongs to ImportLogID and have Exception set, and copies
                    // the line item's RowNumber onto each Full. Example: line item at row 3 with
                    // two exception actions and one non-exception action yields two results, both
                    // with RowNumber 3.
                    var r = queryret.Join(ctx.tw_ImportLogLineItems, a => a.ImportLogLineItemID, l => l.ImportLogLineItemID, (a,l) => new { a, l }).Where(h => h.l.ImportLogID == ImportLogID && h.a.Exception).Select(a => new Full(a.a) { ImportLogLineItemActionID = a.a.ImportLogLineItemActionID, ImportLogLineItemID = a.a.ImportLogLineItemID, Exception = a.a.Exception, ActionTaken = a.a.ActionTaken, RowNumber = a.l.RowNumber});
                   
                    // The query and the still-open context are handed to Apply, where the
                    // modifier's settings are applied, before the using block disposes the
                    // context.
                    return r.Apply(ctx, modifier);
                }
            }

        }

        public class SystemFilters
        {
            public SystemFilters() { }
        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection ret = ValidationResultCollection.Success;
                ImportLogLineItemAction obj = to_delete as ImportLogLineItemAction;

                // Objects of any other type pass with no checks.
                if (obj == null)
                    return ret;

                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    string confirmationMessage = "";
                    if (!string.IsNullOrEmpty(confirmationMessage) && ret.WasSuccessful)
                        ret.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Medium, Message = "Are you sure you want to delete this record?<br/><br/>" + confirmationMessage });

                    // The transaction is marked complete only while the result is still
                    // successful.
                    if(ret.WasSuccessful)
                        ts.Complete();

                    return ret;
                }
            }
        }

        [System.Xml.Serialization.XmlType("ImportLogLineItemActionFull", Namespace = "https://www.vendor.example/schemas/ImportLogLineItemActionFull")]
        public class Full : ImportLogLineItemAction, IExtend<ImportLogLineItemAction, Full>
        {
            public Full() : base() { }
            /// <summary>
            /// Used by the exception query's projection: values from obj are applied onto this
            /// instance, and that query then overwrites its listed fields.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            [DataField]
            [NiceName("Import Log Line Item")]
            public string ImportLogLineItemTitle { get; set; }

            /// <summary>
            /// Not marked as a data field; in this code only GetExceptionsForImportLog sets it,
            /// from the joined line item.
            /// </summary>
            public int RowNumber { get; set; }
        }

        public class ImportLogLineItemActionPickList : PickList
        {
            #region implemented abstract members of PickList

            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> ret = new List<PickListItem>();
                // Items are listed sorted by ActionTaken unless the search says otherwise.
                var modifier = QueryModifier.EnsureDefaultSorting(null, "ActionTaken");
                PagedResult<ImportLogLineItemAction.Full> result = null;

                bool has_access = true;

                // A key that is not a ParameterDictionary becomes an empty one, so no filter is
                // added and every record is listed.
                ParameterDictionary p = key as ParameterDictionary ?? new ParameterDictionary();

                if (p != null && p.ContainsKey("ImportLogLineItemActionID"))
                {
                    var k = p["ImportLogLineItemActionID"];

                    // A present but null ImportLogLineItemActionID entry adds no search either.
                    if (k != null)
                        modifier.AddSearch("ImportLogLineItemActionID", k.ToString());
                }

                if (has_access)
                    result = ImportLogLineItemAction.App.Search(modifier);

                if (result == null || result.TotalRecords == 0)
                {
                    // An empty result still gives one entry, "None to display", whose value is
                    // null, so callers always receive at least one item.
                    return new List<PickListItem>(new[] { new PickListItem("None to display", null) });
                }

                foreach (var item in result)
                    ret.Add(new PickListItem(Convert.ToString(item.ActionTaken), Convert.ToString(item.ImportLogLineItemActionID)));

                return ret;
            }

            public override Type OperatingOnType
            {
                get { return typeof(ImportLogLineItemAction); }
                // Assignments are ignored; the type is fixed.
                set { }
            }
            public override Type FinderType
            {
                get { return typeof(Platform.Application.Views.ImportLogLineItemActionView); }
            }

            #endregion
        }
    }
}
