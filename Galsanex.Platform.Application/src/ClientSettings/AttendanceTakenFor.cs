/*
 * Declares a string client setting recording what attendance is taken for, grouped under
 * Attendance and given a fixed default.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class AttendanceTakenFor : ClientSettingBase<string, AttendanceTakenFor>
    {
        public override string Title
        {
            get
            {
                return "Attendance Taken For";
            }
        }
        public override string Key
        {
            get
            {
                return @"attendance.taken-for";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Attendance";
            }
        }
        /// <summary>
        /// The default is the upper-case token "SCHOOLDAYONLY". Because the setting is a plain
        /// string, nothing in this class limits it to a fixed set of tokens.
        /// </summary>
        public override string DefaultValueForDatabase
        {
            get
            {
                return "SCHOOLDAYONLY";
            }
        }
    }
}
