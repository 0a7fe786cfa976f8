/*
 * Maps a trigger row that links one task template to a follow-up template, with flags for firing
 * on completion and for being optional, plus audit stamps. Attributes on each property supply
 * defaults, required checks, display names and picklist lookups to the shared CRUD base classes.
 * The nested App class adds searches by either template, constructors seeded with one template ID,
 * and a lookup by the template pair; the pair lookup opens its own PlatformDataContext through the
 * static NewDataContext property. A nested CascadingDelete hook runs before deletion, Full adds
 * the two joined template titles, and a picklist offers triggers by ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using System.Xml.Serialization;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Transactions;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{	
	/// <summary>
	/// GenerateOrder lists the properties in the order given here, and the CascadingDelete
	/// attribute attaches the nested class of that name as this type's before-delete hook.
	/// </summary>
	[GenerateOrder("TaskTriggerID","TriggeredTaskTemplateID","FollowupTaskTemplateID","TriggerOnCompletion","IsOptional")]
    [TaskTrigger.CascadingDelete]
    public class TaskTrigger : GalsanexPlatformObject<TaskTrigger,tw_TaskTrigger>
    { 
		
		/// <summary>
		/// Primary key, filled with a new Guid on new records and marked hidden and disabled.
		/// </summary>
		[PrimaryKey]
        [NewValue(NewValue.SpecialValue.Guid)]
        [IsRequired]
        [NiceName("Task Trigger")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid TaskTriggerID {get;set;}  
        
        /// <summary>
        /// The template that sets off the trigger; its picklist allows picking an existing template
        /// or creating one, with the new template's TaskTemplateID and Title handed back to fill
        /// this field.
        /// </summary>
        [PicklistField(PicklistName = typeof(TaskTemplate.TaskTemplatePickList), Mode = PicklistMode.PicklistOrNew, FinderNewReturnPropertyName = "TaskTemplateID", FinderNewReturnTitlePropertyName = "Title")]
        [ForeignKey(typeof(TaskTemplate), "Title", "TriggeredTaskTemplateTitle", "TriggeredTaskTemplate")]
        [IsRequired]
        [NiceName("Triggered Task Template")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid TriggeredTaskTemplateID {get;set;}  
        
        /// <summary>
        /// Template to follow up with; the ForeignKey names FollowupTaskTemplateTitle, the property
        /// Full uses to carry the resolved title.
        /// </summary>
        [PicklistField(PicklistName = typeof(TaskTemplate.TaskTemplatePickList), Mode = PicklistMode.PicklistOrNew, FinderNewReturnPropertyName = "TaskTemplateID", FinderNewReturnTitlePropertyName = "Title")]
        [ForeignKey(typeof(TaskTemplate), "Title", "FollowupTaskTemplateTitle", "Followup Task Template")]
        [NiceName("Followup Task Template")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [IsRequired]
        public Guid? FollowupTaskTemplateID {get;set;}  
        
        /// <summary>
        /// New triggers default to firing on completion.
        /// </summary>
        [NiceName("Trigger On Completion")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool TriggerOnCompletion {get;set;}
        
        /// <summary>
        /// New triggers default to not optional.
        /// </summary>
        [NiceName("Is Optional")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool IsOptional {get;set;}
        
        /// <summary>
        /// Created and Modified default to the current UTC time on new records and are disabled for
        /// editing; CreatedBy and ModifiedBy get no default here.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.UtcNow)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Both)]
        public DateTime Created {get;set;} 
        
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy {get;set;} 
        
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.UtcNow)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Both)]
        public DateTime Modified {get;set;} 
        
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy {get;set;} 

        public TaskTrigger() : base() { }
        public TaskTrigger(tw_TaskTrigger obj) : base(obj) { }

        /// <summary>
        /// Every context gets a command timeout of 10 * 60 * 60 = 36,000 seconds, that is ten
        /// hours.
        /// </summary>
        public override DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 10 * 60 * 60 };
        }
        /// <summary>
        /// Builds the context through a throwaway instance because GetDataContext is an instance
        /// method; the caller owns the returned context and must dispose it, as Get does with
        /// using.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new TaskTrigger().GetDataContext() as PlatformDataContext;
            }
        }

        /// <summary>
        /// Throws on every call, so any path that asks this type for a system class ID fails with
        /// this exception.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type TaskTrigger does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get { return "TaskTrigger"; }
        }

        public class App : GalsanexCrudApplicationLogic<TaskTrigger, tw_TaskTrigger, TaskTrigger.Full, Guid, App>
        { 
            
            /// <summary>
            /// Adds an equality filter on TriggeredTaskTemplateID to the given modifier, or to a
            /// new one when null, then runs the shared Search; a passed-in modifier is changed in
            /// place, so reusing it keeps this filter.
            /// </summary>
            public static PagedResult<Full> GetByTriggeredTaskTemplateID(Guid TriggeredTaskTemplateID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("TriggeredTaskTemplateID", "System.Guid", TriggeredTaskTemplateID.ToString()));
                return Search(modifier);
            }
            /// <summary>
            /// Creates a trigger through New with TriggeredTaskTemplateID passed in as a preset
            /// parameter.
            /// </summary>
            public static TaskTrigger NewWithTriggeredTaskTemplateID(Guid TriggeredTaskTemplateID)
            {
                return New(new ParameterDictionary().AddTo("TriggeredTaskTemplateID", TriggeredTaskTemplateID));
            }
            /// <summary>
            /// Same pattern as GetByTriggeredTaskTemplateID, filtering on the follow-up template
            /// instead.
            /// </summary>
            public static PagedResult<Full> GetByFollowupTaskTemplateID(Guid FollowupTaskTemplateID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("FollowupTaskTemplateID", "System.Guid", FollowupTaskTemplateID.ToString()));
                return Search(modifier);
            }
            public static TaskTrigger NewWithFollowupTaskTemplateID(Guid FollowupTaskTemplateID)
            {
                return New(new ParameterDictionary().AddTo("FollowupTaskTemplateID", FollowupTaskTemplateID));
            }
            /// <summary>
            /// Returns the trigger joining this exact pair of templates, or null if none; if
            /// several rows share the pair, FirstOrDefault takes whichever the query yields first.
            /// </summary>
            public static Full Get(Guid TriggeredTaskTemplateID, Guid FollowupTaskTemplateID)
            {
                using (var ctx = TaskTrigger.NewDataContext)
                {
                    return search_query(ctx, null).Where(x => x.TriggeredTaskTemplateID == TriggeredTaskTemplateID && x.FollowupTaskTemplateID == FollowupTaskTemplateID).FirstOrDefault();
                }
            }
        }
        public class SystemFilters
        {
        }

        /// <summary>
        /// Before-delete hook: anything that is not a TaskTrigger gets an untouched success result,
        /// otherwise the work runs inside a read-committed transaction scope.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        { 
            public override ValidationResultCollection OnBeforeDelete(Object to_delete, bool Confirmed, DataContext ctx)
            {
                var vrc = ValidationResultCollection.Success;

                TaskTrigger to_delete_ = to_delete as TaskTrigger;
                if (to_delete_ == null) return vrc;

                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var msg = "";
                    
                    if (!String.IsNullOrEmpty(msg) && vrc.WasSuccessful)
                        vrc.AddResult(new ValidationResult
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Error,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + msg
                        });

                    // Completing the scope lets it commit on dispose; an uncompleted scope rolls
                    // back whatever ran inside it.
                    if (vrc.WasSuccessful) scope.Complete();

                    return vrc;
                }
            }
        }

        /// <summary>
        /// Extended record returned by App's searches; each title property matches the name given
        /// as the third ForeignKey argument on the ID it belongs to.
        /// </summary>
        [XmlType("TaskTriggerFull", Namespace = "https://www.jalmevo.com/schemas/TaskTriggerFull")]
        public class Full : TaskTrigger, IExtend<TaskTrigger, TaskTrigger.Full>
        {
            public Full() : base() { }
            /// <summary>
            /// Copies matching values from obj, or from args, onto the new instance through
            /// ApplicationCommon.Apply.
            /// </summary>
            public Full(Object obj) : base() { ApplicationCommon.Apply(this, obj); }
            public Full(Object[] args) : base() { ApplicationCommon.Apply(this, args); }

            [DataField]
            [NiceName("Triggered Task Template")]
            public String TriggeredTaskTemplateTitle { get; set; }
            [DataField]
            [NiceName("Followup Task Template")]
            public String FollowupTaskTemplateTitle { get; set; }
        }
        /// <summary>
        /// Offers the triggers Search returns, sorted by TaskTriggerID, using the ID as both label
        /// and value; with no rows it returns a single "None to display" item whose value is null.
        /// </summary>
        public class TaskTriggerPickList : Galsanex.Common.Admin.Views.PickList
        {             
            public override List<PickListItem> GetItems(Object key)
            {
                var ret = new List<PickListItem>();
                
                var qm = QueryModifier.EnsureDefaultSorting(null,"TaskTriggerID");
                PagedResult<Full> rs = null;

                var doSearch = true;

                ParameterDictionary params_ = key as ParameterDictionary ?? new ParameterDictionary();
                if (params_ != null)
                {

                }
                    
                if (doSearch)
                    rs = App.Search(qm);

                if (rs == null || rs.TotalRecords == 0)
                {
                    return new List<PickListItem> { new PickListItem("None to display", null) };
                }
                else
                {
                    foreach (var row in rs)
                        ret.Add(new PickListItem(row.TaskTriggerID.ToString(), row.TaskTriggerID.ToString()));

                    return ret;
                }

            }
                        
            /// <summary>
            /// The setter discards any value, so this picklist always reports TaskTrigger.
            /// </summary>
            public override Type OperatingOnType
            {
                get { return typeof(TaskTrigger); }
                set { }
            }
            /// <summary>
            /// View type this picklist uses as its finder.
            /// </summary>
            public override Type FinderType
            {
                get { return typeof(TaskTriggerView); }
            }
        }
    }
}
