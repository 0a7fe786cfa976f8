using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public partial class Workflow
    {
        public partial class App
        {
            /// <summary>
            /// The steps under a workflow in their order, each with its task templates for the parent
            /// and the counts of all and of closed tasks.
            /// </summary>
            public static List<Workflow.Full> GetListOfChildrenForParent(Guid ParentID, Guid ParentWorkflowID)
            {
                List<Workflow.Full> children;
                using (var ctx = NewDataContext)
                {
                    children = search_query(ctx).Where(w => w.ParentWorkflowID == ParentWorkflowID && w.Active).OrderBy(w => w.Order).ToList();
                }

                foreach (var child in children)
                {
                    var templates = TaskTemplate.App.GetListForWorkflow(child.WorkflowID, ParentID);
                    child.TaskTemplates = templates.PagedData;
                    child.TotalTasksCount = templates.PagedData.Count;
                    child.ClosedTasksCount = templates.PagedData.Count(t => t.IsClosed);
                    child.IsClosed = child.TotalTasksCount > 0 && child.ClosedTasksCount >= child.TotalTasksCount;
                }

                return children;
            }
        }
    }
}
