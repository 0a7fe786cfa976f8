/*
 * Boolean client setting under key dashboard.outstanding-forms-tracker in the Enrollments category
 * that controls the outstanding forms widget. Its database default is the text "false".
 */
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class OutstandingFormsWidget : ClientSettingBase<bool, OutstandingFormsWidget>
    {
        public override string Title => "Show 'Outstanding MPF Forms Daily Tracker' Widget";
        public override string Key => "dashboard.outstanding-forms-tracker";
        public override string CategoryTitle => "Enrollments";
        public override string DefaultValueForDatabase => "false";
    }
}
