/*
 * Imports employee rows from an uploaded modern Excel file that has already been stored as
 * import-log line items, either as a preview or as a real commit. UploadFile is the entry point
 * and picks a mode from Confirmed. DoImport then walks the stored rows in RowNumber order. Each
 * row's JSON is turned into an Employee.App.FindEmployee, and any metadata_ columns are attached
 * to it. The finder is handed to GeneralImports.ReconcileEmployee, and each outcome or exception
 * is recorded as ImportLogLineItemAction records on the line item. The column list of FindEmployee
 * is also used to build starter CSV and Excel templates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data.SqlClient;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin;
using System.Linq.Expressions;
using System.Diagnostics;
using System.IO.Compression;
using Galsanex.Common.Lib.Serialization.BaseClasses;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Common.Excel.Lib;
using System.Reflection;
using Validation = Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Stateless apart from the read-only EmployeesFieldMap, which the static constructor fills
    /// before any member runs.
    /// </summary>
    public static class EmployeeReconcile
    {
        public const string OutsideSystemName = "BASIC";


        /// <summary>
        /// Stores the file under the caller-supplied ImportLogID and, only if that succeeds, runs
        /// the committing import straight away with no preview step.
        /// </summary>
        public static Validation.ValidationResultCollection UploadFileAndRun(System.Web.HttpPostedFile ImportFile, Guid ImportLogID, bool? Enroll, Guid? TermID)
        {
            var result = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, Galsanex.Platform.Application.ImportType.App.Predefined.EmployeeReconcile, ImportLogID);
            if (!result.WasSuccessful)
                return result;

            // Passing Confirmed as true sends control straight to DoImport in commit mode, so
            // ImportFile is not read again here.
            return UploadFile(ImportFile, ImportLogID, true);
        }

        /// <summary>
        /// Confirmed picks one of three modes. False discards a pending import log. True commits an
        /// existing log and requires ImportLogID. Null stores a new upload and runs a preview.
        /// </summary>
        public static Validation.ValidationResultCollection UploadFile(HttpPostedFile ImportFile, Guid? ImportLogID, bool? Confirmed)
        {
            if (Confirmed == false)
            {
                // A cancel with no log ID has nothing to delete and still reports success.
                if (ImportLogID != null)
                {
                    return ImportLog.App.Delete(ImportLogID.Value);
                }

                return Validation.ValidationResultCollection.Success;
            }

            if (Confirmed == true)
            {
                //This is a response from our test of the uploaded file
                return DoImport(ImportLogID.Value, true);
            }


            // No ID is passed here, so the helper's returned Data dictionary is where the new
            // ImportLogID comes from.
            var result = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, Galsanex.Platform.Application.ImportType.App.Predefined.EmployeeReconcile);
            if (result.WasSuccessful)
            {
                var importLog = result.Data as ParameterDictionary;
                var outputID = importLog.GetValueOr("ImportLogID", default(Guid?));

                // Preview pass (TheRealDeal false). Its results are merged into the upload result
                // so the caller sees both.
                result += DoImport(outputID.Value, false);
            }

            return result;
        }

        /// <summary>
        /// Commits a previously previewed log. It is the same as UploadFile with no file and
        /// Confirmed true.
        /// </summary>
        public static Validation.ValidationResultCollection CommitChanges(Guid ImportLogID)
        {
            return UploadFile(null, ImportLogID, true);
        }

        /// <summary>
        /// Runs every line item of the log through the field map and reconciliation. It returns
        /// Success unless an earlier step fails, because per-row outcomes are stored as line-item
        /// actions rather than in the returned collection.
        /// </summary>
        private static Validation.ValidationResultCollection DoImport(Guid ImportLogID, bool TheRealDeal)
        {
            var result = Validation.ValidationResultCollection.Success;

            var importLog = ImportLog.App.Get(ImportLogID);

            var paged = ImportLogLineItem.App.GetByImportLogID(importLog.ImportLogID);
            // Rows are processed in ascending RowNumber order.
            paged.PagedData = paged.PagedData.OrderBy<ImportLogLineItem.Full, int>(x => x.RowNumber).ToList();

            var RowNumber = 0;  //for progress so we display it better   we can't actually trust that the rownumbers are set linearly from beginning to end.  Let's not tempt fate until we can do that.
            var start = DateTime.Now;

            var serializer = new FrameworkJavascriptSerializer();

            foreach (var item in paged)
            {
                // Progress is reported before the counter is bumped, so the first call reports 0
                // of paged.Count done.
                ImportHelper.PutProgress(start, paged.Count, RowNumber);
                RowNumber++;

                // Each row has its own try block, so one failing row is recorded and the loop
                // moves on to the next.
                try
                {
                    //clear out the previous actions
                    var actions = ImportLogLineItemAction.App.GetByImportLogLineItemID(item.ImportLogLineItemID);
                    // Earlier actions are removed first, so running a preview and then a commit
                    // leaves only the latest pass's actions on the row.
                    foreach (var act in actions)
                        ImportLogLineItemAction.App.Delete(act.ImportLogLineItemActionID);

                    var row = serializer.Deserialize<ParameterDictionary>(item.RowData);
                    // Column lookups below use the lower-cased copy, so header case in the
                    // spreadsheet does not matter for matching.
                    var rowLower = ParameterDictionary.ToLowerCase(row);

                    var mapped = new Dictionary<EmployeeMapEnum, Employee.App.FindEmployee>();
                    var transformed = new Dictionary<EmployeeMapEnum, Employee.App.FindEmployee>();
                    // EmployeeMapEnum has a single member, so this loop builds exactly one finder
                    // per row.
                    foreach (EmployeeMapEnum mapEnum in Enum.GetValues(typeof(EmployeeMapEnum)))
                    {
                        var finder = new Galsanex.Platform.Application.Employee.App.FindEmployee();

                        var fieldMap = EmployeesFieldMap[mapEnum];

                        foreach (var specifiedImportKey in fieldMap.Keys)
                        {
                            // A "*" key copies the whole lower-cased row onto the finder at once,
                            // instead of mapping one column to one property.
                            if (specifiedImportKey == "*")
                            {
                                //I do it this way so that we don't mind nulls piling up if we care to do so.
                                finder.ApplyDictionary(rowLower);
                            }
                            else
                            {
                                var importLower = specifiedImportKey.ToLower();
                                var rowDataObject = rowLower.GetValueOr(importLower, default(object));
                                var rowDataValue = Convert.ToString(rowDataObject);
                                // The literal "Not Entered" is treated as a blank cell.
                                if (rowDataValue == "Not Entered")
                                    rowDataValue = "";

                                var mapProperty = fieldMap[specifiedImportKey];
                                finder.SetValue(mapProperty, rowDataValue);
                            }
                        }


                        //A silly convention thing that we use for JSON and metadata.  JSON in Excel is just sad.  We use a metadata_ prefix
                        //Gotta do it here or it gets "fixed" and the metadata extra gets crushed.

                        var metadata = new Dictionary<string, string>();
                        var PREFIX = "metadata_";
                        // Only the Employee mapping collects metadata_ columns. For any other map
                        // value the dictionary stays empty.
                        foreach (string key in rowLower.Keys)
                        {
                            if (key.ToLower().StartsWith(PREFIX) && mapEnum == EmployeeMapEnum.Employee)        //We really only want to apply JsonData and MetaData to the 'Employee' and not qualifiers
                            {
                                //Grab the properly cased key
                                var metadataKey = row.Keys.Where(x => x.ToLower() == key.ToLower()).FirstOrDefault().Substring(PREFIX.Length);

                                //Extract the value.
                                var metadataValue = Convert.ToString(rowLower[key]);

                                //Throw it into the jsonData mashup.
                                if (!string.IsNullOrEmpty(metadataKey) && !string.IsNullOrEmpty(metadataValue))
                                {
                                    metadata[metadataKey] = metadataValue;
                                }
                            }
                        }

                        //We overwrite the MetaData of the Employee so that we remove any of the implicit MetaData values from the Qualifiers
                        finder.MetaData = metadata;

                        transformed[mapEnum] = finder;
                    }


                    foreach (EmployeeMapEnum mapKey in transformed.Keys)
                    {
                        var mapN = (int)mapKey;
                        var theMapping = transformed[(EmployeeMapEnum)mapN];

                        // A finder with no first name, last name, ExternalDbID or
                        // PersonsExternalDbID is skipped without any action being recorded.
                        if ((string.IsNullOrEmpty(theMapping.Firstname) &&
                                                        string.IsNullOrEmpty(theMapping.Lastname) &&
                                                        string.IsNullOrEmpty(theMapping.ExternalDbID) &&
                                                        string.IsNullOrEmpty(theMapping.PersonsExternalDbID)))
                        {
                            continue;           //no reason to process.
                        }

                        // TheRealDeal is passed through, so the same reconciliation call serves
                        // both preview and commit.
                        GeneralImports.ReconcileEmployee(theMapping, item, TheRealDeal);

                        mapped[(EmployeeMapEnum)mapN] = theMapping;

                    }       //next EmployeeMap
                }
                catch (Exception exc)
                {
                    // The failure is stored as an unresolved exception action, with the message
                    // and stack trace HTML-encoded for display.
                    var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(item.ImportLogLineItemID);
                    action.ActionTaken = $"<h2>An EXCEPTION occurred while processing this row: {HttpUtility.HtmlEncode(exc.Message)}</h2><small>{HttpUtility.HtmlEncode(exc.StackTrace)}</small>";
                    action.Resolved = false;
                    action.Exception = true;
                    ImportLogLineItemAction.App.Update(action);
                }
            }


            return result;
        }



        /// <summary>
        /// Always returns an empty dictionary, whatever the arguments.
        /// </summary>
        public static ParameterDictionary Transform(string Key, string Value, string OriginalColumnName, ParameterDictionary RowData)
        {
            var output = new ParameterDictionary();

            return output;
        }




        /// <summary>
        /// This allows us to pull a list of all the columns that are mapped so that we can create a starter Excel/CSV file for them.
        /// </summary>
        /// <returns></returns>
        public static List<string> GetAllMappedColumns()
        {
            // Starter-file headers are the public property names of FindEmployee, in the order
            // reflection returns them.
            var output = typeof(Employee.App.FindEmployee).GetProperties().Select(x => x.Name).ToList();

            return output;
        }


        public static string GetStarterFileCSV()
        {
            var list = GetAllMappedColumns();

            // Names starting with "*" would be replaced by the first key Transform returns. All
            // other names are used as they stand in a single CSV header line.
            var outputList = list.Select(x => x.StartsWith("*") ? Transform(x, "", "YourKey", null).Keys.FirstOrDefault().ToString() : x);

            var output = CSV.MakeLine(outputList.ToArray());
            return output;
        }


        public static byte[] GetStarterFileExcel()
        {
            var list = GetAllMappedColumns();
            
            var outputList = list.Select(x => x.StartsWith("*") ? Transform(x, "", "YourKey", null).Keys.FirstOrDefault().ToString() : x);

            // Produces the bytes of a workbook named Employee_Import.xlsx whose header row holds
            // the same column names as the CSV starter.
            return SimpleExcelCreator.CreateWithHeaders("Employee_Import.xlsx", outputList.ToArray());
        }




        /// <summary>
        /// Keys of EmployeesFieldMap. DoImport builds one finder per member.
        /// </summary>
        public enum EmployeeMapEnum
        {
            Employee
        }


        /// <summary>
        /// Maps each EmployeeMapEnum to the import-column-to-property map that DoImport applies.
        /// </summary>
        public static readonly Dictionary<EmployeeMapEnum, ParameterMap> EmployeesFieldMap;
        static EmployeeReconcile()
        {
            EmployeesFieldMap = new Dictionary<EmployeeMapEnum, ParameterMap>();


            // The single "*" entry makes DoImport apply the whole row through ApplyDictionary
            // instead of column by column.
            EmployeesFieldMap[EmployeeMapEnum.Employee] = new ParameterMap { {"*", "*"} };

        }


    }


}
