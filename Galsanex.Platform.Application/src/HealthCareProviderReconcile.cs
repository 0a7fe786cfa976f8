/*
 * Imports health care provider rows from an uploaded Excel file stored in an import log, either as
 * a dry run or as a commit. UploadFile picks the step from Confirmed. DoImport reads the log's
 * line items in row order, turns each row into a HealthCareProvider finder through
 * EmployeesFieldMap, and passes qualifying finders to GeneralImports.ReconcileHealthCareProvider.
 * The other methods build a starter file whose header row lists the finder's property names.
 */
using System;
using System.Collections.Generic;
using System.Transactions;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Common.Lib.Serialization.BaseClasses;
using Galsanex.Common.Lib.Application;
using System.Linq;
using Galsanex.Common.Excel.Lib;

namespace Galsanex.Platform.Application
{
	public static class HealthCareProviderReconcile
	{
		public static readonly Dictionary<HealthCareProviderMapEnum, ParameterMap> EmployeesFieldMap;
		public enum HealthCareProviderMapEnum { Provider };
		public const string OutsideSystemName = "BASIC";
		static HealthCareProviderReconcile()
		{
			var m = new Dictionary<HealthCareProviderMapEnum, ParameterMap>();
			m[HealthCareProviderMapEnum.Provider] = new ParameterMap();
			// The "*" entry makes DoImport apply the whole lower-cased row to the finder instead
			// of copying single columns.
			m[HealthCareProviderMapEnum.Provider].Add("*", "*");
			
			EmployeesFieldMap = m;
		}
		/// <summary>
		/// Stores the file in the caller's import log and commits it with no preview; storage
		/// errors are returned without importing.
		/// </summary>
		public static ValidationResultCollection UploadFileAndRun(HttpPostedFile ImportFile, Guid ImportLogID, bool? Enroll, Guid? TermID)
		{
			var results = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, ImportType.App.Predefined.HealthCareProviders, ImportLogID);
			if (!results.WasSuccessful) return results;
			return UploadFile(ImportFile, ImportLogID, Confirmed : true);
		}
		/// <summary>
		/// A false Confirmed deletes the import log if one is given, true commits the rows already
		/// in ImportLogID, and null stores ImportFile in a new log and runs a dry run over it.
		/// </summary>
		public static ValidationResultCollection UploadFile(HttpPostedFile ImportFile, Guid? ImportLogID, bool? Confirmed)
		{
			if (Confirmed == false)
			{
				//delete the file if necessary			
				if (ImportLogID.HasValue) return ImportLog.App.Delete(ImportLogID.Value, Confirmed : true);
				return ValidationResultCollection.Success;
			}
			else if (Confirmed == true)
			{
				return DoImport(ImportLogID.Value, TheRealDeal : true);
			}
			else
			{
				var results = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, ImportType.App.Predefined.HealthCareProviders);
				if (results.WasSuccessful)
				{
					var newdata = results.Data as ParameterDictionary;
					var newImportLogID = newdata.GetValueOr<Guid?>("ImportLogID", null).Value;
					results += DoImport(newImportLogID, TheRealDeal : false);
				}
				return results;	
			}
		}
		public static ValidationResultCollection CommitChanges(Guid ImportLogID)
		{
			return UploadFile(null, ImportLogID, Confirmed: true);
		}
		/// <summary>
		/// TheRealDeal goes through to the reconcile call, so preview and commit share this code;
		/// row failures become line item actions and the returned collection stays Success.
		/// </summary>
		private static ValidationResultCollection DoImport(Guid ImportLogID, bool TheRealDeal)
		{
			var results = ValidationResultCollection.Success;
			var importlog = ImportLog.App.Get(ImportLogID);
			var rows = ImportLogLineItem.App.GetByImportLogID(importlog.ImportLogID, null);
			rows.PagedData = rows.PagedData.OrderBy(x => x.RowNumber).ToList();

			int i = 0;
			var stopwatch = DateTime.Now;
			var ser = new FrameworkJavascriptSerializer();
			foreach (var rec in rows)
			{
				// Called before i is incremented, so it reports finished rows: on the third row it
				// passes 2.
				ImportHelper.PutProgress(stopwatch, rows.Count, i);
				i++;
				try
				{
					var oldactions = ImportLogLineItemAction.App.GetByImportLogLineItemID(rec.ImportLogLineItemID, null);
					// Clears actions from an earlier pass over this row, so a preview followed by
					// a commit leaves only the commit's actions.
					foreach (var act in oldactions) ImportLogLineItemAction.App.Delete(act.ImportLogLineItemActionID, Confirmed : true);

					var parms = ser.Deserialize<ParameterDictionary>(rec.RowData);
					var parmsLC = ParameterDictionary.ToLowerCase(parms);
					//break out the data in the import
					var dicts = new Dictionary<HealthCareProviderMapEnum, HealthCareProvider.App.Finder>();
					var passing = new Dictionary<HealthCareProviderMapEnum, HealthCareProvider.App.Finder>();
					foreach (var idx in Enum.GetValues(typeof(HealthCareProviderMapEnum)))
					{
						var finder = new HealthCareProvider.App.Finder();
						var map = EmployeesFieldMap[(HealthCareProviderMapEnum)idx];
						foreach (var key in map.Keys)
						{
							if (key == "*")
							{
								finder.ApplyDictionary(parmsLC);
							}
							else
							{
								var rowkey = key.ToLower();
								var value = parmsLC.GetValueOr<object>(rowkey, null);
								var strvalue = Convert.ToString(value);
								// A cell reading exactly "Not Entered" becomes an empty string.
								if (strvalue == "Not Entered") strvalue = "";
								var finderKey = map[key];
								finder.SetValue(finderKey, strvalue);
								
							}
						}
						passing[(HealthCareProviderMapEnum)idx] = finder;
					}

					foreach (var idx in passing.Keys)
					{
						var intidx = (int)idx;
						var finder = passing[(HealthCareProviderMapEnum)intidx];
						// A finder is reconciled only when it has PersonsExternalDbID and at least
						// one of ExternalDbID or Name; other rows are skipped without an action.
						if (string.IsNullOrEmpty(finder.PersonsExternalDbID)) continue;
						if (string.IsNullOrEmpty(finder.ExternalDbID) && string.IsNullOrEmpty(finder.Name)) continue;
						GeneralImports.ReconcileHealthCareProvider(finder, rec, TheRealDeal);
						dicts[(HealthCareProviderMapEnum)intidx] = finder;
					}
				}
				catch (Exception ex)
				{
					// The exception is saved as an unresolved exception action with its message
					// and stack trace, and the loop continues with the next row.
					var lia = ImportLogLineItemAction.App.NewWithImportLogLineItemID(rec.ImportLogLineItemID);
					lia.ActionTaken = $"<h2>An EXCEPTION occurred while processing this row: {ex.Message}</h2><small>{ex.StackTrace}</small>";
					lia.Resolved = false;
					lia.Exception = true;
					ImportLogLineItemAction.App.Update(lia);
				}
				
			}
			return results;
		}
		
		public static ParameterDictionary Transform(string Key, string Value, string OriginalColumnName, ParameterDictionary RowData)
		{
			var returnValue = new ParameterDictionary();
			return returnValue;
		}
		public static List<string> GetAllMappedColumns()
		{
			// Each public property name of the finder becomes a column.
			var properties = typeof(HealthCareProvider.App.Finder).GetProperties();
			List<string> fields = properties.Select(x => x.Name).ToList();
			return fields;
		}
		public static string GetStarterFileCSV()
		{
			var cols = HealthCareProviderReconcile.GetAllMappedColumns();
			var realCols = cols.Select(x =>
			{
				// Names without a leading "*" are used unchanged; others are replaced by the first
				// key that Transform returns for them.
				if (x.StartsWith("*") == false) return x;
				return Transform(x, "", "YourKey", null).Keys.FirstOrDefault().ToString();


			});
			string str = ValueSeparated<CSV>.MakeLine(realCols.ToArray());
			return str;
		}
		public static byte[] GetStarterFileExcel()
		{
			
			var cols = HealthCareProviderReconcile.GetAllMappedColumns();
			var realCols = cols.Select(x =>
			{
				if (x.StartsWith("*") == false) return x;

				return Transform(x, "", "YourKey", null).Keys.FirstOrDefault().ToString();
			});
			var bytes = SimpleExcelCreator.CreateWithHeaders("HealthCondition_Import.xlsx", realCols.ToArray());
			return bytes;
		}
	}
}
