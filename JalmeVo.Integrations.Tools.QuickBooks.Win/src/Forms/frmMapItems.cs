/*
 * Lets a user map JalmeVo records of one kind to QuickBooks records and save those mappings back
 * to JalmeVo. The constructor picks the record kind, query type, API route and request parameters.
 * It then loads QuickBooks records into the grid's drop-down column and the shared myList, and
 * after that fetches JalmeVo records into the grid. That order matters because the JalmeVo load
 * checks each saved mapping against myList. Users pick or auto-match a QuickBooks value per row,
 * the save button posts only rows whose mapping changed, and searches rebuild the parameters and
 * refetch only the JalmeVo side.
 */
using nsoftware.InQB;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using JalmeVo.Integrations.Tools.QuickBooks.Win.Code;
using lib = JalmeVo.Integrations.Tools.QuickBooks.Win.Code;
using Galsanex.Platform.Web.Api;
using Newtonsoft.Json;
using Galsanex.Platform.Application;

namespace JalmeVo.Integrations.Tools.QuickBooks.Win.Forms
{
    public partial class frmMapItems : Form
    {
        /// <summary>
        /// Reused as a parser: each search result's aggregate is loaded into it in turn, to read
        /// the RefId and build a display name for list-style record kinds.
        /// </summary>
        private Qblists qbList;
        /// <summary>
        /// Set by InitializeBig from itemType. It chooses which QuickBooks record kind is searched
        /// and how each result is parsed, and it is passed to the detail and auto-match helpers.
        /// </summary>
        public ObjsearchQueryTypes queryType { get; set; }
        public nsoftware.InQB.QblistsListTypes listType { get; set; }
        /// <summary>
        /// Request body for the JalmeVo fetch. InitializeBig rebuilds it on every search, so it
        /// always carries the current searchTerm. It stays null if itemType matches no case.
        /// </summary>
        public ApiParametersBase ParametersClass { get; set; }
        public string itemType { get; set; }
        public string itemTypeFriendly { get; set; }
        public string itemTypesFriendly { get; set; }
        public string itemGetRoute { get; set; }
        /// <summary>
        /// Set only from the search box, and read when SetParams builds the request parameters
        /// together with objectID, includeSynched and showOnlyChanged.
        /// </summary>
        public string searchTerm { get; set; }
        public string startDate { get; set; } = "2020-01-01";
        public string endDate { get; set; }
        public bool includeSynched { get; set; } = true;
        public bool showOnlyChanged { get; set; }
        public Guid? objectID { get; set; }
        /// <summary>
        /// QuickBooks RefId paired with its display text. PopulateQbItems fills it, and
        /// PopulateBigItems later uses it to detect saved mappings that no longer exist in
        /// QuickBooks. It is only ever appended to, so it relies on PopulateQbItems running once.
        /// </summary>
        public List<KeyValuePair<string, string>> myList { get; set; } = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// Order matters here. InitializeBig must set queryType, itemTypeFriendly and
        /// ParametersClass before either populate call, and PopulateQbItems must fill myList before
        /// PopulateBigItems checks saved values against it. For an itemType no case handles,
        /// itemTypesFriendly stays null and the title reads "Sync  from JalmeVo to QuickBooks".
        /// </summary>
        public frmMapItems(string ItemType)
        {
            InitializeComponent();
            Code.Global.qbXmlVersion.Load();
            itemType = ItemType;
            InitializeBig();
            PopulateQbItems();
            PopulateBigItems();
            Text = "Sync " + itemTypesFriendly + " from JalmeVo to QuickBooks";
            txtSearch.Focus();
        }

        /// <summary>
        /// Builds a fresh parameters object of type T from the current search fields and replaces
        /// any earlier one, so a changed searchTerm takes effect on the next fetch.
        /// </summary>
        private void SetParams<T>() where T : Galsanex.Platform.Web.Api.ApiGetParameters, new()
        {
            ParametersClass = Helper.SetParams<T>(searchTerm, objectID, includeSynched, showOnlyChanged);
        }
        
        /// <summary>
        /// Maps itemType to the QuickBooks query type, display names, JalmeVo route and request
        /// parameters. Only items, classes and customers show the match-level picker; the other
        /// kinds leave it hidden. An unknown itemType changes nothing.
        /// </summary>
        private void InitializeBig()
        {
            switch (itemType)
            {
                case "AccountingItems":
                    queryType = ObjsearchQueryTypes.qtItem;
                    itemTypeFriendly = "Accounting Item";
                    itemTypesFriendly = "Accounting Items";
                    itemGetRoute = "accountingitems";
                    SetParams<Galsanex.Platform.Web.Api.GetAccountingItems.Parameters>();
                    ShowMatchCombo();
                    break;
                case "AccountingClasses":
                    queryType = ObjsearchQueryTypes.qtClass;
                    listType = QblistsListTypes.ltClass;
                    itemTypeFriendly = "Accounting Class";
                    itemTypesFriendly = "Accounting Classes";
                    itemGetRoute = "accountingclasses";
                    SetParams<Galsanex.Platform.Web.Api.GetAccountingClasses.Parameters>();
                    ShowMatchCombo();
                    break;
                case "Customers":
                    queryType = ObjsearchQueryTypes.qtCustomer;
                    itemTypeFriendly = "Customer (Family)";
                    itemTypesFriendly = "Customers (Families)";
                    itemGetRoute = "customers";
                    SetParams<Galsanex.Platform.Web.Api.GetCustomers.Parameters>();
                    ShowMatchCombo();
                    break;
                case "Invoices":
                    queryType = ObjsearchQueryTypes.qtInvoice;
                    itemTypeFriendly = "Invoice";
                    itemTypesFriendly = "Invoices";
                    itemGetRoute = "invoices";
                    SetParams<Galsanex.Platform.Web.Api.GetInvoices.Parameters>();
                    (ParametersClass as Galsanex.Platform.Web.Api.GetInvoices.Parameters).InvoiceTypeCode = "Client";
                    break;
                case "CreditMemos":
                    queryType = ObjsearchQueryTypes.qtCreditmemo;
                    itemTypeFriendly = "Credit Memo";
                    itemTypesFriendly = "Credit Memos";
                    itemGetRoute = "creditmemos";
                    SetParams<Galsanex.Platform.Web.Api.GetCreditMemos.Parameters>();
                    (ParametersClass as Galsanex.Platform.Web.Api.GetCreditMemos.Parameters).InvoiceTypeCode = "Client";
                    break;
                case "Payments":
                    queryType = ObjsearchQueryTypes.qtReceivepayment;
                    itemTypeFriendly = "Payment";
                    itemTypesFriendly = "Payments";
                    itemGetRoute = "payments";
                    SetParams<Galsanex.Platform.Web.Api.GetPayments.Parameters>();
                    break;
                case "Adjustments":
                    queryType = ObjsearchQueryTypes.qtJournalentry;
                    itemTypeFriendly = "Adjustment (Journal Entry)";                    
                    itemTypesFriendly = "Adjustments (Journal Entries)";
                    // Adjustments are fetched from the journalentries route and searched in
                    // QuickBooks as journal entries.
                    itemGetRoute = "journalentries";
                    SetParams<Galsanex.Platform.Web.Api.GetJournalEntries.Parameters>();                    
                    break;
                case "Deposits":
                    queryType = ObjsearchQueryTypes.qtDeposit;
                    itemTypeFriendly = "Deposit";
                    itemTypesFriendly = "Deposits";
                    itemGetRoute = "deposits";
                    SetParams<Galsanex.Platform.Web.Api.GetDeposits.Parameters>();
                    break;
                default:
                    break;
            }            
            txtSearch.Focus();
        }
                
        /// <summary>
        /// Binds the match-level picker to six rows whose value is their position, 0 to 5, and asks
        /// for value 3, "Exact or Single Partial". InitializeBig calls this again on every search,
        /// so the user's choice is reset each time.
        /// </summary>
        private void ShowMatchCombo()
        {            
            DataTable oTable = new DataTable();
            oTable.Columns.Add("Level");
            oTable.Columns.Add("Display");
            List<string> myMatchLevels = new List<string> { "Select Match Level", "Exact Match Only", "Single Partial Only", "Exact or Single Partial", "Multiple Matches Only", "Any Match" };
            int level = 0;
            foreach (var ML in myMatchLevels)
            {
                var Row = oTable.NewRow();
                Row["Level"] = level;
                Row["Display"] = ML;
                oTable.Rows.Add(Row);
                level++;
            }
            cmbMatchLevel.ValueMember = "Level";
            cmbMatchLevel.DisplayMember = "Display";
            cmbMatchLevel.DataSource = oTable;
            cmbMatchLevel.SelectedValue = 3;
            cmbMatchLevel.Visible = true;
            lblSelectMatchLevel.Visible = true;
        }
        
        private void MapItems_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds the drop-down choices: four fixed rows first, then every QuickBooks result of
        /// queryType that passes its filter, sorted by display text. Only InQB errors are caught;
        /// they show a message and leave the column without this data source.
        /// </summary>
        private void PopulateQbItems()
        {
            qbList = new Qblists();
            try
            { 
                DataTable oTable = new DataTable();
                oTable.Columns.Add("ExternalID");
                oTable.Columns.Add("Title");

                // These are the fixed rows. "0" is the prompt, "ignore" marks a record never to
                // sync, "noexist" flags a saved mapping missing from QuickBooks, and the empty row
                // gives cells cleared by double-click a matching blank choice.
                var Row = oTable.NewRow();
                Row["ExternalID"] = "0";
                Row["Title"] = "Select QuickBooks " + itemTypeFriendly;
                oTable.Rows.Add(Row);

                var RowNeverSync = oTable.NewRow();
                RowNeverSync["ExternalID"] = "ignore";
                RowNeverSync["Title"] = "(NEVER sync to QuickBooks (mark as Ignore in JalmeVo))";
                oTable.Rows.Add(RowNeverSync);

                var RowNoExist = oTable.NewRow();
                RowNoExist["ExternalID"] = "noexist";
                RowNoExist["Title"] = "SUPPOSED TO EXIST BUT DOESN'T";
                oTable.Rows.Add(RowNoExist);

                var Row3 = oTable.NewRow();
                Row3["ExternalID"] = "";
                Row3["Title"] = "";
                oTable.Rows.Add(Row3);

                // Fills Global.qbObjSearch.Results, which the loop below reads. All active
                // statuses are requested, so inactive QuickBooks records appear too.
                Helper.DoQbSearch(Global.qbObjSearch,
                    queryType,
                    Global.qbSyncSettings,
                    nsoftware.InQB.TActiveStatus.asAll,
                    false,
                    "05/01/2019",
                    90);
                int j;

                // Each result is parsed by the InQB class for its kind. Invoices and credit memos
                // are always kept and shown by their reference number.
                for (j = 0; j < Global.qbObjSearch.Results.Count; j++)
                {
                    //we need to check what list type this is
                    if (queryType == ObjsearchQueryTypes.qtInvoice)
                    {
                        nsoftware.InQB.Invoice INV = new nsoftware.InQB.Invoice();
                        INV.QBResponseAggregate = Global.qbObjSearch.Results[j].Aggregate;
                        myList.Add(new KeyValuePair<string, string>(INV.RefId, INV.RefNumber));
                    }
                    else if (queryType == nsoftware.InQB.ObjsearchQueryTypes.qtCreditmemo)
                    {
                        Creditmemo CM = new nsoftware.InQB.Creditmemo();
                        CM.QBResponseAggregate = Global.qbObjSearch.Results[j].Aggregate;
                        myList.Add(new KeyValuePair<string, string>(CM.RefId, CM.RefNumber));
                    }
                    else if (queryType == nsoftware.InQB.ObjsearchQueryTypes.qtReceivepayment)
                    {
                        Receivepayment RP = new nsoftware.InQB.Receivepayment();
                        RP.QBResponseAggregate = Global.qbObjSearch.Results[j].Aggregate;
                        // only show ones from JalmeVo, designated by having a RefNumber
                        if (!string.IsNullOrEmpty(RP.RefNumber))
                        {                            
                            myList.Add(new KeyValuePair<string, string>(RP.RefId, RP.RefNumber));
                        }
                    }
                    else if (queryType == nsoftware.InQB.ObjsearchQueryTypes.qtJournalentry)
                    {
                        Journalentry JE = new nsoftware.InQB.Journalentry();
                        JE.QBResponseAggregate = Global.qbObjSearch.Results[j].Aggregate;
                        // only show ones from JalmeVo, designated by having a RefNumber
                        if (!string.IsNullOrEmpty(JE.RefNumber))
                        {                            
                            myList.Add(new KeyValuePair<string, string>(JE.RefId, JE.RefNumber));
                        }
                    }
                    else if (queryType == ObjsearchQueryTypes.qtDeposit)
                    {
                        // Deposits are kept only when they have a transaction date, and are shown
                        // as the date, a slash, and the total.
                        Deposit dep = new Deposit();
                        dep.QBResponseAggregate = Global.qbObjSearch.Results[j].Aggregate;
                        if (!string.IsNullOrEmpty(dep.TransactionDate))
                        {                            
                            myList.Add(new KeyValuePair<string, string>(dep.RefId, dep.TransactionDate + " / " + dep.TotalDeposit));
                        }
                    }
                    else
                    {                        
                        // The same Qblists object is overwritten for each result, so RefId and the
                        // display name must be read before the next iteration. BuildItemName is
                        // passed "INACTIVE" for marking inactive records in the display text.
                        qbList.QBResponseAggregate = Global.qbObjSearch.Results[j].Aggregate;                        
                        var myDisplay = Helper.BuildItemName(qbList, true, false, false, "INACTIVE");
                        myList.Add(new KeyValuePair<string, string>(qbList.RefId, myDisplay));
                    }                    
                }

                // Only myList is sorted, which keeps the four fixed rows at the top of the
                // drop-down.
                myList = myList.OrderBy(x => x.Value).ToList();
                foreach(var Item in myList)
                {
                    var RowItem = oTable.NewRow();
                    RowItem["ExternalID"] = Item.Key;
                    RowItem["Title"] = Item.Value;
                    oTable.Rows.Add(RowItem);
                }
                ddlExternalValue.ValueMember = "ExternalID";
                ddlExternalValue.DisplayMember = "Title";
                ddlExternalValue.DataSource = oTable;
            }
            catch (nsoftware.InQB.InQBException ex)
            {
                MessageBox.Show("Exception " + ex.Code + ": " + ex.Message, "Error!");
            }
        }

        /// <summary>
        /// Fetches the JalmeVo records for itemGetRoute and binds them to the grid. A non-OK
        /// status or unreadable content shows the response and closes the form.
        /// </summary>
        private void PopulateBigItems()
        {			
            IRestResponse response = lib.Helper.CallAPI(itemGetRoute, Method.POST, "", null, ParametersClass);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                try
                {
                    List<Helper.SyncItem> myItems = JsonConvert.DeserializeObject<List<Helper.SyncItem>>(response.Content);
                    // Empty titles are stored as null.
                    myItems.ForEach(x => x.MappingExternalTitle = !string.IsNullOrEmpty(x.MappingExternalTitle) ? x.MappingExternalTitle : null);
                    // The original value is captured before the existence check below. A row
                    // rewritten to "noexist" therefore counts as changed, but the save skips it;
                    // once the user picks a real value, that value is saved normally.
                    myItems.ForEach(x => x.OriginalMappingExternalValue = x.MappingExternalValue);
                    myItems.ForEach(x => x.ShowDetails = string.IsNullOrEmpty(x.MappingExternalValue) ? "Auto Set" : "Show Details");
                    myItems.ForEach(x => x.MappingStatus = string.IsNullOrEmpty(x.MappingExternalValue) ? "" : "Previously Matched/Saved");
                    // check each of these mapping values to see if they even exist in QB
                    foreach (var item in myItems)
                    {
                        if (!string.IsNullOrEmpty(item.MappingExternalValue))
                        {
                            try
                            {
                                // FirstOrDefault over KeyValuePair items returns a default pair
                                // whose Key is null when nothing matches, and the null test below
                                // relies on that.
                                var Test1 = myList.Where(x => x.Key == item.MappingExternalValue).FirstOrDefault();

                                // if this value can't be found in QB, then it was likely deleted.
                                // Change it to noexist, where will alert the user that there is a problem here
                                // and prompt them to select something new
                                if (Test1.Key == null)
                                {
                                    item.MappingExternalValue = "noexist";
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    // Rows bind directly to this list, so a grid row index is also the list index
                    // used by the click handlers.
                    dgvBigItems.DataSource = myItems;
                }
                catch (Exception Exc)
                {
                    MessageBox.Show(response.Content, response.StatusCode.ToString());
                    this.Close();
                }                
            }
            else
            {
                MessageBox.Show(response.Content, response.StatusCode.ToString());
                this.Close();
            }

            // Attached only after binding, so loading the data does not fire the handler.
            dgvBigItems.CellValueChanged += new DataGridViewCellEventHandler(dgvBigItems_CellValueChanged);

        }

        /// <summary>
        /// Copies the combo's displayed text into the hidden MappingExternalTitle column, so the
        /// save sends the title along with the chosen RefId. It also relabels the row button: "Show
        /// Details" once a value is set, "Auto Set" when the value is null or empty.
        /// </summary>
        void dgvBigItems_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            var currentrow = dgvBigItems.Rows[e.RowIndex];
            var cell = currentrow.Cells["ddlExternalValue"] as DataGridViewComboBoxCell;            
            currentrow.Cells["MappingExternalTitle"].Value = cell.FormattedValue;
            if (cell.Value != null && !string.IsNullOrEmpty(cell.Value.ToString()))
            {
                currentrow.Cells["btnDetails"].Value = "Show Details";
            }
            else
            {
                currentrow.Cells["btnDetails"].Value = "Auto Set";
            }
        }

        /// <summary>
        /// Sends only rows whose mapping changed since load, excluding "noexist", in one request,
        /// then closes the form once the server accepts them.
        /// </summary>
        private void btnSaveMappings_Click(object sender, EventArgs e)
        {
            // Reads the bound list, which already holds the grid's edits.
            var myItems = dgvBigItems.DataSource as List<Helper.SyncItem>;

            Galsanex.Platform.Web.Api.IndicateSyncResult.Parameters myParams = new Galsanex.Platform.Web.Api.IndicateSyncResult.Parameters();
            myParams.IndicateSyncResults = new List<IndicateSyncResultParameters>();
            // go through each Item and collect the changed mappings
            foreach (var item in myItems)
            {
                // we don't want to save noexist values, as this is a "fake" value used to denote it is supposed to have a value, but doesn't
                if (item.MappingExternalValue != "noexist")
                {
                    // only save to sync results any that have changed from last save. there no need to resave the same ones
                    if (item.MappingExternalValue != item.OriginalMappingExternalValue)
                    {
                        // sync result Model
                        IndicateSyncResultParameters mySyncResult = new IndicateSyncResultParameters();
                        mySyncResult.IntegrationCode = "QUICKBOOKS_DESKTOP";
                        mySyncResult.MappingExternalKey = "RefId";
                        // "-1" passes through, an empty value becomes null, and any other value,
                        // including "ignore", is sent as is. For example, a row loaded with null
                        // and then cleared by double-click holds "", which differs from null, so
                        // it is sent with a null value.
                        mySyncResult.MappingExternalValue = item.MappingExternalValue == "-1" ? "-1" : (!string.IsNullOrEmpty(item.MappingExternalValue) ? item.MappingExternalValue : null);
                        mySyncResult.MappingExternalTitle = item.MappingExternalTitle;
                        mySyncResult.MappingExternalType = 1; // Integration Mapping
                        mySyncResult.MappingParentID = item.MappingParentID;
                        mySyncResult.MappingParentSystemClassID = item.MappingParentSystemClassID;
                        // add to list
                        myParams.IndicateSyncResults.Add(mySyncResult);
                    }
                }
            }
            myParams.EventNote = "Save Mappings: " + itemType;
            // One request carries all changed rows, and it is sent even when no row changed.
            IRestResponse response = lib.Helper.CallAPI("results", Method.POST, null, null, myParams);
            // On a status outside 200–299 the form stays open, so the user's edits are not lost.
            if ((int)response.StatusCode < 200 || (int)response.StatusCode >= 300)
            {
                MessageBox.Show(response.Content, response.StatusCode.ToString());
                return;
            }
            this.Close();
        }

        /// <summary>
        /// Handles clicks on the row button. A row that already has a value shows its details; an
        /// empty row is auto-matched at the level chosen in the picker.
        /// </summary>
        private void dgvBigItems_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            System.Windows.Forms.DataGridView dgv = (System.Windows.Forms.DataGridView)sender;
            if (dgv.Columns[e.ColumnIndex] is DataGridViewButtonColumn && e.RowIndex >= 0)
            {
                var myItems = dgvBigItems.DataSource as List<Helper.SyncItem>;
                Helper.SyncItem myItem = myItems[e.RowIndex];
                if (!string.IsNullOrEmpty(myItem.MappingExternalValue))
                {//if there is already a mappingexternalvalue, get/show details
                    string mySubtitle = Helper.BuildDisplayDetails(myItem, itemGetRoute, queryType, ParametersClass, out string myParentTitle, out string myChildTitle, out string myStatus, out string myFamilyMembers);
                    Helper.DisplayDetails("Item Details: " + itemTypeFriendly, myParentTitle, myChildTitle, myStatus, myFamilyMembers);
                }
                else
                {                    
                    int myLevel = Helper.GetValueFromCombo(cmbMatchLevel);
                    DataGridViewRow currentrow = dgv.CurrentRow;
                    // The row is matched on its JalmeVo titles at the level chosen in the combo.
                    int x = Helper.AutoSetItem(myItem.MappingParentTitle, myItem.MappingParentTitleFull, currentrow, queryType, myLevel); //NOTE: THIS ONLY SETS THE VALUES FOR THIS ROW, DOESN'T SAVE IT
                }
            }
        }

        /// <summary>
        /// Auto-matches only rows whose drop-down value is null. Rows holding "" after a
        /// double-click, and rows with any chosen value, are left alone. The match level is read
        /// again for each row but is the same throughout.
        /// </summary>
        private void btnAutoSet_Click(object sender, EventArgs e)
        {            
            foreach (DataGridViewRow dr in dgvBigItems.Rows)
            {
                var test = dr.Cells["ddlExternalValue"].Value;
                if (test == null)
                {
                    var parentName = dr.Cells["txtParentTitle"].Value.ToString();
                    var fullName = dr.Cells["txtTitleFull"].Value.ToString();
                    int myLevel = Helper.GetValueFromCombo(cmbMatchLevel);
                    int x = Helper.AutoSetItem(parentName, fullName, dr, queryType, myLevel); //NOTE: THIS ONLY SETS THE VALUES FOR THIS ROW, DOESN'T SAVE IT
                }
            }
        }

        /// <summary>
        /// Double-clicking a drop-down cell clears it to "", the blank fixed choice, and resets its
        /// background to white. Through CellValueChanged this also relabels the row button "Auto
        /// Set".
        /// </summary>
        private void dgvBigItems_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            System.Windows.Forms.DataGridView dgv = (System.Windows.Forms.DataGridView)sender;
            //checks to see if the clicked control is a combobox or not
            if (dgv.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn && e.RowIndex >= 0)
            {
                dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "";
                dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.White;
                
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // InitializeBig reads searchTerm when it rebuilds ParametersClass, so the term must be
            // set first.
            searchTerm = txtSearch.Text;
            // The QuickBooks list is not reloaded; only the JalmeVo side is fetched again with
            // the new search term.
            InitializeBig();
            PopulateBigItems();
            txtSearch.Focus();
        }

        private void btnClearSearch_Click(object sender, EventArgs e)
        {
            // Resets the term to empty, then refetches the JalmeVo rows the same way a search
            // does.
            searchTerm = string.Empty;
            txtSearch.Text = searchTerm;
            InitializeBig();
            PopulateBigItems();
            txtSearch.Focus();
        }

        /// <summary>
        /// Enter runs the search. SuppressKeyPress keeps the key from reaching the text box.
        /// </summary>
        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btnSearch_Click(sender, e);
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }
    }
}
