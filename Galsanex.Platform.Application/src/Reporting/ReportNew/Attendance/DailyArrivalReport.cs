/*
 * Prints a roster for each program group in DevExpress: each student's name, followed by three
 * narrow blank cells under column headings the user chooses. The constructor builds the designer
 * layout and then adds the report parameters. The overridden properties give the base wrapper the
 * pick lists, the radio group, the show/hide rules, the friendly names, the help text and the
 * starting values for those parameters. At print time, the report's BeforePrint resets the row
 * counter and writes the headings. Each program footer's BeforePrint then uses that counter to
 * size itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Web;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Reporting.ReportDatasources;
using Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Attendance
{
    public partial class DailyArrivalReport : DevExpressReportWrapper
    {
        /// <summary>
        /// A new query object is returned on every read, so callers share no datasource state.
        /// </summary>
        public override IReportDatasource ReportDatasource
        {
            get
            {
                return new ByProgramAndTermStudentOnlyQuery();
            }
        }

        /// <summary>
        /// Holds the CurrentRowIndex seen at the previous program footer, so the next footer can
        /// tell how many detail rows its group printed. It is reset to 0 in
        /// DailyArrivalReport_BeforePrint, so a second render does not start from the last one's
        /// count.
        /// </summary>
        int last_current_index = 0;

        public DailyArrivalReport()
        {
            // The layout must exist before Init runs, and Init must run before any binding or
            // BeforePrint handler reads Parameters by name.
            InitializeComponent();
            Init();
        }

        public override bool CanDesign
        {
            get
            {
                return true;
            }
        }

        private void Init()
        {
            // All eleven parameters have Visible=false, so DevExpress's own parameter prompt does
            // not show them. Their names are the keys used by the dictionaries below and by
            // DailyArrivalReport_BeforePrint, so renaming one means renaming it everywhere.
            Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[]
            {
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    // Only IncludeDoNotPublish gets a Value here; the others start unset until
                    // InitialValues or the caller supplies one.
                    Name="TermID",
                    Visible=false,
                    Type=typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    Name="ChooseProgramType",
                    Visible=false,
                    Type=typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    Name="ProgramID",
                    Visible=false,
                    Type=typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    Name="ProgramGroupID",
                    Visible=false,
                    Type=typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    Name="StartProgramID",
                    Visible=false,
                    Type=typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    Name="EndProgramID",
                    Visible=false,
                    Type=typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    Name="ShowAttritionStudents",
                    Visible=false,
                    Type=typeof(bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    Name="FirstColumnAbbreviation",
                    Visible=false,
                    Type=typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    Name="SecondColumnAbbreviation",
                    Visible=false,
                    Type=typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    Name="ThirdColumnAbbreviation",
                    Visible=false,
                    Type=typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    Name="IncludeDoNotPublish",
                    Visible=false,
                    Type=typeof(bool),
                    Value=true
                }
                
            });
        }

        /// <summary>
        /// IncludeDoNotPublish is kept out of the user's view but still defaults to true, both here
        /// and in InitialValues.
        /// </summary>
        public override List<string> Hidden
        {
            get
            {
                return new List<string>()
                {
                    "IncludeDoNotPublish"
                };
            }
        }

        public override ViewSecurity SecureWith
        {
            get
            {
                return new ViewSecurity(typeof(Galsanex.Platform.Application.Attendance), "VIEW");
            }
        }

        public override Dictionary<string, Type> PropertyPickListMap
        {
            get
            {
                Dictionary<string, Type> d = new Dictionary<string, Type>();
                // These keys connect each string ID parameter to the pick list type that fills its
                // choices. StartProgramID and EndProgramID share the program list.
                d.Add("ProgramGroupID", typeof(Galsanex.Platform.Application.ProgramGroup.ProgramGroupPickList));
                d.Add("ProgramID", typeof(Galsanex.Platform.Application.Program.ProgramPickList));
                d.Add("StartProgramID", typeof(Galsanex.Platform.Application.Program.ProgramPickList));
                d.Add("EndProgramID", typeof(Galsanex.Platform.Application.Program.ProgramPickList));
                d.Add("TermID", typeof(Galsanex.Platform.Application.Term.TermPickList));
                return d;
            }
        }

        public override Dictionary<string, List<PickListItem>> RadioGroups
        {
            get
            {
                // The items passed over are the ones from which ChooseProgramType is picked. The
                // Value strings in DataAwareness must match these items exactly, or no program
                // field will ever appear.
                return new Dictionary<string, List<PickListItem>>()
                {
                    {"ChooseProgramType", new ProgramChoiceWithRangePickList().GetItems(null)  }
                };
            }

        }

        public override Dictionary<string, DataAwareChangeConfiguration> DataAwareness
        {
            get
            {
                // Each entry shows its parameter only while ChooseProgramType equals Value. With
                // the default "By Program", only ProgramID is shown at first, and "By Range" shows
                // both range ends together.
                return new Dictionary<string, DataAwareChangeConfiguration>
                {
                    {"ProgramGroupID",new DataAwareChangeConfiguration{ Type = DataAwareChangeTypeEnum.ShowOrHide, PropertyName = "ChooseProgramType", Value="By Program Group" } },
                    {"ProgramID",new DataAwareChangeConfiguration{ Type = DataAwareChangeTypeEnum.ShowOrHide, PropertyName = "ChooseProgramType", Value="By Program" } },
                    {"StartProgramID",new DataAwareChangeConfiguration{ Type = DataAwareChangeTypeEnum.ShowOrHide, PropertyName = "ChooseProgramType", Value="By Range" } },
                    {"EndProgramID",new DataAwareChangeConfiguration{ Type = DataAwareChangeTypeEnum.ShowOrHide, PropertyName = "ChooseProgramType", Value="By Range" } }
                };
            }
        }

        public override string Instructions
        {
            get
            {
                return null;
            }
        }

        public override Dictionary<string, string> PropertyNiceNameMap
        {
            get
            {
                // The three-character limit stated in these labels is enforced only by the
                // truncation in DailyArrivalReport_BeforePrint.
                return new Dictionary<string, string>() {
                   { "ShowAttritionStudents","Include Attrition (e.g., Withdrawn/Left) Students" },
                    { "FirstColumnAbbreviation", "First Column Abbreviation (MAX = 3 characters)"},
                    {"SecondColumnAbbreviation","Second Column Abbreviation (MAX = 3 characters)" },
                    {"ThirdColumnAbbreviation","Third Column Abbreviation (MAX = 3 characters)" },
                };
            }
        }

        public override Dictionary<string, string> PropertyHelpText
        {
            get
            {
                return new Dictionary<string, string>() {
                    { "ShowAttritionStudents" ,"When this option is checked, reports for attrition students will be printed. For example, if you marked students as withdrawn or expelled before they completed a term, then this option will print reports for those students. If you want to print reports for all students even if they withdrew or left before completing the term or academic year, then check this option."},

                };
            }
        }

        public override Dictionary<string, object> InitialValues
        {
            get
            {
                // The three abbreviation defaults are the same as the designer header texts and
                // the fallbacks in DailyArrivalReport_BeforePrint, so an untouched form prints the
                // same headings either way.
                return new Dictionary<string, object>
                {
                    {"TermID",CurrentTerm.GetOtherOrValue() },
                    {"ChooseProgramType","By Program" },
                    {"ShowAttritionStudents",false },
                    {"FirstColumnAbbreviation","ab" },
                    {"SecondColumnAbbreviation","exc" },
                    {"ThirdColumnAbbreviation","T" },
                    {"IncludeDoNotPublish",true }
                };
            }
        }

        private void xrLabel12_BeforePrint(object sender, PrintEventArgs e)
        {
            
        }

        private void footerProgram_BeforePrint(object sender, PrintEventArgs e)
        {
            // The event is wired only to footerProgram, so sender is expected to be that
            // GroupFooterBand.
            DevExpress.XtraReports.UI.GroupFooterBand footer = sender as DevExpress.XtraReports.UI.GroupFooterBand;

            var currentIndex = CurrentRowIndex;
            // Rows printed in this program group since the last footer. For example, if the index
            // is 10 now and the saved value is 0, this is 10.
            var countOFDetails = currentIndex - last_current_index;
            // The index is saved before the height is worked out, so the next group counts from
            // here.
            last_current_index = CurrentRowIndex;
            // Detail rows, the count line and the report's HeightF are added together. With 10
            // rows, this is HeightF + 230 + 23.
            var otherHeight = this.HeightF + (Detail.HeightF * countOFDetails) + txtStudentCount.HeightF;
            // The footer fills whatever is left of a fixed 1100. With both 25 margins and 10 rows,
            // that is 797 - HeightF. Together with the footer's page break after each non-last
            // group, each program appears to start on its own page.
            footer.HeightF = 1100 - TopMargin.HeightF - BottomMargin.HeightF - otherHeight;
        }



        private void DailyArrivalReport_BeforePrint(object sender, PrintEventArgs e)
        {
            // The counter is reset here so row counting for the footers starts again for each
            // render.
            last_current_index = 0;
            // A missing value, an empty string or a value that is not a string, which `as string`
            // turns into null, all fall back to the default text.
            if (!string.IsNullOrEmpty(this.Parameters["FirstColumnAbbreviation"].Value as string))
            {
                String ch = (string)this.Parameters["FirstColumnAbbreviation"].Value;
                // Strings of three characters or fewer are kept as they are, and longer ones are
                // cut to their first three characters. For example, "abcd" becomes "abc", which
                // fits the 30-unit header cell.
                ch = ch.Length < 4 ? ch : ch.Substring(0,3);
                // xrLabel5 sits at x=153, so it is the first of the three heading cells.
                this.xrLabel5.Text = ch;

            }
            else
            {
                this.xrLabel5.Text = "ab";

            }

            if (!string.IsNullOrEmpty(this.Parameters["SecondColumnAbbreviation"].Value as string))
            {
                String ch = (String)this.Parameters["SecondColumnAbbreviation"].Value;
                ch = ch.Length < 4 ? ch : ch.Substring(0, 3);
                // xrLabel4 sits at x=183, the second heading cell, even though its number is lower
                // than xrLabel5's.
                this.xrLabel4.Text = ch;

            }
            else
            {
                this.xrLabel4.Text = "exc";

            }

            if (!string.IsNullOrEmpty(this.Parameters["ThirdColumnAbbreviation"].Value as string))
            {
                String ch = (String)this.Parameters["ThirdColumnAbbreviation"].Value;
                ch = ch.Length < 4 ? ch : ch.Substring(0, 3);
                // xrLabel3 sits at x=213, the third and last heading cell, above the rightmost
                // blank detail cell.
                this.xrLabel3.Text = ch;

            }
            else
            {
                this.xrLabel3.Text = "T";

            }
        }
    }
}
