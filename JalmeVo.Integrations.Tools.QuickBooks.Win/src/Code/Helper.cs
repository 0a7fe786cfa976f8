/*
 * Static helpers for a Windows Forms tool that copies records from a remote web API into
 * QuickBooks through the nsoftware InQB components. CallAPI and GetBsObjectByID fetch remote
 * records, and the DoQbSearch methods find QuickBooks records. The Create and Update methods copy
 * remote fields onto InQB objects, which callers then save. Display helpers turn either side into
 * HTML list items for the details dialog, and AutoSetItem matches a grid row to a QuickBooks
 * record by name. The shared Global settings and account mappings supply hosts, credentials and
 * account ids. Most failures are reported through message boxes and a daily log file, and the
 * method returns null or an empty string instead of throwing.
 */
using System;
using System.Windows.Forms;
using Galsanex.Platform.Application;
using nsoftware.InQB;
using System.Collections.Generic;
using Galsanex.Platform.Web.Api;
using RestSharp;
using Newtonsoft.Json;
using System.Diagnostics;
using System.Linq;
using Address = nsoftware.InQB.Address;
using JalmeVo.Integrations.Tools.QuickBooks.Win.Forms;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Windows.Forms.VisualStyles;
using System.Reflection;
using System.Net;
using System.IO;

namespace JalmeVo.Integrations.Tools.QuickBooks.Win.Code
{
    /// <summary>
    /// Holds the display models, the Validation collector and all helper methods. Every member is
    /// static except SaveSettings, so nothing else needs an instance.
    /// </summary>
    public class Helper
    {
        #region For Display

        /// <summary>
        /// One row of a mapping grid: a remote record keyed by MappingParentID, paired with the
        /// QuickBooks reference in MappingExternalValue. BuildDisplayDetails uses that reference as
        /// the id for the InQB Get calls and for the ref-id search.
        /// </summary>
        public class SyncItem
        {
            public Guid MappingParentID { get; set; }
            public bool RowSelected { get; set; }
            public string MappingParentTitle { get; set; }
            public string MappingExternalValue { get; set; }
            public string MappingExternalTitle { get; set; }
            public string MappingStatus { get; set; }
            public string ShowDetails { get; set; }
            public string FamilyAccountTitle { get; set; }
            public string AccountTitle { get; set; }
            public bool AllowSelected { get; set; }
            public string MappingParentTitleFull { get; set; }
            public int MappingParentSystemClassID { get; set; }
            public string OriginalMappingExternalValue { get; set; }
            public string MappingExternalKey { get; set; }
        }
        /// <summary>
        /// A row as the API returns it, with sync state added. Implementing IApiResultBase lets it
        /// serve as the T of GetBsObjectByID.
        /// </summary>
        public class SyncItemFull : SyncItem, IApiResultBase
        {
            public string IntegrationCode { get; set; }
            public string MappingSyncStatus { get; set; }
            public bool HasAtLeastOneSyncLog { get; set; }
            public int? MappingExternalType { get; set; }
            public string MappingExternalTimestamp { get; set; }
            public int? MappingExternalTimestampType { get; set; }
            public bool MappingDisableSync { get; set; }
            public string MappingLogNote { get; set; }
            public bool MappingAllSynced { get; set; }
            public string MappingSyncMessage { get; set; }
        }
        /// <summary>
        /// Row model for a grid that lists QuickBooks records, keyed by QbExternalValue, with a
        /// selection flag and a sync status text.
        /// </summary>
        public class QbSyncItem
        {
            public string QbExternalValue { get; set; }
            public bool RowSelected { get; set; }
            public bool AllowSync { get; set; }
            public string QbExternalTitle { get; set; }
            public string QbExternalTitleFull { get; set; }
            public string QbExternalDescription { get; set; }
            public string BsInvoiceLineItemType { get; set; }
            public string SyncStatus { get; set; }
        }
        /// <summary>
        /// Identifying fields of a QuickBooks list record. EditSequence is the change token
        /// QuickBooks returns with each list record and checks when that record is modified.
        /// </summary>
        public class QbItem
        {
            public string ListID { get; set; }
            public DateTime TimeCreated { get; set; }
            public DateTime TimeModified { get; set; }
            public string EditSequence { get; set; }
            public string Name { get; set; }
            public string FullName { get; set; }
            public string RefId { get; set; }
        }

        #endregion

        /// <summary>
        /// Builds a get-parameters object of the requested type, always tagged with the QuickBooks
        /// Desktop integration code. Any ApiGetParameters subclass with a parameterless constructor
        /// can be filled this way.
        /// </summary>
        public static T SetParams<T>(string searchTerm, Guid? objectID, bool includeSynched, bool showOnlyChanged) where T : ApiGetParameters, new()
        {
            var p = new T
            {
                IntegrationCode = "QUICKBOOKS_DESKTOP",
                Search = searchTerm,
                ObjectID = objectID,
                IncludeSynched = includeSynched,
            };

            return p;
        }

        /// <summary>
        /// Offers the updater when a newer published version exists. The check is skipped while a
        /// debugger is attached or when the sync settings are unlocked. A failed or non-200 request
        /// ends it without any message.
        /// </summary>
        public static void CheckLatestVersion()
        {
            if (!Debugger.IsAttached)
            {
                if (!Global.bsSyncSettings.Unlocked)
                {
                    var latest = CheckForUpdate();
                    if (latest.StatusCode == HttpStatusCode.OK)
                    {
                        var appVersion = GetAppVersion();
                        var cloudVersion = latest.Content;
                        // Both strings are compared as parsed version numbers when they parse,
                        // and as text otherwise. A positive result means the published version
                        // is newer than the local file version, and only then is the updater launched.
                        if (System.Version.TryParse(cloudVersion, out var cloudParsed) && System.Version.TryParse(appVersion, out var appParsed) ? cloudParsed.CompareTo(appParsed) > 0 : cloudVersion.CompareTo(appVersion) > 0)
                        {
                            MessageBox.Show($"Better version available! {latest.Content}.\r\n\r\nPlease allow updater to run.\r\nYou will need to restart this tool once it is complete.");
                            // The updater is started through the shell from its fixed install
                            // path, and the process exits at once. The tool is therefore not
                            // running during the update and has to be started again, as the
                            // message tells the user.
                            Process JobProcess = new Process();
                            JobProcess.StartInfo.FileName = @"C:\Program Files (x86)\JalmeVo\QuickBooks Sync Tool\QbSyncToolUpdate.exe";
                            JobProcess.StartInfo.UseShellExecute = true;
                            JobProcess.Start();
                            Environment.Exit(0);
                            System.Windows.Forms.Application.Exit();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Inserts a space at each word boundary found by three zero-width rules. They match before
        /// the last capital of a capital run that starts a new word, before any capital that
        /// follows a non-capital, and between a letter and a non-letter. For example
        /// "HTTPServerError" becomes "HTTP Server Error" and "Item2" becomes "Item 2"; no
        /// characters are removed.
        /// </summary>
        public static string SplitOnCap(string toDo)
        {
            var regexCapSplit = new Regex(@"
                (?<=[A-Z])(?=[A-Z][a-z]) |
                 (?<=[^A-Z])(?=[A-Z]) |
                 (?<=[A-Za-z])(?=[^A-Za-z])",
            RegexOptions.IgnorePatternWhitespace);
            toDo = regexCapSplit.Replace(toDo, " ");
            return toDo;
        }

        /// <summary>
        /// Returns the file version of the executing assembly's file. CheckLatestVersion compares
        /// this value, and CallAPI stamps it onto write requests.
        /// </summary>
        public static string GetAppVersion()
        {
            var jobAssembly = Assembly.GetExecutingAssembly();
            var versionInfo = FileVersionInfo.GetVersionInfo(jobAssembly.Location);
            return versionInfo.FileVersion;
        }

        /// <summary>
        /// Builds an HTTP Basic header value from the username and password joined by a colon.
        /// ASCII encoding turns any non-ASCII character into a question mark before the Base64
        /// step. ValidateBsSettings compares the stored Authorization against this value to catch a
        /// stale one.
        /// </summary>
        public static string GetAuthentication(string Username, string Password)
        {
            var encode = System.Text.Encoding.ASCII.GetBytes(Username + ":" + Password);
            var authentication = "Basic " + Convert.ToBase64String(encode);
            return authentication;
        }

        public static string ProtectSetting(string Value)
        {
            // A secret kept in the user settings file is encrypted for the current user (DPAPI).
            var protectedBytes = System.Security.Cryptography.ProtectedData.Protect(System.Text.Encoding.UTF8.GetBytes(Value), null, System.Security.Cryptography.DataProtectionScope.CurrentUser);
            // Base64 makes the encrypted bytes storable as a string setting. Only the same Windows
            // user profile can reverse it through UnprotectSetting.
            return Convert.ToBase64String(protectedBytes);
        }

        public static string UnprotectSetting(string Value)
        {
            try
            {
                // Reverses ProtectSetting: the text is Base64-decoded, then decrypted for the
                // current user. Text that is not Base64, or that was protected under another user,
                // reaches the catch and comes back unchanged.
                var plainBytes = System.Security.Cryptography.ProtectedData.Unprotect(Convert.FromBase64String(Value), null, System.Security.Cryptography.DataProtectionScope.CurrentUser);
                return System.Text.Encoding.UTF8.GetString(plainBytes);
            }
            catch (Exception ex) when (ex is FormatException || ex is System.Security.Cryptography.CryptographicException)
            {
                // A value saved before settings were protected (or left empty) is plain text.
                return Value;
            }
        }

        /// <summary>
        /// Forms the display name of a QuickBooks list entry. With parent "Fees" and name
        /// "Tuition", IncludeParent gives "Tuition (Fees)" when ParentInParens is set, and
        /// "Fees:Tuition" otherwise.
        /// </summary>
        public static string BuildItemName(Qblists QbList, bool IncludeParent, bool ParentInParens, bool IncludeDetail, string InactiveIdentifyer = "INACTIVE")
        {
            var name = QbList.QBName;
            if (IncludeParent)
            {
                if (QbList.ParentName != "")
                {
                    if (ParentInParens)
                    {
                        name += " (" + QbList.ParentName + ")";
                    }
                    else
                    {
                        name = QbList.ParentName + ":" + name;
                    }
                }
            }
            // The inactive prefix is applied after the parent is added, so it leads the whole
            // name, as in "INACTIVE: Fees:Tuition".
            if (!QbList.IsActive)
            {
                name = InactiveIdentifyer + ": " + name;
            }

            return name;
        }

        /// <summary>
        /// Builds both sides of the details dialog for one grid row. The route picks which remote
        /// type GetBsObjectByID fetches and which InQB class loads MappingExternalValue. The
        /// visible lists come back through bsHtml and qbHtml, and a reflection dump of each object
        /// through bsCollapsed and qbCollapsed. The return value is only the fixed heading. Any
        /// route other than the six named ones is treated as a QuickBooks item looked up by ref id
        /// with queryType.
        /// </summary>
        public static string BuildDisplayDetails(SyncItem row, string itemGetRoute, ObjsearchQueryTypes queryType, ApiParametersBase ParametersClass, out string bsHtml, out string qbHtml, out string bsCollapsed, out string qbCollapsed)
        {
            string displayHtml = "<h2>DETAILS:</h2>\r\n\r\n<hr />";
            string detail1 = "";
            string detail2 = "";
            var qbValue = row.MappingExternalValue;
            var hasQbValue = !string.IsNullOrEmpty(qbValue);
            // A bare object has no public properties, so an unmatched route dumps as an empty
            // string and fails every type check below.
            object bsItem = new object();

            switch (itemGetRoute)
            {
                case "customers":
                    // Each route maps to one remote result type. Invoices and credit memos share
                    // one type, and so do payments and journal entries.
                    bsItem = GetBsObjectByID<Family.ApiResult>(row.MappingParentID, itemGetRoute, ParametersClass);
                    break;
                case "invoices":
                case "creditmemos":
                    bsItem = GetBsObjectByID<Galsanex.Platform.Application.Invoice.ApiResult>(row.MappingParentID, itemGetRoute, ParametersClass);
                    break;
                case "payments":
                case "journalentries":
                    bsItem = GetBsObjectByID<Payment.ApiResult>(row.MappingParentID, itemGetRoute, ParametersClass);
                    break;
                case "deposits":
                    bsItem = GetBsObjectByID<ExternalPaymentBatch.ApiResult>(row.MappingParentID, itemGetRoute, ParametersClass);
                    break;
            }

            // GetBsObjectByID returns null when the request fails or does not yield exactly one
            // record. That null shows here as "Was Null", and the remote list stays empty because
            // the type pattern fails.
            bsCollapsed = GetObjectProperties(bsItem);
            qbCollapsed = "";

            if (itemGetRoute == "customers")
            {
                if (bsItem is Family.ApiResult bsFamily)
                {
                    detail1 += BuildLI("Account Title", bsFamily.AccountTitle);
                    detail1 += BuildLI("Primary Head of Household", bsFamily.Person1Firstname + " " + bsFamily.Person1Lastname);
                    detail1 += BuildLI("Secondary Head of Household", bsFamily.Person2Firstname + " " + bsFamily.Person2Lastname);
                    detail1 += BuildLI("Primary Phone", bsFamily.PrimaryPhone ?? "");
                    detail1 += BuildLI("Primary Email", bsFamily.PrimaryEmail ?? "");
                    detail1 += BuildLI("Secondary Email", bsFamily.SecondaryEmail ?? "");
                    detail1 += BuildLI("Address Salutation", bsFamily.AddressSalutationTitle ?? "");
                    detail1 += BuildLI("Address", bsFamily.Address1 + " " + bsFamily.Address2);
                    detail1 += BuildLI("City, Region PostalCode", bsFamily.City + ", " + bsFamily.Region + " " + bsFamily.PostalCode);
                }

                // QuickBooks is queried only when the row already has a mapped reference. Unmapped
                // rows show an empty QuickBooks list and an empty collapsed section.
                if (hasQbValue)
                {
                    var customer = new nsoftware.InQB.Customer();
                    customer.Get(qbValue);

                    var billAddress = new nsoftware.InQB.Address();
                    // The billing address comes as an aggregate string, so it is loaded into an
                    // Address object to read its separate lines.
                    billAddress.Aggregate = customer.BillingAddress;

                    detail2 += BuildLI("Customer Name", customer.CustomerName);
                    detail2 += BuildLI("Contact Name", customer.ContactName);
                    detail2 += BuildLI("Primary Phone", customer.Phone);
                    detail2 += BuildLI("Primary Email", customer.Email);
                    detail2 += BuildLI("Address Line 1", billAddress.Line1 ?? "");
                    detail2 += BuildLI("Address Line 2", billAddress.Line2 ?? "");
                    detail2 += BuildLI("City, Region PostalCode", billAddress.City + ", " + billAddress.State + " " + billAddress.PostalCode);
                    // Convert.ToDecimal turns the balance into a number so that "C" formats it in
                    // the current culture's currency.
                    detail2 += BuildLI("Balance", Convert.ToDecimal(customer.Balance).ToString("C"));

                    // The edit sequence and timestamps are InQB config values read through
                    // GetConfig, so a failure is logged and yields an empty string instead of
                    // throwing. They open the collapsed section, ahead of the full property dump.
                    string subDetail2 = BuildLI("Edit Sequence", GetConfig(customer, "EditSequence"));
                    subDetail2 += BuildLI("Created", GetConfig(customer, "TimeCreated"));
                    subDetail2 += BuildLI("Modified", GetConfig(customer, "TimeModified"));

                    qbCollapsed = subDetail2 + "<hr />" + GetObjectProperties(customer);
                }
            }
            else if (itemGetRoute == "invoices")
            {
                if (bsItem is Galsanex.Platform.Application.Invoice.ApiResult bsInvoice)
                {
                    detail1 += BuildLI("Family (Account Title)", bsInvoice.AccountTitle);
                    detail1 += BuildLI("Invoice Number", bsInvoice.InvoiceNumber);
                    detail1 += BuildLI("Total", string.Format("{0:C}", bsInvoice.Amount));
                    detail1 += BuildLI("Invoice Date", bsInvoice.InvoiceDate);
                    detail1 += BuildLI("Due Date", bsInvoice.DueDate);
                    detail1 += BuildLI("Terms", bsInvoice.Terms);
                    detail1 += BuildLI("Description", bsInvoice.InvoiceDescription);
                    detail1 += BuildLI("Display Note", bsInvoice.DisplayNote);
                }
                if (hasQbValue)
                {
                    var invoice = new nsoftware.InQB.Invoice();
                    invoice.Get(qbValue);

                    detail2 += BuildLI("Number", invoice.RefNumber);
                    detail2 += BuildLI("Customer Name", invoice.CustomerName);
                    detail2 += BuildLI("Transaction Date", invoice.TransactionDate);
                    // asMoney reformats amounts that parse as currency. Text that does not parse
                    // is shown exactly as InQB returned it.
                    detail2 += BuildLI("Subtotal", invoice.Subtotal, false, true);
                    detail2 += BuildLI("Amount Paid", invoice.AppliedAmount, false, true);
                    detail2 += BuildLI("Balance", invoice.BalanceRemaining, false, true);
                    detail2 += BuildLI("Line Items", invoice.LineItems.Count.ToString());
                    detail2 += BuildLI("Memo", invoice.Memo);
                    detail2 += BuildLI("AR Account", invoice.ARAccountName, false, true);

                    string subDetail2 = BuildLI("Edit Sequence", GetConfig(invoice, "EditSequence"));
                    subDetail2 += BuildLI("Created", GetConfig(invoice, "TimeCreated"));
                    subDetail2 += BuildLI("Modified", GetConfig(invoice, "TimeModified"));

                    qbCollapsed = subDetail2 + "<hr />" + GetObjectProperties(invoice);
                }
            }
            else if (itemGetRoute == "creditmemos")
            {
                if (bsItem is Galsanex.Platform.Application.Invoice.ApiResult bsInvoice)
                {
                    detail1 += BuildLI("Family (Account Title)", bsInvoice.AccountTitle);
                    detail1 += BuildLI("Credit Memo Number", bsInvoice.InvoiceNumber);
                    detail1 += BuildLI("Total", string.Format("{0:C}", bsInvoice.Amount));
                    detail1 += BuildLI("Invoice Date", bsInvoice.InvoiceDate);
                    detail1 += BuildLI("Due Date", bsInvoice.DueDate);
                    detail1 += BuildLI("Terms", bsInvoice.Terms);
                    detail1 += BuildLI("Description", bsInvoice.InvoiceDescription);
                    detail1 += BuildLI("Display Note", bsInvoice.DisplayNote);
                }
                if (hasQbValue)
                {
                    var creditMemo = new nsoftware.InQB.Creditmemo();
                    creditMemo.Get(qbValue);

                    detail2 += BuildLI("Credit Memo Number", creditMemo.RefNumber);
                    detail2 += BuildLI("Customer Name", creditMemo.CustomerName);
                    detail2 += BuildLI("Transaction Date", creditMemo.TransactionDate);
                    detail2 += BuildLI("Subtotal", creditMemo.Subtotal, false, true);
                    detail2 += BuildLI("Total Amount", creditMemo.TotalAmount, false, true);
                    detail2 += BuildLI("Line Items", creditMemo.LineItems.Count.ToString());
                    detail2 += BuildLI("Memo", creditMemo.Memo);
                    detail2 += BuildLI("AR Account", creditMemo.ARAccountName, false, true);

                    string subDetail2 = BuildLI("Edit Sequence", GetConfig(creditMemo, "EditSequence"));
                    subDetail2 += BuildLI("Created", GetConfig(creditMemo, "TimeCreated"));
                    subDetail2 += BuildLI("Modified", GetConfig(creditMemo, "TimeModified"));

                    qbCollapsed = subDetail2 + "<hr />" + GetObjectProperties(creditMemo);
                }
            }
            else if (itemGetRoute == "payments")
            {
                if (bsItem is Payment.ApiResult bsPayment)
                {
                    detail1 += BuildLI("Total", string.Format("{0:C}", bsPayment.Amount));
                    detail1 += BuildLI("Payment Reference", bsPayment.PaymentReference);
                    // Children are the invoice applications of the payment, so this count shows
                    // how many invoices the payment covers.
                    detail1 += BuildLI("Payment Applied to Invoices", bsPayment.Children.Count.ToString());
                    detail1 += BuildLI("Payment Date", bsPayment.PaymentDate);
                    detail1 += BuildLI("Family (Account Title)", bsPayment.FamilyAccountTitle);
                    // Ids are passed as discreet, so they render small and italic.
                    detail1 += BuildLI("PaymentID", bsPayment.PaymentID.ToString(), true);
                    detail1 += BuildLI("FamilyID", bsPayment.FamilyMappingParentID.ToString(), true);
                }
                if (hasQbValue)
                {
                    var payment = new nsoftware.InQB.Receivepayment();
                    payment.Get(qbValue);

                    detail2 += BuildLI("Reference Number", payment.RefNumber);

                    // Only the reference number goes into the visible list for a payment;
                    // everything else appears in the property dump.
                    qbCollapsed = GetObjectProperties(payment);
                }
            }
            else if (itemGetRoute == "journalentries")
            {
                if (bsItem is Payment.ApiResult bsPayment)
                {
                    detail1 += BuildLI("Family (Account Title)", bsPayment.FamilyAccountTitle);
                    detail1 += BuildLI("Total", string.Format("{0:C}", bsPayment.Amount));
                    detail1 += BuildLI("Journal Entry Reference", bsPayment.PaymentReference);
                    detail1 += BuildLI("Journal Entry Date", bsPayment.PaymentDate);
                    detail1 += BuildLI("PaymentID", bsPayment.PaymentID.ToString(), true);
                    detail1 += BuildLI("FamilyID", bsPayment.FamilyMappingParentID.ToString(), true);
                }
                if (hasQbValue)
                {
                    var journalEntry = new nsoftware.InQB.Journalentry();
                    journalEntry.Get(qbValue);

                    detail2 += BuildLI("Reference Number", journalEntry.RefNumber);
                    detail2 += BuildLI("RefId", journalEntry.RefId, true);
                    detail2 += BuildLI("Edit Sequence", GetConfig(journalEntry, "EditSequence"), true);
                    detail2 += BuildLI("Created", GetConfig(journalEntry, "TimeCreated"), true);
                    detail2 += BuildLI("Modified", GetConfig(journalEntry, "TimeModified"), true);

                    // Here the items already in the visible list also open the collapsed section,
                    // followed by the property dump.
                    qbCollapsed = detail2 + GetObjectProperties(journalEntry);
                }
            }
            else if (itemGetRoute == "deposits")
            {
                if (bsItem is ExternalPaymentBatch.ApiResult bsDeposit)
                {
                    // The deposit memo fills the account-title line on the remote side.
                    detail1 += BuildLI("Family (Account Title)", bsDeposit.DepositMemo);
                    detail1 += BuildLI("Total", string.Format("{0:C}", bsDeposit.Amount));
                }
                // For deposits the QuickBooks details go only to the visible list, and qbCollapsed
                // keeps the empty string set above.
                if (hasQbValue)
                {
                    var deposit = new nsoftware.InQB.Deposit();
                    deposit.Get(qbValue);

                    detail2 += BuildLI("Memo", deposit.Memo);
                    detail2 += BuildLI("RefId", deposit.RefId, true);
                    detail2 += BuildLI("Edit Sequence", GetConfig(deposit, "EditSequence"), true);
                    detail2 += BuildLI("Created", GetConfig(deposit, "TimeCreated"), true);
                    detail2 += BuildLI("Modified", GetConfig(deposit, "TimeModified"), true);

                }
            }
            else
            {
                detail1 += BuildLI("Title", row.MappingParentTitle);
                detail1 += BuildLI("Parent Title", row.MappingParentTitleFull);
                detail1 += BuildLI("ParentID", row.MappingParentID.ToString(), true);
                if (hasQbValue)
                {
                    var itemSearch = new Objsearch();
                    // The item is found by search, not Get, because queryType decides which kind
                    // of list record it is. A null result means the search failed, and the error
                    // heading is shown instead.
                    itemSearch = DoQbSearchByRefId(itemSearch, queryType, Global.qbSyncSettings, row.MappingExternalValue);
                    if (itemSearch != null)
                    {
                        var item = new nsoftware.InQB.Item();
                        // Only the first search result is read, through its raw response
                        // aggregate.
                        item.QBResponseAggregate = itemSearch.Results[0].Aggregate;
                        detail2 += BuildLI("Item Name", item.ItemName);
                        detail2 += BuildLI("RefId", item.RefId);
                        if (item.ParentName != "")
                        {
                            // These tags are added raw and make a nested list; BuildLI encodes
                            // only the text passed to it.
                            detail2 += "<ul>";
                            detail2 += BuildLI("Parent Name", item.ParentName);
                            detail2 += BuildLI("Parent ID", item.ParentId);
                            detail2 += BuildLI("Full Name", item.ParentName + ":" + item.ItemName);
                            detail2 += "</ul>";
                        }
                        detail2 += BuildLI("Edit Sequence", GetConfig(item, "EditSequence"), true);
                        detail2 += BuildLI("Created", GetConfig(item, "TimeCreated"), true);
                        detail2 += BuildLI("Modified", GetConfig(item, "TimeModified"), true);
                    }
                    else
                    {
                        detail2 += "<h5>ERROR: UNABLE TO FIND ITEM IN QUICKBOOKS</h5>";
                    }
                }
            }

            // Each side is wrapped in its own list element. The detail strings hold only list
            // items, plus the nested list for items.
            bsHtml = "<ul>" + detail1 + "</ul>";
            qbHtml = "<ul>" + detail2 + "</ul>";
            return displayHtml;
        }

        /// <summary>
        /// Reads the combo's selected value as an int. A missing selection makes the text null, and
        /// a non-numeric value fails to parse. Both cases land in the catch and give 0, so 0 also
        /// stands for no selection.
        /// </summary>
        public static int GetValueFromCombo(ComboBox comboBox)
        {
            var comboObject = comboBox.SelectedValue?.ToString();
            try
            {
                int intValue = int.Parse(comboObject);
                return intValue;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Lists each public readable property of an object as a discreet list item, by reflection.
        /// Properties whose getter takes parameters (indexers) are skipped, because GetValue
        /// without index arguments would throw on them. Null values show as empty text, and a null
        /// object gives "Was Null".
        /// </summary>
        public static string GetObjectProperties(object obj)
        {
            if (obj != null)
            {
                var detail = string.Empty;
                var properties = obj.GetType().GetProperties().Where(p => !p.GetGetMethod().GetParameters().Any());
                foreach (var prop in properties)
                {
                    var propVal = prop.GetValue(obj, null)?.ToString();
                    detail += BuildLI(prop.Name, propVal, true);
                }
                return detail;
            }
            else
            {
                return "Was Null";
            }
        }

        /// <summary>
        /// Makes one HTML list item "Title: value" with both parts HTML-encoded, so characters such
        /// as &lt; and &amp; show as text. discreet adds small italic styling. asMoney turns a
        /// parsable amount into the current culture's currency, for example "1234.5" into
        /// "$1,234.50" under en-US, and leaves other text as it is.
        /// </summary>
        public static string BuildLI(string title, string item, bool discreet = false, bool asMoney = false)
        {
            var extraStyle = "";
            if (discreet)
            {
                extraStyle = " style='font-size: 9px; font-style: italic;'";
            }
            if (asMoney)
            {
                // NumberStyles.Currency accepts a currency symbol, thousands separators and
                // parentheses for negatives, read in the current culture.
                if (decimal.TryParse(item, System.Globalization.NumberStyles.Currency, System.Globalization.CultureInfo.CurrentCulture, out decimal decValue))
                {
                    item = string.Format("{0:C}", decValue);
                }
            }
            var listItem = "<li" + extraStyle + "><strong>" + WebUtility.HtmlEncode(title) + ":</strong> " + WebUtility.HtmlEncode(item) + "</li>\r\n";
            return listItem;
        }

        /// <summary>
        /// Shows the details form modally, so the call returns only after the user closes it. The
        /// four strings are passed on as BuildDisplayDetails prepared them.
        /// </summary>
        public static void DisplayDetails(string Title, string bsHtml, string qbHtml, string bsCollapsed, string qbCollapsed)
        {
            var frmDisplayDetails = new frmDisplayDetails();
            frmDisplayDetails.Title = Title;
            frmDisplayDetails.bsHtml = bsHtml;
            frmDisplayDetails.qbHtml = qbHtml;
            frmDisplayDetails.bsCollapsed = bsCollapsed;
            frmDisplayDetails.qbCollapsed = qbCollapsed;
            frmDisplayDetails.ShowDialog();
        }

        /// <summary>
        /// Appends one entry to a per-day file named debug-year-month-day.log in a Logging folder
        /// under the application folder, creating the folder on first use. Each entry is the local
        /// timestamp, two colons, the message, a newline, a line of six equals signs and another
        /// newline. Any failure is reported in a message box and is never thrown to the caller.
        /// </summary>
        public static void Log(string message)
        {
            try
            {
                string applicationDirectory = AppDomain.CurrentDomain.BaseDirectory;
                string debugPath = applicationDirectory + @"Logging\";
                string debugFile = "debug-" + DateTime.Now.ToString("yyyy-MM-dd") + ".log";
                string debugLocation = debugPath + debugFile;
                if (!Directory.Exists(debugPath))
                {
                    try
                    {
                        // If the folder cannot be created, the user is told and the append below
                        // is still tried. A failure there is caught by the outer handler.
                        Directory.CreateDirectory(debugPath);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Unable to create Debug Folder.\r\n" + ex.Message);
                    }
                }

                File.AppendAllText(debugLocation, String.Format("{0}::{1}{2}======{3}", DateTime.Now, message, Environment.NewLine, Environment.NewLine));
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to log. Please contact JalmeVo.\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// Writes the exception text and the raw QuickBooks response as two separate log entries.
        /// Only error code 610 is also shown to the user.
        /// </summary>
        public static void CreateLog(InQBException ex, string qbResponseAggregate)
        {
            Log(ex.Message);
            Log(qbResponseAggregate);
            if (ex.Code == 610)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #region Configs

        //New overrides should be added as needed when using the InQBLibrary

        public static string GetConfig(Item obj, string configItem)
        {
            // Each overload reads one InQB config value, such as EditSequence or TimeCreated, from
            // the given object. On an InQBException it logs the error together with the object's
            // raw response and returns the empty default. The overload is chosen by the static
            // type at the call site, so each InQB class needs its own overload.
            var config = "";
            try
            {
                config = obj.Config(configItem);
            }
            catch (InQBException ex)
            {
                CreateLog(ex, obj.QBResponseAggregate);
            }
            return config;
        }

        /// <summary>
        /// Same wrapper for accounts. Like the other overloads, it never passes an InQBException to
        /// the caller.
        /// </summary>
        public static string GetConfig(Account obj, string configItem)
        {
            var config = "";
            try
            {
                config = obj.Config(configItem);
            }
            catch (InQBException ex)
            {
                CreateLog(ex, obj.QBResponseAggregate);
            }
            return config;
        }

        public static string GetConfig(Qblists obj, string configItem)
        {
            var config = "";
            try
            {
                config = obj.Config(configItem);
            }
            catch (InQBException ex)
            {
                CreateLog(ex, obj.QBResponseAggregate);
            }
            return config;
        }

        public static string GetConfig(Customer obj, string configItem)
        {
            var config = "";
            try
            {
                config = obj.Config(configItem);
            }
            catch (InQBException ex)
            {
                CreateLog(ex, obj.QBResponseAggregate);
            }
            return config;
        }

        public static string GetConfig(nsoftware.InQB.Invoice obj, string configItem)
        {
            var config = "";
            try
            {
                config = obj.Config(configItem);
            }
            catch (InQBException ex)
            {
                CreateLog(ex, obj.QBResponseAggregate);
            }
            return config;
        }

        public static string GetConfig(nsoftware.InQB.Creditmemo obj, string configItem)
        {
            var config = "";
            try
            {
                config = obj.Config(configItem);
            }
            catch (InQBException ex)
            {
                CreateLog(ex, obj.QBResponseAggregate);
            }
            return config;
        }

        public static string GetConfig(nsoftware.InQB.Receivepayment obj, string configItem)
        {
            var config = "";
            try
            {
                config = obj.Config(configItem);
            }
            catch (InQBException ex)
            {
                CreateLog(ex, obj.QBResponseAggregate);
            }
            return config;
        }

        public static string GetConfig(nsoftware.InQB.Journalentry obj, string configItem)
        {
            var config = "";
            try
            {
                config = obj.Config(configItem);
            }
            catch (InQBException ex)
            {
                CreateLog(ex, obj.QBResponseAggregate);
            }
            return config;
        }

        public static string GetConfig(nsoftware.InQB.Deposit obj, string configItem)
        {
            var config = "";
            try
            {
                config = obj.Config(configItem);
            }
            catch (InQBException ex)
            {
                CreateLog(ex, obj.QBResponseAggregate);
            }
            return config;
        }

        #endregion

        /// <summary>
        /// Stores the connection settings only after ValidateBsSettings passes in silent mode, so
        /// no success box appears. Validation can still prompt about the Authorization value and
        /// may replace it on the passed object before it is saved. Settings.Save persists the four
        /// values.
        /// </summary>
        public void SaveSettings(BsSyncSettings NewSettings)
        {
            if (ValidateBsSettings(NewSettings, true))
            {
                Properties.Settings.Default["Host"] = NewSettings.BsHost;
                Properties.Settings.Default["Username"] = NewSettings.BsUsername;
                Properties.Settings.Default["Password"] = NewSettings.BsPassword;
                Properties.Settings.Default["Authorization"] = NewSettings.BsAuthorization;
                Properties.Settings.Default.Save();
            }
        }

        #region Validation

        /// <summary>
        /// Checks the API settings in two steps. First, the stored Authorization must equal the
        /// Basic value rebuilt from the username and password. Second, a POST to checkcredentials
        /// with the given host and authorization must return 200. Silent hides only the success box
        /// and ShowErrors only the failure box; the Authorization prompt appears whatever those
        /// flags say.
        /// </summary>
        public static bool ValidateBsSettings(BsSyncSettings Settings, bool Silent, bool ShowErrors = true)
        {
            var message = "All settings are valid. Great job!";
            var title = "Congratulations";
            bool isValid = true;

            string shouldBeAuthorization = GetAuthentication(Settings.BsUsername, Settings.BsPassword);
            if (Settings.BsAuthorization != shouldBeAuthorization)
            {
                DialogResult dialogResult = MessageBox.Show("The Authorization sent is is not valid. Would you like to update it with a valid version?", "Invalid Authorization. Update it?", MessageBoxButtons.YesNo);
                if (dialogResult == DialogResult.Yes)
                {
                    // Accepting replaces the value on the caller's settings object, so a later
                    // save stores the corrected header.
                    Settings.BsAuthorization = shouldBeAuthorization;
                }
                else
                {
                    // Declining ends validation as failed, without any network call.
                    return false;
                }
            }

            // The empty search and null parent id are passed through; the outcome rests only on
            // the status code.
            var response = CallAPI("checkcredentials", Method.POST, "", null, null, Settings.BsHost, Settings.BsAuthorization);
            if (response.StatusCode != HttpStatusCode.OK)
            {
                // A host containing a slash is reported as a bad host name whatever the status
                // code, since the URL is built as https, the host, then /api/.
                if (Settings.BsHost.Contains("/"))
                {
                    message = "The host must only include the part of the Url after https:// and before /. e.g. myschool.example";
                    title = "Bad host name";
                    isValid = false;
                }
                else if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    message = "The API is not configured properly for this host. Please check the host and try again.";
                }
                else if (response.StatusCode == HttpStatusCode.NotAcceptable)
                {
                    message = "The JalmeVo sub-host was not found. Please check the entry and try again.";
                }
                else if (response.StatusCode == HttpStatusCode.Forbidden)
                {
                    message = "The JalmeVo API Credentials provided were INVALID. Please update your settings.\r\n\r\n" + response.Content;
                }
                else
                {
                    // For other failures the transport error and the response body are combined.
                    // When both are empty the result is exactly one line break, and a generic text
                    // replaces it. A result over 300 characters, such as a returned web page, gets
                    // a heading in front.
                    message = response.ErrorMessage + "\r\n" + response.Content;
                    if (message == "\r\n") message = "Unknown Error Occurred. Mostly likely the host is not correct.";
                    if (message.Length > 300) message = "ERROR RESPONSE FROM WEBSITE. CHECK URL\r\n\r\n\r\n\r\n" + message;
                }
                title = "Problem connecting to JalmeVo API!";
                isValid = false;
                if (ShowErrors)
                {
                    MessageBox.Show(message, title);
                }

            }
            else
            {
                if (!Silent)
                {
                    MessageBox.Show(message, title);
                }
            }
            return isValid;
        }

        /// <summary>
        /// Tests the QuickBooks connection by running an active-employee search with the given
        /// settings. A null search means DoQbSearch has already shown its own message, and zero
        /// results also count as failure. Silent hides the result box after a completed search,
        /// including the no-results case. ShowErrors affects only exceptions.
        /// </summary>
        public static bool ValidateQbSettings(QbSyncSettings Settings, Objsearch ObjSearch, bool Silent, bool ShowErrors = true)
        {
            var message = "All QuickBooks settings appear to be valid. Nice Work!";
            var title = "Congratulations";
            bool isValid = true;
            try
            {
                ObjSearch = DoQbSearch(ObjSearch, ObjsearchQueryTypes.qtEmployee, Settings, TActiveStatus.asActiveOnly, false, "05/01/2019", 90);
                if (ObjSearch == null)
                {
                    isValid = false;
                }
                else
                {
                    var results = ObjSearch.Results.Count;
                    if (results == 0)
                    {
                        message = "Please make sure that you have QuickBooks loaded and your company file loaded. If you do, please check your connection settings.";
                        title = "Unable to connect to QuickBooks";
                        isValid = false;
                    }
                    if (!Silent)
                    {
                        MessageBox.Show(message, title);
                    }
                }
            }
            catch (InQBException ex)
            {
                // The exception path clears the verified flag on the global settings, not on the
                // Settings argument.
                Global.qbSyncSettings.QbVerified = false;
                isValid = false;
                if (ShowErrors)
                {
                    message = ex.Message;
                    MessageBox.Show(message, title);
                }
            }

            return isValid;
        }

        #endregion

        #region API

        /// <summary>
        /// Sends one request and returns the response without throwing on HTTP errors. When the
        /// host or authorization argument is empty, the global settings fill it in.
        /// </summary>
        public static IRestResponse CallAPI(string EndPoint, Method Method, string Search, Guid? ParentID, object JsonBody, string Host = "", string Authorization = "")
        {
            if (string.IsNullOrEmpty(Host)) Host = Global.bsSyncSettings.BsHost;
            if (string.IsNullOrEmpty(Authorization)) Authorization = Global.bsSyncSettings.BsAuthorization;
            // Host holds only the host name; https and the /api/ path are added here. This is why
            // ValidateBsSettings rejects hosts that contain a slash.
            var client = new RestClient("https://" + Host + "/api/" + EndPoint);
            var request = new RestRequest(Method);
            request.AddHeader("Authorization", Authorization);
            var typeName = JsonBody?.GetType().Name;
            // Writes to the results endpoint and to create endpoints carry origin data. When the
            // body is an ApiSetParameters, or a type named Parameters, it is stamped with the
            // integration code, this tool's name, its file version and the route. The stamping
            // changes the caller's object.
            if ((EndPoint == "results" || EndPoint.StartsWith("create")) && (JsonBody?.GetType() == typeof(ApiSetParameters) || typeName == "Parameters"))
            {
                (JsonBody as ApiSetParameters).IntegrationCode = "QUICKBOOKS_DESKTOP";
                (JsonBody as ApiSetParameters).OccurredVia = "QuickBooks Sync Tool";
                (JsonBody as ApiSetParameters).OccurredViaVersion = GetAppVersion();
                (JsonBody as ApiSetParameters).OccurredViaNamespace = $"JalmeVo.Integrations.Tools.QuickBooks.Win.Code:route={EndPoint}";
            }
            // The body is always attached as JSON, including on read routes.
            request.AddJsonBody(JsonBody);
            return client.Execute(request);
        }

        /// <summary>
        /// Fetches the latest published version text from a fixed endpoint. CheckLatestVersion
        /// reads Content and acts only on a 200.
        /// </summary>
        public static IRestResponse CheckForUpdate()
        {
            var client = new RestClient("https://qbsync.example/version/get");
            var request = new RestRequest(Method.GET);
            return client.Execute(request);
        }

        /// <summary>
        /// Fetches a single remote record by id with a POST to the given route. Any non-200 status
        /// gives null.
        /// </summary>
        public static T GetBsObjectByID<T>(Guid ObjectID, string itemGetRoute, ApiParametersBase ParametersClass) where T : class, IApiResultBase
        {
            // ObjectID is set on the result of Clone, not on ParametersClass itself.
            var getParams = ParametersClass.Clone() as ApiGetParameters;
            getParams.ObjectID = ObjectID;
            IRestResponse response = CallAPI(itemGetRoute, Method.POST, "", null, getParams);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                var objData = JsonConvert.DeserializeObject<List<T>>(response.Content);
                // The response must be a JSON array holding exactly one element; an empty or
                // longer array gives null. An object-shaped response makes the deserialization
                // throw instead.
                if (objData.Count == 1)
                {
                    var obj = objData[0];
                    return obj;
                }
                else
                {
                    return null;
                }
            }
            else return null;
        }

        #endregion

        #region DoQbSearch

        /// <summary>
        /// Runs an InQB search with a full connection string built from the settings. It returns
        /// the same Objsearch with its Results filled, or null after showing a message box.
        /// Non-InQB exceptions are not caught here.
        /// </summary>
        public static Objsearch DoQbSearch(Objsearch objSearch, ObjsearchQueryTypes QueryType, QbSyncSettings Settings, TActiveStatus activeStatus = TActiveStatus.asActiveOnly, bool IncludeLineItems = false, string TransactionDateStart = "05/01/2019", int TimeoutSeconds = 90)
        {
            try
            {
                string companyFile = "";
                // The company file clause is added only for a path longer than five characters, so
                // an empty or very short path leaves it out.
                if (!string.IsNullOrEmpty(Settings.QbFilePath) && Settings.QbFilePath.Length > 5)
                {
                    companyFile = "CompanyFile='" + Settings.QbFilePath + "'";
                }
                // The timeout is in seconds, and the connection string is rebuilt on every call
                // from the settings passed in.
                objSearch.QBConnectionString = string.Format("url='{0}' user='{1}' password='{2}' Timeout='{3}' {4} ApplicationName='JalmeVo QuickBooks Sync'", Settings.QbHost, Settings.QbUsername, Settings.QbPassword, TimeoutSeconds, companyFile);
                objSearch.QueryType = QueryType;
                objSearch.IncludeLineItems = IncludeLineItems;
                objSearch.SearchCriteria.ActiveStatus = activeStatus;
                objSearch.SearchCriteria.TransactionDateStart = TransactionDateStart;
                objSearch.Search();
                return objSearch;
            }
            catch (InQBException ex)
            {
                // Code 881 gets connection guidance, which is refined when the message mentions a
                // different open file. Every other InQB error shows its own text.
                if (ex.Code == 881)
                {
                    var message = "Please make sure that you have QuickBooks loaded and your company file loaded. If you do, please check your connection settings.";
                    var title = "Unable to connect to QuickBooks.";

                    // The null-conditional check keeps a missing message from throwing inside the
                    // handler.
                    if (ex.Message?.Contains("different file open") ?? false)
                    {
                        message = "A different file is open from Remote Connector config.";
                    }

                    MessageBox.Show(message, title);
                }
                else
                {
                    MessageBox.Show(ex.Message);
                }
                return null;
            }
        }

        /// <summary>
        /// Looks up one record by its QuickBooks id with a shorter connection string that has no
        /// timeout or company file. It returns null after showing the message of any exception.
        /// </summary>
        public static Objsearch DoQbSearchByRefId(Objsearch objSearch, ObjsearchQueryTypes QueryType, QbSyncSettings Settings, string RefIdValue)
        {
            try
            {
                objSearch.QBConnectionString = "url='" + Settings.QbHost + "' user='" + Settings.QbUsername + "' password='" + Settings.QbPassword + "'";
                objSearch.QueryType = QueryType;
                objSearch.SearchCriteria.EntityId = RefIdValue;
                objSearch.Search();
                return objSearch;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return null;
            }
        }

        /// <summary>
        /// Searches by name and sets no connection string of its own. An InQBException becomes null
        /// with no message, which AutoSetItem reads as a failed exact search.
        /// </summary>
        public static Objsearch DoQbSearchByName(Objsearch objSearch, ObjsearchQueryTypes QueryType, QbSyncSettings Settings, string ItemName, bool IsExact, string TransactionDateStart = "05/01/2019", int TimeoutSeconds = 90)
        {
            try
            {
                objSearch.QueryType = QueryType;
                if (IsExact)
                {
                    // Exact matching uses the entity name for customers and items, and the
                    // reference number for invoices, credit memos, payments and journal entries.
                    if (QueryType == ObjsearchQueryTypes.qtCustomer)
                    {
                        objSearch.SearchCriteria.EntityName = ItemName;
                    }
                    else if (QueryType == ObjsearchQueryTypes.qtInvoice || QueryType == ObjsearchQueryTypes.qtCreditmemo || QueryType == ObjsearchQueryTypes.qtReceivepayment || QueryType == ObjsearchQueryTypes.qtJournalentry)
                    {
                        // A record with no reference number (a payment or adjustment made by hand) matches none: an empty one would ask for every record of the kind.
                        if (string.IsNullOrEmpty(ItemName)) return null;
                        objSearch.SearchCriteria.RefNumber = ItemName;
                    }
                    else if (QueryType == ObjsearchQueryTypes.qtDeposit)
                    {
                        // Deposits also match on reference number, but an empty one is not turned
                        // away here.
                        objSearch.SearchCriteria.RefNumber = ItemName;
                    }
                    else
                    {
                        //This is an Item type
                        objSearch.SearchCriteria.EntityName = ItemName;
                    }
                }
                else
                {
                    // Non-exact searches match any record whose name contains the text, for every
                    // query type.
                    objSearch.SearchCriteria.NameContains = ItemName;
                }
                // The qbXML version is set to 13.0 here, replacing any version set on the object
                // before the call.
                objSearch.QBXMLVersion = "13.0";
                objSearch.Search();
                return objSearch;
            }
            catch (InQBException)
            {
                return null;
            }
        }

        #endregion

        #region Update/Add

        /// <summary>
        /// Copies a remote family onto a QuickBooks customer in place and returns the same object;
        /// nothing is saved here. The customer name is kept unless it is empty or
        /// UpdateCustomerName is set. Contact, phone and email are always overwritten, and the
        /// customer is marked active with no credit limit.
        /// </summary>
        public static nsoftware.InQB.Customer UpdateQbCustomerFromBs(nsoftware.InQB.Customer qbCustomer, Family.ApiResult bsFamily, bool UpdateCustomerName)
        {
            if (string.IsNullOrEmpty(qbCustomer.CustomerName) || UpdateCustomerName)
            {
                qbCustomer.CustomerName = bsFamily.AccountTitle;
            }
            qbCustomer.ContactName = bsFamily.Person1Firstname + " " + bsFamily.Person1Lastname;
            qbCustomer.Phone = bsFamily.PrimaryPhone;
            qbCustomer.Email = bsFamily.PrimaryEmail;
            qbCustomer.IsActive = true;
            qbCustomer.CreditLimit = null;

            // The billing address is replaced only when the family has a first address line;
            // otherwise the customer's existing address stays. Line1 holds the salutation, so the
            // street lines shift down by one.
            if (!string.IsNullOrEmpty(bsFamily.Address1))
            {
                Address BillAddress = new Address();
                BillAddress.Line1 = bsFamily.AddressSalutationTitle;
                BillAddress.Line2 = bsFamily.Address1;
                if (!string.IsNullOrEmpty(bsFamily.Address2))
                {
                    BillAddress.Line3 = bsFamily.Address2;
                }
                else
                {
                    // An explicit empty third line is written when there is no second street line.
                    BillAddress.Line3 = "";
                }
                BillAddress.City = bsFamily.City;
                BillAddress.State = bsFamily.Region;
                BillAddress.PostalCode = bsFamily.PostalCode;
                BillAddress.Country = bsFamily.Country;
                qbCustomer.BillingAddress = BillAddress.Aggregate;
            }

            return qbCustomer;
        }

        /// <summary>
        /// Fills an InQB invoice from a remote invoice; the caller adds it to QuickBooks. The AR
        /// account is set only when its mapping exists.
        /// </summary>
        public static nsoftware.InQB.Invoice CreateQbInvoiceFromBs(nsoftware.InQB.Invoice qbInvoice, Galsanex.Platform.Application.Invoice.ApiResult bsInvoice)
        {
            qbInvoice.RefNumber = bsInvoice.InvoiceNumber;
            qbInvoice.TransactionDate = bsInvoice.InvoiceDate;
            qbInvoice.CustomerId = bsInvoice.FamilyMappingExternalValue;
            // A non-empty TERMS_OVERRIDE mapping is used as the terms id directly, with no lookup.
            var terms_override = Global.bsAccountMappings.GetMappingValueByName("TERMS_OVERRIDE");
            if (!string.IsNullOrEmpty(terms_override))
            {
                qbInvoice.TermsId = terms_override;
            }
            else
            {
                // Without an override, terms are looked up or created by the remote terms name. An
                // empty result leaves TermsId unset.
                var qbTermsValue = GetOrCreateQbTerms(bsInvoice.Terms);
                if (!string.IsNullOrEmpty(qbTermsValue))
                {
                    qbInvoice.TermsId = qbTermsValue;
                }
            }
            qbInvoice.DueDate = bsInvoice.DueDate;
            qbInvoice.Memo = bsInvoice.InvoiceDescription;
            string ar_account = Global.bsAccountMappings.GetMappingValueByName("AR_ACCOUNT_ACCOUNTS_RECEIVABLE");
            if (!string.IsNullOrEmpty(ar_account))
            {
                qbInvoice.ARAccountId = ar_account;
            }

            // One QuickBooks line is made per remote detail and appended to any lines the object
            // already holds. Item and class ids are the mapped QuickBooks references of each
            // detail.
            foreach (var bsDetail in bsInvoice.Children)
            {
                var lineItem = new InvoiceItem();

                lineItem.ItemId = bsDetail.AccountingItemMappingExternalValue;

                // Numbers are written as text with two decimals in the current culture; for
                // example, a quantity of 2.5 becomes "2.50".
                lineItem.Quantity = string.Format("{0:0.00}", bsDetail.Quantity);
                lineItem.Rate = string.Format("{0:0.00}", bsDetail.Rate);
                lineItem.Amount = string.Format("{0:0.00}", bsDetail.TotalAmount);
                lineItem.ClassId = bsDetail.AccountingClassMappingExternalValue;
                lineItem.Description = bsDetail.Description;

                qbInvoice.LineItems.Add(lineItem);
            }
            return qbInvoice;
        }

        /// <summary>
        /// Same mapping as CreateQbInvoiceFromBs, applied to a credit memo, except that each line
        /// amount is negated.
        /// </summary>
        public static nsoftware.InQB.Creditmemo CreateQbCreditMemoFromBs(nsoftware.InQB.Creditmemo qbCreditMemo, Galsanex.Platform.Application.Invoice.ApiResult bsInvoice)
        {
            qbCreditMemo.RefNumber = bsInvoice.InvoiceNumber;
            qbCreditMemo.TransactionDate = bsInvoice.InvoiceDate;
            qbCreditMemo.CustomerId = bsInvoice.FamilyMappingExternalValue;

            var terms_override = Global.bsAccountMappings.GetMappingValueByName("TERMS_OVERRIDE");
            if (!string.IsNullOrEmpty(terms_override))
            {
                qbCreditMemo.TermsId = terms_override;
            }
            else
            {
                var qbTermsValue = GetOrCreateQbTerms(bsInvoice.Terms);
                if (!string.IsNullOrEmpty(qbTermsValue))
                {
                    qbCreditMemo.TermsId = qbTermsValue;
                }
            }

            string ar_account = Global.bsAccountMappings.GetMappingValueByName("AR_ACCOUNT_ACCOUNTS_RECEIVABLE");
            if (!string.IsNullOrEmpty(ar_account))
            {
                qbCreditMemo.ARAccountId = ar_account;
            }

            qbCreditMemo.DueDate = bsInvoice.DueDate;
            qbCreditMemo.Memo = bsInvoice.InvoiceDescription;

            foreach (var bsDetail in bsInvoice.Children)
            {
                var lineItem = new CreditMemoItem();

                lineItem.ItemId = bsDetail.AccountingItemMappingExternalValue;

                lineItem.Quantity = string.Format("{0:0.00}", bsDetail.Quantity);
                lineItem.Rate = string.Format("{0:0.00}", bsDetail.Rate);
                // Line amounts are sign-flipped: a remote detail total of 150 becomes "-150.00",
                // and one of -150 becomes "150.00".
                lineItem.Amount = string.Format("{0:0.00}", bsDetail.TotalAmount * -1);
                lineItem.ClassId = bsDetail.AccountingClassMappingExternalValue;
                lineItem.Description = bsDetail.Description;

                qbCreditMemo.LineItems.Add(lineItem);
            }

            return qbCreditMemo;
        }

        /// <summary>
        /// Fills an InQB received payment from a remote payment. An InQBException while setting
        /// fields is shown, and the partly filled object is still returned.
        /// </summary>
        public static nsoftware.InQB.Receivepayment CreateQbPaymentFromBs(nsoftware.InQB.Receivepayment qbPayment, Payment.ApiResult bsPayment)
        {
            try
            {
                qbPayment.CustomerId = bsPayment.FamilyMappingExternalValue;
                qbPayment.PaymentMethodId = bsPayment.JalmeVoPaymentMethodValue;
                qbPayment.DepositToAccountId = bsPayment.DepositToAccountValue;
                qbPayment.Memo = bsPayment.PaymentMemo;
                qbPayment.TransactionDate = bsPayment.PaymentDate;
                qbPayment.RefNumber = bsPayment.PaymentReference;
                // Without an AR mapping, the account is chosen by the name "Accounts Receivable".
                string ar_account = Global.bsAccountMappings.GetMappingValueByName("AR_ACCOUNT_ACCOUNTS_RECEIVABLE");
                if (!string.IsNullOrEmpty(ar_account))
                {
                    qbPayment.ARAccountId = ar_account;
                }
                else
                {
                    qbPayment.ARAccountName = "Accounts Receivable";
                }
                qbPayment.Amount = string.Format("{0:0.00}", bsPayment.Amount);
                // Smart auto-apply is set, and each remote application is also listed explicitly
                // by invoice id and amount.
                qbPayment.AutoApply = ReceivepaymentAutoApplies.aaSmart;
                foreach (var bsApplied in bsPayment.Children)
                {
                    var appliedTo = new AppliedTo();
                    // Each application points at the QuickBooks invoice id stored on the remote
                    // child.
                    appliedTo.RefId = bsApplied.InvoiceMappingExternalValue.ToString();
                    appliedTo.PaymentAmount = string.Format("{0:0.00}", bsApplied.Amount);
                    qbPayment.AppliedTo.Add(appliedTo);
                }
            }
            catch (InQBException ex)
            {
                MessageBox.Show(ex.Message);
            }
            return qbPayment;
        }

        /// <summary>
        /// Builds journal lines from the remote payment's children, each tagged with the family's
        /// QuickBooks entity id. InQB errors are shown, and the partial entry is returned.
        /// </summary>
        public static nsoftware.InQB.Journalentry CreateQbJournalEntryFromBs(nsoftware.InQB.Journalentry qbJournalEntry, Payment.ApiResult bsJournalEntry)
        {
            try
            {
                qbJournalEntry.RefNumber = bsJournalEntry.PaymentReference;
                qbJournalEntry.TransactionDate = bsJournalEntry.PaymentDate;
                foreach (var bsAccount in bsJournalEntry.Children)
                {
                    var jLine = new JournalLine();
                    // Only the exact text "Debit" makes a debit line. Any other value, including
                    // null or "debit", makes a credit.
                    jLine.LineType = bsAccount.JournalEntryCreditOrDebit == "Debit" ? JournalLineTypes.Debit : JournalLineTypes.Credit;
                    jLine.AccountId = bsAccount.JournalEntryAccount;
                    jLine.EntityId = bsJournalEntry.FamilyMappingExternalValue;
                    // The sign is dropped because the line type carries the direction: both -40
                    // and 40 become "40.00".
                    jLine.Amount = bsAccount.Amount > 0 ? string.Format("{0:0.00}", bsAccount.Amount) : string.Format("{0:0.00}", bsAccount.Amount * -1);
                    jLine.Memo = bsAccount.Note;
                    qbJournalEntry.JournalLines.Add(jLine);
                }
            }
            catch (InQBException ex)
            {
                MessageBox.Show(ex.Message);
            }
            return qbJournalEntry;
        }

        /// <summary>
        /// Builds a deposit from a remote payment batch. For an AmountType of "Refund", the two
        /// mapped accounts swap roles: the deposit goes to the from-account and each line draws on
        /// the to-account. Any other type uses them the other way round.
        /// </summary>
        public static nsoftware.InQB.Deposit CreateDepositFromBs(nsoftware.InQB.Deposit qbDeposit, ExternalPaymentBatch.ApiResult bsBatch)
        {
            try
            {
                qbDeposit.DepositToAccountId = bsBatch.AmountType != "Refund" ? bsBatch.DepositToAccountValue : bsBatch.DepositFromAccountValue;
                qbDeposit.Memo = bsBatch.DepositMemo;
                var depositDate = bsBatch.DepositDate;
                // The date is written in the current culture's short date format.
                qbDeposit.TransactionDate = depositDate.ToShortDateString();
                foreach (var child in bsBatch.Children)
                {
                    var lineItem = new DepositLine();
                    lineItem.EntityId = child.FamilyMappingExternalValue;
                    lineItem.AccountId = bsBatch.AmountType != "Refund" ? bsBatch.DepositFromAccountValue : bsBatch.DepositToAccountValue;
                    // Amounts are made positive, as in the journal lines: both -25 and 25 give
                    // "25.00".
                    lineItem.Amount = child.Amount > 0 ? string.Format("{0:0.00}", child.Amount) : string.Format("{0:0.00}", child.Amount * -1);
                    // The line memo joins the family name and the payment date, and the remote
                    // transaction id goes into the check number field.
                    lineItem.Memo = child.FamilyName + ": " + child.PaymentDate;
                    lineItem.CheckNumber = child.TransactionId;
                    qbDeposit.DepositLineItems.Add(lineItem);
                }
            }
            catch (InQBException ex)
            {
                MessageBox.Show(ex.Message);
            }
            return qbDeposit;
        }

        #endregion

        #region Connections

        public static bool ConnectToQb(Objsearch ObjSearch, QbSyncSettings Settings)
        {
            return true;
        }

        /// <summary>
        /// Confirms that a chosen company file exists on disk, and tells the user when it does not.
        /// </summary>
        public static bool CheckQbFile(string newFile)
        {
            if (File.Exists(newFile))
            {
                return true;
            }
            else
            {
                MessageBox.Show("File not found. Please try again.");
                return false;
            }
        }

        #endregion

        #region Qb Item Functions

        /// <summary>
        /// Returns the QuickBooks id of the terms entry with the given name, creating the entry
        /// when the lookup by name throws. If creating also fails, the empty string comes back and
        /// callers leave the terms unset.
        /// </summary>
        public static string GetOrCreateQbTerms(string terms)
        {
            var returnRefId = "";
            if (string.IsNullOrEmpty(terms))
            {
                // An empty name is replaced by a fixed default name before the lookup.
                terms = "JalmeVo Terms";
            }
            var qbList = new nsoftware.InQB.Qblists();
            qbList.ListType = QblistsListTypes.ltTerms;
            try
            {
                qbList.GetByName(terms);
                returnRefId = qbList.RefId;
            }
            catch (Exception)
            {
                // Any exception from the lookup, not only a not-found one, leads to an add
                // attempt.
                try
                {
                    var qbWrite = new nsoftware.InQB.Qblists();
                    qbWrite.ListType = QblistsListTypes.ltTerms;
                    qbWrite.QBName = terms;
                    qbWrite.Add();
                    returnRefId = qbWrite.RefId;
                }
                catch (Exception)
                {
                }
            }
            return returnRefId;
        }

        #endregion

        #region Misc Operations

        public static void KeepQbAlive(QbSyncSettings Settings)
        {
        }

        /// <summary>
        /// Tries to fill a grid row's QuickBooks reference from the remote title. An exact name
        /// search runs first. When it returns null for customers, credit memos or item types, a
        /// contains search replaces it and the match is marked partial. The first result's id goes
        /// into the ddlExternalValue cell only as setLevel allows, and the row is colored and given
        /// a status. Returns 1 when any result was found, and 0 for no match or an error.
        /// </summary>
        public static int AutoSetItem(string ParentTitle, string ParentTitleFull, DataGridViewRow currentRow, ObjsearchQueryTypes QueryType, int setLevel)
        {
            // The grid must have columns named ddlExternalValue and MappingExternalTitle, since
            // the cells are looked up by column name.
            var newCell = currentRow.Cells["ddlExternalValue"];
            var itemCell = currentRow.Cells["MappingExternalTitle"];
            var rowColor = new Color();
            var rowStatus = "";
            int resultCode = 1;

            try
            {
                var qbName = ParentTitle;
                Objsearch ObjSearch = new Objsearch();
                if (!string.IsNullOrEmpty(Global.qbXmlVersion.highestVersion))
                {
                    ObjSearch.QBXMLVersion = Global.qbXmlVersion.highestVersion;
                }

                //First try to pull it based on the exact search, if this fails, search option value by contains.
                rowColor = Color.LightGreen;
                // The status and color start as an exact match, and each later branch overwrites
                // them.
                rowStatus = "Exact match found!";

                ObjSearch = DoQbSearchByName(ObjSearch, QueryType, Global.qbSyncSettings, qbName, true);
                // The fallback runs only on a null result. An exact search that completes with no
                // results skips it and reaches the no-match branch below.
                if (ObjSearch == null & QueryType != ObjsearchQueryTypes.qtInvoice && QueryType != ObjsearchQueryTypes.qtReceivepayment && QueryType != ObjsearchQueryTypes.qtJournalentry && QueryType != ObjsearchQueryTypes.qtDeposit)
                {
                    ObjSearch = new Objsearch();
                    ObjSearch = DoQbSearchByName(ObjSearch, QueryType, Global.qbSyncSettings, qbName, false);
                    rowColor = Color.LightCyan;
                    rowStatus = "Single Partial Match Found";
                    resultCode = 2;
                }

                // A null here comes from the fallback search, or from the exact search for the
                // transaction types; both count as no match.
                if (ObjSearch == null || ObjSearch.Results.Count < 1)
                {
                    rowColor = Color.Cornsilk;
                    rowStatus = "No match found";
                    resultCode = 0;
                    SetRowStatus(currentRow, newCell, rowStatus, rowColor);
                    return 0;
                }
                else
                {
                    var qbRefId = "";
                    // The id is read by loading the first result's raw response into the InQB
                    // class for the query type. Employees and all other types go through Item.
                    if (QueryType == ObjsearchQueryTypes.qtInvoice)
                    {
                        var qbInvoice = new nsoftware.InQB.Invoice();
                        qbInvoice.QBResponseAggregate = ObjSearch.Results[0].Aggregate;
                        qbRefId = qbInvoice.RefId;
                    }
                    else if (QueryType == ObjsearchQueryTypes.qtCreditmemo)
                    {
                        var qbCreditmemo = new nsoftware.InQB.Creditmemo();
                        qbCreditmemo.QBResponseAggregate = ObjSearch.Results[0].Aggregate;
                        qbRefId = qbCreditmemo.RefId;
                    }
                    else if (QueryType == ObjsearchQueryTypes.qtReceivepayment)
                    {
                        var qbReceiveplayment = new nsoftware.InQB.Receivepayment();
                        qbReceiveplayment.QBResponseAggregate = ObjSearch.Results[0].Aggregate;
                        qbRefId = qbReceiveplayment.RefId;
                    }
                    else if (QueryType == ObjsearchQueryTypes.qtCustomer)
                    {
                        var qbCustomer = new nsoftware.InQB.Customer();
                        qbCustomer.QBResponseAggregate = ObjSearch.Results[0].Aggregate;
                        qbRefId = qbCustomer.RefId;
                    }
                    else if (QueryType == ObjsearchQueryTypes.qtEmployee)
                    {
                        var qbEmployee = new nsoftware.InQB.Item();
                        qbEmployee.QBResponseAggregate = ObjSearch.Results[0].Aggregate;
                        qbRefId = qbEmployee.RefId;
                    }
                    else
                    {
                        var item = new nsoftware.InQB.Item();
                        item.QBResponseAggregate = ObjSearch.Results[0].Aggregate;
                        qbRefId = item.RefId;
                        // For items, the matched QuickBooks name is also copied into the title
                        // cell.
                        itemCell.Value = item.ItemName;
                    }

                    // With one result, setLevel decides: 1 accepts only an exact match, 2 only a
                    // partial one, 3 either, and 5 any. Other levels, such as 4, write nothing.
                    // Example: a single contains-search hit with setLevel 1 keeps the row's
                    // current value, but the row is still colored as a partial match.
                    if (ObjSearch.Results.Count == 1)
                    {
                        var set = false;
                        switch (setLevel)
                        {
                            case 1:
                                if (resultCode == 1)
                                {
                                    set = true;
                                }
                                break;
                            case 2:
                                if (resultCode == 2)
                                {
                                    set = true;
                                }
                                break;
                            case 3:
                                if (resultCode == 1 || resultCode == 2)
                                {
                                    set = true;
                                }
                                break;
                            case 5:
                                set = true;
                                break;
                        }

                        if (set)
                        {
                            newCell.Value = qbRefId;
                        }
                    }
                    else
                    {
                        // Several results are always reported as multiple matches, even from an
                        // exact search. Only a setLevel above 3 then takes the first result's id.
                        if (setLevel > 3)
                        {
                            newCell.Value = qbRefId;
                        }
                        rowColor = Color.LightSkyBlue;
                        rowStatus = "Multiple Partial Matches Found";
                        resultCode = 4;
                    }
                }

                SetRowStatus(currentRow, newCell, rowStatus, rowColor);

                // resultCode only steers the setLevel choice; callers see 1 whenever a result was
                // found.
                return 1;
            }
            catch (Exception e)
            {
                // The full exception text is shown, the row is given an error status and 0 is
                // returned.
                MessageBox.Show(e.ToString());
                newCell.Style.BackColor = Color.LightPink;
                rowStatus = "Error thrown";
                resultCode = 0;
                SetRowStatus(currentRow, newCell, rowStatus, rowColor);
                return 0;
            }
        }

        #endregion

        #region DataGrid

        /// <summary>
        /// Colors the whole row and the given cell, and writes the status into the txtStatus
        /// column.
        /// </summary>
        public static void SetRowStatus(DataGridViewRow currentRow, DataGridViewCell Cell, string status, Color color)
        {
            currentRow.DefaultCellStyle.BackColor = color;
            Cell.Style.BackColor = color;
            var txtStatusCell = currentRow.Cells["txtStatus"];
            if (txtStatusCell != null) txtStatusCell.Value = status;
        }

        /// <summary>
        /// Sets a checkbox column on every row to select, except that rows whose allowColumn value
        /// reads "False" are always cleared. For example, selecting all checks the rows whose allow
        /// cell is True and unchecks those where it is False. A failing row does not stop the loop;
        /// only the last error message is kept, and it is shown once at the end.
        /// </summary>
        public static void SetSelect(DataGridView dataGridView, string column, bool select, string allowColumn = "")
        {
            var errors = "";
            var hasErrors = false;
            foreach (DataGridViewRow dvRow in dataGridView.Rows)
            {
                try
                {
                    var selectCell = dvRow.Cells[column];
                    var setSelect = select;
                    if (!string.IsNullOrEmpty(allowColumn))
                    {
                        var checkCell = dvRow.Cells[allowColumn];
                        // The check compares text, so a null allow cell throws and is counted as
                        // an error for that row.
                        if (checkCell.Value.ToString() == "False")
                        {
                            setSelect = false;
                        }
                    }
                    selectCell.Value = setSelect;
                }
                catch (Exception e)
                {
                    errors = e.Message;
                    hasErrors = true;
                }
            }
            if (hasErrors) MessageBox.Show(errors, "Oops");
        }

        /// <summary>
        /// Collects errors, warnings and info lines during a run and formats them for display or
        /// the log. Level 1, the default, marks an error. Any level below 2 sets WasSuccessful to
        /// false for good, since nothing sets it back to true.
        /// </summary>
        public class Validation
        {
            public List<KeyValuePair<string, int>> ExceptionsAndWarnings { get; set; } = new List<KeyValuePair<string, int>>();
            public List<string> InfoList { get; set; } = new List<string>();
            public bool WasSuccessful { get; private set; } = true;

            public void Add(string Message, int Level = 1)
            {
                ExceptionsAndWarnings.Add(new KeyValuePair<string, int>(Message, Level));
                if (Level < 2)
                {
                    WasSuccessful = false;
                }
            }

            public void AddInfo(string Message)
            {
                InfoList.Add(Message);
            }

            /// <summary>
            /// Formats the numbered issue list, or returns an empty string when there are no
            /// issues. Example: Add("x") then Add("y", 2) gives "There were issues:", then "1.
            /// ERROR: x" and "2. WARNING: y" on separate lines, and finally "WAS SUCCESSFUL:
            /// False".
            /// </summary>
            public string Results()
            {
                if (ExceptionsAndWarnings.Count > 0)
                {
                    int counter = 1;
                    // The heading is singular for one issue and plural otherwise.
                    string tense = ExceptionsAndWarnings.Count < 2 ? "There was an issue" : "There were issues";
                    var message = tense + ":\r\n";
                    foreach (var item in ExceptionsAndWarnings)
                    {
                        // Only level 1 is labeled ERROR; every other level, including 0, prints as
                        // WARNING.
                        var text = item.Value == 1 ? "ERROR" : "WARNING";
                        message += string.Format("\r\n{0}. {1}: {2}", counter, text, item.Key);
                        counter++;
                    }
                    message += string.Format("\r\n\r\nWAS SUCCESSFUL: {0}", WasSuccessful);
                    return message;
                }
                else
                {
                    return "";
                }
            }

            /// <summary>
            /// Formats the info lines as a numbered list with a count heading and the success flag,
            /// or returns an empty string when there are none.
            /// </summary>
            public string GetInfo()
            {
                if (InfoList.Count > 0)
                {
                    string message = string.Format("There are {0} items in the Info List:\r\n", InfoList.Count);
                    for (int i = 0; i < InfoList.Count; i++)
                    {
                        message += string.Format("\r\n{0}. {1}", i + 1, InfoList[i]);
                    }
                    message += string.Format("\r\n\r\nWAS SUCCESSFUL: {0}", WasSuccessful);
                    return message;
                }
                else
                {
                    return "";
                }
            }

            /// <summary>
            /// Writes the issue list and, unless IgnoreInfo is set, the info list as separate log
            /// entries. An empty result still produces an entry holding only the timestamp.
            /// </summary>
            public void Log(bool IgnoreInfo = false)
            {
                Helper.Log(Results());
                if (!IgnoreInfo)
                {
                    Helper.Log(GetInfo());
                }
            }
        }
        #endregion
    }
}
