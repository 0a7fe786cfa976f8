/*
 * Exposes the Type that an implementing join resolves to.
 */
using System;

namespace Galsanex.Common.Lib
{
    public interface IJoinTarget
    {
        Type JoinType { get; }
    }
}
