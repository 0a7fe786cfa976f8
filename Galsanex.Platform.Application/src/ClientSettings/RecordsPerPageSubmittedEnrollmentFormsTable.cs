/*
 * Defines an integer Pagination setting for the submitted enrollment forms table's page size,
 * under the key enrollment-forms.pagesize. Its database default text is 25.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class RecordsPerPageSubmittedEnrollmentFormsTable : ClientSettingBase<int, RecordsPerPageSubmittedEnrollmentFormsTable>
    {
        public override string Title => "Submitted Enrollment Forms Table Records Per Page";
        public override string Key => "enrollment-forms.pagesize";
        public override string CategoryTitle => "Pagination";
        public override string DefaultValueForDatabase => "25";
    }
}
