// Files that use both Galsanex.Common.Lib and JalmeVo.Common mean the platform's ParameterDictionary;
// the report APIs' own one is always named in full.
global using ParameterDictionary = Galsanex.Common.Lib.ParameterDictionary;
using System.Collections.Generic;

namespace JalmeVo.Common
{
    /// <summary>Named report parameters (name to value), as the report APIs take them.</summary>
    public class ParameterDictionary : Dictionary<string, object>
    {
    }
}
