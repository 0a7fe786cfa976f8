/*
 * Holds map state sent as JSON under snake_case keys. It covers the map and data commands, display
 * type, parameter mapping and marker click behaviour. It also sets zoom and centering options,
 * which map controls to show, pin title and popup templates, and a pin image. MapToolbarItem
 * carries a single toolbar item type, and Back builds the back-to-previous-state item.
 */
using System;


using Newtonsoft.Json;
using Galsanex.Common.Lib;


namespace Galsanex.Common.Admin.Views
{
    public class MapState
    {
        [JsonProperty(PropertyName = "map_command")] public string MapCommand { get; set; }
        [JsonProperty(PropertyName = "data_command")] public string DataCommand { get; set; }
        [JsonProperty(PropertyName = "display_type")] public MapDisplayType Type { get; set; }

        [JsonProperty(PropertyName = "parameter_mapping")] public ParameterMap ParameterMapping { get; set; }

        [JsonProperty(PropertyName = "pin_click_behavior")] public MapMarkerClickBehavior Click { get; set; }
        /// <summary>
        /// A plain int, so 0 is written when it is never set, unlike the nullable zoom values in
        /// MapConfiguration.
        /// </summary>
        [JsonProperty(PropertyName = "zoom_level")] public int ZoomLevel { get; set; }
        /// <summary>
        /// CenterOnAverage and ZoomToBounds are separate flags; both are false unless set.
        /// </summary>
        [JsonProperty(PropertyName = "center_on_average")] public bool CenterOnAverage { get; set; }
        [JsonProperty(PropertyName = "zoom_to_bounds")] public bool ZoomToBounds { get; set; }

        [JsonProperty(PropertyName = "pin_title_template")] public string PinTitleTemplate { get; set; }
        [JsonProperty(PropertyName = "leave_old_markers")] public bool LeaveOldMarkers { get; set; }
        [JsonProperty(PropertyName = "popup_template")] public string PopupTemplate { get; set; }
        [JsonProperty(PropertyName = "disable_zoom")] public bool DisableZoom { get; set; }
        [JsonProperty(PropertyName = "disable_move")] public bool DisableMove { get; set; }
        [JsonProperty(PropertyName = "small_map_control")] public bool ShowSmallMapControl { get; set; }
        [JsonProperty(PropertyName = "large_map_control")] public bool ShowLargeMapControl { get; set; }
        [JsonProperty(PropertyName = "mini_map_control")] public bool ShowMiniMapControl { get; set; }
        [JsonProperty(PropertyName = "type_map_control")] public bool ShowMapTypeControl { get; set; }

        [JsonProperty(PropertyName = "pin_image_url")] public string PinImageUrl { get; set; }

        /// <summary>
        /// Written under marker_click_change_to_state.
        /// </summary>
        [JsonProperty(PropertyName = "marker_click_change_to_state")] public string PinClickChangeToState { get; set; }
        [JsonProperty(PropertyName = "title")] public string Title { get; set; }
    }

    public class MapToolbarItem
    {
        [JsonProperty(PropertyName = "type")] public MapToolbarItemType Type { get; set; }

        /// <summary>
        /// Builds a new item on each call.
        /// </summary>
        public static MapToolbarItem Back()
        {
            return new MapToolbarItem() { Type = MapToolbarItemType.BackToPreviousState };
        }
    }
}
