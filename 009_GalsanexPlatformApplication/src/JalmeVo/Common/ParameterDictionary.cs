using System.Collections.Generic;

namespace JalmeVo.Common
{
    /// <summary>Named report parameters (name to value), as the report APIs take them.</summary>
    public class ParameterDictionary : Dictionary<string, object>
    {
    }
}
