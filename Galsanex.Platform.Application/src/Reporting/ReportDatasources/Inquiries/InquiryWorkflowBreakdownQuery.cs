/*
 * Produces a breakdown of inquiries through a workflow over a date range. Run loads the active
 * steps of the parent workflow, then every workflow state for those steps joined to its inquiry.
 * It keeps only the states entered or completed within the range and derives every count from that
 * one filtered list. The result nests TopWorkflowProcess, then SubWorkflowProcess per step, then
 * optionally WorkflowProcessProgram per program, with optional WorkflowProcessInquiry lists at
 * either level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Inquiries
{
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


		/// <summary>
		/// An unset date arrives as DateTime.MinValue because the properties are not nullable.
		/// Begin and end are not compared: an end day before the begin day leaves the range empty,
		/// so every count is zero.
		/// </summary>
		public override ValidationResultCollection ValidateParameters(Parameters Parameters)
		{
			var results = ValidationResultCollection.Success;

			var parentId = Parameters.ParentWorkflowID;
			var begin = Parameters.BeginDate;
			var end = Parameters.EndDate;

			if (begin == DateTime.MinValue)
				results.AddResult(nameof(Parameters.BeginDate), "Please provide a Begin Date.");

			if (end == DateTime.MinValue)
				results.AddResult(nameof(Parameters.EndDate), "Please provide an End Date.");

			if (!parentId.HasValue)
				results.AddResult(nameof(Parameters.ParentWorkflowID), "Please provide a Parent Workflow.");

			return results;
		}

		/// <summary>
		/// The parent workflow with each of its active steps (only WorkflowID when given), in
		/// order: how many inquiries entered the step and how many completed it between the two
		/// dates (whole days), optionally listing those inquiries and the same counts per program
		/// the inquiries are for.
		/// </summary>
		public override List<TopWorkflowProcess> Run(Parameters Parameters)
		{
			// The range is half-open over whole days. A BeginDate at 14:00 still starts at that
			// day's midnight, and the end bound is midnight after EndDate, so any time on the end
			// day counts.
			var from = Parameters.BeginDate.Date;
			var to = Parameters.EndDate.Date.AddDays(1);
			// A null date is never in range.
			Func<DateTime?, bool> inRange = d => d.HasValue && d.Value >= from && d.Value < to;
			using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
			{
				var top = ctx.tw_Workflows.FirstOrDefault(w => w.WorkflowID == Parameters.ParentWorkflowID);
				// When no workflow matches ParentWorkflowID, the result is an empty list rather
				// than an empty parent.
				if (top == null) return new List<TopWorkflowProcess>();
				// WorkflowID narrows the steps to that one. If it is inactive or not a child of
				// the parent, the parent is returned with no steps.
				var steps = ctx.tw_Workflows.Where(w => w.ParentWorkflowID == top.WorkflowID && w.Active && (!Parameters.WorkflowID.HasValue || w.WorkflowID == Parameters.WorkflowID.Value)).OrderBy(w => w.Order).ToList();
				var stepIDs = steps.Select(w => w.WorkflowID).ToList();
				// The join and step filter run in the database. After ToList, the date conversion
				// and range test run in memory. States with neither date in range are dropped
				// here, so they affect no count or list below.
				var states = (from ws in ctx.tw_WorkflowStates
							  join i in ctx.tw_Inquiries on ws.ParentID equals i.InquiryID
							  where stepIDs.Contains(ws.WorkflowID)
							  select new { ws.WorkflowID, ws.StartedDateTime, ws.CompletedDateTime, i.InquiryID, i.Firstname, i.Lastname, i.InquiryFor }).ToList()
							 .Select(x => new
							 {
								 x.WorkflowID,
								 x.InquiryFor,
								 Inquiry = new WorkflowProcessInquiry
								 {
									 InquiryID = x.InquiryID,
									 Firstname = x.Firstname,
									 Lastname = x.Lastname,
									 Fullname = string.Format("{0} {1}", x.Firstname, x.Lastname),
									 Entered = x.StartedDateTime.ToDateTimeNullable(),
									 Completed = x.CompletedDateTime.ToDateTimeNullable()
								 }
							 })
							 .Where(x => inRange(x.Inquiry.Entered) || inRange(x.Inquiry.Completed)).ToList();
				// Programs are the distinct InquiryFor values of the kept states, ordered by
				// program Order. An InquiryFor without a program row gets no program entry.
				var programIDs = states.Select(x => x.InquiryFor).Distinct().ToList();
				var programs = ctx.tw_Programs.Where(p => programIDs.Contains(p.ProgramID)).OrderBy(p => p.Order).ToList();

				// Shared ordering for both inquiry lists: last name, then first name.
				Func<IEnumerable<WorkflowProcessInquiry>, List<WorkflowProcessInquiry>> inquiriesOf = list => list.OrderBy(x => x.Lastname).ThenBy(x => x.Firstname).ToList();

				// When the parent is found, the list holds exactly one TopWorkflowProcess.
				// Inquiries and Programs are null, not empty, when their flags are off.
				return new List<TopWorkflowProcess>
				{
					new TopWorkflowProcess
					{
						WorkflowID = top.WorkflowID,
						Title = top.Title,
						Order = top.Order,
						Workflows = steps.Select(w =>
						{
							// Entered and completed are counted independently. A state entered
							// before the range and completed inside counts only as completed. One
							// entered and completed inside counts in both.
							var mine = states.Where(x => x.WorkflowID == w.WorkflowID).ToList();
							return new SubWorkflowProcess
							{
								WorkflowID = w.WorkflowID,
								Title = w.Title,
								Order = w.Order,
								EnteredCount = mine.Count(x => inRange(x.Inquiry.Entered)),
								CompletedCount = mine.Count(x => inRange(x.Inquiry.Completed)),
								Inquiries = Parameters.ListInquiriesInWorkflowProcesses ? inquiriesOf(mine.Select(x => x.Inquiry)) : null,
								Programs = Parameters.ListPrograms ? programs.Where(p => mine.Any(x => x.InquiryFor == p.ProgramID)).Select(p =>
								{
									// Same counting rules, limited to this program's states.
									// Programs with no state in this step were already skipped by
									// the filter above.
									var inProgram = mine.Where(x => x.InquiryFor == p.ProgramID).ToList();
									return new WorkflowProcessProgram
									{
										ProgramID = p.ProgramID,
										Title = p.Title,
										Order = p.Order,
										EnteredCount = inProgram.Count(x => inRange(x.Inquiry.Entered)),
										CompletedCount = inProgram.Count(x => inRange(x.Inquiry.Completed)),
										Inquiries = Parameters.ListInquiriesInPrograms ? inquiriesOf(inProgram.Select(x => x.Inquiry)) : null
									};
								}).ToList() : null
							};
						}).ToList()
					}
				};
			}
		}
	}



	/// <summary>
	/// One step of the parent workflow. Programs and Inquiries stay null unless ListPrograms or
	/// ListInquiriesInWorkflowProcesses is set.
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

	/// <summary>
	/// One program's counts within one step. Inquiries is filled only when ListInquiriesInPrograms
	/// is set.
	/// </summary>
	public class WorkflowProcessProgram
	{
		public Guid ProgramID { get; set; }
		public string Title { get; set; }
		public int Order { get; set; }
		public int EnteredCount { get; set; }
		public int CompletedCount { get; set; }

		public List<WorkflowProcessInquiry> Inquiries { get; set; }
	}

	/// <summary>
	/// Entered and Completed are the workflow state's start and completion times. Fullname is first
	/// and last name joined by a space, so a null first name leaves a leading space.
	/// </summary>
	public class WorkflowProcessInquiry
	{
		public Guid InquiryID { get; set; }
		public string Firstname { get; set; }
		public string Lastname { get; set; }
		public string Fullname { get; set; }
		public DateTime? Entered { get; set; }
		public DateTime? Completed { get; set; }
	}
}
