/*
 * Reports the child types that a type permits joins to.
 */
using System;

namespace Galsanex.Common.Lib
{
    public interface IJoinParent
    {
        Type[] GetAllowableChildJoins();
    }
}
