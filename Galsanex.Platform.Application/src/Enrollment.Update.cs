/*
 * Updates an enrollment after filling in related keys, and builds a readable summary of an
 * advanced enrollment search. When no record exists for the key, the update looks for an
 * enrollment with the same student and term-program, and can also attach a lead that matches the
 * program and super-term. For an existing record, a supplied ProgramID is turned into the
 * TermJoinProgramID for the enrollment's term. The generic CRUD update and the metadata
 * reconciliation then run in one read-committed transaction, which commits only when both succeed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using System.Data.Linq.SqlClient;
using Galsanex.Common.Lib.Helpers;
using System.Data.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;
using System.Transactions;
using System.Linq.Expressions;

namespace Galsanex.Platform.Application
{
    public partial class Enrollment : GalsanexPlatformObject<Enrollment, Data.tw_Enrollment>, IFilterable, ITitleExpression<Data.tw_Enrollment>
    {
        #region App

        public partial class App : GalsanexCrudApplicationLogic<Enrollment, Data.tw_Enrollment, Full, Guid, App>
        {
            /// <summary>
            /// Changes is modified in place, gaining LeadID or TermJoinProgramID, before the base
            /// update reads it, so the caller sees the added keys afterwards.
            /// </summary>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                Enrollment.Full existing = GetFull(PrimaryKeyID);
                // A null from GetFull sends the call down the branch that checks for a duplicate
                // enrollment and a lead to link.
                if (existing == null)
                {
                    Guid? admissionId = Changes.GetValueOr<Guid?>("AdmissionID", null);
                    Guid? termJoinProgramID = Changes.GetValueOr<Guid?>("TermJoinProgramID", null);

                    // Both keys are required; if either is missing, Changes goes to the base
                    // update untouched.
                    if (admissionId.HasValue && termJoinProgramID.HasValue)
                    {
                        // A matching enrollment for the same student makes the call return success
                        // without writing anything and without opening a transaction.
                        var enrollment = App.GetExisting(admissionId.Value, termJoinProgramID.Value);
                        if (enrollment != null)
                            return ValidationResultCollection.Success;

                        var leads = Lead.App.GetByAdmissionID(admissionId.Value, null);

                        if (leads != null && leads.Count > 0)
                        {
                            var tjp = TermJoinProgram.App.Get(termJoinProgramID.Value);
                            var term = Term.App.Get(tjp.TermID);

                            // A lead can only be matched through the term's super-term, so terms
                            // without one never get a LeadID.
                            if (term.SuperTermID.HasValue)
                            {
                                // When several leads share the program and super-term, the first
                                // one in the returned list is used.
                                var lead = leads.Where(x => x.ProgramID == tjp.ProgramID && x.SuperTermID == term.SuperTermID.Value).FirstOrDefault();
                                if (lead != null)
                                {
                                    Changes["LeadID"] = lead.LeadID;
                                }
                            }
                        }
                    }

                }
                else
                {
                    // A TermJoinProgramID derived here overwrites any value the caller supplied
                    // for that key.
                    Guid? programId = Changes.GetValueOr<Guid?>("ProgramID", null);
                    if (programId.HasValue)
                    {
                        Guid? termID = existing.TermID;
                        if (termID.HasValue)
                        {
                            var tj = TermJoinProgram.App.Get(termID.Value, programId.Value);
                            // This throws an exception rather than returning a validation result,
                            // and it happens before the transaction starts.
                            if (tj == null) throw new Exception("The program indicated is not part of the enrollment's term!");
                            Changes["TermJoinProgramID"] = tj.TermJoinProgramID;
                        }
                    }
                }

                var ret = ValidationResultCollection.Success;
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    // The base class is named explicitly because an unqualified Update here would
                    // call this same static method again.
                    ret = GalsanexCrudApplicationLogic<Enrollment, Data.tw_Enrollment, Full, Guid, App>.Update(PrimaryKeyID, Changes);
                    if (ret.WasSuccessful)
                    {
                        // Reconciliation only runs when "MetaDatas" holds a ParameterDictionary
                        // and the enrollment metadata group setting has a value; otherwise only
                        // the base update is committed.
                        ParameterDictionary metadata = Changes.GetValueOr<ParameterDictionary>("MetaDatas", null);
                        if (metadata != null)
                        {
                            Guid? groupId = ClientSettings.EnrollmentSystemMetaDataGroupID.GetValue();
                            if (groupId != null)
                            {
                                // The += merges both sets of results, so a metadata failure also
                                // makes the overall result unsuccessful.
                                ret += MetaDataValue.App.ValidateAndReconcile(PrimaryKeyID, new Enrollment().GetSystemClassId(), null, groupId.Value, metadata, false);

                            }
                        }
                    }
                    // If Complete is skipped, disposing the scope rolls back the base update too,
                    // so a bad metadata set leaves the enrollment unchanged.
                    if (ret.WasSuccessful) scope.Complete();
                }
                return ret;
            }

            /// <summary>
            /// Matches on the student rather than the admission, so an enrollment made under
            /// another admission of the same student also counts. Returns null when the admission
            /// is unknown or nothing matches.
            /// </summary>
            public static Enrollment GetExisting(Guid AdmissionID, Guid TermJoinProgramID)
            {
                using (var ctx = Enrollment.NewDataContext)
                {
                    var adm = Admission.App.Get(AdmissionID);
                    if (adm != null)
                    {
                        var query = from e in ctx.tw_Enrollments
                                    join admission in ctx.tw_Admissions on e.AdmissionID equals admission.AdmissionID
                                    where e.TermJoinProgramID == TermJoinProgramID && admission.StudentID == adm.StudentID
                                    select new Enrollment(e);

                        // FirstOrDefault runs the query before the data context is disposed.
                        return query.FirstOrDefault();
                    }
                    return null;
                }
            }


            #region AutoRegister POCOs
            /// <summary>
            /// Plain data holder with per-program totals for auto-registration.
            /// </summary>
            public class AutoRegisterProgram
            {
                public Guid ProgramID { get; set; }
                public string ProgramTitle { get; set; }
                public int CourseCount { get; set; }
                public int StudentCount { get; set; }
            }
            /// <summary>
            /// Groups the enrollments and courses of one program within one term.
            /// </summary>
            public class AutoRegisterEnrollment
            {
                public Guid ProgramID { get; set; }
                public string ProgramTitle { get; set; }
                public Guid TermID { get; set; }
                public List<Enrollment.Full> Enrollments { get; set; }
                public List<Course> Courses { get; set; }
            }
            #endregion
        }

        #endregion
        #region SystemFilters
        public partial class SystemFilters
        {
            /// <summary>
            /// Returns an HTML fragment in which every part ends with &lt;br/&gt;; without a TermID
            /// it returns only a prompt.
            /// </summary>
            public static string EmitAdvancedEnrollmentSearchDescription(ParameterDictionary Parameters)
            {
                var sb = new StringBuilder();

                Guid? termId = Parameters.GetValueOr<Guid?>("TermID", null);
                bool included_students_who_completed_the_term_and_continued = Parameters.GetValueOr<bool>("StudentswhoCompletedTermandContinuedOn", false);
                bool included_students_who_graduated_at_the_end_of_the_term = Parameters.GetValueOr<bool>("StudentswhoGraduatedatendofTerm", false);
                bool included_students_who_left_after_completing_the_term_but_didnt_graduate = Parameters.GetValueOr<bool>("StudentleftaftercompletingTermDidntGraduate", false);
                bool included_students_who_left_in_the_middle_of_the_term_ = Parameters.GetValueOr<bool>("InmiddleoftheTerm", false);

                Guid? program_id = Parameters.GetValueOr<Guid?>("ProgramID", null);
                Guid? program_group_id = Parameters.GetValueOr<Guid?>("ProgramGroupID", null);
                string program_choice = Parameters.GetValueOr<string>("ProgramChoice", null);

                if (termId == null) return "Please choose a Term";

                var term = Term.App.Get(termId.Value);

                sb.AppendFormat("By Term: {0}<br/>", term.Title);


                // The lines are written in this fixed order, which differs from the order in which
                // the flags are read above.
                if (included_students_who_completed_the_term_and_continued)
                {
                    sb.AppendFormat("Include: Students who Completed the Term and Continued On<br/>");
                }
                if (included_students_who_left_after_completing_the_term_but_didnt_graduate)
                {
                    sb.AppendFormat("Include: Students who Left after completing the Term but didn't Graduate<br/>");
                }
                if (included_students_who_graduated_at_the_end_of_the_term)
                {
                    sb.AppendFormat("Include: Students who Graduated after the Term<br/>");
                }
                if (included_students_who_left_in_the_middle_of_the_term_)
                {
                    sb.AppendFormat("Include: Students who Left in the middle of the Term<br/>");
                }

                // ProgramChoice is compared as an exact, case-sensitive string. Any other value,
                // or a missing id, adds no program line; for example "By Program" together with
                // only ProgramGroupID set prints no group.
                if (program_choice == "By Program")
                {
                    if (program_id != null)
                    {
                        var p = Program.App.Get(program_id.Value);
                        sb.AppendFormat("For Program: {0}<br/>", p.Title);
                    }
                }
                else if (program_choice == "By Program Group")
                {
                    if (program_group_id != null)
                    {
                        var pg = ProgramGroup.App.Get(program_group_id.Value);
                        sb.AppendFormat("For Program Group: {0}<br/>", pg.Title);
                    }
                }



                // For example, a term titled "Fall" with only the graduated flag set gives "By
                // Term: Fall<br/>Include: Students who Graduated after the Term<br/>".
                return sb.ToString();

            }
        }
        #endregion
    }
}
