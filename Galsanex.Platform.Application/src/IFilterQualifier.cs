/*
 * Returns qualifiers page by page through a QueryModifier, along with their title, key name and
 * editor type.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public interface IFilterQualifier
    {
        PagedResult<FilterQualifier> GetQualifiers(QueryModifier modifier);
        string GetQualifierTitle();
        string GetPrimaryKeyName();
        System.Type GetEditorViewType();
    }
}
