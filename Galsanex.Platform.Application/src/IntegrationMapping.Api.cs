using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	public partial class IntegrationMapping
	{
		public partial class App
		{
			/// <summary>
			/// The mapping rows of one class for an integration code, by the ID of the record each
			/// one maps (the first row where a record has more than one).
			/// </summary>
			public static Dictionary<Guid, IntegrationMapping> GetMappingsFor(int ParentSystemClassID, string IntegrationCode)
			{
				using (var ctx = NewDataContext)
				{
					return ctx.tw_IntegrationMappings
						.Where(m => m.ParentSystemClassID == ParentSystemClassID && m.IntegrationCode == IntegrationCode)
						.ToList()
						.GroupBy(m => m.ParentID)
						.ToDictionary(g => g.Key, g => new IntegrationMapping(g.First()));
				}
			}

			/// <summary>
			/// The status of the latest log of each mapping row of one class for an integration
			/// code, by mapping ID (null for a row never logged).
			/// </summary>
			static Dictionary<Guid, string> GetLatestLogStatuses(int ParentSystemClassID, string IntegrationCode)
			{
				using (var ctx = NewDataContext)
				{
					return (from m in ctx.tw_IntegrationMappings
							where m.ParentSystemClassID == ParentSystemClassID && m.IntegrationCode == IntegrationCode
							select new
							{
								m.IntegrationMappingID,
								Status = ctx.tw_IntegrationMappingLogs.Where(l => l.IntegrationMappingID == m.IntegrationMappingID).OrderByDescending(l => l.Created).Select(l => l.Status).FirstOrDefault()
							}).ToList().ToDictionary(x => x.IntegrationMappingID, x => x.Status);
				}
			}

			/// <summary>
			/// Sets each result's mapping fields from its mapping row for the integration code. The
			/// sync status is the status of the mapping's latest log; a record with no mapping row
			/// is NO_MAPPING_RECORD.
			/// </summary>
			public static void FillApiMappings<T>(IEnumerable<T> Items, int ParentSystemClassID, string IntegrationCode) where T : IApiResultBase
			{
				var latestStatus = GetLatestLogStatuses(ParentSystemClassID, IntegrationCode);
				var mappings = GetMappingsFor(ParentSystemClassID, IntegrationCode);

				foreach (var item in Items)
				{
					item.IntegrationCode = IntegrationCode;
					IntegrationMapping m;
					if (mappings.TryGetValue(item.MappingParentID, out m))
					{
						string status;
						latestStatus.TryGetValue(m.IntegrationMappingID, out status);
						item.HasAtLeastOneSyncLog = status != null;
						item.MappingSyncStatus = status ?? (string.IsNullOrEmpty(m.Value) ? "SYNC_UNSET" : "SYNCHED");
						item.MappingExternalKey = m.Key;
						item.MappingExternalValue = m.Value;
						item.MappingExternalTitle = m.Title;
						item.MappingExternalType = m.Type;
						item.MappingExternalTimestamp = m.ExternalTimestamp;
						item.MappingExternalTimestampType = m.ExternalTimestampType;
						item.MappingDisableSync = m.DisableSync;
					}
					else
					{
						item.MappingSyncStatus = "NO_MAPPING_RECORD";
					}
				}
			}

			/// <summary>
			/// The account mappings kept for an integration (the rows whose parent class is
			/// IntegrationMapping itself), followed by the namespaces of IntegrationMappingPickList
			/// that have no row yet.
			/// </summary>
			public static List<ApiResult> SearchApi(QueryModifier modifier, string IntegrationCode, bool? IncludeSynched, bool? ShowOnlyChanged)
			{
				var classID = new IntegrationMapping().GetSystemClassId();
				List<ApiResult> results;
				using (var ctx = NewDataContext)
				{
					var rows = search_query(ctx, modifier).Where(m => m.ParentSystemClassID == classID && m.IntegrationCode == IntegrationCode);
					results = rows.ToList().Select(m => new ApiResult(m) { IntegrationCode = IntegrationCode }).ToList();
				}
				var latestStatus = GetLatestLogStatuses(classID, IntegrationCode);

				foreach (var r in results)
				{
					string status;
					latestStatus.TryGetValue(r.IntegrationMappingID, out status);
					r.HasAtLeastOneSyncLog = status != null;
					r.MappingSyncStatus = status ?? (string.IsNullOrEmpty(r.Value) ? "SYNC_UNSET" : "SYNCHED");
				}

				foreach (var missing in IntegrationMappingPickList.GetForApiSearch().Where(x => !results.Any(r => r.Namespace == x.Namespace || r.Title == x.Namespace)))
				{
					missing.IntegrationCode = IntegrationCode;
					if (missing.MappingSyncStatus == null)
						missing.MappingSyncStatus = "NO_MAPPING_RECORD";
					results.Add(missing);
				}

				return results.AsQueryable().ApplyBasics(IncludeSynched, ShowOnlyChanged).ToList();
			}
		}
	}
}
