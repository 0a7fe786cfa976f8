/*
 * Builds ready-made action configurations for admin views: a Save All action that marks data as
 * changed and shows a saving mask, and a Close action that carries a separate Cancel label and
 * icon in its dirty configuration.
 */
using Galsanex.Common.Lib;

namespace Galsanex.Common.Admin.Views
{
    public static class ActionLibrary
    {
        /// <summary>
        /// Declared as a getter, not a static field, so every read returns a fresh object and a
        /// caller's changes cannot leak into other views.
        /// </summary>
        public static ActionConfiguration BigSave
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "BIGSAVE",
                    Label = new LabelConfiguration { Text = "Save All", IconClass = "tw-icon-bigsave" },
                    CausesDataChange = true,
                    ResetDirty = true,
                    Dirty = new DirtyConfiguration { DisableUntil = true },
                    HideWhenNotTransactional = true,
                    Mask = "Saving..."
                };
            }
        }

        public static ActionConfiguration Close(string close_button_label = "Close", string dirty_label = "Cancel")
        {
            return new ActionConfiguration
            {
                Command = "CLOSE",
                Label = LabelConfiguration.TextAndIcon(close_button_label, "tw-icon-close"),
                Dirty = new DirtyConfiguration
                {
                    Label = new LabelConfiguration
                    {
                        Text = dirty_label,
                        IconClass = "tw-icon-cancel"
                    }
                },
                Cancel = true
            };
        }
    }
}
