/*
 * Builds a per-student attendance report and tells its base class how to prompt for the report's
 * parameters. Records come from DailyAndCourseAttendanceForTermQuery through objectDataSource1.
 * For each record, the Detail band prints the student name and program title. Three sub-bands
 * follow, and their BeforePrint handlers clear and rebuild their tables from that record's daily
 * summary, course truancy summary and course days-present summary. The dictionary properties give
 * the base class pick lists, dependencies, display names, defaults, required values, radio options
 * and radio-driven filters for the parameters declared in Init, all keyed by the same parameter
 * names. Each handler reads parameter values while printing, so a section's Display flag decides
 * whether it appears.
 */
namespace Galsanex.Platform.Application.Reporting.ReportNew.Attendance
{
    using System;
    using DevExpress.XtraReports.UI;
    using DevExpress.XtraReports.Parameters;
    using Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance;
    using System.Collections.Generic;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Platform.Application.ClientSettings;
    using System.Linq;
    using DevExpress.XtraPrinting;
    using System.Drawing;
    using Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance.DailyAndCourseForTerm;
    using System.Drawing.Printing;

    /// <summary>
    /// Prints one Detail band per record, sorted by student last then first name, with a page break
    /// between students. Three sub-bands are rebuilt at print time from that record's summaries,
    /// and each is switched on by its own Display parameter.
    /// </summary>
    public class DailyAndCourseAttendancePerTermReport : DevExpressReportWrapper
    {
        /// <summary>
        /// Prints once per data record with KeepTogether set. Its sub-bands print in the order
        /// SubBand1, SubBand2, SubBand3, and each has its own BeforePrint handler.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        /// <summary>
        /// Holds xrPageInfo1, which prints the run date right-aligned as "Run on" followed by the
        /// date in M/d/yyyy form.
        /// </summary>
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        /// <summary>
        /// Style sheet entries added to StyleSheet in InitializeComponent. Controls refer to a
        /// style by its Name string through StyleName, so renaming a style's Name breaks every
        /// control that uses it.
        /// </summary>
        private DevExpress.XtraReports.UI.XRControlStyle ReportTitles;
        private DevExpress.XtraReports.UI.XRControlStyle TopMarginStyle;
        private DevExpress.XtraReports.UI.XRControlStyle OddRow;
        private DevExpress.XtraReports.UI.XRControlStyle ReportTitle;
        private DevExpress.XtraReports.UI.XRControlStyle CenteredVeryLargeTitle;
        private DevExpress.XtraReports.UI.XRControlStyle ProgramTitle;
        private DevExpress.XtraReports.UI.XRControlStyle GroupTitleA;
        private DevExpress.XtraReports.UI.XRControlStyle GroupTitleB;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader1BoldItalic;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader1;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader4;
        private DevExpress.XtraReports.UI.XRControlStyle GroupText;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader2;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader3;
        private DevExpress.XtraReports.UI.XRControlStyle TranscriptMainHeaders;
        private DevExpress.XtraReports.UI.XRControlStyle TranscriptSummaryHeaderGrey;
        private DevExpress.XtraReports.UI.XRControlStyle TranscriptSummaryHeaderBlack;
        private DevExpress.XtraReports.UI.XRControlStyle TranscriptSchoolTitle;
        private DevExpress.XtraReports.UI.XRControlStyle FootnoteText;
        private DevExpress.XtraReports.UI.XRControlStyle MiniText;
        private DevExpress.XtraReports.UI.XRControlStyle GroupTextBoldItalic;
        private DevExpress.XtraReports.UI.XRControlStyle GroupTextBold;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader3Bold;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader3BoldItalic;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader4Bold;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader4BoldItalic;
        private DevExpress.XtraReports.UI.XRControlStyle TitleVeryLarge;
        private DevExpress.XtraReports.UI.XRControlStyle TitleMedium;
        private DevExpress.XtraReports.UI.XRControlStyle TitleLarge;
        private DevExpress.XtraReports.UI.XRControlStyle GroupTextBigger;
        private DevExpress.XtraReports.UI.XRControlStyle GreyBackground;
        /// <summary>
        /// Its DataSource is set to the query type, not an instance, which gives the designer the
        /// field list behind the [StudentName] and [ProgramTitle] bindings.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        /// <summary>
        /// Bound to [StudentName] and styled GroupHeader3Bold. xrLabel2, directly below it, is
        /// bound to [ProgramTitle] and styled GroupText.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        /// <summary>
        /// Holds the "Daily Attendance:" label and tableDailyAttendance. Setting Visible false when
        /// the daily flag is off also collapses its height of 75.
        /// </summary>
        private DevExpress.XtraReports.UI.SubBand SubBand1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        /// <summary>
        /// The designer gives it one placeholder row of three cells. SubBand1_BeforePrint clears
        /// that row before adding generated rows, so the placeholder is never printed.
        /// </summary>
        private XRTable tableDailyAttendance;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell3;
        /// <summary>
        /// Holds the "Course Truancies:" label and tableCourseAttendance, which is rebuilt by
        /// SubBand2_BeforePrint.
        /// </summary>
        private SubBand SubBand2;
        private XRLabel xrLabel4;
        private XRTable tableCourseAttendance;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell6;
        /// <summary>
        /// Holds the "Course Days Present:" label and tableCourseDaysPresent, which is rebuilt by
        /// SubBand3_BeforePrint.
        /// </summary>
        private SubBand SubBand3;
        /// <summary>
        /// Found by its Name string in SubBand3_BeforePrint, so its designer name must stay
        /// "tableCourseDaysPresent".
        /// </summary>
        private XRTable tableCourseDaysPresent;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell9;
        private XRLabel xrLabel5;

        /// <summary>
        /// Returns a new query object on every read.
        /// </summary>
        public override IReportDatasource ReportDatasource => new DailyAndCourseAttendanceForTermQuery();

        public override bool CanDesign => true;

        /// <summary>
        /// Created in InitializeComponent, which passes it to the objectDataSource1 constructor.
        /// Dispose releases it together with the components it holds.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The band layout is built first, and the parameters are added afterwards. The handlers
        /// look parameters up by name at print time, so they depend on this constructor having run
        /// Init.
        /// </summary>
        public DailyAndCourseAttendancePerTermReport()
        {
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// Adds seventeen parameters. The ID filters are strings, StartDate and EndDate are
        /// nullable DateTime, and the three Display flags and the Hide flag are bool.
        /// </summary>
        private void Init()
        {
            // All parameters are hidden from the built-in DevExpress prompt. The names must match
            // the keys in the maps below and the Parameters[...] lookups in the BeforePrint
            // handlers, so renaming one means renaming it everywhere.
            Parameters.AddRange(new Parameter[] {
                new Parameter()
                    {
                        // Takes "By Term" or "By Academic Year", the values DataAwareness uses to
                        // pick TermID or SuperTermID.
                        Name = "ChooseTermType",
                        Visible = false,
                        Type = typeof (string)
                    },
                new Parameter()
                    {
                        Name = "SuperTermID",
                        Visible = false,
                        Type = typeof (string)
                    },
                new Parameter()
                    {
                        Name = "TermID",
                        Visible = false,
                        Type = typeof (string)
                    },
                new Parameter()
                    {
                        Name = "ChooseProgramType",
                        Visible = false,
                        Type = typeof (string)
                    },
                new Parameter()
                    {
                        Name = "ProgramID",
                        Visible = false,
                        Type = typeof (string)
                    },
                new Parameter()
                    {
                        Name = "ProgramGroupID",
                        Visible = false,
                        Type = typeof (string)
                    },
                new Parameter()
                    {
                        Name = "StartProgramID",
                        Visible = false,
                        Type = typeof (string)
                    },
                new Parameter()
                    {
                        Name = "EndProgramID",
                        Visible = false,
                        Type = typeof (string)
                    },
                new Parameter()
                    {
                        Name = "CourseID",
                        Visible = false,
                        Type = typeof (string)
                    },
                new Parameter()
                    {
                        Name = "StartDate",
                        Visible = false,
                        Type = typeof (DateTime?)
                    },
                new Parameter()
                    {
                        Name = "EndDate",
                        Visible = false,
                        Type = typeof (DateTime?)
                    },
                new Parameter()
                    {
                        Name = "DisplayCourseTruancyCounts",
                        Visible = false,
                        Type = typeof(bool)
                    },
                new Parameter()
                    {
                        Name = "DisplayCoursePresentCounts",
                        Visible = false,
                        Type = typeof(bool)
                    },
                new Parameter()
                    {
                        Name = "DisplayDailyAttendanceCounts",
                        Visible = false,
                        Type = typeof(bool)
                    },
                new Parameter()
                    {
                        Name = "StudentID",
                        Visible = false,
                        Type = typeof(string)
                    },
                new Parameter()
                    {
                        Name = "AttendanceTypes",
                        Visible = false,
                        Type = typeof(string)
                    },
                new Parameter()
                    {
                        Name = "HideStudentsWithPerfectCourseAttendance",
                        Visible = false,
                        Type = typeof(bool)
                    }
            });


        }

        /// <summary>
        /// Viewing the report requires the VIEW right on Attendance.
        /// </summary>
        public override ViewSecurity SecureWith
        {
            get
            {
                // The global:: prefix makes the name resolve from the root namespace, so it names
                // Galsanex.Platform.Application.Attendance rather than anything found first under
                // this report's own Attendance namespace.
                return new ViewSecurity(typeof(global::Galsanex.Platform.Application.Attendance), "VIEW");
            }
        }

        /// <summary>
        /// Keys are parameter names from Init, and each value is the pick list type offering that
        /// parameter's choices.
        /// </summary>
        public override Dictionary<string, Type> PropertyPickListMap
        {
            get
            {
                // A new dictionary is built on each read. Dictionary.Add throws on a duplicate
                // key, so each parameter can appear only once.
                var result = new Dictionary<string, Type>();
                result.Add("ProgramGroupID", typeof(ProgramGroup.ProgramGroupPickList));
                result.Add("ProgramID", typeof(Program.ProgramPickList));
                // The single program and both range ends use the same ProgramPickList, so they
                // offer the same choices.
                result.Add("StartProgramID", typeof(Program.ProgramPickList));
                result.Add("EndProgramID", typeof(Program.ProgramPickList));
                result.Add("SuperTermID", typeof(SuperTerm.SuperTermPickList));
                result.Add("TermID", typeof(Term.TermPickList));
                result.Add("StudentID", typeof(StudentsForReportsPickList));
                result.Add("AttendanceTypes", typeof(AttendanceGroupTypesPickList));
                // Parameters left out of this map, such as the dates, the radio choices and the
                // bool flags, get no pick list from here.
                result.Add("CourseID", typeof(CoursesInProgramAndTermPickList));

                return result;
            }
        }

        /// <summary>
        /// Each value is a comma-separated list of the parameters that the keyed parameter's pick
        /// list is tied to. Names must be spelled exactly as in Init.
        /// </summary>
        public override Dictionary<string, string> DynamicPickList
        {
            get
            {
                var dynamicPickList = new Dictionary<string, string>();

                // The student list is tied to both the term and program choices, including the
                // radio selections themselves.
                dynamicPickList.Add("StudentID", "ChooseTermType,ChooseProgramType,TermID,SuperTermID,ProgramID,ProgramGroupID");
                // The course list is tied to TermID, ProgramGroupID and the two range ends, but
                // not to SuperTermID, ProgramID or either radio choice.
                dynamicPickList.Add("CourseID", "TermID,ProgramGroupID,StartProgramID,EndProgramID");

                return dynamicPickList;
            }
        }

        public override string Instructions
        {
            get
            {
                // Returns no instruction text.
                return null;
            }
        }

        /// <summary>
        /// Display labels for parameters whose names do not read well on their own.
        /// </summary>
        public override Dictionary<string, string> PropertyNiceNameMap
        {
            get
            {
                // Any parameter not listed here keeps its own name as its label.
                var nice = new Dictionary<string, string>();
                nice.Add("SuperTermID", "Academic Year");
                nice.Add("AttendanceTypes", "Arrivals/Departures Selection");
                nice.Add("HideStudentsWithPerfectCourseAttendance", "Hide Students With Perfect Course Attendance For Selected Dates");
                return nice;
            }
        }

        /// <summary>
        /// Computed on each read, so EndDate is the moment of that read, including its time of day.
        /// </summary>
        public override Dictionary<string, object> InitialValues
        {
            get
            {
                var result = new Dictionary<string, object>();
                // The current term is filled in even though "By Academic Year" is the default term
                // choice, so TermID already holds a value if the user switches to "By Term".
                result.Add("TermID", ClientSettings.CurrentTerm.GetOtherOrValue());
                // With the defaults "By Program" and "By Academic Year", the DataAwareness entries
                // for ProgramID and SuperTermID are the ones whose Value matches.
                result.Add("ChooseProgramType", "By Program");
                result.Add("ChooseTermType", "By Academic Year");
                result.Add("SuperTermID", ClientSettings.CurrentSuperTerm.GetValue());
                // Defaults to the begin date of the current academic year. With no current
                // academic year set, StartDate is null.
                result.Add("StartDate", ClientSettings.CurrentSuperTerm.GetValue().HasValue ? SuperTerm.App.GetFull(ClientSettings.CurrentSuperTerm.GetValue().GetValueOrDefault()).BeginDate : (DateTime?)null);
                result.Add("EndDate", DateTime.Now);
                // By default only the course truancy section is shown. The daily and days-present
                // sections start switched off.
                result.Add("DisplayCourseTruancyCounts", true);
                result.Add("DisplayCoursePresentCounts", false);
                result.Add("DisplayDailyAttendanceCounts", false);
                // "Arrivals" goes to the non-"Departures" branch in SubBand3_BeforePrint, so
                // Arrival counts are shown by default.
                result.Add("AttendanceTypes", "Arrivals");
                // Starts true, which sets the "Hide Students With Perfect Course Attendance For
                // Selected Dates" option on by default.
                result.Add("HideStudentsWithPerfectCourseAttendance", true);

                return result;
            }
        }

        /// <summary>
        /// AttendanceTypes is the only parameter that must have a value. The days-present section
        /// relies on it to choose between arrival and departure counts.
        /// </summary>
        public override List<string> RequiredParameters
        {
            get
            {
                // A new list on each read, holding one name that must match the parameter declared
                // in Init.
                var result = new List<string>();
                result.Add("AttendanceTypes");
                return result;
            }
        }

        /// <summary>
        /// Option lists for the two radio parameters, built from their pick lists with no filter
        /// argument.
        /// </summary>
        public override Dictionary<string, List<PickListItem>> RadioGroups
        {
            get
            {
                var result = new Dictionary<string, List<PickListItem>>();

                // The items returned for these radio groups must carry the exact strings used in
                // DataAwareness and InitialValues: "By Program", "By Program Group" and "By Range"
                // for programs, and "By Term" and "By Academic Year" for terms.
                result.Add("ChooseProgramType", new ProgramChoiceWithRangePickList().GetItems(null));
                result.Add("ChooseTermType", new TermChoicePickList().GetItems(null));

                return result;
            }
        }

        /// <summary>
        /// Ties each filter parameter to the radio value under which it applies. The Value strings
        /// must match the radio items exactly.
        /// </summary>
        public override Dictionary<string, DataAwareChangeConfiguration> DataAwareness
        {
            get
            {
                // Every entry uses PropertyWasSetToValueBySetter and names one of the two radio
                // parameters. For example, ChooseProgramType set to "By Range" matches the Value
                // of StartProgramID and EndProgramID and of no other entry.
                var result = new Dictionary<string, DataAwareChangeConfiguration>();

                result.Add("ProgramGroupID", new DataAwareChangeConfiguration()
                {
                    Type = DataAwareChangeTypeEnum.PropertyWasSetToValueBySetter,
                    PropertyName = "ChooseProgramType",
                    Value = "By Program Group"
                });

                result.Add("ProgramID", new DataAwareChangeConfiguration()
                {
                    Type = DataAwareChangeTypeEnum.PropertyWasSetToValueBySetter,
                    PropertyName = "ChooseProgramType",
                    Value = "By Program"
                });

                // Both range ends apply only under "By Range".
                result.Add("StartProgramID", new DataAwareChangeConfiguration()
                {
                    Type = DataAwareChangeTypeEnum.PropertyWasSetToValueBySetter,
                    PropertyName = "ChooseProgramType",
                    Value = "By Range"
                });

                result.Add("EndProgramID", new DataAwareChangeConfiguration()
                {
                    Type = DataAwareChangeTypeEnum.PropertyWasSetToValueBySetter,
                    PropertyName = "ChooseProgramType",
                    Value = "By Range"
                });
                result.Add("TermID", new DataAwareChangeConfiguration()
                {
                    Type = DataAwareChangeTypeEnum.PropertyWasSetToValueBySetter,
                    PropertyName = "ChooseTermType",
                    Value = "By Term"
                });

                // Parameters with no entry here, such as CourseID, StudentID and the dates, have
                // no radio dependency.
                result.Add("SuperTermID", new DataAwareChangeConfiguration()
                {
                    Type = DataAwareChangeTypeEnum.PropertyWasSetToValueBySetter,
                    PropertyName = "ChooseTermType",
                    Value = "By Academic Year"
                });



                return result;
            }
        }

        /// <summary>
        /// Runs once per student record and builds the daily attendance table from that record's
        /// DailyAttendanceSummary.
        /// </summary>
        private void SubBand1_BeforePrint(object sender, PrintEventArgs e)
        {
            // A null value and false both hide the section. Cancel stops the band printing for
            // this student, and Visible false keeps it from taking space.
            if ((Parameters["DisplayDailyAttendanceCounts"].Value as bool?) != true)
            {
                SubBand1.Visible = false;
                e.Cancel = true;
                return;
            }

            // The sender is the band being printed, which is SubBand1, since this handler is
            // attached only to it.
            var current = sender as SubBand;
            // Column widths are derived from the parent band's width, not the table's designer
            // size.
            var width = current.Parent.WidthF;

            // Found by its designer name. Renaming the table in the designer breaks this lookup,
            // and the as cast then yields null.
            var table = current.FindControl("tableDailyAttendance", true) as XRTable;
            // The same table control is reused for every detail record. Without clearing, rows
            // from earlier students and the designer placeholder row would stay in the table.
            table.Rows.Clear();

            // The record bound to the Detail band currently printing, which is one student.
            var data = current.Report.GetCurrentRow();

            // With no current record, this band is skipped for the row without changing its
            // Visible setting.
            if (data == null)
            {
                e.Cancel = true;
                return;
            }

            table.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            table.BorderWidth = 1f;

            // The current row is expected to be a DailyAndCourseAttendanceForTermQuery, the type
            // objectDataSource1 is built on.
            var r = data as DailyAndCourseAttendanceForTermQuery;

            var summary = r.DailyAttendanceSummary;

            var groups = summary.Groups;

            // A single padding of 3 on every side, shared by all cells generated for this record.
            var padding = new PaddingInfo() { Left = 3, Top = 3, Bottom = 3, Right = 3 };

            // Bold is built from the table's own font, so a font change in the designer carries
            // through to every generated cell.
            var font = table.Font;
            // One bold Font is built per record and shared by every generated cell in the table.
            var boldFont = new Font(font, FontStyle.Bold);

            // Status gets 30% and the rest is split evenly. With a width of 750 and 3 terms, 225
            // goes to status and 525 / (3 * 2 + 1) gives 75 for each excused, unexcused and
            // year-to-date column.
            var statusWidth = width * 0.3f;
            var columnWidth = width - statusWidth;

            // Header columns come from the first group's terms only. Data cells are added per term
            // without matching on title, so every status group must list the same terms in the
            // same order, or values land under the wrong heading.
            var presentCount = groups.FirstOrDefault().Terms.Count();
            var termColumnWidth = columnWidth / ((presentCount * 2) + 1); // 1 for year to date

            var rowHeader = new XRTableRow();

            // The status header and the term headers are all bold and fully bordered. The status
            // column is left-aligned, while the term columns are centered.
            var statusHeaderCell = new XRTableCell() { Text = "Attendance Status", WidthF = statusWidth, TextAlignment = TextAlignment.MiddleLeft, Padding = padding, Font = boldFont, Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom };
            rowHeader.Cells.Add(statusHeaderCell);

            // Adds two headers per term, Excused then Unexcused. With terms T1 and T2 the header
            // row reads: status, T1 Excused, T1 Unexcused, T2 Excused, T2 Unexcused, Year-to_Date.
            // That is 2 × 2 + 2 cells.
            foreach (var term in groups.First().Terms)
            {
                var excusedCell = new XRTableCell() { Text = String.Format("{0} Excused", term.Title), WidthF = termColumnWidth, TextAlignment = TextAlignment.MiddleCenter, Padding = padding, Font = boldFont, Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom };
                rowHeader.Cells.Add(excusedCell);

                var unexcusedCell = new XRTableCell() { Text = String.Format("{0} Unexcused", term.Title), WidthF = termColumnWidth, TextAlignment = TextAlignment.MiddleCenter, Padding = padding, Font = boldFont, Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom };
                rowHeader.Cells.Add(unexcusedCell);
            }

            // This last heading is left-aligned, unlike the centered term headings, and takes the
            // same termColumnWidth as a term column.
            var ytdCell = new XRTableCell() { Text = "Year-to_Date", WidthF = termColumnWidth, TextAlignment = TextAlignment.MiddleLeft, Padding = padding, Font = boldFont, Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom };
            rowHeader.Cells.Add(ytdCell);
            table.Rows.Add(rowHeader);

            // The header row is already in the table, so a student with no daily data shows the
            // headings followed by one full-width "None." row.
            if (summary.HadNone)
            {
                var noneRow = new XRTableRow();
                // A single cell spanning the full band width replaces every status and term
                // column.
                var noneCell = new XRTableCell() { Text = "None.", WidthF = width, TextAlignment = TextAlignment.MiddleLeft, Padding = padding, Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom };
                noneRow.Cells.Add(noneCell);
                table.Rows.Add(noneRow);
            }
            else
            {
                // Status rows follow Order, not the order the groups arrive in.
                foreach (var status in groups.OrderBy(x => x.Order))
                {
                    // One row per status group: its title, then an Excused and Unexcused pair for
                    // each of its own terms, then its grand total.
                    var row = new XRTableRow();

                    var statusCell = new XRTableCell() { Text = status.Title, WidthF = statusWidth, TextAlignment = TextAlignment.MiddleLeft, Padding = padding, Font = boldFont, Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom };
                    row.Cells.Add(statusCell);

                    foreach (var term in status.Terms)
                    {
                        // Counts are written through String.Format with "{0}", and each cell is
                        // bold and centered like the headings.
                        var excusedCount = new XRTableCell() { Text = String.Format("{0}", term.Excused), WidthF = termColumnWidth, TextAlignment = TextAlignment.MiddleCenter, Padding = padding, Font = boldFont, Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom }; ;
                        row.Cells.Add(excusedCount);

                        var unexcusedCount = new XRTableCell() { Text = String.Format("{0}", term.Unexcused), WidthF = termColumnWidth, TextAlignment = TextAlignment.MiddleCenter, Padding = padding, Font = boldFont, Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom };
                        row.Cells.Add(unexcusedCount);
                    }

                    // The last column is the status grand total and sits under the "Year-to_Date"
                    // heading.
                    var grandTotalCell = new XRTableCell() { Text = String.Format("{0}", status.GrandTotal), WidthF = termColumnWidth, TextAlignment = TextAlignment.MiddleCenter, Padding = padding, Font = boldFont, Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom };
                    row.Cells.Add(grandTotalCell);

                    table.Rows.Add(row);
                }

            }
        }

        /// <summary>
        /// Runs once per student record and builds the course truancy table from
        /// CourseAttendanceSummary.
        /// </summary>
        private void SubBand2_BeforePrint(object sender, PrintEventArgs e)
        {
            // Works like the daily gate, but reads DisplayCourseTruancyCounts, which defaults to
            // true, so this section prints unless the flag is false or null.
            if ((Parameters["DisplayCourseTruancyCounts"].Value as bool?) != true)
            {
                SubBand2.Visible = false;
                e.Cancel = true;
                return;
            }

            var current = sender as SubBand;
            var width = current.Parent.WidthF;

            // Found by its designer name, so renaming tableCourseAttendance in the designer breaks
            // this lookup. Clearing first drops the placeholder row and the previous student's
            // rows.
            var table = current.FindControl("tableCourseAttendance", true) as XRTable;
            table.Rows.Clear();

            var data = current.Report.GetCurrentRow();

            if (data == null)
            {
                e.Cancel = true;
                return;
            }
            // Borders are set before the empty check, so the None row prints with the table's
            // border too.
            table.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            table.BorderWidth = 1f;

            var padding = new PaddingInfo() { Left = 3, Top = 3, Bottom = 3, Right = 3 };

            var r = data as DailyAndCourseAttendanceForTermQuery;

            // One entry per course, each carrying Title and a Groups list with IsPresent, Excused
            // and Unexcused.
            var summary = r.CourseAttendanceSummary;

            // A null or empty list prints only the "None." row with no header, unlike the daily
            // section, which keeps its header.
            if (summary == null || summary.Count == 0)
            {
                var noneRow = new XRTableRow();
                var noneCell = new XRTableCell() { Text = "None.", WidthF = width, TextAlignment = TextAlignment.MiddleLeft, Padding = padding, Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom };
                noneRow.Cells.Add(noneCell);
                table.Rows.Add(noneRow);
                return;
            }

            var font = table.Font;
            // The bold font is built only once data is known to exist, and the None row uses the
            // table's plain font.
            var boldFont = new Font(font, FontStyle.Bold);

            var titleWidth = width * 0.3f;
            var columnWidth = width - titleWidth;

            // The divisor is the count of all groups, present or not. With a width of 750 and 4
            // groups, 525 / 8 gives 65.625 per column.
            var absentCount = summary.FirstOrDefault().Groups.Count;
            var termColumnWidth = columnWidth / (absentCount * 2);

            // Header row: "Course" in the first 30% of the width, then the columns for absent
            // groups.
            var row = new XRTableRow();

            var statusHeaderCell = new XRTableCell() { Text = "Course", WidthF = titleWidth, TextAlignment = TextAlignment.MiddleLeft, Padding = padding, Font = boldFont, Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom };
            row.Cells.Add(statusHeaderCell);

            // Header columns come from the first course's groups. Only groups with IsPresent false
            // get a column, and each gets an Excused and an Unexcused column. Every course must
            // carry the same groups in the same order, because the row cells below are not matched
            // by title.
            foreach (var absent in summary.FirstOrDefault().Groups)
            {
                if (absent.IsPresent == false)
                {
                    var excusedCell = new XRTableCell() { Text = String.Format("{0} Excused", absent.Title), WidthF = termColumnWidth, TextAlignment = TextAlignment.MiddleCenter, Padding = padding, Font = boldFont, Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom };
                    row.Cells.Add(excusedCell);
                    var unexcusedCell = new XRTableCell() { Text = String.Format("{0} Unexcused", absent.Title), WidthF = termColumnWidth, TextAlignment = TextAlignment.MiddleCenter, Padding = padding, Font = boldFont, Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom };
                    row.Cells.Add(unexcusedCell);
                }
            }

            table.Rows.Add(row);

            // Courses print alphabetically by Title, whatever order the summary holds them in.
            foreach (var item in summary.OrderBy(x => x.Title))
            {
                // Each row holds one course: its bold title, then the Excused and Unexcused counts
                // of every group with IsPresent false, taken in the course's own group order.
                var studentRow = new XRTableRow();
                var titleCell = new XRTableCell() { Text = String.Format("{0}", item.Title), WidthF = titleWidth, TextAlignment = TextAlignment.MiddleLeft, Padding = padding, Font = boldFont, Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom };
                studentRow.Cells.Add(titleCell);

                foreach (var attendance in item.Groups)
                {
                    if (attendance.IsPresent == false)
                    {
                        // Counts are written with ToString, with no formatting string.
                        var excusedCount = new XRTableCell() { Text = attendance.Excused.ToString(), WidthF = termColumnWidth, TextAlignment = TextAlignment.MiddleCenter, Padding = padding, Font = boldFont, Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom }; ;
                        studentRow.Cells.Add(excusedCount);

                        var unexcusedCount = new XRTableCell() { Text = attendance.Unexcused.ToString(), WidthF = termColumnWidth, TextAlignment = TextAlignment.MiddleCenter, Padding = padding, Font = boldFont, Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom };
                        studentRow.Cells.Add(unexcusedCount);
                    }
                }

                table.Rows.Add(studentRow);
            }
        }

        /// <summary>
        /// Runs once per student record and builds the course days-present table from
        /// CourseDaysPresentSummary.
        /// </summary>
        private void SubBand3_BeforePrint(object sender, PrintEventArgs e)
        {
            // The gate reads DisplayCoursePresentCounts, which defaults to false, so this section
            // prints only when the flag is true.
            if ((Parameters["DisplayCoursePresentCounts"].Value as bool?) != true)
            {
                SubBand3.Visible = false;
                e.Cancel = true;
                return;
            }

            var current = sender as SubBand;
            var width = current.Parent.WidthF;

            // Found by its designer name. Clearing first drops the placeholder row and the
            // previous student's rows.
            var table = current.FindControl("tableCourseDaysPresent", true) as XRTable;
            table.Rows.Clear();

            var data = current.Report.GetCurrentRow();

            if (data == null)
            {
                e.Cancel = true;
                return;
            }

            table.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            table.BorderWidth = 1f;

            var padding = new PaddingInfo() { Left = 3, Top = 3, Bottom = 3, Right = 3 };

            var r = data as DailyAndCourseAttendanceForTermQuery;

            // Same shape as the truancy summary, but here the Arrival and Departure counts of
            // groups with IsPresent true are read.
            var summary = r.CourseDaysPresentSummary;

            // A null or empty list prints a single "None." row with no header, as the truancy
            // section does.
            if (summary == null || summary.Count == 0)
            {
                var noneRow = new XRTableRow();
                var noneCell = new XRTableCell() { Text = "None.", WidthF = width, TextAlignment = TextAlignment.MiddleLeft, Padding = padding, Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom };
                noneRow.Cells.Add(noneCell);
                table.Rows.Add(noneRow);
                return;
            }

            var font = table.Font;
            var boldFont = new Font(font, FontStyle.Bold);

            var titleWidth = width * 0.3f;
            var columnWidth = width - titleWidth;

            // As in the truancy section, the divisor is twice the count of all groups. With a
            // width of 750 and 3 groups, 525 / 6 gives 87.5 per column.
            var absentCount = summary.FirstOrDefault().Groups.Count;
            var termColumnWidth = columnWidth / (absentCount * 2);

            var row = new XRTableRow();

            var statusHeaderCell = new XRTableCell() { Text = "Course", WidthF = titleWidth, TextAlignment = TextAlignment.MiddleLeft, Padding = padding, Font = boldFont, Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom };
            row.Cells.Add(statusHeaderCell);

            // Only groups with IsPresent true get a header column here, one each, so this table is
            // the present-side counterpart of the truancy table.
            foreach (var absent in summary.FirstOrDefault().Groups)
            {
                if (absent.IsPresent == true)
                {
                    // The header is the bare group title, with no Excused or Unexcused suffix.
                    var excusedCell = new XRTableCell() { Text = String.Format("{0}", absent.Title), WidthF = termColumnWidth, TextAlignment = TextAlignment.MiddleCenter, Padding = padding, Font = boldFont, Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom };
                    row.Cells.Add(excusedCell);
                }
            }

            table.Rows.Add(row);

            // Alphabetical by course Title, as in the truancy section.
            foreach (var item in summary.OrderBy(x => x.Title))
            {
                // One row per course: its title, then one count for each group with IsPresent
                // true, in that course's group order.
                var studentRow = new XRTableRow();
                var titleCell = new XRTableCell() { Text = String.Format("{0}", item.Title), WidthF = titleWidth, TextAlignment = TextAlignment.MiddleLeft, Padding = padding, Font = boldFont, Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom };
                studentRow.Cells.Add(titleCell);

                // The parameter is read inside the course loop, once for each course row.
                var attendanceTypes = Parameters["AttendanceTypes"].Value as string;
                // Any value other than "Departures", including "Arrivals" and null, shows the
                // Arrival counts.
                var departure = attendanceTypes == "Departures";

                foreach (var attendance in item.Groups)
                {
                    if (attendance.IsPresent == true)
                    {
                        // With "Departures" the cell shows attendance.Departure. With "Arrivals"
                        // or null it shows attendance.Arrival.
                        var count = new XRTableCell() { Text = !departure ? attendance.Arrival.ToString() : attendance.Departure.ToString(), WidthF = termColumnWidth, TextAlignment = TextAlignment.MiddleCenter, Padding = padding, Font = boldFont, Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom }; ;
                        studentRow.Cells.Add(count);
                    }
                }

                table.Rows.Add(studentRow);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposing the container also releases objectDataSource1, which was created with it.
            // base.Dispose runs whether or not disposing is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.SubBand1 = new DevExpress.XtraReports.UI.SubBand();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            this.tableDailyAttendance = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.SubBand2 = new DevExpress.XtraReports.UI.SubBand();
            this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            this.tableCourseAttendance = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.SubBand3 = new DevExpress.XtraReports.UI.SubBand();
            this.tableCourseDaysPresent = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.ReportTitles = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TopMarginStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.OddRow = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ReportTitle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.CenteredVeryLargeTitle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ProgramTitle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTitleA = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTitleB = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader1BoldItalic = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader4 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupText = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader2 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader3 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TranscriptMainHeaders = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TranscriptSummaryHeaderGrey = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TranscriptSummaryHeaderBlack = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TranscriptSchoolTitle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.FootnoteText = new DevExpress.XtraReports.UI.XRControlStyle();
            this.MiniText = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTextBoldItalic = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTextBold = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader3Bold = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader3BoldItalic = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader4Bold = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader4BoldItalic = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TitleVeryLarge = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TitleMedium = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TitleLarge = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTextBigger = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GreyBackground = new DevExpress.XtraReports.UI.XRControlStyle();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.tableDailyAttendance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableCourseAttendance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableCourseDaysPresent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel2,
            this.xrLabel1});
            this.Detail.HeightF = 62.49997F;
            this.Detail.KeepTogether = true;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.PageBreak = DevExpress.XtraReports.UI.PageBreak.AfterBandExceptLastEntry;
            this.Detail.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("StudentLastname", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("StudentFirstname", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.Detail.SubBands.AddRange(new DevExpress.XtraReports.UI.SubBand[] {
            this.SubBand1,
            this.SubBand2,
            this.SubBand3});
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel2
            // 
            this.xrLabel2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ProgramTitle]")});
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 23F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(393.75F, 23F);
            this.xrLabel2.StyleName = "GroupText";
            // 
            // xrLabel1
            // 
            this.xrLabel1.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[StudentName]")});
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(393.75F, 23F);
            this.xrLabel1.StyleName = "GroupHeader3Bold";
            // 
            // SubBand1
            // 
            this.SubBand1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel3,
            this.tableDailyAttendance});
            this.SubBand1.HeightF = 75F;
            this.SubBand1.Name = "SubBand1";
            this.SubBand1.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.SubBand1_BeforePrint);
            // 
            // xrLabel3
            // 
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(393.75F, 23F);
            this.xrLabel3.StyleName = "GroupTextBold";
            this.xrLabel3.Text = "Daily Attendance:";
            // 
            // tableDailyAttendance
            // 
            this.tableDailyAttendance.LocationFloat = new DevExpress.Utils.PointFloat(0F, 23.95833F);
            this.tableDailyAttendance.Name = "tableDailyAttendance";
            this.tableDailyAttendance.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow1});
            this.tableDailyAttendance.SizeF = new System.Drawing.SizeF(750F, 25F);
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell1,
            this.xrTableCell2,
            this.xrTableCell3});
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Weight = 1D;
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.Text = "xrTableCell1";
            this.xrTableCell1.Weight = 1D;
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
            this.xrTableCell3.Weight = 1D;
            // 
            // SubBand2
            // 
            this.SubBand2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel4,
            this.tableCourseAttendance});
            this.SubBand2.HeightF = 75F;
            this.SubBand2.Name = "SubBand2";
            this.SubBand2.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.SubBand2_BeforePrint);
            // 
            // xrLabel4
            // 
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel4.SizeF = new System.Drawing.SizeF(393.75F, 23F);
            this.xrLabel4.StyleName = "GroupTextBold";
            this.xrLabel4.Text = "Course Truancies:";
            // 
            // tableCourseAttendance
            // 
            this.tableCourseAttendance.LocationFloat = new DevExpress.Utils.PointFloat(0F, 23F);
            this.tableCourseAttendance.Name = "tableCourseAttendance";
            this.tableCourseAttendance.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow2});
            this.tableCourseAttendance.SizeF = new System.Drawing.SizeF(750.0001F, 25F);
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell4,
            this.xrTableCell5,
            this.xrTableCell6});
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.Weight = 1D;
            // 
            // xrTableCell4
            // 
            this.xrTableCell4.Name = "xrTableCell4";
            this.xrTableCell4.Text = "xrTableCell4";
            this.xrTableCell4.Weight = 1D;
            // 
            // xrTableCell5
            // 
            this.xrTableCell5.Name = "xrTableCell5";
            this.xrTableCell5.Text = "xrTableCell5";
            this.xrTableCell5.Weight = 1D;
            // 
            // xrTableCell6
            // 
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.Text = "xrTableCell6";
            this.xrTableCell6.Weight = 1D;
            // 
            // SubBand3
            // 
            this.SubBand3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.tableCourseDaysPresent,
            this.xrLabel5});
            this.SubBand3.HeightF = 75F;
            this.SubBand3.Name = "SubBand3";
            this.SubBand3.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.SubBand3_BeforePrint);
            // 
            // tableCourseDaysPresent
            // 
            this.tableCourseDaysPresent.LocationFloat = new DevExpress.Utils.PointFloat(0F, 23F);
            this.tableCourseDaysPresent.Name = "tableCourseDaysPresent";
            this.tableCourseDaysPresent.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow3});
            this.tableCourseDaysPresent.SizeF = new System.Drawing.SizeF(750.0001F, 25F);
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell7,
            this.xrTableCell8,
            this.xrTableCell9});
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.Weight = 1D;
            // 
            // xrTableCell7
            // 
            this.xrTableCell7.Name = "xrTableCell7";
            this.xrTableCell7.Text = "xrTableCell7";
            this.xrTableCell7.Weight = 1D;
            // 
            // xrTableCell8
            // 
            this.xrTableCell8.Name = "xrTableCell8";
            this.xrTableCell8.Text = "xrTableCell8";
            this.xrTableCell8.Weight = 1D;
            // 
            // xrTableCell9
            // 
            this.xrTableCell9.Name = "xrTableCell9";
            this.xrTableCell9.Text = "xrTableCell9";
            this.xrTableCell9.Weight = 1D;
            // 
            // xrLabel5
            // 
            this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel5.SizeF = new System.Drawing.SizeF(393.75F, 23F);
            this.xrLabel5.StyleName = "GroupTextBold";
            this.xrLabel5.Text = "Course Days Present:";
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 25F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 18.66665F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPageInfo1});
            this.PageFooter.HeightF = 23.00002F;
            this.PageFooter.Name = "PageFooter";
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.xrPageInfo1.SizeF = new System.Drawing.SizeF(750F, 23.00002F);
            this.xrPageInfo1.StyleName = "FootnoteText";
            this.xrPageInfo1.StylePriority.UseTextAlignment = false;
            this.xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrPageInfo1.TextFormatString = "Run on {0:M/d/yyyy}";
            // 
            // ReportTitles
            // 
            this.ReportTitles.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ReportTitles.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.ReportTitles.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReportTitles.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.ReportTitles.Name = "ReportTitles";
            // 
            // TopMarginStyle
            // 
            this.TopMarginStyle.Name = "TopMarginStyle";
            this.TopMarginStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 150, 0, 100F);
            // 
            // OddRow
            // 
            this.OddRow.BackColor = System.Drawing.Color.Gainsboro;
            this.OddRow.Name = "OddRow";
            this.OddRow.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // ReportTitle
            // 
            this.ReportTitle.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReportTitle.Name = "ReportTitle";
            // 
            // CenteredVeryLargeTitle
            // 
            this.CenteredVeryLargeTitle.Font = new System.Drawing.Font("Arial", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CenteredVeryLargeTitle.Name = "CenteredVeryLargeTitle";
            this.CenteredVeryLargeTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // ProgramTitle
            // 
            this.ProgramTitle.Font = new System.Drawing.Font("Arial", 16F);
            this.ProgramTitle.Name = "ProgramTitle";
            this.ProgramTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 0, 0, 0, 100F);
            this.ProgramTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupTitleA
            // 
            this.GroupTitleA.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.GroupTitleA.Name = "GroupTitleA";
            this.GroupTitleA.Padding = new DevExpress.XtraPrinting.PaddingInfo(20, 0, 1, 0, 100F);
            // 
            // GroupTitleB
            // 
            this.GroupTitleB.Font = new System.Drawing.Font("Arial", 10F);
            this.GroupTitleB.Name = "GroupTitleB";
            this.GroupTitleB.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 1, 0, 100F);
            // 
            // GroupHeader1BoldItalic
            // 
            this.GroupHeader1BoldItalic.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader1BoldItalic.Name = "GroupHeader1BoldItalic";
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Font = new System.Drawing.Font("Arial", 16F);
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 0, 0, 0, 100F);
            this.GroupHeader1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupHeader4
            // 
            this.GroupHeader4.Font = new System.Drawing.Font("Arial", 10F);
            this.GroupHeader4.Name = "GroupHeader4";
            this.GroupHeader4.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupText
            // 
            this.GroupText.Font = new System.Drawing.Font("Arial", 9F);
            this.GroupText.Name = "GroupText";
            this.GroupText.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.GroupText.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupHeader2
            // 
            this.GroupHeader2.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.GroupHeader2.Name = "GroupHeader2";
            // 
            // GroupHeader3
            // 
            this.GroupHeader3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader3.Name = "GroupHeader3";
            // 
            // TranscriptMainHeaders
            // 
            this.TranscriptMainHeaders.BackColor = System.Drawing.Color.Black;
            this.TranscriptMainHeaders.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TranscriptMainHeaders.ForeColor = System.Drawing.Color.White;
            this.TranscriptMainHeaders.Name = "TranscriptMainHeaders";
            this.TranscriptMainHeaders.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TranscriptMainHeaders.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // TranscriptSummaryHeaderGrey
            // 
            this.TranscriptSummaryHeaderGrey.BackColor = System.Drawing.Color.Gray;
            this.TranscriptSummaryHeaderGrey.BorderColor = System.Drawing.Color.Gray;
            this.TranscriptSummaryHeaderGrey.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TranscriptSummaryHeaderGrey.ForeColor = System.Drawing.Color.White;
            this.TranscriptSummaryHeaderGrey.Name = "TranscriptSummaryHeaderGrey";
            this.TranscriptSummaryHeaderGrey.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TranscriptSummaryHeaderGrey.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // TranscriptSummaryHeaderBlack
            // 
            this.TranscriptSummaryHeaderBlack.BackColor = System.Drawing.Color.Black;
            this.TranscriptSummaryHeaderBlack.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.TranscriptSummaryHeaderBlack.ForeColor = System.Drawing.Color.White;
            this.TranscriptSummaryHeaderBlack.Name = "TranscriptSummaryHeaderBlack";
            this.TranscriptSummaryHeaderBlack.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TranscriptSummaryHeaderBlack.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // TranscriptSchoolTitle
            // 
            this.TranscriptSchoolTitle.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TranscriptSchoolTitle.Name = "TranscriptSchoolTitle";
            this.TranscriptSchoolTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.TranscriptSchoolTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // FootnoteText
            // 
            this.FootnoteText.Font = new System.Drawing.Font("Arial", 8F);
            this.FootnoteText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.FootnoteText.Name = "FootnoteText";
            this.FootnoteText.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.FootnoteText.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // MiniText
            // 
            this.MiniText.Font = new System.Drawing.Font("Arial", 8F);
            this.MiniText.Name = "MiniText";
            this.MiniText.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupTextBoldItalic
            // 
            this.GroupTextBoldItalic.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupTextBoldItalic.ForeColor = System.Drawing.Color.Black;
            this.GroupTextBoldItalic.Name = "GroupTextBoldItalic";
            this.GroupTextBoldItalic.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupTextBold
            // 
            this.GroupTextBold.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupTextBold.ForeColor = System.Drawing.Color.Black;
            this.GroupTextBold.Name = "GroupTextBold";
            this.GroupTextBold.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader3Bold
            // 
            this.GroupHeader3Bold.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader3Bold.Name = "GroupHeader3Bold";
            this.GroupHeader3Bold.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader3BoldItalic
            // 
            this.GroupHeader3BoldItalic.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader3BoldItalic.Name = "GroupHeader3BoldItalic";
            this.GroupHeader3BoldItalic.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader4Bold
            // 
            this.GroupHeader4Bold.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.GroupHeader4Bold.Name = "GroupHeader4Bold";
            this.GroupHeader4Bold.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader4BoldItalic
            // 
            this.GroupHeader4BoldItalic.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.GroupHeader4BoldItalic.Name = "GroupHeader4BoldItalic";
            this.GroupHeader4BoldItalic.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // TitleVeryLarge
            // 
            this.TitleVeryLarge.Font = new System.Drawing.Font("Arial", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleVeryLarge.Name = "TitleVeryLarge";
            this.TitleVeryLarge.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // TitleMedium
            // 
            this.TitleMedium.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleMedium.Name = "TitleMedium";
            this.TitleMedium.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // TitleLarge
            // 
            this.TitleLarge.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleLarge.Name = "TitleLarge";
            // 
            // GroupTextBigger
            // 
            this.GroupTextBigger.Font = new System.Drawing.Font("Arial", 10F);
            this.GroupTextBigger.Name = "GroupTextBigger";
            this.GroupTextBigger.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.GroupTextBigger.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GreyBackground
            // 
            this.GreyBackground.BackColor = System.Drawing.Color.Gainsboro;
            this.GreyBackground.Name = "GreyBackground";
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance.DailyAndCourseAttendanceForTermQuery);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // DailyAndCourseAttendancePerTermReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.PageFooter});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Margins = new System.Drawing.Printing.Margins(50, 50, 25, 19);
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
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
            ((System.ComponentModel.ISupportInitialize)(this.tableDailyAttendance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableCourseAttendance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableCourseDaysPresent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion
    }
}
