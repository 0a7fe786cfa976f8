/*
 * Imports task templates from an uploaded Excel sheet through a two-pass flow: a first upload
 * stores the rows in an import log and runs a preview, and a later confirmed call runs the same
 * row logic again with commit enabled. DoImport walks the stored line items in row order, turns
 * each row's serialized data into a TaskTemplate finder, and passes it to ImportTaskTemplate.
 * ImportTaskTemplate resolves or creates the template, an optional trigger and an optional
 * workflow placement, and records each step as a line-item action. At commit it maps the sheet's
 * ID to the stored template ID, and later rows use that map to resolve their trigger references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Common.Lib.Validation;
using System.Data;
using System.Web;
using Galsanex.Common.Admin;
using Ext = Galsanex.Common.Lib;

using DAL = Galsanex.Platform.Application.Data;
using System.Web.Security;

namespace Galsanex.Platform.Application
{
    public class TaskTemplateImport
    {
        /// <summary>
        /// Outside-system key used with the table name "tw_TaskTemplate" in every ImportLogMap
        /// lookup and write, so sheet IDs from this importer never collide with IDs from other
        /// importers.
        /// </summary>
        public const string OutsideSystemName = "TASK TEMPLATES";

        /// <summary>
        /// Kinds of entity built from one sheet row; DoImport builds one finder per value, and
        /// there is only one kind here.
        /// </summary>
        public enum TaskTemplateMapEnum
        {
            TaskTemplate
        }

        /// <summary>
        /// The "*" entry copies the whole lower-cased row onto the finder through ApplyDictionary,
        /// instead of mapping columns one by one.
        /// </summary>
        public static readonly Dictionary<TaskTemplateMapEnum, ParameterMap> TaskTemplatesFieldMap =
            new Dictionary<TaskTemplateMapEnum, ParameterMap>
            {
                { TaskTemplateMapEnum.TaskTemplate, new ParameterMap
                {
                    { "*", "*" }
                } }
            };


        /// <summary>
        /// Stores the file under the given import log ID and then runs the committing pass
        /// directly, with no separate preview step; a failed store is returned unchanged.
        /// </summary>
        public static ValidationResultCollection UploadFileAndRun(HttpPostedFile ImportFile, Guid ImportLogID)
        {
            var vrt = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, ImportType.App.Predefined.TaskTemplate, ImportLogID);
            if (!vrt.WasSuccessful) return vrt;


            return UploadFile(ImportFile, ImportLogID, true);
        }

        /// <summary>
        /// Confirmed selects the mode: false cancels by deleting the import log (or succeeds if
        /// there is none), true commits an existing log, and null stores a new file and runs a
        /// preview. For true, ImportLogID must have a value.
        /// </summary>
        public static ValidationResultCollection UploadFile(HttpPostedFile ImportFile, Guid? ImportLogID, bool? Confirmed)
        {
            if (Confirmed == false)
            {
                if (ImportLogID.HasValue)
                    return ImportLog.App.Delete(ImportLogID.Value, true);
                else return ValidationResultCollection.Success;
            }
            else if (Confirmed == true)
            {
                return DoImport(ImportLogID.Value, true);
            }


            // In preview mode the helper creates the import log itself and returns its new ID
            // inside the result's Data dictionary under "ImportLogID".
            var vrt = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, ImportType.App.Predefined.TaskTemplate);
            if (vrt.WasSuccessful)
            {

                var pd = vrt.Data as ParameterDictionary;
                Guid? ImportLogID2 = pd.GetValueOr<Guid?>("ImportLogID", default(Guid?));

                // Preview results are appended to the upload result, so the caller gets both the
                // storage and the row outcome in one collection.
                vrt += DoImport(ImportLogID2.Value, false);
            }

            return vrt;
        }

        /// <summary>
        /// Commits a log that was already previewed; the file argument is null because the rows are
        /// read from the stored log.
        /// </summary>
        public static ValidationResultCollection CommitChanges(Guid ImportLogID)
        {
            return UploadFile(null, ImportLogID, true);
        }

        /// <summary>
        /// Runs every stored row through ImportTaskTemplate, with TheRealDeal deciding whether
        /// anything is written. The returned collection stays the initial success value, because
        /// per-row outcomes are recorded as line-item actions.
        /// </summary>
        private static ValidationResultCollection DoImport(Guid ImportLogID, bool TheRealDeal)
        {
            ValidationResultCollection vrt = ValidationResultCollection.Success;

            var il = ImportLog.App.Get(ImportLogID);
            var DataFromPage = ImportLogLineItem.App.GetByImportLogID(il.ImportLogID, null);
            // Rows are sorted by their sheet row number so that the commit order matches the
            // sheet. A TriggeredBy reference can only resolve to a template whose map entry was
            // written by an earlier row or an earlier import.
            DataFromPage.PagedData = DataFromPage.PagedData.OrderBy(x => x.RowNumber).ToList();
            int CurrentRowNumber = 0;
            DateTime Timestamp = DateTime.Now;

            var ser = new FrameworkJavascriptSerializer();
            foreach (var item in DataFromPage)
            {
                // Progress is reported before the counter goes up, so the first report shows 0
                // rows done and the last shows Count - 1.
                ImportHelper.PutProgress(Timestamp, DataFromPage.Count, CurrentRowNumber);
                CurrentRowNumber++;

                try
                {
                    // Actions left by an earlier pass over this row are deleted first, so a
                    // preview followed by a commit leaves only the commit's messages.
                    var ActionsOld = ImportLogLineItemAction.App.GetByImportLogLineItemID(item.ImportLogLineItemID, null);
                    foreach (var oldAction in ActionsOld) ImportLogLineItemAction.App.Delete(oldAction.ImportLogLineItemActionID, true);

                    var NewPD = ser.Deserialize<ParameterDictionary>(item.RowData);
                    // Keys are lower-cased so that column headers match finder properties and map
                    // keys whatever their case in the sheet.
                    var TransformedValues = ParameterDictionary.ToLowerCase(NewPD);

                    var SoFarEntities = new Dictionary<TaskTemplateMapEnum, TaskTemplate.App.Finder>();
                    var MappedRows = new Dictionary<TaskTemplateMapEnum, TaskTemplate.App.Finder>();
                    foreach (var typei in Enum.GetValues(typeof(TaskTemplateMapEnum)))
                    {
                        var fil = new TaskTemplate.App.Finder();
                        var map = TaskTemplatesFieldMap[(TaskTemplateMapEnum)typei];

                        foreach (var col in map.Keys)
                        {
                            // Wildcard entry: copy all values at once and skip the per-column
                            // lookup.
                            if (col == "*")
                            {
                                fil.ApplyDictionary(TransformedValues);
                                continue;
                            }

                            var keyc = col.ToLower();
                            object val = TransformedValues.GetValueOr<object>(keyc, null);

                            var sVal = Convert.ToString(val);
                            // The literal "Not Entered" is treated as a blank cell.
                            if (sVal == "Not Entered") sVal = "";

                            var target = map[col];
                            fil.SetValue(target, sVal);
                        }

                        MappedRows[(TaskTemplateMapEnum)typei] = fil;
                    }

                    var SoFarTaskTemplates = new Dictionary<string, Guid>();
                    foreach (var En in MappedRows.Keys)
                    {
                        var en = (int)En;
                        var Row = MappedRows[(TaskTemplateMapEnum)en];
                        // Reserves a fresh GUID per finder ID for this row; ImportTaskTemplate
                        // receives this dictionary.
                        SoFarTaskTemplates[Row.ID] = Guid.NewGuid();
                    }

                    foreach (var En in MappedRows.Keys)
                    {
                        var en = (int)En;
                        var Row = MappedRows[(TaskTemplateMapEnum)en];

                        // Rows without a task title are skipped silently, with no action recorded.
                        if (string.IsNullOrEmpty(Row.TaskTitle))
                            continue;
                        ImportTaskTemplate(Row, item, TheRealDeal, SoFarTaskTemplates);
                        SoFarEntities[(TaskTemplateMapEnum)en] = Row;
                    }
                }
                catch (Exception ex)
                {
                    var ar = ImportLogLineItemAction.App.NewWithImportLogLineItemID(item.ImportLogLineItemID);
                    ar.ActionTaken = string.Format("<h2>An EXCEPTION occurred while processing this row: {0}</h2>", ex.Message);
                    ar.Resolved = false;
                    ar.Exception = true;
                    ImportLogLineItemAction.App.Update(ar);
                }
            }


            return vrt;
        }

        

        /// <summary>
        /// Creates or finds one task template for a row, then optionally attaches a trigger and a
        /// workflow placement. When Commit is false it only records the actions it would take. The
        /// template, trigger, workflow link and map entry are written only near the end, so any
        /// early return skips all of them for this row.
        /// </summary>
        static void ImportTaskTemplate(TaskTemplate.App.Finder Finder, ImportLogLineItem LineItem, bool Commit, Dictionary<string, Guid> SoFarTaskTemplates)
        {
            if (string.IsNullOrEmpty(Finder.ID)) throw new Exception("An ID was not provided for this row!  ID is required and must be unique across ALL rows!");

            TaskTemplate TaskTemplate = null;
            bool Update = false;
            // Looks for an earlier import of the same sheet ID to decide between reusing a
            // template and creating one.
            ImportLogMap ActiveMapInfo = ImportLogMap.App.Get(Finder.ID, OutsideSystemName, "tw_TaskTemplate");

            if (ActiveMapInfo != null)
            {

                var act = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                act.ActionTaken = string.Format("Found existing Task Template: {0} ({1}).", Finder.TaskTitle, Finder.ID);
                act.Resolved = true;
                ImportLogLineItemAction.App.Update(act);

                TaskTemplate = TaskTemplate.App.Get(ActiveMapInfo.OurID);

                // Update is true only when both the map entry and the mapped template still exist.
                if (TaskTemplate != null) Update = true;
            }

            // Field values are applied only to new templates. A template found through the map is
            // reused as it is, and the row's title, description and other fields are not copied
            // onto it.
            if (TaskTemplate == null)
            {
                TaskTemplate = TaskTemplate.App.New();
                // If a map entry exists but its template is gone, the new template takes the
                // mapped ID, so the existing mapping and any references to it stay valid.
                TaskTemplate.TaskTemplateID = (ActiveMapInfo == null ? TaskTemplate.TaskTemplateID : ActiveMapInfo.OurID);

                TaskTemplate.Title = Finder.TaskTitle;
                TaskTemplate.Description = Finder.Description;

                if (!string.IsNullOrEmpty(Finder.UserName))
                {
                    var user = Membership.GetUser(Finder.UserName);

                    if (user != null)
                        TaskTemplate.AssignedUserID = new Guid(Convert.ToString(user.ProviderUserKey));
                }

                if (!string.IsNullOrEmpty(Finder.DaysTilDue))
                {
                    decimal Days = new decimal(0);
                    if (!ImportHelper.ConvertWithTypeCheck<decimal>(out Days, Finder.DaysTilDue, LineItem, "DaysTilDue")) return;

                    // Days are stored as whole minutes, e.g. "1.5" gives 1.5 × 24 × 60 = 2160.
                    // Convert.ToInt32 rounds a fractional minute count to the nearest integer.
                    TaskTemplate.MinutesTillDue = Convert.ToInt32(Days * 24 * 60);
                }

                if (!string.IsNullOrEmpty(Finder.PriorityLevel))
                {
                    int Priority = 0;
                    if (!ImportHelper.ConvertWithTypeCheck<int>(out Priority, Finder.PriorityLevel, LineItem, "PriorityLevel")) return;

                    TaskTemplate.PriorityLevel = Priority;
                }

                if (!string.IsNullOrEmpty(Finder.TaskType))
                {
                    var type = TaskType.App.GetOrCreate(Finder.TaskType);

                    TaskTemplate.TaskTypeID = type.TaskTypeID;
                }

                // Only a scrubbed value of exactly "true" sets the flag. Any other value, or an
                // exception while scrubbing, leaves the template's default.
                if (!string.IsNullOrEmpty(Finder.NotifyAssignedUser))
                {
                    try
                    {
                        var sVal = GeneralImports.ScrubValue(Finder.NotifyAssignedUser);

                        if (sVal == "true") TaskTemplate.NotifyAssignedUser = true;
                    }
                    catch
                    {
                    }
                }
            }

            TaskTrigger TaskTrigger = null;
            // TriggeredBy holds the sheet ID of another row's template and must parse as an
            // integer.
            if (!string.IsNullOrEmpty(Finder.TriggeredBy))
            {
                int TriggerOn = 0;
                if (!ImportHelper.ConvertWithTypeCheck<int>(out TriggerOn, Finder.TriggeredBy, LineItem, "TriggeredBy")) return;

                var ImpTT = ImportLogMap.App.Get(TriggerOn.ToString(), OutsideSystemName, "tw_TaskTemplate");
                // In preview, templates from earlier rows have not been mapped yet, so an empty
                // map entry stands in and the "unknown ID" message is not reported.
                if (!Commit) ImpTT = new ImportLogMap();

                if (ImpTT == null)
                {
                    var act = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);

                    act.ActionTaken = string.Format("Unable to attach Task Trigger because its triggered Task Template ID is unknown.  The ID was: {0}", Finder.TriggeredBy);
                    act.Resolved = false;
                    act.Exception = true;

                    ImportLogLineItemAction.App.Update(act);
                }
                else
                {
                    bool IsOptional = false;
                    // Same scrubbing rule as NotifyAssignedUser: only "true" makes the trigger
                    // optional, and errors leave it required.
                    try
                    {
                        var sVal = GeneralImports.ScrubValue(Finder.TriggerOptional);
                        if (sVal == "true") IsOptional = true;
                    }
                    catch
                    {
                    }

                    if (Commit)
                    {

                        // The trigger links the referenced template (which fires) to this row's
                        // template (the follow-up).
                        TaskTrigger = TaskTrigger.App.New();
                        TaskTrigger.IsOptional = IsOptional;
                        TaskTrigger.TriggeredTaskTemplateID = ImpTT.OurID;
                        TaskTrigger.FollowupTaskTemplateID = TaskTemplate.TaskTemplateID;

                        if (TaskTrigger.FollowupTaskTemplateID.HasValue)
                        {
                            var existing = TaskTrigger.App.Get(TaskTrigger.TriggeredTaskTemplateID, TaskTrigger.FollowupTaskTemplateID.Value);
                            // If this trigger/follow-up pair already exists, the new trigger is
                            // dropped so that a re-import does not store a duplicate.
                            if (existing != null) TaskTrigger = null;
                        }
                       
                    }

                    var act = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);

                    act.ActionTaken = string.Format("Attach Triggered-By Task Template by ID: {0}", Finder.TriggeredBy);
                    act.Resolved = false;

                    ImportLogLineItemAction.App.Update(act);
                }
            }

            LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate WorkflowSourceAssociation = null;
            // A workflow placement is tried only when both Phase and WorkflowConfig are filled.
            // Each of the three lookups below stops processing the row when it fails, which also
            // skips saving a new template.
            if (!string.IsNullOrEmpty(Finder.Phase) && !string.IsNullOrEmpty(Finder.WorkflowConfig))
            {
                var Phase = LeadPhase.App.GetByTitle(Finder.Phase);
                if (Phase == null)
                {
                    var act = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);

                    act.ActionTaken = string.Format("Unable to put Task Template into Lead Workflow Configuration because the Phase indicated does not exists: {0} (Lead Phase)", Finder.Phase);
                    act.Resolved = false;
                    act.Exception = true;

                    ImportLogLineItemAction.App.Update(act);

                    return;
                }

                var WorkflowConfig = LeadWorkflowConfiguration.App.Get(Finder.WorkflowConfig);
                if (WorkflowConfig == null)
                {
                    var act = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);

                    act.ActionTaken = string.Format("Unable to put Task Template into Lead Workflow Configuration because it does not exists: {0} (Workflow Config Title)", Finder.WorkflowConfig);
                    act.Resolved = false;
                    act.Exception = true;

                    ImportLogLineItemAction.App.Update(act);

                    return;
                }

                // The phase must already be part of the chosen workflow configuration; this join
                // row is not created here.
                var WorkflowEntry = LeadWorkflowConfigurationJoinLeadPhase.App.Get(WorkflowConfig.LeadWorkflowConfigurationID, Phase.LeadPhaseID);

                if (WorkflowEntry == null)
                {
                    var act = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);

                    act.ActionTaken = string.Format("Unable to put Task Template into Lead Workflow Configuration because the Lead Workflow Config + LeadPhase combination does not exist: {0} (Workflow Config Title), {1} (Lead Phase Title)", Finder.WorkflowConfig, Finder.Phase);
                    act.Resolved = false;
                    act.Exception = true;

                    ImportLogLineItemAction.App.Update(act);

                    return;
                }

                var ValidateWorkflowAttach = LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.App.Get(WorkflowEntry.LeadWorkflowConfigurationJoinLeadPhaseID, TaskTemplate.TaskTemplateID);

                // The template is already placed in this workflow phase, so nothing is added.
                if (ValidateWorkflowAttach != null)
                {
                    WorkflowSourceAssociation = null;
                }
                else
                {

                    var act = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);

                    act.ActionTaken = string.Format("Place Task Template into Lead Workflow Configuration {0}", Finder.WorkflowConfig);
                    act.Resolved = false;

                    ImportLogLineItemAction.App.Update(act);

                    if (Commit)
                    {
                        WorkflowSourceAssociation = LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.App.NewWithLeadWorkflowConfigurationJoinLeadPhaseID(WorkflowEntry.LeadWorkflowConfigurationJoinLeadPhaseID);
                        WorkflowSourceAssociation.TaskTemplateID = TaskTemplate.TaskTemplateID;


                        // OrderInWorkflow must parse as an integer; a bad value stops the row
                        // before anything is saved.
                        if (!string.IsNullOrEmpty(Finder.OrderInWorkflow))
                        {
                            int Priority = 0;
                            if (!ImportHelper.ConvertWithTypeCheck<int>(out Priority, Finder.OrderInWorkflow, LineItem, "OrderInWorkflow")) return;

                            WorkflowSourceAssociation.Order = Priority;
                        }
                    }
                }
            }

            // True exactly when the template is new, either because there is no map entry or
            // because the mapped template is gone; existing templates are never saved again here.
            if (ActiveMapInfo == null || !Update)
            {
                if (Commit)
                {
                    // The template is saved first because the trigger and the workflow link hold
                    // its ID. A failed save is recorded by the helper and ends the row.
                    if (GeneralImports.EvaluateResultAndAddActionIfNecessary(TaskTemplate.App.Update(TaskTemplate), LineItem, "creating task template")) return;

                    var act = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);

                    act.ActionTaken = string.Format("Created Task Template: {0} ({1})", Finder.TaskTitle, Finder.ID);
                    act.Resolved = false;

                    ImportLogLineItemAction.App.Update(act);
                }
                else
                {
                    var act = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);

                    act.ActionTaken = string.Format("Create Task Template: {0} ({1})", Finder.TaskTitle, Finder.ID);
                    act.Resolved = false;

                    ImportLogLineItemAction.App.Update(act);
                }
            }

            if (Commit)
            {
                // Each save stops the row on failure, so a failed trigger save also skips the
                // workflow link and the map entry.
                if (TaskTrigger != null && GeneralImports.EvaluateResultAndAddActionIfNecessary(TaskTrigger.App.Update(TaskTrigger), LineItem, "creating task trigger")) return;

                if (WorkflowSourceAssociation != null && GeneralImports.EvaluateResultAndAddActionIfNecessary(LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.App.Update(WorkflowSourceAssociation), LineItem, "attach task template to workflow config")) return;
              
                if (!string.IsNullOrEmpty(Finder.ID))
                {
                    // The map entry is written last, so later rows and later imports can find this
                    // template by its sheet ID, both for reuse and for TriggeredBy.
                    ImportLogMap.App.Force(Finder.ID, OutsideSystemName, "tw_TaskTemplate", TaskTemplate.TaskTemplateID);
                }
            }
        }

        /// <summary>
        /// Produces extra columns for a mapped column whose name starts with "*"; it currently
        /// returns an empty dictionary for any input.
        /// </summary>
        public static ParameterDictionary Transform(string Key, string Value, string OriginalColumnName, ParameterDictionary RowData)
        {
            var ret = new ParameterDictionary();

            return ret;
        }

        /// <summary>
        /// Column names are the public property names of the finder, read by reflection; the order
        /// follows what reflection returns.
        /// </summary>
        public static List<string> GetAllMappedColumns()
        {
            var mapped = typeof(TaskTemplate.App.Finder).GetProperties().Select(x => x.Name).ToList();
            return mapped;
        }

        public static string GetStarterFileCSV()
        {
            var allMappedColumns = GetAllMappedColumns();
            // Names starting with "*" are replaced by the first key from Transform; all other
            // property names are used as they are, as the header row.
            var Cols = allMappedColumns.Select(x => x.StartsWith("*") ? Transform(x, "", "YourKey", null).Keys.FirstOrDefault().ToString() : x);

            string Tape = CSV.MakeLine(Cols.ToArray());
            return Tape;
        }

        public static byte[] GetStarterFileExcel()
        {
            var allMappedColumns = GetAllMappedColumns();
            // Same header rule as the CSV starter, written as the header row of a new workbook
            // named "TaskTemplate_Import.xlsx".
            var Cols = allMappedColumns.Select(x => x.StartsWith("*") ? Transform(x, "", "YourKey", null).Keys.FirstOrDefault().ToString() : x);

            return Galsanex.Common.Excel.Lib.SimpleExcelCreator.CreateWithHeaders("TaskTemplate_Import.xlsx", Cols.ToArray());
        }
    }
}
