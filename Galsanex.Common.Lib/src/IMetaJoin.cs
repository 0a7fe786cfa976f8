/*
 * Names the key, value and parent-join properties of a key/value join, and chooses a value
 * property for each value.
 */
namespace Galsanex.Common.Lib
{
    public interface IMetaJoin
    {
        string KeyPropertyName { get; }
        string ValuePropertyName { get; }
        string JoinParentOnPropertyName { get; }
        string GetValuePropertyName(object value);
    }
}
