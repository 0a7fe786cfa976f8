/*
 * Stores the link between a lead workflow configuration and a lead phase, with a Required flag and
 * audit fields, as a row of tw_LeadWorkflowConfigurationJoinLeadPhase. The nested App class builds
 * its queries on search_query and the QueryModifier that callers pass in. It can exclude joins
 * already tied to a task template or a workflow, filter by either foreign key, and resolve a
 * lead's phases through LeadEnrollmentConfigurationJoinProgram. Full adds display titles, phase
 * order and task counts for read-side use. Each App method opens its own context through
 * NewDataContext and finishes executing before that context is disposed.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// Attaches the nested CascadingDelete class defined below as this type's pre-delete hook.
	/// </summary>
	[LeadWorkflowConfigurationJoinLeadPhase.CascadingDelete]
	public class LeadWorkflowConfigurationJoinLeadPhase : GalsanexPlatformObject<LeadWorkflowConfigurationJoinLeadPhase, tw_LeadWorkflowConfigurationJoinLeadPhase>
	{
			/// <summary>
			/// The key is given a new Guid value when a record is created, and it is kept hidden
			/// and disabled for editing.
			/// </summary>
			[PrimaryKey][NewValue(NewValue.SpecialValue.NewGuid)][IsRequired]
			
			[NiceName("Lead Workflow Configuration Join Lead Phase")][Sortable]
			
			[DataField][DoNotEncode]

									[Hidden][Disabled]
			
			public Guid LeadWorkflowConfigurationJoinLeadPhaseID {get;set;}

			/// <summary>
			/// The ForeignKey names Title as the display column and LeadWorkflowConfigurationTitle
			/// as the target property, which Full declares below.
			/// </summary>
			[PicklistField(PicklistName = typeof(LeadWorkflowConfiguration.LeadWorkflowConfigurationPickList), Mode = PicklistMode.AddOrToggleExisting)][ForeignKey(typeof(LeadWorkflowConfiguration),"Title","LeadWorkflowConfigurationTitle","Lead Workflow Configuration")][IsRequired]
			[NiceName("Lead Workflow Configuration")][Sortable]
			
			[DataField][DoNotEncode]

			
			public Guid LeadWorkflowConfigurationID {get;set;}

			/// <summary>
			/// Unlike the configuration field, this one picks from LeadPhaseNotInWorkflowPickList
			/// rather than the configuration's own picklist.
			/// </summary>
			[PicklistField(PicklistName = typeof(LeadPhaseNotInWorkflowPickList), Mode = PicklistMode.AddOrToggleExisting)][ForeignKey(typeof(LeadPhase),"Title","LeadPhaseTitle","Lead Phase")][IsRequired]
			[NiceName("Lead Phase")][Sortable]
			
			[DataField][DoNotEncode]

			
			public Guid LeadPhaseID {get;set;}

			/// <summary>
			/// Defaults to false, so a new join marks the phase as not required unless set.
			/// </summary>
			[IsRequired]
			[NiceName("Required")][Sortable]
			
			[DataField][DoNotEncode]

			[BoolDisplay("Yes", "No", "unknown")]
			[NewValue(false)]
			
			public Boolean Required {get;set;}

			/// <summary>
			/// Created and Modified both default to the current time when a record is created, and
			/// neither is editable in forms.
			/// </summary>
			[IsRequired][NewValue(NewValue.SpecialValue.Now)]
			[NiceName("Created")][Sortable]
			
			[DataField][DoNotEncode]

			[Disabled]
			
			public System.DateTime Created {get;set;}

			[NiceName("Created By")][Sortable]
			
			[DataField][DoNotEncode]

			[Disabled]
			
			public System.Guid? CreatedBy {get;set;}

			[IsRequired][NewValue(NewValue.SpecialValue.Now)]
			[NiceName("Modified")][Sortable]
			
			[DataField][DoNotEncode]

			[Disabled]
			
			public System.DateTime Modified {get;set;}

			[NiceName("Modified By")][Sortable]
			
			[DataField][DoNotEncode]

			[Disabled]
			
			public System.Guid? ModifiedBy {get;set;}

		public LeadWorkflowConfigurationJoinLeadPhase(){}
		/// <summary>
		/// Builds the entity from its table row through the base class.
		/// </summary>
		public LeadWorkflowConfigurationJoinLeadPhase(tw_LeadWorkflowConfigurationJoinLeadPhase obj) : base(obj){}

		
		
		public class App : GalsanexCrudApplicationLogic<LeadWorkflowConfigurationJoinLeadPhase,tw_LeadWorkflowConfigurationJoinLeadPhase,LeadWorkflowConfigurationJoinLeadPhase.Full, Guid, App>
		{
			/// <summary>
			/// Returns joins that no task-template link row for TaskTemplateID points at. For
			/// example, if joins A, B and C exist and template T is linked only to B, the result is
			/// A and C. The exclusion is written against the same context, so it goes into the
			/// single query.
			/// </summary>
			public static PagedResult<Full> GetNotInTaskTemplate(Guid TaskTemplateID, QueryModifier modifier = null)
			{
				using(var ctx = NewDataContext)
				{

					var table = LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.App.table(ctx);
					
					var query = search_query(ctx, modifier);

					query =
						 query.Where(a => !table.Where(b => b.TaskTemplateID == TaskTemplateID).Select(b => b.LeadWorkflowConfigurationJoinLeadPhaseID).Contains( a.LeadWorkflowConfigurationJoinLeadPhaseID));




					// Apply must run inside the using block, because the query is deferred and
					// would otherwise execute after the context is disposed.
					return query.Apply(ctx, modifier);
				}
			}
						/// <summary>
						/// Follows the same pattern as GetNotInTaskTemplate, but excludes joins
						/// that are already linked to the given workflow.
						/// </summary>
						public static PagedResult<Full> GetNotInWorkflow(Guid WorkflowID, QueryModifier modifier = null)
			{
				using(var ctx = NewDataContext)
				{

					var table = LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.App.table(ctx);
					
					var query = search_query(ctx, modifier);

					query =
						 query.Where(a => !table.Where(b => b.WorkflowID == WorkflowID).Select(b => b.LeadWorkflowConfigurationJoinLeadPhaseID).Contains( a.LeadWorkflowConfigurationJoinLeadPhaseID));




					return query.Apply(ctx, modifier);
				}
			}
						public static PagedResult<Full> GetByLeadPhaseID(Guid LeadPhaseID, QueryModifier modifier = null)
			{
				// A null modifier is replaced, but a passed-in modifier gets the filter added to
				// the caller's own object.
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("LeadPhaseID", "System.Guid", LeadPhaseID.ToString()));
				return Search(modifier);
			}
						public static LeadWorkflowConfigurationJoinLeadPhase NewWithLeadPhaseID(Guid LeadPhaseID)
			{
				// Makes an unsaved record with LeadPhaseID pre-filled through the New parameter
				// dictionary.
				return New(new ParameterDictionary().AddTo("LeadPhaseID", LeadPhaseID));
			}
			/// <summary>
			/// The phase joins of the workflow configuration set for the lead's super term and program;
			/// an empty list when none is set.
			/// </summary>
			public static List<Full> GetForLead(Guid LeadID)
			{
				var config = LeadEnrollmentConfigurationJoinProgram.App.GetForLead(LeadID);
				// A lead with no enrollment configuration yields an empty list instead of null.
				if (config == null) return new List<Full>();
				// Passing a null modifier means the search uses only the configuration filter and
				// default settings, and the result is just the PagedData list.
				return GetByLeadWorkflowConfigurationID(config.LeadWorkflowConfigurationID, null).PagedData;
			}
			public static PagedResult<Full> GetByLeadWorkflowConfigurationID(Guid LeadWorkflowConfigurationID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("LeadWorkflowConfigurationID", "System.Guid", LeadWorkflowConfigurationID.ToString()));
				return Search(modifier);
			}
						public static LeadWorkflowConfigurationJoinLeadPhase NewWithLeadWorkflowConfigurationID(Guid LeadWorkflowConfigurationID)
			{
				return New(new ParameterDictionary().AddTo("LeadWorkflowConfigurationID", LeadWorkflowConfigurationID));
			}
						/// <summary>
						/// Adds two named computed columns to searches: the linked phase's Order,
						/// read through the navigation property, and the number of task-template
						/// join rows for this join.
						/// </summary>
						public override Dictionary<String, System.Linq.Expressions.Expression<Func<tw_LeadWorkflowConfigurationJoinLeadPhase, object>>> AdditionalSelections(DataContext Context)
			{
				var selections = new Dictionary<String, System.Linq.Expressions.Expression<Func<tw_LeadWorkflowConfigurationJoinLeadPhase, object>>>();
				selections.Add("LeadPhaseOrder", x => x.tw_LeadPhase.Order);
				selections.Add("TaskCount", x => x.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates.Count());
				return selections;
			}

			/// <summary>
			/// The active phases of the workflow configuration that applies to the lead (by its
			/// super term, program and re-enrollment, as LeadWorkflowConfiguration.App finds it),
			/// in order; empty when none applies.
			/// </summary>
			public static List<LeadPhase.Full> GetLeadPhasesForLead(Guid LeadID)
			{
				var lead = Lead.App.Get(LeadID);
				// A missing lead returns an empty list rather than throwing.
				if (lead == null) return new List<LeadPhase.Full>();
				// The configuration is chosen by the lead's super term, program and re-enrollment
				// flag together.
				var config = LeadEnrollmentConfigurationJoinProgram.App.GetFor(lead.SuperTermID, lead.ProgramID, lead.IsReenrollment);
				if (config == null) return new List<LeadPhase.Full>();
				using (var ctx = NewDataContext)
				{
					// The join, the Active filter and the ordering run in the database. ToList
					// materializes the rows before the context is disposed.
					return (from j in ctx.tw_LeadWorkflowConfigurationJoinLeadPhases
							join p in ctx.tw_LeadPhases on j.LeadPhaseID equals p.LeadPhaseID
							where j.LeadWorkflowConfigurationID == config.LeadWorkflowConfigurationID && p.Active
							orderby p.Order
							select new LeadPhase.Full(p)).ToList();
				}
			}

			public static LeadWorkflowConfigurationJoinLeadPhase.Full Get(Guid LeadWorkflowConfigurationID, Guid LeadPhaseID) 
			{
				using(var ctx = NewDataContext)
				{
					// Matches on both keys. FirstOrDefault returns null when no join exists for
					// the pair.
					var query = search_query(ctx, null).Where(x=> x.LeadWorkflowConfigurationID == LeadWorkflowConfigurationID && x.LeadPhaseID==LeadPhaseID);
					return query.FirstOrDefault();
				}
			}

						
	    	
		}
		
		public class SystemFilters
		{}

		/// <summary>
		/// Pre-delete validation for this type.
		/// </summary>
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				var result = ValidationResultCollection.Success;

				// Any object that is not this type passes through with a successful result.
				var obj = to_delete as LeadWorkflowConfigurationJoinLeadPhase; if (obj == null) return result; 

				using (var scope = TransactionHelper.NewReadCommitted())
				{
					var things_to_warn_about = "";

					// A confirmation prompt is added only when warning text has been gathered and
					// no earlier result has failed.
					if (!string.IsNullOrEmpty(things_to_warn_about) && result.WasSuccessful)
						result.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation, Message = "Are you sure you want to delete this record?<br/><br/>" + things_to_warn_about });

					// The read-committed scope is completed only on success; if it is disposed
					// without completing, the transaction is rolled back.
					if (result.WasSuccessful)
						scope.Complete();

					return result;
				}
			}
		}

		[XmlType("LeadWorkflowConfigurationJoinLeadPhaseFull", Namespace = "https://schemas.example/schemas/LeadWorkflowConfigurationJoinLeadPhaseFull")]
		public class Full : LeadWorkflowConfigurationJoinLeadPhase, IExtend<LeadWorkflowConfigurationJoinLeadPhase, Full>
		{
			public Full(){}
			/// <summary>
			/// Copies matching values from obj, such as a projected row, onto this instance.
			/// </summary>
			public Full(object obj){ApplicationCommon.Apply(this, obj);}				
			public Full(object[] args){ApplicationCommon.Apply(this, args);}
						
			[DataField][NiceName("Lead Phase")]
			public string LeadPhaseTitle {get;set;}
			
			[DataField][NiceName("Lead Workflow Configuration")]
			public string LeadWorkflowConfigurationTitle {get;set;}

			/// <summary>
			/// These fields are not DataField-marked, so they are filled by callers or projections
			/// rather than by the entity mapping.
			/// </summary>
			public Nullable<int> LeadPhaseOrder {get;set;}
			public Nullable<int> TotalTasksCount {get;set;}
			public bool Include {get;set;}
			public Nullable<int> ClosedTasksCount {get;set;}

			public List<LeadWorkflowConfigurationJoinLeadStatus.Full> Statuses {get;set;}
		}

				
		public class LeadWorkflowConfigurationJoinLeadPhasePickList : PickList
		{
			public override Type OperatingOnType
			{
				get
				{
				    return typeof(LeadWorkflowConfigurationJoinLeadPhase);
				}

				set
				{ }
			}

			public override Type FinderType { get { return typeof(LeadWorkflowConfigurationJoinLeadPhaseView);} }
			
			/// <summary>
			/// Builds picker entries sorted by the key. When the key carries a
			/// LeadWorkflowConfigurationJoinLeadPhaseID, the search is narrowed to it.
			/// </summary>
			public override List<PickListItem> GetItems(object key)
			{
				List<PickListItem> items = new List<PickListItem>();
				
				// get all the records or just the ones we need to pick from based on a filter.
				QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "LeadWorkflowConfigurationJoinLeadPhaseID");

				PagedResult<LeadWorkflowConfigurationJoinLeadPhase.Full> items_to_pick = null;

				var applyFiltersIfPresent = true;

				// A key that is not a ParameterDictionary is treated as an empty one, so no filter
				// is added.
				var Parameters = key as ParameterDictionary ?? new ParameterDictionary();

				if (Parameters != null && Parameters.ContainsKey("LeadWorkflowConfigurationJoinLeadPhaseID"))
				{
					var LeadWorkflowConfigurationJoinLeadPhaseID = Parameters["LeadWorkflowConfigurationJoinLeadPhaseID"];
					if (LeadWorkflowConfigurationJoinLeadPhaseID!=null)
						modifier.AddSearch("LeadWorkflowConfigurationJoinLeadPhaseID", LeadWorkflowConfigurationJoinLeadPhaseID.ToString());
				}

				if (applyFiltersIfPresent)
					items_to_pick = Galsanex.Platform.Application.LeadWorkflowConfigurationJoinLeadPhase.App.Search(modifier);
				
				if (items_to_pick == null || items_to_pick.TotalRecords == 0)
				{
					// An empty result gives one placeholder item with a null value, so the picker
					// is never empty.
					return new List<PickListItem> { new PickListItem("None to display", (string)null) };
				}

				foreach (var item in items_to_pick)
				{
					// The Guid string is used as both the display text and the value.
					items.Add(new PickListItem(Convert.ToString(item.LeadWorkflowConfigurationJoinLeadPhaseID), Convert.ToString(item.LeadWorkflowConfigurationJoinLeadPhaseID)));
				}
				
				return items;
			}						
		}
		
		
		
		public override int GetSystemClassId()
		{
			// Any call throws, so callers must not depend on a system class id for this type.
			throw new Exception("The type LeadWorkflowConfigurationJoinLeadPhase does not have its SystemClassId set!");
		}

		public override string SecurableName { get { return "LeadWorkflowConfigurationJoinLeadPhase"; } }

		public override DataContext GetDataContext()
		{
			// LINQ to SQL CommandTimeout is in seconds, so 36000 allows commands up to ten hours.
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}

		/// <summary>
		/// Each access creates a new context, which the caller owns and must dispose, as the App
		/// methods do with using.
		/// </summary>
		protected static PlatformDataContext NewDataContext { get { return new LeadWorkflowConfigurationJoinLeadPhase().GetDataContext() as PlatformDataContext; } }
	}
}
