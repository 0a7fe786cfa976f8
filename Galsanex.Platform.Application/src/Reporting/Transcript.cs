/*
 * Builds student transcripts and their GPA summaries from the TranscriptAdmission rows returned by
 * GetTranscriptItems. GetTranscripts reads school and message settings once. For each admission it
 * fills a Transcript, calls GetSummaryTranscriptItemsByAdmission for per-department totals and
 * GetOverallSummary for the overall figures, and writes the resulting weighted GPA back onto the
 * admission record. The summary methods share one arithmetic: an item counts only when both its
 * registration and its class are on the transcript, and its credits are scaled by the registration
 * percent. It enters the GPA only when all four in-GPA flags are set. GPA is the credit-weighted
 * mean of assessment values, and weighted GPA uses the honors value for weighted items that have
 * one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Reporting
{
    public partial class Transcript
    {
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string StudentNameDisplay { get; set; }
        public string ClassOfTitle { get; set; }
        public string DateOfBirth { get; set; }
        public string Gender { get; set; }
        public string Enrolled { get; set; }
        public string Graduated { get; set; }

        public string SchoolTitle { get; set; }
        public string SchoolAddress1 { get; set; }
        public string SchoolAddress2 { get; set; }
        public string SchoolCity { get; set; }
        public string SchoolState { get; set; }
        public string SchoolZipCode { get; set; }
        public string SchoolPhoneNumber { get; set; }
        public string SchoolAddressDisplay { get; set; }
        public string TranscriptNotes { get; set; }
        public string AddressesForDisplay { get; set; }
        public List<Address> Addresses { get; set; }

        public TranscriptProgramSummary OverallSummary { get; set; }
        public List<TranscriptItem> Items { get; set; }
        public string AssessmentSummary { get; set; }
        public string TranscriptMessage { get; set; }
        public string AdmissionNotes { get; set; }

        public List<DepartmentSummary> DepartmentItems { get; set; }

        public Guid AdmissionID { get; set; }

        /// <summary>
        /// Builds one Transcript per admission row returned for the given program and term ranges,
        /// and returns them sorted by last name then first name. It also writes each admission's
        /// weighted cumulative GPA and a UTC timestamp back to storage, so calling it changes
        /// stored data. ShowWeightedHonors only affects the shared AssessmentSummary text; the
        /// displayed and stored GPAs are computed the same way either way.
        /// </summary>
        public static List<Transcript> GetTranscripts(Guid? AdmissionID,
            Guid? StartProgramID,
            Guid? EndProgramID,
            Guid? RunForProgramID,
            Guid? GatherStartTermID,
            Guid? GatherEndTermID,
            Guid? IncludeStartTermID,
            Guid? IncludeEndTermID,
            bool ShowWeightedHonors)
        {
            // Settings and the assessment summary are read once, before the loop, and copied into
            // every transcript, so all transcripts from one call carry the same school block.
            var SchoolAddressTitle = Galsanex.Platform.Application.ClientSettings.CompanyName.GetValue();
            var SchoolAddress1 = Galsanex.Platform.Application.ClientSettings.CompanyAddressLine1.GetValue();
            var SchoolAddress2 = Galsanex.Platform.Application.ClientSettings.CompanyAddressLine2.GetValue();
            var SchoolCity = Galsanex.Platform.Application.ClientSettings.CompanyCity.GetValue();
            var SchoolState = Galsanex.Platform.Application.ClientSettings.CompanyState.GetValue();
            var SchoolZipCode = Galsanex.Platform.Application.ClientSettings.CompanyZipCode.GetValue();
            var SchoolPhoneNumber = Galsanex.Platform.Application.ClientSettings.CompanyPhoneNumber.GetValue();
            var TranscriptMessage = Galsanex.Platform.Application.ClientSettings.TranscriptMessage.GetValue();
            var AssessmentSummary = Assessment.App.CreateSummaryOfInGPA(ShowWeightedHonors, false);
            var ShowNotesFromAdmissionAndEnrollment = Galsanex.Platform.Application.ClientSettings.TranscriptShowNotesFromAdmissionAndEnrollment.GetValue();

            List<Transcript> output = new List<Transcript>();
            var list = GetTranscriptItems(AdmissionID, StartProgramID, EndProgramID, RunForProgramID, GatherStartTermID, GatherEndTermID, IncludeStartTermID, IncludeEndTermID);
            foreach (var item in list)
            {
                var adm = item.Admission;
                var person = item.Person;
                var transcript = new Transcript();
                // Enrolled and Graduated stay null when the admission has no date, while
                // DateOfBirth falls back to the text N/A below.
                if (adm.GraduationDate != null) transcript.Graduated = adm.GraduationDate.ToDateTime().ToShortDateString();
                if (adm.AdmittedDate != null) transcript.Enrolled = adm.AdmittedDate.ToDateTime().ToShortDateString();
                transcript.AdmissionID = adm.AdmissionID;
                transcript.Firstname = person.Firstname;
                transcript.Lastname = person.Lastname;
                transcript.StudentNameDisplay = $"{transcript.Firstname} {transcript.Lastname}";
                // Only M and NB are matched; every other value, including null or empty, displays
                // as Female.
                transcript.Gender = person.Gender == "M" ? "Male" : person.Gender == "NB" ? "Non-Binary" : "Female";
                transcript.DateOfBirth = person.DateOfBirth == null ? "N/A" : Convert.ToDateTime(person.DateOfBirth).ToShortDateString();
                transcript.ClassOfTitle = item.ClassOfTitle;
                transcript.SchoolTitle = SchoolAddressTitle;
                transcript.SchoolAddress1 = SchoolAddress1;
                transcript.SchoolAddress2 = SchoolAddress2;
                transcript.SchoolCity = SchoolCity;
                transcript.SchoolState = SchoolState;
                transcript.SchoolZipCode = SchoolZipCode;
                transcript.SchoolPhoneNumber = SchoolPhoneNumber;
                transcript.TranscriptMessage = TranscriptMessage;

                // When the setting is off, notes are cleared on the shared item objects
                // themselves. This must run before GetSummaryTranscriptItemsByAdmission below,
                // which copies EnrollmentNotes from the first item of each department into its
                // summary; moving it later would let those notes reach DepartmentItems.
                if (ShowNotesFromAdmissionAndEnrollment)
                {
                    transcript.AdmissionNotes = item.Admission.TranscriptNotes;
                }
                else
                {
                    transcript.AdmissionNotes = null;
                    if (item.Items != null)
                    {
                        foreach (var subItem in item.Items) subItem.EnrollmentNotes = null;
                    }
                }
                
                // A single-element list keeps the department totals scoped to this admission only.
                transcript.DepartmentItems = GetSummaryTranscriptItemsByAdmission(new List<TranscriptAdmission>() { item });
                // Fields are joined only when non-empty, with a comma after the street part and
                // before the state. Example: lines A1 and A2, city C, state S, zip Z and phone P
                // give "A1 A2, C, S Z | T: P"; with only city and state set the result is "C, S".
                var _SchoolAddressDisplay = "";
                if (!string.IsNullOrEmpty(transcript.SchoolAddress1)) _SchoolAddressDisplay = transcript.SchoolAddress1;
                if (!string.IsNullOrEmpty(transcript.SchoolAddress2)) _SchoolAddressDisplay += $" {transcript.SchoolAddress2}";
                if (!string.IsNullOrEmpty(_SchoolAddressDisplay)) _SchoolAddressDisplay += $", ";
                if (!string.IsNullOrEmpty(transcript.SchoolCity)) _SchoolAddressDisplay += transcript.SchoolCity;
                if (!string.IsNullOrEmpty(transcript.SchoolState)) _SchoolAddressDisplay += $", {transcript.SchoolState}";
                if (!string.IsNullOrEmpty(transcript.SchoolZipCode)) _SchoolAddressDisplay += $" {transcript.SchoolZipCode}";
                if (!string.IsNullOrEmpty(transcript.SchoolPhoneNumber)) _SchoolAddressDisplay += $" | T: {transcript.SchoolPhoneNumber}";
                transcript.SchoolAddressDisplay = _SchoolAddressDisplay;

                // Starts from the student's own addresses and unions in the two join lists,
                // skipping any list that is null or empty. Union drops duplicates by Address
                // equality and keeps first-seen order. If the student list is null, the first
                // non-empty join list is used as is, and if all three are null or empty, Addresses
                // stays null.
                transcript.Addresses = item.StudentAddresses;
                if (item.PersonJoinAddresses != null && item.PersonJoinAddresses.Count > 0)
                {
                    if (transcript.Addresses == null) transcript.Addresses = item.PersonJoinAddresses;
                    else transcript.Addresses = transcript.Addresses.Union(item.PersonJoinAddresses).ToList();
                }
                if (item.OtherPersonJoinAddresses != null && item.OtherPersonJoinAddresses.Count > 0)
                {
                    if (transcript.Addresses == null) transcript.Addresses = item.OtherPersonJoinAddresses;
                    else transcript.Addresses = transcript.Addresses.Union(item.OtherPersonJoinAddresses).ToList();
                }

                transcript.Items = item.Items;
                transcript.AssessmentSummary = AssessmentSummary;
                // Overall figures span every item for the admission, across all programs and
                // terms, with no further filter.
                transcript.OverallSummary = GetOverallSummary(item.Items);

                #region logic to record student's current cumulative gpa
                // Reloads the full admission record and saves the weighted GPA as its cumulative
                // GPA. This runs for every transcript built, so the stored value reflects only the
                // items gathered by this call's program and term range.
                var newFull = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Admission, Data.tw_Admission, Admission.Full, Guid, Admission.App>.Get(transcript.AdmissionID);
                newFull.CumulativeGPALastUpdated = DateTime.UtcNow;
                newFull.CumulativeGPA = transcript.OverallSummary.WeightedGPA;
                Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Admission, Data.tw_Admission, Admission.Full, Guid, Admission.App>.Update(newFull);
                #endregion

                output.Add(transcript);
            }

            // Sorting after the loop makes the output order independent of the order in which rows
            // were returned.
            output = output.OrderBy(x => x.Lastname).ThenBy(x => x.Firstname).ToList();

            return output;
        }

        /// <summary>
        /// Widens the program range to all active programs by taking the active ones with the
        /// lowest and highest Order as start and end. If the search returns nothing or no program
        /// is active, both ends stay null. The terms go in as the gather range, and the run-for
        /// program and include range are left null.
        /// </summary>
        public static List<TranscriptAdmission> GetTranscriptItemsForAllPrograms(Guid? AdmissionID, Guid? StartTermID, Guid? EndTermID)
        {
            Guid? StartProgramID = null;
            Guid? EndProgramID = null;
            var programs = Program.App.Search();
            if (programs != null && programs.Count > 0)
            {
                var StartProgram = programs.Where(x => x.Active == true).OrderBy(x => x.Order).FirstOrDefault();
                if (StartProgram != null) StartProgramID = StartProgram.ProgramID;

                var EndProgram = programs.Where(x => x.Active == true).OrderByDescending(x => x.Order).FirstOrDefault();
                if (EndProgram != null) EndProgramID = EndProgram.ProgramID;
            }
            return GetTranscriptItems(AdmissionID, StartProgramID, EndProgramID, null, StartTermID, EndTermID, null, null);
        }

        /// <summary>
        /// Rolls items up per program and department pair across every admission in the list, and
        /// returns the summaries sorted by program order, then department order. Each summary holds
        /// credits earned, total class credits, GPA, weighted GPA and the assessment abbreviation
        /// nearest the average.
        /// </summary>
        public static List<DepartmentSummary> GetSummaryTranscriptItemsByAdmission(List<TranscriptAdmission> TranscriptItemsForAdmission)
        {
            var deptSummaries = new List<DepartmentSummary>();
            // Null or empty input returns an empty list rather than throwing.
            if (TranscriptItemsForAdmission == null || TranscriptItemsForAdmission.Count == 0) return deptSummaries;
            var deptSummaryDict = new Dictionary<string, DepartmentSummary>();

            foreach (var admItem in TranscriptItemsForAdmission)
            {
                // Each admission's Items must be non-null; a null list would throw here.
                foreach (var item in admItem.Items)
                {
                    // Joining the two GUID strings gives one key per program and department, so
                    // the same department under two programs stays separate.
                    var key = $"{item.ProgramID.ToString()}{item.DepartmentID.ToString()}";
                    DepartmentSummary summary = null;
                    if (deptSummaryDict.ContainsKey(key)) summary = deptSummaryDict[key];
                    else
                    {
                        // The first item seen for a key supplies the titles, orders, Summary and
                        // EnrollmentNotes; later items in the same group do not change them.
                        summary = new DepartmentSummary() { DepartmentTitle = item.DepartmentTitle, ProgramTitle = item.ProgramTitle, DepartmentOrder = item.DepartmentOrder, ProgramOrder = item.ProgramOrder, ProgramID = item.ProgramID, Summary = item.Summary, EnrollmentNotes = item.EnrollmentNotes };
                        deptSummaryDict[key] = summary;
                    }

                    // Groups are created before this check, so a department whose items are all
                    // off the transcript still appears, with zero totals and an unset average
                    // abbreviation.
                    bool IncludedInTranscript = item.RegOnTranscript && item.ClassOnTranscript;
                    if (IncludedInTranscript)
                    {
                        // RegPercentOfCredit is a percentage: a 4-credit class at 50 gives 0.5 × 4
                        // = 2 credits, used both as earned credits and as the GPA weight.
                        decimal percentOfCREDT = Convert.ToDecimal(item.RegPercentOfCredit) / 100m;
                        decimal numCreditsEarned = item.ClassCredits * percentOfCREDT;                        
                        // ClassCredits adds the full class credits of every included item, while
                        // CreditsEarned adds scaled credits only when both earn flags are set.
                        if (item.CreditTypeEarnCredit && item.AssessmentEarnsCredit) summary.CreditsEarned += numCreditsEarned;
                        summary.ClassCredits += item.ClassCredits;
                        decimal gpaNumer = numCreditsEarned * item.AssessmentValue;
                        var assessmentWeightedValue = item.IsWeighted && item.AssessmentHonorsValue.HasValue ? item.AssessmentHonorsValue.Value : item.AssessmentValue;
                        decimal weightedGrpaNumer = numCreditsEarned * assessmentWeightedValue;

                        // Until the loop below, GPA and WeightedGPA hold credit-weighted sums, not
                        // averages, and GPACredits is the shared denominator for both.
                        if (item.RegInGPA && item.ClassInGPA && item.CreditTypeInGPA && item.AssessmentInGPA)
                        {
                            summary.GPA += gpaNumer;
                            summary.GPACredits += numCreditsEarned;
                            summary.WeightedGPA += weightedGrpaNumer;
                        }
                    }
                }
            }

            var allAssessmentByValue = Assessment.App.GetListInGPA().AsQueryable();
            foreach (var key in deptSummaryDict.Keys)
            {
                var value = deptSummaryDict[key];
                // Turns the sums into averages, giving 0 when no credits counted. Example: value 4
                // on 2 credits and value 3 on 1 credit gives (8 + 3) / 3, about 3.67.
                var numGPA = value.GPACredits == 0 ? 0 : value.GPA / value.GPACredits;
                value.GPA = numGPA;
                var numGrpa = value.GPACredits == 0 ? 0 : value.WeightedGPA / value.GPACredits;
                value.WeightedGPA = numGrpa;


                //bump average grade up to next letter, if its more closer to it.
                if (value.GPACredits > 0)
                {
                    // Finds the GPA-counting assessment whose value is nearest the plain average.
                    // The starting pick is the highest one, kept when the average is at or above
                    // it. Otherwise the loop walks values upward to the first one above the
                    // average and compares it with the one just below, with ties going to the
                    // higher value. With values 3 and 4, an average of 3.4 picks 3, while 3.5 and
                    // 3.6 pick 4; an average below the lowest value picks the lowest.
                    Assessment lastSeen = null;
                    value.AverageAssessmentAbbrev = allAssessmentByValue.OrderByDescending(ii => ii.Value).Select(ii => ii.Abbreviation).FirstOrDefault();
                    foreach (var ass in allAssessmentByValue.OrderBy(ii => ii.Value)) {
                        if (ass.Value > numGPA)
                        {
                            if (lastSeen == null)
                            {
                                value.AverageAssessmentAbbrev = ass.Abbreviation;
                                break;
                            }

                            decimal diffLastSeen = numGPA - lastSeen.Value;
                            decimal diffCur = ass.Value - numGPA;
                            if (diffLastSeen < diffCur) value.AverageAssessmentAbbrev = lastSeen.Abbreviation;
                            else value.AverageAssessmentAbbrev = ass.Abbreviation;

                            break;
                        }
                        lastSeen = ass;
                    }                 
                }

                deptSummaries.Add(value);
            }
            deptSummaries = deptSummaries.OrderBy(item => item.ProgramOrder).ThenBy(item => item.DepartmentOrder).ToList();

            return deptSummaries;
        }

        /// <summary>
        /// Builds one summary per term of the given program, in term begin-date order, from items
        /// matching both that program and that term. A term appears if at least one matching item
        /// is on the transcript, even if none counts toward GPA, in which case its GPA shows 0.
        /// OverallGPA and WeightedOverallGPA are program-wide averages over all the terms and are
        /// written onto every returned summary.
        /// </summary>
        public static List<TranscriptProgramSummary> GetProgramSummary(Guid AdmissionID, Program Program, List<Term> Terms,
            List<TranscriptItem> items)
        {
            var summaries = new List<TranscriptProgramSummary>();

            decimal grandGPA = 0;
            decimal grandCreditsGPA = 0;
            decimal grandWeightedGPA = 0;
            decimal grandWeightedCreditsGPA = 0;

            foreach (Term term in Terms.OrderBy(x => x.BeginDate))
            {
                bool hasItems = false;
                var summary = new TranscriptProgramSummary()
                {
                    TermTitle = term.Title,
                    ProgramTitle = Program.Title
                };

                // These per-term accumulators reset for each term, while the grand totals above
                // carry across terms.
                decimal gpaNumer = 0;
                decimal gpaDem = 0;
                decimal weightedGPANumer = 0;
                decimal creditsEarned = 0;

                foreach (TranscriptItem item in items)
                {
                    if (item.ProgramID == Program.ProgramID && item.TermID == term.TermID)
                    {
                        bool IncludedInTranscript = item.RegOnTranscript && item.ClassOnTranscript;
                        if (IncludedInTranscript)
                        {
                            decimal percentOfCREDT = Convert.ToDecimal(item.RegPercentOfCredit) / 100m;
                            decimal numCreditsEarned = item.ClassCredits * percentOfCREDT;
                            if (item.CreditTypeEarnCredit && item.AssessmentEarnsCredit) creditsEarned += numCreditsEarned;
                            decimal numGPANumer = numCreditsEarned * item.AssessmentValue;
                            var assessmentWeightedValue = item.IsWeighted && item.AssessmentHonorsValue.HasValue ? item.AssessmentHonorsValue.Value : item.AssessmentValue;
                            decimal numGPAWeightedNumer = numCreditsEarned * assessmentWeightedValue;

                            if (item.RegInGPA && item.ClassInGPA && item.CreditTypeInGPA && item.AssessmentInGPA)
                            {
                                gpaNumer += numGPANumer;
                                weightedGPANumer += numGPAWeightedNumer;
                                gpaDem += numCreditsEarned;

                                grandGPA += numGPANumer;
                                grandCreditsGPA += numCreditsEarned;
                                grandWeightedGPA += numGPAWeightedNumer;
                                grandWeightedCreditsGPA += numCreditsEarned;
                            }

                            hasItems = true;
                        }
                    }
                }

                if (gpaDem > 0)
                {
                    summary.GPA = gpaNumer / gpaDem;
                    summary.WeightedGPA = weightedGPANumer / gpaDem;
                }
                else
                {
                    summary.GPA = 0;
                    summary.WeightedGPA = 0;
                }

                summary.CreditsEarned = creditsEarned;
                if (hasItems) summaries.Add(summary);
            }

            // The grand averages are computed only after every term has been seen, then copied
            // onto each summary.
            decimal finalGrandAverage = 0;
            if (grandCreditsGPA > 0) finalGrandAverage = grandGPA / grandCreditsGPA;

            decimal finalWeightedGrandAverage = 0;
            if (grandWeightedCreditsGPA > 0) finalWeightedGrandAverage = grandWeightedGPA / grandWeightedCreditsGPA;

            foreach (var summary in summaries)
            {
                summary.OverallGPA = finalGrandAverage;
                summary.WeightedOverallGPA = finalWeightedGrandAverage;
            }

            return summaries;
        }

        /// <summary>
        /// Applies the same rules as the department roll-up, but treats every item in the list as
        /// one group, with no program or term filter. Items must be non-null. The titles and
        /// overall fields are left at their defaults.
        /// </summary>
        public static TranscriptProgramSummary GetOverallSummary(List<TranscriptItem> Items)
        {
            decimal gpaNumer = 0;
            decimal gpaDem = 0;
            decimal weightedGPANumer = 0;
            decimal creditsEarned = 0;

            decimal gpaWeightedDem = 0;

            foreach (TranscriptItem item in Items)
            {
                bool IncludedInTranscript = item.RegOnTranscript && item.ClassOnTranscript;
                if (IncludedInTranscript)
                {
                    decimal percentOfCREDT = Convert.ToDecimal(item.RegPercentOfCredit) / 100m;
                    decimal numCreditsEarned = item.ClassCredits * percentOfCREDT;
                    if (item.CreditTypeEarnCredit && item.AssessmentEarnsCredit) creditsEarned += numCreditsEarned;
                    decimal numGPANumer = numCreditsEarned * item.AssessmentValue;
                    var assessmentWeightedValue = item.IsWeighted && item.AssessmentHonorsValue.HasValue ? item.AssessmentHonorsValue.Value : item.AssessmentValue;
                    decimal numGPAWeightedNumer = numCreditsEarned * assessmentWeightedValue;
                    if (item.RegInGPA && item.ClassInGPA && item.CreditTypeInGPA && item.AssessmentInGPA)
                    {
                        gpaNumer += numGPANumer;
                        weightedGPANumer += numGPAWeightedNumer;
                        gpaDem += numCreditsEarned;
                        gpaWeightedDem += numCreditsEarned;
                    }
                }
            }

            var output = new TranscriptProgramSummary()
            {
                CreditsEarned = creditsEarned,
                GPA = gpaDem > 0 ? gpaNumer / gpaDem : 0,
                WeightedGPA = gpaWeightedDem > 0 ? weightedGPANumer / gpaWeightedDem : 0
            };
            return output;
        }

        /// <summary>
        /// Computes plain GPA and earned credits for one term. The term is passed as both ends of
        /// the gather range and items are filtered by TermID again, so only that term's items
        /// count, summed across every admission row returned. Weighted GPA is not computed and
        /// stays 0.
        /// </summary>
        public static TranscriptProgramSummary GetTermSummary(Guid AdmissionID, Guid TermID)
        {
            decimal gpaNumer = 0;
            decimal gpaDem = 0;
            decimal creditsEarned = 0;

            var items = GetTranscriptItems(AdmissionID, null, null, null, TermID, TermID, null, null);
            if (items != null && items.Count > 0)
            {
                foreach (var admb in items)
                {
                    foreach (TranscriptItem item in admb.Items)
                    {
                        if (item.TermID == TermID)
                        {
                            bool IncludedInTranscript = item.RegOnTranscript && item.ClassOnTranscript;
                            if (IncludedInTranscript)
                            {
                                decimal percentOfCREDT = Convert.ToDecimal(item.RegPercentOfCredit) / 100m;
                                decimal numCreditsEarned = item.ClassCredits * percentOfCREDT;
                                if (item.CreditTypeEarnCredit && item.AssessmentEarnsCredit) creditsEarned += numCreditsEarned;
                                decimal numGPANumer = numCreditsEarned * item.AssessmentValue;
                                if (item.RegInGPA && item.ClassInGPA && item.CreditTypeInGPA && item.AssessmentInGPA)
                                {
                                    gpaNumer += numGPANumer;
                                    gpaDem += numCreditsEarned;
                                }
                            }
                        }
                    }
                }
            }

            var output = new TranscriptProgramSummary()
            {
                CreditsEarned = creditsEarned,
                GPA = gpaDem > 0 ? gpaNumer / gpaDem : 0,
            };
            return output;
        }
    }
}
