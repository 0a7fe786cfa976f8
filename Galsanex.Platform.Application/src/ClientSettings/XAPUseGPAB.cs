/*
 * Defines a string setting in the XAP Transcript category, stored under xap.gpa.use.b. It has no
 * default override.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class XAPUseGPAB : ClientSettingBase<string, XAPUseGPAB>
    {
        public override string Title => "XAP Transcript GPA B to use";
        public override string Key => "xap.gpa.use.b";
        public override string CategoryTitle => "XAP Transcript";
    }

}
