/*
 * Defines an integer Pagination setting for the combined table of submitted enrollment and people
 * forms. It uses the key enrollment-people-forms.pagesize, and its database default text is 25.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class RecordsPerPageSubmittedEnrollmentAndPeopleFormsCombinedTable : ClientSettingBase<int, RecordsPerPageSubmittedEnrollmentAndPeopleFormsCombinedTable>
    {
        public override string Title => "Submitted Enrollment and People Forms Combined Table Records Per Page";
        public override string Key => "enrollment-people-forms.pagesize";
        public override string CategoryTitle => "Pagination";
        public override string DefaultValueForDatabase => "25";
    }
}
