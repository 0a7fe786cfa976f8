using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    public partial class Course
    {
        public partial class App
        {
            /// <summary>
            /// The term's courses (of the program, when one is given) that have the assessment
            /// period and that the document template is not yet attached to, by title.
            /// </summary>
            public static List<Course.Full> GetCoursesWithoutDocumentTemplate(Guid TermID, Guid AssessmentPeriodID, Guid? ProgramID, Guid DocumentTemplateID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var withPeriod = ctx.tw_CourseJoinAssessmentPeriods.Where(x => x.AssessmentPeriodID == AssessmentPeriodID).Select(x => x.CourseID);
                    var attached = ctx.tw_DocumentTemplateJoins.Where(dtj => dtj.DocumentTemplateID == DocumentTemplateID).Select(dtj => dtj.ParentID);
                    var q = search_query(ctx, modifier).Where(c => c.TermID == TermID && withPeriod.Contains(c.CourseID) && !attached.Contains(c.CourseID));
                    if (ProgramID.HasValue)
                        q = q.Where(c => ctx.tw_ProgramJoinCourses.Any(pjc => pjc.CourseID == c.CourseID && pjc.ProgramID == ProgramID.Value));
                    return q.ToList().OrderBy(c => c.Title).ToList();
                }
            }

            /// <summary>
            /// The courses of the terms covering the date (today, client time, when null), of the
            /// program and teacher when given, by title, each with its first active meeting
            /// (occurrence) that day: OccurrenceID, and AttendanceTakenToday when it meets that day.
            /// Only the courses meeting that day unless IncludeAllCourses.
            /// </summary>
            public static List<Course.Full> GetCoursesForDailyAttendance(DateTime? Date, Guid? ProgramID, Guid? TeacherID = null, bool IncludeAllCourses = false)
            {
                var day = (Date ?? ClientSettingsHelper.ClientNow()).Date;
                var dayText = day.ToProperString();
                var begin = ClientSettingsHelper.NormalizeFromClientTimezone(day);
                var end = begin.AddDays(1);
                using (var ctx = NewDataContext)
                {
                    var termIDs = ctx.tw_Terms.Where(t => string.Compare(t.BeginDate, dayText) <= 0 && string.Compare(t.EndDate, dayText) >= 0).Select(t => (Guid?)t.TermID);
                    var q = search_query(ctx, null).Where(c => termIDs.Contains(c.TermID));
                    if (ProgramID.HasValue)
                        q = q.Where(c => ctx.tw_ProgramJoinCourses.Any(pjc => pjc.CourseID == c.CourseID && pjc.ProgramID == ProgramID.Value));
                    if (TeacherID.HasValue)
                        q = q.Where(c => ctx.tw_CourseJoinTeachers.Any(cjt => cjt.CourseID == c.CourseID && cjt.TeacherID == TeacherID.Value));
                    var courses = q.ToList().OrderBy(c => c.Title).ToList();

                    var courseIDs = courses.Select(c => c.CourseID).ToList();
                    var meetings = ctx.tw_Occurrences
                        .Where(o => courseIDs.Contains(o.ParentID) && o.Active == true && o.BeginDateTime >= begin && o.BeginDateTime < end)
                        .OrderBy(o => o.BeginDateTime).ToList();
                    foreach (var c in courses)
                    {
                        var meeting = meetings.FirstOrDefault(o => o.ParentID == c.CourseID);
                        c.OccurrenceID = meeting == null ? (Guid?)null : meeting.OccurrenceID;
                        c.AttendanceTakenToday = meeting != null;
                    }
                    return IncludeAllCourses ? courses : courses.Where(c => c.AttendanceTakenToday).ToList();
                }
            }

            /// <summary>
            /// The upload rows of a course's assessment period: for each student registered in the
            /// course (by last and first name), one row per document template attached (and active)
            /// to the course or to this course/period join, in the joins' order, with the student's
            /// registration/period join and the document already uploaded for that template, if
            /// any. IsFirst and IsLast mark each student's first and last row.
            /// </summary>
            public static List<Student.Full> GetStudentsForUploadReportDocuments(Guid CourseJoinAssessmentPeriodID)
            {
                var rows = new List<Student.Full>();
                using (var ctx = NewDataContext)
                {
                    var cjap = ctx.tw_CourseJoinAssessmentPeriods.FirstOrDefault(x => x.CourseJoinAssessmentPeriodID == CourseJoinAssessmentPeriodID);
                    if (cjap == null) return rows;

                    var templates = (from dtj in ctx.tw_DocumentTemplateJoins
                                     join dt in ctx.tw_DocumentTemplates on dtj.DocumentTemplateID equals dt.DocumentTemplateID
                                     join ty in ctx.tw_DocumentTypes on dt.DocumentTypeID equals ty.DocumentTypeID
                                     where (dtj.ParentID == cjap.CourseID || dtj.ParentID == cjap.CourseJoinAssessmentPeriodID) && dtj.Active && dt.Active
                                     orderby dtj.Order
                                     select new { dtj.IsRequired, dt.DocumentTemplateID, dt.DocumentTypeID, DocumentTypeTitle = ty.Title, dt.DefaultTitle, dt.UploadPrompt, dt.TitleIsEditable }).ToList();
                    if (templates.Count == 0) return rows;

                    var students = (from r in ctx.tw_Registrations
                                    join e in ctx.tw_Enrollments on r.EnrollmentID equals e.EnrollmentID
                                    join a in ctx.tw_Admissions on e.AdmissionID equals a.AdmissionID
                                    join s in ctx.tw_Students on a.StudentID equals s.StudentID
                                    join p in ctx.tw_Persons on s.PersonID equals p.PersonID
                                    join rjap in ctx.tw_RegistrationJoinAssessmentPeriods on r.RegistrationID equals rjap.RegistrationID
                                    where r.CourseID == cjap.CourseID && rjap.AssessmentPeriodID == cjap.AssessmentPeriodID
                                    orderby p.Lastname, p.Firstname
                                    select new { s, p.Firstname, p.Lastname, r.RegistrationID, rjap.RegistrationJoinAssessmentPeriodID }).ToList();

                    var rjapIDs = students.Select(x => x.RegistrationJoinAssessmentPeriodID).ToList();
                    var uploaded = (from dj in ctx.tw_DocumentJoins
                                    join d in ctx.tw_Documents on dj.DocumentID equals d.DocumentID
                                    where rjapIDs.Contains(dj.ParentID) && d.DocumentTemplateID != null
                                    select new { dj.ParentID, d.DocumentID, d.DocumentTemplateID }).ToList();

                    foreach (var st in students)
                    {
                        for (int i = 0; i < templates.Count; i++)
                        {
                            var t = templates[i];
                            var doc = uploaded.FirstOrDefault(x => x.ParentID == st.RegistrationJoinAssessmentPeriodID && x.DocumentTemplateID == t.DocumentTemplateID);
                            rows.Add(new Student.Full(st.s)
                            {
                                PersonTitle = st.Firstname + " " + st.Lastname,
                                Firstname = st.Firstname,
                                Lastname = st.Lastname,
                                StudentIdentification = st.s.StudentIdentification,
                                RegistrationID = st.RegistrationID,
                                RegistrationJoinAssessmentPeriodID = st.RegistrationJoinAssessmentPeriodID,
                                CourseJoinAssessmentPeriodID = CourseJoinAssessmentPeriodID,
                                DocumentTemplateID = t.DocumentTemplateID,
                                DocumentTypeID = t.DocumentTypeID,
                                DocumentTypeTitle = t.DocumentTypeTitle,
                                DefaultFileName = t.DefaultTitle,
                                UploadPrompt = t.UploadPrompt,
                                TitleIsEditable = t.TitleIsEditable,
                                IsRequired = t.IsRequired,
                                DocumentID = doc == null ? (Guid?)null : doc.DocumentID,
                                IsFirst = i == 0,
                                IsLast = i == templates.Count - 1,
                            });
                        }
                    }
                }
                return rows;
            }
        }
    }
}
