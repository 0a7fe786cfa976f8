using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    public partial class ApplicationRoleType
    {
        public partial class App
        {
            /// <summary>
            /// The roles a person holds, each with its record's id and its role type's title:
            /// student, teacher, alumnus, guardian, donor, volunteer, associate and employee (the
            /// first employee record, all of them in Employees). Inactive teacher, alumnus, guardian,
            /// associate and employee records count only with IncludeInactive; employees who have
            /// not started yet only with showPending; a public display lists only employees shown
            /// in the directory.
            /// </summary>
            public static PersonAppRoleSummary GetSummaryForPerson(Guid PersonID, bool IsPublic, bool IncludeInactive, bool showPending = false)
            {
                var summary = new PersonAppRoleSummary { PersonID = PersonID };
                using (var ctx = NewDataContext)
                {
                    var roles = ctx.tw_ApplicationRoleTypes;

                    var student = ctx.tw_Students.Where(x => x.PersonID == PersonID)
                        .Select(x => new { x.StudentID, Title = roles.Where(r => r.ApplicationRoleTypeID == x.ApplicationRoleTypeID).Select(r => r.Title).FirstOrDefault() }).FirstOrDefault();
                    if (student != null) { summary.StudentID = student.StudentID; summary.StudentTitle = student.Title; }

                    var teacher = ctx.tw_Teachers.Where(x => x.PersonID == PersonID && (IncludeInactive || x.Active))
                        .Select(x => new { x.TeacherID, Title = roles.Where(r => r.ApplicationRoleTypeID == x.ApplicationRoleTypeID).Select(r => r.Title).FirstOrDefault() }).FirstOrDefault();
                    if (teacher != null) { summary.TeacherID = teacher.TeacherID; summary.TeacherTitle = teacher.Title; }

                    var alumnus = ctx.tw_Alumnus.Where(x => x.PersonID == PersonID && (IncludeInactive || x.Active))
                        .Select(x => new { x.AlumnusID, Title = roles.Where(r => r.ApplicationRoleTypeID == x.ApplicationRoleTypeID).Select(r => r.Title).FirstOrDefault() }).FirstOrDefault();
                    if (alumnus != null) { summary.AlumnusID = alumnus.AlumnusID; summary.AlumnusTitle = alumnus.Title; }

                    var guardian = ctx.tw_Guardians.Where(x => x.PersonID == PersonID && (IncludeInactive || x.Active)).OrderBy(x => x.Order)
                        .Select(x => new { x.GuardianID, Title = roles.Where(r => r.ApplicationRoleTypeID == x.ApplicationRoleTypeID).Select(r => r.Title).FirstOrDefault() }).FirstOrDefault();
                    if (guardian != null) { summary.GuardianID = guardian.GuardianID; summary.GuardianTitle = guardian.Title; }

                    var volunteer = ctx.tw_Volunteers.Where(x => x.PersonID == PersonID).Select(x => (Guid?)x.VolunteerID).FirstOrDefault();
                    summary.VolunteerID = volunteer;

                    var associate = ctx.tw_TermJoinProgramJoinPersons.Where(x => x.PersonID == PersonID && (IncludeInactive || x.Active))
                        .Select(x => new { x.TermJoinProgramJoinPersonID, x.Title }).FirstOrDefault();
                    if (associate != null) { summary.TermJoinProgramJoinPersonID = associate.TermJoinProgramJoinPersonID; summary.AssociateTitle = associate.Title; }
                }

                var donor = DonorProfile.App.GetByParentID(PersonID).FirstOrDefault();
                if (donor != null) { summary.DonorID = donor.DonorProfileID; summary.DonorTitle = donor.CalculatedGivingName; }

                var today = ClientSettingsHelper.ClientNow().Date;
                summary.Employees = Employee.App.GetByPersonID(PersonID).PagedData
                    .Where(e => (IncludeInactive || e.Active)
                        && (showPending || !e.StartDate.HasValue || e.StartDate.Value.Date <= today)
                        && (!IsPublic || e.ShowInDirectory))
                    .OrderBy(e => e.ApplicationRoleTypeTitle).ToList();
                var employee = summary.Employees.FirstOrDefault();
                if (employee != null) { summary.EmployeeID = employee.EmployeeID; summary.EmployeeTitle = employee.ApplicationRoleTypeTitle; }

                return summary;
            }
        }
    }
}
