/*
 * Defines a string setting in the XAP Transcript category for the transfer course indicator,
 * stored under xap.indicator.transfer.course. It overrides no database default.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class XAPTransferCourseIndicator : ClientSettingBase<string, XAPTransferCourseIndicator>
    {
        public override string Title => "XAP Transcript Transfer Course Indicator";
        public override string Key => "xap.indicator.transfer.course";
        public override string CategoryTitle => "XAP Transcript";
    }

}
