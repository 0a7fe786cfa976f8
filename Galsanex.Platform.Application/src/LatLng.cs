/*
 * Holds geographic coordinates as decimals in LatLng, and in MappableThing carries a place's
 * contact details, address, optional coordinates, an optional distance and a search term with its
 * own center point. Both are plain settable property bags with no logic tying the values together.
 */
using System;
using System.Xml.Serialization;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class LatLng
    {
        /// <summary>
        /// Backing fields start at 0m, so a LatLng built with the parameterless constructor reads
        /// as 0,0 rather than as unset.
        /// </summary>
        private decimal _lng = 0m;

        private decimal _lat = 0m;
        public LatLng() { }

        /// <summary>
        /// Argument order is latitude then longitude, and both are assigned through the properties.
        /// </summary>
        public LatLng(decimal Latitude, decimal Longitude)
        {
            this.Latitude = Latitude;
            this.Longitude = Longitude;
        }

        public  decimal Longitude
        {
            get { return _lng; }
            set { _lng = value; }
        }
        public  decimal Latitude
        {
            get { return _lat; }
            set { _lat = value; }
        }

        /// <summary>
        /// Independent flag that no member here derives from the coordinates.
        /// </summary>
        public bool LocationIsNotPrecise { get; set; }
        public  static string GoogleMapKey
        {
            get
            {
                return null; ;
            }
        }
        /// <summary>
        /// Static bounds of -180 and 180; the setters do not check values against them.
        /// </summary>
        public static readonly decimal min = -180m;
        public static readonly decimal max = 180m;
    }
    

    public class MappableThing
    {
        public Guid? CompanyID { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Nullable here, unlike LatLng, so a thing can exist without coordinates.
        /// </summary>
        public decimal? Longitude { get; set; }
        public decimal? Latitude { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }

        public string EmailAddress { get; set; }

        public string PhoneNumber { get; set; }

        public double? DistanceFrom { get; set; }

        public string SearchTerm { get; set; }

        public double SearchTermCenterOnLatitude { get; set; }
        public double SearchTermCenterOnLongitude { get; set; }
    }
}
