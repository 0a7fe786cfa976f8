using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;

using Microsoft.VisualBasic;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;

namespace Galsanex.Platform.Application
{
    public partial class Admission : GalsanexPlatformObject<Admission, tw_Admission>, IFilterable
    {
        public partial class App : GalsanexCrudApplicationLogic<Admission, tw_Admission, Full, Guid, App>
        {
            #region ForUI

            public static ValidationResultCollection AdmitLeadWithUpdateForUI(Guid LeadID, ParameterDictionary Changes)
            {
                // Every write below (the lead class, the student link, the admission insert and
                // the status move) commits only if Complete is reached. Any failed step leaves the
                // scope to dispose and roll all of them back.
                using (TransactionScope trans = TransactionHelper.NewReadCommitted())
                {
                    var lead = Lead.App.Get(LeadID);
                    if (lead == null)
                        throw new Exception("The lead indicated in AdmitInquiry does not exist!");

                    var result = ValidationResultCollection.Success;
                    String AdmissionTitle = null;

                    // The lead form posts the term under its own key. It is copied to the
                    // admission's key, or null when absent.
                    Changes["AdmittedTermID"] = Changes.GetValueOr<Guid?>("LeadAdmittedTermID", null);

                    //Write class change onto lead object now.

                    Guid? classOfID = Changes.GetValueOr<Guid?>("ClassOfID", null);
                    // A missing ClassOfID reads as null, which still passes this test and clears
                    // the lead's class. Only an empty Guid is ignored.
                    if (lead.ClassOfID != classOfID && classOfID != Guid.Empty)
                    {
                        lead.ClassOfID = classOfID;
                        result += Lead.App.Update(lead);
                    }


                    if (result.WasSuccessful)
                    {
                        //Link lead record to the Student that is submitted
                        Guid? StudentID = null;
                        result += Student.App.ReconcileStudentFromLead(LeadID, out StudentID);

                        // Stored even when reconciliation failed, so Changes always carries the
                        // key.
                        Changes["StudentID"] = StudentID;

                        if (result.WasSuccessful)
                        {
                            // StudentID.Value is only read after reconciliation succeeded, so the
                            // out value is expected to be set on that path.
                            lead.StudentID = StudentID.Value;
                            result += Lead.App.Update(lead);
                        }
                    }

                    //Update. This inserts the Admission.
                    Changes["TieToLeadID"] = lead.LeadID;
                    if (result.WasSuccessful)
                    {
                        // The id is generated here and placed in Changes as well, so the inserted
                        // admission carries this exact key.
                        Guid AdmissionID = Guid.NewGuid();
                        Changes["AdmissionID"] = AdmissionID;

                        result += UpdateNewForUI(AdmissionID, Changes);
                    }


                    if (result.WasSuccessful)
                    {
                        // The lead is re-read after the updates above so that its last phase and
                        // status reflect them.
                        var lfull = Lead.App.GetFull(lead.LeadID);
                        var elphase = new EnrollmentLeadPhase();
                        var lphase = LeadPhase.App.Search().FirstOrDefault(x => x.Code == elphase.UniqueCode);
                        // The status is moved only for leads whose last phase is the enrollment
                        // phase. Leads in any other phase keep their status.
                        if (lfull.LastLeadPhaseID == lphase.LeadPhaseID)
                        {
                            //See if this lead is in the right phase. The status 
                            //will change too ... 
                            var cstatus = new EnrollmentCompletedLeadStatus();
                            var lstatus = LeadStatus.App.GetByCode(cstatus.UniqueCode);
                            // A lead already in the enrollment-completed status is not moved
                            // again.
                            if (lfull.LastLeadStatusID != lstatus.LeadStatusID)
                            {
                                LeadStatus.App.MoveLeadIntoStatus(lfull.LeadID, lstatus.LeadStatusID, DateTime.UtcNow, null, null, false);
                            }
                        }
                    }

                    if (result.WasSuccessful)
                    {
                        trans.Complete();
                        result.Message = AdmissionTitle ?? "The Lead was admitted.";
                    }

                    // Returning without Complete discards every change made inside the scope.
                    return result;
                }
            }

            public static Full NewFull(Guid? StudentID)
            {
                var ret = new Full(New());
                if (StudentID.HasValue)
                {
                    ret.StudentID = StudentID.Value;
                    var sf = Student.App.GetFull(StudentID.Value);
                    ret.StudentTitle = sf.SearchName;
                }

                //Place in their admitted date timezone 
                var tz = ClientSettings.Timezone.GetValue() ?? TimeZoneInfo.Local;
                // "Now" is shown in the client's timezone, falling back to the server's local zone
                // when none is configured.
                ret.AdmittedDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, tz).ToProperString();

                //What the default status? Is it Admitted? 
                var admitted = MatriculationStatus.App.GetDefault();
                ret.MatriculationStatusID = admitted.MatriculationStatusID;
                ret.NewChoice = "Admit Now";
                ret.GraduationDate = null;
                ret.IncludeInRankings = true;

                // The working term, when set, becomes both the admitted term and the current term.
                var term = ClientSettings.WorkingTerm.GetValue();
                if (term.HasValue)
                {
                    ret.AdmittedTermID = term;
                    ret.TermID = term;
                }

                return ret;
            }

            /// <summary>
            /// Creates a new empty full record for a new admission record.
            /// </summary>
            /// <param name="LeadID"></param>
            /// <returns></returns>
            public static Full NewFullForLead(Guid LeadID)
            {
                var ret = new Full(New());

                //If the lead has no admitted term, but it has an admitted class then 
                //we need to place the lead in a term suitable for admission. 
                //In addition, the term that the lead comes in needs to be used. 
                var lead = Lead.App.Get(LeadID);
                ret.StudentTitle = $"{lead.Firstname} {lead.Lastname}";
                ret.LeadID = LeadID;

                ret.ProgramID = lead.ProgramID;
                ret.AdmittedProgramID = lead.ProgramID;

                if (lead.ClassOfID != null)
                    ret.ClassOfID = lead.ClassOfID.Value;

                //Get the terms in this program/super term and if they exist,
                //set it to the next upcoming Term search. Otherwise, we just 
                //leave it as is... 

                var specialities = Term.App.GetBySuperTermAndProgram(lead.SuperTermID, lead.ProgramID);
                // A null or empty term list leaves AdmittedTermID unset.
                if (specialities != null && specialities.Count > 0)
                {
                    //Get the earliest one
                    var specialty = specialities
                        .OrderBy(x => x.BeginDate)
                        .FirstOrDefault();

                    // Only the earliest term by begin date is considered. If it ended before
                    // today, the field stays null even when later terms exist. For example, a term
                    // that ended yesterday leaves AdmittedTermID empty.
                    ret.AdmittedTermID = specialty.EndDate.ToDateTime() >= DateTime.Now ? (Guid?)specialty.TermID : null;//Place the guy in the next term this program has. NO811: If the term has already ended, dont pre-populate the field
                }

                //Place in their admitted date timezone 
                var tz = ClientSettings.Timezone.GetValue() ?? TimeZoneInfo.Local;
                ret.AdmittedDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, tz).ToProperString();

                //What the default status? Is it Admitted? 
                var admitted = MatriculationStatus.App.GetDefault();
                ret.MatriculationStatusID = admitted.MatriculationStatusID;
                ret.NewChoice = "Admit Now";
                ret.GraduationDate = null;
                ret.IncludeInRankings = true;

                // Picture data is filled only when the lead has at least one picture.
                var picture = Picture.App.GetByParentID(lead.LeadID, null).FirstOrDefault();
                if (picture != null)
                {
                    ret.PictureData = Picture.App.GetFullURIDataSrc(lead.LeadID);
                }

                return ret;
            }

            //This creates the full record with the correct student information that should be
            //used to lay the record on the page.
            public static Full CreateNew(Guid? StudentID, Guid? InquiryID)
            {
                var result = ValidationResultCollection.Success;

                //If either value is passed, we must have an
                //entry for it to work on.
                Inquiry inquiry = null;
                Student student = null;
                Person student_person = null;

                // An InquiryID takes precedence over StudentID. It creates and saves a new Person
                // and Student from the inquiry's names.
                if (InquiryID.HasValue)
                {
                    inquiry = Inquiry.App.Get(InquiryID.Value);
                    if (inquiry != null)
                    {
                        student_person = Person.App.New();
                        student_person.Firstname = inquiry.Firstname;
                        student_person.Lastname = inquiry.Lastname;
                        result += Person.App.Update(student_person);

                        student = Student.App.NewWithPersonID(student_person.PersonID);
                        result += Student.App.Update(student);
                    }
                }
                else if (StudentID.HasValue)
                {
                    student = Student.App.Get(StudentID.Value);
                    student_person = Person.App.Get(student.PersonID);
                }

                var ret = new Full(New());

                // The student fields are filled whenever a student and its person were found or
                // created, on either the inquiry path or the StudentID path.
                if (student != null && student_person != null)
                {
                    ret.StudentID = student.StudentID;
                    ret.StudentTitle = Person.App.GetTitle(student_person);
                }

                //Place in their admitted date timezone 
                var tz = ClientSettings.Timezone.GetValue() ?? TimeZoneInfo.Local;
                ret.AdmittedDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, tz).ToProperString();

                //What the default status? Is it Admitted? 
                var admitted = MatriculationStatus.App.GetDefault();
                ret.MatriculationStatusID = admitted.MatriculationStatusID;
                ret.NewChoice = "Admit Now";
                ret.GraduationDate = null;
                ret.IncludeInRankings = true;

                if (inquiry != null)
                {
                    ret.AdmittedProgramID = inquiry.InquiryFor;
                }

                //Use what is left over, if possible and if it exists,
                //but "grand fatherize" the term in the system, so the 
                //front end can reflect the displayed options for override
                var term = ClientSettings.WorkingTerm.GetValue();
                if (term.HasValue)
                {
                    // An unknown working term is cleared from client settings so that later calls
                    // stop offering it.
                    if (Term.App.Get(term.Value) != null)
                        ret.AdmittedTermID = term;
                    else
                        ClientSettings.WorkingTerm.SetValue(null); //Bad id 
                }

                return ret;
            }



            #endregion

            #region Get Options To Display To Users (Dropdowns)

            /// <summary>
            /// Builds the display title of an admission
            /// </summary>
            public static String MakeTitle(Full full)
            {
                // A null record gives an empty title rather than throwing.
                if (full == null) return "";
                // For example: "Jane Doe: Biology - Fall".
                return $"{full.StudentTitle}: {full.AdmittedProgramTitle} - {full.AdmittedTermTitle}";
            }

            #endregion

            public class ConsolidatedShape
            {
                public Guid StudentID { get; set; }
                public List<ConsolidatedShapeRow> Rows { get; set; }
            }
            public class ConsolidatedShapeRow
            {
                public string OccurredOn { get; set; }
                public string BarColor { get; set; }
                public List<ConsolidatedShapeItem> Items { get; set; }
            }
            public class ConsolidatedShapeItem
            {
                public bool Placeholder { get; set; }
                public Guid AdmissionID { get; set; }
                public Guid AdmissionLogID { get; set; }

                public String Color { get; set; }
                public String Title { get; set; }
                public String TermTitle { get; set; }
                public String ProgramTitle { get; set; }
                public Boolean IsWithdrawn { get; set; }
                public Boolean IsGraduated { get; set; }
            }
        }



        public class SystemFilters
        {
            /// <summary>
            /// Admissions that have an enrollment in the given school year/term
            /// 
            /// Either SuperTerm or Term can be passed 
            /// </summary>
            /// <param name="Context"></param>
            /// <param name="Parameters"></param>
            /// <returns></returns>
            [SystemFilter(typeof(Admission))]
            [Parameter("SuperTermID", "Guid", PickListType = typeof(SuperTerm.SuperTermPickList), Order = 0, IsRequired = false, Title = "Academic Year")]
            [Parameter("TermID", "Guid", PickListType = typeof(Term.TermPickList), Order = 1, IsRequired = false)]
            public static IQueryable<Guid> TiedToEnrollmentIn(DataContext Context, ParameterDictionary Parameters)
            {
                // Missing parameters read as Guid.Empty. When both are given, SuperTermID wins and
                // TermID is ignored.
                Guid SuperTermID = Parameters.GetValueOr<Guid>("SuperTermID", Guid.Empty);
                Guid TermID = Parameters.GetValueOr<Guid>("TermID", Guid.Empty);

                if (SuperTermID != Guid.Empty)
                {
                    // Matches enrollments in any term of the academic year. An admission appears
                    // once per matching enrollment, so ids can repeat.
                    return Context.GetTable<tw_Enrollment>()
                        .Where(e => Context.GetTable<tw_Term>()
                            .Where(t => t.SuperTermID == SuperTermID)
                            .Select(t => t.TermID)
                            .Contains(e.tw_TermJoinProgram.TermID))
                        .Select(e => e.AdmissionID); //Any one that has an enrollment
                }
                else if (TermID != Guid.Empty)
                {
                    return Context.GetTable<tw_Enrollment>()
                        .Where(e => e.tw_TermJoinProgram.TermID == TermID)
                        .Select(e => e.AdmissionID); //Any one that has an enrollment
                }
                else
                {
                    // With neither parameter set, the filter cannot narrow anything and refuses to
                    // run.
                    throw new Exception("A School Year or Term MUST be provided to Tied to Enrollment system filter.");
                }
            }

            /// <summary>
            /// Admissions with a log entering or leaving the given matriculation status
            /// </summary>
            /// <param name="Context"></param>
            /// <param name="Parameters"></param>
            /// <returns></returns>
            [SystemFilter(typeof(Admission))]
            [Parameter("MatriculationStatusID", "Guid", PickListType = typeof(AdmissionsOnlyStatusPickList), Order = 0, IsRequired = true)]
            public static IQueryable<Guid> AdmissionsWithDetailStatus(DataContext Context, ParameterDictionary Parameters)
            {
                Guid? statusid = Parameters.GetValueOr<Guid?>("MatriculationStatusID", null);
                // With no status given, the filter returns null instead of an empty query.
                if (!statusid.HasValue)
                    return null;

                // A log matches whether the admission entered or left the status. An admission
                // appears once per matching log.
                return Context.GetTable<tw_AdmissionLog>()
                    .Where(ad => ad.MatriculationStatusID == statusid.Value || ad.LeftStatusID == statusid.Value)
                    .Select(ad => ad.AdmissionID);
            }
        }

    }
}
