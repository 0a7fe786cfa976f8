using System;
using System.Collections.Generic;

namespace JalmeVo.Common
{
    /// <summary>
    /// A saved filter's runtime changes, keyed by the FilterConditionID each set of values belongs to.
    /// </summary>
    public class ConditionParameters : Dictionary<Guid, JsonTyped>
    {
    }
}
