/*
 * Builds the rows for an end-of-semester report: one row per student enrollment in a term and
 * program, each with its course items, gradebook totals, school address and guardian mailing
 * address. ValidateParameters checks the options first. Run then opens one data context and makes
 * a few bulk queries for enrollments, registrations, gradebook scores, categories and guardian
 * addresses. It fills each row in memory from those lists. Run reads AssessmentPeriodID.Value, so
 * it depends on validation having passed, because Value throws InvalidOperationException when the
 * ID is null.
 */
#region Imported Namespaces
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;

using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Helpers;
#endregion

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester
{
    /// <summary>
    /// Serves as both the datasource and its own row type: the base class takes this class as its
    /// second type argument, and the properties below hold one student's report fields.
    /// </summary>
    public class ByTermAndProgramQuery : GalsanexReportDatasourceBase<ByTermAndProgramQuery.Parameters, ByTermAndProgramQuery>
    {
        /// <summary>
        /// Values are numbered 0 to 3 in declaration order, so a Parameters object whose Style is
        /// never set holds Style1.
        /// </summary>
        public enum EndOfSemesterSortStyle
        {
            Style1,
            Style2,
            Style3,
            Style4
        }

        /// <summary>
        /// Options chosen for one report run. ValidateParameters checks only TermID, ProgramID,
        /// AssessmentPeriodID and the full-transcript fields; the others are not checked here.
        /// </summary>
        public class Parameters
        {
            public EndOfSemesterSortStyle Style { get; set; }
            /// <summary>
            /// TermID and ProgramID must both match the enrollment's TermJoinProgram row in Run.
            /// Validation requires both and checks that the pair exists.
            /// </summary>
            public Guid? TermID { get; set; }
            public Guid? ProgramID { get; set; }
            /// <summary>
            /// StudentID, EnrollmentID and CourseID narrow Run's queries only when set. Null means
            /// no narrowing.
            /// </summary>
            public Guid? StudentID { get; set; }
            public Guid? EnrollmentID { get; set; }
            public Guid? CourseID { get; set; }
            /// <summary>
            /// Run calls .Value on this and uses it to pick each course's grade, first narrative
            /// and the gradebook entries tied to a period.
            /// </summary>
            public Guid? AssessmentPeriodID { get; set; }
            /// <summary>
            /// Picks the second narrative for each course. The title of this period's type becomes
            /// every item's SecondNarrativeAssessmentTitle.
            /// </summary>
            public Guid? SecondAssessmentPeriodID { get; set; }
            public bool Inhouse { get; set; }
            /// <summary>
            /// Run tests only whether this is null or empty. Any non-empty text turns on the term
            /// attendance summary.
            /// </summary>
            public string ShowAttendance { get; set; }
            /// <summary>
            /// When true, Run builds a per-course attendance summary for each item.
            /// </summary>
            public bool ShowCourseAttendance { get; set; }
            public bool ShowSemester { get; set; }
            public bool ShowGrades { get; set; }
            public bool ShowGradebooks { get; set; }
            public bool ShowLogo { get; set; }
            /// <summary>
            /// When false, the row's SchoolName stays null.
            /// </summary>
            public bool ShowSchoolName { get; set; }
            public bool ShowTeacherSalutation { get; set; }
            public bool ShowTeacher { get; set; }
            public bool ShowAdvisorSalutation { get; set; }
            public bool ShowAdvisor { get; set; }
            public bool ShowTranscriptSemesterSummary { get; set; }
            public bool ShowTranscriptFullSummary { get; set; }
            public Guid? TranscriptFullStartProgramID { get; set; }
            public Guid? TranscriptFullEndProgramID { get; set; }
            public string CoverSheet { get; set; }
            public string BlockTitle { get; set; }
            public string ClassesTitle { get; set; }
            public string ReportTitle { get; set; }
            public string ShowAttendanceStyle { get; set; }
            public string ShowKey { get; set; }
            /// <summary>
            /// Copied as-is onto every item Run builds.
            /// </summary>
            public string TitleFont { get; set; }
            /// <summary>
            /// When false, items get a null CourseDescription.
            /// </summary>
            public bool ShowCourseDescription { get; set; }
            /// <summary>
            /// Controls both narratives. When false, NarrativeText and SecondNarrativeText are null
            /// even if text exists.
            /// </summary>
            public bool ShowNarrative { get; set; }
            public bool ShowMatrixes { get; set; }
            public bool ShowComparisonMatrixes { get; set; }
            public bool ShowStudentReflection { get; set; }
            public bool RestrictMatrixToAssessmentPeriodOnly { get; set; }
            public bool UseShowMatrixForBoth { get; set; }
            public Guid FirstAttendanceStatusID { get; set; }
            public Guid SecondAttendanceStatusID { get; set; }
            public Guid ThirdAttendanceStatusID { get; set; }
            public bool ShowCourseAssessmentsTable { get; set; }
            public bool UseAssessmentPeriodTypeAbbreviation { get; set; }
            public bool IncludeAFinalAverage { get; set; }
            public string AssessmentPeriodIDsForGradeAverages { get; set; }
            public bool UseClosestAssessmentPeriodInstead { get; set; }
            public string LabelForFinalAverageColumn { get; set; }
            public string LabelForSelectedPeriodsAveragesColumns { get; set; }
            public string PercentAsDecimalOrWhole { get; set; }
            public bool IncludeAllAssessmentPeriodsForMasterCoursesInTerm { get; set; }
        }

        /// <summary>
        /// Checks the chosen options before the report runs and returns every problem found, not
        /// only the first.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            // Each failed check adds one result keyed by property name, so several fields can be
            // flagged at once.
            var vrc = ValidationResultCollection.Success;

            var term_id = Parameters.TermID;
            var program_id = Parameters.ProgramID;
            var assessment_period_id = Parameters.AssessmentPeriodID;
            // Only when this is true are the two transcript program IDs required.
            var show_transript = Parameters.ShowTranscriptFullSummary;
            // transcript_end is read from TranscriptFullStartProgramID and transcript_start from
            // TranscriptFullEndProgramID. Each null check below adds the message for the field it
            // was read from.
            var transcript_end = Parameters.TranscriptFullStartProgramID;
            var transcript_start = Parameters.TranscriptFullEndProgramID;

            // A missing term, program or assessment period each adds its own "please select"
            // result under that field's name.
            if (!ValidateParameter.EnsureGuidIsNotEmpty<ByTermAndProgramQuery>(term_id, "TermID", "GetList", false)) vrc.AddResult("TermID", "Please select a Term.");
            if (!ValidateParameter.EnsureGuidIsNotEmpty<ByTermAndProgramQuery>(program_id, "ProgramID", "GetList", false)) vrc.AddResult("ProgramID", "Please select a Program.");
            if (!ValidateParameter.EnsureGuidIsNotEmpty<ByTermAndProgramQuery>(assessment_period_id, "AssessmentPeriodID", "GetList", false)) vrc.AddResult("AssessmentPeriodID", "Please select an Assessment Period.");
            // The term and program lookup runs only when both IDs have values. If either is
            // missing, only the "please select" result appears, not the membership message as
            // well.
            if (term_id.HasValue && program_id.HasValue) {
                // Get is called with both plain Guid values. Only a null result counts as a
                // failure here.
                var termjoinprogram = TermJoinProgram.App.Get(term_id.Value, program_id.Value);
                // A null result means no TermJoinProgram links this term and program. The message
                // goes under ProgramID, so the program is the choice shown as wrong.
                if (termjoinprogram == null)
                    vrc.AddResult("ProgramID", "The Program selected is not part of the Term selected!");
            }
            // Start and end programs are needed only for the full transcript. Results are keyed to
            // TranscriptFullStartProgramID and TranscriptFullEndProgramID so each message points
            // at its own field.
            if (show_transript) {
                if (transcript_end == null) vrc.AddResult("TranscriptFullStartProgramID", "The Full Transcript Start Program is required when Show Full Transcript is checked.");
                if (transcript_start == null) vrc.AddResult("TranscriptFullEndProgramID", "The Full Transcript End Program is required when Show Full Transcript is checked.");
            }
            return vrc;
        }

        /// <summary>
        /// One report per enrollment of the term and program (narrowed to StudentID or
        /// EnrollmentID), with one item per course registration on report (narrowed to CourseID):
        /// its title, description when asked for, and its narratives for AssessmentPeriodID and
        /// SecondAssessmentPeriodID; the attendance summaries when asked for; the school's name
        /// and address.
        /// </summary>
        public override List<ByTermAndProgramQuery> Run(Parameters Parameters)
        {
            // The school address settings are read once, before any query, and reused for every
            // report row.
            var c1 = ClientSettings.CompanyAddressLine1.GetValue(); var c2 = ClientSettings.CompanyAddressLine2.GetValue();
            var city = ClientSettings.CompanyCity.GetValue(); var state = ClientSettings.CompanyState.GetValue(); var zip = ClientSettings.CompanyZipCode.GetValue();
            // Every query result is materialized with ToList, and the per-row loop also runs
            // inside this using block. Nothing needs the context after Run returns.
            using (var ctx = (PlatformDataContext)new Enrollment().GetDataContext())
            {
                // Report order comes from last name, then first name. The loop's counter follows
                // this order, so with students Adams and Baker, Adams gets OrderingNumber 1 and
                // Baker gets 2.
                var reports = (from e in ctx.tw_Enrollments
                               let tjp = e.tw_TermJoinProgram
                               let adm = e.tw_Admission
                               let s = adm.tw_Student
                               let p = s.tw_Person
                               where tjp.TermID == Parameters.TermID && tjp.ProgramID == Parameters.ProgramID
                                   && (Parameters.StudentID == null || s.StudentID == Parameters.StudentID) && (Parameters.EnrollmentID == null || e.EnrollmentID == Parameters.EnrollmentID)
                               orderby p.Lastname, p.Firstname
                               select new ByTermAndProgramQuery
                               {
                                   // Display titles are joined in the query. For a term "Fall" and
                                   // program "Grade 5", TermAndProgramDisplayTitle is "Fall Grade
                                   // 5" and TermProgramDisplay is "Fall - Grade 5". The school,
                                   // parent, attendance and item fields are filled later in the
                                   // loop.
                                   StudentID = s.StudentID, StudentFirstName = p.Firstname, StudentLastName = p.Lastname, StudentDisplayTitle = p.Firstname + " " + p.Lastname,
                                   StudentDateOfBirth = p.DateOfBirth, StudentIdentification = s.StudentIdentification, GovernmentIdentification = s.GovernmentIdentification,
                                   ProgramID = tjp.ProgramID, ProgramTitle = tjp.tw_Program.Title, TermID = tjp.TermID, TermTitle = tjp.tw_Term.Title,
                                   TermAndProgramDisplayTitle = tjp.tw_Term.Title + " " + tjp.tw_Program.Title, TermProgramDisplay = tjp.tw_Term.Title + " - " + tjp.tw_Program.Title,
                                   TermProgramDisplayShort = tjp.tw_Term.TranscriptAbbreviation + " " + tjp.tw_Program.Abbreviation,
                                   AttendanceTableCSV = e.AttendanceTableCSV, EnrollmentID = e.EnrollmentID, AdmissionTranscriptNotes = adm.TranscriptNotes, EnrollmentTranscriptNotes = e.TranscriptNotes
                               }).ToList();
                // The IDs go into a Contains filter, so the registrations of all reports come back
                // in one query, not one per enrollment.
                var enrollment_ids = reports.Select(x => x.EnrollmentID).ToList();
                // Only registrations flagged OnReport count. Ordering by course title fixes the
                // item order inside each report, since Order is later taken from the position
                // within this sorted list.
                var items = (from r in ctx.tw_Registrations
                             where enrollment_ids.Contains(r.EnrollmentID) && r.OnReport && (Parameters.CourseID == null || r.CourseID == Parameters.CourseID)
                             let c = r.tw_Course
                             orderby c.Title
                             select new
                             {
                                 // Grade is the title of the assessment linked through the
                                 // registration's join row for AssessmentPeriodID, or null if
                                 // there is none. Teacher sorts on Default descending, so a
                                 // default teacher comes first when one exists. Both narratives
                                 // take only the first text found for their period.
                                 r.EnrollmentID, r.RegistrationID, c.CourseID, c.Title, c.Description, c.DepartmentID,
                                 Grade = ctx.tw_Assessments.Where(a => a.AssessmentID == r.tw_RegistrationJoinAssessmentPeriods.Where(x => x.AssessmentPeriodID == Parameters.AssessmentPeriodID).Select(x => x.AssessmentID).FirstOrDefault()).Select(a => a.Title).FirstOrDefault(),
                                 Teacher = c.tw_CourseJoinTeachers.OrderByDescending(t => t.Default).Select(t => t.tw_Teacher.tw_Person.Firstname + " " + t.tw_Teacher.tw_Person.Lastname).FirstOrDefault(),
                                 Narrative = r.tw_RegistrationJoinAssessmentPeriods.Where(x => x.AssessmentPeriodID == Parameters.AssessmentPeriodID).SelectMany(x => x.tw_AssessmentNarratives).Select(x => x.NarrativeText).FirstOrDefault(),
                                 SecondNarrative = r.tw_RegistrationJoinAssessmentPeriods.Where(x => x.AssessmentPeriodID == Parameters.SecondAssessmentPeriodID).SelectMany(x => x.tw_AssessmentNarratives).Select(x => x.NarrativeText).FirstOrDefault()
                             }).ToList();
                // The gradebook scores of those registrations for the period (or for no period), by category.
                var registration_ids = items.Select(x => x.RegistrationID).ToList();
                // Ordering by due date, then title, carries through GroupBy below, so each
                // category's entries are numbered in that order.
                var scores = (from g in ctx.tw_RegistrationJoinGradebookEntries
                              where registration_ids.Contains(g.RegistrationID)
                              let ge = g.tw_GradebookEntry
                              where ge.CourseJoinAssessmentPeriodID == null || ge.tw_CourseJoinAssessmentPeriod.AssessmentPeriodID == Parameters.AssessmentPeriodID
                              orderby ge.DueDate, ge.Title
                              select new { g.RegistrationID, ge.GradebookCategoryID, ge.Title, g.Points, ge.TotalPoints, ge.IsExtraCredit, ge.DueDate, g.Percentage }).ToList();
                // Entries with no category are left out of the lookup. They are still grouped
                // later under a null key and get a null Title.
                var category_ids = scores.Where(x => x.GradebookCategoryID.HasValue).Select(x => x.GradebookCategoryID.Value).Distinct().ToList();
                // Later lookups check ContainsKey first, so a category ID that is missing from the
                // table gives a null title and weight, not an exception.
                var categories = ctx.tw_GradebookCategories.Where(x => category_ids.Contains(x.GradebookCategoryID)).ToDictionary(x => x.GradebookCategoryID, x => x);
                // Gives null when points are null or the total is zero or below. Otherwise it
                // gives one decimal place: 7 of 8 gives "87.5%", and 2 of 3 gives "66.7%".
                Func<decimal?, decimal, string> percent = (points, total) => points.HasValue && total > 0 ? (points.Value * 100 / total).ToString("0.#") + "%" : null;
                // Looked up once, because the second period is the same for every item.
                var second_period = ctx.tw_AssessmentPeriods.Where(x => x.AssessmentPeriodID == Parameters.SecondAssessmentPeriodID).Select(x => x.tw_AssessmentPeriodType.Title).FirstOrDefault();
                // The students' active guardians' default addresses that receive mail, first guardian first, for the
                // mailing labels: the household's salutation (or the guardian's name) and the address.
                var student_ids = reports.Select(x => x.StudentID).ToList();
                // A guardian with several default mail addresses, or a student with several
                // guardians, gives several rows. The loop takes the first row per student, which
                // is the one with the lowest guardian Order.
                var households = (from st in ctx.tw_Students
                                  where student_ids.Contains(st.StudentID)
                                  from g in ctx.tw_Guardians
                                  where g.GuardianOfPersonID == st.PersonID && g.Active
                                  from aj in ctx.tw_AddressJoins
                                  where aj.ParentID == g.PersonID && aj.Default && aj.ReceiveMail
                                  orderby g.Order
                                  select new { st.StudentID, aj.tw_Address, g.tw_Person.Firstname, g.tw_Person.Lastname }).ToList();
                // The country setting and country dictionary are fetched once and passed to every
                // parent address built below.
                var company_country = ClientSettings.CompanyCountry.GetValue();
                var countries = WorldCountry.GetCountriesAsDictionary();
                // Pre-incremented in the loop, so numbering starts at 1.
                var number = 0;
                foreach (var report in reports)
                {
                    report.OrderingNumber = ++number;
                    // Every report row gets the same period ID from the options.
                    report.AssessmentPeriodID = Parameters.AssessmentPeriodID.Value;
                    // A new Guid on every run, so the same student gets a different value each
                    // time.
                    report.UniqueDuplexerID = Guid.NewGuid();
                    report.SchoolName = Parameters.ShowSchoolName ? ClientSettings.CompanyName.GetValue() : null;
                    report.SchoolAddress = AddressHelper.MakeAddressForReportNoCrLf(c1, c2, city, state, zip, null);
                    report.SchoolAddressMultiLine = AddressHelper.MakeAddressForReport(c1, c2, city, state, zip, null);
                    report.SchoolAddressOnlyStreet = c1;
                    report.SchoolAddressOnlyCity = city;
                    // City "Austin" and state "TX" give "Austin, TX". With zip "78701", the next
                    // line gives "Austin, TX 78701".
                    report.SchoolAddressCityState = string.Format("{0}, {1}", city, state);
                    report.SchoolAddressCityStateZip = string.Format("{0}, {1} {2}", city, state, zip);
                    // SchoolAddressFull is the same string as the single-line SchoolAddress.
                    report.SchoolAddressFull = report.SchoolAddress;
                    // Searches the household list again for each report. Students with no matching
                    // guardian address keep ParentSalutation and ParentAddress null.
                    var household = households.FirstOrDefault(x => x.StudentID == report.StudentID);
                    if (household != null)
                    {
                        var salutation = Address.App.GetAddressSalutation(household.tw_Address.AddressID);
                        // With no stored salutation, the guardian's name is used. Trim removes the
                        // stray space when one name part is empty, so first name "Ana" with an
                        // empty last name gives "Ana".
                        report.ParentSalutation = string.IsNullOrEmpty(salutation) ? (household.Firstname + " " + household.Lastname).Trim() : salutation;
                        // The address Region field is passed in the state position.
                        report.ParentAddress = AddressHelper.MakeAddressForReport(household.tw_Address.Address1, household.tw_Address.Address2, household.tw_Address.City, household.tw_Address.Region,
                            household.tw_Address.PostalCode, household.tw_Address.CountryCode, company_country, countries);
                    }
                    // No evaluation matrices are read here (the items' Matrices stay null), so there are no matrix scales.
                    report.Scales = new List<EvaluationMatrixScale.Full>();
                    // The term summary is computed for each student separately, one call per
                    // report.
                    report.AttendanceSummary = string.IsNullOrEmpty(Parameters.ShowAttendance) ? null : Attendance.ByProgramQuery.GenerateAttendanceSummaryForTerm(report.StudentID, report.TermID, true);
                    // Items keep the course-title order, and Order restarts at 0 for each
                    // enrollment. Category Points add all entries, extra credit included, but
                    // TotalPoints skips extra-credit entries. Entries of 8/10, 9/10 and 2
                    // extra-credit points give 19 of 20, or "95%". GradebookCategories is null
                    // when a registration has no scores. The overall percentage uses the same
                    // rules across all categories.
                    report.Items = items.Where(x => x.EnrollmentID == report.EnrollmentID).Select((x, i) => new EndOfSemesterItem
                    {
                        CourseID = x.CourseID, CourseTitle = x.Title, CourseDescription = Parameters.ShowCourseDescription ? x.Description : null, DepartmentID = x.DepartmentID, Order = i,
                        AssessmentTitle = x.Grade, TeacherTitle = x.Teacher, NarrativeText = Parameters.ShowNarrative ? x.Narrative : null,
                        SecondNarrativeAssessmentTitle = second_period, SecondNarrativeText = Parameters.ShowNarrative ? x.SecondNarrative : null,
                        TitleFont = Parameters.TitleFont, EnrollmentTranscriptNotes = report.EnrollmentTranscriptNotes, AdmissionTranscriptNotes = report.AdmissionTranscriptNotes,
                        CourseAttendanceSummary = Parameters.ShowCourseAttendance ? Attendance.ByProgramQuery.GenerateAttendanceSummaryForCourse(report.StudentID, x.CourseID) : null,
                        GradebookCategories = scores.Any(g => g.RegistrationID == x.RegistrationID) ? scores.Where(g => g.RegistrationID == x.RegistrationID).GroupBy(g => g.GradebookCategoryID).Select(g => new EOSGradebookCategory
                        {
                            Title = g.Key.HasValue && categories.ContainsKey(g.Key.Value) ? categories[g.Key.Value].Title : null,
                            Points = g.Sum(e => e.Points), PointsDisplay = g.Sum(e => e.Points)?.ToString("0.##"),
                            TotalPoints = g.Where(e => !e.IsExtraCredit).Sum(e => e.TotalPoints), TotalPointsDisplay = g.Where(e => !e.IsExtraCredit).Sum(e => e.TotalPoints).ToString(),
                            PercentDisplay = percent(g.Sum(e => e.Points), g.Where(e => !e.IsExtraCredit).Sum(e => e.TotalPoints)),
                            WeightPercentDisplay = g.Key.HasValue && categories.ContainsKey(g.Key.Value) && categories[g.Key.Value].WeightPercentage.HasValue ? categories[g.Key.Value].WeightPercentage + "%" : null,
                            Entries = g.Select((e, n) => new EOSGradebookEntry
                            {
                                Title = e.Title, Points = e.Points, PointsDisplay = e.Points?.ToString("0.##"), TotalPoints = e.TotalPoints, TotalPointsDisplay = e.TotalPoints.ToString(),
                                Order = n, IsExtraCredit = e.IsExtraCredit, DueDate = e.DueDate, Percentage = e.Percentage, PercentageDisplay = percent(e.Points, e.TotalPoints)
                            }).ToList()
                        }).ToList() : null,
                        GradebookOverallPercentageDisplay = percent(scores.Where(g => g.RegistrationID == x.RegistrationID).Sum(g => g.Points), scores.Where(g => g.RegistrationID == x.RegistrationID && !g.IsExtraCredit).Sum(g => g.TotalPoints))
                    }).ToList();
                }
                // Rows come back in last-name, first-name order, each with its Items already
                // filled.
                return reports;
            }
        }

        #region Base Report Properties
        /// <summary>
        /// Fields below here describe one student's report, not the query options.
        /// </summary>
        public int OrderingNumber { get; set; }
        /// <summary>
        /// Filled by the enrollment query. The loop matches each row to its guardian household by
        /// this value.
        /// </summary>
        public Guid StudentID { get; set; }
        public string StudentFirstName { get; set; }
        public string StudentLastName { get; set; }
        public string StudentDisplayTitle { get; set; }
        /// <summary>
        /// Held as a string, taken straight from the person record.
        /// </summary>
        public string StudentDateOfBirth { get; set; }
        public string TermAndProgramDisplayTitle { get; set; }
        public string SchoolName { get; set; }
        public string SchoolID { get; set; }
        public string StudentIdentification { get; set; }
        public string GovernmentIdentification { get; set; }
        public string SchoolAddress { get; set; }
        public string SchoolAddressMultiLine { get; set; }
        public string SchoolAddressCityState { get; set; }
        public string SchoolAddressFull { get; set; }
        public string SchoolAddressOnlyStreet { get; set; }
        public string SchoolAddressOnlyCity { get; set; }
        public string SchoolAddressCityStateZip { get; set; }
        public string SchoolLogoLocation { get; set; }
        public Guid ProgramID { get; set; }
        /// <summary>
        /// Set in the loop from the options, so it is the same on every row of one run.
        /// </summary>
        public Guid AssessmentPeriodID { get; set; }
        public string ProgramTitle { get; set; }
        public Guid TermID { get; set; }
        public string TermTitle { get; set; }
        public string TermProgramDisplay { get; set; }
        public string TermProgramDisplayShort { get; set; }
        /// <summary>
        /// Filled only when a guardian address row matched this student.
        /// </summary>
        public string ParentSalutation { get; set; }
        public string ParentAddress { get; set; }

        /// <summary>
        /// Null unless the ShowAttendance option had text.
        /// </summary>
        public string AttendanceSummary { get; set; }
        public string TranscriptSummary { get; set; }
        public string TranscriptTermSummary { get; set; }

        /// <summary>
        /// One entry per on-report course registration of this enrollment, in course-title order.
        /// </summary>
        public List<EndOfSemesterItem> Items { get; set; }
        /// <summary>
        /// Run always sets an empty list here.
        /// </summary>
        public List<EvaluationMatrixScale.Full> Scales { get; set; }
        public string AdvisorFullName { get; set; }
        public string StudentReflection { get; set; }
        /// <summary>
        /// Copied from the enrollment record without changes.
        /// </summary>
        public string AttendanceTableCSV { get; set; }
        public Guid EnrollmentID { get; set; }
        /// <summary>
        /// Each report row carries its own Guid here, separate from StudentID and EnrollmentID.
        /// </summary>
        public Guid UniqueDuplexerID { get; set; }
        public string StudentProgramReflection { get; set; }
        public string StudentProgramInquiry { get; set; }
        /// <summary>
        /// Both transcript note fields are also copied onto each item of this row.
        /// </summary>
        public string AdmissionTranscriptNotes { get; set; }
        public string EnrollmentTranscriptNotes { get; set; }
        #endregion

        /// <summary>
        /// One narrative entry tied to a registration and assessment period.
        /// AssessmentNarrativeTypeID and PercentageEntered may be null, so callers must not assume
        /// a narrative type or percentage is set.
        /// </summary>
        public class SecondNarrativeItem
        {
            public string NarrativeText { get; set; }
            public Guid RegistrationJoinAssessmentPeriodID { get; set; }
            public Guid StudentID { get; set; }
            public Guid RegistrationID { get; set; }
            public Guid AssessmentPeriodID { get; set; }
            public Guid? AssessmentNarrativeTypeID { get; set; }
            public Guid CourseID { get; set; }
            public string AssessmentTitle { get; set; }
            public decimal? PercentageEntered { get; set; }
        }
    }
}
