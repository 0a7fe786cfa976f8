using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;
using Galsanex.Platform.Application.ClientSettings;
using Validation = Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Imports the events of an .ics file (read into import log rows by ImportHelper.PutICSFileIntoImportLog)
    /// into one calendar, the same way EventImport does for spreadsheets: a preview only records
    /// line-item actions, a confirmed run saves the events and links each to the calendar.
    /// </summary>
    public static class ICSImport
    {
        public static Validation.ValidationResultCollection UploadFileAndRun(HttpPostedFile ImportFile, Guid ImportLogID, Guid? CalendarID, string CutoffDate, bool DontUseUTCTime)
        {
            var result = ImportHelper.PutICSFileIntoImportLog(ImportFile, ImportType.App.Predefined.ICS, CutoffDate, ImportLogID);
            if (!result.WasSuccessful)
                return result;

            return DoImport(ImportLogID, true, CalendarID, DontUseUTCTime);
        }

        /// <summary>
        /// Confirmed false cancels (deletes the log), true commits the rows stored under ImportLogID,
        /// null stores the file under a new log and runs a preview only.
        /// </summary>
        public static Validation.ValidationResultCollection UploadFile(HttpPostedFile ImportFile, Guid? ImportLogID, bool? Confirmed, Guid? CalendarID, string CutoffDate, bool DontUseUTCTime)
        {
            if (Confirmed == false)
                return ImportLogID != null ? ImportLog.App.Delete(ImportLogID.Value) : Validation.ValidationResultCollection.Success;

            if (Confirmed == true)
                return DoImport(ImportLogID.Value, true, CalendarID, DontUseUTCTime);

            var result = ImportHelper.PutICSFileIntoImportLog(ImportFile, ImportType.App.Predefined.ICS, CutoffDate, null);
            if (result.WasSuccessful)
                result += DoImport((result.Data as ParameterDictionary).GetValueOr("ImportLogID", default(Guid?)).Value, false, CalendarID, DontUseUTCTime);
            return result;
        }

        public static Validation.ValidationResultCollection CommitChanges(Guid ImportLogID)
        {
            return DoImport(ImportLogID, true, null, false);
        }

        private static Validation.ValidationResultCollection DoImport(Guid ImportLogID, bool Commit, Guid? CalendarID, bool DontUseUTCTime)
        {
            var paged = ImportLogLineItem.App.GetByImportLogID(ImportLogID);
            var serializer = new FrameworkJavascriptSerializer();
            var RowNumber = 0;
            var start = DateTime.Now;
            foreach (var item in paged.PagedData.OrderBy(x => x.RowNumber))
            {
                ImportHelper.PutProgress(start, paged.Count, RowNumber);
                RowNumber++;
                try
                {
                    foreach (var act in ImportLogLineItemAction.App.GetByImportLogLineItemID(item.ImportLogLineItemID))
                        ImportLogLineItemAction.App.Delete(act.ImportLogLineItemActionID);

                    var row = serializer.Deserialize<ParameterDictionary>(item.RowData);
                    // The upload's calendar and time choice are kept on the row for the commit that
                    // follows a preview (the commit is given only the log).
                    if (!row.ContainsKey("CalendarID"))
                    {
                        row["CalendarID"] = CalendarID;
                        row["DontUseUTCTime"] = DontUseUTCTime;
                        item.RowData = serializer.Serialize(row);
                        ImportLogLineItem.App.Update(item);
                    }
                    ImportEvent(row, item, Commit);
                }
                catch (Exception exc)
                {
                    AddAction(item, $"<h2>An EXCEPTION occurred while processing this row: {HttpUtility.HtmlEncode(exc.Message)}</h2>", true);
                }
            }
            return Validation.ValidationResultCollection.Success;
        }

        private static void ImportEvent(ParameterDictionary Row, ImportLogLineItem LineItem, bool Commit)
        {
            var error = new StringBuilder();
            string title = Row.GetValueOr<string>("Title", null);
            bool allDay = Row.GetValueOr("AllDay", false);
            DateTime begin = DateTime.MinValue, end;
            if (string.IsNullOrEmpty(title))
                error.Append("Title must be provided.<br/>");
            if (Row.GetValueOr("BadDate", false) || !TryParseIcsDate(Row.GetValueOr<string>("Begin", null), out begin))
                error.AppendFormat("The Begin Date and Time could not be understood.   The value was {0}.<br/>", HttpUtility.HtmlEncode(Row.GetValueOr<string>("Begin", null)));
            // Without DTEND a date-only event lasts its day and a timed one ends when it begins (RFC 5545).
            if (!TryParseIcsDate(Row.GetValueOr<string>("End", null), out end))
                end = allDay ? begin.AddDays(1) : begin;
            Guid? calendarID = Row.GetValueOr<Guid?>("CalendarID", null);
            var calendar = calendarID.HasValue ? Calendar.App.Get(calendarID.Value) : null;
            if (calendar is null)
                error.Append("Please choose the calendar to import into.<br/>");

            // An all-day event runs 12:00am to 11:59pm like EventImport's; its DTEND is the day after.
            if (allDay)
                end = end.AddMinutes(-1);
            // Occurrences are stored in UTC: times the file gives as local are moved from the client's zone.
            else if (error.Length == 0 && Row.GetValueOr("DontUseUTCTime", false))
            {
                begin = ClientSettingsHelper.NormalizeFromClientTimezone(begin);
                end = ClientSettingsHelper.NormalizeFromClientTimezone(end);
            }

            if (error.Length > 0)
                AddAction(LineItem, "Unable to import, the following errors occurred:<br/>" + error.ToString(), true);
            else if (Event.App.Find(begin, end, title) is object)
                AddAction(LineItem, "Existing Event found.  Skipping this row.", false, true);
            else if (Commit)
            {
                var newEvent = QuickEvent.GetNew(begin, end);
                newEvent.Title = title;
                newEvent.AllDay = allDay;
                newEvent.ForImport = true;
                if (GeneralImports.EvaluateResultAndAddActionIfNecessary(newEvent.Save(), LineItem, "creating event"))
                    return;

                var join = CalendarJoinEvent.App.New();
                join.EventID = newEvent.EventID;
                join.CalendarID = calendar.CalendarID;
                CalendarJoinEvent.App.Update(join);
                AddAction(LineItem, string.Format("Imported event {0} on {1}-{2}", HttpUtility.HtmlEncode(title), begin, end), false);
            }
            else
                AddAction(LineItem, string.Format("Import event {0} on {1}-{2}", HttpUtility.HtmlEncode(title), begin, end), false);
        }

        /// <summary>
        /// An .ics date as the loader stores it: "20200402T171700Z", "20200402T171700" or "20200402".
        /// </summary>
        private static bool TryParseIcsDate(string Value, out DateTime Date)
        {
            return DateTime.TryParseExact((Value ?? "").Replace("Z", ""), new[] { "yyyyMMddTHHmmss", "yyyyMMdd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out Date);
        }

        private static void AddAction(ImportLogLineItem LineItem, string ActionTaken, bool Exception, bool Resolved = false)
        {
            var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
            action.ActionTaken = ActionTaken;
            action.Exception = Exception;
            action.Resolved = Resolved;
            ImportLogLineItemAction.App.Update(action);
        }
    }
}
