/*
 * Declares the donor portal's history of completed donations as attributed data properties, two
 * commands and two form layouts. The MAIN command loads the list through a method named
 * GetCompletedDonationsForLoggedIn on the DonorPortal App type and renders the MAINFORM grid. The
 * grid's View button or a double-click runs the VIEW command, which needs a selected row, calls
 * GetCompletedDonation and renders VIEWFORM. Commands and layouts are linked only by matching
 * LayoutCommand strings, so renaming one side alone breaks the link. The payment and schedule
 * fieldsets and the donor profile subview come from ActiveDonationView.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views.Portals.Donor
{
    public class DonationHistoryView : ViewConfiguration
    {
        [DataField]
        public Guid DonationID { get; set; }
        [DataField]
        public Nullable<Guid> DonorProfileID { get; set; }
        [DataField]
        [DoNotEncode]
        public string GivingName { get; set; }
        [DataField]
        public string DonorProfileTitle { get; set; }
        [DataField]
        public string Type { get; set; }
        /// <summary>
        /// Held as a string but shown as a date only, and used as MAINFORM's initial sort key in
        /// descending order, so the newest donations are listed first.
        /// </summary>
        [DataField]
        [ManagedDate]
        [NiceName("Donated On")]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.Date)]
        public string DonatedOn { get; set; }
        [DataField]
        [DoNotEncode]
        public string Description { get; set; }
        /// <summary>
        /// Both campaign properties share the label "Campaign". The ID is the value the "By
        /// Campaign" toolbar picklist binds to, and the title is the text shown in place of the ID.
        /// </summary>
        [DataField]
        [NiceName("Campaign")]
        public Nullable<Guid> DonationCampaignID { get; set; }
        [DataField]
        [NiceName("Campaign")]
        public string DonationCampaignTitle { get; set; }
        /// <summary>
        /// Amount is the only property marked Sortable. Its grid cell goes through the money
        /// template helper rather than showing the raw decimal.
        /// </summary>
        [DataField]
        [Sortable]
        [TemplateColumnDisplay(TemplateText = "{{money Amount}}")]
        public decimal Amount { get; set; }
        [DataField]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.Date)]
        [NiceName("Last Payment Date")]
        public string LastPaymentDate { get; set; }
        /// <summary>
        /// Nullable, unlike Amount, and formatted with the same money template helper.
        /// </summary>
        [DataField]
        [TemplateColumnDisplay(TemplateText = "{{money LastPaymentAmount}}")]
        [NiceName("Last Payment Amount")]
        public Nullable<decimal> LastPaymentAmount { get; set; }
        /// <summary>
        /// Payments and PaymentSchedules appear only in VIEWFORM's DataFields and are rendered by
        /// ActiveDonationView's fieldsets, so only the VIEW load has to supply them.
        /// </summary>
        [DataField]
        public List<PaymentAppliedToInvoice.Full> Payments { get; set; }
        [DataField]
        public List<PaymentSchedule.Full> PaymentSchedules { get; set; }
        /// <summary>
        /// Read by the VIEWFORM template's equal block, which adds the "Donated Anonymously" line
        /// only when this is true.
        /// </summary>
        [DataField]
        public bool DonateAnonymously { get; set; }
        [DataField]
        [DoNotEncode]
        public string InKindDescription { get; set; }


        // Command: MAIN ==================================================================
        public StateConfiguration Main
        {
            get
            {
                // MAIN sets no Selection, so it runs without a chosen row and fills the list
                // layout.
                return new StateConfiguration()
                {
                    Command = "MAIN",
                    LayoutCommand = "MAINFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.DonorPortal.App), "GetCompletedDonationsForLoggedIn")
                };
            }
        }

        // Command: VIEW ==================================================================
        public StateConfiguration View
        {
            get
            {
                // VIEW requires a selection, so it is tied to a chosen grid row before
                // GetCompletedDonation is invoked and VIEWFORM is shown.
                return new StateConfiguration()
                {
                    Command = "VIEW",
                    LayoutCommand = "VIEWFORM",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("View", "tw-icon-quick-view"),
                    Method = MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.DonorPortal.App), "GetCompletedDonation")
                };
            }
        }

        // ACTIONS ====================================================================================================
        public ActionConfiguration Close
        {
            // Referenced by name from VIEWFORM's top toolbar. It is the only action declared here.
            get { return ActionLibrary.Close("Close", "Cancel"); }
        }

        // LAYOUTS ====================================================================================================
        public LayoutConfiguration MainForm
        {
            get
            {
                // The "View" toolbar item refers to the View state property by name. The type
                // filter binds to "TypeFilter", which is not one of this class's properties, while
                // the campaign filter binds to DonationCampaignID as a Guid. The two picklists
                // differ only in their types, names and labels and in the second of their four
                // boolean arguments.
                return new FormConfiguration()
                {
                    LayoutCommand = "MAINFORM",
                    DataFields = new List<string>() { "DonationID", "DonatedOn", "Amount", "Description", "Type", "DonationCampaignTitle", "DonationCampaignID", "LastPaymentDate", "LastPaymentAmount" },
                    ListenForDataChanges = true,
                    TopToolbar = new List<ToolbarItemConfiguration>() { 
                        ToolbarItemConfiguration.Action("View"),
                        ToolbarItemConfiguration.Picklist(typeof(Galsanex.Platform.Application.DonationHistoryTypeFilterPickList), "TypeFilter", PrimitiveType.String, "By Type", 100, true, true, true, true),
                        ToolbarItemConfiguration.Picklist(typeof(Galsanex.Platform.Application.DonationCampaignForDonationHistoryFilterPickList), "DonationCampaignID", PrimitiveType.Guid, "By Campaign", 100, true, false, true, true) 
                    },
                    InitialSort = new SortBy()
                    {
                        PropertyName = "DonatedOn",
                        Direction = SortDirection.Desc
                    },
                    Items = new List<LayoutFieldConfiguration>() { new GridConfiguration(){ 
                             // Naming the View state here makes a double-click on a row do the
                             // same as the toolbar's View button. Checkmarks are hidden because
                             // viewing works on one row rather than a multi-row selection.
                             DoubleClickPropertyName = "View", 
                             HideCheckmarks = true,
                             ColumnSetup = new List<GridColumnConfiguration>() { 
                                 GridColumnConfiguration.Simple("DonatedOn", 80), 
                                 GridColumnConfiguration.Simple("Type", 80),
                                 GridColumnConfiguration.Simple("Amount", 80),
                                 GridColumnConfiguration.Simple("Description", 200),
                                 GridColumnConfiguration.Simple("LastPaymentDate", 80),
                                 GridColumnConfiguration.Simple("LastPaymentAmount", 80),
                                 GridColumnConfiguration.Simple("DonationCampaignTitle", 120) 
                             }
                        } },
                    BottomToolbar = new List<ToolbarItemConfiguration>() { PagingConfiguration.DefaultOn }
                };
            }
        }

        /// <summary>
        /// The header substitutes the donation's Type into "View Past {{Type}}". Close is the only
        /// toolbar action. The body holds two boxes: donation details with the payment fieldsets,
        /// and donor information shown through ActiveDonationView's DONORPROFILE subview.
        /// </summary>
        public LayoutConfiguration ViewForm
        {
            get
            {

                return new FormConfiguration()
                {
                    LayoutCommand = "VIEWFORM",
                    DataFields = new List<string>() { "DonationID", "DonorProfileID", "Type", "Description", "Payments", "PaymentSchedules", "PaymentDescription", "PledgeDescription", "GivingName", "Amount", "DonationCampaignID", "DonationCampaignTitle", 
                            "DonateAnonymously", "InKindDescription"
                    },
                    Label = LabelConfiguration.TextOnly("View Past {{Type}}"),
                    TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close") },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new FH(new FFH() {
                            new BoxFormConfiguration() { 
                                // The template always shows Description as a heading. The in-kind
                                // section appears only when InKindDescription is not empty, and
                                // the anonymous marker only when DonateAnonymously is true. The
                                // campaign text box displays the title, and its data awareness
                                // hides it when DonationCampaignID is null, so donations without a
                                // campaign show no empty Campaign field.
                                Label = LabelConfiguration.TextOnly("{{Type}} Information"), 
                                Items = new List<LayoutFieldConfiguration>(){  
                                    FieldConfiguration.TemplateField(@"
                                        <h3>{{Description}}</h3>
                                        {{#notEmpty InKindDescription}}
                                            <h4>In-Kind Information</h4>
                                            <p>{{InKindDescription}}</p>
                                        {{/notEmpty}}
                                        {{#equal DonateAnonymously true}}
                                            <p><img src=""https://assets.example/Assets/Images/mask.png"" style=""height:20px;"" />  Donated Anonymously</p>
                                        {{/equal}}
                                    "),
                                    FieldConfiguration.TextBox("GivingName","Given As").WithTemplate("{{GivingName}}"),
                                    FieldConfiguration.TextBox("DonationCampaignID", "Campaign").WithTemplate("{{DonationCampaignTitle}}")
                                        .WithDataAwareness(
                                            new DataAwareChangeConfiguration(){  
                                                PropertyName = "DonationCampaignID",
                                                Value = "null",
                                                Type = DataAwareChangeTypeEnum.Hide
                                            }), 
                                    new FH(new FFH() { ActiveDonationView.GetPaymentsFieldset(), ActiveDonationView.GetPaymentSchedulesFieldset() })
                            }},
                            new BoxFormConfiguration()
                            {
                                Label = LabelConfiguration.TextOnly("Donor Information"),
                                Items = new List<LayoutFieldConfiguration>() { SubviewConfiguration.Simple("null", typeof(ActiveDonationView), "DONORPROFILE") }
                            }
                        })
                    }
                };
            }
        }
    }
}
