/*
 * Exposes the name under which a type is identified as securable.
 */
namespace Galsanex.Common.Lib
{
    public interface ISecurable
    {
        string SecurableName { get; }
    }
}
