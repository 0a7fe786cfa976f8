/*
 * Declares a nullable-Guid client setting that points at the company custom-fields group, filed
 * under the Company category. No default is given, and every member besides title, key and
 * category comes from ClientSettingBase.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class CompanySystemMetaDataGroupID : ClientSettingBase<Guid?, CompanySystemMetaDataGroupID>
    {
        public override string Title
        {
            get
            {
                return "Company Custom Fields";
            }
        }
        public override string Key
        {
            get
            {
                return @"company.systemmetadatagroupid";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Company";
            }
        }
    }
}
