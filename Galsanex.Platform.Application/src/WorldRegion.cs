/*
 * Reads and writes state and region rows in the shared database. Lookups join regions to countries
 * so callers can filter by country ISO code instead of by WorldCountryID. Each method opens its
 * own data context, and each lookup returns null when a required argument is null or empty.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class WorldRegion : tw_WorldRegion
    {
        /// <summary>
        /// Not set by the constructors or queries below.
        /// </summary>
        public string CountryCode { get; set; }
        public string CountryTitle { get; set; }

        public WorldRegion() {
        }
        public WorldRegion(tw_WorldRegion obj)
        {
            this.CopyProperties(obj);
        }

        /// <summary>
        /// Accepts either a state code or a full title. For example "CA" or "California" with
        /// country code "US" can both match, and the first hit is returned.
        /// </summary>
        public static WorldRegion GetByRegion(string region, string CountryCode) {
            if (string.IsNullOrEmpty(CountryCode) || string.IsNullOrEmpty(region))
            {
                return null;
            }
            else {
                using (GalsanexSharedDataContext db = new GalsanexSharedDataContext(Connection.GetSharedConnectionString()))
                {
                    var rows = (from rl in db.tw_WorldRegions
                               join c in db.tw_WorldCountries
                                on rl.WorldCountryID equals c.WorldCountryID
                                where c.IsoCode == CountryCode && (rl.StateCode == region || rl.Title == region)
                                select new WorldRegion(rl));
                    return rows.FirstOrDefault();
                }                
            }
        }

        /// <summary>
        /// Like GetByRegion but matches Title only, so a state code here finds nothing.
        /// </summary>
        public static WorldRegion GetByCountryAndRegionTitle(string CountryCode, string RegionTitle)
        {
            if (string.IsNullOrEmpty(CountryCode) || string.IsNullOrEmpty(RegionTitle))
            {
                return null;
            }
            else
            {
                using (GalsanexSharedDataContext db = new GalsanexSharedDataContext(Connection.GetSharedConnectionString()))
                {
                    var rows = (from rl in db.tw_WorldRegions
                                join c in db.tw_WorldCountries
                                 on rl.WorldCountryID equals c.WorldCountryID
                                where c.IsoCode == CountryCode && rl.Title == RegionTitle
                                select new WorldRegion(rl));
                    return rows.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Returns null for a missing country code but an empty list for a code that has no
        /// regions, so callers must handle both.
        /// </summary>
        public static List<WorldRegion> GetList(string CountryCode)
        {
            if (string.IsNullOrEmpty(CountryCode))
            {
                return null;
            }
            else
            {
                using (GalsanexSharedDataContext db = new GalsanexSharedDataContext(Connection.GetSharedConnectionString()))
                {
                    var rows = (from rl in db.tw_WorldRegions
                                join c in db.tw_WorldCountries
                                 on rl.WorldCountryID equals c.WorldCountryID
                                where c.IsoCode == CountryCode
                                select new WorldRegion(rl));
                    return rows.ToList();
                }
            }
        }

        /// <summary>
        /// Inserts or updates a region keyed by WorldRegionID. When no row has that ID, a new row
        /// is built from the region and inserted. In both cases every copied property overwrites
        /// the row, and a single SubmitChanges call writes the change.
        /// </summary>
        public static void Update(WorldRegion region) {
            using (GalsanexSharedDataContext db = new GalsanexSharedDataContext(Connection.GetSharedConnectionString()))
            {
                var rows = from rl in db.tw_WorldRegions
                            where rl.WorldRegionID == region.WorldRegionID
                            select rl;

                bool newRow = false;
                var row = rows.FirstOrDefault();
                if (row == null) {
                    row = new tw_WorldRegion();
                    newRow = true;
                }
                row.CopyProperties(region);
                if (newRow) db.tw_WorldRegions.InsertOnSubmit(row);
                db.SubmitChanges();
            }
        }
    }
}
