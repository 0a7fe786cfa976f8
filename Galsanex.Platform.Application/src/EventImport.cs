/*
 * Imports calendar events from an uploaded modern Excel file whose rows are stored as import-log
 * line items, in either preview or commit mode. UploadFile chooses the mode. DoImport maps each
 * stored row into an Event.App.ForImport through EventFieldMap and passes rows that have a Title
 * to ImportEvent. ImportEvent validates dates, title, template and calendar, and skips events that
 * already exist. When committing, it saves the event and links it to its calendar. Every outcome
 * is written as an ImportLogLineItemAction on the row, and the ForImport property names also drive
 * the starter CSV and Excel templates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Data.SqlClient;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin;
using System.Linq.Expressions;
using System.IO.Compression;
using Galsanex.Common.Lib.Serialization.BaseClasses;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Common.Excel.Lib;
using System.Reflection;
using Validation = Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Stateless apart from EventFieldMap, which the static constructor fills before first use.
    /// </summary>
    public static class EventImport
    {

        public const string OutsideSystemName = "BASIC";


        /// <summary>
        /// Stores the file under the caller's ImportLogID and, only on success, commits the import
        /// at once with no preview.
        /// </summary>
        public static Validation.ValidationResultCollection UploadFileAndRun(System.Web.HttpPostedFile ImportFile, Guid ImportLogID)
        {
            var result = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, Galsanex.Platform.Application.ImportType.App.Predefined.Event, ImportLogID);
            if (!result.WasSuccessful)
                return result;

            return UploadFile(ImportFile, ImportLogID, true);
        }

        /// <summary>
        /// Confirmed false deletes a pending log, or succeeds with nothing to delete when no ID is
        /// given. True commits the existing log and needs ImportLogID. Null stores the upload under
        /// a new log and previews it.
        /// </summary>
        public static Validation.ValidationResultCollection UploadFile(HttpPostedFile ImportFile, Guid? ImportLogID, bool? Confirmed)
        {
            if (Confirmed == false)
            {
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


            // With no ID passed, the new log's ID is read back from the helper's Data dictionary.
            var result = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, Galsanex.Platform.Application.ImportType.App.Predefined.Event);
            if (result.WasSuccessful)
            {
                var importLog = result.Data as ParameterDictionary;
                var outputID = importLog.GetValueOr("ImportLogID", default(Guid?));

                // Preview results are merged into the upload result.
                result += DoImport(outputID.Value, false);
            }

            return result;
        }

        /// <summary>
        /// Commits a previously uploaded log. It is the same as UploadFile with no file and
        /// Confirmed true.
        /// </summary>
        public static Validation.ValidationResultCollection CommitChanges(Guid ImportLogID)
        {
            return UploadFile(null, ImportLogID, true);
        }

        /// <summary>
        /// Walks the log's line items in RowNumber order and maps each row to a ForImport finder.
        /// Each finder with a Title goes to ImportEvent. Per-row results are kept as actions, not
        /// in the returned collection.
        /// </summary>
        private static Validation.ValidationResultCollection DoImport(Guid ImportLogID, bool TheRealDeal)
        {
            var result = Validation.ValidationResultCollection.Success;

            var importLog = ImportLog.App.Get(ImportLogID);

            var paged = ImportLogLineItem.App.GetByImportLogID(importLog.ImportLogID);
            paged.PagedData = paged.PagedData.OrderBy<ImportLogLineItem.Full, int>(x => x.RowNumber).ToList();

            var RowNumber = 0;  //for progress so we display it better   we can't actually trust that the rownumbers are set linearly from beginning to end.  Let's not tempt fate until we can do that.
            var start = DateTime.Now;

            var serializer = new FrameworkJavascriptSerializer();

            foreach (var item in paged)
            {
                // Reports progress as the count before this row, starting at 0.
                ImportHelper.PutProgress(start, paged.Count, RowNumber);
                RowNumber++;

                try
                {
                    //clear out the previous actions
                    var actions = ImportLogLineItemAction.App.GetByImportLogLineItemID(item.ImportLogLineItemID);
                    // Old actions from an earlier pass are removed first, so a rerun does not
                    // stack duplicate messages.
                    foreach (var act in actions)
                        ImportLogLineItemAction.App.Delete(act.ImportLogLineItemActionID);

                    var row = serializer.Deserialize<ParameterDictionary>(item.RowData);
                    // Lower-casing the keys makes column matching independent of header case.
                    var rowLower = ParameterDictionary.ToLowerCase(row);

                    var mapped = new Dictionary<EventMapEnum, Event.App.ForImport>();
                    // EventMapEnum has one member, so each row yields one finder.
                    foreach (EventMapEnum mapEnum in Enum.GetValues(typeof(EventMapEnum)))
                    {
                        var finder = new Galsanex.Platform.Application.Event.App.ForImport();

                        var fieldMap = EventFieldMap[mapEnum];

                        foreach (var specifiedImportKey in fieldMap.Keys)
                        {
                            // "*" copies the entire lower-cased row onto the finder.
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
                                // The placeholder "Not Entered" is blanked.
                                if (rowDataValue == "Not Entered")
                                    rowDataValue = "";

                                var mapProperty = fieldMap[specifiedImportKey];
                                finder.SetValue(mapProperty, rowDataValue);
                            }
                        }

                        mapped[mapEnum] = finder;
                    }


                    foreach (EventMapEnum mapKey in mapped.Keys)
                    {
                        var mapN = (int)mapKey;
                        var theMapping = mapped[(EventMapEnum)mapN];

                        // Rows without a Title are skipped here and get no action.
                        if (string.IsNullOrEmpty(theMapping.Title))
                            continue;           //no reason to process.

                        // Commit mode is decided by TheRealDeal, passed through unchanged.
                        ImportEvent(theMapping, item, TheRealDeal);

                    }       //next EventMap
                }
                catch (Exception exc)
                {
                    // An unexpected failure becomes an unresolved exception action carrying only
                    // the HTML-encoded message, and the loop continues with the next row.
                    var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(item.ImportLogLineItemID);
                    action.ActionTaken = $"<h2>An EXCEPTION occurred while processing this row: {HttpUtility.HtmlEncode(exc.Message)}</h2>";
                    action.Resolved = false;
                    action.Exception = true;
                    ImportLogLineItemAction.App.Update(action);
                }
            }


            return result;
        }

        /// <summary>
        /// Collects every validation problem into one HTML string before deciding anything, so a
        /// bad row reports all its problems together. With Commit false it only records what would
        /// be imported.
        /// </summary>
        private static void ImportEvent(Event.App.ForImport Finder, ImportLogLineItem LineItem, bool Commit)
        {

            var bd = DateTime.MinValue;
            var bt = DateTime.MinValue;
            var beginDtm = "";

            // When both fields parse, this builds a combined string from the short date and the
            // time of day. For example, a BeginTime of "2:30 PM" contributes "14:30:00" after the
            // date. If either field fails to parse, beginDtm stays empty and the fallback below is
            // used.
            if (DateTime.TryParse(Finder.BeginDate, out bd) && DateTime.TryParse(Finder.BeginTime, out bt))
                beginDtm = string.Format("{0} {1}", bd.ToString("d"), bt.TimeOfDay);


            DateTime beginDate = DateTime.MinValue;
            var ed = DateTime.MinValue;
            var et = DateTime.MinValue;

            var endDtm = "";
            if (DateTime.TryParse(Finder.EndDate, out ed) && DateTime.TryParse(Finder.EndTime, out et))
                endDtm = string.Format("{0} {1}", ed.ToString("d"), et.TimeOfDay);

            var endDate = DateTime.MinValue;
            var error = new System.Text.StringBuilder();


            // An all-day row replaces the begin and end fields with its single date, from 12:00am
            // to 11:59pm.
            if (GeneralImports.ScrubValue(Finder.AllDay) == "true")
            {
                if (string.IsNullOrEmpty(Finder.AllDayDate))
                {
                    // When this error is added, the later required-field and parse checks are
                    // skipped because they run only while error is empty.
                    error.Append("Please provide an AllDayDate.<br/>");
                }
                else
                {
                    Finder.BeginDate = Convert.ToDateTime(Finder.AllDayDate).ToProperString();
                    Finder.BeginTime = "12:00am";
                    Finder.EndDate = Finder.BeginDate;
                    Finder.EndTime = "11:59pm";
                    // Clearing the combined strings makes the parse step below rebuild both dates
                    // from the rewritten fields.
                    beginDtm = "";
                    endDtm = "";
                }
            }

            // Required-field checks run only if the all-day step added no error.
            if (error.Length == 0)
            {
                if (string.IsNullOrEmpty(Finder.BeginDate)) error.Append("Please provide a BeginDate.<br/>");
                if (string.IsNullOrEmpty(Finder.BeginTime)) error.Append("Please provide a BeginTime.<br/>");
                if (string.IsNullOrEmpty(Finder.EndDate)) error.Append("Please provide a EndDate.<br/>");
                if (string.IsNullOrEmpty(Finder.EndTime)) error.Append("Please provide a EndTime.<br/>");
            }


            if (error.Length == 0)
            {
                // An empty or unparsable combined string falls through to parsing the date and
                // time fields separately. They are then re-joined with short date and short time,
                // which drops seconds. Any exception becomes a user-facing error that shows the
                // HTML-encoded values.
                if (!DateTime.TryParse(beginDtm, out beginDate))
                {
                    try
                    {
                        var d = DateTime.Parse(Finder.BeginDate);
                        var t = DateTime.Parse(Finder.BeginTime);
                        var tt = string.Format("{0:d} {1:t}", d, t);
                        beginDate = DateTime.Parse(tt);
                    }
                    catch
                    {
                        error.AppendFormat("The Begin Date and Time could not be understood.   The value was {0} and {1}.<br/>", HttpUtility.HtmlEncode(Finder.BeginDate), HttpUtility.HtmlEncode(Finder.BeginTime));
                    }
                }

                if (!DateTime.TryParse(endDtm, out endDate))
                {
                    try
                    {
                        var d = DateTime.Parse(Finder.EndDate);
                        var t = DateTime.Parse(Finder.EndTime);
                        var tt = string.Format("{0:d} {1:t}", d, t);
                        endDate = DateTime.Parse(tt);
                    }
                    catch
                    {
                        error.AppendFormat("The End Date and Time could not be understood.   The value was {0} and {1}.<br/>", HttpUtility.HtmlEncode(Finder.EndDate), HttpUtility.HtmlEncode(Finder.EndTime));
                    }
                }
            }


            // Title is checked regardless of the date checks, so its error can be added alongside
            // date errors.
            if (string.IsNullOrEmpty(Finder.Title))
            {
                error.Append("Title must be provided.<br/>");
            }

            // TemplateID takes priority over TemplateTitle. Either one only has to resolve to an
            // existing template.
            if (Finder.TemplateID.HasValue)
            {
                //It's a template ID
                var t = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Template, Galsanex.Platform.Application.Data.tw_Template, Template.Full, Guid, Template.App>.Get(Finder.TemplateID.Value);
                if (t is null)
                {
                    error.AppendFormat("The TemplateID {0} was not found and cannot be applied!", Finder.TemplateID);
                }
            }
            else if (!string.IsNullOrEmpty(Finder.TemplateTitle))
            {
                var t = Template.App.Get(Finder.TemplateTitle);
                if (t is null)
                {
                    error.AppendFormat("The TemplateTitle {0} was not found and cannot be applied!", HttpUtility.HtmlEncode(Finder.TemplateTitle));
                }
            }




            Calendar calendar = null;
            // A calendar is required, and it must resolve by name through Calendar.App.Get.
            if (string.IsNullOrEmpty(Finder.Calendar))
                error.Append("Calendar must be provided.<br/>");
            else
            {
                calendar = Calendar.App.Get(Finder.Calendar);
                if (calendar is null)
                {
                    error.AppendFormat("The calendar {0} was indicated in Calendar but is not a known calendar.", HttpUtility.HtmlEncode(Finder.Calendar));
                }
            }




            // Any error means nothing is saved. One unresolved exception action lists every
            // message.
            if (error.Length > 0)
            {
                var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                action.ActionTaken = "Unable to import, the following errors occurred:<br/>" + error.ToString();
                action.Exception = true;
                action.Resolved = false;
                ImportLogLineItemAction.App.Update(action);
            }
            else
            {
                // Duplicate detection matches on begin, end and title together. A match is
                // recorded as resolved and is not re-created.
                var existing = Event.App.Find(beginDate, endDate, Finder.Title);
                if (existing is object)
                {
                    var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    action.ActionTaken = "Existing Event found.  Skipping this row.";
                    action.Exception = false;
                    action.Resolved = true;
                    ImportLogLineItemAction.App.Update(action);

                }
                else
                {

                    // After validation passes, calendar is known to be non-null, and beginDate and
                    // endDate hold parsed values.
                    if (Commit)
                    {

                        var newEvent = QuickEvent.GetNew(beginDate, endDate);

                        newEvent.Title = Finder.Title;
                        newEvent.Description = Finder.Description;
                        // AllDay is recomputed from the scrubbed flag, not taken from the
                        // rewritten times.
                        newEvent.AllDay = GeneralImports.ScrubValue(Finder.AllDay) == "true";
                        newEvent.ForImport = true;

                        // The template is applied in the same order of priority as during
                        // validation: ID first, then title.
                        if (Finder.TemplateID.HasValue)
                            newEvent.TemplateID = Finder.TemplateID;
                        else if (!string.IsNullOrEmpty(Finder.TemplateTitle))
                        {
                            var aTemplate = Template.App.Get(Finder.TemplateTitle);
                            if (aTemplate is object)
                                newEvent.TemplateID = aTemplate.TemplateID;
                        }

                        // When this helper returns true, the method stops here, so neither the
                        // calendar link nor the success action is written.
                        if (GeneralImports.EvaluateResultAndAddActionIfNecessary(newEvent.Save(), LineItem, "creating event"))
                            return;


                        // The saved event is attached to its calendar through a separate join
                        // record.
                        var join = CalendarJoinEvent.App.New();
                        join.EventID = newEvent.EventID;
                        join.CalendarID = calendar.CalendarID;
                        CalendarJoinEvent.App.Update(join);



                        // Success is recorded with Resolved false, the same as the preview
                        // message.
                        var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        action.ActionTaken = string.Format("Imported event {0} on {1}-{2}", HttpUtility.HtmlEncode(Finder.Title), beginDate, endDate);
                        action.Exception = false;
                        action.Resolved = false;
                        ImportLogLineItemAction.App.Update(action);
                    }
                    else
                    {
                        // In preview mode nothing is saved. The row only gets an "Import event"
                        // message describing what a commit would create.
                        var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        action.ActionTaken = string.Format("Import event {0} on {1}-{2}", HttpUtility.HtmlEncode(Finder.Title), beginDate, endDate);
                        action.Exception = false;
                        action.Resolved = false;
                        ImportLogLineItemAction.App.Update(action);
                    }

                }

            }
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
            // Starter-file headers are the public property names of ForImport.
            var output = typeof(Event.App.ForImport).GetProperties().Select(x => x.Name).ToList();

            return output;
        }
        public static string GetStarterFileCSV()
        {
            var list = GetAllMappedColumns();

            // Names starting with "*" would take the first key from Transform. All other names are
            // used as they stand in a single CSV header line.
            var outputList = list.Select(x => x.StartsWith("*") ? Transform(x, "", "YourKey", null).Keys.FirstOrDefault().ToString() : x);

            var output = CSV.MakeLine(outputList.ToArray());
            return output;
        }


        public static byte[] GetStarterFileExcel()
        {
            var list = GetAllMappedColumns();

            var outputList = list.Select(x => x.StartsWith("*") ? Transform(x, "", "YourKey", null).Keys.FirstOrDefault().ToString() : x);

            // Produces the bytes of a workbook named Event_Import.xlsx with the same headers as
            // the CSV starter.
            return SimpleExcelCreator.CreateWithHeaders("Event_Import.xlsx", outputList.ToArray());
        }



        /// <summary>
        /// Keys of EventFieldMap. DoImport builds one finder per member.
        /// </summary>
        public enum EventMapEnum
        {
            Event
        }


        /// <summary>
        /// Maps each EventMapEnum to the column-to-property map DoImport applies to a row.
        /// </summary>
        public static readonly Dictionary<EventMapEnum, ParameterMap> EventFieldMap;
        static EventImport()
        {
            EventFieldMap = new Dictionary<EventMapEnum, ParameterMap>();


            // The single "*" entry makes every row be applied wholesale through ApplyDictionary.
            EventFieldMap[EventMapEnum.Event] = new ParameterMap { {"*", "*"} };

        }


    }


}
