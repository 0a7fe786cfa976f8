/*
 * Builds the action-specific form layouts for the recurring-gift template view. Each property
 * getter constructs a new FormConfiguration on every access, so callers may change the result
 * without affecting later reads. Most edit-style forms take their data fields from
 * RunAdjustment(EditForm) and embed the schedule field set from GetTheScheduleFieldSet().
 * ChangeSchedOrPaymentForm starts from RestartForm and replaces its presentation. Data-aware
 * settings let fields show, hide or refresh as other bound values change, and each toolbar pairs
 * one action command with Close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class DonationRecurTemplateView : CrudViewBaseSimple<DonationRecurTemplate, DonationRecurTemplate.Full, DonationRecurTemplate.App, tw_DonationRecurTemplate, Guid>
    {
        #region specification

        /// <summary>
        /// Layout for entering a new donation against the recurring template before payment. Its
        /// data fields are listed out by hand rather than derived from EditForm, so any field a
        /// nested subview or template expression reads must appear in that list. The toolbar offers
        /// a manual payment, with or without email, plus Close.
        /// </summary>
        public LayoutConfiguration ReviewBeforePaymentForm
        {
            get
            {
                FieldSetConfiguration scheduleFieldSet = GetTheScheduleFieldSet();
                var theItemsTemp = scheduleFieldSet.Items;

                // Items are assembled in this order: a payment block with giving levels and an
                // amount override, a payment-options block, a condensed read-only donor profile,
                // and the DonateAnonymously flag. The read-only payment item fields from
                // UnifiedPaymentItemsView are then appended. The Concat result is materialised
                // with ToList because Items holds a List.
                var form = new FormConfiguration
                {
                    LayoutCommand = "ReviewBeforePaymentForm",
                    Label = LabelConfiguration.TextOnly("New Donation"),
                    DataFields = new List<string>{"DonationID",
"DonorProfileID",
"ParentID",
"ParentTitle",
"ParentSystemClassID",
"DonationTemplateID",
"DonorProfileTitle",
"MetaDataGroupID",
"GivingName",
"DonateAnonymously",
"AddressLine1",
"CountryCode",
"City",
"Region",
"PostalCode",
"PhoneNumberText",
"EmailAddressText",
"Amount",
"OneTimeAmount",
"RecurEveryInterval",
"RecurEveryCount",
"DaysOfMonth",
"RecurType",
"GiveOption",
"InHonorOf",
"InMemoryOf",
"GiveOncePaymentScheduleChoice",
"FuturePayDate",
"ImmediateAmount",
"PaymentOptions",
"PledgeEveryCount",
"PledgeEveryInterval",
"PledgeForCount",
"PledgeForInterval",
"PledgeTotalPayments",
"PledgeIntervalAmount",
"PledgeStartDate",
"StartDate",
"PledgeInitialPaymentAmount",
"PledgeDaysOfMonth",
"DonorProfiles",
"ShowFAC",
"ShowFund",
"FundID",
"FundTitle",
"ShowCampaign",
"DonationAppealID",
"DonationAppealTitle",
"ShowAppeal",
"DonationCampaignID",
"DonationCampaignTitle",
"ShowGivingLevels",
"GivingLevels",
"DonationTemplateGivingLevelID",
"PledgeScheduleType",
"MoreDonorProfiles",
"DonorProfiles",
"SolicitorPersonID",
"Note",
"DonorsNote",
"PersonalizedNote",
"UseMatchingGiftDonationID",
"InKindDescription",
"InKindPerceivedValue",
"InKindFairMarketValue",
"MakeInitialPayment",
"ShowPaymentInfo",
"GiftMatchingStatus",
"GiftMatchingDescription",
"OverrideDonatedOnDate",
"DonorProfileSelectionMessage",
"PastPayDate",
"PleaseRefreshThePaymentOptions",

"DonationRecurTemplateID",
"DonationTemplateTitle",
"SolicitorPersonTitle", "DonationRecurTemplateScheduleID"},
                    CssClass = "tw-public-donation-form-view-wrapper",
                    TopToolbar = new List<ToolbarItemConfiguration>{ { ToolbarItemConfiguration.Action("MakeManualPayment") },
{ ToolbarItemConfiguration.Action("MakeManualPaymentAndEmail") },
{ ToolbarItemConfiguration.Action("Close") } },
                    Items = new List<LayoutFieldConfiguration>
                    {


new FieldSetConfiguration
                {
// The outer group holds the hidden schedule ID, which carries the row's identity through the form
// without displaying it. Its nested field sets sit in a full-width (Anchor100) container so they
// stack at full width.
Label = LabelConfiguration.TextOnly("Payment Information"),
CssClass = "tw-subfieldset-spacer",
Items = new List<LayoutFieldConfiguration>{
                              FieldConfiguration.Hidden("DonationRecurTemplateScheduleID"),
                          ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                          {
new FieldSetConfiguration
{
// Offers the template's giving levels as radio options, read from the GivingLevels property. Each
// option shows DisplayText and submits DonationTemplateGivingLevelID. The "none" choice and the
// clear button leave no level selected, which the next field set relies on to reveal a custom
// amount. The whole block shows only when ShowGivingLevels is "true".
CssClass = "tw-subfieldset-level1",
Label = LabelConfiguration.TextOnly("Giving Levels"),
Items = new List<LayoutFieldConfiguration>{
                           FieldConfiguration.TemplateField("Choose a gift level, or choose Other and enter a custom amount below"),
FieldConfiguration.RadioGroup( "DonationTemplateGivingLevelID", "null", new RadioGroupConfiguration
{
    GetItemsFromPropertyName = "GivingLevels",
    GetItemsTextPropertyName = "DisplayText",
    GetItemsValuePropertyName = "DonationTemplateGivingLevelID",
    NoneTitle = "Other (specify below)",
    ShowClearButton = true
})
                           },
                           DataAwareness = new DataAwareChangeConfiguration
                           {
                               PropertyName = "ShowGivingLevels",
                               Value = "true",
                               Type = DataAwareChangeTypeEnum.showhide
                           }
},

new FieldSetConfiguration
{
CssClass = "tw-subfieldset-level1",
DataAwareness = new DataAwareChangeConfiguration
{
  PropertyName = "DonationTemplateGivingLevelID",
  Value = Guid.Empty,
  Type = DataAwareChangeTypeEnum.valueEquals
},

Items = new List<LayoutFieldConfiguration>{
                           FieldConfiguration.TemplateField("Payment Date: {{OverrideDonatedOnDate}}"),
                           FieldConfiguration.TemplateField("Scheduled Amount (for reference): {{money OneTimeAmount}}"),

FieldConfiguration.MoneyField( "OneTimeAmount", "Amount", new MoneyFieldConfiguration
                           {
                                AllowNegative = false
                           }).WithRequired()
                         },
}

                              })
                              }
},
new FieldSetConfiguration
{
  Label = LabelConfiguration.TextOnly("Payment Information"),
  Items = new List<LayoutFieldConfiguration>{
                              SubviewConfiguration.Simple("null", typeof(UnifiedPaymentItemsView), "NEWPAYMENTOPTIONSWITHOPTIONADJUST", "PaymentOptionsNoFieldsetFormNoSize").WithPropertyName("PaymentOptions").WithDataAwareness( new DataAwareChangeConfiguration
                          {
                               PropertyName = "PleaseRefreshThePaymentOptions",
                               Type = DataAwareChangeTypeEnum.refresh
                          } )
},
  DataAwareness =  new DataAwareChangeConfiguration
                          {
                               PropertyName = "ShowPaymentInfo",
                               Value = true,
                               Type = DataAwareChangeTypeEnum.showhide
                          }
},
                        SubviewConfiguration.Simple("null", typeof(DonationAdminNewView), "DonorProfileInfoReadOnlyCondensed").WithDataAwareness( new DataAwareChangeConfiguration
                          {
                               PropertyName = "DonorProfileID",
                               Type = DataAwareChangeTypeEnum.refresh
                          } ),
                        FieldConfiguration.Auto("DonateAnonymously")
}.Concat(UnifiedPaymentItemsView.ReadOnlyCondensed().Items).ToList()
                };

                return form;
            }
        }


        /// <summary>
        /// Lets staff replace the payment method on an existing recurring gift without touching its
        /// schedule. The header line reads ParentTitle, StartedOn and Amount from the edit form's
        /// data. The payment subview runs in the existing-recurrence mode.
        /// </summary>
        public LayoutConfiguration ChangePaymentInfoForm
        {
            get
            {
                var theFields = RunAdjustment(EditForm).DataFields;
                // PaymentOptions is appended because the payment subview binds to that property
                // through WithPropertyName, and EditForm's adjusted field list is not shown to
                // contain it.
                theFields.Add("PaymentOptions");
                var form = new FormConfiguration
                {
                    LayoutCommand = "CHANGEPAYMENTINFOFORM",
                    DataFields = theFields,
                    Label = LabelConfiguration.TextOnly("Change Payment Info for a Recurring Gift"),
                    TopToolbar = new List<ToolbarItemConfiguration>{ { ToolbarItemConfiguration.Action("DoChangePayment") },
{ ToolbarItemConfiguration.Action("Close") } },
                    Items = new List<LayoutFieldConfiguration>{
                        FieldConfiguration.TemplateField("Change Payment Info on the Recurring Gift for the Donor {{ParentTitle}}, recurring gift started on {{date StartedOn 'm/d/Y'}}.<br/>The current Amount is: {{money Amount}}.<br/>"),
                        SubviewConfiguration.Simple("null", typeof(UnifiedPaymentItemsView), "PAYMENTOPTIONSFOREXISTINGRECUR").WithPropertyName("PaymentOptions")


                    }
                };

                return form;
            }
        }


        /// <summary>
        /// Changes only the schedule of a gift whose payments are collected outside the system. It
        /// therefore carries the schedule field set but no payment subview, and does not add
        /// PaymentOptions to the data fields.
        /// </summary>
        public LayoutConfiguration ChangeOfflineScheduleForm
        {
            get
            {
                var theFields = RunAdjustment(EditForm).DataFields;
                var form = new FormConfiguration
                {
                    LayoutCommand = "CHANGEOFFLINESCHEDULEFORM",
                    DataFields = theFields,
                    Label = LabelConfiguration.TextOnly("Change Schedule for Recurring Gift with External Automatic Payments"),
                    TopToolbar = new List<ToolbarItemConfiguration>{ { ToolbarItemConfiguration.Action("DoChangeOfflineSchedule") },
{ ToolbarItemConfiguration.Action("Close") } },
                    Items = new List<LayoutFieldConfiguration>{
                        FieldConfiguration.TemplateField("Change Schedule on the Recurring Gift for the Donor {{ParentTitle}}, recurring gift started on {{date StartedOn 'm/d/Y'}}.<br/>The current Amount is: {{money Amount}}.<br/>"),
                        GetTheScheduleFieldSet()


                    }
                };

                return form;
            }
        }

        /// <summary>
        /// Combines a schedule change and a payment change in one form. It takes RestartForm's data
        /// fields, including the added PaymentOptions, and then overwrites the command, label,
        /// toolbar and items. Because RestartForm returns a new object each time, these assignments
        /// never alter what RestartForm itself returns.
        /// </summary>
        public LayoutConfiguration ChangeSchedOrPaymentForm
        {
            get
            {
                var form = RestartForm;
                form.LayoutCommand = "CHANGESCHEDORPAYMENTFORM";
                form.Label = LabelConfiguration.TextOnly("Change Schedule and Payment Information for Recurring Gift");
                form.TopToolbar = new List<ToolbarItemConfiguration>{ { ToolbarItemConfiguration.Action("DoSchedAndPayment") },
{ ToolbarItemConfiguration.Action("Close") } };
                // The items match RestartForm's, except the payment subview uses the
                // existing-recurrence mode instead of new payment options. The current payment
                // details can then be edited rather than entered from scratch.
                form.Items = new List<LayoutFieldConfiguration>{
                        FieldConfiguration.TemplateField("Change Payment and Schedule for the Recurring Gift for the Donor {{ParentTitle}}, recurring gift started on {{date StartedOn 'm/d/Y'}}.<br/>The current Amount is: {{money Amount}}."),
                        GetTheScheduleFieldSet(),
                        SubviewConfiguration.Simple("null", typeof(UnifiedPaymentItemsView), "PAYMENTOPTIONSFOREXISTINGRECUR").WithPropertyName("PaymentOptions")

                    };

                return form;
            }
        }

        /// <summary>
        /// Reactivates a canceled recurring gift. It shows the schedule field set so a new schedule
        /// can be chosen, plus a payment subview in new-payment mode bound to PaymentOptions.
        /// DoRestart is the submitting action.
        /// </summary>
        public LayoutConfiguration RestartForm
        {
            get
            {
                var theFields = RunAdjustment(EditForm).DataFields;
                // Added for the same reason as in ChangePaymentInfoForm: the NEWPAYMENTOPTIONS
                // subview is bound to the PaymentOptions property.
                theFields.Add("PaymentOptions");
                var form = new FormConfiguration
                {
                    LayoutCommand = "RESTARTFORM",
                    DataFields = theFields,
                    Label = LabelConfiguration.TextOnly("Restart a Canceled Recurring Gift"),
                    TopToolbar = new List<ToolbarItemConfiguration>{ { ToolbarItemConfiguration.Action("DoRestart") },
{ ToolbarItemConfiguration.Action("Close") } },
                    Items = new List<LayoutFieldConfiguration>{
                        FieldConfiguration.TemplateField("Restart the Recurring Gift for the Donor {{ParentTitle}}, recurring gift started on {{date StartedOn 'm/d/Y'}}.<br/>The current Amount is: {{money Amount}}."),
                        GetTheScheduleFieldSet(),
                        SubviewConfiguration.Simple("null", typeof(UnifiedPaymentItemsView), "NEWPAYMENTOPTIONS").WithPropertyName("PaymentOptions")

                    }
                };

                return form;
            }
        }

        /// <summary>
        /// Changes only the per-gift amount, so it uses a short explicit field list instead of
        /// EditForm's. The list holds the key, the current and new amounts, and the values the
        /// header template reads (ParentTitle, StartedOn, Amount). For example, a gift of 25.00
        /// with NewAmount 30.00 is submitted through DoChangeAmount, and the money field rejects
        /// negative input.
        /// </summary>
        public LayoutConfiguration ChangeAmountForm
        {
            get
            {
                var form = new FormConfiguration
                {
                    LayoutCommand = "CHANGEAMOUNTFORM",
                    DataFields = new List<string>{"DonationRecurTemplateID",
                    "Amount",
                    "NewAmount",
                    "RecurDescription",
                    "DonorProfileTitle",
                     "ParentTitle",
                    "StartedOn" },
                    Label = LabelConfiguration.TextOnly("Change Recurring Gift Amount"),
                    TopToolbar = new List<ToolbarItemConfiguration>{ { ToolbarItemConfiguration.Action("DoChangeAmount") },
                                                                     { ToolbarItemConfiguration.Action("Close") } },
                    Items = new List<LayoutFieldConfiguration>{ FieldConfiguration.TemplateField("Change the Amount of each Recurring Gift for the Donor {{ParentTitle}}, recurring gift started on {{date StartedOn 'm/d/Y'}}.<br/>The current Amount is: {{money Amount}}."),
FieldConfiguration.MoneyField( "NewAmount", "New Amount",
                  new MoneyFieldConfiguration
                           {
                                AllowNegative = false
                           })}

                };

                return form;
            }
        }



        #endregion



    }
}
