/*
 * Declares a nullable-Guid client setting that picks the academic year for a messaging
 * integration, under that integration's own category. It gives no default, so the Guid can be
 * absent.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class SchoolMessengerSuperTermID : ClientSettingBase<Guid?, SchoolMessengerSuperTermID>
    {
        public override string Title
        {
            get
            {
                return "School Message Academic Year";
            }
        }
        public override string Key
        {
            get
            {
                return @"schoolmessager.supertermid";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "SchoolMessenger";
            }
        }
    }
}
