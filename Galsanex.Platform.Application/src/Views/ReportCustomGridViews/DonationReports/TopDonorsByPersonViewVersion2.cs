/*
 * Runs a Top Donors by Person report and shows its rows in a grid, one row per person, with a
 * rank, the name, and counts and money totals for a date range. In the MAIN state a lambda builds
 * the simple query wrapper and validates the ReportParameters dictionary passed in. A failed
 * validation result is returned as the outcome; otherwise the wrapper runs with the full parameter
 * object. MainForm is the MAINFORM layout that state names. Its toolbar and the grid's
 * double-click refer to the link and action properties below by their property names, so renaming
 * a property means changing those strings as well.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Lib.Validation;

using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports;

namespace Galsanex.Platform.Application.Views.ReportCustomGridViews.DonationReports
{
    /// <summary>
    /// A view configuration that pairs the report query with a sorted grid and with links for
    /// acting on the selected people.
    /// </summary>
    public class TopDonorsByPersonViewVersion2 : ViewConfiguration
    {
        /// <summary>
        /// The key column: Export and MailMerge are built with "PersonID" as the field that
        /// identifies the chosen rows.
        /// </summary>
        [DataField]
        public Guid PersonID { get; set; }

        [DataField]
        [NiceName("First name")]
        public string DonorFirstname { get; set; }
        [DataField]
        [NiceName("Last name")]
        public string DonorLastname { get; set; }
        
        /// <summary>
        /// Used both as the first grid column and as the form's initial sort.
        /// </summary>
        [DataField]
        [NiceName("Rank")]
        public int Rank { get; set; }

        /// <summary>
        /// Counts donations inside the report's date range, while the money fields below are
        /// formatted with the money template helper.
        /// </summary>
        [DataField]
        [NiceName("Number of Donations")]
        public int NumberOfDonationsInDateRange { get; set; }
        [DataField]
        [NiceName("Amount Donated")]
        [TemplateColumnDisplay(TemplateText = "{{money AmountDonatedInDateRange}}")]
        public decimal AmountDonatedInDateRange { get; set; }
        /// <summary>
        /// Shown through the money helper like the other amounts. This class only displays the
        /// value it receives from the report.
        /// </summary>
        [DataField]
        [NiceName("Average Donation")]
        [TemplateColumnDisplay(TemplateText = "{{money AverageDonationInDateRange}}")]
        public decimal AverageDonationInDateRange { get; set; }

        [DataField]
        [NiceName("Amount Paid")]
        [TemplateColumnDisplay(TemplateText = "{{money AmountPaidInDateRange}}")]
        public decimal AmountPaidInDateRange { get; set; }

        [DataField]
        [NiceName("Pledge Amount Paid")]
        [TemplateColumnDisplay(TemplateText = "{{money PledgeAmountPaidInDateRange}}")]
        public decimal PledgeAmountPaidInDateRange { get; set; }
        [DataField]
        [NiceName("Pledge Amount Remaining")]
        [TemplateColumnDisplay(TemplateText = "{{money PledgeAmountRemainingInDateRange}}")]
        public decimal PledgeAmountRemainingInDateRange { get; set; }

        [DataField]
        [NiceName("Amount Matched")]
        [TemplateColumnDisplay(TemplateText = "{{money AmountMatchedInDateRange}}")]
        public decimal AmountMatchedInDateRange { get; set; }

        /// <summary>
        /// The last grid column. Like every money field here, it uses a non-nullable decimal.
        /// </summary>
        [DataField]
        [NiceName("Amount Responsible")]
        [TemplateColumnDisplay(TemplateText = "{{money AmountResponsibleInDateRange}}")]
        public decimal AmountResponsibleInDateRange { get; set; }


        public StateConfiguration Main
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "MAIN",
                    LayoutCommand = "MAINFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            // A new wrapper is created on each run, so no report state carries
                            // over between calls.
                            var reportDataSource = new TopDonorsByPersonQueryWrapperVersion2Simple();

                            // When ReportParameters is missing, GetValueOr passes null to the
                            // ParameterDictionary constructor.
                            var passedInParameters = new ParameterDictionary(p.GetValueOr<Dictionary<string,object>>("ReportParameters",null));
                            // Validation runs before the query so that bad parameters are caught
                            // before any report data is fetched.
                            var wrapperValidation = reportDataSource.Validate(passedInParameters);
                            // The failing validation result becomes the method's result, and Run
                            // is skipped.
                            if (wrapperValidation.WasSuccessful == false)
                                return wrapperValidation; // return failures


                            // Run is given the whole parameter object p, not only the validated
                            // ReportParameters dictionary.
                            var result = reportDataSource.Run(p);

                            
                            return result;
                        })
                };
            }
        }




        /// <summary>
        /// Built by ReportActionLibrary.LaunchReportWithMulti for the
        /// TopDonorsByPersonReportMailingLabels report, labeled "Mailing Labels", with null as the
        /// last argument.
        /// </summary>
        public ViewLinkConfiguration TopDonorsByPersonReportMailingLabels
        {
            get
            {
                return Galsanex.Platform.Application.Reporting.ReportActionLibrary.LaunchReportWithMulti("TopDonorsByPersonReportMailingLabels", typeof(TopDonorsByPersonReportMailingLabels), "Mailing Labels", null);
            }
        }
        /// <summary>
        /// Opens PersonView in its EDIT state for the selected row. The grid's double-click uses
        /// the same link.
        /// </summary>
        public ViewLinkConfiguration EditPerson
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(PersonView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Edit Person", "tw-icon-edit")
                };
            }
        }

        /// <summary>
        /// Export is named "ExportTopDonorsByPersonReport" and keyed on PersonID. It is given both
        /// the simple and the complex wrappers as sources, and the complex wrapper again as the
        /// last argument.
        /// </summary>
        public ViewLinkConfiguration Export
        {
            get
            {
                
                return ExportMapView.CreateFor("Export", "PersonID",
                    LabelConfiguration.TextAndIcon("Export", "tw-icon-export"),
                   "ExportTopDonorsByPersonReport",
                    new List<IGalsanexDatasource>() { new TopDonorsByPersonQueryWrapperVersion2Simple(), new TopDonorsByPersonQueryWrapperVersion2Complex() },
                    new TopDonorsByPersonQueryWrapperVersion2Complex());
            }
        }
        /// <summary>
        /// The mail merge link comes from TopDonorsByPersonMailMergeVersion2.CreateFor with the
        /// same PersonID key as Export.
        /// </summary>
        public ViewLinkConfiguration MailMerge
        {
            get
            {
                return new TopDonorsByPersonMailMergeVersion2().CreateFor("MailMerge", "PersonID",
                    LabelConfiguration.TextAndIcon("Mail Merge", "tw-icon-export"));
            }
        }
        /// <summary>
        /// Opens TopDonorsByPersonEmailViewVersion2 in a window. Its selection setting requires at
        /// least one row and allows several.
        /// </summary>
        public ViewLinkConfiguration TopDonorsByPersonEmailViewVersion2
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    Command = "MAIN",
                    ViewName = typeof(TopDonorsByPersonEmailViewVersion2),
                    Label = LabelConfiguration.TextAndIcon("Send Email", "tw-icon-sendnewemail"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
                };
            }
        }

        /// <summary>
        /// Listed last in the top toolbar, under the name "Close".
        /// </summary>
        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close("Close", "Cancel");
            }
        }


        /// <summary>
        /// LayoutCommand must stay "MAINFORM" to match the Main state. Each toolbar entry names one
        /// of the properties above.
        /// </summary>
        public LayoutConfiguration MainForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "MAINFORM",
                    DataFields = new List<string>() 
                    { 
                        "PersonID",
                        "DonorFirstname",
                        "DonorLastname" ,
                        "Rank" ,
                        "NumberOfDonationsInDateRange"  ,     
                        "AmountDonatedInDateRange"  ,
                        "AverageDonationInDateRange",
                        "AmountPaidInDateRange",
                        "PledgeAmountPaidInDateRange",
                        "PledgeAmountRemainingInDateRange",
                        "AmountMatchedInDateRange",
                        "AmountResponsibleInDateRange"
                    },
                    Label = LabelConfiguration.TextOnly("Top Donors by Person Report"),
                   
                    InitialSort = new SortBy() { PropertyName = "Rank" },
                    TopToolbar = new List<ToolbarItemConfiguration>() 
                    {
                        ToolbarItemConfiguration.Action("Export"),
                        ToolbarItemConfiguration.Action("MailMerge"),
                        ToolbarItemConfiguration.Action("TopDonorsByPersonEmailViewVersion2"),
                        ToolbarItemConfiguration.Action("TopDonorsByPersonReportMailingLabels"),
                        ToolbarItemConfiguration.Action("EditPerson"),
                        ToolbarItemConfiguration.Action("Close")
                        
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new GridConfiguration()
                        {
                            // A double-click runs the EditPerson link named here, opening the
                            // person on that row.
                            DoubleClickPropertyName = "EditPerson",
                            ColumnSetup = new List<GridColumnConfiguration>()
                            {
                                GridColumnConfiguration.Simple("Rank",50),
                                GridColumnConfiguration.Simple("DonorFirstname",100),
                                 GridColumnConfiguration.Simple("DonorLastname",100),
                                GridColumnConfiguration.Simple("NumberOfDonationsInDateRange",100),
                                GridColumnConfiguration.Simple("AmountDonatedInDateRange",150),
                                GridColumnConfiguration.Simple("AverageDonationInDateRange",120),
                                GridColumnConfiguration.Simple("AmountPaidInDateRange",120),
                                GridColumnConfiguration.Simple("PledgeAmountPaidInDateRange",120),
                                GridColumnConfiguration.Simple("PledgeAmountRemainingInDateRange",120),
                                GridColumnConfiguration.Simple("AmountMatchedInDateRange",120),
                                GridColumnConfiguration.Simple("AmountResponsibleInDateRange",120),
                                
                            }
                        }
                    }
                };
            }
        }
    }


}
