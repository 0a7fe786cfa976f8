/*
 * Holds a nullable Guid titled Inquiry MetaDataGroup under inquiry.metadatagroupid, grouped in the
 * Inquiries category.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class InquiryMetaDataGroupID : ClientSettingBase<Guid?, InquiryMetaDataGroupID>
    {
        public override string Title => "Inquiry MetaDataGroup";
        public override string Key => "inquiry.metadatagroupid";
        public override string CategoryTitle => "Inquiries";
    }
}
