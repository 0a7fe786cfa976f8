/*
 * Produces the course schedule report, in which the class is both the datasource and its row type.
 * ValidateParameters requires a term and a program. Run then joins the term-program link,
 * enrollments, admissions, students, persons, registrations and courses in one database query. It
 * fills department and class-of details from lists loaded into memory and sorts the rows by
 * student name, department order and course title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Courses
{
    /// <summary>
    /// Datasource for the course schedule report; each instance is one output row and the nested
    /// Parameters holds the inputs.
    /// </summary>
    public class CourseScheduleQuery : GalsanexReportDatasourceBase<CourseScheduleQuery.Parameters, CourseScheduleQuery>
    {
        /// <summary>
        /// Run filters on all three; AdmissionID is optional and narrows the report to one
        /// admission.
        /// </summary>
        public class Parameters
        {           
            public Guid? GatherTermID { get; set; }
            public Guid? RunForProgramID { get; set; }
            public Guid? AdmissionID { get; set; }
        }

        /// <summary>
        /// Term and program are both required. Every missing one is reported, each keyed by its
        /// property name. AdmissionID is not checked.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(CourseScheduleQuery.Parameters Parameters)
        {
            var Collection = ValidationResultCollection.Success;

            if (!Parameters.GatherTermID.HasValue)
            {
                Collection.AddResult(nameof(Parameters.GatherTermID), "Please provide a term");
            }
            if (!Parameters.RunForProgramID.HasValue)
            {
                Collection.AddResult(nameof(Parameters.RunForProgramID), "Please provide a program");
            }

            return Collection;
        }

        /// <summary>
        /// One row per class each student enrolled in the term and program is registered in (only
        /// the given admission's when AdmissionID is set), with the school's name and address.
        /// </summary>
        public override List<CourseScheduleQuery> Run(CourseScheduleQuery.Parameters Parameters)
        {
            // School name and address are read once and copied onto every row.
            var school = ClientSettings.CompanyName.GetValue();
            var schoolAddress = Common.Lib.Helpers.AddressHelper.MakeAddressForReportNoCrLf(ClientSettings.CompanyAddressLine1.GetValue(), ClientSettings.CompanyAddressLine2.GetValue(),
                ClientSettings.CompanyCity.GetValue(), ClientSettings.CompanyState.GetValue(), ClientSettings.CompanyZipCode.GetValue(), null);
            using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
            {
                // All joins are inner joins: a student with no registrations, or whose person or
                // course row is missing, produces no row, and a student registered in four classes
                // produces four rows. The AdmissionID test passes every enrollment when
                // AdmissionID is null.
                var rows = (from tjp in ctx.tw_TermJoinPrograms
                            where tjp.TermID == Parameters.GatherTermID && tjp.ProgramID == Parameters.RunForProgramID
                            join t in ctx.tw_Terms on tjp.TermID equals t.TermID
                            join p in ctx.tw_Programs on tjp.ProgramID equals p.ProgramID
                            join e in ctx.tw_Enrollments on tjp.TermJoinProgramID equals e.TermJoinProgramID
                            where !Parameters.AdmissionID.HasValue || e.AdmissionID == Parameters.AdmissionID
                            join a in ctx.tw_Admissions on e.AdmissionID equals a.AdmissionID
                            join st in ctx.tw_Students on a.StudentID equals st.StudentID
                            join per in ctx.tw_Persons on st.PersonID equals per.PersonID
                            join r in ctx.tw_Registrations on e.EnrollmentID equals r.EnrollmentID
                            join c in ctx.tw_Courses on r.CourseID equals c.CourseID
                            select new { t, p, a, per, c }).ToList();
                // Loaded whole so each row's department and class-of are matched in memory instead
                // of with more queries.
                var departments = ctx.tw_Departments.ToList();
                var classOfs = ctx.tw_ClassOfs.ToList();
                // Sorting happens after mapping, on Lastname, Firstname, DepartmentOrder and
                // CourseTitle, so one student's classes stay together, ordered by department order
                // and then title.
                return rows.Select(x =>
                {
                    // A course with no department, or whose department is not found, gets
                    // Guid.Empty, a null title and order 0, so it sorts with any department whose
                    // Order is 0.
                    var department = x.c.DepartmentID.HasValue ? departments.FirstOrDefault(d => d.DepartmentID == x.c.DepartmentID.Value) : null;
                    return new CourseScheduleQuery
                    {
                        StudentID = x.a.StudentID,
                        Firstname = x.per.Firstname,
                        Lastname = x.per.Lastname,
                        StudentNameDisplay = $"{x.per.Firstname} {x.per.Lastname}",
                        TermTitle = x.t.Title,
                        ProgramTitle = x.p.Title,
                        DepartmentID = department == null ? Guid.Empty : department.DepartmentID,
                        DepartmentTitle = department == null ? null : department.Title,
                        DepartmentOrder = department == null ? 0 : department.Order,
                        CourseTitle = x.c.Title,
                        CourseCredits = x.c.Credits,
                        SchoolTitle = school,
                        SchoolAddressDisplay = schoolAddress,
                        ClassOfTitle = classOfs.Where(co => co.ClassOfID == x.a.ClassOfID).Select(co => co.Title).FirstOrDefault(),
                        Graduated = string.IsNullOrEmpty(x.a.GraduationDate) ? null : x.a.GraduationDate.ToDateTime().ToShortDateString(),
                        DateOfBirth = x.per.DateOfBirth == null ? null : Convert.ToDateTime(x.per.DateOfBirth).ToShortDateString()
                    };
                }).OrderBy(x => x.Lastname).ThenBy(x => x.Firstname).ThenBy(x => x.DepartmentOrder).ThenBy(x => x.CourseTitle).ToList();
            }
        }

        public Guid? StudentID { get; set; }
        public string StudentNameDisplay { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string TermTitle { get; set; }
        public string ProgramTitle { get; set; }
        /// <summary>
        /// 0 when the course has no matching department.
        /// </summary>
        public int DepartmentOrder { get; set; }
        public string DepartmentTitle { get; set; }
        /// <summary>
        /// Guid.Empty when the course has no matching department.
        /// </summary>
        public Guid DepartmentID { get; set; }
        public string CourseTitle { get; set; }
        /// <summary>
        /// The course's full credits, not scaled by any registration percentage.
        /// </summary>
        public decimal CourseCredits { get; set; }
        public string SchoolTitle { get; set; }
        public string SchoolAddressDisplay { get; set; }
        /// <summary>
        /// Null when no class-of row matches the admission's ClassOfID.
        /// </summary>
        public string ClassOfTitle { get; set; }
        /// <summary>
        /// Short date strings formatted with the current culture. Graduated is null when the
        /// admission has no graduation date, and DateOfBirth is null when the person has none.
        /// </summary>
        public string Graduated { get; set; }
        public string DateOfBirth { get; set; }
    }
}
