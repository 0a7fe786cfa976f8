/*
 * Lets the user pick QuickBooks items or classes and create matching JalmeVo records for them
 * through the JalmeVo API. The constructor chooses the QuickBooks query type and the API routes
 * from the item type string. For items, it also fetches the existing JalmeVo accounting items. On
 * load, the form fills the line item type pick lists, runs the QuickBooks search and binds one
 * QbSyncItem per result to the grid, marking rows whose RefId is already mapped in JalmeVo. The
 * save button posts the selected, unsynched rows to the set route, reports any server messages,
 * then repopulates the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using JalmeVo.Integrations.Tools.QuickBooks.Win.Code;
using static JalmeVo.Integrations.Tools.QuickBooks.Win.Code.Helper;
using nsoftware.InQB;
using RestSharp;
using Newtonsoft.Json;
using Galsanex.Platform.Web.Api;
using Galsanex.Platform.Application;
using Galsanex.Common.Admin.Views;
using AccountingClass = Galsanex.Platform.Application.AccountingClass;

namespace JalmeVo.Integrations.Tools.QuickBooks.Win.Forms
{
    public partial class frmSetupItems : Form
    {
        /// <summary>
        /// Drives which QuickBooks search runs and which branch the save handler takes: qtItem or
        /// qtClass.
        /// </summary>
        public ObjsearchQueryTypes queryType {get; set; }
        /// <summary>
        /// Only set for classes; for items it keeps its default value, and the Load handler tests
        /// it to decide whether to hide the item-only controls.
        /// </summary>
        public QblistsListTypes listType { get; set; }
        private Qblists qbList;
        /// <summary>
        /// JalmeVo records returned by the get route; a QuickBooks row counts as synched when one
        /// of these has MappingExternalKey "RefId" and a matching MappingExternalValue.
        /// </summary>
        public List<SyncItem> bsItems { get; set; }

        /// <summary>
        /// Filled only for items, in the constructor; the class path never reads it.
        /// </summary>
        public List<AccountingItem.ApiResult> accountingItems { get; set; }

        /// <summary>
        /// Request body sent to the get route, either GetAccountingItems.Parameters or
        /// GetAccountingClasses.Parameters.
        /// </summary>
        public object ParameterClass { get; set; }
        
        public string itemType { get; set; }
        public string itemTypeFriendly { get; set; }
        public string itemTypesFriendly { get; set; }
        public string itemGetRoute { get; set; }
        public string itemSetRoute { get; set; }
        public bool includeSynched { get; set; }
        public bool includeDescriptions { get; set; }


        /// <summary>
        /// An ItemType other than the two handled cases sets none of these fields, so queryType
        /// keeps its default and the title ends up null.
        /// </summary>
        public frmSetupItems(string ItemType)
        {
            itemType = ItemType;
            switch (itemType)
            {
                // Items also fetch the full JalmeVo accounting item list up front, because
                // PopulateQbItems and FindDefaultLineItemTypeParent read line item types and
                // defaults from it.
                case "AccountingItems":
                    queryType = ObjsearchQueryTypes.qtItem;
                    itemTypeFriendly = "Accounting Item";
                    itemTypesFriendly = "Accounting Items";
                    itemGetRoute = "accountingitems"; // API route called to GET
                    itemSetRoute = "createaccountingitems"; // API route to SET
                    includeSynched = true;
                    includeDescriptions = true;
                    var bs = new GetAccountingItems.Parameters();
                    {
                        bs.IntegrationCode = "QUICKBOOKS_DESKTOP";
                        bs.Search = "";
                        bs.ObjectID = null;
                    };
                    ParameterClass = bs;
                    accountingItems = new List<AccountingItem.ApiResult>();
                    var response = Helper.CallAPI(itemGetRoute, Method.POST, null, null, ParameterClass);
                    // On any non-OK status the list stays empty, so no saved line item types are
                    // shown and no default parent is found.
                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        accountingItems = JsonConvert.DeserializeObject<List<AccountingItem.ApiResult>>(response.Content);
                    }
                    break;

                // Classes make no API call here; their JalmeVo records are only fetched in
                // PopulateQbItems.
                case "AccountingClasses":
                    queryType = ObjsearchQueryTypes.qtClass;
                    listType = QblistsListTypes.ltClass;
                    itemTypeFriendly = "Accounting Class";
                    itemTypesFriendly = "Accounting Classes";
                    itemGetRoute = "accountingclasses"; // API route called to GET
                    itemSetRoute = "createaccountingclasses"; // API route to SET
                    includeSynched = true;
                    includeDescriptions = true;
                    var cs = new GetAccountingClasses.Parameters();
                    {
                        cs.IntegrationCode = "QUICKBOOKS_DESKTOP";
                        cs.Search = "";
                        cs.ObjectID = null;
                    };
                    ParameterClass = cs;
                    break;
            }
            
            // Runs after the switch, so the title set next replaces the designer's placeholder
            // text.
            InitializeComponent();

            this.Text = itemTypesFriendly;
        }

        /// <summary>
        /// Hides the grid columns and bottom controls that only apply to invoice line item types.
        /// </summary>
        private void HideForClasses()
        {
            // it doesn't, however, apply to classes -- so let's just do some cleanup in the form
            this.dgvQbItems.Columns["ddlBsInvoiceLineItemType"].Visible = false;
            this.dgvQbItems.Columns["txtQbExternalDescription"].Visible = false;
            this.btnSetSelectedToDefault.Visible = false;
            this.ddlDefaultInvoiceLineItemType.Visible = false;
            this.chkIncludeDescriptions.Visible = false;
        }

        /// <summary>
        /// The QuickBooks version setup is loaded before any search. The pick lists are bound
        /// before the grid rows, so the line item type column already has its choices when rows
        /// carrying saved type IDs are bound.
        /// </summary>
        private void MapItems_Load(object sender, EventArgs e)
        {
            // load the saved xml file
            Global.qbXmlVersion.Load();

            if (listType == QblistsListTypes.ltClass)
            {
                // if class, hide some columns
                HideForClasses();
            }

            PopulateBigItems();
            PopulateQbItems();
        }

        /// <summary>
        /// Builds one DataTable of JalmeVo line item types and binds it both to the grid column and
        /// to the default drop-down below the grid.
        /// </summary>
        private void PopulateBigItems()
        {
            var pickList = new InvoiceLineItemTypePickList();
            // Maps each pick list entry to (Value, Text) pairs and sorts them by display text.
            var ili = pickList.GetItems(null).Select(x => new KeyValuePair<string, string>(x.Value, x.Text)).OrderBy(x => x.Value).ToList();
            var dt = new DataTable();
            dt.Columns.Add("LineItemTypeID"); // the source -- i.e. JalmeVo LineItem
            dt.Columns.Add("LineItemTypeTitle"); // display text
            // Placeholder row with an empty ID. Rows left on it are skipped by the save handler,
            // and the set-default button refuses it.
            var emptyRow = dt.NewRow();
            emptyRow["LineItemTypeID"] = "";
            emptyRow["LineItemTypeTitle"] = " -- pick type -- ";
            dt.Rows.Add(emptyRow);
            foreach (var item in ili)
            {
                var newRow = dt.NewRow();
                newRow["LineItemTypeID"] = item.Key;
                newRow["LineItemTypeTitle"] = item.Value;
                dt.Rows.Add(newRow);
            }
            this.ddlBsInvoiceLineItemType.ValueMember = "LineItemTypeID";
            this.ddlBsInvoiceLineItemType.DisplayMember = "LineItemTypeTitle";
            this.ddlBsInvoiceLineItemType.DataSource = dt;

            this.ddlDefaultInvoiceLineItemType.ValueMember = "LineItemTypeID";
            this.ddlDefaultInvoiceLineItemType.DisplayMember = "LineItemTypeTitle";
            this.ddlDefaultInvoiceLineItemType.DataSource = dt;
        }

        /// <summary>
        /// Called on load and again after each save. It re-runs the QuickBooks search, refetches
        /// the JalmeVo records and rebinds a new list, so earlier grid edits and ticks are lost.
        /// </summary>
        private void PopulateQbItems()
        {
            var qbItems = new List<QbSyncItem>();

            qbList = new Qblists();
            
            // run the search - results are stored in Global.qbObjSearch
            Helper.DoQbSearch(Global.qbObjSearch, queryType, Global.qbSyncSettings, TActiveStatus.asActiveOnly);
            bsItems = new List<SyncItem>();

            // On a non-OK status bsItems stays empty, so every QuickBooks row is shown as new.
            var response = Helper.CallAPI(itemGetRoute, Method.POST, "", null, ParameterClass);
            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                bsItems = JsonConvert.DeserializeObject<List<SyncItem>>(response.Content);
            }
            
            for (var i = 0; i < Global.qbObjSearch.Results.Count; i++)
            {
                // The single qbList is pointed at each result's aggregate in turn; its RefId,
                // QBName and ParentName then read from that result.
                qbList.QBResponseAggregate = Global.qbObjSearch.Results[i].Aggregate;

                var newQbItem = new QbSyncItem();

                newQbItem.QbExternalValue = qbList.RefId;
                newQbItem.QbExternalTitle = qbList.QBName;
                // For example, parent "Labor" and name "Install" give "Labor:Install"; a top-level
                // entry keeps just its name.
                newQbItem.QbExternalTitleFull = string.IsNullOrEmpty(qbList.ParentName) ? qbList.QBName : qbList.ParentName + ":" + qbList.QBName;

                if (bsItems.Where(x => x.MappingExternalValue == qbList.RefId && x.MappingExternalKey == "RefId").Count() > 0)
                {
                    newQbItem.AllowSync = false;
                    if (queryType == ObjsearchQueryTypes.qtItem)
                    {
                        // Takes the saved line item type from the constructor's accountingItems
                        // list; it is null when no entry matches.
                        newQbItem.BsInvoiceLineItemType = accountingItems
                            .Where(x => x.MappingExternalValue == qbList.RefId
                            && x.MappingExternalKey == "RefId")
                            .Select(x => x.InvoiceLineItemType)
                            .FirstOrDefault();
                    }
                    newQbItem.SyncStatus = "Already Synched!";
                }
                else
                {
                    newQbItem.AllowSync = true;
                    newQbItem.SyncStatus = "New. Can be added";
                }

                // available for classes AND items -- so we don't really need to keep the queryType outside of the parameter

                var xml = Helper.GetConfig(qbList, "SalesOrPurchase");
                // 6 is the length of "<Desc>". For "<Item><Desc>Labor</Desc>", the tag is at 6,
                // descStart is 12 and "</Desc>" is at 17, giving "Labor". Without a tag the
                // ternary yields an empty string.
                var descStart = xml.IndexOf("<Desc>") + 6;
                newQbItem.QbExternalDescription = (xml.IndexOf("<Desc>") > -1) ? xml.Substring(descStart, xml.IndexOf("</Desc>", descStart) - descStart) : "";

                if ( (newQbItem.AllowSync || includeSynched ) ) // only add to the list if not synched OR we're displaying synched, even if we can't select them
                {
                    qbItems.Add(newQbItem);
                }
            }
            
            // Grid columns bind to QbSyncItem properties by DataPropertyName, so cell edits write
            // back into these objects.
            dgvQbItems.DataSource = qbItems;
        }

        /// <summary>
        /// Only rows that are ticked and still AllowSync are sent. successCount counts rows put
        /// into the request, not rows the server accepted.
        /// </summary>
        private void btnAddQbSelectedItemsToJalmeVo_Click(object sender, EventArgs e)
        {
            var successCount = 0;
            // Reads the bound list itself, so ticks, types and edited descriptions made in the
            // grid are already on these objects.
            var dgv = (List<QbSyncItem>)dgvQbItems.DataSource;
            var errorString = "";
            if (queryType == ObjsearchQueryTypes.qtItem)
            {
                var newGalsanexItems = new CreateAccountingItems.Parameters();
                var newItemList = new List<AccountingItem.ApiResult>();

                foreach (var row in dgv)
                {
                    if (row.RowSelected && row.AllowSync)
                    {
                        // A ticked item with no line item type chosen is skipped without a message
                        // and is not counted.
                        if (!string.IsNullOrEmpty(row.BsInvoiceLineItemType))
                        {
                            var newItemToAdd = new AccountingItem.ApiResult();
                            newItemToAdd.IntegrationCode = "QUICKBOOKS_DESKTOP";

                            newItemToAdd.AccountingTitle = row.QbExternalTitle; 

                            newItemToAdd.InvoiceLineItemType = row.BsInvoiceLineItemType;

                            // mapping specific values
                            newItemToAdd.MappingExternalKey = "RefId";
                            newItemToAdd.MappingExternalValue = row.QbExternalValue;
                            newItemToAdd.MappingExternalTitle = row.QbExternalTitle;

                            // this title the same as with InvoiceLineItemType
                            newItemToAdd.Title = row.QbExternalTitle;

                            // unless we're dealing with the use of QbNames, just ignore this one
                            newItemToAdd.TitleFull = row.QbExternalTitle;

                            // Parents the new item under the JalmeVo default accounting item of
                            // the chosen type.
                            newItemToAdd.ParentID = FindDefaultLineItemTypeParent(row.BsInvoiceLineItemType);

                            // Reads the checkbox at save time, so hiding the description column
                            // also blanks descriptions on save.
                            newItemToAdd.Description = (chkIncludeDescriptions.Checked) ? row.QbExternalDescription : "";

                            
                            newItemList.Add(newItemToAdd);
                            successCount++;
                        }
                    }
                }

                // The API is called once with all collected rows, and only when there is at least
                // one.
                if (successCount > 0)
                {
                    newGalsanexItems.IntegrationCode = "QUICKBOOKS_DESKTOP";
                    newGalsanexItems.EventNote = string.Format("Create {0} new {1} from QuickBooks", successCount, itemTypesFriendly);
                    newGalsanexItems.AccountingItems = newItemList;
                    var response = Helper.CallAPI(itemSetRoute, Method.POST, null, null, newGalsanexItems);
                    // A non-OK status, or a body that deserializes to null (an empty body
                    // included), both end up in the "no valid response" message with the status
                    // code.
                    var deserializedResult = response.StatusCode == System.Net.HttpStatusCode.OK ? JsonConvert.DeserializeObject<DeserializableVRC>(response.Content ?? "") : null;
                    if (deserializedResult == null)
                    {
                        errorString += "Error: no valid response from the server (" + response.StatusCode + ")\r\n";
                    }
                    else
                    foreach (var msg in deserializedResult.ExceptionsWarningsAndFatals)
                    {
                        // Starts 11 characters past the first "ApiResult": the 9 letters of that
                        // word plus the 2 characters after it. If the word is absent, IndexOf
                        // gives -1 and the text starts at index 10.
                        errorString += "Error: " + msg.Message.Substring(msg.Message.IndexOf("ApiResult") + 11) + "\r\n";
                    }
                }
            }
            else if (queryType == ObjsearchQueryTypes.qtClass)
            {
                // Same flow as items, but with no line item type, parent or description, so every
                // ticked unsynched class row is sent.
                var newGalsanexItems = new CreateAccountingClasses.Parameters();
                var newItemList = new List<AccountingClass.ApiResult>();

                foreach (var row in dgv)
                {
                    if (row.RowSelected && row.AllowSync)
                    {
                        var newItemToAdd = new AccountingClass.ApiResult();
                        newItemToAdd.IntegrationCode = "QUICKBOOKS_DESKTOP";

                        newItemToAdd.AccountingTitle = row.QbExternalTitle;

                        // mapping specific values
                        newItemToAdd.MappingExternalKey = "RefId";
                        newItemToAdd.MappingExternalValue = row.QbExternalValue;
                        newItemToAdd.MappingExternalTitle = row.QbExternalTitle;

                        // this title the same as with InvoiceLineItemType
                        newItemToAdd.Title = row.QbExternalTitle;

                        // unless we're dealing with the use of QbNames, just ignore this one
                        newItemToAdd.TitleFull = row.QbExternalTitle;

                        newItemList.Add(newItemToAdd);
                        successCount++;
                    }
                }
                if (successCount > 0)
                {
                    newGalsanexItems.IntegrationCode = "QUICKBOOKS_DESKTOP";
                    newGalsanexItems.EventNote = string.Format("Create {0} new {1} from QuickBooks", successCount, itemTypesFriendly);
                    newGalsanexItems.AccountingClasses = newItemList;
                    var response = Helper.CallAPI(itemSetRoute, Method.POST, null, null, newGalsanexItems);
                    var deserializedResult = response.StatusCode == System.Net.HttpStatusCode.OK ? JsonConvert.DeserializeObject<DeserializableVRC>(response.Content ?? "") : null;
                    if (deserializedResult == null)
                    {
                        errorString += "Error: no valid response from the server (" + response.StatusCode + ")\r\n";
                    }
                    else
                    foreach (var msg in deserializedResult.ExceptionsWarningsAndFatals)
                    {
                        errorString += "Error: " + msg.Message.Substring(msg.Message.IndexOf("ApiResult") + 11) + "\r\n";
                    }
                }
            }
            else
            {
                // After this message, successCount is still 0, so "Nothing to sync." follows it.
                MessageBox.Show("Uh, oh. Doesn't look like we're dealing with Items or Classes");
            }

            // The refresh runs whenever something was sent, even if the server reported errors, so
            // rows it accepted show up as already synched.
            if (successCount > 0)
            {
                if (!string.IsNullOrEmpty(errorString))
                {
                    MessageBox.Show("Completed with some issues (see below). Will refresh\r\n\r\n" + errorString);
                }
                else
                {
                    MessageBox.Show("Completed without errors. Will refresh...");
                }
                PopulateBigItems();
                PopulateQbItems();
            }
            else
            {
                MessageBox.Show("Nothing to sync.");
            }

        }

        /// <summary>
        /// Looks up the accounting item flagged Default for the given line item type. Because
        /// FirstOrDefault yields Guid.Empty when none matches, the result is never null; it is an
        /// empty Guid wrapped in the nullable.
        /// </summary>
        private Guid? FindDefaultLineItemTypeParent(string bsInvoiceLineItemType)
        {
            // find the corresponding InvoiceLineItem for this type
            var guid = new Guid?(accountingItems
                .Where(x=>x.InvoiceLineItemType == bsInvoiceLineItemType && x.Default)
                .Select(x=>x.AccountingItemID).FirstOrDefault());

            return guid;
        }

        private void btnSetSelectedToDefault_Click(object sender, EventArgs e)
        {
            // The placeholder row's empty ID makes this branch show the prompt instead of applying
            // a type.
            if (String.IsNullOrEmpty(ddlDefaultInvoiceLineItemType.SelectedValue.ToString()))
            {
                MessageBox.Show("Please select a value from the dropdown", "Unable to set value from Picklist");
                ddlDefaultInvoiceLineItemType.Focus();
            }
            else
            {
                DataGridView dgv = dgvQbItems;
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    // only act on the available ones (selectable ones not synched);
                    var cell = row.Cells["RowSelected"];
                    // The bound bool reads as "True" or "False" through ToString, which is why the
                    // comparison uses capitalised strings.
                    var val = cell.Value.ToString();
                    if (val == "True")
                    {
                        var cell2 = row.Cells["ddlBsInvoiceLineItemType"];
                        // if its not empty, we don't do anything about it anyway
                        if (String.IsNullOrEmpty(cell2.Value?.ToString())) cell2.Value = ddlDefaultInvoiceLineItemType.SelectedValue.ToString();
                    }
                }
            }
        }
        
        /// <summary>
        /// Reacts only to clicks in checkbox columns. If a ticked row is already synched, it shows
        /// a message and unticks the row again.
        /// </summary>
        private void dgvQbItems_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = dgvQbItems;
            // CellContentClick fires before the checkbox edit is committed; committing first makes
            // the cell value reflect the click that was just made.
            dgvQbItems.CommitEdit(DataGridViewDataErrorContexts.Commit);
            // IMPORTANT: make sure only applied to checkbox columns
            if (dgv.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn && e.RowIndex >= 0)
            {
                // Any exception here, such as a null cell value, is swallowed and the click is
                // left as it was.
                try
                {
                    var chkSelected = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewCheckBoxCell;
                    var chkAvailable = dgv.Rows[e.RowIndex].Cells["AllowSync"] as DataGridViewCheckBoxCell;

                    if (chkSelected.Value.ToString() == "True" && chkAvailable.Value.ToString() == "False")
                    {
                        MessageBox.Show(string.Format("{0} has already been synched with JalmeVo. Please select a different row.", 
                            dgv.Rows[e.RowIndex].Cells["txtQbExternalTitle"].Value), "Cannot select this row.");
                        dgv.Rows[e.RowIndex].Cells["RowSelected"].Value = "False";
                        dgv.Rows[e.RowIndex].Cells["RowSelected"].Selected = false;
                        this.btnSetSelectedToDefault.Focus();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Only hides or shows rows. Synched rows that were left out by a repopulate while this box
        /// was unchecked come back only after the next PopulateQbItems.
        /// </summary>
        private void chkIncludeSynched_CheckedChanged(object sender, EventArgs e)
        {
            var dgv = dgvQbItems;
            this.includeSynched = chkIncludeSynched.Checked; // update the global
            // A bound grid refuses to hide its current row while binding is active, so binding is
            // suspended around the visibility loop.
            CurrencyManager cm = (CurrencyManager)this.BindingContext[dgvQbItems.DataSource];
            cm.SuspendBinding();
            DataGridViewRowCollection rows = dgv.Rows;

            foreach (DataGridViewRow row in rows)
            {
                // Rows that are already synched (AllowSync false) follow the checkbox; new rows
                // always stay visible.
                row.Visible = (row.Cells["AllowSync"].Value.ToString() == "False") ? this.includeSynched : true;
            }
            cm.ResumeBinding();
        }

        private void chkIncludeDescriptions_CheckedChanged(object sender, EventArgs e)
        {
            this.includeDescriptions = chkIncludeDescriptions.Checked; // update the global
            // Only toggles the column; the save handler reads the checkbox itself to decide
            // whether descriptions are sent.
            this.dgvQbItems.Columns["txtQbExternalDescription"].Visible = this.includeDescriptions;
        }
    }
}
