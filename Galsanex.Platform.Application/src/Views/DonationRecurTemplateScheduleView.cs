/*
 * Configures the admin screens for settling hands-on installments of recurring gifts, and the
 * list, add, edit and remove screens for schedule rows shown under a donation or a recurring gift.
 * LogPaymentsLanding fills overdue and upcoming counts, and LogPaymentsLandingForm shows them
 * beside buttons that open the automatic and manual recurring searches and the two pledge tools.
 * Automatic rows are settled straight from their grid through MakePayment or MakePaymentAndEmail.
 * Manual rows go through ReviewBeforePayment, which prefills a donation shape from the recurring
 * gift; MakeManualPayment or MakeManualPaymentAndEmail then saves that shape inside a
 * read-committed transaction. Each state's LayoutCommand must equal the LayoutCommand of the form
 * that renders it.
 */
using System.Transactions;
using Galsanex.Common.Excel.Lib;
using Db = Galsanex.Platform.Application.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.ApplicationServices;
using System.Web.SessionState;
using Galsanex.Common.Lib; using Galsanex.Common.Lib.Linq; using Galsanex.Common.Lib.Application; using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin; using Galsanex.Common.Admin.Views; using Galsanex.Platform.Application.Datasources; 

namespace Galsanex.Platform.Application.Views {

	/// <summary>
	/// Besides the schedule's own key, foreign keys, date and audit fields, the view declares
	/// donation-shape fields and dashboard counters so the review form and the landing form can
	/// bind to them by property name.
	/// </summary>
	public class DonationRecurTemplateScheduleView : CrudViewBaseSimple<DonationRecurTemplateSchedule,DonationRecurTemplateSchedule.Full,DonationRecurTemplateSchedule.App,Db.tw_DonationRecurTemplateSchedule,System.Guid>
	{
		#region  Payment Processing
        #region Configurations 

        /// <summary>
        /// Receives the recurring gift's CalculatedNextRecurDate, which ReviewBeforePayment copies
        /// into the shape. The review form shows it only as a reference next to the date the user
        /// actually enters.
        /// </summary>
        [DataField]
        [ManagedDate]
        public string FuturePayDate { get; set; }

        /// <summary>
        /// Display titles paired with DonationAppealID, FundID and DonationCampaignID below. The
        /// search grids show these titles as columns, while the toolbar picklists filter on the
        /// matching IDs.
        /// </summary>
        [DataField, NiceName("Appeal"), Sortable, Searchable]
        public string DonationAppealTitle { get; set; }

        [DataField, NiceName("Fund"), Sortable, Searchable]
        public string FundTitle { get; set; }

        [DataField, NiceName("Campaign"), Sortable, Searchable]
        public string DonationCampaignTitle { get; set; }

        /// <summary>
        /// Listed in the review form's DataFields so the donor profile's title travels with the
        /// shape between ReviewBeforePayment and the manual save actions.
        /// </summary>
        [DataField]
        public string DonorProfileTitle { get; set; }

        /// <summary>
        /// The donor list depends on ParentSystemClassID. The person finder maps the chosen or
        /// newly created person's PersonID back into ParentID. After a successful manual save,
        /// ParentID is copied into the result data so the caller gets the donor back.
        /// </summary>
        [DataField, NiceName("Find the Donor <span style='font-size: 11px'>(hard credit recipient, read help for more info)</span>", "<p>Normally, this is the person whose actual payment information (e.g., credit card, check, payroll deduction, etc.) will be used to fund the donation below. In other words, you should select the donor whose funds are actually going to be deducted from their accounts. For example, while Mary and Joe are donating together and both should be acknowledged for this donation, the actual funds are being deducted from <em>Mary's checking account</em> so you should select Mary here as the \"donor.\" You will have an opportunity to include others, such as Joe, for 'soft' credit (or acknowledgment) purposes in the next field titled \"Donor Profiles.\"</p> <ul><li>Highly Recommended: Select the person whose payment information you plan to enter below, thus both the \"donor\" and the \"payer\" are the same person and you can consider the person selected here as the 'hard credit' recipient for tax purposes.</li><li>Alternative Option (Rarely Recommended): You may select a \"donor\" here that is different from the \"payer\" entered below if the \"donor\" may still report the funds used to pay for this donation as his/her own for tax purposes. The \"donor\" would then still be considered the 'hard credit' recipient even though the funds are coming from an account under a different name.</li></ul>"), PicklistField(PicklistName = typeof(DonationParentPickList), Mode = PicklistMode.CanSearchNotFreeForm, JITDisplayPropertyName = "ParentTitle", AllowNew = false, DynamicPropertyName = "ParentSystemClassID", FinderEditType = typeof(PersonView), FinderEditReturnPropertyName = "PersonID", FinderEditMapJSON = "{ \"ParentID\": \"PersonID\" }", FinderEditReturnTitlePropertyName = "{{Firstname}} {{Lastname}}", FinderNewType = typeof(QuickPersonView), FinderNewReturnPropertyName = "PersonID", FinderNewReturnTitlePropertyName = "{{Firstname}} {{Lastname}}", EmptyText = "Start typing a name then select a name from list", Tooltip = "List of Donor Names"), IsRequired, Sortable, DoNotEncode]
        public Guid? ParentID { get; set; }

        /// <summary>
        /// The profile list is keyed on ParentID, so it narrows to the chosen donor. The manual
        /// save actions cast this value to Guid after a successful actualization, so it must be set
        /// by then; a null value makes that cast throw InvalidOperationException.
        /// </summary>
        [DataField, NiceName("Donor Profiles <span style='font-size: 11px'>(soft credit recipients, read help for more info)</span>", "Donor profiles are used to designate all the entities who should receive 'soft credit' for this donation and therefore be recognized by your organization for this contribution and included in formal acknowledgments. Donor profiles may or may not include the payer (i.e., the person or company who is actually providing the funds for the donation), spouses, other family members, etc. <br /><br />Note: If this is a matching gift, JalmeVo has a better built-in way to connect matching gifts so there is no need to include the matcher or the matchee in the profile."), PicklistField(PicklistName = typeof(DonorProfileForParentWithAutoCreatePickList), Mode = PicklistMode.NoSearchNotFreeForm, DynamicPropertyName = "ParentID", FinderEditReturnTitlePropertyName = "CalculatedGivingName", FinderNewReturnTitlePropertyName = "CalculatedGivingName")]
        public Guid? DonorProfileID { get; set; }

        /// <summary>
        /// ReviewBeforePayment copies this flag from the recurring gift, so a manual installment
        /// starts with the gift's own anonymity setting.
        /// </summary>
        [DataField, NiceName("Donate anonymously?", "The donor's name and address will be withheld on donation reports. Administrators will also be able to filter for anonymous donations when viewing donation tables.")]
        public bool DonateAnonymously { get; set; }

        /// <summary>
        /// Fund, appeal and campaign lists are each filtered by DonationCampaignID, so choosing a
        /// campaign narrows the other two. MakePayment passes all three IDs on to Actualize.
        /// </summary>
        [DataField, NiceName("Fund"), PicklistField(PicklistName = typeof(Fund.FundPickList), Mode = PicklistMode.NoSearchNotFreeForm, DynamicPropertyName = "DonationCampaignID")]
        public Guid? FundID { get; set; }

        [DataField, NiceName("Appeal"), PicklistField(PicklistName = typeof(DonationAppeal.DonationAppealPickList), Mode = PicklistMode.NoSearchNotFreeForm, DynamicPropertyName = "DonationCampaignID")]
        public Guid? DonationAppealID { get; set; }

        [DataField, NiceName("Campaign"), PicklistField(PicklistName = typeof(DonationCampaign.DonationCampaignPickList), Mode = PicklistMode.NoSearchNotFreeForm, DynamicPropertyName = "DonationCampaignID")]
        public Guid? DonationCampaignID { get; set; }

        /// <summary>
        /// InHonorOf and InMemoryOf are prefilled from the recurring gift by ReviewBeforePayment.
        /// </summary>
        [DataField, NiceName("In Honor Of")]
        public string InHonorOf { get; set; }

        [DataField, NiceName("In Memory Of")]
        public string InMemoryOf { get; set; }
        [DataField, NiceName("Send Recurring Gift Thank You")]
        public bool SendRecurringGiftThankYou { get; set; }

        /// <summary>
        /// Part of the review form's DataFields, so it round-trips through the shape even though no
        /// field in that form displays it directly.
        /// </summary>
        [DataField]
        [ManagedDate]
        [NiceName("Past Donated Date")]
        public string PastPayDate { get; set; }

        /// <summary>
        /// Eight dashboard counters written by LogPaymentsLanding and read by the templates in
        /// LogPaymentsLandingForm. The keys written into p, these property names and the {{...}}
        /// placeholders must be spelled identically, including "Upcomming", or the landing page
        /// shows blanks.
        /// </summary>
        [DataField]
        public int RecurAutoOverdue { get; set; }
        [DataField]
        public int RecurAutoUpcomming { get; set; }
        [DataField]
        public int RecurManualOverdue { get; set; }
        [DataField]
        public int RecurManualUpcomming { get; set; }
        [DataField]
        public int PledgeAutoOverdue { get; set; }
        [DataField]
        public int PledgeAutoUpcomming { get; set; }
        [DataField]
        public int PledgeManualOverdue { get; set; }
        [DataField]
        public int PledgeManualUpcomming { get; set; }

        /// <summary>
        /// The width, in days, of the "due soon" window. It comes from the PaymentReminderDays
        /// client setting and is echoed in the landing labels ("due in the next N days").
        /// </summary>
        [DataField]
        public int ReminderDays { get; set; }

        /// <summary>
        /// ReviewBeforePayment clears this date, and both manual save actions refuse to proceed
        /// while it is null or empty. The user therefore always enters the real gift date, not the
        /// scheduled one.
        /// </summary>
        [DataField, ManagedDate, NiceName("Date of Gift")]
        public string OverrideDonatedOnDate { get; set; }

        /// <summary>
        /// Type-ahead is turned off for this picker, and its display text comes from
        /// SolicitorPersonTitle. ReviewBeforePayment prefills the ID from the recurring gift.
        /// </summary>
        [DataField, NiceName("Solicitor Person"), PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickList), AllowNew = false, Mode = PicklistMode.CanSearchNotFreeForm, JITDisplayPropertyName = "SolicitorPersonTitle"), ForeignKey(typeof(Person), null, "SolicitorPersonTitle", "SolicitorPerson")]
        public Guid? SolicitorPersonID { get; set; }

        [DataField, NiceName("Solicitor Person"), Sortable, Searchable]
        public string SolicitorPersonTitle { get; set; }


        /// <summary>
        /// Note, DonorsNote and PersonalizedNote are each copied from the recurring gift when a
        /// manual installment is reviewed.
        /// </summary>
        [DataField, IsTextArea, NiceName("Note")]
        public string Note { get; set; }

        [DataField, IsTextArea, NiceName("Donor's Note")]
        public string DonorsNote { get; set; }

        [DataField, IsTextArea, NiceName("Personalized Note")]
        public string PersonalizedNote { get; set; }

        /// <summary>
        /// New records start with empty tracking text. ReviewBeforePayment copies the recurring
        /// gift's TrackingData into the shape.
        /// </summary>
        [NiceName("Tracking Data"), DataField, DoNotEncode, Searchable, IsTextArea, NewValue("")]
        public string TrackingData { get; set; }

        /// <summary>
        /// Builds the landing dashboard. It reads the reminder window once, fills the eight
        /// counters plus ReminderDays into the incoming parameter dictionary, and returns that same
        /// dictionary as the form's data.
        /// </summary>
        public StateConfiguration LogPaymentsLanding => new StateConfiguration() { Command = "LogPaymentsLanding", LayoutCommand = "LogPaymentsLandingForm", Label = LabelConfiguration.TextOnly("Log Hands-On Donation Payments"), Method = MethodConfiguration.LambdaMethod(p =>
        {
            // Read once so that every "upcoming" count below uses the same window.
            var reminder_days = ClientSettingBase<int, Galsanex.Platform.Application.ClientSettings.PaymentReminderDays>.GetValue();
            // Unpaid automatic recurring installments. Only the past-due ones are counted here;
            // the upcoming count comes from a separate App call.
            var schedules = DonationRecurTemplateSchedule.App.SearchUnpaidOfflinePayments();

            // Overdue means the ScheduleDate text sorts before the text of the current time. This
            // comparison works on strings, so ScheduleDate and ToProperString must produce a
            // format in which text order follows date order.
            p["RecurAutoOverdue"] = schedules.Where(x => string.Compare(x.ScheduleDate, DateTime.Now.ToProperString()) < 0).Count();
            // The App method applies the reminder window itself and returns the count directly.
            p["RecurAutoUpcomming"] = DonationRecurTemplateSchedule.App.UpcomingOfflinePayments(reminder_days);

            // Same rule as the automatic count, applied to manual recurring installments.
            p["RecurManualOverdue"] = DonationRecurTemplateSchedule.App.SearchUnpaidManualOfflinePayments().Where(x => string.Compare(x.ScheduleDate, DateTime.Now.ToProperString()) < 0).Count();
            p["RecurManualUpcomming"] = DonationRecurTemplateSchedule.App.UpcomingManualOfflinePayments(reminder_days);

            // Waiting automatic pledge payments. PaymentDue is compared as a DateTime, not as
            // text.
            var pstuff = PaymentAutoInformationOther.App.GetWaitingAutoPayments().PagedData;
            // Example: 10 waiting payments with 3 past due give Overdue 3 and Upcoming 7. Every
            // payment that is not yet due counts as upcoming, with no reminder-day limit, unlike
            // the manual pledge count below.
            var pstuff_overdue = pstuff.Where(x => x.PaymentDue < DateTime.Now).Count();
            p["PledgeAutoOverdue"] = pstuff_overdue;
            p["PledgeAutoUpcomming"] = pstuff.Count - pstuff_overdue;
            // The caller's query modifiers are passed through, so any filters or paging in p also
            // shape these pledge counts.
            var paymentstuff = DonationPayment.GetManualPledgePaymentsDue(null, p.GetQueryModifiers());
            p["PledgeManualOverdue"] = paymentstuff.Where(x => string.Compare(x.PaymentDueDate, DateTime.Now.ToProperString()) < 0).Count();
            // Upcoming means due now or later but before now plus reminder_days. With
            // reminder_days 14, a payment due in 20 days is not counted, and neither is an overdue
            // one. Both bounds are compared as text.
            p["PledgeManualUpcomming"] = paymentstuff.Where(x => string.Compare(x.PaymentDueDate, DateTime.Now.ToProperString()) >= 0 && string.Compare(x.PaymentDueDate, DateTime.Now.AddDays(reminder_days).ToProperString()) < 0).Count();

            // Lets the labels state the same window that the counts used.
            p["ReminderDays"] = reminder_days;

            // Returns the incoming dictionary rather than a new one, so any other keys the caller
            // sent come back unchanged.
            return p;
        }) };

        /// <summary>
        /// The method is resolved by name on DonationRecurTemplateSchedule.App, so renaming
        /// SearchUnpaidOfflinePayments there breaks this state without a compile error.
        /// </summary>
        public StateConfiguration OfflinePaymentSearch => new StateConfiguration { Command = "OFFLINEPAYMENTSEARCH", LayoutCommand = "OFFLINEPAYMENTSEARCHFORM", Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplateSchedule.App), "SearchUnpaidOfflinePayments"), Label = LabelConfiguration.TextAndIcon("Log External Automatic Recurring Gifts", "tw-icon-money"), OperatingOnTypes = new List<Type>() { typeof(DonationRecurTemplateSchedule) } };
        /// <summary>
        /// The manual counterpart of OfflinePaymentSearch. Its rows are settled through
        /// ReviewBeforePayment instead of the direct payment actions.
        /// </summary>
        public StateConfiguration OfflineManualPaymentSearch => new StateConfiguration { Command = "OfflineManualPaymentSearch", LayoutCommand = "OfflineManualPaymentSearchForm", Label = LabelConfiguration.TextAndIcon("Log External Automatic Recurring Gifts", "tw-icon-money"), Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplateSchedule.App), "SearchUnpaidManualOfflinePayments"), OperatingOnTypes = new List<Type>() { typeof(DonationRecurTemplateSchedule) } };
        /// <summary>
        /// Builds the prefilled donation shape for one manual installment. It first checks the
        /// oldest-installment rule, then loads the recurring gift and copies its settings into a
        /// fresh admin shape.
        /// </summary>
        public StateConfiguration ReviewBeforePayment => new StateConfiguration { Command = "ReviewBeforePayment", LayoutCommand = "ReviewBeforePaymentForm", Label = LabelConfiguration.TextAndIcon("Review Payment Before Settling", "tw-icon-payment"), Selection = SelectionConfiguration.RequiredAndEnableOn(), OperatingOnTypes = new List<Type>() { typeof(Donation), typeof(DonationRecurTemplateSchedule) }, CausesDataChange = true, Method = MethodConfiguration.LambdaMethod(p =>
        {
            var is_confirmed = p.GetValueOr<bool?>("Confirmed", null);
            // A missing IsOldestOutstandingPayment counts as false, so a caller that omits it gets
            // the warning unless Confirmed is true.
            var is_old_installment = p.GetValueOr<bool>("IsOldestOutstandingPayment", false);
            var vr = new ValidationResultCollection();
            // Cases: Confirmed null or false with a non-oldest row returns the warning and stops.
            // Confirmed true goes on for any row. An oldest row goes on whatever Confirmed holds.
            if ((is_confirmed == false || !is_confirmed.HasValue) && is_old_installment == false)
            {
                // The warning is returned in place of the shape, so nothing is prefilled until the
                // request is resent with Confirmed true.
                vr.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning, Message = "The installment you are attempting to settle is not the oldest unpaid installment for this donor's recurring gift subscription. Are you sure you want to proceed?" });
                return vr;
            }

            // Both IDs are required. A missing one throws instead of returning a validation
            // result.
            var dtsid = p.GetValueOr<Guid?>("DonationRecurTemplateScheduleID", null);
            if (!dtsid.HasValue) throw new Exception("No DonationRecurTemplateScheduleID Provided");
            var drtid = p.GetValueOr<Guid?>("DonationRecurTemplateID", null);
            if (!drtid.HasValue) throw new Exception("No DonationRecurTemplateID Provided");
            var dtsa = DonationRecurTemplateSchedule.App.Get(dtsid.Value);
            var drta = DonationRecurTemplate.App.Get(drtid.Value);
            // The shape starts from the recurring gift's own data. The lines below then overwrite
            // selected fields with the gift's current values.
            var adsr = Donation.App.GetNewAdminDonationShapeFromRecur(drtid.Value);
            // A template title is looked up only when the recurring gift references a template;
            // otherwise it keeps whatever the new shape had.
            if (drta.DonationTemplateID.HasValue)
            {
                var dtemplate = DonationTemplate.App.Get(drta.DonationTemplateID.Value);
                adsr.DonationTemplateTitle = dtemplate.Title;
            }
            adsr.InHonorOf = drta.InHonorOf;
            adsr.InMemoryOf = drta.InMemoryOf;
            adsr.DonateAnonymously = drta.DonateAnonymously;
            adsr.FundID = drta.FundID;
            adsr.SolicitorPersonID = drta.SolicitorPersonID;
            adsr.Note = drta.Note;
            adsr.PersonalizedNote = drta.PersonalizedNote;
            adsr.DonorsNote = drta.DonorsNote;
            // Cleared so the user must enter the actual gift date, which the manual save actions
            // require.
            adsr.OverrideDonatedOnDate = null;
            // Shown in the form as the scheduled date for reference.
            adsr.FuturePayDate = drta.CalculatedNextRecurDate;
            adsr.TrackingData = drta.TrackingData;
            // The shape becomes the review form's data. The form's DataFields decide which of its
            // properties reach the client.
            return adsr;
        }) };
        /// <summary>
        /// Settles automatic installments straight from the grid; multiple rows may be selected.
        /// Each call handles the one DonationRecurTemplateScheduleID found in its parameters and
        /// throws when that ID is missing.
        /// </summary>
        public ActionConfiguration MakePayment => new ActionConfiguration { Command = "MAKEPAYMENT", Label = LabelConfiguration.TextAndIcon("Log/Settle Payments", "tw-icon-payment"), Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(), OperatingOnTypes = new List<Type>() { typeof(Donation), typeof(DonationRecurTemplateSchedule) }, CausesDataChange = true, Method = MethodConfiguration.LambdaMethod(p =>
        {
            var id = p.GetValueOr<Guid?>("DonationRecurTemplateScheduleID", null);
            if (!id.HasValue) throw new Exception("A null DonationRecurTemplateScheduleID was provided.");
            var is_confirmed = p.GetValueOr<bool?>("Confirmed", null);
            var is_old_installment = p.GetValueOr<bool>("IsOldestOutstandingPayment", false);
            var vr = new ValidationResultCollection();
            // Adds the same oldest-installment warning as ReviewBeforePayment, but whether to
            // actualize is decided separately below.
            if ((is_confirmed == false || !is_confirmed.HasValue) && is_old_installment == false)
            {
                vr.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning, Message = "The installment you are attempting to settle is not the oldest unpaid installment for this donor's recurring gift subscription. Are you sure you want to proceed?" });
            }
            // Actualizes when Confirmed is true, or when Confirmed is absent and the row is the
            // oldest. With Confirmed false on the oldest row, neither branch fires and an empty
            // result collection is returned.
            if (is_confirmed == true || (is_confirmed == null && is_old_installment == true))
            {
                // Appeal, campaign and fund are read from the parameters and are null when absent.
                // They are handed to Actualize alongside the schedule ID.
                return DonationRecurTemplateSchedule.App.Actualize(id.Value, p.GetValueOr<Guid?>("DonationAppealID", null), p.GetValueOr<Guid?>("DonationCampaignID", null), p.GetValueOr<Guid?>("FundID", null));
            }
            else return vr;
        }) };
        /// <summary>
        /// Same confirmation gate as MakePayment, but it settles through ActualizeWithConfirmation,
        /// which receives only the schedule ID; appeal, campaign and fund parameters are not passed
        /// on.
        /// </summary>
        public ActionConfiguration MakePaymentAndEmail => new ActionConfiguration { Command = "MAKEPAYMENTANDEMAIL", Label = LabelConfiguration.TextAndIcon("Log/Settle Payments and<br/>Send Confirm. Email", "tw-icon-sendnewemail"), Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(), OperatingOnTypes = new List<Type>() { typeof(Donation), typeof(DonationRecurTemplateSchedule) }, CausesDataChange = true, Method = MethodConfiguration.LambdaMethod(p =>
        {
            var id = p.GetValueOr<Guid?>("DonationRecurTemplateScheduleID", null);
            if (!id.HasValue) throw new Exception("A null DonationRecurTemplateScheduleID was provided.");
            var is_confirmed = p.GetValueOr<bool?>("Confirmed", null);
            var is_old_installment = p.GetValueOr<bool>("IsOldestOutstandingPayment", false);
            var vr = new ValidationResultCollection();
            if ((is_confirmed == false || !is_confirmed.HasValue) && is_old_installment == false)
            {
                vr.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning, Message = "The installment you are attempting to settle is not the oldest unpaid installment for this donor's recurring gift subscription. Are you sure you want to proceed?" });
            }
            if (is_confirmed == true || (is_confirmed == null && is_old_installment == true))
            {
                return DonationRecurTemplateSchedule.App.ActualizeWithConfirmation(id.Value);
            }
            else return vr;
        }) };

        /// <summary>
        /// Saves a reviewed manual installment as a donation. The form's values are applied to a
        /// new shape, which is validated, checked for a gift date and actualized against the
        /// schedule; donor profile members are then added and a result message is chosen.
        /// DonationID and DonationRecurTemplateID are named for application back onto the caller
        /// when the action returns.
        /// </summary>
        public ActionConfiguration MakeManualPayment => new ActionConfiguration { Command = "MakeManualPayment", Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(), Label = LabelConfiguration.TextAndIcon("Save Donation", "tw-icon-saveandclose"), ResetDirty = true, Close = true, CausesDataChange = true, OperatingOnTypes = new List<Type>() { typeof(Donation), typeof(DonationRecurTemplateSchedule) }, ApplyParametersOnReturn = new List<string>() { nameof(DonationID), nameof(DonationRecurTemplateID) }, Method = MethodConfiguration.LambdaMethod(p =>
        {
            // Everything below shares one read-committed transaction. Complete is reached only on
            // success, so early returns and thrown exceptions leave the block without completing
            // it.
            using (var transaction = TransactionHelper.NewReadCommitted())
            {
                var adsr = new AdminDonationShape();
                // Fills the shape from the posted parameters by name. This is why the review
                // form's DataFields mirror the shape's properties.
                adsr.ApplyDictionary(p);
                var x = adsr.Validate();
                // Shape validation failures are returned before any gift-date or schedule checks
                // run.
                if (!x.WasSuccessful) return x;
                var odonat = p.GetValueOr<string>("OverrideDonatedOnDate", null);
                // A null or empty gift date adds a "Donated On" error and stops here.
                if (String.IsNullOrEmpty(odonat))
                {
                    x.AddResult("Donated On", "Donated date required to make this payment");
                    return x;
                }

                var recid = p.GetValueOr<Guid?>("DonationRecurTemplateID", null);
                // The presence of the recurring gift ID alone marks the donation as an actualized
                // recurring gift; the ID's value is not used otherwise.
                if (recid.HasValue) adsr.IsActualizedRecurGift = true;
                var make_initial_payment = p.GetValueOr<bool>("MakeInitialPayment", false);
                // When MakeInitialPayment is false or missing, the initial pledge amount is forced
                // to zero, whatever the form sent.
                if (!make_initial_payment)
                {
                    adsr.PledgeInitialPaymentAmount = new Decimal();
                }

                var pledge_id = p.GetValueOr<Guid?>("DonationRecurTemplateScheduleID", null);
                // A missing schedule ID throws instead of returning a validation result, so the
                // transaction is not completed.
                if (!pledge_id.HasValue) throw new Exception("DonationRecurTemplateScheulID require");
                // Creates the donation for this schedule from the shape, passing false for the
                // second argument. Its result replaces the earlier validation collection.
                x = DonationRecurTemplate.App.ActualizeDonationForScheduleFromShape(pledge_id.Value, false, adsr);
                if (x.WasSuccessful)
                {
                    // Runs only after a successful actualization; the results are merged with +=,
                    // so a failure here turns the whole outcome unsuccessful.
                    x += DonorProfile.App.AddDonorProfileMembersForUI((Guid)adsr.DonorProfileID, p);
                }
                if (x.WasSuccessful)
                {
                    // The message depends on the shape's give option. For example, GiveOption
                    // "Once" with "Future" and payment mode "AuthorizeNet" yields the
                    // automatic-billing text, and any other mode yields the future-payment text.
                    if (adsr.GiveOption == "Once")
                    {
                        switch (adsr.GiveOncePaymentScheduleChoice)
                        {
                            case "PayNow":
                                x.Message = "A new gift donation was created and paid completely.";
                                break;
                            case "Future":
                                if (adsr.PaymentOptions.PaymentMode == "AuthorizeNet")
                                {
                                    x.Message = "A new pledge donation was created and will be billed automatically at a future date.";
                                }
                                else
                                {
                                    x.Message = "A new pledge donation was created with payment made at a future date.";
                                }
                                break;
                            case "PaySomeNowAndInstallmentsOffline":
                                x.Message = "A new pledge donation was created that will be paid offline.";
                                break;
                            case "OnlineInstallments":
                                x.Message = "A new pledge donation was created which will be billed automatically according to its schedule.";
                                break;
                            // Unlisted schedule choices leave whatever message the actualization
                            // produced.
                            default:
                                break;
                        }
                    }
                    else if (adsr.GiveOption == "Recur")
                    {
                        x.Message = "A Recurring Gift was created. New Recur Gift Donations will not be created until the Recurring Gift gets billed.";
                    }
                }
                // When the result data is a parameter dictionary, the donor, its class and its
                // profile are added so the caller can refresh them.
                if (x.WasSuccessful && x.Data is ParameterDictionary)
                {
                    var xstuff = x.Data as ParameterDictionary;
                    xstuff["ParentID"] = adsr.ParentID;
                    xstuff["ParentSystemClassID"] = adsr.ParentSystemClassID;
                    xstuff["DonorProfileID"] = adsr.DonorProfileID;
                }
                // The single commit point; any unsuccessful result returns with the transaction
                // uncompleted.
                if (x.WasSuccessful) transaction.Complete();
                return x;
            }
        }) };

        /// <summary>
        /// The same save as MakeManualPayment, followed by a confirmation email for the new
        /// donation. The email is sent only after the transaction block has ended.
        /// </summary>
        public ActionConfiguration MakeManualPaymentAndEmail => new ActionConfiguration { Command = "MakeManualPaymentAndEmail", Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(), Label = LabelConfiguration.TextAndIcon("Save Donation and Email", "tw-icon-sendnewemail"), ResetDirty = true, Close = true, CausesDataChange = true, OperatingOnTypes = new List<Type>() { typeof(Donation), typeof(DonationRecurTemplateSchedule) }, ApplyParametersOnReturn = new List<string>() { nameof(DonationID), nameof(DonationRecurTemplateID) }, Method = MethodConfiguration.LambdaMethod(p =>
        {
            // Declared outside the using block so the result and the new donation's ID remain
            // available for the email step after the transaction.
            var x = ValidationResultCollection.Success;
            Guid? con = null;
            using (var transaction = TransactionHelper.NewReadCommitted()) {
            var adsr = new AdminDonationShape();
            adsr.ApplyDictionary(p);
            x = adsr.Validate();
            if (!x.WasSuccessful) return x;
            var odonat = p.GetValueOr<string>("OverrideDonatedOnDate", null);
            if (String.IsNullOrEmpty(odonat))
            {
                x.AddResult("Donated On", "Donated date required to make this payment");
                return x;
            }

            var recid = p.GetValueOr<Guid?>("DonationRecurTemplateID", null);
            if (recid.HasValue) adsr.IsActualizedRecurGift = true;
            var make_initial_payment = p.GetValueOr<bool>("MakeInitialPayment", false);
            if (!make_initial_payment)
            {
                adsr.PledgeInitialPaymentAmount = new Decimal();
            }

            var pledge_id = p.GetValueOr<Guid?>("DonationRecurTemplateScheduleID", null);
            if (!pledge_id.HasValue) throw new Exception("DonationRecurTemplateScheulID require");
            x = DonationRecurTemplate.App.ActualizeDonationForScheduleFromShape(pledge_id.Value, false, adsr);
            if (x.WasSuccessful)
            {
                x += DonorProfile.App.AddDonorProfileMembersForUI((Guid)adsr.DonorProfileID, p);
            }
            if (x.WasSuccessful)
            {
                if (adsr.GiveOption == "Once")
                {
                    switch (adsr.GiveOncePaymentScheduleChoice)
                    {
                        case "PayNow":
                            x.Message = "A new gift donation was created and paid completely.";
                            break;
                        case "Future":
                            if (adsr.PaymentOptions.PaymentMode == "AuthorizeNet")
                            {
                                x.Message = "A new pledge donation was created and will be billed automatically at a future date.";
                            }
                            else
                            {
                                x.Message = "A new pledge donation was created with payment made at a future date.";
                            }
                            break;
                        case "PaySomeNowAndInstallmentsOffline":
                            x.Message = "A new pledge donation was created that will be paid offline.";
                            break;
                        case "OnlineInstallments":
                            x.Message = "A new pledge donation was created which will be billed automatically according to its schedule.";
                            break;
                        default:
                            break;
                    }
                }
                else if (adsr.GiveOption == "Recur")
                {
                    x.Message = "A Recurring Gift was created. New Recur Gift Donations will not be created until the Recurring Gift gets billed.";
                }
            }

            if (x.WasSuccessful && x.Data is ParameterDictionary)
            {
                var xstuff = x.Data as ParameterDictionary;
                xstuff["ParentID"] = adsr.ParentID;
                xstuff["ParentSystemClassID"] = adsr.ParentSystemClassID;
                xstuff["DonorProfileID"] = adsr.DonorProfileID;
                // The email step needs the new DonationID. Without a parameter dictionary in the
                // result, con stays null and no email is sent.
                con = xstuff.GetValueOr<Guid?>("DonationID", null);
            }

            if (x.WasSuccessful) transaction.Complete();
            }
            // Runs after the transaction block. Any exception from the email step is caught and
            // discarded, so the save result is returned unchanged whether or not the email went
            // out.
            try
            {
                if (x.WasSuccessful && con.HasValue)
                {
                    // The template ID comes from a client setting and may be null; it is passed
                    // through as is.
                    Guid? confid = ClientSettings.DonationRecurringGiftActualizeConfirmationEmailTemplateID.GetValue();
                    var confirmation = Donation.App.SendPaymentMadeConfirmationEmailForDonation(con.Value, confid);
                }             
            }
            catch (Exception) { }
            return x;
        }) };
        #endregion
        #region Layouts 

        /// <summary>
        /// The landing page: a collapsible help panel, then two field sets with two quadrants each.
        /// Every quadrant pairs a button, which names a state or view link on this view, with a
        /// template that shows its overdue and upcoming counts.
        /// </summary>
        public LayoutConfiguration LogPaymentsLandingForm => new FormConfiguration { 
            LayoutCommand = "LogPaymentsLandingForm", 
            Label = LabelConfiguration.TextOnly("Log Hands-On Donation Payments"),
            Items = new List<LayoutFieldConfiguration>
            {

                new FieldSetConfiguration { 
                    // The field set itself never collapses. The help text toggles through the
                    // button's data-target, which must match the id of the help div in the same
                    // template.
                    Collapsed = false,
                    Collapsible = false,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("<p><button class='btn btn-white btn-warning btn-bold' style='margin-bottom: 10px' data-toggle='collapse' data-target='#dologhandsonhelp'> <span class='icon-question-circle orange'></span> Click Here For Instructions [+/-] <span class='icon-caret-down'></span></button></p><div class='tw-assessment-note alert alert-info collapse' id='dologhandsonhelp' style='height: auto; margin: 0px 0px 15px 15px; font-style: normal; float: left;'> <div>Hands-On payments are payments for installments that are not processed via Authorize.net (e.g., payroll deductions, checks, paypal, cash, etc.). This tool displays all of your outstanding payment installments as well as those due in the near future for pledges and recurring gifts that need to be logged into JalmeVo and are not processed by Authorize.net. You may notice that there are four buttons corresponding to the four kinds of Hands-On payments: <ol> <li>Log <span style='color: #136194; font-weight: bold'>Automatic</span> <strong>Recurring Gifts</strong>: Use this button to settle <em>recurring gifts</em> that are paid using methods that do not vary between installments. Recurring gifts paid by payroll deductions are a common example of this. They are paid in regular installments and the details of the payment method (payroll account) do not change between installments. Other payment methods that may be settled with this button include cash or check recurring gifts whose details don't change (e.g., check payments where you do not actually care to specify the check number), paypal, and any other method whose details do not change between installments.</li><li>Log <span style='color: #7b68af; font-weight: bold'>Manual</span> <strong>Recurring Gifts</strong>: Use this button to settle <em>recurring gifts</em> that are paid using methods with details that do vary between installments. Recurring gifts paid by checks are a common example of this. While every installment may be regular in the sense that it is regularly paid by check, your organization requires that each check number for each installment be stored. Since the check number may vary for each installment, this payment method is considered a manual one. Other payment methods that act this way may include cash payments where you need to log the giver and recipient for each installment or any other method that requires something unique to be entered for each installment.</li><li>Log <span style='color: #136194; font-weight: bold'>Automatic</span> <strong>Pledges</strong>: Use this button to settle <em>pledge payments</em> that are paid using methods that do not vary between installments. Pledge installments paid by payroll deductions are a common example of this. They are paid in regular installments and the details of the payment method (payroll account) do not change between installments. Other payment methods that may be settled with this button include pledges paid by cash or check whose details don't change (e.g., check payments where you do not actually care to specify the check number), paypal, and any other method whose details do not change between installments.</li><li>Log <span style='color: #7b68af; font-weight: bold'>Manual</span> <strong>Pledges</strong>: Use this button to settle <em>pledge payments</em> that are paid using methods with details that do vary between installments. Pledges installments paid by checks are a common example of this. While every installment may be regular in the sense that it is regularly paid by check, your organization requires that each check number for each installment be stored. Since the check number may vary for each installment, this payment method is considered a manual one. Other payment methods that act this way may include cash payments where you need to log the giver and recipient for each installment or any other method that requires something unique to be entered for each installment.</li></ol> The actionable items listed under each button display the installments overdue as well as the installments due in the near future. Click on any button to review the installments ready to be paid in each category. Then, simply select the installments to be logged and log them. </div></div>"),
	                    }
                    }, 

				    new FieldSetConfiguration { 
                        Label = LabelConfiguration.TextOnly("Recurring Gifts"), 
                        Collapsed = false,
	                    Collapsible = false,
						Items = new List<LayoutFieldConfiguration>
						{
							ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,
							new List<LayoutFieldConfiguration>{
								new FH(new FFH { FieldConfiguration.Button("OfflinePaymentSearch", LabelConfiguration.TextAndIcon("Log Automatic Recurring Gifts<br />(payment details do not vary for installments)", "tw-icon-automatic")).WithCssClass("tw-metro-button longtxt col-xs-12"),
								    FieldConfiguration.TemplateField("Actionable Items:</br>PAST DUE Automatic Recurring Gifts: {{#gt RecurAutoOverdue 0}}<font color=\"red\">{{/gt}}{{RecurAutoOverdue}}</font></br>NEW Recurring Gifts due in the next {{ReminderDays}} days: {{RecurAutoUpcomming}}").WithCssClass("col-xs-12")}).WithCssClass("col-sm-6 col-xs-12 tw-log-hands-on-quadrant"),
								new FH(new FFH { FieldConfiguration.Button("OfflineManualPaymentSearch", LabelConfiguration.TextAndIcon("Log Manual Recurring Gifts<br />(payment details vary for installments)", "tw-icon-manual")).WithCssClass("tw-metro-button longtxt col-xs-12"),
								    FieldConfiguration.TemplateField("Actionable Items:</br>PAST DUE Manual Recurring Gifts: {{#gt RecurManualOverdue 0}}<font color=\"red\">{{/gt}}{{RecurManualOverdue}}</font></br>NEW Recurring Gifts due in the next {{ReminderDays}} days: {{RecurManualUpcomming}}").WithCssClass("col-xs-12")}).WithCssClass("col-sm-6 col-xs-12 tw-log-hands-on-quadrant")
								}
							)
					    }
                    },

                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Pledge Payments"),
                        Collapsed = false,
                        Collapsible = false,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,
                                new List<LayoutFieldConfiguration>{
                                new FH(new FFH { FieldConfiguration.Button("ViewAutoPledgeTool", LabelConfiguration.TextAndIcon("Log Automatic Pledge Payments<br />(payment details do not vary for installments)", "tw-icon-automatic")).WithCssClass("tw-metro-button longtxt col-xs-12"),
                                    FieldConfiguration.TemplateField("Actionable Items:</br>PAST DUE Automatic Pledge Payments: {{#gt PledgeAutoOverdue 0}}<font color=\"red\">{{/gt}}{{PledgeAutoOverdue}}</font></br>NEW Automatic Pledge Payments due in the next {{ReminderDays}} days: {{PledgeAutoUpcomming}}").WithCssClass("col-xs-12")}).WithCssClass("col-sm-6 col-xs-12 tw-log-hands-on-quadrant"),

                                new FH(new FFH { FieldConfiguration.Button("ViewManualPledgeTool", LabelConfiguration.TextAndIcon("Log Manual Pledge Payments<br />(payment details vary for installments)", "tw-icon-manual")).WithCssClass("tw-metro-button longtxt col-xs-12"),
                                    FieldConfiguration.TemplateField("Actionable Items:</br>PAST DUE Manual Pledge Payments: {{#gt PledgeManualOverdue 0}}<font color=\"red\">{{/gt}}{{PledgeManualOverdue}}</font></br>NEW Manual Pledge Payments due in the next {{ReminderDays}} days: {{PledgeManualUpcomming}}").WithCssClass("col-xs-12")}).WithCssClass("col-sm-6 col-xs-12 tw-log-hands-on-quadrant")
                            })
                        }
                    }
                }
            };
        /// <summary>
        /// Grid of automatic recurring installments due, sorted by oldest schedule date first.
        /// DataFields include IsOldestOutstandingPayment so that each row carries the flag the
        /// payment actions check.
        /// </summary>
        public LayoutConfiguration OfflinePaymentSearchForm => new FormConfiguration
        {
            LayoutCommand = "OFFLINEPAYMENTSEARCHFORM",
            DataFields = new List<String>() { nameof(DonationRecurTemplateScheduleID), nameof(DonationRecurTemplateID), nameof(ScheduleDate), nameof(DonationRecurTemplateTitle), nameof(DonationAppealID), nameof(FundID), nameof(DonationCampaignID), nameof(DonationAppealTitle), nameof(FundTitle), nameof(DonationCampaignTitle), "IsOldestOutstandingPayment" },
            InitialSort = new SortBy { PropertyName = nameof(ScheduleDate), Direction = SortDirection.ASC },
            Label = LabelConfiguration.TextAndIcon("External Automatic Recurring Gifts Due", "tw-icon-money"), ListenForDataChanges = true,
            TopToolbar = new List<ToolbarItemConfiguration>
            {
                ToolbarItemConfiguration.Action("Close"),
                ToolbarItemConfiguration.Action("MakePayment"),
                                ToolbarItemConfiguration.Action("MakePaymentAndEmail"),

                                ToolbarItemConfiguration.Action("ViewRecur"),
                ToolbarItemConfiguration.Search,
                ToolbarItemConfiguration.Picklist(typeof(DonationCampaign.DonationCampaignPickList), nameof(DonationCampaignID), PrimitiveType.Guid, "By Campaign", 100),
                ToolbarItemConfiguration.Picklist(typeof(Fund.FundPickList), nameof(FundID), PrimitiveType.Guid, "By Fund", 100),
                ToolbarItemConfiguration.Picklist(typeof(DonationAppeal.DonationAppealPickList), nameof(DonationAppealID), PrimitiveType.Guid, "By Appeal", 100)
            },
            Items = new List<LayoutFieldConfiguration>
            {
                new GridConfiguration
                {
                    // Rows come from the data under Schedules. The zero-width first column keeps
                    // IsOldestOutstandingPayment in the row without showing it, and
                    // double-clicking a row opens the recurring gift editor.
                    PropertyName = "Schedules",

                    DoubleClickPropertyName = "ViewRecur",
                    ColumnSetup = new List<GridColumnConfiguration>(){
                        GridColumnConfiguration.Simple("IsOldestOutstandingPayment", 0),
                        GridColumnConfiguration.Simple(nameof(ScheduleDate), 100),
                        GridColumnConfiguration.Simple(nameof(DonationRecurTemplateTitle), 300),
                        GridColumnConfiguration.Simple(nameof(DonationCampaignTitle), 120),
                        GridColumnConfiguration.Simple(nameof(DonationAppealTitle), 120),
                        GridColumnConfiguration.Simple(nameof(FundTitle), 120)
                    },
                },
            },
            BottomToolbar = new List<ToolbarItemConfiguration>{ PagingConfiguration.DefaultOn }
        };
        /// <summary>
        /// Grid of manual recurring installments. It differs from the automatic grid in three ways:
        /// it ignores dirty state, offers ReviewBeforePayment in place of the payment actions, and
        /// has no paging toolbar.
        /// </summary>
        public LayoutConfiguration OfflineManualPaymentSearchForm => new FormConfiguration
        {
            LayoutCommand = "OfflineManualPaymentSearchForm",
            DataFields = new List<String>() { nameof(DonationRecurTemplateScheduleID), nameof(DonationRecurTemplateID), nameof(ScheduleDate), nameof(DonationRecurTemplateTitle), nameof(DonationAppealID), nameof(FundID), nameof(DonationCampaignID), nameof(DonationAppealTitle), nameof(FundTitle), nameof(DonationCampaignTitle), "IsOldestOutstandingPayment" },
            ListenForDataChanges = true,
            IgnoreDirty = true,
            InitialSort = new SortBy { PropertyName = nameof(ScheduleDate), Direction = SortDirection.ASC },
            Label = LabelConfiguration.TextAndIcon("Manual Recurring Gifts Due", "tw-icon-money"),
            TopToolbar = new List<ToolbarItemConfiguration>
            {
                ToolbarItemConfiguration.Action("Close"),
                ToolbarItemConfiguration.Action("ReviewBeforePayment"),
                ToolbarItemConfiguration.Action("ViewRecur"),
                ToolbarItemConfiguration.Search,
                ToolbarItemConfiguration.Picklist(typeof(DonationCampaign.DonationCampaignPickList), nameof(DonationCampaignID), PrimitiveType.Guid, "By Campaign", 100),
                ToolbarItemConfiguration.Picklist(typeof(Fund.FundPickList), nameof(FundID), PrimitiveType.Guid, "By Fund", 100),
                ToolbarItemConfiguration.Picklist(typeof(DonationAppeal.DonationAppealPickList), nameof(DonationAppealID), PrimitiveType.Guid, "By Appeal", 100)
            },
            Items = new List<LayoutFieldConfiguration>
            {
                new GridConfiguration
                {
                    // Double-clicking a row goes straight to ReviewBeforePayment, with that row's
                    // IsOldestOutstandingPayment flag.
                    PropertyName = "Schedules",
                    DoubleClickPropertyName = "ReviewBeforePayment",
                    ColumnSetup = new List<GridColumnConfiguration>(){
                        GridColumnConfiguration.Simple("IsOldestOutstandingPayment", 0),
                        GridColumnConfiguration.Simple(nameof(ScheduleDate), 100),
                        GridColumnConfiguration.Simple(nameof(DonationRecurTemplateTitle), 300),
                        GridColumnConfiguration.Simple(nameof(DonationCampaignTitle), 120),
                        GridColumnConfiguration.Simple(nameof(DonationAppealTitle), 120),
                        GridColumnConfiguration.Simple(nameof(FundTitle), 120)
                    },
                },
            }
        };
        /// <summary>
        /// The review form for a manual installment. Its fields bind to the shape returned by
        /// ReviewBeforePayment, and its toolbar offers the two manual save actions.
        /// </summary>
        public LayoutConfiguration ReviewBeforePaymentForm
        {
            get
            {
                var sta = DonationRecurTemplateView.GetTheScheduleFieldSet();
                var its = sta.Items;
                // DataFields lists every shape property that must survive the round trip from
                // ReviewBeforePayment back to the save actions' ApplyDictionary. A property left
                // out here is not posted back.
                return new FormConfiguration
                {
                    LayoutCommand = "ReviewBeforePaymentForm",
                    Label = LabelConfiguration.TextOnly("New Donation"),
                    DataFields = new List<string>() { "DonationID", "DonorProfileID", "ParentID", "ParentTitle", "ParentSystemClassID", "DonationTemplateID", "DonorProfileTitle", "MetaDataGroupID", "GivingName", "DonateAnonymously", "AddressLine1", "CountryCode", "City", "Region", "PostalCode", "PhoneNumberText", "EmailAddressText", "Amount", "OneTimeAmount", "RecurEveryInterval", "RecurEveryCount", "DaysOfMonth", "RecurType", "GiveOption", "InHonorOf", "InMemoryOf", "GiveOncePaymentScheduleChoice", "FuturePayDate", "ImmediateAmount", "PaymentOptions", "PledgeEveryCount", "PledgeEveryInterval", "PledgeForCount", "PledgeForInterval", "PledgeTotalPayments", "PledgeIntervalAmount", "PledgeStartDate", "StartDate", "PledgeInitialPaymentAmount", "PledgeDaysOfMonth", "DonorProfiles", "ShowFAC", "ShowFund", "FundID", "FundTitle", "ShowCampaign", "DonationAppealID", "DonationAppealTitle", "ShowAppeal", "DonationCampaignID", "DonationCampaignTitle", "ShowGivingLevels", "GivingLevels", "DonationTemplateGivingLevelID", "PledgeScheduleType", "MoreDonorProfiles", "DonorProfiles", "SolicitorPersonID", "Note", "DonorsNote", "PersonalizedNote", "UseMatchingGiftDonationID", "InKindDescription", "InKindPerceivedValue", "InKindFairMarketValue", "MakeInitialPayment", "ShowPaymentInfo", "GiftMatchingStatus", "GiftMatchingDescription", "OverrideDonatedOnDate", "DonorProfileSelectionMessage", "PastPayDate", "PleaseRefreshThePaymentOptions", "DonationRecurTemplateID", "DonationTemplateTitle", "SolicitorPersonTitle" },
                    CssClass = "tw-public-donation-form-view-wrapper",
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action(nameof(MakeManualPayment)),
                        ToolbarItemConfiguration.Action(nameof(MakeManualPaymentAndEmail)),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new FieldSetConfiguration {
                        // Holds the reference dates and amounts next to the required gift date and
                        // amount inputs.
                        Label = LabelConfiguration.TextOnly("Payment Information"),
                        CssClass = "tw-subfieldset-spacer",
                        Items = new List<LayoutFieldConfiguration>
                        {
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,
                            new List<LayoutFieldConfiguration>
                            {
                                new FieldSetConfiguration
                                {
                                // Shown only while ShowGivingLevels equals "true". The radio list
                                // reads its options from the shape's GivingLevels.
                                CssClass = "tw-subfieldset-level1",
                                Label = LabelConfiguration.TextOnly("Giving Levels"),
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.TemplateField("Choose a gift level, or choose Other and enter a custom amount below"),
                                    FieldConfiguration.RadioGroup("DonationTemplateGivingLevelID", "null", new RadioGroupConfiguration {
                                        GetItemsFromPropertyName = "GivingLevels",
                                        GetItemsTextPropertyName = nameof(DonationTemplateGivingLevel.Full.DisplayText),
                                        GetItemsValuePropertyName = "DonationTemplateGivingLevelID",
                                        NoneTitle = "Other (specify below)",
                                        ShowClearButton = true
                                    })
                                },
                                DataAwareness = new DataAwareChangeConfiguration { PropertyName = "ShowGivingLevels", Value = "true", Type = DataAwareChangeTypeEnum.Equals }
                                },
                                new FieldSetConfiguration
                                {
                                CssClass = "tw-subfieldset-level1",
                                DataAwareness = new DataAwareChangeConfiguration { PropertyName = "DonationTemplateGivingLevelID", Value = Guid.Empty, Type = DataAwareChangeTypeEnum.NotEqual },
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.TemplateField("Scheduled Payment Date (for reference): {{FuturePayDate}}"),
                                    FieldConfiguration.Auto(nameof(OverrideDonatedOnDate)).WithRequired(),
                                    FieldConfiguration.TemplateField("Scheduled Amount (for reference): {{money OneTimeAmount}}"),
                                    FieldConfiguration.MoneyField("OneTimeAmount", "Amount", new MoneyFieldConfiguration {AllowNegative = false}).WithRequired()
                                }}
                            })
                        }
                    },
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Payment Information"),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            SubviewConfiguration.Simple("null", typeof(UnifiedPaymentItemsView), "NEWPAYMENTOPTIONSWITHOPTIONADJUST", "PAYMENTOPTIONSNOFIELDSETFORM").WithPropertyName("PaymentOptions").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "PleaseRefreshThePaymentOptions", Type = DataAwareChangeTypeEnum.Changed })
                        },
                        DataAwareness = new DataAwareChangeConfiguration { PropertyName = "ShowPaymentInfo", Value = true, Type = DataAwareChangeTypeEnum.Equals }
                    },
                    SubviewConfiguration.Simple("null", typeof(DonationAdminNewView), "DonorProfileInfoReadOnlyCondensed").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(DonorProfileID), Type = DataAwareChangeTypeEnum.Changed }),
                    FieldConfiguration.Auto(nameof(DonateAnonymously)),
                    }.Then(x => x.Add(UnifiedPaymentItemsView.ReadOnlyCondensed().Items))
                };
            }
        }

        #endregion
        #region ViewLinks
        /// <summary>
        /// Opens the automatic pledge tool in another view. The landing form's button refers to it
        /// by this property name.
        /// </summary>
        public ViewLinkConfiguration ViewAutoPledgeTool => new ViewLinkConfiguration { ViewName = typeof(AutoPaymentView), Command = "READYGRID", Label = LabelConfiguration.TextAndIcon("Log External Automatic Pledge Payments", "tw-icon-money") };
        /// <summary>
        /// Opens the manual pledge tool in another view, also referred to by property name from the
        /// landing form.
        /// </summary>
        public ViewLinkConfiguration ViewManualPledgeTool => new ViewLinkConfiguration { ViewName = typeof(PledgePaymentsDueView), Command = "LogManualPledgePayments", Label = LabelConfiguration.TextAndIcon("Log External Manual Pledge Payments", "tw-icon-money") };

        /// <summary>
        /// Needs a selected row and opens that row's recurring gift in edit mode. Both search grids
        /// use it on double-click or from the toolbar.
        /// </summary>
        public ViewLinkConfiguration ViewRecur => new ViewLinkConfiguration { ViewName = typeof(DonationRecurTemplateView), Command = "EDIT", Selection = SelectionConfiguration.RequiredAndEnableOn(), Label = LabelConfiguration.TextAndIcon("Edit Recurring Gift", "tw-icon-edit") };

        #endregion

        /// <summary>
        /// Emits the paragraph only when DonorProfileSelectionMessage is non-empty, so an empty
        /// message leaves no blank paragraph.
        /// </summary>
        [TemplateField]
        public string DonorProfileMessageTemplate => "{{#notEmpty DonorProfileSelectionMessage}}<p>{{DonorProfileSelectionMessage}}</p>{{/notEmpty}}";
        #endregion



        /// <summary>
        /// Adds DonationRecurTemplate to the state's operating types. It changes the state passed
        /// in and returns that same instance.
        /// </summary>
        public StateConfiguration ChangeForDonationRecurTemplate(StateConfiguration state)
		{
			state.OperatingOnTypes.Add(typeof(DonationRecurTemplate));
			return state;
		}

		/// <summary>
		/// Makes an embedded grid passive: the top toolbar is emptied, and the first grid loses
		/// both its double-click action and its context menu. The form still listens for data
		/// changes, so it refreshes when related records change.
		/// </summary>
		public LayoutConfiguration ChangeForDonationRecurTemplateForm(LayoutConfiguration form)
		{
			form.TopToolbar = new List<ToolbarItemConfiguration>();

			form.ListenForDataChanges = true;
			var grid = form.Items.GetFirstGrid();
			grid.DoubleClickPropertyName = null;
			grid.ContextMenu = null;
			return form;
		}

		/// <summary>
		/// New rows get a fresh Guid. The key is hidden and disabled, so users never type it.
		/// </summary>
		[PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Donation Recur Template Schedule"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
		public virtual Guid DonationRecurTemplateScheduleID { get; set; }

		/// <summary>
		/// Title and link for the parent recurring gift are shown through
		/// DonationRecurTemplateTitle.
		/// </summary>
		[PicklistField(PicklistName = typeof(DonationRecurTemplate.DonationRecurTemplatePickList), Mode = PicklistMode.NoSearchNotFreeForm), ForeignKey(typeof(DonationRecurTemplate), null, "DonationRecurTemplateTitle", "Recurring Gift"), IsRequired, NiceName("Donation Recur Template"), Sortable, DataField, DoNotEncode]
		public virtual Guid DonationRecurTemplateID { get; set; }

        [DataField, NiceName("Recurring Gift"), Sortable, Searchable]
        public string DonationRecurTemplateTitle { get; set; }

        /// <summary>
        /// Stored as text of at most 50 characters. Overdue and upcoming counts compare it as a
        /// string against formatted current dates.
        /// </summary>
        [IsRequired, NiceName("Schedule Date"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), ManagedDate]
		public virtual string ScheduleDate { get; set; }

		/// <summary>
		/// Optional link to the donation that settled this schedule; its display title comes from
		/// DonationTitle.
		/// </summary>
		[PicklistField(PicklistName = typeof(Donation.DonationPickList), Mode = PicklistMode.NoSearchNotFreeForm), ForeignKey(typeof(Donation), "DonationType", "DonationTitle", "Donation"), NiceName("Donation"), Sortable, DataField, DoNotEncode]
		public virtual Guid? DonationID { get; set; }

        [DataField, NiceName("Donation"), Sortable, Searchable]
        public string DonationTitle { get; set; }


        /// <summary>
        /// Created and Modified default to the current time and are disabled in forms.
        /// </summary>
        [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)]
		public virtual System.DateTime Created { get; set; }

		[NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
		public virtual Guid? CreatedBy { get; set; }

		[IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)]
		public virtual System.DateTime Modified { get; set; }

		[NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
		public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// A grid state derived from the base Grid and scoped to one donation. Rows are loaded
        /// through App.GetByDonationID and matched by DonationID.
        /// </summary>
        public virtual StateConfiguration ForDonation => RunAdjustment(this.Grid).Then(x => { x.Command = "FORDONATION"; x.LayoutCommand = "FORDONATIONFORM"; x.Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplateSchedule.App), "GetByDonationID"); x.OperatingOnTypeMatchPropertyName = "DonationID"; });

		/// <summary>
		/// Adapts the base grid form for use under a donation: the redundant donation column is
		/// removed, and the toolbar and context menu are routed to the donation-scoped actions.
		/// </summary>
		public virtual LayoutConfiguration ForDonationForm => RunAdjustment(this.GridForm).Then(x =>
		{
			x.LayoutCommand = "FORDONATIONFORM";
			// The Delete entry is renamed first. Edit keeps its property name and only gets a new
			// title, so the inserted "Edit " entry can still find it.
			x.Items.ChangeBy(a => a is GridConfiguration, a => { var g = (GridConfiguration)a;
                g.ColumnSetup.RemoveBy(nameof(DonationTitle));
                g.ContextMenu.ChangeBy(m => m.PropertyName == "Delete", m => { m.PropertyName = "DeleteForDonation"; m.Title = "Remove"; return m; });
                g.DoubleClickPropertyName = "EditForDonation";
                g.ContextMenu.InsertAfter(m => m.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForDonation", Title = "Edit " });
                g.ContextMenu.ChangeBy(m => m.PropertyName == "Edit", m => { m.Title = "Edit Relationship to "; return m; });
                return g;
            });
			x.TopToolbar.ChangePropertyName("New", "NewForDonation");
			// A default sort is applied only when the base form did not set one.
			if (x.InitialSort == null) AdjustGridSort(x);
			x.TopToolbar.ChangePropertyName("Delete", "DeleteForDonation");
			x.Label = LabelConfiguration.TextOnly("Donation Recur Template Schedules");
            // The Tree item is removed only when a bottom toolbar exists.
            x.BottomToolbar?.RemoveBy("Tree");
            x.FocusPropertyName = FirstFocusableField(x.Items);
		});

		/// <summary>
		/// Shows the parent donation's DonationType, taken from the surrounding view's data.
		/// </summary>
		[TemplateField]
		public string NewForDonationTemplate => "<div class='tw-info-header'>Add Donation Recur Template Schedule to Donation <b>{{#with __view}}{{DonationType}}{{/with}}</b></div>";

		/// <summary>
		/// A new-record state for adding a schedule under a donation. Its label keeps only the add
		/// icon.
		/// </summary>
		public virtual StateConfiguration NewForDonation => RunAdjustment(this.New).Then(x => { x.Command = "NEWFORDONATION"; x.LayoutCommand = "NEWFORDONATIONFORM"; x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew"); });

		/// <summary>
		/// The donation field is removed because the parent donation supplies it. The key field is
		/// wrapped in a find-or-create field set, and Enter triggers save-and-new.
		/// </summary>
		public virtual LayoutConfiguration NewForDonationForm => RunAdjustment(this.NewForm).Then(x =>
		{
			var map = new ParameterMap("DonationRecurTemplateScheduleTitle", "DonationRecurTemplateScheduleTitle");
			x.LayoutCommand = "NEWFORDONATIONFORM";
			// Removing DonationID here relies on the donation context filling it in.
			x.Items.RemoveBy(nameof(DonationID));
			x.Label.Text = "Add Donation Recur Template Schedule to Donation";
			x.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForDonationTemplate"));
			x.Items.ReplaceBy(f => f.PropertyName == nameof(DonationRecurTemplateScheduleID), new FieldSetConfiguration { Label = LabelConfiguration.TextOnly("Find an existing Donation Recur Template Schedule or create a new one..."), Layout = FieldSetLayout.Horizontal, Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto(nameof(DonationRecurTemplateScheduleID)).WithSize(SizeConfiguration.Anchor95) } });
			x.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
			x.TopToolbar.SetEnter("SaveNewAndNew");
			x.FocusPropertyName = FirstFocusableField(x.Items);
		});

		/// <summary>
		/// An edit state routed to the donation-scoped edit form.
		/// </summary>
		public virtual StateConfiguration EditForDonation => RunAdjustment(this.Edit).Then(x => { x.Command = "EDITFORDONATION"; x.LayoutCommand = "EDITFORDONATIONFORM"; x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit"); });

		/// <summary>
		/// Hides the donation field while editing under a donation and marks the first focusable
		/// field.
		/// </summary>
		public virtual LayoutConfiguration EditForDonationForm => RunAdjustment(this.EditForm).Then(x =>
		{
			x.LayoutCommand = "EDITFORDONATIONFORM";
			x.Items.RemoveBy(nameof(DonationID));
			MarkFirstFocusField(x.Items);
		});

		/// <summary>
		/// The base delete action with a donation-scoped command, labelled "Remove".
		/// </summary>
		public virtual ActionConfiguration DeleteForDonation => RunAdjustment(this.Delete).Then(x => { x.Command = "DELETEFORDONATION"; x.Label.Text = "Remove"; });

		/// <summary>
		/// A grid state scoped to one recurring gift. Rows are loaded through
		/// App.GetByDonationRecurTemplateID and matched by DonationRecurTemplateID.
		/// </summary>
		public virtual StateConfiguration ForDonationRecurTemplate => RunAdjustment(this.Grid).Then(x => { x.Command = "FORDONATIONRECURTEMPLATE"; x.LayoutCommand = "FORDONATIONRECURTEMPLATEFORM"; x.Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplateSchedule.App), "GetByDonationRecurTemplateID"); x.OperatingOnTypeMatchPropertyName = "DonationRecurTemplateID"; });

		/// <summary>
		/// Same adjustments as ForDonationForm: the recurring gift title column is removed, and the
		/// toolbar and menu are routed to the recurring-gift-scoped actions.
		/// </summary>
		public virtual LayoutConfiguration ForDonationRecurTemplateForm => RunAdjustment(this.GridForm).Then(x =>
		{
			x.LayoutCommand = "FORDONATIONRECURTEMPLATEFORM";
			x.Items.ChangeBy(a => a is GridConfiguration, a => { 
                var g = (GridConfiguration)a; g.ColumnSetup.RemoveBy(nameof(DonationRecurTemplateTitle));
                g.ContextMenu.ChangeBy(m => m.PropertyName == "Delete", m => { m.PropertyName = "DeleteForDonationRecurTemplate"; m.Title = "Remove"; return m; });
                g.DoubleClickPropertyName = "EditForDonationRecurTemplate";
                g.ContextMenu.InsertAfter(m => m.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForDonationRecurTemplate", Title = "Edit " }); 
                g.ContextMenu.ChangeBy(m => m.PropertyName == "Edit", m => { m.Title = "Edit Relationship to "; return m; }); 
                return g;
            });
			x.TopToolbar.ChangePropertyName("New", "NewForDonationRecurTemplate");
			if (x.InitialSort == null) AdjustGridSort(x);
			x.TopToolbar.ChangePropertyName("Delete", "DeleteForDonationRecurTemplate");
			x.Label = LabelConfiguration.TextOnly("Donation Recur Template Schedules");
			x.BottomToolbar?.RemoveBy("Tree");
			x.FocusPropertyName = FirstFocusableField(x.Items);
		});

		[TemplateField]
		public string NewForDonationRecurTemplateTemplate => "<div class='tw-info-header'>Add Donation Recur Template Schedule to Donation Recur Template <b>{{#with __view}}{{null}}{{/with}}</b></div>";

		/// <summary>
		/// A new-record state for adding a schedule under a recurring gift, with an icon-only
		/// label.
		/// </summary>
		public virtual StateConfiguration NewForDonationRecurTemplate => RunAdjustment(this.New).Then(x => { x.Command = "NEWFORDONATIONRECURTEMPLATE"; x.LayoutCommand = "NEWFORDONATIONRECURTEMPLATEFORM"; x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew"); });

		/// <summary>
		/// The recurring gift field is removed because the parent supplies it. The key field is
		/// wrapped in a find-or-create field set, and Enter triggers save-and-new.
		/// </summary>
		public virtual LayoutConfiguration NewForDonationRecurTemplateForm => RunAdjustment(this.NewForm).Then(x =>
		{
			var map = new ParameterMap("DonationRecurTemplateScheduleTitle", "DonationRecurTemplateScheduleTitle");
			x.LayoutCommand = "NEWFORDONATIONRECURTEMPLATEFORM";
			x.Items.RemoveBy(nameof(DonationRecurTemplateID));
			x.Label.Text = "Add Donation Recur Template Schedule to Donation Recur Template";
			x.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForDonationRecurTemplateTemplate"));
			x.Items.ReplaceBy(f => f.PropertyName == nameof(DonationRecurTemplateScheduleID), new FieldSetConfiguration { Label = LabelConfiguration.TextOnly("Find an existing Donation Recur Template Schedule or create a new one..."), Layout = FieldSetLayout.Horizontal, Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto(nameof(DonationRecurTemplateScheduleID)).WithSize(SizeConfiguration.Anchor95) } });
			x.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
			x.TopToolbar.SetEnter("SaveNewAndNew");
			x.FocusPropertyName = FirstFocusableField(x.Items);
		});

		/// <summary>
		/// An edit state routed to the recurring-gift-scoped edit form.
		/// </summary>
		public virtual StateConfiguration EditForDonationRecurTemplate => RunAdjustment(this.Edit).Then(x => { x.Command = "EDITFORDONATIONRECURTEMPLATE"; x.LayoutCommand = "EDITFORDONATIONRECURTEMPLATEFORM"; x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit"); });

		/// <summary>
		/// Hides the recurring gift field while editing under that gift and marks the first
		/// focusable field.
		/// </summary>
		public virtual LayoutConfiguration EditForDonationRecurTemplateForm => RunAdjustment(this.EditForm).Then(x =>
		{
			x.LayoutCommand = "EDITFORDONATIONRECURTEMPLATEFORM";
			x.Items.RemoveBy(nameof(DonationRecurTemplateID));
			MarkFirstFocusField(x.Items);
		});

		/// <summary>
		/// The base delete action with a recurring-gift-scoped command, labelled "Remove".
		/// </summary>
		public virtual ActionConfiguration DeleteForDonationRecurTemplate => RunAdjustment(this.Delete).Then(x => { x.Command = "DELETEFORDONATIONRECURTEMPLATE"; x.Label.Text = "Remove"; });
        /// <summary>
        /// Entries given a number set that column's width to 120; bare names use the list's default
        /// width.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns => new FastColumnList { nameof(DonationRecurTemplateScheduleID), { nameof(DonationRecurTemplateTitle), 120 }, nameof(DonationRecurTemplateID), { nameof(ScheduleDate), 120 }, { nameof(DonationTitle), 120 }, nameof(DonationID) };

		public override string GridLabelText => "Donation Recur Template Schedules";

		/// <summary>
		/// Default grid order is by recurring gift title, A to Z.
		/// </summary>
		public override SortBy GridInitialSort => new SortBy { PropertyName = "DonationRecurTemplateTitle", Direction = SortDirection.ASC };

		public override string EditFormTitle => "Edit Donation Recur Template Schedule";

		/// <summary>
		/// Reuses the new-form fields, or their override, and then appends the audit field set for
		/// the schedule key.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields => (OverrideNewFormItems ?? this.AdjustNewFormItems(NewFormFields)).Then(x => { x.Add(GetModifiableFieldset(nameof(DonationRecurTemplateScheduleID))); });

		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// Starts from the new form's extra fields and appends each audit and title field
				// only if absent. Starting from the single key gives seven names with no
				// duplicates.
				var l = NewFormAdditionalDataFields.ToList(); if (!l.Contains(nameof(Created))) l.Add(nameof(Created)); if (!l.Contains(nameof(CreatedBy))) l.Add(nameof(CreatedBy)); if (!l.Contains(nameof(Modified))) l.Add(nameof(Modified)); if (!l.Contains(nameof(ModifiedBy))) l.Add(nameof(ModifiedBy)); if (!l.Contains(nameof(DonationRecurTemplateTitle))) l.Add(nameof(DonationRecurTemplateTitle)); if (!l.Contains(nameof(DonationTitle))) l.Add(nameof(DonationTitle));
				return l.ToArray();
			}
		}

		public override string NewFormTitle => "Add Donation Recur Template Schedule";

		/// <summary>
		/// The add form asks only for the recurring gift, the schedule date and the optional
		/// donation.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration> { FieldConfiguration.Auto(nameof(DonationRecurTemplateID)), FieldConfiguration.Auto(nameof(ScheduleDate)), FieldConfiguration.Auto(nameof(DonationID)) };

		/// <summary>
		/// The key travels as hidden data so saves keep the generated Guid.
		/// </summary>
		public override string[] NewFormAdditionalDataFields => new string[] { nameof(DonationRecurTemplateScheduleID) };
    }
}
