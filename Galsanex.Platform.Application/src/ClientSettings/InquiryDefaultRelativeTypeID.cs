/*
 * Holds the default relative type for inquiries as a nullable Guid client setting keyed
 * inquiry.default.relativetypeid in Inquiries.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class InquiryDefaultRelativeTypeID : ClientSettingBase<Guid?, InquiryDefaultRelativeTypeID>
    {
        public override string Title => "Inquiry Default Relative Type";
        public override string Key => "inquiry.default.relativetypeid";
        public override string CategoryTitle => "Inquiries";
    }
}
