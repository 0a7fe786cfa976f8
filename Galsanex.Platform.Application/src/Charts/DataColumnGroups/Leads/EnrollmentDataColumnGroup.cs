/*
 * Defines the "Enrollments" chart columns, which come in three kinds. Status columns look up the
 * completed, in-progress or waitlisted status and call GetSimpleForStatus, and some add a
 * predicate on IsSEVIS. Potential columns call GetFromLeadEnrollmentConfig with a per-row maximum
 * selector and a second delegate. That delegate counts values for the row's ProgramID by calling
 * this class's own completed and pending columns. The Capacity, Ideal and Guestimate columns pass
 * only a selector.
 */
using System;
using System.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Charts.DataColumnGroups.Leads
{
    public class EnrollmentDataColumnGroup : ChartDataColumnGroupBase
    {
        public override string Title => "Enrollments";

        /// <summary>
        /// The three completed columns share one status. They differ only in the second argument
        /// and the IsSEVIS predicate.
        /// </summary>
        [ChartDataColumnMethod("947DD9E7-19B7-4B2D-B8CD-EA1CCDDA6BFD", "Enrollment Completed: All")]
        public static ChartDataColumnValueResult EnrollmentCompletedAll(ChartDateRange Range)
        {
            var unique_code = new EnrollmentCompletedLeadStatus().UniqueCode;
            var status = LeadStatus.App.GetByCode(unique_code);

            return ChartDataColumnHelper.GetSimpleForStatus(status.LeadStatusID, null, Range);
        }

        [ChartDataColumnMethod("D4EE4B8C-F4BA-4D1B-970B-3ED4FC6B1158", "Enrollment Completed: New")]
        public static ChartDataColumnValueResult EnrollmentCompletedNew(ChartDateRange Range)
        {
            var unique_code = new EnrollmentCompletedLeadStatus().UniqueCode;
            var status = LeadStatus.App.GetByCode(unique_code);

            // New and Re-enrollment add x => x.IsSEVIS == false, so SEVIS values are excluded from
            // them. The SEVIS columns instead pass null together with IsSEVIS == true.
            return ChartDataColumnHelper.GetSimpleForStatus(status.LeadStatusID, false, Range, x => x.IsSEVIS == false);
        }

        [ChartDataColumnMethod("E759BAFD-EF68-428F-81B4-27C1C84049E8", "Enrollment Completed: Re-enrollment")]
        public static ChartDataColumnValueResult EnrollmentCompletedReenrollment(ChartDateRange Range)
        {
            var unique_code = new EnrollmentCompletedLeadStatus().UniqueCode;
            var status = LeadStatus.App.GetByCode(unique_code);

            return ChartDataColumnHelper.GetSimpleForStatus(status.LeadStatusID, true, Range, x => x.IsSEVIS == false);
        }

        [ChartDataColumnMethod("B40395C6-98B4-4072-B5A4-3472CB117AF6", "Enrollment Completed: SEVIS")]
        public static ChartDataColumnValueResult EnrollmentCompletedSEVIS(ChartDateRange Range)
        {
            var unique_code = new EnrollmentCompletedLeadStatus().UniqueCode;
            var status = LeadStatus.App.GetByCode(unique_code);

            // SEVIS keeps only values with IsSEVIS == true and passes null rather than false or
            // true.
            return ChartDataColumnHelper.GetSimpleForStatus(status.LeadStatusID, null, Range, x => x.IsSEVIS == true);
        }

        [ChartDataColumnMethod("15252D16-8FAD-4DF1-9899-22ED410A1058", "Enrollment Pending: All")]
        public static ChartDataColumnValueResult EnrollmentPendingAll(ChartDateRange Range)
        {
            // The pending columns mirror the completed ones but use the in-progress status.
            var unique_code = new EnrollmentInProgressLeadStatus().UniqueCode;
            var status = LeadStatus.App.GetByCode(unique_code);

            return ChartDataColumnHelper.GetSimpleForStatus(status.LeadStatusID, null, Range);
        }

        [ChartDataColumnMethod("EE1681F0-53CE-47E0-A0A7-C503673CA196", "Enrollment Pending: New Enrollment")]
        public static ChartDataColumnValueResult EnrollmentPendingNew(ChartDateRange Range)
        {
            var unique_code = new EnrollmentInProgressLeadStatus().UniqueCode;
            var status = LeadStatus.App.GetByCode(unique_code);

            return ChartDataColumnHelper.GetSimpleForStatus(status.LeadStatusID, false, Range, x => x.IsSEVIS == false);
        }

        [ChartDataColumnMethod("737EB72F-3917-467A-AAB5-E5BDEE8FC48F", "Enrollment Pending: Re-Enrollment")]
        public static ChartDataColumnValueResult EnrollmentPendingReEnrollment(ChartDateRange Range)
        {
            var unique_code = new EnrollmentInProgressLeadStatus().UniqueCode;
            var status = LeadStatus.App.GetByCode(unique_code);

            return ChartDataColumnHelper.GetSimpleForStatus(status.LeadStatusID, true, Range, x => x.IsSEVIS == false);
        }

        [ChartDataColumnMethod("EB31ABE1-7FC8-4294-A302-957BAF878A1D", "Enrollment Pending: SEVIS")]
        public static ChartDataColumnValueResult EnrollmentPendingSEVIS(ChartDateRange Range)
        {
            var unique_code = new EnrollmentInProgressLeadStatus().UniqueCode;
            var status = LeadStatus.App.GetByCode(unique_code);

            return ChartDataColumnHelper.GetSimpleForStatus(status.LeadStatusID, null, Range, x => x.IsSEVIS == true);
        }

        [ChartDataColumnMethod("F1F4EE9E-E863-47F4-B5F2-2EA2AE6E9783", "Enrollment Potential: All")]
        public static ChartDataColumnValueResult EnrollmentPotentialAll(ChartDateRange Range)
        {
            // The first delegate picks each row's maximum: ClassSizeMaxOverride when it has a
            // value, otherwise lec.ClassSizeMax. For example, an override of 35 gives 35, and a
            // null override with a configured 40 gives 40. The second delegate supplies the count
            // for the same row.
            return ChartDataColumnHelper.GetFromLeadEnrollmentConfig(Range, (j, lec) => j.ClassSizeMaxOverride ?? lec.ClassSizeMax, (j1, lec1) =>
            {
                // Each time the helper invokes this delegate, both columns are computed again for
                // the whole Range and then filtered to j1's ProgramID. For example, 12 completed
                // and 5 pending values with that ProgramID give 17.
                return EnrollmentCompletedAll(Range).Values.Where(x => x.ProgramID == j1.ProgramID).Count() +
                    EnrollmentPendingAll(Range).Values.Where(x => x.ProgramID == j1.ProgramID).Count();
            });
        }

        [ChartDataColumnMethod("EC42630B-A90B-454A-94AD-E953D5917007", "Enrollment Potential: New Enrollment")]
        public static ChartDataColumnValueResult EnrollmentPotentialNewEnrollment(ChartDateRange Range)
        {
            return ChartDataColumnHelper.GetFromLeadEnrollmentConfig(Range, (j, lec) => j.ClassSizeMaxOverride ?? lec.ClassSizeMax, (j1, lec1) =>
            {
                // This uses the New completed and pending columns, so SEVIS values are left out of
                // the count.
                return EnrollmentCompletedNew(Range).Values.Where(x => x.ProgramID == j1.ProgramID).Count() +
                    EnrollmentPendingNew(Range).Values.Where(x => x.ProgramID == j1.ProgramID).Count();
            });
        }

        [ChartDataColumnMethod("C6059182-8AAE-46F5-B601-F6DE2AEB099B", "Enrollment Potential: Re-enrollment")]
        public static ChartDataColumnValueResult EnrollmentPotentialReenrollment(ChartDateRange Range)
        {
            return ChartDataColumnHelper.GetFromLeadEnrollmentConfig(Range, (j, lec) => j.ClassSizeMaxOverride ?? lec.ClassSizeMax, (j1, lec1) =>
            {
                return EnrollmentCompletedReenrollment(Range).Values.Where(x => x.ProgramID == j1.ProgramID).Count() +
                    EnrollmentPendingReEnrollment(Range).Values.Where(x => x.ProgramID == j1.ProgramID).Count();
            });
        }

        [ChartDataColumnMethod("526E6355-61E9-42B9-A31B-C1E9D817225C", "Enrollment Potential: SEVIS")]
        public static ChartDataColumnValueResult EnrollmentPotentialSEVIS(ChartDateRange Range)
        {
            return ChartDataColumnHelper.GetFromLeadEnrollmentConfig(Range, (j, lec) => j.ClassSizeMaxOverride ?? lec.ClassSizeMax, (j1, lec1) =>
            {
                // Pending is added before completed here, the reverse of the other potential
                // columns; the sum is the same.
                return EnrollmentPendingSEVIS(Range).Values.Where(x => x.ProgramID == j1.ProgramID).Count() +
                    EnrollmentCompletedSEVIS(Range).Values.Where(x => x.ProgramID == j1.ProgramID).Count();
            });
        }

        [ChartDataColumnMethod("03AEAF8B-ECFF-4362-B4CA-AE18F5992DD8", "Enrollment: Capacity")]
        public static ChartDataColumnValueResult EnrollmentCapacity(ChartDateRange Range)
        {
            // Capacity uses the same maximum selector as the potential columns but passes no count
            // delegate.
            return ChartDataColumnHelper.GetFromLeadEnrollmentConfig(Range, (j, lec) => j.ClassSizeMaxOverride ?? lec.ClassSizeMax);
        }

        [ChartDataColumnMethod("181C4804-B7C3-463D-AB97-A7A2374AAE6B", "Enrollment: Ideal")]
        public static ChartDataColumnValueResult EnrollmentIdeal(ChartDateRange Range)
        {
            // Ideal prefers ClassSizeIdealOverride and falls back to lec.ClassSizeIdeal.
            return ChartDataColumnHelper.GetFromLeadEnrollmentConfig(Range, (j, lec) => j.ClassSizeIdealOverride ?? lec.ClassSizeIdeal);
        }

        [ChartDataColumnMethod("B5232901-E68F-4A6E-AC8C-5CA46A19B37E", "Enrollment: Guestimate")]
        public static ChartDataColumnValueResult EnrollmentGuestimate(ChartDateRange Range)
        {
            // Guestimate has no config fallback; a null j.ClassSizeGuestimate yields 0.
            return ChartDataColumnHelper.GetFromLeadEnrollmentConfig(Range, (j, lec) => j.ClassSizeGuestimate ?? 0);
        }

        [ChartDataColumnMethod("3BF7B349-9FA2-4B18-AE76-7669DB3EEFAE", "Enrollment: Waitlisted")]
        public static ChartDataColumnValueResult EnrollmentWaitlisted(ChartDateRange Range)
        {
            // Waitlisted uses the application-decision waitlisted status, with null as the second
            // argument and no IsSEVIS predicate.
            var unique_code = new ApplicationDecisionWaitlistedLeadStatus().UniqueCode;
            var status = LeadStatus.App.GetByCode(unique_code);

            return ChartDataColumnHelper.GetSimpleForStatus(status.LeadStatusID, null, Range);
        }
    }
}
