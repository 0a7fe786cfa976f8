/*
 * Defines an integer Pagination setting for the leads table's page size, under the key
 * leads.pagesize. Its database default text is 25.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class RecordsPerPageLeadsTable : ClientSettingBase<int, RecordsPerPageLeadsTable>
    {
        public override string Title => "Leads Table Records Per Page";
        public override string Key => "leads.pagesize";
        public override string CategoryTitle => "Pagination";
        public override string DefaultValueForDatabase => "25";
    }
}
