/*
 * Configures the admin screens for recurrence rules: the grid, the new and edit forms, and the
 * toolbar actions, each exposed as a property that the framework looks up by command and
 * layout-command strings. Most variants are built by taking another property's configuration and
 * changing its command, layout, label or method. For example, ForExtendedCare starts from
 * ForParent, which starts from Grid and loads rows through RecurrenceRule.App.GetByParentID.
 * Server work is reached either by naming a RecurrenceRule.App method through
 * MethodConfiguration.MethodInvoke or by an inline lambda, as in EditForCourse and
 * DeleteForCourse. The nested ParentFinderView attaches a rule to a chosen parent, and the nested
 * NiceView presents rules as a join concern.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin.Views.Library;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Ajax;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

// ReSharper disable once CheckNamespace
namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Pairs each StateConfiguration with a LayoutConfiguration by matching strings: a state's
    /// LayoutCommand (for example "FORPARENTFORM") must equal the LayoutCommand set in the layout
    /// property, and toolbar items and buttons refer to actions by their property name. Renaming a
    /// property or a command string without updating every reference therefore silently breaks the
    /// link.
    /// </summary>
    public class RecurrenceRuleView : CrudViewBaseSimple<RecurrenceRule, RecurrenceRule.Full, RecurrenceRule.App, tw_RecurrenceRule, Guid>
    {
        /// <summary>The RecurrenceRule records of one system class: a tab of System Class's edit form.</summary>
        public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
            .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.RecurrenceRule.App), "GetByParentSystemClassID"));

        /// <summary>
        /// NewForm hides the ResourceID picker based on this value, so it decides whether the
        /// resource option appears.
        /// </summary>
        [DataField]
        public Guid? EventID
        {
            // Reads the EventID transform parameter on every access, so the value follows the
            // request parameters, not any stored state.
            get { return GetFromTransformParameters<Guid?>("EventID"); }
            // Assignments are discarded, so binding a value to this property has no effect on what
            // the getter returns.
            set { }
        }

        /// <summary>
        /// Loads its choices remotely from ResourcesForEventPickList. NewForm shows it only while
        /// EventID is not the string "null".
        /// </summary>
        [DataField, PicklistField(PicklistName = typeof (ResourcesForEventPickList), Mode = PicklistMode.Remote), NiceName("Add this Resource to generated occurrences")]
        public Guid? ResourceID { get; set; }

        /// <summary>
        /// Builds an HTML sentence from the current transform object. It is shown as the 600-wide
        /// column in OverrideGridColumns and is sent back as a parameter to DeleteForCourse.
        /// </summary>
        [DataField, NiceName("Rule Description")]
        public string RecurDescription
        {
            get
            {
                // The `as` cast gives null when TransformObject is missing or is not a
                // RecurrenceRule, which leads to the fallback text at the end.
                var recur = (TransformObject as RecurrenceRule);
                if (recur != null)
                {
                    var sb = "";
                    // A Count that is null, zero or negative falls through to the until-date
                    // wording. Only a positive Count uses the "for N times" wording.
                    if (recur.Count.GetValueOrDefault() > 0)
                    {
                        // With a Count of 5, this adds "Occurs starting <b>…</b> for <b>5</b>
                        // times ", where the date uses the M/d/yyyy pattern.
                        sb += string.Format("Occurs starting <b>{0:M/d/yyyy}</b> for <b>{1}</b> times ", recur.BeginDate, recur.Count);
                    }
                    else
                    {
                        // UntilDateTime is nullable. A null value formats as an empty string
                        // inside the bold tags.
                        sb += string.Format("Occurs from <b>{0:M/d/yyyy}</b> until <b>{1:M/d/yyyy}</b> ", recur.BeginDate, recur.UntilDateTime);
                    }
                    // Matches Frequency exactly and case-sensitively against "day", "week",
                    // "month" and "year". Any other value adds nothing, so the description ends
                    // after the date sentence.
                    switch (recur.Frequency)
                    {
                        case "day":
                            // BeginTime and EndTime are stored as ints (new rules default to 900
                            // and 1700) and are turned into display text by
                            // DateTimeHelper.MakeHumanTime.
                            sb += string.Format("every <b>{0} days</b> from <b>{1}</b> to <b>{2}</b>", recur.Interval, DateTimeHelper.MakeHumanTime(recur.BeginTime), DateTimeHelper.MakeHumanTime(recur.EndTime));
                            break;
                        case "week":
                            // An Interval of 1 reads "every week", and 2 reads "every 2 weeks".
                            // The day names come from the ByDay JSON through MakeDaysOfWeekString.
                            sb += string.Format("every {0} on {1} from <b>{2}</b> to <b>{3}</b>", (recur.Interval == 1 ? "week" : recur.Interval + " weeks"), MakeDaysOfWeekString(recur.ByDay), DateTimeHelper.MakeHumanTime(recur.BeginTime), DateTimeHelper.MakeHumanTime(recur.EndTime));
                            break;
                        case "month":
                            // The monthly wording uses the day of BeginDate as an ordinal, so a
                            // rule beginning on the 22nd reads "on the 22nd".
                            sb += string.Format("every {0} on the {1} from <b>{2}</b> to <b>{3}</b>", (recur.Interval == 1 ? "month" : recur.Interval + " months"), MakeNiceMonthDay(recur.BeginDate), DateTimeHelper.MakeHumanTime(recur.BeginTime), DateTimeHelper.MakeHumanTime(recur.EndTime));
                            break;
                        case "year":
                            // The yearly wording repeats BeginDate's month and day in M/d form.
                            sb += string.Format("every {0} on {1:M/d} from <b>{2}</b> to <b>{3}</b>", (recur.Interval == 1 ? "year" : recur.Interval + " years"), recur.BeginDate, DateTimeHelper.MakeHumanTime(recur.BeginTime), DateTimeHelper.MakeHumanTime(recur.EndTime));
                            break;
                    }
                    // Returns the HTML fragment as is, without encoding it here.
                    return sb;
                }
                else
                    return "Unable to build description.";
            }
            // Assignments are discarded; the description is always recomputed from the transform
            // object.
            set { }
        }

        [DataField, NiceName("Capacity For Occurrences")]
        public int Capacity { get; set; }

        /// <summary>
        /// New rules start with this set to true, through the NewValue attribute.
        /// </summary>
        [DataField, NiceName("Reconcile Occurrences to School Days", "When checked, occurrences will only be generated for days that are school days."), NewValue(true)]
        public bool ReconcileSchoolDays { get; set; }

        /// <summary>
        /// EditForCourse fills this with a comma-separated list of dates that have attendance, and
        /// EditForCourseForm shows it through its {{OccurrencesWithAttendance}} template.
        /// </summary>
        [DataField, DoNotEncode]
        public string OccurrencesWithAttendance { get; set; }

        public StateConfiguration ForExtendedCare
        {
            get
            {
                // Reuses ForParent, so rows are still loaded by RecurrenceRule.App.GetByParentID.
                // Only the command and the paired layout change.
                var state = ForParent;
                state.Command = "ForExtendedCare";
                state.LayoutCommand = "ForExtendedCareForm";
                return state;
            }
        }

        /// <summary>
        /// Starts from NewForParent, which starts from the base New state, then routes creation to
        /// RecurrenceRule.App.NewForExtendedCare.
        /// </summary>
        public StateConfiguration NewForExtendedCare
        {
            get
            {
                var state = NewForParent;
                state.Command = "NewForExtendedCare";
                state.LayoutCommand = "NewForExtendedCareForm";
                state.Label = LabelConfiguration.TextAndIcon("New", "tw-icon-addnew");
                // The method is resolved by name on RecurrenceRule.App, so its name must stay in
                // step with this string.
                state.Method = MethodConfiguration.MethodInvoke(typeof(RecurrenceRule.App), "NewForExtendedCare");
                return state;
            }
        }

        /// <summary>
        /// Built from scratch, so it inherits nothing from the base Edit state. It needs a selected
        /// row and loads it through RecurrenceRule.App.Get.
        /// </summary>
        public StateConfiguration EditForExtendedCare
        {
            get
            {
                var state = new StateConfiguration();
                state.Command = "EditForExtendedCare";
                state.LayoutCommand = "EditForExtendedCareForm";
                state.Label = LabelConfiguration.TextAndIcon("Update Occurrences", "tw-icon-edit");
                // RequiredAndEnableOn ties the button to the grid selection, so the form cannot
                // open without a chosen rule.
                state.Selection = SelectionConfiguration.RequiredAndEnableOn();
                state.Method = MethodConfiguration.MethodInvoke(typeof(RecurrenceRule.App), "Get");
                return state;
            }
        }

        public StateConfiguration ForCourse
        {
            get
            {
                // Pulling this from ForParent purely to ensure that the grid configuration is a match (should be)
                var state = ForParent;
                // The upper-case command and layout names must match ForCourseForm's LayoutCommand
                // "FORCOURSEFORM".
                state.Command = "FORCOURSE";
                state.LayoutCommand = "FORCOURSEFORM";
                return state;
            }
        }

        /// <summary>
        /// Opens the course edit form and uses a lambda, not a named App method, so it can add the
        /// list of attended dates to the loaded rule.
        /// </summary>
        public StateConfiguration EditForCourse
        {
            get
            {
                var state = new StateConfiguration();
                state.Command = "EditForCourse";
                state.LayoutCommand = "EDITFORCOURSEFORM";
                state.Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit");
                state.Selection = SelectionConfiguration.RequiredAndEnableOn();
                // The lambda receives the request parameters and returns the object whose fields
                // fill EditForCourseForm.
                state.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // When no RecurrenceRuleID is supplied, a blank RecurrenceRule.Full is
                    // returned with HasAttendanceData false, so the attendance warning stays
                    // hidden.
                    Guid? recurID = p.GetValueOr("RecurrenceRuleID", (Guid?) null);
                    var target = new RecurrenceRule.Full();
                    bool hasAttendanceData = false;
                    if (recurID != null)
                    {
                        string occurrencesWithAttendance = "";
                        // Loads the full rule first. The attendance fields below are then written
                        // onto this same object.
                        target = RecurrenceRule.App.GetFull((Guid) recurID);
                        // Orders occurrences by BeginDateTime so the listed dates appear in time
                        // order. One attendance query then runs for each occurrence.
                        var orderedOccurrences = Occurrence.App.GetByRecurrenceRuleID((Guid) recurID).OrderBy(x => x.BeginDateTime);
                        foreach (var occ in orderedOccurrences)
                        {
                            var attendances = Attendance.App.GetByParentID(occ.OccurrenceID);
                            // Only occurrences that have at least one attendance record are
                            // listed. Null or empty results are skipped.
                            if (attendances != null && attendances.Count > 0)
                            {
                                // Each entry is the short date followed by the record count. For
                                // example, two occurrences with 3 and 1 records produce "<date> (3
                                // records), <date> (1 records), " before trimming.
                                occurrencesWithAttendance += string.Format("{0} ({1} records), ", occ.BeginDateTime.ToShortDateString(), attendances.Count);
                                hasAttendanceData = true;
                            }
                        }
                        // TrimEnd strips the trailing ", " left by the last entry. With no
                        // attended occurrences the string stays empty.
                        target.OccurrencesWithAttendance = occurrencesWithAttendance.TrimEnd(new char[] { ',', ' ' });
                        // This flag drives the data-awareness rule in EditForCourseForm that hides
                        // the warning box when it is false.
                        target.HasAttendanceData = hasAttendanceData;
                    }
                    return target;
                });
                return state;
            }
        }

        /// <summary>
        /// Used as the base for SaveForExtendedCare, so those changes carry over to it.
        /// </summary>
        public override ActionConfiguration Save
        {
            get
            {
                var save = base.Save;
                save.OperatingOnTypes.Add(typeof (Occurrence)); // so the Occurrences views update
                save.RefreshKeyPropertyName = null;
                return save;
            }
        }

        /// <summary>
        /// Adding Occurrence here also reaches every action built from Delete: DeleteForCourse,
        /// DeleteForParent, ActivateOccurrences and DeactivateOccurrences.
        /// </summary>
        public override ActionConfiguration Delete
        {
            get
            {
                var delete = base.Delete;
                delete.OperatingOnTypes.Add(typeof (Occurrence));
                return delete;
            }
        }

        /// <summary>
        /// Deletes a course's rule in two round trips. The first call, with no Confirmed parameter,
        /// returns a blocking warning. The second call, with Confirmed true, deletes occurrences
        /// that have no attendance, detaches the ones that do, and then deletes the rule.
        /// </summary>
        public ActionConfiguration DeleteForCourse
        {
            get
            {
                // Starts from the Delete action, so Occurrence is already among its operating
                // types.
                var delete = Delete;
                delete.Command = "DeleteForCourse";
                delete.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    var result = ValidationResultCollection.Success;
                    // A Block-level result stops the action and carries the warning message. The
                    // client is expected to call again with Confirmed set.
                    if (p.GetValueOr("Confirmed", (bool?)null) == null)
                    {
                        result += new ValidationResult
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Block,
                            Message = "WARNING: This will delete all OCCURRENCES for days without any attendance taken yet (days with attendance taken already cannot be deleted and will be preserved). Are you sure you'd like to proceed?"
                        };
                    }
                    else if (p.GetValueOr("Confirmed", (bool?) null) == true)
                    {
                        // Both a missing id and an unknown id return early with a message and
                        // change nothing.
                        Guid? recurID = p.GetValueOr("RecurrenceRuleID", (Guid?) null);
                        if (recurID == null)
                        {
                            result.Message = "No Recurrence Rule to Delete";
                            return result;
                        }
                        // GetFull is used only to check that the rule exists and to obtain the
                        // object passed to Delete later.
                        var target = RecurrenceRule.App.GetFull((Guid) recurID);
                        if (target == null)
                        {
                            result.Message = "No Recurrence Rule to Delete";
                            return result;
                        }
                        // Collects the occurrences linked to this rule. Each one is either deleted
                        // or detached below.
                        var occurrences = Occurrence.App.GetByRecurrenceRuleID((Guid) recurID);
                        // Fetches attendance once through Search and filters it in memory for each
                        // occurrence, instead of querying for each occurrence.
                        var allAttendances = Attendance.App.Search().PagedData;
                        foreach (var occ in occurrences)
                        {
                            // An occurrence counts as attended only if some attendance row for it
                            // has an arrival or a departure status. A row with both statuses null
                            // does not protect it.
                            var hasAttendances = allAttendances.Count(a => a.ParentID == occ.OccurrenceID && (a.ArrivalStatusID != null || a.DepartureStatusID != null)) > 0;
                            // Occurrences without taken attendance are deleted, with true passed
                            // as the second argument to Occurrence.App.Delete.
                            if (!hasAttendances)
                                Occurrence.App.Delete(occ, true);
                            else
                            {
                                // Attended occurrences are kept but their RecurrenceRuleID is
                                // cleared, so deleting the rule does not remove them and their
                                // attendance.
                                occ.RecurrenceRuleID = null;
                                Occurrence.App.Update(occ);
                            }
                        }
                        // Adds the rule's delete result to the collection, so a failure there
                        // makes WasSuccessful false and skips the success message.
                        result += RecurrenceRule.App.Delete(target, true);
                    }
                    // On success, the message names the rule using the RecurDescription parameter
                    // the client sent. If that parameter is empty, the message is just "Deleted
                    // Recurrence Rule".
                    if (result.WasSuccessful)
                    {
                        string title = p.GetValueOr("RecurDescription", (string)null);
                        result.Message = string.Format("Deleted Recurrence Rule{0}", string.IsNullOrEmpty(title)? "": (": '" + title + "'"));
                    }
                    return result;
                });
                // Set after the method, so it replaces whatever label Delete carried.
                delete.Label = LabelConfiguration.TextAndIcon("Delete", "tw-icon-delete");
                return delete;
            }
        }

        /// <summary>
        /// Inherits Save's settings, including Occurrence in the operating types, then invokes
        /// RecurrenceRule.App.UpdateForExtendedCare. With Close set, the form closes after saving.
        /// </summary>
        public ActionConfiguration SaveForExtendedCare
        {
            get
            {
                var save = Save;
                save.Command = "SaveForExtendedCare";
                save.Label = LabelConfiguration.TextAndIcon("Save and Back", "tw-icon-saveandclose");
                save.Method = MethodConfiguration.MethodInvoke(typeof(RecurrenceRule.App), "UpdateForExtendedCare");
                save.Close = true;
                return save;
            }
        }

        /// <summary>
        /// Reuses the Delete action for its selection and operating-type settings, but calls
        /// RecurrenceRule.App.ActivateOccurrences. A question-type confirmation is shown before it
        /// runs.
        /// </summary>
        public ActionConfiguration ActivateOccurrences
        {
            get
            {
                // Because Occurrence is already among Delete's operating types, occurrence views
                // are included in the refresh after activation.
                var activate = Delete;
                activate.Command = "ActivateOccurrences";
                activate.Method = MethodConfiguration.MethodInvoke(typeof(RecurrenceRule.App), "ActivateOccurrences");
                activate.Label = LabelConfiguration.TextAndIcon("Activate", "tw-icon-activate");
                activate.Confirmation = new ConfirmationConfiguration()
                {
                    Message = "WARNING: Editing large amounts of occurrences can take a long time, please do not close the window.",
                    Title = "Bulk Activate",
                    Type = ConfirmationType.Question
                };
                return activate;
            }
        }

        /// <summary>
        /// The mirror of ActivateOccurrences. It calls DeactivateOccurrences and uses a danger-type
        /// confirmation.
        /// </summary>
        public ActionConfiguration DeactivateOccurrences
        {
            get
            {
                var deactivate = Delete;
                deactivate.Command = "DeactivateOccurrences";
                deactivate.Method = MethodConfiguration.MethodInvoke(typeof(RecurrenceRule.App), "DeactivateOccurrences");
                deactivate.Label = LabelConfiguration.TextAndIcon("Deactivate", "tw-icon-delete");
                deactivate.Confirmation = new ConfirmationConfiguration()
                {
                    Message = "Are you sure you want to deactivate these occurrences? WARNING: Editing large amounts of occurrences can take a long time, please do not close the window.",
                    Title = "Bulk Deactivate",
                    Type = ConfirmationType.Danger
                };
                return deactivate;
            }
        }

        /// <summary>
        /// Triggered by the button beside the Begin Time field in EditForCourseForm's sibling
        /// EditForExtendedCareForm. IsRequiredAndAutoSelectFirst makes a selection required and
        /// picks the first row automatically, and the posted BeginTime goes to
        /// RecurrenceRule.App.UpdateBeginTime.
        /// </summary>
        public ActionConfiguration UpdateBeginTime
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "UpdateBeginTime",
                    OperatingOnTypes = new List<Type>() { typeof(RecurrenceRule) },
                    CausesDataChange = true,
                    Label = LabelConfiguration.TextAndIcon("Update Begin Time", "tw-icon-save"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.MethodInvoke(typeof(RecurrenceRule.App), "UpdateBeginTime")
                };
            }
        }

        /// <summary>
        /// Paired with the End Time field in EditForExtendedCareForm. Apart from the command, label
        /// and App method, it is configured like UpdateBeginTime.
        /// </summary>
        public ActionConfiguration UpdateEndTime
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "UpdateEndTime",
                    OperatingOnTypes = new List<Type>() { typeof(RecurrenceRule) },
                    CausesDataChange = true,
                    Label = LabelConfiguration.TextAndIcon("Update End Time", "tw-icon-save"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.MethodInvoke(typeof(RecurrenceRule.App), "UpdateEndTime")
                };
            }
        }

        /// <summary>
        /// Paired with the Capacity field in EditForExtendedCareForm. The value typed there is sent
        /// to RecurrenceRule.App.UpdateCapacity.
        /// </summary>
        public ActionConfiguration UpdateCapacity
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "UpdateCapacity",
                    OperatingOnTypes = new List<Type>() { typeof(RecurrenceRule) },
                    CausesDataChange = true,
                    Label = LabelConfiguration.TextAndIcon("Update Capacity", "tw-icon-save"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.MethodInvoke(typeof(RecurrenceRule.App), "UpdateCapacity")
                };
            }
        }

        /// <summary>
        /// Lays out the extended-care edit screen as three field-and-button rows. Each button names
        /// an action property (UpdateBeginTime, UpdateEndTime, UpdateCapacity), and DataFields
        /// lists the rule's columns so they are present when those actions run.
        /// </summary>
        public LayoutConfiguration EditForExtendedCareForm
        {
            get
            {
                // The only toolbar item is Close, so no general save is offered on this form. Each
                // change is sent by its own Update button.
                return new FormConfiguration()
                {
                    LayoutCommand = "EditForExtendedCareForm",
                    DataFields = new List<string>() { "ParentID", "ParentSystemClassID", "BeginDate", "BeginTime", "EndTime", "UntilDateTime", "Duration", "Frequency", "Count", "Interval", "ByDay", "ByMonth", "Active", "Capacity"},
                    TopToolbar = new List<ToolbarItemConfiguration>() {ToolbarItemConfiguration.Action("Close")},
                    IgnoreDirty = true, // this key has been added because for this specific view's requirements:
                    // 1. When editing an extended care recurrence rule:
                    // ...a) update capacity should set the capacity of all occurrences in that rule to the "new capacity" in the screen
                    // ...b) update begin time should set the begin times on all those occurrences to the "new begin time"
                    // ...c) update end time should set the end times on all those occurrences to the "new end time"
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("<h1>IMPORTANT: You must click each individual Update button for each field you update. Changing the fields and hitting \"Back\" will do nothing. The Update button must be pressed for every update that occurs.</h1>"),
                        new FH(new FFH {
                            FieldConfiguration.TimeField("BeginTime", "Begin Time:", new TimeFieldConfiguration()),
                            FieldConfiguration.Button("UpdateBeginTime")}),
                        FieldConfiguration.TemplateField("<hr>"),
                        new FH(new FFH {
                            FieldConfiguration.TimeField("EndTime", "End Time:", new TimeFieldConfiguration()),
                            FieldConfiguration.Button("UpdateEndTime")}),
                        FieldConfiguration.TemplateField("<hr>"),
                        new FH(new FFH {
                            FieldConfiguration.Auto("Capacity")
                                .WithLabel(LabelConfiguration.TextOnly("New Capacity (Current Capacity is not shown here)")),
                                FieldConfiguration.Button("UpdateCapacity")})
                    }
                };
            }
        }

        /// <summary>
        /// Builds on ForParentForm and swaps the generic parent actions for the extended-care ones.
        /// </summary>
        public LayoutConfiguration ForExtendedCareForm
        {
            get
            {
                // ForParentForm has already renamed Edit to EditForParent and added NewForParent
                // and EditRecurrenceRule, which is why those are the names removed here.
                var layout = ForParentForm;
                layout.LayoutCommand = "ForExtendedCareForm";
                layout.TopToolbar.RemoveBy("EditRecurrenceRule");
                layout.TopToolbar.RemoveBy("EditForParent");
                layout.TopToolbar.RemoveBy("NewForParent");
                // Activate, Deactivate and Update Occurrences are added at the end of the toolbar.
                layout.TopToolbar.Add(ToolbarItemConfiguration.Action("ActivateOccurrences"));
                layout.TopToolbar.Add(ToolbarItemConfiguration.Action("DeactivateOccurrences"));
                layout.TopToolbar.Add(ToolbarItemConfiguration.Action("EditForExtendedCare"));
                // Inserting at index 0 puts NewForExtendedCare first, ahead of every other item.
                layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForExtendedCare"));
                layout.Items.RemoveBy("Count"); // extended care recurrence rules don't have a count (non-recurring, only on the group until date time somewhere)
                var grid = layout.Items.GetFirstGrid();
                // Clears the EditRecurrenceRule double-click set by ForParentForm, so
                // double-clicking a row opens nothing.
                grid.DoubleClickPropertyName = null;
                // Adds a zero-width RecurrenceRuleID column to the grid's column setup.
                grid.ColumnSetup.Add(GridColumnConfiguration.Simple("RecurrenceRuleID", 0));
                // Replaces the context menu built by ForParentForm with a single Delete entry.
                grid.ContextMenu = new List<ContextMenuConfiguration>() { new ContextMenuConfiguration() { PropertyName = "Delete", Title = "Delete" } };
                return layout;
            }
        }

        /// <summary>
        /// Extends the shared NewForm with capacity and school-day options.
        /// </summary>
        public LayoutConfiguration NewForExtendedCareForm
        {
            get
            {
                // Because NewForm is rebuilt on every access, the changes here do not affect other
                // users of NewForm.
                var layout = NewForm;
                // SaveForExtendedCare goes first, and SaveNewAndClose is then removed, so saving
                // runs through UpdateForExtendedCare.
                layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("SaveForExtendedCare"));
                layout.TopToolbar.RemoveBy("SaveNewAndClose");
                layout.LayoutCommand = "NewForExtendedCareForm";
                // Capacity and ReconcileSchoolDays must be listed as data fields for their values
                // to be sent with the form, in addition to being shown as items.
                layout.DataFields.Add("Capacity");
                layout.DataFields.Add("ReconcileSchoolDays");
                // The label says 0 means unlimited, and WithRequired makes an empty value invalid.
                layout.Items.Add(FieldConfiguration.Auto("Capacity").WithRequired().WithLabel(LabelConfiguration.TextOnly("Capacity for Each Occurrence (Enter '0' for Unlimited)")));
                layout.Items.RemoveBy("Count");  // extended care recurrence rules don't have a count (non-recurring, only on the group until date time somewhere)
                layout.Items.Add(FieldConfiguration.Auto("ReconcileSchoolDays"));
                return layout;
            }
        }

        /// <summary>
        /// Builds the course variant of the parent grid, replacing the generic edit and delete
        /// actions with the course ones.
        /// </summary>
        public LayoutConfiguration ForCourseForm
        {
            get
            {
                // Uses RunAdjustment on ForParentForm, as ForSystemClass does for Grid.
                var layout = RunAdjustment(ForParentForm);
                layout.LayoutCommand = "FORCOURSEFORM";
                // Removes both the plain names and the renamed ForParent names of edit and delete,
                // so only the course versions remain.
                layout.TopToolbar.RemoveBy("Edit");
                layout.TopToolbar.RemoveBy("Delete");
                layout.TopToolbar.RemoveBy("EditForParent");
                layout.TopToolbar.RemoveBy("DeleteForParent");
                layout.TopToolbar.RemoveBy("EditRecurrenceRule");
                // Both inserts use index 1, so EditForCourse, inserted second, ends up at index 1
                // and DeleteForCourse moves to index 2.
                layout.TopToolbar.InsertAt(1, ToolbarItemConfiguration.Action("DeleteForCourse"));
                layout.TopToolbar.InsertAt(1, ToolbarItemConfiguration.Action("EditForCourse"));
                return layout;
            }
        }

        /// <summary>
        /// Adds an attendance notice to the normal edit form, fed by EditForCourse's lambda.
        /// </summary>
        public LayoutConfiguration EditForCourseForm
        {
            get
            {
                // EditForCourse's LayoutCommand "EDITFORCOURSEFORM" selects this layout.
                var layout = RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFORCOURSEFORM";
                // OccurrencesWithAttendance and HasAttendanceData must be data fields for the
                // template below to read them.
                layout.DataFields.Add("OccurrencesWithAttendance");
                layout.DataFields.Add("HasAttendanceData");
                // The notice is placed first and hidden while HasAttendanceData is false. The
                // placeholder in double braces is filled with the listed dates.
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("<div class='tw-warning-message-wrapper' style='text-align: left; color: blue'><div style='text-align: center; font-weight: bold'>Please Be Advised</div>The days listed here already have attendance taken and cannot be overridden even if you edit the recurrence rule below. You may edit the recurrence rule without fear of losing attendance data.<br /><br />{{OccurrencesWithAttendance}}</div>").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "HasAttendanceData", Value = false, Type = DataAwareChangeTypeEnum.Hide }));
                return layout;
            }
        }

        /// <summary>
        /// Index 0 is empty so that keys "1" to "7" map directly to Mon to Sun.
        /// </summary>
        private readonly string[] _days_of_week = new string[] { "", "Mon", "Tues", "Wed", "Thurs", "Fri", "Sat", "Sun" };
        /// <summary>
        /// Turns ByDay JSON, an object whose keys are day numbers, into an English list. Only the
        /// keys are read; their values are ignored.
        /// </summary>
        private string MakeDaysOfWeekString(string byday)
        {
            // Both null and empty ByDay give an empty string, so the weekly description then has
            // nothing after "on".
            if (string.IsNullOrEmpty(byday)) return "";
            // Only a JSON object that deserializes to a string-keyed dictionary is handled here.
            var dict = JsonSerializer.Deserialize(byday) as Dictionary<string, object>;
            var sb = "";
            bool first = true;
            int i = 0;
            // Days appear in the dictionary's key order. Keys "1", "3" and "5" give "Mon, Wed and
            // Fri"; a single key "2" gives "Tues".
            foreach (var d in dict.Keys)
            {
                i++;
                // A key outside 0–7 throws IndexOutOfRangeException, and a non-numeric key throws
                // FormatException from int.Parse.
                var week = _days_of_week[int.Parse(d)];
                // No separator before the first day, " and " before the last, and ", " between the
                // others.
                if (first) first = false;
                else if (i == dict.Keys.Count) sb += " and ";
                else sb += ", ";
                sb += week;
            }
            return sb;
        }

        /// <summary>
        /// Adds an English ordinal suffix to the day of the month.
        /// </summary>
        private string MakeNiceMonthDay(DateTime date)
        {
            int day = date.Day;
            // Only 1, 21 and 31 take "st", so 11 falls through to "11th".
            if (day == 1 || day == 21 || day == 31) return string.Format("{0}st", day);
            if (day == 2 || day == 22) return string.Format("{0}nd", day);
            if (day == 3 || day == 23) return string.Format("{0}rd", day);
            // Every day not matched above, including 11, 12 and 13, gets "th". For example, 12
            // gives "12th".
            return string.Format("{0}th", day);
        }

        #region GridViewAdjustment

	    /// <summary>
	    /// Replaces the grid columns with the hidden key and the RecurDescription sentence, instead
	    /// of the raw field columns listed in GridColumns.
	    /// </summary>
	    public override List<GridColumnConfiguration> OverrideGridColumns
        {
            get
            {
                // ColumnSetup can be returned as a List of GridColumnConfiguration.
                var cs = new ColumnSetup();
                cs.Add(GridColumnConfiguration.Simple("RecurrenceRuleID", 0));
                cs.Add(GridColumnConfiguration.Simple("RecurDescription", 600));
                return cs;
            }
        }

        /// <summary>
        /// Makes the grid read-only in navigation: no context menu and no double-click action.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy(item => item.Type == ToolbarItemType.QuickLinks); // otherwise the new, etc get put in the quick links menu
            var grid = layout.Items.GetFirstGrid();
            // A layout without a grid is returned with only the toolbar changes.
            if (grid != null)
            {
                grid.ContextMenu = null;
                grid.DoubleClickPropertyName = null;
            }
            // Cleanup runs after the removal so the toolbar is tidied once all items are settled.
            layout.TopToolbar.Cleanup();
            return layout;
        }

        #endregion

        #region EditViewAdjustment

        /// <summary>
        /// Makes the edit form use the same items as the new form whenever the new-form override is
        /// defined.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideEditFormItems
        {
            get
            {
                List<LayoutFieldConfiguration> fields = OverrideNewFormItems;
                return fields;
            }
        }

        /// <summary>
        /// Keeps the base edit toolbar but swaps in the new form's items, so both forms show the
        /// same fields.
        /// </summary>
        public override LayoutConfiguration EditForm
        {
            get
            {
                LayoutConfiguration layout = base.EditForm;
                layout.Size = SizeConfiguration.Box(800, 400);
                // Reading NewForm here builds a whole new-form layout just to take its items,
                // including the ResourceID field.
                layout.Items = NewForm.Items;
                // ParentSystemClassID and ParentID are added as data fields so the parent link is
                // sent back on save even though those fields are not visible items.
                layout.DataFields = layout.DataFields.AddTo("ParentSystemClassID").AddTo("ParentID");
                // Only the three save buttons, matched by property name, have their Dirty setting
                // replaced with DisableUntil = false.
                layout.TopToolbar.ChangeBy(item => item.PropertyName == "SaveAndClose" || item.PropertyName == "SaveAndContinue" || item.PropertyName == "Save",
                                           item =>
                                           {
                                               item.Dirty = new DirtyConfiguration() { DisableUntil = false };
                                               return item;
                                           });
                return layout;
            }
        }

        /// <summary>
        /// Picks the New overload that takes a Guid and an int by reflection. If that signature
        /// changes, GetMethod returns null.
        /// </summary>
        public override MethodConfiguration NewMethodConfiguration
        {
            // The same two-argument New is used by NiceView's MethodForNewJoinObject.
            get { return MethodConfiguration.MethodInvoke(typeof(RecurrenceRule.App).GetMethod("New", new[] { typeof(Guid), typeof(int) })); }
        }

        /// <summary>
        /// The base for NewForParentForm, NewForExtendedCareForm and, through its items, EditForm.
        /// </summary>
        public override LayoutConfiguration NewForm
        {
            get
            {
                LayoutConfiguration layout = base.NewForm;
                layout.Size = SizeConfiguration.Box(800, 400);
                // The toolbar is cleaned after this removal because SaveAndContinue was the only
                // entry in the quick links menu.
                layout.TopToolbar.RemoveBy(item => item.PropertyName == "SaveAndContinue");
                layout.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(layout.TopToolbar); // cleans up the now empty quicklinks menu cause it's the only thing in it. No sense leaving it to mock us
                // EventID and ResourceID are added as data fields so the event context and the
                // chosen resource are sent with the form.
                layout.DataFields = layout.DataFields.AddTo("ParentSystemClassID").AddTo("ParentID").AddTo("EventID").AddTo("ResourceID");
                // Replaces the base items entirely with the shared recurrence items from
                // FormConfigurationLibrary.
                layout.Items = FormConfigurationLibrary.GetRecurrenceFormItems();
                // The hide rule compares EventID with the string "null", so the ResourceID picker
                // appears only when the form carries an event id.
                layout.Items.Add(FieldConfiguration.Auto("ResourceID")
                                                   .WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "EventID", Value = "null", Type = DataAwareChangeTypeEnum.Hide })
                    );
                return layout;
            }
        }

        #endregion

        #region "embedded views"

        // Set up to allow a universal parent parent view (to embed in a different "parent" edit view). Can make this like an editor
        // view launcher too with the addition of a very small amount of additional configuration around edit properties. But trying
        // to keep this API simple. This is the standard pattern for defining a parent child/friend relation though dependent except
        // for certain methods defined through the friend traits.
        #region ITraitParent

        public LayoutConfiguration ChangeForParentForm(LayoutConfiguration layout)
        {
            // Only EditForParent is removed; the rest of the parent-form layout passes through
            // unchanged.
            layout.TopToolbar.RemoveBy("EditForParent");
            return layout;
        }

        /// <summary>
        /// Replaces the state's operating types with RecurrenceRule plus any types TraitHelper
        /// reports for it.
        /// </summary>
        public StateConfiguration ChangeForRecurrenceRule(StateConfiguration state)
        {
            var types = new List<Type>() { typeof(RecurrenceRule) };
            // TraitHelper may return null. In that case only RecurrenceRule is listed.
            var traitTypes = TraitHelper.GetOperatingOnTypesFor<RecurrenceRule>();
            if (traitTypes != null)
            {
                // Each trait type is added to the list through AddTo.
                foreach (var type in traitTypes) types.AddTo(type);
            }
            state.OperatingOnTypes = types;
            return state;
        }

        /// <summary>
        /// The ParentFinder link goes first, New is removed, and the edit entry is renamed to
        /// EditParentDynamic so it opens the parent's own editor.
        /// </summary>
        public LayoutConfiguration ChangeForRecurrenceRuleForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
            layout.TopToolbar.RemoveBy("New");
            layout.TopToolbar.ChangePropertyName("EditForRecurrenceRuleForm", "EditParentDynamic");
            return layout;
        }

        #endregion

        /// <summary>
        /// ParentTitle and ParentSystemClassTitle are sortable and searchable grid fields.
        /// ForParentForm removes them because the parent is known there.
        /// </summary>
        [DataField, Sortable, Searchable, DoNotEncode, NiceName("Item Title")]
        public string ParentTitle { get; set; }

        [DataField, Sortable, Searchable, NiceName("Item Type")]
        public string ParentSystemClassTitle { get; set; }

        /// <summary>
        /// Chooses, per row, the view type that edits the row's parent, based on the transform
        /// object's ParentSystemClassID. EditParentDynamic reads it through
        /// GetViewNameFromPropertyName.
        /// </summary>
        [DataField]
        public Type EditorViewType
        {
            // The class id is read as a nullable int, so a missing value reaches TraitHelper as
            // null.
            get { return TraitHelper.GetEditorViewType(
                GetFromTransformObject<int?>("ParentSystemClassID")
            ); }
            set {  }
        }

        /// <summary>
        /// Always returns "EDIT". EditParentDynamic reads it as the command to run in the parent's
        /// view.
        /// </summary>
        [DataField]
        public string EditParentCommand
        {
            get { return "EDIT"; }
        }

        /// <summary>
        /// Gives the parent view the name of its primary-key parameter, so that EditParentDynamic
        /// can map ParentID onto it.
        /// </summary>
        [DataField]
        public string MapParentIDToOnEdit
        {
            get {
                // A missing ParentSystemClassID gives null right away.
                int? systemId = GetFromTransformObject<int?>("ParentSystemClassID");
                if (systemId != null)
                {
                    // SystemClass.App maps the class id to a CLR type. Without a match the result
                    // is null.
                    Type target = SystemClass.App.GetType(systemId.Value);
                    if (target != null)
                    {
                        // Activator.CreateInstance needs a public parameterless constructor, and
                        // it creates a new instance each time the property is read.
                        var o = Activator.CreateInstance(target) as IGalsanexLinqObject;
                        if (o != null)
                        {
                            string[] names = o.PrimaryKeyNames;
                            // Only the first primary key name is used. Null is returned when the
                            // class id is missing, the type is unknown, the type is not an
                            // IGalsanexLinqObject, or it has no key names.
                            if (names != null && names.Length > 0) return names[0];
                        }
                    }
                }
                return null;
            }
            set { }
        }

        /// <summary>
        /// The primary key. New rows get a fresh Guid through NewValue, and the field is hidden and
        /// disabled on forms.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Recurrence Rule"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public virtual Guid RecurrenceRuleID { get; set; }

        [IsRequired, NiceName("Item Title"), Sortable, DataField, DoNotEncode]
        public virtual Guid ParentID { get; set; }

        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Local), ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Item Type"), IsRequired, NiceName("Item Type"), Sortable, DataField, DoNotEncode]
        public virtual int ParentSystemClassID { get; set; }

        /// <summary>
        /// BeginDate sets the date in the description sentence and the ordinal used for monthly
        /// rules.
        /// </summary>
        [IsRequired, NiceName("Begin Date"), Sortable, DataField, DoNotEncode, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime), ManagedDate, ForceDateTimeToManagedDateString]
        public virtual DateTime BeginDate { get; set; }

        /// <summary>
        /// BeginTime and EndTime are ints with defaults of 900 and 1700, passed to
        /// DateTimeHelper.MakeHumanTime for display.
        /// </summary>
        [IsRequired, NiceName("Begin Time"), Sortable, DataField, DoNotEncode, NewValue(900)]
        public virtual int BeginTime { get; set; }

        [IsRequired, NiceName("End Time"), Sortable, DataField, DoNotEncode, NewValue(1700)]
        public virtual int EndTime { get; set; }

        /// <summary>
        /// Nullable. It is used in the description only when Count is not positive.
        /// </summary>
        [NiceName("Until Date Time"), Sortable, DataField, DoNotEncode, NewValue(NewValue.SpecialValue.Now), ManagedDateTime]
        public virtual DateTime? UntilDateTime { get; set; }

        [NiceName("Duration"), Sortable, DataField, DoNotEncode]
        public virtual int? Duration { get; set; }

        /// <summary>
        /// Defaults to "week". The description switch recognises only the four lower-case values.
        /// </summary>
        [IsRequired, NiceName("Frequency"), Sortable, DataField, DoNotEncode, StringLength(50), Searchable, NewValue("week")]
        public virtual string Frequency { get; set; }

        /// <summary>
        /// New rules start with a null Count, so their description uses the until-date wording.
        /// </summary>
        [NiceName("Count"), Sortable, DataField, DoNotEncode, NewValue(NewValue.SpecialValue.Null)]
        public virtual int? Count { get; set; }

        [NiceName("Interval"), Sortable, DataField, DoNotEncode, NewValue(1)]
        public virtual int? Interval { get; set; }

        /// <summary>
        /// Holds the JSON object parsed by MakeDaysOfWeekString. The default "" produces no day
        /// names.
        /// </summary>
        [NiceName("By Day"), Sortable, DataField, DoNotEncode, NewValue("")]
        public virtual string ByDay { get; set; }

        [NiceName("By Month"), Sortable, DataField, DoNotEncode, NewValue("")]
        public virtual string ByMonth { get; set; }

        /// <summary>
        /// Rendered as an HTML active or inactive span through BoolDisplay. The grid toolbar filter
        /// in GridTopToolbar filters on it.
        /// </summary>
        [NiceName("Active"), Sortable, DataField, DoNotEncode, BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown"), NewValue(true)]
        public virtual bool Active { get; set; }

        [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Opens the view named by the selected row's ViewName property in NEW mode. When that
        /// window returns, SaveParentFinderNew runs with all of its parameters ("*").
        /// </summary>
        public ViewLinkConfiguration ParentFinderNew
        {
            get
            {
                // ReturnParameters "*" forwards every returned parameter to the return action.
                return new ViewLinkConfiguration()
                {
                    Command = "NEW",
                    GetViewNameFromPropertyName = "ViewName",
                    Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window.WithReturnAction(new ReturnActionConfiguration() { ActionPropertyName = "SaveParentFinderNew", ReturnParameters = new List<string>() { "*" } }),
                };
            }
        }

        /// <summary>
        /// Links a newly created parent, returned from ParentFinderNew, to a new recurrence rule
        /// built from the request parameters.
        /// </summary>
        public ActionConfiguration SaveParentFinderNew
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "PARENTFINDERSAVENEW",
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Accepts either casing of the system-class key, trying "SystemClassID"
                        // first.
                        int? systemClassId = p.GetValueOr("SystemClassID", (int?)null) ?? p.GetValueOr("SystemClassId", (int?)null);
                        Guid? parentID = p.GetValueOr("PrimaryKeyID", (Guid?)null);
                        // If either the class id or the parent id is missing, it reports success
                        // without saving anything.
                        if (systemClassId == null) return ValidationResult.Successful;
                        if (parentID == null) return ValidationResult.Successful;
                        // The rule is first built from all parameters, then given the parent id
                        // and class, and then saved through Update.
                        var comp = RecurrenceRule.App.New(p);
                        comp.ParentID = (Guid)parentID;
                        comp.ParentSystemClassID = (int)systemClassId;
                        return RecurrenceRule.App.Update(comp);
                    })
                };
            }
        }

        /// <summary>
        /// Opens the nested ParentFinderView in a window, passing this view's RecurrenceRuleID as
        /// its ParentID parameter.
        /// </summary>
        public ViewLinkConfiguration ParentFinder
            {
                get
                {
                    // ParentFinderView.OnSelect is what saves the link once a parent is picked.
                    return new ViewLinkConfiguration()
                    {
                        ViewName = typeof (ParentFinderView),
                        Command = "FIND",
                        Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
                        Launch = LaunchConfiguration.Window,
                        ParameterMapping = new ParameterMap("RecurrenceRuleID", "ParentID")
                    };
                }
            }

        #endregion

        #region viewAdjustments

        /// <summary>
        /// Virtual, and the base for ForExtendedCare and ForCourse, so overriding it changes both.
        /// </summary>
        public virtual StateConfiguration ForParent
        {
            get
            {
                // Starts from Grid, so the grid's columns and settings carry over and only the
                // command, layout and method change.
                var state = Grid;
                state.Command = "FORPARENT";
                state.LayoutCommand = "FORPARENTFORM";
                // Rows come from RecurrenceRule.App.GetByParentID, resolved by name.
                state.Method = MethodConfiguration.MethodInvoke(typeof (RecurrenceRule.App), "GetByParentID");
                return state;
            }
        }

        /// <summary>
        /// Adapts the full grid for display inside a parent's edit form, where the parent is
        /// already known.
        /// </summary>
        public virtual LayoutConfiguration ForParentForm
        {
            get
            {
                // Each access to GridForm gives a layout that is changed in place below.
                var layout = GridForm;
                layout.LayoutCommand = "FORPARENTFORM";
                // Only grid items are changed; other layout items pass through.
                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("ParentID");
                    grid.ColumnSetup.RemoveBy("ParentTitle");
                    grid.ColumnSetup.RemoveBy("ParentSystemClassTitle");
                    // Double-clicking a row opens the rule itself through EditRecurrenceRule, not
                    // the relation edit.
                    grid.DoubleClickPropertyName = "EditRecurrenceRule";
                    // The new menu entry is inserted after Edit before Edit is retitled, because
                    // InsertAfter matches on the property name, which stays "Edit".
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                        new ContextMenuConfiguration() {PropertyName = "EditRecurrenceRule", Title = "Edit Recurrence Rule"}
                        );
                    // Only the title changes; the Edit menu entry still runs the Edit property.
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to Recurrence Rule";
                        return x;
                    });
                    return grid;
                });
                // AdjustGridSort runs after the columns are removed and before the data fields are
                // trimmed.
                AdjustGridSort(layout);
                var df = layout.DataFields;
                // The same three parent fields are removed from the data fields as from the grid
                // columns.
                df.Remove("ParentID");
                df.Remove("ParentTitle");
                df.Remove("ParentSystemClassTitle");
                // EditRecurrenceRule must be inserted before the rename on the next line, because
                // the match looks for "Edit".
                layout.TopToolbar.InsertBefore(i => i.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditRecurrenceRule"));
                // Edit and Delete are renamed to the ForParent variants, which is why later
                // layouts remove "EditForParent" and "DeleteForParent".
                layout.TopToolbar.ChangePropertyName("Edit", "EditForParent");
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
                // NewForParent goes at index 0, ahead of everything else.
                layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
                layout.TopToolbar.RemoveBy("EditParentDynamic");
                layout.Label = LabelConfiguration.TextOnly("Recurrence Rules");
                // Cleanup runs after all the inserts, removals and renames above.
                layout.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(layout.TopToolbar);
                // BottomToolbar can be null, so the Tree entry is removed only when a bottom
                // toolbar exists.
                if(layout.BottomToolbar != null)
                    layout.BottomToolbar.RemoveBy("Tree");
                return layout;
            }
        }

        /// <summary>
        /// Starts from the base New state with the command and layout renamed to the ForParent
        /// pair.
        /// </summary>
        public virtual StateConfiguration NewForParent
        {
            get
            {
                var state = New;
                state.Command = "NEWFORPARENT";
                state.LayoutCommand = "NEWFORPARENTFORM";
                // A null text leaves only the add icon on the button.
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// Adapts NewForm for use inside a parent: the parent fields are supplied by context, so
        /// they are removed.
        /// </summary>
        public virtual LayoutConfiguration NewForParentForm
        {
            get
            {
                var layout = NewForm;
                layout.LayoutCommand = "NEWFORPARENTFORM";
                // ParentID and ParentSystemClassID stay as data fields from NewForm but no longer
                // appear as items.
                layout.Items.RemoveBy("ParentID");
                layout.Items.RemoveBy("ParentSystemClassID");
                // The RecurrenceRuleID field is wrapped in a labelled panel fieldset at the same
                // position in the item list.
                layout.Items.ReplaceBy(x => x.PropertyName == "RecurrenceRuleID",
                                       new FieldSetConfiguration() 
                                                {Label = LabelConfiguration.TextOnly("Find an existing Recurrence Rule or create a new one..."), 
                                                Layout = FieldSetLayout.Panel,
                                                Items = 
                                                    new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("RecurrenceRuleID").WithSize(SizeConfiguration.Anchor95)}
                                                });
                
                // Focus goes to the RecurrenceRuleID field inside the new panel.
                layout.FocusPropertyName = "RecurrenceRuleID";
                return layout;
            }
        }

        /// <summary>
        /// Starts from the base Edit state with the command and layout renamed, and shares its
        /// label with EditButtonLabel.
        /// </summary>
        public virtual StateConfiguration EditForParent
        {
            get
            {
                var state = Edit;
                state.Command = "EDITFORPARENT";
                state.LayoutCommand = "EDITFORPARENTFORM";
                state.Label = LabelConfiguration.TextAndIcon("Edit Active", "tw-icon-edit-relation");
                return state;
            }
        }

        /// <summary>
        /// Drops the parent fields from EditForm, then lets MarkFirstFocusField choose the focus
        /// among the remaining items.
        /// </summary>
        public virtual LayoutConfiguration EditForParentForm
        {
            get
            {
                var layout = EditForm;
                layout.LayoutCommand = "EDITFORPARENTFORM";
                layout.Items.RemoveBy("ParentID");
                layout.Items.RemoveBy("ParentSystemClassID");
                // Runs after the removals so the focus cannot land on a removed parent field.
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Matches the EditForParent label so the base edit button reads the same.
        /// </summary>
        public override LabelConfiguration EditButtonLabel
        {
            get { return LabelConfiguration.TextAndIcon("Edit Active", "tw-icon-edit-relation"); }
        }

        /// <summary>
        /// Reopens this same view type in a window with the EDIT command for the selected rule.
        /// </summary>
        public virtual ViewLinkConfiguration EditRecurrenceRule
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(RecurrenceRuleView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Recurrence Rule", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }

        /// <summary>
        /// Opens this view in NEW mode in a window, with "*" listed in IgnoreParameters.
        /// </summary>
        public virtual ViewLinkConfiguration NewRecurrenceRule
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(RecurrenceRuleView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New RecurrenceRule", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string>() { "*" }
                };
            }
        }

        /// <summary>
        /// Reuses Delete, including Occurrence in its operating types, under the DELETEFORPARENT
        /// command that ForParentForm's rename points to.
        /// </summary>
        public ActionConfiguration DeleteForParent
        {
            get
            {
                var delete = Delete;
                delete.Command = "DELETEFORPARENT";
                delete.Label.Text = null; // one of the seperate views that doesn't need text (and the redundant text makes it too wide)
                return delete;
            }
        }

        #endregion

        #region viewAdapters

        /// <summary>
        /// The zero-width entries include EditorViewType, MapParentIDToOnEdit and
        /// EditParentCommand, the three properties that EditParentDynamic names. This puts their
        /// values into each grid row without showing them.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                return new FastColumnList()
                    {
                        {"RecurrenceRuleID", 0},
                        {"ParentID", 0},
                        {"ParentTitle", 200},
                        {"EditorViewType", 0},
                        {"MapParentIDToOnEdit", 0},
                        {"EditParentCommand", 0},
                        {"ParentSystemClassID", 0},
                        {"ParentSystemClassTitle", 100},
                        {"BeginDate", 120},
                        {"BeginTime", 120},
                        {"EndTime", 120},
                        {"UntilDateTime", 120},
                        {"Duration", 120},
                        {"Frequency", 120},
                        {"Count", 120},
                        {"Interval", 120},
                        {"ByDay", 120},
                        {"ByMonth", 120},
                        {"Active", 54}
                    };
            }
        }

        public override string GridLabelText
        {
            get { return "Recurrence Rules"; }
        }

        /// <summary>
        /// Rows start sorted by ParentSystemClassID in ascending order.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get { return new SortBy() { PropertyName = "ParentSystemClassID", Direction = SortDirection.Ascending }; }
        }

        /// <summary>
        /// Adds an Active/Inactive picklist filter and removes New from the standard grid toolbar.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var topToolbar = base.GridTopToolbar();
            // The filter is inserted after the QuickLinks item, so its position depends on
            // QuickLinks being present.
            topToolbar.InsertAfter(t => t.Type == ToolbarItemType.QuickLinks,
                ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Boolean, "By Active Status", 120)
                );
            // Cleanup runs on the list left after New is removed.
            topToolbar.RemoveBy("New").Cleanup();
            return topToolbar;
        }

        /// <summary>
        /// Opens the parent record's own editor. The view, parameter name and command all come from
        /// the selected row.
        /// </summary>
        public StateConfiguration EditParentDynamic
        {
            get
            {
                var state = Edit;
                state.Command = "EDITPARENTDYNAMIC";
                // The view type comes from the row's EditorViewType value.
                state.GetViewNameFromPropertyName = "EditorViewType";
                // Maps the row's ParentID onto the parameter named by MapParentIDToOnEdit. When
                // that is null, no key name is available for the mapping.
                state.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
                // The command is read from EditParentCommand, which is always "EDIT".
                state.GetCommandFromPropertyName = "EditParentCommand";
                state.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
                return state;
            }
        }

        public override string EditFormTitle
        {
            get { return "Edit Recurrence Rule"; }
        }

        /// <summary>
        /// Reuses the new-form items, removes the parent fields, and adds tabs for the rule's time
        /// slots, its occurrences and the modification details.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // OverrideNewFormItems wins when it is not null; otherwise NewFormFields is run
                // through AdjustNewFormItems.
                List<LayoutFieldConfiguration> configurations = OverrideNewFormItems ??
                    AdjustNewFormItems(NewFormFields);

                // The parent fields are removed here, after the items are chosen, so the edit form
                // never shows them.
                configurations.RemoveBy("ParentID");
                configurations.RemoveBy("ParentSystemClassID");

                // Both subviews open in their FORRECURRENCERULE mode. The modifiable tab is keyed
                // by RecurrenceRuleID.
                configurations.Add(new TabConfiguration()
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>()
                            {
                                SubviewConfiguration.SimpleAsFit("Activity Time Slots", typeof(ActivityTimeSlotView), "FORRECURRENCERULE"),
                                SubviewConfiguration.SimpleAsFit("Occurrences", typeof(OccurrenceView), "FORRECURRENCERULE"),
                                GetModifiableTab("RecurrenceRuleID")
                            }
                });

                return configurations;
            }
        }

        /// <summary>
        /// Starts from NewFormAdditionalDataFields and appends the four audit fields when missing.
        /// For example, the current list becomes RecurrenceRuleID, Created, CreatedBy, Modified,
        /// ModifiedBy.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var fields = NewFormAdditionalDataFields;
                // A list is used so the Contains checks prevent duplicates if the new-form list
                // already holds some audit fields.
                List<string> toAdd = fields.ToList();
                if (!toAdd.Contains("Created"))
                    toAdd.Add("Created");
                if (!toAdd.Contains("CreatedBy"))
                    toAdd.Add("CreatedBy");
                if (!toAdd.Contains("Modified"))
                    toAdd.Add("Modified");
                if (!toAdd.Contains("ModifiedBy"))
                    toAdd.Add("ModifiedBy");
                fields = toAdd.ToArray();
                return fields;
            }
        }

        public override string NewFormTitle
        {
            get { return "Add Recurrence Rule"; }
        }

        /// <summary>
        /// The default field order. EditFormFields removes ParentID and ParentSystemClassID from
        /// this list when no override is set.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
                           {
                               FieldConfiguration.Auto("ParentID"),
                               FieldConfiguration.Auto("ParentSystemClassID"),
                               FieldConfiguration.Auto("BeginDate"),
                               FieldConfiguration.Auto("BeginTime"),
                               FieldConfiguration.Auto("EndTime"),
                               FieldConfiguration.Auto("UntilDateTime"),
                               FieldConfiguration.Auto("Duration"),
                               FieldConfiguration.Auto("Frequency"),
                               FieldConfiguration.Auto("Count"),
                               FieldConfiguration.Auto("Interval"),
                               FieldConfiguration.Auto("ByDay"),
                               FieldConfiguration.Auto("ByMonth"),
                               FieldConfiguration.Auto("Active")
                           };
            }
        }

        /// <summary>
        /// The key is posted with the new form even though it is not a visible item.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get { return new[] { "RecurrenceRuleID" }; }
        }

        #endregion

        #region inner types

        #region ParentFinderViewType

        /// <summary>
        /// The finder window opened by ParentFinder. Picking a parent there creates and saves a
        /// recurrence rule linked to it.
        /// </summary>
        public class ParentFinderView : ParentFinderView<RecurrenceRule, RecurrenceRule>
        {
            /// <summary>
            /// Builds the rule from the incoming parameters and then sets the chosen parent and
            /// class, so those two override any same-named parameters.
            /// </summary>
            public override ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
            {
                var comp = RecurrenceRule.App.New(Parameters);
                comp.ParentID = ParentID;
                comp.ParentSystemClassID = ParentSystemClassID;
                // The rule id comes from the PrimaryKeyID parameter, or Guid.Empty when it is
                // absent.
                comp.RecurrenceRuleID = Parameters.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);
                return RecurrenceRule.App.Update(comp);
            }

            /// <summary>
            /// Returns a new list with only RecurrenceRule on each access.
            /// </summary>
            public override List<Type> OperatingOnTypes
            {
                get
                {                    
                    var types = new List<Type>();
                    types.Add(typeof(RecurrenceRule));
                    return types;
                }
            }

            /// <summary>
            /// Lets the finder's create-by-picklist option target RecurrenceRule.
            /// </summary>
            public class CreateByPickList : CreateByPickListBase
            {
                public override Type TargetType
                {
                    get { return typeof (RecurrenceRule); }
                }
            }
        }

        #endregion

        #region NiceViewType

        /// <summary>
        /// Presents recurrence rules as a join concern with quick add. Its fields mirror the main
        /// view, plus a title and the course attendance fields.
        /// </summary>
        public class NiceView : NiceOpenJoinCrudViewBase<
            RecurrenceRule,
            RecurrenceRule.Full,
            RecurrenceRule.App,
            tw_RecurrenceRule,
            Guid,
            RecurrenceRule,
            RecurrenceRule.Composite,
            Guid,
            RecurrenceRuleView.NiceView>
        {
            #region transform properties

            /// <summary>
            /// Named by JoinConcernTitlePropertyName as the title shown for each joined rule.
            /// </summary>
            [DataField]
            public string RecurrenceRuleTitle { get; set; }

            [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Recurrence Rule"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
            public virtual Guid RecurrenceRuleID { get; set; }

            [IsRequired, NiceName("Begin Date"), Sortable, DataField, DoNotEncode, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime), ManagedDate, ForceDateTimeToManagedDateString]
            public virtual DateTime BeginDate { get; set; }

            [IsRequired, NiceName("Begin Time"), Sortable, DataField, DoNotEncode, NewValue(900)]
            public virtual int BeginTime { get; set; }

            [IsRequired, NiceName("End Time"), Sortable, DataField, DoNotEncode, NewValue(1700)]
            public virtual int EndTime { get; set; }

            [NiceName("Until Date Time"), Sortable, DataField, DoNotEncode, NewValue(NewValue.SpecialValue.Now), ManagedDateTime]
            public virtual DateTime? UntilDateTime { get; set; }

            [NiceName("Duration"), Sortable, DataField, DoNotEncode]
            public virtual int? Duration { get; set; }

            [IsRequired, NiceName("Frequency"), Sortable, DataField, DoNotEncode, StringLength(50), Searchable, NewValue("week")]
            public virtual string Frequency { get; set; }

            [NiceName("Count"), Sortable, DataField, DoNotEncode, NewValue(NewValue.SpecialValue.Null)]
            public virtual int? Count { get; set; }

            [NiceName("Interval"), Sortable, DataField, DoNotEncode, NewValue(1)]
            public virtual int? Interval { get; set; }

            [NiceName("By Day"), Sortable, DataField, DoNotEncode, NewValue("")]
            public virtual string ByDay { get; set; }

            [NiceName("By Month"), Sortable, DataField, DoNotEncode, NewValue("")]
            public virtual string ByMonth { get; set; }

            [NiceName("Active"), Sortable, DataField, DoNotEncode, BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown"), NewValue(true)]
            public virtual bool Active { get; set; }

            [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
            public virtual DateTime Created { get; set; }

            [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
            public virtual Guid? CreatedBy { get; set; }

            [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
            public virtual DateTime Modified { get; set; }

            [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
            public virtual Guid? ModifiedBy { get; set; }

            [DataField, NiceName("Type of Parent")]
            public string ParentSystemClassTitle { get; set; }
            [DataField, NiceName("Parent")]
            public string ParentTitle { get; set; }
            /// <summary>
            /// Capacity, OccurrencesWithAttendance and HasAttendanceData mirror the main view's
            /// extra fields so the same data can pass through this view.
            /// </summary>
            [DataField]
            public int Capacity { get; set; }
            [DataField]
            public string OccurrencesWithAttendance { get; set; }

            [DataField]
            public bool HasAttendanceData { get; set; }

            #endregion

            #region transform overrides

            /// <summary>
            /// Adds RecurrenceRule to the base grid's operating types.
            /// </summary>
            public override StateConfiguration Grid
            {
                get
                {
                    var state = base.Grid;
                    state.OperatingOnTypes.Add(typeof(RecurrenceRule));
                    return state;
                }
            }

            /// <summary>
            /// An OverrideGridMethodConfiguration takes precedence. Otherwise the grid calls the
            /// SearchComposites overload that takes a Guid and a QueryModifier, found by
            /// reflection.
            /// </summary>
            public override MethodConfiguration GridMethodConfiguration
            {
                get { return OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke(typeof(RecurrenceRule.App).GetMethod("SearchComposites", new[] { typeof(Guid), typeof(QueryModifier) })); }
            }

            /// <summary>
            /// This and the following overrides return constants, and their setters discard any
            /// assignment.
            /// </summary>
            public override Type MainViewType
            {
                get { return typeof(RecurrenceRuleView); }
                set { }
            }

            /// <summary>
            /// The join concern is also RecurrenceRuleView, the same type as MainViewType.
            /// </summary>
            public override Type JoinConcernViewType
            {
                get { return typeof(RecurrenceRuleView); }
                set { }
            }

            /// <summary>
            /// Points quick-add titles at RecurrenceRuleTitle.
            /// </summary>
            public override string JoinConcernTitlePropertyName
            {
                get { return "RecurrenceRuleTitle"; }
                set { }
            }

            public override string QuickAddEmptyStringErrorMessage
            {
                get { return "Please provide a Recurrence Rule!"; }
                set { }
            }

            public override string QuickSaveMask
            {
                get { return "Saving Recurrence Rule"; }
                set { }
            }

            public override string AddLinkText
            {
                get { return "[+] Add Recurrence Rule..."; }
                set { }
            }

            /// <summary>
            /// Resolves to the New(Guid, int) overload, the same one NewMethodConfiguration picks
            /// by reflection.
            /// </summary>
            public override Func<Guid, int, RecurrenceRule> MethodForNewJoinObject
            {
                get { return RecurrenceRule.App.New; }
                set { }
            }

            /// <summary>
            /// Join objects and composites are saved through RecurrenceRule.App.Update and
            /// UpdateComposite, each returning a ValidationResultCollection.
            /// </summary>
            public override Func<RecurrenceRule, ValidationResultCollection> MethodForUpdateJoinObject
            {
                get { return RecurrenceRule.App.Update; }
                set { }
            }

            /// <summary>
            /// The composite factory takes a Guid, an int and a string.
            /// </summary>
            public override Func<Guid, int, string, RecurrenceRule.Composite> MethodForNewComposite
            {
                get { return RecurrenceRule.App.NewComposite; }
                set { }
            }

            /// <summary>
            /// Used when a quick-added composite is saved.
            /// </summary>
            public override Func<RecurrenceRule.Composite, ValidationResultCollection> MethodForUpdateComposite
            {
                get { return RecurrenceRule.App.UpdateComposite; }
                set { }
            }

            #endregion
        }

        #endregion

        #endregion
    }
}
