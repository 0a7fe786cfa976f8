/*
 * Declares a boolean client setting under niceviews.use.persongrid for opening a nice view on
 * person grid double click; the database default is "true".
 */
using System;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.UserSettings;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class UseNiceViewsOnPersonGrid : ClientSettingBase<bool, UseNiceViewsOnPersonGrid>
    {
        public override string Title => "Use Nice View on Person Grid Double Click";
        public override string Key => "niceviews.use.persongrid";
        public override string CategoryTitle => "General";
        public override string DefaultValueForDatabase => "true";
    }
}
