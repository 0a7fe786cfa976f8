/*
 * Builds transcripts that merge an admission's graded classes with the student's recorded transfer
 * credit, in four layouts. GatheredTranscript.Gather loads the admissions through
 * TranscriptsQuery, sorted by last and then first name, and attaches each student's outside school
 * years, terms, courses and assessments along with the full program and school year tables. Each
 * Run shapes one gathered student into its layout and calls Fill last, which adds the student,
 * school and overall summary fields. Summary is shared by the overall, group and area totals and
 * averages GPAs weighted by credits. Department and core requirement lookups are loaded once per
 * run and used for every student.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Transcripts;

namespace JalmeVo.APIs.Reports.Transcripts.TransferCredit
{
    /// <summary>
    /// One gathered student: the graded classes of the admission (TranscriptsQuery's gathering)
    /// and the transfer credit recorded for the student (outside school years, their terms,
    /// courses and assessments).
    /// </summary>
    internal class GatheredTranscript
    {
        /// <summary>
        /// The admission as TranscriptsQuery gathers it: its Items (graded classes), Person,
        /// Guardians, StudentAddress and CommunityServiceHours.
        /// </summary>
        public TranscriptAdmission Admission;
        public List<tw_OutsideSuperTerm> OutsideSuperTerms;
        public List<tw_OutsideTerm> OutsideTerms;
        public List<tw_OutsideCourse> OutsideCourses;
        public List<tw_OutsideAssessment> OutsideAssessments;
        /// <summary>
        /// The full program and school year tables, loaded once per Gather and shared by every
        /// gathered student; the title, code and begin date lookups search them.
        /// </summary>
        public List<tw_Program> Programs;
        public List<tw_SuperTerm> SuperTerms;

        /// <summary>The admissions enrolled in the gathered term and program, by last then first name.</summary>
        public static List<GatheredTranscript> Gather(TranscriptAdmissionParameters Parameters)
        {
            // Only the program and the term from the parameters are passed; every other argument
            // is null.
            var admissions = TranscriptsQuery.GetTranscriptItems(null, null, null, Parameters.RunForProgramID, Parameters.GatherTermID, null, null);
            // The final ToList runs every per-student query while this context is still open;
            // without it the deferred Select would query a disposed context.
            using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
            {
                var programs = ctx.tw_Programs.ToList();
                var superTerms = ctx.tw_SuperTerms.ToList();
                // Admissions with no person have null sort keys, and null sorts before any name.
                return admissions.OrderBy(a => a.Person == null ? null : a.Person.Lastname).ThenBy(a => a.Person == null ? null : a.Person.Firstname).Select(a =>
                {
                    var studentID = a.Admission.StudentID;
                    // Four queries run per student: outside years, their courses, their terms and
                    // the courses' assessments; a student with no outside years gets empty lists.
                    var outside = ctx.tw_OutsideSuperTerms.Where(o => o.StudentID == studentID).ToList();
                    var outsideIDs = outside.Select(o => o.OutsideSuperTermID).ToList();
                    // Courses and terms are kept in their Order, which later fixes row order and
                    // column order.
                    var courses = ctx.tw_OutsideCourses.Where(c => outsideIDs.Contains(c.OutsideSuperTermID)).OrderBy(c => c.Order).ToList();
                    var courseIDs = courses.Select(c => c.OutsideCourseID).ToList();
                    return new GatheredTranscript
                    {
                        Admission = a,
                        OutsideSuperTerms = outside,
                        OutsideTerms = ctx.tw_OutsideTerms.Where(t => outsideIDs.Contains(t.OutsideSuperTermID)).OrderBy(t => t.Order).ToList(),
                        OutsideCourses = courses,
                        OutsideAssessments = ctx.tw_OutsideAssessments.Where(x => courseIDs.Contains(x.OutsideCourseID)).ToList(),
                        Programs = programs,
                        SuperTerms = superTerms
                    };
                }).ToList();
            }
        }

        /// <summary>The credits a class earns: its credits times the registration's percent, when both the credit type and grade earn credit.</summary>
        public static decimal CreditsOf(TranscriptItem x)
        {
            // Both flags must hold; a class of 1.0 credit with a 50 percent registration earns 1.0
            // × 50 / 100 = 0.5, and a grade that earns no credit gives 0.
            return x.CreditTypeEarnCredit && x.AssessmentEarnsCredit ? x.ClassCredits * x.RegPercentOfCredit / 100m : 0m;
        }

        /// <summary>
        /// The summary of the classes, with each outside school year that counts toward the GPA
        /// averaged in by its credits.
        /// </summary>
        public TranscriptSummary Summary(List<TranscriptItem> Items, List<tw_OutsideSuperTerm> Outside)
        {
            // The averages from TranscriptsQuery are multiplied back into credit-weighted totals
            // so that outside years can be added to them; a missing weighted GPA falls back to the
            // regular one.
            var s = TranscriptsQuery.GetOverallSummary(Items);
            decimal credits = s.CreditsEarned, gpaCredits = s.GPATotalCreditsUsed, caCredits = s.CollegeAdmissionGPATotalCreditsUsed;
            decimal gpa = (s.GPA ?? 0) * gpaCredits, wgpa = (s.WeightedGPA ?? s.GPA ?? 0) * gpaCredits;
            decimal cagpa = (s.CollegeAdmissionGPA ?? 0) * caCredits, cawgpa = (s.CollegeAdmissionWeightedGPA ?? s.CollegeAdmissionGPA ?? 0) * caCredits;
            // A GPA is reported only when some source had one, so a transcript with no graded GPA
            // classes and no counting outside year shows null rather than 0.
            bool anyGPA = s.GPA.HasValue, anyCA = s.CollegeAdmissionGPA.HasValue;
            foreach (var o in Outside)
            {
                // An outside year's credits are the sum of its gathered courses' TotalCredits,
                // with null counting as 0; the courses come from this gathered student, so Outside
                // must hold this student's years.
                var oc = OutsideCourses.Where(c => c.OutsideSuperTermID == o.OutsideSuperTermID).Sum(c => c.TotalCredits ?? 0);
                // Every outside year adds its credits, even one that is left out of the GPA.
                credits += oc;
                if (!o.IncludeInGPACalculations) continue;
                anyGPA = true;
                // Own GPA 3.0 over 10 credits plus an outside year at 4.0 over 5 credits gives (30
                // + 20) / 15 = 3.33.
                gpa += o.GPA * oc;
                wgpa += (o.WeightedGPA ?? o.GPA) * oc;
                gpaCredits += oc;
                // An outside year adds to the college admissions GPA only when it has one of its
                // own; its credits then also join that GPA's credit total.
                if (o.CollegeAdmissionGPA.HasValue)
                {
                    anyCA = true;
                    cagpa += o.CollegeAdmissionGPA.Value * oc;
                    cawgpa += (o.CollegeAdmissionWeightedGPA ?? o.CollegeAdmissionGPA.Value) * oc;
                    caCredits += oc;
                }
            }
            return new TranscriptSummary
            {
                CreditsEarned = credits,
                GPA = new GPAValues { RegularGPA = !anyGPA ? (decimal?)null : gpaCredits == 0 ? 0 : gpa / gpaCredits, WeightedGPA = !anyGPA ? (decimal?)null : gpaCredits == 0 ? 0 : wgpa / gpaCredits },
                CollegeAdmissionsGPA = new GPAValues { RegularGPA = !anyCA ? (decimal?)null : caCredits == 0 ? 0 : cagpa / caCredits, WeightedGPA = !anyCA ? (decimal?)null : caCredits == 0 ? 0 : cawgpa / caCredits }
            };
        }

        /// <summary>The student, school and overall summary fields every transcript shows.</summary>
        public T Fill<T>(T t) where T : TranscriptBase
        {
            // Writes into the layout object it is given and returns that same object, so each run
            // builds its groups first and calls Fill last.
            var a = Admission;
            var person = a.Person;
            t.AdmissionID = a.AdmissionID;
            // Without a person, the ID, name, title, gender and birth date fields stay unset.
            if (person != null)
            {
                t.PersonID = person.PersonID;
                t.StudentFirstName = person.Firstname;
                t.StudentLastName = person.Lastname;
                t.Title = $"{person.Firstname} {person.Lastname}";
                t.Gender = person.Gender == "M" ? "Male" : person.Gender == "NB" ? "Non-Binary" : "Female";
                t.DateOfBirth = person.DateOfBirth == null ? "N/A" : Convert.ToDateTime(person.DateOfBirth).ToShortDateString();
            }
            // Admission dates are stored as strings and are converted only when not empty.
            if (!string.IsNullOrEmpty(a.Admission.AdmittedDate)) t.AdmissionDate = a.Admission.AdmittedDate.ToDateTime().ToShortDateString();
            if (!string.IsNullOrEmpty(a.Admission.GraduationDate)) t.GraduationDate = a.Admission.GraduationDate.ToDateTime().ToShortDateString();
            t.TranscriptNotes = a.Admission.TranscriptNotes;
            t.EnrollmentTranscriptNotes = string.Join("; ", a.Items.Select(x => x.EnrollmentNotes).Where(x => !string.IsNullOrEmpty(x)).Distinct());
            // Guardians appear as "First Last" joined with ", "; null when the admission has no
            // guardian list.
            t.GuardianForDisplay = a.Guardians == null ? null : string.Join(", ", a.Guardians.Select(g => $"{g.Firstname} {g.Lastname}"));
            t.StudentPrimaryAddressForDisplay = a.StudentAddress == null ? null : Galsanex.Common.Lib.Helpers.AddressHelper.MakeAddressForReportNoCrLf(a.StudentAddress.Address1, a.StudentAddress.Address2, a.StudentAddress.City, a.StudentAddress.Region, a.StudentAddress.PostalCode, a.StudentAddress.CountryCode);
            t.OverallCommunityServiceHours = a.CommunityServiceHours;
            t.SchoolInfo = new SchoolInfo
            {
                PhoneNumber = Galsanex.Platform.Application.ClientSettings.CompanyPhoneNumber.GetValue(),
                SchoolAddressForDisplay = Galsanex.Common.Lib.Helpers.AddressHelper.MakeAddressForReportNoCrLf(
                    Galsanex.Platform.Application.ClientSettings.CompanyAddressLine1.GetValue(), Galsanex.Platform.Application.ClientSettings.CompanyAddressLine2.GetValue(),
                    Galsanex.Platform.Application.ClientSettings.CompanyCity.GetValue(), Galsanex.Platform.Application.ClientSettings.CompanyState.GetValue(),
                    Galsanex.Platform.Application.ClientSettings.CompanyZipCode.GetValue(), null)
            };
            t.TranscriptMessage = Galsanex.Platform.Application.ClientSettings.TranscriptMessage.GetValue();
            t.TodaysDateShort = DateTime.Now.ToShortDateString();
            t.HasTransferCourses = OutsideCourses.Count > 0;
            t.OutsideSchoolNamesForDisplay = string.Join(", ", OutsideSuperTerms.Select(o => o.SchoolName).Where(x => !string.IsNullOrEmpty(x)).Distinct());
            // The overall summary covers all of the admission's items and every outside year of
            // the student.
            t.OverallSummary = Summary(a.Items, OutsideSuperTerms);
            return t;
        }

        /// <summary>
        /// Joins a course's assessments with ", " in the Order of their outside terms; an
        /// assessment whose term was not gathered gets order 0 and comes first.
        /// </summary>
        public string OutsideAssessmentsOf(tw_OutsideCourse c)
        {
            return string.Join(", ", OutsideAssessments.Where(x => x.OutsideCourseID == c.OutsideCourseID)
                .OrderBy(x => OutsideTerms.Where(t => t.OutsideTermID == x.OutsideTermID).Select(t => t.Order).FirstOrDefault()).Select(x => x.AssessmentDisplay));
        }

        /// <summary>
        /// Each lookup returns null (or the default) when no row has the ID.
        /// </summary>
        public string ProgramTitleOf(Guid ProgramID) { return Programs.Where(p => p.ProgramID == ProgramID).Select(p => p.Title).FirstOrDefault(); }
        public string SuperTermTitleOf(Guid SuperTermID) { return SuperTerms.Where(s => s.SuperTermID == SuperTermID).Select(s => s.Title).FirstOrDefault(); }
        public string SuperTermCodeOf(Guid SuperTermID) { return SuperTerms.Where(s => s.SuperTermID == SuperTermID).Select(s => s.Code).FirstOrDefault(); }
        public DateTime? SuperTermBeginOf(Guid SuperTermID) { return SuperTerms.Where(s => s.SuperTermID == SuperTermID).Select(s => s.BeginDate.ToDateTimeNullable()).FirstOrDefault(); }
    }
}

namespace JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByDepartment
{
    /// <summary>The transcript by department: each department's classes, transfer credit courses among them.</summary>
    public class TranscriptByDepartmentWithTransferCredit
    {
        public static List<TranscriptByDepartment> Run(TranscriptAdmissionParameters Parameters)
        {
            var departments = new List<tw_Department>();
            // Departments are loaded once, before gathering, and used for every student.
            using (var ctx = new PlatformDataContext(Connection.GetConnectionString())) departments = ctx.tw_Departments.ToList();
            return GatheredTranscript.Gather(Parameters).Select(g =>
            {
                // Only classes whose registration and class are both marked for the transcript
                // become rows; each row is paired with its department ID for grouping.
                var rows = g.Admission.Items.Where(x => x.RegOnTranscript && x.ClassOnTranscript).Select(x => new { x.DepartmentID, Row = new CourseAssessment
                {
                    CourseTitle = x.ClassTitle,
                    CreditsEarned = GatheredTranscript.CreditsOf(x),
                    AssessmentDisplay = x.AssessmentAbbreviation,
                    ProgramAbbreviation = g.Programs.Where(p => p.ProgramID == x.ProgramID).Select(p => p.Abbreviation).FirstOrDefault(),
                    SuperTermCode = g.SuperTermCodeOf(x.SuperTermID),
                    TermCode = x.TermCode
                } }).ToList();
                // Transfer rows are added after the own classes, so within a department they
                // follow them.
                rows.AddRange(g.OutsideCourses.Select(c =>
                {
                    // A match always exists, since Gather loads courses only for this student's
                    // outside years.
                    var o = g.OutsideSuperTerms.First(s => s.OutsideSuperTermID == c.OutsideSuperTermID);
                    // A course with no department is grouped under Guid.Empty, which gets the
                    // title and order of any department with that ID, or else a null title and
                    // order 0.
                    return new { DepartmentID = c.DepartmentID ?? Guid.Empty, Row = new CourseAssessment
                    {
                        CourseTitle = c.Title,
                        CreditsEarned = c.TotalCredits ?? 0,
                        AssessmentDisplay = g.OutsideAssessmentsOf(c),
                        ProgramAbbreviation = c.ProgramAbbreviation,
                        SuperTermCode = g.SuperTermCodeOf(o.SuperTermID),
                        TermCode = o.Abbreviation,
                        IsTransferCredit = true
                    } };
                }));
                // Departments are sorted by their Order, and an unknown ID counts as 0; ties keep
                // the order in which groups first appear.
                return g.Fill(new TranscriptByDepartment
                {
                    Departments = rows.GroupBy(x => x.DepartmentID)
                        .OrderBy(x => departments.Where(d => d.DepartmentID == x.Key).Select(d => d.Order).FirstOrDefault())
                        .Select(x => new DepartmentGroup { Title = departments.Where(d => d.DepartmentID == x.Key).Select(d => d.Title).FirstOrDefault(), CourseAssessments = x.Select(y => y.Row).ToList() }).ToList()
                });
            }).ToList();
        }
    }
}

namespace JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByProgramAndSuperTerm
{
    /// <summary>The transcript by program and school year, with a column per term; transfer credit school years follow the school's own.</summary>
    public class TranscriptByProgramAndSuperTermWithTransferCredit
    {
        public static List<TranscriptByProgramAndSuperTerm> Run(TranscriptAdmissionParameters Parameters)
        {
            return GatheredTranscript.Gather(Parameters).Select(g =>
            {
                // One group per program and school year pair, sorted by the school year's begin
                // date; pairs with equal dates keep the order of their first class.
                var groups = g.Admission.Items.Where(x => x.RegOnTranscript && x.ClassOnTranscript)
                    .GroupBy(x => new { x.ProgramID, x.SuperTermID }).OrderBy(x => g.SuperTermBeginOf(x.Key.SuperTermID))
                    .Select(x => new ProgramAndSuperTermGroup
                    {
                        ProgramTitle = g.ProgramTitleOf(x.Key.ProgramID),
                        SuperTermTitle = g.SuperTermTitleOf(x.Key.SuperTermID),
                        TermColumns = x.GroupBy(y => y.TermID).Select(y => new TermColumn { TermID = y.Key, BeginDate = y.First().TermBegins, ColumnHeaderDisplay = y.First().TermTranscriptAbbreviation ?? y.First().TermCode }).ToList(),
                        Courses = x.GroupBy(y => y.CourseID).Select(y => new CourseGroup
                        {
                            Title = y.First().ClassTitle,
                            CourseNumber = y.First().ClassCourseNumber,
                            CreditsEarned = y.Sum(GatheredTranscript.CreditsOf),
                            CreditsAttempted = y.Sum(z => z.ClassCredits),
                            IsHonors = y.Any(z => z.IsHonors),
                            TermAssessments = y.Select(z => new TermAssessment { TermID = z.TermID, AssessmentDisplay = z.AssessmentAbbreviation }).ToList()
                        }).ToList(),
                        ProgramAndSuperTermSummary = g.Summary(x.ToList(), new List<tw_OutsideSuperTerm>())
                    }).ToList();
                // Outside years are sorted among themselves by their linked school year's begin
                // date and appended after all own groups, so they never mix with them by date.
                groups.AddRange(g.OutsideSuperTerms.OrderBy(o => g.SuperTermBeginOf(o.SuperTermID)).Select(o => new ProgramAndSuperTermGroup
                {
                    IsTransferCredit = true,
                    SchoolName = o.SchoolName,
                    ProgramTitle = g.ProgramTitleOf(o.ProgramID),
                    SuperTermTitle = g.SuperTermTitleOf(o.SuperTermID),
                    TermColumns = g.OutsideTerms.Where(t => t.OutsideSuperTermID == o.OutsideSuperTermID).Select(t => new TermColumn { TermID = t.OutsideTermID, BeginDate = t.BeginDate.ToDateTimeNullable(), ColumnHeaderDisplay = t.Abbreviation }).ToList(),
                    Courses = g.OutsideCourses.Where(c => c.OutsideSuperTermID == o.OutsideSuperTermID).Select(c => new CourseGroup
                    {
                        Title = c.Title,
                        CourseNumber = c.CourseNumber,
                        CreditsEarned = c.TotalCredits ?? 0,
                        TermAssessments = g.OutsideAssessments.Where(a => a.OutsideCourseID == c.OutsideCourseID).Select(a => new TermAssessment { TermID = a.OutsideTermID, AssessmentDisplay = a.AssessmentDisplay }).ToList()
                    }).ToList(),
                    ProgramAndSuperTermSummary = g.Summary(new List<TranscriptItem>(), new List<tw_OutsideSuperTerm> { o })
                }));
                return g.Fill(new TranscriptByProgramAndSuperTerm { ProgramAndSuperTerms = groups });
            }).ToList();
        }
    }
}

namespace JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByDepartmentAndProgramAndSuperTerm
{
    /// <summary>The transcript by program and school year, each split by department; transfer credit school years follow the school's own.</summary>
    public class TranscriptByDepartmentAndProgramAndSuperTermWithTransferCredit
    {
        public static List<TranscriptByDepartmentAndProgramAndSuperTerm> Run(TranscriptAdmissionParameters Parameters)
        {
            var departments = new List<tw_Department>();
            using (var ctx = new PlatformDataContext(Connection.GetConnectionString())) departments = ctx.tw_Departments.ToList();
            // An unknown department ID gets a null title and order 0.
            Func<Guid, string> titleOf = id => departments.Where(d => d.DepartmentID == id).Select(d => d.Title).FirstOrDefault();
            Func<Guid, int> orderOf = id => departments.Where(d => d.DepartmentID == id).Select(d => d.Order).FirstOrDefault();
            return GatheredTranscript.Gather(Parameters).Select(g =>
            {
                var groups = g.Admission.Items.Where(x => x.RegOnTranscript && x.ClassOnTranscript)
                    .GroupBy(x => new { x.ProgramID, x.SuperTermID }).OrderBy(x => g.SuperTermBeginOf(x.Key.SuperTermID))
                    .Select(x => new DepartmentAndProgramAndSuperTermGroup
                    {
                        ProgramTitle = g.ProgramTitleOf(x.Key.ProgramID),
                        SuperTermTitle = g.SuperTermTitleOf(x.Key.SuperTermID),
                        TermColumns = x.GroupBy(y => y.TermID).Select(y => new TermColumn { TermID = y.Key, BeginDate = y.First().TermBegins, ColumnHeaderDisplay = y.First().TermTranscriptAbbreviation ?? y.First().TermCode }).ToList(),
                        DepartmentAndCourses = x.GroupBy(y => y.DepartmentID).OrderBy(y => orderOf(y.Key)).Select(d => new DepartmentAndCourseGroup
                        {
                            DepartmentTitle = titleOf(d.Key),
                            Courses = d.GroupBy(y => y.CourseID).Select(y => new CourseGroup
                            {
                                Title = y.First().ClassTitle,
                                CourseNumber = y.First().ClassCourseNumber,
                                CreditsEarned = y.Sum(GatheredTranscript.CreditsOf),
                                CreditsAttempted = y.Sum(z => z.ClassCredits),
                                IsHonors = y.Any(z => z.IsHonors),
                                TermAssessments = y.Select(z => new TermAssessment { TermID = z.TermID, AssessmentDisplay = z.AssessmentAbbreviation }).ToList()
                            }).ToList()
                        }).ToList(),
                        ProgramAndSuperTermSummary = g.Summary(x.ToList(), new List<tw_OutsideSuperTerm>())
                    }).ToList();
                groups.AddRange(g.OutsideSuperTerms.OrderBy(o => g.SuperTermBeginOf(o.SuperTermID)).Select(o => new DepartmentAndProgramAndSuperTermGroup
                {
                    IsTransferCredit = true,
                    SchoolName = o.SchoolName,
                    ProgramTitle = g.ProgramTitleOf(o.ProgramID),
                    SuperTermTitle = g.SuperTermTitleOf(o.SuperTermID),
                    TermColumns = g.OutsideTerms.Where(t => t.OutsideSuperTermID == o.OutsideSuperTermID).Select(t => new TermColumn { TermID = t.OutsideTermID, BeginDate = t.BeginDate.ToDateTimeNullable(), ColumnHeaderDisplay = t.Abbreviation }).ToList(),
                    DepartmentAndCourses = g.OutsideCourses.Where(c => c.OutsideSuperTermID == o.OutsideSuperTermID).GroupBy(c => c.DepartmentID ?? Guid.Empty).OrderBy(d => orderOf(d.Key)).Select(d => new DepartmentAndCourseGroup
                    {
                        DepartmentTitle = titleOf(d.Key),
                        IsTransfer = true,
                        Courses = d.Select(c => new CourseGroup
                        {
                            Title = c.Title,
                            CourseNumber = c.CourseNumber,
                            CreditsEarned = c.TotalCredits ?? 0,
                            TermAssessments = g.OutsideAssessments.Where(a => a.OutsideCourseID == c.OutsideCourseID).Select(a => new TermAssessment { TermID = a.OutsideTermID, AssessmentDisplay = a.AssessmentDisplay }).ToList()
                        }).ToList()
                    }).ToList(),
                    ProgramAndSuperTermSummary = g.Summary(new List<TranscriptItem>(), new List<tw_OutsideSuperTerm> { o })
                }));
                return g.Fill(new TranscriptByDepartmentAndProgramAndSuperTerm { DepartmantAndProgramAndSuperTerms = groups });
            }).ToList();
        }
    }
}

namespace JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByCoreRequirement
{
    /// <summary>
    /// The transcript by core requirement area: the areas of the core requirements joined to the
    /// program run for, in their order, each with the student's classes in its courses and the
    /// transfer credit assessments counted toward it.
    /// </summary>
    public class TranscriptByCoreRequirementWithTransferCredit
    {
        public static List<TranscriptByCoreRequirement> Run(TranscriptAdmissionParameters Parameters)
        {
            List<tw_CoreRequirementArea> areas;
            List<tw_CoreRequirementAreaJoinCourse> areaCourses;
            List<tw_CoreRequirementAreaJoinOutsideCourse> areaOutside;
            using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
            {
                // Only the core requirement joins of the program the run is for supply areas, and
                // every student is shown the same areas.
                var joinIDs = ctx.tw_CoreRequirementJoins.Where(j => j.ProgramID == Parameters.RunForProgramID).Select(j => j.CoreRequirementJoinID).ToList();
                areas = ctx.tw_CoreRequirementAreas.Where(a => joinIDs.Contains(a.CoreRequirementJoinID)).OrderBy(a => a.Order).ToList();
                var areaIDs = areas.Select(a => a.CoreRequirementAreaID).ToList();
                // Area links to the school's courses and to outside assessments are loaded once
                // and shared by every student.
                areaCourses = ctx.tw_CoreRequirementAreaJoinCourses.Where(a => areaIDs.Contains(a.CoreRequirementAreaID)).ToList();
                areaOutside = ctx.tw_CoreRequirementAreaJoinOutsideCourses.Where(a => areaIDs.Contains(a.CoreRequirementAreaID)).ToList();
            }
            return GatheredTranscript.Gather(Parameters).Select(g => g.Fill(new TranscriptByCoreRequirement
            {
                CoreRequirementAreas = areas.Select(area =>
                {
                    var courseIDs = areaCourses.Where(a => a.CoreRequirementAreaID == area.CoreRequirementAreaID).Select(a => a.CourseID).ToList();
                    // A class whose course is linked to several areas appears in each of them.
                    var items = g.Admission.Items.Where(x => x.RegOnTranscript && x.ClassOnTranscript && courseIDs.Contains(x.CourseID)).ToList();
                    var lines = items.Select(x => new CourseLineGroup
                    {
                        CourseTitleDisplay = x.ClassTitle,
                        CreditDisplay = GatheredTranscript.CreditsOf(x).ToString("0.00"),
                        AssessmentDisplay = x.AssessmentAbbreviation,
                        ProgramDisplay = g.ProgramTitleOf(x.ProgramID),
                        TermDisplay = x.TermTranscriptAbbreviation ?? x.TermCode,
                        SuperTermDateDisplay = g.SuperTermTitleOf(x.SuperTermID)
                    }).ToList();
                    // Only links to assessments of this student produce lines; links to other
                    // students' assessments find no match and are skipped.
                    foreach (var o in areaOutside.Where(a => a.CoreRequirementAreaID == area.CoreRequirementAreaID))
                    {
                        var assessment = g.OutsideAssessments.FirstOrDefault(a => a.OutsideAssessmentID == o.OutsideAssessmentID);
                        if (assessment == null) continue;
                        // A match exists, since assessments were gathered only for this student's
                        // courses and courses only for this student's years.
                        var course = g.OutsideCourses.First(c => c.OutsideCourseID == assessment.OutsideCourseID);
                        var year = g.OutsideSuperTerms.First(s => s.OutsideSuperTermID == course.OutsideSuperTermID);
                        lines.Add(new CourseLineGroup
                        {
                            CourseTitleDisplay = course.Title,
                            CreditDisplay = o.CreditsWorth.ToString("0.00"),
                            AssessmentDisplay = assessment.AssessmentDisplay,
                            ProgramDisplay = year.SchoolName,
                            TermDisplay = o.TermAbbreviation,
                            SuperTermDateDisplay = g.SuperTermTitleOf(year.SuperTermID)
                        });
                    }
                    // The area's GPA comes only from its own classes, so transfer lines add
                    // credits but never change the GPA.
                    var summary = g.Summary(items, new List<tw_OutsideSuperTerm>());
                    // Adds CreditsWorth for the same links that produced lines; own credits of 1.0
                    // plus two links worth 0.5 each give 2.0.
                    summary.CreditsEarned += areaOutside.Where(a => a.CoreRequirementAreaID == area.CoreRequirementAreaID && g.OutsideAssessments.Any(x => x.OutsideAssessmentID == a.OutsideAssessmentID)).Sum(a => a.CreditsWorth);
                    return new CoreRequirementAreaGroup { CoreRequirementAreaTitle = area.Title, CoreRequirementSummary = summary, Courses = lines };
                }).ToList()
            })).ToList();
        }
    }
}
