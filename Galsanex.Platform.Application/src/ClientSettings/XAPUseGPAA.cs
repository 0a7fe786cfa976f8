/*
 * Defines a string setting in the XAP Transcript category, stored under xap.gpa.use.a. It has no
 * default override.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class XAPUseGPAA : ClientSettingBase<string, XAPUseGPAA>
    {
        public override string Title => "XAP Transcript GPA A to use";
        public override string Key => "xap.gpa.use.a";
        public override string CategoryTitle => "XAP Transcript";
    }

}
