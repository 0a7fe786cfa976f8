/*
 * Validates that a school year or term was chosen, then turns the flat rows from
 * ByTermThenProgramQuery into one StudentForFull per program and student pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories
{
    public class ByProgramFullQuery : GalsanexReportDatasourceBase<ByTermThenProgramQuery.Parameters, StudentForFull>
    {
        public override ValidationResultCollection ValidateParameters(ByTermThenProgramQuery.Parameters Parameters)
        {
            var results = ValidationResultCollection.Success;

            // Validation fails only when both are missing, because either ID is enough.
            if (!Parameters.SuperTermID.HasValue && !Parameters.TermID.HasValue)
                results.AddResult("TermID", "Please select a school year or term!");

            return results;
        }

        /// <summary>
        /// One entry per student of the directory rows (ByTermThenProgramQuery), in their order,
        /// with the student's relatives in Relatives, alternately in LeftRelatives and
        /// RightRelatives for the report's two columns.
        /// </summary>
        public override List<StudentForFull> Run(ByTermThenProgramQuery.Parameters Parameters)
        {
            // Because the key includes ProgramID, a student in two programs yields two entries.
            return new ByTermThenProgramQuery().Run(Parameters).GroupBy(x => new { x.ProgramID, x.StudentID }).Select(student =>
            {
                var item = ByTermThenProgramQuery.CopyTo<StudentForFull>(student.First());
                // A row without a household address gets Guid.Empty instead of null.
                item.AddressID = student.First().HouseholdAddressID ?? Guid.Empty;
                // Rows without a ParentID add no relative, so a student with none gets empty
                // relative lists.
                item.Relatives = student.Where(x => x.ParentID.HasValue).Select(x => ByTermThenProgramQuery.CopyTo<StudentForFull>(x)).ToList();
                // For relatives A, B, C and D, Left gets A and C, and Right gets B and D.
                item.LeftRelatives = item.Relatives.Where((x, i) => i % 2 == 0).ToList();
                item.RightRelatives = item.Relatives.Where((x, i) => i % 2 == 1).ToList();
                return item;
            }).ToList();
        }
    }
}
