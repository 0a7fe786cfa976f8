using System;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using Galsanex.Common.Lib;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public partial class SchoolDirectory
    {
        /// <summary>
        /// Plain data carriers for the directory tree. Each program holds its students, and each
        /// student holds their guardians.
        /// </summary>
        public partial class App
        {
            public class Program
            {
                public Guid ProgramID { get; set; }
                public string Title { get; set; }
                public int Order { get; set; }
                public List<Student> Students { get; set; }
                /// <summary>
                /// Nullable, so a program may have no parent. ParentProgramTitle is carried
                /// alongside so the title needs no separate lookup.
                /// </summary>
                public Guid? ParentProgramID { get; set; }
                public string ParentProgramTitle { get; set; }
            }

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

            public class Guardian
            {
                public Guid PersonID { get; set; }
                public string Firstname { get; set; }
                public string Lastname { get; set; }
                /// <summary>
                /// Guardian contact details are kept as the titles of the default address, email
                /// and phone number only.
                /// </summary>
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
                return Build(ProgramID, true);
            }

            private static List<Program> Build(Guid? ProgramID, bool ByParent)
            {
                var termID = ClientSettings.CurrentTerm.GetValue();

                using (var ctx = new Person().NewDataContext)
                {
                    var programs = ctx.tw_Programs.Where(p => p.Active && !p.DontShowInPortal);
                    if (ByParent)
                        programs = ProgramID.HasValue ? programs.Where(p => p.ParentProgramID == ProgramID.Value) : programs.Where(p => p.ParentProgramID != null);
                    else if (ProgramID.HasValue)
                        programs = programs.Where(p => p.ProgramID == ProgramID.Value);

                    var result = programs.OrderBy(p => p.Order).Select(p => new Program
                    {
                        ProgramID = p.ProgramID,
                        Title = p.Title,
                        Order = p.Order,
                        ParentProgramID = p.ParentProgramID,
                        ParentProgramTitle = p.tw_ProgramParentProgram.Title
                    }).ToList();

                    var programIDs = result.Select(p => p.ProgramID).ToList();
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
                    var joins = ctx.tw_PersonJoins.Where(pj => pj.IsGuardian && studentPersonIDs.Contains(pj.OtherPersonID)).Select(pj => new { pj.PersonID, pj.OtherPersonID }).ToList();
                    var guardianIDs = joins.Select(j => j.PersonID).Distinct().ToList();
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

                    foreach (var s in students)
                        s.Guardians = joins.Where(j => j.OtherPersonID == s.PersonID && guardians.ContainsKey(j.PersonID)).Select(j => guardians[j.PersonID]).ToList();

                    foreach (var p in result)
                        p.Students = students.Where(s => s.ProgramID == p.ProgramID).ToList();

                    return result;
                }
            }
        }
    }
}
