/*
 * Defines a boolean Employees setting under the key employee.show-dob. Its database default is the
 * text true, so the date of birth is shown unless it is changed.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class ShowEmployeeDateOfBirth : ClientSettingBase<bool, ShowEmployeeDateOfBirth>
    {
        public override string Title => "Show Employee Date of Birth";
        public override string Key => "employee.show-dob";
        public override string CategoryTitle => "Employees";
        public override string DefaultValueForDatabase => "true";
    }
}
