/*
 * A single nullable term id that moves between the user settings store and the settings form.
 */
namespace Galsanex.Platform.Application.Views
{
    public class UserSetting
    {
		public System.Guid? CurrentTerm { get; set; }
    }
}
