/*
 * Lists the property names a type can be sorted by, and the default sort property.
 */
namespace Galsanex.Common.Lib
{
    public interface ISortable
    {
        string[] SortableProperties { get; }
        string DefaultSortProperty { get; }
    }
}
