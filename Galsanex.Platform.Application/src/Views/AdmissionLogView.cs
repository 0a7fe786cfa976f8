/*
 * Configures the admin screens for admission log records. It builds a list of logs shown as inline
 * rows and an edit form whose Closed and Not Closed sections switch on the HasLeft flag. It also
 * builds two sets of grid, new, edit and delete states scoped to one matriculation status or one
 * admission. Each scoped state starts from a base configuration passed through RunAdjustment. It
 * then gives that state a command and a layout command that must match its form's layout command,
 * and it drops the field the parent relation already fixes. The overrides at the end supply the
 * grid columns, sort, titles and field lists. The data-bound properties mirror the record's
 * columns, and their attributes set keys, picklists, required fields and defaults.
 */
using Galsanex.Platform.Application.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Fields = Galsanex.Common.Admin.Views.Fast.Fields;
using static Galsanex.Common.Admin.Views.Fast;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments name the AdmissionLog data types and Guid as the key type, which
    /// matches the Guid primary key AdmissionLogID below.
    /// </summary>
    public class AdmissionLogView : CrudViewBaseSimple<AdmissionLog, AdmissionLog.Full, AdmissionLog.App, tw_AdmissionLog, Guid>
    {
        /// <summary>
        /// Flag read by the edit form's data-aware fieldsets: true shows the Closed section, any
        /// other value shows the Not Closed notice. AdjustEditForm adds it to the edit layout's
        /// data fields so the form has its value.
        /// </summary>
        [DataField]
        public bool HasLeft { get; set; }
        /// <summary>
        /// Attrition status chosen from its picklist in the Closed section of the edit form. The
        /// quick tip there tells the user to pick a new value whenever the closed status changes.
        /// </summary>
        [DataField]
        [AttritionStatusNoGraduatePickList]
        [NiceName("Attrition Status for Academic Year and Terms")]
        public string AttritionStatus { get; set; }
        /// <summary>
        /// LIST state that loads rows through AdmissionLog.App.GetListForUI. It uses the LISTFORM
        /// layout, so it pairs with ListForm, whose layout command must stay the same string. It
        /// lists both AdmissionLog and Admission as the types it operates on.
        /// </summary>
        public StateConfiguration List
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "LIST",
                    LayoutCommand = "LISTFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(AdmissionLog.App), "GetListForUI"),
                    OperatingOnTypes = new List<Type>() { typeof(AdmissionLog), typeof(Admission) }
                };
            }
        }

        /// <summary>
        /// Takes the base save action and appends AttritionStatusJoin to its operating types, so
        /// the save also covers that type along with the attrition status picked in the edit form.
        /// </summary>
        public override ActionConfiguration Save
        {
            get {
                var save = base.Save;
                save.OperatingOnTypes.Add(typeof(AttritionStatusJoin));
                return save;
            }
        }
        /// <summary>
        /// LISTFORM layout that shows each log as one inline row instead of a grid. DataFields
        /// names every value the row template reads, and ListenForDataChanges lets the rows react
        /// to data changes.
        /// </summary>
        public LayoutConfiguration ListForm
        {
            get
            {
                var form = new FormConfiguration
                {
                    LayoutCommand = "LISTFORM"
                        ,
                    DataFields = new List<string>() { "AdmissionLogID", "BeginDate", "MatriculationStatusTitle", "LeftDate", "LeftStatusTitle", "LeftReason" }
                        ,
                    ListenForDataChanges = true
                        ,
                    Items = new List<LayoutFieldConfiguration>()
                        {
                            new InlineListConfiguration(){
                                // The row pairs a Handlebars-style template with an Edit button
                                // that needs a selected row. The template always shows the opening
                                // status and BeginDate. The left part appears only when
                                // LeftStatusTitle is not empty, and the reason line only when
                                // LeftReason is not empty. For example, an open log shows just its
                                // icon, status and begin date.
                                Items = new List<LayoutFieldConfiguration>(){
                                    new Horizontal(new Fields.Horizontal
                                        {
                                            {FieldConfiguration.TemplateField(@"
                                        <span style='display: inline-block'><i class='icon-user-plus' style='color: #59A84B; font-size: 16px;'></i> {{MatriculationStatusTitle}}: {{date BeginDate ""m/d/Y""}}</span>
                                        {{#notEmpty LeftStatusTitle}} &nbsp;&nbsp;<span style='display: inline-block'><i class='icon-angle-double-right' style=''></i>&nbsp;&nbsp; <i class='icon-user-times' style='color: #CA5952; font-size: 16px;'></i> {{LeftStatusTitle}}: {{date LeftDate ""m/d/Y""}}</span>
                                            <span style='display: inline-block; font-style: italic'>{{#notEmpty LeftReason}}  Reason: {{LeftReason}}{{/notEmpty}}</span>
                                        {{/notEmpty}}
                                        "), 10},
                                            {FieldConfiguration.Button("Edit").WithSelection(SelectionConfiguration.IsRequired()), 2},
                                        }
                                )
                                .WithCssClass("tw-admission-log-view-log-row")
                                }
                            }
                        }
                };

                return form;
            }
        }

        /// <summary>
        /// Template named by the Closed section of the edit form. It reads BadDate, SuperTerms,
        /// Terms and FutureEnrollments from the data it is rendered with; none of these are
        /// properties of this view. When BadDate is truthy, only the prompt to enter a valid Left
        /// Date appears.
        /// </summary>
        [TemplateField]
        public string AttritionTemplate { get {
                string str;

                #region Template

                // Otherwise it shows three columns, and each prints None. when its list is empty.
                // The advisory about unenrolling appears only when FutureEnrollments has entries,
                // and each future entry is shown as its term title and program title.
                str = @"The student will be marked as indicated below for the following Academic Year and Term(s):<br/>
                                                                {{#if BadDate}}Enter a valid Left Date{{/if}}
                                                                {{#unless BadDate}}
                                                                <div style='clear: right; float: left; width: 100%; margin-top: 10px;'>
                                                                    <div style='float: left; width: auto; margin-right: 25px;'>
                                                                        <strong>Academic Year:</strong>  {{#empty SuperTerms}}None.{{/empty}}
                                                                        <ul>                                                                        
                                                                        {{#each SuperTerms}}
                                                                            <li>{{Title}}</li>
                                                                        {{/each}}
                                                                        </ul>
                                                                    </div>
                                                                    <div style='float: left; width: auto; margin-right: 25px;'>
                                                                        <strong>Term(s):</strong>  {{#empty Terms}}None.{{/empty}}
                                                                        <ul>
                                                                        {{#each Terms}}
                                                                            <li>{{Title}} ({{Code}})</li>
                                                                        {{/each}}
                                                                        </ul>
                                                                    </div>
                                                                    <div style='float: left; width: auto'>
                                                                        <strong>Future Enrollment(s):</strong>  {{#empty FutureEnrollments}}None.{{/empty}}
                                                                        {{#notEmpty FutureEnrollments}}
                                                                            <div class='tw-assessment-note alert alert-info'><span class='text-danger' style='color: red; font-weight: bold' ><i class='icon-exclamation-triangle bigger-130' style='color: red !important'></i> ADVISORY:</span> This student is enrolled in the future term(s) listed below. It is <em>highly</em> advisable to go unenroll this student from any future enrollment(s), otherwise the student will appear on school lists (e.g., directories) in the future term(s).</div>
                                                                        {{/notEmpty}}
                                                                        <ul>
                                                                        {{#each FutureEnrollments}}
                                                                            <li>{{TermTitle}} - {{ProgramTitle}}</li>
                                                                        {{/each}}
                                                                        </ul>
                                                                    </div>
                                                                </div>
                                                                {{/unless}}
                                                              ";

                #endregion

                return str;
            } }

        /// <summary>
        /// Replaces, rather than extends, the base operating types, so the edit state covers
        /// AdmissionLog alone. It also secures the state with the EDIT permission on AdmissionLog.
        /// </summary>
        public override StateConfiguration Edit
        {
            get
            {
                var edit = base.Edit;

                edit.OperatingOnTypes = new List<Type>() { typeof(AdmissionLog) };
                edit.SecureWith = new ViewSecurity(typeof(AdmissionLog), "EDIT");
                return edit;
            }
        }
        /// <summary>
        /// Adds HasLeft to the data fields and turns on data-change listening, both of which the
        /// data-aware fieldsets below need. The whole Items list is then reassigned, so any fields
        /// the incoming layout carried are dropped from the edit form.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            layout.DataFields.Add("HasLeft");
            layout.ListenForDataChanges = true;
            layout.Items = new List<LayoutFieldConfiguration>(){
                FieldConfiguration.TemplateField("If you are changing Admission Log Dates for Future Logs, don't forget to adjust Enrollments accordingly."),
                new FieldSetConfiguration{
                    Label = LabelConfiguration.TextOnly("Opened"),
                    Items = new List<LayoutFieldConfiguration>{
                        new Horizontal(new Fields.Horizontal{
                            FieldConfiguration.Auto("MatriculationStatusID", "Open Status (Admission/Re-Admission Type)"),
                            FieldConfiguration.Auto("BeginDate", "Open Date (Admission/Re-Admission Date)"),
                        })
                    }
                },
                new FieldSetConfiguration{
                    Label = LabelConfiguration.TextOnly("Closed"),
                    Items = new List<LayoutFieldConfiguration>{
                        new Horizontal(new Fields.Horizontal{
                            FieldConfiguration.Auto("LeftStatusID", "Closed Status (Attrition Type)"),
                            FieldConfiguration.Auto("LeftDate", "Closed Date (Attrition Date)"),
                        }),
                        FieldConfiguration.Auto("LeftReason", "Reason for attrition: provide the reason why the student withdrew/left below (optional)"),
                        FieldConfiguration.TemplateField("AttritionTemplate"),
                        FieldConfiguration.Auto("AttritionStatus", "New attrition status is required if changing closed status (attrition type)").WithQuickTip("You must select a new attrition status if you are editing this student's attrition. JalmeVo needs this information to ensure that the student is placed into the correct attrition category."),
                    },
                    DataAwareness = new DataAwareChangeConfiguration{ 
                        PropertyName="HasLeft",
                        Type = DataAwareChangeTypeEnum.IsMatch,
                        Value = true,
                    }
                    
                },
                new FieldSetConfiguration{
                    Label = LabelConfiguration.TextOnly("Not Closed"),
                    Items = new List<LayoutFieldConfiguration>{
                        FieldConfiguration.TemplateField("This Admission Log has not been marked as Left.  Please use the Admission or Student Form to mark the Admission as Left or Graduated.")
                    },
                    DataAwareness = new DataAwareChangeConfiguration{ 
                        PropertyName="HasLeft",
                        Type = DataAwareChangeTypeEnum.NotMatch,
                        Value = true
                    }
                }
            };
            // The same layout instance that came in is returned after it has been changed in
            // place.
            return layout;

        }
        
        /// <summary>
        /// Primary key, set to a new Guid when a record is created. It is hidden and disabled in
        /// forms. The relation forms wrap its field in an anchor fieldset.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Admission Logs")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual System.Guid AdmissionLogID { get; set; }
        /// <summary>
        /// Required link to the parent admission, picked from a grid-mode admission picklist. Its
        /// ForeignKey attribute names AdmissionTitle as the companion display property.
        /// ForAdmission filters the scoped grid on this property.
        /// </summary>
        [PicklistField(PicklistName=typeof(Admission.AdmissionPickList), Mode = PicklistMode.Grid)]
        [ForeignKey(typeof(Admission), "AdmittedDate", "AdmissionTitle", "Admission")]
        [IsRequired]
        [NiceName("Admission")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Guid AdmissionID { get; set; }
        /// <summary>
        /// Display text for the linked admission. It is the grid's initial sort key and is removed
        /// from the grid when the grid is already scoped to one admission.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Admission")]
        public string AdmissionTitle { get; set; }
        /// <summary>
        /// Required opening status. Its picklist attribute differs from the one on LeftStatusID,
        /// although both keys point at MatriculationStatus. ForMatriculationStatus filters on this
        /// property.
        /// </summary>
        [MatriculationStatusNotLeftPickList]
        [ForeignKey(typeof(MatriculationStatus), "Title", "MatriculationStatusTitle", "Matriculation Status")]
        [IsRequired]
        [NiceName("Matriculation Status")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Guid MatriculationStatusID { get; set; }
        /// <summary>
        /// Display title for MatriculationStatusID, shown in list rows and grid columns. The
        /// status-scoped grid removes it.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Matriculation Status")]
        public string MatriculationStatusTitle { get; set; }
        /// <summary>
        /// Opening date stored as a string of at most 50 characters and marked as a managed date.
        /// New records start with an empty string, and the field is required, so a value must be
        /// entered before saving.
        /// </summary>
        [IsRequired]
        [NiceName("Begin Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        public virtual System.String BeginDate { get; set; }
        /// <summary>
        /// Nullable, so a log that is still open has no left status. The list row template hides
        /// the whole left part while LeftStatusTitle is empty.
        /// </summary>
        [MatriculationStatusLeftPickList]
        [ForeignKey(typeof(MatriculationStatus), "Title", "LeftStatusTitle", "Left Status")]
        [NiceName("Left Status")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Guid? LeftStatusID { get; set; }
        /// <summary>
        /// Display title for LeftStatusID. The list row template tests this value with notEmpty to
        /// decide whether to show the closing details.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Left Status")]
        public string LeftStatusTitle { get; set; }
        /// <summary>
        /// Closing date, stored like BeginDate as a managed string of at most 50 characters with an
        /// empty default. Unlike BeginDate, it is not required.
        /// </summary>
        [NiceName("Left Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        public virtual System.String LeftDate { get; set; }
        /// <summary>
        /// Free-text reason shown as a text area. The list row prints it only when it is not empty.
        /// </summary>
        [NiceName("Left Reason")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        public virtual System.String LeftReason { get; set; }
        /// <summary>
        /// Audit timestamp set to the current time on creation and shown disabled.
        /// EditFormAdditionalDataFields makes sure it is loaded on edit.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual System.DateTime Created { get; set; }

        /// <summary>
        /// Nullable audit user key, shown disabled and added to the edit data fields.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual System.Guid? CreatedBy { get; set; }
        /// <summary>
        /// Modification timestamp, defaulting to the current time like Created.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual System.DateTime Modified { get; set; }

        /// <summary>
        /// Nullable audit user key for the last change, added to the edit data fields.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual System.Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Grid state for the logs of one matriculation status. It loads rows through
        /// GetByMatriculationStatusID, matched on MatriculationStatusID. Its layout command must
        /// equal the one set in ForMatriculationStatusForm.
        /// </summary>
        public virtual StateConfiguration ForMatriculationStatus {
            get {
                var a = RunAdjustment(Grid);
                a.Command = "FORMATRICULATIONSTATUS";
                a.LayoutCommand = "FORMATRICULATIONSTATUSFORM";
                a.Method = MethodConfiguration.MethodInvoke(typeof(AdmissionLog.App), "GetByMatriculationStatusID");
                a.OperatingOnTypeMatchPropertyName = "MatriculationStatusID";
                return a;
            }
        }

        /// <summary>
        /// Reworks the base grid form for the status-scoped grid. It reroutes delete, double-click,
        /// edit and new to the ForMatriculationStatus states so that actions stay within the same
        /// relation.
        /// </summary>
        public virtual LayoutConfiguration ForMatriculationStatusForm {
            get {
                var a = RunAdjustment(GridForm);
                a.LayoutCommand = "FORMATRICULATIONSTATUSFORM";
                a.Items.ChangeBy(item => item is GridConfiguration, item => {
                    var cv = item as GridConfiguration;

                    // Every row shares the same status here, so its title column is removed.
                    cv.ColumnSetup.RemoveBy("MatriculationStatusTitle");

                    // Delete in the row menu now targets DeleteForMatriculationStatus and reads
                    // Remove.
                    cv.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
                        x => {
                            x.PropertyName = "DeleteForMatriculationStatus";
                            x.Title = "Remove";
                            return x;
                        });

                    // Double-click opens EditForMatriculationStatus instead of the plain edit
                    // state.
                    cv.DoubleClickPropertyName = "EditForMatriculationStatus";

                    // A second edit entry is inserted right after the existing Edit item. That
                    // item keeps its PropertyName and is only retitled on the next statement, so
                    // both entries stay in the menu.
                    cv.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration{ PropertyName = "EditForMatriculationStatus", Title = "Edit "});

                    cv.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x=> { x.Title = "Edit Relationship to "; return x;});

                    return cv;
                } );
                // The New button opens the scoped new state, which drops MatriculationStatusID
                // from its form.
                a.TopToolbar.ChangePropertyName("New", "NewForMatriculationStatus");
                // The sort is adjusted only when the adjusted grid form has no initial sort yet,
                // so an existing sort is left as it is.
                if (a.InitialSort == null) {
                    AdjustGridSort(a);
                }
                a.TopToolbar.ChangePropertyName("Delete", "DeleteForMatriculationStatus");
                a.Label = LabelConfiguration.TextOnly("Admission Logs");
                if (a.BottomToolbar != null) {
                    a.BottomToolbar.RemoveBy("Tree"); //we dont know a grid tree for this relationship
                }
                // Focus is computed after all item changes so it points at a field still present
                // in the final layout.
                a.FocusPropertyName = FirstFocusableField(a.Items);
                return a;
            }
        }

        /// <summary>
        /// Header for the scoped new form. It reads Title from the __view object in the template
        /// data.
        /// </summary>
        [TemplateField]
        public string NewForMatriculationStatusTemplate { get {
                return @"<div class='tw-info-header'>Add Admission Log to Matriculation Status <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            } }

        /// <summary>
        /// New state for the status-scoped grid. Its commands must match
        /// NewForMatriculationStatusForm, and its label is an icon with no text.
        /// </summary>
        public virtual StateConfiguration NewForMatriculationStatus {
            get {
                var a = RunAdjustment(New);
                a.Command = "NEWFORMATRICULATIONSTATUS";
                a.LayoutCommand = "NEWFORMATRICULATIONSTATUSFORM";
                a.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return a;
            }
        }

        /// <summary>
        /// Removes MatriculationStatusID from the new form and inserts the header template at
        /// position 0. It then swaps the AdmissionLogID field for an anchor fieldset offering to
        /// find or create a log. Enter is bound to SaveNewAndNew after the button is renamed to
        /// that name, so the bound name exists on the toolbar.
        /// </summary>
        public virtual LayoutConfiguration NewForMatriculationStatusForm {
            get {
                var a = RunAdjustment(NewForm);
                var p = new ParameterMap("AdmissionLogTitle", "AdmissionLogTitle");
                a.LayoutCommand = "NEWFORMATRICULATIONSTATUSFORM";
                a.Items.RemoveBy("MatriculationStatusID");
                a.Label.Text = "Add Admission Log to Matriculation Status";
                a.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForMatriculationStatusTemplate"));
                a.Items.ReplaceBy(x => x.PropertyName == "AdmissionLogID",
                    new FieldSetConfiguration{
                        Label = LabelConfiguration.TextOnly("Find an existing Admission Log or create a new one..."),
                        Layout = FieldSetLayout.Anchor,
                        Items = new List<LayoutFieldConfiguration>{
                                FieldConfiguration.Auto("AdmissionLogID").WithSize(SizeConfiguration.Anchor95)
                            }
                    }
                );
                a.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                a.TopToolbar.SetEnter("SaveNewAndNew");
                a.FocusPropertyName = FirstFocusableField(a.Items);
                return a;
            }
        }

        /// <summary>
        /// Edit state reached from the status-scoped grid by double-click or the inserted menu
        /// entry. It builds on Edit, so it keeps the AdmissionLog-only operating type and the EDIT
        /// security.
        /// </summary>
        public virtual StateConfiguration EditForMatriculationStatus {
            get {
                var a = RunAdjustment(Edit);
                a.Command = "EDITFORMATRICULATIONSTATUS";
                a.LayoutCommand = "EDITFORMATRICULATIONSTATUSFORM";
                a.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return a;
            }
        }

        /// <summary>
        /// Edit form without the MatriculationStatusID field. The first focus is marked on the
        /// remaining items.
        /// </summary>
        public virtual LayoutConfiguration EditForMatriculationStatusForm {
            get {
                var a = RunAdjustment(EditForm);
                a.LayoutCommand = "EDITFORMATRICULATIONSTATUSFORM";
                a.Items.RemoveBy("MatriculationStatusID");
                MarkFirstFocusField(a.Items);
                return a;
            }
        }
        /// <summary>
        /// Delete action wired to the status-scoped grid's Remove menu entry and toolbar button.
        /// </summary>
        public virtual ActionConfiguration DeleteForMatriculationStatus
        {
            get
            {
                var a = RunAdjustment(Delete);
                a.Command = "DELETEFORMATRICULATIONSTATUS";
                a.Label.Text = "Remove";
                return a;
            }
        }

        /// <summary>
        /// Mirror of ForMatriculationStatus scoped to one admission. It loads through
        /// GetByAdmissionID, matched on AdmissionID.
        /// </summary>
        public virtual StateConfiguration ForAdmission {
            get {
                var a = RunAdjustment(Grid);
                a.Command = "FORADMISSION";
                a.LayoutCommand = "FORADMISSIONFORM";
                a.Method = MethodConfiguration.MethodInvoke(typeof(AdmissionLog.App), "GetByAdmissionID");
                a.OperatingOnTypeMatchPropertyName = "AdmissionID";
                return a;
            }
        }

        /// <summary>
        /// Same rework as the status-scoped grid form. It drops AdmissionTitle and routes delete,
        /// double-click, edit and new to the ForAdmission states.
        /// </summary>
        public virtual LayoutConfiguration ForAdmissionForm {
            get {
                var a = RunAdjustment(GridForm);
                a.LayoutCommand = "FORADMISSIONFORM";
                a.Items.ChangeBy(item => item is GridConfiguration, item => {
                    var cv = item as GridConfiguration;

                    cv.ColumnSetup.RemoveBy("AdmissionTitle");

                    cv.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
                        x => {
                            x.PropertyName = "DeleteForAdmission";
                            x.Title = "Remove";
                            return x;
                        });

                    cv.DoubleClickPropertyName = "EditForAdmission";

                    cv.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration{ PropertyName = "EditForAdmission", Title = "Edit "});

                    cv.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x=> { x.Title = "Edit Relationship to "; return x;});

                    return cv;
                } );
                a.TopToolbar.ChangePropertyName("New", "NewForAdmission");
                if (a.InitialSort == null) {
                    AdjustGridSort(a);
                }
                a.TopToolbar.ChangePropertyName("Delete", "DeleteForAdmission");
                a.Label = LabelConfiguration.TextOnly("Admission Logs");
                if (a.BottomToolbar != null) {
                    a.BottomToolbar.RemoveBy("Tree"); //we dont know a grid tree for this relationship
                }
                a.FocusPropertyName = FirstFocusableField(a.Items);
                return a;
            }
        }

        /// <summary>
        /// Header for the admission-scoped new form. It shows AdmittedDate from __view rather than
        /// a title.
        /// </summary>
        [TemplateField]
        public string NewForAdmissionTemplate { get {
                return @"<div class='tw-info-header'>Add Admission Log to Admission <b>{{#with __view}}{{AdmittedDate}}{{/with}}</b></div>";
            } }

        /// <summary>
        /// New state for the admission-scoped grid. Its commands must match NewForAdmissionForm.
        /// </summary>
        public virtual StateConfiguration NewForAdmission {
            get {
                var a = RunAdjustment(New);
                a.Command = "NEWFORADMISSION";
                a.LayoutCommand = "NEWFORADMISSIONFORM";
                a.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return a;
            }
        }

        /// <summary>
        /// Same steps as NewForMatriculationStatusForm, with AdmissionID removed instead of
        /// MatriculationStatusID.
        /// </summary>
        public virtual LayoutConfiguration NewForAdmissionForm {
            get {
                var a = RunAdjustment(NewForm);
                var p = new ParameterMap("AdmissionLogTitle", "AdmissionLogTitle");
                a.LayoutCommand = "NEWFORADMISSIONFORM";
                a.Items.RemoveBy("AdmissionID");
                a.Label.Text = "Add Admission Log to Admission";
                a.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForAdmissionTemplate"));
                a.Items.ReplaceBy(x => x.PropertyName == "AdmissionLogID",
                    new FieldSetConfiguration{
                        Label = LabelConfiguration.TextOnly("Find an existing Admission Log or create a new one..."),
                        Layout = FieldSetLayout.Anchor,
                        Items = new List<LayoutFieldConfiguration>{
                                FieldConfiguration.Auto("AdmissionLogID").WithSize(SizeConfiguration.Anchor95)
                            }
                    }
                );
                a.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                a.TopToolbar.SetEnter("SaveNewAndNew");
                a.FocusPropertyName = FirstFocusableField(a.Items);
                return a;
            }
        }

        /// <summary>
        /// Edit state reached from the admission-scoped grid. It inherits the edit security and the
        /// single operating type.
        /// </summary>
        public virtual StateConfiguration EditForAdmission {
            get {
                var a = RunAdjustment(Edit);
                a.Command = "EDITFORADMISSION";
                a.LayoutCommand = "EDITFORADMISSIONFORM";
                a.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return a;
            }
        }

        /// <summary>
        /// Edit form without the AdmissionID field, since the parent admission is fixed.
        /// </summary>
        public virtual LayoutConfiguration EditForAdmissionForm {
            get {
                var a = RunAdjustment(EditForm);
                a.LayoutCommand = "EDITFORADMISSIONFORM";
                a.Items.RemoveBy("AdmissionID");
                MarkFirstFocusField(a.Items);
                return a;
            }
        }
        /// <summary>
        /// Delete action the admission-scoped grid uses for its Remove entries.
        /// </summary>
        public virtual ActionConfiguration DeleteForAdmission
        {
            get
            {
                var a = RunAdjustment(Delete);
                a.Command = "DELETEFORADMISSION";
                a.Label.Text = "Remove";
                return a;
            }
        }

        /// <summary>
        /// Grid columns in display order. Each key column sits next to its title column, and the
        /// scoped forms remove title columns by name.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns {
            get {
                return new FastColumnList
                    {
                        {"AdmissionLogID", 0},
                        {"AdmissionTitle", 120},
                        {"AdmissionID", 0},
                        {"MatriculationStatusTitle", 120},
                        {"MatriculationStatusID", 0},
                        {"BeginDate", 120},
                        {"LeftStatusTitle", 120},
                        {"LeftStatusID", 0},
                        {"LeftDate", 120},
                        {"LeftReason", 120},
                    };
            }
        }

        /// <summary>
        /// Label for the grid. ForMatriculationStatusForm and ForAdmissionForm set the same text
        /// directly.
        /// </summary>
        public override string GridLabelText {
            get {
                return "Admission Logs";
            }
        }

        /// <summary>
        /// Initial sort for the grid: ascending by AdmissionTitle.
        /// </summary>
        public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort {
            get {
                return new Galsanex.Common.Lib.Linq.SortBy(){ PropertyName = "AdmissionTitle", Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending };
            }
        }
        public override string EditFormTitle {
            get {
                return "Edit Admission Log";
            }
        }

        /// <summary>
        /// Reuses the new-form items, taking OverrideNewFormItems when it is set and otherwise the
        /// adjusted NewFormFields. It then appends the modifiable fieldset keyed on AdmissionLogID.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields {
            get {
                var fieldset = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fieldset.Add(GetModifiableFieldset("AdmissionLogID"));

                return fieldset;
            }
        }

        /// <summary>
        /// Starts from the new form's extra fields and appends the audit and title fields only when
        /// they are absent, so no name is listed twice. With the current
        /// NewFormAdditionalDataFields, the result has 8 entries: AdmissionLogID, Created,
        /// CreatedBy, Modified, ModifiedBy, AdmissionTitle, MatriculationStatusTitle and
        /// LeftStatusTitle.
        /// </summary>
        public override string[] EditFormAdditionalDataFields {
            get {
                var toReturn = NewFormAdditionalDataFields;
                var dataFields = toReturn.ToList();
                if (!dataFields.Contains("Created"))
                    dataFields.Add("Created");
                if (!dataFields.Contains("CreatedBy"))
                    dataFields.Add("CreatedBy");
                if (!dataFields.Contains("Modified"))
                    dataFields.Add("Modified");
                if (!dataFields.Contains("ModifiedBy"))
                    dataFields.Add("ModifiedBy");
                if (!dataFields.Contains("AdmissionTitle"))
                    dataFields.Add("AdmissionTitle");
                if (!dataFields.Contains("MatriculationStatusTitle"))
                    dataFields.Add("MatriculationStatusTitle");
                if (!dataFields.Contains("LeftStatusTitle"))
                    dataFields.Add("LeftStatusTitle");
                toReturn = dataFields.ToArray();
                return toReturn;
            }
        }

        public override string NewFormTitle {
            get {
                return "Add Admission Log";
            }
        }

        /// <summary>
        /// Six editable fields in form order. The scoped new and edit forms remove AdmissionID or
        /// MatriculationStatusID by name.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields {
            get {
                return new List<LayoutFieldConfiguration>{
                        FieldConfiguration.Auto("AdmissionID"),
                        FieldConfiguration.Auto("MatriculationStatusID"),
                        FieldConfiguration.Auto("BeginDate"),
                        FieldConfiguration.Auto("LeftStatusID"),
                        FieldConfiguration.Auto("LeftDate"),
                        FieldConfiguration.Auto("LeftReason")
                    };
            }
        }
        /// <summary>
        /// Only the key is listed as an extra data field. EditFormAdditionalDataFields builds on
        /// this array.
        /// </summary>
        public override string[] NewFormAdditionalDataFields {
            get {
                return new string[]{ "AdmissionLogID"};
            }
        }

    }
}
