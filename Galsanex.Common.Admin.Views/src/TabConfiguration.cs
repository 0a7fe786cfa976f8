using System;
using System.Data;
using System.Web.Script.Serialization;
using System.Linq;
using System.Data.SqlClient;
using Galsanex.Common.Lib;

namespace Galsanex.Common.Admin.Views
{
	// This means that the layout will present the fields in a Tab based interface.  Each layout tab has its own set of fields (all of which must be visible)

    public class TabConfiguration : ContainerConfiguration
    {
        public int FixedTabWidth { get; set; }
        public int InitialActiveTab { get; set; }
        public bool? ForceLaunchTarget { get; set; }
        public bool ListenForLaunchSignals { get; set; }
        public bool ForceTopTab { get; set; }

        public bool OneTabPerSignalledView { get; set; }
        public string OneTabUsePropertyNameForUniqueness { get; set; }
        public bool AllowTabReorder { get; set; }

        public bool TabsAreSemimodal { get; set; }
        public bool TabDefaultClosable { get; set; }

        public string ListenForOutsideLaunchSignalToken { get; set; }
        public int RestrictTitlesTo { get; set; }

        public string DefaultLaunchPanelLayout { get; set; }

        /// <summary>
        /// The name of a property based DataRow (if bound to a DataRow) that can be used to drive which tab is the active tab
        /// </summary>
        public string ActivateTabPropertyName { get; set; }

        /// <summary>
        /// Always reports Tabs; the setter ignores assignments so serializers can still set it.
        /// </summary>
        public override ContainerType ContainerType
        {
            get
            {
                return ContainerType.Tabs;
            }
            set { }
        }

        /// <summary>
        /// Only meaningful if this layout is going be a set of tabs; but gives directions for generating sibling subviews from a DataTable
        /// </summary>
        public DynamicTabsConfiguration CreateTabsFromData { get; set; }

        /// <summary>
        /// Given a TabLayout, swap the two subviews in it; typically used to change the sort order of a child view; only this tab's layout
        /// is updated
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        public void SwapSubviews(Type first, Type second)
        {
            // Matches subviews by their ViewName type; other item kinds are never touched by the
            // swap.
            Items.Swap(x => (x is SubviewConfiguration) && (x as SubviewConfiguration).ViewName == first, x => (x is SubviewConfiguration) && (x as SubviewConfiguration).ViewName == second);
        }

        public SubviewConfiguration GetSubviewByType(Type type)
        {
            // Returns the first subview whose ViewName equals the type, or null when none matches.
            var link = Items.Where(x => x is SubviewConfiguration && ((SubviewConfiguration)x).ViewName == type).FirstOrDefault();
            return link as SubviewConfiguration;
        }
    }

}
