/*
 * Declares a boolean client setting under niceviews.use.inquirygrid for opening a nice view on
 * inquiry grid double click; the database default is "true".
 */
using System;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.UserSettings;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class UseNiceViewsOnInquiryGrid : ClientSettingBase<bool, UseNiceViewsOnInquiryGrid>
    {
        public override string Title => "Use Nice View on Inquiry Grid Double Click";
        public override string Key => "niceviews.use.inquirygrid";
        public override string CategoryTitle => "General";
        public override string DefaultValueForDatabase => "true";
    }
}
