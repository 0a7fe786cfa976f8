using System;

namespace JalmeVo.Common.Filtering
{
    /// <summary>
    /// The filter a report hands on to the query it runs: either a saved filter (FilterID with the
    /// changes to its conditions) or a system filter (SystemFilterID with its parameters).
    /// </summary>
    public class CustomFilter
    {
        public Guid? FilterID { get; set; }
        public ConditionParameters ConditionParameters { get; set; }
        public string SystemFilterID { get; set; }
        public JsonTyped SystemFilterParameters { get; set; }
    }
}
