/*
 * Builds a report screen with one row per donation, showing the donor's name, the amount, paid and
 * remaining figures, the date, and the campaign, fund and appeal titles. The Main state's lambda
 * reads the nested "ReportParameters", validates them with a query wrapper, and returns either the
 * validation results or the wrapper's rows. MainForm, reached through the shared "MAINFORM" layout
 * command, shows those rows in a grid. Its toolbar and double-click refer to the action properties
 * by name via this.Prop. Three identifiers are carried in each row so the edit and export actions
 * can act on a selection without showing the IDs.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports;

namespace Galsanex.Platform.Application.Views.ReportCustomGridViews.DonationReports
{
    /// <summary>
    /// View model for the per-donation report; each getter below builds a fresh configuration
    /// object on every read.
    /// </summary>
    public class DonationsByPersonViewVersion2 : ViewConfiguration
    {
        #region Data Fields
        /// <summary>
        /// Hidden identifier that EditPerson maps onto the target view's "PrimaryKeyID" parameter.
        /// </summary>
        [DataField]
        public Guid PersonID { get; set; }

        /// <summary>
        /// Hidden identifier used as the export key, so each exported row is matched by donation.
        /// </summary>
        [DataField]
        public Guid DonationID { get; set; }

        /// <summary>
        /// Hidden identifier carried for the EditDonorProfile action.
        /// </summary>
        [DataField]
        public Guid DonorProfileID { get; set; }

        [DataField]
        [NiceName("First name")]
        public String DonorFirstname { get; set; }

        [DataField]
        [NiceName("Last name")]
        public String DonorLastname { get; set; }

        [DataField]
        [NiceName("Donation Type")]
        public String DonationType { get; set; }

        [DataField]
        [NiceName("Credit Type")]
        public String CreditType { get; set; }

        [DataField]
        [NiceName("Amount Donated"), TemplateColumnDisplay(TemplateText = "{{money Amount}}")]
        public Decimal Amount { get; set; }

        [DataField]
        [NiceName("Amount Paid"), TemplateColumnDisplay(TemplateText = "{{money AmountPaid}}")]
        public Decimal AmountPaid { get; set; } 

        [DataField]
        [NiceName("Amount Remaining"), TemplateColumnDisplay(TemplateText = "{{money AmountRemaining}}")]
        public Decimal AmountRemaining { get; set; } 

        /// <summary>
        /// Held as a String rather than a date type, with the attributes asking the display to show
        /// only the date part.
        /// </summary>
        [DataField]
        [ManagedDate, DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
        public String DonatedOn { get; set; } 

        [DataField]
        [NiceName("Campaign")]
        public String CampaignTitle { get; set; }

        [DataField]
        [NiceName("Fund")]
        public String FundTitle { get; set; }

        [DataField]
        [NiceName("Appeal")]
        public String AppealTitle { get; set; }
        #endregion

        #region State Configurations
        /// <summary>
        /// Entry state; LayoutCommand must match MainForm's "MAINFORM" for the grid to be used.
        /// </summary>
        public StateConfiguration Main
        {
            get
            {
                var config = new StateConfiguration
                {
                    Command = "MAIN",
                    LayoutCommand = "MAINFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        DonationsByPersonQueryWrapperVersion2 wrapper = new DonationsByPersonQueryWrapperVersion2();

                        // When "ReportParameters" is missing, GetValueOr yields its null default
                        // and that is what the ParameterDictionary receives.
                        ParameterDictionary parms = new ParameterDictionary(p.GetValueOr<Dictionary<string, object>>("ReportParameters", null));

                        // Inputs are checked before the query, so Run is reached only with inputs
                        // that passed validation.
                        ValidationResultCollection validationResults = wrapper.Validate(parms);
                        // A failed check returns the validation collection in place of rows,
                        // giving Main two possible result types.
                        if (!validationResults.WasSuccessful)
                            return validationResults;

                        // The query is run with the whole incoming parameter object p, not with
                        // parms.
                        List<DonationsByPersonQueryWrapperVersion2> entities = wrapper.Run(p);

                        return entities;
                    })
                };

                return config;
            }
        }
        #endregion

        #region Action Configurations
        public ViewLinkConfiguration EditPerson
        {
            get
            {
                var config = new ViewLinkConfiguration
                {
                    ViewName = typeof(PersonView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Edit Person", "tw-icon-edit"),
                    ParameterMapping = new ParameterMap("PersonID", "PrimaryKeyID")
                };

                return config;
            }
        }

        /// <summary>
        /// Targets the donation edit view's "MAIN" command rather than "EDIT", and is also the
        /// grid's double-click action.
        /// </summary>
        public ViewLinkConfiguration EditDonation
        {
            get
            {
                var config = new ViewLinkConfiguration
                {
                    ViewName = typeof(DonationAdminEditView),
                    Command = "MAIN",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Edit Donation", "tw-icon-edit")
                };

                return config;
            }
        }

        public ViewLinkConfiguration EditDonorProfile
        {
            get
            {
                var config = new ViewLinkConfiguration
                {
                    ViewName = typeof(DonorProfileView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Edit Donor Profile", "tw-icon-edit")
                };

                return config;
            }
        }

        public ViewLinkConfiguration Export
        {
            get
            {
                // The regular wrapper is listed first here, then the expensive one.
                var dataSource = new DonationsByPersonQueryWrapperVersion2();
                var expensiveDataSource = new DonationsByPersonExpensiveQueryWrapperVersion2();

                // Keyed on "DonationID"; the final argument is a separate, newly created expensive
                // wrapper, not the instance in the list.
                return ExportMapView.CreateFor("Export", "DonationID", LabelConfiguration.TextAndIcon("Export", "tw-icon-export"), "ExportDonationsByPersonReport", new List<IGalsanexDatasource>() { dataSource, expensiveDataSource }, new DonationsByPersonExpensiveQueryWrapperVersion2());
            }
        }

        public ActionConfiguration Close
        {
            get
            {
                // Standard close action, listed last in the toolbar.
                return ActionLibrary.Close();
            }
        }
        #endregion

        #region Layout Configurations
        public LayoutConfiguration MainForm
        {
            get
            {
                // DataFields lists all fourteen row fields, including the three hidden IDs, while
                // ColumnSetup below displays only eleven of them.
                var layout = new FormConfiguration
                {
                    LayoutCommand = "MAINFORM",
                    DataFields = new List<String>
                    {
                        this.Prop(m => m.PersonID),
                        this.Prop(m => m.DonationID),
                        this.Prop(m => m.DonorProfileID),
                        this.Prop(m => m.DonorFirstname),
                        this.Prop(m => m.DonorLastname),
                        this.Prop(m => m.DonationType),
                        this.Prop(m => m.CreditType),
                        this.Prop(m => m.Amount),
                        this.Prop(m => m.AmountPaid),
                        this.Prop(m => m.AmountRemaining),
                        this.Prop(m => m.DonatedOn),
                        this.Prop(m => m.CampaignTitle),
                        this.Prop(m => m.FundTitle),
                        this.Prop(m => m.AppealTitle)
                    },
                    Label = LabelConfiguration.TextOnly("Donations by Person Report"),
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action(this.Prop(m => m.Export)),
                        ToolbarItemConfiguration.Action(this.Prop(m => m.EditDonation)),
                        ToolbarItemConfiguration.Action(this.Prop(m => m.EditDonorProfile)),
                        ToolbarItemConfiguration.Action(this.Prop(m => m.EditPerson)),
                        ToolbarItemConfiguration.Action(this.Prop(m => m.Close))
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // Date and donation type come first at 80, names at 100, and the
                            // amounts and titles at 120 each; the trailing comma after the last
                            // entry is allowed by C# collection initialisers.
                            ColumnSetup = new List<GridColumnConfiguration>()
                            {
                                GridColumnConfiguration.Simple(this.Prop(m=> m.DonatedOn), 80),
                                GridColumnConfiguration.Simple(this.Prop(m=> m.DonationType), 80),
                                GridColumnConfiguration.Simple(this.Prop(m=> m.DonorFirstname), 100),
                                GridColumnConfiguration.Simple(this.Prop(m=> m.DonorLastname), 100),
                                GridColumnConfiguration.Simple(this.Prop(m=> m.CreditType), 80),
                                GridColumnConfiguration.Simple(this.Prop(m=> m.Amount), 120),
                                GridColumnConfiguration.Simple(this.Prop(m=> m.AmountPaid), 120),
                                GridColumnConfiguration.Simple(this.Prop(m=> m.AmountRemaining), 120),
                                GridColumnConfiguration.Simple(this.Prop(m=> m.CampaignTitle), 120),
                                GridColumnConfiguration.Simple(this.Prop(m=> m.FundTitle), 120),
                                GridColumnConfiguration.Simple(this.Prop(m=> m.AppealTitle), 120),
                            },
                            DoubleClickPropertyName = this.Prop(m=> m.EditDonation)
                        }
                    }
                };

                return layout;
            }
        }
        #endregion
    }
}
