/*
 * Reports an object's underlying data type and its system class number.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public interface IGalsanexPlatformObject
    {
        System.Type GetDataType();
        int GetSystemClassId();
    }
}
