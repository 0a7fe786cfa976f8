/*
 * Builds one transcript record per admission for a report. Run takes the rows from
 * GetTranscriptItems, copies student, school, address and guardian details onto a Transcript, and
 * groups the rows by program into TranscriptProgram objects that carry per-term, per-department
 * and overall GPA summaries. GetProgramSummary, GetProgramDepartmentSummaries and
 * GetOverallSummary apply the same rules: a row counts only when both its registration and its
 * class are on the transcript, its credits are the class credits scaled by the registration's
 * percent of credit, and separate sets of four flags decide whether it enters the plain GPA and
 * the college admission GPA. Run also writes each admission's weighted overall GPA back to the
 * stored admission record, so running the report changes data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application;

using Galsanex.Common.Lib.Helpers;
//TW-Using

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Transcripts
{
    //TW-Start Query Definition
    public partial class TranscriptsQuery : GalsanexReportDatasourceBase<TranscriptsQuery.Parameters, Transcript>
    {
        /// <summary>
        /// Inputs for Run; the nullable IDs narrow or anchor the set of rows fetched, and the flags
        /// are carried for the report.
        /// </summary>
        public class Parameters
        {
            public Guid? AdmissionID { get; set; }
            /// <summary>
            /// When null, Run falls back to the client setting for the quick transcript start
            /// program; EndProgramID falls back the same way.
            /// </summary>
            public Guid? StartProgramID { get; set; }
            public Guid? EndProgramID { get; set; }
            public Guid? RunForProgramID { get; set; }
            public Guid? GatherTermID { get; set; }
            public Guid? IncludeOnTranscriptStartTermID { get; set; }
            public Guid? IncludeOnTranscriptEndTermID { get; set; }
            public bool ShowWeightedHonors { get; set; }
            public bool UseWeightedGPAInSummary { get; set; }
            public string ReportMessage { get; set; }
            public string SignatureText { get; set; }
            public bool IncludeWithoutAssessment { get; set; }
            public bool ShowSuperTermAverage { get; set; }
            public bool ShowTerms { get; set; }
            public bool ShowCourseNumbers { get; set; }
            public bool ShowOutsideTranscript { get; set; }
            public Guid? ShowCoreRequirementJoinID { get; set; }
            public bool ShowCollegeAdmissionGPA { get; set; }
            public bool ShowStudentBirthdayInHeader { get; set; }
            public bool ShowGraduationDateInHeader { get; set; }
            public bool ShowCommunityService { get; set; }    
        }

        /// <summary>
        /// Performs no checks, so any combination of parameters, including all nulls, is accepted
        /// and passed to Run.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            return ValidationResultCollection.Success;
        }

        /// <summary>
        /// Produces one Transcript per TranscriptAdmission returned by GetTranscriptItems, then
        /// sorts the list by student name. Each admission is also loaded and updated in the
        /// database with its cumulative GPA inside the loop, so one call issues a read and a write
        /// per admission.
        /// </summary>
        public override List<Transcript> Run(Parameters Parameters)
        {
            Guid? AdmissionID = Parameters.AdmissionID;

            // Null-coalescing means an explicit parameter always wins over the client setting, and
            // only a null parameter uses the setting.
            Guid? StartProgramID = Parameters.StartProgramID ?? ClientSettings.QuickTranscriptStartProgram.GetValue();
            Guid? EndProgramID = Parameters.EndProgramID ?? ClientSettings.QuickTranscriptEndProgram.GetValue();
            Guid? RunForProgramID = Parameters.RunForProgramID;
            Guid? GatherTermID = Parameters.GatherTermID;
            Guid? IncludeOnTranscriptStartTermID = Parameters.IncludeOnTranscriptStartTermID;
            Guid? IncludeOnTranscriptEndTermID = Parameters.IncludeOnTranscriptEndTermID;
            bool ShowWeightedHonors = Parameters.ShowWeightedHonors;

            // School details are read once here and copied onto every transcript, so all
            // transcripts in one run show the same school block.
            var CompanyName = ClientSettings.CompanyName.GetValue();
            var CompanyAddressLine1 = ClientSettings.CompanyAddressLine1.GetValue();
            var CompanyAddressLine2 = ClientSettings.CompanyAddressLine2.GetValue();
            var CompanyCity = ClientSettings.CompanyCity.GetValue();
            var CompanyState = ClientSettings.CompanyState.GetValue();
            var CompanyZipCode = ClientSettings.CompanyZipCode.GetValue();
            var CompanyPhone = ClientSettings.CompanyPhoneNumber.GetValue();
            // Defaults to "US" when the setting is null; this value is passed to the address
            // formatter alongside each student's own country code.
            var CompanyCountry = ClientSettings.CompanyCountry.GetValue() ?? "US";
            var TranscriptMessage = ClientSettings.TranscriptMessage.GetValue();


            // Both assessment summaries are computed once, outside the loop, and the same strings
            // are assigned to every transcript.
            string AssessmentSummary = Assessment.App.CreateSummaryOfInGPA(false, false);
            string HonorsAssessmentSummary = Assessment.App.CreateSummaryOfInGPA(false, true);

            bool showNotesFromEnrollment = ClientSettings.TranscriptShowNotesFromAdmissionAndEnrollment.GetValue();
            Dictionary<string, string> countrylist = WorldCountry.GetCountriesAsDictionary();
            List<Transcript> output = new List<Transcript>();
            // The resolved program IDs, with client setting defaults already applied, are what
            // reach the row query.
            List<TranscriptAdmission> items = GetTranscriptItems(AdmissionID, StartProgramID, EndProgramID, RunForProgramID, GatherTermID, IncludeOnTranscriptStartTermID, IncludeOnTranscriptEndTermID);
            foreach (var item in items)
            {
                var admission = item.Admission;
                var student_person = item.Person;

                Transcript t = new Transcript();
                // Graduation and admitted dates are only set when present; otherwise those
                // transcript fields are left unassigned.
                if (admission.GraduationDate != null)
                    t.Graduated = Extension.ToDateTime(admission.GraduationDate).ToShortDateString();
                if (admission.AdmittedDate != null)
                    t.Enrolled = Extension.ToDateTime(admission.AdmittedDate).ToShortDateString();
                t.StudentID = admission.StudentID;
                t.AdmissionID = admission.AdmissionID;
                t.StudentPersonID = student_person.PersonID;

                t.Firstname = student_person.Firstname;
                t.Lastname = student_person.Lastname;
                // Display name is "First Last", for example "Ann Lee".
                t.StudentNameDisplay = string.Format("{0} {1}", t.Firstname, t.Lastname);


                t.StudentIdentification = item.StudentIdentification;
                t.GovernmentIdentification = item.GovernmentIdentification;

                // "M" maps to Male and "NB" to Non-Binary; any other value, including null or an
                // empty string, maps to Female.
                t.Gender = student_person.Gender == "M" ? "Male" :
                           student_person.Gender == "NB" ? "Non-Binary" : "Female";

                // A missing birth date is shown as the text "N/A" rather than left empty.
                t.DateOfBirth = student_person.DateOfBirth == null ? "N/A" :
                                Convert.ToDateTime(student_person.DateOfBirth).ToShortDateString();

                t.ClassOfTitle = item.ClassOfTitle;
                t.GraduationProgramOfStudyCode = item.GraduationProgramOfStudyCode;
                t.DiplomaTypeCode = item.DiplomaTypeCode;
                t.CurrentGradeLevel = item.CurrentGradeLevel;
                t.ClassOfGraduationDate = item.ClassOfGraduationDate;
                t.IsGraduated = item.IsGraduated;

                t.SchoolTitle = CompanyName;
                t.SchoolAddress1 = CompanyAddressLine1;
                t.SchoolAddress2 = CompanyAddressLine2;
                t.SchoolCity = CompanyCity;
                t.SchoolState = CompanyState;
                t.SchoolZipCode = CompanyZipCode;
                t.SchoolPhoneNumber = CompanyPhone;
                t.TranscriptMessage = TranscriptMessage;
                t.CommunitServiceHoursTotal = item.CommunityServiceHours;


                // The display address and salutation are set only when an address row exists; a
                // student without one keeps both fields unset.
                var studentPrimaryAddress = item.StudentAddress;
                if (studentPrimaryAddress != null)
                {
                    // Builds a single-line address from the parts; the school's country and the
                    // country dictionary are passed so the formatter can resolve the country code.
                    t.StudentPrimaryAddressForDisplay = AddressHelper.MakeAddressForReportNoCrLf(studentPrimaryAddress.Address1, studentPrimaryAddress.Address2,
                                                                                                studentPrimaryAddress.City, studentPrimaryAddress.Region,
                                                                                                studentPrimaryAddress.PostalCode, studentPrimaryAddress.CountryCode,
                                                                                                CompanyCountry, countrylist);

                    t.StudentPrimaryAddressSalutation = string.Format("{0} {1}",
                                                                      studentPrimaryAddress.ActualSalutationFirstname, studentPrimaryAddress.ActualSalutationLastname);
                }

                var studentSecondaryAddress = item.StudentSecondaryAddress;
                if (studentSecondaryAddress != null)
                {
                    t.StudentSecondaryAddressForDisplay = AddressHelper.MakeAddressForReportNoCrLf(studentSecondaryAddress.Address1, studentSecondaryAddress.Address2,
                                                                                                studentSecondaryAddress.City, studentSecondaryAddress.Region,
                                                                                                studentSecondaryAddress.PostalCode, studentSecondaryAddress.CountryCode,
                                                                                                CompanyCountry, countrylist);

                    t.StudentSecondaryAddressSalutation = string.Format("{0} {1}",
                                                                      studentSecondaryAddress.ActualSalutationFirstname, studentSecondaryAddress.ActualSalutationLastname);
                }


                // One guardian is shown with first and last name. With several, only first names
                // are joined: ["Ann", "Bob", "Cy"] gives "Ann, Bob and Cy", and two give "Ann and
                // Bob".
                var guardians = item.Guardians;
                if (guardians != null && guardians.Count > 0)
                {
                    if (guardians.Count == 1)
                    {
                        t.GuardiansForDisplay = guardians[0].Firstname + " " + guardians[0].Lastname;
                    }
                    else
                    {
                        // Takes every guardian except the last, comma separated; the last is
                        // appended after " and " on the next step.
                        string Guardians = string.Join(", ",
                                                          guardians.Take(guardians.Count - 1)
                                                                   .Select(x => x.Firstname).ToArray());

                        Guardians += " and " + guardians[guardians.Count - 1].Firstname;
                        t.GuardiansForDisplay = Guardians;
                    }
                }

                // When notes are hidden, enrollment notes are cleared on the rows themselves. This
                // must happen before the program loop below, because program notes and department
                // summaries read EnrollmentNotes from these same rows.
                if (showNotesFromEnrollment)
                {
                    t.AdmissionNotes = item.Admission.TranscriptNotes;
                }
                else
                {
                    t.AdmissionNotes = null;
                    if (item.Items != null)
                    {
                        foreach (var i in item.Items)
                            i.EnrollmentNotes = null;
                    }
                }

                // Joins the school address on one line, skipping empty parts. For "1 Main", "Suite
                // 2", "Town", "ST", "12345" and phone "555-0100" it gives "1 Main Suite 2, Town,
                // ST 12345 | T: 555-0100". With no address lines, no comma is added after them.
                string SchoolAddress = "";

                if (!string.IsNullOrEmpty(t.SchoolAddress1)) SchoolAddress = t.SchoolAddress1;
                if (!string.IsNullOrEmpty(t.SchoolAddress2)) SchoolAddress += string.Format(" {0}", t.SchoolAddress2);
                if (!string.IsNullOrEmpty(SchoolAddress)) SchoolAddress += ", ";
                if (!string.IsNullOrEmpty(t.SchoolCity)) SchoolAddress += t.SchoolCity;
                if (!string.IsNullOrEmpty(t.SchoolState)) SchoolAddress += string.Format(", {0}", t.SchoolState);
                if (!string.IsNullOrEmpty(t.SchoolZipCode)) SchoolAddress += string.Format(" {0}", t.SchoolZipCode);
                if (!string.IsNullOrEmpty(t.SchoolPhoneNumber)) SchoolAddress += string.Format(" | T: {0}", t.SchoolPhoneNumber);

                t.SchoolAddressDisplay = SchoolAddress;

                // Each distinct ProgramID yields exactly one TranscriptProgram on this transcript,
                // in the order the groups first appear in the rows.
                foreach (var program_group in item.Items.GroupBy(x => x.ProgramID))
                {
                    // Several rows can share one enrollment, so rows are reduced to one per
                    // EnrollmentID before summing service hours, which keeps hours from being
                    // counted once per row.
                    var distinct_class_item = item.Items.Where(x => x.ProgramID == program_group.Key)
                                                  .DistinctBy(x => x.Enrollment.EnrollmentID);

                    // Hours are null only when every enrollment in the program has null hours.
                    // Otherwise nulls are skipped in the sum: 5, null and 3 give 8.
                    decimal? programServiceHours = distinct_class_item.All(x => x.CommunityServiceHours == null) ? (decimal?)null : distinct_class_item.Sum(x => x.CommunityServiceHours);



                    // Holds the terms whose notes are already in program.EnrollmentNotes, so each
                    // term's notes are appended at most once.
                    List<Guid> termsAlreadyHandled = new List<Guid>();
                    TranscriptProgram program = null;
                    foreach (var l in program_group)
                    {
                        // The first row of the group seeds the program. Its Program and Terms are
                        // what GetProgramSummary receives, and its notes become the starting
                        // notes.
                        if ((program == null))
                        {
                            program = new TranscriptProgram()
                            {
                                ProgramID = l.ProgramID,
                                Title = l.ProgramTitle,
                                Order = l.ProgramOrder,
                                SuperTermID = l.SuperTermID,
                                SuperTermBeginDate = l.SuperTermBeginDate,
                                SuperTermTitle = l.SuperTermTitle,
                                LineItems = new List<TranscriptCourseLineItem>(),
                                EnrollmentNotes = l.EnrollmentNotes,
                                Summaries = GetProgramSummary(l.AdmissionID, l.Program, l.Terms, item.Items),
                                DepartmentSummaries = GetProgramDepartmentSummaries(l.ProgramID, item.Items, Parameters.UseWeightedGPAInSummary),
                                CommunityServiceHours = programServiceHours
                            };

                            // GetProgramSummary writes the same OverallGPA onto every summary it
                            // returns, so reading the first one gives the program's cumulative
                            // GPA. An empty list leaves GPA null.
                            program.GPA = program.Summaries == null || program.Summaries.Count == 0 ? (decimal?)null : program.Summaries[0].OverallGPA;
                            // The seeding row's term is marked even when its notes are empty, so
                            // later rows of that term never append notes.
                            termsAlreadyHandled.Add(l.TermID);
                        }
                        else
                        {
                            // A later term is marked only once a non-empty note from it has been
                            // appended; a row with empty notes leaves its term open for a later
                            // row of the same term.
                            if (!string.IsNullOrEmpty(l.EnrollmentNotes) && !termsAlreadyHandled.Contains(l.TermID))
                            {
                                program.EnrollmentNotes += Environment.NewLine + l.EnrollmentNotes;
                                termsAlreadyHandled.Add(l.TermID);
                            }
                        }

                        // Each row in the group becomes one line item, so the line items keep the
                        // grouped rows' order.
                        TranscriptCourseLineItem line_item = new TranscriptCourseLineItem();
                        line_item.CopyProperties(l);

                        program.LineItems.Add(line_item);
                        
                        
                    }

                    // Programs is created only when at least one program group exists.
                    t.Programs = t.Programs ?? new List<TranscriptProgram>();
                    t.Programs.Add(program);
                }

                t.AssessmentSummary = AssessmentSummary;
                t.HonorsAssessmentSummary = HonorsAssessmentSummary;
                // The overall summary spans all rows of the admission, across every program and
                // term, unlike the per-program summaries.
                t.OverallSummary = GetOverallSummary(item.Items);

                //DB UPDATE STUFF

                var adm = GalsanexCrudApplicationLogic<Admission, tw_Admission, Admission.Full, Guid, Admission.App>.Get(t.AdmissionID);

                // The stored cumulative GPA is the weighted overall GPA, so honors values are
                // included. If no row counted toward GPA, WeightedGPA is null and null is stored.
                adm.CumulativeGPALastUpdated = DateTime.UtcNow;
                adm.CumulativeGPA = t.OverallSummary.WeightedGPA;

                GalsanexCrudApplicationLogic<Admission, tw_Admission, Admission.Full, Guid, Admission.App>.Update(adm);




                output.Add(t);
            }



            //do this at the end

            output = output.OrderBy(x => x.Lastname).ThenBy(x => x.Firstname).ToList();

            return output;
        }

        /// <summary>
        /// Returns one summary per term of the program, ordered by term begin date, and only for
        /// terms with at least one on-transcript row. Each row's credits are ClassCredits times
        /// RegPercentOfCredit / 100, and a term GPA is the sum of credits times assessment value
        /// divided by the summed credits. Worked example: 1 credit with value 4 (honors value 5)
        /// and 0.5 credit with value 3 give GPA 5.5 / 1.5 = 3.667 and weighted GPA 6.5 / 1.5 =
        /// 4.333.
        /// </summary>
        internal static List<TranscriptProgramSummary> GetProgramSummary(Guid AdmissionID, Program Program, List<Term> Terms, List<TranscriptItem> items)
        {
            List<TranscriptProgramSummary> results = new List<TranscriptProgramSummary>();

            // The final accumulators run across all terms and feed the cumulative fields written
            // onto every summary at the end.
            bool finalIn = true;
            decimal finalSummedOverall, finalTotal, finalWeightedSummedOverall, finalWeightedTotal;
            finalSummedOverall = finalTotal = finalWeightedSummedOverall = finalWeightedTotal = 0;

            bool finalInAdmission = true;
            decimal finalAdmissionSummedOverall, finalAdmissionTotal, finalAdmissionWeightedSummedOverall, finalAdmissionWeightedTotal;
            finalAdmissionSummedOverall = finalAdmissionTotal = finalAdmissionWeightedSummedOverall = finalAdmissionWeightedTotal = 0;


            string programClassTitles = string.Join(",\r\n", items.Select(x => x.ClassTitle));

            // Terms are visited in begin date order, which sets the order of the returned
            // summaries.
            foreach (Term term in Terms.OrderBy(x => x.BeginDate))
            {
                bool summaryUsed = false;
                TranscriptProgramSummary summary = new TranscriptProgramSummary() { TermTitle = term.Title, ProgramTitle = Program.Title };
                // gpa_in starts true and is set false once a row enters the term GPA, so true here
                // means nothing counted; admission_in works the same way for the college admission
                // GPA.
                bool gpa_in = true;
                decimal TotalOverall, SummedOverall, WeightedSummedOverall, WeightedTotal;
                TotalOverall = SummedOverall = WeightedSummedOverall = WeightedTotal = 0;
                bool admission_in = true;
                decimal AdmissionTotalOverall, AdmissionSummedOverall, AdmissionWeightedSummedOverall, AdmissionWeightedTotal;
                AdmissionTotalOverall = AdmissionSummedOverall = AdmissionWeightedSummedOverall = AdmissionWeightedTotal = 0;
                decimal CreditsEarned = 0;


                // This filter checks only the term and not the program, so the term's service
                // hours include enrollments from any program in the rows passed in, counted once
                // per enrollment.
                var distinct_class_item = items.Where(x => x.TermID == term.TermID)
                                               .DistinctBy(x => x.Enrollment.EnrollmentID);
                summary.CommunityServiceHours = distinct_class_item.All(d => d.CommunityServiceHours == null) ? (decimal?)null : distinct_class_item.Sum(x => x.CommunityServiceHours);

                foreach (TranscriptItem item in items)
                {
                    if (item.ProgramID == Program.ProgramID && item.TermID == term.TermID)
                    {
                        bool showIn = item.RegOnTranscript && item.ClassOnTranscript;
                        if (showIn)
                        {
                            // Percent of credit is stored as a whole number: 50 becomes 0.5, so a
                            // 1 credit class yields 0.5 credits.
                            decimal percentOfCredit = Convert.ToDecimal(item.RegPercentOfCredit) / 100;
                            decimal creditsEarned = item.ClassCredits * percentOfCredit;
                            // Both the credit type and the assessment must earn credit for the
                            // credits to count as earned.
                            if (item.CreditTypeEarnCredit && item.AssessmentEarnsCredit)
                            {
                                CreditsEarned += creditsEarned;
                            }

                            // The GPA weight is creditsEarned even when the row did not earn
                            // credit above, so an assessment that earns no credit still pulls the
                            // GPA by the class's credits.
                            if (item.RegInGPA && item.ClassInGPA && item.CreditTypeInGPA && item.AssessmentInGPA)
                            {
                                decimal summedOverall = creditsEarned * item.AssessmentValue;
                                // For honors rows the weighted amount uses the honors value,
                                // falling back to the plain value when no honors value is set;
                                // non-honors rows use the plain value in both sums.
                                decimal total = creditsEarned * (item.IsHonors ? item.AssessmentHonorsValue ?? item.AssessmentValue : item.AssessmentValue);

                                gpa_in = false;
                                SummedOverall += summedOverall;
                                WeightedSummedOverall += total;
                                TotalOverall += creditsEarned;
                                finalSummedOverall += summedOverall;
                                finalTotal += creditsEarned;
                                finalWeightedSummedOverall += total;
                                finalWeightedTotal += creditsEarned;
                            }
                            // All four college admission flags must be set; this is independent of
                            // the plain GPA test, so a row can count in one GPA and not the other.
                            if (item.RegCollegeAdmissionInGPA && item.ClassCollegeAdmissionInGPA && item.CreditTypeCollegeAdmissionInGPA && item.AssessmentCollegeAdmissionInGPA)
                            {
                                // When no college admission value is set, the plain value is used.
                                // For honors items, the weighted amount falls back to the college
                                // admission value, then to the plain AssessmentValue.
                                decimal summedOverall = creditsEarned * (item.CollegeAdmissionAssessmentValue ?? item.AssessmentValue);
                                decimal total = creditsEarned * (item.IsHonors ? (item.CollegeAdmissionAssessmentHonorsValue ?? item.CollegeAdmissionAssessmentValue) ?? item.AssessmentValue : (item.CollegeAdmissionAssessmentValue) ?? item.AssessmentValue);

                                admission_in = false;
                                AdmissionSummedOverall += summedOverall;
                                AdmissionWeightedSummedOverall += total;
                                AdmissionTotalOverall += creditsEarned;
                                finalAdmissionSummedOverall += summedOverall;
                                finalAdmissionTotal += creditsEarned;
                                finalAdmissionWeightedSummedOverall += total;
                                finalAdmissionWeightedTotal += creditsEarned;
                            }
                            // Any on-transcript row of this program and term keeps the summary,
                            // even if it entered neither GPA.
                            summaryUsed = true;
                        }
                    }
                }
                // When no row counted, GPA and WeightedGPA are left unset; a zero credit total
                // with counted rows gives 0 instead of dividing by zero.
                if (!gpa_in)
                {
                    summary.GPA = TotalOverall == decimal.Zero ? decimal.Zero : SummedOverall / TotalOverall;

                    summary.WeightedGPA = TotalOverall == decimal.Zero ? decimal.Zero : WeightedSummedOverall / TotalOverall;
                }


                if (!admission_in)
                {
                    summary.CollegeAdmissionGPA = AdmissionTotalOverall == decimal.Zero ? decimal.Zero : AdmissionSummedOverall / AdmissionTotalOverall;

                    summary.CollegeAdmissionWeightedGPA = AdmissionTotalOverall == decimal.Zero ? decimal.Zero : AdmissionWeightedSummedOverall / AdmissionTotalOverall;
                }


                // finalIn stays true only while every term so far had no GPA row; one counted row
                // in any term turns it false and enables the cumulative fields below.
                finalIn &= gpa_in;
                finalInAdmission &= admission_in;
                summary.CreditsEarned = CreditsEarned;
                if (summaryUsed)
                    results.Add(summary);
            }

            //FINAL
            decimal overall = 0;
            // finalTotal and finalWeightedTotal receive the same credits, so both cumulative GPAs
            // divide by the same credit total; a zero total leaves them at 0.
            if (finalTotal > decimal.Zero)
                overall = finalSummedOverall / finalTotal;

            decimal weightedoverall = 0;
            if (finalWeightedTotal > decimal.Zero)
                weightedoverall = finalWeightedSummedOverall / finalWeightedTotal;

            decimal admissionoverall = 0;
            if (finalAdmissionTotal > decimal.Zero)
                admissionoverall = finalAdmissionSummedOverall / finalAdmissionTotal;

            decimal admissionWeightedoverall = 0;
            if (finalAdmissionWeightedTotal > decimal.Zero)
                admissionWeightedoverall = finalAdmissionWeightedSummedOverall / finalAdmissionWeightedTotal;

            // The cumulative values are copied onto every term summary, which is why Run can read
            // them from the first summary.
            if (!finalIn)
            {
                foreach (TranscriptProgramSummary sum in results)
                {


                    sum.OverallGPA = overall;
                    sum.GPATotalCreditsUsed = finalTotal;

                    sum.WeightedOverallGPA = weightedoverall;
                }
            }

            if (!finalInAdmission)
            {
                foreach (TranscriptProgramSummary sum in results)
                {
                    sum.CollegeAdmissionOverallGPA = admissionoverall;
                    sum.CollegeAdmissionGPATotalCreditsUsed = finalAdmissionTotal;

                    sum.CollegeAdmissionWeightedOverallGPA = admissionWeightedoverall;
                }

            }
            return results;

        }

        /// <summary>
        /// Returns one summary per department among the rows of ProgramID. Points are first
        /// accumulated into the GPA fields as sums of credits times value, then divided by the
        /// credit totals, and each department is given the assessment abbreviation nearest its
        /// average. An empty or null row list returns an empty list.
        /// </summary>
        public static List<TranscriptDepartmentSummary> GetProgramDepartmentSummaries(Guid ProgramID, List<TranscriptItem> TranscriptItemsForAdmission, bool UseWeightedGPA)
        {
            List<TranscriptDepartmentSummary> output = new List<TranscriptDepartmentSummary>();
            if (TranscriptItemsForAdmission == null || TranscriptItemsForAdmission.Count == 0) return output;


            Dictionary<string, TranscriptDepartmentSummary> summaries = new Dictionary<string, TranscriptDepartmentSummary>();
            var items = TranscriptItemsForAdmission.Where(x => x.ProgramID == ProgramID);

            foreach (var item in items)
            {
                // Departments are keyed by DepartmentID as a string, so rows with the same ID
                // always merge into one summary seeded from the first such row.
                string key = item.DepartmentID.ToString();
                TranscriptDepartmentSummary s = null;
                if (summaries.ContainsKey(key))
                        s = summaries[key];
                else
			        {
                    s = new TranscriptDepartmentSummary()
                    {
                        DepartmentTitle = item.DepartmentTitle,
                        ProgramTitle = item.ProgramTitle,
                        DepartmentOrder = item.DepartmentOrder,
                        ProgramOrder = item.ProgramOrder,
                        ProgramID = item.ProgramID,
                        EnrollmentNotes = item.EnrollmentNotes
                    };
                    summaries[key] = s;
                }


                bool showIn = item.RegOnTranscript && item.ClassOnTranscript;
                if (showIn)
                {
                    decimal percentOfCredit = Convert.ToDecimal(item.RegPercentOfCredit) / 100;
                    decimal creditsEarned = item.ClassCredits * percentOfCredit;
                    if (item.CreditTypeEarnCredit && item.AssessmentEarnsCredit)
                        s.CreditsEarned += creditsEarned;
                    // ClassCredits adds the full class credits, unscaled by percent of credit and
                    // regardless of whether credit was earned, unlike CreditsEarned.
                    s.ClassCredits += item.ClassCredits;

                    if (item.RegInGPA && item.ClassInGPA && item.CreditTypeInGPA && item.AssessmentInGPA)
                    {
                            decimal summedOverall = creditsEarned * item.AssessmentValue;
                            decimal total = creditsEarned * (item.IsHonors ? item.AssessmentHonorsValue ?? item.AssessmentValue : item.AssessmentValue);

                            s.GPACredits += creditsEarned;
                            // Until the final pass, GPA holds summed points, not an average;
                            // starting from null, GetValueOrDefault makes the first addition start
                            // at 0.
                            s.GPA = s.GPA.GetValueOrDefault() + summedOverall;
                            s.WeightedGPA = s.WeightedGPA.GetValueOrDefault() + total;

                    }


                    if (item.RegCollegeAdmissionInGPA && item.ClassCollegeAdmissionInGPA && item.CreditTypeCollegeAdmissionInGPA && item.AssessmentCollegeAdmissionInGPA)
                    {

                            decimal value = creditsEarned;
                            // Multiplying by a null college admission value gives null, which
                            // makes the next line fall back to the plain assessment value, the
                            // same rule as GetProgramSummary.
                            decimal? assessment = item.CollegeAdmissionAssessmentValue * value;
                            decimal summedOverall = assessment ?? value * item.AssessmentValue;
                            decimal total = creditsEarned * (item.IsHonors ? (item.CollegeAdmissionAssessmentHonorsValue ?? item.CollegeAdmissionAssessmentValue) ?? item.AssessmentValue : (item.CollegeAdmissionAssessmentValue) ?? item.AssessmentValue);

                            s.CollegeAdmissionGPACredits += creditsEarned;
                            s.CollegeAdmissionGPA = s.CollegeAdmissionGPA.GetValueOrDefault() + summedOverall;
                            s.CollegeAdmissionWeightedGPA = s.CollegeAdmissionWeightedGPA.GetValueOrDefault() + total;

                    }
                }
            }

            // The GPA assessment list is read once and reused for every department's nearest
            // abbreviation lookup.
            var assessments = Assessment.App.GetListInGPA().AsQueryable();
            foreach (string key in summaries.Keys)
            {
                TranscriptDepartmentSummary s = summaries[key];
                // GPA is non-null only when at least one row entered the plain GPA, so averages
                // and abbreviations are computed only for those departments; others are output
                // with GPA left null.
                if (s.GPA != null)
                {
                    decimal GPA = s.GPACredits == decimal.Zero ? decimal.Zero : s.GPA.Value / s.GPACredits;
                    s.GPA = GPA;


                    decimal WEIGHTED = s.GPACredits == decimal.Zero ? decimal.Zero : s.WeightedGPA.Value / s.GPACredits;
                    s.WeightedGPA = WEIGHTED;

                    decimal CA_GPA = s.CollegeAdmissionGPACredits == decimal.Zero ? decimal.Zero : s.CollegeAdmissionGPA.Value / s.CollegeAdmissionGPACredits;
                    s.CollegeAdmissionGPA = CA_GPA;

                    decimal CA_WEIGHTED = s.CollegeAdmissionGPACredits == decimal.Zero ? decimal.Zero : s.CollegeAdmissionWeightedGPA.Value / s.CollegeAdmissionGPACredits;
                    s.CollegeAdmissionWeightedGPA = CA_WEIGHTED;

                    // The abbreviation lookup uses the weighted or plain average depending on
                    // UseWeightedGPA, which Run passes from the report parameters.
                    decimal useGPA = UseWeightedGPA ? WEIGHTED : GPA;
                    decimal CA_useGPA = UseWeightedGPA ? CA_WEIGHTED : CA_GPA;

                    if (s.GPACredits > decimal.Zero)
                    {
                        //Find the correct assessment
                        Assessment finalAssessment = null;
                        int count = 1;
                        int total = assessments.Count();
                        // Walks assessments in ascending value order until one exceeds the
                        // average, or the last is reached, then picks the nearer of it and the
                        // previous one, with ties going to the higher. For values 2, 3 and 4: 3.4
                        // gives 3, 3.5 gives 4, 3.0 gives 3, and 4.2 gives 4.
                        foreach (var a in assessments.OrderBy(i => i.Value))
                        {
                            if (a.Value > useGPA || (count == total && a.Value <= useGPA))
                            {
                                // When the first assessment already exceeds the average, it is
                                // used directly, so an average below every value gets the lowest
                                // one.
                                if (finalAssessment == null)
                                {
                                    s.AverageAssessmentAbbrev = a.Abbreviation;
                                    break;
                                }

                                decimal leftOverResult = useGPA - finalAssessment.Value;
                                decimal rightOverResult = a.Value - useGPA;

                                if (leftOverResult < rightOverResult)
                                    s.AverageAssessmentAbbrev = finalAssessment.Abbreviation;
                                else
                                    s.AverageAssessmentAbbrev = a.Abbreviation;

                                break;
                            }
                            finalAssessment = a;
                            count++;
                        }
                    }

                    if (s.CollegeAdmissionGPACredits > decimal.Zero)
                    {
                        //Find the correct assessment
                        Assessment finalAssessment = null;
                        int count = 1;
                        int total = assessments.Count();
                        // Same nearest-value search on CollegeAdmissionValue. These values are
                        // nullable and lifted comparisons with null are false, so an entry without
                        // a value never matches and, as the previous entry, makes the current one
                        // win.
                        foreach (var a in assessments.OrderBy(i => i.CollegeAdmissionValue))
                        {
                            if (a.CollegeAdmissionValue > CA_useGPA || (count == total && a.CollegeAdmissionValue <= CA_useGPA))
                            {
                                if (finalAssessment == null)
                                {
                                    s.CollegeAdmissionAverageAssessmentAbbrev = a.Abbreviation;
                                    break;
                                }

                                decimal? leftOverResult = CA_useGPA - finalAssessment.CollegeAdmissionValue;
                                decimal? rightOverResult = a.CollegeAdmissionValue - CA_useGPA;


                                if (leftOverResult < rightOverResult)
                                    s.CollegeAdmissionAverageAssessmentAbbrev = finalAssessment.Abbreviation;
                                else
                                    s.CollegeAdmissionAverageAssessmentAbbrev = a.Abbreviation;

                                break;
                            }
                            finalAssessment = a;
                            count++;
                        }
                    }
                }


                output.Add(s);
            }

            // LINQ OrderBy is stable and the second call reorders the whole list, so the result is
            // ordered by DepartmentOrder, with ties kept in ProgramOrder.
            return output.OrderBy(item => item.ProgramOrder).OrderBy(item => item.DepartmentOrder).ToList();
        }

        /// <summary>
        /// Computes cumulative credits and GPAs over every row given, across all programs and
        /// terms, with the same inclusion rules as GetProgramSummary. Unlike that method, the flags
        /// here start false and turn true when a row counts, and a GPA with no counted rows is
        /// returned as null rather than 0.
        /// </summary>
        internal static TranscriptProgramSummary GetOverallSummary(List<TranscriptItem> Items)
        {


            decimal SummedOverall, Total, WeightedSummedOverall, WeightedTotal;
            SummedOverall = Total = WeightedSummedOverall = WeightedTotal = 0;

            decimal AdmissionSummedOverall, AdmissionTotal, AdmissionWeightedSummedOverall, AdmissionWeightedTotal;
            AdmissionSummedOverall = AdmissionTotal = AdmissionWeightedSummedOverall = AdmissionWeightedTotal = 0;

            bool in_gpa = false;

            bool in_admission_gpa = false;

            decimal CreditsEarned = 0;

            foreach (TranscriptItem item in Items)
            {
                bool showIn = item.RegOnTranscript && item.ClassOnTranscript;
                if (showIn)
                {
                    decimal percentOfCredit = Convert.ToDecimal(item.RegPercentOfCredit) / 100;
                    decimal creditsEarned = item.ClassCredits * percentOfCredit;
                    // Earned credits need both credit flags, yet the same creditsEarned weights
                    // the GPA below whether or not it was earned.
                    if (item.CreditTypeEarnCredit && item.AssessmentEarnsCredit)
                        CreditsEarned += creditsEarned;



                    if (item.RegInGPA && item.ClassInGPA && item.CreditTypeInGPA && item.AssessmentInGPA)
                    {

                        decimal summedOverall = creditsEarned * item.AssessmentValue;
                        decimal total = creditsEarned * (item.IsHonors ? item.AssessmentHonorsValue ?? item.AssessmentValue : item.AssessmentValue);

                        in_gpa = true;
                        SummedOverall += summedOverall;
                        Total += creditsEarned;
                        WeightedSummedOverall += total;
                        WeightedTotal += creditsEarned;

                    }
                    if (item.RegCollegeAdmissionInGPA && item.ClassCollegeAdmissionInGPA && item.CreditTypeCollegeAdmissionInGPA && item.AssessmentCollegeAdmissionInGPA)
                    {

                        decimal value = creditsEarned;
                        decimal? assessment = item.CollegeAdmissionAssessmentValue * value;
                        decimal summedOverall = assessment ?? value * item.AssessmentValue;
                        decimal total = creditsEarned * (item.IsHonors ? (item.CollegeAdmissionAssessmentHonorsValue ?? item.CollegeAdmissionAssessmentValue) ?? item.AssessmentValue : (item.CollegeAdmissionAssessmentValue) ?? item.AssessmentValue);

                        in_admission_gpa = true;
                        AdmissionSummedOverall += summedOverall;
                        AdmissionTotal += creditsEarned;
                        AdmissionWeightedSummedOverall += total;
                        AdmissionWeightedTotal += creditsEarned;

                    }
                }
            }


            // Total and WeightedTotal always hold the same credits, so GPATotalCreditsUsed applies
            // to both the plain and weighted GPA; a zero total with counted rows gives 0.
            return new TranscriptProgramSummary()
            {
                CreditsEarned = CreditsEarned,
                GPA = in_gpa ? (Total > decimal.Zero ? SummedOverall / Total : decimal.Zero) : (decimal?)null,
                GPATotalCreditsUsed = Total,
                WeightedGPA = in_gpa ? (WeightedTotal > decimal.Zero ? WeightedSummedOverall / WeightedTotal : decimal.Zero) : (decimal?)null,

                CollegeAdmissionGPA = in_admission_gpa ? (AdmissionTotal > decimal.Zero ? AdmissionSummedOverall / AdmissionTotal : decimal.Zero) : (decimal?)null,
                CollegeAdmissionGPATotalCreditsUsed = AdmissionTotal,
                CollegeAdmissionWeightedGPA = in_admission_gpa ? (AdmissionWeightedTotal > decimal.Zero ? AdmissionWeightedSummedOverall / AdmissionWeightedTotal : decimal.Zero) : (decimal?)null,

            };
        }
    }
    //TW-End Query Definition
}
