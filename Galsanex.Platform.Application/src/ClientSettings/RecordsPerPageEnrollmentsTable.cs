/*
 * Defines an integer Pagination setting for the enrollments table's page size. Its database
 * default is written as the text 25, not as an int.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class RecordsPerPageEnrollmentsTable : ClientSettingBase<int, RecordsPerPageEnrollmentsTable>
    {
        public override string Title => "Enrollments Table Records Per Page";
        public override string Key => "enrollments.pagesize";
        public override string CategoryTitle => "Pagination";
        public override string DefaultValueForDatabase => "25";
    }
}
