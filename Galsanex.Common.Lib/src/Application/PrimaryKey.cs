/*
 * Marker attribute with no members; HasPrimaryKey treats the properties that carry it as the
 * primary key.
 */
using System;
using System.Data.Linq.Mapping;

namespace Galsanex.Common.Lib.Application
{
    public class PrimaryKeyAttribute : Attribute
    {
    }
}
