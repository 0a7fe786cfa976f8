using System;
using JalmeVo.Common;
using JalmeVo.Common.Filtering;

namespace JalmeVo.Data
{
    /// <summary>
    /// Builds the CustomFilter a report passes on, from a saved filter or from a system filter.
    /// </summary>
    public static class Filters
    {
        public static CustomFilter GetCustomFilterFor(Guid FilterID, ConditionParameters Parameters)
        {
            return new CustomFilter() { FilterID = FilterID, ConditionParameters = Parameters };
        }

        public static CustomFilter GetCustomFilterForSystemFilter(string SystemFilterID, JsonTyped Parameters)
        {
            return new CustomFilter() { SystemFilterID = SystemFilterID, SystemFilterParameters = Parameters };
        }
    }
}
