/*
 * Implemented by types that expose a list of SystemFilter definitions they provide.
 */
using System.Collections.Generic;

namespace Galsanex.Common.Lib
{
    public interface IHasSystemFilters
    {
        List<SystemFilter> GetSystemFilters();
    }
}
