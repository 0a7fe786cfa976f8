/*
 * Hand-written half of TaskJoinView. It holds the property-name constants, the join's data fields,
 * and row values computed from ParentSystemClassID that let EditParentDynamic open a parent of any
 * class. ChangeForTask and ChangeForTaskForm reshape a state and a layout for the task-side
 * listing and bring in the ParentFinder flow. ParentFinder opens ParentFinderView, whose OnSelect
 * saves a new TaskJoin for the chosen parent. ParentFinderNew creates a parent in its own view and
 * returns through SaveParentFinderNew, which saves the join once both the parent's class and its
 * key come back.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using ComponentModel = System.ComponentModel;
using DataAnnotations = System.ComponentModel.DataAnnotations;

namespace Galsanex.Platform.Application.Views 
{
	public partial class TaskJoinView : Galsanex.Common.Admin.Views.CrudViewBaseSimple<TaskJoin, TaskJoin.Full, TaskJoin.App, tw_TaskJoin, Guid>
	{
		public TaskJoinView()
		{
		}

		/// <summary>
		/// The TaskJoin property names the layouts, grids and parent links of this view refer to.
		/// </summary>
		public static class PropertyNames
		{
			public const string TaskJoinID = "TaskJoinID", TaskID = "TaskID", TaskTitle = "TaskTitle", ParentID = "ParentID", ParentTitle = "ParentTitle",
				ParentSystemClassID = "ParentSystemClassID", ParentSystemClassTitle = "ParentSystemClassTitle";
		}
		
		[DataField]
		[Sortable()]
		[Searchable()]
		[NiceName("Item Title")]
		public string ParentTitle
		{
			get;set;
		}
		
		[DataField]
		[Sortable()]
		[Searchable()]
		[NiceName("Item Type")]
		public string ParentSystemClassTitle
		{
			get;set;
		}
		
		/// <summary>
		/// Resolves the editor view for the row's parent class through TraitHelper, reading
		/// ParentSystemClassID from the transform object; the setter ignores any assignment.
		/// </summary>
		[DataField()]
		public Type EditorViewType
		{
			get
			{
				return TraitHelper.GetEditorViewType(GetFromTransformObject<int?>(PropertyNames.ParentSystemClassID));
			}
			set {}
		}
		
		/// <summary>
		/// Always EDIT; EditParentDynamic reads it as the command to run on the parent's view.
		/// </summary>
		[DataField()]
		public string EditParentCommand
		{
			get
			{
				return "EDIT";
			}
		}
		
		[DataField()]
		public string MapParentIDToOnEdit
		{
			get
			{
				// Gives the name of the parent type's first primary key, used by EditParentDynamic
				// to pass ParentID under that name. Returns null when the class id is missing, no
				// type is found, the instance is not an IGalsanexLinqObject, or it has no keys.
				var ParentSystemClassID = GetFromTransformObject<int?>(PropertyNames.ParentSystemClassID);
				if (ParentSystemClassID.HasValue)
				{
					var type = SystemClass.App.GetType(ParentSystemClassID.Value);
					if (type != null)
					{
						// Activator.CreateInstance needs a public parameterless constructor on the
						// parent type and throws without one. The instance is built only to read
						// its key names.
						var item = Activator.CreateInstance(type) as IGalsanexLinqObject;
						if (item != null)
						{
							var pkList = item.PrimaryKeyNames;
							if (pkList.Length > 0)
								return pkList[0];
						}
					}
				}
				return null;
			}
			set {}
		}
		
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.DefaultUnused)]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		[IsRequired]
		[NiceName("Task Join")]
		public virtual Guid TaskJoinID 
		{
			get;set;
		}
		
		[DataField]
		[Sortable]
		[ForeignKey(typeof(Task), "Title", "TaskTitle", "Task")]
		[DoNotEncode]
		[PicklistField(PicklistName=typeof(Task.TaskPickList), Mode=PicklistMode.AutoCompleteOnly)]
		[IsRequired]
		[NiceName("Task")]
		public virtual Guid TaskID 
		{
			get;set;
		}
		
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Task")]
		public string TaskTitle 
		{
			get; set;
		}
		
		[DataField]
		[Sortable]
		[DoNotEncode]
		[IsRequired]
		[NiceName("Item Title")]
		public virtual Guid ParentID 
		{
			get;set;
		}
		
		[DataField]
		[Sortable]
		[ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Item Type")]
		[DoNotEncode]
		[PicklistField(PicklistName=typeof(SystemClass.SystemClassPickList))]
		[IsRequired]
		[NiceName("Item Type")]
		public virtual int ParentSystemClassID 
		{
			get;set;
		}
		
		[DataField]
		[Sortable]
		[DoNotEncode]
		[Disabled]
		[IsRequired]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.DateAndTime)]
		[NewValue(NewValue.SpecialValue.DateTimeNow)]
		[NiceName("Created")]
		public virtual DateTime Created 
		{
			get;set;
		}
		
		[DataField]
		[Sortable]
		[DoNotEncode]
		[Disabled]
		[NiceName("Created By")]
		public virtual Guid? CreatedBy 
		{
			get;set;
		}
		
		[DataField]
		[Sortable]
		[DoNotEncode]
		[Disabled]
		[IsRequired]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.DateAndTime)]
		[NewValue(NewValue.SpecialValue.DateTimeNow)]
		[NiceName("Modified")]
		public virtual DateTime Modified 
		{
			get;set;
		}
		
		[DataField]
		[Sortable]
		[DoNotEncode]
		[Disabled]
		[NiceName("Modified By")]
		public virtual Guid? ModifiedBy 
		{
			get;set;
		}
		
		/// <summary>
		/// Replaces the state's operating-on types with a new list: TaskJoin first, then any types
		/// TraitHelper reports for TaskJoin. A null result leaves just TaskJoin, and whatever list
		/// the state held before is discarded.
		/// </summary>
		public StateConfiguration ChangeForTask(StateConfiguration state)
		{
			List<Type> operatingOn = new List<Type>() { typeof(TaskJoin) };
			
			var more = TraitHelper.GetOperatingOnTypesFor<TaskJoin>();
			if(more != null)
			{
				foreach(var type in more)
					operatingOn.AddTo(type);
			}
			
			state.OperatingOnTypes = operatingOn;
			
			return state;
		}
		
		/// <summary>
		/// Adds ParentFinder at the front and drops New. It then renames EditForTaskForm, the
		/// button that ForTaskForm inserts, to EditParentDynamic.
		/// </summary>
		public LayoutConfiguration ChangeForTaskForm(LayoutConfiguration layout)
		{
			layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
			layout.TopToolbar.RemoveBy("New");
			layout.TopToolbar.ChangePropertyName("EditForTaskForm", "EditParentDynamic");
			return layout;
		}
		
		public class ParentFinderView : Galsanex.Platform.Application.Views.ParentFinderView<TaskJoin, Task>
		{
			/// <summary>
			/// Builds a join from the finder's parameters and sets the picked parent. The task
			/// comes from PrimaryKeyID, or Guid.Empty if that is absent, and the join is saved,
			/// returning Update's validation results.
			/// </summary>
			public override ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
			{
				var joined = GalsanexCrudApplicationLogicBase<TaskJoin, tw_TaskJoin, TaskJoin.Full, TaskJoin.App>.New(Parameters);
				joined.ParentID = ParentID;
				joined.ParentSystemClassID = ParentSystemClassID;
				joined.TaskID = Parameters.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);
				
				return GalsanexCrudApplicationLogic<TaskJoin, tw_TaskJoin, TaskJoin.Full, Guid, TaskJoin.App>.Update(joined);
			}
			
			public override System.Collections.Generic.List<Type> OperatingOnTypes
			{
				get
				{
					// A new list holding only TaskJoin is built on every read.
					var target = new System.Collections.Generic.List<Type>();
					target.Add(typeof(TaskJoin));
					return target;
				}
			}
			
			public class CreateByPickList : CreateByPickListBase
			{
				public override System.Type TargetType
				{
					get
					{
						return typeof(TaskJoin);
					}
				}
			}
		}
		
		public ViewLinkConfiguration ParentFinderNew
		{
			get
			{
				// The view name is read from the selected row's ViewName property. When that
				// window returns, SaveParentFinderNew runs with all of its return parameters.
				var target = new ViewLinkConfiguration()
				{
					Command = "NEW",
					GetViewNameFromPropertyName = "ViewName",
					Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
					Launch = LaunchConfiguration.Window.WithReturnAction(new ReturnActionConfiguration() { ActionPropertyName = "SaveParentFinderNew", ReturnParameters = new List<string>() { "*" } } )
				};
				
				return target;
			}
		
		}
		
		public ActionConfiguration SaveParentFinderNew
		{
			get
			{
				var target = new ActionConfiguration()
				{
					Command = "PARENTFINDERSAVENEW",
					CausesDataChange = true,
					Method = MethodConfiguration.LambdaMethod((p) =>
					{
						// The class ID is accepted under either SystemClassID or SystemClassId. If
						// the class ID or PrimaryKeyID is missing, no join is written and a
						// success result is returned.
						var systemClassID = p.GetValueOr<int?>("SystemClassID", null) ?? p.GetValueOr<int?>("SystemClassId", null);
						var TheParentID = p.GetValueOr<Guid?>("PrimaryKeyID", null);
						if(systemClassID == null)
							return ValidationResult.Successful;
						if(TheParentID == null)
							return ValidationResult.Successful;
						
						// The join is built from the returned parameters, given the new parent's
						// key and class, and then saved.
						var joined = GalsanexCrudApplicationLogicBase<TaskJoin, tw_TaskJoin, TaskJoin.Full, TaskJoin.App>.New(p);
						joined.ParentID = TheParentID.Value;
						joined.ParentSystemClassID = systemClassID.Value;
						
						return GalsanexCrudApplicationLogic<TaskJoin, tw_TaskJoin, TaskJoin.Full, Guid, TaskJoin.App>.Update(joined);
					})
				};
				
				return target;
			}

		}
		
		public ViewLinkConfiguration ParentFinder
		{
			get
			{
				// Opens ParentFinderView with FIND in a window, mapping between the TaskID and
				// ParentID parameter names.
				var target = new ViewLinkConfiguration()
				{
					ViewName = typeof(TaskJoinView.ParentFinderView),
					Command = "FIND",
					Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
					Launch = LaunchConfiguration.Window,
					ParameterMapping = new ParameterMap("TaskID", PropertyNames.ParentID)
				};
				
				return target;
			}
		}

	}
}
