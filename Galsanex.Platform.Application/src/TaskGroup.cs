/*
 * Maps task group rows to an object that carries field metadata, database access, filter counting,
 * deletion rules, an extended record type and a pick list. The nested App class runs the queries,
 * using a fresh PlatformDataContext from NewDataContext each time and disposing it once the result
 * is built. Deleting a task group goes through CascadingDelete, which first asks for confirmation
 * and, once confirmed, deletes the rows that join the group to task templates. The pick list calls
 * App to list either every group or only those not yet linked to a given template.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using System.Xml.Serialization;
using System.Linq.Expressions;
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

#endregion

namespace Galsanex.Platform.Application
{
    [GenerateOrder("TaskGroupID", "Title")]
    [TaskGroup.CascadingDelete]
    public class TaskGroup : GalsanexPlatformObject<TaskGroup, tw_TaskGroup>, IFilterable
    {    
        #region Base Properties
        
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewID)]
        [IsRequired]
        [NiceName("Task Group")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid TaskGroupID { get; set; }

        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public String Title { get; set; }

        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }
        /// <summary>
        /// This attribute binds to Modified below, because attributes attach to the next
        /// declaration whatever blank lines come between.
        /// </summary>
        [IsRequired]

        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }
        
        #endregion
        
        #region Constructors

        public TaskGroup()
            : base()
        {
        }

        public TaskGroup(tw_TaskGroup obj )
            : base( obj )
        {
        }

        #endregion

        #region DataContext handling
        
        public override System.Data.Linq.DataContext GetDataContext()
        {
            // LINQ to SQL reads CommandTimeout in seconds, so 36000 lets one command run for up to
            // ten hours.
            return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
        }

        protected static PlatformDataContext NewDataContext
        {
            // A throwaway TaskGroup is built only to reach the instance method that supplies the
            // connection string; the caller owns the new context and must dispose it.
            get { return new TaskGroup().GetDataContext() as PlatformDataContext; }
        }

        #endregion

        #region Filter methods
        
        /// <summary>
        /// Counts the rows a filter matches by running the same search query and modifier pipeline
        /// used for listing, with only FilterID set on the modifier.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var modifier = new QueryModifier { FilterID = FilterIDOrFilterConditionID };
            using (var ctx = NewDataContext)
            {
                var all_query = App.search_query(ctx, modifier);
                var count = all_query.Apply(ctx, modifier).Count();
                return count;
            }
        }
        
        #endregion           

        #region Properties specific to the TaskGroup class go here
        
        public override int GetSystemClassId()
        {
            // Any call throws, so no code path that needs a system class id can work with this
            // type.
            throw new Exception("The type TaskGroup does not have its SystemClassId set!");
        }
        
        public override string SecurableName
        {
            get { return "TaskGroup"; }
        }

        #endregion       

        #region App

        
        public new class App : GalsanexCrudApplicationLogic<TaskGroup, tw_TaskGroup, TaskGroup.Full, Guid, App>
        {          
            #region Custom accessors go here

            public static PagedResult<TaskGroup.Full> GetNotInTaskTemplate(Guid TaskTemplateID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var join_table = TaskGroupJoinTaskTemplate.App.table(ctx);
                    var all_query = search_query(ctx, modifier);
                    // Excludes every group whose ID appears in a join row for the given template,
                    // leaving only groups that can still be added to it.
                    var query = all_query.Where(a => !join_table.Where(b => b.TaskTemplateID == TaskTemplateID).Select(b => b.TaskGroupID).Contains(a.TaskGroupID));
                    // The modifier's paging and sorting are applied inside the using block, so the
                    // result is produced before the context is disposed.
                    return query.Apply(ctx, modifier);
                }
            }

            #endregion
        }
        

        #endregion

        #region System filters

        public class SystemFilters
        {
        }

        #endregion

        #region Cascading Delete

        
        public class CascadingDelete : global::Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// With Confirmed false, nothing is deleted; the result carries a Confirm warning that
            /// states how many join rows will go. With Confirmed true, each join row is deleted
            /// first and their results are merged.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                
                var rtn = ValidationResultCollection.Success;
                var tgt = to_delete as TaskGroup;

                // Objects that are not a TaskGroup pass straight through as successful, with
                // nothing cascaded.
                if (tgt == null) return rtn;
                
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    string ConfirmMessage = "";
                    int TotalRecords = 0;
                    var tot = TaskGroupJoinTaskTemplate.App.GetByTaskGroupID(tgt.TaskGroupID, null);
                    if (tot != null && tot.TotalRecords > 0)
                    {
                        if(Confirmed)
                        {
                            foreach(var rec in tot)
                                rtn += TaskGroupJoinTaskTemplate.App.Delete(rec.TaskGroupJoinTaskTemplateID, Confirmed:true);
                        }
                        else
                        {
                            // TotalRecords is nullable, so a missing count becomes zero and no
                            // message is added. With three join rows the message reads "<b>3</b>
                            // Task Group Join Task Templates will also be deleted."
                            TotalRecords = tot.TotalRecords ?? 0;
                            if(TotalRecords > 0)
                                ConfirmMessage += "<b>" + TotalRecords + "</b> Task Group Join Task Templates will also be deleted.<br/>";
                        }
                    }

                    if (!string.IsNullOrEmpty(ConfirmMessage) && rtn.WasSuccessful)
                        rtn.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + ConfirmMessage });

                    // Without Complete, disposing the scope rolls back any join row deletes
                    // already made in this call.
                    if (rtn.WasSuccessful)
                        ts.Complete();

                    return rtn;
                }
            }
        }

        #endregion

        #region Full record

        [XmlType("TaskGroupFull", Namespace = "https://schemas.example/schemas/TaskGroupFull")]
        public class Full : TaskGroup, IExtend<TaskGroup, Full>
        {
            public Full()
                : base()
            {
            }

            /// <summary>
            /// Copies matching values from an arbitrary object onto the new record.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
        }
        
        #endregion

        #region TaskGroup

        public class TaskGroupPickList : PickList
        {
            /// <summary>
            /// The key may be a ParameterDictionary; any other value is treated as an empty one. A
            /// non-empty TaskTemplateID limits the list to groups not yet in that template, and
            /// otherwise every group is listed. Both lists are sorted by Title.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> items = new List<PickListItem>();
                var modifier = QueryModifier.EnsureDefaultSorting(null, "Title");
                PagedResult<TaskGroup.Full> rs = null;

                var NotUsed = true;
                var crit = key as ParameterDictionary ?? new ParameterDictionary();
                if (crit != null) {

                    if (NotUsed)
                    {
                        var TaskTemplateID = crit.GetValueOr("TaskTemplateID", default(Guid));
                        if (TaskTemplateID != default(Guid))
                        {
                            rs = TaskGroup.App.GetNotInTaskTemplate(TaskTemplateID, modifier);
                            NotUsed = false;
                        }
                    }
                }
                
                if (NotUsed) rs = TaskGroup.App.Search(modifier);
                
                if (rs == null || rs.TotalRecords == 0)
                {
                    // An empty result still gives the caller one item, with a null value, so the
                    // list is never blank.
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }

                foreach (TaskGroup.Full r in rs)
                    items.Add(new PickListItem(r.Title.ToString(), r.TaskGroupID.ToString()));

                return items;
            }

            public override Type OperatingOnType
            {
                get
                {
                    return typeof(TaskGroup);
                }
                // The setter ignores its value, so the list always operates on TaskGroup.
                set
                {
                }
            }
            override public Type FinderType
            {
                get { return typeof(Galsanex.Platform.Application.Views.TaskGroupView); }
            }
        }
        #endregion
    }
}
