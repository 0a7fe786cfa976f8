/*
 * Declares a nullable-Guid client setting for the current super term, shown under the Terms
 * category. It supplies no default value, so the Guid can be absent.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class CurrentSuperTerm : ClientSettingBase<Guid?, CurrentSuperTerm>
    {
        public override string Title
        {
            get
            {
                return "Current Academic Year";
            }
        }
        public override string Key
        {
            get
            {
                return @"superterm.current";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Terms";
            }
        }
    }
}
