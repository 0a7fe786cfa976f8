using System;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public partial class TaskTemplate
    {
        public partial class App
        {
            /// <summary>
            /// The workflow step's task templates in their order, each with the state of the latest
            /// task made from it for the parent (no task: open, with no TaskID).
            /// </summary>
            public static PagedResult<TaskTemplateForWorkflow> GetListForWorkflow(Guid WorkflowID, Guid ParentID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var rows = (from j in ctx.tw_WorkflowJoinTaskTemplates
                                where j.WorkflowID == WorkflowID
                                orderby j.Order
                                select new
                                {
                                    TaskTemplate = j.tw_TaskTemplate,
                                    Task = ctx.tw_Tasks.Where(t => t.CreatedFromTaskTemplateID == j.TaskTemplateID && t.ParentID == ParentID).OrderByDescending(t => t.DueDateTime).FirstOrDefault()
                                }).ToList();

                    var items = rows.Select(x =>
                    {
                        var item = new TaskTemplateForWorkflow();
                        ApplicationCommon.Apply(item, new object[] { x.TaskTemplate });
                        if (x.Task != null)
                        {
                            item.TaskID = x.Task.TaskID;
                            item.IsClosed = x.Task.IsClosed;
                            item.DueDate = x.Task.DueDateTime;
                            item.CompletedDateTime = x.Task.CompletedDateTime;
                            item.CancelledDateTime = x.Task.CancelledDateTime;
                            item.ParentID = x.Task.ParentID;
                            item.ParentSystemClassID = x.Task.ParentSystemClassID;
                        }
                        return item;
                    }).ToList();

                    return new PagedResult<TaskTemplateForWorkflow> { PagedData = items, TotalRecords = items.Count };
                }
            }
        }
    }
}
