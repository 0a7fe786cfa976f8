/*
 * Describes an entity that can report its database type and primary keys, load a record by key
 * values, apply a dictionary of changes, and expose its context.
 */
using System;
using System.Data.Linq;
using System.Reflection;
using System.Web;

namespace Galsanex.Common.Lib.Application
{
    public interface IGalsanexLinqObject
    {
        Type GetDatabaseType();
        object Get(params object[] PrimaryKeys);
        void RawUpdate(ParameterDictionary Changes);
        object GetDataObject(DataContext ctx, object[] PrimaryKeys);
        string[] PrimaryKeyNames { get; }
        PropertyInfo[] PrimaryKeyProperties { get; }
        object[] PrimaryKeyValues { get; }
        DataContext GetDataContext();
        Type GetEditorViewType();
    }
}
