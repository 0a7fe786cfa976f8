using System;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public partial class Workflow
    {
        public partial class App
        {
            /// <summary>
            /// The share (0-100) of the record's tasks from the active steps under ParentWorkflowID
            /// that are closed; 0 when those steps have no tasks.
            /// </summary>
            public static int GetWorkflowPercentageCompleteForParent(Guid ParentWorkflowID, Guid ParentID)
            {
                var tasks = GetListOfChildrenForParentWithTasks(ParentID, ParentWorkflowID).SelectMany(x => x.TaskTemplates).ToList();
                return tasks.Count == 0 ? 0 : tasks.Count(t => t.IsClosed) * 100 / tasks.Count;
            }
        }
    }
}
