/*
 * Lookup and maintenance logic for terms. Each static query opens its own PlatformDataContext and
 * mostly starts from search_query, so results come back as Term.Full with joined fields. Several
 * lookups filter by the signed-in person's teacher or student links. UpdateNewFull saves a term,
 * its assessment period and its program links inside one read-committed scope, which is completed
 * only when the collected result is successful. Validates and CascadingDelete plug into saves and
 * deletes, Full carries display and deep-copy fields, and TermPickList feeds drop-downs; term
 * dates are text and are often compared as strings.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using System.Linq.Expressions;

using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Helpers;
using System.Transactions;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application
{
	public partial class Term
	{
		public partial class App : GalsanexCrudApplicationLogic<Term, tw_Term, Term.Full, Guid, Term.App>
		{
			/// <summary>
			/// The terms holding a course taught by (a teacher row of) the signed-in person, by title;
			/// empty when nobody is signed in.
			/// </summary>
			public static List<Term> GetLoggedInTeacherHasTaughtIn()
			{
				var person = Person.App.GetLoggedInPerson();
				if (person == null) return new List<Term>();

				using (var ctx = NewDataContext)
				{
					// The inner Join/Where/Select yields the course IDs taught through any teacher
					// row whose PersonID is this person. A term qualifies when any course in that
					// set has its TermID. The whole expression stays an IQueryable, so the
					// database evaluates it as one query.
					return ctx.tw_Terms.Where(t => ctx.tw_Courses
											.Where(c => ctx.tw_CourseJoinTeachers
												.Join(ctx.tw_Teachers, cjt => cjt.TeacherID, te => te.TeacherID, (cjt, te) => new { cjt, te })
												.Where(h => h.te.PersonID == person.PersonID)
												.Select(h => h.cjt.CourseID)
												.Contains(c.CourseID))
											.Any(c => c.TermID == t.TermID)).OrderBy(t => t.Title).Select(t => new Term(t)).ToList();
				}
			}

			#region Native methods
		    public static PagedResult<Term.Full> GetNotInProgram(Guid ProgramID, QueryModifier modifier = null)
		    {
                using (var ctx = NewDataContext)
                {
                    var table = TermJoinProgram.App.table(ctx);

                    // The join rows for ProgramID become a NOT IN style subquery, so a term joined
                    // to that program even once is left out. Apply then sorts and pages by the
                    // modifier.
                    var result = search_query(ctx, modifier).Where(a => !table.Where(b => b.ProgramID == ProgramID).Select(b => b.TermID).Contains(a.TermID));

		            return result.Apply(ctx, modifier);
                }
		    }

			public static PagedResult<Term.Full> GetBySuperTermID(Guid SuperTermID, QueryModifier modifier = null)
			{
				// AddColumnFilter is called on the modifier object passed in, not on a copy, so a
				// caller reusing that modifier keeps the SuperTermID filter.
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("SuperTermID", typeof(System.Guid).ToString(), SuperTermID.ToString()));

				return Term.App.Search(modifier);
			}

			public static Term NewWithSuperTermID(Guid SuperTermID)
			{
				// SuperTermID is preset through the parameter dictionary, so the new term starts
				// inside that academic year.
				var obj = New(new ParameterDictionary().AddTo("SuperTermID", SuperTermID));
				return obj;
			}

			public override Dictionary<string, Expression<Func<tw_Term, object>>> AdditionalSelections(DataContext Context)
			{
				var result = new Dictionary<string, Expression<Func<tw_Term, object>>>();

				// The key matches Full.EnrollmentCount. It counts enrollments through every
				// term/program join of the term, summed across all programs.
				result.Add("EnrollmentCount", t =>
					Context.GetTable<tw_Enrollment>().Where(e =>
						e.tw_TermJoinProgram.TermID == t.TermID).Count());

				return result;
			}

			public static List<Term.Full> GetBySuperTermAndProgram(Guid SuperTermID, Guid ProgramID)
			{
				using (PlatformDataContext ctx = NewDataContext)
				{
					// A term must both be joined to ProgramID and belong to SuperTermID. The cast
					// to Guid? lets the parameter compare against the nullable column.
					var superTermTermIds = App.search_query(ctx)
											.Where(t =>
											ctx.tw_TermJoinPrograms.Where(p => p.ProgramID == ProgramID)
											.Select(p => p.TermID).Contains(t.TermID)
											&& t.SuperTermID == (Guid?)SuperTermID);

					return superTermTermIds.OrderBy(x => x.BeginDate).ToList();
				}
			}

			/// <summary>
			/// The terms of the super term that the logged-in person is enrolled in as a student,
			/// by begin date; empty when no one is logged in.
			/// </summary>
			public static List<Term.Full> GetForLoggedInStudent(Guid SuperTermID)
			{
				var person = Person.App.GetLoggedInPerson();
				if (person == null)
					return new List<Term.Full>();
				using (PlatformDataContext ctx = NewDataContext)
				{
					// This is not executed here. It is composed into the query below as a
					// subquery, so only one round trip is made.
					var termIds = from e in ctx.tw_Enrollments
								  where e.tw_Admission.tw_Student.PersonID == person.PersonID
								  select e.tw_TermJoinProgram.TermID;
					return App.search_query(ctx)
						.Where(t => termIds.Contains(t.TermID) && t.SuperTermID == (Guid?)SuperTermID)
						.OrderBy(x => x.BeginDate).ToList();
				}
			}

			public static Term.Full GetActiveForLoggedInStudent(Guid SuperTermID)
			{
				// GetForLoggedInStudent returns an empty list, never null, when nobody is signed
				// in, so that case also ends in the final null return.
				var terms = GetForLoggedInStudent(SuperTermID);
				if (terms != null && terms.Count > 0)
				{
					// The check is done in memory as a text comparison. It follows date order only
					// while "now" and the stored dates share one sortable format.
					var now = ClientSettingsHelper.ClientNow().ToProperString();
					// A term counts as current when now lies between its begin and end inclusive.
					// If several overlap, the one that began earliest wins.
					var currents = terms.Where(x => string.Compare(now, x.BeginDate) >= 0 && string.Compare(now, x.EndDate) <= 0);
					if (currents.Count() > 0)
					{
						return currents.OrderBy(x => x.BeginDate).FirstOrDefault();
					}
					else
					{
						// With no current term, the most recently ended term is preferred. Only
						// when none has ended does the earliest upcoming term get returned.
						Term.Full pastTerm =
							terms.Where(x => string.Compare(now, x.EndDate) > 0)
							.OrderByDescending(x => x.EndDate).FirstOrDefault();
						if (pastTerm != null) return pastTerm;

						Term.Full futureTerm =
							terms.Where(x => string.Compare(now, x.BeginDate) < 0)
							.OrderBy(x => x.BeginDate).FirstOrDefault();

						return futureTerm;
					}
				}
				else return null;
			}

			public static Term GetCurrentTermWithException()
			{
				// The current term is read from client settings. Both an unset value and an ID
				// with no matching term throw, so callers never receive null.
				Guid? termID = ClientSettingBase<Guid?, CurrentTerm>.GetOtherOrValue();
				if (!termID.HasValue)
				{
					throw new Exception("The Current Term is not set in Client Settings!");
				}

				var term = App.Get(termID.Value);
				if (term == null)
				{
					throw new Exception("The Current Term indicated in Client Settings does not exist!");
				}

				return term;
			}
			#endregion

			public static ValidationResultCollection UpdateNewFull(Guid PrimaryKeyID, ParameterDictionary Changes)
			{
				var result = ValidationResultCollection.Success;
				using (TransactionScope ts = TransactionHelper.NewReadCommitted())
				{
					// Once this update fails, returning disposes the scope without Complete, so
					// nothing in this call is kept.
					result += App.Update(PrimaryKeyID, Changes);
					if (!result.WasSuccessful) return result;

					// Changes carries a nested dictionary under "AssessmentPeriod". Its values are
					// applied onto a new AssessmentPeriod that is tied to this term by TermID.
					var d = Changes.GetValueOr<Dictionary<string, object>>("AssessmentPeriod", null);
					var period = new AssessmentPeriod();
					period.ApplyDictionary(d);
                    period.TermID = PrimaryKeyID;
                    // Due dates arrive in the client's timezone and are normalized before saving.
                    // The associate date is converted only when it is set.
                    period.AssessmentDueDate = ClientSettingsHelper.NormalizeFromClientTimezone(period.AssessmentDueDate);
                    if (period.AssociateDueDate.HasValue)
                        period.AssociateDueDate = ClientSettingsHelper.NormalizeFromClientTimezone(period.AssociateDueDate.Value);
					var periodResult = AssessmentPeriod.App.Update(period);
					if (!periodResult.WasSuccessful)
					{
						// Period errors are folded into one message joined by HTML line breaks.
						// Each is prefixed with its readable property name when it names a
						// property.
						var resultMessage = string.Join(",<br/>", periodResult.ExceptionsWarningsAndFatals.Select(x => {
							if (!string.IsNullOrEmpty(x.PropertyCode)) return string.Format("{0}: {1}", TextHelper.GetNicePropertyName(x.PropertyCode), x.Message);
							else return x.Message;
						}));

						result.AddResult("AssessmentPeriod", "Error(s) occurred saving the Assessment Period: " + resultMessage);
					}

					var d2 = new ParameterDictionary(Changes.GetValueOr<Dictionary<string, object>>("Program", null));
					var ProgramID = d2.GetValueOr<Guid?>("ProgramID", null);
                    var ProgramGroupID = d2.GetValueOr<Guid?>("ProgramGroupID", null);

                    // A nested "Program" dictionary must supply a ProgramID, a ProgramGroupID, or
                    // both.
                    if (!ProgramID.HasValue && !ProgramGroupID.HasValue)
                    {
                        result.AddResult("Program", "Please select a Program or Program Group.");
                    }
						
					// Any period or program error stops here, before any program link is added.
					// The scope then ends without Complete, which also drops the term update.
					if (!result.WasSuccessful) return result;

                    // When both are given, the term is linked to the group and to the single
                    // program.
                    if (ProgramGroupID.HasValue)
                        TermJoinProgram.App.AddProgramGroupToTerm(PrimaryKeyID, ProgramGroupID.Value);

                    if (ProgramID.HasValue)
					    TermJoinProgram.App.AddProgramToTerm(PrimaryKeyID, ProgramID.Value);

					if (result.WasSuccessful) ts.Complete();
				}

				return result;
			}

			public static Term GetByTitleOrAbbreviation(string TitleOrAbbreviation)
			{
				using (PlatformDataContext ctx = NewDataContext)
				{
					// An exact Title match wins. Code is tried only when no title matches, and a
					// duplicate takes whichever row the database returns first.
					Term obj = ctx.tw_Terms.Where(x => x.Title == TitleOrAbbreviation).Select(x => new Term(x)).FirstOrDefault();
					if (obj != null) return obj;

					obj = ctx.tw_Terms.Where(x => x.Code == TitleOrAbbreviation).Select(x => new Term(x)).FirstOrDefault();
					return obj;
				}
			}

			public static List<Term> GetByDate(DateTime Date)
			{                
				using (PlatformDataContext ctx = NewDataContext)
				{
					// The stored text dates are converted inside the query. Both bounds are
					// inclusive, so a term ending on Date still matches.
					IQueryable<Term> Query = ctx.tw_Terms.
					Where(t => Convert.ToDateTime(t.BeginDate) <= Date && Convert.ToDateTime(t.EndDate) >= Date).
					Select(t => new Term(t));

					List<Term> result = Query.ToList();
					return result;
				}
			}

			public static List<Term> GetRange(Guid? StartTermID, Guid? EndTermID)
			{
				var terms = Search();
				// With neither bound set, every term is returned in search order, not sorted by
				// begin date.
				if (StartTermID == null && EndTermID == null) return terms.Select(x => (Term)x).ToList();

				List<Term> list = new List<Term>();
				// With no start ID, collecting begins at the earliest term. Walking terms A, B, C,
				// D by begin date with start B and end C: B is added and sets start, C matches the
				// end, is added, and the loop stops, giving [B, C].
				bool start = StartTermID == null;
				foreach (var term in terms.OrderBy(x => x.BeginDate))
				{
					if (StartTermID != null && term.TermID == StartTermID)
					{
						list.Add(term);
						start = true;
						// When start and end are the same term, only that term is returned.
						if (StartTermID == EndTermID) break;
					}
					else if (EndTermID != null && term.TermID == EndTermID)
					{
						if (StartTermID != EndTermID) list.Add(term);
						break;
					}
					else if (start) list.Add(term);
				}

				return list;
			}

			public static PagedResult<Term.Full> SearchInDateRange(DateTime? BeginDate, DateTime? EndDate = null)
			{
				using (PlatformDataContext ctx = NewDataContext)
				{
					var terms = search_query(ctx);
					// Only a begin bound keeps terms ending after it, and only an end bound keeps
					// terms beginning before it. Both bounds keep terms overlapping the range with
					// strict comparisons, and no bounds leave every term in.
					if (BeginDate != null && EndDate == null) terms = terms.Where(t => Convert.ToDateTime(t.EndDate) > BeginDate);
					else if (BeginDate == null && EndDate != null) terms = terms.Where(t => Convert.ToDateTime(t.BeginDate) < EndDate);
					if (BeginDate != null && EndDate != null) terms = terms.Where(t => BeginDate < Convert.ToDateTime(t.EndDate) && EndDate > Convert.ToDateTime(t.BeginDate));

					// Results come newest end date first. A null modifier is passed to Apply.
					return terms.OrderByDescending(x => x.EndDate).Apply(ctx, null);
				}
			}

			public static PagedResult<Full> GetBySuperTermIDForDeepCopy(Guid SuperTermID, QueryModifier modifier = null)
			{
				var terms = App.GetBySuperTermID(SuperTermID, null);
				if (terms != null)
				{
					foreach (var term in terms)
					{
						// Each returned term's dates move forward one year less one day, or less
						// two days when the target year is a leap year. The terms are only altered
						// in memory and are not saved here.
						var beginDate = term.BeginDate.ToDateTime();
						var oneYearAfterBeginDate = beginDate.AddYears(1);
						var leapDayBuffer = System.DateTime.IsLeapYear(oneYearAfterBeginDate.Year) ? -2 : -1;

						var nextBeginDate = beginDate.AddYears(1).AddDays(leapDayBuffer).ToProperString();

						var endDate = term.EndDate.ToDateTime();
						var oneYearAfterEndDate = endDate.AddYears(1);
						var leapDayBuffer1 = System.DateTime.IsLeapYear(oneYearAfterEndDate.Year) ? -2 : -1;

						var nextEndDate = endDate.AddYears(1).AddDays(leapDayBuffer1).ToProperString();

						term.BeginDate = nextBeginDate;
						term.EndDate = nextEndDate;

						// The untouched title is kept so the copy can still show where it came
						// from.
						term.OriginalTitleForDeepCopy = term.Title;
						var title = term.Title;
						// Every four-digit run becomes "20XX", so "1234" reads "20XX". Only when
						// no such run exists are two-digit runs replaced, so "12" reads "XX". Code
						// gets the same treatment below.
						title = Regex.Replace(title, @"\d{4}", "20XX");
						if (title == term.Title)
							title = Regex.Replace(title, @"\d{2}", "XX");
						term.Title = title;

						var code = term.Code;
						code = Regex.Replace(code, @"\d{4}", "20XX");
						if (code == term.Code)
							code = Regex.Replace(code, @"\d{2}", "XX");
						term.Code = code;
					}
				}

				return terms;
			}

			/// <summary>
			/// The terms the admission is enrolled in (through its enrollments' term/program joins).
			/// </summary>
			private static IQueryable<tw_Term> enrolled_terms(PlatformDataContext ctx, Guid AdmissionID)
			{
				// Distinct is needed because an admission enrolled in one term under several
				// programs would otherwise list that term once per enrollment.
				return (from e in ctx.tw_Enrollments
						join tjp in ctx.tw_TermJoinPrograms on e.TermJoinProgramID equals tjp.TermJoinProgramID
						join t in ctx.tw_Terms on tjp.TermID equals t.TermID
						where e.AdmissionID == AdmissionID
						select t).Distinct();
			}

			/// <summary>
			/// Of the admission's enrolled terms that have begun by the given date, the latest ones
			/// (every term beginning on that latest begin date): the terms a graduation, attrition or
			/// deferral on that date applies to. Term dates are yyyy-MM-dd text and compare as text.
			/// </summary>
			public static List<Term> GetLatestFor(Guid AdmissionID, string Date)
			{
				// The date is parsed and re-rendered through ToProperString so it matches the
				// stored text format for the string comparisons. A string that does not parse
				// throws FormatException.
				var date = Convert.ToDateTime(Date).ToProperString();
				using (var ctx = NewDataContext)
				{
					// The begun terms are loaded, then the latest begin date is found in memory.
					// If none has begun, the list is empty and so is the result.
					var begun = enrolled_terms(ctx, AdmissionID).Where(t => string.Compare(t.BeginDate, date) <= 0).ToList();
					var latest = begun.Select(t => t.BeginDate).OrderByDescending(d => d).FirstOrDefault();
					return begun.Where(t => t.BeginDate == latest).OrderBy(t => t.Title).Select(t => new Term(t)).ToList();
				}
			}

			/// <summary>
			/// The admission's enrolled terms whose begin and end dates cover the given date (a
			/// re-admission on that date applies to them).
			/// </summary>
			public static List<Term> GetByDateFor(Guid AdmissionID, string Date)
			{
				var date = Convert.ToDateTime(Date).ToProperString();
				using (var ctx = NewDataContext)
				{
					// ToList comes before ordering, so sorting by Title and building Term objects
					// happen in memory.
					return enrolled_terms(ctx, AdmissionID)
						.Where(t => string.Compare(t.BeginDate, date) <= 0 && string.Compare(t.EndDate, date) >= 0)
						.ToList().OrderBy(t => t.Title).Select(t => new Term(t)).ToList();
				}
			}
		}

		public class SystemFilters
		{
		}

		public class Validates : Galsanex.Common.Lib.Application.Validates
		{
			public override ValidationResultCollection Validate()
			{
				ValidationResultCollection result = ValidationResultCollection.Success;

				var child = this.This as Term;
				// The order check runs only when both dates are present. Equal begin and end dates
				// are rejected as well.
				if (!string.IsNullOrEmpty(child.BeginDate) && !string.IsNullOrEmpty(child.EndDate))
				{
					if (string.Compare(child.BeginDate, child.EndDate) >= 0)
						result.AddResult("EndDate", "The Term's End Date cannot be on or before the Begin Date.");
				}

				return result;
			}
		}
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
                // Deleting is a two-step exchange. Unconfirmed, the method returns a Confirm
                // result counting the term/program joins to be removed. Confirmed, it deletes
                // those joins. Admissions or courses pointing at the term add an exception
                // instead.
                var result = ValidationResultCollection.Success;
                
                var term = to_delete as Term;
                if (term == null) return result;
				using (var ts = TransactionHelper.NewReadCommitted())
				{
					string message = "";
					int i = 0;
                	var termJoinPrograms = TermJoinProgram.App.GetByTermID(term.TermID);
					if (termJoinPrograms != null && termJoinPrograms.TotalRecords > 0)
					{
						if (Confirmed)
						{
							foreach (TermJoinProgram.Full tjp in termJoinPrograms)
							{
								// Each join is deleted with its own confirmed flag set. Those
								// deletions run inside this scope.
								result += TermJoinProgram.App.Delete(tjp.TermJoinProgramID, true);
							}
						}
						else 
						{
							i = termJoinPrograms.TotalRecords ?? 0;
							if (i > 0) message += string.Format("<b>{0}</b> Term Join Programs will also be deleted.<br/>", i);
						}
					}

					var admissions = Admission.App.GetByAdmittedTermID(term.TermID);
					if (admissions != null && admissions.TotalRecords > 0) 
						result += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Admissions are using this Terms for Admitted Term", admissions.TotalRecords));

					var courses = Course.App.GetByTermID(term.TermID);
					if (courses != null && courses.TotalRecords > 0) 
						result += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Courses are using this Terms for Term", courses.TotalRecords));

					// The confirmation prompt is added only when nothing blocks the delete, so a
					// blocking exception is never mixed with a "sure?" question.
					if (!string.IsNullOrEmpty(message) && result.WasSuccessful)
						result.AddResult(new ValidationResult
						{
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm,
							Message = "Are you sure you want to delete this record?<br/><br/>" + message
						});

					// Complete is reached only when the result is successful, so work enlisted in
					// the scope is kept only then.
					if (result.WasSuccessful) ts.Complete();

					return result;
				}
			}

		}

		#region Upgradable Classes
		[XmlType("TermFull", Namespace = "https://www.jalmevo.com/schemas/TermFull")]
		public class Full : Term, IExtend<Term, Full>
		{
			public Full() { }
			public Full(object obj) { ApplicationCommon.Apply(this, new object[] { obj }); }
			public Full(object[] args) { ApplicationCommon.Apply(this, args); }

			/// <summary>
			/// SuperTermTitle is filled from the SuperTerm foreign key declared on SuperTermID.
			/// </summary>
			[DataField]
			[NiceName("Academic Year")]
			public string SuperTermTitle { get; set; }
			public int? EnrollmentCount { get; set; }
			public List<Course.Full> Courses { get; set; }

			public List<AssessmentPeriod.Full> AssessmentPeriods { get; set; }

			public int Order { get; set; }

			public string SchoolName { get; set; }

			public bool IsOutside { get; set; }

			/// <summary>
			/// GetBySuperTermIDForDeepCopy sets this to the title before placeholders replace its
			/// digits.
			/// </summary>
			public string OriginalTitleForDeepCopy { get; set; }
		}
		public class TermPickList : PickList
		{
			public override List<PickListItem> GetItems(object key)
			{
				var result = new List<PickListItem>();
				// The search is sorted by Title, but the list below is re-sorted so the
				// latest-beginning terms come first.
				var modifier = QueryModifier.EnsureDefaultSorting(null, "Title");

				PagedResult<Term.Full> terms = null;
				var AlsoIncludable = true;

				if (AlsoIncludable) terms = Term.App.Search(modifier);

				// With no terms, a single "None to display" item with a null value is returned
				// instead of an empty list.
				if (terms == null || terms.TotalRecords == 0) return new List<PickListItem> { new PickListItem("None to display", null) };

				foreach (var term in terms.OrderByDescending(x => x.BeginDate))
				{
					result.Add(new PickListItem(BuildTitle(term), term.TermID.ToString()));
				}

				return result;
			}

			public static string BuildTitle(Term.Full obj)
			{
				// For example, code "T1", title "Term One" and academic year "Year A" give "T1:
				// Term One (Year A)". The year part is left off when it is empty or equals the
				// text built so far.
				var stInfo = string.IsNullOrEmpty(obj.Code) ? obj.Title : string.Format("{0}: {1}", obj.Code, obj.Title);

				if (!string.IsNullOrEmpty(obj.SuperTermTitle) && obj.SuperTermTitle != stInfo)
					stInfo = string.Format("{0} ({1})", stInfo, obj.SuperTermTitle);

				return stInfo;
			}

			public override Type OperatingOnType
			{
				get
				{
					return typeof(Term);
				}
				// Assignments are ignored; the type is always Term.
				set { }
			}

			public override Type FinderType
			{
				get { return typeof(Views.TermView); }
			}
		}
		#endregion
	}
}
