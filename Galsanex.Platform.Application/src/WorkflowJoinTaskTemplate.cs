/*
 * Defines the persisted link record that joins a Workflow to a TaskTemplate, along with an
 * ordering number and audit stamps. The nested App class gives static helpers for this record.
 * They filter stored links by either foreign key, create a new link with one key preset, and list
 * the workflows that reference a task template. Composite pairs a TaskTemplate with its link row,
 * and Full adds the two related titles for display. The delete hook and the picklist both sit on
 * the same generated CRUD base.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
	[WorkflowJoinTaskTemplate.CascadingDelete ()]
	[OrderedTrait ("WorkflowID")]
	[GenerateOrder (new string [] { "WorkflowJoinTaskTemplateID", "WorkflowID", "TaskTemplateID", "Order" })]
	public class WorkflowJoinTaskTemplate : GalsanexPlatformObject<WorkflowJoinTaskTemplate, tw_WorkflowJoinTaskTemplate>
	{
		#region Properties
		// Primary key, assigned a fresh Guid when a new record is created and hidden from editing.
		[NiceName("Workflow Join Task Template")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Hidden()]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[PrimaryKey()]
		[IsRequired()]
		public Guid WorkflowJoinTaskTemplateID { get; set; }

		// Points at the owning Workflow; the third attribute argument matches the WorkflowTitle
		// property on Full.
		[IsRequired]
		[ForeignKey(typeof(Workflow), "Title", "WorkflowTitle", "Workflow")]
		[NiceName("Workflow")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[PicklistField(PicklistName = typeof(Workflow.WorkflowPickList), Mode = PicklistMode.Auto)]
		public Guid WorkflowID { get; set; }

		// Points at the linked TaskTemplate; its title surfaces as TaskTemplateTitle on Full.
		[IsRequired]
		[ForeignKey(typeof(TaskTemplate), "Title", "TaskTemplateTitle", "TaskTemplate")]
		[NiceName("Task Template")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[PicklistField(PicklistName = typeof(TaskTemplate.TaskTemplatePickList), Mode = PicklistMode.Auto)]
		public Guid TaskTemplateID { get; set; }

		[IsRequired()]
		[NiceName("Order")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public int Order { get; set; }

		// Stamped with the current time on creation and shown with both date and time.
		[IsRequired()]
		[NiceName("Created")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date | DatetimeDisplayEnum.Time)]
		public DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public Guid? CreatedBy { get; set; }

		// Starts as the current time on a new record, like Created.
		[IsRequired()]
		[NiceName("Modified")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.Now)]		
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date | DatetimeDisplayEnum.Time)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public Guid? ModifiedBy { get; set; }
		#endregion

		#region Galsanex Constructors
		public WorkflowJoinTaskTemplate()
			: base() { }
		// Wraps an existing data row, as GetWorkflowList and Composite do.
		public WorkflowJoinTaskTemplate(tw_WorkflowJoinTaskTemplate obj)
			: base(obj) { }
		#endregion		

		#region Custom Overrides

		public override System.Data.Linq.DataContext GetDataContext()
		{
			// CommandTimeout is in seconds, so 600*60 gives 36,000 seconds, which is ten hours.
			// Each call builds a new context that the caller must dispose.
			return new PlatformDataContext(GetConnectionString ()) { CommandTimeout = 600*60 };
		}

		// A static member cannot call the instance method directly, so a throwaway instance is
		// created only to obtain its context.
		protected static PlatformDataContext NewDataContext
		{
			get { return new WorkflowJoinTaskTemplate ().GetDataContext() as PlatformDataContext; }
		}

		// Throws on every call, so any base-class path that asks for the class id fails for this
		// type.
		public override int GetSystemClassId()
		{
			throw new Exception("The type WorkflowJoinTaskTemplate does not have its SystemClassId set!");
		}

		public override string SecurableName
		{
			get { return "WorkflowJoinTaskTemplate"; }
		}
		#endregion

		#region Application Logic and Filters
		// Static entry points are reached as WorkflowJoinTaskTemplate.App.Method; they return Full
		// records, which carry the related titles.
		public class App : GalsanexCrudApplicationLogic<WorkflowJoinTaskTemplate, tw_WorkflowJoinTaskTemplate, WorkflowJoinTaskTemplate.Full, Guid, WorkflowJoinTaskTemplate.App>
		{
			#region Custom CRUD

			public static PagedResult<WorkflowJoinTaskTemplate.Full> GetByWorkflowID (Guid WorkflowID, QueryModifier modifier = null)
			{
				// Without this, a call with no modifier would dereference null on the next line.
				modifier = modifier == null ? new QueryModifier () : modifier;
				// The filter is added to the caller's own modifier object, not to a copy, so a
				// modifier passed in comes back carrying this filter.
				modifier.AddColumnFilter (new ColumnFilter ("WorkflowID", "System.Guid", WorkflowID.ToString ()));
				return App.Search (modifier);
			}

			public static WorkflowJoinTaskTemplate NewWithWorkflowID (Guid WorkflowID)
			{
				// Presets only WorkflowID; the other required fields come from New and the
				// NewValue attributes, or must be set before saving.
				WorkflowJoinTaskTemplate item = New(
				new ParameterDictionary ()
				.AddTo ("WorkflowID", WorkflowID));
				return item;
			}

			public static PagedResult<WorkflowJoinTaskTemplate.Full> GetByTaskTemplateID (Guid TaskTemplateID, QueryModifier modifier = null)
			{
				modifier = modifier == null ? new QueryModifier () : modifier;
				// Same pattern as GetByWorkflowID, but keyed on the task template side of the
				// link.
				modifier.AddColumnFilter (new ColumnFilter ("TaskTemplateID", "System.Guid", TaskTemplateID.ToString ()));
				return App.Search (modifier);
			}

			public static WorkflowJoinTaskTemplate NewWithTaskTemplateID (Guid TaskTemplateID)
			{
				WorkflowJoinTaskTemplate item = New (
				new ParameterDictionary ()
				.AddTo ("TaskTemplateID", TaskTemplateID));
				return item;
			}

			public static PagedResult<Workflow> GetWorkflowList (Guid TaskTemplateID, QueryModifier modifier = null)
			{
				using (PlatformDataContext ctx = NewDataContext) {

					// An inner join yields one Workflow per matching link row. If a task template
					// is linked to the same workflow twice, that workflow appears twice.
					var results = from w in ctx.tw_Workflows
								  join j in ctx.tw_WorkflowJoinTaskTemplates on w.WorkflowID equals j.WorkflowID
								  where j.TaskTemplateID == TaskTemplateID
								  select new Workflow (w);

					// Apply must produce its page while ctx is still open, because the using block
					// disposes ctx as soon as this returns.
					return results.Apply(ctx, modifier);
				}
			}

			#endregion
		}

		public class SystemFilters
		{
		}
		#endregion

		#region Composite Class
		// Both constructors pass the target and the join to ApplicationCommon.Apply first, then
		// keep them as Target and Join. The first wraps raw rows in new objects; the second stores
		// the given instances as they are.
		public class Composite : WorkflowJoinTaskTemplate, IComposite<TaskTemplate, WorkflowJoinTaskTemplate>
		{
			public Composite (tw_TaskTemplate obj, tw_WorkflowJoinTaskTemplate join)
			{
				ApplicationCommon.Apply (this, obj, join);

				Target = new TaskTemplate (obj);
				Join = new WorkflowJoinTaskTemplate (join);
			}

			public Composite (TaskTemplate obj, WorkflowJoinTaskTemplate join)
			{
				ApplicationCommon.Apply (this, obj, join);

				Target = obj;
				Join = join;
			}

			#region Properties
			public TaskTemplate Target { get; set; }
			public WorkflowJoinTaskTemplate Join { get; set; }
			#endregion

            #region Target Fields

            public string Title { get; set; }
            public Guid? AssignedUserID { get; set; }
            public string Description { get; set; }
            public int PriorityLevel { get; set; }
            public bool IsPrivate { get; set; }
            public int? MinutesTillDue { get; set; }
            public Guid? TaskTypeID { get; set; }
            public bool Active { get; set; }

            #endregion
        }
		#endregion

		#region Cascading Deletes
		
		// Runs before a link record is deleted and returns the validation outcome that decides
		// whether the delete proceeds.
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				var result = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

				var tr = to_delete as WorkflowJoinTaskTemplate;
				// Objects of any other type pass through with the unchanged success result.
				if (tr == null) { return result; }

				// The scope is completed only when the result is still successful; disposing it
				// without Complete rolls back work enlisted in it.
				using (System.Transactions.TransactionScope ts = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted()) {

					var result_string = string.Empty;

					if (!string.IsNullOrEmpty(result_string) && result.WasSuccessful) {
						result.AddResult(new Galsanex.Common.Lib.Validation.ValidationResult() {
							ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Question,
							Message = "Are you sure you want to delete this record?<br/><br/>" + result_string
						});
					}

					if (result.WasSuccessful) ts.Complete();

					return result;

				}
			}
		}

		#endregion

		#region Extends
		// Adds the two related titles, whose names match the third argument of the ForeignKey
		// attributes above.
		[XmlType("WorkflowJoinTaskTemplateFull", Namespace = "https://schemas.example/WorkflowJoinTaskTemplateFull")]
		public class Full : WorkflowJoinTaskTemplate, IExtend<WorkflowJoinTaskTemplate, WorkflowJoinTaskTemplate.Full>
		{
			#region Constructors
			public Full() : base() { }
			/// <summary>
			/// Fills properties from a single source object, such as a query projection.
			/// </summary>
			public Full(object obj) { ApplicationCommon.Apply(this, obj); }
			public Full(object[] args) { ApplicationCommon.Apply(this, args); }
			#endregion

			#region Properties
			[DataField()]
			[NiceName("Workflow")]
			public string WorkflowTitle { get; set; }

			[DataField()]
			[NiceName("Task Template")]
			public string TaskTemplateTitle { get; set; }
			#endregion			
		}
		#endregion
		#region Picklist

		public class WorkflowJoinTaskTemplatePickList : PickList
		{
			/// <summary>
			/// Lists every link with its ID as both text and value, so the key argument does not
			/// narrow the list.
			/// </summary>
			public override List<PickListItem> GetItems(object key)
			{
				var items = new List<PickListItem>();

				// Passing null asks for a new modifier whose default order is by record ID.
				var modifier = QueryModifier.EnsureDefaultSorting(null, "WorkflowJoinTaskTemplateID");
				PagedResult<WorkflowJoinTaskTemplate.Full> results = null;

				bool ms = true;
				var pd = key as ParameterDictionary ?? new ParameterDictionary();

				if (ms)
					results = App.Search(modifier);

				// When nothing is found, the list holds one placeholder entry whose value is null
				// instead of being empty.
				if (results == null || results.TotalRecords == 0)
					return new List<PickListItem>() { new PickListItem("None to display", null) };

				foreach (var r in results)
					items.Add(new PickListItem(r.WorkflowJoinTaskTemplateID.ToString(), r.WorkflowJoinTaskTemplateID.ToString()));


				return items;
			}

			public override Type OperatingOnType
			{
				get
				{
					return typeof(WorkflowJoinTaskTemplate);
				}
				// Assignments are ignored, so the type is always WorkflowJoinTaskTemplate.
				set { }
			}

			public override Type FinderType
			{
				get { return typeof(WorkflowJoinTaskTemplateView); }
			}
		}

		#endregion
	}
}
