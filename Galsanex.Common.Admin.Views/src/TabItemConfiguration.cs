/*
 * A tab item container in a layout, reported as a Container field of container type TabItem, which
 * defaults to the "form" panel layout and to being closable.
 */
using System.Collections.Generic;
using System.Web.UI;

namespace Galsanex.Common.Admin.Views
{
    public class TabItemConfiguration : ContainerConfiguration
    {
        public override LayoutFieldType Type => LayoutFieldType.Container;

        public override ContainerType ContainerType
        {
            get
            {
                return ContainerType.TabItem;
            }
            // The setter ignores assigned values, so the container type always stays TabItem.
            set { }
        }

        /// <summary>
        /// Builds a tab whose single item fills it through the "fit" panel layout, while Closable
        /// keeps its true default.
        /// </summary>
        public static TabItemConfiguration FitGridOrList(LayoutFieldConfiguration item )
        {
            return new TabItemConfiguration() { PanelLayout = "fit", Items = new List<LayoutFieldConfiguration>() { item } };
        }

        private string _panellayout = "form";
        public string PanelLayout { get { return _panellayout; } set { this._panellayout = value; } }

        private bool _closable = true;
        public bool Closable { get { return _closable; } set { this._closable = value; } }

        /// <summary>
        /// This is the padding around the edge of the TAB
        /// </summary>
        public int Padding { get; set; }

        public bool? AutoScroll { get; set; }

    }
}
