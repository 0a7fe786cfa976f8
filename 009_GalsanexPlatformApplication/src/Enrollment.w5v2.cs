using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Enrollment
    {
        public partial class App
        {
            /// <summary>
            /// The programs of the current enrollments (terms running today) of the students the
            /// person is an active guardian of; the wards' form of GetCurrentEnrollmentsForPersonsStudent.
            /// </summary>
            public static List<Program> GetCurrentEnrollmentsForWardsOfPerson(Guid PersonID)
            {
                using (PlatformDataContext ctx = Enrollment.NewDataContext)
                {
                    var enrollments = CreateEnrollmentLogicForToday(ctx);
                    var wards = ctx.tw_Guardians.Where(g => g.PersonID == PersonID && g.Active).Select(g => g.GuardianOfPersonID);
                    return (from e in ctx.tw_Enrollments
                            where enrollments.Contains(e.EnrollmentID) && wards.Contains(e.tw_Admission.tw_Student.PersonID)
                            select e.tw_TermJoinProgram.tw_Program).Distinct().ToList().Select(p => new Program(p)).ToList();
                }
            }
        }
    }
}
