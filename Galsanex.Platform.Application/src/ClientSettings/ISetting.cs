/*
 * Setting contract: display and category titles, a key, and restoring a default value.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public interface ISetting
    {
        string Title { get; }
        string Key { get; }
        string CategoryTitle { get; }
        void SetDefaultValue();
        object TryOtherSetting { get; }
    }
}
