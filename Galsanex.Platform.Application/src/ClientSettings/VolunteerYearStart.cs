/*
 * Declares a string client setting for the start of the volunteer year, with a default computed
 * each time it is read.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class VolunteerYearStart : ClientSettingBase<string, VolunteerYearStart>
    {
        public override string Title
        {
            get
            {
                return "Start of Volunteer Year";
            }
        }
        public override string Key
        {
            get
            {
                return @"volunteers.year-start";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Volunteers";
            }
        }
        public override string DefaultValueForDatabase
        {
            get
            {
                // The value is rebuilt from DateTime.Now on every read, so it is the first of
                // January of whatever year the local clock shows, and it changes when the year
                // rolls over. It is stored as text, not as a DateTime.
                return new DateTime(DateTime.Now.Year, 1, 1).ToProperString();
            }
        }
    }
}
