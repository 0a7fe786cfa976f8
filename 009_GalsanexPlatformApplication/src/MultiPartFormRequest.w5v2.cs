using System;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public partial class MultiPartFormRequest
    {
        public partial class App
        {
            /// <summary>A new request for this parent, as the other join objects' New(ParentID, ParentSystemClassID).</summary>
            public static MultiPartFormRequest New(Guid ParentID, Int32 ParentSystemClassID)
            {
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
                Composite com = new Composite(request, request);
                var identifier = TraitAttribute.CreateOn<ExpandsTrait, MultiPartFormRequest>(com.Target);
                if (identifier != null)
                {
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
                    var sorts = modifier.Sorts;
                    var searches = modifier.Searches;
                    modifier.Sorts = null;
                    modifier.Searches = null;

                    var enrollmentQuery = Enrollment.App.search_query(ctx, modifier);
                    var rfQuery = GetRequestSearchQuery(ctx, MPFInstanceStatus, HasResponsiblePerson, MultiPartFormID, MultiPartFormRequestBatchID);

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
                    if (PaidFilter == "Unpaid")
                        query = query.Where(x => (x.HasInvoice ?? false) && (x.PaidInFull ?? false) == false);
                    else if (PaidFilter == "Paid")
                        query = query.Where(x => (x.HasInvoice ?? false) && (x.PaidInFull ?? false) == true);
                    else if (PaidFilter == "NotRequired")
                        query = query.Where(x => (x.HasInvoice ?? false) == false);
                    else if (PaidFilter == "PaidOrNotRequired")
                        query = query.Where(x => x.HasInvoice == false || (x.PaidInFull ?? false) == true);

                    modifier.Sorts = sorts;
                    modifier.Searches = searches;
                    return query.Apply(ctx, modifier);
                }
            }

            /// <summary>Saves the request the flat composite describes.</summary>
            public static ValidationResultCollection UpdateComposite(Composite obj)
            {
                MultiPartFormRequest request = new MultiPartFormRequest();
                request.CopyProperties(obj);
                return Update(request);
            }
        }
    }
}
