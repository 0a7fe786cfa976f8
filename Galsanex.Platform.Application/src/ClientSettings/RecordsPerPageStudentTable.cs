/*
 * Defines an integer Pagination setting for the student table's page size, under the key
 * students.pagesize. Its database default text is 25.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class RecordsPerPageStudentTable : ClientSettingBase<int, RecordsPerPageStudentTable>
    {
        public override string Title => "Student Table Records Per Page";
        public override string Key => "students.pagesize";
        public override string CategoryTitle => "Pagination";
        public override string DefaultValueForDatabase => "25";
    }
}
