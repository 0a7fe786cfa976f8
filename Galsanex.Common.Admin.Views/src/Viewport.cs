/*
 * ViewportConfiguration is a layout field of the Viewport type split into five optional regions:
 * centre and the four compass edges. Each region holds its own nested layout fields, plus a label,
 * size, scrolling, collapsing and visibility settings.
 */
using System;
using System.Collections.Generic;

namespace Galsanex.Common.Admin.Views
{
    public class ViewportConfiguration : LayoutFieldConfiguration
    {
        public override LayoutFieldType Type { get { return LayoutFieldType.Viewport; } }

        public ViewportRegionConfiguration Center { get; set; }
        public ViewportRegionConfiguration North { get; set; }
        public ViewportRegionConfiguration South { get; set; }
        public ViewportRegionConfiguration West { get; set; }
        public ViewportRegionConfiguration East { get; set; }
        public bool FullScreen { get; set; }
    }

    public class ViewportRegionConfiguration
    {
        public List<LayoutFieldConfiguration> Items { get; set; }
        public LabelConfiguration Label { get; set; }
        public int? Width { get; set; }
        public int? Height { get; set; }
        public bool AutoHeight { get; set; }
        public bool Collapsible { get; set; }
        public bool SplitAdjustable { get; set; }
        public bool AutoScroll { get; set; }
        public string CssClass { get; set; }
        public bool HideOnLoad { get; set; }
        /// <summary>
        /// Regions use "form" as their panel layout until another value is assigned.
        /// </summary>
        private string _panellayout = "form";
        public string PanelLayout { get { return _panellayout; } set { _panellayout = value; } }
    }
}
