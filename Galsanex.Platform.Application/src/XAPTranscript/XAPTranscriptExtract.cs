/*
 * Reads filter values from a parameter dictionary, runs a transcript query with them, and turns
 * each transcript into typed record objects held in one list in output order. Record fields come
 * from the transcript rows and from client settings. Reflection then writes every record as one
 * separator-joined line. Two private helpers turn dates and GPAs into strings and return null when
 * there is nothing to format, and that null ends up as an empty field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Transcripts;
using Galsanex.Platform.Application.XAPTranscript;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Builds the XAP transcript extract from the transcripts datasource: a header and school record,
    /// then per student a student record and, per term, a term record and its course records. Values
    /// no file holds (CEEB code, addresses, test scores, term end dates …) are left empty.
    /// </summary>
    public class XAPTranscriptExtract
    {
        /// <summary>
        /// Every filter key is optional and defaults to null or false. The result holds no trailing
        /// line break, and its field separator depends on "OutputChoice".
        /// </summary>
        public static string GetAsCSV(ParameterDictionary p)
        {
            // "HUMANS" is comma separated for checking by eye; the state's format is separated by ASCII 1E.
            string sep = p.GetValueOr<string>("OutputChoice", XAPTranscriptOutputPickList.HumanReadable) == XAPTranscriptOutputPickList.HumanReadable ? "," : "\x1E";
            // A null query result is replaced by an empty list, so an empty run still yields the
            // header and school lines.
            var transcripts = new TranscriptShortFormQuery().Run(new TranscriptsQuery.Parameters()
            {
                AdmissionID = p.GetValueOr<Guid?>("RunForAdmissionID", null),
                RunForProgramID = p.GetValueOr<Guid?>("GatherProgramID", null),
                GatherTermID = p.GetValueOr<Guid?>("GatherTermID", null),
                StartProgramID = p.GetValueOr<Guid?>("BeginProgramID", null),
                EndProgramID = p.GetValueOr<Guid?>("EndProgramID", null),
                IncludeOnTranscriptStartTermID = p.GetValueOr<Guid?>("BeginTermID", null),
                IncludeOnTranscriptEndTermID = p.GetValueOr<Guid?>("EndTermID", null),
                ShowOutsideTranscript = p.GetValueOr<bool>("ShowOutsideTranscript", false),
                ShowCollegeAdmissionGPA = true,
            }) ?? new List<Transcript>();
            // The company name is read once here and is reused as the school name on every term
            // record except transfer-credit ones.
            string school = ClientSettings.CompanyName.GetValue();
            // The list is typed as object because the output step only reads each record's public
            // properties through reflection.
            var records = new List<object>()
            {
                new XAPHeaderRecord() { ExtractDate = DateTime.Now.ToString("yyyyMMdd") },
                new XAPSchoolRecord() { SchoolName = school, SchoolAddress = ClientSettings.CompanyAddressLine1.GetValue(), SchoolCity = ClientSettings.CompanyCity.GetValue(), SchoolState = ClientSettings.CompanyState.GetValue(), SchoolZipCode = ClientSettings.CompanyZipCode.GetValue(), SchoolPhone = ClientSettings.CompanyPhoneNumber.GetValue() },
            };
            foreach (var t in transcripts)
            {
                // A date that does not parse becomes null and so an empty field. The gender code
                // keeps only the first character, so "Female" gives "F".
                records.Add(new XAPStudentRecord()
                {
                    StudentID = t.StudentIdentification,
                    StudentSocialSecurityNumber = t.GovernmentIdentification,
                    StudentLastName = t.Lastname,
                    StudentFirstName = t.Firstname,
                    DateofBirth = Date(t.DateOfBirth, "yyyyMMdd"),
                    GenderCode = string.IsNullOrEmpty(t.Gender) ? null : t.Gender.Substring(0, 1),
                    CurrentGradeLevel = t.CurrentGradeLevel.ToString(),
                    GradePointAverageA = Gpa(t.OverallSummary, ClientSettings.XAPUseGPAA.GetValue()),
                    GradePointAverageB = Gpa(t.OverallSummary, ClientSettings.XAPUseGPAB.GetValue()),
                    EnterDate = Date(t.Enrolled, "yyyyMMdd"),
                    GraduationDate = Date(t.Graduated, "yyyyMMdd"),
                    HighSchoolGraduationDate = Date(t.ClassOfGraduationDate, "yyyy"),
                    ParentName = t.GuardiansForDisplay,
                    DiplomaType = t.DiplomaTypeCode,
                    GraduationProgramofStudy = t.GraduationProgramOfStudyCode,
                    GradePointAverageALabel = ClientSettings.XAPGPALabelA.GetValue(),
                    GradePointAverageBLabel = ClientSettings.XAPGPALabelB.GetValue(),
                });
                // A transcript whose Programs is null adds only its student line.
                foreach (var prog in t.Programs ?? new List<TranscriptProgram>())
                {
                    // Outside programs use the short-form line items, and the program title stands
                    // in as the school name on their term record.
                    if (prog.IsOutside)
                    {
                        // Transfer credit: the other school's courses, marked with the transfer indicator.
                        records.Add(new XAPTermRecord() { SchoolName = prog.Title, TermName = prog.SuperTermTitle });
                        // Both credit-hours fields come from CreditsEarned here. The grade is the
                        // last term assessment that is not a course number and has display text,
                        // or empty if none qualifies.
                        records.AddRange(prog.ShortFormLineItems.Select(c => new XAPCourseRecord()
                        {
                            CourseAcademicCreditHours = c.CreditsEarned.ToString("0.00"),
                            CourseAcademicCreditHoursEarned = c.CreditsEarned.ToString("0.00"),
                            AcademicGradeAwarded = c.TermAssessments?.LastOrDefault(a => !a.IsCourseNumber && !string.IsNullOrEmpty(a.AssessmentDisplay))?.AssessmentDisplay,
                            CourseTitle = c.CourseTitle,
                            CourseNumber = c.CourseNumber,
                            OtherHighSchoolIndicator = ClientSettings.XAPTransferCourseIndicator.GetValue(),
                        }));
                        // Skipping the rest of the loop body keeps an outside program's detailed
                        // line items from also being written as regular terms.
                        continue;
                    }
                    // Only line items shown on the transcript at both registration and class level
                    // are kept. GroupBy keeps terms in the order each TermID first appears, so the
                    // lines follow the order of the source rows.
                    foreach (var term in (prog.LineItems ?? new List<TranscriptCourseLineItem>()).Where(x => x.RegOnTranscript && x.ClassOnTranscript).GroupBy(x => x.TermID))
                    {
                        // Term-level values are taken from the group's first line item. Every
                        // group holds at least one item, so First cannot throw.
                        var first = term.First();
                        // SessionDate keeps only year and month ("yyyyMM"), while StartDate keeps
                        // the full "yyyyMMdd". A missing TermBegins leaves both empty.
                        records.Add(new XAPTermRecord() { SchoolName = school, SessionDate = first.TermBegins?.ToString("yyyyMM"), StudentLevel = first.ProgramGradeLevel?.ToString(), TermName = first.TermCode, StartDate = first.TermBegins?.ToString("yyyyMMdd") });
                        // Credits use "0.00", so 1 becomes "1.00" and 0.5 becomes "0.50". A course
                        // that is not weighted gets a null indicator, written as an empty field.
                        records.AddRange(term.Select(c => new XAPCourseRecord()
                        {
                            CourseAcademicCreditHours = c.ClassCredits.ToString("0.00"),
                            CourseAcademicCreditHoursEarned = c.CreditsEarned.ToString("0.00"),
                            AcademicGradeAwarded = c.AssessmentAbbreviation,
                            CourseHonorsIndicator = c.IsHonors ? "Y" : "N",
                            CourseCollegePrepIndicator = c.IsCollegePrep ? "Y" : "N",
                            CourseTitle = c.ClassTitle,
                            CourseNumber = c.ClassCourseNumber,
                            CourseRepeatIndicator = c.IsRepeat ? "Y" : "N",
                            CourseSubjectArea = c.DepartmentTitle,
                            ProgramofStudy = c.CourseProgramOfStudyCode,
                            WeightingIndicator = c.IsWeighted ? ClientSettings.XAPWeightedCourseIndicator.GetValue() : null,
                        }));
                    }
                }
            }
            // One line per record, its fields in declared order (the record ID first).
            return string.Join("\r\n", records.Select(r => string.Join(sep, r.GetType().GetProperties().Select(x => (x.GetValue(r) as string ?? "").Replace(sep, " ")))));
        }

        /// <summary>
        /// The GPA that an XAPGpaChoice value names, from the overall summary.
        /// </summary>
        static string Gpa(TranscriptProgramSummary s, string choice)
        {
            // The choices are tested in sequence. A null summary or an unmatched choice gives
            // null.
            decimal? gpa = s == null ? (decimal?)null : choice == XAPGpaChoice.HonorsGPA ? s.WeightedGPA : choice == XAPGpaChoice.CollegeAdmissionGPA ? s.CollegeAdmissionGPA : choice == XAPGpaChoice.CollegeAdmissionHonorsGPA ? s.CollegeAdmissionWeightedGPA : choice == XAPGpaChoice.GPA ? s.GPA : (decimal?)null;
            // The value is rounded to three places, so 3.4567 becomes "3.457". A null GPA returns
            // null.
            return gpa?.ToString("0.000");
        }

        /// <summary>
        /// Parses with DateTime.TryParse and reformats the result. Passing "yyyy" keeps only the
        /// year, which is how the class-of-graduation date is written.
        /// </summary>
        static string Date(string value, string format)
        {
            DateTime d;
            return DateTime.TryParse(value, out d) ? d.ToString(format) : null;
        }
    }
}
