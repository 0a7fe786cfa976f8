/*
 * Holds hide or show options for two triggers, form mouse-over and row selection.
 */
using Newtonsoft.Json;

namespace Galsanex.Common.Admin.Views
{
    public class HideShowConfiguration
    {
        public HideShowOption OnFormMouseOver { get; set; }
        public HideShowOption OnRowSelected { get; set; }

        /// <summary>
        /// Each read builds a new instance.
        /// </summary>
        public static HideShowConfiguration ShowOnFormMouseOver => new HideShowConfiguration() { OnFormMouseOver = HideShowOption.Show };

    }
}
