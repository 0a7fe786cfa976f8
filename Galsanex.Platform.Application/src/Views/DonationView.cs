/*
 * Builds the grid and form view model for donations on top of a generic CRUD view base, declaring
 * data fields whose attributes drive labels, display templates, search, sort, required checks and
 * picklists. Several fields are computed from the row being shown through GetFromTransformObject,
 * which reads row values by column name such as "Amount", "DonationType" and "DonationID"; others
 * return fixed values and ignore writes. State configurations tie a command and a layout form to a
 * query method on Donation.App, and action configurations tie a command to a method that changes
 * data, along with selection rules, labels, confirmation prompts and loading masks.
 * AddDonationsToThankYou calls the AddToThankYou state's method to fetch the whole unthanked list
 * when a select-all request comes in. SaveAndClose extends the base action so that it also lists
 * Invoice among the types it operates on.
 */
namespace Galsanex.Platform.Application.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Validation;
    using Galsanex.Platform.Application.Data;


    public partial class DonationView : CrudViewBaseSimple<Donation,
        Donation.Full, Donation.App, tw_Donation, Guid>
    {

        /// <summary>
        /// Shown under the label "Donor Profile" and marked searchable and sortable, so grid search
        /// and column sorting can use it.
        /// </summary>
        [DataField,
         Searchable,
         Sortable,
         NiceName("Donor Profile")]
        public string DonorProfileActualGivingName { get; set; }

        /// <summary>
        /// Read-only; the value comes from the current row instead of from stored state. The getter
        /// returns MatchingGiftDonationID when the row has one and otherwise falls back to
        /// OtherMatchingGiftDonationID. For example, if MatchingGiftDonationID is null and
        /// OtherMatchingGiftDonationID is G, the result is G; if both are null, the result is null.
        /// </summary>
        [DataField]
        public Guid? UseMatchingGiftDonationID
        {
            get
            {
                // The first lookup takes priority, so a row carrying both IDs always reports
                // MatchingGiftDonationID.
                var m = this.GetFromTransformObject<Guid?>("MatchingGiftDonationID");

                if (m.HasValue)
                    return m;
                else
                    return this.GetFromTransformObject<Guid?>("OtherMatchingGiftDonationID");
            }
        }

        /// <summary>
        /// The template never reads this property's own value; it picks an icon from the three
        /// boolean fields below. When IsOtherGiftMatch is true, only the "another gift's match"
        /// icon shows. When it is false, the complete icon and the waiting icon each show if their
        /// own flag is true, so both can appear together. DoNotEncode lets the img markup render as
        /// HTML, and the label is a non-breaking space, which leaves the column header blank.
        /// </summary>
        [DataField,
         NiceName("&nbsp;"),
         DoNotEncode,
         TemplateColumnDisplay(TemplateText = @"
            {{#equal IsOtherGiftMatch true}}
                <img title=""This is another gift's Match."" src=""https://s3.amazonaws.com/JalmeVo/Assets/Images/gift-complete-match.png"" style=""width:20px"" />
            {{/equal}}
            {{#equal IsOtherGiftMatch false}}
                {{#equal IsGiftMatchingComplete true}}
                    <img title=""This Gift has a matching Gift."" src=""https://s3.amazonaws.com/JalmeVo/Assets/Images/gift-complete-originator.png"" style=""width:20px"" />
                {{/equal}}
                {{#equal IsGiftMatchWaiting true}}
                    <img title=""This Gift is waiting for a matching Gift."" src=""https://s3.amazonaws.com/JalmeVo/Assets/Images/gift-waiting.png"" style=""width:20px"" />
                {{/equal}}
            {{/equal}}
        ")]
        public string GiftMatchingImageSrc { get; set; }
        /// <summary>
        /// This flag and the two after it are data fields so that they reach the row data the icon
        /// template above reads; removing any of them would stop its icon from showing.
        /// </summary>
        [DataField]
        public bool IsGiftMatchingComplete { get; set; }

        [DataField]
        public bool IsGiftMatchWaiting { get; set; }

        [DataField]
        public bool IsOtherGiftMatch { get; set; }

        /// <summary>
        /// Renders DonationType and adds the subtype in parentheses only when DonationSubType
        /// exists; type "A" with subtype "B" shows "A (B)", and type "A" alone shows "A".
        /// </summary>
        [DataField,
         NiceName("Type"),
         TemplateColumnDisplay(TemplateText = "{{DonationType}}{{#exists DonationSubType}} ({{DonationSubType}}){{/exists}}")]
        public string TypeDescription { get; set; }

        /// <summary>
        /// The percent sign is added only when a value exists, so a null shows an empty cell and 75
        /// shows "75%".
        /// </summary>
        [DataField,
         NiceName("% Complete"),
         TemplateColumnDisplay(TemplateText = "{{#exists PercentComplete}}{{PercentComplete}}%{{/exists}}"), 
         Sortable]
        public int? PercentComplete { get; set; }

        /// <summary>
        /// Required on the form, like the CVV2 field that follows.
        /// </summary>
        [DataField,
         NiceName("Card Number"),
         IsRequired]
        public string CardNumber { get; set; }

        [DataField,
         NiceName("CVV2 (3 or 4 digit code on credit card)"),
         IsRequired]
        public string CVV2 { get; set; }

        /// <summary>
        /// Nullable so that the picklist can start with nothing selected; IsRequired then makes a
        /// choice mandatory, and the same applies to ExpiryYear.
        /// </summary>
        [DataField,
         NiceName("Expires Month"),
         CreditCardExpiresMonthPickList, IsRequired]
        public int? ExpiryMonth { get; set; }

        [DataField,
         NiceName("Expires Year"),
         CreditCardExpiresYearPickList, IsRequired]
        public int? ExpiryYear { get; set; }

        /// <summary>
        /// The template shows a positive balance as red money, zero as plain money, and any
        /// negative balance as "$0.00", so credits never appear as a negative overdue amount.
        /// </summary>
        [DataField,
         NiceName("Overdue"),
         TemplateColumnDisplay(TemplateText = "{{#gt Overdue 0}}<span style=\"Color:Red\">{{money Overdue}}</span>{{/gt}}{{#equal Overdue 0}}{{money Overdue}}{{/equal}}{{#lt Overdue 0}}$0.00{{/lt}}"),
         Sortable]
        public decimal? Overdue { get; set; }

        /// <summary>
        /// Kept as a string, but the DatetimeDisplay attribute shows it as a short date, and it is
        /// marked ManagedDate.
        /// </summary>
        [DataField,
         NiceName("Last Payment Schedule Due Date"),
         DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDate),
         ManagedDate,
         Sortable]
        public string LastPaymentScheduleDueDate { get; set; }

        /// <summary>
        /// Formatted through the template's money helper rather than shown as a raw decimal.
        /// </summary>
        [DataField,
         NiceName("Amount Due"),
         TemplateColumnDisplay(TemplateText = "{{money AmountDue}}"),
         Sortable]
        public decimal? AmountDue { get; set; }

        [DataField]
        public decimal? AmountPerPeriod { get; set; }

        /// <summary>
        /// The getter always returns "Periodic" and the setter discards what it is given, so a
        /// value picked from the schedule-type list is not kept on this view.
        /// </summary>
        [DataField,
         NiceName("Pledge Schedule Type"),
         PledgeScheduleTypePickList]
        public string PledgeScheduleType
        {
            get
            {
                return "Periodic";
            }

            set { /* Do Nothing */  }
        }

        [DataField,
         NiceName("Complete"),
         BoolDisplay("Yes", "No", "NA"),
         Sortable]
        public bool PaidInFull { get; set; }

        /// <summary>
        /// Read-only; each read creates a new DonorProfile and asks it for its system class ID, so
        /// the value never comes from the row.
        /// </summary>
        [DataField]
        public int DonorProfileSystemClassID
        {
            get
            {
                return new DonorProfile().GetSystemClassId();
            }
        }

        /// <summary>
        /// Only rows whose DonationType is exactly "Gift" get a description. The string comparison
        /// is ordinal and case-sensitive, so "gift" returns null, as do other types and rows with
        /// no type.
        /// </summary>
        [DataField,
         NiceName("Gift Payment")]
        public string GiftPaymentDescription
        {
            get
            {
                var donationType = GetFromTransformObject<string>("DonationType");

                if (donationType == "Gift")
                {
                    // Looks up the description by this row's DonationID on every read of the
                    // property, so each Gift row in a grid triggers its own lookup.
                    return Donation.App.GetGiftPaymentDescription(GetFromTransformObject<Guid>("DonationID"));
                }

                return null;
            }
        }

        [DataField,
         Searchable]
        public string SearchName { get; set; }

        /// <summary>
        /// Picklist of invoice owners. The options are supplied just in time and cached, type-ahead
        /// is turned off, the dropdown is 600 pixels wide, and each entry shows its
        /// ParentDescription.
        /// </summary>
        [DataField,
         NiceName("Donation Being Made By"),
         PicklistField(PicklistName = typeof(InvoiceOwnersPickList),
                       Mode = PicklistMode.SupplyJITCached,
                       TurnOffTypeAhead = true,
                       ListWidth = 600,
                       JITDisplayPropertyName = "ParentDescription")]
        public string ParentIDAndSystemClassID { get; set; }

        [DataField]
        public Guid? ThankYouID { get; set; }

        /// <summary>
        /// Returns the row's Amount when it is present and non-zero, and otherwise returns 0.
        /// Despite the nullable type, the getter never yields null: Amount 25.00 gives 25.00, while
        /// null or 0 gives 0.
        /// </summary>
        [DataField,
         IsRequired]
        public decimal? GiftAmount
        {
            get
            {
                var amount = GetFromTransformObject<decimal?>("Amount");
                
                if (amount.HasValue && amount.GetValueOrDefault() != default(decimal))
                    return amount.Value;

                return default(decimal);
            }
        }

        /// <summary>
        /// Follows the same rule as GiftAmount over the same "Amount" column, but with a
        /// non-nullable result, so a missing amount shows as 0.
        /// </summary>
        [DataField, IsRequired, NiceName("Enter the <b>TOTAL</b> pledge amount")]
        public decimal PledgeAmount
        {
            get
            {
                var amount = GetFromTransformObject<decimal?>("Amount");

                if (amount.HasValue && amount.GetValueOrDefault() != default(decimal))
                    return amount.Value;

                return decimal.Zero;
            }
        }

        /// <summary>
        /// Every read returns the current UTC time, so two reads can differ, and the setter drops
        /// any date sent back from the form.
        /// </summary>
        [DataField, NiceName("Pledge Payments Start On"), IsRequired]
        public DateTime? PledgeStartDate 
        {
            get
            {
                return DateTime.UtcNow;
            }
            set
            {
                /* Do Nothing */
            }
        }

        /// <summary>
        /// Always 0; nothing on this view lets it vary.
        /// </summary>
        [DataField]
        public double PledgeIntervalAmount
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Always 12, whatever the row holds.
        /// </summary>
        [DataField]
        public int PledgeTotalPayments
        {
            get
            {
                return 12;
            }
        }

        [DataField]
        public string DonorType { get; set; }

        /// <summary>
        /// The payment method chosen here comes from the donation payment type picklist and is
        /// required.
        /// </summary>
        [DataField,
         NiceName("Method of Payment"),
         DonationPaymentTypePickList,
         IsRequired]
        public string PaymentType { get; set; }

        [DataField,
         NiceName("Last four digits of Card Number"),
         IsRequired]
        public string LastFourOnCreditCard { get; set; }

        [DataField,
         NiceName("Check Number"),
         IsRequired]
        public string CheckNumber { get; set; }

        [DataField,
         NiceName("Name on Check"),
         IsRequired]
        public string NameOnCheck { get; set; }

        [DataField,
         NiceName("Name on Card"),
         IsRequired]
        public string NameOnCard { get; set; }

        /// <summary>
        /// Labelled "Payment Amount" and marked required, but the getter always returns 0 and there
        /// is no setter.
        /// </summary>
        [DataField,
         NiceName("Payment Amount"),
         IsRequired]
        public decimal InitialPaymentAmount
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Fund, appeal and campaign codes are each searchable and sortable, so they can serve as
        /// grid filters and sort keys.
        /// </summary>
        [DataField,
         NiceName("Fund Code"),
         Sortable,
         Searchable]
        public string FundCode { get; set; }

        [DataField,
         NiceName("Appeal Code"),
         Sortable,
         Searchable]
        public string AppealCode { get; set; }

        [DataField,
         NiceName("Campaign Code"),
         Searchable,
         Sortable]
        public string CampaignCode { get; set; }

        [DataField,
         NiceName("Adjustment Amount")]
        public decimal? AdjustmentAmount { get; set; }

        /// <summary>
        /// The on-screen label reads "Given To Name"; the label on the next field reads "Taken From
        /// Name".
        /// </summary>
        [DataField,
         NiceName("Given To Name")]
        public string GivenByName { get; set; }

        [DataField,
         NiceName("Taken From Name")]
        public string TakenByName { get; set; }

        /// <summary>
        /// Users can pick an existing other-type name or type a new one and press Enter.
        /// AutoMapFromText maps the typed text onto the list, and AllowNew accepts entries not yet
        /// in it.
        /// </summary>
        [DataField,
         NiceName("Other Type"),
         PicklistField(PicklistName = typeof(PaymentTypeOtherTypesPickList),
                       AllowNew = true,
                       EmptyText = "Select from list or Type a new name and hit 'Enter'",
                       Mode=PicklistMode.AutoMapFromText,
                       Tooltip = "List of Other Types"),
         IsRequired]
        public string OtherType { get; set; }

        [DataField,
         NiceName("Name"),
         IsRequired]
        public string OtherName { get; set; }

        [DataField,
         NiceName("Account Number")]
        public string OtherAccountNumber { get; set; }

        [DataField,
         NiceName("Note")]
        public string OtherNote { get; set; }

        /// <summary>
        /// The second NiceName argument supplies help text that explains what an externally
        /// processed payment means.
        /// </summary>
        [DataField,
         NiceName("Payment Processed Externally",
                  "This is a payment that is processed outside of JalmeVo. For example, a payroll deduction is processed externally by the organization issuing the paycheck at the time a paycheck is issued.")]
        public bool OtherAutoPayments { get; set; }

        /// <summary>
        /// Picklist of payment schedule templates, keyed by the template's Guid; it is null when
        /// none is chosen.
        /// </summary>
        [DataField,
         NiceName("Pledge Templates")]
        [PaymentScheduleTemplate.PaymentScheduleTemplatePickList]
        public Guid? PaymentScheduleTemplateID { get; set; }

        /// <summary>
        /// A plain flag for whether the billing address matches the mailing address.
        /// </summary>
        [DataField,
         NiceName("Billing Address same as Mailing?")]
        public bool BillingSameAsMailing { get; set; }

        #region StateConfigurations

        /// <summary>
        /// Unlike the other states, this one starts from what RunAdjustment returns for the Grid
        /// state. It then sets its own command, layout form and GetMatchDonationFor query, so any
        /// other settings carried over from Grid stay in place.
        /// </summary>
        public StateConfiguration Matches
        {
            get
            {
                var config = RunAdjustment(Grid);
                config.Command = "MATCHES";
                config.LayoutCommand = "MATCHESFORM";
                config.Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetMatchDonationFor");
                return config;
            }
        }

        /// <summary>
        /// Built from a fresh configuration, so it has no label, selection rule or security beyond
        /// the command, layout and SearchRenewablePledges query set here.
        /// </summary>
        public StateConfiguration RenewablePledges
        {
            get
            {
                var config = new StateConfiguration();
                config.Command = "RENEWABLEPLEDGES";
                config.LayoutCommand = "RENEWABLEPLEDGESFORM";
                config.Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "SearchRenewablePledges");
                return config;
            }
        }

        /// <summary>
        /// Opens the date-change form, loads the selected donation through Get, and requires a
        /// selection, picking the first row automatically. The DoDateChange action below performs
        /// the actual change.
        /// </summary>
        public StateConfiguration ChangeDonatedOnDate
        {
            get
            {
                var config = new StateConfiguration();
                config.Command = "CHANGEDONATEDONDATE";
                config.LayoutCommand = "CHANGEDONATEDONDATEFORM";
                config.Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "Get");
                config.Label = LabelConfiguration.TextAndIcon("Change Donated On Date", "tw-icon-advanced");
                config.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                return config;
            }
        }

        #endregion StateConfigurations

        #region ActionConfigurations

        /// <summary>
        /// Lists the donations for a thank-you letter through GetForThankYou. OperatingOnTypes
        /// marks the state as working on Donation records.
        /// </summary>
        public StateConfiguration ForAllThankYou
        {
            get
            {
                var config = new StateConfiguration();
                config.Command = "FORALLTHANKYOU";
                config.LayoutCommand = "FORALLTHANKYOUFORM";
                config.Label = LabelConfiguration.TextOnly("Donations for Thank You Letter");
                config.Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetForThankYou");
                config.OperatingOnTypes = new List<Type>() { typeof(Donation) };
                return config;
            }
        }

        /// <summary>
        /// Lists donations without a thank-you through GetLackingThankYou. AddDonationsToThankYou
        /// invokes this state's Method directly to gather every such donation when select-all is
        /// used.
        /// </summary>
        public StateConfiguration AddToThankYou
        {
            get
            {
                var config = new StateConfiguration();
                config.Command = "ADDTOTHANKYOU";
                config.LayoutCommand = "ADDTOTHANKYOUFORM";
                config.Label = LabelConfiguration.TextAndIcon("Select Donations From 'Unthanked' Bucket for This Batch", "tw-icon-shopping-basket");
                config.Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetLackingThankYou");
                config.OperatingOnTypes = new List<Type>() { typeof(Donation) };
                return config;
            }
        }

        #endregion ActionConfigurations

        #region StateConfigurations

        /// <summary>
        /// Lists all donations for a donor, and SecureWith limits the state to users holding VIEW
        /// permission on Donation.
        /// </summary>
        public StateConfiguration ForDonor
        {
            get
            {
                var config = new StateConfiguration();
                config.Command = "FORDONOR";
                config.LayoutCommand = "FORDONORFORM";
                config.Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetAllForDonor");
                config.SecureWith = new ViewSecurity(typeof(Donation), "VIEW");
                return config;
            }
        }

        #endregion StateConfigurations

        #region ActionConfigurations

        /// <summary>
        /// Removes the selected donation from a fund through Fund.App. The campaign and appeal
        /// removals below have the same shape and differ only in their command and target method.
        /// CausesDataChange marks the action as one that changes data.
        /// </summary>
        public ActionConfiguration RemoveForFund
        {
            get
            {
                var config = new ActionConfiguration();
                config.Command = "REMOVEFORFUND";
                config.Selection = SelectionConfiguration.RequiredAndEnableOn();
                config.Label = LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
                config.Method = MethodConfiguration.MethodInvoke(typeof(Fund.App), "RemoveDonationFromFund");
                config.CausesDataChange = true;
                config.OperatingOnTypes = new List<Type>() { typeof(Donation) };
                return config;
            }
        }

        /// <summary>
        /// Same as RemoveForFund, but calls
        /// DonationCampaign.App.RemoveDonationFromDonationCampaign.
        /// </summary>
        public ActionConfiguration RemoveForDonationCampaign
        {
            get
            {
                var config = new ActionConfiguration();
                config.Command = "REMOVEFORDonationCampaign";
                config.Selection = SelectionConfiguration.RequiredAndEnableOn();
                config.Label = LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
                config.Method = MethodConfiguration.MethodInvoke(typeof(DonationCampaign.App), "RemoveDonationFromDonationCampaign");
                config.CausesDataChange = true;
                config.OperatingOnTypes = new List<Type>() { typeof(Donation) };
                return config;
            }
        }

        /// <summary>
        /// Same as RemoveForFund, but calls DonationAppeal.App.RemoveDonationFromDonationAppeal.
        /// </summary>
        public ActionConfiguration RemoveForDonationAppeal
        {
            get
            {
                var config = new ActionConfiguration();
                config.Command = "REMOVEFORDonationAppeal";
                config.Selection = SelectionConfiguration.RequiredAndEnableOn();
                config.Label = LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
                config.Method = MethodConfiguration.MethodInvoke(typeof(DonationAppeal.App), "RemoveDonationFromDonationAppeal");
                config.CausesDataChange = true;
                config.OperatingOnTypes = new List<Type>() { typeof(Donation) };
                return config;
            }
        }

        /// <summary>
        /// Runs ChangeDonatedOnDate on the auto-selected donation and closes the form afterwards
        /// because Close is true.
        /// </summary>
        public ActionConfiguration DoDateChange
        {
            get
            {
                var config = new ActionConfiguration();
                config.Command = "DODATECHANGE";
                config.Label = LabelConfiguration.TextAndIcon("Change Date!", "tw-icon-advanced");
                config.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                config.Close = true;
                config.OperatingOnTypes = new List<Type>() { typeof(Donation) };
                config.CausesDataChange = true;
                config.Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "ChangeDonatedOnDate");
                return config;
            }
        }

        /// <summary>
        /// Calls Renew on the selected donation; Refresh is set so the view reloads and shows the
        /// result.
        /// </summary>
        public ActionConfiguration Renew
        {
            get
            {
                var config = new ActionConfiguration();
                config.Command = "RENEW";
                config.Label = LabelConfiguration.TextAndIcon("Renew", "tw-icon-addnew");
                config.Selection = SelectionConfiguration.RequiredAndEnableOn();
                config.OperatingOnTypes = new List<Type>() { typeof(Donation) };
                config.CausesDataChange = true;
                config.Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "Renew");
                config.Refresh = true;
                return config;
            }
        }

        /// <summary>
        /// Accepts several selected rows and also a select-all request; the lambda below decides
        /// which kind of request it has received.
        /// </summary>
        public ActionConfiguration AddDonationsToThankYou
        {
            get
            {
                var config = new ActionConfiguration();
                config.Command = "ADDDONATIONSTOTHANKYOU";
                config.Label = LabelConfiguration.TextAndIcon("Add Selected Donations to Thank You Batch", "tw-icon-save");
                config.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
                config.CausesDataChange = true;
                config.CanAcceptSelectAll = true;
                config.OperatingOnTypes = new List<Type>() { typeof(Donation) };
                config.Mask = "Assigning Donations to the Thank You Letter...";
                config.Method = MethodConfiguration.LambdaMethod((p) =>
                                    {
                                        // The select-all branch runs when Confirmed is anything
                                        // but true (null or false) and FromView is non-empty. All
                                        // other requests fall through to the single-donation path.
                                        var checkConfirmed = p.GetValueOr<bool?>("Confirmed", null);
                                        var fromWindow = p.GetValueOr<string>("FromView", null);

                                        if (checkConfirmed != true && !String.IsNullOrEmpty(fromWindow))
                                        {
                                            // This is select all!
                                            var thankYouID = p.GetValueOr<Guid?>("ThankYouID", null);
                                            // Reuses the AddToThankYou state's query with the same
                                            // parameters to fetch unthanked donations as a paged
                                            // result, then assigns each one it returns. This
                                            // branch needs ThankYouID in the parameters, because
                                            // reading .Value on a null Guid? throws
                                            // InvalidOperationException.
                                            var donations = AddToThankYou.Method.Invoke(p) as PagedResult<Donation.Full>;
                                            // The results start from Success, and each
                                            // assignment's results are added with +=, so the
                                            // returned collection combines the outcome of every
                                            // donation.
                                            var results = ValidationResultCollection.Success;

                                            foreach (var donation in donations)
                                            {
                                                results += Donation.App.AssignDonationToThankYou(donation.DonationID, thankYouID.Value);
                                            }

                                            return results;
                                        }

                                        // The single-donation path requires both DonationID and
                                        // ThankYouID in the parameters, since .Value on either
                                        // null Guid? throws InvalidOperationException.
                                        var donationID = p.GetValueOr<Guid?>("DonationID", null);
                                        var thankYouID2 = p.GetValueOr<Guid?>("ThankYouID", null);

                                        return Donation.App.AssignDonationToThankYou(donationID.Value, thankYouID2.Value);
                                    });

                return config;
            }
        }

        /// <summary>
        /// Sends the selected donations back to the unthanked list through RemoveFromThankYou,
        /// after a confirmation prompt, and shows "Removing..." while it runs.
        /// </summary>
        public ActionConfiguration RemoveThankYou
        {
            get
            {
                var config = new ActionConfiguration();
                config.Command = "REMOVETHANKYOU";
                config.Label = LabelConfiguration.TextAndIcon("Send Selected Donation(s) Back to 'Unthanked' Bucket", "tw-icon-remove");
                config.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
                config.Confirmation = new ConfirmationConfiguration()
                {
                    Title = "Remove Donation?",
                    Message = "Are you sure you want to remove this Donation from the Thank You Letter?"
                };
                config.Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "RemoveFromThankYou");
                config.CausesDataChange = true;
                config.OperatingOnTypes = new List<Type>() { typeof(Donation) };
                config.Mask = "Removing...";
                return config;
            }
        }

        #endregion ActionConfigurations

        #region Base Overrides

        /// <summary>
        /// Takes the base save-and-close action and appends Invoice to its OperatingOnTypes through
        /// AddTo, so the action is registered as working on invoices as well as donations.
        /// </summary>
        public override ActionConfiguration SaveAndClose
        {
            get
            {
                var sac = base.SaveAndClose;
                sac.OperatingOnTypes.AddTo(typeof(Invoice));
                return sac;
            }
        }

        #endregion
    }
}
