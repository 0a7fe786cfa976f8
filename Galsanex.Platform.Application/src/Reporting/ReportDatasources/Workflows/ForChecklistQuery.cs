/*
 * Lists a parent workflow's child workflows for one parent record, with their task templates, as
 * checklist rows. Run gets the children from Workflow.App.GetListOfChildrenForParentWithTasks and
 * maps each one to a row. Each row also repeats the parent ID and system class ID from the
 * parameters. The class is its own row type, and it carries the IDs as strings.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Workflows
{
	public class ForChecklistQuery : GalsanexReportDatasourceBase<ForChecklistQuery.Parameters, ForChecklistQuery>
	{
        public class Parameters
        {
            public Guid ParentWorkflowID { get; set; }
            public Guid ParentID { get; set; }
            public int ParentSystemClassID { get; set; }
        }


        /// <summary>
        /// Both GUIDs must be non-empty. ParentSystemClassID is not checked and is only copied onto
        /// the rows.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            ValidationResultCollection results = ValidationResultCollection.Success;

            if (Parameters.ParentID == Guid.Empty)
                results.AddResult(nameof(Parameters.ParentID), "ParentID is required, but was empty.");

            if (Parameters.ParentWorkflowID == Guid.Empty)
                results.AddResult(nameof(Parameters.ParentWorkflowID), "ParentWorkflowID is required, but was empty.");

            return results;
        }

        public override List<ForChecklistQuery> Run(Parameters Parameters)
        {
            List<ForChecklistQuery> results = new List<ForChecklistQuery>();

            var parentID = Parameters.ParentID;
            var workflowID = Parameters.ParentWorkflowID;
            
            var children = Workflow.App.GetListOfChildrenForParentWithTasks(parentID, workflowID);
            // A null list of children gives an empty result, not an error.
            if (children != null)
            {
                foreach (var child in children)
                {
                    // One row per child, in the order returned.
                    results.Add(new ForChecklistQuery()
                    {
                        IsClosed = child.IsClosed,
                        Title = child.Title,
                        WorkflowID = child.WorkflowID.ToString(),
                        ParentID = parentID.ToString(),
                        ParentSystemClassID = Parameters.ParentSystemClassID,
                        TaskTemplates = child.TaskTemplates
                    });
                }
            }

            return results;
        }

        public string Title { get; set; }
        public bool IsClosed { get; set; }
        /// <summary>
        /// Guid.ToString gives the hyphenated 36-character form.
        /// </summary>
        public string WorkflowID { get; set; }
        public string ParentID { get; set; }
        public int ParentSystemClassID { get; set; }
        public List<TaskTemplateForWorkflow> TaskTemplates { get; set; }
    }
}
