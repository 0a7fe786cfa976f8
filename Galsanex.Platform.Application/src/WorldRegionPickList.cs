/*
 * Public pick lists for address fields and transcript output. Countries are listed by title with
 * ISO codes as values. Regions are listed by title with state codes as values, for a country taken
 * from the key, then from the company country setting, then US. When no regions match, the code is
 * treated as a country name, looked up, and retried with that country's ISO code. Both region
 * lists allow new entries.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    public class WorldCountryPickList : PickList
    {
        /// <summary>
        /// Always public; any assignment is ignored.
        /// </summary>
        public override bool IsPublic { get => true; set { } }

        public override List<PickListItem> GetItems(object key)
        {
            var result = new List<PickListItem>();
            var countries = WorldCountry.GetCountries();
            if (countries != null)
            {
                
                foreach (var country in countries.OrderBy(x => x.Title))
                {
                    result.Add(new PickListItem(country.Title, country.IsoCode));
                }
            }
            return result;
        }

        /// <summary>
        /// Fixed to WorldCountry; the setter discards its value.
        /// </summary>
        public override System.Type OperatingOnType { get => typeof(WorldCountry); set { } }
    }
    public class BillingWorldRegionPickList : PickList
    {
        public override bool IsPublic { get => true; set { } }

        public override List<PickListItem> GetItems(object key)
        {
            var result = new List<PickListItem>();
            var countryCode = "US"; // default is US
            var kv = key as ParameterDictionary ?? new ParameterDictionary();
            // A key entry that exists but is not a string becomes null and falls through to the
            // company setting below.
            if (kv != null && kv.ContainsKey("BillingCountryCode"))
                countryCode = kv["BillingCountryCode"] as string;
            // Fallback order: key value, then company country setting, then "US".
            if (string.IsNullOrEmpty(countryCode))
                countryCode = ClientSettingBase<string, CompanyCountry>.GetValue();
            if (string.IsNullOrEmpty(countryCode))
                countryCode = "US";
            var regions = WorldRegion.GetList(countryCode);
            // When the first lookup finds nothing, e.g. for "Canada" instead of "CA", it is
            // retried with the ISO code of the country found by that name; if no country matches,
            // the same code is tried again.
            if(regions == null || regions.Count == 0)
            {
                //this is really the country name
                var country = WorldCountry.GetByName(countryCode);
                if (country != null)
                    countryCode = country.IsoCode;
                regions = WorldRegion.GetList(countryCode);
            }
            // If regions are still null, the result is an empty list.
            if(regions != null)
            {

                foreach (var region in regions.OrderBy(x=>x.Title))
                {
                    result.Add(new PickListItem(region.Title, region.StateCode));
                }
            }
            return result;
        }

        public override System.Type OperatingOnType { get => typeof(WorldRegion); set { } }

        public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
        {
            // Lets the user enter a region that is not in the list, e.g. for countries with no
            // stored regions.
            config.AllowNew = true;
            return config;
        }
    }

    public class WorldRegionPickList : PickList
    {
        public override bool IsPublic { get => true; set { } }

        public override List<PickListItem> GetItems(object key)
        {
            var result = new List<PickListItem>();
            var countryCode = "US"; // default is US
            var kv = key as ParameterDictionary ?? new ParameterDictionary();
            if (kv != null && kv.ContainsKey("CountryCode"))
                countryCode = kv["CountryCode"] as string;
            // BillingCountryCode is read after CountryCode, so it wins when both are present.
            if (kv != null && kv.ContainsKey("BillingCountryCode"))
                countryCode = kv["BillingCountryCode"] as string;
            if (string.IsNullOrEmpty(countryCode))
                countryCode = ClientSettingBase<string, CompanyCountry>.GetValue();
            if (string.IsNullOrEmpty(countryCode))
                countryCode = "US";
            var regions = WorldRegion.GetList(countryCode);
            if (regions == null || regions.Count == 0)
            {
                //this is really the country name
                var country = WorldCountry.GetByName(countryCode);
                if (country != null)
                    countryCode = country.IsoCode;
                regions = WorldRegion.GetList(countryCode);
            }
            if (regions != null)
            {

                foreach (var region in regions.OrderBy(x => x.Title))
                {
                    result.Add(new PickListItem(region.Title, region.StateCode));
                }
            }
            return result;
        }

        public override System.Type OperatingOnType { get => typeof(WorldRegion); set { } }

        public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
        {
            config.AllowNew = true;
            return config;
        }
    }

    public class XAPTranscriptOutputPickList : PickList
    {
        /// <summary>
        /// Callers can compare the selected value against these constants; users see only the
        /// labels.
        /// </summary>
        public const string HumanReadable = "HUMANS";
        public const string FinalFormat = "ROBOTS";
        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>
            {
                new PickListItem("Verification ONLY: Human Readable Comma Separated", HumanReadable),
                new PickListItem("For Submission to the State: ASCII 1E Separator", FinalFormat)
            };
        }
    }



}
