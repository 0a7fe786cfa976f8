/*
 * Produces the core requirements report: ValidateParameters checks the filters, and Run loads
 * every admission enrolled in the gather term and program through TranscriptsQuery, then reads the
 * core requirement, its joins, their areas and the areas' courses with one PlatformDataContext.
 * Joins are narrowed by ProgramChoice, which both methods compare against the same three literal
 * strings. Each admission becomes one CoreRequirementStudent holding a program per kept join, an
 * area per area of that join, and a course line per matching transcript item. Credits are computed
 * in memory from the lists already loaded. School name and address come from ClientSettings.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Reporting.Objects;
using Galsanex.Platform.Application.Reporting.Objects.CoreRequirements;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Transcripts;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.CoreRequirements
{
    /// <summary>
    /// Datasource whose rows are CoreRequirementStudent. The nested Parameters carries the filters
    /// and the header and footer display switches.
    /// </summary>
    public class CoreRequirementsQuery : GalsanexReportDatasourceBase<CoreRequirementsQuery.Parameters, CoreRequirementStudent>
    {
        /// <summary>
        /// The Gather fields pick the students, and ProgramChoice with ProgramID, ProgramGroupID or
        /// StartProgramID and EndProgramID picks which joins of the requirement appear. In Run, the
        /// birthday, graduation date, primary address and note switches leave their field null when
        /// false.
        /// </summary>
        public class Parameters
        {
            public Guid? CoreRequirementID { get; set; }
            public Guid? GatherTermID { get; set; }
            public Guid? GatherProgramID { get; set; }
            /// <summary>
            /// Compared case-sensitively against "By Program", "By Program Group" and "By Range";
            /// any other value keeps every join of the requirement.
            /// </summary>
            public string ProgramChoice { get; set; }
            public Guid? ProgramID { get; set; }
            /// <summary>
            /// Run turns StartProgramID and EndProgramID into program Order values and keeps joins
            /// between them, inclusive; an ID that matches no program leaves that end open.
            /// </summary>
            public Guid? StartProgramID { get; set; }
            public Guid? EndProgramID { get; set; }
            /// <summary>
            /// Used only under "By Program Group", where joins whose ProgramGroupID differs are
            /// dropped.
            /// </summary>
            public Guid? ProgramGroupID { get; set; }
            /// <summary>
            /// When set, only this admission is fetched; when null, every admission in the gather
            /// term and program is fetched.
            /// </summary>
            public Guid? AdmissionID { get; set; }
            public bool ShowLogoInHeader { get; set; }
            public bool ShowStudentBirthdayInHeader { get; set; }
            public bool ShowGraduationDateInHeader { get; set; }
            public bool ShowStudentPrimaryAddressInHeader { get; set; }
            public bool ShowPrintedOnDateInFooter { get; set; }
            public bool ShowFooterLine { get; set; }
            public bool ShowUnassessed { get; set; }
            public bool ShowCoreRequirementNote { get; set; }
            public string ReportMessage { get; set; }
        }

        /// <summary>
        /// Every check runs, so all failures are returned together. Core requirement, term and
        /// gather program are always required. The program checks depend on ProgramChoice matching
        /// one of the exact strings below; any other value, including null, adds no program check.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            var Results = ValidationResultCollection.Success;

            if (!Parameters.CoreRequirementID.HasValue)            
                Results.AddResult(nameof(Parameters.CoreRequirementID), "Please select a Core Requirement");

            if (Parameters.ProgramChoice == "By Program" && !Parameters.ProgramID.HasValue)
                Results.AddResult(nameof(Parameters.ProgramID), "Please select a Program.");

            if (Parameters.ProgramChoice == "By Program Group" && !Parameters.ProgramGroupID.HasValue)
                Results.AddResult(nameof(Parameters.ProgramGroupID), "Please select a Program Group.");

            // "By Range" needs at least one end, and either end alone passes. The error is filed
            // under the literal key "ProgramStartID", so anything matching errors to fields must
            // use that key.
            if (Parameters.ProgramChoice == "By Range" && (!Parameters.StartProgramID.HasValue && !Parameters.EndProgramID.HasValue))
                Results.AddResult("ProgramStartID", "Please select a Start or Ending Program or both.");

            // GatherTermID and GatherProgramID are required whatever ProgramChoice is.
            if (!Parameters.GatherTermID.HasValue)            
                Results.AddResult(nameof(Parameters.GatherTermID), "Please select a Term to display Students for.");            
            
            if (!Parameters.GatherProgramID.HasValue)
                Results.AddResult(nameof(Parameters.GatherProgramID), "Please select a Program to display Students for.");


            return Results;
        }

        /// <summary>
        /// One row per admission enrolled in the gather term and program (only the given one when
        /// AdmissionID is set): for each join of the core requirement that the program choice
        /// keeps, its areas in order with the credits required, the credits the student's
        /// transcript classes in the area's courses earn (credits times the registration's
        /// percent, when both the credit type and grade earn credit) and those still needed.
        /// </summary>
        public override List<CoreRequirementStudent> Run(Parameters Parameters)
        {
            // Each returned item carries the admission, person, student address and transcript
            // Items that the mapping below reads.
            var admissions = TranscriptsQuery.GetTranscriptItems(Parameters.AdmissionID, null, null, Parameters.GatherProgramID, Parameters.GatherTermID, null, null);
            // Built once for all rows, with no country.
            var schoolAddress = Common.Lib.Helpers.AddressHelper.MakeAddressForReportNoCrLf(ClientSettings.CompanyAddressLine1.GetValue(), ClientSettings.CompanyAddressLine2.GetValue(),
                ClientSettings.CompanyCity.GetValue(), ClientSettings.CompanyState.GetValue(), ClientSettings.CompanyZipCode.GetValue(), null);
            using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
            {
                // If no requirement matches, requirement is null and every row's
                // CoreRequirementTitle is null, but rows are still produced.
                var requirement = ctx.tw_CoreRequirements.FirstOrDefault(c => c.CoreRequirementID == Parameters.CoreRequirementID);
                // All programs and groups are loaded so per-join titles and orders are looked up
                // in memory without further queries.
                var programs = ctx.tw_Programs.ToList();
                var groups = ctx.tw_ProgramGroups.ToList();
                // Returns null for a null or unknown ID. Lifted comparisons with null are false,
                // so under a set bound a join whose program is not found is dropped.
                Func<Guid?, int?> orderOf = id => programs.Where(p => p.ProgramID == id).Select(p => (int?)p.Order).FirstOrDefault();
                // A null start or end leaves that side of the range open; for example, start Order
                // 2 with no end keeps every program join whose Order is 2 or more.
                var startOrder = orderOf(Parameters.StartProgramID);
                var endOrder = orderOf(Parameters.EndProgramID);
                // Sorted by Order in the database, then ToList moves the ProgramChoice filter into
                // memory, where it calls orderOf against the loaded programs. "By Range" keeps
                // only joins with a ProgramID, so group joins never appear in a range.
                var joins = ctx.tw_CoreRequirementJoins.Where(j => j.CoreRequirementID == Parameters.CoreRequirementID).OrderBy(j => j.Order).ToList()
                    .Where(j => Parameters.ProgramChoice == "By Program" ? j.ProgramID == Parameters.ProgramID
                        : Parameters.ProgramChoice == "By Program Group" ? j.ProgramGroupID == Parameters.ProgramGroupID
                        : Parameters.ProgramChoice == "By Range" ? j.ProgramID.HasValue && (!startOrder.HasValue || orderOf(j.ProgramID) >= startOrder) && (!endOrder.HasValue || orderOf(j.ProgramID) <= endOrder)
                        : true).ToList();
                // Areas and their courses are loaded only for the kept joins. Areas are sorted by
                // Order once here, and the per-join Where below keeps that order.
                var joinIDs = joins.Select(j => j.CoreRequirementJoinID).ToList();
                var areas = ctx.tw_CoreRequirementAreas.Where(a => joinIDs.Contains(a.CoreRequirementJoinID)).OrderBy(a => a.Order).ToList();
                var areaIDs = areas.Select(a => a.CoreRequirementAreaID).ToList();
                var areaCourses = ctx.tw_CoreRequirementAreaJoinCourses.Where(a => areaIDs.Contains(a.CoreRequirementAreaID)).ToList();

                // Rows sort by last name, then first name; the default string comparer puts null
                // names, including those of missing persons, first.
                return admissions.OrderBy(a => a.Person == null ? null : a.Person.Lastname).ThenBy(a => a.Person == null ? null : a.Person.Firstname).Select(a =>
                {
                    // Null Items count as none. Only items whose registration and class are both
                    // on the transcript count toward any area.
                    var items = (a.Items ?? new List<Transcripts.TranscriptItem>()).Where(x => x.RegOnTranscript && x.ClassOnTranscript).ToList();
                    // For example, a 3-credit class at RegPercentOfCredit 50 earns 1.5. If either
                    // the credit type or the grade does not earn credit, the item earns 0 but is
                    // still listed under its area.
                    Func<Transcripts.TranscriptItem, decimal> creditsOf = x => x.CreditTypeEarnCredit && x.AssessmentEarnsCredit ? x.ClassCredits * x.RegPercentOfCredit / 100m : 0m;
                    // A missing person yields null names and gender rather than an exception.
                    var person = a.Person;
                    return new CoreRequirementStudent
                    {
                        AdmissionID = a.AdmissionID,
                        StudentID = a.Admission == null ? Guid.Empty : a.Admission.StudentID,
                        CoreRequirementTitle = requirement == null ? null : requirement.DisplayTitle ?? requirement.Title,
                        Firstname = person == null ? null : person.Firstname,
                        Lastname = person == null ? null : person.Lastname,
                        StudentNameDisplay = person == null ? null : $"{person.Firstname} {person.Lastname}",
                        StudentIdentification = a.StudentIdentification,
                        GovernmentIdentification = a.GovernmentIdentification,
                        DateOfBirth = Parameters.ShowStudentBirthdayInHeader && person != null && person.DateOfBirth != null ? Convert.ToDateTime(person.DateOfBirth).ToShortDateString() : null,
                        Gender = person == null ? null : person.Gender,
                        ClassOfTitle = a.ClassOfTitle,
                        Graduated = Parameters.ShowGraduationDateInHeader ? a.ClassOfGraduationDate : null,
                        StudentPrimaryAddressForDisplay = Parameters.ShowStudentPrimaryAddressInHeader && a.StudentAddress != null
                            ? Common.Lib.Helpers.AddressHelper.MakeAddressForReportNoCrLf(a.StudentAddress.Address1, a.StudentAddress.Address2, a.StudentAddress.City, a.StudentAddress.Region, a.StudentAddress.PostalCode, a.StudentAddress.CountryCode) : null,
                        SchoolTitle = ClientSettings.CompanyName.GetValue(),
                        SchoolAddress1 = ClientSettings.CompanyAddressLine1.GetValue(),
                        SchoolAddress2 = ClientSettings.CompanyAddressLine2.GetValue(),
                        SchoolCity = ClientSettings.CompanyCity.GetValue(),
                        SchoolState = ClientSettings.CompanyState.GetValue(),
                        SchoolZipCode = ClientSettings.CompanyZipCode.GetValue(),
                        SchoolAddressDisplay = schoolAddress,
                        CoreRequirementNote = Parameters.ShowCoreRequirementNote && a.Admission != null ? a.Admission.CoreRequirementNote : null,
                        Programs = joins.Select(j => new CoreRequirementProgram
                        {
                            Title = j.ProgramID.HasValue ? programs.Where(p => p.ProgramID == j.ProgramID).Select(p => p.Title).FirstOrDefault() : groups.Where(g => g.ProgramGroupID == j.ProgramGroupID).Select(g => g.Title).FirstOrDefault(),
                            Order = j.Order,
                            Areas = areas.Where(ar => ar.CoreRequirementJoinID == j.CoreRequirementJoinID).Select(ar =>
                            {
                                // An item whose course belongs to two areas counts toward both.
                                var courseIDs = areaCourses.Where(c => c.CoreRequirementAreaID == ar.CoreRequirementAreaID).Select(c => c.CourseID).ToList();
                                var inArea = items.Where(x => courseIDs.Contains(x.CourseID)).ToList();
                                var earned = inArea.Sum(creditsOf);
                                // CreditsNeeded never goes below zero; for example, 6 required and
                                // 7.5 earned gives 0, while 6 required and 4.5 earned gives 1.5.
                                return new Area
                                {
                                    Title = ar.Title,
                                    CreditsRequired = ar.CreditsRequired,
                                    CreditsEarned = earned,
                                    CreditsNeeded = Math.Max(0, ar.CreditsRequired - earned),
                                    Courses = inArea.Select((x, i) => new CourseLineItem
                                    {
                                        Title = x.ClassTitle,
                                        CourseNumber = x.ClassCourseNumber,
                                        Order = i,
                                        Percentage = x.AssessmentPercentageEntered ?? 0,
                                        LetterGrade = x.AssessmentAbbreviation,
                                        GradeDisplay = x.AssessmentAbbreviation,
                                        CreditsEarned = creditsOf(x)
                                    }).ToList()
                                };
                            }).ToList()
                        }).ToList()
                    };
                }).ToList();
            }
        }
    }
}
