/*
 * Declares the company city as a string client setting stored under company.city in the Company
 * category.
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class CompanyCity : ClientSettingBase<string, CompanyCity>
    {
        public override string Title => "Company City";
        public override string Key => "company.city";
        public override string CategoryTitle => "Company";
    }
}
