/*
 * Declares the icon set choice as a string client setting keyed ui.iconset in the Icons category.
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class Iconsets : ClientSettingBase<string, Iconsets>
    {
        public override string Title => "Iconsets";
        public override string Key => "ui.iconset";
        public override string CategoryTitle => "Icons";
    }
}
