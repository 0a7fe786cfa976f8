/*
 * Narrows a deferred query of sync result rows with chained Where clauses, so each condition ANDs
 * onto the same query; rows with sync disabled are always dropped.
 */
using System.Linq;
using System.Data.Linq;
using System.Data;
using System.Web;

namespace Galsanex.Platform.Application
{
    public static class ApiResultInterfaceMethods
    {
        
        public static IQueryable<T> ApplyBasics<T>(this IQueryable<T> Source, bool? IncludeSynched, bool? ShowOnlyChanged) 
            where T : IApiResultBase
        {
            Source = Source.Where(x => x.MappingDisableSync == false);
            
            // Null behaves like true here: only an explicit false drops synced and unset rows.
            if (IncludeSynched == false)
            {
                Source = Source.Where(x => x.MappingSyncStatus != "SYNCHED" && x.MappingSyncStatus != "SYNC_UNSET");
            }
            if (ShowOnlyChanged == true)
            {
                Source = Source.Where(x => x.MappingSyncStatus != "SYNCHED");
                Source = Source.Where(x => x.HasAtLeastOneSyncLog == true);
            }
            
            return Source;
        }

    }
}
