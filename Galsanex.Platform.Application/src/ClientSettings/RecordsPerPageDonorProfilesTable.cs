/*
 * Defines an integer Pagination setting for the donor profiles table's page size. Its database
 * default is written as the text 25, not as an int.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class RecordsPerPageDonorProfilesTable : ClientSettingBase<int, RecordsPerPageDonorProfilesTable>
    {
        public override string Title => "Donor Profiles Table Records Per Page";
        public override string Key => "donor-profiles.pagesize";
        public override string CategoryTitle => "Pagination";
        public override string DefaultValueForDatabase => "25";
    }
}
