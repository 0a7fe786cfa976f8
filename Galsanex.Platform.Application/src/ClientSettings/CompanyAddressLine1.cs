/*
 * Declares the first company address line as a string client setting keyed company.address1 in the
 * Company category.
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class CompanyAddressLine1 : ClientSettingBase<string, CompanyAddressLine1>
    {
        public override string Title => "Company Address1";
        public override string Key => "company.address1";
        public override string CategoryTitle => "Company";
    }
}
