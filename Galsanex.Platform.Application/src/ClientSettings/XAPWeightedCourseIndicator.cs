/*
 * Defines a string setting in the XAP Transcript category for the weighted course indicator,
 * stored under xap.indicator.weighted.course. It overrides no database default.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class XAPWeightedCourseIndicator : ClientSettingBase<string, XAPWeightedCourseIndicator>
    {
        public override string Title => "XAP Transcript Weighted Course Indicator";
        public override string Key => "xap.indicator.weighted.course";
        public override string CategoryTitle => "XAP Transcript";
    }
}
