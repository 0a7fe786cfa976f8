/*
 * Pairs a filter condition's ID with a ParameterDictionary of changes for that condition.
 */
using System;

namespace Galsanex.Common.Lib
{
    public class RuntimeFilterParameter
    {
        public Guid FilterConditionID { get; set; }
        public ParameterDictionary Changes { get; set; }
    }
}
