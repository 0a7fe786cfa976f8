/*
 * Defines a string setting in the XAP Transcript category, stored under xap.indicator.gpa.label.b.
 * It has no default override.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class XAPGPALabelB : ClientSettingBase<string, XAPGPALabelB>
    {
        public override string Title => "XAP Transcript GPA Label B";
        public override string Key => "xap.indicator.gpa.label.b";
        public override string CategoryTitle => "XAP Transcript";
    }

}
