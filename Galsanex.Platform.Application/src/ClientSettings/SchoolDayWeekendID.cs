/*
 * Nullable Guid client setting stored under key schoolday.type.weekend in the School Day category,
 * with no database default.
 */
using System;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class SchoolDayWeekendID : ClientSettingBase<Guid?, SchoolDayWeekendID>
    {
        public override string Title => "Weekend";
        public override string Key => "schoolday.type.weekend";
        public override string CategoryTitle => "School Day";
    }
}
