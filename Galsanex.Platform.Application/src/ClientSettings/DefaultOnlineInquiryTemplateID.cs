/*
 * Holds the default online inquiry template id as a nullable Guid client setting keyed
 * inquiry.defaultonline in the Inquiries category.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class DefaultOnlineInquiryTemplateID : ClientSettingBase<Guid?, DefaultOnlineInquiryTemplateID>
    {
        public override string Title => "Default Online Inquiry Template";
        public override string Key => "inquiry.defaultonline";
        public override string CategoryTitle => "Inquiries";
    }
}
