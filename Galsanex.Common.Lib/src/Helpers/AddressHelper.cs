/*
 * Assembles a postal address from separate parts into CRLF-separated lines and drops the country
 * when it matches the client's own country. It then adapts the text for reports, single-line
 * documents or HTML. Every public method funnels into the eight-argument MakeAddressForReport,
 * which does the line layout and the country lookup. The wrappers only choose the client country
 * and the lookup, and post-process the line breaks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Galsanex.Common.Lib.Helpers
{
    public static class AddressHelper
    {
        private static readonly List<String> _usa = new List<string>()
        {
            "us", "united states", "usa", "u.s."
        };

        public static string MakeAddressForReport(string address1, string address2, string city, string region, string zip, string country)
        {
            // With no client country and no lookup, any non-empty country is appended exactly as
            // given.
            return MakeAddressForReport(address1, address2, city, region, zip, country, null, null); 
        }

        //Used by Document Generator
        public static string MakeAddressForReportNoCrLf(string address1, string address2, string city, string region, string zip, string country, string ClientCountry, Dictionary<string, string> CountryLookup)
        {
            string addr = MakeAddressForReport(address1, address2, city, region, zip, country, ClientCountry, CountryLookup) ?? "";
            // Example: "1 Main St\r\nSpringfield, IL 62701" becomes "1 Main St, Springfield, IL
            // 62701".
            return addr.Replace("\r\n", ", ");
        }

        //Used by Print By Request
        public static string MakeAddressForReportNoCrLf(string address1, string address2, string city, string region, string zip, string country)
        {
            // Only an exact "US" country is dropped here, since with no lookup neither a country
            // name nor another code can be matched to it.
            string addr = MakeAddressForReport(address1, address2, city, region, zip, country, "US", null) ?? "";
            return addr.Replace("\r\n", ", ");
        }

        public static string MakeAddressForReport(string address1, string address2, string city, string region, string zip, string country, string ClientCountry, Dictionary<string, string> CountryLookup)
        {
            string address = address1;
            if (!string.IsNullOrEmpty(address2))
                address += string.Format("\r\n{0}", address2);
            // True when the last line is still open and ends in a space, so a following zip or
            // country is appended to that line instead of starting a new one.
            bool had_weird_town_state_thing = false;
            if (!string.IsNullOrEmpty(city))
            {
                if (!string.IsNullOrEmpty(region))
                    address += string.Format("\r\n{0}, {1} ", city, region);
                else
                    address += string.Format("\r\n{0} ", city);
                had_weird_town_state_thing = true;
            }
            else if (!string.IsNullOrEmpty(region))
            {
                address += string.Format("\r\n{0} ", region);
                had_weird_town_state_thing = true;
            }

            if (!string.IsNullOrEmpty(zip))
            {
                if (had_weird_town_state_thing)
                    address += string.Format("{0} ", zip);
                else
                    address += string.Format("\r\n{0} ", zip);
                had_weird_town_state_thing = true;
            }

            // The lookup maps country codes to names. These steps turn the country into
            // ClientCountry when it is the client's country written in the other form, so the
            // check below drops it. With {"US":"United States"} and ClientCountry "United States",
            // "US" is replaced by the name; with ClientCountry "US", "United States" is replaced
            // by its key.
            if (!string.IsNullOrEmpty(country) && CountryLookup != null && country != ClientCountry)
            {
                string reverse_country_if_code_is_given = CountryLookup.ContainsKey(country) ? CountryLookup[country] : null;
                if (reverse_country_if_code_is_given == ClientCountry)
                {
                    // ^ this reverses the code, makes US -> United States
                    country = reverse_country_if_code_is_given;
                }
                else
                {
                    string alter_country_if_full_country_name_given = CountryLookup.ContainsValue(country) ? CountryLookup.Where(x => x.Value == country).Select(x => x.Key).FirstOrDefault() : null;
                    if (alter_country_if_full_country_name_given == ClientCountry)
                        country = alter_country_if_full_country_name_given;
                }
            }

            if (!string.IsNullOrEmpty(country) && country != ClientCountry)
            {
                // A known code is shown by its name: with {"CA":"Canada"} and country "CA", an
                // open line "City, RG 12345 " gets "Canada" appended.
                string display_country = (CountryLookup != null && CountryLookup.ContainsKey(country)) ? CountryLookup[country] : country;
                if (had_weird_town_state_thing)
                    address += display_country;
                else
                    address += string.Format("\r\n{0}", display_country);
            }

            address = address ?? "";
            // Trim removes the leading CRLF left when address1 is empty, and the trailing space
            // after a city, region or zip.
            address = address.Trim();
            return address;
        }

        public static string MakeAddressForWeb(string address1, string address2, string city, string region, string zip, string country)
        {
            //Makes a web address with html encoding and cr/lf break tags.

            string addr = MakeAddressForReport(
                HttpUtility.HtmlEncode(address1),
                HttpUtility.HtmlEncode(address2),
                HttpUtility.HtmlEncode(city),
                HttpUtility.HtmlEncode(region),
                HttpUtility.HtmlEncode(zip),
                HttpUtility.HtmlEncode(country)) ?? "";
            // The parts are encoded before the line breaks are inserted, so the <br/> tags
            // themselves are not escaped.
            return addr.Replace("\r\n", "<br/>");
        }
    }
}
