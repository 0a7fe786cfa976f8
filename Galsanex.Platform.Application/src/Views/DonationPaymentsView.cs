/*
 * Defines an admin view that lists donation payments. The attribute-marked properties are the row
 * fields, and the property getters return the state, the actions and the form layout. The
 * ForDonations state gets its rows by invoking DonationPayment.Search and names the layout
 * FORDONATIONSFORM. That form filters by date range, donation type, campaign, fund and appeal, and
 * shows a subset of the fields in a paged grid. Toolbar items and the grid's double-click refer to
 * the EditDonation and ExportDonations properties by string, so renaming either property means
 * updating those strings too. Each getter builds a new configuration object every time it is read.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Datasources;
using System.Transactions;


namespace Galsanex.Platform.Application.Views
{
    public class DonationPaymentsView : ViewConfiguration
    {

        #region Data Fields

        /// <summary>
        /// This field has no NiceName and no grid column. It is still listed in the form's
        /// DataFields, so each row carries it without displaying it.
        /// </summary>
        [DataField]
        public Guid DonationID { get; set; }

        [DataField, NiceName("Type"), Sortable, Searchable]
        public string DonationType { get; set; }

        /// <summary>
        /// The date is held as a string rather than a DateTime, and the two date attributes mark it
        /// for managed-date handling. It is also the form's initial sort, descending, so the newest
        /// payments appear first.
        /// </summary>
        [DataField, NiceName("Date"), ManagedDate, ForceDateTimeToManagedDateString, Sortable]
        public string PaymentDate { get; set; }

        [DataField, NiceName("Invoice#"), Sortable, Searchable]
        public string InvoiceNumber { get; set; }

        [DataField, NiceName("Donor"), Sortable, Searchable]
        public string DonorTitle { get; set; }

        [DataField, NiceName("Payment Type"), Sortable, Searchable]
        public string PaymentType { get; set; }

        /// <summary>
        /// This is the only numeric field, and it is nullable. It is Sortable but not Searchable,
        /// unlike most of the text fields here, so the toolbar search does not match amounts.
        /// </summary>
        [DataField, NiceName("Amount"), Sortable]
        public decimal? Amount { get; set; }

        [DataField, NiceName("Profile"), Sortable, Searchable]
        public string DonorProfileTitle { get; set; }

        /// <summary>
        /// Each nullable Guid here pairs with the title field that follows it. The toolbar
        /// picklists filter on the ID with PrimitiveType.Guid, while the title is what the grid
        /// shows and search matches.
        /// </summary>
        [DataField()]
        public Guid? FundID { get; set; }

        [DataField(), NiceName("Fund"), Searchable, Sortable]
        public string FundTitle { get; set; }

        [DataField()]
        public Guid? DonationCampaignID { get; set; }

        [DataField(), NiceName("Campaign"), Searchable, Sortable]
        public string DonationCampaignTitle { get; set; }

        [DataField()]
        public Guid? DonationAppealID { get; set; }

        [DataField(), NiceName("Appeal"), Searchable, Sortable]
        public string DonationAppealTitle { get; set; }

        /// <summary>
        /// This non-nullable key is not shown in the grid. ExportDonations passes it by nameof as
        /// the export key, so renaming it is picked up there but not in the form's DataFields
        /// string list.
        /// </summary>
        [DataField]
        public Guid PaymentAppliedToInvoiceID { get; set; }

        #endregion

        #region States

        public StateConfiguration ForDonations
        {
            get
            {
                // Rows come from DonationPayment.Search, while the state is declared as operating
                // on Payment, so payment actions apply to these rows.
                return new StateConfiguration()
                {
                    Command = "FORDONATIONS",
                    LayoutCommand = "FORDONATIONSFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(DonationPayment), "Search"),
                    OperatingOnTypes = new List<Type> { typeof(Payment) },
                };
            }
        }

        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close("Close", "Cancel");
            }
        }

        #endregion

        #region Actions

        public ViewLinkConfiguration EditDonation
        {
            get
            {
                // Opens DonationAdminEditView at its MAIN command for the selected row. The
                // toolbar references this by the name "EditDonation", and so does the grid's
                // double-click.
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(DonationAdminEditView),
                    Command = "MAIN",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Edit Donation", "tw-icon-edit"),
                };
            }
        }

        public ViewLinkConfiguration ExportDonations
        {
            get
            {
                // PaymentAppliedToInvoiceID is the key of the export, so it must remain in the
                // form's DataFields. The same query type serves as the datasource list and as the
                // final argument.
                return ExportMapView.CreateFor("ExportDonations", nameof(PaymentAppliedToInvoiceID), LabelConfiguration.TextAndIcon("Export", "tw-icon-export"), "DonationPaymentsExport", new List<IGalsanexDatasource> { new DonationPaymentsQuery() }, new DonationPaymentsQuery());
            }
        }

        #endregion

        #region Layouts

        /// <summary>
        /// The form is reached through ForDonations, whose LayoutCommand must stay equal to this
        /// LayoutCommand; changing one without the other leaves the state pointing at no layout.
        /// </summary>
        public LayoutConfiguration ForDonationsForm
        {
            get
            {
                // Each DataFields entry is a plain string, so it must match a property name above
                // exactly. A typo here is not caught by the compiler, unlike the nameof uses
                // elsewhere in this class.
                return new FormConfiguration()
                {
                    LayoutCommand = "FORDONATIONSFORM",
                    DataFields = new List<string> { "DonationID", "PaymentDate", "Amount", "DonationType", "PaymentType", "DonationCampaignID", "DonationCampaignTitle", "DonationAppealID", "DonationAppealTitle", "FundID", "FundTitle", "DonorTitle", "DonorProfileTitle", "PaymentAppliedToInvoiceID" },
                    Label = LabelConfiguration.TextOnly("Donation Payments"),
                    CssClass = "tw-donation-payments-view",
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.DatePicker("BeginDate"),
                        ToolbarItemConfiguration.DatePicker("EndDate"),
                                    ToolbarItemConfiguration.Action("EditDonation"),
                                    ToolbarItemConfiguration.Picklist(typeof(DonationTypePickList),"DonationType", PrimitiveType.String, "By Donation Type"),

                        ToolbarItemConfiguration.Picklist(typeof(DonationCampaign.DonationCampaignPickList),"DonationCampaignID", PrimitiveType.Guid, "By Campaign"),
                        ToolbarItemConfiguration.Picklist(typeof(Fund.FundPickList),"FundID", PrimitiveType.Guid, "By Fund"),
                        ToolbarItemConfiguration.Picklist(typeof(DonationAppeal.DonationAppealPickList),"DonationAppealID", PrimitiveType.Guid, "By Appeal"),
                        ToolbarItemConfiguration.Search,
                        ToolbarItemConfiguration.Action("ExportDonations")
                    },
                    InitialSort = new SortBy { PropertyName = nameof(PaymentDate), Direction = SortDirection.Descending },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration()
                        {
                            // This must match the EditDonation property name; a double-click then
                            // opens the same view as the toolbar action.
                            DoubleClickPropertyName = "EditDonation",
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("PaymentDate", 80),
                                GridColumnConfiguration.Simple("DonationType", 80),
                                GridColumnConfiguration.Simple("Amount", 100),
                                GridColumnConfiguration.Simple("PaymentType", 100),
                                GridColumnConfiguration.Simple("DonorTitle", 120),
                                GridColumnConfiguration.Simple("DonorProfileTitle", 120),
                                GridColumnConfiguration.Simple("DonationCampaignTitle", 100),
                                GridColumnConfiguration.Simple("DonationAppealTitle", 100),
                                GridColumnConfiguration.Simple("FundTitle", 100),
                            }
                        }
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration>
                    {
                        PagingConfiguration.DefaultOn
                    }
                };
            }
        }

        #endregion

    }
}
