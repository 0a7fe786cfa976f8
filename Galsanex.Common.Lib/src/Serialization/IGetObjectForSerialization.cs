/*
 * Supplies the object to be serialized on behalf of the implementing instance.
 */
using System;

namespace Galsanex.Common.Lib.Serialization
{
    public interface IGetObjectForSerialization
    {
        Object GetObjectForSerialization();
    }
}
