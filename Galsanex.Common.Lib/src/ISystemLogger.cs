/*
 * Records an exception through whatever logging the implementer provides.
 */
using System;

namespace Galsanex.Common.Lib
{
    public interface ISystemLogger
    {
        void LogException(Exception ex);
    }
}
