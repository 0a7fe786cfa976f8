/*
 * Looks up a setting string from a parent ID and a key.
 */
namespace Galsanex.Common.Lib
{
    public interface ISettingProvider
    {
        string Get(string ParentID, string Key);
    }
}
