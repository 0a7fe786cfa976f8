/*
 * Names the two properties that hold a join's target and its type.
 */
namespace Galsanex.Common.Lib
{
    public interface IJoinType
    {
        string JoinToPropertyName { get; }
        string JoinTypePropertyName { get; }
    }
}
