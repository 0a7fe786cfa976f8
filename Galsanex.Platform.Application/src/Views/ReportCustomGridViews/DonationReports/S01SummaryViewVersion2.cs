/*
 * Defines a subrole-level giving summary report view, built like the role-level summary but keyed
 * on subrole. Its rows carry the parent role title but no role key. The Main state validates the
 * nested report parameters with the subrole summary wrapper and runs the query only after
 * validation passes. Three export links each build fresh wrappers of their own. The form joins
 * Main through the "MAINFORM" layout command and refers to row and action properties by exact name
 * in plain strings, so these have to stay in step with the property names.
 */
using System;
using System.Collections.Generic;
using Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports;

using Validation = Galsanex.Common.Lib.Validation;

using Galsanex.Platform.Application.Datasources;

namespace Galsanex.Platform.Application.Views.ReportCustomGridViews.DonationReports
{
    public class S01SummaryViewVersion2 :Galsanex.Common.Admin.Views.ViewConfiguration
    {
        /// <summary>
        /// Row key: all three export links pass "SubRoleID" to identify a row, and the form lists
        /// it as a data field without a grid column.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField]public Guid SubRoleID{get;set;}

        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("SubRole")]
        public String SubRoleTitle{get;set;}

         [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("Priority")]
        public int SubRolePriority{get;set;}

         /// <summary>
         /// Only the parent role's title is carried; no role key field exists on this row, so
         /// exports and the grid can group by subrole but not by role ID.
         /// </summary>
         [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("Role")]
        public String RoleTitle{get;set;}
       
         [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("Total # In SubRole That Donated")]
        public int TotalNumberInSubRoleThatDonated{get;set;}
       
         [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("Total # Of People In SubRole")]
        public int TotalNumberOfPeopleInSubRole{get;set;}
       
         /// <summary>
         /// Text rather than a number, so the grid shows the wrapper's own formatting unchanged and
         /// applies no template.
         /// </summary>
         [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("% Of SubRole That Gave")]
        public string PercentOfSubRoleThatGaveFormatted{get;set;}
       
         [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("Total # Of Donations By SubRole")]
        public int TotalNumberOfDonationsBySubRole{get;set;}
       
         /// <summary>
         /// The braces name this property, so a rename has to be repeated in the template string;
         /// the other money fields repeat the pattern with their own names.
         /// </summary>
         [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("Total Amount Donated By SubRole")]
         [Galsanex.Common.Admin.Views.TemplateColumnDisplay(TemplateText="{{money TotalAmountDonatedBySubRole}}")]
        public decimal TotalAmountDonatedBySubRole{get;set;}
       
         [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("Avg Donated Amount Per Individual In SubRole")]
        [Galsanex.Common.Admin.Views.TemplateColumnDisplay(TemplateText="{{money AverageDonatedAmountPerIndividualInSubRole}}")]
        public decimal AverageDonatedAmountPerIndividualInSubRole{get;set;}
       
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
         /// These three percentages are measured against all selected subroles together, not within
         /// one subrole. They are text, and only the first two appear as grid columns.
         /// </summary>
         [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("% of Total Donors (selected roles only)")]
        public string PercentOfAllSubRolesByQuantityFormatted{get;set;}
       
         [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("% of Total Amount Donated (selected roles only)")]
        public string PercentOfAllSubRolesByAmountDonatedFormatted{get;set;}
       
         [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.NiceName("% of Total Amount Responsible (selected roles only)")]
        public string PercentOfAllSubRolesByAmountResponsibleFormatted{get;set;}
       
        /// <summary>
        /// A fresh state and lambda are created on every read, so no wrapper instance survives
        /// between reads.
        /// </summary>
        public Galsanex.Common.Admin.Views.StateConfiguration Main
        {
            get
            {
                var r = new Galsanex.Common.Admin.Views.StateConfiguration();
                r.Command = "MAIN";
                r.LayoutCommand = "MAINFORM";
                r.Method = Galsanex.Common.Admin.Views.MethodConfiguration.LambdaMethod((p) =>  {
                    var q = new S01SummaryQueryWrapperVersion2();
                    // Validation gets only the nested "ReportParameters" dictionary, or null when
                    // p lacks that key, while Run below still receives the full outer p.
                    var p2 = new Galsanex.Common.Lib.ParameterDictionary(p.GetValueOr<System.Collections.Generic.Dictionary<string,object>>("ReportParameters",null));
                    var v = q.Validate(p2);
                    // An unsuccessful validation result goes straight back to the caller, so the
                    // query never runs on rejected parameters.
                    if(!v.WasSuccessful) return v;
                    
                     // Runs on the same instance that validated, and whatever Run returns becomes
                     // the state's result.
                     var l = q.Run(p);
                     return l;
                });
                return r;
            }
        } 

        /// <summary>
        /// Both arguments of each export are separate new wrappers: one in the datasource list and
        /// one passed alone. The first and fourth strings repeat the property name that the toolbar
        /// entry refers to.
        /// </summary>
        public Galsanex.Common.Admin.Views.ViewLinkConfiguration ExportSummary
        {
            get
            {
                return ExportMapView.CreateFor("ExportSummary","SubRoleID", Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon("Export Summary","tw-icon-export"),"ExportSummary", new List<IGalsanexDatasource>{ new S01SummaryQueryWrapperVersion2() }, new S01SummaryQueryWrapperVersion2());
            }
        }

        /// <summary>
        /// Differs from the role-level view in using a donor wrapper rather than a donor profile
        /// wrapper; the name "ExportDonors" has to match its toolbar entry.
        /// </summary>
        public Galsanex.Common.Admin.Views.ViewLinkConfiguration ExportDonors
        {
            get
            {
                return ExportMapView.CreateFor("ExportDonors","SubRoleID", Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon("Export Donors","tw-icon-export"),"ExportDonors", new List<IGalsanexDatasource>{ new S01DonorQueryWrapperVersion2() }, new S01DonorQueryWrapperVersion2());
            }
        }
        public Galsanex.Common.Admin.Views.ViewLinkConfiguration ExportDonations
        {
            get
            {
                return ExportMapView.CreateFor("ExportDonations","SubRoleID", Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon("Export Donations","tw-icon-export"),"ExportDonations", new List<IGalsanexDatasource>{ new S01DonationQueryWrapperVersion2() }, new S01DonationQueryWrapperVersion2());
            }
        }

       /// <summary>
       /// Named to match the "Close" toolbar entry.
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
                // Returned through the base LayoutConfiguration type; "MAINFORM" here has to equal
                // the LayoutCommand set in Main, or the two are not paired.
                var r = new Galsanex.Common.Admin.Views.FormConfiguration();
                r.LayoutCommand = "MAINFORM";
                // All eighteen row properties are listed, but RoleTitle is placed before
                // SubRolePriority, the reverse of their declaration order; fields the grid omits,
                // such as pledge, matching and average amounts, are still listed.
                r.DataFields = new List<string>{
"SubRoleID",
"SubRoleTitle",
"RoleTitle",
"SubRolePriority",
"TotalNumberInSubRoleThatDonated",
"TotalNumberOfPeopleInSubRole",
"PercentOfSubRoleThatGaveFormatted",
"TotalNumberOfDonationsBySubRole",
"TotalAmountDonatedBySubRole",
"AverageDonatedAmountPerIndividualInSubRole",
"AverageDonatedAmountPerDonation",
"PledgeAmountPaid",
"PledgeRemainingAmount",
"AmountMatched",
"AmountResponsible",
"PercentOfAllSubRolesByQuantityFormatted",
"PercentOfAllSubRolesByAmountDonatedFormatted",
"PercentOfAllSubRolesByAmountResponsibleFormatted",
};
                r.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Giving Summary by SubRole (Only Highest SubRole of Hard Credit Donors Counted)");
                // Entries name the export and close properties exactly and appear on the toolbar
                // in this order.
                r.TopToolbar = new List<Galsanex.Common.Admin.Views.ToolbarItemConfiguration>
                {
                    Galsanex.Common.Admin.Views.ToolbarItemConfiguration.Action("ExportSummary"),
                    Galsanex.Common.Admin.Views.ToolbarItemConfiguration.Action("ExportDonors"),
                    Galsanex.Common.Admin.Views.ToolbarItemConfiguration.Action("ExportDonations"),
                    Galsanex.Common.Admin.Views.ToolbarItemConfiguration.Action("Close"),
                };
                // Nine columns with widths 200, 150, 60, 100, 100, 120, 120, 120 and 150,
                // totalling 1120. The donor share by count sits before the donated amount, while
                // the share by amount comes last, in the widest column after the title.
                r.Items = new List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>
                {
new Galsanex.Common.Admin.Views.GridConfiguration{ColumnSetup= new List<Galsanex.Common.Admin.Views.GridColumnConfiguration>{Galsanex.Common.Admin.Views.GridColumnConfiguration.Simple("SubRoleTitle",200),Galsanex.Common.Admin.Views.GridColumnConfiguration.Simple("RoleTitle",150),Galsanex.Common.Admin.Views.GridColumnConfiguration.Simple("SubRolePriority",60),Galsanex.Common.Admin.Views.GridColumnConfiguration.Simple("TotalNumberOfPeopleInSubRole",100),Galsanex.Common.Admin.Views.GridColumnConfiguration.Simple("TotalNumberInSubRoleThatDonated",100),Galsanex.Common.Admin.Views.GridColumnConfiguration.Simple("PercentOfSubRoleThatGaveFormatted",120),Galsanex.Common.Admin.Views.GridColumnConfiguration.Simple("PercentOfAllSubRolesByQuantityFormatted",120),Galsanex.Common.Admin.Views.GridColumnConfiguration.Simple("TotalAmountDonatedBySubRole",120),Galsanex.Common.Admin.Views.GridColumnConfiguration.Simple("PercentOfAllSubRolesByAmountDonatedFormatted",150)}}
                };
                return r;
            }

        }

    }
}
