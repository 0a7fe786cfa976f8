/*
 * Stores and manages the link rows between a task group and a task template, each mapped onto a
 * tw_TaskGroupJoinTaskTemplate data row through the GalsanexPlatformObject base. The attributes on
 * each property tell the shared data layer about keys, defaults, required fields, picklists and
 * foreign-key title lookups. The nested App class searches or creates links with one side already
 * fixed. Full adds both joined titles for display, and Composite merges a task template with its
 * link row. CascadingDelete runs a pre-delete check inside a read-committed transaction, and the
 * picklist offers the searched rows by their ID.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Xml.Serialization;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	[GenerateOrder("TaskGroupJoinTaskTemplateID", "TaskGroupID", "TaskTemplateID")]
	[CascadingDelete]
	public class TaskGroupJoinTaskTemplate : GalsanexPlatformObject<TaskGroupJoinTaskTemplate, tw_TaskGroupJoinTaskTemplate>
	{
		public TaskGroupJoinTaskTemplate() { }
		public TaskGroupJoinTaskTemplate(tw_TaskGroupJoinTaskTemplate obj) : base(obj) { }

		#region Properties

		/// <summary>
		/// The key is marked for a fresh Guid on creation and is hidden and disabled, so forms
		/// never let a user type or change it.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Task Group Join Task Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid TaskGroupJoinTaskTemplateID { get; set; }

		/// <summary>
		/// The third ForeignKey argument, TaskGroupTitle, names the property on Full that carries
		/// the group's Title alongside this ID.
		/// </summary>
		[PicklistField(PicklistName = typeof(TaskGroup.TaskGroupPickList), Mode = PicklistMode.SingleSelect)]
		[ForeignKey(typeof(TaskGroup), "Title", "TaskGroupTitle", "TaskGroup")]
		[IsRequired]
		[NiceName("Task Group")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid TaskGroupID { get; set; }

		[PicklistField(PicklistName = typeof(TaskTemplate.TaskTemplatePickList), Mode = PicklistMode.SingleSelect)]
		[ForeignKey(typeof(TaskTemplate), "Title", "TaskTemplateTitle", "TaskTemplate")]
		[IsRequired]
		[NiceName("Task Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid TaskTemplateID { get; set; }

		/// <summary>
		/// Created and Modified both take the current time as their new value, so a fresh record
		/// starts with the two equal.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.DateMediumTimeMedium)]
		public DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateMediumTimeMedium)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }

		public override DataContext GetDataContext()
		{
			// Each call builds a new context that the caller owns. CommandTimeout is in seconds,
			// so 36000 allows a command to run up to ten hours.
			return new PlatformDataContext(GetConnectionString())
			{
				CommandTimeout = 36000
			};
		}

		protected static PlatformDataContext NewDataContext
		{
			// A throwaway instance is created only to reach the instance method GetDataContext, so
			// every read of this property yields a separate context.
			get { return new TaskGroupJoinTaskTemplate().GetDataContext() as PlatformDataContext; }
		}

		public override int GetSystemClassId()
		{
			// Any call to this method throws, so code that needs a system class id cannot use this
			// type.
			throw new Exception("The type TaskGroupJoinTaskTemplate does not have its SystemClassId set!");
		}

		public override string SecurableName
		{
			get
			{
				return "TaskGroupJoinTaskTemplate";
			}
		}
		#endregion

		#region Applications

		/// <summary>
		/// App plugs this entity, its data row, Full and a Guid key into the shared CRUD logic, and
		/// adds static helpers keyed on each side of the link.
		/// </summary>
		public class App : GalsanexCrudApplicationLogic<TaskGroupJoinTaskTemplate, tw_TaskGroupJoinTaskTemplate, Full, Guid, App>
		{
			public static PagedResult<Full> GetByTaskGroupID(Guid TaskGroupID, QueryModifier modifier = null)
			{
				// A null modifier is replaced so the filter has somewhere to go. A modifier the
				// caller passes in is changed in place, so reusing it carries this filter into
				// later searches.
				modifier = modifier ?? new QueryModifier();
				// The filter is passed as text: the type name "System.Guid" and the Guid in its
				// standard hyphenated 36-character form.
				modifier.AddColumnFilter(new ColumnFilter("TaskGroupID", typeof(Guid).ToString(), TaskGroupID.ToString()));

				var results = Search(modifier);

				return results;
			}

			public static TaskGroupJoinTaskTemplate NewWithTaskGroupID(Guid TaskGroupID)
			{
				// The new record starts with TaskGroupID already set from the parameter
				// dictionary, ready for the caller to fill in TaskTemplateID.
				var obj = GalsanexCrudApplicationLogicBase<TaskGroupJoinTaskTemplate, tw_TaskGroupJoinTaskTemplate, Full, TaskGroupJoinTaskTemplate.App>.New(new ParameterDictionary().AddTo("TaskGroupID", TaskGroupID));

				return obj;
			}

			public static PagedResult<Full> GetByTaskTemplateID(Guid TaskTemplateID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				// This mirrors the group filter, but on the template side of the link.
				modifier.AddColumnFilter(new ColumnFilter("TaskTemplateID", typeof(Guid).ToString(), TaskTemplateID.ToString()));

				var results = Search(modifier);

				return results;
			}

			public static TaskGroupJoinTaskTemplate NewWithTaskTemplateID(Guid TaskTemplateID)
			{
				var obj = GalsanexCrudApplicationLogicBase<TaskGroupJoinTaskTemplate, tw_TaskGroupJoinTaskTemplate, Full, TaskGroupJoinTaskTemplate.App>.New(new ParameterDictionary().AddTo("TaskTemplateID", TaskTemplateID));

				return obj;
			}
		}
		#endregion

		#region Filters

		public class SystemFilters
		{
		}
		#endregion

		#region Composites

		public class Composite : TaskGroupJoinTaskTemplate, IComposite<TaskTemplate, TaskGroupJoinTaskTemplate>
		{
			public Composite(tw_TaskTemplate obj, tw_TaskGroupJoinTaskTemplate join)
			{
				// Values from both rows are copied onto this object first, then each row is
				// wrapped in its own entity for Target and Join.
				ApplicationCommon.Apply(this, obj, join);
				Target = new TaskTemplate(obj);
				Join = new TaskGroupJoinTaskTemplate(join);
			}

			public Composite(TaskTemplate obj, TaskGroupJoinTaskTemplate join)
			{
				// The passed objects are kept as they are rather than wrapped again, so changes to
				// them show through Target and Join.
				ApplicationCommon.Apply(this, obj, join);
				Target = obj;
				Join = join;
			}

			#region Properties

			public TaskTemplate Target { get; set; }
			public TaskGroupJoinTaskTemplate Join { get; set; }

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

		#region Other stuff

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				Common.Lib.Validation.ValidationResultCollection ret = Common.Lib.Validation.ValidationResultCollection.Success;

				// Objects of any other type pass straight through with a successful result.
				var obj = to_delete as TaskGroupJoinTaskTemplate;

				if (obj == null)
				{
					return ret;
				}

				using (var scope = TransactionHelper.NewReadCommitted())
				{
					// A confirmation warning is added only when this message is non-empty. Here it
					// stays empty, so the check returns success unchanged.
					string cascade_message = "";

					if (!String.IsNullOrEmpty(cascade_message) && ret.WasSuccessful)
					{
						ret.AddResult(new Common.Lib.Validation.ValidationResult()
						{
							ResultWarningLevel = Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Warning,
							Message = "Are you sure you want to delete this record?<br/><br/>" + cascade_message
						});
					}

					// The scope is completed only on success. Otherwise it is disposed
					// uncompleted, and its work is rolled back.
					if (ret.WasSuccessful)
						scope.Complete();

					return ret;
				}
			}
		}
		/// <summary>
		/// A separate XML type name keeps Full from clashing with the base entity when both are
		/// serialized.
		/// </summary>
		[XmlType("TaskGroupJoinTaskTemplateFull", Namespace = "https://www.vendor.example/schemas/TaskGroupJoinTaskTemplateFull")]
		public class Full : TaskGroupJoinTaskTemplate, IExtend<TaskGroupJoinTaskTemplate, Full>
		{
			public Full() { }
			/// <summary>
			/// Apply copies matching values from any object, which is how query results become Full
			/// instances with their titles filled.
			/// </summary>
			public Full(object obj)
			{
				ApplicationCommon.Apply(this, obj);
			}

			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}

			#region Properties

			[DataField]
			[NiceName("Task Group")]
			public string TaskGroupTitle { get; set; }

			[DataField]
			[NiceName("Task Template")]
			public string TaskTemplateTitle { get; set; }
			#endregion
		}

		public class TaskGroupJoinTaskTemplatePickList : PickList
		{
			public override System.Collections.Generic.List<PickListItem> GetItems(object key)
			{
				List<PickListItem> ret = new List<PickListItem>();
				// Rows are sorted by ID by default, so the list order is stable between calls.
				var modifier = QueryModifier.EnsureDefaultSorting(null, "TaskGroupJoinTaskTemplateID");
				PagedResult<TaskGroupJoinTaskTemplate.Full> results = null;
				// cache_it is always true, so the search below always runs, and the context
				// dictionary is read but not used.
				bool cache_it = true;

				// pop off our context information
				ParameterDictionary dict = key as ParameterDictionary ?? new ParameterDictionary();


				if (cache_it)
					results = TaskGroupJoinTaskTemplate.App.Search(modifier);

				if (results == null || results.TotalRecords == 0)
				{
					// An empty or missing result still gives one placeholder item, so the picklist
					// is never blank.
					return new List<PickListItem>() { new PickListItem("None to display") };
				}

				foreach (var item in results)
					ret.Add(new PickListItem(item.TaskGroupJoinTaskTemplateID.ToString(), item.TaskGroupJoinTaskTemplateID.ToString()));

				return ret;
			}

			public override Type OperatingOnType
			{
				get
				{
					return typeof(TaskGroupJoinTaskTemplate);
				}
				// Assignments are ignored, and the getter always reports this entity's type.
				set
				{

				}
			}

			public override Type FinderType
			{
				get
				{
					return typeof(Views.TaskGroupJoinTaskTemplateView);
				}
			}
		}
		#endregion
	}
}
