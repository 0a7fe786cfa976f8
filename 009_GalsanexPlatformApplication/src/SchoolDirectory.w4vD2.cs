using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public partial class SchoolDirectory
    {
        public partial class App
        {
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
