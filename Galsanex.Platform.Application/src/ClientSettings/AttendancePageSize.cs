/*
 * Declares an int client setting for the attendance page size, filed under the Pagination
 * category.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class AttendancePageSize : ClientSettingBase<int, AttendancePageSize>
    {
        public override string Title
        {
            get
            {
                return "Attendance Page Size";
            }
        }
        public override string Key
        {
            get
            {
                return @"attendance.pagesize";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Pagination";
            }
        }
        /// <summary>
        /// The default is the string "10" rather than an int, because DefaultValueForDatabase is
        /// string-typed for every setting whatever its value type.
        /// </summary>
        public override string DefaultValueForDatabase
        {
            get
            {
                return "10";
            }
        }
    }
}
