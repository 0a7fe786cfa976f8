using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    public partial class Admission
    {
        public partial class App
        {
            /// <summary>
            /// The student's admission history for the consolidated log form: one row per begin or
            /// leave date of any admission log, newest first, and in each row one item per
            /// admission (in the order they began). The admission whose log begins or ends on that
            /// date shows the status in its item; the others are placeholders, coloured while that
            /// admission is open on the date. Green marks an admission, red a withdrawal and blue a
            /// graduation. Log dates are yyyy-MM-dd text, so they compare as text.
            /// </summary>
            public static ConsolidatedShape GetConsolidatedForStudent(Guid StudentID)
            {
                var admissions = GetByStudentID(StudentID).PagedData;
                var logs = admissions.SelectMany(a => AdmissionLog.App.GetListForUI(a.AdmissionID)).ToList();
                var ordered = admissions.OrderBy(a => logs.Where(l => l.AdmissionID == a.AdmissionID).Select(l => l.BeginDate).DefaultIfEmpty("").Min()).ToList();
                var statuses = MatriculationStatus.App.Search().PagedData.ToDictionary(s => s.MatriculationStatusID);

                var events = logs.Select(l => new { Log = l, On = l.BeginDate, Left = false })
                    .Concat(logs.Where(l => !string.IsNullOrEmpty(l.LeftDate)).Select(l => new { Log = l, On = l.LeftDate, Left = true }))
                    .OrderByDescending(x => x.On).ToList();

                var shape = new ConsolidatedShape { StudentID = StudentID, Rows = new List<ConsolidatedShapeRow>() };
                foreach (var ev in events)
                {
                    MatriculationStatus.Full status = null;
                    Guid? statusID = ev.Left ? ev.Log.LeftStatusID : ev.Log.MatriculationStatusID;
                    if (statusID.HasValue) statuses.TryGetValue(statusID.Value, out status);
                    bool graduated = ev.Left && status != null && status.Graduated;
                    bool withdrawn = ev.Left && !graduated;
                    string color = graduated ? "blue" : (withdrawn ? "red" : "green");

                    var row = new ConsolidatedShapeRow { OccurredOn = ev.On, BarColor = color, Items = new List<ConsolidatedShapeItem>() };
                    foreach (var a in ordered)
                    {
                        if (a.AdmissionID == ev.Log.AdmissionID)
                        {
                            row.Items.Add(new ConsolidatedShapeItem
                            {
                                AdmissionID = a.AdmissionID,
                                AdmissionLogID = ev.Log.AdmissionLogID,
                                Color = color,
                                Title = ev.Left ? ev.Log.LeftStatusTitle : ev.Log.MatriculationStatusTitle,
                                TermTitle = a.AdmittedTermTitle,
                                ProgramTitle = a.AdmittedProgramTitle,
                                IsWithdrawn = withdrawn,
                                IsGraduated = graduated
                            });
                        }
                        else
                        {
                            bool open = logs.Any(l => l.AdmissionID == a.AdmissionID && string.Compare(l.BeginDate, ev.On) <= 0
                                                      && (string.IsNullOrEmpty(l.LeftDate) || string.Compare(l.LeftDate, ev.On) >= 0));
                            row.Items.Add(new ConsolidatedShapeItem { Placeholder = true, AdmissionID = a.AdmissionID, Color = open ? "green" : "transparent" });
                        }
                    }
                    shape.Rows.Add(row);
                }
                return shape;
            }

            /// <summary>
            /// Makes the admission's student an alumnus, as Alumnus.App.CreateFor does for each
            /// student of a term: a student who already is one is left as is (Created 0);
            /// otherwise a record with the default alumnus role, or the one given, is saved
            /// (Created 1). The graduation date is kept only on the graduation choice. A failed
            /// save throws, so the caller's status change does not run.
            /// </summary>
            public static void MakeAlumnus(Guid? ApplicationRoleTypeID, Guid AdmissionID, out int Created, string Choice, string GraduationDate)
            {
                Created = 0;
                var admission = Get(AdmissionID);
                if (admission == null) throw new ValidationException("The admission could not be found.");

                var alums = Alumnus.App.GetByStudentID(admission.StudentID, null);
                if (alums != null && alums.Count > 0) return;

                var student = Student.App.Get(admission.StudentID);
                var alumnus = Alumnus.App.NewWithAppRole(null);
                alumnus.StudentID = admission.StudentID;
                alumnus.PersonID = student.PersonID;
                if (ApplicationRoleTypeID.HasValue) alumnus.ApplicationRoleTypeID = ApplicationRoleTypeID.Value;
                if (Choice == "Select a Graduation Date") alumnus.GraduationDate = GraduationDate;

                var result = Alumnus.App.Update(alumnus);
                if (!result.WasSuccessful) throw new ValidationException(result.Message);
                Created = 1;
            }

            /// <summary>
            /// The rows of the matriculation status change tool: the still open admissions enrolled
            /// in the term's program, by student, each with its AdmissionID and StudentTitle. Empty
            /// until both a term and a program are chosen.
            /// </summary>
            public static List<Admission.Full> GetForMatriculationStatusChangeTool(Guid? TermID, Guid? ProgramID)
            {
                if (!TermID.HasValue || !ProgramID.HasValue) return new List<Admission.Full>();
                var tjp = TermJoinProgram.App.Get(TermID.Value, ProgramID.Value);
                if (tjp == null) return new List<Admission.Full>();
                var admissionIDs = Enrollment.App.GetByTermJoinProgramID(tjp.TermJoinProgramID).PagedData.Select(e => e.AdmissionID).Distinct().ToList();
                return admissionIDs.Select(id => GetFull(id))
                    .Where(a => a != null && AdmissionLog.App.IsLogOpen(AdmissionLog.App.GetLatest(a.AdmissionID)))
                    .OrderBy(a => a.StudentTitle).ToList();
            }

            /// <summary>
            /// The matriculation status change tool's action for the admissions checked in its list
            /// (drawn from TermID and ProgramID): each open log is changed as ChangeOpenToStatus
            /// does for the choice, a graduation taking the graduated status and an attrition
            /// LeftMatriculationStatusID. With CreateAlumni each student is first made an alumnus.
            /// All run in one transaction; the first failure stops and undoes the run.
            /// </summary>
            public static ValidationResultCollection BulkChangeMatriculation(List<Guid> AdmissionIDs, Guid TermID, Guid ProgramID, string ChangeChoice, string GraduationDate,
                Guid? LeftMatriculationStatusID, string LeftDate, string LeftReason, string AttritionStatus, bool CreateAlumni, Guid? ApplicationRoleTypeID)
            {
                var result = ValidationResultCollection.Success;
                bool graduation = ChangeChoice == "Select a Graduation Date";
                Guid? statusID = graduation ? MatriculationStatus.App.GetOrCreateGraduated().MatriculationStatusID : LeftMatriculationStatusID;
                int changed = 0, alumni = 0;
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    foreach (var id in AdmissionIDs)
                    {
                        if (CreateAlumni)
                        {
                            int made;
                            MakeAlumnus(ApplicationRoleTypeID, id, out made, ChangeChoice, GraduationDate);
                            alumni += made;
                        }
                        result += ChangeOpenToStatus(id, statusID, ChangeChoice, GraduationDate, LeftDate, LeftReason, AttritionStatus, null);
                        if (!result.WasSuccessful) break;
                        changed++;
                    }
                    if (result.WasSuccessful)
                    {
                        result.Message = string.Format("{0} admissions were changed and {1} alumni records were created.", changed, alumni);
                        scope.Complete();
                    }
                }
                return result;
            }

            /// <summary>
            /// Merges the admission MergeAdmissionID into AdmissionID: its enrollments move over,
            /// and so do its logs unless DontKeepLogs (then they are deleted with it). The merged
            /// admission is deleted last. When logs are moved, the kept admission's logs must still
            /// be in order, or nothing is changed.
            /// </summary>
            public static ValidationResultCollection Merge(Guid AdmissionID, Guid MergeAdmissionID, bool DontKeepLogs)
            {
                var result = ValidationResultCollection.Success;
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    using (var ctx = NewDataContext)
                    {
                        foreach (var e in ctx.tw_Enrollments.Where(x => x.AdmissionID == MergeAdmissionID))
                            e.AdmissionID = AdmissionID;
                        if (!DontKeepLogs)
                            foreach (var l in ctx.tw_AdmissionLogs.Where(x => x.AdmissionID == MergeAdmissionID))
                                l.AdmissionID = AdmissionID;
                        ctx.SubmitChanges();
                    }

                    if (!DontKeepLogs) result += AdmissionLog.App.ValidateLogsAreInOrder(AdmissionLog.App.GetListForUI(AdmissionID));
                    if (result.WasSuccessful) result += Delete(MergeAdmissionID, true);
                    if (result.WasSuccessful) scope.Complete();
                }
                return result;
            }
        }
    }
}
