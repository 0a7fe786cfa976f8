/*
 * Declares a string client setting under attendance.truancy-rule-important-order, titled as
 * creating more important truancies first, with database default "MoreImportantFirst".
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class TruancyRuleImportanceOrder : ClientSettingBase<string, TruancyRuleImportanceOrder>
    {
        public override string Title => "Create More Important Truancies First";
        public override string Key => "attendance.truancy-rule-important-order";
        public override string CategoryTitle => "Attendance";
        public override string DefaultValueForDatabase => "MoreImportantFirst";
    }
}
