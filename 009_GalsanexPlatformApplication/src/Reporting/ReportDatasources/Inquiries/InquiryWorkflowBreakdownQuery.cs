using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Inquiries
{
	/// <summary>
	/// Rows are TopWorkflowProcess, not this class. Each top process nests sub-workflows, which in
	/// turn nest programs and inquiries.
	/// </summary>
	public class InquiryWorkflowBreakdownQuery : GalsanexReportDatasourceBase<InquiryWorkflowBreakdownQuery.Parameters, TopWorkflowProcess>
	{
		public class Parameters
		{
			public DateTime BeginDate { get; set; }
			public DateTime EndDate { get; set; }
			public string ReportTitle { get; set; }
			public Guid? ParentWorkflowID { get; set; }
			public Guid? WorkflowID { get; set; }
			public bool ListPrograms { get; set; }
			public bool ListInquiriesInWorkflowProcesses { get; set; }
			public bool ListInquiriesInPrograms { get; set; }
		}


		public override ValidationResultCollection ValidateParameters(Parameters Parameters)
		{
			var results = ValidationResultCollection.Success;

			var parentId = Parameters.ParentWorkflowID;
			var begin = Parameters.BeginDate;
			var end = Parameters.EndDate;

			// An unset DateTime equals MinValue, which is how a missing date is caught. No check
			// is made that BeginDate precedes EndDate.
			if (begin == DateTime.MinValue)
				results.AddResult(nameof(Parameters.BeginDate), "Please provide a Begin Date.");

			if (end == DateTime.MinValue)
				results.AddResult(nameof(Parameters.EndDate), "Please provide an End Date.");

			// WorkflowID stays optional, and only the parent workflow is required.
			if (!parentId.HasValue)
				results.AddResult(nameof(Parameters.ParentWorkflowID), "Please provide a Parent Workflow.");

			return results;
		}
	}



	/// <summary>
	/// One workflow under a top process, with counts of entries and completions plus the programs
	/// and inquiries under it.
	/// </summary>
	public class SubWorkflowProcess
	{
		public Guid WorkflowID { get; set; }
		public string Title { get; set; }
		public int Order { get; set; }
		public int EnteredCount { get; set; }
		public int CompletedCount { get; set; }
		//programs
		public List<WorkflowProcessProgram> Programs { get; set; }
		//inquiries
		public List<WorkflowProcessInquiry> Inquiries { get; set; }
	}

	public class TopWorkflowProcess
	{
		public Guid WorkflowID { get; set; }
		public string Title { get; set; }
		public int Order { get; set; }
		public List<SubWorkflowProcess> Workflows { get; set; }
	}

	public class WorkflowProcessProgram
	{
		public Guid ProgramID { get; set; }
		public string Title { get; set; }
		public int Order { get; set; }
		public int EnteredCount { get; set; }
		public int CompletedCount { get; set; }

		public List<WorkflowProcessInquiry> Inquiries { get; set; }
	}

	public class WorkflowProcessInquiry
	{
		public Guid InquiryID { get; set; }
		public string Firstname { get; set; }
		public string Lastname { get; set; }
		public string Fullname { get; set; }
		/// <summary>
		/// Both timestamps are nullable, so layouts must handle a missing Entered or Completed
		/// value.
		/// </summary>
		public DateTime? Entered { get; set; }
		public DateTime? Completed { get; set; }
	}
}
