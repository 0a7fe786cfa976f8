/*
 * Defines an integer Pagination setting for the people table's page size, under the key
 * people.pagesize. Its database default text is 25.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class RecordsPerPagePersonTable : ClientSettingBase<int, RecordsPerPagePersonTable>
    {
        public override string Title => "People Table Records Per Page";
        public override string Key => "people.pagesize";
        public override string CategoryTitle => "Pagination";
        public override string DefaultValueForDatabase => "25";
    }
}
