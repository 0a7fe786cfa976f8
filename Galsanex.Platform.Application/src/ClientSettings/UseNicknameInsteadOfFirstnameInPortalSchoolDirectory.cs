/*
 * Defines a boolean Portal setting that chooses the nickname instead of the first name in the
 * portal school directory. Its default text false keeps the first name unless it is changed.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class UseNicknameInsteadOfFirstnameInPortalSchoolDirectory : ClientSettingBase<bool, UseNicknameInsteadOfFirstnameInPortalSchoolDirectory>
    {
        public override string Title => "Nickname used instead of first name in portal school directory";
        public override string Key => "portal.school-directory.show.nickname";
        public override string CategoryTitle => "Portal";
        public override string DefaultValueForDatabase => "false";
    }
}
