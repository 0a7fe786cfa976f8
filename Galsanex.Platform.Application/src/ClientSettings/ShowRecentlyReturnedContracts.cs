/*
 * Defines a boolean Enrollments setting stored under outstanding-contracts.recently-returned. Its
 * database default is the text false.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class ShowRecentlyReturnedContracts : ClientSettingBase<bool, ShowRecentlyReturnedContracts>
    {
        public override string Title => "Show Recently Returned Forms";
        public override string Key => "outstanding-contracts.recently-returned";
        public override string CategoryTitle => "Enrollments";
        public override string DefaultValueForDatabase => "false";
    }
}
