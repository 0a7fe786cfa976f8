/*
 * Defines an integer Pagination setting for the submitted application forms table's page size,
 * under the key applications-forms.pagesize. Its database default text is 25.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class RecordsPerPageSubmittedApplicationsTable : ClientSettingBase<int, RecordsPerPageSubmittedApplicationsTable>
    {
        public override string Title => "Submitted Applications Forms Table Records Per Page";
        public override string Key => "applications-forms.pagesize";
        public override string CategoryTitle => "Pagination";
        public override string DefaultValueForDatabase => "25";
    }
}
