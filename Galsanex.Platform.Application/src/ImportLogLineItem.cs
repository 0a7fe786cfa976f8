/*
 * Defines a stored import-log row record, with the fields the data layer uses to describe it, plus
 * helpers to read, create, delete and list these rows. Each row links to an import log and an
 * import result type, and keeps its row number and the raw row text. `App` adds lookups that
 * filter on either link, and a query for the lowest-numbered row of a log. `CascadingDelete`
 * either asks for confirmation, giving the number of child actions, or deletes those actions
 * inside a transaction. `Full` adds title columns and an action list for display. The picklist
 * turns search results into dropdown items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib.Validation;
using System.Web;
using System.Web.Security;
using System.Transactions;
using System.Net.Mail;
using System.Xml.Serialization;
using System.Data.Linq.SqlClient;
using Galsanex.Common.Admin;
using Galsanex.Common.AuthNet.Lib;
using AuthorizeNet.Api.Contracts.V1;
using AuthorizeNet.Api.Controllers.Bases;
using AuthorizeNet.Api.Controllers;
using Galsanex.Common.Excel.Lib;
using JalmeVo.Common;
using System.Data.OleDb;

namespace Galsanex.Platform.Application
{
    #region Generated Class

    [ImportLogLineItem.CascadingDelete]
    public partial class ImportLogLineItem : GalsanexPlatformObject<ImportLogLineItem, tw_ImportLogLineItem>
    {
        #region Properties

        /// <summary>
        /// The key is a new Guid given on creation, and it is hidden and disabled on forms.
        /// `ImportLogPickList` and `GetItems` use its string form as the dropdown value.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Import Log Line Item")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid ImportLogLineItemID { get; set; }

        /// <summary>
        /// The third argument, "ImportLogTitle", matches the `Full.ImportLogTitle` property. That
        /// property holds the linked log's display text, taken from its "Filename" column.
        /// </summary>
        [PicklistField(PicklistName = typeof(ImportLog.ImportLogPickList), Mode = PicklistMode.Dropdown)]
        [ForeignKey(typeof(ImportLog), "Filename", "ImportLogTitle", "Import Log")]
        [IsRequired]
        [NiceName("Import Log")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ImportLogID { get; set; }

        [PicklistField(PicklistName = typeof(ImportResultType.ImportResultTypePickList), Mode = PicklistMode.Dropdown)]
        [ForeignKey(typeof(ImportResultType), "Title", "ImportResultTypeTitle", "Import Result Type")]
        [IsRequired]
        [NiceName("Import Result Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ImportResultTypeID { get; set; }

        [IsRequired]
        [NiceName("Row Number")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Int32 RowNumber { get; set; }

        /// <summary>
        /// Starts as an empty string rather than null. The picklist also sorts and labels its items
        /// by this text.
        /// </summary>
        [IsRequired]
        [NiceName("Row Data")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public String RowData { get; set; }

        /// <summary>
        /// `Created` and `Modified` both start at the current time when a new object is built. The
        /// `By` fields are nullable and have no default.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentTime)]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentTime)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }


        #endregion

        public ImportLogLineItem() : base () { }
        public ImportLogLineItem(tw_ImportLogLineItem obj) : base (obj) { }

        public override DataContext GetDataContext()
        {
            // `CommandTimeout` is in seconds, so 36000 lets one command run for up to ten hours.
            // Each call returns a new context, and the caller must dispose it.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Builds a throwaway instance only to reach `GetDataContext`. Every access yields a
        /// separate context, which `GetFirstRow` disposes with `using`.
        /// </summary>
        protected static PlatformDataContext NewDataContext { get { return new ImportLogLineItem().GetDataContext() as PlatformDataContext; } }

        public override int GetSystemClassId()
        {
            // Every call throws, so this type has no system class id to offer a caller.
            throw new Exception("The type ImportLogLineItem does not have its SystemClassId set!");
        }

        public override string SecurableName { get { return "ImportLogLineItem"; } }

        #region Optional Methods

        #endregion
    }

    #endregion

    #region Application Logic Class

    public partial class ImportLogLineItem
    {
        public partial class App : GalsanexCrudApplicationLogic<ImportLogLineItem, tw_ImportLogLineItem, Full, Guid, App>
        {
            public static PagedResult<Full> GetByImportLogID(Guid ImportLogID, QueryModifier modifier = null)
            {
                // A null modifier is replaced with a new one. A modifier passed in gets the filter
                // added to that same object, not a copy, so reusing it across calls carries the
                // filter along.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ImportLogID", "System.Guid", ImportLogID.ToString()));

                return Search(modifier);
            }

            public static ImportLogLineItem NewWithImportLogID(Guid ImportLogID)
            {
                // Builds a new record with `ImportLogID` preset from the parameter dictionary. The
                // same pattern presets `ImportResultTypeID` below.
                return New(new ParameterDictionary()
                    .AddTo("ImportLogID", ImportLogID)
                );
            }

            public static PagedResult<Full> GetByImportResultTypeID(Guid ImportResultTypeID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ImportResultTypeID", "System.Guid", ImportResultTypeID.ToString()));

                return Search(modifier);
            }

            public static ImportLogLineItem NewWithImportResultTypeID(Guid ImportResultTypeID)
            {
                return New(new ParameterDictionary()
                    .AddTo("ImportResultTypeID", ImportResultTypeID)
                );
            }

            public static ImportLogLineItem GetFirstRow(Guid ImportLogID)
            {
                using (var ctx = NewDataContext)
                {
                    // Sorting by `RowNumber` and taking the first gives the lowest-numbered row.
                    // For example, rows 5, 2 and 9 return row 2. The result is null when the log
                    // has no rows. `FirstOrDefault` runs the query and builds the object before
                    // `using` disposes the context.
                    ImportLogLineItem biRow = (from x in ctx.tw_ImportLogLineItems
                                               where x.ImportLogID == ImportLogID
                                               orderby x.RowNumber
                                               select new ImportLogLineItem(x)).FirstOrDefault();

                    return biRow;
                }
            }
        }

        public class SystemFilters
        {
            #region Constructor

            public SystemFilters()
            {
            }

            #endregion
        }



        #region Cascading Delete

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Works in two passes. When not confirmed, it only counts the child actions and
            /// returns a Yes/No warning. When confirmed, it deletes each child action. Any object
            /// that is not an `ImportLogLineItem` passes at once with success.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection retVal = ValidationResultCollection.Success;

                ImportLogLineItem to_be_deleted = to_delete as ImportLogLineItem;
                if (to_be_deleted == null)
                    return retVal;

                // The child deletes share one read-committed transaction. If a delete fails,
                // `Complete` is skipped, so disposing the scope discards the deletes already made.
                using (TransactionScope conn = TransactionHelper.NewReadCommitted())
                {
                    string sMsg = "";
                    int nCount = 0;

                    #region Actions

                    PagedResult<ImportLogLineItemAction.Full> biActions = ImportLogLineItemAction.App.GetByImportLogLineItemID(to_be_deleted.ImportLogLineItemID, null);
                    if (biActions != null && biActions.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            // `true` marks each child delete as confirmed, so it does not raise
                            // its own prompt. The `+=` merges each child's result into one
                            // collection, so one failure makes the whole delete unsuccessful.
                            foreach (ImportLogLineItemAction.Full i in biActions)
                                retVal += ImportLogLineItemAction.App.Delete(i.ImportLogLineItemActionID, true);
                        }
                        else
                        {
                            // With three child actions the message reads "<b>3</b> Import Log Line
                            // Item Actions will also be deleted.<br/>", and is later shown after
                            // the question.
                            nCount = biActions.TotalRecords.GetValueOrDefault();
                            if(nCount > 0)
                                sMsg += string.Format("<b>{0}</b> Import Log Line Item Actions will also be deleted.<br/>", nCount);
                        }
                    }
                    #endregion

                    // On the confirmed path `sMsg` stays empty, so the question is added only on
                    // the first, unconfirmed pass.
                    if (!string.IsNullOrEmpty(sMsg) && retVal.WasSuccessful)
                        retVal.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.YesNo, Message = "Are you sure you want to delete this record?<br/><br/>" + sMsg });

                    // On the unconfirmed pass nothing was written, so completing the scope has no
                    // effect.
                    if (retVal.WasSuccessful)
                        conn.Complete();

                    return retVal;
                }
            }
        }
        #endregion

    }

    #endregion

    #region Full

    public partial class ImportLogLineItem
    {
        #region Full Class Definition

        [XmlType("ImportLogLineItemFull", Namespace = "https://www.schemas.example/schemas/ImportLogLineItemFull")]
        public class Full : ImportLogLineItem, IExtend<ImportLogLineItem, Full>
        {
            public Full() : base() { }
            /// <summary>
            /// Passes the source object to `ApplicationCommon.Apply` to fill this instance, for
            /// example from a joined query row.
            /// </summary>
            public Full(object obj) : base()
            {
                ApplicationCommon.Apply(this, new object[] { obj });
            }

            public Full(object[] args) : base()
            {
                ApplicationCommon.Apply(this, args);
            }

            /// <summary>
            /// This name is the target given in the `ForeignKey` attribute on `ImportLogID`, which
            /// is how the linked log's text ends up here.
            /// </summary>
            [DataField]
            [NiceName("Import Log")]
            public String ImportLogTitle { get; set; }

            [DataField]
            [NiceName("Import Result Type")]
            public String ImportResultTypeTitle { get; set; }

            /// <summary>
            /// Unlike the title columns, `Actions` and `HadActionable` carry no `DataField`
            /// attribute. The queries in this class never set them.
            /// </summary>
            public List<ImportLogLineItemAction.Full> Actions { get; set; }

            public bool HadActionable { get; set; }

        }
        #endregion
    }

    #endregion

    public partial class ImportLogLineItem
    {
        #region Picklist

        public class ImportLogLineItemPickList : PickList
        {

            /// <summary>
            /// A key that is not a `ParameterDictionary` counts as an empty one, and then every row
            /// is listed. An "ImportLogLineItemID" entry narrows the search to that id. Each item
            /// shows `RowData` and carries the id as its value.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> retVal = new List<PickListItem>();

                QueryModifier mod = QueryModifier.EnsureDefaultSorting(null, "RowData");
                PagedResult<Full> biImportLogLineItems = null;
                bool bGetData = true;
                ParameterDictionary actual_args = key as ParameterDictionary ?? new ParameterDictionary();

                if (actual_args != null && actual_args.ContainsKey("ImportLogLineItemID"))
                {
                    object o = actual_args["ImportLogLineItemID"];
                    if (o != null)
                        mod.AddSearch("ImportLogLineItemID", o.ToString());
                }

                if (bGetData)
                    biImportLogLineItems = App.Search(mod);

                if (biImportLogLineItems == null || biImportLogLineItems.TotalRecords == 0)
                {
                    // An empty result still gives one item, "None to display", with a null value,
                    // so the dropdown is never empty.
                    retVal = new List<PickListItem>() { new PickListItem("None to display", null) };
                }
                else
                {
                    foreach (Full itm in biImportLogLineItems)
                        retVal.Add(new PickListItem(Convert.ToString(itm.RowData), Convert.ToString(itm.ImportLogLineItemID)));
                }

                return retVal;
            }

            public override Type OperatingOnType
            {
                get
                {
                    return typeof(ImportLogLineItem);
                }
                // The setter discards assigned values, so `OperatingOnType` always reports
                // `ImportLogLineItem`.
                set
                {

                }
            }

            public override Type FinderType
            {
                get
                {
                    return typeof(ImportLogLineItemView);
                }
            }
        }

        #endregion
    }
}
