/*
 * Defines an integer Pagination setting for the portal documents table's page size. Its database
 * default is written as the text 25, not as an int.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class RecordsPerPagePortalDocumentsTable : ClientSettingBase<int, RecordsPerPagePortalDocumentsTable>
    {
        public override string Title => "Portal Documents Table Records Per Page";
        public override string Key => "portal-documents.pagesize";
        public override string CategoryTitle => "Pagination";
        public override string DefaultValueForDatabase => "25";
    }
}
