/*
 * Nested types of the Enrollment partial class: system filters that turn a parameter dictionary
 * into a queryable set of enrollment IDs, a cascading-delete check run before an enrollment is
 * removed, an extended Full shape carrying display titles and related IDs, and a pick list of
 * enrollments. The filters build LINQ to SQL queries over the DataContext they are given, so
 * nothing runs until the caller enumerates the result. The delete check works in two passes:
 * without confirmation it only counts dependent registrations and returns a Confirm-level message,
 * and with confirmation it deletes them inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using System.Xml.Serialization;
using System.Linq.Expressions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Transactions;

namespace Galsanex.Platform.Application
{
    public partial class Enrollment : GalsanexPlatformObject<Enrollment, Galsanex.Platform.Application.Data.tw_Enrollment>, IFilterable, Galsanex.Common.Lib.Application.ITitleExpression<Platform.Application.Data.tw_Enrollment>
    {
        #region Filtering
        public partial class SystemFilters
        {
            /// <summary>
            /// Of the inputs read below, StartProgramID and EndProgramID are not declared as
            /// parameters here, so they stay null unless the dictionary carries them anyway.
            /// </summary>
            [Galsanex.Common.Lib.SystemFilter(typeof(Enrollment), Title = "Enrollment Query", AdvancedUIViewName = typeof(Galsanex.Platform.Application.Views.PersonSystemFilters), AdvancedUICommand = "ENROLLMENTDEEPSEARCHFORENROLLMENT", TitleMethodType = typeof(Enrollment.SystemFilters), TitleMethodName = "EmitAdvancedEnrollmentSearchDescription")]
            [Galsanex.Common.Lib.Parameter("TermID", "Guid", Order = 20, PickListType = typeof(Term.TermPickList), IsRequired = false)]
            [Galsanex.Common.Lib.Parameter("ProgramChoice", "String", Order = 40, PickListType = typeof(ProgramChoicePickList), IsRequired = false)]
            [Galsanex.Common.Lib.Parameter("ProgramID", "Guid", Order = 45, PickListType = typeof(Program.ProgramPickList), IsRequired = false)]
            [Galsanex.Common.Lib.Parameter("ProgramGroupID", "Guid", Order = 50, PickListType = typeof(ProgramGroup.ProgramGroupPickList), IsRequired = false)]
            [Galsanex.Common.Lib.Parameter("IncludeStudents", "Boolean", Order = 70)]
            [Galsanex.Common.Lib.Parameter("StudentswhoCompletedTermandContinuedOn", "Boolean", Order = 90)]
            [Galsanex.Common.Lib.Parameter("StudentswhoGraduatedatendofTerm", "Boolean", Order = 90)]
            [Galsanex.Common.Lib.Parameter("StudentleftaftercompletingTermDidntGraduate", "Boolean", Order = 90)]
            [Galsanex.Common.Lib.Parameter("InmiddleoftheTerm", "Boolean", Order = 90)]
            public static IQueryable<Guid> EnrollmentDeepSearch(DataContext context, Galsanex.Common.Lib.ParameterDictionary Parameters)
            {
                // A missing TermID becomes null and is passed through as is, leaving the attrition
                // logic to decide what an absent term means.
                Guid? TermID = Parameters.GetValueOr<Nullable<Guid>>("TermID", null);
                
                // The four outcome flags each default to false when the caller leaves them unset.
                bool StudentswhoCompletedTermandContinuedOn = Parameters.GetValueOr<bool>("StudentswhoCompletedTermandContinuedOn", false); 
                bool StudentswhoGraduatedatendofTerm = Parameters.GetValueOr<bool>("StudentswhoGraduatedatendofTerm",false); 
                bool StudentleftaftercompletingTermDidntGraduate = Parameters.GetValueOr<bool>("StudentleftaftercompletingTermDidntGraduate", false);
                bool InmiddleoftheTerm = Parameters.GetValueOr<bool>("InmiddleoftheTerm", false);
                Guid? ProgramID = Parameters.GetValueOr<Nullable<Guid>>("ProgramID", null);
                Guid? ProgramGroupID = Parameters.GetValueOr<Nullable<Guid>>("ProgramGroupID", null);
                string ProgramChoice = Parameters.GetValueOr<string>("ProgramChoice", null);
                Guid? StartProgramID = Parameters.GetValueOr<Nullable<Guid>>("StartProgramID", null);
                Guid? EndProgramID = Parameters.GetValueOr<Nullable<Guid>>("EndProgramID", null);
                string Now = ClientSettings.ClientSettingsHelper.ClientNow().ToProperString();

                // The mode is fixed to "By Term"; the three nulls and the first five false values
                // are fixed arguments, and the four outcome flags go in the trailing group before
                // the last false.
                var attrition_logic = Enrollment.App.CreateSuperTermAndTermLogicForEnrollments(context, "By Term", TermID, null, null, ProgramChoice, ProgramID, ProgramGroupID, StartProgramID, EndProgramID, false, false, false, false, false, 
                                                                                                                                   StudentswhoCompletedTermandContinuedOn, StudentswhoGraduatedatendofTerm, StudentleftaftercompletingTermDidntGraduate, InmiddleoftheTerm, false);
                // The result is kept as a query, so the membership test on attrition_logic runs in
                // the same SQL when enumerated, and only IDs that exist in the enrollment table
                // are returned.
                var results = from e in context.GetTable<tw_Enrollment>() where attrition_logic.Contains(e.EnrollmentID) select e.EnrollmentID;
                return results;
            }

            [Galsanex.Common.Lib.SystemFilter(typeof(Enrollment),
                TitleMethodType = typeof(Person.App),
                TitleMethodName = "SetTaggedTitle",
                DescriptionTemplate = "Tagged With {TagID}")]
            [Galsanex.Common.Lib.Parameter("TagID", "Guid", Order = 0, PickListType = typeof(Tag.TagPickList))]
            [Galsanex.Common.Lib.Parameter("IncludeInactive", "Boolean", Order = 1)]
            public static IQueryable<Guid> TaggedWith(DataContext Context, Galsanex.Common.Lib.ParameterDictionary Parameters)
            {
                // A missing TagID yields null, and the method then returns null instead of an
                // empty query.
                Guid? TagID = Parameters.GetValueOr<Nullable<Guid>>("TagID", null);
                bool IncludeInactive = Parameters.GetValueOr<bool>("IncludeInactive", false);
                
                if (TagID != null)
                {
                   // Both branches join tag rows to enrollments on ParentID, so only tags attached
                   // to enrollments count; IncludeInactive true drops the Active test, and with no
                   // Distinct each matching tag-join row yields one ID.
                   return ((IncludeInactive == true)
                    ? from tagjoin in Context.GetTable<tw_TagJoin>()
                      join p in Context.GetTable<tw_Enrollment>() on tagjoin.ParentID equals p.EnrollmentID
                      where tagjoin.TagID == TagID.Value
                      select tagjoin.ParentID

                    : from tagjoin in Context.GetTable<tw_TagJoin>()
                      join p in Context.GetTable<tw_Enrollment>() on tagjoin.ParentID equals p.EnrollmentID
                      where (tagjoin.TagID == TagID.Value && tagjoin.Active == true)
                      select tagjoin.ParentID);
            
                }
               else 
			      return null;
            }

            /// <summary>
            /// Both parameters are optional to the UI, but the method itself requires at least one
            /// of them.
            /// </summary>
            [Galsanex.Common.Lib.SystemFilter(typeof(Enrollment))]
            [Galsanex.Common.Lib.Parameter("ProgramID", "Guid", Order = 3, PickListType = typeof(Program.ProgramPickList), IsRequired = false)]
            [Galsanex.Common.Lib.Parameter("ProgramGroupID", "Guid", Order = 4, PickListType = typeof(ProgramGroup.ProgramGroupPickList), IsRequired = false)]
            public static IQueryable<Guid> EnrolledInProgram(DataContext Context, Galsanex.Common.Lib.ParameterDictionary Parameters)
            {
                // Guid.Empty stands for an absent value here, unlike the nullable Guids used by
                // the other filters.
                Guid ProgramID = Parameters.GetValueOr<Guid>("ProgramID", Guid.Empty);
                Guid ProgramGroupID = Parameters.GetValueOr<Guid>("ProgramGroupID", Guid.Empty);

                // With neither value set the filter throws rather than returning every enrollment.
                if (ProgramGroupID == Guid.Empty && ProgramID == Guid.Empty)
                {
                    throw new Exception("A Program or Program Group MUST be provided to Enrolled In Program system filter.");
                }

                // When both are set the group wins and ProgramID is ignored.
                if (ProgramGroupID != Guid.Empty)
                {
                    // An enrollment matches if the program of its term-join-program is one of the
                    // group's programs; for example, a group joined to programs A and B returns
                    // enrollments whose term-join-program points at A or at B.
                    return from e in Context.GetTable<tw_Enrollment>()
                        where ((from pjp in Context.GetTable<tw_ProgramGroupJoinProgram>()
                                                                    where pjp.ProgramGroupID == ProgramGroupID
                                                                    select pjp.ProgramID).Contains(e.tw_TermJoinProgram.ProgramID))
                        select e.EnrollmentID;
                }
                else
                {
                    // Only enrollments whose term-join-program points exactly at ProgramID are
                    // returned.
                    return from e in Context.GetTable<tw_Enrollment>()
                       where (e.tw_TermJoinProgram.ProgramID == ProgramID)
                        select e.EnrollmentID;
                }
            }
        }
        #endregion

        #region CascadingDelete
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// The result is success unless completed assessments exist or a registration delete
            /// fails; unconfirmed calls add a Confirm warning listing what will go too.
            /// </summary>
            public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                Galsanex.Common.Lib.Validation.ValidationResultCollection errors = ValidationResultCollection.Success;

                // An object that is not an Enrollment passes with no checks.
                Enrollment e = to_delete as Enrollment;

                if (e == null)
                    return errors;

                // Registration deletes happen inside this scope, and Complete is only called when
                // all succeeded, so a failure part way leaves the earlier deletes uncommitted.
                using (TransactionScope ts = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
                {
                    string confirm = "";
                    int nbr_to_delete = 0;
                    
                    // Any registration tied to this enrollment that has a non-empty assessment
                    // period blocks the delete outright, confirmed or not.
                    List<RegistrationJoinAssessmentPeriod> AssessmentPeriodForSTRAndTDEnrollment = RegistrationJoinAssessmentPeriod.App.GetByEnrollmentIDAndNotEmpty(e.EnrollmentID);
                    if (AssessmentPeriodForSTRAndTDEnrollment != null && AssessmentPeriodForSTRAndTDEnrollment.Count > 0)
                    {
                        nbr_to_delete = AssessmentPeriodForSTRAndTDEnrollment.Count;
                        // The count and plural suffix follow the list size, e.g. 1 gives "1
                        // completed Assessment" and 3 gives "3 completed Assessments".
                        if (nbr_to_delete > 0)
                            errors += ValidationResult.Exception(string.Format("The enrollment has registrations with <b>{0}</b> completed Assessment{1} tied to it and cannot be deleted.", AssessmentPeriodForSTRAndTDEnrollment.Count, (AssessmentPeriodForSTRAndTDEnrollment.Count > 1 ? "s" : "")));
                    }

                    // Returning here skips the registration step entirely, so nothing is counted
                    // or deleted when assessments block the delete.
                    if (!errors.WasSuccessful)
                        return errors;                    

                    int nbr_related_deleted = 0;

                    var rs = Registration.App.GetByEnrollmentID(e.EnrollmentID, null);

                    if (rs != null && rs.TotalRecords > 0)
                    {
                        // Only a confirmed call deletes; each registration goes through the shared
                        // CRUD delete with its own confirmation flag set to true, and the loop
                        // stops at the first failure.
                        if (Confirmed)
                        {
                            foreach (var r in rs)
                            {
                                errors += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Registration, tw_Registration, Registration.Full, Guid, Registration.App>.Delete(r.RegistrationID, true);
                                if (!errors.WasSuccessful)
                                    return errors;
                            }
                        }
                        else
                        {
                            // An unconfirmed call deletes nothing and only records the count, e.g.
                            // 4 registrations give "4 Registrations will also be deleted."
                            nbr_related_deleted = rs.TotalRecords.Value;
                            if (nbr_related_deleted > 0)
                                confirm += string.Format("<b>{0}</b> Registrations will also be deleted.<br/>", nbr_related_deleted);
                        }

                    }

                    // The Confirm-level result carries the registration count so the user can
                    // repeat the delete with Confirmed set to true, which then performs the
                    // deletes above.
                    if (!string.IsNullOrEmpty(confirm) && errors.WasSuccessful)
                        errors.AddResult(new Galsanex.Common.Lib.Validation.ValidationResult()
                        {
                            ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Confirm,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + confirm
                        });

                    if (errors.WasSuccessful)
                        ts.Complete();

                    return errors;
                }
            }
        }
        #endregion

        #region Full
        /// <summary>
        /// The XML type name and namespace fix how this shape appears when serialized, apart from
        /// the base Enrollment type.
        /// </summary>
        [System.Xml.Serialization.XmlType("EnrollmentFull", Namespace = "https://www.schemas.example/schemas/EnrollmentFull")]
        public class Full : Enrollment, Galsanex.Common.Lib.Application.IExtend<Enrollment, Enrollment.Full>
        {
            public Full() { }

            /// <summary>
            /// Both object constructors hand the source to ApplicationCommon.Apply to fill this
            /// instance.
            /// </summary>
            public Full(object obj)
            {
                Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, obj);
            }

            public Full(object[] args)
            {
                Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, args);
            }

            /// <summary>
            /// Only the five title properties carry NiceName and DataField; the rest of the members
            /// below have no attributes.
            /// </summary>
            [Galsanex.Common.Admin.Views.NiceName("Admission")]
            [DataField()]
            public string AdmissionTitle { get; set; }
            [Galsanex.Common.Admin.Views.NiceName("Credit Type")]
            [DataField()]
            public string CreditTypeTitle { get; set; }
            [Galsanex.Common.Admin.Views.NiceName("School District")]
            [DataField()]
            public string SchoolDistrictTitle { get; set; }
            [Galsanex.Common.Admin.Views.NiceName("Term Join Program")]
            [DataField()]
            public string TermJoinProgramTitle { get; set; }
            [Galsanex.Common.Admin.Views.NiceName("Lead")]
            [DataField()]
            public string LeadTitle { get; set; }

            public bool HasNoAdmissions { get; set; }

            public bool HasOnlyLeftAdmissions { get; set; }

            public bool HideForm { get; set; }

            public string MPFStatus { get; set; }

            public string SearchName { get; set; }

            public string TermTitle { get; set; }

            public string ProgramTitle { get; set; }

            public string AdmissionPersonTitle { get; set; }

            public Nullable<Guid> StudentID { get; set; }

            public Nullable<Guid> PersonID { get; set; }

            public int ProgramOrder { get; set; }

            public Nullable<Guid> TermID { get; set; }

            public Nullable<Guid> ProgramID { get; set; }

            public Nullable<Guid> SuperTermID { get; set; }

            public Nullable<Guid> MultiPartFormRequestID { get; set; }
            public String CompletedOn { get; set; }
            public String StartedOn { get; set; }
            public string Description { get; set; }
            public string ParentSystemClassTitle { get; set; }
            public string PublicDisplayTitle { get; set; }
            public string ResponsiblePersonTitle { get; set; }
            public Nullable<Guid> MultiPartFormInstanceID { get; set; }
            public string MultiPartFormTitle { get; set; }
            public Nullable<Boolean> HasInvoice { get; set; }
            public Nullable<Boolean> PaidInFull { get; set; }

            public string SuperTermCode { get; set; }
            public string TermCode { get; set; }

            public bool HasSavedPDFFile { get; set; }
        }
        #endregion

        #region Pick List
        public class EnrollmentPickList : Galsanex.Common.Admin.Views.PickList
        {
            /// <summary>
            /// The key is read as a ParameterDictionary, and a fresh dictionary is used when it is
            /// anything else, including null.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> items = new List<PickListItem>();

                // With no modifier passed in, the search falls back to sorting on TranscriptNotes.
                Galsanex.Common.Lib.QueryModifier qm = Galsanex.Common.Lib.QueryModifier.EnsureDefaultSorting(null, "TranscriptNotes");
                PagedResult<Enrollment.Full> items2 = null;
                bool no_match = true;

                ParameterDictionary p = key as ParameterDictionary ?? new ParameterDictionary();

                if (no_match)
                {
                    items2 = Enrollment.App.Search(qm);
                }

                // A null or empty search result gives one placeholder item whose value is null, so
                // callers never receive an empty list.
                if (items2 == null || items2.TotalRecords == 0)
                {
                    return new List<PickListItem>()
                    {
                        new PickListItem("None to display", null)
                    };
                }

                foreach (Enrollment.Full enrollment in items2)
                {
                    // Each item shows the term-join-program title, or empty text when that title
                    // is null, and carries the enrollment ID as its value.
                    items.Add(new PickListItem((enrollment.TermJoinProgramTitle ?? "").ToString(), enrollment.EnrollmentID.ToString()));
                }

                return items;
            }

            /// <summary>
            /// The type is fixed to Enrollment; the setter accepts and discards any assigned value.
            /// </summary>
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(Enrollment);
                }
                set
                {
                }
            }

            /// <summary>
            /// EnrollmentView is returned as the finder for this pick list.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    return typeof(Galsanex.Platform.Application.Views.EnrollmentView);
                }
            }
        }
        #endregion

    }
}
