/*
 * Declares the company country as a string client setting stored under company.country in the
 * Company category.
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class CompanyCountry : ClientSettingBase<string, CompanyCountry>
    {
        public override string Title => "Company Country";
        public override string Key => "company.country";
        public override string CategoryTitle => "Company";
    }
}
