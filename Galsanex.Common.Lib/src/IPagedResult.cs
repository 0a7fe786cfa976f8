/*
 * One page of results, with its item count, the overall total, and the element type.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Galsanex.Common.Lib
{
    public interface IPagedResult
    {
        IEnumerable GetData();
        int GetCount();
        int GetTotal();
        Type GetDataType();
    }
}
