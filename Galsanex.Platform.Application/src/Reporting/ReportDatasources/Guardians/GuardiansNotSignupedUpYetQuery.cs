/*
 * Lists students in an academic year none of whose active guardians has a user account. Students
 * are gathered into families that share the same guardian set. Enrollment, guardian, user and
 * person data are loaded with a few queries built on one reusable student subquery. The grouping
 * is done in memory, and families are returned sorted by family name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Reporting.Objects.Guardians;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Guardians
{
   public class GuardiansNotSignupedUpYetQuery : GalsanexReportDatasourceBase<GuardiansNotSignupedUpYetQuery.Parameters, GuardianFamily>
   {
      public class Parameters
      {
         public Nullable<Guid> SuperTermID { get; set; }
      }

      public override Galsanex.Common.Lib.Validation.ValidationResultCollection ValidateParameters(Parameters Parameters)
      {
         var result = Common.Lib.Validation.ValidationResultCollection.Success;

         // The academic year is required because every query filters terms by SuperTermID.
         if (!Parameters.SuperTermID.HasValue) { result.AddResult("SuperTermID", "Please indicate the Academic Year"); }

         return result;
      }

      /// <summary>
      /// Students enrolled in a term of the academic year none of whose active guardians has a user
      /// account, grouped into families of students sharing the same guardians (named by the first
      /// student's last name).
      /// </summary>
      public override List<GuardianFamily> Run(Parameters Parameters)
      {
         using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
         {
            // Distinct student person IDs with an enrollment in any program of any term belonging
            // to the academic year. It stays a query so later queries can embed it.
            var studentQuery = (from e in ctx.tw_Enrollments
                                    join tjp in ctx.tw_TermJoinPrograms on e.TermJoinProgramID equals tjp.TermJoinProgramID
                                    join t in ctx.tw_Terms on tjp.TermID equals t.TermID
                                    join a in ctx.tw_Admissions on e.AdmissionID equals a.AdmissionID
                                    join st in ctx.tw_Students on a.StudentID equals st.StudentID
                                    where t.SuperTermID == Parameters.SuperTermID
                                    select st.PersonID).Distinct();
            // Active guardian links for those students only. Inactive links never count, neither
            // for the user check nor as family members.
            var guardianQuery = ctx.tw_Guardians.Where(g => g.Active && studentQuery.Contains(g.GuardianOfPersonID));
            var studentPersonIDs = studentQuery.ToList();
            var guardians = guardianQuery.ToList();
            // Person IDs of the guardians that have a user record. A single such guardian is
            // enough to drop a student below.
            var withUser = ctx.tw_Users.Where(u => guardianQuery.Select(g => g.PersonID).Contains(u.PersonID)).Select(u => u.PersonID).Distinct().ToList();
            // One lookup of person rows for every student and guardian, keyed by PersonID.
            // Students or guardians without a person row are skipped later.
            var persons = ctx.tw_Persons.Where(p => studentQuery.Contains(p.PersonID) || guardianQuery.Select(g => g.PersonID).Contains(p.PersonID)).ToList().ToDictionary(p => p.PersonID);

            var families = new List<GuardianFamily>();
            var keys = new Dictionary<string, GuardianFamily>();
            foreach (var studentPersonID in studentPersonIDs.Where(id => persons.ContainsKey(id)))
            {
               // The student's guardians in their Order, with duplicates removed and guardians
               // lacking a person row dropped.
               var mine = guardians.Where(g => g.GuardianOfPersonID == studentPersonID).OrderBy(g => g.Order).Select(g => g.PersonID).Distinct().Where(id => persons.ContainsKey(id)).ToList();
               // A student is skipped if any guardian has a user.
               if (mine.Any(id => withUser.Contains(id))) continue;
               // The key sorts IDs before joining, so siblings whose guardians are listed in
               // different orders still share a family. For example, {G2, G1} and {G1, G2} both
               // become "G1,G2".
               var key = string.Join(",", mine.OrderBy(id => id));
               GuardianFamily family;
               // A student with no guardians always gets a family of their own, because an empty
               // key is never stored or looked up.
               if (mine.Count == 0 || !keys.TryGetValue(key, out family))
               {
                  // The family is named after the first student seen for that guardian set, and
                  // its guardians keep that student's Order.
                  family = new GuardianFamily { FamilyName = persons[studentPersonID].Lastname, Students = new List<Person>(), Guardians = mine.Select(id => new Person(persons[id])).ToList() };
                  families.Add(family);
                  if (mine.Count > 0) keys[key] = family;
               }
               family.Students.Add(new Person(persons[studentPersonID]));
            }
            // OrderBy is stable, so families with equal names keep the order in which they were
            // first met.
            return families.OrderBy(f => f.FamilyName).ToList();
         }
      }

      public string GuardianFirstname { get; set; }
      public string GuardianLastname { get; set; }
      public string StudentFirstname { get; set; }
      public string StudentLastname { get; set; }
      public Guid GuardianPersonID { get; set; }
      public Guid StudentPersonID { get; set; }

   }
}
