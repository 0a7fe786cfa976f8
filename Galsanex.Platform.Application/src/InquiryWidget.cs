/*
 * For one inquiry status, counts the distinct inquiries with an uncompleted workflow state,
 * grouped by the top workflow each state's workflow falls under, and returns the counts as pie
 * slices sorted by workflow Order. GetByInquiryTopWorkflowByStatus loads every workflow once and
 * passes that list to GetTopWorkflowFor for each state, which walks parent links upward.
 * DeriveColor picks each slice's color.
 */
namespace Galsanex.Platform.Application
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Data.Linq;
	using System.Data;
	using System.Linq.Expressions;
	using Galsanex.Platform.Application.Data;
	using Galsanex.Common.Lib;
	using Galsanex.Common.Lib.Charts;
	using Galsanex.Common.Lib.Security;
	using System.Data.SqlClient;
	using Microsoft.VisualBasic;
	using JalmeVo.Common;

	public class InquiryWidget
	{
		public InquiryWidget()
		{

		}

		public class App
		{
			/// <summary>
			/// Fallback slice colors for workflows that have no Color of their own.
			/// </summary>
			private static readonly string[] _nice_colors = new string[] { "#942", "#D14", "#1D4", "#119" };

			public static List<PieChartData> GetByInquiryTopWorkflowByStatus(string InquiryStatus, Guid? TopWorkflowID)
			{
				using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
				{
					// Pairs each workflow state with the inquiry whose InquiryID equals its
					// ParentID, keeping inquiries of the requested status and states with no
					// CompletedDateTime.
					var workflowstates_with_inquiries = ctx.tw_WorkflowStates.Join(ctx.tw_Inquiries, ws => ws.ParentID, i => i.InquiryID, (ws, i) => new
					{
						ws,
						i
					}).Where(x => x.i.InquiryStatus == InquiryStatus && x.ws.CompletedDateTime == null).Select(x => new
					{
						InquiryID = x.i.InquiryID,
						WorkflowID = x.ws.WorkflowID
					});

					var all_workflows = ctx.tw_Workflows.ToList();
					var all_workflow_states = workflowstates_with_inquiries.ToList();

					Dictionary<Guid, int> workflow_id_to_frequency_in_workflow = new Dictionary<Guid, int>();
					Dictionary<Guid, List<Guid>> workflow_id_to_active_inquiries = new Dictionary<Guid, List<Guid>>();

					foreach (var workflowstate in all_workflow_states)
					{
						var workflow_id = workflowstate.WorkflowID;
						var top_for_workflow = GetTopWorkflowFor(workflow_id, all_workflows, TopWorkflowID);

						Guid working_id = top_for_workflow ?? Guid.Empty;

						// With a TopWorkflowID, states outside its subtree are skipped; without
						// one, they are counted under Guid.Empty, which becomes the grey "None"
						// slice.
						if (working_id == Guid.Empty && TopWorkflowID != null)
							continue;

						// Duplicates are checked per state's own workflow, so an inquiry with open
						// states in two workflows under one top workflow is counted twice.
						List<Guid> existing_guid = workflow_id_to_active_inquiries.ContainsKey(workflow_id) ? workflow_id_to_active_inquiries[workflow_id] : new List<Guid>();
						if (!existing_guid.Contains(workflowstate.InquiryID))
						{
							existing_guid.Add(workflowstate.InquiryID);
							workflow_id_to_active_inquiries[workflow_id] = existing_guid;
						}
						else
							continue;

						if (!workflow_id_to_frequency_in_workflow.ContainsKey(working_id))
							workflow_id_to_frequency_in_workflow[working_id] = 0;

						workflow_id_to_frequency_in_workflow[working_id] = workflow_id_to_frequency_in_workflow[working_id] + 1;
					}

					List<PieChartData> pie = new List<PieChartData>();

					Random rand = new Random(DateTime.Now.Millisecond + DateTime.Now.Second);
					foreach (var key in workflow_id_to_frequency_in_workflow.Keys)
					{
						var workflow = all_workflows.Where(x => x.WorkflowID == key).FirstOrDefault();

						string title = workflow == null ? "None" : workflow.Title;
						pie.Add(new PieChartData()
						{
							Data = workflow_id_to_frequency_in_workflow[key],
							Category = title,
							Color = workflow == null ? "#A0A0A0" : DeriveColor(workflow, rand),
							Order = workflow == null ? 9000 : workflow.Order
						});
					}
					return pie.OrderBy(x => x.Order).ToList();
				}
			}

			private static string DeriveColor(tw_Workflow workflow, Random rand)
			{
				if (workflow != null)
				{
					if (!string.IsNullOrEmpty(workflow.Color))
						return workflow.Color;
					else
					{
						int index = rand.Next(0, _nice_colors.Length);
						return _nice_colors[index];
					}
				}
				else
					return "#AAA";
			}

			/// <summary>
			/// Walks up the parent chain. With no filter it returns the workflow just below the
			/// root, so for C under B under A it returns B, and a root gives null. With a filter it
			/// returns the first workflow whose parent is the filter, or null at the root. It
			/// throws after 51 steps.
			/// </summary>
			private static Guid? GetTopWorkflowFor(Guid? ParentWorkflowID, List<tw_Workflow> AllWorkflows, Guid? MustBeUnderWorkflowID)
			{
				int depth = 0;
				Guid? mustbeunder = null;
				while (true)
				{
					var workflow = AllWorkflows.Where(x => x.WorkflowID == ParentWorkflowID).FirstOrDefault();
					if (workflow == null)
						return null;

					if (MustBeUnderWorkflowID != null && workflow.ParentWorkflowID == MustBeUnderWorkflowID)
						return workflow.WorkflowID;

					if (workflow.ParentWorkflowID == null)
					{
						if (MustBeUnderWorkflowID != null)
							return null;

						return mustbeunder;
					}
					else
					{
						ParentWorkflowID = workflow.ParentWorkflowID;
						mustbeunder = workflow.WorkflowID;
						
						depth++;
						if (depth > 50)
							throw new Exception("Infinite loop detected in Workflow Structure.");
					}
				}
			}
		}
	}
}
