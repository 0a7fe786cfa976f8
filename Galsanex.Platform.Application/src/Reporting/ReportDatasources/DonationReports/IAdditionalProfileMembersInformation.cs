/*
 * Six string fields for extra donor details in donation reports: roles, sub-roles, tags, and
 * program enrollment text for donors and their wards.
 */
namespace Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports
{
    public interface IAdditionalProfileMembersInformation
    {
        string DonorRoles { get; set; }
        string DonorSubRoles { get; set; }
        string DonorTags { get; set; }
        string CurrentProgramsOfWards { get; set; }
        string CurrentlyEnrolledPrograms { get; set; }
        string TermsAndProgramsEnrolled { get; set; }
    }
}
