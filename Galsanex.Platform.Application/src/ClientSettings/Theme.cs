/*
 * Declares the UI theme as a string client setting under ui.theme in the Themes category.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class Theme : ClientSettingBase<String, Theme>
    {
        public override string Title => "Theme";
        public override string Key => "ui.theme";
        public override string CategoryTitle => "Themes";
    }
}
