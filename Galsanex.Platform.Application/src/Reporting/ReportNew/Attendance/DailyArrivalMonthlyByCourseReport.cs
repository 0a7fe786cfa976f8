/*
 * Defines a DevExpress report that describes its parameter form through overridden properties: the
 * hidden parameters, their pick lists, the program-choice radio group, the rules for which program
 * fields show, and the initial values. At print time two handlers do the work. The report-level
 * BeforePrint handler applies the TopMargin text to the page margins and may hide the teachers
 * label. The Detail band's BeforePrint handler then takes the current ForMonthlyByCourse record
 * and replaces the grid table's rows with a row of dates and one blank row per student. The
 * constructor runs InitializeComponent, which builds the controls and wires both handlers, and
 * then Init, which adds the parameters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance;
using Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Attendance
{
    /// <summary>
    /// One landscape page per course record, listing its students by name with a blank cell for
    /// each school day so attendance can be marked by hand. The grid is rebuilt in code for every
    /// record, and the designer's table only fixes its position and width.
    /// </summary>
    public class DailyArrivalMonthlyByCourseReport : DevExpressReportWrapper
    {
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        /// <summary>
        /// Typed to FlatStudentParent and registered in ComponentStorage, while the report itself
        /// binds to objectDataSource2.
        /// </summary>
        private ObjectDataSource objectDataSource1;
        private XRLabel xrLabel25;
        private XRControlStyle ReportTitles;
        private XRControlStyle TopMarginStyle;
        private XRControlStyle OddRow;
        private XRControlStyle ReportTitle;
        private XRControlStyle CenteredVeryLargeTitle;
        private XRControlStyle ProgramTitle;
        private XRControlStyle GroupTitleA;
        private XRControlStyle GroupTitleB;
        private XRControlStyle GroupHeader1BoldItalic;
        private XRControlStyle GroupHeader1;
        private XRControlStyle GroupHeader4;
        private XRControlStyle GroupText;
        private XRControlStyle GroupHeader2;
        private XRControlStyle GroupHeader3;
        private XRControlStyle TranscriptMainHeaders;
        private XRControlStyle TranscriptSummaryHeaderGrey;
        private XRControlStyle TranscriptSummaryHeaderBlack;
        private XRControlStyle TranscriptSchoolTitle;
        private XRControlStyle FootnoteText;
        private XRControlStyle MiniText;
        private XRControlStyle GroupTextBoldItalic;
        private XRControlStyle GroupTextBold;
        private XRControlStyle GroupHeader3Bold;
        private XRControlStyle GroupHeader3BoldItalic;
        private XRControlStyle GroupHeader4Bold;
        private XRControlStyle GroupHeader4BoldItalic;
        private XRControlStyle TitleVeryLarge;
        private XRControlStyle TitleMedium;
        private XRControlStyle TitleLarge;
        private XRControlStyle GroupTextBigger;
        private XRControlStyle GreyBackground;
        /// <summary>
        /// This is the report's DataSource, so each record returned by GetCurrentRow in the Detail
        /// handler is a ForMonthlyByCourse.
        /// </summary>
        private ObjectDataSource objectDataSource2;
        /// <summary>
        /// The Detail handler finds this table by the name "tableGrid", so that name must not
        /// change in the designer. Its width and position are the only designer values the handler
        /// uses.
        /// </summary>
        private XRTable tableGrid;
        private XRTableRow xrTableRow1;
        /// <summary>
        /// A placeholder cell in the designer row, removed with that row before each record prints.
        /// </summary>
        private XRTableCell tblGrid;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell3;
        private XRLabel xrLabel4;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRLabel xrLabel3;
        /// <summary>
        /// Bound to the [Teachers] field. The report-level BeforePrint handler hides it when
        /// IncludeTeacherNames is false.
        /// </summary>
        private XRLabel xrLabel5;

        /// <summary>
        /// Every read of this property returns a new ForMonthlyByCourse instance.
        /// </summary>
        public override IReportDatasource ReportDatasource
        {
            get { return new ForMonthlyByCourse(); }
        }

        /// <summary>
        /// Owns the two object data sources, which are created with this container, so Dispose
        /// releases them through it.
        /// </summary>
        private IContainer components = null;

        public DailyArrivalMonthlyByCourseReport()
        {
            InitializeComponent();
            Init();
        }

        public override bool CanDesign
        {
            get { return true; }
        }

        /// <summary>
        /// Only LegendText and TopMargin are visible parameters. The rest are filled in through the
        /// pick lists, radio group and initial values below. The legend label prints LegendText
        /// directly.
        /// </summary>
        private void Init()
        {
            // The handlers read TopMargin and IncludeTeacherNames by these names. The keys of the
            // pick-list, nice-name, data-awareness and initial-value maps also refer to them, so a
            // rename has to be made in every place.
            Parameters.AddRange(
                new[]
                {
                    new Parameter { Name = "TermID", Visible = false, Type = typeof(string) },
                    new Parameter { Name = "ChooseProgramType", Visible = false, Type = typeof(string) },
                    new Parameter { Name = "ProgramID", Visible = false, Type = typeof(string) },
                    new Parameter { Name = "ProgramGroupID", Visible = false, Type = typeof(string) },
                    new Parameter { Name = "StartProgramID", Visible = false, Type = typeof(string) },
                    new Parameter { Name = "EndProgramID", Visible = false, Type = typeof(string) },
                    new Parameter { Name = "Month", Visible = false, Type = typeof(string) },
                    new Parameter { Name = "UseOccurrences", Visible = false, Type = typeof(bool) },
                    new Parameter { Name = "CourseID", Visible = false, Type = typeof(string) },
                    new Parameter { Name = "ShowAttritionStudents", Visible = false, Type = typeof(bool) },
                    new Parameter { Name = "IncludeTeacherNames", Visible = false, Type = typeof(bool) },
                    new Parameter { Name = "LegendText", Type = typeof(string) },
                    new Parameter { Name = "TopMargin", Type = typeof(string) },
                });
        }

        /// <summary>
        /// Access is checked against the Attendance type with the "VIEW" right.
        /// </summary>
        public override ViewSecurity SecureWith
        {
            get
            {
                return new ViewSecurity(typeof(Galsanex.Platform.Application.Attendance), "VIEW");
            }
        }

        /// <summary>
        /// Only three parameters get display labels here. The keys must equal parameter names added
        /// in Init.
        /// </summary>
        public override Dictionary<string, string> PropertyNiceNameMap
        {
            get
            {
                return new Dictionary<string, string>
                {
                    {"LegendText", "Legend"},
                    {"ShowAttritionStudents", "Include Attrition (e.g., Withdrawn/Left) Students"},
                    {"UseOccurrences", "Use Course Occurrence Days (if available)" }
                };
            }
        }

        /// <summary>
        /// Both ends of the program range use the same program pick list. CourseID uses a list of
        /// courses in a program and term, which DynamicPickList refreshes.
        /// </summary>
        public override Dictionary<string, Type> PropertyPickListMap
        {
            get
            {
                var map = new Dictionary<string, Type>();
                map.Add("ProgramGroupID", typeof(ProgramGroup.ProgramGroupPickList));
                map.Add("ProgramID", typeof(Program.ProgramPickList));
                map.Add("StartProgramID", typeof(Program.ProgramPickList));
                map.Add("EndProgramID", typeof(Program.ProgramPickList));
                map.Add("TermID", typeof(Term.TermPickList));
                map.Add("CourseID", typeof(CoursesInProgramAndTermPickList));
                map.Add("Month", typeof(MonthsPickList));

                return map;
            }
        }

        /// <summary>
        /// The course pick list depends on the term and the program selection, so it is refilled
        /// whenever one of these changes.
        /// </summary>
        public override Dictionary<string, string> DynamicPickList
        {
            get
            {
                // The value is a comma-separated list of the parameters that CourseID depends on.
                return new Dictionary<string, string>
                {
                    {"CourseID", "TermID,ProgramGroupID,StartProgramID,EndProgramID"},
                };
            }
        }

        public override Dictionary<string, List<PickListItem>> RadioGroups
        {
            get
            {
                // DataAwareness and InitialValues refer to this group's choices by the strings "By
                // Program Group", "By Program" and "By Range". Those strings have to stay in step
                // with the items this list returns.
                return new Dictionary<string, List<PickListItem>>
                {
                    {"ChooseProgramType", new ProgramChoiceWithRangePickList().GetItems(null)}
                };
            }
        }

        /// <summary>
        /// Each program field is tied to one value of ChooseProgramType. Both ends of the range
        /// share "By Range".
        /// </summary>
        public override Dictionary<string, DataAwareChangeConfiguration> DataAwareness
        {
            get
            {
                return new Dictionary<string, DataAwareChangeConfiguration>
                {
                    {
                        "ProgramGroupID", new DataAwareChangeConfiguration
                        {
                            Type = DataAwareChangeTypeEnum.SelfAwareInParent,
                            PropertyName = "ChooseProgramType",
                            Value = "By Program Group"
                        }
                    },
                    {
                        "ProgramID", new DataAwareChangeConfiguration
                        {
                            Type = DataAwareChangeTypeEnum.SelfAwareInParent,
                            PropertyName = "ChooseProgramType",
                            Value = "By Program"
                        }
                    },
                    {
                        "StartProgramID", new DataAwareChangeConfiguration
                        {
                            Type = DataAwareChangeTypeEnum.SelfAwareInParent,
                            PropertyName = "ChooseProgramType",
                            Value = "By Range"
                        }
                    },
                    {
                        "EndProgramID", new DataAwareChangeConfiguration
                        {
                            Type = DataAwareChangeTypeEnum.SelfAwareInParent,
                            PropertyName = "ChooseProgramType",
                            Value = "By Range"
                        }
                    },

                };
            }
        }

        public override string Instructions
        {
            get
            {
                // No instruction text is supplied for the parameter form.
                return null;
            }
        }

        public override Dictionary<string, string> PropertyHelpText
        {
            get
            {
                // Help text is given only for ShowAttritionStudents.
                return new Dictionary<string, string>
                {
                    {"ShowAttritionStudents", "When this option is checked, reports for attrition students will be printed. For example, if you marked students as withdrawn or expelled before they completed a term, then this option will print reports for those students. If you want to print reports for all students even if they withdrew or left before completing the term or academic year, then check this option."}
                };
            }
        }

        /// <summary>
        /// TopMargin is kept as a string because the print handler parses it. The legend text must
        /// match the marks teachers write in the blank cells.
        /// </summary>
        public override Dictionary<string, object> InitialValues
        {
            get
            {
                // UseOccurrences starts checked and both boolean display options start unchecked.
                // Because these are real values from the start, IncludeTeacherNames is false
                // unless the user checks it.
                return new Dictionary<string, object>
                {
                    {"TermID", ClientSettings.CurrentTerm.GetOtherOrValue()},
                    {"ChooseProgramType", "By Program"},
                    {"ShowStudentBirthday", false},
                    {"LegendText", "Legend: A=Unknown absence; I=Informed absence; T=Timeliness; √ = Present"},
                    { "ShowAttritionStudents", false },
                    { "IncludeTeacherNames", false },
                    { "TopMargin", "11" },
                    { "UseOccurrences", true },
                };
            }
        }



        /// <summary>
        /// The table is cleared and populated with rows for each student based on what we got back from the datasource
        /// before we send it to the report renderer.
        /// We are also building the columns here too: a header cell for each school day, and an empty cell for each day in every student row.
        /// </summary>

        void Detail_BeforePrint(object sender, PrintEventArgs e)
        {
            // The handler is attached only to the Detail band, so the sender is that band. The
            // second argument of FindControl makes it search nested controls as well.
            DetailBand band = sender as DetailBand;
            XRTable table = band.FindControl("tableGrid", true) as XRTable;

            // The rows are cleared first so the designer's placeholder row, with its three sample
            // cells, never prints. It also stops the previous record's rows from building up in
            // the same table.
            table.Rows.Clear();

            var currentRow = GetCurrentRow();

            // With no current record the table is left empty, which still leaves the heading
            // labels and the legend in the band.
            if (currentRow == null)
            {
                return;
            }

            // Borders are set on the table rather than on each new cell, so the rebuilt cells draw
            // the grid lines from the table's settings.
            table.Borders = BorderSide.All;
            table.BorderWidth = 1;


            


            var datasource = currentRow as ForMonthlyByCourse;

            // The dates are read into a list once, so the width division and both loops see the
            // same set.
            var datesToShow = datasource.SchoolDays.ToList();
            List<FlatCourseStudent> studentRecords = datasource.Students;
            // The name column keeps a fixed width, and whatever width remains goes to the day
            // columns.
            var nameColumnWidth = 200;
            var paddingInfoForEmpty = new PaddingInfo() { Left = 3, Top = 3, Bottom = 3, Right = 3 };
            // The blank day cells get 3 on every side, while the name and header cells use
            // paddingInfo, whose left padding of 10 indents the text.
            var paddingInfoForMiddleCells = new PaddingInfo() { Left = 3, Top = 3, Bottom = 3, Right = 3 };
            var paddingInfoForFirstCell = new PaddingInfo() { Left = 25, Top = 3, Right = 3, Bottom = 3 };
            var paddingInfo = new PaddingInfo() { Left = 10, Top = 3, Right = 3, Bottom = 3 };
            // The table is 1000 wide in the designer, which fills the 1100 landscape page less the
            // 50 side margins.
            var tableWidth = table.WidthF; // 1000

            var restOfTheWidth = tableWidth - nameColumnWidth; // 800

            // The 800 left over after the name column is shared evenly among the day columns. With
            // 20 school days, each day column is 40 wide. The header and every student row use the
            // same widths, so the columns line up.
            var columnWidthOfEachStudent = restOfTheWidth / datesToShow.Count();

            // Both fonts are 8 pt Arial, the bold one derived from the regular one, matching the
            // MiniText style the designer row used.
            var arialRegularFont = new Font(new FontFamily("Arial"), 8f);
            var arialBoldFont = new Font(arialRegularFont, FontStyle.Bold);

            var headerRow = new XRTableRow();
            headerRow.Cells.Add(new XRTableCell
            {
                Text = "Student Name",
                WidthF = nameColumnWidth,
                Padding = paddingInfo,
                Font = arialBoldFont
            });

            // Header dates are sorted by their Date value and printed with the "MMM d" pattern
            // under the current culture. For example, the third of September prints as "Sep 3" in
            // English.
            foreach (var shortDate in datesToShow.OrderBy(x => x.Date))
            {
                var date = Convert.ToDateTime(shortDate.Date);
                headerRow.Cells.Add(new XRTableCell
                {
                    Text = string.Format("{0:MMM d}", date),
                    WidthF = columnWidthOfEachStudent,
                    Padding = paddingInfo,
                    Font = arialBoldFont
                });
            }

            // The header is added before any student row so it stays the first row of the table.
            table.Rows.Add(headerRow);//Header

            // Students are ordered by last name, then first name, but shown as "First Last".
            foreach (var studentRecord in studentRecords.OrderBy(x => x.StudentLastName).ThenBy(x => x.StudentFirstName))
            {
                var row = new XRTableRow();
                row.Cells.Add(new XRTableCell
                {
                    Text = string.Format("{0} {1}", studentRecord.StudentFirstName, studentRecord.StudentLastName),
                    WidthF = nameColumnWidth,
                    Padding = paddingInfo,
                    Font = arialRegularFont
                });
                // These cells are blank, so only their count has to match the header's. The header
                // sorts the dates but this loop does not, and that is fine because every cell here
                // is identical.
                foreach (var shortDate in datesToShow)
                {
                    row.Cells.Add(new XRTableCell
                    {
                        Text = " ",
                        WidthF = columnWidthOfEachStudent,
                        Padding = paddingInfoForMiddleCells,
                        Font = arialRegularFont
                    });

                }
                // Each student row has one name cell plus one cell per date, the same count as the
                // header, so the columns line up.
                table.Rows.Add(row);//Row of Student Name
            }
        }





        void DailyArrivalMonthlyByCourseReport_BeforePrint(object sender, PrintEventArgs e)
        {
            // TopMargin holds the top margin as text. A decimal is rounded to a whole number, and
            // an empty field (or no number) keeps the margin already set. The initial "11"
            // matches the margin set in the designer.
            decimal topMargin;
            // Left and right margins are always reset to 50 and the bottom to 20. Convert.ToInt32
            // on a decimal rounds half to even, so "12.5" gives 12 and "12.6" gives 13, and "abc"
            // keeps the current top margin.
            Margins = new Margins(50, 50, decimal.TryParse(Parameters["TopMargin"].Value as string, out topMargin) ? Convert.ToInt32(topMargin) : Margins.Top, 20);

            // The as cast yields null for any value that is not a bool, which the check below
            // treats as "show".
            var showTeacherNames = Parameters["IncludeTeacherNames"].Value as bool?;

            // This is a nullable comparison, so a null value leaves the teachers label visible.
            // The label is hidden only when the value is explicitly false.
            if (showTeacherNames == false) //It's null when it first starts out.. check for a real value
            {
                xrLabel5.Visible = false;
            }
        }

        /// <summary>
        /// Follows the standard dispose pattern: the component container is released only on an
        /// explicit dispose, then the base report is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a landscape 1100 by 850 page with 50, 50, 11 and 20 margins. The Detail band
        /// holds the labels, the grid table and the legend, and its
        /// PageBreak.AfterBandExceptLastEntry starts a new page after every record except the last.
        /// The method also sets objectDataSource2 as the data source and attaches the Detail and
        /// report BeforePrint handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.Detail = new DetailBand();
            this.xrLabel5 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.tableGrid = new XRTable();
            this.xrTableRow1 = new XRTableRow();
            this.tblGrid = new XRTableCell();
            this.xrTableCell2 = new XRTableCell();
            this.xrTableCell3 = new XRTableCell();
            this.xrLabel4 = new XRLabel();
            this.xrLabel25 = new XRLabel();
            this.objectDataSource2 = new ObjectDataSource(this.components);
            this.objectDataSource1 = new ObjectDataSource(this.components);
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.ReportTitles = new XRControlStyle();
            this.TopMarginStyle = new XRControlStyle();
            this.OddRow = new XRControlStyle();
            this.ReportTitle = new XRControlStyle();
            this.CenteredVeryLargeTitle = new XRControlStyle();
            this.ProgramTitle = new XRControlStyle();
            this.GroupTitleA = new XRControlStyle();
            this.GroupTitleB = new XRControlStyle();
            this.GroupHeader1BoldItalic = new XRControlStyle();
            this.GroupHeader1 = new XRControlStyle();
            this.GroupHeader4 = new XRControlStyle();
            this.GroupText = new XRControlStyle();
            this.GroupHeader2 = new XRControlStyle();
            this.GroupHeader3 = new XRControlStyle();
            this.TranscriptMainHeaders = new XRControlStyle();
            this.TranscriptSummaryHeaderGrey = new XRControlStyle();
            this.TranscriptSummaryHeaderBlack = new XRControlStyle();
            this.TranscriptSchoolTitle = new XRControlStyle();
            this.FootnoteText = new XRControlStyle();
            this.MiniText = new XRControlStyle();
            this.GroupTextBoldItalic = new XRControlStyle();
            this.GroupTextBold = new XRControlStyle();
            this.GroupHeader3Bold = new XRControlStyle();
            this.GroupHeader3BoldItalic = new XRControlStyle();
            this.GroupHeader4Bold = new XRControlStyle();
            this.GroupHeader4BoldItalic = new XRControlStyle();
            this.TitleVeryLarge = new XRControlStyle();
            this.TitleMedium = new XRControlStyle();
            this.TitleLarge = new XRControlStyle();
            this.GroupTextBigger = new XRControlStyle();
            this.GreyBackground = new XRControlStyle();
            ((ISupportInitialize)(this.tableGrid)).BeginInit();
            ((ISupportInitialize)(this.objectDataSource2)).BeginInit();
            ((ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrLabel5,
            this.xrLabel1,
            this.xrLabel2,
            this.xrLabel3,
            this.tableGrid,
            this.xrLabel4,
            this.xrLabel25});
            this.Detail.HeightF = 89F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.PageBreak = PageBreak.AfterBandExceptLastEntry;
            this.Detail.SortFields.AddRange(new GroupField[] {
            new GroupField("StudentLastName", XRColumnSortOrder.Ascending),
            new GroupField("StudentFirstName", XRColumnSortOrder.Ascending)});
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            this.Detail.BeforePrint += new PrintEventHandler(this.Detail_BeforePrint);
            // 
            // xrLabel5
            // 
            this.xrLabel5.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[Teachers]")});
            this.xrLabel5.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold);
            this.xrLabel5.LocationFloat = new PointFloat(659.375F, 22.99999F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel5.SizeF = new SizeF(340.625F, 23.00001F);
            this.xrLabel5.StyleName = "GroupTextBold";
            this.xrLabel5.StylePriority.UsePadding = false;
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel1
            // 
            this.xrLabel1.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[ProgramTitle]")});
            this.xrLabel1.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold);
            this.xrLabel1.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel1.SizeF = new SizeF(269.7917F, 23F);
            this.xrLabel1.StyleName = "GroupTextBold";
            this.xrLabel1.StylePriority.UsePadding = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel2
            // 
            this.xrLabel2.Font = new Font("Times New Roman", 12F, FontStyle.Bold);
            this.xrLabel2.LocationFloat = new PointFloat(750F, 0F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.SizeF = new SizeF(250F, 23F);
            this.xrLabel2.StyleName = "GroupHeader3Bold";
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.Text = "Monthly Attendance Sheet";
            this.xrLabel2.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel3
            // 
            this.xrLabel3.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[TermTitle]")});
            this.xrLabel3.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold);
            this.xrLabel3.LocationFloat = new PointFloat(269.7917F, 0F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel3.SizeF = new SizeF(300F, 23F);
            this.xrLabel3.StyleName = "GroupTextBold";
            this.xrLabel3.StylePriority.UsePadding = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // tableGrid
            // 
            this.tableGrid.LocationFloat = new PointFloat(0F, 46F);
            this.tableGrid.Name = "tableGrid";
            this.tableGrid.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow1});
            this.tableGrid.SizeF = new SizeF(1000F, 20F);
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new XRTableCell[] {
            this.tblGrid,
            this.xrTableCell2,
            this.xrTableCell3});
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.StyleName = "MiniText";
            this.xrTableRow1.Weight = 0.8D;
            // 
            // tblGrid
            // 
            this.tblGrid.Name = "tblGrid";
            this.tblGrid.Text = "tblGrid";
            this.tblGrid.Weight = 1D;
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.Text = "xrTableCell2";
            this.xrTableCell2.Weight = 1D;
            // 
            // xrTableCell3
            // 
            this.xrTableCell3.Name = "xrTableCell3";
            this.xrTableCell3.Text = "xrTableCell3";
            this.xrTableCell3.Weight = 2D;
            // 
            // xrLabel4
            // 
            this.xrLabel4.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[Title]")});
            this.xrLabel4.Font = new Font("Times New Roman", 9.75F, FontStyle.Bold);
            this.xrLabel4.LocationFloat = new PointFloat(0F, 22.99999F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel4.SizeF = new SizeF(659.375F, 23.00001F);
            this.xrLabel4.StyleName = "GroupTextBold";
            this.xrLabel4.StylePriority.UsePadding = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel25
            // 
            this.xrLabel25.LocationFloat = new PointFloat(0F, 66F);
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel25.SizeF = new SizeF(750F, 23F);
            this.xrLabel25.StyleName = "GroupText";
            this.xrLabel25.Text = "[Parameters.LegendText]";
            // 
            // objectDataSource2
            // 
            this.objectDataSource2.DataSource = typeof(ForMonthlyByCourse);
            this.objectDataSource2.Name = "objectDataSource2";
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(FlatStudentParent);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 11.45833F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 20F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // ReportTitles
            // 
            this.ReportTitles.BackColor = Color.FromArgb(255, 255, 192);
            this.ReportTitles.BorderColor = Color.FromArgb(255, 128, 0);
            this.ReportTitles.Font = new Font("Arial", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.ReportTitles.ForeColor = Color.FromArgb(0, 128, 0);
            this.ReportTitles.Name = "ReportTitles";
            // 
            // TopMarginStyle
            // 
            this.TopMarginStyle.Name = "TopMarginStyle";
            this.TopMarginStyle.Padding = new PaddingInfo(0, 0, 150, 0, 100F);
            // 
            // OddRow
            // 
            this.OddRow.BackColor = Color.Gainsboro;
            this.OddRow.Name = "OddRow";
            this.OddRow.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // ReportTitle
            // 
            this.ReportTitle.Font = new Font("Arial", 16F, ((FontStyle)((FontStyle.Bold | FontStyle.Italic))), GraphicsUnit.Point, ((byte)(0)));
            this.ReportTitle.Name = "ReportTitle";
            // 
            // CenteredVeryLargeTitle
            // 
            this.CenteredVeryLargeTitle.Font = new Font("Arial", 36F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.CenteredVeryLargeTitle.Name = "CenteredVeryLargeTitle";
            this.CenteredVeryLargeTitle.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // ProgramTitle
            // 
            this.ProgramTitle.Font = new Font("Arial", 16F);
            this.ProgramTitle.Name = "ProgramTitle";
            this.ProgramTitle.Padding = new PaddingInfo(15, 0, 0, 0, 100F);
            this.ProgramTitle.TextAlignment = TextAlignment.TopLeft;
            // 
            // GroupTitleA
            // 
            this.GroupTitleA.Font = new Font("Arial", 10F, FontStyle.Bold);
            this.GroupTitleA.Name = "GroupTitleA";
            this.GroupTitleA.Padding = new PaddingInfo(20, 0, 1, 0, 100F);
            // 
            // GroupTitleB
            // 
            this.GroupTitleB.Font = new Font("Arial", 10F);
            this.GroupTitleB.Name = "GroupTitleB";
            this.GroupTitleB.Padding = new PaddingInfo(0, 0, 1, 0, 100F);
            // 
            // GroupHeader1BoldItalic
            // 
            this.GroupHeader1BoldItalic.Font = new Font("Arial", 16F, ((FontStyle)((FontStyle.Bold | FontStyle.Italic))), GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader1BoldItalic.Name = "GroupHeader1BoldItalic";
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Font = new Font("Arial", 16F);
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.Padding = new PaddingInfo(15, 0, 0, 0, 100F);
            this.GroupHeader1.TextAlignment = TextAlignment.TopLeft;
            // 
            // GroupHeader4
            // 
            this.GroupHeader4.Font = new Font("Arial", 10F);
            this.GroupHeader4.Name = "GroupHeader4";
            this.GroupHeader4.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupText
            // 
            this.GroupText.Font = new Font("Arial", 9F);
            this.GroupText.Name = "GroupText";
            this.GroupText.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.GroupText.TextAlignment = TextAlignment.TopLeft;
            // 
            // GroupHeader2
            // 
            this.GroupHeader2.Font = new Font("Arial", 14F, FontStyle.Bold);
            this.GroupHeader2.Name = "GroupHeader2";
            // 
            // GroupHeader3
            // 
            this.GroupHeader3.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader3.Name = "GroupHeader3";
            // 
            // TranscriptMainHeaders
            // 
            this.TranscriptMainHeaders.BackColor = Color.Black;
            this.TranscriptMainHeaders.Font = new Font("Arial", 9F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.TranscriptMainHeaders.ForeColor = Color.White;
            this.TranscriptMainHeaders.Name = "TranscriptMainHeaders";
            this.TranscriptMainHeaders.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.TranscriptMainHeaders.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // TranscriptSummaryHeaderGrey
            // 
            this.TranscriptSummaryHeaderGrey.BackColor = Color.Gray;
            this.TranscriptSummaryHeaderGrey.BorderColor = Color.Gray;
            this.TranscriptSummaryHeaderGrey.Font = new Font("Arial", 8F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.TranscriptSummaryHeaderGrey.ForeColor = Color.White;
            this.TranscriptSummaryHeaderGrey.Name = "TranscriptSummaryHeaderGrey";
            this.TranscriptSummaryHeaderGrey.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.TranscriptSummaryHeaderGrey.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // TranscriptSummaryHeaderBlack
            // 
            this.TranscriptSummaryHeaderBlack.BackColor = Color.Black;
            this.TranscriptSummaryHeaderBlack.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.TranscriptSummaryHeaderBlack.ForeColor = Color.White;
            this.TranscriptSummaryHeaderBlack.Name = "TranscriptSummaryHeaderBlack";
            this.TranscriptSummaryHeaderBlack.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.TranscriptSummaryHeaderBlack.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // TranscriptSchoolTitle
            // 
            this.TranscriptSchoolTitle.Font = new Font("Times New Roman", 18F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.TranscriptSchoolTitle.Name = "TranscriptSchoolTitle";
            this.TranscriptSchoolTitle.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.TranscriptSchoolTitle.TextAlignment = TextAlignment.TopRight;
            // 
            // FootnoteText
            // 
            this.FootnoteText.Font = new Font("Arial", 8F);
            this.FootnoteText.ForeColor = Color.FromArgb(0, 0, 0);
            this.FootnoteText.Name = "FootnoteText";
            this.FootnoteText.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.FootnoteText.TextAlignment = TextAlignment.TopLeft;
            // 
            // MiniText
            // 
            this.MiniText.Font = new Font("Arial", 8F);
            this.MiniText.Name = "MiniText";
            this.MiniText.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupTextBoldItalic
            // 
            this.GroupTextBoldItalic.Font = new Font("Arial", 9F, ((FontStyle)((FontStyle.Bold | FontStyle.Italic))), GraphicsUnit.Point, ((byte)(0)));
            this.GroupTextBoldItalic.ForeColor = Color.Black;
            this.GroupTextBoldItalic.Name = "GroupTextBoldItalic";
            this.GroupTextBoldItalic.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupTextBold
            // 
            this.GroupTextBold.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.GroupTextBold.ForeColor = Color.Black;
            this.GroupTextBold.Name = "GroupTextBold";
            this.GroupTextBold.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader3Bold
            // 
            this.GroupHeader3Bold.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader3Bold.Name = "GroupHeader3Bold";
            this.GroupHeader3Bold.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader3BoldItalic
            // 
            this.GroupHeader3BoldItalic.Font = new Font("Arial", 12F, ((FontStyle)((FontStyle.Bold | FontStyle.Italic))), GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader3BoldItalic.Name = "GroupHeader3BoldItalic";
            this.GroupHeader3BoldItalic.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader4Bold
            // 
            this.GroupHeader4Bold.Font = new Font("Arial", 10F, FontStyle.Bold);
            this.GroupHeader4Bold.Name = "GroupHeader4Bold";
            this.GroupHeader4Bold.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader4BoldItalic
            // 
            this.GroupHeader4BoldItalic.Font = new Font("Arial", 10F, ((FontStyle)((FontStyle.Bold | FontStyle.Italic))));
            this.GroupHeader4BoldItalic.Name = "GroupHeader4BoldItalic";
            this.GroupHeader4BoldItalic.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // TitleVeryLarge
            // 
            this.TitleVeryLarge.Font = new Font("Arial", 36F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.TitleVeryLarge.Name = "TitleVeryLarge";
            this.TitleVeryLarge.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // TitleMedium
            // 
            this.TitleMedium.Font = new Font("Arial", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.TitleMedium.Name = "TitleMedium";
            this.TitleMedium.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // TitleLarge
            // 
            this.TitleLarge.Font = new Font("Arial", 24F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.TitleLarge.Name = "TitleLarge";
            // 
            // GroupTextBigger
            // 
            this.GroupTextBigger.Font = new Font("Arial", 10F);
            this.GroupTextBigger.Name = "GroupTextBigger";
            this.GroupTextBigger.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.GroupTextBigger.TextAlignment = TextAlignment.TopLeft;
            // 
            // GreyBackground
            // 
            this.GreyBackground.BackColor = Color.Gainsboro;
            this.GreyBackground.Name = "GreyBackground";
            // 
            // DailyArrivalMonthlyByCourseReport
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin});
            this.ComponentStorage.AddRange(new IComponent[] {
            this.objectDataSource1,
            this.objectDataSource2});
            this.DataSource = this.objectDataSource2;
            this.Landscape = true;
            this.Margins = new Margins(50, 50, 11, 20);
            this.PageHeight = 850;
            this.PageWidth = 1100;
            this.StyleSheet.AddRange(new XRControlStyle[] {
            this.ReportTitles,
            this.TopMarginStyle,
            this.OddRow,
            this.ReportTitle,
            this.CenteredVeryLargeTitle,
            this.ProgramTitle,
            this.GroupTitleA,
            this.GroupTitleB,
            this.GroupHeader1BoldItalic,
            this.GroupHeader1,
            this.GroupHeader4,
            this.GroupText,
            this.GroupHeader2,
            this.GroupHeader3,
            this.TranscriptMainHeaders,
            this.TranscriptSummaryHeaderGrey,
            this.TranscriptSummaryHeaderBlack,
            this.TranscriptSchoolTitle,
            this.FootnoteText,
            this.MiniText,
            this.GroupTextBoldItalic,
            this.GroupTextBold,
            this.GroupHeader3Bold,
            this.GroupHeader3BoldItalic,
            this.GroupHeader4Bold,
            this.GroupHeader4BoldItalic,
            this.TitleVeryLarge,
            this.TitleMedium,
            this.TitleLarge,
            this.GroupTextBigger,
            this.GreyBackground});
            this.Version = "17.2";
            this.BeforePrint += new PrintEventHandler(this.DailyArrivalMonthlyByCourseReport_BeforePrint);
            ((ISupportInitialize)(this.tableGrid)).EndInit();
            ((ISupportInitialize)(this.objectDataSource2)).EndInit();
            ((ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }
    }
}
