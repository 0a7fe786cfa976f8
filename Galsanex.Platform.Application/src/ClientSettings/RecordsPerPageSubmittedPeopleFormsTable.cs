/*
 * Defines an integer Pagination setting for the submitted people forms table's page size, under
 * the key people-forms.pagesize. Its database default text is 25.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class RecordsPerPageSubmittedPeopleFormsTable : ClientSettingBase<int, RecordsPerPageSubmittedPeopleFormsTable>
    {
        public override string Title => "Submitted People Forms Table Records Per Page";
        public override string Key => "people-forms.pagesize";
        public override string CategoryTitle => "Pagination";
        public override string DefaultValueForDatabase => "25";
    }
}
