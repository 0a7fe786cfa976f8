/*
 * Builds the text columns of a donation report row from the profile members of a donor. For each
 * column, only members with a non-empty matching collection appear, each as "Name: items", and the
 * entries are joined with ", ".
 */
using System.Collections.Generic;
using System.Linq;
using JalmeVo.APIs.Reports.Development;
using JalmeVo.Modules.Development.Donations;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports
{
    public static class InfoHelper
    {
        /// <summary>
        /// When Members is null or empty, the row is not touched, so its six fields keep whatever
        /// values they already had.
        /// </summary>
        public static void ApplyAdditionalInfo<T>(T row, List<ProfileMember> Members) where T:IAdditionalProfileMembersInformation
        {
            if (Members != null && Members.Count > 0)
            {
                // The label is "Firstname Lastname", or Company when both parts are null or empty.
                // If only one part is set, the label keeps the space, as in "Ann ". Tags are
                // sorted but not deduplicated: {"b","a","a"} gives "Ann Lee: a;a;b".
                row.DonorTags = string.Join(", ", Members.Where(x => x.Tags != null && x.Tags.Count > 0).Select(m => (string.IsNullOrEmpty(m.Firstname) && string.IsNullOrEmpty(m.Lastname) ? m.Company : $"{m.Firstname} {m.Lastname}") + ": " + string.Join(";", m.Tags.OrderBy(x => x))));
                // GroupBy then First removes duplicate roles before sorting, so {"x","a","x"}
                // becomes "a;x". Sub-roles below are handled the same way.
                row.DonorRoles = string.Join(", ", Members.Where(x => x.Roles != null && x.Roles.Count > 0).Select(m => (string.IsNullOrEmpty(m.Firstname) && string.IsNullOrEmpty(m.Lastname) ? m.Company : $"{m.Firstname} {m.Lastname}") + ": " + string.Join(";", m.Roles.GroupBy(x => x).Select(x => x.First()).OrderBy(x => x))));
                row.DonorSubRoles = string.Join(", ", Members.Where(x => x.SubRoles != null && x.SubRoles.Count > 0).Select(m => (string.IsNullOrEmpty(m.Firstname) && string.IsNullOrEmpty(m.Lastname) ? m.Company : $"{m.Firstname} {m.Lastname}") + ": " + string.Join(";", m.SubRoles.GroupBy(x => x).Select(x => x.First()).OrderBy(x => x))));
                // Program lists keep their original order and any duplicates. Their items are
                // joined with "," and not ";", so they are separated the same way as the ", "
                // between members.
                row.CurrentlyEnrolledPrograms = string.Join(", ", Members.Where(x => x.CurrentlyEnrolledPrograms != null && x.CurrentlyEnrolledPrograms.Count > 0).Select(m => (string.IsNullOrEmpty(m.Firstname) && string.IsNullOrEmpty(m.Lastname) ? m.Company : $"{m.Firstname} {m.Lastname}") + ": " + string.Join(",", m.CurrentlyEnrolledPrograms)));
                row.CurrentProgramsOfWards = string.Join(", ", Members.Where(x => x.CurrentProgramsOfWards != null && x.CurrentProgramsOfWards.Count > 0).Select(m => (string.IsNullOrEmpty(m.Firstname) && string.IsNullOrEmpty(m.Lastname) ? m.Company : $"{m.Firstname} {m.Lastname}") + ": " + string.Join(",", m.CurrentProgramsOfWards)));
                row.TermsAndProgramsEnrolled = string.Join(", ", Members.Where(x => x.TermsAndProgramsEnrolled != null && x.TermsAndProgramsEnrolled.Count > 0).Select(m => (string.IsNullOrEmpty(m.Firstname) && string.IsNullOrEmpty(m.Lastname) ? m.Company : $"{m.Firstname} {m.Lastname}") + ": " + string.Join(",", m.TermsAndProgramsEnrolled)));
            }
        }

        public static void ApplyDonationCountingInfo<T>(T row, string BeginDate, string EndDate, List<Donation> Donations, List<ForCounting> LifetimeDonations) 
        {
        }


    }
}
