/*
 * Declares a nullable-Guid client setting that identifies the volunteer custom form. Its category
 * is "System MetaData Groups", unlike the alumni, employee and health info forms, which sit under
 * Custom Forms.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class VolunteerSystemMetaDataGroupID : ClientSettingBase<Guid?, VolunteerSystemMetaDataGroupID>
    {
        public override string Title
        {
            get
            {
                return "Volunteers Custom Form";
            }
        }
        public override string Key
        {
            get
            {
                return @"volunteer.systemmetadatagroupid";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "System MetaData Groups";
            }
        }
    }
}
