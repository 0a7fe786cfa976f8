/*
 * Holds icon class names as compile-time constants, so each value is copied into any code that
 * uses it, and changing one requires rebuilding that code.
 */
namespace Galsanex.Common.Admin.Views
{
    /// <summary>
    /// Icon class names for labels (LabelConfiguration.TextAndIcon), as the views write them.
    /// </summary>
    public static class CssResources
    {
        public const string New = "tw-icon-addnew";
        /// <summary>
        /// Holds the same string as FontEdit, so both names give the same icon class.
        /// </summary>
        public const string Edit = "tw-icon-edit";
        public const string DeleteIcon = "tw-icon-delete";
        public const string FontCalendarCheck = "tw-icon-calendar-check";
        public const string FontCheck = "tw-icon-check";
        public const string FontChecklist = "tw-icon-checklist";
        public const string FontDiamond = "tw-icon-diamond";
        public const string FontEdit = "tw-icon-edit";
        public const string FontExport = "tw-icon-export";
        public const string FontMedkit = "tw-icon-medkit";
        public const string FontWrench = "tw-icon-wrench";
    }
}
