/*
 * Carries one sync result row, with its external mapping, parent and status fields, and implements
 * IApiResultBase so ApplyBasics can filter queries over it; Children lets rows nest into a tree.
 */
using System;
using System.Collections.Generic;
using JalmeVo.Common;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public class IndicateSyncResultParameters : IApiResultBase
    {
        public IndicateSyncResultParameters()
        {
        }

        /// <summary>
        /// Wraps the single object in a one-element array so it takes the same
        /// ApplicationCommon.Apply path as the array constructor.
        /// </summary>
        public IndicateSyncResultParameters(Object obj)
        {
            ApplicationCommon.Apply(this, new object[] { obj });
        }

        public IndicateSyncResultParameters(Object[] args)
        {
            ApplicationCommon.Apply(this, args);
        }

        public string IntegrationCode { get; set; }
        /// <summary>
        /// ApplyBasics compares this against "SYNCHED" and "SYNC_UNSET".
        /// </summary>
        public string MappingSyncStatus { get; set; }
        public bool HasAtLeastOneSyncLog { get; set; }
        public String MappingExternalKey { get; set; }
        public String MappingExternalValue { get; set; }
        public String MappingExternalTitle { get; set; }
        public int? MappingExternalType { get; set; }
        public Guid MappingParentID { get; set; }
        public int MappingParentSystemClassID { get; set; }
        public String MappingParentTitle { get; set; }
        public String MappingParentTitleFull { get; set; }
        public String MappingExternalTimestamp { get; set; }
        public int? MappingExternalTimestampType { get; set; }
        /// <summary>
        /// When true, ApplyBasics excludes the row whatever its other flags are.
        /// </summary>
        public bool MappingDisableSync { get; set; }
        public String MappingLogNote { get; set; }
        public bool MappingAllSynced { get; set; }
        public string MappingSyncMessage { get; set; }
        public List<IndicateSyncResultParameters> Children { get; set; }
    }
}
