/*
 * Imports notes from an uploaded Excel file that is held in an import log. Each run is either a
 * dry run that records what would happen or a committed run that creates Note records. UploadFile
 * switches on the Confirmed flag: null stores the file and runs a dry pass, true commits an
 * existing log, and false deletes it. DoImport walks the log's line items in row order, builds a
 * Note finder from each row through NotesFieldMap and hands it to ReconcileNote. ReconcileNote
 * resolves the parent through ImportLogMap, builds HTML note text, then saves or validates,
 * recording the outcome as an ImportLogLineItemAction on the row. The starter-file methods emit a
 * header row made of the finder's property names.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Security.Cryptography;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using DevExpress.XtraReports.UI;
using System.Web.Security;
using Galsanex.Common.Excel.Lib;
using Galsanex.Platform.Application;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Common.Lib.Serialization.BaseClasses;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public class NotesImport
    {

        public const string OutsideSystemName = "NOTES";

        /// <summary>
        /// DoImport builds one finder per member for each row, so every member needs a
        /// NotesFieldMap entry; the lookup uses the dictionary indexer and throws
        /// KeyNotFoundException for a missing key.
        /// </summary>
        public enum NotesMapEnum
        {
            Notes,
        }

        /// <summary>
        /// The "*" key makes DoImport apply the whole lower-cased row to the finder. Any other key
        /// maps a lower-cased source column to the finder property named by its value.
        /// </summary>
        public static readonly Dictionary<NotesMapEnum, ParameterMap> NotesFieldMap = new Dictionary<NotesMapEnum, ParameterMap>()
        {
            { NotesMapEnum.Notes, new ParameterMap { {"*","*" } } }
        };


        /// <summary>
        /// Stores the file under the caller's ImportLogID and commits straight away, with no dry
        /// run; a failed store returns before any import.
        /// </summary>
        public static ValidationResultCollection UploadFileAndRun(HttpPostedFile ImportFile, Guid ImportLogID)
        {
            var result = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, ImportType.App.Predefined.Notes, ImportLogID);
            if (!result.WasSuccessful) return result;

            return UploadFile(ImportFile, ImportLogID, true);
        }

        /// <summary>
        /// Confirmed is three-way: false cancels, true commits an existing log, and null uploads
        /// and previews.
        /// </summary>
        public static ValidationResultCollection UploadFile(HttpPostedFile ImportFile, Guid? ImportLogID, bool? Confirmed)
        {

            if (Confirmed == false)
            {
                if (ImportLogID.HasValue)
                {
                    // A cancelled preview removes its log; with no ID there is nothing to remove,
                    // so the call succeeds.
                    return ImportLog.App.Delete(ImportLogID.Value, true);
                }
                else return ValidationResultCollection.Success;
            }
            else if (Confirmed == true)
            {
                // ImportLogID must be set here; a null ID throws InvalidOperationException from
                // Value.
                return DoImport(ImportLogID.Value, true);
            }
            else
            {
                // No ID is passed, so the helper creates the log and returns its ImportLogID
                // inside result.Data as a ParameterDictionary.
                var result = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, ImportType.App.Predefined.Notes);
                if (result.WasSuccessful)
                {
                    ParameterDictionary pd = result.Data as ParameterDictionary;
                    Guid? vImportLogID = pd.GetValueOr<Guid?>("ImportLogID", null);

                    // The dry run's result is combined into the upload result, so the caller sees
                    // both.
                    result += DoImport(vImportLogID.Value, false);
                }
                return result;
            }

        }

        /// <summary>
        /// Second step after a preview: commits the rows already stored under ImportLogID without a
        /// new file.
        /// </summary>
        public static ValidationResultCollection CommitChanges(Guid ImportLogID)
        {
            return UploadFile(null, ImportLogID, true);
        }

        /// <summary>
        /// TheRealDeal true persists notes; false only validates. It returns Success in every case,
        /// because per-row failures become line-item actions rather than results.
        /// </summary>
        private static ValidationResultCollection DoImport(Guid ImportLogID, bool TheRealDeal)
        {
            ValidationResultCollection rc = ValidationResultCollection.Success;

            ImportLog ilrec = ImportLog.App.Get(ImportLogID);
            var pr = ImportLogLineItem.App.GetByImportLogID(ilrec.ImportLogID);
            // Sorted by RowNumber so rows are processed, and their actions written, in file order.
            pr.PagedData = pr.PagedData.OrderBy(x => x.RowNumber).ToList();

            int ctrRows = 0;

            var startTime = DateTime.Now;

            var jsonSerializer = new FrameworkJavascriptSerializer();

            foreach (var lineItem in pr)
            {
                // Progress is reported before the counter moves, so the first row reports 0 of
                // pr.Count done.
                ImportHelper.PutProgress(startTime, pr.Count, ctrRows);

                ctrRows++;
                try
                {

                    var actions = ImportLogLineItemAction.App.GetByImportLogLineItemID(lineItem.ImportLogLineItemID);
                    // Earlier actions for the row are cleared, so committing after a preview
                    // replaces the "Try to import" entries instead of stacking new ones beside
                    // them.
                    foreach (var a in actions) ImportLogLineItemAction.App.Delete(a.ImportLogLineItemActionID, true);

                    var RowData = jsonSerializer.Deserialize<ParameterDictionary>(lineItem.RowData);
                    // The lower-cased copy feeds the finder. The original RowData goes to
                    // ReconcileNote, where its keys are compared case-sensitively with finder
                    // property names.
                    var rdLower = ParameterDictionary.ToLowerCase(RowData);

                    Dictionary<NotesMapEnum, Note.App.Finder> xYDictLinkCanv = new Dictionary<NotesMapEnum, Note.App.Finder>();
                    Dictionary<NotesMapEnum, Note.App.Finder> outsideFinders = new Dictionary<NotesMapEnum, Note.App.Finder>();

                    foreach (int IMport in Enum.GetValues(typeof(NotesMapEnum)))
                    {
                        Note.App.Finder finder = new Note.App.Finder();
                        var map = NotesFieldMap[(NotesMapEnum)IMport];
                        foreach (var key in map.Keys)
                        {
                            if (key == "*")
                            {
                                finder.ApplyDictionary(rdLower);
                                continue;
                            }

                            var tKey = key.ToLower();

                            var vObj = rdLower.GetValueOr<object>(tKey, null);
                            var vStr = Convert.ToString(vObj);

                            // The placeholder "Not Entered" is treated as a blank value.
                            if (vStr == "Not Entered") vStr = "";

                            var transKey = map[key];
                            finder.SetValue(transKey, vStr);
                        }
                        outsideFinders[(NotesMapEnum)IMport] = finder;
                    }

                    foreach (var IMportKey in outsideFinders.Keys)
                    {
                        int IMport = (int)IMportKey;

                        var finder = outsideFinders[(NotesMapEnum)IMport];
                        ReconcileNote(finder, lineItem, TheRealDeal, RowData);
                        xYDictLinkCanv[(NotesMapEnum)IMport] = finder;
                    }
                }
                catch (Exception ex)
                {
                    var ilrecAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(lineItem.ImportLogLineItemID);
                    ilrecAction.ActionTaken = string.Format("<h2>An EXCEPTION occurred while processing this row: {0}</h2>", HttpUtility.HtmlEncode(ex.Message));
                    ilrecAction.Resolved = false;
                    ilrecAction.Exception = true;
                    ImportLogLineItemAction.App.Update(ilrecAction);
                }
            }

            return rc;
        }

        /// <summary>
        /// Commit false stops after validation and logs the planned action; true saves the note and
        /// records its external-ID mapping.
        /// </summary>
        private static void ReconcileNote(Note.App.Finder Finder, ImportLogLineItem LineItem, bool Commit, ParameterDictionary AllData)
        {
            // A row is a duplicate only when both the tw_Note mapping and the mapped note exist. A
            // mapping whose note is gone falls through and creates a new note.
            if (!string.IsNullOrEmpty(Finder.ExternalDbID))
            {
                var ile = ImportLogMap.App.Get(Finder.ExternalDbID, Finder.ExternalDbName, "tw_Note");

                if (ile != null)
                {
                    var existing = Note.App.Get(ile.OurID);
                    if (existing != null)
                    {
                        var ilrecAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        ilrecAction.ActionTaken = string.Format("Found already-imported Note for ExternalID: {0}.  No changes made.", HttpUtility.HtmlEncode(Finder.ExternalDbID));
                        ilrecAction.Resolved = true;

                        ImportLogLineItemAction.App.Update(ilrecAction);

                        return;
                    }
                }
            }

            // Every note needs a parent; without ParentExternalDbID the row is logged as an
            // exception and skipped.
            if (string.IsNullOrEmpty(Finder.ParentExternalDbID))
            {
                var ilrecAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                ilrecAction.ActionTaken = string.Format("The note does not have a ParentExternalDbID which is required!");
                ilrecAction.Resolved = false;
                ilrecAction.Exception = true;

                ImportLogLineItemAction.App.Update(ilrecAction);

                return;
            }



            Guid ParentID = Guid.Empty;
            int? ParentSystemClassID = null;

            // Person mappings are checked before Company, so an ID mapped as both attaches the
            // note to the person.
            var ilePerson = ImportLogMap.App.Get(Finder.ParentExternalDbID, Finder.ExternalDbName, "tw_Person");
            if (ilePerson == null)
            {
                var ileCompany = ImportLogMap.App.Get(Finder.ParentExternalDbID, Finder.ExternalDbName, "tw_Company");

                if (ileCompany == null)
                {
                    var ilrecAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    ilrecAction.ActionTaken = string.Format("The ParentExternalDbID does not map to a known, import Person OR Company! ({0})", HttpUtility.HtmlEncode(Finder.ParentExternalDbID));
                    ilrecAction.Resolved = false;
                    ilrecAction.Exception = true;

                    ImportLogLineItemAction.App.Update(ilrecAction);
                    return;
                }
                else
                {
                    ParentID = ileCompany.OurID;
                    ParentSystemClassID = new Company().GetSystemClassId();
                }
            }
            else
            {
                ParentID = ilePerson.OurID;
                ParentSystemClassID = new Person().GetSystemClassId();
            }

            Guid NoteTypeID = Guid.Empty;
            if (string.IsNullOrEmpty(Finder.NoteType))
            {
                NoteTypeID = NoteType.App.GetDefaultNoteTypeID();
            }
            else
            {
                var ntRec = NoteType.App.GetOrCreate(Finder.NoteType);
                NoteTypeID = ntRec.NoteTypeID;
            }

            Note ncrec = Note.App.New();
            ncrec.ParentID = ParentID;
            ncrec.ParentSystemClassID = ParentSystemClassID.Value;
            ncrec.NoteTypeID = NoteTypeID;
            // Sticky holds only when the scrubbed value is "true". Active defaults to true when
            // blank, and IsPrivate defaults to false.
            ncrec.Sticky = GeneralImports.ScrubValue(Finder.IsSticky) == "true";
            ncrec.Active = string.IsNullOrEmpty(Finder.IsActive) || GeneralImports.ScrubValue(Finder.IsActive) == "true";
            ncrec.IsPrivate = !string.IsNullOrEmpty(Finder.IsPrivate) && GeneralImports.ScrubValue(Finder.IsPrivate) == "true";
            ncrec.PrivateRoleName = Finder.PrivateRoleName;

            string NoteText = AllData.GetValueOr<string>("Note", null);
            // The Note column is HTML-encoded first and ends with a break, so later line-break
            // tags are not escaped.
            if (string.IsNullOrEmpty(NoteText)) NoteText = ""; else NoteText = HttpUtility.HtmlEncode(NoteText) + "<br />";

            // "\n\r" is replaced first so that pair yields one break. A "\r\n" pair is not matched
            // there and becomes "<br /><br />" through the next two replacements.
            NoteText = NoteText.Replace("\n\r", "<br />").Replace("\n", "<br />").Replace("\r", "<br />");

            // Columns that match no finder property name (case-sensitive) are appended to the note
            // text as bold "label: value" lines, so no data is lost.
            var knowns = typeof(Note.App.Finder).GetProperties().Select(x => x.Name).ToList();
            var adAdd = AllData.Keys.Where(x => !knowns.Contains(x)).ToList();


            foreach (var key in adAdd)
            {
                // NoteID and empty values are left out of the appended text.
                if (key == "NoteID") continue;

                string val = Convert.ToString(AllData[key]);
                if (string.IsNullOrEmpty(val)) continue;

                NoteText += string.Format("<strong>{0}</strong>: {1}<br />", HttpUtility.HtmlEncode(key), HttpUtility.HtmlEncode(val));
            }

            ncrec.NoteText = NoteText;

            if (Commit)
            {
                // A failed update is logged by the helper and stops the row before any mapping or
                // success action is written.
                if (GeneralImports.EvaluateResultAndAddActionIfNecessary(Note.App.Update(ncrec), LineItem, "updating note")) return;

                if (!string.IsNullOrEmpty(Finder.ExternalDbID) && Commit)
                {
                    // The forced mapping lets a later import of the same ExternalDbID find this
                    // note and skip it.
                    ImportLogMap.App.Force(Finder.ExternalDbID, Finder.ExternalDbName, "tw_Note", ncrec.NoteID);
                }
                var ilrecAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                ilrecAction.ActionTaken = string.Format("Imported new note.");
                ilrecAction.Resolved = false;

                ImportLogLineItemAction.App.Update(ilrecAction);

                return;
            }
            else
            {
                // The preview validates the unsaved record against the finder and logs the outcome
                // on the row; nothing is written to Note.
                GeneralImports.Validate<Note, Note.App.Finder>(Note.App.Validate, ncrec, Finder, LineItem, "note");
                var ilrecAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                ilrecAction.ActionTaken = string.Format("Try to import new note.");
                ilrecAction.Resolved = false;

                ImportLogLineItemAction.App.Update(ilrecAction);

                return;
            }
        }


        /// <summary>
        /// Returns an empty dictionary whatever the arguments.
        /// </summary>
        public static ParameterDictionary Transform(string Key, string Value, string OriginalColumnName, ParameterDictionary RowData)
        {
            ParameterDictionary rd = new ParameterDictionary();

            return rd;
        }

        /// <summary>
        /// Column names are the finder's public property names, in the order reflection returns
        /// them.
        /// </summary>
        public static List<string> GetAllMappedColumns()
        {
            var result = typeof(Note.App.Finder).GetProperties().Select(x => x.Name).ToList();

            return result;
        }

        public static string GetStarterFileCSV()
        {
            var columns = GetAllMappedColumns();

            // Names starting with "*" are replaced by the first key Transform returns; every other
            // property name is used as is.
            var transColumns = columns.Select(x => x.StartsWith("*") ? Transform(x, "", "YourKey", null).Keys.FirstOrDefault().ToString() : x);

            var result = ValueSeparated<CSV>.MakeLine(transColumns.ToArray());

            return result;
        }

        public static byte[] GetStarterFileExcel()
        {
            var columns = GetAllMappedColumns();

            var transColumns = columns.Select(x => x.StartsWith("*") ? Transform(x, "", "YourKey", null).Keys.FirstOrDefault().ToString() : x);

            // Builds a workbook named Notes_Import.xlsx that holds only the header row.
            var result = SimpleExcelCreator.CreateWithHeaders(string.Format("Notes_Import.xlsx"), transColumns.ToArray());

            return result;
        }
    }
}
