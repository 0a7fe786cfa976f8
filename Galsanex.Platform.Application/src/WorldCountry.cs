/*
 * Reads country rows from the shared database and wraps each in a WorldCountry that copies the
 * row's properties. Every lookup opens its own data context, returns results that are already
 * materialized, and closes the context before returning.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class WorldCountry : tw_WorldCountry
    {

        public WorldCountry(tw_WorldCountry obj) {
            this.CopyProperties(obj);
        }

        /// <summary>
        /// Matches IsoCode exactly and returns the first match, or null when none exists.
        /// </summary>
        public static WorldCountry GetByIsoCode(string IsoCode) {
            using (GalsanexSharedDataContext db = new GalsanexSharedDataContext(Connection.GetSharedConnectionString()))
            {
                var rows = from c in db.tw_WorldCountries
                            where c.IsoCode == IsoCode
                            select new WorldCountry(c);

                return rows.FirstOrDefault();
            }
        }

        public static List<WorldCountry> GetCountries()
        {
            using (GalsanexSharedDataContext db = new GalsanexSharedDataContext(Connection.GetSharedConnectionString()))
            {
                var rows = from c in db.tw_WorldCountries
                           select new WorldCountry(c);

                // Returns every country, with no ordering applied in the query.
                return rows.ToList();
            }
        }

        /// <summary>
        /// Maps IsoCode to Title. Duplicate codes do not throw because the indexer assignment keeps
        /// the last title.
        /// </summary>
        public static Dictionary<string, string> GetCountriesAsDictionary() {
            Dictionary<string, string> ret = new Dictionary<string, string>();
            var countries = GetCountries();
            if (countries != null)
                foreach (var c in countries)
                    ret[c.IsoCode] = c.Title;

            return ret;           
        }

        /// <summary>
        /// Matches on Title, not on IsoCode, and returns null when no country has that title.
        /// </summary>
        public static WorldCountry GetByName(string Name) {
            using (GalsanexSharedDataContext db = new GalsanexSharedDataContext(Connection.GetSharedConnectionString()))
            {
                var rows = from c in db.tw_WorldCountries
                           where c.Title == Name
                           select new WorldCountry(c);

                return rows.FirstOrDefault();
            }        
        }
    }
}
