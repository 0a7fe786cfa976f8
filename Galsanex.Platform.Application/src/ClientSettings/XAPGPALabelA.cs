/*
 * Defines a string setting in the XAP Transcript category, stored under xap.indicator.gpa.label.a.
 * It has no default override.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class XAPGPALabelA : ClientSettingBase<string, XAPGPALabelA>
    {
        public override string Title => "XAP Transcript GPA Label A";
        public override string Key => "xap.indicator.gpa.label.a";
        public override string CategoryTitle => "XAP Transcript";
    }

}
