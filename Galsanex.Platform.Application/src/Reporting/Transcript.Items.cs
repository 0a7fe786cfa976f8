/*
 * Collects, for each chosen admission, the classes it took that have a final grade, for the
 * transcript builders to total. Terms and programs are loaded into memory first. Small lookups
 * turn term IDs into begin dates and program IDs into program order, so ranges are checked by date
 * and order instead of by ID. The admission list is built first, then its classes, then the final
 * grades. These are then matched up per admission into TranscriptItem rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting
{
    public partial class Transcript
    {
        /// <summary>
        /// The graded classes of each admission gathered: the admission itself when AdmissionID is
        /// given, else every admission enrolled in a gathered term (GatherStartTermID to
        /// GatherEndTermID, by begin date) and program (RunForProgramID, else StartProgramID to
        /// EndProgramID by program order). Each admission then gets every class it was registered
        /// in with a final assessment, limited to the terms IncludeStartTermID to IncludeEndTermID
        /// when given. The credit and GPA rules are applied by the callers.
        /// </summary>
        public static List<TranscriptAdmission> GetTranscriptItems(Guid? AdmissionID, Guid? StartProgramID, Guid? EndProgramID, Guid? RunForProgramID,
            Guid? GatherStartTermID, Guid? GatherEndTermID, Guid? IncludeStartTermID, Guid? IncludeEndTermID)
        {
            // A single context serves every query below and is disposed when the method returns.
            using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
            {
                // Loaded once so beginOf, orderOf and the later First lookups run in memory for
                // every row.
                var terms = ctx.tw_Terms.ToList();
                var programs = ctx.tw_Programs.ToList();
                // Gives null both when the ID is null and when no term matches it.
                Func<Guid?, DateTime?> beginOf = id => id.HasValue ? terms.Where(t => t.TermID == id.Value).Select(t => t.BeginDate.ToDateTimeNullable()).FirstOrDefault() : null;
                // The cast to int? makes an unknown program give null rather than 0.
                Func<Guid?, int?> orderOf = id => id.HasValue ? programs.Where(p => p.ProgramID == id.Value).Select(p => (int?)p.Order).FirstOrDefault() : null;
                // A null bound is open. If a bound is set but the term has no begin date, the term
                // fails. Example: from is the first of January, to is null, and a term beginning
                // in February passes.
                Func<Guid, DateTime?, DateTime?, bool> termBetween = (termID, from, to) =>
                {
                    var begin = beginOf(termID);
                    return (!from.HasValue || (begin.HasValue && begin.Value >= from.Value)) && (!to.HasValue || (begin.HasValue && begin.Value <= to.Value));
                };

                // When an admission is given, all gather and program arguments are ignored.
                List<Guid> admissionIDs;
                if (AdmissionID.HasValue)
                {
                    admissionIDs = new List<Guid> { AdmissionID.Value };
                }
                else
                {
                    var gatherFrom = beginOf(GatherStartTermID);
                    // With no end term the start term's date closes the range, so only terms
                    // starting that same day are gathered.
                    var gatherTo = beginOf(GatherEndTermID ?? GatherStartTermID);
                    // An unknown or null program ID opens that side of the order range.
                    var startOrder = orderOf(StartProgramID);
                    var endOrder = orderOf(EndProgramID);
                    // Pulled into memory because the filters below call the C# lookups above.
                    var enrolled = (from e in ctx.tw_Enrollments
                                    join tjp in ctx.tw_TermJoinPrograms on e.TermJoinProgramID equals tjp.TermJoinProgramID
                                    select new { e.AdmissionID, tjp.TermID, tjp.ProgramID }).ToList();
                    admissionIDs = enrolled.Where(x => termBetween(x.TermID, gatherFrom, gatherTo)).Where(x =>
                    {
                        // A single program, when given, overrides the start and end program range.
                        if (RunForProgramID.HasValue) return x.ProgramID == RunForProgramID.Value;
                        var order = orderOf(x.ProgramID);
                        // A program with no order fails any set bound, since comparing a null int?
                        // is false.
                        return (!startOrder.HasValue || order >= startOrder) && (!endOrder.HasValue || order <= endOrder);
                    }).Select(x => x.AdmissionID).Distinct().ToList();
                }

                // Unlike the gather range, a missing include end does not fall back to the start,
                // so that side stays open.
                var includeFrom = beginOf(IncludeStartTermID);
                var includeTo = beginOf(IncludeEndTermID);
                // The inner joins drop registrations whose course or credit type has no matching
                // row. The term filter runs after loading.
                var classes = (from e in ctx.tw_Enrollments
                               where admissionIDs.Contains(e.AdmissionID)
                               join tjp in ctx.tw_TermJoinPrograms on e.TermJoinProgramID equals tjp.TermJoinProgramID
                               join r in ctx.tw_Registrations on e.EnrollmentID equals r.EnrollmentID
                               join c in ctx.tw_Courses on r.CourseID equals c.CourseID
                               join ct in ctx.tw_CreditTypes on r.CreditTypeID equals ct.CreditTypeID
                               select new { e, tjp, r, c, ct }).ToList()
                               .Where(x => termBetween(x.tjp.TermID, includeFrom, includeTo)).ToList();
                var registrationIDs = classes.Select(x => x.r.RegistrationID).ToList();
                // Only final assessment periods count. Their TermID is kept so a grade is matched
                // to the class's own term.
                var finals = (from rj in ctx.tw_RegistrationJoinAssessmentPeriods
                              join ap in ctx.tw_AssessmentPeriods on rj.AssessmentPeriodID equals ap.AssessmentPeriodID
                              join a in ctx.tw_Assessments on rj.AssessmentID equals a.AssessmentID
                              where ap.IsFinal && registrationIDs.Contains(rj.RegistrationID)
                              select new { rj.RegistrationID, ap.TermID, a }).ToList();
                var departments = ctx.tw_Departments.ToList();

                var result = new List<TranscriptAdmission>();
                foreach (var admission in ctx.tw_Admissions.Where(x => admissionIDs.Contains(x.AdmissionID)).ToList())
                {
                    // When no student matches, this is Guid.Empty and the person lookup gives
                    // null.
                    var personID = ctx.tw_Students.Where(s => s.StudentID == admission.StudentID).Select(s => s.PersonID).FirstOrDefault();
                    var person = ctx.tw_Persons.FirstOrDefault(p => p.PersonID == personID);
                    var items = new List<TranscriptItem>();
                    foreach (var x in classes.Where(x => x.e.AdmissionID == admission.AdmissionID))
                    {
                        // The grade must come from the same registration and term. If several
                        // match, the first one is used. Classes with no final grade are skipped.
                        var final = finals.Where(f => f.RegistrationID == x.r.RegistrationID && f.TermID == x.tjp.TermID).Select(f => f.a).FirstOrDefault();
                        if (final == null) continue;
                        // First throws if the term or program is missing from the lists loaded
                        // above.
                        var term = terms.First(t => t.TermID == x.tjp.TermID);
                        var program = programs.First(p => p.ProgramID == x.tjp.ProgramID);
                        // Courses with no known department get Guid.Empty, a null title and order
                        // 0. They then share one department group in the summaries.
                        var department = x.c.DepartmentID.HasValue ? departments.FirstOrDefault(d => d.DepartmentID == x.c.DepartmentID.Value) : null;
                        // A missing credit percentage counts as 100, which is full credit. Honors
                        // and weighting are set if either the registration or the course sets
                        // them.
                        items.Add(new TranscriptItem
                        {
                            AdmissionID = admission.AdmissionID,
                            ProgramID = program.ProgramID,
                            SuperTermID = term.SuperTermID ?? Guid.Empty,
                            ProgramTitle = program.Title,
                            ProgramOrder = program.Order,
                            DepartmentID = department == null ? Guid.Empty : department.DepartmentID,
                            DepartmentTitle = department == null ? null : department.Title,
                            DepartmentOrder = department == null ? 0 : department.Order,
                            AdmissionNotes = admission.TranscriptNotes,
                            EnrollmentNotes = x.e.TranscriptNotes,
                            ClassTitle = x.c.Title,
                            TermID = term.TermID,
                            TermCode = term.Code,
                            TermBegins = term.BeginDate.ToDateTimeNullable(),
                            AssessmentTitle = final.Title,
                            AssessmentAbbreviation = final.Abbreviation,
                            AssessmentValue = final.Value,
                            AssessmentHonorsValue = final.HonorsValue,
                            AssessmentInGPA = final.InGPA,
                            AssessmentEarnsCredit = final.EarnedCredit,
                            ClassCredits = x.c.Credits,
                            ClassOnTranscript = x.c.OnTranscript,
                            ClassInGPA = x.c.InGPA,
                            RegOnTranscript = x.r.OnTranscript,
                            RegInGPA = x.r.InGPA,
                            RegPercentOfCredit = x.r.PercentageOfCredit ?? 100m,
                            CreditTypeInGPA = x.ct.InGPA,
                            CreditTypeEarnCredit = x.ct.EarnCredit,
                            IsHonors = x.r.IsHonors || x.c.IsHonors,
                            IsWeighted = x.r.IsWeighted || x.c.IsWeighted,
                            Enrollment = new Enrollment(x.e),
                            Program = new Program(program)
                        });
                    }
                    // Addresses are found through joins whose ParentID is the person. Guid.Empty
                    // skips the query.
                    var addressIDs = personID == Guid.Empty ? new List<Guid>() : ctx.tw_AddressJoins.Where(j => j.ParentID == personID).Select(j => j.AddressID).ToList();
                    // Only StudentAddresses is filled here. The other address lists read by
                    // GetTranscripts keep their defaults.
                    result.Add(new TranscriptAdmission
                    {
                        AdmissionID = admission.AdmissionID,
                        Admission = new Admission(admission),
                        Person = person == null ? null : new Person(person),
                        Items = items,
                        StudentAddresses = ctx.tw_Addresses.Where(a => addressIDs.Contains(a.AddressID)).ToList().Select(a => new Address(a)).ToList(),
                        ClassOfTitle = ctx.tw_ClassOfs.Where(c => c.ClassOfID == admission.ClassOfID).Select(c => c.Title).FirstOrDefault()
                    });
                }
                // Admissions appear in database order. Any sorting by name is left to the caller.
                return result;
            }
        }
    }
}
