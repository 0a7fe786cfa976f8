/*
 * Holds the nullable Guid of the school day type titled Non-School Work Day, under
 * schoolday.type.non-school-work-day in School Day.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class SchoolDayNonSchoolDayWorkDayID : ClientSettingBase<Guid?, SchoolDayNonSchoolDayWorkDayID>
    {
        public override string Title => "Non-School Work Day";
        public override string Key => "schoolday.type.non-school-work-day";
        public override string CategoryTitle => "School Day";
    }
}
