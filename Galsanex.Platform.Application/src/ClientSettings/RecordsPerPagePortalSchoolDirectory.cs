/*
 * Defines an integer Pagination setting for the portal school directory's page size. Its default
 * text is 50, where the other page-size settings here use 25.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class RecordsPerPagePortalSchoolDirectory : ClientSettingBase<int, RecordsPerPagePortalSchoolDirectory>
    {
        public override string Title => "Portal School Directory Records Per Page";
        public override string Key => "portal-school-directory.pagesize";
        public override string CategoryTitle => "Pagination";
        public override string DefaultValueForDatabase => "50";
    }
}
