/*
 * Builds a monthly attendance report with one row per student and one column per day of the month,
 * from AttendanceByDistrictQuery records supplied through an object data source. The constructor
 * lays out the designer controls, adds the report parameters and tries to load a logo. The
 * override properties describe the input form: pick lists, labels, defaults, help text and radio
 * groups. At print time the report-level handler applies ShowLogo. The header handler then builds
 * the day-number and status-letter header rows, the detail handler rebuilds a status row, a total
 * and per-status counts for each record, and the footer handler prints daily totals. All three
 * band handlers clear and refill tables placed in the designer, and they size day cells with one
 * shared formula so the columns line up.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.XtraReports.UI;

using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance;
using System.IO;
using System.Web;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Attendance
{
    /// <summary>
    /// <para>This report shows the attendance of a school for given month and a date range on which we should report for that month. A class is used to contain some special settings, because we want the view to accept those inputs and
    /// report on the correct data, but also allow the view to accept "pick list" subsets of those inputs.
    /// </para>
    /// <para>This class is primarily responsible for displaying the 30 - 31 days of attendance in a month. The data from the database is parsed, sent into a class that arranges it into the 31 day-like structure (and cleans it up)
    /// and then the report itself puts the data into a table the way this structure dictates.
    /// </para>
    /// </summary>
    public class AttendanceByDistrict : Galsanex.Platform.Application.Reporting.DevExpressReportWrapper
    {
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        /// <summary>
        /// The report's data source, bound to the AttendanceByDistrictQuery type in
        /// InitializeComponent. The band handlers cast each current row to that same type.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private XRLabel xrLabel1;
        /// <summary>
        /// The per-student day grid in the detail band. Its designer row is only a placeholder,
        /// since Detail_BeforePrint replaces all rows for each record.
        /// </summary>
        private XRTable tableAttendanceBreakdown;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell6;
        private ReportHeaderBand ReportHeader;
        /// <summary>
        /// Header row of day numbers above the detail grid. It has the same width and left position
        /// as tableAttendanceBreakdown, so its columns can line up with the grid.
        /// </summary>
        private XRTable TableAttendanceBreakdownHeader;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell3;
        /// <summary>
        /// Filled with the month name in ReportHeader_BeforePrint. It has no binding of its own, so
        /// it stays blank when the current record has no days.
        /// </summary>
        private XRLabel MonthLabel;
        /// <summary>
        /// Holds the number of days with a record for the current student, written by
        /// Detail_BeforePrint.
        /// </summary>
        private XRLabel TotalLabel;
        private XRLabel xrLabel11;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private XRLabel xrLabel4;
        /// <summary>
        /// Per-status counts for the current student, one cell per entry in AttendanceTypes,
        /// rebuilt by Detail_BeforePrint.
        /// </summary>
        private XRTable TotalsTable;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell9;
        /// <summary>
        /// Status-letter header above TotalsTable, built from the same AttendanceTypes list by
        /// ReportHeader_BeforePrint.
        /// </summary>
        private XRTable TotalsTableHeader;
        private XRTableRow xrTableRow4;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell12;
        /// <summary>
        /// Bound to SchoolDistrictTitle and shown through the format string For District: {0}.
        /// </summary>
        private XRLabel SchoolDistrict;
        private ReportFooterBand ReportFooter;
        /// <summary>
        /// Daily totals row in the report footer, filled from DayTotals by
        /// ReportFooter_BeforePrint.
        /// </summary>
        private XRTable TableAttendanceBreakdownFooter;
        private XRTableRow xrTableRow5;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell15;
        /// <summary>
        /// The logo starts hidden in the designer. The constructor shows it when the logo file is
        /// found, and the report-level BeforePrint hides it again when ShowLogo is false.
        /// </summary>
        private XRPictureBox picLogo1;
        private XRLabel xrLabel6;
        private XRLabel xrLabel5;

        /// <summary>
        /// Container created in InitializeComponent that owns objectDataSource1. It is released in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The display text "Truancies Only" differs from its stored value TRUANCIESONLY. Code
        /// should compare against the constants, not the shown text.
        /// </summary>
        public class DisplayStylePickList : Galsanex.Common.Admin.Views.PickList
        {
            /// <summary>
            /// These are the stored values of the DisplayStyle input. The default in InitialValues
            /// is the literal Standard, which equals STANDARD.
            /// </summary>
            public const string STANDARD = "Standard";
            public const string SUMMARY = "Summary";
            public const string TRUANCIESONLY = "TruanciesOnly";

            /// <summary>
            /// The key argument is ignored. A new three-item list is built on each call, in the
            /// fixed order Standard, Summary, Truancies Only.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem>
                {
                    new PickListItem(STANDARD, STANDARD),
                    new PickListItem(SUMMARY, SUMMARY),
                    new PickListItem("Truancies Only", TRUANCIESONLY)
                };
            }
        }

        /// <summary>
        /// The query type returned here matches objectDataSource1's DataSource type and the type
        /// the band handlers cast rows to.
        /// </summary>
        public override IReportDatasource ReportDatasource
        {
            // A new query object is returned on every read.
            get { return new AttendanceByDistrictQuery(); }
        }

        public override bool CanDesign
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// InitializeComponent must run first, because the logo code below writes to picLogo1,
        /// which only exists once InitializeComponent has created it.
        /// </summary>
        public AttendanceByDistrict()
        {
            InitializeComponent();
            // Adds the report parameters, including ShowLogo, which
            // AttendanceByDistrict_BeforePrint reads later by name.
            Init();
            // Any failure while loading the logo is swallowed, and the picture box simply stays
            // hidden.
            try
            {
                // Attempt to load logo and hide logo page element if not available.
                Bitmap bmpLogo1 = null;
                Bitmap bmpLogo2 = null;
                // Outside a web request there is no HttpContext, so the logo stays hidden as set
                // in the designer.
                HttpContext currentContext = HttpContext.Current;
                if (currentContext != null)
                {
                    // MapPath turns the application-relative path into a physical path on the
                    // server.
                    string filePath = currentContext.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-sm.png");
                    // A missing file is not an error. The picture box keeps the hidden state set
                    // in the designer.
                    if (File.Exists(filePath))
                    {
                        // A Bitmap loaded from a file keeps that file locked until it is disposed.
                        bmpLogo1 = new Bitmap(filePath);
                        // Assigning the image alone would not show it, because picLogo1 is hidden
                        // in the designer, so Visible is set as well.
                        picLogo1.Image = bmpLogo1;
                        picLogo1.Visible = true;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Adds five parameters. AttendanceByDistrict_BeforePrint looks up ShowLogo by this exact
        /// name, so a rename here must be matched there.
        /// </summary>
        private void Init()
        {
            // These parameters are hidden from the input form, except ShowLogo. They are typed as
            // scalars, not as pick-list objects.
            this.Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[] {
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "TermID",
                    Visible = false,
                    Type = typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "SchoolDistrictID",
                    Visible = false,
                    Type = typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "StartDate",
                    Visible = false,
                    Type = typeof(DateTime?)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "EndDate",
                    Visible = false,
                    Type = typeof(DateTime?)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "ShowLogo",
                    Type = typeof(Boolean)
                }
            });
        }

        /// <summary>
        /// A new ViewSecurity is built on every read.
        /// </summary>
        public override Common.Admin.Views.ViewSecurity SecureWith
        {
            get
            {
                // Running the report requires the VIEW right on Attendance.
                return new Common.Admin.Views.ViewSecurity(typeof(Galsanex.Platform.Application.Attendance), "VIEW");
            }
        }

        // Use this if we want to set up custom dropdown lists for our input user interface.
        public override Dictionary<string, Type> PropertyPickListMap
        {
            get
            {
                // Dictionary.Add throws on a duplicate key, so each input name may appear only
                // once. Several inputs can still share one pick-list type.
                Dictionary<string, Type> result = new Dictionary<string, Type>();
                // Keys must match the input property names exactly, or no dropdown is shown for
                // that input.
                result.Add("SchoolDistrictID", typeof(Galsanex.Platform.Application.SchoolDistrict.SchoolDistrictPickList));
                result.Add("Month", typeof(Galsanex.Platform.Application.MonthsPickList));
                result.Add("ProgramGroupID", typeof(Galsanex.Platform.Application.ProgramGroup.ProgramGroupPickList));
                result.Add("ProgramID", typeof(Galsanex.Platform.Application.Program.ProgramPickList));
                // StartProgramID and EndProgramID reuse the program pick list, so both ends of a
                // range offer the same choices.
                result.Add("StartProgramID", typeof(Galsanex.Platform.Application.Program.ProgramPickList));
                result.Add("EndProgramID", typeof(Galsanex.Platform.Application.Program.ProgramPickList));
                result.Add("SuperTermID", typeof(Galsanex.Platform.Application.SuperTerm.SuperTermPickList));
                result.Add("TermID", typeof(Galsanex.Platform.Application.Term.TermPickList));
                result.Add("StudentID", typeof(Galsanex.Platform.Application.StudentsForReportsPickList));
                result.Add("FilterID", typeof(Galsanex.Platform.Application.StudentFilterPickList));
                // DisplayStyle uses the nested pick list above, whose stored values are its
                // constants.
                result.Add("DisplayStyle", typeof(Galsanex.Platform.Application.Reporting.ReportNew.Attendance.AttendanceByDistrict.DisplayStylePickList));
                result.Add("ArrivalStatusID", typeof(Galsanex.Platform.Application.ArrivalAttendanceStatusPickList));
                result.Add("DepartureStatusID", typeof(Galsanex.Platform.Application.DepartureAttendanceStatusPickList));
                return result;
            }
        }

        /// <summary>
        /// No instructions text is given for this report.
        /// </summary>
        public override string Instructions
        {
            get { return null; }
        }

        // show the SuperTermID input as Academic Year,
        // hopefully this will be less confusing to the user the report was generated for
        public override Dictionary<string, string> PropertyNiceNameMap
        {
            get
            {
                // Only SuperTermID gets a different label. Inputs missing from this map keep their
                // property names.
                return new Dictionary<string, string> {
                    {"SuperTermID", "Academic Year"}
                };
            }
        }

        // InitialValues are not in the parameters, because the pick lists have objects, but we're creating our parameters out of scalar types
        public override Dictionary<string, object> InitialValues
        {
            // A new dictionary is built on each read, so the term and academic year come from
            // ClientSettings at that moment rather than being fixed when the report is
            // constructed.
            get
            {
                // The DisplayStyle value must be one of the DisplayStylePickList constants.
                // ShowLogo starts true, so the logo shows unless it is unticked.
                return new Dictionary<string, object>()
                {
                    { "DisplayStyle", "Standard" },
                    { "TermID", ClientSettings.CurrentTerm.GetOtherOrValue() },
                    { "ChooseProgramType", "By Program" },
                    { "ChooseTermType", "By Term" },
                    { "SuperTermID", ClientSettings.CurrentSuperTerm.GetValue() }, // switching this to GetValue because GetOtherOrValue was getting picked up erroneously in filters that use it
                    { "ShowLogo", true }
                };
            }
        }

        /// <summary>
        /// Only the two status filters carry help text, and a new dictionary is built on every
        /// read.
        /// </summary>
        public override Dictionary<string, string> PropertyHelpText
        {
            get
            {
                return new Dictionary<string, string>()
                {
                    { "ArrivalStatusID", "If you select an arrival status, then only students that had this arrival attendance status at least once during the dates you select will be displayed on the report. For example, if you select Absent - Unexcused, then the report will display students that had at least one Absent - Unexcused arrival between the two dates you specify. Leave this blank if you want to run the report and include all students regardless of the arrival attendance statuses they had between the dates you selected." },
                    { "DepartureStatusID", "If you select an departure status, then only students that had this departure attendance status at least once during the dates you select will be displayed on the report. For example, if you select Left Early - Excused, then the report will display students that had at least one Left Early - Excused departure between the two dates you specify. Leave this blank if you want to run the report and include all students regardless of the departure attendance statuses they had between the dates you selected." },
                };
            }
        }

        // Radio groups are single-chooser sets of options that show or hide input controls.
        public override Dictionary<string, List<PickListItem>> RadioGroups
        {
            // New pick-list instances are created on every read, and GetItems is called with a
            // null key for both.
            get
            {
                // The keys match the ChooseProgramType and ChooseTermType initial values, which
                // pick the first visible option.
                return new Dictionary<string, List<PickListItem>>()
                {
                    {
                        "ChooseProgramType",
                        new ProgramChoiceWithRangePickList().GetItems(null)
                    },
                    {
                        "ChooseTermType",
                        new TermChoicePickList().GetItems(null)
                    }
                };
            }
        }

        /// <summary>
        /// Runs once per data record. It rebuilds the day grid, writes the total label and rebuilds
        /// the per-status counts, all from the current row read as an AttendanceByDistrictQuery.
        /// </summary>
        private void Detail_BeforePrint(object sender, PrintEventArgs e)
        {
            // The handler is attached only to the Detail band, so sender is that band. FindControl
            // with true as its second argument matches control names ignoring case.
            DetailBand detail = sender as DetailBand;

            // leave if there is no current student
            object record = detail.Report.GetCurrentRow();
            // Cancelling stops the band from printing when there is no current record.
            if (record == null)
            {
                e.Cancel = true;
                return;
            }


            // find the table for the day/month grid
            XRTable table = detail.FindControl("tableAttendanceBreakdown", true) as XRTable;
            // The same table is reused for every record, and it also starts with the designer's
            // placeholder row. Without this clear, rows would pile up from one student to the
            // next.
            table.Rows.Clear();
            // Visible is set before any of the early returns below, so the band shows for every
            // record that has a current row.
            detail.Visible = true;
            table.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            table.BorderWidth = 1;

            // A record of another type leaves the grid empty.
            AttendanceByDistrictQuery student = record as AttendanceByDistrictQuery;
            if (student == null) return;

            // figure out the text for the Grid Cells
            var days = student.Days;
            // When a student has no days, the grid stays empty and nothing below runs. The total
            // label and totals table are emptied for this row.
            if (days == null || days.Count == 0)
            {
                (detail.FindControl("TotalLabel", true) as XRLabel).Text = "";
                (detail.FindControl("TotalsTable", true) as XRTable).Rows.Clear();
                return;
            }
            // MonthDays fixes the number and order of grid columns. Days is only searched for a
            // match on each date.
            var month_days = student.MonthDays;

            // set the col widths
            float LeftColonWidth = table.WidthF * 0.4f;
            var paddingDay = new DevExpress.XtraPrinting.PaddingInfo { Left = 3, Top = 3, Bottom = 3, Right = 3 };
            var paddingPeriod = new DevExpress.XtraPrinting.PaddingInfo { Left = 3, Top = 3, Bottom = 3, Right = 3 };
            var paddingNames = new DevExpress.XtraPrinting.PaddingInfo { Left = 25, Top = 3, Right = 3, Bottom = 3 };
            var paddingTotal = new DevExpress.XtraPrinting.PaddingInfo { Left = 40, Top = 3, Right = 3, Bottom = 3 };
            var paddingZip = new DevExpress.XtraPrinting.PaddingInfo { Left = 10, Top = 3, Right = 3, Bottom = 3 };
            // Each cell width is the table width minus 40% and minus the 40-point total padding,
            // split by the number of month days. For the 392.7085-wide grid in a 31-day month:
            // 392.7085 - 157.0834 - 40 = 195.6251, and 195.6251 / 31 ≈ 6.31.
            float periodWidth = (table.WidthF - LeftColonWidth - paddingTotal.Left)/Convert.ToSingle(month_days.Count);
            // build the options
            var _Format = table.Font;

            // A fresh row is built for every record, so no cells carry over from the previous
            // student.
            XRTableRow tableRow2 = new XRTableRow
            {
                Borders = DevExpress.XtraPrinting.BorderSide.Bottom,
                BorderWidth = 1
            };

            // Counts the month days that have a matching record. The result ends up in TotalLabel.
            int totalPresents = 0;
            // Cells are added in MonthDays order, which must match the header's day-number order
            // for the columns to line up. For example, a 30-day month in which the student has
            // records on 5 days gives 5 letter cells, 25 grey cells and a total of 5.
            foreach (DateTime day_int in month_days)
            {
                // Days are matched by calendar date only. If two records fall on the same date,
                // the first one wins.
                var cur_day = days.Where(x => x.OccurredOn.Date == day_int.Date).FirstOrDefault();
                // A month day with no record gets an empty grey cell and is not counted.
                if (cur_day == null)
                    tableRow2.Cells.Add(new XRTableCell
                    {
                        Text = "",
                        TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter,
                        Borders = DevExpress.XtraPrinting.BorderSide.All,
                        WidthF = periodWidth,
                        BackColor = Color.LightGray
                    });
                else
                {
                    // Every day with a record counts toward the total, whatever its status letter.
                    totalPresents++;
                    // Only the first character of the arrival status is shown, so
                    // ArrivalStatusText must be non-null and at least one character long. For
                    // example, a status text of Absent shows as A.
                    tableRow2.Cells.Add(new XRTableCell
                    {
                        Text = cur_day.ArrivalStatusText.Substring(0, 1),
                        TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter,
                        Borders = DevExpress.XtraPrinting.BorderSide.All,
                        WidthF = periodWidth,
                    });
                }
            }

            table.Rows.Add(tableRow2);

            // calculate total column
            var total_label = detail.FindControl("TotalLabel", true) as XRLabel;
            // The count is shown as a plain number, so a student with records on 12 days shows 12.
            total_label.Text = totalPresents.ToString();

            // calculate totals table

            XRTable totalTable = detail.FindControl("TotalsTable", true) as XRTable;
            // This removes the designer placeholder row and the previous student's counts.
            totalTable.Rows.Clear();
            totalTable.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            totalTable.BorderWidth = 1;
            // AttendanceTypes sets both how many count cells there are and the order they appear
            // in.
            var at_types = student.AttendanceTypes;
            // When there are no types, the totals table stays cleared and empty for this row.
            if (at_types == null) return;



            Dictionary<string, int> counts = new Dictionary<string, int>();
            foreach (string at_type in at_types)
            {
                // This is an exact, case-sensitive match between the day's status text and the
                // type name. A status not in AttendanceTypes is never counted.
                var count = days.Where(x => x.ArrivalStatusText == at_type).Count();
                // Dictionary.Add throws on a duplicate key, so AttendanceTypes must not repeat a
                // name.
                counts.Add(at_type, count);
            }

            float totalTablePeriodWidth = (totalTable.WidthF - LeftColonWidth - paddingTotal.Left) / Convert.ToSingle(at_types.Count);
            // A new row replaces whatever TotalsTable held for the previous record.
            XRTableRow tableRow2Totals = new XRTableRow
            {
                Borders = DevExpress.XtraPrinting.BorderSide.Bottom,
                BorderWidth = 1
            };

            // These cells must appear in the same order as the header letters, which are built
            // directly from AttendanceTypes.
            foreach (KeyValuePair<string, int> at_totals in counts)
                tableRow2Totals.Cells.Add(new XRTableCell
                {
                    Text = at_totals.Value.ToString(),
                    TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter,
                    Borders = DevExpress.XtraPrinting.BorderSide.All,
                    WidthF = periodWidth,
                    Font = _Format
                });

            // This finishes the totals for this record. The next record clears the table again
            // before adding its own row.
            totalTable.Rows.Add(tableRow2Totals);
        }

        /// <summary>
        /// Fills the header band's dynamic parts: the district label, the month name, a row of day
        /// numbers over the grid and a row of status letters over the totals. It returns early when
        /// the current record has no days or no AttendanceTypes, and then the matching rows are not
        /// built.
        /// </summary>
        private void ReportHeader_BeforePrint(object sender, PrintEventArgs e)
        {
            // The report header prints once. It takes the month name, day columns and status
            // letters from the record that is current at that moment, so every record must carry
            // the same MonthDays and AttendanceTypes.
            ReportHeaderBand band = sender as ReportHeaderBand;

            // leave if there is no current student
            object record = band.Report.GetCurrentRow();
            // Cancelling suppresses the whole header, including the logo and title labels, when
            // there is no current record.
            if (record == null)
            {
                e.Cancel = true;
                return;
            }


            // find the table for the data, clear it
            XRTable header_table = band.FindControl("tableAttendanceBreakdownHeader", true) as XRTable;
            // This removes the designer placeholder row before the day-number row is added.
            header_table.Rows.Clear();
            band.Visible = true;
            header_table.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            header_table.BorderWidth = 1;

            // A record of another type leaves the day-number header empty and skips the labels
            // below.
            AttendanceByDistrictQuery student = record as AttendanceByDistrictQuery;
            if (student == null) return;


            // calculate the individual cells
            XRLabel school_district_lbl = band.FindControl("SchoolDistrict", true) as XRLabel;
            // This sets the same text that the SchoolDistrict label's expression binding supplies.
            school_district_lbl.Text = student.SchoolDistrictTitle;

            XRLabel month_lbl = band.FindControl("MonthLabel", true) as XRLabel;
            // The month name comes from the first day's date, formatted with the current culture.
            if (student.Days != null && student.Days.Count > 0)
                month_lbl.Text = student.Days.First().OccurredOn.ToString("MMMM");

            // figure out the text for the Grid Cells
            var days = student.Days;
            // With no days, neither the day-number row nor the status-letter row is built.
            if (days == null || days.Count == 0) return;
            // This must be the same MonthDays list the detail handler uses, since both size and
            // label their columns from it.
            List<DateTime> month_days = student.MonthDays;

            // set the col widths
            float LeftColonWidth = header_table.WidthF * 0.4f; // forty percent
            var paddingDay = new DevExpress.XtraPrinting.PaddingInfo { Left = 3, Top = 3, Bottom = 3, Right = 3 };
            var paddingPeriod = new DevExpress.XtraPrinting.PaddingInfo { Left = 3, Top = 3, Bottom = 3, Right = 3 };
            var paddingNames = new DevExpress.XtraPrinting.PaddingInfo { Left = 25, Top = 3, Right = 3, Bottom = 3 };
            var paddingTotal = new DevExpress.XtraPrinting.PaddingInfo { Left = 40, Top = 3, Right = 3, Bottom = 3 };
            var paddingZip = new DevExpress.XtraPrinting.PaddingInfo { Left = 10, Top = 3, Right = 3, Bottom = 3 };
            // This uses the same formula and divisor as the detail grid. Both tables are 392.7085
            // wide, so the day-number headers line up with the status cells only while the two
            // widths and day counts stay equal.
            float periodWidth = (header_table.WidthF - LeftColonWidth - paddingTotal.Left) / Convert.ToSingle(month_days.Count);


            // build the options
            var _Format = header_table.Font;
            // The bold copy is used for both the day-number and status-letter headers.
            var _FormatTH = new Font(_Format, FontStyle.Bold);


            // One row holds all the day numbers.
            XRTableRow tableRow1 = new XRTableRow
            {
                Borders = DevExpress.XtraPrinting.BorderSide.Bottom,
                BorderWidth = 1
            };

            // One header cell is made per calendar day in MonthDays, labelled with the day number.
            foreach (DateTime day_int in month_days)
            {
                // DateTime.Day gives the day of the month, so a MonthDays list covering all of
                // April is labelled 1 to 30.
                tableRow1.Cells.Add(new XRTableCell
                {
                    Text = day_int.Day.ToString(),
                    TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter,
                    Borders = DevExpress.XtraPrinting.BorderSide.All,
                    WidthF = periodWidth,
                    Font = _FormatTH
                });
            }

            header_table.Rows.Add(tableRow1);

            // totals table
            XRTable header_totalTable = band.FindControl("TotalsTableHeader", true) as XRTable;
            // This clears the designer's placeholder row. With no AttendanceTypes, the header
            // stays empty after it.
            header_totalTable.Rows.Clear();
            header_totalTable.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            header_totalTable.BorderWidth = 1;
            var at_types = student.AttendanceTypes;
            if (at_types == null) return;

            float total_periodWidth = (header_totalTable.WidthF - LeftColonWidth - paddingTotal.Left) / Convert.ToSingle(at_types.Count);
            // Cells follow AttendanceTypes order, the same order the detail handler uses when it
            // adds entries to its count dictionary.
            XRTableRow tableRow1_Totals = new XRTableRow
            {
                Borders = DevExpress.XtraPrinting.BorderSide.Bottom,
                BorderWidth = 1
            };

            // Each heading is the first letter of a type, so type names must be non-empty. Two
            // types that start with the same letter show the same heading, as Absent and Arrived
            // Late would both show A.
            foreach (string at_type in at_types)
                tableRow1_Totals.Cells.Add(new XRTableCell
                {
                    Text = at_type.Substring(0, 1),
                    TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter,
                    Borders = DevExpress.XtraPrinting.BorderSide.All,
                    WidthF = periodWidth,
                    Font = _FormatTH
                });

            header_totalTable.Rows.Add(tableRow1_Totals);
        }

        /// <summary>
        /// Runs once at the end of the report. It clears the footer table and fills one row with
        /// each month day's total from DayTotals.
        /// </summary>
        private void ReportFooter_BeforePrint(object sender, PrintEventArgs e)
        {
            // The footer reads DayTotals from whatever record is current when it prints, so each
            // record has to carry the same district-wide daily totals.
            ReportFooterBand band = sender as ReportFooterBand;

            // leave if there is no current student
            object record = band.Report.GetCurrentRow();
            // Cancelling drops the footer when there is no current record.
            if (record == null)
            {
                e.Cancel = true;
                return;
            }


            // find the table for the day/month footer sum table
            XRTable footer_table = band.FindControl("tableAttendanceBreakdownFooter", true) as XRTable;
            // This removes the designer placeholder row, so only the totals row remains.
            footer_table.Rows.Clear();
            band.Visible = true;
            footer_table.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            footer_table.BorderWidth = 1;

            AttendanceByDistrictQuery student = record as AttendanceByDistrictQuery;
            if (student == null) return;

            // figure out the text for the Grid Cells
            var daytotals = student.DayTotals;
            // With no daily totals, the footer keeps an empty table.
            if (daytotals == null || daytotals.Count == 0) return;
            // MonthDays sets the footer's columns, as in the header and the detail grid. The three
            // tables line up while their widths and day counts match.
            List<DateTime> month_days = student.MonthDays;

            // set the col widths
            float LeftColonWidth = footer_table.WidthF * 0.4f;
            var paddingDay = new DevExpress.XtraPrinting.PaddingInfo { Left = 3, Top = 3, Bottom = 3, Right = 3 };
            var paddingPeriod = new DevExpress.XtraPrinting.PaddingInfo { Left = 3, Top = 3, Bottom = 3, Right = 3 };
            var paddingNames = new DevExpress.XtraPrinting.PaddingInfo { Left = 25, Top = 3, Right = 3, Bottom = 3 };
            var paddingTotal = new DevExpress.XtraPrinting.PaddingInfo { Left = 40, Top = 3, Right = 3, Bottom = 3 };
            var paddingZip = new DevExpress.XtraPrinting.PaddingInfo { Left = 10, Top = 3, Right = 3, Bottom = 3 };
            // The width is split by the number of month days, and one cell is added per
            // month day.
            float periodWidth = (footer_table.WidthF - LeftColonWidth - paddingTotal.Left) / Convert.ToSingle(month_days.Count);
            // build the options
            var _Format = footer_table.Font;
            var _FormatTH = new Font(_Format, FontStyle.Bold);

            XRTableRow tableRow2 = new XRTableRow
            {
                Borders = DevExpress.XtraPrinting.BorderSide.Bottom,
                BorderWidth = 1
            };

            foreach (DateTime day_int in month_days)
            {
                // Item1 is the date and Item2 is that day's total. A day missing from DayTotals
                // prints 0.
                var cur_day = daytotals.Where(x => x.Item1.Date == day_int.Date).FirstOrDefault();
                // For example, if DayTotals holds the 3rd of the month with 12 and has no entry
                // for the 4th, the 3rd column shows 12 and the 4th shows 0.
                var dayTotal = 0;
                // Tuple is a reference type, so FirstOrDefault gives null when no entry matches
                // the date.
                if (cur_day != null)
                    dayTotal = cur_day.Item2;

                // Footer totals use the bold font, like the header's day numbers.
                tableRow2.Cells.Add(new XRTableCell
                {
                    Text = dayTotal.ToString(),
                    TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter,
                    Borders = DevExpress.XtraPrinting.BorderSide.All,
                    WidthF = periodWidth,
                    Font = _FormatTH
                });
            }

            footer_table.Rows.Add(tableRow2);
        }

        /// <summary>
        /// Handler for the report-level BeforePrint, attached in InitializeComponent. It can only
        /// hide the logo, never show it.
        /// </summary>
        private void AttendanceByDistrict_BeforePrint(object sender, PrintEventArgs e)
        {
            // hide logo if configured to do so
            bool? logoConfigValue = base.Parameters["ShowLogo"].Value as bool?;
            // Only an explicit false hides the logo. A null or non-bool value leaves it as the
            // constructor set it.
            if (logoConfigValue == false)
            {
                picLogo1.Visible = false;
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns objectDataSource1, before the base report is
        /// disposed.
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
        /// This is designer-maintained. The control names here are the ones the BeforePrint
        /// handlers look up by string, and the detail rows are sorted by program order, then last
        /// name, then first name.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Detail = new DetailBand();
            this.TotalsTable = new XRTable();
            this.xrTableRow3 = new XRTableRow();
            this.xrTableCell7 = new XRTableCell();
            this.xrTableCell8 = new XRTableCell();
            this.xrTableCell9 = new XRTableCell();
            this.TotalLabel = new XRLabel();
            this.xrLabel11 = new XRLabel();
            this.xrLabel10 = new XRLabel();
            this.tableAttendanceBreakdown = new XRTable();
            this.xrTableRow2 = new XRTableRow();
            this.xrTableCell4 = new XRTableCell();
            this.xrTableCell5 = new XRTableCell();
            this.xrTableCell6 = new XRTableCell();
            this.xrLabel1 = new XRLabel();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.ReportHeader = new ReportHeaderBand();
            this.xrLabel6 = new XRLabel();
            this.xrLabel5 = new XRLabel();
            this.picLogo1 = new XRPictureBox();
            this.SchoolDistrict = new XRLabel();
            this.TotalsTableHeader = new XRTable();
            this.xrTableRow4 = new XRTableRow();
            this.xrTableCell10 = new XRTableCell();
            this.xrTableCell11 = new XRTableCell();
            this.xrTableCell12 = new XRTableCell();
            this.xrLabel4 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.xrLabel9 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.MonthLabel = new XRLabel();
            this.TableAttendanceBreakdownHeader = new XRTable();
            this.xrTableRow1 = new XRTableRow();
            this.xrTableCell1 = new XRTableCell();
            this.xrTableCell2 = new XRTableCell();
            this.xrTableCell3 = new XRTableCell();
            this.ReportFooter = new ReportFooterBand();
            this.TableAttendanceBreakdownFooter = new XRTable();
            this.xrTableRow5 = new XRTableRow();
            this.xrTableCell13 = new XRTableCell();
            this.xrTableCell14 = new XRTableCell();
            this.xrTableCell15 = new XRTableCell();
            ((System.ComponentModel.ISupportInitialize)(this.TotalsTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableAttendanceBreakdown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TotalsTableHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TableAttendanceBreakdownHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TableAttendanceBreakdownFooter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.TotalsTable,
            this.TotalLabel,
            this.xrLabel11,
            this.xrLabel10,
            this.tableAttendanceBreakdown,
            this.xrLabel1});
            this.Detail.HeightF = 25F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.SortFields.AddRange(new GroupField[] {
            new GroupField("ProgramOrder", XRColumnSortOrder.Ascending),
            new GroupField("StudentLastname", XRColumnSortOrder.Ascending),
            new GroupField("StudentFirstname", XRColumnSortOrder.Ascending)});
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.Detail.BeforePrint += new PrintEventHandler(this.Detail_BeforePrint);
            // 
            // TotalsTable
            // 
            this.TotalsTable.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.TotalsTable.Font = new Font("Arial", 8F);
            this.TotalsTable.LocationFloat = new DevExpress.Utils.PointFloat(312.2916F, 0F);
            this.TotalsTable.Name = "TotalsTable";
            this.TotalsTable.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TotalsTable.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow3});
            this.TotalsTable.SizeF = new SizeF(119.9998F, 25F);
            this.TotalsTable.StylePriority.UseBorders = false;
            this.TotalsTable.StylePriority.UseFont = false;
            this.TotalsTable.StylePriority.UsePadding = false;
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell7,
            this.xrTableCell8,
            this.xrTableCell9});
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.Weight = 1D;
            // 
            // xrTableCell7
            // 
            this.xrTableCell7.KeepTogether = true;
            this.xrTableCell7.Name = "xrTableCell7";
            this.xrTableCell7.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableCell7.StylePriority.UsePadding = false;
            this.xrTableCell7.StylePriority.UseTextAlignment = false;
            this.xrTableCell7.Text = "xrTableCell1";
            this.xrTableCell7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell7.Weight = 1D;
            // 
            // xrTableCell8
            // 
            this.xrTableCell8.Name = "xrTableCell8";
            this.xrTableCell8.StylePriority.UseTextAlignment = false;
            this.xrTableCell8.Text = "xrTableCell2";
            this.xrTableCell8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell8.Weight = 1D;
            // 
            // xrTableCell9
            // 
            this.xrTableCell9.CanShrink = true;
            this.xrTableCell9.Name = "xrTableCell9";
            this.xrTableCell9.StylePriority.UseTextAlignment = false;
            this.xrTableCell9.Text = "xrTableCell3";
            this.xrTableCell9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell9.Weight = 1.0405435638206595D;
            // 
            // TotalLabel
            // 
            this.TotalLabel.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.TotalLabel.Font = new Font("Arial", 8F);
            this.TotalLabel.LocationFloat = new DevExpress.Utils.PointFloat(267.7083F, 0F);
            this.TotalLabel.Name = "TotalLabel";
            this.TotalLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.TotalLabel.SizeF = new SizeF(44.58325F, 25F);
            this.TotalLabel.StylePriority.UseBorders = false;
            this.TotalLabel.StylePriority.UseFont = false;
            this.TotalLabel.StylePriority.UseTextAlignment = false;
            this.TotalLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel11
            // 
            this.xrLabel11.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrLabel11.Font = new Font("Arial", 7.5F);
            this.xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(207.2916F, 0F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel11.SizeF = new SizeF(60.41666F, 25F);
            this.xrLabel11.StylePriority.UseBorders = false;
            this.xrLabel11.StylePriority.UseFont = false;
            this.xrLabel11.StylePriority.UseTextAlignment = false;
            this.xrLabel11.Text = "[EnrollmentEndDate!M/d/yy]";
            this.xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel10
            // 
            this.xrLabel10.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrLabel10.Font = new Font("Arial", 7.5F);
            this.xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(146.875F, 0F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel10.SizeF = new SizeF(60.41666F, 25F);
            this.xrLabel10.StylePriority.UseBorders = false;
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.StylePriority.UseTextAlignment = false;
            this.xrLabel10.Text = "[EnrollmentStartDate!M/d/yy]";
            this.xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // tableAttendanceBreakdown
            // 
            this.tableAttendanceBreakdown.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.tableAttendanceBreakdown.Font = new Font("Arial", 8F);
            this.tableAttendanceBreakdown.LocationFloat = new DevExpress.Utils.PointFloat(432.2915F, 0F);
            this.tableAttendanceBreakdown.Name = "tableAttendanceBreakdown";
            this.tableAttendanceBreakdown.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.tableAttendanceBreakdown.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow2});
            this.tableAttendanceBreakdown.SizeF = new SizeF(392.7085F, 25F);
            this.tableAttendanceBreakdown.StylePriority.UseBorders = false;
            this.tableAttendanceBreakdown.StylePriority.UseFont = false;
            this.tableAttendanceBreakdown.StylePriority.UsePadding = false;
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell4,
            this.xrTableCell5,
            this.xrTableCell6});
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.Weight = 1D;
            // 
            // xrTableCell4
            // 
            this.xrTableCell4.KeepTogether = true;
            this.xrTableCell4.Name = "xrTableCell4";
            this.xrTableCell4.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableCell4.StylePriority.UsePadding = false;
            this.xrTableCell4.StylePriority.UseTextAlignment = false;
            this.xrTableCell4.Text = "xrTableCell1";
            this.xrTableCell4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell4.Weight = 1D;
            // 
            // xrTableCell5
            // 
            this.xrTableCell5.Name = "xrTableCell5";
            this.xrTableCell5.StylePriority.UseTextAlignment = false;
            this.xrTableCell5.Text = "xrTableCell2";
            this.xrTableCell5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell5.Weight = 1D;
            // 
            // xrTableCell6
            // 
            this.xrTableCell6.CanShrink = true;
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.StylePriority.UseTextAlignment = false;
            this.xrTableCell6.Text = "xrTableCell3";
            this.xrTableCell6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell6.Weight = 1.0405435638206595D;
            // 
            // xrLabel1
            // 
            this.xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrLabel1.CanGrow = false;
            this.xrLabel1.Font = new Font("Arial", 7.5F);
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel1.SizeF = new SizeF(146.875F, 25F);
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.Text = "[StudentName]";
            this.xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 22.91667F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 100F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance.AttendanceByDistrictQuery);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new XRControl[] {
            this.xrLabel6,
            this.xrLabel5,
            this.picLogo1,
            this.SchoolDistrict,
            this.TotalsTableHeader,
            this.xrLabel4,
            this.xrLabel2,
            this.xrLabel9,
            this.xrLabel8,
            this.xrLabel7,
            this.xrLabel3,
            this.MonthLabel,
            this.TableAttendanceBreakdownHeader});
            this.ReportHeader.HeightF = 197.0417F;
            this.ReportHeader.Name = "ReportHeader";
            this.ReportHeader.BeforePrint += new PrintEventHandler(this.ReportHeader_BeforePrint);
            // 
            // xrLabel6
            // 
            this.xrLabel6.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[SchoolAddressMultiLine]")});
            this.xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(315.7084F, 23F);
            this.xrLabel6.Multiline = true;
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel6.SizeF = new SizeF(334.2916F, 23F);
            this.xrLabel6.Text = "xrLabel6";
            // 
            // xrLabel5
            // 
            this.xrLabel5.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[SchoolName]")});
            this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(315.7084F, 0F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel5.SizeF = new SizeF(334.2916F, 23F);
            this.xrLabel5.Text = "xrLabel5";
            // 
            // picLogo1
            // 
            this.picLogo1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.picLogo1.Name = "picLogo1";
            this.picLogo1.SizeF = new SizeF(315.7084F, 106.5F);
            this.picLogo1.Visible = false;
            // 
            // SchoolDistrict
            // 
            this.SchoolDistrict.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[SchoolDistrictTitle]")});
            this.SchoolDistrict.LocationFloat = new DevExpress.Utils.PointFloat(650.0001F, 0F);
            this.SchoolDistrict.Name = "SchoolDistrict";
            this.SchoolDistrict.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.SchoolDistrict.SizeF = new SizeF(174.9999F, 23F);
            this.SchoolDistrict.StylePriority.UseTextAlignment = false;
            this.SchoolDistrict.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.SchoolDistrict.TextFormatString = "For District: {0}";
            // 
            // TotalsTableHeader
            // 
            this.TotalsTableHeader.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.TotalsTableHeader.Font = new Font("Arial", 8F);
            this.TotalsTableHeader.LocationFloat = new DevExpress.Utils.PointFloat(312.2916F, 176.125F);
            this.TotalsTableHeader.Name = "TotalsTableHeader";
            this.TotalsTableHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TotalsTableHeader.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow4});
            this.TotalsTableHeader.SizeF = new SizeF(119.9999F, 20.91665F);
            this.TotalsTableHeader.StylePriority.UseBorders = false;
            this.TotalsTableHeader.StylePriority.UseFont = false;
            this.TotalsTableHeader.StylePriority.UsePadding = false;
            // 
            // xrTableRow4
            // 
            this.xrTableRow4.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell10,
            this.xrTableCell11,
            this.xrTableCell12});
            this.xrTableRow4.Name = "xrTableRow4";
            this.xrTableRow4.Weight = 1D;
            // 
            // xrTableCell10
            // 
            this.xrTableCell10.KeepTogether = true;
            this.xrTableCell10.Name = "xrTableCell10";
            this.xrTableCell10.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableCell10.StylePriority.UsePadding = false;
            this.xrTableCell10.StylePriority.UseTextAlignment = false;
            this.xrTableCell10.Text = "xrTableCell1";
            this.xrTableCell10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell10.Weight = 1D;
            // 
            // xrTableCell11
            // 
            this.xrTableCell11.Name = "xrTableCell11";
            this.xrTableCell11.StylePriority.UseTextAlignment = false;
            this.xrTableCell11.Text = "xrTableCell2";
            this.xrTableCell11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell11.Weight = 1D;
            // 
            // xrTableCell12
            // 
            this.xrTableCell12.CanShrink = true;
            this.xrTableCell12.Name = "xrTableCell12";
            this.xrTableCell12.StylePriority.UseTextAlignment = false;
            this.xrTableCell12.Text = "xrTableCell3";
            this.xrTableCell12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell12.Weight = 1.0405435638206595D;
            // 
            // xrLabel4
            // 
            this.xrLabel4.ExpressionBindings.AddRange(new ExpressionBinding[] {
            new ExpressionBinding("BeforePrint", "Text", "[AttendanceAbbreviationKey]")});
            this.xrLabel4.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 132.375F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel4.SizeF = new SizeF(650.0001F, 18.83332F);
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel2
            // 
            this.xrLabel2.Font = new Font("Arial Narrow", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 109.375F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.SizeF = new SizeF(650F, 23F);
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.Text = "Attendance [TermTitle]";
            // 
            // xrLabel9
            // 
            this.xrLabel9.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrLabel9.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(267.7083F, 176.125F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel9.SizeF = new SizeF(44.58325F, 20.91665F);
            this.xrLabel9.StylePriority.UseBorders = false;
            this.xrLabel9.StylePriority.UseFont = false;
            this.xrLabel9.StylePriority.UseTextAlignment = false;
            this.xrLabel9.Text = "TOTAL";
            this.xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel8
            // 
            this.xrLabel8.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrLabel8.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(207.2916F, 176.125F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel8.SizeF = new SizeF(60.41667F, 20.91665F);
            this.xrLabel8.StylePriority.UseBorders = false;
            this.xrLabel8.StylePriority.UseFont = false;
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            this.xrLabel8.Text = "End Date";
            this.xrLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel7
            // 
            this.xrLabel7.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrLabel7.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(146.875F, 176.125F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel7.SizeF = new SizeF(60.41666F, 20.91665F);
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UseFont = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.Text = "Start Date";
            this.xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel3
            // 
            this.xrLabel3.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrLabel3.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 176.125F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel3.SizeF = new SizeF(146.875F, 20.91665F);
            this.xrLabel3.StylePriority.UseBorders = false;
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.Text = "Student";
            this.xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // MonthLabel
            // 
            this.MonthLabel.BackColor = Color.SkyBlue;
            this.MonthLabel.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.MonthLabel.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.MonthLabel.LocationFloat = new DevExpress.Utils.PointFloat(432.2915F, 157.2917F);
            this.MonthLabel.Name = "MonthLabel";
            this.MonthLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.MonthLabel.SizeF = new SizeF(392.7085F, 18.83332F);
            this.MonthLabel.StylePriority.UseBackColor = false;
            this.MonthLabel.StylePriority.UseBorders = false;
            this.MonthLabel.StylePriority.UseFont = false;
            this.MonthLabel.StylePriority.UseTextAlignment = false;
            this.MonthLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // TableAttendanceBreakdownHeader
            // 
            this.TableAttendanceBreakdownHeader.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.TableAttendanceBreakdownHeader.Font = new Font("Arial", 8F);
            this.TableAttendanceBreakdownHeader.LocationFloat = new DevExpress.Utils.PointFloat(432.2915F, 176.125F);
            this.TableAttendanceBreakdownHeader.Name = "TableAttendanceBreakdownHeader";
            this.TableAttendanceBreakdownHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TableAttendanceBreakdownHeader.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow1});
            this.TableAttendanceBreakdownHeader.SizeF = new SizeF(392.7085F, 20.91665F);
            this.TableAttendanceBreakdownHeader.StylePriority.UseBorders = false;
            this.TableAttendanceBreakdownHeader.StylePriority.UseFont = false;
            this.TableAttendanceBreakdownHeader.StylePriority.UsePadding = false;
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell1,
            this.xrTableCell2,
            this.xrTableCell3});
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Weight = 1D;
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.KeepTogether = true;
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableCell1.StylePriority.UsePadding = false;
            this.xrTableCell1.StylePriority.UseTextAlignment = false;
            this.xrTableCell1.Text = "xrTableCell1";
            this.xrTableCell1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell1.Weight = 1D;
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.StylePriority.UseTextAlignment = false;
            this.xrTableCell2.Text = "xrTableCell2";
            this.xrTableCell2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell2.Weight = 1D;
            // 
            // xrTableCell3
            // 
            this.xrTableCell3.CanShrink = true;
            this.xrTableCell3.Name = "xrTableCell3";
            this.xrTableCell3.StylePriority.UseTextAlignment = false;
            this.xrTableCell3.Text = "xrTableCell3";
            this.xrTableCell3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell3.Weight = 1.0405435638206595D;
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new XRControl[] {
            this.TableAttendanceBreakdownFooter});
            this.ReportFooter.HeightF = 25F;
            this.ReportFooter.Name = "ReportFooter";
            this.ReportFooter.BeforePrint += new PrintEventHandler(this.ReportFooter_BeforePrint);
            // 
            // TableAttendanceBreakdownFooter
            // 
            this.TableAttendanceBreakdownFooter.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.TableAttendanceBreakdownFooter.Font = new Font("Arial", 8F);
            this.TableAttendanceBreakdownFooter.LocationFloat = new DevExpress.Utils.PointFloat(432.2916F, 0F);
            this.TableAttendanceBreakdownFooter.Name = "TableAttendanceBreakdownFooter";
            this.TableAttendanceBreakdownFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TableAttendanceBreakdownFooter.Rows.AddRange(new XRTableRow[] {
            this.xrTableRow5});
            this.TableAttendanceBreakdownFooter.SizeF = new SizeF(392.7085F, 25F);
            this.TableAttendanceBreakdownFooter.StylePriority.UseBorders = false;
            this.TableAttendanceBreakdownFooter.StylePriority.UseFont = false;
            this.TableAttendanceBreakdownFooter.StylePriority.UsePadding = false;
            // 
            // xrTableRow5
            // 
            this.xrTableRow5.Cells.AddRange(new XRTableCell[] {
            this.xrTableCell13,
            this.xrTableCell14,
            this.xrTableCell15});
            this.xrTableRow5.Name = "xrTableRow5";
            this.xrTableRow5.Weight = 1D;
            // 
            // xrTableCell13
            // 
            this.xrTableCell13.KeepTogether = true;
            this.xrTableCell13.Name = "xrTableCell13";
            this.xrTableCell13.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableCell13.StylePriority.UsePadding = false;
            this.xrTableCell13.StylePriority.UseTextAlignment = false;
            this.xrTableCell13.Text = "xrTableCell1";
            this.xrTableCell13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell13.Weight = 1D;
            // 
            // xrTableCell14
            // 
            this.xrTableCell14.Name = "xrTableCell14";
            this.xrTableCell14.StylePriority.UseTextAlignment = false;
            this.xrTableCell14.Text = "xrTableCell2";
            this.xrTableCell14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell14.Weight = 1D;
            // 
            // xrTableCell15
            // 
            this.xrTableCell15.CanShrink = true;
            this.xrTableCell15.Name = "xrTableCell15";
            this.xrTableCell15.StylePriority.UseTextAlignment = false;
            this.xrTableCell15.Text = "xrTableCell3";
            this.xrTableCell15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell15.Weight = 1.0405435638206595D;
            // 
            // AttendanceByDistrict
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.ReportHeader,
            this.ReportFooter});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Margins = new Margins(15, 10, 23, 100);
            this.Version = "17.2";
            this.BeforePrint += new PrintEventHandler(this.AttendanceByDistrict_BeforePrint);
            ((System.ComponentModel.ISupportInitialize)(this.TotalsTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableAttendanceBreakdown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TotalsTableHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TableAttendanceBreakdownHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TableAttendanceBreakdownFooter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
