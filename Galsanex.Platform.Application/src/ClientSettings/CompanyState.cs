/*
 * Declares the company state as a string client setting stored under company.state in the Company
 * category.
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class CompanyState : ClientSettingBase<string, CompanyState>
    {
        public override string Title => "Company State";
        public override string Key => "company.state";
        public override string CategoryTitle => "Company";
    }
}
