/*
 * Imports course templates from an uploaded Excel file in two passes: a preview that records what
 * each row would do, and a commit that writes the records. UploadFile chooses the pass from its
 * Confirmed flag. ImportHelper stores the file as an import log of line items, and DoImport then
 * walks those rows in row order. For each row, DoImport clears earlier action records, turns the
 * row's JSON into a CourseTemplate finder through the field map, and hands it to
 * ImportCourseTemplate. ImportCourseTemplate writes the template and its curricula and teacher
 * joins, and logs every outcome as an action on the line item. ImportLogMap entries keyed by
 * ExternalDbID tie rows to created templates, so rows that were already imported are skipped.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using System.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Lib.Serialization;
using System.Web;
using System.IO;
using Galsanex.Common.Lib.Application;
using System.Web.Script.Serialization;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin;
using Galsanex.Common.Excel.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application {
    /// <summary>
    /// All members are static; no state is kept between calls apart from what is written to the
    /// import log and ImportLogMap tables.
    /// </summary>
    public class CourseTemplateImport {

        #region File Definition and Stuff Like That

        /// <summary>
        /// Outside-system key used when reading and writing ImportLogMap entries. Changing it would
        /// stop rows committed under the old value from being recognised as existing, so they would
        /// be created again.
        /// </summary>
        public const string OutsideSystemName = "COURSE TEMPLATES";

        /// <summary>
        /// DoImport builds one finder per value of this enum and looks each value up in
        /// CourseTemplatesFieldMap, so every value added here needs a map entry, or the indexer
        /// throws KeyNotFoundException for each row and the catch logs it as an exception.
        /// </summary>
        public enum CourseTemplateMapEnum
        {
            /// <summary>
            /// The only value, so each row produces one CourseTemplate. Its entry maps "*" to "*",
            /// which DoImport reads as "apply every column to the finder".
            /// </summary>
            CourseTemplate = 0
        }

        #region Field Map

        // FIELD MAP: the internal galsanex name (eg: CourseTemplate.FirstName) corresponds to the File column name: something.FirstName

        /// <summary>
        /// This creates a "System.Collections.Generic.Dictionary&lt;CourseTemplateImport.CourseTemplateMapEnum, Galsanex.Common.Lib.ParameterMap&gt;" that looks like:
        /// {0} = {"*", "*"},
        ///   ]
        /// </summary>
        public static readonly Dictionary<CourseTemplateMapEnum, ParameterMap> CourseTemplatesFieldMap = new Dictionary<CourseTemplateMapEnum, ParameterMap> {
            {CourseTemplateMapEnum.CourseTemplate, new ParameterMap{ {"*", "*"}}}
		};

        #endregion

        #endregion

        #region Upload Logic

        /// <summary>
        /// Checks the file format against the field requirements above; validation failures include rows and columns.
        /// </summary>
        /// <param name="ImportFile">A csv file containing the information we need to import</param>
        /// <param name="ImportLogID">The file is stored in the ImportLog table the first time it is uploaded and the log ID is returned as part of the first load. If the ImportLogID is filled, then the user is ready to save.</param>
        /// <returns></returns>
        public static ValidationResultCollection UploadFileAndRun(HttpPostedFile ImportFile, Guid ImportLogID)
        {
            // Stores the uploaded file in the import log under the ID the caller supplies. Any
            // failure is returned as is, and nothing is imported.
            ValidationResultCollection results = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, ImportType.App.Predefined.CourseTemplateImport, ImportLogID);
            if (!results.WasSuccessful)
                return results;

            // Confirmed is true, so UploadFile goes straight to the commit pass for this log; the
            // file argument is not read on that path.
            return UploadFile(ImportFile, ImportLogID, true);
        }

        /// <summary>
        /// Checks the file format against the field requirements above; validation failures include rows and columns.
        /// </summary>
        /// <param name="ImportFile">A csv file containing the information we need to import</param>
        /// <param name="ImportLogID">The file is stored in the ImportLog table the first time it is uploaded and the log ID is returned as part of the first load. If the ImportLogID is filled, then the user is ready to save.</param>
        /// <returns></returns>
        public static ValidationResultCollection UploadFile(HttpPostedFile ImportFile, Guid? ImportLogID, bool? Confirmed)
        {
            // Confirmed is a three-way switch. False cancels: it deletes the stored log if an ID
            // was given, otherwise it just reports success. True commits an existing log. Null
            // uploads the file and runs a preview.
            if (Confirmed == false)
            {
                // With no log ID there is nothing stored to remove, so cancelling still succeeds.
                if (ImportLogID.HasValue)
                    return ImportLog.App.Delete(ImportLogID.Value, true);

                return ValidationResultCollection.Success;
            }

            // The commit path needs ImportLogID to have a value; calling .Value on a null Guid?
            // throws InvalidOperationException.
            if (Confirmed == true) {
                return DoImport(ImportLogID.Value, true);
            }

            // Preview path: no ID is passed, so the helper stores the file as a new import log.
            ValidationResultCollection returnResults = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, ImportType.App.Predefined.CourseTemplateImport);
            if (returnResults.WasSuccessful) {
                // The new log's ID comes back in the result's Data dictionary under "ImportLogID";
                // the preview below depends on finding it there.
                ParameterDictionary results = (returnResults.Data as ParameterDictionary);
                Guid? aLogID = results.GetValueOr<Guid?>("ImportLogID");

                // Runs the rows with TheRealDeal false, so only action records are written. The +=
                // adds the preview's results to the upload results returned to the caller.
                returnResults += DoImport(aLogID.Value, false);                
            }

            return returnResults;
        }

        /// <summary>
        /// Commits a log that was previewed earlier. The file is null because the Confirmed-true
        /// path never reads it.
        /// </summary>
        public static ValidationResultCollection CommitChanges(Guid ImportLogID)
        {
            return UploadFile(null, ImportLogID, true);
        }

        /// <summary>
        /// TheRealDeal false is a preview and true is a commit; the flag is passed through
        /// unchanged as ImportCourseTemplate's Commit.
        /// </summary>
        private static ValidationResultCollection DoImport(Guid ImportLogID, bool TheRealDeal)
        {
            // Nothing below adds to this value, so every call returns
            // ValidationResultCollection.Success. Outcomes for each row, including failures, are
            // found only in the ImportLogLineItemAction records.
            ValidationResultCollection results = ValidationResultCollection.Success;

            // The header is fetched to get its ImportLogID for the line-item query.
            ImportLog Header = ImportLog.App.Get(ImportLogID);

            //All the items in the import log
            PagedResult<ImportLogLineItem.Full> LineItems = ImportLogLineItem.App.GetByImportLogID(Header.ImportLogID);
            // Sorts by RowNumber so rows are handled, and their actions written, in file order
            // whatever order the query returns.
            LineItems.PagedData = LineItems.PagedData.OrderBy(item => item.RowNumber).ToList();

            //This contains common values we need per course section
            int x = 0;
            // Start time and the counter x let PutProgress estimate progress. x is passed before
            // it is incremented, so the first report is 0 of LineItems.Count.
            DateTime StartTime = DateTime.Now;

            //--------------------------\
            //For Each Person in the File\
            //--------------------------------------/
            var ser = new FrameworkJavascriptSerializer();

            foreach (ImportLogLineItem.Full lineItem in LineItems)
            {
                // The progress report happens before the row is processed, so a row that throws
                // has still been counted.
                ImportHelper.PutProgress(StartTime, LineItems.Count, x);
                x++;
                
                // Each row runs inside its own try, so one failing row is logged and the loop goes
                // on with the next.
                try {
                    // Deletes this row's earlier action records first. A preview and then a commit
                    // run over the same rows, so without this the commit's actions would pile up
                    // beside the preview's.
                    PagedResult<ImportLogLineItemAction.Full> deleteActions = ImportLogLineItemAction.App.GetByImportLogLineItemID(lineItem.ImportLogLineItemID);
                    foreach (ImportLogLineItemAction.Full delAct in deleteActions)
                        ImportLogLineItemAction.App.Delete(delAct.ImportLogLineItemActionID, true);

                    //convert the line item data to a parameter dictionary. Convert the keys to lower case so we can be nice about name changes.
                    ParameterDictionary localParams = ser.Deserialize<ParameterDictionary>(lineItem.RowData);
                    // Keys are lower-cased so that differences in column-name case between files
                    // do not matter. Explicit map keys are lower-cased below to match.
                    ParameterDictionary lcParams = ParameterDictionary.ToLowerCase(localParams);

                    #region Import Logic

                    // IMPORT [PROCESS]
                    // // 1. break up incoming param list into dictionaries per table

                    ////out of our value map, get all the dictionaries in the list of columns we have
                    Dictionary<CourseTemplateMapEnum, CourseTemplate.App.Finder> Lookups = new Dictionary<CourseTemplateMapEnum, CourseTemplate.App.Finder>();
                    Dictionary<CourseTemplateMapEnum, CourseTemplate.App.Finder> mapedLookups = new Dictionary<CourseTemplateMapEnum, CourseTemplate.App.Finder>();
                    // Iterates the enum's underlying int values; each is cast back to
                    // CourseTemplateMapEnum for the map and dictionary lookups.
                    foreach (int mapEnum in Enum.GetValues(typeof(CourseTemplateMapEnum))) {
                        CourseTemplate.App.Finder foundThing = new CourseTemplate.App.Finder();

                        //get the fields for this enum
                        ParameterMap fieldList = CourseTemplatesFieldMap[(CourseTemplateMapEnum)mapEnum];
                        //each field absolutely needs to be accounted for in our import file
                        foreach (string fieldKey in fieldList.Keys) {
                            //Match is a special wildcard that just assigns everything
                            if (fieldKey == "*") {
                                // The "*" wildcard passes the whole lower-cased row to the finder
                                // and skips the per-key logic. With the current map this is the
                                // only branch that runs.
                                foundThing.ApplyDictionary(lcParams);
                                continue;
                            }
                            //because we made all our properties lowercase, lc the key we are using
                            string key = fieldKey.ToLower();
                            // For explicit map keys, a missing column or a null value becomes "".
                            // The literal "Not Entered" is also treated as blank. For example, a
                            // cell holding "Not Entered" leaves the property set to "".
                            object value = lcParams.GetValueOr<object>(key);
                            string value1 = ((value == null) ? "" : value.ToString());
                            if (value1 == "Not Entered") value1 = "";
                            //get the property name for this field from the fieldList we are using
                            string assignmentPropName = fieldList[fieldKey];

                            // The map's value is the finder property name. Every mapped value is
                            // assigned as a string.
                            foundThing.SetValue<string>(assignmentPropName, value1);
                        }
                        // Indexer assignment, so each enum value holds one finder per row.
                        mapedLookups[(CourseTemplateMapEnum)mapEnum] = foundThing;
                    }

                    // 2. foreach dictionary per one-to-many table
                    foreach (CourseTemplateMapEnum enumKey in mapedLookups.Keys) {
                        int intKey = (int)enumKey;
                        CourseTemplate.App.Finder importingThing = mapedLookups[enumKey];

                        // Processes the row's finder. Any exception it throws is caught below and
                        // logged against this row.
                        ImportCourseTemplate(importingThing, lineItem, TheRealDeal);

                        Lookups[(CourseTemplateMapEnum)intKey] = importingThing;
                    }

                    #endregion
                }
                catch (Exception ex) {
                    // Records the exception message as an unresolved action flagged Exception. The
                    // row is not retried, and the loop moves on.
                    ImportLogLineItemAction exceptionAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(lineItem.ImportLogLineItemID);
                    exceptionAction.ActionTaken = String.Format("<h2>An EXCEPTION occurred while processing this row: {0}</h2>", ex.Message);
                    exceptionAction.Resolved = false;
                    exceptionAction.Exception = true;
                    ImportLogLineItemAction.App.Update(exceptionAction);
                }
            } //each line item

            ValidationResultCollection returnResults = results;

            // Always the Success value set at the start of the method.
            return returnResults;
        }

        private static void ImportCourseTemplate(CourseTemplate.App.Finder Finder, ImportLogLineItem LineItem, bool Commit)
        {
            // Lookup of an existing mapping for the row's ExternalDbID. A match means this row was
            // committed before.
            Guid foundId = Guid.Empty;

            // The skip check looks up the row's own ExternalDbID under OutsideSystemName against
            // "tw_CourseTemplate".
            ImportLogMap checkMap = ImportLogMap.App.Get(Finder.ExternalDbID, OutsideSystemName, "tw_CourseTemplate");
            // An existing mapping skips the row in both preview and commit, and the skip is logged
            // as resolved. Nothing is created or joined, and no mapping is written.
            if (checkMap != null) {
                ImportLogLineItemAction action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                action.ActionTaken = String.Format("Skipping existing Course Template: {0}", Finder.Title);
                action.Resolved = true;
                ImportLogLineItemAction.App.Update(action);
                return;
            }

            CourseTemplate insertObj = null;
            // Written in both passes, before any database change. In a commit the later actions
            // record what actually happened.
            ImportLogLineItemAction liAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
            liAction.ActionTaken = String.Format("Create new Course Template: {0}.", Finder.Title);
            liAction.Resolved = false;
            ImportLogLineItemAction.App.Update(liAction);

            // Everything up to the matching closing brace writes data and runs only on commit. A
            // preview records just the "Create new" and "Create" actions.
            if (Commit) {
                //get the department
                Department department = null;
                // A blank Department leaves department null. If GetOrCreate returns null, the
                // failure is logged as an exception, but the template is still created with a null
                // DepartmentID.
                if (!String.IsNullOrEmpty(Finder.Department)) {
                    department = Department.App.GetOrCreate(Finder.Department);
                    if (department == null) {//unable to find or create it
                        ImportLogLineItemAction noDep = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        noDep.ActionTaken = String.Format("Unable to create or get the Department ({0}) for this Course Template ({1}).", Finder.Department, Finder.Title);
                        noDep.Resolved = false;
                        noDep.Exception = true;
                        ImportLogLineItemAction.App.Update(noDep);
                    }
                }

                ProgramGroup aProgramGroup = null;
                if (!String.IsNullOrEmpty(Finder.ProgramGroup)) {
                    // The program group is matched by title or abbreviation. If none is found, the
                    // miss is logged and ProgramGroupID stays null; the import is not stopped.
                    aProgramGroup = ProgramGroup.App.GetByTitleOrAbrev(Finder.ProgramGroup);
                    if (aProgramGroup == null) {
                        ImportLogLineItemAction action1 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        action1.ActionTaken = String.Format("Unable to find the Program Group ({0}) for this Course Template ({1}).", Finder.ProgramGroup, Finder.Title);
                        action1.Resolved = false;
                        action1.Exception = true;
                        ImportLogLineItemAction.App.Update(action1);
                    }
                }

                MasterCourse aMasterCourse = null;
                if (!String.IsNullOrEmpty(Finder.MasterCourse)) {
                    // The master course is matched by title only. As with the program group, a
                    // miss is logged and MasterCourseID stays null.
                    aMasterCourse = MasterCourse.App.GetByTitle(Finder.MasterCourse);
                    if (aMasterCourse == null) {
                        ImportLogLineItemAction action1 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        action1.ActionTaken = String.Format("Unable to find the Master Course ({0}) for this Course Template ({1}).", Finder.MasterCourse, Finder.Title);
                        action1.Resolved = false;
                        action1.Exception = true;
                        ImportLogLineItemAction.App.Update(action1);
                    }
                }

                insertObj = CourseTemplate.App.New();
                insertObj.ProgramGroupID = (aProgramGroup == null) ? (Guid?)null : aProgramGroup.ProgramGroupID;
                insertObj.MasterCourseID = (aMasterCourse == null) ? (Guid?)null : aMasterCourse.MasterCourseID;
                insertObj.Title = Finder.Title;
                // A null Description is stored as "" and null Credits as 0.
                insertObj.Description = Finder.Description ?? "";
                insertObj.Credits = Finder.Credits ?? 0;
                insertObj.DefaultCourseNumber = Finder.DefaultCourseNumber;
                insertObj.DepartmentID = (department == null) ? (Guid?)null : department.DepartmentID;
                // Any value containing "percent", ignoring case, gives "Percentage"; everything
                // else, including null or blank, gives "LetterGrade". For example, "Percent Based"
                // becomes Percentage and "Letter" becomes LetterGrade.
                insertObj.AssessmentEntryType = ((Finder.AssessmentEntryType ?? "").ToLower().Contains("percent")) ? "Percentage" : "LetterGrade";

                // Saves the template. When the helper returns true, the method stops here, so no
                // curricula or teacher joins are made and no ImportLogMap entry is written.
                if (GeneralImports.EvaluateResultAndAddActionIfNecessary(CourseTemplate.App.Update(insertObj), LineItem, "creating course")) return;

                Guid idForCourseTemplate = (insertObj == null) ? Guid.NewGuid() : insertObj.CourseTemplateID;

                int systemClassId = new CourseTemplate().GetSystemClassId();

                string fullTitle = Finder.Title;

                // Curriculum1 to Curriculum4 are handled the same way. Each non-blank title is
                // looked up, joined to the new template's CourseTemplateID, and the outcome is
                // logged. A missing or failed curriculum is logged as an exception and does not
                // stop the rest.
                if (!String.IsNullOrEmpty(Finder.Curriculum1)) {
                    Curricula curricula = Curricula.App.GetByTitle(Finder.Curriculum1);
                    if (curricula == null) {
                        ImportLogLineItemAction action22 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        action22.ActionTaken = String.Format("The Curricula indicated in Curriculum1 ({0}) does not exist.", Finder.Curriculum1);
                        action22.Exception = true;
                        action22.Resolved = false;
                        ImportLogLineItemAction.App.Update(action22);
                    }
                    else {
                        // The join uses the CourseTemplateID assigned by the save above, so it has
                        // to come after that save.
                        CurriculaJoinCourseTemplate aJoin = CurriculaJoinCourseTemplate.App.NewWithCourseTemplateID(insertObj.CourseTemplateID);
                        aJoin.CurriculaID = curricula.CurriculaID;
                        ValidationResultCollection joinResult = CurriculaJoinCourseTemplate.App.Update(aJoin);

                        if (joinResult.WasSuccessful) {
                            ImportLogLineItemAction action21 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                            action21.ActionTaken = String.Format("Added Course Template to Curriculum {0}", Finder.Curriculum1);
                            // Successful joins are logged with Resolved false, the same as the
                            // other informational actions in this method.
                            action21.Resolved = false;
                            ImportLogLineItemAction.App.Update(action21);
                        }
                        else {
                            ImportLogLineItemAction action2 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                            action2.ActionTaken = String.Format("Unable to add Course Template to Curriculum {0}", Finder.Curriculum1);
                            action2.Resolved = false;
                            action2.Exception = true;
                            ImportLogLineItemAction.App.Update(action2);
                        }
                    }
                }

                // Same steps as Curriculum1, applied to the second curriculum column.
                if (!String.IsNullOrEmpty(Finder.Curriculum2)) {
                    Curricula curricula = Curricula.App.GetByTitle(Finder.Curriculum2);
                    if (curricula == null) {
                        ImportLogLineItemAction action223 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        action223.ActionTaken = String.Format("The Curricula indicated in Curriculum2 ({0}) does not exist.", Finder.Curriculum2);
                        action223.Exception = true;
                        action223.Resolved = false;
                        ImportLogLineItemAction.App.Update(action223);
                    }
                    else {
                        CurriculaJoinCourseTemplate aJoin = CurriculaJoinCourseTemplate.App.NewWithCourseTemplateID(insertObj.CourseTemplateID);
                        aJoin.CurriculaID = curricula.CurriculaID;
                        ValidationResultCollection joinResult = CurriculaJoinCourseTemplate.App.Update(aJoin);

                        if (joinResult.WasSuccessful) {
                            ImportLogLineItemAction action212 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                            action212.ActionTaken = String.Format("Added Course Template to Curriculum {0}", Finder.Curriculum2);
                            action212.Resolved = false;
                            ImportLogLineItemAction.App.Update(action212);
                        }
                        else {
                            ImportLogLineItemAction action22 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                            action22.ActionTaken = String.Format("Unable to add Course Template to Curriculum {0}", Finder.Curriculum2);
                            action22.Resolved = false;
                            action22.Exception = true;
                            ImportLogLineItemAction.App.Update(action22);
                        }
                    }
                }

                // Same steps as Curriculum1, applied to the third curriculum column.
                if (!String.IsNullOrEmpty(Finder.Curriculum3)) {
                    Curricula curricula = Curricula.App.GetByTitle(Finder.Curriculum3);
                    if (curricula == null) {
                        ImportLogLineItemAction action22 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        action22.ActionTaken = String.Format("The Curricula indicated in Curriculum3 ({0}) does not exist.", Finder.Curriculum3);
                        action22.Exception = true;
                        action22.Resolved = false;
                        ImportLogLineItemAction.App.Update(action22);
                    }
                    else {
                        CurriculaJoinCourseTemplate aJoin = CurriculaJoinCourseTemplate.App.NewWithCourseTemplateID(insertObj.CourseTemplateID);
                        aJoin.CurriculaID = curricula.CurriculaID;
                        ValidationResultCollection joinResult = CurriculaJoinCourseTemplate.App.Update(aJoin);

                        if (joinResult.WasSuccessful) {
                            ImportLogLineItemAction action21 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                            action21.ActionTaken = String.Format("Added Course Template to Curriculum {0}", Finder.Curriculum3);
                            action21.Resolved = false;
                            ImportLogLineItemAction.App.Update(action21);
                        }
                        else {
                            ImportLogLineItemAction action2 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                            action2.ActionTaken = String.Format("Unable to add Course Template to Curriculum {0}", Finder.Curriculum3);
                            action2.Resolved = false;
                            action2.Exception = true;
                            ImportLogLineItemAction.App.Update(action2);
                        }
                    }
                }

                // Same steps as Curriculum1, applied to the fourth curriculum column.
                if (!String.IsNullOrEmpty(Finder.Curriculum4)) {
                    Curricula curricula = Curricula.App.GetByTitle(Finder.Curriculum4);
                    if (curricula == null) {
                        ImportLogLineItemAction action2232 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        action2232.ActionTaken = String.Format("The Curricula indicated in Curriculum4 ({0}) does not exist.", Finder.Curriculum4);
                        action2232.Exception = true;
                        action2232.Resolved = false;
                        ImportLogLineItemAction.App.Update(action2232);
                    }
                    else {
                        CurriculaJoinCourseTemplate aJoin = CurriculaJoinCourseTemplate.App.NewWithCourseTemplateID(insertObj.CourseTemplateID);
                        aJoin.CurriculaID = curricula.CurriculaID;
                        ValidationResultCollection joinResult = CurriculaJoinCourseTemplate.App.Update(aJoin);

                        if (joinResult.WasSuccessful) {
                            ImportLogLineItemAction action2122 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                            action2122.ActionTaken = String.Format("Added Course Template to Curriculum {0}", Finder.Curriculum4);
                            action2122.Resolved = false;
                            ImportLogLineItemAction.App.Update(action2122);
                        }
                        else {
                            ImportLogLineItemAction action222 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                            action222.ActionTaken = String.Format("Unable to add Course Template to Curriculum {0}", Finder.Curriculum4);
                            action222.Resolved = false;
                            action222.Exception = true;
                            ImportLogLineItemAction.App.Update(action222);
                        }
                    }
                }

                // Only a non-blank first name is checked here; the teacher is then looked up by
                // first and last name together.
                if (!String.IsNullOrEmpty(Finder.Teacher1_FirstName)) {
                    Teacher teacherFound = Teacher.App.Get(Finder.Teacher1_FirstName, Finder.Teacher1_LastName);
                    if (teacherFound != null) {
                        if (Commit) {
                            CourseTemplateJoinTeacher sectionJoin = CourseTemplateJoinTeacher.App.NewWithCourseTemplateID(insertObj.CourseTemplateID);
                            sectionJoin.TeacherID = teacherFound.TeacherID;
                            // Teacher1 is the only teacher marked Default. Teacher2's join below
                            // leaves Default unset.
                            sectionJoin.Default = true;
                            // The join takes its role type from the teacher record, not from the
                            // file.
                            sectionJoin.ApplicationRoleTypeID = teacherFound.ApplicationRoleTypeID;
                            ValidationResultCollection postJoin = CourseTemplateJoinTeacher.App.Update(sectionJoin);
                            if (postJoin.WasSuccessful) {
                                ImportLogLineItemAction action11 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                                action11.ActionTaken = String.Format("Added Teacher {0} {1} to Course Template {2}", Finder.Teacher1_FirstName, Finder.Teacher1_LastName, Finder.Title);
                                action11.Resolved = false;
                                ImportLogLineItemAction.App.Update(action11);
                            }
                            else {
                                ImportLogLineItemAction action1 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                                action1.ActionTaken = String.Format("Unable to add Teacher {0} {1} to Course {2}", Finder.Teacher1_FirstName, Finder.Teacher1_LastName, Finder.Title);
                                action1.Resolved = false;
                                action1.Exception = true;
                                ImportLogLineItemAction.App.Update(action1);
                            }
                        }
                    }
                    else {
                        // A named teacher with no match is logged as an exception, and the
                        // template keeps whatever other joins were made.
                        ImportLogLineItemAction actionXX1 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        actionXX1.ActionTaken = String.Format("A teacher ({0} {1}) was indicated for Course ({2}) but there is no teacher with that name.", Finder.Teacher1_FirstName, Finder.Teacher1_LastName, Finder.Title);
                        actionXX1.Resolved = false;
                        actionXX1.Exception = true;
                        ImportLogLineItemAction.App.Update(actionXX1);
                    }
                }

                // Same as Teacher1, except that this join is not marked Default.
                if (!String.IsNullOrEmpty(Finder.Teacher2_FirstName)) {
                    Teacher teacherFound = Teacher.App.Get(Finder.Teacher2_FirstName, Finder.Teacher2_LastName);
                    if (teacherFound != null) {
                        if (Commit) {
                            CourseTemplateJoinTeacher sectionJoin = CourseTemplateJoinTeacher.App.NewWithCourseTemplateID(insertObj.CourseTemplateID);
                            sectionJoin.TeacherID = teacherFound.TeacherID;
                            sectionJoin.ApplicationRoleTypeID = teacherFound.ApplicationRoleTypeID;
                            ValidationResultCollection postJoin = CourseTemplateJoinTeacher.App.Update(sectionJoin);
                            if (postJoin.WasSuccessful) {
                                ImportLogLineItemAction action31 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                                action31.ActionTaken = String.Format("Added Teacher {0} {1} to Course {2}", Finder.Teacher2_FirstName, Finder.Teacher2_LastName, Finder.Title);
                                action31.Resolved = false;
                                ImportLogLineItemAction.App.Update(action31);
                            }
                            else {
                                ImportLogLineItemAction action3 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                                action3.ActionTaken = String.Format("Unable to add Teacher {0} {1} to Course {2}", Finder.Teacher2_FirstName, Finder.Teacher2_LastName, Finder.Title);
                                action3.Resolved = false;
                                action3.Exception = true;
                                ImportLogLineItemAction.App.Update(action3);
                            }
                        }
                    }
                    else {
                        ImportLogLineItemAction actionXX2 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        actionXX2.ActionTaken = String.Format("A teacher ({0} {1}) was indicated for Course ({2}) but there is no teacher with that name.", Finder.Teacher2_FirstName, Finder.Teacher2_LastName, Finder.Title);
                        actionXX2.Resolved = false;
                        actionXX2.Exception = true;
                        ImportLogLineItemAction.App.Update(actionXX2);
                    }
                }

            }

            // Every path that reaches here has a null checkMap, because a found mapping returns
            // early. So a summary action is always written: "Created" on commit and "Create" on
            // preview.
            if (checkMap == null) {
                if (Commit) {
                    ImportLogLineItemAction actionHo = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    actionHo.ActionTaken = String.Format("Created Course Template: {0}", Finder.Title);
                    actionHo.Resolved = false;
                    ImportLogLineItemAction.App.Update(actionHo);
                }
                else {
                    ImportLogLineItemAction actionHo = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    actionHo.ActionTaken = String.Format("Create Course Template: {0}", Finder.Title);
                    actionHo.Resolved = false;
                    ImportLogLineItemAction.App.Update(actionHo);
                }
            }

            if (Commit) {
                // Records ExternalDbID under OutsideSystemName against the new CourseTemplateID,
                // so the next run of this row finds it at the skip check. Rows with a blank
                // ExternalDbID get no mapping, and previews never write one, so a repeated preview
                // shows "Create" each time.
                if (!String.IsNullOrEmpty(Finder.ExternalDbID)) {
                    ImportLogMap.App.Force(Finder.ExternalDbID, OutsideSystemName, "tw_CourseTemplate", insertObj.CourseTemplateID);
                }
            }
        }

        #endregion

        #region Misc

        // change types or do lookups
        public static ParameterDictionary Transform(string Key, string Value, string OriginalColumnName, ParameterDictionary RowData)
        {
            // galsanex internal member = parameter value
            ParameterDictionary paramsToSet = new ParameterDictionary();

            // Returns a new, empty dictionary whatever the arguments; none of the parameters are
            // read.
            return paramsToSet;
        }

		#endregion

		#region Export Stuff

		public static List<string> GetAllMappedColumns()
		{
			// Reads the finder's public property names through reflection. .NET does not guarantee
			// the order GetProperties returns, so column order is not fixed.
			List<string> vals = typeof(CourseTemplate.App.Finder).GetProperties().Select(x => x.Name).ToList();

			return vals;
		}

		public static string GetStarterFileCSV()
		{
			// The header names are the finder's property names, the same object the "*" map entry
			// fills in DoImport.
			List<string> columnNames = GetAllMappedColumns();
			// Names starting with "*" are replaced by the first key that Transform returns; other
			// names are used as they are.
			var transformedColumns = columnNames.Select(x => (x.StartsWith("*")) ? Transform(x, "", "YourKey", null).Keys.FirstOrDefault().ToString() : x);

			// Builds a single CSV header line; no data rows are written.
			string line = CSV.MakeLine(transformedColumns.ToArray());

			return line;
		}

		public static byte[] GetStarterFileExcel()
		{
			List<string> columnNames = GetAllMappedColumns();
			// Same header rules as the CSV starter. The names become the header row of a workbook
			// built under the file name "CourseTemplate_Import.xlsx".
			var transformedColumns = columnNames.Select(x => (x.StartsWith("*")) ? Transform(x, "", "YourKey", null).Keys.FirstOrDefault().ToString() : x);

			return SimpleExcelCreator.CreateWithHeaders("CourseTemplate_Import.xlsx", transformedColumns.ToArray());
		}

		#endregion
	}
}
