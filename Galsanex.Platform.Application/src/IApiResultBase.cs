/*
 * Properties an API result carries about its mapping to an external system: integration code, sync
 * status and message, external key, value, title, type and timestamp, the parent record, and flags
 * for disabling sync or marking everything synced.
 */
using System;
using Newtonsoft.Json;

namespace Galsanex.Platform.Application
{
    public interface IApiResultBase
    {
        string IntegrationCode { get; set; }
        string MappingSyncStatus { get; set; }
        [JsonIgnore]
        bool HasAtLeastOneSyncLog { get; set; }
        string MappingExternalKey { get; set; }
        string MappingExternalValue { get; set; }
        string MappingExternalTitle { get; set; }
        int? MappingExternalType { get; set; }
        Guid MappingParentID { get; set; }
        int MappingParentSystemClassID { get; }
        string MappingParentTitle { get; }
        string MappingParentTitleFull { get; }
        string MappingExternalTimestamp { get; set; }
        int? MappingExternalTimestampType { get; set; }
        bool MappingDisableSync { get; set; }
        string MappingLogNote { get; set; }
        bool MappingAllSynced { get; set; }
        string MappingSyncMessage { get; set; }
    }
}
