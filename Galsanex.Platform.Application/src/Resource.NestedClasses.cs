using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using System.Transactions;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application
{
	public partial class Resource
	{
		/// <summary>
		/// A class specifically to hold the implementations of the methods of the Resource class.
		/// </summary>
		public partial class App:GalsanexCrudApplicationLogic<Resource, Data.tw_Resource, Resource.Full, Guid, Resource.App>
		{
			/// <summary>
			/// Lists resources not yet linked to the event. The exclusion is added before Apply, so
			/// paging and the total count only unlinked resources.
			/// </summary>
			public static PagedResult<Resource.Full> GetNotInEvent(Guid EventID, QueryModifier modifier = null)
			{
				using (Data.PlatformDataContext ctx = Resource.NewDataContext)
				{
					var table = ResourceJoinEvent.App.table(ctx);
					var q = search_query(ctx, modifier);
					q = q.Where(a => !table.Where(b => b.EventID == EventID).Select(b => b.ResourceID).Contains(a.ResourceID));
					// Apply runs the query while the context is open; the context is disposed when
					// the using block ends.
					var result = q.Apply(ctx, modifier);
					return result;
				}
			}

			/// <summary>
			/// Same as GetNotInEvent, but checks the occurrence join table.
			/// </summary>
			public static PagedResult<Resource.Full> GetNotInOccurrence(Guid OccurrenceID, QueryModifier modifier = null)
			{
				using (Data.PlatformDataContext ctx = Resource.NewDataContext)
				{
					var table = ResourceJoinOccurrence.App.table(ctx);
					var q = search_query(ctx, modifier);
					q = q.Where(a => !table.Where(b => b.OccurrenceID == OccurrenceID).Select(b => b.ResourceID).Contains(a.ResourceID));
					var result = q.Apply(ctx, modifier);
					return result;
				}
			}

			/// <summary>
			/// Returns a paginated collection of objects where the value of ResourceTypeID is the given value
			/// </summary>
			/// <param name="ResourceTypeID">the value of ResourceTypeID to search by</param>
			/// <returns>a collection of objects of type Resource matching this search criteria</returns>
			public static PagedResult<Resource.Full> GetByResourceTypeID(Guid ResourceTypeID, QueryModifier modifier = null)
			{
				// A null modifier is replaced. A given one is changed in place, so if the caller
				// reuses it, this column filter stays on it.
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ResourceTypeID", "System.Guid", ResourceTypeID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Returns a new instance of Resource with ResourceTypeID populated with the given value
			/// </summary>
			/// <returns>a new instance of Resource with ResourceTypeID populated with the given value</returns>
			public static Resource NewWithResourceTypeID(Guid ResourceTypeID)
			{
				return New(new ParameterDictionary().AddTo("ResourceTypeID", ResourceTypeID));
			}

			/// <summary>
			/// Returns a paginated collection of objects where the value of TemplateID is the given value
			/// </summary>
			/// <param name="TemplateID">the value of TemplateID to search by</param>
			/// <returns>a collection of objects of type Resource matching this search criteria</returns>
			public static PagedResult<Resource.Full> GetByTemplateID(Guid TemplateID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("TemplateID", "System.Guid", TemplateID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Returns a new instance of Resource with TemplateID populated with the given value
			/// </summary>
			/// <returns>a new instance of Resource with TemplateID populated with the given value</returns>
			public static Resource NewWithTemplateID(Guid TemplateID)
			{
				return New(new ParameterDictionary().AddTo("TemplateID", TemplateID));
			}

			/// <summary>
			/// The types a resource can be linked to, matching the two join tables cleared in
			/// OnBeforeDelete.
			/// </summary>
			public static Type[] GetIResources()
			{
				return new Type[] { typeof(Event), typeof(Occurrence) };
			}

			/// <summary>
			/// Resource types that at least one resource belongs to: the resource calendar shows one
			/// calendar per such type.
			/// </summary>
			public static List<ResourceType.Full> GetTypesWithAttachedResources()
			{
				using (Data.PlatformDataContext ctx = Resource.NewDataContext)
				{
					return ResourceType.App.search_query(ctx).Where(rt => ctx.tw_Resources.Any(r => r.ResourceTypeID == rt.ResourceTypeID)).ToList();
				}
			}
		}

		/// <summary>
		/// Defines system-level security filters for this class.  Cannot be viewed or edited by clients.
		/// </summary>
		public class SystemFilters
		{
		}

		/// <summary>
		/// Internal CascadingDelete class used by the CrudObject framework.  Not to be called directly by client code.
		/// </summary>
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// Method is used by the framework's delete code, and not to be called directly by client.
			/// </summary>
			/// <param name="to_delete"></param>
			/// <param name="Confirmed"></param>
			/// <param name="ctx"></param>
			/// <returns></returns>
			public override ValidationResultCollection OnBeforeDelete(Object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				var result = ValidationResultCollection.Success;

				var myResource = to_delete as Resource;
				// Anything that is not a Resource passes, and no links are touched.
				if (myResource == null) return result;

				// All link deletes share one read-committed scope, which is completed only at the
				// end and only if every step succeeded.
				using (var t = TransactionHelper.NewReadCommitted())
				{
					// these dataobjects could cascade delete on their own, but we need how many were deleted.
					string ResourceJoinEventMessage = "";
					var ResourceJoinEventCount = 0;

					var ResourceJoinEvents = ResourceJoinEvent.App.GetByResourceID(myResource.ResourceID, null);
					// A null result or a zero total skips this link type.
					if (ResourceJoinEvents?.TotalRecords > 0)
					{
						// When confirmed, the links are deleted. When not confirmed, they are only
						// counted for the prompt.
						if (Confirmed)
						{
							foreach (var obj in ResourceJoinEvents)
							{
								result += ResourceJoinEvent.App.Delete(obj.ResourceJoinEventID, true);
								// Results accumulate, so this check covers every delete so far.
								// Returning here skips Complete, and the scope is disposed without
								// completing.
								if (!result.WasSuccessful) return result;
							}
						}
						else
						{
							ResourceJoinEventCount = ResourceJoinEvents.TotalRecords.GetValueOrDefault();
							if (ResourceJoinEventCount > 0)
								ResourceJoinEventMessage += $"<b>{ResourceJoinEventCount}</b> Resource Join Events will also be deleted.<br/>";
						}
					}
					var ResourceJoinOccurrenceCount = 0;
					var ResourceJoinOccurrences = ResourceJoinOccurrence.App.GetByResourceID(myResource.ResourceID, null);
					if (ResourceJoinOccurrences?.TotalRecords > 0)
					{
						if (Confirmed)
						{
							foreach (var obj in ResourceJoinOccurrences)
							{
								result += ResourceJoinOccurrence.App.Delete(obj.ResourceJoinOccurrenceID, true);
								if (!result.WasSuccessful) return result;
							}
						}
						else
						{
							ResourceJoinOccurrenceCount = ResourceJoinOccurrences.TotalRecords.GetValueOrDefault();
							// Appended to the event message, so one prompt lists both counts.
							if (ResourceJoinOccurrenceCount > 0)
								ResourceJoinEventMessage += $"<b>{ResourceJoinOccurrenceCount}</b> Resource Join Occurrences will also be deleted.<br/>";
						}
					}

					// Added only on an unconfirmed pass that finds links. For example, 2 event
					// links and 3 occurrence links give the question followed by one line for each
					// count.
					if (!string.IsNullOrEmpty(ResourceJoinEventMessage) && result.WasSuccessful)
						result.AddResult(new ValidationResult()
						{
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.OK,
							Message = "Are you sure you want to delete this record?<br/><br/>" + ResourceJoinEventMessage
						});

					if (result.WasSuccessful) t.Complete();
					return result;
				}
			}
		}

		/// <summary>
		/// Returns the ID of the associated System Class for views
		/// </summary>
		/// <returns>the ID of the associated System Class for views</returns>
		public override int GetSystemClassId()
		{
			// Always throws, so nothing may rely on a system class ID for Resource.
			throw new Exception("Resource does not have a System Class ID!");
		}

		/// <summary>
		/// Returns the string name of this class, for security purposes
		/// </summary>
		/// <returns>the string name of this class, for security purposes</returns>
		public override string SecurableName
		{
			get
			{
				return "Resource";
			}
		}

		/// <summary>
		/// [<i>class Full</i>]
		/// </summary>
		/// <remarks>
		/// <para>Designed to extend Lib/Resource, this class is used
		/// as a container for code that uses foreign key references to simplify data binding,
		/// validation controls and calculated columns.</para>
		/// </remarks>
		[System.Xml.Serialization.XmlType("ResourceFull", Namespace = "https://schemas.example/schemas/ResourceFull")]
		public class Full : Resource, Galsanex.Common.Lib.Application.IExtend<Resource, Full>
		{
			public Full() : base() { }

			public Full(object obj) : base()
			{
				ApplicationCommon.Apply(this, obj);
			}

			public Full(Object[] args) : base()
			{
				ApplicationCommon.Apply(this, args);
			}

			[DataField]
			[NiceName("Resource Type")]
			public string ResourceTypeTitle { get; set; }

			[DataField]
			[NiceName("Template")]
			public string TemplateTitle { get; set; }

			public Boolean Include { get; set; }

		}

		public class ResourcePickList : PickList
		{
			public override List<PickListItem> GetItems(object key)
			{
				List<PickListItem> items = new List<PickListItem>();
				QueryModifier mod = QueryModifier.EnsureDefaultSorting(null, "Title");
				PagedResult<Resource.Full> r = null;

				bool Process = true;
				ParameterDictionary dict = key as ParameterDictionary ?? new ParameterDictionary();

				if (Process) r = GalsanexCrudApplicationLogicBase<Resource, Data.tw_Resource, Resource.Full, Resource.App>.Search(mod);
				// An empty catalogue gives one placeholder item whose value is null, so a null
				// value means there is nothing to pick.
				if (r == null || r.TotalRecords == 0)
				{
					return new List<PickListItem>() { new PickListItem("None to display", null) };
				}
				else
				{
					foreach (Resource.Full b in r)
						items.Add(new PickListItem(b.Title.ToString(), b.ResourceID.ToString()));
					return items;
				}
			}

			/// <summary>
			/// The setter discards any value, so the type is always Resource.
			/// </summary>
			public override Type OperatingOnType { get { return typeof(Resource); } set { } }
			public override Type FinderType { get { return typeof(ResourceView); } }
		}

	}
}
