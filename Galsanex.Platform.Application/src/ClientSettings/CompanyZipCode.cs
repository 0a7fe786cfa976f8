/*
 * Declares the company zip code as a string client setting, not a number, under company.zipcode in
 * Company.
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class CompanyZipCode : ClientSettingBase<string, CompanyZipCode>
    {
        public override string Title => "Company Zip Code";
        public override string Key => "company.zipcode";
        public override string CategoryTitle => "Company";
    }
}
