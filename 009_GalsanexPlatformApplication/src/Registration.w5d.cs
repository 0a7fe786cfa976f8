using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Registration
    {
        public partial class App
        {
            // Students of the given registrations (registration -> enrollment -> admission).
            private static IQueryable<Guid> StudentIDsFor(PlatformDataContext ctx, List<Guid> RegistrationIDs)
            {
                return from r in ctx.tw_Registrations
                       join e in ctx.tw_Enrollments on r.EnrollmentID equals e.EnrollmentID
                       join a in ctx.tw_Admissions on e.AdmissionID equals a.AdmissionID
                       where RegistrationIDs.Contains(r.RegistrationID)
                       select a.StudentID;
            }

            // Guardians of the students of the given registrations.
            private static IQueryable<Guid> GuardianIDsFor(PlatformDataContext ctx, List<Guid> RegistrationIDs)
            {
                var students = StudentIDsFor(ctx, RegistrationIDs);
                return ctx.tw_Guardians.Where(g => students.Contains(g.GuardianOfPersonID)).Select(g => g.PersonID);
            }

            // Persons among PersonIDs whose default address receives mail, each once, by name.
            private static PagedResult<Person.Full> PersonsWithDefaultAddressThatReceivesMail(PlatformDataContext ctx, IQueryable<Guid> PersonIDs, QueryModifier modifier)
            {
                return Person.App.search_query(ctx, modifier)
                    .Where(p => PersonIDs.Contains(p.PersonID)
                        && ctx.tw_AddressJoins.Any(aj => aj.ParentID == p.PersonID && aj.Default && aj.ReceiveMail))
                    .OrderBy(p => p.Lastname).ThenBy(p => p.Firstname)
                    .Apply(ctx, null);
            }

            // Default addresses of PersonIDs that receive mail, each household once.
            private static PagedResult<Address.Full> HouseholdsThatReceiveMailFor(PlatformDataContext ctx, IQueryable<Guid> PersonIDs)
            {
                return Address.App.search_query(ctx, null)
                    .Where(a => ctx.tw_AddressJoins
                        .Where(aj => PersonIDs.Contains(aj.ParentID) && aj.ReceiveMail && aj.Default)
                        .Select(aj => aj.AddressID)
                        .Contains(a.AddressID))
                    .OrderBy(a => a.FamilySalutation)
                    .Apply(ctx, null);
            }

            public static PagedResult<Person.Full> GetStudentListWithAddressesThatReceiveMail(List<Guid> RegistrationIDs, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    return PersonsWithDefaultAddressThatReceivesMail(ctx, StudentIDsFor(ctx, RegistrationIDs), modifier);
                }
            }

            public static PagedResult<Person.Full> GetGuardianListWithAddressesThatReceiveMail(List<Guid> RegistrationIDs, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    return PersonsWithDefaultAddressThatReceivesMail(ctx, GuardianIDsFor(ctx, RegistrationIDs), modifier);
                }
            }

            public static PagedResult<Address.Full> GetHouseholdsThatReceiveMailForStudents(List<Guid> RegistrationIDs)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    return HouseholdsThatReceiveMailFor(ctx, StudentIDsFor(ctx, RegistrationIDs));
                }
            }

            public static PagedResult<Address.Full> GetHouseholdsThatReceiveMailForGuardians(List<Guid> RegistrationIDs)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    return HouseholdsThatReceiveMailFor(ctx, GuardianIDsFor(ctx, RegistrationIDs));
                }
            }
        }
    }
}
