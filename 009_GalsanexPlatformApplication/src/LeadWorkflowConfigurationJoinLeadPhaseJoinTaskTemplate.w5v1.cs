using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public partial class LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate
    {
        public partial class App
        {
            /// <summary>
            /// The phase's active task templates in the phase's order, each with the state of the
            /// lead's task made from it (the newest one): IsClosed, due, completed and cancelled
            /// dates. A template with no task for the lead is open.
            /// </summary>
            public static List<TaskTemplateForWorkflow> GetActiveListForWorkflow(Guid LeadWorkflowConfigurationJoinLeadPhaseID, Guid LeadID)
            {
                var rows = new List<TaskTemplateForWorkflow>();
                using (var ctx = NewDataContext)
                {
                    var templates = from j in ctx.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates
                                    join t in ctx.tw_TaskTemplates on j.TaskTemplateID equals t.TaskTemplateID
                                    where j.LeadWorkflowConfigurationJoinLeadPhaseID == LeadWorkflowConfigurationJoinLeadPhaseID && t.Active
                                    orderby j.Order
                                    select t;
                    foreach (var t in templates.ToList())
                    {
                        var row = new TaskTemplateForWorkflow();
                        row.CopyProperties(new TaskTemplate(t));
                        var task = ctx.tw_Tasks.Where(x => x.ParentID == LeadID && x.CreatedFromTaskTemplateID == t.TaskTemplateID).OrderByDescending(x => x.Created).FirstOrDefault();
                        if (task != null)
                        {
                            row.TaskID = task.TaskID;
                            row.IsClosed = task.IsClosed;
                            row.DueDate = task.DueDateTime;
                            row.CompletedDateTime = task.CompletedDateTime;
                            row.CancelledDateTime = task.CancelledDateTime;
                        }
                        rows.Add(row);
                    }
                }
                return rows;
            }
        }
    }
}
