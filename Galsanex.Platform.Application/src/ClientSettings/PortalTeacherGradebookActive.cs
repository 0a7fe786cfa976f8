/*
 * Declares a boolean client setting under portal.active.teachergradebook for the portal teacher
 * gradebook, listed in the Workflows category, with database default "true".
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PortalTeacherGradebookActive : ClientSettingBase<bool, PortalTeacherGradebookActive>
    {
        public override string Title => "Portal Teacher Gradebook Active";
        public override string Key => "portal.active.teachergradebook";
        public override string CategoryTitle => "Workflows";
        public override string DefaultValueForDatabase => "true";
    }
}
