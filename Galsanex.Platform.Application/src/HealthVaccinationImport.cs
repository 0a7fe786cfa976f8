#define NATIVE_ENROLLMENTS
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application
{
    public static class HealthVaccinationImport
    {
        public const string OutsideSystemName = "BASIC";

        public enum HealthVaccinationMapEnum
        {
            Vaccination
        }

        public static readonly Dictionary<HealthVaccinationMapEnum, ParameterMap> EmployeesFieldMap = new Dictionary<HealthVaccinationMapEnum, ParameterMap>()
        {
           {
              HealthVaccinationMapEnum.Vaccination, new ParameterMap()
              {
                  {"*","*"}
              }
           }
        };

        public static ValidationResultCollection UploadFileAndRun(HttpPostedFile ImportFile, Guid ImportLogID, bool? Enroll, Guid? TermID)
        {
            // first thing to do is "put" the data we've received already into the database.
            var initRes = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, ImportType.App.Predefined.HealthVaccinations, ImportLogID);
            if (!initRes.WasSuccessful)
                return initRes;

            // if there were no errors putting the data in the database, commit it.
            return UploadFile(ImportFile, ImportLogID, true);
        }

        public static ValidationResultCollection UploadFile(HttpPostedFile ImportFile, Guid? ImportLogID, bool? Confirmed)
        {
            // if (confirmed == FALSE)
            // This will cancel and roll back this transaction
            if (Confirmed == false)
            {
                // if there was a importlogID given
                if (ImportLogID != null)
                {
                    return ImportLog.App.Delete(ImportLogID.Value, true);
                }

                return ValidationResultCollection.Success;
            }

            // if (commit it) - we're all systems go for launch
            if (Confirmed == true)
            {
                // DO THE IMPORT - ALL YOU CAN EAT!!!!
                return DoImport(ImportLogID.Value, true);
            }

            // 1. Pull the modern excel file into the import log.
            var res = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, ImportType.App.Predefined.HealthVaccinations);
            {
                // The second stage of the processing that we can do - preview
                if (res.WasSuccessful)
                {
                    var data = res.Data as ParameterDictionary;
                    var importLogID = data.GetValueOr<Guid?>("ImportLogID", null);

                    // 2. Execute the rules algorithm in preview mode.
                    res += DoImport(importLogID.Value, false);
                }

                return res;
            }
        }

        public static ValidationResultCollection CommitChanges(Guid ImportLogID)
        {
            return UploadFile(null, ImportLogID, true);
        }

        static ValidationResultCollection DoImport(Guid ImportLogID, bool TheRealDeal)
        {
            var res = ValidationResultCollection.Success;

            var importLog                   = ImportLog.App.Get(ImportLogID);
            var rows                        = ImportLogLineItem.App.GetByImportLogID(importLog.ImportLogID);

            rows.PagedData                  = rows.PagedData
                                                  .OrderBy(x => x.RowNumber)
                                                  .ToList();

            int cnt                         = 0;
            DateTime start                  = DateTime.Now;
            var jsonSe                      = new Common.Admin.FrameworkJavascriptSerializer();

            foreach (var row in rows)
            {
                ImportHelper.PutProgress(start, rows.Count, cnt);
                cnt++;

                try
                {
                    var allActions  = ImportLogLineItemAction.App.GetByImportLogLineItemID(row.ImportLogLineItemID);
                    foreach (var action in allActions)
                        ImportLogLineItemAction.App.Delete(action.ImportLogLineItemActionID, true);

                    // Use the "main" data object set on the row, because this contains the transforms too.
                    var rowAsDict               = jsonSe.Deserialize<ParameterDictionary>(row.RowData);

                    // lowercase the dictionary so we're consistent on key lookups.
                    var lowerCaseDict           = ParameterDictionary.ToLowerCase(rowAsDict);

                    var importedFinders                                 = new Dictionary<HealthVaccinationMapEnum, HealthVaccination.App.Finder>();
                    var mappedFinders                                   = new Dictionary<HealthVaccinationImport.HealthVaccinationMapEnum, HealthVaccination.App.Finder>();

                    #region Load
                    foreach (var mapEnum in Enum.GetValues(typeof(HealthVaccinationMapEnum)))
                    {
                        var finder                                      = new HealthVaccination.App.Finder();
                        var map                                         = EmployeesFieldMap[(HealthVaccinationMapEnum)mapEnum];
                        foreach (var fromKey in map.Keys)
                        {
                            if (fromKey == "*")
                            {
                                finder.ApplyDictionary(lowerCaseDict);
                            }
                            else
                            {
                                var toKey                               = fromKey.ToLower();        // columns ARE NEVER case sensitive because from excel we don't know their capitalizations
                                var val                                 = lowerCaseDict.GetValueOr<object>(toKey, null);

                                // we can't add proper nulls in an excel so we have a defacto "not entered" string.
                                string vvalVal                          = Convert.ToString(val);
                                if (vvalVal == "Not Entered")
                                    vvalVal                             = "";

                                var targetKey                           = map[fromKey];
                                finder.SetValue(targetKey, vvalVal);
                            }
                        }

                        mappedFinders[(HealthVaccinationMapEnum)mapEnum]    = finder;
                    }
                    #endregion

                    #region Import
#if NATIVE_ENROLLMENTS

                    foreach (HealthVaccinationImport.HealthVaccinationMapEnum key in mappedFinders.Keys)
                    {
                        var typeTitle                                   = (int)key;
                        var finder                                      = mappedFinders[(HealthVaccinationImport.HealthVaccinationMapEnum)typeTitle];

                        // Without a person, or without a key or title for the record, there is nothing we can do
                        if (string.IsNullOrEmpty(finder.PersonsExternalDbID) || 
                            (string.IsNullOrEmpty(finder.ExternalDbID) &&
                             string.IsNullOrEmpty(finder.HealthVaccinationTitle)))
                            continue;

                        // Import the import model
                        GeneralImports.ImportHealthVaccination(finder, row, TheRealDeal);

                        importedFinders[(HealthVaccinationMapEnum)typeTitle] = finder;
                    }
#endif
                    #endregion

                }
                catch (Exception e)
                {
                    var action                              = ImportLogLineItemAction.App.NewWithImportLogLineItemID(row.ImportLogLineItemID);
                    action.ActionTaken                      = $"<h2>An EXCEPTION occurred while processing this row: {e.Message}</h2><small>{e.StackTrace}</small>";
                    action.Resolved                         = false;
                    action.Exception                        = true;

                    ImportLogLineItemAction.App.Update(action);
                }
            }

            return res;
        }

        public static ParameterDictionary Transform(string Key, string Value, string OriginalColumnName, ParameterDictionary RowData)
        {
            var ret = new ParameterDictionary();

            return ret;
        }
        
        public static List<string> GetAllMappedColumns()
        {
            var ret                                     = typeof(HealthVaccination.App.Finder).GetProperties().Select(x => x.Name).ToList();
            return ret;
        }

        public static string GetStarterFileCSV()
        {
            var mapped                                  = GetAllMappedColumns();
            var asString                                = mapped.Select(x => x.StartsWith("*") ? Transform(x, "", "YourKey", null).Keys.FirstOrDefault().ToString() : x);

            var template                                = Common.Lib.Serialization.BaseClasses.ValueSeparated<Common.Lib.Serialization.CSV>.MakeLine(asString.ToArray());
            return template;
        }

        public static byte[] GetStarterFileExcel()
        {
            var mapped                                  = GetAllMappedColumns();
            var asString                                = mapped.Select(x => x.StartsWith("*") ? Transform(x, "", "YourKey", null).Keys.FirstOrDefault().ToString() : x);
            
            var ret                                     = Galsanex.Common.Excel.Lib.SimpleExcelCreator.CreateWithHeaders("HealthVaccination_Import.xlsx", asString.ToArray());
            return ret;
        }
    }
}
