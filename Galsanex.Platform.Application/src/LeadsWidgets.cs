/*
 * Builds the data behind the lead dashboard widgets for a super term: a pie of latest statuses,
 * per-program enrollment projections, a list of leads whose latest status fell back from the
 * highest phase they reached, and a phase-by-phase enrollment funnel. Every public method starts
 * from LeadsOf, which loads the super term's leads through Lead.App, and then classifies them in
 * memory by status type, status code and phase order. The projection and funnel also open a
 * PlatformDataContext for titles, programs, current-term enrollments and deferred admissions, and
 * dispose it before returning. IsTerminal, IsEnrolled and Percent keep the classification and the
 * percentage text the same across methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Charts;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
	{
	public class LeadsWidgets
		{
		private class LeadListItem
			{
			public Guid LeadID { get; set; }
			public Guid SuperTermID { get; set; }
			public string LeadFirstName { get; set; }
			public string LeadLastName { get; set; }
			public string DateOfLead { get; set; }
			public Guid ProgramID { get; set; }
			public string ProgramTitle { get; set; }
			public int ProgramOrder { get; set; }
			public int? DefaultMaxClassSize { get; set; }
			public int? DefaultMaxIdealSize { get; set; }
			public int? MaxClassSizeOverride { get; set; }
			public int? IdealClassSizeOverride { get; set; }
			public int? GuessClassSizeOverride { get; set; }
			public IList<LeadStatusLogEntryItem> AllLeadStatusesFromLog { get; set; }
			public LeadStatusLogEntryItem HighestLeadPhaseAndStatusFromLog { get; set; }
			public LatestLeadStatusResult LatestLeadStatus { get; set; }
			public LeadDeferment LeadDeferment { get; set; }
			}

		private class LeadStatusLogEntryItem
			{
			public Guid SuperTermID { get; set; }
			public string SuperTermTitle { get; set; }
			public string SuperTermCode { get; set; }
			public Guid ProgramID { get; set; }
			public Guid LeadStatusID { get; set; }
			public string LeadStatusTitle { get; set; }
			public Guid LeadStatusTypeID { get; set; }
			public string LeadStatusTypeTitle { get; set; }
			public string LeadStatusCode { get; set; }
			public int LeadStatusOrder { get; set; }
			public Guid LeadPhaseID { get; set; }
			public string LeadPhaseTitle { get; set; }
			public int LeadPhaseOrder { get; set; }
			public DateTime LeadStatusLogDate { get; set; }
			public DateTime Created { get; set; }
			public Guid LeadID { get; set; }
			public string LeadFirstName { get; set; }
			public string LeadLastName { get; set; }
			}

		private class LatestLeadStatusResult
			{
			public Guid LeadStatusID { get; set; }
			public string LeadStatusTitle { get; set; }
			public Guid LeadStatusTypeID { get; set; }
			public string LeadStatusTypeTitle { get; set; }
			public int LeadStatusOrder { get; set; }
			public DateTime Date { get; set; }
			}


		private class ProgramItem
			{
			public Guid ProgramID { get; set; }
			public Guid SuperTermID { get; set; }
			public int ProgramOrder { get; set; }
			public int Count { get; set; }
			}

		private class LeadDeferment
			{
			public Guid MatriculationStatusID { get; set; }
			public string MatriculationStatusTitle { get; set; }
			public string UniqueCode { get; set; }
			public Guid? LeftStatusID { get; set; }
			public string LeftStatusUniqueCode { get; set; }
			public string BeginDate { get; set; }
			public DateTime Created { get; set; }
			}

		/// <summary>
		/// Pairs a lead's final status within one phase with the phase and status dates of the
		/// highest phase that lead reached.
		/// </summary>
		private class FinalLeadStatusForEachLeadInEachPhase
			{
			public Guid LeadID { get; set; }
			public string LeadFirstname { get; set; }
			public string LeadLastname { get; set; }
			public Guid LeadPhaseID { get; set; }
			public string LeadPhaseTitle { get; set; }
			public Guid FinalStatusInLeadPhaseID { get; set; }
			public string FinalStatusInLeadPhaseTitle { get; set; }
			public Guid LeadStatusTypeID { get; set; }
			public string LeadStatusTypeTitle { get; set; }
			public string LeadStatusCode { get; set; }
			public int LeadStatusOrder { get; set; }
			public DateTime LeadStatusLogDate { get; set; }
			public DateTime Created { get; set; }
			public Guid HighestLeadPhaseID { get; set; }
			public string HighestLeadPhaseTitle { get; set; }
			public DateTime HighestLeadPhaseStatusLogDate { get; set; }
			public DateTime HighestLeadPhaseStatusLogCreated { get; set; }
			}

		private class TerminalStatusWidgetLeadItem
			{
			public Guid LeadID { get; set; }
			public string TerminalStatusTitle { get; set; }
			public string LeadStatusTitle { get; set; }
			public DateTime TerminalStatusDate { get; set; }
			public int LeadStatusOrder { get; set; }
			public string LeadStatusCode { get; set; }
			public DateTime Created { get; set; }
			}





		public static class App
			{
			/// <summary>
			/// The lead status types the dashboard widgets single out (the same IDs the widgets in
			/// LeadsWidgetsView test LastStatusTypeID against).
			/// </summary>
			private static readonly Guid WaitlistedStatusTypeID = Guid.Parse("b923243a-ebac-4b77-983b-55348394f52a");
			private static readonly Guid OnHoldStatusTypeID = Guid.Parse("6dc8c6df-a9df-415b-8e2b-6640eddb2c7e");
			/// <summary>
			/// A latest status type equal to either of these IDs makes a lead terminal in
			/// IsTerminal, which the withdrawn, failed and failed-after-acceptance counts all rest
			/// on.
			/// </summary>
			private static readonly Guid[] TerminalStatusTypeIDs = { Guid.Parse("ef5d039a-3236-4e80-bbb9-8464602547b2"), Guid.Parse("2a699abf-b2ce-448c-b664-91e80d4566d1") };

			/// <summary>
			/// Any LeadType matching neither pick-list constant, null included, keeps new and
			/// reenrollment leads alike; string == compares by value here.
			/// </summary>
			private static List<Lead.Full> LeadsOf(Guid SuperTermID, string LeadType = null)
				{
				var leads = Lead.App.GetBySuperTermID(SuperTermID).ToList();
				if (LeadType == NewOrReenrollmentLeadsPickList.NewOnly)
					leads = leads.Where(l => !l.IsReenrollment).ToList();
				else if (LeadType == NewOrReenrollmentLeadsPickList.ReenrollmentOnly)
					leads = leads.Where(l => l.IsReenrollment).ToList();
				return leads;
				}

			/// <summary>
			/// A lead with no latest status type is never terminal, so it falls into neither the
			/// withdrawn count nor the failed count.
			/// </summary>
			private static bool IsTerminal(Lead.Full l)
				{
				return l.LastStatusTypeID.HasValue && TerminalStatusTypeIDs.Contains(l.LastStatusTypeID.Value);
				}

			/// <summary>
			/// Skipped enrollment counts as enrolled; in-progress does not, although the
			/// projection's EnrollmentCount adds in-progress leads as well.
			/// </summary>
			private static bool IsEnrolled(Lead.Full l)
				{
				return l.LastStatusCode == "enrollment.completed" || l.LastStatusCode == "enrollment.skipped";
				}

			/// <summary>
			/// The "0%" format multiplies by 100 and rounds to a whole percent: 1 of 3 gives 33%, 2
			/// of 3 gives 67%; a zero whole returns "0%" instead of dividing by zero.
			/// </summary>
			private static string Percent(int part, int whole)
				{
				return whole == 0 ? "0%" : ((double)part / whole).ToString("0%");
				}

			/// <summary>
			/// One slice per latest status among the year's leads, each lead counted by its latest
			/// (the setting's "terminal") status.
			/// </summary>
			public static List<PieChartData> GetLeadsTerminalStatuses(Guid SuperTermID, string LeadType)
				{
				// Grouping is by title, so statuses sharing a title merge into one slice that
				// takes its order from the group's first lead; leads with no latest status form
				// one slice with a null category.
				return LeadsOf(SuperTermID, LeadType)
					.GroupBy(l => l.LastStatusTitle)
					.Select(g => new PieChartData { Category = g.Key, Data = g.Count(), Order = g.First().LastStatusOrder })
					.OrderBy(d => d.Order)
					.ToList();
				}

			/// <summary>
			/// One row per program: the upcoming year's leads by where they stand (enrolled, in
			/// progress, waitlisted, on hold, withdrawn/failed), beside the current term's enrollments.
			/// </summary>
			public static IEnumerable<EnrollmentCountsItem> GetEnrollmentCountProjectionsByCurrentTermAndUpcomingSuperTerm(Guid TermID, Guid UpcomingSuperTermID)
				{
				// Leads come from the upcoming super term with no new/reenrollment filter, while
				// enrollments come from the current term.
				var leads = LeadsOf(UpcomingSuperTermID);
				using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
					{
					var term = ctx.tw_Terms.FirstOrDefault(t => t.TermID == TermID);
					// A missing term, or a term with no super term, leaves the current super term
					// null and its title empty.
					var currentSuperTerm = term != null && term.SuperTermID.HasValue ? ctx.tw_SuperTerms.FirstOrDefault(s => s.SuperTermID == term.SuperTermID.Value) : null;
					var nextSuperTerm = ctx.tw_SuperTerms.FirstOrDefault(s => s.SuperTermID == UpcomingSuperTermID);
					var enrolled = (from e in ctx.tw_Enrollments
									join tjp in ctx.tw_TermJoinPrograms on e.TermJoinProgramID equals tjp.TermJoinProgramID
									where tjp.TermID == TermID
									select new { tjp.ProgramID, e.AdmissionID }).ToList();
					// Enrolled rows add their program IDs so a program with current enrollments
					// but no upcoming leads still gets a row; every count below is taken from the
					// leads alone.
					var programIDs = leads.Select(l => l.ProgramID).Concat(enrolled.Select(e => e.ProgramID)).Distinct().ToList();
					var programs = ctx.tw_Programs.Where(p => programIDs.Contains(p.ProgramID)).OrderBy(p => p.Order).ThenBy(p => p.Title).ToList();
					var items = new List<EnrollmentCountsItem>();
					foreach (var program in programs)
						{
						var inProgram = leads.Where(l => l.ProgramID == program.ProgramID).ToList();
						// Terminal leads split by status code: a code containing "withdrawn"
						// counts as withdrawn, any other code, null included, counts as failed, so
						// the two counts together equal the terminal leads.
						var item = new EnrollmentCountsItem
							{
							ProgramID = program.ProgramID,
							TermID = TermID,
							ProgramDisplayTitle = program.Title,
							TermDisplayTitle = term != null ? term.Title : "",
							CurrentSuperTermTitle = currentSuperTerm != null ? currentSuperTerm.Title : "",
							NextSuperTermTitle = nextSuperTerm != null ? nextSuperTerm.Title : "",
							LeadWithdrawnCount = inProgram.Count(l => IsTerminal(l) && l.LastStatusCode != null && l.LastStatusCode.Contains("withdrawn")),
							LeadFailedCount = inProgram.Count(l => IsTerminal(l) && (l.LastStatusCode == null || !l.LastStatusCode.Contains("withdrawn"))),
							LeadWaitlistCount = inProgram.Count(l => l.LastStatusTypeID == WaitlistedStatusTypeID),
							LeadOnHoldCount = inProgram.Count(l => l.LastStatusTypeID == OnHoldStatusTypeID),
							LeadContractReturnedCount = inProgram.Count(l => l.LastStatusPhaseCode == "contract" && l.LastStatusCode != null && l.LastStatusCode.Contains("returned")),
							LeadEnrollmentInProgressCount = inProgram.Count(l => l.LastStatusCode == "enrollment.inprogress"),
							LeadEnrollmentSkippedCount = inProgram.Count(l => l.LastStatusCode == "enrollment.skipped"),
							LeadEnrollmentCompletedCount = inProgram.Count(l => l.LastStatusCode == "enrollment.completed"),
							TotalLeadsCount = inProgram.Count
							};
						// The projection: leads enrolled, or on their way, for the upcoming year.
						item.EnrollmentCount = item.LeadEnrollmentCompletedCount + item.LeadEnrollmentSkippedCount + item.LeadEnrollmentInProgressCount;
						// OtherLeadsCount is what remains after the enrolling and the five outcome
						// counts; e.g. 20 leads with 8 enrolling, 2 withdrawn, 1 failed, 3
						// waitlisted and 0 on hold leave 6, and contract-returned leads are not
						// subtracted.
						item.OtherLeadsCount = item.TotalLeadsCount - item.EnrollmentCount - item.LeadWithdrawnCount - item.LeadFailedCount - item.LeadWaitlistCount - item.LeadOnHoldCount;
						items.Add(item);
						}
					return items;
					}
				}

			/// <summary>
			/// The year's leads whose latest status sits in a lower phase than the highest phase they
			/// reached (LastActionTitle carries that highest phase for the grid).
			/// </summary>
			public static IEnumerable<Lead.Full> GetLeadsWithIssuesBySuperTerm(Guid SuperTermID)
				{
				// A lead qualifies only with a highest-phase record whose phase order exceeds its
				// latest status's phase order: highest order 4 with latest order 2 is listed,
				// while equal orders are not.
				var leads = LeadsOf(SuperTermID)
					.Where(l => l.HighestPhaseLastLeadPhaseID.HasValue && l.HighestPhaseLastStatusPhaseOrder > l.LastStatusPhaseOrder)
					.OrderBy(l => l.Lastname).ThenBy(l => l.Firstname)
					.ToList();
				// This overwrites LastActionTitle on the returned lead objects so that the grid's
				// column shows the highest phase.
				foreach (var l in leads)
					l.LastActionTitle = l.HighestPhaseLastStatusPhaseTitle;
				return leads;
				}

			/// <summary>
			/// One item per phase of the workflows the year's leads follow, in order: how many of the
			/// year's leads reached it and, of those in it now (by their latest status's phase), how
			/// they split by status type and status; every item carries the year's totals (accepted,
			/// and after acceptance declined/withdrawn, deferred, enrolled).
			/// </summary>
			public static IEnumerable<LeadEnrollmentFunnelItem> GetEnrollmentFunnelItemsBySuperTerm(Guid SuperTermID)
				{
				var leads = LeadsOf(SuperTermID);
				using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
					{
					var superTerm = ctx.tw_SuperTerms.FirstOrDefault(s => s.SuperTermID == SuperTermID);
					// Phases come from the first lead of each program and new/reenrollment pair,
					// are deduplicated by phase ID and sorted by Order, so the funnel spans the
					// union of those workflows.
					var phases = leads.GroupBy(l => new { l.ProgramID, l.IsReenrollment }).SelectMany(g => LeadPhase.App.GetPhasesForLead(g.First().LeadID))
						.GroupBy(p => p.LeadPhaseID).Select(g => g.First()).OrderBy(p => p.Order).ToList();
					// Without an application.decision phase no lead counts as accepted, and every
					// after-acceptance percentage becomes "0%" through Percent's zero guard.
					var decision = phases.FirstOrDefault(p => p.Code == "application.decision");
					// Accepted means the highest phase reached lies strictly after the decision
					// phase, so a lead whose highest phase is the decision itself is not accepted.
					var accepted = decision == null ? new List<Lead.Full>() : leads.Where(l => l.HighestPhaseLastStatusPhaseOrder > decision.Order).ToList();
					int failed = accepted.Count(IsTerminal);
					// Deferred: the accepted lead's admission carries the DEFERRED matriculation status.
					var admissionIDs = accepted.Where(l => l.AdmissionID.HasValue).Select(l => l.AdmissionID.Value).ToList();
					// An admission counts as deferred if any of its detail rows carries the
					// deferred matriculation status; Distinct collapses several such rows into one
					// ID.
					var deferredAdmissionIDs = (from ad in ctx.tw_AdmissionDetails
												join ms in ctx.tw_MatriculationStatus on ad.MatriculationStatusID equals ms.MatriculationStatusID
												where admissionIDs.Contains(ad.AdmissionID) && ms.UniqueCode == MatriculationStatus.App.Deferred
												select ad.AdmissionID).Distinct().ToList();
					// The count runs over accepted leads, so leads sharing one deferred admission
					// each count.
					int deferred = accepted.Count(l => l.AdmissionID.HasValue && deferredAdmissionIDs.Contains(l.AdmissionID.Value));
					int enrolledCount = accepted.Count(IsEnrolled);
					var items = new List<LeadEnrollmentFunnelItem>();
					// Holds the reached count of the phase before; the first phase has none and
					// shows "100%".
					int? previous = null;
					foreach (var phase in phases)
						{
						// Reached takes the larger of the highest and latest phase orders, so a
						// lead that fell back still counts in every phase up to its furthest one;
						// e.g. a lead at order 3 counts in phases ordered 1 to 3. Because phases
						// ascend by Order, reached never grows from one phase to the next.
						int reached = leads.Count(l => Math.Max(l.HighestPhaseLastStatusPhaseOrder, l.LastStatusPhaseOrder) >= phase.Order);
						// The breakdowns use only the latest status's phase, so their totals can
						// be smaller than LeadsInPhaseCount, and a null status type groups under
						// Guid.Empty.
						var inPhase = leads.Where(l => l.LastLeadPhaseID == phase.LeadPhaseID).ToList();
						// The percent of the previous phase compares reached counts, e.g. 40 then
						// 30 gives "75%"; the accepted, deferred, enrolled, waitlist and on-hold
						// totals are the same on every phase item.
						items.Add(new LeadEnrollmentFunnelItem
							{
							SupertTermID = SuperTermID,
							SuperTermTitle = superTerm != null ? superTerm.Title : "",
							LeadPhaseID = phase.LeadPhaseID,
							LeadPhaseTitle = phase.Title,
							LeadsInPhaseCount = reached,
							LeadsInPhaseAsPercentOfPreviousPhase = previous.HasValue ? Percent(reached, previous.Value) : "100%",
							LeadStatusTypesInPhase = inPhase.GroupBy(l => new { l.LastStatusTypeID, l.LastStatusType }).Select(g => new LeadStatusTypesInPhase
								{
								LeadPhaseID = phase.LeadPhaseID,
								LeadPhaseTitle = phase.Title,
								LeadStatusTypeID = g.Key.LastStatusTypeID ?? Guid.Empty,
								LeadStatusTypeTitle = g.Key.LastStatusType,
								NumberOfLeadsInStatusType = g.Count(),
								PercentOfLeadsInStatusType = Percent(g.Count(), inPhase.Count)
								}).ToList(),
							LeadStatusesInPhase = inPhase.GroupBy(l => l.LastStatusTitle).Select(g => new LeadStatusesInPhase
								{
								LeadStatusID = g.First().LastLeadStatusID ?? Guid.Empty,
								LeadStatusTitle = g.Key,
								NumberOfLeadsInStatus = g.Count(),
								PercentOfLeadsInStatus = Percent(g.Count(), inPhase.Count)
								}).ToList(),
							LeadsNumberOfAccepted = accepted.Count,
							LeadsNumberOfFailedAfterAcceptance = failed,
							LeadsPercentOfFailedAfterAcceptance = Percent(failed, accepted.Count),
							LeadsNumberOfDeferredAfterAcceptance = deferred,
							LeadsPercentOfDeferredAfterAcceptance = Percent(deferred, accepted.Count),
							LeadsNumberOfEnrolledAfterAcceptance = enrolledCount,
							LeadsPercentOfEnrolledAfterAcceptance = Percent(enrolledCount, accepted.Count),
							LeadsPercentOfEnrolledOfAllLeads = Percent(leads.Count(IsEnrolled), leads.Count),
							LeadWaitlistCount = leads.Count(l => l.LastStatusTypeID == WaitlistedStatusTypeID),
							LeadOnHoldCount = leads.Count(l => l.LastStatusTypeID == OnHoldStatusTypeID),
							TotalLeadsCount = leads.Count
							});
						// Set only after the item is built, so each phase is compared with the one
						// just before it in Order.
						previous = reached;
						}
					return items;
					}
				}

			}//end of static class App
		}//end of public class LeadsWidgets
	}//end of namespace Galsanex.Platform.Application
