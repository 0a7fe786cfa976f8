/*
 * Defines an integer Pagination setting for the teacher table's page size, under the key
 * teachers.pagesize. Its database default text is 25.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class RecordsPerPageTeachersTable : ClientSettingBase<int, RecordsPerPageTeachersTable>
    {
        public override string Title => "Teacher Table Records Per Page";
        public override string Key => "teachers.pagesize";
        public override string CategoryTitle => "Pagination";
        public override string DefaultValueForDatabase => "25";
    }
}
