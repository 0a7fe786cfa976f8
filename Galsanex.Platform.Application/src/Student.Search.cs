/*
 * Search and lookup helpers for students: filtered paged lists built on the shared search_query
 * and finished by WhereExtensions.Apply, persons linked to more than one student, leave status
 * taken from the latest admission, saving an assessment and its narrative for one course
 * registration, and the student behind the current user. Each query opens its own data context,
 * which is disposed when the call returns. Admission log dates are compared as strings against a
 * string for today in client time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Application;
using System.Data.Linq;
using Galsanex.Platform.Application.Data;
using System.Transactions;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    public partial class Student : GalsanexPlatformObject<Student, Data.tw_Student>, IFilterable, ITitleExpression<Data.tw_Student>
    {
        public partial class App : GalsanexCrudApplicationLogic<Student, Data.tw_Student, Full, Guid, App>
        {
            public static List<Full> FindBy(Guid? TermID, Guid? SuperTermID, DateTime? BeginDate, DateTime? EndDate)
            {
                // Delegates to the eight-argument FindBy, passing null for the next three
                // arguments and true for the last.
                return FindBy(TermID, SuperTermID, BeginDate, EndDate, null, null, null, true);
            }

            public static Dictionary<string, string> GetDocumentMetaData(ParameterDictionary p)
            {
                var md = new Dictionary<string, string>();
                // A missing or null ParentID comes back as null and stops the upload metadata with
                // an exception.
                Guid? studentId = p.GetValueOr<Guid?>("ParentID", null);

                if (studentId == null)
                    throw new Exception("A ParentID is required to upload to a Student!");
                md["StudentID"] = studentId.Value.ToString();
                Student student = Get(studentId.Value);
                md["PersonID"] = student.PersonID.ToString();
                
                return md;
            }
            public static PagedResult<Full> SearchFull(QueryModifier modifier,bool? Active, Guid? MatriculationStatusID)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // Every date test below uses string.Compare, so it depends on this text and
                    // the stored BeginDate and LeftDate values sorting in date order.
                    var today_str = Galsanex.Common.Lib.Extension.ToProperString(ClientSettingsHelper.ClientNow());
                    IQueryable<Full> students_query = search_query(ctx, modifier);

                    // With neither filter set, no admission join is made, so students appear
                    // whether or not they have an admission.
                    if (Active != null || MatriculationStatusID != null)
                    {
                        // Pairs each admission with its log that has the latest BeginDate not
                        // after today; log is null when there are no logs or all of them start in
                        // the future.
                        var admissions_query_base =
                            from a in ctx.tw_Admissions
                            select new { a, log = a.tw_AdmissionLogs.Where(al => string.Compare(al.BeginDate, today_str) <= 0).OrderByDescending(al => al.BeginDate).FirstOrDefault() };

                        // Active true needs a current log that is not yet left: no left status, an
                        // empty LeftDate, or a LeftDate after today. Active false needs no current
                        // log, or a left status with a LeftDate on or before today. When LeftDate
                        // equals today the student counts as inactive, yet matches a
                        // MatriculationStatusID equal to either the log's status or its left
                        // status.
                        admissions_query_base =
                            admissions_query_base.Where(h => (Active == null || (Active == true && h.log != null && ((h.log.LeftStatusID == null || h.log.LeftDate == "" || h.log.LeftDate == null || String.Compare(today_str, h.log.LeftDate) < 0))) ||
                                  (Active == false && ((h.log == null) || (h.log.LeftStatusID != null && h.log.LeftDate != "" && h.log.LeftDate != null && String.Compare(today_str, h.log.LeftDate) >= 0)))) &&
                                   (MatriculationStatusID == null || (h.log != null && ((h.log.MatriculationStatusID == MatriculationStatusID && ((h.log.LeftStatusID == null || h.log.LeftDate == null || h.log.LeftDate == "" || String.Compare(today_str, h.log.LeftDate) <= 0))) ||
                                    (h.log.LeftStatusID == MatriculationStatusID && (h.log.LeftDate != null && h.log.LeftDate != "" && String.Compare(today_str, h.log.LeftDate) >= 0))))));




                        // A student qualifies if any one of their admissions passes the filter.
                        var admissions_query = admissions_query_base.Select(h => h.a.StudentID);

                        students_query = students_query.Where(s => admissions_query.Contains(s.StudentID));
                    }

                    // Paging, sorting and filters in modifier are applied last, on top of the
                    // admission filter.
                    return WhereExtensions.Apply(students_query, ctx, modifier);
                }

            }

            public static PagedResult<Full> GetPossibleDuplicates(QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // Counts the student rows for each person and keeps persons with more than
                    // one. The rows fill only PersonTitle ("Lastname, Firstname"), PersonID and
                    // DuplicatesCount.
                    var results = from p in ctx.tw_Persons
                                  select new { p, count = ctx.tw_Students.Where(x => x.PersonID == p.PersonID).Count() } into q
                                  where q.count > 1
                                  select new Full() { PersonTitle = q.p.Lastname + ", " + q.p.Firstname, PersonID = q.p.PersonID, DuplicatesCount = q.count };

                    return results.Apply(ctx, modifier);
                }
            }
            
            /// <summary>
            /// Returns null for an admitted student who has not left, the matriculation status
            /// title when the latest admission is currently left, and "Not Admitted" when there is
            /// no admission.
            /// </summary>
            public static string IsCurrentlyLeft(Guid StudentID)
            {

                Admission.Full admission_entry = Admission.App.GetLatest(StudentID);

                if (admission_entry != null)
                    return admission_entry.CurrentlyLeft ? admission_entry.MatriculationStatusTitle : null;
                else
                    return "Not Admitted";

            }
            
            public static ValidationResultCollection SaveAssessmentForCourse(Guid StudentID, Guid CourseID, Guid AssessmentPeriodID, Guid? AssessmentID, string NarrativeText)
            {
                // The registration is looked up before the transaction opens. Without one the call
                // throws and nothing is written.
                Registration.Full registration = Registration.App.FindFor(StudentID, CourseID);

                if (registration == null)
                    throw new Exception("Could not derive a registration for the student + course combo!: StudentID = " + StudentID.ToString() + ", CourseID = " + CourseID.ToString());

                // The join row and the narrative are written in one read-committed scope. Unless
                // Complete runs, disposal rolls both back.
                using (TransactionScope tx = TransactionHelper.NewReadCommitted())
                {
                    // Reuses the row for this registration and period, or creates one.
                    RegistrationJoinAssessmentPeriod exist = RegistrationJoinAssessmentPeriod.App.GetByRegistrationIDAndAssessmentPeriodID(registration.RegistrationID, AssessmentPeriodID);

                    if (exist == null)
                    {
                        exist = RegistrationJoinAssessmentPeriod.App.NewWithRegistrationID(registration.RegistrationID);
                        exist.AssessmentPeriodID = AssessmentPeriodID;
                    }

                    // A null AssessmentID overwrites any assessment stored before.
                    exist.AssessmentID = AssessmentID;

                    ValidationResultCollection results = RegistrationJoinAssessmentPeriod.App.Update(exist);

                    if (results.WasSuccessful)
                    {
                        //Now the narrative...
                        PagedResult<AssessmentNarrative.Full> narrs = AssessmentNarrative.App.GetByRegistrationJoinAssessmentPeriodID(exist.RegistrationJoinAssessmentPeriodID, null);

                        if (narrs != null && narrs.Any())
                        {
                            // Updates the most recently modified narrative that has text, falling
                            // back to the most recent one overall. Any other narratives stay
                            // unchanged.
                            AssessmentNarrative.Full argh = (from x in narrs
                                                             where x.NarrativeText != null && x.NarrativeText != ""
                                                             orderby x.Modified descending
                                                             select x).FirstOrDefault();

                            if (argh == null)
                                argh = (from x in narrs
                                        orderby x.Modified descending
                                        select x).FirstOrDefault();

                            argh.NarrativeText = NarrativeText;
                            // += merges the narrative outcome into the join row's results, so
                            // either failure blocks the commit.
                            results += AssessmentNarrative.App.Update(argh);
                        }
                        else
                        {
                            // No narrative exists for this join row yet, so a new one is created.
                            AssessmentNarrative narr = AssessmentNarrative.App.NewWithRegistrationJoinAssessmentPeriodID(exist.RegistrationJoinAssessmentPeriodID);
                            narr.NarrativeText = NarrativeText;

                            results += AssessmentNarrative.App.Update(narr);
                        }

                        // If the narrative save fails, the join row update is also discarded.
                        if (results.WasSuccessful)
                            tx.Complete();
                    }


                    return results;
                }
            }
            public static Full GetLoggedIn()
            {
                // With no current user the method returns null without opening a context.
                Guid? userid = PermissionHelper.CurrentUserID;
                if (userid != null)
                    using (PlatformDataContext ctx = NewDataContext)
                    {
                        var users_query = ctx.tw_Users.Where(u => u.UserID == userid);

                        // Joins students to the user on PersonID. If a person has several student
                        // rows, FirstOrDefault picks one of them.
                        var studentQ = App.search_query(ctx, null).Join(users_query, s => s.PersonID, p => p.PersonID, (s, p) => s);

                        return studentQ.FirstOrDefault();
                    }
                else
                    return null;
            }
        }
    }
}
