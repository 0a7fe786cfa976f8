/*
 * Reconciles one import row against enrollment and registration records. ReconcileEnrollment makes
 * sure a student has an admission and an enrollment in a derived program for a term.
 * ReconcileRegistration makes sure the student is registered in a course and holds the given
 * assessment result and narrative. Both methods write an ImportLogLineItemAction to the line item
 * for each intended step, whether or not Commit is set, so a run with Commit false yields a log of
 * planned changes without creating records. With Commit true they save records and stop early
 * whenever EvaluateResultAndAddActionIfNecessary returns true for a save.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using System.Transactions;

namespace Galsanex.Platform.Application
{
    public static partial class GeneralImports
    {
        /// <summary>
        /// Reconciles one enrollment row. It derives the program and school district, then either
        /// refreshes the existing enrollment for student, term and program, or finds or creates an
        /// admission and adds a new enrollment under it. Finally it reconciles metadata against
        /// that enrollment. Outcomes that stop the work, such as no program or a program not tied
        /// to the term, are logged with Exception set instead of being thrown.
        /// </summary>
        public static void ReconcileEnrollment(Student student, Dictionary<string, string> EnrollmentMetaData, string OutsideSystemName, string GradeAbbreviation, string ProgramTitle,
            Guid TermID, string EnrollmentDate, string EnrollmentSchoolDistrict, string ClassOf, ImportLogLineItem LineItem, string Firstname, string Lastname, 
            Guid? ExistingAdmissionID, bool Commit, decimal? CommunityServiceHours = null, string AttendanceTableCSV = null, string EnrollmentTranscriptNotes = null, string EnrollmentAttendanceNotes = null)
        {
            // A missing student is accepted only in a dry run, where the log still describes what
            // would happen; committing needs a real StudentID further down.
            if (student == null && Commit) return;
            // From here on EnrollmentDate is never empty, so with no date in the source row the
            // current server time in ToProperString form is what later gets parsed and stored.
            if (String.IsNullOrEmpty(EnrollmentDate)) EnrollmentDate = DateTime.Now.ToProperString();

            //Start looking for program info
            Program derivedProgram = DeriveProgram(GradeAbbreviation, ProgramTitle, OutsideSystemName);
            // Null when derivation found nothing, which sends control to the exception branch
            // below.
            Guid? ProgramID = derivedProgram?.ProgramID;
            Guid? SchoolDistrictID = null;
            //Derive school district
            QueryModifier SchoolDistrictQuery = new QueryModifier();
            // Searches districts by the Title column using the source district name; no match
            // leaves SchoolDistrictID null, and later steps then keep or inherit a district
            // instead of setting one.
            SchoolDistrictQuery.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("Title", "String", EnrollmentSchoolDistrict));
            // If several districts share the title, only the first result is used.
            SchoolDistrict.Full derivedSchoolDistrict = SchoolDistrict.App.Search(SchoolDistrictQuery).FirstOrDefault();
            if(derivedSchoolDistrict != null) SchoolDistrictID = derivedSchoolDistrict.SchoolDistrictID;

            // Without a program nothing is enrolled and no metadata is reconciled; the line item
            // just gets an unresolved action flagged as an exception.
            if (!ProgramID.HasValue)//We didn't derive a program, cancel out
            {
                ImportLogLineItemAction Miss = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                Miss.ActionTaken = $"<b>Tried to enroll a student but couldn't derive a program by title or mapping.  The GradeName (find by Title) was '{ProgramTitle}' and the GradeId (find by ImportLogMap) was '{GradeAbbreviation}'.</b>";
                Miss.Resolved = false;
                Miss.Exception = true;
                ImportLogLineItemAction.App.Update(Miss);
            }
            else//If we have one, let's do that thing
            {
                // With no student (possible only in a dry run) both lookups yield null, so flow
                // always goes to the not-enrolled branch and logs the admit and enroll steps.
                Person person = student == null ? null : Person.App.Get(student.PersonID);
                Enrollment currentEnrollment = student == null ? null : Enrollment.App.GetForStudent(student.StudentID, TermID, ProgramID.Value);

                // The term supplies titles for log messages, its SuperTermID for the ClassOf
                // calculation and its TermID for the TermJoinProgram lookup.
                Term term = Term.App.Get(TermID);

                if (currentEnrollment != null)//There's already an active enrollment, only update its details.
                {
                    // Logged as resolved because no new enrollment is needed, even though its
                    // details may still be refreshed below.
                    ImportLogLineItemAction Miss = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    Miss.ActionTaken = $"Student {person.Firstname} {person.Lastname} already enrolled in {term.Title}-{derivedProgram.Title}.  No change made.";
                    Miss.Resolved = true;
                    Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<ImportLogLineItemAction, tw_ImportLogLineItemAction, ImportLogLineItemAction.Full, Guid, ImportLogLineItemAction.App>.Update(Miss);

                    if (Commit)
                    {
                        Admission existingAdmission = ExistingAdmissionID == null ? null : Admission.App.Get(ExistingAdmissionID.Value);
                        // Only fields with a source value overwrite stored ones; an empty note,
                        // empty CSV or null hours keep what the enrollment already holds.
                        if(!String.IsNullOrEmpty(EnrollmentDate)) currentEnrollment.EnrollmentDate = EnrollmentDate;
                        if (SchoolDistrictID != null) currentEnrollment.SchoolDistrictID = SchoolDistrictID.Value;
                        if (!String.IsNullOrEmpty(EnrollmentTranscriptNotes)) currentEnrollment.TranscriptNotes = EnrollmentTranscriptNotes;
                        if (!String.IsNullOrEmpty(EnrollmentAttendanceNotes)) currentEnrollment.AttendanceNotes = EnrollmentAttendanceNotes;
                        if (CommunityServiceHours != null) currentEnrollment.CommunityServiceHours = CommunityServiceHours;
                        if (!String.IsNullOrEmpty(AttendanceTableCSV)) currentEnrollment.AttendanceTableCSV = AttendanceTableCSV;
                        
                        // Saves the refreshed enrollment; this branch does not reconcile metadata.
                        if(EvaluateResultAndAddActionIfNecessary(Enrollment.App.Update(currentEnrollment), LineItem, "reconciling enrollment")) return;
                    }
                }
                else //Currently NOT enrolled.
                {
                    // Loaded up front; it is only used to require that a default status exists
                    // before an admission is created.
                    PagedResult<MatriculationStatus.Full> AllAdminStatuses = MatriculationStatus.App.Search(); //We'll need this in a minute, to find the default

                    //OK NOW WHAT ABOUT ADMISSION?
                    Admission admission = null;
                    // An admission ID passed in from this import takes priority over searching the
                    // student's own admissions.
                    Admission admissionEnrollment = ExistingAdmissionID == null ? null : Admission.App.Get(ExistingAdmissionID.Value);
                    if (admissionEnrollment != null)//Do we already have an Admission THIS import to reconcile to?
                    {
                        admission = admissionEnrollment;
                    }
                    else //Ok, couldn't find an admission with the Admission GUID, so let's look for existing admissions for this student
                    {
                        //Get existing admissions
                        PagedResult<Admission.Full> Admissions = student == null ? null : Admission.App.GetByStudentID(student.StudentID);

                        // The student has no admission. In a dry run admission stays null, which
                        // is safe only because every later use of it sits inside a Commit block.
                        if(Admissions == null || Admissions.Count == 0) //They don't have any.  So we're going to have to create one!
                        {
                            ImportLogLineItemAction StudentNoAdmission = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                            StudentNoAdmission.ActionTaken = $"Admit student {Firstname} {Lastname}.";
                            StudentNoAdmission.Resolved = false;
                            Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<ImportLogLineItemAction, tw_ImportLogLineItemAction, ImportLogLineItemAction.Full, Guid, ImportLogLineItemAction.App>.Update(StudentNoAdmission);

                            if (Commit)
                            {
                                //First find the classOf for this student in this schoolType
                                if (String.IsNullOrEmpty(ClassOf)) {
                                    if (term.SuperTermID != null && derivedProgram.YearsTilGraduation != null)
                                    {
                                        SuperTerm parentSuperTerm = SuperTerm.App.Get(term.SuperTermID.Value);
                                        if (!String.IsNullOrEmpty(parentSuperTerm.EndDate))
                                        {
                                            DateTime endDate = Convert.ToDateTime(parentSuperTerm.EndDate);
                                            int Year = endDate.Year;
                                            ClassOf = (Year + derivedProgram.YearsTilGraduation).ToString();
                                        }
                                    }

                                    // Falls back to "Unknown" when the term has no super-term, the
                                    // program has no YearsTilGraduation, or the super-term has no
                                    // end date.
                                    if (String.IsNullOrEmpty(ClassOf))
                                    {
                                        ClassOf = "Unknown";
                                    }
                                }

                                // GetOrCreate means a year label not seen before creates a new
                                // ClassOf record.
                                Galsanex.Platform.Application.ClassOf ClassOfObj = Galsanex.Platform.Application.ClassOf.App.GetOrCreate(ClassOf);

                                MatriculationStatus.Full default_admitoutcome = AllAdminStatuses.Where(x => x.Default).FirstOrDefault();
                                // This guard throws rather than logging, so a missing default
                                // status aborts the whole call instead of just this line item.
                                if (default_admitoutcome == null) throw new Exception("Please setup a Default Admission Status before importing enrollments/admissions");

                                admission = Admission.App.New();
                                admission.StudentID = student.StudentID;
                                // The admitted date is the current time in the client's timezone,
                                // not the row's enrollment date.
                                admission.AdmittedDate = ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow).ToProperString();
                                admission.ClassOfID = ClassOfObj.ClassOfID;
                                admission.AdmittedProgramID = ProgramID;
                                admission.AdmittedTermID = TermID;
                                if(!String.IsNullOrEmpty(EnrollmentSchoolDistrict))
                                {
                                    // Unlike the read-only district search above, this creates a
                                    // district with that title if none exists.
                                    SchoolDistrict SchoolDistrictObj = SchoolDistrict.App.GetOrCreate(EnrollmentSchoolDistrict);
                                    admission.SchoolDistrictID = SchoolDistrictObj.SchoolDistrictID;
                                }

                                // The admission is saved through UpdateNewForUI with NewChoice set
                                // to "Admit Now", going through the same new-admission path as the
                                // UI; a failed save ends the method.
                                Galsanex.Common.Lib.ParameterDictionary admissionFields = new ParameterDictionary(admission);
                                admissionFields["NewChoice"] = "Admit Now";
                                if(EvaluateResultAndAddActionIfNecessary(Admission.App.UpdateNewForUI(admission.AdmissionID, admissionFields), LineItem, "creating admission")) return;
                            }
                        }
                        else //We'll just take the most recent one
                        {
                            // With several admissions, the one with the latest AdmittedDate is
                            // used.
                            admission = Admissions.OrderByDescending(x => x.AdmittedDate).FirstOrDefault();
                        }
                    }

                    //LET'S FIND THE TERM JOIN PROGRAM ID:
                    TermJoinProgram tjp = TermJoinProgram.App.Get(term.TermID, derivedProgram.ProgramID);
                    // An enrollment points at a TermJoinProgram, so a program that is not linked
                    // to the term cannot be enrolled; the row is logged as an exception and
                    // metadata is skipped.
                    if (tjp == null) //That's an exception, we're done
                    {
                        ImportLogLineItemAction ProgramNotInTerm = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        ProgramNotInTerm.ActionTaken = $"<b>Unable to enroll student {Firstname} {Lastname} in {term.Title} because the Program {derivedProgram.Title} is not tied to the term.</b>";
                        ProgramNotInTerm.Resolved = false;
                        ProgramNotInTerm.Exception = true;
                        Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<ImportLogLineItemAction, tw_ImportLogLineItemAction, ImportLogLineItemAction.Full, Guid, ImportLogLineItemAction.App>.Update(ProgramNotInTerm);
                    }
                    else
                    {
                        //So, we've got an admission and we're not already enrolled, let's do this thing!
                        ImportLogLineItemAction EnrollStudent = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        EnrollStudent.ActionTaken = $"Enroll student {Firstname} {Lastname} in {term.Title}-{derivedProgram.Title}.";
                        EnrollStudent.Resolved = false;
                        Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<ImportLogLineItemAction, tw_ImportLogLineItemAction, ImportLogLineItemAction.Full, Guid, ImportLogLineItemAction.App>.Update(EnrollStudent);

                        if (Commit)
                        {
                            // The new enrollment hangs off the chosen admission and the
                            // term–program link found above.
                            currentEnrollment = Enrollment.App.NewWithAdmissionID(admission.AdmissionID);
                            currentEnrollment.TermJoinProgramID = tjp.TermJoinProgramID;
                            // Client-local now is only a default; it is replaced by the parsed
                            // EnrollmentDate below.
                            currentEnrollment.EnrollmentDate = ClientSettingsHelper.ClientNow().ToProperString();
                            DateTime enrollDate = DateTime.Now;
                            if(!String.IsNullOrEmpty(EnrollmentDate))
                            {
                                // If EnrollmentDate does not parse as a DateTime,
                                // ConvertWithTypeCheck returns false and the method stops before
                                // saving the enrollment or its metadata.
                                if(!ImportHelper.ConvertWithTypeCheck<DateTime>(out enrollDate, EnrollmentDate, LineItem, "EnrollmentDate")) return;
                                currentEnrollment.EnrollmentDate = enrollDate.ToProperString();
                            }
                            // Prefers the district derived from the row, otherwise the admission's
                            // district when it has a non-empty one.
                            if(SchoolDistrictID != null) currentEnrollment.SchoolDistrictID = SchoolDistrictID.Value;
                            else if(admission.SchoolDistrictID != null && admission.SchoolDistrictID != Guid.Empty) currentEnrollment.SchoolDistrictID = admission.SchoolDistrictID;
                            if(admission.SchoolDistrictID != null && admission.SchoolDistrictID != Guid.Empty) currentEnrollment.SchoolDistrictID = admission.SchoolDistrictID;
                            if (!String.IsNullOrEmpty(EnrollmentTranscriptNotes)) currentEnrollment.TranscriptNotes = EnrollmentTranscriptNotes;
                            if (!String.IsNullOrEmpty(EnrollmentAttendanceNotes)) currentEnrollment.AttendanceNotes = EnrollmentAttendanceNotes;
                            // Unlike the existing-enrollment branch, hours are copied even when
                            // null.
                            currentEnrollment.CommunityServiceHours = CommunityServiceHours;
                            if (!String.IsNullOrEmpty(AttendanceTableCSV)) currentEnrollment.AttendanceTableCSV = AttendanceTableCSV;
                        
                            if(EvaluateResultAndAddActionIfNecessary(Enrollment.App.Update(currentEnrollment), LineItem, "reconciling enrollment")) return;
                        }

                        // In a dry run no enrollment exists, so a fresh random Guid stands in as
                        // the parent, letting metadata reconciliation still run and log what it
                        // would do.
                        Guid MetaParentId = currentEnrollment == null ? Guid.NewGuid() : currentEnrollment.EnrollmentID;

                        // A throwaway Enrollment instance supplies the system class id that
                        // identifies the owning record type for metadata.
                        int SystemClassId = new Enrollment().GetSystemClassId();
                        string descriptor = $"{Firstname} {Lastname}";

                        // Metadata gets the same Commit flag, so it too only writes when
                        // committing.
                        if(EvaluateResultAndAddActionIfNecessary(ReconcileMetaData(EnrollmentMetaData, MetaParentId, SystemClassId, descriptor, LineItem, Commit), LineItem, "reconciling meta data")) return;
                    }
                }
            }
        }

        /// <summary>
        /// Reconciles one registration row: it finds or creates the student's registration in a
        /// course, then optionally records an assessment, percentage and narrative for one matching
        /// assessment period. RegistrationID is returned through the out parameter so the caller
        /// can store it on the line item; it stays null when no registration exists or could be
        /// made.
        /// </summary>
        public static void ReconcileRegistration(out Guid? RegistrationID, Student student, Dictionary<string, string> RegistrationMetaData, Guid? CourseID, string CourseTitle, Guid? AssessmentID, decimal? AssessmentPercentage,
            string AssessmentNarrativeText, string CreditTypeTitle, bool? InGPA, bool? IsHonors, bool? OnTranscript, decimal? PercentageOfCredit, string AssessmentTypeTitle, string AssessmentPublicMessage,
            ImportLogLineItem LineItem, bool Commit, bool? IsWeighted, bool? OnReport)
        {
            // Converts a fractional share of credit into the integer percentage stored on the
            // registration.
            int Scale = 100;
            // Assigned before any return so the out parameter is always set.
            RegistrationID = null; //If it already exists or is created, this will be filled out
            if (student == null && Commit) return;

            // The lookup is skipped when the student or course is missing, which then treats the
            // row as an unregistered student.
            Registration r = student == null || CourseID == null ? null : Registration.App.FindFor(CourseID.Value, student.StudentID);

            if (r == null)
            {
                //Register him
                ImportLogLineItemAction currentReg = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                currentReg.ActionTaken = $"Try to register student for {CourseTitle}";
                currentReg.Resolved = false;
                Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<ImportLogLineItemAction, tw_ImportLogLineItemAction, ImportLogLineItemAction.Full, Guid, ImportLogLineItemAction.App>.Update(currentReg);

                if (Commit)
                {
                    // The course provides defaults for every flag the row leaves null.
                    Course currentCourse = Course.App.Get(CourseID.Value);

                    //Credit Type:
                    Guid? CreditTypeID = null;
                    if(!String.IsNullOrEmpty(CreditTypeTitle))
                    {
                        // Credit type is looked up by title; an unknown title behaves like an
                        // empty one.
                        CreditType ct = CreditType.App.Get(CreditTypeTitle);
                        if (ct != null) CreditTypeID = ct.CreditTypeID;
                    }

                    if(CreditTypeID == null) //Fallback: if we don't have credit type...use default
                    {
                        // Falls back to the default credit type when the title is empty or
                        // unmatched.
                        CreditType defaultCT = CreditType.App.GetDefault();
                        CreditTypeID = defaultCT.CreditTypeID;
                    }

                    // A registration must belong to an enrollment derived from student and course;
                    // when none is found, nothing is created, r stays null and the assessment step
                    // below is skipped.
                    var enrollment = Enrollment.App.DeriveForRegistration(student.StudentID, CourseID.Value);
                    if (enrollment != null)
                    {
                        r = Registration.App.New();
                        r.CourseID = CourseID.Value;
                        r.EnrollmentID = enrollment.EnrollmentID;
                        r.CreditTypeID = CreditTypeID.Value;
                        // Null means full credit, 100. Otherwise the fraction is scaled and
                        // truncated: 0.5 gives 50 and 0.333 gives 33.
                        r.PercentageOfCredit = PercentageOfCredit == null ? Scale : (int)(PercentageOfCredit * Scale); //Multiple by 100
                        r.InGPA = InGPA == null ? currentCourse.InGPA : InGPA.Value;
                        r.IsHonors = IsHonors == null ? currentCourse.IsHonors : IsHonors.Value;
                        r.IsWeighted = IsWeighted == null ? currentCourse.IsWeighted : IsWeighted.Value;
                        r.OnTranscript = OnTranscript == null ? currentCourse.OnTranscript : OnTranscript.Value;
                        r.OnReport = OnReport == null ? currentCourse.OnReport : OnReport.Value;
                        if(EvaluateResultAndAddActionIfNecessary(Registration.App.Update(r), LineItem, "creating registration")) return;
                        
                        // Set only after a successful save, since a failed save returns first.
                        RegistrationID = r.RegistrationID; //So it can be saved in the LineItem

                        // Metadata is attached to the newly created registration, with
                        // "Registration" as the descriptor in the log.
                        if(EvaluateResultAndAddActionIfNecessary(ReconcileMetaData(RegistrationMetaData, RegistrationID.Value, r.GetSystemClassId(), "Registration", LineItem, Commit), LineItem, "reconciling meta data")) return;
                    }
                }
            }
            else
            {
                // An existing registration is reported but not changed; only the assessment step
                // below may update related records.
                RegistrationID = r.RegistrationID; //So it can be saved in the LineItem
            }
            //Assessment?
            if ((AssessmentID != null || !String.IsNullOrEmpty(AssessmentNarrativeText)) || AssessmentPercentage != null)
            {
                // Any one of an assessment, a narrative or a percentage triggers this step, and
                // the attempt is logged even when nothing can be committed.
                ImportLogLineItemAction assessmentRegLogAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                assessmentRegLogAction.ActionTaken = $"Try to reconcile registration assessment on {CourseTitle}.";
                assessmentRegLogAction.Resolved = false;
                Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<ImportLogLineItemAction, tw_ImportLogLineItemAction, ImportLogLineItemAction.Full, Guid, ImportLogLineItemAction.App>.Update(assessmentRegLogAction);

                // r is null in a dry run, or when no enrollment could be derived, so no assessment
                // records are touched then.
                if (r != null && Commit)
                {
                    //First find matching assessment period - there may be several, if this is multiple term
                    PagedResult<CourseJoinAssessmentPeriod.Full> assessmentPeriods = CourseJoinAssessmentPeriod.App.GetByCourseID(CourseID.Value);

                    // A course with no assessment periods is logged as an exception, but the
                    // method does not return here.
                    if(assessmentPeriods == null || assessmentPeriods.Count == 0)
                    {
                        Course currentCourse = Course.App.Get(CourseID.Value);
                        ImportLogLineItemAction noAssessmentPeriodsAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        string noAPText = $"<b>Unable to set Assessments for a Registration because the Course ({currentCourse.Title}) has no Assessment Periods!</b>";
                        noAssessmentPeriodsAction.ActionTaken = noAPText;
                        noAssessmentPeriodsAction.Resolved = false;
                        noAssessmentPeriodsAction.Exception = true;
                        Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<ImportLogLineItemAction, tw_ImportLogLineItemAction, ImportLogLineItemAction.Full, Guid, ImportLogLineItemAction.App>.Update(noAssessmentPeriodsAction);
                    }

                    // Selection rule: with neither type title nor public message given, the period
                    // with the latest due date is taken. Otherwise a period must match both values
                    // exactly, e.g. type "Quarter" with message "Q1".
                    bool bothNull = String.IsNullOrEmpty(AssessmentTypeTitle) && String.IsNullOrEmpty(AssessmentPublicMessage);
                    var matchingAssessmentPeriods = !bothNull ?
                        assessmentPeriods.Where(x => x.AssessmentPublicMessage == AssessmentPublicMessage && x.AssessmentPeriodTypeTitle == AssessmentTypeTitle).ToList() :
                        new List<CourseJoinAssessmentPeriod.Full>() { assessmentPeriods.OrderByDescending(x => x.AssessmentPeriodDue).FirstOrDefault() };

                    // Zero exact matches is logged here and the method carries on; the null check
                    // below then handles the missing period.
                    if(!bothNull && matchingAssessmentPeriods.Count == 0)
                    {
                        Course currentCourse = Course.App.Get(CourseID.Value);
                        ImportLogLineItemAction noAPTypeTitleAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        string noAPText = $"<b>Unable to set Assessments for a Registration because the Course ({currentCourse.Title}) has no Assessment Period with Type of {AssessmentTypeTitle} and Title (Public Message) of {AssessmentPublicMessage}.</b>";
                        noAPTypeTitleAction.ActionTaken = noAPText;
                        noAPTypeTitleAction.Resolved = false;
                        noAPTypeTitleAction.Exception = true;
                        Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<ImportLogLineItemAction, tw_ImportLogLineItemAction, ImportLogLineItemAction.Full, Guid, ImportLogLineItemAction.App>.Update(noAPTypeTitleAction);
                    }
                    else if(matchingAssessmentPeriods.Count > 1)
                    {
                        Course currentCourse = Course.App.Get(CourseID.Value);
                        ImportLogLineItemAction multipleAPTypes= ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        string noAPText = $"<b>Unable to set Assessments for a Registration because the Course ({currentCourse.Title}) has MORE THAN ONE Assessment Period with Type of {AssessmentTypeTitle} and Title (Public Message) of {AssessmentPublicMessage}.</b>";
                        multipleAPTypes.ActionTaken = noAPText;
                        multipleAPTypes.Resolved = false;
                        multipleAPTypes.Exception = true;
                        Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<ImportLogLineItemAction, tw_ImportLogLineItemAction, ImportLogLineItemAction.Full, Guid, ImportLogLineItemAction.App>.Update(multipleAPTypes);
                        return;

                    }
                    // Null when nothing matched, or when the latest-due rule ran on a course with
                    // no periods and the list held a single null.
                    CourseJoinAssessmentPeriod.Full AssessmentPeriod = matchingAssessmentPeriods.FirstOrDefault();

                    if(AssessmentPeriod == null)
                    {
                        Course currentCourse = Course.App.Get(CourseID.Value);
                        ImportLogLineItemAction noAPTypeTitleAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        // The message distinguishes a course with no periods at all from one whose
                        // periods did not match the given type and message.
                        string noAPText = assessmentPeriods == null || assessmentPeriods.Count == 0 ?
                            $"<b>Unable to set Assessments for a Registration because the Course ({currentCourse.Title}) has no Assessment Periods!</b>" :
                            $"<b>Unable to set Assessments for a Registration because the Course ({currentCourse.Title}) has no Assessment Period with Type of {AssessmentTypeTitle} and Title (Public Message) of {AssessmentPublicMessage}.</b>";
                        noAPTypeTitleAction.ActionTaken = noAPText;
                        noAPTypeTitleAction.Resolved = false;
                        noAPTypeTitleAction.Exception = true;
                        Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<ImportLogLineItemAction, tw_ImportLogLineItemAction, ImportLogLineItemAction.Full, Guid, ImportLogLineItemAction.App>.Update(noAPTypeTitleAction);
                    }
                    else
                    {

                        // At most one join row per registration and assessment period is used, and
                        // it is created on first use.
                        RegistrationJoinAssessmentPeriod regJoinAssPeriod = RegistrationJoinAssessmentPeriod.App.GetByRegistrationIDAndAssessmentPeriodID(r.RegistrationID, AssessmentPeriod.AssessmentPeriodID);

                        // A new join row takes the assessment and percentage as given, including
                        // nulls.
                        if (regJoinAssPeriod == null)
                        {
                            //New!
                            regJoinAssPeriod = RegistrationJoinAssessmentPeriod.App.New();
                            regJoinAssPeriod.RegistrationID = r.RegistrationID;
                            regJoinAssPeriod.AssessmentPeriodID = AssessmentPeriod.AssessmentPeriodID;
                            regJoinAssPeriod.AssessmentID = AssessmentID;
                            regJoinAssPeriod.PercentageEntered = AssessmentPercentage;

                            ValidationResultCollection result = RegistrationJoinAssessmentPeriod.App.Update(regJoinAssPeriod);
                            if (EvaluateResultAndAddActionIfNecessary(result, LineItem, "creating registration assessment")) return;
                        }
                        else
                        {
                            //Current!
                            bool isChanged = false;
                            // On an existing row only non-null inputs overwrite stored values, and
                            // it is saved only if something was set; the result of that save is
                            // not evaluated.
                            if (AssessmentID != null)
                            {
                                regJoinAssPeriod.AssessmentID = AssessmentID;
                                isChanged = true;
                            }
                            if (AssessmentPercentage != null)
                            {
                                regJoinAssPeriod.PercentageEntered = AssessmentPercentage;
                                isChanged = true;
                            }

                            if (isChanged)
                            {
                                ValidationResultCollection result = Galsanex.Platform.Application.RegistrationJoinAssessmentPeriod.App.Update(regJoinAssPeriod);
                            }
                        }

                        //Now, we've got to find the narrative type - if it exists and text, update, otherwise create
                        if (regJoinAssPeriod != null && !String.IsNullOrEmpty(AssessmentNarrativeText))
                        {
                            // Only narratives of the default narrative type are matched or
                            // created.
                            AssessmentNarrativeType default_assessment_type = AssessmentNarrativeType.App.GetDefault();
                            AssessmentNarrative assessmentNarr = null;

                            PagedResult<AssessmentNarrative.Full> narratives = AssessmentNarrative.App.GetByRegistrationJoinAssessmentPeriodID(regJoinAssPeriod.RegistrationJoinAssessmentPeriodID);

                            // When several narratives of the default type exist, the first one
                            // returned is updated.
                            if (narratives != null && narratives.Count > 0)
                                assessmentNarr = narratives.Where(x => x.AssessmentNarrativeTypeID == default_assessment_type.AssessmentNarrativeTypeID).FirstOrDefault();

                            if (assessmentNarr == null)
                            {
                                assessmentNarr = AssessmentNarrative.App.New();
                                assessmentNarr.RegistrationJoinAssessmentPeriodID = regJoinAssPeriod.RegistrationJoinAssessmentPeriodID;
                                assessmentNarr.AssessmentNarrativeTypeID = default_assessment_type.AssessmentNarrativeTypeID;
                                // The stored text is the incoming text passed through AdjustValue.
                                assessmentNarr.NarrativeText = AdjustValue(AssessmentNarrativeText);

                                if (EvaluateResultAndAddActionIfNecessary(AssessmentNarrative.App.Update(assessmentNarr), LineItem, "creating assessment narrative")) return;
                            }
                            else
                            {
                                // The stored text is compared with the raw incoming text, and the
                                // narrative is saved only when the two differ; this save's result
                                // is not evaluated.
                                if (assessmentNarr.NarrativeText != AssessmentNarrativeText)
                                {
                                    assessmentNarr.NarrativeText = AdjustValue(AssessmentNarrativeText);
                                    AssessmentNarrative.App.Update(assessmentNarr);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
