/*
 * Imports a spreadsheet of outside or transfer course records for existing students and reconciles
 * each row into outside super term, term, course and assessment records. Each stored row is turned
 * from JSON into a lowercased dictionary and copied onto an OutsideCourseFinder, and
 * ReconcileOutsideCourse then resolves the student, program and super term before finding or
 * building the outside records. UploadFile runs a preview, commit or cancel flow over one import
 * log: a preview stores the file and runs DoImport without saving, and a later commit reruns it
 * with saving on. Results and errors for each row are written as ImportLogLineItemAction records
 * rather than returned, and DoImport clears a row's earlier actions first, so each run leaves only
 * its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Serialization.BaseClasses;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
   public class OutsideCourseReconcile
    {
        /// <summary>
        /// Holds one spreadsheet row as plain strings, filled by ApplyDictionary from the
        /// lowercased row data. Numeric and boolean columns are converted later in
        /// ReconcileOutsideCourse. The property names double as the column headers of the starter
        /// files through GetAllMappedColumns, so renaming a property changes the column a
        /// spreadsheet must supply.
        /// </summary>
        public class OutsideCourseFinder
        {
            //HS Info
            public string PersonExternalID { get; set; }
            /// <summary>
            /// Used together with PersonExternalID to find the person through ImportLogMap against
            /// "tw_Person", and also passed to GeneralImports.DeriveProgram when resolving the
            /// program.
            /// </summary>
            public string ExternalDbName { get; set; }

            /// <summary>
            /// Must match an existing super term by code; when none is found the row gets an error
            /// action and stops.
            /// </summary>
            public string SuperTermCode { get; set; }
            /// <summary>
            /// Resolved to a ProgramID through GeneralImports.DeriveProgram; that ID is part of the
            /// key used to find an existing outside super term for the student.
            /// </summary>
            public string ProgramAbbreviation { get; set; }

            //SchoolName, SchoolAbbreviation, IncludeInGPACalculations, GPA, & CollegeAdmissionGPA
            public string SchoolName { get; set; }
            public string SchoolAbbreviation { get; set; }
            /// <summary>
            /// Only used when a new outside super term is built: the value goes through
            /// GeneralImports.ScrubValue and counts as true only if the result equals "true", so
            /// empty or any other text gives false.
            /// </summary>
            public string AcademicYearIncludeInGPACalculations { get; set; }
            /// <summary>
            /// Parsed with Convert.ToDecimal only when non-empty; a value that does not parse
            /// writes an error action and ends the row before anything is saved for it.
            /// </summary>
            public string AcademicYearGPA { get; set; }
            public string AcademicYearCollegeAdmissionGPA { get; set; }

            //OutsideTermID, (tw_OutsideSuperTerm), TermBeginDate, TermEndDate, TermAbbreviation, AssessmentDisplay, TermOrder
            public string TermBeginDate { get; set; }
            /// <summary>
            /// Copied as text onto a newly built outside term, with no date parsing here.
            /// </summary>
            public string TermEndDate { get; set; }
            public string TermAbbreviation { get; set; }
            /// <summary>
            /// Empty gives order 0, otherwise Convert.ToInt32 is applied, so text such as "2" gives
            /// 2 and non-numeric text throws out to the row's catch in DoImport.
            /// </summary>
            public string TermOrder { get; set; }

            //Course
            public string CourseTitle { get; set; }
            /// <summary>
            /// Empty gives 0 credits, otherwise Convert.ToDecimal, for example "3.5" becomes 3.5
            /// under a culture that uses a period as decimal separator.
            /// </summary>
            public string CourseTotalCredits { get; set; }
            public string CourseNumber { get; set; }
            /// <summary>
            /// With CourseTitle this forms the key for matching an existing outside course inside
            /// the same outside super term.
            /// </summary>
            public string CourseProgramAbbreviation { get; set; }
            public string CourseOrder { get; set; }
            /// <summary>
            /// Only copied onto an outside assessment when one is newly built for the course and
            /// term pair.
            /// </summary>
            public string AssessmentDisplay { get; set; }
            /// <summary>
            /// When non-empty, the name is passed to Department.App.GetOrCreate and the returned
            /// DepartmentID is set on a newly built course.
            /// </summary>
            public string Department { get; set; }

        }

        /// <summary>
        /// DoImport builds one finder per value of this enum for every row and reconciles each, so
        /// a new value adds another pass over each row and needs its own entry in
        /// OutsideCoursesFieldMap.
        /// </summary>
        public enum OutsideCourseMapEnum
        {
            OutsideCourse
        }


        public const string OutsideSystemName = "BASIC";

        //Maps the columns from the import onto the finder for each section
        public static readonly Dictionary<OutsideCourseMapEnum, ParameterMap> OutsideCoursesFieldMap = new Dictionary<OutsideCourseMapEnum, ParameterMap>()
        { 
            {OutsideCourseMapEnum.OutsideCourse, new ParameterMap()
                { {"*","*"}
                }
            }
        };


        /// <summary>
        /// Stores the uploaded workbook under the caller's ImportLogID and then commits at once,
        /// skipping the preview step. If storing fails, that result is returned and nothing is
        /// reconciled.
        /// </summary>
        public static ValidationResultCollection UploadFileAndRun(System.Web.HttpPostedFile ImportFile, Guid ImportLogID)
        {

            var ret = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, ImportType.App.Predefined.OutsideCourseReconcile, ImportLogID);
            if (!ret.WasSuccessful)
                return ret;
            else
                return UploadFile(ImportFile, ImportLogID, true);
        }


        /// <summary>
        /// Confirmed picks the step: false cancels by deleting the import log if an ID is given,
        /// true commits the rows already stored under ImportLogID, and null stores a new file and
        /// previews it. The true branch reads ImportLogID.Value, so a commit needs a non-null ID.
        /// </summary>
        public static ValidationResultCollection UploadFile(System.Web.HttpPostedFile ImportFile, Guid? ImportLogID, bool? Confirmed)
        {
            if (Confirmed == false)
            {
                if(ImportLogID != null)
                {
                    // Deleting the log is the whole cancel step; with no ID there is nothing
                    // stored to remove, so success is returned.
                    return ImportLog.App.Delete(ImportLogID.Value, true);
                }
                else return ValidationResultCollection.Success;
            }
            else if(Confirmed == true)
            {
                //Confirmed and run
                return DoImport(ImportLogID.Value,true);
            }
            else
            {

                // With no ID given, a new import log is created; its ID is read back from the
                // ParameterDictionary in res.Data under the key "ImportLogID".
                var res = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, ImportType.App.Predefined.OutsideCourseReconcile);
                if (res.WasSuccessful)
                {
                    //this is a new import
                    //It has been set up as a new row.  Now we must preview the changes
                    ParameterDictionary pd = res.Data as ParameterDictionary;
                    Guid? importLogID = pd.GetValueOr<Guid?>("ImportLogID", null);

                    // The preview run is added onto the storage result, and the caller then
                    // commits the same log through CommitChanges.
                    res += DoImport(importLogID.Value, false);

                }
                return res;

            }

        }

        /// <summary>
        /// Second step after a preview: no file is needed because the rows already sit in the
        /// import log's line items.
        /// </summary>
        public static ValidationResultCollection CommitChanges(Guid ImportLogID)
        {
            return UploadFile(null, ImportLogID, true);
        }


        /// <summary>
        /// TheRealDeal is passed to ReconcileOutsideCourse as Commit; when false the rows are
        /// checked and matched but new records are not saved. The method returns the Success value
        /// it starts with, since every outcome for a row is stored as an action record instead.
        /// </summary>
        private static ValidationResultCollection DoImport(Guid ImportLogID, bool TheRealDeal)
        {


            ValidationResultCollection ret = ValidationResultCollection.Success;

            var importLog = ImportLog.App.Get(ImportLogID);

            // All line items of the log are loaded, then reordered by RowNumber so rows are
            // reconciled in spreadsheet order and records built by earlier rows can be found by
            // later ones when committing.
            var LineItemsRaw = ImportLogLineItem.App.GetByImportLogID(importLog.ImportLogID);

            //Order them by row number when pulling them in.
            LineItemsRaw.PagedData = LineItemsRaw.PagedData.OrderBy(x => x.RowNumber).ToList();



            // One serializer is reused for every row's JSON.
            FrameworkJavascriptSerializer fjs = new FrameworkJavascriptSerializer();
        
            foreach (var li in LineItemsRaw)
            {
                // Each row has its own try, so an exception in one row is recorded against that
                // row and the loop goes on with the next.
                try

                {
                    //First, destroy any existing Lineitem actions
                    var oldActions = ImportLogLineItemAction.App.GetByImportLogLineItemID(li.ImportLogLineItemID);
                    // Removing earlier actions means a commit after a preview, or a second commit,
                    // rebuilds the row's action list instead of adding to it.
                    foreach (var oldAction in oldActions)
                        ImportLogLineItemAction.App.Delete(oldAction.ImportLogLineItemActionID, true);


                    // RowData holds the row as JSON; lowercasing its keys lets column names match
                    // whatever their case was in the spreadsheet.
                    var rawFile = fjs.Deserialize<ParameterDictionary>(li.RowData);
                    var raw = ParameterDictionary.ToLowerCase(rawFile);

                    var lookup = new Dictionary<OutsideCourseMapEnum, OutsideCourseFinder>();


                    foreach (OutsideCourseMapEnum column in Enum.GetValues(typeof(OutsideCourseMapEnum)))
                    {
                        OutsideCourseFinder Finder = new OutsideCourseFinder();

                        var Map = OutsideCoursesFieldMap[column];

                        // A "*" key copies the whole row onto the finder by property name; any
                        // other key maps one source column onto one finder property.
                        foreach (var key in Map.Keys)
                        {
                            if (key == "*")
                                Finder.ApplyDictionary(raw);
                            else
                            {
                                // The map key is lowercased because the row dictionary's keys were
                                // lowercased above.
                                var CaselessKey = key.ToLower();
                                var val = raw.GetValueOr<object>(CaselessKey,null);
                                string strVal = System.Convert.ToString(val);
                                // A cell holding exactly "Not Entered" is treated as empty, so it
                                // falls into the same empty-value defaults, such as order 0, as a
                                // blank cell.
                                if (strVal == "Not Entered")
                                    strVal = "";
                                var destination = Map[key];

                                Finder.SetValue(destination, strVal);
                            }
                        }


                        // The lookup holds one finder per enum value; the second loop reconciles
                        // them only after all of them are filled.
                        lookup[column] = Finder;
                    }

                    foreach (var column in lookup.Keys)
                    {
                        var Finder = lookup[column];

                        ReconcileOutsideCourse(Finder, li, TheRealDeal);

                    }
                }
                catch (Exception ex)
                {
                    // The exception message is saved in the action inside an h2 heading, marked as
                    // an exception and unresolved.
                    var errLine = ImportLogLineItemAction.App.NewWithImportLogLineItemID(li.ImportLogLineItemID);
                    errLine.ActionTaken = $"<h2>An EXCEPTION occurred while processing this row: {ex.Message}</h2>";
                    errLine.Resolved = false;
                    errLine.Exception = true;

                    ImportLogLineItemAction.App.Update(errLine);
                }



            }



            return ret;

        }



        /// <summary>
        /// Resolves person, student, program and super term in turn; the first one not found writes
        /// a single error action and ends the row. It then finds or builds the outside super term,
        /// outside term, outside course and outside assessment in that order, each later one linked
        /// by the IDs of the earlier ones. New records are saved only when Commit is true, and each
        /// save is checked by GeneralImports.EvaluateResultAndAddActionIfNecessary, whose true
        /// result ends the row.
        /// </summary>
        private static void ReconcileOutsideCourse(OutsideCourseFinder Finder, ImportLogLineItem LineItem,bool Commit)
        {

            //Find the personid
            ImportLogMap studentMap = null;
            // An empty PersonExternalID skips the lookup and leaves studentMap null, which leads
            // to the error below.
            if(!String.IsNullOrEmpty( Finder.PersonExternalID))
            {
                studentMap = ImportLogMap.App.Get(Finder.PersonExternalID, Finder.ExternalDbName, "tw_Person");
            }

            if (studentMap == null)
            {
                var errLine = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                errLine.ActionTaken = $"Unable to find the Student's Person Record by the PersonExternalID indicated: ({Finder.PersonExternalID})  (This column is required because the Transfer/Outside Courses import does not support creating students and enrollments.";
                errLine.Resolved = false;
                errLine.Exception = true;

                ImportLogLineItemAction.App.Update(errLine);
            }
            else
            {

                // OurID on the map is the platform's PersonID for the external person.
                var PersonResource = Person.App.Get(studentMap.OurID);

                var StudentResources = Student.App.GetByPersonID(PersonResource.PersonID).PagedData;
                // When the person has several student records, only the first returned is used.
                var StudentResource = StudentResources.FirstOrDefault();

                if(StudentResource == null)
                {
                    //Student does not exist and cannot be created by this import.
                    var errLine = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    errLine.ActionTaken = $"Unable to find a Student Record for the Person indicated. ({PersonResource.Firstname} {PersonResource.Lastname})";
                    errLine.Resolved = false;
                    errLine.Exception = true;

                    ImportLogLineItemAction.App.Update(errLine);
                }
                else
                {
                    //Find a program resource with the matching abbreviation indicated (but it's going to have to stay a string in the appropriate record
                    var ProgramResource = GeneralImports.DeriveProgram(Finder.ProgramAbbreviation, null, Finder.ExternalDbName);
                    // Only the ID is kept; it is used both to find an existing outside super term
                    // and to set ProgramID on a new one.
                    Guid? ProgramResourceID = ProgramResource == null ? null : (Guid?)ProgramResource.ProgramID;

                    if (ProgramResourceID == null)
                    {
                        //Program does not exist and cannot be created by this import.
                        var errLine = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        errLine.ActionTaken = $"Unable to find the Program by the ProgramAbbreviation indicated: ({Finder.ProgramAbbreviation})";
                        errLine.Resolved = false;
                        errLine.Exception = true;

                        ImportLogLineItemAction.App.Update(errLine);
                    }
                    else
                    {
                        //Find the superterm in the portal, error is not found becuase it cannot be created by this importer.
                        var SuperTermResource = SuperTerm.App.GetByCode(Finder.SuperTermCode);
                        Guid? superTermID = SuperTermResource == null ? null : (Guid?)SuperTermResource.SuperTermID;

                        if (superTermID == null)
                        {
                            //Super term does not exist and cannot be created by this import.
                            var errLine = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                            errLine.ActionTaken = $"Unable to find the Super Term by SuperTermCode indicated: ({Finder.SuperTermCode})";
                            errLine.Resolved = false;
                            errLine.Exception = true;

                            ImportLogLineItemAction.App.Update(errLine);
                        }
                        else
                        {
                            //First see if we already made a superterm for this person
                            OutsideSuperTerm OutsideSuperTermResource = OutsideSuperTerm.App.FindForStudent(StudentResource.StudentID, superTermID.Value, ProgramResourceID.Value);

                            if (OutsideSuperTermResource == null)
                            {
                                // Fields are filled from the finder only for a new record; a found
                                // one keeps its stored school name, abbreviation and GPA values.
                                OutsideSuperTermResource = OutsideSuperTerm.App.New();
                                OutsideSuperTermResource.StudentID = StudentResource.StudentID;
                                OutsideSuperTermResource.ProgramID = ProgramResourceID.Value;
                                OutsideSuperTermResource.SuperTermID = superTermID.Value;
                                OutsideSuperTermResource.SchoolName = Finder.SchoolName;
                                OutsideSuperTermResource.Abbreviation = Finder.SchoolAbbreviation;
                                OutsideSuperTermResource.IncludeInGPACalculations = GeneralImports.ScrubValue(Finder.AcademicYearIncludeInGPACalculations) == "true" ? true : false;
                                try
                                {
                                    if (!String.IsNullOrEmpty(Finder.AcademicYearGPA))
                                        OutsideSuperTermResource.GPA = System.Convert.ToDecimal(Finder.AcademicYearGPA);
                                }
                                catch (Exception)
                                {

                                    var errLine = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                                    errLine.ActionTaken = $"AcademicYearGPA in not in the form of a number: ({Finder.AcademicYearGPA})";
                                    errLine.Resolved = false;
                                    errLine.Exception = true;
                                    ImportLogLineItemAction.App.Update(errLine);
                                    // Returning here ends the whole row, so no term, course or
                                    // assessment is handled for it.
                                    return;
                                }
                                try
                                {
                                    if (!String.IsNullOrEmpty(Finder.AcademicYearCollegeAdmissionGPA))
                                        OutsideSuperTermResource.CollegeAdmissionGPA = System.Convert.ToDecimal(Finder.AcademicYearCollegeAdmissionGPA);
                                }
                                catch (Exception)
                                {

                                    var errLine = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                                    errLine.ActionTaken = $"AcademicYearCollegeAdmissionGPA in not in the form of a number: ({Finder.AcademicYearCollegeAdmissionGPA})";
                                    errLine.Resolved = false;
                                    errLine.Exception = true;
                                    ImportLogLineItemAction.App.Update(errLine);
                                    return;
                                }
                                // In a preview the new super term is not saved and no action is
                                // written; the steps below still run with the unsaved record's
                                // OutsideSuperTermID.
                                if (Commit)
                                {

                                    // The label "saving outside super term" is passed so a failed
                                    // save is described in the row's action.
                                    if (GeneralImports.EvaluateResultAndAddActionIfNecessary(OutsideSuperTerm.App.Update(OutsideSuperTermResource), LineItem, "saving outside super term"))
                                        return;

                                    var newLineItemAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                                    newLineItemAction.ActionTaken = $"Created new Outside Super Term {Finder.SuperTermCode}.";
                                    newLineItemAction.Resolved = false;
                                    newLineItemAction.Exception = false;

                                    ImportLogLineItemAction.App.Update(newLineItemAction);
                                }
                            }
                            if (OutsideSuperTermResource != null)
                            {

                                //Find the TermResource with that name in this OutsideSuperterm
                                var OutsideTermResources = OutsideTerm.App.GetByOutsideSuperTermID(OutsideSuperTermResource.OutsideSuperTermID).PagedData;
                                // The term is matched by Abbreviation within this outside super
                                // term using C# string equality, which is exact and
                                // case-sensitive.
                                OutsideTerm outside_term = OutsideTermResources.Where(x => x.Abbreviation == Finder.TermAbbreviation).FirstOrDefault();

                                if (outside_term == null)
                                {
                                    outside_term = OutsideTerm.App.New();
                                    outside_term.Abbreviation = Finder.TermAbbreviation;
                                    outside_term.BeginDate = Finder.TermBeginDate;
                                    outside_term.EndDate = Finder.TermEndDate;
                                    // Worked case: TermOrder "" gives Order 0, and "3" gives 3.
                                    outside_term.Order = String.IsNullOrEmpty(Finder.TermOrder) ? 0: System.Convert.ToInt32(Finder.TermOrder);
                                    outside_term.OutsideSuperTermID = OutsideSuperTermResource.OutsideSuperTermID;
                                }
                                if (Commit)
                                {
                                    if (GeneralImports.EvaluateResultAndAddActionIfNecessary(OutsideTerm.App.Update(outside_term), LineItem, "saving outside term"))
                                        return;



                                    var newLineItemAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                                    newLineItemAction.ActionTaken = $"Created new Outside Term {Finder.TermAbbreviation}.";
                                    newLineItemAction.Resolved = false;
                                    newLineItemAction.Exception = false;

                                    ImportLogLineItemAction.App.Update(newLineItemAction);


                                }


                                var OutsideCourseResources = OutsideCourse.App.GetByOutsideSuperTermID(OutsideSuperTermResource.OutsideSuperTermID).PagedData;
                                // Both title and course program abbreviation must be exactly equal
                                // for a course to count as already present.
                                OutsideCourse outsideCourseResource = OutsideCourseResources.Where(x => x.Title == Finder.CourseTitle && x.ProgramAbbreviation == Finder.CourseProgramAbbreviation).FirstOrDefault();

                                if (outsideCourseResource == null)
                                {
                                    outsideCourseResource = OutsideCourse.App.New();
                                    outsideCourseResource.OutsideSuperTermID = OutsideSuperTermResource.OutsideSuperTermID;
                                    outsideCourseResource.CourseNumber = Finder.CourseNumber;
                                    outsideCourseResource.Title = Finder.CourseTitle;
                                    outsideCourseResource.TotalCredits = String.IsNullOrEmpty(Finder.CourseTotalCredits) ? 0 : Convert.ToDecimal( Finder.CourseTotalCredits);
                                    outsideCourseResource.ProgramAbbreviation = Finder.CourseProgramAbbreviation;
                                    // Same rule as term order: empty gives 0, digits are parsed
                                    // with Convert.ToInt32.
                                    outsideCourseResource.Order = String.IsNullOrEmpty(Finder.CourseOrder) ? 0: System.Convert.ToInt32(Finder.CourseOrder);
                                    if (!String.IsNullOrEmpty(Finder.Department))
                                    {
                                        var departmentResource = Department.App.GetOrCreate(Finder.Department);
                                        outsideCourseResource.DepartmentID = departmentResource.DepartmentID;
                                    }

                                    if (Commit)
                                    {
                                        if (GeneralImports.EvaluateResultAndAddActionIfNecessary(OutsideCourse.App.Update(outsideCourseResource), LineItem, "saving outside course"))
                                            return;

                                        var newLineItemAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                                        newLineItemAction.ActionTaken = $"Created new Outside Course {Finder.CourseTitle}.";
                                        newLineItemAction.Resolved = false;
                                        newLineItemAction.Exception = false;

                                        ImportLogLineItemAction.App.Update(newLineItemAction);

                                    }
                                }

                                // An assessment joins a course to a term, and at most one is
                                // looked for per pair, matched on OutsideTermID among the course's
                                // assessments.
                                if (outside_term != null && outsideCourseResource != null )
                                {
                                    var OutsideAssessmentResources = OutsideAssessment.App.GetByOutsideCourseID(outsideCourseResource.OutsideCourseID).PagedData;
                                    OutsideAssessment outsideAssessmnetResource = OutsideAssessmentResources.Where(x => x.OutsideTermID == outside_term.OutsideTermID).FirstOrDefault();

                                    if (outsideAssessmnetResource == null)
                                    {
                                        outsideAssessmnetResource = OutsideAssessment.App.New();
                                        // AssessmentDisplay is set only on a new assessment; an
                                        // existing one for the pair is left as it is.
                                        outsideAssessmnetResource.AssessmentDisplay = Finder.AssessmentDisplay;
                                        outsideAssessmnetResource.OutsideCourseID = outsideCourseResource.OutsideCourseID;
                                        outsideAssessmnetResource.OutsideTermID = outside_term.OutsideTermID;
                                        if (Commit)
                                        {
                                            if (GeneralImports.EvaluateResultAndAddActionIfNecessary(OutsideAssessment.App.Update(outsideAssessmnetResource), LineItem, "saving outside course"))
                                                return;

                                            var newLineItemAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                                            newLineItemAction.ActionTaken = $"Created new Assessment.";
                                            newLineItemAction.Resolved = false;
                                            newLineItemAction.Exception = false;

                                            ImportLogLineItemAction.App.Update(newLineItemAction);

                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty dictionary for any input; the starter-file builders call it only for
        /// column names beginning with "*".
        /// </summary>
        public static ParameterDictionary Transform(string Key, string Value, string OriginalColumnName, ParameterDictionary RowData)
        {
            ParameterDictionary ret = new ParameterDictionary();
            //THere is nothing to transform
            return ret;
        }

        public static List<string> GetAllMappedColumns()
        {
            // Columns are the public property names of OutsideCourseFinder, in the order
            // reflection returns them.
            var columns = typeof(OutsideCourseFinder).GetProperties().Select(x => x.Name).ToList();
            return columns;

        }

        public static string GetStarterFileCSV()
        {
            var columns = GetAllMappedColumns();
            // C# property names cannot begin with "*", so the Transform branch is not taken and
            // each header is the property name itself.
            var headers = columns.Select(x => x.StartsWith("*") ? Transform(x, "", "YourKey", null).Keys.FirstOrDefault() : x);
            // All headers are joined into a single CSV line, giving a starter file with a header
            // row and no data.
            var line = ValueSeparated<CSV>.MakeLine(headers.ToArray());
            return line;

        }

        public static byte[] GetStarterFileExcel()
        {
            var columns = GetAllMappedColumns();
            var headers = columns.Select(x => x.StartsWith("*") ? Transform(x, "", "YourKey", null).Keys.FirstOrDefault() : x);
            // Builds a workbook named "OutsideCourse_Reconcile.xlsx" with the same headers as the
            // CSV starter and returns its bytes.
            return SimpleExcelCreator.CreateWithHeaders("OutsideCourse_Reconcile.xlsx", headers.ToArray());


        }


    }

}
