/*
 * Defines a constant CSS class name string for view headers.
 */
namespace Galsanex.Common.Admin.Views
{
    public class GalsanexStyles
    {
        public const string NiceViewHeader = "tw-nice-view-header";
    }
}
