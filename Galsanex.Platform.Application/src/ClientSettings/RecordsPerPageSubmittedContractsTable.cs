/*
 * Defines an integer Pagination setting for the submitted contract forms table's page size, under
 * the key contracts-forms.pagesize. Its database default text is 25.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class RecordsPerPageSubmittedContractsTable : ClientSettingBase<int, RecordsPerPageSubmittedContractsTable>
    {
        public override string Title => "Submitted Contracts Forms Table Records Per Page";
        public override string Key => "contracts-forms.pagesize";
        public override string CategoryTitle => "Pagination";
        public override string DefaultValueForDatabase => "25";
    }
}
