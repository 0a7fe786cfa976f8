/*
 * Holds the nullable Guid of the school day type titled Holiday, under schoolday.type.holiday in
 * School Day.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class SchoolDayHolidayID : ClientSettingBase<Guid?, SchoolDayHolidayID>
    {
        public override string Title => "Holiday";
        public override string Key => "schoolday.type.holiday";
        public override string CategoryTitle => "School Day";
    }
}
