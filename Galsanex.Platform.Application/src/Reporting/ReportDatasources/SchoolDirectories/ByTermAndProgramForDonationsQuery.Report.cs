/*
 * Adds donation figures to the school directory rows. Run first gets the rows from
 * ByTermThenProgramQuery.Run, which may fill in ChooseTermType on the shared Parameters. It then
 * loads donations whose parent is a person, grouped by parent. Each row gets its relative's gift
 * and pledge amounts, and the amounts are also totalled per student.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using System.Data.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories
{
    public class ByTermAndProgramForDonationsQuery : GalsanexReportDatasourceBase<ByTermThenProgramQuery.Parameters, FlatStudentParent>
    {
        public override ValidationResultCollection ValidateParameters(ByTermThenProgramQuery.Parameters Parameters)
        {
            ValidationResultCollection Results = ValidationResultCollection.Success;

            // Either a school year or a term satisfies this check. ChooseTermType is never read
            // here, unlike in ByTermThenProgramQuery.
            if (!Parameters.SuperTermID.HasValue && !Parameters.TermID.HasValue)
                Results.AddResult("TermID", "Please select a school year or term!");

            return Results;
        }

        /// <summary>
        /// The directory rows (ByTermThenProgramQuery) with each relative's gifts (one-time and
        /// recurring) and pledges (open and completed) given on BeginDate through EndDate, to
        /// CampaignID when one is chosen; GiftTotal and PledgeTotal sum them over the student's
        /// relatives.
        /// </summary>
        public override List<FlatStudentParent> Run(ByTermThenProgramQuery.Parameters Parameters)
        {
            var rows = new ByTermThenProgramQuery().Run(Parameters);
            // This holds the distinct relative IDs found in the rows. Rows without a relative add
            // nothing.
            var parents = new HashSet<Guid>(rows.Where(x => x.ParentID.HasValue).Select(x => x.ParentID.Value));
            using (PlatformDataContext ctx = new PlatformDataContext(Connection.GetConnectionString()))
            {
                int person_class = new Person().GetSystemClassId();
                // A missing bound becomes an open end. Both bounds are inclusive in the filter
                // below.
                DateTime begin = Parameters.BeginDate ?? DateTime.MinValue, end = Parameters.EndDate ?? DateTime.MaxValue;
                // The class and campaign filters run in the database. ToList then loads every
                // match, and the parent and date filters run in memory.
                var donations = ctx.tw_Donations.Where(d => d.ParentSystemClassID == person_class && (Parameters.CampaignID == null || d.DonationCampaignID == Parameters.CampaignID))
                    .Select(d => new { d.ParentID, d.DonationType, d.Amount, d.DonatedOn }).ToList()
                    .Where(d => parents.Contains(d.ParentID) && d.DonatedOn.ToDateTimeNullable() >= begin && d.DonatedOn.ToDateTimeNullable() <= end).ToLookup(d => d.ParentID);
                // With only BeginDate set, the null end formats as empty, giving "<begin> - ".
                string description = Parameters.BeginDate.HasValue || Parameters.EndDate.HasValue
                    ? string.Format("{0:d} - {1:d}", Parameters.BeginDate, Parameters.EndDate) : "All Dates";
                foreach (var row in rows)
                {
                    // A row with no relative looks up Guid.Empty. A missing lookup key yields an
                    // empty sequence, so the amount is 0. Type names must match exactly, and other
                    // types count in neither sum.
                    row.GiftAmount = donations[row.ParentID ?? Guid.Empty].Where(d => d.DonationType == "Gift" || d.DonationType == "Recur Gift").Sum(d => d.Amount);
                    row.PledgeAmount = donations[row.ParentID ?? Guid.Empty].Where(d => d.DonationType == "Open Pledge" || d.DonationType == "Completed Pledge").Sum(d => d.Amount);
                    row.DateDescription = description;
                }
                // A student with two relatives who gave 100 and 50 gets GiftTotal 150 on both
                // rows. The sum covers all of the student's rows, including those from other terms
                // or programs.
                foreach (var student in rows.GroupBy(x => x.StudentID))
                    foreach (var row in student)
                    {
                        row.GiftTotal = student.Sum(x => x.GiftAmount);
                        row.PledgeTotal = student.Sum(x => x.PledgeAmount);
                    }
            }
            return rows;
        }
    }
}
