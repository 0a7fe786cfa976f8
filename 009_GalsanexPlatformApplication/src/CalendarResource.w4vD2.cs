using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	public partial class CalendarResource
	{
		/// <summary>
		/// Bookings of resources of the given types: one item per resource joined to an occurrence
		/// that overlaps the range.
		/// </summary>
		public static PagedResult<CalendarResource> GetListByDateRange(DateTime StartDate, DateTime EndDate, Guid[] ResourceTypeIDs)
		{
			return GetList(StartDate, EndDate, rjo => ResourceTypeIDs.Contains(rjo.tw_Resource.ResourceTypeID));
		}

		/// <summary>
		/// Bookings of one resource that overlap the range.
		/// </summary>
		public static PagedResult<CalendarResource> GetListByDateRangeForResource(DateTime StartDate, DateTime EndDate, Guid ResourceID)
		{
			return GetList(StartDate, EndDate, rjo => rjo.ResourceID == ResourceID);
		}

		private static PagedResult<CalendarResource> GetList(DateTime StartDate, DateTime EndDate, System.Linq.Expressions.Expression<Func<tw_ResourceJoinOccurrence, bool>> filter)
		{
			using (var ctx = new Galsanex.Platform.Application.Resource().NewDataContext)
			{
				var items = ctx.tw_ResourceJoinOccurrences.Where(filter)
					.Where(x => x.tw_Occurrence.BeginDateTime < EndDate && x.tw_Occurrence.EndDateTime > StartDate)
					.Select(x => new { x.tw_Occurrence, x.tw_Resource, ResourceType = ctx.tw_ResourceTypes.FirstOrDefault(t => t.ResourceTypeID == x.tw_Resource.ResourceTypeID), x.tw_Occurrence.tw_Template })
					.ToList()
					.Select(x => new CalendarResource
					{
						OccurrenceID = x.tw_Occurrence.OccurrenceID,
						Title = x.tw_Occurrence.Title,
						Description = x.tw_Occurrence.Description,
						Occurrence = x.tw_Occurrence,
						Template = x.tw_Template,
						ResourceType = x.ResourceType,
						Resource = x.tw_Resource
					}).ToList();

				return new PagedResult<CalendarResource> { PagedData = items, TotalRecords = items.Count };
			}
		}
	}
}
