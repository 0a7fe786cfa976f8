/*
 * Supplies stored filters: it builds a condition group by ID with runtime parameter overrides,
 * lists the filters available to given types, and resolves system filter methods and their saved
 * values.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Web;
using System.Reflection;

namespace Galsanex.Common.Lib.Linq
{
    public interface IFilterProvider
    {
        WhereConditionGroup GetGroup(Guid ID, RuntimeFilterParameter[] OverrideParameters);
        List<KeyValuePair<Guid, string>> GetFilterList(Type[] for_types);
        MethodInfo GetSystemFilterMethod(string SystemFilterID);
        ParameterDictionary GetSystemFilterValues(Guid FilterConditionID);
    }
}
