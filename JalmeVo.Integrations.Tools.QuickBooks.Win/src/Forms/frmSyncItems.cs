/*
 * Lists JalmeVo records of one kind (customers, invoices, credit memos, payments, journal entries
 * or deposits) in a grid and pushes the ticked ones into QuickBooks Desktop through the nsoftware
 * InQB components. The constructor's item type lets InitializeBig pick the search query type, API
 * route and typed parameter object, and PopulateBigItems posts that object and binds the returned
 * SyncItem list to the grid. SyncItems walks that bound list, re-reads each ticked record by ID,
 * searches QuickBooks, adds or updates the QuickBooks object and posts its RefId back as a
 * mapping. Search and filter actions rebuild the parameters before reloading.
 */
using Newtonsoft.Json;
using nsoftware.InQB;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using JalmeVo.Integrations.Tools.QuickBooks.Win.Code;
using Galsanex.Platform.Application;
using Galsanex.Platform.Web.Api;

namespace JalmeVo.Integrations.Tools.QuickBooks.Win.Forms
{
    public partial class frmSyncItems : Form
    {
        /// <summary>
        /// Object type passed to the QuickBooks name search in SyncItems and to the details
        /// builder; it is set per item type in InitializeBig, and Deposits reuse the
        /// receive-payment query type.
        /// </summary>
        public ObjsearchQueryTypes queryType { get; set; }

        public QblistsListTypes listType { get; set; }
        /// <summary>
        /// Typed request body for the list route, replaced on every InitializeBig call from
        /// searchTerm, objectID, includeSynched and showOnlyChanged; PopulateBigItems, SyncItems
        /// and the details view all reuse whichever instance is current.
        /// </summary>
        public ApiParametersBase ParametersClass { get; set; }

        /// <summary>
        /// Key given to the constructor; only "Customers", "Invoices", "CreditMemos", "Payments",
        /// "JournalEntries" and "Deposits" match a case in InitializeBig, and the same text goes
        /// into the mapping event note.
        /// </summary>
        public string itemType { get; set; }

        public string itemTypeFriendly { get; set; }

        public string itemTypesFriendly { get; set; }

        /// <summary>
        /// Lower-case API route for the list and single-record calls; SyncItems and
        /// PopulateBigItems switch on this value rather than on itemType.
        /// </summary>
        public string itemGetRoute { get; set; }

        /// <summary>
        /// Free-text filter copied from txtSearch only when a search is run, so typing alone
        /// changes nothing until InitializeBig rebuilds the parameters.
        /// </summary>
        public string searchTerm { get; set; }

        public string endDate { get; set; }

        /// <summary>
        /// Lower date bound copied into the invoice, credit memo, payment, journal entry and
        /// deposit parameters; customers get no date filter.
        /// </summary>
        public string startDate { get; set; } = "2020-01-01";

        /// <summary>
        /// Mirrors chkIncludeSynched and is handed to Helper.SetParams, so synched rows are
        /// requested only after the box changes and the parameters are rebuilt.
        /// </summary>
        public bool includeSynched { get; set; }

        public bool showOnlyChanged { get; set; }

        public Guid? objectID { get; set; }

        /// <summary>
        /// Builds the form for one item type and loads its list at once, so the API call in
        /// PopulateBigItems runs before the form is shown.
        /// </summary>
        public frmSyncItems(string ItemType)
        {
            InitializeComponent();
            itemType = ItemType;

            // Debug visibility is applied before InitializeBig, which can then hide AccountTitle
            // again for customers and deposits.
            HideColumns();
            InitializeBig();

            Global.qbXmlVersion.Load();

            // Must follow InitializeBig, which fills itemTypesFriendly; an item type with no case
            // leaves it null and the title reads with a gap.
            Text = $"Sync {itemTypesFriendly} from QuickBooks to JalmeVo";
            AcceptButton = btnSearch;
            txtSearch.Focus();
        }

        private void SyncItems_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Replaces ParametersClass with a new T built by Helper.SetParams from the current filter
        /// fields; callers then set type-specific extras such as StartDate on the result, which is
        /// why they cast it back to T.
        /// </summary>
        private void SetParams<T>() where T: ApiGetParameters, new()
        {
            ParametersClass = Helper.SetParams<T>(searchTerm, objectID, includeSynched, showOnlyChanged);
        }

        /// <summary>
        /// Maps itemType onto the query type, labels, route and parameter object, then reloads the
        /// grid; search, clear and include-synched changes call it again so the new filter values
        /// reach a fresh parameter object.
        /// </summary>
        private void InitializeBig()
        {
            switch (itemType)
            {
                // Only customers make the 'Update QB Name' box visible, and AccountTitle is hidden
                // for them.
                case "Customers":
                    chkUpdateQbCustomerName.Visible = true;
                    AccountTitle.Visible = false;
                    queryType = ObjsearchQueryTypes.qtCustomer;
                    itemTypeFriendly = "Customer (Family)";
                    itemTypesFriendly = "Customers (Families)";
                    itemGetRoute = "customers";
                    SetParams<Galsanex.Platform.Web.Api.GetCustomers.Parameters>();
                    break;

                case "Invoices":
                    queryType = ObjsearchQueryTypes.qtInvoice;
                    itemTypeFriendly = "Invoice";
                    itemTypesFriendly = "Invoices";
                    itemGetRoute = "invoices";
                    // The casts must come after SetParams, which has just replaced ParametersClass
                    // with a GetInvoices parameter object; credit memos below get the same start
                    // date and "Client All" type code.
                    SetParams<Galsanex.Platform.Web.Api.GetInvoices.Parameters>();
                    (this.ParametersClass as Galsanex.Platform.Web.Api.GetInvoices.Parameters).StartDate = this.startDate;
                    (this.ParametersClass as Galsanex.Platform.Web.Api.GetInvoices.Parameters).InvoiceTypeCode = "Client All";
                    break;

                case "CreditMemos":
                    queryType = ObjsearchQueryTypes.qtCreditmemo;
                    itemTypeFriendly = "Credit Memo";
                    itemTypesFriendly = "Credit Memos";
                    itemGetRoute = "creditmemos";
                    SetParams<Galsanex.Platform.Web.Api.GetCreditMemos.Parameters>();
                    (this.ParametersClass as Galsanex.Platform.Web.Api.GetCreditMemos.Parameters).StartDate = this.startDate;
                    (this.ParametersClass as Galsanex.Platform.Web.Api.GetCreditMemos.Parameters).InvoiceTypeCode = "Client All";
                    break;

                case "Payments":
                    queryType = ObjsearchQueryTypes.qtReceivepayment;
                    itemTypeFriendly = "Payment";
                    itemTypesFriendly = "Payments";
                    itemGetRoute = "payments";
                    SetParams<Galsanex.Platform.Web.Api.GetPayments.Parameters>();
                    (this.ParametersClass as Galsanex.Platform.Web.Api.GetPayments.Parameters).StartDate = this.startDate;
                    break;

                case "JournalEntries":
                    queryType = ObjsearchQueryTypes.qtJournalentry;
                    itemTypeFriendly = "Journal Entry";
                    itemTypesFriendly = "Journal Entries";
                    itemGetRoute = "journalentries";
                    SetParams<Galsanex.Platform.Web.Api.GetJournalEntries.Parameters>();
                    (this.ParametersClass as Galsanex.Platform.Web.Api.GetJournalEntries.Parameters).StartDate = this.startDate;
                    break;

                // Deposits hide AccountTitle and use the receive-payment query type; their row
                // titles are rebuilt from deposit fields in PopulateBigItems.
                case "Deposits":
                    AccountTitle.Visible = false;
                    queryType = ObjsearchQueryTypes.qtReceivepayment;
                    itemTypeFriendly = "Deposit";
                    itemTypesFriendly = "Deposits";
                    itemGetRoute = "deposits";
                    SetParams<Galsanex.Platform.Web.Api.GetDeposits.Parameters>();
                    (this.ParametersClass as Galsanex.Platform.Web.Api.GetDeposits.Parameters).StartDate = this.startDate;
                    break;
            }

            // With no matching case the route and parameters keep their previous values, which are
            // null on first use, and the list request still goes out.
            PopulateBigItems();
            txtSearch.Focus();
        }

        /// <summary>
        /// Shows the AllowSelected, MappingExternalValue and MappingParentTitleFull columns only
        /// when the sync settings' ShowDebug flag is on.
        /// </summary>
        private void HideColumns()
        {
            bool dbg = Global.bsSyncSettings.ShowDebug;

            AllowSelected.Visible = dbg;
            MappingExternalValue.Visible = dbg;
            MappingParentTitleFull.Visible = dbg;
        }

        /// <summary>
        /// Posts ParametersClass to itemGetRoute and binds the returned rows, deriving the status
        /// text and the AllowSelected flag that the check-box handler and Select All rely on; a 500
        /// or any other non-200 status shows a message and closes the form.
        /// </summary>
        private void PopulateBigItems()
        {
            var response = Helper.CallAPI(itemGetRoute, Method.POST, "", null, ParametersClass, "", "");
            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                var itms = JsonConvert.DeserializeObject<List<Helper.SyncItem>>(response.Content);

                // A null or empty result fails this ?. comparison, shows the no-items message, and
                // is still bound below, so the grid empties.
                if (itms?.Count > 0)
                {
                    // Keeps the external value as loaded, apart from the MappingExternalValue cell
                    // that SyncItems overwrites with a new RefId.
                    itms.ForEach(x => x.OriginalMappingExternalValue = x.MappingExternalValue);
                    itms.ForEach(x => x.ShowDetails = "Show Details");
                    // Customers are always selectable: an empty external value means the sync will
                    // add a QuickBooks customer, a filled one means it will update the linked one.
                    if (itemGetRoute == "customers")
                    {
                        itms.ForEach(x => x.MappingStatus = string.IsNullOrEmpty(x.MappingExternalValue) ? "New Customer/Family. Sync Will Add" : "Synched! New Sync Will Update");
                        itms.ForEach(x => x.AllowSelected = true);
                    }
                    else
                    {
                        // Payment and journal entry rows show the family title in the
                        // Family/Customer column.
                        if (itemGetRoute == "payments" || itemGetRoute == "journalentries")
                        {
                            itms.ForEach(x => x.AccountTitle = x.FamilyAccountTitle);
                        }
                        if (itemGetRoute == "deposits")
                        {
                            // The same JSON is read again as deposit batches to get reference,
                            // date and payment method; rows are paired by position, and a title is
                            // rewritten only when both sides at that index carry the same
                            // MappingParentID. Example: reference B12 and method Check give 'B12:
                            // yyyy-MM-dd (Check)' with the deposit date filled in.
                            var deposits = JsonConvert.DeserializeObject<List<ExternalPaymentBatch.ApiResult>>(response.Content);

                            for (int i = 0; i < itms.Count; i++)
                            {
                                if (itms[i].MappingParentID == deposits[i].MappingParentID)
                                {
                                    itms[i].MappingParentTitle = $"{deposits[i].DepositReference}: {deposits[i].DepositDate.ToString("yyyy-MM-dd")} ({deposits[i].DepositPaymentMethod})";
                                }
                            }
                        }

                        // Other types are selectable only while unlinked: any external value gives
                        // 'Synched!' and AllowSelected false.
                        itms.ForEach(x => x.MappingStatus = (string.IsNullOrEmpty(x.MappingExternalValue) ? $"New {itemTypeFriendly}. Sync Will Add" : $"Synched!"));
                        itms.ForEach(x => x.AllowSelected = (string.IsNullOrEmpty(x.MappingExternalValue)));
                    }
                }
                else
                {
                    MessageBox.Show("There were no items to show.");
                }
                dgvBigItems.DataSource = itms;
            }
            else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
            {
                // A 500 body is treated as an HTML page and only its title text is shown. Example:
                // '<html><title>Boom</title>' gives startPos 13 and length 4, so 'Boom'; with no
                // <title> tag IndexOf returns -1, startPos is 6, the test fails and the whole body
                // is shown, as it also is when the tag sits at index 0.
                string lastTag = "<title>";
                int startPos = response.Content.IndexOf(lastTag) + lastTag.Length;
                int endPos = response.Content.IndexOf("</title>") - startPos;
                string text = response.Content;
                var finalText = startPos > lastTag.Length && endPos > 0 ? text.Substring(startPos, endPos) : text;
                MessageBox.Show(finalText, response.StatusDescription);
                // Closing here also happens when the load runs from the constructor, so the form
                // closes before it is ever shown.
                Close();
            }
            else
            {
                MessageBox.Show(response.Content, response.StatusCode.ToString());
                Close();
            }
        }

        private void btnSyncItemsToQuickBooks_Click(object sender, EventArgs e)
        {
            SyncItems();
        }

        /// <summary>
        /// Processes ticked rows of the bound list in order, one QuickBooks call at a time, and
        /// writes each outcome back to the matching grid row.
        /// </summary>
        private void SyncItems()
        {
            // rowNo is kept equal to the list index and used to address dgvBigItems.Rows, so every
            // path through the loop body, including each continue, advances it exactly once.
            int rowNo = 0;
            var itms = dgvBigItems.DataSource as List<Helper.SyncItem>;

            // Only title and mappingStatus are reset for each selected row; responseId,
            // responseText, mappingKey, parentID and systemClassID keep the previous row's values
            // until a branch overwrites them.
            string responseId = "";
            string responseText = "";
            string mappingStatus = "";
            string mappingKey = "";
            Guid parentID = Guid.Empty;
            int systemClassID = 0;
            int selected = 0;
            // val gathers a trace of the whole run and is shown only when an InQBException escapes
            // the loop; cval below is created per selected row and its WasSuccessful decides
            // whether that row's mapping is posted.
            Helper.Validation val = new Helper.Validation();
            val.AddInfo("About to begin");
            try
            {
                foreach (Helper.SyncItem row in itms)
                {
                    val.AddInfo($"Beginning row {rowNo} ({itemType})\r\n");
                    val.AddInfo("MappingParentTitle: " + row.MappingParentTitle + "\r\n)");
                    val.AddInfo($"MappingParentID: {row.MappingParentID}\r\n)");
                    val.AddInfo($"RowSelected: {row.RowSelected}\r\n)");

                    if (row.RowSelected == true)
                    {
                        selected += 1;
                        var title = "";
                        mappingStatus = "";

                        Helper.Validation cval = new Helper.Validation();
                        cval.AddInfo($"Beginning SELECTED row {rowNo} ({itemType})\r\n");
                        cval.AddInfo("MappingParentTitle: " + row.MappingParentTitle + "\r\n)");
                        cval.AddInfo($"MappingParentID: {row.MappingParentID}\r\n)");

                        // Each ticked record is fetched again by MappingParentID, and the mapping
                        // checks below read that fetched object rather than the grid row; the
                        // switch also picks the field used as the QuickBooks search name.
                        var bsItem = new object();

                        switch (itemGetRoute)
                        {
                            case "customers":
                                bsItem = Helper.GetBsObjectByID<Family.ApiResult>(row.MappingParentID, itemGetRoute, ParametersClass);
                                title = (bsItem as Family.ApiResult).AccountTitle;
                                break;

                            case "invoices":
                            case "creditmemos":
                                bsItem = Helper.GetBsObjectByID<Galsanex.Platform.Application.Invoice.ApiResult>(row.MappingParentID, itemGetRoute, ParametersClass);
                                title = (bsItem as Galsanex.Platform.Application.Invoice.ApiResult).InvoiceNumber;
                                break;

                            case "payments":
                            case "journalentries":
                                bsItem = Helper.GetBsObjectByID<Payment.ApiResult>(row.MappingParentID, itemGetRoute, ParametersClass);
                                title = (bsItem as Payment.ApiResult).PaymentReference;
                                break;

                            case "deposits":
                                bsItem = Helper.GetBsObjectByID<ExternalPaymentBatch.ApiResult>(row.MappingParentID, itemGetRoute, ParametersClass);
                                title = (bsItem as ExternalPaymentBatch.ApiResult).BatchIdentification;
                                break;
                        }

                        try
                        {
                            if (bsItem != null)
                            {
                                string bsTitle = (bsItem as IApiResultBase).MappingParentTitle;
                                // When the record's own dependencies are not all mapped, the row
                                // gets 'Missing Mappings', the server's MappingSyncMessage is
                                // shown and logged, and nothing is sent to QuickBooks.
                                if (!(bsItem as Galsanex.Platform.Application.IApiResultBase).MappingAllSynced)
                                {
                                    string msg = $"Unable to sync {itemTypeFriendly}: '{bsTitle}' because: " + (bsItem as Galsanex.Platform.Application.IApiResultBase).MappingSyncMessage;
                                    mappingStatus = "Missing Mappings";
                                    cval.Add(msg);
                                    cval.Log(false);
                                    MessageBox.Show(msg);
                                }
                                else
                                {
                                    Objsearch s_response_payments = new Objsearch();
                                    // Searches QuickBooks by the title chosen above. A null result
                                    // or one with hits enters the branch below; an empty hit list
                                    // goes to the else branch and marks the row 'Search error'.
                                    s_response_payments = Helper.DoQbSearchByName(new Objsearch(), queryType, Global.qbSyncSettings, title, true, "05/01/2019", 90);
                                    if (s_response_payments is null || s_response_payments.Results.Count != 0)
                                    {
                                        // For anything but customers, a record that already
                                        // carries an external value is skipped with a message and
                                        // its grid row is left unchanged.
                                        string ExtValue = (bsItem as IApiResultBase).MappingExternalValue;
                                        if (!string.IsNullOrEmpty(ExtValue) && itemGetRoute != "customers")
                                        {
                                            string msg = "Uh oh! The " + itemTypeFriendly + " number: '" + bsTitle + "' from JalmeVo is already linked to a " + itemTypeFriendly + " in QuickBooks. Unable to sync this record.";
                                            MessageBox.Show(msg, "Hit a snag! " + itemTypeFriendly + " supposed to be in QB but not found");
                                            rowNo++;
                                            continue;
                                        }

                                        // A QuickBooks object found by that name blocks the add
                                        // for non-customers: the row is unticked, locked and
                                        // pointed at the mapping tab.
                                        if (s_response_payments != null && s_response_payments.Results.Count > 0 && itemGetRoute != "customers")
                                        {
                                            string msg = "Uh oh! The " + itemTypeFriendly + " '" + bsTitle + "' exists in both JalmeVo & QuickBooks.\r\n\r\nEither link them under 'Map Existing Data' or update the " + itemTypeFriendly + " number in QuickBooks to a unique value and try again.";
                                            cval.Add(msg);
                                            MessageBox.Show(msg);
                                            Helper.Log(msg);

                                            dgvBigItems.Rows[rowNo].Cells["RowSelected"].Value = false;
                                            dgvBigItems.Rows[rowNo].Cells["AllowSelected"].Value = false;
                                            dgvBigItems.Rows[rowNo].Cells["MappingStatus"].Value = "Cannot sync. Use 'Map Existing Data' tab.";
                                            rowNo++;
                                            continue;
                                        }

                                        try
                                        {
                                            switch (itemGetRoute)
                                            {
                                                case "customers":

                                                    // A customer with an external value is loaded by
                                                    // that RefId; if InQB throws, foundIt stays false
                                                    // and the customer is added as new instead of
                                                    // updated.
                                                    nsoftware.InQB.Customer customer = new nsoftware.InQB.Customer();
                                                    bool foundIt = false;
                                                    if (!string.IsNullOrEmpty(ExtValue))
                                                    {
                                                        try
                                                        {
                                                            customer.Get(ExtValue);
                                                            foundIt = true;
                                                        }
                                                        catch (nsoftware.InQB.InQBException)
                                                        {
                                                        }
                                                    }

                                                    // Copies JalmeVo fields onto the QuickBooks
                                                    // customer, and the name only when the confirmed
                                                    // 'Update QB Name' box is ticked.
                                                    customer = Helper.UpdateQbCustomerFromBs(customer, bsItem as Family.ApiResult, chkUpdateQbCustomerName.Checked);

                                                    if (foundIt)
                                                    {
                                                        customer.Update();
                                                        // 'Updated!' survives the default applied below and
                                                        // later keeps AllowSelected on, so this customer
                                                        // stays selectable for another sync.
                                                        mappingStatus = "Updated!";
                                                    }
                                                    else
                                                    {
                                                        customer.Add();
                                                    }

                                                    responseId = customer.RefId;
                                                    responseText = customer.CustomerName;
                                                    break;

                                                case "invoices":
                                                    // Every other type is built from the fetched record
                                                    // and added as a new QuickBooks object.
                                                    nsoftware.InQB.Invoice newInv = new nsoftware.InQB.Invoice();
                                                    newInv = Helper.CreateQbInvoiceFromBs(newInv, bsItem as Galsanex.Platform.Application.Invoice.ApiResult);

                                                    newInv.Add();

                                                    responseId = newInv.RefId;
                                                    responseText = $"{newInv.CustomerName}: {newInv.RefNumber}";
                                                    break;

                                                case "creditmemos":
                                                    Creditmemo newCrMemo = new Creditmemo();
                                                    newCrMemo = Helper.CreateQbCreditMemoFromBs(newCrMemo, bsItem as Galsanex.Platform.Application.Invoice.ApiResult);

                                                    newCrMemo.Add();

                                                    responseId = newCrMemo.RefId;
                                                    responseText = $"{newCrMemo.CustomerName}: {newCrMemo.RefNumber}";
                                                    break;

                                                case "payments":
                                                    Receivepayment newPayment = new Receivepayment();
                                                    newPayment = Helper.CreateQbPaymentFromBs(newPayment, bsItem as Payment.ApiResult);

                                                    newPayment.Add();

                                                    responseId = newPayment.RefId;
                                                    responseText = $"{newPayment.CustomerName}: {newPayment.RefNumber}";
                                                    break;

                                                case "journalentries":
                                                    Journalentry newJournal = new Journalentry();
                                                    newJournal = Helper.CreateQbJournalEntryFromBs(newJournal, bsItem as Payment.ApiResult);

                                                    newJournal.Add();

                                                    responseId = newJournal.RefId;
                                                    responseText = $"{newJournal.RefNumber}";
                                                    break;

                                                case "deposits":
                                                    nsoftware.InQB.Deposit newDeposit = new nsoftware.InQB.Deposit();
                                                    newDeposit = Helper.CreateDepositFromBs(newDeposit, bsItem as ExternalPaymentBatch.ApiResult);

                                                    newDeposit.Add();

                                                    responseId = newDeposit.RefId;
                                                    responseText = $"{newDeposit.Memo}";
                                                    break;
                                            }

                                            // The RefId of the added or updated object becomes the
                                            // mapping value posted below under the key "RefId".
                                            mappingKey = responseId;

                                            if (string.IsNullOrEmpty(mappingStatus)) mappingStatus = $"Synched!";
                                            parentID = (bsItem as IApiResultBase).MappingParentID;
                                            systemClassID = (bsItem as IApiResultBase).MappingParentSystemClassID;
                                        }
                                        catch (nsoftware.InQB.InQBInvoiceException ex)
                                        {
                                            // Only InQBInvoiceException is caught here; its
                                            // message is recorded in cval before WasSuccessful is
                                            // checked.
                                            MessageBox.Show(ex.Message);
                                            cval.Add(ex.Message);
                                        }
                                    }
                                    else
                                    {
                                        // Reached when the search returned an empty list; the row
                                        // is marked 'Search error' with a blank mapping key.
                                        string msg = "Problem with search object: " + title;
                                        MessageBox.Show(msg);
                                        Helper.Log(msg);
                                        cval.Add(msg);
                                        mappingKey = "";
                                        mappingStatus = "Search error";
                                        parentID = (bsItem as IApiResultBase).MappingParentID;
                                        systemClassID = (bsItem as IApiResultBase).MappingParentSystemClassID;
                                    }
                                }
                            }
                        }
                        catch (nsoftware.InQB.InQBInvoiceException ex)
                        {
                            // An invoice error raised outside the inner try skips the row and
                            // leaves its grid cells unchanged.
                            var msg = ex.Message;
                            MessageBox.Show(msg);
                            Helper.Log(msg);
                            cval.Add(msg);
                            rowNo++;
                            continue;
                        }
                        // Posts one IndicateSyncResult record to the 'results' route with
                        // IntegrationCode QUICKBOOKS_DESKTOP and the row's RefId and title; the
                        // response is not inspected, and the grid row then shows the new status,
                        // title and RefId.
                        if (cval.WasSuccessful)
                        {
                            try
                            {
                                var plh = new Galsanex.Platform.Application.IndicateSyncResultParameters
                                {
                                    IntegrationCode = "QUICKBOOKS_DESKTOP",
                                    MappingExternalKey = "RefId",
                                    MappingExternalValue = mappingKey,
                                    MappingExternalTitle = responseText,
                                    MappingParentID = parentID,
                                    MappingParentSystemClassID = systemClassID,
                                    MappingExternalType = 1
                                };
                                var pl = new Galsanex.Platform.Web.Api.IndicateSyncResult.Parameters();

                                pl.IndicateSyncResults.Add(plh);
                                pl.EventNote = "Save Mappings: " + itemType;

                                var response = Helper.CallAPI("results", Method.POST, null, null, pl, "", "");

                                dgvBigItems.Rows[rowNo].Cells["MappingStatus"].Value = mappingStatus;
                                dgvBigItems.Rows[rowNo].Cells["MappingExternalTitle"].Value = responseText;
                                dgvBigItems.Rows[rowNo].Cells["MappingExternalValue"].Value = responseId;
                                dgvBigItems.Rows[rowNo].Cells["RowSelected"].Value = false;
                                // Only an updated customer stays selectable; every other
                                // successful row is locked.
                                if (mappingStatus != "Updated!") dgvBigItems.Rows[rowNo].Cells["AllowSelected"].Value = false;
                            }
                            catch (Exception)
                            {
                                throw;
                            }
                        }
                        else
                        {
                            // A row whose checks failed is unticked and locked with its status,
                            // which is an empty string when no branch set one.
                            dgvBigItems.Rows[rowNo].Cells["RowSelected"].Value = false;
                            dgvBigItems.Rows[rowNo].Cells["AllowSelected"].Value = false;
                            dgvBigItems.Rows[rowNo].Cells["MappingStatus"].Value = mappingStatus;
                        }
                    }
                    rowNo++;
                }
            }
            catch (nsoftware.InQB.InQBException ex)
            {
                // Because this catch sits outside the foreach, the first InQBException ends the
                // run and later rows are not processed; the trace in val is shown with the error.
                var msg = val.Results() + "\r\n\r\n" + ex.Message;
                MessageBox.Show(msg);
                Helper.Log(msg);
            }

            // selected counts ticked rows reached before the loop ended.
            if (selected == 0) MessageBox.Show($"Please select at least one row to sync, or use the 'Select All' button.", "No rows selected. Cannot sync.");
        }

        /// <summary>
        /// Opens the details for a button click and undoes a tick on any row whose AllowSelected is
        /// false.
        /// </summary>
        private void dgvBigItems_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Commits the pending check-box edit first so the cell Value read below already
            // reflects this click.
            dgvBigItems.CommitEdit(DataGridViewDataErrorContexts.Commit);
            DataGridView d = (DataGridView)sender;

            if (d.Columns[e.ColumnIndex] is DataGridViewButtonColumn && e.RowIndex >= 0)
            {
                // The row index is used directly on the bound list, relying on the same
                // list-to-row pairing as SyncItems.
                var items = dgvBigItems.DataSource as List<Helper.SyncItem>;
                var item = items[e.RowIndex];
                var title = Helper.BuildDisplayDetails(item, itemGetRoute, queryType, ParametersClass, out string row1, out string row2, out string row3, out string row4);

                Helper.DisplayDetails("Item Details", row1, row2, row3, row4);
            }
            else if (d.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn && e.RowIndex >= 0)
            {
                try
                {
                    // Either check-box column can land here; values are compared as text, so a
                    // bound bool reads "True" or "False", and a null cell value throws and is only
                    // logged.
                    DataGridViewCheckBoxCell cbcRowSelected = d.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewCheckBoxCell;
                    DataGridViewCheckBoxCell cbcAllow = d.Rows[e.RowIndex].Cells["AllowSelected"] as DataGridViewCheckBoxCell;
                    if (cbcRowSelected.Value.ToString() == "True" && cbcAllow.Value.ToString() == "False")
                    {
                        var msg = string.Format("{0} has already been synched with QuickBooks or is not ready to be sycned. Please select a different row.", d.Rows[e.RowIndex].Cells["MappingParentTitle"].Value);
                        MessageBox.Show(msg, "Cannot select this row.");
                        // Writing the text "False" undoes the tick, then focus moves to the sync
                        // button.
                        dgvBigItems.Rows[e.RowIndex].Cells["RowSelected"].Value = "False";
                        dgvBigItems.Rows[e.RowIndex].Cells["RowSelected"].Selected = false;
                        btnSyncItemsToQuickBooks.Focus();
                    }
                }
                catch (Exception ex)
                {
                    Helper.Log(ex.Message);
                }
            }
        }

        /// <summary>
        /// For combo-box columns only, a double click blanks the cell and resets its background to
        /// white.
        /// </summary>
        private void dgvBigItems_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView d = (DataGridView)sender;
            if (d.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn && e.RowIndex >= 0)
            {
                d.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "";
                d.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.White;
            }
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            // Select All passes the AllowSelected column name to Helper.SetSelect; Select None
            // below omits it.
            Helper.SetSelect(dgvBigItems, "RowSelected", true, "AllowSelected");
        }

        private void btnSelectNone_Click(object sender, EventArgs e)
        {
            Helper.SetSelect(dgvBigItems, "RowSelected", false);
        }

        /// <summary>
        /// Goes through InitializeBig rather than PopulateBigItems so the new includeSynched value
        /// is copied into a fresh parameter object before reloading.
        /// </summary>
        private void chkIncludeSynched_CheckedChanged(object sender, EventArgs e)
        {
            includeSynched = chkIncludeSynched.Checked;
            InitializeBig();
        }

        private void btnRefreshList_Click(object sender, EventArgs e)
        {
            // Reloads with the current ParametersClass, so unsubmitted search text is not applied.
            PopulateBigItems();
        }

        /// <summary>
        /// Asks for confirmation when ticked; any answer but Yes unticks it, which raises this
        /// handler again with Checked false, so no second prompt appears.
        /// </summary>
        private void chkUpdateQbCustomerName_CheckedChanged(object sender, EventArgs e)
        {
            if (chkUpdateQbCustomerName.Checked == true)
            {
                DialogResult dialogResult = MessageBox.Show("BE CAREFUL: This will update the field 'Customer Name' in QuickBooks to match what is in JalmeVo. Are you sure you want to continue?", "Are you sure?", MessageBoxButtons.YesNo);
                if (dialogResult != DialogResult.Yes)
                {
                    chkUpdateQbCustomerName.Checked = false;
                }
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // searchTerm is set only here and in the clear handler, then InitializeBig rebuilds
            // the parameters and reloads.
            searchTerm = txtSearch.Text;
            InitializeBig();
        }

        private void btnClearSearch_Click(object sender, EventArgs e)
        {
            // Empties both the stored term and the box before reloading, so the rebuilt parameter
            // object carries an empty search.
            searchTerm = string.Empty;
            txtSearch.Text = searchTerm;
            InitializeBig();
        }

        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the search box runs the same search as the button.
            if (e.KeyCode == Keys.Return)
            {
                btnSearch_Click(sender, e);
            }
        }
    }
}
