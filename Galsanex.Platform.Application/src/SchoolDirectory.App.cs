/*
 * Builds the read-only data for a school directory for the current term, which is read from
 * ClientSettings. Build serves both list methods: it selects the visible programs, loads the
 * term's enrollments in them and finds each enrolled student's guardians through the guardian
 * person joins. It then attaches guardians to students and students to programs in memory. Search
 * uses the same program and term rules to collect person IDs for each role, then returns paged
 * person rows labelled with their roles. Every method opens and disposes its own data context, so
 * the objects it returns are detached.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using Galsanex.Common.Lib;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public partial class SchoolDirectory
    {
        public partial class App
        {
            /// <summary>
            /// One program row of the directory. Build fills Students after the program query, and
            /// the list is empty, not null, when no enrollment matches.
            /// </summary>
            public class Program
            {
                public Guid ProgramID { get; set; }
                public string Title { get; set; }
                public int Order { get; set; }
                public List<Student> Students { get; set; }
                public Guid? ParentProgramID { get; set; }
                public string ParentProgramTitle { get; set; }
            }

            /// <summary>
            /// One enrollment of a student in a program. Build uses ProgramID to place it under its
            /// program and sets Guardians from the person joins.
            /// </summary>
            public class Student
            {
                public Guid StudentID { get; set; }
                public Guid? ProgramID { get; set; }
                public string Firstname { get; set; }
                public string Lastname { get; set; }
                public Guid PersonID { get; set; }
                public List<Guardian> Guardians { get; set; }
                public Guid? MetaDataGroupID { get; set; }
                public bool IsPublic { get; set; }
                //the view to use for this student to load custom layouts
                public string ViewName { get; set; }
            }

            /// <summary>
            /// Guardian contact summary taken from the person search query. Build makes one
            /// instance per guardian person and shares it among all of that guardian's students, so
            /// a change made through one student shows on all of them.
            /// </summary>
            public class Guardian
            {
                public Guid PersonID { get; set; }
                public string Firstname { get; set; }
                public string Lastname { get; set; }
                public string DefaultAddressTitle { get; set; }
                public string DefaultEmailAddressTitle { get; set; }
                public string DefaultPhoneNumberTitle { get; set; }
            }

            /// <summary>
            /// Active programs (or the one given) in their order, each with the students enrolled in
            /// it in the current term and each student's guardians. ApplicationRoleCode is read with
            /// the other view parameters; the student list has no role filter.
            /// </summary>
            public static List<Program> SearchList(QueryModifier modifier, Guid? ProgramID, string ApplicationRoleCode)
            {
                return Build(ProgramID, false);
            }

            /// <summary>
            /// Same, for the programs under the given parent program (under any parent when none
            /// is given), each carrying its parent's title.
            /// </summary>
            public static List<Program> SearchListByParentProgram(QueryModifier modifier, Guid? ProgramID, string ApplicationRoleCode)
            {
                // Passing true makes Build filter on the parent program instead of on the program
                // itself.
                return Build(ProgramID, true);
            }

            /// <summary>
            /// The people of the directory, one row each: the students enrolled in the current
            /// term in active programs shown in the portal, their guardians, and the teachers of
            /// those programs' courses in that term; narrowed by program, program group and role
            /// (STUDENT, GUARDIAN, TEACHER) when given.
            /// </summary>
            public static PagedResult<Person.Full> Search(QueryModifier modifier, Guid? ProgramID, Guid? ProgramGroupID, string ApplicationRoleCode)
            {
                // The term is read once, so all three role queries use the same term.
                var termID = ClientSettings.CurrentTerm.GetValue();

                using (var ctx = new Person().NewDataContext)
                {
                    // This stays a deferred query of program IDs and is embedded as a subquery in
                    // the student and teacher queries instead of running on its own.
                    var programs = ctx.tw_Programs.Where(p => p.Active && !p.DontShowInPortal).Select(p => p.ProgramID);
                    if (ProgramID.HasValue) programs = programs.Where(p => p == ProgramID.Value);
                    // A program is kept only if the join table links it to the given group.
                    if (ProgramGroupID.HasValue) programs = programs.Where(p => ctx.tw_ProgramGroupJoinPrograms.Any(g => g.ProgramGroupID == ProgramGroupID.Value && g.ProgramID == p));

                    // Distinct removes a person enrolled in more than one matching program. ToList
                    // runs the query so the list can be used both inside later SQL and in memory
                    // for the role labels.
                    var students = ctx.tw_Enrollments.Where(e => e.tw_TermJoinProgram.TermID == termID && programs.Contains(e.tw_TermJoinProgram.ProgramID))
                        .Select(e => e.tw_Admission.tw_Student.PersonID).Distinct().ToList();
                    // In a guardian join, OtherPersonID is the student and PersonID is the
                    // guardian. The guardian set comes from all enrolled students, even when the
                    // role filter asks only for teachers.
                    var guardians = ctx.tw_PersonJoins.Where(pj => pj.IsGuardian && students.Contains(pj.OtherPersonID)).Select(pj => pj.PersonID).Distinct().ToList();
                    // A teacher counts when they teach a course in the current term that belongs
                    // to at least one of the filtered programs.
                    var teachers = ctx.tw_CourseJoinTeachers.Where(t => t.tw_Course.TermID == termID && t.tw_Course.tw_ProgramJoinCourses.Any(pc => programs.Contains(pc.ProgramID)))
                        .Select(t => t.tw_Teacher.PersonID).Distinct().ToList();

                    // A null or empty role code takes all three groups. A code other than the
                    // three listed adds nothing, so the search returns no rows.
                    var people = new List<Guid>();
                    if (string.IsNullOrEmpty(ApplicationRoleCode) || ApplicationRoleCode == "STUDENT") people.AddRange(students);
                    if (string.IsNullOrEmpty(ApplicationRoleCode) || ApplicationRoleCode == "GUARDIAN") people.AddRange(guardians);
                    if (string.IsNullOrEmpty(ApplicationRoleCode) || ApplicationRoleCode == "TEACHER") people.AddRange(teachers);
                    // Distinct keeps one row for a person who holds more than one role, such as a
                    // teacher who is also a guardian.
                    people = people.Distinct().ToList();

                    // Sorting, filtering and paging from the modifier are applied after the person
                    // restriction, so totals count only directory people.
                    var result = Person.App.search_query(ctx).Where(p => people.Contains(p.PersonID)).Apply(ctx, modifier);
                    // Labels are computed from all three lists whatever the role filter was. A
                    // person found as a guardian who also teaches gets "Guardian, Teacher".
                    foreach (var p in result)
                        p.ApplicationRolesDescription = string.Join(", ", new[] { students.Contains(p.PersonID) ? "Student" : null, guardians.Contains(p.PersonID) ? "Guardian" : null, teachers.Contains(p.PersonID) ? "Teacher" : null }.Where(r => r != null));
                    return result;
                }
            }

            private static List<Program> Build(Guid? ProgramID, bool ByParent)
            {
                var termID = ClientSettings.CurrentTerm.GetValue();

                using (var ctx = new Person().NewDataContext)
                {
                    // Same visibility rule as Search: the program is active and shown in the
                    // portal.
                    var programs = ctx.tw_Programs.Where(p => p.Active && !p.DontShowInPortal);
                    // By parent with an ID, this yields the children of that program; without an
                    // ID it yields every program that has a parent. Otherwise an ID narrows the
                    // result to that one program, and no ID keeps all.
                    if (ByParent)
                        programs = ProgramID.HasValue ? programs.Where(p => p.ParentProgramID == ProgramID.Value) : programs.Where(p => p.ParentProgramID != null);
                    else if (ProgramID.HasValue)
                        programs = programs.Where(p => p.ProgramID == ProgramID.Value);

                    // Programs are sorted by Order here, and that order is kept when students are
                    // attached below.
                    var result = programs.OrderBy(p => p.Order).Select(p => new Program
                    {
                        ProgramID = p.ProgramID,
                        Title = p.Title,
                        Order = p.Order,
                        ParentProgramID = p.ParentProgramID,
                        ParentProgramTitle = p.tw_ProgramParentProgram.Title
                    }).ToList();

                    // The IDs come from the programs already loaded, so the enrollment query sees
                    // only the programs being returned.
                    var programIDs = result.Select(p => p.ProgramID).ToList();
                    // Students are sorted by last name, then first name, and each program's list
                    // keeps that order because the later Where preserves sequence. A student
                    // enrolled in two returned programs gets a separate Student object under each.
                    var students = (from e in ctx.tw_Enrollments
                                    where e.tw_TermJoinProgram.TermID == termID && programIDs.Contains(e.tw_TermJoinProgram.ProgramID)
                                    orderby e.tw_Admission.tw_Student.tw_Person.Lastname, e.tw_Admission.tw_Student.tw_Person.Firstname
                                    select new Student
                                    {
                                        StudentID = e.tw_Admission.StudentID,
                                        ProgramID = e.tw_TermJoinProgram.ProgramID,
                                        PersonID = e.tw_Admission.tw_Student.PersonID,
                                        Firstname = e.tw_Admission.tw_Student.tw_Person.Firstname,
                                        Lastname = e.tw_Admission.tw_Student.tw_Person.Lastname,
                                        MetaDataGroupID = e.tw_Admission.tw_Student.MetaDataGroupID
                                    }).ToList();

                    var studentPersonIDs = students.Select(s => s.PersonID).Distinct().ToList();
                    // The joins are kept as guardian and student pairs, so a guardian linked to
                    // several students is loaded once and attached to each.
                    var joins = ctx.tw_PersonJoins.Where(pj => pj.IsGuardian && studentPersonIDs.Contains(pj.OtherPersonID)).Select(pj => new { pj.PersonID, pj.OtherPersonID }).ToList();
                    var guardianIDs = joins.Select(j => j.PersonID).Distinct().ToList();
                    // ToList runs the query first, so the dictionary keyed by PersonID is built in
                    // memory.
                    var guardians = Person.App.search_query(ctx).Where(p => guardianIDs.Contains(p.PersonID)).ToList()
                        .ToDictionary(p => p.PersonID, p => new Guardian
                        {
                            PersonID = p.PersonID,
                            Firstname = p.Firstname,
                            Lastname = p.Lastname,
                            DefaultAddressTitle = p.DefaultAddressTitle,
                            DefaultEmailAddressTitle = p.DefaultEmailAddressTitle,
                            DefaultPhoneNumberTitle = p.DefaultPhoneNumberTitle
                        });

                    // The ContainsKey check drops join rows whose guardian the person search query
                    // did not return.
                    foreach (var s in students)
                        s.Guardians = joins.Where(j => j.OtherPersonID == s.PersonID && guardians.ContainsKey(j.PersonID)).Select(j => guardians[j.PersonID]).ToList();

                    // Students are grouped by ProgramID. Programs with no enrollments end up with
                    // an empty list.
                    foreach (var p in result)
                        p.Students = students.Where(s => s.ProgramID == p.ProgramID).ToList();

                    return result;
                }
            }
        }
    }
}
