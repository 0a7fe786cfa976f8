/*
 * Declares the company phone number as a string client setting stored under company.phone in the
 * Company category.
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class CompanyPhoneNumber : ClientSettingBase<string, CompanyPhoneNumber>
    {
        public override string Title => "Company Phone Number";
        public override string Key => "company.phone";
        public override string CategoryTitle => "Company";
    }
}
