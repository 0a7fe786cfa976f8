/*
 * Builds an attendance-hours report that is offered as a spreadsheet export, and sets up the
 * hidden filter parameters, pick lists, defaults and radio-group links its input form uses. The
 * constructor registers the parameters, and the property overrides tell the host how to label,
 * prefill and couple them. GetExportBuilder takes the query results for each program, in
 * ProgramOrder. For each program it writes one grid of status-group rows and one grid of status
 * rows. Each grid has one column per student, and all rows are sorted by student name so the
 * amounts line up under the headers.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Excel.Lib;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Attendance
{
    /// <summary>
    /// Report whose data comes from AttendanceHoursForProgramQuery and whose main output is the
    /// builder from GetExportBuilder rather than a printed preview.
    /// </summary>
    public class CanadianAttendanceHoursReport : DevExpressReportWrapper
    {
        /// <summary>
        /// Each read returns a new query object, so callers should not expect state kept between
        /// reads.
        /// </summary>
        public override IReportDatasource ReportDatasource
        {
            get
            {
                return new AttendanceHoursForProgramQuery();
            }
        }

        public override bool CanExportToExcel
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Always true, which together with CanExportToExcel makes export the way to get this
        /// report's output.
        /// </summary>
        public override bool HidePreviewButon
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Expects ObjectData to be a List of AttendanceHoursForProgramQuery and returns one
        /// builder holding every program's sections one after another.
        /// </summary>
        public override LantaDexBuilder GetExportBuilder(object ObjectData)
        {
            var data = (ObjectData as List<AttendanceHoursForProgramQuery>);

            LantaDexBuilder builder = new LantaDexBuilder("AttendanceHoursCanadian");

            // Programs are written in ascending ProgramOrder, whatever order the list arrived in.
            var orderedData = data.OrderBy(x => x.ProgramOrder);
            foreach (var AttendanceHoursForProgram in orderedData)
            {
                // The groups section is written only when there is at least one group entry.
                if (AttendanceHoursForProgram.Groups != null && AttendanceHoursForProgram.Groups.Count > 0)
                {
                    // The student columns are taken from the first group entry alone, so the
                    // columns line up only if every entry in Groups lists the same students.
                    var group = AttendanceHoursForProgram.Groups.FirstOrDefault();

                    // An empty first group means continue, which skips this program's statuses
                    // section and its trailing blank row as well.
                    if (group.Students == null || group.Students.Count == 0)
                        continue;

                    var headers = new List<string>() { "Program", "Academic School Year", "Arrival Attendance Status Group", "Attendance Status" };



                    // For example, students named Bea and Ali give the headers Program, Academic
                    // School Year, Arrival Attendance Status Group, Attendance Status, Ali, Bea.
                    var studentNames = group.Students.Select(x => x.StudentName).OrderBy(x => x).ToList();



                    headers.AddRange(studentNames);

                    builder.AddHeaderRow(headers.ToArray());

                    foreach (var data1 in AttendanceHoursForProgram.Groups)
                    {
                        // The four fixed cells match the four fixed headers before the student
                        // columns start.
                        var row = new List<LantaDexCell>() { new LantaDexCell(data1.ProgramTitle), new LantaDexCell(data1.SuperTermTitle), new LantaDexCell(data1.ArrivalStatusGroupTitle), new LantaDexCell(data1.ArrivalStatusTitle) };

                        // Sorting by the same key as the headers puts Ali's amount fifth and Bea's
                        // sixth in the example above.
                        foreach (var sData in data1.Students.OrderBy(x => x.StudentName))
                        {

                            row.Add(new LantaDexCell(sData.Amount));


                        }

                        builder.AddRow(row.ToArray());
                    }
                }

                // Runs even when the groups section was not written, as long as there are status
                // entries.
                if (AttendanceHoursForProgram.Statuses != null && AttendanceHoursForProgram.Statuses.Count > 0)
                {
                    // A blank row separates the statuses grid from whatever was written before it.
                    builder.AddEmptyRow();

                    var group = AttendanceHoursForProgram.Statuses.FirstOrDefault();

                    // As with groups, an empty first entry stops all further output for this
                    // program, including the closing blank row.
                    if (group.Students == null || group.Students.Count == 0)
                        continue;

                    // The second grid has its own header row because its four fixed columns differ
                    // from the groups grid.
                    var headers = new List<string>() { "Program", "Category", "Attendance Status Groups & Statuses", "Days or Hours" };

                    var studentNames = group.Students.Select(x => x.StudentName).OrderBy(x => x).ToList();

                    headers.AddRange(studentNames);

                    builder.AddHeaderRow(headers.ToArray());

                    foreach (var data1 in AttendanceHoursForProgram.Statuses)
                    {
                        // Each row lists the program, category, description and days-or-hours,
                        // then one amount per student in name order.
                        var row = new List<LantaDexCell>() { new LantaDexCell(data1.ProgramTitle), new LantaDexCell(data1.Category), new LantaDexCell(data1.ArrivalStatusGroupsAndStatusesDescription), new LantaDexCell(data1.DaysOrHours) };

                        foreach (var sData in data1.Students.OrderBy(x => x.StudentName))
                        {
                            row.Add(new LantaDexCell(sData.Amount));

                        }

                        builder.AddRow(row.ToArray());
                    }
                }

           
                // Leaves a blank row after each program that reaches this point, so the next
                // program's grids start apart from this one.
                builder.AddEmptyRow();


            }


            return builder;
        }


        /// <summary>
        /// Parameters must be added when the report is built so the form and the query can find
        /// them by name.
        /// </summary>
        public CanadianAttendanceHoursReport() : base()
        {
            Init();
        }

        private void Init()
        {
            // All ten parameters are hidden, and their names match the keys used in the pick list,
            // default value and data-awareness maps below. The dates are nullable DateTime and the
            // rest are strings.
            this.Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[] {
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ChooseTermType",
                Visible = false,
                Type = typeof(string)
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "SuperTermID",
                Visible = false,
                Type = typeof(string)
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "TermID",
                Visible = false,
                Type = typeof(string)
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ChooseProgramType",
                Visible = false,
                Type = typeof(string)
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ProgramID",
                Visible = false,
                Type = typeof(string)
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ProgramGroupID",
                Visible = false,
                Type = typeof(string)
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "StartProgramID",
                Visible = false,
                Type = typeof(string)
            },
            new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "EndProgramID",
                Visible = false,
                Type = typeof(string)
            },
            new DevExpress.XtraReports.Parameters.Parameter() {
                Name = "StartDate",
                Visible = false,
                Type = typeof(System.DateTime?)
            },new DevExpress.XtraReports.Parameters.Parameter() {
                Name = "EndDate",
                Visible = false,
                Type = typeof(System.DateTime?)
            } });
        }

        public override ViewSecurity SecureWith
        {
            get
            {
                // Reading the report needs VIEW permission on the Attendance type.
                return new ViewSecurity(typeof(Galsanex.Platform.Application.Attendance), "VIEW");
            }
        }

        /// <summary>
        /// The single-program, range start and range end fields all share the program pick list,
        /// while the group, academic year and term fields each use their own.
        /// </summary>
        public override Dictionary<string, System.Type> PropertyPickListMap
        {
            get
            {
                var PickListMap = new Dictionary<string, System.Type>();
                PickListMap.Add("ProgramGroupID", typeof(ProgramGroup.ProgramGroupPickList));
                PickListMap.Add("ProgramID", typeof(Program.ProgramPickList));
                PickListMap.Add("StartProgramID", typeof(Program.ProgramPickList));
                PickListMap.Add("EndProgramID", typeof(Program.ProgramPickList));
                PickListMap.Add("SuperTermID", typeof(SuperTerm.SuperTermPickList));
                PickListMap.Add("TermID", typeof(Term.TermPickList));
                return PickListMap;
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
        /// Only these two fields get custom labels, and the rest keep their names.
        /// </summary>
        public override Dictionary<string, string> PropertyNiceNameMap
        {
            get
            {
                return new Dictionary<string, string>() {
                    { "SuperTermID", "Academic Year" },
                    { "ShowAttritionStudents", "Include Attrition (e.g., Withdrawn/Left) Students" }
                };
            }
        }

        public override Dictionary<string, string> PropertyHelpText
        {
            get
            {
                return new Dictionary<string, string>() {
                    { "ShowAttritionStudents", "When this option is checked, reports for attrition students will be printed. For example, if you marked students as withdrawn or expelled before they completed a term, then this option will print reports for those students. If you want to print reports for all students even if they withdrew or left before completing the term or academic year, then check this option." }
            };
            }
        }

        public override Dictionary<string, object> InitialValues
        {
            get
            {
                // StartDate defaults to the begin date of the current academic year, or null when
                // none is set, and EndDate defaults to now. The form opens on a single term and a
                // single program.
                return new Dictionary<string, object> {
                    { "DisplayStyle", "Standard" },
                    { "TermID", CurrentTerm.GetOtherOrValue() },
                    { "ChooseProgramType", "By Program" },
                    { "ChooseTermType", "By Term" },
                    { "SuperTermID", CurrentSuperTerm.GetValue() },
                    { "ShowAttritionStudents", false },
                    { "StartDate", CurrentSuperTerm.GetValue() != null ? SuperTerm.App.GetFull(CurrentSuperTerm.GetValue().Value).BeginDate : null },
                    { "EndDate", System.DateTime.Now }
                };
            }
        }

        /// <summary>
        /// These two radio groups choose how the term and program filters apply. ChooseProgramType
        /// also offers a range.
        /// </summary>
        public override Dictionary<string, List<PickListItem>> RadioGroups
        {
            get
            {
                return new Dictionary<string, List<PickListItem>>() {
                    { "ChooseProgramType", new ProgramChoiceWithRangePickList().GetItems() },
                    { "ChooseTermType", new TermChoicePickList().GetItems() }
                };
            }
        }

        public override Dictionary<string, DataAwareChangeConfiguration> DataAwareness
        {
            get
            {
                // Picking a value in a field moves its radio group to the matching choice. For
                // example, setting StartProgramID or EndProgramID selects By Range, and setting
                // SuperTermID selects By Academic Year.
                return new Dictionary<string, DataAwareChangeConfiguration>() {
                    { "ProgramGroupID", new DataAwareChangeConfiguration() {Type = DataAwareChangeTypeEnum.ChangePropertyValue, PropertyName = "ChooseProgramType", Value = "By Program Group"} },
                    { "ProgramID", new DataAwareChangeConfiguration() {Type = DataAwareChangeTypeEnum.ChangePropertyValue, PropertyName = "ChooseProgramType", Value = "By Program"} },
                    { "StartProgramID", new DataAwareChangeConfiguration() {Type = DataAwareChangeTypeEnum.ChangePropertyValue, PropertyName = "ChooseProgramType", Value = "By Range"} },
                    { "EndProgramID", new DataAwareChangeConfiguration() {Type = DataAwareChangeTypeEnum.ChangePropertyValue, PropertyName = "ChooseProgramType", Value = "By Range"} },
                    { "TermID", new DataAwareChangeConfiguration() {Type = DataAwareChangeTypeEnum.ChangePropertyValue, PropertyName = "ChooseTermType", Value = "By Term"} },
                    { "SuperTermID", new DataAwareChangeConfiguration() {Type = DataAwareChangeTypeEnum.ChangePropertyValue, PropertyName = "ChooseTermType", Value = "By Academic Year"} }
                };
            }
        }
    }
}
