/*
 * Declares the second company address line as a string client setting keyed company.address2,
 * grouped under the Company category.
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class CompanyAddressLine2 : ClientSettingBase<string, CompanyAddressLine2>
    {
        public override string Title => "Company Address Line 2";
        public override string Key => "company.address2";
        public override string CategoryTitle => "Company";
    }
}
