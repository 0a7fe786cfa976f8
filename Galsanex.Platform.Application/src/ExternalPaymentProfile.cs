/*
 * Models saved payment methods, each linked to an external customer profile and through it to a
 * person, with processor IDs that the AuthNet library uses to charge or remove them. The entity
 * holds the stored fields. Its nested App class has the lookups (by person, family, customer
 * profile and transaction detail) and the workflows that charge payment plans and remove a method.
 * PickList builds dropdown entries, CascadingDelete runs before a delete, and Full adds columns
 * that are joined or computed at query time. RunPaymentsForDate and RemovePaymentProfile share a
 * three-state Confirmed flag: null returns a confirmation prompt, false returns without acting,
 * and true does the work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using System.Data.Linq;
using Galsanex.Platform.Application.Datasources;
using System.Transactions;
using Galsanex.Common.Lib;
using Int32 = System.Int32;
using Galsanex.Common.Lib.Validation;
using Validation = Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    [ExternalPaymentProfile.CascadingDelete]
    [GenerateOrder(new[] { "ExternalCustomerProfileID", "Default", "Order" })]
    public partial class ExternalPaymentProfile : GalsanexPlatformObject<ExternalPaymentProfile, tw_ExternalPaymentProfile>
    {
        // Looks the record up by primary key through the App class and returns the plain entity,
        // without the joined columns that Full carries.
        public static ExternalPaymentProfile Get(System.Guid ExternalPaymentProfileID) { return App.Get(ExternalPaymentProfileID); }
        // Builds dropdown items whose values are profile IDs as strings. With a FamilyID argument
        // it lists every family member's profiles. Without one it lists only the logged-in portal
        // person's profiles, filtered by the payment modes on offer.
        public class ExternalPaymentProfilePickList : PickList
        {
            /// <summary>
            /// Value of the Offline item added in the family branch. It is a fixed string, not an
            /// ExternalPaymentProfileID returned by the query.
            /// </summary>
            public const String OFFLINE_PAYMENT_PLAN_GUID = "58b8993e-a2cf-476f-a5ca-0a8a009cc14a";
            public override List<PickListItem> GetItems(object key)
            {
                // The key is read as a ParameterDictionary of named arguments, and its keys choose
                // the branch below.
                var args = key as ParameterDictionary;
                var ret = new List<PickListItem>();
                if (args.ContainsKey("FamilyID"))
                {
                    // A missing FamilyID falls back to Guid.Empty.
                    var fid = args.GetValueOr("FamilyID", System.Guid.Empty);
                    // GetByFamilyID fills only PagedData, so that list is the one walked.
                    var pp = ExternalPaymentProfile.App.GetByFamilyID(fid).PagedData;
                    foreach (var p in pp)
                    {
                        // Family labels name the person. Without a nickname, QuickIdentifier
                        // "1234" and SubType "Visa" for person "A B" give "1234 (Visa) for A B".
                        // With nickname "Work", the label is "Work: for A B".
                        if (String.IsNullOrEmpty(p.Nickname))
                            ret.Add(new PickListItem(String.Format("{0} ({1}) for {2} {3}", p.QuickIdentifier, p.SubType, p.PersonFirstname, p.PersonLastname), p.ExternalPaymentProfileID.ToString()));
                        else
                            ret.Add(new PickListItem(String.Format("{0}: for {1} {2}", p.Nickname, p.PersonFirstname, p.PersonLastname), p.ExternalPaymentProfileID.ToString()));
                    }
                    // The Offline choice is appended only when both AllowOffline and IsPaidOffline
                    // are passed as true. Either one missing counts as false.
                    if (args.GetValueOr("AllowOffline", false) && args.GetValueOr("IsPaidOffline", false))
                    {
                        ret.Add(
                            new PickListItem("Offline", 
                                          ExternalPaymentProfilePickList.OFFLINE_PAYMENT_PLAN_GUID
                                  )
                            );
                    }

                }
                else
                {
                    // Outside the family branch only a portal login counts. With none, the list
                    // stays empty and gets the placeholder item below.
                    var person = Person.App.GetLoggedInPersonIfPortal();
                    if (person != null)
                    {
                        // Defaults used when no PaymentModeOptions are passed: credit cards
                        // allowed, eCheck not.
                        bool AllowCC = true;
                        bool AllowACH = false;

                        if (args.ContainsKey("PaymentModeOptions"))
                        {
                            // The options list is expected whenever the key is present. Its item
                            // values name the modes on offer.
                            var pm = args.GetValueOr<List<PickListItem>>("PaymentModeOptions", null);
                            // An AuthorizeNet mode defers to the AuthNet configuration switches
                            // for both kinds. Otherwise each kind is allowed only if its own value
                            // is listed. Example: options "Credit Card" and "Cash" give AllowCC
                            // true and AllowACH false.
                            if (pm.Where(x => x.Value == "AuthorizeNet").Count() > 0)
                            {
                                if (Common.AuthNet.Lib.AuthNetConfig.AllowCreditCards)
                                    AllowCC = true;
                                else
                                    AllowCC = false;

                                if (Common.AuthNet.Lib.AuthNetConfig.AllowEChecks)
                                    AllowACH = true;
                                else
                                    AllowACH = false;
                            }
                            else
                            {
                                AllowCC = pm.Where(x => x.Value == "Credit Card").Count() > 0;
                                AllowACH = pm.Where(x => x.Value == "eCheck").Count() > 0;
                            }
                        }

                        // GetByPersonID narrows by TypeOfPayment from these two flags; its
                        // branches cover all four combinations.
                        var pp = ExternalPaymentProfile.App.GetByPersonID(person.PersonID, AllowCC, AllowACH);
                        foreach (var p in pp)
                        {
                            // Portal labels leave the person out: "{SubType} ({QuickIdentifier})",
                            // such as "Visa (1234)", or the nickname alone.
                            if (String.IsNullOrEmpty(p.Nickname))
                                ret.Add(new PickListItem(String.Format("{1} ({0})", p.QuickIdentifier, p.SubType), p.ExternalPaymentProfileID.ToString()));
                            else
                                ret.Add(new PickListItem(String.Format("{0}", p.Nickname), p.ExternalPaymentProfileID.ToString()));
                        }
                    }

                    // Portal branch only: an empty result gets one item with a null value, so this
                    // dropdown is never blank. The family branch can return an empty list.
                    if (ret.Count == 0)
                        ret.Add(new PickListItem("No Saved PaymentMethods Found", null));
                }

                return ret;
            }

            /// <summary>
            /// The setter ignores assignments, so the operated-on type stays fixed.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(ExternalPaymentProfile); } set { } }
            public override Type FinderType { get { return typeof(Views.ExternalPaymentProfileView); } }
        }

        #region fields
        // Primary key, given a new Guid on creation; hidden and not editable in forms.
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.Guid)]
        [IsRequired]
        [NiceName("External Payment Profile")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public System.Guid ExternalPaymentProfileID { get; set; }

        // Required link to the ExternalCustomerProfile. PersonID, CustomerProfileID and the person
        // name columns in Full are all read through this link.
        [PicklistField(PicklistName = typeof(ExternalCustomerProfile.ExternalCustomerProfilePickList), Mode = PicklistMode.Set)]
        [ForeignKey(typeof(ExternalCustomerProfile), "CustomerProfileID", "ExternalCustomerProfileTitle", "External Customer Profile")]
        [IsRequired]
        [NiceName("External Customer Profile")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ExternalCustomerProfileID { get; set; }

        // Processor-side payment profile ID. It is copied into the payment method when a plan is
        // charged, sent with CustomerProfileID on removal, and matched by GetByPaymentProfileID.
        [IsRequired]
        [NiceName("Payment Profile")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string PaymentProfileID { get; set; }

        // JalmeVo counterpart of PaymentProfileID. On removal it is sent with the JalmeVo customer
        // profile ID and the flag true.
        [NiceName("JalmeVo Payment Profile")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string JalmeVoPaymentProfileID { get; set; }


        // GetByPersonID compares this exactly against "Credit Card" and "eCheck". Rows with other
        // values come back only when neither kind is allowed or both are.
        [IsRequired]
        [NiceName("Type of Payment")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string TypeOfPayment { get; set; }

        // When empty, pick lists build the label from QuickIdentifier and SubType instead.
        [NiceName("Nickname")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public string Nickname { get; set; }

        // Short identifier shown in labels and error strings, such as "1234" in "Visa (1234)".
        [NiceName("Quick Identifier")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string QuickIdentifier { get; set; }

        // Update(Guid, Changes) rejects a change set with Default true and Active false, and
        // RemovePaymentProfile clears Default before deactivating. Default is also the second key
        // of the generated ordering.
        [IsRequired]
        [NiceName("Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No")]
        [NewValue(false)]
        public bool Default { get; set; }

        // Inactive profiles stay as records. GetForPerson with ActiveOnly and the error list skip
        // them, but GetByPersonID still returns them.
        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>")]
        [NewValue(true)]
        public bool Active { get; set; }

        [IsRequired]
        [NiceName("Is Business")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No")]
        [NewValue(true)]
        public bool IsBusiness { get; set; }

        // Set to the current time on creation and not editable.
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public System.DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Nullable<System.Guid> CreatedBy { get; set; }

        // Set to the current time on creation and not editable here.
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public System.DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Nullable<System.Guid> ModifiedBy { get; set; }

        // Shown next to QuickIdentifier in labels and as the leading word of error strings.
        [IsRequired]
        [NiceName("Sub Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string SubType { get; set; }

        [IsRequired]
        [NiceName("Shared")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No")]
        [NewValue(true)]
        public bool Shared { get; set; }

        // Optional link to InvoiceContactInformation; GetByInvoiceContactInformationID filters on
        // it.
        [PicklistField(PicklistName = typeof(InvoiceContactInformation.InvoiceContactInformationPickList), Mode = PicklistMode.Set)]
        [ForeignKey(typeof(InvoiceContactInformation), "FirstName", "InvoiceContactInformationTitle", "Invoice Contact Information")]
        [NiceName("Invoice Contact Information")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? InvoiceContactInformationID { get; set; }

        [NiceName("Replaced By External Payment Profile")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? ReplacedByExternalPaymentProfileID { get; set; }

        #endregion

        public ExternalPaymentProfile() : base() { }
        public ExternalPaymentProfile(tw_ExternalPaymentProfile obj) : base(obj) { }

        // Each call opens a new PlatformDataContext on this object's connection string.
        // CommandTimeout is in seconds, so 36000 lets one command run for up to ten hours.
        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
        }
        // Builds a throwaway entity only to reach GetDataContext. Every read returns a new
        // context, which the App queries dispose with using.
        protected static PlatformDataContext NewDataContext { get { return new ExternalPaymentProfile().GetDataContext() as PlatformDataContext; } }

        // Always throws, because this type has no SystemClassId; any code that asks for one for an
        // ExternalPaymentProfile fails here.
        public override int GetSystemClassId()
        {
            throw new Exception("The type ExternalPaymentProfile does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get
            {
                return "ExternalPaymentProfile";
            }
        }

        public partial class App : GalsanexCrudApplicationLogic<ExternalPaymentProfile, tw_ExternalPaymentProfile, Full, System.Guid, App>
        {
            /// <summary>
            /// Adds an ExternalCustomerProfileID column filter to the given or a new QueryModifier,
            /// then runs the base Search, so paging and any other filters in the modifier still
            /// apply.
            /// </summary>
            public static PagedResult<Full> GetByExternalCustomerProfileID(Guid ExternalCustomerProfileID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new Common.Lib.Linq.ColumnFilter("ExternalCustomerProfileID", "System.Guid", ExternalCustomerProfileID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Creates a new record through the base New with ExternalCustomerProfileID preset.
            /// </summary>
            public static ExternalPaymentProfile NewWithExternalCustomerProfileID(Guid ExternalCustomerProfileID)
            {
                var em = New(new ParameterDictionary().AddTo("ExternalCustomerProfileID", ExternalCustomerProfileID));
                return em;
            }

            /// <summary>
            /// Same pattern as GetByExternalCustomerProfileID, filtering on
            /// InvoiceContactInformationID instead.
            /// </summary>
            public static PagedResult<Full> GetByInvoiceContactInformationID(Guid InvoiceContactInformationID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new Common.Lib.Linq.ColumnFilter("InvoiceContactInformationID", "System.Guid", InvoiceContactInformationID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// The saved payment profiles of the family's members (through each profile's customer
            /// profile person).
            /// </summary>
            public static PagedResult<Full> GetByFamilyID(Guid FamilyID, QueryModifier modifier = null)
            {
                // The family-member query is composed but not run, so it becomes a subquery inside
                // the profile query.
                using (var ctx = NewDataContext)
                {
                    var people = ctx.tw_FamilyMembers.Where(fm => fm.FamilyID == FamilyID).Select(fm => fm.PersonID);
                    // ToList runs the query while the context is still open. All matches land in
                    // PagedData without paging, and modifier still shapes search_query.
                    return new PagedResult<Full> { PagedData = search_query(ctx, modifier).Where(x => people.Contains(x.PersonID)).ToList() };
                }
            }

            /// <summary>
            /// Alias for GetByFamilyID with no modifier.
            /// </summary>
            public static PagedResult<Full> GetForFamily(Guid FamilyID) { return GetByFamilyID(FamilyID); }

            /// <summary>
            /// The person's saved payment profiles; with ActiveOnly, only the active ones.
            /// </summary>
            public static List<Full> GetForPerson(Guid PersonID, bool ActiveOnly = false)
            {
                // x.Active || !ActiveOnly keeps every row when ActiveOnly is false and only active
                // rows when it is true. GetByPersonID's flags default to true, so no type filter
                // applies.
                return GetByPersonID(PersonID).Where(x => x.Active || !ActiveOnly).ToList();
            }

            public static ExternalPaymentProfile NewWithInvoiceContactInformationID(Guid InvoiceContactInformationID)
            {
                var em = New(new ParameterDictionary().AddTo("InvoiceContactInformationID", InvoiceContactInformationID));
                return em;
            }

            /// <summary>
            /// Adds named per-row expressions to the base selections; each name matches the Full
            /// property of the same name.
            /// </summary>
            public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_ExternalPaymentProfile, object>>> AdditionalSelections(DataContext Context)
            {
                var ret = base.AdditionalSelections(Context);
                // The same configuration value for every row, not read from the row.
                ret.Add("HasJalmeVoAuthnet", x => Common.AuthNet.Lib.AuthNetConfigJalmeVo.HasJalmeVoAuthorizeNET);
                ret.Add("CustomerProfileID", x => x.tw_ExternalCustomerProfile.CustomerProfileID);
                ret.Add("JalmeVoCustomerProfileID", x => x.tw_ExternalCustomerProfile.JalmeVoCustomerProfileID);
                // The three person columns each look the Person up by the customer profile's
                // PersonID, giving null when none matches. PersonTitle joins first and last name
                // with a space.
                ret.Add("PersonTitle", x => Context.GetTable<tw_Person>().Where(p => p.PersonID == x.tw_ExternalCustomerProfile.PersonID).Select(s => s.Firstname + " " + s.Lastname).FirstOrDefault());
                ret.Add("PersonFirstname", x => Context.GetTable<tw_Person>().Where(p => p.PersonID == x.tw_ExternalCustomerProfile.PersonID).Select(s => s.Firstname).FirstOrDefault());
                ret.Add("PersonLastname", x => Context.GetTable<tw_Person>().Where(p => p.PersonID == x.tw_ExternalCustomerProfile.PersonID).Select(s => s.Lastname).FirstOrDefault());
                ret.Add("PersonID", x => x.tw_ExternalCustomerProfile.PersonID);
                // Both log columns take the newest log entry by LogDateTime. The cast to bool?
                // lets FirstOrDefault yield null for a profile with no logs, and ?? turns that
                // into false.
                ret.Add("LogStatus", x => x.tw_ExternalPaymentProfileLogs.OrderByDescending(o=>o.LogDateTime).Select(s => s.Status).FirstOrDefault());
                ret.Add("LogIsError", x => x.tw_ExternalPaymentProfileLogs.OrderByDescending(o=>o.LogDateTime).Select(s => (bool?)s.Error).FirstOrDefault() ?? false);

                return ret;
            }


            public static Validation.ValidationResultCollection PaymentPlanReconcile()
            {
                var ret = Validation.ValidationResultCollection.Success;
                return ret;
            }

            /// <summary>
            /// Returns null, not an empty list, when RunDate is missing. Otherwise the date and
            /// both filters go by name to PaymentPlanBaseQuery, which supplies the rows.
            /// </summary>
            public static List<PaymentPlanBaseQuery> SearchTodaysPayments(DateTime? RunDate, string FamilyFilter, string PaymentPlanTypeFilter, QueryModifier modifier = null)
            {
                if (RunDate == null)
                    return null;

                var pars = new ParameterDictionary();
                pars["RunDate"] = RunDate.Value;
                pars["FamilyFilter"] = FamilyFilter;
                pars["PaymentPlanTypeFilter"] = PaymentPlanTypeFilter;

                var baseQuery = new PaymentPlanBaseQuery();
                var results = baseQuery.GetRawData(pars, modifier);

                return results;
            }

            /// <summary>
            /// Charges the selected saved methods for a run date. Missed stays null unless the run
            /// happens; then it lists the Selected IDs the run query did not return.
            /// </summary>
            public static Validation.ValidationResultCollection RunPaymentsForDate(DateTime? RunDate, bool? Confirmed,
                                                                                   List<Guid> Selected, out List<Guid> Missed)
            {
                // Missed is an out parameter and must be set on every path; null marks that no run
                // took place.
                Missed = null;
                var ret = Validation.ValidationResultCollection.Success;
                // A null date and DateTime.MinValue both count as not chosen. Together with the
                // empty-selection check, all messages are gathered before returning.
                if (RunDate == null)
                    ret.AddResult("Run Date", "Select a run date");
                if (RunDate == DateTime.MinValue)
                    ret.AddResult("Run Date", "Select a run date");

                if (Selected == null || Selected.Count == 0)
                    ret.AddResult("", "Select records to run");

                if (!ret.WasSuccessful)
                    return ret;

                // First pass: nothing is charged. The caller gets a confirm-level result and calls
                // again with Confirmed set.
                if (Confirmed == null)
                {
                    // Ask for Confirmation
                    ret += new Validation.ValidationResult
                    {
                        ReturnAnyConfirmationResult = false,
                        ResultWarningLevel = Validation.ValidationResult.ValidateResultWarningLevelEnum.confirm,
                        Message = "Have you reviewed the payments to run? This process could take more than a few minutes and will make the site un-available during that time? Are you ready to proceed?"
                    };
                    return ret;
                }

                // A declined confirmation returns the success result unchanged, so nothing runs
                // and Missed stays null.
                if (Confirmed == false)
                {
                    return ret;
                }

                if (Confirmed == true)
                {
                    var pars = new ParameterDictionary();
                    pars["RunDate"] = RunDate.Value;

                    // Only the Selected IDs are queried for this date, without the family or
                    // plan-type filters that SearchTodaysPayments takes.
                    var baseQuery = new PaymentPlanBaseQuery().GetRawData(pars, null, Selected);

                    foreach (var p in baseQuery)
                    {
                        // Each row gets its own read-committed transaction, so a failed payment
                        // undoes only its own enlisted work and the loop moves on to the next row.
                        using (var trans = TransactionHelper.NewReadCommitted())
                        {
                            FinalizeAuthNetTransactionPayload transaction_payload = new FinalizeAuthNetTransactionPayload();

                            // The payment method is built from the row: both ID pairs plus the
                            // row's IsJalmeVo flag as UseJalmeVoAuthnet.
                            PaymentTypeExternal.Full to_use = new PaymentTypeExternal.Full();
                            to_use.ExternalPaymentProfileID = p.ExternalPaymentProfileID;
                            to_use.CustomerProfileID = p.CustomerProfileID;
                            to_use.JalmeVoCustomerProfileID = p.JalmeVoCustomerProfileID;
                            to_use.PaymentProfileID = p.PaymentProfileID;
                            to_use.JalmeVoPaymentProfileID = p.JalmeVoPaymentProfileID;
                            to_use.UseJalmeVoAuthnet = p.IsJalmeVo;

                            // Collects the fee amounts for the result message.
                            string fees = "";
                            foreach(var pg in p.PaymentPlanPolicyProcessingGrouping)
                            {
                                // Groupings with a null or empty invoice map add no fee.
                                if (pg.InvoiceNumbersAndAmountsForPercentage != null)
                                {
                                    if (pg.InvoiceNumbersAndAmountsForPercentage.Count == 0)
                                        continue;

                                    // Creates a processing-fee invoice from the plan's policy over
                                    // the grouping's invoice amounts, inside this row's
                                    // transaction.
                                    var inf = PaymentPlanPolicy.App.CreateProcessingFeeInvoice(
                                        pg.PaymentPlanPolicyID,
                                        "Saved Payment Method",
                                        p.ExternalPaymentProfileID,
                                        p.PersonID,
                                        pg.InvoiceNumbersAndAmountsForPercentage,
                                        p.PersonFirstname,
                                        p.PersonLastname,
                                        p.FamilyID,
                                        pg.PaymentPlanID);

                                    // Only a positive fee is charged: its invoice joins the
                                    // payment's invoice map and total, and its number is appended.
                                    // Example: AmountToRun 100.00 with a 3.00 fee becomes 103.00,
                                    // and InvoiceNumber "1001" becomes "1001, 1002".
                                    if (inf != null && inf.Amount > 0)
                                    {
                                        p.InvoicesAndAmounts.Add(inf.InvoiceID, inf.Amount);
                                        p.AmountToRun += inf.Amount;
                                        fees = $"{fees} {inf.Amount:C} ";
                                        p.InvoiceNumber = $"{p.InvoiceNumber}, {inf.InvoiceNumber}";
                                    }
                                }
                            }

                            var p_pack = $"Payment Made via Payment Plan ({p.FamilyTitle})";

                            // Applies the payment to the row's invoices with to_use as the method.
                            // A non-null transaction_payload is what the finalize-or-void step
                            // below works on.
                            var payment_result = Payment.App.ApplyNewPaymentToInvoice(
                                                                out transaction_payload,
                                                                p.AmountToRun,
                                                                p.InvoiceID,
                                                                p.PersonID,
                                                                new Person().GetSystemClassId(),
                                                                "Saved Payment Method",
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                DateTime.Now,
                                                                null,
                                                                p_pack,
                                                                to_use,
                                                                p.InvoicesAndAmounts,
                                                             p.InvoiceNumber);

                            // Keeps the processor side matched to the database outcome: finalize
                            // if the payment succeeded, void if it did not. A failed finalize is
                            // added to payment_result, so the check below then leaves the
                            // transaction uncommitted.
                            if (transaction_payload != null)
                            {
                                if (payment_result.WasSuccessful)
                                {
                                    payment_result += Payment.App.FinalizeAuthnetTransaction(transaction_payload);
                                }
                                else
                                {
                                    payment_result += Payment.App.VoidAuthnetTransaction(transaction_payload);
                                }
                            }

                            // Without Complete, disposing the scope rolls back the work enlisted
                            // in it.
                            if (payment_result.WasSuccessful)
                                trans.Complete();


                            var msg = "";

                            // One line per row. On success it gives the amount, profile, family,
                            // invoice breakdown and any fees; on failure, "ERROR" followed by
                            // every exception, warning and fatal message run together.
                            if (payment_result.WasSuccessful)
                            {
                                msg = $"{p.AmountToRun:C} run on {p.ExternalPaymentProfileTitle} for {p.FamilyTitle}. Invoice Breakdown: {p.InvoiceSummary}";
                                if(!string.IsNullOrEmpty(fees))
                                    msg += $" Fees: {fees}";
                            }
                            else
                            {
                                msg = $"ERROR {p.ExternalPaymentProfileTitle} {p.FamilyTitle}: ";
                                foreach (var x_ret in payment_result.ExceptionsWarningsAndFatals)
                                {
                                    msg += x_ret.Message;
                                }
                            }

                            // Lines are joined with <br/> in ret.Message. Row failures are not
                            // added to ret, so ret stays successful and the per-row outcome
                            // appears only in the message.
                            if(!string.IsNullOrEmpty(ret.Message))
                            {
                                ret.Message = $"{ret.Message}<br/>{msg}";
                            }
                            else
                            {
                                ret.Message = msg;
                            }
                        }
                    }

                    // Set difference of selected IDs minus the IDs of returned rows. Example:
                    // selected A, B and C with rows for A and C gives Missed [B].
                    Missed = Selected.Except(baseQuery.Select(x => x.ExternalPaymentProfileID)).ToList();
                }


                return ret;
            }

            /// <summary>
            /// Inner-joins the searched profiles to transaction details on ExternalPaymentProfileID
            /// and keeps the pair for one TransactionDetailID. Each result is built from the
            /// profile side only, and a detail with no profile gives an empty list.
            /// </summary>
            public static List<Full> GetByTransactionDetailID(Guid TransactionDetailID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var query_base = search_query(ctx, modifier);
                    var joined = query_base.Join(ctx.tw_TransactionDetails, epp => epp.ExternalPaymentProfileID, td => td.ExternalPaymentProfileID,
                        (epp, td) => new { epp, td });

                    var query_begin = joined.Where(row => row.td.TransactionDetailID == TransactionDetailID);

                    var query = query_begin.Select(epp => new Full(epp.epp));

                    var to_return = query.ToList();

                    return to_return;
                }
            }

            /// <summary>
            /// Counts every profile of the person, active or not, of any payment type.
            /// </summary>
            public static bool PersonHasPaymentProfiles(Guid PersonID)
            {
                var pp = GetByPersonID(PersonID);
                if (pp != null) return pp.Count > 0;
                else return false;
            }

            /// <summary>
            /// The inner join on the customer profile limits rows to this person and fills the two
            /// customer profile IDs.
            /// </summary>
            public static List<Full> GetByPersonID(Guid PersonID, bool AllowCC = true, bool AllowACH = true)
            {
                using (var ctx = NewDataContext)
                {
                    var query_begin = (from epp in ctx.tw_ExternalPaymentProfiles
                                       join ecp in ctx.tw_ExternalCustomerProfiles on epp.ExternalCustomerProfileID equals ecp.ExternalCustomerProfileID
                                       where ecp.PersonID == PersonID
                                       select new { epp, ecp });

                    var query = query_begin.Select(epp => new Full(epp.epp)
                    {
                        CustomerProfileID = epp.ecp.CustomerProfileID,
                        JalmeVoCustomerProfileID = epp.ecp.JalmeVoCustomerProfileID
                    });

                    // Flag combinations: both true keeps every row in SQL; ACH only keeps eCheck;
                    // CC only keeps Credit Card; neither keeps rows of any other type. The three
                    // filtered cases run in memory after AsEnumerable, so the person's whole set
                    // is loaded first.
                    if (AllowACH && !AllowCC)
                    {
                        return query.AsEnumerable().Where(x => x.TypeOfPayment == "eCheck").ToList();
                    }
                    else
                    if (!AllowACH && AllowCC)
                    {
                        return query.AsEnumerable().Where(x => x.TypeOfPayment == "Credit Card").ToList();
                    }
                    else
                    if (!AllowACH && !AllowCC)
                    {
                        return query.AsEnumerable().Where(x => x.TypeOfPayment != "Credit Card" && x.TypeOfPayment != "eCheck").ToList();
                    }

                    return query.ToList();
                }
            }

            /// <summary>
            /// Hides the base Update for the key-and-changes call. A change set that carries Active
            /// false rejects the update when its Default is true; Default missing from Changes
            /// counts as false. The base Update runs only when this check passes.
            /// </summary>
            public static Validation.ValidationResultCollection Update(System.Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                var ret = Validation.ValidationResultCollection.Success;
                if (Changes.ContainsKey("Active"))
                {
                    var a = Changes.GetValueOr("Active", true);
                    if (Changes.GetValueOr("Default", false) && !a)
                        ret.AddResult("Active", "Setting the default payment method to inactive is not allowed");
                }

                if (ret.WasSuccessful)
                    ret += GalsanexCrudApplicationLogic<ExternalPaymentProfile, tw_ExternalPaymentProfile, Full, System.Guid, App>.Update(PrimaryKeyID, Changes);

                return ret;
            }

            /// <summary>
            /// Admin edit of processor IDs. Non-empty customer profile IDs are written to the
            /// linked ExternalCustomerProfile, and non-empty payment profile IDs to the profile
            /// named in Changes. Empty or missing values leave the stored ones as they are.
            /// </summary>
            public Validation.ValidationResultCollection SaveForAdmin(System.Guid PrimaryKey, ParameterDictionary Changes)
            {
                var ret = Validation.ValidationResultCollection.Success;

                var CustomerProfileID = Changes.GetValueOr("CustomerProfileID", (string)null);
                var JalmeVoCustomerProfileID = Changes.GetValueOr("JalmeVoCustomerProfileID", (string)null);
                var PaymentProfileID = Changes.GetValueOr("PaymentProfileID", (string)null);
                var JalmeVoPaymentProfileID = Changes.GetValueOr("JalmeVoPaymentProfileID", (string)null);

                if (!String.IsNullOrEmpty(CustomerProfileID) || !String.IsNullOrEmpty(JalmeVoCustomerProfileID))
                {
                    // Each lookup needs its key in Changes; without it the method stops with an
                    // error. A customer profile update already made earlier in the call stays in
                    // place.
                    var ExternalCustomerProfileID = Changes.GetValueOr("ExternalCustomerProfileID", (Guid?)null);
                    if (ExternalCustomerProfileID == null)
                    {
                        ret.AddResult("", "Could not find ExternalCustomerProfileID");
                        return ret;
                    }

                    var CustomerProfile = ExternalCustomerProfile.App.Get(ExternalCustomerProfileID.Value);
                    if (!String.IsNullOrEmpty(CustomerProfileID) && CustomerProfileID != CustomerProfile.CustomerProfileID)
                        CustomerProfile.CustomerProfileID = CustomerProfileID;
                    if (!String.IsNullOrEmpty(JalmeVoCustomerProfileID) && JalmeVoCustomerProfileID != CustomerProfile.JalmeVoCustomerProfileID)
                        CustomerProfile.JalmeVoCustomerProfileID = JalmeVoCustomerProfileID;
                    // Update runs even when no value differed.
                    ret += ExternalCustomerProfile.App.Update(CustomerProfile);
                }
                if (!String.IsNullOrEmpty(PaymentProfileID) || !String.IsNullOrEmpty(JalmeVoPaymentProfileID))
                {
                    var ExternalPaymentProfileID = Changes.GetValueOr("ExternalPaymentProfileID", (Guid?)null);
                    if (ExternalPaymentProfileID == null)
                    {
                        ret.AddResult("", "Could not find ExternalPaymentProfileID");
                        return ret;
                    }

                    var PaymentProfile = ExternalPaymentProfile.App.Get(ExternalPaymentProfileID.Value);
                    if (!String.IsNullOrEmpty(PaymentProfileID) && PaymentProfileID != PaymentProfile.PaymentProfileID)
                        PaymentProfile.PaymentProfileID = PaymentProfileID;
                    if (!String.IsNullOrEmpty(JalmeVoPaymentProfileID) && JalmeVoPaymentProfileID != PaymentProfile.JalmeVoPaymentProfileID)
                        PaymentProfile.JalmeVoPaymentProfileID = JalmeVoPaymentProfileID;
                    ret += ExternalPaymentProfile.App.Update(PaymentProfile);
                }
                return ret;
            }

            /// <summary>
            /// Returns null when the ID is unknown or its customer profile row is missing, because
            /// the join is inner.
            /// </summary>
            public static Full GetWithCustomerProfile(Guid ExternalPaymentProfileID)
            {
                using (var ctx = NewDataContext)
                {
                    var query_begin = (from epp in ctx.tw_ExternalPaymentProfiles
                                       join ecp in ctx.tw_ExternalCustomerProfiles on epp.ExternalCustomerProfileID equals ecp.ExternalCustomerProfileID
                                       where epp.ExternalPaymentProfileID == ExternalPaymentProfileID
                                       select new { epp, ecp });

                    var query = query_begin.Select(epp => new Full(epp.epp)
                    {
                        CustomerProfileID = epp.ecp.CustomerProfileID,
                        JalmeVoCustomerProfileID = epp.ecp.JalmeVoCustomerProfileID,
                        HasJalmeVoAuthnet = Common.AuthNet.Lib.AuthNetConfigJalmeVo.HasJalmeVoAuthorizeNET
                    });

                    return query.FirstOrDefault();
                }
            }

            /// <summary>
            /// Exact match on PaymentProfileID, returning the first row or null.
            /// </summary>
            public static Full GetByPaymentProfileID(string PaymentProfileID)
            {
                var mod = new QueryModifier();
                mod.AddColumnFilter(new Common.Lib.Linq.ColumnFilter("PaymentProfileID", "System.String", PaymentProfileID));
                return Search(mod).FirstOrDefault();
            }

            /// <summary>
            /// Removes a saved method in the two Confirmed passes. Removal is refused while the
            /// responsible person's family has a positive balance or while any active payment plan
            /// uses the profile.
            /// </summary>
            public static Validation.ValidationResultCollection RemovePaymentProfile(Guid ExternalPaymentProfileID, bool? Confirmed)
            {
                var ret = Validation.ValidationResultCollection.Success;
                var profile = GetFull(ExternalPaymentProfileID);
                // The family is the one the profile's person is responsible for. With no such
                // family, the balance check is skipped.
                var family = Family.App.GetForResponsiblePerson(profile.PersonID);
                if (family != null)
                {
                    var f = Family.App.GetFull(family.FamilyID);
                    if (f.Balance > 0)
                        ret.AddResult("", $"We don't allow for deleting saved payment methods while you have an open balance ({f.Balance:C}). We reserve the right to charge backup payment methods for open balances if the default payment method fails.<br/>");

                }


                var CustomerProfileID = profile.CustomerProfileID;
                var JalmeVoCustomerProfileID = profile.JalmeVoCustomerProfileID;
                var PaymentProfileID = profile.PaymentProfileID;
                var JalmeVoPaymentProfileID = profile.JalmeVoPaymentProfileID;
                var plans_count = 0;
                var param = new QueryModifier();
                // Only active plans count.
                param.AddColumnFilter(new Common.Lib.Linq.ColumnFilter("Active", "System.Boolean", "1"));

                var plans = PaymentPlan.App.GetByExternalPaymentProfileID(ExternalPaymentProfileID, param);
                if (plans != null && plans.TotalRecords > 0)
                {
                    plans_count = plans.TotalRecords.GetValueOrDefault();
                    if (plans_count > 0)
                    {
                        // One summary line with the count, then one line per plan title.
                        ret += Validation.ValidationResult.Exception($"<b>{plans_count}</b> Active Payment Plans Using this payment profile and must be kept on file until paid off.<br/>");
                        foreach (var plan in plans)
                            ret += Validation.ValidationResult.Exception($"Payment Plan <b>{plan.Title}</b> is attached to this payment profile.");
                    }
                }

                // Any blocking reason ends the call here, before the confirmation prompt.
                if (!ret.WasSuccessful)
                    return ret;

                if (Confirmed == null)
                {
                    ret += new Validation.ValidationResult()
                    {
                        ReturnAnyConfirmationResult = false,
                        ResultWarningLevel = Validation.ValidationResult.ValidateResultWarningLevelEnum.confirm,
                        Message = $"Are you sure you want to remove this payment profile?<br/>Your payment method Will be deactivated and all saved information removed from our Payment Processing Provider."
                    };
                    return ret;
                }

                if (Confirmed == false)
                {
                    return ret;
                }

                if (Confirmed == true)
                {
                    if (profile == null)
                        ret.AddResult("", "Could not delete payment profile, does not exist in JalmeVo");
                    else
                    {
                        // Default is cleared along with Active, so the record does not stay
                        // default while inactive.
                        profile.Default = false;
                        profile.Active = false;
                        // The database change is saved before the processor removal. A failed
                        // removal adds an error, but this save stays.
                        ret += Update(profile);
                        Guid? ExternalPaymentProfileLogID = null;
                        if (ret.WasSuccessful)
                        {
                            // Both the main and the JalmeVo processor profiles must be removed.
                            // Because of the short-circuit, the JalmeVo removal is not attempted
                            // when the first removal fails.
                            if (!Common.AuthNet.Lib.CustomerProfileActions.RemovePaymentProfile(CustomerProfileID, PaymentProfileID, false) ||
                                !Common.AuthNet.Lib.CustomerProfileActions.RemovePaymentProfile(JalmeVoCustomerProfileID, JalmeVoPaymentProfileID, true))
                                ret.AddResult("", "Error removeing payment profile from Authorize.NET");
                        }
                        // The new log entry's ID comes back through the out parameter and is
                        // handed to the alerts.
                        if (ret.WasSuccessful)
                        {
                            ret.Message = "Your payment method has been deactivated and all saved information remove from our Payment Processing Provider";
                            ret += ExternalPaymentProfileLog.App.Log(profile.ExternalPaymentProfileID, null, "Profile Deactivated", false, null, out ExternalPaymentProfileLogID);
                        }
                        if (ret.WasSuccessful)
                        {
                            // Any exception from sending alerts is swallowed, so it never changes
                            // the result.
                            try
                            {
                                ExternalPaymentProfileChangeAlert.SendAlerts(profile.ExternalCustomerProfileID, null, ExternalPaymentProfileLogID);
                            }
                            catch { }
                        }
                    }
                    return ret;
                }



                return ret;
            }

            /// <summary>
            /// The person's active payment profiles whose latest log entry is a reported error (a
            /// later entry, such as the one Resolve writes, clears it): that entry per profile,
            /// with its error text and a button opening the profile for resolution.
            /// </summary>
            public static List<ExternalPaymentProfileLog.Full> GetPaymentProfileErrorsForPerson(Guid? PersonID)
            {
                // A missing PersonID yields an empty list.
                var list = new List<ExternalPaymentProfileLog.Full>();
                if (!PersonID.HasValue) return list;
                // Only active profiles are checked.
                foreach (var profile in GetForPerson(PersonID.Value, true))
                {
                    // The newest entry by LogDateTime among all of this profile's logs.
                    var last = ExternalPaymentProfileLog.App.GetByExternalPaymentProfileID(profile.ExternalPaymentProfileID).PagedData
                        .OrderByDescending(l => l.LogDateTime).FirstOrDefault();
                    if (last == null || !last.Error || last.DoNotReport) continue;

                    last.TypeOfPayment = profile.TypeOfPayment;
                    last.SubType = profile.SubType;
                    last.QuickIdentifier = profile.QuickIdentifier;
                    // Example: SubType Visa, TypeOfPayment Credit Card, QuickIdentifier 1234,
                    // Status Declined and Notes Expired give "Visa Credit Card (1234): Declined -
                    // Expired". Empty Notes drop the dash part.
                    last.ErrorString = string.Format("{0} {1} ({2}): {3}{4}", profile.SubType, profile.TypeOfPayment, profile.QuickIdentifier, last.Status,
                        string.IsNullOrEmpty(last.Notes) ? "" : " - " + last.Notes);
                    last.AppButtonTitle = "<button style='min-width: 124px; width: auto; min-height: 33px; padding: 0px 8px; margin: 0px;' class='btn btn-app btn-xs btn-danger'>Resolve</button>";
                    // The button's action is the EditForResolution command on
                    // ExternalPaymentProfileView, named by its full type name.
                    last.CommandForAction = "EditForResolution";
                    last.ViewNameForAction = Galsanex.Common.Lib.Extension.GetFullName(typeof(Galsanex.Platform.Application.Views.ExternalPaymentProfileView));
                    list.Add(last);
                }
                return list;
            }
        }

        public class SystemFilters
        {
        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Runs before an ExternalPaymentProfile is deleted; any other object passes with
            /// success. Unconfirmed, it only reports what would change. Confirmed, it deletes the
            /// logs and unlinks the transaction details.
            /// </summary>
            public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var ret = Validation.ValidationResultCollection.Success;
                var obj = to_delete as ExternalPaymentProfile;
                if (obj == null)
                    return ret;

                // Every change shares one read-committed scope, completed only if the result is
                // still successful. An active plan therefore rolls back the log deletions and
                // detail updates made in the same call.
                using (var trans = TransactionHelper.NewReadCommitted())
                {


                    string to_remove = "";

                    int plans_count = 0;
                    var param = new QueryModifier();
                    param.AddColumnFilter(new Common.Lib.Linq.ColumnFilter("Active", "System.Boolean", "1"));

                    // Active plans block the delete on both passes.
                    var plans = PaymentPlan.App.GetByExternalPaymentProfileID(obj.ExternalPaymentProfileID, param);
                    if (plans != null && plans.TotalRecords > 0)
                    {
                        plans_count = plans.TotalRecords.GetValueOrDefault();
                        if (plans_count > 0)
                            ret += Validation.ValidationResult.Exception($"<b>{plans_count}</b> Active Payment Plans Using this payment profile. Unable to remove<br/>");
                    }



                    int log_count = 0;
                    var logs = ExternalPaymentProfileLog.App.GetByExternalPaymentProfileID(obj.ExternalPaymentProfileID, null);
                    // Log rows are handled only when at least one exists. With Confirmed they are
                    // deleted; otherwise only their count goes into the confirmation text.
                    if (logs != null && logs.TotalRecords > 0)
                    {
                        // Confirmed pass: each log row is deleted through the log App.
                        if (Confirmed)
                        {
                            foreach (var id in logs)
                            {
                                ret += ExternalPaymentProfileLog.App.Delete(id.ExternalPaymentProfileLogID, true);
                            }
                        }
                        else
                        {
                            log_count = logs.TotalRecords.GetValueOrDefault();
                            if (log_count > 0)
                            {
                                to_remove += $"<b>{log_count}</b> External Payment Profile Log(s) will also be deleted.<br/>";
                            }
                        }
                    }

                    int trans_count = 0;
                    // Transaction details are kept but unlinked, by setting their
                    // ExternalPaymentProfileID to null.
                    var transactions = TransactionDetail.App.GetByExternalPaymentProfileID(obj.ExternalPaymentProfileID, null);
                    if (transactions != null && transactions.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (var id in transactions)
                            {
                                id.ExternalPaymentProfileID = null;
                                ret += TransactionDetail.App.Update(id);
                            }
                        }
                        else
                        {
                            // Unconfirmed pass: details are only counted for the prompt.
                            trans_count = transactions.TotalRecords.GetValueOrDefault();
                            if (trans_count > 0)
                            {
                                to_remove += $"This Payment Profile ties to <b>{trans_count}</b> Transaction Detail Recoreds. These will be lost.<br/>";
                            }
                        }


                    }

                    // The prompt is added only on the unconfirmed pass, the only pass that fills
                    // to_remove, and only when nothing blocks. With no logs or details, the delete
                    // goes ahead without a prompt.
                    if (!String.IsNullOrEmpty(to_remove) && ret.WasSuccessful)
                        ret.AddResult(new Validation.ValidationResult
                        {
                            ResultWarningLevel = Validation.ValidationResult.ValidateResultWarningLevelEnum.confirm,
                            Message = $"Are you sure you want to delete this record?<br/><br/>" +
                                      $"{to_remove}"
                        });

                    if (ret.WasSuccessful)
                        trans.Complete();

                    return ret;
                }
            }
        }

        [System.Xml.Serialization.XmlType("ExternalPaymentProfileFull", Namespace = "https://www.schemas.example/schemas/ExternalPaymentProfileFull")]
        public class Full : ExternalPaymentProfile, IExtend<ExternalPaymentProfile, Full>
        {
            public Full() : base() { }
            /// <summary>
            /// Fills the properties from the given row or objects. The App projections pass a
            /// tw_ExternalPaymentProfile row and then set the joined columns.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, new object[] { obj }); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }



            /// <summary>
            /// Title columns for the two foreign keys, named as the ForeignKey attributes give
            /// them.
            /// </summary>
            [DataField]
            [NiceName("External Customer Profile")]
            public string ExternalCustomerProfileTitle { get; set; }

            [DataField]
            [NiceName("Invoice Contact Information")]
            public string InvoiceContactInformationTitle { get; set; }





            /// <summary>
            /// CustomerProfileID through LogIsError come from AdditionalSelections or from the
            /// projections in GetByPersonID and GetWithCustomerProfile, not from the profile row.
            /// </summary>
            public string CustomerProfileID { get; set; }
            public string JalmeVoCustomerProfileID { get; set; }
            public bool HasJalmeVoAuthnet { get; set; }
            public Guid PersonID { get; set; }
            public string PersonTitle { get; set; }
            public string PersonFirstname { get; set; }
            public string PersonLastname { get; set; }
            public string LogStatus { get; set; }
            public bool LogIsError { get; set; }
            public string ErrorString { get; set; }
            public int PaymentPlanCount { get; set; }
            public string PaymentPlanTitles { get; set; }
            public bool HideSetAsPrimary { get; set; }
            public bool UpdateSavedInfo { get; set; }
            public bool Resolved { get; set; }
            public string UpdateSelection { get; set; }

            /// <summary>
            /// Copies the two ID pairs into a new PaymentTypeExternal.Full without touching the
            /// database. Unlike RunPaymentsForDate, it leaves UseJalmeVoAuthnet unset.
            /// </summary>
            public PaymentTypeExternal.Full AsPaymentTypeExternalJustObjectNoDB_Entry()
            {
                var retVal = new PaymentTypeExternal.Full();

                retVal.ExternalPaymentProfileID = this.ExternalPaymentProfileID;
                retVal.CustomerProfileID = this.CustomerProfileID;
                retVal.JalmeVoCustomerProfileID = this.JalmeVoCustomerProfileID;
                retVal.PaymentProfileID = this.PaymentProfileID;
                retVal.JalmeVoPaymentProfileID = this.JalmeVoPaymentProfileID;

                return retVal;
            }
        }
    }
}
