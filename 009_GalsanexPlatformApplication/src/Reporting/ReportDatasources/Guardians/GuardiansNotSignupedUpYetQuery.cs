using System;
using Galsanex.Platform.Application.Reporting.Objects.Guardians;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Guardians
{
   /// <summary>
   /// One row per guardian and student pair. The query's parameters are the nested Parameters
   /// class, and the rows are GuardianFamily objects.
   /// </summary>
   public class GuardiansNotSignupedUpYetQuery : GalsanexReportDatasourceBase<GuardiansNotSignupedUpYetQuery.Parameters, GuardianFamily>
   {
      public class Parameters
      {
         public Nullable<Guid> SuperTermID { get; set; }
      }

      public override Galsanex.Common.Lib.Validation.ValidationResultCollection ValidateParameters(Parameters Parameters)
      {
         var result = Common.Lib.Validation.ValidationResultCollection.Success;

         // The academic year is the only input, and it is required. An unset SuperTermID adds a
         // result under the "SuperTermID" key.
         if (!Parameters.SuperTermID.HasValue) { result.AddResult("SuperTermID", "Please indicate the Academic Year"); }

         return result;
      }

      /// <summary>
      /// Each row carries one guardian and one student, with names and person IDs.
      /// </summary>
      public string GuardianFirstname { get; set; }
      public string GuardianLastname { get; set; }
      public string StudentFirstname { get; set; }
      public string StudentLastname { get; set; }
      public Guid GuardianPersonID { get; set; }
      public Guid StudentPersonID { get; set; }

   }
}
