/*
 * Defines a truancy rule record: a punishment type, a threshold Count, a CountOn mode and an
 * Order, tied to attendance statuses through TruancyRuleJoinAttendanceStatus rows. App scans a
 * term's attendance against every rule and turns matches into TruancyRuleViolation objects.
 * PerformTruancyViolationChecksForCurrentTerm runs three steps in order: it creates punishments
 * for auto-create rules one violation per student at a time, then checks that no auto-create
 * violations remain, then sends alerts for the collected list. Copy duplicates a rule with its
 * alerts and status joins, CascadingDelete removes or counts the join rows before a rule is
 * deleted, and the pick list offers rules by title.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using System.Xml.Serialization;
using System.Transactions;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{	
	[AlertsTrait]
	[Galsanex.Common.Lib.Application.OrderedTrait]
	[Galsanex.Common.Lib.Application.MakesCopies]
	[TruancyRule.CascadingDelete]
	public partial class TruancyRule : GalsanexPlatformObject<TruancyRule, Galsanex.Platform.Application.Data.tw_TruancyRule>, IFilterable
	{
		/// <summary>
		/// Copy overwrites this with a fresh Guid so the duplicate never shares the source's key.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Truancy Rule")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public System.Guid TruancyRuleID { get; set; }

		[PicklistField(PicklistName = typeof(PunishmentType.PunishmentTypePickList), Mode = PicklistMode.DropDown)]
		[ForeignKey(typeof(PunishmentType), "Title", "PunishmentTypeTitle", "Punishment Type")]
		[IsRequired]
		[NiceName("Punishment Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public System.Guid PunishmentTypeID { get; set; }

		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public string Title { get; set; }

		/// <summary>
		/// The threshold for GetTruancyRuleViolations: a student group violates once it holds at
		/// least this many matching attendances.
		/// </summary>
		[IsRequired]
		[NiceName("Count")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public int Count { get; set; }

		/// <summary>
		/// GetTruancyRuleViolations walks the rules in ascending Order, so lower values come first
		/// in the violation list and win in GetNextAutoCreatePerStudentByCurrentTerm.
		/// </summary>
		[IsRequired]
		[NiceName("Importance")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public int Order { get; set; }

		/// <summary>
		/// Compared against the TruancyRuleCountOnPickList constants in GetTruancyRuleViolations;
		/// any value other than PerSchoolDay, PerCourse or AnyCourse adds no parent filter and
		/// counts all attendance.
		/// </summary>
		[IsRequired]
		[NiceName("Count On")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("Any")]
		[TruancyRuleCountOnPickList]
		public string CountOn { get; set; }

		/// <summary>
		/// Only violations of rules with this set are turned into punishments by the first step of
		/// PerformTruancyViolationChecksForCurrentTerm; the rest are only alerted.
		/// </summary>
		[IsRequired]
		[NiceName("Auto Create Punishment")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public bool AutoCreatePunishment { get; set; }

		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
		[NewValue(NewValue.SpecialValue.Now)]
		public System.DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public System.Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
		[NewValue(NewValue.SpecialValue.Now)]
		public System.DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public System.Guid? ModifiedBy { get; set; }

		public TruancyRule()
		{
		}

		public TruancyRule(Galsanex.Platform.Application.Data.tw_TruancyRule obj) : base(obj)
		{
		}

		public override System.Data.Linq.DataContext GetDataContext()
		{
			// CommandTimeout is in seconds, so 36000 allows each command up to ten hours.
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}

		protected static PlatformDataContext NewDataContext
		{
			get
			{
				// A throwaway instance is built only to reach GetDataContext, which the static
				// callers cannot call directly.
				return new TruancyRule().GetDataContext() as PlatformDataContext;
			}
		}

		int IFilterable.GetFilterCount(System.Guid FilterIDOrFilterConditionID)
		{
			// The Guid may name either a filter or a filter condition; both go into FilterID.
			var modifier = new Galsanex.Common.Lib.QueryModifier();
			modifier.FilterID = FilterIDOrFilterConditionID;
			using (var ctx = NewDataContext)
			{
				var query = TruancyRule.App.search_query(ctx, modifier);
				// Count runs inside the using block so the query executes before the context is
				// disposed.
				return query.Apply(ctx, modifier).Count();
			}
		}

		public override int GetSystemClassId()
		{
			return 3400;
		}

		public override string SecurableName
		{
			get
			{
				return "TruancyRule";
			}
		}

		public partial class App : Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<TruancyRule, Galsanex.Platform.Application.Data.tw_TruancyRule, TruancyRule.Full, System.Guid, TruancyRule.App>
		{
			/// <summary>
			/// Returns the rules with no join row for this status, which lets the pick list offer
			/// only rules not yet attached to it.
			/// </summary>
			public static Galsanex.Common.Lib.PagedResult<TruancyRule.Full> GetNotInAttendanceStatus(System.Guid AttendanceStatusID, Galsanex.Common.Lib.QueryModifier modifier = null)
			{
				using (var ctx = TruancyRule.NewDataContext)
				{
					var table = TruancyRuleJoinAttendanceStatus.App.table(ctx);
					return search_query(ctx, modifier).Where(a => !table.Where(b => b.AttendanceStatusID == AttendanceStatusID).Select(b => b.TruancyRuleID).Contains(a.TruancyRuleID)).Apply(ctx, modifier);
				}
			}

			public static Galsanex.Common.Lib.PagedResult<TruancyRule.Full> GetByPunishmentTypeID(System.Guid PunishmentTypeID, Galsanex.Common.Lib.QueryModifier modifier = null)
			{
				modifier = modifier ?? new Galsanex.Common.Lib.QueryModifier();
				// The filter is added to the caller's modifier object itself, so a modifier reused
				// across calls keeps it.
				modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("PunishmentTypeID", "System.Guid", PunishmentTypeID.ToString()));
				return TruancyRule.App.Search(modifier);
			}

			public static TruancyRule NewWithPunishmentTypeID(System.Guid PunishmentTypeID)
			{
				TruancyRule the_new = TruancyRule.App.New(new Galsanex.Common.Lib.ParameterDictionary().AddTo("PunishmentTypeID", PunishmentTypeID));
				return the_new;
			}


			/// <summary>
			/// Gets a listing of all the truancy rule violations that apply to the current term in the system.  
			/// This will throw an error if the current term does not have a Begin Date AND an End Date!
			/// </summary>
			/// <returns></returns>
			public static List<TruancyRuleViolation> GetTruancyRuleViolationsForCurrentTerm()
			{
				// The term is fetched here only to check its dates; GetTruancyRuleViolations loads
				// it again by ID.
				var term = Term.App.GetCurrentTermWithException();
				if (term.BeginDate == null)
					throw new Exception("The current term cannot be used with GetTruancyRuleViolationsForCurrentTerm because it does not have a Begin Date!");
				if (term.EndDate == null)
					throw new Exception("The current term cannot be used with GetTruancyRuleViolationsForCurrentTerm because it does not have an End Date!");

				return GetTruancyRuleViolations(term.TermID);
			}

			/// <summary>
			/// Copies the truancy rule indicated by TruancyRuleID to a newly created copy
			/// </summary>
			public static Galsanex.Common.Lib.Validation.ValidationResultCollection Copy(System.Guid TruancyRuleID)
			{
				// An empty Guid is rejected before any lookup; a non-empty ID with no rule falls
				// through to the exception at the end.
				ValidateParameter.EnsureGuidIsNotEmpty<TruancyRule>(TruancyRuleID, "TruancyRuleID", "Copy");

				ValidationResultCollection prcs = ValidationResultCollection.Success;

				var to_copy = TruancyRule.App.Get(TruancyRuleID);
				if (to_copy != null)
				{
					using (var tx = TransactionHelper.NewReadCommitted())
					{
						var copy = TruancyRule.App.New();
						// The Order assigned by New is kept aside because CopyProperties would
						// overwrite it with the source's, and it is put back after the copy.
						var oldOrder = copy.Order;
						copy.CopyProperties(to_copy);
						copy.TruancyRuleID = Guid.NewGuid();
						// For example, "Three Lates" becomes "Three Lates - Copy".
						copy.Title = copy.Title + " - Copy";
						copy.Order = oldOrder;

						prcs = TruancyRule.App.Update(copy);

						// Alerts and joins are copied only after the rule itself saved, since they
						// point at copy.TruancyRuleID.
						if (prcs.WasSuccessful)
						{
							var alert = Alert.App.GetByParentID(TruancyRuleID, null);
							if (alert != null && alert.Count > 0)
							{
								foreach (Alert.Full a in alert)
								{
									var new_a = Alert.App.New();

									new_a.ComparisonData = a.ComparisonData;
									new_a.DistributionListID = a.DistributionListID; ;
									new_a.OutputType = a.OutputType;
									new_a.ParentID = copy.TruancyRuleID;
									new_a.SystemAlertID = a.SystemAlertID;

									// Results are accumulated with +=, so one failed alert or join
									// save makes the whole collection unsuccessful.
									prcs += Alert.App.Update(new_a);
								}
							}

							var join = TruancyRuleJoinAttendanceStatus.App.GetByTruancyRuleID(TruancyRuleID, null);
							if (join != null && join.Count > 0)
							{
								foreach (TruancyRuleJoinAttendanceStatus.Full j in join)
								{
									var new_j = TruancyRuleJoinAttendanceStatus.App.New();
									new_j.AttendanceStatusID = j.AttendanceStatusID;
									new_j.TruancyRuleID = copy.TruancyRuleID;

									prcs += TruancyRuleJoinAttendanceStatus.App.Update(new_j);
								}
							}
						}

						// Complete is reached only if the rule, every alert and every join saved
						// successfully.
						if (prcs.WasSuccessful)
							tx.Complete();
					}
					return prcs;
				}
				throw new Exception("The Truancy Rule indicated by copy does not exist!");
			}

			/// <summary>
			/// Gets the next set of truancy rule violations to create next, that is parted up so an exception does not cause the entire set to fail  
			/// </summary>
			/// <returns></returns>
			public static List<TruancyRuleViolation> GetNextAutoCreatePerStudentByCurrentTerm()
			{
				var violations = GetTruancyRuleViolationsForCurrentTerm();
				if (violations == null)
					return null;

				// Yields one StudentID per violation, reduced to a distinct list.
				var students = violations.Select(trv => trv.StudentID);
				students = students.Distinct().ToList();

				// Keeps a violation only if it is the first auto-create violation for its student,
				// giving at most one per student in rule order. Example: a student violating rule
				// A (Order 1, no auto-create), B (Order 2, auto-create) and C (Order 3,
				// auto-create) yields only B's violation; a student with only non-auto-create
				// violations yields none.
				var returning = violations.Where(trv => trv == violations.Where(trv2 => trv2.StudentID == trv.StudentID && trv2.ViolatedRule.AutoCreatePunishment).FirstOrDefault());

				return returning.ToList();
			}

			/// <summary>
			/// Finds and processes all truancy rule violations for the current term
			/// </summary>		
			[SystemWorkMethod]
			public static Galsanex.Common.Lib.Validation.ValidationResultCollection PerformTruancyViolationChecksForCurrentTerm()
			{
				var final_violations = new List<TruancyRuleViolation>();

				// The three steps are handed to WhileSuccessfulInTx in this order and share
				// final_violations, which the first two fill and the third reads.
				return ValidationResultCollection.WhileSuccessfulInTx(new Func<ValidationResultCollection>[]
				{
					() =>
					{
						//0. create all the punishments needed to tidy up the violation list
						var score = ValidationResultCollection.Success;
						bool keepGoing = true;
						// Each pass re-queries violations; attendances already joined to a
						// punishment are left out by GetTruancyRuleViolations, and the loop stops
						// only when no auto-create violation is returned.
						while (keepGoing)
						{
							var n_violations = GetNextAutoCreatePerStudentByCurrentTerm();
							if (n_violations == null || n_violations.Count == 0)
								keepGoing = false;
							else
							{
								foreach (var viol in n_violations)
								{
									// The first failed punishment returns the accumulated result
									// at once, leaving the rest of that batch unprocessed.
									score += Punishment.App.CreateFromViolation(viol);
									if (!score.WasSuccessful)
										return score;

									final_violations.Add(viol);
								}
							}
						}
						return score;
					},
					() =>
					{
						//1. if violations remain, assure that none have "AutoCreate" as "true"
						//   since any student with this rule had all the punishments created above
						//   there should not be any left in the list unless there is a bug in the
						//   code
						var score = ValidationResultCollection.Success;
						// A fresh query after step 0 so only violations still unpunished are
						// checked and collected.
						var violations = GetTruancyRuleViolationsForCurrentTerm();
						if (violations != null && violations.Count > 0)
						{
							foreach (var trv in violations)
							{
								if (trv.ViolatedRule.AutoCreatePunishment)
								{
									// Any auto-create violation still present here stops the
									// process with an exception result before alerts are sent.
									score.AddResult(ValidationResult.Exception("An Auto-Create Truancy Rule was found in the remaining Truancy Violations when there should be none!!"));
									return score;
								}
							}

							//add the remaining violations to the final list
							final_violations.AddRange(violations);
						}
						return score;
					},
					() =>
					{
						//2. Send out any alerts for the final set of violations to deal with
						return TruancyRuleViolationAlert.SendAlerts(final_violations);
					}
				});
			}

			/// <summary>
			/// For each rule (by Order), the students whose attendances in the term carry one of the
			/// rule's statuses (arrival or departure), not yet tied to a punishment, at least Count
			/// times: counted over all attendance ("Any"), school days only, course occurrences only
			/// ("AnyCourse"), or per course ("PerCourse").
			/// </summary>
			public static List<TruancyRuleViolation> GetTruancyRuleViolations(Guid TermID)
			{
				// Convert.ToDateTime of a null date yields DateTime.MinValue;
				// GetTruancyRuleViolationsForCurrentTerm rules that out before calling.
				var term = Term.App.Get(TermID);
				// The bounds are widened to the start of the first day and the end of the last,
				// then compared with AttendedOn inclusively at both ends.
				var begin = Convert.ToDateTime(term.BeginDate).MakeStartDate().ToProperString();
				var end = Convert.ToDateTime(term.EndDate).MakeEndDate().ToProperString();
				int school_day_scid = new SchoolDay().GetSystemClassId();
				int occurrence_scid = new Occurrence().GetSystemClassId();
				var violations = new List<TruancyRuleViolation>();
				using (var ctx = NewDataContext)
				{
					foreach (var rule in search_query(ctx).OrderBy(r => r.Order).ToList())
					{
						// Stays a query, so both this and punished are translated into subqueries
						// of q instead of being loaded.
						var statuses = ctx.tw_TruancyRuleJoinAttendanceStatus.Where(j => j.TruancyRuleID == rule.TruancyRuleID).Select(j => j.AttendanceStatusID);
						var punished = ctx.tw_AttendanceJoinPunishments.Select(j => j.AttendanceID);
						// An attendance matches if either its arrival or its departure status is
						// one of the rule's statuses, and it is not yet joined to any punishment.
						var q = Attendance.App.search_query(ctx).Where(a => a.AttendedOn.CompareTo(begin) >= 0 && a.AttendedOn.CompareTo(end) <= 0 &&
							((a.ArrivalStatusID.HasValue && statuses.Contains(a.ArrivalStatusID.Value)) || (a.DepartureStatusID.HasValue && statuses.Contains(a.DepartureStatusID.Value))) &&
							!punished.Contains(a.AttendanceID));
						// PerSchoolDay keeps only attendance whose parent is a school day;
						// PerCourse and AnyCourse keep only attendance whose parent is a course
						// occurrence.
						if (rule.CountOn == TruancyRuleCountOnPickList.PerSchoolDay)
							q = q.Where(a => a.ParentSystemClassID == school_day_scid);
						else if (rule.CountOn == TruancyRuleCountOnPickList.PerCourse || rule.CountOn == TruancyRuleCountOnPickList.AnyCourse)
							q = q.Where(a => a.ParentSystemClassID == occurrence_scid);
						// Sorted by date so each violation's ViolatedOn list is in date order and
						// StudentTitle comes from the earliest attendance.
						var list = q.OrderBy(a => a.AttendedOn).ToList();

						// Per course, each occurrence counts toward the course it belongs to.
						var occurrenceIDs = list.Select(a => a.ParentID).Distinct().ToList();
						// Maps each occurrence to its parent course only for PerCourse; other
						// modes get an empty map.
						var courseOf = rule.CountOn == TruancyRuleCountOnPickList.PerCourse
							? ctx.tw_Occurrences.Where(o => occurrenceIDs.Contains(o.OccurrenceID)).ToDictionary(o => o.OccurrenceID, o => o.ParentID)
							: new Dictionary<Guid, Guid>();
						// Without a map entry CourseID is Guid.Empty, so other modes form one
						// group per student. Example with Count 3: a student with two absences in
						// each of two courses gives no PerCourse violation but one AnyCourse
						// violation holding all four.
						foreach (var g in list.GroupBy(a => new { a.AttendeeID, CourseID = courseOf.ContainsKey(a.ParentID) ? courseOf[a.ParentID] : Guid.Empty }))
						{
							// A Count of zero or less lets every group with at least one
							// attendance violate.
							if (g.Count() < rule.Count) continue;
							violations.Add(new TruancyRuleViolation
							{
								StudentID = g.Key.AttendeeID,
								StudentTitle = g.First().AttendeeTitle,
								PunishmentTypeID = rule.PunishmentTypeID,
								ViolatedRule = rule,
								ViolatedOn = g.ToList()
							});
						}
					}
				}
				return violations;
			}
		}

		public class SystemFilters
		{
			public SystemFilters()
			{
			}
		}

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{

			/// <summary>
			/// A confirmed delete removes the join rows; an unconfirmed one deletes nothing and
			/// only returns a ConfirmationRequired result telling how many rows would go.
			/// </summary>
			public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				Galsanex.Common.Lib.Validation.ValidationResultCollection prcs = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

				var model = to_delete as TruancyRule;
				// Objects that are not TruancyRule pass through with a plain success.
				if (model == null)
					return prcs;

				using (var tx = TransactionHelper.NewReadCommitted())
				{
					//delete all TruancyRuleJoinAttendanceStatus attached to this rule
					string message = "";
					var count = 0;
					var data = TruancyRuleJoinAttendanceStatus.App.GetByTruancyRuleID(model.TruancyRuleID, null);
					if (data != null && data.TotalRecords > 0)
					{
						if (Confirmed)
							foreach (var delModel in data)
								prcs += TruancyRuleJoinAttendanceStatus.App.Delete(delModel.TruancyRuleJoinAttendanceStatusID, true);
						else
						{
							// The message is only built on the unconfirmed path, so a confirmed
							// delete never asks again.
							count = data.TotalRecords.GetValueOrDefault();
							if (count > 0)
								message += string.Format("<b>{0}</b> Truancy Rule Join Attendance Statuss will also be deleted.<br/>", count);
						}
					}
					//if we need a confirmation, replace the prcs
					if (!string.IsNullOrEmpty(message) && prcs.WasSuccessful)
					{
						prcs.AddResult(new Galsanex.Common.Lib.Validation.ValidationResult
						{
							ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.ConfirmationRequired,
							Message = "Are you sure you want to delete this record?<br/><br/>" + message
						});
					}

					// Complete is skipped if any join deletion failed.
					if (prcs.WasSuccessful)
						tx.Complete();
					return prcs;
				}
			}
		}


		[XmlType(TypeName = "TruancyRuleFull", Namespace = "https://www.jalmevo.com/schemas/TruancyRuleFull")]
		public class Full : TruancyRule, Galsanex.Common.Lib.Application.IExtend<TruancyRule, TruancyRule.Full>
		{
			public Full()
			{
			}
			public Full(object obj)
			{
				Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, obj);
			}
			public Full(object[] args)
			{
				Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, args);
			}

			/// <summary>
			/// Filled with the punishment type's Title, matching the ForeignKey declared on
			/// PunishmentTypeID.
			/// </summary>
			[DataField()]
			[NiceName("Punishment Type")]
			public string PunishmentTypeTitle { get; set; }


			
		}

		public class TruancyRulePickList : PickList
  {
    /// <summary>
    /// An AttendanceStatusID in the key limits the list to rules not yet joined to that status;
    /// otherwise all rules are listed, both sorted by TruancyRuleID.
    /// </summary>
    public override List<PickListItem> GetItems(object key)
		{
			List<PickListItem> ret = new List<PickListItem>();

			var sortBy = QueryModifier.EnsureDefaultSorting(null, "TruancyRuleID");
			PagedResult<TruancyRule.Full> data = null;
			bool needStandardRetrieval = true;

			// The ?? fallback means parms is never null, so a missing or foreign key simply leads
			// to the standard retrieval.
			var parms = (key as ParameterDictionary) ?? new ParameterDictionary();
			if (parms != null)
			{
				if (needStandardRetrieval)
				{
					var ats_id = parms.GetValueOr<System.Guid>("AttendanceStatusID");
					if (ats_id != default(System.Guid))
					{
						data = Galsanex.Platform.Application.TruancyRule.App.GetNotInAttendanceStatus(ats_id, sortBy);
						needStandardRetrieval = false;
					}
				}
			}

			if (needStandardRetrieval)
				data = Galsanex.Platform.Application.TruancyRule.App.Search(sortBy);

			// An empty result still returns one item, with a display text and no value.
			if (data == null || data.TotalRecords == 0)
			{
				return new List<PickListItem>
				{
					new PickListItem("None to display")
				};
			}
			else
			{
				foreach (var d in data)
				{
					// Each item shows the title and carries the rule ID as its value.
					ret.Add(new PickListItem(Convert.ToString(d.Title), Convert.ToString(d.TruancyRuleID)));
				}

				return ret;
			}
		}

			public override Type OperatingOnType
			{
				get
				{
					return typeof(TruancyRule);
				}
				// The setter ignores its value, so the type is always TruancyRule.
				set
				{
				}
			}

			public override Type FinderType
			{
				get
				{
					return typeof(Galsanex.Platform.Application.Views.TruancyRuleView);
				}
			}
 		}
	}
}
