/*
 * Boolean client setting under key dashboard.extended-care-waitlist-tracker that controls the
 * extended care waitlist dashboard widget. Its database default is the text "false".
 */
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class ExtendedCareWaitlistWidget : ClientSettingBase<bool, ExtendedCareWaitlistWidget>
    {
        public override string Title => "Show 'Extended Care Waitlist Daily Tracker' Widget";
        public override string Key => "dashboard.extended-care-waitlist-tracker";
        public override string CategoryTitle => "Extended Care";
        public override string DefaultValueForDatabase => "false";
    }
}
