/*
 * Declares a bool client setting for an external integration, deciding whether programs are
 * included as courses. It is filed under that integration's own category.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class ParentSquareIncludeProgramsAsCourses : ClientSettingBase<bool, ParentSquareIncludeProgramsAsCourses>
    {
        public override string Title
        {
            get
            {
                return "ParentSquare Include Programs as Courses";
            }
        }
        public override string Key
        {
            get
            {
                return @"parentsquare.includeprograms.as.coures";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "ParentSquare";
            }
        }
        /// <summary>
        /// The default is lowercase "true". The key is used exactly as written, and any rename
        /// changes which stored entry it refers to.
        /// </summary>
        public override string DefaultValueForDatabase
        {
            get
            {
                return "true";
            }
        }
    }
}
