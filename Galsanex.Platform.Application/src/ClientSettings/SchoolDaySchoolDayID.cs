/*
 * Holds the nullable Guid of the school day type titled School Day, under
 * schoolday.type.school-day in School Day.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class SchoolDaySchoolDayID : ClientSettingBase<Guid?, SchoolDaySchoolDayID>
    {
        public override string Title => "School Day";
        public override string Key => "schoolday.type.school-day";
        public override string CategoryTitle => "School Day";
    }
}
