/*
 * Defines a role-level giving summary report view. The attributed properties describe one result
 * row, and the other properties build the state, export links, close action and form layout. The
 * Main state checks the nested report parameters with the summary query wrapper and runs that
 * wrapper only when the check succeeds. Main and MainForm are joined by the shared "MAINFORM"
 * layout command. The form's field list, grid columns and toolbar entries refer to the row
 * properties and action properties by name as plain strings, so a rename has to be carried into
 * every matching string.
 */
using System;
using System.Collections.Generic;


using Validation = Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports;

using Galsanex.Platform.Application.Datasources;

namespace Galsanex.Platform.Application.Views.ReportCustomGridViews.DonationReports
{
    public class R04SummaryViewVersion2 :Galsanex.Common.Admin.Views.ViewConfiguration
    {
        /// <summary>
        /// Row key: all three export links pass "RoleID" as the field that identifies a row, and
        /// the form lists it as a data field although no grid column shows it.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField]public Guid RoleID{get;set;}

        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("Role")]
        public String RoleTitle{get;set;}

        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("Priority")]
        public int RolePriority{get;set;}

        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("Total # In Role That Donated")]
        public int TotalNumberInRoleThatDonated{get;set;}

        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("Total # Of People In Role")]
        public int TotalNumberOfPeopleInRole{get;set;}

        /// <summary>
        /// Held as preformatted text rather than a number, so the view shows whatever string the
        /// query wrapper supplies, and no money template is applied to it.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("% Of Role That Gave")]
        public string PercentOfRoleThatGaveFormatted{get;set;}

        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("Total # Of Donations By Role")]
        public int TotalNumberOfDonationsByRole{get;set;}

        /// <summary>
        /// The template names this same property inside the braces, so renaming the property also
        /// means editing the template text; every money column below follows the same pattern.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("Total Amount Donated By Role")]
        [Galsanex.Common.Admin.Views.TemplateColumnDisplay(TemplateText="{{money TotalAmountDonatedByRole}}")]
        public decimal TotalAmountDonatedByRole{get;set;}

        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("Avg Donated Amount Per Individual In Role")]
        [Galsanex.Common.Admin.Views.TemplateColumnDisplay(TemplateText="{{money AverageDonatedAmountPerIndividualInRole}}")]
        public decimal AverageDonatedAmountPerIndividualInRole{get;set;}

        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("Avg Donated Amount Per Donation")]
        [Galsanex.Common.Admin.Views.TemplateColumnDisplay(TemplateText="{{money AverageDonatedAmountPerDonation}}")]
        public decimal AverageDonatedAmountPerDonation{get;set;}

        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("Pledge Amount Paid")]
        [Galsanex.Common.Admin.Views.TemplateColumnDisplay(TemplateText="{{money PledgeAmountPaid}}")]
        public decimal PledgeAmountPaid{get;set;}

        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("Pledge Remaining Amount")]
        [Galsanex.Common.Admin.Views.TemplateColumnDisplay(TemplateText="{{money PledgeRemainingAmount}}")]
        public decimal PledgeRemainingAmount{get;set;}

        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("Amount Matched")]
        [Galsanex.Common.Admin.Views.TemplateColumnDisplay(TemplateText="{{money AmountMatched}}")]
        public decimal AmountMatched{get;set;}

        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("Amount Responsible")]
        [Galsanex.Common.Admin.Views.TemplateColumnDisplay(TemplateText="{{money AmountResponsible}}")]
        public decimal AmountResponsible{get;set;}


        /// <summary>
        /// These three percentages are measured against all selected roles together rather than
        /// within one role. Like the other percent fields they are text, and only the first two are
        /// shown as grid columns.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("% of Total Donors (selected roles only)")]
        public string PercentOfAllRolesByQuantityFormatted{get;set;}

        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("% of Total Amount Donated (selected roles only)")]
        public string PercentOfAllRolesByAmountDonatedFormatted{get;set;}

        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("% of Total Amount Responsible (selected roles only)")]
        public string PercentOfAllRolesByAmountResponsibleFormatted{get;set;}

        /// <summary>
        /// Each read builds a new state object and a new lambda, so no query wrapper instance is
        /// shared between reads or with the export links.
        /// </summary>
        public Galsanex.Common.Admin.Views.StateConfiguration Main
        {
            get
            {
                var r = new Galsanex.Common.Admin.Views.StateConfiguration();
                r.Command = "MAIN";
                r.LayoutCommand = "MAINFORM";
                // The handler gets the request parameters p. Validation sees only the nested
                // "ReportParameters" dictionary, which is null when that key is absent, while Run
                // is given the whole outer p.
                r.Method = Galsanex.Common.Admin.Views.MethodConfiguration.LambdaMethod((p) =>  {
                    var q = new R04SummaryQueryWrapperVersion2();
                    var p2 = new Galsanex.Common.Lib.ParameterDictionary(p.GetValueOr<System.Collections.Generic.Dictionary<string,object>>("ReportParameters",null));
                    var v = q.Validate(p2);
                    // Returning the failed validation result here means Run is never reached with
                    // parameters the wrapper rejected, and the caller gets the validation outcome
                    // in place of rows.
                    if(!v.WasSuccessful) return v;
                    
                     // Uses q, the same instance that just validated, and returns whatever Run
                     // produces as the state's result.
                     var l = q.Run(p);
                     return l;
                });
                return r;
            }
        } 

        /// <summary>
        /// Each export passes two separately constructed wrappers: one inside the datasource list
        /// and one as the last argument. The first and fourth strings equal this property's name
        /// and the matching toolbar entry.
        /// </summary>
        public Galsanex.Common.Admin.Views.ViewLinkConfiguration ExportSummary
        {
            get
            {
                return ExportMapView.CreateFor("ExportSummary","RoleID", Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon("Export Summary","tw-icon-export"),"ExportSummary", new List<IGalsanexDatasource>{ new R04SummaryQueryWrapperVersion2() }, new R04SummaryQueryWrapperVersion2());
            }
        }

        /// <summary>
        /// Same shape as ExportSummary, but backed by the donor profile wrapper; the key field
        /// stays "RoleID".
        /// </summary>
        public Galsanex.Common.Admin.Views.ViewLinkConfiguration ExportDonorProfiles
        {
            get
            {
                return ExportMapView.CreateFor("ExportDonorProfiles","RoleID", Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon("Export Donor Profiles","tw-icon-export"),"ExportDonorProfiles", new List<IGalsanexDatasource>{ new R04DonorProfileQueryWrapperVersion2() }, new R04DonorProfileQueryWrapperVersion2());
            }
        }
        public Galsanex.Common.Admin.Views.ViewLinkConfiguration ExportDonations
        {
            get
            {
                return ExportMapView.CreateFor("ExportDonations","RoleID", Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon("Export Donations","tw-icon-export"),"ExportDonations", new List<IGalsanexDatasource>{ new R04DonationQueryWrapperVersion2() }, new R04DonationQueryWrapperVersion2());
            }
        }

       /// <summary>
       /// The toolbar's "Close" entry names this property.
       /// </summary>
       public Galsanex.Common.Admin.Views.ActionConfiguration Close
        {
            get
            {
                return Galsanex.Common.Admin.Views.ActionLibrary.Close("Close","Cancel");
            }
        }



        public Galsanex.Common.Admin.Views.LayoutConfiguration MainForm
        {
            get
            {
                // Built as a FormConfiguration and returned through the base LayoutConfiguration
                // type; its LayoutCommand has to equal the one Main sets, or the state and this
                // form are not paired.
                var r = new Galsanex.Common.Admin.Views.FormConfiguration();
                r.LayoutCommand = "MAINFORM";
                // Lists all seventeen row properties in declaration order, including the ones the
                // grid leaves out, such as the pledge, matching, responsible and averaged amounts.
                r.DataFields = new List<string>{
"RoleID",
"RoleTitle",
"RolePriority",
"TotalNumberInRoleThatDonated",
"TotalNumberOfPeopleInRole",
"PercentOfRoleThatGaveFormatted",
"TotalNumberOfDonationsByRole",
"TotalAmountDonatedByRole",
"AverageDonatedAmountPerIndividualInRole",
"AverageDonatedAmountPerDonation",
"PledgeAmountPaid",
"PledgeRemainingAmount",
"AmountMatched",
"AmountResponsible",
"PercentOfAllRolesByQuantityFormatted",
"PercentOfAllRolesByAmountDonatedFormatted",
"PercentOfAllRolesByAmountResponsibleFormatted",
};
                r.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Giving Summary by Role (All Roles of All Members in Donor Profile Counted)");
                // Each entry names an action property above by its exact name; the order here is
                // the order the toolbar shows them.
                r.TopToolbar = new List<Galsanex.Common.Admin.Views.ToolbarItemConfiguration>
                {
                    Galsanex.Common.Admin.Views.ToolbarItemConfiguration.Action("ExportSummary"),
                    Galsanex.Common.Admin.Views.ToolbarItemConfiguration.Action("ExportDonorProfiles"),
                    Galsanex.Common.Admin.Views.ToolbarItemConfiguration.Action("ExportDonations"),
                    Galsanex.Common.Admin.Views.ToolbarItemConfiguration.Action("Close"),
                };
                // The grid shows eight of the row fields, with widths 200, 60, 100, 100, 120, 120,
                // 120 and 150 totalling 970. People-in-role comes before donated-count here, the
                // reverse of the data field order, and the two cross-role percentages are swapped
                // as well.
                r.Items = new List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>
                {
new Galsanex.Common.Admin.Views.GridConfiguration{ColumnSetup= new List<Galsanex.Common.Admin.Views.GridColumnConfiguration>{Galsanex.Common.Admin.Views.GridColumnConfiguration.Simple("RoleTitle",200),Galsanex.Common.Admin.Views.GridColumnConfiguration.Simple("RolePriority",60),Galsanex.Common.Admin.Views.GridColumnConfiguration.Simple("TotalNumberOfPeopleInRole",100),Galsanex.Common.Admin.Views.GridColumnConfiguration.Simple("TotalNumberInRoleThatDonated",100),Galsanex.Common.Admin.Views.GridColumnConfiguration.Simple("PercentOfRoleThatGaveFormatted",120),Galsanex.Common.Admin.Views.GridColumnConfiguration.Simple("TotalAmountDonatedByRole",120),Galsanex.Common.Admin.Views.GridColumnConfiguration.Simple("PercentOfAllRolesByAmountDonatedFormatted",120),Galsanex.Common.Admin.Views.GridColumnConfiguration.Simple("PercentOfAllRolesByQuantityFormatted",150)}}
                };
                return r;
            }

        }

    }
}
