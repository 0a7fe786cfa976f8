/*
 * Declares a nullable-Guid client setting naming the associate app role for class teachers,
 * grouped under Portal beside the advisor setting. Its key differs from that one only in the
 * middle segment, and it overrides no default.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class AssociateClassTeacherAppRoleTypeID : ClientSettingBase<Guid?, AssociateClassTeacherAppRoleTypeID>
    {
        public override string Title
        {
            get
            {
                return "Associate App Role for Class Teacher";
            }
        }
        public override string Key
        {
            get
            {
                return @"associates.classteacher.id";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Portal";
            }
        }
    }
}
