/*
 * Configures a map layout item: which data properties give each pin's latitude, longitude and
 * title, and the start position and zoom. It also sets zoom and centering on refresh, pin and
 * shadow images, a popup template, and the view opened on double click. The three pin property
 * names start as Latitude, Longitude and Title, and the nullable zoom and start values stay null
 * unless set.
 */
using System;


using Newtonsoft.Json;

namespace Galsanex.Common.Admin.Views
{
    public class MapConfiguration : LayoutFieldConfiguration
    {
        ///<summary>
        ///When no size is specified, a 100px SimpleContainer will be generated around the map, if it needs one.
        ///</summary>
        public SizeConfiguration Size { get; set; } //if no size is specified, 100px

        public string InitialMapStateCommand { get; set; }

        /// <summary>
        /// The JsonProperty is on the private field, so the name is written under
        /// latitudePropertyName; it starts as Latitude.
        /// </summary>
        [JsonProperty(PropertyName = "latitudePropertyName")]
        private string _lat_prop = "Latitude";
        public string LatitudeProperty { get => _lat_prop; set => _lat_prop = value; }

        /// <summary>
        /// Starts as Longitude and is written under longitudePropertyName.
        /// </summary>
        [JsonProperty(PropertyName = "longitudePropertyName")]
        private string _lng_prop = "Longitude";
        public string LongitudeProperty { get => _lng_prop; set => _lng_prop = value; }

        /// <summary>
        /// Starts as Title and is written under titlePropertyName.
        /// </summary>
        [JsonProperty(PropertyName = "titlePropertyName")]
        private string _title_prop = "Title";
        public string TitleProperty { get => _title_prop; set => _title_prop = value; }

        public string ZoomLevelProperty { get; set; }


        public Type DoubleClickViewName { get; set; }
        public string DoubleClickCommand { get; set; }

        public string PinImageUrl { get; set; }
        public Tuple<int, int> PinImageSize { get; set; }
        public string ShadowImageUrl { get; set; }
        public Tuple<int, int> ShadowImageSize { get; set; }

        public string PanelLayout { get; set; }

        [JsonProperty(PropertyName="zoomToFitOnRefresh")]public bool ZoomToFitOnRefresh { get; set; }
        /// <summary>
        /// Declared int? so that null, not 0, marks a value that was never given.
        /// </summary>
        [JsonProperty(PropertyName="refreshZoomLevel")]public int? RefreshZoomLevel { get; set; }
        [JsonProperty(PropertyName="startZoomLevel")]public int? StartZoomLevel { get; set; }

        /// <summary>
        /// Null unless set; being double?, 0 stays usable as a real coordinate.
        /// </summary>
        [JsonProperty(PropertyName="startLatitude")]public double? StartLatitude { get; set; }
        [JsonProperty(PropertyName="startLongitude")]public double? StartLongitude { get; set; }

        [JsonProperty(PropertyName="simplePopupTemplate")]public string SimplePopupTemplate { get; set; }

        [JsonProperty(PropertyName="centerOnRefreshLongitudePropertyName")]public string CenterOnRefreshLongitudePropertyName { get; set; }
        [JsonProperty(PropertyName="centerOnRefreshLatitudePropertyName")]public string CenterOnRefreshLatitudePropertyName { get; set; }

        public override LayoutFieldType Type => LayoutFieldType.Map;
    }
}
