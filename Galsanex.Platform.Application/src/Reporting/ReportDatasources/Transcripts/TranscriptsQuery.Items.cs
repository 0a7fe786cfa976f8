/*
 * Builds transcript data in one data context. It first settles the list of admission IDs. It then
 * loads every registration of those admissions with its course, credit type and term, drops those
 * outside the included term range, and keeps only those with a final assessment in the same term.
 * Terms, super terms, programs and departments are read whole into memory and looked up there.
 * Students, persons, class years, addresses and guardians are queried once per admission. Each
 * returned admission carries its graded items, each item's list of terms in its program, its
 * chosen primary and secondary addresses, and its guardians.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Transcripts
{
    public partial class TranscriptsQuery
    {
        /// <summary>
        /// The graded classes of each admission gathered: the admission itself when AdmissionID is
        /// given, else every admission enrolled in GatherTermID in a program (RunForProgramID, else
        /// StartProgramID to EndProgramID by program order). Each admission then gets every class
        /// it was registered in with a final assessment, limited to the terms IncludeStartTermID to
        /// IncludeEndTermID (by begin date) when given, with the student's identification, class,
        /// default (primary) and other (secondary) address, and active guardians in their order. Credit and GPA rules are applied
        /// by the callers.
        /// </summary>
        public static List<TranscriptAdmission> GetTranscriptItems(Guid? AdmissionID, Guid? StartProgramID, Guid? EndProgramID, Guid? RunForProgramID,
            Guid? GatherTermID, Guid? IncludeStartTermID, Guid? IncludeEndTermID)
        {
            // The one context serves every query below and is disposed when the method returns, so
            // every query is run to a list before then.
            using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
            {
                // Whole lookup tables are loaded once, so the per-row term, super term and program
                // lookups below run in memory instead of as separate queries.
                var terms = ctx.tw_Terms.ToList();
                var superTerms = ctx.tw_SuperTerms.ToList();
                var programs = ctx.tw_Programs.ToList();
                // Yields null both for a null ID and for an ID not found in terms, so "no bound"
                // and "unknown term" are treated alike by callers.
                Func<Guid?, DateTime?> beginOf = id => id.HasValue ? terms.Where(t => t.TermID == id.Value).Select(t => t.BeginDate.ToDateTimeNullable()).FirstOrDefault() : null;
                // The cast to int? makes an unknown program give null rather than 0, which the
                // range test below treats as outside any set bound.
                Func<Guid?, int?> orderOf = id => id.HasValue ? programs.Where(p => p.ProgramID == id.Value).Select(p => (int?)p.Order).FirstOrDefault() : null;

                List<Guid> admissionIDs;
                // A single admission skips the program and gather-term filters entirely.
                if (AdmissionID.HasValue)
                {
                    admissionIDs = new List<Guid> { AdmissionID.Value };
                }
                else
                {
                    // Either bound may be null, which leaves that side of the range open.
                    var startOrder = orderOf(StartProgramID);
                    var endOrder = orderOf(EndProgramID);
                    // With no GatherTermID, every enrollment in every term is read. The program
                    // filter runs afterwards in memory because it calls the local orderOf
                    // delegate.
                    var enrolled = (from e in ctx.tw_Enrollments
                                    join tjp in ctx.tw_TermJoinPrograms on e.TermJoinProgramID equals tjp.TermJoinProgramID
                                    where !GatherTermID.HasValue || tjp.TermID == GatherTermID
                                    select new { e.AdmissionID, tjp.ProgramID }).ToList();
                    admissionIDs = enrolled.Where(x =>
                    {
                        // A specific program overrides the order range completely.
                        if (RunForProgramID.HasValue) return x.ProgramID == RunForProgramID.Value;
                        var order = orderOf(x.ProgramID);
                        // Lifted comparisons with a null order are false, so a program with no
                        // order passes only when both bounds are null. For example, start order 3
                        // and end order 5 keep order 4 and drop order 6. Distinct then collapses
                        // an admission enrolled in several matching programs to one ID.
                        return (!startOrder.HasValue || order >= startOrder) && (!endOrder.HasValue || order <= endOrder);
                    }).Select(x => x.AdmissionID).Distinct().ToList();
                }

                // Bounds are begin dates, not term IDs, so the range takes in every term whose
                // start falls between the two chosen terms' starts, inclusive.
                var includeFrom = beginOf(IncludeStartTermID);
                var includeTo = beginOf(IncludeEndTermID);
                // The joins run in the database with admissionIDs sent as a Contains list. An
                // enrollment lacking a registration, course or credit type row drops out of the
                // inner joins. The term filter comes after ToList because beginOf is a local
                // delegate.
                var classes = (from e in ctx.tw_Enrollments
                               where admissionIDs.Contains(e.AdmissionID)
                               join tjp in ctx.tw_TermJoinPrograms on e.TermJoinProgramID equals tjp.TermJoinProgramID
                               join r in ctx.tw_Registrations on e.EnrollmentID equals r.EnrollmentID
                               join c in ctx.tw_Courses on r.CourseID equals c.CourseID
                               join ct in ctx.tw_CreditTypes on r.CreditTypeID equals ct.CreditTypeID
                               select new { e, tjp, r, c, ct }).ToList()
                               .Where(x =>
                               {
                                   var begin = beginOf(x.tjp.TermID);
                                   // Once a bound is set, a term without a begin date is excluded.
                                   // For example, including from a term starting on day 10 to one
                                   // starting on day 20 keeps a term starting on day 20 and drops
                                   // one starting on day 21.
                                   return (!includeFrom.HasValue || (begin.HasValue && begin.Value >= includeFrom.Value)) && (!includeTo.HasValue || (begin.HasValue && begin.Value <= includeTo.Value));
                               }).ToList();
                // Narrows the assessment query to the registrations kept above.
                var registrationIDs = classes.Select(x => x.r.RegistrationID).ToList();
                // Only assessment periods marked final are read. Each result keeps its period's
                // term, so a final can be matched to the enrollment's own term below.
                var finals = (from rj in ctx.tw_RegistrationJoinAssessmentPeriods
                              join ap in ctx.tw_AssessmentPeriods on rj.AssessmentPeriodID equals ap.AssessmentPeriodID
                              join a in ctx.tw_Assessments on rj.AssessmentID equals a.AssessmentID
                              where ap.IsFinal && registrationIDs.Contains(rj.RegistrationID)
                              select new { rj.RegistrationID, ap.TermID, a }).ToList();
                // Loaded once for the in-memory department lookup made per item.
                var departments = ctx.tw_Departments.ToList();

                var result = new List<TranscriptAdmission>();
                // An admission ID with no admission row produces no result entry. No ordering is
                // applied, so results come in whatever order the query returns.
                foreach (var admission in ctx.tw_Admissions.Where(x => admissionIDs.Contains(x.AdmissionID)).ToList())
                {
                    // These three lookups are separate queries per admission. A missing student
                    // leaves person null, which later gives no addresses and null guardians.
                    var student = ctx.tw_Students.FirstOrDefault(s => s.StudentID == admission.StudentID);
                    var person = student == null ? null : ctx.tw_Persons.FirstOrDefault(p => p.PersonID == student.PersonID);
                    var classOf = ctx.tw_ClassOfs.FirstOrDefault(c => c.ClassOfID == admission.ClassOfID);
                    var items = new List<TranscriptItem>();
                    foreach (var x in classes.Where(x => x.e.AdmissionID == admission.AdmissionID))
                    {
                        // A final from another term's assessment period does not count, and when
                        // several match, the first is used.
                        var final = finals.Where(f => f.RegistrationID == x.r.RegistrationID && f.TermID == x.tjp.TermID).Select(f => f.a).FirstOrDefault();
                        // A class with no final assessment in its own term is left off the
                        // transcript.
                        if (final == null) continue;
                        // First throws InvalidOperationException if the term or program is absent
                        // from the loaded lists. A missing super term or department only leaves
                        // those fields empty.
                        var term = terms.First(t => t.TermID == x.tjp.TermID);
                        var superTerm = superTerms.FirstOrDefault(s => s.SuperTermID == term.SuperTermID);
                        var program = programs.First(p => p.ProgramID == x.tjp.ProgramID);
                        // A course with no department, or one whose department row is missing,
                        // gets no department title and order 0.
                        var department = x.c.DepartmentID.HasValue ? departments.FirstOrDefault(d => d.DepartmentID == x.c.DepartmentID.Value) : null;
                        items.Add(new TranscriptItem
                        {
                            AdmissionID = admission.AdmissionID,
                            ProgramID = program.ProgramID,
                            ProgramTitle = program.Title,
                            ProgramOrder = program.Order,
                            ProgramGradeLevel = program.GradeLevel,
                            SuperTermID = term.SuperTermID ?? Guid.Empty,
                            SuperTermTitle = superTerm == null ? null : superTerm.Title,
                            SuperTermBeginDate = superTerm == null ? null : superTerm.BeginDate,
                            CourseID = x.c.CourseID,
                            ClassTitle = x.c.Title,
                            ClassCourseNumber = x.c.CourseNumber,
                            ClassCredits = x.c.Credits,
                            ClassOnTranscript = x.c.OnTranscript,
                            ClassInGPA = x.c.InGPA,
                            ClassCollegeAdmissionInGPA = x.c.InCollegeAdmissionGPA,
                            AssessmentEntryType = x.c.AssessmentEntryType,
                            IsCollegePrep = x.c.IsCollegePrep,
                            DepartmentID = department == null ? Guid.Empty : department.DepartmentID,
                            DepartmentTitle = department == null ? null : department.Title,
                            DepartmentOrder = department == null ? 0 : department.Order,
                            AdmissionNotes = admission.TranscriptNotes,
                            EnrollmentNotes = x.e.TranscriptNotes,
                            TermID = term.TermID,
                            TermCode = term.Code,
                            TermTranscriptAbbreviation = term.TranscriptAbbreviation,
                            TermBegins = term.BeginDate.ToDateTimeNullable(),
                            AssessmentID = final.AssessmentID,
                            AssessmentTitle = final.Title,
                            AssessmentAbbreviation = final.Abbreviation,
                            AssessmentValue = final.Value,
                            AssessmentHonorsValue = final.HonorsValue,
                            AssessmentInGPA = final.InGPA,
                            AssessmentCollegeAdmissionInGPA = final.InCollegeAdmissionGPA,
                            CollegeAdmissionAssessmentValue = final.CollegeAdmissionValue,
                            CollegeAdmissionAssessmentHonorsValue = final.CollegeAdmissionHonorsValue,
                            AssessmentEarnsCredit = final.EarnedCredit,
                            RegOnTranscript = x.r.OnTranscript,
                            RegInGPA = x.r.InGPA,
                            RegCollegeAdmissionInGPA = x.r.InCollegeAdmissionGPA,
                            RegPercentOfCredit = x.r.PercentageOfCredit ?? 100m,
                            IsRepeat = x.r.IsRepeat,
                            CreditTypeInGPA = x.ct.InGPA,
                            CreditTypeCollegeAdmissionInGPA = x.ct.InCollegeAdmissionGPA,
                            CreditTypeEarnCredit = x.ct.EarnCredit,
                            IsHonors = x.r.IsHonors || x.c.IsHonors,
                            IsWeighted = x.r.IsWeighted || x.c.IsWeighted,
                            Enrollment = new Enrollment(x.e),
                            Program = new Program(program)
                        });
                    }

                    // Each item's program's terms for this admission, which its transcript summaries go by.
                    foreach (var item in items)
                        item.Terms = items.Where(i => i.ProgramID == item.ProgramID).Select(i => i.TermID).Distinct().Select(id => new Term(terms.First(t => t.TermID == id))).ToList();

                    // A student with no person gets an empty join list, and the Contains below
                    // then matches no addresses.
                    var joins = person == null ? new List<tw_AddressJoin>() : ctx.tw_AddressJoins.Where(j => j.ParentID == person.PersonID).ToList();
                    var addressIDs = joins.Select(j => j.AddressID).ToList();
                    var addresses = ctx.tw_Addresses.Where(a => addressIDs.Contains(a.AddressID)).ToList();
                    // Sorting descending on Default puts the highest Default value first (true
                    // before false for a flag). Because OrderByDescending is stable, ties keep
                    // query order. Joins whose address row is missing are skipped.
                    var primary = joins.OrderByDescending(j => j.Default).Select(j => addresses.FirstOrDefault(a => a.AddressID == j.AddressID)).FirstOrDefault(a => a != null);
                    // The secondary is the first other joined address. When no primary was found,
                    // no address exists at all, so the secondary is null too.
                    var secondary = joins.Where(j => primary == null || j.AddressID != primary.AddressID).Select(j => addresses.FirstOrDefault(a => a.AddressID == j.AddressID)).FirstOrDefault(a => a != null);
                    // IsGraduated depends only on a non-empty GraduationDate string. Guardians are
                    // the active ones ordered by Order, and the list is null rather than empty
                    // when there is no person.
                    result.Add(new TranscriptAdmission
                    {
                        AdmissionID = admission.AdmissionID,
                        Admission = new Admission(admission),
                        Person = person == null ? null : new Person(person),
                        Items = items,
                        Addresses = addresses.Select(a => new Address(a)).ToList(),
                        StudentAddress = primary == null ? null : new Address(primary),
                        StudentSecondaryAddress = secondary == null ? null : new Address(secondary),
                        StudentIdentification = student == null ? null : student.StudentIdentification,
                        GovernmentIdentification = student == null ? null : student.GovernmentIdentification,
                        ClassOfTitle = classOf == null ? null : classOf.Title,
                        ClassOfGraduationDate = classOf == null ? null : classOf.GraduationDate,
                        IsGraduated = !string.IsNullOrEmpty(admission.GraduationDate),
                        Guardians = person == null ? null : (from g in ctx.tw_Guardians
                                                             join gp in ctx.tw_Persons on g.PersonID equals gp.PersonID
                                                             where g.GuardianOfPersonID == person.PersonID && g.Active
                                                             orderby g.Order
                                                             select gp).ToList().Select(gp => new Person(gp)).ToList()
                    });
                }
                // Holds one entry per admission found, including admissions with no graded
                // classes, whose Items list is empty.
                return result;
            }
        }
    }
}
