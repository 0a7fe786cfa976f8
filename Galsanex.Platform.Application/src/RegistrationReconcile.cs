/*
 * Loads a registration spreadsheet into an import log, checks it, and turns each row into person,
 * student, enrollment, course and registration records, either as a preview or as a committed run.
 * UploadFile and UploadFileAndRun store the file through ImportHelper and hand the log to
 * DoImport. DoImport reads the stored rows in row order and first checks every referenced
 * assessment, term and assessment period against lists loaded once. If that check passes, it
 * builds a RegistrationFinder per row and calls ReconcileRegistration, which passes the Commit
 * flag on to the GeneralImports routines. Transform, GetAllMappedColumns and the starter-file
 * methods derive the column headers the import expects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Excel.Lib;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin;
using System.IO;
using Microsoft.VisualBasic.FileIO;
using System.Globalization;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    // Registration Reconciliation
    public class RegistrationReconcile
    {
        public const string OutsideSystemName = "BASIC";
        /// <summary>
        /// The four metadata header names start with "* ". GetStarterFileCSV and
        /// GetStarterFileExcel test StartsWith("*") to swap them for prefixed sample columns, and
        /// Transform switches on these exact strings, space included.
        /// </summary>
        public const string StudentMetaData = "* Student Meta Data";
        public const string CourseMetaData = "* Course Meta Data";
        public const string EnrollmentMetaData = "* Enrollment Meta Data";
        public const string RegistrationMetaData = "* Registration Meta Data";
        /// <summary>
        /// Has exactly one entry, mapping "*" to "*", so DoImport copies the whole row into the
        /// finder through ApplyDictionary instead of mapping column by column. DoImport indexes
        /// this map for every RegistrationMapEnum value, so a new enum value without an entry
        /// throws KeyNotFoundException inside each row's try block and is logged as a row
        /// exception.
        /// </summary>
        public static readonly Dictionary<RegistrationMapEnum, ParameterMap> RegistrationsFieldMap = new Dictionary<RegistrationMapEnum, ParameterMap> { { RegistrationMapEnum.Registration, new ParameterMap { { "*", "*" } } } };

        /// <summary>
        /// Stores the file under the caller's ImportLogID and goes straight to the committed run,
        /// with no preview. If storing fails, that result is returned and nothing is imported.
        /// </summary>
        public static ValidationResultCollection UploadFileAndRun(HttpPostedFile ImportFile, Guid ImportLogID)
        {
            var result = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile,ImportType.App.Predefined.RegistrationReconcile, ImportLogID);
            if (result.WasSuccessful == false) return result;
            return RegistrationReconcile.UploadFile(ImportFile, ImportLogID, true);
        }


        /// <summary>
        /// Confirmed picks the mode. False cancels: it deletes the pending import log if an ID is
        /// given. True commits: it reruns the stored rows for real and needs a non-null
        /// ImportLogID, because .Value is read. Null is a first upload: it stores the file in a new
        /// log and runs a preview.
        /// </summary>
        public static ValidationResultCollection UploadFile(HttpPostedFile ImportFile, Guid? ImportLogID, bool? Confirmed)
        {
            if (Confirmed == false)
            {
                if (ImportLogID != null)
                {
                    // Discarding a preview removes the stored log, so it can no longer be
                    // committed.
                    return Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<ImportLog, tw_ImportLog, ImportLog.Full, Guid, ImportLog.App>.Delete(ImportLogID.Value, true);
                }
                return ValidationResultCollection.Success;
            }
            if (Confirmed == true)
            {
                // They confirmed an earlier run that we tried. Now we are showing 'the goods'
                return RegistrationReconcile.DoImport(ImportLogID.Value, true);
            }

            // No ImportLogID is passed here, so the ID of the new log is read back from the
            // result's Data under "ImportLogID".
            var uploadResult = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, ImportType.App.Predefined.RegistrationReconcile);
            if (uploadResult.WasSuccessful)
            {
                var data = uploadResult.Data as ParameterDictionary;
                var importLogID = data.GetValueOr<Guid?>("ImportLogID", null);
                // The preview's messages are added to the upload result, so the caller sees both
                // together. The log is kept, so a later Confirmed == true call, such as
                // CommitChanges, runs against the same rows.
                uploadResult += RegistrationReconcile.DoImport(importLogID.Value, false);
            }

            return uploadResult;
        }

        /// <summary>
        /// Needs no file, because the rows are already stored in the import log from the earlier
        /// preview.
        /// </summary>
        public static ValidationResultCollection CommitChanges(Guid ImportLogID)
        {
            return RegistrationReconcile.UploadFile(null, ImportLogID, true);
        }

        /// <summary>
        /// Runs in two passes over the log's rows. The first only validates references and returns
        /// early if anything is missing. The second reconciles each row, with TheRealDeal passed
        /// down as Commit, so false means preview and true means write.
        /// </summary>
        private static ValidationResultCollection DoImport(Guid ImportLogID, bool TheRealDeal)
        {
            ValidationResultCollection results = ValidationResultCollection.Success;
            var importLog = ImportLog.App.Get(ImportLogID);
            var lineItems = ImportLogLineItem.App.GetByImportLogID(importLog.ImportLogID).PagedData;
            // Sorted by RowNumber so progress reporting and processing follow spreadsheet order,
            // whatever order the line items are fetched in.
            lineItems = lineItems.OrderBy(x => x.RowNumber).ToList();
            int ctr = 0;
            // The start time and the running counter are passed to PutProgress with the total row
            // count on each iteration.
            DateTime dt = DateTime.Now;
            FrameworkJavascriptSerializer fjs = new FrameworkJavascriptSerializer();

            // Assessments, terms and assessment periods are each loaded once up front, so the
            // per-row checks below search in memory instead of querying per row.
            var allAssessments = Assessment.App.Search().PagedData;
            List<string> assessmentsNotExisting = new List<string>();

            var allTerms = Term.App.Search().PagedData;
            List<string> termNotExisting = new List<string>();

            var allAssessmentPeriods = AssessmentPeriod.App.Search().PagedData;
            List<string> termWithoutAssessmentPeriod = new List<string>();

            foreach (ImportLogLineItem lineItem in lineItems)
            {
                ImportHelper.PutProgress(dt, lineItems.Count, ctr);
                ctr++;
                // Keys are lowercased, so lookups such as "courseterm" match whatever header
                // casing the spreadsheet used.
                var row = ParameterDictionary.ToLowerCase(fjs.Deserialize<ParameterDictionary>(lineItem.RowData));

                var assessment_title = row.GetValueOr<string>("registrationassessmenttitle", null);
                if (!string.IsNullOrEmpty(assessment_title))
                { 
                    // We have an Assessment to substitute in here.
                    var assessment = allAssessments.Where(x => x.Abbreviation == assessment_title).FirstOrDefault() ?? allAssessments.Where(x => x.Title == assessment_title).FirstOrDefault();
                    // The lookup above tries Abbreviation first and falls back to Title. An
                    // unmatched title is recorded only once, however many rows use it.
                    if (assessment == null && !assessmentsNotExisting.Contains(assessment_title)) assessmentsNotExisting.Add(assessment_title);
                }

                var courseterm = row.GetValueOr<string>("courseterm", null);
                var enrollmentterm = row.GetValueOr<string>("enrollmentterm", null);

                if (!string.IsNullOrEmpty(courseterm))
                {

                    // A term matches on either Code or Title. An unknown name goes to
                    // termNotExisting, and a known one is then checked for assessment periods.
                    var term = allTerms.Where(x => x.Code == courseterm || x.Title == courseterm).FirstOrDefault();
                    if (term == null)
                    {
                        if (!termNotExisting.Contains(courseterm)) termNotExisting.Add(courseterm);
                    }
                    else
                    {
                        // A term counts as usable only if at least one assessment period carries
                        // its TermID. If the period list is null, every known term is reported as
                        // lacking periods.
                        if (allAssessmentPeriods == null || allAssessmentPeriods.Where(x => x.TermID == term.TermID).Count() == 0)
                        {
                            if (!termWithoutAssessmentPeriod.Contains(courseterm))
                            {
                                termWithoutAssessmentPeriod.Add(courseterm);
                            }
                        }
                    }
                }

                if (!string.IsNullOrEmpty(enrollmentterm))
                {
                    var term = allTerms.Where(x => x.Code == enrollmentterm || x.Title == enrollmentterm).FirstOrDefault();
                    if (term == null)
                    {
                        if (!termNotExisting.Contains(enrollmentterm)) termNotExisting.Add(enrollmentterm);
                    }
                    else
                    {
                        // The term is non-null in this branch, so this condition reduces to the
                        // same test as for the course term: no period list, or no period with this
                        // TermID.
                        if (!(term != null && allAssessmentPeriods != null) || allAssessmentPeriods.Where(x => x.TermID == term.TermID).Count() == 0)
                        {
                            if (!termWithoutAssessmentPeriod.Contains(enrollmentterm))
                            {
                                termWithoutAssessmentPeriod.Add(enrollmentterm);
                            }
                        }
                    }
                }
            }

            // Each problem list becomes one result entry, with the names joined after a line
            // break. For example, missing terms "Fall" and "Spring" give "...do not
            // exist:<br/>Fall, Spring".
            if (assessmentsNotExisting.Count > 0)
            {
                var joined = string.Join(", ", assessmentsNotExisting);
                results.AddResult("Assessment", "The following Assessments were referred to in the import, but do not exist:<br/>" + joined);
            }

            if (termNotExisting.Count > 0)
            {
                var joined = string.Join(", ", termNotExisting);
                results.AddResult("Course and Enrollment Terms", "The following Terms were referred to in the import, but do not exist:<br/>" + joined);
            }

            if (termWithoutAssessmentPeriod.Count > 0)
            {
                var joined = string.Join(", ", termWithoutAssessmentPeriod);
                results.AddResult("Course and Enrollment Term Assessment Periods", "The following Terms were referred to in the import, but do not have Assessment Periods:<br/>" + joined);
            }

            // Any validation error stops the run before a row's actions are deleted or rewritten.
            // Even a confirmed run then commits nothing.
            if (results.WasSuccessful == false)
            {
                return results;
            }

            foreach (ImportLogLineItem lineItem in lineItems)
            {
                try
                {
                    // Earlier actions for this row are deleted first, so a preview followed by a
                    // commit leaves only the latest run's messages.
                    var oldActions = ImportLogLineItemAction.App.GetByImportLogLineItemID(lineItem.ImportLogLineItemID).PagedData;
                    foreach (var action in oldActions) ImportLogLineItemAction.App.Delete(action.ImportLogLineItemActionID, true);
                    // The row is kept with its original key casing, because metadata keys recover
                    // their spelling from it. rowParms is the lowercased copy used for lookups.
                    var row = fjs.Deserialize<ParameterDictionary>(lineItem.RowData);
                    var rowParms = ParameterDictionary.ToLowerCase(row);
                    var finders = new Dictionary<RegistrationMapEnum, RegistrationFinder>();
                    var processedFinders = new Dictionary<RegistrationMapEnum, RegistrationFinder>();

                    // Builds one finder per enum value. With the single Registration value, each
                    // row yields exactly one finder and one ReconcileRegistration call.
                    foreach (RegistrationMapEnum mapEnum in Enum.GetValues(typeof(RegistrationMapEnum)))
                    {
                        var finder = new RegistrationFinder();
                        var map = RegistrationsFieldMap[mapEnum];
                        foreach (var foo in map.Keys)
                        {
                            if (foo == "*")
                            {
                                // It's easy - use all of the instructions. Or most of them.
                                finder.ApplyDictionary(rowParms);
                            }
                            else
                            {
                                // This per-column path runs only for map keys other than "*". Each
                                // value is converted to a string, and the placeholder "Not
                                // Entered" becomes an empty string before being set on the named
                                // property.
                                var srcCol = foo.ToLower();
                                var Value = rowParms.GetValueOr<object>(srcCol, null);
                                var srcValue = Convert.ToString(Value);
                                if (srcValue == "Not Entered") srcValue = "";
                                var destProp = map[foo];
                                finder.SetValue(destProp, srcValue);
                            }
                        }

                        var StudentMetaData = new Dictionary<string, string>();
                        var StudentMetaDataPrefix = "studentmetadata_";

                        var EnrollmentMetaData = new Dictionary<string, string>();
                        var EnrollmentMetaDataPrefix = "enrollmentmetadata_";

                        var CourseMetaData = new Dictionary<string, string>();
                        var CourseMetaDataPrefix = "coursemetadata_";

                        var RegistrationMetaData = new Dictionary<string, string>();
                        var RegistrationMetaDataPrefix = "registrationmetadata_";

                        // Columns with one of the four metadata prefixes are gathered into
                        // separate dictionaries. The prefixes share no common start, so at most
                        // one branch matches a key.
                        foreach (var key in rowParms.Keys)
                        {
                            if (key.ToLower().StartsWith(EnrollmentMetaDataPrefix))
                            {
                                // Finds the row key with the original casing that matches this
                                // lowercased key and strips the prefix. For example,
                                // "EnrollmentMetaData_Advisor" gives "Advisor". Empty names and
                                // empty values are skipped.
                                var trueKey = row.Keys.Where(x => x.ToLower() == key.ToLower()).FirstOrDefault().Substring(EnrollmentMetaDataPrefix.Length);
                                var trueValue = Convert.ToString(rowParms[key]);
                                if (!string.IsNullOrEmpty(trueKey) && !string.IsNullOrEmpty(trueValue))
                                {
                                    EnrollmentMetaData[trueKey] = trueValue;
                                }
                            }
                            else if (key.ToLower().StartsWith(CourseMetaDataPrefix))
                            {
                                // Same extraction as above, for course metadata. A later column
                                // with the same stripped name overwrites an earlier one.
                                var trueKey = row.Keys.Where(x => x.ToLower() == key.ToLower()).FirstOrDefault().Substring(CourseMetaDataPrefix.Length);
                                var trueValue = Convert.ToString(rowParms[key]);
                                if (!string.IsNullOrEmpty(trueKey) && !string.IsNullOrEmpty(trueValue))
                                {
                                    CourseMetaData[trueKey] = trueValue;
                                }
                            }
                            else if (key.ToLower().StartsWith(StudentMetaDataPrefix))
                            {
                                // Same extraction, for student metadata columns.
                                var trueKey = row.Keys.Where(x => x.ToLower() == key.ToLower()).FirstOrDefault().Substring(StudentMetaDataPrefix.Length);
                                var trueValue = Convert.ToString(rowParms[key]);
                                if (!string.IsNullOrEmpty(trueKey) && !string.IsNullOrEmpty(trueValue))
                                {
                                    StudentMetaData[trueKey] = trueValue;
                                }
                            }
                            else if (key.ToLower().StartsWith(RegistrationMetaDataPrefix))
                            {
                                // Same extraction, for registration metadata columns.
                                var trueKey = row.Keys.Where(x => x.ToLower() == key.ToLower()).FirstOrDefault().Substring(RegistrationMetaDataPrefix.Length);
                                var trueValue = Convert.ToString(rowParms[key]);
                                if (!string.IsNullOrEmpty(trueKey) && !string.IsNullOrEmpty(trueValue))
                                {
                                    RegistrationMetaData[trueKey] = trueValue;
                                }
                            }

                        }

                        // All four dictionaries are always assigned, even when empty, so the
                        // reconcile step never receives null metadata from this path.
                        finder.StudentMetaData = StudentMetaData;
                        finder.EnrollmentMetaData = EnrollmentMetaData;
                        finder.CourseMetaData = CourseMetaData;
                        finder.RegistrationMetaData = RegistrationMetaData;
                        processedFinders[mapEnum] = finder;
                    }
                    foreach (var finderKey in processedFinders.Keys)
                    {
                        var finderEnum = (int)finderKey;
                        var finder = processedFinders[(RegistrationMapEnum)finderEnum];
                        // Each processed finder is reconciled against the same line item, which
                        // collects the actions that step writes.
                        RegistrationReconcile.ReconcileRegistration(finder, lineItem, TheRealDeal);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception in this row is recorded as an unresolved exception action
                    // carrying the message, and processing continues with the next row.
                    var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(lineItem.ImportLogLineItemID);
                    action.ActionTaken = String.Format("<h2>An EXCEPTION occurred while processing this row: {0}</h2>", ex.Message);
                    action.Resolved = false;
                    action.Exception = true;
                    ImportLogLineItemAction.App.Update(action);
                }
            }

            // Once validation passes, this holds only the successful result. Per-row outcomes are
            // recorded as line-item actions, not here.
            return results;
        }

        /// <summary>
        /// Takes one of two routes. If the row's ExternalDbID maps to an existing tw_Registration
        /// record, that record's course and student are reused and person, enrollment and course
        /// reconciliation is skipped. Otherwise it reconciles person, student, enrollment and
        /// course in that order. In both cases a registration follows when a course term or title
        /// is given. Every failure writes an unresolved exception action and returns, so later
        /// steps for the row do not run.
        /// </summary>
        private static void ReconcileRegistration(RegistrationFinder Finder, ImportLogLineItem LineItem, bool Commit)
        {
            Guid? courseID = null;
            Guid? studentID = null;
            ImportLogMap importLogMap = null;

            if (!string.IsNullOrEmpty(Finder.ExternalDbID))
            {
                // The mapping is keyed by external ID, external system name and the
                // "tw_Registration" table name.
                importLogMap = ImportLogMap.App.Get(Finder.ExternalDbID, Finder.ExternalDbName, "tw_Registration");
            }

            Student student = null;
            Registration.Full registration = null;

            if (importLogMap != null)
            {
                registration = Registration.App.GetFull(importLogMap.OurID);
                // A mapping whose registration no longer exists is dropped, so the row takes the
                // full reconcile route instead.
                if (registration == null) importLogMap = null;
            }
            if (importLogMap == null)
            {
                // Person matching data comes straight from the finder's string fields, including
                // the student metadata gathered by DoImport.
                var findPerson = new Person.App.FindPerson
                {
                    Firstname = Finder.FirstName,
                    Lastname = Finder.LastName,
                    MiddleName = Finder.MiddleName,
                    DateOfBirth = Finder.BirthDate,
                    Gender = Finder.Gender,
                    ExternalDbID = Finder.PersonExternalID,
                    ExternalDbName = Finder.ExternalDbName,
                    EmailAddress1 = Finder.EmailAddress,
                    EmailAddress1DoNotEmail = Finder.DoNotEmail,
                    StudentMetaData = Finder.StudentMetaData,
                    AlumnusClassOf = Finder.AlumnusClassOf
                };

                Guid? personID = null;
                Guid? personProgramID = null;
                Guid? termID = null;
                // The ID from ReconcilePerson feeds ReconcileStudent, whose output ID is used to
                // load the Student.
                GeneralImports.ReconcilePerson(findPerson, LineItem, Commit, out personID, null);
                GeneralImports.ReconcileStudent(findPerson, personID, null, LineItem, Commit, out personProgramID);

                // The student is loaded only for a non-empty ID. Otherwise it stays null and is
                // passed to the enrollment and registration calls as null.
                if (personProgramID.HasValue && personProgramID != null && personProgramID.Value != Guid.Empty) student = Student.App.Get(personProgramID.Value);

                decimal? enrollmentCommunityServiceHours = null;

                // Parsed with NumberStyles.Any, so thousands separators, currency symbols and
                // parentheses in the current culture's format are accepted. Text that does not
                // parse leaves the hours null and does not fail the row.
                if (!string.IsNullOrEmpty(Finder.EnrollmentCommunityServiceHours))
                {
                    try
                    {
                        enrollmentCommunityServiceHours = decimal.Parse(Finder.EnrollmentCommunityServiceHours, System.Globalization.NumberStyles.Any);
                    }
                    catch { }
                }

                string AttendanceCSV = null;

                // The CSV is checked by reading every record as comma-delimited. The parsed fields
                // are discarded, because only whether parsing throws matters. One bad record, such
                // as an unclosed quote, drops the whole attendance table to null and the row
                // continues.
                if (!string.IsNullOrEmpty(Finder.EnrollmentAttendanceTableCSV))
                {
                    var isValid = true;
                    MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(Finder.EnrollmentAttendanceTableCSV));
                    Microsoft.VisualBasic.FileIO.TextFieldParser csv = new Microsoft.VisualBasic.FileIO.TextFieldParser(ms);
                    csv.TextFieldType = FieldType.Delimited;
                    csv.SetDelimiters(new string[] { "," });
                    while (!csv.EndOfData)
                    {
                        try
                        {
                            var fields = csv.ReadFields();
                        }
                        catch
                        {
                            isValid = false;
                        }
                    }
                    if (isValid) AttendanceCSV = Finder.EnrollmentAttendanceTableCSV;
                }

                // The enrollment term is required. If it cannot be matched, the row stops here,
                // before any course or registration work.
                Term term = Term.App.GetByTitleOrAbbreviation(Finder.EnrollmentTerm);
                if (term == null)
                {
                    var theEx = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    theEx.ActionTaken = String.Format("<b>Tried to enroll a student but couldn't derive a Term based by title or code.  The Term provided was '{0}'.  This Term comes from EnrollmentTerm column.</b>", Finder.EnrollmentTerm);
                    theEx.Resolved = false;
                    theEx.Exception = true;
                    ImportLogLineItemAction.App.Update(theEx);
                    return;
                }                else
                {
                    GeneralImports.ReconcileEnrollment(student, Finder.EnrollmentMetaData, Finder.ExternalDbName, Finder.EnrollmentProgramAbbreviation, null, term.TermID, Finder.EnrollmentDate, Finder.EnrollmentSchoolDistrict, Finder.ClassOf, LineItem, Finder.FirstName, Finder.LastName, termID, Commit, enrollmentCommunityServiceHours, AttendanceCSV, Finder.EnrollmentTranscriptNotes, Finder.EnrollmentAttendanceNotes);
                }

                // Course reconciliation runs only when a course term or title is present. The
                // registration step below uses the same test.
                if (!string.IsNullOrEmpty(Finder.CourseTerm) || !string.IsNullOrEmpty(Finder.CourseTitle))
                {
                    Term courseTerm = Term.App.GetByTitleOrAbbreviation(Finder.CourseTerm);
                    if (courseTerm == null)
                    {
                        var theEx = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        theEx.ActionTaken = String.Format("<b>Tried to reconcile a Course but couldn't derive a Term based by title or code.  The Term provided was '{0}'.  This Term comes from CourseTerm column.</b>", Finder.CourseTerm);
                        theEx.Resolved = false;
                        theEx.Exception = true;
                        ImportLogLineItemAction.App.Update(theEx);
                        return;
                    }

                    // Blank credits default to 0. Unlike hours and percentages, credits that fail
                    // to parse stop the row with an exception action.
                    decimal credits = 0;
                    if (!string.IsNullOrEmpty(Finder.CourseCredits))
                    {
                        try
                        {
                            credits = decimal.Parse(Finder.CourseCredits, System.Globalization.NumberStyles.Any);
                        }
                        catch
                        {
                            var theEx = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                            theEx.ActionTaken = String.Format("The value for Course Credits MUST be a number.  Was provided with: {0}", Finder.CourseCredits);
                            theEx.Resolved = false;
                            theEx.Exception = true;
                            ImportLogLineItemAction.App.Update(theEx);
                            return;
                        }
                    }

                    // Blank course flags take defaults: InGPA and AutoRegister default to true,
                    // and IsHonors, IsWeighted and IsCollegePrep default to false. Otherwise a
                    // flag is true only when the scrubbed value equals "true".
                    bool c_inGPA = string.IsNullOrEmpty(Finder.CourseInGPA) ? true : GeneralImports.ScrubValue(Finder.CourseInGPA) == "true";
                    bool c_isHonors = string.IsNullOrEmpty(Finder.CourseIsHonors) ? false : GeneralImports.ScrubValue(Finder.CourseIsHonors) == "true";
                    bool c_autoRegister = string.IsNullOrEmpty(Finder.CourseAutoRegister) ? true : GeneralImports.ScrubValue(Finder.CourseAutoRegister) == "true";
                    bool c_isWeighted = string.IsNullOrEmpty(Finder.CourseIsWeighted) ? false : GeneralImports.ScrubValue(Finder.CourseIsWeighted) == "true";
                    bool c_isCollegePrep = string.IsNullOrEmpty(Finder.CourseIsCollegePrep) ? false : GeneralImports.ScrubValue(Finder.CourseIsCollegePrep) == "true";
                    // OnTranscript and OnReport are true unless the scrubbed value is exactly
                    // "false", so any other text also counts as true.
                    bool c_onTranscript = GeneralImports.ScrubValue(Finder.CourseOnTranscript) != "false";
                    bool c_onReport = GeneralImports.ScrubValue(Finder.CourseOnReport) != "false";

                    // courseID is set through the out parameter here and is what the registration
                    // step links to.
                    GeneralImports.ReconcileCourse(
                        Finder.ExternalDbName,
                        out courseID,
                        Finder.CourseTitle,
                        Finder.CourseDescription,
                        courseTerm.TermID,
                        Finder.CourseAssessmentType,
                        c_autoRegister,
                        credits,
                        Finder.CourseDepartment,
                        c_inGPA,
                        c_isHonors,
                        c_isWeighted,
                        c_isCollegePrep,
                        Finder.CourseMetaData,
                        Finder.CourseNumber,
                        c_onTranscript,
                        Finder.CourseProgramAbbreviationList,
                        Finder.CourseTeacher1_Firstname,
                        Finder.CourseTeacher1_Lastname,
                        Finder.CourseTeacher2_Firstname,
                        Finder.CourseTeacher2_Lastname,
                        LineItem,
                        Commit,
                        c_onReport
                    );
                }
            }
            else
            {
                // The mapped route reads the registration's course and student, in place of
                // reconciling them from the row.
                registration = Registration.App.GetFull(importLogMap.OurID);
                courseID = registration.CourseID;
                studentID = registration.StudentID;
                student = Student.App.Get(studentID.Value);
            }

            // Runs for both routes, using the courseID and student reached above.
            if (!string.IsNullOrEmpty(Finder.CourseTerm) || !string.IsNullOrEmpty(Finder.CourseTitle))
            {
                Guid? registrationID = null;
                Guid? assessment = null;

                // The assessment is optional. A given title must match by abbreviation or title,
                // or the row stops without a registration.
                if (!string.IsNullOrEmpty(Finder.RegistrationAssessmentTitle))
                {
                    var assessmentRow = Assessment.App.GetByAbbreviationOrTitle(Finder.RegistrationAssessmentTitle);
                    if (assessmentRow == null)
                    {
                        var theEx = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        theEx.ActionTaken = String.Format("<b>Unable to Register a student because the RegistrationAssessmentTitle ({0}) did not match a known Assessment's Title..</b>", Finder.RegistrationAssessmentTitle);
                        theEx.Resolved = false;
                        theEx.Exception = true;
                        ImportLogLineItemAction.App.Update(theEx);
                        return;
                    }
                    assessment = assessmentRow.AssessmentID;
                }

                // Registration flags stay null when their cell is blank, so a missing value is
                // passed on as unset rather than as a default like the course flags.
                bool? r_inGPA = null;
                if (!string.IsNullOrEmpty(Finder.RegistrationInGPA)) r_inGPA = GeneralImports.ScrubValue(Finder.RegistrationInGPA) == "true";

                bool? r_isHonors = null;
                if (!string.IsNullOrEmpty(Finder.RegistrationIsHonors)) r_isHonors = GeneralImports.ScrubValue(Finder.RegistrationIsHonors) == "true";

                bool? r_isWeighted = null;
                if (!string.IsNullOrEmpty(Finder.RegistrationIsWeighted)) r_isWeighted = GeneralImports.ScrubValue(Finder.RegistrationIsWeighted) == "true";

                // As with the course flags, any non-blank value except "false" gives true.
                bool? r_onTranscript = null;
                if (!string.IsNullOrEmpty(Finder.RegistrationOnTranscript)) r_onTranscript = GeneralImports.ScrubValue(Finder.RegistrationOnTranscript) != "false";

                bool? r_onReport = null;
                if (!string.IsNullOrEmpty(Finder.RegistrationOnReport)) r_onReport = GeneralImports.ScrubValue(Finder.RegistrationOnReport) != "false";

                // Percentages that fail to parse become null silently, and the registration is
                // still reconciled.
                decimal? r_percentageOfCredit = null;
                if (!string.IsNullOrEmpty(Finder.RegistrationPercentageOfCredit))
                {
                    try
                    {
                        r_percentageOfCredit = decimal.Parse(Finder.RegistrationPercentageOfCredit, System.Globalization.NumberStyles.Any);
                    }
                    catch { }
                }

                decimal? r_assessmentPercentage = null;
                if (!string.IsNullOrEmpty(Finder.RegistrationAssessmentPercentage))
                {
                    try
                    {
                        r_assessmentPercentage = decimal.Parse(Finder.RegistrationAssessmentPercentage, System.Globalization.NumberStyles.Any);
                    }
                    catch { }
                }

                GeneralImports.ReconcileRegistration(
                    out registrationID,
                    student,
                    Finder.RegistrationMetaData,
                    courseID,
                    Finder.CourseTitle,
                    assessment,
                    r_assessmentPercentage,
                    Finder.RegistrationWrittenNarrative,
                    Finder.RegistrationCreditType,
                    r_inGPA,
                    r_isHonors,
                    r_onTranscript,
                    r_percentageOfCredit,
                    Finder.AssessmentPeriodType,
                    Finder.AssessmentPeriodTitle,
                    LineItem,
                    Commit,
                    r_isWeighted,
                    r_onReport
                );
                // A mapping from the external ID to the new registration is forced only on
                // committed runs that returned an ID and have both external ID and name. Previews
                // create no mappings. Once a mapping exists, rows carrying that external ID take
                // the reuse route above.
                if (registrationID != null)
                {
                    if ((!string.IsNullOrEmpty(Finder.ExternalDbID) && !string.IsNullOrEmpty(Finder.ExternalDbName)) && Commit)
                    {
                        ImportLogMap.App.Force(Finder.ExternalDbID, Finder.ExternalDbName, "tw_Registration", registrationID.Value);
                    }
                }
            }
        }

        /// <summary>
        /// DoImport builds one finder per value here, and each value needs an entry in
        /// RegistrationsFieldMap.
        /// </summary>
        public enum RegistrationMapEnum
        {
            Registration
        }

        /// <summary>
        /// Holds one row's values as raw strings. All parsing of numbers, flags and terms happens
        /// in ReconcileRegistration. Every public property name also becomes a column in the
        /// starter templates through GetAllMappedColumns.
        /// </summary>
        public class RegistrationFinder
        {
            public string ExternalDbID { get; set; }
            public string ExternalDbName { get; set; }
            public string PersonExternalID { get; set; }
            public string FirstName { get; set; }
            public string MiddleName { get; set; }
            public string LastName { get; set; }
            public string Gender { get; set; }
            public string BirthDate { get; set; }
            public string EmailAddress { get; set; }
            public string DoNotEmail { get; set; }
            public string AlumnusClassOf { get; set; }
            public string StudentID { get; set; }
            public string AdmittedDate { get; set; }
            public string AdmittedProgramAbbreviation { get; set; }
            public string ClassOf { get; set; }
            public string MatriculationStatus { get; set; }
            public string GraduatedDate { get; set; }
            public string AdmittedTerm { get; set; }
            public string AdmissionTranscriptNotes { get; set; }
            public string AdmissionMetaData_FavoriteSong { get; set; }
            public string EnrollmentProgramAbbreviation { get; set; }
            public string EnrollmentDate { get; set; }
            public string EnrollmentTerm { get; set; }
            public string EnrollmentAutoRegister { get; set; }
            public string EnrollmentSchoolDistrict { get; set; }
            public string EnrollmentTranscriptNotes { get; set; }
            public string EnrollmentAttendanceNotes { get; set; }
            public string EnrollmentCommunityServiceHours { get; set; }
            public string EnrollmentAttendanceTableCSV { get; set; }
            public string CourseID { get; set; }
            public string CourseTitle { get; set; }
            public string CourseDescription { get; set; }
            public string CourseNumber { get; set; }
            public string CourseCredits { get; set; }
            public string CourseTerm { get; set; }
            public string CourseProgramAbbreviationList { get; set; }
            public string CourseAssessmentType { get; set; }
            public string CourseTeacher1_Firstname { get; set; }
            public string CourseTeacher1_Lastname { get; set; }
            public string CourseTeacher2_Firstname { get; set; }
            public string CourseTeacher2_Lastname { get; set; }
            public string CourseDepartment { get; set; }
            public string CourseAutoRegister { get; set; }
            public string CourseOnTranscript { get; set; }
            public string CourseOnReport { get; set; }
            public string CourseInGPA { get; set; }
            public string CourseIsHonors { get; set; }
            public string CourseIsWeighted { get; set; }
            public string CourseIsCollegePrep { get; set; }
            public string AssessmentPeriodType { get; set; }
            public string AssessmentPeriodTitle { get; set; }
            public string RegistrationCreditType { get; set; }
            public string RegistrationPercentageOfCredit { get; set; }
            public string RegistrationOnTranscript { get; set; }
            public string RegistrationOnReport { get; set; }
            public string RegistrationInGPA { get; set; }
            public string RegistrationIsHonors { get; set; }
            public string RegistrationIsWeighted { get; set; }
            public string RegistrationAssessmentTitle { get; set; }
            public string RegistrationAssessmentPercentage { get; set; }
            public string RegistrationWrittenNarrative { get; set; }
            public string Created { get; set; }
            public string CreatedBy { get; set; }
            public string Modified { get; set; }
            public string ModifiedBy { get; set; }

            /// <summary>
            /// Filled by DoImport from prefixed columns. Keys are the column names without their
            /// prefix, in original casing, and values are never empty.
            /// </summary>
            public Dictionary<string, string> StudentMetaData { get; set; }
            public Dictionary<string, string> EnrollmentMetaData { get; set; }
            public Dictionary<string, string> CourseMetaData { get; set; }
            public Dictionary<string, string> RegistrationMetaData { get; set; }
        }

        /// <summary>
        /// Turns a metadata header plus a column name into a prefixed column. For example, Key "*
        /// Course Meta Data" with OriginalColumnName "Room" gives {"CourseMetaData_Room": Value}.
        /// Lowercased, these prefixes equal the ones DoImport looks for. Any other key returns an
        /// empty dictionary, and a null Value becomes "".
        /// </summary>
        public static ParameterDictionary Transform(string Key, string Value, string OriginalColumnName, ParameterDictionary RowData)
        {
            var result = new ParameterDictionary();
            Value = Value ?? "";

            switch (Key)
            {
                case CourseMetaData:
                    var courseMetaDataKey = string.Format("CourseMetaData_{0}", OriginalColumnName);
                    result[courseMetaDataKey] = Value;
                    break;
                case EnrollmentMetaData:
                    var enrollmentMetaDataKey = string.Format("EnrollmentMetaData_{0}", OriginalColumnName);
                    result[enrollmentMetaDataKey] = Value;
                    break;
                case StudentMetaData:
                    var studentMetaDataKey = string.Format("StudentMetaData_{0}", OriginalColumnName);
                    result[studentMetaDataKey] = Value;
                    break;
                case RegistrationMetaData:
                    var registrationMetaDataKey = string.Format("RegistrationMetaData_{0}", OriginalColumnName);
                    result[registrationMetaDataKey] = Value;
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Starts from the property names in the order reflection returns them and removes the four
        /// dictionary properties. Each InsertAt(0) pushes earlier inserts right, so the list begins
        /// with the Registration, Student, Course and Enrollment meta data headers, in that order.
        /// </summary>
        public static List<string> GetAllMappedColumns()
        {

            var columns = typeof(RegistrationFinder).GetProperties().Select(x => x.Name).ToList();

            // Remove Certain Fields from this listing as they are used for Metadata only.
            columns.Remove("CourseMetaData");
            columns.Remove("RegistrationMetaData");
            columns.Remove("StudentMetaData");
            columns.Remove("EnrollmentMetaData");

            columns.InsertAt(0, EnrollmentMetaData); // really EnrollmentMetaData from Transform to just one field.
            columns.InsertAt(0, CourseMetaData);
            columns.InsertAt(0, StudentMetaData); // really StudentMetaData from Transform to just one field.
            columns.InsertAt(0, RegistrationMetaData);
            return columns;
        }

        /// <summary>
        /// Creates a starter CSV file with the appropriate fields.
        /// </summary>
        /// <returns>A CSV-formatted <see cref="string"/></returns>
        public static string GetStarterFileCSV()
        {
            // The header list comes from GetAllMappedColumns, so the template tracks
            // RegistrationFinder's properties.
            var columnNames = RegistrationReconcile.GetAllMappedColumns();


            columnNames.Remove("EnrollmentMetaData");

            // Each "*" header is replaced by its Transform key with the sample name "YourKey". For
            // example, "* Student Meta Data" becomes "StudentMetaData_YourKey", and other names
            // pass through unchanged.
            var colsToUse = columnNames.Select(x => !x.StartsWith("*") ? x : RegistrationReconcile.Transform(x, "", "YourKey", null).Keys.FirstOrDefault());

            // The header names are written as a single CSV line, with no data rows.
            string csv = Galsanex.Common.Lib.Serialization.BaseClasses.ValueSeparated<Galsanex.Common.Lib.Serialization.CSV>.MakeLine(colsToUse.ToArray());
            return csv;
        }

        /// <summary>
        /// Creates a starter Excel file with the appropriate fields.
        /// </summary>
        /// <returns>The Excel file as a byte array</returns>
        public static byte[] GetStarterFileExcel()
        {
            var columnNames = RegistrationReconcile.GetAllMappedColumns();
            columnNames.Remove("EnrollmentMetaData");
            // Same header derivation as the CSV template, so both starter files list the same
            // columns.
            var colsToUse = columnNames.Select(x => !x.StartsWith("*") ? x : RegistrationReconcile.Transform(x, "", "YourKey", null).Keys.FirstOrDefault());

            // The workbook has only the header row and uses the fixed file name
            // "Registration_Reconcile.xlsx".
            var xlsx = SimpleExcelCreator.CreateWithHeaders("Registration_Reconcile.xlsx", colsToUse.ToArray());
            return xlsx;
        }
    }
}
