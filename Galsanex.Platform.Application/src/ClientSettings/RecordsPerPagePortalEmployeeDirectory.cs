/*
 * Defines an integer Pagination setting for the portal employee directory's page size, under the
 * key portal-employees-directory.pagesize. Its database default text is 25.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class RecordsPerPagePortalEmployeeDirectory : ClientSettingBase<int, RecordsPerPagePortalEmployeeDirectory>
    {
        public override string Title => "Employee Table Records Per Page";
        public override string Key => "portal-employees-directory.pagesize";
        public override string CategoryTitle => "Pagination";
        public override string DefaultValueForDatabase => "25";
    }
}
