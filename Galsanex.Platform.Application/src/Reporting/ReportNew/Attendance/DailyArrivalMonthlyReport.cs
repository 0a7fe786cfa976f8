/*
 * Defines a report whose parameter metadata (pick lists, a radio group, enable rules, defaults,
 * help text and display names) is exposed through overridden properties, and whose detail band
 * builds an attendance grid at print time. The designer layout supplies the labels, the legend
 * label bound to the LegendText parameter and an XRTable named tableGrid. Init registers the
 * parameters that the maps below and Detail_BeforePrint refer to by name. For each ForMonthly
 * record, Detail_BeforePrint replaces the table's rows with a header row of day columns and one
 * row of blank cells per student.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance;
using Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories;
using Galsanex.Platform.Application.Reporting.ReportNew;
using System.Data;
using Galsanex.Platform.Application.ClientSettings;


namespace Galsanex.Platform.Application.Reporting.ReportNew.Attendance
{
    public partial class DailyArrivalMonthlyReport : DevExpressReportWrapper
    {
        /// <summary>
        /// A new ForMonthly is returned on every read; this is the same type the designer binds as
        /// the report's data source, and Detail_BeforePrint casts each current row to it.
        /// </summary>
        public override IReportDatasource ReportDatasource
        {
            get { return new ForMonthly(); }
        }
        public DailyArrivalMonthlyReport()
        {
            // The designed layout is built first and the parameters are added after it; both must
            // exist before printing, because the legend label and the HideStudentBirthday rule
            // refer to parameters by name.
            InitializeComponent();
            Init();
        }

        private void Init()
        {

            // Parameter names here are the keys used by Hidden, the nice-name, pick-list, radio,
            // data-awareness, help and initial-value maps, and by the Parameters lookups in
            // Detail_BeforePrint, so renaming one means renaming it everywhere.
            // ShowStudentBirthday, ShowDayOfWeek and LegendText are the only ones without Visible
            // = false.
            this.Parameters.AddRange(
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "ShowStudentBirthday",
                    Type = typeof(System.Boolean)

                },

                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "TermID",
                    Visible = false,
                    Type = typeof(System.String)

                },

                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "ChooseProgramType",
                    Visible = false,
                    Type = typeof(System.String)

                },

                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "ProgramID",
                    Visible = false,
                    Type = typeof(System.String)

                },

                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "ProgramGroupID",
                    Visible = false,
                    Type = typeof(System.String)

                },

                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "StartProgramID",
                    Visible = false,
                    Type = typeof(System.String)

                },

                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "EndProgramID",
                    Visible = false,
                    Type = typeof(System.String)

                },

                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "Month",
                    Visible = false,
                    Type = typeof(System.String)

                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "ShowDayOfWeek",
                    Type = typeof(System.Boolean)

                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "LegendText",
                    Type = typeof(System.String)

                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "ShowAttritionStudents",
                    Visible = false,
                    Type = typeof(System.Boolean)

                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "IncludeDoNotPublish",
                    Visible = false,
                    Type = typeof(System.Boolean)

                });

        }

        /// <summary>
        /// Only IncludeDoNotPublish is listed, and InitialValues sets it to true.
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
        /// <summary>
        /// Access is tied to the "VIEW" right on the Attendance type.
        /// </summary>
        public override ViewSecurity SecureWith
        {
            get
            {
                return new ViewSecurity(typeof(Galsanex.Platform.Application.Attendance), "VIEW");
            }
        }

        /// <summary>
        /// Display names are given only for LegendText and ShowAttritionStudents.
        /// </summary>
        public override Dictionary<string, string> PropertyNiceNameMap
        {
            get
            {
                return new Dictionary<string, string>()
                {
                    { "LegendText","Legend"},
                    { "ShowAttritionStudents","Include Attrition (e.g., Withdrawn/Left) Students"},
                };
            }
        }
        /// <summary>
        /// StartProgramID and EndProgramID share the program pick list with ProgramID, and Month
        /// uses MonthsPickList; the boolean and text parameters have no pick list.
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
                map.Add("Month", typeof(MonthsPickList));
                return map;
            }
        }

        /// <summary>
        /// The ChooseProgramType options come from ProgramChoiceWithRangePickList, called with a
        /// null argument each time this property is read.
        /// </summary>
        public override Dictionary<string, List<PickListItem>> RadioGroups
        {
            get
            {
                return new Dictionary<string, List<PickListItem>>()
                {
                    {
                        "ChooseProgramType", new ProgramChoiceWithRangePickList().GetItems(null)
                    }
                };
            }
        }

        /// <summary>
        /// Each program selector is tied to one ChooseProgramType value: "By Program Group" enables
        /// ProgramGroupID, "By Program" enables ProgramID, and "By Range" enables both
        /// StartProgramID and EndProgramID. With the initial value "By Program", only ProgramID
        /// meets its condition at first.
        /// </summary>
        public override Dictionary<string, DataAwareChangeConfiguration> DataAwareness
        {
            get
            {
                return new Dictionary<string, DataAwareChangeConfiguration>()
                {
                    {
                        "ProgramGroupID", new DataAwareChangeConfiguration()
                        {
                            Type=DataAwareChangeTypeEnum.EnabledWhenOther,
                            PropertyName="ChooseProgramType",
                            Value="By Program Group"

                        }
                    },


                    {
                        "ProgramID", new DataAwareChangeConfiguration()
                        {
                            Type=DataAwareChangeTypeEnum.EnabledWhenOther,
                            PropertyName="ChooseProgramType",
                            Value="By Program"

                        }
                    },

                    {
                        "StartProgramID", new DataAwareChangeConfiguration()
                        {
                            Type=DataAwareChangeTypeEnum.EnabledWhenOther,
                            PropertyName="ChooseProgramType",
                            Value="By Range"

                        }
                    },
                    {
                        "EndProgramID", new DataAwareChangeConfiguration()
                        {
                            Type=DataAwareChangeTypeEnum.EnabledWhenOther,
                            PropertyName="ChooseProgramType",
                            Value="By Range"

                        }
                    }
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

        /// <summary>
        /// Help text is supplied for ShowAttritionStudents only.
        /// </summary>
        public override Dictionary<string, string> PropertyHelpText
        {
            get
            {
                return new Dictionary<string, string>()
                {
                    {"ShowAttritionStudents","When this option is checked, reports for attrition students will be printed. For example, if you marked students as withdrawn or expelled before they completed a term, then this option will print reports for those students. If you want to print reports for all students even if they withdrew or left before completing the term or academic year, then check this option."},
                    
                };
            }
        }

        /// <summary>
        /// The LegendText default is what xrLabel25 prints through its [Parameters.LegendText]
        /// text, and it explains the marks A, I, T and √. With the boolean defaults of false, the
        /// grid starts without birthdays or weekday lines.
        /// </summary>
        public override Dictionary<string, object> InitialValues
        {
            get
            {
                return new Dictionary<string, object>()
                {
                     { "TermID", CurrentTerm.GetOtherOrValue()},
                    { "ChooseProgramType","By Program" },
                    { "ShowStudentBirthday", false },
                    { "ShowDayOfWeek", false },
                    { "LegendText", "Legend: A=Unknown absence; I=Informed absence; T=Timeliness; √ = Present" },
                    {"ShowAttritionStudents", false },
                    { "IncludeDoNotPublish",true}

                };
            }
        }

        /// <summary>
        /// Runs before each detail band prints, once per data record, and rebuilds the shared table
        /// from nothing each time.
        /// </summary>
        private void Detail_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var band = sender as DevExpress.XtraReports.UI.DetailBand;
            var table = band.FindControl("tableGrid", true) as DevExpress.XtraReports.UI.XRTable;
            // The same XRTable instance serves every record, so clearing is what stops one
            // record's rows from piling onto the next; it also removes the placeholder row made in
            // the designer.
            table.Rows.Clear();
            var row = GetCurrentRow();
            // With no current record, the table is left with no rows and its borders are not set.
            if (row == null)
                return;
            table.BorderWidth = 1.0f;
            table.Borders = DevExpress.XtraPrinting.BorderSide.All;
            var macrow = row as ForMonthly;
            // At most 23 school days become columns, taken in the order SchoolDays returns them;
            // the header loop then sorts those days by Date.
            List<SchoolDay.Full> days = macrow.SchoolDays.Take(23).ToList();
            var students = macrow.Students;

            // Width of the first column, which holds student names.
            int fixedWidth = 200;
            var paddingLeft = new DevExpress.XtraPrinting.PaddingInfo() { Left = 3, Top = 3, Bottom = 3, Right = 3 };
            var paddingNone = new DevExpress.XtraPrinting.PaddingInfo() { Left = 3, Top = 3, Bottom = 3, Right = 3 };
            var paddingHeaderInline = new DevExpress.XtraPrinting.PaddingInfo()
            {
                Left = 25,
                Top = 3,
                Right = 3,
                Bottom = 3
            };
            var paddingHeader = new DevExpress.XtraPrinting.PaddingInfo()
            {
                Left = 10,
                Top = 3,
                Right = 3,
                Bottom = 3,
            };
            // Convert.ToBoolean turns a null parameter value into false, so an unset option
            // behaves as unchecked.
            bool showBirthday = Convert.ToBoolean(Parameters["ShowStudentBirthday"].Value);
            bool showDayOfWeek = Convert.ToBoolean(Parameters["ShowDayOfWeek"].Value);
            // The day columns share the width left after the name column. For example, the
            // designer width of 1000 minus 200 leaves 800, so 23 days give about 34.78 each and 20
            // days give 40.
            float totalWidth = table.WidthF;
            float remainingWidth = totalWidth - fixedWidth;
            float dayColumnWidth = remainingWidth / days.Count;
            // Arial 8 matches the MiniText style used by the table; the bold copy is for the
            // header cells.
            var miniFont = new Font(new FontFamily("Arial"), 8);
            var miniFontBold = new Font(miniFont, FontStyle.Bold);
            var headerRow = new DevExpress.XtraReports.UI.XRTableRow();
            headerRow.Cells.Add(new DevExpress.XtraReports.UI.XRTableCell()
            {
                Text = "Student Name",
                WidthF = fixedWidth,
                Padding = paddingHeader,
                Font = miniFontBold
            });
            // Each column header shows the abbreviated month and the two-digit day.
            foreach (var day in days.OrderBy(x => x.Date))
            {
                var conv = Convert.ToDateTime(day.Date);

                // With ShowDayOfWeek set, the pattern adds a line break and the abbreviated
                // weekday, and Multiline lets that second line render inside the cell.
                if (showDayOfWeek == true)
                {
                    headerRow.Cells.Add(new DevExpress.XtraReports.UI.XRTableCell()
                    {
                        Text = string.Format("{0:MMM dd\nddd}", conv),
                        WidthF = dayColumnWidth,
                        Padding = paddingHeader,
                        Font = miniFontBold,
                        Multiline = true

                    });
                }
                else {
                    headerRow.Cells.Add(new DevExpress.XtraReports.UI.XRTableCell()
                    {
                        Text = string.Format("{0:MMM dd}", conv),
                        WidthF = dayColumnWidth,
                        Padding = paddingHeader,
                        Font = miniFontBold
                        

                    });

                }


            }

            table.Rows.Add(headerRow);

            // One row per student, in the order the record's Students list holds them.
            foreach (var student in students)
            {
                var detailRow = new DevExpress.XtraReports.UI.XRTableRow();
                // The name is written first name then last name. A short date in parentheses is
                // appended only when ShowStudentBirthday is true and StudentDob has a value; for
                // example, with the option on and no birth date stored, only the name prints.
                detailRow.Cells.Add(new DevExpress.XtraReports.UI.XRTableCell()
                {
                    Text = string.Format("{0} {1}{2}", student.StudentFirstName,
                    student.StudentLastName, showBirthday == true && student.StudentDob.HasValue ? string.Format(" ({0:d})", student.StudentDob) : ""),
                    WidthF = fixedWidth,
                    Padding = paddingHeader
                });
                foreach (var day in days)
                {
                    // Each student gets one cell per day holding only a space, so the printed grid
                    // has an empty box for every student and day, read against the legend label.
                    detailRow.Cells.Add(new DevExpress.XtraReports.UI.XRTableCell()
                    {
                        Text = " ",
                        WidthF = dayColumnWidth,
                        Padding = paddingLeft,
                        Font = miniFont
                    });
                }
                table.Rows.Add(detailRow);

            }



        }
    }
}
