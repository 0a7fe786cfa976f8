/*
 * Defines a boolean Enrollments setting for showing the enrolled with attrition widget, under the
 * key dashboard.enrolled-attritions. Its database default text is false.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class StudentsEnrolledWithAttritionsWidget : ClientSettingBase<bool, StudentsEnrolledWithAttritionsWidget>
    {
        public override string Title => "Show Enrolled With Attrition Widget";
        public override string Key => "dashboard.enrolled-attritions";
        public override string CategoryTitle => "Enrollments";
        public override string DefaultValueForDatabase => "false";
    }
}
