/*
 * Declares a nullable-Guid client setting that identifies the employee custom form, under Custom
 * Forms. Apart from title, key and category it overrides nothing, so no default Guid is supplied.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class EmployeeSystemMetaDataGroupID : ClientSettingBase<Guid?, EmployeeSystemMetaDataGroupID>
    {
        public override string Title
        {
            get
            {
                return "Employee Custom Form";
            }
        }
        public override string Key
        {
            get
            {
                return @"employee.systemmetadatagroupid";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Custom Forms";
            }
        }
    }
}
