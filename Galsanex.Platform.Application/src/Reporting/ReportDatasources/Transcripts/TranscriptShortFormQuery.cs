/*
 * Reshapes the output of the base transcripts query into a short-form grid, mutating each returned
 * transcript in place. For every program, the line items are grouped into one row per course or
 * master course, with one cell per term column. Optional course number and school-year average
 * columns are added, and the average is mapped back to a letter assessment. The query then
 * attaches a core requirement credit summary. It can prepend programs from outside schools,
 * folding their credits and credit-weighted GPA into the overall summary. Last, it builds the
 * header, GPA and credit strings that the report prints.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Search;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;


namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Transcripts
{
	/// <summary>
	/// Validation is inherited unchanged; all the short-form work happens in Run.
	/// </summary>
	public class TranscriptShortFormQuery : TranscriptsQuery
	{
		public override ValidationResultCollection ValidateParameters(Parameters Parameters)
		{
			var result = base.ValidateParameters(Parameters);

			return result;
		}

		/// <summary>
		/// Returns the same list the base query produced, after editing each item; if the base
		/// query returns null, null is returned untouched.
		/// </summary>
		public override List<Transcript> Run(Parameters Parameters)
		{
			//
			// run the transcripts query the big one
			//
			var transcripts = new TranscriptsQuery().Run(Parameters);

            if(transcripts != null)
            {
                //
                // setup decimal string
                //
                var honors_symbol = ClientSettings.TranscriptHonorsSymbol.GetValue();
                // Decimal places come from client settings; for example, 2 places turns the format
                // into "{0:0.00}", so 3.5 prints as "3.50".
                int credit_decimal_places = ClientSettings.TranscriptCreditsEarnedDecimalPlaces.GetValue();
                int gpa_decimal_places = ClientSettings.TranscriptGPADecimalPlaces.GetValue();
                string credit_format = "{0:0." + new string('0', credit_decimal_places) + "}";
                string gpa_format = "{0:0." + new string('0', gpa_decimal_places) + "}";
                // A new Guid for each run serves as the TermID of the synthetic course-number
                // column, so it cannot match a real term id. It is shared by native and outside
                // programs.
                Guid course_num_termid = Guid.NewGuid();

                // Assessments are loaded once per run and only when the average column is
                // requested; the average block reads them under the same flag, so null is not
                // dereferenced.
                IEnumerable<Assessment.Full> assessments = null;
                if (Parameters.ShowSuperTermAverage)
                {
                    assessments = Assessment.App.Search(null).PagedData;
                }

                foreach (var transcript in transcripts)
                {
                    #region student info display

                    // Pieces are joined with " | " only when something already precedes them. With
                    // no birth date shown, the text starts directly with the graduation date or
                    // the class-of title.
                    string c = "";

                    if (!string.IsNullOrEmpty(transcript.DateOfBirth) && Parameters.ShowStudentBirthdayInHeader)
                    {
                        // A date that fails to parse is silently skipped, so the header simply
                        // lacks that piece.
                        try
                        {
                            c += string.Format("DoB: {0:d}", Extension.ToDateTime(transcript.DateOfBirth));
                        }
                        catch { }


                    }
                    if (!string.IsNullOrEmpty(transcript.Graduated) && Parameters.ShowGraduationDateInHeader)
                    {
                        try
                        {
                            if (!string.IsNullOrEmpty(c)) c += " | ";
                            c += string.Format("Graduation Date: {0:d}", Extension.ToDateTime(transcript.Graduated));
                        }
                        catch { }
                    }


                    if (!string.IsNullOrEmpty(transcript.ClassOfTitle))
                    {
                        if (!string.IsNullOrEmpty(c)) c += " | ";
                        c += string.Format("Class Of: {0}", transcript.ClassOfTitle);
                    }

                    transcript.StudentInfoDisplayForShortForm = c;
                    transcript.SchoolAddressDisplay = AddressHelper.MakeAddressForReportNoCrLf(transcript.SchoolAddress1, transcript.SchoolAddress2, transcript.SchoolCity, transcript.SchoolState, transcript.SchoolZipCode, "");
                    // The newline and phone are appended even when the phone number is empty.
                    transcript.SchoolAddressDisplay = transcript.SchoolAddressDisplay + Environment.NewLine + transcript.SchoolPhoneNumber;

                    #endregion

                    #region build transcript programs and prep them to be displayed on report

                    if (transcript.Programs != null)
                    {
                        foreach (var program in transcript.Programs) // in most cases there will only be one program
                        {
                            #region define details

                            program.CourseHeaderTitle = "Course";
                            program.ShortFormDisplay = string.Format("{0} ({1})", program.Title, program.SuperTermTitle);


                            var terms = new List<Term.Full>();

                            // Program credits are the sum of the summaries' CreditsEarned, or 0
                            // when there are no summaries.
                            program.TotalCreditsEarned = (program.Summaries != null && program.Summaries.Count > 0) ? program.Summaries.Select(x => x.CreditsEarned).Sum() : 0;

                            var course_rows = new List<TranscriptMasterCourseLineItem>();

                            #endregion

                            #region create terms put columns

                            if (program.LineItems != null)
                            {
                                //
                                // put numers column in
                                //
                                if (Parameters.ShowCourseNumbers)
                                {
                                    // The BeginDate "1900-01-01" makes this column sort first.
                                    // Ordering compares BeginDate as strings, so this only works
                                    // while real term dates are rendered year-first.
                                    terms.Add(new Term.Full() { TermID = course_num_termid, BeginDate = "1900-01-01", Code = "Num" });
                                }

                                foreach (var item in program.LineItems)
                                {
                                    //
                                    // populate terms
                                    //
                                    var term_header = terms.Where(x => x.TermID == item.TermID).FirstOrDefault();

                                    if (term_header == null)
                                    {
                                        terms.Add(new Term.Full() { TermID = item.TermID, BeginDate = Extension.ToProperString(item.TermBegins), Code = item.TermTranscriptAbbreviation });
                                    }
                                }

                                //
                                // put average column in
                                //
                                if (Parameters.ShowSuperTermAverage)
                                {
                                    // Guid.Empty marks the average cell, which is found and
                                    // skipped later by that id, and the BeginDate "3000-01-01"
                                    // sorts it last.
                                    terms.Add(new Term.Full() { TermID = Guid.Empty, BeginDate = "3000-01-01", Code = "Avg" });
                                }

                                // Order is assigned in ascending BeginDate; the terms list itself
                                // is not reordered, so every later use sorts by Order.
                                int j = 0;
                                foreach (var term in terms.OrderBy(x => x.BeginDate))
                                {
                                    term.Order = j;
                                    j++;
                                }


                                //
                                // build term assessments
                                //

                                foreach (var course in program.LineItems)
                                {
                                    // Rows are keyed by master course id when there is one, else
                                    // by course id. Classes of the same master course in different
                                    // terms therefore collapse into one row.
                                    var check_course_id = (course.MasterCourseID ?? course.CourseID);
                                    var course_row = course_rows.Where(x => x.CourseOrMasterCourseID == check_course_id).FirstOrDefault();

                                    if (course_row == null)
                                    {

                                        // The first line item for a key supplies the title,
                                        // number, assessment group and honors flag. Each row gets
                                        // one empty cell per term column, including the Num and
                                        // Avg columns.
                                        course_row = new TranscriptMasterCourseLineItem()
                                        {
                                            CourseOrMasterCourseID = check_course_id,
                                            CourseTitle = (course.MasterCourseID == null) ? course.ClassTitle : course.MasterCourseTitle,
                                            CourseNumber = course.MasterCourseNumber ?? course.ClassCourseNumber,

                                            CreditsEarned = 0,
                                            AssessmentGroupID = course.ClassAssessmentGroupID,
                                            IsHonors = course.IsHonors,
                                            DoAverage = course.AssessmentEarnsCredit && course.CreditTypeEarnCredit && course.AssessmentInGPA && course.ClassInGPA && course.CreditTypeInGPA && course.RegInGPA,

                                            TermAssessments = terms.OrderBy(x => x.Order).Select(x => new TranscriptMasterCourseTerm() { TermOrder = x.Order, TermID = x.TermID, TermAbbreviation = x.Code, ClassAssessmentGroupID = course.ClassAssessmentGroupID, AssessmentDisplay = "", CourseID = check_course_id }).ToList()
                                        };

                                        //
                                        // Add (Honors) to the display name
                                        //
                                        if (course_row.IsHonors && !String.IsNullOrEmpty(honors_symbol) && !course_row.CourseTitle.EndsWith(honors_symbol))
                                            course_row.CourseTitle = course_row.CourseTitle + " " + honors_symbol;

                                        course_rows.Add(course_row);
                                    }


                                    // A cell always exists here because every line item's TermID
                                    // was added to terms above. If two line items of one row share
                                    // a term, the later one overwrites the cell.
                                    var term_assessment = course_row.TermAssessments.Where(x => x.TermID == course.TermID).FirstOrDefault();

                                    // A percentage is shown rounded to a whole number with
                                    // Math.Round's default to-even rule, so 88.5 shows "88" and
                                    // 89.5 shows "90". Without a percentage, the assessment
                                    // abbreviation is shown.
                                    term_assessment.AssessmentDisplay = (course.AssessmentPercentageEntered == null) ? course.AssessmentAbbreviation : Math.Round(course.AssessmentPercentageEntered.Value, 0).ToString();
                                    // The letter grade prefers the stored abbreviation and only
                                    // computes one from the percentage when the abbreviation is
                                    // null.
                                    if (course.AssessmentPercentageEntered != null) term_assessment.AssessmentPercentageAsLetterGrade = course.AssessmentAbbreviation ?? Assessment.App.PercentageToLetterGrade(course.AssessmentPercentageEntered.Value);
                                    term_assessment.AssessmentID = course.AssessmentID;
                                    term_assessment.AssessmentPercentageEntered = course.AssessmentPercentageEntered;
                                    term_assessment.AssessmentPercentWhenLetterGrade = course.AssessmentPercentWhenLetterGrade;

                                    // Averaging stays enabled only if every line item in the row
                                    // earns credit and counts in GPA on all six flags; one failing
                                    // item disables it.
                                    course_row.DoAverage = course_row.DoAverage && course.AssessmentEarnsCredit && course.CreditTypeEarnCredit && course.AssessmentInGPA && course.ClassInGPA && course.CreditTypeInGPA && course.RegInGPA;

                                    // Line items with differing assessment groups also disable
                                    // averaging, since one group's letter scale must map the
                                    // result. A row whose group is null skips this check but is
                                    // excluded from averaging later anyway.
                                    if (course_row.DoAverage && course_row.AssessmentGroupID.HasValue && course_row.AssessmentGroupID != course.ClassAssessmentGroupID) course_row.DoAverage = false;

                                    // Credits accumulate across all line items grouped into the
                                    // row.
                                    course_row.CreditsEarned += course.CreditsEarned;
                                }



                                //
                                // build course numbers column
                                //
                                if (Parameters.ShowCourseNumbers)
                                {
                                    // The Num cell exists in every row because the Num term was
                                    // added before the rows were built.
                                    foreach (var row in course_rows)
                                    {
                                        var row_term_num = row.TermAssessments.Where(x => x.TermID == course_num_termid).FirstOrDefault();

                                        row_term_num.AssessmentDisplay = row.CourseNumber;
                                        row_term_num.IsCourseNumber = true;
                                    }
                                }

                                //
                                // build SuperTerm Avg column
                                //
                                if (Parameters.ShowSuperTermAverage)
                                {
                                    foreach (var course_row in course_rows)
                                    {
                                        // Rows not eligible for averaging, or without an
                                        // assessment group, keep an empty Avg cell.
                                        if (course_row.DoAverage == false || !course_row.AssessmentGroupID.HasValue) continue;

                                        // This lazy filter restricts the final letter lookup to
                                        // the row's own assessment group.
                                        var course_assessments = assessments.Where(x => x.AssessmentGroupID == course_row.AssessmentGroupID);
                                        decimal? final_percent = null;

                                        foreach (var term_avg in course_row.TermAssessments)
                                        {
                                            if (term_avg.TermID == Guid.Empty)
                                            {
                                                continue; //skip avg cell
                                            }

                                            var term_percent = term_avg.AssessmentPercentageEntered;

                                            // A letter-only grade is converted through its
                                            // assessment's PercentWhenLetterGrade. This happens
                                            // only when the assessment is found, earns credit and
                                            // is in GPA; otherwise the term adds nothing.
                                            if (term_percent == null && term_avg.AssessmentID != null)
                                            {
                                                //
                                                // get the assessment and vet it
                                                //
                                                var assessment_term = assessments.Where(x => x.AssessmentID == term_avg.AssessmentID).FirstOrDefault();

                                                if (assessment_term != null && assessment_term.EarnedCredit == true && assessment_term.InGPA == true)
                                                {
                                                    if (assessment_term.PercentWhenLetterGrade == null)
                                                    {
                                                        // A qualifying letter assessment without a
                                                        // percentage equivalent aborts the whole run.
                                                        throw new Exception($"Cannot print a transcript because the Assessment: \"{assessment_term.Title}\" does not have a value for PercentWhenLetterGrade.  This value is needed to calculate the average letter grade for the School Year.");
                                                    }

                                                    term_percent = assessment_term.PercentWhenLetterGrade;
                                                }
                                            }

                                            if (term_percent != null)
                                            {
                                                // A running pairwise mean, so later terms weigh
                                                // more. For example, 80, 90 and 100 give (80+90)/2 =
                                                // 85, then (85+100)/2 = 92.5, not 90.
                                                final_percent = (final_percent == null) ? term_percent : (final_percent.Value + term_percent) / 2;
                                            }
                                        }

                                        if (final_percent != null)
                                        {
                                            //
                                            // put value in avg cell
                                            //
                                            var term_avg_cell = course_row.TermAssessments.Where(x => x.TermID == Guid.Empty).FirstOrDefault();
                                            // The chosen assessment has the highest PercentAtLeast
                                            // not above the average. With thresholds 90, 80 and
                                            // 70, an average of 92.5 maps to the 90 assessment and
                                            // 79.9 maps to the 70 one.
                                            var assessment_term = course_assessments.Where(x => x.PercentAtLeast <= final_percent).OrderByDescending(x => x.PercentAtLeast).FirstOrDefault();

                                            if (assessment_term == null)
                                            {
                                                // An average below every threshold in the group
                                                // aborts the whole run.
                                                throw new Exception($"Cannot print a transcript because there is an average School Year percentage which does not match any known Assessment: {final_percent.Value:F4}.  There should be an Assessment whose Percent At Least value is less than this percentage.  The value is needed to calculate the average letter grade for the School Year.");
                                            }

                                            term_avg_cell.AssessmentDisplay = assessment_term.Abbreviation;
                                        }
                                    }



                                }

                            }

                            #endregion

                            #region Optionally supress terms for the whole report if parameter is false

                            // When terms are hidden, only the Avg and Num cells survive, and only
                            // those whose columns were added. Outside programs below are not
                            // filtered.
                            if(!Parameters.ShowTerms)
                            {
                                foreach (var course_row in course_rows)
                                {
                                    if(course_row.TermAssessments != null)
                                        course_row.TermAssessments = course_row.TermAssessments.Where(x => x.TermID == Guid.Empty || x.TermID == course_num_termid).ToList();
                                }
                            }

                            #endregion

                            #region reprogram back to transcript items

                            program.ShortFormLineItems = course_rows;
                            // The program GPA uses the GPA decimal places and the totals use the
                            // credit decimal places, both from client settings.
                            program.ProgramGPADescription = string.Format("{0} GPA: {1}", program.Title, string.Format(gpa_format, program.GPA));
                            program.ProgramTotalCreditsDesciprtion = string.Format("Total Credits: {0}", string.Format(credit_format, program.TotalCreditsEarned));

                            #endregion
                        }
                    }


                    #endregion

                    #region set core requirements

                    if (Parameters.ShowCoreRequirementJoinID != null)
                    {
                        // The earned and required totals are summed over all requirement areas and
                        // stay 0 when the summary or its areas are null.
                        CoreRequirementJoin.Full crj = CoreRequirementJoin.App.GetFullRequirementSummaryForStudent(transcript.AdmissionID, Parameters.ShowCoreRequirementJoinID.Value);

                        var sb = new StringBuilder("Total Credits Completed / Required: ");
                        decimal req_sum = 0, earn_sum = 0;

                        if (crj != null && crj.Areas != null)
                        {
                            req_sum = crj.Areas.Select(x => x.CreditsRequired).Sum();
                            earn_sum = crj.Areas.Select(x => x.Earned).Sum();
                        }

                        sb.AppendFormat("{0} / {1}", TextHelper.FormatDecimalToTwoPlaces(earn_sum), TextHelper.FormatDecimalToTwoPlaces(req_sum));

                        // When no summary is returned, the built text is discarded and
                        // CoreRequirementSummary becomes null.
                        if (crj != null) crj.SummaryDescription = sb.ToString();
                        transcript.CoreRequirementSummary = crj;
                    }

                    #endregion

                    #region deal with transcript programs from other schools (big screw)

                    if (Parameters.ShowOutsideTranscript)
                    {
                        var transcript_legacy_programs = OutsideSuperTerm.App.GetFullForStudentByAdmission(transcript.AdmissionID);

                        if (transcript_legacy_programs != null && transcript_legacy_programs.Count > 0)
                        {
                            // Programs are walked latest-first, and each is inserted at index 0.
                            // The final order is therefore earliest-first, and all outside
                            // programs come ahead of native ones.
                            foreach (var obs in transcript_legacy_programs.OrderByDescending(x => x.BeginDate))
                            {
                                //
                                // put supertens/programs in at the first of the transcript out side the loop
                                //
                                var storage = new TranscriptProgram();

                                storage.CourseHeaderTitle = "Transfer Course";
                                storage.IsOutside = true;
                                storage.Title = obs.SchoolName;
                                storage.SuperTermTitle = obs.Abbreviation;
                                storage.ShortFormDisplay = string.Format("{0} ({1})", storage.Title, storage.SuperTermTitle);

                                //
                                // add column for course numbers
                                //
                                if (Parameters.ShowCourseNumbers)
                                {
                                    // The course-number column is added to the fetched outside
                                    // program's own Terms list, using the shared course-number id.
                                    obs.Terms.Add(new OutsideTerm() { OutsideTermID = course_num_termid, Abbreviation = "Num" });
                                }

                                var course_rows = new List<TranscriptMasterCourseLineItem>();

                                foreach (var old_term in obs.Courses.OrderBy(x=>x.Order))
                                {
                                    // Each outside course becomes one row in course Order, with
                                    // averaging off. The Num cell shows the course number and
                                    // every other cell shows the first assessment recorded for
                                    // that term, or "" when none exists.
                                    var tmci = new TranscriptMasterCourseLineItem()
                                    {
                                        CourseTitle = old_term.Title,
                                        CreditsEarned = old_term.TotalCredits ?? 0,
                                        CourseNumber = old_term.CourseNumber,
                                        DoAverage = false,
                                        IsHonors = false,
                                        TermAssessments = obs.Terms.OrderBy(x => x.Order).Select(x =>
                                                new TranscriptMasterCourseTerm()
                                                {
                                                    AssessmentDisplay = ((x.OutsideTermID == course_num_termid) ? old_term.CourseNumber :
                                                        ((old_term.Assessments.Where(y => y.OutsideTermID == x.OutsideTermID).FirstOrDefault()) == null ? "" : old_term.Assessments.Where(y => y.OutsideTermID == x.OutsideTermID).FirstOrDefault().AssessmentDisplay)),
                                                    TermAbbreviation = x.Abbreviation,
                                                    IsCourseNumber = (x.OutsideTermID == course_num_termid),
                                                    TermID = x.OutsideTermID,
                                                    CourseTitle = old_term.Title,
                                                    CourseNumber = old_term.CourseNumber,
                                                    CourseCredits = old_term.TotalCredits ?? 0,
                                                    CourseID = old_term.OutsideCourseID,
                                                    DepartmentTitle = old_term.DepartmentTitle,
                                                }).ToList()
                                    };


                                    course_rows.Add(tmci);
                                }

                                storage.GPA = obs.GPA;
                                // Outside credits sum each course's TotalCredits, with null
                                // counted as 0.
                                storage.TotalCreditsEarned = course_rows.Select(x => x.CreditsEarned).Sum();

                                storage.ShortFormLineItems = course_rows;
                                storage.ProgramGPADescription = string.Format("{0} GPA: {1}", obs.SchoolName, string.Format(gpa_format, obs.GPA));
                                storage.ProgramTotalCreditsDesciprtion = string.Format("Total Credits: {0}", string.Format(credit_format, storage.TotalCreditsEarned));


                                // Programs is used here without a null check, unlike the
                                // native-program loop above.
                                transcript.Programs.InsertAt(0, storage);

                                // Outside GPA is merged weighted by credits. For example, 3.0 over
                                // 20 credits plus 4.0 over 10 credits gives (60+40)/30, about
                                // 3.33, with 30 credits used.
                                if (obs.IncludeInGPACalculations)
                                {
                                    //
                                    // build summary
                                    //
                                    decimal? sum_gpa = transcript.OverallSummary.GPA.GetValueOrDefault() * transcript.OverallSummary.GPATotalCreditsUsed;
                                    decimal sum_gpa_2 = obs.GPA * storage.TotalCreditsEarned;
                                    decimal total_credits = transcript.OverallSummary.GPATotalCreditsUsed + storage.TotalCreditsEarned;

                                    // A zero credit total yields 0 instead of dividing by zero.
                                    transcript.OverallSummary.GPA = (total_credits == 0) ? 0 : (sum_gpa + sum_gpa_2) / total_credits;
                                    transcript.OverallSummary.GPATotalCreditsUsed = total_credits;

                                    if(Parameters.ShowCollegeAdmissionGPA)
                                    {
                                        decimal sum_gpa_for_admission = transcript.OverallSummary.CollegeAdmissionGPA.GetValueOrDefault() * transcript.OverallSummary.CollegeAdmissionGPATotalCreditsUsed;
                                        // A missing outside admission GPA counts as 0, but its
                                        // credits still enter the weighting, which pulls the
                                        // merged value down.
                                        decimal sum_gpa_for_admission_2 = (obs.CollegeAdmissionGPA ?? 0) * storage.TotalCreditsEarned;
                                        decimal total_credits_for_admission = transcript.OverallSummary.CollegeAdmissionGPATotalCreditsUsed + storage.TotalCreditsEarned;

                                        transcript.OverallSummary.CollegeAdmissionGPA = (total_credits_for_admission == 0) ? 0 : ((sum_gpa_for_admission + sum_gpa_for_admission_2) / total_credits_for_admission);
                                        transcript.OverallSummary.CollegeAdmissionGPATotalCreditsUsed = total_credits_for_admission;
                                    }

                                }

                                // Outside credits are added to the total whether or not the
                                // program counts toward GPA.
                                transcript.OverallSummary.CreditsEarned += storage.TotalCreditsEarned;
                            }
                        }
                    }

                    #endregion

                    #region cummulative gpa string

                    // The finished line reads like "CUM GPA: 3.33 | ADM GPA: 3.50 | Total Credits:
                    // 30.00", with the admission part present only when requested.
                    var cum_sb = string.Format("CUM GPA: {0}", string.Format(gpa_format, transcript.OverallSummary.GPA.GetValueOrDefault()));

                    if (Parameters.ShowCollegeAdmissionGPA)
                    {
                        var title_guess = ClientSettings.CollegeAdmissionGPATitleOnReports.GetValue();

                        // An empty setting falls back to the title "ADM".
                        if (String.IsNullOrEmpty(title_guess)) title_guess = "ADM";

                        cum_sb += string.Format(" | {0} GPA: {1}", title_guess, string.Format(gpa_format, transcript.OverallSummary.CollegeAdmissionGPA.GetValueOrDefault()));
                    }
                    
                    cum_sb += string.Format(" | Total Credits: {0}", string.Format(credit_format, transcript.OverallSummary.CreditsEarned));
                    
                   

                    transcript.CummulativeGPADescription = cum_sb;

                    // The parameter message is copied onto every transcript unchanged.
                    transcript.ReportMessage = Parameters.ReportMessage;

                    #endregion
                }
            }


            return transcripts;
        }
    }
}
