/*
 * Imports health permission rows from an uploaded Excel spreadsheet through an import log in two
 * passes. With no confirmation, UploadFile stages the file in a new log and previews it. Confirmed
 * true, or CommitChanges, then runs the same staged rows for real, while Confirmed false deletes
 * the log. DoImport maps each staged row onto a HealthPermission finder through EmployeesFieldMap
 * and passes rows that qualify to GeneralImports.ImportHealthPermission, recording any row's
 * exception on that row and carrying on. The template methods produce a blank CSV line or Excel
 * sheet headed by the finder's property names.
 */
using Galsanex.Common.Admin;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Common.Lib.Serialization.BaseClasses;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Galsanex.Platform.Application {

    public static class HealthPermissionImport {
        public const string OutsideSystemName = "BASIC";
        /// <summary>
        /// Every member yields its own finder per row, built from its own map and imported on its
        /// own; with only Permission defined, each row leads to at most one import call.
        /// </summary>
        public enum HealthPermissionMapEnum { Permission, }

        /// <summary>
        /// Field maps from the columns of an uploaded Excel file to the health permission finder, one ParameterMap
        /// per HealthPermissionMapEnum member.  The * key is a special alias meaning that the column names already
        /// match the finder's properties, i.e. EmployeesFieldMap[HealthPermissionImport.HealthPermissionMapEnum.Permission].Add("*","*");
        /// Every row of the import is run through each map in turn.
        /// </summary>
        public static readonly Dictionary<HealthPermissionMapEnum, Galsanex.Common.Lib.ParameterMap> EmployeesFieldMap =
            new Dictionary<HealthPermissionMapEnum, Galsanex.Common.Lib.ParameterMap>() {
                // every HealthPermissionMapEnum member needs a ParameterMap here, or the lookup during the import fails
                {  HealthPermissionMapEnum.Permission, new Galsanex.Common.Lib.ParameterMap(){ {"*","*" } } },

            };

        #region External Functions 
        /// <summary>
        /// Stages the upload under the import log ID the caller supplies and, on success, commits
        /// immediately with no preview; if staging fails, that result is returned unchanged.
        /// </summary>
        public static Galsanex.Common.Lib.Validation.ValidationResultCollection UploadFileAndRun(HttpPostedFile ImportFile, Guid ImportLogID, bool? Enroll, Guid? TermID) {
            Galsanex.Common.Lib.Validation.ValidationResultCollection Results = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, ImportType.App.Predefined.HealthPermissions, ImportLogID);

            if (!Results.WasSuccessful)
                return Results;

            // Staging is already done here, so the confirmed branch reads only the log's rows.
            return UploadFile(ImportFile, ImportLogID, true);
        }

        /// <summary>
        /// Confirmed picks one of three paths: false deletes the given log (or just succeeds when
        /// no ID is given), true commits the rows already in ImportLogID, and null stages
        /// ImportFile in a new log and runs a preview on it. The true path needs ImportLogID to be
        /// non-null.
        /// </summary>
        public static Galsanex.Common.Lib.Validation.ValidationResultCollection UploadFile(HttpPostedFile ImportFile, Guid? ImportLogID, bool? Confirmed) {
            if (Confirmed == false) {
                if (ImportLogID != null) {
                    return ImportLog.App.Delete(ImportLogID ?? new Guid(), true);
                } else
                    return ValidationResultCollection.Success;
            } else if (Confirmed == true) {
                return DoImport(ImportLogID.Value, true);
            } else {
                /* stage the file in a new import log, then run a preview import against it */
                Galsanex.Common.Lib.Validation.ValidationResultCollection Results = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, ImportType.App.Predefined.HealthPermissions);
                // A failed staging result goes back without any preview.
                if (Results.WasSuccessful) {
                    ParameterDictionary Dictionary = Results.Data as ParameterDictionary;
                    // The new log's ID comes back from staging under the "ImportLogID" key of the
                    // result's Data dictionary, and the preview runs on that log.
                    Guid? NewLogID = Dictionary.GetValueOr<Guid?>("ImportLogID", null);

                    // TheRealDeal false makes this a preview run; its result is added to the
                    // staging result.
                    Results += DoImport(NewLogID.Value, false);
                }
                return Results;
            }
        }

        /* commits the rows already staged in the given import log */
        public static Galsanex.Common.Lib.Validation.ValidationResultCollection CommitChanges(Guid ImportLogID) {
            return UploadFile(null, ImportLogID, true);
        }
        #endregion

        /// <summary>
        /// Runs over every staged row of the log, serving both preview and commit because
        /// TheRealDeal is only forwarded to GeneralImports. Results is Success from the start and
        /// the loop never touches it; each row's outcome is kept as actions on that row.
        /// </summary>
        private static Galsanex.Common.Lib.Validation.ValidationResultCollection DoImport(Guid ImportLogID, bool TheRealDeal) {
            var Results = ValidationResultCollection.Success;

            ImportLog Log = ImportLog.App.Get(ImportLogID);
            PagedResult<ImportLogLineItem.Full> LineItems = ImportLogLineItem.App.GetByImportLogID(Log.ImportLogID);
            // Ordering by RowNumber keeps processing and progress in spreadsheet order regardless
            // of how the lookup returns rows.
            LineItems.PagedData = LineItems.PagedData.OrderBy(x => x.RowNumber).ToList();

            var Count = 0;
            var StartTime = DateTime.Now;

            foreach (ImportLogLineItem.Full LineItem in LineItems) {
                // Progress is reported before handling the row, so Count is the number finished: 0
                // through 9 for a 10-row file.
                ImportHelper.PutProgress(StartTime, LineItems.Count, Count);
                Count++;

                try {
                    // Deleting the row's previous actions means a commit after a preview replaces
                    // the preview's messages instead of adding more.
                    var OldActions = ImportLogLineItemAction.App.GetByImportLogLineItemID(LineItem.ImportLogLineItemID);
                    foreach (ImportLogLineItemAction.Full OldAction in OldActions)
                        ImportLogLineItemAction.App.Delete(OldAction.ImportLogLineItemActionID, true);

                    var JavaScriptSerializer = new FrameworkJavascriptSerializer();

                    // RowData is the staged row as JSON. Its keys are lowercased so that map
                    // column names, lowercased below as well, match regardless of header casing.
                    var LineItemPostedDictionary = JavaScriptSerializer.Deserialize<Galsanex.Common.Lib.ParameterDictionary>(LineItem.RowData);
                    var LineItemPostedDictionaryLowerCase = Galsanex.Common.Lib.ParameterDictionary.ToLowerCase(LineItemPostedDictionary);

                    var ColumnsThatWereImported = new Dictionary<HealthPermissionMapEnum, HealthPermission.App.Finder>();
                    var OutputDictionary = new Dictionary<HealthPermissionMapEnum, HealthPermission.App.Finder>();
                    foreach (var MapEnumValue in Enum.GetValues(typeof(HealthPermissionMapEnum))) {
                        var OutputItem = new HealthPermission.App.Finder();
                        var FieldMap = EmployeesFieldMap[(HealthPermissionMapEnum)MapEnumValue];

                        foreach (var OriginalColumnName in FieldMap.Keys) {
                            // The "*" entry applies the entire lowercased row to the finder at
                            // once and bypasses per-column mapping.
                            if (OriginalColumnName == "*") {
                                OutputItem.ApplyDictionary(LineItemPostedDictionaryLowerCase);
                                continue;
                            }
                            var Key = OriginalColumnName.ToLower();
                            // An absent column becomes null and then an empty string via
                            // Convert.ToString; a "Not Entered" placeholder is also emptied, so
                            // both read as blank in the skip test.
                            var Value = LineItemPostedDictionaryLowerCase.GetValueOr<object>(Key, null);

                            var ValueAsString = Convert.ToString(Value);
                            if (ValueAsString == "Not Entered") ValueAsString = "";
                            var TargetColumn = FieldMap[OriginalColumnName];

                            // Writes the string value to the finder property named by the map's
                            // target column.
                            OutputItem.SetValue(TargetColumn, ValueAsString);
                        }
                        OutputDictionary[(HealthPermissionMapEnum)MapEnumValue] = OutputItem;
                    }

                    /* import each mapped output item */
                    foreach (var OutputDictionaryEntryKey in OutputDictionary.Keys) {
                        // The int cast and the cast back yield the same enum key.
                        var OutputDictionaryMapKey = (int)OutputDictionaryEntryKey;
                        var OutputDictionaryEntryValue = OutputDictionary[(HealthPermissionMapEnum)OutputDictionaryMapKey];

                        // skip when the person identifier is blank, or when both the permission identifier and title are blank
                        if (string.IsNullOrEmpty(OutputDictionaryEntryValue.PersonsExternalDbID) ||
                            (string.IsNullOrEmpty(OutputDictionaryEntryValue.ExternalDbID) && string.IsNullOrEmpty(OutputDictionaryEntryValue.PermissionTitle))
                            )
                            continue;

                        // For example, a row with PersonsExternalDbID set and only PermissionTitle
                        // filled passes the test. It is passed here along with its line item, and
                        // TheRealDeal chooses between preview and commit.
                        GeneralImports.ImportHealthPermission(OutputDictionaryEntryValue, LineItem
                            , TheRealDeal
                            );

                        ColumnsThatWereImported[(HealthPermissionMapEnum)OutputDictionaryMapKey] = OutputDictionaryEntryValue;
                    }
                } catch (Exception ComponentImportException) {
                    // Any exception while handling the row, from deserializing through importing,
                    // is saved as an unresolved exception action with the message and stack trace
                    // in HTML, after which the next row is processed.
                    var ActionItem = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    ActionItem.ActionTaken = String.Format("<h2>An EXCEPTION occurred while processing this row: {0}</h2><small>{1}</small>", ComponentImportException.Message, ComponentImportException.StackTrace);
                    ActionItem.Resolved = false;
                    ActionItem.Exception = true;
                    ImportLogLineItemAction.App.Update(ActionItem);
                }
            }

            return Results;
        }

        #region Special Transformation Section
        /* 
         * Hook for transforming starred template headers.
         * No transformations are defined, so it returns an empty dictionary.
         */
        public static ParameterDictionary Transform(string Key, string Value, string OriginalColumnName, ParameterDictionary RowData) {
            var OutputDictionary = new ParameterDictionary();
            return OutputDictionary;
        }
        #endregion

        #region Excel Template Download Support
        /// <summary>
        /// Template headers are the finder's public property names, read by reflection.
        /// </summary>
        public static List<string> GetAllMappedColumns() {
            // the mapped columns are the property names of the Finder object, found by reflection
            var OutputList = typeof(Galsanex.Platform.Application.HealthPermission.App.Finder).GetProperties().Select(x => x.Name).ToList();
            return OutputList;
        }

        public static string GetStarterFileCSV() {
            var Headers = GetAllMappedColumns();
            // Headers starting with "*" become the first key Transform returns for them, and the
            // rest are kept as they are. The result is a single CSV header line.
            var Line = Headers.Select(x => x.StartsWith("*") ? Transform(x, "", "YourKey", null).Keys.FirstOrDefault().ToString() : x);
            var OutputCSV = CSV.MakeLine(Line.ToArray());
            return OutputCSV;
        }

        public static byte[] GetStarterFileExcel() {
            var Headers = GetAllMappedColumns();
            var Line = Headers.Select(x => x.StartsWith("*") ? Transform(x, "", "YourKey", null).Keys.FirstOrDefault().ToString() : x);
            // Puts the same headers in the header row of a workbook named
            // "HealthPermission_Import.xlsx" and returns it as bytes.
            var OutputSpreadsheet = SimpleExcelCreator.CreateWithHeaders("HealthPermission_Import.xlsx", Line.ToArray());
            return OutputSpreadsheet;
        }

        #endregion
    }

}
