/*
 * Stages uploaded import files in an import log so they can be processed later. An .xlsx upload
 * becomes one line item per non-blank sheet row, and an .ics upload becomes one line item per
 * VEVENT block; each line item holds that row's fields serialized as a dictionary. Both paths
 * first check the upload, then save an ImportLog carrying the raw bytes so line items can
 * reference its ID, then walk the rows while writing progress text. At the end they either return
 * the log ID in the results' Data or delete the log. ConvertWithTypeCheck and PutProgress support
 * that later processing.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Web;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	public static class ImportHelper
	{
		/// <summary>
		/// True only when there is a current HTTP request, it is local, and the server's local hour
		/// is 6 through 18: 05:59 gives false, 18:59 gives true, 19:00 gives false.
		/// </summary>
		public static bool DuringBusinessHours
		{
			get
			{
				if (HttpContext.Current == null || !HttpContext.Current.Request.IsLocal)
					return false;
				else
				{
					DateTime now = DateTime.Now;
					return now.Hour > 5 && now.Hour < 19;
				}
			}
		}

		public static ValidationResultCollection PutModernExcelFileIntoImportLog(HttpPostedFile ImportFile, ImportType type)
		{
			// Passing null keeps whatever ID New() assigns to the log.
			return PutModernExcelFileIntoImportLog(ImportFile, type, null);
		}

		public static ValidationResultCollection PutModernExcelFileIntoImportLog(HttpPostedFile ImportFile, ImportType type, Guid? ImportLogID)
		{
			ValidationResultCollection results = ValidationResultCollection.Success;

			if (ImportFile == null)
			{
				results.AddResult(ValidationResult.Exception("ImportFile", "Please provide an import file."));
				return results;
			}

			// The name is lowercased only for the extension check, so "Data.XLSX" passes;
			// Log.Filename keeps the name as uploaded.
			string Filename = ImportFile.FileName.ToLower();
			string Extension = System.IO.Path.GetExtension(Filename);
			if (Extension != ".xlsx")
			{
				results.AddResult(ValidationResult.Exception("ImportFile", "The file import file must be an Excel 2007 and higher file (.xlsx file)"));
				return results;
			}

			// With that out of the way, get our data.
			byte[] DataData = WebHelper.GetFileData(ImportFile);

			ImportLog Log = GalsanexCrudApplicationLogicBase<ImportLog, tw_ImportLog, ImportLog.Full, ImportLog.App>.New();
			Log.ImportTypeID = type.ImportTypeID;
			Log.UserID = PermissionHelper.CurrentUserID.Value;
			Log.Filename = ImportFile.FileName;
			Log.ImportedOn = DateTime.UtcNow;
			Log.OriginalData = new System.Data.Linq.Binary(DataData);
			// A caller-supplied ID replaces the generated one, so the caller can know the log's ID
			// before this returns.
			if (ImportLogID.HasValue)
				Log.ImportLogID = ImportLogID.Value;

			// The log must be saved before any rows are read, because every line item is created
			// with Log.ImportLogID.
			results += ImportLog.App.Update(Log);

			DataTable data = null;

			try
			{
				data = LantaDex.ExcelHelper.GetExcelFile(DataData, true);
			}
			catch (Exception ex)
			{
				// A parse failure returns right away with the exception message appended to a
				// format hint.
				results.AddResult("", $"There was an issue loading the Excel file: {ex.Message}<br/>This can be caused by columns which have an incorrect format (Dates that aren't dates, non-Date columns marked as Dates) or other issues.");
				return results;
			}

			FrameworkJavascriptSerializer serializer = new FrameworkJavascriptSerializer();
			// RowNumber counts data rows from 1 in table order.
			int CurrentRow = 1;
			var Communication = ValidationResultCollection.Success;

			foreach (DataRow row in data.Rows)
			{
				WriteProgressMessage("Loading excel file for Processing<br/>Row {0} of {1}", CurrentRow.ToString(), data.Rows.Count.ToString());

				ImportLogLineItem Line = ImportLogLineItem.App.NewWithImportLogID(Log.ImportLogID);
				Line.ImportResultTypeID = ImportResultType.App.Predefined.Success.ImportResultTypeID;
				bool HasInfo = false;
				var ParameterDictionary = new ParameterDictionary();
				foreach (DataColumn col in data.Columns)
				{
					// Every cell is stored as a string, and a DBNull cell becomes an empty string.
					var StringColumn = Convert.ToString(row[col]);
					ParameterDictionary[col.ColumnName] = StringColumn;
					if (!string.IsNullOrEmpty(StringColumn))
						HasInfo = true;
				}
				Line.RowData = serializer.Serialize(ParameterDictionary);
				Line.RowNumber = CurrentRow;
				// Rows whose cells are all empty are not saved, but they still use up a row
				// number, so numbers keep matching the row's position in the sheet.
				if (HasInfo)
					Communication += ImportLogLineItem.App.Update(Line);

				GeneralImports.RestIfNecessary();
				CurrentRow++;
			}

			// This branch depends only on the outcome of the log save; line-item save results
			// gather separately in Communication.
			if (results.WasSuccessful)
			{
				var data2 = new ParameterDictionary();
				data2["ImportLogID"] = Log.ImportLogID;
				results.Data = data2;
			}
			else
				ImportLog.App.Delete(Log.ImportLogID, true);

			return results;
		}

		public static ValidationResultCollection PutICSFileIntoImportLog(HttpPostedFile ImportFile, string CutoffDate, ImportType type)
		{
			return PutICSFileIntoImportLog(ImportFile, type, CutoffDate, null);
		}

		public static ValidationResultCollection PutICSFileIntoImportLog(HttpPostedFile ImportFile, ImportType type, string CutoffDate, Guid? ImportLogID)
		{
			ValidationResultCollection results = ValidationResultCollection.Success;

			if (ImportFile == null)
			{
				results.AddResult(ValidationResult.Exception("ImportFile", "Please provide an import file."));
				return results;
			}

			string Filename = ImportFile.FileName.ToLower();
			string Extension = System.IO.Path.GetExtension(Filename);
			if (Extension != ".ics")
			{
				results.AddResult(ValidationResult.Exception("ImportFile", "The file import file must be an .ICS file (Version 2.0).  The file also must be UTF-8 encoding."));
				return results;
			}

			var CutoffDateParse = CutoffDate.ToDateTimeNullable();
			// When the cutoff text yields no date, Cutoff stays at MinValue and no event is
			// filtered out by date.
			DateTime Cutoff = CutoffDateParse.HasValue ? ClientSettingsHelper.NormalizeFromClientTimezone(CutoffDateParse.Value) : DateTime.MinValue;

			// With that out of the way, get our data.
			byte[] DataData = WebHelper.GetFileData(ImportFile);

			ImportLog Log = GalsanexCrudApplicationLogicBase<ImportLog, tw_ImportLog, ImportLog.Full, ImportLog.App>.New();
			Log.ImportTypeID = type.ImportTypeID;
			Log.UserID = PermissionHelper.CurrentUserID.Value;
			Log.Filename = ImportFile.FileName;
			Log.ImportedOn = DateTime.UtcNow;
			Log.OriginalData = new System.Data.Linq.Binary(DataData);
			if (ImportLogID.HasValue)
				Log.ImportLogID = ImportLogID.Value;

			results += ImportLog.App.Update(Log);

			string IcsFile = Encoding.UTF8.GetString(DataData);
			// CRLF is normalized to LF, and blank lines are dropped before the scan.
			var lines = IcsFile.Replace("\r\n", "\n").Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);

			FrameworkJavascriptSerializer serializer = new FrameworkJavascriptSerializer();
			// ICS row numbers start at 0, unlike the Excel path.
			int CurrentRow = 0;
			var Communication = ValidationResultCollection.Success;
			ParameterDictionary ParameterDictionary = null;
			// A simple state machine: outside an event, only BEGIN:VEVENT matters; inside one,
			// fields collect until END:VEVENT. ExcludeFromImport and HasCustomTime are per-event
			// flags and are reset there.
			bool InEvent = false;
			bool ExcludeFromImport = false;
			bool HasCustomTime = false;

			foreach (var line in lines)
			{
				if (!InEvent)
				{
					if (line.StartsWith("BEGIN:VEVENT"))
					{
						InEvent = true;
						ParameterDictionary = new ParameterDictionary();
						WriteProgressMessage("Loading excel file for Processing<br/>Row {0} of Unknown Number of Rows", CurrentRow.ToString());
					}
					continue;
				}

				if (line.StartsWith("END:VEVENT"))
				{
					// IsRecur is set when any DTSTART or DTEND line in the event carried
					// parameters, such as a TZID.
					if (HasCustomTime)
						ParameterDictionary["IsRecur"] = true;

					InEvent = false;
					HasCustomTime = false;
					// An excluded event is skipped without writing a line item and without
					// advancing CurrentRow.
					if (ExcludeFromImport)
					{
						ExcludeFromImport = false;
						continue;
					}

					ImportLogLineItem Line = ImportLogLineItem.App.NewWithImportLogID(Log.ImportLogID);
					Line.ImportResultTypeID = ImportResultType.App.Predefined.Success.ImportResultTypeID;
					Line.RowData = serializer.Serialize(ParameterDictionary);
					Line.RowNumber = CurrentRow;
					Communication += ImportLogLineItem.App.Update(Line);

					GeneralImports.RestIfNecessary();
					CurrentRow++;
				}
				else if (line.StartsWith("DTSTART"))
				{
					// The all-day date form is stored as-is and is never checked against the
					// cutoff.
					bool JustDate = line.StartsWith("DTSTART;VALUE=DATE:");
					if (JustDate)
					{
						ParameterDictionary["Begin"] = line.Replace("DTSTART;VALUE=DATE:", "");
						ParameterDictionary["AllDay"] = true;
					}
					else
					{
						// For example, "DTSTART;TZID=X:20200402T171700" becomes
						// "TZID=X:20200402T171700", and the text after the first colon leaves
						// "20200402T171700" with HasCustomTime set. "DTSTART:20200402T171700Z"
						// becomes "20200402T171700Z" and has no colon.
						string RealDate = line.Replace("DTSTART:", "").Replace("DTSTART;", "");
						if (RealDate != null && RealDate.Contains(":"))
						{
							RealDate = RealDate.Substring(RealDate.IndexOf(":") + 1);
							HasCustomTime = true;
						}

						try
						{
							// Outlook Format: 20200402T171700Z
							string format = "yyyyMMddTHHmmss";
							IFormatProvider culture = new System.Globalization.CultureInfo("en-US", true);
							// The Z is stripped and the result is marked UTC, including values
							// that had a TZID parameter. It is then compared with Cutoff, which
							// was normalized from the client timezone.
							var FinalDate = DateTime.ParseExact(RealDate.Replace("Z", ""), format, culture);
							FinalDate = DateTime.SpecifyKind(FinalDate, DateTimeKind.Utc);

							if (Cutoff != DateTime.MinValue && FinalDate < Cutoff)
							{
								ExcludeFromImport = true;
							}
							else
							{
								// Begin keeps the unparsed text, including any Z.
								ParameterDictionary["Begin"] = RealDate;
							}
						}
						catch (Exception)
						{
							// A value that fails to parse is kept raw and flagged BadDate, and the
							// cutoff check is skipped for it.
							ParameterDictionary["Begin"] = RealDate;
							ParameterDictionary["BadDate"] = true;
						}
					}
				}
				else if (line.StartsWith("DTEND"))
				{
					bool JustDate = line.StartsWith("DTEND;VALUE=DATE:");
					if (JustDate)
					{
						ParameterDictionary["End"] = line.Replace("DTEND;VALUE=DATE:", "");
					}
					else
					{
						// DTEND strips its parameters the same way as DTSTART and also sets
						// HasCustomTime, but it never triggers exclusion.
						string RealDate = line.Replace("DTEND:", "").Replace("DTEND;", "");
						if (RealDate != null && RealDate.Contains(":"))
						{
							RealDate = RealDate.Substring(RealDate.IndexOf(":") + 1);
							HasCustomTime = true;
						}
						ParameterDictionary["End"] = RealDate;
					}
				}
				else if (line.StartsWith("SUMMARY:"))
					ParameterDictionary["Title"] = line.Replace("SUMMARY:", "");
				else if (line.StartsWith("DTSTAMP:"))
					ParameterDictionary["DTSTAMP"] = line.Replace("DTSTAMP:", "");
			}

			if (results.WasSuccessful)
			{
				var data2 = new ParameterDictionary();
				data2["ImportLogID"] = Log.ImportLogID;
				results.Data = data2;
			}
			else
				ImportLog.App.Delete(Log.ImportLogID, true);

			return results;
		}

		public static bool ConvertWithTypeCheck<T>(out T Result, string Value, ImportLogLineItem LineItem, string PropertyName)
		{
			try
			{
				// For example, "12" converted to int succeeds. "abc" throws, which yields
				// default(T), here 0, and returns false.
				Result = (T)Convert.ChangeType(Value, typeof(T));
				return true;
			}
			catch (Exception)
			{
				Result = default(T);
				// Without a line item or property name, a failure only returns false and records
				// nothing.
				if (LineItem == null || string.IsNullOrEmpty(PropertyName))
					return false;

				// Records an unresolved exception action on the line item showing the bad value,
				// with "*null*" written when the value is null.
				ImportLogLineItemAction Action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
				Action.ActionTaken = $"The field {PropertyName} is in an incorrect format.  I got this value: {Value ?? "*null*"}";
				Action.Resolved = false;
				Action.Exception = true;
				ImportLogLineItemAction.App.Update(Action);
				return false;
			}
		}

		public static void WriteProgressMessage(string Message, params string[] markers)
		{
			// Message is a composite format string whose {0} and {1} placeholders are filled from
			// markers.
			SystemMessage.App.WriteQuickProgressMessage(string.Format(Message, markers));
		}

		public static void RemoveProgressMessage()
		{
			SystemMessage.App.DumpProgressMessage();
		}

		public static void PutProgress(DateTime Started, int Total, int Count)
		{
			try
			{
				// Average is milliseconds per completed row, and the remaining time is rows left
				// times that average. For example, 10 rows done in 50 s gives 5000 ms; with Total
				// 30 that is 20 × 5000 ms = 100 s.
				double Average = Count == 0 ? 0 : (DateTime.Now - Started).TotalMilliseconds / Count;
				double TotalTimespan = (Total - Count) * Average;

				// Sets the CSS width of the inner bar: 10 of 30 gives 33.33…%.
				double Percent = (Convert.ToDouble(Count) / Convert.ToDouble(Total)) * 100;

				string time = DateTimeHelper.MakeHumanTimeSpanFromSeconds(Convert.ToInt32(TotalTimespan / 1000));
				string avg = DateTimeHelper.MakeHumanTimeSpanFromSeconds(Convert.ToInt32(Average / 1000));
				// The bare catch means no failure in building or writing the message ever
				// interrupts the caller's processing.
				ImportHelper.WriteProgressMessage($@"Processing {Count} of {Total}.<br/>Averaging {avg} per Row.<br/>Estimated time remaining: {time}.<br/><div class=""tw-import-progress-bar"" style=""margin:auto;width:200px;border:solid 1px Black;""><div style=""background-color:Red;width:" + Percent.ToString() + @"%"">PROGRESS</div></div>");
			}
			catch { }
		}
	}
}
