/*
 * Maps a task type row holding a title, a default flag and audit stamps, with property attributes
 * supplying defaults, required checks, display names and search flags to the shared CRUD base
 * classes. The nested App class finds a type by title and can create one on demand, while the
 * IFilterable member counts the types that match a saved filter or filter condition. A
 * CascadingDelete hook blocks deletion while tasks or task templates still reference the type.
 * Full is the record type App searches return, and a picklist offers types by title.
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
	[HasDefaultTrait]
	[GenerateNiceView]
	[GenerateOrder("TaskTypeID","Default","Title")]
    [TaskType.CascadingDelete]
    public class TaskType : GalsanexPlatformObject<TaskType,tw_TaskType> ,IFilterable
    { 
		
		[PrimaryKey]
        [NewValue(NewValue.SpecialValue.Guid)]
        [IsRequired]
        [NiceName("Task Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid TaskTypeID {get;set;}  
        
        /// <summary>
        /// Required, searchable, at most 100 characters, and an empty string on new records; Get
        /// compares it with ==, so matching follows the database's string comparison rules.
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public String Title {get;set;}  
        
        /// <summary>
        /// Starts false on new records.
        /// </summary>
        [NiceName("Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool Default {get;set;}
        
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

        public TaskType() : base() { }
        public TaskType(tw_TaskType obj) : base(obj) { }

        /// <summary>
        /// Same ten-hour command timeout (10 * 60 * 60 = 36,000 seconds) as the other platform
        /// objects.
        /// </summary>
        public override DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 10 * 60 * 60 };
        }
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new TaskType().GetDataContext() as PlatformDataContext;
            }
        }

        /// <summary>
        /// Explicit interface member, so it is reachable only through IFilterable; it puts the
        /// given ID in FilterID, builds App's base search query, applies the modifier and counts,
        /// disposing the context afterwards.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var qm = new QueryModifier();
            qm.FilterID = FilterIDOrFilterConditionID;
            using (var ctx = TaskType.NewDataContext)
            {
                var iq = App.search_query(ctx, qm);
                var c = iq.Apply(ctx, qm).Count();
                return c;
            }
        }

        public override int GetSystemClassId()
        {
            // Throws on every call; no system class ID is available for this type.
            throw new Exception("The type TaskType does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get { return "TaskType"; }
        }

        public class App : GalsanexCrudApplicationLogic<TaskType, tw_TaskType, TaskType.Full, Guid, App>
        { 
            
            /// <summary>
            /// Returns the first type whose Title equals the argument as a plain TaskType, not
            /// Full, or null when none matches.
            /// </summary>
            public static TaskType Get(String Title)
            {
                using (var ctx = TaskType.NewDataContext)
                {
                    var obj = ctx.tw_TaskTypes.Where(x => x.Title == Title).Select(x => new TaskType(x)).FirstOrDefault();
                    return obj;
                }
            }

            /// <summary>
            /// Looks up by title and creates a record only when none exists; callers must handle
            /// null, which comes back when saving the new record fails.
            /// </summary>
            public static TaskType GetOrCreate(String Title)
            {
                TaskType obj = Get(Title);
                if(obj == null)
                {   
                    obj = TaskType.App.New();
                    obj.Title = Title;

                    // Update's result decides the outcome: any unsuccessful result returns null
                    // rather than the object that was not saved.
                    var vrc = TaskType.App.Update(obj);
                    if (!vrc.WasSuccessful)
                        return null;
                }
                return obj;
            }
        }
        public class SystemFilters
        {
        }

        /// <summary>
        /// Blocks deletion while tasks or task templates use this type, adding one error per kind
        /// of reference with its count in bold.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        { 
            public override ValidationResultCollection OnBeforeDelete(Object to_delete, bool Confirmed, DataContext ctx)
            {
                var vrc = ValidationResultCollection.Success;

                TaskType to_delete_ = to_delete as TaskType;
                if (to_delete_ == null) return vrc;

                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var msg = "";

                    // Both checks always run, so when tasks and templates both reference the type
                    // the result carries two messages.
                    var TaskTypeID_flt_rs = Task.App.GetByTaskTypeID(to_delete_.TaskTypeID, null);
                    if(TaskTypeID_flt_rs != null && TaskTypeID_flt_rs.TotalRecords > 0)
                        vrc += ValidationResult.Exception($"Cannot delete because <b>{TaskTypeID_flt_rs.TotalRecords}</b> Tasks are using this Task Types");
                    
                    // Task templates also hold a task type ID, so references from them block
                    // deletion as well.
                    var DefaultTaskTypeID_flt_rs = TaskTemplate.App.GetByTaskTypeID(to_delete_.TaskTypeID, null);
                    if(DefaultTaskTypeID_flt_rs != null && DefaultTaskTypeID_flt_rs.TotalRecords > 0)
                        vrc += ValidationResult.Exception($"Cannot delete because <b>{DefaultTaskTypeID_flt_rs.TotalRecords}</b> Task Templates are using this Task Types");
                    
                    if (!String.IsNullOrEmpty(msg) && vrc.WasSuccessful)
                        vrc.AddResult(new ValidationResult
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Error,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + msg
                        });

                    // The scope is completed only when no blocking result was added; otherwise it
                    // rolls back on dispose.
                    if (vrc.WasSuccessful) scope.Complete();

                    return vrc;
                }
            }
        }

        /// <summary>
        /// Adds no fields of its own; it is the record type that App's searches and the picklist
        /// return.
        /// </summary>
        [XmlType("TaskTypeFull", Namespace = "https://www.jalmevo.com/schemas/TaskTypeFull")]
        public class Full : TaskType, IExtend<TaskType, TaskType.Full>
        {
            public Full() : base() { }
            public Full(Object obj) : base() { ApplicationCommon.Apply(this, obj); }
            public Full(Object[] args) : base() { ApplicationCommon.Apply(this, args); }
        }
        /// <summary>
        /// Offers the types Search returns sorted by title, showing Title with TaskTypeID as the
        /// value; with no rows it returns a single "None to display" item whose value is null.
        /// </summary>
        public class TaskTypePickList : Galsanex.Common.Admin.Views.PickList
        {             
            public override List<PickListItem> GetItems(Object key)
            {
                var ret = new List<PickListItem>();
                
                var qm = QueryModifier.EnsureDefaultSorting(null,"Title");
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
                        ret.Add(new PickListItem(row.Title.ToString(), row.TaskTypeID.ToString()));

                    return ret;
                }

            }
                        
            /// <summary>
            /// The setter discards any value, so this picklist always reports TaskType.
            /// </summary>
            public override Type OperatingOnType
            {
                get { return typeof(TaskType); }
                set { }
            }
            /// <summary>
            /// View type this picklist uses as its finder.
            /// </summary>
            public override Type FinderType
            {
                get { return typeof(TaskTypeView); }
            }
        }
    }
}
