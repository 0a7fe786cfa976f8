/*
 * Gathers student, admission and enrollment maintenance tools into one view. State properties
 * decide what data a screen loads, action properties change data, view links open other views, and
 * layout properties describe how each state is shown. Each state is tied to its layout by a
 * matching LayoutCommand string. Buttons and toolbar items refer to members through strings equal
 * to the member names, so renaming one side alone breaks the link. The status tool loads
 * qualifying admissions into a subview that reloads when its filters change, then passes the
 * checked rows to the status update action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Every getter below builds a new configuration object on each access. No configuration
    /// instance is shared between calls or users.
    /// </summary>
    public class AdmissionAndEnrollmentUtilityView : ViewConfiguration
    {
        #region Unclassified Data Fields

        [DataField]
        public string Username { get; set; }

        [DataField]
        public Guid EnrollmentID { get; set; }

        /// <summary>
        /// Carried on each qualifying admissions row without being shown. ChangeAdmissions reads it
        /// from every checked row and throws if a checked row lacks it.
        /// </summary>
        [DataField]
        public Guid AdmissionID { get; set; }

        /// <summary>
        /// The first column and the initial sort key of the qualifying admissions grid. Its caption
        /// is also used by AdmissionPersonTitle and PersonTitle, so all three appear as Student.
        /// </summary>
        [DataField, NiceName("Student"), Sortable]
        public string StudentTitle { get; set; }

        /// <summary>
        /// Second column of the qualifying admissions grid, captioned Last Enrolled Program.
        /// </summary>
        [DataField, NiceName("Last Enrolled Program"), Sortable]
        public string AdmittedProgramTitle { get; set; }

        [DataField, NiceName("Student"), Sortable]
        public string AdmissionPersonTitle { get; set; }

        /// <summary>
        /// Academic Year filter of the status form. The status state prefills it with the current
        /// term's SuperTermID when that term can be loaded.
        /// </summary>
        [DataField, SuperTerm.SuperTermPickList, NiceName("Academic Year")]
        public Guid SuperTermID { get; set; }

        [DataField, Term.TermPickList, NiceName("Term")]
        public Guid TermID { get; set; }

        /// <summary>
        /// The only nullable ID field here. It is the sole data field of the dashboard form and a
        /// filter on the status form, where it starts as Guid.Empty.
        /// </summary>
        [DataField, Program.ProgramPickList, NiceName("Program")]
        public Guid? ProgramID { get; set; }

        [DataField, NiceName("Program"), Sortable]
        public string ProgramTitle { get; set; }

        /// <summary>
        /// The status being searched for on the status form. ChangeAdmissions only checks that it
        /// is present.
        /// </summary>
        [DataField, PicklistField(
            PicklistName = typeof(MatriculationStatus.MatriculationStatusPickList),
             Mode = PicklistMode.CurrentIfSelectedOrCurrentAs), NiceName("Status")]
        public Guid MatriculationStatusID { get; set; }

        /// <summary>
        /// The target status passed to Admission.App.UpdateStatuses for every checked admission. It
        /// is not among the properties that reload the qualifying admissions subview.
        /// </summary>
        [DataField, PicklistField(
            PicklistName = typeof(MatriculationStatus.MatriculationStatusPickList),
             Mode = PicklistMode.CurrentIfSelectedOrCurrentAs), NiceName("Change Status To")]
        public Guid UpdateToMatriculationStatusID { get; set; }

        /// <summary>
        /// Identifies the person whose student records DoMergeStudents merges. It is a data field
        /// of the merge grid.
        /// </summary>
        [DataField]
        public Guid PersonID { get; set; }

        [DataField, NiceName("Student"), Sortable, Searchable]
        public string PersonTitle { get; set; }

        /// <summary>
        /// Shown in a 100-wide column beside the 500-wide person title on the merge grid.
        /// </summary>
        [DataField, NiceName("Number of Dups")]
        public int DuplicatesCount { get; set; }

        #endregion Unclassified Data Fields

        #region Single-State Libraries

        /// <summary>
        /// This library provides access to the state if you want to change states or controllers to this
        /// one.
        /// </summary>
        public StateConfiguration Utilities
        {
            get
            {
                // Entry state of the dashboard. Its lambda hands the incoming parameters back
                // unchanged as the form's data, so nothing is queried before UTILITIESFORM is
                // shown.
                return new StateConfiguration()
               {
                   Command = "UTILITIES"
                    ,
                   LayoutCommand = "UTILITIESFORM"
                   ,
                   Label = LabelConfiguration.TextOnly("Admission and Enrollment Utilities")
                   ,
                   Method = MethodConfiguration.LambdaMethod(
                        p =>
                        {
                            return p;
                        }
                   )
               };
            }
        }

        public StateConfiguration MergeStudents
        {
            get
            {
                // Rows come from Student.App.GetPossibleDuplicates and are shown in
                // MERGESTUDENTSFORM. The Merge Checked toolbar action on that form works against
                // these rows.
                return new StateConfiguration()
                {
                    Command = "MERGESTUDENTS"
                    ,
                    LayoutCommand = "MERGESTUDENTSFORM"
                    ,
                    OperatingOnTypes = new() { typeof(Student) }
                    ,
                    Method = MethodConfiguration.MethodInvoke(typeof(Student.App), "GetPossibleDuplicates")
                };
            }
        }

        public StateConfiguration UpdateMatriculationStatusBasedOnLatestEnrollment
        {
            get
            {
                // Builds a single starting row for the status form instead of querying admissions.
                // The qualifying admissions subview loads its own data separately.
                return new StateConfiguration()
                {
                    Command = "UPDATEMATRICULATIONSTATUSBASEDONLATESTENROLLMENT"
                    ,
                    LayoutCommand = "UPDATEMATRICULATIONSTATUSBASEDONLATESTENROLLMENTFORM"
                    ,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // SuperTermID stays null when there is no current term or the term cannot
                        // be loaded, leaving the Academic Year filter empty.
                        Guid? superTermID = null;
                        Guid? termID = ClientSettings.CurrentTerm.GetOtherOrValue();
                        if (termID.HasValue)
                        {
                            // The term is loaded only to read its SuperTermID, so the filter opens
                            // on the academic year that contains the current term.
                            var t = GalsanexCrudApplicationLogic<Term, Platform.Application.Data.tw_Term, Term.Full, Guid, Term.App>.Get(termID.Value);
                            if (t != null)
                                superTermID = t.SuperTermID;
                        }
                        // One anonymous row whose property names match the form's data fields.
                        // ProgramID and MatriculationStatusID start as Guid.Empty, and
                        // UpdateToMatriculationStatusID is not set.
                        return new List<object>() { new {
                                    SuperTermID = superTermID
                                    ,
                                    ProgramID = Guid.Empty
                                    ,
                                    MatriculationStatusID = Guid.Empty
                            } };
                    })
                };
            }
        }

        /// <summary>
        /// Find qualifying admissions (those that match the status) and show all of them (to some degree).
        /// </summary>
        public StateConfiguration QualifyingAdmissions
        {
            get
            {
                // Used as the subview inside the status form; no dashboard button names it.
                // Admission.App.GetForStatusChange supplies the rows, and QUALIFYINGADMISSIONSFORM
                // shows them as a checkable grid.
                return new StateConfiguration()
                {
                    Command = "QUALIFYINGADMISSIONS"
                    ,
                    LayoutCommand = "QUALIFYINGADMISSIONSFORM"
                   ,
                    Method = MethodConfiguration.MethodInvoke(typeof(Admission.App), "GetForStatusChange")
                   ,
                    OperatingOnTypes = new() { typeof(Admission) }
                };
            }
        }

        #endregion Single-State Libraries

        #region Single-Action Libraries

        /// <summary>
        /// close the window context
        /// </summary>
        public ActionConfiguration Close
        {
            // The merge and status forms place this action on their top toolbars under the name
            // Close.
            get { return ActionLibrary.Close("Close", "Cancel"); }
        }

        public ActionConfiguration GenerateMissingStudentIdentifications
        {
            get
            {
                // Runs Student.App.FillInMissingStudentIdentifications when the dashboard button
                // of the same name is pressed. It is flagged as changing data.
                return new ActionConfiguration()
                {
                    Command = "GENERATEMISSINGSTUDENTIDENTIFICATIONS",
                    Method = MethodConfiguration.MethodInvoke(typeof(Student.App), "FillInMissingStudentIdentifications"),
                    OperatingOnTypes = new() { typeof(Student) },
                    CausesDataChange = true
                };
            }
        }

        /// <summary>
        /// Actually merge them
        /// </summary>
        public ActionConfiguration DoMergeStudents
        {
            get
            {
                // Backs the Merge Checked toolbar button. The selection rule allows several rows,
                // but the method acts on the single PersonID found in its parameters.
                return new ActionConfiguration()
                {
                    Command = "DOMERGESTUDENTS"
                    ,
                    Label = LabelConfiguration.TextAndIcon("Merge Checked", "tw-icon-merge")
                    ,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
                   ,
                    OperatingOnTypes = new() { typeof(Student) }
                   ,
                    CausesDataChange = true
                    ,
                    Method = MethodConfiguration.LambdaMethod(
                        p =>
                        {
                            // Starts from success and adds each replace and delete result, so the
                            // caller receives the combined outcome of the whole merge.
                            var res = ValidationResultCollection.Success;
                            var idToUse = p.GetValueOr<Guid?>("PersonID", null);

                            // A missing PersonID throws before anything is merged.
                            if (idToUse == null) throw new Exception("A PersonID was not provided so I cannot continue!");

                            // Each other student of the person is merged onto the first one:
                            // what refers to it is moved to the first student, then the emptied
                            // duplicate is deleted.
                            var students = Student.App.GetByPersonID(idToUse.Value, null).PagedData;
                            // One data context is opened for all reference replacements and
                            // disposed after the loop. The deletes go through Student.App.Delete,
                            // which is not given this context.
                            using (var ctx = new Student().GetDataContext())
                                foreach (var duplicate in students.Skip(1))
                                {
                                    // Example: a person with students A, B and C keeps A.
                                    // References to B are moved to A and B is deleted, then the
                                    // same is done for C. With zero or one student, the loop body
                                    // never runs and Success is returned.
                                    res += FindGuid.ReplaceGuid(duplicate.StudentID, students.First().StudentID, ctx, new List<String> { "tw_Student" });
                                    // The delete runs only while the accumulated result is still
                                    // successful, so a duplicate whose references failed to move
                                    // is not removed.
                                    if (res.WasSuccessful) res += Student.App.Delete(duplicate.StudentID, true);
                                }

                            return res;
                        }
                    )
                };
            }
        }

        public ActionConfiguration CreateAttritionData
        {
            get
            {
                // Dashboard action that calls AttritionStatusJoin.App.FillInMissing. It sets no
                // label, selection rule or CausesDataChange flag.
                return new ActionConfiguration()
                {
                    Command = "CREATEATTRITIONDATA"
                    ,
                    Method = MethodConfiguration.MethodInvoke(typeof(AttritionStatusJoin.App), "FillInMissing")
                };
            }
        }

        /// <summary>
        /// Change Admissions
        /// </summary>
        public ActionConfiguration ChangeAdmissions
        {
            get
            {
                // Update Statuses button on the status form. It gathers the checked admissions
                // from the subview stored under Admissions and moves all of them to the chosen
                // target status in one call.
                return new ActionConfiguration()
                {
                    Command = "CHANGEADMISSIONS"
                    ,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                   ,
                    OperatingOnTypes = new() { typeof(Admission) }
                   ,
                    CausesDataChange = true
                    ,
                    Label = LabelConfiguration.TextAndIcon("Update Statuses", "tw-icon-save")
                    ,
                    Method = MethodConfiguration.LambdaMethod(
                        p =>
                        {
                            // The subview's rows arrive under the Admissions key, normally as an
                            // array of row objects.
                            var admissions = p.GetValueOr<object[]>("Admissions", null);
                            if (admissions == null || admissions.Length == 0)
                            {
                                // When no non-empty array is found, a single row dictionary under
                                // the same key is wrapped in a one-element array, so the loop
                                // below handles both shapes.
                                var single = p.GetValueOr<ParameterDictionary>("Admissions", null);
                                admissions = new object[] { single };
                                if (admissions == null) throw new Exception("Admissions array was not found!");
                            }
                            // The searched-for status is only required here. The update below uses
                            // just the target status and the collected admission IDs.
                            var matriculationStatusID = p.GetValueOr<Guid?>("MatriculationStatusID", null);
                            if (matriculationStatusID == null) throw new Exception("Please provide the Status to find.");
                            var updateToMatriculationStatusID = p.GetValueOr<Guid?>("UpdateToMatriculationStatusID", null);
                            if (updateToMatriculationStatusID == null) throw new Exception("Please provide the Status to update these Admissions to.");

                            var admissionIDs = new List<Guid>();
                            // Each row is read through its own ParameterDictionary. Include is the
                            // bulk-check property named by the grid, and a row without it counts
                            // as unchecked. Example: rows with Include true, false, true yield two
                            // IDs.
                            foreach (var a in admissions)
                            {
                                var inner = new ParameterDictionary(a);
                                var include = inner.GetValueOr("Include", false);
                                if (include)
                                {
                                    var admissionId = inner.GetValueOr<Guid?>("AdmissionID", null);
                                    if (admissionId == null) throw new Exception("An AdmissionID was null! Please contact tech support!");
                                    admissionIDs.Add(admissionId.Value);
                                }
                            }
                            // Throwing here keeps UpdateStatuses from ever being called with an
                            // empty list.
                            if (admissionIDs.Count == 0) throw new Exception("Please check at least one admission!");

                            // All checked admissions go to the update in a single call. On
                            // success, the returned message is replaced with a fixed confirmation
                            // text.
                            var res = Admission.App.UpdateStatuses(updateToMatriculationStatusID.Value, admissionIDs);
                            if(res.WasSuccessful)
                                res.Message = "The admissions' statuses were changed successfully!";
                            return res;
                        }
                    )
                };
            }
        }

        #endregion Single-Action Libraries

        #region Launch Library

        public ViewLinkConfiguration ChangeProgram
        {
            get
            {
                // Target of the dashboard's Change Programs button. It opens ChangeProgramView at
                // MAIN as an inline slide.
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(ChangeProgramView)
                    ,
                    Command = "MAIN"
                    ,
                    Launch = LaunchConfiguration.InlineSlide
                };
            }
        }

        public ViewLinkConfiguration EditEnrollment
        {
            get
            {
                // Opens EnrollmentView in EDIT as an inline slide. Its selection rule requires a
                // chosen row.
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(EnrollmentView)
                    ,
                    Command = "EDIT"
                    ,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                    ,
                    Launch = LaunchConfiguration.InlineSlide
                };
            }
        }

        public ViewLinkConfiguration EditAdmission
        {
            get
            {
                // The qualifying admissions grid names this link as its double-click target, so
                // double-clicking a row opens AdmissionView in EDIT as an inline slide.
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(AdmissionView)
                    ,
                    Command = "EDIT"
                    ,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                    ,
                    Launch = LaunchConfiguration.InlineSlide
                };
            }
        }

        /// <summary>
        /// runs the CreateAlumni process in the StudentUtilityView controller
        /// </summary>
        public ViewLinkConfiguration CreateAlumni
        {
            get
            {
                // Target of the dashboard's Create Alumni from Students button. It opens in a
                // separate window rather than inline.
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(StudentUtilityView)
                    ,
                    Command = "CREATEALUMNI"
                    ,
                    Launch = LaunchConfiguration.Window
                };
            }
        }

        public ViewLinkConfiguration CopyAssessments
        {
            get
            {
                // Target of the dashboard's Duplicate Assessments Between Assessment Periods By
                // Course button. It runs COPYASSESSMENTS of CourseUtilityView in a separate
                // window.
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(CourseUtilityView)
                    ,
                    Command = "COPYASSESSMENTS"
                    ,
                    Launch = LaunchConfiguration.Window
                };
            }
        }

        #endregion Launch Library

        #region Layout Library

        public LayoutConfiguration UtilitiesForm
        {
            get
            {
                // Dashboard shown by the UTILITIES state. It has two fixed field sets, neither
                // collapsed nor collapsible, each holding a horizontal row of four buttons that
                // name states, actions and links of views by member name.
                return new FormConfiguration()
                {
                    LayoutCommand = "UTILITIESFORM"
                    ,
                    DataFields = new() { "ProgramID" }
                    ,
                    Label = LabelConfiguration.TextOnly("Student and Admission Utilities")
                    ,
                    CssClass = "tw-dashboard-container clearfix"
                    ,
                    Items = new()
                    {
                        new FieldSetConfiguration()
                        {
                            // Student tools: merge duplicates, create alumni, assign addresses and
                            // generate missing identifications. The Admission and Enrollment set
                            // below follows the same pattern.
                            Label = LabelConfiguration.TextOnly("Student Utilities")
                            ,
                            Collapsed = false
                            ,
                            Collapsible = false
                            ,
                            Items = new()
                            {
                                ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,
                                    new List<LayoutFieldConfiguration>()
                                    {
                                        FieldConfiguration.Button(
                                            "MergeStudents",
                                            LabelConfiguration.TextAndIcon("Merge Duplicate Students","icon-book"))
                                        .WithCssClass("btn-info tw-metro-button longtxt"),
                                        FieldConfiguration.Button(
                                            "CreateAlumni",
                                            LabelConfiguration.TextAndIcon("Create Alumni from Students","icon-book"))
                                        .WithCssClass("btn-purple tw-metro-button longtxt"),
                                        FieldConfiguration.Button(
                                            "StudentsMissingAddress",
                                            LabelConfiguration.TextAndIcon("Assign Addresses to Students w/o Address","icon-book"))
                                        .WithCssClass("btn-warning tw-metro-button longtxt"),
                                        FieldConfiguration.Button(
                                            "GenerateMissingStudentIdentifications",
                                            LabelConfiguration.TextAndIcon("Auto Generate Missing Student Identifications","icon-book"))
                                        .WithCssClass("btn-purple tw-metro-button longtxt")
                                    }).WithAutoFlex(3)
                            }
                        },
                        new FieldSetConfiguration()
                        {
                            Label = LabelConfiguration.TextOnly("Admission and Enrollment Utilities")
                            ,
                            Collapsed = false
                            ,
                            Collapsible = false
                            ,
                            Items = new()
                            {
                                ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,
                                    new List<LayoutFieldConfiguration>()
                                    {
                                        FieldConfiguration.Button(
                                            "UpdateMatriculationStatusBasedOnLatestEnrollment",
                                            LabelConfiguration.TextAndIcon("Change Matriculation Status based on Latest Enrollment","icon-book"))
                                        .WithCssClass("btn-primary tw-metro-button longtxt"),
                                        FieldConfiguration.Button(
                                            "ChangeProgram",
                                            LabelConfiguration.TextAndIcon("Change Programs","icon-book"))
                                        .WithCssClass("btn-warning tw-metro-button longtxt"),
                                        FieldConfiguration.Button(
                                            "CopyAssessments",
                                            LabelConfiguration.TextAndIcon("Duplicate Assessments Between Assessment Periods By Course","icon-book"))
                                        .WithCssClass("btn-purple tw-metro-button longtxt"),
                                        FieldConfiguration.Button(
                                            "CreateAttritionData",
                                            LabelConfiguration.TextAndIcon("Create Attrition Status Data from Admission Logs","icon-book"))
                                        .WithCssClass("btn-purple tw-metro-button longtxt")
                                    }).WithAutoFlex(3)
                            }
                        }
                    }
                };
            }
        }

        public LayoutConfiguration MergeStudentsForm
        {
            get
            {
                // Sorted by PersonTitle, with Close and then Merge Checked on the top toolbar.
                return new FormConfiguration()
                {
                    LayoutCommand = "MERGESTUDENTSFORM"
                    ,
                    DataFields = new() { "PersonID", "PersonTitle", "DuplicatesCount" }
                    ,
                    ListenForDataChanges = true
                    ,
                    InitialSort = new SortBy() { PropertyName = "PersonTitle" }
                    ,
                    IgnoreDirty = true
                    ,
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("Close"),
                        ToolbarItemConfiguration.Action("DoMergeStudents")
                    }
                    ,
                    Items = new()
                    {
                        new GridConfiguration()
                        {
                            // Checking a row sets its Include property. The merge method itself
                            // reads only PersonID from its parameters.
                            IncludeBulkCheckAsPropertyName = "Include"
                            ,
                            ColumnSetup = new()
                            {
                                GridColumnConfiguration.Simple("PersonTitle", 500),
                                GridColumnConfiguration.Simple("DuplicatesCount", 100)
                            }
                        }
                    }
                };
            }
        }

        public LayoutConfiguration UpdateMatriculationStatusBasedOnLatestEnrollmentForm
        {
            get
            {
                // The four picklists hold the search filters and the target status. The Qualifying
                // Admissions subview is stored under Admissions, which ChangeAdmissions reads. The
                // subview reloads when ProgramID, SuperTermID or MatriculationStatusID change, but
                // not when UpdateToMatriculationStatusID changes.
                return new FormConfiguration()
                {
                    LayoutCommand = "UPDATEMATRICULATIONSTATUSBASEDONLATESTENROLLMENTFORM"
                    ,
                    DataFields = new() { "MatriculationStatusID", "SuperTermID", "ProgramID", "UpdateToMatriculationStatusID" }
                    ,
                    IgnoreDirty = true
                    ,
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("Close")
                    }
                    ,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("MatriculationStatusID")
                        ,
                        FieldConfiguration.Auto("SuperTermID")
                        ,
                        FieldConfiguration.Auto("ProgramID")
                        ,
                        FieldConfiguration.Auto("UpdateToMatriculationStatusID")
                        ,
                        SubviewConfiguration.SimpleAsFit("Qualifying Admissions",
                            typeof(AdmissionAndEnrollmentUtilityView), "QUALIFYINGADMISSIONS")
                            .WithPropertyName("Admissions")
                            .WithDataAwareness(new DataAwareChangeConfiguration() {
                                PropertyName = "ProgramID,SuperTermID,MatriculationStatusID",
                                Type = DataAwareChangeTypeEnum.BindCompleted})
                        ,
                        FieldConfiguration.Button("ChangeAdmissions")
                    }
                };
            }
        }

        public LayoutConfiguration QualifyingAdmissionsForm
        {
            get
            {
                // Shown inside the status form. AdmissionID is a data field but not a column, so
                // it travels with each row for ChangeAdmissions without being displayed.
                return new FormConfiguration()
                {
                    LayoutCommand = "QUALIFYINGADMISSIONSFORM"
                    ,
                    DataFields = new() { "StudentTitle", "AdmittedProgramTitle", "AdmissionID" }
                    ,
                    ListenForDataChanges = true
                    ,
                    InitialSort = new SortBy() { PropertyName = "StudentTitle" }
                    ,
                    Items = new()
                    {
                        new GridConfiguration() {
                            // This name must match the Include key that ChangeAdmissions reads to
                            // find the checked rows.
                            IncludeBulkCheckAsPropertyName = "Include"
                            ,
                            DoubleClickPropertyName = "EditAdmission"
                            ,
                            ColumnSetup = new() {
                                GridColumnConfiguration.Simple("StudentTitle", 300),
                                GridColumnConfiguration.Simple("AdmittedProgramTitle", 300),
                            }
                        }
                    }
                };
            }
        }

        #endregion Layout Library
    }
}
