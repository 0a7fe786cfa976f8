/*
 * Declares the company name as a string client setting stored under company.name, grouped under
 * Company.
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class CompanyName : ClientSettingBase<string, CompanyName>
    {
        public override string Title => "Company Name";
        public override string Key => "company.name";
        public override string CategoryTitle => "Company";
    }
}
