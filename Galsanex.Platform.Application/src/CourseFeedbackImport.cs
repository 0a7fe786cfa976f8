using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Excel.Lib;

namespace Galsanex.Platform.Application {
    public class CourseFeedbackImport {
		/// <summary>
		/// DoImport builds one Finder per value of this enum for every row.
		/// </summary>
		public enum CourseFeedbackMapEnum {

			CourseFeedabck
		}

		
		/// <summary>
		/// The "*" key applies every column of a row onto Finder, matching columns to properties by
		/// name.
		/// </summary>
		public static readonly Dictionary<CourseFeedbackMapEnum, ParameterMap> CourseFeedbackImportFieldMap = new Dictionary<CourseFeedbackMapEnum, ParameterMap>() {
			{ CourseFeedbackMapEnum.CourseFeedabck, new ParameterMap{ { "*", "*" } } }
		};

		public class Finder {
			public System.Guid CourseID { get; set; }
			public System.Guid StudentID { get; set; }
			public System.Guid FeedbackReceiverID { get; set; }
			public System.Guid FeedbackProviderID { get; set; }
			public string CourseTitle { get; set; }
			public string StudentFullName { get; set; }
			public string CourseAssessment { get; set; }
			public string ReflectionPrompt { get; set; }
			public string ReflectionResponse { get; set; }
			public string TeacherNarrative { get; set; }
		}


		/// <summary>
		/// Starts the party
		/// </summary>
		/// <param name="ImportFile"></param>
		/// <returns></returns>
		public static ValidationResultCollection UploadFileAndRun(System.Web.HttpPostedFile ImportFile, Guid ImportLogID) {

			// The file is staged into the caller's import log first. If staging fails, nothing is
			// imported.
			ValidationResultCollection rslt = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, ImportType.App.Predefined.CourseFeedbackImport, ImportLogID);
			if (!rslt.WasSuccessful)
				return rslt;
			return UploadFile(ImportFile, ImportLogID, true);
		}
		/// <summary>
		/// Confirmed false deletes the staged log, true runs the import against an existing log (so
		/// ImportLogID must be set), and null stages a new file and runs with TheRealDeal set to
		/// false.
		/// </summary>
		public static ValidationResultCollection UploadFile(System.Web.HttpPostedFile ImportFile, Guid? ImportLogID, bool? Confirmed) {
			//Their answer was No
			if (Confirmed == false) {
				if (ImportLogID != null)
					return ImportLog.App.Delete(ImportLogID.Value);
				else
					return ValidationResultCollection.Success;
			}


			//If they answered Yes, we already have an import log id
			if (Confirmed == true) {
				//We shouldn't need to do anything here at all, so just do our actual import.
				return DoImport(ImportLogID.Value, true);
			}

			//We have an undefined answer. We should upload a fresh new file
			ValidationResultCollection rslt = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, ImportType.App.Predefined.CourseFeedbackImport);
			if (rslt.WasSuccessful) {

				ParameterDictionary d = rslt.Data as ParameterDictionary;
				var import_log_id = d.GetValueOr(nameof(ImportLogID), default(Guid?));

				//Now do an actual import
				rslt += DoImport(import_log_id.Value, false);

			}


			return rslt;
		}

		public static ValidationResultCollection CommitChanges(Guid ImportLogID) {
			return UploadFile(null, ImportLogID, true);
		}







		private static ValidationResultCollection DoImport(Guid ImportLogID, bool TheRealDeal) {
			ValidationResultCollection rslt = ValidationResultCollection.Success;

			var log = ImportLog.App.Get(ImportLogID);
			var rows = ImportLogLineItem.App.GetByImportLogID(log.ImportLogID);
			// Rows are sorted by RowNumber so that processing and progress follow the sheet order.
			rows.PagedData = rows.PagedData.OrderBy(x => x.RowNumber).ToList();

			int i = 0;
			DateTime prog_date = DateTime.Now;

			FrameworkJavascriptSerializer json = new FrameworkJavascriptSerializer();


			foreach (var row in rows) {

				// Progress is reported before the increment, so i is the number of rows already
				// finished.
				ImportHelper.PutProgress(prog_date, rows.Count, i);

				//Update for display of where we are in the import


				i++;

				try {

					//Remove any previous actions for the line item
					var last_actions = ImportLogLineItemAction.App.GetByImportLogLineItemID(row.ImportLogLineItemID);
					foreach (var x in last_actions)
						ImportLogLineItemAction.App.Delete(x.ImportLogLineItemActionID);


					var all_from_excel = json.Deserialize<ParameterDictionary>(row.RowData);
					// Keys are lowercased so that column matching ignores the header's case.
					var all_from_excel_lower = ParameterDictionary.ToLowerCase(all_from_excel);


					var finders = new Dictionary<CourseFeedbackMapEnum, Finder>();
					var mapped = new Dictionary<CourseFeedbackMapEnum, Finder>();

					foreach (var map in Enum.GetValues(typeof(CourseFeedbackMapEnum))) {

						//Create a finder
						Finder f = new Finder { };


						//Get the import map
						var import_map = CourseFeedbackImportFieldMap[(CourseFeedbackMapEnum)map];

						//Loop through our import map
						foreach (var col in import_map.Keys) {
							//This is a blanket
							if (col == "*") {
								f.ApplyDictionary(all_from_excel_lower);
							} else {
								var lower_case_name = col.ToLower();
								var val = all_from_excel_lower.GetValueOr(lower_case_name, default(object));
								string val_as_string = Convert.ToString(val);
								// "Not Entered" is treated as blank, but only for columns mapped
								// by name, not for the "*" mapping.
								if (val_as_string == "Not Entered")
									val_as_string = "";

								string field = import_map[col];

								f.SetValue(field, val_as_string);
							}
						}

						//Add it to our list of it
						mapped[(CourseFeedbackMapEnum)map] = f;

					}


					
					foreach (var col in mapped.Keys) {
						int main_col = (int)col;

						//Get this mapping
						var f = mapped[(CourseFeedbackMapEnum)main_col];

						

						//Set to the follow up value
						finders[(CourseFeedbackMapEnum)main_col] = f;
					}



				} catch (Exception ex) {
					// A failing row is logged as an unresolved exception action, and the loop
					// moves on to the next row.
					var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(row.ImportLogLineItemID);
					action.ActionTaken = $"<h2>An EXCEPTION occurred while processing this row: {ex.Message}</h2>";
					action.Resolved = false;
					action.Exception = true;


					var result = ImportLogLineItemAction.App.Update(action);

				}

			}




			return rslt;
		}





		public static ParameterDictionary Transform(string Key, string Value, string OriginalColumnName, ParameterDictionary RowData) {
			ParameterDictionary rslt = new ParameterDictionary();



			return rslt;
		}











		/// <summary>
		/// Get a list of all the properties on the Finder
		/// </summary>
		/// <returns></returns>
		public static List<string> GetAllMappedColumns() {
			// The starter file columns are the Finder property names, so renaming a property also
			// renames the column the "*" mapping expects.
			List<string> cols = typeof(Finder).GetProperties().Select(x => x.Name).ToList();
			return cols;
		}


		/// <summary>
		/// Get a CSV
		/// </summary>
		/// <returns></returns>
		public static string GetStarterFileCSV() {
			var cols = GetAllMappedColumns();

			//Could be multiple columns. No support for that at this time in Hex. so use first. 
			var col_names = cols.Select(x => x.StartsWith("*") ? Transform(x, "", "YourKey", null).Keys.FirstOrDefault().ToString() : x);

			string line = CSV.MakeLine(col_names.ToArray());
			return line;
		}


		/// <summary>
		/// Get an Excel file
		/// </summary>
		/// <returns></returns>
		public static byte[] GetStarterFileExcel() {
			var cols = GetAllMappedColumns();

			//Could be multiple columns. No support for that at this time in Hex. so use first. 
			var col_names = cols.Select(x => x.StartsWith("*") ? Transform(x, "", "YourKey", null).Keys.FirstOrDefault().ToString() : x);

			var excel = SimpleExcelCreator.CreateWithHeaders("CourseFeedback_Import.xlsx", col_names.ToArray());
			return excel;
		}
	}
}
