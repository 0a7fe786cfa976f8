/*
 * An empty marker attribute; it holds no data or behaviour.
 */
using System;

namespace Galsanex.Common.Lib.Application
{
    public class DoNotRemoveSpaces : Attribute
    {
    }
}
