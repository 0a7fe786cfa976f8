/*
 * Holds calendar container settings that are serialized to JSON. They cover the view and command
 * that load the calendar and what to open on a click into empty space. They also set the toolbar,
 * time-zone and feed display options and the context menu for events.
 */
using System;
using System.Collections.Generic;


using Newtonsoft.Json;


namespace Galsanex.Common.Admin.Views
{
    public class CalendarConfiguration : ContainerConfiguration
    {
        public Type CalendarViewName { get; set; }
        public string CalendarStateCommand { get; set; }

        /// <summary>
        /// ActiveItem is 3 until something assigns it.
        /// </summary>
        private int _activeitem = 3;
        public int ActiveItem { get {return _activeitem;} set { _activeitem = value; } }

        [JsonProperty(PropertyName="emptyClickViewName")]public Type EmptyClickViewName { get; set; }
        [JsonProperty(PropertyName="emptyClickCommand")]public string EmptyClickStateCommand { get; set; }
        [JsonProperty(PropertyName="emptyClickLayoutCommand")]public string EmptyClickLayoutCommand { get; set; }

        [JsonProperty(PropertyName="showTimeZoneControl")]public bool ShowTimeZoneControl { get; set; }
        [JsonProperty(PropertyName="doNotCollapseWesternRegion")]public bool DoNotCollapseWesternRegion { get; set; }
        [JsonProperty(PropertyName="showToolbar")]public bool ShowToolbar { get; set; }
        /// <summary>
        /// Written to JSON under the hasFeeds key.
        /// </summary>
        [JsonProperty(PropertyName = "hasFeeds")]public bool HideFeeds { get; set; }
        [JsonProperty(PropertyName="calendarListAlsoRefreshes")]public bool CalendarListAlsoRefreshes { get; set; }
        /// <summary>
        /// Each entry can nest further entries through its Children list.
        /// </summary>
        [JsonProperty(PropertyName="eventContextMenu")]public List<ContextMenuConfiguration> EventContextMenu { get; set; }

        /// <summary>
        /// Always reports Calendar; assignments are ignored.
        /// </summary>
        public override ContainerType ContainerType { get=>Admin.Views.ContainerType.Calendar; set { } }
    }
}
