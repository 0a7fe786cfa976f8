/*
 * Matches imported course and admission rows against existing records, creating what is missing,
 * and writes an ImportLogLineItemAction against the supplied line item for each step, whether it
 * was found, created or failed. When Commit is false, no course, join or admission records are
 * created, but the line item still gets log actions describing what would have been done. Both
 * reconcile methods rely on DeriveProgram to turn an abbreviation or title into a Program: first
 * through ImportLogMap entries, then by abbreviation, then by title. Results come back through out
 * parameters that stay null on any path that stops early, so callers can tell a skipped row from a
 * reconciled one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data.Linq.SqlClient;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System.Web.Mail;
using Galsanex.Common.Lib.Security;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Galsanex.Common.Admin;
using System.Xml.Schema;
using System.Transactions;
using System.ComponentModel;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application
{
    public static partial class GeneralImports
    {       
        /// <summary>
        /// Find or creates a new course and returns the CourseID via out.
        /// </summary>
        public static void ReconcileCourse(
                string OutsideSystemName, 
                out Guid? CourseID,
                string Title, 
                string Description, 
                Guid TermID, 
                string CourseAssessmentType,
                bool AutoRegister,
                Decimal Credits,
                string CourseDepartmentTitle,
                bool InGPA,
                bool IsHonors,
                bool IsWeighted,
                bool IsCollegePrep,
                Dictionary<string, string> CourseMetaData,
                string CourseNumber,
                bool OnTranscript,
                string ProgramAbbreviationList,
                string Teacher1_Firstname,
                string Teacher1_Lastname,
                string Teacher2_Firstname,
                string Teacher2_Lastname,
                ImportLogLineItem LineItem,
                bool Commit,
                bool OnReport)
        {
            // CourseID starts null so that every early return leaves the caller without an ID.
            // Only the found-course path and the committed-creation path assign it.
            CourseID = null;
            
            // An existing course must match on title, description, term, credits, honors flag and
            // the first teacher's name. Any difference in these, such as other credits, leads to
            // creating a new course rather than changing the old one.
            Course Course = Course.App.Find(Title, Description, TermID, Credits, IsHonors, Teacher1_Firstname, Teacher1_Lastname);
            if (Course != null)
            {
                // A found course is logged as resolved and the method returns at once. Its fields,
                // metadata, program links and teachers are left as they are, and the remaining
                // inputs are ignored.
                var Action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                Action.ActionTaken = string.Format("Found existing Course ({0}).", Title);                
                Action.Resolved = true;
                ImportLogLineItemAction.App.Update(Action);
                CourseID = Course.CourseID;
                return;
            }
            else
            {
                // The term is loaded only for its title in the log message. Its title is read
                // directly, so TermID is expected to name an existing term.
                Term Term = Term.App.Get(TermID);
                var Action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                Action.ActionTaken = string.Format("Create new Course {0} - {1}.", Title, Term.Title);
                // Creation is logged as unresolved before the Commit check, so a dry run still
                // reports the course that would be created.
                Action.Resolved = false;
                ImportLogLineItemAction.App.Update(Action);                
                if (Commit)
                {
                    // When no department title is given, the department stays null and the course
                    // is saved with a null DepartmentID. When a title is given but cannot be got
                    // or created, the row stops before any course is saved, and CourseID stays
                    // null.
                    Department CourseDepartment = null;
                    if (!string.IsNullOrEmpty(CourseDepartmentTitle))
                    {
                        CourseDepartment = Department.App.GetOrCreate(CourseDepartmentTitle);
                        if (CourseDepartment == null)
                        {
                            var HalfAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                            HalfAction.ActionTaken = string.Format("Unable to create or get the Department ({0}) for this Course ({1}).", CourseDepartmentTitle, Title);
                            HalfAction.Resolved = false;
                            HalfAction.Exception = true;
                            ImportLogLineItemAction.App.Update(HalfAction);                                                        
                            return;
                        }
                    }

                    Course = Course.App.New();
                    Course.Title = Title;
                    // Null Description and CourseNumber are stored as empty strings rather than
                    // null.
                    Course.Description = (Description ?? "");
                    Course.TermID = TermID;
                    Course.AutoRegister = AutoRegister;
                    Course.Credits = Credits;
                    Course.InGPA = InGPA;
                    Course.IsHonors = IsHonors;
                    Course.IsWeighted = IsWeighted;
                    Course.IsCollegePrep = IsCollegePrep;
                    Course.OnTranscript = OnTranscript;
                    Course.OnReport = OnReport;
                    Course.CourseNumber = (CourseNumber ?? "");
                    Course.DepartmentID = CourseDepartment == null ? (Guid?)null : CourseDepartment.DepartmentID;

                    // The check is case-insensitive and looks for a substring. "Percentage" or
                    // "PERCENT" gives "Percentage", while null, empty or "Letter" gives
                    // "LetterGrade".
                    Course.AssessmentEntryType = (CourseAssessmentType??"").ToLower().Contains("percent") ? "Percentage" : "LetterGrade";
                    var CourseActivityResult = Course.App.Update(Course);
                    
                    // The helper returning true means the save did not succeed. The method then
                    // returns with CourseID still null and no metadata, programs or teachers
                    // applied.
                    if (EvaluateResultAndAddActionIfNecessary(CourseActivityResult, LineItem, "creating course"))                    
                        return;
                    
                    // Metadata is keyed by the newly saved course's ID and by the system class ID
                    // taken from a blank Course instance.
                    Guid ID = Course == null ? Guid.NewGuid() : Course.CourseID;
                    var ClassID = new Course().GetSystemClassId();
                    var Title2 = Title;
                    // Metadata is reconciled with the same Commit flag. A failure returns here
                    // after the course row is already saved, so the caller gets a null CourseID
                    // for a course that exists.
                    if (EvaluateResultAndAddActionIfNecessary(
                        ReconcileMetaData(CourseMetaData, ID, ClassID, Title2, LineItem, Commit),
                        LineItem,
                        "reconciling meta data"))                    
                        return;

                    // CourseID is published only once both the course and its metadata have been
                    // saved.
                    CourseID = Course.CourseID;

                    if (!string.IsNullOrEmpty(ProgramAbbreviationList))
                    {
                        // The list is split on commas without trimming. "AB, CD" therefore looks
                        // up "AB" and " CD" with its leading space, and "AB,,CD" also looks up an
                        // empty string.
                        var Abbrs = ProgramAbbreviationList.Split(new char[] { ',' });
                        foreach (var Abbr in Abbrs)
                        {
                            // Each piece is passed as both abbreviation and title, so the title
                            // fallback in DeriveProgram searches for the same text.
                            var Program = DeriveProgram(
                                Abbr,
                                Abbr,
                                OutsideSystemName);
                            // Abbreviations that resolve to no program are skipped without a log
                            // action.
                            if (Program != null)
                            {
                                var PJC = ProgramJoinCourse.App.NewWithCourseID(Course.CourseID);
                                PJC.ProgramID = Program.ProgramID;
                                ProgramJoinCourse.App.Update(PJC);
                            }
                        }
                                                
                    }
                }
                // The teacher lookup runs even when Commit is false, so a dry run still flags
                // teacher names that match nobody. Only the join itself waits for Commit.
                if (!string.IsNullOrEmpty(Teacher1_Firstname))
                {
                    // The teacher is found by first and last name, and the last name may be null
                    // or empty if only a first name was supplied.
                    Teacher Teacher = Teacher.App.Get(Teacher1_Firstname, Teacher1_Lastname);
                    if (Teacher != null)
                    {
                        // Course.CourseID is read only inside the Commit branch, because only
                        // there has the course been created.
                        if (Commit)
                        {
                            var CJT = CourseJoinTeacher.App.NewWithCourseID(Course.CourseID);
                            CJT.TeacherID = Teacher.TeacherID;
                            // Only the first teacher is marked Default; the second teacher's join
                            // leaves Default unset.
                            CJT.Default = true;
                            // The join carries the teacher's own application role type, so the
                            // course role follows the teacher record.
                            CJT.ApplicationRoleTypeID = Teacher.ApplicationRoleTypeID;
                            var CJTResult = CourseJoinTeacher.App.Update(CJT);
                            if (CJTResult.WasSuccessful)
                            {
                                var Action2 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                                Action2.ActionTaken = string.Format("Added Teacher {0} {1} to Course {2}", Teacher1_Firstname, Teacher1_Lastname, Title);
                                Action2.Resolved = false;
                                ImportLogLineItemAction.App.Update(Action2);
                            }
                            else
                            {
                                var Action2 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);                                
                                Action2.ActionTaken = string.Format("Unable to add Teacher {0} {1} to Course {2}", Teacher1_Firstname, Teacher1_Lastname, Title);
                                Action2.Resolved = false;
                                Action2.Exception = true;
                                ImportLogLineItemAction.App.Update(Action2);
                                // A failed join for the first teacher returns and skips the second
                                // teacher entirely. CourseID was already set above, so the caller
                                // still receives the new course's ID.
                                return;
                            }
                        }
                    }
                    else
                    {
                        // An unmatched first teacher is logged as an exception, but processing
                        // goes on to the second teacher.
                        var Action2 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        Action2.ActionTaken = string.Format("A teacher ({0} {1}) was indicated for Course ({2}) but there is no teacher with that name.", Teacher1_Firstname, Teacher1_Lastname, Title);
                        Action2.Resolved = false;
                        Action2.Exception = true;
                        ImportLogLineItemAction.App.Update(Action2);
                    }
                }
                // The second teacher follows the same path as the first, with two differences: the
                // join is not marked default, and a failed join only logs, with no return.
                if (!string.IsNullOrEmpty(Teacher2_Firstname))
                {
                    Teacher Teacher = Teacher.App.Get(Teacher2_Firstname, Teacher2_Lastname);
                    if (Teacher != null)
                    {
                        if (Commit)
                        {
                            var CJT = CourseJoinTeacher.App.NewWithCourseID(Course.CourseID);
                            CJT.TeacherID = Teacher.TeacherID;
                            CJT.ApplicationRoleTypeID = Teacher.ApplicationRoleTypeID;
                            var CJTResult = CourseJoinTeacher.App.Update(CJT);
                            if (CJTResult.WasSuccessful)
                            {
                                var Action2 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                                Action2.ActionTaken = string.Format("Added Teacher {0} {1} to Course {2}", Teacher2_Firstname, Teacher2_Lastname, Title);
                                Action2.Resolved = false;
                                ImportLogLineItemAction.App.Update(Action2);
                            }
                            else
                            {
                                var Action2 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                                Action2.ActionTaken = string.Format("Unable to add Teacher {0} {1} to Course {2}", Teacher2_Firstname, Teacher2_Lastname, Title);
                                Action2.Resolved = false;
                                Action2.Exception = true;
                                ImportLogLineItemAction.App.Update(Action2);
                            }
                        }
                    }
                    else
                    {
                        var Action2 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        Action2.ActionTaken = string.Format("A teacher ({0} {1}) was indicated for Course ({2}) but there is no teacher with that name.", Teacher2_Firstname, Teacher2_Lastname, Title);
                        Action2.Resolved = false;
                        Action2.Exception = true;
                        ImportLogLineItemAction.App.Update(Action2);
                    }
                }
            }
        }
       
        /// <summary>
        /// Returns through AdmissionID the student's latest existing admission, or, when the
        /// student has none and Commit is true, creates one from the row and closes its log if a
        /// withdrawn or graduated date is given. A null student returns at once with AdmissionID
        /// null.
        /// </summary>
        public static void ReconcileAdmission(Student student, 
            string OutsideSystemName,
            DateTime AdmittedDate, 
            string TermTitle, 
            string AdmittedProgramAbbreviation,
            string AdmittedProgramTitle,
            string MatriculationStatusTitle,
            DateTime? WithdrawnDate,
            string WithdrawnReason,
            string ClassOfTitle,
            DateTime? GraduatedDate,
            string TranscriptNotes,
            out Guid? AdmissionID,
            ImportLogLineItem LineItem,
            string Firstname,
            string Lastname,
            bool Commit)
        {
            AdmissionID = null;
            if (student == null) return;
            // When the student already has any admission, the one with the latest AdmittedDate is
            // returned unchanged. Term, program, status and dates from the row are not compared or
            // applied on this path.
            var Admissions = Admission.App.GetByStudentID(student.StudentID, null);
            if (Admissions != null && Admissions.Count > 0)
            {
                var Admission = Admissions.OrderByDescending(x => x.AdmittedDate).FirstOrDefault();
                AdmissionID = Admission.AdmissionID;
            }
            else
            {
                // Continue gathers the Class Of check and the status check, so both problems are
                // logged before the single return below rather than only the first.
                bool Continue = true;

                if (string.IsNullOrEmpty(ClassOfTitle))
                {
                    var Action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    Action.ActionTaken = string.Format("Please provide a Class Of value.  Students cannot be admitted without Class Of.");
                    Action.Resolved = false;
                    Action.Exception = true;
                    ImportLogLineItemAction.App.Update(Action);
                    Continue = false;
                }
                // MatriculationStatusTitle must be non-null because ToLower is called on it.
                // "Enrolled" in any case, or an empty title, becomes "Currently Active".
                if (MatriculationStatusTitle.ToLower() == "enrolled" ||MatriculationStatusTitle=="")
                {
                    MatriculationStatusTitle = "Currently Active";
                }
                // The status title is checked against known statuses, and an unknown title blocks
                // the admission.
                MatriculationStatus MatriculationStatus = MatriculationStatus.App.Get(MatriculationStatusTitle);
                if (MatriculationStatus == null)
                {
                    var Action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    Action.ActionTaken = string.Format("The matriculation status provided for this student ({0}) was unknown.  Please fix or add the new Matriculation Status.", MatriculationStatusTitle);
                    Action.Resolved = false;
                    Action.Exception = true;
                    ImportLogLineItemAction.App.Update(Action);
                    Continue = false;
                }

                // Returning here leaves AdmissionID null and writes nothing but the log actions
                // above.
                if (!Continue) return;

                Term AdmittedTerm = null;
                // The term is optional. An empty title means no admitted term, while a non-empty
                // title that matches no term title or abbreviation stops the row.
                if (!string.IsNullOrEmpty(TermTitle))
                {
                    AdmittedTerm = Term.App.GetByTitleOrAbbreviation(TermTitle);
                    if (AdmittedTerm == null)
                    {
                        var Action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        Action.ActionTaken = string.Format("<b>Tried to Admit a student but couldn't derive a Term based by title or code.  The Term provided was '{0}'.</b>", TermTitle);
                        Action.Resolved = false;
                        Action.Exception = true;
                        ImportLogLineItemAction.App.Update(Action);
                        return;
                    }
                }
                // When both program abbreviation and title are empty, the admission goes ahead
                // with no program. When either is supplied and DeriveProgram finds nothing, an
                // exception is logged, no admission is created, and AdmissionID stays null.
                var AdmittedProgram = DeriveProgram(AdmittedProgramAbbreviation, AdmittedProgramTitle, OutsideSystemName);
                if (AdmittedProgram == null && !( string.IsNullOrEmpty(AdmittedProgramTitle) && string.IsNullOrEmpty(AdmittedProgramAbbreviation)))
                {
                    var Action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    Action.ActionTaken = string.Format("<b>Tried to admit a student to a the program provided but couldn't derive the program by title or mapping.  The Program Title was '{0}' and the Abbreviation was (find by ImportLogMap) was '{1}'.</b>", AdmittedProgramTitle, AdmittedProgramAbbreviation);                    
                    Action.Resolved = false;
                    Action.Exception = true;
                    ImportLogLineItemAction.App.Update(Action);
                }
                else if (student != null)
                {
                    Admission Admission = null;
                    var ExistingAdmissions = Admission.App.GetByStudentID(student.StudentID, null);
                    if (ExistingAdmissions != null && ExistingAdmissions.Count > 0)
                    {
                        // An existing admission is preferred when it matches the row. It must
                        // either have the same term and the same program, have the same term and
                        // no program, or, when the term does not match, have the same program and
                        // no term.
                        if (AdmittedTerm != null || AdmittedProgram != null)
                        {
                            foreach (Admission.Full admission in ExistingAdmissions)
                            {
                                // Example with term Fall and program X: (Fall, X) and (Fall, no
                                // program) match here, and (no term, X) matches in the else
                                // branch. (Spring, X) and (Fall, Y) match nothing.
                                if (AdmittedTerm != null && admission.AdmittedTermID == AdmittedTerm.TermID)
                                {
                                    if (AdmittedProgram != null && admission.AdmittedProgramID == AdmittedProgram.ProgramID)
                                    {
                                        Admission = admission;
                                        break;
                                    }
                                    else if (admission.AdmittedProgramID == null)
                                    {
                                        Admission = admission;
                                        break;
                                    }
                                }
                                else
                                {
                                    if (AdmittedProgram != null && admission.AdmittedProgramID == AdmittedProgram.ProgramID && admission.AdmittedTermID == null)
                                    {
                                        Admission = admission;
                                        break;
                                    }
                                }
                            }
                        }
                        // When no admission matched by term or program, the one with the latest
                        // AdmittedDate is used instead.
                        if (Admission == null)
                            Admission = ExistingAdmissions.OrderByDescending(x => x.AdmittedDate).FirstOrDefault();

                    }
                    // A new admission is created only when none was chosen. The creation is logged
                    // unresolved before the Commit check, so dry runs report it too.
                    if (Admission == null)
                    {
                        var Action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        Action.ActionTaken = string.Format("Create new admission for student {0} {1}..", Firstname, Lastname);
                        Action.Resolved = false;
                        ImportLogLineItemAction.App.Update(Action);

                        if (Commit)
                        {
                            Admission = Admission.App.New();
                            Admission.StudentID = student.StudentID;
                            Admission.AdmittedDate = AdmittedDate.ToProperString();
                            Admission.AdmittedProgramID = AdmittedProgram == null ? (Guid?)null : AdmittedProgram.ProgramID;                            
                            Admission.AdmittedTermID = AdmittedTerm == null ? (Guid?)null : AdmittedTerm.TermID;

                            // ClassOfTitle is known to be non-empty here because of the earlier
                            // check, and a missing Class Of is created by title.
                            ClassOf ClassOf = ClassOf.App.GetOrCreate(ClassOfTitle);
                            Admission.ClassOfID = ClassOf.ClassOfID;
                            // GraduatedDate is nullable and is passed to ToProperString as it is,
                            // with or without a value.
                            Admission.GraduationDate = GraduatedDate.ToProperString();                            
                            Admission.TranscriptNotes = TranscriptNotes ?? "";
                            // The admission is saved through UpdateNewForUI using parameters built
                            // from its fields, with NewChoice set to "Admit Now".
                            var Params = new ParameterDictionary(Admission);
                            Params["NewChoice"] = "Admit Now";
                            if (EvaluateResultAndAddActionIfNecessary(Admission.App.UpdateNewForUI(Admission.AdmissionID, Params), LineItem, "creating admission"))                            
                                return;
                            // After creation, the latest admission log is closed. A withdrawn date
                            // takes precedence over a graduated date when both are supplied. If
                            // the admission has no log, nothing is closed and nothing is logged.
                            if (WithdrawnDate != null)
                            {
                                var LatestAdmissionLog = AdmissionLog.App.GetLatest(Admission.AdmissionID);
                                if (LatestAdmissionLog != null)
                                {
                                    LatestAdmissionLog.LeftDate = WithdrawnDate.Value.ToProperString();
                                    LatestAdmissionLog.LeftReason = WithdrawnReason;
                                    // A withdrawal sets the left date, the reason and the
                                    // withdrawn status. The graduated branch below sets only the
                                    // date and a graduated status, which is created when missing.
                                    var WithdrawnStatus = MatriculationStatus.App.GetWithdrawnStatus();
                                    LatestAdmissionLog.LeftStatusID = WithdrawnStatus.MatriculationStatusID;
                                    var Params2 = new ParameterDictionary(LatestAdmissionLog);
                                    // Both closing branches send AttritionStatus
                                    // "CompletedThenLeft" with the log update.
                                    Params2["AttritionStatus"] = "CompletedThenLeft";
                                    if(EvaluateResultAndAddActionIfNecessary(AdmissionLog.App.Update(LatestAdmissionLog.AdmissionLogID, Params2), LineItem, "creating admission"))                                    
                                        return;
                                }
                            }
                            else if (GraduatedDate != null)
                            {
                                var LatestAdmissionLog = AdmissionLog.App.GetLatest(Admission.AdmissionID);
                                if (LatestAdmissionLog != null)
                                {
                                    LatestAdmissionLog.LeftDate = GraduatedDate.Value.ToProperString();
                                    var GraduatedStatus = MatriculationStatus.App.GetOrCreateGraduated();
                                    LatestAdmissionLog.LeftStatusID = GraduatedStatus.MatriculationStatusID;
                                    var Params2 = new ParameterDictionary(LatestAdmissionLog);
                                    Params2["AttritionStatus"] = "CompletedThenLeft";
                                    if (EvaluateResultAndAddActionIfNecessary(AdmissionLog.App.Update(LatestAdmissionLog.AdmissionLogID, Params2), LineItem, "creating admission"))
                                        return;
                                }
                            }
                            // AdmissionID is set only after the admission and any log update both
                            // succeed. A failed log update returns with null, even though the
                            // admission was saved.
                            AdmissionID = Admission.AdmissionID;
                        }
                    }
                }
                else
                {
                    var Action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    Action.ActionTaken = string.Format("Try to Admit student {0} {1}..", Firstname, Lastname);
                    Action.Resolved = false;
                    ImportLogLineItemAction.App.Update(Action);
                }
            }
        }       

        /// <summary>
        /// Resolves a program in four steps and returns the first that yields a program. First it
        /// checks an ImportLogMap entry for the abbreviation under InternalSystemName, then one
        /// under OutsideSystemName, both for "tw_Program". Next it looks for programs with that
        /// abbreviation, and last for a program by title. A map whose OurID points to no program
        /// falls through to the next step, and null is returned when every step fails.
        /// </summary>
        public static Program DeriveProgram(string ProgramGradeAbbreviation, string ProgramTitle, string OutsideSystemName)
        {

            var Map = ImportLogMap.App.Get(ProgramGradeAbbreviation, InternalSystemName, "tw_Program");
            if (Map != null)
            {
                var Program1 = Program.App.Get(Map.OurID);
                if (Program1 != null) return Program1;
            }
            Map = ImportLogMap.App.Get(ProgramGradeAbbreviation, OutsideSystemName, "tw_Program");
            if (Map != null)
            {
                var Program1 = Program.App.Get(Map.OurID);
                if (Program1 != null) return Program1;
            }

            // When several programs share the abbreviation, the one created earliest is returned.
            // For example, of two programs both abbreviated "GR9", the older wins.
            var Programs = Program.App.GetByAbbreviation(ProgramGradeAbbreviation);                        
            if (Programs != null && Programs.Count > 0)
            {
                var Program = Programs.OrderBy(x => x.Created).FirstOrDefault();
                return Program;
            }
            else
            {
                // The title is tried only when no program has the abbreviation, and an empty title
                // gives null without a lookup.
                if(!string.IsNullOrEmpty(ProgramTitle))
                {
                    var Program1 = Program.App.GetByTitle(ProgramTitle);
                    if (Program1 != null) return Program1;
                }
                return null;
            }
        }
    }
}
