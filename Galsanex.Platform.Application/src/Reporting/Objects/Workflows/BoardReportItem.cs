/*
 * Holds one row for a board report that pairs a parent workflow and a workflow with a program.
 * Each row carries titles, orders, row counts and entered and completed counts at both the
 * workflow and the program level.
 */
using System;
using System.Data.Linq;
using System.Web;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.Reporting.Objects.Workflows
{
    public class BoardReportItem
    {
        public Guid ParentWorkflowID { get; set; }
        public string ParentWorkflowTitle { get; set; }
        public int ParentWorkflowOrder { get; set; }
        public Guid WorkflowID { get; set; }
        public string WorkflowTitle { get; set; }
        public int WorkflowOrder { get; set; }
        public int WorkflowRowCount { get; set; }
        public Guid ProgramID { get; set; }
        /// <summary>
        /// ProgramRowCount is a string while WorkflowRowCount is an int, so the two cannot be
        /// compared or summed without conversion.
        /// </summary>
        public string ProgramRowCount { get; set; }
        public string ProgramTitle { get; set; }
        public int ProgramOrder { get; set; }
        public string DateDescription { get; set; }
        public int WorkflowEntered { get; set; }
        public int WorkflowCompleted { get; set; }
        public int ProgramEntered { get; set; }
        public int ProgramCompleted { get; set; }
        public BoardReportItem()
        {

        }

    }
}
