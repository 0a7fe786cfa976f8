/*
 * Builds the rows of a lead's checklist report. ValidateParameters rejects an empty LeadID. Run
 * then asks the workflow logic for the lead's child workflows with their tasks and copies each one
 * into a new instance of this class. Every row carries the lead's ID as ParentID and the Lead
 * system class ID.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Leads
{
    /// <summary>
    /// The row type is this class itself, shaped like Workflow.Full so the checklist report can
    /// bind to it.
    /// </summary>
    public class ForChecklistQuery : GalsanexReportDatasourceBase<ForChecklistQuery.Parameters, ForChecklistQuery>
    {
        public class Parameters
        {
            public Guid LeadID { get; set; }
        }

        public override ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            ValidationResultCollection Results = ValidationResultCollection.Success;

            // Only Guid.Empty is rejected. A non-empty ID that matches no lead passes validation,
            // and Run returns whatever the lookup yields.
            if (Parameters.LeadID == Guid.Empty)
                Results.AddResult("LeadID", "LeadID is required, but was empty.");

            return Results;
        }

        public override List<ForChecklistQuery> Run(Parameters Parameters)
        {
            List<ForChecklistQuery> Results = new List<ForChecklistQuery>();
            Guid LeadID = Parameters.LeadID;
            // The second argument is passed as Guid.Empty.
            var ChecklistItems = Workflow.App.GetListOfChildrenForParentWithTasks(LeadID, Guid.Empty);
            // A null result gives an empty list rather than an error.
            if (ChecklistItems != null)
            {
                foreach (var ChecklistItem in ChecklistItems)
                {
                    // WorkflowID and ParentID are stored as strings. ParentSystemClassID comes
                    // from a new Lead built for every item. TaskTemplates is assigned by
                    // reference, so the row shares the item's list.
                    Results.Add(new ForChecklistQuery()
                    {
                        IsClosed = ChecklistItem.IsClosed,
                        Title = ChecklistItem.Title,
                        WorkflowID = ChecklistItem.WorkflowID.ToString(),
                        ParentID = LeadID.ToString(),
                        ParentSystemClassID = new Lead().GetSystemClassId(),
                        TaskTemplates = ChecklistItem.TaskTemplates
                    });
                }
            }

            // The result is an empty list when the lookup returns null or no items.
            return Results;
        }

        //Mimic Workflow.Full
        public string Title { get; set; }
        public bool IsClosed { get; set; }
        public string WorkflowID { get; set; }
        public string ParentID { get; set; }
        public int ParentSystemClassID { get; set; }
        public List<TaskTemplateForWorkflow> TaskTemplates { get; set; }
    }
}
