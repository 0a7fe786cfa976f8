/*
 * Provides the request lookups, creation helpers and filtered searches. GetRequestSearchQuery
 * builds one deferred request query from the form, responsible-person, batch and status filters.
 * SearchRequestsFull pages that query directly. GetForPeople and GetForEnrollments join it on
 * ParentID to a person or enrollment query, then add the paid filter and the caller's paging,
 * sorts and searches. Each of these three opens its own data context and runs Apply inside it.
 * New(ParentID, ParentSystemClassID) feeds NewComposite, and UpdateComposite saves a composite
 * back through a plain request.
 */
using System;
using Galsanex.Common.Lib;
using System.Linq;
using Galsanex.Common.Lib.Linq;
using System.Web;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using System.Linq.Expressions;
using System.Data.Linq;
using Galsanex.Common.AuthNet.Lib;
using System.Xml.Serialization;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
	public partial class MultiPartFormRequest : GalsanexPlatformObject<MultiPartFormRequest, tw_MultiPartFormRequest>, IFilterable
	{
		public partial class App : GalsanexCrudApplicationLogic<MultiPartFormRequest, tw_MultiPartFormRequest, MultiPartFormRequest.Full, Guid, MultiPartFormRequest.App>
		{
			/// <summary>
			/// Each single-column lookup works the same way: one column filter is added to the
			/// modifier, or to a new one when null, and App.Search runs with it.
			/// </summary>
			public static PagedResult<Full> GetByMultiPartFormInstanceID(Guid MultiPartFormInstanceID, QueryModifier modifier = null)
			{
				// A passed-in modifier is changed in place, so the added column filter is still on
				// it after the call returns.
				if (modifier == null) { modifier = new QueryModifier(); }
				// The ID goes in as its string form with the type name "System.Guid" beside it,
				// and the filter matches the MultiPartFormInstanceID column against it.
				modifier.AddColumnFilter(new ColumnFilter("MultiPartFormInstanceID", "System.Guid", MultiPartFormInstanceID.ToString()));
				return App.Search(modifier);
			}
			public static MultiPartFormRequest NewWithMultiPartFormInstanceID(Guid MultiPartFormInstanceID)
			{
				// The instance ID reaches the new request through the parameter dictionary given
				// to App.New rather than through a property set afterward.
				return App.New(new ParameterDictionary().AddTo("MultiPartFormInstanceID", MultiPartFormInstanceID));
			}
			public static PagedResult<Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
			{
				if (modifier == null) { modifier = new QueryModifier(); }
				modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
				return App.Search(modifier);
			}
			public static PagedResult<Full> GetByParentSystemClassID(int ParentSystemClassID, QueryModifier modifier = null)
			{
				if (modifier == null) { modifier = new QueryModifier(); }
				// ParentSystemClassID is an int, so its filter carries "System.Int32" as the type
				// name instead of "System.Guid".
				modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", "System.Int32", ParentSystemClassID.ToString()));
				return App.Search(modifier);
			}
			public static PagedResult<Full> GetByResponsiblePersonID(Guid ResponsiblePersonID, QueryModifier modifier = null)
			{
				if (modifier == null) { modifier = new QueryModifier(); }
				modifier.AddColumnFilter(new ColumnFilter("ResponsiblePersonID", "System.Guid", ResponsiblePersonID.ToString()));
				return App.Search(modifier);
			}
			public static PagedResult<Full> GetByMultiPartFormRequestBatchID(Guid MultiPartFormRequestBatchID, QueryModifier modifier = null)
			{
				if (modifier == null) { modifier = new QueryModifier(); }
				modifier.AddColumnFilter(new ColumnFilter("MultiPartFormRequestBatchID", "System.Guid", MultiPartFormRequestBatchID.ToString()));
				return App.Search(modifier);
			}
			/// <summary>
			/// PaidFilter takes "Unpaid", "Paid", "NotRequired" or "PaidOrNotRequired", and any
			/// other value adds no condition. For example, a request with HasInvoice true and
			/// PaidInFull null matches "Unpaid" but not "Paid".
			/// </summary>
			public static PagedResult<MultiPartFormRequest.Full> SearchRequestsFull(QueryModifier modifier, string MPFInstanceStatus, string HasResponsiblePerson, Guid? MultiPartFormID, Guid? MultiPartFormRequestBatchID, string PaidFilter)
			{
				using (var ctx = NewDataContext)
				{
					// The status, person, form and batch filters are already on this query before
					// the paid condition is added below.
					var RFQuery = GetRequestSearchQuery(ctx, MPFInstanceStatus, HasResponsiblePerson, MultiPartFormID, MultiPartFormRequestBatchID);
					if (!string.IsNullOrEmpty(PaidFilter))
					{
						// A null HasInvoice or PaidInFull counts as false, so "Unpaid" means an
						// invoice exists and is not paid in full.
						if (PaidFilter == "Unpaid")
						{
							RFQuery = RFQuery.Where(x => (x.HasInvoice ?? false) && (x.PaidInFull ?? false) == false);
						}
						else if (PaidFilter == "Paid")
						{
							RFQuery = RFQuery.Where(x => (x.HasInvoice ?? false) && (x.PaidInFull ?? false) == true);
						}
						else if (PaidFilter == "NotRequired")
						{
							RFQuery = RFQuery.Where(x => (x.HasInvoice ?? false) == false);
						}
						else if (PaidFilter == "PaidOrNotRequired")
						{
							// This equals the union of "Paid" and "NotRequired": no invoice, or
							// paid in full. A row with PaidInFull true and no invoice also passes.
							RFQuery = RFQuery.Where(x => (x.HasInvoice ?? false) == false || (x.PaidInFull ?? false) == true);
						}
					}
					// Apply runs inside the using block because the query needs the open context.
					return RFQuery.Apply(ctx, modifier);
				}
			}
			/// <summary>
			/// The returned query is not yet run and is bound to ctx, so it must be executed before
			/// that context is disposed.
			/// </summary>
			public static IQueryable<MultiPartFormRequest.Full> GetRequestSearchQuery(PlatformDataContext ctx, string MPFInstanceStatus, string HasResponsiblePerson, Guid? MultiPartFormID, Guid? MultiPartFormRequestBatchID)
			{
				// search_query gets no modifier here, and the caller's modifier is applied later
				// by Apply.
				var query = search_query(ctx, null);

				// The comparison runs only when an ID is given, so a null MultiPartFormID leaves
				// requests for every form in the query.
				if (MultiPartFormID.HasValue)
					query = query.Where(x => x.MultiPartFormID == MultiPartFormID);

				// Unrecognised or empty filter values add no condition, here and for the status
				// and paid filters.
				if (!String.IsNullOrEmpty(HasResponsiblePerson))
				{
					if (HasResponsiblePerson == "Has")
						query = query.Where(x => x.ResponsiblePersonID != null);
					else if (HasResponsiblePerson == "DoesNotHave")
						query = query.Where(x => x.ResponsiblePersonID == null);
				}

				if(MultiPartFormRequestBatchID.HasValue)
				{
					// The lambda captures the parameter, so .Value is read when the query is
					// translated, after HasValue was checked.
					query = query.Where(x => x.MultiPartFormRequestBatchID == MultiPartFormRequestBatchID.Value);
				}

				if (!String.IsNullOrEmpty(MPFInstanceStatus))
				{
					// These checks are not exclusive: a completed request that has StartedOn set
					// also matches "Started".
					if (MPFInstanceStatus == "Completed")
						query = query.Where(x => x.CompletedOn != null);
					else if (MPFInstanceStatus == "Started")
						query = query.Where(x => x.StartedOn != null);
					else if (MPFInstanceStatus == "Not Completed")
						query = query.Where(x => x.CompletedOn == null);
					else if (MPFInstanceStatus == "Not Started")
						query = query.Where(x => x.StartedOn == null);
				}
				// Every condition added above combines with AND. For example, "Has" with
				// "Completed" keeps only requests that have a ResponsiblePersonID and a
				// CompletedOn.
				return query;
			}
			/// <summary>
			/// modifier must be non-null here, unlike in the single-column lookups, because its
			/// Sorts and Searches are read straight away. The role code, role type and HasUser
			/// filters go only to the person query.
			/// </summary>
			public static PagedResult<Person.Full> GetForPeople(QueryModifier modifier, string ApplicationRoleCode, Guid? ApplicationRoleTypeID, bool? HasUser, string MPFInstanceStatus, string HasResponsiblePerson, Guid? MultiPartFormID, Guid? MultiPartFormRequestBatchID, string PaidFilter)
			{
				using (var ctx = NewDataContext)
				{
					// Sorts and searches are held aside and cleared so the person query is built
					// without them. They are restored before Apply, so they act on the joined
					// rows, which also carry the request fields.
					var personSortsAndSearches = modifier.Sorts;
					var personSearches = modifier.Searches;
					modifier.Sorts = null;
					modifier.Searches = null;

					var personQuery = Person.App.BuildFullQuery(ctx, modifier, ApplicationRoleCode, ApplicationRoleTypeID, HasUser);
					// Both queries are built on the same ctx. LINQ to SQL can join queries only
					// when they come from one context.
					var rfQuery = GetRequestSearchQuery(ctx, MPFInstanceStatus, HasResponsiblePerson, MultiPartFormID, MultiPartFormRequestBatchID);

					// Inner join of person to request on ParentID: people without a matching
					// request are left out, and a person with several requests appears once per
					// request.
					var query = personQuery.Join(
							   rfQuery,
								 p => p.PersonID,
								 r => r.ParentID,
								 (p, r) => new Person.Full(p)
								 {
									 MultiPartFormRequestID = r.MultiPartFormRequestID,
									 PublicDisplayTitle = r.PublicDisplayTitle,
									 CompletedOn = r.CompletedOn,
									 StartedOn = r.StartedOn,
									 Description = r.Description,
									 ParentSystemClassTitle = r.ParentSystemClassTitle,
									 ResponsiblePersonTitle = r.ResponsiblePersonTitle,
									 MultiPartFormInstanceID = r.MultiPartFormInstanceID,
									 MultiPartFormTitle = r.MultiPartFormTitle,
									 PersonID = p.PersonID,
									 Firstname = p.Firstname,
									 Lastname = p.Lastname,
									 Name = p.Name,
									 Active = p.Active,
									 Company = p.Company,
									 Ethnicity = p.Ethnicity,
									 Gender = p.Gender,
									 HeardAboutDate = p.HeardAboutDate,
									 HeardAboutID = p.HeardAboutID,
									 HeardAboutOther = p.HeardAboutOther,
									 HeardAboutTitle = p.HeardAboutTitle,
									 MaidenName = p.MaidenName,
									 MiddleName = p.MiddleName,
									 NamePrefix = p.NamePrefix,
									 NameSuffix = p.NameSuffix,
									 Nickname = p.Nickname,
									 DateOfBirth = p.DateOfBirth,
									 Deceased = p.Deceased,
									 SearchName = p.SearchName,
									 Title = p.Title,
									 Website = p.Website,
									 DefaultAddressTitle = p.DefaultAddressTitle,
									 DefaultEmailAddressTitle = p.DefaultEmailAddressTitle,
									 DefaultPhoneNumberTitle = p.DefaultPhoneNumberTitle,
									 HasInvoice = r.HasInvoice,
									 PaidInFull = r.PaidInFull
								 });
					// The paid rules match those in SearchRequestsFull but act on HasInvoice and
					// PaidInFull as copied from the request into each joined row.
					if (!string.IsNullOrEmpty(PaidFilter))
					{
						if (PaidFilter == "Unpaid")
						{
							query = query.Where(x => (x.HasInvoice ?? false) && (x.PaidInFull ?? false) == false);
						}
						else if (PaidFilter == "Paid")
						{
							query = query.Where(x => (x.HasInvoice ?? false) && (x.PaidInFull ?? false) == true);
						}
						else if (PaidFilter == "NotRequired")
						{
							query = query.Where(x => (x.HasInvoice ?? false) == false);
						}
						else if (PaidFilter == "PaidOrNotRequired")
						{
							query = query.Where(x => (x.HasInvoice ?? false) == false || (x.PaidInFull ?? false) == true);
						}
					}

					// Putting these back leaves the caller's modifier as it came in once the
					// method returns normally.
					modifier.Sorts = personSortsAndSearches;
					modifier.Searches = personSearches;
					// Paging and counting happen here on the joined, paid-filtered rows, so
					// TotalRecords counts person-request pairs rather than people.
					return query.Apply(ctx, modifier);
				}
			}
			/// <summary>
			/// Returns null when no request exists for this batch and parent. If several match,
			/// FirstOrDefault takes one with no defined order.
			/// </summary>
			public static MultiPartFormRequest GetExisting(Guid MultiPartFormRequestBatchID, Guid ParentID)
			{
				using (var ctx = NewDataContext)
				{
					// The query runs at FirstOrDefault, inside the using block while ctx is open.
					// Its result is a new MultiPartFormRequest built from the row, with the batch
					// and parent IDs set again from that row.
					return ctx.tw_MultiPartFormRequests.Where(x => x.MultiPartFormRequestBatchID == MultiPartFormRequestBatchID && x.ParentID == ParentID)
						.Select(x => new MultiPartFormRequest(x) { MultiPartFormRequestBatchID = x.MultiPartFormRequestBatchID, ParentID = x.ParentID })
						.FirstOrDefault();
				}
			}

            /// <summary>A new request for this parent, as the other join objects' New(ParentID, ParentSystemClassID).</summary>
            public static MultiPartFormRequest New(Guid ParentID, Int32 ParentSystemClassID)
            {
                // Only ParentID and ParentSystemClassID change from the defaults that New() gives.
                MultiPartFormRequest request = New();
                request.ParentID = ParentID;
                request.ParentSystemClassID = ParentSystemClassID;
                return request;
            }

            /// <summary>
            /// The request is its own join, so the composite holds the one new request twice;
            /// nothing is saved here. From expands through the request's ExpandsTrait when it has one.
            /// </summary>
            public static Composite NewComposite(Guid ParentID, Int32 ParentSystemClassID, string From)
            {
                MultiPartFormRequest request = New(ParentID, ParentSystemClassID);
                // Target and Join are the same object, so a change made through either one shows
                // in both.
                Composite com = new Composite(request, request);
                // CreateOn returns null when the request carries no ExpandsTrait, and the
                // composite is then returned as built.
                var identifier = TraitAttribute.CreateOn<ExpandsTrait, MultiPartFormRequest>(com.Target);
                if (identifier != null)
                {
                    // The dictionary that Expand builds from From is applied onto the composite's
                    // values.
                    com.ApplyDictionary(identifier.Expand(From));
                }
                return com;
            }

            /// <summary>
            /// The enrollments with a request matching the filters, one row per request (joined on
            /// the request's ParentID), carrying the request's fields; the enrollment form of
            /// GetForPeople, with the same filters and the same handling of sorts and searches.
            /// </summary>
            public static PagedResult<Enrollment.Full> GetForEnrollments(QueryModifier modifier, string MPFInstanceStatus, string HasResponsiblePerson, Guid? MultiPartFormID, Guid? MultiPartFormRequestBatchID, string PaidFilter)
            {
                using (var ctx = NewDataContext)
                {
                    // modifier must be non-null, as in GetForPeople.
                    var sorts = modifier.Sorts;
                    var searches = modifier.Searches;
                    modifier.Sorts = null;
                    modifier.Searches = null;

                    // The enrollment query takes the modifier with sorts and searches cleared, so
                    // only its other settings shape this query.
                    var enrollmentQuery = Enrollment.App.search_query(ctx, modifier);
                    var rfQuery = GetRequestSearchQuery(ctx, MPFInstanceStatus, HasResponsiblePerson, MultiPartFormID, MultiPartFormRequestBatchID);

                    // This is an inner join of EnrollmentID to the request's ParentID, so
                    // enrollments without a matching request are left out. TermJoinProgramTitle
                    // joins the two titles with a space, so "Spring" and "Biology" give "Spring
                    // Biology".
                    var query = enrollmentQuery.Join(
                               rfQuery,
                               e => e.EnrollmentID,
                               r => r.ParentID,
                               (e, r) => new Enrollment.Full(e)
                               {
                                   MultiPartFormRequestID = r.MultiPartFormRequestID,
                                   PublicDisplayTitle = r.PublicDisplayTitle,
                                   CompletedOn = r.CompletedOn,
                                   StartedOn = r.StartedOn,
                                   Description = r.Description,
                                   ParentSystemClassTitle = r.ParentSystemClassTitle,
                                   ResponsiblePersonTitle = r.ResponsiblePersonTitle,
                                   MultiPartFormInstanceID = r.MultiPartFormInstanceID,
                                   MultiPartFormTitle = r.MultiPartFormTitle,
                                   HasInvoice = r.HasInvoice,
                                   PaidInFull = r.PaidInFull,
                                   EnrollmentID = e.EnrollmentID,
                                   EnrollmentDate = e.EnrollmentDate,
                                   LeadID = e.LeadID,
                                   AdmissionID = e.AdmissionID,
                                   StudentID = e.StudentID,
                                   AdmissionTitle = e.AdmissionTitle,
                                   AttendanceNotes = e.AttendanceNotes,
                                   AdmissionPersonTitle = e.AdmissionPersonTitle,
                                   GeneratedAttendanceNotes = e.GeneratedAttendanceNotes,
                                   AutoRegister = e.AutoRegister,
                                   CreditTypeID = e.CreditTypeID,
                                   CreditTypeTitle = e.CreditTypeTitle,
                                   SchoolDistrictID = e.SchoolDistrictID,
                                   SchoolDistrictTitle = e.SchoolDistrictTitle,
                                   TermJoinProgramID = e.TermJoinProgramID,
                                   TermJoinProgramTitle = e.TermTitle + " " + e.ProgramTitle,
                                   TermTitle = e.TermTitle,
                                   TermID = e.TermID,
                                   ProgramTitle = e.ProgramTitle,
                                   ProgramID = e.ProgramID,
                                   ProgramOrder = e.ProgramOrder,
                                   Created = e.Created,
                                   CreatedBy = e.CreatedBy,
                                   Modified = e.Modified,
                                   ModifiedBy = e.ModifiedBy,
                                   TranscriptNotes = e.TranscriptNotes,
                                   SearchName = e.SearchName
                               });
                    // This chain has no empty check, but a null or empty PaidFilter matches none
                    // of the four values, so it adds no condition, as in the other two searches.
                    if (PaidFilter == "Unpaid")
                        query = query.Where(x => (x.HasInvoice ?? false) && (x.PaidInFull ?? false) == false);
                    else if (PaidFilter == "Paid")
                        query = query.Where(x => (x.HasInvoice ?? false) && (x.PaidInFull ?? false) == true);
                    else if (PaidFilter == "NotRequired")
                        query = query.Where(x => (x.HasInvoice ?? false) == false);
                    else if (PaidFilter == "PaidOrNotRequired")
                        query = query.Where(x => (x.HasInvoice ?? false) == false || (x.PaidInFull ?? false) == true);

                    // Sorts and searches are restored so that Apply uses them on the joined rows,
                    // which hold both enrollment and request fields.
                    modifier.Sorts = sorts;
                    modifier.Searches = searches;
                    // Apply runs inside the using block because both joined queries are bound to
                    // ctx.
                    return query.Apply(ctx, modifier);
                }
            }

            /// <summary>Saves the request the flat composite describes.</summary>
            public static ValidationResultCollection UpdateComposite(Composite obj)
            {
                // The composite's values are copied onto a fresh request, and Update saves that
                // request, not com.Target or com.Join.
                MultiPartFormRequest request = new MultiPartFormRequest();
                request.CopyProperties(obj);
                return Update(request);
            }
		}
	}
}
