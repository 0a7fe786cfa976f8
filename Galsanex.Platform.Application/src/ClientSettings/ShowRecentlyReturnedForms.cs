/*
 * Defines a boolean Enrollments setting stored under outstanding-forms.recently-returned. Its
 * database default is the text false.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class ShowRecentlyReturnedForms : ClientSettingBase<bool, ShowRecentlyReturnedForms>
    {
        public override string Title => "Show Recently Returned Forms";
        public override string Key => "outstanding-forms.recently-returned";
        public override string CategoryTitle => "Enrollments";
        public override string DefaultValueForDatabase => "false";
    }
}
