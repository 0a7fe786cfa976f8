/*
 * A dialog that maps QuickBooks accounts, terms, customers and items to named settings and saves
 * the choices to a remote API. The constructor loads the stored mappings and then queries
 * QuickBooks through InQB Objsearch into four DataTables. Each combo box is bound to its own copy
 * of one of those tables, and the stored mapping is preselected by using the combo box's Name as
 * the mapping key. Search buttons pick the row whose Title exactly equals a default name. Build
 * buttons create the record in QuickBooks, add a row to the master table, rebind the combo box and
 * select the new row. Save posts only the combo boxes whose selection differs from the stored
 * mapping, so renaming a combo control changes its key.
 */
using nsoftware.InQB;
using Galsanex.Platform.Web.Api;
using Galsanex.Platform.Application;
using System.Windows.Forms;
using System;
using System.Data;
using System.Collections.Generic;
using JalmeVo.Integrations.Tools.QuickBooks.Win.Properties;
using JalmeVo.Integrations.Tools.QuickBooks.Win.Code;
using RestSharp;

namespace JalmeVo.Integrations.Tools.QuickBooks.Win.Forms
{

    public partial class frmAccountMapping : Form
    {
        public bool includeInactive { get; set; }

        /// <summary>
        /// Master table of every account, active or not. PopulateAccounts replaces it and
        /// AddAccount adds rows after a create; combo boxes bind to copies, so the row filter set
        /// for one box leaves the others alone.
        /// </summary>
        public DataTable dtAccounts { get; set; }
        public DataTable dtTerms { get; set; }
        public DataTable dtCustomers { get; set; }
        public DataTable dtPaymentMethods { get; set; }


        /// <summary>
        /// These default names are matched exactly against the Title column by the search buttons
        /// and are used as the record names by the build buttons. An inactive record's Title
        /// carries an "INACTIVE: " prefix, so it won't match.
        /// </summary>
        public string DefaultJalmeVoUndepositedECheck { get { return "JalmeVo Undeposited (eCheck)"; } }
        public string DefaultJalmeVoHoldingECheck { get { return "JalmeVo Holding (eCheck)"; } }
        public string DefaultJalmeVoUndepositedCreditCard { get { return "JalmeVo Undeposited (Credit Card"; } }
        public string DefaultJalmeVoHoldingCreditCard { get { return "JalmeVo Holding (Credit Card)"; } }
        public string DefaultJalmeVoUndepositedOther { get { return "Undeposited Funds"; } }
        /// <summary>
        /// Passed to CreateNewAccount as the Description of the account that the matching build
        /// button creates.
        /// </summary>
        public string DefaultJalmeVoUndepositedECheckDescription { get { return "Account to hold eCheck JalmeVo payments until they are run through batches."; } }
        public string DefaultJalmeVoUndepositedCreditCardDescription { get { return "Account to hold JalmeVo Credit Card JalmeVo payments until they are run through batches."; } }
        public string DefaultJalmeVoUndepositedOtherDescription { get { return "Account to hold Other JalmeVo payments (checks and misc.) until they are run through batches."; } }
        public string DefaultJalmeVoHoldingECheckDescription { get { return "ACH/eChecks through JalmeVo that have posted to the virtual holding account with Authorize.net but have not yet posted to the bank."; } }
        public string DefaultJalmeVoHoldingCreditCardDescription { get { return "Credit Cards through JalmeVo that have posted to the virtual holding account with the Authorize.net Partner but have not yet posted to the bank."; } }
        public string DefaultJalmeVoHoldingOtherDescription { get { return "Checks and other offline payments through JalmeVo that are waiting for actual payment to arrive."; } }
        /// <summary>
        /// Name used when searching for or creating the terms list entry for TERMS_OVERRIDE.
        /// </summary>
        public string DefaultJalmeVoDefaultTerms { get { return "JalmeVo Terms"; } }
        /// <summary>
        /// Name of the payment method created by its build button, and the Title searched for in
        /// the items table.
        /// </summary>
        public string DefaultJalmeVoPaymentMethod { get { return "JalmeVo Online Payment"; } }
        /// <summary>
        /// Customer name that the UNKNOWN_CUSTOMER search and build buttons use.
        /// </summary>
        public string DefaultUnknownCustomer { get { return "UNKNOWN"; } }

        /// <summary>
        /// InitializeComponent must run first so the combo boxes exist. The mappings must be loaded
        /// before PopulateComboBoxes, because SetAccountCombo and SetCombo read
        /// Global.bsAccountMappings to choose each initial selection.
        /// </summary>
        public frmAccountMapping()
        {
            InitializeComponent();

            Global.qbXmlVersion.Load();
            Global.bsAccountMappings.Load();

            PopulateComboBoxes();

            Icon = Resources.JalmeVo_Icon;
        }

        #region Populate Combo Boxes

        // ---------- Begin ---------- \\
        // ========== combo box functions
        private void PopulateComboBoxes()
        {
            // The tables must all be built before any combo is bound; each Populate method catches
            // and shows its own InQB errors.
            try
            {
                PopulateAccounts();
                PopulateTerms();
                PopulateCustomers();
                PopulatePaymentMethods();

                //120608 (QBD 7.0) - preset some known/default settings
                SetAccountCombo(AR_ACCOUNT_ACCOUNTS_RECEIVABLE, AccountTypeTypes.atAccountsReceivable);
                // All five Other Current Asset boxes use the same type filter, but each gets a
                // separate copy of dtAccounts and its own stored selection.
                SetAccountCombo(OCA_ACCOUNT_PAYMENTS_ECHECK, AccountTypeTypes.atOtherCurrentAsset);
                SetAccountCombo(OCA_ACCOUNT_PAYMENTS_CREDIT_CARD, AccountTypeTypes.atOtherCurrentAsset);
                SetAccountCombo(OCA_ACCOUNT_PAYMENTS_OTHER, AccountTypeTypes.atOtherCurrentAsset);
                SetAccountCombo(OCA_ACCOUNT_HOLDING_ECHECK, AccountTypeTypes.atOtherCurrentAsset);
                SetAccountCombo(OCA_ACCOUNT_HOLDING_CREDIT_CARD, AccountTypeTypes.atOtherCurrentAsset);
                SetAccountCombo(DEFAULT_BANK_ACCOUNT, AccountTypeTypes.atBank);

                // Terms, customers and items are bound without a type filter or sort.
                SetCombo(TERMS_OVERRIDE, dtTerms);

                SetCombo(UNKNOWN_CUSTOMER, dtCustomers);
                SetCombo(JALMEVO_PAYMENT_METHOD, dtPaymentMethods);

            }
            catch (InQBException ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void PopulateAccounts()
        {
            try
            {
                // The search includes inactive records (asAll); AddAccount marks them in the title
                // instead of leaving them out.
                var qbSearch = new Objsearch();
                qbSearch.QueryType = ObjsearchQueryTypes.qtAccount;

                qbSearch.SearchCriteria.ActiveStatus = TActiveStatus.asAll;
                qbSearch.Search();

                // The table is rebuilt on each call. Its columns are untyped, so every value is
                // stored as text.
                dtAccounts = new DataTable();
                dtAccounts.Columns.Add("RefId");
                dtAccounts.Columns.Add("Title");
                dtAccounts.Columns.Add("TitleFull");
                dtAccounts.Columns.Add("AccountName");
                dtAccounts.Columns.Add("ParentName");
                dtAccounts.Columns.Add("AccountType");
                dtAccounts.Columns.Add("AccountTypeFriendly");
                dtAccounts.Columns.Add("IsActive");

                foreach (ObjSearchResult result in qbSearch.Results)
                {
                    // The Account wrapper is filled from the result's aggregate so that AddAccount
                    // can read typed properties from it.
                    var item=new Account();
                    item.QBResponseAggregate = result.Aggregate;

                    AddAccount(item);

                }
            }
            catch (InQBException ex)
            {
                MessageBox.Show(ex.Message);
            }


        }

        /// <summary>
        /// Builds the display titles for one account. For example, atOtherCurrentAsset loses its
        /// "at" prefix to become OtherCurrentAsset, and Helper.SplitOnCap is then applied to that.
        /// TitleFull is the friendly type, then ": ", then the account name.
        /// </summary>
        private void AddAccount(Account account)
        {
            string accountTypeFriendly = account.AccountType.ToString();
            if (accountTypeFriendly.StartsWith("at")) { accountTypeFriendly = accountTypeFriendly.Remove(0, 2); }
            accountTypeFriendly = Helper.SplitOnCap(accountTypeFriendly);

            string accountTitle = account.AccountName ?? "";
            string accountTitleFull = accountTypeFriendly + ": " + account.AccountName;
            // Only the text "0" marks an account inactive. An empty value or any other value
            // leaves both titles unprefixed.
            string isActive = Helper.GetConfig(account, "IsActive");

            if (!string.IsNullOrEmpty(isActive) && isActive == "0")
            {
                accountTitle = "INACTIVE: " + accountTitle;
                accountTitleFull = "INACTIVE: " + accountTitleFull;
            }


            DataRow r = dtAccounts.NewRow();
            r["RefId"] = account.RefId;
            r["Title"] = accountTitle;
            r["TitleFull"] = accountTitleFull;
            r["AccountName"] = account.AccountName;
            r["ParentName"] = account.ParentName;
            // The AccountType column holds the enum name as text, such as atBank, which is what
            // SetAccountCombo's row filter compares against.
            r["AccountType"] = account.AccountType;
            r["AccountTypeFriendly"] = accountTypeFriendly;
            r["IsActive"] = account.IsActive;
            dtAccounts.Rows.Add(r);
        }

        /// <summary>
        /// Fills dtTerms from two list queries on one Objsearch object: standard terms first, then
        /// date-driven terms. Both kinds of term share the same columns and are told apart only by
        /// the Title prefix.
        /// </summary>
        private void PopulateTerms()
        {
            try
            {
                dtTerms = new DataTable();
                dtTerms.Columns.Add("RefId");
                dtTerms.Columns.Add("Title");
                dtTerms.Columns.Add("AccountName");
                dtTerms.Columns.Add("ParentName");
                dtTerms.Columns.Add("ListType");
                dtTerms.Columns.Add("IsActive");



                var qbSearch = new Objsearch();
                qbSearch.QueryType = ObjsearchQueryTypes.qtList;
                qbSearch.SpecialQueryType = "StandardTerms";
                qbSearch.SearchCriteria.ActiveStatus = TActiveStatus.asAll;
                qbSearch.Search();

                foreach (ObjSearchResult result in qbSearch.Results)
                {
                    var item = new Qblists();
                    item.QBResponseAggregate = result.Aggregate;

                    string title = item.QBName;
                    string isActive = Helper.GetConfig(item, "IsActive");
                    // For example, an inactive standard term named Net 30 gets the Title
                    // "INACTIVE: Net 30".
                    if (!string.IsNullOrEmpty(isActive) && isActive == "0") { title = "INACTIVE: " + title; }


                    AddTerm(item, title);
                }

                // Reset clears the first query's settings and results before the object is reused
                // for the date-driven query.
                qbSearch.Reset();

                qbSearch.QueryType = ObjsearchQueryTypes.qtList;
                qbSearch.SpecialQueryType = "DateDrivenTerms";
                qbSearch.SearchCriteria.ActiveStatus = TActiveStatus.asAll;
                qbSearch.Search();


                foreach (ObjSearchResult result in qbSearch.Results)
                {
                    var item = new Qblists();
                    item.QBResponseAggregate = result.Aggregate;

                    string title = "DATE-DRIVEN: " + item.QBName;
                    string isActive = Helper.GetConfig(item, "IsActive");
                    // The date-driven prefix always comes first, so an inactive Net 15 becomes
                    // "DATE-DRIVEN: INACTIVE: Net 15".
                    if (!string.IsNullOrEmpty(isActive) && isActive == "0") { title = "DATE-DRIVEN: INACTIVE: " + item.QBName; }

                    AddTerm(item, title);

                }

            }
            catch (InQBException ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The caller supplies the display title. CreateAndSetDefaultTerms passes the bare name, so
        /// a newly created term has no prefix.
        /// </summary>
        private void AddTerm(Qblists term, string title)
        {
            DataRow r = dtTerms.NewRow();
            r["RefId"] = term.RefId;
            r["Title"] = title;
            r["AccountName"] = term.QBName;
            r["ParentName"] = term.ParentName;
            r["ListType"] = term.ListType;
            r["IsActive"] = term.IsActive;
            dtTerms.Rows.Add(r);
        }

        /// <summary>
        /// Loads every customer, active or inactive, into a three-column table. Unlike accounts,
        /// inactive customers get no prefix in their title.
        /// </summary>
        private void PopulateCustomers()
        {
            try
            {
                var qbSearch = new Objsearch();
                qbSearch.QueryType = ObjsearchQueryTypes.qtCustomer;

                qbSearch.SearchCriteria.ActiveStatus = TActiveStatus.asAll;
                qbSearch.Search();

                dtCustomers = new DataTable();
                dtCustomers.Columns.Add("RefId");
                dtCustomers.Columns.Add("Title");
                dtCustomers.Columns.Add("IsActive");

                foreach (ObjSearchResult result in qbSearch.Results)
                {
                    var item = new Customer();
                    item.QBResponseAggregate = result.Aggregate;

                    AddCustomer(item);
                }
            }
            catch (InQBException ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        private void AddCustomer(Customer customer)
        {
            DataRow r = dtCustomers.NewRow();

            r["RefId"] = customer.RefId;
            // A sub-customer's title is "Parent:Name". For example, parent North with customer
            // Store 2 gives "North:Store 2"; with no parent, only the name is used.
            r["Title"] = !string.IsNullOrEmpty(customer.ParentName) ? customer.ParentName + ":" + customer.CustomerName : customer.CustomerName;
            r["IsActive"] = customer.IsActive;

            dtCustomers.Rows.Add(r);
        }


        /// <summary>
        /// Fills the table for JALMEVO_PAYMENT_METHOD from an item query, not from a payment method
        /// list.
        /// </summary>
        private void PopulatePaymentMethods()
        {
            try
            {
                var qbSearch = new Objsearch();
                qbSearch.QueryType = ObjsearchQueryTypes.qtItem;

                qbSearch.SearchCriteria.ActiveStatus = TActiveStatus.asAll;
                qbSearch.Search();

                dtPaymentMethods = new DataTable();
                dtPaymentMethods.Columns.Add("RefId");
                dtPaymentMethods.Columns.Add("Title");
                dtPaymentMethods.Columns.Add("TitleFull");
                dtPaymentMethods.Columns.Add("AccountName");
                dtPaymentMethods.Columns.Add("ParentName");
                dtPaymentMethods.Columns.Add("AccountType");
                dtPaymentMethods.Columns.Add("AccountTypeFriendly");
                dtPaymentMethods.Columns.Add("IsActive");

                foreach (ObjSearchResult result in qbSearch.Results)
                {
                    var item = new Item();
                    item.QBResponseAggregate = result.Aggregate;

                    AddPaymentMethods(item);

                }
            }
            catch (InQBException ex)
            {
                MessageBox.Show(ex.Message);
            }


        }

        /// <summary>
        /// Only RefId and Title are filled in; the other columns declared for this table stay
        /// empty.
        /// </summary>
        private void AddPaymentMethods(Item item)
        {         

            DataRow r = dtPaymentMethods.NewRow();
            r["RefId"] = item.RefId;
            r["Title"] = !string.IsNullOrEmpty(item.ParentName) ? item.ParentName + ":" + item.ItemName : item.ItemName;            
            dtPaymentMethods.Rows.Add(r);
        }
        #endregion

        #region Setting/Getting ComboBoxes

        /// <summary>
        /// Binds one combo box to a copy of dtAccounts limited to a single account type, sorted by
        /// Title, and then restores the stored selection. ValueMember and DisplayMember are set
        /// before DataSource so that the binding picks them up.
        /// </summary>
        private void SetAccountCombo(ComboBox comboBox, AccountTypeTypes AccountType)
        {
            comboBox.ValueMember = "RefId";
            comboBox.DisplayMember = "Title";

            // For example, atBank produces the filter AccountType = 'atBank'.
            string filter = "AccountType = '" + AccountType.ToString() + "'";

            try
            {
                // A combo box bound to a DataTable shows its DefaultView, so the filter and sort
                // on the copy decide what this box lists.
                comboBox.DataSource = dtAccounts.Copy();
                ((DataTable)comboBox.DataSource).DefaultView.RowFilter = filter;
                ((DataTable)comboBox.DataSource).DefaultView.Sort = "Title";

            }
            catch (System.Exception)
            {
                // If the filter or sort throws, the box falls back to an unfiltered copy that
                // lists every account type.
                comboBox.DataSource = dtAccounts.Copy();
            }


            // The stored mapping is found by the control's Name. A missing or empty value clears
            // the selection; otherwise the stored RefId is selected.
            var mapping = Global.bsAccountMappings.GetMappingByName(comboBox.Name);
            if (mapping == null || string.IsNullOrEmpty(mapping.MappingExternalValue))
            {
                comboBox.SelectedItem = null;
            }
            else
            {
                comboBox.SelectedValue = mapping.MappingExternalValue;
            }
        }

        /// <summary>
        /// Binds the combo box to an unfiltered copy of the given table and restores the stored
        /// selection the same way SetAccountCombo does. Any exception is swallowed, which can leave
        /// the box unbound or with nothing selected.
        /// </summary>
        private void SetCombo(ComboBox comboBox, DataTable dataTable)
        {
            try
            {
                comboBox.ValueMember = "RefId";
                comboBox.DisplayMember = "Title";

                comboBox.DataSource = dataTable.Copy();

                var mapping = Global.bsAccountMappings.GetMappingByName(comboBox.Name);
                if (mapping == null || string.IsNullOrEmpty(mapping.MappingExternalValue))
                {
                    comboBox.SelectedItem = null;
                }
                else
                {
                    comboBox.SelectedValue = mapping.MappingExternalValue;
                }
            }
            catch (System.Exception)
            {


            }


        }




        /// <summary>
        /// Selects the first row whose Title exactly equals defaultValue. Its first column is used
        /// as the value, which is RefId because every table here adds RefId as its first column. An
        /// empty RefId returns silently; no match shows a message instead.
        /// </summary>
        private void AutoSetComboBox(ComboBox comboBox, String defaultValue, DataTable dataTable)
        {
            string selectionFilter = "Title = '" + defaultValue + "'";

            DataRow[] search = dataTable.Select(selectionFilter);
            if (search.Length != 0)
            {

                object refId = search[0].ItemArray[0];
                if (string.IsNullOrEmpty(refId.ToString())) return;
                comboBox.SelectedValue = refId;
            }
            else
            {
                MessageBox.Show("No match found. Try the AutoCreate button", "Try AutoCreate");
            }
        }
        #endregion

        #region Account, Terms, & List Item Creation

        /// <summary>
        /// Creates the account only if dtAccounts has no row with that Title; if one exists, it is
        /// selected. The order AddAccount, then SetAccountCombo, then AutoSetComboBox matters: the
        /// rebind copies dtAccounts, so the new row has to be in it before the copy is made.
        /// </summary>
        private void CreateAndSetAccount(string accountTitle, AccountTypeTypes accountType, ComboBox comboBox, string description)
        {
            //Check if account already exists in the list
            DataRow[] search = dtAccounts.Select("Title = '" + accountTitle + "'");
            if (search.Length != 0)
            {
                MessageBox.Show("The account '" + accountTitle + "' already exists. Selecting it now...");
                AutoSetComboBox(comboBox, accountTitle, dtAccounts);
                return;
            }

            Account newAccount = CreateNewAccount(accountTitle, accountType, description);
            if (newAccount != null)
            {
                AddAccount(newAccount);
                SetAccountCombo(comboBox, accountType);
                AutoSetComboBox(comboBox, accountTitle, dtAccounts);
            }
            else
            {
                MessageBox.Show("Unable to create account '" + accountTitle + "'");
            }

        }

        /// <summary>
        /// Builds an Account of the given type and adds it to QuickBooks. The qbXML version is
        /// raised to the highest the connection reports, but only when GetConfig returns a
        /// non-empty value. On an InQB error it shows the message and returns null, which
        /// CreateAndSetAccount treats as failure.
        /// </summary>
        public Account CreateNewAccount(String accountTitle, AccountTypeTypes accountType, string description = "")
        {
            try
            {
                var account = new Account();
                account.AccountType = accountType;
                account.AccountName = accountTitle;
                account.Description = description;

                //160609 (QBD 2018) - set to highest permitted QBXML version
                string maxVersion = Helper.GetConfig(account, "GetHighestVersion");
                if(!string.IsNullOrEmpty(maxVersion)) account.QBXMLVersion = maxVersion;

                account.Add();

                return account;

            }
            catch (InQBException ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Same check, create, add and select order as CreateAndSetAccount, but for a terms list
        /// entry. On success it returns; on an InQB error both the error and a manual-creation
        /// message are shown.
        /// </summary>
        private void CreateAndSetDefaultTerms(String defaultTerms, ComboBox comboBox)
        {
            //Check if account already exists in the list
            DataRow[] search = dtTerms.Select("Title = '" + defaultTerms + "'");
            if (search.Length != 0)
            {
                MessageBox.Show("The account '" + defaultTerms + "' already exists. Selecting it now...");
                AutoSetComboBox(comboBox, defaultTerms, dtTerms);
                return;
            }


            // The existence check only looks at Titles, so a date-driven or inactive entry with
            // this name is not found, because its Title carries a prefix.
            var list = new Qblists();
            list.ListType = QblistsListTypes.ltTerms;
            list.TermsDueDay = 500;
            list.QBName = defaultTerms;
            try
            {
                list.Add();
                AddTerm(list, defaultTerms);
                SetCombo(comboBox, dtTerms);
                AutoSetComboBox(comboBox, defaultTerms, dtTerms);
                return;
            }
            catch (InQBException ex)
            {
                MessageBox.Show(ex.Message);
            }

            MessageBox.Show("Unable to create account new Term '" + defaultTerms + ".' You will need to create one manually in QuickBooks under\r\nLists > Customer & Vendor Profile Lists > Terms Lists.", "Please MANUALLY create new List called: '" + defaultTerms + "'");
        }
        #endregion
        #region Buttons

        #region Get Values
        /// <summary>
        /// The receivable lookup uses a fixed name and searches every account row, not only
        /// receivable ones.
        /// </summary>
        private void btnAutoSetInvoice_Click(object sender, EventArgs e)
        {
            AutoSetComboBox(AR_ACCOUNT_ACCOUNTS_RECEIVABLE, "Accounts Receivable", dtAccounts);
        }
        /// <summary>
        /// Each setting has a search handler and a build handler that share one default name, so a
        /// record made by the build button can later be found by the search button.
        /// </summary>
        private void btnAutoSetPaymentECheck_Click(object sender, EventArgs e)
        {
            AutoSetComboBox(OCA_ACCOUNT_PAYMENTS_ECHECK, DefaultJalmeVoUndepositedECheck, dtAccounts);
        }
        private void btnCreatePaymentECheck_Click(object sender, EventArgs e)
        {
            CreateAndSetAccount(DefaultJalmeVoUndepositedECheck, AccountTypeTypes.atOtherCurrentAsset, OCA_ACCOUNT_PAYMENTS_ECHECK, DefaultJalmeVoUndepositedECheckDescription);
        }
        private void btnAutoSetPaymentCreditCard_Click(object sender, EventArgs e)
        {
            AutoSetComboBox(OCA_ACCOUNT_PAYMENTS_CREDIT_CARD, DefaultJalmeVoUndepositedCreditCard, dtAccounts);
        }
        private void btnCreatePaymentCreditCard_Click(object sender, EventArgs e)
        {
            CreateAndSetAccount(DefaultJalmeVoUndepositedCreditCard, AccountTypeTypes.atOtherCurrentAsset, OCA_ACCOUNT_PAYMENTS_CREDIT_CARD, DefaultJalmeVoUndepositedCreditCardDescription);
        }
        /// <summary>
        /// Payments (Other) has a search button but no build button.
        /// </summary>
        private void btnAutoSetPaymentOther_Click(object sender, EventArgs e)
        {
            AutoSetComboBox(OCA_ACCOUNT_PAYMENTS_OTHER, DefaultJalmeVoUndepositedOther, dtAccounts);
        }
        private void btnAutoSetHoldingECheck_Click(object sender, EventArgs e)
        {
            AutoSetComboBox(OCA_ACCOUNT_HOLDING_ECHECK, DefaultJalmeVoHoldingECheck, dtAccounts);
        }
        private void btnCreateHoldingECheck_Click(object sender, EventArgs e)
        {
            CreateAndSetAccount(DefaultJalmeVoHoldingECheck, AccountTypeTypes.atOtherCurrentAsset, OCA_ACCOUNT_HOLDING_ECHECK, DefaultJalmeVoHoldingECheckDescription);
        }
        private void btnAutoSetHoldingCreditCard_Click(object sender, EventArgs e)
        {
            AutoSetComboBox(OCA_ACCOUNT_HOLDING_CREDIT_CARD, DefaultJalmeVoHoldingCreditCard, dtAccounts);
        }
        private void btnCreateHoldingCreditCard_Click(object sender, EventArgs e)
        {
            CreateAndSetAccount(DefaultJalmeVoHoldingCreditCard, AccountTypeTypes.atOtherCurrentAsset, OCA_ACCOUNT_HOLDING_CREDIT_CARD, DefaultJalmeVoHoldingCreditCardDescription);

        }

        private void btnAutoSetDefaultTerms_Click(object sender, EventArgs e)
        {
            AutoSetComboBox(TERMS_OVERRIDE, DefaultJalmeVoDefaultTerms, dtTerms);
        }

        private void btnCreateDefaultTerms_Click(object sender, EventArgs e)
        {
            CreateAndSetDefaultTerms(DefaultJalmeVoDefaultTerms, TERMS_OVERRIDE);
        }

        #endregion

        #region Set Values

        private void btnCreateUnknownCustomer_Click(object sender, EventArgs e)
        {
            CreateAndSetUnknownCustomer(DefaultUnknownCustomer, UNKNOWN_CUSTOMER);
        }

        /// <summary>
        /// Reuses an existing customer with a matching Title, or otherwise creates one with a fixed
        /// contact name and an empty credit limit, adds it to dtCustomers, rebinds and selects it.
        /// Any exception is swallowed, so a failure shows nothing to the user.
        /// </summary>
        private void CreateAndSetUnknownCustomer(string CustomerName, ComboBox cmbUnknownCustomer)
        {
            try
            {
                DataRow[] search = dtCustomers.Select("Title = '" + CustomerName + "'");
                if (search.Length != 0)
                {
                    MessageBox.Show("The customer '" + CustomerName + "' already exists. Selecting it now...");
                    AutoSetComboBox(cmbUnknownCustomer, CustomerName, dtCustomers);
                    return;
                }

                Customer NewCustomer = new Customer();
                NewCustomer.CustomerName = CustomerName;
                NewCustomer.ContactName = "Unknown Customer";
                NewCustomer.CreditLimit = "";
                NewCustomer.Add();

                AddCustomer(NewCustomer);
                SetCombo(cmbUnknownCustomer, dtCustomers);

                AutoSetComboBox(cmbUnknownCustomer, CustomerName, dtCustomers);

            }
            catch (Exception)
            {

            }
        }

        private void btnAutoSetDefaultCustomer_Click(object sender, EventArgs e)
        {
            AutoSetComboBox(UNKNOWN_CUSTOMER, DefaultUnknownCustomer, dtCustomers);
        }

        /// <summary>
        /// Creates the payment method in QuickBooks only; it doesn't add a row to dtPaymentMethods
        /// or change the JALMEVO_PAYMENT_METHOD selection.
        /// </summary>
        private void btnCreateJalmeVoPaymentMethod_Click(object sender, EventArgs e)
        {
            var payment = new Qblists();

            //modern QB versions don't seem to accept 6.0, which completely hides the payment method, and 7.0 applies xml:space:preserve
            //root element: <PaymentMethodType>Check</PaymentMethodType>
            payment.QBXMLVersion = "7.0"; //170721 - breaks on QBD/POS 18+, only 7.0 doesn't rising the dreaded "xml parsing error"

            payment.ListType = QblistsListTypes.ltPaymentMethod;
            payment.QBName = DefaultJalmeVoPaymentMethod;

            //all lists go to QboList, required in order to append element
            payment.Config("AppendAfter:IsActive=<PaymentMethodType>Check</PaymentMethodType>");

            payment.Add();
        }

        private void btnAutoSetJalmeVoPaymentMethod_Click(object sender, EventArgs e)
        {
            AutoSetComboBox(JALMEVO_PAYMENT_METHOD, DefaultJalmeVoPaymentMethod, dtPaymentMethods);
        }

        #endregion

        /// <summary>
        /// Answering No leaves the form open with the current selections.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("Are you sure you want to cancel and lose any changes?", "Confirm Cancel", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                Close();
            }
        }

        /// <summary>
        /// Mappings are reloaded and the form closed only after a successful save; on failure the
        /// form stays open so that the selections can be changed and saved again.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (SaveToJalmeVo())
            {
                Global.bsAccountMappings.Load();
                Close();
            }
        }

        #endregion

        #region Save Settings

        /// <summary>
        /// Collects one entry for each changed combo box and posts them all in one call. If nothing
        /// changed, no call is made and the method returns true.
        /// </summary>
        private bool SaveToJalmeVo()
        {
            //if no mapping exists, save it
            //if mapping exists but is different, save

            var isSuccess = true;
            var results = new CreateIntegrationMappings.Parameters() { IntegrationMappings = new List<IntegrationMapping.ApiResult>() };
            results.EventNote = "Save Mappings: Integration Mappings";

            AddIntegrationMappingResult(results, AR_ACCOUNT_ACCOUNTS_RECEIVABLE);
            AddIntegrationMappingResult(results, OCA_ACCOUNT_PAYMENTS_ECHECK);
            AddIntegrationMappingResult(results, OCA_ACCOUNT_PAYMENTS_CREDIT_CARD);
            AddIntegrationMappingResult(results, OCA_ACCOUNT_PAYMENTS_OTHER);
            AddIntegrationMappingResult(results, OCA_ACCOUNT_HOLDING_ECHECK);
            AddIntegrationMappingResult(results, OCA_ACCOUNT_HOLDING_CREDIT_CARD);
            AddIntegrationMappingResult(results, TERMS_OVERRIDE);
            AddIntegrationMappingResult(results, DEFAULT_BANK_ACCOUNT);

            AddIntegrationMappingResult(results, UNKNOWN_CUSTOMER);
            AddIntegrationMappingResult(results, JALMEVO_PAYMENT_METHOD);

            if(results.IntegrationMappings.Count > 0)
            {
                var response = Helper.CallAPI("createintegrationmappings", Method.POST, null, null, results, "", "");

                if (response != null)
                {
                    string errors = "";
                    // A non-OK status or a body that doesn't deserialize gives a null result,
                    // which reports the status and returns false.
                    var vrc = response.StatusCode == System.Net.HttpStatusCode.OK ? Newtonsoft.Json.JsonConvert.DeserializeObject<DeserializableVRC>(response.Content ?? "") : null;
                    if (vrc == null)
                    {
                        MessageBox.Show("Error: no valid response from the server (" + response.StatusCode + ")");
                        return false;
                    }
                    // Each error, warning or fatal entry marks the save as failed. The message box
                    // is shown inside the loop with the text built up so far, so with two entries
                    // the second box repeats the first error.
                    foreach (var validationResult in vrc.ExceptionsWarningsAndFatals)
                    {
                        errors += "Error: " + validationResult.Message.Substring(validationResult.Message.IndexOf("ApiResult") + 11) + "\r\n";

                        isSuccess = false;

                        MessageBox.Show(errors);
                    }
                }
            }

            return isSuccess;
        }

        /// <summary>
        /// Adds an entry only when the selection differs from the stored value. For example, if
        /// stored X is still selected, it is skipped. If the selection is cleared, null differs
        /// from X, so an entry with a null Value is sent. With no stored mapping and nothing
        /// selected, null equals null, so it is skipped.
        /// </summary>
        private void AddIntegrationMappingResult(CreateIntegrationMappings.Parameters results, ComboBox comboBox)
        {
            string key = comboBox.Name;
            string value = comboBox.SelectedValue?.ToString();

            //has the selection changed from what is in the datastore or is a new entry with a value
            var mapping = Global.bsAccountMappings.GetMappingByName(key);
            string oldValue = mapping?.MappingExternalValue;

            if (value != oldValue)
            {
                // Title is the combo box's Name, which is the same key GetMappingByName uses when
                // the form loads, so the saved value comes back into this box next time.
                IntegrationMapping.ApiResult r = new IntegrationMapping.ApiResult() { IntegrationCode = "QUICKBOOKS_DESKTOP", Title = key, Key = "RefId", Value = comboBox.SelectedValue?.ToString(), Type = 1 };
                results.IntegrationMappings.Add(r);
            }
        }
        #endregion

        /// <summary>
        /// Explains the Terms Override setting when the question-mark label next to it is clicked.
        /// </summary>
        private void termsHelp_Click(object sender, EventArgs e)
        {

            MessageBox.Show("If selected, ALL invoices will use these Terms (regardless of the Terms from JalmeVo)");
        }
    }
}
