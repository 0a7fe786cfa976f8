/*
 * Declares a nullable-Guid client setting that picks the academic year for the same integration.
 * It is grouped with the programs-as-courses setting and has no default.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class ParentSquareSuperTermID : ClientSettingBase<Guid?, ParentSquareSuperTermID>
    {
        public override string Title
        {
            get
            {
                return "ParentSquare Academic Year";
            }
        }
        public override string Key
        {
            get
            {
                return @"parentsquare.supertermid";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "ParentSquare";
            }
        }
    }
}
