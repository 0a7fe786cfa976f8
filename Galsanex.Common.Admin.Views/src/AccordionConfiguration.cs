/*
 * Describes an accordion container for JSON serialization, with switches and a token for reacting
 * to launch signals. It also has helpers that find or reorder child subviews in the inherited
 * Items list. Subviews are matched by their ViewName type, and items that are not
 * SubviewConfiguration never match.
 */
using System;
using System.Linq;


using Newtonsoft.Json;


using Galsanex.Common.Lib;

namespace Galsanex.Common.Admin.Views
{
    public class AccordionConfiguration : ContainerConfiguration
    {
        [JsonProperty(PropertyName="listenForLaunchSignals")]public bool ListenForLaunchSignals { get; set; }
        [JsonProperty(PropertyName="oneTabPerSignalledView")]public bool OneTabPerSignalledView { get; set; }
        [JsonProperty(PropertyName = "oneTabUsePropertyNameForUniqueness")] public string OneTabUsePropertyNameForUniqueness { get; set; }
        [JsonProperty(PropertyName="LaunchViewSearchCommandToken")]
        public string ListenForOutsideLaunchSignalToken { get; set; }

        [JsonProperty(PropertyName = "defaultLaunchPanelLayout")] public string DefaultLaunchPanelLayout { get; set; }

        /// <summary>
        /// Always reports Accordion; the setter discards whatever is assigned.
        /// </summary>
        public override ContainerType ContainerType { get=>Admin.Views.ContainerType.Accordion; set { } }

        public void SwapSubviews(Type first, Type second)
        {
            // Each predicate matches a SubviewConfiguration whose ViewName equals the given type;
            // the result when nothing or several items match is left to Swap.
            this.Items.Swap((x) => (x is SubviewConfiguration) ? (x as SubviewConfiguration).ViewName == first : false, (x) => (x is SubviewConfiguration) ? (x as SubviewConfiguration).ViewName == second : false);
            
        }

        public SubviewConfiguration GetSubviewByType(Type type)
        {
            // Returns the first matching subview, or null when none matches.
            var i = this.Items.Where((x) => (x is SubviewConfiguration) && ((x as SubviewConfiguration).ViewName == type)).FirstOrDefault();
            return i as SubviewConfiguration;
        }
    }

}
