using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Lib;

namespace Galsanex.Common.Admin.Views
{
    // Used in conjunction with a ReactionTriggerConfiguration configuration - when the reaction is fired, the browser script will take
    // the return value of the method, and
    // apply local behavior to the appropriate subview container (or Fields) - for instance, this is how it would be possible to have a Time
    // field change based on the value of a different property, if the right method was being called

    public class LocalBehaviorConfiguration
    {
        public LocalBehavior Behavior { get; set; }
        public List<LayoutFieldConfiguration> ChangeToItems { get; set; }
        public string ChangeToTemplate { get; set; }

        /// <summary>
        /// The behaviour is required at construction; the change-to items and template are
        /// optional.
        /// </summary>
        public LocalBehaviorConfiguration(LocalBehavior behavior) { this.Behavior = behavior; }
    }
}
