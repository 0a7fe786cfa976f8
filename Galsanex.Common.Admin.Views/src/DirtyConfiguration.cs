/*
 * Groups how an action reacts to unsaved changes: a confirmation prompt, a label, two disable
 * flags, reset on success, the dirty CSS class and a trigger property.
 */
using System.Web;
using Newtonsoft.Json;

namespace Galsanex.Common.Admin.Views
{
    public class DirtyConfiguration
    {
        public ConfirmationConfiguration Confirmation { get; set; }

        public LabelConfiguration Label { get; set; }

        public bool DisableUntil { get; set; }

        public bool DisableWhen { get; set; }

        public bool ResetOnSuccess { get; set; }

        public string DirtyCssClass { get; set; }

        public bool DontAddDefaultDirtyClass { get; set; }

        public string TriggerPropertyName { get; set; }
    }
}
