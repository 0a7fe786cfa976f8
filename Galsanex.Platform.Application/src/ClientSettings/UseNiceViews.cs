/*
 * Boolean client setting under key niceviews.use in the General category. It is the only boolean
 * setting here whose database default is "true".
 */
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class UseNiceViews : ClientSettingBase<bool, UseNiceViews>
    {
        public override string Title => "Use Nice Views";
        public override string Key => "niceviews.use";
        public override string CategoryTitle => "General";
        public override string DefaultValueForDatabase => "true";
    }
}
