using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	public partial class PersonUserCode
	{
		public partial class App
		{
			/// <summary>
			/// Sorts the persons for the send-signup-link form: those already tied to a user
			/// (AlreadyHas, with the user name), those without a default email (HasNoEmail) and the
			/// rest (GenerateFor); HitCount is how many will be mailed.
			/// </summary>
			public static object GetCandidates(List<Guid> PersonIDs)
			{
				var generateFor = new List<Person.Full>();
				var hasNoEmail = new List<Person.Full>();
				var alreadyHas = new List<object>();
				foreach (var personID in PersonIDs.Distinct())
				{
					var person = Person.App.GetFull(personID);
					if (person == null) continue;
					var users = User.App.GetByPersonID(personID).PagedData;
					var user = users == null ? null : users.FirstOrDefault();
					if (user != null)
						alreadyHas.Add(new { person.PersonID, person.Firstname, person.Lastname, user.UserName });
					else if (string.IsNullOrEmpty(person.DefaultEmailAddressTitle))
						hasNoEmail.Add(person);
					else
						generateFor.Add(person);
				}
				return new { GenerateFor = generateFor, AlreadyHas = alreadyHas, HasNoEmail = hasNoEmail, HitCount = generateFor.Count };
			}

			/// <summary>The candidates among the active guardians of the leads' students.</summary>
			public static object GetGuardianCandidatesForLeads(List<Guid> LeadIDs)
			{
				using (var ctx = new PlatformDataContext(Data.Connection.GetConnectionString()))
				{
					var students = ctx.tw_Leads.Where(l => LeadIDs.Contains(l.LeadID) && l.StudentID != null).Select(l => l.tw_Student.PersonID);
					return GetCandidates(GuardiansOf(ctx, students));
				}
			}

			/// <summary>The candidates among the active guardians of the enrolled students.</summary>
			public static object GetGuardianCandidatesForEnrollments(List<Guid> EnrollmentIDs)
			{
				using (var ctx = new PlatformDataContext(Data.Connection.GetConnectionString()))
				{
					return GetCandidates(GuardiansOf(ctx, StudentsOf(ctx, EnrollmentIDs)));
				}
			}

			/// <summary>The candidates among the enrolled students themselves.</summary>
			public static object GetStudentCandidatesForEnrollments(List<Guid> EnrollmentIDs)
			{
				using (var ctx = new PlatformDataContext(Data.Connection.GetConnectionString()))
				{
					return GetCandidates(StudentsOf(ctx, EnrollmentIDs).Distinct().ToList());
				}
			}

			static IQueryable<Guid> StudentsOf(PlatformDataContext ctx, List<Guid> EnrollmentIDs)
			{
				return ctx.tw_Enrollments.Where(e => EnrollmentIDs.Contains(e.EnrollmentID)).Select(e => e.tw_Admission.tw_Student.PersonID);
			}

			static List<Guid> GuardiansOf(PlatformDataContext ctx, IQueryable<Guid> StudentPersonIDs)
			{
				return ctx.tw_Guardians.Where(g => g.Active && StudentPersonIDs.Contains(g.GuardianOfPersonID)).Select(g => g.PersonID).Distinct().ToList();
			}
		}
	}
}
