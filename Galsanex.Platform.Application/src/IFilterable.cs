/*
 * Counts records for one ID, which may name either a filter or a filter condition.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public interface IFilterable
    {
        int GetFilterCount(Guid FilterIDOrFilterConditionID);
    }
}
