/*
 * Configures the admin screens for feedback receivers. A feedback receiver is a record that
 * attaches an Inquiry text and an assessment period to a parent item, which is identified by
 * ParentID plus ParentSystemClassID. There are three families of screens: program screens, course
 * screens, and a generic parent flow that is built by adjusting the base grid, new and edit
 * configurations. Each state or action property names a layout through its LayoutCommand string.
 * Toolbars name actions by property name. Save actions read values from the parameter dictionary
 * p, build or update the entity, and persist it through FeedbackReceiverLogic.Update. Grid rows
 * carry hidden helper values (EditorViewType, MapParentIDToOnEdit, EditParentCommand) that
 * EditParentDynamic reads to open the parent's own editor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using TC = Galsanex.Common.Admin.Views.Extensions;
using FeedbackReceiverLogic = Galsanex.Platform.Application.FeedbackReceiver.App;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments tie the view to the FeedbackReceiver entity, its Full shape, its App
    /// logic, the tw_FeedbackReceiver table type, and a Guid primary key.
    /// </summary>
    public class FeedbackReceiverView : CrudViewBaseSimple<FeedbackReceiver, FeedbackReceiver.Full, FeedbackReceiver.App, tw_FeedbackReceiver, Guid>
    {
        /// <summary>
        /// TermID is a view-level data field that is filled from the term picklist.
        /// AssessmentPeriodID's picklist names TermID as its dynamic property, so the chosen term
        /// is handed to the assessment-period picklist.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(Term.TermPickList), Mode = PicklistMode.Required)]
        [NiceName("Term")]
        public Guid TermID { get; set; }

        /// <summary>
        /// The state opens NewForProgramForm. Its method is the identity lambda, so the incoming
        /// parameters (such as ProgramID) are passed straight through as the form's data without
        /// loading anything.
        /// </summary>
        public StateConfiguration NewForProgram
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "NewForProgram",
                    LayoutCommand = "NewForProgramForm",
                    OperatingOnTypes = new List<Type>() { typeof(FeedbackReceiver) },
                    Label = LabelConfiguration.TextAndIcon("New", "tw-icon-addnew"),
                    Method = MethodConfiguration.LambdaMethod(p => p),
                };
            }
        }
        /// <summary>
        /// The state lists the feedback receivers whose parent is the program passed as ProgramID.
        /// </summary>
        public StateConfiguration ProgramFeedbackGrid
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "ProgramFeedbackGrid",
                    LayoutCommand = "ProgramFeedbackGridForm",
                    OperatingOnTypes = new List<Type>() { typeof(FeedbackReceiver) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // ProgramID is required. Without it, the lambda throws before any query
                        // runs, so the grid never loads records for an unknown parent.
                        var programID = p.GetValueOr<Guid?>("ProgramID");
                        if (programID == null)
                            throw new Exception("ProgramID Required");

                        // The program id is used as the parent id. The caller's query modifiers
                        // are forwarded, so paging, sorting and search in the grid still apply.
                        return FeedbackReceiver.App.GetByParentID(programID.Value, p.GetQueryModifiers());
                    })
                };
            }
        }
        /// <summary>
        /// The edit state needs a selected row. Like NewForProgram, it returns the parameters
        /// unchanged, so EditForProgramForm gets its values from the selected row.
        /// </summary>
        public StateConfiguration EditForProgram
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "EditForProgram",
                    LayoutCommand = "EditForProgramForm",
                    Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit"),
                    Selection = SelectionConfiguration.IsRequired(),
                    Method = MethodConfiguration.LambdaMethod(p => p),
                };
            }
        }
        /// <summary>
        /// ParameterMap renames the incoming CourseID to ParentID before GetByParentID is invoked.
        /// This lets the generic parent lookup serve a course without a course-specific method.
        /// </summary>
        public StateConfiguration ForCourse
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "ForCourse",
                    LayoutCommand = "ForCourseForm",
                    OperatingOnTypes = new List<Type>() { typeof(FeedbackReceiver) },
                    ParameterMapping = new ParameterMap("CourseID", "ParentID"),
                    Method = MethodConfiguration.MethodInvoke(typeof(FeedbackReceiver.App), "GetByParentID"),
                };
            }
        }
        /// <summary>
        /// The state starts from NewForParent and then clears SecureWith, so this state carries no
        /// security setting of its own. It also renames the command and layout so the
        /// course-specific new form is used instead of the parent form.
        /// </summary>
        public StateConfiguration NewForCourse
        {
            get
            {
                var state = this.RunAdjustment(NewForParent);
                state.SecureWith = null;
                state.Command = "NewForCourse";
                state.LayoutCommand = "NewForCourseForm";
                return state;
            }
        }
        /// <summary>
        /// The edit state requires a selection. It uses the same CourseID-to-ParentID mapping and
        /// GetByParentID method as ForCourse.
        /// </summary>
        public StateConfiguration EditForCourse
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "EditForCourse",
                    LayoutCommand = "EditForCourseForm",
                    Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit"),
                    Selection = SelectionConfiguration.IsRequired(),
                    ParameterMapping = new ParameterMap("CourseID", "ParentID"),
                    Method = MethodConfiguration.MethodInvoke(typeof(FeedbackReceiver.App), "GetByParentID"),
                };
            }
        }
        /// <summary>
        /// The action saves an edited Inquiry onto an existing receiver. Close is false, so the
        /// form stays open after saving.
        /// </summary>
        public ActionConfiguration SaveForProgram
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "SaveForProgram",
                    Label = LabelConfiguration.TextAndIcon("Save", "tw-icon-save"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Close = false,
                    OperatingOnTypes = new List<Type>() { typeof(FeedbackReceiver) },
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // FeedbackReceiverID comes from the hidden field on the edit form. Without
                        // it there is no record to update, so the lambda throws.
                        var id = p.GetValueOr<Guid?>("FeedbackReceiverID");
                        if (id == null)
                            throw new Exception("No FeedbackReceiverID");

                        // Inquiry is read as a string and may come back null or empty.
                        var inquiry = p.GetValueOr<string>("Inquiry");

                        // The update only runs when Inquiry has text. An empty or missing inquiry
                        // skips persistence entirely, and the lambda returns null instead of a
                        // validation result.
                        if (!string.IsNullOrEmpty(inquiry))
                        {
                            // The whole parameter dictionary is handed to Update together with the
                            // id, so any other posted fields can also be applied by the logic
                            // layer.
                            return FeedbackReceiverLogic.Update(id.Value, p);
                        }
                        else
                            return null;
                    })
                };
            }
        }
        /// <summary>
        /// SaveForProgram builds a new ActionConfiguration on every get. Changing the command,
        /// Close flag and label here therefore leaves the plain Save action untouched, and the save
        /// lambda itself is reused unchanged.
        /// </summary>
        public ActionConfiguration SaveAndBackForProgram
        {
            get
            {
                var action = this.SaveForProgram;
                action.Command = "SaveAndBackForProgram";
                action.Close = true;
                action.Label = LabelConfiguration.TextAndIcon("Save and Back", "tw-icon-saveandclose");
                return action;
            }
        }
        /// <summary>
        /// The action creates a new receiver under a program. ResetDirty is set so the form no
        /// longer counts as modified once the save succeeds.
        /// </summary>
        public ActionConfiguration SaveNewForProgram
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "SaveNewForProgram",
                    Label = LabelConfiguration.TextAndIcon("Save", "tw-icon-save"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Close = false,
                    ResetDirty = true,
                    OperatingOnTypes = new List<Type>() { typeof(FeedbackReceiver) },
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // ProgramID and AssessmentPeriodID are both required. A missing value
                        // throws before any entity is created, so no half-filled record reaches
                        // Update.
                        var programID = p.GetValueOr<Guid?>("ProgramID");
                        if (programID == null)
                            throw new Exception("ProgramID Required");

                        var assessmentPeriodID = p.GetValueOr<Guid?>("AssessmentPeriodID");
                        if (assessmentPeriodID == null)
                            throw new Exception("AssessmentPeriodID is Required");

                        // A Program instance is created only to read its system class id. New
                        // receives the program id as the parent and that id as the parent's type,
                        // which sets the ParentID and ParentSystemClassID pair that later drives
                        // EditorViewType and MapParentIDToOnEdit.
                        var feedbackReceiver = FeedbackReceiver.App.New(programID.Value, new Program().GetSystemClassId());
                        // A missing Inquiry becomes an empty string rather than null, matching the
                        // NewValue("") default on the Inquiry property.
                        feedbackReceiver.Inquiry = p.GetValueOr<string>("Inquiry", "");
                        feedbackReceiver.AssessmentPeriodID = assessmentPeriodID.Value;

                        return FeedbackReceiverLogic.Update(feedbackReceiver);
                    })
                };
            }
        }
        /// <summary>
        /// The action reuses a fresh SaveNewForProgram and only changes the command, label and
        /// Close flag. The create logic and validation stay identical.
        /// </summary>
        public ActionConfiguration SaveAndBackNewForProgram
        {
            get
            {
                var action = this.SaveNewForProgram;
                action.Command = "SaveAndBackNewForProgram";
                action.Close = true;
                action.Label = LabelConfiguration.TextAndIcon("Save and Back", "tw-icon-saveandclose");
                return action;
            }
        }

        /// <summary>
        /// The base Delete action is taken and its SecureWith is cleared. DeleteForParent is built
        /// from this override, so it inherits the cleared setting.
        /// </summary>
        public override ActionConfiguration Delete
        {
            get
            {
                var action = base.Delete;
                action.SecureWith = null;
                return action;
            }
        }
        /// <summary>
        /// The action mirrors SaveNewForProgram, but the parent is a course. CourseID and
        /// AssessmentPeriodID are required, and the parent type comes from a Course instance's
        /// system class id.
        /// </summary>
        public ActionConfiguration SaveNewForCourse
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "SaveNewForCourse",
                    Label = LabelConfiguration.TextAndIcon("Save", "tw-icon-save"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Close = false,
                    ResetDirty = true,
                    OperatingOnTypes = new List<Type>() { typeof(FeedbackReceiver) },
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // CourseID arrives directly here; no parameter map renames it. The course
                        // id is then used as the parent id in New.
                        var courseID = p.GetValueOr<Guid?>("CourseID");

                        if (courseID == null)
                            throw new Exception("CourseID Required");

                        var assessmentPeriodID = p.GetValueOr<Guid?>("AssessmentPeriodID");
                        if (assessmentPeriodID == null)
                            throw new Exception("AssessmentPeriodID is Required");
                        var feedbackReceiver = FeedbackReceiver.App.New(courseID.Value, new Course().GetSystemClassId());
                        feedbackReceiver.Inquiry = p.GetValueOr<string>("Inquiry", "");
                        feedbackReceiver.AssessmentPeriodID = assessmentPeriodID.Value;


                        return FeedbackReceiverLogic.Update(feedbackReceiver);
                    })
                };
            }
        }

        /// <summary>
        /// This is the closing variant of SaveNewForCourse. The getter again builds a fresh copy,
        /// so changing Close does not affect the non-closing action.
        /// </summary>
        public ActionConfiguration SaveAndBackNewForCourse
        {
            get
            {
                var action = this.SaveNewForCourse;
                action.Command = "SaveAndBackNewForCourse";
                action.Close = true;
                action.Label = LabelConfiguration.TextAndIcon("Save and Back", "tw-icon-saveandclose");
                return action;
            }
        }
        /// <summary>
        /// The new-for-program form binds to TermJoinProgramID, TermID, ProgramID and TermTitle
        /// from the incoming data. The user fills AssessmentPeriodID and Inquiry, which
        /// SaveNewForProgram then reads.
        /// </summary>
        public LayoutConfiguration NewForProgramForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "NewForProgramForm",
                    DataFields = new List<string>() { "TermJoinProgramID", "TermID", "ProgramID", "TermTitle" },
                    TopToolbar = new List<ToolbarItemConfiguration>(){
                        ToolbarItemConfiguration.Action("SaveNewForProgram"),
                        ToolbarItemConfiguration.Action("SaveAndBackNewForProgram"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("TermTitle"),
                        FieldConfiguration.Auto("AssessmentPeriodID"),
                        FieldConfiguration.Auto("Inquiry"),
                    }
                };
            }
        }
        /// <summary>
        /// The grid layout used by ProgramFeedbackGrid. The toolbar names NewForProgram,
        /// EditForProgram and Delete by property name.
        /// </summary>
        public LayoutConfiguration ProgramFeedbackGridForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "ProgramFeedbackGridForm",
                    Label = LabelConfiguration.TextOnly("Reflection Prompt"),
                    DataFields = new List<string>() { "FeedbackReceiverID", "ParentID", "Inquiry", "AssessmentPeriodID", "AssessmentPeriodTitle", "ParentSystemClassID", "AssessmentPeriodTypeTitle", "TermID", "TermTitle" },
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("NewForProgram"),
                        ToolbarItemConfiguration.Action("EditForProgram"),
                        ToolbarItemConfiguration.Action("Delete"),
                    },
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new GridConfiguration(){
                            // Columns with width 0 still keep their values in each row. That is
                            // how FeedbackReceiverID and the other ids reach EditForProgram when a
                            // row is selected or double-clicked.
                            ColumnSetup= new List<GridColumnConfiguration>(){
                                GridColumnConfiguration.Simple("FeedbackReceiverID", 0),
                                GridColumnConfiguration.Simple("ParentID", 0),
                                GridColumnConfiguration.Simple("ParentSystemClassID", 0),
                                GridColumnConfiguration.Simple("AssessmentPeriodID", 0),
                                GridColumnConfiguration.Simple("AssessmentPeriodTitle",100),
                                GridColumnConfiguration.Simple("Inquiry",200),
                                GridColumnConfiguration.Simple("TermTitle",50),
                                GridColumnConfiguration.Simple("TermID", 0),
                            },
                            DoubleClickPropertyName="EditForProgram",
                        }
                    }
                };
            }
        }
        /// <summary>
        /// The edit-for-program form includes AssessmentPeriodTitle in its DataFields because the
        /// heading template below substitutes it through the {{AssessmentPeriodTitle}} placeholder.
        /// IgnoreDirty is set on this form.
        /// </summary>
        public LayoutConfiguration EditForProgramForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "EditForProgramForm",
                    DataFields = new List<string>() { "FeedbackReceiverID", "ParentID", "Inquiry", "AssessmentPeriodID", "AssessmentPeriodTitle", "ParentSystemClassID" },
                    TopToolbar = new List<ToolbarItemConfiguration>(){
                        ToolbarItemConfiguration.Action("SaveForProgram"),
                        ToolbarItemConfiguration.Action("SaveAndBackForProgram"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    IgnoreDirty = true,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("<h2>Prompt for {{AssessmentPeriodTitle}}</h2>"),
                        FieldConfiguration.Auto("Inquiry"),
                        FieldConfiguration.Hidden("FeedbackReceiverID")
                    }
                };
            }
        }

        /// <summary>
        /// The course grid layout used by ForCourse. Its toolbar points at the course-specific new
        /// and edit states together with the shared Delete.
        /// </summary>
        public LayoutConfiguration ForCourseForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "ForCourseForm",
                    Label = LabelConfiguration.TextOnly("Reflection Prompt"),
                    DataFields = new List<string>() { "FeedbackReceiverID", "ParentID", "Inquiry", "AssessmentPeriodID", "AssessmentPeriodTitle", "ParentSystemClassID", "AssessmentPeriodTypeTitle", "TermID" },
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("NewForCourse"),
                        ToolbarItemConfiguration.Action("EditForCourse"),
                        ToolbarItemConfiguration.Action("Delete"),
                    },
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new GridConfiguration(){
                            // Id columns sit at width 0 so the ids travel with each row without
                            // taking display space. AssessmentPeriodTitle and Inquiry are the
                            // visible columns.
                            ColumnSetup= new List<GridColumnConfiguration>(){
                                GridColumnConfiguration.Simple("FeedbackReceiverID", 0),
                                GridColumnConfiguration.Simple("ParentID", 0),
                                GridColumnConfiguration.Simple("ParentSystemClassID", 0),
                                GridColumnConfiguration.Simple("AssessmentPeriodID", 0),
                                GridColumnConfiguration.Simple("AssessmentPeriodTitle",100),
                                GridColumnConfiguration.Simple("Inquiry",200),
                                GridColumnConfiguration.Simple("TermID",0)
                            },
                            DoubleClickPropertyName="EditForProgram",
                        }
                    }
                };
            }
        }
        /// <summary>
        /// The new-for-course form carries CourseID and CourseTitle as data, and both are rendered
        /// as fields. SaveNewForCourse reads CourseID, AssessmentPeriodID and Inquiry from this
        /// form.
        /// </summary>
        public LayoutConfiguration NewForCourseForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "NewForCourseForm",
                    DataFields = new List<string>() { "CourseID", "CourseTitle", "AssessmentPeriodID" },
                    TopToolbar = new List<ToolbarItemConfiguration>(){
                        ToolbarItemConfiguration.Action("SaveNewForCourse"),
                        ToolbarItemConfiguration.Action("SaveAndBackNewForCourse"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("CourseTitle"),
                        FieldConfiguration.Auto("CourseID"),
                        FieldConfiguration.Auto("AssessmentPeriodID"),
                        FieldConfiguration.Auto("Inquiry"),
                    }
                };
            }
        }

        /// <summary>
        /// The edit-for-course form shows the course title in a template heading. It keeps
        /// FeedbackReceiverID in a hidden field, which is the id the save action on its toolbar
        /// requires.
        /// </summary>
        public LayoutConfiguration EditForCourseForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "EditForCourseForm",
                    DataFields = new List<string>() { "FeedbackReceiverID", "ParentID", "Inquiry", "CourseID", "CourseTitle", "ParentSystemClassID" },
                    TopToolbar = new List<ToolbarItemConfiguration>(){
                        ToolbarItemConfiguration.Action("SaveForProgram"),
                        ToolbarItemConfiguration.Action("SaveAndBackForProgram"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    IgnoreDirty = true,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("<h2>Prompt for {{CourseTitle}}</h2>"),
                        FieldConfiguration.Auto("Inquiry"),
                        FieldConfiguration.Hidden("FeedbackReceiverID")
                    }
                };
            }
        }

        /// <summary>
        /// The layout is returned unchanged, so this view applies no extra adjustment to the edit
        /// form at this point.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            return layout;
        }

        /// <summary>
        /// ParentTitle is a display-only field holding the parent's title. It is sortable and
        /// searchable in the grid and is removed from the parent-scoped grid in ForParentForm.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [DoNotEncode]
        [NiceName("Item Title")]
        public string ParentTitle { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Item Type")]
        public string ParentSystemClassTitle { get; set; }

        /// <summary>
        /// The editor view type is computed per row from ParentSystemClassID in the transform
        /// object, so each row can name a different editor. The empty setter discards assignments,
        /// so the value always comes from the lookup.
        /// </summary>
        [DataField]
        public Type EditorViewType
        {
            get { return TraitHelper.GetEditorViewType(this.GetFromTransformObject<int?>("ParentSystemClassID")); }
            set { }
        }

        [DataField]
        public string EditParentCommand
        {
            // A constant EDIT is sent with each row. EditParentDynamic reads it through
            // GetCommandFromPropertyName as the command for the parent's editor.
            get { return "EDIT"; }
        }

        /// <summary>
        /// The property gives the name of the parent entity's first primary key. EditParentDynamic
        /// then maps ParentID onto that name. For example, if the parent type's PrimaryKeyNames is
        /// {"CourseID"}, the row yields "CourseID", and ParentID is passed to the editor as
        /// CourseID.
        /// </summary>
        [DataField]
        public string MapParentIDToOnEdit
        {
            get
            {
                // Each step returns null when its lookup fails: no class id, no registered type,
                // an instance that is not an IGalsanexLinqObject, or an empty key list.
                var scid = this.GetFromTransformObject<int?>("ParentSystemClassID");
                if (scid.HasValue)
                {
                    var sc = SystemClass.App.GetType(scid.Value);
                    if (sc != null)
                    {
                        // An instance is created only to read its PrimaryKeyNames. This requires
                        // the parent type to have a parameterless constructor.
                        var ent = Activator.CreateInstance(sc) as IGalsanexLinqObject;
                        if (ent != null)
                        {
                            var pkNames = ent.PrimaryKeyNames;
                            if (pkNames.Length > 0)
                                return pkNames[0];
                        }
                    }
                }

                return null;
            }
            set { }
        }

        /// <summary>
        /// FeedbackReceiverID is the primary key, and new records get a fresh Guid. It is hidden
        /// and disabled, so users never edit it directly.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Feedback Receiver")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual System.Guid FeedbackReceiverID { get; set; }

        /// <summary>
        /// ParentID holds the parent record's key. It only identifies a parent when read together
        /// with ParentSystemClassID, since parents of different types share this one column.
        /// </summary>
        [IsRequired]       
        [NiceName("Parent")]       
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Guid ParentID { get; set; }

        /// <summary>
        /// Inquiry is edited as HTML and stored without encoding. New records start with an empty
        /// string.
        /// </summary>
        [IsRequired]
        [NiceName("Student Reflection Prompt")]        
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsHtmlEditor]
        [NewValue("")]
        public virtual string Inquiry { get; set; }

        /// <summary>
        /// AssessmentPeriodID is required and chosen from a picklist that is given TermID as its
        /// dynamic property. The ForeignKey attribute links it to AssessmentPeriod and names
        /// AssessmentPeriodTitle.
        /// </summary>
        [IsRequired]
        [PicklistField(PicklistName=typeof(AssessmentPeriodsForProgramFeedback), Mode=PicklistMode.Required, DynamicPropertyName="TermID")]
        [NiceName("Assessment Period")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [ForeignKey(typeof(AssessmentPeriod), "PublicMessage", "AssessmentPeriodTitle", "Assessment Period")]
        public virtual System.Guid AssessmentPeriodID { get; set; }

        /// <summary>
        /// AssessmentPeriodTitle is display text. It is used in grid columns and in the
        /// EditForProgramForm heading template.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Assessment Period")]
        public string AssessmentPeriodTitle { get; set; }

        /// <summary>
        /// Active defaults to true for new records. The BoolDisplay attribute supplies the markup
        /// shown for true, false and unknown values.
        /// </summary>
        [IsRequired]
        [NiceName("Active")]        
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public virtual bool Active { get; set; }

        /// <summary>
        /// Created and Modified default to the current time on new records and are disabled in
        /// forms. EditFormAdditionalDataFields adds them so they are loaded on edit.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]        
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By")]        
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]        
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]       
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// ParentSystemClassID stores the parent's type as a system class id, for example the value
        /// from Program or Course GetSystemClassId. EditorViewType and MapParentIDToOnEdit resolve
        /// the parent's editor from it.
        /// </summary>
        [IsRequired]
        [NiceName("Type of Parent")]        
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int ParentSystemClassID { get; set; }

        //Change Context
        public StateConfiguration ChangeForFeedbackReceiver(StateConfiguration state)
        {
            // The list always starts with FeedbackReceiver, followed by any extra types from
            // TraitHelper. The result replaces the state's OperatingOnTypes entirely rather than
            // adding to the existing list.
            var lst = (new List<Type> { typeof(FeedbackReceiver) });
            var lsto = TraitHelper.GetOperatingOnTypesFor<FeedbackReceiver>();
            if (lsto != null)
            {
                foreach (var l in lsto)
                    lst.AddTo(l);
            }

            state.OperatingOnTypes = lst;

            return state;
        }
        /// <summary>
        /// The toolbar is changed in place: ParentFinder goes first, the plain New button is
        /// removed, and the EditForFeedbackReceiverForm entry is renamed to EditParentDynamic. The
        /// same layout object is returned.
        /// </summary>
        public LayoutConfiguration ChangeForFeedbackReceiverForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
            layout.TopToolbar.RemoveBy("New");
            layout.TopToolbar.ChangePropertyName("EditForFeedbackReceiverForm", "EditParentDynamic");
            return layout;
        }
        /// <summary>
        /// The link opens the view named by the row's ViewName property in a window with the NEW
        /// command. When that window returns, SaveParentFinderNew runs with every returned
        /// parameter, because of the "*" wildcard.
        /// </summary>
        public ViewLinkConfiguration ParentFinderNew
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    Command = "NEW",
                    GetViewNameFromPropertyName = "ViewName",
                    Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window.WithReturnAction(new ReturnActionConfiguration()
                    {
                        ActionPropertyName = "SaveParentFinderNew",
                        ReturnParameters = new List<string>() { "*" }
                    })
                };
            }
        }
        /// <summary>
        /// The action links a newly created parent to a new feedback receiver once the
        /// parent-finder window returns.
        /// </summary>
        public ActionConfiguration SaveParentFinderNew
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "PARENTFINDERSAVENEW",
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Both SystemClassID and SystemClassId spellings are accepted, so either
                        // casing from the returning view is picked up.
                        var scid = p.GetValueOr<int?>("SystemClassID") ?? p.GetValueOr<int?>("SystemClassId");
                        var ppk = p.GetValueOr<Guid?>("PrimaryKeyID");

                        // If the class id or the primary key is missing, the action reports
                        // success without creating anything. For example, closing the window
                        // without saving leaves no partial record.
                        if (scid == null)
                            return ValidationResult.Successful;
                        if (ppk == null)
                            return ValidationResult.Successful;

                        // The new entity is built from the returned parameters. ParentID and
                        // ParentSystemClassID are then overwritten with the new parent's key and
                        // type before Update runs.
                        var ent = FeedbackReceiverLogic.New(p);
                        ent.ParentID = ppk.Value;
                        ent.ParentSystemClassID = scid.Value;
                        return FeedbackReceiverLogic.Update(ent);
                    })
                };
            }
        }
        /// <summary>
        /// The link opens the nested ParentFinderView in a window with the FIND command. The
        /// current FeedbackReceiverID is passed as ParentID.
        /// </summary>
        public ViewLinkConfiguration ParentFinder
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(ParentFinderView),
                    Command = "FIND",
                    Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    ParameterMapping = new ParameterMap("FeedbackReceiverID", "ParentID"),
                };
            }
        }

        /// <summary>
        /// Base grid state narrowed to one parent. GetByParentID receives the parent id from the
        /// caller's parameters, and the state points at FORPARENTFORM.
        /// </summary>
        public virtual StateConfiguration ForParent
        {
            get
            {
                return base.Grid.RunAdjustment(a =>
                {
                    a.Command = "FORPARENT";
                    a.LayoutCommand = "FORPARENTFORM";
                    a.Method = MethodConfiguration.MethodInvoke(typeof(FeedbackReceiver.App), "GetByParentID");
                });
            }
        }
        /// <summary>
        /// The base grid layout is adapted to a single parent. Parent columns and data fields are
        /// dropped because every row shares the same parent, and toolbar entries are redirected to
        /// the parent-scoped states.
        /// </summary>
        public virtual LayoutConfiguration ForParentForm
        {
            get
            {
                return base.GridForm.RunAdjustment(x =>
                {
                    x.LayoutCommand = "FORPARENTFORM";
                    // Only grid items are changed. The double-click and a new context-menu entry
                    // open the receiver itself, and the existing Edit entry is relabelled as
                    // editing the relationship.
                    x.Items.ChangeBy(a => a is GridConfiguration, a =>
                    {
                        var gr = a as GridConfiguration;
                        gr.ColumnSetup.RemoveBy("ParentID");
                        gr.ColumnSetup.RemoveBy("ParentTitle");
                        gr.ColumnSetup.RemoveBy("ParentSystemClassTitle");
                        gr.DoubleClickPropertyName = "EditFeedbackReceiver";
                        gr.ContextMenu.InsertAfter(
                            x2 => x2.PropertyName == "Edit",
                            new ContextMenuConfiguration() { PropertyName = "EditFeedbackReceiver", Title = "Edit Feedback Receiver" }
                        );
                        gr.ContextMenu.ChangeBy(x2 => x2.PropertyName == "Edit", x2 => { x2.Title = "Edit Relationship to Feedback Receiver"; return x2; });
                        return gr;
                    });

                    // AdjustGridSort runs after the columns are trimmed and before the data fields
                    // are reduced.
                    AdjustGridSort(x);
                    // The same three parent fields are removed from DataFields as from the
                    // columns, so the grid neither loads nor shows them.
                    var l = x.DataFields;
                    l.Remove("ParentID");
                    l.Remove("ParentTitle");
                    l.Remove("ParentSystemClassTitle");


                    // EditFeedbackReceiver must be inserted before Edit is renamed. After
                    // ChangePropertyName, no item named Edit remains for the predicate to match.
                    x.TopToolbar.InsertBefore(a => a.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditFeedbackReceiver"));
                    x.TopToolbar.ChangePropertyName("Edit", "EditForParent");
                    x.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
                    // NewForParent goes at position 0, and EditParentDynamic is removed. Parent
                    // editing makes no sense when the grid is already scoped to one parent.
                    x.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
                    x.TopToolbar.RemoveBy("EditParentDynamic");

                    x.Label = LabelConfiguration.TextOnly("Feedback Receivers");

                    // The toolbar is tidied after all the inserts and removals. The bottom toolbar
                    // is only touched when it exists, since it may be null.
                    x.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(x.TopToolbar);
                    if (x.BottomToolbar != null) x.BottomToolbar.RemoveBy("Tree");
                });
            }
        }
        /// <summary>
        /// Base new state renamed for the parent-scoped flow. The label keeps only the icon.
        /// </summary>
        public virtual StateConfiguration NewForParent
        {
            get
            {
                return base.New.RunAdjustment(x =>
                {
                    x.Command = "NEWFORPARENT";
                    x.LayoutCommand = "NEWFORPARENTFORM";
                    x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                });
            }
        }
        /// <summary>
        /// On the parent-scoped new form, the parent fields are removed and the FeedbackReceiverID
        /// field is wrapped in a horizontal fieldset. Focus goes to FeedbackReceiverID.
        /// </summary>
        public virtual LayoutConfiguration NewForParentForm
        {
            get
            {
                return base.NewForm.RunAdjustment(x =>
                {
                    var map = new ParameterMap("FeedbackReceiverTitle", "FeedbackReceiverTitle");
                    x.LayoutCommand = "NEWFORPARENTFORM";
                    x.Items.RemoveBy("ParentID");
                    x.Items.RemoveBy("ParentSystemClassID");
                    x.Items.ReplaceBy(x2 => x2.PropertyName == "FeedbackReceiverID", new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Feedback Receiver or create a new one..."),
                        Layout = FieldSetLayout.Horizontal,
                        Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("FeedbackReceiverID").WithSize(SizeConfiguration.Anchor95) }
                    });
                    x.FocusPropertyName = "FeedbackReceiverID";
                });
            }
        }
        /// <summary>
        /// Base edit state renamed for the parent-scoped flow and labelled as editing the active
        /// relation.
        /// </summary>
        public virtual StateConfiguration EditForParent
        {
            get
            {
                return base.Edit.RunAdjustment(x =>
                {
                    x.Command = "EDITFORPARENT";
                    x.LayoutCommand = "EDITFORPARENTFORM";
                    x.Label = LabelConfiguration.TextAndIcon("Edit Active", "tw-icon-edit-relation");
                });
            }
        }

        /// <summary>
        /// On the parent-scoped edit form, the parent fields are removed. MarkFirstFocusField then
        /// runs on the remaining items, so focus lands on a field that still exists.
        /// </summary>
        public virtual LayoutConfiguration EditForParentForm
        {
            get
            {
                return base.EditForm.RunAdjustment(x =>
                {
                    x.LayoutCommand = "EDITFORPARENTFORM";
                    x.Items.RemoveBy("ParentID");
                    x.Items.RemoveBy("ParentSystemClassID");
                    MarkFirstFocusField(x.Items);
                });
            }
        }
        public override LabelConfiguration EditButtonLabel
        {
            get
            {
                return LabelConfiguration.TextAndIcon("Edit Active", "tw-icon-edit-relation");
            }
        }
        /// <summary>
        /// The link opens this same view in a window with the EDIT command. A selected row is
        /// required.
        /// </summary>
        public virtual ViewLinkConfiguration EditFeedbackReceiver
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(FeedbackReceiverView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Feedback Receiver", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                };
            }
        }
        /// <summary>
        /// The link opens this view to create a receiver. It ignores every incoming parameter
        /// through the "*" wildcard, so no context values are carried into the new record.
        /// </summary>
        public virtual ViewLinkConfiguration NewFeedbackReceiver
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(FeedbackReceiverView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New FeedbackReceiver", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string>() { "*" },
                };
            }
        }
        /// <summary>
        /// The action derives from this view's Delete, whose SecureWith is already cleared. Only
        /// the command is renamed and the label text is dropped.
        /// </summary>
        public ActionConfiguration DeleteForParent
        {
            get
            {
                return this.Delete.RunAdjustment(x =>
                {
                    x.Command = "DELETEFORPARENT";
                    x.Label.Text = null;
                });
            }
        }

        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Entries are name and width pairs. The width-0 entries (ids, EditorViewType,
                // MapParentIDToOnEdit, EditParentCommand) keep values in each row that
                // EditParentDynamic needs, without taking display width.
                return new FastColumnList()
                {
                    { "FeedbackReceiverID", 0},
                    { "ParentID", 0},
                    { "ParentTitle", 200},
                    { "Inquiry",120},
                    { "AssessmentPeriodID", 120},
                    { "Active", 54},
                    { "EditorViewType", 0},
                    { "MapParentIDToOnEdit",0},
                    { "EditParentCommand", 0},
                    { "ParentSystemClassID", 0},
                    { "ParentSystemClassTitle",100}
                };

            }
        }
        public override string GridLabelText
        {
            get
            {
                return "Feedback Receivers";
            }
        }
        /// <summary>
        /// The grid initially sorts by Inquiry, in ascending order.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy()
                {
                    PropertyName = "Inquiry",
                    Direction = SortDirection.Ascending,
                };
            }
        }
        /// <summary>
        /// An Inactive filter picklist is inserted after the separator. The base New button is
        /// removed, and Cleanup is called on the resulting list.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var list = base.GridTopToolbar();
            list.InsertAfter(t=>t.Type == ToolbarItemType.Seperator, ToolbarItemConfiguration.Picklist(typeof(BoolColumnFilterNot), "Inactive"));
            list.RemoveBy("New").Cleanup();
            return list;
        }
        /// <summary>
        /// The state opens the parent's own editor instead of a view fixed in advance. It reads the
        /// view type from EditorViewType and the command from EditParentCommand, and it passes
        /// ParentID under the key name held in MapParentIDToOnEdit.
        /// </summary>
        public StateConfiguration EditParentDynamic
        {
            get
            {
                return base.Edit.RunAdjustment(property =>
                {
                    property.Command = "EDITPARENTDYNAMIC";
                    property.GetViewNameFromPropertyName = "EditorViewType";
                    property.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
                    property.GetCommandFromPropertyName = "EditParentCommand";
                    
                    property.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
                });
            }
        }
        public override string EditFormTitle
        {
            get { return "Edit Feedback Receiver"; }
        }
        /// <summary>
        /// The edit form starts from the override items if any, and otherwise from the adjusted
        /// new-form fields. The parent fields are then removed and a tab is appended with a
        /// Feedback Providers subview (command FORFEEDBACKRECEIVER) and a modifiable tab keyed on
        /// FeedbackReceiverID.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var l = (OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields));
                l.RemoveBy("ParentID");
                l.RemoveBy("ParentSystemClassID");
                l.Add(new TabConfiguration()
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>(){
                        SubviewConfiguration.SimpleAsFit("Feedback Providers", typeof(FeedbackProviderView),"FORFEEDBACKRECEIVER"),
                        GetModifiableTab("FeedbackReceiverID"),
                    }
                });
                return l;
            }
        }
        /// <summary>
        /// The new-form extra fields are extended with audit, parent and title fields. Each field
        /// is added only if absent, so no name appears twice. With the shown
        /// NewFormAdditionalDataFields of {"FeedbackReceiverID"}, the result has 10 names.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var fl = this.NewFormAdditionalDataFields;
                var lst = fl.ToList();
                if (!lst.Contains("Created")) lst.Add("Created");
                if (!lst.Contains("CreatedBy")) lst.Add("CreatedBy");
                if (!lst.Contains("Modified")) lst.Add("Modified");
                if (!lst.Contains("ModifiedBy")) lst.Add("ModifiedBy");
                if (!lst.Contains("ParentID")) lst.Add("ParentID");
                if (!lst.Contains("ParentSystemClassID")) lst.Add("ParentSystemClassID");
                if (!lst.Contains("ParentTitle")) lst.Add("ParentTitle");
                if (!lst.Contains("ParentSystemClassTitle")) lst.Add("ParentSystemClassTitle");
                if (!lst.Contains("AssessmentPeriodTitle")) lst.Add("AssessmentPeriodTitle");
                fl = lst.ToArray();
                return fl;
            }
        }
        public override string NewFormTitle
        {
            get { return "Add Feedback Receiver"; }
        }
        /// <summary>
        /// The new form covers ParentID, Inquiry, AssessmentPeriodID, Active and
        /// ParentSystemClassID. EditFormFields reuses this list, minus the two parent fields.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("ParentID"),
                        FieldConfiguration.Auto("Inquiry"),
                        FieldConfiguration.Auto("AssessmentPeriodID"),
                        FieldConfiguration.Auto("Active"),
                        FieldConfiguration.Auto("ParentSystemClassID")
                    };
            }
        }
        /// <summary>
        /// FeedbackReceiverID is loaded as data on the new form without being shown as a field.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] { "FeedbackReceiverID" };
            }
        }
        /// <summary>
        /// The nested view is used when an existing parent is picked from a search list. The
        /// selected parent is attached to a feedback receiver that is then saved.
        /// </summary>
        public class ParentFinderView : ParentFinderView<FeedbackReceiver, FeedbackReceiver>
        {
            public override ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
            {
                // The entity is built from the parameters, and the selected parent's id and type
                // then override whatever the parameters held. FeedbackReceiverID comes from
                // PrimaryKeyID, or Guid.Empty when that parameter is absent.
                var ent = FeedbackReceiverLogic.New(Parameters);
                ent.ParentID = ParentID;
                ent.ParentSystemClassID = ParentSystemClassID;
                ent.FeedbackReceiverID = Parameters.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);
                return FeedbackReceiverLogic.Update(ent);
            }
            public override List<Type> OperatingOnTypes
            {
                get { return new List<Type> { typeof(FeedbackReceiver) }; }
            }
            /// <summary>
            /// The nested class declares FeedbackReceiver as the target type for creating records
            /// through a picklist.
            /// </summary>
            public class CreateByPickList : CreateByPickListBase
            {
                public override Type TargetType
                {
                    get { return typeof(FeedbackReceiver); }
                }
            }
        }
    }
}
