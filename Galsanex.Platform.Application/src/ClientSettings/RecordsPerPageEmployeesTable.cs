/*
 * Defines an integer Pagination setting for the employee table's page size. Its database default
 * is written as the text 25, not as an int.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class RecordsPerPageEmployeesTable : ClientSettingBase<int, RecordsPerPageEmployeesTable>
    {
        public override string Title => "Employee Table Records Per Page";
        public override string Key => "employees.pagesize";
        public override string CategoryTitle => "Pagination";
        public override string DefaultValueForDatabase => "25";
    }
}
