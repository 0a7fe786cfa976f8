/*
 * Holds a logout field's settings: reload or a redirect target after logout.
 */
namespace Galsanex.Common.Admin.Views
{
    public class LogoutConfiguration : FieldConfiguration
    {
        public bool ReloadAfterLogout { get; set; }

        public string RedirectToAfterLogout { get; set; }
    }
}
