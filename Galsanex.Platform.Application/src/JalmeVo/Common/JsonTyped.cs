using System.Collections.Generic;

namespace JalmeVo.Common
{
    /// <summary>
    /// Named values handed to a filter (a system filter's parameters, or one condition's changes),
    /// each key with its value as given.
    /// </summary>
    public class JsonTyped : Dictionary<string, object>
    {
    }
}
